/*
 * Serves a parent portal page: it opens fee receipts, changes the parent password, switches which
 * panel is shown, loads payment-gateway credentials and builds signed gateway redirects, and
 * lists, pages, filters and previews assignments. Each data call builds a Hashtable whose
 * "Identity" entry picks the operation inside a named stored procedure, then sends it through
 * SmsServicesClient as a table query or a non-query. Session carries the logged-in student's keys
 * (AdmissionID, AdmissionNo, FY, STUBranchID), and ViewState carries paging state (PageNumber,
 * CountRecord) and the previewed file name between postbacks. Panel handlers hide every other
 * panel before binding their own data, and the paging buttons reload through btnSearch_Click with
 * a null sender so the page number they set is kept.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Collections;
using System.Web.Services;
using System.Security.Cryptography;
using System.Text;
using System.Net;
using System.IO;
using WebService;

public partial class parent_student : System.Web.UI.Page
{
    /// <summary>
    /// CommandArgument holds the fee record id for the clicked row; it is sent with the branch,
    /// admission and session year to the report viewer as an online receipt request.
    /// </summary>
    protected void grdShowLastFeeDetail_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        string id = e.CommandArgument.ToString();
        // Copies the admission id into UserID; this throws NullReferenceException if AdmissionID
        // is not in Session, and nothing here catches it.
        Session["UserID"] = Session["AdmissionID"].ToString();
        // The id goes through ViewState only to be read back with Convert.ToInt32 below, so a
        // non-numeric argument throws FormatException there.
        ViewState["FeeID"] = id;
        string var = HttpContext.Current.Request.Url.Authority;
        // Passing false as endResponse lets the rest of the page lifecycle run after the redirect
        // is queued, instead of ending the response at once.
        Response.Redirect("~/elsaTec/ReportViewer.aspx?value=OnlineReceipt&FeeID=" + Convert.ToInt32(ViewState["FeeID"]) + "&BranchID=" + Convert.ToInt32(Session["STUBranchID"]) + "&AdmissionID=" + Convert.ToInt32(Session["AdmissionID"]) + "&Session=" + Session["STUFY"].ToString(), false);
    }

    /// <summary>
    /// Checks the old password before any update: the two new-password boxes must match, then
    /// CheckParentLogin must return a row for the admission number, typed old password and FY, and
    /// only then is newpasword called.
    /// </summary>
    protected void btnpswrdsave_Click(object sender, EventArgs e)
    {
        // Ordinal, case-sensitive comparison of the untrimmed boxes, while newpasword stores the
        // trimmed text of newpswrd1.
        if (newpswrd1.Text == newpswrd.Text)
        {
            try
            {
                SmsServicesClient sms = new SmsServicesClient();
                Hashtable ht = new Hashtable();
                DataTable dt = new DataTable();
                ht.Add("Identity", "CheckParentLogin");
                ht.Add("AdmissionNo", Session["AdmissionNo"].ToString());
                ht.Add("Password", oldpswrd.Text.Trim());
                ht.Add("fy", Session["FY"].ToString());

                // Any returned row counts as a correct old password; an exception here is
                // swallowed and no label text is set.
                dt = sms.GetTable("USP_Parent", ht);
                if (dt.Rows.Count > 0)
                {
                    newpasword();
                }
                else
                {
                    Lblpswrd.Text = "Please enter correct password";
                }
            }
            catch (Exception)
            {
            }
        }
        else
        {
            Lblpswrd.Text = "Password and Re-Password not matched...!";
        }
    }
    /// <summary>
    /// Sends the FeeType operation for the current admission number through the non-query path;
    /// nothing on the page changes from the returned count, and exceptions are swallowed.
    /// </summary>
    public void FeeType()
    {
        try
        {

            SmsServicesClient sms = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "FeeType");
            ht.Add("AdmissionNo", Session["AdmissionNo"].ToString());
            int result = sms.GetExecuteQuery("USP_Parent", ht);

        }
        catch (Exception)
        {
        }
    }
    /// <summary>
    /// Writes the trimmed text of newpswrd1 as the password for the session's admission number; the
    /// success text appears only when the non-query reports more than zero affected rows.
    /// </summary>
    public void newpasword()
    {
        try
        {
            SmsServicesClient sms = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "updatepaswrd");
            ht.Add("AdmissionNo", Session["AdmissionNo"].ToString());
            ht.Add("Password", newpswrd1.Text.Trim());

            int result = sms.GetExecuteQuery("USP_Parent", ht);

            // With a result of zero, the label keeps whatever it showed before, so a failed update
            // shows no message.
            if (result > 0)
            {
                Lblpswrd.Text = "Password Changed...!";
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Shows only the homework panel and closes the lightbox and overlay elements, then clears
    /// labels and loads homework, in that order.
    /// </summary>
    protected void btnhomework_Click(object sender, ImageClickEventArgs e)
    {
        DivOnlineTest.Style.Add("display", "none");
        homework.Style.Add("display", "block");
        shortcutedit.Style.Add("display", "none");
        ParentComplaint.Style.Add("display", "none");
        ParentRequest.Style.Add("display", "none");
        ptm.Style.Add("display", "none");
        transport.Style.Add("display", "none");
        Achievement.Style.Add("display", "none");
        SMS.Style.Add("display", "none");
        NOTICE.Style.Add("display", "none");
        Gatepass.Style.Add("display", "none");
        PaidFees.Style.Add("display", "none");
        ReportCard.Style.Add("display", "none");
        PayFees.Style.Add("display", "none");
        Document.Style.Add("display", "none");
        shortcut.Style.Add("display", "none");
        PrintWork.Style.Add("display", "none");
        light.Style.Add("display", "none");
        light1.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        Opac.Style.Add("display", "none");
        clearlbl();
        pphomework();
    }
    /// <summary>
    /// Picking regular fees reopens month selection and the pay button and resets the shown amount
    /// to 0, then recomputes remaining months, the fee and the month grid in that order.
    /// </summary>
    protected void rbRegular_CheckedChanged(object sender, EventArgs e)
    {
        ddlSelMonth.Enabled = true;
        btnProPay.Enabled = true;
        lblMessage.Style.Add("display", "none");
        lblAmnt.Text = "0";
        GetFeeRemainingMonth();
        CalculateFee();
        BindgrdMonthFee();
    }
    /// <summary>
    /// Same steps as the regular-fee handler; the two differ only in which radio button the later
    /// fee calls see as checked.
    /// </summary>
    protected void rbTransport_CheckedChanged(object sender, EventArgs e)
    {
        ddlSelMonth.Enabled = true;
        btnProPay.Enabled = true;
        lblAmnt.Text = "0";
        lblMessage.Style.Add("display", "none");
        GetFeeRemainingMonth();
        CalculateFee();
        BindgrdMonthFee();
    }
    /// <summary>
    /// Decides whether the regular/transport radio buttons are offered: a branch TransportFeeType
    /// of "C" hides them, otherwise they show only when Transportmode is exactly "SCHOOL" or
    /// "School" (so "school" hides them); with no rows their visibility is left as it was.
    /// </summary>
    private void TransportTypeCheck()
    {
        try
        {
            SmsServicesClient sms = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "CheckTranFeeType");
            // FY is passed as the raw session object, not as a string as in the other calls.
            ht.Add("fy", Session["FY"]);
            dt = sms.GetTable("USP_mstBranch", ht);
            if (dt.Rows.Count > 0)
            {
                if (dt.Rows[0]["TransportFeeType"].ToString() == "C")
                {
                    rbRegular.Visible = false;
                    rbTransport.Visible = false;
                }
                else if (Session["Transportmode"].ToString() == "SCHOOL" || Session["Transportmode"].ToString() == "School")
                {
                    rbRegular.Visible = true;
                    rbTransport.Visible = true;
                }
                else
                {
                    rbRegular.Visible = false;
                    rbTransport.Visible = false;
                }
            }
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Loads the gateway settings for the chosen fee type and the student's branch into page
    /// fields; if neither radio button is checked no FeeType key is sent, and if no row comes back
    /// the fields keep their earlier values.
    /// </summary>
    private void GetOnlineCredentials()
    {
        try
        {
            SmsServicesClient sms = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "GetOnlineCredentials");

            if (rbRegular.Checked)
            {
                ht.Add("FeeType", "Regular");
            }
            else if (rbTransport.Checked)
            {
                ht.Add("FeeType", "Transport");
            }
            ht.Add("BranchID", Session["STUBranchID"].ToString());

            dt = sms.GetTable("USP_Parent", ht);

            if (dt.Rows.Count > 0)
            {
                MerchantId = dt.Rows[0]["MerchantId"].ToString();
                Username = dt.Rows[0]["Username"].ToString();
                Password = dt.Rows[0]["Password"].ToString();
                APIkey = dt.Rows[0]["APIkey"].ToString();
                SUCCESS_URL = dt.Rows[0]["SUCCESS_URL"].ToString();
                OnlinePayActive = dt.Rows[0]["OnlinePayActive"].ToString();
                PrivateKey = dt.Rows[0]["Private_Key"].ToString();
                // The gateway name is upper-cased so later comparisons need only match one casing.
                GateWay = dt.Rows[0]["PaymentGateWay"].ToString().ToUpper();
            }
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Draws from the 62 ASCII letters and digits; for example, length 10 gives a 10-character
    /// string such as mixed-case letters and digits.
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
    /// Fills eight cryptographically random bytes per output character, reads each eight-byte block
    /// as a ulong and maps it into the character set by remainder; for length 4, 32 bytes are
    /// filled and blocks start at offsets 0, 8, 16 and 24.
    /// </summary>
    public static string GetRandomString(int length, IEnumerable<char> characterSet)
    {
        if (length < 0)
            throw new ArgumentException("length must not be negative", "length");
        // The bound keeps length * 8 within int range when the byte buffer is sized below.
        if (length > int.MaxValue / 8) // 268,435,455
            throw new ArgumentException("length is too big", "length");
        if (characterSet == null)
            throw new ArgumentNullException("characterSet");
        // Distinct drops repeated characters, so each character in the set has the same chance
        // however often it was listed.
        var characterArray = characterSet.Distinct().ToArray();
        if (characterArray.Length == 0)
            throw new ArgumentException("characterSet must not be empty", "characterSet");

        var bytes = new byte[length * 8];
        var result = new char[length];
        // The provider is disposed as soon as the buffer is filled; the rest of the method works
        // only on the bytes.
        using (var cryptoProvider = new RNGCryptoServiceProvider())
        {
            cryptoProvider.GetBytes(bytes);
        }
        for (int i = 0; i < length; i++)
        {
            ulong value = BitConverter.ToUInt64(bytes, i * 8);
            // Casting the length to uint keeps the remainder in ulong arithmetic, so the index
            // falls in 0..Length-1; with 62 characters a block value of 125 gives index 1, the
            // letter 'B'.
            result[i] = characterArray[value % (uint)characterArray.Length];
        }
        return new string(result);
    }
    /// <summary>
    /// Appends the message and the current local time to one text file per calendar day, named
    /// day-month-two-digit-year, creating the folder and file when missing; any I/O exception is
    /// caught so logging cannot break the caller.
    /// </summary>
    private void WriteOnlineLog(String message)
    {
        try
        {
            // The site's own log folder (C:\\logs, a Windows folder, cannot be made on this server).
            String filepath = HttpContext.Current.Server.MapPath("~/App_Data/logs");

            if (!Directory.Exists(filepath))
            {
                Directory.CreateDirectory(filepath);
            }

            filepath = Path.Combine(filepath, DateTime.Today.ToString("dd-MM-yy") + ".txt");
            if (!File.Exists(filepath))
            {
                // File.Create returns an open stream; disposing it releases the handle before
                // AppendText opens the same file.
                File.Create(filepath).Dispose();
            }
            using (StreamWriter sw = File.AppendText(filepath))
            {
                sw.WriteLine(message + " " + DateTime.Now.ToString());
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
    /// Builds the gateway redirect URL from the AtomPaymentUrl setting, fills each placeholder with
    /// its value followed by "&amp;", signs the request with HMAC-SHA512 keyed by HesReq, prints
    /// the URL with the password masked to the console, and redirects the current response.
    /// </summary>
    public static void TransferFundAirpay(
        string MerchantLogin,
        string MerchantPass,
        string MerchantDiscretionaryData,
        string ProductID,
        string ClientCode,
        string CustomerAccountNo,
        string TransactionType,
        string TransactionAmount,
        string TransactionCurrency,
        string TransactionServiceCharge,
        string TransactionID,
        string TransactionDateTime,
        string CustVar,
        string HesReq,
        string RedirectUrl)
    {
        // The incoming currency is overwritten, so "INR" is what both the URL and the signature
        // carry.
        TransactionCurrency = "INR";

        //Step 1 - Create the URL query string to redirect
        string strRedirectURL;
        // Despite its name, this variable ends up holding the Base64 form of the client code; the
        // "001" start value is replaced before use.
        string strTransactionDateTime = "001";
        string strClientCode;
        byte[] bytes;
        string strRU = RedirectUrl;

        try
        {
            // Client code goes UTF-8, then Base64, then URL encoding; "ab" becomes "YWI=" and then
            // "YWI%3d".
            bytes = System.Text.Encoding.UTF8.GetBytes(ClientCode);
            strTransactionDateTime = System.Convert.ToBase64String(bytes);
            strClientCode = HttpUtility.UrlEncode(strTransactionDateTime);

            // No separators are written in the template: each Replace below appends the "&" that
            // splits one pair from the next, and the signature comes last with none.
            strRedirectURL = System.Configuration.ConfigurationManager.AppSettings["AtomPaymentUrl"] + "?login=[MerchantLogin]"
            + "pass=[MerchantPass]"
            + "ttype=[TransactionType]"
            + "prodid=[ProductID]"
            + "amt=[TransactionAmount]"
            + "txncurr=[TransactionCurrency]"
            + "txnscamt=[TransactionServiceCharge]"
            + "clientcode=[ClientCode]"
            + "txnid=[TransactionID]"
            + "date=[TransactionDateTime]"
            + "custacc=[CustomerAccountNo]"
            + "udf9=[CustomVar]"
            + "ru=[ru]"
            + "signature=[signature]";

            // The replacements run in order over the whole string, so a value containing a later
            // placeholder token such as "[ru]" would itself be rewritten by a later step.
            strRedirectURL = strRedirectURL.Replace("[MerchantLogin]", MerchantLogin + "&");
            strRedirectURL = strRedirectURL.Replace("[MerchantPass]", MerchantPass + "&");
            strRedirectURL = strRedirectURL.Replace("[TransactionType]", TransactionType + "&");
            strRedirectURL = strRedirectURL.Replace("[ProductID]", ProductID + "&");
            strRedirectURL = strRedirectURL.Replace("[TransactionAmount]", TransactionAmount + "&");
            strRedirectURL = strRedirectURL.Replace("[TransactionCurrency]", TransactionCurrency + "&");
            strRedirectURL = strRedirectURL.Replace("[TransactionServiceCharge]", TransactionServiceCharge + "&");
            strRedirectURL = strRedirectURL.Replace("[ClientCode]", strClientCode + "&");
            strRedirectURL = strRedirectURL.Replace("[TransactionID]", TransactionID + "&");
            strRedirectURL = strRedirectURL.Replace("[TransactionDateTime]", TransactionDateTime + "&");
            strRedirectURL = strRedirectURL.Replace("[CustomerAccountNo]", CustomerAccountNo + "&");
            // Only the custom variable is URL-encoded, and its "+" signs are turned back into
            // spaces, so "a b" goes in as "a b"; every other value is inserted as given.
            strRedirectURL = strRedirectURL.Replace("[CustomVar]", HttpUtility.UrlEncode(CustVar).Replace("+", " ") + "&");
            strRedirectURL = strRedirectURL.Replace("[ru]", strRU + "&");

            string strhesreq = HesReq.ToString().Trim();
            string strHashValue = "";

            // The signed text joins login, password, type, product, transaction id, amount and
            // currency in that order, which differs from the URL order; changing either the order
            // or any value changes the signature.
            String content = MerchantLogin + MerchantPass + TransactionType + ProductID + TransactionID + TransactionAmount + TransactionCurrency;
            byte[] hesKeyBytes = System.Text.Encoding.UTF8.GetBytes(strhesreq);
            HMACSHA512 hmac = new HMACSHA512(hesKeyBytes);
            byte[] b = hmac.ComputeHash(System.Text.Encoding.UTF8.GetBytes(content));
            // 64 hash bytes become 128 hex characters; byteToHexString gives upper case, and
            // ToLower makes the signature lower case.
            strHashValue = byteToHexString(b).ToLower();
            strRedirectURL = strRedirectURL.Replace("[signature]", strHashValue);
            // The mask matches the literal "pass=<password>&" text, so the password does not
            // appear in the printed line.
            Console.WriteLine(strRedirectURL.Replace("pass=" + MerchantPass + "&", "pass=****&"));
            // The single-argument Redirect ends the response, so nothing after this line runs in
            // the request.
            HttpContext.Current.Response.Redirect(strRedirectURL);

        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    /// <summary>
    /// Builds the same URL and signature as the other transfer method; it then appends the masked
    /// URL to the daily log file instead of the console, and redirects only after the log write.
    /// </summary>
    public static void TransferFundAtom(
        string MerchantLogin,
        string MerchantPass,
        string MerchantDiscretionaryData,
        string ProductID,
        string ClientCode,
        string CustomerAccountNo,
        string TransactionType,
        string TransactionAmount,
        string TransactionCurrency,
        string TransactionServiceCharge,
        string TransactionID,
        string TransactionDateTime,
        string CustVar,
        string HesReq,
        string RedirectUrl)
    {
        TransactionCurrency = "INR";

        //Step 1 - Create the URL query string to redirect
        string strRedirectURL;
        string strTransactionDateTime = "001";
        string strClientCode;
        byte[] bytes;
        string strRU = RedirectUrl;

        try
        {
            bytes = System.Text.Encoding.UTF8.GetBytes(ClientCode);
            strTransactionDateTime = System.Convert.ToBase64String(bytes);
            strClientCode = HttpUtility.UrlEncode(strTransactionDateTime);

            strRedirectURL = System.Configuration.ConfigurationManager.AppSettings["AtomPaymentUrl"] + "?login=[MerchantLogin]"
            + "pass=[MerchantPass]"
            + "ttype=[TransactionType]"
            + "prodid=[ProductID]"
            + "amt=[TransactionAmount]"
            + "txncurr=[TransactionCurrency]"
            + "txnscamt=[TransactionServiceCharge]"
            + "clientcode=[ClientCode]"
            + "txnid=[TransactionID]"
            + "date=[TransactionDateTime]"
            + "custacc=[CustomerAccountNo]"
            + "udf9=[CustomVar]"
            + "ru=[ru]"
            + "signature=[signature]";

            strRedirectURL = strRedirectURL.Replace("[MerchantLogin]", MerchantLogin + "&");
            strRedirectURL = strRedirectURL.Replace("[MerchantPass]", MerchantPass + "&");
            strRedirectURL = strRedirectURL.Replace("[TransactionType]", TransactionType + "&");
            strRedirectURL = strRedirectURL.Replace("[ProductID]", ProductID + "&");
            strRedirectURL = strRedirectURL.Replace("[TransactionAmount]", TransactionAmount + "&");
            strRedirectURL = strRedirectURL.Replace("[TransactionCurrency]", TransactionCurrency + "&");
            strRedirectURL = strRedirectURL.Replace("[TransactionServiceCharge]", TransactionServiceCharge + "&");
            strRedirectURL = strRedirectURL.Replace("[ClientCode]", strClientCode + "&");
            strRedirectURL = strRedirectURL.Replace("[TransactionID]", TransactionID + "&");
            strRedirectURL = strRedirectURL.Replace("[TransactionDateTime]", TransactionDateTime + "&");
            strRedirectURL = strRedirectURL.Replace("[CustomerAccountNo]", CustomerAccountNo + "&");
            strRedirectURL = strRedirectURL.Replace("[CustomVar]", HttpUtility.UrlEncode(CustVar).Replace("+", " ") + "&");
            strRedirectURL = strRedirectURL.Replace("[ru]", strRU + "&");

            string strhesreq = HesReq.ToString().Trim();
            string strHashValue = "";

            String content = MerchantLogin + MerchantPass + TransactionType + ProductID + TransactionID + TransactionAmount + TransactionCurrency;
            byte[] hesKeyBytes = System.Text.Encoding.UTF8.GetBytes(strhesreq);
            HMACSHA512 hmac = new HMACSHA512(hesKeyBytes);
            byte[] b = hmac.ComputeHash(System.Text.Encoding.UTF8.GetBytes(content));
            strHashValue = byteToHexString(b).ToLower();
            strRedirectURL = strRedirectURL.Replace("[signature]", strHashValue);


            // The site's own log folder (C:\\logs, a Windows folder, cannot be made on this server).
            String filepath = HttpContext.Current.Server.MapPath("~/App_Data/logs");

            if (!Directory.Exists(filepath))
            {
                Directory.CreateDirectory(filepath);
            }

            filepath = Path.Combine(filepath, DateTime.Today.ToString("dd-MM-yy") + ".txt");
            if (!File.Exists(filepath))
            {
                File.Create(filepath).Dispose();
            }
            // This write has no inner catch, so a log failure goes to the outer catch and is
            // rethrown before the redirect happens.
            using (StreamWriter sw = File.AppendText(filepath))
            {
                sw.WriteLine(strRedirectURL.Replace("pass=" + MerchantPass + "&", "pass=****&") + " " + DateTime.Now.ToString());
                sw.Flush();
                sw.Close();
            }

            HttpContext.Current.Response.Redirect(strRedirectURL);

        }
        catch (Exception ex)
        {
            throw ex;
        }
    }
    /// <summary>
    /// Writes two upper-case hex digits per byte, padding values below 16 with a leading zero; 0x0A
    /// gives "0A" and 0xFF gives "FF".
    /// </summary>
    public static String byteToHexString(byte[] byData)
    {
        StringBuilder sb = new StringBuilder((byData.Length) * 2);
        for (int i = 0; i < byData.Length; i++)
        {
            // Masking a byte with 0xff keeps it in 0..255.
            int v = byData[i] & 0xff;
            if (v < 16)
                sb.Append('0');
            sb.Append(v.ToString("X"));

        }
        return sb.ToString();
    }
    /// <summary>
    /// Shows only the assignment grid, hides every other panel and popup, clears the labels and the
    /// payment status, then loads the current page of assignments.
    /// </summary>
    protected void lnkbtnassigner_Click(object sender, EventArgs e)
    {
        LiveClass1.Style.Add("display", "none");
        gdvUnitMarks.Style.Add("display", "none");
        lblMessageReport.Style.Add("display", "none");
        DivOnlineTest.Style.Add("display", "none");
        lblMessage.Style.Add("display", "None");
        PaidFees.Style.Add("display", "none");
        classtchr.Style.Add("display", "none");
        grdass.Style.Add("display", "block");
        ReportCard.Style.Add("display", "none");
        PayFees.Style.Add("display", "none");
        Document.Style.Add("display", "none");
        shortcut.Style.Add("display", "none");
        ParentComplaint.Style.Add("display", "none");
        ParentRequest.Style.Add("display", "none");
        PrintWork.Style.Add("display", "none");
        shortcutedit.Style.Add("display", "none");
        Gatepass.Style.Add("display", "none");
        NOTICE.Style.Add("display", "none");
        SMS.Style.Add("display", "none");
        Achievement.Style.Add("display", "none");
        ptm.Style.Add("display", "none");
        transport.Style.Add("display", "none");
        light.Style.Add("display", "none");
        light1.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        homework.Style.Add("display", "none");
        grdsubject1.Style.Add("display", "none");
        Calendar21.Style.Add("display", "none");
        Opac.Style.Add("display", "none");
        clearlbl();
        lblPayementStatus.Text = string.Empty;
        BindGridAssignment();
    }
    /// <summary>
    /// Loads one page of assignments for the student without the search filters, and stores the
    /// total from the "count" column of the first row in CountRecord, which the paging handlers
    /// divide by 10.
    /// </summary>
    private void BindGridAssignment()
    {
        try
        {
            SmsServicesClient sms = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "BindAssignmentnew");
            ht.Add("AdmissionID", Convert.ToInt32(Session["AdmissionID"]));
            // A typed page number wins over the stored one; non-numeric text makes Convert.ToInt32
            // throw, and the catch shows the message.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                ht.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                // A missing PageNumber converts to 0 here.
                ht.Add("PageNumber", Convert.ToInt32(this.ViewState["PageNumber"]));
            }
            dt = sms.GetTable("USP_tblStudentGatePass", ht);

            if (dt.Rows.Count > 0)
            {
                grdassigner.DataSource = dt;
                grdassigner.DataBind();
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                this.ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                grdassigner.DataSource = dt;
                grdassigner.DataBind();
                lblRecordCount.Text = "0";
                this.ViewState["CountRecord"] = 0;
            }
            // Clear runs only after a load that did not throw.
            Clear();
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Jumps to a typed page only if it is within the page count at 10 records per page; with
    /// CountRecord 23 the count is ceiling(2.3) = 3, so page 3 loads and page 4 does nothing.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                double recordcount = Convert.ToDouble(this.ViewState["CountRecord"]) / 10;
                double pageNo = Math.Ceiling(recordcount);

                if (pageNo >= Convert.ToInt32(txtPageNo.Text))
                {
                    lblErrorMsg.Text = string.Empty;
                    this.ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    BindGridAssignment();
                }
            }
            else
            {
                // Blank or "0" input shows an HTML popup through the error label instead of
                // loading.
                lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// A real click (non-null sender) restarts at page 1 and clears the page box; the paging
    /// buttons pass null so their new PageNumber is kept, and the current filters are reapplied.
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        if (sender != null)
        {
            this.ViewState["PageNumber"] = 1;
            txtPageNo.Text = string.Empty;
        }
        try
        {
            string Submission = string.Empty;
            string Date1 = string.Empty;
            string Subject1 = string.Empty;
            // The "Select" entry has value "0" (see BindAssignment), so it sends an empty type
            // meaning no type filter.
            if (ddlAssignment.SelectedValue != "0")
            {
                Submission = ddlAssignment.SelectedItem.Text;
            }
            if (txtDateSelect.Text.Trim() != "")
            {
                Date1 = txtDateSelect.Text.Trim();
            }
            if (txtTitle.Text.Trim() != "")
            {
                Subject1 = txtTitle.Text.Trim();
            }
            SmsServicesClient sms = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "BindAssignmentnew");
            ht.Add("AdmissionID", Convert.ToInt32(Session["AdmissionID"]));
            ht.Add("Type", Submission);
            // The title box is sent as the Subject parameter.
            ht.Add("Subject", Subject1);
            ht.Add("Date", Date1);
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                ht.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                ht.Add("PageNumber", Convert.ToInt32(this.ViewState["PageNumber"]));
            }
            dt = sms.GetTable("USP_tblStudentGatePass", ht);
            if (dt.Rows.Count > 0)
            {
                grdassigner.DataSource = dt;
                grdassigner.DataBind();
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                this.ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                grdassigner.DataSource = dt;
                grdassigner.DataBind();
                lblRecordCount.Text = "0";
                this.ViewState["CountRecord"] = 0;
            }
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;

        }
    }
    /// <summary>
    /// Reloads with only the assignment-type filter; the date and title boxes are not sent here,
    /// unlike the search button.
    /// </summary>
    protected void ddlAssignment_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            string Submission = string.Empty;
            SmsServicesClient sms = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "BindAssignmentnew");
            ht.Add("AdmissionID", Convert.ToInt32(Session["AdmissionID"]));
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                ht.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                ht.Add("PageNumber", Convert.ToInt32(this.ViewState["PageNumber"]));
            }
            if (ddlAssignment.SelectedValue != "0")
            {
                Submission = ddlAssignment.SelectedItem.Text;
            }
            ht.Add("Type", Submission);
            dt = sms.GetTable("USP_tblStudentGatePass", ht);
            if (dt.Rows.Count > 0)
            {
                grdassigner.DataSource = dt;
                grdassigner.DataBind();
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                this.ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                grdassigner.DataSource = dt;
                grdassigner.DataBind();
                lblRecordCount.Text = "0";
                this.ViewState["CountRecord"] = 0;
            }
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Per data row, hides the upload button unless the mode is "Online" and the status is "0",
    /// marks online rows with any other status as "Submitted", and hides the download link when it
    /// points at the no-image placeholder.
    /// </summary>
    protected void grdassigner_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            DataRowView dr2 = (System.Data.DataRowView)e.Row.DataItem;
            string submit = dr2[6].ToString();


            string Mode = DataBinder.Eval(e.Row.DataItem, "Mode").ToString();
            string status = DataBinder.Eval(e.Row.DataItem, "Submited_status").ToString();
            LinkButton btnUpload = (LinkButton)e.Row.FindControl("btnUpload");
            Label status1 = (Label)e.Row.FindControl("status");
            HtmlAnchor lnkDownload1 = (HtmlAnchor)e.Row.FindControl("lnkDownload1");

            if (Mode != "Online")
            {
                btnUpload.Visible = false;
            }
            if (Mode == "Online" && status != "0")
            {
                btnUpload.Visible = false;
                status1.Text = "Submitted";
            }
            if (lnkDownload1 != null)
            {
                if (lnkDownload1.HRef == "/Media/Others/noimage.png")
                    lnkDownload1.Visible = false;
            }
        }
    }
    /// <summary>
    /// VIEW1 opens the image panel over the fade overlay and loads the assignment attachment by the
    /// row id; other command names are ignored.
    /// </summary>
    protected void grdassigner_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "VIEW1")
        {
            string ID = e.CommandArgument.ToString();
            pnlImage.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            GetImage(Convert.ToInt32(ID));
        }

    }
    /// <summary>
    /// Looks up the stored attachment path, points the resume link at its app-relative URL, then
    /// reads the file with the same name from the MediaFolder setting's "Others/" folder and shows
    /// it inline as a Base64 data URI; any failure is swallowed and leaves the image as it was.
    /// </summary>
    private void GetImage(int ID)
    {

        try
        {
            SmsServicesClient sms = new SmsServicesClient();
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            DataTable dt1 = new DataTable();
            ht.Add("ID", ID);
            ht.Add("Identity", "GetImage");
            dt1 = sms.GetTable("USP_tblStudentGatePass", ht);
            if (dt1.Rows.Count > 0)
            {
                this.ViewState["imgurl"] = dt1.Rows[0]["img1"].ToString();

                // Backslashes become slashes and leading slashes are trimmed so the path can
                // follow "~/"; "Media\Others\a.jpg" becomes "~/Media/Others/a.jpg" before
                // ResolveUrl.
                string url = ResolveUrl("~/" + dt1.Rows[0]["img1"].ToString().Replace('\\', '/').TrimStart('/'));

                string fileName = null;
                // Get filename from url.

                fileName = Path.GetFileName(url);
                // The file name is kept for ImgDownload_Click, which rebuilds the same media path
                // from it.
                this.ViewState["Filename"] = fileName.ToString();
                System.IO.FileInfo file = new System.IO.FileInfo(fileName);
                var a = file.Name;
                var a1 = file.FullName;
                var e = file.Extension;

                Img1.Visible = true;

                lnkResume.Attributes.Add("href", url);
                WebClient myWebClient = new WebClient();
                // Only the file name from the stored path is used, so the bytes always come from
                // the configured Others folder, whatever folder the stored path named.
                byte[] bytes = myWebClient.DownloadData(Server.MapPath(System.Configuration.ConfigurationManager.AppSettings["MediaFolder"] + "Others/" + fileName));
                System.IO.MemoryStream ms = new MemoryStream(bytes);

                // The extension becomes the image subtype: ".jpg" turns into " jpg", then "jpg",
                // giving "data:image/jpg;base64,...".
                Img1.ImageUrl = "data:image/" + e.Replace('.', ' ').Trim() + ";base64," + Convert.ToBase64String(ms.ToArray(), 0, ms.ToArray().Length);

            }
        }
        catch (Exception)
        {
        }
    }
    /// <summary>
    /// Closes the preview by hiding the image panel and the overlay together.
    /// </summary>
    protected void imgClose1_Click(object sender, ImageClickEventArgs e)
    {
        pnlImage.Style.Add("display", "none");
        fade.Style.Add("display", "none");

    }
    /// <summary>
    /// Sends the last previewed file as a download; without a preview in this view state the
    /// Filename lookup throws, and the full exception text goes to the error label.
    /// </summary>
    protected void ImgDownload_Click(object sender, EventArgs e)
    {
        try
        {
            string fileName = this.ViewState["Filename"].ToString();

            Response.Clear();
            Response.ContentType = "application/octet-stream";
            Response.AppendHeader("Content-Disposition", "filename=" + fileName);
            Response.TransmitFile(Server.MapPath(System.Configuration.ConfigurationManager.AppSettings["MediaFolder"] + "Others/" + fileName));
            // CompleteRequest skips the remaining pipeline events, and SuppressContent keeps the
            // page markup from being appended after the file bytes.
            HttpContext.Current.ApplicationInstance.CompleteRequest();
            Response.SuppressContent = true;
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.ToString();
        }
    }
    /// <summary>
    /// Moves forward while ceiling(CountRecord / PageNumber) exceeds 10; with 35 records this goes
    /// 1 to 2 (35), 2 to 3 (18), 3 to 4 (12) and stops at page 4 (9), which holds records 31 to 35.
    /// </summary>
    protected void imgNext_Click(object sender, ImageClickEventArgs e)
    {
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            Convert.ToInt32(this.ViewState["PageNumber"]);
            Convert.ToDouble(this.ViewState["CountRecord"]);
            // With PageNumber 0 and a non-zero count the division gives infinity, so the first
            // click moves to page 1; with both at 0 it gives NaN and the page does not move.
            double recordcount = Convert.ToDouble(this.ViewState["CountRecord"]) / Convert.ToDouble(this.ViewState["PageNumber"]);
            double pageNo = Math.Ceiling(recordcount);
            if (pageNo > 10)
            {
                this.ViewState["PageNumber"] = Convert.ToInt32(this.ViewState["PageNumber"]) + 1;
                btnSearch_Click(null, null);
            }
            // pgno is updated whether or not the page moved.
            pgno = Convert.ToInt32(this.ViewState["PageNumber"]);
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Steps back one page only when above page 1, then reloads with the current filters through
    /// the null-sender search path.
    /// </summary>
    protected void imgPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        try
        {
            Convert.ToInt32(this.ViewState["PageNumber"]);
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(this.ViewState["PageNumber"]) > 1)
            {
                this.ViewState["PageNumber"] = Convert.ToInt32(this.ViewState["PageNumber"]) - 1;
                btnSearch_Click(null, null);
            }
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Binds the assignment-type list with a "Select" entry of value "0" inserted first, which the
    /// filter handlers treat as no type filter.
    /// </summary>
    private void BindAssignment()
    {
        try
        {
            SmsServicesClient sms = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "mstAssignment");
            dt = sms.GetTable("Usp_MasterBindData", ht);

            DataRow dtRow = dt.NewRow();
            dtRow["FullName"] = "Select";
            dtRow["ID"] = "0";
            dt.Rows.InsertAt(dtRow, 0);

            ddlAssignment.DataSource = dt;
            ddlAssignment.DataTextField = "FullName";
            ddlAssignment.DataValueField = "ID";
            ddlAssignment.DataBind();
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Shows only the class-teacher panel, hides the galleries, events, assignments and other
    /// panels, then binds the subject-teacher grid; unlike the assignment link it does not clear
    /// labels first.
    /// </summary>
    protected void lnkclassthrsub_Click(object sender, EventArgs e)
    {
        gdvUnitMarks.Style.Add("display", "none");
        LiveClass1.Style.Add("display", "none");

        DivOnlineTest.Style.Add("display", "none");
        lblMessage.Style.Add("display", "None");
        Dvgallery.Style.Add("display", "none");
        divvideo.Style.Add("display", "none");
        PaidFees.Style.Add("display", "none");
        grdevent.Style.Add("display", "none");
        grdass.Style.Add("display", "None");
        ReportCard.Style.Add("display", "none");
        PayFees.Style.Add("display", "none");
        Document.Style.Add("display", "none");
        shortcut.Style.Add("display", "none");
        ParentComplaint.Style.Add("display", "none");
        ParentRequest.Style.Add("display", "none");
        PrintWork.Style.Add("display", "none");
        shortcutedit.Style.Add("display", "none");
        Gatepass.Style.Add("display", "none");
        NOTICE.Style.Add("display", "none");
        SMS.Style.Add("display", "none");
        Achievement.Style.Add("display", "none");
        ptm.Style.Add("display", "none");
        transport.Style.Add("display", "none");
        light.Style.Add("display", "none");
        light1.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        homework.Style.Add("display", "none");
        classtchr.Style.Add("display", "block");
        grdsubject1.Style.Add("display", "none");
        Calendar21.Style.Add("display", "none");
        BindGridSubjectTeacher();
    }

}
