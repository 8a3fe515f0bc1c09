// Stand-in for the host's WLCrossCutting library: utilities, conversions, the logger and the
// base class that transmits a manifest file by FTP. Own code, written from what the module calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using WLContext;
using WLEnumerators;
using WLInterfaces;
using WLWebRequestXml;
using WLXmlWrapper;

namespace WLCrossCutting
{
    public delegate void WLDataEventHandler(ref IWLXmlSerializable first, ref IWLXmlSerializable second);

    public static class Utilities
    {
        /// <summary>Handlers the host registers for its server events.</summary>
        public static readonly Dictionary<WLServerEvents, WLDataEventHandler> DataEventHandlers = new Dictionary<WLServerEvents, WLDataEventHandler>();

        /// <summary>Writes the text into the debug folder that the system parameters name.</summary>
        public static void WriteToFile(this string content, string fileName)
        {
            string folder = WLHttpContext.GetOrResolveItem<IWLSystemParameters>().GetSystemParameter(WLSystemParameterEnum.DebugFolderPath);
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, fileName), content);
        }

        public static string Base64Encode(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
        }

        /// <summary>Stored passwords are kept base64 encoded by this stand-in.</summary>
        public static string DecryptString(string text)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(text ?? string.Empty));
        }

        /// <summary>Copies the values of the source's properties to the target's same-named ones.</summary>
        public static void MapValues<TSource, TTarget>(TSource source, ref TTarget target)
        {
            foreach (var property in typeof(TSource).GetProperties())
            {
                var targetProperty = typeof(TTarget).GetProperty(property.Name);
                if (targetProperty != null && targetProperty.CanWrite && targetProperty.PropertyType.IsAssignableFrom(property.PropertyType))
                {
                    targetProperty.SetValue(target, property.GetValue(source));
                }
            }
        }

        public static void SendDataEvent(WLServerEvents serverEvent, ref IWLXmlSerializable first, ref IWLXmlSerializable second)
        {
            WLDataEventHandler handler;
            if (DataEventHandlers.TryGetValue(serverEvent, out handler))
            {
                handler(ref first, ref second);
            }
        }

        public static string GetDescriptionAttribute(Enum value)
        {
            var attribute = value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false).OfType<DescriptionAttribute>().FirstOrDefault();
            return attribute != null ? attribute.Description : value.ToString();
        }

        public static string FromDoubleToFormattedString(this double value, string format)
        {
            return value.ToString(format, CultureInfo.InvariantCulture);
        }
    }

    public static class WLConvert
    {
        public static int ToInt(string value)
        {
            int result;
            int.TryParse(value, out result);
            return result;
        }
    }

    /// <summary>The host's logger: writes to standard error.</summary>
    public class WLLogger : IWLLogger
    {
        public void Error(string message, Exception exception, WLLogSource source)
        {
            Console.Error.WriteLine("{0} [{1}]: {2}", message, source, exception.Message);
        }
    }

    /// <summary>Sends ManifestFilePath to Server and Folder by FTP with UserName and Password.</summary>
    public abstract class WLBaseTransmitManifestFile
    {
        protected Transmit _transmitRequest;

        protected WLBaseTransmitManifestFile()
        {
            _transmitRequest = WLHttpContext.GetOrResolveItem<Transmit>();
        }

        public string Server { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string Folder { get; set; }
        public string ManifestFilePath { get; set; }

        protected void TransmitManifestFile()
        {
            string folder = string.IsNullOrEmpty(Folder) ? string.Empty : Folder.Trim('/') + "/";
#pragma warning disable SYSLIB0014
            var request = (FtpWebRequest)WebRequest.Create("ftp://" + Server + "/" + folder + Path.GetFileName(ManifestFilePath));
#pragma warning restore SYSLIB0014
            request.Method = WebRequestMethods.Ftp.UploadFile;
            request.Credentials = new NetworkCredential(UserName, Password);
            byte[] data = File.ReadAllBytes(ManifestFilePath);
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(data, 0, data.Length);
            }
            using (request.GetResponse())
            {
            }
        }
    }
}
