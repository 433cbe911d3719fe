#pragma warning disable 1591

public partial class Payroll_PayHead
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl light;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl fade;
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.WebControls.Label lblmessage;
    protected global::System.Web.UI.WebControls.Label lblmsg;
    protected global::System.Web.UI.WebControls.Label lblRecordCount;
    protected global::System.Web.UI.WebControls.Label lblTotalSalary;
    protected global::System.Web.UI.WebControls.Label lblID;
    protected global::System.Web.UI.WebControls.Label lblEmpName;
    protected global::System.Web.UI.WebControls.DropDownList ddlBranchID;
    protected global::System.Web.UI.WebControls.DropDownList ddlPayGroup;
    protected global::System.Web.UI.WebControls.DropDownList ddlPayGroups;
    protected global::System.Web.UI.WebControls.DropDownList ddlEmployee;
    protected global::System.Web.UI.WebControls.DropDownList DDLPayCode;
    protected global::System.Web.UI.WebControls.DropDownList ddlInclude;
    protected global::System.Web.UI.WebControls.TextBox TxtSearch;
    protected global::System.Web.UI.WebControls.TextBox txtPageNo;
    protected global::System.Web.UI.WebControls.TextBox Txtcalender;
    protected global::System.Web.UI.WebControls.TextBox TxtPayEquation;
    protected global::System.Web.UI.WebControls.TextBox txtforequation;
    protected global::System.Web.UI.WebControls.TextBox TxtServerFormula;
    protected global::System.Web.UI.WebControls.RadioButton rbCommon;
    protected global::System.Web.UI.WebControls.GridView GridView1;
    protected global::System.Web.UI.WebControls.GridView GridView2;
    protected global::System.Web.UI.WebControls.GridView Gview;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.Button btnEquation;
}
