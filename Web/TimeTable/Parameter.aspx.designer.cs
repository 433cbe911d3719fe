#pragma warning disable 1591

public partial class TimeTable_Parameter
{
    protected global::System.Web.UI.WebControls.CheckBox ChKCGA;
    protected global::System.Web.UI.WebControls.CheckBox ChkSameSubject;
    protected global::System.Web.UI.WebControls.CheckBox ChkCT;
    protected global::System.Web.UI.WebControls.CheckBox ChkCustomAllocation;
    protected global::System.Web.UI.WebControls.TextBox TxtPeriodLimit;
    protected global::System.Web.UI.WebControls.TextBox TxtContinuousPeriod;
    protected global::System.Web.UI.WebControls.Label LblMessage;
    protected global::System.Web.UI.WebControls.Button BtnSave;
}
