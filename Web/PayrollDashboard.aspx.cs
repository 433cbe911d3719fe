/*
 * Sends requests without a session Userid to login, letting the response continue.
 */
using System;
using System.Web.UI;


public partial class PayrollDashboard : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["Userid"] == null)
        {
            Response.Redirect("~/Login.aspx", false);
        }
    }
}
