public partial class Student_AdmissionEnq
{
    protected global::System.Web.UI.WebControls.Label lblBranchName;
    protected global::System.Web.UI.WebControls.Label lblLicenceTo;
    protected global::System.Web.UI.WebControls.Label lblAddress;
    protected global::System.Web.UI.WebControls.Label lblAddress2;
    protected global::System.Web.UI.WebControls.DropDownList ddlFY;
    protected global::System.Web.UI.WebControls.DropDownList ddlBranchID;
    protected global::System.Web.UI.WebControls.TextBox txtStuName;
    protected global::System.Web.UI.WebControls.DropDownList ddlClasss;
    protected global::System.Web.UI.WebControls.TextBox txtDateOfBirth;
    protected global::System.Web.UI.WebControls.TextBox txtCurSchool;
    protected global::System.Web.UI.WebControls.TextBox txtFatherName;
    protected global::System.Web.UI.WebControls.TextBox txtEaddress;
    protected global::System.Web.UI.WebControls.TextBox txtSMSALERT;
    protected global::System.Web.UI.WebControls.TextBox txtRefBy;
    protected global::System.Web.UI.WebControls.Button btnSave;
}
