//------------------------------------------------------------------------------
// Control fields of Student_assignroot (the controls its code uses; markup in Web/).
//------------------------------------------------------------------------------

public partial class Student_assignroot {
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl fade;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl light;
}
