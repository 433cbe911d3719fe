/*
 * Shows the registration number stored in session after a successful registration, and offers two
 * follow-ups: printing a receipt and starting an online payment. On first load Page_Load reads the
 * registration values from session and either fills the label and image or redirects back to the
 * registration form. The pay button collects merchant credentials, amount, transaction id, key and
 * return URL from session and passes them to TransferFundAtom. TransferFundAtom builds a gateway
 * query string, signs selected fields with HMAC-SHA512 through byteToHexString, appends a copy
 * with the password masked to a daily log file, and redirects the browser.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.IO;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Text;



public partial class RegSuccess : System.Web.UI.Page
{
    protected string AdmissionNo = "";
    protected string Admissionid = "";

    String Regid = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs only on the first request, so button postbacks do not re-check the session or reset
        // the label.
        if (!IsPostBack)
        {
            try
            {
                // A missing "Regid" entry makes ToString throw, and the catch below swallows it,
                // so the page then neither shows a number nor redirects.
                if (Session["Regid"].ToString() != "")
                {

                    hf.Text = "Your Registration No is : " + Session["RegnNo"].ToString();
                    imgSuccess.ImageUrl = "~/img/success.gif";
                }
                else
                {
                    // Passing false lets the request finish normally instead of ending it with a
                    // thread abort.
                    Response.Redirect("~/OnlineReg.aspx",false);
                }
            }
            catch (Exception ex)
            {
                String mesg = ex.Message;
            }

        }
    }
    //Atom payment gateway
    public static void TransferFundAtom(String MerchantLogin,
           String MerchantPass,
           String MerchantDiscretionaryData,
           String ProductID,
           String ClientCode,
           String CustomerAccountNo,
           String TransactionType,
           String TransactionAmount,
           String TransactionCurrency,
           String TransactionServiceCharge,
           String TransactionID,
           String TransactionDateTime,
           String CustVar,
           String HesReq,
           String RedirectUrl)
    {
        // The caller's currency argument is overwritten, so "INR" is always what gets sent and
        // signed.
        TransactionCurrency = "INR";

        String url;
        string clientcode = "001";
        String UrlenClientCode;
        byte[] byData;
        string ru = RedirectUrl;
        try
        {
            // The client code is Base64-encoded from UTF-8 and then URL-encoded, because Base64
            // output can contain '+', '/' and '=' that clash with query syntax; "001" becomes
            // "MDAx".
            byData = System.Text.Encoding.UTF8.GetBytes(ClientCode);
            clientcode = System.Convert.ToBase64String(byData);
            UrlenClientCode = HttpUtility.UrlEncode(clientcode);
            // Each placeholder follows its key directly with no separator; the Replace calls below
            // add the trailing "&" to every value except the signature, which ends the string. The
            // custom-variable placeholder is spelled [CustomVar].
            url = System.Configuration.ConfigurationManager.AppSettings["AtomPaymentUrl"] + "?login=[MerchantLogin]pass=[MerchantPass]ttype=[TransactionType]prodid=[ProductID]amt=[TransactionAmount]txncurr=[TransactionCurrency]txnscamt=[TransactionServiceCharge]clientcode=[ClientCode]txnid=[TransactionID]date=[TransactionDateTime]custacc=[CustomerAccountNo]udf9=[CustomVar]ru=[ru]signature=[signature]";

            // Apart from the client code, values go into the URL exactly as given, without URL
            // encoding.
            url = url.Replace("[MerchantLogin]", MerchantLogin + "&");
            url = url.Replace("[MerchantPass]", MerchantPass + "&");
            url = url.Replace("[TransactionType]", TransactionType + "&");
            url = url.Replace("[ProductID]", ProductID + "&");
            url = url.Replace("[TransactionAmount]", TransactionAmount + "&");
            url = url.Replace("[TransactionCurrency]", TransactionCurrency + "&");
            url = url.Replace("[TransactionServiceCharge]", TransactionServiceCharge + "&");
            url = url.Replace("[ClientCode]", UrlenClientCode + "&");
            url = url.Replace("[TransactionID]", TransactionID + "&");
            url = url.Replace("[TransactionDateTime]", TransactionDateTime + "&");
            url = url.Replace("[CustomerAccountNo]", CustomerAccountNo + "&");
            url = url.Replace("[CustomVar]", CustVar + "&");
            url = url.Replace("[ru]",ru + "&");

            /* Create signature string */
            string hashingKey = HesReq.ToString().Trim();
            string signature = "";

            // The signature covers only these seven fields, joined in this fixed order with no
            // separators; changing the order or the set of fields changes the signature.
            string signatureWithData = MerchantLogin +
                                       MerchantPass +
                                       TransactionType +
                                       ProductID +
                                       TransactionID +
                                       TransactionAmount +
                                       TransactionCurrency;
                                       

            byte[] hashingKeyByte = System.Text.Encoding.UTF8.GetBytes(hashingKey);
            byte[] signatureWithDataByte = System.Text.Encoding.UTF8.GetBytes(signatureWithData);

            /* Hash signature string */
            HMACSHA512 myhmacsha512 = new HMACSHA512(hashingKeyByte);
            // HMAC-SHA512 returns 64 bytes, which become 128 hex characters.
            byte[] signatureHasedBytes = myhmacsha512.ComputeHash(signatureWithDataByte);
            signature = byteToHexString(signatureHasedBytes);

            // byteToHexString emits uppercase digits, so the signature is lowercased here.
            signature = signature.ToLower();


            /* Replace signature in the URL */
            url = url.Replace("[signature]", signature);


            // The site's own log folder (C:\\logs, a Windows folder, cannot be made on this server).
            string logpath = HttpContext.Current.Server.MapPath("~/App_Data/logs");

            if (!Directory.Exists(logpath))
            {
                Directory.CreateDirectory(logpath);
            }
            // One log file per day, named as day-month-two-digit-year with a .txt extension.
            logpath = Path.Combine(logpath, DateTime.Today.ToString("dd-MM-yy") + ".txt");
            if (!File.Exists(logpath))
            {
                // Disposing releases the handle that File.Create opens, so AppendText below can
                // open the file.
                File.Create(logpath).Dispose();
            }
            using (StreamWriter sw = File.AppendText(logpath))
            {
                // The password is masked by replacing the exact "pass=value&" segment before the
                // line is written.
                sw.WriteLine(url.Replace("pass=" + MerchantPass + "&", "pass=****&") + " " + DateTime.Now.ToString());
                sw.Flush();
                sw.Close();

            }

            // Unlike the other redirects in this page, this call ends the response.
            HttpContext.Current.Response.Redirect(url);
        }
        catch (Exception ex)
        {

            throw ex;
        }


    }





    /// <summary>
    /// Writes two uppercase hex digits per byte, padding values below 16 with a leading '0': 0x0A
    /// gives "0A" and 0xFF gives "FF".
    /// </summary>
    public static string byteToHexString(byte[] byData)
    {
        StringBuilder sb = new StringBuilder((byData.Length * 2));
        for (int i = 0; (i < byData.Length); i++)
        {
            int v = byData[i] & 0xff;
            if ((v < 16))
            {
                sb.Append('0');
            }

            sb.Append(v.ToString("X"));

        }

        return sb.ToString();
    }

    protected void btnPrint_Click(object sender, EventArgs e)
    {
        // The receipt is requested with the session "Regid" value, even though the label shows
        // "RegnNo".
        Regid = Session["Regid"].ToString();
        String AppPAth= HttpContext.Current.Request.Url.Authority;
        Response.Redirect("~/elsaTec/ReportViewer.aspx?value=OnlineReceiptReg&RegnNo=" + Regid, false);
    }
    protected void btnProcedPay_Click(object sender, EventArgs e)
    {
        // Arguments are positional: the product id comes from the "Username" entry, the amount
        // from "CoKls", the hashing key from "APIkey", and the return URL from "SUCCESS_URL". The
        // date is sent as dd/MM/yyyy, and any missing session key throws here.
        TransferFundAtom(Session["MerchantId"].ToString().Trim(),
                               Session["Password"].ToString().Trim(),
                               "NBFundtransfer",
                               Session["Username"].ToString().Trim(),//ProductId
                                "001",
                                "100000036600",
                                    "NBFundTransfer",
                                    Session["CoKls"].ToString().Trim(),
                                     "INR",
                                     "0",
                                     Session["MTxtID"].ToString().Trim(),
                                     System.DateTime.Now.ToString("dd/MM/yyyy").Trim(),
                                     Session["CusVar"].ToString().Trim(),
                                     Session["APIkey"].ToString().Trim(),                                   
                                     Session["SUCCESS_URL"].ToString().Trim());
    }
}
