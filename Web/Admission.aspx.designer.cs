//------------------------------------------------------------------------------
// Control fields of Admission (the controls its code uses; markup in Web/).
//------------------------------------------------------------------------------

public partial class Admission {
    protected global::System.Web.UI.WebControls.Label Addmissiondet;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.DropDownList ddlCity;
    protected global::System.Web.UI.WebControls.DropDownList ddlState;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl Div1;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl Div2;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl fade;
    protected global::System.Web.UI.WebControls.FileUpload file_upload;
    protected global::System.Web.UI.WebControls.GridView grdShowAllStudent;
    protected global::System.Web.UI.WebControls.HiddenField HiddenID;
    protected global::System.Web.UI.WebControls.Label lblMessage;
    protected global::System.Web.UI.WebControls.Label lblMsgSearch;
    protected global::System.Web.UI.WebControls.Label lblShowMsg;
    protected global::System.Web.UI.WebControls.TextBox txContributionCanGive;
    protected global::System.Web.UI.WebControls.TextBox txtAdmissionNo;
    protected global::System.Web.UI.WebControls.TextBox txtAdmno;
    protected global::System.Web.UI.WebControls.TextBox txtAnyOtherInformation;
    protected global::System.Web.UI.WebControls.TextBox txtCompanyName;
    protected global::System.Web.UI.WebControls.TextBox txtContactNo;
    protected global::System.Web.UI.WebControls.TextBox txtDateOfBirth;
    protected global::System.Web.UI.WebControls.TextBox txtDesignation;
    protected global::System.Web.UI.WebControls.TextBox txtEmail;
    protected global::System.Web.UI.WebControls.TextBox txtFatherName;
    protected global::System.Web.UI.WebControls.TextBox txtFirstName;
    protected global::System.Web.UI.WebControls.TextBox txtInstitutionCountry;
    protected global::System.Web.UI.WebControls.TextBox txtInstitutionName;
    protected global::System.Web.UI.WebControls.TextBox txtLastName;
    protected global::System.Web.UI.WebControls.TextBox txtMF;
    protected global::System.Web.UI.WebControls.TextBox txtMob;
    protected global::System.Web.UI.WebControls.TextBox txtPincode;
    protected global::System.Web.UI.WebControls.TextBox txtPresentaddress;
    protected global::System.Web.UI.WebControls.TextBox txtQualification;
    protected global::System.Web.UI.WebControls.TextBox txtSpecialization;
}
