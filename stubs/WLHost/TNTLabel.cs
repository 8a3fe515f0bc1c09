// Stand-in for the host's WLXmlWrapper TNTLabel: the carrier label's data that the label printer
// generator renders. Own code, written from what the module fills.
namespace WLXmlWrapper
{
    public class TNTLabelBox1
    {
        public string DivisionDescription { get; set; }
        public string ConnoteNumber { get; set; }
        public string NumberOfPieces { get; set; }
        public string PieceNumber { get; set; }
    }

    public class TNTLabelBox2
    {
        public string OriginBulId { get; set; }
        public string PickupDate { get; set; }
        public string SenderReference { get; set; }
    }

    public class TNTLabelBox3
    {
        public string VersionDate { get; set; }
        public string VersionTime { get; set; }
        public string VersionUser { get; set; }
        public string VersionMasterfileDate { get; set; }
        public string VersionApplicationCode { get; set; }
        public string VersionDriverCode { get; set; }
    }

    public class TNTLabelBox4
    {
        public string ValueCode0 { get; set; }
        public string ValueCode1 { get; set; }
        public string TNTReference { get; set; }
    }

    public class TNTLabelBox5
    {
        public string ProductDescription { get; set; }
        public string OptionDescription0 { get; set; }
        public string OptionDescription1 { get; set; }
    }

    public class TNTLabelBox6
    {
        public string DestinationTown { get; set; }
        public string DestinationPostCode { get; set; }
        public string DeliveryZone { get; set; }
        public string DepotActionDayMonth { get; set; }
        public string DepotActionDayWeek { get; set; }
    }

    public class TNTLabelBox7
    {
        public string RoutingText0 { get; set; }
        public string RoutingText1 { get; set; }
        public string SlowFast { get; set; }
        public string SortSplitCode { get; set; }
        public string SortHazardCode { get; set; }
    }

    public class TNTLabelBox8
    {
        public string LocalHubFromCountry { get; set; }
        public string LocalHubFromDepot { get; set; }
        public string ViaDepot1 { get; set; }
        public string ViaDepot2 { get; set; }
        public string ViaDepot3 { get; set; }
        public string SortCellLocation { get; set; }
        public string SortBulId { get; set; }
        public string SortCell { get; set; }
    }

    public class TNTLabelBoxA
    {
        public string DestinationBulId { get; set; }
        public string LocalHubToDepotDescription { get; set; }
        public string ClusterCode { get; set; }
        public string LocalHubToDepot { get; set; }
        public string DestinationCountryName { get; set; }
        public string DestinationCountryId { get; set; }
    }

    public class TNTLabelBoxB
    {
        public string BarcodeValue { get; set; }
    }

    public class TNTLabelBoxSender
    {
        public string Account { get; set; }
        public string Name { get; set; }
        public string Address1 { get; set; }
        public string City { get; set; }
        public string Zip { get; set; }
        public string Country { get; set; }
    }

    public class TNTLabelBoxRecipient
    {
        public string Name { get; set; }
        public string Address1 { get; set; }
        public string City { get; set; }
        public string Zip { get; set; }
        public string Country { get; set; }
    }

    public class SenderAddress
    {
        public string sName { get; set; }
        public string sAddressLine1 { get; set; }
        public string sAddressLine2 { get; set; }
        public string sTown { get; set; }
        public string sProvince { get; set; }
        public string sPostcode { get; set; }
        public string sCountry { get; set; }
    }

    public class DeliveryAddress
    {
        public string dName { get; set; }
        public string dAddressLine1 { get; set; }
        public string dAddressLine2 { get; set; }
        public string dTown { get; set; }
        public string dProvince { get; set; }
        public string dPostcode { get; set; }
        public string dCountry { get; set; }
    }

    public class TNTLabel : XMLWrapperModelBase<TNTLabel>
    {
        // BBS label boxes, filled from the Unilab routing library's answer.
        public TNTLabelBox1 Box1 { get; set; }
        public TNTLabelBox2 Box2 { get; set; }
        public TNTLabelBox3 Box3 { get; set; }
        public TNTLabelBox4 Box4 { get; set; }
        public TNTLabelBox5 Box5 { get; set; }
        public TNTLabelBox6 Box6 { get; set; }
        public TNTLabelBox7 Box7 { get; set; }
        public TNTLabelBox8 Box8 { get; set; }
        public TNTLabelBoxA BoxA { get; set; }
        public TNTLabelBoxB BoxB { get; set; }
        public TNTLabelBoxSender BoxSender { get; set; }
        public TNTLabelBoxRecipient BoxRecipient { get; set; }
        public string UNCode { get; set; }
        public string SpecialInstruction { get; set; }

        // Express label fields, filled from the express label service's answer.
        public string MarketDisplay { get; set; }
        public string TransportDisplay { get; set; }
        public string SortSplitText { get; set; }
        public string XrayDisplay { get; set; }
        public string FreeCirculationDisplay { get; set; }
        public string ConsignmentNumber { get; set; }
        public string PieceNumber { get; set; }
        public string TotalNumberOfPieces { get; set; }
        public string WeightDisplay { get; set; }
        public string Product { get; set; }
        public string Option { get; set; }
        public string PieceReference { get; set; }
        public string AccountNumber { get; set; }
        public string OriginDepotCode { get; set; }
        public string CollectionDate { get; set; }
        public SenderAddress SenderAddress { get; set; }
        public string TransitDepotCode { get; set; }
        public string TransitDepotCode1 { get; set; }
        public string TransitDepotCode2 { get; set; }
        public string SortDepotCode { get; set; }
        public string SortLocationCode { get; set; }
        public string DestinationDepotCode { get; set; }
        public string DestinationDueDayOfMonth { get; set; }
        public DeliveryAddress DeliveryAddress { get; set; }
        public string ClusterCode { get; set; }
        public string Barcode { get; set; }
        public string Hazardous { get; set; }
    }
}
