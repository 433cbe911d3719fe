public partial class Fees_OnlineFeeLog
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.WebControls.Label ApTxtid;
    protected global::System.Web.UI.WebControls.Label BILLEDAMOUNT;
    protected global::System.Web.UI.WebControls.Label Bankname;
    protected global::System.Web.UI.WebControls.Label CARDTYPE;
    protected global::System.Web.UI.WebControls.Label CUSTOMVAR;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl Div1;
    protected global::System.Web.UI.WebControls.GridView Gridviewmonth;
    protected global::System.Web.UI.WebControls.Label TRANSACTIONPAYMENTSTATUS;
    protected global::System.Web.UI.WebControls.Label TRANSACTIONSTATUS;
    protected global::System.Web.UI.WebControls.Label TRANSACTIONTIME;
    protected global::System.Web.UI.WebControls.Button btnAllImport;
    protected global::System.Web.UI.WebControls.Button btnImport;
    protected global::System.Web.UI.WebControls.Button btnStatus;
    protected global::System.Web.UI.WebControls.DropDownList ddlMonthSearch;
    protected global::System.Web.UI.WebControls.DropDownList ddlSelMonth;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl fade;
    protected global::System.Web.UI.WebControls.GridView grdShowChequeBounceDetail;
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.WebControls.Label lblErrormsg;
    protected global::System.Web.UI.WebControls.Label lblMessage;
    protected global::System.Web.UI.WebControls.Label lblRecordCount;
    protected global::System.Web.UI.WebControls.Label lblShowMsg;
    protected global::System.Web.UI.WebControls.Label lblmerchant_txnId;
    protected global::System.Web.UI.WebControls.Label lblmercid;
    protected global::System.Web.UI.WebControls.Label lbltxnid;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl light;
    protected global::System.Web.UI.WebControls.Label privatekey;
    protected global::System.Web.UI.WebControls.RadioButton rbPending;
    protected global::System.Web.UI.WebControls.RadioButton rbsuccess;
    protected global::System.Web.UI.WebControls.TextBox txtPageNo;
    protected global::System.Web.UI.WebControls.TextBox txtSearchStudentName;
    protected global::System.Web.UI.WebControls.TextBox txtSerachDate;
    protected global::System.Web.UI.WebControls.TextBox txtamount;
    protected global::System.Web.UI.WebControls.TextBox txtmnth;
}
