#pragma warning disable 1591

public partial class Fees_AssignClassTeacher
{
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.WebControls.Label lblBranch;
    protected global::System.Web.UI.WebControls.DropDownList ddlbranch;
    protected global::System.Web.UI.WebControls.DropDownList ddlTeacherid;
    protected global::System.Web.UI.WebControls.DropDownList ddlclassid;
    protected global::System.Web.UI.WebControls.DropDownList ddInchargeID;
    protected global::System.Web.UI.WebControls.GridView grdLateFesMonth;
    protected global::System.Web.UI.WebControls.Label lblRecordCount;
    protected global::System.Web.UI.WebControls.TextBox txtPageNo;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl light;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl fade;
    protected global::System.Web.UI.WebControls.Label lblMessage;
    protected global::System.Web.UI.WebControls.DropDownList ddlBranchID;
    protected global::System.Web.UI.WebControls.DropDownList ddlTeacher;
    protected global::System.Web.UI.WebControls.DropDownList ddlclassTeacher;
    protected global::System.Web.UI.WebControls.DropDownList ddlClass;
    protected global::System.Web.UI.WebControls.DropDownList ddlSection;
    protected global::System.Web.UI.WebControls.DropDownList ddlIncharge;
    protected global::System.Web.UI.WebControls.Button btnSave;
}
