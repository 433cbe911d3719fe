#pragma warning disable 1591

public partial class TimeTable_CustomAllocation
{
    protected global::System.Web.UI.WebControls.DropDownList DwnTeacher;
    protected global::System.Web.UI.WebControls.DropDownList DwnClass1;
    protected global::System.Web.UI.WebControls.DropDownList DwnSection1;
    protected global::System.Web.UI.WebControls.DropDownList DwnClass2;
    protected global::System.Web.UI.WebControls.DropDownList DwnSection2;
    protected global::System.Web.UI.WebControls.Button btnGo2;
}
