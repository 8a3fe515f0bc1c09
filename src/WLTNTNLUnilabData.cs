using System;
using WLContext;
using WLXmlWrapper;

namespace WLTNTNLModel
{
    public partial class WLTNTNLUnilabData
    {
        private WLTNTNLGenericData _genericData;
        private TNTLabel _tntLabel;
        private WLShipmentRequest _shipmentRequest;
        /// <summary>
        /// Static, so one COM label engine instance is shared by every instance and request.
        /// </summary>
        private static dynamic unilab;

        public WLTNTNLUnilabData()
        {
            _genericData = WLHttpContext.GetOrResolveItem<WLTNTNLGenericData>(true);
            _tntLabel = WLContext.WLHttpContext.GetOrResolveItem<TNTLabel>(true);
            // The ProgID is resolved on every construction, even when the shared engine already
            // exists; it is only used for the first instance. Where no COM class is registered,
            // the managed UniCom32.Unilab class is taken.
            Type t = Type.GetTypeFromProgID("UniCom32.Unilab") ?? Type.GetType("UniCom32.Unilab, UniCom32");
            if (unilab == null)
            {
                unilab = Activator.CreateInstance(t);
            }
            _shipmentRequest = WLHttpContext.GetOrResolveItem<WLShipmentRequest>(true);
        }
    }
}
