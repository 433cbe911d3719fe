/*
 * Opens and closes a popup by setting the CSS display of the light and fade elements on button
 * clicks; page load does nothing.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Student_assignroot : System.Web.UI.Page
{
    #region "Page Load"
    protected void Page_Load(object sender, EventArgs e)
    {

    }
    #endregion

    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        light.Style.Add("display", "block");
        fade.Style.Add("display", "block");
    }
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        // Reverses btnAddNew_Click by hiding both elements together.
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
    }
}
