// Stand-in for the host's WLXmlWrapper library: the XML request and response classes the host
// exchanges with a module, serialized with XmlSerializer. Own code, written from what the module
// reads and writes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace WLXmlWrapper
{
    public interface IWLXmlSerializable
    {
        string GetXml(bool includeDeclaration = true);
        object Deserialize(string xml);
    }

    public abstract class XMLWrapperModelBase<T> : IWLXmlSerializable
    {
        public string GetXml(bool includeDeclaration = true)
        {
            var namespaces = new XmlSerializerNamespaces();
            namespaces.Add(string.Empty, string.Empty);
            using (var stream = new MemoryStream())
            {
                using (var writer = XmlWriter.Create(stream, new XmlWriterSettings { Indent = true, OmitXmlDeclaration = !includeDeclaration, Encoding = new UTF8Encoding(false) }))
                {
                    new XmlSerializer(typeof(T)).Serialize(writer, this, namespaces);
                }
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        public object Deserialize(string xml)
        {
            using (var reader = new StringReader(xml))
            {
                return new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }
    }

    /// <summary>A field of the host's form whose selected item the module reads.</summary>
    public class SelectionField<TField, TItem>
    {
        public TItem SelectedSubItem { get; set; }
    }

    public class WLShipVia
    {
        public string Code { get; set; }
        public string Engine { get; set; }
        public string Service { get; set; }
        public int Account { get; set; }
        public string Accountnumber { get; set; }
        public int Rated { get; set; }
    }

    public class ShipmentShipVia : SelectionField<ShipmentShipVia, WLShipVia> { }

    public static class WLConstant
    {
        /// <summary>The payment type whose freight is rated from the carrier's reference tables.</summary>
        public const int REFERENCE_FROM = 1;
    }

    public class ShipmentPaymentType
    {
        public const int SIPC = 4;

        public int Selected { get; set; }
    }

    public class ShipmentCountry
    {
        [XmlAttribute]
        public string name { get; set; }
        [XmlText]
        public string Value { get; set; }
    }

    public class ShipmentSite
    {
        public string SiteName { get; set; }
        public string SiteAddress1 { get; set; }
        public string SiteAddress2 { get; set; }
        public string SiteCity { get; set; }
        public string SiteZip { get; set; }
        public string SiteCountry { get; set; }
    }

    public class ShipmentReturnInfo
    {
        public string RICompanyName { get; set; }
        public string RIAddress1 { get; set; }
        public string RICity { get; set; }
        public string RIZip { get; set; }
        public string RICountry { get; set; }
    }

    public class ShipmentInternationalDocumentShipment
    {
        [XmlAttribute]
        public string active { get; set; }
    }

    public class ShipmentInternational
    {
        public ShipmentInternationalDocumentShipment DocumentShipment { get; set; } = new ShipmentInternationalDocumentShipment();
    }

    public class ShipmentPackageDimUnits
    {
        [XmlAttribute]
        public int Selected { get; set; }
    }

    public class ShipmentPackagePackageDetailsDetails
    {
        public string ItemDescription { get; set; }
        public double DeclaredValue { get; set; }
        public string DGUNNumber { get; set; }
    }

    public class ShipmentPackagePackageDetails
    {
        [XmlElement]
        public List<ShipmentPackagePackageDetailsDetails> Details { get; set; } = new List<ShipmentPackagePackageDetailsDetails>();
    }

    public class ShipmentPackageSpecialServicesServiceValue
    {
        [XmlText]
        public string Value { get; set; }
    }

    public class ShipmentPackageSpecialServicesServiceQualifiersSub
    {
        [XmlAttribute]
        public string Id { get; set; }
        [XmlText]
        public string Value { get; set; }
    }

    public class ShipmentPackageSpecialServicesServiceQualifiers
    {
        [XmlAttribute]
        public int Selected { get; set; }
        [XmlElement]
        public List<ShipmentPackageSpecialServicesServiceQualifiersSub> Sub { get; set; } = new List<ShipmentPackageSpecialServicesServiceQualifiersSub>();
    }

    public class ShipmentPackageSpecialServicesService
    {
        [XmlAttribute]
        public string id { get; set; }
        [XmlAttribute]
        public string CustomId { get; set; }
        [XmlAttribute]
        public string Name { get; set; }
        [XmlAttribute]
        public bool Selected { get; set; }
        [XmlAttribute]
        public bool qualifiers { get; set; }
        public ShipmentPackageSpecialServicesServiceValue Value { get; set; } = new ShipmentPackageSpecialServicesServiceValue();
        public ShipmentPackageSpecialServicesServiceQualifiers Qualifiers { get; set; } = new ShipmentPackageSpecialServicesServiceQualifiers();
    }

    public class ShipmentPackageSpecialServices
    {
        [XmlElement]
        public List<ShipmentPackageSpecialServicesService> Service { get; set; } = new List<ShipmentPackageSpecialServicesService>();
    }

    public class ShipmentPackage
    {
        public int Id { get; set; }
        public string PackageId { get; set; }
        public int PackageOrder { get; set; }
        public string TrackingNumber { get; set; } = string.Empty;
        public DateTime ShipOnDate { get; set; }
        public int LabelType { get; set; }
        public double ActualWeight { get; set; }
        public double Length { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public ShipmentPackageDimUnits DimUnits { get; set; } = new ShipmentPackageDimUnits();
        public ShipmentPackageSpecialServices SpecialServices { get; set; } = new ShipmentPackageSpecialServices();
        public ShipmentPackagePackageDetails PackageDetails { get; set; } = new ShipmentPackagePackageDetails();
    }

    public class WLShipmentRequest : XMLWrapperModelBase<WLShipmentRequest>
    {
        public long Transaction { get; set; }
        public int DebugFlag { get; set; }
        public string InvoiceNumber { get; set; }
        public string ReferenceNumber { get; set; }
        public string CustomerCode { get; set; }
        public string TrackingNumber { get; set; } = string.Empty;
        public int ExpectedPackageCount { get; set; }
        public string CurrencyType { get; set; }
        public decimal DeclaredValue { get; set; }
        public string SInstructions { get; set; }
        public ShipmentShipVia ShipVia { get; set; } = new ShipmentShipVia();
        public ShipmentPaymentType PaymentType { get; set; } = new ShipmentPaymentType();
        public string Contact { get; set; }
        public string Company { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Address3 { get; set; }
        public string City { get; set; } = string.Empty;
        public string State { get; set; } = string.Empty;
        public string Zip { get; set; } = string.Empty;
        public ShipmentCountry Country { get; set; } = new ShipmentCountry();
        public ShipmentSite Site { get; set; } = new ShipmentSite();
        public ShipmentReturnInfo ReturnInfo { get; set; } = new ShipmentReturnInfo();
        public ShipmentInternational International { get; set; } = new ShipmentInternational();
        [XmlElement]
        public List<ShipmentPackage> Package { get; set; } = new List<ShipmentPackage>();

        [XmlIgnore]
        public ShipmentPackage FirstPackage
        {
            get { return Package[0]; }
        }

        public bool IsDate(DateTime value)
        {
            return value != default(DateTime);
        }
    }

    public class ResultsShipCharges
    {
        public string BaseString { get; set; }
        public string Special { get; set; }
    }

    public class ResultsShipPackageRates
    {
        public double Base { get; set; }
        public double Special { get; set; }
        public double Total { get; set; }
    }

    public class ResultsShipPackageCustomer
    {
        public double Base { get; set; }
        public double Special { get; set; }
        public double Total { get; set; }
    }

    public class ResultsShipPackageSpecialServicesSurchargeSurcharge
    {
        public string SurchargeType { get; set; }
        public string SurchargeAmountString { get; set; }
    }

    public class ResultsShipPackage
    {
        public string PackageOrder { get; set; }
        public string PackageId { get; set; }
        public string TrackingNumber { get; set; }
        public double BillWeight { get; set; }
        public ResultsShipPackageRates Published { get; set; } = new ResultsShipPackageRates();
        public ResultsShipPackageRates BillAsPub { get; set; } = new ResultsShipPackageRates();
        public ResultsShipPackageRates Discount { get; set; } = new ResultsShipPackageRates();
        public ResultsShipPackageRates BillAsDis { get; set; } = new ResultsShipPackageRates();
        [XmlElement]
        public List<ResultsShipPackageCustomer> Customer { get; set; } = new List<ResultsShipPackageCustomer>();
        [XmlArrayItem("Surcharge")]
        public List<ResultsShipPackageSpecialServicesSurchargeSurcharge> SpecialServicesSurcharge { get; set; } = new List<ResultsShipPackageSpecialServicesSurchargeSurcharge>();
        public string ShipLabel { get; set; }
    }

    public class ResultsShip
    {
        public string ExpectedPackageCount { get; set; }
        public string InvoiceNumber { get; set; }
        public string MasterTrack { get; set; }
        public string CarrierCode { get; set; }
        public string Server { get; set; }
        public string Air { get; set; }
        public string Origin { get; set; }
        public string Destination { get; set; }
        public string CurrencyType { get; set; }
        public string DeclaredValue { get; set; }
        public string BilledWeight { get; set; }
        public ResultsShipCharges Published { get; set; } = new ResultsShipCharges();
        public ResultsShipCharges Discounted { get; set; } = new ResultsShipCharges();
        [XmlElement]
        public List<ResultsShipPackage> Package { get; set; } = new List<ResultsShipPackage>();
    }

    public class WLShipmentResponse : XMLWrapperModelBase<WLShipmentResponse>
    {
        public ResultsShip Ship { get; set; } = new ResultsShip();
    }

    public class WLManifestRequestError
    {
        [XmlAttribute]
        public string id { get; set; }
        [XmlText]
        public string Value { get; set; }
    }

    public class WLManifestRequest : XMLWrapperModelBase<WLManifestRequest>
    {
        [XmlAttribute]
        public string id { get; set; }
        public string CarrierId { get; set; }
        public string CarrierCode { get; set; }
        public string ManifestDate { get; set; }
        public int LabelPrinterType { get; set; }
        public WLManifestRequestError Error { get; set; }
        public string ManifestFilePath { get; set; }
        public string TransStatus { get; set; }
        public string ExportData { get; set; }
    }

    /// <summary>Base of the host's Unilab responses; the module adds nothing from it.</summary>
    public class WLUnilabStandardResponse { }

    public class UnilabError { }
}
