// Stand-in for the host's WLWebRequestXml library: the transmit request and the data contracts
// of the EDI segments. Own code, written from what the module fills and the EDI XSLT reads.
using System.Collections.Generic;
using System.Xml.Serialization;

namespace WLWebRequestXml
{
    public class TransmitManifest
    {
        public string Id { get; set; }
        public string CarrierId { get; set; }
        public string FileName { get; set; }
    }

    public class Transmit
    {
        public TransmitManifest Manifest { get; set; }
    }

    public class EngineParamsEngineParam
    {
        public string Id { get; set; }
        public string Key { get; set; }
        public string KeyValue { get; set; }
        public string Description { get; set; }
    }

    public class CarrierAccountsCarrierAccount
    {
        public int Id { get; set; }
        public string AccountNumber { get; set; }
        public string Name { get; set; }
    }

    public class CarrierAccounts
    {
        [XmlElement("CarrierAccount")]
        public List<CarrierAccountsCarrierAccount> Items { get; set; }
    }

    public class ShipmentDetail
    {
        public string TrackingNumber { get; set; }
        public int Packagecount { get; set; }
        public string ShipDate { get; set; }
        public string ReceiverName { get; set; }
        public string ReceiverAddress1 { get; set; }
        public string ReceiverCity { get; set; }
        public string ReceiverZip { get; set; }
        public string ReceiverCountry { get; set; }
        public string DivisionCode { get; set; }
        public string ServiceCode { get; set; }
        public string SpecialServiceCodes { get; set; }
        public string Instructions { get; set; }
        public int ContainsHazardGoods { get; set; }
        public int OriginInEU { get; set; }
        public double ShipmentWeight { get; set; }
        public double ShipmentVolume { get; set; }
        public double DeclaredValue { get; set; }
    }

    public class PackageDetail
    {
        public int PackageOrder { get; set; }
        public string Description { get; set; }
        public string PackageType { get; set; }
        public int Quantity { get; set; }
        public double Weight { get; set; }
        public string UOM { get; set; }
        public double Length { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public double Volume { get; set; }
        public string DImUnits { get; set; }
    }

    public class ArticleDetail
    {
        public string Description { get; set; }
        public string CommodityCode { get; set; }
        public string CountryOfOrigin { get; set; }
        public int Quantity { get; set; }
        public double UnitPrice { get; set; }
        public double DeclaredValue { get; set; }
        public double Weight { get; set; }
        public double TotalWeight { get; set; }
        public string Weight_UOM { get; set; }
    }
}
