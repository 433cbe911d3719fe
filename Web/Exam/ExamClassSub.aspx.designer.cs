public partial class Exam_ExamClassSub
{
    protected System.Web.UI.ScriptManager ScriptManager1;
    protected System.Web.UI.UpdateProgress UpdateProgress2;
    protected System.Web.UI.WebControls.Label lblPageName;
    protected System.Web.UI.WebControls.Label lblBranch;
    protected System.Web.UI.WebControls.DropDownList ddlBranch;
    protected System.Web.UI.WebControls.Label lblGroup;
    protected System.Web.UI.WebControls.DropDownList ddlGroup;
    protected System.Web.UI.WebControls.GridView GridSubject;
    protected System.Web.UI.WebControls.Button btnAdd;
    protected System.Web.UI.WebControls.Button btnCOPY;
    protected System.Web.UI.WebControls.Label lblmsg;
    protected System.Web.UI.WebControls.Button btnUpdate;
    protected System.Web.UI.WebControls.Button btnDelete;
    protected System.Web.UI.WebControls.GridView GridMovedSubject;
    protected System.Web.UI.WebControls.Label lblRecordCount;
    protected System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected System.Web.UI.WebControls.Label lblContentMessage;
    protected System.Web.UI.WebControls.ImageButton imgClose1;
    protected System.Web.UI.WebControls.Label Label2;
    protected System.Web.UI.WebControls.Label lblfy;
    protected System.Web.UI.WebControls.Label Label3;
    protected System.Web.UI.WebControls.Label lblfy1;
    protected System.Web.UI.WebControls.HiddenField HiddenField1;
    protected System.Web.UI.WebControls.Label Label4;
    protected System.Web.UI.WebControls.Label Label5;
    protected System.Web.UI.WebControls.Button btnCOPY1;
    protected System.Web.UI.HtmlControls.HtmlGenericControl light1;
    protected System.Web.UI.HtmlControls.HtmlGenericControl fade;
    protected System.Web.UI.UpdatePanel UpdatePanel;
}
