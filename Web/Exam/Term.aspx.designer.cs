#pragma warning disable 1591

public partial class Exam_Term
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.WebControls.GridView GridVeiwTerm;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl fade;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl light;
    protected global::System.Web.UI.WebControls.Label lblTermmsg;
    protected global::System.Web.UI.WebControls.Label lblID;
    protected global::System.Web.UI.WebControls.TextBox txtName;
    protected global::System.Web.UI.WebControls.DropDownList ddlRoundMark;
    protected global::System.Web.UI.WebControls.DropDownList ddlDecimalPoint;
    protected global::System.Web.UI.WebControls.DropDownList ddlPerDecimal;
    protected global::System.Web.UI.WebControls.DropDownList ddlpaiduptomonth;
    protected global::System.Web.UI.WebControls.TextBox txtAlert;
    protected global::System.Web.UI.WebControls.Button btnSaveTerm;
}
