//------------------------------------------------------------------------------
// Control fields of Parent_FySellection (the page markup's server controls).
//------------------------------------------------------------------------------

public partial class Parent_FySellection
{
    protected global::System.Web.UI.WebControls.DropDownList ddlFY;
    protected global::System.Web.UI.WebControls.Button btnGo;
}
