/*
 * Runs an employee leave page: it lists leave records in a paged grid, opens a popup form to add
 * or edit one, deletes records, and records an HR approval status. Each data call builds a
 * Hashtable of named parameters, with "Identity" picking the action, and passes it with a stored
 * procedure name to the SmsServicesClient web service. Page_Load checks the session, and on first
 * load it sets the permission flags in ViewState, then fills the dropdowns and grid. Admins get
 * every flag; users get flags looked up by CheckPermission. Later handlers read those flags and
 * ViewState["PageNumber"], ["Orderby"], ["CountRecord"] and ["ID"], which the grid binding,
 * paging, sort and row-command handlers keep up to date.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using System.Collections;

using System.IO;
using System.Web.Configuration;
using System.Net.NetworkInformation;
using System.Globalization;

public partial class Payroll_EmpLeave : System.Web.UI.Page
{
    /// <summary>
    /// The session check runs on every request, but setup runs only on the first load. Postbacks
    /// rely on what ViewState kept from here: the permission flags, page number and sort key. A
    /// user type other than ADMIN or USER gets no flags and no data bound by this method.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                // Paging starts at page 1. bindGridEmpLeave reads this stored value whenever the
                // page-number box is empty.
                ViewState["PageNumber"] = 1;
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    // Admins skip the permission lookup. The flags are strings, and every handler
                    // compares them to the exact text "True".
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";

                    AllContent.Visible = true;
                    // BindBranch must run before the first grid bind, because bindGridEmpLeave
                    // reads ddlSerachBranch.SelectedValue as its branch filter.
                    BindBranch();
                    // The grid is bound with sort key "From", and ViewState["Orderby"] is then set
                    // to the same value for later paging and refresh calls.
                    bindGridEmpLeave("From");
                    BindEmpName();
                    BindLeave();
                    ViewState["Orderby"] = "From";
                    // Both dates default to today in dd/MM/yyyy form with the invariant culture,
                    // the same text form the stored-procedure calls receive.
                    txtFromDate.Text = DateTime.Now.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                    txtToDate.Text = DateTime.Now.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                    // The calendar pickers cannot choose a date earlier than the moment the page
                    // was first loaded.
                    txtFromDate_CalendarExtender.StartDate = DateTime.Now;
                    CalendarExtender1.StartDate = DateTime.Now;
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // CheckPermission must run before UVIEW is read. If it throws, every flag is
                    // "False".
                    CheckPermission();
                    // Only a view right makes AllContent visible and binds the data. Without it,
                    // the denial message below is shown instead.
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        BindBranch();
                        bindGridEmpLeave("From");
                        BindEmpName();
                        BindLeave();
                        ViewState["Orderby"] = "From";
                        txtFromDate.Text = DateTime.Now.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                        txtToDate.Text = DateTime.Now.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                        txtFromDate_CalendarExtender.StartDate = DateTime.Now;
                        CalendarExtender1.StartDate = DateTime.Now;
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
            // Any request with no UserID in session, postback or not, goes to the login page.
            // Passing true ends the response here.
            Response.Redirect("~/Login.aspx", true);

        }
    }

    /// <summary>
    /// Looks up this user's rights for the "Leave" menu through USP_login, using the user name and
    /// password kept in session. The UADD, UDELETE, UEDIT, UPRINT and UVIEW columns of the first
    /// returned row are stored as strings. Callers test for "True", so any other text counts as
    /// denied. No row at all sets every flag to "False".
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient db = new WebService.SmsServicesClient();

            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "CheckPermission");
            ht.Add("UserName", Session["UserName"]);
            ht.Add("Password", Session["Password"]);
            ht.Add("MenuName", "Leave");
            dt = db.GetTable("USP_login", ht);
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
            db = null;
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
            // The exception message is HTML-encoded before it goes into the label, so its text is
            // shown literally rather than read as markup.
            this.lblErrormsg.Text = HttpUtility.HtmlEncode(ex.Message);
        }
    }

    /// <summary>
    /// Fetches one page of leave records for the session's financial year, the selected branch, the
    /// search text and the given sort key, and binds it to the grid. The first row's "count" column
    /// is taken as the total record count and kept in ViewState["CountRecord"] for btnNext_Click
    /// and btnGo_Click. An empty result still binds, which clears the grid, and sets the count to
    /// 0. This method has no try block, so a service failure propagates to the caller.
    /// </summary>
    private void bindGridEmpLeave(string Orderby)
    {
        WebService.SmsServicesClient db = new WebService.SmsServicesClient();

        System.Collections.Hashtable ht = new System.Collections.Hashtable();
        DataTable dt = new DataTable();

        ht.Add("FY", Session["FY"]);
        // A page number typed in the box wins over the stored one. Blank or "0" falls back to
        // ViewState, and so does text that is not a number.
        int typedPage;
        if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0" && int.TryParse(txtPageNo.Text.Trim(), out typedPage))
        {
            ht.Add("PageNumber", typedPage);
        }
        else
        {
            ht.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
        }
        ht.Add("BranchID", ddlSerachBranch.SelectedValue);
        ht.Add("Search", TxtSearch.Text.Trim());
        ht.Add("Orderby", Orderby);
        ht.Add("Identity", "GridBind");
        dt = db.GetTable("USP_tblEmpLeave", ht);
        if (dt.Rows.Count > 0)
        {
            grdshowEmpLeave.DataSource = dt;
            grdshowEmpLeave.DataBind();
            lblRecordCount.Text = dt.Rows[0]["count"].ToString();
            ViewState["CountRecord"] = dt.Rows[0]["count"];
        }
        else
        {
            grdshowEmpLeave.DataSource = dt;
            grdshowEmpLeave.DataBind();
            lblRecordCount.Text = "0";
            ViewState["CountRecord"] = 0;
        }
        db = null;
        ht = null;
        dt = null;
    }
    /// <summary>
    /// Opens the popup form in add mode. The HR response controls are hidden first because they
    /// belong to the edit flow opened by grdshowEmpLeave_RowCommand. Clear sets the save button
    /// back to "Save", so btnSave_Click inserts rather than updates.
    /// </summary>
    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        lblErrormsg.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
        lblContentMessage.Style.Add("display", "none");
        lblResponseRemark.Style.Add("display", "none");
        lblStatus.Style.Add("display", "none");
        txtResponseRemarks.Style.Add("display", "none");
        ddlStatus.Style.Add("display", "none");
        btnStatus.Visible = false;
        if (ViewState["UADD"].ToString() == "True")
        {

            // light and fade are the popup panel and its backdrop. imgClose_Click hides both
            // again.
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            // The employee list is unlocked here because opening a record for editing locks it.
            ddlEmpID.Enabled = true;
            Clear();
            BindEmpName();
            BindLeave();

        }
        else
        {
            lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }

    /// <summary>
    /// Fills the branch filter from Usp_MasterBindData for the session user and financial year,
    /// showing ShortCode with ID as the value. No placeholder row is added, so the first branch
    /// returned is selected by default and becomes the grid's branch filter. A failure leaves the
    /// list as it was and shows the encoded message.
    /// </summary>
    private void BindBranch()
    {
        try
        {
            WebService.SmsServicesClient db = new WebService.SmsServicesClient();

            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "BindBranch");
            ht.Add("UserID", Session["Userid"].ToString());
            ht.Add("FY", Session["FY"].ToString());
            dt = db.GetTable("Usp_MasterBindData", ht);
            ddlSerachBranch.DataTextField = "ShortCode";
            ddlSerachBranch.DataValueField = "ID";
            ddlSerachBranch.DataSource = dt;
            ddlSerachBranch.DataBind();
            db = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = HttpUtility.HtmlEncode(ex.Message);
        }
    }

    /// <summary>
    /// Loads the employees of branch 1 into ddlEmpID and puts a "Select" row with value "0" at the
    /// top, so the list starts with no employee chosen. The branch is fixed here, not taken from
    /// the branch filter. Any failure is swallowed, and the dropdown keeps its previous items.
    /// </summary>
    private void BindEmpName()
    {
        try
        {
            WebService.SmsServicesClient db = new WebService.SmsServicesClient();

            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "MstBindEmployee");
            ht.Add("BranchID", 1);
            dt = db.GetTable("USP_masterBindData", ht);

            DataRow dr = dt.NewRow();
            dr["EmpFullName"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);

            ddlEmpID.DataSource = dt;
            ddlEmpID.DataTextField = "EmpFullName";
            ddlEmpID.DataValueField = "ID";
            ddlEmpID.DataBind();

            db = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {

        }
    }

    /// <summary>
    /// Loads every leave type from the LeaveType master table into ddlLeaveID, with the same
    /// "Select"/"0" row on top. BindLeaveEmpWise later replaces this list with the types returned
    /// for one employee. Any failure is swallowed.
    /// </summary>
    private void BindLeave()
    {
        try
        {
            WebService.SmsServicesClient db = new WebService.SmsServicesClient();

            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "LeaveType");
            dt = db.GetTable("Usp_MasterBindData", ht);

            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);

            ddlLeaveID.DataSource = dt;
            ddlLeaveID.DataTextField = "FullName";
            ddlLeaveID.DataValueField = "ID";
            ddlLeaveID.DataBind();

            db = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {

        }
    }

    /// <summary>
    /// Asks USP_tblEmpLeave for the number of leave days between the two date boxes, sent as text,
    /// together with a half-day code taken from the radio buttons. The count is read from the
    /// second table of the returned set, column TotalFullDay, and written to txtLeaveDays. If that
    /// table has no rows, the box keeps its old value. There is no try block, so a service error or
    /// a missing second table reaches the caller.
    /// </summary>
    public void DateCount()
    {
        WebService.SmsServicesClient db = new WebService.SmsServicesClient();

        System.Collections.Hashtable ht = new System.Collections.Hashtable();
        DataSet ds = new DataSet();
        ht.Add("FromDate", txtFromDate.Text.Trim());
        ht.Add("ToDate", txtToDate.Text.Trim());

        // The first-half button is tested first. When neither half-day button is checked, the
        // request is for a full day.
        if (rbfHalf.Checked == true)
        {
            ht.Add("HalfDay", "FH");
        }
        else if (rbHalf.Checked == true)
        {
            ht.Add("HalfDay", "HD");
        }
        else
        {
            ht.Add("HalfDay", "FD");
        }
        ht.Add("Identity", "TotalLeaveDay");

        ds = db.GetDataset("dbo.USP_tblEmpLeave", ht);

        if (ds.Tables[1].Rows.Count > 0)
        {
            txtLeaveDays.Text = ds.Tables[1].Rows[0]["TotalFullDay"].ToString();
        }
        db = null;
        ht = null;
        ds = null;
    }
    /// <summary>
    /// Resets the day-type choice whenever the end date changes, then recomputes the day count. If
    /// the two boxes hold different text, rbHalf is hidden and full day is forced; if the text is
    /// equal, rbHalf is shown again. The comparison is on raw text, so two differently formatted
    /// strings for the same day count as a range.
    /// </summary>
    protected void txtToDate_TextChanged(object sender, EventArgs e)
    {
        rbfHalf.Checked = false;
        rbHalf.Checked = false;
        if (txtFromDate.Text != txtToDate.Text)
        {
            rbHalf.Visible = false;
            rbFull.Checked = true;
        }
        else
        {
            rbHalf.Visible = true;
            rbFull.Checked = true;
        }
        DateCount();
        lblShowMsg.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
    }
    /// <summary>
    /// The button text picks the mode. "Save", set by Clear, inserts a new record if UADD is
    /// "True". "Update", set by GetData, changes the record whose ID is in ViewState["ID"] if UEDIT
    /// is "True". Any other combination shows Permission Denied. A result of 0 or less counts as
    /// not saved. On success the grid is rebound, and BindLeaveEmpWise reloads the leave types for
    /// the selected employee.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblShowMsg.Style.Add("display", "block");
        try
        {
            if (btnSave.Text == "Save" && ViewState["UADD"].ToString() == "True")
            {
                WebService.SmsServicesClient db = new WebService.SmsServicesClient();

                System.Collections.Hashtable ht = new System.Collections.Hashtable();

                ht.Add("FY", Session["FY"]);
                ht.Add("EmpID", ddlEmpID.SelectedValue);
                ht.Add("LeaveID", ddlLeaveID.SelectedValue);
                ht.Add("FromDate", txtFromDate.Text.Trim());
                ht.Add("ToDate", txtToDate.Text.Trim());
                // LeaveDays is sent as the box's current text, normally the value DateCount last
                // wrote there.
                ht.Add("LeaveDays", txtLeaveDays.Text.Trim());

                if (rbfHalf.Checked == true)
                {
                    ht.Add("HalfDay", "FH");
                }

                else if (rbHalf.Checked == true)
                {
                    ht.Add("HalfDay", "SH");
                }
                else
                {
                    ht.Add("HalfDay", "FD");
                }
                ht.Add("LeaveReason", txtLeaveReason.Text);
                ht.Add("Identity", "Insert");
                int result = db.GetExecuteQuery("USP_tblEmpLeave", ht);
                if (result > 0)
                {
                    lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    // After an insert the grid is rebound ordered by "Name", while
                    // ViewState["Orderby"] keeps its stored key. Later paging calls therefore use
                    // the stored key again.
                    bindGridEmpLeave("Name");
                    BindLeaveEmpWise();
                }
                else
                {
                    lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Saved !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                db = null;
                ht = null;
            }
            else if (btnSave.Text == "Update" && ViewState["UEDIT"].ToString() == "True")
            {
                lblShowMsg.Style.Add("display", "block");
                WebService.SmsServicesClient db = new WebService.SmsServicesClient();

                System.Collections.Hashtable ht = new System.Collections.Hashtable();

                // The update sends no EmpID or FY. The record is found by the ID saved when its
                // Edits row command ran.
                int ID = Convert.ToInt32(ViewState["ID"]);
                ht.Add("ID", ID);
                ht.Add("LeaveID", ddlLeaveID.SelectedValue);
                ht.Add("FromDate", txtFromDate.Text.Trim());
                ht.Add("ToDate", txtToDate.Text.Trim());
                ht.Add("LeaveDays", txtLeaveDays.Text.Trim());
                // On update, HalfDay is sent as the same radio-button code as on save.
                if (rbfHalf.Checked == true)
                {
                    ht.Add("HalfDay", "FH");
                }
                else if (rbHalf.Checked == true)
                {
                    ht.Add("HalfDay", "SH");
                }
                else
                {
                    ht.Add("HalfDay", "FD");
                }
                ht.Add("LeaveReason", txtLeaveReason.Text);
                ht.Add("Identity", "Update");
                int result = db.GetExecuteQuery("USP_tblEmpLeave", ht);
                if (result > 0)
                {
                    lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    bindGridEmpLeave(ViewState["Orderby"].ToString());
                    BindLeaveEmpWise();
                }
                else
                {
                    lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Updated</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                db = null;
                ht = null;
            }
            else
            {
                lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            // Exceptions raised in either branch are shown as encoded text in lblShowMsg.
            lblShowMsg.Text = HttpUtility.HtmlEncode(ex.Message);
        }

    }
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
    }
    /// <summary>
    /// Handles the grid's row buttons, whose CommandArgument carries the record ID. "Edits" stores
    /// that ID in ViewState["ID"] for btnSave_Click and btnStatus_Click. It then loads the record
    /// into the popup, shows the HR response controls and locks the employee choice. "Deletes"
    /// passes the ID to Delete. Each branch checks its own permission flag first.
    /// </summary>
    protected void grdshowEmpLeave_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        lblErrormsg.Style.Add("display", "none");
        if (e.CommandName == "Edits")
        {
            if (ViewState["UEDIT"].ToString() == "True")
            {
                lblResponseRemark.Style.Add("display", "block");
                lblStatus.Style.Add("display", "block");
                txtResponseRemarks.Style.Add("display", "block");
                ddlStatus.Style.Add("display", "block");
                btnStatus.Visible = true;
                lblShowMsg.Style.Add("display", "none");
                string id = e.CommandArgument.ToString();
                ViewState["ID"] = id;
                GetData((Convert.ToInt32(id)));
                light.Style.Add("display", "block");
                fade.Style.Add("display", "block");
                lblShowMsg.Text = string.Empty;
                // The employee list is locked so the edit stays on the loaded record's employee,
                // whom the update call does not send anyway.
                ddlEmpID.Enabled = false;

            }
            else
            {
                lblErrormsg.Style.Add("display", "block");
                lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        // This is not an else branch, but the two command names differ, so at most one branch runs
        // per command.
        if (e.CommandName == "Deletes")
        {
            if (ViewState["UDELETE"].ToString() == "True")
            {
                lblErrormsg.Style.Add("display", "block");
                string id = e.CommandArgument.ToString();
                Delete((Convert.ToInt32(id)));
            }
            else
            {
                lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }

    /// <summary>
    /// Loads one record by ID and copies its fields into the popup form. The day-type buttons
    /// follow the stored HalfDay code: "FD" checks rbFull, "FH" checks rbfHalf, and any other value
    /// checks rbHalf. The button switches to "Update" even when no row comes back, so a later save
    /// takes the update path.
    /// </summary>
    private void GetData(int ID)
    {
        try
        {
            WebService.SmsServicesClient db = new WebService.SmsServicesClient();

            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            DataTable dt = new DataTable();
            ht.Add("ID", ID);
            ht.Add("Identity", "GetData");
            dt = db.GetTable("dbo.USP_tblEmpLeave", ht);
            if (dt.Rows.Count > 0)
            {
                txtFromDate.Text = dt.Rows[0]["FromDate"].ToString();
                txtToDate.Text = dt.Rows[0]["ToDate"].ToString();
                txtLeaveDays.Text = dt.Rows[0]["LeaveDays"].ToString();
                txtLeaveReason.Text = dt.Rows[0]["LeaveReason"].ToString();
                // If a stored value is not among a dropdown's items, setting SelectedValue throws.
                // The remaining fields and the switch to "Update" are then skipped, and the catch
                // shows the message.
                ddlLeaveID.SelectedValue = dt.Rows[0]["LeaveID"].ToString();
                ddlEmpID.SelectedValue = dt.Rows[0]["EmpID"].ToString();
                txtResponseRemarks.Text = dt.Rows[0]["HrRemarks"].ToString();
                ddlStatus.SelectedValue = dt.Rows[0]["HrApprove"].ToString();
                if (dt.Rows[0]["HalfDay"].ToString() == "FD")
                {
                    rbFull.Checked = true;
                    rbfHalf.Checked = false;
                    rbHalf.Checked = false;
                }
                else if (dt.Rows[0]["HalfDay"].ToString() == "FH")
                {
                    rbFull.Checked = false;
                    rbHalf.Checked = false;
                    rbfHalf.Checked = true;
                }
                else
                {
                    rbFull.Checked = false;
                    rbfHalf.Checked = false;
                    rbHalf.Checked = true;
                }
            }
            btnSave.Text = "Update";
            db = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = HttpUtility.HtmlEncode(ex.Message);
        }
    }
    /// <summary>
    /// Deletes one record by ID through USP_tblEmpLeave, checking UDELETE again even though the row
    /// command already did. A positive result rebinds the grid with the stored sort key and page. A
    /// result of 0 or less reports that nothing was deleted. All messages go to lblErrormsg, which
    /// this method makes visible.
    /// </summary>
    private void Delete(int ID)
    {
        try
        {
            if (ViewState["UDELETE"].ToString() == "True")
            {
                lblErrormsg.Style.Add("display", "block");
                WebService.SmsServicesClient db = new WebService.SmsServicesClient();

                System.Collections.Hashtable ht = new System.Collections.Hashtable();
                ht.Add("ID", ID);
                ht.Add("Identity", "Delete");
                int result = db.GetExecuteQuery("USP_tblEmpLeave", ht);
                if (result > 0)
                {
                    lblErrormsg.Style.Add("display", "block");
                    lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    bindGridEmpLeave(ViewState["Orderby"].ToString());
                }
                else
                {
                    lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Deleted.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                db = null;
                ht = null;
            }
            else
            {
                lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = HttpUtility.HtmlEncode(ex.Message);
        }
    }
    /// <summary>
    /// Empties each TextBox that Page.FindControl resolves from a posted form key. It then puts
    /// today's date back in both date boxes and reloads both dropdowns. It also clears the day-type
    /// buttons, unlocks the employee list and returns the form to "Save" mode with the status
    /// button hidden.
    /// </summary>
    private void Clear()
    {
        foreach (string formTextboxes in Request.Form.AllKeys)
        {
            System.Web.UI.Control ctrl = this.Page.FindControl(formTextboxes);
            if (ctrl is TextBox)
            {
                TextBox tbx = (TextBox)ctrl;
                tbx.Text = string.Empty;
            }
        }
        txtFromDate.Text = DateTime.Now.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
        txtToDate.Text = DateTime.Now.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
        BindEmpName();
        rbHalf.Checked = false;
        rbfHalf.Checked = false;
        // With all three buttons cleared, DateCount and btnSave_Click treat the entry as a full
        // day until one is picked.
        rbFull.Checked = false;
        ddlEmpID.Enabled = true;
        BindLeave();
        btnSave.Text = "Save";
        btnStatus.Visible = false;
    }
    /// <summary>
    /// txtPageNo is cleared first so bindGridEmpLeave uses the stored page number. That number is
    /// advanced only when the check below passes; otherwise nothing is rebound.
    /// </summary>
    protected void btnNext_Click(object sender, ImageClickEventArgs e)
    {
        lblErrormsg.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
        lblContentMessage.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            double countnum = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
            double roundcountnum = Math.Ceiling(countnum);
            if (roundcountnum > 10)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
                bindGridEmpLeave(ViewState["Orderby"].ToString());
            }
        }
        catch (Exception ex)
        {
            lblContentMessage.Text = HttpUtility.HtmlEncode(ex.Message);
        }
    }
    /// <summary>
    /// Steps back one page but never below 1; at page 1 nothing is rebound. The box is cleared so
    /// the stored page number is used.
    /// </summary>
    protected void btnPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblErrormsg.Style.Add("display", "none");
        lblContentMessage.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                bindGridEmpLeave(ViewState["Orderby"].ToString());
            }
        }
        catch (Exception ex)
        {
            lblContentMessage.Text = HttpUtility.HtmlEncode(ex.Message);
        }
    }
    /// <summary>
    /// Jumps to the page typed in txtPageNo if it is not blank or "0" and not past the last page,
    /// counting ten records per page. For example, 25 records give 25 / 10 = 2.5, rounded up to 3,
    /// so 3 is accepted and 4 is ignored without a message. Text that is not a number makes
    /// Convert.ToInt32 throw, and the catch shows the exception message.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "block");
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                double countnum = Convert.ToDouble(ViewState["CountRecord"]) / 10;
                double roundcountnum = Math.Ceiling(countnum);
                if (roundcountnum >= Convert.ToInt32(txtPageNo.Text))
                {
                    lblContentMessage.Text = string.Empty;
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    bindGridEmpLeave(ViewState["Orderby"].ToString());
                }
            }
            else
            {
                lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblContentMessage.Text = HttpUtility.HtmlEncode(ex.Message);
        }
    }
    /// <summary>
    /// Returns the popup to an empty add form without closing it.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        lblShowMsg.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
        Clear();
    }

    /// <summary>
    /// Replaces ddlLeaveID's items with the leave types USP_tblEmpLeave returns for the selected
    /// employee as of today's date in dd/MM/yyyy form. It puts the usual "Select"/"0" row on top.
    /// It runs when the employee changes and after each successful save, update or status change.
    /// Failures are swallowed, and the previous list stays.
    /// </summary>
    private void BindLeaveEmpWise()
    {
        try
        {
            WebService.SmsServicesClient db = new WebService.SmsServicesClient();

            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            DateTime currentTimes = DateTime.UtcNow;
            DateTime currentdate = currentTimes.Date;
            ht.Add("Identity", "BindLeaveType");
            ht.Add("FromDate", System.DateTime.Now.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture));
            ht.Add("Empid", ddlEmpID.SelectedValue);
            dt = db.GetTable("USP_tblEmpLeave", ht);

            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);

            ddlLeaveID.DataSource = dt;
            ddlLeaveID.DataTextField = "FullName";
            ddlLeaveID.DataValueField = "ID";
            ddlLeaveID.DataBind();

            db = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {

        }
    }
    private void WriteOnlineLog(string message)
    {
        try
        {
            string path = @"C:\\leavelogss";
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            path = path + "\\" + DateTime.Today.ToString("dd-MM-yy") + ".txt";
            if (!File.Exists(path))
            {
                File.Create(path).Dispose();
            }
            using (System.IO.StreamWriter writer = File.AppendText(path))
            {
                writer.WriteLine(message + " " + System.DateTime.Now.ToString());
                writer.Flush();
                writer.Close();
            }
        }
        catch (Exception ex)
        {
            ex.ToString();
        }
    }

    protected void ddlEmpID_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindLeaveEmpWise();
        lblShowMsg.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Restarts paging at page 1 and rebinds with the stored sort key. bindGridEmpLeave reads the
    /// current search text and branch filter at that point.
    /// </summary>
    protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
    {
        txtPageNo.Text = string.Empty;
        ViewState["PageNumber"] = 1;
        bindGridEmpLeave(ViewState["Orderby"].ToString());
        lblShowMsg.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");

    }
    /// <summary>
    /// A new branch filter starts paging again at page 1, since the old page number may lie past
    /// the new branch's last page.
    /// </summary>
    protected void ddlSerachBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        txtPageNo.Text = string.Empty;
        ViewState["PageNumber"] = 1;
        bindGridEmpLeave(ViewState["Orderby"].ToString());
        lblShowMsg.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Each sort handler stores its key in ViewState["Orderby"] so paging, refreshes after an
    /// update and deletes keep that order. It also restarts paging at page 1.
    /// </summary>
    protected void Code_Click(object sender, EventArgs e)
    {
        txtPageNo.Text = string.Empty;
        ViewState["PageNumber"] = 1;
        ViewState["Orderby"] = "Code";
        bindGridEmpLeave(ViewState["Orderby"].ToString());
        lblShowMsg.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
    }
    protected void Name_Click(object sender, EventArgs e)
    {
        txtPageNo.Text = string.Empty;
        ViewState["PageNumber"] = 1;
        ViewState["Orderby"] = "Name";
        bindGridEmpLeave(ViewState["Orderby"].ToString());
    }

    /// <summary>
    /// Each day-type handler marks its own button and then recomputes txtLeaveDays through
    /// DateCount. DateCount reads the buttons to pick the half-day code.
    /// </summary>
    protected void rbFull_CheckedChanged(object sender, EventArgs e)
    {
        rbFull.Checked = true;
        DateCount();
        lblShowMsg.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
    }
    protected void rbfHalf_CheckedChanged(object sender, EventArgs e)
    {
        rbfHalf.Checked = true;
        DateCount();
        lblShowMsg.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
    }
    protected void rbHalf_CheckedChanged(object sender, EventArgs e)
    {
        rbHalf.Checked = true;
        DateCount();
        lblShowMsg.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
    }
    protected void From_Click(object sender, EventArgs e)
    {
        txtPageNo.Text = string.Empty;
        ViewState["PageNumber"] = 1;
        ViewState["Orderby"] = "From";
        bindGridEmpLeave(ViewState["Orderby"].ToString());
    }
    /// <summary>
    /// Records the HR response for the record loaded by the last Edits command, using
    /// ViewState["ID"], with the chosen status, the remarks and the session UserID. A status value
    /// of "0" is refused with a prompt to choose one. A result of 0 or less is reported as the
    /// status being already updated. This handler has no try block, so a service error is not
    /// caught here.
    /// </summary>
    protected void btnStatus_Click(object sender, EventArgs e)
    {
        if (ViewState["UEDIT"].ToString() == "True")
        {
            if (ddlStatus.SelectedValue != "0")
            {
                lblShowMsg.Style.Add("display", "block");
                WebService.SmsServicesClient db = new WebService.SmsServicesClient();

                Hashtable ht = new Hashtable();

                int ID = Convert.ToInt32(ViewState["ID"]);
                ht.Add("ID", ID);
                ht.Add("HrApprove", ddlStatus.SelectedValue);
                ht.Add("HrRemarks", txtResponseRemarks.Text);
                ht.Add("UserID", Session["UserID"].ToString());
                ht.Add("Identity", "UpdateStatus");
                int result = db.GetExecuteQuery("USP_tblEmpLeave", ht);
                if (result > 0)
                {
                    lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    bindGridEmpLeave(ViewState["Orderby"].ToString());
                    BindLeaveEmpWise();
                }
                else
                {
                    lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Status Already Updated</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                db = null;
                ht = null;
            }
            else
            {
                lblShowMsg.Style.Add("display", "block");
                lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Please Select Response</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                return;
            }
        }
        else
        {
            lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
}
