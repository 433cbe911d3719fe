public partial class Masters_FeeStructure
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.WebControls.ImageButton ImgSearch;
    protected global::System.Web.UI.WebControls.Label Label2;
    protected global::System.Web.UI.WebControls.Button btnCOPY1;
    protected global::System.Web.UI.WebControls.Button btnSCopy;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.DropDownList ddlBranch;
    protected global::System.Web.UI.WebControls.DropDownList ddlClassSearch;
    protected global::System.Web.UI.WebControls.DropDownList ddlFeeGroupID;
    protected global::System.Web.UI.WebControls.DropDownList ddlFeeHeader;
    protected global::System.Web.UI.WebControls.DropDownList ddlSerachBranch;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl fade;
    protected global::System.Web.UI.WebControls.GridView grdFeeStructure;
    protected global::System.Web.UI.WebControls.GridView grdMonth;
    protected global::System.Web.UI.WebControls.ImageButton imgbtnSearchOneAdmission;
    protected global::System.Web.UI.WebControls.Label lblCfy;
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.WebControls.Label lblErrormsg;
    protected global::System.Web.UI.WebControls.Label lblMessage;
    protected global::System.Web.UI.WebControls.Label lblRecordCount;
    protected global::System.Web.UI.WebControls.Label lblShowMsg;
    protected global::System.Web.UI.WebControls.Label lblfy;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl light;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl light1;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl lightNew;
    protected global::System.Web.UI.WebControls.TextBox txtAdmissionNo;
    protected global::System.Web.UI.WebControls.TextBox txtPageNo;
    protected global::System.Web.UI.WebControls.TextBox txtSearchAdmissionNo;
}
