#pragma warning disable 1591

public partial class Transport
{
    protected global::System.Web.UI.WebControls.Label lblBranchName;
    protected global::System.Web.UI.WebControls.Label lblUserName;
    protected global::System.Web.UI.WebControls.Label Label2;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spannotificationcount;
    protected global::System.Web.UI.WebControls.Label lblnotificationcount;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spannotificationreopen;
    protected global::System.Web.UI.WebControls.Label lblnotificationreopen;
}
