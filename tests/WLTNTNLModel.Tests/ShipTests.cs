/*
 * Tests the ship and void transactions on the sample ship request. A ship run draws a
 * check-digited tracking number from carrier account 1, prices each package and renders a routed
 * label as base64 printer text. Data() rewrites that account's next number and future range, so
 * check digits and the switch to the future range can be traced. One test hooks a static data
 * event handler to change the routing answer before the label is drawn.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using WLCrossCutting;
using WLEnumerators;
using WLException;
using WLXmlWrapper;
using Xunit;

namespace WLTNTNLModel.Tests
{
    public class ShipTests
    {
        private static XDocument Data(string trackingNumber, string futureFrom = "20000000", string futureTo = "20000999")
        {
            XDocument data = Samples.Load("data.xml");
            // Only the carrier account with Id 1 is edited, and First throws if the sample lacks
            // it.
            XElement account = data.Root.Elements("CarrierAccount").First(a => (string)a.Attribute("Id") == "1");
            account.SetAttributeValue("TrackingNumber", trackingNumber);
            // Empty strings for both ends leave no future range to switch to.
            account.SetAttributeValue("FUTTrackingFrom", futureFrom);
            account.SetAttributeValue("FUTTrackingTo", futureTo);
            return data;
        }

        [Fact]
        public void ShipGivesTrackingNumberChargesAndTheRoutedBbsLabel()
        {
            XElement ship = Samples.Run("ship", Samples.Load("ship-request.xml")).Get("Ship");

            // Nine digits: the account's eight-digit next number followed by its check digit, as
            // the theory below shows.
            Assert.Equal("100000003", ship.Get("MasterTrack").Value);
            Assert.Equal("DE10", ship.Get("Destination").Value);
            XElement package = ship.Get("Package");
            Assert.Equal(55, package.Get("Published").Number("Base"));
            string label = Samples.Label(package);
            Assert.StartsWith("^XA", label);
            Assert.Contains("^FDConnoteNumber: 100000003^FS", label);
            // The barcode data is the tracking number followed by 001001.
            Assert.Contains("^BCN,100,Y,N,N^FD100000003001001^FS", label);
            Assert.Contains("^FDRoutingText0: AIR AMS-DE10^FS", label);
        }

        [Fact]
        public void SeveralPackagesShareTheTrackingNumberAndOnlyTheLastCarriesTheLabel()
        {
            XDocument request = Samples.Load("ship-request.xml");
            request.Get("ExpectedPackageCount").Value = "2";
            // A deep copy of the first package; only Id and PackageOrder are changed, so both
            // packages weigh the same.
            var second = new XElement(request.Get("Package"));
            second.Element("Id").Value = "2";
            second.Element("PackageOrder").Value = "2";
            request.Root.Add(second);

            var packages = Samples.Run("ship", request).Descendants("Package").ToList();

            Assert.All(packages, p => Assert.Equal("100000003", p.Element("TrackingNumber").Value));
            // Earlier packages carry no ShipLabel. The single label sits on the last package and
            // names piece 02.
            Assert.Null(packages[0].Element("ShipLabel"));
            Assert.Contains("PieceNumber: 02", Samples.Label(packages[1]));
        }

        [Fact]
        public void VoidRunsItsEmptyFlowsAndReturnsTheEmptyResponse()
        {
            // Void on a ship request gives a Ship element with no Package elements and no
            // MasterTrack.
            XElement ship = Samples.Run("void", Samples.Load("ship-request.xml")).Get("Ship");

            Assert.Empty(ship.Elements("Package"));
            Assert.Null(ship.Element("MasterTrack"));
        }

        [Theory]
        [InlineData("10000002", "100000025")]
        [InlineData("10000014", "100000140")]
        public void TheTrackingNumberGetsItsCheckDigit(string next, string expected)
        {
            // 10000002 gains check digit 5, and 10000014 gains 0. The future range is emptied, so
            // a number outside the range would throw instead of switching.
            XElement ship = Samples.Run("ship", Samples.Load("ship-request.xml"), Data(next, "", ""));

            Assert.Equal(expected, ship.Get("MasterTrack").Value);
        }

        [Fact]
        public void AFirstPackageWithATrackingNumberKeepsIt()
        {
            XDocument request = Samples.Load("ship-request.xml");
            // A tracking number already on the first package becomes the master, so none is drawn
            // from the account.
            request.Get("Package").Add(new XElement("TrackingNumber", "555555555"));

            Assert.Equal("555555555", Samples.Run("ship", request).Get("MasterTrack").Value);
        }

        [Fact]
        public void ASpentRangeSwitchesToTheFutureRangeOrStops()
        {
            // With 10000999 as the next number, the host moves to the future range start 20000000,
            // whose check digit 6 gives 200000006.
            XElement ship = Samples.Run("ship", Samples.Load("ship-request.xml"), Data("10000999"));
            Assert.Equal("200000006", ship.Get("MasterTrack").Value);

            // Without a future range, the run stops. The message is compared word for word,
            // including the missing space after the full stop.
            var error = Assert.Throws<WLErrorException>(() => Samples.Run("ship", Samples.Load("ship-request.xml"), Data("10000999", "", "")));
            Assert.Equal("Tracking Number is not in the setup range.Please request additional tracking numbers from the carrier.", error.Message);
        }

        [Fact]
        public void AHandlerThatClearsSlowFastLeavesItOffTheLabel()
        {
            // DataEventHandlers is static and seen by every host run. Test parallelization is
            // disabled for the assembly in Samples, so no other test runs while this handler
            // clears SlowFast on each routing response.
            Utilities.DataEventHandlers[WLServerEvents.HERMESUKMapUnilabResponseDTOToUnilabRes] =
                (ref IWLXmlSerializable shipment, ref IWLXmlSerializable response) => ((WLUnilabResponse)response).SlowFast = null;
            try
            {
                string label = Samples.Label(Samples.Run("ship", Samples.Load("ship-request.xml")).Get("Package"));

                Assert.Contains("^FDRoutingText0: AIR AMS-DE10^FS", label);
                Assert.DoesNotContain("SlowFast", label);
            }
            finally
            {
                // Removing the handler in finally keeps it from changing later tests, even when an
                // assertion above fails.
                Utilities.DataEventHandlers.Remove(WLServerEvents.HERMESUKMapUnilabResponseDTOToUnilabRes);
            }
        }

        [Fact]
        public void UnilabRefusalStopsWithTheLibrarysMessage()
        {
            XDocument request = Samples.Load("ship-request.xml");
            request.Get("City").Value = "";
            // With both town and postcode empty, the routing library refuses, and its own message
            // reaches the caller unchanged.
            request.Get("Zip").Value = "";

            var error = Assert.Throws<WLErrorException>(() => Samples.Run("ship", request));
            Assert.Equal("Both DestinationPostCode and DestinationTown are not filled in.", error.Message);
        }

        [Fact]
        public void DangerousGoodsAndDryIceMarkTheLabel()
        {
            XDocument request = Samples.Load("ship-request.xml");
            // The service with id 1024 is already in the sample, so it only needs to be selected;
            // it adds DI beside HZ on the label.
            request.Descendants("Service").First(s => (string)s.Attribute("id") == "1024").SetAttributeValue("Selected", "true");
            request.Get("SpecialServices").Add(new XElement("Service", new XAttribute("id", "16777216"), new XAttribute("Name", "Dangerous Goods"), new XAttribute("Selected", "true"), new XAttribute("qualifiers", "true"),
                new XElement("Qualifiers", new XAttribute("Selected", "0"), new XElement("Sub", new XAttribute("Id", "16777220"), "Hazardous material"))));
            // The UN number goes on the last Details element and is printed as "UN NUMBER:1845".
            request.Descendants("Details").Last().Add(new XElement("DGUNNumber", "1845"));

            XElement package = Samples.Run("ship", request).Get("Package");

            string label = Samples.Label(package);
            Assert.Contains("^FDSortHazardCode: HAZ^FS", label);
            Assert.Contains("^FDOptionDescription1: DI HZ^FS", label);
            Assert.Contains("^FDUNCode: UN NUMBER:1845^FS", label);
            Assert.Contains("^FDSpecialInstruction: DANGEROUS GOODS AS PER ATTACHED DGD^FS", label);
            // The hazard option also adds a HAZMAT_FEE surcharge to the package's charges.
            Assert.Contains(package.Descendants("SurchargeType"), s => s.Value == "HAZMAT_FEE");
        }
    }
}
