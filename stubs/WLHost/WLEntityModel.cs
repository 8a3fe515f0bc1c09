// Stand-in for the host's WLEntityModel library: the carrier database's rows, views and stored
// procedure as entities. Own code, written from what the module reads and writes.
using System.Collections.Generic;
using System.Xml.Serialization;
using WLWebRequestXml;

namespace WLEntityModel
{
    public class TNTNLCarrier
    {
        public int Id { get; set; }
        public int CarrierAccountId { get; set; }
        public string OriginDepot { get; set; }
        public string OriginDepotCity { get; set; }
        public double VolFactEconomy { get; set; }
        public double VolFactExpress { get; set; }
        public double VolFactInternational { get; set; }
        public double DomFuelSurchargeCurrent { get; set; }
        public double IntFuelSurchargeCurrent { get; set; }
        public int? LatePickupFlag { get; set; }
        public double? DGSurcharge { get; set; }
        public long DimReq { get; set; }
        public string DivisionCode { get; set; }
        public int LabelType { get; set; }
        public string UserName { get; set; }
        public string SitePassword { get; set; }
        public string EDIFTP { get; set; }
        public string EDIUser { get; set; }
        public string EDIPassword { get; set; }
        public string EDIFolder { get; set; }
    }

    public class TNTZones
    {
        public int Id { get; set; }
        public string CountryCode { get; set; }
        public string CountryName { get; set; }
        public string City { get; set; }
        public string ZipMin { get; set; }
        public string ZipMax { get; set; }
        public string Zone { get; set; }
    }

    public class TNTRates
    {
        public int Id { get; set; }
        public string Service { get; set; }
        public string Zone { get; set; }
        public double WeightFrom { get; set; }
        public double WeightTo { get; set; }
        public double Rate { get; set; }
        public long RateUnit { get; set; }
    }

    public class EC
    {
        public int Id { get; set; }
        public string CountryCode { get; set; }
        public string CountryName { get; set; }
        public string ExceptionCity { get; set; }
        public string ExceptionMinZip { get; set; }
        public string ExceptionMaxZip { get; set; }
    }

    public class GTECountries
    {
        public int Id { get; set; }
        public string CountryCode { get; set; }
    }

    /// <summary>
    /// An engine parameter row (Id, Key, KeyValue, Description); as the EDI header's data contract
    /// it carries its rows in Items.
    /// </summary>
    public class EngineParams
    {
        public int Id { get; set; }
        public string Key { get; set; }
        public string KeyValue { get; set; }
        public string Description { get; set; }
        [XmlElement("EngineParam")]
        public List<EngineParamsEngineParam> Items { get; set; }
    }

    public class CarrierAccount
    {
        public int Id { get; set; }
        public string AccountNumber { get; set; }
        public string Name { get; set; }
        public string TrackingFrom { get; set; }
        public string TrackingTo { get; set; }
        public string TrackingNumber { get; set; }
        public string FUTTrackingFrom { get; set; }
        public string FUTTrackingTo { get; set; }
        public int TrackingNoWarning { get; set; }
        public long Threshold { get; set; }
    }

    /// <summary>Hands out the next tracking number of the carrier account's range.</summary>
    public class spGetNextTNTNLTrackingNumber
    {
        public int CarrierId { get; set; }
        public string TrackingNumber { get; set; }
    }

    public class Shipment
    {
        public int Id { get; set; }
        public int ManifestId { get; set; }
    }

    /// <summary>A carrier service id and the carrier's code for it.</summary>
    public class ServiceCodes
    {
        public int Id { get; set; }
        public string Code { get; set; }
    }

    public class VwTNTEdiShipDetail
    {
        public int ManifestID { get; set; }
        public string TrackingNumber { get; set; }
        public int Packagecount { get; set; }
        public int ServiceId { get; set; }
        public string SpecialServices { get; set; }
        public string Instructions { get; set; }
        public int TermOfSale { get; set; }
        public string ShipDate { get; set; }
        public string ReceiverName { get; set; }
        public string ReceiverAddress1 { get; set; }
        public string ReceiverCity { get; set; }
        public string ReceiverZip { get; set; }
        public string ReceiverCountry { get; set; }
    }

    public class VWTNTEDIPACKDETAIL
    {
        public int Id { get; set; }
        public int ShipmentId { get; set; }
        public string TrackingNumber { get; set; }
        public int PackageOrder { get; set; }
        public string Description { get; set; }
        public string PackageType { get; set; }
        public double Weight { get; set; }
        public string UOM { get; set; }
        public int Quantity { get; set; }
        public double Length { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public double Volume { get; set; }
        public string DImUnits { get; set; }
        public string ClientShipDatetime { get; set; }
        public string SpecialServices { get; set; }
    }

    public class VwTNTEdiArticleDetail
    {
        public string PackageId { get; set; }
        public string PackageIdRef { get; set; }
        public string CommodityCode { get; set; }
        public string Description { get; set; }
        public string CountryOfOrigin { get; set; }
        public double DeclaredValue { get; set; }
        public double UnitPrice { get; set; }
        public int Quantity { get; set; }
        public double Weight { get; set; }
        public double TotalWeight { get; set; }
        public string WeightUOM { get; set; }
    }
}
