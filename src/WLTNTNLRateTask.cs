using System.Linq;
using WLInterfaces;
using WLContext;
using WLEntityModel;
using WLXmlWrapper;
using WLEnumerators;

namespace WLTNTNLModel
{
    /// <summary>
    /// This task calculates the freight charges of the rated shipment.
    /// </summary>
    public class WLTNTNLRateTask
    {       
		/// <summary>
		/// Holds the reference of generic data class
		/// </summary>
        private WLTNTNLGenericData _genericData;

        /// <summary>
        /// Holds the shipment request
        /// </summary>
        private WLShipmentRequest shipmentRequest;

        /// <summary>
        /// Initializes a new instance of WLTNTNLRateTask class
        /// </summary>
        public WLTNTNLRateTask()
        {
            //Resolve the genericdata
            _genericData = WLHttpContext.GetOrResolveItem<WLTNTNLGenericData>(true);

            //Get values from Http context
            shipmentRequest = WLHttpContext.GetOrResolveItem<WLShipmentRequest>(true);
        }

        /// <summary>
        /// This method represents the execution task of the TNT Express NL rate task 
        /// </summary>
        public void ExecuteTask()
        {
            //Checking whether reference is called for activate and shipment rated is equal to "True"
            if ((shipmentRequest.PaymentType.Selected == WLConstant.REFERENCE_FROM) && (shipmentRequest.ShipVia.SelectedSubItem.Rated == WLTNTNLConstant.TRUE))
            {
                //Call the calculate freight charges
                _genericData.CalculateFreightCharges(shipmentRequest);
            }
        }
    }
}
