/*
 * Sends a school code, a user name or mobile number and a pin to the web service's GetTable call,
 * which runs USP_Parent with Identity DeleteUser. It then shows the outcome in a browser alert.
 * The two click handlers build the same parameter table and differ only in the key used for the
 * name box.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using WebService;

public partial class AppServices_UserDelete : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Fields are cleared only on the first request, so values typed before a postback stay in
        // the boxes.
        if (!IsPostBack)
        {
            txtUserName.Text = string.Empty;
            txtSchoolCode.Text = string.Empty;
            txtPin.Text = string.Empty;
        }
    }
    protected void btnLogin_Click(object sender, EventArgs e)
    {
        try
        {
            WebService.SmsServicesClient objWS = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "DeleteUser");
            ht.Add("SchoolCode", txtSchoolCode.Text.Trim());
            ht.Add("Username", txtUserName.Text.Trim());
            ht.Add("Pin", txtPin.Text.Trim());
            // Only the Response column of row 0 is shown; an empty result is reported as invalid
            // credentials.
            dt = objWS.GetTable("USP_Parent", ht);


            if (dt.Rows.Count > 0)
            {
                string Message = dt.Rows[0]["Response"].ToString();
                ShowMessagePS(Message);
            }
            else
            {
                ShowMessagePS("Invalid Credentials!");
            }
            objWS = null;
            ht = null;
            dt = null;
        }
        catch (Exception)
        {

        }


    }
    private void ShowMessagePS(string msg)
    {
        // JavaScriptStringEncode escapes quotes and line breaks so the message cannot end the
        // single-quoted alert literal early.
        string script = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(),
                  "Confirmation", script, true);
    }
    protected void btndlt_Click(object sender, EventArgs e)
    {
        try
        {
            WebService.SmsServicesClient objWS = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "DeleteUser");
            ht.Add("SchoolCode", txtSchoolCode.Text.Trim());
            // This matches btnLogin_Click except that the name box is sent under the Mobileno key
            // instead of Username.
            ht.Add("Mobileno", txtUserName.Text.Trim());
            ht.Add("Pin", txtPin.Text.Trim());
            dt = objWS.GetTable("USP_Parent", ht);
            if (dt.Rows.Count > 0)
            {
                string Message = dt.Rows[0]["Response"].ToString();
                ShowMessagePS(Message);
            }
            else
            {
                ShowMessagePS("Invalid Credentials!");
            }
            objWS = null;
            ht = null;
            dt = null;
        }
        catch (Exception)
        {
        }
    }
    protected void btncancel_Click(object sender, EventArgs e)
    {

    }
}
