//------------------------------------------------------------------------------
// Control fields of Student_StudentRevert (the controls its code uses; markup in Web/).
//------------------------------------------------------------------------------

public partial class Student_StudentRevert {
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
