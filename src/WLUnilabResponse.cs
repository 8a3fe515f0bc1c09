using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;
using WLXmlWrapper;

namespace WLTNTNLModel
{
    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class WLUnilabResponse : XMLWrapperModelBase<WLUnilabResponse>
    {
        #region Properties

        public string VersionMasterfileDate { get; set; }
        public string VersionUser { get; set; }
        public string VersionTime { get; set; }
        public string VersionDate { get; set; }
        public string PickupDate { get; set; }
        public string DivisionDescription { get; set; }
        public string ConnoteNumber { get; set; }
        public string OriginBulId { get; set; }
        public string VersionApplicationCode { get; set; }
        public string VersionDriverCode { get; set; }
        public string DestinationPostCode { get; set; }
        public string DestinationTown { get; set; }
        public string ValueCode { get; set; }
        public string TNTReference { get; set; }
        public string ProductDescription { get; set; }
        public string OptionDescription { get; set; }
        public string DeliveryZone { get; set; }
        public string DepotActionDayMonth { get; set; }
        public string DepotActionDayWeek { get; set; }
        public string RoutingText { get; set; }
        public string SlowFast { get; set; }
        public string LocalHubFromCountry { get; set; }
        public string LocalHubFromDepot { get; set; }
        public string ViaDepot1 { get; set; }
        public string ViaDepot2 { get; set; }
        public string ViaDepot3 { get; set; }
        public string GatewayCode { get; set; }
        public string SortCellLocation { get; set; }
        public string SortBulId { get; set; }
        public string SortCell { get; set; }
        public string DestinationBulId { get; set; }
        public string LocalHubToDepotDescription { get; set; }
        public string ClusterCode { get; set; }
        public string LocalHubToDepot { get; set; }
        public string DestinationCountryName { get; set; }
        public string DestinationCountryId { get; set; }
        public string BarcodeValue { get; set; }
        public string SortSplitCode { get; set; }
        #endregion
    }
}
