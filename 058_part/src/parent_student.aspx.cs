/*
 * Drives a parent portal page for one logged-in student. It loads the student's profile into
 * labels and Session, and switches between tab panels by setting CSS display on server-side
 * elements. Data is read and written through WebService.SmsServicesClient, which takes a
 * stored-procedure name and a Hashtable of parameters. Online fee payment spans two requests:
 * btnProPay_Click puts the amount, fee type, months, transaction id and gateway credentials in
 * Session, logs the attempt, saves a temporary amount and redirects to a gateway. On a later first
 * load, Page_Load checks that temporary amount against Session["CoKls"], then writes the log row
 * and, on a match, the fee receipt. ViewState carries paging, the last receipt id and report-card
 * check values across postbacks, while TList, Months and the credential fields are rebuilt on each
 * request.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.Net;


using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
public partial class parent_student : System.Web.UI.Page
{
    #region  Variables
    /// <summary>
    /// Request URL for the SMS gateway, built in SendSms from ViewState["API"] by filling its [mob]
    /// and [msg] tokens.
    /// </summary>
    string api;
    /// <summary>
    /// Message text for the fee SMS; SendSms fills it from the template row or a built-in fallback,
    /// then substitutes the [Name], [Amount] and [Dated] tokens.
    /// </summary>
    string MessageMatter;
    /// <summary>
    /// Gateway settings loaded by GetOnlineCredentials. A new page instance is made for each
    /// request, so these hold values for one request only; btnProPay_Click copies them into Session
    /// before redirecting.
    /// </summary>
    string MerchantId;
    string Username;
    string Password;
    string APIkey;
    string SUCCESS_URL;
    string OnlinePayActive;
    /// <summary>
    /// Written only by GetOnlineCredentials and read by SaveFeeLog, so SaveFeeLog needs that call
    /// earlier in the same request.
    /// </summary>
    string PrivateKey;
    /// <summary>
    /// Upper-cased gateway name; btnProPay_Click compares it with AIRPAY to choose the redirect
    /// target.
    /// </summary>
    string GateWay;

    /// <summary>
    /// Copies of the Session values taken in btnProPay_Click just before TransferFundAtom is
    /// called; DTime is today's date as dd/MM/yyyy.
    /// </summary>
    string Txnid;
    string CoKls;
    string CustVar;
    string DTime;
    /// <summary>
    /// Count of fee months still payable, read from the first row in GetFeeRemainingMonth; it
    /// selects which set of choices the month dropdown gets.
    /// </summary>
    int Months;
    /// <summary>
    /// Page number of the assignment grid, copied from ViewState at the end of imgNext_Click.
    /// </summary>
    int pgno;
    /// <summary>
    /// Set to 1 when BindGridOnlineTest1 finds an active exam and to 0 when TodayActiveTest finds
    /// no test for today.
    /// </summary>
    int active;
    /// <summary>
    /// Culture used in checkalertmessage1 to read the stored publish date with the day before the
    /// month, as hi-IN orders dates.
    /// </summary>
    System.Globalization.CultureInfo cinfo = new System.Globalization.CultureInfo("hi-IN");

    /// <summary>
    /// Month selection text returned by the GetFeeToPayMonth query. It is a plain field, so it
    /// holds a value only between CalculateFee or btnCalculate_Click and the BindgrdMonthFee call
    /// in the same request; BindgrdMonthFee copies it into Session["TList"] for the payment step.
    /// </summary>
    string TList = string.Empty;
    /// <summary>
    /// Institution type set by GetInstututionType, which runs only on the first load, so on
    /// postbacks this stays empty.
    /// </summary>
    string Branchtype = string.Empty;
    #endregion

    /// <summary>
    /// Every request needs Session["AdmissionNo"]; without it, or on any exception, the user is
    /// sent to the parent login page. On a first load it also completes a payment whose gateway
    /// results are in Session, and on every request it reloads the student details and the pay-link
    /// permission.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            if (Session["AdmissionNo"] != null && Session["AdmissionNo"].ToString() != "")
            {
                // Clears the per-attempt payment values so a transaction id, custom variable or
                // month text from an earlier attempt is not reused; btnProPay_Click sets them
                // again for a new attempt.
                Session["MTxtID"] = null;
                Session["CusVar"] = null;
                Session["Month"] = null;

                // The credential fields start as null; only GetOnlineCredentials fills them.
                MerchantId = null;
                Username = null;
                Password = null;
                APIkey = null;
                SUCCESS_URL = null;
                OnlinePayActive = null;
                if (!IsPostBack)
                {
                    // Paging for the assignment grid and the subject-teacher grid starts at page
                    // 1; both grids share this one ViewState key.
                    ViewState["PageNumber"] = 1;
                    // A return counts as successful when mihpayid and CoKls are in Session and
                    // PaySucess is Success, success, SUCCESS or 200. These checks run before
                    // GetDetails below, so they rely on the AdmissionID, branch, year and date
                    // that the earlier request left in Session.
                    if (Session["mihpayid"] != null && Session["CoKls"] != null &&
                        (Session["PaySucess"].ToString() == "Success" || Session["PaySucess"].ToString() == "success" ||
                          Session["PaySucess"].ToString() == "SUCCESS" || Session["PaySucess"].ToString() == "200"))
                    {
                        // Loads the amount stored by TempAmountSave before the redirect into
                        // Session["Amount"].
                        GetTempAmount();
                        // The sent amount and the stored amount are compared as text, so both must
                        // be formatted the same way; for example "1500.00" does not equal "1500",
                        // and that mismatch takes the failure branch.
                        if (Session["CoKls"].ToString() == Session["Amount"].ToString())
                        {

                            // GetAPI must run before SaveFee, since SaveFee reads
                            // ViewState["Active"] to decide whether to send the SMS.
                            GetAPI();
                            // The gateway response is logged by SaveFeeT first; SaveFee then
                            // writes the fee receipt.
                            SaveFeeT();
                            SaveFee();
                        }
                        else
                        {
                            // On a mismatch only the log row is written, and mihpayid is cleared
                            // so a reload does not take the success branch again.
                            SaveFeeT();
                            lblPayementStatus.Text = "Payment Failed Due To Amount Mismatch ";
                            lblPayementStatus.Style.Add("color", "Red");
                            Session["mihpayid"] = null;
                        }
                    }
                    else if (Session["PaySucess"] != null)
                    {
                        // Any other returned status is logged without saving a fee; clearing
                        // mihpayid keeps the success branch from running on the next load.
                        SaveFeeT();
                        Session["mihpayid"] = null;
                    }
                    // Runs only on the first load, before the label date is set; GetDetails below
                    // then copies lblDate into Session["Date"].
                    GetInstututionType();
                    lblDate.Text = System.DateTime.Now.ToString("dd/MM/yyyy");
                }
                // Reloads the profile on every request, refreshing Session keys such as
                // AdmissionID, STUBranchID and STUFY that the fee, report and grid methods read.
                GetDetails(Session["AdmissionNo"].ToString());
                AllowLastYearFee();
                // The OnlineFee column read by GetDetails decides whether the pay-fee link is
                // offered; any value other than YES hides it and shows the denial text.
                if (lblonlinefee.Text == "YES")
                {
                    lnkbtnPayFee.Visible = true;
                }
                else
                {
                    lnkbtnPayFee.Visible = false;
                    lblShowMessage.ForeColor = System.Drawing.Color.Red;
                    lblShowMessage.Text = "⚠️ Permission Denied!\n\n❌ Online Payment is not active\n🕒 Or fee payment is not allowed for this academic year.";
                }


            }
            else
            {
                // Redirect with endResponse false lets the request finish its normal pipeline
                // rather than being aborted.
                Response.Redirect("../Parent/Login.aspx", false);
            }
            lblMessageReport.Text = "";


        }


        catch (Exception e1)
        {
            Response.Redirect("../Parent/Login.aspx", false);
        }
    }
    /// <summary>
    /// Asks USP_Parent (CheckLastYearFee) whether fees for the previous year may be paid, storing
    /// the answer in the hidden field lblAllowLastYearFee. With no row the answer defaults to YES;
    /// errors only show in lblMessage.
    /// </summary>
    private void AllowLastYearFee()
    {
        try
        {
            WebService.SmsServicesClient objClient;
            Hashtable hashTable;
            DataSet dtSet = new DataSet();
            objClient = new WebService.SmsServicesClient();
            hashTable = new Hashtable();
            hashTable.Add("FY", Session["FY"].ToString());
            hashTable.Add("AdmissionID", Convert.ToInt32(Session["AdmissionID"]));

            hashTable.Add("Identity", "CheckLastYearFee");
            dtSet = objClient.GetDataset("USP_Parent", hashTable);

            if (dtSet.Tables[0].Rows.Count > 0)
            {
                lblAllowLastYearFee.Value = dtSet.Tables[0].Rows[0]["AllowLastYearFee"].ToString();
            }
            else
            {
                lblAllowLastYearFee.Value = "YES";
            }
            objClient = null;
            hashTable = null;
            dtSet = null;
        }
        catch (Exception Ex)
        {
            lblMessage.Text = Ex.Message;
        }
    }
    /// <summary>
    /// Fills ddlSelMonth with the payment choices for the chosen fee type. The first result row
    /// gives the remaining month count, the fee cycle and any partial amount; a quarterly cycle
    /// (Feetype Q) gets quarter choices and any other cycle gets month ranges, each with a Value
    /// equal to the number of months to pay. An empty result makes Rows[0] throw, which only sets
    /// lblMessage and leaves the dropdown as it was.
    /// </summary>
    private void GetFeeRemainingMonth()
    {
        try
        {
            WebService.SmsServicesClient objClient;
            Hashtable hashTable;
            DataTable dtSet = new DataTable();
            objClient = new WebService.SmsServicesClient();
            hashTable = new Hashtable();
            hashTable.Add("Identity", "GetFeeRemainingMonth");
            hashTable.Add("AdmissionID", Session["AdmissionID"]);
            hashTable.Add("FY", Session["STUFY"]);
            // FeeType follows the radio buttons; when neither is checked no FeeType is sent.
            if (rbRegular.Checked)
            {
                hashTable.Add("FeeType", "Regular");
            }
            else if (rbTransport.Checked)
            {
                hashTable.Add("FeeType", "Transport");
            }
            // MonthIDs is sent only when TList was filled earlier in this request.
            if (TList != null && TList != "")
            {
                hashTable.Add("MonthIDs", TList);
            }
            dtSet = objClient.GetTable("USP_Parent", hashTable);
            System.Collections.Generic.List<ListItem> list = new System.Collections.Generic.List<ListItem>();
            // An empty result throws here, before any choice is added to the list.
            Months = Convert.ToInt32(dtSet.Rows[0]["Months"]);
            string Branch = dtSet.Rows[0]["BranchType"].ToString();
            string feetype = dtSet.Rows[0]["FeeType"].ToString();
            // A positive PartialFee adds the Partial choice first, so it becomes the default
            // selection; BindgrdMonthFee, CalculateFee and btnProPay_Click treat the value Partial
            // separately from month counts.
            if (Convert.ToInt32(dtSet.Rows[0]["PartialFee"].ToString()) > 0)
            {
                list.Add(new ListItem { Text = "Partial Fee", Value = "Partial" });
            }

            #region
            switch (dtSet.Rows[0]["Feetype"].ToString())
            {
                // Quarterly cycle: the remaining month count picks where the list starts. For
                // example Months = 6 means two quarters remain, giving "3rd Quarter" (value 3) and
                // "Up to 4th Quarter" (value 6). Both Branchtype branches add the same items.
                case "Q":
                    if (Branchtype != null && Branchtype == "School")
                    {
                        switch (Months)
                        {
                            // Twelve months open means the whole year is payable: values 3, 6, 9
                            // and 12 pay one to four quarters.
                            case 12:
                                list.Add(new ListItem { Text = "1st Quarter", Value = "3" });
                                list.Add(new ListItem { Text = "Up to 2nd Quarter", Value = "6" });
                                list.Add(new ListItem { Text = "Up to 3rd Quarter", Value = "9" });
                                list.Add(new ListItem { Text = "Full", Value = "12" });
                                break;
                            case 9:
                                list.Add(new ListItem { Text = "2nd Quarter", Value = "3" });
                                list.Add(new ListItem { Text = "Up to 3rd Quarter", Value = "6" });
                                list.Add(new ListItem { Text = "Up to 4th Quarter", Value = "9" });
                                break;
                            case 6:
                                list.Add(new ListItem { Text = "3rd Quarter", Value = "3" });
                                list.Add(new ListItem { Text = "Up to 4th Quarter", Value = "6" });
                                break;
                            case 3:
                                list.Add(new ListItem { Text = "4th Quarter", Value = "3" });
                                break;
                            // A count that is not 3, 6, 9 or 12 offers one choice with value 0.
                            default:
                                list.Add(new ListItem { Text = "No Regular Fee", Value = "0" });
                                break;
                        }
                    }
                    else
                    {
                        switch (Months)
                        {
                            case 12:
                                list.Add(new ListItem { Text = "1st Quarter", Value = "3" });
                                list.Add(new ListItem { Text = "Up to 2nd Quarter", Value = "6" });
                                list.Add(new ListItem { Text = "Up to 3rd Quarter", Value = "9" });
                                list.Add(new ListItem { Text = "Full", Value = "12" });
                                break;
                            case 9:
                                list.Add(new ListItem { Text = "2nd Quarter", Value = "3" });
                                list.Add(new ListItem { Text = "Up to 3rd Quarter", Value = "6" });
                                list.Add(new ListItem { Text = "Up to 4th Quarter", Value = "9" });
                                break;
                            case 6:
                                list.Add(new ListItem { Text = "3rd Quarter", Value = "3" });
                                list.Add(new ListItem { Text = "Up to 4th Quarter", Value = "6" });
                                break;
                            case 3:
                                list.Add(new ListItem { Text = "4th Quarter", Value = "3" });
                                break;
                            default:
                                list.Add(new ListItem { Text = "No Regular Fee", Value = "0" });
                                break;
                        }

                    }
                    break;
                // Monthly cycle: the list starts at the first unpaid month of an April-to-March
                // year, month number 13 − Months. For Months = 5 that is month 8 of the year,
                // November, giving Nov (1), Nov-Dec (2) up to Nov-Mar (5).
                default:
                    switch (Months)
                    {
                        // The whole year open: Apr (value 1) up to Apr-Mar (value 12).
                        case 12:
                            {
                                list.Add(new ListItem { Text = "Apr", Value = "1" });
                                list.Add(new ListItem { Text = "Apr-May", Value = "2" });
                                list.Add(new ListItem { Text = "Apr-Jun", Value = "3" });
                                list.Add(new ListItem { Text = "Apr-Jul", Value = "4" });
                                list.Add(new ListItem { Text = "Apr-Aug", Value = "5" });
                                list.Add(new ListItem { Text = "Apr-Sep", Value = "6" });
                                list.Add(new ListItem { Text = "Apr-Oct", Value = "7" });
                                list.Add(new ListItem { Text = "Apr-Nov", Value = "8" });
                                list.Add(new ListItem { Text = "Apr-Dec", Value = "9" });
                                list.Add(new ListItem { Text = "Apr-Jan", Value = "10" });
                                list.Add(new ListItem { Text = "Apr-Feb", Value = "11" });
                                list.Add(new ListItem { Text = "Apr-Mar", Value = "12" });
                                break;
                            }

                        case 11:
                            {
                                list.Add(new ListItem { Text = "May", Value = "1" });
                                list.Add(new ListItem { Text = "May-Jun", Value = "2" });
                                list.Add(new ListItem { Text = "May-Jul", Value = "3" });
                                list.Add(new ListItem { Text = "May-Aug", Value = "4" });
                                list.Add(new ListItem { Text = "May-Sep", Value = "5" });
                                list.Add(new ListItem { Text = "May-Oct", Value = "6" });
                                list.Add(new ListItem { Text = "May-Nov", Value = "7" });
                                list.Add(new ListItem { Text = "May-Dec", Value = "8" });
                                list.Add(new ListItem { Text = "May-Jan", Value = "9" });
                                list.Add(new ListItem { Text = "May-Feb", Value = "10" });
                                list.Add(new ListItem { Text = "May-Mar", Value = "11" });
                                break;
                            }
                        case 10:
                            {
                                list.Add(new ListItem { Text = "Jun", Value = "1" });
                                list.Add(new ListItem { Text = "Jun-Jul", Value = "2" });
                                list.Add(new ListItem { Text = "Jun-Aug", Value = "3" });
                                list.Add(new ListItem { Text = "Jun-Sep", Value = "4" });
                                list.Add(new ListItem { Text = "Jun-Oct", Value = "5" });
                                list.Add(new ListItem { Text = "Jun-Nov", Value = "6" });
                                list.Add(new ListItem { Text = "Jun-Dec", Value = "7" });
                                list.Add(new ListItem { Text = "Jun-Jan", Value = "8" });
                                list.Add(new ListItem { Text = "Jun-Feb", Value = "9" });
                                list.Add(new ListItem { Text = "Jun-Mar", Value = "10" });
                                break;
                            }
                        case 9:
                            {
                                list.Add(new ListItem { Text = "Jul", Value = "1" });
                                list.Add(new ListItem { Text = "Jul-Aug", Value = "2" });
                                list.Add(new ListItem { Text = "Jul-Sep", Value = "3" });
                                list.Add(new ListItem { Text = "Jul-Oct", Value = "4" });
                                list.Add(new ListItem { Text = "Jul-Nov", Value = "5" });
                                list.Add(new ListItem { Text = "Jul-Dec", Value = "6" });
                                list.Add(new ListItem { Text = "Jul-Jan", Value = "7" });
                                list.Add(new ListItem { Text = "Jul-Feb", Value = "8" });
                                list.Add(new ListItem { Text = "Jul-Mar", Value = "9" });
                                break;
                            }
                        case 8:
                            {
                                list.Add(new ListItem { Text = "Aug1", Value = "1" });
                                list.Add(new ListItem { Text = "Aug-Sep", Value = "2" });
                                list.Add(new ListItem { Text = "Aug-Oct", Value = "3" });
                                list.Add(new ListItem { Text = "Aug-Nov", Value = "4" });
                                list.Add(new ListItem { Text = "Aug-Dec", Value = "5" });
                                list.Add(new ListItem { Text = "Aug-Jan", Value = "6" });
                                list.Add(new ListItem { Text = "Aug-Feb", Value = "7" });
                                list.Add(new ListItem { Text = "Aug-Mar", Value = "8" });
                                break;
                            }
                        case 7:
                            {
                                list.Add(new ListItem { Text = "Sep", Value = "1" });
                                list.Add(new ListItem { Text = "Sep-Oct", Value = "2" });
                                list.Add(new ListItem { Text = "Sep-Nov", Value = "3" });
                                list.Add(new ListItem { Text = "Sep-Dec", Value = "4" });
                                list.Add(new ListItem { Text = "Sep-Jan", Value = "5" });
                                list.Add(new ListItem { Text = "Sep-Feb", Value = "6" });
                                list.Add(new ListItem { Text = "Sep-Mar", Value = "7" });
                                break;
                            }
                        case 6:
                            {
                                list.Add(new ListItem { Text = "Oct", Value = "1" });
                                list.Add(new ListItem { Text = "Oct-Nov", Value = "2" });
                                list.Add(new ListItem { Text = "Oct-Dec", Value = "3" });
                                list.Add(new ListItem { Text = "Oct-Jan", Value = "4" });
                                list.Add(new ListItem { Text = "Oct-Feb", Value = "5" });
                                list.Add(new ListItem { Text = "Oct-Mar", Value = "6" });
                                break;
                            }
                        case 5:
                            {
                                list.Add(new ListItem { Text = "Nov", Value = "1" });
                                list.Add(new ListItem { Text = "Nov-Dec", Value = "2" });
                                list.Add(new ListItem { Text = "Nov-Jan", Value = "3" });
                                list.Add(new ListItem { Text = "Nov-Feb", Value = "4" });
                                list.Add(new ListItem { Text = "Nov-Mar", Value = "5" });
                                break;
                            }
                        case 4:
                            {
                                list.Add(new ListItem { Text = "Dec", Value = "1" });
                                list.Add(new ListItem { Text = "Dec-Jan", Value = "2" });
                                list.Add(new ListItem { Text = "Dec-Feb", Value = "3" });
                                list.Add(new ListItem { Text = "Dec-Mar", Value = "4" });
                                break;
                            }
                        case 3:
                            {
                                list.Add(new ListItem { Text = "Jan", Value = "1" });
                                list.Add(new ListItem { Text = "Jan-Feb", Value = "2" });
                                list.Add(new ListItem { Text = "Jan-Mar", Value = "3" });
                                break;
                            }
                        case 2:
                            {
                                list.Add(new ListItem { Text = "Feb", Value = "1" });
                                list.Add(new ListItem { Text = "Feb-Mar", Value = "2" });
                                break;
                            }
                        case 1:
                            {
                                list.Add(new ListItem { Text = "Mar", Value = "1" });
                                break;
                            }
                        // A count outside 1 to 12, such as 0, offers "No Fee" with value 0;
                        // lnkbtnPayFee_Click checks this text to lock the dropdown.
                        default:
                            {
                                list.Add(new ListItem { Text = "No Fee", Value = "0" });
                                btnProPay.Enabled = false;
                                break;
                            }
                    }
                    break;
            }
            #endregion

            // Enables the pay button whenever at least one choice was added.
            if (list.Count > 0)
            {
                btnProPay.Enabled = true;
            }
            // Binds the ListItem objects by their Text and Value properties, so the selected value
            // is the month count or Partial.
            ddlSelMonth.DataSource = list;
            ddlSelMonth.DataTextField = "Text";
            ddlSelMonth.DataValueField = "Value";
            ddlSelMonth.DataBind();
            ddlSelMonth.Enabled = true;
            
            
        }
        catch (Exception Ex)
        {
            lblMessage.Text = Ex.Message;
        }
    }
    /// <summary>
    /// Returns the input with everything dropped except ASCII letters, digits, '.', '_' and space;
    /// for example "A-b#1 x" becomes "Ab1 x". A null argument throws when the loop starts.
    /// </summary>
    public static string RemoveSpecialCharacters(string str)
    {
        StringBuilder sb = new StringBuilder();
        foreach (char c in str)
        {
            if ((c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || c == '.' || c == '_' || c == ' ')
            {
                sb.Append(c);
            }
        }
        return sb.ToString();
    }
    #region Load 
    /// <summary>
    /// Loads the student's profile for the admission number and year and copies it into labels and
    /// Session. Many other methods read these Session keys (AdmissionID, STUBranchID, STUFY,
    /// classid, sectionid, BRCODE, Sname, Transportmode), which is why Page_Load calls this on
    /// every request. With no row nothing changes; errors only show in lblMessage.
    /// </summary>
    private void GetDetails(string AdmnNo)
    {
        try
        {
            WebService.SmsServicesClient objClient = new WebService.SmsServicesClient();

            Hashtable hashTable = new Hashtable();
            DataTable dtTable = new DataTable();
            hashTable.Add("Identity", "GetDetails");
            hashTable.Add("AdmissionNo", AdmnNo);
            hashTable.Add("Fy", Session["FY"]);

            dtTable = objClient.GetTable("USP_Parent", hashTable);
            if (dtTable.Rows.Count > 0)
            {
                lblSchoolName.Text = dtTable.Rows[0]["BranchName"].ToString();
                lblStudentName.Text = dtTable.Rows[0]["StudentName"].ToString();
                lblSname.Text = dtTable.Rows[0]["Sname"].ToString();
                lblConcCate.Text = dtTable.Rows[0]["ConcCategory"].ToString();
                lblClass.Text = dtTable.Rows[0]["ClassInWords"].ToString();
                lblsec.Text = dtTable.Rows[0]["FullName"].ToString();
                lblFY.Text = Session["FY"].ToString();
                lblDOB.Text = dtTable.Rows[0]["DOB"].ToString();
                lblAdmNo.Text = dtTable.Rows[0]["AdmissionNo"].ToString();
                lblMobile.Text = dtTable.Rows[0]["SMSALERT"].ToString();
                lblclassid.Text = dtTable.Rows[0]["classid"].ToString();
                lblsectionid.Text = dtTable.Rows[0]["sectionid"].ToString();
                // Both parent names are shown joined by a comma.
                lblParents.Text = dtTable.Rows[0]["FatherName"].ToString() + " , " + dtTable.Rows[0]["MotherName"].ToString();
                lblrcvpp.Text = dtTable.Rows[0]["Rcvpp"].ToString();
                lblonlinefee.Text = dtTable.Rows[0]["OnlineFee"].ToString();
                lblPreviousFee.Text = dtTable.Rows[0]["PrevPayment"].ToString();
                // STUFY is set to the login year, so the fee queries use the same year as this
                // profile query.
                Session["STUBranchID"] = dtTable.Rows[0]["BranchID"].ToString();
                Session["STUFY"] = Session["FY"].ToString();
                Session["AdmissionID"] = dtTable.Rows[0]["ID"].ToString();
                Session["firstname"] = lblStudentName.Text.Trim();
                // Session["Date"] takes the label date, which Page_Load sets to today on the first
                // load and ViewState keeps on postbacks; SaveFee, SaveFeeT and the SMS text use it
                // as the receipt date.
                Session["Date"] = lblDate.Text;
                Session["FatherName"] = dtTable.Rows[0]["FatherName"].ToString().Trim();
                Session["MotherName"] = dtTable.Rows[0]["MotherName"].ToString().Trim();
                Session["MobileNo"] = dtTable.Rows[0]["SMSALERT"].ToString();
                // Replaces the login admission number with the value stored in the database, so
                // later queries use that form of it.
                Session["AdmissionNo"] = dtTable.Rows[0]["AdmissionNo"].ToString();
                Session["classid"] = dtTable.Rows[0]["classid"].ToString();
                Session["sectionid"] = dtTable.Rows[0]["sectionid"].ToString();
                Session["BRCODE"] = dtTable.Rows[0]["BRCode"].ToString();
                Session["Sname"] = dtTable.Rows[0]["Sname"].ToString();
                Session["Transportmode"] = dtTable.Rows[0]["Transportmode"].ToString();
            }

        }
        catch (Exception Ex)
        {
            lblMessage.Text = Ex.Message;
        }
    }
    /// <summary>
    /// Lists earlier fee receipts for the student in the year shown in lblFY and the branch in
    /// Session. Binding null on an empty result clears rows left from an earlier bind. There is no
    /// try block, so errors reach the caller.
    /// </summary>
    private void LastFeeDetails(int AdmissionID)
    {
        WebService.SmsServicesClient objClient;
        Hashtable hashTable;
        DataTable dtTable = new DataTable();
        objClient = new WebService.SmsServicesClient();
        hashTable = new Hashtable();
        hashTable.Add("AdmissionID", AdmissionID);
        hashTable.Add("Identity", "LastReceiptDetail");
        hashTable.Add("FY", lblFY.Text);
        // STUBranchID was set by GetDetails earlier in this request.
        hashTable.Add("BranchID", Session["STUBranchID"].ToString());
        dtTable = objClient.GetTable("USP_Parent", hashTable);
        if (dtTable.Rows.Count > 0)
        {
            grdShowLastFeeDetail.DataSource = dtTable;
            grdShowLastFeeDetail.DataBind();
        }
        else
        {
            grdShowLastFeeDetail.DataSource = null;
            grdShowLastFeeDetail.DataBind();
        }
        objClient = null;
        hashTable = null;
        dtTable = null;
    }
    /// <summary>
    /// Fills ddlTerm from USP_mstExamTerm with a Select row (ID 0) added at the top, then selects
    /// index 1, the first real term. btnprintReportCard_Click treats index 0 as no choice, and
    /// checkalertmessage1 reads the selected term. With no rows the dropdown is left unbound;
    /// errors are ignored.
    /// </summary>
    private void BindTerm()
    {
        try
        {
            WebService.SmsServicesClient objClient;
            Hashtable hashTable;
            DataTable dtSet = new DataTable();
            objClient = new WebService.SmsServicesClient();
            hashTable = new Hashtable();
            hashTable.Add("Identity", "BindTerm");
            dtSet = objClient.GetTable("USP_mstExamTerm", hashTable);
            if (dtSet.Rows.Count > 0)
            {
                DataRow dr = dtSet.NewRow();
                dr["TermName"] = "Select";
                dr["ID"] = "0";
                // InsertAt(0) puts Select first, so SelectedIndex 0 means no term chosen.
                dtSet.Rows.InsertAt(dr, 0);

                ddlTerm.DataSource = dtSet;
                ddlTerm.DataTextField = "TermName";
                ddlTerm.DataValueField = "ID";
                ddlTerm.DataBind();
                ddlTerm.SelectedIndex = 1;
            }
            objClient = null;
            hashTable = null;
            dtSet = null;
        }
        catch (Exception)
        {
        }

    }
    /// <summary>
    /// Gets the fee heads and the total for the months in TList from Usp_tblfeesGet. The first
    /// result table fills grdFeeHead; the first row of the second table supplies ToPayAmount, shown
    /// in lblAmnt with ".00" appended, so 1500 becomes "1500.00". TList is copied into
    /// Session["TList"] because the field is gone after this request and btnProPay_Click and
    /// SaveFee need it.
    /// </summary>
    private void BindgrdMonthFee()
    {
        try
        {
            if (Session["AdmissionID"] != null && Session["AdmissionID"] != "")
            {
                WebService.SmsServicesClient objClient;
                Hashtable hashTable;
                DataSet dtSet = new DataSet();
                objClient = new WebService.SmsServicesClient();
                hashTable = new Hashtable();
                hashTable.Add("FY", Session["STUFY"]);
                hashTable.Add("BranchID", Session["STUBranchID"]);
                // Today's date and time are passed as the receipt date for the fee calculation.
                hashTable.Add("FFeesRecepitDate", DateTime.Now);
                hashTable.Add("AdmissionID", Convert.ToInt32(Session["AdmissionID"]));
                hashTable.Add("Type", "OnlineFee");
                if (rbRegular.Checked)
                {
                    // A selected Partial choice switches FeeType to Partial when the Regular radio
                    // is checked.
                    if (ddlSelMonth.SelectedValue == "Partial")
                    {
                        hashTable.Add("FeeType", "Partial");
                    }
                    else
                    {
                        hashTable.Add("FeeType", "Regular");
                    }
                }
                else if (rbTransport.Checked)
                {
                    hashTable.Add("FeeType", "Transport");
                }
                if (TList != null && TList != "")
                {
                    hashTable.Add("MonthIDs", TList);
                }
                // The result holds two tables: fee heads first, totals second.
                dtSet = objClient.GetDataset("Usp_tblfeesGet", hashTable);
                if (dtSet.Tables[1].Rows.Count > 0 && TList != "")
                {
                    lblAmnt.Text = dtSet.Tables[1].Rows[0]["ToPayAmount"].ToString() + ".00";
                    Session["TList"] = TList;
                }
                if (dtSet.Tables[0].Rows.Count > 0)
                {
                    lblAmnt.Text = dtSet.Tables[1].Rows[0]["ToPayAmount"].ToString() + ".00";
                    Session["TList"] = TList;
                    grdFeeHead.DataSource = dtSet.Tables[0];
                    grdFeeHead.DataBind();
                }
                objClient = null;
                hashTable = null;
                dtSet = null;
            }
            else
            {
                lblMessage.Text = "No AdmissionID found..";
            }
        }
        catch (Exception Ex)
        {
            lblMessage.Text = Ex.Message;
        }
    }
    /// <summary>
    /// Reads back the amount that TempAmountSave stored before the gateway redirect. With no row
    /// Session["Amount"] keeps its earlier value. There is no try block, so an exception reaches
    /// Page_Load's catch, which redirects to the login page.
    /// </summary>
    private void GetTempAmount()
    {
        WebService.SmsServicesClient objClient;
        Hashtable hashTable;
        DataTable dtTable = new DataTable();
        objClient = new WebService.SmsServicesClient();
        hashTable = new Hashtable();
        // AdmissionID comes from the Session left by an earlier request, since Page_Load calls
        // this before GetDetails.
        hashTable.Add("AdmissionID", Session["AdmissionID"].ToString());
        hashTable.Add("Identity", "GetTempAmountSave");
        dtTable = objClient.GetTable("USP_Parent", hashTable);
        if (dtTable.Rows.Count > 0)
        {
            Session["Amount"] = dtTable.Rows[0]["Amount"].ToString();
        }
        objClient = null;
        hashTable = null;
        dtTable = null;
    }
    #endregion
    #region Fee
    /// <summary>
    /// Writes the fee receipt (FeeSave) for a payment whose amount matched. Amount, months, fee
    /// type and every gateway response field come from Session, so both the payment attempt and the
    /// return must have left them there. A positive returned id is kept in ViewState["FeeID"] for
    /// btnPrint_Click, the print panel is shown, and an SMS is sent when GetAPI found the gateway
    /// active. The finally block clears mihpayid and FeeType whatever happens, so a reload does not
    /// save the same payment again.
    /// </summary>
    private void SaveFee()
    {
        try
        {

            if (Session["AdmissionID"] != null && Session["AdmissionID"] != "")
            {
                WebService.SmsServicesClient objClient;
                Hashtable hashTable;
                DataSet dtTable = new DataSet();
                objClient = new WebService.SmsServicesClient();
                hashTable = new Hashtable();
                hashTable.Add("FY", Session["STUFY"]);
                hashTable.Add("BranchID", Session["STUBranchID"].ToString());
                hashTable.Add("AdmissionID", Session["AdmissionID"].ToString());
                // Session["Date"] holds the label text in dd/MM/yyyy form.
                hashTable.Add("ReceiptDate", Session["Date"].ToString());
                // The amount is rounded to whole units with Math.Round's default
                // round-half-to-even rule: 1500.4 gives 1500, 1500.5 gives 1500 and 1501.5 gives
                // 1502.
                hashTable.Add("PayableAmount", Math.Round(Convert.ToDouble(Session["CoKls"].ToString().Trim()), 0));
                hashTable.Add("Months", Session["TList"].ToString());
                hashTable.Add("Identity", "FeeSave");
                if (Session["FeeType"].ToString() == "Transport")
                {
                    hashTable.Add("FeeType", "Transport");
                }
                else if (Session["FeeType"].ToString() == "Partial")
                {
                    hashTable.Add("FeeType", "Partial");
                }
                else
                {
                    hashTable.Add("FeeType", "Regular");
                }

                hashTable.Add("mihpayid", Session["mihpayid"].ToString());
                hashTable.Add("mode", Session["mode"].ToString());
                hashTable.Add("status", Session["status"].ToString());
                // The gateway transaction id is stored with a PP prefix; SaveFeeT adds the same
                // prefix, so the log row and the receipt carry the same id.
                hashTable.Add("txnid", "PP" + Session["txnid"].ToString());
                hashTable.Add("amount", Session["amount"].ToString());
                hashTable.Add("Error", Session["Error"].ToString());
                hashTable.Add("PG_TYPE", Session["PG_TYPE"].ToString());
                hashTable.Add("bank_ref_num", Session["bank_ref_num"].ToString());
                hashTable.Add("unmappedstatus", Session["unmappedstatus"].ToString());
                hashTable.Add("bankcode", Session["bankcode"].ToString());
                // Four spellings of success are accepted; anything else is recorded as Failed.
                if (Session["PaySucess"].ToString() == "success" || Session["PaySucess"].ToString() == "SUCCESS" || Session["PaySucess"].ToString() == "Success" || Session["PaySucess"].ToString() == "200")
                {

                    hashTable.Add("Paystatus", "SUCCESS");
                }
                else
                {
                    hashTable.Add("Paystatus", "Failed");
                }
                if (TList != null && TList != "")
                {
                    hashTable.Add("MonthIDs", TList);
                }
                // The returned id is the new receipt's key; zero or below is treated as a failed
                // save.
                int i = objClient.GetExecuteQueryWithReturnID("USP_Parent", hashTable);

                if (i > 0)
                {
                    this.ViewState["FeeID"] = i;
                    // ViewState["Active"] is set by GetAPI, which Page_Load calls just before; YES
                    // in any letter case sends the SMS. If SendSms throws, the catch shows the
                    // error in the status label even though the receipt row already exists.
                    if (this.ViewState["Active"].ToString().ToUpper() == "YES")
                    {
                        SendSms(Session["amount"].ToString());

                    }
                    lblPayementStatus.Text = "Payment Success";
                    lblPayementStatus.Style.Add("color", "Green");
                    // Hides the shortcut panel and shows the print panel so the parent can open
                    // the receipt.
                    shortcut.Style.Add("display", "none");
                    PrintWork.Style.Add("display", "block");
                    Session["FeeType"] = null;

                }
                else
                {
                    lblPayementStatus.Text = "Payment Failed ";
                    lblPayementStatus.Style.Add("color", "Red");
                    Session["FeeType"] = null;
                }
                objClient = null;
                hashTable = null;

            }

            else
            {
                lblMessage.Text = "No AdmissionID found..";
            }
        }
        catch (Exception Ex)
        {
            lblMessage.Text = Ex.Message;
            lblPayementStatus.Text = Ex.Message;
        }
        finally
        {
            Session["mihpayid"] = null;
            Session["FeeType"] = null;
        }

    }
    /// <summary>
    /// Looks up the logged status for this admission, year, date, mihpayid and txnid (LogStatus)
    /// and shows it in lblPayementStatus. SaveFeeT calls it after each log write; with no row the
    /// label is left unchanged. There is no try block, so errors reach SaveFeeT's catch.
    /// </summary>
    public void TemPTem()
    {
        WebService.SmsServicesClient objClient;
        Hashtable hashTable;
        DataTable dtSet = new DataTable();
        objClient = new WebService.SmsServicesClient();
        hashTable = new Hashtable();
        hashTable.Add("FY", Session["STUFY"]);
        hashTable.Add("AdmissionID", Session["AdmissionID"].ToString());
        hashTable.Add("ReceiptDate", Session["Date"].ToString());
        hashTable.Add("Identity", "LogStatus");
        hashTable.Add("mihpayid", Session["mihpayid"].ToString());
        hashTable.Add("txnid", Session["txnid"].ToString());
        dtSet = objClient.GetTable("USP_Parent", hashTable);
        if (dtSet.Rows.Count > 0)
        {
            lblPayementStatus.Text = "Transaction...!  "+ dtSet.Rows[0]["status"].ToString();
        }

    }
    /// <summary>
    /// Logs the gateway response (SaveLog) for the returning payment whatever its outcome, then
    /// shows the logged status through TemPTem. It reads the same Session keys as SaveFee. The
    /// label colour and panels depend only on whether the log write returned a positive id.
    /// </summary>
    private void SaveFeeT()
    {
        try
        {
            if (Session["AdmissionID"] != null && Session["AdmissionID"] != "")
            {
                WebService.SmsServicesClient objClient;
                Hashtable hashTable;
                DataSet dtSet = new DataSet();
                DataTable dtTable = new DataTable();
                objClient = new WebService.SmsServicesClient();
                hashTable = new Hashtable();
                hashTable.Add("FY", Session["STUFY"]);
                hashTable.Add("BranchID", Session["STUBranchID"].ToString());
                hashTable.Add("AdmissionID", Session["AdmissionID"].ToString());
                hashTable.Add("ReceiptDate", Session["Date"].ToString());
                hashTable.Add("PayableAmount", Math.Round(Convert.ToDouble(Session["CoKls"].ToString().Trim()), 0));
                hashTable.Add("Months", Session["TList"].ToString());
                hashTable.Add("Identity", "SaveLog");
                if (Session["FeeType"].ToString() == "Transport")
                {
                    hashTable.Add("FeeType", "Transport");
                }
                else if (Session["FeeType"].ToString() == "Partial")
                {
                    hashTable.Add("FeeType", "Partial");
                }
                else
                {
                    hashTable.Add("FeeType", "Regular");
                }

                hashTable.Add("mihpayid", Session["mihpayid"].ToString());
                hashTable.Add("mode", Session["mode"].ToString());
                hashTable.Add("status", Session["status"].ToString());
                hashTable.Add("txnid", "PP" + Session["txnid"].ToString());
                hashTable.Add("amount", Session["amount"].ToString());
                hashTable.Add("Error", Session["Error"].ToString());
                hashTable.Add("PG_TYPE", Session["PG_TYPE"].ToString());
                hashTable.Add("bank_ref_num", Session["bank_ref_num"].ToString());
                hashTable.Add("unmappedstatus", Session["unmappedstatus"].ToString());
                hashTable.Add("bankcode", Session["bankcode"].ToString());
                // Only Success and 200 are turned into SUCCESS here; any other value, including
                // success in lower case, is stored exactly as received.
                if (Convert.ToString(Session["PaySucess"]) == "Success" || Convert.ToString(Session["PaySucess"]) == "200")
                {
                    hashTable.Add("Paystatus", "SUCCESS");

                }
                else
                {
                    hashTable.Add("Paystatus", Session["PaySucess"]);
                }
                if (TList != null && TList != "")
                {
                    hashTable.Add("MonthIDs", TList);
                }
                int i = objClient.GetExecuteQueryWithReturnID("USP_Parent", hashTable);

                if (i > 0)
                {
                    TemPTem();
                    lblPayementStatus.Style.Add("color", "Green");
                    shortcut.Style.Add("display", "none");
                    PrintWork.Style.Add("display", "block");
                }
                else
                {
                    TemPTem();
                    lblPayementStatus.Style.Add("color", "Red");
                }
                objClient = null;
                hashTable = null;


            }
            else
            {
                lblMessage.Text = "No AdmissionID found..";
            }
        }
        catch (Exception Ex)
        {
            lblMessage.Text = Ex.Message;
        }
    }
    /// <summary>
    /// Logs the payment attempt before the redirect. It uses the same SaveLog identity as SaveFeeT,
    /// with "-" in place of the gateway response fields, the new transaction id from
    /// Session["MTxtID"] in the mihpayid slot, and the branch's merchant id and private key. It
    /// needs GetOnlineCredentials and the Session values set in btnProPay_Click first; a missing
    /// value throws and only shows in lblMessage.
    /// </summary>
    private void SaveFeeLog()
    {
        try
        {
            if (Session["AdmissionID"] != null && Session["AdmissionID"] != "")
            {
                WebService.SmsServicesClient objClient;
                Hashtable hashTable;
                DataSet dtSet = new DataSet();
                DataTable dtTable = new DataTable();
                objClient = new WebService.SmsServicesClient();
                hashTable = new Hashtable();
                hashTable.Add("FY", Session["STUFY"]);
                hashTable.Add("BranchID", Session["STUBranchID"].ToString());
                hashTable.Add("AdmissionID", Session["AdmissionID"].ToString());
                hashTable.Add("ReceiptDate", Session["Date"].ToString());
                hashTable.Add("PayableAmount", Math.Round(Convert.ToDouble(Session["CoKls"].ToString().Trim()), 0));
                hashTable.Add("Months", Session["TList"].ToString());
                hashTable.Add("Identity", "SaveLog");
                if (Session["FeeType"].ToString() == "Transport")
                {
                    hashTable.Add("FeeType", "Transport");
                }
                else if (Session["FeeType"].ToString() == "Partial")
                {
                    hashTable.Add("FeeType", "Partial");
                }
                else
                {
                    hashTable.Add("FeeType", "Regular");
                }

                hashTable.Add("mihpayid", Session["MTxtID"].ToString());
                hashTable.Add("mode", "Online");
                hashTable.Add("status", "-");
                hashTable.Add("txnid", "-");
                // The amount rounds to whole units with the same half-to-even rule as
                // PayableAmount.
                hashTable.Add("amount", Math.Round(Convert.ToDouble(Session["CoKls"].ToString().Trim()), 0));
                hashTable.Add("Error", "-");
                hashTable.Add("PG_TYPE", "-");
                hashTable.Add("bank_ref_num", "-");
                hashTable.Add("unmappedstatus", "-");
                hashTable.Add("bankcode", "-");

                hashTable.Add("Paystatus", "-");
                hashTable.Add("MonthIDs", "-");
                // MerchantId and PrivateKey are null when GetOnlineCredentials found no row;
                // ToString then throws, and the catch shows the error.
                hashTable.Add("MerchantId", MerchantId.ToString());
                hashTable.Add("PrivateKey", PrivateKey.ToString());
                int i = objClient.GetExecuteQueryWithReturnID("USP_Parent", hashTable);
                objClient = null;
                hashTable = null;
            }
            else
            {
                lblMessage.Text = "No AdmissionID found..";
            }
        }
        catch (Exception Ex)
        {
            lblMessage.Text = Ex.Message;
        }
    }
    #endregion
    #region SMS
    /// <summary>
    /// Loads the SMS gateway URL template, the mobile count and the active flag into ViewState.
    /// Active is set to NO before the query, so a failed or empty lookup means SaveFee sends no
    /// SMS.
    /// </summary>
    private void GetAPI()
    {
        try
        {
            this.ViewState["Active"] = "NO";
            WebService.SmsServicesClient objClient;
            Hashtable htTable;
            DataTable dtTable = new DataTable();
            objClient = new WebService.SmsServicesClient();
            htTable = new Hashtable();
            htTable.Add("Identity", "GetAPI");
            // Only the first template row is used.
            dtTable = objClient.GetTable("USP_mstMessageTemplate", htTable);
            if (dtTable.Rows.Count > 0)
            {

                this.ViewState["API"] = dtTable.Rows[0]["URL"].ToString();
                this.ViewState["MobCount"] = dtTable.Rows[0]["MobCount"].ToString();
                this.ViewState["Active"] = dtTable.Rows[0]["Active"].ToString();
            }
            objClient = null;
            htTable = null;
            dtTable = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Sends the fee confirmation SMS by filling a URL template and issuing a GET request to it.
    /// The message comes from the FROSMS template row or a fallback text, with [Name], [Amount] and
    /// [Dated] filled from Session and the amount passed in; the URL's [mob] and [msg] tokens then
    /// take the mobile number and that message. There is no try block, so errors reach SaveFee's
    /// catch.
    /// </summary>
    private void SendSms(string amt)
    {
        WebService.SmsServicesClient objClient;
        Hashtable htTable;
        DataSet dtTable = new DataSet();
        objClient = new WebService.SmsServicesClient();
        htTable = new Hashtable();
        htTable.Add("Identity", "GetDataForMessageSendingOnFee");
        htTable.Add("ShortCode", "FROSMS");
        dtTable = objClient.GetDataset("USP_mstMessageTemplate", htTable);
        if (dtTable.Tables[0].Rows.Count > 0)
        {
            MessageMatter = dtTable.Tables[0].Rows[0]["MessageMatter"].ToString();
        }
        else
        {
            // Fallback text used when no FROSMS template row exists; it has the same three tokens.
            MessageMatter = MessageMatter = "Dear Parents: For your ward [Name], Fees has been received online of [Amount] rupees on dated [Dated].";
        }
        MessageMatter = MessageMatter.Replace("[Name]", Session["firstname"].ToString());
        MessageMatter = MessageMatter.Replace("[Amount]", amt);
        MessageMatter = MessageMatter.Replace("[Dated]", Session["Date"].ToString());
        api = Convert.ToString(this.ViewState["API"]);
        // The mobile number and the message are put into the URL as plain text.
        api = api.Replace("[mob]", Convert.ToString(Session["MobileNo"]));
        api = api.Replace("[msg]", MessageMatter);
        StringBuilder sb = new StringBuilder();
        sb.AppendFormat(api);
        HttpWebRequest req = (HttpWebRequest)System.Net.WebRequest.Create(sb.ToString());
        HttpWebResponse res = (HttpWebResponse)req.GetResponse();
    }
    #endregion
    #region Calculation Fee
    /// <summary>
    /// Turns the chosen dropdown value into the months to pay and refreshes the amount. The value
    /// is a month count, for example 3 for Apr-Jun, sent as PayMonth; the Partial choice sends no
    /// PayMonth. The PayMonth column of the first result row goes into TList, which BindgrdMonthFee
    /// uses in the same request. The dropdown must already be bound, and an empty result makes
    /// Rows[0] throw with no catch here.
    /// </summary>
    private void CalculateFee()
    {
        string FeetypeID = ddlSelMonth.SelectedValue.ToString();
        WebService.SmsServicesClient objClient;
        Hashtable hashTable;
        DataTable dtSet = new DataTable();
        objClient = new WebService.SmsServicesClient();
        hashTable = new Hashtable();
        // Convert.ToInt32 of a missing AdmissionID gives 0.
        hashTable.Add("AdmissionID", Convert.ToInt32(Session["AdmissionID"]));
        if (FeetypeID != "Partial")
        {
            hashTable.Add("PayMonth", Convert.ToInt32(FeetypeID));
        }
        hashTable.Add("FY", Session["STUFY"]);
        if (rbRegular.Checked)
        {
            hashTable.Add("FeeType", "Regular");
        }
        else if (rbTransport.Checked)
        {
            hashTable.Add("FeeType", "Transport");
        }
        hashTable.Add("Identity", "GetFeeToPayMonth");

        dtSet = objClient.GetTable("USP_Parent", hashTable);
        // TList takes whatever text PayMonth holds; a DBNull value becomes an empty string.
        TList = Convert.ToString(dtSet.Rows[0]["PayMonth"]);
        BindgrdMonthFee();

    }
    #endregion
    #region Temp Fee Save
    /// <summary>
    /// Stores the amount, transaction id and custom variable for this attempt (TempAmountSave) so
    /// that Page_Load can check the amount after the gateway returns. mihpayid is cleared in
    /// finally, so no earlier gateway result is processed for this new attempt.
    /// </summary>
    private void TempAmountSave()
    {
        try
        {
            if (Session["AdmissionID"] != null && Session["AdmissionID"] != "")
            {
                WebService.SmsServicesClient objClient;
                Hashtable hashTable;
                DataSet dtSet = new DataSet();
                objClient = new WebService.SmsServicesClient();
                hashTable = new Hashtable();
                hashTable.Add("AdmissionID", Session["AdmissionID"].ToString());
                // Saved as the trimmed text of Session["CoKls"], the same text Page_Load later
                // compares with what is read back.
                hashTable.Add("PayableAmount", Session["CoKls"].ToString().Trim());
                hashTable.Add("txnid", Session["MTxtID"].ToString().Trim());
                hashTable.Add("Studentname", Session["CusVar"].ToString().Trim());
                hashTable.Add("Identity", "TempAmountSave");
                int i = objClient.GetExecuteQuery("USP_Parent", hashTable);
                objClient = null;
                hashTable = null;
            }
            else
            {
                lblMessage.Text = "No AdmissionID found..";
            }
        }
        catch (Exception Ex)
        {
            lblMessage.Text = Ex.Message;
        }
        finally
        {
            Session["mihpayid"] = null;

        }
    }
    #endregion

    #region Gatepass & Notice & Achievement & SMS ShowAllStudent
    /// <summary>
    /// Loads one kind of parent-facing entry (REQUEST, COMPLAINT, SGATEPASS, NOTICE, SMS or
    /// ACHIEVEMENT) from USP_tblStudentGatePass and binds it to that kind's grid. An empty result
    /// clears all six grids, not only the one for the requested kind; a kind outside these six with
    /// rows binds nothing.
    /// </summary>
    private void ShowAllGatePassStudent(string type)
    {
        try
        {
            WebService.SmsServicesClient objClient;
            Hashtable htTable;
            DataTable dtTable = new DataTable();

            objClient = new WebService.SmsServicesClient();
            htTable = new Hashtable();
            htTable.Add("FY", Session["STUFY"].ToString());
            htTable.Add("AdmissionID", Convert.ToInt32(Session["AdmissionID"]));
            htTable.Add("GPRCANType", type);
            htTable.Add("Identity", "PPGridBind");
            dtTable = objClient.GetTable("USP_tblStudentGatePass", htTable);
            if (dtTable.Rows.Count > 0)
            {
                if (type == "REQUEST")
                {
                    GrdParentRequest.DataSource = dtTable;
                    GrdParentRequest.DataBind();
                }
                else if (type == "COMPLAINT")
                {
                    grdParentComplaint.DataSource = dtTable;
                    grdParentComplaint.DataBind();
                }
                else if (type == "SGATEPASS")
                {
                    GrdGatepass.DataSource = dtTable;
                    GrdGatepass.DataBind();
                }
                else if (type == "NOTICE")
                {
                    Grdnotice.DataSource = dtTable;
                    Grdnotice.DataBind();
                }
                else if (type == "SMS")
                {
                    GrdSMS.DataSource = dtTable;
                    GrdSMS.DataBind();
                }
                else if (type == "ACHIEVEMENT")
                {
                    GrdAchievement.DataSource = dtTable;
                    GrdAchievement.DataBind();
                }

            }
            else
            {
                GrdSMS.DataSource = null;
                GrdSMS.DataBind();
                GrdParentRequest.DataSource = null;
                GrdParentRequest.DataBind();
                grdParentComplaint.DataSource = null;
                grdParentComplaint.DataBind();
                GrdGatepass.DataSource = null;
                GrdGatepass.DataBind();
                Grdnotice.DataSource = null;
                Grdnotice.DataBind();
                GrdAchievement.DataSource = null;
                GrdAchievement.DataBind();
            }
            objClient = null;
            htTable = null;
            dtTable = null;

        }
        catch (Exception Ex)
        {
            lblMessage.Text = Ex.Message;
        }
    }

    /// <summary>
    /// Binds homework entries (pphomework) to grdhomework. With no rows the grid keeps its earlier
    /// content and Lbntransport shows the transport text.
    /// </summary>
    private void pphomework()
    {
        try
        {
            WebService.SmsServicesClient objClient;
            Hashtable htTable;
            DataTable dtTable = new DataTable();

            objClient = new WebService.SmsServicesClient();
            htTable = new Hashtable();
            htTable.Add("FY", Session["STUFY"].ToString());
            htTable.Add("AdmissionID", Convert.ToInt32(Session["AdmissionID"]));
            htTable.Add("GPRCANType", "HOMEWORK");
            htTable.Add("Identity", "pphomework");
            dtTable = objClient.GetTable("USP_tblStudentGatePass", htTable);
            if (dtTable.Rows.Count > 0)
            {
                grdhomework.DataSource = dtTable;
                grdhomework.DataBind();
            }
            else
            {
                Lbntransport.Text = "Your Student is not using School Transport !!";

            }
            objClient = null;
            htTable = null;
            dtTable = null;

        }
        catch (Exception Ex)
        {
            lblMessage.Text = Ex.Message;
        }
    }
    /// <summary>
    /// Binds the student's transport details; with no rows the grid keeps its earlier content and
    /// Lbntransport says school transport is not used.
    /// </summary>
    private void TransportDetails()
    {
        try
        {
            WebService.SmsServicesClient objClient;
            Hashtable htTable;
            DataTable dtTable = new DataTable();

            objClient = new WebService.SmsServicesClient();
            htTable = new Hashtable();
            htTable.Add("FY", Session["STUFY"].ToString());
            htTable.Add("AdmissionID", Convert.ToInt32(Session["AdmissionID"]));
            htTable.Add("Identity", "trsprtGridBind");
            dtTable = objClient.GetTable("USP_tblStudentGatePass", htTable);
            if (dtTable.Rows.Count > 0)
            {
                Grdtransport.DataSource = dtTable;
                Grdtransport.DataBind();
            }
            else
            {
                Lbntransport.Text = "Your Student is not using School Transport !!";

            }
            objClient = null;
            htTable = null;
            dtTable = null;

        }
        catch (Exception Ex)
        {
            lblMessage.Text = Ex.Message;
        }
    }
    /// <summary>
    /// Binds parent-teacher meeting attendance rows; with none, the grid keeps its earlier content.
    /// </summary>
    private void PTMDetails()
    {
        try
        {
            WebService.SmsServicesClient objClient;
            Hashtable htTable;
            DataTable dtTable = new DataTable();

            objClient = new WebService.SmsServicesClient();
            htTable = new Hashtable();
            htTable.Add("FY", Session["STUFY"].ToString());
            htTable.Add("AdmissionID", Convert.ToInt32(Session["AdmissionID"]));
            htTable.Add("Identity", "ptm_attendanceGridBind");
            dtTable = objClient.GetTable("USP_tblStudentGatePass", htTable);
            if (dtTable.Rows.Count > 0)
            {
                Grdptm.DataSource = dtTable;
                Grdptm.DataBind();
            }
            objClient = null;
            htTable = null;
            dtTable = null;

        }
        catch (Exception Ex)
        {
            lblMessage.Text = Ex.Message;
        }
    }

    #endregion
    #region Main Tabe Button 
    /// <summary>
    /// Same steps as CalculateFee but without a FeeType parameter: the chosen month count gives
    /// TList, and BindgrdMonthFee refreshes the amount. Partial is never parsed as a number; an
    /// empty result throws with no catch.
    /// </summary>
    protected void btnCalculate_Click(object sender, EventArgs e)
    {
        DivOnlineTest.Style.Add("display", "none");
        string FeetypeID = ddlSelMonth.SelectedValue.ToString();
        WebService.SmsServicesClient objClient;
        Hashtable hashTable;
        DataTable dtSet = new DataTable();
        objClient = new WebService.SmsServicesClient();
        hashTable = new Hashtable();
        hashTable.Add("AdmissionID", Convert.ToInt32(Session["AdmissionID"]));
        if (FeetypeID != "Partial")
        {
            hashTable.Add("PayMonth", Convert.ToInt32(FeetypeID));
        }
        hashTable.Add("FY", Session["STUFY"]);

        hashTable.Add("Identity", "GetFeeToPayMonth");

        dtSet = objClient.GetTable("USP_Parent", hashTable);
        TList = Convert.ToString(dtSet.Rows[0]["PayMonth"]);

        BindgrdMonthFee();
    }

    /// <summary>
    /// Shows the paid-fees panel, hides the other panels and binds earlier receipts. The other tab
    /// handlers follow the same pattern: display block on their own panel and none on the rest,
    /// because every panel lives on this one page.
    /// </summary>
    protected void lnkbtnPaidFees_Click(object sender, EventArgs e)
    {
        gdvUnitMarks.Style.Add("display", "none");
        DivOnlineTest.Style.Add("display", "none");
        lblMessage.Style.Add("display", "None");
        PaidFees.Style.Add("display", "block");
        classtchr.Style.Add("display", "none");
        grdass.Style.Add("display", "None");
        ReportCard.Style.Add("display", "none");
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
        clearlbl();
        lblPayementStatus.Text = string.Empty;
        LastFeeDetails(Convert.ToInt32(Session["AdmissionID"]));

    }
    /// <summary>
    /// Checks for unpaid previous-year fees with the ValidationCheckDefaulterUnpaid procedure; a
    /// positive Cnt hides the pay button and puts an HTML popup into lblMessage. Both callers run
    /// it only when lblPreviousFee is YES.
    /// </summary>
    private void ValidationCheckDefaulterUnpaid()
    {
        WebService.SmsServicesClient objClient;
        Hashtable hashTable;
        DataTable dtTable = new DataTable();
        objClient = new WebService.SmsServicesClient();
        hashTable = new Hashtable();
        hashTable.Add("FY", Session["FY"]);
        hashTable.Add("BranchID", Session["STUBranchID"].ToString());
        hashTable.Add("admissionno", Session["AdmissionNo"].ToString());
        dtTable = objClient.GetTable("ValidationCheckDefaulterUnpaid", hashTable);
        if (dtTable.Rows.Count > 0)
        {
            if (Convert.ToInt32(dtTable.Rows[0]["Cnt"]) > 0)
            {
                btnProPay.Visible = false;
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>You Can't Pay Fees due to non payment of Previous Year Fees. Please contact to school...!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>X</a></div></div>";
            }
        }
        objClient = null;
        hashTable = null;
        dtTable = null;
    }
    /// <summary>
    /// Opens the pay-fee panel and prepares a new payment: the amount resets to 0, the pay button
    /// stays hidden until CheckBox1 is ticked, GetFeeRemainingMonth fills the month choices and
    /// CalculateFee prices the first one. That order is needed because CalculateFee reads the
    /// dropdown's selection. A No Fee first choice locks the dropdown and shows a popup.
    /// </summary>
    protected void lnkbtnPayFee_Click(object sender, EventArgs e)
    {
        if (lblPreviousFee.Text == "YES") { ValidationCheckDefaulterUnpaid(); }
        gdvUnitMarks.Style.Add("display", "none");
        DivOnlineTest.Style.Add("display", "none");
        // TransportTypeCheck may hide PayFees, but PayFees is set to block a few lines later, so
        // here the panel always ends visible.
        TransportTypeCheck();
        lblMessage.Style.Add("display", "block");
        classtchr.Style.Add("display", "none");
        lblMessageReport.Style.Add("display", "none");
        grdass.Style.Add("display", "None");
        ReportCard.Style.Add("display", "none");
        PayFees.Style.Add("display", "block");
        ReportCard.Style.Add("display", "none");
        shortcut.Style.Add("display", "none");
        PaidFees.Style.Add("display", "none");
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
        clearlbl();
        lblPayementStatus.Text = string.Empty;
        lblAmnt.Text = "0";
        // The pay button stays hidden, even if the defaulter check above passed, until
        // CheckBox1_CheckedChanged shows it and repeats that check.
        btnProPay.Visible = false;
        CheckBox1.Checked = false;
        ddlSelMonth.Enabled = true;
        lblchkmessage.Visible = false;
        GetFeeRemainingMonth();
        CalculateFee();
        // The check compares the display text of the selected choice.
        if (ddlSelMonth.SelectedItem.Text.ToString() == "No Fee")
        {
            ddlSelMonth.Enabled = false;
            lblMessage.Style.Add("display", "Block");
            lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>No Fee Panding..!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>X</a></div></div>";
        }

    }

    /// <summary>
    /// Decides whether a report card may be printed. A concession category row stores its short
    /// name in ViewState["ConCat"], which makes btnprintReportCard_Click skip the fee comparison.
    /// Otherwise feepaidupto1 and checkalertmessage1 load the last paid month and the month
    /// required for the selected term; ConCat becomes NA, and if the paid month is lower the term's
    /// alert is shown. For example a required month of 6 and a paid month of 4 show the alert.
    /// </summary>
    private void ValidationCheckDefaulter()
    {
        WebService.SmsServicesClient objClient;
        Hashtable hashTable;
        DataTable dtTable = new DataTable();

        objClient = new WebService.SmsServicesClient();
        hashTable = new Hashtable();

        hashTable.Add("Identity", "ChkConcessionCat");
        hashTable.Add("FY", Session["FY"].ToString());
        hashTable.Add("Aid", Convert.ToInt32(Session["AdmissionID"]));
        dtTable = objClient.GetTable("USP_MarksDetails", hashTable);
        if (dtTable.Rows.Count > 0)
        {
            this.ViewState["ConCat"] = dtTable.Rows[0]["shortname"].ToString();
        }
        else
        {
            feepaidupto1();
            checkalertmessage1();
            this.ViewState["feepaiduptomonthnew"].ToString();
            // An empty required month leaves ConCat as it was, so btnprintReportCard_Click follows
            // whatever value ViewState already held.
            if (this.ViewState["feepaiduptomonthnew"].ToString() != "")
            {
                int monthid = Convert.ToInt32(this.ViewState["feepaiduptomonthnew"].ToString());
                int paidupto = Convert.ToInt32(this.ViewState["feemonthid1"].ToString());
                this.ViewState["ConCat"] = "NA";
                if (paidupto < monthid)
                {
                    string alertmessage = this.ViewState["alertmessage"].ToString();
                    lblMessageReport.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>'" + alertmessage.ToString() + "'</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>X</a></div></div>";
                }
            }
        }

    }
    /// <summary>
    /// Shows the change-password panel (shortcutedit) and hides the rest; it loads no data.
    /// </summary>
    protected void lblChangePwd_Click(object sender, EventArgs e)
    {
        DivOnlineTest.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        lblMessageReport.Style.Add("display", "none");
        classtchr.Style.Add("display", "none");
        grdass.Style.Add("display", "None");
        shortcutedit.Style.Add("display", "block");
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
        shortcut.Style.Add("display", "none");
        PrintWork.Style.Add("display", "none");
        light.Style.Add("display", "none");
        light1.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        grdevent.Style.Add("display", "none");
        Dvgallery.Style.Add("Display", "none");
        divvideo.Style.Add("display", "None");
        homework.Style.Add("display", "none");
        clearlbl();

    }
    /// <summary>
    /// Opens the report-card panel. BindTerm runs before ValidationCheckDefaulter because the check
    /// reads the selected term, which BindTerm sets to the first real one.
    /// </summary>
    protected void lnkbtnReportCard_Click(object sender, EventArgs e)
    {
        BindTerm();
        ValidationCheckDefaulter();
        gdvUnitMarks.Style.Add("display", "none");
        Dvgallery.Style.Add("display", "none");
        divvideo.Style.Add("display", "none");
        homework.Style.Add("display", "none");
        DivOnlineTest.Style.Add("display", "none");
        grdevent.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        lblMessageReport.Style.Add("display", "block");
        classtchr.Style.Add("display", "none");
        ReportCard.Style.Add("display", "block");
        grdass.Style.Add("display", "None");
        Gatepass.Style.Add("display", "none");
        NOTICE.Style.Add("display", "none");
        SMS.Style.Add("display", "none");
        Achievement.Style.Add("display", "none");
        ptm.Style.Add("display", "none");
        transport.Style.Add("display", "none");
        shortcut.Style.Add("display", "none");
        PaidFees.Style.Add("display", "none");
        ParentComplaint.Style.Add("display", "none");
        ParentRequest.Style.Add("display", "none");
        PrintWork.Style.Add("display", "none");
        shortcutedit.Style.Add("display", "none");
        light.Style.Add("display", "none");
        light1.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        clearlbl();
        lblPayementStatus.Text = string.Empty;
        // Also rebinds the fee month choices for the current fee type.
        GetFeeRemainingMonth();
    }

    /// <summary>
    /// Shows the shortcut panel and hides the rest; it loads no data.
    /// </summary>
    protected void lnkbtnShortcut_Click(object sender, EventArgs e)
    {
        gdvUnitMarks.Style.Add("display", "none");
        DivOnlineTest.Style.Add("display", "none");
        lblMessage.Style.Add("display", "None");
        lblMessage.Style.Add("display", "none");
        shortcut.Style.Add("display", "block");
        Gatepass.Style.Add("display", "none");
        NOTICE.Style.Add("display", "none");
        SMS.Style.Add("display", "none");
        Achievement.Style.Add("display", "none");
        ptm.Style.Add("display", "none");
        transport.Style.Add("display", "none");
        ReportCard.Style.Add("display", "none");
        PaidFees.Style.Add("display", "none");
        ParentComplaint.Style.Add("display", "none");
        ParentRequest.Style.Add("display", "none");
        PrintWork.Style.Add("display", "none");
        shortcutedit.Style.Add("display", "none");
        light.Style.Add("display", "none");
        light1.Style.Add("display", "none");
        homework.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        clearlbl();
        lblPayementStatus.Text = string.Empty;
    }
    /// <summary>
    /// Shows the gate-pass panel and binds the student's gate passes.
    /// </summary>
    protected void lnkbtnGATEPASS_Click(object sender, EventArgs e)
    {
        gdvUnitMarks.Style.Add("display", "none");
        DivOnlineTest.Style.Add("display", "none");
        lblMessage.Style.Add("display", "None");
        lblMessage.Style.Add("display", "none");
        Gatepass.Style.Add("display", "block");
        NOTICE.Style.Add("display", "none");
        SMS.Style.Add("display", "none");
        Achievement.Style.Add("display", "none");
        ptm.Style.Add("display", "none");
        transport.Style.Add("display", "none");
        PaidFees.Style.Add("display", "none");
        ReportCard.Style.Add("display", "none");
        shortcut.Style.Add("display", "none");
        ParentComplaint.Style.Add("display", "none");
        ParentRequest.Style.Add("display", "none");
        PrintWork.Style.Add("display", "none");
        light.Style.Add("display", "none");
        light1.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        shortcutedit.Style.Add("display", "none");
        homework.Style.Add("display", "none");
        clearlbl();
        ShowAllGatePassStudent("SGATEPASS");

    }
    /// <summary>
    /// Shows the notice panel and binds the notices for the student.
    /// </summary>
    protected void lnkbtnnotice_Click(object sender, EventArgs e)
    {
        gdvUnitMarks.Style.Add("display", "none");
        DivOnlineTest.Style.Add("display", "none");
        lblMessage.Style.Add("display", "None");
        lblMessage.Style.Add("display", "none");
        NOTICE.Style.Add("display", "block");
        SMS.Style.Add("display", "none");
        Achievement.Style.Add("display", "none");
        ptm.Style.Add("display", "none");
        transport.Style.Add("display", "none");
        Gatepass.Style.Add("display", "none");
        PaidFees.Style.Add("display", "none");
        ReportCard.Style.Add("display", "none");
        shortcut.Style.Add("display", "none");
        ParentComplaint.Style.Add("display", "none");
        ParentRequest.Style.Add("display", "none");
        PrintWork.Style.Add("display", "none");
        light.Style.Add("display", "none");
        light1.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        shortcutedit.Style.Add("display", "none");
        homework.Style.Add("display", "none");
        clearlbl();
        ShowAllGatePassStudent("NOTICE");
    }
    /// <summary>
    /// Shows the SMS panel and binds the messages sent for the student.
    /// </summary>
    protected void lnkbtnsms_Click(object sender, EventArgs e)
    {
        gdvUnitMarks.Style.Add("display", "none");
        DivOnlineTest.Style.Add("display", "none");
        lblMessage.Style.Add("display", "None");
        lblMessage.Style.Add("display", "none");
        SMS.Style.Add("display", "block");
        Achievement.Style.Add("display", "none");
        ptm.Style.Add("display", "none");
        transport.Style.Add("display", "none");
        NOTICE.Style.Add("display", "none");
        Gatepass.Style.Add("display", "none");
        PaidFees.Style.Add("display", "none");
        ReportCard.Style.Add("display", "none");
        shortcut.Style.Add("display", "none");
        ParentComplaint.Style.Add("display", "none");
        ParentRequest.Style.Add("display", "none");
        PrintWork.Style.Add("display", "none");
        light.Style.Add("display", "none");
        light1.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        shortcutedit.Style.Add("display", "none");
        homework.Style.Add("display", "none");
        clearlbl();
        ShowAllGatePassStudent("SMS");

    }
    /// <summary>
    /// Shows the achievement panel and binds the student's achievements.
    /// </summary>
    protected void lnkbtnachievment_Click(object sender, EventArgs e)
    {
        gdvUnitMarks.Style.Add("display", "none");
        DivOnlineTest.Style.Add("display", "none");
        lblMessage.Style.Add("display", "None");
        lblMessage.Style.Add("display", "none");
        Achievement.Style.Add("display", "block");
        ptm.Style.Add("display", "none");
        transport.Style.Add("display", "none");
        SMS.Style.Add("display", "none");
        NOTICE.Style.Add("display", "none");
        Gatepass.Style.Add("display", "none");
        PaidFees.Style.Add("display", "none");
        ReportCard.Style.Add("display", "none");
        shortcut.Style.Add("display", "none");
        ParentComplaint.Style.Add("display", "none");
        ParentRequest.Style.Add("display", "none");
        PrintWork.Style.Add("display", "none");
        light.Style.Add("display", "none");
        light1.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        shortcutedit.Style.Add("display", "none");
        homework.Style.Add("display", "none");
        clearlbl();
        ShowAllGatePassStudent("ACHIEVEMENT");
    }
    /// <summary>
    /// Shows the transport panel and binds the transport details.
    /// </summary>
    protected void lnkbtntransport_Click(object sender, EventArgs e)
    {
        gdvUnitMarks.Style.Add("display", "none");
        DivOnlineTest.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        transport.Style.Add("display", "block");
        Achievement.Style.Add("display", "none");
        SMS.Style.Add("display", "none");
        NOTICE.Style.Add("display", "none");
        Gatepass.Style.Add("display", "none");
        PaidFees.Style.Add("display", "none");
        ReportCard.Style.Add("display", "none");
        shortcut.Style.Add("display", "none");
        ParentComplaint.Style.Add("display", "none");
        ParentRequest.Style.Add("display", "none");
        PrintWork.Style.Add("display", "none");
        light.Style.Add("display", "none");
        light1.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        shortcutedit.Style.Add("display", "none");
        homework.Style.Add("display", "none");
        clearlbl();

        TransportDetails();
    }
    /// <summary>
    /// Shows the parent-teacher meeting panel and binds the attendance rows.
    /// </summary>
    protected void lnkbtnptm_Click(object sender, EventArgs e)
    {
        gdvUnitMarks.Style.Add("display", "none");
        DivOnlineTest.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        ptm.Style.Add("display", "block");
        transport.Style.Add("display", "none");
        Achievement.Style.Add("display", "none");
        SMS.Style.Add("display", "none");
        NOTICE.Style.Add("display", "none");
        Gatepass.Style.Add("display", "none");
        PaidFees.Style.Add("display", "none");
        ReportCard.Style.Add("display", "none");
        shortcut.Style.Add("display", "none");
        ParentComplaint.Style.Add("display", "none");
        ParentRequest.Style.Add("display", "none");
        PrintWork.Style.Add("display", "none");
        light.Style.Add("display", "none");
        light1.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        shortcutedit.Style.Add("display", "none");
        homework.Style.Add("display", "none");
        clearlbl();
        PTMDetails();
    }
    /// <summary>
    /// Shows the parent-request panel and binds earlier requests.
    /// </summary>
    protected void lnkbtnParentRequest_Click(object sender, EventArgs e)
    {
        gdvUnitMarks.Style.Add("display", "none");
        DivOnlineTest.Style.Add("display", "none");
        lblMessage.Style.Add("display", "None");
        lblMessage.Style.Add("display", "none");
        ParentRequest.Style.Add("display", "block");
        ptm.Style.Add("display", "none");
        transport.Style.Add("display", "none");
        Achievement.Style.Add("display", "none");
        SMS.Style.Add("display", "none");
        NOTICE.Style.Add("display", "none");
        Gatepass.Style.Add("display", "none");
        PaidFees.Style.Add("display", "none");
        ReportCard.Style.Add("display", "none");
        shortcut.Style.Add("display", "none");
        ParentComplaint.Style.Add("display", "none");
        PrintWork.Style.Add("display", "none");
        light.Style.Add("display", "none");
        light1.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        shortcutedit.Style.Add("display", "none");
        homework.Style.Add("display", "none");
        clearlbl();
        ShowAllGatePassStudent("REQUEST");
    }

    /// <summary>
    /// Shows the complaint panel and binds earlier complaints.
    /// </summary>
    protected void lnkbtnParentComplaint_Click(object sender, EventArgs e)
    {
        gdvUnitMarks.Style.Add("display", "none");
        DivOnlineTest.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        ParentComplaint.Style.Add("display", "block");
        ParentRequest.Style.Add("display", "none");
        ptm.Style.Add("display", "none");
        transport.Style.Add("display", "none");
        Achievement.Style.Add("display", "none");
        SMS.Style.Add("display", "none");
        NOTICE.Style.Add("display", "none");
        Gatepass.Style.Add("display", "none");
        PaidFees.Style.Add("display", "none");
        ReportCard.Style.Add("display", "none");
        shortcut.Style.Add("display", "none");
        PrintWork.Style.Add("display", "none");
        light.Style.Add("display", "none");
        light1.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        shortcutedit.Style.Add("display", "none");
        homework.Style.Add("display", "none");
        clearlbl();
        ShowAllGatePassStudent("COMPLAINT");
    }
    /// <summary>
    /// Shows the shortcutedit panel and also rebinds the complaint grid.
    /// </summary>
    protected void editbtn_click(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "none");
        shortcutedit.Style.Add("display", "block");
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
        shortcut.Style.Add("display", "none");
        PrintWork.Style.Add("display", "none");
        light.Style.Add("display", "none");
        light1.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        homework.Style.Add("display", "none");
        clearlbl();
        ShowAllGatePassStudent("COMPLAINT");
    }
    #endregion
    /// <summary>
    /// Opens the new-request dialog (light) over the fade layer with its fields emptied.
    /// </summary>
    protected void btnAddnew_Click(object sender, EventArgs e)
    {
        light.Style.Add("display", "block");
        fade.Style.Add("display", "block");
        Clear();
    }
    /// <summary>
    /// Opens the complaint dialog (light1) over the fade layer with its fields emptied.
    /// </summary>
    protected void btn_complaint_Click(object sender, EventArgs e)
    {
        light1.Style.Add("display", "block");
        fade.Style.Add("display", "block");
        Clear1();
    }
    /// <summary>
    /// Empties the request dialog's fields and hides lblShowMsg; BindGridAssignment also calls it
    /// after binding.
    /// </summary>
    private void Clear()
    {
        txtDate.Text = string.Empty;
        txtreceiverPerson.Text = string.Empty;
        txtSubject.Text = string.Empty;
        txtdescription.Text = string.Empty;
        lblShowMsg.Style.Add("display", "none");

    }
    /// <summary>
    /// Blanks the password and transport messages so text from another tab does not carry over.
    /// </summary>
    public void clearlbl()
    {
        Lblpswrd.Text = "";
        Lbntransport.Text = "";
    }
    /// <summary>
    /// Empties the complaint dialog's fields and hides lblShowMsg.
    /// </summary>
    private void Clear1()
    {
        txtDate1.Text = string.Empty;
        txtreceiverPerson1.Text = string.Empty;
        txtSubject1.Text = string.Empty;
        txtdescription1.Text = string.Empty;
        lblShowMsg.Style.Add("display", "none");

    }
    /// <summary>
    /// Closes both dialogs and the fade layer and empties both forms.
    /// </summary>
    protected void imgClose_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        light1.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        Clear();
        Clear1();

    }

    #region Parent request & Complaint Save
    /// <summary>
    /// Saves a parent request (Insert, GPRCANType REQUEST) with today's date as dd/MM/yyyy and a
    /// fixed UserID of 1, then rebinds the request grid when at least one row was affected. Errors
    /// show in lblShowMsg.
    /// </summary>
    protected void Btnrequestsave_Click(object sender, EventArgs e)
    {
        lblShowMsg.Style.Add("display", "Block");
        try
        {
            WebService.SmsServicesClient objClient;
            Hashtable htTable;
            objClient = new WebService.SmsServicesClient();
            htTable = new Hashtable();
            htTable.Add("FY", Session["STUFY"].ToString());
            htTable.Add("UserID", "1");
            htTable.Add("AdmissionID", Session["AdmissionID"].ToString());
            htTable.Add("Date", System.DateTime.Now.ToString("dd/MM/yyyy"));
            htTable.Add("GPRCANType", "REQUEST");
            htTable.Add("PersonName", txtreceiverPerson.Text);
            htTable.Add("Subject", txtSubject.Text);
            htTable.Add("Description", txtdescription.Text);
            htTable.Add("Identity", "Insert");
            int i = objClient.GetExecuteQuery("USP_tblStudentGatePass", htTable);
            if (i > 0)
            {
                lblShowMsg.Text = "record  saved";
                ShowAllGatePassStudent("REQUEST");
            }
            else
            {
                lblShowMsg.Text = "record not saved";
            }

            objClient = null;
            htTable = null;
        }
        catch (Exception Ex)
        {
            lblShowMsg.Text = Ex.Message;
        }
    }

    /// <summary>
    /// Saves a complaint the same way with GPRCANType COMPLAINT and the second dialog's fields;
    /// results and errors show in lblShwMsg1.
    /// </summary>
    protected void Btncomplaintsave1_Click(object sender, EventArgs e)
    {
        lblShwMsg1.Style.Add("display", "Block");
        try
        {
            WebService.SmsServicesClient objClient;
            Hashtable htTable;
            objClient = new WebService.SmsServicesClient();
            htTable = new Hashtable();
            htTable.Add("FY", Session["STUFY"].ToString());
            htTable.Add("UserID", "1");
            htTable.Add("AdmissionID", Session["AdmissionID"].ToString());
            htTable.Add("Date", System.DateTime.Now.ToString("dd/MM/yyyy"));
            htTable.Add("GPRCANType", "COMPLAINT");
            htTable.Add("PersonName", txtreceiverPerson1.Text);
            htTable.Add("Subject", txtSubject1.Text);
            htTable.Add("Description", txtdescription1.Text);
            htTable.Add("Identity", "Insert");
            int i = objClient.GetExecuteQuery("USP_tblStudentGatePass", htTable);
            if (i > 0)
            {
                lblShwMsg1.Text = "record  saved";
                ShowAllGatePassStudent("COMPLAINT");
            }
            else
            {
                lblShwMsg1.Text = "record not saved";
            }

            objClient = null;
            htTable = null;
        }
        catch (Exception Ex)
        {
            lblShwMsg1.Text = Ex.Message;
        }
    }

    #endregion

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
    }
    /// <summary>
    /// Marks event days on Calendar1. The event list is queried again for every rendered day, using
    /// the page number in ViewState; column 10 of each row is the event date and column 4 its
    /// title. A day matching a row gets the title in red, a light blue background and a tooltip.
    /// Errors are logged with WriteOnlineLog and rethrown.
    /// </summary>
    protected void Calendar1_DayRender(object sender, DayRenderEventArgs e)
    {
        try
        {
            Literal literal;
            literal = new Literal();
            literal.Visible = true;
            literal.Text = "<br/<small></small><br />";
            e.Cell.Controls.Add(literal);
            WebService.SmsServicesClient objClient;
            Hashtable htTable;
            DataTable dtTable = new DataTable();
            objClient = new WebService.SmsServicesClient();
            htTable = new Hashtable();
            htTable.Add("Identity", "GridBind");
            htTable.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            dtTable = objClient.GetTable("USP_mstEvent", htTable);

            foreach (DataRow dr in dtTable.Rows)
            {
                if (!string.IsNullOrEmpty(e.Day.Date.ToString("dd-MM-yyyy")) && !string.IsNullOrEmpty(dr[10].ToString()))
                {
                    DateTime start = DateTime.Parse(dr[10].ToString());

                    // Both dates go through ToShortDateString, so the comparison ignores the time
                    // of day and uses the server culture's short date format.
                    string adate = e.Day.Date.ToShortDateString();
                    string caldate = Convert.ToDateTime(dr[10].ToString()).ToShortDateString();
                    if (caldate.Equals(adate))
                    {
                        Label tooltip;
                        tooltip = new Label();
                        tooltip.Visible = true; tooltip.Text = dr[4].ToString();
                        string monthName = tooltip.Text;
                        tooltip.ForeColor = System.Drawing.Color.Red;
                        e.Cell.Controls.Add(tooltip);
                        e.Cell.BackColor = System.Drawing.Color.LightBlue;
                        e.Cell.ToolTip = dr[4].ToString();
                    }
                }
            }
        }
        catch (Exception EX)
        {
            WriteOnlineLog("error dayrender" + EX.ToString());
            throw;
        }

    }


    /// <summary>
    /// Starts an online payment. It needs a positive amount in lblAmnt and the student, year,
    /// branch, month and date values in Session. It loads the gateway credentials, records the fee
    /// type, amount, a new transaction id and the month text in Session, logs the attempt and saves
    /// the temporary amount, then redirects to the AIRPAY page or to the TransferFundAtom URL.
    /// Page_Load completes the payment from these Session values when the user comes back.
    /// </summary>
    protected void btnProPay_Click(object sender, EventArgs e)
    {

        // lblAmnt holds text such as "1500.00"; Convert.ToDecimal parses it with the server
        // culture, and a value of 0 or below stops the payment.
        if (Session["AdmissionNo"] != null
          && Convert.ToDecimal(lblAmnt.Text) > 0
          && Session["STUFY"] != null
          && Session["STUBranchID"] != null
          && Session["AdmissionID"] != null
          && Session["TList"] != null
          && Session["Date"] != null)
        {

            // Credentials are loaded again because the fields do not survive between requests.
            GetOnlineCredentials();

            // FeeType in Session tells SaveFee and SaveFeeT which fee the payment covers after the
            // return.
            if (rbRegular.Checked)
            {
                if (ddlSelMonth.SelectedValue == "Partial")
                {
                    Session["FeeType"] = "Partial";
                }
                else
                {
                    Session["FeeType"] = "Regular";
                }
            }
            else if (rbTransport.Checked)
            {
                Session["FeeType"] = "Transport";
            }
            // CoKls holds the decimal amount, whose ToString keeps the label's scale, so "1500.00"
            // stays "1500.00" when TempAmountSave stores it and Page_Load later compares it as
            // text.
            Session["CoKls"] = Convert.ToDecimal(lblAmnt.Text);
            // Transaction id: MA, the branch code and 8 random letters or digits from
            // GetRandomAlphanumericString.
            Session["MTxtID"] = "MA" + Session["BRcode"] + GetRandomAlphanumericString(8);
            // The selected text with hyphens removed, so "Apr-Jun" becomes "AprJun".
            Session["Month"] = ddlSelMonth.SelectedItem.ToString().Replace("-", "");
            // Custom variable: the short name and the month text with every space turned into a
            // dot, so "AB CD" and "AprJun" give "AB.CD.AprJun".
            Session["CusVar"] = (Session["Sname"] + " " + Session["Month"]).Replace(" ", ".");

            // The credential fields last for this request only, so they are copied into Session
            // before the redirect.
            Session["MerchantId"] = MerchantId;
            Session["Username"] = Username;
            Session["Password"] = Password;
            Session["APIkey"] = APIkey;
            Session["PrivateKey"] = PrivateKey;
            Session["SUCCESS_URL"] = SUCCESS_URL;
            Session["OnlinePayActive"] = OnlinePayActive;
            // SaveFeeLog needs the credentials and MTxtID set above; TempAmountSave writes the
            // amount Page_Load checks after the return.
            SaveFeeLog();
            TempAmountSave();
            Txnid = Session["MTxtID"].ToString();
            CoKls = Session["CoKls"].ToString();
            CustVar = Session["CusVar"].ToString();
            DTime = System.DateTime.Now.ToString("dd/MM/yyyy");

            if (Session["MTxtID"] != null)
            {
                // GateWay was upper-cased in GetOnlineCredentials, so the name matches in any
                // letter case.
                if (GateWay.ToString() == "AIRPAY")
                {
                    Response.Redirect("~/airpay/transaction.aspx");
                }
                else
                {
                    // Arguments by position: merchant id as login, Password as pass, a
                    // discretionary text, Username as product id, client code 001, a fixed
                    // customer account, the transaction type, amount, currency, service charge 0,
                    // transaction id, date, custom variable, APIkey as the signing key and
                    // SUCCESS_URL as the return address.
                    TransferFundAtom(Session["MerchantId"].ToString().Trim(), Session["Password"].ToString().Trim(),
          "NBFundtransfer", Session["Username"].ToString().Trim(), "001",
          "100000036600", "NBFundTransfer", CoKls.ToString().Trim(), "INR", "0",
          Txnid.ToString().Trim(), DTime.ToString().Trim(), CustVar.ToString().Trim(), Session["APIkey"].ToString().Trim(), Session["SUCCESS_URL"].ToString().Trim());
                }


            }
            // Response.Redirect with its default ends the response, so these lines run only when
            // no redirect took place.
            Session["MTxtID"] = null;

            Session["Month"] = null;
        }
        else
        {
            // Shown when a required Session value is missing or the amount is 0.
            Response.Write("Unknow Error Occured Please Re-Login And Try Angain");
        }
    }

    /// <summary>
    /// Hides the pay button and reprices for the new choice; the report-card check runs first and
    /// may show its alert.
    /// </summary>
    protected void ddlSelMonth_SelectedIndexChanged(object sender, EventArgs e)
    {
        btnProPay.Visible = false;

        ValidationCheckDefaulter();

        lblAmnt.Text = "0";
        CalculateFee();

    }
    /// <summary>
    /// Opens the online receipt for ViewState["FeeID"], which SaveFee set; Convert.ToInt32 of a
    /// missing id gives 0.
    /// </summary>
    protected void btnPrint_Click(object sender, EventArgs e)
    {
        lblPayementStatus.Text = string.Empty;
        string instURL = System.Web.HttpContext.Current.Request.Url.Authority;
        Response.Redirect("~/elsaTec/ReportViewer.aspx?value=OnlineReceipt&FeeID=" + Convert.ToInt32(this.ViewState["FeeID"]) +
            "&BranchID=" + Convert.ToInt32(Session["STUBranchID"]) + "&AdmissionID=" + Convert.ToInt32(Session["AdmissionID"]) + "&Session=" + Session["STUFY"].ToString(), false);
    }
    /// <summary>
    /// Shows msg in a browser alert once the page loads. JavaScriptStringEncode escapes quotes and
    /// line breaks so the text stays inside the string literal. The key is always Confirmation, so
    /// within one request only the first call registers a script.
    /// </summary>
    private void ShowMessage(string msg)
    {
        string sc = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(),
        "Confirmation", sc, true);
    }

    #region Report Card
    /// <summary>
    /// Opens the online report card when a real term is selected. With ConCat NA the paid month in
    /// feemonthid1 must reach the required month in feepaiduptomonthnew: 6 against 6 passes, while
    /// 5 against 6 shows the alert and hides the button. Any other ConCat value prints without that
    /// comparison. The term is passed by its text, the report type is W and Excel is FALSE.
    /// </summary>
    protected void btnprintReportCard_Click(object sender, EventArgs e)
    {
        if (ddlTerm.SelectedIndex > 0)
        {
            string ConCat = Convert.ToString(this.ViewState["ConCat"]);
            if (ConCat == "NA")
            {
                int monthid = Convert.ToInt32(this.ViewState["feepaiduptomonthnew"].ToString());
                int paidupto = Convert.ToInt32(this.ViewState["feemonthid1"].ToString());
                if (paidupto >= monthid)
                {
                    String serverName = string.Empty;
                    string HtmlContent = string.Empty;
                    #region Report Card
                    string iProdtable = string.Empty; string UsageType = string.Empty;

                    UsageType = "W";

                    string Excel = "FALSE";


                    string instURL = System.Web.HttpContext.Current.Request.Url.Authority;
                    // Query values are appended as they are; the branch, class and section ids
                    // come from Session.
                    Response.Redirect("~/elsaTec/ReportViewer.aspx?value=ReportCardOnline&BranchID="
                    + Session["STUBranchID"] + "&ClassID=" + Session["classid"].ToString() +
                    "&SectionID=" + Session["sectionid"].ToString() + "&TD=" + DateTime.Now.ToString("dd/MM/yyyy") +
                    "&TermID=" + ddlTerm.SelectedItem.Text.ToString() + "&AdmissionID=" + Convert.ToInt32(Session["AdmissionID"]) + "&ReportType="
                    + UsageType + "&FromRN=&ToRN=&Excel=" + Excel, false);
                    #endregion
                }
                else
                {
                    string alertmessage = this.ViewState["alertmessage"].ToString();
                    lblMessageReport.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>'" + alertmessage.ToString() + "'</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>X</a></div></div>";
                    btnprintReportCard.Visible = false;

                }
            }
            else
            {
                String serverName = string.Empty;
                string HtmlContent = string.Empty;
                #region Report Card
                string iProdtable = string.Empty; string UsageType = string.Empty;

                UsageType = "W";

                string Excel = "FALSE";


                string instURL = System.Web.HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=ReportCardOnline&BranchID="
                + Session["STUBranchID"] + "&ClassID=" + Session["classid"].ToString() +
                "&SectionID=" + Session["sectionid"].ToString() + "&TD=" + DateTime.Now.ToString("dd/MM/yyyy") +
                "&TermID=" + ddlTerm.SelectedItem.Text.ToString() + "&AdmissionID=" + Convert.ToInt32(Session["AdmissionID"]) + "&ReportType="
                + UsageType + "&FromRN=&ToRN=&Excel=" + Excel, false);
                #endregion
            }
        }
    }
    #endregion

    /// <summary>
    /// Each receipt row's command argument is its fee id; it is kept in ViewState and the receipt
    /// viewer opens for it with the branch, admission and year from Session.
    /// </summary>
    protected void grdShowLastFeeDetail_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        string ID = e.CommandArgument.ToString();
        this.ViewState["FeeID"] = ID;
        string instURL = System.Web.HttpContext.Current.Request.Url.Authority;
        Response.Redirect("~/elsaTec/ReportViewer.aspx?value=OnlineReceipt&FeeID=" + Convert.ToInt32(this.ViewState["FeeID"]) +
            "&BranchID=" + Convert.ToInt32(Session["STUBranchID"]) + "&AdmissionID=" + Convert.ToInt32(Session["AdmissionID"]) + "&Session=" + Session["STUFY"].ToString(), false);
    }

    #region Save Password
    /// <summary>
    /// Changes the parent password. The new and confirm entries must match; the old password is
    /// then checked with CheckParentLogin for the admission number and year, and only a returned
    /// row lets newpasword run. Exceptions are ignored, leaving Lblpswrd as it was.
    /// </summary>
    protected void btnpswrdsave_Click(object sender, EventArgs e)
    {
        if (newpswrd1.Text.ToString() == newpswrd.Text.ToString())
        {
            try
            {
                WebService.SmsServicesClient objClient;
                Hashtable htTable;
                DataTable dtTable = new DataTable();

                objClient = new WebService.SmsServicesClient();
                htTable = new Hashtable();
                htTable.Add("Identity", "CheckParentLogin");
                htTable.Add("AdmissionNo", Session["AdmissionNo"].ToString());
                // The old password is trimmed before the check, as the new one is before saving.
                htTable.Add("Password", oldpswrd.Text.ToString().Trim());
                htTable.Add("fy", Session["FY"].ToString());
                dtTable = objClient.GetTable("USP_Parent", htTable);

                if (dtTable.Rows.Count > 0)
                {
                    newpasword();
                }

                else
                {
                    Lblpswrd.Text = "Please enter correct password";
                }

                objClient = null;
                htTable = null;
                dtTable = null;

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
    /// Runs the FeeType identity of USP_Parent for the current admission number; there is no try
    /// block.
    /// </summary>
    public void FeeType()
    {
        WebService.SmsServicesClient objClient;
        Hashtable htTable;
        DataTable dtTable = new DataTable();

        objClient = new WebService.SmsServicesClient();
        htTable = new Hashtable();
        htTable.Add("Identity", "FeeType");
        htTable.Add("AdmissionNo", Session["AdmissionNo"].ToString());
        int updatecount = objClient.GetExecuteQuery("USP_Parent", htTable);
    }

    /// <summary>
    /// Stores the trimmed new password; the success text appears only when at least one row
    /// changed, otherwise Lblpswrd keeps its earlier text.
    /// </summary>
    public void newpasword()
    {
        WebService.SmsServicesClient objClient;
        Hashtable htTable;
        DataTable dtTable = new DataTable();

        objClient = new WebService.SmsServicesClient();
        htTable = new Hashtable();
        htTable.Add("Identity", "updatepaswrd");
        htTable.Add("AdmissionNo", Session["AdmissionNo"].ToString());
        htTable.Add("Password", newpswrd1.Text.ToString().Trim());
        int updatecount = objClient.GetExecuteQuery("USP_Parent", htTable);
        if (updatecount > 0)
        {
            Lblpswrd.Text = "Password Changed...!";

        }
    }
    #endregion

    /// <summary>
    /// Shows the homework panel and binds the homework entries.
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
        shortcut.Style.Add("display", "none");
        PrintWork.Style.Add("display", "none");
        light.Style.Add("display", "none");
        light1.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        clearlbl();
        pphomework();
    }
    /// <summary>
    /// Switching to regular fees rebuilds the month choices and prices the first one for that fee
    /// type. CalculateFee already calls BindgrdMonthFee, so the last line binds the same TList a
    /// second time.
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
    /// Switching to transport fees runs the same steps with the Transport fee type.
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
    /// Sets which fee-type radio buttons appear. A TransportFeeType of C hides both; otherwise a
    /// Transportmode of SCHOOL or School shows both along with PayFees, and any other mode hides
    /// both and PayFees. With no row everything is left as it was; errors show as an alert.
    /// </summary>
    private void TransportTypeCheck()
    {
        try
        {
            WebService.SmsServicesClient objClient;
            Hashtable htTable;
            DataTable dtTable = new DataTable();
            objClient = new WebService.SmsServicesClient();
            htTable = new Hashtable();
            htTable.Add("Identity", "CheckTranFeeType");
            htTable.Add("fy", Session["FY"]);
            dtTable = objClient.GetTable("USP_mstBranch", htTable);
            if (dtTable.Rows.Count > 0)
            {
                if (dtTable.Rows[0]["TransportFeeType"].ToString() == "C")
                {
                    rbRegular.Visible = false;
                    rbTransport.Visible = false;
                }
                else if (Session["Transportmode"].ToString() == "SCHOOL" || Session["Transportmode"].ToString() == "School")
                {
                    rbRegular.Visible = true;
                    rbTransport.Visible = true;
                    PayFees.Style.Add("display", "block");
                }
                else
                {
                    rbRegular.Visible = false;
                    rbTransport.Visible = false;
                    PayFees.Style.Add("display", "none");
                }
            }
            objClient = null;
            htTable = null;
            dtTable = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Loads the gateway settings for the student's branch and fee type into the credential fields
    /// and GateWay. With no row they stay null; errors show as an alert.
    /// </summary>
    private void GetOnlineCredentials()
    {
        try
        {
            WebService.SmsServicesClient objClient;
            Hashtable htTable;
            DataTable dtTable = new DataTable();
            objClient = new WebService.SmsServicesClient();
            htTable = new Hashtable();
            htTable.Add("Identity", "GetOnlineCredentials");
            if (rbRegular.Checked)
            {
                htTable.Add("FeeType", "Regular");
            }
            else if (rbTransport.Checked)
            {
                htTable.Add("FeeType", "Transport");
            }
            htTable.Add("BranchID", Session["STUBranchID"].ToString());
            dtTable = objClient.GetTable("USP_Parent", htTable);
            if (dtTable.Rows.Count > 0)
            {
                MerchantId = dtTable.Rows[0]["MerchantId"].ToString();
                Username = dtTable.Rows[0]["Username"].ToString();
                Password = dtTable.Rows[0]["Password"].ToString();
                APIkey = dtTable.Rows[0]["APIkey"].ToString();
                SUCCESS_URL = dtTable.Rows[0]["SUCCESS_URL"].ToString();
                OnlinePayActive = dtTable.Rows[0]["OnlinePayActive"].ToString();
                PrivateKey = dtTable.Rows[0]["Private_Key"].ToString();
                GateWay = dtTable.Rows[0]["PaymentGateWay"].ToString().ToUpper();
            }
            objClient = null;
            htTable = null;
            dtTable = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Returns length random characters drawn from the 62 ASCII letters and digits.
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
    /// Draws each character from 8 bytes of the cryptographic generator, read as an unsigned 64-bit
    /// number and taken modulo the count of distinct characters. For length 8 it reads 64 bytes; a
    /// value of 125 with 62 characters picks index 1, the second character.
    /// </summary>
    public static string GetRandomString(int length, IEnumerable<char> characterSet)
    {
        if (length < 0)
            throw new System.ArgumentException("length must not be negative", "length");
        // The cap keeps length * 8 within int range: 268,435,455 * 8 = 2,147,483,640.
        if (length > int.MaxValue / 8) // 268,435,455
            throw new System.ArgumentException("length is too big", "length");
        if (characterSet == null)
            throw new System.ArgumentNullException("characterSet");
        // Duplicates are removed so each character has one slot; Distinct keeps first occurrences
        // in their order.
        char[] characterArray = characterSet.Distinct().ToArray();
        if (characterArray.Length == 0)
            throw new System.ArgumentException("characterSet must not be empty", "characterSet");

        // Eight bytes per character give a 64-bit number, so the uneven spread from the modulo is
        // tiny for a set of 62.
        byte[] bytes = new byte[length * 8];

        using (RNGCryptoServiceProvider provider = new RNGCryptoServiceProvider())
        {
            provider.GetBytes(bytes);
        }

        char[] chars = new char[length];
        for (int i = 0; i < length; ++i)
        {
            // Reads bytes i*8 to i*8+7 in the machine's byte order.
            ulong value = BitConverter.ToUInt64(bytes, i * 8);
            chars[i] = characterArray[value % (uint)characterArray.Length];
        }
        return new string(chars);
    }
    /// <summary>
    /// Appends message and the current time to a per-day text file under the log folder, creating
    /// the folder and the file when absent. Any exception is swallowed, so logging never interrupts
    /// the caller.
    /// </summary>
    private void WriteOnlineLog(string message)
    {
        try
        {
            string filePath = @"C:\\logs";
            if (!Directory.Exists(filePath))
            {
                Directory.CreateDirectory(filePath);
            }
            // One file per day, named from DateTime.Today as dd-MM-yy.txt.
            filePath = filePath + @"\" + DateTime.Today.ToString("dd-MM-yy") + ".txt";
            if (!File.Exists(filePath))
            {
                // Dispose closes the handle from File.Create so AppendText can open the file.
                File.Create(filePath).Dispose();
            }

            using (StreamWriter sw = File.AppendText(filePath))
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
    /// Builds the same signed fund-transfer URL as TransferFundAtom and redirects the current
    /// response to it, writing the URL to the console rather than to the log file.
    /// </summary>
    public static void TransferFundAirpay(String MerchantLogin, String MerchantPass, String MerchantDiscretionaryData, String ProductID,
            String ClientCode, String CustomerAccountNo,
            String TransactionType, String TransactionAmount, String TransactionCurrency, String TransactionServiceCharge,
            String TransactionID, String TransactionDateTime, String CustVar, String HesReq
        , string RedirectUrl)
    {

        TransactionCurrency = "INR";
        string url;
        string inputparam;
        String clientCode = "001";
        string urlClientCode;
        byte[] bytes;

        string ru = RedirectUrl;
        try
        {
            bytes = System.Text.Encoding.UTF8.GetBytes(ClientCode);
            clientCode = System.Convert.ToBase64String(bytes);
            urlClientCode = System.Web.HttpUtility.UrlEncode(clientCode);

            url = "https://payment.atomtech.in/paynetz/epi/fts?login=[MerchantLogin]pass=[MerchantPass]ttype=[TransactionType]prodid=[ProductID]amt=[TransactionAmount]txncurr=[TransactionCurrency]txnscamt=[TransactionServiceCharge]clientcode=[ClientCode]txnid=[TransactionID]date=[TransactionDateTime]custacc=[CustomerAccountNo]udf9=[CustomVar]ru=[ru]signature=[signature]";
            url = url.Replace("[MerchantLogin]", MerchantLogin + "&");
            url = url.Replace("[MerchantPass]", MerchantPass + "&");
            url = url.Replace("[TransactionType]", TransactionType + "&");
            url = url.Replace("[ProductID]", ProductID + "&");
            url = url.Replace("[TransactionAmount]", TransactionAmount + "&");
            url = url.Replace("[TransactionCurrency]", TransactionCurrency + "&");
            url = url.Replace("[TransactionServiceCharge]", (TransactionServiceCharge + "&"));
            url = url.Replace("[ClientCode]", (urlClientCode + "&"));
            url = url.Replace("[TransactionID]", TransactionID + "&");
            url = url.Replace("[TransactionDateTime]", TransactionDateTime + "&");
            url = url.Replace("[CustomerAccountNo]", CustomerAccountNo + "&");
            url = url.Replace("[CustomVar]", (System.Web.HttpUtility.UrlEncode(CustVar).Replace("+", " ")) + "&");
            url = url.Replace("[ru]", ru + "&");
            string key = HesReq.ToString().Trim();
            string signature = "";
            inputparam = MerchantLogin + MerchantPass + TransactionType + ProductID + TransactionID +
                TransactionAmount + TransactionCurrency;

            byte[] keyBytes = System.Text.Encoding.UTF8.GetBytes(key);
            HMACSHA512 myhmacsha512 = new HMACSHA512(keyBytes);
            byte[] hashValue = myhmacsha512.ComputeHash(System.Text.Encoding.UTF8.GetBytes(inputparam));
            signature = byteToHexString(hashValue).ToLower();
            url = url.Replace("[signature]", signature);
            Console.WriteLine(url);

            HttpContext.Current.Response.Redirect(url);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }
    /// <summary>
    /// Builds the gateway fund-transfer URL and redirects the current response to it. Each
    /// placeholder in the template is replaced by its value plus '&amp;', which supplies the
    /// separators the template lacks; the ru value gets one as well, so signature= follows it. The
    /// signature is the lowercase hex HMAC-SHA512, keyed with HesReq, of login, pass, transaction
    /// type, product id, transaction id, amount and currency joined with no separators. The URL is
    /// written to the log with its pass value masked before the redirect.
    /// </summary>
    public static void TransferFundAtom(String MerchantLogin, String MerchantPass, String MerchantDiscretionaryData, String ProductID,
            String ClientCode, String CustomerAccountNo,
            String TransactionType, String TransactionAmount, String TransactionCurrency, String TransactionServiceCharge,
            String TransactionID, String TransactionDateTime, String CustVar, String HesReq
        , string RedirectUrl)
    {

        // Currency is INR whatever the caller passed, and the signature uses this value.
        TransactionCurrency = "INR";
        string url;
        string inputparam;
        String clientCode = "001";
        string urlClientCode;
        byte[] bytes;

        string ru = RedirectUrl;
        try
        {
            // The client code goes out Base64-encoded and then URL-encoded; "001" becomes "MDAx",
            // which URL encoding leaves unchanged.
            bytes = System.Text.Encoding.UTF8.GetBytes(ClientCode);
            clientCode = System.Convert.ToBase64String(bytes);
            urlClientCode = System.Web.HttpUtility.UrlEncode(clientCode);

            url = "https://payment.atomtech.in/paynetz/epi/fts?login=[MerchantLogin]pass=[MerchantPass]ttype=[TransactionType]prodid=[ProductID]amt=[TransactionAmount]txncurr=[TransactionCurrency]txnscamt=[TransactionServiceCharge]clientcode=[ClientCode]txnid=[TransactionID]date=[TransactionDateTime]custacc=[CustomerAccountNo]udf9=[CustomVar]ru=[ru]signature=[signature]";
            url = url.Replace("[MerchantLogin]", MerchantLogin + "&");
            url = url.Replace("[MerchantPass]", MerchantPass + "&");
            url = url.Replace("[TransactionType]", TransactionType + "&");
            url = url.Replace("[ProductID]", ProductID + "&");
            url = url.Replace("[TransactionAmount]", TransactionAmount + "&");
            url = url.Replace("[TransactionCurrency]", TransactionCurrency + "&");
            url = url.Replace("[TransactionServiceCharge]", (TransactionServiceCharge + "&"));
            url = url.Replace("[ClientCode]", (urlClientCode + "&"));
            url = url.Replace("[TransactionID]", TransactionID + "&");
            url = url.Replace("[TransactionDateTime]", TransactionDateTime + "&");
            url = url.Replace("[CustomerAccountNo]", CustomerAccountNo + "&");
            // Only the custom variable is URL-encoded, with '+' turned back into a space; the
            // other values go in as given, so an '&' inside one would split it into extra
            // parameters.
            url = url.Replace("[CustomVar]", (System.Web.HttpUtility.UrlEncode(CustVar).Replace("+", " ")) + "&");
            url = url.Replace("[ru]", ru + "&");
            string key = HesReq.ToString().Trim();
            string signature = "";
            // Changing the fields or their order here changes the signature.
            inputparam = MerchantLogin + MerchantPass + TransactionType + ProductID + TransactionID +
                TransactionAmount + TransactionCurrency;

            byte[] keyBytes = System.Text.Encoding.UTF8.GetBytes(key);
            HMACSHA512 myhmacsha512 = new HMACSHA512(keyBytes);
            // The key and the joined fields are both UTF-8 encoded before hashing.
            byte[] hashValue = myhmacsha512.ComputeHash(System.Text.Encoding.UTF8.GetBytes(inputparam));
            // byteToHexString gives uppercase digits; ToLower makes the signature lowercase.
            signature = byteToHexString(hashValue).ToLower();
            url = url.Replace("[signature]", signature);

            string filePath = @"C:\\logs";
            if (!Directory.Exists(filePath))
            {
                Directory.CreateDirectory(filePath);
            }
            filePath = filePath + @"\" + DateTime.Today.ToString("dd-MM-yy") + ".txt";
            if (!File.Exists(filePath))
            {
                File.Create(filePath).Dispose();
            }

            using (StreamWriter sw = File.AppendText(filePath))
            {
                // Replaces the exact pass=value& segment with pass=****& so the log line omits the
                // password value.
                sw.WriteLine(url.Replace("pass=" + MerchantPass + "&", "pass=****&") + " " + DateTime.Now.ToString());
                sw.Flush();
                sw.Close();
            }
            HttpContext.Current.Response.Redirect(url);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    /// <summary>
    /// Writes each byte as two uppercase hex digits, padding values below 16 with a leading 0:
    /// bytes 0x0A and 0xFF give "0AFF".
    /// </summary>
    public static string byteToHexString(byte[] byData)
    {
        StringBuilder sb = new StringBuilder((byData.Length) * 2);
        for (int i = 0; i < byData.Length; i++)
        {
            int v = byData[i] & 0xff;
            if (v < 16)
            {
                sb.Append('0');
            }

            sb.Append(v.ToString("X"));
        }
        return sb.ToString();
    }

    /// <summary>
    /// Shows the assignment panel and binds the current page, or the page typed in txtPageNo.
    /// </summary>
    protected void lnkbtnassigner_Click(object sender, EventArgs e)
    {
        gdvUnitMarks.Style.Add("display", "none");
        lblMessageReport.Style.Add("display", "none");
        DivOnlineTest.Style.Add("display", "none");
        lblMessage.Style.Add("display", "None");

        PaidFees.Style.Add("display", "none");
        classtchr.Style.Add("display", "none");
        grdass.Style.Add("display", "block");
        ReportCard.Style.Add("display", "none");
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
        clearlbl();
        lblPayementStatus.Text = string.Empty;
        BindGridAssignment();
    }
    /// <summary>
    /// Binds one page of assignments. A non-empty, non-zero txtPageNo overrides
    /// ViewState["PageNumber"]; a non-numeric entry throws, and the message shows in lblErrorMsg.
    /// The count column of the first row is the total, kept in ViewState["CountRecord"] for the
    /// page jump; an empty page sets it to 0. Clear() then empties the request dialog fields.
    /// </summary>
    private void BindGridAssignment()
    {
        try
        {
            WebService.SmsServicesClient objClient;
            Hashtable htTable;

            DataTable dtTable = new DataTable();

            objClient = new WebService.SmsServicesClient();
            htTable = new Hashtable();
            htTable.Add("Identity", "BindAssignmentnew");
            htTable.Add("AdmissionID", Convert.ToInt32(Session["AdmissionID"]));

            // Any non-empty value other than "0" counts as a typed page.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                htTable.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                htTable.Add("PageNumber", Convert.ToInt32(this.ViewState["PageNumber"]));
            }
            dtTable = objClient.GetTable("USP_tblStudentGatePass", htTable);
            if (dtTable.Rows.Count > 0)
            {
                grdassigner.DataSource = dtTable;
                grdassigner.DataBind();
                lblRecordCount.Text = dtTable.Rows[0]["count"].ToString();
                this.ViewState["CountRecord"] = dtTable.Rows[0]["count"];
            }
            else
            {
                grdassigner.DataSource = dtTable;
                grdassigner.DataBind();
                lblRecordCount.Text = "0";
                this.ViewState["CountRecord"] = 0;
            }

            objClient = null;
            htTable = null;
            dtTable = null;
            Clear();


        }
        catch (Exception Ex)
        {
            lblErrorMsg.Text = Ex.Message;
        }
    }
    /// <summary>
    /// Jumps to the page typed in txtPageNo when it is within ceil(CountRecord / 10), taking ten
    /// rows per page: 23 records give 2.3, so pages 1 to 3 are accepted and 4 is ignored with no
    /// message.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                double PageCount = (Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(10));
                double OnlinefeeCeil = Math.Ceiling(PageCount);

                if (OnlinefeeCeil >= Convert.ToInt32(txtPageNo.Text))
                {
                    lblErrorMsg.Text = string.Empty;
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    BindGridAssignment();
                }
            }
            else
            {
                lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception Ex)
        {
            lblErrorMsg.Text = Ex.Message;
        }
    }
    /// <summary>
    /// Searches assignments by type, date and title. A null sender marks an internal call from
    /// imgNext_Click or imgPrev_Click, which keeps the page number they set; a real click goes back
    /// to page 1. Empty filters are sent as empty strings, and the dropdown value 0 means no type.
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
            string type = string.Empty, date = string.Empty, subject = string.Empty;
            if (ddlAssignment.SelectedValue != "0")
            {
                type = ddlAssignment.SelectedItem.Text.ToString();
            }
            if (txtDateSelect.Text.Trim() != "")
            {
                date = txtDateSelect.Text.Trim();
            }
            if (txtTitle.Text.Trim() != "")
            {
                subject = txtTitle.Text.Trim();
            }

            WebService.SmsServicesClient objClient;
            Hashtable htTable;
            DataTable dtTable = new DataTable();

            objClient = new WebService.SmsServicesClient();
            htTable = new Hashtable();
            htTable.Add("Identity", "BindAssignmentnew");
            htTable.Add("AdmissionID", Convert.ToInt32(Session["AdmissionID"]));
            htTable.Add("Type", type);
            htTable.Add("Subject", subject);
            htTable.Add("Date", date);

            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                htTable.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                htTable.Add("PageNumber", Convert.ToInt32(this.ViewState["PageNumber"]));
            }

            dtTable = objClient.GetTable("USP_tblStudentGatePass", htTable);
            if (dtTable.Rows.Count > 0)
            {
                grdassigner.DataSource = dtTable;
                grdassigner.DataBind();
                lblRecordCount.Text = dtTable.Rows[0]["count"].ToString();
                this.ViewState["CountRecord"] = dtTable.Rows[0]["count"];
            }
            else
            {
                grdassigner.DataSource = dtTable;
                grdassigner.DataBind();
                lblRecordCount.Text = "0";
                this.ViewState["CountRecord"] = 0;
            }

            objClient = null;
            htTable = null;
            dtTable = null;


        }
        catch (Exception Ex)
        {
            lblErrorMsg.Text = Ex.Message;
        }
    }
    /// <summary>
    /// Filters assignments by type only, keeping the current page number or the one typed in
    /// txtPageNo.
    /// </summary>
    protected void ddlAssignment_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            string type = string.Empty;
            WebService.SmsServicesClient objClient;
            Hashtable htTable;
            DataTable dtTable = new DataTable();

            objClient = new WebService.SmsServicesClient();
            htTable = new Hashtable();
            htTable.Add("Identity", "BindAssignmentnew");
            htTable.Add("AdmissionID", Convert.ToInt32(Session["AdmissionID"]));

            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                htTable.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                htTable.Add("PageNumber", Convert.ToInt32(this.ViewState["PageNumber"]));
            }
            if (ddlAssignment.SelectedValue != "0")
            {
                type = ddlAssignment.SelectedItem.Text.ToString();
            }

            htTable.Add("Type", type);
            dtTable = objClient.GetTable("USP_tblStudentGatePass", htTable);
            if (dtTable.Rows.Count > 0)
            {
                grdassigner.DataSource = dtTable;
                grdassigner.DataBind();
                lblRecordCount.Text = dtTable.Rows[0]["count"].ToString();
                this.ViewState["CountRecord"] = dtTable.Rows[0]["count"];
            }
            else
            {
                grdassigner.DataSource = dtTable;
                grdassigner.DataBind();
                lblRecordCount.Text = "0";
                this.ViewState["CountRecord"] = 0;
            }

            objClient = null;
            htTable = null;
            dtTable = null;
        }
        catch (Exception Ex)
        {
            lblErrorMsg.Text = Ex.Message;
        }

    }
    /// <summary>
    /// Column 6 holds the attachment path; the placeholder image path disables the row's view
    /// button and gives it the disabled style.
    /// </summary>
    protected void grdassigner_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            DataRowView rowView = (DataRowView)e.Row.DataItem;
            string imgPath = rowView[6].ToString();
            if (imgPath == "/Media/Others/noimage.png")
            {
                ImageButton img = (ImageButton)e.Row.FindControl("imgbtnView1");
                img.Enabled = false;
                img.CssClass = "disabledImageButton";
            }
        }
    }
    /// <summary>
    /// VIEW1 opens the image panel and the fade layer for the row id in the command argument.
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
    /// Loads the assignment image for ID from a fixed network share, embeds it in Img1 as a base64
    /// data URI and links lnkResume to the share path. The file name is kept in ViewState for
    /// ImgDownload_Click. The MIME subtype is the extension without its dot: ".png" becomes " png",
    /// then "png". Errors are ignored, leaving the panel as it was.
    /// </summary>
    private void GetImage(int ID)
    {
        try
        {
            WebService.SmsServicesClient objClient = new WebService.SmsServicesClient();
            Hashtable htTable;
            DataTable dtTable = new DataTable();
            htTable = new Hashtable();
            htTable.Add("ID", ID);
            htTable.Add("Identity", "GetImage");
            dtTable = objClient.GetTable("USP_tblStudentGatePass", htTable);
            if (dtTable.Rows.Count > 0)
            {
                this.ViewState["imgurl"] = dtTable.Rows[0]["img1"].ToString();
                // The stored relative path is joined to the fixed share root.
                string imgUrl = @"\\203.0.113.10\" + dtTable.Rows[0]["img1"].ToString();
                string fileName = null;
                fileName = Path.GetFileName(imgUrl);
                this.ViewState["Filename"] = fileName.ToString();
                // FileInfo is built from the bare file name only to read its extension.
                FileInfo fi = new FileInfo(fileName);
                string name = fi.Name;
                string path = fi.FullName;
                string type = fi.Extension;
                Img1.Visible = true;
                lnkResume.Attributes.Add("href", imgUrl);
                WebClient webClient = new WebClient();
                // WebClient treats the share path as a file URI and reads the bytes directly.
                byte[] imageArray = webClient.DownloadData(imgUrl);
                MemoryStream ms = new MemoryStream(imageArray);
                Img1.ImageUrl = "data:image/" + type.Replace('.', ' ').Trim() + ";base64," + Convert.ToBase64String(ms.ToArray(), 0, ms.ToArray().Length);
            }
            objClient = null;
            htTable = null;
            dtTable = null;
        }
        catch (Exception Ex)
        {

        }
    }
    protected void imgClose1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        pnlImage1.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
    }

    /// <summary>
    /// Streams the file named in ViewState["Filename"] from the share's Media\Others folder as
    /// binary content. CompleteRequest ends the pipeline after the write without aborting the
    /// thread; errors show in full in lblErrorMsg.
    /// </summary>
    protected void ImgDownload_Click(object sender, EventArgs e)
    {
        try
        {
            string filename = this.ViewState["Filename"].ToString();
            Response.Clear();
            Response.ContentType = "application/octet-stream";
            Response.AppendHeader("Content-Disposition", ("filename=" + filename));
            Response.TransmitFile("\\\\203.0.113.10\\Media\\Others\\" + filename);
            HttpContext.Current.ApplicationInstance.CompleteRequest();

        }
        catch (Exception Ex)
        {
            lblErrorMsg.Text = Ex.ToString();
        }
    }
    /// <summary>
    /// Moves to the next assignment page and rebinds through btnSearch_Click with a null sender so
    /// the new page number is kept.
    /// </summary>
    protected void imgNext_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            int a = Convert.ToInt32(ViewState["PageNumber"]);
            double countA = Convert.ToDouble(ViewState["CountRecord"]);//total record count
            double PageCount = (Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]));
            double OnlinefeeCeil = Math.Ceiling(PageCount);
            if (OnlinefeeCeil > 10)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
                btnSearch_Click(null, null);
            }
            pgno = Convert.ToInt32(ViewState["PageNumber"]);
        }
        catch (Exception Ex)
        {
            lblErrorMsg.Text = Ex.Message;
        }
    }
    /// <summary>
    /// Moves back one assignment page; the page number never drops below 1.
    /// </summary>
    protected void imgPrev_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        try
        {
            int a = Convert.ToInt32(ViewState["PageNumber"]);
            txtPageNo.Text = string.Empty;

            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                btnSearch_Click(null, null);
            }
        }
        catch (Exception Ex)
        {
            lblErrorMsg.Text = Ex.Message;
        }
    }
    /// <summary>
    /// Fills ddlAssignment from the mstAssignment master list with a Select row of value 0 at the
    /// top; btnSearch_Click and ddlAssignment_SelectedIndexChanged treat 0 as no type filter.
    /// </summary>
    private void BindAssignment()
    {
        try
        {
            WebService.SmsServicesClient objClient;
            Hashtable htTable;

            DataTable dtTable = new DataTable();

            objClient = new WebService.SmsServicesClient();
            htTable = new Hashtable();
            htTable.Add("Identity", "mstAssignment");
            dtTable = objClient.GetTable("Usp_MasterBindData", htTable);


            DataRow dr = dtTable.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            dtTable.Rows.InsertAt(dr, 0);

            ddlAssignment.DataSource = dtTable;
            ddlAssignment.DataTextField = "FullName";
            ddlAssignment.DataValueField = "ID";
            ddlAssignment.DataBind();

            objClient = null;
            htTable = null;
            dtTable = null;

        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    #region Class Teacher
    /// <summary>
    /// Shows the class-teacher panel and binds the subject-teacher list for the student's class and
    /// section.
    /// </summary>
    protected void lnkclassthrsub_Click(object sender, EventArgs e)
    {
        gdvUnitMarks.Style.Add("display", "none");
        DivOnlineTest.Style.Add("display", "none");
        lblMessage.Style.Add("display", "None");
        Dvgallery.Style.Add("display", "none");
        divvideo.Style.Add("display", "none");
        PaidFees.Style.Add("display", "none");
        grdevent.Style.Add("display", "none");
        grdass.Style.Add("display", "None");
        ReportCard.Style.Add("display", "none");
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
        BindGridSubjectTeacher();
    }
    /// <summary>
    /// Binds one page of subject teachers for the class and section in lblclassid and lblsectionid.
    /// It shares ViewState["PageNumber"] with the assignment grid, so paging either grid moves the
    /// other's starting page. A non-numeric page entry or class id throws and shows as an alert.
    /// </summary>
    private void BindGridSubjectTeacher()
    {
        try
        {
            WebService.SmsServicesClient objClient;
            Hashtable htTable;
            DataTable dtTable = new DataTable();

            objClient = new WebService.SmsServicesClient();
            htTable = new Hashtable();
            htTable.Add("Identity", "GetData");
            htTable.Add("FY", Session["FY"]);
            // lblclassid and lblsectionid are filled by GetDetails on every request.
            htTable.Add("ClassID", Convert.ToInt32(lblclassid.Text));
            htTable.Add("SectionID", Convert.ToInt32(lblsectionid.Text));
            if (txtclasspgno.Text != null && txtclasspgno.Text != string.Empty && txtclasspgno.Text != "" && txtclasspgno.Text != "0")
            {
                htTable.Add("PageNumber", Convert.ToInt32(txtclasspgno.Text.Trim()));
            }
            else
            {
                htTable.Add("PageNumber", Convert.ToInt32(this.ViewState["PageNumber"]));
            }
            dtTable = objClient.GetTable("USP_mstTeacherClassSubject", htTable);
            if (dtTable.Rows.Count > 0)
            {
                GridSubjectTeacher.DataSource = dtTable;
                GridSubjectTeacher.DataBind();
                lblclassthrrecords.Text = dtTable.Rows[0]["count"].ToString();
            }
            else
            {
                GridSubjectTeacher.DataSource = null;
                GridSubjectTeacher.DataBind();
                lblclassthrrecords.Text = "0";
            }
            objClient = null;
            htTable = null;
            dtTable = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Jumps to the typed subject-teacher page when it is within ceil(CountRecord / 10).
    /// </summary>
    protected void btnclassgo_Click(object sender, EventArgs e)
    {
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        try
        {
            if (txtclasspgno.Text != null && txtclasspgno.Text != string.Empty && txtclasspgno.Text != "" && txtclasspgno.Text != "0")
            {
                double PageCount = (Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(10));
                double OnlinefeeCeil = Math.Ceiling(PageCount);

                if (OnlinefeeCeil >= Convert.ToInt32(txtclasspgno.Text))
                {
                    lblErrorMsg.Text = string.Empty;
                    ViewState["PageNumber"] = Convert.ToInt32(txtclasspgno.Text);
                    BindGridSubjectTeacher();
                }
            }
            else
            {
                lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception Ex)
        {
            lblErrorMsg.Text = Ex.Message;
        }
    }
    /// <summary>
    /// Advances the subject-teacher page and rebinds.
    /// </summary>
    protected void imgclassnext_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        lblMsg.Style.Add("display", "none");
        try
        {
            txtclasspgno.Text = string.Empty;
            double PageCount = (Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]));
            double OnlinefeeCeil = Math.Ceiling(PageCount);
            if (OnlinefeeCeil > 10)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
                BindGridSubjectTeacher();
            }
        }
        catch (Exception Ex)
        {
            lblMsg.Text = Ex.Message;
        }
    }
    /// <summary>
    /// Goes back one subject-teacher page, never below 1.
    /// </summary>
    protected void imgclassprev_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        lblMsg.Style.Add("display", "none");
        try
        {
            txtclasspgno.Text = string.Empty;
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                BindGridSubjectTeacher();
            }
        }
        catch (Exception Ex)
        {
            lblMsg.Text = Ex.Message;
        }
    }
    #endregion

    #region Gallery
    /// <summary>
    /// Shows the gallery panel; it binds no data.
    /// </summary>
    protected void lnkgallery_Click(object sender, EventArgs e)
    {
        gdvUnitMarks.Style.Add("display", "none");
        DivOnlineTest.Style.Add("display", "none");
        grdevent.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        lblMessageReport.Style.Add("display", "none");
        PaidFees.Style.Add("display", "none");
        classtchr.Style.Add("display", "none");
        grdass.Style.Add("display", "None");
        ReportCard.Style.Add("display", "none");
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
        Dvgallery.Style.Add("Display", "block");
    }
    /// <summary>
    /// Shows the clicked thumbnail's data URI at full size in pnlImage1 over the fade layer.
    /// </summary>
    private void imggallery_Click(object sender, ImageClickEventArgs e)
    {
        string img = ((ImageButton)sender).ImageUrl;

        pnlImage1.Style.Add("display", "block");
        fade.Style.Add("display", "block");
        imggal.ImageUrl = ((ImageButton)sender).ImageUrl;
    }
    /// <summary>
    /// Builds clickable thumbnails for the class and section. Each row's first five columns are
    /// joined with commas and split again, so a column holding several comma-separated paths yields
    /// several tokens and an empty column yields an empty token. Tokens with a .jpeg, .png, .gif or
    /// .jpg extension (matched case-sensitively) are downloaded from the share and added to
    /// Panelgallery as 120-pixel ImageButtons; others are skipped. With no rows a No Records Found
    /// label is added.
    /// </summary>
    private void bindgallery()
    {
        try
        {
            WebService.SmsServicesClient objClient;
            Hashtable htTable;

            DataTable dtTable = new DataTable();

            objClient = new WebService.SmsServicesClient();
            htTable = new Hashtable();
            htTable.Add("Identity", "bindgallery");
            htTable.Add("ClassID", Convert.ToInt32(lblclassid.Text));
            htTable.Add("SectionID", Convert.ToInt32(lblsectionid.Text));
            dtTable = objClient.GetTable("USP_tblStudentGatePass", htTable);
            int count = dtTable.Rows.Count;
            if (dtTable.Rows.Count > 0)
            {
                foreach (DataRow item in dtTable.Rows)
                {

                    String strPath1 = item[0].ToString();
                    String strPath2 = item[1].ToString();
                    String strPath3 = item[2].ToString();
                    String strPath4 = item[3].ToString();
                    String strPath5 = item[4].ToString();

                    String strPath = (strPath1 + "," + strPath2 + "," + strPath3 + "," + strPath4 + "," + strPath5);
                    string[] tokens = strPath.Split(',');
                    int Count = tokens.Count();

                    foreach (string token in tokens)
                    {
                        string imgPath = @"\\203.0.113.10\" + token.ToString();
                        string fileName = null;
                        fileName = Path.GetFileName(imgPath);
                        // ViewState["Filename"] ends up holding the last token's file name.
                        this.ViewState["Filename"] = fileName.ToString();
                        FileInfo fi = new FileInfo(fileName);
                        string name = fi.Name;
                        string path = fi.FullName;
                        string type = fi.Extension;

                        if (type == ".jpeg" || type == ".png" || type == ".gif" || type == ".jpg")
                        {
                            ImageButton btn = new ImageButton();
                            WebClient webClient = new WebClient();
                            byte[] imageArray = webClient.DownloadData(imgPath);
                            MemoryStream ms = new MemoryStream(imageArray);
                            btn.ImageUrl = "data:image/" + type.Replace('.', ' ').Trim() + ";base64," + Convert.ToBase64String(ms.ToArray(), 0, ms.ToArray().Length);
                            btn.Width = Unit.Pixel(120);
                            btn.Height = Unit.Pixel(120);
                            btn.Style.Add("padding", "5px");
                            btn.Style.Add("border", "Grey");
                            // The click handler is attached here, so a click raises it only if the
                            // buttons are built again on the postback before events are raised.
                            btn.Click += imggallery_Click;
                            Panelgallery.Controls.Add(btn);
                        }
                    }
                }
            }
            else
            {
                Label lbl = new Label();
                lbl.Visible = true;
                lbl.Text = "No Records Found";
                Panelgallery.Controls.Add(lbl);
            }

            objClient = null;
            htTable = null;
            dtTable = null;


        }
        catch (Exception Ex)
        {
            lblErrorMsg.Text = Ex.Message;
        }
    }
    #endregion
    #region video
    /// <summary>
    /// Shows the gallery panel and hides the video panel.
    /// </summary>
    protected void lnkphotos_Click(object sender, EventArgs e)
    {
        gdvUnitMarks.Style.Add("display", "none");
        lblMessageReport.Style.Add("display", "none");
        DivOnlineTest.Style.Add("display", "none");
        lblMessage.Style.Add("display", "None");
        PaidFees.Style.Add("display", "none");
        classtchr.Style.Add("display", "none");
        grdass.Style.Add("display", "None");
        ReportCard.Style.Add("display", "none");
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
        Dvgallery.Style.Add("display", "block");
        divvideo.Style.Add("display", "None");

    }
    /// <summary>
    /// Shows the video panel and binds its list.
    /// </summary>
    protected void LinkButton8_Click(object sender, EventArgs e)
    {
        lblMessageReport.Style.Add("display", "none");
        DivOnlineTest.Style.Add("display", "none");
        lblMessage.Style.Add("display", "None");
        PaidFees.Style.Add("display", "none");
        classtchr.Style.Add("display", "none");
        grdass.Style.Add("display", "None");
        ReportCard.Style.Add("display", "none");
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
        Dvgallery.Style.Add("display", "none");
        divvideo.Style.Add("display", "block");

        bindvideo();
    }
    /// <summary>
    /// Binds the class and section videos to GridView1; an empty table is bound too, so old rows
    /// are cleared. There is no try block.
    /// </summary>
    private void bindvideo()
    {
        WebService.SmsServicesClient objClient;
        Hashtable htTable;

        DataTable dtTable = new DataTable();

        objClient = new WebService.SmsServicesClient();
        htTable = new Hashtable();
        htTable.Add("Identity", "BindVideo");
        htTable.Add("ClassID", Convert.ToInt32(lblclassid.Text));
        htTable.Add("SectionID", Convert.ToInt32(lblsectionid.Text));
        dtTable = objClient.GetTable("USP_tblStudentGatePass", htTable);
        if (dtTable.Rows.Count > 0)
        {
            GridView1.DataSource = dtTable;
            GridView1.DataBind();
        }
        else
        {
            GridView1.DataSource = dtTable;
            GridView1.DataBind();
        }
        objClient = null;
        htTable = null;
        dtTable = null;
    }
    #endregion

    #region Event
    /// <summary>
    /// Shows the event panel; Calendar1_DayRender marks the event days as the calendar renders.
    /// </summary>
    protected void lnkevent_Click(object sender, EventArgs e)
    {
        gdvUnitMarks.Style.Add("display", "none");
        lblMessageReport.Style.Add("display", "none");
        DivOnlineTest.Style.Add("display", "none");
        Dvgallery.Style.Add("Display", "none");
        divvideo.Style.Add("display", "None");
        classtchr.Style.Add("display", "none");
        lblMessage.Style.Add("display", "None");
        grdevent.Style.Add("display", "Block");
        PaidFees.Style.Add("display", "none");
        grdass.Style.Add("display", "None");
        ReportCard.Style.Add("display", "none");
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
    }
    #endregion

    #region Show Test
    /// <summary>
    /// Shows the online-test panel. BindGridOnlineTest1 must run before BindGridOnlineTest2 because
    /// it sets ViewState["TitleID"], which the second reads.
    /// </summary>
    protected void lnkOnlineTest_Click(object sender, EventArgs e)
    {
        DivOnlineTest.Style.Add("display", "block");
        gdvUnitMarks.Style.Add("display", "none");
        lblMessageReport.Style.Add("display", "none");
        Dvgallery.Style.Add("Display", "none");
        divvideo.Style.Add("display", "None");
        classtchr.Style.Add("display", "none");
        lblMessage.Style.Add("display", "None");
        grdevent.Style.Add("display", "None");
        PaidFees.Style.Add("display", "none");
        grdass.Style.Add("display", "None");
        ReportCard.Style.Add("display", "none");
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
        BindGridOnlineTest();
        BindGridOnlineTest1();
        BindGridOnlineTest2();
        TodayActiveTest();
    }

    /// <summary>
    /// Looks up the active exam title for the class and section. A match shows the exam banner with
    /// its title and keeps its id in ViewState["TitleID"]; no match hides the banner and clears the
    /// id.
    /// </summary>
    private void BindGridOnlineTest1()
    {
        try
        {
            WebService.SmsServicesClient objClient;
            Hashtable htTable;

            DataTable dtTable = new DataTable();

            objClient = new WebService.SmsServicesClient();
            htTable = new Hashtable();
            htTable.Add("Identity", "SelectActiveExamTitle1");
            htTable.Add("ClassID", lblclassid.Text);
            htTable.Add("SectionID", lblsectionid.Text);
            dtTable = objClient.GetTable("USP_OnlineStudentTest", htTable);
            if (dtTable.Rows.Count > 0)
            {
                DVexamactive.Style.Add("display", "block");
                lnkbtnexam.Text = dtTable.Rows[0]["TitleName"].ToString();
                ViewState["TitleID"] = dtTable.Rows[0]["ID"].ToString();
                var test = ViewState["TitleID"].ToString();
                active = 1;
            }
            else
            {
                DVexamactive.Style.Add("display", "none");
                ViewState["TitleID"] = null;
            }
            objClient = null;
            htTable = null;
            dtTable = null;
        }
        catch (Exception Ex)
        {
            lblErrorMsg.Text = Ex.Message;
        }
    }


    /// <summary>
    /// Hides the exam banner when a TestCount row exists for this student and exam; otherwise shows
    /// it only when an exam id was found.
    /// </summary>
    private void BindGridOnlineTest2()
    {
        try
        {
            WebService.SmsServicesClient objClient;
            Hashtable htTable;
            DataTable dtTable = new DataTable();

            objClient = new WebService.SmsServicesClient();
            htTable = new Hashtable();
            htTable.Add("Identity", "TestCount");
            htTable.Add("AdmissionID", Session["AdmissionID"]);
            // A null TitleID is passed as it is.
            htTable.Add("ID", ViewState["TitleID"]);
            dtTable = objClient.GetTable("USP_OnlineStudentTest", htTable);
            if (dtTable.Rows.Count > 0)
            {
                DVexamactive.Style.Add("display", "none");
            }
            else if (ViewState["TitleID"] != null)
            {
                DVexamactive.Style.Add("display", "block");
            }
            objClient = null;
            htTable = null;
            dtTable = null;
        }
        catch (Exception Ex)
        {
            lblErrorMsg.Text = Ex.Message;
        }
    }
    /// <summary>
    /// Binds the active exam titles to GrdOnlinetest; an empty table is bound too, so old rows
    /// clear.
    /// </summary>
    private void BindGridOnlineTest()
    {
        try
        {
            WebService.SmsServicesClient objClient;
            Hashtable htTable;
            DataTable dtTable = new DataTable();

            objClient = new WebService.SmsServicesClient();
            htTable = new Hashtable();
            htTable.Add("Identity", "SelectActiveExamTitle");
            htTable.Add("ClassID", lblclassid.Text);
            htTable.Add("SectionID", lblsectionid.Text);
            dtTable = objClient.GetTable("USP_OnlineStudentTest", htTable);
            if (dtTable.Rows.Count > 0)
            {
                GrdOnlinetest.DataSource = dtTable;
                GrdOnlinetest.DataBind();
            }
            else
            {
                GrdOnlinetest.DataSource = dtTable;
                GrdOnlinetest.DataBind();
            }
            objClient = null;
            htTable = null;
            dtTable = null;
        }
        catch (Exception Ex)
        {
            lblErrorMsg.Text = Ex.Message;
        }
    }
    /// <summary>
    /// Shows a banner with the date and title of today's test for the class
    /// (TodayTestnotification), or hides it and sets active to 0 when there is none.
    /// </summary>
    private void TodayActiveTest()
    {
        try
        {
            WebService.SmsServicesClient objClient;
            Hashtable htTable;
            DataTable dtTable = new DataTable();

            objClient = new WebService.SmsServicesClient();
            htTable = new Hashtable();
            htTable.Add("Identity", "TodayTestnotification");
            htTable.Add("ClassID", lblclassid.Text);
            DateTime currentDateTime = System.DateTime.Now;
            DateTime date = currentDateTime.Date;
            String dt1 = Convert.ToString(date);
            string Date1 = string.Format("{0:dd-MM-yyyy}", currentDateTime);
            dtTable = objClient.GetTable("USP_OnlineStudentTest", htTable);
            if (dtTable.Rows.Count > 0)
            {
                DVactiveTest.Style.Add("display", "block");
                lnkTodaytest.Text = dtTable.Rows[0]["Testdate"].ToString() + " ," + dtTable.Rows[0]["TitleName"].ToString();
            }
            else
            {
                DVactiveTest.Style.Add("display", "none");
                active = 0;
            }
            objClient = null;
            htTable = null;
            dtTable = null;
        }
        catch (Exception Ex)
        {
            lblErrorMsg.Text = Ex.Message;
        }
    }
    /// <summary>
    /// Select opens StudentTest.aspx in a new window through an inline script, passing the
    /// admission id, year, student name, class, section and the row's exam id in the query string.
    /// </summary>
    protected void GrdOnlinetest_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Select")
        {
            string ExamTitleID = e.CommandArgument.ToString();
            // The values are concatenated into the script's URL as they are.
            Response.Write("<script>window.open ('../StudentTest.aspx?AdmissionID=" + Session["AdmissionID"] + "&FY=" + Session["FY"] + "&Username=" + lblStudentName.Text + "&ClassID=" + lblclassid.Text + "&SectionID=" + lblsectionid.Text
                + "&ExamId=" + ExamTitleID + "','_blank');</script>");
        }
    }
    protected void GrdOnlinetest_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {

        }
    }

    /// <summary>
    /// Opens the test page for the exam id kept in ViewState["TitleID"] by BindGridOnlineTest1.
    /// </summary>
    protected void lnkbtnexam_Click(object sender, EventArgs e)
    {
        var test = ViewState["TitleID"].ToString();
        Response.Redirect("../StudentTest.aspx?AdmissionID=" + Session["AdmissionID"] + "&FY=" + Session["FY"] + "&TitleId=" + test);
    }
    #endregion
    #region Unit Marks

    /// <summary>
    /// Shows the unit-marks panel, clears the marks grid and rebinds the unit dropdown.
    /// </summary>
    protected void lnkunitmarks_Click(object sender, EventArgs e)
    {
        gdvUnitMarks.Style.Add("display", "block");
        DivOnlineTest.Style.Add("display", "none");
        lblMessageReport.Style.Add("display", "none");
        Dvgallery.Style.Add("Display", "none");
        divvideo.Style.Add("display", "None");
        classtchr.Style.Add("display", "none");
        lblMessage.Style.Add("display", "None");
        grdevent.Style.Add("display", "None");
        PaidFees.Style.Add("display", "none");
        grdass.Style.Add("display", "None");
        ReportCard.Style.Add("display", "none");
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
        grdunitmarks.DataSource = null;
        grdunitmarks.DataBind();
        bindunit();
    }

    /// <summary>
    /// Fills ddlunitmarks with the student's units for the class, with a Select row of value 0 at
    /// the top. The other unit-mark methods split each value on '-' as TermID-UnitID. Errors are
    /// ignored.
    /// </summary>
    private void bindunit()
    {
        try
        {
            WebService.SmsServicesClient objClient;
            Hashtable htTable;
            DataTable dtTable = new DataTable();
            objClient = new WebService.SmsServicesClient();
            htTable = new Hashtable();
            htTable.Add("Identity", "UnitMarks");
            htTable.Add("FY", Session["FY"]);
            htTable.Add("AID", Session["AdmissionID"]);
            htTable.Add("ClassID", lblclassid.Text);
            dtTable = objClient.GetTable("USP_MarksDetails", htTable);
            if (dtTable.Rows.Count > 0)
            {
                DataRow dr = dtTable.NewRow();
                dr["UnitTerm"] = "Select";
                dr["ID"] = "0";
                dtTable.Rows.InsertAt(dr, 0);

                ddlunitmarks.DataSource = dtTable;
                ddlunitmarks.DataTextField = "UnitTerm";
                ddlunitmarks.DataValueField = "ID";
                ddlunitmarks.DataBind();
            }
            objClient = null;
            htTable = null;
            dtTable = null;

        }
        catch (Exception Ex)
        {
        }
    }
    /// <summary>
    /// Binds marks for the selected unit: a value of "2-5" gives TermID 2 and UnitID 5. The Select
    /// value 0 has no second part, so tokens[1] throws and the message shows in lblMessage.
    /// </summary>
    private void bindunitgrid()
    {
        try
        {
            WebService.SmsServicesClient objClient;
            Hashtable htTable;
            DataTable dtSet = new DataTable();
            objClient = new WebService.SmsServicesClient();
            htTable = new Hashtable();
            htTable.Add("FY", Session["FY"].ToString());
            htTable.Add("Aid", Convert.ToInt32(Session["AdmissionID"]));
            string selStr = ddlunitmarks.SelectedValue;
            string[] tokens = selStr.Split('-');
            htTable.Add("UnitID", Convert.ToInt32(tokens[1].ToString()));
            htTable.Add("TermID", Convert.ToInt32(tokens[0].ToString()));
            htTable.Add("Identity", "UnitmarksRecord");
            dtSet = objClient.GetTable("USP_MarksDetails", htTable);
            if (dtSet.Rows.Count > 0)
            {
                grdunitmarks.DataSource = dtSet;
                grdunitmarks.DataBind();
            }
            else
            {
                grdunitmarks.DataSource = null;
                grdunitmarks.DataBind();
            }
            objClient = null;
            htTable = null;
            dtSet = null;
        }
        catch (Exception Ex)
        {
            lblMessage.Text = Ex.Message;
        }
    }
    /// <summary>
    /// Loads the alert text for the selected unit's term into ViewState["alertmessage"], which
    /// feepaidupto shows. Only tokens[0] is read, so the Select value 0 works here; a non-numeric
    /// part throws with no catch.
    /// </summary>
    private void checkalertmessage()
    {
        WebService.SmsServicesClient objClient;
        Hashtable htTable;

        DataTable dtTable = new DataTable();

        objClient = new WebService.SmsServicesClient();
        htTable = new Hashtable();

        htTable.Add("Identity", "Alertmessage");
        string selStr = ddlunitmarks.SelectedValue;
        string[] tokens = selStr.Split('-');
        htTable.Add("TermID", Convert.ToInt32(tokens[0].ToString()));
        dtTable = objClient.GetTable("USP_MarksDetails", htTable);
        if (dtTable.Rows.Count > 0)
        {
            this.ViewState["alertmessage"] = dtTable.Rows[0]["alertmessage"].ToString();
        }
        objClient = null;
        htTable = null;
        dtTable = null;
    }
    /// <summary>
    /// Loads the publish date, alert text and required paid-up month for the selected report-card
    /// term, class and year. If today is on or after the publish date the print button shows;
    /// otherwise the marks grid clears and an alert says the result is not published. With no row
    /// the required month becomes empty.
    /// </summary>
    private void checkalertmessage1()
    {
        WebService.SmsServicesClient objClient;
        Hashtable htTable;

        DataTable dtTable = new DataTable();

        objClient = new WebService.SmsServicesClient();
        htTable = new Hashtable();

        htTable.Add("Identity", "Alertmessage");
        string selStr = ddlunitmarks.SelectedValue;
        string[] tokens = selStr.Split('-');
        htTable.Add("TermID", ddlTerm.SelectedValue);
        htTable.Add("ClassID", lblclassid.Text);
        htTable.Add("FY", Session["FY"].ToString());
        dtTable = objClient.GetTable("USP_MarksDetails", htTable);
        if (dtTable.Rows.Count > 0)
        {
            this.ViewState["TermPublishdate"] = dtTable.Rows[0]["publishdate"].ToString();
            this.ViewState["alertmessage"] = dtTable.Rows[0]["alertmessage"].ToString();
            this.ViewState["feepaiduptomonthnew"] = dtTable.Rows[0]["feepaiduptomonth"].ToString();
            string CheckDateString = this.ViewState["TermPublishdate"].ToString();
            // hi-IN reads the stored text day first; the result is rewritten as yyyy-MM-dd
            // HH:mm:ss, which DateTime.Parse reads the same way in any culture.
            var formattedStartDate = Convert.ToDateTime(CheckDateString.ToString(), cinfo).ToString("yyyy-MM-dd HH:mm:ss");
            DateTime startDateFinnal = DateTime.Parse(formattedStartDate.ToString());
            DateTime date = System.DateTime.Today;
            // Today is taken at midnight, so a publish date of today counts as published.
            if (date >= startDateFinnal)
            {
                btnprintReportCard.Visible = true;
            }
            else
            {
                grdunitmarks.DataSource = null;
                grdunitmarks.DataBind();
                ShowMessage("Result not published yet");
                btnprintReportCard.Visible = false;
                return;
            }
        }
        else
        {
            this.ViewState["feepaiduptomonthnew"] = "";
        }

        objClient = null;
        htTable = null;
        dtTable = null;
    }
    /// <summary>
    /// Blocks unit marks when fees are not paid far enough. A concession category row skips the
    /// check. Otherwise the last paid month (feemonthid) is compared with
    /// ViewState["feepaiduptomonth"] from checkpublishdate: 3 against 6 shows the alert and clears
    /// the grid, 6 against 6 passes. An empty required month also shows the alert; no receipt row
    /// skips the check.
    /// </summary>
    private void feepaidupto()
    {
        WebService.SmsServicesClient objClient;
        Hashtable htTable;

        DataTable dtTable = new DataTable();

        objClient = new WebService.SmsServicesClient();
        htTable = new Hashtable();

        htTable.Add("Identity", "ChkConcessionCat");
        htTable.Add("FY", Session["FY"].ToString());
        htTable.Add("Aid", Convert.ToInt32(Session["AdmissionID"]));
        dtTable = objClient.GetTable("USP_MarksDetails", htTable);
        if (dtTable.Rows.Count > 0)
        {
        }
        else
        {
            WebService.SmsServicesClient objClient1;
            Hashtable htTable1;
            DataTable dtTable1 = new DataTable();
            objClient1 = new WebService.SmsServicesClient();
            htTable1 = new Hashtable();
            htTable1.Add("Identity", "FeeReceiptMonth");
            htTable1.Add("FY", Session["FY"].ToString());
            htTable1.Add("Aid", Convert.ToInt32(Session["AdmissionID"]));
            dtTable1 = objClient1.GetTable("USP_MarksDetails", htTable1);
            if (dtTable1.Rows.Count > 0)
            {

                if (this.ViewState["feepaiduptomonth"].ToString() != "")
                {
                    int feemonthid = Convert.ToInt32(dtTable1.Rows[0]["feemonthid"].ToString());
                    this.ViewState["feemonthid"] = dtTable1.Rows[0]["feemonthid"].ToString();
                    int paidupto = Convert.ToInt32(this.ViewState["feepaiduptomonth"].ToString());
                    if (feemonthid < paidupto)
                    {
                        string alertmessage = this.ViewState["alertmessage"].ToString();
                        ShowMessage(alertmessage);
                        grdunitmarks.DataSource = null;
                        grdunitmarks.DataBind();
                    }

                }
                else
                {

                    string alertmessage = this.ViewState["alertmessage"].ToString();
                    ShowMessage(alertmessage);
                    grdunitmarks.DataSource = null;
                    grdunitmarks.DataBind();
                }

            }
            objClient1 = null;
            htTable1 = null;
            dtTable1 = null;
        }

        objClient = null;
        htTable = null;
        dtTable = null;

    }

    /// <summary>
    /// Stores the last paid fee month in ViewState["feemonthid1"] for ValidationCheckDefaulter and
    /// btnprintReportCard_Click; for a student with a concession category row nothing is stored.
    /// </summary>
    private void feepaidupto1()
    {
        WebService.SmsServicesClient objClient;
        Hashtable htTable;

        DataTable dtTable = new DataTable();

        objClient = new WebService.SmsServicesClient();
        htTable = new Hashtable();

        htTable.Add("Identity", "ChkConcessionCat");
        htTable.Add("FY", Session["FY"].ToString());
        htTable.Add("Aid", Convert.ToInt32(Session["AdmissionID"]));
        dtTable = objClient.GetTable("USP_MarksDetails", htTable);
        if (dtTable.Rows.Count > 0)
        {
        }
        else
        {
            WebService.SmsServicesClient objClient1;
            Hashtable htTable1;
            DataTable dtTable1 = new DataTable();

            objClient1 = new WebService.SmsServicesClient();
            htTable1 = new Hashtable();
            htTable1.Add("Identity", "FeeReceiptMonth");
            htTable1.Add("FY", Session["FY"].ToString());
            htTable1.Add("Aid", Convert.ToInt32(Session["AdmissionID"]));
            dtTable1 = objClient1.GetTable("USP_MarksDetails", htTable1);
            if (dtTable1.Rows.Count > 0)
            {
                this.ViewState["feemonthid1"] = dtTable1.Rows[0]["feemonthid"].ToString();
            }
            objClient1 = null;
            htTable1 = null;
            dtTable1 = null;
        }

        objClient = null;
        htTable = null;
        dtTable = null;

    }

    /// <summary>
    /// Loads the selected unit's publish date and required paid-up month into ViewState. An empty
    /// date or one after today clears the marks grid and shows that the unit result is not
    /// published. Its return only leaves this method, so ddlunitmarks_SelectedIndexChanged still
    /// runs the later checks.
    /// </summary>
    private void checkpublishdate()
    {
        WebService.SmsServicesClient objClient;
        Hashtable htTable;

        DataTable dtTable = new DataTable();

        objClient = new WebService.SmsServicesClient();
        htTable = new Hashtable();

        htTable.Add("Identity", "TermPublishdate");
        string selStr = ddlunitmarks.SelectedValue;
        string[] tokens = selStr.Split('-');
        htTable.Add("TermID", Convert.ToInt32(tokens[0].ToString()));
        htTable.Add("UnitID", Convert.ToInt32(tokens[1].ToString()));
        dtTable = objClient.GetTable("USP_MarksDetails", htTable);
        if (dtTable.Rows.Count > 0)
        {
            this.ViewState["TermPublishdate"] = dtTable.Rows[0]["publishdate"].ToString();
            this.ViewState["feepaiduptomonth"] = dtTable.Rows[0]["feepaiduptomonth"].ToString();
            if (this.ViewState["TermPublishdate"].ToString() != "")
            {
                DateTime startDateFinnal = DateTime.Parse(this.ViewState["TermPublishdate"].ToString());
                DateTime date = System.DateTime.Today;
                // A publish date on or before today leaves the bound marks in place.
                if (startDateFinnal <= date)
                {

                }
                else
                {
                    grdunitmarks.DataSource = null;
                    grdunitmarks.DataBind();
                    ShowMessage("Unit Result not published yet");
                    return;
                }
            }
            else
            {
                grdunitmarks.DataSource = null;
                grdunitmarks.DataBind();
                ShowMessage("Unit Result not published yet");
                return;
            }
        }
        objClient = null;
        htTable = null;
        dtTable = null;
    }
    /// <summary>
    /// Binds the marks first and then lets the checks clear them. checkpublishdate and
    /// checkalertmessage must run before feepaidupto, which reads the required month and alert text
    /// they store.
    /// </summary>
    protected void ddlunitmarks_SelectedIndexChanged(object sender, EventArgs e)
    {
        bindunitgrid();
        checkpublishdate();
        checkalertmessage();
        feepaidupto();
    }
    #endregion

    /// <summary>
    /// Reads the institution type from the first row of GetBranchType into Branchtype; with no row
    /// it stays empty. There is no try block.
    /// </summary>
    protected void GetInstututionType()
    {
        Branchtype = string.Empty;
        WebService.SmsServicesClient objClient;
        Hashtable htTable;
        DataTable dtTable = new DataTable();

        objClient = new WebService.SmsServicesClient();
        htTable = new Hashtable();
        htTable.Add("Identity", "GetBranchType");
        dtTable = objClient.GetTable("USP_masterBindData", htTable);
        if (dtTable.Rows.Count > 0)
        {
            Branchtype = dtTable.Rows[0]["BranchType"].ToString();
            if (dtTable.Rows[0]["BranchType"].ToString() == "School")
            {
                return;
            }
        }
        objClient = null;
        htTable = null;
        dtTable = null;
    }
    /// <summary>
    /// Ticking locks the month dropdown and shows the pay button, then repeats the previous-year
    /// check, which can hide the button again; unticking unlocks the dropdown and hides the button
    /// and the notice.
    /// </summary>
    protected void CheckBox1_CheckedChanged(object sender, EventArgs e)
    {
        if (CheckBox1.Checked)
        {
            ddlSelMonth.Enabled = false;
            btnProPay.Visible = true;
            if (lblPreviousFee.Text == "YES") { ValidationCheckDefaulterUnpaid(); }
            lblchkmessage.Visible = true;
        }
        else
        {
            ddlSelMonth.Enabled = true;
            btnProPay.Visible = false;
            lblchkmessage.Visible = false;
        }
    }
}
