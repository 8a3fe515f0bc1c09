using System;
using System.Globalization;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using WLEDIGenerator;
using WLEnumerators;
using WLException;
using WLInterfaces;
using WLWebRequestXml;
using WLXmlWrapper;
using WLEntityModel;
using WLContext;
using WLCrossCutting;

namespace WLTNTNLModel
{
    /// <summary>
    /// Models all the data that is specific to TNT and is needed during generating a TNT label.
    /// This class is the heart of the processing for a TNT label.
    /// </summary>
    public class WLTNTNLGenericData
    {
        #region Private Variables

        private const string InvalidServiceSelectedErrorMessage = "The following special service you selected is not a valid option:\r\n{0}";

        #endregion

        #region Public Properties
       
        /// <summary>
        /// storing the origin name
        /// </summary>
        public string OriginDepot { get; set; }

        /// <summary>
        /// storing the origin code
        /// </summary>
        public string OriginDepotCode { get; set; }

        /// <summary>
        /// storing the Economy volume factor
        /// </summary>
        public double EconomyVolFactor { get; set; }

        /// <summary>
        /// storing the Express volume factor
        /// </summary>
        public double ExpressVolFactor { get; set; }

        /// <summary>
        /// storing the International volume factor
        /// </summary>
        public double IntVolFactor { get; set; }

        /// <summary>
        /// storing the Domestic Fuel surcharge rate
        /// </summary>
        public double DomFuelSurchargeRate { get; set; }

        /// <summary>
        /// storing the International fuel surcharge
        /// </summary>
        public double IntFuelSurchargeRate { get; set; }

        /// <summary>
        /// storgin the late pickup flag
        /// </summary>
        public long LatePickupFlag { get; set; }

        /// <summary>
        /// storinf the DG surcharge
        /// </summary>
        public double DGSurchargeRate { get; set; }

        /// <summary>
        /// storing the dimension requirement flag
        /// </summary>
        public long DimReq { get; set; }

        /// <summary>
        /// storing the divisioncode
        /// </summary>
        public string DivisionCode { get; set; }

        /// <summary>
        /// storing the tracking number
        /// </summary>
        public string TrackingNumber { get; set; }

        /// <summary>
        /// storing the Dom limited quantity Surcharge rate
        /// </summary>
        public double LQDomSurchargeRate { get; set; }

        /// <summary>
        /// storing the Int limited quantity surcharge rate
        /// </summary>
        public double LQIntSurchargeRate { get; set; }

        /// <summary>
        /// storing the staurday surcharge rate
        /// </summary>
        public double SatDelSurchargeRate { get; set; }

        /// <summary>
        /// storing the priority surcharge dom rate
        /// </summary>
        public double PriorityDomSurchargeRate { get; set; }

        /// <summary>
        /// storing the priority surcharge int rate
        /// </summary>
        public double PriorityIntSurchargeRate { get; set; }

        /// <summary>
        /// storing the origin is in europe flag
        /// </summary>
        public bool OriginInEC { get; set; }

        /// <summary>
        /// storign the destinaton is in europe flag
        /// </summary>
        public bool DestinationInEC { get; set; }

        /// <summary>
        /// storing the document shipment flag
        /// </summary>
        public bool DocumentShipment { get; set; }

        /// <summary>
        /// storing the dry ice flag
        /// </summary>
        public bool DryIceFlag { get; set; }

        /// <summary>
        /// storgin the divice weight
        /// </summary>
        public double DryIceWeight { get; set; }

        /// <summary>
        /// storing the dry ice surcharge flag
        /// </summary>
        public bool DryIceScFlag { get; set; }

        /// <summary>
        /// storing the hazourdiousm material flag
        /// </summary>
        public bool HazardouseMFlag { get; set; }

        /// <summary>
        /// storgin the hazourdousm survcharge flag
        /// </summary>
        public bool HazardouseScFlag { get; set; }

        /// <summary>
        /// storing the Hazourdous EQ flag
        /// </summary>
        public bool HazardouseEQFlag { get; set; }

        /// <summary>
        /// storing the DG LQ Flag
        /// </summary>
        public bool HazardouseLQFlag { get; set; }

        /// <summary>
        /// storging the Saturday delivery flag
        /// </summary>
        public bool SaturdayDeliveryFlag { get; set; }

        /// <summary>
        /// storing the Satur day delivery surcharge flag
        /// </summary>
        public bool SaturdayDeliveryScFlag { get; set; }

        /// <summary>
        /// storing the priority flag
        /// </summary>
        public bool PriorityFlag { get; set; }

        /// <summary>
        /// storing the priority surcharge flag.
        /// </summary>
        public bool PriorityScFlag { get; set; }

        /// <summary>
        /// storing the actual package weight
        /// </summary>
        public double ActualPackageWeight { get; set; }

        /// <summary>
        /// storing the actual shipment wight
        /// </summary>
        public double ActualShipmentWeight { get; set; }

        /// <summary>
        /// storing the weight
        /// </summary>
        public double Weight { get; set; }

        /// <summary>
        /// storing the declared value
        /// </summary>
        public double DeclaredValue { get; set; }

        /// <summary>
        /// storing the dangerous goods UN Number
        /// </summary>
        public string DGUnNumber { get; set; }

        /// <summary>
        /// storing the domestic flag
        /// </summary>
        public bool Domestic { get; set; }

        /// <summary>
        /// storing the GTE Rate
        /// </summary>
        public double GTE { get; set; }

        /// <summary>
        /// storing the TNT zone
        /// </summary>
        public string TNTZone { get; set; }

        /// <summary>
        /// storing the public base rate
        /// </summary>
        public double PubBaseRate { get; set; }

        /// <summary>
        /// storing tjhe discounted base rate
        /// </summary>
        public double DisBaseRate { get; set; }

        /// <summary>
        /// storing the special rate
        /// </summary>
        public double SpecialRate { get; set; }

        /// <summary>
        /// storing the dry ice surcharge rate
        /// </summary>
        public double DISurchargeRate { get; set; }

        /// <summary>
        /// storging the dry ice amount
        /// </summary>
        public double DryIceSurchargeAmount { get; set; }

        /// <summary>
        /// storing the saturday delivery surcharge amount
        /// </summary>
        public double SatDelSurchargeAmount { get; set; }

        /// <summary>
        /// storying the haz surcharge amount
        /// </summary>
        public double HazSurchargeAmount { get; set; }
        /// <summary>
        /// storing the LQ surcharge amount
        /// </summary>
        public double LQSurchargeAmount { get; set; }
        /// <summary>
        /// storging the priority surcharge amount
        /// </summary>
        public double PrioritySurchargeAmount { get; set; }
        /// <summary>
        /// storing the GTE surcharge amount
        /// </summary>
        public double GTESurchargeAmount { get; set; }
        /// <summary>
        /// storging the fueld surcharge amount
        /// </summary>
        public double FuelSurchargeAmount { get; set; }
        /// <summary>
        /// storging the return zip
        /// </summary>
        public string ReturnZip { get; set; }
        /// <summary>
        /// storing the destination depot
        /// </summary>
        public string DestinationDepot { get; set; }
        /// <summary>
        /// storing the air flag
        /// </summary>
        public long Air { get; set; }
        /// <summary>
        /// storing the label type
        /// </summary>
        public int LabelType { get; set; }
        /// <summary>
        /// storing the tnt user name
        /// </summary>
        public string userName { get; set; }
        /// <summary>
        /// storing the tnt password
        /// </summary>
        public string sitePassword { get; set; }
        #endregion

        #region Public Methods

        /// <summary>
        /// This method creates a nicely formatted XML input file that shows the 
        /// values that are passed into the carrier.  This method only does something if the 
        /// shipment request has the debug flag set.
        /// </summary>
        /// <param name="shipmentRequest">The shipment request to generate the XML input file from.</param>
        public void WriteInputXmlFile(WLShipmentRequest shipmentRequest)
        {
            if (shipmentRequest.DebugFlag == WLTNTNLConstant.TRUE)
            {
                Utilities.WriteToFile(shipmentRequest.GetXml(false), "TNTNLI.xml");
            }
        }

        /// <summary>
        /// method is used to get the values from database
        /// </summary>
        /// <param name="shipmentRequest"></param>
        public void GetValuesfromDatabase(WLShipmentRequest shipmentRequest)
        {
            IWLDataAccess _IWLDataAccess = WLHttpContext.GetOrResolveItem<IWLDataAccess>(true);
            var TNTNLCObj = _IWLDataAccess.GetLinqSource<TNTNLCarrier>().Where(TNTNLC => TNTNLC.CarrierAccountId == shipmentRequest.ShipVia.SelectedSubItem.Account).FirstOrDefault();
            if (TNTNLCObj != null)
            {
                // OriginDepot and OriginDepotCity must be non-null, or Trim throws before the
                // missing-configuration error can be raised.
                OriginDepotCode = TNTNLCObj.OriginDepot.Trim().ToUpper();
                OriginDepot = TNTNLCObj.OriginDepotCity.Trim();
                EconomyVolFactor = TNTNLCObj.VolFactEconomy;
                ExpressVolFactor = TNTNLCObj.VolFactExpress;
                IntVolFactor = TNTNLCObj.VolFactInternational;
                DomFuelSurchargeRate = TNTNLCObj.DomFuelSurchargeCurrent;
                IntFuelSurchargeRate = TNTNLCObj.IntFuelSurchargeCurrent;
                // A null late pickup flag or dangerous goods surcharge is stored as 0.
                LatePickupFlag = TNTNLCObj.LatePickupFlag == null ? 0 : Convert.ToInt32(TNTNLCObj.LatePickupFlag);
                DGSurchargeRate = TNTNLCObj.DGSurcharge == null ? 0 : Convert.ToDouble(TNTNLCObj.DGSurcharge);
                DimReq = TNTNLCObj.DimReq;
                DivisionCode = TNTNLCObj.DivisionCode;
                LabelType = TNTNLCObj.LabelType;
                userName = TNTNLCObj.UserName;
                sitePassword = TNTNLCObj.SitePassword;
            }
            else
            {
                // An account with no carrier row cannot be rated at all.
                throw new WLErrorException(WLTNTNLErrorCode.ErrorTNTNLConfiguration, true, WLLogSource.GenericLibraryDeconsolidateRate);
            }
        }

        /// <summary>
        /// Method is used to validate the DestinationDetails
        /// </summary>
        /// <param name="shipmentRequest"></param>
        public void ValidateDestinationDetail(WLShipmentRequest shipmentRequest)
        {
            // A missing address is an error only when city, state and zip are all empty; any
            // single one is enough to go on. Each of the three must be non-null for Trim to run.
            if (string.IsNullOrEmpty(shipmentRequest.City.Trim()) && string.IsNullOrEmpty(shipmentRequest.State.Trim()) && string.IsNullOrEmpty(shipmentRequest.Zip.Trim()) )
            {
                throw new WLErrorException(WLTNTNLErrorCode.ErrorMissingCityStateZip, true, WLLogSource.GenericLibraryDeconsolidateRate);
            }
            if (shipmentRequest.International.DocumentShipment.active == "true")
            {
                DocumentShipment = true;
            }
            // At least two package detail lines are required.
            if (shipmentRequest.FirstPackage.PackageDetails.Details.Count < 2)
            {
                throw new WLErrorException(WLTNTNLErrorCode.ErrorPackageDetailMissing, true, WLLogSource.GenericLibraryDeconsolidateRate);
            }
            if(shipmentRequest.Transaction == (long) WLEnumerators.WLTransaction.VoidShipment)
            {
                // A void needs a 9-character tracking number; TrackingNumber must be set before
                // this call.
                if (string.IsNullOrEmpty(TrackingNumber) || TrackingNumber.Length != 9)
                {
                    throw new WLErrorException(WLTNTNLErrorCode.ErrorInvalidTrackingNumber, true, WLLogSource.GenericLibraryDeconsolidateRate);
                }
            }
        }
        /// <summary>
        /// Method is used to get the Specials services
        /// </summary>
        /// <param name="shipmentRequest"></param>
        public void GetSpecialServices(WLShipmentRequest shipmentRequest)
        {
            GetDryIce(shipmentRequest);
            GetHazardousMaterials(shipmentRequest);
            GetSaturDayDelivery(shipmentRequest);
            GetPriority(shipmentRequest);
        }

        /// <summary>
        /// Method is used to validate the special services
        /// </summary>
        /// <param name="shipmentRequest"></param>
        public void ValidateSpecialservices(WLShipmentRequest shipmentRequest)
        {
            StringBuilder invalidSpecialServices = new StringBuilder();
            var specialServices = shipmentRequest.FirstPackage.SpecialServices.Service.Where(specialService => specialService.Selected == true).ToList();
            foreach (ShipmentPackageSpecialServicesService service in specialServices)
            {
                WLOptions serviceOption;
                Enum.TryParse(service.id, out serviceOption);

                // Id text that does not parse leaves the enum at its default value. Id 8589934592
                // is always accepted. For a qualified service, the selected sub-option decides
                // whether it is valid.
                if (!WLTNTNLConstant.ValidTNTNLOptions.Contains(serviceOption) && service.id != "8589934592")
                {
                    if (service.qualifiers)
                    {
                        ShipmentPackageSpecialServicesServiceQualifiersSub selectedSub = service.Qualifiers.Sub[service.Qualifiers.Selected];

                        WLOptions subOption;
                        Enum.TryParse(selectedSub.Id, out subOption);

                        if (!WLTNTNLConstant.ValidTNTNLOptions.Contains(subOption))
                            invalidSpecialServices.Append(service.Name + "-" + selectedSub.Value + "\r\n");
                    }
                    else
                        invalidSpecialServices.Append(service.Name + "\r\n");

                }
            }

            // Every invalid selection is gathered first and all are reported together in one
            // error.
            if (invalidSpecialServices.Length > 0)
                throw new WLErrorException(string.Format(InvalidServiceSelectedErrorMessage, invalidSpecialServices), true, WLLogSource.GenericLibraryDeconsolidateRate);
        }
        /// <summary>
        /// checks whether hazardous code has been selected or not
        /// </summary>
        /// <param name="shipmentRequest"></param>
        /// <returns></returns>
        public bool IsHazardousSpecialserviceselected(WLShipmentRequest shipmentRequest)
        {
            // Any failure while reading the services, such as a missing package or service list,
            // is reported as "not selected" rather than thrown.
            try
            {
                var specialServices = shipmentRequest.FirstPackage.SpecialServices.Service.Where(specialService => specialService.Selected == true).ToList();
                foreach (ShipmentPackageSpecialServicesService service in specialServices)
                {
                    if (service.id == Convert.ToString((long)WLOptionGroups.HazourdousCode))
                    {
                        return true;
                    }
                }
            }
            catch
            {
                return false;
            }
            return false;
        }

        /// <summary>
        /// method is used to get the surcharge rates of the rating engine
        /// </summary>
        public void GetRatingEngineType()
        {
            try
            {
                // Keys not listed here are ignored. A rate whose key is missing keeps its previous
                // value. Any read or conversion failure is reported as a database connection
                // error.
                List<EngineParams> EngineParamsObj = WLHttpContext.GetOrResolveItem<IWLDataAccess>(true).GetAll<EngineParams>().ToList();
                foreach (var engine in EngineParamsObj)
                {
                    if (engine.Key == WLTNTNLConstant.DISurcharge)
                    {
                        DISurchargeRate = Convert.ToDouble(engine.KeyValue);
                    }
                    else if (engine.Key == WLTNTNLConstant.LQDomSurcharge)
                    {
                        LQDomSurchargeRate = Convert.ToDouble(engine.KeyValue);
                    }
                    else if (engine.Key == WLTNTNLConstant.LQIntSurcharge)
                    {
                        LQIntSurchargeRate = Convert.ToDouble(engine.KeyValue);
                    }
                    else if (engine.Key == WLTNTNLConstant.SatDelSurcharge)
                    {
                        SatDelSurchargeRate = Convert.ToDouble(engine.KeyValue);
                    }
                    else if (engine.Key == WLTNTNLConstant.PriorityDomSurcharge)
                    {
                        PriorityDomSurchargeRate = Convert.ToDouble(engine.KeyValue);
                    }
                    else if (engine.Key == WLTNTNLConstant.PriorityIntSurcharge)
                    {
                        PriorityIntSurchargeRate = Convert.ToDouble(engine.KeyValue);
                    }
                }
            }
            catch {
                throw new WLErrorException("Unable to connect to TNT Database.", true, WLLogSource.GenericLibraryDeconsolidateRate);
            }
        }

        /// <summary>
        /// method is used to check whether EC is there for origin and destination
        /// </summary>
        /// <param name="shipmentRequest"></param>
        public void CheckForEC(WLShipmentRequest shipmentRequest)
        {
            string destCountry = shipmentRequest.Country.Value.ToString(CultureInfo.InvariantCulture);
            string destCity = shipmentRequest.City.ToString(CultureInfo.InvariantCulture);
            string destZip = shipmentRequest.Zip.ToString(CultureInfo.InvariantCulture);
            string origCountry = shipmentRequest.Site.SiteCountry.ToString(CultureInfo.InvariantCulture);
            string origCity = shipmentRequest.Site.SiteCity.ToString(CultureInfo.InvariantCulture);
            string origZip = shipmentRequest.Site.SiteZip.ToString(CultureInfo.InvariantCulture);
            OriginInEC = IsInEU(origCity, origZip, origCountry);
            DestinationInEC = IsInEU(destCity, destZip, destCountry);
        }
        /// <summary>
        /// Method to  calculate the publish weight 
        /// </summary>
        public void GetWeightDetails(WLShipmentRequest shipmentRequest)
        {
            if (shipmentRequest.FirstPackage.DimUnits.Selected != WLTNTNLConstant.TRUE)
            {
                throw new WLErrorException(WLTNTNLErrorCode.ErrorInvalidDimensionUnit, true, WLLogSource.GenericLibraryDeconsolidateRate);
            }
            // WLTNTNLConstant.TRUE is compared here as a package count, so this branch is the
            // single-package case.
            if(shipmentRequest.Package.Count == WLTNTNLConstant.TRUE)
            {
                double volWeight = GetVolWeight(shipmentRequest, shipmentRequest.FirstPackage);
                ActualPackageWeight = shipmentRequest.FirstPackage.ActualWeight;
                if (volWeight > shipmentRequest.FirstPackage.ActualWeight)
                {
                    Weight = volWeight;
                }
                else
                {
                    Weight = shipmentRequest.FirstPackage.ActualWeight;
                }
            }
            else if (shipmentRequest.Package.Count > 1)
            {
                var packageItems = shipmentRequest.Package;
                double actualWeight = 0;
                double volWeight = 0;
                int index = 0;
                // The running totals are recalculated for each package. Once the loop finishes,
                // Weight is the larger of the summed actual and summed volumetric weight, and
                // ActualPackageWeight holds only the last package's weight.
                foreach (ShipmentPackage package in packageItems)
                {
                    double volWt = GetVolWeight(shipmentRequest, package);

                    double prosWt = actualWeight + package.ActualWeight;
                    volWeight += volWt;
                    if (index == packageItems.Count - 1)
                    {
                        ActualPackageWeight = package.ActualWeight;
                    }
                    actualWeight = prosWt;
                    if (volWeight > prosWt)
                        prosWt = volWeight;
                    ActualShipmentWeight = actualWeight;
                    Weight = prosWt;
                    // The check runs inside the loop, so it stops on the first prefix whose total
                    // is still zero or less. Only the multi-package path checks this; a single
                    // package of zero weight passes.
                    if (Weight <= 0)
                    {
                        throw new WLErrorException(WLTNTNLErrorCode.ErrorInvalidWeight, true, WLLogSource.GenericLibraryDeconsolidateRate);
                    }
                    index++;
                }
            }
        }

        /// <summary>
        /// method is used to check whether special services is valid
        /// </summary>
        /// <param name="shipmentRequest"></param>
        public void CheckServicsValidation(WLShipmentRequest shipmentRequest)
        {
            // The dry ice checks and the dangerous goods check are alternatives, so a shipment
            // that fails a dry ice rule never reaches the G412 dangerous goods check.
            if (DryIceFlag && DryIceWeight <= 0)
            {
                throw new WLErrorException(WLTNTNLErrorCode.ErrorInvalidDryIceWeight, true, WLLogSource.GenericLibraryDeconsolidateRate);
            }
            else if (DryIceFlag && ActualPackageWeight < DryIceWeight)
            {
                throw new WLErrorException(WLTNTNLErrorCode.ErrorWeightMOreThanDryIce, true, WLLogSource.GenericLibraryDeconsolidateRate);
            }
            else if (HazardouseMFlag || HazardouseEQFlag)
            {
                if (shipmentRequest.ShipVia.SelectedSubItem.Service == "G412")
                {
                    throw new WLErrorException(WLTNTNLErrorCode.ErrorLimitedQuanitity, true, WLLogSource.GenericLibraryDeconsolidateRate);
                }
            }
            // A service code containing "N", or G412, must not carry documents. Any other service
            // requires a document shipment.
            if (shipmentRequest.ShipVia.SelectedSubItem.Service.Contains("N") || shipmentRequest.ShipVia.SelectedSubItem.Service == "G412")
            {
                if (DocumentShipment)
                {
                    throw new WLErrorException(WLTNTNLErrorCode.ErrorInvalidServiceWithDocs, true, WLLogSource.GenericLibraryDeconsolidateRate);
                }
            }
            else if (!shipmentRequest.ShipVia.SelectedSubItem.Service.Contains("N") && !DocumentShipment)
            {
                throw new WLErrorException(WLTNTNLErrorCode.ErrorInvalidServiceDoxWithoutDocs, true, WLLogSource.GenericLibraryDeconsolidateRate);
            }
        }

        /// <summary>
        /// method is used to get Declared value and also validate the Declared value
        /// </summary>
        /// <param name="shipmentRequest"></param>
        public void GetDeclaredValue(WLShipmentRequest shipmentRequest)
        {
            // A value that does not parse becomes 0 and falls back to the per-line sum.
            Double.TryParse(shipmentRequest.DeclaredValue.ToString(), out Double declaredValue);
            if (declaredValue <= 0)
            {
                // The per-line sum is used only when a single package is expected; otherwise
                // DeclaredValue keeps its previous value.
                if (shipmentRequest.ExpectedPackageCount == WLTNTNLConstant.TRUE)
                {
                    double declaredPrice = 0;
                    foreach (ShipmentPackagePackageDetailsDetails description in shipmentRequest.FirstPackage.PackageDetails.Details)
                    {
                        declaredPrice = declaredPrice + description.DeclaredValue;
                    }

                    DeclaredValue = declaredPrice;
                    return;
                }
            }
            else
            {
                DeclaredValue = declaredValue;
            }
        }

        /// <summary>
        /// Method to get the dangerous goods UN Number
        /// </summary>
        /// <param name="shipmentRequest"></param>
        public void GetDGUNumber(WLShipmentRequest shipmentRequest)
        {
            // Every detail line overwrites the UN number, so the last line's value is kept,
            // including an empty one.
            foreach (ShipmentPackagePackageDetailsDetails description in shipmentRequest.FirstPackage.PackageDetails.Details)
            {
                DGUnNumber = description.DGUNNumber;
            }
        }

        /// <summary>
        /// Method to validate the declared price
        /// </summary>
        public void DeclaredValueValidation()
        {
            // Only shipments going outside the EU need a declared value, and document shipments
            // are exempt.
            if (!DestinationInEC)
            {
                if (DeclaredValue <= 0 && !DocumentShipment)
                {
                    throw new WLErrorException(WLTNTNLErrorCode.ErrorInvalidDeclareValue, true, WLLogSource.GenericLibraryDeconsolidateRate);
                }
            }
        }

        /// <summary>
        /// method is used to get the GTE rate
        /// </summary>
        /// <param name="shipmentRequest"></param>
        public void CheckGTE(WLShipmentRequest shipmentRequest)
        {
            IWLDataAccess _IWLDataAccess = WLHttpContext.GetOrResolveItem<IWLDataAccess>(true);
            // Germany on G15N or G48N takes the fixed 0.02 rate and skips the country-table
            // lookup.
            if (shipmentRequest.Country.Value == "DE")
            {
                if (shipmentRequest.ShipVia.SelectedSubItem.Service == "G15N" || shipmentRequest.ShipVia.SelectedSubItem.Service == "G48N")
                {
                    GTE = 0.02;
                    return;
                }
            }
            // G48N to a country listed in GTECountries gets 0.03; otherwise GTE keeps its current
            // value, which starts at 0.
            if (shipmentRequest.ShipVia.SelectedSubItem.Service == "G48N")
            {
               var GTERatesObj = _IWLDataAccess.GetLinqSource<GTECountries>().Where(gte => gte.CountryCode == shipmentRequest.Country.Value.ToUpper()).FirstOrDefault();
               if(GTERatesObj != null)
                {
                    GTE = 0.03;
                }
            }
        }

        /// <summary>
        /// method to Calculate the freight charges
        /// </summary>
        /// <param name="shipmentRequest"></param>
        public void CalculateFreightCharges(WLShipmentRequest shipmentRequest)
        {
            CalculateBaseCharges(shipmentRequest);
            // Surcharges are worked out only when the package that is being processed brings the
            // count up to the expected total, so they are charged once per shipment and not once
            // per package call.
            if (shipmentRequest.ExpectedPackageCount == shipmentRequest.Package.Count)
            {
                // Special charges must run before the fuel surcharge. Both add to SpecialRate,
                // while fuel is worked out only from PubBaseRate, not from the other surcharges.
                CalculateSpecialCharges();
                CheckForFuelSurcharge();
            }
        }

        /// <summary>
        /// method is used to get the surcharges and adding it into the result
        /// </summary>
        /// <param name="response"></param>
        /// <param name="expectedPackageCount"></param>
        public void GetSurcharges(WLShipmentResponse response, long expectedPackageCount)
        {
            // Each shipment total is split evenly across the result packages by the expected
            // count. The count must be non-zero, or the double division gives Infinity or NaN.
            foreach (ResultsShipPackage package in response.Ship.Package)
            {
                if (DryIceSurchargeAmount > 0)
                {
                    // The dry ice line is divided from DISurchargeRate, not from
                    // DryIceSurchargeAmount; CalculateSpecialCharges sets both to the same value.
                    AddSurchargeNode(package, "DRY_ICE_FEE", DISurchargeRate / expectedPackageCount);
                }
                if (FuelSurchargeAmount > 0)
                {
                    AddSurchargeNode(package, "FUEL_SURCHARGE", FuelSurchargeAmount/expectedPackageCount);
                }
                
                if (HazSurchargeAmount > 0)
                {
                    AddSurchargeNode(package, "HAZMAT_FEE", HazSurchargeAmount / expectedPackageCount);
                }
                if (LQSurchargeAmount > 0)
                {
                    AddSurchargeNode(package, "HAZMAT_FEE", LQSurchargeAmount / expectedPackageCount);
                }
                if (SatDelSurchargeAmount > 0)
                {
                    AddSurchargeNode(package, "SATURDAY_DELIVERY_FEE", SatDelSurchargeAmount / expectedPackageCount);
                }
                if (PrioritySurchargeAmount > 0)
                {
                    AddSurchargeNode(package, "SPECIAL_DELIVERY_FEE", PrioritySurchargeAmount / expectedPackageCount);
                }
                if (GTESurchargeAmount > 0)
                {
                    AddSurchargeNode(package, "OTHER_SURCHARGES", GTESurchargeAmount / expectedPackageCount);
                }
            }
        }

        /// <summary>
        /// method is used to check whether dimention mentioned or not
        /// </summary>
        /// <param name="shipmentRequest"></param>
        /// <returns></returns>
        public bool CheckInvalidDimention(WLShipmentRequest shipmentRequest)
        {
            double Width = shipmentRequest.FirstPackage.Width;
            double Length = shipmentRequest.FirstPackage.Length;
            double Height = shipmentRequest.FirstPackage.Height;
            // Missing dimensions count as invalid only when the account requires them and the
            // shipment is not documents; only the first package is checked.
            if (DimReq == 1 && !DocumentShipment && (Length <= 0 || Width <= 0 || Height <= 0))
            {
                return true;
            }
            return false;
        }
        #endregion
        #region Private methods
        /// <summary>
        /// helper method to add the surcharge rates with the result 
        /// </summary>
        /// <param name="resultsShipPackage"></param>
        /// <param name="surChargeType"></param>
        /// <param name="surChargeAmount"></param>
        private void AddSurchargeNode(ResultsShipPackage resultsShipPackage, string surChargeType, double surChargeAmount)
        {
            //Build SpecialServicesSurcharge element.
            ResultsShipPackageSpecialServicesSurchargeSurcharge surCharge = new ResultsShipPackageSpecialServicesSurchargeSurcharge();
            surCharge.SurchargeType = surChargeType;
            // Amounts are written as text with two decimal places, so the split shares can add up
            // to a total that differs from the unsplit amount by rounding.
            surCharge.SurchargeAmountString = surChargeAmount.FromDoubleToFormattedString("F2");
            resultsShipPackage.SpecialServicesSurcharge.Add(surCharge);
        }

        /// <summary>
        /// helper method to check the fuel surcharge
        /// </summary>
        private void CheckForFuelSurcharge()
        {
            if (Domestic)
            {
                // Fuel is a percentage of the published base; base 80 with a rate of 12.5 gives 80
                // * 12.5 / 100 = 10.
                SpecialRate = SpecialRate + (PubBaseRate * DomFuelSurchargeRate / 100);
                FuelSurchargeAmount = (PubBaseRate * DomFuelSurchargeRate / 100);
            }
            else
            {
                SpecialRate = SpecialRate + (PubBaseRate * IntFuelSurchargeRate / 100);
                FuelSurchargeAmount = (PubBaseRate * IntFuelSurchargeRate / 100);
            }
        }

        /// <summary>
        /// helper method to calculate the special charges
        /// </summary>
        private void CalculateSpecialCharges()
        {
            if (DryIceScFlag)
            {
                SpecialRate = SpecialRate + DISurchargeRate;
                DryIceSurchargeAmount = DISurchargeRate;
            }
            if (SaturdayDeliveryScFlag)
            {
                SpecialRate = SpecialRate + SatDelSurchargeRate;
                SatDelSurchargeAmount = SatDelSurchargeRate;
            }
            // The dangerous goods surcharge applies on the shipment-level flag, or whenever the EQ
            // option is chosen, even before the last package.
            if (HazardouseScFlag || HazardouseEQFlag)
            {
                SpecialRate = SpecialRate + DGSurchargeRate;
                HazSurchargeAmount = DGSurchargeRate;
            }
            if (HazardouseLQFlag)
            {
                if (Domestic)
                {
                    SpecialRate = SpecialRate + LQDomSurchargeRate;
                    LQSurchargeAmount = LQDomSurchargeRate;
                }
                else
                {
                    SpecialRate = SpecialRate + LQIntSurchargeRate;
                    LQSurchargeAmount = LQIntSurchargeRate;
                }
            }
            if (PriorityScFlag)
            {
                if (Domestic)
                {
                    SpecialRate = SpecialRate + PriorityDomSurchargeRate;
                    PrioritySurchargeAmount = PriorityDomSurchargeRate;
                }
                else
                {
                    SpecialRate = SpecialRate + PriorityIntSurchargeRate;
                    PrioritySurchargeAmount = PriorityIntSurchargeRate;
                }
            }
            // GTE is a per-weight rate set by CheckGTE (0.02 or 0.03, else 0); weight 40 at 0.03
            // adds 1.2.
            GTESurchargeAmount = Weight * GTE;
            SpecialRate = SpecialRate + (Weight * GTE);
        }

        /// <summary>
        /// method to calculate the base charge 
        /// </summary>
        /// <param name="shipmentRequest"></param>
        private void CalculateBaseCharges(WLShipmentRequest shipmentRequest)
        {
            GetDestinationZone(shipmentRequest);
            GetRate(shipmentRequest);
        }
        /// <summary>
        /// get the base rate
        /// </summary>
        /// <param name="shipmentRequest"></param>
        private void GetRate(WLShipmentRequest shipmentRequest)
        {
            IWLDataAccess _IWLDataAccess = WLHttpContext.GetOrResolveItem<IWLDataAccess>(true);
            // Finds the band whose WeightFrom..WeightTo range holds the chargeable weight for this
            // service and zone. RateUnit 0 means a flat price for the band; any other value means
            // a per-unit price that GetRates extends from the last flat band.
            var TNTRatesObj = _IWLDataAccess.GetLinqSource<TNTRates>().Where(R => R.WeightFrom <= this.Weight && R.WeightTo >= this.Weight && R.Service == shipmentRequest.ShipVia.SelectedSubItem.Service && R.Zone == TNTZone).FirstOrDefault();                       
            if (TNTRatesObj != null)
            {
                if (TNTRatesObj.RateUnit == 0)
                {
                    PubBaseRate = TNTRatesObj.Rate;
                }
                else
                {
                    PubBaseRate = TNTRatesObj.Rate;
                    GetRates(PubBaseRate, TNTRatesObj.RateUnit, shipmentRequest);
                }
                // A band price of zero is rejected the same way as a missing band.
                if (Math.Abs(PubBaseRate - 0.0) < double.Epsilon)
                    throw new WLErrorException(WLTNTNLErrorCode.ErrorRateUnitNotFound, true, WLLogSource.GenericLibraryExecuteRate);
                // The discounted base is not discounted further here; it always equals the
                // published base.
                DisBaseRate = PubBaseRate;
            }
            else
            {
                throw new WLErrorException(WLTNTNLErrorCode.ErrorRateUnitNotFound, true, WLLogSource.GenericLibraryExecuteRate);
            }
        }
        /// <summary>
        /// method to calculat the rates
        /// </summary>
        /// <param name="pubBase"></param>
        /// <param name="rateUnit"></param>
        /// <param name="shipmentRequest"></param>
        private void GetRates(double pubBase, long rateUnit, WLShipmentRequest shipmentRequest)
        {
            IWLDataAccess _IWLDataAccess = WLHttpContext.GetOrResolveItem<IWLDataAccess>(true);
            // Only flat-rate rows (RateUnit 0) at or below the weight are read; the one with the
            // highest WeightFrom is the last flat band, and the per-unit rate found earlier is
            // applied to the weight above that band's WeightTo.
            var TNTRatesObj = _IWLDataAccess.GetLinqSource<TNTRates>().Where(R => R.WeightFrom <= this.Weight && R.Service == shipmentRequest.ShipVia.SelectedSubItem.Service && R.Zone == TNTZone && R.RateUnit == 0);
            var highVal = TNTRatesObj.OrderByDescending(R => R.WeightFrom).FirstOrDefault();

            if (highVal != null)
            {
                if (highVal.RateUnit == 0 && rateUnit == 1)
                {
                    if (highVal.Zone != null)
                    {
                        // Per-weight-unit pricing: flat band ends at 30 with rate 50, per-unit
                        // rate 2, weight 34 gives 50 + 2 * (34 - 30) = 58.
                        PubBaseRate = highVal.Rate + (pubBase * (this.Weight - (highVal.WeightTo)));
                    }
                }
                else if (highVal.RateUnit == 0 && rateUnit == 2)
                {
                    // The excess weight is truncated to whole units before rounding up to blocks
                    // of 100; for example 30 to 250 gives 220, that is 3 blocks, so the flat rate
                    // plus 3 times the per-block rate.
                    int WtToUnit = ((int)(this.Weight - highVal.WeightTo));
                    int WtToQuotient = WtToUnit / 100;
                    if (WtToUnit % 100 > 0)
                    {
                        WtToQuotient++;
                    }
                    PubBaseRate = highVal.Rate + (pubBase * (WtToQuotient));
                }
                else if (highVal.RateUnit == 0 && rateUnit == 3)
                {
                    // Same as above with blocks of 50: an excess of 120 gives 2 whole blocks plus
                    // a remainder, so 3 blocks.
                    int WtToUnit = ((int)(this.Weight - highVal.WeightTo));
                    int WtToQuotient = WtToUnit / 50;
                    if (WtToUnit % 50 > 0)
                    {
                        WtToQuotient++;
                    }
                    PubBaseRate = highVal.Rate + (pubBase * (WtToQuotient));
                }
                else if (highVal.Zone != null)
                {
                    PubBaseRate = highVal.Rate;
                }
                // A computed rate of zero is treated as a missing rate rather than a free
                // shipment.
                if (Math.Abs(PubBaseRate - 0.0) < double.Epsilon)
                    throw new WLErrorException(WLTNTNLErrorCode.ErrorRateUnitNotFound, true, WLLogSource.GenericLibraryExecuteRate);
                DisBaseRate = PubBaseRate;
            }
            else
            {
                throw new WLErrorException(WLTNTNLErrorCode.ErrorRateUnitNotFound, true, WLLogSource.GenericLibraryExecuteRate);
            }
        }
        /// <summary>
        /// method to get the zone
        /// </summary>
        /// <param name="shipmentRequest"></param>
        private void GetDestinationZone(WLShipmentRequest shipmentRequest)
        {
            try
            {
                IWLDataAccess _IWLDataAccess = WLHttpContext.GetOrResolveItem<IWLDataAccess>(true);
                string countryCode = shipmentRequest.Country.Value;
                string city = shipmentRequest.City;
                // A zip that is not all digits parses to 0, which then only falls inside ranges
                // that include 0 or catch-all rows.
                int.TryParse(shipmentRequest.Zip, out int selectedZipCode);
                // A zone row matches when its city text contains the destination city or contains
                // "ALL", so a short city name can match longer city entries.
                var zoneList = _IWLDataAccess.GetLinqSource<TNTZones>().Where(zone => zone.CountryCode == countryCode && (zone.City.Contains(city) || zone.City.Contains("ALL"))).Select(zone => new TNTZones() { CountryCode = zone.CountryCode, CountryName = zone.CountryName, Zone = zone.Zone, ZipMax = zone.ZipMax, ZipMin = zone.ZipMin, City = zone.City }).ToList();
                if (zoneList.Count > 0)
                {
                    foreach (TNTZones item in zoneList)
                    {
                        int.TryParse(item.ZipMin, out int minZip);
                        int.TryParse(item.ZipMax, out int maxZip);
                        // A row with both bounds 0, or with bounds that do not parse, matches any
                        // zip; rows are tried in returned order and the first match wins, so a
                        // catch-all row found first hides a narrower range after it. If nothing
                        // matches, TNTZone keeps its previous value, which may be null.
                        if ((minZip <= selectedZipCode && maxZip >= selectedZipCode)
                            || (minZip == 0 && maxZip == 0))
                        {
                            TNTZone = item.Zone;
                            break;
                        }
                    }
                }
                else
                {
                    throw new WLErrorException(WLTNTNLErrorCode.ErrorZoneNotServe, true, WLLogSource.GenericLibraryExecuteRate);
                }
            }
            catch (WLErrorException)
            {
                throw;
            }
            catch (Exception ex)
            {
                if (ex.Message.Contains("Invalid object name") || ex.Message.Contains("Sequence contains no elements"))
                {
                    throw new Exception("The carrier account Connect string is not pointing to the expected Carrier database structure");
                }
                else
                {
                    throw new Exception("Unable to connect to the carrier account database.");
                }
            }
        }
        


        /// <summary>
        /// method is used to get the Vol Weight
        /// </summary>
        /// <param name="shipmentRequest"></param>
        /// <param name="package"></param>
        /// <returns></returns>
        private double GetVolWeight(WLShipmentRequest shipmentRequest, ShipmentPackage package)
        {
            // Volumetric weight depends on DestinationInEC, so CheckForEC must have run before
            // GetWeightDetails.
            double volFactor;
            if (!DestinationInEC)
            {
                volFactor = IntVolFactor;
            }
            else if (shipmentRequest.ShipVia.SelectedSubItem.Service == "G412" || shipmentRequest.ShipVia.SelectedSubItem.Service == "G48N")
            {
                volFactor = EconomyVolFactor;
            }
            else
            {
                volFactor = ExpressVolFactor;
            }
            double Width = package.Width;
            double Length = package.Length;
            double Height = package.Height;
            // Dimensions are read as centimetres to get cubic metres: 50 x 40 x 30 gives 0.06, and
            // a factor of 200 gives 12. A factor of zero or less turns off volumetric weight.
            double volWeight = (Width * Length * Height) / 1000000;
            if (volFactor > 0)
            {
                volWeight = volWeight * volFactor;
            }
            else
            {
                volWeight = 0;
            }
            return volWeight;
        }

        /// <summary>
        /// method is used to check whether the place is in europe or not
        /// </summary>
        /// <param name="City"></param>
        /// <param name="Zip"></param>
        /// <param name="Country"></param>
        /// <returns></returns>
        private bool IsInEU(string City, string Zip, string Country)
        {
            IWLDataAccess _IWLDataAccess = WLHttpContext.GetOrResolveItem<IWLDataAccess>(true);
            // A country with no EC rows counts as outside the EU. A city match on any row makes it
            // outside. The zip-range exception applies only to France, and only when the exception
            // city and both zip bounds are set.
            var ECObj = _IWLDataAccess.GetLinqSource<EC>().Where(ec => ec.CountryCode.ToUpper() == Country.ToUpper()).Select(ec => new EC() { CountryCode = ec.CountryCode, CountryName = ec.CountryName, ExceptionCity = ec.ExceptionCity, ExceptionMinZip = ec.ExceptionMinZip, ExceptionMaxZip = ec.ExceptionMaxZip }).ToList();
            if (ECObj.Count > 0)
            {
                foreach (EC itemEC in ECObj)
                {
                    // The city check runs before the zip check on each row, and the first
                    // exclusion on any row returns false.
                    if (!string.IsNullOrEmpty(itemEC.ExceptionCity) && itemEC.ExceptionCity == City)
                    {
                        return false;
                    }
                    else if (!string.IsNullOrEmpty(itemEC.ExceptionCity) && !string.IsNullOrEmpty(itemEC.ExceptionMaxZip) && !string.IsNullOrEmpty(itemEC.ExceptionMinZip))
                    {
                        // ToInt is applied to the zip text; how a zip that is not numeric converts
                        // depends on that helper.
                        if (Country == WLTNTNLConstant.FRANCE && itemEC.ExceptionMinZip.ToInt() <= Zip.ToInt() && itemEC.ExceptionMaxZip.ToInt() >= Zip.ToInt())
                        {
                            return false;
                        }
                    }
                }
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// method is used to get the priority status
        /// </summary>
        /// <param name="shipmentRequest"></param>
        private void GetPriority(WLShipmentRequest shipmentRequest)
        {
            var specialService = shipmentRequest.FirstPackage.SpecialServices.Service.FirstOrDefault(x => x.Selected == true &&
                                                                                                         (x.id == Convert.ToString((long)WLOptions.Priority) || x.CustomId == Convert.ToString((long)WLOptions.Priority)));
            if (specialService != null)
            {
                PriorityFlag = true;
                if (shipmentRequest.ExpectedPackageCount == shipmentRequest.Package.Count)
                {
                    PriorityScFlag = true;
                }
            }
        }
        /// <summary>
        /// method is used to get the staurday delivery status
        /// </summary>
        /// <param name="shipmentRequest"></param>
        private void GetSaturDayDelivery(WLShipmentRequest shipmentRequest)
        {
            var specialService = shipmentRequest.FirstPackage.SpecialServices.Service.FirstOrDefault(x => x.Selected == true &&
                                                                                                         (x.id == Convert.ToString((long)WLOptions.SaturdayDelivery) || x.CustomId == Convert.ToString((long)WLOptions.SaturdayDelivery)));
            if (specialService != null)
            {
                SaturdayDeliveryFlag = true;
                // The Saturday surcharge is flagged only when the expected package count is
                // reached, so it is charged once.
                if (shipmentRequest.ExpectedPackageCount == shipmentRequest.Package.Count)
                {
                    SaturdayDeliveryScFlag = true;
                }
            }
            
        }
        /// <summary>
        /// method is used to get the drin ice status
        /// </summary>
        /// <param name="shipmentRequest"></param>
        private void GetDryIce(WLShipmentRequest shipmentRequest)
        {
            var specialService = shipmentRequest.FirstPackage.SpecialServices.Service.FirstOrDefault(x => x.Selected == true &&
                                                                                                         (x.id == Convert.ToString((long)WLOptions.DryIce) || x.CustomId == Convert.ToString((long)WLOptions.DryIce)));
            if (specialService != null)
            {
                DryIceFlag = true;
                // A dry ice value that does not parse gives weight 0, which CheckServicsValidation
                // rejects.
                double.TryParse(specialService.Value.Value, out double dryIceWeight);
                DryIceWeight = dryIceWeight;
                if (shipmentRequest.ExpectedPackageCount == shipmentRequest.Package.Count)
                {
                    DryIceScFlag = true;
                }
            }
        }

        /// <summary>
        /// method is used to get the hazourdious status
        /// </summary>
        /// <param name="shipmentRequest"></param>
        private void GetHazardousMaterials(WLShipmentRequest shipmentRequest)
        {
            var specialService = GetSpecialService(WLOptionGroups.HazourdousCode, shipmentRequest);
            if (specialService != null)
            {
                string DGId = GetIdOfSelectedSubService(specialService);
                if (!string.IsNullOrEmpty(DGId))
                {
                    if (DGId == Convert.ToString((long)WLOptions.DangerousGoodsHazardous))
                    {
                        HazardouseMFlag = true;
                    }
                    else if (DGId == Convert.ToString((long)WLOptions.DangerousGoodsExceptedQuantity))
                    {
                        HazardouseEQFlag = true;
                    }
                    else if (DGId == Convert.ToString((long)WLOptions.DangerousGoodsLimitedQuantity))
                    {
                        HazardouseLQFlag = true;
                    }
                    // The surcharge flag is set for any selected dangerous goods sub-option, not
                    // just the three known ids, and only on the last expected package.
                    if (shipmentRequest.ExpectedPackageCount == shipmentRequest.Package.Count)
                    {
                        HazardouseScFlag = true;
                    }
                }
            }
        }

        /// <summary>
        /// helper method to get the special service 
        /// </summary>
        /// <param name="optionGroupEnum"></param>
        /// <param name="shipmentRequest"></param>
        /// <returns></returns>
        private ShipmentPackageSpecialServicesService GetSpecialService(WLOptionGroups optionGroupEnum, WLShipmentRequest shipmentRequest)
        {
            long optionGroup = (long)optionGroupEnum;
            return shipmentRequest.FirstPackage.SpecialServices.Service.FirstOrDefault(x => x.Selected == true &&
                                                                                            (x.id == Convert.ToString(optionGroup) || x.CustomId == Convert.ToString(optionGroup)));

        }

        /// <summary>
        /// method is used to get the id of the selected sub service
        /// </summary>
        /// <param name="service"></param>
        /// <returns></returns>
        private string GetIdOfSelectedSubService(ShipmentPackageSpecialServicesService service)
        {
            string result = string.Empty;
            if (service.qualifiers)
            {
                // The selected qualifier index must be in range; only the selected sub-option's id
                // is returned.
                result = service.Qualifiers.Sub[service.Qualifiers.Selected].Id;
            }
            return result;
        }
        #endregion
        
       
    }
}
