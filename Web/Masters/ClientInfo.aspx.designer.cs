#pragma warning disable 1591

public partial class Student_ClientInfo
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl light;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl light2;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl fade;
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.WebControls.Label lblMessage;
    protected global::System.Web.UI.WebControls.Label lblRecordCount;
    protected global::System.Web.UI.WebControls.Label lbID;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.DropDownList ddlBranch;
    protected global::System.Web.UI.WebControls.DropDownList ddlModul;
    protected global::System.Web.UI.WebControls.DropDownList ddlMonthYear;
    protected global::System.Web.UI.WebControls.DropDownList ddlPaymentType;
    protected global::System.Web.UI.WebControls.GridView grdMaster;
    protected global::System.Web.UI.WebControls.RadioButton rbPaid;
    protected global::System.Web.UI.WebControls.TextBox txtSearch;
    protected global::System.Web.UI.WebControls.TextBox txtPageNo;
    protected global::System.Web.UI.WebControls.TextBox txtClientCode;
    protected global::System.Web.UI.WebControls.TextBox txtClientName;
    protected global::System.Web.UI.WebControls.TextBox txtDBName;
    protected global::System.Web.UI.WebControls.TextBox txtlogo;
    protected global::System.Web.UI.WebControls.TextBox txtExpiredDate;
    protected global::System.Web.UI.WebControls.TextBox txtMsg;
    protected global::System.Web.UI.WebControls.TextBox txtMerchantId;
    protected global::System.Web.UI.WebControls.TextBox txtUsername;
    protected global::System.Web.UI.WebControls.TextBox txtPassword;
    protected global::System.Web.UI.WebControls.TextBox txtAPIkey;
    protected global::System.Web.UI.WebControls.TextBox txtPrivate_Key;
    protected global::System.Web.UI.WebControls.TextBox txtSUCCESS_URL;
    protected global::System.Web.UI.WebControls.TextBox txtContactNo;
    protected global::System.Web.UI.WebControls.TextBox txtEmail;
    protected global::System.Web.UI.WebControls.TextBox txtOwnerName;
    protected global::System.Web.UI.WebControls.TextBox txtOwnerContact;
    protected global::System.Web.UI.WebControls.TextBox txtPrincipalName;
    protected global::System.Web.UI.WebControls.TextBox txtPrincipalContact;
    protected global::System.Web.UI.WebControls.TextBox txtAccountUser;
    protected global::System.Web.UI.WebControls.TextBox txtAccountContact;
    protected global::System.Web.UI.WebControls.TextBox txtUser1;
    protected global::System.Web.UI.WebControls.TextBox txtUser1contact;
    protected global::System.Web.UI.WebControls.TextBox txtUser2;
    protected global::System.Web.UI.WebControls.TextBox txtUser2contact;
    protected global::System.Web.UI.WebControls.TextBox txtFClient;
    protected global::System.Web.UI.WebControls.TextBox txtFDated;
    protected global::System.Web.UI.WebControls.TextBox txtFFeedback;
    protected global::System.Web.UI.WebControls.TextBox txtFUser;
    protected global::System.Web.UI.WebControls.TextBox txtFContectNo;
}
