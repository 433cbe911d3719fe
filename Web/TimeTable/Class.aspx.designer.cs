#pragma warning disable 1591

public partial class TimeTable_Class
{
    protected global::System.Web.UI.WebControls.DropDownList ddlGroup;
    protected global::System.Web.UI.WebControls.TextBox txtCode;
    protected global::System.Web.UI.WebControls.TextBox txtClass;
    protected global::System.Web.UI.WebControls.TextBox txtOrder;
    protected global::System.Web.UI.WebControls.TextBox txtSearch;
    protected global::System.Web.UI.WebControls.TextBox txtPageNo;
    protected global::System.Web.UI.WebControls.Label lblID;
    protected global::System.Web.UI.WebControls.Label lblmsg;
    protected global::System.Web.UI.WebControls.Label lblRecordCount;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.Button btnReset;
    protected global::System.Web.UI.WebControls.Button btnGO;
    protected global::System.Web.UI.WebControls.Button btnGrdGO;
    protected global::System.Web.UI.WebControls.ImageButton btnPrev;
    protected global::System.Web.UI.WebControls.ImageButton btnNext;
    protected global::System.Web.UI.WebControls.GridView grdMainQuick;
}
