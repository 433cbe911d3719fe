public partial class CreateNotes
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.WebControls.Label lblErrorMsg;
    protected global::System.Web.UI.WebControls.Label lblMsg;
    protected global::System.Web.UI.WebControls.GridView grdEventShow;
    protected global::System.Web.UI.WebControls.Label lblRecordCount;
    protected global::System.Web.UI.WebControls.TextBox txtPageNo;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl fade;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl light;
    protected global::System.Web.UI.WebControls.DropDownList ddlBranch;
    protected global::System.Web.UI.WebControls.DropDownList ddlClass;
    protected global::System.Web.UI.WebControls.DropDownList ddlSection;
    protected global::System.Web.UI.WebControls.DropDownList ddlSubject;
    protected global::System.Web.UI.WebControls.TextBox txtTitle;
    protected global::System.Web.UI.WebControls.TextBox txtUrl;
    protected global::WebFormsStandIn.FileUpload FileUpload5;
    protected global::System.Web.UI.WebControls.GridView GridViewFiles;
    protected global::System.Web.UI.WebControls.Button btnUploadDocuments;
}
