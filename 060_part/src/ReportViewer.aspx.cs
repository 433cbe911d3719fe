using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using CrystalDecisions.Web;

public partial class Reports_ReportViewer : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Session state is required because the class implements IRequiresSessionState, so Session is
    /// available for this request.
    /// </summary>
    protected CrystalDecisions.Web.CrystalReportViewer CrystalReportViewer1;
    /// <summary>
    /// Protected fields let the markup bind these server controls by ID.
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlForm form2;
}
