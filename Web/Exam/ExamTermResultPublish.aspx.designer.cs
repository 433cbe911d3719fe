public partial class Exam_ExamTermResultPublish
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.WebControls.DropDownList ddlbranchid;
    protected global::System.Web.UI.WebControls.DropDownList ddlclassid;
    protected global::System.Web.UI.WebControls.GridView GridExamPublishDate;
    protected global::System.Web.UI.WebControls.Label lblRecordCount;
    protected global::System.Web.UI.WebControls.TextBox txtPageNo;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl fade;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl light;
    protected global::System.Web.UI.WebControls.Label lblTermmsg;
    protected global::System.Web.UI.WebControls.Label lblID;
    protected global::System.Web.UI.WebControls.DropDownList ddlBranch;
    protected global::System.Web.UI.WebControls.DropDownList ddlClass;
    protected global::System.Web.UI.WebControls.DropDownList ddlTermname;
    protected global::System.Web.UI.WebControls.TextBox txtResultpubDate;
    protected global::System.Web.UI.WebControls.Button btnSave;
}
