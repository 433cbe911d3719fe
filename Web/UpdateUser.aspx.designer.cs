#pragma warning disable 1591

public partial class UpdateUser
{
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.WebControls.DropDownList ddlBranch;
    protected global::System.Web.UI.WebControls.DropDownList DDLdepartment;
    protected global::System.Web.UI.WebControls.DropDownList DDldesig;
    protected global::System.Web.UI.WebControls.DropDownList ddlUpdateItem;
    protected global::System.Web.UI.WebControls.DropDownList ddlCriteria;
    protected global::System.Web.UI.WebControls.CheckBox chkApplyAll;
    protected global::System.Web.UI.WebControls.CheckBox chkResetRollNo;
    protected global::System.Web.UI.WebControls.Button btnUpdate;
    protected global::System.Web.UI.WebControls.Button btnReset;
    protected global::System.Web.UI.WebControls.Label lblSearchMeassage;
    protected global::System.Web.UI.WebControls.GridView grdMain;
    protected global::System.Web.UI.WebControls.Label lblRecordCount;
}
