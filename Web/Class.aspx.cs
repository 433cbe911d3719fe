/*
 * Maintains class master records for one branch at a time: a paged grid filtered by branch and
 * class group, an add/edit popup form, and row deletes, all sent through one web-service client to
 * stored procedures that pick their action from an "Identity" entry. Permission flags live in
 * ViewState as the strings "True"/"False". Admins get every flag, and users get theirs from
 * CheckPermission; later handlers test them before acting. The grid binder and the paging handlers
 * share the ViewState keys PageNumber and CountRecord. In an edit, the row command stores the
 * record ID and GetData sets the save button to "Update", which btnSave_Click reads to choose
 * update over insert.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;
using System.Data;

public partial class _Class : System.Web.UI.Page
{
    /// <summary>
    /// Without a session UserID the user goes to the login page, and the true argument ends the
    /// response there. Setup runs only on the first GET, and postbacks rely on ViewState. The two
    /// dropdown binders must run before grdShowClassDetails, because the grid query reads the
    /// selected values of the search branch and search group lists.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                // Page 1 is the page the grid falls back to while the page-number box is blank or
                // "0".
                this.ViewState["PageNumber"] = 1;
                // The role check ignores case because both sides are upper-cased. Session UserType
                // must be set whenever UserID is, or ToString throws here.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    this.ViewState["UADD"] = "True";
                    this.ViewState["UDELETE"] = "True";
                    this.ViewState["UEDIT"] = "True";
                    this.ViewState["UPRINT"] = "True";
                    this.ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    ddlClassDetail();
                    BindBranch();
                    grdShowClassDetails();
                    lblErrorMsg.Text = string.Empty;
                }
                else
                {
                    if (Session["UserType"].ToString().ToUpper() == "USER")
                    {
                        // CheckPermission sets all five flags on every path (row found, no row,
                        // exception), so reading UVIEW below cannot hit a missing key.
                        CheckPermission();
                        if (this.ViewState["UVIEW"].ToString() == "True")
                        {
                            AllContent.Visible = true;
                            ddlClassDetail();
                            BindBranch();
                            grdShowClassDetails();
                            lblErrorMsg.Text = string.Empty;
                        }
                        else
                        {
                            lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                        }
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
    /// Asks USP_login for the rights of the session user on the "Master 1 &amp; 2" menu and copies
    /// the first row's five flag columns into ViewState. Handlers compare against the exact text
    /// "True", and a boolean column turns into "True"/"False" through ToString. No row, or any
    /// exception, leaves every flag "False", so access is denied by default. The exception message
    /// is shown in lblErrorMsg.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient objWSSM = new WebService.SmsServicesClient();
            Hashtable htIn = new Hashtable();
            DataTable dtbl = new DataTable();

            htIn.Add("Identity", "CheckPermission");
            htIn.Add("UserName", Session["UserName"]);
            htIn.Add("Password", Session["Password"]);
            htIn.Add("MenuName", "Master 1 & 2");
            dtbl = objWSSM.GetTable("USP_login", htIn);

            if (dtbl.Rows.Count > 0)
            {
                this.ViewState["UADD"] = dtbl.Rows[0]["UADD"].ToString();
                this.ViewState["UDELETE"] = dtbl.Rows[0]["UDELETE"].ToString();
                this.ViewState["UEDIT"] = dtbl.Rows[0]["UEDIT"].ToString();
                this.ViewState["UPRINT"] = dtbl.Rows[0]["UPRINT"].ToString();
                this.ViewState["UVIEW"] = dtbl.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                this.ViewState["UADD"] = "False";
                this.ViewState["UDELETE"] = "False";
                this.ViewState["UEDIT"] = "False";
                this.ViewState["UPRINT"] = "False";
                this.ViewState["UVIEW"] = "False";
            }
            objWSSM = null;
            htIn = null;
            dtbl = null;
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
    /// Loads the class-group list and binds the same table to both the entry list and the search
    /// list.
    /// </summary>
    private void ddlClassDetail()
    {
        try
        {
            WebService.SmsServicesClient objWSSM = new WebService.SmsServicesClient();
            Hashtable htIn = new Hashtable();
            DataTable dtbl = new DataTable();

            htIn.Add("Identity", "mstBindDD");
            htIn.Add("TableName", "ClassGroup");
            dtbl = objWSSM.GetTable("Usp_MasterBindData", htIn);

            if (dtbl.Rows.Count > 0)
            {
                // A placeholder row, "Select" with value "0", is put at index 0 so neither list
                // starts on a real group. The search handler tests for this "Select" text to fall
                // back to the unfiltered grid. If the procedure returns no rows, no placeholder is
                // added and neither list is bound.
                DataRow dr = dtbl.NewRow();
                dr["FullName"] = "Select";
                dr["ID"] = "0";
                dtbl.Rows.InsertAt(dr, 0);

                ddlClassGroup.DataTextField = "FullName";
                ddlClassGroup.DataValueField = "ID";
                ddlClassGroup.DataSource = dtbl;
                ddlClassGroup.DataBind();

                ddlClassGroupSearch.DataTextField = "FullName";
                ddlClassGroupSearch.DataValueField = "ID";
                ddlClassGroupSearch.DataSource = dtbl;
                ddlClassGroupSearch.DataBind();
            }
            objWSSM = null;
            htIn = null;
            dtbl = null;
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Loads the branches for the session user and financial year into both branch lists. No
    /// placeholder row is added, so the first branch is selected by default and the first grid load
    /// is already filtered to it. Failures appear as a browser alert through ShowMessage, not in a
    /// label.
    /// </summary>
    private void BindBranch()
    {
        try
        {
            WebService.SmsServicesClient objWSSM = new WebService.SmsServicesClient();
            Hashtable htIn = new Hashtable();
            DataTable dtbl = new DataTable();

            htIn.Add("Identity", "BindBranch");
            htIn.Add("UserID", Session["Userid"].ToString());
            htIn.Add("FY", Session["FY"].ToString());
            dtbl = objWSSM.GetTable("Usp_MasterBindData", htIn);

            ddlBranch.DataTextField = "ShortCode";
            ddlBranch.DataValueField = "ID";
            ddlBranch.DataSource = dtbl;
            ddlBranch.DataBind();

            ddlSerachBranch.DataTextField = "ShortCode";
            ddlSerachBranch.DataValueField = "ID";
            ddlSerachBranch.DataSource = dtbl;
            ddlSerachBranch.DataBind();

            objWSSM = null;
            htIn = null;
            dtbl = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// The button text selects the mode. "Save" needs UADD and inserts, and "Update" needs UEDIT
    /// and updates the ID stored by the row command. Any other text or flag combination shows the
    /// permission-denied popup.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblMsg.Style.Add("display", "block");
        try
        {
            if (btnSave.Text == "Save" && this.ViewState["UADD"].ToString() == "True")
            {
                WebService.SmsServicesClient objWSSM = new WebService.SmsServicesClient();
                Hashtable htIn = new Hashtable();
                htIn.Add("BranchID", ddlBranch.SelectedValue);
                htIn.Add("Class", txtClass.Text.Trim());
                htIn.Add("ClassInWords", txtClassinWord.Text.Trim());
                // A blank or non-numeric order number throws FormatException here, so nothing is
                // sent, and the catch block puts the raw message in lblMsg.
                htIn.Add("OrderID", Convert.ToInt32(txtOrderID.Text.Trim()));
                // If the group list is still on its placeholder, ClassGroupID 0 is sent as is.
                htIn.Add("ClassGroupID", Convert.ToInt32(ddlClassGroup.SelectedValue));
                htIn.Add("Identity", "Insert");

                int result = objWSSM.GetExecuteQuery("USP_mstClass", htIn);

                // A positive result counts as success and refreshes the grid. Zero or less is
                // reported as a duplicate record.
                if (result > 0)
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

                    grdShowClassDetails();
                }
                else
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Already Exists !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                objWSSM = null;
                htIn = null;
            }
            else
            {
                if (btnSave.Text == "Update" && this.ViewState["UEDIT"].ToString() == "True")
                {
                    lblMsg.Style.Add("display", "block");
                    WebService.SmsServicesClient objWSSM = new WebService.SmsServicesClient();
                    Hashtable htIn = new Hashtable();
                    // ViewState["ID"] is set only by the "Edites" row command. Convert.ToInt32
                    // turns a missing value into 0.
                    int ID = Convert.ToInt32(this.ViewState["ID"]);
                    htIn.Add("ID", ID);
                    htIn.Add("BranchID", ddlBranch.SelectedValue);
                    htIn.Add("Class", txtClass.Text.Trim());
                    htIn.Add("ClassInWords", txtClassinWord.Text.Trim());
                    htIn.Add("OrderID", Convert.ToInt32(txtOrderID.Text.Trim()));
                    htIn.Add("ClassGroupID", Convert.ToInt32(ddlClassGroup.SelectedValue));
                    htIn.Add("Identity", "Update");
                    int result = objWSSM.GetExecuteQuery("USP_mstClass", htIn);
                    if (result > 0)
                    {
                        lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

                        grdShowClassDetails();
                    }
                    else
                    {
                        lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Updated</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                    objWSSM = null;
                    htIn = null;
                }
                else
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
        }
        catch (Exception ex)
        {
            lblMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Opens the popup in insert mode only for users with UADD. The light and fade panels are the
    /// dialog and its backdrop. Reset clears any values left from an earlier edit and re-enables
    /// the branch list.
    /// </summary>
    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        if (this.ViewState["UADD"].ToString() == "True")
        {
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            btnSave.Text = "Save";
            Reset();
            lblMsg.Text = string.Empty;
        }
        else
        {
            lblErrorMsg.Style.Add("display", "block");
            lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }

    /// <summary>
    /// Fetches one page of classes for the selected search branch and search group, and rebinds the
    /// grid. Every returned row carries the same "count" column, the total across all pages. That
    /// total is kept in CountRecord for btnGo_Click and imgNext_Click. An empty result still
    /// rebinds, which clears the grid, and sets the count to 0.
    /// </summary>
    private void grdShowClassDetails()
    {
        try
        {
            WebService.SmsServicesClient objWSSM = new WebService.SmsServicesClient();
            Hashtable htIn = new Hashtable();
            DataTable dtbl = new DataTable();

            htIn.Add("BranchID", ddlSerachBranch.SelectedValue);
            htIn.Add("Identity", "GridBind");
            // A typed page number wins, for example "3" requests page 3. A blank box or "0" falls
            // back to the PageNumber kept in ViewState.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                htIn.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                htIn.Add("PageNumber", Convert.ToInt32(this.ViewState["PageNumber"]));
            }
            htIn.Add("search", ddlClassGroupSearch.SelectedValue);
            dtbl = objWSSM.GetTable("USP_mstClass", htIn);

            if (dtbl.Rows.Count > 0)
            {
                grdClassShow.DataSource = dtbl;
                grdClassShow.DataBind();
                lblRecordCount.Text = dtbl.Rows[0]["count"].ToString();
                this.ViewState["CountRecord"] = dtbl.Rows[0]["count"];
            }
            else
            {
                grdClassShow.DataSource = dtbl;
                grdClassShow.DataBind();
                lblRecordCount.Text = "0";
                this.ViewState["CountRecord"] = 0;
            }
            objWSSM = null;
            htIn = null;
            dtbl = null;
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// "Edites" opens the popup filled with the chosen record and locks the branch list so the
    /// record's branch cannot be changed. Reset unlocks it again. UEDIT is checked only when Update
    /// is clicked. "Deletes" checks UDELETE first. CommandArgument must be the record ID as an
    /// integer string.
    /// </summary>
    protected void grdClassShow_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edites")
        {
            lblErrorMsg.Style.Add("display", "none");
            lblMsg.Style.Add("display", "none");
            string ID = e.CommandArgument.ToString();
            this.ViewState["ID"] = ID;
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            GetData(Convert.ToInt32(ID));
            grdShowClassDetails();
            ddlBranch.Enabled = false;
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
                lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }

    /// <summary>
    /// Loads one record and fills the popup form, then switches the save button to "Update" so
    /// btnSave_Click updates the record. The returned BranchID and CGID must exist among the bound
    /// list items, or setting SelectedValue throws. This method has no catch, so such an error
    /// reaches the row-command handler. If no row is found, the form and the button text are left
    /// as they were.
    /// </summary>
    private void GetData(int ID)
    {
        WebService.SmsServicesClient objWSSM = new WebService.SmsServicesClient();
        Hashtable htIn = new Hashtable();
        DataTable dtbl = new DataTable();

        htIn.Add("BranchID", ddlSerachBranch.SelectedValue);
        htIn.Add("ID", ID);
        htIn.Add("Identity", "GetData");
        dtbl = objWSSM.GetTable("USP_mstClass", htIn);

        if (dtbl.Rows.Count > 0)
        {
            ddlBranch.SelectedValue = dtbl.Rows[0]["BranchID"].ToString();
            ddlClassGroup.SelectedValue = dtbl.Rows[0]["CGID"].ToString();
            txtClass.Text = dtbl.Rows[0]["Class"].ToString();
            txtClassinWord.Text = dtbl.Rows[0]["ClassInWords"].ToString();
            txtOrderID.Text = dtbl.Rows[0]["OrderID"].ToString();
            btnSave.Text = "Update";
        }
        objWSSM = null;
        htIn = null;
        dtbl = null;
    }

    /// <summary>
    /// Deletes the record within the selected search branch. On success the grid is rebound from
    /// the current page, and the result goes to lblErrorMsg in either case.
    /// </summary>
    private void Delete(int ID)
    {
        try
        {
            WebService.SmsServicesClient objWSSM = new WebService.SmsServicesClient();
            Hashtable htIn = new Hashtable();
            htIn.Add("ID", ID);
            htIn.Add("BranchID", ddlSerachBranch.SelectedValue);
            htIn.Add("Identity", "Delete");
            int result = objWSSM.GetExecuteQuery("USP_mstClass", htIn);

            if (result > 0)
            {
                lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

                grdShowClassDetails();
            }
            else
            {
                lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Deleted</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            objWSSM = null;
            htIn = null;
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Any group change restarts paging at page 1 and clears the page box, so the query below
    /// always takes its page from ViewState, which is now 1. Picking a real group runs the "Search"
    /// query filtered by ClassGroupID. Picking "Select" goes back to the unfiltered GridBind query.
    /// </summary>
    protected void ddlClassGroupSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        this.ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        try
        {
            if (ddlClassGroupSearch.SelectedItem.Text.Trim() != "Select")
            {
                WebService.SmsServicesClient objWSSM = new WebService.SmsServicesClient();
                Hashtable htIn = new Hashtable();
                DataTable dtbl = new DataTable();

                htIn.Add("Identity", "Search");
                htIn.Add("BranchID", ddlSerachBranch.SelectedValue);
                if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
                {
                    htIn.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
                }
                else
                {
                    htIn.Add("PageNumber", Convert.ToInt32(this.ViewState["PageNumber"]));
                }
                if (ddlClassGroupSearch.SelectedItem.Text.Trim() != "Select")
                {
                    htIn.Add("ClassGroupID", ddlClassGroupSearch.SelectedValue);
                }
                dtbl = objWSSM.GetTable("USP_mstClass", htIn);

                if (dtbl.Rows.Count > 0)
                {
                    grdClassShow.DataSource = dtbl;
                    grdClassShow.DataBind();
                    lblRecordCount.Text = dtbl.Rows[0]["count"].ToString();
                    this.ViewState["CountRecord"] = dtbl.Rows[0]["count"];
                    lblErrorMsg.Text = string.Empty;
                }
                else
                {
                    grdClassShow.DataSource = dtbl;
                    grdClassShow.DataBind();
                    lblRecordCount.Text = "0";
                    this.ViewState["CountRecord"] = 0;
                }
                objWSSM = null;
                htIn = null;
                dtbl = null;
            }
            else
            {
                grdShowClassDetails();
            }
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Clears the form and returns the popup to insert mode without closing it.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        lblMsg.Text = string.Empty;
        Reset();
        btnSave.Text = "Save";
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
    }

    /// <summary>
    /// SelectedIndex -1 clears the group selection, so the list shows its first item, the "Select"
    /// placeholder. This is also where the branch list locked by an edit is re-enabled.
    /// </summary>
    private void Reset()
    {
        txtClass.Text = string.Empty;
        txtClassinWord.Text = string.Empty;
        txtOrderID.Text = string.Empty;
        ddlClassGroup.SelectedIndex = -1;
        ddlBranch.Enabled = true;
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
    }

    /// <summary>
    /// Jumps to the page typed in the box when it does not exceed the page count.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                // The page count assumes 10 rows per page. For example, CountRecord 23 gives 2.3,
                // rounded up to 3 pages, so page 3 loads and page 4 is ignored without a message.
                // Non-numeric text throws FormatException, and its message is shown.
                double Calculate = Convert.ToDouble(this.ViewState["CountRecord"]) / 10;
                double newcal = Math.Ceiling(Calculate);
                if (newcal >= Convert.ToInt32(txtPageNo.Text))
                {
                    lblErrorMsg.Text = string.Empty;
                    this.ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    grdShowClassDetails();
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
    /// Hides the popup and backdrop and clears both message labels. The form fields keep their
    /// values until Reset runs.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblMsg.Text = string.Empty;
        lblErrorMsg.Text = string.Empty;
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
    }

    /// <summary>
    /// A new branch changes the result set, so paging restarts at page 1. The page box is cleared
    /// so the grid does not reuse a page number typed earlier.
    /// </summary>
    protected void ddlSerachBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        grdShowClassDetails();
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
    }

    /// <summary>
    /// Clearing the box makes grdShowClassDetails take the ViewState page. The page never drops
    /// below 1, and on page 1 nothing is reloaded.
    /// </summary>
    protected void imgPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(this.ViewState["PageNumber"]) > 1)
            {
                this.ViewState["PageNumber"] = Convert.ToInt32(this.ViewState["PageNumber"]) - 1;
                grdShowClassDetails();
            }
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Moves forward only while more than 10 × PageNumber records exist, tested as ceil(CountRecord
    /// / PageNumber) &gt; 10. With 35 records, pages 1 to 3 give 35, 18 and 12, so the user
    /// advances to page 4. On page 4 the value is 9, so the user stays on rows 31–35. The box is
    /// cleared first so the ViewState page is used.
    /// </summary>
    protected void imgNext_Click(object sender, ImageClickEventArgs e)
    {
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            double Calculate = Convert.ToDouble(this.ViewState["CountRecord"]) / Convert.ToDouble(this.ViewState["PageNumber"]);
            double newcal = Math.Ceiling(Calculate);
            if (newcal > 10)
            {
                this.ViewState["PageNumber"] = Convert.ToInt32(this.ViewState["PageNumber"]) + 1;
                grdShowClassDetails();
            }
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Shows the text as a JavaScript alert after the page loads. JavaScriptStringEncode escapes
    /// quotes and line breaks so the message cannot end the string literal early. A second call in
    /// the same request with the same "Confirmation" key adds no second script.
    /// </summary>
    private void ShowMessage(string msg)
    {
        String str = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", str, true);
    }
}
