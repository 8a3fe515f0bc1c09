// Stand-in for the host's label printer generator (WLCustomLabel). Not the host's renderer: it
// writes every filled field of the label XML it is given as one line of the printer language
// that the label type name asks for (ZEBRA, ELTRON, DATAMAX, SATO; plain text for BBS), and the
// barcode as that printer's barcode.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace WLCustomLabel
{
    public class CustomLabelGenerator
    {
        // Start, text line, barcode line and end of each printer language; {0} is the row, {1} the text.
        private static readonly Dictionary<string, string[]> PrinterFormats = new Dictionary<string, string[]>
        {
            { "ZEBRA", new[] { "^XA", "^FO20,{0}^A0N,24,24^FD{1}^FS", "^FO20,{0}^BCN,100,Y,N,N^FD{1}^FS", "^XZ" } },
            { "ELTRON", new[] { "N", "A20,{0},0,3,1,1,N,\"{1}\"", "B20,{0},0,1,2,4,100,B,\"{1}\"", "P1" } },
            { "DATAMAX", new[] { "\u0002L", "1911A10{0:0000}0020{1}", "1a6210{0:0000}0020{1}", "E" } },
            { "SATO", new[] { "\u001bA", "\u001bV{0}\u001bH20\u001bL0101\u001bS{1}", "\u001bV{0}\u001bH20\u001bB103100{1}", "\u001bQ1\u001bZ" } },
            { "BBS", new[] { string.Empty, "{1}", "*{1}*", string.Empty } },
        };

        public string Xml { get; set; }

        public string GetTntNlLabel(string labelType)
        {
            string[] parts = labelType.Split('_');
            string[] format = PrinterFormats[parts[0]];
            var label = new StringBuilder().AppendLine(format[0]);
            int row = 20;
            label.AppendLine(string.Format(format[1], row, "TNT " + parts[parts.Length - 1]));
            foreach (XElement field in XDocument.Parse(Xml).Root.Descendants().Where(e => !e.HasElements && e.Value.Length > 0 && e.Value != "-9999"))
            {
                row += 30;
                bool barcode = field.Name.LocalName.StartsWith("Barcode");
                label.AppendLine(string.Format(barcode ? format[2] : format[1], row, barcode ? field.Value : field.Name.LocalName + ": " + field.Value));
            }
            return label.AppendLine(format[3]).ToString();
        }
    }
}
