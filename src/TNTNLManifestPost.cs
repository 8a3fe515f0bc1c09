/*
 * Sends a prepared manifest file to the carrier during the manifest-post flow and records the
 * outcome on the shared manifest request. The constructor takes the request from the HTTP context,
 * and Execute then runs the transmission against it. A failure while sending is logged and stored
 * as status "-1" instead of being thrown. The file path is copied into ExportData whichever way
 * the send ends.
 */
using System;
using System.Linq;
using WLEntityModel;
using WLEnumerators;
using WLInterfaces;
using WLWebRequestXml;
using WLXmlWrapper;
using WLContext;
using WLException;

namespace WLTNTNLModel
{
    public class TNTNLManifestPost : IWLManifestPostFlow
    {
        /// <summary>
        /// Request object resolved once at construction; TransStatus and ExportData are written
        /// back to it.
        /// </summary>
        private readonly WLManifestRequest manifestRequest;

        public TNTNLManifestPost()
        {
            manifestRequest = WLHttpContext.GetOrResolveItem<WLManifestRequest>();
        }

        public void Dispose()
        {

        }

        public void Execute()
        {
            TransmitEdiFile();
        }



        #region TNT

        /// <summary>
        /// To transmit Edi file
        /// </summary>
        private void TransmitEdiFile()
        {
            int carrierAccountId;

            // A non-numeric CarrierId leaves carrierAccountId at 0, and that 0 is then used for
            // both the carrier lookup and the transmission.
            int.TryParse(manifestRequest.CarrierId, out carrierAccountId);

            var carrierRecord = GetTNTNLCarrierRecord(carrierAccountId);

            string manifestFile = manifestRequest.ManifestFilePath;

            try
            {
                // A Transmit item carrying the manifest id is added to the context before the
                // transmitter runs.
                WLHttpContext.AddItem(new Transmit() { Manifest = new TransmitManifest() { Id = manifestRequest.id } });

                var transmitter = new WLTNTNLTransmitManifestFile();

                transmitter.TransmitFile((int)WLTNL_WLSource.WLDatabase, carrierAccountId, null, manifestFile, manifestRequest.id.ToInt());

                // "0" is set only when TransmitFile returns without throwing.
                manifestRequest.TransStatus = "0";
            }
            catch (Exception ex)
            {
                manifestRequest.TransStatus = "-1";

                WLHttpContext.GetOrResolveItem<IWLLogger>()
                                    .Error("EDI transmission to the carrier failed.", ex, WLLogSource.CarrierTransmit);
            }
            
            manifestRequest.ExportData = manifestFile;
        }

        /// <summary>
        /// Validating Info before transmit
        /// </summary>
        /// <param name="manifestFile"></param>
        /// <param name="ftpSite"></param>
        /// <param name="ftpLogin"></param>
        private void ValidateTransmitActivity(string manifestFile, string ftpSite, string ftpLogin)
        {
            // Checks run in order, so only the first missing value is reported; whitespace-only
            // strings pass.
            if (string.IsNullOrEmpty(manifestFile))
            {
                throw new WLErrorException("Export file name is missing.");
            }

            if (string.IsNullOrEmpty(ftpSite))
            {
                throw new WLErrorException("FTP Site URL is missing.");
            }

            if (string.IsNullOrEmpty(ftpLogin))
            {
                throw new WLErrorException("Login to connect to FTP is missing.");
            }
        }

        /// <summary>
        /// Returns the first carrier row whose CarrierAccountId matches, or null when none does.
        /// </summary>
        private TNTNLCarrier GetTNTNLCarrierRecord(int carrierId)
        {
            return WLHttpContext.GetOrResolveItem<IWLDataAccess>()
                                .ComplexQuery<TNTNLCarrier>(c => c.CarrierAccountId == carrierId)
                                .FirstOrDefault();
        }

        #endregion
    }
}
