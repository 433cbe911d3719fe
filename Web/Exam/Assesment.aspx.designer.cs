#pragma warning disable 1591

public partial class Exam_Assesment
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.WebControls.Label MsgAssesment;
    protected global::System.Web.UI.WebControls.Label lblMsg;
    protected global::System.Web.UI.WebControls.DropDownList ddlBran;
    protected global::System.Web.UI.WebControls.DropDownList ddlTermGroup;
    protected global::System.Web.UI.WebControls.DropDownList ddlTermG;
    protected global::System.Web.UI.WebControls.GridView GridViewAssisment;
    protected global::System.Web.UI.WebControls.Label lblRecordCount;
    protected global::System.Web.UI.WebControls.TextBox txtPageNo;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl fade;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl light;
    protected global::System.Web.UI.WebControls.Label lblid;
    protected global::System.Web.UI.WebControls.DropDownList ddlBranch;
    protected global::System.Web.UI.WebControls.DropDownList ddlCla;
    protected global::System.Web.UI.WebControls.DropDownList ddlTerm;
    protected global::System.Web.UI.WebControls.DropDownList ddlassesment;
    protected global::System.Web.UI.WebControls.TextBox txtName;
    protected global::System.Web.UI.WebControls.TextBox txtReportName;
    protected global::System.Web.UI.WebControls.DropDownList ddlRoundMark;
    protected global::System.Web.UI.WebControls.DropDownList ddlRoundPlace;
    protected global::System.Web.UI.WebControls.TextBox txtPassPercent;
    protected global::System.Web.UI.WebControls.TextBox txtOrder;
    protected global::System.Web.UI.WebControls.DropDownList ddlBestAvgSum;
    protected global::System.Web.UI.WebControls.DropDownList ddlAddInTerm2;
    protected global::System.Web.UI.WebControls.DropDownList ddlAddInTerm3;
    protected global::System.Web.UI.WebControls.TextBox txtAnnualWtg;
    protected global::System.Web.UI.WebControls.Button BtnAddAssesment;
    protected global::System.Web.UI.WebControls.Button btnCOPY;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl light1;
    protected global::System.Web.UI.WebControls.Label lblfy;
    protected global::System.Web.UI.WebControls.Label lblfy1;
    protected global::System.Web.UI.WebControls.Button btnCOPY1;
}
