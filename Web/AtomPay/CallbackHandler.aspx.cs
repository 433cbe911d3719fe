/*
 * Handles a payment callback. On the first request (not a postback) that carries a MerchantTxnID
 * parameter, the page reads the callback fields from Request.Params into instance fields and
 * locals, appends them to a daily log as one '#'-joined line, and then calls SaveFeeT. SaveFeeT
 * sends the two transaction ids and the VERIFIED status to a web service procedure call. The
 * instance fields are the state shared between the two methods, so Page_Load must fill them before
 * SaveFeeT runs. Errors from either step go to a second daily log through WriteOnlineLog1.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Data;
using System.Web;
using System.IO;
using System.Web.UI;
using WebService;
using System.Security.Cryptography;

public partial class AtomPay_CallbackHandler : System.Web.UI.Page
{
    private string TxnDate = "";
   
    private string TList = string.Empty;
    private string MerchantID;

    private string MerchantTxnID;
 
    private string AMT;
  
    private string VERIFIED;
   
    private string BID;
   
    private string BankName;
   

    private string AtomTxn_Id;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            try
            {

                NameValueCollection arr = Request.Form;
                // MerchantTxnID is the only parameter checked for presence. If any other parameter
                // is absent, its ToString call throws a NullReferenceException. The catch below
                // logs it, and SaveFeeT is skipped.
                if (Request.Params["MerchantTxnID"] != null)
                {

                    MerchantID = Request.Params["MerchantID"].ToString();
                    MerchantTxnID = Request.Params["MerchantTxnID"].ToString();
                    AMT = Request.Params["AMT"].ToString();
                    VERIFIED = Request.Params["VERIFIED"].ToString();
                    BID = Request.Params["BID"].ToString();
                    BankName = Request.Params["BankName"].ToString();
                   
                    AtomTxn_Id = Request.Params["AtomTxnId"].ToString();
                    string discriminator = Request.Params["Discriminator"].ToString();
                    string Surcharge = Request.Params["Surcharge"].ToString();
                    string CardNumber= Request.Params["CardNumber"].ToString();
                    TxnDate = Request.Params["TxnDate"].ToString();
                    string CustomerAccNo = Request.Params["CustomerAccNo"].ToString();
                    string Clientcode = Request.Params["Clientcode"].ToString();
                  
                    // The local time is appended to the line by WriteOnlineLog.
                    WriteOnlineLog("Response on CallbackHandler " + this.MerchantID.ToString() + "#" + this.MerchantTxnID.ToString() + "#" + this.AMT + "#" + this.VERIFIED + "#" + this.BID +"#"+ this.BankName + "#" + this.AtomTxn_Id + "#" + discriminator + "#" + Surcharge + "#" + CardNumber + "#" + this.TxnDate + "#" + CustomerAccNo + "#" + Clientcode);
                    SaveFeeT();
                }
            }
            catch (Exception ex1)
            {
                WriteOnlineLog1("Response on Savefeetcallbackpage" + ex1.Message);

            }

        }
    }
    private void WriteOnlineLog(string message)
    {
        try
        {
            string logPath = "C:\\\\logs";
            if (!Directory.Exists(logPath))
            {
                Directory.CreateDirectory(logPath);
            }
            // The file name is today's date as two-digit day, month and year, so each day starts a
            // new file and later entries that day are appended.
            logPath = logPath + "\\" + DateTime.Today.ToString("dd-MM-yy") + ".txt";
            if (!File.Exists(logPath))
            {
                // The empty file is created and its handle released at once, so AppendText below
                // can open it.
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
            // Exceptions are discarded so that a logging failure never stops the callback from
            // processing.
            ex.ToString();
        }
    }
    private void SaveFeeT()
    {
        try
        {
            SmsServicesClient ObjService;
            Hashtable hstInput;
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();

            ObjService = new SmsServicesClient();
            hstInput = new Hashtable();

            // The table holds the named inputs for the USP_Parent call. mihpayid carries the
            // merchant transaction id and txnid carries the AtomTxnId. Both status and Paystatus
            // take the VERIFIED value.
            hstInput.Add("Identity", "SaveLog");
            hstInput.Add("mihpayid", MerchantTxnID.ToString());
            hstInput.Add("mode", "Online");
            hstInput.Add("status", VERIFIED.ToString());
            hstInput.Add("txnid", AtomTxn_Id.ToString());
            hstInput.Add("unmappedstatus", "");
            hstInput.Add("Paystatus",VERIFIED.ToString() );

            // Any exception from the service call lands in the catch below and is written to the
            // fee log.
            int id = ObjService.GetExecuteQueryWithReturnID("USP_Parent", hstInput);
            ObjService = null;
            hstInput = null;
        }
        catch (Exception ex)
        {
            WriteOnlineLog1("Response on SaveFeeT " + ex.Message);
        }
    }
    /// <summary>
    /// Works the same way as WriteOnlineLog but writes to the OnlineFeeLog folder. It records
    /// failures from Page_Load and SaveFeeT.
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
}
