/*
 * Code-behind for an ASP.NET Web Forms page whose controls are declared in the partial designer
 * class, with an empty load handler.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Net.Mail;
using System.Net.Mime;

public partial class Masters_Employee_EmployeeReports : System.Web.UI.Page
{
   
    /// <summary>
    /// Runs on every request, postbacks included, but sets no control values, so the dropdowns get
    /// no items from this code.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
