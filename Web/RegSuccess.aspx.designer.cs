public partial class RegSuccess
{
    protected global::System.Web.UI.WebControls.Label hf;
    protected global::System.Web.UI.WebControls.Image imgSuccess;
}
