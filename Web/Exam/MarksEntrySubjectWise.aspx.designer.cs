// Control fields of the page's markup (Web/Exam/MarksEntrySubjectWise.aspx), as the code-behind uses them.
public partial class Exam_MarksEntrySubjectWise
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.WebControls.GridView GridMarksEnrty;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.CheckBox chkleaving;
    protected global::System.Web.UI.WebControls.DropDownList ddlBranch;
    protected global::System.Web.UI.WebControls.DropDownList ddlClass;
    protected global::System.Web.UI.WebControls.DropDownList ddlClassGroup;
    protected global::System.Web.UI.WebControls.DropDownList ddlRollNo;
    protected global::System.Web.UI.WebControls.DropDownList ddlTeacher;
    protected global::System.Web.UI.WebControls.DropDownList ddlUnit;
    protected global::System.Web.UI.WebControls.Label lblAdmNo;
    protected global::System.Web.UI.WebControls.Label lblAdmissionID;
    protected global::System.Web.UI.WebControls.Label lblAdmissionNo;
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.WebControls.Label lblName;
    protected global::System.Web.UI.WebControls.Label lblRecordCount;
    protected global::System.Web.UI.WebControls.Label lblStdName;
    protected global::System.Web.UI.WebControls.Label lblmsg;
}
