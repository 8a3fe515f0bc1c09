using System;
using System.IO;
using System.Linq;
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
    }
}
