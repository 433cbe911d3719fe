// Control fields of the page's markup (Web/Exam/SubjectGroup.aspx), as the code-behind uses them.
public partial class Exam_SubjectGroup
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.WebControls.Button btnSaveGroup;
    protected global::System.Web.UI.WebControls.DropDownList ddlSubIndicator;
    protected global::System.Web.UI.WebControls.DropDownList ddlType;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl fade;
    protected global::System.Web.UI.WebControls.GridView grdSubject;
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.WebControls.Label lblID;
    protected global::System.Web.UI.WebControls.Label lblMessage;
    protected global::System.Web.UI.WebControls.Label lblMsg;
    protected global::System.Web.UI.WebControls.Label lblRecordCount;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl light;
    protected global::System.Web.UI.WebControls.TextBox txtGroups;
    protected global::System.Web.UI.WebControls.TextBox txtOrders;
    protected global::System.Web.UI.WebControls.TextBox txtPageNo;
    protected global::System.Web.UI.WebControls.TextBox txtSearchSubGroupName;
}
