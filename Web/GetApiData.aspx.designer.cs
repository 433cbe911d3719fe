#pragma warning disable 1591

public partial class GetApiData
{
    protected global::System.Web.UI.WebControls.TextBox mercid;
    protected global::System.Web.UI.WebControls.TextBox merchant_txnId;
    protected global::System.Web.UI.WebControls.TextBox privatekey;
    protected global::System.Web.UI.WebControls.Label TRANSACTIONSTATUS1;
    protected global::System.Web.UI.WebControls.Label TRANSACTIONID2;
    protected global::System.Web.UI.WebControls.Label CUSTOMVAR2;
    protected global::System.Web.UI.WebControls.Label BANKNAME2;
    protected global::System.Web.UI.WebControls.Label CARDTYPE2;
    protected global::System.Web.UI.WebControls.Label TRANSACTIONTIME2;
    protected global::System.Web.UI.WebControls.Label TRANSACTIONPAYMENTSTATUS2;
    protected global::System.Web.UI.WebControls.Label BILLEDAMOUNT2;
}
