public partial class Reports_Payroll_PayrollWizard {

    /// <summary>
    /// ScriptManager1 control.
    /// </summary>
    protected global::System.Web.UI.ScriptManager ScriptManager1;

    /// <summary>
    /// UpdateProgress2 control.
    /// </summary>
    protected global::System.Web.UI.UpdateProgress UpdateProgress2;

    /// <summary>
    /// lblPageName control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblPageName;

    /// <summary>
    /// rbAttendance control.
    /// </summary>
    protected global::System.Web.UI.WebControls.RadioButton rbAttendance;

    /// <summary>
    /// rbAttSummary control.
    /// </summary>
    protected global::System.Web.UI.WebControls.RadioButton rbAttSummary;

    /// <summary>
    /// rbAttDetails control.
    /// </summary>
    protected global::System.Web.UI.WebControls.RadioButton rbAttDetails;

    /// <summary>
    /// rbtattreport control.
    /// </summary>
    protected global::System.Web.UI.WebControls.RadioButton rbtattreport;

    /// <summary>
    /// rbtpendingLeave control.
    /// </summary>
    protected global::System.Web.UI.WebControls.RadioButton rbtpendingLeave;

    /// <summary>
    /// Label2 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Label2;

    /// <summary>
    /// ddlBranch control.
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList ddlBranch;

    /// <summary>
    /// lblFromDate control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblFromDate;

    /// <summary>
    /// txtFromDate control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtFromDate;

    /// <summary>
    /// CalendarExtender1 control.
    /// </summary>
    protected global::AjaxControlToolkit.CalendarExtender CalendarExtender1;

    /// <summary>
    /// lblToDate control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblToDate;

    /// <summary>
    /// txtToDate control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtToDate;

    /// <summary>
    /// CalendarExtender2 control.
    /// </summary>
    protected global::AjaxControlToolkit.CalendarExtender CalendarExtender2;

    /// <summary>
    /// lblEmployee control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblEmployee;

    /// <summary>
    /// ddlEmployee control.
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList ddlEmployee;

    /// <summary>
    /// lblCriteria control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblCriteria;

    /// <summary>
    /// ddlCriteria control.
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList ddlCriteria;

    /// <summary>
    /// lblDepartment control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblDepartment;

    /// <summary>
    /// ddlDepartment control.
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList ddlDepartment;

    /// <summary>
    /// lblServiceType control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblServiceType;

    /// <summary>
    /// ddlServiceType control.
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList ddlServiceType;

    /// <summary>
    /// lblMonth control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblMonth;

    /// <summary>
    /// ddlMonth control.
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList ddlMonth;

    /// <summary>
    /// Label1 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Label1;

    /// <summary>
    /// ddlOrderby control.
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList ddlOrderby;

    /// <summary>
    /// btnPreview control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Button btnPreview;

    /// <summary>
    /// btnExport control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Button btnExport;

    /// <summary>
    /// lblMsg control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblMsg;

    /// <summary>
    /// AllContent control.
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;

    /// <summary>
    /// lblContentMessage control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblContentMessage;

    /// <summary>
    /// UpdatePanel1 control.
    /// </summary>
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
}
