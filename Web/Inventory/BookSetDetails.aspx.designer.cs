//------------------------------------------------------------------------------
// Control fields of Inventory/BookSetDetails.aspx (class Inventory_BookSetDetails).
//------------------------------------------------------------------------------

public partial class Inventory_BookSetDetails
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.WebControls.Label lblMsg;
    protected global::System.Web.UI.WebControls.DropDownList ddlBookSet;
    protected global::System.Web.UI.WebControls.GridView grdItemCategory;
    protected global::System.Web.UI.WebControls.GridView grdBookSetItem;
    protected global::System.Web.UI.WebControls.Label lblNo;
    protected global::System.Web.UI.WebControls.Label lblItemSum;
    protected global::System.Web.UI.WebControls.Label lblSetQtySum;
    protected global::System.Web.UI.WebControls.Label lblTotal;
    protected global::System.Web.UI.WebControls.Label lblAmountTotal;
}
