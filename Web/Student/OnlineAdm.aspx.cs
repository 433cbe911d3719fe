/*
 * Runs an online student registration page. On the first request it resolves the current financial
 * year, fills the branch, financial-year and class lists, and caches the selected branch's
 * registration charge in session. On save, the form is inserted through the SmsServicesClient web
 * service; the returned registration number goes to ViewState and the internal registration ID to
 * session. When the charge is positive, the branch's payment credentials are loaded into page
 * fields, copied into session with a generated transaction ID, and the browser is redirected
 * either to a separate transaction page or, after a payment log row is written, to a gateway URL
 * signed with HMAC-SHA512. Most data calls send a Hashtable to a named stored procedure, and its
 * "Identity" entry selects the operation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.Configuration;
using System.Web.Mail;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;

using WebService;
using System.Data;
public partial class Student_OnlineAdm : System.Web.UI.Page
    {
      
        #region "Local Variables"
        string api;
        string MessageMatter;
        /// <summary>
        /// Payment credentials filled by GetOnlineCredentials from the branch's credentials row.
        /// Page fields are not kept across postbacks, so these hold values only within the request
        /// that loaded them.
        /// </summary>
        string MerchantId;
        string Username;
        string Password;
        string APIkey;
        string SUCCESS_URL;
        string OnlinePayActive;
        string PrivateKey;
        /// <summary>
        /// Upper-cased gateway name. It stays null when no credentials row is found;
        /// GateWay.ToString() in the pay handlers then throws, and the message reaches ShowMessage.
        /// </summary>
        string GateWay;
        /// <summary>
        /// Transaction ID, amount text, customer text and date string, assembled in the pay
        /// handlers just before the gateway call.
        /// </summary>
        string Txnid, CoKls, CustVar, DTime;
        /// <summary>
        /// Integer charge parsed from Session["CoKls"]. A value of 0 or less skips payment
        /// entirely.
        /// </summary>
        int RegistrationCharge;
        #endregion
        protected void Page_Load(object sender, EventArgs e)
        {


            // A fixed user ID is stored in ViewState here, so the null check below passes on every
            // request.
            ViewState["UserID"] = 9901;
            if (ViewState["UserID"] != null)
            {
                // Binding runs only on the first request. Postbacks rely on ViewState to keep the
                // lists, and rebinding them would lose the user's selections.
                if (!IsPostBack)
                {
                    // All five permission flags are set to the string "True" here rather than
                    // loaded through CheckPermission.
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    // Order matters. getfy puts the year into Session["FY"], which BindBranch
                    // sends. BindBranch must fill ddlBranchID before BindClass and
                    // GetRegistrationAmount read its SelectedValue. BindFinancialYear must fill
                    // ddlFY before GetRegistrationAmount reads it.
                    getfy();
                    BindBranch();
                    BindFinancialYear();
                    BindClass();
                    GetRegistrationAmount();
                }
            }
            else
            {
                Response.Redirect("~/Admission.aspx", false);
            }
        }

        #region "Function"

        /// <summary>
        /// Used to check permission
        /// </summary>
        private void CheckPermission()
        {
            // Loads the permission flags for the session user and the Admission menu from
            // USP_login, using only the first row. If no row comes back or any exception occurs,
            // every flag becomes the string "False".
            try
            {
                SmsServicesClient Objservice = new SmsServicesClient();
                Hashtable Objht = new Hashtable();
                DataTable dt = new DataTable();

                Objht.Add("Identity", "CheckPermission");
                Objht.Add("UserName", Session["UserName"]);
                Objht.Add("Password", Session["Password"]);
                Objht.Add("MenuName", "Admission");
                dt = Objservice.GetTable("USP_login", Objht);
                if (dt.Rows.Count > 0)
                {
                    ViewState["UADD"] = dt.Rows[0]["UADD"].ToString();
                    ViewState["UDELETE"] = dt.Rows[0]["UDELETE"].ToString();
                    ViewState["UEDIT"] = dt.Rows[0]["UEDIT"].ToString();
                    ViewState["UPRINT"] = dt.Rows[0]["UPRINT"].ToString();
                    ViewState["UVIEW"] = dt.Rows[0]["UVIEW"].ToString();
                }

                else
                {
                    ViewState["UADD"] = "False";
                    ViewState["UDELETE"] = "False";
                    ViewState["UEDIT"] = "False";
                    ViewState["UPRINT"] = "False";
                    ViewState["UVIEW"] = "False";

                }
                Objservice = null;
                Objht = null;
                dt = null;
            }
            catch (Exception ex)
            {
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";
            }
        }


        /// <summary>
        /// Fills ddlClass with the selected branch's classes and puts a "Select" placeholder with
        /// value 0 at index 0. Any exception is swallowed, and the list keeps whatever it had
        /// before.
        /// </summary>
        private void BindClass()
        {
            try
            {
                SmsServicesClient Objservice = new SmsServicesClient();
                Hashtable Objht = new Hashtable();
                DataTable dt = new DataTable();

                Objht.Add("Identity", "mstBindClassReg");
                Objht.Add("BranchID", ddlBranchID.SelectedValue);
                dt = Objservice.GetTable("USP_tblRegistrationOnline", Objht);
                // NewRow copies the table's schema, so the result must contain Class and ID
                // columns; otherwise the assignments throw and the catch skips binding.
                DataRow dr = dt.NewRow();
                dr["Class"] = "Select";
                dr["ID"] = "0";
                dt.Rows.InsertAt(dr, 0);

                ddlClass.DataSource = dt;
                ddlClass.DataTextField = "Class";
                ddlClass.DataValueField = "ID";
                ddlClass.DataBind();
                Objservice = null;
                Objht = null;
                dt = null;
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Stores the FY column of the first returned row in Session["FY"]. With no rows the
        /// session value is left unchanged. There is no try/catch here, so a service error
        /// propagates out of Page_Load.
        /// </summary>
        public void getfy()
        {
            SmsServicesClient Objservice = new SmsServicesClient();
            Hashtable Objht = new Hashtable();
            DataTable dt = new DataTable();
            DataSet ds = new DataSet();

            Objht.Add("Identity", "GetFY");
            ds = Objservice.GetDataset("USP_tblRegistrationOnline", Objht);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Session["FY"] = ds.Tables[0].Rows[0]["FY"].ToString();

            }
            Objservice = null;
            Objht = null;
        }


        /// <summary>
        /// Same binding as BindClass, but it uses mstBindClass on USP_masterBindData and takes the
        /// branch ID as an argument instead of reading the selected branch.
        /// </summary>
        private void BindClassADMNO(int BranchID)
        {
            try
            {
                SmsServicesClient Objservice = new SmsServicesClient();
                Hashtable Objht = new Hashtable();
                DataTable dt = new DataTable();

                Objht.Add("Identity", "mstBindClass");
                Objht.Add("BranchID", BranchID);
                dt = Objservice.GetTable("USP_masterBindData", Objht);
                DataRow dr = dt.NewRow();
                dr["Class"] = "Select";
                dr["ID"] = "0";
                dt.Rows.InsertAt(dr, 0);

                ddlClass.DataSource = dt;
                ddlClass.DataTextField = "Class";
                ddlClass.DataValueField = "ID";
                ddlClass.DataBind();
                Objservice = null;
                Objht = null;
                dt = null;
            }
            catch (Exception ex)
            {
            }
        }


        /// <summary>
        /// Opens the online registration info report for the number saved by SaveStudent. If
        /// ViewState["RegnNo"] was never set, ToString throws.
        /// </summary>
        protected void btnPrintInfo_Click(object sender, EventArgs e)
        {
            // Session["FY"] is overwritten with the year text chosen in ddlFY, so the report
            // receives the same year shown on the page.
            Session["FY"] = ddlFY.SelectedItem.Text.ToString();
            string strHostName = HttpContext.Current.Request.Url.Authority;
            // Passing false to Redirect avoids ending the response with ThreadAbortException; the
            // rest of the page lifecycle still runs.
            Response.Redirect("~/elsaTec/ReportViewer.aspx?value=Reginfo&RegnNo=" + ViewState["RegnNo"].ToString() + "&FY=" + Session["FY"].ToString() + "&ReportType=Online", false);
        }
        // To Save
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Saves the registration first, then either starts online payment when the branch
            // charge is positive or shows a success alert.
            try
            {
                // SaveStudent returns normally even when the insert is rejected, because it only
                // registers an alert. The steps below therefore run in every case and depend on
                // ViewState["RegnNo"] and Session["RegId"] having been set.
                SaveStudent();

                // Session["CoKls"] is filled by GetRegistrationAmount on load or on branch change.
                // If it was never set, ToString throws and the error text is shown through
                // ShowMessage.
                RegistrationCharge = Convert.ToInt32(Session["CoKls"].ToString());


                // Example: a stored charge of 500 makes RegistrationCharge 500 and starts payment,
                // while a charge of 0 falls through to the success alert.
                if (Convert.ToInt32(RegistrationCharge.ToString()) > 0)

                {
                    // Fills the credential fields for the selected branch; this must happen before
                    // they are copied to session below.
                    GetOnlineCredentials();

                    // The charge is stored back as a decimal, so CoKls later reads its string,
                    // e.g. "500".
                    Session["CoKls"] = Convert.ToDecimal(RegistrationCharge.ToString());
                    // Transaction ID shape: "REGNO_", the internal registration ID, an underscore
                    // and 10 random letters or digits, e.g. REGNO_42_aB3dE9fG1h.
                    Session["MTxtID"] = "REGNO_" + Session["RegId"].ToString() + "_" + GetRandomAlphanumericString(10);
                    // Customer text sent as udf9: the first name, a space and the registration
                    // number.
                    Session["CusVar"] = txtFirstName.Text.ToString() + " " + ViewState["RegnNo"].ToString();

                    // Copied into session because page fields do not outlive this request, while
                    // session values remain readable by later requests.
                    Session["MerchantId"] = MerchantId;
                    Session["Username"] = Username;
                    Session["Password"] = Password;
                    Session["APIkey"] = APIkey;
                    Session["PrivateKey"] = PrivateKey;
                    Session["SUCCESS_URL"] = SUCCESS_URL;
                    Session["OnlinePayActive"] = OnlinePayActive;



                    Txnid = Session["MTxtID"].ToString();
                    CoKls = Session["CoKls"].ToString();
                    CustVar = Session["CusVar"].ToString();
                    // Today's date in dd/MM/yyyy, passed to TransferFundAtom as the transaction
                    // date.
                    DTime = DateTime.Now.ToString("dd/MM/yyyy");
                    if (Session["MTxtID"] != null)
                    {
                        // GateWay was upper-cased when loaded, so this comparison matches whatever
                        // case the stored value uses.
                        if (GateWay.ToString() == "AIRPAY")
                        {
                            // This overload of Redirect ends the response by throwing
                            // ThreadAbortException. The dedicated catch below rethrows it, so the
                            // session clearing after this block is not run on this path.
                            Response.Redirect("~/airpay/transaction.aspx");
                        }
                        else
                        {
                            // The payment log row is written before redirecting, so the
                            // transaction ID and amount are recorded before the browser leaves the
                            // site.
                            SaveFeeT();
                            // Arguments follow TransferFundAtom's parameter order: merchant ID as
                            // login, Password as pass, fixed discretionary data, Username as
                            // product ID, fixed client code and account number, transaction type,
                            // amount, currency, zero service charge, transaction ID, date,
                            // customer text, API key as the hash key and the return URL.
                            TransferFundAtom(Session["MerchantId"].ToString().Trim(), Session["Password"].ToString().Trim(), "NBFundtransfer", Session["Username"].ToString().Trim(), "001", "100000036600", "NBFundTransfer", CoKls.ToString().Trim(), "INR", "0", Txnid.ToString().Trim(), DTime.ToString().Trim(), CustVar.ToString().Trim(), Session["APIkey"].ToString().Trim(), Session["SUCCESS_URL"].ToString().Trim());
                        }
                    }
                    Session["MTxtID"] = null;
                    Session["Month"] = null;
                }
                else if (ViewState["RegnNo"].ToString() != "")
                {

                    // Reached when the charge is zero or less: registration alone completes the
                    // process, so only a success alert is registered.
                    ScriptManager.RegisterStartupScript(Page, this.GetType(), "alertMessage", "alert('Registration Successful');", true);
                }
                else
                {
                    Response.Write("Unknow Error Occured Please Re-Login And Try Angain");
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                // Redirect signals the end of the response with ThreadAbortException. Rethrowing
                // it keeps the general catch below from turning a normal redirect into an alert.
                throw;
            }
            catch (Exception ex)
            {
                // Any other failure, including a missing session value, is reported to the user as
                // an alert instead of an error page.
                ShowMessage(ex.Message);
            }
        }


        /// <summary>
        /// Inserts the form through the Insert identity and interprets the returned integer. A
        /// positive value is the new registration number, -1 means the registration already exists,
        /// and anything else is a failure. Only a positive value sets ViewState["RegnNo"] and,
        /// through GetRegistrationID, Session["RegId"].
        /// </summary>
        private void SaveStudent()
        {
            SmsServicesClient Objservice = new SmsServicesClient();
            Hashtable Objht = new Hashtable();
            int result;

            // Parsing the date first makes an unparseable date throw before any service call, so
            // nothing is inserted.
            DateTime DOB = Convert.ToDateTime(txtDateOfBirth.Text.ToString());
            DOB.ToString("dd/MM/yyyy");

            Objservice = new SmsServicesClient();
            Objht = new Hashtable();
            Objht.Add("Identity", "Insert");
            Objht.Add("FY", ddlFY.SelectedItem.Text.ToString());
            Objht.Add("BranchID", ddlBranchID.SelectedValue);
            Objht.Add("SFirstName", txtFirstName.Text.Trim());
            Objht.Add("SLastName", txtLastName.Text.Trim());
            Objht.Add("StudentName", txtFirstName.Text.Trim() + " " + txtLastName.Text.Trim());

            // When neither radio button is checked, no Gender entry is added to the hashtable at
            // all.
            if (rbMale.Checked == true)
            {
                Objht.Add("Gender", "Male");
            }
            else if (rbFemale.Checked == true)
            {
                Objht.Add("Gender", "Female");
            }
            // DOB is sent as dd/MM/yyyy text. The input is parsed with the server's current
            // culture, so 03/04/2010 may be read as either March or April depending on that
            // culture.
            Objht.Add("DOB", Convert.ToDateTime(txtDateOfBirth.Text.ToString()).ToString("dd/MM/yyyy"));

            // Each Convert.ToInt32 throws on a non-numeric value. For ddlClass, the "Select" row
            // added by BindClass has value 0 and is sent as ClassID 0.
            Objht.Add("CategoryID", Convert.ToInt32(ddlCategory.SelectedValue));
            Objht.Add("ClassID", Convert.ToInt32(ddlClass.SelectedValue));
            Objht.Add("AdmissionCategoryID", Convert.ToInt32(ddlAdmissionCategory.SelectedValue));
            Objht.Add("BloodGroupID", Convert.ToInt32(ddlBloodGroupID.SelectedValue));

            Objht.Add("ContactNo", txtContactNo.Text.Trim());
            Objht.Add("SEmailAddreses", txtEmail.Text.Trim());
            result = Objservice.GetExecuteQueryWithReturnID("USP_tblRegistrationOnline", Objht);

            if (result > 0)
            {
                ViewState["RegnNo"] = result;
                // Looks up the internal registration ID that later forms part of the payment
                // transaction ID.
                GetRegistrationID(result);
            }
            else if (result == -1)
            {
                ScriptManager.RegisterStartupScript(Page, this.GetType(), "alertMessage", "alert('Registration Already Exists');", true);
            }
            else
            {
                ScriptManager.RegisterStartupScript(Page, this.GetType(), "alertMessage", "alert('Registration not Successful');", true);
            }

            Objservice = null;
            Objht = null;
        }


        /// <summary>
        /// Used to Send SMS
        /// </summary>
        /// <param name="MobileNo"></param>

        private void SendSMS(string AdmnID, string StuName, string MobileNo, string Fname, string Class)
        {


            {
                // Sends the registration SMS only when the RegSms template row has RegistrationSMS
                // set to "Yes" and non-empty peid and templateid. In that case it fills the
                // message placeholders, places the URL-encoded message into the provider URL and
                // issues a GET request.
                WebService.SmsServicesClient Objservice = new WebService.SmsServicesClient();
                Hashtable Objht = new Hashtable();

                DataSet dsMT = new DataSet();

                Objht.Add("Identity", "GetDataForMessageSending");
                Objht.Add("ShortCode", "RegSms");
                Objht.Add("FY",Session["FY"]);
                dsMT = Objservice.GetDataset("USP_mstMessageTemplate", Objht);

                // The procedure must return at least two tables; otherwise indexing Tables[1]
                // throws, and this method has no catch.
                DataTable dt = dsMT.Tables[1];
                dsMT.Tables[1].TableName = "RegnNoData";

                if (dsMT.Tables[0].Rows.Count > 0 && dsMT.Tables[0].Rows[0]["RegistrationSMS"].ToString() == "Yes")
                {
                    // DataRow values convert DBNull to an empty string, so it is the empty-string
                    // test that rejects missing values.
                    if (dsMT.Tables[0].Rows[0]["peid"].ToString() != null && dsMT.Tables[0].Rows[0]["peid"].ToString() != "")
                    {
                        if (dsMT.Tables[0].Rows[0]["templateid"].ToString() != null && dsMT.Tables[0].Rows[0]["templateid"].ToString() != "")
                        {
                            string strURL, MessageMatter, APIKey, peid, templateid;
                            strURL = dsMT.Tables[0].Rows[0]["URL"].ToString();
                            MessageMatter = dsMT.Tables[0].Rows[0]["MessageMatter"].ToString();
                            peid = dsMT.Tables[0].Rows[0]["peid"].ToString();
                            templateid = dsMT.Tables[0].Rows[0]["templateid"].ToString();
                            // Example: the template "[SNAME] of [CLASS] is registered as [REGNO]"
                            // with Riya, V and 1203 becomes "Riya of V is registered as 1203".
                            MessageMatter = MessageMatter.Replace("[CLASS]", Class);
                            MessageMatter = MessageMatter.Replace("[SNAME]", StuName);
                            MessageMatter = MessageMatter.Replace("[FNAME]", Fname);
                            MessageMatter = MessageMatter.Replace("[REGNO]", AdmnID);
                            strURL = strURL.Replace("[mob]", MobileNo);
                            // Only the message is URL-encoded; the mobile number, peid and
                            // templateid are inserted as they are.
                            strURL = strURL.Replace("[msg]", HttpUtility.UrlEncode(MessageMatter));
                            strURL = strURL.Replace("[peid]", peid);
                            strURL = strURL.Replace("[templateid]", templateid);

                            StringBuilder sb = new StringBuilder();
                            sb.AppendFormat(strURL);

                            HttpWebRequest wr = (HttpWebRequest)WebRequest.Create(sb.ToString());
                            // The response body is not read. A non-success HTTP status makes
                            // GetResponse throw out of this method.
                            HttpWebResponse ws = (HttpWebResponse)wr.GetResponse();
                            ws.Close();
                        }
                    }
                }
                Objservice = null;
                Objht = null;
                dsMT = null;
            }
        }




        /// <summary>
        /// Used to convert date to words
        /// </summary>



        protected void txtDateOfBirth_TextChanged(object sender, EventArgs e)
        {
            // When the date box changes, asks USP_DOB_InWords for the age text for that date and
            // the session year, and stores it in hfDOBInWords. An empty box does nothing, and a
            // bad date or service error is swallowed, leaving the hidden field unchanged.
            try
            {
                if (txtDateOfBirth.Text != null && txtDateOfBirth.Text != string.Empty)
                {
                    SmsServicesClient Objservice = new SmsServicesClient();
                    Hashtable Objht = new Hashtable();
                    DataTable dt = new DataTable();

                    Objht.Add("FY", Session["FY"]);
                    Objht.Add("DBODate", Convert.ToDateTime(txtDateOfBirth.Text.ToString()).ToString("dd/MM/yyyy"));

                    dt = Objservice.GetTable("USP_DOB_InWords", Objht);
                    if (dt.Rows.Count > 0)
                    {
                        hfDOBInWords.Value = dt.Rows[0]["age"].ToString();
                    }
                    Objservice = null;
                    Objht = null;
                    dt = null;
                }
            }
            catch (Exception ex)
            {
            }
        }




        protected void btnReset_Click(object sender, EventArgs e)
        {
            // Clears the posted inputs, then rebinds ddlClass so its list again starts with the
            // "Select" placeholder.
            Clear();
            BindClass();
        }

        private void Clear()
        {
            // Walks the posted form keys and resets each one that Page.FindControl resolves to a
            // TextBox or DropDownList. Keys that resolve to no control give null, which matches
            // neither type test.
            foreach (string strKey in Request.Form.AllKeys)
            {
                Control ctrl = Page.FindControl(strKey);
                if (ctrl is TextBox)
                {
                    TextBox txt = (TextBox)ctrl;
                    txt.Text = string.Empty;
                }
                else if (ctrl is DropDownList)
                {
                    DropDownList ddl = (DropDownList)ctrl;
                    // SelectedIndex -1 clears the selection, so the list shows its first item
                    // again.
                    ddl.SelectedIndex = -1;
                }

            }
            // Gender returns to Male as the default.
            rbMale.Checked = true;
            rbFemale.Checked = false;
        }
        #endregion

        #region Events


        #endregion





        protected void ddlBranchID_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A different branch needs its own class list and charge. Session["CoKls"] is replaced
            // only when the charge lookup returns a row; otherwise the previous branch's charge
            // remains.
            BindClass();
            GetRegistrationAmount();
        }
        /// <summary>
        /// Show Message Box Content Data
        /// </summary>
        /// <param name="msg"></param>
        private void ShowMessage(string msg)
        {
            // msg is concatenated into a single-quoted JavaScript alert. RegisterStartupScript
            // ignores a second script with the same type and key "Confirmation" in one request.
            string sMsg = "alert('" + msg + "');";

            ScriptManager.RegisterStartupScript(Page, this.GetType(), "Confirmation", sMsg, true);
        }

        /// <summary>
        /// Fills ddlBranchID with FullName text and ID values for the year in Session["FY"], so
        /// getfy must run first. No placeholder is added, so the first branch is selected by
        /// default and drives the class and charge lookups.
        /// </summary>
        private void BindBranch()
        {
            try
            {
                SmsServicesClient Objservice = new SmsServicesClient();
                Hashtable Objht = new Hashtable();
                DataTable dt = new DataTable();

                Objht.Add("Identity", "BindBranch");
                Objht.Add("FY", Session["FY"]);
                dt = Objservice.GetTable("USP_tblRegistrationOnline", Objht);

                ddlBranchID.DataSource = dt;
                ddlBranchID.DataTextField = "FullName";
                ddlBranchID.DataValueField = "ID";
                ddlBranchID.DataBind();
                Objservice = null;

                Objht = null;
                dt = null;
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Draws each character from the 26 upper-case letters, 26 lower-case letters and 10
        /// digits, 62 in all.
        /// </summary>
        public static string GetRandomAlphanumericString(int length)
        {
            const string alphanumericCharacters =
                   "ABCDEFGHIJKLMNOPQRSTUVWXYZ" +
                   "abcdefghijklmnopqrstuvwxyz" +
                   "0123456789";
            return GetRandomString(length, alphanumericCharacters);
        }



        /// <summary>
        /// Builds a string of the given length from a distinct character set using a cryptographic
        /// random source. Each output character consumes 8 random bytes, read as a ulong and
        /// reduced modulo the set size.
        /// </summary>
        public static string GetRandomString(int length, IEnumerable<char> characterSet)
        {
            if (length < 0)
                throw new ArgumentException("length must not be negative", "length");
            // Eight bytes per character are needed, so length is capped at int.MaxValue / 8 to
            // keep length * 8 from overflowing int.
            if (length > int.MaxValue / 8)
                throw new ArgumentException("length is too big", "length");
            if (characterSet == null)
                throw new ArgumentNullException("characterSet");
            // Duplicates are removed so that a repeated character does not get a larger share of
            // the output.
            var characterArray = characterSet.Distinct().ToArray();
            if (characterArray.Length == 0)
                throw new ArgumentException("characterSet must not be empty", "characterSet");

            var bytes = new byte[length * 8];
            var result = new char[length];
            using (RNGCryptoServiceProvider provider = new RNGCryptoServiceProvider())
            {
                provider.GetBytes(bytes);
            }

            for (int i = 0; i < length; i++)
            {
                // Example with the 62-character set: a ulong of 125 gives 125 % 62 = 1, which
                // selects the second character, 'B'.
                ulong value = BitConverter.ToUInt64(bytes, i * 8);
                result[i] = characterArray[value % (uint)characterArray.Length];
            }
            return new string(result);
        }
        /// <summary>
        /// Copies input to output in chunks the size of the supplied array, which serves as the
        /// buffer. A zero-length array makes Read return 0 at once, so nothing is copied.
        /// </summary>
        public static void CopyStream(System.IO.Stream input, System.IO.Stream output, byte[] filelenght)
        {
            byte[] buffer = filelenght;
            int bytesRead;

            while ((bytesRead = input.Read(buffer, 0, buffer.Length)) > 0)
            {
                output.Write(buffer, 0, bytesRead);
            }
        }

        /// <summary>
        /// Binds ddlFY to only the highest FY row from the second table returned by the GetFY call
        /// on USP_Login, so the list holds one year.
        /// </summary>
        private void BindFinancialYear()
        {
            try
            {
                SmsServicesClient Objservice = new SmsServicesClient();
                Hashtable Objht = new Hashtable();
                DataSet dsLogin = new DataSet();
                DataTable dtLogin = new DataTable();
                Objht.Add("Identity", "GetFY");
                dsLogin = Objservice.GetDataset("USP_Login", Objht);
                if (dsLogin.Tables[1].Rows.Count > 0)
                {
                    // FY values are compared as the stored objects; for strings such as 2023-24
                    // and 2024-25, the latter sorts first in descending order.
                    var rows = from row in dsLogin.Tables[1].AsEnumerable()
                               orderby row["FY"] descending
                               select row;
                    // For every row this projects rows.FirstOrDefault(), which is the top row, and
                    // Take(1) keeps a single copy. ddlFY therefore gets exactly one item whenever
                    // rows exist.
                    dtLogin  = (from row in rows select rows.FirstOrDefault()).Take(1).CopyToDataTable<DataRow>();
                    ddlFY.DataSource = dtLogin;
                    ddlFY.DataTextField = "FY";
                    ddlFY.DataValueField = "ID";
                    ddlFY.DataBind();

                }
                Objservice = null;
                Objht = null;
                dsLogin = null;
            }

            catch (Exception ex)
            {
                ShowMessage(ex.Message);
            }
        }
        /// <summary>
        /// Reads the first credentials row for the selected branch with fee type Regular into the
        /// page fields and upper-cases the gateway name. With no row, the fields keep their
        /// previous values, which in a fresh request are null.
        /// </summary>
        private void GetOnlineCredentials()
        {
            try
            {
                SmsServicesClient Objservice = new SmsServicesClient();
                Hashtable Objht = new Hashtable();
                DataTable dt = new DataTable();

                Objht.Add("Identity", "GetOnlineCredentials");
                Objht.Add("FeeType", "Regular");
                Objht.Add("BranchID", ddlBranchID.SelectedValue.ToString());
                dt = Objservice.GetTable("USP_Parent", Objht);
                if (dt.Rows.Count > 0)
                {
                    MerchantId = dt.Rows[0]["MerchantId"].ToString();
                    Username = dt.Rows[0]["Username"].ToString();
                    Password = dt.Rows[0]["Password"].ToString();
                    APIkey = dt.Rows[0]["APIkey"].ToString();
                    SUCCESS_URL = dt.Rows[0]["SUCCESS_URL"].ToString();
                    OnlinePayActive = dt.Rows[0]["OnlinePayActive"].ToString();
                    PrivateKey = dt.Rows[0]["Private_Key"].ToString();
                    GateWay = dt.Rows[0]["PaymentGateWay"].ToString().ToUpper();
                }
                Objservice = null;
                Objht = null;
                dt = null;
            }
            catch (Exception ex)
            {
                ShowMessage(ex.Message);
            }
        }
        /// <summary>
        /// Stores the branch's RegistrationCharge for the selected year as an int in
        /// Session["CoKls"]. A value such as "500.00" makes Convert.ToInt32 on the string throw,
        /// and the error is shown as an alert.
        /// </summary>
        private void GetRegistrationAmount()
        {
            try
            {
                SmsServicesClient Objservice = new SmsServicesClient();
                Hashtable Objht = new Hashtable();
                DataTable dt = new DataTable();

                Objht.Add("Identity", "GetREGISTRATIONamount");
                Objht.Add("BranchID", ddlBranchID.SelectedValue);
                // Passes ddlFY's value, the ID column, as fy, whereas GetRegistrationID passes the
                // item's text.
                Objht.Add("fy", ddlFY.SelectedValue);
                dt = Objservice.GetTable("USP_tblRegistrationOnline", Objht);
                if (dt.Rows.Count > 0)
                {
                    Session["CoKls"] = Convert.ToInt32(dt.Rows[0]["RegistrationCharge"].ToString());
                }
                Objservice = null;
                Objht = null;
                dt = null;
            }
            catch (Exception ex)
            {
                ShowMessage(ex.Message);
            }
        }
        /// <summary>
        /// Maps the registration number from SaveStudent to the row ID from USP_tblRegistration and
        /// stores it in Session["RegId"], which feeds the transaction ID and SaveFeeT. With no row,
        /// Session["RegId"] keeps any earlier value.
        /// </summary>
        private void GetRegistrationID(int Ids)
        {
            try
            {
                int R_id = Ids;
                SmsServicesClient Objservice = new SmsServicesClient();
                Hashtable Objht = new Hashtable();
                DataTable dt = new DataTable();

                Objht.Add("Identity", "GetRegistrationID");
                Objht.Add("BranchID", ddlBranchID.SelectedValue);
                // SelectedItem.ToString() returns the item's text, i.e. the FY string.
                Objht.Add("fy", ddlFY.SelectedItem.ToString());
                Objht.Add("RegnNo", R_id);
                dt = Objservice.GetTable("USP_tblRegistration", Objht);
                if (dt.Rows.Count > 0)
                {
                    Session["RegId"] = Convert.ToInt32(dt.Rows[0]["ID"].ToString());
                }
                Objservice = null;
                Objht = null;
                dt = null;
            }
            catch (Exception ex)
            {
                ShowMessage(ex.Message);
            }
        }

        protected void btnProPay_Click()
        {
            // Same save-then-pay sequence as btnSave_Click, invoked through btnpayFee_Click. The
            // only difference is that the success branch tests ViewState["RegnNo"] for null
            // instead of comparing its text to an empty string.
            try
            {
                SaveStudent();

                RegistrationCharge = Convert.ToInt32(Session["CoKls"].ToString());


                if (Convert.ToInt32(RegistrationCharge.ToString()) > 0)

                {
                    GetOnlineCredentials();
                    Session["CoKls"] = Convert.ToDecimal(RegistrationCharge.ToString());
                    Session["MTxtID"] = "REGNO_" + Session["RegId"].ToString() + "_" + GetRandomAlphanumericString(10);
                    Session["CusVar"] = txtFirstName.Text.ToString() + " " + ViewState["RegnNo"].ToString();

                    Session["MerchantId"] = MerchantId;
                    Session["Username"] = Username;
                    Session["Password"] = Password;
                    Session["APIkey"] = APIkey;
                    Session["PrivateKey"] = PrivateKey;
                    Session["SUCCESS_URL"] = SUCCESS_URL;
                    Session["OnlinePayActive"] = OnlinePayActive;



                    Txnid = Session["MTxtID"].ToString();
                    CoKls = Session["CoKls"].ToString();
                    CustVar = Session["CusVar"].ToString();
                    DTime = DateTime.Now.ToString("dd/MM/yyyy");
                    if (Session["MTxtID"] != null)
                    {
                        if (GateWay.ToString() == "AIRPAY")
                        {
                            // Ends the response with ThreadAbortException, which the catch below
                            // rethrows.
                            Response.Redirect("~/airpay/transaction.aspx");
                        }
                        else
                        {
                            SaveFeeT();
                            TransferFundAtom(Session["MerchantId"].ToString().Trim(), Session["Password"].ToString().Trim(), "NBFundtransfer", Session["Username"].ToString().Trim(), "001", "100000036600", "NBFundTransfer", CoKls.ToString().Trim(), "INR", "0", Txnid.ToString().Trim(), DTime.ToString().Trim(), CustVar.ToString().Trim(), Session["APIkey"].ToString().Trim(), Session["SUCCESS_URL"].ToString().Trim());
                        }
                    }
                    Session["MTxtID"] = null;
                    Session["Month"] = null;
                }
                else if (ViewState["RegnNo"] != null)
                {
                    ScriptManager.RegisterStartupScript(Page, this.GetType(), "alertMessage", "alert('Registration Successful');", true);
                }
                else
                {
                    Response.Write("Unknow Error Occured Please Re-Login And Try Angain");
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                // Lets the redirect's ThreadAbortException pass instead of reporting it as an
                // error.
                throw;
            }
            catch (Exception ex)
            {
                ShowMessage(ex.Message);
            }
        }
        /// <summary>
        /// Writes a SaveLog row holding the registration ID, today's date as dd/MM/yyyy, the charge
        /// rounded to a whole number, the transaction ID, the private key and the merchant ID. It
        /// runs only when Session["RegId"] is set, and any error is swallowed so the redirect to
        /// the gateway still follows.
        /// </summary>
        private void SaveFeeT()
        {
            try
            {


                string receiptdate;
                receiptdate = DateTime.Now.ToString("dd/MM/yyyy");


                if (Session["RegId"] != null && Session["RegId"] != "")
                {
                    SmsServicesClient Objservice = new SmsServicesClient();
                    Hashtable Objht = new Hashtable();
                    DataSet dsLogin = new DataSet();
                    DataTable dtLogin = new DataTable();
                    Objht.Add("RegId", Session["RegId"].ToString());
                    Objht.Add("ReciptDate", receiptdate.ToString());

                    
                    // Math.Round uses round-half-to-even by default, so 500.5 becomes 500 and
                    // 501.5 becomes 502.
                    Objht.Add("PayableAmount", Math.Round(Convert.ToDouble(Session["CoKls"].ToString().Trim()), 0));
                    Objht.Add("Identity", "SaveLog");

                    Objht.Add("Mihpayid", Session["MTxtID"].ToString());
                    Objht.Add("PrivateKey", Session["PrivateKey"].ToString());
                    Objht.Add("MerchantId", Session["MerchantId"].ToString());

                    Objservice.GetExecuteQueryWithReturnID("USP_tblRegistration", Objht);
                    Objservice = null;
                    Objht = null;

                }


            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Builds the gateway URL from the AtomPaymentUrl app setting by filling each bracketed
        /// placeholder with its value plus an ampersand. It then signs the URL with a lowercase hex
        /// HMAC-SHA512, appends a copy with the password masked to a daily log file under
        /// App_Data/logs, and redirects the browser to it.
        /// </summary>
        public static void TransferFundAtom(string MerchantLogin, string MerchantPass, string MerchantDiscretionaryData,
string ProductID, string ClientCode, string CustomerAccountNo, string TransactionType, string TransactionAmount,
string TransactionCurrency, string TransactionServiceCharge, string TransactionID,
string TransactionDateTime, string CustVar, string HesReq, string RedirectUrl)
        {
            // Currency is forced to INR whatever the caller passes.
            TransactionCurrency = "INR";

            string postdata;
            string test = "001";
            try
            {
                // The client code is Base64-encoded and then URL-encoded, e.g. "AB" becomes "QUI="
                // and then "QUI%3d".
                byte[] clientbyteArray = Encoding.UTF8.GetBytes(ClientCode);
                test = Convert.ToBase64String(clientbyteArray);
                string encClientCode = HttpUtility.UrlEncode(test);
                // The template has no separators; each Replace below adds the trailing ampersand,
                // so the result reads ?login=X&pass=Y&... ending in ru=URL&signature=hex.
                postdata = System.Configuration.ConfigurationManager.AppSettings["AtomPaymentUrl"] + "?login=[MerchantLogin]pass=[MerchantPass]ttype=[TransactionType]prodid=[ProductID]amt=[TransactionAmount]txncurr=[TransactionCurrency]txnscamt=[TransactionServiceCharge]clientcode=[ClientCode]txnid=[TransactionID]date=[TransactionDateTime]custacc=[CustomerAccountNo]udf9=[CustomVar]ru=[ru]signature=[signature]";
                // Apart from the client code, values are inserted as they are, without URL
                // encoding.
                postdata = postdata.Replace("[MerchantLogin]", MerchantLogin + "&");
                postdata = postdata.Replace("[MerchantPass]", MerchantPass + "&");
                postdata = postdata.Replace("[TransactionType]", TransactionType + "&");
                postdata = postdata.Replace("[ProductID]", ProductID + "&");
                postdata = postdata.Replace("[TransactionAmount]", TransactionAmount + "&");
                postdata = postdata.Replace("[TransactionCurrency]", TransactionCurrency + "&");
                postdata = postdata.Replace("[TransactionServiceCharge]", TransactionServiceCharge + "&");
                postdata = postdata.Replace("[ClientCode]", encClientCode + "&");
                postdata = postdata.Replace("[TransactionID]", TransactionID + "&");
                postdata = postdata.Replace("[TransactionDateTime]", TransactionDateTime + "&");
                postdata = postdata.Replace("[CustomerAccountNo]", CustomerAccountNo + "&");
                postdata = postdata.Replace("[CustomVar]", CustVar + "&");
                postdata = postdata.Replace("[ru]", RedirectUrl + "&");
                string HashRequestKey = HesReq.ToString().Trim();
                string signature = "";
                // The signed text is the plain concatenation of login, password, type, product ID,
                // transaction ID, amount and currency, in that order. Any change to the order or
                // to the exact amount text, e.g. "500" versus "500.00", gives a different
                // signature.
                string HashString = MerchantLogin + MerchantPass + TransactionType + ProductID + TransactionID + TransactionAmount + TransactionCurrency;

                byte[] hashKey = Encoding.UTF8.GetBytes(HashRequestKey);

                byte[] hashString = Encoding.UTF8.GetBytes(HashString);

                // The HMAC key is the HesReq argument, which both callers fill with the session
                // API key.
                HMACSHA512 hmac512 = new HMACSHA512(hashKey);
                byte[] hmacBytes512 = hmac512.ComputeHash(hashString);

                // byteToHexString returns uppercase hex, which is lowered here, giving 128
                // characters for the 64-byte hash.
                signature = byteToHexString(hmacBytes512).ToLower();

                postdata = postdata.Replace("[signature]", signature);
                // The site's own log folder (C:\\logs, a Windows folder, cannot be made on this server).
                string parampath = HttpContext.Current.Server.MapPath("~/App_Data/logs");
                if (!System.IO.Directory.Exists(parampath))
                {
                    System.IO.Directory.CreateDirectory(parampath);
                }
                // One log file per day, named from today's date in dd-MM-yy form.
                parampath = Path.Combine(parampath, DateTime.Today.ToString("dd-MM-yy") + ".txt");
                if (!File.Exists(parampath))
                {
                    // Dispose releases the handle opened by File.Create so that AppendText can
                    // open the file next.
                    File.Create(parampath).Dispose();

                }
                // Only the exact "pass=value&" text is masked before logging; every other value,
                // including the signature, is written in full.
                string logdata = postdata.Replace("pass=" + MerchantPass + "&", "pass=****&");
                using (StreamWriter sw = File.AppendText(parampath))
                {

                    sw.WriteLine((logdata + " " + System.DateTime.Now.ToString()));
                    sw.Flush();
                    sw.Close();
                }

                // The single-argument Redirect ends the response with ThreadAbortException. The
                // catch below rethrows it, and the callers' ThreadAbortException handlers let it
                // through.
                HttpContext.Current.Response.Redirect(postdata);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        ///  Add a "Byte[]" of HMAC-SHA512 Encripted values of Your Texts to "HexString" format
        /// </summary>
        /// <param name="byData"></param>
        /// <returns></returns>
        public static string byteToHexString(byte[] byData)
        {
            // Writes two characters per byte, with a leading zero for values under 16, e.g. 0x0A
            // gives "0A" and 0xFF gives "FF"; the letters are uppercase.
            StringBuilder sb = new StringBuilder(byData.Length * 2);
            for (int i = 0; i < byData.Length; i++)
            {
                int v = byData[i] & 0xff;
                if (v < 16)
                    sb.Append('0');

                sb.Append(v.ToString("X"));
            }
            return sb.ToString();
        }

        protected void btnpayFee_Click(object sender, EventArgs e)
        {
            // Runs the full save-and-pay sequence, including any redirect to a payment gateway.
            btnProPay_Click();
        }

        #region property block
        /// <summary>
        /// Casts the request's profile to DefaultProfile; the cast throws if a different profile
        /// type is configured.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                // Returns the HttpApplication instance handling the current request.
                return this.Context.ApplicationInstance;
            }
        }

        /// <summary>
        /// Empty handler, so a click on a control wired to it only causes a postback.
        /// </summary>
        protected void btnpayFee_Click1(object sender, EventArgs e)
        {
          
        }
        #endregion
    }
