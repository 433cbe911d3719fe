#pragma warning disable 1591

public partial class Exam_TeacherTeaching_Clg
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.WebControls.Label lblMsg;
    protected global::System.Web.UI.WebControls.DropDownList ddlBranch;
    protected global::System.Web.UI.WebControls.DropDownList ddlTeacher;
    protected global::System.Web.UI.WebControls.DropDownList ddlSemester;
    protected global::System.Web.UI.WebControls.GridView GridClass;
    protected global::System.Web.UI.WebControls.GridView GridSubject;
    protected global::System.Web.UI.WebControls.DropDownList ddlClassSearch;
    protected global::System.Web.UI.WebControls.DropDownList ddlSectionSearch;
    protected global::System.Web.UI.WebControls.GridView GridSubjectTeacher;
    protected global::System.Web.UI.WebControls.Label lblRecordCount;
    protected global::System.Web.UI.WebControls.TextBox txtPageNo;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl fade;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl light1;
    protected global::System.Web.UI.WebControls.Label lblfy;
    protected global::System.Web.UI.WebControls.Label lblfy1;
    protected global::System.Web.UI.WebControls.Button btnCOPY1;
}
