#pragma warning disable 1591

public partial class TimeTable_ClassDistribution
{
    protected global::System.Web.UI.WebControls.GridView grdClassDist;
}
