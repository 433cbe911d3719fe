public partial class Exam_Grading
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.WebControls.Label lblMsg;
    protected global::System.Web.UI.WebControls.DropDownList ddlBran;
    protected global::System.Web.UI.WebControls.DropDownList ddlClassGroup;
    protected global::System.Web.UI.WebControls.DropDownList ddlCopyExamClass;
    protected global::System.Web.UI.WebControls.Button btnCOPY2;
    protected global::System.Web.UI.WebControls.GridView GradingGrid;
    protected global::System.Web.UI.WebControls.Label lblRecordCount;
    protected global::System.Web.UI.WebControls.TextBox txtPageNo;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl fade;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl light;
    protected global::System.Web.UI.WebControls.Label lblMessage;
    protected global::System.Web.UI.WebControls.Label lblId;
    protected global::System.Web.UI.WebControls.DropDownList ddlBranch;
    protected global::System.Web.UI.WebControls.Label lblCla;
    protected global::System.Web.UI.WebControls.DropDownList ddlCla;
    protected global::System.Web.UI.WebControls.TextBox txtGrade;
    protected global::System.Web.UI.WebControls.TextBox txtGradePoint;
    protected global::System.Web.UI.WebControls.TextBox txtFrom;
    protected global::System.Web.UI.WebControls.TextBox txtTo;
    protected global::System.Web.UI.WebControls.DropDownList ddlPerformance;
    protected global::System.Web.UI.WebControls.DropDownList ddlstatus;
    protected global::System.Web.UI.WebControls.TextBox txtExamfinalRemarks;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl light1;
    protected global::System.Web.UI.WebControls.Label lblfy;
    protected global::System.Web.UI.WebControls.Label lblfy1;
    protected global::System.Web.UI.WebControls.Button btnCOPY1;
}
