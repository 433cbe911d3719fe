#pragma warning disable 1591

public partial class _AssignDeptHead
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.WebControls.Label lblErrorMsg;
    protected global::System.Web.UI.WebControls.DropDownList ddlSerachBranch;
    protected global::System.Web.UI.WebControls.DropDownList ddlDeptSearch;
    protected global::System.Web.UI.WebControls.GridView grdClassShow;
    protected global::System.Web.UI.WebControls.Label lblRecordCount;
    protected global::System.Web.UI.WebControls.TextBox txtPageNo;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl fade;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl light;
    protected global::System.Web.UI.WebControls.DropDownList ddlBranch;
    protected global::System.Web.UI.WebControls.DropDownList ddlDept;
    protected global::System.Web.UI.WebControls.DropDownList ddlEmployee;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.Label lblMsg;
}
