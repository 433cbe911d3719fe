#pragma warning disable 1591

public partial class Exam_SubjectIndicator
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.WebControls.Label lblMessage;
    protected global::System.Web.UI.WebControls.Label lblMsg;
    protected global::System.Web.UI.WebControls.DropDownList DdlIndicatorGroup;
    protected global::System.Web.UI.WebControls.DropDownList ddlSubName;
    protected global::System.Web.UI.WebControls.GridView grdViewSubIndicator;
    protected global::System.Web.UI.WebControls.Label lblRecordCount;
    protected global::System.Web.UI.WebControls.TextBox txtPageNo;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl fade;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl light;
    protected global::System.Web.UI.WebControls.Label lblID;
    protected global::System.Web.UI.WebControls.DropDownList ddlindgroup;
    protected global::System.Web.UI.WebControls.DropDownList ddlSubject;
    protected global::System.Web.UI.WebControls.TextBox txtIndicatorCode;
    protected global::System.Web.UI.WebControls.TextBox txtIndicatorDesc;
    protected global::System.Web.UI.WebControls.TextBox txtWeightage;
    protected global::System.Web.UI.WebControls.Button btnSave;
}
