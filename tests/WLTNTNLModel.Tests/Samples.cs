using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using WLTNTNLExample;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WLTNTNLModel.Tests
{
    /// <summary>Runs the example host on its sample files, changed where a test needs it.</summary>
    public static class Samples
    {
        public static XDocument Load(string name)
        {
            return XDocument.Load(Path.Combine(AppContext.BaseDirectory, "samples", name));
        }

        /// <summary>Runs the transaction and returns the result XML.</summary>
        public static XElement Run(string transaction, XDocument request, XDocument data = null)
        {
            string dataFile = Path.Combine(AppContext.BaseDirectory, "samples", "test-data.xml");
            (data ?? Load("data.xml")).Save(dataFile);
            return XElement.Parse(Host.Run(transaction, request.ToString(), dataFile));
        }

        /// <summary>The first element of that name under the element.</summary>
        public static XElement Get(this XContainer element, string name)
        {
            return element.Descendants(name).First();
        }

        public static double Number(this XContainer element, string name)
        {
            return double.Parse(element.Get(name).Value, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>The printer text of the first carrier label under the element.</summary>
        public static string Label(XContainer element)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(element.Get("ShipLabel").Value));
        }

        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>Whether a server answers on the port of 127.0.0.1 within five seconds.</summary>
        public static bool WaitForPort(int port)
        {
            for (int attempt = 0; attempt < 100; attempt++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port))
                    {
                        return true;
                    }
                }
                catch (SocketException)
                {
                    Thread.Sleep(50);
                }
            }
            return false;
        }
    }
}
