/*
 * Fills a Unilab request from the shipment and `_genericData`, writes the `unilab` object's fields
 * to a text file, and turns a Unilab response into the boxes of `_tntLabel`. `MapLabelField` runs
 * the box setters in a fixed order, and that order matters because some setters change shared
 * state. `SetBox7Value` can set `_genericData.Air` to 1, which `MapLabelField` reads afterwards to
 * choose the special instruction. `SetBoxAValue` copies the destination bul id back into
 * `_genericData`. Many empty response values are written as "-9999".
 */
using System;

namespace WLTNTNLModel
{
    public partial class WLTNTNLUnilabData
    {
        /// <summary>
        /// Dispatch and pickup dates both come from the first package's ship date, and the origin
        /// depot code fills both depot fields.
        /// </summary>
        private void MapShipmentToUnilabRequest(WLUnilabRequest unilabRequest, WLXmlWrapper.WLShipmentRequest shipmentRequest)
        {
            unilabRequest.LatePickupFlag = _genericData.LatePickupFlag.ToString();
            unilabRequest.DispatchDate = shipmentRequest.FirstPackage.ShipOnDate;
            unilabRequest.PickupDate = shipmentRequest.FirstPackage.ShipOnDate;
            unilabRequest.InvoiceCurrency = shipmentRequest.CurrencyType;
            unilabRequest.DestinationTown = shipmentRequest.City;
            unilabRequest.DestinationPostCode = shipmentRequest.Zip;
            unilabRequest.DestinationCountryId = shipmentRequest.Country.Value;
            unilabRequest.OriginDepot = _genericData.OriginDepotCode;
            unilabRequest.LaroseDepot = _genericData.OriginDepotCode;
            unilabRequest.GrossWeight = _genericData.Weight.ToInt();
            unilabRequest.NumberOfPieces = shipmentRequest.ExpectedPackageCount;
            // PieceNumber is the PackageOrder of the last entry in Package, so an empty package
            // list gives index -1 here.
            unilabRequest.PieceNumber = shipmentRequest.Package[shipmentRequest.Package.Count - 1].PackageOrder;
            unilabRequest.ClientAccount = shipmentRequest.ShipVia.SelectedSubItem.Accountnumber;
            unilabRequest.InvoiceValue = _genericData.DeclaredValue.ToString();
        }

        private void WriteUnilabInputFile()
        {
            string unilabRequestText = string.Empty;
            // `Fields` is read through `dynamic`, so `Count`, `Name` and `Value` are resolved only
            // at run time.
            dynamic unilabFields = unilab.Fields;
            int unilabColumnsCount = unilabFields.Count;
            for (int i = 0; i < unilabColumnsCount; i++)
            {
                // Each field becomes one "Name:Value" line ending in CRLF; for example, fields A=1
                // and B=2 give "A:1\r\nB:2\r\n".
                unilabRequestText += unilabFields[i].Name + ":" + unilabFields[i].Value + "\r\n";
            }
            WLCrossCutting.Utilities.WriteToFile(unilabRequestText, "UnilabI.IN");
        }

        private void MapLabelField(WLUnilabResponse wlUniLabResponse)
        {
            // `SetBox7Value` must run before the special instruction check below, because it is
            // where `_genericData.Air` may become 1.
            SetBox1Value(wlUniLabResponse);
            SetBox2Value(wlUniLabResponse);
            SetBox3Value(wlUniLabResponse);
            SetBoxSenderValue();
            SetBoxRecipientValue(wlUniLabResponse);
            SetBox4Value(wlUniLabResponse);
            SetBox5Value(wlUniLabResponse);
            SetBox6Value(wlUniLabResponse);
            SetBox7Value(wlUniLabResponse);
            SetBox8Value(wlUniLabResponse);
            SetBoxAValue(wlUniLabResponse);
            SetBoxBValue(wlUniLabResponse);

            // A non-empty `DGUnNumber` such as "1234" gives the UN code "UN NUMBER:1234".
            if (!string.IsNullOrEmpty(_genericData.DGUnNumber))
                _tntLabel.UNCode = string.Format("{0}:{1}", "UN NUMBER", _genericData.DGUnNumber);
            // Dangerous goods with `Air` equal to 1 get the fixed dangerous-goods instruction, and
            // the early return keeps the shipment's own instructions from overwriting it.
            if (_genericData.HazardouseMFlag || _genericData.HazardouseEQFlag || _genericData.HazardouseLQFlag)
            {
                if (_genericData.Air == 1)
                {
                    _tntLabel.SpecialInstruction = "DANGEROUS GOODS AS PER ATTACHED DGD";
                    return;
                }
            }
            // In every other case the label carries the shipment request's special instructions.
            _tntLabel.SpecialInstruction = _shipmentRequest.SInstructions;
        }

        private void SetBoxBValue(WLUnilabResponse wlUniLabResponse)
        {
            // Box B carries only the barcode value from the response.
            var boxB = new WLXmlWrapper.TNTLabelBoxB();
            boxB.BarcodeValue = wlUniLabResponse.BarcodeValue;
            _tntLabel.BoxB = boxB;
        }

        private void SetBoxAValue(WLUnilabResponse wlUniLabResponse)
        {
            var boxA = new WLXmlWrapper.TNTLabelBoxA();
            // This also sets `_genericData.DestinationDepot`, so `_genericData` holds the
            // response's destination bul id after mapping.
            _genericData.DestinationDepot = wlUniLabResponse.DestinationBulId;
            boxA.DestinationBulId = wlUniLabResponse.DestinationBulId;
            // An empty hub description or cluster code is written as "-9999"; the other Box A
            // fields are copied as they are.
            boxA.LocalHubToDepotDescription = (String.IsNullOrEmpty(wlUniLabResponse.LocalHubToDepotDescription)) ? "-9999" : wlUniLabResponse.LocalHubToDepotDescription;
            boxA.ClusterCode = (String.IsNullOrEmpty(wlUniLabResponse.ClusterCode)) ? "-9999" : wlUniLabResponse.ClusterCode;
            boxA.LocalHubToDepot = wlUniLabResponse.LocalHubToDepot;
            boxA.DestinationCountryName = wlUniLabResponse.DestinationCountryName;
            boxA.DestinationCountryId = wlUniLabResponse.DestinationCountryId;
            _tntLabel.BoxA = boxA;
        }

        private void SetBox8Value(WLUnilabResponse wlUniLabResponse)
        {
            var box8 = new WLXmlWrapper.TNTLabelBox8()
            {
                LocalHubFromCountry = wlUniLabResponse.LocalHubFromCountry,
                LocalHubFromDepot = wlUniLabResponse.LocalHubFromDepot,
                ViaDepot1 = String.IsNullOrEmpty(wlUniLabResponse.ViaDepot1) ? "-9999" : wlUniLabResponse.ViaDepot1,
                ViaDepot2 = String.IsNullOrEmpty(wlUniLabResponse.ViaDepot2) ? "-9999" : wlUniLabResponse.ViaDepot2
            };


            // A non-empty ViaDepot3 made only of whitespace, such as "   ", is replaced by
            // GatewayCode. If that gateway code is empty too, the result is "-9999".
            if (!String.IsNullOrEmpty(wlUniLabResponse.ViaDepot3))
            {
                string viaDepot = wlUniLabResponse.ViaDepot3;
                viaDepot = (viaDepot.Trim().Length == 0) ? wlUniLabResponse.GatewayCode : wlUniLabResponse.ViaDepot3;
                box8.ViaDepot3 = String.IsNullOrEmpty(viaDepot) ? "-9999" : viaDepot;
            }
            else
            {
                // This branch is reached only when ViaDepot3 is null or empty, so it yields
                // "-9999".
                box8.ViaDepot3 = String.IsNullOrEmpty(wlUniLabResponse.ViaDepot3) ? "-9999" : wlUniLabResponse.ViaDepot3;
            }
            box8.SortCellLocation = wlUniLabResponse.SortCellLocation;
            // The test reads `unilab.SortCellLocation`, not the response. When that is not null
            // and the response's SortCellLocation is exactly one space, SortBulId is used;
            // otherwise the sort cell location itself becomes the SortBulId.
            if (unilab.SortCellLocation != null)
            {
                var sortBulId = (string.CompareOrdinal(wlUniLabResponse.SortCellLocation, " ") == 0) ? wlUniLabResponse.SortBulId : wlUniLabResponse.SortCellLocation;
                box8.SortBulId = String.IsNullOrEmpty(sortBulId) ? "-9999" : sortBulId;
            }
            else
            {
                box8.SortBulId = String.IsNullOrEmpty(wlUniLabResponse.SortBulId) ? "-9999" : wlUniLabResponse.SortBulId;
            }
            box8.SortCell = String.IsNullOrEmpty(wlUniLabResponse.SortCell) ? "-9999" : wlUniLabResponse.SortCell;
            _tntLabel.Box8 = box8;
        }

        private void SetBox7Value(WLUnilabResponse wlUniLabResponse)
        {

            var box7 = new WLXmlWrapper.TNTLabelBox7();
            // RoutingTextReverse decides which of the two routing slots receives the routing text,
            // and the other slot gets "-9999".
            if (unilab.RoutingTextReverse)
            {
                box7.RoutingText1 = !string.IsNullOrEmpty(wlUniLabResponse.RoutingText) ? wlUniLabResponse.RoutingText : "-9999";
                box7.RoutingText0 = "-9999";
            }
            else
            {
                box7.RoutingText0 = !string.IsNullOrEmpty(wlUniLabResponse.RoutingText) ? wlUniLabResponse.RoutingText : "-9999";
                box7.RoutingText1 = "-9999";
            }
            // Routing text containing "AIR" on a hazardous shipment marks it as air by setting
            // `Air` to 1, which `MapLabelField` reads afterwards.
            if (!string.IsNullOrEmpty(wlUniLabResponse.RoutingText) && wlUniLabResponse.RoutingText.Contains("AIR"))
            {
                if (_genericData.HazardouseMFlag || _genericData.HazardouseEQFlag || _genericData.HazardouseLQFlag)
                {
                    _genericData.Air = 1;
                }
            }

            // The null-conditional `Trim` lets a null SlowFast reach `IsNullOrEmpty`, so null,
            // empty and whitespace-only values all become "-9999".
            box7.SlowFast = String.IsNullOrEmpty(wlUniLabResponse.SlowFast?.Trim()) ? "-9999" : wlUniLabResponse.SlowFast.Trim();
            // Dry ice or any hazard flag blanks the sort split code to "-9999" and picks one
            // hazard code in priority order HAZ, DI, LQ, EQ. For example, dry ice together with LQ
            // gives "DI".
            if (_genericData.DryIceFlag || _genericData.HazardouseMFlag || _genericData.HazardouseLQFlag ||
                _genericData.HazardouseEQFlag)
            {
                box7.SortSplitCode = "-9999";
                if (_genericData.HazardouseMFlag)
                {
                    box7.SortHazardCode = "HAZ";
                }
                else if (_genericData.DryIceFlag)
                {
                    box7.SortHazardCode = "DI";
                }
                else if (_genericData.HazardouseLQFlag)
                {
                    box7.SortHazardCode = "LQ";
                }
                else if (_genericData.HazardouseEQFlag)
                {
                    box7.SortHazardCode = "EQ";
                }
                else
                {
                    box7.SortHazardCode = "-9999";
                }
            }
            else
            {
                // Without dry ice or hazards, the split code is copied unchanged with no "-9999"
                // replacement.
                box7.SortSplitCode = wlUniLabResponse.SortSplitCode;
                box7.SortHazardCode = "-9999";
            }
            _tntLabel.Box7 = box7;
        }

        private void SetBox6Value(WLUnilabResponse wlUniLabResponse)
        {
            // Box 6 copies five response fields as they are, so empty values stay empty here.
            var box6 = new WLXmlWrapper.TNTLabelBox6();
            box6.DestinationTown = wlUniLabResponse.DestinationTown;
            box6.DeliveryZone = wlUniLabResponse.DeliveryZone;
            box6.DepotActionDayMonth = wlUniLabResponse.DepotActionDayMonth;
            box6.DepotActionDayWeek = wlUniLabResponse.DepotActionDayWeek;
            box6.DestinationPostCode = wlUniLabResponse.DestinationPostCode;
            _tntLabel.Box6 = box6;
        }
    }
}
