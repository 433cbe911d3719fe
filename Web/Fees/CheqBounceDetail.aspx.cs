/*
 * Code-behind for a fee page that records bounced cheques. It lists recorded bounces in a paged,
 * searchable grid. A popup lets a user look up the fee receipts paid by a cheque number at a bank,
 * tick them, and record each as bounced with a reason and a date. Every database action goes
 * through WebService.SmsServicesClient: a Hashtable is passed whose "Identity" entry picks the
 * operation inside a stored procedure, and a DataTable, a DataSet or an affected-row count comes
 * back. Page_Load checks the session, settles the add, delete, edit, print and view flags in
 * ViewState, and binds the lists and grid once; later handlers read those flags, the page number
 * and the record count back from ViewState. The cheque lookup copies student, amount, month and
 * bank details into hidden labels, which the email and message senders later substitute into their
 * templates.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using System.Net.NetworkInformation;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Text;
using System.Net.Mail;
/// <summary>
/// Page class for the cheque bounce screen. Session supplies the user identity and the FY value
/// that is passed to almost every stored-procedure call, and ViewState carries permissions, paging
/// and provider settings between postbacks.
/// </summary>
public class Fees_CheqBounceDetail : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Fee record ID of the grid row being saved. It is set for each ticked row in btnSave_Click
    /// and read again before GetNextFeeDetails. Like every instance field here, it starts fresh on
    /// each request, because a new page object serves each request.
    /// </summary>
    string Fid;
    /// <summary>
    /// Affected-row count returned by the Insert call in btnSave_Click; a value above zero is
    /// treated as success. Delete uses its own local variable with the same name.
    /// </summary>
    int i;
    /// <summary>
    /// Set by GetInstututionType during the first load and compared with "College" straight after,
    /// in the same request. It is empty on every postback.
    /// </summary>
    string Branchtype = string.Empty;
    /// <summary>
    /// Dialling prefix loaded by GetAPI or GetAPIEmail. It is put in front of mobile numbers on the
    /// message routes that use it.
    /// </summary>
    string CountryCode = string.Empty;
    /// <summary>
    /// Loaded by GetAPI. SendSMS compares it with "O" to choose the library send over the URL call,
    /// while the first route test reads the ViewState copy stored under the same key.
    /// </summary>
    string WhatsappType = string.Empty;

    /// <summary>
    /// Server-control references that ASP.NET wires to the controls with matching IDs in the page
    /// markup.
    /// </summary>
    protected ScriptManager ScriptManager1;
    protected UpdateProgress UpdateProgress2;
    protected Label lblPageName;
    protected TextBox txtSearchStudentName;
    protected ImageButton imgbtnSearch;
    protected Label lblErrormsg;
    protected Button btnAddNew;
    protected GridView grdShowChequeBounceDetail;
    protected Label lblRecordCount;
    protected ImageButton imgPrev;
    protected ImageButton imgNext;
    protected TextBox txtPageNo;
    protected Button btnGo;
    protected HtmlGenericControl AllContent;
    protected Label lblContentMessage;
    protected ImageButton imgClose;
    protected Label lblBranch;
    protected DropDownList ddlBranch;
    protected Label lblBank;
    protected DropDownList ddlBank;
    protected Label lblChequeNo;
    protected TextBox txtChequeNo;
    protected Label lblChequeBounceDate;
    protected TextBox txtChequeBounceDate;
    protected RegularExpressionValidator regChequeBounceDate;
    protected AjaxControlToolkit.CalendarExtender CalendarExtender1;
    protected AjaxControlToolkit.ValidatorCalloutExtender vceChequeBounceDate;
    protected Label lblChequeBounceReasonID;
    protected DropDownList ddlChequeBounceReasonID;
    protected Button btnSave;
    protected Button btnReset;
    protected Label lblShowMsg;
    /// <summary>
    /// Popup grid listing the fee receipts found for the entered cheque number and bank.
    /// btnSave_Click reads each row's "chk" checkbox, its "lblRptNo" label and its "ID" data key.
    /// </summary>
    protected GridView grdCheqGridBind;
    /// <summary>
    /// These labels and lblBaankName hold the first looked-up receipt's student name, mobile,
    /// admission ID, amount, months and bank. BindGrdCheqGridBind fills them, and they are read
    /// back when the notice templates are filled.
    /// </summary>
    protected Label lblsmsName;
    protected Label lblsmsMobile;
    protected Label lblSmsAdmissionID;
    protected Label lblsmsTFEE;
    protected Label lblsmsFmonth;
    protected Label lblBaankName;
    /// <summary>
    /// light and fade are the popup and its backdrop. btnAddNew_Click shows them and imgClose_Click
    /// hides them, both through the CSS display style.
    /// </summary>
    protected HtmlGenericControl light;
    protected HtmlGenericControl fade;
    protected UpdatePanel UpdatePanel1;


    #region "Page Load Events"
    /// <summary>
    /// Runs on every request. Without Session["UserId"] the user is sent to the login page.
    /// GetMacAddress runs on each request so that ViewState["MacAddress"] is ready for SaveAllSMS.
    /// All other work happens only on the first load; after that, the grid, the lists and the
    /// permission flags come back through view state instead of being rebound.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {

        if (Session["UserId"] != null)
        {
            GetMacAddress();


            if (IsPostBack == false)
            {
                // Paging starts on page 1. imgPrev, imgNext and btnGo change this value, and
                // BindGrdShowChequeBounceDetail reads it whenever txtPageNo is blank or "0".
                ViewState["PageNumber"] = 1;

                // Admins start with every flag set to the string "True". Every later check
                // compares against that exact string, so stored values must keep this casing.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";

                    // For a college branch, CheckPermission replaces the admin defaults, so an
                    // admin there gets only the rights recorded for the "Cheque Bounce" menu. This
                    // method has no try block, so an exception from the branch-type call is not
                    // handled here.
                    GetInstututionType();

                    if (Branchtype == "College")
                    {
                        CheckPermission();
                    }
                    // The content panel is shown, and the dropdowns and main grid bound, only with
                    // the view right. The bank list is bound last, after the grid.
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;

                        BindBranch();
                        bindDdlChequeBounceReason();

                        BindGrdShowChequeBounceDetail();
                        BindBank();

                    }
                    else
                    {
                        // A denied user gets an HTML popup written into lblContentMessage;
                        // AllContent is left as it is.
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!  </h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }

                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {

                        AllContent.Visible = true;
                        BindBranch();
                        bindDdlChequeBounceReason();

                        BindGrdShowChequeBounceDetail();
                        BindBank();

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
            // The true argument ends the response after the redirect, so no later page code runs
            // for a request without a session user.
            Response.Redirect("~/Login.aspx", true);
        }

    }
    #endregion

    #region "Fill DataTable"
    /// <summary>
    /// Reads the institution type from the first row of the GetBranchType operation. With no rows,
    /// Branchtype stays empty and Page_Load skips the college permission check.
    /// </summary>
    protected void GetInstututionType()
    {
        Branchtype = string.Empty;
        WebService.SmsServicesClient ObjClient = new WebService.SmsServicesClient();
        System.Collections.Hashtable ht = new System.Collections.Hashtable();
        DataTable dt = new DataTable();
        ht.Add("Identity", "GetBranchType");

        dt = ObjClient.GetTable("USP_masterBindData", ht);
        if (dt.Rows.Count > 0)
        {
            Branchtype = dt.Rows[0]["BranchType"].ToString();
        }
    }
    /// <summary>
    /// Loads the current user's rights for the "Cheque Bounce" menu, matched by the user name and
    /// password held in the session. A matching row copies its five flags into ViewState as
    /// strings. No row, or any exception, sets all five to "False", so the keys are never left
    /// unset; an exception also shows its message in lblErrormsg.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient ObjClient = new WebService.SmsServicesClient();
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "CheckPermission");
            ht.Add("UserName", Session["UserName"]);
            ht.Add("Password", Session["Password"]);
            ht.Add("MenuName", "Cheque Bounce");

            dt = ObjClient.GetTable("USP_login", ht);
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
            ObjClient = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblErrormsg.ForeColor = System.Drawing.Color.Red;
            lblErrormsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Fills the branch dropdown with ShortCode text and ID values for the session's user and FY.
    /// No placeholder row is added, so the first branch is selected by default, and its ID is what
    /// btnSave_Click sends as BranchID. Failures are caught and dropped with no message, leaving
    /// the list as it was.
    /// </summary>
    private void BindBranch()
    {
        try
        {
            WebService.SmsServicesClient ObjClient = new WebService.SmsServicesClient();
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "BindBranch");
            ht.Add("UserID", Session["Userid"].ToString());
            ht.Add("FY", Session["FY"].ToString());

            dt = ObjClient.GetTable("Usp_MasterBindData", ht);

            ddlBranch.DataTextField = "ShortCode";
            ddlBranch.DataValueField = "ID";
            ddlBranch.DataSource = dt;
            ddlBranch.DataBind();

            ObjClient = null;
            ht = null;
            dt = null;
        }
        catch (Exception Ex)
        {

        }
    }
    /// <summary>
    /// Loads the bank master list and puts a "Select" row with ID "0" at the top, so a fresh form
    /// has no real bank chosen. BindGrdCheqGridBind converts the selected value to an int, which is
    /// 0 for the placeholder. Errors go to lblErrormsg.
    /// </summary>
    private void BindBank()
    {
        try
        {
            WebService.SmsServicesClient ObjClient = new WebService.SmsServicesClient();
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "Bank");
            dt = ObjClient.GetTable("Usp_MasterBindData", ht);
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            // InsertAt index 0 places the placeholder first and leaves the service's order for the
            // remaining banks unchanged.
            dt.Rows.InsertAt(dr, 0);
            ddlBank.DataSource = dt;
            ddlBank.DataTextField = "FullName";
            ddlBank.DataValueField = "ID";
            ddlBank.DataBind();

            ObjClient = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Looks up the fee receipts paid by the cheque number in txtChequeNo at the selected bank, for
    /// the session FY. When rows come back, the popup grid shows them and the first row fills the
    /// hidden labels used later by the notices. With no rows the grid is emptied, but those labels
    /// keep whatever they held before. A non-numeric bank value makes Convert.ToInt32 throw, and
    /// the exception message lands in lblShowMsg.
    /// </summary>
    private void BindGrdCheqGridBind()
    {
        try
        {
            WebService.SmsServicesClient ObjClient = new WebService.SmsServicesClient();
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            DataTable dt = new DataTable();

            ht.Add("ChequeNo", txtChequeNo.Text);
            ht.Add("BankID", Convert.ToInt32(ddlBank.SelectedValue));
            ht.Add("Identity", "CheqGridBind");
            ht.Add("FY", Session["Fy"]);
            dt = ObjClient.GetTable("USP_CheqBounceDetails", ht);


            if (dt.Rows.Count > 0)
            {
                grdCheqGridBind.DataSource = dt;
                grdCheqGridBind.DataBind();
                // Only the first returned row feeds the labels, so when several receipts come back
                // the labels describe the first one.
                lblsmsName.Text = dt.Rows[0]["StudentName"].ToString();
                lblSmsAdmissionID.Text = dt.Rows[0]["AdmissionID"].ToString();
                lblsmsMobile.Text = dt.Rows[0]["SMSALERT"].ToString();
                lblsmsTFEE.Text = dt.Rows[0]["PaidAmount"].ToString();
                lblsmsFmonth.Text = dt.Rows[0]["FeeMonths"].ToString();
                lblBaankName.Text = dt.Rows[0]["BankName"].ToString();

            }
            else
            {
                grdCheqGridBind.DataSource = null;
                grdCheqGridBind.DataBind();
            }

            ObjClient = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Binds the bounce-reason dropdown from the ChqBounceReason master table. A "Select" row with
    /// ID 0 is added only when the table has rows; an empty result leaves the dropdown as it was.
    /// There is no try block, so a failed call is not handled in this method.
    /// </summary>
    private void bindDdlChequeBounceReason()
    {
        WebService.SmsServicesClient ObjClient = new WebService.SmsServicesClient();
        System.Collections.Hashtable ht = new System.Collections.Hashtable();
        DataTable dt = new DataTable();

        ht.Add("TableName", "ChqBounceReason");

        ht.Add("Identity", "mstBindDD");

        dt = ObjClient.GetTable("USP_masterBindData", ht);

        if (dt.Rows.Count > 0)
        {
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);

            ddlChequeBounceReasonID.DataTextField = "FullName";
            ddlChequeBounceReasonID.DataValueField = "ID";
            ddlChequeBounceReasonID.DataSource = dt;
            ddlChequeBounceReasonID.DataBind();

        }
        ObjClient = null;
        ht = null;
        dt = null;
    }
    /// <summary>
    /// Binds the main grid for the current page. The page number comes from txtPageNo when it holds
    /// anything other than blank or "0", and otherwise from ViewState["PageNumber"]. For example,
    /// txtPageNo "3" sends 3 even if ViewState says 1, while a non-numeric entry makes
    /// Convert.ToInt32 throw into the catch. When search text is present, it is sent three times,
    /// under search, ChequeNo and AdmissionNo.
    /// </summary>
    private void BindGrdShowChequeBounceDetail()
    {
        try
        {
            WebService.SmsServicesClient ObjClient = new WebService.SmsServicesClient();
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            DataTable dt = new DataTable();
            ht.Add("FY", Session["FY"]);
            // The single & evaluates every comparison. The result matches && here because none of
            // the operands has side effects.
            if (txtPageNo.Text != null & txtPageNo.Text != string.Empty & txtPageNo.Text != "" & txtPageNo.Text != "0")
            {
                ht.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                ht.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }
            if (txtSearchStudentName.Text != null & txtSearchStudentName.Text != string.Empty & txtSearchStudentName.Text != "")
            {
                ht.Add("search", txtSearchStudentName.Text.Trim());
            }

            if (txtSearchStudentName.Text != null & txtSearchStudentName.Text != string.Empty & txtSearchStudentName.Text != "")
            {
                ht.Add("ChequeNo", txtSearchStudentName.Text.Trim());
            }
            if (txtSearchStudentName.Text != null & txtSearchStudentName.Text != string.Empty & txtSearchStudentName.Text != "")
            {
                ht.Add("AdmissionNo", txtSearchStudentName.Text.Trim());
            }
            ht.Add("Identity", "AllGridBind");

            dt = ObjClient.GetTable("USP_CheqBounceDetails", ht);
            if (dt.Rows.Count > 0)
            {
                grdShowChequeBounceDetail.DataSource = dt;
                grdShowChequeBounceDetail.DataBind();
                // The first row's count column is taken as the total of matching records and shown
                // as the record count. btnGo_Click and imgNext_Click work out page limits from the
                // copy kept in ViewState.
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                // Binding the empty table clears the old rows. The stored count drops to 0, so
                // btnGo_Click then accepts no page number: 0 divided by 10 rounds to 0 pages.
                grdShowChequeBounceDetail.DataSource = dt;
                grdShowChequeBounceDetail.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            ObjClient = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }

    #endregion

    #region "Text Box/ DD Index Change"
    /// <summary>
    /// Each change to the cheque number hides earlier messages and reruns the lookup with the bank
    /// currently selected. That bank may still be the "Select" placeholder, which is sent as BankID
    /// 0.
    /// </summary>
    protected void txtChequeNo_TextChanged(object sender, EventArgs e)
    {
        lblShowMsg.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
        BindGrdCheqGridBind();
    }
    /// <summary>
    /// Changing the bank reruns the lookup only once a cheque number has been typed, so picking a
    /// bank first does not query with an empty cheque number.
    /// </summary>
    protected void ddlBank_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblShowMsg.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");

        if (txtChequeNo.Text != null && txtChequeNo.Text != "")
        {
            BindGrdCheqGridBind();
        }
    }
    #endregion

    #region "Save Events"
    /// <summary>
    /// Records a bounce for each ticked receipt in the popup grid. lblShowMsg is made visible first
    /// because the lookup and paging handlers hide it.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblShowMsg.Style.Add("display", "block");
        try
        {
            // Any other button caption skips the whole save and shows no message. The add flag
            // must read "True" before any row is touched.
            if (btnSave.Text == "Save")
            {
                if (ViewState["UADD"].ToString() == "True")
                {
                    // Stays false until the first ticked row. Unticked rows before that row post
                    // the "Record Not Saved" popup, and unticked rows after it leave the message
                    // alone. Example: rows unticked, ticked, unticked end with the success or
                    // server message from the ticked row. An empty grid sets no message at all.
                    bool rowChecked = false;
                    foreach (GridViewRow row in grdCheqGridBind.Rows)
                    {
                        CheckBox chk = (CheckBox)row.FindControl("chk");
                        if (chk.Checked == true)
                        {
                            rowChecked = true;


                            WebService.SmsServicesClient ObjClient = new WebService.SmsServicesClient();
                            System.Collections.Hashtable ht = new System.Collections.Hashtable();
                            Label lblChkNo = (Label)row.FindControl("lblChkNo");
                            System.Web.UI.WebControls.Label lblReptID = (System.Web.UI.WebControls.Label)row.FindControl("lblRptNo");
                            // The grid's DataKeys ID for this row is sent as FeeID and later
                            // passed to SentEmail for the email lookup.
                            Fid = grdCheqGridBind.DataKeys[row.RowIndex].Values["ID"].ToString();

                            ht.Add("FY", Session["FY"]);
                            ht.Add("BranchID", ddlBranch.SelectedValue);
                            ht.Add("UserID", Session["UserID"]);
                            ht.Add("FeeID", Fid);
                            ht.Add("ReceiptNo", lblReptID.Text);
                            // The "Select" reason sends 0. An empty reason list gives an empty
                            // SelectedValue, which Convert.ToInt32 rejects, landing in the catch.
                            ht.Add("ChequeBounceReasonID", Convert.ToInt32(ddlChequeBounceReasonID.SelectedValue));
                            // The date is sent as the typed text, in the dd/MM/yyyy form that
                            // btnAddNew_Click fills in by default.
                            ht.Add("ChequeBounceDate", txtChequeBounceDate.Text.Trim());
                            ht.Add("Identity", "Insert");

                            i = ObjClient.GetExecuteQuery("USP_CheqBounceDetails", ht);
                            // On success the email notice goes out before the message is set.
                            // SentEmail catches its own errors, so a failed email still leaves the
                            // success popup and the refreshed main grid. With several ticked rows,
                            // the email and the grid refresh happen once per row.
                            if (i > 0)
                            {
                                SentEmail(Convert.ToInt32(Fid));

                                lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Cheque Bounce Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                                BindGrdShowChequeBounceDetail();

                            }
                            else
                            {
                                // When the insert changed no rows, GetNextFeeDetails asks the
                                // procedure for a reason and replaces the message with the
                                // returned text.
                                Fid = grdCheqGridBind.DataKeys[row.RowIndex].Values["ID"].ToString();
                                GetNextFeeDetails(Convert.ToInt32(Fid));
                            }
                            ObjClient = null;
                            ht = null;
                        }
                        else if (!rowChecked)
                        {
                            lblShowMsg.ForeColor = System.Drawing.Color.Red;
                            lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Record Not Saved !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                        }
                    }
                }
                else
                {
                    lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Sends the bounce notice to MobileNo by SMS or WhatsApp, depending on the provider settings.
    /// It logs the notice twice: as an SMS-type entry through USP_tblStudentGatePass and in the
    /// message log through SaveAllSMS. Dataset table 0 holds the template, the on/off flag, the
    /// URLs and the template IDs; table 2 holds the student's name, class, section and admission
    /// number. Because it is async void, a caller cannot await it, and every exception ends in the
    /// empty catch with nothing shown.
    /// </summary>
    private async void SendSMS(int FeeID, string MobileNo)
    {
        try
        {
            int f = 0;
            int retResult = 0; ;
            var ObjClient = new WebService.SmsServicesClient();
            var ht = new System.Collections.Hashtable();
            System.Data.DataSet dsMsg = new System.Data.DataSet();
            System.Net.HttpWebResponse response = null;

            ht.Add("Identity", "GetDataForMessageSendingCB");
            ht.Add("ShortCode", "CBSMS");
            ht.Add("FeeID", FeeID);
            ht.Add("FY", Session["FY"]);
            dsMsg = ObjClient.GetDataset("USP_mstMessageTemplate", ht);
            // Only the first row of table 0 is read. With no rows nothing is sent or logged.
            if (dsMsg.Tables[0].Rows.Count > 0)
            {

                // The ChqBounceSMS column must read exactly "Yes". GetAPI then loads the provider
                // settings into ViewState and into the fields read below.
                if (dsMsg.Tables[0].Rows[0]["ChqBounceSMS"].ToString() == "Yes")
                {
                    GetAPI();
                    // Any WhatsappType other than "T" takes the WhatsApp route, which uses the
                    // template's WhatsappUrl; "T" falls to the plain SMS route below. Inside the
                    // WhatsApp route, the field copy of the same setting chooses between the "O"
                    // library call and a URL request.
                    if (ViewState["WhatsappType"].ToString() != "T")
                    {
                        string URL = dsMsg.Tables[0].Rows[0]["WhatsappUrl"].ToString();
                        string message = dsMsg.Tables[0].Rows[0]["MessageMatter"].ToString();
                        string Reason = ddlChequeBounceReasonID.SelectedItem.Text;
                        string Date = txtChequeBounceDate.Text;
                        string ChequeNo = txtChequeNo.Text;
                        string Amount = lblsmsTFEE.Text;
                        string Month = lblsmsFmonth.Text;
                        string BankName = lblBaankName.Text;
                        string Name = dsMsg.Tables[2].Rows[0]["StudentName"].ToString();
                        // A char '-' joined into a string concatenation becomes text, so class "5"
                        // and section "B" give "5-B".
                        string Class = dsMsg.Tables[2].Rows[0]["Class"].ToString() + '-' + dsMsg.Tables[2].Rows[0]["Section"].ToString();
                        string AdNo = dsMsg.Tables[2].Rows[0]["AdmissionNo"].ToString();
                        // Bracketed tokens are swapped for the cheque, bank, reason, date, amount,
                        // months, student name, class-section and admission number. The first six
                        // values come from page controls filled earlier, and the last three from
                        // table 2. Replace is case-sensitive, so a lower-case token is left as it
                        // is.
                        message = message.Replace("[CHEQUE]", ChequeNo);
                        message = message.Replace("[BANK]", BankName);
                        message = message.Replace("[REASON]", Reason);
                        message = message.Replace("[DATE]", Date);
                        message = message.Replace("[TFEE]", Amount);
                        message = message.Replace("[FMONTH]", Month);
                        message = message.Replace("[SNAME]", Name);
                        message = message.Replace("[CSEC]", Class);
                        message = message.Replace("[ADMNO]", AdNo);
                        ObjClient = new WebService.SmsServicesClient();
                        ht = new System.Collections.Hashtable();
                        ht.Add("Identity", "Insert");
                        ht.Add("AdmissionID", lblSmsAdmissionID.Text);
                        ht.Add("UserID", Session["UserID"]);
                        ht.Add("Date", txtChequeBounceDate.Text);
                        ht.Add("MobileNo", MobileNo);
                        ht.Add("Description", message);
                        ht.Add("PersonName", lblsmsName.Text);
                        ht.Add("Subject", "CHqBounceSMS");
                        ht.Add("GPRCANType", "SMS");
                        ht.Add("FY", Session["FY"]);
                        // The notice is recorded before any network send, so the record exists
                        // even if the send then fails. A positive count sets the "Record Saved
                        // Successfully" popup.
                        retResult = ObjClient.GetExecuteQuery("USP_tblStudentGatePass", ht);


                        if (retResult > 0)
                        {
                            lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                        }

                        SaveAllSMS(AdNo, message, MobileNo);
                        if (WhatsappType == "O")
                        {
                            WhatsappWeb whatsApp = new WhatsappWeb();
                            URL = ViewState["API"].ToString();
                            // The WhatsApp template takes a single parameter: the text inside the
                            // last {...} pair of the filled message. Example: "a {x} b {y}" yields
                            // x and y, and only y is sent. A message with no braces sends an empty
                            // string.
                            var placeholder = ExtractData(message);
                            var num = string.Empty;
                            foreach (var ee in placeholder)
                            {
                                num = ee;
                            }

                            string[] data = new string[1] { num };
                            // The number is the country code followed by the mobile exactly as
                            // given, with no numeric conversion, unlike the URL routes. "cbsms"
                            // names the template on the provider side.
                            await whatsApp.SendMessageAsync(URL, ViewState["TokenID"].ToString(), "cbsms", CountryCode + MobileNo, data);


                        }
                        else
                        {
                            // Convert.ToInt64 drops leading zeros and throws on anything
                            // non-numeric. For example, "0987" becomes "987" before the country
                            // code is put in front.
                            URL = URL.Replace("[mob]", CountryCode + Convert.ToInt64(MobileNo).ToString());
                            // UrlEncode turns any braces in the message into %7b and %7d, so the
                            // brace removal below only touches braces in the URL template itself.
                            URL = URL.Replace("[msg]", HttpUtility.UrlEncode(message));
                            URL = URL.Replace("[pdf]", "");
                            URL = URL.Replace("[img]", "");

                            // Braces are removed because StringBuilder.AppendFormat treats them as
                            // format items and throws a FormatException on a marker such as {0}
                            // when no arguments are passed.
                            URL = URL.Replace("{", "");
                            URL = URL.Replace("}", "");

                            StringBuilder urlBuilder = new StringBuilder();
                            urlBuilder.AppendFormat(URL);
                            // ServicePointManager settings are process-wide, so they apply to
                            // every later HTTP request in the application, not just this one.
                            ServicePointManager.Expect100Continue = true;
                            ServicePointManager.SecurityProtocol =
                            SecurityProtocolType.Ssl3 |
                            SecurityProtocolType.Tls |
                            SecurityProtocolType.Tls11 |
                            SecurityProtocolType.Tls12;
                            System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(URL);
                            // A synchronous GET delivers the message. The response body is never
                            // read; its header is taken and the response is closed.
                            response = (System.Net.HttpWebResponse)request.GetResponse();
                            f = 1;
                            if (f == 1)
                            {

                                string contentLength = response.GetResponseHeader("Content-Length");
                                var responseReader = new StreamReader(response.GetResponseStream());
                                response.Close();
                            }
                            response.Close();
                        }

                    }
                    else
                    {
                        // When both peid and templateid are blank, the plain SMS URL is used, with
                        // only [mob], [msg], [pdf] and [img] filled. A DBNull column converts to
                        // an empty string, so a missing ID counts as blank.
                        if ((dsMsg.Tables[0].Rows[0]["peid"].ToString() == null || dsMsg.Tables[0].Rows[0]["peid"].ToString() == "")
                            && (dsMsg.Tables[0].Rows[0]["templateid"].ToString() == null || dsMsg.Tables[0].Rows[0]["templateid"].ToString() == ""))
                        {
                            string URL = dsMsg.Tables[0].Rows[0]["URL"].ToString();
                            string message = dsMsg.Tables[0].Rows[0]["MessageMatter"].ToString();
                            string Reason = ddlChequeBounceReasonID.SelectedItem.Text;
                            string Date = txtChequeBounceDate.Text;
                            string ChequeNo = txtChequeNo.Text;
                            string Amount = lblsmsTFEE.Text;
                            string Month = lblsmsFmonth.Text;
                            string BankName = lblBaankName.Text;
                            string Name = dsMsg.Tables[2].Rows[0]["StudentName"].ToString();
                            string Class = dsMsg.Tables[2].Rows[0]["Class"].ToString() + '-' + dsMsg.Tables[2].Rows[0]["Section"].ToString();
                            string AdNo = dsMsg.Tables[2].Rows[0]["AdmissionNo"].ToString();
                            message = message.Replace("[CHEQUE]", ChequeNo);
                            message = message.Replace("[BANK]", BankName);
                            message = message.Replace("[REASON]", Reason);
                            message = message.Replace("[DATE]", Date);
                            message = message.Replace("[TFEE]", Amount);
                            message = message.Replace("[FMONTH]", Month);
                            message = message.Replace("[SNAME]", Name);
                            message = message.Replace("[CSEC]", Class);
                            message = message.Replace("[ADMNO]", AdNo);

                            // This route sends the mobile number without the country-code prefix.
                            URL = URL.Replace("[mob]", Convert.ToInt64(MobileNo).ToString());
                            URL = URL.Replace("[msg]", HttpUtility.UrlEncode(message));
                            URL = URL.Replace("[pdf]", "");
                            URL = URL.Replace("[img]", "");
                            ObjClient = new WebService.SmsServicesClient();
                            ht = new System.Collections.Hashtable();
                            ht.Add("Identity", "Insert");
                            ht.Add("AdmissionID", lblSmsAdmissionID.Text);
                            ht.Add("UserID", Session["UserID"]);
                            ht.Add("Date", txtChequeBounceDate.Text);
                            ht.Add("MobileNo", MobileNo);
                            ht.Add("Description", message);
                            ht.Add("PersonName", lblsmsName.Text);
                            ht.Add("Subject", "CHqBounceSMS");
                            ht.Add("GPRCANType", "SMS");
                            ht.Add("FY", Session["FY"]);
                            retResult = ObjClient.GetExecuteQuery("USP_tblStudentGatePass", ht);


                            if (retResult > 0)
                            {
                                lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                            }

                            SaveAllSMS(AdNo, message, MobileNo);

                            StringBuilder urlBuilder = new StringBuilder();
                            URL = URL.Replace("{", "");
                            URL = URL.Replace("}", "");
                            urlBuilder.AppendFormat(URL);
                            ServicePointManager.Expect100Continue = true;
                            ServicePointManager.SecurityProtocol =
                            SecurityProtocolType.Ssl3 |
                            SecurityProtocolType.Tls |
                            SecurityProtocolType.Tls11 |
                            SecurityProtocolType.Tls12;

                            System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(URL);
                            response = (System.Net.HttpWebResponse)request.GetResponse();
                            f = 1;


                            if (f == 1)
                            {


                                string contentLength = response.GetResponseHeader("Content-Length");
                                var responseReader = new StreamReader(response.GetResponseStream());
                                response.Close();
                            }
                            response.Close();
                        }
                        else if ((dsMsg.Tables[0].Rows[0]["peid"].ToString() != null || dsMsg.Tables[0].Rows[0]["peid"].ToString() != "")
                            && (dsMsg.Tables[0].Rows[0]["templateid"].ToString() != null || dsMsg.Tables[0].Rows[0]["templateid"].ToString() != ""))
                        {
                            string URL = dsMsg.Tables[0].Rows[0]["URL"].ToString();
                            string message = dsMsg.Tables[0].Rows[0]["MessageMatter"].ToString();
                            string peid = dsMsg.Tables[0].Rows[0]["peid"].ToString();
                            string templateid = dsMsg.Tables[0].Rows[0]["templateid"].ToString();
                            string Reason = ddlChequeBounceReasonID.SelectedItem.Text;
                            string Date = txtChequeBounceDate.Text;
                            string ChequeNo = txtChequeNo.Text;
                            string Amount = lblsmsTFEE.Text;
                            string Month = lblsmsFmonth.Text;
                            string BankName = lblBaankName.Text;
                            string Name = dsMsg.Tables[2].Rows[0]["StudentName"].ToString();
                            string Class = dsMsg.Tables[2].Rows[0]["Class"].ToString() + '-' + dsMsg.Tables[2].Rows[0]["Section"].ToString();
                            string AdNo = dsMsg.Tables[2].Rows[0]["AdmissionNo"].ToString();
                            message = message.Replace("[CHEQUE]", ChequeNo);
                            message = message.Replace("[BANK]", BankName);
                            message = message.Replace("[REASON]", Reason);
                            message = message.Replace("[DATE]", Date);
                            message = message.Replace("[TFEE]", Amount);
                            message = message.Replace("[FMONTH]", Month);
                            message = message.Replace("[SNAME]", Name);
                            message = message.Replace("[CSEC]", Class);
                            message = message.Replace("[ADMNO]", AdNo);

                            URL = URL.Replace("[mob]", Convert.ToInt64(MobileNo).ToString());
                            URL = URL.Replace("[msg]", HttpUtility.UrlEncode(message));
                            URL = URL.Replace("[peid]", peid);
                            URL = URL.Replace("[templateid]", templateid);

                            URL = URL.Replace("[pdf]", "");
                            URL = URL.Replace("[img]", "");
                            ObjClient = new WebService.SmsServicesClient();
                            ht = new System.Collections.Hashtable();
                            ht.Add("Identity", "Insert");
                            ht.Add("AdmissionID", lblSmsAdmissionID.Text);
                            ht.Add("UserID", Session["UserID"]);
                            ht.Add("Date", txtChequeBounceDate.Text);
                            ht.Add("MobileNo", MobileNo);
                            ht.Add("Description", message);
                            ht.Add("PersonName", lblsmsName.Text);
                            ht.Add("Subject", "CHqBounceSMS");
                            ht.Add("GPRCANType", "SMS");
                            ht.Add("FY", Session["FY"]);
                            retResult = ObjClient.GetExecuteQuery("USP_tblStudentGatePass", ht);


                            if (retResult > 0)
                            {
                                lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                            }

                            SaveAllSMS(AdNo, message, MobileNo);

                            StringBuilder urlBuilder = new StringBuilder();
                            URL = URL.Replace("{", "");
                            URL = URL.Replace("}", "");
                            urlBuilder.AppendFormat(URL);


                            // This route requests the StringBuilder text and sets no
                            // ServicePointManager options itself, so it runs with whatever the
                            // process already holds.
                            System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(urlBuilder.ToString());
                            response = (System.Net.HttpWebResponse)request.GetResponse();
                            response.Close();
                        }
                    }

                }



                ObjClient = null;
                ht = null;
                dsMsg = null;
            }
        }




        catch (Exception ex)
        {
        }
    }
    /// <summary>
    /// Emails the bounce notice to the address in dataset table 1, using the sender account and the
    /// template from table 0 and the student details from table 2. Sending happens only when
    /// EChqBounceSMS reads "Yes". No row counts are checked, so an empty table throws
    /// IndexOutOfRangeException; the catch absorbs that like any SMTP failure, leaving the caller's
    /// flow and messages untouched.
    /// </summary>
    public void SentEmail(int FeeID)
    {
        try
        {

            // Loads the provider settings into ViewState and the CountryCode field before the
            // template lookup.
            GetAPIEmail();

            var ObjClient = new WebService.SmsServicesClient();
            var ht = new System.Collections.Hashtable();
            System.Data.DataSet dsMsg = new System.Data.DataSet();

            ht.Add("Identity", "GetDataForMessageSendingCBEmail");
            ht.Add("ShortCode", "CBSMS");
            ht.Add("FeeID", FeeID);
            ht.Add("FY", Session["FY"]);
            dsMsg = ObjClient.GetDataset("USP_mstMessageTemplate", ht);
            if (dsMsg.Tables[0].Rows[0]["EChqBounceSMS"].ToString() == "Yes")
            {
                string Reason = ddlChequeBounceReasonID.SelectedItem.Text;
                string Date = txtChequeBounceDate.Text;
                string ChequeNo = txtChequeNo.Text;
                string Amount = lblsmsTFEE.Text;
                string Month = lblsmsFmonth.Text;
                string BankName = lblBaankName.Text;
                string Name = dsMsg.Tables[2].Rows[0]["StudentName"].ToString();
                string Class = dsMsg.Tables[2].Rows[0]["Class"].ToString() + '-' + dsMsg.Tables[2].Rows[0]["Section"].ToString();
                string AdNo = dsMsg.Tables[2].Rows[0]["AdmissionNo"].ToString();
                string Sbody = dsMsg.Tables[0].Rows[0]["MessageMatter"].ToString();
                string Emailuser = dsMsg.Tables[0].Rows[0]["Emailid"].ToString();
                string Emailpass = dsMsg.Tables[0].Rows[0]["Emailpassword"].ToString();
                string UserEmail = dsMsg.Tables[1].Rows[0]["SEmailAddress"].ToString();

                // The same token replacement as the message routes. The values come from the
                // lookup labels, the reason dropdown and the date box, so they describe the cheque
                // last looked up on the page.
                Sbody = Sbody.Replace("[CHEQUE]", ChequeNo);
                Sbody = Sbody.Replace("[BANK]", BankName);
                Sbody = Sbody.Replace("[REASON]", Reason);
                Sbody = Sbody.Replace("[DATE]", Date);
                Sbody = Sbody.Replace("[TFEE]", Amount);
                Sbody = Sbody.Replace("[FMONTH]", Month);
                Sbody = Sbody.Replace("[SNAME]", Name);
                Sbody = Sbody.Replace("[CSEC]", Class);
                Sbody = Sbody.Replace("[ADMNO]", AdNo);
                // Braces are stripped from the body after filling, so the template's {...} markers
                // do not show in the mail.
                Sbody = Sbody.Replace("{", "");
                Sbody = Sbody.Replace("}", "");

                // With port 587 and EnableSsl, SmtpClient upgrades the connection with STARTTLS
                // before it sends the account credentials.
                var smtpClient = new SmtpClient("smtp.gmail.com")
                {
                    Port = 587,
                    Credentials = new NetworkCredential(Emailuser, Emailpass),
                    EnableSsl = true,
                };

                // The mail is plain text, sent from the same account, and its subject ends with
                // the admission number after "CHEQUE BOUNCE -".
                var mailMessage = new MailMessage
                {
                    From = new MailAddress(Emailuser),
                    Subject = "CHEQUE BOUNCE -" + AdNo,
                    Body = Sbody,
                    IsBodyHtml = false,
                };
                // MailAddressCollection.Add throws for an empty or malformed address, which ends
                // in the catch without sending.
                mailMessage.To.Add(UserEmail);

                smtpClient.Send(mailMessage);

                // This writes to the process console, not to the page.
                Console.WriteLine("Email sent successfully.");







            }

        }

        catch (Exception Ex)
        {
            Console.WriteLine("An error occurred: {ex.Message}");
        }
    }
    /// <summary>
    /// Reads the provider settings from the GetAPIEmail operation into ViewState, including
    /// SendEmail. SendEmail defaults to "NO" before the query, so the key exists even when no row
    /// comes back. It sets the CountryCode field but, unlike GetAPI, not the WhatsappType field.
    /// Errors raise a browser alert through ShowMessage.
    /// </summary>
    void GetAPIEmail()
    {
        try
        {
            ViewState["SendEmail"] = "NO";
            WebService.SmsServicesClient ObjClient = new WebService.SmsServicesClient();
            System.Collections.Hashtable htSms = new System.Collections.Hashtable();
            DataTable dt = new DataTable();
            htSms.Add("Identity", "GetAPIEmail");
            dt = ObjClient.GetTable("USP_mstMessageTemplate", htSms);

            if (dt.Rows.Count > 0)
            {
                ViewState["API"] = dt.Rows[0]["URL"].ToString();
                ViewState["WhatsappAPI"] = dt.Rows[0]["BalanceURL"].ToString();
                ViewState["MobCount"] = dt.Rows[0]["MobCount"].ToString();
                ViewState["Active"] = dt.Rows[0]["Active"].ToString();
                ViewState["SendEmail"] = dt.Rows[0]["SendEmail"].ToString();
                ViewState["CountryCode"] = dt.Rows[0]["CountryCode"].ToString();
                ViewState["TokenID"] = dt.Rows[0]["SENDERID"].ToString();
                ViewState["WhatsappType"] = dt.Rows[0]["WhatsappType"].ToString();
                CountryCode = dt.Rows[0]["CountryCode"].ToString();
            }
            ObjClient = null;
            htSms = null;
            dt = null;
        }
        catch (Exception Ex)
        {
            ShowMessage(Ex.Message);
        }
    }
    #endregion

    #region "Add New/ Go Click"
    /// <summary>
    /// Opens the entry popup for users with the add right. It clears the form and the lookup grid
    /// and shows the popup and its backdrop. Without the right, a permission popup appears in
    /// lblErrormsg.
    /// </summary>
    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        if (ViewState["UADD"].ToString() == "True")
        {
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            Clear();
            BindClearGrdCheqGridBind();
            lblShowMsg.Text = string.Empty;
            // Set after Clear, which empties this box; the other order would leave the date blank.
            // The format gives two-digit day and month, so the fifth of March becomes 05/03
            // followed by the four-digit year.
            txtChequeBounceDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
            

        }
        else
        {
            lblErrormsg.Style.Add("display", "block");
            lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    /// <summary>
    /// Jumps to the typed page when it lies within the page count. The count is the stored record
    /// total divided by 10, rounded up. Example: 35 records give 3.5, rounded to 4, so pages 1 to 4
    /// are accepted and 5 is ignored with no message. A non-numeric entry makes Convert.ToInt32
    /// throw into the catch, and blank or "0" shows the blank/zero popup.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        lblErrormsg.Style.Add("display", "none");
        try
        {
            if (txtPageNo.Text != null & txtPageNo.Text != string.Empty & txtPageNo.Text != "" & txtPageNo.Text != "0")
            {
                double pageSize = Convert.ToDouble(ViewState["CountRecord"]) / 10;
                double pages = System.Math.Ceiling(pageSize);

                if (pages >= Convert.ToInt32(txtPageNo.Text))
                {
                    // Storing the page in ViewState keeps it for later Prev and Next clicks. The
                    // bind itself reads txtPageNo first, and that box still holds the same number.
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    BindGrdShowChequeBounceDetail();
                }
            }
            else
            {
                lblErrormsg.Style.Add("display", "block");
                lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    #endregion

    #region "Grid Events"
    /// <summary>
    /// Handles the grid's "Deletes" command, whose CommandArgument holds the record ID. The null
    /// check makes a missing delete flag count as no right. After deleting, the grid rebinds at the
    /// current page.
    /// </summary>
    protected void grdShowChequeBounceDetail_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Deletes")
        {
            lblErrormsg.Style.Add("display", "block");
            if (ViewState["UDELETE"] != null && ViewState["UDELETE"].ToString() == "True")
            {
                string intCateId = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(intCateId));
                BindGrdShowChequeBounceDetail();
            }
            else
            {
                lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }
    #endregion

    #region "Delete, Get Next Details"
    /// <summary>
    /// Deletes the bounce record with the given ID through the Delete operation and reports the
    /// outcome in lblErrormsg, which the row command has already made visible. A count of zero
    /// shows "Record Not Deleted".
    /// </summary>
    protected void Delete(int ID)
    {
        try
        {
            WebService.SmsServicesClient ObjClient = new WebService.SmsServicesClient();
            System.Collections.Hashtable ht = new System.Collections.Hashtable();

            ht.Add("ID", ID);
            ht.Add("Identity", "Delete");
            int i = ObjClient.GetExecuteQuery("USP_CheqBounceDetails", ht);

            if (i > 0)
            {
                lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            else
            {
                lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Deleted</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            ObjClient = null;
            ht = null;
        }

        catch (Exception ex)
        {

            lblErrormsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Asks the GetNextFeeDetails operation about the fee record whose insert changed nothing. It
    /// shows the Errormsg text from the first returned row inside the popup markup. With no rows,
    /// lblShowMsg keeps its previous content.
    /// </summary>
    protected void GetNextFeeDetails(int ID)
    {
        try
        {
            WebService.SmsServicesClient ObjClient = new WebService.SmsServicesClient();
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            DataTable dt = new DataTable();

            ht.Add("FeeID", ID);
            ht.Add("Fy", Session["FY"].ToString());
            ht.Add("Identity", "GetNextFeeDetails");

            dt = ObjClient.GetTable("USP_CheqBounceDetails", ht);
            if (dt.Rows.Count > 0)
            {
                string Message = dt.Rows[0]["Errormsg"].ToString();
                lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale'style='margin-left: 101px !important.' class='well'><h4>" + Message + "</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

            }
            ObjClient = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }

    #endregion

    #region "Search, Close Click"
    /// <summary>
    /// Runs a fresh search from page 1. The page box is cleared first, so the page test below
    /// always falls back to ViewState, which was just set to 1. Only the search key is sent here.
    /// If that finds nothing, BindGrdShowChequeBounceDetail repeats the query with the text also
    /// sent as ChequeNo and AdmissionNo, and sets the count to 0 if still nothing matches.
    /// </summary>
    protected void imgbtnSearch_Click(object sender, ImageClickEventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        lblShowMsg.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
        try
        {
            WebService.SmsServicesClient ObjClient = new WebService.SmsServicesClient();
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            DataTable dt = new DataTable();
            ht.Add("FY", Session["FY"]);
            if (txtPageNo.Text != null & txtPageNo.Text != string.Empty & txtPageNo.Text != "" & txtPageNo.Text != "0")
            {
                ht.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                ht.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }
            if (txtSearchStudentName.Text != null & txtSearchStudentName.Text != string.Empty & txtSearchStudentName.Text != "")
            {
                ht.Add("search", txtSearchStudentName.Text.Trim());
            }
            ht.Add("Identity", "AllGridBind");
            dt = ObjClient.GetTable("USP_CheqBounceDetails", ht);
            if (dt.Rows.Count > 0)
            {
                grdShowChequeBounceDetail.DataSource = dt;
                grdShowChequeBounceDetail.DataBind();
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                BindGrdShowChequeBounceDetail();
            }
            ObjClient = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Hides the popup, its backdrop and both message labels. The form contents stay until the next
    /// Add New or Reset.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
    }
    #endregion

    #region "Clear, Reset"      
    /// <summary>
    /// Empties the cheque number and the date and clears both dropdown selections. A DropDownList
    /// with no selection renders its first item, which is the "Select" row when that placeholder
    /// was added. The branch dropdown is left as it is.
    /// </summary>
    void Clear()
    {
        txtChequeNo.Text = string.Empty;
        txtChequeBounceDate.Text = string.Empty;
        ddlChequeBounceReasonID.SelectedIndex = -1;
        ddlBank.SelectedIndex = -1;
        lblShowMsg.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Empties the lookup grid by binding null; the catch ignores any failure.
    /// </summary>
    private void BindClearGrdCheqGridBind()
    {
        try
        {
            grdCheqGridBind.DataSource = null;
            grdCheqGridBind.DataBind();
        }
        catch (Exception ex)
        {
        }
    }
    /// <summary>
    /// Does the same clearing as Add New but leaves the date empty and the popup open, and also
    /// blanks the message text.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        Clear();
        BindClearGrdCheqGridBind();
        lblShowMsg.Text = string.Empty;
        lblShowMsg.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
    }
    #endregion

    #region "Next Prev Click"
    /// <summary>
    /// Moves back one page, never below 1. txtPageNo is cleared first so that the bind uses the
    /// page from ViewState instead of a typed number.
    /// </summary>
    protected void imgPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblShowMsg.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                BindGrdShowChequeBounceDetail();
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    protected void imgNext_Click(object sender, ImageClickEventArgs e)
    {
        lblShowMsg.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            double pageSize = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
            double pages = System.Math.Ceiling(pageSize);
            if (pages > 10)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
                BindGrdShowChequeBounceDetail();
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    #endregion

    #region "Other"
    /// <summary>
    /// Shows msg in a browser alert after the postback. JavaScriptStringEncode escapes quotes and
    /// control characters so the text stays inside the single-quoted alert argument. Because the
    /// key "Confirmation" is fixed, only the first such script registered in a request is emitted.
    /// </summary>
    void ShowMessage(string msg)
    {
        string script = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, GetType(), "Confirmation", script, true);
    }
    /// <summary>
    /// Writes one row to the message log: the admission number, the user, the MAC address from
    /// ViewState, the filled text, type CBSMS and the mobile number. It relies on Page_Load having
    /// run GetMacAddress in the same request. A failure, such as a non-numeric UserID, becomes a
    /// browser alert instead of stopping the caller.
    /// </summary>
    private void SaveAllSMS(string AdmnNo, string Desc, string MobileNo)
    {
        try
        {
            // Save SMS Log To Database Start
            WebService.SmsServicesClient ObjClient = new WebService.SmsServicesClient();
            System.Collections.Hashtable htSms = new System.Collections.Hashtable();
            htSms.Add("identity", "Insert");
            htSms.Add("AdmissionNo", AdmnNo);
            htSms.Add("Userid", Convert.ToInt32(Session["UserID"].ToString()));
            htSms.Add("Macaddress", ViewState["MacAddress"].ToString());
            htSms.Add("Message", Desc);
            htSms.Add("Type", "CBSMS");
            htSms.Add("Mobileno", MobileNo);
            ObjClient.GetExecuteQuery("USP_TblMessageLog", htSms);
            ObjClient = null;
            htSms = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Returns the physical address of the first network interface that is up on the machine
    /// running this code, as PhysicalAddress.ToString gives it: hex digits with no separators. If
    /// no interface is up, it stores and returns an empty string.
    /// </summary>
    private string GetMacAddress()
    {
        string sMacAddress = string.Empty;
        foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
        {
            if (adapter.OperationalStatus == OperationalStatus.Up)
            {
                sMacAddress += adapter.GetPhysicalAddress().ToString();
                // The break keeps only the first active adapter, so the += appends to the empty
                // string just once.
                break;
            }
        }
        ViewState["MacAddress"] = sMacAddress;
        return sMacAddress;
    }
    /// <summary>
    /// Loads the provider settings from the GetAPI operation into ViewState and into the
    /// CountryCode and WhatsappType fields that SendSMS reads. Active is set to "NO" first so that
    /// key exists even when no row returns; the other keys then keep any values from earlier
    /// requests. Errors raise an alert through ShowMessage.
    /// </summary>
    void GetAPI()
    {
        try
        {
            ViewState["Active"] = "NO";
            WebService.SmsServicesClient ObjClient = new WebService.SmsServicesClient();
            System.Collections.Hashtable htSms = new System.Collections.Hashtable();
            DataTable dt = new DataTable();
            htSms.Add("Identity", "GetAPI");
            dt = ObjClient.GetTable("USP_mstMessageTemplate", htSms);

            if (dt.Rows.Count > 0)
            {
                ViewState["API"] = dt.Rows[0]["URL"].ToString();
                ViewState["WhatsappAPI"] = dt.Rows[0]["BalanceURL"].ToString();
                ViewState["MobCount"] = dt.Rows[0]["MobCount"].ToString();
                ViewState["Active"] = dt.Rows[0]["Active"].ToString();
                ViewState["CountryCode"] = dt.Rows[0]["CountryCode"].ToString();
                ViewState["TokenID"] = dt.Rows[0]["SENDERID"].ToString();
                ViewState["WhatsappType"] = dt.Rows[0]["WhatsappType"].ToString();
                CountryCode = dt.Rows[0]["CountryCode"].ToString();
                WhatsappType = dt.Rows[0]["WhatsappType"].ToString();
            }
            ObjClient = null;
            htSms = null;
            dt = null;
        }
        
        catch (Exception Ex)
        {
            ShowMessage(Ex.Message);
        }
    }
    /// <summary>
    /// Returns the text between each pair of braces, in order. The lazy match stops at the first
    /// closing brace. Examples: "a {x} b {y}" gives x then y, "{a{b}" gives a{b, and text without
    /// braces gives an empty list.
    /// </summary>
    private static List<string> ExtractData(string input)
    {
        List<string> placeholders = new List<string>();
        Regex regex = new Regex(@"\{(.*?)\}");
        MatchCollection matches = regex.Matches(input);

        foreach (Match match in matches)
        {
            placeholders.Add(match.Groups[1].Value);
        }

        return placeholders;
    }
    #endregion
}
