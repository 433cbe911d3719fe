#pragma warning disable 1591

public partial class Control_BackUp
{
    protected global::System.Web.UI.WebControls.TextBox txtLocation;
    protected global::System.Web.UI.WebControls.Button btnBackUp;
}
