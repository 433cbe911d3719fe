// Control fields of the page (class Student_CopyDefaulterAmount): the controls its code-behind uses.
public partial class Student_CopyDefaulterAmount
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.WebControls.DropDownList ddlFromBranch;
    protected global::System.Web.UI.WebControls.DropDownList ddlFromClass;
    protected global::System.Web.UI.WebControls.DropDownList ddlFromSec;
    protected global::System.Web.UI.WebControls.DropDownList ddlFromSession;
    protected global::System.Web.UI.WebControls.DropDownList ddlToBranch;
    protected global::System.Web.UI.WebControls.DropDownList ddlToClass;
    protected global::System.Web.UI.WebControls.DropDownList ddlToFee;
    protected global::System.Web.UI.WebControls.DropDownList ddlToSec;
    protected global::System.Web.UI.WebControls.DropDownList ddlToSession;
    protected global::System.Web.UI.WebControls.GridView grdPrmoteFrom;
    protected global::System.Web.UI.WebControls.GridView grdPrmoteTo;
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.WebControls.Label lblMsg;
    protected global::System.Web.UI.WebControls.Label lblRecordCount;
}
