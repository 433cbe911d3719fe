/// <summary>
/// Lists, adds, edits and deletes symbol records (code, description, order number, working flag and
/// day type) per branch, by sending Hashtables of named parameters with an "Identity" action key to
/// stored procedures through WebService.SmsServicesClient. Page_Load runs once per visit: it sends
/// users without a session to the login page, stores the add, delete, edit, print and view flags as
/// "True"/"False" strings in ViewState, then binds the branch lists before the grid, because the
/// grid query reads the search branch's selected value. Each change first checks the matching
/// ViewState flag and then rebinds the grid. Paging state lives in ViewState["PageNumber"] and
/// ViewState["CountRecord"], and txtPageNo overrides the stored page whenever it holds a non-zero
/// value. ViewState["ID"] carries the row being edited from the grid command to the Update branch
/// of the save handler.
/// </summary>
public class _Symbol : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    protected System.Web.UI.ScriptManager ScriptManager1;
    protected System.Web.UI.UpdateProgress UpdateProgress2;
    protected System.Web.UI.WebControls.Label lblPageName;
    protected System.Web.UI.WebControls.DropDownList ddlSerachBranch;
    protected System.Web.UI.WebControls.DropDownList ddlIsWorkingSearch;
    protected System.Web.UI.WebControls.Label lblErrorMsg;
    protected System.Web.UI.WebControls.Button btnAddNew;
    protected System.Web.UI.WebControls.GridView grdClassShow;
    protected System.Web.UI.WebControls.Label lblRecordCount;
    protected System.Web.UI.WebControls.ImageButton imgPrev;
    protected System.Web.UI.WebControls.ImageButton imgNext;
    protected System.Web.UI.WebControls.TextBox txtPageNo;
    protected System.Web.UI.WebControls.Button btnGo;
    /// <summary>
    /// Hidden or shown by Page_Load depending on the view flag.
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    /// <summary>
    /// Receives the permission-denied markup when a USER lacks the view flag.
    /// </summary>
    protected System.Web.UI.WebControls.Label lblContentMessage;
    protected System.Web.UI.WebControls.ImageButton imgClose;
    protected System.Web.UI.WebControls.Label lblBranch;
    protected System.Web.UI.WebControls.DropDownList ddlBranch;
    protected System.Web.UI.WebControls.Label lblCode;
    protected System.Web.UI.WebControls.TextBox txtCode;
    protected System.Web.UI.WebControls.Label lblDesc;
    protected System.Web.UI.WebControls.TextBox txtDesc;
    protected System.Web.UI.WebControls.Label lblWorking;
    protected System.Web.UI.WebControls.DropDownList ddlWorking;
    protected System.Web.UI.WebControls.Label lblType;
    protected System.Web.UI.WebControls.DropDownList ddlDayType;
    protected System.Web.UI.WebControls.Label lblOrderID;
    protected System.Web.UI.WebControls.TextBox txtOrderID;
    /// <summary>
    /// Message area for the add/edit form; save results are written here, while grid, paging and
    /// delete results go to lblErrorMsg.
    /// </summary>
    protected System.Web.UI.WebControls.Label lblMsg;
    protected System.Web.UI.WebControls.Button btnSave;
    protected System.Web.UI.WebControls.Button btnReset;
    /// <summary>
    /// light and fade are always switched together through their CSS display style: set to block to
    /// show the add/edit form and set to none by imgClose.
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlGenericControl light;
    protected System.Web.UI.HtmlControls.HtmlGenericControl fade;
    protected System.Web.UI.UpdatePanel UpdatePanel1;
    
    /// <summary>
    /// Postbacks do nothing here, so the permission flags and paging values set on the first
    /// request must survive in ViewState for every later handler.
    /// </summary>
    protected void Page_Load(object sender, System.EventArgs e)
    {
        if ((Session["UserID"] != null))
        {
            if ((IsPostBack == false))
            {
                ViewState["PageNumber"] = 1;
                
                // UserType is compared in upper case, so "admin" and "Admin" both count as ADMIN.
                // Admins get every flag set to "True" without a service call; any other value
                // besides USER leaves the flags and the content unset.
                if ((Session["UserType"].ToString().ToUpper() == "ADMIN"))
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    // BindBranch must run before grdShowSymbolDetails, because the grid query
                    // sends ddlSerachBranch.SelectedValue, which is the first bound branch on a
                    // new visit.
                    BindBranch();
                    grdShowSymbolDetails();
                    lblErrorMsg.Text = string.Empty;
                }
                else if ((Session["UserType"].ToString().ToUpper() == "USER"))
                {
                    // CheckPermission always sets UVIEW, falling back to "False" on an empty
                    // result or an error, so the ToString call below has a value to read.
                    CheckPermission();
                    if ((ViewState["UVIEW"].ToString() == "True"))
                    {
                        AllContent.Visible = true;
                        BindBranch();
                        grdShowSymbolDetails();
                        lblErrorMsg.Text = string.Empty;
                    }
                    else
                    {
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...You can\'t see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss=\'alert\' aria-label=\'close\' runat=\'server\'>Close</a></div></div>";
                    }
                }
            }
        }
        else
        {
            // Passing true ends the response, so nothing after the redirect runs for a user
            // without a session.
            Response.Redirect("~/Login.aspx", true);
        }
    }
    
    /// <summary>
    /// Asks USP_login for this user's rights on the "Master 1 &amp; 2" menu, sending the session
    /// user name and password. It copies the first row's UADD, UDELETE, UEDIT, UPRINT and UVIEW
    /// columns as strings. Handlers compare these with "True" exactly, so any other text a column
    /// holds counts as denied.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            System.Collections.Hashtable objht = new System.Collections.Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();
            objht.Add("Identity", "CheckPermission");
            objht.Add("UserName", Session["UserName"]);
            objht.Add("Password", Session["Password"]);
            objht.Add("MenuName", "Master 1 & 2");
            dt = objService.GetTable("USP_login", objht);
            if ((dt.Rows.Count > 0))
            {
                ViewState["UADD"] = dt.Rows[0]["UADD"].ToString();
                ViewState["UDELETE"] = dt.Rows[0]["UDELETE"].ToString();
                ViewState["UEDIT"] = dt.Rows[0]["UEDIT"].ToString();
                ViewState["UPRINT"] = dt.Rows[0]["UPRINT"].ToString();
                ViewState["UVIEW"] = dt.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                // No matching row means no rights at all.
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";
            }
            objService = null;
            objht = null;
            dt = null;
        }
        catch (System.Exception ex)
        {
            // Any service or column error also denies everything and shows the exception text on
            // the page.
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblErrorMsg.Text = ex.Message;
        }
    }
    
    /// <summary>
    /// Fills both branch lists from the same result, with ShortCode as the visible text and ID as
    /// the value. The form list and the search list therefore offer the same choices, and each
    /// starts on the first row.
    /// </summary>
    private void BindBranch()
    {
        try
        {
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            System.Collections.Hashtable objht = new System.Collections.Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();
            objht.Add("Identity", "BindBranch");
            objht.Add("UserID", Session["Userid"].ToString());
            objht.Add("FY", Session["FY"].ToString());
            dt = objService.GetTable("Usp_MasterBindData", objht);
            ddlBranch.DataTextField = "ShortCode";
            ddlBranch.DataValueField = "ID";
            ddlBranch.DataSource = dt;
            ddlBranch.DataBind();
            ddlSerachBranch.DataTextField = "ShortCode";
            ddlSerachBranch.DataValueField = "ID";
            ddlSerachBranch.DataSource = dt;
            ddlSerachBranch.DataBind();
            objService = null;
            objht = null;
            dt = null;
        }
        catch (System.Exception ex)
        {
            // The error is shown as a browser alert instead of in a label.
            ShowMessage(ex.Message);
        }
    }
    
    /// <summary>
    /// The button's caption chooses the action: "Save" inserts and "Update" changes the row in
    /// ViewState["ID"]. btnAddNew, btnReset and GetData set this caption. Each path also needs its
    /// own permission flag; otherwise the user sees Permission Denied.
    /// </summary>
    protected void btnSave_Click(object sender, System.EventArgs e)
    {
        lblMsg.Style.Add("display", "block");
        try
        {
            if (((btnSave.Text == "Save") 
                        && (ViewState["UADD"].ToString() == "True")))
            {
                WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
                System.Collections.Hashtable objht = new System.Collections.Hashtable();
                objht.Add("BranchID", ddlBranch.SelectedValue);
                objht.Add("Code", txtCode.Text.Trim());
                objht.Add("Description", txtDesc.Text.Trim());
                // Convert.ToInt32 throws on a blank or non-numeric order number. The catch below
                // then shows the exception message in lblMsg, and nothing is sent.
                objht.Add("OrderID", System.Convert.ToInt32(txtOrderID.Text.Trim()));
                objht.Add("IsWorking", ddlWorking.SelectedValue);
                objht.Add("DayType", ddlDayType.SelectedValue);
                objht.Add("UserID", Session["UserID"].ToString());
                objht.Add("Identity", "Insert");
                int result = objService.GetExecuteQuery("USP_mstAttSymbol", objht);
                // Any positive row count counts as success. Zero or less is reported as a
                // duplicate, so the procedure's return value is the only duplicate check made
                // here.
                if ((result > 0))
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss=\'alert\' aria-label=\'close\' runat=\'server\'>Close</a></div></div>";
                    grdShowSymbolDetails();
                }
                else
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Already Exists !!</h4><button class='popupclose btn btn-danger' data-dismiss=\'alert\' aria-label=\'close\' runat=\'server\'>Close</a></div></div>";
                }
                objService = null;
                objht = null;
            }
            else if (((btnSave.Text == "Update") 
                        && (ViewState["UEDIT"].ToString() == "True")))
            {
                lblMsg.Style.Add("display", "block");
                WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
                System.Collections.Hashtable objht = new System.Collections.Hashtable();
                // ViewState["ID"] is set by grdClassShow_RowCommand when Edit is clicked. Without
                // that it is null, Convert.ToInt32 gives 0, and the update targets ID 0.
                int ID = System.Convert.ToInt32(ViewState["ID"]);
                objht.Add("ID", ID);
                objht.Add("BranchID", ddlBranch.SelectedValue);
                objht.Add("Code", txtCode.Text.Trim());
                objht.Add("Description", txtDesc.Text.Trim());
                objht.Add("OrderID", System.Convert.ToInt32(txtOrderID.Text.Trim()));
                objht.Add("IsWorking", ddlWorking.SelectedValue);
                objht.Add("DayType", ddlDayType.SelectedValue);
                objht.Add("UserID", Session["UserID"].ToString());
                objht.Add("Identity", "Update");
                int result = objService.GetExecuteQuery("USP_mstAttSymbol", objht);
                if ((result > 0))
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss=\'alert\' aria-label=\'close\' runat=\'server\'>Close</a></div></div>";
                    grdShowSymbolDetails();
                }
                else
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Updated</h4><button class='popupclose btn btn-danger' data-dismiss=\'alert\' aria-label=\'close\' runat=\'server\'>Close</a></div></div>";
                }
                objService = null;
                objht = null;
            }
            else
            {
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss=\'alert\' aria-label=\'close\' runat=\'server\'>Close</a></div></div>";
            }
        }
        catch (System.Exception ex)
        {
            lblMsg.Text = ex.Message;
        }
    }
    
    /// <summary>
    /// Opens an empty form in insert mode. Reset also re-enables the branch list, which the edit
    /// path leaves disabled.
    /// </summary>
    protected void btnAddNew_Click(object sender, System.EventArgs e)
    {
        if ((ViewState["UADD"].ToString() == "True"))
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
            lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss=\'alert\' aria-label=\'close\' runat=\'server\'>Close</a></div></div>";
        }
    }
    
    /// <summary>
    /// Loads one page of rows for the selected search branch and working filter. A non-zero
    /// txtPageNo is used ahead of ViewState["PageNumber"]. The first returned row's "count" column
    /// gives the total record count, which btnGo_Click and imgNext_Click read back from
    /// ViewState["CountRecord"].
    /// </summary>
    private void grdShowSymbolDetails()
    {
        try
        {
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            System.Collections.Hashtable objht = new System.Collections.Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();
            objht.Add("BranchID", ddlSerachBranch.SelectedValue);
            objht.Add("Identity", "GridBind");
            // The null and "" checks repeat the string.Empty test. Together they keep blank and
            // "0" input off the typed page. A non-numeric entry throws in Convert.ToInt32, and the
            // catch shows its message.
            if (((txtPageNo.Text != null) 
                        && ((txtPageNo.Text != string.Empty) 
                        && ((txtPageNo.Text != "") 
                        && (txtPageNo.Text != "0")))))
            {
                objht.Add("PageNumber", System.Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                objht.Add("PageNumber", System.Convert.ToInt32(ViewState["PageNumber"]));
            }
            objht.Add("search", ddlIsWorkingSearch.SelectedValue);
            dt = objService.GetTable("USP_mstAttSymbol", objht);
            // An empty result is still bound so the grid clears, and the count is set to 0 so
            // later paging math divides zero.
            if ((dt.Rows.Count > 0))
            {
                grdClassShow.DataSource = dt;
                grdClassShow.DataBind();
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
            objService = null;
            objht = null;
            dt = null;
        }
        catch (System.Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }
    
    /// <summary>
    /// Edit and delete arrive as grid commands whose argument is the record ID. Edit shows the form
    /// without checking a flag here; saving the change still requires UEDIT in btnSave_Click.
    /// </summary>
    protected void grdClassShow_RowCommand(object sender, System.Web.UI.WebControls.GridViewCommandEventArgs e)
    {
        if ((e.CommandName == "Edites"))
        {
            lblErrorMsg.Style.Add("display", "none");
            lblMsg.Style.Add("display", "none");
            string ID = e.CommandArgument.ToString();
            ViewState["ID"] = ID;
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            GetData(System.Convert.ToInt32(ID));
            // The branch cannot change while editing; Reset re-enables the list.
            ddlBranch.Enabled = false;
        }
        if ((e.CommandName == "Deletes"))
        {
            // lblErrorMsg is made visible before the branch so that either the result or the
            // denial text shows.
            lblErrorMsg.Style.Add("display", "block");
            if ((ViewState["UDELETE"].ToString() == "True"))
            {
                string ID = e.CommandArgument.ToString();
                Delete(System.Convert.ToInt32(ID));
            }
            else
            {
                lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss=\'alert\' aria-label=\'close\' runat=\'server\'>Close</a></div></div>";
            }
        }
    }
    
    /// <summary>
    /// Loads one record into the form and switches the save button to "Update" only when a row
    /// comes back. It has no try/catch, so a service error, or a stored value missing from a
    /// dropdown's items when it is assigned to SelectedValue, reaches the caller unhandled.
    /// </summary>
    private void GetData(int ID)
    {
        WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
        System.Collections.Hashtable objht = new System.Collections.Hashtable();
        System.Data.DataTable dt = new System.Data.DataTable();
        objht.Add("BranchID", ddlSerachBranch.SelectedValue);
        objht.Add("ID", ID);
        objht.Add("Identity", "GetData");
        dt = objService.GetTable("USP_mstAttSymbol", objht);
        if ((dt.Rows.Count > 0))
        {
            ddlBranch.SelectedValue = dt.Rows[0]["BranchID"].ToString();
            ddlWorking.SelectedValue = dt.Rows[0]["IsWorking"].ToString();
            ddlDayType.SelectedValue = dt.Rows[0]["DayType"].ToString();
            txtCode.Text = dt.Rows[0]["Code"].ToString();
            txtDesc.Text = dt.Rows[0]["Description"].ToString();
            txtOrderID.Text = dt.Rows[0]["OrderID"].ToString();
            btnSave.Text = "Update";
        }
        objService = null;
        objht = null;
        dt = null;
    }
    
    /// <summary>
    /// Deletes by ID within the search branch, then rebinds the grid on success so the count and
    /// page refresh.
    /// </summary>
    private void Delete(int ID)
    {
        try
        {
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            System.Collections.Hashtable objht = new System.Collections.Hashtable();
            objht.Add("ID", ID);
            objht.Add("BranchID", ddlSerachBranch.SelectedValue);
            objht.Add("Identity", "Delete");
            int result = objService.GetExecuteQuery("USP_mstAttSymbol", objht);
            if ((result > 0))
            {
                lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss=\'alert\' aria-label=\'close\' runat=\'server\'>Close</a></div></div>";
                grdShowSymbolDetails();
            }
            else
            {
                lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Deleted</h4><button class='popupclose btn btn-danger' data-dismiss=\'alert\' aria-label=\'close\' runat=\'server\'>Close</a></div></div>";
            }
            objService = null;
            objht = null;
        }
        catch (System.Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }
    
    /// <summary>
    /// Resets the stored page to 1 and runs the "Search" action with the working filter. When the
    /// filter shows "Select", it falls back to the plain grid bind. A non-zero txtPageNo still
    /// takes precedence over the reset page.
    /// </summary>
    protected void ddlClassGroupSearch_SelectedIndexChanged(object sender, System.EventArgs e)
    {
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        try
        {
            ViewState["PageNumber"] = System.Convert.ToInt32("1");
            if ((ddlIsWorkingSearch.SelectedItem.Text.Trim() != "Select"))
            {
                WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
                System.Collections.Hashtable objht = new System.Collections.Hashtable();
                System.Data.DataTable dt = new System.Data.DataTable();
                objht.Add("Identity", "Search");
                objht.Add("BranchID", ddlSerachBranch.SelectedValue);
                if (((txtPageNo.Text != null) 
                            && ((txtPageNo.Text != string.Empty) 
                            && ((txtPageNo.Text != "") 
                            && (txtPageNo.Text != "0")))))
                {
                    objht.Add("PageNumber", System.Convert.ToInt32(txtPageNo.Text.Trim()));
                }
                else
                {
                    objht.Add("PageNumber", System.Convert.ToInt32(ViewState["PageNumber"]));
                }
                // Always true at this point, since the outer condition already rejected "Select".
                if ((ddlIsWorkingSearch.SelectedItem.Text.Trim() != "Select"))
                {
                    objht.Add("IsWorking", ddlIsWorkingSearch.SelectedValue);
                }
                dt = objService.GetTable("USP_mstAttSymbol", objht);
                if ((dt.Rows.Count > 0))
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
                objService = null;
                objht = null;
                dt = null;
            }
            else
            {
                grdShowSymbolDetails();
            }
        }
        catch (System.Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }
    
    /// <summary>
    /// Puts the form back into insert mode and hides both message labels.
    /// </summary>
    protected void btnReset_Click(object sender, System.EventArgs e)
    {
        lblMsg.Text = string.Empty;
        Reset();
        btnSave.Text = "Save";
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
    }
    
    /// <summary>
    /// Clears the text inputs and the working selection. Setting SelectedIndex to -1 leaves the
    /// DropDownList on its first item when it renders. The branch and day-type selections are not
    /// touched.
    /// </summary>
    private void Reset()
    {
        txtCode.Text = string.Empty;
        txtDesc.Text = string.Empty;
        txtOrderID.Text = string.Empty;
        ddlWorking.SelectedIndex = -1;
        ddlBranch.Enabled = true;
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
    }
    
    /// <summary>
    /// Jumps to a typed page, using a page size of 10. For example, 35 records give 3.5, rounded up
    /// to 4 pages: entering 4 loads page 4, while 5 is ignored without any message.
    /// </summary>
    protected void btnGo_Click(object sender, System.EventArgs e)
    {
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        try
        {
            if (((txtPageNo.Text != null) 
                        && ((txtPageNo.Text != string.Empty) 
                        && ((txtPageNo.Text != "") 
                        && (txtPageNo.Text != "0")))))
            {
                // ViewState["CountRecord"] holds the total from the last grid bind, so this limit
                // is only as current as that bind.
                double toalPageno = (System.Convert.ToDouble(ViewState["CountRecord"]) 
                            / System.Convert.ToDouble(10));
                double finalPageNo = System.Math.Ceiling(toalPageno);
                if ((finalPageNo >= System.Convert.ToInt32(txtPageNo.Text)))
                {
                    lblErrorMsg.Text = string.Empty;
                    ViewState["PageNumber"] = System.Convert.ToInt32(txtPageNo.Text);
                    grdShowSymbolDetails();
                }
            }
            else
            {
                lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Can\'t go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss=\'alert\' aria-label=\'close\' runat=\'server\'>Close</a></div></div>";
            }
        }
        catch (System.Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }
    
    /// <summary>
    /// Hides the form panels and clears and hides both message labels.
    /// </summary>
    protected void imgClose_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblMsg.Text = string.Empty;
        lblErrorMsg.Text = string.Empty;
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
    }
    
    /// <summary>
    /// A new branch starts again on page 1. txtPageNo is cleared so it cannot override that page.
    /// </summary>
    protected void ddlSerachBranch_SelectedIndexChanged(object sender, System.EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        grdShowSymbolDetails();
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
    }
    
    /// <summary>
    /// txtPageNo is cleared first so grdShowSymbolDetails uses the decremented ViewState page; page
    /// 1 is the lower bound.
    /// </summary>
    protected void imgPrev_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            if ((System.Convert.ToInt32(ViewState["PageNumber"]) > 1))
            {
                ViewState["PageNumber"] = (System.Convert.ToInt32(ViewState["PageNumber"]) - 1);
                grdShowSymbolDetails();
            }
        }
        catch (System.Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }
    
    /// <summary>
    /// The stored record count is divided by the current page number, rounded up, and the page
    /// advances only when that exceeds 10. For example, 35 records on page 2 give 17.5, rounded to
    /// 18, so it moves to page 3; on page 4 it gives 8.75, rounded to 9, so it stays put.
    /// </summary>
    protected void imgNext_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            double toalPageno = (System.Convert.ToDouble(ViewState["CountRecord"]) 
                        / System.Convert.ToDouble(ViewState["PageNumber"]));
            double finalPageNo = System.Math.Ceiling(toalPageno);
            if ((finalPageNo > 10))
            {
                ViewState["PageNumber"] = (System.Convert.ToInt32(ViewState["PageNumber"]) + 1);
                grdShowSymbolDetails();
            }
        }
        catch (System.Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }
    
    /// <summary>
    /// JavaScriptStringEncode escapes quotes and line breaks so the message cannot end the alert's
    /// string literal. The script runs on page load, including after an UpdatePanel postback,
    /// because it is registered through ScriptManager.
    /// </summary>
    private void ShowMessage(string msg)
    {
        string sb = ("alert(\'" 
                    + (System.Web.HttpUtility.JavaScriptStringEncode(msg) + "\');"));
        System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", sb, true);
    }
    
    /// <summary>
    /// Choosing anything other than "Yes" clears the day type selection; choosing "Yes" leaves it
    /// as it is.
    /// </summary>
    protected void ddlWorking_SelectedIndexChanged(object sender, System.EventArgs e)
    {
        if ((ddlWorking.SelectedValue != "Yes"))
        {
            ddlDayType.SelectedIndex = -1;
        }
    }
    /// <summary>
    /// Typed access to the current request's profile, cast to DefaultProfile.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    /// <summary>
    /// Returns the HttpApplication instance that is serving the current request.
    /// </summary>
    protected System.Web.HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }
}
