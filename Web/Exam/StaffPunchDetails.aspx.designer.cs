#pragma warning disable 1591

public partial class Exam_StaffPunchDetails
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.WebControls.Label lblMsg;
    protected global::System.Web.UI.WebControls.Label lblDate;
    protected global::System.Web.UI.WebControls.Label lblEmployee;
    protected global::System.Web.UI.WebControls.Label lblRecordsR;
    protected global::System.Web.UI.WebControls.DropDownList ddlBranch;
    protected global::System.Web.UI.WebControls.DropDownList ddlDept;
    protected global::System.Web.UI.WebControls.DropDownList ddlEmployee;
    protected global::System.Web.UI.WebControls.TextBox txtDate;
    protected global::System.Web.UI.WebControls.RadioButton rbDateWise;
    protected global::System.Web.UI.WebControls.RadioButton rbEmployeeWise;
    protected global::System.Web.UI.WebControls.RadioButton rbAll;
    protected global::System.Web.UI.WebControls.RadioButton rbBm;
    protected global::System.Web.UI.WebControls.RadioButton rbM;
    protected global::System.Web.UI.WebControls.RadioButton rbMa;
    protected global::System.Web.UI.WebControls.GridView gridAttPunchDetail;
    protected global::System.Web.UI.WebControls.GridView gvGridViweEmployeeWise;
    protected global::System.Web.UI.WebControls.Button btnSave;
}
