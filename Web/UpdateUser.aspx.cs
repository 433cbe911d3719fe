/*
 * The page code-behind lets a logged-in user filter employee records by branch, department,
 * designation and an update item, list them from a web service in grdMain, and write per-row
 * changes back. Page_Load checks the session, stores five permission flags in ViewState ("True"
 * for ADMIN, or fetched by CheckPermission for USER), and fills the filter dropdowns once, on the
 * first load. Selection-change handlers call BindMainGrd, which queries USP_UpdateEmployeeDetail
 * and then, through chkselect, switches each row between a checkbox and a text box.
 * btnUpdate_Click then walks the grid rows and sends one stored-procedure call per row, gated by
 * the UEDIT flag set at load. Every service call passes a Hashtable of named parameters, and its
 * "Identity" entry picks the operation inside the procedure.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Collections;

public partial class UpdateUser : System.Web.UI.Page
{
    /// <summary>
    /// Holds the value returned by the most recent GetExecuteQuery in btnUpdate_Click. A new page
    /// instance serves each request, so it starts at 0, and a click that sends no call reads as
    /// "not updated".
    /// </summary>
    private int i;
    /// <summary>
    /// Overwritten for each row in the UserActive branch of btnUpdate_Click with that row's first
    /// DataKeys value, before it is sent as the ID parameter.
    /// </summary>
    private string AdmissionID = string.Empty;

    /// <summary>
    /// Runs on every request, but all setup happens only on the first GET. On postbacks the
    /// permission flags and dropdown contents come back from ViewState, so the services are not
    /// called again here.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Both users and admins must have UserID in the session. Without it the request goes to
        // the login page.
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                ViewState["PageNumber"] = 1;
                // UserType must be in the session whenever UserID is. A value other than ADMIN or
                // USER (compared after upper-casing, so "admin" also matches) sets no flags and
                // binds no dropdowns.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    // Admins skip the service lookup and get every flag as the exact string
                    // "True". Later checks such as the one in btnUpdate_Click compare against that
                    // string, so "true" or "1" would not grant access.
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    this.AllContent.Visible = true;
                    // BindGroup runs last and fills ddlCriteria. That list stays until a later
                    // handler, such as BindRole for the UserActive item, replaces it.
                    BindBranch();
                    BindDept();
                    BindDesig();
                    BindGroup();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // Fills the same five ViewState flags from the service, using the session's
                    // credentials.
                    CheckPermission();
                    // This relies on CheckPermission having stored UVIEW. It stores it on its
                    // success, empty-result and exception paths.
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        // Users with view permission get the same visible content and dropdown
                        // bindings as admins.
                        AllContent.Visible = true;
                        BindBranch();
                        BindDept();
                        BindDesig();
                        BindGroup();
                    }
                    else
                    {   this.lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error2' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
            }
        }
        else
        {
            // Passing true ends the response here, so no postback event handler runs after the
            // redirect.
            Response.Redirect("~/Login.aspx", true);
        }
    }

    #region Method

    #region Check Permission

    /// <summary>
    /// Method to check permission wrt username and password
    /// </summary>
    private void CheckPermission()
    {
        // Sends the session user name and password, plus the fixed menu name "Update User", to
        // USP_login with the CheckPermission identity. It copies the first returned row's UADD,
        // UDELETE, UEDIT, UPRINT and UVIEW columns into ViewState as text. Only text equal to
        // "True" grants a right later on.
        try
        {
            WebService.SmsServicesClient objSmsServicesClient = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "CheckPermission");
            // The session values are passed as objects, not strings, so a missing entry is sent as
            // null rather than throwing here.
            ht.Add("UserName", Session["UserName"]);
            ht.Add("Password", Session["Password"]);
            ht.Add("MenuName", "Update User");
            dt = objSmsServicesClient.GetTable("USP_login", ht);
            // Only the first row is read. Any further rows returned for the same menu are ignored.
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
                // An empty result denies every right, so the page stays hidden for this user.
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";
            }
            objSmsServicesClient = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            // Any failure, whether creating the client, calling the service or reading a column,
            // also denies every right and shows the exception text in the search message label.
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            this.lblSearchMeassage.Text = ex.Message;
        }
    }

    #endregion

    #region Bind DropDownList

    #region BindMaster
    /// <summary>
    /// Method for bind Branch DropDownList
    /// </summary>
    private void BindBranch()
    {
        // Fills ddlBranch with ShortCode as the text and ID as the value, filtered by the
        // session's user and financial year. No "Select" row is added, so the first returned
        // branch is selected by default and is what BindMainGrd sends as BranchID.
        try
        {
            WebService.SmsServicesClient objSmsServicesClient = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "BindBranch");
            // ToString throws when either session entry is missing. The catch then shows the
            // message and leaves ddlBranch empty.
            ht.Add("UserID", Session["Userid"].ToString());
            ht.Add("FY", Session["FY"].ToString());
            dt = objSmsServicesClient.GetTable("Usp_MasterBindData", ht);
            this.ddlBranch.DataTextField = "ShortCode";
            this.ddlBranch.DataValueField = "ID";
            this.ddlBranch.DataSource = dt;
            this.ddlBranch.DataBind();
            objSmsServicesClient = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            this.lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Method for bind Department DropDownList
    /// </summary>
    private void BindDept()
    {
        // Asks Usp_MasterBindData for the Department master list and binds FullName as the text
        // and ID as the value. A "Select" row with value "0" is placed first, so the list opens on
        // that placeholder and BindMainGrd sends "0" until a real department is picked.
        try
        {
            WebService.SmsServicesClient objSmsServicesClient = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "Department");
            dt = objSmsServicesClient.GetTable("Usp_MasterBindData", ht);
            // NewRow uses the returned table's schema. If the result has no FullName or ID column,
            // the assignment throws and the catch shows the message instead of binding.
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            // InsertAt(…, 0) puts the placeholder ahead of all returned rows. For example, rows
            // [Sales, Accounts] become [Select, Sales, Accounts].
            dt.Rows.InsertAt(dr, 0);
            this.DDLdepartment.DataSource = dt;
            this.DDLdepartment.DataTextField = "FullName";
            this.DDLdepartment.DataValueField = "ID";
            this.DDLdepartment.DataBind();
            objSmsServicesClient = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            this.lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Method for bind Designation DropDownList
    /// </summary>
    private void BindDesig()
    {
        // Same pattern as BindDept for the Designation master list, bound into DDldesig with a
        // leading "Select"/"0" item.
        try
        {
            WebService.SmsServicesClient objSmsServicesClient = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "Designation");
            dt = objSmsServicesClient.GetTable("Usp_MasterBindData", ht);
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);
            this.DDldesig.DataSource = dt;
            this.DDldesig.DataTextField = "FullName";
            this.DDldesig.DataValueField = "ID";
            this.DDldesig.DataBind();
            objSmsServicesClient = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            this.lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Method for bind MINORITY DropDownList
    /// </summary>
    private void MINORITY()
    {
        // Uses the MINORITY identity against the Category table. The result must have a Name
        // column, not FullName, and it is bound into ddlCriteria with a leading "Select" item.
        try
        {
            WebService.SmsServicesClient objSmsServicesClient = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "MINORITY");
            ht.Add("TableName", "Category");
            dt = objSmsServicesClient.GetTable("Usp_MasterBindData", ht);
            DataRow dr = dt.NewRow();
            dr["Name"] = "Select";
            // An integer 0 is assigned here. The DataRow converts it to the ID column's type, so a
            // string column stores "0".
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            this.ddlCriteria.DataSource = dt;
            this.ddlCriteria.DataTextField = "Name";
            this.ddlCriteria.DataValueField = "ID";
            this.ddlCriteria.DataBind();
            objSmsServicesClient = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            this.lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Method for bind Group DropDownList
    /// </summary>
    private void BindGroup()
    {
        // Loads the Group master list into ddlCriteria, the shared criteria dropdown, not into a
        // dedicated control. Whichever bind method runs last decides what ddlCriteria offers.
        try
        {
            WebService.SmsServicesClient objSmsServicesClient = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "Group");
            dt = objSmsServicesClient.GetTable("Usp_MasterBindData", ht);
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);
            this.ddlCriteria.DataSource = dt;
            this.ddlCriteria.DataTextField = "FullName";
            this.ddlCriteria.DataValueField = "ID";
            this.ddlCriteria.DataBind();
            objSmsServicesClient = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            this.lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Method for Bind Admission Status
    /// </summary>
    private void BindApp()
    {
        // Builds a fixed three-item list, with no service call: Select=0, Active=1, Deactive=2.
        // DataTextField and DataValueField name the ListItem properties Text and Value.
        List<ListItem> AractiveList = new List<ListItem>();
        AractiveList.Add(new ListItem { Text = "Select", Value = "0" });
        AractiveList.Add(new ListItem { Text = "Active", Value = "1" });
        AractiveList.Add(new ListItem { Text = "Deactive", Value = "2" });
        this.ddlCriteria.DataSource = AractiveList;
        this.ddlCriteria.DataTextField = "Text";
        this.ddlCriteria.DataValueField = "Value";
        this.ddlCriteria.DataBind();
    }

    /// <summary>
    /// Method for bind Category DropDownList
    /// </summary>
    private void BindCategory()
    {
        // Same pattern as BindGroup for the Category master list. It rebinds ddlCriteria and
        // replaces any items it held before.
        try
        {
            WebService.SmsServicesClient objSmsServicesClient = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "Category");
            dt = objSmsServicesClient.GetTable("Usp_MasterBindData", ht);
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            this.ddlCriteria.DataSource = dt;
            this.ddlCriteria.DataTextField = "FullName";
            this.ddlCriteria.DataValueField = "ID";
            this.ddlCriteria.DataBind();
            objSmsServicesClient = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            this.lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Method to bind bank
    /// </summary>
    private void BindBank()
    {
        // Same pattern for the "bank" master list, again rebinding ddlCriteria with a leading
        // "Select"/0 item.
        try
        {
            WebService.SmsServicesClient objSmsServicesClient = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "bank");
            dt = objSmsServicesClient.GetTable("Usp_MasterBindData", ht);
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            this.ddlCriteria.DataSource = dt;
            this.ddlCriteria.DataTextField = "FullName";
            this.ddlCriteria.DataValueField = "ID";
            this.ddlCriteria.DataBind();
            objSmsServicesClient = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            this.lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Method for bind Semester DropDownList
    /// </summary>
    private void BindSemester()
    {
        // Same pattern for the Semester master list, bound into ddlCriteria.
        try
        {
            WebService.SmsServicesClient objSmsServicesClient = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "Semester");
            dt = objSmsServicesClient.GetTable("Usp_MasterBindData", ht);
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            this.ddlCriteria.DataSource = dt;
            this.ddlCriteria.DataTextField = "FullName";
            this.ddlCriteria.DataValueField = "ID";
            this.ddlCriteria.DataBind();
            objSmsServicesClient = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            this.lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Method for bind Admission Category DropDownList
    /// </summary>
    private void BindAdmissionCategory()
    {
        // Same pattern for the AdmissionCategory master list, bound into ddlCriteria.
        try
        {
            WebService.SmsServicesClient objSmsServicesClient = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "AdmissionCategory");
            dt = objSmsServicesClient.GetTable("Usp_MasterBindData", ht);
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            this.ddlCriteria.DataSource = dt;
            this.ddlCriteria.DataTextField = "FullName";
            this.ddlCriteria.DataValueField = "ID";
            this.ddlCriteria.DataBind();
            objSmsServicesClient = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            this.lblSearchMeassage.Text = ex.Message;
        }
    }
    #endregion


    /// <summary>
    /// Method for bind main grid
    /// </summary>
    private void BindMainGrd(string OrderBy)
    {
        // Sends the current filter selections to USP_UpdateEmployeeDetail with the GridBind
        // identity and binds the result to grdMain. OrderBy is passed through unchanged, so
        // "RollNo" and "Rollno" reach the procedure as given. Placeholder selections go out as
        // "0". For example, with no department or designation picked, both DepartmentID and
        // DesignationID are "0".
        try
        {

            WebService.SmsServicesClient objSmsServicesClient = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("FY", Session["FY"]);
            ht.Add("BranchID", this.ddlBranch.SelectedValue);
            ht.Add("DepartmentID", this.DDLdepartment.SelectedValue);
            ht.Add("DesignationID", this.DDldesig.SelectedValue);
            // This needs ddlUpdateItem to have a selected item. Otherwise SelectedItem is null,
            // the access throws, and the catch shows it as an alert.
            ht.Add("SelectItem", this.ddlUpdateItem.SelectedItem.Value);
            ht.Add("IsSelected", this.ddlCriteria.SelectedValue);
            ht.Add("OrderBy", OrderBy);
            ht.Add("Identity", "GridBind");
            dt = objSmsServicesClient.GetTable("USP_UpdateEmployeeDetail", ht);
            if (dt.Rows.Count > 0)
            {
                this.grdMain.DataSource = dt;
                this.grdMain.DataBind();
                // The record count is read from a "count" column on the first row, not taken from
                // Rows.Count. The procedure therefore supplies the total, and every result must
                // include that column.
                this.lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dt.Rows[0]["count"];
                // DataBind recreates every row's controls with their template defaults. The
                // checkbox/text-box switch must be applied again after each bind, or rows would
                // show the wrong input.
                chkselect();
            }
            else
            {
                // An empty result is still bound, which clears any rows left from an earlier
                // filter. The count is reset to 0.
                this.grdMain.DataSource = dt;
                this.grdMain.DataBind();
                this.lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            objSmsServicesClient = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            // Errors here appear as a browser alert carrying the full exception text, not in the
            // message label the other bind methods use.
            ShowMessage(ex.ToString());
        }
    }

    #endregion

    #endregion

    #region Events

    /// <summary>
    /// Method for Selected Index Changed UpdateCriteria Item
    /// </summary>
    protected void ddlUpdateItem_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Changing the update item clears both bulk options and reloads the grid ordered by
        // "RollNo". Values typed into the old rows are discarded.
        chkApplyAll.Checked = false;
        chkResetRollNo.Checked = false;
        BindMainGrd("RollNo");
        // For UserActive, BindRole replaces ddlCriteria's items with user roles. The loop then
        // repeats chkselect's switch, showing each row's checkbox and hiding its text box.
        if (this.ddlUpdateItem.SelectedItem.Value == "UserActive")
        {
            this.ddlCriteria.Enabled = true;
            BindRole();
            foreach (GridViewRow gvr in this.grdMain.Rows)
            {
                TextBox lblAction = (TextBox)gvr.Cells[0].FindControl("txtAction");
                CheckBox chk1 = (CheckBox)gvr.Cells[0].FindControl("chkChild");
                chk1.Visible = true;
                lblAction.Visible = false;
            }
        }
        // This compares the item's display Text, not its Value. Only the item shown as "ROLLNO"
        // enables renumbering.
        if (this.ddlUpdateItem.SelectedItem.Text == "ROLLNO")
        {
            this.chkResetRollNo.Enabled = true;
        }
        else
        {
            this.chkResetRollNo.Enabled = false;
        }
        // Hides any result message left from an earlier update.
        this.lblSearchMeassage.Style.Add("display", "none");
    }

    /// <summary>
    /// Method for udate proccess
    /// </summary>
    private void UpdateItem()
    {

        // Chooses the row input by the update item's display Text. Each listed item enables
        // ddlCriteria, shows every row's checkbox and hides its text box. Any other item shows the
        // text boxes, hides the checkboxes and disables ddlCriteria.
        if (this.ddlUpdateItem.SelectedItem.Text == "STREAM")
        {
            this.ddlCriteria.Enabled = true;
            foreach (GridViewRow gvr in this.grdMain.Rows)
            {
                TextBox lblAction = (TextBox)gvr.Cells[0].FindControl("txtAction");
                CheckBox lblAll = (CheckBox)gvr.Cells[0].FindControl("chkChild");
                lblAll.Visible = true;
                lblAction.Visible = false;
            }
        }
        else if (this.ddlUpdateItem.SelectedItem.Text == "PICK ROUTE")
        {
            this.ddlCriteria.Enabled = true;
            foreach (GridViewRow gvr in this.grdMain.Rows)
            {
                TextBox lblAction = (TextBox)gvr.Cells[0].FindControl("txtAction");
                CheckBox lblAll = (CheckBox)gvr.Cells[0].FindControl("chkChild");
                lblAll.Visible = true;
                lblAction.Visible = false;
            }
        }
        else if (this.ddlUpdateItem.SelectedItem.Text == "DROP ROUTE")
        {
            this.ddlCriteria.Enabled = true;
            foreach (GridViewRow gvr in this.grdMain.Rows)
            {
                TextBox lblAction = (TextBox)gvr.Cells[0].FindControl("txtAction");
                CheckBox lblAll = (CheckBox)gvr.Cells[0].FindControl("chkChild");
                lblAll.Visible = true;
                lblAction.Visible = false;
            }
        }
        else if (this.ddlUpdateItem.SelectedItem.Text == "SECTION")
        {
            this.ddlCriteria.Enabled = true;
            foreach (GridViewRow gvr in this.grdMain.Rows)
            {
                TextBox lblAction = (TextBox)gvr.Cells[0].FindControl("txtAction");
                CheckBox lblAll = (CheckBox)gvr.Cells[0].FindControl("chkChild");
                lblAll.Visible = true;
                lblAction.Visible = false;
            }
        }
        else if (this.ddlUpdateItem.SelectedItem.Text == "GROUP")
        {
            this.ddlCriteria.Enabled = true;
            foreach (GridViewRow gvr in this.grdMain.Rows)
            {
                TextBox lblAction = (TextBox)gvr.Cells[0].FindControl("txtAction");
                CheckBox lblAll = (CheckBox)gvr.Cells[0].FindControl("chkChild");
                lblAll.Visible = true;
                lblAction.Visible = false;
            }
        }
        else if (this.ddlUpdateItem.SelectedItem.Text == "BLOOD GROUP")
        {
            this.ddlCriteria.Enabled = true;
            foreach (GridViewRow gvr in this.grdMain.Rows)
            {
                TextBox lblAction = (TextBox)gvr.Cells[0].FindControl("txtAction");
                CheckBox lblAll = (CheckBox)grdMain.Rows[gvr.RowIndex].Cells[0].FindControl("chkChild");
                lblAll.Visible = true;
                lblAction.Visible = false;
            }
        }
        else if (this.ddlUpdateItem.SelectedItem.Text == "HOUSE")
        {
            this.ddlCriteria.Enabled = true;
            foreach (GridViewRow gvr in this.grdMain.Rows)
            {
                TextBox lblAction = (TextBox)grdMain.Rows[gvr.RowIndex].Cells[0].FindControl("txtAction");
                CheckBox lblAll = (CheckBox)grdMain.Rows[gvr.RowIndex].Cells[0].FindControl("chkChild");
                lblAll.Visible = true;
                lblAction.Visible = false;
            }
        }
        else if (this.ddlUpdateItem.SelectedItem.Text == "ADMN CATEGORY")
        {
            this.ddlCriteria.Enabled = true;
            foreach (GridViewRow gvr in this.grdMain.Rows)
            {
                TextBox lblAction = (TextBox)grdMain.Rows[gvr.RowIndex].Cells[0].FindControl("txtAction");
                CheckBox lblAll = (CheckBox)grdMain.Rows[gvr.RowIndex].Cells[0].FindControl("chkChild");
                lblAll.Visible = true;
                lblAction.Visible = false;
            }
        }
        else if (this.ddlUpdateItem.SelectedItem.Text == "CLUB")
        {
            this.ddlCriteria.Enabled = true;
            foreach (GridViewRow gvr in this.grdMain.Rows)
            {
                TextBox lblAction = (TextBox)grdMain.Rows[gvr.RowIndex].Cells[0].FindControl("txtAction");
                CheckBox lblAll = (CheckBox)grdMain.Rows[gvr.RowIndex].Cells[0].FindControl("chkChild");
                lblAll.Visible = true;
                lblAction.Visible = false;
            }
        }
        else if (this.ddlUpdateItem.SelectedItem.Text == "CONCESSION")
        {
            this.ddlCriteria.Enabled = true;
            foreach (GridViewRow gvr in this.grdMain.Rows)
            {
                TextBox lblAction = (TextBox)grdMain.Rows[gvr.RowIndex].Cells[0].FindControl("txtAction");
                CheckBox lblAll = (CheckBox)grdMain.Rows[gvr.RowIndex].Cells[0].FindControl("chkChild");
                lblAll.Visible = true;
                lblAction.Visible = false;
            }
        }
        else if (this.ddlUpdateItem.SelectedItem.Text == "MOTHER TOUNGE")
        {
            // This branch switches the rows to checkboxes but leaves ddlCriteria's Enabled state
            // as it was.
            foreach (GridViewRow gvr in this.grdMain.Rows)
            {
                TextBox lblAction = (TextBox)grdMain.Rows[gvr.RowIndex].Cells[0].FindControl("txtAction");
                CheckBox lblAll = (CheckBox)grdMain.Rows[gvr.RowIndex].Cells[0].FindControl("chkChild");
                lblAll.Visible = true;
                lblAction.Visible = false;
            }
        }
        else if (this.ddlUpdateItem.SelectedItem.Text == "FEE GROUP")
        {
            this.ddlCriteria.Enabled = true;
            foreach (GridViewRow gvr in this.grdMain.Rows)
            {
                TextBox lblAction = (TextBox)grdMain.Rows[gvr.RowIndex].Cells[0].FindControl("txtAction");
                CheckBox lblAll = (CheckBox)grdMain.Rows[gvr.RowIndex].Cells[0].FindControl("chkChild");
                lblAll.Visible = true;
                lblAction.Visible = false;
            }
        }

        else if (this.ddlUpdateItem.SelectedItem.Text == "CATEGORY")
        {
            this.ddlCriteria.Enabled = true;
            foreach (GridViewRow gvr in this.grdMain.Rows)
            {
                TextBox lblAction = (TextBox)grdMain.Rows[gvr.RowIndex].Cells[0].FindControl("txtAction");
                CheckBox lblAll = (CheckBox)grdMain.Rows[gvr.RowIndex].Cells[0].FindControl("chkChild");
                lblAll.Visible = true;
                lblAction.Visible = false;
            }
        }
        else if (this.ddlUpdateItem.SelectedItem.Text == "BANK NAME")
        {
            this.ddlCriteria.Enabled = true;
            foreach (GridViewRow gvr in this.grdMain.Rows)
            {
                TextBox lblAction = (TextBox)grdMain.Rows[gvr.RowIndex].Cells[0].FindControl("txtAction");
                CheckBox lblAll = (CheckBox)grdMain.Rows[gvr.RowIndex].Cells[0].FindControl("chkChild");
                lblAll.Visible = true;
                lblAction.Visible = false;
            }
        }
        else if (this.ddlUpdateItem.SelectedItem.Text == "SEMESTER")
        {
            this.ddlCriteria.Enabled = true;
            foreach (GridViewRow gvr in this.grdMain.Rows)
            {
                TextBox lblAction = (TextBox)grdMain.Rows[gvr.RowIndex].Cells[0].FindControl("txtAction");
                CheckBox lblAll = (CheckBox)grdMain.Rows[gvr.RowIndex].Cells[0].FindControl("chkChild");
                lblAll.Visible = true;
                lblAction.Visible = false;
            }
        }
        else if (this.ddlUpdateItem.SelectedItem.Text == "MOBILE APP")
        {
            this.ddlCriteria.Enabled = true;
            foreach (GridViewRow gvr in this.grdMain.Rows)
            {
                TextBox lblAction = (TextBox)grdMain.Rows[gvr.RowIndex].Cells[0].FindControl("txtAction");
                CheckBox lblAll = (CheckBox)grdMain.Rows[gvr.RowIndex].Cells[0].FindControl("chkChild");
                lblAll.Visible = true;
                lblAction.Visible = false;
            }
        }
        else
        {
            // Unlisted items, such as ROLLNO, are edited as free text in each row's txtAction box.
            foreach (GridViewRow gvr in this.grdMain.Rows)
            {
                TextBox lblAction = (TextBox)grdMain.Rows[gvr.RowIndex].Cells[0].FindControl("txtAction");
                CheckBox lblAll = (CheckBox)grdMain.Rows[gvr.RowIndex].Cells[0].FindControl("chkChild");
                lblAll.Visible = false;
                lblAction.Visible = true;
            }
            this.ddlCriteria.Enabled = false;
        }

        // Same ROLLNO rule as in ddlUpdateItem_SelectedIndexChanged. Renumbering is offered only
        // for that item.
        if (this.ddlUpdateItem.SelectedItem.Text == "ROLLNO")
        {
            this.chkResetRollNo.Enabled = true;
        }
        else
        {
            this.chkResetRollNo.Enabled = false;
        }
        this.lblSearchMeassage.Style.Add("display", "none");
    }

    /// <summary>
    /// Method for Click event for btnUpdate
    /// </summary>
    protected void btnUpdate_Click(object sender, EventArgs e)
    {
        // Makes the message label visible, because each outcome below writes its popup markup into
        // it.
        this.lblSearchMeassage.Style.Add("display", "Block");
        // Both conditions must hold: the button must read "Update", and the UEDIT flag stored at
        // first load must be exactly "True". If either fails, the user sees "Permission Denied..."
        // and nothing is sent.
        if (this.btnUpdate.Text == "Update" && ViewState["UEDIT"].ToString() == "True")
        {
            

            // An empty grid sends nothing and shows "Student Not Bind !!".
            if (this.grdMain.Rows.Count > 0)
            {
                foreach (GridViewRow gvr in this.grdMain.Rows)
                {
                    // Each row gets its own client and parameter table, so parameters from one row
                    // never carry into the next.
                    WebService.SmsServicesClient objSmsServicesClient = new WebService.SmsServicesClient();
                    Hashtable ht = new Hashtable();
                    DataTable dt = new DataTable();
                    // The casts assume every row template contains chkChild, txtAction and
                    // lblAdmissionID. FindControl returns null for a missing id, and the later
                    // property access would throw.
                    CheckBox chkSelect = (CheckBox)gvr.Cells[0].FindControl("chkChild");
                    TextBox lblAction = (TextBox)gvr.Cells[0].FindControl("txtAction");
                    Label lblAdmissionID = (Label)gvr.Cells[0].FindControl("lblAdmissionID");

                    // For UserActive, every row is sent, checked or not, to
                    // USP_UpdateEmployeeDetail with "1" for checked and "0" for unchecked. For
                    // example, three rows with only the first checked produce three calls with
                    // UpdateItem 1, 0, 0.
                    if (this.ddlUpdateItem.SelectedItem.Value == "UserActive")
                    {
                        ht.Add("FY", Session["FY"]);
                        ht.Add("BranchID", this.ddlBranch.SelectedValue);
                        ht.Add("SelectItem", this.ddlUpdateItem.SelectedItem.Value);
                        ht.Add("Identity", "Update");
                        // The ID comes from the row's first data key, not from a visible cell, so
                        // it matches whatever key the grid was bound with.
                        AdmissionID = grdMain.DataKeys[gvr.RowIndex].Values[0].ToString();
                        if (chkSelect.Checked == true)
                        {
                            ht.Add("UpdateItem", "1");
                        }
                        else
                        {
                            ht.Add("UpdateItem", "0");
                        }
                        ht.Add("ID", AdmissionID);

                        i = objSmsServicesClient.GetExecuteQuery("USP_UpdateEmployeeDetail", ht);
                    }
                    else if ((this.ddlUpdateItem.SelectedItem.Text != "STREAM") && (this.ddlUpdateItem.SelectedItem.Text != "SECTION") && (this.ddlUpdateItem.SelectedItem.Text != "GROUP") && (this.ddlUpdateItem.SelectedItem.Text != "BLOOD GROUP") && (this.ddlUpdateItem.SelectedItem.Text != "HOUSE") && (this.ddlUpdateItem.SelectedItem.Text != "CLUB") && (this.ddlUpdateItem.SelectedItem.Text != "CONCESSION") && (this.ddlUpdateItem.SelectedItem.Text != "MOTHER TOUNGE") && (this.ddlUpdateItem.SelectedItem.Text != "FEE GROUP") && (this.ddlUpdateItem.SelectedItem.Text != "CATEGORY") && (this.ddlUpdateItem.SelectedItem.Text != "BANK NAME") && (this.ddlUpdateItem.SelectedItem.Text != "SEMESTER") && (this.ddlUpdateItem.SelectedItem.Text != "SEMESTER") && (this.ddlUpdateItem.SelectedItem.Text != "ADMN CATEGORY") && (this.ddlUpdateItem.SelectedItem.Text != "PICK ROUTE") && (this.ddlUpdateItem.SelectedItem.Text != "DROP ROUTE") && (this.ddlUpdateItem.SelectedItem.Text != "FAnnual Income") && (this.ddlUpdateItem.SelectedItem.Text != "MAnnual Income"))
                    {
                        // Items edited by text box are sent to USP_UpdateStudentDetail only while
                        // ddlCriteria has no selection or its "0" placeholder. The row's txtAction
                        // text becomes UpdateItem and the lblAdmissionID text becomes ID. Items in
                        // the excluded list, other than UserActive, send no call at all.
                        if (this.ddlCriteria.SelectedValue == "" || this.ddlCriteria.SelectedValue == "0")
                        {
                            ht.Add("UpdateItem", lblAction.Text);
                            ht.Add("ID", lblAdmissionID.Text);
                            ht.Add("FY", Session["FY"]);
                            ht.Add("SelectItem", this.ddlUpdateItem.SelectedItem.Text);
                            ht.Add("Identity", "Update");
                            i = objSmsServicesClient.GetExecuteQuery("USP_UpdateStudentDetail", ht);
                        }
                    }
                   
                    objSmsServicesClient = null;
                    ht = null;
                    dt = null;
                }
                // Only the last executed call decides the message. For example, if rows 1 and 2
                // return 1 and row 3 returns 0, the page shows "Record Not Updated !!".
                if (i > 0)
                {
                    this.lblSearchMeassage.Text = "<div class='overlay1'><div id='fadeandscale2' class='well'><h4>Record Update Successfully</h4>"
                    + "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                else
                {
                    this.lblSearchMeassage.Text = "<div class='overlay1'><div id='fadeandscale_Error2' class='well'><h4>Record Not Updated !!</h4>"
                   + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
            else
            {
                this.lblSearchMeassage.Text = "<div class='overlay1'><div id='fadeandscale_Error2' class='well'><h4>Student Not Bind !!</h4>"
                   + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        else
        {
            this.lblSearchMeassage.Text = "<div class='overlay1'><div id='fadeandscale_Error2' class='well'><h4>Permission Denied...</h4>"
                   + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }

    /// <summary>
    /// Method for ddlCriteria selected change
    /// </summary>
    protected void ddlCriteria_SelectedIndexChanged(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Method for chkApplyAll selected change
    /// </summary>
    protected void chkApplyAll_CheckedChanged(object sender, EventArgs e)
    {
        // With UserActive selected, every row's checkbox follows chkApplyAll. For other items, the
        // first row's txtAction text is copied into every row. Nothing is sent until btnUpdate is
        // clicked.
        this.lblSearchMeassage.Style.Add("display", "none");

        if (this.grdMain.Rows.Count > 0)
        {
            if(this.ddlUpdateItem.SelectedItem.Value == "UserActive")
            {
                foreach (GridViewRow gvr in this.grdMain.Rows)
                {
                    CheckBox chkSelect = (CheckBox)gvr.Cells[0].FindControl("chkChild");
                    chkSelect.Checked = true;
                    if (this.chkApplyAll.Checked)
                    {
                        chkSelect.Checked = true;
                    }
                    else
                    {
                        chkSelect.Checked = false;
                    }
                }
            }
            else
            {
                // For example, if the first row reads "B+", every row's text box is set to "B+".
                // Unchecking chkApplyAll does not restore the earlier values.
                TextBox txtAction = (TextBox)grdMain.Rows[0].Cells[0].FindControl("txtAction");
                string action = txtAction.Text;
                foreach (GridViewRow gvr in this.grdMain.Rows)
                {
                    TextBox lbl = (TextBox)gvr.Cells[0].FindControl("txtAction");
                    lbl.Text = action.ToString();
                }
            }    
        }
    }

    /// <summary>
    /// Method for chkResetRollNo selected change
    /// </summary>
    protected void chkResetRollNo_CheckedChanged(object sender, EventArgs e)
    {
        // Numbers the rows consecutively from the first row's value. For example, "15" over three
        // rows gives 15, 16 and 17. Unchecking the box leaves the numbers as they are.
        this.lblSearchMeassage.Style.Add("display", "none");
        if (this.chkResetRollNo.Checked)
        {
            // The first row's text must parse as an Int32, otherwise nothing is renumbered. At
            // least one grid row is also required.
            TextBox txtAction = (TextBox)this.grdMain.Rows[0].Cells[0].FindControl("txtAction");
            int rollNo;
            if (!int.TryParse(txtAction.Text, out rollNo))
            {
                return;
            }
            foreach (GridViewRow gvr in this.grdMain.Rows)
            {
                TextBox lbl = (TextBox)gvr.Cells[0].FindControl("txtAction");
                lbl.Text = rollNo.ToString();
                // Incrementing runs in the default unchecked context, so starting at 2147483647
                // the next row would get -2147483648.
                rollNo++;

            }
        }

    }

    /// <summary>
    /// Method for Click event for btnReset
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        // Clears the dropdown selections and the grid, then hides the message.
        Clear();
        this.lblSearchMeassage.Style.Add("display", "none");
    }

    /// <summary>
    /// Method for ddlBranch selected change
    /// </summary>
    protected void ddlBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Changing the branch only hides the message. The grid is not reloaded until another
        // filter changes.
        this.lblSearchMeassage.Style.Add("display", "none");
    }

    /// <summary>
    /// Method for ddlSection selected change
    /// </summary>
    protected void ddlSection_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Clears the bulk options so they are not applied to a different set of rows.
        chkApplyAll.Checked = false;
        chkResetRollNo.Checked = false;
        this.lblSearchMeassage.Style.Add("display", "none");
    }

    /// <summary>
    /// Method for ddlClass selected change
    /// </summary>
    protected void ddlClass_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Same reset as the section handler: both bulk checkboxes are cleared and the message is
        // hidden.
        chkApplyAll.Checked = false;
        chkResetRollNo.Checked = false;
        this.lblSearchMeassage.Style.Add("display", "none");
    }

    /// <summary>
    /// Method for Click event for lbRollNo
    /// </summary>
    protected void lbRollNo_Click(object sender, EventArgs e)
    {
    }


    /// <summary>
    /// Method for Click event for lbAdmissionNo
    /// </summary>
    protected void lbAdmissionNo_Click(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Method for Click event for lbStudent
    /// </summary>
    protected void lbStudent_Click(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Method for Click event for lbCat
    /// </summary>
    protected void lbCat_Click(object sender, EventArgs e)
    {
    }

    #endregion

    #region Misc

    /// <summary>
    /// Method for clear all the controlls
    /// </summary>
    private void Clear()
    {
        // Walks the posted form keys and looks up each one as a control id from the page. Only
        // keys that resolve to a DropDownList are reset. Setting SelectedIndex to -1 clears the
        // selection, so each list shows its first item.
        foreach (string ctrlstr in Request.Form.AllKeys)
        {
            Control c = this.Page.FindControl(ctrlstr);
            if (c is DropDownList)
            {
                DropDownList dropDowns = (DropDownList)c;
                dropDowns.SelectedIndex = -1;
            }
        }
        // An empty string enumerates no items, so binding it leaves grdMain with no rows.
        this.grdMain.DataSource = string.Empty;
        this.grdMain.DataBind();
        this.ddlCriteria.Enabled = false;
        this.chkResetRollNo.Enabled = false;
        this.chkResetRollNo.Checked = false;
        this.chkApplyAll.Checked = false;
    }

    /// <summary>
    /// Method for message box
    /// </summary>
    private void ShowMessage(string msg)
    {
        // JavaScriptStringEncode escapes quotes and line breaks, so the message fits inside the
        // single-quoted alert literal. The script is registered under the key "Confirmation" and
        // runs when the page loads. A second registration with the same key and type in the same
        // request is ignored.
        string popupScript = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", popupScript, true);
    }

    #endregion
    /// <summary>
    /// A new department reloads the grid with the current filters.
    /// </summary>
    protected void DDLdepartment_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindMainGrd("Rollno");
        this.lblSearchMeassage.Style.Add("display", "none");
    }
    /// <summary>
    /// A new designation reloads the grid the same way.
    /// </summary>
    protected void DDldesig_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindMainGrd("Rollno");
        this.lblSearchMeassage.Style.Add("display", "none");
    }
    /// <summary>
    /// A new criteria choice reloads the grid, because ddlCriteria's value is sent as IsSelected.
    /// </summary>
    protected void ddlCriteria_SelectedIndexChanged1(object sender, EventArgs e)
    {
        BindMainGrd("Rollno");
        this.lblSearchMeassage.Style.Add("display", "none");
    }

    /// <summary>
    /// Loads user roles from USP_mstUser into ddlCriteria with a leading "Select"/"0" item. Unlike
    /// the other bind methods it has no try/catch, so a service failure propagates to the calling
    /// handler. An empty result leaves ddlCriteria's existing items unchanged.
    /// </summary>
    private void BindRole()
    {
        WebService.SmsServicesClient objSmsServicesClient = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();
        ht.Add("TableName", "UserRole");
        ht.Add("Identity", "BindRole");
        dt = objSmsServicesClient.GetTable("USP_mstUser", ht);
        if (dt.Rows.Count > 0)
        {
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);
            this.ddlCriteria.DataSource = dt;
            this.ddlCriteria.DataTextField = "FullName";
            this.ddlCriteria.DataValueField = "ID";
            this.ddlCriteria.DataBind();
        }
        objSmsServicesClient = null;
        ht = null;
        dt = null;
    }

    /// <summary>
    /// Applied after each non-empty grid bind. For UserActive it enables ddlCriteria and shows each
    /// row's checkbox in place of its text box. For any other item, the rows keep the visibility
    /// their template gives them.
    /// </summary>
    public void chkselect()
    {
        if (this.ddlUpdateItem.SelectedItem.Value == "UserActive")
        {
            this.ddlCriteria.Enabled = true;
            foreach (GridViewRow gvr in this.grdMain.Rows)
            {
                TextBox lblAction = (TextBox)gvr.Cells[0].FindControl("txtAction");
                CheckBox chk1 = (CheckBox)gvr.Cells[0].FindControl("chkChild");
                chk1.Visible = true;
                lblAction.Visible = false;
            }
        }
    }
}
