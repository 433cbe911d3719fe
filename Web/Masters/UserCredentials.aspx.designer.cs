#pragma warning disable 1591

public partial class Masters_UserCredentials
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl light;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl fade;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl Div1;
    protected global::System.Web.UI.WebControls.Label lblPageName;
    protected global::System.Web.UI.WebControls.Label lblShowPageName;
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.WebControls.Label lblErrormsg;
    protected global::System.Web.UI.WebControls.Label lblMessage;
    protected global::System.Web.UI.WebControls.Label lblShowMsg;
    protected global::System.Web.UI.WebControls.Label lblRecordCount;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.Button btnReset;
    protected global::System.Web.UI.WebControls.Button btnPrint;
    protected global::System.Web.UI.WebControls.GridView grdShowNotice;
    protected global::System.Web.UI.WebControls.GridView grdShowAllStudent;
    protected global::System.Web.UI.WebControls.TextBox txtSearchDate;
    protected global::System.Web.UI.WebControls.TextBox txtPageNo;
    protected global::System.Web.UI.WebControls.TextBox txtSarchFatherName;
    protected global::System.Web.UI.WebControls.TextBox txtschoolid;
    protected global::System.Web.UI.WebControls.TextBox txtdbname;
    protected global::System.Web.UI.WebControls.TextBox txtschoolcode;
    protected global::System.Web.UI.WebControls.TextBox txtschoollogo;
    protected global::System.Web.UI.WebControls.TextBox txtschoolname;
    protected global::System.Web.UI.WebControls.TextBox txtstatus;
    protected global::System.Web.UI.WebControls.TextBox txttdate;
    protected global::System.Web.UI.WebControls.TextBox txtmerchantid;
    protected global::System.Web.UI.WebControls.TextBox txtusername;
    protected global::System.Web.UI.WebControls.TextBox txtpassword;
    protected global::System.Web.UI.WebControls.TextBox txtapikey;
    protected global::System.Web.UI.WebControls.TextBox txtprivatekey;
    protected global::System.Web.UI.WebControls.TextBox txtsuccessurl;
    protected global::System.Web.UI.WebControls.TextBox txtWifiIp;
    protected global::System.Web.UI.WebControls.TextBox txtOnlinePayActive;
    protected global::System.Web.UI.WebControls.TextBox txtpaymenttype;
    protected global::System.Web.UI.WebControls.TextBox txtPaymentGateWay;
    protected global::System.Web.UI.WebControls.TextBox txtIsAppActive;
    protected global::System.Web.UI.WebControls.TextBox txtOnlineAppUrl;
}
