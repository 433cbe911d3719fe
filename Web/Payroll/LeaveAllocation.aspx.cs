using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


public partial class Payroll_LeaveAllocation : System.Web.UI.Page {
    
    /// <summary>
    /// ScriptManager1 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.ScriptManager ScriptManager1;
    
    /// <summary>
    /// UpdateProgress2 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.UpdateProgress UpdateProgress2;
    
    /// <summary>
    /// lblPageName control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblPageName;
    
    /// <summary>
    /// ddlDepts control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.DropDownList ddlDepts;
    
    /// <summary>
    /// ddlEmployee control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.DropDownList ddlEmployee;
    
    /// <summary>
    /// rbDeptss control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.RadioButton rbDeptss;
    
    /// <summary>
    /// lblFDepartment control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblFDepartment;
    
    /// <summary>
    /// rbFEmployee control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.RadioButton rbFEmployee;
    
    /// <summary>
    /// lblem control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblem;
    
    /// <summary>
    /// lblMsg control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblMsg;
    
    /// <summary>
    /// btnADD control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Button btnADD;
    
    /// <summary>
    /// PayHeadSlabGrid control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.GridView PayHeadSlabGrid;
    
    /// <summary>
    /// GrdLeaveEmployee control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.GridView GrdLeaveEmployee;
    
    /// <summary>
    /// lblRecordCount control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblRecordCount;
    
    /// <summary>
    /// btnPrev control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.ImageButton btnPrev;
    
    /// <summary>
    /// btnNext control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.ImageButton btnNext;
    
    /// <summary>
    /// txtPageNo control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox txtPageNo;
    
    /// <summary>
    /// btnGrdGO control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Button btnGrdGO;
    
    /// <summary>
    /// AllContent control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    
    /// <summary>
    /// lblContentMessage control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblContentMessage;
    
    /// <summary>
    /// imgClose control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.ImageButton imgClose;
    
    /// <summary>
    /// lblId control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblId;
    
    /// <summary>
    /// rbDept control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.RadioButton rbDept;
    
    /// <summary>
    /// lblSub control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblSub;
    
    /// <summary>
    /// rbEmp control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.RadioButton rbEmp;
    
    /// <summary>
    /// lblInd control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblInd;
    
    /// <summary>
    /// lblEmp control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblEmp;
    
    /// <summary>
    /// ddlEmp control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.DropDownList ddlEmp;
    
    /// <summary>
    /// lblDepp control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblDepp;
    
    /// <summary>
    /// ddlDept control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.DropDownList ddlDept;
    
    /// <summary>
    /// lblPayHead control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblPayHead;
    
    /// <summary>
    /// ddlLeaveType control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.DropDownList ddlLeaveType;
    
    /// <summary>
    /// Label2 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label Label2;
    
    /// <summary>
    /// txtFromDate control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox txtFromDate;
    
    /// <summary>
    /// CalendarExtender2 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::AjaxControlToolkit.CalendarExtender CalendarExtender2;
    
    /// <summary>
    /// Label3 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label Label3;
    
    /// <summary>
    /// txtToDate control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox txtToDate;
    
    /// <summary>
    /// CalendarExtender1 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::AjaxControlToolkit.CalendarExtender CalendarExtender1;
    
    /// <summary>
    /// lblDate control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblDate;
    
    /// <summary>
    /// txtDays control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox txtDays;
    
    /// <summary>
    /// lblMessage control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblMessage;
    
    /// <summary>
    /// btnSave control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Button btnSave;
    
    /// <summary>
    /// btnRest control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Button btnRest;
    
    /// <summary>
    /// light control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl light;
    
    /// <summary>
    /// fade control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl fade;
    
    /// <summary>
    /// UpdatePanel control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.UpdatePanel UpdatePanel;
    
    /// <summary>
    /// TxtServerFormula control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox TxtServerFormula;
    
    /// <summary>
    /// Gview control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.GridView Gview;
    
    /// <summary>
    /// txtTabHidden control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox txtTabHidden;
    
    /// <summary>
    /// UpdatePanel2 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.UpdatePanel UpdatePanel2;

    private const int PageSize = 10;

    protected void Page_Load(object sender, EventArgs e) {
        // Every request without a session user goes to the login page; passing true ends the request, so no handler runs without a user.
        if (Session["UserID"] == null) {
            Response.Redirect("~/Login.aspx", true);
            return;
        }
        // Permissions, lists and defaults are set only on the first request and then kept in
        // ViewState across postbacks. Reloading them here would reset the user's selections.
        if (IsPostBack) {
            return;
        }

        ViewState["PageNumber"] = 1;
        // Session["UserType"] must be present, or ToString throws. User types other than ADMIN and
        // USER get neither the content nor a message.
        string userType = Session["UserType"].ToString().ToUpper();
        if (userType == "ADMIN") {
            SetPermissions("True");
            AllContent.Visible = true;
            LoadLists();
            txtFromDate.Text = Today();
            txtToDate.Text = Today();
            ShowDepartmentDefaults();
            return;
        }
        if (userType == "USER") {
            CheckPermission();
            if (ViewState["UVIEW"].ToString() == "True") {
                AllContent.Visible = true;
                LoadLists();
                ShowDepartmentDefaults();
                return;
            }
            lblContentMessage.Text = Popup("fadeandscale_Error1", "btn-danger", "Permission Denied...You can't see the Page!");
        }
    }

    private void LoadLists() {
        BindLeaveType();
        BindMainGrid();
        Dropdowndepartment();
        BindMonth();
        BindEmpName();
    }

    private void ShowDepartmentDefaults() {
        lblDepp.Visible = true;
        ddlDept.Visible = true;
        lblEmp.Visible = false;
        ddlEmp.Visible = false;
        ddlDepts.Enabled = true;
        ddlEmployee.Enabled = false;
    }

    /// <summary>
    /// This sets all five permission flags to the same "True" or "False" string. The page compares
    /// these flags as strings, not booleans.
    /// </summary>
    private void SetPermissions(string value) {
        ViewState["UADD"] = value;
        ViewState["UDELETE"] = value;
        ViewState["UEDIT"] = value;
        ViewState["UPRINT"] = value;
        ViewState["UVIEW"] = value;
    }

    /// <summary>
    /// This produces the day/month/year text that the date boxes show and that is sent to the
    /// procedures. The invariant culture keeps the separator as '/' whatever the server culture is.
    /// </summary>
    private static string Today() {
        return DateTime.Now.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// This builds the markup for the message overlay shown in a label. The text is inserted
    /// without HTML encoding, so callers pass fixed strings only.
    /// </summary>
    private static string Popup(string id, string buttonClass, string text) {
        return "<div class='overlay1'><div id='" + id + "' class='well'><h4>" + text + "</h4><button class='popupclose btn " + buttonClass + "' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
    }

    private static string PermissionDenied() {
        return Popup("fadeandscale_Error", "btn-danger", "Permission Denied...");
    }

    /// <summary>
    /// The permission row is looked up by user name, password and the menu name "Leave Allocation".
    /// No row, or a service error, means every flag is "False"; the error's message is shown.
    /// </summary>
    private void CheckPermission() {
        try {
            WebService.SmsServicesClient client = new WebService.SmsServicesClient();
            Hashtable parameters = new Hashtable();
            parameters.Add("Identity", "CheckPermission");
            parameters.Add("UserName", Session["UserName"]);
            parameters.Add("Password", Session["Password"]);
            parameters.Add("MenuName", "Leave Allocation");
            DataTable table = client.GetTable("USP_login", parameters);
            if (table.Rows.Count > 0) {
                DataRow row = table.Rows[0];
                ViewState["UADD"] = row["UADD"].ToString();
                ViewState["UDELETE"] = row["UDELETE"].ToString();
                ViewState["UEDIT"] = row["UEDIT"].ToString();
                ViewState["UPRINT"] = row["UPRINT"].ToString();
                ViewState["UVIEW"] = row["UVIEW"].ToString();
            } else {
                SetPermissions("False");
            }
        } catch (Exception ex) {
            SetPermissions("False");
            lblMessage.Text = ex.Message;
        }
    }

    protected void PayHeadSlabGrid_RowCommand(object sender, GridViewCommandEventArgs e) {
        HandleRowCommand(e);
    }

    protected void GrdLeaveEmployee_RowCommand(object sender, GridViewCommandEventArgs e) {
        HandleRowCommand(e);
    }

    /// <summary>
    /// Both grids share these commands. CommandArgument must hold the allocation ID as an integer
    /// string, or Convert.ToInt32 throws.
    /// </summary>
    private void HandleRowCommand(GridViewCommandEventArgs e) {
        // Edit loads the record into the popup and then shows the popup and its backdrop. No
        // permission check is made here; UEDIT is checked on save.
        if (e.CommandName == "Edits") {
            lblMessage.Style.Add("display", "none");
            GetData(Convert.ToInt32(e.CommandArgument.ToString()));
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
        }
        if (e.CommandName == "Deletes") {
            lblMessage.Style.Add("display", "block");
            lblMsg.Style.Add("display", "block");
            if (ViewState["UDELETE"].ToString() == "True") {
                Delete(Convert.ToInt32(e.CommandArgument.ToString()));
                // The listing that is showing is rebound after the delete.
                BindCurrentGrid();
                return;
            }
            lblMsg.Text = PermissionDenied();
        }
    }

    private void BindMainGridEmp() {
        BindGrid(GrdLeaveEmployee, "GridBindMstLeaveEmp", "EmpID", ddlEmployee.SelectedValue);
    }

    private void BindMainGrid() {
        BindGrid(PayHeadSlabGrid, "GridBindMstLeave", "DeptID", ddlDepts.SelectedValue);
    }

    /// <summary>
    /// One procedure serves both grids. The identity picks the listing, and the filter is either
    /// the department or the employee chosen in the list filters.
    /// </summary>
    private void BindGrid(GridView grid, string identity, string filterName, string filterValue) {
        WebService.SmsServicesClient client = new WebService.SmsServicesClient();
        Hashtable parameters = new Hashtable();
        parameters.Add("Identity", identity);
        parameters.Add(filterName, filterValue);
        string pageNo = txtPageNo.Text;
        // A typed page number takes precedence over ViewState["PageNumber"], so the paging buttons
        // blank txtPageNo first. Otherwise the typed number would keep overriding their change. A
        // non-numeric entry makes Convert.ToInt32 throw.
        if (!string.IsNullOrEmpty(pageNo) && pageNo != "0") {
            parameters.Add("PageNumber", Convert.ToInt32(pageNo.Trim()));
        } else {
            parameters.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
        }
        DataTable table = client.GetTable("USP_tblEmpLeave", parameters);
        if (table.Rows.Count > 0) {
            grid.DataSource = table;
            grid.DataBind();
            // The total record count is read from the "count" column of the first row, so every
            // row returned by the procedure is expected to carry that column. btnNext_Click and
            // btnGrdGO_Click use the ViewState copy for paging.
            lblRecordCount.Text = table.Rows[0]["count"].ToString();
            ViewState["CountRecord"] = table.Rows[0]["count"];
        } else {
            // With no rows, the grid is bound to null so that earlier rows disappear. The count is
            // reset to 0, which stops Next and Go from moving forward.
            grid.DataSource = null;
            grid.DataBind();
            lblRecordCount.Text = "0";
            ViewState["CountRecord"] = 0;
        }
    }

    private void BindLeaveType() {
        WebService.SmsServicesClient client = new WebService.SmsServicesClient();
        Hashtable parameters = new Hashtable();
        parameters.Add("Identity", "BindLeave");
        DataTable table = client.GetTable("USP_tblEmpLeave", parameters);
        // A placeholder row with ID "0" is put at the top so that nothing real is selected by
        // default. The procedures treat "0" as no selection.
        DataRow first = table.NewRow();
        first["FullName"] = "Select";
        first["ID"] = "0";
        table.Rows.InsertAt(first, 0);
        ddlLeaveType.DataSource = table;
        ddlLeaveType.DataTextField = "Fullname";
        ddlLeaveType.DataValueField = "ID";
        ddlLeaveType.DataBind();
    }

    protected void btnSave_Click(object sender, EventArgs e) {
        lblMessage.Style.Add("display", "block");
        // The button caption decides the mode. GetData sets it to "Update" and clear sets it back
        // to "Save", so every other caption is treated as an edit.
        if (btnSave.Text != "Save") {
            if (ViewState["UEDIT"].ToString() == "True") {
                Update();
            } else {
                lblMessage.Text = PermissionDenied();
            }
            return;
        }
        // Adding needs UADD and editing needs UEDIT. Both flags are set on first load, either by
        // SetPermissions or by CheckPermission. If neither ran, the ToString call here throws.
        if (ViewState["UADD"].ToString() != "True") {
            lblMessage.Text = PermissionDenied();
            return;
        }

        WebService.SmsServicesClient client = new WebService.SmsServicesClient();
        Hashtable parameters = new Hashtable();
        parameters.Add("LeaveID", ddlLeaveType.SelectedValue);
        AddAllocationParameters(parameters);
        parameters.Add("Identity", "InsertLeaveDetails");
        int result = client.GetExecuteQuery("USP_tblEmpLeave", parameters);
        if (result > 0) {
            lblMessage.Text = Popup("fadeandscale", "btn-success", "Record Saved Successfully");
            ShowAllocations();
        } else {
            lblMessage.Text = Popup("fadeandscale_Error", "btn-danger", "Record Not Saved !!");
        }
    }

    private void AddAllocationParameters(Hashtable parameters) {
        parameters.Add("FromDate", txtFromDate.Text.Trim());
        parameters.Add("ToDate", txtToDate.Text.Trim());
        // Only one target is sent per allocation. The unused one, department or employee, is
        // passed as "0" so the procedure can tell whether the allocation covers a whole department
        // or a single employee.
        if (rbDept.Checked) {
            parameters.Add("DeptID", ddlDept.SelectedValue);
            parameters.Add("Empid", "0");
        } else {
            parameters.Add("DeptID", "0");
            parameters.Add("Empid", ddlEmp.SelectedValue);
        }
        parameters.Add("Days", txtDays.Text.Trim());
        // This reads Session["Userid"]. A missing session value throws here, because Page_Load
        // only checks for "UserID" on a first load.
        parameters.Add("Userid", Session["Userid"].ToString());
    }

    /// <summary>
    /// Only the grid matching the form's department or employee choice stays visible, and only that
    /// grid is refreshed after a save.
    /// </summary>
    private void ShowAllocations() {
        bool byDepartment = rbDept.Checked;
        PayHeadSlabGrid.DataSource = null;
        GrdLeaveEmployee.DataSource = null;
        PayHeadSlabGrid.Visible = byDepartment;
        GrdLeaveEmployee.Visible = !byDepartment;
        if (byDepartment) {
            BindMainGrid();
        } else {
            BindMainGridEmp();
        }
    }

    private void Update() {
        WebService.SmsServicesClient client = new WebService.SmsServicesClient();
        Hashtable parameters = new Hashtable();
        parameters.Add("ID", lblId.Text);
        parameters.Add("LeaveID", ddlLeaveType.SelectedValue);
        AddAllocationParameters(parameters);
        parameters.Add("Identity", "UpdateLeaveDetails");
        int result = client.GetExecuteQuery("USP_tblEmpLeave", parameters);
        if (result > 0) {
            lblMessage.Text = Popup("fadeandscale", "btn-success", "Record Updated Successfully");
            ShowAllocations();
        } else {
            lblMessage.Text = Popup("fadeandscale_Error", "btn-danger", "Record Not Updated!");
        }
    }

    protected void btnRest_Click(object sender, EventArgs e) {
        clear();
    }

    private void GetData(int ID) {
        WebService.SmsServicesClient client = new WebService.SmsServicesClient();
        Hashtable parameters = new Hashtable();
        parameters.Add("ID", ID);
        parameters.Add("Identity", "GetLeaveData");
        DataTable table = client.GetTable("USP_tblEmpLeave", parameters);
        if (table.Rows.Count > 0) {
            DataRow row = table.Rows[0];
            // Setting SelectedValue to an ID that is not in the list throws. The lists are bound
            // only on first load, so a record whose type, department or employee has since been
            // added would fail here.
            ddlLeaveType.SelectedValue = row["LeaveTypeID"].ToString();
            ddlDept.SelectedValue = row["DeptID"].ToString();
            bool byDepartment = row["DeptID"].ToString() != "0";
            rbDept.Checked = byDepartment;
            rbEmp.Checked = !byDepartment;
            lblDepp.Visible = byDepartment;
            ddlDept.Visible = byDepartment;
            lblEmp.Visible = !byDepartment;
            ddlEmp.Visible = !byDepartment;
            txtFromDate.Text = row["FromDate"].ToString();
            txtToDate.Text = row["ToDate"].ToString();
            ddlEmp.SelectedValue = row["Empid"].ToString();
            txtDays.Text = row["Days"].ToString();
            lblId.Text = row["ID"].ToString();
            // This switches btnSave into update mode and keeps the record ID in lblId for Update.
            btnSave.Text = "Update";
        }
    }

    private void Delete(int ID) {
        WebService.SmsServicesClient client = new WebService.SmsServicesClient();
        Hashtable parameters = new Hashtable();
        parameters.Add("Identity", "DeleteLeave");
        parameters.Add("ID", ID);
        int result = client.GetExecuteQuery("USP_tblEmpLeave", parameters);
        if (result > 0) {
            lblMsg.Text = Popup("fadeandscale", "btn-success", "Record Deleted Successfully");
        } else {
            lblMsg.Text = Popup("fadeandscale_Error", "btn-danger", "Record Can Not Be Deleted!");
        }
    }

    private void Dropdowndepartment() {
        WebService.SmsServicesClient client = new WebService.SmsServicesClient();
        Hashtable parameters = new Hashtable();
        parameters.Add("Identity", "mstBindDD");
        parameters.Add("TableName", "Department");
        DataTable table = client.GetTable("Usp_MasterBindData", parameters);
        DataRow first = table.NewRow();
        first["FullName"] = "-Department-";
        first["ID"] = "0";
        table.Rows.InsertAt(first, 0);
        ddlDept.DataSource = table;
        ddlDept.DataTextField = "FullName";
        ddlDept.DataValueField = "ID";
        ddlDept.DataBind();
        // The same table, including the placeholder row, feeds both the form's department list and
        // the filter's department list.
        ddlDepts.DataSource = table;
        ddlDepts.DataTextField = "Fullname";
        ddlDepts.DataValueField = "ID";
        ddlDepts.DataBind();
    }

    /// <summary>
    /// The month table is fetched and given a placeholder row, but it is never bound to a control.
    /// </summary>
    private void BindMonth() {
        WebService.SmsServicesClient client = new WebService.SmsServicesClient();
        Hashtable parameters = new Hashtable();
        parameters.Add("Identity", "mstBindMonth");
        DataTable table = client.GetTable("Usp_MasterBindData", parameters);
        DataRow first = table.NewRow();
        first["MonthName"] = "Select";
        first["ID"] = "0";
        table.Rows.InsertAt(first, 0);
    }

    protected void btnADD_Click(object sender, EventArgs e) {
        light.Style.Add("display", "block");
        fade.Style.Add("display", "block");
    }

    protected void imgClose_Click(object sender, ImageClickEventArgs e) {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        clear();
    }

    private void clear() {
        // An index of -1 clears the selection. Dates reset to today and days to 0. The caption is
        // set back to "Save" so the next save inserts a new record.
        ddlLeaveType.SelectedIndex = -1;
        ddlDept.SelectedIndex = -1;
        ddlEmp.SelectedIndex = -1;
        txtFromDate.Text = Today();
        txtToDate.Text = Today();
        txtDays.Text = "0";
        btnSave.Text = "Save";
        lblMessage.Text = string.Empty;
        lblMsg.Text = string.Empty;
        lblMessage.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
    }

    /// <summary>
    /// The grid to refresh is the department listing when it is visible, otherwise the employee listing.
    /// </summary>
    private void BindCurrentGrid() {
        if (PayHeadSlabGrid.Visible) {
            BindMainGrid();
        } else {
            BindMainGridEmp();
        }
    }

    protected void btnPrev_Click(object sender, ImageClickEventArgs e) {
        lblMsg.Text = string.Empty;
        lblMessage.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        try {
            txtPageNo.Text = string.Empty;
            int pageNumber = Convert.ToInt32(ViewState["PageNumber"]);
            // Page 1 is the lower bound, so Previous on the first page does nothing.
            if (pageNumber > 1) {
                ViewState["PageNumber"] = pageNumber - 1;
                BindCurrentGrid();
            }
        } catch (Exception ex) {
            ShowMessage(ex.Message);
        }
    }

    protected void btnNext_Click(object sender, ImageClickEventArgs e) {
        lblMsg.Text = string.Empty;
        lblMessage.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        txtPageNo.Text = string.Empty;
        // Approximate records per page from the total record count and the current page, e.g. 25
        // records on page 1 gives 25, which is over 10, so the page moves forward. A total of 8
        // gives 8, so the page stays put.
        double recordsPerPage = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
        if (Math.Ceiling(recordsPerPage) > PageSize) {
            ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
            BindCurrentGrid();
        }
    }

    protected void btnGrdGO_Click(object sender, EventArgs e) {
        lblMsg.Text = string.Empty;
        lblMsg.Style.Add("display", "block");
        string pageNo = txtPageNo.Text;
        if (string.IsNullOrEmpty(pageNo) || pageNo == "0") {
            lblMsg.Text = Popup("fadeandscale_Error1", "btn-danger", "Can't go by Zero(0) or blank text.");
            return;
        }
        // Page count is the record total divided by PageSize and rounded up, e.g. 21 records gives
        // 3 pages. A typed page beyond that count is ignored without any message.
        double pageCount = Math.Ceiling(Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(PageSize));
        // Convert.ToInt32 throws on non-numeric text here, and no handler is present in this
        // method.
        if (pageCount >= Convert.ToInt32(pageNo)) {
            ViewState["PageNumber"] = Convert.ToInt32(pageNo);
            BindCurrentGrid();
        }
    }

    private void ShowMessage(string msg) {
        // The message is JavaScript-encoded so that quotes in it cannot break the alert call.
        string script = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, GetType(), "Confirmation", script, true);
    }

    /// <summary>
    /// A failure while loading the employees is swallowed. Both employee lists then stay empty with
    /// no message shown.
    /// </summary>
    private void BindEmpName() {
        try {
            WebService.SmsServicesClient client = new WebService.SmsServicesClient();
            Hashtable parameters = new Hashtable();
            parameters.Add("Identity", "BindEmpName");
            DataTable table = client.GetTable("USP_mstPayStructure", parameters);
            DataRow first = table.NewRow();
            first["EmpFullName"] = "-Employee-";
            first["ID"] = "0";
            table.Rows.InsertAt(first, 0);
            ddlEmployee.DataSource = table;
            ddlEmployee.DataTextField = "EmpFullName";
            ddlEmployee.DataValueField = "ID";
            ddlEmployee.DataBind();
            ddlEmp.DataSource = table;
            ddlEmp.DataTextField = "EmpFullName";
            ddlEmp.DataValueField = "ID";
            ddlEmp.DataBind();
        } catch (Exception) {
        }
    }

    private void HideMessages() {
        lblMessage.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
    }

    /// <summary>
    /// Changing the leave type refreshes the listing that is showing.
    /// </summary>
    protected void ddlLeaveType_SelectedIndexChanged(object sender, EventArgs e) {
        HideMessages();
        BindCurrentGrid();
    }

    protected void rbDept_CheckedChanged(object sender, EventArgs e) {
        HideMessages();
        lblDepp.Visible = true;
        ddlDept.Visible = true;
        lblEmp.Visible = false;
        ddlEmp.Visible = false;
    }

    protected void rbEmp_CheckedChanged(object sender, EventArgs e) {
        HideMessages();
        lblDepp.Visible = false;
        ddlDept.Visible = false;
        lblEmp.Visible = true;
        ddlEmp.Visible = true;
    }

    /// <summary>
    /// Switching the filter to employees also moves the form to employee mode, so that new
    /// allocations match the listing being shown.
    /// </summary>
    protected void rbFEmployee_CheckedChanged(object sender, EventArgs e) {
        HideMessages();
        ddlDepts.Enabled = false;
        ddlEmployee.Enabled = true;
        PayHeadSlabGrid.DataSource = null;
        PayHeadSlabGrid.DataBind();
        PayHeadSlabGrid.Visible = false;
        GrdLeaveEmployee.Visible = true;
        rbEmp.Checked = true;
        lblDepp.Visible = false;
        ddlDept.Visible = false;
        lblEmp.Visible = true;
        ddlEmp.Visible = true;
        BindMainGridEmp();
    }

    protected void ddlEmployee_SelectedIndexChanged(object sender, EventArgs e) {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        HideMessages();
        BindMainGridEmp();
    }

    protected void rbDeptss_CheckedChanged(object sender, EventArgs e) {
        HideMessages();
        ddlDepts.Enabled = true;
        ddlEmployee.Enabled = false;
        GrdLeaveEmployee.DataSource = null;
        GrdLeaveEmployee.DataBind();
        GrdLeaveEmployee.Visible = false;
        PayHeadSlabGrid.Visible = true;
        BindMainGrid();
    }
}
