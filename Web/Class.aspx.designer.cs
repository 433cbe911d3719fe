#pragma warning disable 1591

public partial class _Class
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.WebControls.Label lblErrorMsg;
    protected global::System.Web.UI.WebControls.DropDownList ddlSerachBranch;
    protected global::System.Web.UI.WebControls.DropDownList ddlClassGroupSearch;
    protected global::System.Web.UI.WebControls.GridView grdClassShow;
    protected global::System.Web.UI.WebControls.Label lblRecordCount;
    protected global::System.Web.UI.WebControls.TextBox txtPageNo;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl fade;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl light;
    protected global::System.Web.UI.WebControls.DropDownList ddlBranch;
    protected global::System.Web.UI.WebControls.DropDownList ddlClassGroup;
    protected global::System.Web.UI.WebControls.TextBox txtClass;
    protected global::System.Web.UI.WebControls.TextBox txtClassinWord;
    protected global::System.Web.UI.WebControls.TextBox txtOrderID;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.Label lblMsg;
}
