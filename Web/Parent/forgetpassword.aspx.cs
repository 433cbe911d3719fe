/*
 * Sends a student's stored password to their registered mobile by SMS when the button is clicked.
 * GetAPI first loads the SMS gateway URL template through the service and keeps it in ViewState.
 * The click handler then reads the admission row from MySQL and builds the message from the name
 * and password. It fills the [mob] and [msg] tokens of the URL, issues the HTTP request and shows
 * a masked number. Only GetAPI catches errors, reporting them through ShowMessage as a browser
 * alert.
 */
using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using WebService;
using System.Collections;
using MySqlConnector;
using System.Net;
using System.Text;
using System.IO;
using System.Web.Services;

public partial class Parent_forgetpassword : System.Web.UI.Page
{
    private string api;
    private string MessageMatter;
    HttpWebResponse myResp;
    /// <summary>
    /// Read when the page object is created, so a missing connection string entry fails every
    /// request.
    /// </summary>
    string conn = ConfigurationManager.ConnectionStrings["myConnectionString"].ToString();

    protected void Page_Load(object sender, EventArgs e)
    {
        
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        GetAPI();
        string adNo = TextBox1.Text;
        MySqlConnection con = new MySqlConnection(conn);
        con.Open();
        MySqlCommand cmd = new MySqlCommand("select SMSALERT,SPassword,StudentName from PELDERIX_tbladmission where AdmissionNo=@AdmissionNo", con);
        cmd.Parameters.AddWithValue("@AdmissionNo", adNo);
        MySqlDataAdapter sda = new MySqlDataAdapter(cmd);
        DataTable dt = new DataTable();
        sda.Fill(dt);
        con.Close();
        // With no matching admission number nothing is sent and the label is left unchanged.
        if (dt.Rows.Count > 0)
        {
            String mobile = dt.Rows[0]["SMSALERT"].ToString();
            String password = dt.Rows[0]["SPassword"].ToString();
            String stdname = dt.Rows[0]["StudentName"].ToString();

            api = ViewState["API"].ToString();
            MessageMatter = "Hello: [SNAME] here is your password [password]";
            MessageMatter = MessageMatter.Replace("[SNAME]", stdname);
            MessageMatter = MessageMatter.Replace("[password]", password);
            // Parsing to Int64 drops leading zeros: "09876543210" becomes "9876543210";
            // non-numeric text throws FormatException.
            api = api.Replace("[mob]", Convert.ToInt64(mobile).ToString());
            api = api.Replace("[msg]", MessageMatter);
            StringBuilder sbPostData = new StringBuilder();
            // With no arguments, AppendFormat still treats api as a format string, so braces in
            // the URL would be read as placeholders.
            sbPostData.AppendFormat(api);
            HttpWebRequest httpWReq = (HttpWebRequest)WebRequest.Create(sbPostData.ToString());
            // The gateway's reply is closed without being read, so its content does not affect the
            // result shown.
            myResp = (HttpWebResponse)httpWReq.GetResponse();
            myResp.Close();

            // Keeps characters from index 7 on: "9876543210" displays as "*******210"; a number
            // shorter than 7 characters throws.
            string mobhidden = "*******" + mobile.Substring(7);

            Label1.Text = "Your Password Has Been Sent to Registered Mobile Number " + mobhidden;
        }
    }
    private void GetAPI()
    {
        try
        {
            // Defaults to NO until a template row overwrites it; this page never reads it.
            ViewState["Active"] = "NO";
            SmsServicesClient objService = new SmsServicesClient();
            Hashtable parms = new Hashtable();
            DataTable dtgetapi = new DataTable();
            parms.Add("Identity", "GetAPI");
            dtgetapi = objService.GetTable("USP_mstMessageTemplate", parms);
            if(dtgetapi.Rows.Count>0)
            {
                ViewState["API"]= dtgetapi.Rows[0]["URL"].ToString();
                ViewState["Active"] = dtgetapi.Rows[0]["Active"].ToString();
            }
            objService = null;
            parms = null;
            dtgetapi = null;

        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    private void ShowMessage(string msg)
    {
        string Confmess;
        // JavaScriptStringEncode escapes quotes and line breaks so the message stays inside the
        // alert string literal.
        Confmess = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", Confmess, true);
    }
}
