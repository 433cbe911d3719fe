#pragma warning disable 1591

public partial class PayrollHome
{
    protected global::System.Web.UI.WebControls.Label lblUserName;
    protected global::System.Web.UI.WebControls.DropDownList ddlSession;
}
