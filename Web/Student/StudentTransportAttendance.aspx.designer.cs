//------------------------------------------------------------------------------
// Control fields of Student_StudentTransportAttendance (the controls its code uses; markup in Web/).
//------------------------------------------------------------------------------

public partial class Student_StudentTransportAttendance {
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.DropDownList ddlBranch;
    protected global::System.Web.UI.WebControls.DropDownList ddldroppick;
    protected global::System.Web.UI.WebControls.DropDownList ddlDropRoute;
    protected global::System.Web.UI.WebControls.DropDownList ddlMonth;
    protected global::System.Web.UI.WebControls.DropDownList ddlPickRoute;
    protected global::System.Web.UI.WebControls.GridView grdShowAttendance;
    protected global::System.Web.UI.WebControls.GridView grdShowHalf;
    protected global::System.Web.UI.WebControls.Label lblAbAttendance;
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.WebControls.Label lblmsg;
    protected global::System.Web.UI.WebControls.Label lblPAttendance;
    protected global::System.Web.UI.WebControls.Label lblShowMsg;
    protected global::System.Web.UI.WebControls.Label lblTAttendance;
    protected global::System.Web.UI.WebControls.TextBox txtAdmissionNo;
    protected global::System.Web.UI.WebControls.TextBox txtAttendance;
    protected global::System.Web.UI.WebControls.TextBox txtDate;
    protected global::System.Web.UI.WebControls.TextBox txtDropTime;
    protected global::System.Web.UI.WebControls.TextBox txtPickTime;
    protected global::System.Web.UI.WebControls.TextBox txtWorkingDays;
}
