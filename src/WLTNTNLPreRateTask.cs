using WLContext;
using WLInterfaces;
using WLXmlWrapper;
using WLEnumerators;

namespace WLTNTNLModel
{
    /// <summary>
    /// To Execute Pre Rate Task
    /// </summary>
    public class WLTNTNLPreRateTask
    {
        private IWLDataAccess dataAccess;
        private WLShipmentRequest shipmentRequest;
        private WLTNTNLGenericData _genericData;

        public WLTNTNLPreRateTask()
        {
            _genericData = WLHttpContext.GetOrResolveItem<WLTNTNLGenericData>(true);
            dataAccess = WLHttpContext.GetOrResolveItem<IWLDataAccess>(true);
            shipmentRequest = WLHttpContext.GetOrResolveItem<WLShipmentRequest>(true);

        }

        #region implement interface methods

        /// <summary>
        /// To Execute PreRate Generic Tasks
        /// </summary>
        public void ExecutePreRateTasks()
        {
            ExecuteTask();
        }
        #endregion

        /// <summary>
        /// To Execute pre rate flow
        /// </summary>
        private void ExecuteTask()
        {
            // The order of these steps matters, because each one reads values that the step before
            // it stored on the shared generic data.
            _genericData.WriteInputXmlFile(shipmentRequest); //writes the input xml
            _genericData.GetValuesfromDatabase(shipmentRequest); //getting the values from database
            _genericData.ValidateDestinationDetail(shipmentRequest); //validate the destination
            // The rating engine and the EC check are needed only for rated carriers.
            if (WLTNTNLConstant.TRUE == shipmentRequest.ShipVia.SelectedSubItem.Rated)
            {
                _genericData.GetRatingEngineType(); //Get the rating engine
                _genericData.CheckForEC(shipmentRequest); 
            }        
            _genericData.ValidateSpecialservices(shipmentRequest); 
            _genericData.GetSpecialServices(shipmentRequest); //To get the Special Services
            _genericData.GetWeightDetails(shipmentRequest); //To Get Weight details
            _genericData.CheckServicsValidation(shipmentRequest);
            _genericData.GetDeclaredValue(shipmentRequest); //To Get Declared Value
            _genericData.GetDGUNumber(shipmentRequest);
            // The request's declared value is overwritten only by a positive computed value; zero
            // or a negative value keeps what the caller sent.
            if (_genericData.DeclaredValue > 0)
            {
                shipmentRequest.DeclaredValue = (decimal)_genericData.DeclaredValue;
            }
            _genericData.DeclaredValueValidation();
            // The Unilab validation runs only for the BBS label type (LabelType equal to Zero).
            if (_genericData.LabelType == WLTNTNLConstant.Zero)
            {
                WLTNTNLUnilabData unilabData = new WLTNTNLUnilabData();
                unilabData.ValidateWithUnilab(shipmentRequest); //To Validate Unilab
            }
            // The guarantee check runs only for prepaid shipments, and only once the full set of
            // packages is present.
            if (shipmentRequest.PaymentType.Selected == (int)PaymentType.Prepaid
                && shipmentRequest.ExpectedPackageCount == shipmentRequest.Package.Count)
            {
                _genericData.CheckGTE(shipmentRequest); //To check GTE
            }

        }
    }
}
