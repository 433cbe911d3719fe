//------------------------------------------------------------------------------
// Control fields of Parent_Login (the page markup's server controls).
//------------------------------------------------------------------------------

public partial class Parent_Login
{
    protected global::System.Web.UI.WebControls.Label lblBranchName;
    protected global::System.Web.UI.WebControls.DropDownList ddlFY;
    protected global::System.Web.UI.WebControls.TextBox txtUName;
    protected global::System.Web.UI.WebControls.Label lblmobile;
    protected global::System.Web.UI.WebControls.TextBox txtMobile;
    protected global::System.Web.UI.WebControls.Label lblPassword;
    protected global::System.Web.UI.WebControls.TextBox txtpwd;
    protected global::System.Web.UI.WebControls.Button btnLogin;
    protected global::System.Web.UI.WebControls.TextBox txtmob;
    protected global::System.Web.UI.WebControls.Button forgetbtn;
}
