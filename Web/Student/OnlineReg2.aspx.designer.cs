// Control fields of Student_OnlineReg2 (Web/Student/OnlineReg2.aspx): the controls its code uses.

public partial class Student_OnlineReg2
{
    protected global::System.Web.UI.WebControls.Button btnPrintInfo;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.Button btnReset;
    protected global::System.Web.UI.WebControls.CheckBox chkDeclearation;
    protected global::System.Web.UI.WebControls.DropDownList ddlFY;
    protected global::System.Web.UI.WebControls.DropDownList ddlBranchID;
    protected global::System.Web.UI.WebControls.DropDownList ddlClass;
    protected global::System.Web.UI.WebControls.DropDownList ddlFather;
    protected global::System.Web.UI.WebControls.DropDownList ddlMother;
    protected global::System.Web.UI.WebControls.DropDownList ddlCity;
    protected global::System.Web.UI.WebControls.DropDownList ddlpCity;
    protected global::System.Web.UI.WebControls.DropDownList ddlState;
    protected global::System.Web.UI.WebControls.DropDownList ddlpState;
    protected global::System.Web.UI.WebControls.DropDownList ddlOccupation;
    protected global::System.Web.UI.WebControls.DropDownList ddl1Occupation;
    protected global::System.Web.UI.WebControls.DropDownList ddlReligionID;
    protected global::System.Web.UI.WebControls.DropDownList ddlBloodGroupID;
    protected global::System.Web.UI.WebControls.DropDownList ddlAdmissionCategory;
    protected global::System.Web.UI.WebControls.DropDownList ddlCategory;
    protected global::System.Web.UI.WebControls.FileUpload file_upload;
    protected global::System.Web.UI.WebControls.FileUpload file_father;
    protected global::System.Web.UI.WebControls.FileUpload file_mother;
    protected global::System.Web.UI.WebControls.FileUpload file_Gaurdiaan;
    protected global::System.Web.UI.WebControls.FileUpload file_Doc7;
    protected global::System.Web.UI.WebControls.FileUpload file_Doc8;
    protected global::System.Web.UI.WebControls.FileUpload file_Doc9;
    protected global::System.Web.UI.WebControls.FileUpload file_Doc10;
    protected global::System.Web.UI.WebControls.FileUpload file_Doc11;
    protected global::System.Web.UI.WebControls.FileUpload file_Doc12;
    protected global::System.Web.UI.WebControls.FileUpload file_Doc13;
    protected global::System.Web.UI.WebControls.HiddenField hfDOBInWords;
    protected global::System.Web.UI.WebControls.RadioButton rbMale;
    protected global::System.Web.UI.WebControls.RadioButton rbFemale;
    protected global::System.Web.UI.WebControls.TextBox txtFirstName;
    protected global::System.Web.UI.WebControls.TextBox txtLastName;
    protected global::System.Web.UI.WebControls.TextBox txtDateOfBirth;
    protected global::System.Web.UI.WebControls.TextBox txtdistanctinkm;
    protected global::System.Web.UI.WebControls.TextBox txtContactNo;
    protected global::System.Web.UI.WebControls.TextBox txtEmail;
    protected global::System.Web.UI.WebControls.TextBox txtSMSALERT;
    protected global::System.Web.UI.WebControls.TextBox txtAdhaStNo;
    protected global::System.Web.UI.WebControls.TextBox txtPresentaddress;
    protected global::System.Web.UI.WebControls.TextBox txtPincode;
    protected global::System.Web.UI.WebControls.TextBox txtpaddress;
    protected global::System.Web.UI.WebControls.TextBox txtPpincode;
    protected global::System.Web.UI.WebControls.TextBox txtFatherName;
    protected global::System.Web.UI.WebControls.TextBox txtFatherMobNo;
    protected global::System.Web.UI.WebControls.TextBox txtFEmail;
    protected global::System.Web.UI.WebControls.TextBox txtAdharFathNo;
    protected global::System.Web.UI.WebControls.TextBox txtMotherName;
    protected global::System.Web.UI.WebControls.TextBox txtMobileNo;
    protected global::System.Web.UI.WebControls.TextBox txtMEmail;
    protected global::System.Web.UI.WebControls.TextBox txtAdharMothNo;
}
