#pragma warning disable 1591

public partial class Control_SchoolAppParent
{
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.WebControls.DropDownList ddlSerachBranch;
    protected global::System.Web.UI.WebControls.TextBox txtSearchAdmissionNo;
    protected global::System.Web.UI.WebControls.TextBox txtSearchFatherName;
    protected global::System.Web.UI.WebControls.TextBox txtSearchMobileNo;
    protected global::System.Web.UI.WebControls.DropDownList ddlClassSearch;
    protected global::System.Web.UI.WebControls.DropDownList ddlSectionSearch;
    protected global::System.Web.UI.WebControls.ImageButton ImgSearch;
    protected global::System.Web.UI.WebControls.DropDownList ddlParent;
    protected global::System.Web.UI.WebControls.RadioButton rbNotInstall;
    protected global::System.Web.UI.WebControls.RadioButton rbInstall;
    protected global::System.Web.UI.WebControls.Label lblSearchMeassage;
    protected global::System.Web.UI.WebControls.GridView grdGenerateAppPin;
    protected global::System.Web.UI.WebControls.Label lblRecordCount;
    protected global::System.Web.UI.WebControls.ImageButton imgPrev;
    protected global::System.Web.UI.WebControls.ImageButton imgNext;
    protected global::System.Web.UI.WebControls.TextBox txtPageNo;
    protected global::System.Web.UI.WebControls.Button btnGo;
}
