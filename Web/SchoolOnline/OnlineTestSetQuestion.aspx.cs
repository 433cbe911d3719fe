/*
 * Drives an admin page for online tests, each tied to a class, a section and a subject, with a
 * time limit, a title and an active flag. Every read and write goes through the SmsServicesClient
 * web service: a Hashtable of named parameters is passed to a stored procedure, and the "Identity"
 * entry selects the operation inside it. On the first request, Page_Load stores the user's add,
 * delete, edit, print and view flags in ViewState. Every later handler reads those flags before it
 * saves, opens the form or deletes. The grid and the pager share ViewState["PageNumber"] and
 * ViewState["CountRecord"], and btnSave's caption decides whether a save inserts or updates.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;

public partial class SchoolOnline_OnlineTestSetQuestion : System.Web.UI.Page
{

    protected void Page_Load(object sender, EventArgs e)
    {
        // Without a UserID in session, nothing on the page is set up and the user goes straight to
        // the login page.
        if (Session["UserID"] != null)
        {

            // Permissions and list data are loaded only on the first request. Postbacks rely on
            // ViewState to carry the flags and on the controls' own state to keep the bound lists.
            if (Page.IsPostBack == false)
            {


                // Paging starts at page 1. grdShowEventDetails and btnSearch_Click1 fall back to
                // this value whenever txtPageNo is blank or "0".
                ViewState["PageNumber"] = 1;
                // Admins get every flag set to "True" without a service call. Users get their
                // flags from CheckPermission. For any other user type, nothing is bound and no
                // flags are written.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    this.ViewState["UADD"] = "True";
                    this.ViewState["UDELETE"] = "True";
                    this.ViewState["UEDIT"] = "True";
                    this.ViewState["UPRINT"] = "True";
                    this.ViewState["UVIEW"] = "True";

                    AllContent.Visible = true;
                    // The grid is bound before the three dropdowns. Each step catches its own
                    // exceptions, so one failing service call does not stop the ones after it.
                    grdShowEventDetails();
                    BindClass();
                    BindSection();
                    BindSubjectTitle();
                    lblErrorMsg.Text = string.Empty;





                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {

                    // CheckPermission must run before the UVIEW check below, because it is what
                    // writes that ViewState entry for a user.
                    CheckPermission();
                    if (this.ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        grdShowEventDetails();
                        BindClass();
                        BindSection();

                        BindSubjectTitle();

                        lblErrorMsg.Text = string.Empty;

                    }
                    else
                    {
                        // A user without view rights sees only this overlay. The content panel
                        // stays at its markup default, and no grid or dropdown data is loaded.
                        lblContentMessage.Text = "<div class='overlay1'>" +
                               "<div id='fadeandscale_Error' class='well'>" +
                               "<h4>Permission Denied...You can't see the Page!</h4>" +
                               "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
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
    /// Asks USP_login for the signed-in user's rights on the menu named below, using the session
    /// credentials. The UADD, UDELETE, UEDIT, UPRINT and UVIEW columns of the first row are copied
    /// into ViewState as strings. Later handlers compare these strings to "True", so the values are
    /// used exactly as the service returns them.
    /// </summary>
    private void CheckPermission()
    {
        try
        {

            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "CheckPermission");
            ht.Add("UserName", Session["UserName"]);
            ht.Add("Password", Session["Password"]);
            ht.Add("MenuName", "Master 1 & 2");
            dt = objService.GetTable("USP_login", ht);
            // With no matching row, every flag becomes "False", so the user is treated as having
            // no rights on this page.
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
            objService = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            // A service failure also denies everything, and the exception text is shown in
            // lblErrorMsg.
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            this.lblErrorMsg.Text = ex.Message;

        }
    }


    /// <summary>
    /// Handles both create and update, chosen by btnSave.Text. btnAddNew_Click and btnReset_Click
    /// set the caption to "Save", and GetData sets it to "Update". The matching UADD or UEDIT flag
    /// must also be "True", or the permission-denied overlay is shown instead.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblMsg.Style.Add("display", "block");
        try
        {

            #region Save
            // All form values are sent as trimmed strings or selected values. A "Select"
            // placeholder therefore goes out as ID "0", and nothing is checked on this side before
            // the call.
            if (btnSave.Text == "Save" && this.ViewState["UADD"].ToString() == "True")
            {

                WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
                Hashtable ht = new Hashtable();

                ht.Add("SubjectID", ddlexamtitle.SelectedValue);
                ht.Add("ClassID", ddlclass.SelectedValue);
                ht.Add("SectionID", ddlsection.SelectedValue);
                ht.Add("IsActive", ddlIsActive.SelectedValue);
                ht.Add("TimeLimit", txtTotminute.Text.Trim());
                ht.Add("ExamTitle", txtExamTitle.Text.Trim());
                ht.Add("CreatedID", Session["UserID"].ToString());
                ht.Add("Identity", "Insert");
                // GetExecuteQuery returns an integer from the procedure. A value of zero or less
                // is read as "already exists", not as a general failure.
                int SaveInfo = objService.GetExecuteQuery("USP_OnlineTest", ht);

                if (SaveInfo > 0)
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'>" +
                        "<h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    // After a successful insert the grid is refreshed, so the new record shows on
                    // the current page.
                    grdShowEventDetails();
                }
                else
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>"
                        + "<h4>Record Already Exists !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                objService = null;
                ht = null;
            }
            #endregion Save

            #region Update
            else if (btnSave.Text == "Update" && this.ViewState["UEDIT"].ToString() == "True")
            {
                lblMsg.Style.Add("display", "block");
                WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
                Hashtable ht = new Hashtable();
                // The record ID comes from ViewState, where grdEventShow_RowCommand stored it when
                // Edit was clicked. If it is missing, Convert.ToInt32 turns the null into 0.
                int ID = Convert.ToInt32(this.ViewState["ID"]);
                ht.Add("ID", ID);
                ht.Add("SubjectID", ddlexamtitle.SelectedValue);
                ht.Add("ClassID", ddlclass.SelectedValue);
                ht.Add("SectionID", ddlsection.SelectedValue);
                ht.Add("IsActive", ddlIsActive.SelectedValue);
                ht.Add("TimeLimit", txtTotminute.Text.Trim());
                ht.Add("ExamTitle", txtExamTitle.Text.Trim());
                ht.Add("CreatedID", Session["UserID"].ToString());
                ht.Add("Identity", "Insert");
                // The result is judged the same way as the insert: a value above zero means
                // success, and the grid is rebound.
                int UpdateInfo = objService.GetExecuteQuery("USP_OnlineTest", ht);

                if (UpdateInfo > 0)
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'>"
                        + "<h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    grdShowEventDetails();
                }
                else
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Updated</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                objService = null;
                ht = null;
            }
            #endregion Update

            else
            {
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>"
                        + "<h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            // Any exception replaces the overlay with the raw exception message.
            lblMsg.Text = ex.Message;
        }
        // Runs on every path, including the catch. It calls the client-side OnClickLbrad with the
        // JavaScript-encoded contents of txtTabHidden, so that tab state survives the postback.
        ScriptManager.RegisterStartupScript(this, this.GetType(), "function", "OnClickLbrad('" + HttpUtility.JavaScriptStringEncode(txtTabHidden.Text) + "');", true);
    }


    /// <summary>
    /// Opens the popup form (the light and fade elements) in create mode. It forces the caption to
    /// "Save" and clears the form through Reset, but only when UADD is "True".
    /// </summary>
    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        if (this.ViewState["UADD"].ToString() == "True")
        {
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            btnSave.Text = "Save";
            Reset();
            this.lblMsg.Text = string.Empty;
        }
        else
        {
            lblErrorMsg.Text = "<div class='overlay1'>" +
                              "<div id='fadeandscale_Error' class='well'>" +
                              "<h4>Permission Denied...</h4>" +
                              "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }

    }

    /// <summary>
    /// Fills grdEventShow for one page through the "GridBind" operation of USP_OnlineTest, without
    /// the date and title filters that btnSearch_Click1 sends.
    /// </summary>
    private void grdShowEventDetails()
    {
        try
        {
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "GridBind");
            // A number typed in txtPageNo overrides the stored page. Non-numeric text makes
            // Convert.ToInt32 throw, and that lands in the catch below.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                ht.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                ht.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }
            dt = objService.GetTable("USP_OnlineTest", ht);
            if (dt.Rows.Count > 0)
            {
                grdEventShow.DataSource = dt;
                grdEventShow.DataBind();
                // The "count" column of the first row is stored as CountRecord, which btnGo_Click
                // and imgNext_Click use to limit paging. An empty result still binds, which clears
                // the grid, and sets the count to 0.
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                grdEventShow.DataSource = dt;
                grdEventShow.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            objService = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }

    }

    /// <summary>
    /// The "Edites" command opens the popup filled with the chosen record without checking a flag;
    /// UEDIT is checked only when Update is pressed. The "Deletes" command checks UDELETE before it
    /// calls Delete.
    /// </summary>
    protected void grdEventShow_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edites")
        {
            lblErrorMsg.Style.Add("display", "none");
            this.lblMsg.Style.Add("display", "none");
            // CommandArgument holds the record ID as text. It is kept in ViewState so that
            // btnSave_Click can send it with the update.
            string ID = e.CommandArgument.ToString();
            this.ViewState["ID"] = ID;
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            GetData(Convert.ToInt32(ID));
            // The grid is rebound after the form is filled, which keeps it populated across this
            // postback.
            grdShowEventDetails();
        }
        if (e.CommandName == "Deletes")
        {
            lblErrorMsg.Style.Add("display", "block");

            if (this.ViewState["UDELETE"].ToString() == "True")
            {
                string ID = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(ID));
            }
            else
            {
                lblErrorMsg.Text = "<div class='overlay1'>" +
                                  "<div id='fadeandscale_Error' class='well'>" +
                                  "<h4>Permission Denied...</h4>" +
                                  "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }

    /// <summary>
    /// Loads one record through the "GetData" operation and copies its fields into the form
    /// controls. The button switches to "Update" only when a row comes back; with no row, the form
    /// and caption are left as they were.
    /// </summary>
    private void GetData(int ID)
    {
        WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();
        ht.Add("ID", ID);
        ht.Add("Identity", "GetData");
        dt = objService.GetTable("USP_OnlineTest", ht);
        if (dt.Rows.Count > 0)
        {
            txtDate.Text = dt.Rows[0]["TestDate"].ToString();
            txtTotminute.Text = dt.Rows[0]["TimeLimit"].ToString();
            txtExamTitle.Text = dt.Rows[0]["ExamTitle"].ToString();
            ddlIsActive.Text = dt.Rows[0]["IsActive"].ToString();
            // Setting SelectedValue needs the value to be among the bound items. That is why
            // BindClass, BindSection and BindSubjectTitle run on the first load, before any edit
            // can happen.
            ddlclass.SelectedValue = dt.Rows[0]["ClassID"].ToString();
            ddlsection.SelectedValue = dt.Rows[0]["SectionID"].ToString();
            ddlexamtitle.SelectedValue = dt.Rows[0]["SubjectID"].ToString();


            btnSave.Text = "Update";
        }

        objService = null;
        ht = null;
        dt = null;
    }

    /// <summary>
    /// Deletes by ID through the "Delete" operation. A result above zero shows the success overlay
    /// and rebinds the grid; otherwise "Record Not Deleted" is shown and the grid is left as it is.
    /// </summary>
    private void Delete(int ID)
    {
        try
        {

            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            ht.Add("ID", ID);
            ht.Add("Identity", "Delete");
            int DeleteInfo = objService.GetExecuteQuery("USP_OnlineTest", ht);
            if (DeleteInfo > 0)
            {
                lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'>"
                    + "<h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                grdShowEventDetails();
            }
            else
            {
                lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Deleted</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            objService = null;
            ht = null;
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Returns the form to create mode. Reset clears the inputs, the caption goes back to "Save"
    /// and both message labels are hidden.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        lblMsg.Text = string.Empty;
        Reset();
        btnSave.Text = "Save";
        this.lblErrorMsg.Style.Add("display", "none");
        this.lblMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Clears the text fields it names and sets ddlIsActive through its Text property, then hides
    /// both message labels.
    /// </summary>
    private void Reset()
    {
        txtEventTitle.Text = string.Empty;
        txtEventTime.Text = string.Empty;
        ddlIsActive.Text = string.Empty;
        txtTitle.Text = string.Empty;
        this.lblErrorMsg.Style.Add("display", "none");
        this.lblMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Jumps to the page typed in txtPageNo. The page count is the stored record count divided by
    /// 10, rounded up: with CountRecord 25, 2.5 becomes 3, so pages 1 to 3 are accepted.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        lblErrorMsg.Style.Add("display", "none");
        this.lblMsg.Style.Add("display", "none");
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                double pages = Convert.ToDouble(ViewState["CountRecord"]) / 10;
                double PageCount = Math.Ceiling(pages);
                // A page number above the page count is ignored without any message. Non-numeric
                // input throws, and its message is shown through the catch.
                if (PageCount >= Convert.ToInt32(txtPageNo.Text))
                {
                    lblErrorMsg.Text = string.Empty;
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    grdShowEventDetails();
                }
            }
            else
            {
                lblErrorMsg.Text = "<div class='overlay1'>" +
                              "<div id='fadeandscale_Error' class='well'>" +
                              "<h4>Can't go by Zero(0) or blank text.</h4>" +
                              "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }


    /// <summary>
    /// Hides the popup and its overlay and clears both message labels, both their text and their
    /// display style.
    /// </summary>
    protected void imgClose_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblMsg.Text = string.Empty;
        lblErrorMsg.Text = string.Empty;
        lblErrorMsg.Style.Add("display", "none");
        this.lblMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Steps back one page, but never below 1. It clears txtPageNo so the stored page number is
    /// used, then reloads through btnSearch_Click1 with a null sender, which keeps the new page
    /// number and the current filters.
    /// </summary>
    protected void imgPrev_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        lblErrorMsg.Style.Add("display", "none");
        this.lblMsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = (Convert.ToInt32(ViewState["PageNumber"]) - 1);
                btnSearch_Click1(null, null);
            }
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }


    /// <summary>
    /// Moves forward one page while the record count divided by the current page number, rounded
    /// up, is above 10. For example, with CountRecord 25 on page 1, 25 is above 10, so it advances
    /// to page 2. On page 2, 12.5 rounds to 13, which allows page 3. On page 3, 8.33 rounds to 9,
    /// so it stops.
    /// </summary>
    protected void imgNext_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        lblErrorMsg.Style.Add("display", "none");
        this.lblMsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            double recordsPerPage = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
            double roundedRecordsPerPage = Math.Ceiling(recordsPerPage);
            if (roundedRecordsPerPage > 10)
            {
                ViewState["PageNumber"] = (Convert.ToInt32(ViewState["PageNumber"]) + 1);
                // A null sender tells btnSearch_Click1 to keep the page number just set instead of
                // resetting it to 1.
                btnSearch_Click1(null, null);
            }
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Builds a browser alert with the message JavaScript-encoded. Because it registers under the
    /// fixed key "Confirmation", only the first such script per request is emitted.
    /// </summary>
    private void ShowMessage(string msg)
    {
        string str = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", str, true);
    }
    /// <summary>
    /// Reloads the grid with the date and title filters. A real button click, where sender is
    /// non-null, starts again at page 1 and clears txtPageNo. The pager calls it with a null sender
    /// so that the page it set is kept.
    /// </summary>
    protected void btnSearch_Click1(object sender, EventArgs e)
    {
        if (sender != null)
        {
            ViewState["PageNumber"] = 1;
            txtPageNo.Text = string.Empty;
        }
        try
        {
            string EventDate = string.Empty;
            string Eventtitle = string.Empty;
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            // A blank filter is sent as an empty string, not omitted, so the procedure always
            // receives both the EventDate and EventTitle keys.
            if (txtDateSelect.Text.Trim() != "")
            {
                EventDate = txtDateSelect.Text.Trim();
            }
            if (txtTitle.Text.Trim() != "")
            {
                Eventtitle = txtTitle.Text.Trim();
            }

            ht.Add("Identity", "GridBind");
            ht.Add("EventDate", EventDate);
            ht.Add("EventTitle", Eventtitle);
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                ht.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                ht.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }
            dt = objService.GetTable("USP_OnlineTest", ht);
            if (dt.Rows.Count > 0)
            {
                grdEventShow.DataSource = dt;
                grdEventShow.DataBind();
                // The count from the first row feeds CountRecord exactly as in
                // grdShowEventDetails, so paging limits follow the filtered result.
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                grdEventShow.DataSource = dt;
                grdEventShow.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            objService = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }


    /// <summary>
    /// Binds the section dropdown from the "Section" table through Usp_MasterBindData and puts a
    /// "Select" row with ID "0" at the top. That row is selected by default, so a form saved
    /// without a choice sends "0".
    /// </summary>
    private void BindSection()
    {
        try
        {
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "Section");
            dt = objService.GetTable("Usp_MasterBindData", ht);
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            // The placeholder row is inserted after the service returns. Its "FullName" and "ID"
            // columns must exist in the returned table, or the assignment throws and the catch
            // shows the message.
            dt.Rows.InsertAt(dr, 0);
            ddlsection.DataSource = dt;
            ddlsection.DataTextField = "FullName";
            ddlsection.DataValueField = "ID";
            ddlsection.DataBind();
            objService = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Binds the class dropdown through the "BindClass" operation and adds a placeholder row with
    /// ID "0" at the top. It needs "Class" and "ID" columns in the returned table.
    /// </summary>
    private void BindClass()
    {
        try
        {
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "BindClass");
            dt = objService.GetTable("Usp_MasterBindData", ht);
            DataRow dr = dt.NewRow();
            dr["Class"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);
            ddlclass.DataTextField = "Class";
            ddlclass.DataValueField = "ID";
            ddlclass.DataSource = dt;
            ddlclass.DataBind();
            objService = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Binds the subject dropdown through the "BindSubjectTitle" operation, with the same
    /// "Select"/"0" placeholder at the top. It needs "SubjectName" and "ID" columns in the returned
    /// table.
    /// </summary>
    private void BindSubjectTitle()
    {
        try
        {
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "BindSubjectTitle");
            dt = objService.GetTable("Usp_MasterBindData", ht);
            DataRow dr = dt.NewRow();
            dr["SubjectName"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);
            ddlexamtitle.DataTextField = "SubjectName";
            ddlexamtitle.DataValueField = "ID";
            ddlexamtitle.DataSource = dt;
            ddlexamtitle.DataBind();
            objService = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }
    protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
    {

    }

    protected void DropDownList2_SelectedIndexChanged(object sender, EventArgs e)
    {

    }

    protected void ddlexamtitle_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
}
