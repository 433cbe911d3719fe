/*
 * Page code-behind whose load handler is empty, so the page shows only its markup, with no session
 * check or data loading.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using WebService;
using System.Net.Mail;

public partial class FeesDashboard : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
