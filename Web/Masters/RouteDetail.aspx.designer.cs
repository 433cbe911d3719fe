#pragma warning disable 1591

public partial class Masters_RouteDetail
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl light;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl fade;
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.WebControls.Label lblMsgSearch;
    protected global::System.Web.UI.WebControls.Label lblRecordCount;
    protected global::System.Web.UI.WebControls.Label lblShowMsg;
    protected global::System.Web.UI.WebControls.Label lblStop;
    protected global::System.Web.UI.WebControls.Label lblArivalTime;
    protected global::System.Web.UI.WebControls.Label lblStoppage;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.DropDownList ddlSearchRoute;
    protected global::System.Web.UI.WebControls.DropDownList ddlRoute;
    protected global::System.Web.UI.WebControls.DropDownList ddlStop;
    protected global::System.Web.UI.WebControls.GridView grdShowRouteDetail;
    protected global::System.Web.UI.WebControls.GridView grdBulkstop;
    protected global::System.Web.UI.WebControls.TextBox txtSearchRouteName;
    protected global::System.Web.UI.WebControls.TextBox txtPageNo;
    protected global::System.Web.UI.WebControls.TextBox txtArivalTime;
    protected global::System.Web.UI.WebControls.TextBox txtStoppage;
}
