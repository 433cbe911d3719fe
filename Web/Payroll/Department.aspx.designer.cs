//------------------------------------------------------------------------------
// Control fields of Payroll_Department (the controls its code uses; markup in Web/).
//------------------------------------------------------------------------------

public partial class Payroll_Department {
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected global::System.Web.UI.WebControls.Button BtnSave;
    protected global::System.Web.UI.WebControls.CheckBox Chkfri;
    protected global::System.Web.UI.WebControls.CheckBox Chkfri1;
    protected global::System.Web.UI.WebControls.CheckBox Chkfri2;
    protected global::System.Web.UI.WebControls.CheckBox Chkfri3;
    protected global::System.Web.UI.WebControls.CheckBox Chkfri4;
    protected global::System.Web.UI.WebControls.CheckBox Chkfri5;
    protected global::System.Web.UI.WebControls.CheckBox Chkmon;
    protected global::System.Web.UI.WebControls.CheckBox Chkmon1;
    protected global::System.Web.UI.WebControls.CheckBox Chkmon2;
    protected global::System.Web.UI.WebControls.CheckBox Chkmon3;
    protected global::System.Web.UI.WebControls.CheckBox Chkmon4;
    protected global::System.Web.UI.WebControls.CheckBox Chkmon5;
    protected global::System.Web.UI.WebControls.CheckBox Chksat;
    protected global::System.Web.UI.WebControls.CheckBox Chksat1;
    protected global::System.Web.UI.WebControls.CheckBox Chksat2;
    protected global::System.Web.UI.WebControls.CheckBox Chksat3;
    protected global::System.Web.UI.WebControls.CheckBox Chksat4;
    protected global::System.Web.UI.WebControls.CheckBox Chksat5;
    protected global::System.Web.UI.WebControls.CheckBox Chksun;
    protected global::System.Web.UI.WebControls.CheckBox Chksun1;
    protected global::System.Web.UI.WebControls.CheckBox Chksun2;
    protected global::System.Web.UI.WebControls.CheckBox Chksun3;
    protected global::System.Web.UI.WebControls.CheckBox Chksun4;
    protected global::System.Web.UI.WebControls.CheckBox Chksun5;
    protected global::System.Web.UI.WebControls.CheckBox Chkthur;
    protected global::System.Web.UI.WebControls.CheckBox Chkthur1;
    protected global::System.Web.UI.WebControls.CheckBox Chkthur2;
    protected global::System.Web.UI.WebControls.CheckBox Chkthur3;
    protected global::System.Web.UI.WebControls.CheckBox Chkthur4;
    protected global::System.Web.UI.WebControls.CheckBox Chkthur5;
    protected global::System.Web.UI.WebControls.CheckBox Chktue;
    protected global::System.Web.UI.WebControls.CheckBox Chktue1;
    protected global::System.Web.UI.WebControls.CheckBox Chktue2;
    protected global::System.Web.UI.WebControls.CheckBox Chktue3;
    protected global::System.Web.UI.WebControls.CheckBox Chktue4;
    protected global::System.Web.UI.WebControls.CheckBox Chktue5;
    protected global::System.Web.UI.WebControls.CheckBox Chkwed;
    protected global::System.Web.UI.WebControls.CheckBox Chkwed1;
    protected global::System.Web.UI.WebControls.CheckBox Chkwed2;
    protected global::System.Web.UI.WebControls.CheckBox Chkwed3;
    protected global::System.Web.UI.WebControls.CheckBox Chkwed4;
    protected global::System.Web.UI.WebControls.CheckBox Chkwed5;
    protected global::System.Web.UI.WebControls.GridView GridView1;
    protected global::System.Web.UI.WebControls.Label Lbl1;
    protected global::System.Web.UI.WebControls.Label Lbl2;
    protected global::System.Web.UI.WebControls.Label Lbl3;
    protected global::System.Web.UI.WebControls.Label Lbl4;
    protected global::System.Web.UI.WebControls.Label Lbl5;
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    protected global::System.Web.UI.WebControls.Label LblMessage;
    protected global::System.Web.UI.WebControls.Label lblRecordCount;
    protected global::System.Web.UI.WebControls.TextBox TxtDepartmentName;
    protected global::System.Web.UI.WebControls.TextBox txtPageNo;
    protected global::System.Web.UI.WebControls.TextBox TxtSearch;
    protected global::System.Web.UI.WebControls.TextBox TxtShortCode;
}
