/*
 * Result page that shows a success image on first load. Its Close button sends the browser to the
 * parent login page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


public partial class resultssuccess : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            string status = "Ok";
            if (status.ToString() == "Ok")
            {
                imgSuccess.ImageUrl = "~/img/success.gif";
            }
            else
            {

                imgSuccess.ImageUrl = "~/img/NA.png";
                lblTransactionNo.Text = "";
            }
        }

    }
    protected void btnClose_Click(object sender, EventArgs e)
    {
        // Passing false lets the current request finish before the browser follows the redirect.
        Response.Redirect("~/Parent/Login.aspx", false);
    }
}
