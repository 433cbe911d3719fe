//------------------------------------------------------------------------------
// Control fields of Parent_ICard (the page markup's server controls).
//------------------------------------------------------------------------------

public partial class Parent_ICard
{
    protected global::System.Web.UI.WebControls.Image imgBranchLogo;
    protected global::System.Web.UI.WebControls.Label lblSchoolName;
    protected global::System.Web.UI.WebControls.Label lblSchoolAdd;
    protected global::System.Web.UI.WebControls.Image studnetimg;
    protected global::System.Web.UI.WebControls.Label lblStudentName;
    protected global::System.Web.UI.WebControls.Label lblClass;
    protected global::System.Web.UI.WebControls.Label lblsec;
    protected global::System.Web.UI.WebControls.Label lblFY;
    protected global::System.Web.UI.WebControls.Label lblDOB;
    protected global::System.Web.UI.WebControls.Label lblAdmNo;
    protected global::System.Web.UI.WebControls.Label lblMobile;
    protected global::System.Web.UI.WebControls.Label lblFatherName;
    protected global::System.Web.UI.WebControls.Image imgFather;
    protected global::System.Web.UI.WebControls.Label lblMotherName;
    protected global::System.Web.UI.WebControls.Image imgMother;
    protected global::System.Web.UI.WebControls.Label lblAddress;
    protected global::System.Web.UI.WebControls.Label lblTransport;
}
