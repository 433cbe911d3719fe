/*
 * Handles the payment gateway's return for fee and registration payments. On the first load it
 * reads the posted fields, computes a lowercase hex HMAC-SHA512 over seven of them with the
 * private key stored for the transaction, and compares it with the posted signature. Transaction
 * IDs containing "REGNO_" are recorded through SaveRegFeeStatus. Other IDs load student details
 * into Session through bindValues, and SaveFee runs only when the signature and status are good
 * and the session amount equals the saved temporary amount. Session carries the transaction fields
 * from Page_Load to SaveFee, btnPrint_Click and btnClose_Click.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Data;
using System.Text;
using System.Web;
using System.IO;
using System.Web.UI;
using WebService;
using System.Security.Cryptography;
using System.Net;

public partial class AtomPay_FundTransferSuccess : System.Web.UI.Page
{

    protected string AdmissionNo = "";

    protected string Admissionid = "";
    /// <summary>
    /// Set from the merchant transaction ID during Page_Load and read by SaveRegFeeStatus within
    /// the same request; btnPrint_Click reloads it from Session.
    /// </summary>
    private string Regid = "";


    /// <summary>
    /// SaveFee and SaveFeeT add MonthIDs only when this holds text.
    /// </summary>
    private string TList = string.Empty;

    /// <summary>
    /// Filled from the template row by SendSms: the SMS URL, the WhatsApp URL and the message text.
    /// </summary>
    string api, Whatsappapi, MessageMatter;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Only the gateway's return is processed; Print and Close postbacks skip it.
        if (!Page.IsPostBack)
        {
            try
            {

                NameValueCollection arr = Request.Form;
                // Every listed parameter must be present once mmp_txn is; a missing one makes
                // ToString throw, and the outer catch logs the message.
                if (Request.Params["mmp_txn"] != null)
                {
                    string mmp_txn = Request.Params["mmp_txn"].ToString();


                    string mer_txn = Request.Params["mer_txn"].ToString();
                    string amt = Request.Params["amt"].ToString();

                    string prod = Request.Params["prod"].ToString();

                    string date = Request.Params["date"].ToString();

                    string bank_txn = Request.Params["bank_txn"].ToString();

                    string f_code = Request.Params["f_code"].ToString();

                    string bank_name = Request.Params["bank_name"].ToString();

                    string signature = Request.Params["signature"].ToString();

                    string Discriminator = Request.Params["discriminator"].ToString();

                    string UDF99= Request.Params["UDF9"].ToString();



                    // Registration payments are recognised by the "REGNO_" marker in the merchant
                    // transaction ID.
                    if (mer_txn .Contains("REGNO_"))
                    {
                        // An answer not signed with the key logged for this payment is kept as failed.
                        Hashtable hstKey = new Hashtable();
                        hstKey.Add("Identity", "GetLog");
                        hstKey.Add("Mihpayid", mer_txn);
                        DataTable dtKey = new SmsServicesClient().GetTable("USP_tblRegistration", hstKey);
                        // The HMAC key is the UTF-8 PrivateKey from the logged row, and the
                        // message is mmp_txn, mer_txn, f_code, prod, discriminator, amt and
                        // bank_txn joined with no separators. With no logged row, the payment also
                        // counts as failed.
                        if (dtKey.Rows.Count == 0 || !SignatureMatches(byteToHexString(new HMACSHA512(Encoding.UTF8.GetBytes(dtKey.Rows[0]["PrivateKey"].ToString()))
                            .ComputeHash(Encoding.UTF8.GetBytes(mmp_txn + mer_txn + f_code + prod + Discriminator + amt + bank_txn))).ToLower(), signature))
                        {
                            // Forcing "F" sends the payment down the failure branch below and is
                            // also the status that gets stored.
                            f_code = "F";
                        }
                        Session["mihpayid"] = mer_txn .ToString();
                        Session["mode"] = "Online";
                        Session["status"] = f_code.ToString();
                        Session["txnid"] = mmp_txn .ToString();
                        Session["amount"] = amt .ToString();
                        Session["Error"] = Discriminator.ToString();
                        Session["PG_TYPE"] = bank_name .ToString();
                        Session["bank_ref_num"] = bank_txn .ToString();
                        Session["unmappedstatus"] = date .ToString();
                        Session["bankcode"] = f_code .ToString();

                        // For example "REGNO_1234" splits into "REGNO" and "1234", and only the
                        // second part is kept as Regid.
                        string[] Strmer = mer_txn.ToString().Split('_');

                        Regid = Strmer[1].ToString();
                        Session["Regid"] = Regid;

                        // Recording happens before the status check, so failed payments are logged
                        // as well.
                        SaveRegFeeStatus();
                        // "Ok" and "Force Success" are the only status codes shown as paid.
                        if (f_code.ToString() == "Ok")
                        {

                            Session["PaySucess"] = "Success";
                            btnPrint.Visible = true;
                            imgSuccess.ImageUrl = "~/img/success.gif";
                            hs.Visible = true;
                            hf.Visible = false;
                            btnClose.Visible = false;
                        }
                        else if (f_code.ToString() == "Force Success")
                        {

                            Session["PaySucess"] = "Success";
                            btnPrint.Visible = true;
                            imgSuccess.ImageUrl = "~/img/success.gif";
                            hs.Visible = true;
                            hf.Visible = false;
                            btnClose.Visible = false;
                        }
                        else
                        {

                            imgSuccess.ImageUrl = "~/img/NA.png";
                            lblTransactionNo.Text = "";
                            btnPrint.Visible = false;
                            hs.Visible = false;
                            hf.Visible = true;
                            btnClose.Visible = false;
                            // On failure, PaySucess holds the raw status code instead of
                            // "Success".
                            Session["PaySucess"] = f_code.ToString();
                        }
                    }
                    else
                    {

                        SmsServicesClient ObjService;
                        Hashtable hstInput;

                        DataSet ds = new DataSet();
                        DataTable dt = new DataTable();

                        ObjService = new SmsServicesClient();
                        hstInput = new Hashtable();
                        hstInput.Add("Mihpayid", mer_txn);
                        // Fee payments look up the student and key by the merchant transaction ID.
                        ds = ObjService.GetDataset("GetStudentDetail", hstInput);

                        // When several rows come back, the key from the last row of the last table
                        // wins.
                        foreach (DataTable dt1 in ds.Tables)
                        {

                            foreach (DataRow dr in dt1.Rows)
                            {
                                Session["PrivateKey"] = dr["PrivateKey"].ToString();
                            }
                        }
                        // If no row set the key and Session holds none, ToString throws here and
                        // the outer catch logs the error.
                        string strKey = Session["PrivateKey"].ToString();

                        // The same field order as the registration branch, so both branches check
                        // the signature the same way.
                        string hashseq = mmp_txn + mer_txn + f_code + prod + Discriminator + amt + bank_txn;

                        byte[] keyBytes = Encoding.UTF8.GetBytes(strKey);

                        HMACSHA512 hmac = new HMACSHA512(keyBytes);
                        byte[] inputBytes = System.Text.Encoding.UTF8.GetBytes(hashseq);
                        byte[] hashBytes = hmac.ComputeHash(inputBytes);
                        //bytes to lowercase alphaneumeric hash
                        string hex = byteToHexString(hashBytes).ToLower();
                        bool signatureMatches = SignatureMatches(hex, signature);
                        // Success needs both a matching signature and a status of "Ok" or "Force
                        // Success".
                        if (signatureMatches && f_code.ToString() == "Ok")
                        {

                            Session["PaySucess"] = "Success";
                            btnPrint.Visible = true;
                            imgSuccess.ImageUrl = "~/img/success.gif";
                            hs.Visible = true;
                            hf.Visible = false;

                        }
                        else if (signatureMatches && f_code.ToString() == "Force Success")
                        {

                            Session["PaySucess"] = "Success";
                            btnPrint.Visible = true;
                            imgSuccess.ImageUrl = "~/img/success.gif";
                            hs.Visible = true;
                            hf.Visible = false;

                        }
                        else
                        {

                            imgSuccess.ImageUrl = "~/img/NA.png";
                            lblTransactionNo.Text = "";
                            btnPrint.Visible = false;
                            hs.Visible = false;
                            hf.Visible = true;
                            Session["PaySucess"] = f_code.ToString();

                        }
                        // The gateway fields are written to Session after the branch, because
                        // SaveFee and TemPTem read them from there.
                        Session["mihpayid"] = mer_txn.ToString();
                        Session["mode"] = "Online";
                        Session["status"] = f_code.ToString();
                        Session["txnid"] = mmp_txn .ToString();
                        Session["amount"] = amt .ToString();
                        Session["Error"] = Discriminator .ToString();
                        Session["PG_TYPE"] = bank_name .ToString();
                        Session["bank_ref_num"] = bank_txn.ToString();
                        Session["unmappedstatus"] = date.ToString();
                        Session["bankcode"] = f_code .ToString();

                        // Refreshes the student fields, including CoKls, before the amount check.
                        bindValues();

                        // The fee is saved only for a known transaction with a loaded amount and a
                        // success status.
                        if (Session["mihpayid"] != null && Session["CoKls"] != null && (Session["PaySucess"].ToString() == "Success" || Session["PaySucess"].ToString() == "success" || Session["PaySucess"].ToString() == "SUCCESS" || Session["PaySucess"].ToString() == "200"))
                        {

                            // Loads Session["Amount"], the amount saved earlier for this
                            // admission.
                            GetTempAmount();
                            // The amounts are compared as strings, so both must be formatted
                            // alike; for example "1500" and "1500.00" do not match.
                            if (Session["CoKls"].ToString() == Session["Amount"].ToString())
                            {

                                SaveFee();
                                lblTransactionNo.Text = "Payment document number " + bank_txn + "</br> was completed correctly";

                            }
                            else
                            {
                                // On a mismatch the transaction ID is cleared and nothing is
                                // saved.
                                Session["mihpayid"] = null;
                            }
                        }
                        else
                        {
                            if (Session["PaySucess"] != null)
                            {
                                Session["mihpayid"] = null;
                            }
                        }


                    }

                }

            }
            catch (Exception ex)
            {

                // Any failure in the handler is written to the daily OnlineFeeLog file, and the
                // page keeps its default control state.
                string error = ex.Message;
                WriteOnlineLog1("Response on handler " + error.ToString());

            }



        }
    }

    /// <summary>
    /// Copies the student and fee details for Session["mihpayid"] into Session; with several rows,
    /// the last row's values remain.
    /// </summary>
    private void bindValues()
    {

        SmsServicesClient ObjService;
        Hashtable hstInput;

        DataSet ds = new DataSet();
        DataTable dt = new DataTable();

        ObjService = new SmsServicesClient();
        hstInput = new Hashtable();
        hstInput.Add("Mihpayid", Session["mihpayid"]);
        ds = ObjService.GetDataset("GetStudentDetail", hstInput);

        foreach (DataTable dt1 in ds.Tables)
        {

            foreach (DataRow dr in dt1.Rows)
            {
                Session["AdmissionNo"] = dr["AdmissionNo"].ToString();
                Session["AdmissionID"] = dr["Admissionid"].ToString();
                Session["STUFY"] = dr["Fy"].ToString();
                Session["Fy"] = dr["Fy"].ToString();
                Session["STUBranchID"] = dr["Branchid"].ToString();
                Session["TList"] = dr["Months"].ToString();
                Session["Date"] = dr["ReciptDate"].ToString();
                Session["FeeType"] = dr["FeeType"].ToString();
                Session["firstname"] = dr["StudentName"].ToString();
                // The smsalert column becomes the number that SendSms messages.
                Session["MobileNo"] = dr["smsalert"].ToString();
                // CoKls is the amount that Page_Load compares with the temporary amount and that
                // SaveFee rounds into PayableAmount.
                Session["CoKls"] = dr["amount"].ToString();

            }
        }

    }
    /// <summary>
    /// Compares two hex signatures ignoring case and trailing or leading spaces on the posted one;
    /// null or a different length gives false.
    /// </summary>
    private static bool SignatureMatches(string expected, string actual)
    {
        if (expected == null || actual == null)
        {
            return false;
        }
        byte[] a = Encoding.UTF8.GetBytes(expected.ToLowerInvariant());
        byte[] b = Encoding.UTF8.GetBytes(actual.Trim().ToLowerInvariant());
        if (a.Length != b.Length)
        {
            return false;
        }
        int diff = 0;
        for (int i = 0; i < a.Length; i++)
        {
            // Differences are OR-ed over all bytes instead of returning at the first mismatch, so
            // the time taken does not depend on where two equal-length strings first differ.
            diff |= a[i] ^ b[i];
        }
        return diff == 0;
    }
    /// <summary>
    /// Writes two upper-case hex digits per byte; for example {0x0A, 0xFF} gives "0AFF", and
    /// callers lower-case the result.
    /// </summary>
    public static String byteToHexString(byte[] byData)
    {
        StringBuilder sb = new StringBuilder((byData.Length * 2));
        for (int i = 0; (i < byData.Length); i++)
        {
            int v = (byData[i] & 255);
            // Bytes below 16 print as one digit, so a leading '0' keeps every byte two characters
            // wide.
            if ((v < 16))
            {
                sb.Append('0');
            }
            sb.Append(v.ToString("X"));
        }
        return sb.ToString();
    }

    /// <summary>
    /// Appends a timestamped line to a per-day text file, creating the folder and file when needed;
    /// any error is swallowed.
    /// </summary>
    private void WriteOnlineLog(string message)
    {
        try
        {
            string logPath = "C:\\\\logs";
            if (!Directory.Exists(logPath))
            {
                Directory.CreateDirectory(logPath);
            }
            // The file name is the day, month and two-digit year joined by dashes, plus ".txt".
            logPath = logPath + "\\" + DateTime.Today.ToString("dd-MM-yy") + ".txt";
            if (!File.Exists(logPath))
            {
                FileStream WriteLog = File.Create(logPath);
                WriteLog.Dispose();
            }
            using (StreamWriter sw = File.AppendText(logPath))
            {
                sw.WriteLine(message + " " + System.DateTime.Now.ToString());
                sw.Flush();
                sw.Close();
            }
        }
        catch (Exception ex)
        {
            ex.ToString();
        }
    }
    /// <summary>
    /// Logs a payment attempt with Identity "SaveLog" and then always calls TemPTem, whatever the
    /// returned id; unlike SaveFee, a failed status is passed through as-is.
    /// </summary>
    private void SaveFeeT()
    {
        try
        {
            if (Session["AdmissionID"] != null && Session["AdmissionID"] != "")
            {
                SmsServicesClient ObjService;
                Hashtable hstInput;
                DataSet ds = new DataSet();
                DataTable dt = new DataTable();

                ObjService = new SmsServicesClient();
                hstInput = new Hashtable();

                hstInput.Add("FY", Session["STUFY"]);
                hstInput.Add("BranchID", Session["STUBranchID"].ToString());
                hstInput.Add("AdmissionID", Session["AdmissionID"].ToString());
                hstInput.Add("ReceiptDate", Session["Date"].ToString());
                // Math.Round with no mode rounds halves to even: "1500.6" gives 1501, while
                // "1500.5" gives 1500.
                hstInput.Add("PayableAmount", Math.Round(Convert.ToDouble(Session["CoKls"].ToString().Trim()), 0));
                hstInput.Add("Months", Session["TList"].ToString());
                hstInput.Add("Identity", "SaveLog");

                if (Session["FeeType"].ToString() == "Transport")
                    hstInput.Add("FeeType", "Transport");
                else
                    hstInput.Add("FeeType", "Regular");

                //Extra Fields for Online Fee Payment
                hstInput.Add("mihpayid", Session["mihpayid"].ToString());
                hstInput.Add("mode", Session["mode"].ToString());
                hstInput.Add("status", Session["status"].ToString());
                hstInput.Add("txnid", Session["txnid"].ToString());
                hstInput.Add("amount", Session["amount"].ToString());
                hstInput.Add("Error", Session["Error"].ToString());
                hstInput.Add("PG_TYPE", Session["PG_TYPE"].ToString());
                hstInput.Add("bank_ref_num", Session["bank_ref_num"].ToString());
                hstInput.Add("unmappedstatus", Session["unmappedstatus"].ToString());
                hstInput.Add("bankcode", Session["bankcode"].ToString());
                if (Session["PaySucess"].ToString() == "Success" || Session["PaySucess"].ToString() == "200")
                    hstInput.Add("Paystatus", "SUCCESS");
                else
                    hstInput.Add("Paystatus", Session["PaySucess"]);
                if (TList != null && TList != "")
                {
                    hstInput.Add("MonthIDs", TList);
                }

                int id = ObjService.GetExecuteQueryWithReturnID("USP_Parent", hstInput);

                if (id > 0)
                {
                    TemPTem();
                }
                else
                {
                    TemPTem();
                }
                ObjService = null;
                hstInput = null;
            }

        }
        catch (Exception)
        {
        }
    }
    /// <summary>
    /// Records a completed fee payment with Identity "FeeSave", keeps the new fee ID for printing
    /// and sends the receipt messages.
    /// </summary>
    private void SaveFee()
    {
        try
        {
            if (Session["AdmissionID"] != null && Session["AdmissionID"] != "")
            {
                SmsServicesClient ObjService;
                Hashtable hstInput;
             
                DataSet ds = new DataSet();
               

                ObjService = new SmsServicesClient();
                hstInput = new Hashtable();

                hstInput.Add("FY", Session["STUFY"]);
                hstInput.Add("BranchID", Session["STUBranchID"].ToString());
                hstInput.Add("AdmissionID", Session["AdmissionID"].ToString());
                hstInput.Add("ReceiptDate", Session["Date"].ToString());
                hstInput.Add("PayableAmount", Math.Round(Convert.ToDouble(Session["CoKls"].ToString().Trim()), 0));
                hstInput.Add("Months", Session["TList"].ToString());
                hstInput.Add("Identity", "FeeSave");

                // Any fee type other than "Transport" or "Partial" is sent as "Regular".
                if (Session["FeeType"].ToString() == "Transport")
                    hstInput.Add("FeeType", "Transport");
                else if (Session["FeeType"].ToString() == "Partial")
                    hstInput.Add("FeeType", "Partial");
                else
                    hstInput.Add("FeeType", "Regular");

                //Extra Fields for Online Fee Payment
                hstInput.Add("mihpayid", Session["mihpayid"].ToString());
                hstInput.Add("mode", Session["mode"].ToString());
                hstInput.Add("status", Session["status"].ToString());
                hstInput.Add("txnid", Session["txnid"].ToString());
                hstInput.Add("amount", Session["amount"].ToString());
                hstInput.Add("Error", Session["Error"].ToString());
                hstInput.Add("PG_TYPE", Session["PG_TYPE"].ToString());
                hstInput.Add("bank_ref_num", Session["bank_ref_num"].ToString());
                hstInput.Add("unmappedstatus", Session["unmappedstatus"].ToString());
                hstInput.Add("bankcode", Session["bankcode"].ToString());
                // Success values are normalised to "SUCCESS"; every other value becomes "Failed".
                if (Session["PaySucess"].ToString() == "success" || Session["PaySucess"].ToString() == "SUCCESS" || Session["PaySucess"].ToString() == "Success" || Session["PaySucess"].ToString() == "200")
                    hstInput.Add("Paystatus", "SUCCESS");
                else
                    hstInput.Add("Paystatus", "Failed");
                if (TList != null && TList != "")
                {
                    hstInput.Add("MonthIDs", TList);
                }

                int id = ObjService.GetExecuteQueryWithReturnID("USP_Parent", hstInput);

                // A positive id is the new fee record; btnPrint_Click needs it in Session["FeeID"]
                // to open the receipt.
                if (id > 0)
                {
                    Session["FeeID"] = id.ToString();

                    // An exception from the message calls is swallowed by the catch below after
                    // the fee is already saved.
                    SendSms(Session["amount"].ToString());
                    Session["FeeType"] = null;
                }
                else
                {
                    Session["FeeType"] = null;
                }
                ObjService = null;
                hstInput = null;
            }

        }
        catch (Exception)
        {
        }
        finally
        {
            // Runs on success, failure and exception alike, so these values never carry into later
            // requests of the session.
            Session["mihpayid"] = null;
            Session["FeeType"] = null;
        }

    }

    /// <summary>
    /// Reads the temporary amount saved for the admission; with no row, Session["Amount"] keeps its
    /// previous value, which may be null.
    /// </summary>
    private void GetTempAmount()
    {
        SmsServicesClient ObjService;
        Hashtable hstInput;

        DataTable dt = new DataTable();

        ObjService = new SmsServicesClient();
        hstInput = new Hashtable();
        hstInput.Add("AdmissionID", Session["AdmissionID"].ToString());
        hstInput.Add("Identity", "GetTempAmountSave");
        dt = ObjService.GetTable("USP_Parent", hstInput);

        if (dt.Rows.Count > 0)
        {
            Session["Amount"] = dt.Rows[0]["Amount"].ToString();
        }
    
     ObjService = null;
      hstInput=null;
    dt=null;
    }
    /// <summary>
    /// Clears the payment, student and login values from Session, then sends the user to the parent
    /// login page.
    /// </summary>
    protected void btnClose_Click(object sender, EventArgs e)
    {
        Session["FeeID"] = null;
        Session["STUFY"] = null;
        Session["STUBranchID"] = null;
        Session["AdmissionID"] = null;
        Session["Date"] = null;
        Session["CoKls"] = null;
        Session["TList"] = null;
        Session["FeeType"] = null;
        Session["mihpayid"] = null;
        Session["mode"] = null;
        Session["status"] = null;
        Session["txnid"] = null;
        Session["amount"] = null;
        Session["Error"] = null;
        Session["PG_TYPE"] = null;
        Session["bank_ref_num"] = null;
        Session["unmappedstatus"] = null;
        Session["bankcode"] = null;
        Session["PaySucess"] = null;
        Session["UserID"] = null;
        Session["UserType"] = null;
        Session["UserName"] = null;
        Session["Password"] = null;
        Session["FY"] = null;
        Session["BranchName"] = null;

      

        Response.Redirect("~/Parent/Login.aspx", false);
    }
    /// <summary>
    /// A saved fee opens the fee receipt; a registration ID opens the registration receipt,
    /// identified by RegnNo.
    /// </summary>
    protected void btnPrint_Click(object sender, EventArgs e)
    {

        if (Session["FeeID"] != null)
        {
            string PageUrl = HttpContext.Current.Request.Url.Authority;
            // The IDs are converted to int, so they must hold whole numbers; a null value becomes
            // 0.
            Response.Redirect("~/elsaTec/ReportViewer.aspx?value=OnlineReceipt&FeeID=" + Convert.ToInt32(Session["FeeID"]) + "&BranchID=" + Convert.ToInt32(Session["STUBranchID"]) + "&AdmissionID=" + Convert.ToInt32(Session["AdmissionID"])+ "&Session=" +Session["STUFY"].ToString(), false);

        }
        if (Session["Regid"] != null)
        {   
            Regid = Session["Regid"].ToString();
            string PageUrl = HttpContext.Current.Request.Url.Authority;
            Response.Redirect("~/elsaTec/ReportViewer.aspx?value=OnlineReceiptReg&RegnNo=" + Regid , false);

        }
    }
    /// <summary>
    /// Sends a "LogStatus" call with the year, admission, date and transaction IDs from Session;
    /// the returned rows are only counted.
    /// </summary>
    public void TemPTem()
    {
        SmsServicesClient ObjService;
        Hashtable hstInput;

        DataTable dt = new DataTable();

        ObjService = new SmsServicesClient();
        hstInput = new Hashtable();
        hstInput.Add("FY", Session["STUFY"]);
        hstInput.Add("AdmissionID", Session["AdmissionID"].ToString());
        hstInput.Add("ReceiptDate", Session["Date"].ToString());
        hstInput.Add("Identity", "LogStatus");

        //Extra Fields for Online Fee Payment
        hstInput.Add("mihpayid", Session["mihpayid"].ToString());
        hstInput.Add("txnid", Session["txnid"].ToString());
        dt = ObjService.GetTable("USP_Parent", hstInput);

        int c = dt.Rows.Count;
    }
    /// <summary>
    /// Fills the "FROSMS" template with name, amount and date, then calls the WhatsApp URL and then
    /// the SMS URL with the same text.
    /// </summary>
    private void SendSms(string amt)
    {
        SmsServicesClient ObjService;
        Hashtable hstInput;
        DataSet ds = new DataSet();
        ObjService = new SmsServicesClient();
        hstInput = new Hashtable();
        hstInput.Add("Identity", "GetDataForMessageSendingOnFee");
        hstInput.Add("ShortCode", "FROSMS");
        hstInput.Add("FY", Session["STUFY"].ToString());
        hstInput.Add("FeeID", Session["FeeID"]);

        ds = ObjService.GetDataset("USP_mstMessageTemplate", hstInput);

        // With no template row, the URL fields stay unset and the Replace calls below throw.
        if (ds.Tables[0].Rows.Count > 0)
        {
            api = ds.Tables[0].Rows[0]["URL"].ToString();
            Whatsappapi = ds.Tables[0].Rows[0]["WhatsappUrl"].ToString();
            MessageMatter = ds.Tables[0].Rows[0]["MessageMatter"].ToString();

        }

        MessageMatter = MessageMatter.Replace("[Name]", Session["firstname"].ToString());
        MessageMatter = MessageMatter.Replace("[Amount]", amt);
        MessageMatter = MessageMatter.Replace("[Dated]", Session["Date"].ToString());

        // The mobile number goes through Int64, which drops leading zeros; for example
        // "09876543210" becomes "9876543210".
        api = api.Replace("[mob]", Convert.ToInt64(Session["MobileNo"]).ToString());
        api = api.Replace("[msg]", MessageMatter);

        Whatsappapi = Whatsappapi.Replace("[mob]", Convert.ToInt64(Session["MobileNo"]).ToString());
        Whatsappapi = Whatsappapi.Replace("[msg]", MessageMatter);

        StringBuilder strHoliday = new StringBuilder();
        strHoliday.AppendFormat(Whatsappapi);
        // The WhatsApp call comes first; if it throws, the SMS request is never made.
        HttpWebRequest httpReq = (HttpWebRequest)WebRequest.Create(strHoliday.ToString());
        HttpWebResponse httpRes = (HttpWebResponse)httpReq.GetResponse();
        httpRes.Close();

        StringBuilder str = new StringBuilder();
        str.AppendFormat(api);
        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(str.ToString());
        HttpWebResponse response = (HttpWebResponse)request.GetResponse();
        response.Close();
    }

    /// <summary>
    /// Sends only the year and Identity "UpdatePayment", and the returned id is not checked.
    /// </summary>
    public void UpdateRegistrationPayment()
    {
        SmsServicesClient ObjService;
        Hashtable hstInput;

        DataSet ds = new DataSet();


        ObjService = new SmsServicesClient();
        hstInput = new Hashtable();
        hstInput.Add("FY", Session["STUFY"]);
        hstInput.Add("Identity", "UpdatePayment");
        int id = ObjService.GetExecuteQueryWithReturnID("USP_tblRegistration", hstInput);
    }
    /// <summary>
    /// Works like WriteOnlineLog but writes to the OnlineFeeLog folder; Page_Load uses it for
    /// handler errors.
    /// </summary>
    private void WriteOnlineLog1(string message)
    {
        try
        {
            string logPath = "C:\\\\OnlineFeeLog";
            if (!Directory.Exists(logPath))
            {
                Directory.CreateDirectory(logPath);
            }
            logPath = logPath + "\\" + DateTime.Today.ToString("dd-MM-yy") + ".txt";
            if (!File.Exists(logPath))
            {
                FileStream WriteLog = File.Create(logPath);
                WriteLog.Dispose();
            }
            using (StreamWriter sw = File.AppendText(logPath))
            {
                sw.WriteLine(message + " " + System.DateTime.Now.ToString());
                sw.Flush();
                sw.Close();
            }
        }
        catch (Exception ex)
        {
            ex.ToString();
        }
    }
    /// <summary>
    /// Records the gateway result against the registration ID with Identity "UpdateLog"; an empty
    /// Regid skips the call.
    /// </summary>
    public void SaveRegFeeStatus()
    {
        try
        {
            DateTime currentDateTime = DateTime.Now;
            string PaymentDate = currentDateTime.ToString("dd/MM/yyyy");
            if (Regid != null && Regid != "")
            {
            SmsServicesClient ObjService1;
            Hashtable hstInput;
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();

            ObjService1 = new SmsServicesClient();
            hstInput = new Hashtable();
            hstInput.Add("Regid", Regid);

            hstInput.Add("Identity", "UpdateLog");
            hstInput.Add("Mihpayid", Session["mihpayid"].ToString());
            hstInput.Add("mode", Session["mode"].ToString());
            hstInput.Add("Status", Session["status"].ToString());
            hstInput.Add("Txnid", Session["txnid"].ToString());
            // The paid amount is rounded to a whole number the same way as in SaveFee, halves to
            // even.
            hstInput.Add("PayableAmount", Math.Round(Convert.ToDouble(Session["amount"].ToString().Trim()), 0));
            hstInput.Add("Error", Session["Error"].ToString());
            hstInput.Add("PG_TYPE", Session["PG_TYPE"].ToString());
            hstInput.Add("bank_ref_num", Session["bank_ref_num"].ToString());
            hstInput.Add("bankcode", Session["bankcode"].ToString());


            int id = ObjService1.GetExecuteQueryWithReturnID("USP_tblRegistration", hstInput);

            ObjService1 = null;
            hstInput = null;
            }
        }
        catch (Exception)
        {
            // The exception is rethrown, so Page_Load's catch logs it and the success or failure
            // display is never set.
            throw;
        }
    }
}
