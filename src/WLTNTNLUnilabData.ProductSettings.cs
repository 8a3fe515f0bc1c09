/*
 * Copies product settings from _genericData and the shipment request onto the shared unilab
 * record: option codes with a hazard marker, a connote number with a fallback, and a product and
 * division taken from the service string. SetProductAndDivision also writes Domestic back onto
 * _genericData.
 */
using System;
using System.Linq;

using WLXmlWrapper;
using WLCarrierCodes;

namespace WLTNTNLModel
{
    public partial class WLTNTNLUnilabData
    {
        private void SetProductOption()
        {
            // Next free slot in ProductOption; each set flag fills it in order, so DryIceFlag plus
            // HazardouseLQFlag give "DI" then "LQ".
            int count = 0;

            if (_genericData.DryIceFlag)
            {
                unilab.ProductOption[count] = "DI";
                // Any of the four hazard-type flags sets the same HazardCode value.
                unilab.HazardCode = "HAZARD";
                count++;
            }

            if (_genericData.HazardouseMFlag)
            {
                unilab.ProductOption[count] = "HZ";
                unilab.HazardCode = "HAZARD";
                count++;
            }

            if (_genericData.HazardouseLQFlag)
            {
                unilab.ProductOption[count] = "LQ";
                unilab.HazardCode = "HAZARD";
                count++;
            }

            if (_genericData.HazardouseEQFlag)
            {
                unilab.ProductOption[count] = "EQ";
                unilab.HazardCode = "HAZARD";
                count++;
            }

            if(_genericData.PriorityFlag)
            {
                unilab.ProductOption[count] = "PR";
            }
        }

        private void SetConnoteNumber()
        {
            // A null or empty TrackingNumber falls back to a fixed number.
            unilab.ConnoteNumber = string.IsNullOrEmpty(_genericData.TrackingNumber) ? "123456782" : _genericData.TrackingNumber;
        }

        private void SetProductAndDivision(WLXmlWrapper.WLShipmentRequest shipmentRequest)
        {
            // The first "G" splits the service, so "XG15" gives Product "15" and Division "G".
            if (shipmentRequest.ShipVia.SelectedSubItem.Service.Contains("G"))
            {
                unilab.Product = shipmentRequest.ShipVia.SelectedSubItem.Service.Substring(shipmentRequest.ShipVia.SelectedSubItem.Service.IndexOf("G", StringComparison.Ordinal) + 1);
                unilab.Division = "G";
            }
            else
            {
                // Without a "G", the whole service string is the product, and the shipment is
                // marked domestic.
                unilab.Division = _genericData.DivisionCode;
                _genericData.Domestic = true;
                unilab.Product = shipmentRequest.ShipVia.SelectedSubItem.Service;
            }
            
        }
    }
}
