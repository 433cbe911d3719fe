// Control fields of the page's markup (Web/Exam/MarksEntry.aspx), as the code-behind uses them.
public partial class Exam_MarksEntry
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.CheckBox chkleaving;
    protected global::System.Web.UI.WebControls.DropDownList ddlBranch;
    protected global::System.Web.UI.WebControls.DropDownList ddlClass;
    protected global::System.Web.UI.WebControls.DropDownList ddlClassGroup;
    protected global::System.Web.UI.WebControls.DropDownList ddlSubject;
    protected global::System.Web.UI.WebControls.DropDownList ddlTeacher;
    protected global::System.Web.UI.WebControls.DropDownList ddlUnit;
    protected global::System.Web.UI.WebControls.GridView GridMarksEnrty;
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.WebControls.Label lblEnterMode;
    protected global::System.Web.UI.WebControls.Label lblEnterModeType;
    protected global::System.Web.UI.WebControls.Label lblPThMaxMark;
    protected global::System.Web.UI.WebControls.Label lblPcThMaxMark;
    protected global::System.Web.UI.WebControls.Label lblPrWeightage;
    protected global::System.Web.UI.WebControls.Label lblPraWeightage;
    protected global::System.Web.UI.WebControls.Label lblRecordCount;
    protected global::System.Web.UI.WebControls.Label lblThWeightage;
    protected global::System.Web.UI.WebControls.Label lblTheWeightage;
    protected global::System.Web.UI.WebControls.Label lblcCThMaxMark;
    protected global::System.Web.UI.WebControls.Label lblcThMaxMark;
    protected global::System.Web.UI.WebControls.Label lblmsg;
}
