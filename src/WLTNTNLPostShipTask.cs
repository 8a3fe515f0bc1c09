/*
 * Fills the shipment response after shipping, with the same shipment and package values as the
 * rate task plus a base64 carrier label. The constructor gets the generic data, request, response
 * and label source from the HTTP context helper. ExecutePostShipTask writes the shipment-level
 * fields, then builds one result package per request package. Each result package gets a split
 * weight, a label when NeedToGenerateLabel allows one, and either split or zeroed charges.
 * Surcharges follow when all expected packages are present, and a dimension check runs last,
 * throwing after the response is already filled. The label format is chosen from the first
 * package's printer type and the generic data's label type.
 */
using System;
using System.Globalization;
using WLCrossCutting;
using WLException;
using WLCustomLabel;
using WLEnumerators;
using WLInterfaces;
using WLContext;
using WLXmlWrapper;

namespace WLTNTNLModel
{
    /// <summary>
    /// To Execute Post Ship Tasks
    /// </summary>
    public class WLTNTNLPostShipTask
    {
        private WLTNTNLGenericData _genericData;
        /// <summary>
        /// SetLabelParameters passes these names to the label generator as strings via ToString.
        /// The string is exactly the member name, so renaming a member changes the value the
        /// generator receives.
        /// </summary>
        public enum TNTNLLabelTypeName
        {
            ELTRON_BBS,
            DATAMAX_BBS,
            SATO_BBS,
            ZEBRA_BBS,
            ZEBRA_EXPRESS,
            ELTRON_EXPRESS,
            DATAMAX_EXPRESS,
            SATO_EXPRESS,
            BBS,
        }
        private WLShipmentRequest shipmentRequest;
        private WLShipmentResponse shipmentResponse;
        /// <summary>
        /// This supplies the XML that GenerateCarrierLabel hands to the label generator.
        /// </summary>
        private TNTLabel _tntLabel;

        public WLTNTNLPostShipTask()
        {
            _genericData = WLHttpContext.GetOrResolveItem<WLTNTNLGenericData>(true);
            shipmentRequest = WLHttpContext.GetOrResolveItem<WLShipmentRequest>(true);
            shipmentResponse = WLHttpContext.GetOrResolveItem<WLShipmentResponse>(true);
            _tntLabel = WLHttpContext.GetOrResolveItem<TNTLabel>(true);
        }

        #region implement interface methods

        /// <summary>
        /// This is the public entry point; it only delegates to the private ExecuteTask.
        /// </summary>
        public void ExecutePostShipTask()
        {
            ExecuteTask();
        }
        #endregion
        /// <summary>
        /// To Execute the Ship Flow
        /// </summary>
        private void ExecuteTask()
        {
            SetShipValuesToShipResult();
        }
        /// <summary>
        /// To write the output xml file
        /// </summary>
        private void SetShipValuesToShipResult()
        {
            shipmentResponse.Ship.ExpectedPackageCount = shipmentRequest.ExpectedPackageCount.ToString(CultureInfo.InvariantCulture);
            // An Air value of 1 becomes "5"; any other value becomes "0".
            shipmentResponse.Ship.Air = _genericData.Air == 1 ? "5" : "0";
            shipmentResponse.Ship.InvoiceNumber = shipmentRequest.InvoiceNumber;
            // The F2 format string writes the value with two decimal places.
            shipmentResponse.Ship.DeclaredValue = _genericData.DeclaredValue.FromDoubleToFormattedString("F2");
            shipmentResponse.Ship.Destination = _genericData.DestinationDepot;
            shipmentResponse.Ship.Origin = _genericData.OriginDepot;
            // The tracking number is copied as-is, so a null value stays null here and in each
            // package below.
            shipmentResponse.Ship.MasterTrack = _genericData.TrackingNumber;
            shipmentResponse.Ship.CurrencyType = shipmentRequest.CurrencyType;
            shipmentResponse.Ship.CarrierCode = shipmentRequest.ShipVia.SelectedSubItem.Code;
            shipmentResponse.Ship.Server = shipmentRequest.ShipVia.SelectedSubItem.Engine;
            // Shipment totals are set only when more than one package is expected and all expected
            // packages are in this request.
            if (shipmentRequest.ExpectedPackageCount > 1 && shipmentRequest.ExpectedPackageCount == shipmentRequest.Package.Count)
            {
                shipmentResponse.Ship.BilledWeight = _genericData.Weight.FromDoubleToFormattedString("F2");
                shipmentResponse.Ship.Published.BaseString = _genericData.PubBaseRate.FromDoubleToFormattedString("F2");
                shipmentResponse.Ship.Published.Special = _genericData.SpecialRate.FromDoubleToFormattedString("F2");
                shipmentResponse.Ship.Discounted.BaseString = _genericData.DisBaseRate.FromDoubleToFormattedString("F2");                
                shipmentResponse.Ship.Discounted.Special = _genericData.SpecialRate.FromDoubleToFormattedString("F2");
            }

            SetValueToPackgeResult();

            // Surcharges need every expected package to be present, which includes a one-package
            // shipment.
            if (shipmentRequest.ExpectedPackageCount == shipmentRequest.Package.Count)
            {
                _genericData.GetSurcharges(shipmentResponse, shipmentRequest.ExpectedPackageCount);
            }

            // The dimension check comes after the response is filled, so a throw here leaves a
            // populated response behind.
            if (_genericData.CheckInvalidDimention(shipmentRequest))
            {
                throw new WLErrorException(WLTNTNLErrorCode.ErrorInvalidDimension, true, WLLogSource.WLCommon);
            }

        }
        /// <summary>
        /// To Set Ship Values to Package Result
        /// </summary>
        private void SetValueToPackgeResult()
        {
            foreach (ShipmentPackage package in shipmentRequest.Package)
            {
                ResultsShipPackage resultsShipPackage = new ResultsShipPackage();
                resultsShipPackage.PackageOrder = package.PackageOrder.ToString(CultureInfo.InvariantCulture);
                resultsShipPackage.PackageId = package.PackageId;
                resultsShipPackage.TrackingNumber = _genericData.TrackingNumber;
                resultsShipPackage.BillWeight = _genericData.Weight;
                // The weight split needs only more than one expected package and more than one
                // present. Example: weight 12 with 4 expected gives packages 1 to 3 a weight of 3
                // each and package 4 the remainder, 12 - 3 × 3 = 3.
                if (shipmentRequest.ExpectedPackageCount > 1 && shipmentRequest.Package.Count > 1)
                {
                    if (package.PackageOrder < shipmentRequest.ExpectedPackageCount)
                    {
                        resultsShipPackage.BillWeight = _genericData.Weight / shipmentRequest.ExpectedPackageCount;
                    }
                    else if (package.PackageOrder == shipmentRequest.ExpectedPackageCount)
                    {
                        resultsShipPackage.BillWeight = _genericData.Weight - (shipmentRequest.ExpectedPackageCount - 1) * (_genericData.Weight / shipmentRequest.ExpectedPackageCount);
                    }
                    else
                    {
                        // A PackageOrder above the expected count stops the task.
                        throw new WLErrorException(WLTNTNLErrorCode.ErrorInvalidPackageCount, true, WLLogSource.WLCommon);
                    }
                }

                // The label is produced before the charges are filled; packages that fail the
                // check keep ShipLabel unset.
                if (NeedToGenerateLabel(package))
                {
                    resultsShipPackage.ShipLabel = GenerateCarrierLabel();
                }
                // Only a sub-item whose Rated matches the TRUE constant gets real charges; others
                // get zeros.
                if (shipmentRequest.ShipVia.SelectedSubItem.Rated == WLTNTNLConstant.TRUE)
                {
                    GetFreightCharges(resultsShipPackage, resultsShipPackage.PackageOrder.ToInt());
                }
                else
                {
                    GetEmptyFreightCharges(resultsShipPackage);
                }
                shipmentResponse.Ship.Package.Add(resultsShipPackage);
            }
        }

        /// <summary>
        /// To check whether need to Generate Label for each Package
        /// </summary>
        /// <param name="package"></param>
        /// <returns></returns>
        private Boolean NeedToGenerateLabel(ShipmentPackage package)
        {
            // This is true for a one-package request, or for the package whose PackageOrder equals
            // the expected count. Example: with 3 expected and packages 1 to 3 present, only
            // package 3 gets a label. With 3 expected and only package 1 present, the count is 1,
            // so package 1 gets one.
            return shipmentRequest.Package.Count == 1 || shipmentRequest.ExpectedPackageCount == package.PackageOrder;
        }

        /// <summary>
        /// To set empty freight rates
        /// </summary>
        /// <param name="package"></param>
        private void GetEmptyFreightCharges(ResultsShipPackage package)
        {
            package.Published.Base = 0;
            package.BillAsPub.Base = 0;
            package.Published.Special = 0;
            package.BillAsPub.Special = 0;
            package.Published.Total = 0;
            package.BillAsPub.Total = 0;
            package.Discount.Base = 0;
            package.BillAsDis.Base = 0;
            package.Discount.Special = 0;
            package.BillAsDis.Special = 0;
            package.Discount.Total = 0;
            package.BillAsDis.Total = 0;
            // Zeroed packages still receive every charge block and one customer entry, so each
            // package has the same shape.
            ResultsShipPackageCustomer customer = new ResultsShipPackageCustomer();
            customer.Base = 0;
            customer.Special = 0;
            customer.Total = 0;
            package.Customer.Add(customer);
        }
        /// <summary>
        /// To Get Fright Charges
        /// </summary>
        /// <param name="package"></param>
        /// <param name="packageOrder"></param>
        private void GetFreightCharges(ResultsShipPackage package, long packageOrder)
        {
            // Rates are split only when more than one package is expected and all are present.
            // Example: SpecialRate 9 with 3 of 3 gives packages 1 and 2 a value of 3 and package 3
            // the remainder, 9 - 2 × 3 = 3. Otherwise every package gets the full rates.
            double pubBaseRate = 0.0;
            double disBaseRate = 0.0;
            double specialRate = 0.0;
            if (shipmentRequest.ExpectedPackageCount > 1 && shipmentRequest.ExpectedPackageCount == shipmentRequest.Package.Count)
            {
                if (packageOrder < shipmentRequest.ExpectedPackageCount)
                {
                    pubBaseRate = _genericData.PubBaseRate / shipmentRequest.ExpectedPackageCount;
                    disBaseRate = _genericData.DisBaseRate / shipmentRequest.ExpectedPackageCount;
                    specialRate = _genericData.SpecialRate / shipmentRequest.ExpectedPackageCount;
                }
                else if (packageOrder == shipmentRequest.ExpectedPackageCount)
                {
                    specialRate = _genericData.SpecialRate - (shipmentRequest.ExpectedPackageCount - 1) * (_genericData.SpecialRate / shipmentRequest.ExpectedPackageCount);
                    pubBaseRate = _genericData.PubBaseRate - (shipmentRequest.ExpectedPackageCount - 1) * (_genericData.PubBaseRate / shipmentRequest.ExpectedPackageCount);
                    disBaseRate = _genericData.DisBaseRate - (shipmentRequest.ExpectedPackageCount - 1) * (_genericData.DisBaseRate / shipmentRequest.ExpectedPackageCount);
                }
                else
                {
                    // This is reached only when PackageOrder exceeds the expected count.
                    throw new WLErrorException(WLTNTNLErrorCode.ErrorInvalidPackageCount, true, WLLogSource.WLCommon);
                }

            }
            else
            {
                pubBaseRate = _genericData.PubBaseRate;
                disBaseRate = _genericData.DisBaseRate;
                specialRate = _genericData.SpecialRate;
            }
            package.Published.Base = pubBaseRate;
            package.BillAsPub.Base = pubBaseRate;
            package.Published.Special = specialRate;
            package.BillAsPub.Special = specialRate;
            package.Published.Total = specialRate+pubBaseRate;
            package.BillAsPub.Total = specialRate+pubBaseRate;
            package.Discount.Base = disBaseRate;
            package.BillAsDis.Base = disBaseRate;
            package.Discount.Special = specialRate;
            package.BillAsDis.Special = specialRate;
            package.Discount.Total = specialRate+disBaseRate;
            package.BillAsDis.Total = specialRate+disBaseRate;
            // The customer entry uses the discounted base plus the special rate, matching the
            // discount totals above.
            ResultsShipPackageCustomer customer = new ResultsShipPackageCustomer();
            customer.Base = disBaseRate;
            customer.Special = specialRate;
            customer.Total = specialRate+disBaseRate;
            package.Customer.Add(customer);

        }
        /// <summary>
        /// To Generate the Carrier Label
        /// </summary>
        /// <returns></returns>
        private String GenerateCarrierLabel()
        {
            // The label type must be worked out before generation, because GetTntNlLabel takes it
            // as its argument; the XML is set on the generator first.
            CustomLabelGenerator customLabelGenerator = new CustomLabelGenerator();
            string labelType = SetLabelParameters();
            customLabelGenerator.Xml = _tntLabel.GetXml();
            string labelData = customLabelGenerator.GetTntNlLabel(labelType);

            // A null or empty result is returned as it is; only non-empty label data is
            // base64-encoded.
            if (!string.IsNullOrEmpty(labelData))
            {
                labelData = Utilities.Base64Encode(labelData);
            }

            return labelData;
        }

        /// <summary>
        /// To Set Label Paramaters
        /// </summary>
        /// <returns></returns>
        private String SetLabelParameters()
        {
            string labelType;
            // The first package's printer type decides the label format for every package.
            switch (shipmentRequest.FirstPackage.LabelType)
            {
                case (int)WLShippingLabelTypes.ELTRON:
                    // A generic-data label type equal to the Zero constant picks the BBS variant;
                    // any other value picks EXPRESS. The same rule applies to each printer below.
                    labelType = _genericData.LabelType == WLTNTNLConstant.Zero ? TNTNLLabelTypeName.ELTRON_BBS.ToString() : TNTNLLabelTypeName.ELTRON_EXPRESS.ToString();
                    break;
                case (int)WLShippingLabelTypes.DATAMAX:
                    labelType = _genericData.LabelType == WLTNTNLConstant.Zero ? TNTNLLabelTypeName.DATAMAX_BBS.ToString() : TNTNLLabelTypeName.DATAMAX_EXPRESS.ToString();
                    break;
                case (int)WLShippingLabelTypes.SATO:
                    labelType = _genericData.LabelType == WLTNTNLConstant.Zero ? TNTNLLabelTypeName.SATO_BBS.ToString() : TNTNLLabelTypeName.SATO_EXPRESS.ToString();
                    break;
                // Both Zebra printer types map to the same pair of label names.
                case (int)WLShippingLabelTypes.ZEBRA_PNG_GRF:
                case (int)WLShippingLabelTypes.ZEBRA_PNG_GRF_ZPL:
                    labelType = _genericData.LabelType == WLTNTNLConstant.Zero ? TNTNLLabelTypeName.ZEBRA_BBS.ToString() : TNTNLLabelTypeName.ZEBRA_EXPRESS.ToString();
                    break;
                // Unlisted printer types always get BBS, whatever the generic-data label type.
                default:
                    labelType = TNTNLLabelTypeName.BBS.ToString();
                    break;
            }
            return labelType;
        }       
    }
}
