#pragma warning disable 1591

public partial class Student_UpdateDetails {
    
    /// <summary>
    /// ScriptManager1 control.
    /// </summary>
    protected global::System.Web.UI.ScriptManager ScriptManager1;
    
    /// <summary>
    /// UpdateProgress2 control.
    /// </summary>
    protected global::System.Web.UI.UpdateProgress UpdateProgress2;
    
    /// <summary>
    /// lblPageName control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblPageName;
    
    /// <summary>
    /// lblBranch control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblBranch;
    
    /// <summary>
    /// ddlBranch control.
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList ddlBranch;
    
    /// <summary>
    /// lblClass control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblClass;
    
    /// <summary>
    /// ddlClass control.
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList ddlClass;
    
    /// <summary>
    /// lblSection control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblSection;
    
    /// <summary>
    /// ddlSection control.
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList ddlSection;
    
    /// <summary>
    /// lblSelect control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblSelect;
    
    /// <summary>
    /// ddlUpdateItem control.
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList ddlUpdateItem;
    
    /// <summary>
    /// lblCriteria control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblCriteria;
    
    /// <summary>
    /// ddlCriteria control.
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList ddlCriteria;
    
    /// <summary>
    /// chkApplyAll control.
    /// </summary>
    protected global::System.Web.UI.WebControls.CheckBox chkApplyAll;
    
    /// <summary>
    /// chkResetRollNo control.
    /// </summary>
    protected global::System.Web.UI.WebControls.CheckBox chkResetRollNo;
    
    /// <summary>
    /// btnUpdate control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Button btnUpdate;
    
    /// <summary>
    /// btnReset control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Button btnReset;
    
    /// <summary>
    /// lblSearchMeassage control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblSearchMeassage;
    
    /// <summary>
    /// grdMain control.
    /// </summary>
    protected global::System.Web.UI.WebControls.GridView grdMain;
    
    /// <summary>
    /// lblRecordCount control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblRecordCount;
    
    /// <summary>
    /// AllContent control.
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    
    /// <summary>
    /// lblContentMessage control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    
    /// <summary>
    /// fade control.
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl fade;
    
    /// <summary>
    /// UpdatePanel1 control.
    /// </summary>
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
}
