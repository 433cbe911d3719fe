//------------------------------------------------------------------------------
// Control fields of Inventory/FeeDueAdv.aspx (class Inventory_FeeDueAdv).
//------------------------------------------------------------------------------

public partial class Inventory_FeeDueAdv
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl light;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl fade;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl Div1;
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.WebControls.Label lblMsgSearch;
    protected global::System.Web.UI.WebControls.Label lblShowMsg;
    protected global::System.Web.UI.WebControls.DropDownList ddlSerachBranch;
    protected global::System.Web.UI.WebControls.TextBox txtSearchStuName;
    protected global::System.Web.UI.WebControls.TextBox txtPageNo;
    protected global::System.Web.UI.WebControls.GridView grdshowConcessionFee;
    protected global::System.Web.UI.WebControls.Label lblRecordCount;
    protected global::System.Web.UI.WebControls.Label lbltotalgrdDue;
    protected global::System.Web.UI.WebControls.Label lbltotalgrdAdv;
    protected global::System.Web.UI.WebControls.TextBox txtAdmissionNo;
    protected global::System.Web.UI.WebControls.Label lblName;
    protected global::System.Web.UI.WebControls.Label lblAdmissionID;
    protected global::System.Web.UI.WebControls.Label lblSection;
    protected global::System.Web.UI.WebControls.Label lblClass;
    protected global::System.Web.UI.WebControls.Label lblStream;
    protected global::System.Web.UI.WebControls.TextBox txtDateSelect;
    protected global::System.Web.UI.WebControls.TextBox txtBillNo;
    protected global::System.Web.UI.WebControls.TextBox txtDue;
    protected global::System.Web.UI.WebControls.TextBox txtAdv;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.GridView grdShowAllStudent;
    protected global::System.Web.UI.WebControls.TextBox txtSearchAdmnNo;
    protected global::System.Web.UI.WebControls.TextBox txtSarchFatherName;
}
