// Controls of elsaTec/loginnew.aspx used by its code.
public partial class elsaTec_loginnew
{
    protected global::System.Web.UI.WebControls.Label lblBranchName;
    protected global::System.Web.UI.WebControls.Label lblLicenceTo;
    protected global::System.Web.UI.WebControls.Label lblAddress;
    protected global::System.Web.UI.WebControls.Label lblAddress2;
    protected global::System.Web.UI.WebControls.Label lblschool;
    protected global::System.Web.UI.WebControls.Label lbldated;
    protected global::System.Web.UI.WebControls.Label lblstatus;
    protected global::System.Web.UI.WebControls.Label Label3;
    protected global::System.Web.UI.WebControls.Label Label9;
    protected global::System.Web.UI.WebControls.Label Label5;
    protected global::System.Web.UI.WebControls.Image Schlogo;
    protected global::System.Web.UI.WebControls.DropDownList ddlFY;
    protected global::System.Web.UI.WebControls.TextBox txtUName;
    protected global::System.Web.UI.WebControls.TextBox txtpwd;
    protected global::System.Web.UI.WebControls.RadioButton RbSchool;
    protected global::System.Web.UI.WebControls.RadioButton RbResult;
    protected global::System.Web.UI.WebControls.RadioButton RbLibrary;
    protected global::System.Web.UI.WebControls.RadioButton RbPayroll;
    protected global::System.Web.UI.WebControls.RadioButton RbAttendance;
    protected global::System.Web.UI.WebControls.RadioButton RbInventory;
    protected global::System.Web.UI.WebControls.RadioButton RbTimeTable;
}
