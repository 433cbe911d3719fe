public partial class Fees_OnlineFees
{
    protected global::System.Web.UI.WebControls.FileUpload FileUpload1;
}
