//------------------------------------------------------------------------------
// Control fields of Student_AssignRoute (the controls its code uses; markup in Web/).
//------------------------------------------------------------------------------

public partial class Student_AssignRoute {
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.DropDownList ddlCon;
    protected global::System.Web.UI.WebControls.DropDownList ddlDriver;
    protected global::System.Web.UI.WebControls.DropDownList ddldroplist;
    protected global::System.Web.UI.WebControls.DropDownList ddldroppick;
    protected global::System.Web.UI.WebControls.DropDownList ddlDropRoute;
    protected global::System.Web.UI.WebControls.DropDownList ddlPickRoute;
    protected global::System.Web.UI.WebControls.DropDownList ddlRouteMain;
    protected global::System.Web.UI.WebControls.DropDownList ddlTI;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl fade;
    protected global::System.Web.UI.WebControls.GridView grdRouteStaff;
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.WebControls.Label lblMsg;
    protected global::System.Web.UI.WebControls.Label lblRecordCount;
    protected global::System.Web.UI.WebControls.Label lblRouteMsg;
    protected global::System.Web.UI.WebControls.Label lblShowMsg;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl light;
    protected global::System.Web.UI.WebControls.TextBox routeid;
    protected global::System.Web.UI.WebControls.TextBox txtDriverCond;
    protected global::System.Web.UI.WebControls.TextBox txtPageNo;
    protected global::System.Web.UI.WebControls.TextBox txtSearch;
}
