//------------------------------------------------------------------------------
// Control fields of Inventory/Item.aspx (class Inventory_Item).
//------------------------------------------------------------------------------

public partial class Inventory_Item
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl light;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl fade;
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.WebControls.Label lblErrorMsg;
    protected global::System.Web.UI.WebControls.Label lblMsg;
    protected global::System.Web.UI.WebControls.Label lblID;
    protected global::System.Web.UI.WebControls.Label lblRecordCount;
    protected global::System.Web.UI.WebControls.TextBox txtSearch;
    protected global::System.Web.UI.WebControls.TextBox txtPageNo;
    protected global::System.Web.UI.WebControls.DropDownList ddlItemCategory;
    protected global::System.Web.UI.WebControls.CheckBox ChkSale;
    protected global::System.Web.UI.WebControls.CheckBox ChkConsum;
    protected global::System.Web.UI.WebControls.GridView grdItem;
    protected global::System.Web.UI.WebControls.DropDownList ddlCategory;
    protected global::System.Web.UI.WebControls.TextBox txtItem;
    protected global::System.Web.UI.WebControls.TextBox txtOb;
    protected global::System.Web.UI.WebControls.TextBox txtStockInHand;
    protected global::System.Web.UI.WebControls.TextBox txtSaleRate;
    protected global::System.Web.UI.WebControls.TextBox txtLocation;
    protected global::System.Web.UI.WebControls.CheckBox chkSaleable;
    protected global::System.Web.UI.WebControls.CheckBox chkConsumable;
    protected global::System.Web.UI.WebControls.Button btnSave;
}
