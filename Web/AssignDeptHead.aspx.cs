/*
 * Lets a user assign an employee as head of a department within a branch, and lists, edits,
 * deletes and pages through those assignments. Every read and write goes through the
 * SmsServicesClient web service, passing a Hashtable of parameters whose "Identity" entry picks
 * the operation inside a stored procedure. On the first request Page_Load sets the user's add,
 * delete, edit, print and view flags in ViewState, then binds the dropdowns before the grid,
 * because the grid and employee queries read the selected branch and department. The Save button's
 * text, "Save" or "Update", decides whether btnSave_Click inserts or updates, and ViewState["ID"]
 * carries the edited row from the grid command to the save. Paging state lives in
 * ViewState["PageNumber"] and ViewState["CountRecord"], and a filled page number text box takes
 * priority over the stored page.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

public partial class _AssignDeptHead : System.Web.UI.Page
{
    /// <summary>
    /// Setup runs only on the first request. On postbacks the permission flags and paging values
    /// are already in ViewState, so they are not loaded again. A missing session UserID sends the
    /// user to the login page instead.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                // Paging starts at page 1. grdShowDeptDetails falls back to this value whenever
                // the page number text box is blank or "0".
                ViewState["PageNumber"] = 1;
                // Admins get every flag set to "True" without a service call, and "USER" gets its
                // flags from CheckPermission. Any other user type gets no flags and has no data
                // bound on the first load.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    // The dropdowns are bound first because grdShowDeptDetails and ddlBindEmployee
                    // read the selected branch and department values.
                    BindDept();
                    BindBranch();
                    grdShowDeptDetails();
                    ddlBindEmployee();
                    lblErrorMsg.Text = string.Empty;
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    CheckPermission();
                    // A user without view rights sees only the denial overlay, and nothing is
                    // bound.
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        BindDept();
                        BindBranch();
                        grdShowDeptDetails();
                        ddlBindEmployee();
                        lblErrorMsg.Text = string.Empty;
                    }
                    else
                    {
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
            }
        }
        else
        {
            // With endResponse set to true the response ends here, so no further page processing
            // runs for this request.
            Response.Redirect("~/Login.aspx", true);
        }
    }

    /// <summary>
    /// Asks the login procedure for this user's rights on the "Assign Dept Head" menu and copies
    /// the flags from the first returned row into ViewState as strings. Callers compare them to the
    /// exact text "True", so any other value denies the action.
    /// </summary>
    private void CheckPermission()
    {
        try
        {

            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable hst = new Hashtable();
            DataTable dt = new DataTable();
            hst.Add("Identity", "CheckPermission");
            hst.Add("UserName", Session["UserName"]);
            hst.Add("Password", Session["Password"]);
            hst.Add("MenuName", "Assign Dept Head");
            dt = ws.GetTable("USP_login", hst);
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
                // If no row matches, every action is denied, including view, and Page_Load then
                // shows the denial overlay.
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";
            }
            ws = null;
            hst = null;
            dt = null;
        }
        catch (Exception ex)
        {
            // A failed service call also denies every action. The error text is HTML-encoded
            // before it goes into the label.
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblErrorMsg.Text = HttpUtility.HtmlEncode(ex.Message);
        }
    }
    /// <summary>
    /// Loads departments and binds the same table to both the form dropdown and the search filter.
    /// A "Select" row with ID 0 is inserted at the top, so the search filter starts at department
    /// 0. If the service returns no rows, neither dropdown is bound.
    /// </summary>
    private void BindDept()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable hst = new Hashtable();
            DataTable dt = new DataTable();
            hst.Add("Identity", "mstBindDD");
            hst.Add("TableName", "Department");
            dt = ws.GetTable("Usp_MasterBindData", hst);
            if (dt.Rows.Count > 0)
            {
                DataRow dtrow = dt.NewRow();
                dtrow["FullName"] = "Select";
                dtrow["ID"] = "0";
                dt.Rows.InsertAt(dtrow, 0);
                ddlDept.DataTextField = "FullName";
                ddlDept.DataValueField = "ID";
                ddlDept.DataSource = dt;
                ddlDept.DataBind();
                ddlDeptSearch.DataTextField = "FullName";
                ddlDeptSearch.DataValueField = "ID";
                ddlDeptSearch.DataSource = dt;
                ddlDeptSearch.DataBind();
            }
            ws = null;
            hst = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = HttpUtility.HtmlEncode(ex.Message);
        }
    }
    /// <summary>
    /// Binds the branch list for the session user and financial year to both the form and search
    /// branch dropdowns. No placeholder row is added, so the first branch is selected by default
    /// and the first grid and employee list are for that branch. Errors appear as a browser alert
    /// through ShowMessage rather than in the label.
    /// </summary>
    private void BindBranch()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable hst = new Hashtable();
            DataTable dt = new DataTable();
            hst.Add("Identity", "BindBranch");
            hst.Add("UserID", Session["Userid"].ToString());
            hst.Add("FY", Session["FY"].ToString());
            dt = ws.GetTable("Usp_MasterBindData", hst);
            ddlBranch.DataTextField = "ShortCode";
            ddlBranch.DataValueField = "ID";
            ddlBranch.DataSource = dt;
            ddlBranch.DataBind();
            ddlSerachBranch.DataTextField = "ShortCode";
            ddlSerachBranch.DataValueField = "ID";
            ddlSerachBranch.DataSource = dt;
            ddlSerachBranch.DataBind();
            ws = null;
            hst = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// The button's text picks the action. "Save", set by btnAddNew_Click and btnReset_Click,
    /// inserts; "Update", set by GetData, updates. Each path also needs the matching add or edit
    /// flag, and otherwise the denial message appears.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblMsg.Style.Add("display", "block");
        try
        {
            if (btnSave.Text == "Save" && ViewState["UADD"].ToString() == "True")
            {
                WebService.SmsServicesClient st = new WebService.SmsServicesClient();
                Hashtable hst = new Hashtable();
                hst.Add("BranchID", ddlBranch.SelectedValue);
                hst.Add("EmpID", ddlEmployee.SelectedValue);
                hst.Add("DeptID", Convert.ToInt32(ddlDept.SelectedValue));
                hst.Add("Identity", "InsertDeptHead");
                int res = st.GetExecuteQuery("USP_mstDepartment", hst);
                // A positive affected-row count means success. Zero is reported as an existing
                // assignment, and only success refreshes the grid.
                if (res > 0)
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    grdShowDeptDetails();
                }
                else
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Already Exists !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                st = null;
                hst = null;
            }
            else if (btnSave.Text == "Update" && ViewState["UEDIT"].ToString() == "True")
            {
                lblMsg.Style.Add("display", "block");
                WebService.SmsServicesClient st = new WebService.SmsServicesClient();
                Hashtable hst = new Hashtable();
                // ViewState["ID"] was set by the grid's edit command. The update sends no branch,
                // since ddlBranch is disabled while editing.
                int id = Convert.ToInt32(ViewState["ID"]);
                hst.Add("ID", id);
                hst.Add("EmpID", ddlEmployee.SelectedValue);
                hst.Add("DeptID", Convert.ToInt32(ddlDept.SelectedValue));
                hst.Add("Identity", "UpdateDeptHead");
                int res = st.GetExecuteQuery("USP_mstDepartment", hst);
                if (res > 0)
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    grdShowDeptDetails();
                }
                else
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Updated</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                st = null;
                hst = null;
            }
            else
            {
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblMsg.Text = HttpUtility.HtmlEncode(ex.Message);
        }
    }
    /// <summary>
    /// Opens the entry popup, the light and fade panels, in insert mode with cleared selections,
    /// but only when the add flag is "True".
    /// </summary>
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
            lblErrorMsg.Style.Add("display", "block");
            lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    /// <summary>
    /// Queries one page of assignments, filtered by the search branch and department. A page number
    /// text box that is not empty and not "0" overrides ViewState["PageNumber"]. For example, the
    /// text "3" requests page 3 even while ViewState holds 1. Text that is not a number makes
    /// Convert.ToInt32 throw, and the message ends up in the error label.
    /// </summary>
    private void grdShowDeptDetails()
    {
        try
        {
            WebService.SmsServicesClient st = new WebService.SmsServicesClient();
            Hashtable hst = new Hashtable();
            DataTable dt = new DataTable();
            hst.Add("BranchID", ddlSerachBranch.SelectedValue);
            hst.Add("Identity", "GridBindDeptHead");
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                hst.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                hst.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }
            hst.Add("DeptID", ddlDeptSearch.SelectedValue);
            dt = st.GetTable("USP_mstDepartment", hst);
            if (dt.Rows.Count > 0)
            {
                grdClassShow.DataSource = dt;
                grdClassShow.DataBind();
                // The "count" column of the first row holds the total number of matching records,
                // which btnGo_Click and imgNext_Click use for paging. An empty result stores 0.
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                grdClassShow.DataSource = dt;
                grdClassShow.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            st = null;
            hst = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = HttpUtility.HtmlEncode(ex.Message);
        }
    }
    /// <summary>
    /// The command argument is the row ID. "Edites" opens the popup filled with that row and
    /// switches the form to update mode; the edit flag is checked later, in btnSave_Click.
    /// "Deletes" checks the delete flag before removing the row.
    /// </summary>
    protected void grdClassShow_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edites")
        {
            lblErrorMsg.Style.Add("display", "none");
            lblMsg.Style.Add("display","none");
            string id = e.CommandArgument.ToString();
            ViewState["ID"] = id;
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            GetData(Convert.ToInt32(id));
            grdShowDeptDetails();
            // The branch stays locked while a row is being edited, and Reset unlocks it.
            ddlBranch.Enabled = false;
        }
        if (e.CommandName == "Deletes")
        {
            lblErrorMsg.Style.Add("display", "block");
            if (ViewState["UDELETE"].ToString() == "True")
            {
                String id = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(id));
            }
            else
            {
                lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }
    /// <summary>
    /// Loads one assignment and fills the form from it. The branch is set first and the employee
    /// list is bound again for that branch, because the employee dropdown holds only that branch's
    /// employees and setting SelectedValue to an ID not in the list throws. A found row switches
    /// the button to "Update". If no row is found, the form keeps its previous mode.
    /// </summary>
    private void GetData(int ID)
    {
        WebService.SmsServicesClient st = new WebService.SmsServicesClient();
        Hashtable hst = new Hashtable();
        DataTable dt = new DataTable();
        hst.Add("BranchID", ddlBranch.SelectedValue);
        hst.Add("ID", ID);
        hst.Add("Identity", "GetDataDeptHead");
        dt = st.GetTable("USP_mstDepartment", hst);
        if (dt.Rows.Count > 0)
        {
            ddlBranch.SelectedValue = dt.Rows[0]["BranchID"].ToString();
            ddlBindEmployee();
            ddlDept.SelectedValue = dt.Rows[0]["DepartmentID"].ToString();
            ddlEmployee.SelectedValue = dt.Rows[0]["EmpID"].ToString();
            btnSave.Text = "Update";
        }
        st = null;
        hst = null;
        dt = null;
    }
    /// <summary>
    /// Lists employees for the session's financial year and the branch currently selected in
    /// ddlBranch, with a "Select" row of ID 0 at the top. If no employees come back, the dropdown
    /// keeps its previous items.
    /// </summary>
    private void ddlBindEmployee()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable hst = new Hashtable();
            DataTable dt = new DataTable();
            hst.Add("FY",Session["FY"]);
            hst.Add("BranchID", ddlBranch.SelectedValue);
            hst.Add("Identity", "BindEmp");
            dt = ws.GetTable("USP_mstClassIncharge", hst);
            if (dt.Rows.Count > 0)
            {
                DataRow dtrow = dt.NewRow();
                dtrow["EmpFullName"] = "Select";
                dtrow["ID"] = "0";
                dt.Rows.InsertAt(dtrow, 0);
                ddlEmployee.DataSource = dt;
                ddlEmployee.DataTextField = "EmpFullName";
                ddlEmployee.DataValueField = "ID";
                ddlEmployee.DataBind();
            }
            ws = null;
            hst = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Deletes by row ID within the branch chosen in the search filter. A positive affected-row
    /// count shows success and reloads the current page of the grid.
    /// </summary>
    private void Delete(int ID)
    {
        try
        {
            WebService.SmsServicesClient st = new WebService.SmsServicesClient();
            Hashtable hst = new Hashtable();
            hst.Add("ID", ID);
            hst.Add("BranchID", ddlSerachBranch.SelectedValue);
            hst.Add("Identity", "DeleteDeptHead");
            int res = st.GetExecuteQuery("USP_mstDepartment", hst);
            if (res > 0)
            {
                lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                grdShowDeptDetails();
            }
            else
            {
                lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Deleted</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            st = null;
            hst = null;
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = HttpUtility.HtmlEncode(ex.Message);
        }
    }
    protected void ddlClassGroupSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
    }
    /// <summary>
    /// Puts the form back into insert mode and hides both message labels.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        lblMsg.Text = string.Empty;
        Reset();
        btnSave.Text = "Save";
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
    }
    private void Reset()
    {
        // SelectedIndex -1 clears the selection, so each dropdown shows its first item, the
        // "Select" row.
        ddlDept.SelectedIndex = -1;
        ddlEmployee.SelectedIndex = -1;
        // Enabling the branch again undoes the lock set when a row is edited.
        ddlBranch.Enabled = true;
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Jumps to the typed page if it is within range. Dividing the record count by 10 counts pages
    /// of ten rows: 23 records give 2.3, rounded up to 3, so pages 1 to 3 are accepted and page 4
    /// changes nothing. A blank or "0" entry shows an error. Text that is not a number throws, and
    /// its message goes to the label.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                var result = (Convert.ToDouble(ViewState["CountRecord"]) / 10);
                double res = Math.Ceiling(result);
                if (res >= Convert.ToInt32(txtPageNo.Text))
                {
                    lblErrorMsg.Text = string.Empty;
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    grdShowDeptDetails();
                }
            }
            else
            {
                lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = HttpUtility.HtmlEncode(ex.Message);
        }
    }
    /// <summary>
    /// Closes the popup, then clears and hides both message labels.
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
    /// Changing the branch filter starts paging again at page 1. The text box is cleared so that
    /// grdShowDeptDetails uses this page rather than a typed one.
    /// </summary>
    protected void ddlSerachBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        grdShowDeptDetails();
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Moves back one page and stops at page 1. Clearing the text box first makes
    /// grdShowDeptDetails use ViewState["PageNumber"].
    /// </summary>
    protected void imgPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                grdShowDeptDetails();
            }
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = HttpUtility.HtmlEncode(ex.Message);
        }
    }
    protected void imgNext_Click(object sender, ImageClickEventArgs e)
    {
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        try
        {
            // Clearing the text box makes the query use the page number stored in ViewState after
            // it is incremented.
            txtPageNo.Text = string.Empty;
            var result = ((Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"])));
            double res = Math.Ceiling(result);
            if (res > 10)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
                grdShowDeptDetails();
            }
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = HttpUtility.HtmlEncode(ex.Message);
        }
    }
    /// <summary>
    /// Shows msg as a browser alert when the page next loads. JavaScriptStringEncode escapes quotes
    /// and line breaks, so the message stays inside the single-quoted string.
    /// </summary>
    private void ShowMessage(string msg)
    {
        string script = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", script, true);
    }
    /// <summary>
    /// Runs the same grid query as grdShowDeptDetails for the new department filter. Because the
    /// text box was just cleared, the request always asks for page 1. On a non-empty result it also
    /// clears the error label text.
    /// </summary>
    protected void ddlDeptSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        try
        {
            WebService.SmsServicesClient st = new WebService.SmsServicesClient();
            System.Collections.Hashtable hst = new System.Collections.Hashtable();
            DataTable dt = new DataTable();
            hst.Add("Identity", "GridBindDeptHead");
            hst.Add("BranchID", ddlSerachBranch.SelectedValue);
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                hst.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                hst.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }
            hst.Add("DeptID", ddlDeptSearch.SelectedValue);
            dt = st.GetTable("USP_mstDepartment", hst);
            if (dt.Rows.Count > 0)
            {  
                grdClassShow.DataSource = dt;
                grdClassShow.DataBind();
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dt.Rows[0]["count"];
                lblErrorMsg.Text = string.Empty;
            }
            else
            {
                grdClassShow.DataSource = dt;
                grdClassShow.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            st = null;
            hst = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = HttpUtility.HtmlEncode(ex.Message);
        }
    }
}
