/*
 * Logs a parent out by clearing the stored student keys, abandoning the session and sending the
 * browser to the parent login page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Parent_Logout : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Session["AdmissionNo"] = null;
        Session["AdmissionID"] = null;
        Session["STUFY"] = null;
        Session["STUBranchID"] = null;
        Session["Transportmode"] = null;

        // Abandon discards the whole session at the end of the request, not only the five keys
        // cleared above.
        Session.Abandon();
        Response.Redirect("../Parent/Login.aspx");

    }
    protected void btnLogin_Click(object sender, EventArgs e)
    {


        Session["AdmissionNo"] = null;
        Session["AdmissionID"] = null;
        Session["STUFY"] = null;
        Session["STUBranchID"] = null;
        Session["Transportmode"] = null;

        Session.Abandon();
        // Passing false lets the request finish normally instead of ending the response at this
        // call.
        Response.Redirect("../Parent/Login.aspx", false);
    }
}
