#pragma warning disable 1591

public partial class Masters_PaymentVoucher
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.WebControls.Label lblMsgSearch;
    protected global::System.Web.UI.WebControls.Label lblShoMsg;
    protected global::System.Web.UI.WebControls.Label lblShowMsg;
    protected global::System.Web.UI.WebControls.TextBox txtSearchStuName;
    protected global::System.Web.UI.WebControls.GridView grdshowAccount;
    protected global::System.Web.UI.WebControls.Label lblRecordCount;
    protected global::System.Web.UI.WebControls.Label lbltotalgrdPiad;
    protected global::System.Web.UI.WebControls.TextBox txtPageNo;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl fade;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl light;
    protected global::System.Web.UI.WebControls.TextBox txtFromDate;
    protected global::System.Web.UI.WebControls.RadioButton rbEmp;
    protected global::System.Web.UI.WebControls.RadioButton rbother;
    protected global::System.Web.UI.WebControls.Label lblEmp;
    protected global::System.Web.UI.WebControls.DropDownList ddlEmp;
    protected global::System.Web.UI.WebControls.Label lblpersonname;
    protected global::System.Web.UI.WebControls.TextBox txtpersname;
    protected global::System.Web.UI.WebControls.Label lblddlaccount;
    protected global::System.Web.UI.WebControls.DropDownList DDLAccount;
    protected global::System.Web.UI.WebControls.TextBox txtamount;
    protected global::System.Web.UI.WebControls.RadioButton RBcash;
    protected global::System.Web.UI.WebControls.RadioButton RBcheque;
    protected global::System.Web.UI.WebControls.Label LBlBnk;
    protected global::System.Web.UI.WebControls.DropDownList ddlBank;
    protected global::System.Web.UI.WebControls.TextBox txtchequeno;
    protected global::System.Web.UI.WebControls.TextBox txtChequeDate;
    protected global::System.Web.UI.WebControls.TextBox txtdesc;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl Div1;
}
