/*
 * Builds the boxes of a TNT label, each method filling one box object from the Unilab response,
 * the shipment request or both, then storing it on the shared _tntLabel. Each method writes a
 * different box property and reads only the unilab flags, _shipmentRequest and its argument, so
 * none depends on another having run first; calling one again replaces its box.
 */
using WLXmlWrapper;
using WLCrossCutting;

namespace WLTNTNLModel
{
    public partial class WLTNTNLUnilabData
    {
        private void SetBox5Value(WLUnilabResponse wlUniLabResponse)
        {
            TNTLabelBox5 element = new TNTLabelBox5();
            element.ProductDescription = wlUniLabResponse.ProductDescription;

            // When either flag is set, the trimmed option description goes into the second slot
            // and the first slot gets the literal -9999; otherwise the two slots swap.
            // OptionDescription must be non-null because Trim is called on it.
            if (unilab.Hazardous || unilab.OptionReverse)
            {
                element.OptionDescription0 = "-9999";
                element.OptionDescription1 = wlUniLabResponse.OptionDescription.Trim();
            }
            else
            {
                element.OptionDescription0 = wlUniLabResponse.OptionDescription.Trim();
                element.OptionDescription1 = "-9999";
            }

            _tntLabel.Box5 = element;
        }

        private void SetBox4Value(WLUnilabResponse wlUniLabResponse)
        {
            TNTLabelBox4 element = new TNTLabelBox4();

            // Same two-slot pattern as box 5, driven only by ValueCodeReverse; the value code is
            // copied without trimming.
            if (unilab.ValueCodeReverse)
            {
                element.ValueCode0 = "-9999";
                element.ValueCode1 = wlUniLabResponse.ValueCode;
            }
            else
            {
                element.ValueCode0 = wlUniLabResponse.ValueCode;
                element.ValueCode1 = "-9999";
            }
            element.TNTReference = wlUniLabResponse.TNTReference;
            _tntLabel.Box4 = element;
        }

        private void SetBoxRecipientValue(WLUnilabResponse wlUniLabResponse)
        {
            TNTLabelBoxRecipient element = new TNTLabelBoxRecipient();
            // Name, street and country come from the request, while zip and city take the
            // destination values returned by Unilab.
            element.Name = _shipmentRequest.Company;
            element.Address1 = _shipmentRequest.Address1;
            element.Zip = wlUniLabResponse.DestinationPostCode;
            element.City = wlUniLabResponse.DestinationTown;
            element.Country = _shipmentRequest.Country.name;
            _tntLabel.BoxRecipient = element;
        }

        private void SetBoxSenderValue()
        {
            TNTLabelBoxSender element = new TNTLabelBoxSender();
            // The sender account is the account number of the selected carrier sub-item; the other
            // sender fields come from the return address info.
            element.Account = _shipmentRequest.ShipVia.SelectedSubItem.Accountnumber;
            element.Name = _shipmentRequest.ReturnInfo.RICompanyName;
            element.Address1 = _shipmentRequest.ReturnInfo.RIAddress1;
            element.City = _shipmentRequest.ReturnInfo.RICity;
            element.Zip = _shipmentRequest.ReturnInfo.RIZip;
            element.Country = _shipmentRequest.ReturnInfo.RICountry;
            _tntLabel.BoxSender = element;
        }

        private void SetBox3Value(WLUnilabResponse wlUniLabResponse)
        {
            TNTLabelBox3 element = new TNTLabelBox3();
            // Copies the six version fields from the response unchanged.
            element.VersionDate = wlUniLabResponse.VersionDate;
            element.VersionTime = wlUniLabResponse.VersionTime;
            element.VersionUser = wlUniLabResponse.VersionUser;
            element.VersionMasterfileDate = wlUniLabResponse.VersionMasterfileDate;
            element.VersionApplicationCode = wlUniLabResponse.VersionApplicationCode;
            element.VersionDriverCode = wlUniLabResponse.VersionDriverCode;
            _tntLabel.Box3 = element;
        }

        private void SetBox2Value(WLUnilabResponse wlUniLabResponse)
        {
            TNTLabelBox2 element = new TNTLabelBox2();
            
            element.OriginBulId = wlUniLabResponse.OriginBulId;
            
            element.PickupDate = wlUniLabResponse.PickupDate;
            
            // A null or empty reference number falls back to the invoice number, so "" with
            // invoice "INV1" yields "INV1".
            element.SenderReference = !string.IsNullOrEmpty(_shipmentRequest.ReferenceNumber)
                ? _shipmentRequest.ReferenceNumber
                : _shipmentRequest.InvoiceNumber;

            _tntLabel.Box2 = element;
        }

        private void SetBox1Value(WLUnilabResponse wlUniLabResponse)
        {
            TNTLabelBox1 element = new TNTLabelBox1();
            element.DivisionDescription = wlUniLabResponse.DivisionDescription;
            element.ConnoteNumber = wlUniLabResponse.ConnoteNumber;

            // Counts below 10 get a leading zero: 7 becomes "07", while 12 stays "12".
            element.NumberOfPieces = _shipmentRequest.ExpectedPackageCount < 10 ? "0" + _shipmentRequest.ExpectedPackageCount : _shipmentRequest.ExpectedPackageCount.ToString(System.Globalization.CultureInfo.InvariantCulture);
            // Uses the PackageOrder of the last package in the list, padded the same way (3 gives
            // "03"); the list must hold at least one package.
            element.PieceNumber = _shipmentRequest.Package[_shipmentRequest.Package.Count - 1].PackageOrder < 10
                ? "0" + _shipmentRequest.Package[_shipmentRequest.Package.Count - 1].PackageOrder
                : _shipmentRequest.Package[_shipmentRequest.Package.Count - 1].PackageOrder.ToString(System.Globalization.CultureInfo.InvariantCulture);
            _tntLabel.Box1 = element;
        }         
    }
}
