// Control fields of the page (class Masters_CustomReport, the custom report names page): the controls its code-behind uses.
public partial class Masters_CustomReport
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.WebControls.Label lblSearchMeassage;
    protected global::System.Web.UI.WebControls.Label lblShowMessage;
    protected global::System.Web.UI.WebControls.DropDownList ddlBranch;
    protected global::System.Web.UI.WebControls.DropDownList ddlSerachBranch;
    protected global::System.Web.UI.WebControls.TextBox txtPageNo;
    protected global::System.Web.UI.WebControls.TextBox SerachtxtRcptChqNo;
    protected global::System.Web.UI.WebControls.GridView grdMain;
    protected global::System.Web.UI.WebControls.Label lblRecordCount;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl light;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl fade;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.TextBox txtCode;
    protected global::System.Web.UI.WebControls.TextBox txtName;
    protected global::System.Web.UI.WebControls.TextBox txtRptName;
    protected global::System.Web.UI.WebControls.CheckBox Format1;
    protected global::System.Web.UI.WebControls.CheckBox Format2;
    protected global::System.Web.UI.WebControls.CheckBox Format3;
}
