#pragma warning disable 1591

public partial class Exam_RolePermision
{
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.WebControls.DropDownList ddlRole;
    protected global::System.Web.UI.WebControls.DropDownList ddlModule;
    protected global::System.Web.UI.WebControls.GridView GridRolePermission;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.Button btnReset;
    protected global::System.Web.UI.WebControls.Label lblMsg;
}
