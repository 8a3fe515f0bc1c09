// Stand-in for the carrier's express label web service. Not the carrier's routing: it listens on
// 127.0.0.1 at the port it is given, asks for Basic credentials and refuses wrong ones, reads the
// labelRequest XML and answers a labelResponse computed from that request alone.
// Start: dotnet run --project stubs/ExpressLabelService -- <port> <user> <password>
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace ExpressLabelService
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.Error.WriteLine("usage: <port> <user> <password>");
                return 2;
            }
            string credentials = Convert.ToBase64String(Encoding.UTF8.GetBytes(args[1] + ":" + args[2]));
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
            listener.Start();
            Console.WriteLine("Express label service listening on 127.0.0.1:" + args[0]);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    Answer(context, credentials);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex.Message);
                    context.Response.StatusCode = 400;
                    context.Response.Close();
                }
            }
        }

        private static void Answer(HttpListenerContext context, string credentials)
        {
            if (context.Request.Headers["Authorization"] != "Basic " + credentials)
            {
                context.Response.StatusCode = 401;
                context.Response.AddHeader("WWW-Authenticate", "Basic realm=\"ExpressLabel\"");
                context.Response.Close();
                return;
            }
            string body;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }
            byte[] answer = Encoding.UTF8.GetBytes(Label(XDocument.Parse(body).Root.Element("consignment")).ToString());
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.OutputStream.Write(answer, 0, answer.Length);
            context.Response.Close();
        }

        private static string Text(XElement parent, params string[] path)
        {
            XElement element = parent;
            foreach (string name in path)
            {
                element = element == null ? null : element.Element(name);
            }
            return element == null ? string.Empty : element.Value.Trim();
        }

        private static XElement Address(string name, XElement source)
        {
            return new XElement(name, new[] { "name", "addressLine1", "addressLine2", "town", "province", "postcode", "country" }
                .Select(field => new XElement(field, Text(source, field))));
        }

        private static XElement BrokenRule(string code, string description)
        {
            return new XElement("labelResponse", new XElement("brokenRules", new XElement("errorCode", code), new XElement("errorDescription", description)));
        }

        /// <summary>The label data for the consignment, or brokenRules when it cannot be routed.</summary>
        public static XElement Label(XElement consignment)
        {
            XElement sender = consignment.Element("sender");
            XElement delivery = consignment.Element("delivery");
            string consignmentNumber = Text(consignment, "consignmentIdentity", "consignmentNumber");
            string postcode = Text(delivery, "postcode").Replace(" ", string.Empty).ToUpperInvariant();
            string country = Text(delivery, "country").ToUpperInvariant();
            string senderCountry = Text(sender, "country").ToUpperInvariant();
            if (string.IsNullOrEmpty(consignmentNumber))
            {
                return BrokenRule("101", "The consignment number is missing.");
            }
            if (postcode.Length < 2)
            {
                return BrokenRule("204", "The delivery address cannot be routed: no postcode.");
            }
            if (country.Length != 2)
            {
                return BrokenRule("205", "The delivery country is not valid.");
            }
            DateTime collection;
            if (!DateTime.TryParse(Text(consignment, "collectionDateTime"), CultureInfo.InvariantCulture, DateTimeStyles.None, out collection))
            {
                return BrokenRule("301", "The collection date is not valid.");
            }

            bool international = country != senderCountry;
            string option = Text(consignment, "product", "option");
            string piece = Text(consignment, "pieceLine", "pieces", "sequenceNumbers");
            string area = postcode.Substring(0, 2);
            string destinationDepot = country + area;
            var labelData = new XElement("consignmentLabelData",
                new XElement("consignmentNumber", consignmentNumber),
                Address("sender", sender),
                Address("delivery", delivery),
                new XElement("account", new XElement("accountNumber", Text(consignment, "account", "accountNumber"))),
                new XElement("totalNumberOfPieces", Text(consignment, "totalNumberOfPieces")),
                new XElement("product", new XAttribute("id", Text(consignment, "product", "id")), (Text(consignment, "product", "type") == "D" ? "EXPRESS DOCUMENTS" : "EXPRESS")),
                new XElement("option", new XAttribute("id", option), option),
                new XElement("collectionDate", collection.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)),
                new XElement("marketDisplay", new XAttribute("code", international ? "INT" : "DOM"), international ? "INT" : "DOM"),
                new XElement("transportDisplay", new XAttribute("code", international ? "AIR" : "ROAD"), international ? "AIR" : "ROAD"),
                international ? new XElement("freeCirculationDisplay", new XAttribute("code", "C")) : null,
                new XElement("sortSplitText", area),
                new XElement("xrayDisplay", new XAttribute("code", option == "HZ" ? "N" : "X"), option == "HZ" ? "NO X-RAY" : "X-RAY"),
                new XElement("originDepot", new XElement("depotCode", senderCountry + Text(sender, "postcode").PadRight(2, '0').Substring(0, 2))),
                international ? new XElement("transitDepots",
                    new XElement("transitDepot", new XElement("depotCode", senderCountry + "HUB")),
                    new XElement("transitDepot", new XElement("depotCode", country + "HUB")),
                    new XElement("sortDepot", new XElement("depotCode", country + "HUB"), new XElement("sortLocationCode", area))) : null,
                new XElement("destinationDepot", new XElement("depotCode", destinationDepot),
                    new XElement("dueDayOfMonth", collection.AddDays(international ? 2 : 1).Day.ToString("00", CultureInfo.InvariantCulture))),
                new XElement("clusterCode", country + postcode.Substring(0, 1)));
            var pieceData = new XElement("pieceLabelData",
                new XElement("pieceNumber", piece),
                new XElement("weightDisplay", new XAttribute("code", "KG"), Text(consignment, "pieceLine", "pieceMeasurements", "weight") + " kg"),
                new XElement("pieceReference", Text(consignment, "pieceLine", "pieces", "pieceReference")),
                new XElement("barcode", new XAttribute("symbology", "128C"), consignmentNumber + piece.PadLeft(3, '0') + destinationDepot));
            return new XElement("labelResponse", new XElement("consignment", new XAttribute("key", (string)consignment.Attribute("key") ?? string.Empty), pieceData, labelData));
        }
    }
}
