using System.Collections.Generic;
using WLEnumerators;

namespace WLTNTNLModel
{
    /// <summary>
    /// Constants shared by the TNT NL flows: flag values, the valid special services and the
    /// EngineParams keys of the surcharge rates.
    /// </summary>
    public static class WLTNTNLConstant
    {
        public const int TRUE = 1;

        public const int Zero = 0;

        public const string FRANCE = "FR";

        /// <summary>
        /// Special services the carrier accepts; a dangerous goods group is valid when its
        /// selected sub-option is listed here.
        /// </summary>
        public static readonly List<WLOptions> ValidTNTNLOptions = new List<WLOptions>
        {
            WLOptions.DryIce,
            WLOptions.SaturdayDelivery,
            WLOptions.Priority,
            WLOptions.DangerousGoodsHazardous,
            WLOptions.DangerousGoodsExceptedQuantity,
            WLOptions.DangerousGoodsLimitedQuantity,
        };

        #region EngineParams keys

        public const string DISurcharge = "DISurcharge";

        public const string LQDomSurcharge = "LQDomSurcharge";

        public const string LQIntSurcharge = "LQIntSurcharge";

        public const string SatDelSurcharge = "SatDelSurcharge";

        public const string PriorityDomSurcharge = "PriorityDomSurcharge";

        public const string PriorityIntSurcharge = "PriorityIntSurcharge";

        #endregion
    }
}
