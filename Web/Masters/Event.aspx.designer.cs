#pragma warning disable 1591

public partial class Masters_Event
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl light;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl fade;
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.WebControls.Label lblErrorMsg;
    protected global::System.Web.UI.WebControls.Label lblMsg;
    protected global::System.Web.UI.WebControls.Label lblRecordCount;
    protected global::System.Web.UI.WebControls.Label lblBranchID;
    protected global::System.Web.UI.WebControls.Label lblOpt1;
    protected global::System.Web.UI.WebControls.Label lblOpt2;
    protected global::System.Web.UI.WebControls.Label lblOpt3;
    protected global::System.Web.UI.WebControls.Label lblOpt4;
    protected global::System.Web.UI.WebControls.Label lblOpt5;
    protected global::System.Web.UI.WebControls.DropDownList ddlClass;
    protected global::System.Web.UI.WebControls.DropDownList ddlSection;
    protected global::System.Web.UI.WebControls.DropDownList ddlGroup;
    protected global::System.Web.UI.WebControls.TextBox txtQuestion;
    protected global::System.Web.UI.WebControls.TextBox txtOpt1;
    protected global::System.Web.UI.WebControls.TextBox txtOpt2;
    protected global::System.Web.UI.WebControls.TextBox txtOpt3;
    protected global::System.Web.UI.WebControls.TextBox txtOpt4;
    protected global::System.Web.UI.WebControls.TextBox txtOpt5;
    protected global::System.Web.UI.WebControls.TextBox txtOrder;
    protected global::System.Web.UI.WebControls.TextBox txtTabHidden;
    protected global::System.Web.UI.WebControls.TextBox txtPageNo;
    protected global::System.Web.UI.WebControls.RadioButton rbRate;
    protected global::System.Web.UI.WebControls.RadioButton rbDesc;
    protected global::System.Web.UI.WebControls.RadioButton rbYesNo;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.Button btnReset;
    protected global::System.Web.UI.WebControls.Button btnAddNew;
    protected global::System.Web.UI.WebControls.Button btnGo;
    protected global::System.Web.UI.WebControls.ImageButton imgClose;
    protected global::System.Web.UI.WebControls.ImageButton imgPrev;
    protected global::System.Web.UI.WebControls.ImageButton imgNext;
    protected global::System.Web.UI.WebControls.GridView grdEventShow;
}
