// Control fields of the page's markup (Web/Exam/SetClassIncharge.aspx), as the code-behind uses them.
public partial class Exam_SetClassIncharge
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.WebControls.DropDownList ddlBranch;
    protected global::System.Web.UI.WebControls.DropDownList ddlExamClass;
    protected global::System.Web.UI.WebControls.GridView GridExamGroupClass;
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.WebControls.Label lblmsg;
}
