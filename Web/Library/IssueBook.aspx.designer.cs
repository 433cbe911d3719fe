//------------------------------------------------------------------------------
// Control fields of Library/IssueBook.aspx (class Library_IssueBook).
//------------------------------------------------------------------------------

public partial class Library_IssueBook
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl light;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl fade;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl Div1;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divEmpSearch;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl dvAdmiSearch;
    protected global::System.Web.UI.WebControls.DropDownList DDLEmployees;
    protected global::System.Web.UI.WebControls.DropDownList ddlBranchId;
    protected global::System.Web.UI.WebControls.DropDownList ddlClass;
    protected global::System.Web.UI.WebControls.DropDownList ddlSection;
    protected global::System.Web.UI.WebControls.TextBox txtSearch;
    protected global::System.Web.UI.WebControls.TextBox txtPagenoGo;
    protected global::System.Web.UI.WebControls.TextBox txtSearchAdmnNo;
    protected global::System.Web.UI.WebControls.TextBox txtSarchFatherName;
    protected global::System.Web.UI.WebControls.TextBox txtAdmissionIDEmpID;
    protected global::System.Web.UI.WebControls.TextBox txtAccesnNo;
    protected global::System.Web.UI.WebControls.TextBox txtbarcode;
    protected global::System.Web.UI.WebControls.TextBox txtIssueDate;
    protected global::System.Web.UI.WebControls.TextBox txtReturnDate;
    protected global::System.Web.UI.WebControls.RadioButton RbStudent;
    protected global::System.Web.UI.WebControls.RadioButton RbEmployee;
    protected global::System.Web.UI.WebControls.RadioButton RbStudentgrd;
    protected global::System.Web.UI.WebControls.RadioButton RbEmployeegrd;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.Button btnSaverecord;
    protected global::System.Web.UI.WebControls.Button btnSearch;
    protected global::System.Web.UI.WebControls.ImageButton imgbtnSearchS;
    protected global::System.Web.UI.WebControls.GridView grdBookIsssued;
    protected global::System.Web.UI.WebControls.GridView grdBIEmployee;
    protected global::System.Web.UI.WebControls.GridView grdShowAllStudent;
    protected global::System.Web.UI.WebControls.GridView grdWorkExpe;
    protected global::System.Web.UI.WebControls.GridView Gridstudentissue;
    protected global::System.Web.UI.WebControls.HiddenField hiddenTableData;
    protected global::System.Web.UI.WebControls.Image imgStudent;
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.WebControls.Label lblShowMsg;
    protected global::System.Web.UI.WebControls.Label lblMessage;
    protected global::System.Web.UI.WebControls.Label lblRecordCount;
    protected global::System.Web.UI.WebControls.Label lblAdmissionIDEmpID;
    protected global::System.Web.UI.WebControls.Label lblAdmno;
    protected global::System.Web.UI.WebControls.Label lblAdmID;
    protected global::System.Web.UI.WebControls.Label lblStudentName;
    protected global::System.Web.UI.WebControls.Label lblGender;
    protected global::System.Web.UI.WebControls.Label lblClass;
    protected global::System.Web.UI.WebControls.Label lblSection;
    protected global::System.Web.UI.WebControls.Label lblMobile;
    protected global::System.Web.UI.WebControls.Label lblEmail;
    protected global::System.Web.UI.WebControls.Label lblGroup;
    protected global::System.Web.UI.WebControls.Label lblBookName;
    protected global::System.Web.UI.WebControls.Label lblBookNames;
    protected global::System.Web.UI.WebControls.Label lblStatuss;
    protected global::System.Web.UI.WebControls.Label lblStatus;
    protected global::System.Web.UI.WebControls.Label lblAccessNo;
    protected global::System.Web.UI.WebControls.Label lblIssuable;
    protected global::System.Web.UI.WebControls.Label lblcategory;
    protected global::System.Web.UI.WebControls.Label lblSubject;
    protected global::System.Web.UI.WebControls.Label lblRackNo;
    protected global::System.Web.UI.WebControls.Label lblAuthorName;
    protected global::System.Web.UI.WebControls.Label lblBookID;
    protected global::System.Web.UI.WebControls.Label lblPrice;
    protected global::System.Web.UI.WebControls.Label Label2;
    protected global::System.Web.UI.WebControls.Label Label3;
    protected global::System.Web.UI.WebControls.Label Label4;
    protected global::System.Web.UI.WebControls.Label Label5;
    protected global::System.Web.UI.WebControls.Label Label6;
}
