/*
 * Builds a TNT express label request from the current shipment, posts it as XML to the carrier's
 * label web service, and copies the returned label fields onto the TNTLabel from the context.
 * ValidateWithExpressLabel drives the sequence: GetConsignment assembles the request from shipment
 * and site data, and a server event may replace the request and the shipment. GetExpressLabelData
 * then sends the request with network credentials. The reply is deserialized, checked for broken
 * rules, passed through a second event and mapped by MapExpressLabelField. Collaborators are
 * resolved from the HTTP context at construction, updated objects are written back to it, and any
 * failure surfaces as a single WLErrorException.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Linq;
using System.Net;
using WLContext;
using WLCrossCutting;
using WLEnumerators;
using WLException;
using WLXmlWrapper;
using WLInterfaces;

namespace WLTNTNLModel
{
    public class WLTNTNLExpressLabelData
    {

        #region Variables

        /// <summary>
        /// Supplies the account credentials and the hazardous special-service check, which is used
        /// for both the request and the label.
        /// </summary>
        private WLTNTNLGenericData _genericData;
        /// <summary>
        /// Label object taken from the HTTP context and filled by MapExpressLabelField.
        /// </summary>
        private TNTLabel _tntLabel;
        /// <summary>
        /// Replaced by whatever the request and response events hand back, then stored in the
        /// context again.
        /// </summary>
        private WLShipmentRequest shipmentRequest;
        private labelRequest _expressLabelRequest;
        /// <summary>
        /// Used here only as the deserializer for the raw reply text.
        /// </summary>
        private labelResponse _expressLabelResponse;
        #endregion

        #region Constructor


        public WLTNTNLExpressLabelData()
        {
            _genericData = WLHttpContext.GetOrResolveItem<WLTNTNLGenericData>();
            _tntLabel = WLHttpContext.GetOrResolveItem<TNTLabel>();
            shipmentRequest = WLHttpContext.GetOrResolveItem<WLShipmentRequest>();
            _expressLabelRequest = WLHttpContext.GetOrResolveItem<labelRequest>();
            _expressLabelResponse = WLHttpContext.GetOrResolveItem<labelResponse>();
        }
        #endregion

        #region Public Method
        /// <summary>
        /// Runs the full request/response cycle. The request event runs before the XML is built, so
        /// handlers can change the request. The response event runs only after broken rules are
        /// checked, so a rejected reply never reaches it.
        /// </summary>
        public void ValidateWithExpressLabel()
        {
            try
            {
                // A new request object is built on each call rather than reusing the context's
                // labelRequest.
                labelRequest tntnlExpressLabelRequest = new labelRequest();
                tntnlExpressLabelRequest.consignment = GetConsignment();

                IWLXmlSerializable xmlDataExpressLabelRequestType = tntnlExpressLabelRequest;
                IWLXmlSerializable xmlDataType = shipmentRequest;

                // Both objects are passed by ref through interface-typed locals, so a handler may
                // swap either one; the casts below recover the concrete types.
                Utilities.SendDataEvent(WLServerEvents.TNTNLWebExpressLabelRequest, ref xmlDataType, ref xmlDataExpressLabelRequestType);

                // If a handler returns an object of another type, the as-cast yields null, and the
                // later steps fail inside the try, so the catch wraps that failure.
                tntnlExpressLabelRequest = xmlDataExpressLabelRequestType as labelRequest;
                shipmentRequest = xmlDataType as WLShipmentRequest;

                WLHttpContext.SetItem(shipmentRequest);
                WLHttpContext.SetItem(tntnlExpressLabelRequest);

                // With debug on, the request XML is written out before sending, so it is kept even
                // when the call fails.
                if (shipmentRequest.DebugFlag == WLTNTNLConstant.TRUE)
                {
                    Utilities.WriteToFile(tntnlExpressLabelRequest.GetXml(false), "ExpressLabel.IN");
                }

                // Blocks until the service replies; transport errors propagate to the catch below.
                string tntExpressLabelData = GetExpressLabelData(tntnlExpressLabelRequest);

                // The response is parsed through the context's labelResponse instance; a null
                // result fails with the service's reply as its message.
                labelResponse tntExpressLabelResponse = (labelResponse)_expressLabelResponse.Deserialize(tntExpressLabelData);
                if (tntExpressLabelResponse == null)
                {
                    throw new Exception(tntExpressLabelData);
                }

                if (shipmentRequest.DebugFlag == WLTNTNLConstant.TRUE && tntExpressLabelResponse != null)
                {
                    Utilities.WriteToFile(tntExpressLabelResponse.GetXml(false), "ExpressLabel.OUT");
                }

                // Only a numeric error code above zero aborts. An empty, non-numeric or zero code
                // lets the label through: "0" or "n/a" parse to 0 and are ignored, while "12"
                // throws with the errorDescription.
                if (tntExpressLabelResponse.brokenRules != null && tntExpressLabelResponse.brokenRules.errorCode != null)
                {
                    int errorId = 0;

                    int.TryParse(tntExpressLabelResponse.brokenRules.errorCode, out errorId);

                    if (errorId > 0)
                    {
                        throw new Exception(tntExpressLabelResponse.brokenRules.errorDescription);
                    }
                }

                // The reply is put into the context before the response event and again
                // afterwards, in case the handler replaced it.
                WLHttpContext.SetItem(tntExpressLabelResponse);

                // The request-typed variable is reused to carry the response into the event.
                xmlDataExpressLabelRequestType = tntExpressLabelResponse;

                Utilities.SendDataEvent(WLServerEvents.TNTNLWebExpressLabelResponse, ref xmlDataType, ref xmlDataExpressLabelRequestType);


                tntExpressLabelResponse = xmlDataExpressLabelRequestType as labelResponse;
                shipmentRequest = xmlDataType as WLShipmentRequest;

                WLHttpContext.SetItem(shipmentRequest);
                WLHttpContext.SetItem(tntExpressLabelResponse);

                MapExpressLabelField(tntExpressLabelResponse);

            }
            catch (Exception e)
            {
                // Every failure, including the null-reply and broken-rule cases above, is rethrown
                // with a fixed prefix followed by the inner message only; the original exception
                // object is not passed on.
                throw new WLErrorException(string.Concat("Failed to Validate with Express Label.\r\n", e.Message), true, WLLogSource.TNTNLTDirect);
            }
        }
        #endregion

        #region Private method
        /// <summary>
        /// Copies display fields from the reply into _tntLabel. Most nested elements are
        /// dereferenced without null checks, so a reply missing one of them throws, and
        /// ValidateWithExpressLabel turns that into its error. The only optional parts are
        /// freeCirculationDisplay, collectionDate, transitDepots and sortDepot.
        /// </summary>
        private void MapExpressLabelField(labelResponse tntExpressLabelResponse)
        {

            _tntLabel.MarketDisplay = tntExpressLabelResponse.consignment.consignmentLabelData.marketDisplay.Value.ToString();
            _tntLabel.TransportDisplay = tntExpressLabelResponse.consignment.consignmentLabelData.transportDisplay.Value.ToString();
            _tntLabel.SortSplitText = tntExpressLabelResponse.consignment.consignmentLabelData.sortSplitText.ToString();
            _tntLabel.XrayDisplay = tntExpressLabelResponse.consignment.consignmentLabelData.xrayDisplay.Value.ToString();
            // A missing freeCirculationDisplay leaves the field as an empty string rather than
            // failing.
            _tntLabel.FreeCirculationDisplay = tntExpressLabelResponse.consignment.consignmentLabelData.freeCirculationDisplay != null ? tntExpressLabelResponse.consignment.consignmentLabelData.freeCirculationDisplay.code.ToString() : "";
            _tntLabel.ConsignmentNumber = tntExpressLabelResponse.consignment.consignmentLabelData.consignmentNumber.ToString();
            _tntLabel.PieceNumber = tntExpressLabelResponse.consignment.pieceLabelData.pieceNumber.ToString();
            _tntLabel.TotalNumberOfPieces = tntExpressLabelResponse.consignment.consignmentLabelData.totalNumberOfPieces.ToString();
            _tntLabel.WeightDisplay = tntExpressLabelResponse.consignment.pieceLabelData.weightDisplay.Value.ToString();
            _tntLabel.Product = tntExpressLabelResponse.consignment.consignmentLabelData.product.Value.ToString();
            _tntLabel.Option = tntExpressLabelResponse.consignment.consignmentLabelData.option.Value.ToString();
            _tntLabel.PieceReference = tntExpressLabelResponse.consignment.pieceLabelData.pieceReference.ToString();
            _tntLabel.AccountNumber = tntExpressLabelResponse.consignment.consignmentLabelData.account.accountNumber.ToString();
            _tntLabel.OriginDepotCode = tntExpressLabelResponse.consignment.consignmentLabelData.originDepot.depotCode.ToString();

            if (tntExpressLabelResponse.consignment.consignmentLabelData.collectionDate != null)
            {

                // A failed parse still sets parsedCollectionDate to DateTime.MinValue, so the label
                // shows "1 Jan 1" in an English culture.
                DateTime.TryParse(tntExpressLabelResponse.consignment.consignmentLabelData.collectionDate.ToString(), out DateTime parsedCollectionDate);

                // Formats the date as day, abbreviated month and year with no padding: day 5 of
                // the third month prints as "5 Mar" followed by the four-digit year in an English
                // culture.
                string collectionDate = string.Format("{0} {1} {2}", parsedCollectionDate.Day, CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedMonthName(parsedCollectionDate.Month), parsedCollectionDate.Year);

                _tntLabel.CollectionDate = collectionDate;
            }

            _tntLabel.SenderAddress = SetSenderInfofromResponse(tntExpressLabelResponse);

            if (tntExpressLabelResponse.consignment.consignmentLabelData.transitDepots != null)
            {
                // Only the first three transit depots are kept, in reply order, in
                // TransitDepotCode, TransitDepotCode1 and TransitDepotCode2; any further ones are
                // counted but dropped. With two depots, TransitDepotCode2 keeps whatever value it
                // had before.
                if (tntExpressLabelResponse.consignment.consignmentLabelData.transitDepots.transitDepot.Count() > 0)
                {
                    int count = 0;
                    foreach (labelResponseConsignmentConsignmentLabelDataTransitDepotsTransitDepot transitDepot in tntExpressLabelResponse.consignment.consignmentLabelData.transitDepots.transitDepot)
                    {
                        if (count == 0)
                        {
                            _tntLabel.TransitDepotCode = transitDepot.depotCode.ToString();
                        }
                        else if (count == 1)
                        {
                            _tntLabel.TransitDepotCode1 = transitDepot.depotCode.ToString();
                        }
                        else if (count == 2)
                        {
                            _tntLabel.TransitDepotCode2 = transitDepot.depotCode.ToString();
                        }
                        count++;
                    }
                }

            }
            // Sort depot values are set only when both transitDepots and sortDepot are present;
            // otherwise the label keeps its previous values.
            if (tntExpressLabelResponse.consignment.consignmentLabelData.transitDepots != null && tntExpressLabelResponse.consignment.consignmentLabelData.transitDepots.sortDepot != null)
            {
                _tntLabel.SortDepotCode = tntExpressLabelResponse.consignment.consignmentLabelData.transitDepots.sortDepot.depotCode.ToString();
                _tntLabel.SortLocationCode = tntExpressLabelResponse.consignment.consignmentLabelData.transitDepots.sortDepot.sortLocationCode.ToString();
            }

            _tntLabel.DestinationDepotCode = tntExpressLabelResponse.consignment.consignmentLabelData.destinationDepot.depotCode.ToString();
            _tntLabel.DestinationDueDayOfMonth = tntExpressLabelResponse.consignment.consignmentLabelData.destinationDepot.dueDayOfMonth.ToString();
            _tntLabel.DeliveryAddress = SetDeliveryAddress(tntExpressLabelResponse);
            _tntLabel.ClusterCode = tntExpressLabelResponse.consignment.consignmentLabelData.clusterCode.ToString();
            _tntLabel.Barcode = tntExpressLabelResponse.consignment.pieceLabelData.barcode.Value.ToString();

            // The hazardous marker comes from the shipment's special services, not from the reply,
            // and matches the HZ option sent in GetProductInfo.
            if (_genericData.IsHazardousSpecialserviceselected(shipmentRequest))
            {
                _tntLabel.Hazardous = "HAZARDOUS";
            }
        }


        /// <summary>
        /// Builds the delivery block from the address the service returned rather than the
        /// shipment's own fields; an absent child element throws on its ToString.
        /// </summary>
        private DeliveryAddress SetDeliveryAddress(labelResponse tntExpressLabelResponse)
        {
            DeliveryAddress deliveryAddress = new DeliveryAddress();

            deliveryAddress.dName = tntExpressLabelResponse.consignment.consignmentLabelData.delivery.name.ToString();
            deliveryAddress.dAddressLine1 = tntExpressLabelResponse.consignment.consignmentLabelData.delivery.addressLine1.ToString();
            deliveryAddress.dAddressLine2 = tntExpressLabelResponse.consignment.consignmentLabelData.delivery.addressLine2.ToString();
            deliveryAddress.dTown = tntExpressLabelResponse.consignment.consignmentLabelData.delivery.town.ToString();
            deliveryAddress.dProvince = tntExpressLabelResponse.consignment.consignmentLabelData.delivery.province.ToString();
            deliveryAddress.dPostcode = tntExpressLabelResponse.consignment.consignmentLabelData.delivery.postcode.ToString();
            deliveryAddress.dCountry = tntExpressLabelResponse.consignment.consignmentLabelData.delivery.country.ToString();

            return deliveryAddress;
        }


        /// <summary>
        /// Same pattern as SetDeliveryAddress, but for the sender. GetSenderInfo sends no town, so
        /// sTown comes only from the reply.
        /// </summary>
        private SenderAddress SetSenderInfofromResponse(labelResponse tntExpressLabelResponse)
        {
            SenderAddress senderInfo = new SenderAddress();

            senderInfo.sName = tntExpressLabelResponse.consignment.consignmentLabelData.sender.name.ToString();
            senderInfo.sAddressLine1 = tntExpressLabelResponse.consignment.consignmentLabelData.sender.addressLine1.ToString();
            senderInfo.sAddressLine2 = tntExpressLabelResponse.consignment.consignmentLabelData.sender.addressLine2.ToString();
            senderInfo.sTown = tntExpressLabelResponse.consignment.consignmentLabelData.sender.town.ToString();
            senderInfo.sProvince = tntExpressLabelResponse.consignment.consignmentLabelData.sender.province.ToString();
            senderInfo.sPostcode = tntExpressLabelResponse.consignment.consignmentLabelData.sender.postcode.ToString();
            senderInfo.sCountry = tntExpressLabelResponse.consignment.consignmentLabelData.sender.country.ToString();

            return senderInfo;
        }

        /// <summary>
        /// Posts the request XML and returns the raw reply body as text. Credentials are checked
        /// first, so no connection is made without them. Because Trim is called on userName and
        /// sitePassword, a null value throws here instead of producing the authentication message.
        /// </summary>
        private string GetExpressLabelData(labelRequest tntnlExpressLabelRequest)
        {
            if (string.IsNullOrEmpty(_genericData.userName.Trim()) ||
                                     string.IsNullOrEmpty(_genericData.sitePassword.Trim()))
            {
                throw new Exception("Invalid Authentication Information.");
            }
            string postdata = tntnlExpressLabelRequest.GetXml(false);
            var systemParameters = WLHttpContext.GetOrResolveItem<IWLSystemParameters>();
            // The endpoint comes from a system parameter, trimmed of surrounding whitespace.
            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(systemParameters.GetSystemParameter(WLSystemParameterEnum.TNTNLWebExpressLabelApi).Trim());
            // An empty WebProxy sends the request directly instead of through the default system
            // proxy.
            webRequest.Proxy = new WebProxy();
            // Encoding.Default depends on the runtime and host settings, so the byte form of
            // non-ASCII text can vary between machines.
            byte[] postBytes = Encoding.Default.GetBytes(postdata);
            webRequest.Method = "POST";
            // ContentLength counts the encoded bytes, so it matches the body for non-ASCII text too.
            webRequest.ContentLength = postBytes.Length;
            webRequest.ContentType = "text/xml";
            webRequest.Credentials = new NetworkCredential(_genericData.userName, _genericData.sitePassword);
            // The body must be written and the stream closed before GetResponse, which completes
            // the send and waits for the reply.
            Stream requestStream = webRequest.GetRequestStream(); //open connection
            requestStream.Write(postBytes, 0, postBytes.Length); // Send the data
            requestStream.Close();
            // GetResponse throws WebException for an error HTTP status, so only bodies from
            // successful replies are returned.
            using (HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse())// Get the response from server
            using (StreamReader responseReader = new StreamReader(webResponse.GetResponseStream()))
            {
                return responseReader.ReadToEnd();
            }
        }


        /// <summary>
        /// Assembles the consignment from the shipment request; the invoice number serves as both
        /// the key and the consignment number.
        /// </summary>
        private labelRequestConsignment GetConsignment()
        {
            labelRequestConsignment consignment = new labelRequestConsignment();


            consignment.key = shipmentRequest.InvoiceNumber;
            consignment.consignmentIdentity = GetConsignmentIdentityInfo();
            // collectionDateTime is the current local time, formatted by hand as
            // year-month-dayThour:minute:second with zero padding, so 9:05:03 in the morning gives
            // T09:05:03.
            System.DateTime now = System.DateTime.Now;
            consignment.collectionDateTime = string.Format("{0}-{1}-{2}T{3}:{4}:{5}",
                                             now.Year.ToString("d4"),
                                             now.Month.ToString("d2"),
                                             now.Day.ToString("d2"),
                                             now.Hour.ToString("d2"),
                                             now.Minute.ToString("d2"),
                                             now.Second.ToString("d2"));
            consignment.sender = GetSenderInfo();
            consignment.delivery = GetDeliveryInfo();
            consignment.product = GetProductInfo();
            consignment.account = GetAccountInfo();
            consignment.specialInstructions = shipmentRequest.SInstructions;
            consignment.customControlled = "Y";

            // SIPC payment gives terms "S"; every other payment type gives "R".
            if (shipmentRequest.PaymentType.Selected == ShipmentPaymentType.SIPC)
            {
                consignment.termsOfPayment = "S";
            }
            else
            {
                consignment.termsOfPayment = "R";
            }
            // The total piece count comes from ExpectedPackageCount, although only one piece line,
            // built from the first package, is sent.
            consignment.totalNumberOfPieces = shipmentRequest.ExpectedPackageCount.ToString();
            consignment.pieceLine = GetPieceLineInfo();

            return consignment;
        }

        private labelRequestConsignmentProduct GetProductInfo()
        {
            labelRequestConsignmentProduct product = new labelRequestConsignmentProduct();
            product.lineOfBusiness = "2";
            product.groupId = "0";
            product.subGroupId = "0";

            product.id = "Ex";

            // A ShipVia service string containing a capital D anywhere gets type "D"; all others
            // get "N".
            if (shipmentRequest.ShipVia.SelectedSubItem.Service.Contains("D"))
                product.type = "D";
            else
                product.type = "N";

            // The same hazardous check later sets the label's HAZARDOUS marker after the reply is
            // mapped.
            if (_genericData.IsHazardousSpecialserviceselected(shipmentRequest))
            {
                product.option = "HZ";
            }
            else
            {
                product.option = "PR";
            }

            return product;

        }

        private labelRequestConsignmentConsignmentIdentity GetConsignmentIdentityInfo()
        {
            labelRequestConsignmentConsignmentIdentity consignmentIdentity = new labelRequestConsignmentConsignmentIdentity();

            consignmentIdentity.consignmentNumber = shipmentRequest.InvoiceNumber;
            consignmentIdentity.customerReference = shipmentRequest.CustomerCode;

            return consignmentIdentity;
        }

        private labelRequestConsignmentPieceLine GetPieceLineInfo()
        {
            labelRequestConsignmentPieceLine pieceLine = new labelRequestConsignmentPieceLine();

            pieceLine.identifier = "1";

            // Reads the second detail entry of the first package, so fewer packages or details
            // throw. When that entry is null, the goods description stays unset.
            if (shipmentRequest.Package[0].PackageDetails.Details[1] != null)
            {
                pieceLine.goodsDescription = shipmentRequest.Package[0].PackageDetails.Details[1].ItemDescription;
            }

            pieceLine.pieceMeasurements = GetPieceMeasurementsinfo();
            // Exactly one piece is sent, referenced as piece1 and carrying the first package's
            // order number.
            pieceLine.pieces = new labelRequestConsignmentPieceLinePieces[] { GetPiecesInfo() };

            return pieceLine;
        }

        private labelRequestConsignmentPieceLinePieces GetPiecesInfo()
        {
            labelRequestConsignmentPieceLinePieces piece = new labelRequestConsignmentPieceLinePieces();

            piece.pieceReference = "piece1";
            piece.sequenceNumbers = shipmentRequest.Package[0].PackageOrder.ToString();

            return piece;
        }

        private labelRequestConsignmentPieceLinePieceMeasurements GetPieceMeasurementsinfo()
        {
            labelRequestConsignmentPieceLinePieceMeasurements pieceMeasurements = new labelRequestConsignmentPieceLinePieceMeasurements();

            // Zero dimensions are left out of the request, while weight is always sent, even when
            // it is zero.
            if (shipmentRequest.Package[0].Length != 0)
            {
                pieceMeasurements.length = shipmentRequest.Package[0].Length.ToString();
            }
            if (shipmentRequest.Package[0].Width != 0)
            {
                pieceMeasurements.width = shipmentRequest.Package[0].Width.ToString();
            }
            if (shipmentRequest.Package[0].Height != 0)
            {
                pieceMeasurements.height = shipmentRequest.Package[0].Height.ToString();
            }
            pieceMeasurements.weight = shipmentRequest.Package[0].ActualWeight.ToString();


            return pieceMeasurements;
        }

        private labelRequestConsignmentAccount GetAccountInfo()
        {
            labelRequestConsignmentAccount accountInfo = new labelRequestConsignmentAccount();

            // The account number comes from the selected carrier sub-item, and the account country
            // comes from the site.
            accountInfo.accountNumber = shipmentRequest.ShipVia.SelectedSubItem.Accountnumber;
            accountInfo.accountCountry = shipmentRequest.Site.SiteCountry;

            return accountInfo;
        }
        private labelRequestConsignmentDelivery GetDeliveryInfo()
        {
            labelRequestConsignmentDelivery delivery = new labelRequestConsignmentDelivery();

            // Delivery uses the shipment's contact name and address fields, including a third
            // address line that the sender block lacks.
            delivery.name = shipmentRequest.Contact;
            delivery.addressLine1 = shipmentRequest.Address1;
            delivery.addressLine2 = shipmentRequest.Address2;
            delivery.addressLine3 = shipmentRequest.Address3;
            delivery.town = shipmentRequest.City;
            delivery.province = shipmentRequest.State;
            delivery.postcode = shipmentRequest.Zip;
            delivery.country = shipmentRequest.Country.Value;

            return delivery;

        }

        private labelRequestConsignmentSender GetSenderInfo()
        {
            labelRequestConsignmentSender sender = new labelRequestConsignmentSender();

            sender.name = shipmentRequest.Site.SiteName;
            sender.addressLine1 = shipmentRequest.Site.SiteAddress1;
            sender.addressLine2 = shipmentRequest.Site.SiteAddress2;
            // The site city is placed in province, and no town is set for the sender.
            sender.province = shipmentRequest.Site.SiteCity;
            sender.postcode = shipmentRequest.Site.SiteZip;
            sender.country = shipmentRequest.Site.SiteCountry;
            return sender;
        }
        #endregion
    }
}
