//------------------------------------------------------------------------------
// Control fields of Inventory/Return.aspx (class Inventory_Return).
//------------------------------------------------------------------------------

public partial class Inventory_Return
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl light;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl fade;
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.WebControls.Label lblErrorMsg;
    protected global::System.Web.UI.WebControls.Label lblMsg;
    protected global::System.Web.UI.WebControls.Label lblRecordCount;
    protected global::System.Web.UI.WebControls.Label lblReturnID;
    protected global::System.Web.UI.WebControls.TextBox txtSearch;
    protected global::System.Web.UI.WebControls.TextBox txtPageNo;
    protected global::System.Web.UI.WebControls.GridView grdReturnMain;
    protected global::System.Web.UI.WebControls.TextBox txtBillDate;
    protected global::System.Web.UI.WebControls.TextBox txtBillNo;
    protected global::System.Web.UI.WebControls.TextBox txtReturnDate;
    protected global::System.Web.UI.WebControls.TextBox txtName;
    protected global::System.Web.UI.WebControls.TextBox txtReturnQty;
    protected global::System.Web.UI.WebControls.TextBox txtReturnAmount;
    protected global::System.Web.UI.WebControls.TextBox txtRemarks;
    protected global::System.Web.UI.WebControls.TextBox txtAuthorisedBY;
    protected global::System.Web.UI.WebControls.DropDownList ddlItemG;
    protected global::System.Web.UI.WebControls.TextBox TxtQtyG;
    protected global::System.Web.UI.WebControls.TextBox txtRateG;
    protected global::System.Web.UI.WebControls.TextBox txtAmountG;
    protected global::System.Web.UI.WebControls.GridView grdReturnDetails;
    protected global::System.Web.UI.WebControls.Button btnSave;
}
