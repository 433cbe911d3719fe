public partial class Exam_ShiftTimings
{
    protected global::System.Web.UI.WebControls.Label lblpermission;
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.WebControls.DropDownList ddlSerachBranch;
    protected global::System.Web.UI.WebControls.DropDownList ddlSerchshift;
    protected global::System.Web.UI.WebControls.Label lblShowMsg;
    protected global::System.Web.UI.WebControls.GridView grdShiftTiming;
    protected global::System.Web.UI.WebControls.Label lblRecordCount;
    protected global::System.Web.UI.WebControls.TextBox txtPageNo;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl light;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl fade;
    protected global::System.Web.UI.WebControls.Label lblId;
    protected global::System.Web.UI.WebControls.DropDownList ddlBranch;
    protected global::System.Web.UI.WebControls.DropDownList ddlShift;
    protected global::System.Web.UI.WebControls.TextBox txtWEF;
    protected global::System.Web.UI.WebControls.TextBox txtInTime;
    protected global::System.Web.UI.WebControls.TextBox txtOutTime;
    protected global::System.Web.UI.WebControls.TextBox txtGraceTime;
    protected global::System.Web.UI.WebControls.TextBox txtWorkingDuration;
    protected global::System.Web.UI.WebControls.TextBox txtTreatThen;
    protected global::System.Web.UI.WebControls.TextBox txtLateCount1;
    protected global::System.Web.UI.WebControls.TextBox txtCutSalary1;
    protected global::System.Web.UI.WebControls.TextBox txtLateCount2;
    protected global::System.Web.UI.WebControls.TextBox txtCutSalary2;
    protected global::System.Web.UI.WebControls.Label lblMessage;
    protected global::System.Web.UI.WebControls.Button btnSave;
}
