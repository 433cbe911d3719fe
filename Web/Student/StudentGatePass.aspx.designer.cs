//------------------------------------------------------------------------------
// Control fields of Student_StudentGatePass (the controls its code uses; markup in Web/).
//------------------------------------------------------------------------------

public partial class Student_StudentGatePass {
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.WebControls.Button btnPrint;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.DropDownList ddlStatus;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl Div1;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl fade;
    protected global::System.Web.UI.WebControls.GridView grdShowAllGatePassStudent;
    protected global::System.Web.UI.WebControls.GridView grdShowAllStudent;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl Image_Upload;
    protected global::System.Web.UI.WebControls.Image imgStudent;
    protected global::System.Web.UI.WebControls.Label lblAdmissionID;
    protected global::System.Web.UI.WebControls.Label lblAuthPerson;
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.WebControls.Label lblErrormsg;
    protected global::System.Web.UI.WebControls.Label lblMobileNo;
    protected global::System.Web.UI.WebControls.Label lblOutTime;
    protected global::System.Web.UI.WebControls.Label lblPageName;
    protected global::System.Web.UI.WebControls.Label lblReceiverMobileNo;
    protected global::System.Web.UI.WebControls.Label lblreceiverPerson;
    protected global::System.Web.UI.WebControls.Label lblRecordCount;
    protected global::System.Web.UI.WebControls.Label lblShowMsg;
    protected global::System.Web.UI.WebControls.Label lblShowPageName;
    protected global::System.Web.UI.WebControls.Label lblStatus;
    protected global::System.Web.UI.WebControls.Label lblStuClass;
    protected global::System.Web.UI.WebControls.Label lblStuName;
    protected global::System.Web.UI.WebControls.Label lblStuSection;
    protected global::System.Web.UI.WebControls.Label lblStuStream;
    protected global::System.Web.UI.WebControls.Label lblSubject;
    protected global::System.Web.UI.WebControls.HiddenField lblTokenID;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl light;
    protected global::System.Web.UI.WebControls.FileUpload StudentPic;
    protected global::System.Web.UI.WebControls.TextBox txtAuthPerson;
    protected global::System.Web.UI.WebControls.TextBox txtDate;
    protected global::System.Web.UI.WebControls.TextBox txtOutTime;
    protected global::System.Web.UI.WebControls.TextBox txtPageNo;
    protected global::System.Web.UI.WebControls.TextBox txtReason;
    protected global::System.Web.UI.WebControls.TextBox txtReceiverMobileNo;
    protected global::System.Web.UI.WebControls.TextBox txtreceiverPerson;
    protected global::System.Web.UI.WebControls.TextBox txtSarchFatherName;
    protected global::System.Web.UI.WebControls.TextBox txtSearchAdmission;
    protected global::System.Web.UI.WebControls.TextBox txtSearchAdmnNo;
    protected global::System.Web.UI.WebControls.TextBox txtSearchStudentName;
    protected global::System.Web.UI.WebControls.TextBox txtSubject;
}
