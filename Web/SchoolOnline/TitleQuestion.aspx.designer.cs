public partial class SchoolOnline_TitleQuestion
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.WebControls.Label lblSearchMeassage;
    protected global::System.Web.UI.WebControls.DropDownList ddlSubjectsearch;
    protected global::System.Web.UI.WebControls.DropDownList ddlTypeSearch;
    protected global::System.Web.UI.WebControls.TextBox txtTitle;
    protected global::System.Web.UI.WebControls.GridView grdCreateQuestion;
    protected global::System.Web.UI.WebControls.TextBox txtPageNo;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl fade;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl light;
    protected global::System.Web.UI.WebControls.DropDownList ddlSubject;
    protected global::System.Web.UI.WebControls.DropDownList ddlExamTitle;
    protected global::System.Web.UI.WebControls.TextBox txtQuestionDesc;
    protected global::System.Web.UI.WebControls.DropDownList ddlQuesType;
    protected global::System.Web.UI.WebControls.Label lblOption;
    protected global::System.Web.UI.WebControls.DropDownList ddlOptions;
    protected global::System.Web.UI.WebControls.GridView GrdOptions;
    protected global::System.Web.UI.WebControls.Label lblCorrectAns;
    protected global::System.Web.UI.HtmlControls.HtmlTableRow trOptAns;
    protected global::System.Web.UI.WebControls.RadioButton rbtnOpt1;
    protected global::System.Web.UI.WebControls.RadioButton rbtnOpt2;
    protected global::System.Web.UI.WebControls.RadioButton rbtnOpt3;
    protected global::System.Web.UI.WebControls.RadioButton rbtnOpt4;
    protected global::System.Web.UI.WebControls.TextBox txtMarks;
    protected global::System.Web.UI.WebControls.Label lblMsg;
    protected global::System.Web.UI.WebControls.Button btnSave;
}
