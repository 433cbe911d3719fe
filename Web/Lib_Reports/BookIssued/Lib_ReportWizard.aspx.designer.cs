//------------------------------------------------------------------------------
// Controls of Lib_Reports/BookIssued/Lib_ReportWizard.aspx used by its code.
//------------------------------------------------------------------------------

public partial class Lib_Reports_BookIssued_Lib_ReportWizard
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.WebControls.Label lblMsg;
    protected global::System.Web.UI.WebControls.RadioButton RbBookIssuedStud;
    protected global::System.Web.UI.WebControls.RadioButton RbBookIssuedEmp;
    protected global::System.Web.UI.WebControls.RadioButton RbBookReturned;
    protected global::System.Web.UI.WebControls.RadioButton RbItemList;
    protected global::System.Web.UI.WebControls.RadioButton RbDueAdvance;
    protected global::System.Web.UI.WebControls.RadioButton RbEmpBookReturned;
    protected global::System.Web.UI.WebControls.Label lblFromDate;
    protected global::System.Web.UI.WebControls.TextBox txtFromDate;
    protected global::System.Web.UI.WebControls.Label lblToDate;
    protected global::System.Web.UI.WebControls.TextBox txtToDate;
    protected global::System.Web.UI.WebControls.Label lblType;
    protected global::System.Web.UI.WebControls.DropDownList ddlType;
    protected global::System.Web.UI.WebControls.Label lblSubject;
    protected global::System.Web.UI.WebControls.DropDownList ddlSubject;
    protected global::System.Web.UI.WebControls.Label lblStatus;
    protected global::System.Web.UI.WebControls.DropDownList ddlStatus;
    protected global::System.Web.UI.WebControls.DropDownList ddlBranch;
    protected global::System.Web.UI.WebControls.GridView grdClass;
    protected global::System.Web.UI.WebControls.GridView grdSection;
}
