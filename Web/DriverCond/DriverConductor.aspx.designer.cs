//------------------------------------------------------------------------------
// Control fields of DriverCond_DriverConductor (the controls its code uses; markup in Web/).
//------------------------------------------------------------------------------

public partial class DriverCond_DriverConductor {
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.DropDownList ddlBloodGroup;
    protected global::System.Web.UI.WebControls.DropDownList ddlCity;
    protected global::System.Web.UI.WebControls.DropDownList ddlPerCity;
    protected global::System.Web.UI.WebControls.DropDownList ddlPerState;
    protected global::System.Web.UI.WebControls.DropDownList ddlState;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl fade;
    protected global::System.Web.UI.WebControls.FileUpload file_upload;
    protected global::System.Web.UI.WebControls.GridView grdCond_Driver;
    protected global::System.Web.UI.WebControls.Image imgEmp;
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.WebControls.Label lblerrormsg;
    protected global::System.Web.UI.WebControls.Label lblID;
    protected global::System.Web.UI.WebControls.Label lblmsg;
    protected global::System.Web.UI.WebControls.Label lblRecordCount;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl light;
    protected global::System.Web.UI.WebControls.RadioButton rbPdriver;
    protected global::System.Web.UI.WebControls.RadioButton rbSdriver;
    protected global::System.Web.UI.WebControls.TextBox txtAddress;
    protected global::System.Web.UI.WebControls.TextBox txtAdharCard;
    protected global::System.Web.UI.WebControls.TextBox txtContactNo;
    protected global::System.Web.UI.WebControls.TextBox txtDob;
    protected global::System.Web.UI.WebControls.TextBox txtdoj;
    protected global::System.Web.UI.WebControls.TextBox txtFather;
    protected global::System.Web.UI.WebControls.TextBox txtIssueDate;
    protected global::System.Web.UI.WebControls.TextBox txtIssuingAuthority;
    protected global::System.Web.UI.WebControls.TextBox txtLicenceNo;
    protected global::System.Web.UI.WebControls.TextBox txtMobileNo;
    protected global::System.Web.UI.WebControls.TextBox txtName;
    protected global::System.Web.UI.WebControls.TextBox txtPageNo;
    protected global::System.Web.UI.WebControls.TextBox txtPanCard;
    protected global::System.Web.UI.WebControls.TextBox txtPerAddress;
    protected global::System.Web.UI.WebControls.TextBox txtPerPineCode;
    protected global::System.Web.UI.WebControls.TextBox txtPineCode;
    protected global::System.Web.UI.WebControls.TextBox txtSearch;
    protected global::System.Web.UI.WebControls.TextBox txtValidity;
}
