// Stand-in for the host's WLCarrierCodes library: looks a service id up in the carrier's
// ServiceCodes rows. Own code.
using System.Linq;
using WLContext;
using WLEntityModel;
using WLInterfaces;

namespace WLCarrierCodes
{
    public static class WLCarrierCodes
    {
        /// <summary>The carrier's code for the service id, or an empty string when none is set up.</summary>
        public static string GetServiceCode(int serviceId)
        {
            var row = WLHttpContext.GetOrResolveItem<IWLDataAccess>().GetById<ServiceCodes>(serviceId);
            return row != null ? row.Code : string.Empty;
        }
    }
}
