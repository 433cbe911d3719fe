//------------------------------------------------------------------------------
// Control fields of Control_Holiday (Web/Control/Holiday.aspx).
//------------------------------------------------------------------------------

public partial class Control_Holiday {
    protected global::System.Web.UI.WebControls.Label lblMessage;
    protected global::System.Web.UI.WebControls.TextBox txtHolidayName;
    protected global::System.Web.UI.WebControls.TextBox txtFromDate;
    protected global::System.Web.UI.WebControls.TextBox txtToDate;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.GridView grdHoliDay;
}
