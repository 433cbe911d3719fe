// Controls of Reports/Account/AccountReportWizard.aspx used by its code (the account reports page;
// Reports_Student_StudentReportWizard is the student reports page).
public partial class Reports_Account_AccountReportWizard
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.WebControls.Label lblMsg;
    protected global::System.Web.UI.WebControls.RadioButton rbPayment;
    protected global::System.Web.UI.WebControls.RadioButton rbReceipt;
    protected global::System.Web.UI.WebControls.TextBox txtFromDate;
    protected global::System.Web.UI.WebControls.TextBox txtToDate;
    protected global::System.Web.UI.WebControls.Label lblMode;
    protected global::System.Web.UI.WebControls.DropDownList ddlMode;
    protected global::System.Web.UI.WebControls.Label lblLedger;
    protected global::System.Web.UI.WebControls.DropDownList ddlLedger;
}
