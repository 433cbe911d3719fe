//------------------------------------------------------------------------------
// Control fields of Parent_Default (the page markup's server controls).
//------------------------------------------------------------------------------

public partial class Parent_Default
{
    protected global::System.Web.UI.WebControls.Label lblStudentName;
    protected global::System.Web.UI.WebControls.Label lblSchoolName;
    protected global::System.Web.UI.WebControls.HiddenField hdnBranchType;
    protected global::System.Web.UI.WebControls.DropDownList ddlFeedGroup;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divSubjectTeahcer;
    protected global::System.Web.UI.WebControls.DropDownList ddlSubject;
    protected global::System.Web.UI.WebControls.DropDownList ddlTeacher;
    protected global::System.Web.UI.WebControls.GridView grdEventShow;
    protected global::System.Web.UI.WebControls.GridView grdEventShow1;
    protected global::System.Web.UI.WebControls.GridView grdEventShow2;
    protected global::System.Web.UI.WebControls.Button btnsubmit;
    protected global::System.Web.UI.WebControls.Label lblMsg;
}
