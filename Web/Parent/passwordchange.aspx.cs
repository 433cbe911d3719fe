/*
 * Lets a logged-in parent change their password. When the two text boxes match, the page sends the
 * trimmed new password and the session's AdmissionNo to USP_Parent with the updatepaswrd identity
 * through the web service client. A positive result goes to the FySellection page, and the logout
 * button clears the session keys.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;
using System.Data;

public partial class Parent_passwordchange : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {

        }
    }
    protected void btnenter_Click(object sender, EventArgs e)
    {
        // The check compares the untrimmed text, but the trimmed value is what gets saved, so "
        // abc" and "abc" fail the check yet would both be stored as "abc".
        if (txtnewpass.Text == txtnewconfirmpass.Text)
        {
            try
            {

                WebService.SmsServicesClient AD = new WebService.SmsServicesClient();
                System.Collections.Hashtable htable = new System.Collections.Hashtable();
                System.Data.DataTable objt = new System.Data.DataTable();
                htable.Add("Identity", "updatepaswrd");
                // If the session has no AdmissionNo this throws, and the catch below shows the
                // generic failure text.
                htable.Add("AdmissionNo", Session["AdmissionNo"].ToString());
                htable.Add("Password", txtnewpass.Text.Trim());
                // A result of zero or less shows no message and stays on the page.
                int SChecK = AD.GetExecuteQuery("USP_Parent", htable);
                if (SChecK > 0)
                {
                    ShowMessage("Password Reset Successfully..!");
                    Response.Redirect("../Parent/FySellection.aspx", false);
                }
            }
            catch (Exception ex)
            {
                Label1.Text = "Password could not be reset. Please try again...!";

            }
        }
        else
        {
            Label1.Text = "Password and Re-Password not matched...!";
        }
    }
    /// <summary>
    /// Performs the same update as the button handler, without the match check, the message or the
    /// error handling.
    /// </summary>
    public void newpasword()
    {
        WebService.SmsServicesClient AD = new WebService.SmsServicesClient();
        System.Collections.Hashtable htable = new System.Collections.Hashtable();
        System.Data.DataTable objt = new System.Data.DataTable();
        htable.Add("Identity", "updatepaswrd");
        htable.Add("AdmissionNo", Session["AdmissionNo"].ToString());
        htable.Add("Password", txtnewpass.Text.Trim());
        int SChecK = AD.GetExecuteQuery("USP_Parent", htable);
        if (SChecK > 0)
        {
            Response.Redirect("../Parent/FySellection.aspx", false);
        }
    }
    private void ShowMessage(string msg)
    {
        // The message is placed inside single quotes exactly as given, so it must not contain a
        // single quote.
        string strScript = "alert('" + msg + "');";

        ScriptManager.RegisterStartupScript(this, GetType(), "Confirmation", strScript, true);
    }
    protected void btnLogOut_Click(object sender, ImageClickEventArgs e)
    {

        Session["AdmissionNo"] = null;
        Session["AdmissionID"] = null;
        Session["STUFY"] = null;
        Session["STUBranchID"] = null;
        Session.Abandon();
        Response.Redirect("../Parent/Login.aspx", false);
    }
}
