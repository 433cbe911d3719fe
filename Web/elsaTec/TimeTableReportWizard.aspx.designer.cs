// Controls of elsaTec/TimeTableReportWizard.aspx used by its code.
public partial class elsaTec_TimeTableReportWizard
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.WebControls.Label lblMessage;
    protected global::System.Web.UI.WebControls.RadioButton rbTeacherList;
    protected global::System.Web.UI.WebControls.RadioButton rbSubjectList;
    protected global::System.Web.UI.WebControls.RadioButton rbClassTimeTable;
    protected global::System.Web.UI.WebControls.RadioButton rbTeacherTimeTable;
    protected global::System.Web.UI.WebControls.RadioButton rbFreePeriodSummary;
    protected global::System.Web.UI.WebControls.DropDownList ddlClass;
    protected global::System.Web.UI.WebControls.DropDownList ddlSection;
    protected global::System.Web.UI.WebControls.DropDownList ddlTeacher;
}
