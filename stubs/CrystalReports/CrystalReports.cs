// Stand-in for Crystal Reports (a report renderer, not to be had here). ReportDocument keeps the
// data and parameters handed to it and "exports" them as a plain HTML page: one table per data
// table, then the parameters. CrystalReportViewer is an empty control the viewer page declares.
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace CrystalDecisions.Shared
{
    public enum ExportFormatType { NoFormat, CrystalReport, RichText, WordForWindows, Excel, PortableDocFormat, HTML32, HTML40, ExcelRecord, EditableRTF, Text, CharacterSeparatedValues, TabSeperatedText, ExcelWorkbook }
}

namespace CrystalDecisions.Web
{
    public class CrystalReportViewer : System.Web.UI.WebControls.WebControl { }
}

namespace CrystalDecisions.CrystalReports.Engine
{
    public class ReportDocument : IDisposable
    {
        private string fileName;
        private DataSet data = new DataSet();
        private readonly List<KeyValuePair<string, object>> parameters = new List<KeyValuePair<string, object>>();

        /// <summary>
        /// This only keeps the path, for the export's heading, whereas Crystal Reports opens and
        /// reads the .rpt file here.
        /// </summary>
        public void Load(string filename) { fileName = filename; }

        public void SetDataSource(DataSet dataSet) { data = dataSet ?? new DataSet(); }

        public void SetDataSource(DataTable dataTable)
        {
            data = new DataSet();
            data.Tables.Add(dataTable.Copy());
        }

        public void SetParameterValue(string name, object value)
        {
            parameters.Add(new KeyValuePair<string, object>(name, value));
        }

        public object Clone()
        {
            ReportDocument copy = new ReportDocument { fileName = fileName, data = data };
            copy.parameters.AddRange(parameters);
            return copy;
        }

        /// <summary>
        /// This writes HTML whatever formatType asks and ignores asAttachment, unlike Crystal
        /// Reports, which sends the requested format, such as PDF, and offers it as a download when
        /// asAttachment is true.
        /// </summary>
        public void ExportToHttpResponse(CrystalDecisions.Shared.ExportFormatType formatType, HttpResponse response, bool asAttachment, string attachmentName)
        {
            response.Clear();
            response.ContentType = "text/html";
            response.Write("<html><head><title>" + HttpUtility.HtmlEncode(attachmentName) + "</title></head><body>");
            response.Write("<h1>" + HttpUtility.HtmlEncode(attachmentName) + "</h1><p>" + HttpUtility.HtmlEncode(System.IO.Path.GetFileName(fileName ?? "")) + "</p>");
            foreach (DataTable table in data.Tables)
            {
                response.Write("<table border=\"1\" class=\"report\" data-table=\"" + HttpUtility.HtmlAttributeEncode(table.TableName) + "\"><tr>");
                foreach (DataColumn column in table.Columns)
                    response.Write("<th>" + HttpUtility.HtmlEncode(column.ColumnName) + "</th>");
                response.Write("</tr>");
                foreach (DataRow row in table.Rows)
                {
                    response.Write("<tr>");
                    foreach (object cell in row.ItemArray)
                        response.Write("<td>" + HttpUtility.HtmlEncode(Convert.ToString(cell)) + "</td>");
                    response.Write("</tr>");
                }
                response.Write("</table>");
            }
            foreach (KeyValuePair<string, object> p in parameters)
                response.Write("<p class=\"parameter\">" + HttpUtility.HtmlEncode(p.Key) + ": " + HttpUtility.HtmlEncode(Convert.ToString(p.Value)) + "</p>");
            response.Write("</body></html>");
            response.End();
        }

        public void Close() { }

        public void Dispose() { }
    }
}
