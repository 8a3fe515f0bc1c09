// Stand-in for the host's WLApiDataContract library: the end-of-day API response. Own code,
// written from what the module fills.
using System.Collections.Generic;
using WLEnumerators;
using WLXmlWrapper;

namespace WLApiDataContract
{
    public class WLApiMessageTemplate
    {
        public string Id { get; set; }
        public string Message { get; set; }
        public WLApiResponseSeverity Severity { get; set; }
    }

    public class WLApiResponseStatus
    {
        public string HighestSeverity { get; set; }
        public List<WLApiMessageTemplate> SeverityStatus { get; set; } = new List<WLApiMessageTemplate>();
    }

    public class ManifestReport
    {
        public string Name { get; set; }
        public string Data { get; set; }
    }

    public class WLApiManifestResponse : XMLWrapperModelBase<WLApiManifestResponse>
    {
        public string CarrierCode { get; set; }
        public string ManifestDate { get; set; }
        public string LabelPrintType { get; set; }
        public List<ManifestReport> ManifestReports { get; set; }
        public WLApiResponseStatus ApiResponseStatus { get; set; } = new WLApiResponseStatus();
    }
}
