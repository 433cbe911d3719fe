/*
 * Asks a remote service to back up the database into a user-typed folder and reports the result in
 * a browser alert; the click handler sends the text box's value as the location and shows the
 * exception message on failure.
 */
using System;
using System.Collections;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Control_BackUp : System.Web.UI.Page
{  
    private string Path;
    private string ProposedPath;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            Path = Directory.GetCurrentDirectory();
            ProposedPath = "d:\\Backup\\";
            // Page fields are rebuilt on each request, so the text box is what carries the
            // location to the click handler.
            txtLocation.Text = ProposedPath;
        }       
    }
    protected void btnBackUp_Click(object sender, EventArgs e)
    {
        try
        {
            WebService.SmsServicesClient sc = new WebService.SmsServicesClient();
            Hashtable hsUpdateUser = new Hashtable();
            hsUpdateUser.Add("Location", txtLocation.Text);
            sc.GetExecuteQuery("BackupDatabase", hsUpdateUser);
            ShowMessage("Backup taken successfully.");
            sc = null; hsUpdateUser = null;    
        }
        
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    private void ShowMessage(string msg)
    {
        // Encoding escapes quotes and line breaks so a message cannot end the single-quoted
        // literal early.
        string script = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", script, true);       
    }
}
