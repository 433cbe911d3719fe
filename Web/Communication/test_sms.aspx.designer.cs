public partial class Communication_test_sms
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.WebControls.Label lblRecordCount;
    protected global::System.Web.UI.WebControls.DropDownList ddlBranch;
    protected global::System.Web.UI.WebControls.DropDownList ddlTemplate;
    protected global::System.Web.UI.WebControls.DropDownList ddlSelect;
    protected global::System.Web.UI.WebControls.DropDownList ddlRoute;
    protected global::System.Web.UI.WebControls.DropDownList ddlAdmissionCategory;
    protected global::System.Web.UI.WebControls.DropDownList ddlStaff;
    protected global::System.Web.UI.WebControls.RadioButton rbStudent;
    protected global::System.Web.UI.WebControls.RadioButton rbStaff;
    protected global::System.Web.UI.WebControls.RadioButton rbBoth;
    protected global::System.Web.UI.WebControls.RadioButton rbSms;
    protected global::System.Web.UI.WebControls.RadioButton rbApp;
    protected global::System.Web.UI.WebControls.CheckBox chkMTM;
    protected global::System.Web.UI.WebControls.TextBox txtFromDate;
    protected global::System.Web.UI.WebControls.TextBox txtMessageBody;
    protected global::System.Web.UI.WebControls.TextBox txtMobile;
    protected global::System.Web.UI.WebControls.TextBox txtResponse;
    protected global::System.Web.UI.WebControls.Button btnGo;
    protected global::System.Web.UI.WebControls.GridView grdClass;
    protected global::System.Web.UI.WebControls.GridView grdSection;
    protected global::System.Web.UI.WebControls.GridView grdData;
    protected global::System.Web.UI.WebControls.GridView grdDataDefaulter;
    protected global::System.Web.UI.WebControls.GridView grdEmployee;
}
