/*
 * Copies the label-routing values of a Unilab result, read through a dynamic object, onto a
 * WLUnilabResponse. Member access and the string.IsNullOrEmpty calls on the dynamic source are
 * bound at runtime, so a missing member or a value of an unexpected type shows up only when the
 * code runs. Most string fields pass through a null-or-empty guard that turns absent values into
 * string.Empty. The pickup date, the division description and the three via depots follow their
 * own rules, and the method writes only to the response object passed in.
 */
using System.Xml.Serialization;
using WLException;
using WLXmlWrapper;

namespace WLTNTNLModel
{
    /// <summary>
    /// Unilab数据报文
    /// 1.TNT物流Unilab数据报文;
    /// 2.UPS物流Unilab数据报文;
    /// </summary>
    public partial class WLTNTNLUnilabData: WLUnilabStandardResponse
    {

        /// <summary>
        /// 处理Unilab响应字段信息，不做验证，以防偶尔的数据问题导致Unilab记录的丢失;
        /// </summary>
        private void MapUnilabResponseField(dynamic unilab, WLUnilabResponse wlUniLabResponse)
        {
            //Info Header
            wlUniLabResponse.VersionMasterfileDate = !string.IsNullOrEmpty(unilab.VersionMasterfileDate) ? unilab.VersionMasterfileDate : string.Empty;
            // Same guard as the line above: a null or "" VersionUser is stored as "", while a
            // value such as "ABC" is copied unchanged, so this response field is not left null by
            // this line.
            wlUniLabResponse.VersionUser = !string.IsNullOrEmpty(unilab.VersionUser) ? unilab.VersionUser : string.Empty;
            wlUniLabResponse.VersionTime = !string.IsNullOrEmpty(unilab.VersionTime) ? unilab.VersionTime : string.Empty;
            wlUniLabResponse.VersionDate = !string.IsNullOrEmpty(unilab.VersionDate) ? unilab.VersionDate : string.Empty;
            // PickupDate has no guard, and its ToShortDateString call is dispatched at runtime.
            // For a DateTime the text follows the current culture's short date pattern, so the
            // same date can be written differently under different culture settings.
            wlUniLabResponse.PickupDate = unilab.PickupDate.ToShortDateString();
            // Copied without the guard, so a null DivisionDescription stays null in the response
            // instead of becoming an empty string.
            wlUniLabResponse.DivisionDescription = unilab.DivisionDescription;
            wlUniLabResponse.ConnoteNumber = !string.IsNullOrEmpty(unilab.ConnoteNumber) ? unilab.ConnoteNumber : string.Empty;

            //Top Section
            wlUniLabResponse.OriginBulId = !string.IsNullOrEmpty(unilab.OriginBulId) ? unilab.OriginBulId : string.Empty;
            wlUniLabResponse.VersionApplicationCode = !string.IsNullOrEmpty(unilab.VersionApplicationCode) ? unilab.VersionApplicationCode : string.Empty;
            wlUniLabResponse.VersionDriverCode = !string.IsNullOrEmpty(unilab.VersionDriverCode) ? unilab.VersionDriverCode : string.Empty;
            wlUniLabResponse.DestinationPostCode = !string.IsNullOrEmpty(unilab.DestinationPostCode) ? unilab.DestinationPostCode : string.Empty;
            wlUniLabResponse.DestinationTown = !string.IsNullOrEmpty(unilab.DestinationTown) ? unilab.DestinationTown : string.Empty;
            wlUniLabResponse.ValueCode = !string.IsNullOrEmpty(unilab.ValueCode) ? unilab.ValueCode : string.Empty;
            wlUniLabResponse.TNTReference = !string.IsNullOrEmpty(unilab.TNTReference) ? unilab.TNTReference : string.Empty;
            wlUniLabResponse.ProductDescription = !string.IsNullOrEmpty(unilab.ProductDescription) ? unilab.ProductDescription : string.Empty;
            wlUniLabResponse.OptionDescription = !string.IsNullOrEmpty(unilab.OptionDescription) ? unilab.OptionDescription : string.Empty;
            wlUniLabResponse.DeliveryZone = !string.IsNullOrEmpty(unilab.DeliveryZone) ? unilab.DeliveryZone : string.Empty;
            wlUniLabResponse.DepotActionDayMonth = !string.IsNullOrEmpty(unilab.DepotActionDayMonth) ? unilab.DepotActionDayMonth : string.Empty;
            wlUniLabResponse.DepotActionDayWeek = !string.IsNullOrEmpty(unilab.DepotActionDayWeek) ? unilab.DepotActionDayWeek : string.Empty;
            wlUniLabResponse.RoutingText = !string.IsNullOrEmpty(unilab.RoutingText) ? unilab.RoutingText : string.Empty;
            wlUniLabResponse.SlowFast = !string.IsNullOrEmpty(unilab.SlowFast) ? unilab.SlowFast : string.Empty;
            wlUniLabResponse.LocalHubFromCountry = !string.IsNullOrEmpty(unilab.LocalHubFromCountry) ? unilab.LocalHubFromCountry : string.Empty;
            wlUniLabResponse.LocalHubFromDepot = !string.IsNullOrEmpty(unilab.LocalHubFromDepot) ? unilab.LocalHubFromDepot : string.Empty;

            // Via depots are read from positions 1 to 3 of ViaDepot, and position 0 is not read
            // here. A null or empty entry skips the assignment, so ViaDepot1 keeps whatever value
            // the response already held rather than being cleared.
            if (!string.IsNullOrEmpty(unilab.ViaDepot[1]))
            {
                wlUniLabResponse.ViaDepot1 = unilab.ViaDepot[1];
            }
            // Same rule for the second via depot: when ViaDepot[2] is empty, ViaDepot2 keeps its
            // prior value.
            if (!string.IsNullOrEmpty(unilab.ViaDepot[2]))
            {
                wlUniLabResponse.ViaDepot2 = unilab.ViaDepot[2];
            }
            if (!string.IsNullOrEmpty(unilab.ViaDepot[3]))
            {
                wlUniLabResponse.ViaDepot3 = unilab.ViaDepot[3];
            }

            // Guarded copies resume here, and their order carries no dependency because each line
            // reads and writes a single independent member.
            wlUniLabResponse.GatewayCode = !string.IsNullOrEmpty(unilab.GatewayCode) ? unilab.GatewayCode : string.Empty;
            wlUniLabResponse.SortCellLocation = !string.IsNullOrEmpty(unilab.SortCellLocation) ? unilab.SortCellLocation : string.Empty;
            wlUniLabResponse.SortBulId = !string.IsNullOrEmpty(unilab.SortBulId) ? unilab.SortBulId : string.Empty;
            wlUniLabResponse.SortCell = !string.IsNullOrEmpty(unilab.SortCell) ? unilab.SortCell : string.Empty;
            wlUniLabResponse.DestinationBulId = !string.IsNullOrEmpty(unilab.DestinationBulId) ? unilab.DestinationBulId : string.Empty;
            wlUniLabResponse.LocalHubToDepotDescription = !string.IsNullOrEmpty(unilab.LocalHubToDepotDescription) ? unilab.LocalHubToDepotDescription : string.Empty;
            wlUniLabResponse.ClusterCode = !string.IsNullOrEmpty(unilab.ClusterCode) ? unilab.ClusterCode : string.Empty;
            wlUniLabResponse.LocalHubToDepot = !string.IsNullOrEmpty(unilab.LocalHubToDepot) ? unilab.LocalHubToDepot : string.Empty;
            wlUniLabResponse.DestinationCountryName = !string.IsNullOrEmpty(unilab.DestinationCountryName) ? unilab.DestinationCountryName : string.Empty;
            wlUniLabResponse.DestinationCountryId = !string.IsNullOrEmpty(unilab.DestinationCountryId) ? unilab.DestinationCountryId : string.Empty;
            // BarcodeValue is copied as plain text with the same empty-string fallback, and no
            // check is made on its format or length.
            wlUniLabResponse.BarcodeValue = !string.IsNullOrEmpty(unilab.BarcodeValue) ? unilab.BarcodeValue : string.Empty;
            wlUniLabResponse.SortSplitCode = !string.IsNullOrEmpty(unilab.SortSplitCode) ? unilab.SortSplitCode : string.Empty;

        }


    }

}
