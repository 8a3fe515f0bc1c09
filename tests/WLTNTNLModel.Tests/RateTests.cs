using System.Linq;
using System.Xml.Linq;
using WLException;
using Xunit;

namespace WLTNTNLModel.Tests
{
    public class RateTests
    {
        [Fact]
        public void RateGivesTheBandRateWithFuelAndGteSurcharges()
        {
            XElement package = Samples.Run("rate", Samples.Load("rate-request.xml")).Get("Package");

            // 5.5 kg to Berlin (zone 3) falls in the 55.00 band; fuel 12.5 % and GTE 0.02 a kilo.
            Assert.Equal(5.5, package.Number("BillWeight"));
            Assert.Equal(55, package.Get("Published").Number("Base"));
            Assert.Equal(6.985, package.Get("Published").Number("Special"), 6);
            Assert.Equal(new[] { "FUEL_SURCHARGE:6.88", "OTHER_SURCHARGES:0.11" },
                package.Descendants("Surcharge").Select(s => s.Element("SurchargeType").Value + ":" + s.Element("SurchargeAmountString").Value));
        }
    }
}
