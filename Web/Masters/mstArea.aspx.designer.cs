#pragma warning disable 1591

public partial class Masters_mstArea
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl light;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl fade;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl Div1;
    protected global::System.Web.UI.WebControls.Label lblPageName;
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.WebControls.Label lblMsgSearch;
    protected global::System.Web.UI.WebControls.Label lblMsg;
    protected global::System.Web.UI.WebControls.Label lblnotify;
    protected global::System.Web.UI.WebControls.Label lblRecordCount;
    protected global::System.Web.UI.WebControls.Label lblAreaname;
    protected global::System.Web.UI.WebControls.Label lblDistance;
    protected global::System.Web.UI.WebControls.Label lblBothAmount;
    protected global::System.Web.UI.WebControls.Label lblPickAmount;
    protected global::System.Web.UI.WebControls.Label lblDropAmount;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.GridView showGrd;
    protected global::System.Web.UI.WebControls.GridView grdMonthWiseAmount;
    protected global::System.Web.UI.WebControls.GridView Gridviewmonth;
    protected global::System.Web.UI.WebControls.TextBox txtSearchAreaName;
    protected global::System.Web.UI.WebControls.TextBox txtPageNo;
    protected global::System.Web.UI.WebControls.TextBox txtname;
    protected global::System.Web.UI.WebControls.TextBox txtdistance;
    protected global::System.Web.UI.WebControls.TextBox TextBoth;
    protected global::System.Web.UI.WebControls.TextBox TextPick;
    protected global::System.Web.UI.WebControls.TextBox TextDrop;
}
