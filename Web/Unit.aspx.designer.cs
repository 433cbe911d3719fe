// Control fields of the page's markup (Web/Unit.aspx), as the code-behind uses them.
public partial class Unit
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.WebControls.Button btnCOPY;
    protected global::System.Web.UI.WebControls.Button btnCOPY1;
    protected global::System.Web.UI.WebControls.Button btnSaveUnit;
    protected global::System.Web.UI.WebControls.DropDownList ddlAddTotal;
    protected global::System.Web.UI.WebControls.DropDownList ddlAssesment;
    protected global::System.Web.UI.WebControls.DropDownList ddlBran;
    protected global::System.Web.UI.WebControls.DropDownList ddlBranch;
    protected global::System.Web.UI.WebControls.DropDownList ddlExamClassGroupID;
    protected global::System.Web.UI.WebControls.DropDownList ddlRoundMark;
    protected global::System.Web.UI.WebControls.DropDownList ddlRoundPlace;
    protected global::System.Web.UI.WebControls.DropDownList ddlTerm;
    protected global::System.Web.UI.WebControls.DropDownList ddlTermG;
    protected global::System.Web.UI.WebControls.DropDownList ddlexamgroup;
    protected global::System.Web.UI.WebControls.DropDownList ddlexamgroupCopy;
    protected global::System.Web.UI.WebControls.DropDownList ddlfeepaiduptomonth;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl fade;
    protected global::System.Web.UI.WebControls.GridView GridViewUnit;
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.WebControls.Label lblID;
    protected global::System.Web.UI.WebControls.Label lblMsg;
    protected global::System.Web.UI.WebControls.Label lblRecordCount;
    protected global::System.Web.UI.WebControls.Label lblUnitMassage;
    protected global::System.Web.UI.WebControls.Label lblfy;
    protected global::System.Web.UI.WebControls.Label lblfy1;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl light;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl light1;
    protected global::System.Web.UI.WebControls.TextBox txtOrder;
    protected global::System.Web.UI.WebControls.TextBox txtPageNo;
    protected global::System.Web.UI.WebControls.TextBox txtSearchUnitName;
    protected global::System.Web.UI.WebControls.TextBox txtUnit;
    protected global::System.Web.UI.WebControls.TextBox txtpubDate;
}
