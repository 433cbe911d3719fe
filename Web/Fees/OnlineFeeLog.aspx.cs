/*
 * Back-office page that lists online fee payment log entries for the session's financial year and
 * lets staff page, filter and search them. Staff can also re-check pending payments against the
 * payment gateway's verify endpoint and import a confirmed payment as a regular fee receipt.
 * Page_Load checks the session and the view right, then fills the month filter and the grid; most
 * later filter and paging actions end in BindGrdShowChequeBounceDetail, which takes the page
 * number from txtPageNo first and from ViewState second. Opening an entry's detail popup (GetData)
 * writes the log ID into ViewState and the student, amount and months into Session and text boxes,
 * and btnSave_Click, btnImport_Click and Monthvalidationcheck read them from there. Imports first
 * check the fee and fee-month tables for duplicates over a direct MySQL connection, then call the
 * FeeSave procedure and mark the log row SUCCESS.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using MySqlConnector;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using WebService;
using System.Text;
using System.IO;
using System.Net;
using System.Web.UI.WebControls;
public partial class Fees_OnlineFeeLog : System.Web.UI.Page
{
    #region "Properties"

    /// <summary>
    /// GetInstututionType fills this from the first row's BranchType. Like every field in this
    /// class it lasts for one request only, because each postback gets a new page instance, so
    /// anything that must survive postbacks is kept in ViewState or Session.
    /// </summary>
    string Branchtype = string.Empty;
    /// <summary>
    /// MerchandID, TransactionID, Amount, TransactionDate and StatusNew hold the log entry that
    /// btnStatus_Click is currently re-verifying. Each grid row the loop reads overwrites them.
    /// </summary>
    string MerchandID = string.Empty;
    string TransactionID = string.Empty;
    /// <summary>
    /// atomtxnId, AtomAmount and AtomStatusNew hold the first row of the verify reply for the
    /// current loop row. SaveFeeT reads atomtxnId and AtomStatusNew from these fields instead of
    /// taking parameters.
    /// </summary>
    string atomtxnId = string.Empty;
    string MTxtId = string.Empty;
    string Amount = string.Empty;
    string AtomAmount = string.Empty;
    string TransactionDate = string.Empty;

    string StatusNew = string.Empty;
    string AtomStatusNew = string.Empty;

    string TList = string.Empty;
    /// <summary>
    /// Comma-separated data keys of the ticked month rows, built by IsmonthBind. It starts empty on
    /// every request, so it only reflects the ticks posted in the current postback.
    /// </summary>
    string Ischeckedmonthvalues = string.Empty;

    /// <summary>
    /// Count of fee months still due, read by GetFeeRemainingMonth. It picks which range list fills
    /// ddlSelMonth.
    /// </summary>
    private int Months;
    private int currentMonth;

    #endregion
    /// <summary>
    /// Without a UserID in Session the request goes to the login page. Setup runs only on the first
    /// GET. Postbacks then rely on ViewState for the rights flags, the page number and the record
    /// count set from here.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {


        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                // Paging starts at page 1. BindGrdShowChequeBounceDetail falls back to this value
                // whenever txtPageNo is blank or 0.
                this.ViewState["PageNumber"] = 1;
                // Admins start with every right. In a College branch those flags are replaced by
                // the stored per-menu permissions, so GetInstututionType has to run before the
                // Branchtype test.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {

                    this.ViewState["UADD"] = "True";
                    this.ViewState["UDELETE"] = "True";
                    this.ViewState["UEDIT"] = "True";
                    this.ViewState["UPRINT"] = "True";
                    this.ViewState["UVIEW"] = "True";
                    GetInstututionType();
                    if (Branchtype == "College")
                    {
                        this.CheckPermission();
                    }

                    // At this point UVIEW holds either the admin default or, in a College branch,
                    // the value CheckPermission loaded.
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        txtSerachDate.Text = string.Empty;
                        btnAllImport.Visible = true;

                        // The month filter is bound before the grid on this path. The first
                        // listing is therefore filtered to the current month whenever that month
                        // is present in the list.
                        BindSearchMonth();
                        this.BindGrdShowChequeBounceDetail();

                    }
                    else
                    {
                        this.lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!  </h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                    // On the admin path the popup, the overlay and both message labels are hidden
                    // on first load, whether or not viewing is allowed.
                    this.light.Style.Add("display", "none");
                    this.fade.Style.Add("display", "none");
                    this.lblShowMsg.Style.Add("display", "none");
                    this.lblErrormsg.Style.Add("display", "none");
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // Users always go through the stored permissions. If the lookup finds no row
                    // or fails, UVIEW is "False" and the denial message is shown.
                    this.CheckPermission();
                    if (this.ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        btnAllImport.Visible = true;
                        txtSerachDate.Text = string.Empty;
                        // Here the grid binds before BindSearchMonth, so ddlMonthSearch has no
                        // items yet. Its SelectedIndex is -1, and the first listing carries no
                        // month filter.
                        this.BindGrdShowChequeBounceDetail();

                        this.light.Style.Add("display", "none");
                        this.fade.Style.Add("display", "none");
                        this.lblShowMsg.Style.Add("display", "none");
                        this.lblErrormsg.Style.Add("display", "none");
                        BindSearchMonth();
                    }
                    else
                    {
                        this.light.Style.Add("display", "none");
                        this.fade.Style.Add("display", "none");
                        this.lblShowMsg.Style.Add("display", "none");
                        this.lblErrormsg.Style.Add("display", "none");
                        this.lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
            }
        }
        else
        {
            // Passing true ends the response, so nothing after the redirect runs for a request
            // without a UserID.
            Response.Redirect("~/Login.aspx", true);
        }
    }

    /// <summary>
    /// Reads the branch type through the master-data procedure. Branchtype stays empty when no row
    /// comes back, and Page_Load then treats the branch as not College.
    /// </summary>
    protected void GetInstututionType()
    {
        Branchtype = string.Empty;

        SmsServicesClient ObjDALData = new SmsServicesClient();

        System.Collections.Hashtable htable = new System.Collections.Hashtable();
        DataTable dt = new DataTable();
        htable.Add("Identity", "GetBranchType");
        dt = ObjDALData.GetTable("USP_masterBindData", htable);

        if (dt.Rows.Count > 0)
        {
            Branchtype = dt.Rows[0]["BranchType"].ToString();
        }
    }

    /// <summary>
    /// Loads the five rights flags for the OnlineFeeLog menu from the login procedure, using the
    /// session's user name and password. Each flag is stored as the row's text; Page_Load compares
    /// UVIEW with "True". When no row comes back, or on any exception, every flag is set to
    /// "False". On an exception the message also goes to lblErrormsg.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            SmsServicesClient ObjDALData = new SmsServicesClient();
            System.Collections.Hashtable htable = new System.Collections.Hashtable();
            DataTable dt = new DataTable();
            htable.Add("Identity", "CheckPermission");
            htable.Add("UserName", Session["UserName"]);
            htable.Add("Password", Session["Password"]);
            htable.Add("MenuName", "OnlineFeeLog");
            dt = ObjDALData.GetTable("USP_login", htable);
            if (dt.Rows.Count > 0)
            {
                this.ViewState["UADD"] = dt.Rows[0]["UADD"].ToString();
                this.ViewState["UDELETE"] = dt.Rows[0]["UDELETE"].ToString();
                this.ViewState["UEDIT"] = dt.Rows[0]["UEDIT"].ToString();
                this.ViewState["UPRINT"] = dt.Rows[0]["UPRINT"].ToString();
                this.ViewState["UVIEW"] = dt.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                this.ViewState["UADD"] = "False";
                this.ViewState["UDELETE"] = "False";
                this.ViewState["UEDIT"] = "False";
                this.ViewState["UPRINT"] = "False";
                this.ViewState["UVIEW"] = "False";
            }
            ObjDALData = null;
            htable = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            this.lblErrormsg.ForeColor = System.Drawing.Color.Red;
            this.lblErrormsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Fetches one page of log entries and rebinds the grid. The request carries the financial year
    /// and the session ID, the page number, the search text, the date box text, an optional status
    /// and an optional month. Exceptions leave the grid as it was and put the message in
    /// lblErrormsg.
    /// </summary>
    private void BindGrdShowChequeBounceDetail()

    {
        try
        {
            SmsServicesClient ObjDALData = new SmsServicesClient();
            System.Collections.Hashtable htable = new System.Collections.Hashtable();
            DataSet ds = new DataSet();


            htable.Add("FY", Session["FY"]);
            htable.Add("FYID", Session["ID"]);

            // A typed page number takes precedence over ViewState, and a blank box or 0 falls back
            // to ViewState["PageNumber"]. Non-numeric text makes Convert.ToInt32 throw, and the
            // catch below shows the message instead of rebinding.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                htable.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                htable.Add("PageNumber", Convert.ToInt32(this.ViewState["PageNumber"]));
            }

            // The one search box is sent as search, txnid and AdmissionNo alike, so the same text
            // reaches all three parameters.
            htable.Add("search", txtSearchStudentName.Text.Trim());
            htable.Add("txnid", txtSearchStudentName.Text.Trim());
            htable.Add("AdmissionNo", txtSearchStudentName.Text.Trim());
            htable.Add("ReceiptDate", txtSerachDate.Text.Trim());
            // Status is sent only when a radio button is ticked. With neither ticked, the key is
            // absent from the hashtable.
            if (rbPending.Checked == true)
            {
                htable.Add("Status", "Pending");
            }
            else if (rbsuccess.Checked == true)
            {
                htable.Add("Status", "Success");
            }

            // Index 0 is the Select row that BindSearchMonth inserts, so the month filter starts
            // at index 1. An unbound list has SelectedIndex -1, which also skips the filter.
            if (ddlMonthSearch.SelectedIndex > 0)
            {
                htable.Add("MonthsSearch", Convert.ToInt32(ddlMonthSearch.SelectedValue));
            }
            htable.Add("Identity", "GridBind");
            ds = ObjDALData.GetDataset("Usp_tblOnlineFeeLog", htable);
            // Only the first table's rows are tested. The grid is given the whole DataSet, and
            // with no DataMember set it binds that same first table.
            if (ds.Tables[0].Rows.Count > 0)
            {
                grdShowChequeBounceDetail.DataSource = ds;
                grdShowChequeBounceDetail.DataBind();
                // The count column of the first row is read as the total record count across all
                // pages. btnGo_Click and imgNext_Click page from the copy kept in ViewState.
                lblRecordCount.Text = ds.Tables[0].Rows[0]["count"].ToString();

                this.ViewState["CountRecord"] = ds.Tables[0].Rows[0]["count"];
            }
            else
            {
                // Binding the empty result still clears the rows left from a previous search. The
                // count is reset to 0, so paging sees no records.
                grdShowChequeBounceDetail.DataSource = ds;
                grdShowChequeBounceDetail.DataBind();
                lblRecordCount.Text = "0";
                this.ViewState["CountRecord"] = 0;
            }
            ObjDALData = null;
            htable = null;
            ds = null;

        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }


    /// <summary>
    /// Jumps to the typed page when it is in range, taking ten rows per page. With CountRecord 23,
    /// 23 / 10 = 2.3 rounds up to 3, so pages 1 to 3 load and page 4 is ignored without any
    /// message.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        // The error label is made visible first, so the blank-or-zero message, or any exception
        // text, actually shows.
        lblErrormsg.Style.Add("display", "block");
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                double p = Convert.ToDouble(this.ViewState["CountRecord"]) / 10;
                double pp = Math.Ceiling(p);
                // The typed text is converted to an int here. Text that is not a number throws
                // into the catch, which shows the exception message.
                if (pp >= Convert.ToInt32(txtPageNo.Text))
                {
                    this.ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    this.BindGrdShowChequeBounceDetail();
                }
            }
            else
            {
                // Blank or 0 input shows an overlay message instead of loading a page.
                lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }

        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }

    }
    
    /// <summary>
    /// A new search always starts at page 1. Clearing txtPageNo matters because
    /// BindGrdShowChequeBounceDetail prefers that box over ViewState.
    /// </summary>
    protected void imgbtnSearch_Click(object sender, ImageClickEventArgs e)
    {
        this.ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        try
        {
            this.BindGrdShowChequeBounceDetail();
        }

        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Hides the detail popup and the overlay, then rebinds so that changes made in the popup
    /// appear in the list.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        this.light.Style.Add("display", "none");
        this.fade.Style.Add("display", "none");
        this.lblShowMsg.Style.Add("display", "none");
        this.lblErrormsg.Style.Add("display", "none");
        this.BindGrdShowChequeBounceDetail();

    }

    private void Clear()
    {
        lblErrormsg.Style.Add("display", "none");
    }

    /// <summary>
    /// Closes the Div1 popup that the Edites row command opens, together with its overlay, without
    /// rebinding the grid.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        Div1.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        this.lblShowMsg.Style.Add("display", "none");
        this.lblErrormsg.Style.Add("display", "none");
    }




    /// <summary>
    /// Steps back one page unless already on page 1.
    /// </summary>
    protected void imgPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblErrormsg.Style.Add("display", "none");
        try
        {
            // txtPageNo is cleared first so that the decremented ViewState value is the page
            // BindGrdShowChequeBounceDetail uses.
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(this.ViewState["PageNumber"]) > 1)
            {
                this.ViewState["PageNumber"] = Convert.ToInt32(this.ViewState["PageNumber"]) - 1;
                this.BindGrdShowChequeBounceDetail();
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }

    protected void imgNext_Click(object sender, ImageClickEventArgs e)
    {
        lblErrormsg.Style.Add("display", "none");
        try
        {

            // txtPageNo is cleared so that the ViewState page number, not a stale typed value,
            // drives the next bind.
            txtPageNo.Text = string.Empty;
            double p = Convert.ToDouble(this.ViewState["CountRecord"]) / Convert.ToDouble(this.ViewState["PageNumber"]);
            double pp = Math.Ceiling(p);
            if (pp > 10)
            {
                this.ViewState["PageNumber"] = Convert.ToInt32(this.ViewState["PageNumber"]) + 1;
                this.BindGrdShowChequeBounceDetail();
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    public void GetCredentials()
    {

    }

    /// <summary>
    /// Queues a browser alert for the next render. msg is placed inside a single-quoted script
    /// literal exactly as given, so callers must pass text with no single quote or line break.
    /// </summary>
    private void ShowMessage(string msg)
    {

        string message = "alert('" + msg + "');";
        // Scripts are keyed by type and key. A second ShowMessage in the same request reuses the
        // key "Confirmation", so only the first alert is emitted.
        System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", message, true);


    }

    /// <summary>
    /// Fills the detail popup for one log entry and sets up the state later actions depend on.
    /// ViewState["ID"] is read by btnSave_Click, btnImport_Click and ImportClick. The Session
    /// values for branch, year, admission, receipt date, months and amount are read by SaveFee.
    /// Table 1 of the result feeds the month grid that IsmonthBind reads later.
    /// </summary>
    private void GetData(int ID)
    {

        SmsServicesClient ObjDALData = new SmsServicesClient();
        System.Collections.Hashtable htable = new System.Collections.Hashtable();
        DataSet ds = new DataSet();

        htable.Add("ID", ID);
        // Session["FY"] must already be set, because it is read with ToString. It is then replaced
        // by the FY of the loaded row.
        htable.Add("FY", Session["FY"].ToString());
        this.ViewState["ID"] = Convert.ToString(ID);
        htable.Add("Identity", "GetData");
        ds = ObjDALData.GetDataset("Usp_Parent", htable);

        if (ds.Tables[0].Rows.Count > 0)
        {
            lbltxnid.Text = ds.Tables[0].Rows[0]["txnid"].ToString();
            TRANSACTIONSTATUS.Text = ds.Tables[0].Rows[0]["status"].ToString();
            lblmercid.Text = ds.Tables[0].Rows[0]["MerchantId"].ToString();
            lblmerchant_txnId.Text = ds.Tables[0].Rows[0]["Mihpayid"].ToString();
            privatekey.Text = ds.Tables[0].Rows[0]["PrivateKey"].ToString();
            // These Session entries overwrite whatever the previously opened entry stored, so
            // SaveFee always works on the entry opened most recently.
            Session["BranchiD"] = ds.Tables[0].Rows[0]["BranchiD"].ToString();
            Session["FY"] = ds.Tables[0].Rows[0]["FY"].ToString();
            Session["Admissionid"] = ds.Tables[0].Rows[0]["Admissionid"].ToString();
            Session["Receiptdate"] = ds.Tables[0].Rows[0]["Reciptdate"].ToString();
            Session["Month"] = ds.Tables[0].Rows[0]["Months"].ToString();
            txtmnth.Text = ds.Tables[0].Rows[0]["Months"].ToString();
            Session["Amount"] = ds.Tables[0].Rows[0]["Amount"].ToString();
            txtamount.Text = ds.Tables[0].Rows[0]["Amount"].ToString();

            string status = Convert.ToString(ds.Tables[0].Rows[0]["status"]);
            // Import is enabled only when the stored status is exactly "SUCCESS". Any other text,
            // including other casing, disables the button.
            if (status == "SUCCESS")
            {
                btnImport.Enabled = true;
            }
            else
            {
                btnImport.Enabled = false;
            }

            if (ds.Tables[0].Rows.Count > 0)
            {
                // Table 1 holds the month rows for the popup grid, so the procedure must return a
                // second table whenever table 0 has a row.
                Gridviewmonth.DataSource = ds.Tables[1];
                Gridviewmonth.DataBind();
            }
        }

        // This runs even when no row was found. The remaining-month list is then rebuilt from
        // whatever admission is already in Session.
        GetFeeRemainingMonth();
    }

    public void GetResponseAtom()
    {
        string merchandid = "YOUR_MERCHANT_ID";
        string transactionid = "DEMO18122019040200";
        string amount = "6940.00";
        string transactiondate = "2019-12-18";


        //Setting SSL Enabled HTTP      
        System.Net.ServicePointManager.Expect100Continue = true;
        System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Ssl3 | System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
        // The verify URL from app settings is resolved against the current request URL. A relative
        // setting therefore points back to this site, and an absolute one is used unchanged.
        System.Net.HttpWebRequest _azampHttpWebRequest = (System.Net.HttpWebRequest)(System.Net.WebRequest.Create(new Uri(Request.Url, ConfigurationManager.AppSettings["AtomVerifyUrl"])));

        // Each field is URL-escaped and joined as form data. ASCII encoding is enough because
        // escaped text contains only ASCII characters.
        string _azampData = "merchantid=" + System.Uri.EscapeDataString(merchandid.ToString());
        _azampData += "&merchanttxnid=" + System.Uri.EscapeDataString(transactionid.ToString());
        _azampData += "&amt=" + System.Uri.EscapeDataString(amount.ToString());
        _azampData += "&tdate=" + System.Uri.EscapeDataString(transactiondate.ToString());

        //converting Data in bytes

        byte[] _bytedata = System.Text.Encoding.ASCII.GetBytes(_azampData);

        //Setting HTTP Requesst Method Type

        _azampHttpWebRequest.Method = "POST";
        _azampHttpWebRequest.ContentType = "application/x-www-form-urlencoded";
        // ContentLength must equal the byte count written to the request stream below, or the
        // request fails.
        _azampHttpWebRequest.ContentLength = _bytedata.Length;


        //Setting Byte Data into Response Stream

        using (System.IO.Stream _responseStream = _azampHttpWebRequest.GetRequestStream())
        {
            _responseStream.Write(_bytedata, 0, _bytedata.Length);
        }

        //Getting Response from Atom File

        System.Net.HttpWebResponse _azampHttpWebResponse = (System.Net.HttpWebResponse)_azampHttpWebRequest.GetResponse();

        //Reading Result Response

        string responsedoc = new System.IO.StreamReader(_azampHttpWebResponse.GetResponseStream()).ReadToEnd();
        _azampHttpWebResponse.Close();

        //parsing XML

        System.IO.StringReader xml = new System.IO.StringReader(responsedoc);
        DataSet ds = new DataSet();
        // ReadXml turns the XML reply into tables. The first table's first row supplies every
        // field read below, and a reply with no rows throws on Rows[0].
        ds.ReadXml(xml);
        DataTable dtr = new DataTable();
        dtr = ds.Tables[0];
        TRANSACTIONSTATUS.Text = dtr.Rows[0]["VERIFIED"].ToString();
        CUSTOMVAR.Text = dtr.Rows[0]["UDF9"].ToString();
        Bankname.Text = dtr.Rows[0]["bankname"].ToString();
        CARDTYPE.Text = dtr.Rows[0]["discriminator"].ToString();
        TRANSACTIONTIME.Text = dtr.Rows[0]["TxnDate"].ToString();
        ApTxtid.Text = dtr.Rows[0]["atomtxnId"].ToString();
        TRANSACTIONPAYMENTSTATUS.Text = dtr.Rows[0]["VERIFIED"].ToString();
        // The status label is compared as the exact text SUCCESS to choose green or red.
        if (TRANSACTIONSTATUS.Text == "SUCCESS")
        {
            TRANSACTIONPAYMENTSTATUS.ForeColor = System.Drawing.Color.LightGreen;
        }
        else
        {
            TRANSACTIONPAYMENTSTATUS.ForeColor = System.Drawing.Color.Red;
        }
        BILLEDAMOUNT.Text = dtr.Rows[0]["AMT"].ToString();
    }

    /// <summary>
    /// Saves a fee through the FeeSave action. Student, date, months and amount come from the
    /// Session values GetData stored, and the payment fields come from the popup labels. A positive
    /// return ID is kept in ViewState["FeeID"]. The finally block clears the mihpayid and FeeType
    /// session entries on every path, including the early return and exceptions.
    /// </summary>
    private void SaveFee()
    {
        try
        {
            SmsServicesClient ObjDALData = new SmsServicesClient();
            System.Collections.Hashtable htable = new System.Collections.Hashtable();
            DataSet ds = new DataSet();
            htable.Add("FY", Session["FY"]);
            htable.Add("BranchID", Session["Branchid"]);
            htable.Add("AdmissionID", Session["AdmissionID"].ToString());
            htable.Add("ReceiptDate", Session["Receiptdate"].ToString());
            // Amounts are rounded to whole units with Math.Round's default half-to-even rule, so
            // 1234.5 becomes 1234 and 1235.5 becomes 1236.
            htable.Add("PayableAmount", Math.Round(Convert.ToDouble(Session["Amount"].ToString().Trim()), 0));
            htable.Add("Months", Session["Month"].ToString());
            htable.Add("Identity", "FeeSave");
            htable.Add("FeeType", "Regular");
            htable.Add("mihpayid", lblmercid.Text.ToString());
            htable.Add("mode", "Online");
            htable.Add("status", TRANSACTIONPAYMENTSTATUS.Text.ToString());
            // The stored txnid is the label's transaction ID with PP in front of it.
            htable.Add("txnid", "PP" + ApTxtid.Text.ToString());
            htable.Add("amount", Math.Round(Convert.ToDouble(Session["Amount"].ToString().Trim()), 0));
            htable.Add("Error", TRANSACTIONPAYMENTSTATUS.Text.ToString());
            htable.Add("PG_TYPE", TRANSACTIONPAYMENTSTATUS.Text.ToString());
            htable.Add("bank_ref_num", TRANSACTIONPAYMENTSTATUS.Text.ToString());
            htable.Add("unmappedstatus", TRANSACTIONPAYMENTSTATUS.Text.ToString());
            htable.Add("bankcode", TRANSACTIONPAYMENTSTATUS.Text.ToString());
            htable.Add("Paystatus", TRANSACTIONPAYMENTSTATUS.Text.ToString());

            int result = Convert.ToInt32(ObjDALData.GetExecuteQueryWithReturnID("USP_Parent", htable));

            if (result > 0)
            {
                this.ViewState["FeeID"] = result;
                if (this.ViewState["Active"].ToString().ToUpper() == "YES")
                {
                }
                Session["FeeType"] = null;

            }
            else
            {

                Session["FeeType"] = null;
                return;
            }
            ObjDALData = null;
            htable = null;
        }
        catch (Exception ex)
        {

        }
        finally
        {
            Session["mihpayid"] = null;
            Session["FeeType"] = null;
        }

    }


    /// <summary>
    /// Writes the verify-reply labels (bank name, card type, status text and the gateway
    /// transaction ID) back to the log row with the given ID through the UpdateLog action. Those
    /// labels must be filled first, as GetResponseAtom does.
    /// </summary>
    private void UpdateResponse(int ID)
    {
        try
        {
            SmsServicesClient ObjDALData = new SmsServicesClient();
            System.Collections.Hashtable htable = new System.Collections.Hashtable();
            DataSet ds = new DataSet();

            htable.Add("ID", ID);
            htable.Add("Identity", "UpdateLog");
            htable.Add("PG_TYPE", Bankname.Text.ToString());
            htable.Add("mode", CARDTYPE.Text.ToString());
            htable.Add("Error", TRANSACTIONPAYMENTSTATUS.Text.ToString());
            htable.Add("Txnid", ApTxtid.Text.ToString());
            ObjDALData.GetExecuteQuery("USP_Parent", htable);
            ObjDALData = null;
            htable = null;
        }
        catch (Exception ex)
        {

        }

    }
    /// <summary>
    /// Switching the status filter restarts at page 1. The string "1" works because readers convert
    /// it with Convert.ToInt32. txtPageNo is not cleared here, so a typed page number still takes
    /// precedence.
    /// </summary>
    protected void rbsuccess_CheckedChanged(object sender, EventArgs e)
    {
        this.ViewState["PageNumber"] = "1";
        this.BindGrdShowChequeBounceDetail();
    }

    /// <summary>
    /// Besides rebinding, the pending view shows the bulk-import and status-refresh buttons.
    /// </summary>
    protected void rbPending_CheckedChanged(object sender, EventArgs e)
    {
        this.ViewState["PageNumber"] = "1";
        this.BindGrdShowChequeBounceDetail();
        btnAllImport.Visible = true;
        btnStatus.Visible = true;
    }
    /// <summary>
    /// Re-verifies with the gateway every log entry rendered on the current grid page and logs each
    /// reply through SaveFeeT. It then alerts how many replies were parsed and rebinds the grid.
    /// Only the current page's rows are visited, so each other page needs its own run.
    /// </summary>
    protected void btnStatus_Click(object sender, EventArgs e)
    {
        int cnt = 0;

        foreach (GridViewRow row in grdShowChequeBounceDetail.Rows)
        {

            // Data key 0 of each row is the log ID. The Status action uses it to return that
            // entry's merchant, transaction, amount, entry time and status.
            Int32 leaveId = Convert.ToInt32(this.grdShowChequeBounceDetail.DataKeys[row.RowIndex].Values[0].ToString());
            SmsServicesClient objDalData = new SmsServicesClient();
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            DataTable dt = new DataTable();
            ht.Add("ID", leaveId);
            ht.Add("Identity", "Status");
            dt = objDalData.GetTable("Usp_tblOnlineFeeLog", ht);

            if (dt.Rows.Count > 0)
            {
                MerchandID = dt.Rows[0]["MerchantId"].ToString();
                TransactionID = dt.Rows[0]["Mihpayid"].ToString();
                Amount = dt.Rows[0]["Amount"].ToString();
                MTxtId = dt.Rows[0]["Amount"].ToString();
                DateTime Tdate = Convert.ToDateTime(dt.Rows[0]["EntryDateTime"].ToString());
                // The gateway is sent the transaction date as yyyy-MM-dd, so the entry time is
                // reformatted.
                TransactionDate = Tdate.ToString("yyyy-MM-dd");
                StatusNew = dt.Rows[0]["Status"].ToString();
            }
            objDalData = null;
            ht = null;
            dt = null;
            // Entries whose status is FAILED or C are not sent to the gateway.
            if (StatusNew != "FAILED" && StatusNew != "C")
            {


                //Setting SSL Enabled HTTP      
                System.Net.ServicePointManager.Expect100Continue = true;
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Ssl3 | System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
                // As in GetResponseAtom, the verify URL setting is resolved against the current
                // request URL.
                System.Net.HttpWebRequest _azampHttpWebRequest = (System.Net.HttpWebRequest)(System.Net.WebRequest.Create(new Uri(Request.Url, ConfigurationManager.AppSettings["AtomVerifyUrl"])));

                // Values are URL-escaped and joined as form fields. ASCII bytes are then enough
                // for the request body.
                string _azampData = "merchantid=" + System.Uri.EscapeDataString(MerchandID.ToString());
                _azampData += "&merchanttxnid=" + System.Uri.EscapeDataString(TransactionID.ToString());
                _azampData += "&amt=" + System.Uri.EscapeDataString(Amount.ToString());
                _azampData += "&tdate=" + System.Uri.EscapeDataString(TransactionDate.ToString());

                //converting Data in bytes

                Byte[] _bytedata = System.Text.Encoding.ASCII.GetBytes(_azampData);

                //Setting HTTP Requesst Method Type

                _azampHttpWebRequest.Method = "POST";
                _azampHttpWebRequest.ContentType = "application/x-www-form-urlencoded";
                // ContentLength must match the bytes written to the request stream just below.
                _azampHttpWebRequest.ContentLength = _bytedata.Length;


                //Setting Byte Data into Response Stream

                using (Stream _responseStream = _azampHttpWebRequest.GetRequestStream())
                {
                    _responseStream.Write(_bytedata, 0, _bytedata.Length);
                }
                using (HttpWebResponse response = (HttpWebResponse)_azampHttpWebRequest.GetResponse())
                using (Stream stream = response.GetResponseStream())
                using (StreamReader reader = new StreamReader(stream))
                {
                    // Read and process response here
                    string responseData = reader.ReadToEnd().Trim();
                    Console.WriteLine("Response: " + responseData);

                    // Parse XML response
                    try
                    {
                        StringReader xmlReader = new StringReader(responseData);
                        DataSet ds = new DataSet();
                        // ReadXml builds tables from the XML reply. The first table's first row
                        // supplies atomtxnId, AMT and VERIFIED.
                        ds.ReadXml(xmlReader);
                        DataTable dt1 = ds.Tables[0];

                        if (dt1.Rows.Count > 0)
                        {
                            atomtxnId = dt1.Rows[0]["atomtxnId"].ToString();
                            AtomAmount = dt1.Rows[0]["AMT"].ToString();
                            AtomStatusNew = dt1.Rows[0]["VERIFIED"].ToString();
                            // SaveFeeT reads these fields, so they must be set before the call.
                            // cnt counts every parsed reply, whatever VERIFIED says.
                            SaveFeeT();
                            cnt++;
                        }
                    }
                    catch (Exception ex)
                    {
                        // A reply that is not readable XML, or that lacks these columns, is only
                        // written to the console, and the loop moves on to the next row.
                        Console.WriteLine("Error parsing XML: " + ex.Message);
                    }
                }

            }

        }

        // The count is escaped for the single-quoted alert literal before being embedded. With no
        // parsed reply at all, a no-record alert is shown instead.
        if (cnt > 0)
        {
            // Display success message
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(@"alert('");
            sb.Append("Total Update successfull :- " + (cnt.ToString()).Replace("\n", @"\n").Replace("\r", "").Replace("'", @"\'"));
            sb.Append(@"');");
            System.Web.UI.ScriptManager.RegisterStartupScript(Page, this.GetType(), "showalert", sb.ToString(), true);
        }
        else
        {
            System.Web.UI.ScriptManager.RegisterStartupScript((Page)this, this.GetType(),
      "alertMessage", "alert('Update Status No record Found !!!');", true);
        }

        // Ensure this method is called outside the loop to refresh the grid
        BindGrdShowChequeBounceDetail();
    }
    protected void grdShowChequeBounceDetail_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            DataRowView rowView = (DataRowView)e.Row.DataItem;

        }



    }
    protected void btnAllImport_Click(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Binds the month master list into the month grid. An empty result or an exception leaves the
    /// grid as it was.
    /// </summary>
    private void BinDmonth()
    {
        try
        {

            SmsServicesClient ObjDALData = new SmsServicesClient();
            Hashtable htable = new Hashtable();

            DataTable dt = new DataTable();



            htable.Add("Identity", "Bindmonthid");
            dt = ObjDALData.GetTable("Usp_mstArea", htable);

            if (dt.Rows.Count > 0)
            {
                Gridviewmonth.DataSource = dt;
                Gridviewmonth.DataBind();
            }

        }
        catch (Exception ExecptionObj)
        {

        }
    }
    /// <summary>
    /// Edites opens the detail popup and loads the clicked log ID. Import runs Monthvalidationcheck
    /// and then its own duplicate checks and save for the same ID.
    /// </summary>
    protected void grdShowChequeBounceDetail_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edites")
        {
            Div1.Style.Add("display", "block");

            fade.Style.Add("display", "block");

            string id = e.CommandArgument.ToString();
            this.GetData(Convert.ToInt32(id));

        }

        if (e.CommandName == "Import")
        {
            string id = e.CommandArgument.ToString();
            using (MySqlConnection con = new MySqlConnection(ConfigurationManager.ConnectionStrings["myConnectionString"].ConnectionString))
            {
                // ViewState["ID"] must be set before Monthvalidationcheck, because the ImportClick
                // it may call reads the ID from there. Monthvalidationcheck takes the admission
                // from Session and the months from txtmnth, both of which GetData fills.
                this.ViewState["ID"] = id;
                Monthvalidationcheck();

                string branch = string.Empty;
                string FY = string.Empty;
                string admissionid = string.Empty;
                string months = string.Empty;

                string merchantid = string.Empty;
                string Mihpayid = string.Empty;
                string txnid = string.Empty;
                string Amount = string.Empty;
                string Reciptdate = string.Empty;

                SmsServicesClient ObjDALData = new SmsServicesClient();
                System.Collections.Hashtable htable = new System.Collections.Hashtable();
                DataTable dt = new DataTable();
                htable.Add("ID", id);
                htable.Add("Identity", "Status");
                // When the Status action returns no row, every value stays empty and the queries
                // below run with empty parameters.
                dt = ObjDALData.GetTable("Usp_tblOnlineFeeLog", htable);

                if (dt.Rows.Count > 0)
                {
                    merchantid = dt.Rows[0]["MerchantId"].ToString();
                    Mihpayid = dt.Rows[0]["Mihpayid"].ToString();
                    txnid = dt.Rows[0]["txnid"].ToString();
                    Amount = dt.Rows[0]["Amount"].ToString();
                    DateTime tdate = Convert.ToDateTime(dt.Rows[0]["EntryDateTime"].ToString());
                    Reciptdate = tdate.ToString("yyyy-MM-dd");
                    months = dt.Rows[0]["months"].ToString();
                    branch = dt.Rows[0]["BranchID"].ToString();
                    FY = dt.Rows[0]["Fy"].ToString();
                    admissionid = dt.Rows[0]["admissionid"].ToString();
                }
                ObjDALData = null;
                htable = null;
                dt = null;
                // First duplicate check: a fee row with the same year, admission and transaction
                // ID means this payment is already recorded, and the alert at the end is shown.
                MySqlCommand cmd = new MySqlCommand("select * from PELDERIX_tblFee where  fy=@FY and admissionid=@AdmissionID and TxnId = @TxnId ", con);
                cmd.Parameters.AddWithValue("@FY", FY);
                cmd.Parameters.AddWithValue("@AdmissionID", admissionid);
                cmd.Parameters.AddWithValue("@TxnId", txnid);
                MySqlDataAdapter ad = new MySqlDataAdapter(cmd);
                DataSet ds = new DataSet();
                ad.Fill(ds);
                DataTable dt1 = new DataTable();
                dt1 = ds.Tables[0];
                if (ds.Tables[0].Rows.Count == 0)
                {
                    MySqlCommand cmd1 = new MySqlCommand(string.Empty, con);
                    // Second check: any regular-fee receipt month among the log's comma-separated
                    // months, for that student and year, blocks the import. AddMonthParameters
                    // keeps the IN list parameterised, so months "4,5" give IN (@Month0,@Month1).
                    cmd1.CommandText = "select * from PELDERIX_tblFeeReceiptMonth where  feetype='Regular' and fy=@FY and admissionid=@AdmissionID and  FeeMonthID IN (" + AddMonthParameters(cmd1, months) + ")";
                    cmd1.Parameters.AddWithValue("@FY", FY);
                    cmd1.Parameters.AddWithValue("@AdmissionID", admissionid);
                    MySqlDataAdapter ad1 = new MySqlDataAdapter(cmd1);
                    DataSet ds1 = new DataSet();
                    ad1.Fill(ds1);
                    DataTable dt2 = new DataTable();
                    dt2 = ds1.Tables[0];
                    if (ds1.Tables[0].Rows.Count == 0)
                    {
                        MySqlCommand cmd2 = new MySqlCommand("USP_Parent", con);
                        try
                        {
                            cmd2.CommandType = System.Data.CommandType.StoredProcedure;
                            cmd2.Parameters.Add(new MySqlParameter("FY", FY));
                            cmd2.Parameters.Add(new MySqlParameter("BranchID", branch));
                            cmd2.Parameters.Add(new MySqlParameter("AdmissionID", admissionid));
                            cmd2.Parameters.Add(new MySqlParameter("PayMonth", months));
                            // The entry date, kept as yyyy-MM-dd, is parsed back and sent as
                            // dd-MM-yyyy text.
                            DateTime dt3 = Convert.ToDateTime(Reciptdate);
                            cmd2.Parameters.Add(new MySqlParameter("ReceiptDate", dt3.ToString("dd-MM-yyyy")));
                            cmd2.Parameters.Add(new MySqlParameter("PayableAmount", Amount));
                            cmd2.Parameters.Add(new MySqlParameter("Months", months));
                            cmd2.Parameters.Add(new MySqlParameter("Identity", "FeeSave"));
                            cmd2.Parameters.Add(new MySqlParameter("FeeType", "Regular"));
                            cmd2.Parameters.Add(new MySqlParameter("mihpayid", Mihpayid));
                            cmd2.Parameters.Add(new MySqlParameter("mode", "Online"));
                            // The receipt is always saved as SUCCESS with placeholder gateway
                            // fields. PayMonth, Months and MonthIDs all carry the same month list.
                            cmd2.Parameters.Add(new MySqlParameter("status", "SUCCESS"));
                            cmd2.Parameters.Add(new MySqlParameter("txnid", txnid));
                            cmd2.Parameters.Add(new MySqlParameter("amount", Amount));
                            cmd2.Parameters.Add(new MySqlParameter("Error", "-"));
                            cmd2.Parameters.Add(new MySqlParameter("PG_TYPE", "-"));
                            cmd2.Parameters.Add(new MySqlParameter("bank_ref_num", "Ok"));
                            cmd2.Parameters.Add(new MySqlParameter("unmappedstatus", "-"));
                            cmd2.Parameters.Add(new MySqlParameter("bankcode", "-"));
                            cmd2.Parameters.Add(new MySqlParameter("Paystatus", "SUCCESS"));
                            cmd2.Parameters.Add(new MySqlParameter("MonthIDs", months));
                            cmd2.Parameters.Add(new MySqlParameter("MerchantId", merchantid));
                            cmd2.Parameters.Add(new MySqlParameter("PrivateKey", ""));
                            // flag1 records whether the connection was already open. The
                            // connection is opened when it was not, and closed here only if it had
                            // been open before. The finally block closes it on every path anyway.
                            bool flag1 = con.State == ConnectionState.Open;
                            if (!flag1)
                                con.Open();
                            BusinessLayer.BusinessImplementation.SmsBusiness.AddOmittedParameters(cmd2);
                            object obj = cmd2.ExecuteNonQuery();
                            if (flag1)
                                con.Close();
                        }
                        catch (Exception ex)
                        {
                            // Quotes are stripped from the error text so it can sit inside the
                            // alert literal. Returning here skips the status update, so the log
                            // row keeps its old status.
                            ScriptManager.RegisterStartupScript(Page, this.GetType(),
                              "alertMessage", "alert('" + ex.Message.Replace("'", "").Replace("\"", "") + "');", true);
                            return;
                        }
                        finally
                        {
                            if (con != null)
                            {
                                con.Close();
                            }
                        }

                        // This runs only after FeeSave succeeded. The finally block above has
                        // closed the connection, so flag2 is false and the connection is reopened
                        // for this update.
                        MySqlCommand cmd3 = new MySqlCommand("Update pelderix_tblonlinefeelog Set Status='SUCCESS' where ID= @ID ", con);
                        cmd3.Parameters.AddWithValue("@ID", id);
                        bool flag2 = con.State == ConnectionState.Open;
                        if (!flag2)
                            con.Open();
                        object obj1 = cmd3.ExecuteNonQuery();
                        if (flag2)
                            con.Close();
                    }
                    else
                    {
                        // A receipt already exists for one of these months, so nothing is saved.
                        ScriptManager.RegisterStartupScript(this, this.GetType(),
                           "alertMessage", "alert('Fee for this month already received kindly check your fee entry !!!');", true);
                    }
                }
                else
                {
                    // The transaction ID is already in the fee table, so nothing is saved.
                    ScriptManager.RegisterStartupScript(this, this.GetType(),
                        "alertMessage", "alert('atom transaction id already exists!!!');", true);
                }
            }
        }
    }

    /// <summary>
    /// Builds ddlSelMonth from the number of fee months still due for the session admission in the
    /// STUFY year. Each item runs from the first due month up to Mar, and its value is the number
    /// of months it covers. With Months 3 the items are Jan (1), Jan-Feb (2) and Jan-Mar (3). The
    /// first due month is the one that leaves exactly Months months up to Mar, with Apr giving 12.
    /// </summary>
    private void GetFeeRemainingMonth()
    {
        try
        {


            SmsServicesClient ObjDALData = new SmsServicesClient();
            System.Collections.Hashtable htable = new System.Collections.Hashtable();
            DataTable dt = new DataTable();
            htable.Add("Identity", "GetFeeRemainingMonth");
            htable.Add("AdmissionID", Session["AdmissionID"]);
            htable.Add("FY", Session["STUFY"]);
            htable.Add("FeeType", "Regular");
            if (TList != null && TList != "")
            {
                htable.Add("MonthIDs", TList);
            }
            dt = ObjDALData.GetTable("USP_Parent", htable);

            List<ListItem> listMonths = new List<ListItem>();
            // An empty result makes Rows[0] throw, and the catch leaves ddlSelMonth as it was.
            Months = Convert.ToInt32(dt.Rows[0]["Months"]);

            if (Months == 12)
            {
                listMonths.Add(new ListItem() { Text = "Apr", Value = "1" });
                listMonths.Add(new ListItem() { Text = "Apr-May", Value = "2" });
                listMonths.Add(new ListItem() { Text = "Apr-Jun", Value = "3" });
                listMonths.Add(new ListItem() { Text = "Apr-Jul", Value = "4" });
                listMonths.Add(new ListItem() { Text = "Apr-Aug", Value = "5" });
                listMonths.Add(new ListItem() { Text = "Apr-Sep", Value = "6" });
                listMonths.Add(new ListItem() { Text = "Apr-Oct", Value = "7" });
                listMonths.Add(new ListItem() { Text = "Apr-Nov", Value = "8" });
                listMonths.Add(new ListItem() { Text = "Apr-Dec", Value = "9" });
                listMonths.Add(new ListItem() { Text = "Apr-Jan", Value = "10" });
                listMonths.Add(new ListItem() { Text = "Apr-Feb", Value = "11" });
                listMonths.Add(new ListItem() { Text = "Apr-Mar", Value = "12" });

            }
            else if (Months == 11)
            {
                listMonths.Add(new ListItem() { Text = "May", Value = "1" });
                listMonths.Add(new ListItem() { Text = "May-Jun", Value = "2" });
                listMonths.Add(new ListItem() { Text = "May-Jul", Value = "3" });
                listMonths.Add(new ListItem() { Text = "May-Aug", Value = "4" });
                listMonths.Add(new ListItem() { Text = "May-Sep", Value = "5" });
                listMonths.Add(new ListItem() { Text = "May-Oct", Value = "6" });
                listMonths.Add(new ListItem() { Text = "May-Nov", Value = "7" });
                listMonths.Add(new ListItem() { Text = "May-Dec", Value = "8" });
                listMonths.Add(new ListItem() { Text = "May-Jan", Value = "9" });
                listMonths.Add(new ListItem() { Text = "May-Feb", Value = "10" });
                listMonths.Add(new ListItem() { Text = "May-Mar", Value = "11" });


            }
            else if (Months == 10)
            {
                listMonths.Add(new ListItem() { Text = "Jun", Value = "1" });
                listMonths.Add(new ListItem() { Text = "Jun-Jul", Value = "2" });
                listMonths.Add(new ListItem() { Text = "Jun-Aug", Value = "3" });
                listMonths.Add(new ListItem() { Text = "Jun-Sep", Value = "4" });
                listMonths.Add(new ListItem() { Text = "Jun-Oct", Value = "5" });
                listMonths.Add(new ListItem() { Text = "Jun-Nov", Value = "6" });
                listMonths.Add(new ListItem() { Text = "Jun-Dec", Value = "7" });
                listMonths.Add(new ListItem() { Text = "Jun-Jan", Value = "8" });
                listMonths.Add(new ListItem() { Text = "Jun-Feb", Value = "9" });
                listMonths.Add(new ListItem() { Text = "Jun-Mar", Value = "10" });

            }
            else if (Months == 9)
            {
                listMonths.Add(new ListItem() { Text = "Jul", Value = "1" });
                listMonths.Add(new ListItem() { Text = "Jul-Aug", Value = "2" });
                listMonths.Add(new ListItem() { Text = "Jul-Sep", Value = "3" });
                listMonths.Add(new ListItem() { Text = "Jul-Oct", Value = "4" });
                listMonths.Add(new ListItem() { Text = "Jul-Nov", Value = "5" });
                listMonths.Add(new ListItem() { Text = "Jul-Dec", Value = "6" });
                listMonths.Add(new ListItem() { Text = "Jul-Jan", Value = "7" });
                listMonths.Add(new ListItem() { Text = "Jul-Feb", Value = "8" });
                listMonths.Add(new ListItem() { Text = "Jul-Mar", Value = "9" });
            }
            else if (Months == 8)
            {
                listMonths.Add(new ListItem() { Text = "Aug", Value = "1" });
                listMonths.Add(new ListItem() { Text = "Aug-Sep", Value = "2" });
                listMonths.Add(new ListItem() { Text = "Aug-Oct", Value = "3" });
                listMonths.Add(new ListItem() { Text = "Aug-Nov", Value = "4" });
                listMonths.Add(new ListItem() { Text = "Aug-Dec", Value = "5" });
                listMonths.Add(new ListItem() { Text = "Aug-Jan", Value = "6" });
                listMonths.Add(new ListItem() { Text = "Aug-Feb", Value = "7" });
                listMonths.Add(new ListItem() { Text = "Aug-Mar", Value = "8" });

            }
            else if (Months == 7)
            {
                listMonths.Add(new ListItem() { Text = "Sep", Value = "1" });
                listMonths.Add(new ListItem() { Text = "Sep-Oct", Value = "2" });
                listMonths.Add(new ListItem() { Text = "Sep-Nov", Value = "3" });
                listMonths.Add(new ListItem() { Text = "Sep-Dec", Value = "4" });
                listMonths.Add(new ListItem() { Text = "Sep-Jan", Value = "5" });
                listMonths.Add(new ListItem() { Text = "Sep-Feb", Value = "6" });
                listMonths.Add(new ListItem() { Text = "Sep-Mar", Value = "7" });
            }
            else if (Months == 6)
            {
                listMonths.Add(new ListItem() { Text = "Oct", Value = "1" });
                listMonths.Add(new ListItem() { Text = "Oct-Nov", Value = "2" });
                listMonths.Add(new ListItem() { Text = "Oct-Dec", Value = "3" });
                listMonths.Add(new ListItem() { Text = "Oct-Jan", Value = "4" });
                listMonths.Add(new ListItem() { Text = "Oct-Feb", Value = "5" });
                listMonths.Add(new ListItem() { Text = "Oct-Mar", Value = "6" });
            }
            else if (Months == 5)
            {
                listMonths.Add(new ListItem() { Text = "Nov", Value = "1" });
                listMonths.Add(new ListItem() { Text = "Nov-Dec", Value = "2" });
                listMonths.Add(new ListItem() { Text = "Nov-Jan", Value = "3" });
                listMonths.Add(new ListItem() { Text = "Nov-Feb", Value = "4" });
                listMonths.Add(new ListItem() { Text = "Nov-Mar", Value = "5" });
            }
            else if (Months == 4)
            {
                listMonths.Add(new ListItem() { Text = "Dec", Value = "1" });
                listMonths.Add(new ListItem() { Text = "Dec-Jan", Value = "2" });
                listMonths.Add(new ListItem() { Text = "Dec-Feb", Value = "3" });
                listMonths.Add(new ListItem() { Text = "Dec-Mar", Value = "4" });
            }
            else if (Months == 3)
            {
                listMonths.Add(new ListItem() { Text = "Jan", Value = "1" });
                listMonths.Add(new ListItem() { Text = "Jan-Feb", Value = "2" });
                listMonths.Add(new ListItem() { Text = "Jan-Mar", Value = "3" });
            }
            else if (Months == 2)
            {
                listMonths.Add(new ListItem() { Text = "Feb", Value = "1" });
                listMonths.Add(new ListItem() { Text = "Feb-Mar", Value = "2" });
            }
            else if (Months == 1)
            {
                listMonths.Add(new ListItem() { Text = "Mar", Value = "1" });
            }
            else
            {
                // Any count outside 1 to 12, such as 0, gives a single No Fee item with value 0.
                listMonths.Add(new ListItem() { Text = "No Fee", Value = "0" });
            }

            ddlSelMonth.DataSource = listMonths;
            ddlSelMonth.DataTextField = "Text";
            ddlSelMonth.DataValueField = "Value";
            ddlSelMonth.DataBind();
        }
        catch (Exception ex)
        {

        }
    }

    /// <summary>
    /// Asks the fee procedure for the session student's online regular fees as of now. When the
    /// second table has rows, the TList month list is copied into Session.
    /// </summary>
    private void BindgrdMonthFee()
    {
        try
        {
            if (Session["AdmissionID"] != null && Session["AdmissionID"] != "")
            {

                SmsServicesClient ObjDALData = new SmsServicesClient();
                System.Collections.Hashtable htable = new System.Collections.Hashtable();
                DataSet ds = new DataSet();
                htable.Add("FY", Session["STUFY"]);
                htable.Add("BranchID", Session["STUBranchID"]);
                htable.Add("FFeesRecepitDate", DateTime.Now);
                htable.Add("AdmissionID", Convert.ToInt32(Session["AdmissionID"]));
                htable.Add("Type", "OnlineFee");
                htable.Add("FeeType", "Regular");
                if (TList != null && TList != "")
                {
                    htable.Add("MonthIDs", TList);
                }
                ds = ObjDALData.GetDataset("Usp_tblfeesGet", htable);
                // Only table 1 is inspected, so the procedure must return at least two tables.
                if (ds.Tables[1].Rows.Count > 0)
                {
                    Session["TList"] = TList;
                }
                ObjDALData = null;
                htable = null;
                ds = null;
            }
        }

        catch (Exception ex)
        {

        }
    }



    /// <summary>
    /// Collects the data key of every ticked month row into Ischeckedmonthvalues. With rows keyed
    /// 4, 5 and 6 and rows 4 and 6 ticked, the loop builds "4,6," and the trailing comma is cut to
    /// give "4,6". With nothing ticked the value stays empty. Calling this twice in one request
    /// would append the keys again.
    /// </summary>
    private void IsmonthBind()
    {
        foreach (GridViewRow row in Gridviewmonth.Rows)
        {
            
                // Each row must contain a ChkMonthName checkbox. Without one the cast gives null
                // and reading Checked throws.
                CheckBox chkRow = (CheckBox)row.FindControl("ChkMonthName");
                if (chkRow.Checked == true)
                {
                    Ischeckedmonthvalues = Ischeckedmonthvalues + Gridviewmonth.DataKeys[row.RowIndex].Values[0].ToString() + ',';
                }
            
        }
        if (Ischeckedmonthvalues != "")
        {
            // Removing from the last comma onward drops only the trailing separator.
            Ischeckedmonthvalues = Ischeckedmonthvalues.Remove(Ischeckedmonthvalues.LastIndexOf(','));
        }
    }
    /// <summary>
    /// Saves the ticked months against the log entry whose ID GetData put in ViewState. If no entry
    /// was opened, ViewState["ID"] is null and ToString throws. A positive row count from
    /// UpdateGetData shows Updated Successfully and anything else shows Not Updated. The grid is
    /// rebound either way.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // IsmonthBind must run first, because onlinemonths is read from the field it fills.
        IsmonthBind();
        SmsServicesClient ObjDALData = new SmsServicesClient();
        Hashtable htable = new Hashtable();
        htable.Add("ID", this.ViewState["ID"].ToString());
        htable.Add("onlinemonths", Ischeckedmonthvalues);
        htable.Add("UserID", Session["UserID"]);
        htable.Add("Identity", "UpdateGetData");

        int LeaveFrom = ObjDALData.GetExecuteQuery("USP_Parent", htable);
        if (LeaveFrom > 0)
        {
            ScriptManager.RegisterStartupScript(this, this.GetType(),
    "alertMessage", "alert('Updated Successfully');", true);

        }
        else
        {
            ScriptManager.RegisterStartupScript(this, this.GetType(),
      "alertMessage", "alert('Not Updated');", true);

        }

        this.BindGrdShowChequeBounceDetail();
    }

    /// <summary>
    /// Validates the session admission and the popup's month text before an import. ImportClick
    /// runs only when all three returned tables are empty. Rows in table 0 show an alert, while
    /// rows only in table 1 or 2 end the method with nothing shown. The procedure must return at
    /// least three tables, since each one is indexed.
    /// </summary>
    public void Monthvalidationcheck()
    {
        SmsServicesClient ObjDALData = new SmsServicesClient();
        Hashtable htable = new Hashtable();
        DataSet ds = new DataSet();

        htable.Add("Identity", "Monthvalidationcheck");
        htable.Add("FY", Session["FY"].ToString());
        htable.Add("AdmissionID", Convert.ToInt32(Session["AdmissionID"]));
        htable.Add("onlinemonths", txtmnth.Text);

        ds = ObjDALData.GetDataset("Usp_tblOnlineFeeLog", htable);
        if (ds.Tables[0].Rows.Count == 0 && ds.Tables[1].Rows.Count == 0 && ds.Tables[2].Rows.Count == 0)
        {

            this.ImportClick();
        }

        else if (ds.Tables[0].Rows.Count > 0)
        {
            this.ShowMessage("Can not Import becouse Student Fees Month Already Exists");
        }

    }
    /// <summary>
    /// Runs the same validation as Monthvalidationcheck but also passes the log ID, and only table
    /// 0 decides the outcome. An empty table 0 runs ImportClick and then queues the success alert.
    /// Rows in it queue the already-exists alert instead.
    /// </summary>
    protected void btnImport_Click(object sender, EventArgs e)
    {

        SmsServicesClient ObjDALData = new SmsServicesClient();
        Hashtable htable = new Hashtable();
        DataSet ds = new DataSet();

        htable.Add("Identity", "Monthvalidationcheck");
        htable.Add("FY", Session["FY"].ToString());
        htable.Add("AdmissionID", Convert.ToInt32(Session["AdmissionID"]));
        htable.Add("onlinemonths", txtmnth.Text);
        htable.Add("ID", this.ViewState["ID"]);
        ds = ObjDALData.GetDataset("Usp_tblOnlineFeeLog", htable);
        if (ds.Tables[0].Rows.Count == 0)
        {
            this.ImportClick();
            this.ShowMessage("Fees Imported Successfully");

        }

        else if (ds.Tables[0].Rows.Count > 0)
        {
            this.ShowMessage("Can not Import because Student Fees Month Already Exists");
        }

    }

    /// <summary>
    /// Imports the log entry in ViewState["ID"] as a regular fee receipt. It uses the same two
    /// duplicate checks and save steps as the Import row command, then marks the log row SUCCESS
    /// and shows a success overlay in lblMessage. Exceptions outside the save step are shown in
    /// lblErrormsg.
    /// </summary>
    private void ImportClick()
    {
        try
        {
            using (MySqlConnection con = new MySqlConnection(ConfigurationManager.ConnectionStrings["myConnectionString"].ConnectionString))
            {
                string branch = string.Empty;
                string FY = string.Empty;
                string admissionid = string.Empty;
                string months = string.Empty;

                string merchantid = string.Empty;
                string Mihpayid = string.Empty;
                string txnid = string.Empty;
                string Amount = string.Empty;
                string Reciptdate = string.Empty;

                SmsServicesClient ObjDALData = new SmsServicesClient();
                System.Collections.Hashtable htable = new System.Collections.Hashtable();
                DataTable dt = new DataTable();
                htable.Add("ID", this.ViewState["ID"]);
                htable.Add("Identity", "Status");
                dt = ObjDALData.GetTable("Usp_tblOnlineFeeLog", htable);

                if (dt.Rows.Count > 0)
                {
                    merchantid = dt.Rows[0]["MerchantId"].ToString();
                    Mihpayid = dt.Rows[0]["Mihpayid"].ToString();
                    txnid = dt.Rows[0]["txnid"].ToString();
                    Amount = dt.Rows[0]["Amount"].ToString();
                    DateTime tdate = Convert.ToDateTime(dt.Rows[0]["EntryDateTime"].ToString());
                    Reciptdate = tdate.ToString("yyyy-MM-dd");
                    months = dt.Rows[0]["months"].ToString();
                    branch = dt.Rows[0]["BranchID"].ToString();
                    FY = dt.Rows[0]["Fy"].ToString();
                    admissionid = dt.Rows[0]["admissionid"].ToString();
                }
                ObjDALData = null;
                htable = null;
                dt = null;
                // Duplicate by transaction: the same year, admission and transaction ID already
                // present in the fee table.
                MySqlCommand cmd = new MySqlCommand("select * from PELDERIX_tblFee where  fy=@FY and admissionid=@AdmissionID and TxnId = @TxnId ", con);
                cmd.Parameters.AddWithValue("@FY", FY);
                cmd.Parameters.AddWithValue("@AdmissionID", admissionid);
                cmd.Parameters.AddWithValue("@TxnId", txnid);
                MySqlDataAdapter ad = new MySqlDataAdapter(cmd);
                DataSet ds = new DataSet();
                ad.Fill(ds);
                DataTable dt1 = new DataTable();
                dt1 = ds.Tables[0];
                if (ds.Tables[0].Rows.Count == 0)
                {
                    MySqlCommand cmd1 = new MySqlCommand(string.Empty, con);
                    // Duplicate by month: any regular-fee receipt month in the log's month list
                    // blocks the save, with one parameter per month from AddMonthParameters.
                    cmd1.CommandText = "select * from PELDERIX_tblFeeReceiptMonth where  feetype='Regular' and fy=@FY and admissionid=@AdmissionID and FeeMonthID IN (" + AddMonthParameters(cmd1, months) + ")";
                    cmd1.Parameters.AddWithValue("@FY", FY);
                    cmd1.Parameters.AddWithValue("@AdmissionID", admissionid);
                    MySqlDataAdapter ad1 = new MySqlDataAdapter(cmd1);
                    DataSet ds1 = new DataSet();
                    ad1.Fill(ds1);
                    DataTable dt2 = new DataTable();
                    dt2 = ds1.Tables[0];
                    if (ds1.Tables[0].Rows.Count == 0)
                    {

                        MySqlCommand cmd2 = new MySqlCommand("USP_Parent", con);
                        try
                        {

                            cmd2.CommandType = System.Data.CommandType.StoredProcedure;
                            cmd2.Parameters.Add(new MySqlParameter("FY", FY));
                            cmd2.Parameters.Add(new MySqlParameter("BranchID", branch));
                            cmd2.Parameters.Add(new MySqlParameter("AdmissionID", admissionid));
                            cmd2.Parameters.Add(new MySqlParameter("PayMonth", months));
                            // The yyyy-MM-dd entry date is parsed and sent as dd-MM-yyyy text.
                            DateTime dt3 = Convert.ToDateTime(Reciptdate);
                            cmd2.Parameters.Add(new MySqlParameter("ReceiptDate", dt3.ToString("dd-MM-yyyy")));
                            cmd2.Parameters.Add(new MySqlParameter("PayableAmount", Amount));
                            cmd2.Parameters.Add(new MySqlParameter("Months", months));
                            cmd2.Parameters.Add(new MySqlParameter("Identity", "FeeSave"));
                            cmd2.Parameters.Add(new MySqlParameter("FeeType", "Regular"));
                            cmd2.Parameters.Add(new MySqlParameter("mihpayid", Mihpayid));
                            cmd2.Parameters.Add(new MySqlParameter("mode", "Online"));
                            cmd2.Parameters.Add(new MySqlParameter("status", "SUCCESS"));
                            cmd2.Parameters.Add(new MySqlParameter("txnid", txnid));
                            cmd2.Parameters.Add(new MySqlParameter("amount", Amount));
                            cmd2.Parameters.Add(new MySqlParameter("Error", "-"));
                            cmd2.Parameters.Add(new MySqlParameter("PG_TYPE", "-"));
                            cmd2.Parameters.Add(new MySqlParameter("bank_ref_num", "Ok"));
                            cmd2.Parameters.Add(new MySqlParameter("unmappedstatus", "-"));
                            cmd2.Parameters.Add(new MySqlParameter("bankcode", "-"));
                            cmd2.Parameters.Add(new MySqlParameter("Paystatus", "SUCCESS"));
                            cmd2.Parameters.Add(new MySqlParameter("MonthIDs", months));
                            cmd2.Parameters.Add(new MySqlParameter("MerchantId", merchantid));
                            cmd2.Parameters.Add(new MySqlParameter("PrivateKey", ""));
                            // The connection is opened only if it was closed, and the finally
                            // block below closes it on every path.
                            bool flag = con.State == System.Data.ConnectionState.Open;
                            if (!flag)
                                con.Open();
                            BusinessLayer.BusinessImplementation.SmsBusiness.AddOmittedParameters(cmd2);
                            object obj = cmd2.ExecuteNonQuery();
                            if (flag)
                                con.Close();

                        }
                        catch (Exception ex)
                        {
                            // Quotes are removed so the message fits the alert literal. The return
                            // skips the status update, so the entry can be imported again later.
                            ScriptManager.RegisterStartupScript(this, this.GetType(),
                              "alertMessage", "alert('" + ex.Message.Replace("'", "").Replace("\"", "") + "');", true);
                            return;
                        }
                        finally
                        {
                            if (con != null)
                            {
                                con.Close();
                            }
                        }

                        // The finally block closed the connection, so flag1 is false and the
                        // connection is reopened for this update.
                        MySqlCommand cmd3 = new MySqlCommand("Update pelderix_tblonlinefeelog Set Status='SUCCESS' where ID= @ID ", con);
                        cmd3.Parameters.AddWithValue("@ID", Convert.ToString(this.ViewState["ID"]));
                        bool flag1 = con.State == ConnectionState.Open;
                        if (!flag1)
                            con.Open();
                        object obj1 = cmd3.ExecuteNonQuery();
                        if (flag1)
                            con.Close();
                        this.lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";


                    }
                    else
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(),
                           "alertMessage", "alert('Fee for this month already received kindly check your fee entry !!!');", true);
                    }
                }
                else
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(),
                        "alertMessage", "alert('atom transaction id already exists!!!');", true);
                }
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.ForeColor = System.Drawing.Color.Red;
            lblErrormsg.Text = ex.Message;
        }
    }

    private static string AddMonthParameters(MySqlCommand cmd, string months)
    {
        List<string> names = new List<string>();
        foreach (string month in (months ?? string.Empty).Split(','))
        {
            string name = "@Month" + names.Count;
            cmd.Parameters.AddWithValue(name, month.Trim());
            names.Add(name);
        }
        return string.Join(",", names);
    }

    protected void Gridviewmonth_RowCommand(object sender, GridViewCommandEventArgs e)
    {

    }
    protected void Gridviewmonth_RowCommand1(object sender, GridViewCommandEventArgs e)
    {

    }

    /// <summary>
    /// Writes one verification result to the log through the SaveLog action. It uses the
    /// TransactionID, atomtxnId and AtomStatusNew fields that btnStatus_Click sets just before
    /// calling, and both status and Paystatus get the VERIFIED text.
    /// </summary>
    private void SaveFeeT()
    {
        try
        {
            SmsServicesClient ObjDALData = new SmsServicesClient();
            System.Collections.Hashtable htable = new System.Collections.Hashtable();
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            htable.Add("Identity", "SaveLog");
            htable.Add("mihpayid", TransactionID.ToString());
            htable.Add("mode", "Online");
            htable.Add("status", AtomStatusNew.ToString());
            htable.Add("txnid", atomtxnId.ToString());
            htable.Add("unmappedstatus", "");
            htable.Add("Paystatus", AtomStatusNew.ToString());

            int newfees = Convert.ToInt32(ObjDALData.GetExecuteQueryWithReturnID("USP_Parent", htable));
            ObjDALData = null;
            htable = null;
        }
        catch (Exception ex)
        {

        }
    }

    /// <summary>
    /// Fills the month filter from the month master list, puts a Select row with value 0 first,
    /// then preselects the current month number. For example, 3 during March picks the item whose
    /// monthid is 3.
    /// </summary>
    private void BindSearchMonth()
    {
        try
        {
            Int32 month = DateTime.Now.Month;

            SmsServicesClient ObjDALData = new SmsServicesClient();
            System.Collections.Hashtable htable = new System.Collections.Hashtable();
            DataTable dt = new DataTable();
            htable.Add("Identity", "Bindmonthid");
            dt = ObjDALData.GetTable("USP_mstArea", htable);
            DataRow dr = dt.NewRow();
            dr["monthname"] = "Select";
            dr["monthid"] = "0";
            // BindGrdShowChequeBounceDetail skips this Select row at index 0 through its
            // SelectedIndex > 0 test.
            dt.Rows.InsertAt(dr, 0);
            ddlMonthSearch.DataSource = dt;
            ddlMonthSearch.DataTextField = "monthname";
            ddlMonthSearch.DataValueField = "monthid";
            ddlMonthSearch.DataBind();
            ddlMonthSearch.DataSource = dt;
            ddlMonthSearch.DataTextField = "monthname";
            ddlMonthSearch.DataValueField = "monthid";
            ddlMonthSearch.DataBind();
            // If no item carries that value, the setter throws, and the catch leaves the list on
            // the Select row.
            ddlMonthSearch.SelectedValue = month.ToString();
            ObjDALData = null;
            htable = null;
            dt = null;
        }
        catch (Exception ex)
        {

        }
    }


  
    /// <summary>
    /// Changing the month restarts at page 1 and clears txtPageNo, so the ViewState page is the one
    /// used.
    /// </summary>
    protected void DdlMonthSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        this.BindGrdShowChequeBounceDetail();
    }
}
