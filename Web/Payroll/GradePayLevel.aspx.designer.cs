#pragma warning disable 1591

public partial class Payroll_GradePayLevel
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl light;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl fade;
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.WebControls.Label lblErrormsg;
    protected global::System.Web.UI.WebControls.Label Lblmessage;
    protected global::System.Web.UI.WebControls.Label lblRecordCount;
    protected global::System.Web.UI.WebControls.TextBox TxtCode;
    protected global::System.Web.UI.WebControls.TextBox Txtdescription;
    protected global::System.Web.UI.WebControls.TextBox txtBasicSalary;
    protected global::System.Web.UI.WebControls.TextBox txtNextIncrement;
    protected global::System.Web.UI.WebControls.TextBox TxtSearch;
    protected global::System.Web.UI.WebControls.TextBox txtPageNo;
    protected global::System.Web.UI.WebControls.DropDownList ddlIncrementRound;
    protected global::System.Web.UI.WebControls.HiddenField hdGradeId;
    protected global::System.Web.UI.WebControls.GridView GridView1;
    protected global::System.Web.UI.WebControls.Button Btnsave;
}
