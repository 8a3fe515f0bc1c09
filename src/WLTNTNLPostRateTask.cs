/*
 * Copies rating results from the generic data object and the shipment request into the shipment
 * response. The constructor gets all three objects from the HTTP context helper, and the generic
 * data is only read here, so its weight, rate, depot and tracking values must be set before
 * ExecuteTask runs. ExecuteTask first fills the shipment-level fields. It then appends one result
 * package per request package, splitting weight and rates across packages for multi-package
 * shipments, and adds surcharges. The dimension check runs last, so when it throws the response
 * has already been filled.
 */
using System.Globalization;
using WLContext;
using WLCrossCutting;
using WLEnumerators;
using WLException;
using WLXmlWrapper;

namespace WLTNTNLModel
{
    /// <summary>
    /// To Execute Post Rate Tasks
    /// </summary>
    public class WLTNTNLPostRateTask
    {
        private WLTNTNLGenericData _genericData;
        private WLShipmentRequest shipmentRequest;
        private WLShipmentResponse shipmentResponse;
        public WLTNTNLPostRateTask()
        {
            // Passing true to each lookup applies to all three objects; this task has no other way
            // to receive its inputs.
            _genericData = WLHttpContext.GetOrResolveItem<WLTNTNLGenericData>(true);
            shipmentRequest = WLHttpContext.GetOrResolveItem<WLShipmentRequest>(true);
            shipmentResponse = WLHttpContext.GetOrResolveItem<WLShipmentResponse>(true);
        }
        #region implement interface methods

        /// <summary>
        /// To execute Post Rate Task
        /// </summary>
        public void ExecuteTask()
        {
            SetRateValuesToRateResult();
        }

        #endregion
        /// <summary>
        /// To write the output xml file
        /// </summary>
        private void SetRateValuesToRateResult()
        {
            shipmentResponse.Ship.ExpectedPackageCount = shipmentRequest.ExpectedPackageCount.ToString(CultureInfo.InvariantCulture);
            shipmentResponse.Ship.InvoiceNumber = shipmentRequest.InvoiceNumber;
            // An Air value of 1 becomes "5"; any other value, including 0, becomes "0".
            shipmentResponse.Ship.Air = _genericData.Air == 1 ? "5" : "0";
            // The F2 format string gives two decimal places, so a declared value of 12.5 is
            // written as "12.50".
            shipmentResponse.Ship.DeclaredValue = _genericData.DeclaredValue.FromDoubleToFormattedString("F2");
            shipmentResponse.Ship.Destination = _genericData.DestinationDepot;
            shipmentResponse.Ship.Origin = _genericData.OriginDepot;
            // A null tracking number becomes an empty string, so MasterTrack is never null here;
            // the ship task copies it without this guard.
            shipmentResponse.Ship.MasterTrack = string.IsNullOrEmpty(_genericData.TrackingNumber) ? string.Empty : _genericData.TrackingNumber;        
			shipmentResponse.Ship.CurrencyType = shipmentRequest.CurrencyType;
            // Both this line and the next need ShipVia.SelectedSubItem to be non-null.
            shipmentResponse.Ship.CarrierCode = shipmentRequest.ShipVia.SelectedSubItem.Code;
            shipmentResponse.Ship.Server = shipmentRequest.ShipVia.SelectedSubItem.Engine;

            // Shipment totals are written only when more than one package is expected and every
            // expected package is in this request. With 3 expected and 3 present they are set;
            // with 3 expected and 2 present, or with a single package, these fields stay unset.
            if (shipmentRequest.ExpectedPackageCount > 1 && shipmentRequest.ExpectedPackageCount == shipmentRequest.Package.Count)
            {
                shipmentResponse.Ship.BilledWeight = _genericData.Weight.FromDoubleToFormattedString("F2");
                shipmentResponse.Ship.Published.BaseString = _genericData.PubBaseRate.FromDoubleToFormattedString("F2");
                shipmentResponse.Ship.Published.Special = _genericData.SpecialRate.FromDoubleToFormattedString("F2");
                shipmentResponse.Ship.Discounted.BaseString = _genericData.DisBaseRate.FromDoubleToFormattedString("F2");
                shipmentResponse.Ship.Discounted.Special = _genericData.SpecialRate.FromDoubleToFormattedString("F2");


            }

            SetValueToPackgeResult();

            // Surcharges are added only when the request holds every expected package, which
            // includes an ordinary one-package shipment.
            if (shipmentRequest.ExpectedPackageCount == shipmentRequest.Package.Count)
            {
                _genericData.GetSurcharges(shipmentResponse, shipmentRequest.ExpectedPackageCount);
            }

            if (_genericData.CheckInvalidDimention(shipmentRequest))
            {
                throw new WLErrorException(WLTNTNLErrorCode.ErrorInvalidDimension, true, WLLogSource.WLCommon);
            }
        }
        /// <summary>
        /// To set Rate Values to Package
        /// </summary>
        private void SetValueToPackgeResult()
        {
            // Result packages follow the order of the request's Package list, not PackageOrder.
            foreach (ShipmentPackage package in shipmentRequest.Package)
            {
                ResultsShipPackage resultsShipPackage = new ResultsShipPackage();
                resultsShipPackage.PackageOrder = package.PackageOrder.ToString(CultureInfo.InvariantCulture);
                resultsShipPackage.PackageId = package.PackageId;
                resultsShipPackage.TrackingNumber = string.IsNullOrEmpty(_genericData.TrackingNumber) ? string.Empty : _genericData.TrackingNumber;
                // The package starts with the full shipment weight and keeps it unless the split
                // below applies.
                resultsShipPackage.BillWeight = _genericData.Weight;
                // The weight split needs only more than one expected package and more than one
                // package present, not all of them. So a request holding 2 of 3 packages still
                // divides the weight by 3, while GetFreightCharges gives those same packages the
                // full rates.
                if (shipmentRequest.ExpectedPackageCount > 1 && shipmentRequest.Package.Count > 1)
                {
                    if (package.PackageOrder < shipmentRequest.ExpectedPackageCount)
                    {
                        // Example: weight 10 with 3 expected gives packages 1 and 2 a weight of
                        // 10/3, about 3.333 each.
                        resultsShipPackage.BillWeight = _genericData.Weight / shipmentRequest.ExpectedPackageCount;
                    }
                    else if (package.PackageOrder == shipmentRequest.ExpectedPackageCount)
                    {
                        // The last package takes the remainder, 10 - 2 × (10/3). Any
                        // floating-point rounding lands here, so the package weights add back up
                        // to the total.
                        resultsShipPackage.BillWeight = _genericData.Weight - (shipmentRequest.ExpectedPackageCount - 1) * (_genericData.Weight / shipmentRequest.ExpectedPackageCount);
                    }
                    else
                    {
                        // A PackageOrder above the expected count cannot be placed in the split
                        // and stops the task.
                        throw new WLErrorException(WLTNTNLErrorCode.ErrorInvalidPackageCount, true, WLLogSource.WLCommon);
                    }

                }

                // Only a sub-item whose Rated matches the TRUE constant gets real charges; every
                // other package gets zeroed charges.
                if (shipmentRequest.ShipVia.SelectedSubItem.Rated == WLTNTNLConstant.TRUE)
                {
                    // PackageOrder was stored as an invariant-culture string above and is parsed
                    // back here for the comparisons.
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
        /// To Get Fright Charges
        /// </summary>
        /// <param name="package"></param>
        /// <param name="packageOrder"></param>
        private void GetFreightCharges(ResultsShipPackage package, long packageOrder)
        {
            // Rates are split only when more than one package is expected and all of them are
            // present; otherwise each package carries the full shipment rates. Example:
            // PubBaseRate 100 with 4 of 4 packages gives packages 1 to 3 a value of 25 and package
            // 4 the remainder, 100 - 3 × 25 = 25. With 2 of 4 present, each package gets 100.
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
                    // This is reached only for a PackageOrder above the expected count.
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
            package.Published.Total = specialRate + pubBaseRate;
            package.BillAsPub.Total = specialRate + pubBaseRate;
            package.Discount.Base = disBaseRate;
            package.BillAsDis.Base = disBaseRate;
            package.Discount.Special = specialRate;
            package.BillAsDis.Special = specialRate;
            package.Discount.Total = specialRate + disBaseRate;
            package.BillAsDis.Total = specialRate + disBaseRate;
            // The published and bill-as-published blocks hold the same values, as do the discount
            // and bill-as-discount blocks. Both totals share the special rate, and the single
            // customer entry uses the discounted base.
            ResultsShipPackageCustomer customer = new ResultsShipPackageCustomer();
            customer.Base = disBaseRate;
            customer.Special = specialRate;
            customer.Total = specialRate + disBaseRate;
            package.Customer.Add(customer);
        }
        /// <summary>
        /// To set empty fright charges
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
            // Unrated packages still get every charge block and one customer entry, all zero, so
            // each result package has the same shape.
            ResultsShipPackageCustomer customer = new ResultsShipPackageCustomer();
            customer.Base = 0;
            customer.Special = 0;
            customer.Total = 0;
            package.Customer.Add(customer);
        }
    }
}
