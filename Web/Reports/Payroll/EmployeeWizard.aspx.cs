/*
 * Lets a signed-in user pick a payroll or attendance report with its filters, then sends the
 * browser to ReportViewer.aspx with those choices in the query string. On the first load,
 * Page_Load sets five permission flags in ViewState. Admins get all of them as "True"; other users
 * get them from CheckPermission through the SmsServicesClient web service. Page_Load then fills
 * the branch, employee, designation, month, department and service type lists from that same
 * service. The radio-button handlers show or hide the date, month and criteria inputs to suit the
 * chosen report. btnPreview_Click and btnExport_Click build the same URLs, differing only in the
 * Excel flag, and both run only when UPRINT is "True".
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using WebService;
using System.Security.Cryptography;

public partial class Reports_Payroll_EmployeeWizard : System.Web.UI.Page
{
    /// <summary>
    /// Runs on every request, but the flags and lists are only set up on the first GET; postbacks
    /// rely on ViewState to carry them forward.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // The page needs a UserID in session; without one the request goes to the login page.
        if (Session["UserID"] != null)
        {
            // On postbacks this block is skipped, so the dropdowns keep their items and selections
            // from ViewState, and the permission flags set below persist.
            if (!IsPostBack)
            {
               
                {

                    // The comparison is case-insensitive, so "admin" and "Admin" also match. This
                    // assumes UserType is in session whenever UserID is. For a type that is
                    // neither ADMIN nor USER, no flags are set and nothing is bound.
                    if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                    {

                        // Admins skip the permission lookup and get every flag as the text "True",
                        // the same form that CheckPermission stores.
                        this.ViewState["UADD"] = "True";
                        this.ViewState["UDELETE"] = "True";
                        this.ViewState["UEDIT"] = "True";
                        this.ViewState["UPRINT"] = "True";
                        this.ViewState["UVIEW"] = "True";
                        AllContent.Visible = true;

                        // BindBranch must run before BindEmpName, BindDesignation and Servicetype,
                        // because they filter by ddlBranch.SelectedValue, which is the first
                        // branch right after binding.
                        BindBranch();
                        BindEmpName();
                        BindDesignation();
                        // In a custom format the "/" is replaced by the current culture's date
                        // separator, so the text may show a different separator on some servers.
                        txtFromDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
                        txtToDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
                        // The month list must be bound before its SelectedValue is set on the next
                        // lines.
                        BindMonth();
                        DateTime begin = DateTime.Today;
                        DateTime start = new DateTime(begin.Year, DateTime.Today.Month, 1);
                        // Preselects last month by number, with no leading zero. During March,
                        // start is the first of March, AddMonths(-1) gives the first of February,
                        // "MM" yields "02", and ToInt32 turns it into "2". During January it gives
                        // December of the prior year, which is "12". If no item has that value,
                        // the setter throws.
                        ddlMonth.SelectedValue = Convert.ToInt32(start.AddMonths(-1).ToString("MM")).ToString();
                        Dropdowndepartment();
                        Servicetype();
                        // The first layout hides the same ten controls that
                        // rbEmployeeList_CheckedChanged hides.
                        txtFromDate.Visible = false;
                        lblFromDate.Visible = false;
                        txtToDate.Visible = false;
                        lblToDate.Visible = false;
                        ddlMonth.Visible = false;
                        lblMonth.Visible = false;
                        ddlCriteria.Visible = false;
                        lblCriteria.Visible = false;
                        ddlServiceType.Visible = false;
                        lblServiceType.Visible = false;
                    }
                    else if (Session["UserType"].ToString().ToUpper() == "USER")
                    {
                        // Fills the five ViewState flags from the service before UVIEW is read on
                        // the next line.
                        CheckPermission();

                        // This is an exact, case-sensitive text match, so only a stored value of
                        // "True" opens the page.
                        if (this.ViewState["UVIEW"].ToString() == "True")
                        {
                            AllContent.Visible = true;

                            BindBranch();
                            BindEmpName();
                            BindDesignation();
                            txtFromDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
                            txtToDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
                            BindMonth();
                            DateTime begin = DateTime.Today;
                            DateTime start = new DateTime(begin.Year, DateTime.Today.Month, 1);
                            ddlMonth.SelectedValue = Convert.ToInt32(start.AddMonths(-1).ToString("MM")).ToString();
                            Dropdowndepartment();
                            Servicetype();
                            txtFromDate.Visible = false;
                            lblFromDate.Visible = false;
                            txtToDate.Visible = false;
                            lblToDate.Visible = false;
                            ddlMonth.Visible = false;
                            lblMonth.Visible = false;
                            ddlCriteria.Visible = false;
                            lblCriteria.Visible = false;
                            ddlServiceType.Visible = false;
                            lblServiceType.Visible = false;
                        }
                        else
                        {

                            // The dropdowns stay unbound and AllContent is not made visible on
                            // this path; only the message is shown.
                            lblContentMessage.ForeColor = System.Drawing.Color.Red;
                            lblContentMessage.Text = "Permission Denied...You can't see the Page!";
                        }
                    }
                }
            }
        }
        else
        {
            // Passing true ends the request so that no postback handler runs without a user.
            Response.Redirect("~/Login.aspx", true);
        }
    }



    #region CheckPermission
    /// <summary>
    /// Asks the service, via USP_login, for the current user's rights on the "PAYROLL WIZARD" menu.
    /// It copies the UADD, UDELETE, UEDIT, UPRINT and UVIEW columns of the first returned row into
    /// ViewState as text.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable hshIn = new Hashtable();
            DataTable dtLogin = new DataTable();

            hshIn.Add("Identity", "CheckPermission");
            // The session user name and password are sent with each lookup, so both must be in
            // session for the check to find a row.
            hshIn.Add("UserName", Session["UserName"]);

            hshIn.Add("Password", Session["Password"]);

            // This menu name picks which permission row the procedure returns for this page.
            hshIn.Add("MenuName", "PAYROLL WIZARD");
            dtLogin = obj.GetTable("USP_login", hshIn);
            // Only the first row counts; any further rows are ignored.
            if (dtLogin.Rows.Count > 0)
            {
                this.ViewState["UADD"] = dtLogin.Rows[0]["UADD"].ToString();
                this.ViewState["UDELETE"] = dtLogin.Rows[0]["UDELETE"].ToString();
                this.ViewState["UEDIT"] = dtLogin.Rows[0]["UEDIT"].ToString();
                this.ViewState["UPRINT"] = dtLogin.Rows[0]["UPRINT"].ToString();
                this.ViewState["UVIEW"] = dtLogin.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                // With no matching row, every flag becomes "False", so Page_Load shows the denial
                // message and both report buttons refuse.
                this.ViewState["UADD"] = "False";
                this.ViewState["UDELETE"] = "False";
                this.ViewState["UEDIT"] = "False";
                this.ViewState["UPRINT"] = "False";
                this.ViewState["UVIEW"] = "False";
            }

            obj = null;
            hshIn = null;
            dtLogin = null;

        }
        catch (Exception e1)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            // If the call throws, every flag is set to "False", and the message is shown in
            // lblMsg.
            lblMsg.Text = e1.Message;
        }
    }
    #endregion

    #region Branch
    /// <summary>
    /// Fills ddlBranch for the session user and financial year. There is no "Select" row, so the
    /// first branch starts out selected.
    /// </summary>
    private void BindBranch()
    {
        // Any failure, including a missing Userid or FY in session, is caught and ignored. The
        // branch list is then left unbound.
        try
        {
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable hshIn = new Hashtable();
            DataTable dtData = new DataTable();

            hshIn.Add("Identity", "BindBranch");
            hshIn.Add("UserID", Session["Userid"].ToString());
            hshIn.Add("FY", Session["FY"].ToString());
            dtData = obj.GetTable("Usp_MasterBindData", hshIn);
            ddlBranch.DataTextField = "ShortCode";
            ddlBranch.DataValueField = "ID";
            ddlBranch.DataSource = dtData;
            ddlBranch.DataBind();

            obj = null;
            hshIn = null;
            dtData = null;

        }
        catch (Exception)
        {

        }
    }
    #endregion

    #region BindMonth
    /// <summary>
    /// Fills ddlMonth from the attendance procedure. There is no try block here, so a service
    /// failure propagates out of Page_Load.
    /// </summary>
    private void BindMonth()
    {

        SmsServicesClient obj = new SmsServicesClient();
        Hashtable hshIn = new Hashtable();
        DataTable dtData = new DataTable();

        hshIn.Add("Identity", "BindMonth");
        dtData = obj.GetTable("USP_tblStudentAttendance", hshIn);
        // The placeholder goes in at index 0 with value 0, ahead of the real months. The returned
        // table must have MonthName and ID columns, or these assignments throw.
        DataRow dtr = dtData.NewRow();
        dtr["MonthName"] = "Select";
        dtr["ID"] = 0;
        dtData.Rows.InsertAt(dtr, 0);

        if (dtData.Rows.Count > 0)
        {
            ddlMonth.DataTextField = "MonthName";
            ddlMonth.DataValueField = "ID";
            ddlMonth.DataSource = dtData;
            ddlMonth.DataBind();

        }

        obj = null;
        hshIn = null;
        dtData = null;

    }
    #endregion

    #region Employee Name
    /// <summary>
    /// Loads the employees of the branch currently selected in ddlBranch. It is called from
    /// Page_Load and whenever the branch changes; errors are swallowed and leave the list as it
    /// was.
    /// </summary>
    private void BindEmpName()
    {

        try
        {
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable hshIn = new Hashtable();
            DataTable dtData = new DataTable();

            hshIn.Add("Identity", "MstBindEmployee");
            hshIn.Add("BranchID", ddlBranch.SelectedValue);
            dtData = obj.GetTable("USP_masterBindData", hshIn);
            // The "Select" row with ID "0" is put first, so after each bind the selection falls on
            // it rather than on a real employee.
            DataRow dr = dtData.NewRow();
            dr["EmpFullName"] = "Select";
            dr["ID"] = "0";
            dtData.Rows.InsertAt(dr, 0);
            ddlEmployee.DataSource = dtData;
            ddlEmployee.DataTextField = "EmpFullName";
            ddlEmployee.DataValueField = "ID";

            ddlEmployee.DataBind();

            obj = null;
            hshIn = null;
            dtData = null;
        }
        catch (Exception)
        {

        }
    }
    #endregion
    #region BindDepartment

    /// <summary>
    /// Departments are not filtered by branch, so this list is bound once on the first load and not
    /// rebound when the branch changes.
    /// </summary>
    private void Dropdowndepartment()
    {
        SmsServicesClient obj = new SmsServicesClient();
        Hashtable hshIn = new Hashtable();
        DataTable dtData = new DataTable();

        hshIn.Add("Identity", "mstBindDD");
        hshIn.Add("TableName", "Department");
        dtData = obj.GetTable("Usp_MasterBindData", hshIn);
        DataRow dtr = dtData.NewRow();
        dtr["FullName"] = "Select";
        dtr["ID"] = "0";
        dtData.Rows.InsertAt(dtr, 0);
        ddlDepartment.DataSource = dtData;
        ddlDepartment.DataTextField = "FullName";
        ddlDepartment.DataValueField = "ID";

        ddlDepartment.DataBind();

        obj = null;
        hshIn = null;
        dtData = null;
    }
    #endregion

    #region ServiceType
    /// <summary>
    /// Service types depend on the selected branch, and ddlBranch_SelectedIndexChanged rebinds
    /// them. Unlike BindEmpName, a failure here is not caught.
    /// </summary>
    private void Servicetype()
    {
        SmsServicesClient obj = new SmsServicesClient();
        Hashtable hshIn = new Hashtable();
        DataTable dtData = new DataTable();

        hshIn.Add("Identity", "ServiceType");
        hshIn.Add("BranchID", ddlBranch.SelectedValue);
        dtData = obj.GetTable("Usp_MasterBindData", hshIn);
        DataRow dtr = dtData.NewRow();
        dtr["FullName"] = "Select";
        dtr["ID"] = "0";
        dtData.Rows.InsertAt(dtr, 0);
        ddlServiceType.DataSource = dtData;
        ddlServiceType.DataTextField = "FullName";
        ddlServiceType.DataValueField = "ID";

        ddlServiceType.DataBind();

        obj = null;
        hshIn = null;
        dtData = null;
    }
    #endregion

    /// <summary>
    /// Designations are filtered by the selected branch and get the same "Select"/"0" first row as
    /// the other dependent lists.
    /// </summary>
    private void BindDesignation()
    {
        SmsServicesClient obj = new SmsServicesClient();
        Hashtable hshIn = new Hashtable();
        DataTable dtData = new DataTable();

        hshIn.Add("Identity", "BindDesignation");
        hshIn.Add("BranchID", ddlBranch.SelectedValue);
        dtData = obj.GetTable("Usp_MasterBindData", hshIn);
        DataRow dtr = dtData.NewRow();
        dtr["FullName"] = "Select";
        dtr["ID"] = "0";
        dtData.Rows.InsertAt(dtr, 0);
        ddlDesignation.DataSource = dtData;
        ddlDesignation.DataTextField = "FullName";
        ddlDesignation.DataValueField = "ID";

        ddlDesignation.DataBind();

        obj = null;
        hshIn = null;
        dtData = null;
    }
    /// <summary>
    /// Rebinds the branch-dependent employee, service type and designation lists. Each rebind resets that list's
    /// selection to the "Select" row.
    /// </summary>
    protected void ddlBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The three rebinds each read only ddlBranch.SelectedValue, so their order does not
        // matter.
        BindEmpName();
        Servicetype();
        BindDesignation();
    }

    /// <summary>
    /// Sends the browser to the report viewer for the checked report type, with Excel set to
    /// "FALSE" so the report is shown rather than exported.
    /// </summary>
    protected void btnPreview_Click(object sender, EventArgs e)
    {
        string EXCEL = "FALSE";
        // UPRINT, not UVIEW, governs both previewing and exporting.
        if (this.ViewState["UPRINT"].ToString() == "True")
        {
            if (rbAttendance.Checked == true)
            {
                string MyWindow = System.Web.HttpContext.Current.Request.Url.Authority;
                // Passing false lets the method keep running after the redirect is set, so the
                // later report checks in this method are still evaluated. This report carries the
                // date range and the text, not the value, of the chosen criteria.
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=EmpAttendancePunchDetails&BranchID=" + ddlBranch.SelectedValue + "&Criteria1=" + ddlCriteria.SelectedItem.Text + "&FD=" + txtFromDate.Text.Trim() + "&TD=" + txtToDate.Text.Trim() + "&EmpID=" + ddlEmployee.SelectedValue + "&Excel=" + EXCEL + "&Department=" + ddlDepartment.SelectedValue + "&ServiceType=" + ddlServiceType.SelectedValue + "&Orderby=" + ddlOrderby.SelectedValue, false);
            }
            // This is a separate if rather than an else, so it is tested no matter what the
            // previous check found.
            if (rbAttSummary.Checked == true)
            {
                string MyWindow = System.Web.HttpContext.Current.Request.Url.Authority;
                // FD carries the month's ID value and Month carries its display text, so the
                // placeholder gives FD=0 and Month=Select.
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=EmpAttendanceSummary&BranchID=" + ddlBranch.SelectedValue
                    + "&FD=" + ddlMonth.SelectedValue + "&Month=" + ddlMonth.SelectedItem.Text + "&EmpID=" + ddlEmployee.SelectedValue + "&Excel=" + EXCEL
                    + "&Department=" + ddlDepartment.SelectedValue + "&ServiceType=" + ddlServiceType.SelectedValue + "&Orderby=" + ddlOrderby.SelectedValue, false);
            }
            if (rbAttDetails.Checked == true)
            {
                string MyWindow = System.Web.HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=AttendanceDetails&BranchID=" + ddlBranch.SelectedValue + "&FD=" + ddlMonth.SelectedValue + "&EmpID=" + ddlEmployee.SelectedValue + "&Month=" + ddlMonth.SelectedItem.Text + "&Excel=" + EXCEL + "&Department=" + ddlDepartment.SelectedValue + "&ServiceType=" + ddlServiceType.SelectedValue + "&Orderby=" + ddlOrderby.SelectedValue, false);

            }
            // The gate pass and class allocation branches below run only when this radio button is
            // not checked.
            if (rbtattreport.Checked == true)
            {

                string MyWindow = System.Web.HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=Attreport&BranchID=" + ddlBranch.SelectedValue + "&Excel=" + EXCEL + "&Month=" + ddlMonth.SelectedItem.Text + "&EmpID=" + ddlEmployee.SelectedValue + "&Department=" + ddlDepartment.SelectedValue + "&ServiceType=" + ddlServiceType.SelectedValue + "&Orderby=" + ddlOrderby.SelectedValue, false);
            }
            else if (rbStaffGatePass.Checked == true)
            {
                string MyWindow = System.Web.HttpContext.Current.Request.Url.Authority;
                // The gate pass list takes the raw date text without Trim, plus branch, employee
                // and order; it sends no department or service type.
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=StaffGatePassList&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&BranchID=" + ddlBranch.SelectedValue + "&EmpID=" + ddlEmployee.SelectedValue + "&Excel=" + EXCEL + "&Orderby=" + ddlOrderby.SelectedValue, false);
            }
            else if (rbclassSec.Checked == true)
            {
                string MyWindow = System.Web.HttpContext.Current.Request.Url.Authority;
                // Class allocation sends only branch, Excel flag and order.
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=ClassAllocation&BranchID=" + ddlBranch.SelectedValue + "&Excel=" + EXCEL + "&Orderby=" + ddlOrderby.SelectedValue, false);
            }

            // Tested independently of the chain above. The employee list is the only report that
            // sends Designation.
            if (rbEmployeeList.Checked == true)
            {
                string MyWindow = System.Web.HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=EmployeeList&BranchID=" + ddlBranch.SelectedValue + "&EmpID=" + ddlEmployee.SelectedValue + "&Excel=" + EXCEL + "&Department=" + ddlDepartment.SelectedValue + "&Designation=" + ddlDesignation.SelectedValue + "&Orderby=" + ddlOrderby.SelectedValue, false);

            }
        }
        else
        {
            // With UPRINT not "True", no redirect happens and only this message appears.
            lblMsg.Text = "Permission Denied...";
        }

    }
    /// <summary>
    /// Restores the first-load layout: dates, month, criteria and service type are all hidden.
    /// </summary>
    protected void rbEmployeeList_CheckedChanged(object sender, EventArgs e)
    {
        txtFromDate.Visible = false;
        lblFromDate.Visible = false;
        txtToDate.Visible = false;
        lblToDate.Visible = false;
        ddlMonth.Visible = false;
        lblMonth.Visible = false;
        ddlCriteria.Visible = false;
        lblCriteria.Visible = false;
        ddlServiceType.Visible = false;
        lblServiceType.Visible = false;


    }
    /// <summary>
    /// Shows the date range and criteria used by the punch-detail report and hides the month.
    /// Service type visibility is left as it was.
    /// </summary>
    protected void rbAttendance_CheckedChanged(object sender, EventArgs e)
    {
        txtFromDate.Visible = true;
        lblFromDate.Visible = true;
        txtToDate.Visible = true;
        lblToDate.Visible = true;
        ddlMonth.Visible = false;
        lblMonth.Visible = false;
        ddlCriteria.Visible = true;
        lblCriteria.Visible = true;
    }
    /// <summary>
    /// Summary works per month, so the month picker replaces the date range.
    /// </summary>
    protected void rbAttSummary_CheckedChanged(object sender, EventArgs e)
    {
        txtFromDate.Visible = false;
        lblFromDate.Visible = false;
        txtToDate.Visible = false;
        lblToDate.Visible = false;
        ddlMonth.Visible = true;
        lblMonth.Visible = true;
        ddlCriteria.Visible = false;
        lblCriteria.Visible = false;
    }
    /// <summary>
    /// Same layout as the summary: month shown, dates and criteria hidden.
    /// </summary>
    protected void rbAttDetails_CheckedChanged(object sender, EventArgs e)
    {
        txtFromDate.Visible = false;
        lblFromDate.Visible = false;
        txtToDate.Visible = false;
        lblToDate.Visible = false;
        ddlMonth.Visible = true;
        lblMonth.Visible = true;
        ddlCriteria.Visible = false;
        lblCriteria.Visible = false;
    }
    /// <summary>
    /// Builds the same URLs as btnPreview_Click under the same UPRINT check. The only difference is
    /// that Excel is "True", so the viewer exports the report.
    /// </summary>
    protected void btnExport_Click(object sender, EventArgs e)
    {
        // This flag is spelled "True", while preview uses "FALSE".
        string EXCEL = "True";
        if (this.ViewState["UPRINT"].ToString() == "True")
        {
            if (rbAttendance.Checked == true)
            {
                string MyWindow = System.Web.HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=EmpAttendancePunchDetails&BranchID=" + ddlBranch.SelectedValue + "&Criteria1=" + ddlCriteria.SelectedItem.Text + "&FD=" + txtFromDate.Text.Trim() + "&TD=" + txtToDate.Text.Trim() + "&EmpID=" + ddlEmployee.SelectedValue + "&Excel=" + EXCEL + "&Department=" + ddlDepartment.SelectedValue + "&ServiceType=" + ddlServiceType.SelectedValue + "&Orderby=" + ddlOrderby.SelectedValue, false);
            }
            if (rbAttSummary.Checked == true)
            {
                string MyWindow = System.Web.HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=EmpAttendanceSummary&BranchID=" + ddlBranch.SelectedValue
                    + "&FD=" + ddlMonth.SelectedValue + "&Month=" + ddlMonth.SelectedItem.Text + "&EmpID=" + ddlEmployee.SelectedValue + "&Excel=" + EXCEL
                    + "&Department=" + ddlDepartment.SelectedValue + "&ServiceType=" + ddlServiceType.SelectedValue + "&Orderby=" + ddlOrderby.SelectedValue, false);
            }
            if (rbAttDetails.Checked == true)
            {
                string MyWindow = System.Web.HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=AttendanceDetails&BranchID=" + ddlBranch.SelectedValue + "&FD=" + ddlMonth.SelectedValue + "&EmpID=" + ddlEmployee.SelectedValue + "&Month=" + ddlMonth.SelectedItem.Text + "&Excel=" + EXCEL + "&Department=" + ddlDepartment.SelectedValue + "&ServiceType=" + ddlServiceType.SelectedValue + "&Orderby=" + ddlOrderby.SelectedValue, false);

            }
            if (rbtattreport.Checked == true)
            {
                string MyWindow = System.Web.HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=Attreport&BranchID=" + ddlBranch.SelectedValue + "&Excel=" + EXCEL + "&Month=" + ddlMonth.SelectedItem.Text + "&EmpID=" + ddlEmployee.SelectedValue + "&Department=" + ddlDepartment.SelectedValue + "&ServiceType=" + ddlServiceType.SelectedValue + "&Orderby=" + ddlOrderby.SelectedValue, false);
            }
            else if (rbStaffGatePass.Checked == true)
            {
                string MyWindow = System.Web.HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=StaffGatePassList&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&BranchID=" + ddlBranch.SelectedValue + "&EmpID=" + ddlEmployee.SelectedValue + "&Excel=" + EXCEL + "&Orderby=" + ddlOrderby.SelectedValue, false);
            }
            else if (rbclassSec.Checked == true)
            {
                string MyWindow = System.Web.HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=ClassAllocation&BranchID=" + ddlBranch.SelectedValue + "&Excel=" + EXCEL + "&Orderby=" + ddlOrderby.SelectedValue, false);
            }

            if (rbEmployeeList.Checked == true)
            {
                string MyWindow = System.Web.HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=EmployeeList&BranchID=" + ddlBranch.SelectedValue + "&EmpID=" + ddlEmployee.SelectedValue + "&Excel=" + EXCEL + "&Department=" + ddlDepartment.SelectedValue + "&Designation=" + ddlDesignation.SelectedValue + "&Orderby=" + ddlOrderby.SelectedValue, false);

            }
        }
        else
        {
            lblMsg.Text = "Permission Denied...";
        }
    }
    /// <summary>
    /// The Attreport URL sends only the month text, so the month picker is shown and the date
    /// inputs are hidden.
    /// </summary>
    protected void rbtattreport_CheckedChanged(object sender, EventArgs e)
    {
        txtFromDate.Visible = false;
        lblFromDate.Visible = false;
        txtToDate.Visible = false;
        lblToDate.Visible = false;
        ddlMonth.Visible = true;
        lblMonth.Visible = true;
        ddlCriteria.Visible = false;
        lblCriteria.Visible = false;
    }
}
