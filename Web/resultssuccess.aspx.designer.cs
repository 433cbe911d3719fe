public partial class resultssuccess
{
    protected global::System.Web.UI.WebControls.Image imgSuccess;
    protected global::System.Web.UI.WebControls.Label lblTransactionNo;
}
