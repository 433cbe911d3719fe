#pragma warning disable 1591

public partial class AppServices_UserDelete
{
    protected global::System.Web.UI.HtmlControls.HtmlForm f1;
    protected global::System.Web.UI.WebControls.Label lblBranchName;
    protected global::System.Web.UI.WebControls.Label lblSchoolCode;
    protected global::System.Web.UI.WebControls.TextBox txtSchoolCode;
    protected global::System.Web.UI.WebControls.Label lblUserName;
    protected global::System.Web.UI.WebControls.TextBox txtUserName;
    protected global::System.Web.UI.WebControls.Label lblPin;
    protected global::System.Web.UI.WebControls.TextBox txtPin;
    protected global::System.Web.UI.WebControls.Button btndlt;
}
