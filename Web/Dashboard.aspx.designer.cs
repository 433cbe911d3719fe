#pragma warning disable 1591

public partial class MetronicDashboard
{
    protected global::System.Web.UI.WebControls.Label lblAdmissionCount;
    protected global::System.Web.UI.WebControls.Label lblCStuCount;
    protected global::System.Web.UI.WebControls.GridView grdShowclasscount;
    protected global::System.Web.UI.WebControls.GridView grdShowcurrentcount;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divAtt;
    protected global::System.Web.UI.WebControls.GridView grdShowcurrentAtt;
}
