#pragma warning disable 1591

public partial class TimeTable_Vacate
{
    protected global::System.Web.UI.WebControls.RadioButton RbtnDistribution;
    protected global::System.Web.UI.WebControls.RadioButton RbtnTimeTable;
    protected global::System.Web.UI.WebControls.RadioButton RbtnTeacherTimeTable;
    protected global::System.Web.UI.WebControls.RadioButton RbtnClassTimeTable;
    protected global::System.Web.UI.WebControls.DropDownList DwnTeacher;
    protected global::System.Web.UI.WebControls.DropDownList DwnClass;
    protected global::System.Web.UI.WebControls.DropDownList DwnSection;
    protected global::System.Web.UI.WebControls.Label lbmsg;
    protected global::System.Web.UI.WebControls.Button BtnDelete;
}
