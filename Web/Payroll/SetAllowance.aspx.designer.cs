public partial class Payroll_SetAllowance
{
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.WebControls.Label lblPageName;
    protected global::System.Web.UI.WebControls.TextBox TxtCalendar;
    protected global::System.Web.UI.WebControls.ImageButton ImgBtncalender;
    protected global::System.Web.UI.WebControls.DropDownList ddlBranchId;
    protected global::System.Web.UI.WebControls.DropDownList ddlDept;
    protected global::System.Web.UI.WebControls.DropDownList DDLPayheadId;
    protected global::System.Web.UI.WebControls.TextBox txtPayEquation;
    protected global::System.Web.UI.WebControls.Button btnPrint;
    protected global::System.Web.UI.WebControls.Label Lblmarkmessage;
    protected global::System.Web.UI.WebControls.GridView GridView1;
    protected global::System.Web.UI.WebControls.GridView GridSetAllowance;
    protected global::System.Web.UI.WebControls.Label lblRecordCount;
    protected global::System.Web.UI.WebControls.TextBox txtPageNo;
    protected global::System.Web.UI.WebControls.Button Btnmarkattendance;
}
