// Stand-in for the host's manifest report renderer (ICrystalReportHandler). Not the host's report
// engine: it renders a short text report of the manifest's shipments from the data access rows.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WLApiDataContract;
using WLContext;
using WLEntityModel;
using WLEnumerators;

namespace WLInterfaces
{
    public class CrystalReportHandler : ICrystalReportHandler
    {
        public int ManifestID { get; set; }
        public bool NeedCrystalReportToBase64Conversion { get; set; }
        public WLRatingEngine RatingEngineName { get; set; }

        public List<ManifestReport> Execute()
        {
            var shipments = WLHttpContext.GetOrResolveItem<IWLDataAccess>().GetLinqSource<VwTNTEdiShipDetail>()
                .Where(s => s.ManifestID == ManifestID).OrderBy(s => s.TrackingNumber).ToList();
            var report = new StringBuilder().AppendFormat("Manifest {0} ({1}): {2} shipment(s)\n", ManifestID, RatingEngineName, shipments.Count);
            foreach (var shipment in shipments)
            {
                report.AppendFormat("{0} {1} piece(s) {2}, {3} {4}\n", shipment.TrackingNumber, shipment.Packagecount, shipment.ReceiverName, shipment.ReceiverCity, shipment.ReceiverCountry);
            }
            string data = report.ToString();
            if (NeedCrystalReportToBase64Conversion)
            {
                data = Convert.ToBase64String(Encoding.UTF8.GetBytes(data));
            }
            return new List<ManifestReport> { new ManifestReport { Name = "Manifest", Data = data } };
        }
    }
}
