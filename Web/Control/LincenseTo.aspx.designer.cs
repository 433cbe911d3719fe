#pragma warning disable 1591

public partial class Control_LincenseTo
{
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.WebControls.TextBox txtLicenceTo;
    protected global::System.Web.UI.WebControls.TextBox txtAddress;
    protected global::System.Web.UI.WebControls.TextBox txtContactNo;
    protected global::System.Web.UI.WebControls.TextBox txtEmail;
    protected global::System.Web.UI.WebControls.TextBox txtWebsite;
    protected global::System.Web.UI.WebControls.FileUpload FileUpload1;
    protected global::System.Web.UI.WebControls.Image imgBranchLogo;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.Button btnnotice;
    protected global::System.Web.UI.WebControls.Button btnassgn;
    protected global::System.Web.UI.WebControls.Button btnClientInfo;
    protected global::System.Web.UI.WebControls.Button btnFeePayMode;
    protected global::System.Web.UI.WebControls.Label lblmsg;
}
