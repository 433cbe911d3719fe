/*
 * Code-behind for a page that schedules live classes: a teacher, date, title, link and subject are
 * saved against one or more ticked class sections, and saved entries are listed with paging,
 * editing and deleting. Every read and write goes through SmsServicesClient, which sends a
 * Hashtable of parameters whose "Identity" entry selects the action inside a stored procedure
 * (mostly USP_LiveClass). The first load sets permission flags in ViewState, fills the branch,
 * class and teacher lists, and binds both grids. Later postbacks read those flags, and ViewState
 * also carries the edited record ID, the current page number and the total record count between
 * requests. A successful insert also sends a push notification to each device token returned by
 * the procedure.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Collections;
using WebService;
public partial class SchoolOnline_LiveClass : System.Web.UI.Page
{
    /// <summary>
    /// Holds the class-section text of the record being edited. It is set only by GetData and read
    /// by GridClass_RowDataBound in the same request. Because the page object is rebuilt on every
    /// request, the field is empty on any request where GetData did not run.
    /// </summary>
    private string ClassSection = string.Empty;
    System.Globalization.CultureInfo cinfo = new System.Globalization.CultureInfo("hi-IN");
    protected void Page_Load(object sender, EventArgs e)
    {
        // Without a UserID in session, the user is redirected to the login page and nothing is
        // bound.
        if (Session["UserID"] != null)
        {
            // All binding and permission setup happens only on the first load. On postbacks the
            // controls keep their state through ViewState.
            if (!IsPostBack)
            {
                ViewState["PageNumber"] = 1;
                // Administrators get every flag set to "True" without a service call. Later
                // handlers compare these ViewState strings with "True" before adding, editing,
                // deleting or printing.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;

                    ddlBindBranch();
                    BindClass();
                    GridClassLoad();
                    grdShowEventDetails();
                    BindTeacher();

                    lblErrorMsg.Text = string.Empty;
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // CheckPermission must run before the UVIEW test, because that test reads the
                    // flag CheckPermission writes.
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        ddlBindBranch();

                        BindClass();
                        GridClassLoad();
                        grdShowEventDetails();
                        BindTeacher();
                        lblErrorMsg.Text = string.Empty;
                    }
                    else
                    {
                        // When viewing is denied, no list or grid is bound, and only this popup
                        // markup is written to the label.
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

                    }
                }
            }
        }
        else
        {
            Response.Redirect("~/Login.aspx", true);
        }
    }
    /// <summary>
    /// Loads the five permission flags for the logged-in user from USP_login, using the session
    /// user name, password and the menu name "Master 1 &amp; 2". Only the first returned row is
    /// used. If there are no rows or the call throws, every flag is set to "False", so the user is
    /// denied access rather than left with missing flags.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            SmsServicesClient mySmsService = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dtable = new DataTable();
            ht.Add("Identity", "CheckPermission");
            ht.Add("UserName", Session["UserName"]);
            ht.Add("Password", Session["Password"]);
            ht.Add("MenuName", "Master 1 & 2");
            dtable = mySmsService.GetTable("USP_login", ht);
            if (dtable.Rows.Count > 0)
            {
                ViewState["UADD"] = dtable.Rows[0]["UADD"].ToString();
                ViewState["UDELETE"] = dtable.Rows[0]["UDELETE"].ToString();
                ViewState["UEDIT"] = dtable.Rows[0]["UEDIT"].ToString();
                ViewState["UPRINT"] = dtable.Rows[0]["UPRINT"].ToString();
                ViewState["UVIEW"] = dtable.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";

            }
            mySmsService = null;
            ht = null;
            dtable = null;
        }
        catch (Exception ex)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblErrorMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Handles both insert and update; the button caption chooses which one. Each ticked row in
    /// GridClass leads to a separate service call using that row's ClassID and SectionID data keys,
    /// so three ticked sections give three inserts or three updates. lblMsg is overwritten on each
    /// pass, so only the outcome of the last ticked row stays on screen. If the caption or
    /// permission does not match, nothing happens and no message is shown.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblMsg.Style.Add("display", "block");
        try
        {
            if (btnSave.Text == "Save" && ViewState["UADD"].ToString() == "True")
            {
                // One notification client is shared by every ticked row in this click.
                FcmService fcmdemo = new FcmService();
                foreach (GridViewRow gvr in GridClass.Rows)
                {
                    CheckBox chkRow = (CheckBox)gvr.FindControl("ChkChild");
                    if (chkRow.Checked == true)
                    {
                        SmsServicesClient webService = new SmsServicesClient();
                        Hashtable userData = new Hashtable();
                        userData.Add("FY", Session["FY"].ToString());
                        userData.Add("BranchID", Convert.ToInt32(ddlBranch.SelectedValue));
                        userData.Add("CreatedID", ddlTeacher.SelectedValue);
                        userData.Add("Identity", "Insert");
                        userData.Add("ID", Session["UserID"].ToString());
                        // Replaces any 'T' between the date and time parts with a space before the
                        // value is sent.
                        userData.Add("FromDate", txtDate.Text.Replace("T", " "));
                        userData.Add("QuickUrl", txtClassTitle.Text.Trim());
                        userData.Add("LinkTitle", txtLink.Text.Trim());
                        userData.Add("SubjectName", txtSubject.Text.Trim());
                        userData.Add("ClassID", Convert.ToInt32(GridClass.DataKeys[gvr.RowIndex].Values[0].ToString()));
                        userData.Add("SectionID", Convert.ToInt32(GridClass.DataKeys[gvr.RowIndex].Values[1].ToString()));
                        // For an insert, the first table of the returned DataSet holds one row per
                        // recipient, with TokenID, Tittle and Message columns. An empty table is
                        // taken to mean the record already exists.
                        DataSet ds = webService.GetDataset("USP_LiveClass", userData);
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            DataTable dt = ds.Tables[0];
                            foreach (DataRow dr in dt.Rows)
                            {
                                // Rows with an empty token are skipped. For each other row,
                                // .Result blocks until that send completes, so the notifications
                                // go out one after another before the page responds.
                                if (dr["TokenID"].ToString() != "")
                                {
                                    var result = fcmdemo.SendFcmNotificationAsync(
                                    dr["TokenID"].ToString(),
                                    dr["Tittle"].ToString(),
                                    dr["Message"].ToString()
                                ).Result;
                                }
                            }
                            lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                            grdShowEventDetails();
                        }
                        else
                        {
                            lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Already Exists !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                        }
                        webService = null;
                        userData = null;
                    }
                }
            }
            else if (btnSave.Text == "Update" && ViewState["UEDIT"].ToString() == "True")
            {
                foreach (GridViewRow gvr in GridClass.Rows)
                {
                    CheckBox chkRow = (CheckBox)gvr.FindControl("ChkChild");
                    if (chkRow.Checked == true)
                    {
                        lblMsg.Style.Add("display", "block");

                        SmsServicesClient webService = new SmsServicesClient();
                        Hashtable userData = new Hashtable();
                        userData.Add("FY", Session["FY"]);
                        // The update targets the record ID stored by the "Edites" row command.
                        // Every ticked row is sent with this same ID, together with its own class
                        // and section keys.
                        userData.Add("ID", Convert.ToString(ViewState["ID"]));
                        userData.Add("BranchID", Convert.ToInt32(ddlBranch.SelectedValue));
                        userData.Add("CreatedID", ddlTeacher.SelectedValue);
                        userData.Add("Identity", "Update");
                        userData.Add("FromDate", txtDate.Text.Trim());
                        userData.Add("QuickUrl", txtClassTitle.Text.Trim());
                        userData.Add("LinkTitle", txtLink.Text.Trim());
                        userData.Add("SubjectName", txtSubject.Text.Trim());
                        userData.Add("ClassID", Convert.ToInt32(GridClass.DataKeys[gvr.RowIndex].Values[0].ToString()));
                        userData.Add("SectionID", Convert.ToInt32(GridClass.DataKeys[gvr.RowIndex].Values[1].ToString()));
                        // GetExecuteQuery returns a count, and any value above zero counts as a
                        // successful update.
                        int s = webService.GetExecuteQuery("USP_LiveClass", userData);
                        if (s > 0)
                        {
                            lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                            grdShowEventDetails();
                        }
                        else
                        {
                            lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Updated</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                        }
                        webService = null;
                        userData = null;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            lblMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Binds both branch dropdowns, the entry form's ddlBranch and the search ddlSerachBranch, from
    /// one BindBranch result for the session user and financial year. If no branches come back,
    /// neither list is bound.
    /// </summary>
    private void ddlBindBranch()
    {
        try
        {
            SmsServicesClient mySmsService = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dtable = new DataTable();
            ht.Add("Identity", "BindBranch");
            ht.Add("UserID", Session["Userid"].ToString());
            ht.Add("FY", Session["FY"].ToString());
            dtable = mySmsService.GetTable("USP_masterBindData", ht);
            if (dtable.Rows.Count > 0)
            {
                ddlBranch.DataSource = dtable;
                ddlBranch.DataTextField = "ShortCode";
                ddlBranch.DataValueField = "ID";
                ddlBranch.DataBind();

                ddlSerachBranch.DataSource = dtable;
                ddlSerachBranch.DataTextField = "ShortCode";
                ddlSerachBranch.DataValueField = "ID";
                ddlSerachBranch.DataBind();

                mySmsService = null;
                ht = null;
                dtable = null;
            }
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Changing the form's branch reloads the class list, the class-section grid and the teacher
    /// list. BindClass reads the search branch, so the class list follows ddlSerachBranch and not
    /// this one.
    /// </summary>
    protected void ddlBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblMsg.Style.Add("display", "none");
        try
        {
            BindClass();
            GridClassLoad();
            BindTeacher();
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Fills the search class dropdown for the branch chosen in ddlSerachBranch. A "Select" row
    /// with ID "0" is inserted at index 0, so the list always has at least that entry, even when
    /// the service returns no classes.
    /// </summary>
    private void BindClass()
    {
        try
        {
            SmsServicesClient mySmsService = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dtable = new DataTable();
            ht.Add("Identity", "mstBindClassReg");
            ht.Add("BranchID", ddlSerachBranch.SelectedValue);
            dtable = mySmsService.GetTable("USP_tblRegistrationOnline", ht);
            DataRow row = dtable.NewRow();
            row["Class"] = "Select";
            row["ID"] = "0";
            dtable.Rows.InsertAt(row, 0);
            ddlSearchClass.DataSource = dtable;
            ddlSearchClass.DataTextField = "Class";
            ddlSearchClass.DataValueField = "ID";
            ddlSearchClass.DataBind();

            mySmsService = null;
            ht = null;
            dtable = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Binds the class-section grid that holds the checkboxes for the selected form branch and
    /// financial year. Binding a null source when no rows come back clears any rows left from an
    /// earlier binding.
    /// </summary>
    private void GridClassLoad()
    {
        try
        {
            SmsServicesClient mySmsService = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dtable = new DataTable();
            ht.Add("Identity", "GridBindClass");
            // A fixed classID value of 15 is sent with every grid request.
            ht.Add("classID", 15);
            ht.Add("BranchID", Convert.ToInt32(ddlBranch.SelectedValue));
            ht.Add("FY", Session["FY"]);
            dtable = mySmsService.GetTable("USP_LiveClass", ht);
            if (dtable.Rows.Count > 0)
            {
                GridClass.DataSource = dtable;
                GridClass.DataBind();
            }
            else
            {
                GridClass.DataSource = null;
                GridClass.DataBind();
            }
            mySmsService = null;
            ht = null;
            dtable = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        if (ViewState["UADD"].ToString() == "True")
        {
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            btnSave.Text = "Save";
            Reset();
            lblMsg.Text = string.Empty;
        }
        else
        {
            lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    protected void ddlSerachBranch_SelectedIndexChanged1(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindClass();
        grdShowEventDetails();
    }
    /// <summary>
    /// Loads one page of saved live classes, filtered by date, search branch and search class. A
    /// page typed into txtPageNo, if it is not blank or "0", takes priority over the page number
    /// kept in ViewState. For example, typing "4" while ViewState holds 2 requests page 4.
    /// </summary>
    private void grdShowEventDetails()
    {
        try
        {
            SmsServicesClient mySmsService = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dtable = new DataTable();
            ht.Add("FY", Session["FY"]);
            ht.Add("FromDate", txtDateSelect.Text);
            ht.Add("BranchID", ddlSerachBranch.SelectedValue);
            ht.Add("ClassID", ddlSearchClass.SelectedValue);
            ht.Add("Identity", "GridBind");

            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                ht.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                ht.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }
            dtable = mySmsService.GetTable("USP_LiveClass", ht);
            if (dtable.Rows.Count > 0)
            {
                grdEventShow.DataSource = dtable;
                grdEventShow.DataBind();
                // The "count" column in the first row is treated as the total number of matching
                // records, not the rows on this page. The Go and Next handlers later read it from
                // ViewState["CountRecord"].
                lblRecordCount.Text = dtable.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dtable.Rows[0]["count"];
            }
            else
            {
                grdEventShow.DataSource = dtable;
                grdEventShow.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            mySmsService = null;
            ht = null;
            dtable = null;
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// The three commands are checked one after another with separate ifs. The command argument
    /// carries the record ID from the clicked row.
    /// </summary>
    protected void grdEventShow_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edites")
        {
            // Editing opens the popup form, loads the record through GetData, and then refreshes
            // the list. GetData has no try/catch, so a service error there leaves this handler
            // unhandled.
            this.lblErrorMsg.Style.Add("display", "none");
            this.lblMsg.Style.Add("display", "none");
            string ID = e.CommandArgument.ToString();
            ViewState["ID"] = ID;
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            GetData(Convert.ToInt32(ID));
            grdShowEventDetails();
        }
        if (e.CommandName == "Deletes")
        {
            this.lblErrorMsg.Style.Add("display", "none");
            // Deleting is blocked unless the UDELETE flag is "True". In that case the permission
            // popup is written to lblErrorMsg and made visible.
            if (ViewState["UDELETE"].ToString() == "True")
            {
                string ID = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(ID));
            }
            else
            {
                this.lblErrorMsg.Style.Add("display", "block");
                lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

            }
        }
        if (e.CommandName == "Printes")
        {
            this.lblErrorMsg.Style.Add("display", "none");
            this.lblMsg.Style.Add("display", "none");
            if (ViewState["UPRINT"].ToString() == "True")
            {
                string ID = e.CommandArgument.ToString();
            }
            else
            {
                lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }
    /// <summary>
    /// Fills the teacher dropdown for the form branch, with a "Select" entry of ID "0" at the top.
    /// btnSave sends the selected value as CreatedID.
    /// </summary>
    private void BindTeacher()
    {
        try
        {
            SmsServicesClient mySmsService = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dtable = new DataTable();
            ht.Add("Identity", "BindTeacher");
            ht.Add("BranchID", ddlBranch.SelectedValue);
            dtable = mySmsService.GetTable("USP_LiveClass", ht);
            DataRow row = dtable.NewRow();
            row["EmpFullName"] = "Select";
            row["ID"] = "0";
            dtable.Rows.InsertAt(row, 0);
            ddlTeacher.DataSource = dtable;
            ddlTeacher.DataTextField = "EmpFullName";
            ddlTeacher.DataValueField = "ID";
            ddlTeacher.DataBind();
            mySmsService = null;
            ht = null;
            dtable = null;
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Copies one saved record into the form and switches the save button to "Update". The teacher
    /// is selected only if that ID is already in ddlTeacher, which avoids the exception that
    /// setting an unknown SelectedValue would raise. ClassSection is set before GridClassLoad, so
    /// the rebinding ticks the grid row whose section text matches the record.
    /// </summary>
    private void GetData(int ID)
    {
        SmsServicesClient mySmsService = new SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dtable = new DataTable();
        ht.Add("ID", ID);
        ht.Add("Identity", "GetData");
        dtable = mySmsService.GetTable("USP_LiveClass", ht);
        if (dtable.Rows.Count > 0)
        {
            txtDate.Text = dtable.Rows[0]["FromDate"].ToString();
            txtClassTitle.Text = dtable.Rows[0]["QuickUrl"].ToString();
            txtLink.Text = dtable.Rows[0]["LinkTitle"].ToString();
            txtSubject.Text = dtable.Rows[0]["SubjectName"].ToString();
            if (ddlTeacher.Items.FindByValue(dtable.Rows[0]["CreatedID"].ToString()) != null)
                ddlTeacher.SelectedValue = dtable.Rows[0]["CreatedID"].ToString();
            ViewState["ClassID"] = dtable.Rows[0]["classid"];
            ClassSection = dtable.Rows[0]["ClassSection"].ToString().Trim();
            HiddenID.Value = dtable.Rows[0]["ID"].ToString();
            btnSave.Text = "Update";
            GridClassLoad();
        }
        mySmsService = null;
        ht = null;
        dtable = null;

    }
    /// <summary>
    /// Deletes by ID. The list is refreshed only when the service reports more than zero affected
    /// rows. Any exception message is shown in lblErrorMsg.
    /// </summary>
    private void Delete(int ID)
    {
        try
        {
            SmsServicesClient MySmsService = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            ht.Add("ID", ID);
            ht.Add("Identity", "Delete");
            int i = MySmsService.GetExecuteQuery("USP_LiveClass", ht);
            if (i > 0)
            {
                lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                grdShowEventDetails();
            }
            else
            {
                lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Deleted</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            MySmsService = null;
            ht = null;
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Clears the form and sets the button back to "Save", so the next click inserts instead of
    /// updating the record loaded for editing.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        this.lblMsg.Text = string.Empty;
        Reset();
        btnSave.Text = "Save";
        this.lblErrorMsg.Style.Add("display", "none");
        this.lblMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Empties the text inputs and unticks every checkbox in the class-section grid. Rows without a
    /// "chkChild" control are skipped by the null check. The teacher and branch selections are not
    /// changed.
    /// </summary>
    private void Reset()
    {
        txtClassTitle.Text = string.Empty;
        txtLink.Text = string.Empty;
        txtSubject.Text = string.Empty;
        txtDate.Text = string.Empty;
        foreach (GridViewRow row in GridClass.Rows)
        {
            var chk = (CheckBox)row.FindControl("chkChild");
            if (chk != null)
            {
                chk.Checked = false;
            }
        }
        this.lblErrorMsg.Style.Add("display", "none");
        this.lblMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Jumps to the page typed into txtPageNo, but only when that page is within range. The number
    /// of pages is the record count divided by 10, rounded up. For example, 23 records give 2.3,
    /// which rounds to 3 pages: typing 3 loads page 3, while typing 4 does nothing and shows no
    /// message. Text that is not a number makes Convert throw, and the catch shows the exception
    /// text.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        this.lblErrorMsg.Style.Add("display", "none");
        this.lblMsg.Style.Add("display", "none");
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                double pages = Convert.ToDouble(ViewState["CountRecord"]) / 10;
                double pageCount = Math.Ceiling(pages);
                if (pageCount >= Convert.ToInt32(txtPageNo.Text))
                {
                    lblErrorMsg.Text = string.Empty;
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    grdShowEventDetails();
                }
            }
            else
            {
                lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Hides the popup form and overlay and clears both message labels. Form fields are left as
    /// they are.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblMsg.Text = string.Empty;
        lblErrorMsg.Text = string.Empty;
        this.lblErrorMsg.Style.Add("display", "none");
        this.lblMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Moves back one page only while the current page is above 1. The call to btnSearch_Click1
    /// with a null sender keeps the page number rather than resetting it to 1, and it loads the
    /// grid a second time.
    /// </summary>
    protected void imgPrev_Click(object sender, ImageClickEventArgs e)
    {
        this.lblErrorMsg.Style.Add("display", "none");
        this.lblMsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                grdShowEventDetails();

                btnSearch_Click1(null, null);
            }
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Decides whether there is a next page by dividing the record count by the current page
    /// number, rounding up, and moving on only when the result is above 10. For example, with 25
    /// records: page 1 gives 25, so it moves to page 2; page 2 gives 12.5, which rounds to 13, so
    /// it moves to page 3; page 3 gives 8.33, which rounds to 9, so it stays.
    /// </summary>
    protected void imgNext_Click(object sender, ImageClickEventArgs e)
    {
        this.lblErrorMsg.Style.Add("display", "none");
        this.lblMsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            double recordsPerPage = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
            double roundedRecordsPerPage = Math.Ceiling(recordsPerPage);
            if (roundedRecordsPerPage > 10)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
                grdShowEventDetails();

                btnSearch_Click1(null, null);
            }
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Shows the message in a browser alert after the page loads. JavaScriptStringEncode escapes
    /// quotes and line breaks, so the message cannot end the script string early. Because the key
    /// "Confirmation" is fixed, a second registration in the same request with this page type is
    /// ignored.
    /// </summary>
    private void ShowMessage(string msg)
    {
        string message = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", message, true);
    }
    /// <summary>
    /// A real button click passes a sender, which resets paging to page 1 and clears the typed
    /// page. Paging handlers call this with null to keep the current page.
    /// </summary>
    protected void btnSearch_Click1(object sender, EventArgs e)
    {
        if (sender != null)
        {
            ViewState["PageNumber"] = 1;
            txtPageNo.Text = string.Empty;
        }
        grdShowEventDetails();
    }
    /// <summary>
    /// Ticks each data row whose "classsection" text box matches ClassSection and unticks every
    /// other row. When GetData has not run in the request, ClassSection is empty, so only rows with
    /// empty section text are ticked.
    /// </summary>
    protected void GridClass_RowDataBound(Object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            CheckBox chkRow = (CheckBox)e.Row.FindControl("chkChild");
            TextBox Cs = (TextBox)e.Row.FindControl("classsection");

            if (Cs.Text == ClassSection)
            {
                chkRow.Checked = true;
            }
            else
            {
                chkRow.Checked = false;
            }
        }
    }
    /// <summary>
    /// Changing the search class returns the list to page 1 and clears any typed page number before
    /// reloading.
    /// </summary>
    protected void ddlSearchClass_SelectedIndexChanged(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        grdShowEventDetails();
    }
}
