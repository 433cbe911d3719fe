//------------------------------------------------------------------------------
// Control fields of Parent_StudentInfo (the page markup's server controls).
//------------------------------------------------------------------------------

public partial class Parent_StudentInfo
{
    protected global::System.Web.UI.WebControls.Label lblDate;
    protected global::System.Web.UI.WebControls.Label lblSchoolName;
    protected global::System.Web.UI.WebControls.Label lblStudentName;
    protected global::System.Web.UI.WebControls.Label lblSname;
    protected global::System.Web.UI.WebControls.Label lblClass;
    protected global::System.Web.UI.WebControls.Label lblsec;
    protected global::System.Web.UI.WebControls.Label lblFY;
    protected global::System.Web.UI.WebControls.Label lblDOB;
    protected global::System.Web.UI.WebControls.Label lblAdmNo;
    protected global::System.Web.UI.WebControls.Label lblMobile;
    protected global::System.Web.UI.WebControls.Label lblclassid;
    protected global::System.Web.UI.WebControls.Label lblsectionid;
    protected global::System.Web.UI.WebControls.Label lblParents;
    protected global::System.Web.UI.WebControls.LinkButton lnkbtnPayFee;
    protected global::System.Web.UI.WebControls.LinkButton lnkbtnPaidFees;
    protected global::System.Web.UI.WebControls.LinkButton lnkbtnReportCard;
    protected global::System.Web.UI.WebControls.LinkButton lblChangePwd;
    protected global::System.Web.UI.WebControls.GridView grdShowLastFeeDetail;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl shortcutedit;
    protected global::System.Web.UI.WebControls.TextBox oldpswrd;
    protected global::System.Web.UI.WebControls.TextBox newpswrd;
    protected global::System.Web.UI.WebControls.TextBox newpswrd1;
    protected global::System.Web.UI.WebControls.Button btnpswrdsave;
    protected global::System.Web.UI.WebControls.Label Lblpswrd;
}
