/*
 * Manages login accounts. On first load it sets the add, edit, delete, print and view rights in
 * ViewState, then fills the role, employee and branch lists and the paged user grid. Each data
 * call goes through WebService.SmsServicesClient with a Hashtable whose Identity entry selects the
 * branch of the stored procedure to run. Paging lives in ViewState PageNumber and CountRecord, and
 * GridUserBindLoad re-reads every filter on each call. One popup (the light and fade panels)
 * serves both insert and update, with btnSave's text choosing the mode. IsSelectedBranchBind must
 * run before either save so that the ticked branches are in IsCheckedVal.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;
using System.Data;

public partial class User : System.Web.UI.Page
{
    /// <summary>
    /// Holds the comma-separated branch keys that IsSelectedBranchBind builds and that both save
    /// methods send as BranchIDs. A new page instance is created for each request, so this starts
    /// empty on every postback.
    /// </summary>
    string IsCheckedVal = string.Empty;
    #region <<<<<  P A G E   L O A D  >>>>>
    /// <summary>
    /// All work requires Session UserID. Without it the user is redirected to the login page, and
    /// the true argument ends the current response.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            // Only the first load binds lists and sets rights. Postbacks rely on ViewState for the
            // page number and rights, and on control state for the bound lists.
            if (!IsPostBack)
            {
                // GridUserBindLoad falls back to this value whenever txtPageNo is blank or 0.
                this.ViewState["PageNumber"] = 1;
                AllContent.Visible = true;
                // The ToUpper comparison makes the user type check case-insensitive. Admins get
                // every right without a lookup. A type other than ADMIN or USER gets no rights and
                // no bound lists on first load.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                this.ViewState["UADD"] = "True";
                    this.ViewState["UDELETE"] = "True";
                    this.ViewState["UEDIT"] = "True";
                    this.ViewState["UPRINT"] = "True";
                    this.ViewState["UVIEW"] = "True";
                    // BindRole must run before GridUserBindLoad, because the grid query sends
                    // ddlRoleType.SelectedValue as RoleID. Right after binding, that value is the
                    // inserted Select row, whose ID is 0.
                    BindRole();
                    ddlBindEmployee();
                    GridUserBindLoad();
                    BindBranch();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // For a USER session, rights are resolved before anything is bound, so later
                    // handlers can read them from ViewState.
                    CheckPermission();
                    BindRole();
                    ddlBindEmployee();
                    GridUserBindLoad();
                    BindBranch();
                }
            }
        }
        else
        {
            Response.Redirect("~/Login.aspx", true);
        }
    }
    #endregion
    #region <<<<<<<<<<<<<<<<<  C H E C K   P E R M I S S I O N  >>>>>>>>>>>>>>>>>>>

    /// <summary>
    /// Looks up this session's rights for the Create Erp User menu. It copies the first row's UADD
    /// to UVIEW columns into ViewState as strings. Callers compare these with "True", so a bit
    /// column that renders as True grants the right and any other text denies it. If no row comes
    /// back, or any exception is thrown, every right is set to False and the exception text goes to
    /// lblMsg.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient objMenu = new WebService.SmsServicesClient();
            Hashtable hashMenu = new Hashtable();
            DataTable dtMenu = new DataTable();
            // Identity selects the CheckPermission branch of USP_login. The user is identified by
            // the name and password held in the session.
            hashMenu.Add("Identity", "CheckPermission");
            hashMenu.Add("UserName", Session["UserName"]);
            hashMenu.Add("Password", Session["Password"]);
            hashMenu.Add("MenuName", "Create Erp User");
            dtMenu = objMenu.GetTable("USP_login", hashMenu);
            if (dtMenu.Rows.Count > 0)
            {
                this.ViewState["UADD"] = dtMenu.Rows[0]["UADD"].ToString();
                this.ViewState["UDELETE"] = dtMenu.Rows[0]["UDELETE"].ToString();
                this.ViewState["UEDIT"] = dtMenu.Rows[0]["UEDIT"].ToString();
                this.ViewState["UPRINT"] = dtMenu.Rows[0]["UPRINT"].ToString();
                this.ViewState["UVIEW"] = dtMenu.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                this.ViewState["UADD"] = "False";
                this.ViewState["UDELETE"] = "False";
                this.ViewState["UEDIT"] = "False";
                this.ViewState["UPRINT"] = "False";
                this.ViewState["UVIEW"] = "False";
            }
            objMenu = null;
            hashMenu = null;
            dtMenu = null;
        }
        catch (Exception ex)
        {
            this.ViewState["UADD"] = "False";
            this.ViewState["UDELETE"] = "False";
            this.ViewState["UEDIT"] = "False";
            this.ViewState["UPRINT"] = "False";
            this.ViewState["UVIEW"] = "False";
            lblMsg.Text = ex.Message;
        }
    }

    #endregion
    #region <<<<<<<<<<<<<<<<<  B I N D   R O L E  >>>>>>>>>>>>>>>>>>>

    /// <summary>
    /// Fetches roles and binds the same table to both the popup's ddlRole and the grid filter
    /// ddlRoleType, after putting a Select row with ID 0 at the top. If no roles come back, neither
    /// list is rebound. This method has no try/catch, so a service error propagates to its caller.
    /// </summary>
    private void BindRole()
    {
        WebService.SmsServicesClient objUser = new WebService.SmsServicesClient();
        Hashtable hashUser = new Hashtable();
        DataTable dtUser = new DataTable();
        hashUser.Add("TableName", "UserRole");
        hashUser.Add("Identity", "BindRole");
        dtUser = objUser.GetTable("USP_mstUser", hashUser);
        if (dtUser.Rows.Count > 0)
        {
            // NewRow only creates a row with this table's columns. InsertAt puts it first, which
            // makes Select the default item in both lists.
            DataRow dr = dtUser.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            dtUser.Rows.InsertAt(dr, 0);
            ddlRole.DataSource = dtUser;
            ddlRole.DataTextField = "FullName";
            ddlRole.DataValueField = "ID";
            ddlRole.DataBind();

            ddlRoleType.DataSource = dtUser;
            ddlRoleType.DataTextField = "FullName";
            ddlRoleType.DataValueField = "ID";
            ddlRoleType.DataBind();

        }
        objUser = null;
        hashUser = null;
        dtUser = null;

    }

    /// <summary>
    /// Binds ddlEmployee from the BindddlEmp branch for new accounts. The NewRow result is never
    /// added to the table, so no Select row appears and the first employee is the default. Errors
    /// show as a browser alert through ShowMessage.
    /// </summary>
    private void ddlBindEmployee()
    {
        try
        {
            WebService.SmsServicesClient objUser = new WebService.SmsServicesClient();
            Hashtable hashUser = new Hashtable();
            DataTable dtUser = new DataTable();
            hashUser.Add("Identity", "BindddlEmp");
            dtUser = objUser.GetTable("USP_mstUser", hashUser);
            if (dtUser.Rows.Count > 0)
            {
                dtUser.NewRow();
                ddlEmployee.DataSource = dtUser;
                ddlEmployee.DataTextField = "EmpFullName";
                ddlEmployee.DataValueField = "ID";
                ddlEmployee.DataBind();
            }
            objUser = null;
            hashUser = null;
            dtUser = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }

    }
    #endregion
    /// <summary>
    /// Rebinds ddlEmployee from the BindddlUserEmp branch with a Select/0 row on top. GetData calls
    /// this before setting SelectedValue, so the employee being edited must be in this result; if
    /// not, the assignment throws and GetData's catch shows the alert.
    /// </summary>
    private void ddlBindUserEmployee()
    {
        try
        {
            WebService.SmsServicesClient objUser = new WebService.SmsServicesClient();
            Hashtable hashUser = new Hashtable();
            DataTable dtUser = new DataTable();
            hashUser.Add("Identity", "BindddlUserEmp");
            dtUser = objUser.GetTable("USP_mstUser", hashUser);
            if (dtUser.Rows.Count > 0)
            {
                DataRow dr = dtUser.NewRow();
                dr["EmpFullName"] = "Select";
                dr["ID"] = "0";
                dtUser.Rows.InsertAt(dr, 0);
                ddlEmployee.DataSource = dtUser;
                ddlEmployee.DataTextField = "EmpFullName";
                ddlEmployee.DataValueField = "ID";
                ddlEmployee.DataBind();
            }
            objUser = null;
            hashUser = null;
            dtUser = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    #region <<<<<<<<<<<<<<<<<<<<  B I N D  B R A N C H  >>>>>>>>>>>>>>>>>>>>>

    /// <summary>
    /// Fills gridBranch with the BindGridBranch result. An empty result binds null, which clears
    /// the old rows instead of leaving them in place. IsSelectedBranchBind later reads each row's
    /// chkChild box and first data key.
    /// </summary>
    private void BindBranch()
    {
        try
        {
            WebService.SmsServicesClient objUser = new WebService.SmsServicesClient();
            Hashtable hashBranch = new Hashtable();
            DataTable grdSource = new DataTable();
            hashBranch.Add("Identity", "BindGridBranch");
            grdSource = objUser.GetTable("USP_mstUser", hashBranch);
            if (grdSource.Rows.Count > 0)
            {
                gridBranch.DataSource = grdSource;
                gridBranch.DataBind();
            }
            else
            {
                gridBranch.DataSource = null;
                gridBranch.DataBind();
            }
            objUser = null;
            hashBranch = null;
            grdSource = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    #endregion
    #region <<<<<<<<<<<<<<<<<<<<<<<<  S E A R C H  >>>>>>>>>>>>>>>>>>>>>>>>>>

    /// <summary>
    /// Runs the Search branch, filtered by TxtSearch sent as UserName. Like GridUserBindLoad, it
    /// binds grdUser and stores the total, but it does not send the type, role or active filters.
    /// </summary>
    private void SearchGridUser()
    {
        WebService.SmsServicesClient objUser = new WebService.SmsServicesClient();
        Hashtable hashUser = new Hashtable();
        DataTable dtUser = new DataTable();
        hashUser.Add("Identity", "Search");
        int typedPage;
        // The page number is taken from txtPageNo only when the text is non-empty, is not "0" and
        // parses as an int. For example, 3 is sent as typed, while abc fails TryParse and falls
        // back to the ViewState page.
        if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0" && int.TryParse(txtPageNo.Text.Trim(), out typedPage))
        {
            hashUser.Add("PageNumber", typedPage);
        }
        else
        {
            hashUser.Add("PageNumber", Convert.ToInt32(this.ViewState["PageNumber"]));
        }
        hashUser.Add("UserId", Session["UserId"]);
        hashUser.Add("UserName", TxtSearch.Text);
        dtUser = objUser.GetTable("USP_mstUser", hashUser);
        if (dtUser.Rows.Count > 0)
        {
            grdUser.DataSource = dtUser;
            grdUser.DataBind();
            // The total record count is read from the Count column of the first returned row.
            // Paging uses it, not the number of rows bound on this page.
            lblRecordCount.Text = dtUser.Rows[0]["Count"].ToString();
            this.ViewState["CountRecord"] = dtUser.Rows[0]["count"];
        }
        else
        {
            grdUser.DataSource = null;
            grdUser.DataBind();
            lblRecordCount.Text = "0";
            // When no rows come back, CountRecord becomes 0, so btnNext and btnGo will not move to
            // another page.
            this.ViewState["CountRecord"] = 0;
        }
        objUser = null;
        hashUser = null;
        dtUser = null;
    }
    /// <summary>
    /// Search restarts at page 1 and clears the typed page before reloading. GridUserBindLoad is
    /// used, so the type, role and active filters still apply together with TxtSearch.
    /// </summary>
    protected void btnSearch_Click(object sender, ImageClickEventArgs e)
    {
        this.ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        GridUserBindLoad();
        lblShowMsg.Text = string.Empty;
        lblMsg.Text = string.Empty;
        lblShowMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
    }
    #endregion
    #region <<<<<<<<<<<<<<<<<B i n d  L o a d G r i d >>>>>>>>>>>>>>>>

    /// <summary>
    /// The grid refresh used after every filter change, paging step, save and delete. It sends the
    /// page number, the session user, the user type and role filters, the search text and the
    /// active state. It then binds grdUser and records the total in lblRecordCount and in ViewState
    /// CountRecord. Any failure, including page text that is not a number, shows an alert instead
    /// of throwing.
    /// </summary>
    protected void GridUserBindLoad()
    {
        try
        {
            WebService.SmsServicesClient objUser = new WebService.SmsServicesClient();
            Hashtable hashUser = new Hashtable();
            DataTable dtUser = new DataTable();
            hashUser.Add("Identity", "gridBind");
            // This check has no TryParse, so text such as abc throws in Convert.ToInt32 and ends
            // in the catch below with the grid unchanged.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                hashUser.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                // ViewState PageNumber is kept up to date by Page_Load, the Prev, Next and Go
                // buttons, and the filter handlers.
                hashUser.Add("PageNumber", Convert.ToInt32(this.ViewState["PageNumber"]));
            }

            hashUser.Add("UserID", Session["UserID"]);
            hashUser.Add("UserType2", ddlUserTyp.SelectedValue);
            hashUser.Add("RoleID", ddlRoleType.SelectedValue);
            hashUser.Add("UserName", TxtSearch.Text);
            // Only rbActive is read. Whenever it is unchecked, the query asks for inactive users
            // with the string false.
            if (rbActive.Checked == true)
            {
                hashUser.Add("Active", "true");
            }
            else
            {
                hashUser.Add("Active", "false");
            }
            dtUser = objUser.GetTable("USP_mstUser", hashUser);
            if (dtUser.Rows.Count > 0)
            {
                grdUser.DataSource = dtUser;
                grdUser.DataBind();
                lblRecordCount.Text = dtUser.Rows[0]["Count"].ToString();
                this.ViewState["CountRecord"] = dtUser.Rows[0]["count"];
            }
            else
            {
                grdUser.DataSource = null;
                grdUser.DataBind();
                lblRecordCount.Text = "0";
                this.ViewState["CountRecord"] = 0;
            }
            objUser = null;
            hashUser = null;
            dtUser = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }

    }
    #endregion
    #region <<<<<<<<<<<<<<<<<<<<<<  S A V E   &  U P D A T E  >>>>>>>>>>>>>>>>>>>>>

    /// <summary>
    /// One button handles both modes. Its text (Save or Update, set by hlnkAddNew_Click, GetData
    /// and Reset) together with the matching UADD or UEDIT right chooses the path; any other
    /// combination shows Permission Denied. Both paths refuse three reserved passwords and any
    /// password that equals the user name.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // The message label is made visible first, so that every outcome below, including the
        // early return, is displayed.
        lblMsg.Style.Add("display", "block");
        if (btnSave.Text == "Save" && this.ViewState["UADD"].ToString() == "True")
        {
            // The comparison uses uppercased text, so any mix of upper and lower case in the
            // listed values is refused. The return skips the grid refresh at the end of this
            // branch.
            if (txtPassword.Text.ToUpper() == "ADMIN" || txtPassword.Text.ToUpper() == "ADMIN123" || txtPassword.Text.ToUpper() == "ADMIN@123")
            {
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Please select different password!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                return;
            }
            else
            {
                // Also compared uppercased, so the user name ab and the password AB count as the
                // same and are refused.
                if (txtUsername.Text.ToUpper() != txtPassword.Text.ToUpper())
                {
                    SaveUserBranchAndRole();
                }
                else
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>User Name and Password can not be same!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
            // The grid is refreshed after every Save attempt except the reserved-password return,
            // even when the name check failed.
            GridUserBindLoad();
        }
        else if (btnSave.Text == "Update" && this.ViewState["UEDIT"].ToString() == "True")
        {
            // The Update branch does not refresh the grid here. UpdateUserBranchAndRoleP does
            // that, and only on success.
            lblMsg.Style.Add("display", "block");
            if (txtPassword.Text.ToUpper() == "ADMIN" || txtPassword.Text.ToUpper() == "ADMIN123" || txtPassword.Text.ToUpper() == "ADMIN@123")
            {
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Please select different password!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            else
            {
                if (txtUsername.Text.ToUpper() != txtPassword.Text.ToUpper())
                {
                    UpdateUserBranchAndRoleP();
                }
                else
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>User Name and Password can not be same!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }

            }
        }
        else
        {
            lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }

    }
    /// <summary>
    /// Builds the insert payload from the popup. IsSelectedBranchBind runs first because
    /// IsCheckedVal must be filled before it is added as BranchIDs. The active radio and each
    /// module checkbox are sent as 1 or 0, and the Insert branch runs. A positive result from
    /// GetExecuteQuery counts as saved and refreshes the grid; any other result shows Record Not
    /// Saved.
    /// </summary>
    private void SaveUserBranchAndRole()
    {
        IsSelectedBranchBind();
        WebService.SmsServicesClient objUser = new WebService.SmsServicesClient();
        Hashtable hashUser = new Hashtable();
        hashUser.Add("UserName", txtUsername.Text.Trim());
        hashUser.Add("UserType", ddlUserType.SelectedValue);
        hashUser.Add("Pswd", txtPassword.Text.Trim());
        // The same selected employee value is sent as both USERID and EmpID. Convert.ToInt32
        // requires ddlEmployee to have a numeric selected value.
        hashUser.Add("USERID", Convert.ToInt32(ddlEmployee.SelectedValue));
        hashUser.Add("EmpID", Convert.ToInt32(ddlEmployee.SelectedValue));
        hashUser.Add("RoleID", ddlRole.SelectedValue);
        if (rbUserActive.Checked == true)
        {
            hashUser.Add("Active", 1);
        }
        else
        {
            hashUser.Add("Active", 0);
        }
        if (chkFrontDesk.Checked == true)
        {
            hashUser.Add("FrontDesk", 1);
        }
        else
        {
            hashUser.Add("FrontDesk", 0);
        }
        if (chkInventory.Checked == true)
        {
            hashUser.Add("Inventory", 1);
        }
        else
        {
            hashUser.Add("Inventory", 0);
        }
        if (chkLibrary.Checked == true)
        {
            hashUser.Add("Library", 1);
        }
        else
        {
            hashUser.Add("Library", 0);
        }
        if (chkPayroll.Checked == true)
        {
            hashUser.Add("Payroll", 1);
        }
        else
        {
            hashUser.Add("Payroll", 0);
        }
        if (chkResult.Checked == true)
        {
            hashUser.Add("Result", 1);
        }
        else
        {
            hashUser.Add("Result", 0);
        }
        if (chkTimeTable.Checked == true)
        {
            hashUser.Add("TimeTable", 1);
        }
        else
        {
            hashUser.Add("TimeTable", 0);
        }
        if (chkAttendance.Checked == true)
        {
            hashUser.Add("Attendance", 1);
        }
        else
        {
            hashUser.Add("Attendance", 0);
        }
        // An empty string is sent when no branch row is ticked.
        hashUser.Add("BranchIDs", IsCheckedVal);
        hashUser.Add("Identity", "Insert");
        // Only a return value above zero is treated as success.
        int res = objUser.GetExecuteQuery("USP_mstUser", hashUser);
        if (res > 0)
        {
            lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            GridUserBindLoad();
        }
        else
        {
            lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Saved !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        objUser = null;
        hashUser = null;
    }
    /// <summary>
    /// Sends the same payload as SaveUserBranchAndRole but with Identity Update. Every field is
    /// therefore sent again from the form, including the text in txtPassword and the full list of
    /// ticked branches. Success shows a message and refreshes the grid; otherwise Record Not
    /// Updated is shown.
    /// </summary>
    private void UpdateUserBranchAndRoleP()
    {
        IsSelectedBranchBind();
        WebService.SmsServicesClient objUser = new WebService.SmsServicesClient();
        Hashtable hashUser = new Hashtable();
        hashUser.Add("UserName", txtUsername.Text.Trim());
        hashUser.Add("UserType", ddlUserType.SelectedValue);
        hashUser.Add("Pswd", txtPassword.Text.Trim());
        hashUser.Add("USERID", Convert.ToInt32(ddlEmployee.SelectedValue));
        hashUser.Add("EmpID", Convert.ToInt32(ddlEmployee.SelectedValue));
        hashUser.Add("RoleID", ddlRole.SelectedValue);
        if (rbUserActive.Checked == true)
        {
            hashUser.Add("Active", 1);
        }
        else
        {
            hashUser.Add("Active", 0);
        }
        if (chkFrontDesk.Checked == true)
        {
            hashUser.Add("FrontDesk", 1);
        }
        else
        {
            hashUser.Add("FrontDesk", 0);
        }
        if (chkInventory.Checked == true)
        {
            hashUser.Add("Inventory", 1);
        }
        else
        {
            hashUser.Add("Inventory", 0);
        }
        if (chkLibrary.Checked == true)
        {
            hashUser.Add("Library", 1);
        }
        else
        {
            hashUser.Add("Library", 0);
        }
        if (chkPayroll.Checked == true)
        {
            hashUser.Add("Payroll", 1);
        }
        else
        {
            hashUser.Add("Payroll", 0);
        }
        if (chkResult.Checked == true)
        {
            hashUser.Add("Result", 1);
        }
        else
        {
            hashUser.Add("Result", 0);
        }
        if (chkTimeTable.Checked == true)
        {
            hashUser.Add("TimeTable", 1);
        }
        else
        {
            hashUser.Add("TimeTable", 0);
        }
        if (chkAttendance.Checked == true)
        {
            hashUser.Add("Attendance", 1);
        }
        else
        {
            hashUser.Add("Attendance", 0);
        }
        // The branch list replaces nothing on this side. It is passed as one comma-separated
        // string, or as an empty string when no box is ticked.
        hashUser.Add("BranchIDs", IsCheckedVal);
        hashUser.Add("Identity", "Update");
        int res = objUser.GetExecuteQuery("USP_MstUser", hashUser);
        if (res > 0)
        {
            lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            GridUserBindLoad();
        }
        else
        {
            lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Updated !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        objUser = null;
        hashUser = null;
    }
    #endregion

    #region <<<<<<<<<<<<<<<<<<<<<<<<  R O W   C O M M A N D  >>>>>>>>>>>>>>>>>>>>>>>>>>>

    /// <summary>
    /// Handles the grid's Edits and Deletes commands. CommandArgument carries the record ID that is
    /// passed to GetData or Delete.
    /// </summary>
    protected void grdUser_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edits")
        {
            lblShowMsg.Style.Add("display", "none");   //Server Message
            string id = e.CommandArgument.ToString();
            // The edited ID is kept in ViewState EmpID so it can be compared with the session user
            // below.
            this.ViewState["EmpID"] = id;
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            // Non-admins may change the user name, and the password only on their own record; the
            // session UserID and the row ID are compared as uppercased strings. When they match,
            // txtPassword keeps its current Enabled state, which Reset sets to true.
            if (Session["UserType"].ToString().ToUpper() != "ADMIN")
            {
                if (Session["UserID"].ToString().ToUpper() != this.ViewState["EmpID"].ToString().ToUpper())
                {
                    txtPassword.Enabled = false;
                    txtUsername.Enabled = true;
                }
                ddlEmployee.Enabled = false;
                ddlUserType.Enabled = false;
                txtUsername.Enabled = true;
                ddlRole.Enabled = false;
                rbUserActive.Enabled = false;
                rbUserDeActive.Enabled = false;
                chkFrontDesk.Enabled = false;
                chkInventory.Enabled = false;
                chkLibrary.Enabled = false;
                chkPayroll.Enabled = false;
                chkResult.Enabled = false;
            }
            else
            {
                // Admins can change everything except which employee the account belongs to.
                ddlEmployee.Enabled = false;
                txtUsername.Enabled = true;
            }
            // GetData runs after the enable and disable settings, so it only fills values. It also
            // switches btnSave to Update.
            GetData(Convert.ToInt32(id));
        }
        if (e.CommandName == "Deletes")
        {
            lblShowMsg.Style.Add("display", "block");  //Server Message
            // Both conditions must hold, so a USER session is denied even when UDELETE is True.
            if (this.ViewState["UDELETE"].ToString() == "True" && Session["UserType"].ToString().ToUpper() == "ADMIN")
            {
                string id = e.CommandArgument.ToString();
                this.ViewState["ID"] = id;
                // This stops the signed-in account from deleting itself. The row ID and the
                // session UserID must match as text, ignoring case.
                if (Session["UserID"].ToString().ToUpper() == this.ViewState["ID"].ToString().ToUpper())
                {
                    lblErrorSearch.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>You can not Delete Logged In User!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                else
                {
                    Delete(Convert.ToInt32(id));
                }
            }
            else
            {
                lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }
    #endregion
    #region <<<<<<<<<<<<<<<<<<<<<<<  G E T   D A T A  >>>>>>>>>>>>>>>>>>>>>>>>>>>>
    /// <summary>
    /// Loads one account through the Edit branch of GetDataset. The first row of table 0 fills the
    /// popup fields and checkboxes, and table 1 supplies the branch grid. The employee list is
    /// rebound first so that SelectedValue can find the employee. btnSave is set to Update before
    /// the fetch, so it reads Update even if no row comes back or an error is shown.
    /// </summary>
    private void GetData(int EmpID)
    {
        try
        {
            ddlBindUserEmployee();
            btnSave.Text = "Update";
            WebService.SmsServicesClient objUser = new WebService.SmsServicesClient();
            Hashtable hashUser = new Hashtable();
            DataSet dtUser = new DataSet();
            hashUser.Add("EmpID", EmpID);
            hashUser.Add("Identity", "Edit");
            dtUser = objUser.GetDataset("USP_MstUser", hashUser);
            if (dtUser.Tables[0].Rows.Count > 0)
            {
                // Each SelectedValue assignment throws if the value is not in its list; the catch
                // below turns that into an alert.
                ddlEmployee.SelectedValue = dtUser.Tables[0].Rows[0]["EmpID"].ToString();
                ddlUserType.SelectedValue = dtUser.Tables[0].Rows[0]["UserType"].ToString();
                txtPassword.Text = dtUser.Tables[0].Rows[0]["PSWD"].ToString();
                txtUsername.Text = dtUser.Tables[0].Rows[0]["UserName"].ToString();
                ddlRole.SelectedValue = dtUser.Tables[0].Rows[0]["RoleID"].ToString();
                // Flag columns are compared with the text True. Any other value, including DBNull,
                // which converts to an empty string, leaves the box unchecked.
                if (dtUser.Tables[0].Rows[0]["Active"].ToString() == "True")
                {
                    rbUserActive.Checked = true;
                    rbUserDeActive.Checked = false;
                }
                else
                {
                    rbUserDeActive.Checked = true;
                    rbUserActive.Checked = false;
                }
                if (dtUser.Tables[0].Rows[0]["FrontDesk"].ToString() == "True")
                {
                    chkFrontDesk.Checked = true;
                }
                else { chkFrontDesk.Checked = false; }
                if (dtUser.Tables[0].Rows[0]["Result"].ToString() == "True")
                {
                    chkResult.Checked = true;
                }
                else { chkResult.Checked = false; }

                if (dtUser.Tables[0].Rows[0]["Library"].ToString() == "True")
                {
                    chkLibrary.Checked = true;
                }
                else
                {
                    chkLibrary.Checked = false;
                }
                if (dtUser.Tables[0].Rows[0]["Payroll"].ToString() == "True")
                {
                    chkPayroll.Checked = true;
                }
                else
                {
                    chkPayroll.Checked = false;
                }
                if (dtUser.Tables[0].Rows[0]["TimeTable"].ToString() == "True")
                {
                    chkTimeTable.Checked = true;
                }
                else
                {
                    chkTimeTable.Checked = false;
                }
                if (dtUser.Tables[0].Rows[0]["Attendance"].ToString() == "True")
                {
                    chkAttendance.Checked = true;
                }
                else
                {
                    chkAttendance.Checked = false;
                }
                if (dtUser.Tables[0].Rows[0]["Inventory"].ToString() == "True")
                {
                    chkInventory.Checked = true;
                }
                else
                {
                    chkInventory.Checked = false;
                }
                // If the account has branch rows, they become the grid's contents; otherwise the
                // full list from BindBranch is bound.
                if (dtUser.Tables[1].Rows.Count > 0)
                {
                    gridBranch.DataSource = dtUser.Tables[1];
                    gridBranch.DataBind();
                }
                else
                {
                    BindBranch();
                }
            }
            objUser = null;
            hashUser = null;
            dtUser = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    #endregion
    #region <<<<<<<<<<<<<<<<<<<<<<<  D E L E T E  >>>>>>>>>>>>>>>>>>>>>>
    /// <summary>
    /// Runs the Delete branch for one ID. A result of zero or less shows the Record Used message in
    /// lblShowMsg. The grid is refreshed in either case, so the current page reflects the outcome.
    /// </summary>
    private void Delete(int ID)
    {
        WebService.SmsServicesClient objUser = new WebService.SmsServicesClient();
        Hashtable hashUser = new Hashtable();
        DataTable dtUser = new DataTable();
        hashUser.Add("ID", ID);
        hashUser.Add("Identity", "Delete");
        int res = objUser.GetExecuteQuery("USP_MstUser", hashUser);
        if (res > 0)
        {
            lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale5' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        else
        {
            lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error5' class='well'><h4>Record Used !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

        }
        objUser = null;
        hashUser = null;
        GridUserBindLoad();
    }
    #endregion

    /// <summary>
    /// Opens the popup in Save mode only when UADD is True. It rebinds employees without a
    /// placeholder and re-enables fields an earlier edit may have locked. Reset runs last, clearing
    /// text, checkboxes and selections and setting btnSave back to Save.
    /// </summary>
    protected void hlnkAddNew_Click(object sender, EventArgs e)
    {
        if (this.ViewState["UADD"].ToString() == "True")
        {
            ddlBindEmployee();
            ddlEmployee.Enabled = true;
            ddlUserType.Enabled = true;
            txtUsername.Enabled = true;
            rbUserActive.Enabled = true;
            rbUserDeActive.Enabled = true;
            btnSave.Text = "Save";
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            Reset();
        }
        else
        {
            lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    #region <<<<<<<<<<<<<<<<<<<<<<  C L O S E   P O P U P  >>>>>>>>>>>>>>>>>>>>>>>

    /// <summary>
    /// Hides the popup and its messages, then calls Reset so the next opening starts blank and with
    /// all fields enabled.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblMsg.Text = string.Empty;
        lblShowMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        Reset();
    }
    #endregion
    /// <summary>
    /// Returns the popup to Save mode. It clears the text fields and TxtSearch, re-enables locked
    /// controls, unchecks every module box, clears list selections and unticks each chkChild in
    /// gridBranch. Clearing TxtSearch changes the next GridUserBindLoad filter, but Reset does not
    /// rebind the grid itself.
    /// </summary>
    private void Reset()
    {
        txtUsername.Text = string.Empty;
        txtPassword.Text = string.Empty;
        lblMsg.Text = string.Empty;
        lblMsg.Style.Add("display", "none");
        TxtSearch.Text = string.Empty;

        txtUsername.Enabled = true;
        rbUserActive.Enabled = true;
        rbUserDeActive.Enabled = true;
        txtPassword.Enabled = true;
        ddlRole.Enabled = true;
        chkFrontDesk.Enabled = true;
        chkInventory.Enabled = true;
        chkLibrary.Enabled = true;
        chkPayroll.Enabled = true;
        chkResult.Enabled = true;
        chkFrontDesk.Checked = false;
        chkInventory.Checked = false;
        chkLibrary.Checked = false;
        chkPayroll.Checked = false;
        chkResult.Checked = false;
        chkTimeTable.Checked = false;
        chkAttendance.Checked = false;
        // SelectedIndex -1 clears the selection, so the list shows its first item again.
        ddlEmployee.SelectedIndex = -1;
        btnSave.Text = "Save";
        ddlEmployee.Enabled = true;
        ddlUserType.Enabled = true;
        lblErrorSearch.Text = string.Empty;
        ddlUserType.SelectedIndex = -1;
        ddlRole.SelectedIndex = -1;
        foreach (GridViewRow row in gridBranch.Rows)    //Resetting the Check box in Branch Grid
        {
            CheckBox cbx = (CheckBox)row.FindControl("chkChild");

            // Rows that have no chkChild control are skipped.
            if (cbx != null)
                cbx.Checked = false;
        }
    }

    /// <summary>
    /// Clears the popup through Reset and also hides the message labels that Reset does not touch.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        Reset();
        lblShowMsg.Text = string.Empty;
        lblMsg.Text = string.Empty;
        lblShowMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Moves back one page, unless already on page 1. The typed page is cleared first so that
    /// GridUserBindLoad uses the ViewState number.
    /// </summary>
    protected void btnPrev_Click(object sender, EventArgs e)
    {
        lblShowMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(this.ViewState["PageNumber"]) > 1)
            {
                this.ViewState["PageNumber"] = Convert.ToInt32(this.ViewState["PageNumber"]) - 1;
                GridUserBindLoad();
            }
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    protected void btnNext_Click(object sender, EventArgs e)
    {
        lblShowMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            // Divides the total records by the current page number, rounds up, and advances only
            // while the result is above 10. Example with 35 records: page 1 gives 35, so page 2
            // loads; page 3 gives 11.67, rounded to 12, so page 4 loads; page 4 gives 8.75,
            // rounded to 9, so the page stays. A missing CountRecord converts to 0 and never
            // advances.
            double range = Convert.ToDouble(this.ViewState["CountRecord"]) / (Convert.ToDouble(this.ViewState["PageNumber"]));
            double range1 = Math.Ceiling(range);
            if (range1 > 10)
            {
                this.ViewState["PageNumber"] = Convert.ToInt32(this.ViewState["PageNumber"]) + 1;
                GridUserBindLoad();
            }
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Jumps to the typed page if it is not beyond the page count, which is the total records
    /// divided by 10 and rounded up. Example: 25 records give 3 pages, so 3 loads and 4 quietly
    /// does nothing. Text that is not a number throws in Convert.ToInt32, and the exception message
    /// is shown in lblShowMsg.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        lblShowMsg.Style.Add("display", "block");
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                double range = Convert.ToDouble(this.ViewState["CountRecord"]) / 10;
                double range1 = Math.Ceiling(range);
                // With 0 records the page count is 0, so no positive page number is accepted.
                if (range1 >= Convert.ToInt32(txtPageNo.Text))
                {
                    this.ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    GridUserBindLoad();
                }
            }
            else
            {
                lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }

        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }

    #region <<<<<<<<<<<<<<<<<  S H O W    M E S S A G E  >>>>>>>>>>>>>>>>>>

    /// <summary>
    /// Shows msg as a browser alert when the page is next rendered. JavaScriptStringEncode escapes
    /// quotes and line breaks, so the text stays inside the single-quoted literal. The fixed key
    /// Confirmation means only one such script is registered per request, even if ShowMessage is
    /// called more than once.
    /// </summary>
    private void ShowMessage(string msg)
    {
        string s = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", s, true);
    }
    #endregion
    #region <<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<   CheckBox  Branch  >>>>>>>>>>>>>>>>>>>>>>>>>>

    /// <summary>
    /// Appends the first data key of every row whose chkChild is checked, each followed by a comma,
    /// then removes the text from the last comma onward. Example: ticking rows with keys 2 and 5
    /// builds "2,5," and trims it to "2,5". With nothing ticked, IsCheckedVal stays empty and the
    /// trim is skipped.
    /// </summary>
    private void IsSelectedBranchBind()
    {
        foreach (GridViewRow grdSource in gridBranch.Rows)
        {
            CheckBox chk = (CheckBox)grdSource.FindControl("chkChild");

            if (chk.Checked == true)
            {
                IsCheckedVal = this.IsCheckedVal + gridBranch.DataKeys[grdSource.RowIndex].Values[0].ToString() + ",";
            }
        }

        if (IsCheckedVal != "")
        {
            IsCheckedVal = IsCheckedVal.Remove(IsCheckedVal.LastIndexOf(','));
        }
    }
    #endregion
    /// <summary>
    /// A filter change restarts paging at page 1 and clears the typed page before rebinding, so the
    /// reload begins at the first page of the new result.
    /// </summary>
    protected void ddlUserTyp_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;

        GridUserBindLoad();
        lblShowMsg.Text = string.Empty;
        lblMsg.Text = string.Empty;
        lblShowMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Applies the same page reset for the role filter before rebinding with the new RoleID.
    /// </summary>
    protected void ddlRoleType_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        GridUserBindLoad();
        lblShowMsg.Text = string.Empty;
        lblMsg.Text = string.Empty;
        lblShowMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Toggling the active filter rebinds without resetting PageNumber, so the current page number
    /// is kept under the new filter.
    /// </summary>
    protected void rbActive_CheckedChanged(object sender, EventArgs e)
    {
        GridUserBindLoad();
        lblShowMsg.Text = string.Empty;
        lblMsg.Text = string.Empty;
        lblShowMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// GridUserBindLoad reads only rbActive.Checked. Choosing this option therefore lists inactive
    /// users only once rbActive is no longer checked.
    /// </summary>
    protected void rbDeactive_CheckedChanged(object sender, EventArgs e)
    {
        GridUserBindLoad();
        lblShowMsg.Text = string.Empty;
        lblMsg.Text = string.Empty;
        lblShowMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
    }
}
