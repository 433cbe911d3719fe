public partial class Payroll_EmpLeave
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.WebControls.DropDownList ddlSerachBranch;
    protected global::System.Web.UI.WebControls.TextBox TxtSearch;
    protected global::System.Web.UI.WebControls.Label lblErrormsg;
    protected global::System.Web.UI.WebControls.GridView grdshowEmpLeave;
    protected global::System.Web.UI.WebControls.Label lblRecordCount;
    protected global::System.Web.UI.WebControls.TextBox txtPageNo;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl light;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl fade;
    protected global::System.Web.UI.WebControls.DropDownList ddlEmpID;
    protected global::System.Web.UI.WebControls.DropDownList ddlLeaveID;
    protected global::System.Web.UI.WebControls.TextBox txtFromDate;
    protected global::AjaxControlToolkit.CalendarExtender txtFromDate_CalendarExtender;
    protected global::System.Web.UI.WebControls.TextBox txtToDate;
    protected global::AjaxControlToolkit.CalendarExtender CalendarExtender1;
    protected global::System.Web.UI.WebControls.RadioButton rbFull;
    protected global::System.Web.UI.WebControls.RadioButton rbfHalf;
    protected global::System.Web.UI.WebControls.RadioButton rbHalf;
    protected global::System.Web.UI.WebControls.TextBox txtLeaveDays;
    protected global::System.Web.UI.WebControls.TextBox txtLeaveReason;
    protected global::System.Web.UI.WebControls.Label lblStatus;
    protected global::System.Web.UI.WebControls.DropDownList ddlStatus;
    protected global::System.Web.UI.WebControls.Label lblResponseRemark;
    protected global::System.Web.UI.WebControls.TextBox txtResponseRemarks;
    protected global::System.Web.UI.WebControls.Button btnStatus;
    protected global::System.Web.UI.WebControls.Label lblShowMsg;
    protected global::System.Web.UI.WebControls.Button btnSave;
}
