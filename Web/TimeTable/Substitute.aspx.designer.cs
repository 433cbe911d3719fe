#pragma warning disable 1591

public partial class TimeTable_Substitute
{
    protected global::System.Web.UI.WebControls.Calendar Calendar1;
    protected global::System.Web.UI.WebControls.Calendar Calendar2;
    protected global::System.Web.UI.WebControls.TextBox TxtDate;
    protected global::System.Web.UI.WebControls.TextBox txtSubstituteDate;
    protected global::System.Web.UI.WebControls.ImageButton btnlDate;
    protected global::System.Web.UI.WebControls.ImageButton ImageButton1;
    protected global::System.Web.UI.WebControls.DropDownList DwnTeacher;
    protected global::System.Web.UI.WebControls.RadioButton RbFree;
    protected global::System.Web.UI.WebControls.RadioButton RbOD;
    protected global::System.Web.UI.WebControls.RadioButton RbOW;
    protected global::System.Web.UI.WebControls.RadioButton RadioButtonFullDay;
    protected global::System.Web.UI.WebControls.RadioButton RadioButton1stHD;
    protected global::System.Web.UI.WebControls.RadioButton RadioButton2ndHD;
    protected global::System.Web.UI.WebControls.RadioButton rbtntype1;
    protected global::System.Web.UI.WebControls.RadioButton rbtntype2;
    protected global::System.Web.UI.WebControls.CheckBoxList ChklistType;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.Button btnGenerate;
    protected global::System.Web.UI.WebControls.Button btnPrint;
    protected global::System.Web.UI.WebControls.GridView GridView1;
    protected global::System.Web.UI.WebControls.GridView GdvSubstitute;
    protected global::System.Web.UI.WebControls.Label lbGenerateSatus;
}
