/*
 * Sends a manifest file through the base class's TransmitManifestFile, filling in server, user
 * name, decrypted password and folder from the TNTNL carrier record that matches a carrier account
 * id. The constructor resolves data access and a logger from the HTTP context. It then reads the
 * current transmit request's manifest, if there is one, for the file name and credentials.
 * TransmitFile sets the file path from its argument and reloads credentials for the given account
 * only when the source is the WL database. TNLUtility adds extension helpers for enum descriptions
 * and lenient int conversion.
 */
using System;
using System.Linq;
using WLContext;
using WLCrossCutting;
using WLEntityModel;
using WLException;
using WLInterfaces;

namespace WLTNTNLModel
{
    public class WLTNTNLTransmitManifestFile : WLBaseTransmitManifestFile
    {
        private readonly IWLDataAccess dataAccess;
        private readonly IWLLogger logger;

        public WLTNTNLTransmitManifestFile() : base()
        {
            dataAccess = WLHttpContext.GetOrResolveItem<IWLDataAccess>(true);
            logger = WLHttpContext.GetOrResolveItem<IWLLogger>(true);
            // SetParameters uses dataAccess, so it has to run after the two resolves above.
            SetParameters();
        }

        private void SetParameters()
        {
            if (_transmitRequest.Manifest != null)
            {
                var carrierId = WLConvert.ToInt(_transmitRequest.Manifest.CarrierId);
                var tNTNLCarrierData = dataAccess.ComplexQuery<TNTNLCarrier>(c => c.CarrierAccountId == carrierId).FirstOrDefault();
                // The file name is taken even when no carrier record matches; in that case the
                // connection fields are not set here.
                ManifestFilePath = _transmitRequest.Manifest.FileName;
                if (tNTNLCarrierData != null)
                {
                    Server = tNTNLCarrierData.EDIFTP;
                    UserName = tNTNLCarrierData.EDIUser;
                    Password = Utilities.DecryptString(tNTNLCarrierData.EDIPassword);
                    Folder = tNTNLCarrierData.EDIFolder;
                }
            }
        }
        internal void TransmitFile(int source, int carrierAccountId, string ratingXml, string fileName, int manifestId)
        {
            // The argument replaces any file name set by the constructor, and a null, empty or
            // whitespace-only name throws before any database lookup.
            ManifestFilePath = fileName;

            if (string.IsNullOrWhiteSpace(ManifestFilePath))
            {
                throw new WLErrorException(TNLErrorCodes.ERR_FILENAME_MISSING.GetDescriptionAttribute(), true);
            }
            // For any other source, the connection values set by SetParameters are used as they
            // are.
            if (source == (int)WLTNL_WLSource.WLDatabase)
            {
                GetDataFromWLDatabase(carrierAccountId);
            }
            this.TransmitManifestFile();
        }

        private void GetDataFromWLDatabase(int carrierAccountId)
        {
            // If no record matches, nothing is set or checked, and transmission goes ahead with
            // the existing values.
            var tNTNLCarrierData = dataAccess.ComplexQuery<TNTNLCarrier>(c => c.CarrierAccountId == carrierAccountId).FirstOrDefault();
            if (tNTNLCarrierData != null)
            {
                Server = tNTNLCarrierData.EDIFTP;
                UserName = tNTNLCarrierData.EDIUser;
                Password = Utilities.DecryptString(tNTNLCarrierData.EDIPassword);
                Folder = tNTNLCarrierData.EDIFolder;
                // An empty or whitespace-only server or user name stops the transmit; the password
                // and folder are not checked.
                if (string.IsNullOrEmpty(Server) || string.IsNullOrWhiteSpace(Server))
                {
                    throw new WLErrorException(TNLErrorCodes.ERR_FTP_SITE_MISSING.GetDescriptionAttribute(), true);
                }
                if (string.IsNullOrEmpty(UserName) || string.IsNullOrWhiteSpace(UserName))
                {
                    throw new WLErrorException(TNLErrorCodes.ERR_FTP_LOGIN_MISSING.GetDescriptionAttribute(), true);
                }
            }
        }
    }
    internal static class TNLUtility
    {
        /// <summary>
        /// Looks up the field named by the value's ToString and returns its first
        /// DescriptionAttribute text, or else the name itself. For example, a member with no
        /// attribute gives its own name.
        /// </summary>
        internal static string GetDescriptionAttribute<T>(this T source)
        {

            var attribute = System.Attribute.GetCustomAttributes(source.GetType().GetField(source.ToString())).OfType<System.ComponentModel.DescriptionAttribute>().ToArray();
            return attribute.Length > 0 ? attribute[0].Description : source.ToString();
        }

        /// <summary>
        /// The value as an int: text is parsed, anything else converted; what does not convert
        /// gives 0.
        /// </summary>
        internal static int ToInt(this object value)
        {
            // A string that fails to parse leaves result at 0, so "12a" gives 0. A non-string
            // value goes to Convert.ToInt32, which rounds to the nearest even number, so 2.5 gives
            // 2 and 3.7 gives 4.
            int result;
            if (value is string)
            {
                int.TryParse((string)value, out result);
                return result;
            }
            try
            {
                return System.Convert.ToInt32(value, System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (System.Exception)
            {
                return 0;
            }
        }
    }
}
