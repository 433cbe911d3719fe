//------------------------------------------------------------------------------
// Control fields of Parent_forgetpassword (the page markup's server controls).
//------------------------------------------------------------------------------

public partial class Parent_forgetpassword
{
    protected global::System.Web.UI.WebControls.TextBox TextBox1;
    protected global::System.Web.UI.WebControls.Button Button1;
    protected global::System.Web.UI.WebControls.Label Label1;
}
