#pragma warning disable 1591

public partial class Exam_MonthlyAttendanceSheet
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.WebControls.Label lblShowMsg;
    protected global::System.Web.UI.WebControls.Label lblWorkingDays;
    protected global::System.Web.UI.WebControls.DropDownList ddlBranch;
    protected global::System.Web.UI.WebControls.DropDownList ddlMonth;
    protected global::System.Web.UI.WebControls.GridView grdShowAttendance;
}
