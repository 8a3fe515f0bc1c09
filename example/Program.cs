// The host's part: loads the data file into the data access stand-in, reads the request XML,
// registers both in WLHttpContext, runs the transaction's flows in order and prints the result.
using System;
using System.Collections.Generic;
using System.IO;
using WLApiDataContract;
using WLContext;
using WLCrossCutting;
using WLInterfaces;
using WLTNTNLModel;
using WLXmlWrapper;

namespace WLTNTNLExample
{
    public static class Host
    {
        /// <summary>
        /// Maps each transaction name to factories for its flows, in the order they run. Factories
        /// give fresh flow instances on every Run. Keys use the default case-sensitive comparer, so
        /// "Rate" is refused.
        /// </summary>
        private static readonly Dictionary<string, Func<IWLFlow>[]> Transactions = new Dictionary<string, Func<IWLFlow>[]>
        {
            { "rate", new Func<IWLFlow>[] { () => new WLTNTNLPreRate(), () => new WLTNTNLRate(), () => new WLTNTNLPostRate() } },
            { "ship", new Func<IWLFlow>[] { () => new WLTNTNLPreShip(), () => new WLTNTNLShip(), () => new WLTNTNLPostShip(), () => new WLTNTNLShipDocumentHandling(), () => new WLTNTNLPreShipManifest() } },
            { "void", new Func<IWLFlow>[] { () => new WLTNTNLPreVoid(), () => new WLTNTNLVoid(), () => new WLTNTNLPostVoid() } },
            { "manifest", new Func<IWLFlow>[] { () => new WLTNTNLPreManifestPost(), () => new TNTNLManifestPost(), () => new WLTNTNLPostManifestPost() } },
            { "eod", new Func<IWLFlow>[] { () => new WLTNTNLPreEOD(), () => new WLTNTNLPostEOD() } },
        };

        /// <summary>Runs one request and returns the XML of the result the host sends back.</summary>
        public static string Run(string transaction, string requestXml, string dataFile)
        {
            // The name is checked before the context is touched, so an unknown transaction throws
            // without changing what is registered.
            if (!Transactions.ContainsKey(transaction))
            {
                throw new ArgumentException("Unknown transaction " + transaction + "; use rate, ship, void, manifest or eod.");
            }
            // Cleared before registering, so this run sets up its own services. Data access and
            // system parameters both read the same data file.
            WLHttpContext.Clear();
            WLHttpContext.SetItem<IWLDataAccess>(new WLDataAccess(dataFile));
            WLHttpContext.SetItem<IWLSystemParameters>(new WLSystemParameters(dataFile));
            WLHttpContext.SetItem<IWLLogger>(new WLLogger());
            WLHttpContext.SetItem<ICrystalReportHandler>(new CrystalReportHandler());
            // Both manifest and eod read a WLManifestRequest, while rate, ship and void read a
            // WLShipmentRequest.
            bool manifest = transaction == "manifest" || transaction == "eod";
            if (manifest)
            {
                WLHttpContext.SetItem((WLManifestRequest)new WLManifestRequest().Deserialize(requestXml));
            }
            else
            {
                WLHttpContext.SetItem((WLShipmentRequest)new WLShipmentRequest().Deserialize(requestXml));
            }

            // Flows run one at a time in table order. Each is disposed before the next is created,
            // even when Execute throws. An exception stops the remaining flows and reaches Main.
            foreach (Func<IWLFlow> createFlow in Transactions[transaction])
            {
                using (IWLFlow flow = createFlow())
                {
                    flow.Execute();
                }
            }

            // The result's type depends on the transaction. Manifest returns the manifest request
            // itself as the flows left it, eod returns a WLApiManifestResponse, and rate, ship and
            // void fall through to the shipment response.
            if (transaction == "manifest")
            {
                return WLHttpContext.GetOrResolveItem<WLManifestRequest>().GetXml();
            }
            if (transaction == "eod")
            {
                return WLHttpContext.GetOrResolveItem<WLApiManifestResponse>().GetXml();
            }
            return WLHttpContext.GetOrResolveItem<WLShipmentResponse>().GetXml();
        }
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            // The exit code is 2 for a wrong argument count, 1 for any exception (its message
            // only, on stderr), and 0 when the result XML is printed.
            if (args.Length != 3)
            {
                Console.Error.WriteLine("usage: <rate|ship|void|manifest|eod> <request.xml> <data.xml>");
                return 2;
            }
            try
            {
                // The request is read here from the path in args[1], so a missing file also ends
                // in the catch. The data file path is passed on unread.
                Console.WriteLine(Host.Run(args[0], File.ReadAllText(args[1]), args[2]));
                return 0;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
                return 1;
            }
        }
    }
}
