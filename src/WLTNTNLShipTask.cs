using System.Linq;
using WLEntityModel;
using WLException;
using WLInterfaces;
using WLContext;
using WLXmlWrapper;

namespace WLTNTNLModel
{
    /// <summary>
    /// This task calculates the freight charges of the rated shipment at ship time.
    /// </summary>    
    public class WLTNTNLShipTask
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
        /// Initializes a new instance of the WLTNTNLShipTask class.
        /// </summary>
        public WLTNTNLShipTask()
        {
            //Resolve the generic data
            _genericData = WLHttpContext.GetOrResolveItem<WLTNTNLGenericData>(true);
            //Get values from Http context
            shipmentRequest = WLHttpContext.GetOrResolveItem<WLShipmentRequest>(true);

        }

        /// <summary>
        /// This method is used to execute the ship task
        /// </summary>
        public void ExecuteShipTask()
        {
            //Call ExecuteTask method to execute the ship task
            ExecuteTask();
        }

        /// <summary>
        /// This method is used to execute the TNT express ship task
        /// </summary>
        private void ExecuteTask()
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
