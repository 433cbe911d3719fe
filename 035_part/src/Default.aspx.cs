/*
 * Code-behind for the Fees default page; its load handler is empty, so the page does nothing on
 * the server.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Fees_Default : System.Web.UI.Page
{
    #region "Page Load"
    protected void Page_Load(object sender, EventArgs e)
    {
    }
    #endregion
}
