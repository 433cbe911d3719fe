/*
 * Streams a Crystal Reports file back as a PDF. The query string picks the .rpt file, becomes the
 * input to the USP_GetReportsData call on the SMS web service, and is then set again as report
 * parameters once the returned DataSet is the report's source.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using CrystalDecisions.Web;

public partial class Reports_ReportViewer : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    protected CrystalDecisions.Web.CrystalReportViewer CrystalReportViewer1;
    protected System.Web.UI.HtmlControls.HtmlForm form2;

    /// <summary>
    /// Runs the report named by "value": USP_GetReportsData with that identity and every other
    /// query-string value, the session year when the link gives none, and the rows exported by
    /// the report of the same name.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        string value = Request.QueryString["value"];
        ReportDocument crystalReport = new ReportDocument();
        crystalReport.Load(Server.MapPath("~/elsaTec/Reports/" + value + ".rpt"));
        WebService.SmsServicesClient Client = new WebService.SmsServicesClient();
        Hashtable HT = new Hashtable();
        HT.Add("Identity", value);
        foreach (string key in Request.QueryString.AllKeys)
        {
            if (key != null && !key.Equals("value", StringComparison.OrdinalIgnoreCase))
            {
                // The indexer is used instead of Add, so a query key spelled exactly Identity
                // replaces the report name rather than throwing.
                HT[key] = Request.QueryString[key];
            }
        }
        // Hashtable keys are case-sensitive here, so a link carrying "fy" still gets the session's
        // FY added as well.
        if (!HT.ContainsKey("FY"))
        {
            HT.Add("FY", Session["FY"]);
        }
        DataSet DS = Client.GetDataset("USP_GetReportsData", HT);

        crystalReport.SetDataSource(DS);
        foreach (string key in Request.QueryString.AllKeys)
        {
            if (key != null && !key.Equals("value", StringComparison.OrdinalIgnoreCase))
            {
                // Each value is passed as a string, under the same name as its query key.
                crystalReport.SetParameterValue(key, Request.QueryString[key]);
            }
        }
        // With false the PDF is sent inline, not as an attachment, and value becomes its file
        // name.
        crystalReport.ExportToHttpResponse(ExportFormatType.PortableDocFormat, Response, false, value);

        Client = null;
        HT = null;
        DS = null;
        crystalReport = null;
    }
}
