/*
 * Master page whose log-out image button clears the stored admission, branch and transport session
 * values and returns the browser to the parent login page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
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
        // Abandon frees the session only once the request ends, so the keys are nulled first to
        // clear them for the rest of this request.
        Session.Abandon();
        // Passing false lets the request finish normally instead of ending the response at once.
        Response.Redirect("../Parent/Login.aspx", false);
        
    }

   
}
