// Stand-in for the host's WLEDIGenerator library: the EDI data segments and the generator that
// transforms them with a carrier's XSLT into the EDI file. Own code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Xsl;
using WLEntityModel;
using WLWebRequestXml;
using WLXmlWrapper;

namespace WLEDIGenerator
{
    public class WLEdiAdmin
    {
        public EngineParams EngineParams { get; set; }
        public CarrierAccounts CarrierAccounts { get; set; }
    }

    public class WLEdiArticleDetails
    {
        public ArticleDetail ArticleDetail { get; set; }
    }

    public class WLEdiPackageDetails
    {
        public PackageDetail PackageDetail { get; set; }
        [XmlElement("Article")]
        public List<WLEdiArticleDetails> ArticleDetails { get; set; }
    }

    public class WLEdiShipmentDetail
    {
        public ShipmentDetail ShipmentDetail { get; set; }
        [XmlElement("Package")]
        public List<WLEdiPackageDetails> PackageDetails { get; set; }
    }

    public class WLEdiShipmentDetails
    {
        [XmlElement]
        public List<WLEdiShipmentDetail> Shipment { get; set; } = new List<WLEdiShipmentDetail>();
    }

    public class WLEdiDataSegments : XMLWrapperModelBase<WLEdiDataSegments>
    {
        public WLEdiAdmin Admin { get; set; }
        public WLEdiShipmentDetails Shipments { get; set; }
    }

    public class WLEdiGenerator
    {
        private readonly WLEdiDataSegments segments;

        public WLEdiGenerator(WLEdiDataSegments segments)
        {
            this.segments = segments;
        }

        /// <summary>
        /// Transforms the segments' XML with the named XSLT, found beside the module, into the file;
        /// the carrier code is handed to the XSLT as its parameter "carrier".
        /// </summary>
        public void TransformToEdiFormat(string fileName, string xsltFileName, string carrier)
        {
            var transform = new XslCompiledTransform();
            transform.Load(Path.Combine(AppContext.BaseDirectory, xsltFileName));
            var arguments = new XsltArgumentList();
            arguments.AddParam("carrier", string.Empty, carrier);
            using (var reader = XmlReader.Create(new StringReader(segments.GetXml())))
            using (var writer = File.CreateText(fileName))
            {
                transform.Transform(reader, arguments, writer);
            }
        }
    }
}
