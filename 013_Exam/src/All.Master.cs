/*
 * Master page that declares its head, form and content placeholder controls, and gives derived
 * code typed access to the current request's profile and application object.
 */
using System;
using System.Web;
using System.Web.Profile;

public class All : System.Web.UI.MasterPage
{
    protected System.Web.UI.WebControls.ContentPlaceHolder head;
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder1;
    protected System.Web.UI.HtmlControls.HtmlForm form1;

    protected DefaultProfile Profile
    {
        // The cast throws InvalidCastException if the request's profile is not a DefaultProfile.
        get { return (DefaultProfile)Context.Profile; }
    }
    protected new HttpApplication ApplicationInstance
    {
        get { return Context.ApplicationInstance; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
