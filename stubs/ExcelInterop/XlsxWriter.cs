// Part of the Microsoft.Office.Interop.Excel stand-in (see Application.cs): writes a worksheet as an .xlsx
// workbook (Office Open XML: a zip of XML parts, written with DotNetZip) and reads A1-style cell names.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security;
using System.Text;

namespace Microsoft.Office.Interop.Excel
{
    internal static class XlsxWriter
    {
        /// <summary>
        /// Unlike Excel's SaveAs, which saves every sheet of the workbook, this writes only the one
        /// worksheet it is given, always as sheet1 of a one-sheet workbook.
        /// </summary>
        internal static void Write(Worksheet sheet, string fileName)
        {
            // Fonts: 0 the default, then one per distinct row font.
            List<string> fonts = new List<string> { "<font><sz val=\"11\"/><name val=\"Calibri\"/></font>" };
            Dictionary<int, int> styleOfRow = new Dictionary<int, int>();
            foreach (KeyValuePair<int, Font> rowFont in sheet.RowFonts)
            {
                Font f = rowFont.Value;
                string xml = "<font>" + (f.Bold != null && Convert.ToBoolean(f.Bold) ? "<b/>" : "")
                    + "<sz val=\"" + Convert.ToString(f.Size ?? 11, CultureInfo.InvariantCulture) + "\"/>"
                    + "<name val=\"" + SecurityElement.Escape(Convert.ToString(f.Name ?? "Calibri")) + "\"/></font>";
                int index = fonts.IndexOf(xml);
                if (index < 0)
                {
                    fonts.Add(xml);
                    index = fonts.Count - 1;
                }
                styleOfRow[rowFont.Key] = index;
            }

            StringBuilder data = new StringBuilder();
            foreach (KeyValuePair<int, SortedDictionary<int, object>> row in sheet.Values)
            {
                int style;
                string s = styleOfRow.TryGetValue(row.Key, out style) && style > 0 ? " s=\"" + style + "\"" : "";
                data.Append("<row r=\"").Append(row.Key).Append("\">");
                foreach (KeyValuePair<int, object> cell in row.Value)
                {
                    if (cell.Value == null)
                        continue;
                    string name = Name(row.Key, cell.Key);
                    object v = cell.Value;
                    if (v is int || v is long || v is short || v is decimal || v is double || v is float)
                        data.Append("<c r=\"").Append(name).Append("\"").Append(s).Append("><v>")
                            .Append(Convert.ToString(v, CultureInfo.InvariantCulture)).Append("</v></c>");
                    else
                    {
                        // A date is written as a text cell in day/month/year form. Excel instead
                        // stores a date as a serial number with a date format, so these cells
                        // don't sort or calculate as dates.
                        string text = v is DateTime ? ((DateTime)v).ToString("dd/MM/yyyy") : Convert.ToString(v);
                        data.Append("<c r=\"").Append(name).Append("\"").Append(s).Append(" t=\"inlineStr\"><is><t xml:space=\"preserve\">")
                            .Append(SecurityElement.Escape(text)).Append("</t></is></c>");
                    }
                }
                data.Append("</row>");
            }
            StringBuilder merges = new StringBuilder();
            if (sheet.Merges.Count > 0)
            {
                merges.Append("<mergeCells count=\"").Append(sheet.Merges.Count).Append("\">");
                foreach (string m in sheet.Merges)
                    merges.Append("<mergeCell ref=\"").Append(m).Append("\"/>");
                merges.Append("</mergeCells>");
            }

            StringBuilder cellXfs = new StringBuilder();
            for (int i = 0; i < fonts.Count; i++)
                cellXfs.Append("<xf numFmtId=\"0\" fontId=\"").Append(i).Append("\" fillId=\"0\" borderId=\"0\" xfId=\"0\"")
                    .Append(i > 0 ? " applyFont=\"1\"" : "").Append("/>");

            const string head = "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>";
            const string main = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
            const string rel = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
            using (Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile())
            {
                zip.AddEntry("[Content_Types].xml", head
                    + "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\">"
                    + "<Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/>"
                    + "<Default Extension=\"xml\" ContentType=\"application/xml\"/>"
                    + "<Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/>"
                    + "<Override PartName=\"/xl/worksheets/sheet1.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/>"
                    + "<Override PartName=\"/xl/styles.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.styles+xml\"/>"
                    + "</Types>", new UTF8Encoding(false));
                zip.AddEntry("_rels/.rels", head
                    + "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">"
                    + "<Relationship Id=\"rId1\" Type=\"" + rel + "/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>", new UTF8Encoding(false));
                zip.AddEntry("xl/workbook.xml", head
                    + "<workbook xmlns=\"" + main + "\" xmlns:r=\"" + rel + "\"><sheets><sheet name=\""
                    + SecurityElement.Escape(sheet.Name) + "\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>", new UTF8Encoding(false));
                zip.AddEntry("xl/_rels/workbook.xml.rels", head
                    + "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">"
                    + "<Relationship Id=\"rId1\" Type=\"" + rel + "/worksheet\" Target=\"worksheets/sheet1.xml\"/>"
                    + "<Relationship Id=\"rId2\" Type=\"" + rel + "/styles\" Target=\"styles.xml\"/></Relationships>", new UTF8Encoding(false));
                zip.AddEntry("xl/styles.xml", head
                    + "<styleSheet xmlns=\"" + main + "\"><fonts count=\"" + fonts.Count + "\">" + string.Concat(fonts) + "</fonts>"
                    + "<fills count=\"2\"><fill><patternFill patternType=\"none\"/></fill><fill><patternFill patternType=\"gray125\"/></fill></fills>"
                    + "<borders count=\"1\"><border><left/><right/><top/><bottom/><diagonal/></border></borders>"
                    + "<cellStyleXfs count=\"1\"><xf numFmtId=\"0\" fontId=\"0\" fillId=\"0\" borderId=\"0\"/></cellStyleXfs>"
                    + "<cellXfs count=\"" + fonts.Count + "\">" + cellXfs + "</cellXfs></styleSheet>", new UTF8Encoding(false));
                zip.AddEntry("xl/worksheets/sheet1.xml", head
                    + "<worksheet xmlns=\"" + main + "\" xmlns:r=\"" + rel + "\"><sheetData>" + data + "</sheetData>" + merges + "</worksheet>", new UTF8Encoding(false));
                zip.Save(fileName);
            }
        }

        /// <summary>The A1-style name of a cell (column letters, then the row).</summary>
        internal static string Name(int row, int column)
        {
            string letters = "";
            for (int c = Math.Min(column, 16384); c > 0; c = (c - 1) / 26)
                letters = (char)('A' + (c - 1) % 26) + letters;
            return letters + Math.Min(row, 1048576);
        }

        /// <summary>Reads an A1-style cell name into its row and column.</summary>
        internal static void Parse(string name, out int row, out int column)
        {
            column = 0;
            int i = 0;
            name = (name ?? "").Trim().Replace("$", "").ToUpperInvariant();
            for (; i < name.Length && name[i] >= 'A' && name[i] <= 'Z'; i++)
                column = column * 26 + (name[i] - 'A' + 1);
            // Only a single cell name such as "$B$3" is read. A range such as "A1:B2", which
            // Excel's Range accepts, makes int.Parse throw FormatException here.
            row = int.Parse(name.Substring(i), CultureInfo.InvariantCulture);
        }
    }
}
