//------------------------------------------------------------------------------
// Control fields of Library_MastersNew (Web/Library/MastersNew.aspx?value=<TableName>).
//------------------------------------------------------------------------------

public partial class Library_MastersNew
{
    protected global::System.Web.UI.WebControls.Label lblPageName;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.WebControls.TextBox txtFullName;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.Button btnReset;
    protected global::System.Web.UI.WebControls.Label lblMessage;
    protected global::System.Web.UI.WebControls.TextBox txtSearch;
    protected global::System.Web.UI.WebControls.ImageButton ImgSearch;
    protected global::System.Web.UI.WebControls.GridView grdMaster;
    protected global::System.Web.UI.WebControls.Label lblRecordCount;
    protected global::System.Web.UI.WebControls.Button btnPrev;
    protected global::System.Web.UI.WebControls.Button btnNext;
    protected global::System.Web.UI.WebControls.TextBox txtPageNo;
    protected global::System.Web.UI.WebControls.Button btnGo;
}
