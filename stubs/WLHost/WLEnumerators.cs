// Stand-in for the host's WLEnumerators library: the enums the module reads.
// Own code, written from what the module calls.
using System.ComponentModel;

namespace WLEnumerators
{
    public enum WLLogSource
    {
        None,
        WLCommon,
        CarrierTransmit,
        GenericLibraryDeconsolidateRate,
        GenericLibraryExecuteRate,
        TNTNLTDirect,
        AuthenticationWebRequest,
    }

    /// <summary>Special service ids of the host's option list.</summary>
    public enum WLOptions : long
    {
        Priority = 999,
        DryIce = 1024,
        SaturdayDelivery = 2048,
        DangerousGoodsHazardous = 16777220,
        DangerousGoodsLimitedQuantity = 16777248,
        DangerousGoodsExceptedQuantity = 16777264,
        /// <summary>Another priority id; the module maps it to priority.</summary>
        PriorityAlternative = 8589934592,
    }

    public enum WLOptionGroups : long
    {
        HazourdousCode = 16777216,
    }

    public enum WLTransaction
    {
        VoidShipment = 3,
    }

    public enum WLShippingLabelTypes
    {
        ELTRON = 1,
        DATAMAX = 2,
        SATO = 3,
        ZEBRA_PNG_GRF = 4,
        ZEBRA_PNG_GRF_ZPL = 5,
    }

    public enum PaymentType
    {
        Prepaid = 1,
    }

    public enum WLServerEvents
    {
        TNTNLWebExpressLabelRequest,
        TNTNLWebExpressLabelResponse,
        HERMESUKMapUnilabReqToUnilabRequestDTO,
        HERMESUKMapUnilabResponseDTOToUnilabRes,
    }

    public enum WLSystemParameterEnum
    {
        TNTEdiFolderPathName,
        TNTNLWebExpressLabelApi,
        DebugFolderPath,
    }

    public enum WLApiResponseSeverity
    {
        [Description("ERROR")]
        Error,
    }

    public enum WLRatingEngine
    {
        TNT_NEW_LABEL,
    }
}
