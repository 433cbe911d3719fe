#pragma warning disable 1591

public partial class login {
    
    /// <summary>
    /// lblBranchName control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblBranchName;
    
    /// <summary>
    /// lblAddress2 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblAddress2;
    
    /// <summary>
    /// lblAddress control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblAddress;
    
    /// <summary>
    /// lblLicenceTo control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblLicenceTo;
    
    /// <summary>
    /// RbSchool control.
    /// </summary>
    protected global::System.Web.UI.WebControls.RadioButton RbSchool;
    
    /// <summary>
    /// RbResult control.
    /// </summary>
    protected global::System.Web.UI.WebControls.RadioButton RbResult;
    
    /// <summary>
    /// RbInventory control.
    /// </summary>
    protected global::System.Web.UI.WebControls.RadioButton RbInventory;
    
    /// <summary>
    /// RbLibrary control.
    /// </summary>
    protected global::System.Web.UI.WebControls.RadioButton RbLibrary;
    
    /// <summary>
    /// RbAttendance control.
    /// </summary>
    protected global::System.Web.UI.WebControls.RadioButton RbAttendance;
    
    /// <summary>
    /// RbPayroll control.
    /// </summary>
    protected global::System.Web.UI.WebControls.RadioButton RbPayroll;
    
    /// <summary>
    /// RbTimeTable control.
    /// </summary>
    protected global::System.Web.UI.WebControls.RadioButton RbTimeTable;
    
    /// <summary>
    /// Label7 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Label7;
    
    /// <summary>
    /// ddlFY control.
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList ddlFY;
    
    /// <summary>
    /// Label2 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Label2;
    
    /// <summary>
    /// txtUName control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtUName;
    
    /// <summary>
    /// Label8 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Label8;
    
    /// <summary>
    /// txtpwd control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtpwd;
    
    /// <summary>
    /// btnLogin control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Button btnLogin;
    
    /// <summary>
    /// lbldated control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lbldated;
    
    /// <summary>
    /// lblschool control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblschool;
    
    /// <summary>
    /// lblstatus control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblstatus;
    
    /// <summary>
    /// lblmmsg control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblmmsg;
    
    /// <summary>
    /// lblEmail control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblEmail;
    
    /// <summary>
    /// lblRMobile control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblRMobile;
    
    /// <summary>
    /// txtschoolemail control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtschoolemail;
    
    /// <summary>
    /// txtschoolcontact control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtschoolcontact;
    
    /// <summary>
    /// txtchairman control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtchairman;
    
    /// <summary>
    /// txtchairmanContact control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtchairmanContact;
    
    /// <summary>
    /// txtprincipal control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtprincipal;
    
    /// <summary>
    /// txtprincipalcontact control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtprincipalcontact;
    
    /// <summary>
    /// txtaccount control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtaccount;
    
    /// <summary>
    /// txtaccountcontact control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtaccountcontact;
    
    /// <summary>
    /// txtuser1 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtuser1;
    
    /// <summary>
    /// txtuser1contact control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtuser1contact;
    
    /// <summary>
    /// txtuser2 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtuser2;
    
    /// <summary>
    /// txtuser2contact control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtuser2contact;
    
    /// <summary>
    /// txtResult control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtResult;
    
    /// <summary>
    /// txtResultcontact control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtResultcontact;
    
    /// <summary>
    /// btnsaveform control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Button btnsaveform;
    
    /// <summary>
    /// lblmodifieddate control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblmodifieddate;
    
    /// <summary>
    /// f1 control.
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlForm f1;
}
