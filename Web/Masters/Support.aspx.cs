/*
 * Support-ticket page that lists complaints in a paged, filterable grid, lets users raise new
 * complaints with up to two attached files, and lets staff change a ticket's status and response.
 * Every stored-procedure call except the insert goes through WebService.SmsServicesClient, passing
 * a Hashtable whose Identity key picks the branch of the procedure; the insert goes straight to
 * MySQL through SupportGetExecuteQuery. State that must survive postbacks is kept in ViewState
 * (permission flags, page number, open ticket ID, its loaded status) and in Session (user, FY,
 * licence name in DbName). btnSave's text, set to "Save" or "Update" by btnAddnew_Click,
 * btnReset_Click and GetData, decides whether a click inserts or updates. After a successful save
 * or update, SendSMS loads the gateway settings and a message template, then sends a notification
 * through WhatsappWeb or a templated HTTP URL.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MySqlConnector;
using System.Net.Mail;
using System.Web.Configuration;
using System.Net;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Text;

public partial class Masters_Support : System.Web.UI.Page
{
    /// <summary>
    /// Holds the query-string module name only during the request that read it in Page_Load; the
    /// copy that survives postbacks is ViewState["TableName"], which the save and re-open handlers
    /// send as Module.
    /// </summary>
    string TableName;

    /// <summary>
    /// Response of the URL-mode notification request in SendSMS; it is closed as soon as it is
    /// received.
    /// </summary>
    System.Net.HttpWebResponse myResp;
    /// <summary>
    /// CountryCode is filled by GetSupportSMSApi and put in front of the complainant's number in
    /// SendSMS; api holds the notification URL that SendSMS builds.
    /// </summary>
    string CountryCode = "";
    string api = "";
    string TokenID = string.Empty;
    string MessageMatter = string.Empty;

    /// <summary>
    /// Both start empty, so the insert sends empty strings for img1 and img2 when no file was
    /// chosen; otherwise they hold the relative path returned by FTPUpload.
    /// </summary>
    string path1 = string.Empty;
    string path2 = string.Empty;

    /// <summary>
    /// Gateway settings filled by GetSupportSMSApi. A new page object is created for each request,
    /// so SendSMS must call GetSupportSMSApi before it reads these.
    /// </summary>
    string WhatsAppType = string.Empty;
    string WhatsappURL = string.Empty;
    string SENDERID = string.Empty;
    string BalanceURL = string.Empty;

    /// <summary>
    /// Connection, command and result table used only by SupportGetExecuteQuery, which opens and
    /// closes them within a single call.
    /// </summary>
    MySqlCommand _cmd = null;
    MySqlConnection _con;
    DataTable result;


    /// <summary>
    /// Chooses the master page from the "value" query-string key. MasterPageFile can only be
    /// changed this early in the page life cycle. A value not listed keeps the master set in the
    /// markup, and "Timetable" uses the same master as "Payroll".
    /// </summary>
    protected void Page_PreInit(object sender, EventArgs e)
    {
        string Page = Request.QueryString["value"];
        if (Page == "FrontDesk")
        {
            this.MasterPageFile = "~/All.master";
        }
        else if (Page == "Result")
        {
            this.MasterPageFile = "~/ResultHome.master";
        }
        else if (Page == "Inventory")
        {
            this.MasterPageFile = "~/InventoryHome.master";
        }
        else if (Page == "Library")
        {
            this.MasterPageFile = "~/LibraryHome.master";
        }
        else if (Page == "Attendace")
        {
            this.MasterPageFile = "~/AttendanceHome.master";
        }
        else if (Page == "Payroll")
        {
            this.MasterPageFile = "~/PayrollHome.master";
        }
        else if (Page == "Timetable")
        {
            this.MasterPageFile = "~/PayrollHome.master";
        }
    }


    protected void Page_Load(object sender, EventArgs e)
    {
        // Without a session UserID the user is sent to the login page, and passing true ends the
        // current response there.
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                // Default page that BindGridShowAll uses whenever the page-number box is blank or
                // "0".
                ViewState["PageNumber"] = 1;
                // QueryString lookups ignore case, so "Value" here and "value" on the next line
                // and in Page_PreInit all read the same key.
                if (Request.QueryString["Value"] != null)
                {
                    ViewState["TableName"] = Request.QueryString["value"];
                    TableName = Convert.ToString(ViewState["TableName"]);
                    // getLicenceto must run before the next line, because it is what stores the
                    // licence name in Session["DbName"].
                    getLicenceto();
                    string DBName = Session["DbName"].ToString();

                    // The grid's response-person filter is shown for one licence name only; the
                    // other two branches both hide it.
                    if (DBName == "DEMO PUBLIC SCHOOL")
                    {
                        ddlResponsePerson.Visible = true;
                    }
                    else if (DBName == "DEMO POLYTECNIC COLLEGE")
                    {
                        ddlResponsePerson.Visible = false;
                    }
                    else
                    {
                        ddlResponsePerson.Visible = false;
                    }
                }
                // Permission flags are strings compared against "True" elsewhere. These defaults
                // are overwritten by CheckPermission, which sets every flag in each of its
                // branches.
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UVIEW"] = "False";
                CheckPermission();

                AllContent.Visible = true;
                // Initial dates use dd/MM/yyyy HH:mm; Clear later refills the same boxes in a
                // format that includes seconds.
                txtDate.Text = DateTime.Now.ToString("dd/MM/yyyy HH:mm");
                txtResponseDate.Text = DateTime.Now.ToString("dd/MM/yyyy HH:mm");
                BindddlPelderixResponsePerson();
                BindddlResponsePerson();
                // This binds the same dropdown as BindddlPelderixResponsePerson two lines above,
                // with a different Identity, so its list is the one left in place.
                BindddlPelderixResponse();
                // The grid is bound after the filter dropdown so that BindGridShowAll reads a
                // populated ddlResponsePerson.
                BindGridShowAll();
                // Hides the response section on first load; the Edits grid command shows it again
                // when a ticket is opened.
                labelshowhide();
            }
        }
        else
        {
            Response.Redirect("~/Login.aspx", true);
        }
    }

    /// <summary>
    /// Asks the CheckPermission branch of USP_login for the "Support" menu, using the session's
    /// user name and password, and copies the five flags from the first row into ViewState. If no
    /// row comes back, or if anything throws, all five flags become "False", and in the exception
    /// case the message goes to lblErrormsg.
    /// </summary>
    void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient service = new WebService.SmsServicesClient();
            Hashtable htblogin = new Hashtable();
            DataTable dt = new DataTable();

            htblogin.Add("Identity", "CheckPermission");
            htblogin.Add("UserName", Session["UserName"]);
            htblogin.Add("Password", Session["Password"]);
            htblogin.Add("MenuName", "Support");

            dt = service.GetTable("USP_login", htblogin);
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
            service = null;
            htblogin = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblErrormsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Hides the response person, response text, response date and status fields together with
    /// their labels. The Edits grid command shows them again for a positive ticket ID, and
    /// btnAddnew_Click hides them once more for a new entry.
    /// </summary>
    void labelshowhide()
    { 
        lblPelderixResponsePerson.Visible = false;
        lblPelderixResponse.Visible = false;
        lblResponseDate.Visible = false;
        lblComplaintStatus.Visible = false;
        ddlPelderixResponsePerson.Visible = false;
        txtPelderixResponse.Visible = false;
        txtResponseDate.Visible = false;
        ddlComplaintStatus.Visible = false;
    }

    /// <summary>
    /// Loads one page of tickets for the session FY and licence name. The service returns two
    /// tables: the first holds the page rows, each carrying a total "count" column, and the second
    /// holds one row of per-status totals used for the radio labels. Any exception ends the method
    /// silently and leaves the grid and labels unchanged.
    /// </summary>
    private void BindGridShowAll()
    {
        try
        {
            WebService.SmsServicesClient service = new WebService.SmsServicesClient();
            Hashtable htselect = new Hashtable();
            DataSet dtst = new DataSet();
            DataTable dt = new DataTable();
            htselect.Add("Identity", "GridBind");
            htselect.Add("FY", Session["FY"]);

            // A non-blank page box other than "0" takes priority over ViewState. For example, "3"
            // requests page 3 even while ViewState holds 1, and non-numeric text throws in
            // Convert.ToInt32, which ends the method through the catch.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                htselect.Add("PageNumber", Convert.ToInt32((txtPageNo.Text).Trim()));
            }
            else
            {
                htselect.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }

            // The "search" key is sent only when the box has text, so the procedure receives no
            // search key at all otherwise.
            if (txtSearch.Text != null && txtSearch.Text != string.Empty && txtSearch.Text != "")
            {
                htselect.Add("search", txtSearch.Text.Trim());
            }
            // Each checked status radio adds a ComplaintStatus filter; when none is checked, no
            // status key is sent.
            if (rbOpen.Checked == true)
            {
                htselect.Add("ComplaintStatus", "OPEN");
            }
            if (rbInprocess.Checked == true)
            {
                htselect.Add("ComplaintStatus", "INPROCESS");
            }
            if (rbClose.Checked == true)
            {
                htselect.Add("ComplaintStatus", "CLOSE");
            }
            if (rbReOpen.Checked == true)
            {
                htselect.Add("ComplaintStatus", "RE-OPEN");
            }

            htselect.Add("customerName", Session["DbName"]);

            // The "Select" placeholder is sent as an empty string. Otherwise the item's text, the
            // employee name, is sent rather than its ID value.
            if (ddlResponsePerson.SelectedItem.Text == "Select")
            {
                htselect.Add("PelderixResponsePerson", "");
            }
            else
            {
                htselect.Add("PelderixResponsePerson", ddlResponsePerson.SelectedItem.ToString());
            }

            dtst = service.GetDataset("USP_tblSupport", htselect);
            dt = dtst.Tables[0];

            if (dt.Rows.Count > 0)
            {
                grdShowAll.DataSource = dt;
                grdShowAll.DataBind();
                // The total is read from the first row's count column; the ViewState copy is what
                // btnGo_Click uses to limit the page number.
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                lblClose.Text = "CLOSE (" + dtst.Tables[1].Rows[0]["CLOSE"].ToString() + ")";
                lblrbReOpen.Text = "RE-OPEN ("+ dtst.Tables[1].Rows[0]["RE-OPEN"].ToString() + ")";
                lblOpen.Text = "OPEN (" + dtst.Tables[1].Rows[0]["OPEN"].ToString() + ")";
            
                ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                // An empty page is still bound so the grid clears, and the status totals are still
                // read from the second table.
                grdShowAll.DataSource = dt;
                grdShowAll.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
                lblClose.Text = "CLOSE (" + dtst.Tables[1].Rows[0]["CLOSE"].ToString() + ")";
                lblrbReOpen.Text = "RE-OPEN (" + dtst.Tables[1].Rows[0]["RE-OPEN"].ToString() + ")";
                lblOpen.Text = "OPEN (" + dtst.Tables[1].Rows[0]["OPEN"].ToString() + ")";

            }
        }
        catch (Exception)
        {
        }
    }

    protected void rbOpen_CheckedChanged(object sender, EventArgs e)
    {
        BindGridShowAll();
    }

    protected void rbInprocess_CheckedChanged(object sender, EventArgs e)
    {
        BindGridShowAll();
    }

    protected void rbClose_CheckedChanged(object sender, EventArgs e)
    {
        BindGridShowAll();
    }

    protected void rbReOpen_CheckedChanged(object sender, EventArgs e)
    {
        BindGridShowAll();
    }

    /// <summary>
    /// Inserts or updates a ticket depending on btnSave's text, checking the matching permission
    /// flag first, then sends notifications and rebinds the grid. Any exception in these steps
    /// shows its message in red in lblShowMsg.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Made visible up front so that whichever message branch runs below is displayed.
        lblShowMsg.Style.Add("display", "Block");
        try
        {
            // Refreshes the licence name in Session so the value sent as customerName is current.
            getLicenceto();
            if (btnSave.Text == "Save")
            {
                if (ViewState["UADD"].ToString() == "True")
                {

                    WebService.SmsServicesClient service = new WebService.SmsServicesClient();
                    Hashtable paramss = new Hashtable();
                    paramss.Add("FY", Session["FY"]);
                    paramss.Add("Module", ViewState["TableName"]); 
                    paramss.Add("ComplaintGivenBy", txtComplaintGivenBy.Text);
                    paramss.Add("customerName", Session["DbName"]);
                    paramss.Add("Date", txtDate.Text);
                    paramss.Add("ComplaintContactNo", txtComplaintContactNo.Text);
                    paramss.Add("ComplaintDesc", txtComplaintDesc.Text.Replace("'", "''"));
                    paramss.Add("PelderixResponsePerson", "");
                    paramss.Add("PelderixResponse", txtPelderixResponse.Text);
                    paramss.Add("ComplaintStatus", ddlComplaintStatus.SelectedValue);

                    // Each chosen file is uploaded by FTP before the insert. An FTP failure
                    // throws, the catch below reports it, and no ticket is inserted.
                    if (FileUpload1.HasFile)
                    {
                        path1 = FTPUpload("FileUpload1");
                    }

                    if (FileUpload2.HasFile)
                    {
                        path2 = FTPUpload("FileUpload2");
                    }

                    paramss.Add("img1", path1);
                    paramss.Add("img2", path2);

                    paramss.Add("Identity", "Insert");

                    // The insert runs directly against MySQL and returns rows; the first row's
                    // SupportID is the new ticket number used by the notifications.
                    DataTable dt = SupportGetExecuteQuery("USP_tblSupport", paramss);
                    if (dt.Rows.Count > 0)
                    {
                        // Two notifications go out: the "Open" template to the complainant's
                        // number and the "NewComplain" template to the support contact taken from
                        // the template row. SendSMS is async void, so this method does not await
                        // it and carries on once SendSMS reaches an await that has not completed.
                        SendSMS(dt.Rows[0]["SupportID"].ToString(), "Open");
                        SendSMS(dt.Rows[0]["SupportID"].ToString(), "NewComplain");

                        // The form is cleared and the popup closed only when the insert returned
                        // rows; on failure the popup stays open with its entries intact.
                        txtComplaintGivenBy.Text = "";
                        txtComplaintContactNo.Text = "";
                        txtComplaintDesc.Text = "";

                        light.Style.Add("display", "none");
                        fade.Style.Add("display", "none");
                        lblShowMsg.Style.Add("display", "none");
                        lblErrormsg.Style.Add("display", "none");

                        ShowMessage("Record Saved Successfully.");
                    }
                    else
                        ShowMessage("Record Not Saved !!");
                    paramss = null;
                }
                else
                {
                    lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
            else if (btnSave.Text == "Update")
            {
                if (ViewState["UEDIT"].ToString() == "True")
                {
                    // A RE-OPEN status needs a reason, and because of Trim a reason of only spaces
                    // counts as blank.
                    if (ddlComplaintStatus.SelectedValue == "RE-OPEN" && txtReopenDesc.Text.Trim() == "")
                    {
                        lblShowMsg.Style.Add("display", "block");
                        div1.Style.Add("display", "none");
                        lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Re-open Reason Must be filled!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                    else
                    {
                        lblShowMsg.Style.Add("display", "block");
                        div1.Style.Add("display", "none");

                        WebService.SmsServicesClient service = new WebService.SmsServicesClient();
                        Hashtable paramss = new Hashtable();

                        // ID is the ticket opened by the Edits grid command. The update sends the
                        // response person's display text and the re-open reason along with the
                        // other fields.
                        paramss.Add("ID", Convert.ToInt32(ViewState["ID"]));
                        paramss.Add("FY", Session["FY"]);
                        paramss.Add("Module", ViewState["TableName"]); 
                        paramss.Add("ComplaintGivenBy", txtComplaintGivenBy.Text);
                        paramss.Add("customerName", Session["DbName"]);
                        paramss.Add("Date", txtDate.Text);
                        paramss.Add("ComplaintContactNo", txtComplaintContactNo.Text);
                        paramss.Add("ComplaintDesc", txtComplaintDesc.Text);
                        paramss.Add("PelderixResponsePerson", ddlPelderixResponsePerson.SelectedItem.Text);
                        paramss.Add("ResponseDate", txtResponseDate.Text);
                        paramss.Add("PelderixResponse", txtPelderixResponse.Text);
                        paramss.Add("ComplaintStatus", ddlComplaintStatus.SelectedValue);
                        paramss.Add("ReopenReason", txtReopenDesc.Text);

                        paramss.Add("Identity", "Update");

                        // The service returns an affected count, and any value above zero is
                        // treated as success.
                        int i = service.GetExecuteQuery("USP_tblSupport", paramss);
                        if (i > 0)
                        {
                            lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Sucessfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                            // The notification template is chosen by the newly selected status; a
                            // RE-OPEN also alerts the support contact through the "NewComplain"
                            // template.
                            SendSMS(Convert.ToInt32(ViewState["ID"]).ToString(), ddlComplaintStatus.SelectedValue);

                            if (ddlComplaintStatus.SelectedValue == "RE-OPEN")
                            {
                                SendSMS(Convert.ToInt32(ViewState["ID"]).ToString(), "NewComplain");
                            }
                        }
                        else
                            lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Updated</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                        service = null;
                        paramss = null;
                    }
                }
                else
                {
                    lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
            else
            {
                // Any button text other than "Save" or "Update" shows the same permission-denied
                // popup.
                lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }

            // The grid is rebound after every branch so the counts reflect the change; this is
            // skipped when an exception jumped to the catch.
            BindGridShowAll();
        }
        catch (Exception ex)
        {
            lblShowMsg.ForeColor = System.Drawing.Color.Red;
            lblShowMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Handles the grid's two commands, "Edits" and "VIEW1". In both, CommandArgument carries the
    /// ticket ID, which is stored in ViewState["ID"] for the later save, update and re-open
    /// handlers.
    /// </summary>
    protected void grdShowAllGatePassStudent_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        #region Edit
        if (e.CommandName == "Edits")
        {
            getLicenceto();
            // For these licence names the response fields are editable and Reset and Re-open are
            // hidden. The comparison is case-sensitive, which is why two spellings of one name are
            // listed separately.
            if (Session["DbName"].ToString() == "Demo Public School" || Session["DbName"].ToString() == "Test local generic" || Session["DbName"].ToString() == "Local Testing School" || Session["DbName"].ToString() == "DEMO PUBLIC SCHOOL")
            {
                txtComplaintGivenBy.ReadOnly = true;
                txtComplaintContactNo.ReadOnly = true;
                txtComplaintDesc.ReadOnly = true;
                ddlPelderixResponsePerson.Enabled = true;
                txtPelderixResponse.ReadOnly = false;
                txtResponseDate.Enabled = true;
                ddlComplaintStatus.Enabled = true;
                btnReset.Visible = false;
                btnReOpen.Visible = false;
                div1.Style.Add("display", "none");

            }
            else if (Session["DbName"].ToString() == "DEMO POLYTECNIC COLLEGE")
            {
                txtComplaintGivenBy.ReadOnly = true;
                txtComplaintContactNo.ReadOnly = true;
                txtComplaintDesc.ReadOnly = true;
                ddlPelderixResponsePerson.Enabled = false;
                txtPelderixResponse.ReadOnly = true;
                if (rbClose.Checked == true)
                {
                    ddlComplaintStatus.Enabled = true;
                }
                else
                {
                    ddlComplaintStatus.Enabled = false;
                    btnSave.Visible = false;
                }
                txtResponseDate.Enabled = false;
                div1.Style.Add("display", "none");
                btnReset.Visible = false;
                btnReOpen.Visible = false;
            }
            else
            {
                txtComplaintGivenBy.ReadOnly = true;
                txtComplaintContactNo.ReadOnly = true;
                txtComplaintDesc.ReadOnly = true;
                ddlPelderixResponsePerson.Enabled = false;
                txtPelderixResponse.ReadOnly = true;
                if (rbClose.Checked == true)
                {
                    ddlComplaintStatus.Enabled = true;
                }
                else
                {
                    ddlComplaintStatus.Enabled = false;
                    btnSave.Visible = false;
                }
                txtResponseDate.Enabled = false;
                div1.Style.Add("display", "none");
                btnReset.Visible = false;
                btnReOpen.Visible = false;
            }

            string ID = e.CommandArgument.ToString();
            ViewState["ID"] = ID;

            lblShowMsg.Text = string.Empty;
            lblShowMsg.Style.Add("display", "none");
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            lblErrormsg.Style.Add("display", "none");
            lblShowMsg.Style.Add("display", "none");
            // GetData fills the form and already builds the status list from the stored status.
            // Rebuilding it on the next line clears GetData's selection, so the first item shows;
            // for OPEN, CLOSE and RE-OPEN that first item is the stored status itself.
            GetData(Convert.ToInt32(ID));
            BindddlComplaintStatus();
            // The response section is shown only for a positive ticket ID.
            if (Convert.ToInt32(ID) > 0)
            {
                lblPelderixResponsePerson.Visible = true;
                ddlPelderixResponsePerson.Visible = true;
                lblPelderixResponse.Visible = true;
                txtPelderixResponse.Visible = true;
                lblResponseDate.Visible = true;
                txtResponseDate.Visible = true;
                lblComplaintStatus.Visible = true;
                ddlComplaintStatus.Visible = true;
            }
        }
        #endregion Edit

        #region view
        // Opens the attachment panel and loads the two stored image paths for the ticket.
        if (e.CommandName == "VIEW1")
        {
            string ID = e.CommandArgument.ToString();
            ViewState["ID"] = ID;

            lblShowMsg.Text = string.Empty;
            lblShowMsg.Style.Add("display", "none");
            pnlImage.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            lblErrormsg.Style.Add("display", "none");
            lblShowMsg.Style.Add("display", "none");
            GetImage(Convert.ToInt32(ID));

        }
        #endregion view 

    }

    /// <summary>
    /// Binds the response-person dropdown from the BindPelderixEmp branch, with a "Select" row
    /// inserted at index 0. Text and value are both the employee name, so GetData can select by the
    /// stored name and saving sends the name. The placeholder is added only when rows exist; an
    /// empty result leaves the dropdown unbound.
    /// </summary>
    private void BindddlPelderixResponsePerson()
    {
        try
        {
            WebService.SmsServicesClient service = new WebService.SmsServicesClient();
            Hashtable htselect = new Hashtable();
            DataTable dt = new DataTable();
            htselect.Add("Identity", "BindPelderixEmp");
            dt = service.GetTable("USP_mstEmployee", htselect);
            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.NewRow();
                dr["EmpFullName"] = "Select";
                dr["ID"] = "0";
                dt.Rows.InsertAt(dr, 0);
                ddlPelderixResponsePerson.DataSource = dt;
                ddlPelderixResponsePerson.DataTextField = "EmpFullName";
                ddlPelderixResponsePerson.DataValueField = "EmpFullName";
                ddlPelderixResponsePerson.DataBind();
            }
            service = null;
            htselect = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Uses the same employee list for the grid filter but keeps the ID as the value;
    /// BindGridShowAll nevertheless sends the item's text.
    /// </summary>
    private void BindddlResponsePerson()
    {
        try
        {
            WebService.SmsServicesClient service = new WebService.SmsServicesClient();
            Hashtable htselect = new Hashtable();
            DataTable dt = new DataTable();
            htselect.Add("Identity", "BindPelderixEmp");
            dt = service.GetTable("USP_mstEmployee", htselect);
            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.NewRow();
                dr["EmpFullName"] = "Select";
                dr["ID"] = "0";
                dt.Rows.InsertAt(dr, 0);
                ddlResponsePerson.DataSource = dt;
                ddlResponsePerson.DataTextField = "EmpFullName";
                ddlResponsePerson.DataValueField = "ID";
                ddlResponsePerson.DataBind();
            }
            service = null;
            htselect = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Fills the same dropdown as BindddlPelderixResponsePerson but from the BindddlEmp branch. It
    /// is called after that method in Page_Load, so this list replaces the earlier one.
    /// </summary>
    private void BindddlPelderixResponse()
    {
        try
        {
            WebService.SmsServicesClient service = new WebService.SmsServicesClient();
            Hashtable htselect = new Hashtable();
            DataTable dt = new DataTable();
            htselect.Add("Identity", "BindddlEmp");
            dt = service.GetTable("USP_mstEmployee", htselect);
            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.NewRow();
                dr["EmpFullName"] = "Select";
                dr["ID"] = "0";
                dt.Rows.InsertAt(dr, 0);
                ddlPelderixResponsePerson.DataSource = dt;
                ddlPelderixResponsePerson.DataTextField = "EmpFullName";
                ddlPelderixResponsePerson.DataValueField = "EmpFullName";
                ddlPelderixResponsePerson.DataBind();
            }
            service = null;
            htselect = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Rebuilds the allowed next statuses from ViewState["ViewCompstus"]: OPEN gives OPEN and
    /// CLOSE, INPROCESS gives only CLOSE, CLOSE gives CLOSE and RE-OPEN, and RE-OPEN gives RE-OPEN
    /// and CLOSE. Any other or missing status leaves the list empty. Items are added by text, so
    /// each value equals its text. For CLOSE the Save button is made visible again, after the Edits
    /// command may have hidden it.
    /// </summary>
    private void BindddlComplaintStatus()
    {
        try
        {
            ddlComplaintStatus.Items.Clear();
            string UserName = Session["UserName"].ToString();

            if (ViewState["ViewCompstus"] != null && ViewState["ViewCompstus"].ToString() == "OPEN")
            {
                ddlComplaintStatus.Items.Add("OPEN");
                ddlComplaintStatus.Items.Add("CLOSE");
                btnReOpen.Visible = false;
            }
            if (ViewState["ViewCompstus"] != null && ViewState["ViewCompstus"].ToString() == "INPROCESS")
            {
                ddlComplaintStatus.Items.Add("CLOSE");
                btnReOpen.Visible = false;
            }
            if (ViewState["ViewCompstus"] != null && ViewState["ViewCompstus"].ToString() == "CLOSE")
            {
                ddlComplaintStatus.Items.Add("CLOSE");
                ddlComplaintStatus.Items.Add("RE-OPEN");
                btnReOpen.Visible = false;
                btnSave.Visible = true;
            }
            if (ViewState["ViewCompstus"] != null && ViewState["ViewCompstus"].ToString() == "RE-OPEN")
            {
                ddlComplaintStatus.Items.Add("RE-OPEN");
                ddlComplaintStatus.Items.Add("CLOSE");
                btnReOpen.Visible = false;
            }
            if (ViewState["ViewCompstus"] != null && ViewState["ViewCompstus"].ToString() == "CLOSE")
            {
                btnReOpen.Visible = false;
            }

    

        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Clears the form, then loads one ticket through the GetData branch into the popup fields and
    /// switches the form into update mode.
    /// </summary>
    private void GetData(int ID)
    {
        try
        {
            // Clearing first makes fields with blank stored values show cleared defaults instead
            // of the previous ticket's data.
            Clear();
            WebService.SmsServicesClient service = new WebService.SmsServicesClient();
            Hashtable htselect = new Hashtable();
            DataTable dt = new DataTable();
            htselect.Add("ID", ID);
            htselect.Add("Identity", "GetData");
            dt = service.GetTable("USP_tblSupport", htselect);
            if (dt.Rows.Count > 0)
            {
                if (dt.Rows[0]["Date"].ToString() != null && dt.Rows[0]["Date"].ToString() != "")
                {
                    txtDate.Text = dt.Rows[0]["Date"].ToString();
                }
                if (dt.Rows[0]["Module"].ToString() != null && dt.Rows[0]["Module"].ToString() != "")
                {
                    txtModule.Text = dt.Rows[0]["Module"].ToString();
                }
                if (dt.Rows[0]["ComplaintGivenBy"].ToString() != null && dt.Rows[0]["ComplaintGivenBy"].ToString() != "")
                {
                    txtComplaintGivenBy.Text = dt.Rows[0]["ComplaintGivenBy"].ToString();
                }
                if (dt.Rows[0]["customerName"].ToString() != null && dt.Rows[0]["customerName"].ToString() != "")
                {
                    txtcustomerName.Text = dt.Rows[0]["customerName"].ToString();
                }
                if (dt.Rows[0]["ComplaintContactNo"].ToString() != null && dt.Rows[0]["ComplaintContactNo"].ToString() != "")
                {
                    txtComplaintContactNo.Text = dt.Rows[0]["ComplaintContactNo"].ToString();
                }
                if (dt.Rows[0]["ComplaintDesc"].ToString() != null && dt.Rows[0]["ComplaintDesc"].ToString() != "")
                {
                    txtComplaintDesc.Text = dt.Rows[0]["ComplaintDesc"].ToString();
                }
                if (dt.Rows[0]["PelderixResponsePerson"].ToString() != null && dt.Rows[0]["PelderixResponsePerson"].ToString() != "")
                {
                    // Selecting by name works because this dropdown's value field is the employee
                    // name. A name missing from the list makes the assignment throw, which jumps
                    // to the catch and leaves the remaining fields and the button text unset.
                    ddlPelderixResponsePerson.SelectedValue = dt.Rows[0]["PelderixResponsePerson"].ToString();
                }
                if (dt.Rows[0]["PelderixResponse"].ToString() != null && dt.Rows[0]["PelderixResponse"].ToString() != "")
                {
                    txtPelderixResponse.Text = dt.Rows[0]["PelderixResponse"].ToString();
                }
                if (dt.Rows[0]["ComplaintStatus"].ToString() != null && dt.Rows[0]["ComplaintStatus"].ToString() != "")
                {
                    // The status is stored in ViewState before binding, because
                    // BindddlComplaintStatus reads it from there to build the list that the stored
                    // status is then selected in.
                    ViewState["ViewCompstus"] = dt.Rows[0]["ComplaintStatus"].ToString();
                    BindddlComplaintStatus();
                    ddlComplaintStatus.SelectedValue = dt.Rows[0]["ComplaintStatus"].ToString();
                }
                // When a response date is stored, the box shows the current time instead of the
                // stored date.
                if (dt.Rows[0]["ResponseDate"].ToString() != null && dt.Rows[0]["ResponseDate"].ToString() != "")
                {
                    txtResponseDate.Text = DateTime.Now.ToString("dd/MM/yyyy HH:mm");
                }
                if (dt.Rows[0]["ReopenDesc"].ToString() != null && dt.Rows[0]["ReopenDesc"].ToString() != "")
                {
                    // The stored re-open reason is shown read-only.
                    lblReopendesc.Visible = true;
                    txtReopenDesc.Visible = true;
                    txtReopenDesc.Enabled = false;
                    txtReopenDesc.Text = dt.Rows[0]["ReopenDesc"].ToString();
                }
            }
            service = null;
            htselect = null;
            dt = null;
            // This puts btnSave into update mode. It is not reached if an earlier line threw.
            btnSave.Text = "Update";
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }


    /// <summary>
    /// Resets the complaint and response text boxes and hides and empties the re-open reason. Both
    /// date boxes are then refilled with the current time, including seconds. Dropdowns and
    /// btnSave's text are not touched.
    /// </summary>
    private void Clear()
    {
        txtDate.Text = string.Empty;
        txtResponseDate.Text = string.Empty;
        txtModule.Text = string.Empty;
        txtComplaintGivenBy.Text = string.Empty;
        txtcustomerName.Text = string.Empty;
        txtComplaintContactNo.Text = string.Empty;
        txtComplaintDesc.Text = string.Empty;
        txtPelderixResponse.Text = string.Empty;

        lblShowMsg.Style.Add("display", "none");

        txtDate.Text = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");
        txtResponseDate.Text = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");
        lblReopendesc.Visible = false;
        txtReopenDesc.Visible = false;
        txtReopenDesc.Enabled = false;
        txtReopenDesc.Text = string.Empty;


    }

    /// <summary>
    /// Updates the ticket held in ViewState["ID"] with its status forced to RE-OPEN. Unlike
    /// btnSave_Click, it sends no ReopenReason key, checks no permission flag and sends no
    /// notification. The grid is rebound only when the service reports an affected row.
    /// </summary>
    protected void btnReOpen_click(object sender, EventArgs e)
    {
        try
        {
            lblShowMsg.Style.Add("display", "block");
            WebService.SmsServicesClient service = new WebService.SmsServicesClient();
            Hashtable paramss = new Hashtable();

            paramss.Add("ID", Convert.ToInt32(ViewState["ID"]));
            paramss.Add("FY", Session["FY"]);
            paramss.Add("Module", ViewState["TableName"]);
            paramss.Add("ComplaintGivenBy", txtComplaintGivenBy.Text);
            paramss.Add("customerName", Session["DbName"]);
            paramss.Add("Date", txtDate.Text);
            paramss.Add("ComplaintContactNo", txtComplaintContactNo.Text);
            paramss.Add("ComplaintDesc", txtComplaintDesc.Text);
            paramss.Add("PelderixResponsePerson", ddlPelderixResponsePerson.SelectedItem.Text);
            paramss.Add("ResponseDate", txtResponseDate.Text);
            paramss.Add("PelderixResponse", txtPelderixResponse.Text);
            paramss.Add("ComplaintStatus", "RE-OPEN");
            paramss.Add("Identity", "Update");

            int i = service.GetExecuteQuery("USP_tblSupport", paramss);
            if (i > 0)
            {
                lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Re-Open Sucessfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                BindGridShowAll();
            }
            else
                lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Re-Open Not Sucessfully</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            service = null;
            paramss = null;
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Returns the popup to new-entry mode, with "CLOSE" as the only status choice and the button
    /// text back to "Save".
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        Clear();
        string UserName = Session["UserName"].ToString();
        ddlComplaintStatus.Items.Clear();
        ddlComplaintStatus.Items.Add("CLOSE");
        btnSave.Text = "Save"; ;
        btnReset.Text = "Reset";
        lblShowMsg.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
    }

    /// <summary>
    /// Jumps to the page typed in the box, assuming 10 rows per page. The page is accepted only if
    /// it does not exceed the total page count.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {

        lblErrormsg.Style.Add("display", "block");
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                // For example, a CountRecord of 23 gives 2.3, rounded up to 3 pages, so entering 3
                // loads page 3 while entering 4 does nothing and shows no message. Non-numeric
                // text throws and its message is shown.
                double d = Convert.ToDouble(ViewState["CountRecord"]) / 10;
                double totalPageCount = Math.Ceiling(d);

                if (totalPageCount >= Convert.ToInt32(txtPageNo.Text))
                {
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    BindGridShowAll();
                }
            }
            else
            {
                lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }

    protected void imgbtnSearch_Click(object sender, ImageClickEventArgs e)
    {
        // Search restarts at page 1 and empties the page box, because BindGridShowAll would
        // otherwise prefer the box's value.
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindGridShowAll();
    }

    protected void imgmodSearch_Click(object sender, ImageClickEventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindGridShowAll();
    }

    /// <summary>
    /// When the user has the add permission, opens the popup in new-entry mode: editable complaint
    /// fields, a hidden response section, and the licence name filled in as the customer. Without
    /// the permission only a denial message appears.
    /// </summary>
    protected void btnAddnew_Click(object sender, EventArgs e)
    {
        div1.Style.Add("display", "block");
        lblErrormsg.Style.Add("display", "none");
        if (ViewState["UADD"].ToString() == "True")
        {
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            Clear();
            txtComplaintGivenBy.ReadOnly = false;
            txtComplaintContactNo.ReadOnly = false;
            txtComplaintDesc.ReadOnly = false;

            lblResponseDate.Visible = false;
            txtResponseDate.Visible = false;
            lblPelderixResponsePerson.Visible = false;
            lblPelderixResponse.Visible = false;
            lblComplaintStatus.Visible = false;
            ddlPelderixResponsePerson.Visible = false;
            txtPelderixResponse.Visible = false;
            ddlComplaintStatus.Visible = false;
            btnReOpen.Visible = false;
            btnReset.Visible = true;
            txtcustomerName.Text = Session["DbName"].ToString();
            btnSave.Text = "Save";
        }
        else
        {
            lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }

    /// <summary>
    /// Closes the edit popup and its overlay along with any message.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
    }

    /// <summary>
    /// Closes the attachment panel and the shared overlay.
    /// </summary>
    protected void imgClose1_Click(object sender, ImageClickEventArgs e)
    {
        pnlImage.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
    }

    protected void imgPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblShowMsg.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
        try
        {
            // Emptying the box makes BindGridShowAll use the ViewState page number; page 1 is the
            // lowest it will step down to.
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                BindGridShowAll();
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
            // Emptying the box makes BindGridShowAll use the incremented ViewState page number
            // instead.
            txtPageNo.Text = string.Empty;
            double d = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
            double totalPageCount = Math.Ceiling(d);
            if (totalPageCount > 10)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
                BindGridShowAll();
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Reads LicenceTo from the first table returned by the GetFY branch of USP_Login and stores it
    /// in Session["DbName"]. Other methods compare this value with fixed licence names and send it
    /// as customerName. If no row comes back or the call fails, the previous session value is kept.
    /// </summary>
    public void getLicenceto()
    {
        try
        {
            WebService.SmsServicesClient service = new WebService.SmsServicesClient();
            Hashtable htselect = new Hashtable();
            DataSet dt = new DataSet();
            htselect.Add("Identity", "GetFY");

            dt = service.GetDataset("USP_Login", htselect);
            if (dt.Tables[0].Rows.Count > 0)
            {
                Session["DbName"] = dt.Tables[0].Rows[0]["LicenceTo"].ToString();
            }
            service = null;
            htselect = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Changing the grid's response-person filter rebinds the grid without resetting the page
    /// number.
    /// </summary>
    protected void ddlPerson_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindGridShowAll();
        lblShowMsg.Style.Add("display", "none");
    }

    /// <summary>
    /// Clears the form, then loads the ticket's img1 and img2 values from the GetImage branch
    /// straight into the image controls as URLs. For uploads made here, these are the relative
    /// paths returned by FTPUpload. This also sets btnSave to "Update".
    /// </summary>
    private void GetImage(int ID)
    {
        try
        {
            Clear();
            WebService.SmsServicesClient service = new WebService.SmsServicesClient();
            Hashtable htselect = new Hashtable();
            DataTable dt = new DataTable();
            htselect.Add("ID", ID);
            htselect.Add("Identity", "GetImage");
            dt = service.GetTable("USP_tblSupport", htselect);
            if (dt.Rows.Count > 0)
            {
                Img1.ImageUrl = dt.Rows[0]["img1"].ToString();
                Img2.ImageUrl = dt.Rows[0]["img2"].ToString();
            }
            service = null;
            htselect = null;
            dt = null;
            btnSave.Text = "Update";
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Wraps the text in a single-quoted JavaScript alert that runs when the page loads. Callers
    /// pass fixed texts. Scripts registered with the same type and key are added only once per
    /// request.
    /// </summary>
    private void ShowMessage(string msg)
    {
        string message = "alert('" + msg + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", message, true);
    }

   /// <summary>
   /// Builds a random string from the 62 letters and digits; FTPUpload uses it for a 50-character
   /// file-name prefix.
   /// </summary>
   public static string GetRandomAlphanumericString(int length)
      {
               const string alphanumericCharacters =
                    "ABCDEFGHIJKLMNOPQRSTUVWXYZ" +
                    "abcdefghijklmnopqrstuvwxyz" +
                    "0123456789";
                return GetRandomString(length,alphanumericCharacters);
      }

  

       /// <summary>
       /// Builds a random string of the given length from a character set, using a cryptographic
       /// random source.
       /// </summary>
       public static string GetRandomString(int length, IEnumerable<char> characterSet)
        {
                if (length < 0)
                    throw new ArgumentException("length must not be negative", "length");
               // Limits the length so that length * 8 fits in an int: int.MaxValue / 8 is
               // 268435455.
               if (length > int.MaxValue / 8)
                    throw new ArgumentException("length is too big", "length");
                if (characterSet == null)
                    throw new ArgumentNullException("characterSet");
                // Distinct keeps repeated characters in the set from being picked more often; a
                // set that is empty after this is rejected.
                var characterArray = characterSet.Distinct().ToArray();
                if (characterArray.Length == 0)
                    throw new ArgumentException("characterSet must not be empty", "characterSet");

                // Eight random bytes are drawn for each output character.
                var bytes = new byte[length * 8];
                var result = new char[length];
                using (var cryptoProvider = new RNGCryptoServiceProvider())
                {
                    cryptoProvider.GetBytes(bytes);
                }
                for (int i = 0; i < length; i++)
                {
                    // Each 8-byte block becomes a ulong and is reduced modulo the set size. For
                    // example, the value 125 with 62 characters gives 125 % 62 = 1, which picks
                    // 'B'.
                    ulong value = BitConverter.ToUInt64(bytes, i * 8);
                   result[i] = characterArray[value % (uint)characterArray.Length];
                }
                return new string(result);
        }

     
     /// <summary>
     /// Uploads the file from the control named by Phototype to the FTP host and folder, using
     /// host, user and password from appSettings. The remote name is the folder, a 50-character
     /// random prefix and the original file name, so two uploads of the same name get different
     /// paths. It returns that path without the host, and this path is what the ticket stores.
     /// </summary>
     protected string FTPUpload(string Phototype)
      {
        
            string HOST = ConfigurationManager.AppSettings["FtpUrl"];
         string USERNAME = ConfigurationManager.AppSettings["FtpUser"];
            string PASSWORD = ConfigurationManager.AppSettings["FtpPass"];
         string FTPURLPath = HOST;
             string FTPFODDERPATH= "/media/Support_Documents/";
             
         
          string uniq = GetRandomAlphanumericString(50);

                string filename = string.Empty;
         Stream ExcelStream = null;
         byte[] lenght = null;
         if (Phototype == "FileUpload1")
         {
             filename = Path.GetFileName(FileUpload1.FileName);

             System.Web.UI.WebControls.FileUpload FlProductPhoto = FileUpload1;

             ExcelStream = FlProductPhoto.PostedFile.InputStream;
             lenght = FileUpload1.FileBytes;
         }
         if (Phototype == "FileUpload2")
         {
             filename = Path.GetFileName(FileUpload2.FileName);

             System.Web.UI.WebControls.FileUpload FlProductPhoto = FileUpload2;

             ExcelStream = FlProductPhoto.PostedFile.InputStream;
             lenght = FileUpload2.FileBytes;
         }
         try
         {
             FtpWebRequest reqFTP;
             // The target address is the configured host, then the fixed folder, then the random
             // prefix, then the file name.
             reqFTP = (FtpWebRequest)FtpWebRequest.Create(FTPURLPath + FTPFODDERPATH  + uniq + filename);
             reqFTP.Method = WebRequestMethods.Ftp.UploadFile;
             reqFTP.Credentials = new NetworkCredential(USERNAME, PASSWORD);

             reqFTP.ContentLength = lenght.Length;
             reqFTP.UsePassive = true;
             reqFTP.UseBinary = true;
             reqFTP.ServicePoint.ConnectionLimit = lenght.Length;
             reqFTP.EnableSsl = false;
             // The file is written to the request stream, and GetResponse then completes the
             // transfer before the response is closed.
             using (Stream ftpStream = reqFTP.GetRequestStream())
             {
                 CopyStream(ExcelStream, ftpStream, lenght);
             }

             FtpWebResponse response = (FtpWebResponse)reqFTP.GetResponse();

             response.Close();

             return FTPFODDERPATH + uniq + filename;
         }
         catch (WebException ex)
         {
             // FTP errors are rethrown as a plain Exception carrying the server's status text,
             // which btnSave_Click's catch displays.
             throw new Exception((ex.Response as FtpWebResponse).StatusDescription);
         }
     }

     /// <summary>
     /// Rewinds the input to its start so the read covers the whole file, then copies it using the
     /// supplied array as the buffer. Only the number of bytes actually read in each pass is
     /// written.
     /// </summary>
     public static void CopyStream(Stream input, Stream output, byte[] filelenght)
     {
         input.Position = 0;
         byte[] buffer = filelenght;

         int read;
         while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
         {
             output.Write(buffer, 0, read);
         }
     }

     protected void grdShowAll_RowDataBound(object sender, GridViewRowEventArgs e)
     {
         // In data rows, a download anchor whose bound HRef is the literal "NA" is hidden.
         if (e.Row.RowType == DataControlRowType.DataRow)
         {
             DataRowView item = (DataRowView)e.Row.DataItem;
             HtmlAnchor lb1 = (HtmlAnchor)e.Row.FindControl("lnkDownload1");
             HtmlAnchor lb2 = (HtmlAnchor)e.Row.FindControl("lnkDownload2");
             if (!object.Equals(lb1, null))
             {
                 if (lb1.HRef == "NA")
                 {
                     lb1.Visible = false;
                 }
             }
             if (!object.Equals(lb2, null))
             {
                 if (lb2.HRef == "NA")
                 {
                     lb2.Visible = false;
                 }
             }
         }
     }


    /// <summary>
    /// When the status dropdown changes, for every licence name not listed in the first two
    /// branches, choosing RE-OPEN shows and enables the reason box that btnSave_Click requires, and
    /// any other choice hides it. For the listed names nothing changes.
    /// </summary>
    protected void ddlComplaintStatus_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (Session["DbName"].ToString() == "Demo Public School" || Session["DbName"].ToString() == "Test local generic" || Session["DbName"].ToString() == "Local Testing School")
        {

        }
        else if (Session["DbName"].ToString() == "DEMO PUBLIC SCHOOL")
        {

        }
        else
        {
            if (ddlComplaintStatus.SelectedValue == "RE-OPEN")
            {
                txtReopenDesc.Enabled = true;
                lblReopendesc.Visible = true;
                txtReopenDesc.Visible = true;
            }
            else
            {
                lblReopendesc.Visible = false;
                txtReopenDesc.Visible = false;
            }
        }
    }

   /// <summary>
   /// Sends one notification for a ticket, using the template whose key is Status (a status value
   /// or "NewComplain"). Values from the form fill the template's placeholders, and the message
   /// goes out either through WhatsappWeb or through a templated GET URL, depending on the gateway
   /// type. Any exception is shown in lblErrormsg.
   /// </summary>
   private async void SendSMS(string TicketID, string Status)
    {
        try
        {
        // This must run first because it fills WhatsAppType, WhatsappURL, SENDERID and CountryCode
        // on this page object.
        GetSupportSMSApi();

        string mobile = string.Empty;
        string Status1 = string.Empty;
        WhatsappWeb service = new WhatsappWeb();

        WebService.SmsServicesClient service1 = new WebService.SmsServicesClient();
        Hashtable htselect = new Hashtable();
        DataSet dt = new DataSet();

        htselect.Add("Identity", "GetSupportTemplate");
        htselect.Add("ComplaintStatus", Status);

        dt = service1.GetDataset("USP_tblSupport", htselect);
        // If no template row is found for the key, nothing is sent.
        if (dt.Tables[0].Rows.Count > 0)
        {
            string text = dt.Tables[0].Rows[0]["MessageMatter"].ToString();

            // "NewComplain" goes to the contact number in the template row with 91 put in front;
            // every other status goes to CountryCode followed by the form's contact number.
            if (Status == "NewComplain")
            {
                mobile = "91" + dt.Tables[0].Rows[0]["GSSPLCONTACT"].ToString();
            }
            else
            {
                mobile = CountryCode + txtComplaintContactNo.Text;
            }

            // An empty status text fills the [STATUS] placeholder with "Submitted".
            if (ddlComplaintStatus.Text == "")
            {
                Status1 = "Submitted";
            }
            else
            {
                Status1 = ddlComplaintStatus.Text;
            }

            string Response = string.Empty;

            // With no response text and a chosen person, the response reads as allocated; RE-OPEN
            // sends no response; otherwise the response text is sent with line breaks turned into
            // spaces. Whatever was chosen, the placeholder "Select" person empties the response
            // afterwards.
            if (txtPelderixResponse.Text == "" && ddlPelderixResponsePerson.SelectedValue != "Select")
            {
                Response = " EVTADOR Response : *Successfully Allocated*";
            }
            else if (ddlComplaintStatus.SelectedValue == "RE-OPEN")
            {
                Response = "";
            }
            else
            {
                Response = txtPelderixResponse.Text.Replace("\n", " ").Replace("\r", " ");
            }

            if (ddlPelderixResponsePerson.SelectedValue == "Select")
            {
                Response = "";
            }

            // The subject is the first line of the trimmed description, or the whole description
            // with "..." added when there is only one line. For example, "Printer down\nDetails"
            // gives "Printer down", while "Printer down" gives "Printer down...".
            int index1 = txtComplaintDesc.Text.Trim().IndexOf('\n');
            string Subject = index1 >= 0 ? txtComplaintDesc.Text.Trim().Substring(0, index1) : txtComplaintDesc.Text.Trim() + "...";

            int index12 = Response.Trim().IndexOf('\n');
            string ResponseDesc = index12 >= 0 ? Response.Trim().Substring(0, index12) : Response.Trim();
            // Each placeholder present in the template is replaced; placeholders that are absent
            // are simply skipped.
            text = text.Replace("[CLIENT]", txtcustomerName.Text.Trim());
            text = text.Replace("[ENAME]", txtComplaintGivenBy.Text.Trim());
            text = text.Replace("[CONTACT]", txtComplaintContactNo.Text.Trim());
            text = text.Replace("[DATED]", txtDate.Text.Trim());
            text = text.Replace("[SUBJECT]", Subject.Trim());
            text = text.Replace("[STATUS]", Status1.Trim());
            text = text.Replace("[TICKETID]", TicketID.Trim());
            text = text.Replace("[RESPONSE]", ResponseDesc.Trim());
            // [RESPONSEPERSON] gets the dropdown value, which is either the employee name or
            // "Select".
            text = text.Replace("[RESPONSEPERSON]", ddlPelderixResponsePerson.SelectedValue);

            string TemplateCode = dt.Tables[0].Rows[0]["ShortCode"].ToString();
            string templateName = dt.Tables[0].Rows[0]["MessageName"].ToString();


            // In "O" mode only the last {…} group found in the filled text is sent, as the single
            // template parameter, with the lower-cased ShortCode as the template. For example, "Hi
            // {A} ticket {B}" sends {"B"}, and text without braces sends {""}.
            if (WhatsAppType == "O")
            {
                List<string> result = ExtractData(text.Replace("\n", " ").Replace("\r", " "));

                string ss = string.Empty;
                foreach (string str in result)
                {
                    ss = str;
                }


                string[] p = { "" + ss + "" };

                await service.SendMessageAsync(WhatsappURL, SENDERID, TemplateCode.ToLower(), mobile, p);

            }
            else
            {
                // Otherwise the URL template gets the mobile number and the escaped message.
                // Braces, the [pdf] and [img] markers and any remaining square brackets are then
                // stripped before the GET request is made.
                api = WhatsappURL;
                api = api.Replace("[mob]", mobile);
                api = api.Replace("[msg]", System.Uri.EscapeDataString(text));
                api = api.Replace("{", "");
                api = api.Replace("}", "");
                api = api.Replace("[pdf]", "");
                api = api.Replace("[img]", "");
                api = api.Replace("[", "");
                api = api.Replace("]", "");

                // ServicePointManager settings apply to the whole process, not just this request.
                System.Net.ServicePointManager.Expect100Continue = true;
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Ssl3 | System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;

                HttpWebRequest hwrRequest = (HttpWebRequest)WebRequest.Create(api);
                myResp = (HttpWebResponse)hwrRequest.GetResponse();

                myResp.Close();
            }

        }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }


    /// <summary>
    /// Loads the gateway settings from the first row of the GetSupportSMSApi branch. For type "O"
    /// the send URL comes from the URL column; any other type uses the BalanceURL column. When no
    /// row comes back, the fields keep their empty defaults.
    /// </summary>
    public void GetSupportSMSApi()
    {
        try
        {
            WebService.SmsServicesClient service = new WebService.SmsServicesClient();
            Hashtable htselect = new Hashtable();
            DataSet dt = new DataSet();
            htselect.Add("Identity", "GetSupportSMSApi");

            dt = service.GetDataset("USP_tblSupport", htselect);
            if (dt.Tables[0].Rows.Count > 0)
            {
                WhatsAppType = dt.Tables[0].Rows[0]["WhatsappType"].ToString();

                if (WhatsAppType == "O")
                {
                    WhatsappURL = dt.Tables[0].Rows[0]["URL"].ToString();
                }
                else
                {
                    WhatsappURL = dt.Tables[0].Rows[0]["BalanceURL"].ToString();
                }
                
                SENDERID = dt.Tables[0].Rows[0]["SENDERID"].ToString();
                BalanceURL = dt.Tables[0].Rows[0]["BalanceURL"].ToString();
                CountryCode = dt.Tables[0].Rows[0]["CountryCode"].ToString();
            }
            service = null;
            htselect = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }


    /// <summary>
    /// Runs a stored procedure directly on MySQL, passing every Hashtable entry as a parameter, and
    /// returns the filled result table. btnSave_Click relies on this to get the new SupportID back
    /// from the insert.
    /// </summary>
    public DataTable SupportGetExecuteQuery(string qry, Hashtable values)
    {
        try
        {
            string myConnectionString = ConfigurationManager.ConnectionStrings["myConnectionString"].ConnectionString;

            _con = new MySqlConnection(myConnectionString);

            ICollection key = values.Keys;
            _cmd = new MySqlCommand(qry, _con);
            _con.Open();

            _cmd.CommandType = CommandType.StoredProcedure;
            // MySqlCommand timeouts are given in seconds.
            _cmd.CommandTimeout = 14000;

            // Each key becomes a parameter with exactly that name; no prefix is added.
            foreach (string variable in key)
            {
                _cmd.Parameters.AddWithValue(variable, values[variable]);
            }
            BusinessLayer.BusinessImplementation.SmsBusiness.AddOmittedParameters(_cmd);

            MySqlDataAdapter da = new MySqlDataAdapter(_cmd);
            result = new DataTable();

            da.Fill(result);
            _con.Close();

            int count = result.Rows.Count;
            // The table name is set to the row count as text; for example, one row gives "1".
            result.TableName = count.ToString();
            // The return value is taken before the finally block clears the field, so the caller
            // still receives the filled table.
            return result;
        }
        catch
        {
            // On any failure, whatever the field holds at that moment is returned.
            return result;
        }
        finally
        {
            _con.Close();
            _cmd.Dispose();
            result = null;
        }
    }
    /// <summary>
    /// Returns the text inside each {…} pair, in order. The non-greedy pattern makes "{A}x{B}"
    /// yield "A" and "B" rather than "A}x{B", and text without braces gives an empty list.
    /// </summary>
    private static List<string> ExtractData(string input)
    {
        List<string> values = new List<string>();
        Regex regex = new Regex(@"\{(.*?)\}");
        MatchCollection matches = regex.Matches(input);
        foreach (Match match in matches)
        {
            values.Add(match.Groups[1].Value);
        }
        return values;
    }
}
