/*
 * Runs the fee refund page. It lists saved refunds in a paged, filtered grid, loads a student by
 * admission number together with the fees already paid per fee head, and saves a refund through
 * FeeGetExecuteQuery, sending the grid rows as a detail table. Rights are read into ViewState on
 * the first request and checked by each action. Student, branch and receipt identifiers are kept
 * in labels and ViewState, so BindStudentInfo must run before fee loading, saving or printing.
 * After a save, TakeFee calls SendSMS for push, WhatsApp or SMS notices and SentEmail, which
 * downloads the receipt file and mails it. Data comes from stored procedures, reached either
 * through the SmsServicesClient web service or directly with MySqlConnector.
 */
using System;
using System.Configuration;
using System.Data;
using MySqlConnector;
using static BusinessLayer.BusinessImplementation.SmsBusiness;
using System.Net;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Net.Security;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Drawing;
using System.Linq;
using AjaxControlToolkit;
using Newtonsoft.Json;
using System.Net.Http;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using System.Security.Cryptography.X509Certificates;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Security;

public partial class Fees_FeeRefund : System.Web.UI.Page
{
    /// <summary>
    /// Holds the row index, fee head ID and paid amount for one fee grid row; the page keeps a list
    /// of these in sortFeegridList, which starts null.
    /// </summary>
    private class SortFeegrid
    {
        public int RowIndex { get; set; }
        public int HeaderID { get; set; }
        public int Paid { get; set; }
    }
    /// <summary>
    /// Shape of the JSON that the receipt service returns: a Result array whose items carry an
    /// ImageUrl. GetimageUrl reads it through JsonConvert.
    /// </summary>
    public class ApiResponse
    {
        public List<ResultItem> Result { get; set; }
    }

    public class ResultItem
    {
        public string ImageUrl { get; set; }
    }
    #region --------------Page Level Variable--------------
    /// <summary>
    /// A new page instance is created for every request, so these fields start at their defaults on
    /// each postback; only ViewState and Session carry values from one request to the next. The
    /// running totals below (FeeAmount, paid, Fees and the Vlbl sums) therefore count only rows
    /// that are added up within the current request.
    /// </summary>
    string CountryCode = string.Empty;
    int VlblTotalPAdv;
    int VlblTotalPDue;
    int VlblTotalFees;
    int VlblTotalConc;
    int VlblTotalToPay;
    int VtxtToatalPaid;
    int VlblTotalAdv;
    int VlblTotalDue;
    int FeeAmount;
    int ConcAmounts;
    int TFIndex;
    /// <summary>
    /// Month text that fills the [FMONTH] placeholder; SendSMS collapses a range such as "Apr-Apr"
    /// before using it.
    /// </summary>
    string FeeMonthNames = string.Empty;
    string FeeTakenType = string.Empty;
    string Branchtype = string.Empty;

    Label lblGDue;
    Label lblGAdv;
    Label lblGToPayAmount;
    TextBox txtPaidAmount;
    /// <summary>
    /// Accumulators for FeesRebind. Because they start at zero on every request, one pass over the
    /// grid gives the true totals.
    /// </summary>
    Double ConcAmount, ToPayAmount, paid, Adv, Due, Fees;
    /// <summary>
    /// These fields back FeeGetExecuteQuery. SendSMS declares locals with the same names, which
    /// hide the fields inside that method.
    /// </summary>
    MySqlCommand _cmd = null;
    MySqlConnection _con = null;
    System.Data.DataTable result = null;

    List<SortFeegrid> sortFeegridList = null;

    /// <summary>
    /// Passed by TakeFee to SentEmail; the setter is private, so only this class can assign it.
    /// </summary>
    public string AdmnID { get; private set; }

    public string StuName { get; private set; }

    #endregion

    /// <summary>
    /// Reads the branch type from USP_masterBindData into Branchtype. Page_Load compares the value
    /// with "College" to decide whether an admin's rights are also checked against the stored menu
    /// permissions. Branchtype is reset first, so an empty result leaves it empty.
    /// </summary>
    protected void GetInstututionType()
    {
        Branchtype = string.Empty;
        var gsSch = new WebService.SmsServicesClient();
        var htPeldeRix = new Hashtable();
        var ds = new System.Data.DataTable();
        htPeldeRix.Add("Identity", "GetBranchType");
        ds = gsSch.GetTable("USP_masterBindData", htPeldeRix);
        if (ds.Rows.Count > 0)
        {
            Branchtype = ds.Rows[0]["BranchType"].ToString();
        }

    }

    /// <summary>
    /// Returns the text between each pair of braces, in order. The lazy (.*?) stops at the first
    /// closing brace, so "a {x} b {y}" yields "x" and "y", and text with no braces yields an empty
    /// list. Nested braces are not paired: "{a{b}}" gives "a{b".
    /// </summary>
    private static List<string> ExtractData(string input)
    {
        List<string> extractedData = new List<string>();
        Regex regex = new Regex("\\{(.*?)\\}");
        MatchCollection matches = regex.Matches(input);

        foreach (Match match in matches)
        {
            extractedData.Add(match.Groups[1].Value); // Extract data inside '{}'
        }

        return extractedData;
    }
    /// <summary>
    /// Loads the branch's messaging settings into ViewState. Active is set to "NO" first and keeps
    /// that value when no row comes back; the other keys are then not written by this call. SendSMS
    /// reads WhatsappAPI and WhatsappType right after calling this method, so a missing settings
    /// row makes those reads throw into SendSMS's catch. Errors here appear as a browser alert.
    /// </summary>
    private void GetAPI()
    {
        try
        {
            this.ViewState["Active"] = "NO";

            var gsSch = new WebService.SmsServicesClient();
            var ht = new Hashtable();
            var ds = new System.Data.DataTable();
            ht.Add("Identity", "GetAPI");
            ht.Add("Branchid", lblBranchID.Text);
            ds = gsSch.GetTable("USP_mstMessageTemplate", ht);
            if (ds.Rows.Count > 0)
            {

                this.ViewState["API"] = ds.Rows[0]["URL"].ToString();
                this.ViewState["WhatsappAPI"] = ds.Rows[0]["BalanceURL"].ToString();
                this.ViewState["MobCount"] = ds.Rows[0]["MobCount"].ToString();
                this.ViewState["Active"] = ds.Rows[0]["Active"].ToString();
                this.ViewState["CountryCode"] = ds.Rows[0]["CountryCode"].ToString();
                this.ViewState["TokenID"] = ds.Rows[0]["SENDERID"].ToString();
                this.ViewState["WhatsappType"] = ds.Rows[0]["WhatsappType"].ToString();
                CountryCode = ds.Rows[0]["CountryCode"].ToString();
            }
            gsSch = null;
            ht = null;
            ds = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Reads Days and PaidStatus for the lockout test in Page_Load. When no row is returned, Days,
    /// Duedate and Status are cleared, so the lockout is skipped. Exceptions are swallowed, leaving
    /// Session and ViewState as they were.
    /// </summary>
    private void CheckPaymentStatus()
    {
        try
        {
            var gsSch = new WebService.SmsServicesClient();
            var ht = new Hashtable();
            var ds = new System.Data.DataTable();
            ht.Add("Identity", "CheckPaymentStatus");
            ds = gsSch.GetTable("USP_login", ht);
            if (ds.Rows.Count > 0)
            {
                Session["Days"] = ds.Rows[0]["Days"].ToString();
                this.ViewState["Status"] = ds.Rows[0]["PaidStatus"].ToString();
            }
            else
            {
                Session["Duedate"] = null;
                Session["Days"] = null;
                this.ViewState["Status"] = null;
            }
            gsSch = null;
            ht = null;
            ds = null;
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Set by GetBaseUrl, then rewritten in place by GetimageUrl into the full receipt request URL.
    /// </summary>
    string ApiBaseUrl;
    /// <summary>
    /// Sets ApiBaseUrl from USP_login, or to empty when no row comes back. On an exception the
    /// field keeps its previous value.
    /// </summary>
    private void GetBaseUrl()
    {
        try
        {
            var gsSch = new WebService.SmsServicesClient();
            var ht = new Hashtable();
            var ds = new System.Data.DataTable();
            ht.Add("Identity", "GetBaseUrl");
            ds = gsSch.GetTable("USP_login", ht);
            if (ds.Rows.Count > 0)
            {
                ApiBaseUrl = ds.Rows[0]["ApiBaseUrl"].ToString();
            }
            else
            {
                ApiBaseUrl = string.Empty;
            }
            gsSch = null;
            ht = null;
            ds = null;
        }
        catch (Exception)
        {
        }
    }
    /// <summary>
    /// Fetches the generated receipt for the current FeesID from the web service, downloads the
    /// file it points to into a fixed local folder and returns that local path. It needs ViewState
    /// FeesID, Session FY and a numeric lblAdmissionID. Any failure, including an empty image URL
    /// reaching new Uri, returns the exception text instead of a path.
    /// </summary>
    private string GetimageUrl()
    {
        try
        {
            string imageurl = string.Empty;
            using (HttpClient client = new HttpClient())
            {
                // GetBaseUrl must run first because the request URL below is built from
                // ApiBaseUrl.
                GetBaseUrl();
                var gsSch = new WebService.SmsServicesClient();
                var ht = new Hashtable();
                var ds = new System.Data.DataTable();
                ht.Add("Identity", "GetFeeUrl");
                ht.Add("BranchID", ddlSerachBranch.SelectedValue);
                ht.Add("Fy", Session["FY"].ToString());
                string feeid = this.ViewState["FeesID"].ToString();
                ht.Add("FeeID", feeid);
                ht.Add("AdmissionID", Convert.ToInt32(lblAdmissionID.Text.Trim()));
                ds = gsSch.GetTable("USP_mstMessageTemplate", ht);
                if (ds.Rows.Count > 0)
                {
                    // The receipt URL is built only when GetFeeUrl returns a row. Every "api" in
                    // the base URL is replaced by "appservices", and then the PrintFeeReceipt
                    // query string is appended. With no row, the bare base URL is requested
                    // instead.
                    ApiBaseUrl = ApiBaseUrl.Replace("api", "appservices") + "school.asmx/PrintFeeReceipt?TokenID=&BranchID=" + lblBranchID.Text + " &FY=" + Session["FY"].ToString() + " &FeesID=" + this.ViewState["FeesID"].ToString() + "&Admissionid=" + lblAdmissionID.Text;
                }
                // .Result blocks the request thread until the HTTP call completes; the same
                // applies to reading the body below.
                HttpResponseMessage response = client.GetAsync(ApiBaseUrl).Result;
                if (response.IsSuccessStatusCode)
                {
                    string jsonResponse = response.Content.ReadAsStringAsync().Result;
                    ApiResponse apiResponse = JsonConvert.DeserializeObject<ApiResponse>(jsonResponse);
                    // Each pass of the loop assigns the first item's ImageUrl, so the result is
                    // Result[0] whatever the count. A failed status or an empty Result leaves
                    // imageurl empty.
                    if (apiResponse != null && apiResponse.Result.Count > 0)
                    {
                        foreach (var item in apiResponse.Result)
                        {
                            imageurl = apiResponse.Result[0].ImageUrl;
                        }

                    }
                }
            }
            // Files are saved under this fixed folder, which is created on first use. A file with
            // the same name is replaced by DownloadFile.
            string folderPath = @"C:\EVTADOR\Backup\FeeReceipt";
            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath); // Create the folder if it does not exist
            }

            // The file name is the last segment of the URL path; AbsolutePath excludes the query
            // string, so query text never ends up in the local name.
            Uri uri = new Uri(imageurl);
            // Get the file name from the URL
            string fileName = Path.GetFileName(uri.AbsolutePath);
            // Combine the fixed folder path and file name to create the destination file path
            string destinationFilePath = Path.Combine(folderPath, fileName);

            // Sets TLS 1.2 for the whole process before the download. SendSMS later sets
            // SystemDefault, so whichever runs last decides the protocol for later requests.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            using (WebClient Client = new WebClient())
            {
                Client.DownloadFile(imageurl, destinationFilePath);
            }
            return destinationFilePath;
        }
        catch (Exception ex)
        {
            return ex.ToString();
        }
    }
    /// <summary>
    /// Runs after the emailed receipt has been sent. It kills every process whose loaded module
    /// paths contain filePath and then deletes the file. When no such process is found, the file
    /// stays on disk. All errors are swallowed.
    /// </summary>
    private void StopFileUse(string filePath)
    {
        try
        {
            Process[] processes = GetProcessesLockingFile(filePath);

            if (processes.Any())
            {
                foreach (Process process in processes)
                {
                    // Stop the process that is using the file
                    process.Kill();
                }
                // Delete the file
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
            }
            else
            {
                Console.WriteLine("No process found locking the file.");
            }
        }
        catch (Exception)
        {

        }
    }

    /// <summary>
    /// Scans every process on the machine and collects those that have a loaded module whose file
    /// name contains filePath as a substring. Only modules (executables and libraries) are checked,
    /// not ordinary open file handles. Processes that exit, or that deny access to their module
    /// list, are skipped by the catch.
    /// </summary>
    private static Process[] GetProcessesLockingFile(string filePath)
    {
        List<Process> lockingProcesses = new List<Process>();

        foreach (Process process in Process.GetProcesses())
        {
            try
            {
                IEnumerable<ProcessModule> processModules = process.Modules.Cast<ProcessModule>();
                if (processModules.Any(module => module.FileName.Contains(filePath)))
                {
                    lockingProcesses.Add(process);
                }
            }
            catch (Exception)
            {
                // Process might have exited or we lack permissions.
            }
        }

        return lockingProcesses.ToArray();
    }

    /// <summary>
    /// Tries to open the file for read and write with no sharing. Success means no other handle
    /// blocks it, and the stream is closed at once. Any IOException is reported as in use,
    /// including FileNotFoundException, which derives from IOException.
    /// </summary>
    private static bool IsFileInUse(string filePath)
    {
        try
        {
            using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {
                return false; // File is not in use
            }
        }
        catch (IOException)
        {
            return true; // File is in use or is locked
        }
    }

    /// <summary>
    /// Runs the lockout check on every request. Rights and list binding happen only on the first
    /// GET. Admins start with all five rights; for a College branch those are replaced by
    /// CheckPermission. Users always go through CheckPermission. Requests without a UserID in
    /// Session go to the login page.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        CheckPaymentStatus();
        // Zero or negative Days together with a "True" status clears the session and redirects.
        // Redirect with false does not end the request, which is why the return follows.
        if (Session["Days"] != null && this.ViewState["Status"].ToString() == "True")
        {
            if (Convert.ToInt32(Session["Days"]) <= 0)
            {
                Session.Clear();
                Session.Abandon();
                Response.Redirect("~/Login.aspx", false);
                return;
            }
        }
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                // Paging starts at page 1; ViewState keeps the page number across postbacks.
                this.ViewState["PageNumber"] = 1;
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    this.ViewState["UADD"] = "True";
                    this.ViewState["UDELETE"] = "True";
                    this.ViewState["UEDIT"] = "True";
                    this.ViewState["UPRINT"] = "True";
                    this.ViewState["UVIEW"] = "True";
                    // The branch type decides whether admins are also checked against the stored
                    // menu rights.
                    GetInstututionType();
                    if (Branchtype == "College")
                    {
                        CheckPermission();
                    }
                    if (this.ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        // The date is written as dd/MM/yyyy with the invariant culture, so the
                        // slashes are not replaced by a culture's own separator. BindMainGrid
                        // sends this text as both ReceiptDate and Searchdate.
                        txtSerachDate.Text = DateTime.Now.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        BindBranch();
                        BindPaymentModeA();
                        // BindBranch and BindPaymentModeA run first because BindMainGrid reads the
                        // selected branch and payment mode.
                        BindMainGrid();
                        BindPaymentMode();
                        txtDate.Text = DateTime.Now.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        // Stores the server's MAC address in ViewState; SaveAllSMS reads it when
                        // logging a sent message.
                        GetMacAddress();
                        grdShowFee.DataSource = null;
                        grdShowFee.DataBind();
                        lblSearchMeassage.Style.Add("display", "none");
                    }
                    else
                    {
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!  </h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    CheckPermission();
                    if (this.ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        // Unlike the admin path, this line formats with the current culture, so
                        // the date separator follows the server's culture.
                        txtSerachDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
                        BindBranch();
                        BindPaymentModeA();
                        BindMainGrid();
                        GetMacAddress();
                        GetInstututionType();
                        BindPaymentMode();
                    }
                    else
                    {
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
            }
        }
        else
        {
            // Passing true ends the response immediately.
            Response.Redirect("~/Login.aspx", true);
        }
    }
    /// <summary>
    /// Loads the five rights for the "Fee Refund" menu from USP_login, using the session's user
    /// name and password. A missing row or any exception sets all five to "False", so a failed
    /// lookup denies every action.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            var gsSch = new WebService.SmsServicesClient();
            var ht = new Hashtable();
            var ds = new System.Data.DataTable();
            ht.Add("Identity", "CheckPermission");
            ht.Add("UserName", Session["UserName"]);
            ht.Add("Password", Session["Password"]);
            ht.Add("MenuName", "Fee Refund");
            ds = gsSch.GetTable("USP_login", ht);
            if (ds.Rows.Count > 0)
            {
                this.ViewState["UADD"] = ds.Rows[0]["UADD"].ToString();
                this.ViewState["UDELETE"] = ds.Rows[0]["UDELETE"].ToString();
                this.ViewState["UEDIT"] = ds.Rows[0]["UEDIT"].ToString();
                this.ViewState["UPRINT"] = ds.Rows[0]["UPRINT"].ToString();
                this.ViewState["UVIEW"] = ds.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                this.ViewState["UADD"] = "False";
                this.ViewState["UDELETE"] = "False";
                this.ViewState["UEDIT"] = "False";
                this.ViewState["UPRINT"] = "False";
                this.ViewState["UVIEW"] = "False";
            }
        }
        catch (Exception ex)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblSearchMeassage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Performs the same lookup for the "Fees" menu. Unlike CheckPermission, an exception here
    /// leaves the existing rights unchanged and only shows the message.
    /// </summary>
    private void CheckModulePermission()
    {
        try
        {
            var gsSch = new WebService.SmsServicesClient();
            var ht = new Hashtable();
            var ds = new System.Data.DataTable();
            ht.Add("Identity", "CheckModulePermission");
            ht.Add("UserName", Session["UserName"]);
            ht.Add("Password", Session["Password"]);
            ht.Add("MenuName", "Fees");
            ds = gsSch.GetTable("USP_login", ht);
            if (ds.Rows.Count > 0)
            {
                this.ViewState["UADD"] = ds.Rows[0]["UADD"].ToString();
                this.ViewState["UDELETE"] = ds.Rows[0]["UDELETE"].ToString();
                this.ViewState["UEDIT"] = ds.Rows[0]["UEDIT"].ToString();
                this.ViewState["UPRINT"] = ds.Rows[0]["UPRINT"].ToString();
                this.ViewState["UVIEW"] = ds.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                this.ViewState["UADD"] = "False";
                this.ViewState["UDELETE"] = "False";
                this.ViewState["UEDIT"] = "False";
                this.ViewState["UPRINT"] = "False";
                this.ViewState["UVIEW"] = "False";
            }
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Binds the refund list for the selected branch, date, payment mode and user through GridBind,
    /// with Cancel fixed to 0. Table 0 holds one page of rows, with the total match count repeated
    /// in its count column. Table 1 holds the summed PayableAmount and refunded Paid amounts for
    /// the footer labels.
    /// </summary>
    private void BindMainGrid()
    {
        try
        {
            var gsSch = new WebService.SmsServicesClient();
            var ht = new Hashtable();
            var ds = new DataSet();
            ht.Add("Identity", "GridBind");
            ht.Add("BranchID", ddlSerachBranch.SelectedValue);
            ht.Add("ReceiptDate", txtSerachDate.Text.Trim());
            ht.Add("FY", Session["FY"]);
            ht.Add("UserID", Session["UserID"]);
            string usertype = Session["UserID"].ToString();
            // PaymentMode carries the mode name, or "All" for the added first item, because the
            // list's value field is FullName.
            ht.Add("PaymentMode", ddlPaymentType.SelectedValue);
            ht.Add("Cancel", 0);
            // A typed page number takes precedence; blank text or "0" falls back to the page
            // stored in ViewState.
            if ((txtPageNo.Text != null) && (txtPageNo.Text != String.Empty) && (txtPageNo.Text != "") && (txtPageNo.Text != "0"))
            {
                ht.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                ht.Add("PageNumber", Convert.ToInt32(this.ViewState["PageNumber"]));
            }
            // The optional filters are added to the parameter table only when their boxes contain
            // text.
            if ((SerachtxtNameNo.Text != null) && (SerachtxtNameNo.Text != String.Empty) && (SerachtxtNameNo.Text != ""))
            {
                ht.Add("SearchName", SerachtxtNameNo.Text.Trim());
            }
            if ((SerachtxtRcptChqNo.Text != null) && (SerachtxtRcptChqNo.Text != String.Empty) && (SerachtxtRcptChqNo.Text != ""))
            {
                ht.Add("SearchReceiptNo", SerachtxtRcptChqNo.Text.Trim());
            }
            if ((txtSerachDate.Text != null) && (txtSerachDate.Text != String.Empty) && (txtSerachDate.Text != ""))
            {
                ht.Add("Searchdate", txtSerachDate.Text.Trim());
            }
            ds = gsSch.GetDataset("USP_tblFeeRefund", ht);
            if (ds.Tables[0].Rows.Count > 0)
            {

                grdMain.DataSource = ds.Tables[0];
                grdMain.DataBind();
                // The count from the first row is kept in ViewState for ImgNext and BtnGo. The
                // empty branch stores 0, so BtnGo accepts no page.
                lblRecordCount.Text = ds.Tables[0].Rows[0]["count"].ToString();
                this.ViewState["CountRecord"] = ds.Tables[0].Rows[0]["count"].ToString();
                lblSearchMeassage.Style.Add("display", "none");
            }
            else
            {
                grdMain.DataSource = ds.Tables[0];
                grdMain.DataBind();
                lblRecordCount.Text = "0";
                this.ViewState["CountRecord"] = 0;
                lblSearchMeassage.Text = "<div class='overlay1'><div id='fadeandscale_Error5' class='well'><h4>Record not found </h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            // Both totals fall back to "0" when the totals table is empty.
            if (ds.Tables[1].Rows.Count > 0)
            {
                lbltotalPaid.Text = ds.Tables[1].Rows[0]["PayableAmount"].ToString();
                lbltotalRef.Text = ds.Tables[1].Rows[0]["Paid"].ToString();
            }
            else
            {
                lbltotalPaid.Text = "0";
                lbltotalRef.Text = "0";
            }
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Lists the branches available to the user for the session's financial year. ShortCode is
    /// shown, and ID is the value that BindMainGrid sends as BranchID.
    /// </summary>
    private void BindBranch()
    {
        try
        {
            var gsSch = new WebService.SmsServicesClient();
            var ht = new Hashtable();
            var ds = new System.Data.DataTable();
            ht.Add("Identity", "BindBranch");
            ht.Add("FY", Session["FY"]);
            ht.Add("UserID", Session["Userid"].ToString());
            ds = gsSch.GetTable("Usp_MasterBindData", ht);
            ddlSerachBranch.DataTextField = "ShortCode";
            ddlSerachBranch.DataValueField = "ID";
            ddlSerachBranch.DataSource = ds;
            ddlSerachBranch.DataBind();
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Loads the banks and inserts a "Select" row with ID 0 at the top, so index 0 is the
    /// placeholder. GrdMain_RowCommand calls this before GetData so that a saved BankID can be
    /// selected.
    /// </summary>
    private void BindBank()
    {
        try
        {
            var gsSch = new WebService.SmsServicesClient();
            var ht = new Hashtable();
            var ds = new System.Data.DataTable();
            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "Bank");
            ds = gsSch.GetTable("Usp_MasterBindData", ht);
            DataRow dr = ds.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            ds.Rows.InsertAt(dr, 0);
            ddlBank.DataSource = ds;
            ddlBank.DataTextField = "FullName";
            ddlBank.DataValueField = "ID";
            ddlBank.DataBind();
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Fills the entry form's mode list. The value is the mode name itself, which is why other
    /// methods compare SelectedValue with "Cash" or "Cheque". No placeholder row is added, so the
    /// first mode is selected by default.
    /// </summary>
    private void BindPaymentMode()
    {
        try
        {
            var gsSch = new WebService.SmsServicesClient();
            var ht = new Hashtable();
            var ds = new System.Data.DataTable();
            ht.Add("Identity", "mstBindDD");
            ds = gsSch.GetTable("USP_tblSupport", ht);
            DataRow dr = ds.NewRow();
            ddlMode.DataSource = ds;
            ddlMode.DataTextField = "FullName";
            ddlMode.DataValueField = "FullName";
            ddlMode.DataBind();
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Fills the same list for the grid filter, with an "All" row inserted first whose value is the
    /// text "All".
    /// </summary>
    private void BindPaymentModeA()
    {
        try
        {
            var gsSch = new WebService.SmsServicesClient();
            var ht = new Hashtable();
            var ds = new System.Data.DataTable();
            ht.Add("Identity", "mstBindDD");
            ds = gsSch.GetTable("USP_tblSupport", ht);
            DataRow dr = ds.NewRow();
            dr["FullName"] = "All";
            dr["ID"] = 0;
            ds.Rows.InsertAt(dr, 0);
            ddlPaymentType.DataSource = ds;
            ddlPaymentType.DataTextField = "FullName";
            ddlPaymentType.DataValueField = "FullName";
            ddlPaymentType.DataBind();
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Shows the student's last receipt using lblBranchID and lblAdmissionID, so BindStudentInfo
    /// must fill those labels first. When no row comes back, the grid is cleared.
    /// </summary>
    private void BindLastFeeReceiptDetail()
    {
        System.Data.DataTable dt = new System.Data.DataTable();
        using (MySqlConnection connection = new MySqlConnection(ConfigurationManager.ConnectionStrings["myConnectionString"].ConnectionString))
        {
            try
            {
                string namequery = "USP_tblFee";
                using (MySqlCommand cmd = new MySqlCommand(namequery, connection))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@FY", Session["FY"]);
                    cmd.Parameters.AddWithValue("@BranchID", lblBranchID.Text);
                    cmd.Parameters.AddWithValue("@AdmissionID", lblAdmissionID.Text);
                    cmd.Parameters.AddWithValue("@Identity", "LastReceiptDetail");
                    connection.Open();
                    // AddOmittedParameters is called after the named parameters are set and just
                    // before the fill; every direct query on this page keeps that order.
                    AddOmittedParameters(cmd);
                    using (MySqlDataAdapter sda = new MySqlDataAdapter(cmd))
                    {
                        sda.Fill(dt);
                    }
                }
                if (dt.Rows.Count > 0)
                {
                    grdShowLastFeeDetail.DataSource = dt;
                    grdShowLastFeeDetail.DataBind();

                }
                else
                {
                    grdShowLastFeeDetail.DataSource = null;
                    grdShowLastFeeDetail.DataBind();
                }

            }
            catch (Exception ex)
            {
                lblMessage.Text = ex.Message;
            }
        }
    }
    /// <summary>
    /// Loads the branch's receipt report code and report file name into lblRptCode and lblRptName.
    /// The print handlers pass both to the report viewer, and BtnReceiveAndPrint loads the .rpt
    /// file by that name. When no row comes back, the labels keep their old values.
    /// </summary>
    private void GetRptCode()
    {
        System.Data.DataTable dt = new System.Data.DataTable();
        using (MySqlConnection connection = new MySqlConnection(ConfigurationManager.ConnectionStrings["myConnectionString"].ConnectionString))
        {
            try
            {
                string name = "USP_tblFee";
                using (MySqlCommand cmd = new MySqlCommand(name, connection))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@BranchID", lblBranchID.Text);
                    cmd.Parameters.AddWithValue("@Identity", "GetRptCode");
                    connection.Open();
                    AddOmittedParameters(cmd);
                    using (MySqlDataAdapter sda = new MySqlDataAdapter(cmd))
                    {
                        sda.Fill(dt);
                    }
                }
                if (dt.Rows.Count > 0)
                {
                    lblRptCode.Text = dt.Rows[0]["ShortName"].ToString();
                    lblRptName.Text = dt.Rows[0]["CRPName"].ToString();
                }
            }
            catch (Exception ex)
            {
                lblMessage.Text = ex.Message;
            }
        }
    }
    /// <summary>
    /// Looks up the student by admission number and fills the header labels. It also sets
    /// lblAdmissionID, lblBranchID and lblTokenID, which BindgrdMonthFee, TakeFee and SendSMS
    /// depend on. It then calls GetRptCode and CalculateClick, so a successful lookup also reloads
    /// the fee grid. When no student matches, the labels go back to their captions and the
    /// last-receipt grid is cleared.
    /// </summary>
    private void BindStudentInfo(string ADMNO)
    {
        System.Data.DataTable dt = new System.Data.DataTable();
        using (MySqlConnection connection = new MySqlConnection(ConfigurationManager.ConnectionStrings["myConnectionString"].ConnectionString))
        {
            try
            {
                string namequery = "USP_SearchAdmission";
                using (MySqlCommand cmd = new MySqlCommand(namequery, connection))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@AdmissionNo", ADMNO);
                    cmd.Parameters.AddWithValue("@FY", Session["FY"]);
                    cmd.Parameters.AddWithValue("@Userid", Session["Userid"]);
                    cmd.Parameters.AddWithValue("@Identity", "SearchAddmission");
                    connection.Open();
                    AddOmittedParameters(cmd);
                    using (MySqlDataAdapter sda = new MySqlDataAdapter(cmd))
                    {
                        sda.Fill(dt);
                    }
                }
                if (dt.Rows.Count > 0)
                {
                    lblFillName.Text = dt.Rows[0]["StudentName"].ToString();
                    lblProc.Text = dt.Rows[0]["Ssrno"].ToString();
                    // Class and section are joined with a dash, for example "5" and "A" give
                    // "5-A". This text later fills [CSEC] in messages.
                    lblFillClass.Text = dt.Rows[0]["Class"].ToString() + '-' + dt.Rows[0]["Section"].ToString();
                    lblFillStream.Text = dt.Rows[0]["Stream"].ToString();
                    lblAdmissionID.Text = dt.Rows[0]["ID"].ToString();
                    lblFillMother.Text = dt.Rows[0]["MotherName"].ToString();
                    lblFillFeeGroup.Text = dt.Rows[0]["FeeGroup"].ToString();
                    lblFillAdmCatg.Text = dt.Rows[0]["AdmnCatgoery"].ToString();
                    lblFillConcession.Text = dt.Rows[0]["Concession"].ToString();
                    lblFillSTDType.Text = dt.Rows[0]["AdmissionType"].ToString();
                    lblFillTransport.Text = dt.Rows[0]["TransportMode"].ToString();
                    Siblingvalue.Text = dt.Rows[0]["Sibling"].ToString();
                    lblFillArea.Text = dt.Rows[0]["AreaName"].ToString();
                    lblFillMobile.Text = dt.Rows[0]["SMSALERT"].ToString();
                    lblFillFather.Text = dt.Rows[0]["FatherName"].ToString();
                    lblBranchID.Text = dt.Rows[0]["BranchID"].ToString();
                    lblTokenID.Text = dt.Rows[0]["tokenID"].ToString();

                    // Convert.ToBoolean parses the text, so each flag must read True or False in
                    // any letter case; any other text throws, and the message goes to lblMessage.
                    Boolean dropOut = Convert.ToBoolean(dt.Rows[0]["DropOut"].ToString());
                    Boolean leaving = Convert.ToBoolean(dt.Rows[0]["Leaving"].ToString());
                    Boolean cancel = Convert.ToBoolean(dt.Rows[0]["Cancel"].ToString());
                    // When more than one flag is set, the later checks overwrite the status label,
                    // so CANCEL wins over LEAVING and LEAVING wins over DROP-OUT. Each ShowMessage
                    // call uses the same script key, and only one script per type and key can be
                    // registered, so a single alert is shown.
                    if ((dropOut == true) || (leaving == true) || (cancel == true))
                    {
                        if (dropOut == true)
                        {
                            lblStudentStatus.Text = "DROP-OUT";
                            ShowMessage("This Student is DROP-OUT! Are You Want To Receive Fee?");
                        }
                        if (leaving == true)
                        {
                            lblStudentStatus.Text = "LEAVING";
                            ShowMessage("This Student is LEAVING! Are You Want To Receive Fee?");
                        }
                        if (cancel == true)
                        {
                            lblStudentStatus.Text = "CANCEL";
                            ShowMessage("This Student is CANCEL! Are You Want To Receive Fee?");
                        }
                    }
                    else
                    {
                        lblStudentStatus.Text = "STUDYING";
                    }
                    // Runs only for a found student. CalculateClick reloads the fee grid for the
                    // admission ID set above.
                    GetRptCode();
                    CalculateClick();
                    lblMessage.Style.Add("display", "none");

                }
                else
                {
                    grdShowLastFeeDetail.DataSource = null;
                    grdShowLastFeeDetail.DataBind();
                    lblAdmissionID.Text = string.Empty;
                    lblFillName.Text = "Name";
                    lblFillFather.Text = "Father";
                    lblFillMother.Text = "Mother";
                    lblFillClass.Text = "Class";
                    lblFillStream.Text = "Stream";
                    lblFillFeeGroup.Text = "Fee Group";
                    lblFillAdmCatg.Text = "Admn Catg";
                    lblFillConcession.Text = "Conc Catg";
                    lblFillSTDType.Text = "STD Type";
                    lblFillTransport.Text = "Transport";
                    lblFillArea.Text = "Area";
                    lblFillMobile.Text = "Mobile";
                    lblStudentStatus.Text = "||||||||||||||";
                    lblSms.Text = string.Empty;
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Exists</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
            catch (Exception ex)
            {
                lblMessage.Text = ex.Message;
            }
        }
    }
    /// <summary>
    /// Searches students for the popup list. The admission-number box feeds Search, and the second
    /// box feeds SearchMob. Both branches bind the same table, so an empty result shows an empty
    /// grid.
    /// </summary>
    private void BindgrdShowAllStudent()
    {
        System.Data.DataTable dt = new System.Data.DataTable();
        using (MySqlConnection connection = new MySqlConnection(ConfigurationManager.ConnectionStrings["myConnectionString"].ConnectionString))
        {
            try
            {
                string namequery = "USP_masterBindData";
                using (MySqlCommand cmd = new MySqlCommand(namequery, connection))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@Identity", "SearchAllStudent");
                    cmd.Parameters.AddWithValue("@FY", Session["FY"]);
                    cmd.Parameters.AddWithValue("@Userid", Session["Userid"]);
                    if ((txtSearchAdmnNo.Text != null) && (txtSearchAdmnNo.Text != String.Empty) && (txtSearchAdmnNo.Text != ""))
                    {
                        cmd.Parameters.AddWithValue("Search", txtSearchAdmnNo.Text);
                    }
                    if ((txtSarchFatherName.Text != null) && (txtSarchFatherName.Text != String.Empty) && (txtSarchFatherName.Text != ""))
                    {
                        cmd.Parameters.AddWithValue("SearchMob", txtSarchFatherName.Text);
                    }
                    connection.Open();
                    AddOmittedParameters(cmd);
                    using (MySqlDataAdapter sda = new MySqlDataAdapter(cmd))
                    {
                        sda.Fill(dt);
                    }
                }
                if (dt.Rows.Count > 0)
                {
                    grdShowAllStudent.DataSource = dt;
                    grdShowAllStudent.DataBind();
                }
                else
                {
                    grdShowAllStudent.DataSource = dt;
                    grdShowAllStudent.DataBind();
                }
            }
            catch (Exception ex)
            {
                lblSearchMeassage.Text = ex.Message;
            }
        }
    }
    /// <summary>
    /// Validates the form before TakeFee. A refund reason is required. Cheque mode also requires a
    /// cheque number, date and bank branch, plus a positive whole-number total. Every other mode
    /// goes straight to TakeFee without the amount check.
    /// </summary>
    protected void BtnReceive_Click(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "block");
        // The button is hidden while a saved refund is being viewed and after a save, so a click
        // arriving while it is hidden does nothing.
        if (btnReceive.Visible == true)
        {
            if (txtFeeRemarks.Text.Trim() == "")
            {
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Refund Reason Must Fee Filled Out</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            else
            {
                if (ddlMode.SelectedValue == "Cheque")
                {
                    if (txtCheque.Text != null && txtCheque.Text != "" && txtChqDDDate.Text != null && txtChqDDDate.Text != "" && txtBranch.Text != null && txtBranch.Text != "" && ddlBank.SelectedIndex >= 0)
                    {
                        // Convert.ToInt32 accepts only whole-number text here. A total of "0" or
                        // below shows the zero-fee message instead of saving.
                        if (Convert.ToInt32(txtToatalPaid.Text) > 0)
                        {
                            TakeFee();
                        }
                        else
                        {
                            lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Fees cannot be zero.!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                        }
                    }
                    else
                    {
                        lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error3' class='well'><h4>Chq/DD/CC No./Dt/Bank/Branch fields are Mandatory</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
                else
                {
                    TakeFee();
                }
            }
        }
    }
    /// <summary>
    /// Sends the refund notices for one saved receipt. It loads the template for FRCSMS (cash) or
    /// FRCQSMS (other modes) with the receipt data and pushes an FCM notification to each stored
    /// device token. When FeeReceiptSMS is "Yes", it also sends a WhatsApp message or a gateway SMS
    /// by filling placeholders in a URL template, and logs each send. Because the method is async
    /// void, TakeFee does not wait for it: the code after the only await, in the "O" branch, may
    /// run after TakeFee has moved on, and any error lands in lblSearchMeassage.
    /// </summary>
    private async void SendSMS(int FeeID, string StuName, string MobileNo)
    {
        MySqlCommand _cmd = null;
        MySqlConnection _con = new MySqlConnection(ConfigurationManager.ConnectionStrings["myConnectionString"].ConnectionString);
        HttpWebResponse res = null;
        int status = 0;
        FcmService fcmService = null;
        WhatsappWeb wt = null;
        string MESSAGE;
        string MESSAGEWA;
        DataSet ds = new DataSet();
        try
        {
            fcmService = new FcmService();
            wt = new WhatsappWeb();
            string namequery = "USP_mstMessageTemplate";
            // Table 0 is the template row with the sending settings. Table 1 holds receipt details
            // such as ReceiptNo, ChequeNo and ShortName.
            using (_cmd = new MySqlCommand(namequery, _con))
            {
                _cmd.CommandType = CommandType.StoredProcedure;
                _cmd.Parameters.AddWithValue("@Identity", "GetDataForMessageSendingOnFee");
                if (ddlMode.SelectedItem.Text == "Cash")
                {
                    _cmd.Parameters.AddWithValue("@ShortCode", "FRCSMS");
                }
                else
                {
                    _cmd.Parameters.AddWithValue("@ShortCode", "FRCQSMS");
                }
                _cmd.Parameters.AddWithValue("@FeeID", FeeID);
                _cmd.Parameters.AddWithValue("@FY", Session["FY"]);
                _con.Open();
                AddOmittedParameters(_cmd);
                using (MySqlDataAdapter sda = new MySqlDataAdapter(_cmd))
                {
                    sda.Fill(ds);
                }
                if (_con != null)
                {
                    _con.Close();
                }
                _con.Dispose();
            }
            // Collapses a same-month range: "Apr-Apr" becomes "Apr". Ranges such as "Apr-Jun" and
            // single names are left as they are.
            string[] strArr = FeeMonthNames.Split('-');
            if (strArr.Length == 2 && strArr[0] == strArr[1])
            {
                FeeMonthNames = strArr[0];
            }
            else
            {
                FeeMonthNames = FeeMonthNames;
            }
            // Every send below needs a template row; with none, nothing is sent and no error is
            // shown.
            if (ds.Tables[0].Rows.Count > 0)
            {
                MESSAGE = ds.Tables[0].Rows[0]["MessageMatter"].ToString();
                MESSAGE = MESSAGE.Replace("[CSEC]", lblFillClass.Text);
                MESSAGE = MESSAGE.Replace("[SNAME]", StuName);
                MESSAGE = MESSAGE.Replace("[TFEE]", txtToatalPaid.Text);
                MESSAGE = MESSAGE.Replace("[FMONTH]", FeeMonthNames);
                MESSAGE = MESSAGE.Replace("[MODE]", ddlMode.SelectedValue);
                MESSAGE = MESSAGE.Replace("[DATE]", txtDate.Text);//receipy date
                MESSAGE = MESSAGE.Replace("[ADMNO]", txtAdmnNo.Text);//admno
                // [RPTNO] is read from table 1, so a template row without a matching receipt row
                // throws here and ends in the catch.
                MESSAGE = MESSAGE.Replace("[RPTNO]", ds.Tables[1].Rows[0]["ReceiptNo"].ToString());
                // Braces are removed from the push text; bracketed placeholders not listed above
                // stay in it.
                MESSAGE = MESSAGE.Replace("{", "");
                MESSAGE = MESSAGE.Replace("}", "");
                string strFCMID = lblTokenID.Text;
                if (strFCMID != "")
                {
                    // lblTokenID can hold several comma-separated device tokens. Empty entries,
                    // such as one left by a trailing comma, are skipped. Each call blocks on
                    // .Result, so the tokens are sent one after another.
                    string[] strArray = strFCMID.Split(',');
                    foreach (string FcmId in strArray)
                    {
                        if (FcmId != "")
                        {
                            var result = fcmService.SendFcmNotificationAsync(FcmId, "Fee Collection", MESSAGE).Result;
                        }
                    }
                }
                //FCM Notificatio Sent
                if (ds.Tables[0].Rows[0]["FeeReceiptSMS"].ToString() == "Yes")
                {
                    // GetAPI fills the ViewState keys that are read a few lines below; without a
                    // settings row those reads throw.
                    GetAPI();
                    string APIUrl = ds.Tables[0].Rows[0]["URL"].ToString();
                    MESSAGEWA = ds.Tables[0].Rows[0]["MessageMatter"].ToString();
                    string recno = lblReceiptNumber.Text;
                    string csec = lblFillClass.Text;
                    string tfee = txtToatalPaid.Text;
                    string fmonth = FeeMonthNames;
                    string mode = ddlMode.SelectedValue;
                    string admno = txtAdmnNo.Text;
                    string date = txtDate.Text;
                    var chequeNo = ds.Tables[1].Rows[0]["ChequeNo"].ToString();
                    var branch = ds.Tables[1].Rows[0]["ShortName"].ToString();
                    string API = ViewState["WhatsappAPI"].ToString();
                    string schcode = "FRCQSMS";
                    string TokenID = ds.Tables[0].Rows[0]["TokenID"].ToString();
                    string CountryCode = ds.Tables[0].Rows[0]["CountryCode"].ToString();
                    string WhatsappType = ds.Tables[0].Rows[0]["WhatsappType"].ToString();
                    // The branch setting in ViewState picks the channel: anything other than "T"
                    // takes the WhatsApp route, and "T" takes the template SMS route. Within the
                    // WhatsApp route, the template row's own WhatsappType picks the URL source
                    // ("N") and the sending method ("O").
                    if (ViewState["WhatsappType"].ToString() != "T")
                    {
                        if (WhatsappType == "N")
                        {
                            // For type "N", the URL template comes from the branch's BalanceURL
                            // instead of the template row's URL.
                            APIUrl = API;
                        }
                        // Cheque number and bank short name are filled only for non-cash modes.
                        // For cash, those placeholders stay in the text, and the bracket stripping
                        // below leaves them as bare words in the URL.
                        if (ddlMode.SelectedItem.Text != "Cash")
                        {
                            chequeNo = ds.Tables[1].Rows[0]["ChequeNo"].ToString();
                            branch = ds.Tables[1].Rows[0]["ShortName"].ToString();
                            MESSAGEWA = MESSAGEWA.Replace("[CHEQUE]", chequeNo);
                            MESSAGEWA = MESSAGEWA.Replace("[BRANCH]", branch);
                        }
                        MESSAGEWA = MESSAGEWA.Replace("[CSEC]", csec);
                        MESSAGEWA = MESSAGEWA.Replace("[SNAME]", StuName);
                        MESSAGEWA = MESSAGEWA.Replace("[TFEE]", tfee);
                        MESSAGEWA = MESSAGEWA.Replace("[FMONTH]", fmonth);
                        MESSAGEWA = MESSAGEWA.Replace("[MODE]", mode);
                        MESSAGEWA = MESSAGEWA.Replace("[DATE]", date);//receipy date
                        MESSAGEWA = MESSAGEWA.Replace("[ADMNO]", admno);
                        MESSAGEWA = MESSAGEWA.Replace("[RPTNO]", ds.Tables[1].Rows[0]["ReceiptNo"].ToString());
                        // Replace the placeholders in the URL template with actual values
                        APIUrl = APIUrl.Replace("[mob]", CountryCode + Convert.ToInt64(MobileNo));
                        APIUrl = APIUrl.Replace("[msg]", MESSAGEWA);
                        APIUrl = APIUrl.Replace("[pdf]", "");
                        APIUrl = APIUrl.Replace("[img]", "");
                        // Once the known placeholders are filled, every remaining square bracket
                        // in the URL is removed, including brackets inside the message text.
                        APIUrl = APIUrl.Replace("[", "");
                        APIUrl = APIUrl.Replace("]", "");
                        // Records the message as an SMS entry against the admission. A positive
                        // result shows a saved notice in lblMessage, which TakeFee replaces with
                        // its own success text once this method returns control.
                        WebService.SmsServicesClient gsSch = new WebService.SmsServicesClient();
                        Hashtable htPeldeRix = new Hashtable();
                        htPeldeRix.Add("Identity", "Insert");
                        htPeldeRix.Add("AdmissionID", lblAdmissionID.Text);
                        htPeldeRix.Add("UserID", Session["UserID"]);
                        htPeldeRix.Add("Date", txtDate.Text);
                        htPeldeRix.Add("MobileNo", lblFillMobile.Text);
                        htPeldeRix.Add("Description", MESSAGEWA);
                        htPeldeRix.Add("PersonName", lblName.Text);
                        htPeldeRix.Add("Subject", "Fee Receipt SMS");
                        htPeldeRix.Add("GPRCANType", "SMS");
                        htPeldeRix.Add("FY", Session["FY"]);
                        int Result = gsSch.GetExecuteQuery("USP_tblStudentGatePass", htPeldeRix);
                        if (Result > 0)
                        {
                            lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                        }
                        // Also logs the message with the user and MAC address through SaveAllSMS,
                        // before the actual send is attempted.
                        SaveAllSMS(admno, MESSAGEWA, lblFillMobile.Text);
                        if (WhatsappType == "O")
                        {
                            // Extract the data
                            List<string> extractedData = ExtractData(MESSAGEWA);
                            string degits = string.Empty;
                            foreach (string formatetext in extractedData)
                            {
                                degits = formatetext;
                            }
                            string[] MediUrls = { degits };
                            // The template name passed is the lower-cased fixed code, whatever the
                            // payment mode. The number here is the original text with the country
                            // code in front, unlike the Int64 form used in the URL.
                            lblSms.Text = "Message Response " + await wt.SendMessageAsync(APIUrl, TokenID, schcode.ToLower(), CountryCode + MobileNo, MediUrls);
                        }
                        else
                        {
                            // Every other type sends a plain GET to the filled URL, with braces
                            // removed first. The response body itself is not read.
                            StringBuilder myLink = new StringBuilder();
                            APIUrl = APIUrl.Replace("{", "");
                            APIUrl = APIUrl.Replace("}", "");
                            myLink.AppendFormat(APIUrl);
                            ServicePointManager.Expect100Continue = true;
                            ServicePointManager.SecurityProtocol = SecurityProtocolType.SystemDefault;
                            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(APIUrl);
                            // GetResponse throws a WebException on an error HTTP status, and the
                            // outer catch reports it. Setting status to 1 marks success for the
                            // response label.
                            res = (HttpWebResponse)req.GetResponse();
                            status = 1;
                            if (status == 1)
                            {
                                string ContentLength = res.GetResponseHeader("Content-Length");
                                StreamReader sr = new StreamReader(res.GetResponseStream());
                                lblSms.Text = "Message Response Sucess ";
                                res.Close();
                            }
                            res.Close();
                        }
                    }
                    else
                    {
                        if (ds.Tables[0].Rows[0]["peid"].ToString() != null || ds.Tables[0].Rows[0]["peid"].ToString() != "")
                        {
                            if (ds.Tables[0].Rows[0]["templateid"].ToString() != null || ds.Tables[0].Rows[0]["templateid"].ToString() != "")
                            {
                                // This route reads the URL from the template row and, besides the
                                // common placeholders, fills [peid] and [templateid] from the same
                                // row.
                                APIUrl = ds.Tables[0].Rows[0]["URL"].ToString();
                                string peid = ds.Tables[0].Rows[0]["peid"].ToString();
                                string templateid = ds.Tables[0].Rows[0]["templateid"].ToString();
                                MESSAGE = ds.Tables[0].Rows[0]["MessageMatter"].ToString();
                                recno = lblReceiptNumber.Text;
                                csec = lblFillClass.Text;
                                tfee = txtToatalPaid.Text;
                                fmonth = FeeMonthNames;
                                mode = ddlMode.SelectedValue;
                                admno = txtAdmnNo.Text;
                                date = txtDate.Text;
                                if (ddlMode.SelectedItem.Text != "Cash")
                                {
                                    chequeNo = ds.Tables[1].Rows[0]["ChequeNo"].ToString();
                                    branch = ds.Tables[1].Rows[0]["ShortName"].ToString();
                                    MESSAGE = MESSAGE.Replace("[CHEQUE]", chequeNo);
                                    MESSAGE = MESSAGE.Replace("[BRANCH]", branch);
                                }
                                MESSAGE = MESSAGE.Replace("[CSEC]", csec);
                                MESSAGE = MESSAGE.Replace("[SNAME]", StuName);
                                MESSAGE = MESSAGE.Replace("[TFEE]", tfee);
                                MESSAGE = MESSAGE.Replace("[FMONTH]", fmonth);
                                MESSAGE = MESSAGE.Replace("[MODE]", mode);
                                MESSAGE = MESSAGE.Replace("[DATE]", date);//receipy date
                                MESSAGE = MESSAGE.Replace("[ADMNO]", admno);
                                MESSAGE = MESSAGE.Replace("[RPTNO]", ds.Tables[1].Rows[0]["ReceiptNo"].ToString());
                                // Replace the placeholders in the URL template with actual values
                                APIUrl = APIUrl.Replace("[mob]", CountryCode + Convert.ToInt64(MobileNo));
                                APIUrl = APIUrl.Replace("[msg]", MESSAGE);
                                APIUrl = APIUrl.Replace("[peid]", peid);
                                APIUrl = APIUrl.Replace("[templateid]", templateid);
                                APIUrl = APIUrl.Replace("[pdf]", "");
                                APIUrl = APIUrl.Replace("[img]", "");
                                APIUrl = APIUrl.Replace("{", "");
                                APIUrl = APIUrl.Replace("}", "");

                                WebService.SmsServicesClient gsSch = new WebService.SmsServicesClient();
                                Hashtable htPeldeRix = new Hashtable();
                                htPeldeRix.Add("Identity", "Insert");
                                htPeldeRix.Add("AdmissionID", lblAdmissionID.Text);
                                htPeldeRix.Add("UserID", Session["UserID"]);
                                htPeldeRix.Add("Date", txtDate.Text);
                                htPeldeRix.Add("MobileNo", lblFillMobile.Text);
                                htPeldeRix.Add("Description", MESSAGE);
                                htPeldeRix.Add("PersonName", lblName.Text);
                                htPeldeRix.Add("Subject", "Fee Receipt SMS");
                                htPeldeRix.Add("GPRCANType", "SMS");
                                htPeldeRix.Add("FY", Session["FY"]);
                                int Result = gsSch.GetExecuteQuery("USP_tblStudentGatePass", htPeldeRix);
                                if (Result > 0)
                                {
                                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Fee Refunde Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                                }
                                SaveAllSMS(admno, MESSAGE, lblFillMobile.Text);
                                StringBuilder myLink = new StringBuilder();
                                APIUrl = APIUrl.Replace("{", "");
                                APIUrl = APIUrl.Replace("}", "");
                                myLink.AppendFormat(APIUrl);
                                ServicePointManager.Expect100Continue = true;
                                ServicePointManager.SecurityProtocol = SecurityProtocolType.SystemDefault;
                                // The SMS gateway is called with a plain GET; a non-success status
                                // throws into the outer catch.
                                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(APIUrl);
                                res = (HttpWebResponse)req.GetResponse();
                                if (status == 1)
                                {
                                    string ContentLength = res.GetResponseHeader("Content-Length");
                                    StreamReader sr = new StreamReader(res.GetResponseStream());
                                    lblSms.Text = "Message Response Sucess ";
                                    res.Close();
                                }
                                res.Close();
                            }
                        }
                    }
                    if (status == 1)
                    {
                        string ContentLength = res.GetResponseHeader("Content-Length");
                        StreamReader sr = new StreamReader(res.GetResponseStream());
                        lblSms.Text = "Message Response Sucess ";
                        res.Close();
                    }
                    status = 0;
                }
            }
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
        finally
        {
            _con.Close();
        }
    }
    /// <summary>
    /// Emails the refund receipt when the template row has EFeeReceiptSMS set to "Yes". It
    /// downloads the receipt file through GetimageUrl and fills the same placeholders as SendSMS,
    /// then strips all brackets and braces. It sends through Gmail's SMTP server on port 587 with
    /// SSL using the stored account, attaches the file, and calls StopFileUse to release and delete
    /// the local copy. Errors are written to the console and otherwise ignored.
    /// </summary>
    public void SentEmail(int FeeID, string AdmnID, string StuName)
    {
        try
        {
            GetAPIEmail();
            var gsSch = new WebService.SmsServicesClient();
            WebService.SmsServicesClient wt = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataSet ds = new DataSet();
            ht.Add("Identity", "GetDataForMessageSendingOnFeeEmail");
            if (ddlMode.SelectedItem.Text == "Cash")
            {
                ht.Add("ShortCode", "FRCSMS");
            }
            else
            {
                ht.Add("ShortCode", "FRCQSMS");
            }
            ht.Add("FY", Session["FY"]);
            ht.Add("FeeID", FeeID);
            // lblAdmissionID must be numeric here; an empty label throws, and no email is sent.
            ht.Add("AdmissionID", Convert.ToInt32(lblAdmissionID.Text));
            ds = gsSch.GetDataset("USP_mstMessageTemplate", ht);
            if (ds.Tables[0].Rows.Count > 0)
            {
                if (ds.Tables[0].Rows[0]["EFeeReceiptSMS"].ToString() == "Yes")
                {
                    // The receipt is fetched before the message is built. GetimageUrl reads
                    // ViewState FeesID, which TakeFee sets just before calling this method.
                    string pdfFilePath = GetimageUrl();
                    // Email addresses and authentication credentials
                    string fromAddress = ds.Tables[0].Rows[0]["Emailid"].ToString();
                    string password = ds.Tables[0].Rows[0]["Emailpassword"].ToString();
                    String toAddress = ds.Tables[0].Rows[0]["SEmailAddress"].ToString(); // Recipient's email address
                    var peid = ds.Tables[0].Rows[0]["peid"].ToString();
                    var templateid = ds.Tables[0].Rows[0]["templateid"].ToString();
                    var URL = ds.Tables[0].Rows[0]["URL"].ToString();
                    string MESSAGE = ds.Tables[0].Rows[0]["MessageMatter"].ToString();
                    string recno = lblReceiptNumber.Text;
                    string csec = lblFillClass.Text;
                    string tfee = txtToatalPaid.Text;
                    string fmonth = FeeMonthNames;
                    string mode = ddlMode.SelectedValue;
                    string admno = txtAdmnNo.Text;
                    string date = txtDate.Text;
                    // Table 1 must have a row even for cash receipts, because the cheque number
                    // and branch are read before the mode check.
                    var chequeNo = ds.Tables[1].Rows[0]["ChequeNo"].ToString();
                    var branch = ds.Tables[1].Rows[0]["ShortName"].ToString();
                    if (ddlMode.SelectedItem.Text != "Cash")
                    {
                        chequeNo = ds.Tables[1].Rows[0]["ChequeNo"].ToString();
                        branch = ds.Tables[1].Rows[0]["ShortName"].ToString();
                        MESSAGE = MESSAGE.Replace("[CHEQUE]", chequeNo);
                        MESSAGE = MESSAGE.Replace("[BRANCH]", branch);
                    }
                    MESSAGE = MESSAGE.Replace("[CSEC]", csec);
                    MESSAGE = MESSAGE.Replace("[SNAME]", StuName);
                    MESSAGE = MESSAGE.Replace("[TFEE]", tfee);
                    MESSAGE = MESSAGE.Replace("[FMONTH]", fmonth);
                    MESSAGE = MESSAGE.Replace("[MODE]", mode);
                    MESSAGE = MESSAGE.Replace("[DATE]", date);//receipy date
                    MESSAGE = MESSAGE.Replace("[ADMNO]", admno);
                    MESSAGE = MESSAGE.Replace("[RPTNO]", ds.Tables[1].Rows[0]["ReceiptNo"].ToString());
                    // Unlike the URL-based sends, leftover brackets and braces are removed from
                    // the whole body, so unfilled placeholders remain as bare words.
                    MESSAGE = MESSAGE.Replace("[", "");
                    MESSAGE = MESSAGE.Replace("]", "");
                    MESSAGE = MESSAGE.Replace("{", "");
                    MESSAGE = MESSAGE.Replace("}", "");

                    // Configure the SMTP client
                    SmtpClient smtpClient = new SmtpClient("smtp.gmail.com")
                    {
                        Port = 587,
                        Credentials = new NetworkCredential(fromAddress, password),
                        EnableSsl = true
                    };

                    // Create the email message
                    MailMessage mailMessage = new MailMessage
                    {
                        From = new MailAddress(fromAddress),
                        Subject = "FEE RECEIPT -" + admno,
                        Body = MESSAGE,
                        IsBodyHtml = false
                    };
                    // Attachment opens the downloaded file. StopFileUse runs after Send and looks
                    // for processes still holding the file before deleting it.
                    Attachment attachment = new Attachment(pdfFilePath);
                    mailMessage.Attachments.Add(attachment);
                    mailMessage.To.Add(toAddress);
                    smtpClient.Send(mailMessage);
                    StopFileUse(pdfFilePath);
                }
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine("An error occurred: {ex.Message}");
        }
    }

    /// <summary>
    /// Performs the same settings load as GetAPI, plus SendEmail, which stays "NO" when no row
    /// comes back. Errors appear as a browser alert.
    /// </summary>
    private void GetAPIEmail()
    {
        try
        {
            this.ViewState["SendEmail"] = "NO";
            var gsSch = new WebService.SmsServicesClient();
            var ht = new Hashtable();
            var ds = new System.Data.DataTable();
            ht.Add("Identity", "GetAPIEmail");
            ds = gsSch.GetTable("USP_mstMessageTemplate", ht);
            if (ds.Rows.Count > 0)
            {

                this.ViewState["API"] = ds.Rows[0]["URL"].ToString();
                this.ViewState["WhatsappAPI"] = ds.Rows[0]["BalanceURL"].ToString();
                this.ViewState["MobCount"] = ds.Rows[0]["MobCount"].ToString();
                this.ViewState["Active"] = ds.Rows[0]["Active"].ToString();
                this.ViewState["SendEmail"] = ds.Rows[0]["SendEmail"].ToString();
                this.ViewState["CountryCode"] = ds.Rows[0]["CountryCode"].ToString();
                this.ViewState["TokenID"] = ds.Rows[0]["SENDERID"].ToString();
                this.ViewState["WhatsappType"] = ds.Rows[0]["WhatsappType"].ToString();
                CountryCode = ds.Rows[0]["CountryCode"].ToString();
            }
            gsSch = null;
            ht = null;
            ds = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Hides the student edit panel without saving.
    /// </summary>
    protected void ImgStudEditClose_Click(object sender, ImageClickEventArgs e)
    {
        StudentEdit.Style.Add("display", "none");
    }

    /// <summary>
    /// Switches the transport controls to match the chosen mode on the edit panel, then hides both
    /// message labels.
    /// </summary>
    protected void DdlTransportMode_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblSearchMeassage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        // "Own" unticks every month, clears the header tick, and disables and resets all route,
        // stand, area and driver lists. UpdateStudent reads these lists only for "School" or
        // "Private", so nothing transport-related is sent for "Own".
        if (ddlTransportMode.SelectedItem.Text == "Own")
        {
            foreach (GridViewRow gvrow in grdMonthName.Rows)
            {
                CheckBox chk = (CheckBox)gvrow.FindControl("chkMonthChild");
                if (chk != null)
                { chk.Checked = false; }
            }
            var headerGrid = (CheckBox)grdMonthName.HeaderRow.FindControl("chkMonthParent");
            if (headerGrid.Checked)
            {
                headerGrid.Checked = false;
            }
            ddlPickRoute.Enabled = false;
            ddlPickStand.Enabled = false;
            ddlDropRoute.Enabled = false;
            ddlDropStand.Enabled = false;
            ddlPickDrop.Enabled = false;
            ddlDropArea.Enabled = false;
            ddlPvtdriver.Enabled = false;
            ddlPresentarea.Enabled = false;
            grdMonthName.Enabled = false;
            lblPickTime.Visible = false;
            txtPickTime.Visible = false;
            lblDropTime.Visible = false;
            txtDropTime.Visible = false;
            ddlPickRoute.SelectedIndex = -1;
            ddlPickStand.SelectedIndex = -1;
            ddlDropRoute.SelectedIndex = -1;
            ddlDropStand.SelectedIndex = -1;
            ddlPresentarea.SelectedIndex = -1;
            ddlPvtdriver.SelectedIndex = -1;
            ddlDropArea.SelectedIndex = -1;
        }
        else if (ddlTransportMode.SelectedItem.Text == "School")
        {
            // "School" and every other mode enable the same controls; only "Own" disables them.
            ddlPresentarea.Enabled = true;
            ddlPickRoute.Enabled = true;
            ddlPickStand.Enabled = true;
            ddlDropArea.Enabled = true;
            ddlPvtdriver.Enabled = true;
            ddlDropRoute.Enabled = true;
            ddlDropStand.Enabled = true;
            ddlPickDrop.Enabled = true;
            grdMonthName.Enabled = true;
        }
        else
        {
            ddlPresentarea.Enabled = true;
            ddlPickRoute.Enabled = true;
            ddlPickStand.Enabled = true;
            ddlDropArea.Enabled = true;
            ddlPvtdriver.Enabled = true;
            ddlDropRoute.Enabled = true;
            ddlDropStand.Enabled = true;
            ddlPickDrop.Enabled = true;
            grdMonthName.Enabled = true;
        }

        // Calls the client function OnClickLbrad with the stored tab value once the postback
        // response loads.
        ScriptManager.RegisterStartupScript(this, this.GetType(), "function", "OnClickLbrad('" + txtTabHidden.Text + "');", true);
    }
    /// <summary>
    /// Changing the filter restarts at page 1 and clears any typed page, so BindMainGrid uses the
    /// ViewState page.
    /// </summary>
    protected void DdlPaymentType_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindMainGrid();
        lblSearchMeassage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
    }
    /// <summary>
    /// Closes the cancel popup and its overlay and hides both message labels.
    /// </summary>
    protected void ImgClosePortlet1_Click(object sender, ImageClickEventArgs e)
    {
        POPCancelForm.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblSearchMeassage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
    }

    /// <summary>
    /// Cancels the refund whose ID the Deletes grid command stored in lbladmissioniid, using the
    /// reason typed in the popup. Convert.ToInt32 throws on an empty label.
    /// </summary>
    protected void BtnCancelAdmission_Click(object sender, EventArgs e)
    {
        lblSearchMeassage.Style.Add("display", "block");
        lblMessage.Style.Add("display", "block");
        Delete(Convert.ToInt32(lbladmissioniid.Text));
        POPCancelForm.Style.Add("display", "none");
        fade.Style.Add("display", "none");
    }
    /// <summary>
    /// Takes the physical address of the first network interface that is up on the server running
    /// this page, not the browser's machine. The address is written as uppercase hex with no
    /// separators and stored in ViewState for SaveAllSMS. With no interface up, an empty string is
    /// stored.
    /// </summary>
    private string GetMacAddress()
    {
        string MAC = string.Empty;
        foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
        {
            if (nic.OperationalStatus == OperationalStatus.Up)
            {
                MAC += nic.GetPhysicalAddress().ToString();
                break;
            }
        }
        this.ViewState["MacAddress"] = MAC;
        return MAC;
    }
    /// <summary>
    /// Searching restarts at page 1 and discards any typed page number before rebinding.
    /// </summary>
    protected void ImgSearch_Click(object sender, ImageClickEventArgs e)
    {
        this.ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindMainGrid();
        lblMessage.Style.Add("display", "none");
    }
    protected void CrystalReportViewer1_Unload(object sender, EventArgs e)
    {
    }
    /// <summary>
    /// Recomputes one row after its fee box changes: the amount to pay is the fee adjusted by the
    /// prior due or advance, minus the concession. The result goes into the row's paid box and
    /// to-pay label, and the page totals are then rebuilt. Any parse error is ignored, leaving the
    /// row as it was.
    /// </summary>
    protected void LblGFeeAmount_TextChanged(object sender, EventArgs e)
    {
        try
        {
            int NewFees = 0;
            TextBox currentText = (TextBox)sender;
            // The text box sits two levels below its GridViewRow (cell, then row), so
            // Parent.Parent reaches the row.
            GridViewRow gvr = (GridViewRow)currentText.Parent.Parent;
            Label lblPDue = (Label)gvr.Cells[0].FindControl("lblGPDue");
            Label lblToPayAmount = (Label)gvr.Cells[0].FindControl("lblGToPayAmount");
            Label lblPAdv = (Label)gvr.Cells[0].FindControl("lblGPAdv");
            TextBox lblFeeAmt = (TextBox)gvr.Cells[0].FindControl("lblGFeeAmount");
            TextBox txtPaidAmount = (TextBox)gvr.Cells[0].FindControl("txtPaidAmount");
            TextBox txtConcession = (TextBox)gvr.Cells[0].FindControl("txtConcession");
            // A cleared fee box is written back as "0", so the sum below stays numeric.
            if (lblFeeAmt.Text == "")
            {
                lblFeeAmt.Text = "0";
            }
            NewFees = Convert.ToInt32(lblFeeAmt.Text);
            // A prior due adds to the fee: fee 1000 with due 200 and concession 100 gives 1000 +
            // 200 - 100 = 1100.
            if (Convert.ToInt32(lblPDue.Text) > 0)
            {
                NewFees = Convert.ToInt32(lblFeeAmt.Text) + Convert.ToInt32(lblPDue.Text);
            }
            // A prior advance recomputes from the fee alone: fee 1000 with advance 300 gives 700,
            // and any due added above is replaced.
            if (Convert.ToInt32(lblPAdv.Text) > 0)
            {
                NewFees = Convert.ToInt32(lblFeeAmt.Text) - Convert.ToInt32(lblPAdv.Text);
            }
            if (Convert.ToInt32(txtConcession.Text) > 0)
            {
                NewFees = NewFees - Convert.ToInt32(txtConcession.Text);
            }
            txtPaidAmount.Text = NewFees.ToString();
            lblToPayAmount.Text = NewFees.ToString();
            FeesRebind();
        }
        catch (Exception)
        {
            // ignored
        }
    }
    /// <summary>
    /// Saves the student edit panel through UpdateStudent, then reloads the student's header, last
    /// receipt and fee grid by admission number.
    /// </summary>
    protected void BtnEditUpdate_Click(object sender, EventArgs e)
    {
        try
        {
            UpdateStudent();
            ddlBranchIDs.Enabled = false;
            if (txtAdmnNo.Text != null && txtAdmnNo.Text != String.Empty && txtAdmnNo.Text != "")
            {
                BindStudentLastfee(txtAdmnNo.Text);
                BindStudentInfo(txtAdmnNo.Text);
                BindLastFeeReceiptDetail();
                btnReceive.Visible = true;
            }
            // BindStudentInfo has just filled the fee grid through CalculateClick; it is emptied
            // here and the totals are zeroed, so the fees must be loaded again before a refund is
            // saved.
            grdShowFee.DataSource = string.Empty;
            grdShowFee.DataBind();
            lblTotalFees.Text = "0";
            txtToatalPaid.Text = "0";
        }
        catch (Exception)
        {
            // ignored
        }
    }
    /// <summary>
    /// Hides the messages, shows the refund button and reloads the paid-fee grid through
    /// BindgrdMonthFee, then clears lblShowFeeGroupID.
    /// </summary>
    protected void CalculateClick()
    {
        lblContentMessage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        lblSearchMeassage.Style.Add("display", "none");
        btnReceive.Visible = true;
        lblSms.Text = string.Empty;
        if (lblShowFeeGroupID.Text != null || lblShowFeeGroupID.Text != "" || lblShowFeeGroupID.Text != string.Empty)
        {
            BindgrdMonthFee();
            lblShowFeeGroupID.Text = String.Empty;
        }
        else
        {
            lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>First You Create Fee Structure</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    /// <summary>
    /// Hides the student search popup and shows the refund form again over the overlay.
    /// </summary>
    protected void ImgCloseDiv_Click(object sender, ImageClickEventArgs e)
    {
        fade.Style.Add("display", "block");
        Div1.Style.Add("display", "none");
        light.Style.Add("display", "block");
    }
    /// <summary>
    /// Runs the popup student search with the current search boxes.
    /// </summary>
    protected void ImgbtnSearchAdmnoNo_Click(object sender, ImageClickEventArgs e)
    {
        BindgrdShowAllStudent();
    }

    /// <summary>
    /// Changing the month selection empties the fee grid, so the fees must be loaded again.
    /// </summary>
    protected void ChkMonthList_SelectedIndexChanged(object sender, EventArgs e)
    {
        grdShowFee.DataSource = string.Empty;
        lblSms.Text = string.Empty;
        lblSearchMeassage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        grdShowFee.DataBind();
    }
    /// <summary>
    /// Loads a student typed into the admission box. Empty text does nothing apart from clearing
    /// the SMS label. Errors are ignored.
    /// </summary>
    protected void ImgbtnSearchOneAdmission_Click(object sender, ImageClickEventArgs e)
    {
        try
        {
            if (txtAdmnNo.Text != null && txtAdmnNo.Text != String.Empty && txtAdmnNo.Text != "")
            {
                // Redirect with false does not stop this handler, and the else branch keeps the
                // lookups from running without a session.
                if (Session["Fy"] == null || Session["UserID"] == null)
                {
                    Response.Redirect("~/Login.aspx", false);
                }
                else
                {
                    // ChkAdmNoExists loads the student only when the number exists. CalculateClick
                    // runs here as well, so the grid is reloaded even after a failed lookup.
                    ChkAdmNoExists(txtAdmnNo.Text.Trim(), Session["Fy"].ToString());
                    BindStudentLastfee(txtAdmnNo.Text);
                    CalculateClick();
                    btnReceive.Visible = true;
                    lblSms.Text = string.Empty;
                }
            }
            lblSms.Text = string.Empty;
        }
        catch (Exception)
        {
            // ignored
        }
    }
    /// <summary>
    /// Enables or disables the cheque fields to match the payment mode.
    /// </summary>
    protected void DdlMode_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblSearchMeassage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        lblSms.Text = string.Empty;
        // Any mode other than "Cash" enables the cheque fields. Switching to Cash also empties
        // them and resets the bank list.
        if (ddlMode.SelectedItem.Text != "Cash")
        {
            txtBranch.Enabled = true;
            txtCheque.Enabled = true;
            ddlBank.Enabled = true;
            txtChqDDDate.Enabled = true;
            lblSms.Text = string.Empty;
        }
        else
        {
            txtBranch.Enabled = false;
            txtCheque.Enabled = false;
            ddlBank.Enabled = false;
            txtChqDDDate.Enabled = false;
            txtBranch.Text = string.Empty;
            txtCheque.Text = string.Empty;
            ddlBank.SelectedIndex = -1;
            txtChqDDDate.Text = string.Empty;
        }
    }

    /// <summary>
    /// Rebinds the refund list when the cancelled-records checkbox changes; the call itself always
    /// sends Cancel as 0.
    /// </summary>
    protected void ChkShowCancleRecord_CheckedChanged(object sender, EventArgs e)
    {
        lblSearchMeassage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        BindMainGrid();
        lblSearchMeassage.Text = string.Empty;
    }
    /// <summary>
    /// Reloads the paid-fee grid when manual edit is toggled.
    /// </summary>
    protected void ChkManuelEdit_CheckedChanged(object sender, EventArgs e)
    {
        BindgrdMonthFee();
        lblSearchMeassage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");

    }
    /// <summary>
    /// Finds the row's labels but only recalculates the page totals through FeesRebind.
    /// </summary>
    protected void TxtPaidAmount_TextChanged(object sender, EventArgs e)
    {
        try
        {
            lblSearchMeassage.Style.Add("display", "none");
            lblMessage.Style.Add("display", "none");
            TextBox currentText = (TextBox)sender;
            GridViewRow gvr = (GridViewRow)currentText.Parent.Parent;
            Label lblPDue = (Label)gvr.Cells[0].FindControl("lblGDue");
            Label lblToPayAmount = (Label)gvr.Cells[0].FindControl("lblGToPayAmount");
            Label lblPAdv = (Label)gvr.Cells[0].FindControl("lblGAdv");
            TextBox lblFeeAmt = (TextBox)gvr.Cells[0].FindControl("lblGFeeAmount");
            FeesRebind();
        }
        catch (Exception)
        {
            // ignored
        }
    }
    /// <summary>
    /// Moves back one page unless the list is already on page 1, clearing any typed page first.
    /// </summary>
    protected void ImgPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblSearchMeassage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(this.ViewState["PageNumber"]) > 1)
            {
                this.ViewState["PageNumber"] = Convert.ToInt32(this.ViewState["PageNumber"]) - 1;
                BindMainGrid();

            }
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Moves forward only while the record count divided by the current page number, rounded up,
    /// exceeds 10. With 45 records on page 1 the ratio is 45, so page 2 is bound.
    /// </summary>
    protected void ImgNext_Click(object sender, ImageClickEventArgs e)
    {
        lblSearchMeassage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            double d = Convert.ToDouble(this.ViewState["CountRecord"]) / Convert.ToDouble(this.ViewState["PageNumber"]);
            double dR = Math.Ceiling(d);
            if (dR > 10)
            {
                this.ViewState["PageNumber"] = (Convert.ToInt32(this.ViewState["PageNumber"]) + 1);
                BindMainGrid();
            }
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Jumps to a typed page, assuming 10 rows per page. For example, 25 records give ceil(2.5) = 3
    /// pages, so 3 is accepted and 4 is ignored without a message. Non-numeric text throws, and the
    /// error text is shown.
    /// </summary>
    protected void BtnGo_Click(object sender, EventArgs e)
    {
        lblSearchMeassage.Style.Add("display", "block");
        try
        {
            if ((txtPageNo.Text != null) && (txtPageNo.Text != String.Empty) && (txtPageNo.Text != "") && (txtPageNo.Text != "0"))
            {
                double d = Convert.ToDouble(this.ViewState["CountRecord"]) / 10;
                double dR = Math.Ceiling(d);
                if (dR >= Convert.ToInt32(txtPageNo.Text))
                {
                    lblSearchMeassage.Text = string.Empty;
                    lblSearchMeassage.Style.Add("display", "none");
                    this.ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    BindMainGrid();
                }
            }
            else
            {
                lblSearchMeassage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Resets the form through Clear, then sets the header captions again and hides the messages.
    /// </summary>
    protected void BtnReset_Click(object sender, EventArgs e)
    {
        Clear();
        lblMessage.Style.Add("display", "none");
        lblSearchMeassage.Style.Add("display", "none");
        lblAdmissionID.Text = string.Empty;
        lblFillName.Text = "Name";
        lblFillFather.Text = "Father";
        lblFillMother.Text = "Mother";
        lblFillClass.Text = "Class";
        lblFillStream.Text = "Stream";
        lblFillFeeGroup.Text = "Fee Group";
        lblFillAdmCatg.Text = "Admn Catg";
        lblFillConcession.Text = "Conc Catg";
        lblFillSTDType.Text = "STD Type";
        lblFillTransport.Text = "Transport";
        lblFillArea.Text = "Area";
        lblFillMobile.Text = "Mobile";
        lblProc.Text = string.Empty;
    }
    /// <summary>
    /// Resets the refund form. Every posted TextBox and DropDownList is found by its form key
    /// through Page.FindControl and emptied or deselected. Then the header labels, totals, receipt
    /// number and cheque fields are restored, the button text is set back to "Refund", and today's
    /// date is filled in. Errors stop the reset part-way and are ignored.
    /// </summary>
    private void Clear()
    {
        try
        {
            foreach (string item in Request.Form.AllKeys)
            {
                Control control = Page.FindControl(item);
                if (control is TextBox)
                {
                    TextBox txt = (TextBox)control;
                    txt.Text = string.Empty;
                }
                else if (control is DropDownList)
                {
                    DropDownList ddl = (DropDownList)control;
                    ddl.SelectedIndex = -1;
                }
            }
            btnReceive.Visible = true;
            grdShowLastFeeDetail.DataSource = null;
            grdShowLastFeeDetail.DataBind();
            chkManuelEdit.Enabled = true;
            lblAdmissionID.Text = string.Empty;
            lblFillName.Text = "Name";
            lblFillFather.Text = "Father";
            lblFillMother.Text = "Mother";
            lblFillClass.Text = "Class";
            lblFillStream.Text = "Stream";
            lblFillFeeGroup.Text = "Fee Group";
            lblFillAdmCatg.Text = "Admn Catg";
            lblFillConcession.Text = "Conc Catg";
            lblFillSTDType.Text = "STD Type";
            lblFillTransport.Text = "Transport";
            lblFillArea.Text = "Area";
            Siblingvalue.Text = "-";
            lblFillMobile.Text = "Mobile";
            lblStudentStatus.Text = "||||||||||||||";
            lblTotalFees.Text = "0";
            txtToatalPaid.Text = "0";
            lblProc.Text = String.Empty;
            lblMessage.Style.Add("display", "none");
            lblAdmnNo.Style.Add("display", "none");
            lblProc.Text = "";
            lblReceiptNumber.Text = "Rpt No.";
            // TakeFee saves only when the button reads "Refund"; GetData sets "Update" when a
            // saved refund is being viewed.
            btnReceive.Text = "Refund";
            txtBranch.Enabled = false;
            txtCheque.Enabled = false;
            ddlBank.Enabled = false;
            txtChqDDDate.Enabled = false;
            txtToatalPaid.Enabled = true;
            lblSms.Text = string.Empty;
            grdShowFee.DataSource = string.Empty;
            grdShowFee.DataBind();
            grdShowLastFeeDetail.DataSource = string.Empty;
            grdShowLastFeeDetail.DataBind();
            txtAdmnNo.Enabled = true;
            txtDate.Text = System.DateTime.Now.ToString("dd/MM/yyyy");
        }
        catch (Exception)
        {
            // ignored
        }
    }
    /// <summary>
    /// Shows msg as a browser alert. JavaScriptStringEncode escapes quotes and line breaks, so the
    /// text cannot end the script string early. The fixed key means only one such alert is
    /// registered per response.
    /// </summary>
    private void ShowMessage(string msg)
    {
        string MessageFormat = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", MessageFormat, true);
    }
    /// <summary>
    /// Opens the report viewer with RefundReceiptPrint for the current FeesID, admission, branch
    /// and report labels. It requires print rights; otherwise the permission message is shown.
    /// </summary>
    protected void BtnPrint_Click(object sender, EventArgs e)
    {
        try
        {
            if (this.ViewState["UPRINT"].ToString() == "True")
            {
                if (Session["FY"] != null || this.ViewState["FeesID"] != null)
                {
                    string CurrentHTTP = HttpContext.Current.Request.Url.Authority;
                    // Redirect with false lets the handler finish. The query string carries the
                    // fee ID, admission ID, report code, branch and report file name.
                    Response.Redirect("~/elsaTec/ReportViewer.aspx" + "?value=RefundReceiptPrint" + "&FeesID=" + this.ViewState["FeesID"].ToString() + "&AdmissionID=" + lblAdmissionID.Text + "&RptCode=" + lblRptCode.Text + "&BranchID=" + lblBranchID.Text + "&CRPName=" + lblRptName.Text, false);
                }
                else
                {
                    Response.Redirect("~/Login.aspx", false);
                }
            }
            else
            {
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception)
        {
            // ignored
        }
    }

    /// <summary>
    /// Changing the branch restarts the list at page 1.
    /// </summary>
    protected void DdlSerachBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindMainGrid();
    }

    /// <summary>
    /// Runs USP_tblFee with the LastFyDue identity for the admission number and session year;
    /// errors go to lblMessage.
    /// </summary>
    private void BindStudentLastfee(string ADMNO)
    {
        System.Data.DataTable dt = new System.Data.DataTable();
        using (MySqlConnection connection = new MySqlConnection(ConfigurationManager.ConnectionStrings["myConnectionString"].ConnectionString))
        {
            try
            {

                string namequery = "USP_tblFee";
                using (MySqlCommand cmd = new MySqlCommand(namequery, connection))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@FY", Session["FY"]);
                    cmd.Parameters.AddWithValue("@AdmissionNo ", ADMNO);
                    cmd.Parameters.AddWithValue("@Identity", "LastFyDue");
                    connection.Open();
                    AddOmittedParameters(cmd);
                    using (MySqlDataAdapter sda = new MySqlDataAdapter(cmd))
                    {
                        sda.Fill(dt);
                    }
                }
            }
            catch (Exception ex)
            {
                lblMessage.Text = ex.Message;
            }
        }
    }
    /// <summary>
    /// Handles the three list-row buttons. "Edits" opens a saved refund read-only, "Deletes" opens
    /// the cancel popup, and "Printes" opens the receipt in the report viewer. Each action reads
    /// its ID from the command argument.
    /// </summary>
    protected void GrdMain_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        try
        {
            if (e.CommandName == "Edits")
            {
                // Banks are bound before GetData, so the saved BankID can be selected.
                BindBank();
                lblSearchMeassage.Style.Add("display", "none");
                lblMessage.Style.Add("display", "none");
                string commandArgument = e.CommandArgument.ToString();
                this.ViewState["ID"] = commandArgument;
                // The row ID is stored as both ID and FeesID; printing and email read FeesID.
                this.ViewState["FeesID"] = commandArgument;
                light.Style.Add("display", "block");
                fade.Style.Add("display", "block");
                // GetData fills the form and the grid; CalculateFeeAmount then sums the fee boxes
                // into lblTotalFees.
                GetData(Convert.ToInt32(commandArgument));
                CalculateFeeAmount();
                txtToatalPaid.ReadOnly = true;
                btnReceive.Visible = true;
                // Every row's paid and fee boxes are disabled, so the loaded amounts cannot be
                // edited.
                foreach (GridViewRow GVRow in grdShowFee.Rows)
                {
                    TextBox txtPaidAmount = (TextBox)GVRow.FindControl("txtPaidAmount");
                    TextBox txtconc = (TextBox)GVRow.FindControl("lblGFeeAmount");
                    txtPaidAmount.Enabled = false;
                    txtconc.Enabled = false;
                }
                chkManuelEdit.Enabled = false;
                txtAdmnNo.Enabled = false;
                grdShowLastFeeDetail.DataSource = null;
                grdShowLastFeeDetail.DataBind();
                // The save button ends up hidden, so a loaded refund can be viewed but not saved
                // again from here.
                btnReceive.Visible = false;
            }
            if (e.CommandName == "Deletes")
            {
                POPCancelForm.Style.Add("display", "block");
                fade.Style.Add("display", "block");
                lblSearchMeassage.Style.Add("display", "none");
                lblMessage.Style.Add("display", "none");
                // The popup opens either way. Without delete rights, the ID label is not set from
                // this row.
                if (this.ViewState["UDELETE"].ToString() == "True")
                {
                    var ID = e.CommandArgument.ToString();
                    lbladmissioniid.Text = e.CommandArgument.ToString();
                }
                else
                {
                    lblSearchMeassage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }

            }
            if (e.CommandName == "Printes")
            {
                lblSearchMeassage.Style.Add("display", "none");
                lblMessage.Style.Add("display", "none");
                if (this.ViewState["UPRINT"].ToString() == "True")
                {
                    var ID = e.CommandArgument.ToString();
                    Button lnkView = (Button)e.CommandSource;
                    GridViewRow gvRow = (GridViewRow)lnkView.NamingContainer;
                    // Getfeeid refreshes FeesID, the admission, the branch and the report labels
                    // from the selected row before the URL is built.
                    Getfeeid(Convert.ToInt32(ID));
                    string CurrentHTTP = HttpContext.Current.Request.Url.Authority;
                    string URL = "/elsaTec/ReportViewer.aspx" + "?value=FeeReceiptPrint" + "&FeesID=" + this.ViewState["FeesID"].ToString() + "&AdmissionID=" + lblAdmissionID.Text + "&RptCode=" + lblRptCode.Text + "&BranchID=" + lblBranchID.Text + "&CRPName=" + lblRptName.Text;
                    // The viewer is opened by the client function Redirecttoviewer rather than by
                    // a server redirect.
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "CallMyFunction", "Redirecttoviewer('" + URL + "')", true);
                }
                else
                {
                    lblSearchMeassage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Resolves a list row ID to its fee record. Table 0 gives the fee ID, admission and branch,
    /// and table 1 gives the report code and file name. If table 1 is empty, the read throws after
    /// FeesID and the admission have been set; the rest is skipped and the error ignored.
    /// </summary>
    private void Getfeeid(int ID)
    {
        try
        {
            var gsSch = new WebService.SmsServicesClient();
            var ht = new Hashtable();
            var ds = new DataSet();
            ht.Add("ID", ID);
            ht.Add("BranchID", ddlSerachBranch.SelectedValue);
            ht.Add("Identity", "getfeeid");
            ds = gsSch.GetDataset("USP_tblFee", ht);
            if (ds.Tables[0].Rows.Count > 0)
            {
                this.ViewState["FeesID"] = ds.Tables[0].Rows[0]["feeid"].ToString();
                lblAdmissionID.Text = ds.Tables[0].Rows[0]["Admissionid"].ToString();
                lblRptCode.Text = Convert.ToString(ds.Tables[1].Rows[0]["ShortName"]);
                lblRptName.Text = Convert.ToString(ds.Tables[1].Rows[0]["CRPName"]);
                lblBranchID.Text = ds.Tables[0].Rows[0]["BranchID"].ToString();
            }
        }
        catch (Exception)
        {
            // ignored
        }
    }

    /// <summary>
    /// Loads a saved refund by ID into the form: the grid rows, date, receipt number, admission
    /// number, payment mode, amounts and remarks. It then loads the student header and sets the
    /// button text to "Update", which TakeFee does not save.
    /// </summary>
    private void GetData(int AID)
    {
        System.Data.DataTable dt = new System.Data.DataTable();
        using (MySqlConnection connection = new MySqlConnection(ConfigurationManager.ConnectionStrings["myConnectionString"].ConnectionString))
        {
            try
            {

                string namequery = "USP_tblFeeRefund";
                using (MySqlCommand cmd = new MySqlCommand(namequery, connection))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@Identity", "EditData");
                    cmd.Parameters.AddWithValue("@ID", AID);
                    connection.Open();
                    AddOmittedParameters(cmd);
                    using (MySqlDataAdapter sda = new MySqlDataAdapter(cmd))
                    {
                        sda.Fill(dt);
                    }
                }
                if (dt.Rows.Count > 0)
                {
                    grdShowFee.DataSource = dt;
                    grdShowFee.DataBind();
                    txtDate.Text = dt.Rows[0]["ReceiptDate"].ToString();
                    lblReceiptNumber.Text = dt.Rows[0]["ReceiptNo"].ToString();
                    txtAdmnNo.Text = dt.Rows[0]["AdmissionNo"].ToString();
                    ddlMode.SelectedValue = dt.Rows[0]["PaymentMode"].ToString();
                    txtChqDDDate.Text = dt.Rows[0]["CheqDate"].ToString();
                    txtToatalPaid.Text = dt.Rows[0]["PaidAmount"].ToString();
                    lblTotalFees.Text = dt.Rows[0]["FeeAmount"].ToString();
                    txtFeeRemarks.Text = dt.Rows[0]["AnyFeeRemarks"].ToString();
                    // Cheque fields are filled and enabled only for non-cash receipts; for cash
                    // they are disabled.
                    if (dt.Rows[0]["PaymentMode"].ToString() != "Cash")
                    {
                        txtCheque.Text = dt.Rows[0]["ChequeNo"].ToString();
                        ddlBank.SelectedValue = dt.Rows[0]["BankID"].ToString();
                        txtChqDDDate.Text = dt.Rows[0]["CheqDate"].ToString();
                        txtBranch.Text = dt.Rows[0]["BankBranch"].ToString();
                        txtBranch.Enabled = true;
                        txtCheque.Enabled = true;
                        ddlBank.Enabled = true;
                        txtChqDDDate.Enabled = true;
                    }
                    else
                    {
                        txtBranch.Enabled = false;
                        txtCheque.Enabled = false;
                        ddlBank.Enabled = false;
                        txtChqDDDate.Enabled = false;
                    }
                    // BindStudentInfo runs CalculateClick, which rebinds grdShowFee and the totals
                    // with the student's paid fees. Binding this refund's rows and amounts again
                    // afterwards restores the saved values.
                    BindStudentInfo(txtAdmnNo.Text.Trim());
                    grdShowFee.DataSource = dt;
                    grdShowFee.DataBind();
                    txtToatalPaid.Text = dt.Rows[0]["PaidAmount"].ToString();
                    lblTotalFees.Text = dt.Rows[0]["FeeAmount"].ToString();
                    btnReceive.Text = "Update";
                }
            }
            catch (Exception ex)
            {
                lblMessage.Text = ex.Message;
            }
        }
    }

    /// <summary>
    /// Adds up the fee box of every grid row into lblTotalFees. FeeAmount starts at 0 on each
    /// request, so rows of 500 and 300 give 800. A non-numeric box stops the sum and leaves the
    /// label unchanged.
    /// </summary>
    private void CalculateFeeAmount()
    {
        try
        {
            foreach (GridViewRow gvrow in grdShowFee.Rows)
            {
                FeeAmount = FeeAmount + Convert.ToInt32(((TextBox)gvrow.Cells[0].FindControl("lblGFeeAmount")).Text);
            }
            lblTotalFees.Text = FeeAmount.ToString();
        }
        catch (Exception)
        {
            // ignored
        }
    }

    /// <summary>
    /// Opens a blank refund form when the user has add rights, binding the banks first and clearing
    /// the form through Clear.
    /// </summary>
    protected void BtnAddNew_Click(object sender, EventArgs e)
    {
        txtAdmissionNo.Focus();
        BindBank();
        lblSearchMeassage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        if (this.ViewState["UADD"].ToString() == "True")
        {
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            lblSearchMeassage.Text = string.Empty;
            lblMessage.Text = String.Empty;
            lblSms.Text = string.Empty;
            lblMessage.Style.Add("display", "none");
            Clear();
        }
        else
        {
            lblSearchMeassage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }

    /// <summary>
    /// Closes the refund form, clears its messages and remarks, resets the search date to today and
    /// rebinds the list.
    /// </summary>
    protected void ImgClose_Click(object sender, ImageClickEventArgs e)
    {
        lblSearchMeassage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblSearchMeassage.Text = String.Empty;
        txtFeeRemarks.Text = String.Empty;
        lblSearchMeassage.Style.Add("display", "none");
        txtSerachDate.Text = System.DateTime.Now.ToString("dd/MM/yyyy");
        lblSms.Text = String.Empty;
        BindMainGrid();
    }
    /// <summary>
    /// Opens the student search popup with a full search, then clears the search box and the form.
    /// </summary>
    protected void BtnSearch_Click(object sender, EventArgs e)
    {
        lblSearchMeassage.Style.Add("display", "none");
        lblSms.Text = string.Empty;
        lblMessage.Style.Add("display", "none");
        Div1.Style.Add("display", "block");
        fade.Style.Add("display", "block");
        BindgrdShowAllStudent();
        txtSearchAdmnNo.Text = String.Empty;
        Clear();
    }
    /// <summary>
    /// Takes the admission number from the ticked row of the search popup and loads that student's
    /// header, last-year dues and last receipt. If several rows are ticked, the last one in grid
    /// order wins.
    /// </summary>
    protected void Chk_CheckedChanged(object sender, EventArgs e)
    {
        try
        {
            lblSearchMeassage.Style.Add("display", "none");
            lblMessage.Style.Add("display", "none");
            fade.Style.Add("display", "none");
            Div1.Style.Add("display", "none");
            foreach (GridViewRow gvr in grdShowAllStudent.Rows)
            {
                CheckBox chk = (CheckBox)grdShowAllStudent.Rows[gvr.RowIndex].Cells[0].FindControl("chk");
                Label lblAdmissionNo = (Label)grdShowAllStudent.Rows[gvr.RowIndex].Cells[0].FindControl("lblAdmissionNo");
                if (chk.Checked)
                {
                    txtAdmnNo.Text = lblAdmissionNo.Text;
                }
            }
            BindStudentInfo(txtAdmnNo.Text);
            BindStudentLastfee(txtAdmnNo.Text);
            BindLastFeeReceiptDetail();
            grdShowAllStudent.DataSource = null;
            grdShowAllStudent.DataBind();
            lblSms.Text = string.Empty;
        }
        catch (Exception)
        {
            // ignored
        }
    }

    /// <summary>
    /// Sums the paid and fee boxes of every grid row into the total paid and total fee fields, for
    /// example paid boxes of 500 and 300 give 800. The accumulators are page fields that start at 0
    /// on each request. A non-numeric box stops the sum and leaves both totals unchanged.
    /// </summary>
    private void FeesRebind()
    {
        try
        {
            foreach (GridViewRow gvr in grdShowFee.Rows)
            {
                paid += Convert.ToDouble(((TextBox)gvr.Cells[0].FindControl("txtPaidAmount")).Text);
                Fees += Convert.ToDouble(((TextBox)gvr.Cells[0].FindControl("lblGFeeAmount")).Text);
            }
            txtToatalPaid.Text = paid.ToString();
            lblTotalFees.Text = Fees.ToString();
        }
        catch (Exception)
        {
            // ignored
        }
    }
    /// <summary>
    /// Runs a stored procedure directly, passing every hashtable entry as a parameter, and returns
    /// the first result table. The table is renamed to its row count as text, so 3 rows give "3".
    /// CommandTimeout is in seconds, so 14000 allows almost four hours.
    /// </summary>
    public System.Data.DataTable FeeGetExecuteQuery(string qry, Hashtable values)
    {
        try
        {
            string DbConn = ConfigurationManager.ConnectionStrings["myConnectionString"].ConnectionString;
            _con = new MySqlConnection(DbConn);
            ICollection key = values.Keys;
            _cmd = new MySqlCommand(qry, _con);
            _con.Open();
            _cmd.CommandType = CommandType.StoredProcedure;
            _cmd.CommandTimeout = 14000;
            // Hashtable keys come back in no fixed order; parameters are matched by name, so the
            // order does not matter.
            foreach (string k in key)
            {
                // A table-valued parameter goes to MariaDB as a JSON array of its rows (read with JSON_TABLE).
                _cmd.Parameters.AddWithValue(k, values[k] is System.Data.DataTable ? TableAsJson((System.Data.DataTable)values[k]) : values[k]);
            }
            AddOmittedParameters(_cmd);
            MySqlDataAdapter sda = new MySqlDataAdapter(_cmd);
            result = new System.Data.DataTable();
            sda.Fill(result);
            _con.Close();
            int rowNum = result.Rows.Count;
            result.TableName = rowNum.ToString();

            return result;
        }
        catch (Exception ex)
        {
            return result;
        }
        finally
        {
            // Clearing the result field in finally does not change the table already returned,
            // because the return statement has captured the reference.
            _con.Close();
            _cmd.Dispose();
            result = null;
        }
    }
    /// <summary>
    /// Saves the student edit panel through USP_tblAdmission with the UpdateFStu identity. Dropdown
    /// values are converted with Convert.ToInt32, so an empty selection throws, and the error is
    /// ignored without saving. A positive result shows the update message.
    /// </summary>
    private void UpdateStudent()
    {
        try
        {
            var gsSch = new WebService.SmsServicesClient();
            var ht = new Hashtable();
            ht.Add("Identity", "UpdateFStu");
            ht.Add("ID", lblAdmissionID.Text);
            ht.Add("UserID", Session["UserID"]);
            ht.Add("FY", Session["FY"].ToString());
            ht.Add("BranchID", ddlBranchIDs.SelectedValue);
            ht.Add("AdmissionNo", txtAdmissionNo.Text.Trim());
            ht.Add("AdmissionDate", txtAdmDates.Text.Trim());
            // The full name is first and last name joined by one space; the parts are also sent
            // separately.
            ht.Add("StudentName", txtFirstName.Text.Trim() + " " + txtLastName.Text.Trim());
            ht.Add("SFirstName", txtFirstName.Text.Trim());
            ht.Add("SLastName", txtLastName.Text.Trim());
            ht.Add("Fsalute", Convert.ToInt32(ddlFather.SelectedValue));
            ht.Add("FatherName", txtFatherName.Text.Trim());
            ht.Add("Msalute", Convert.ToInt32(ddlMother.SelectedValue));
            ht.Add("MotherName", txtMotherName.Text.Trim());
            ht.Add("AdmitClassID", Convert.ToInt32(ddlClasses.SelectedValue));
            ht.Add("AdmitSectionID", Convert.ToInt32(ddlSections.SelectedValue));
            ht.Add("ClassID", Convert.ToInt32(ddlClasses.SelectedValue));
            ht.Add("SectionID", Convert.ToInt32(ddlSections.SelectedValue));
            ht.Add("RollNo", txtRollNo.Text.Trim());
            ht.Add("AdmitRollno", txtRollNo.Text.Trim());
            ht.Add("StreamID", Convert.ToInt32(ddlStream.SelectedValue));
            ht.Add("FMobileNo", txtFatherMobNo.Text.Trim());
            ht.Add("AdmissionCategoryID", Convert.ToInt32(ddlAdmissionCategory.SelectedValue));
            ht.Add("DOB", txtDateOfBirth.Text.Trim());
            ht.Add("DOBinWords", hfDOBInWords.Value);
            ht.Add("AgeYYMMDD", txtAge.Text);
            ht.Add("CategoryID", ddlCategory.SelectedValue);
            ht.Add("ReligionID", ddlReligionID.SelectedValue);
            ht.Add("SAadharNo", txtAdhaStNo.Text);
            ht.Add("ConcessionID", Convert.ToInt32(ddlCons.SelectedValue));
            ht.Add("FeeGroupID", Convert.ToInt32(ddlFeeGrp.SelectedValue));
            ht.Add("Address", txtPresentaddress.Text.Trim());
            ht.Add("PAddress", txtPresentaddress.Text.Trim());

            // Gender is sent only when one of the two radio buttons is checked.
            if (rbMale.Checked)
            {
                ht.Add("Gender", "Male");
            }
            else if (rbFemale.Checked)
            {
                ht.Add("Gender", "Female");
            }
            ht.Add("ContactNo", txtFatherMobNo.Text.Trim());
            ht.Add("SMSALERT", txtFatherMobNo.Text.Trim());
            ht.Add("TransportMode", ddlTransportMode.SelectedItem.Text);
            // Route, stand, driver, area and month details are sent only for "School" or "Private"
            // transport.
            if (ddlTransportMode.SelectedItem.Text == "School" || ddlTransportMode.SelectedItem.Text == "Private")
            {
                ht.Add("TransportType", ddlPickDrop.SelectedItem.Text);
                ht.Add("PickRouteID", ddlPickRoute.SelectedValue);
                ht.Add("PickStandID", ddlPickStand.SelectedValue);
                ht.Add("DropRouteID", ddlDropRoute.SelectedValue);
                ht.Add("DropStandID", ddlDropStand.SelectedValue);
                ht.Add("PrivateDriverID", Convert.ToInt32(ddlPvtdriver.SelectedValue));
                ht.Add("AreaID", Convert.ToInt32(ddlPresentarea.SelectedValue));
                ht.Add("PAreaID", Convert.ToInt32(ddlDropArea.SelectedValue));
                string str = string.Empty;
                foreach (GridViewRow gvrow in grdMonthName.Rows)
                {
                    CheckBox chk = (CheckBox)gvrow.FindControl("chkMonthChild");
                    if (chk.Checked)
                    {
                        // Each ticked month's data key is appended with a trailing comma, so
                        // months 4 and 5 give "4,5,". The key is sent only when at least one month
                        // is ticked.
                        str = str + grdMonthName.DataKeys[gvrow.RowIndex].Values[0].ToString() + ',';
                    }
                }
                if (str != null && str != "")
                {
                    ht.Add("TransportMonthID", str);
                }
            }
            int Result = gsSch.GetExecuteQuery("USP_tblAdmission", ht);
            if (Result > 0)
            {
                lblstumsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                btnEditUpdate.Text = "Update";
            }
            gsSch = null;
            ht = null;
            // Calls the client function OnClickLbrad with the stored tab value, as the transport
            // handler does.
            ScriptManager.RegisterStartupScript(this, this.GetType(), "function", "OnClickLbrad('" + txtTabHidden.Text + "');", true);
        }
        catch (Exception)
        {
            // ignored
        }
    }
    /// <summary>
    /// Writes a sent message to USP_TblMessageLog with the user ID, the MAC address stored by
    /// GetMacAddress and the type FeeReceiptSMS. A missing MacAddress or a non-numeric user ID
    /// throws, and the error is shown as an alert.
    /// </summary>
    private void SaveAllSMS(string AdmnNo, string Desc, string MobileNo)
    {
        try
        {
            var gsSch = new WebService.SmsServicesClient();
            var ht = new Hashtable();
            ht.Add("identity", "Insert");
            ht.Add("AdmissionNo", AdmnNo);
            ht.Add("Userid", Convert.ToInt32(Session["UserID"].ToString()));
            ht.Add("Macaddress", this.ViewState["MacAddress"].ToString());
            ht.Add("Message", Desc);
            ht.Add("Type", "FeeReceiptSMS");
            ht.Add("Mobileno", MobileNo);
            int Result = gsSch.GetExecuteQuery("USP_TblMessageLog", ht);
            gsSch = null;
            ht = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }


    /// <summary>
    /// Loads the student's paid fee lines for the branch (table 0) into grdShowFee, and their total
    /// fee and paid amounts (table 1) into the total labels. The grid is bound even when empty, and
    /// then the fee-structure message is shown. An empty or non-numeric admission ID throws in
    /// Convert.ToInt32, and the message goes to lblMessage.
    /// </summary>
    private void BindgrdMonthFee()
    {
        try
        {
            if (lblAdmissionID.Text != null)
            {
                string Str = string.Empty;
                var gsSch = new WebService.SmsServicesClient();
                var ht = new Hashtable();
                var ds = new DataSet();
                ht.Add("FY", Session["FY"]);
                ht.Add("Identity", "GetPaidFee");
                ht.Add("BranchID", lblBranchID.Text);
                ht.Add("AdmissionID", Convert.ToInt32(lblAdmissionID.Text));
                ds = gsSch.GetDataset("USP_tblFeeRefund", ht);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    grdShowFee.DataSource = ds.Tables[0];
                    grdShowFee.DataBind();
                }
                else
                {
                    grdShowFee.DataSource = ds.Tables[0];
                    grdShowFee.DataBind();
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>FeeStructure For This FeeGroup</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

                }
                if (ds.Tables[1].Rows.Count > 0)
                {
                    lblTotalFees.Text = ds.Tables[1].Rows[0]["FeeAmount"].ToString();
                    txtToatalPaid.Text = ds.Tables[1].Rows[0]["paid"].ToString();
                }
            }
            else
            {
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Select AnyOne Admission No.!!!!!!!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Saves the refund through TakeFee and then streams the receipt as a PDF built with Crystal
    /// Reports. It requires print rights and a positive whole-number total. Report errors are shown
    /// in red in lblMessage.
    /// </summary>
    protected void BtnReceiveAndPrint_Click(object sender, EventArgs e)
    {
        try
        {
            if (this.ViewState["UPRINT"].ToString() == "True")
            {
                if (Convert.ToInt32(txtToatalPaid.Text) > 0)
                {
                    // TakeFee sets ViewState FeesID on success, and the report reads it, so
                    // TakeFee must run first. If the save fails, FeesID may be absent or left over
                    // from an earlier receipt.
                    TakeFee();
                    try
                    {
                        ReportDocument cr = new ReportDocument();
                        string feeid = this.ViewState["FeesID"].ToString();
                        string admID = lblAdmissionID.Text;
                        var CRCode = lblRptCode.Text;
                        var CRPN = lblRptName.Text;
                        var gsSch = new WebService.SmsServicesClient();
                        var ht = new Hashtable();
                        var ds = new DataSet();
                        ht.Add("Identity", "FeeReceiptPrint");
                        ht.Add("FY", Session["FY"]);
                        ht.Add("BranchID", lblBranchID.Text);
                        ht.Add("FeeID", feeid);
                        ht.Add("AdmissionID", admID);
                        ds = gsSch.GetDataset("USP_GetReportsData", ht);
                        // The report reads its tables by these names, so the procedure must return
                        // its ten result sets in exactly this order.
                        ds.Tables[0].TableName = "PELDERIX_mstBranch";
                        ds.Tables[1].TableName = "PELDERIX_mstBranchPrintDetails";
                        ds.Tables[2].TableName = "PELDERIX_mstClass";
                        ds.Tables[3].TableName = "PELDERIX_mstFeeHeader";
                        ds.Tables[4].TableName = "PELDERIX_tblAdmission";
                        ds.Tables[5].TableName = "PELDERIX_tblAdmissionSessionDetails";
                        ds.Tables[6].TableName = "PELDERIX_tblFee";
                        ds.Tables[7].TableName = "PELDERIX_tblFeeDetails";
                        ds.Tables[8].TableName = "Section";
                        ds.Tables[9].TableName = "Bank";
                        // The report file is chosen by the name in lblRptName, which GetRptCode or
                        // Getfeeid filled in.
                        cr.Load(Server.MapPath("~/crReports/Fees/" + CRPN));
                        cr.SetDataSource(ds);
                        // Writes the PDF straight into the response, shown inline because the
                        // attachment flag is false, under the given file name.
                        cr.ExportToHttpResponse(ExportFormatType.PortableDocFormat, Response, false, "FeeReceiptPrint");
                        cr.Close();
                        cr.Clone();
                        cr.Dispose();
                        cr = null;
                        GC.Collect();
                        GC.WaitForPendingFinalizers();
                        gsSch = null;
                        ht = null;
                        ds = null;
                    }
                    catch (Exception ex)
                    {
                        lblMessage.ForeColor = Color.Red;
                        lblMessage.Text = ex.Message;
                    }
                }
                else
                {
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Fees cannot be zero.!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
            else
            {
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception)
        {
            // ignored
        }
    }
    /// <summary>
    /// Applies per-head edit rights and the manual-edit mode to the fee grid. It calls
    /// USP_mstFeeHeader once for each row to read EditConcession and EditFee.
    /// </summary>
    private void CheckEditConcession()
    {
        try
        {
            foreach (GridViewRow gvrow in grdShowFee.Rows)
            {
                Label FIDTF = (Label)gvrow.FindControl("lblFeeheaderID");
                TextBox ConcAmt = (TextBox)gvrow.FindControl("txtConcession");
                TextBox lblFeeAmt = (TextBox)gvrow.FindControl("lblGFeeAmount");
                TextBox paid = (TextBox)gvrow.FindControl("txtPaidAmount");
                Label FeeHeaderCode = (Label)gvrow.FindControl("lblFeeHeaderCode");
                WebService.SmsServicesClient PELDERIX = new WebService.SmsServicesClient();
                Hashtable ht = new Hashtable();
                System.Data.DataTable dt = new System.Data.DataTable();
                ht.Add("BranchID", lblBranchID.Text);
                ht.Add("ID", FIDTF.Text);
                ht.Add("Identity", "CheckEditConcession");
                dt = PELDERIX.GetTable("USP_mstFeeHeader", ht);
                if (dt.Rows.Count > 0)
                {
                    // Admins keep every box editable. For other users, a head whose EditConcession
                    // or EditFee is not "Yes" has that box disabled.
                    if (Session["UserType"].ToString().ToUpper() != "ADMIN")
                    {
                        if (dt.Rows[0]["EditConcession"].ToString() != "Yes")
                        {
                            ConcAmt.Enabled = false;
                        }
                        if (dt.Rows[0]["EditFee"].ToString() != "Yes")
                        {
                            lblFeeAmt.Enabled = false;
                        }
                    }
                    // With manual edit off, the paid boxes are read-only and the total box is
                    // editable; with it on, the reverse applies. The row whose header code is "TF"
                    // has its index stored in ViewState TFIndex.
                    if (chkManuelEdit.Checked == false)
                    {
                        if (FeeHeaderCode.Text == "TF")
                        {
                            this.ViewState["TFIndex"] = gvrow.RowIndex;
                        }
                        paid.BackColor = SystemColors.Control;
                        paid.ReadOnly = true;
                    }
                    else
                    {
                        paid.ReadOnly = false;
                    }
                }
            }
            if (chkManuelEdit.Checked == true)
            {
                txtToatalPaid.BackColor = SystemColors.Control;
                txtToatalPaid.ReadOnly = true;
            }
            else
            {
                txtToatalPaid.ReadOnly = false;
            }

        }
        catch (Exception)
        {
            // ignored
        }
    }
    /// <summary>
    /// Loads the partial-fee lines for the student and receipt date into the grid and sums their
    /// totals, then applies the edit rights through CheckEditConcession. Without an admission ID,
    /// it asks the user to bind a student first.
    /// </summary>
    private void BindPartialFee()
    {
        try
        {
            if (lblAdmissionID.Text != null && lblAdmissionID.Text != "")
            {
                var gsSch = new WebService.SmsServicesClient();
                var ht = new Hashtable();
                var ds = new DataSet();
                ht.Add("BranchID", lblBranchID.Text);
                ht.Add("FY", Session["FY"]);
                ht.Add("AdmissionID", lblAdmissionID.Text);
                ht.Add("FFeesRecepitDate", txtDate.Text);
                ds = gsSch.GetDataset("Usp_tblfeesGetPartial", ht);
                // Table 0 rows feed the grid, and the first row's FeeMonths fills the
                // partial-month label. With no rows, the grid and both totals are cleared.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    lblPartailfeeMonth.Text = ds.Tables[0].Rows[0]["FeeMonths"].ToString();
                    grdShowFee.DataSource = ds.Tables[0];
                    grdShowFee.DataBind();
                }
                else
                {
                    lblTotalFees.Text = "0";
                    txtToatalPaid.Text = "0";
                    grdShowFee.DataSource = string.Empty;
                    grdShowFee.DataBind();
                }
                if (ds.Tables[1].Rows.Count > 0)
                {
                    foreach (DataRow row in ds.Tables[1].Rows)
                    {
                        // The totals start at 0 on each request, so this sums only the rows of
                        // this result; two rows with FeeAmount 500 and 700 give 1200 in
                        // lblTotalFees.
                        VlblTotalPAdv = VlblTotalPAdv + Convert.ToInt32(row["PAdvance"]);
                        VlblTotalPDue = VlblTotalPDue + Convert.ToInt32(row["PDue"]);
                        VlblTotalFees = VlblTotalFees + Convert.ToInt32(row["FeeAmount"]);
                        VlblTotalConc = VlblTotalConc + Convert.ToInt32(row["ConcAmount"]);
                        VlblTotalToPay = VlblTotalToPay + Convert.ToInt32(row["ToPayAmount"]);
                        VtxtToatalPaid = VtxtToatalPaid + Convert.ToInt32(row["paid"]);
                        VlblTotalAdv = VlblTotalAdv + Convert.ToInt32(row["Adv"]);
                        VlblTotalDue = VlblTotalDue + Convert.ToInt32(row["Due"]);
                    }
                }
                lblTotalFees.Text = Convert.ToString(VlblTotalFees);
                txtToatalPaid.Text = Convert.ToString(VtxtToatalPaid);
                CheckEditConcession();
            }
            else
            {
                ShowMessage("Bind student first");
            }
        }
        catch (Exception)
        {
            // ignored
        }
    }
    /// <summary>
    /// Asks USP_tblfee whether the receipt date is allowed for the branch.
    /// </summary>
    private bool ValidateDays()
    {
        try
        {
            var gsSch = new WebService.SmsServicesClient();
            var ht = new Hashtable();
            var ds = new System.Data.DataTable();
            ht.Add("Identity", "validateDays");
            ht.Add("BranchID", lblBranchID.Text.Trim());
            ht.Add("ReceiptDate", txtDate.Text.Trim());
            int NewID = gsSch.GetExecuteQueryWithReturnID("USP_tblfee", ht);
            // Only a returned ID of 11 accepts the date. Any other value shows the date alert, and
            // an exception rejects the date without a message.
            if (NewID == 11)
            {
                return true;
            }
            else
            {
                lblSearchMeassage.Style.Add("display", "none");
                lblMessage.Style.Add("display", "none");
                string MessageFormat = "ReceiptDate cannot be less than current date. Please Contact Admin.";
                ShowMessage(MessageFormat);
                return false;
            }
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Saves the refund. It checks the date and the button text, then add rights and a non-empty
    /// grid, and sends the header and a detail table to USP_tblFeeRefund with the SaveRefund
    /// identity. On success it stores the new fee ID and receipt number, and then sends the notices
    /// and the email. Errors are shown as an alert.
    /// </summary>
    private void TakeFee()
    {
        try
        {
            // ValidateDays runs before the rights check, so an invalid date is reported even to a
            // user without add rights. A viewed record, whose button reads "Update", is skipped
            // without a message.
            if (ValidateDays() && btnReceive.Text == "Refund")
            {
                // The button is hidden before saving and shown again only on the failure paths.
                btnReceive.Visible = false;
                lblMessage.Style.Add("display", "block");
                if (this.ViewState["UADD"].ToString() == "True")
                {
                    if (grdShowFee.Rows.Count > 0)
                    {
                        var gsSch = new WebService.SmsServicesClient();
                        var ht = new Hashtable();
                        ht.Add("FY", Session["FY"]);
                        ht.Add("FYID", Session["ID"]);
                        ht.Add("BranchID", lblBranchID.Text);
                        ht.Add("UserID", Session["UserID"]);
                        ht.Add("AdmissionID", Convert.ToInt32(lblAdmissionID.Text.Trim()));
                        ht.Add("ReceiptDate", txtDate.Text.Trim());
                        // Totals are rounded to whole numbers with banker's rounding, so 1250.5
                        // becomes 1250 and 1251.5 becomes 1252.
                        ht.Add("PayableAmount", Math.Round(Convert.ToDouble(lblTotalFees.Text.Trim())));
                        ht.Add("PaidAmount", Math.Round(Convert.ToDouble(txtToatalPaid.Text.Trim())));
                        ht.Add("PaymentMode", ddlMode.SelectedValue);
                        // Cheque details are added only for non-cash modes; for cash, those keys
                        // are absent from the call.
                        if (ddlMode.SelectedItem.Text != "Cash")
                        {
                            ht.Add("ChequeNo", txtCheque.Text.Trim());
                            ht.Add("BankID", ddlBank.SelectedValue);
                            ht.Add("CheqDate", txtChqDDDate.Text.Trim());
                            ht.Add("BankBranch", txtBranch.Text.Trim());
                        }
                        ht.Add("AnyFeeRemarks", txtFeeRemarks.Text.Trim());
                        ht.Add("ChequeBounce", 0);
                        ht.Add("Cancel", 0);
                        lblMessage.Text = string.Empty;
                        // One row is added per grid line. Fees and FeeToPay both take the fee box,
                        // FeePaid takes the paid box, FeeID is 0, and the balance, advance and
                        // concession columns are 0.
                        System.Data.DataTable dt = new System.Data.DataTable();
                        dt.TableName = "UDTAble_FeeDetails";
                        dt.Columns.Add("FeeID", typeof(int));
                        dt.Columns.Add("FY", typeof(string));
                        dt.Columns.Add("FeeHeaderID", typeof(int));
                        dt.Columns.Add("PrevBalance", typeof(int));
                        dt.Columns.Add("PrevAdvance", typeof(int));
                        dt.Columns.Add("Fees", typeof(int));
                        dt.Columns.Add("ConcessionAmount", typeof(int));
                        dt.Columns.Add("FeeToPay", typeof(int));
                        dt.Columns.Add("FeePaid", typeof(int));
                        dt.Columns.Add("Balance", typeof(int));
                        dt.Columns.Add("Advance", typeof(int));
                        foreach (GridViewRow gvrow in grdShowFee.Rows)
                        {
                            Label FeeHeaderID = (Label)gvrow.FindControl("lblFeeheaderID");
                            TextBox FeeAmt = (TextBox)gvrow.FindControl("lblGFeeAmount");
                            TextBox PaidAmt = (TextBox)gvrow.FindControl("txtPaidAmount");
                            DataRow dr = dt.NewRow();
                            dr["FeeID"] = "0";
                            dr["FY"] = Session["FY"];
                            dr["FeeHeaderID"] = FeeHeaderID.Text.Trim();
                            dr["PrevBalance"] = 0;
                            dr["PrevAdvance"] = 0;
                            // Blank or non-whole text in the fee or paid box throws here, and the
                            // whole save is abandoned before anything is sent, with the error
                            // shown as an alert.
                            dr["Fees"] = Convert.ToInt32(FeeAmt.Text.Trim());
                            dr["ConcessionAmount"] = 0;
                            dr["FeeToPay"] = Convert.ToInt32(FeeAmt.Text.Trim());
                            dr["FeePaid"] = Convert.ToInt32(PaidAmt.Text.Trim());
                            dr["Balance"] = 0;
                            dr["Advance"] = 0;
                            dt.Rows.Add(dr);
                        }
                        ht.Add("UDT_FeeDetails", dt);
                        ht.Add("Identity", "SaveRefund");
                        System.Data.DataTable dtResult = FeeGetExecuteQuery("USP_tblFeeRefund", ht);
                        // A returned row carries the new feeid and ReceiptNo; an empty result
                        // means the procedure did not record the refund, and the button is shown
                        // again.
                        if (dtResult.Rows.Count > 0)
                        {
                            this.ViewState["FeesID"] = dtResult.Rows[0]["feeid"].ToString();
                            this.ViewState["ReceiptNo"] = dtResult.Rows[0]["ReceiptNo"].ToString();
                            lblReceiptNumber.Text = this.ViewState["ReceiptNo"].ToString();
                            // SendSMS hands control back at its first await or when it finishes,
                            // so the success text set next replaces any message it wrote before
                            // that point.
                            SendSMS(Convert.ToInt32(this.ViewState["FeesID"]), lblFillName.Text.Trim(), lblFillMobile.Text.Trim());
                            lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Fee Received Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                            btnReceive.Visible = false;
                            // SentEmail relies on the ViewState FeesID set above, which
                            // GetimageUrl reads.
                            SentEmail(Convert.ToInt32(this.ViewState["FeesID"]), AdmnID, lblFillName.Text.Trim());
                        }
                        else
                        {
                            lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error3' class='well'><h4>Fees already received for the selected month/Before Month Not Taken</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                            btnReceive.Visible = true;
                        }
                        ht = null;
                    }
                    else
                    {
                        lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Please Calculate the Fee</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                        btnReceive.Visible = true;
                    }
                }
                else
                {
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
        }
        catch (Exception ex)
        {
            ShowMessage("Error" + ex);
        }
    }

    /// <summary>
    /// Checks that the admission number exists for the year and the user. Cnt is a count of
    /// matches: any positive count loads the student and the last receipt, zero shows the not-found
    /// popup, and no row at all does nothing.
    /// </summary>
    private void ChkAdmNoExists(string AdmissionNo, string FY)
    {
        try
        {
            var gsSch = new WebService.SmsServicesClient();
            var ht = new Hashtable();
            var ds = new System.Data.DataTable();
            ht.Add("AdmissionNo", AdmissionNo);
            ht.Add("Fy", FY);
            ht.Add("Userid", Session["Userid"]);
            ds = gsSch.GetTable("SP_ChkAdmNoExists", ht);
            if (ds.Rows.Count > 0)
            {
                int AdmissionID = Convert.ToInt32(ds.Rows[0]["Cnt"]);
                if (AdmissionID > 0)
                {
                    lblAdmnNo.Style.Add("display", "none");
                    BindStudentInfo(txtAdmnNo.Text);
                    BindLastFeeReceiptDetail();
                }
                else
                {
                    lblAdmnNo.Style.Add("display", "block");
                    lblAdmnNo.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Student does not exists !</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>X</a></div></div>";
                }
            }
        }
        catch (Exception)
        {
            // ignored
        }
    }

    /// <summary>
    /// Cancels a receipt through USP_tblFee with the Delete identity, recording the cancelling user
    /// and the reason. A positive result shows the success message and rebinds the list. Zero shows
    /// the message asking to cancel the latest receipt first, and leaves the list as it is.
    /// </summary>
    private void Delete(int FID)
    {
        try
        {
            var gsSch = new WebService.SmsServicesClient();
            var ht = new Hashtable();
            ht.Add("Identity", "Delete");
            ht.Add("ID", FID);
            ht.Add("FY", Session["FY"]);
            ht.Add("CancelUserID", Session["UserID"]);
            ht.Add("AnyFeeRemarks", TxtCancelRemarks.Text.Trim());
            int Result = gsSch.GetExecuteQuery("USP_tblFee", ht);
            if (Result > 0)
            {
                lblSearchMeassage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Cancel Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                BindMainGrid();
            }
            else
            {
                lblSearchMeassage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>You Cancel First Last Receipt</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>"; 
            }
            gsSch = null;
            ht = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.ForeColor = Color.Red;
            lblSearchMeassage.Text = ex.Message;
        }
    }

    protected void GrdMain_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        try
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                var lblstatus = (DataRowView)e.Row.DataItem;
                var ibtnedit = (ImageButton)e.Row.FindControl("ImgbtnEdit");
            }
        }
        catch (Exception)
        {
            // ignored
        }
    }

    /// <summary>
    /// These object fields share their names with parameters of SendSMS and SentEmail, which hide
    /// them inside those methods.
    /// </summary>
    private object MobileNo;
    private object FeeID;
}
