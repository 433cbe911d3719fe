/*
 * Runs a grievance page where a user enters an admission number and a 10-digit registered mobile,
 * receives a 4-digit OTP, confirms it, sees the student's details and then submits a subject and
 * description. Every lookup and write goes through SmsServicesClient, which takes a stored
 * procedure name and a Hashtable whose "Identity" entry selects the operation. Session carries the
 * OTP, AdmissionNo and AdmissionID between postbacks, and ViewState carries the messaging settings
 * loaded by GetAPI. The text of btnSendOtp marks the step: a click while it reads "Send OTP" sends
 * a code, and a click while it reads "Verify" checks it, so sending must come before verifying.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Text;
using WebService;

public class GrievanceForm : System.Web.UI.Page
{
    /// <summary>
    /// Holds the response of the SMS URL request in SendSMS only, and is closed right after it is
    /// received.
    /// </summary>
    HttpWebResponse myResp;
    protected HtmlHead Head1;
    protected Label lblBranchName;
    protected HiddenField hdnAdmissionID;
    protected Label Label1;
    protected TextBox txtUNameEmail;
    protected HtmlGenericControl divRolln;
    protected Label Label2;
    protected TextBox txtmob;
    protected HtmlGenericControl divMobileno;
    protected Label Label3;
    protected TextBox txtotp;
    protected HtmlGenericControl divOtp;
    protected Button btnSendOtp;
    protected HtmlGenericControl divbtnSend;
    protected Button btnVerify;
    protected Label lblName;
    protected TextBox lblnamevalue;
    protected Label lblRollno;
    protected TextBox lblRollnoValue;
    protected Label lblDepartment;
    protected TextBox lblDepartmentValue;
    protected Label lblClass;
    protected TextBox LblClassValue;
    protected Label lbltitle;
    protected TextBox txttitle;
    protected Label lblmsg;
    protected TextBox txtmsg;
    protected Button ButtonSave;
    protected ScriptManager ScriptManager;
    protected Button btnReset;
    protected HtmlGenericControl divStuDetail;
    protected HtmlForm f1;
    /// <summary>
    /// Filled by GetAPI and prefixed to the mobile number when sending. Because the page object is
    /// rebuilt on each request, it is empty again on every postback until GetAPI runs.
    /// </summary>
    private string CountryCode = string.Empty;
    private string WhatsappType = string.Empty;
    public string Admissionno { get; private set; }
    protected void Page_Load(object sender, EventArgs e)
    {
        // Controls hidden here stay hidden on later postbacks because their Visible state is kept
        // in ViewState. The hiding is skipped when Session already has an AdmissionID from an
        // earlier visit.
        if (!IsPostBack)
        {
            DdlBindChanged();

            if (Session["AdmissionID"] == null)
            {
                Label3.Visible = false;
                lblRollno.Visible = false;
                lblDepartment.Visible = false;
                lblClass.Visible = false;
                lbltitle.Visible = false;
                lblmsg.Visible = false;
                lblName.Visible = false;
                txtotp.Visible = false;
            }
        }

    }

    public void CheckStudentInfos(string Admissionno)
    {
        try
        {
            // Looks up the student by admission number with CheckStudentDtl. On a match it stores
            // the student's AdmissionNo and AdmissionID in Session, overwriting what
            // btnSendOtp_Click stored from the "ID" column. Failures are swallowed by the empty
            // catch.
            Label3.Visible = true;
            txtotp.Visible = true;
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "CheckStudentDtl");
            ht.Add("AdmissionNo", Admissionno);
            dt = obj.GetTable("USP_Parent", ht);


            if (dt.Rows.Count > 0)
            {

                Session["AdmissionNo"] = dt.Rows[0]["AdmissionNo"].ToString();
                Session["AdmissionID"] = dt.Rows[0]["AdmissionID"].ToString();
                Label3.Visible = true;
                txtotp.Visible = true;
                // The details are loaded only while btnSendOtp reads "Verify". That holds when
                // this is called from the OTP check in btnSendOtp_Click, but not from Verify_Click
                // before any OTP was sent.
                if (btnSendOtp.Text == "Verify")
                {
                  VerifyStudentDetails();

                }

            }
            else
            {
                // With no match, the Session identifiers are cleared, so a later ButtonSave_Click
                // has no AdmissionID to convert.
                ShowMessagePS("Admission No. not Found & pls check financial year.");
                Session["AdmissionNo"] = null;
                Session["AdmissionID"] = null;
                Label3.Visible = false;
                txtotp.Visible = true;
               
            }


            obj = null;
            ht = null;
            dt = null;


          
        }
        catch (Exception)
        {
        }
    }

    protected void GenerateOTP()
    {

        try
        {
            // Builds a 4-character code of distinct digits and keeps it in Session["OTP"] for the
            // comparison in btnSendOtp_Click.
            string numbers = "1234567890";
            string characters = numbers;
            // Doubles the pool to 20 characters. Each digit still appears exactly twice, so every
            // digit stays equally likely.
            characters += numbers;
            int PasswordLength = int.Parse("4");
            string otp = String.Empty;

            // Add random valid characters to the otp.
            for (int i = 0; i < PasswordLength; i++)
            {
                string randomCharacter = string.Empty;
                // Redraws until the digit is not already in the code. For example, draws of 7, 3,
                // 7, 0 and 5 give "7305", because the second 7 is rejected. With 10 digits and a
                // length of 4, the loop always ends.
                do
                {
                    int randomNumber = NextSecureNumber(characters.Length);
                    randomCharacter = characters.ToCharArray()[randomNumber].ToString();
                } while (otp.IndexOf(randomCharacter) != -1);
                otp += randomCharacter;
            }
            // Each send replaces the previous code, so only the most recently sent code can pass
            // verification.
            Session["OTP"] = otp;
        }
        catch (Exception)
        {
        }
    }

    private static int NextSecureNumber(int maxValue)
    {
        // Returns a value from 0 to maxValue - 1 taken from cryptographic random bytes. maxValue
        // must be above zero, because a zero divisor in the modulo throws DivideByZeroException.
        byte[] bytes = new byte[4];
        using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
        {
            rng.GetBytes(bytes);
        }
        return (int)(BitConverter.ToUInt32(bytes, 0) % (uint)maxValue);
    }

    // A Task, waited for by the caller: under Mono a fault in an async void method ends the whole site's process.
    private async System.Threading.Tasks.Task SendSMS(string MobileNo)
    {
        // GetAPI has to run first: it fills ViewState["WhatsappType"], ViewState["API"],
        // ViewState["TokenID"] and CountryCode, which both send paths below read.
        GetAPI();
        GenerateOTP();

        SmsServicesClient obj = new SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataSet ds = new DataSet();

        ht.Add("Identity", "GetOtp");
        ht.Add("ShortCode", "eduapp");
        ds = obj.GetDataset("USP_mstMessageTemplate", ht);

        // If no "GetOtp" template row exists, nothing is sent and divOtp is not shown by this
        // method, although the code is still stored in Session.
        if (ds.Tables[0].Rows.Count > 0)
        {
            string message = ds.Tables[0].Rows[0]["MessageMatter"].ToString();

            message = message.Replace("[OTP]", Session["OTP"].ToString());

            // If GetAPI found no settings row, this ViewState entry is missing and ToString
            // throws. The exception travels through the Task to Wait in btnSendOtp_Click, where
            // its empty catch swallows it, and the button keeps its "Send OTP" text.
            if (ViewState["WhatsappType"].ToString() == "O")
            {
                var messageSender = new WhatsappWeb();

                var matchingSubstrings = ExtractData(message);

                string myStrings = string.Empty;
                // Only the last brace-enclosed value survives. For a message "Code {4821} valid
                // {10} min", ExtractData returns "4821" and "10", and just "10" becomes the single
                // WhatsApp parameter.
                foreach (string s in matchingSubstrings)
                {
                    myStrings = s;

                }
                string[] strParam;
                strParam = new string[] { myStrings };
                var parameters = strParam;

                await messageSender.SendMessageAsync(ViewState["API"].ToString(), ViewState["TokenID"].ToString(), "eduapp", CountryCode + MobileNo, parameters);

            }
            else
            {
                var url = new StringBuilder();
               
              
                    string sendurl = ds.Tables[0].Rows[0]["BalanceURL"].ToString();
                    // Converting through Int64 drops leading zeros, so "0987654321" becomes
                    // "987654321". Input that is not digits throws FormatException here.
                    sendurl = sendurl.Replace("[mob]", CountryCode + Convert.ToInt64(MobileNo).ToString());
                    sendurl = sendurl.Replace("[msg]", message);
                    
                    sendurl = sendurl.Replace("[pdf]","");
                    sendurl = sendurl.Replace("[img]", "");
                    
                    // Bracket and brace stripping runs after the message is inserted, so braces
                    // inside the message text are removed from the sent text as well.
                    sendurl = sendurl.Replace("[", "");
                    sendurl = sendurl.Replace("]", "");
                    sendurl = sendurl.Replace("{", "");
                    sendurl = sendurl.Replace("}", "");

                    url.AppendFormat(sendurl);


                    // These ServicePointManager settings are static, so they apply to every later
                    // outbound request in the application domain, not only this one.
                    ServicePointManager.Expect100Continue = true;
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3 | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                    HttpWebRequest req = (HttpWebRequest)WebRequest.Create(sendurl);
                    myResp = (HttpWebResponse)req.GetResponse();
                    myResp.Close();
                
            }

            divOtp.Visible = true;
        }

        obj = null;
        ht = null;
        ds = null;
    }
    //-----------------------
    private void GetAPI()
    {

        try
        {
            // "NO" is the default, so Active reads "NO" whenever no settings row is returned or
            // the call fails before it is overwritten.
            ViewState["Active"] = "NO";
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "GetAPI");      

            dt = obj.GetTable("USP_mstMessageTemplate", ht);

            if (dt.Rows.Count > 0)
            {
                ViewState["API"] = dt.Rows[0]["URL"].ToString();
                ViewState["WhatsappAPI"] = dt.Rows[0]["BalanceURL"].ToString();
                ViewState["MobCount"] = dt.Rows[0]["MobCount"].ToString();

                ViewState["Active"] = dt.Rows[0]["Active"].ToString();
                ViewState["CountryCode"] = dt.Rows[0]["CountryCode"].ToString();
                ViewState["TokenID"] = dt.Rows[0]["SENDERID"].ToString();
                ViewState["WhatsappType"] = dt.Rows[0]["WhatsappType"].ToString();

                CountryCode = dt.Rows[0]["CountryCode"].ToString();

            }

            obj = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            // A failure is reported as an alert, but SendSMS still goes on with whatever settings
            // were already present.
            ShowMessagePS(ex.Message);
        }
    }

    //-----------------------
    private void VerifyStudentDetails()
    {
        // Queries CheckStudentVerify by the trimmed admission number and fills the detail boxes.
        // It does nothing when there is no row, and its empty catch hides any failure.
        try
        {
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "CheckStudentVerify");
            ht.Add("AdmissionNo", txtUNameEmail.Text.Trim());
            dt = obj.GetTable("USP_ParentOnlineAppUrl", ht);


            if (dt.Rows.Count > 0)
            {



                lblRollno.Visible = true;
                lblDepartment.Visible = true;
                lblClass.Visible = true;
                lbltitle.Visible = true;
                lblmsg.Visible = true;
                txtUNameEmail.Visible = true;
                lblnamevalue.Text = dt.Rows[0]["studentname"].ToString();
                lblRollnoValue.Text = dt.Rows[0]["Rollno"].ToString();
                lblDepartmentValue.Text = dt.Rows[0]["mothername"].ToString();
                // Joins class and section with a dash; for example, "10" and "A" give "10-A".
                LblClassValue.Text = dt.Rows[0]["class"].ToString() + '-' + dt.Rows[0]["Section"].ToString();
                ButtonSave.Visible = true;
                btnReset.Visible = true;

            }
        }
        catch (Exception)
        {
        }
    }
    //----------------------------------
    protected void btnSendOtp_Click(object sender, EventArgs e)
    {
        try
        {
            // The first check is always true because Trim never returns null, so only the
            // empty-string test rejects input.
            if (txtUNameEmail.Text.Trim() != null && txtUNameEmail.Text.Trim() != "")
            {
                // Only the length is checked: any 10 characters pass here. A non-numeric value
                // fails later in SendSMS's Int64 conversion.
                if (txtmob.Text.Length == 10)
                {
                    SmsServicesClient obj = new SmsServicesClient();
                    Hashtable ht = new Hashtable();
                    DataTable dt = new DataTable();

                    ht.Add("Identity", "CheckParentDtl");
                    ht.Add("AdmissionNo", txtUNameEmail.Text.Trim());
                    ht.Add("Mobileno", txtmob.Text.Trim());
                    dt = obj.GetTable("USP_Parent", ht);


                    if (dt.Rows.Count > 0)
                    {

                        Session["AdmissionNo"] = dt.Rows[0]["AdmissionNo"].ToString();
                        // AdmissionID comes from the "ID" column of CheckParentDtl here, while
                        // CheckStudentInfos later takes it from an "AdmissionID" column.
                        Session["AdmissionID"] = dt.Rows[0]["ID"].ToString();


                        if (btnSendOtp.Text == "Send OTP")
                        {
                            divOtp.Visible = true;
                            // Blocks until sending finishes, so any fault from SendSMS surfaces in
                            // this method's catch instead of being lost.
                            SendSMS(txtmob.Text.Trim()).Wait();
                            // Runs only if SendSMS completed without throwing, so the next click
                            // performs verification.
                            btnSendOtp.Text = "Verify";
                        }
                        else if (btnSendOtp.Text == "Verify")
                        {
                                // If the session has expired, Session["OTP"] is null and ToString
                                // throws; the empty catch below then ends the click with no
                                // message.
                                if (Session["OTP"].ToString() == txtotp.Text.Trim())
                                {
                                    
                                    // After a correct code, this reloads the student record and,
                                    // since the button reads "Verify", fills the details that
                                    // divStuDetail shows.
                                    CheckStudentInfos(txtUNameEmail.Text.Trim());
                                    divOtp.Visible = false;
                                    divMobileno.Visible = false;
                                    divOtp.Visible = false;
                                    divbtnSend.Visible = false;
                                    divStuDetail.Visible = true;

                                }
                                else
                                {
                                    ScriptManager.RegisterStartupScript(this, GetType(),
                                   "alertMessage",
                                   "alert('Invalid OTP!');",
                                    true);
                                }




                        }

                    }
                    else
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(),
                        "alertMessage",
                        "alert('Admissionno and Registerd Mobile not Found. Or Deactived User!');",
                         true);

                    }

                    obj = null;
                    ht = null;
                    dt = null;

                }
                else
                    {
                        ShowMessagePS("Invalid Mobile No.!");
                    }



            }
            else
            {
                ShowMessagePS("Admission Must Be Filled Out..!");
            }


        }
        catch (Exception)
        {
        }
    }
    private void ShowMessagePS(string msg)
    {
        // JavaScriptStringEncode escapes quotes and backslashes so the text stays inside the
        // single-quoted alert literal.
        string s1 = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        // Startup scripts are keyed by type and key, and a second registration with the same pair
        // in one request is ignored. So only the first ShowMessagePS call in a request produces an
        // alert.
        ScriptManager.RegisterStartupScript(this, GetType(), "Confirmation", s1, true);
    }

    private void CheckStudentInfo(string admissionno)
    {

    }
    protected void ddlFY_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Clears the admission number so a lookup is not run against the previous entry.
        txtUNameEmail.Text = "";
    }
    protected void Verify_Click(object sender, EventArgs e)
    {
        // Branches on btnVerify's caption. "Request OTP" deliberately does nothing, and an unknown
        // caption only shows a prompt.
        if (txtUNameEmail.Text != null && txtUNameEmail.Text != "")
        {

            if (btnVerify.Text == "Send OTP" || btnVerify.Text== "Send OTP")
            {
               CheckStudentInfos(txtUNameEmail.Text);

            }

            else if (btnVerify.Text == "Request OTP")
            {
            }
            else if (btnVerify.Text == "Verify")
            {
                CheckStudentInfos(txtUNameEmail.Text.Trim());
            }
            else
            {
                ShowMessagePS("Please fill Admission No.");
            }
        }

        // This lookup runs whether or not the admission box is empty. The handler has no
        // try/catch, so a service failure here reaches ASP.NET's error handling.
        SmsServicesClient obj = new SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();

        ht.Add("Identity", "CheckStudentVerify");
        ht.Add("AdmissionNo", txtUNameEmail.Text.Trim());
        dt = obj.GetTable("USP_ParentOnlineAppUrl", ht);


        if (dt.Rows.Count > 0)
        {
            // On a match, the student details are fetched up to three times: by the branch above,
            // by this call and by VerifyStudentDetails. The detail fields are then set again
            // directly below.
            CheckStudentInfos(txtUNameEmail.Text);
            VerifyStudentDetails();

            Label3.Visible = true;

            lblRollno.Visible = true;
            lblDepartment.Visible = true;
            lblClass.Visible = true;
            lbltitle.Visible = true;
            lblmsg.Visible = true;
            lblName.Visible = true;
            txtotp.Visible = true;
            lblnamevalue.Visible = true;
            lblRollnoValue.Visible = true;
            lblDepartmentValue.Visible = true;
            LblClassValue.Visible = true;
            txttitle.Visible = true;
            txtmsg.Visible = true;


            lblnamevalue.Text = dt.Rows[0]["studentname"].ToString();
            hdnAdmissionID.Value = dt.Rows[0]["studentname"].ToString();
            lblRollnoValue.Text = dt.Rows[0]["Rollno"].ToString();
            lblDepartmentValue.Text = dt.Rows[0]["mothername"].ToString();
            LblClassValue.Text = dt.Rows[0]["class"].ToString() +'-'+ dt.Rows[0]["Section"].ToString();

           

        }

    }
    private void DdlBindChanged()
    {
        // Loads the "GetFY" result only to show the LicenceTo value of its first row as the branch
        // name. Errors leave the label unchanged.
        try
        {

            SmsServicesClient obj = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataSet ds = new DataSet();

            ht.Add("Identity", "GetFY");
            ds = obj.GetDataset("USP_Login", ht);


            // Tables[0] must exist; if the dataset comes back without tables, the indexer throws
            // and the empty catch hides it.
            if (ds.Tables[0].Rows.Count > 0)
            {
                lblBranchName.Text = ds.Tables[0].Rows[0]["LicenceTo"].ToString();

            }

            obj = null;
            ht = null;
            ds = null;

        }
        catch (Exception)
        {
        }
    }
    private static List<string> ExtractData(string input)
    {
        // Returns the text between each pair of braces, in order, without the braces. Input with
        // no braces gives an empty list, and SendSMS then sends an empty parameter.
        List<string> extractedData = new List<string>();
        // The lazy ".*?" stops at the first closing brace, so "{a}{b}" yields "a" and "b" rather
        // than one match "a}{b".
        Regex regex = new Regex(@"\{(.*?)\}");
        MatchCollection matches = regex.Matches(input);
        foreach (Match match in matches)
        {
            extractedData.Add(match.Groups[1].Value);
        }

        return extractedData;
    }
    protected void ButtonSave_Click(object sender, EventArgs e)
    {
        try
        {
            // Builds the insert parameters from Session and the form, and reports success only
            // when the procedure reports more than zero affected rows.
            DateTime now = DateTime.Now;


            // In a custom format, "/" is replaced by the current culture's date separator, so the
            // separator sent depends on the server culture.
            string strDate = now.ToString("dd/MM/yyyy");
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            ht.Add("FY", Session["FY"]);
            ht.Add("UserID", Session["AdmissionID"]);
            ht.Add("Date", strDate);
           
            ht.Add("MobileNo", txtmob.Text);
            ht.Add("GPRCANType", "REQUEST");
            ht.Add("Subject", txttitle.Text);
            ht.Add("Description", txtmsg.Text);
            ht.Add("PersonName", lblnamevalue.Text);
            // Throws if Session["AdmissionID"] is missing or not an integer, for example after the
            // session expires. The catch then writes to the console and the user sees no alert.
            ht.Add("AdmissionID", Convert.ToInt32(Session["AdmissionID"].ToString()));

            ht.Add("Identity", "Insert");
            int Result = obj.GetExecuteQuery("USP_tblStudentGatePass", ht);
            if (Result > 0)
            {
                 // The script alerts and then navigates back to this page with a fresh GET, so the
                 // form starts again from its first-load state.
                 ScriptManager.RegisterStartupScript(this, GetType(),
                "alertMessage",
                "alert('Form Submitted Successfully');window.location='GrievanceForm.aspx';",
                 true);

            }
            else
            {
                ShowMessagePS("Form could not be submitted. Please try again.");

            }


            obj = null;
            ht = null;
        }

        catch (Exception ex)
        {
            Console.WriteLine(ex.ToString());
        }
    }

    //-----------------
    protected void btnReset_Click(object sender, EventArgs e)
    {

        // Redirecting reloads the page as a non-postback, but Session values such as AdmissionID
        // and OTP survive. Page_Load therefore skips hiding the fields when AdmissionID is still
        // set.
        Response.Redirect("GrievanceForm.aspx");
    }
}
