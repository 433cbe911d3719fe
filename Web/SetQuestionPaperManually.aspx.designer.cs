// Control fields of the page's markup (Web/SetQuestionPaperManually.aspx), as the code-behind uses them.
public partial class SetQuestionPaperManually
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.WebControls.DropDownList DdlBranch;
    protected global::System.Web.UI.WebControls.DropDownList DdlClass;
    protected global::System.Web.UI.WebControls.DropDownList DdlSubject;
    protected global::System.Web.UI.WebControls.DropDownList DdlType;
    protected global::System.Web.UI.WebControls.GridView GridChapter;
    protected global::System.Web.UI.WebControls.GridView GridQuestionNew;
    protected global::System.Web.UI.WebControls.GridView GridQuestions;
}
