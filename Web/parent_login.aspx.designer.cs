//------------------------------------------------------------------------------
// Control fields of parent_login (the page markup's server controls).
//------------------------------------------------------------------------------

public partial class parent_login
{
    protected global::System.Web.UI.WebControls.Label lblBranchName;
    protected global::System.Web.UI.WebControls.DropDownList ddlFY;
    protected global::System.Web.UI.WebControls.TextBox txtAdmissionno;
    protected global::System.Web.UI.WebControls.Button btnLogin;
    protected global::System.Web.UI.WebControls.Label lblMsg;
}
