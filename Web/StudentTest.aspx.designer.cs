//------------------------------------------------------------------------------
// Control fields of StudentTest (the page markup's server controls).
//------------------------------------------------------------------------------

public partial class StudentTest
{
    protected global::System.Web.UI.WebControls.Label lblTestName;
    protected global::System.Web.UI.WebControls.Label lblStudentName;
    protected global::System.Web.UI.WebControls.Repeater rptQuestions;
    protected global::System.Web.UI.WebControls.Button btnSubmit;
    protected global::System.Web.UI.WebControls.Label lblMsg;
}
