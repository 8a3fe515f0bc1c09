/*
 * Validates a shipment with the shared unilab object. It builds a unilab request from the shipment
 * and lets a data event rewrite both objects. It then opens and fills unilab and calls Validate.
 * On success the response goes through a second data event and is copied into label fields. On
 * failure the last unilab error code becomes a WLErrorException. In debug mode input and output
 * files are written, and unilab is closed in the finally block.
 */
using System;
using WLEnumerators;
using WLContext;
using WLCrossCutting;
using WLException;
using WLInterfaces;
using WLXmlWrapper;

namespace WLTNTNLModel
{
    public partial class WLTNTNLUnilabData
    {
        public void ValidateWithUnilab(WLShipmentRequest shipmentRequest)
        {
            try
            {
                WLUnilabRequest unilabRequest = new WLUnilabRequest();

                MapShipmentToUnilabRequest(unilabRequest, shipmentRequest);

                IWLXmlSerializable tempUnilabRequest = unilabRequest;
                IWLXmlSerializable tempShipmentRequest = shipmentRequest;
                // Both objects are passed by ref so event handlers can replace them. The results
                // are cast back, and the shipment is stored in the HTTP context so later code sees
                // the replaced instance.
                Utilities.SendDataEvent(WLServerEvents.HERMESUKMapUnilabReqToUnilabRequestDTO, ref tempShipmentRequest, ref tempUnilabRequest);
                unilabRequest = tempUnilabRequest as WLUnilabRequest;
                shipmentRequest = tempShipmentRequest as WLShipmentRequest;
                WLHttpContext.SetItem<WLShipmentRequest>(shipmentRequest);

                // Open and Clear run before any field is set, so nothing from an earlier call
                // remains on the shared object.
                unilab.Open(1);
                unilab.Clear();
                // TryParse leaves 0 when the flag is missing or not numeric, so LatePickup becomes
                // 0 unless the flag equals TRUE.
                int.TryParse(unilabRequest.LatePickupFlag, out int lPickup);
                unilab.LatePickup = lPickup == WLTNTNLConstant.TRUE ? 1 : 0;

                // A bad ship date throws here. The catch block below then rethrows it, mapped
                // through the last unilab error if that code is known.
                if (!shipmentRequest.IsDate(shipmentRequest.FirstPackage.ShipOnDate))
                    throw new WLErrorException("Invalid Ship Date.", true, WLLogSource.None);

                unilab.DispatchDate = Convert.ToDateTime(unilabRequest.DispatchDate);
                unilab.PickupDate = Convert.ToDateTime(unilabRequest.PickupDate);

                unilab.InvoiceCurrency = unilabRequest.InvoiceCurrency;
                unilab.DestinationTown = unilabRequest.DestinationTown;
                unilab.DestinationPostCode = unilabRequest.DestinationPostCode;
                unilab.DestinationCountryId = unilabRequest.DestinationCountryId;
                unilab.OriginDepot = unilabRequest.OriginDepot;
                unilab.LaroseDepot = unilabRequest.LaroseDepot;
                unilab.GrossWeight = unilabRequest.GrossWeight;
                unilab.NumberOfPieces = unilabRequest.NumberOfPieces;
                unilab.PieceNumber = unilabRequest.PieceNumber;

                // For example, with 3 expected packages and a last package with order 2, the
                // object moves to its next piece before the product and connote are set.
                if (shipmentRequest.ExpectedPackageCount > 1 &&
                    shipmentRequest.Package[shipmentRequest.Package.Count - 1].PackageOrder > 1)
                {
                    unilab.NextPiece();
                }

                SetProductAndDivision(shipmentRequest);

                SetConnoteNumber();

                unilab.ClientAccount = unilabRequest.ClientAccount;
                int.TryParse(unilabRequest.InvoiceValue, out int invValue);
                // Values of 0, negative or unparsable become 1. For example "abc" gives 1 and
                // "250" gives 250.
                unilab.InvoiceValue = invValue > 0 ? invValue : 1;

                SetProductOption();

                if (shipmentRequest.DebugFlag == WLTNTNLConstant.TRUE && unilab != null)
                {
                    WriteUnilabInputFile();
                }

                // The dynamic result is used as a boolean, where true means validation passed.
                dynamic unilabError = unilab.Validate();
                if (unilabError)
                {
                    WLUnilabResponse unilabResponse = new WLUnilabResponse();
                    MapUnilabResponseField(unilab, unilabResponse);
                    IWLXmlSerializable tempUnilabResponse = unilabResponse;
                    Utilities.SendDataEvent(WLServerEvents.HERMESUKMapUnilabResponseDTOToUnilabRes, ref tempShipmentRequest, ref tempUnilabResponse);
                    unilabResponse = tempUnilabResponse as WLUnilabResponse;
                    shipmentRequest = tempShipmentRequest as WLShipmentRequest;
                    WLHttpContext.SetItem<WLShipmentRequest>(shipmentRequest);

                    MapLabelField(unilabResponse);
                }
                else
                {
                    dynamic lastError = unilab.GetLastError();

                    // Unknown codes fall back to a generic message.
                    if (WLTNTNLUnilabErrorCode.UniLabErrorCodeMap.ContainsKey(lastError))
                        throw new WLErrorException(WLTNTNLUnilabErrorCode.UniLabErrorCodeMap[lastError], true, WLLogSource.AuthenticationWebRequest);
                    else
                        throw new WLErrorException("Failed to Validate with Unilab.", true, WLLogSource.AuthenticationWebRequest);
                }
            }
            catch (Exception ex)
            {
                // This catch also receives the WLErrorExceptions thrown above, so they are rebuilt
                // from the last error. In the fallback case the caught message is appended.
                dynamic lastError = unilab.GetLastError();

                if (WLTNTNLUnilabErrorCode.UniLabErrorCodeMap.ContainsKey(lastError))
                    throw new WLErrorException(WLTNTNLUnilabErrorCode.UniLabErrorCodeMap[lastError], true, WLLogSource.AuthenticationWebRequest);
                else
                    throw new WLErrorException($"Failed to Validate with Unilab.\r\n{ex.Message}", true, WLLogSource.AuthenticationWebRequest);
            }
            finally
            {
                // The debug output is written after failures too, before Close.
                if (shipmentRequest.DebugFlag == WLTNTNLConstant.TRUE && unilab != null)
                {
                    WriteUnilabOutputFile();
                }

                unilab.Close();
            }

        }
    }
}
