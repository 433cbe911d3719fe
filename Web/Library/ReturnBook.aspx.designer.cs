//------------------------------------------------------------------------------
// Control fields of Library_ReturnBook (Web/Library/ReturnBook.aspx).
//------------------------------------------------------------------------------

public partial class Library_ReturnBook
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.WebControls.Label lblShowMsg;
    protected global::System.Web.UI.WebControls.RadioButton RbStudent;
    protected global::System.Web.UI.WebControls.RadioButton RbEmployee;
    protected global::System.Web.UI.WebControls.DropDownList ddlBranchId;
    protected global::System.Web.UI.WebControls.DropDownList ddlClass;
    protected global::System.Web.UI.WebControls.DropDownList ddlSection;
    protected global::System.Web.UI.WebControls.TextBox txtSearch;
    protected global::System.Web.UI.WebControls.ImageButton ImgSearch;
    protected global::System.Web.UI.WebControls.GridView grdRetrunBookStudent;
    protected global::System.Web.UI.WebControls.GridView grdReturnBookEmp;
    protected global::System.Web.UI.WebControls.Label lblRecordCount;
    protected global::System.Web.UI.WebControls.ImageButton btnPrev;
    protected global::System.Web.UI.WebControls.ImageButton btnNext;
    protected global::System.Web.UI.WebControls.TextBox txtPagenoGo;
    protected global::System.Web.UI.WebControls.Button btnGo;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl light;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl fade;
    protected global::System.Web.UI.WebControls.ImageButton imgClose;
    protected global::System.Web.UI.WebControls.Label lblEmployeeName;
    protected global::System.Web.UI.WebControls.DropDownList ddlEmployee;
    protected global::System.Web.UI.WebControls.Label Label2;
    protected global::System.Web.UI.WebControls.Label Label3;
    protected global::System.Web.UI.WebControls.Label Label4;
    protected global::System.Web.UI.WebControls.Label Label5;
    protected global::System.Web.UI.WebControls.Label Label6;
    protected global::System.Web.UI.WebControls.Label lblAdmissionid;
    protected global::System.Web.UI.WebControls.Label lblStudentName;
    protected global::System.Web.UI.WebControls.Label lblClass;
    protected global::System.Web.UI.WebControls.Label lblSection;
    protected global::System.Web.UI.WebControls.Label lblGender;
    protected global::System.Web.UI.WebControls.Label lblAdmID;
    protected global::System.Web.UI.WebControls.Label lblBookName;
    protected global::System.Web.UI.WebControls.TextBox txtIssueDate;
    protected global::System.Web.UI.WebControls.TextBox txtReturnDate;
    protected global::System.Web.UI.WebControls.TextBox txtAccesnNo;
    protected global::System.Web.UI.WebControls.TextBox txtbarcode;
    protected global::System.Web.UI.WebControls.Label lblFine;
    protected global::System.Web.UI.WebControls.TextBox txtFine;
    protected global::System.Web.UI.WebControls.Label lblDiscount;
    protected global::System.Web.UI.WebControls.TextBox txtDiscount;
    protected global::System.Web.UI.WebControls.TextBox txtDiscountReason;
    protected global::System.Web.UI.WebControls.Label lblPaidFine;
    protected global::System.Web.UI.WebControls.TextBox txtPaidFine;
    protected global::System.Web.UI.WebControls.Label lblDueFine;
    protected global::System.Web.UI.WebControls.TextBox txtDueFine;
    protected global::System.Web.UI.WebControls.Label lblAdvanceFine;
    protected global::System.Web.UI.WebControls.TextBox txtAdvanceFine;
    protected global::System.Web.UI.WebControls.HiddenField hdnAmountAfterDiscount;
    protected global::System.Web.UI.WebControls.DropDownList ddlBookStatus;
    protected global::System.Web.UI.WebControls.TextBox txtBookReturnDate;
    protected global::System.Web.UI.WebControls.Button btnSubmit;
    protected global::System.Web.UI.WebControls.Label lblMessage;
}
