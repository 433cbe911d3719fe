/*
 * Master page for one parent area that does nothing on load. Its logout image button clears the
 * student session keys, abandons the session and sends the user to the login page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class parent_parent : System.Web.UI.MasterPage
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }
    protected void btnLogOut_Click(object sender, ImageClickEventArgs e)
    {
        Session["AdmissionNo"] = null;
        Session["AdmissionID"] = null;
        Session["STUFY"] = null;
        Session["STUBranchID"] = null;
        Session["Transportmode"] = null;
        Session.Abandon();
        // Passing false lets the current request finish rather than ending the response at this
        // point.
        Response.Redirect("../OnlineAppUrl/Login.aspx", false);
    }
}
