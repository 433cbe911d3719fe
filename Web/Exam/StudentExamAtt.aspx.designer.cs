// Control fields of the page's markup (Web/Exam/StudentExamAtt.aspx), as the code-behind uses them.
public partial class Exam_StudentExamAtt
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.WebControls.GridView GridStudentOtherDetails;
    protected global::System.Web.UI.WebControls.CheckBox chkResetAtt;
    protected global::System.Web.UI.WebControls.CheckBox chkleaving;
    protected global::System.Web.UI.WebControls.DropDownList ddlBranch;
    protected global::System.Web.UI.WebControls.DropDownList ddlClass;
    protected global::System.Web.UI.WebControls.DropDownList ddlSelect;
    protected global::System.Web.UI.WebControls.DropDownList ddlTeacher;
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.WebControls.Label lblMsg;
    protected global::System.Web.UI.WebControls.Label lblRecordCount;
    protected global::System.Web.UI.WebControls.Label lblTotalAtt;
    protected global::System.Web.UI.WebControls.TextBox txtTotalAtt;
}
