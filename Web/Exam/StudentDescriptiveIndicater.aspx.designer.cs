public partial class Exam_StudentDescriptiveIndicater
{
    protected global::System.Web.UI.WebControls.Label lblPermission;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.WebControls.DropDownList ddlBranch;
    protected global::System.Web.UI.WebControls.DropDownList ddlTeacher;
    protected global::System.Web.UI.WebControls.DropDownList ddlClass;
    protected global::System.Web.UI.WebControls.DropDownList ddlTerm;
    protected global::System.Web.UI.WebControls.DropDownList ddlGroup;
    protected global::System.Web.UI.WebControls.DropDownList ddlSubject;
    protected global::System.Web.UI.WebControls.DropDownList ddlRollNo;
    protected global::System.Web.UI.WebControls.Label lblName;
    protected global::System.Web.UI.WebControls.Label lblAdmissionNo;
    protected global::System.Web.UI.WebControls.Label lblAdmissionID;
    protected global::System.Web.UI.WebControls.DropDownList ddlGrade;
    protected global::System.Web.UI.WebControls.GridView GridIndicatorEntry;
    protected global::System.Web.UI.WebControls.TextBox txtCount;
    protected global::System.Web.UI.WebControls.TextBox txtIndicatorDesc;
    protected global::System.Web.UI.WebControls.Label lblMsg;
}
