#pragma warning disable 1591

public partial class TimeTable_SubjectDistribution
{
    protected global::System.Web.UI.WebControls.DropDownList ddlClass1;
    protected global::System.Web.UI.WebControls.DropDownList ddlClass2;
    protected global::System.Web.UI.WebControls.DropDownList ddlClass3;
    protected global::System.Web.UI.WebControls.DropDownList ddlClass4;
    protected global::System.Web.UI.WebControls.DropDownList DwnSection1;
    protected global::System.Web.UI.WebControls.DropDownList DwnSection2;
    protected global::System.Web.UI.WebControls.DropDownList DwnSection3;
    protected global::System.Web.UI.WebControls.DropDownList DwnSection4;
    protected global::System.Web.UI.WebControls.Button btnGo1;
    protected global::System.Web.UI.WebControls.Button btnGo2;
    protected global::System.Web.UI.WebControls.Button btnGo3;
    protected global::System.Web.UI.WebControls.Button btnGo4;
    protected global::System.Web.UI.WebControls.GridView grdSbDiPrtOne;
    protected global::System.Web.UI.WebControls.GridView grdSbDiPrtTwo;
    protected global::System.Web.UI.WebControls.GridView grdSbDiPrtThree;
    protected global::System.Web.UI.WebControls.GridView GridView4;
    protected global::System.Web.UI.WebControls.Label lblSbDiPrtOne;
    protected global::System.Web.UI.WebControls.Label lblSbDiPrtTwo;
    protected global::System.Web.UI.WebControls.Label lblSbDiPrtThree;
    protected global::System.Web.UI.WebControls.Label lblSbDiPrtFour;
}
