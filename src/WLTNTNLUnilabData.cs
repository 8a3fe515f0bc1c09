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
        /// One COM label engine per instance, so requests running at the same time do not share
        /// its fields.
        /// </summary>
        private dynamic unilab;

        public WLTNTNLUnilabData()
        {
            _genericData = WLHttpContext.GetOrResolveItem<WLTNTNLGenericData>(true);
            _tntLabel = WLContext.WLHttpContext.GetOrResolveItem<TNTLabel>(true);
            // Where no COM class is registered, the managed UniCom32.Unilab class is taken.
            Type t = Type.GetTypeFromProgID("UniCom32.Unilab") ?? Type.GetType("UniCom32.Unilab, UniCom32");
            if (unilab == null)
            {
                unilab = Activator.CreateInstance(t);
            }
            _shipmentRequest = WLHttpContext.GetOrResolveItem<WLShipmentRequest>(true);
        }
    }
}
