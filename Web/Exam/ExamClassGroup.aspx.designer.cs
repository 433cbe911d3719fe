// Control fields of the page's markup (Web/Exam/ExamClassGroup.aspx), as the code-behind uses them.
public partial class Exam_ExamClassGroup
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.WebControls.GridView GridExamGroupClass;
    protected global::System.Web.UI.WebControls.Button btnCOPY;
    protected global::System.Web.UI.WebControls.Button btnCOPY1;
    protected global::System.Web.UI.WebControls.DropDownList ddlBranch;
    protected global::System.Web.UI.WebControls.DropDownList ddlExamClass;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl fade;
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.WebControls.Label lblRecordCount;
    protected global::System.Web.UI.WebControls.Label lblfy;
    protected global::System.Web.UI.WebControls.Label lblfy1;
    protected global::System.Web.UI.WebControls.Label lblmsg;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl light1;
}
