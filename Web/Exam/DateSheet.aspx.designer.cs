public partial class Exam_DateSheet
{
    protected global::System.Web.UI.WebControls.Label lblpermission;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.WebControls.DropDownList ddlBranch;
    protected global::System.Web.UI.WebControls.DropDownList ddlSymbolType;
    protected global::System.Web.UI.WebControls.TextBox TxtSearch;
    protected global::System.Web.UI.WebControls.GridView grdholiday;
    protected global::System.Web.UI.WebControls.Label LblRecord;
    protected global::System.Web.UI.WebControls.TextBox txtPageNo;
    protected global::System.Web.UI.WebControls.Label lblErrormsg;
    protected global::System.Web.UI.WebControls.Label lblmsg;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl Div1;
    protected global::System.Web.UI.WebControls.Label lblMsgSearch;
    protected global::System.Web.UI.WebControls.Label lblShoMsg;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl fade;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl light;
    protected global::System.Web.UI.WebControls.Label LblMessage;
    protected global::System.Web.UI.WebControls.DropDownList ddlBranchID;
    protected global::System.Web.UI.WebControls.DropDownList ddlSymbol;
    protected global::System.Web.UI.WebControls.TextBox TxtExamName;
    protected global::System.Web.UI.WebControls.TextBox TxtCalendarFromDate;
    protected global::System.Web.UI.WebControls.TextBox TxtCalendarToDate;
    protected global::AjaxControlToolkit.CalendarExtender TxtCalendarToDate_CalendarExtender;
    protected global::System.Web.UI.WebControls.TextBox TxtdayName;
    protected global::System.Web.UI.WebControls.TextBox TxtTiming;
    protected global::System.Web.UI.WebControls.GridView GridClass;
    protected global::System.Web.UI.WebControls.Button BtnSave;
}
