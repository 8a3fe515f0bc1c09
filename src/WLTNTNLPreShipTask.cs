using System;
using System.Linq;
using WLEnumerators;
using WLException;
using WLInterfaces;
using WLContext;
using WLXmlWrapper;
using WLEntityModel;

namespace WLTNTNLModel
{
    /// <summary>
    /// This task validates the requested shipment values and assigns the tracking number
    /// before the shipment is processed.
    /// </summary>   
    public class WLTNTNLPreShipTask
    {

        /// <summary>
        /// Holds the reference of Data Access
        /// </summary>
        private IWLDataAccess dataAccess;

        /// <summary>
        /// Holds the shipment request
        /// </summary>
        private WLShipmentRequest shipmentRequest;
        /// <summary>
        /// Holds the reference of generic data class
        /// </summary>
        private WLTNTNLGenericData _genericData;
        /// <summary>
        /// Initializes a new instance of WLTNTNLPreShipTask class.
        /// </summary>
        public WLTNTNLPreShipTask()
        {
            //Instantiate the shipment request object
            _genericData = WLHttpContext.GetOrResolveItem<WLTNTNLGenericData>(true);
            // Data access and the request come from the request context, not from parameters.
            // Every step below works on these shared instances.
            dataAccess = WLHttpContext.GetOrResolveItem<IWLDataAccess>(true);
            shipmentRequest = WLHttpContext.GetOrResolveItem<WLShipmentRequest>(true);
        }

        /// <summary>
        /// This method is used to execute the preship task
        /// </summary>
        public void ExecutePreshipTask()
        {
            //Call ExecuteTask method to execute the preship task.            
            ExecuteTask();
        }

        /// <summary>
        /// This method represents the execution task of the TNT Express NL preship task
        /// </summary>
        private void ExecuteTask()
        {
            //Test connection string
            TestConnectionString();
            //Checks whether the tracking number is in setup limit
            CheckForTrackingNoWarning();
            //write inputxmlrequestfile
            _genericData.WriteInputXmlFile(shipmentRequest);

            //Gets the tracking number for Non Master packages
            GetTrackingNumber();
            //Gets the values from database
            _genericData.GetValuesfromDatabase(shipmentRequest);

            //check for valid destination (e.g) normal service not valid for USA/CAN destinations.
            _genericData.ValidateDestinationDetail(shipmentRequest);

            //if tracking number is not valis, raise an native error
            if (string.IsNullOrEmpty(_genericData.TrackingNumber) || _genericData.TrackingNumber.Length != 9)
            {
                //Throw the error message to user if the tracking number generated is not correct.
                throw new WLErrorException(WLTNTNLErrorCode.ErrorInvalidTrackingNumber, true);
            }
            //Checking whether ratining engine is false than dont check for EC destinations
            if (shipmentRequest.ShipVia.SelectedSubItem.Rated == WLTNTNLConstant.TRUE)
            {
                //Get the rating engine type
                _genericData.GetRatingEngineType();
                //Condition for checking declared for EC destination.
                _genericData.CheckForEC(shipmentRequest);
            }


            //validate the used special services
            _genericData.ValidateSpecialservices(shipmentRequest);

            //Get the used special services
            _genericData.GetSpecialServices(shipmentRequest);

            //get weight details
            _genericData.GetWeightDetails(shipmentRequest);

            //Special services validation
            _genericData.CheckServicsValidation(shipmentRequest);

            //Get the declared value
            _genericData.GetDeclaredValue(shipmentRequest);

            //Checks whether the DGU number is applicable or not
            _genericData.GetDGUNumber(shipmentRequest);

            //Check whether the declared value is valid or not
            if ((!_genericData.DestinationInEC) && (_genericData.DeclaredValue <= 0) && (!_genericData.DocumentShipment))
            {
                //Throw the error message to user
                throw new WLErrorException(WLTNTNLErrorCode.ErrorInvalidDeclareValue, true);
            }

            //Unilab validation
            if (_genericData.LabelType == WLTNTNLConstant.Zero)
            {
                // LabelType zero selects the Unilab checks, which need the request. Every other
                // label type goes to the express label checks, which take no arguments.
                var unilabData = new WLTNTNLUnilabData();
                unilabData.ValidateWithUnilab(shipmentRequest);
            }
            else //Express/XL validation
            {
                var expressLabelData = new WLTNTNLExpressLabelData();
                expressLabelData.ValidateWithExpressLabel();
            }
            //Checks whether Return label or not.
            if (((shipmentRequest.PaymentType.Selected == WLConstant.REFERENCE_FROM) && (shipmentRequest.ExpectedPackageCount == shipmentRequest.Package.Count)))
            {
                // This only runs for "reference from" payment, and only once the request holds as
                // many packages as expected. So it happens once per shipment, on its last package,
                // not for each package.
                _genericData.CheckGTE(shipmentRequest);
            }
        }

        /// <summary>
        /// This method is used to test connection string
        /// </summary>
        private void TestConnectionString()
        {
            // The probe query runs before any tracking number is taken. A bad connect string then
            // fails here and no number from the range is consumed. Only WLErrorException is
            // translated; any other exception propagates unchanged.
            try
            {
                //Test connection string by querying connect string table
                dataAccess.ComplexQuery<TNTZones>(
                    x => x.Zone != string.Empty).FirstOrDefault();
            }
            catch (WLException.WLErrorException exception)
            {
                //Throwing error message to WebLink client
                if (exception.Message.Contains("Invalid object name"))
                {
                    //Throw the error to WebLink 
                    throw new Exception("The Carrier Account 'Connect String' is not pointing to the expected database structure.");
                }
                else
                {
                    //Throw the error to WebLink 
                    throw new Exception("Unable to connect to the carrier account database.");
                }
            }
        }

        /// <summary>
        ///  Gets the tracking number.
        /// </summary>
        private void GetTrackingNumber()
        {
            //Filter the first and non master packages            
            var firstPackage = shipmentRequest.Package.Where(package => package.Id == 0).FirstOrDefault();

            //Check whether it is first and non master package or not
            if (firstPackage != null && firstPackage.PackageOrder == 1)
            {
                //Check whether the tracking number already present or not.
                if (firstPackage.TrackingNumber.Length > 0)
                {
                    //Assign the tracking number to the variable
                    _genericData.TrackingNumber = firstPackage.TrackingNumber;
                }
                else //If the tracking number not available then call SetTrackingNumber method.
                {
                    //Call SetTrackingNumber method.
                    SetTrackingNumber();
                }
            }
            else if (firstPackage != null && firstPackage.PackageOrder > 1) //Else if it is non master package.
            {
                //Check whether the shipment requst has the tracking number or not.
                if (shipmentRequest.TrackingNumber.Length > 0)
                {
                    //Assign the tracking number to the variable
                    _genericData.TrackingNumber = shipmentRequest.TrackingNumber;
                }
            }
        }

        /// <summary>
        /// This method is used to set tracking number for non master package
        /// </summary>
        private void SetTrackingNumber()
        {
            //Create an instance of the tracking number stored procedure
            var spTrackingNumber = new spGetNextTNTNLTrackingNumber()
            {
                //Assign the carrier id
                CarrierId = shipmentRequest.ShipVia.SelectedSubItem.Account
            };

            //Execute Stored Procedure to get next tracking no
            dataAccess.ExecuteStoredProcedure<spGetNextTNTNLTrackingNumber>(spTrackingNumber, -1);

            //Store the returned tracking number.
            string trackingNumber = (spTrackingNumber.TrackingNumber).Trim();

            //Check whether the tracking number is valid or not.
            if (!string.IsNullOrEmpty(trackingNumber) && trackingNumber != "-1")
            {
                //Check the tracking number digit.
                CheckDigit(trackingNumber);
            }
        }

        /// <summary>
        /// Checks the tracking number digit.
        /// </summary>
        /// <param name="trackingNumber">tracking number</param>
        private void CheckDigit(string trackingNumber)
        {
            // The check digit is a weighted sum mod 11 over the first eight characters, with
            // weights 8,6,4,2,3,5,9,7. The input must have at least eight digits, and the
            // nine-character check in ExecuteTask expects exactly eight. For example, "12345678"
            // gives 8+12+12+8+15+30+63+56 = 204.
            int sum = trackingNumber[0].ToString().ToInt() * 8 + trackingNumber[1].ToString().ToInt() * 6 +
                        trackingNumber[2].ToString().ToInt() * 4 + trackingNumber[3].ToString().ToInt() * 2 +
                        trackingNumber[4].ToString().ToInt() * 3 + trackingNumber[5].ToString().ToInt() * 5 +
                        trackingNumber[6].ToString().ToInt() * 9 + trackingNumber[7].ToString().ToInt() * 7;

            // Integer division floors, so this subtracts the largest multiple of 11. For 204 that
            // is 198, leaving a remainder of 6.
            int tempQuotient = (sum / 11) * 11;
            int tempRemainder = sum - tempQuotient;
            // Remainder 0 maps to 5 and remainder 1 maps to 0. Any other remainder r (2..10) gives
            // 11 - r, always one digit. Remainder 6 gives 5, so "12345678" becomes "123456785".
            switch (tempRemainder)
            {
                case 0:
                    _genericData.TrackingNumber = trackingNumber + "5";
                    break;
                case 1:
                    _genericData.TrackingNumber = trackingNumber + "0";
                    break;
                default:
                    if (tempRemainder != 0 || tempRemainder != 1)
                    {
                        _genericData.TrackingNumber = trackingNumber + (11 - tempRemainder).ToString();
                    }
                    break;
            }
        }

        /// <summary>
        /// Checks For Tracking number warning
        /// </summary>
        private void CheckForTrackingNoWarning()
        {
            //Query the carrier account based on the given carrier account id
            var pCarrierAccount = dataAccess.GetById<CarrierAccount>(shipmentRequest.ShipVia.SelectedSubItem.Account);
            //Check whether the carrier account record is not null and tracking warning is enabled.
            if (pCarrierAccount != null && pCarrierAccount.TrackingNoWarning == 1)
            {
                //Calucate the available tracking numbers ie(To tracking no - current tracking no.)
                long remaining = Convert.ToInt64(pCarrierAccount.TrackingTo) - Convert.ToInt64(pCarrierAccount.TrackingNumber);
                //Check, whether the available tracking no range is less than the given threshold or not
                if (remaining <= pCarrierAccount.Threshold && remaining == 0)
                {
                    // TryParse leaves these at 0 when a future range field is empty or not
                    // numeric. So an empty or unparsable future range is treated the same as a
                    // missing one.
                    long futTrackingFrom = 0;
                    long futTrackingTo = 0;
                    long.TryParse(pCarrierAccount.FUTTrackingFrom, out futTrackingFrom);
                    long.TryParse(pCarrierAccount.FUTTrackingTo, out futTrackingTo);
                    if (futTrackingFrom != 0 && futTrackingTo != 0)
                    {
                        // The current range is replaced by the future range, and the next number
                        // starts at its first value. The future fields are cleared so the same
                        // future range cannot be switched to twice.
                        pCarrierAccount.TrackingTo = pCarrierAccount.FUTTrackingTo;
                        pCarrierAccount.TrackingFrom = pCarrierAccount.FUTTrackingFrom;
                        pCarrierAccount.TrackingNumber = pCarrierAccount.FUTTrackingFrom;
                        pCarrierAccount.FUTTrackingFrom = "";
                        pCarrierAccount.FUTTrackingTo = "";
                    }
                    else
                    {
                        // With no future range on file, the shipment is stopped rather than given
                        // a number outside the setup range.
                        throw new WLErrorException("Tracking Number is not in the setup range.Please request additional tracking numbers from the carrier.", true);
                    }
                }
            }
        }

    }
}
