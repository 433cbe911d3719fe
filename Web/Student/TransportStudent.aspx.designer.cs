//------------------------------------------------------------------------------
// Control fields of Student_TransportStudent (the controls its code uses; markup in Web/).
//------------------------------------------------------------------------------

public partial class Student_TransportStudent {
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.DropDownList ddlArea;
    protected global::System.Web.UI.WebControls.DropDownList ddlClassSearch;
    protected global::System.Web.UI.WebControls.DropDownList ddlDArea;
    protected global::System.Web.UI.WebControls.DropDownList ddlDropRoute;
    protected global::System.Web.UI.WebControls.DropDownList ddlDropStand;
    protected global::System.Web.UI.WebControls.DropDownList ddlPickDrop;
    protected global::System.Web.UI.WebControls.DropDownList ddlPickRoute;
    protected global::System.Web.UI.WebControls.DropDownList ddlPickStand;
    protected global::System.Web.UI.WebControls.DropDownList ddlPvtdriver;
    protected global::System.Web.UI.WebControls.DropDownList ddlRouteSearch;
    protected global::System.Web.UI.WebControls.DropDownList ddlSectionSearch;
    protected global::System.Web.UI.WebControls.DropDownList ddlSerachBranch;
    protected global::System.Web.UI.WebControls.DropDownList ddlStandSearch;
    protected global::System.Web.UI.WebControls.DropDownList ddlTransportMode;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl Div1;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl fade;
    protected global::System.Web.UI.WebControls.GridView grdMainQuick;
    protected global::System.Web.UI.WebControls.GridView grdMonthName;
    protected global::System.Web.UI.WebControls.GridView grdShowAllStudent;
    protected global::System.Web.UI.WebControls.ImageButton ImgAdmSearch;
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.WebControls.Label lblmsg;
    protected global::System.Web.UI.WebControls.Label lblPvtdriver;
    protected global::System.Web.UI.WebControls.Label lblRecordCount;
    protected global::System.Web.UI.WebControls.Label lblSearchMeassage;
    protected global::System.Web.UI.WebControls.Label lblStuClass;
    protected global::System.Web.UI.WebControls.Label lblStuName;
    protected global::System.Web.UI.WebControls.Label lblStuSection;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl light;
    protected global::System.Web.UI.WebControls.RadioButton rbDropout;
    protected global::System.Web.UI.WebControls.RadioButton rbLeaving;
    protected global::System.Web.UI.WebControls.TextBox txtAdmissionNo;
    protected global::System.Web.UI.WebControls.TextBox txtDropStaff;
    protected global::System.Web.UI.WebControls.TextBox txtDropTime;
    protected global::System.Web.UI.WebControls.TextBox txtPageNo;
    protected global::System.Web.UI.WebControls.TextBox txtPickStaff;
    protected global::System.Web.UI.WebControls.TextBox txtPickTime;
    protected global::System.Web.UI.WebControls.TextBox txtSarchFatherName;
    protected global::System.Web.UI.WebControls.TextBox txtSearchAdmissionNo;
    protected global::System.Web.UI.WebControls.TextBox txtSearchAdmnNo;
}
