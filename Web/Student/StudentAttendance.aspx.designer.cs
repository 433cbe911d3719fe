// Control fields of the page (class Student_StudentAttendance): the controls its code-behind uses.
public partial class Student_StudentAttendance
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.WebControls.Button btPrint;
    protected global::System.Web.UI.WebControls.Button btnExport;
    protected global::System.Web.UI.WebControls.Button btnExport1;
    protected global::System.Web.UI.WebControls.Button btnFullAttendance;
    protected global::System.Web.UI.WebControls.Button btnGrnerate;
    protected global::System.Web.UI.WebControls.Button btnPrint;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.Button btnSummary;
    protected global::System.Web.UI.WebControls.Button btnsubjectAtt;
    protected global::System.Web.UI.WebControls.DropDownList ddlBranch;
    protected global::System.Web.UI.WebControls.DropDownList ddlClass;
    protected global::System.Web.UI.WebControls.DropDownList ddlGroup;
    protected global::System.Web.UI.WebControls.DropDownList ddlLecture;
    protected global::System.Web.UI.WebControls.DropDownList ddlMonth;
    protected global::System.Web.UI.WebControls.DropDownList ddlSection;
    protected global::System.Web.UI.WebControls.DropDownList ddlSubject;
    protected global::System.Web.UI.WebControls.GridView grdShowAttendance;
    protected global::System.Web.UI.WebControls.GridView grdShowHalf;
    protected global::System.Web.UI.WebControls.Label lblAbAttendance;
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.WebControls.Label lblLvAttendance;
    protected global::System.Web.UI.WebControls.Label lblMonthID;
    protected global::System.Web.UI.WebControls.Label lblPAttendance;
    protected global::System.Web.UI.WebControls.Label lblShowMsg;
    protected global::System.Web.UI.WebControls.Label lblTAttendance;
    protected global::System.Web.UI.WebControls.Label lblmsg;
    protected global::System.Web.UI.WebControls.Label lblmsgall;
    protected global::System.Web.UI.WebControls.TextBox txtAdmissionNo;
    protected global::System.Web.UI.WebControls.TextBox txtAttendance;
    protected global::System.Web.UI.WebControls.TextBox txtDate;
    protected global::System.Web.UI.WebControls.TextBox txtWorkingDays;
}
