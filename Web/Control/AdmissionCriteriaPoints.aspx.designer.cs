#pragma warning disable 1591

public partial class Control_AdmissionCriteriaPoints
{
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.WebControls.Label lblErrormsg;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.WebControls.DropDownList ddlSerachBranch;
    protected global::System.Web.UI.WebControls.GridView grdLateFee;
    protected global::System.Web.UI.WebControls.Label lblRecordCount;
    protected global::System.Web.UI.WebControls.TextBox txtPageNo;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl fade;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl light;
    protected global::System.Web.UI.WebControls.DropDownList ddlBranch;
    protected global::System.Web.UI.WebControls.TextBox txtShortName;
    protected global::System.Web.UI.WebControls.TextBox txtCriteriaName;
    protected global::System.Web.UI.WebControls.TextBox txtPoints;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.Button btnReset;
    protected global::System.Web.UI.WebControls.Label lblShowMsg;
}
