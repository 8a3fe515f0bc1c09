/*
 * Fills the API manifest response after end of day. Fields are copied from the manifest request,
 * the Crystal report handler supplies the manifest reports, and an error entry is added when the
 * request carries a non-zero error id. Both objects are resolved from the HTTP context on each
 * Execute, and the response is filled in place.
 */
using WLApiDataContract;
using WLContext;
using WLCrossCutting;
using WLEnumerators;
using WLInterfaces;
using WLXmlWrapper;

namespace WLTNTNLModel
{
    public class WLTNTNLPostEOD : IWLApiManifestPostFlow
    {
        private WLManifestRequest _manifestRequest;
        private WLApiManifestResponse _wlApiManifestRespose;

        #region Dispose
        public void Dispose()
        {
            //nothing to dispose at the moment.

        }
        #endregion

        #region Execute
        public void Execute()
        {
            ExecuteTask();
        }

        #region Task
        private void ExecuteTask()
        {
            _manifestRequest = WLHttpContext.GetOrResolveItem<WLManifestRequest>();
            _wlApiManifestRespose = WLHttpContext.GetOrResolveItem<WLApiManifestResponse>();

            // The status is set last, after the fields and reports are already on the response.
            SetMiscFields();
            SetReportData();
            SetResponseStatus();
        }
        private void SetResponseStatus()
        {
            // A null Error or an id of "0" counts as success and leaves the status untouched. Any
            // other id, such as "12", sets the highest severity to Error and adds one message with
            // that id and the error text.
            if (_manifestRequest.Error != null && _manifestRequest.Error.id != "0")
            {
                _wlApiManifestRespose.ApiResponseStatus.HighestSeverity = Utilities.GetDescriptionAttribute(WLApiResponseSeverity.Error);

                _wlApiManifestRespose.ApiResponseStatus.SeverityStatus.Add(new WLApiMessageTemplate() { Id = _manifestRequest.Error.id, Message = _manifestRequest.Error.Value, Severity = WLApiResponseSeverity.Error });
            }
        }

        private void SetReportData()
        {
            int eodId = 0;

            ICrystalReportHandler crystalReportHandler = WLHttpContext.GetOrResolveItem<ICrystalReportHandler>();

            // A non-numeric id leaves eodId at 0, which is then passed as the manifest id.
            int.TryParse(_manifestRequest.id, out eodId);

            crystalReportHandler.ManifestID = eodId;
            // Reports are requested in Base64 form for the API response and tied to the TNT label
            // rating engine.
            crystalReportHandler.NeedCrystalReportToBase64Conversion = true;
            crystalReportHandler.RatingEngineName = WLRatingEngine.TNT_NEW_LABEL;

            _wlApiManifestRespose.ManifestReports = crystalReportHandler.Execute();
        }

        private void SetMiscFields()
        {
            _wlApiManifestRespose.CarrierCode = _manifestRequest.CarrierCode;
            _wlApiManifestRespose.ManifestDate = _manifestRequest.ManifestDate;
            _wlApiManifestRespose.LabelPrintType = _manifestRequest.LabelPrinterType.ToString();
        }
        #endregion
        #endregion
    }
}
