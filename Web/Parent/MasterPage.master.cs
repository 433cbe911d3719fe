/*
 * Guards each page that uses this master. A request with no AdmissionNo in session is sent to the
 * parent login page; otherwise, on a first load, headers are set so the browser does not cache the
 * page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using static System.Net.Mime.MediaTypeNames;

public partial class Parent_MasterPage : System.Web.UI.MasterPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
       if(!IsPostBack || Session["AdmissionNo"] == null)
        {
            if (Session["AdmissionNo"] == null)
            {
                Response.Redirect("../Parent/Login.aspx");
            }
            else
             {
                // This branch runs only on a first load with a logged-in session, because a
                // postback that has a session skips the whole block. Existing headers are cleared
                // before the no-cache headers are added.
                Response.ClearHeaders();
                Response.AddHeader("Cache-Control", "no-cache, no-store, max-age=0, must-revalidate");
                Response.AddHeader("Pragma", "no-cache");
            }
        }
    }
}
