public partial class Masters_Employee_EmployeeReports
{
    protected global::System.Web.UI.WebControls.RadioButton RadioButton1;
    protected global::System.Web.UI.WebControls.Label Label1;
    protected global::System.Web.UI.WebControls.Panel Panel1;
    protected global::System.Web.UI.WebControls.Label lblBranch;
    protected global::System.Web.UI.WebControls.DropDownList ddlBranch;
    protected global::System.Web.UI.WebControls.Label lblServiceCategory;
    protected global::System.Web.UI.WebControls.DropDownList ddlServiceCategory;
    protected global::System.Web.UI.WebControls.Button btnPreview;
    protected global::System.Web.UI.WebControls.Button btnClose;
}
