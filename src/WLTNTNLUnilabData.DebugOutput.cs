/*
 * Dumps the current label's data to a debug text file as one "Name:Value" line per field, each
 * ended by "\r\n". Values come from the label's numbered boxes and from the unilab object, and the
 * lines are written in the order of the statements below. A missing box or unilab object never
 * stops the dump; its fields are written with an empty value instead. The finished text is passed
 * in one call to the shared file utility under the name "UnilabO.IN".
 */
using WLInterfaces;
using WLCrossCutting;
using WLXmlWrapper;
using System.Xml.XPath;

namespace WLTNTNLModel
{
    public partial class WLTNTNLUnilabData
    {
       /// <summary>
       /// Builds the whole text in memory and writes it only after every field has been appended.
       /// Only the boxes and unilab are null-checked. _tntLabel itself must be set before this
       /// runs, or the first property access throws.
       /// </summary>
       private void WriteUnilabOutputFile()
        {
            // Starts from an empty string and grows it by concatenation, one formatted line per
            // field.
            string tempUnilabString = string.Empty;
            // Every line follows the same pattern: if the box is null, the value is an empty
            // string. So with Box1 null this line reads "Division Desc:\r\n". This key contains a
            // space, unlike the others, so anything matching keys must use it exactly as written.
            tempUnilabString += string.Format("{0}:{1}\r\n", "Division Desc", _tntLabel.Box1 != null ? _tntLabel.Box1.DivisionDescription : string.Empty);
            tempUnilabString += string.Format("{0}:{1}\r\n", "ConnoteNumber", _tntLabel.Box1 != null ? _tntLabel.Box1.ConnoteNumber : string.Empty);
            tempUnilabString += string.Format("{0}:{1}\r\n", "OriginBulId", _tntLabel.Box2 != null ? _tntLabel.Box2.OriginBulId : string.Empty);
            tempUnilabString += string.Format("{0}:{1}\r\n", "PickupDate", _tntLabel.Box2 != null ? _tntLabel.Box2.PickupDate : string.Empty);
            // The Box3 fields are grouped together, and each one checks Box3 separately, so they
            // all turn empty together when Box3 is missing.
            tempUnilabString += string.Format("{0}:{1}\r\n", "VersionDate", _tntLabel.Box3 != null ? _tntLabel.Box3.VersionDate : string.Empty);
            tempUnilabString += string.Format("{0}:{1}\r\n", "VersionTime", _tntLabel.Box3 != null ? _tntLabel.Box3.VersionTime : string.Empty);
            tempUnilabString += string.Format("{0}:{1}\r\n", "VersionUser", _tntLabel.Box3 != null ? _tntLabel.Box3.VersionUser : string.Empty);
            tempUnilabString += string.Format("{0}:{1}\r\n", "VersionMasterfileDate", _tntLabel.Box3 != null ? _tntLabel.Box3.VersionMasterfileDate :string.Empty);
            tempUnilabString += string.Format("{0}:{1}\r\n", "VersionApplicationCode", _tntLabel.Box3 != null ? _tntLabel.Box3.VersionApplicationCode : string.Empty);
            tempUnilabString += string.Format("{0}:{1}\r\n", "VersionDriverCode", _tntLabel.Box3 != null ? _tntLabel.Box3.VersionDriverCode : string.Empty);
            // The recipient's Zip and City are written under the Destination names.
            tempUnilabString += string.Format("{0}:{1}\r\n", "DestinationPostCode",_tntLabel.BoxRecipient != null ? _tntLabel.BoxRecipient.Zip : string.Empty);
            // This is the first of two DestinationTown keys. The second one, written later from
            // Box6, has the same key name, so the file can hold two different values for it.
            tempUnilabString += string.Format("{0}:{1}\r\n", "DestinationTown", _tntLabel.BoxRecipient != null ? _tntLabel.BoxRecipient.City : string.Empty);
            // Boolean flags are written as "1" or "0", never as an empty value. With unilab null,
            // the line is "ValueCodeReverse:0".
            tempUnilabString += string.Format("{0}:{1}\r\n", "ValueCodeReverse", (unilab != null && unilab.ValueCodeReverse) ? "1" : "0");
            // String fields from unilab fall back to an empty string only when unilab itself is
            // null.
            tempUnilabString += string.Format("{0}:{1}\r\n", "ValueCode", (unilab != null ? unilab.ValueCode : string.Empty));
            tempUnilabString += string.Format("{0}:{1}\r\n", "TNTReference", _tntLabel.Box4 != null ? _tntLabel.Box4.TNTReference : string.Empty);
            tempUnilabString += string.Format("{0}:{1}\r\n", "ProductDescription", _tntLabel.Box5 != null ? _tntLabel.Box5.ProductDescription : string.Empty);
            tempUnilabString += string.Format("{0}:{1}\r\n", "OptionDescription0", _tntLabel.Box5 != null ? _tntLabel.Box5.OptionDescription0 : string.Empty);
            tempUnilabString += string.Format("{0}:{1}\r\n", "OptionDescription1", _tntLabel.Box5 != null ? _tntLabel.Box5.OptionDescription1 : string.Empty);
            // This second DestinationTown key takes its value from Box6, not from the recipient.
            tempUnilabString += string.Format("{0}:{1}\r\n", "DestinationTown", _tntLabel.Box6 != null ? _tntLabel.Box6.DestinationTown : string.Empty);
            tempUnilabString += string.Format("{0}:{1}\r\n", "DeliveryZone", _tntLabel.Box6 != null ? _tntLabel.Box6.DeliveryZone : string.Empty);
            tempUnilabString += string.Format("{0}:{1}\r\n", "DepotActionDayMonth", _tntLabel.Box6 != null ? _tntLabel.Box6.DepotActionDayMonth : string.Empty);
            tempUnilabString += string.Format("{0}:{1}\r\n", "DepotActionDayWeek", _tntLabel.Box6 != null ? _tntLabel.Box6.DepotActionDayWeek : string.Empty);
            tempUnilabString += string.Format("{0}:{1}\r\n", "RoutingTextReverse", (unilab != null && unilab.RoutingTextReverse) ? "1" : "0");
            tempUnilabString += string.Format("{0}:{1}\r\n", "RoutingText", (unilab != null ? unilab.RoutingText : string.Empty));
            // This writes the RoutingText line a second time with the same value, so the output
            // holds two identical RoutingText lines.
            tempUnilabString += string.Format("{0}:{1}\r\n", "RoutingText", (unilab != null ? unilab.RoutingText : string.Empty));
            tempUnilabString += string.Format("{0}:{1}\r\n", "SlowFast", _tntLabel.Box7 != null ? _tntLabel.Box7.SlowFast : string.Empty);
            tempUnilabString += string.Format("{0}:{1}\r\n", "SortSplitCode", _tntLabel.Box7 != null ? _tntLabel.Box7.SortSplitCode : string.Empty);
            tempUnilabString += string.Format("{0}:{1}\r\n", "LocalHubFromCountry", _tntLabel.Box8 != null ? _tntLabel.Box8.LocalHubFromCountry : string.Empty);
            tempUnilabString += string.Format("{0}:{1}\r\n", "LocalHubFromDepot", _tntLabel.Box8 != null ? _tntLabel.Box8.LocalHubFromDepot : string.Empty);
            tempUnilabString += string.Format("{0}:{1}\r\n", "ViaDepot1", _tntLabel.Box8 != null ? _tntLabel.Box8.ViaDepot1 : string.Empty);
            tempUnilabString += string.Format("{0}:{1}\r\n", "ViaDepot2", _tntLabel.Box8 != null ? _tntLabel.Box8.ViaDepot2 : string.Empty);
            tempUnilabString += string.Format("{0}:{1}\r\n", "ViaDepot3", _tntLabel.Box8 != null ? _tntLabel.Box8.ViaDepot3 : string.Empty);
            // GatewayCode comes from unilab, although it sits among the Box8 routing fields.
            tempUnilabString += string.Format("{0}:{1}\r\n", "GatewayCode", (unilab != null ? unilab.GatewayCode : string.Empty));
            tempUnilabString += string.Format("{0}:{1}\r\n", "SortCellLocation", _tntLabel.Box8 != null ? _tntLabel.Box8.SortCellLocation :string.Empty);
            tempUnilabString += string.Format("{0}:{1}\r\n", "SortBulId", _tntLabel.Box8 != null ? _tntLabel.Box8.SortBulId : string.Empty);
            tempUnilabString += string.Format("{0}:{1}\r\n", "SortCell", _tntLabel.Box8 != null ? _tntLabel.Box8.SortCell : string.Empty);
            tempUnilabString += string.Format("{0}:{1}\r\n", "DestinationBulId", _tntLabel.BoxA != null ? _tntLabel.BoxA.DestinationBulId : string.Empty);
            tempUnilabString += string.Format("{0}:{1}\r\n", "LocalHubToDepotDescription", _tntLabel.BoxA != null ? _tntLabel.BoxA.LocalHubToDepotDescription : string.Empty);
            tempUnilabString += string.Format("{0}:{1}\r\n", "ClusterCode", _tntLabel.BoxA != null ? _tntLabel.BoxA.ClusterCode: string.Empty);
            tempUnilabString += string.Format("{0}:{1}\r\n", "LocalHubToDepot", _tntLabel.BoxA != null ? _tntLabel.BoxA.LocalHubToDepot : string.Empty);
            tempUnilabString += string.Format("{0}:{1}\r\n", "DestinationCountryName", _tntLabel.BoxA != null ? _tntLabel.BoxA.DestinationCountryName :string.Empty);
            tempUnilabString += string.Format("{0}:{1}\r\n", "DestinationCountryId", _tntLabel.BoxA !=null ? _tntLabel.BoxA.DestinationCountryId : string.Empty);
            // BarcodeValue is the last line of the dump.
            tempUnilabString += string.Format("{0}:{1}\r\n", "BarcodeValue", _tntLabel.BoxB != null ? _tntLabel.BoxB.BarcodeValue : string.Empty);
            // Hands the finished text to the cross-cutting utility. The file name is fixed, so
            // each call targets the same "UnilabO.IN" file.
            WLCrossCutting.Utilities.WriteToFile(tempUnilabString, "UnilabO.IN");
        }
    
    }
}
