/*
 * Tests the ship transaction's express label path against a local HTTP service that runs in this
 * process. The class fixture starts that service once on a free loopback port. Before each run of
 * the host, Ship points a fresh copy of the sample data's express label API setting and carrier
 * password at the service. The tests check the rendered label, refusals that come back as
 * WLErrorException, and a delivery town with non-ASCII letters.
 */
using System;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using WLException;
using Xunit;

namespace WLTNTNLModel.Tests
{
    /// <summary>Starts the express label service stand-in on a free port of 127.0.0.1.</summary>
    public class ExpressLabelServiceFixture
    {
        public ExpressLabelServiceFixture()
        {
            Port = Samples.FreePort();
            // Main runs on a background thread so its serving loop cannot keep the test process
            // alive after the run. The arguments are the port, then the user and password the
            // service expects, and Ship's default password matches them.
            new Thread(() => ExpressLabelService.Program.Main(new[] { Port.ToString(), "tntuser", "tntsecret" })) { IsBackground = true }.Start();
            // Waits up to five seconds (100 tries, 50 ms apart) until the port accepts a
            // connection, so the first test does not reach a closed port.
            Samples.WaitForPort(Port);
        }

        public int Port { get; private set; }
    }

    public class ExpressLabelTests : IClassFixture<ExpressLabelServiceFixture>
    {
        private readonly int port;

        public ExpressLabelTests(ExpressLabelServiceFixture service)
        {
            port = service.Port;
        }

        private XElement Ship(XDocument request, string password = "tntsecret")
        {
            XDocument data = Samples.Load("data.xml");
            // First throws if data.xml lacks this parameter, so a changed sample fails here rather
            // than calling some other address.
            data.Root.Elements("SystemParameter").First(p => (string)p.Attribute("Name") == "TNTNLWebExpressLabelApi")
                .SetAttributeValue("Value", "http://127.0.0.1:" + port + "/expresslabel");
            // Only the carrier with account id 2 gets the password, so passing "wrong" produces
            // the 401 refusal checked below.
            data.Root.Elements("TNTNLCarrier").First(c => (string)c.Attribute("CarrierAccountId") == "2").SetAttributeValue("SitePassword", password);
            return Samples.Run("ship", request, data);
        }

        [Fact]
        public void ShipRendersTheExpressLabelFromTheServicesAnswer()
        {
            XElement response = Ship(Samples.Load("ship-express-request.xml"));

            Assert.Equal("300000009", response.Get("MasterTrack").Value);
            string label = Samples.Label(response);
            Assert.Contains("^FDTNT EXPRESS^FS", label);
            Assert.Contains("^FDDestinationDepotCode: DE10^FS", label);
            Assert.Contains("^FDTransitDepotCode: NLHUB^FS", label);
            // The barcode data joins INV-1001001 with DE10, the destination depot code the service
            // answered with.
            Assert.Contains("^BCN,100,Y,N,N^FDINV-1001001DE10^FS", label);
            Assert.Contains("^FDdTown: Berlin^FS", label);
        }

        [Fact]
        public void RefusalsOfTheServiceStopTheShipment()
        {
            XDocument noPostcode = Samples.Load("ship-express-request.xml");
            noPostcode.Get("Zip").Value = "";
            var refused = Assert.Throws<WLErrorException>(() => Ship(noPostcode));
            // The message is a fixed prefix, a CR LF, and then the service's own reason for
            // refusing the empty postcode.
            Assert.Equal("Failed to Validate with Express Label.\r\nThe delivery address cannot be routed: no postcode.", refused.Message);

            var unauthorized = Assert.Throws<WLErrorException>(() => Ship(Samples.Load("ship-express-request.xml"), "wrong"));
            // Only the HTTP status 401 is checked, as a substring of whatever message the host
            // builds.
            Assert.Contains("401", unauthorized.Message);
        }

        [Fact]
        public void ADeliveryTownWithNonAsciiLettersIsSentWhole()
        {
            XDocument request = Samples.Load("ship-express-request.xml");
            request.Get("City").Value = "Köln";
            request.Get("Zip").Value = "50667";

            // The town must reach the label unchanged, so neither the request nor the answer may
            // lose the non-ASCII letter.
            Assert.Contains("^FDdTown: Köln^FS", Samples.Label(Ship(request)));
        }
    }
}
