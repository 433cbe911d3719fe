public partial class Fees_StudentLateFeeDate
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.WebControls.Label lblMessage;
    protected global::System.Web.UI.WebControls.TextBox txtSearch;
    protected global::System.Web.UI.WebControls.GridView grdStudentLateFes;
    protected global::System.Web.UI.WebControls.Label lblRecordCount;
    protected global::System.Web.UI.WebControls.TextBox txtPageNo;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl fade;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl Div1;
    protected global::System.Web.UI.WebControls.TextBox txtAdmissionNo;
    protected global::System.Web.UI.WebControls.Label lblName;
    protected global::System.Web.UI.WebControls.Label lblClass;
    protected global::System.Web.UI.WebControls.Label lblSection;
    protected global::System.Web.UI.WebControls.Label lblStream;
    protected global::System.Web.UI.WebControls.Label lblAdmissionID;
    protected global::System.Web.UI.WebControls.DropDownList ddlDate;
    protected global::System.Web.UI.WebControls.Button btnSave;
}
