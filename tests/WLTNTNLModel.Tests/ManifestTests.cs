/*
 * Tests the manifest and end-of-day transactions. Manifest runs write an EDI file and upload it to
 * a real FTP server, which the class fixture starts as a child process over a temporary folder.
 * The tests compare the file's lines and the uploaded copy. Data() rewrites the sample's FTP
 * address and the two NFF EDI engine parameters, so one data.xml covers the pipe-separated format,
 * the semicolon NFF format and a failed upload. End of day runs without FTP and checks the decoded
 * report and how an error in the request is passed on.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Xunit;

namespace WLTNTNLModel.Tests
{
    /// <summary>A real FTP server (Debian's python3-pyftpdlib) on a free port of 127.0.0.1.</summary>
    public sealed class FtpServerFixture : IDisposable
    {
        private readonly Process server;

        public FtpServerFixture()
        {
            // A GUID-named temp folder keeps each run's FTP root apart. The "in" folder is created
            // up front because the upload test reads its copy from there.
            Root = Path.Combine(Path.GetTempPath(), "tntnl-ftp-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(Root, "in"));
            Port = Samples.FreePort();
            // -w allows uploads, -d sets the served root, and -u/-P give the only login. Both
            // output streams are redirected.
            server = Process.Start(new ProcessStartInfo("/usr/bin/python3", "-m pyftpdlib -i 127.0.0.1 -p " + Port + " -w -d " + Root + " -u tnt -P tntpass")
            {
                RedirectStandardError = true,
                RedirectStandardOutput = true,
            });
            // Reading both redirected streams asynchronously stops the child process from blocking
            // once a pipe buffer fills.
            server.BeginErrorReadLine();
            server.BeginOutputReadLine();
            // If nothing answers within five seconds, the constructor throws, and every test in
            // the class fails at once instead of timing out over FTP.
            if (!Samples.WaitForPort(Port))
            {
                throw new InvalidOperationException("The FTP server (/usr/bin/python3 -m pyftpdlib) did not start.");
            }
        }

        public string Root { get; private set; }

        public int Port { get; private set; }

        public void Dispose()
        {
            // Kill stops the server, then the recursive delete removes the root together with any
            // uploaded files.
            server.Kill();
            Directory.Delete(Root, true);
        }
    }

    public class ManifestTests : IClassFixture<FtpServerFixture>
    {
        private readonly FtpServerFixture ftp;

        public ManifestTests(FtpServerFixture ftp)
        {
            this.ftp = ftp;
        }

        private XDocument Data(string useNffEdi = "0", string instruction = "1", string ediFtp = null)
        {
            XDocument data = Samples.Load("data.xml");
            // A null ediFtp becomes the fixture's host:port. An empty string is kept as is, which
            // is how the failed-send test gets an address the upload cannot use.
            data.Root.Elements("TNTNLCarrier").First().SetAttributeValue("EDIFTP", ediFtp ?? "127.0.0.1:" + ftp.Port);
            // The defaults "0" and "1" give the pipe-separated file. The NFF test passes "1" and
            // "0" and gets semicolon lines.
            data.Root.Elements("EngineParams").First(p => (string)p.Attribute("Key") == "UseNFFEDI").SetAttributeValue("KeyValue", useNffEdi);
            data.Root.Elements("EngineParams").First(p => (string)p.Attribute("Key") == "UseNFFEDIInstruction").SetAttributeValue("KeyValue", instruction);
            return data;
        }

        private static string[] Lines(XElement manifest)
        {
            // Reads the file at whatever path the response reports, so a missing file throws here.
            return File.ReadAllLines(manifest.Get("ManifestFilePath").Value);
        }

        [Fact]
        public void ManifestWritesTheEdiFileAndSendsItByFtp()
        {
            XElement manifest = Samples.Run("manifest", Samples.Load("manifest-request.xml"), Data());

            string path = manifest.Get("ManifestFilePath").Value;
            // The name is AMS123, then eight digits, an underscore and six digits, with the .cci
            // extension, under a TNTNL folder with either path separator.
            Assert.Matches(@"TNTNL[/\\]AMS123_\d{8}_\d{6}\.cci$", path);
            Assert.Equal("0", manifest.Get("TransStatus").Value);
            // On success, ExportData carries the same path as ManifestFilePath.
            Assert.Equal(path, manifest.Get("ExportData").Value);
            // Only HDR and CON lines are compared. Any other lines may change freely, and there
            // must be exactly these two consignments, in this order.
            Assert.Equal(new[]
            {
                "HDR|TNL|NL_TNTNL01M|IS|NL100200|TNT NL BBS",
                "CON|100000005|2026-12-14|G|15N|DI PR|2|33.000|0.025|260.00|1|0",
                "CON|100000013|2026-12-14|D|15N|HZ|1|4.000|0.057|300.00|1|1",
            }, Lines(manifest).Where(l => l.StartsWith("HDR") || l.StartsWith("CON")));
            // The upload lands in "in" under the same file name, with text identical to the local
            // file.
            Assert.Equal(File.ReadAllText(path), File.ReadAllText(Path.Combine(ftp.Root, "in", Path.GetFileName(path))));
        }

        [Fact]
        public void AFailedSendLeavesTransStatusMinusOne()
        {
            // The empty FTP address makes the send fail. TransStatus is then -1, yet the file is
            // still written and ExportData still points at it.
            XElement manifest = Samples.Run("manifest", Samples.Load("manifest-request.xml"), Data(ediFtp: ""));

            Assert.Equal("-1", manifest.Get("TransStatus").Value);
            Assert.True(File.Exists(manifest.Get("ExportData").Value));
        }

        [Fact]
        public void NffEdiConvertsPoundsAndWritesTheDangerousGoodsInstruction()
        {
            string[] lines = Lines(Samples.Run("manifest", Samples.Load("manifest-request.xml"), Data("1", "0")));

            // The pipe format's 33.000 becomes 15.00KG here: 33 × 0.4536 ≈ 14.97, which gives
            // 15.00 at two decimals. Service and option fields are joined as "G15N".
            Assert.Equal("C;100000005;2026-12-14;G15N;DI PR;2;15.00KG;0.025M3;260.00;Y;N", lines[1]);
            Assert.Equal("I;Deliver at the back door", lines[3]);
            // Checked anywhere in the file: the dangerous goods instruction is expected even
            // though this run passes "0" for UseNFFEDIInstruction.
            Assert.Contains("I;DANGEROUS GOODS AS PER ATTACHED DGD", lines);
        }

        [Fact]
        public void EdiRulesForServiceCodesHazardAndOriginInEu()
        {
            XDocument data = Data();
            // The first two EDI ship detail rows of the data become the first and second CON
            // lines, in that order.
            var shipments = data.Root.Elements("VwTNTEdiShipDetail").ToList();
            // Dry ice is not coded beside hazardous goods; 8589934592 is priority; a code repeated stands once.
            shipments[0].SetAttributeValue("SpecialServices", "1024(1);16777248;8589934592;16777220;16777248");
            shipments[0].SetAttributeValue("ReceiverCountry", "FR");
            shipments[0].SetAttributeValue("ReceiverZip", "20100");
            shipments[1].SetAttributeValue("SpecialServices", "16777264");
            shipments[1].SetAttributeValue("ReceiverCountry", "US");

            string[] consignments = Lines(Samples.Run("manifest", Samples.Load("manifest-request.xml"), data)).Where(l => l.StartsWith("CON")).ToArray();

            // The French zip range 20000-20999 and a country outside the EC table are not in the EU.
            Assert.EndsWith("|PR HZ LQ|2|33.000|0.025|260.00|0|1", consignments[0]);
            Assert.EndsWith("|EQ|1|4.000|0.057|300.00|0|1", consignments[1]);
        }

        [Fact]
        public void EndOfDayReturnsTheReportAndTheRequestsError()
        {
            XDocument request = Samples.Load("eod-request.xml");
            // Without a data argument, Run saves the unchanged sample data.xml.
            XElement response = Samples.Run("eod", request);

            Assert.Equal("TNTNL", response.Get("CarrierCode").Value);
            Assert.Equal("4", response.Get("LabelPrintType").Value);
            // The report arrives as base64 of UTF-8 text in ManifestReport/Data.
            string report = Encoding.UTF8.GetString(Convert.FromBase64String(response.Get("ManifestReport").Element("Data").Value));
            Assert.StartsWith("Manifest 501 (TNT_NEW_LABEL): 2 shipment(s)", report);
            // A request without an error id yields no HighestSeverity element.
            Assert.Null(response.Get("ApiResponseStatus").Element("HighestSeverity"));

            // Giving the request's Error element an id and a text makes the response report
            // severity ERROR, with that text as its message.
            request.Get("Error").SetAttributeValue("id", "17");
            request.Get("Error").Value = "Manifest already closed";
            XElement failed = Samples.Run("eod", request);
            Assert.Equal("ERROR", failed.Get("HighestSeverity").Value);
            Assert.Equal("Manifest already closed", failed.Get("WLApiMessageTemplate").Element("Message").Value);
        }
    }
}
