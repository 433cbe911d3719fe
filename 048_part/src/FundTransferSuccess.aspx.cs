/*
 * Sends the browser to an external payment gateway's fund-transfer endpoint, carrying a signed
 * query string built from session data. Page_Load copies the transaction id, amount and custom
 * value out of session and stamps the current date. The button handler passes these, session
 * credentials and fixed values to TransferFund. TransferFund fills a URL template, signs selected
 * fields with HMAC-SHA512 keyed by the session API key, and redirects. Page_Load runs before the
 * click handler on a postback, which is what the handler relies on for the fields it reads.
 */
using System;
using System.Text;
using System.Web;

public partial class AtomPay_FundTransferSuccess : System.Web.UI.Page
{
    public static void TransferFund(string MerchantLogin, string MerchantPass, string MerchantDiscretionaryData, string ProductID, string ClientCode, string CustomerAccountNo, string TransactionType, string TransactionAmount, string TransactionCurrency, string TransactionServiceCharge, string TransactionID, string TransactionDateTime, string CustVar, string HesReq, string RedirectUrl)
    {
        // Whatever the caller passes, the type and currency used in both the URL and the signature
        // are the values set here.
        TransactionType = "NBFundTransfer";
        TransactionCurrency = "INR";
        string HTTPQString;
        string callbackclientcode = "001";
        byte[] bytes;
        string clientcode;


        string StrRequestParameter1 = RedirectUrl;

        try
        {

          
               // The client code goes out as Base64 of its UTF-8 bytes, then URL-encoded because
               // Base64 can contain '+', '/' and '='. For "001" the bytes 0x30 0x30 0x31 give
               // "MDAx", which encoding leaves unchanged.
               bytes = System.Text.Encoding.UTF8.GetBytes(ClientCode);
               callbackclientcode = Convert.ToBase64String(bytes);
               clientcode = HttpUtility.UrlEncode(callbackclientcode);
         
            // Placeholders sit back to back with no separators. Each Replace below appends '&'
            // after its value so the next key starts a new parameter. The signature is replaced
            // last and gets none.
            HTTPQString = "https://payment.atomtech.in/paynetz/epi/fts?login=[MerchantLogin]pass=[MerchantPass]ttype=[TransactionType]prodid=[ProductID]amt=[TransactionAmount]txncurr=[TransactionCurrency]txnscamt=[TransactionServiceCharge]clientcode=[ClientCode]txnid=[TransactionID]date=[TransactionDateTime]custacc=[CustomerAccountNo]udf9=[CustomVar]ru=[ru]signature=[signature]";

            HTTPQString = HTTPQString.Replace("[MerchantLogin]", MerchantLogin + "&");
            HTTPQString = HTTPQString.Replace("[MerchantPass]", MerchantPass + "&");
            HTTPQString = HTTPQString.Replace("[TransactionType]", TransactionType + "&");
            HTTPQString = HTTPQString.Replace("[ProductID]", ProductID + "&");
            HTTPQString = HTTPQString.Replace("[TransactionAmount]", TransactionAmount + "&");
            HTTPQString = HTTPQString.Replace("[TransactionCurrency]", TransactionCurrency + "&");
            HTTPQString = HTTPQString.Replace("[TransactionServiceCharge]", TransactionServiceCharge + "&");
            HTTPQString = HTTPQString.Replace("[ClientCode]", clientcode + "&");
            HTTPQString = HTTPQString.Replace("[TransactionID]", TransactionID + "&");
            HTTPQString = HTTPQString.Replace("[TransactionDateTime]", TransactionDateTime + "&");
            HTTPQString = HTTPQString.Replace("[CustomerAccountNo]", CustomerAccountNo + "&");
            HTTPQString = HTTPQString.Replace("[CustomVar]", CustVar + "&");
            HTTPQString = HTTPQString.Replace("[ru]", StrRequestParameter1 + "&");

            string HashSecrateKey = HesReq.ToString().Trim();

            string SigningString = "";
            byte[] key1;
            // Fields are concatenated without separators in exactly this order, so reordering them
            // yields a different signature.
            string DataToEncrypt = MerchantLogin + MerchantPass + TransactionType + ProductID + TransactionID + TransactionAmount + TransactionCurrency;
            key1 = System.Text.Encoding.UTF8.GetBytes(HashSecrateKey);
            System.Security.Cryptography.HMACSHA512 hmac = new System.Security.Cryptography.HMACSHA512(key1);
            byte[] b = hmac.ComputeHash(System.Text.Encoding.UTF8.GetBytes(DataToEncrypt));
            // A 64-byte HMAC-SHA512 digest becomes 128 lowercase hex characters.
            SigningString = byteToHexString(b).ToLower();

            HTTPQString = HTTPQString.Replace("[signature]",SigningString);
            // Passing false does not end the response at this call, so execution returns here
            // afterwards.
            System.Web.HttpContext.Current.Response.Redirect(HTTPQString, false);


        }
        catch (Exception e)
        {
            throw e;
        }

    }

    public static string byteToHexString(byte[] byData)
    {
        StringBuilder sb = new StringBuilder((byData.Length * 2));
        for (int i = 0; i < byData.Length; i++)
        {
            // Each byte becomes two hex digits, zero-padded below 16: 10 gives "0A", 255 gives
            // "FF".
            int v = byData[i] & 0xff;
            if (v < 16)
                sb.Append('0');

            sb.Append(v.ToString("X"));

        }
        return sb.ToString();

    }

    private string Txnid;
    private string CoKls;
    private string CustVar;
    private string DTime;
    protected void Page_Load(object sender, EventArgs e)
    {
        // A missing session key yields null, and calling ToString on it throws, so these entries
        // must be set before this page loads.
        Txnid = Session["MTxtID"].ToString();
        CoKls = Session["CoKls"].ToString();
        CustVar = Session["CusVar"].ToString();
        // Set on every load, postbacks included, so the date sent is the day of the click.
        DTime = System.DateTime.Now.ToString("dd/MM/yyyy");        
    }
    protected void Unnamed_Click(object sender, EventArgs e)
    {
        // Arguments are positional: CoKls fills the amount, and the literal "123" fills the
        // transaction type, which TransferFund replaces.
        TransferFund(
            Session["Username"].ToString().Trim(), 
            Session["Password"].ToString().Trim(), 
            "NBFundtransfer", 
            Session["MerchantId"].ToString().Trim(), 
            "001", 
            "100000036600", 
            "123", 
            CoKls.ToString().Trim(), 
            "INR", 
            "0", 
            Txnid.ToString().Trim(), 
            DTime.ToString().Trim(), 
            CustVar.ToString().Trim(), 
            Session["APIkey"].ToString().Trim(), 
            Session["SUCCESS_URL"].ToString().Trim());
    }
}
