//------------------------------------------------------------------------------
// Control fields of Parent_passwordchange (the page markup's server controls).
//------------------------------------------------------------------------------

public partial class Parent_passwordchange
{
    protected global::System.Web.UI.WebControls.ImageButton btnLogOut;
    protected global::System.Web.UI.WebControls.TextBox txtnewpass;
    protected global::System.Web.UI.WebControls.TextBox txtnewconfirmpass;
    protected global::System.Web.UI.WebControls.Button btnenter;
    protected global::System.Web.UI.WebControls.Label Label1;
}
