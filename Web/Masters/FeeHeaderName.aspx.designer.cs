public partial class Masters_FeeHeaderName
{
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.WebControls.Label lblErrormsg;
    protected global::System.Web.UI.WebControls.Label lblShowMsg;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.WebControls.DropDownList ddlSerachBranch;
    protected global::System.Web.UI.WebControls.TextBox txtSearchHeaderName;
    protected global::System.Web.UI.WebControls.GridView grdshowHeaderFee;
    protected global::System.Web.UI.WebControls.Label lblRecordCount;
    protected global::System.Web.UI.WebControls.TextBox txtPageNo;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl fade;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl light;
    protected global::System.Web.UI.WebControls.DropDownList ddlBranch;
    protected global::System.Web.UI.WebControls.TextBox txtName;
    protected global::System.Web.UI.WebControls.TextBox txtShortCode;
    protected global::System.Web.UI.WebControls.DropDownList ddlAdmCharge;
    protected global::System.Web.UI.WebControls.DropDownList ddlOptional;
    protected global::System.Web.UI.WebControls.TextBox txtOrder;
    protected global::System.Web.UI.WebControls.DropDownList ddlShowInReceipt;
    protected global::System.Web.UI.WebControls.DropDownList ddlEditConcession;
    protected global::System.Web.UI.WebControls.DropDownList ddlEditFee;
    protected global::System.Web.UI.WebControls.Button btnSave;
}
