#pragma warning disable 1591

public partial class TimeTable_AutoAllocation
{
    protected global::System.Web.UI.WebControls.GridView GridView1;
    protected global::System.Web.UI.WebControls.Label lblDist;
    protected global::System.Web.UI.WebControls.Label lblTotalW;
    protected global::System.Web.UI.WebControls.Label lblTotalWM;
    protected global::System.Web.UI.WebControls.Label lblTotalCS;
    protected global::System.Web.UI.WebControls.Label lblRemaining;
    protected global::System.Web.UI.WebControls.Label lblTotalAllocated;
    protected global::System.Web.UI.WebControls.Label lblMatch;
    protected global::System.Web.UI.WebControls.Button BtnAutoGenerate;
    protected global::System.Web.UI.WebControls.Button ButtonClassTeacherAs1stPeriod;
}
