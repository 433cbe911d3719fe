/*
 * Signs in parents using an admission number and financial year, with btnLogin.Text acting as the
 * step marker. "Submit" looks the student up: a student without a stored password is asked for a
 * mobile number ("Request OTP"), and one with a password moves straight to "Login". The OTP steps
 * generate a four-digit code into Session["OTP"], send it through SendSMS, and hold the student
 * under OTPAdmissionNo/OTPAdmissionID until the code matches. Only then, or after a password
 * check, are AdmissionNo and AdmissionID set. Failures show a JavaScript alert. A static page
 * method also returns the notice board as JSON.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading.Tasks;
using System.Text.RegularExpressions;
using WebService;

public partial class Parent_Login : System.Web.UI.Page
{
    /// <summary>
    /// First load only. A session that already has AdmissionID skips straight to Student.aspx.
    /// Otherwise the form resets to the admission-number step and any earlier OTP is cleared.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {


        if (!IsPostBack) {

            if (Session["AdmissionID"] == null)
            {
                // The year list has to be bound first, because every lookup reads
                // ddlFY.SelectedItem.Text.
                BindFinancialYear();
                // Stores the server's first active network address in ViewState, where SaveAllSMS
                // reads it.
                GetMacAddress();
                ddlBindChanged();
                txtpwd.Visible = false;
                lblPassword.Visible = false;
                btnLogin.Text = "Submit";
                Session["OTP"] = null;
                txtMobile.Visible = false;
                lblmobile.Visible = false;
                string title = "Greetings";
                string message = "Good Morning";
                // Registers a startup script that calls ShowPopup with a fixed title and message.
                ClientScript.RegisterStartupScript(GetType(), "Popup", "ShowPopup('" + title + "', '" + message + "');", true);
               
            }
            else
            {
                Response.Redirect("../Parent/Student.aspx", false);
            }
        }
    }
    #region OldLogin
    /// <summary>
    /// The lookup sends the admission number and mobile from the text boxes, not from the
    /// parameters, together with the selected year. A match stores the student under the
    /// OTP-prefixed keys only, so the parent is not signed in yet.
    /// </summary>
    private void CheckStudent(string Admno, string Mobileno)
    {
        try
        {
            WebService.SmsServicesClient AD = new WebService.SmsServicesClient();
            System.Collections.Hashtable htable = new System.Collections.Hashtable();
            System.Data.DataTable objt = new System.Data.DataTable();
            htable.Add("Identity", "CheckParent");
            htable.Add("AdmissionNo", txtUName.Text.ToString().Trim());
            htable.Add("Mobileno", txtMobile.Text.ToString().Trim());
            htable.Add("FY", ddlFY.SelectedItem.Text.ToString());
            objt = AD.GetTable("USP_Parent", htable);

            if (objt.Rows.Count > 0)
            {
                Session["OTPAdmissionNo"] = objt.Rows[0]["AdmissionNo"].ToString();
                Session["OTPAdmissionID"] = objt.Rows[0]["ID"].ToString();
                Session["SemesterID"] = objt.Rows[0]["SemesterID"].ToString();
                // GenerateOTP must run first, because SendSMS reads Session["OTP"] and
                // Session["OTPAdmissionID"].
                GenerateOTP();
                SendSMS();
                txtMobile.Visible = false;
                lblmobile.Visible = false;
                txtpwd.Visible = true;
                lblPassword.Visible = true;
                lblPassword.Text = "OTP";
                txtpwd.Attributes.Add("placeholder", "OTP Here");
                btnLogin.Text = "Login";
            }
            else
            {
                // A failed match clears the signed-in keys.
                Session["AdmissionNo"] = null;
                Session["AdmissionID"] = null;
                ShowMessagePS("Admissionno and Registerd Mobile not Found. Or Deactived User!");
            }
            AD = null;
            htable = null;
            objt = null;
        }
        catch (Exception ex)
        {
        }
    }
    /// <summary>
    /// Password sign-in. A match sets AdmissionNo, AdmissionID, SemesterID and FY in the session
    /// and redirects without ending the response. Exceptions are swallowed, so a service failure
    /// shows no message.
    /// </summary>
    private void StudentLogin(string Admno, string Mobileno)
    {
        try
        {
            WebService.SmsServicesClient AD = new WebService.SmsServicesClient();
            System.Collections.Hashtable htable = new System.Collections.Hashtable();
            System.Data.DataTable objt = new System.Data.DataTable();
            htable.Add("Identity", "CheckParentLogin");
            htable.Add("AdmissionNo", txtUName.Text.ToString().Trim());
            htable.Add("Password", txtpwd.Text.ToString().Trim());
            htable.Add("FY", ddlFY.SelectedItem.Text.ToString());

            objt = AD.GetTable("USP_Parent", htable);

            if (objt.Rows.Count > 0)
            {
                Session["AdmissionNo"] = objt.Rows[0]["AdmissionNo"].ToString();
                Session["AdmissionID"] = objt.Rows[0]["ID"].ToString();
                Session["SemesterID"] = objt.Rows[0]["SemesterID"].ToString();
                Session["FY"] = ddlFY.SelectedItem.Text.ToString();
                Response.Redirect("../Parent/Student.aspx", false);
            }
            else
            {
                Session["AdmissionNo"] = null;
                Session["AdmissionID"] = null;
                ShowMessagePS("Admissionno and Password not Found. Or Deactived User!");
            }
            AD = null;
            htable = null;
            objt = null;
        }
        catch (Exception ex)
        {
        }
    }
    /// <summary>
    /// Sends CheckParentLogin with the txtpwd value in the Mobileno slot and no year. On a match it
    /// generates an OTP without sending it.
    /// </summary>
    private void CheckStudentLogin(string Admno, string Mobileno)
    {
        try
        {
            WebService.SmsServicesClient AD = new WebService.SmsServicesClient();
            System.Collections.Hashtable htable = new System.Collections.Hashtable();
            System.Data.DataTable objt = new System.Data.DataTable();
            htable.Add("Identity", "CheckParentLogin");
            htable.Add("AdmissionNo", txtUName.Text.ToString().Trim());
            htable.Add("Mobileno", txtpwd.Text.ToString().Trim());

            objt = AD.GetTable("USP_Parent", htable);

            if (objt.Rows.Count > 0)
            {
                Session["OTPAdmissionNo"] = objt.Rows[0]["AdmissionNo"].ToString();
                Session["OTPAdmissionID"] = objt.Rows[0]["ID"].ToString();
                GenerateOTP();
            }
            else
            {
                Session["AdmissionNo"] = null;
                Session["AdmissionID"] = null;
                ShowMessagePS("Please Admissionno and Registerd Mobile not Found.!");
            }
            AD = null;
            htable = null;
            objt = null;
        }
        catch (Exception ex)
        {
        }
    }
    /// <summary>
    /// Wraps msg in single quotes inside an alert() call. It uses the same key as ShowMessage, and
    /// ScriptManager keeps only one startup script per type and key in a request, so a second alert
    /// registered in the same request is dropped.
    /// </summary>
    private void ShowMessagePS(string msg)
    {
        string strScript = "alert('" + msg + "');";

        ScriptManager.RegisterStartupScript(this, GetType(), "Confirmation", strScript, true);
    }

    /// <summary>
    /// Reads table 0 of the GetFY result for the LicenceTo label. BindFinancialYear takes table 1
    /// of the same procedure's output.
    /// </summary>
    private void ddlBindChanged()
    {
        try
        {
            WebService.SmsServicesClient AD = new WebService.SmsServicesClient();
            System.Collections.Hashtable htable = new System.Collections.Hashtable();
            System.Data.DataSet ds = new System.Data.DataSet();

            htable.Add("Identity", "GetFY");
            ds = AD.GetDataset("USP_Login", htable);

            if (ds.Tables[0].Rows.Count > 0)
            {
                lblBranchName.Text = ds.Tables[0].Rows[0]["LicenceTo"].ToString();
            }
            AD = null;
            htable = null;
            ds = null;
        }
        catch (Exception ex)
        {
        }
    }
    #endregion
    /// <summary>
    /// Routes by button text. For example: "Submit" to CheckStudent, then "Request OTP" with a
    /// 10-digit mobile to the two-argument CheckStudent, then "Login" with lblPassword "OTP" to the
    /// OTP comparison. A blank admission number stops at the alert.
    /// </summary>
    protected void btnLogin_Click(object sender, EventArgs e)
    {
        try
        {
            if (txtUName.Text.ToString() != null && txtUName.Text.ToString() != "")
            {
             

                // The one-argument overload decides between the password and OTP paths.
                if (btnLogin.Text == "Submit" || btnLogin.Text == "SUBMIT")
                {
                    CheckStudent(txtUName.Text.ToString());
                }
                else if (btnLogin.Text == "Request OTP")
                {
                    if (txtMobile.Text.ToString().Trim() != null || txtMobile.Text.ToString().Trim() != "")
                    {
                        // Uses the untrimmed length, so "98765" is rejected while any text of 10
                        // or more characters is passed on.
                        if (txtMobile.Text.Length < 10)
                        {
                            ShowMessagePS("Please enter Correct Mobile no. ");
                        }
                        else
                        {
                            CheckStudent(txtUName.Text.ToString().Trim(), txtMobile.Text.ToString().Trim());
                        }
                    }
                    else
                    {
                        ShowMessagePS("Please enter Mobile no. ");
                    }
                }
                
                else if (btnLogin.Text == "Login")
                {
                    // lblPassword.Text tells OTP mode apart from password mode. CheckStudent and
                    // forgetbtn_Click set it.
                    if (lblPassword.Text == "OTP")
                    {
                        if (txtpwd.Text != null || txtpwd.Text != "")
                        {
                            // A code is accepted only while Session["OTP"] is set. Both sides are
                            // trimmed, so "4821 " matches "4821".
                            if (Session["OTP"] != null && txtpwd.Text.ToString().Trim() == Session["OTP"].ToString().Trim())
                            {
                                // The student found for the OTP is signed in only now that it matches.
                                Session["AdmissionNo"] = Session["OTPAdmissionNo"];
                                Session["AdmissionID"] = Session["OTPAdmissionID"];
                                Response.Redirect("../Parent/passwordchange.aspx", false);
                            }
                            else
                            {
                                // The third wrong entry drops the OTP: a new one must be requested.
                                Session["OTPTries"] = Convert.ToInt32(Session["OTPTries"]) + 1;
                                if (Convert.ToInt32(Session["OTPTries"]) >= 3) { Session["OTP"] = null; }
                                // Example: GenerateOTP resets the count to 0, so the third
                                // mismatch makes it 3, clears the OTP and shows the request-new
                                // message. Further attempts then fail the null test above.
                                ShowMessagePS(Session["OTP"] == null ? "OTP not match! Please request a new OTP." : "OTP not match!");
                            }
                        }
                        else
                        {
                            ShowMessagePS("OTP Must be Filled out..!");
                        }
                    }
                    else if (txtpwd.Text == "")
                    {
                        ShowMessagePS("Password Must be Filled out..!");
                    }
                    else{
                        // Non-OTP mode with a non-empty field is treated as a password sign-in.
                        StudentLogin(txtUName.Text.ToString().Trim(), txtpwd.Text.ToString().Trim());
                    }

                }
            }
            else
            {
                ShowMessagePS("Please fill Admission No.");
            }
        }
        catch (Exception ex)
        {
        }
    }
    /// <summary>
    /// A found student with an empty Spassword goes to the OTP path: the mobile field is shown and
    /// the button becomes "Request OTP". Otherwise the password path is taken. txtpwd is made
    /// visible and then hidden again, so it ends hidden. Both paths lock the admission number and
    /// clear any earlier OTP.
    /// </summary>
    public void CheckStudent(string Admissionno)
    {
        try
        {
            WebService.SmsServicesClient AD = new WebService.SmsServicesClient();
            System.Collections.Hashtable htable = new System.Collections.Hashtable();
            System.Data.DataTable objt = new System.Data.DataTable();
            htable.Add("Identity", "CheckStudentParent");
            htable.Add("AdmissionNo", Admissionno);
            htable.Add("FY", ddlFY.SelectedItem.Text);
            objt = AD.GetTable("USP_Parent", htable);



            if (objt.Rows.Count > 0)
            {
                string password = objt.Rows[0]["Spassword"].ToString();
                if (password == null || password == "")
                {

                    txtpwd.Visible = true;
                    lblPassword.Text = "OTP";
                    btnLogin.Text = "Request OTP";
                    txtpwd.Visible = false;
                    txtMobile.Visible = true;
                    lblmobile.Visible = true;
                    Session["OTP"] = null;
                    txtUName.ReadOnly = true;
                }
                else
                {
                    // The year list is disabled in the browser only on the password path, which
                    // fixes the year for the chosen student.
                    ddlFY.Attributes.Add("disabled", "disabled");
                    txtpwd.Visible = true;
                    txtMobile.Visible = false;
                    lblmobile.Visible = false;
                    Session["OTP"] = null;
                    txtUName.ReadOnly = true;
                    lblPassword.Text = "Password";
                    lblPassword.Visible = true;
                    btnLogin.Text = "Login";
                    txtpwd.Attributes.Add("placeholder", "Password Here");
                }

            }
            else
            {
                ShowMessagePS("Admission No. not Found & pls check financial year.");
                Session["AdmissionNo"] = null;
                Session["AdmissionID"] = null;

            }
            AD = null;
            htable = null;
            objt = null;
        }
        catch (Exception ex)
        {
        }
    }

    /// <summary>
    /// Builds a four-digit code from a 20-character pool (the digits twice) with
    /// RNGCryptoServiceProvider. Each digit is a random uint modulo 20; for example, 37 % 20 = 17,
    /// which picks '8'. The do-while redraws any digit already in the code, so all four digits
    /// differ. Resetting OTPTries gives every new code three attempts.
    /// </summary>
    protected void GenerateOTP()
    {
        try
        {

            string numbers = "1234567890";
            string characters = numbers;
            characters += numbers;
            string otp = string.Empty;
            int length = int.Parse("4");
            using (var rng = new System.Security.Cryptography.RNGCryptoServiceProvider())
            {
                byte[] buffer = new byte[4];
                for (int i = 0; i < length; i++)
                {
                    string character = string.Empty;
                    do
                    {
                        rng.GetBytes(buffer);
                        int index = (int)(BitConverter.ToUInt32(buffer, 0) % (uint)characters.Length);
                        character = characters.ToCharArray()[index].ToString();
                    } while (otp.IndexOf(character) != -1);
                    otp += character;
                }
            }
            Session["OTP"] = otp;
            Session["OTPTries"] = 0;
        }
        catch (Exception ex)
        {
        }
    }
    /// <summary>
    /// Takes the template from table 1 of GetSmsOTPApi and puts the session OTP in place of
    /// "[OTP]". The recipient is txtMobile, or txtmob when txtMobile is blank, which is the
    /// forgot-password path. Missing session keys raise an exception that the outer catch swallows,
    /// so nothing is sent.
    /// </summary>
    private void SendSMS()
    {
        try
        {
            WebService.SmsServicesClient AD = new WebService.SmsServicesClient();
            System.Collections.Hashtable htable = new System.Collections.Hashtable();
            System.Data.DataSet ds = new System.Data.DataSet();

            var whatsapp = new WhatsappWeb();

            htable.Add("Identity", "GetSmsOTPApi");
            ds = AD.GetDataset("USP_smsAPI", htable);

            if (ds.Tables[0].Rows.Count > 0)
            {
                var Smsapi = ds.Tables[0].Rows[0]["URL"].ToString();
                var OTP = Session["OTP"].ToString();
                var Mobile = txtUName.Text.ToString().Trim();
                var AdNo = Session["OTPAdmissionID"].ToString();
                var MsgText = ds.Tables[1].Rows[0]["MessageMatter"].ToString();
                string mobile = String.Empty;
                MsgText = MsgText.Replace("[OTP]", OTP);
                if (txtMobile.Text.ToString().Trim() == "" || txtMobile.Text.ToString().Trim() == null)
                {
                    mobile = txtmob.Text.ToString().Trim();
                }
                else
                {
                    mobile = txtMobile.Text.ToString();
                }
                // Replaces a fixed word in the template with "Parent Portal" before the values in
                // braces are extracted.
                MsgText = MsgText.Replace("PELRORIA", "Parent Portal");

                // Only the last braced value survives the loop. For example, "Use {5831} for
                // {login}" sends ["login"], and a template without braces sends [""].
                List<string> valuesList = ExtractData(MsgText);
                string commaSeparatedValues = string.Empty;
                foreach (string value in valuesList)
                {
                    commaSeparatedValues = value; ;
                }
                string[] param = new string[] { commaSeparatedValues };

                // The send is fired on a background task and not awaited, so the page continues at
                // once. Errors from the send are written to the console only, and the "91" prefix
                // is put before the number.
                Task.Run(async () =>
                {
                    try
                    {
                        var result = await whatsapp.SendMessageAsync(System.Configuration.ConfigurationManager.AppSettings["WhatsappTemplateUrl"], "YOUR_WHATSAPP_API_TOKEN", "eduapp", "91" + mobile.ToString(), param);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.ToString());
                    }
                });
            }

        }
        catch (Exception ex)
        {

        }
    }
    /// <summary>
    /// The lazy .*? pattern makes "{a}{b}" yield "a" and "b" rather than "a}{b". Input with no
    /// braces returns an empty list.
    /// </summary>
    static List<string> ExtractData(string input)
    {
        List<string> values = new List<string>();

        // Define the regular expression pattern to match values inside curly brackets
        Regex regex = new Regex(@"\{(.*?)\}");

        // Match the input string against the pattern
        MatchCollection matches = regex.Matches(input);

        // Iterate over the matches and add the values to the list
        foreach (Match match in matches)
        {
            values.Add(match.Groups[1].Value);
        }

        return values;
    }
    /// <summary>
    /// Logs a message through USP_TblMessageLog with user id 99. It needs ViewState["MacAddress"],
    /// which GetMacAddress sets on first load and view state carries across postbacks.
    /// </summary>
    private void SaveAllSMS(string AdmnNo, string Desc, string MobileNo)
    {
        try
        {
            WebService.SmsServicesClient AD = new WebService.SmsServicesClient();
            System.Collections.Hashtable htable = new System.Collections.Hashtable();
            htable.Add("identity", "Insert");
            htable.Add("AdmissionNo", AdmnNo.ToString());
            htable.Add("Userid", Convert.ToInt32("99"));
            htable.Add("Macaddress", this.ViewState["MacAddress"].ToString());
            htable.Add("Message", Desc.ToString());
            htable.Add("Type", "OTP SMS");
            htable.Add("Mobileno", MobileNo.ToString());
            AD.GetExecuteQuery("USP_TblMessageLog", htable);
            AD = null;
            htable = null;
        }
        catch (Exception ex)
        {
        }
    }
    /// <summary>
    /// NetworkInterface enumerates the web server's own adapters. Only the first one that is Up is
    /// used, and the result is an empty string if none is Up or an exception occurs.
    /// </summary>
    private string GetMacAddress()
    {
        string macAddresses = string.Empty;
        try
        {
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (nic.OperationalStatus == OperationalStatus.Up)
                {
                    macAddresses += nic.GetPhysicalAddress().ToString();
                    break;
                }
            }
            this.ViewState["MacAddress"] = macAddresses;
            return macAddresses;

        }
        catch (Exception ex)
        {
            return macAddresses;
        }

    }
    /// <summary>
    /// Changing the year clears the admission number and hides the password field, so the lookup
    /// has to be repeated for the new year.
    /// </summary>
    protected void ddlFY_SelectedIndexChanged(object sender, EventArgs e)
    {
        txtpwd.Visible = false;
        lblPassword.Visible = false;
        txtUName.Text = "";
    }
    /// <summary>
    /// Needs an admission number and a txtmob text of exactly 10 characters. A CheckParent match
    /// issues and sends an OTP like the mobile path, switches to OTP "Login" and starts a
    /// 120-second client timer, but does not set SemesterID.
    /// </summary>
    protected void forgetbtn_Click(object sender, EventArgs e)
    {
        try
        {
            if (txtUName.Text.ToString().Trim() != null && txtUName.Text.ToString().Trim() != "")
            {
                if(txtmob.Text.Length == 10)
                {

                

                WebService.SmsServicesClient AD = new WebService.SmsServicesClient();
                System.Collections.Hashtable htable = new System.Collections.Hashtable();
                System.Data.DataTable objt = new System.Data.DataTable();
                htable.Add("Identity", "CheckParent");
                htable.Add("AdmissionNo", txtUName.Text.ToString().Trim());
                htable.Add("Mobileno", txtmob.Text.ToString().Trim());
                htable.Add("FY", ddlFY.SelectedItem.Text);
                objt = AD.GetTable("USP_Parent", htable);



                if (objt.Rows.Count > 0)
                    {
                        Session["OTPAdmissionNo"] = objt.Rows[0]["AdmissionNo"].ToString();
                        Session["OTPAdmissionID"] = objt.Rows[0]["ID"].ToString();
                        GenerateOTP();
                        SendSMS();
                        txtMobile.Visible = false;
                        lblmobile.Visible = false;
                        txtpwd.Visible = true;
                        lblPassword.Visible = true;
                        lblPassword.Text = "OTP";
                        txtpwd.Attributes.Add("placeholder", "OTP Here");
                        btnLogin.Text = "Login";
                        ScriptManager.RegisterStartupScript(this, GetType(), "startTimer", "startTimer(120);", true);
                    }
                    else
                    {
                        Session["AdmissionNo"] = null;
                        Session["AdmissionID"] = null;
                        ShowMessagePS("Admissionno and Registerd Mobile not Found. Or Deactived User!");
                    }
                    AD = null;
                    htable = null;
                    objt = null;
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
        catch (Exception ex)
        {
        }
    }
    #region Bindfnancialyr
    /// <summary>
    /// Sorts table 1 of GetFY by FY descending and binds only the first four rows. With six years,
    /// only the top four in that order are offered. Errors show as an alert.
    /// </summary>
    private void BindFinancialYear()
    {
        try
        {
            WebService.SmsServicesClient AD = new WebService.SmsServicesClient();
            System.Collections.Hashtable htable = new System.Collections.Hashtable();
            System.Data.DataSet ds = new System.Data.DataSet();
            System.Data.DataTable DT = new System.Data.DataTable();
            htable.Add("Identity", "GetFY");
            ds = AD.GetDataset("USP_Login", htable);

            if (ds.Tables[1].Rows.Count > 0)
            {
                var query = from row in ds.Tables[1].AsEnumerable()
                            orderby row["FY"] descending
                            select row;
                DT = query.Take(4).CopyToDataTable<DataRow>();

                ddlFY.DataSource = DT;
                ddlFY.DataTextField = "FY";
                ddlFY.DataValueField = "ID";
                ddlFY.DataBind();

            }
            AD = null;
            htable = null;
            ds = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    private void ShowMessage(string msg)
    {
        string strScript = "alert('" + msg + "');";

        ScriptManager.RegisterStartupScript(this, GetType(), "Confirmation", strScript, true);
    }
    #endregion
    #region bindSlider
    /// <summary>
    /// A page method callable from client script with session access. It returns
    /// [{"Table1":[{column:value,...},...]}] built from the GetNoticeBoard rows, with column names
    /// trimmed. If any step fails, the caller receives the exception text instead of JSON.
    /// </summary>
    [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    [System.Web.Services.WebMethod(EnableSession = true)]
    public static string binds()
    {
        try
        {
            List<Dictionary<string, object>> MainList = new
            List<Dictionary<string, object>>();
            List<Dictionary<string, object>> rows = null;
            Dictionary<string, object> data = new Dictionary<string, object>();
            Dictionary<string, object> row = null;


            System.Web.Script.Serialization.JavaScriptSerializer serializer =
            new System.Web.Script.Serialization.JavaScriptSerializer();

            WebService.SmsServicesClient AD = new WebService.SmsServicesClient();
            System.Collections.Hashtable htable = new System.Collections.Hashtable();
            System.Data.DataTable objt = new System.Data.DataTable();

            htable.Add("Identity", "GetNoticeBoard");

            objt = AD.GetTable("USP_Parent", htable);

            System.Data.DataTable tblnew = new System.Data.DataTable();
            for (int i = 0; i < objt.Rows.Count; i++)
            {
                System.Data.DataRow rownew = tblnew.NewRow();
                tblnew.Rows.Add(rownew);
            }

            System.Data.DataSet ds = new System.Data.DataSet();
            // Only objt is added, so the loop runs once and the "Table1" key is added once.
            ds.Tables.Add(objt);
            foreach (System.Data.DataTable table in ds.Tables)
            {
                rows = new List<Dictionary<string, object>>();
                foreach (DataRow dr in table.Rows)
                {
                    row = new Dictionary<string, object>();
                    foreach (DataColumn col in table.Columns)
                    {
                        row.Add(col.ColumnName.Trim(), dr[col]);
                    }
                    rows.Add(row);
                }
                data.Add("Table1", rows);

            }
            MainList.Add(data);
            return serializer.Serialize(MainList);

        }
        catch (Exception ex)
        {
            return ex.ToString();
        }
    }
    #endregion

}
