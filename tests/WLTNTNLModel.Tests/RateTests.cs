/*
 * Tests the rate transaction on the sample rate request. Each test loads rate-request.xml, changes
 * it through Request's callback, runs the host and reads the answer's Package elements. The
 * expected numbers follow a weight band per zone, a fuel surcharge of 12.5 % of the base, 0.02 a
 * kilo listed as OTHER_SURCHARGES, and fixed fees for selected services. Requests the carrier
 * cannot rate come back as WLErrorException, with the error code text as the message.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using WLException;
using Xunit;

namespace WLTNTNLModel.Tests
{
    public class RateTests
    {
        private static string[] Surcharges(XElement package)
        {
            // Turns each surcharge into "Type:Amount" in document order, so the asserted arrays
            // check the listing order as well as the amounts.
            return package.Descendants("Surcharge").Select(s => s.Element("SurchargeType").Value + ":" + s.Element("SurchargeAmountString").Value).ToArray();
        }

        private static XDocument Request(Action<XDocument> change)
        {
            XDocument request = Samples.Load("rate-request.xml");
            // Each call reloads the sample and edits it in place, so no change carries over to
            // another request.
            change(request);
            return request;
        }

        [Fact]
        public void RateGivesTheBandRateWithFuelAndGteSurcharges()
        {
            XElement package = Samples.Run("rate", Samples.Load("rate-request.xml")).Get("Package");

            // 5.5 kg to Berlin (zone 3) falls in the 55.00 band; fuel 12.5 % and GTE 0.02 a kilo.
            Assert.Equal(5.5, package.Number("BillWeight"));
            Assert.Equal(55, package.Get("Published").Number("Base"));
            // Fuel is 55 × 12.5 % = 6.875, listed as 6.88. GTE is 5.5 × 0.02 = 0.11. Special adds
            // the unrounded values: 6.875 + 0.11 = 6.985.
            Assert.Equal(6.985, package.Get("Published").Number("Special"), 6);
            Assert.Equal(new[] { "FUEL_SURCHARGE:6.88", "OTHER_SURCHARGES:0.11" }, Surcharges(package));
        }

        [Fact]
        public void SeveralPackagesSplitWeightChargesAndSurchargesByTheExpectedCount()
        {
            XDocument request = Request(r =>
            {
                // A count of 3, with 5 kg on the first package and its two copies, rates 15 kg for
                // the shipment.
                r.Get("ExpectedPackageCount").Value = "3";
                r.Get("ActualWeight").Value = "5";
                XElement first = r.Get("Package");
                for (int order = 2; order <= 3; order++)
                {
                    // The XElement copy constructor copies the whole package, so only PackageOrder
                    // differs between the three.
                    var next = new XElement(first);
                    next.Element("PackageOrder").Value = order.ToString();
                    r.Root.Add(next);
                }
            });

            var packages = Samples.Run("rate", request).Descendants("Package").ToList();

            // 15 kg in all: the 80.00 band, fuel 10.00, GTE 0.30, each a third per package.
            Assert.Equal(3, packages.Count);
            Assert.All(packages, p => Assert.Equal(5, p.Number("BillWeight"), 6));
            Assert.Equal(80, packages.Sum(p => p.Get("Published").Number("Base")), 6);
            // The last package's base is 80 less the two thirds given before it, so the three
            // bases add up to 80.
            Assert.Equal(80 - 2 * (80.0 / 3), packages[2].Get("Published").Number("Base"), 9);
            // Fuel 10.00 / 3 = 3.333 shows as 3.33. GTE 15 × 0.02 = 0.30 gives 0.10 a package.
            Assert.All(packages, p => Assert.Equal(new[] { "FUEL_SURCHARGE:3.33", "OTHER_SURCHARGES:0.10" }, Surcharges(p)));
        }

        [Fact]
        public void SelectedSpecialServicesAddTheirSurcharges()
        {
            XDocument request = Request(r =>
            {
                foreach (XElement service in r.Descendants("Service"))
                {
                    // Selecting every service of the sample request adds the dry ice, Saturday and
                    // special delivery fees expected below.
                    service.SetAttributeValue("Selected", "true");
                }
            });

            XElement package = Samples.Run("rate", request).Get("Package");

            Assert.Equal(new[] { "DRY_ICE_FEE:15.00", "FUEL_SURCHARGE:6.88", "SATURDAY_DELIVERY_FEE:20.00", "SPECIAL_DELIVERY_FEE:18.00", "OTHER_SURCHARGES:0.11" }, Surcharges(package));
            // Fuel stays at 6.88 beside the fees, so it is figured on the base alone. Special is
            // 53.00 in fees + 6.875 + 0.11 = 59.985.
            Assert.Equal(15 + 20 + 18 + 6.875 + 0.11, package.Get("Published").Number("Special"), 6);
        }

        [Fact]
        public void TheLimitedQuantitySurchargeIsListedWithTheOthers()
        {
            // A dangerous goods service whose qualifier sub has id 16777248 adds HAZMAT_FEE 12.00,
            // listed between fuel and the other surcharges.
            XDocument request = Request(r => r.Get("SpecialServices").Add(new XElement("Service", new XAttribute("id", "16777216"), new XAttribute("Name", "Dangerous Goods"), new XAttribute("Selected", "true"), new XAttribute("qualifiers", "true"),
                new XElement("Qualifiers", new XAttribute("Selected", "0"), new XElement("Sub", new XAttribute("Id", "16777248"), "Limited quantity")))));

            XElement package = Samples.Run("rate", request).Get("Package");

            Assert.Equal(new[] { "FUEL_SURCHARGE:6.88", "HAZMAT_FEE:12.00", "OTHER_SURCHARGES:0.11" }, Surcharges(package));
            Assert.Equal(12 + 6.875 + 0.11, package.Get("Published").Number("Special"), 6);
        }

        [Fact]
        public void WeightAboveTheFlatBandsIsChargedPerKiloAndVolumeWeightCounts()
        {
            // 34 kg: the 30 kg band (80.00) and 1.80 for each kilo above it.
            XElement perKilo = Samples.Run("rate", Request(r => r.Get("ActualWeight").Value = "34")).Get("Package");
            // The 30 kg band is 80.00, plus 4 kilos above it at 1.80: 87.20.
            Assert.Equal(80 + 1.8 * 4, perKilo.Get("Published").Number("Base"), 6);

            // 60 x 50 x 40 cm at 200 kg a cubic metre weighs 24 kg, more than the 5.5 kg on the scale.
            XElement bulky = Samples.Run("rate", Request(r => { r.Get("Length").Value = "60"; r.Get("Width").Value = "50"; r.Get("Height").Value = "40"; })).Get("Package");
            Assert.Equal(24, bulky.Number("BillWeight"), 6);
            Assert.Equal(80, bulky.Get("Published").Number("Base"));
        }

        [Fact]
        public void RequestsTheCarrierCannotRateAreRefused()
        {
            // At 100 kg no band applies to the zone, so rating stops.
            var noBand = Assert.Throws<WLErrorException>(() => Samples.Run("rate", Request(r => r.Get("ActualWeight").Value = "100")));
            Assert.Equal(WLTNTNLErrorCode.ErrorRateUnitNotFound, noBand.Message);

            // A destination country with no zone is refused before any band lookup.
            var notServed = Assert.Throws<WLErrorException>(() => Samples.Run("rate", Request(r => r.Get("Country").Value = "JP")));
            Assert.Equal(WLTNTNLErrorCode.ErrorZoneNotServe, notServed.Message);

            // City, state and zip must all be empty for this refusal.
            var noDestination = Assert.Throws<WLErrorException>(() => Samples.Run("rate", Request(r => { r.Get("City").Value = ""; r.Get("State").Value = ""; r.Get("Zip").Value = ""; })));
            Assert.Equal(WLTNTNLErrorCode.ErrorMissingCityStateZip, noDestination.Message);

            // A selected service the carrier does not offer (id 4096) is refused. The message
            // lists its Name followed by CR LF.
            var badService = Assert.Throws<WLErrorException>(() => Samples.Run("rate", Request(r => r.Root.Get("SpecialServices").Add(new XElement("Service", new XAttribute("id", "4096"), new XAttribute("Name", "COD"), new XAttribute("Selected", "true"))))));
            Assert.Equal("The following special service you selected is not a valid option:\r\nCOD\r\n", badService.Message);

            // Setting DimUnits to "2" instead of the sample's unit is refused.
            var notCentimetres = Assert.Throws<WLErrorException>(() => Samples.Run("rate", Request(r => r.Get("DimUnits").SetAttributeValue("Selected", "2"))));
            Assert.Equal(WLTNTNLErrorCode.ErrorInvalidDimensionUnit, notCentimetres.Message);
        }
    }
}
