public partial class Exam_Plan
{
    protected global::System.Web.UI.ScriptManager ScriptManager1;
    protected global::System.Web.UI.UpdateProgress UpdateProgress2;
    protected global::System.Web.UI.WebControls.Label lblPageName;
    protected global::System.Web.UI.WebControls.Label Label1;
    protected global::System.Web.UI.WebControls.DropDownList ddlBranch;
    protected global::System.Web.UI.WebControls.Label lblClassGroup;
    protected global::System.Web.UI.WebControls.DropDownList ddlClassGroup;
    protected global::System.Web.UI.WebControls.Label lblUnit;
    protected global::System.Web.UI.WebControls.DropDownList ddlUnit;
    protected global::System.Web.UI.WebControls.Button AddSubject;
    protected global::System.Web.UI.WebControls.Button btnCOPY;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.Button btnDelete;
    protected global::System.Web.UI.WebControls.Button btnReset;
    protected global::System.Web.UI.WebControls.Label lblCopyExamPlan;
    protected global::System.Web.UI.WebControls.DropDownList ddlCopyExamPlan;
    protected global::System.Web.UI.WebControls.Button btnCopyExamPlan;
    protected global::System.Web.UI.WebControls.GridView GridExamPlan;
    protected global::System.Web.UI.WebControls.Label lblRecordCount;
    protected global::System.Web.UI.WebControls.Label lblMsg;
    protected global::System.Web.UI.WebControls.ImageButton imgClose1;
    protected global::System.Web.UI.WebControls.Label Label2;
    protected global::System.Web.UI.WebControls.Label lblfy;
    protected global::System.Web.UI.WebControls.Label Label3;
    protected global::System.Web.UI.WebControls.Label lblfy1;
    protected global::System.Web.UI.WebControls.HiddenField HiddenField1;
    protected global::System.Web.UI.WebControls.Label Label4;
    protected global::System.Web.UI.WebControls.Label Label5;
    protected global::System.Web.UI.WebControls.Button btnCOPY1;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl light1;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl fade;
    protected global::System.Web.UI.UpdatePanel UpdatePanel;
}
