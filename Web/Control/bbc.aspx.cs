/*
 * Page whose load handler is empty, so it renders only its markup.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing.Imaging;


    public partial class Control_bbc : System.Web.UI.Page
    {
    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
