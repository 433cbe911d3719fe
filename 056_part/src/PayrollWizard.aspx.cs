/*
 * Runs a report-selection page for attendance and leave reports. On the first request from a
 * signed-in session, it sets five permission flags in ViewState and fills the branch, employee,
 * month, department and service-type dropdowns. Admin users get every flag set to "True", and USER
 * accounts get them from a lookup in CheckPermission. Each data call creates an SmsServicesClient
 * and sends a procedure name plus a Hashtable of parameters whose "Identity" entry names the
 * lookup. Radio-button handlers switch between a date-range layout and a month layout. The Preview
 * and Export buttons redirect to a report viewer page with the chosen values in the query string,
 * and the two differ mainly in the Excel flag.
 */
using System;
using System.Web.UI;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using WebService;

public partial class Reports_Payroll_PayrollWizard : System.Web.UI.Page
{
    /// <summary>
    /// Binding and flag setup happen only when a session user exists and the request is not a
    /// postback, so later postbacks rely on the ViewState flags and control state saved on first
    /// load. A UserType other than ADMIN or USER matches neither branch, so no flags are set and no
    /// lists are bound.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!(Session["UserID"] == null))
        {
            if (!IsPostBack)
            {
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    // BindBranch must run before BindEmpName and Servicetype, because both read
                    // ddlBranch.SelectedValue to scope their lookups.
                    BindBranch();
                    BindEmpName();
                    // The fixed dd/MM/yyyy pattern with the invariant culture keeps slashes as
                    // separators whatever the server culture is.
                    txtFromDate.Text = System.DateTime.Now.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    txtToDate.Text = System.DateTime.Now.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    BindMonth();
                    DateTime month = DateTime.Today;
                    DateTime First = new DateTime(month.Year, System.DateTime.Today.Month, 1);
                    // Preselects the previous month by taking the first of this month, stepping
                    // back one month and parsing its "MM" text to drop the leading zero. For
                    // example, March gives "02", then 2, then "2", and January gives December's
                    // "12". BindMonth runs first so the list already holds an item with that ID.
                    ddlMonth.SelectedValue = Convert.ToInt32(First.AddMonths(-1).ToString("MM")).ToString();
                    Dropdowndepartment();
                    Servicetype();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // CheckPermission sets UVIEW in every path, including its fallbacks, so the
                    // check below can read it.
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        BindBranch();
                        BindEmpName();
                        txtFromDate.Text = System.DateTime.Now.ToString("dd/MM/yyyy");
                        txtToDate.Text = System.DateTime.Now.ToString("dd/MM/yyyy");
                        BindMonth();
                        DateTime month = DateTime.Today;
                        DateTime First = new DateTime(month.Year, System.DateTime.Today.Month, 1);
                        ddlMonth.SelectedValue = Convert.ToInt32(First.AddMonths(-1).ToString("MM")).ToString();
                        Dropdowndepartment();
                        Servicetype();
                    }
                    else
                    {
                        lblContentMessage.ForeColor = System.Drawing.Color.Red;
                        lblContentMessage.Text = "Permission Denied...You can't see the Page!";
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
    /// <summary>
    /// Sends the session user name, password and the menu name "PAYROLL WIZARD" to USP_login, then
    /// copies the first returned row's UADD, UDELETE, UEDIT, UPRINT and UVIEW columns into
    /// ViewState as strings. Other handlers grant access only when a flag reads exactly "True".
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            SmsServicesClient ws = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable tab = new DataTable();
            ht.Add("Identity", "CheckPermission");
            ht.Add("UserName", Session["UserName"]);
            ht.Add("Password", Session["Password"]);
            ht.Add("MenuName", "PAYROLL WIZARD");
            tab = ws.GetTable("USP_login", ht);
            // When no row comes back, every flag becomes "False", so the user can neither view the
            // page nor preview or export.
            if (tab.Rows.Count > 0)
            {
                ViewState["UADD"] = tab.Rows[0]["UADD"].ToString();
                ViewState["UDELETE"] = tab.Rows[0]["UDELETE"].ToString();
                ViewState["UEDIT"] = tab.Rows[0]["UEDIT"].ToString();
                ViewState["UPRINT"] = tab.Rows[0]["UPRINT"].ToString();
                ViewState["UVIEW"] = tab.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";
            }
            ws = null;
            ht = null;
            tab = null;
        }
        catch (Exception ex)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            // The lookup's error is shown on the page, and every flag is set to "False".
            lblMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Fills the branch list from the session's "Userid" and "FY" values. No "Select" row is added,
    /// so the first returned branch starts out selected and scopes the employee and service-type
    /// lookups. Any exception leaves the list unbound and shows no message.
    /// </summary>
    private void BindBranch()
    {
        try
        {
            SmsServicesClient ws = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable tab = new DataTable();
            ht.Add("Identity", "BindBranch");
            ht.Add("UserID", Session["Userid"].ToString());
            ht.Add("FY", Session["FY"].ToString());
            tab = ws.GetTable("Usp_MasterBindData", ht);
            ddlBranch.DataTextField = "ShortCode";
            ddlBranch.DataValueField = "ID";
            ddlBranch.DataSource = tab;
            ddlBranch.DataBind();
            ws = null;
            ht = null;
            tab = null;
        }
        catch (Exception ex)
        {
        }
    }
    /// <summary>
    /// Fills the month list and puts a "Select" row with ID 0 at the top. There is no try/catch
    /// here, so a service error propagates out of Page_Load.
    /// </summary>
    private void BindMonth()
    {
        SmsServicesClient ws = new SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable tab = new DataTable();
        ht.Add("Identity", "BindMonth");
        tab = ws.GetTable("USP_tblStudentAttendance", ht);
        // NewRow uses the returned table's schema, so assigning the row's MonthName and ID columns
        // needs the procedure to return columns with those names.
        DataRow dr = tab.NewRow();
        dr["MonthName"] = "Select";
        dr["ID"] = 0;
        tab.Rows.InsertAt(dr, 0);
        if (tab.Rows.Count > 0)
        {
            ddlMonth.DataTextField = "MonthName";
            ddlMonth.DataValueField = "ID";
            ddlMonth.DataSource = tab;
            ddlMonth.DataBind();
        }
        ws = null;
        ht = null;
        tab = null;
    }
    /// <summary>
    /// Lists the employees of the selected branch below a "Select" row with ID "0". If no employee
    /// is chosen, the reports receive EmpID=0. Exceptions are swallowed, and the list then keeps
    /// its earlier items.
    /// </summary>
    private void BindEmpName()
    {
        try
        {
            SmsServicesClient ws = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable tab = new DataTable();
            ht.Add("Identity", "MstBindEmployee");
            ht.Add("BranchID", ddlBranch.SelectedValue);
            tab = ws.GetTable("USP_masterBindData", ht);
            DataRow dr = tab.NewRow();
            dr["EmpFullName"] = "Select";
            dr["ID"] = "0";
            tab.Rows.InsertAt(dr, 0);
            ddlEmployee.DataSource = tab;
            ddlEmployee.DataTextField = "EmpFullName";
            ddlEmployee.DataValueField = "ID";
            ddlEmployee.DataBind();
            ws = null;
            ht = null;
            tab = null;
        }
        catch (Exception ex)
        {
        }
    }
    /// <summary>
    /// Departments are looked up without a branch parameter, so this list is bound once and is not
    /// rebuilt when the branch changes.
    /// </summary>
    private void Dropdowndepartment()
    {
        SmsServicesClient ws = new SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable tab = new DataTable();
        ht.Add("Identity", "mstBindDD");
        ht.Add("TableName", "Department");
        tab = ws.GetTable("Usp_MasterBindData", ht);
        DataRow dr = tab.NewRow();
        dr["FullName"] = "Select";
        dr["ID"] = "0";
        tab.Rows.InsertAt(dr, 0);
        ddlDepartment.DataSource = tab;
        ddlDepartment.DataTextField = "FullName";
        ddlDepartment.DataValueField = "ID";
        ddlDepartment.DataBind();
        ws = null;
        ht = null;
        tab = null;
    }
    /// <summary>
    /// Service types are scoped to the selected branch, so ddlBranch_SelectedIndexChanged rebinds
    /// this list along with the employee list.
    /// </summary>
    private void Servicetype()
    {
        SmsServicesClient ws = new SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable tab = new DataTable();
        ht.Add("Identity", "ServiceType");
        ht.Add("BranchID", ddlBranch.SelectedValue);
        tab = ws.GetTable("Usp_MasterBindData", ht);
        DataRow dr = tab.NewRow();
        dr["FullName"] = "Select";
        dr["ID"] = "0";
        tab.Rows.InsertAt(dr, 0);
        ddlServiceType.DataSource = tab;
        ddlServiceType.DataTextField = "FullName";
        ddlServiceType.DataValueField = "ID";
        ddlServiceType.DataBind();
        ws = null;
        ht = null;
        tab = null;
    }
    /// <summary>
    /// A branch change rebuilds only the two lists that depend on the branch. Department and month
    /// stay as they were.
    /// </summary>
    protected void ddlBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindEmpName();
        Servicetype();
    }
    /// <summary>
    /// Passes Excel=FALSE to the report viewer. Each report type has its own if block, and Redirect
    /// is called with endResponse false, so the method carries on after a redirect. If no radio
    /// button is checked, nothing happens.
    /// </summary>
    protected void btnPreview_Click(object sender, EventArgs e)
    {
        string exp = "FALSE";
         // Preview is allowed only when UPRINT holds the exact string "True", as set on first
         // load.
         if (ViewState["UPRINT"].ToString() == "True")
         {
        if(rbAttendance.Checked == true)
        {  
            string strwebsiteurl = HttpContext.Current.Request.Url.Authority;
            // Punch details sends the criteria's display text rather than its value, plus the
            // trimmed From and To dates as typed.
            Response.Redirect("~/elsaTec/ReportViewer.aspx?value=EmpAttendancePunchDetails&BranchID=" + ddlBranch.SelectedValue.ToString() +
            "&Criteria1=" + ddlCriteria.SelectedItem.Text.ToString() + "&FD=" + txtFromDate.Text.ToString().Trim() +
            "&TD=" + txtToDate.Text.ToString().Trim() + "&EmpID=" + ddlEmployee.SelectedValue + "&Excel=" + exp + "&Department=" + ddlDepartment.SelectedValue
            + "&ServiceType=" + ddlServiceType.SelectedValue + "&Orderby=" + ddlOrderby.SelectedValue, false);
        }
        if (rbAttSummary.Checked == true)
        {
            string strwebsiteurl = HttpContext.Current.Request.Url.Authority;
            // The summary uses the month list twice: its ID goes in FD and its name in Month. For
            // example, choosing the item with ID 2 sends FD=2 along with that item's text.
            Response.Redirect("~/elsaTec/ReportViewer.aspx?value=EmpAttendanceSummary&BranchID=" + ddlBranch.SelectedValue.ToString() +
            "&FD=" + ddlMonth.SelectedValue + "&Month=" + ddlMonth.SelectedItem.Text + "&EmpID=" + ddlEmployee.SelectedValue + "&Excel=" + exp
            + "&Department=" + ddlDepartment.SelectedValue + "&ServiceType=" + ddlServiceType.SelectedValue + "&Orderby=" + ddlOrderby.SelectedValue, false);
        }
        if (rbAttDetails.Checked == true)
        {
            string strwebsiteurl = HttpContext.Current.Request.Url.Authority;
            Response.Redirect("~/elsaTec/ReportViewer.aspx?value=AttendanceDetails&BranchID=" + ddlBranch.SelectedValue.ToString() +
            "&FD=" + ddlMonth.SelectedValue + "&EmpID=" + ddlEmployee.SelectedValue + "&Month=" + ddlMonth.SelectedItem.Text +
            "&Excel=" + exp + "&Department=" + ddlDepartment.SelectedValue + "&ServiceType=" + ddlServiceType.SelectedValue + "&Orderby=" + ddlOrderby.SelectedValue, false);
        }

        if(rbtattreport.Checked == true)
        {
            string strwebsiteurl = HttpContext.Current.Request.Url.Authority;
            // This report sends the month name but no FD and no date range.
            Response.Redirect("~/elsaTec/ReportViewer.aspx?value=Attreport&BranchID=" + ddlBranch.SelectedValue.ToString()+
                "&Excel=" + exp + "&Month=" + ddlMonth.SelectedItem.Text + "&EmpID=" + ddlEmployee.SelectedValue + "&Department=" + ddlDepartment.SelectedValue
                + "&ServiceType=" + ddlServiceType.SelectedValue + "&Orderby=" + ddlOrderby.SelectedValue, false);
        }
        if (rbtpendingLeave.Checked == true)
        {
            string strwebsiteurl = HttpContext.Current.Request.Url.Authority;
            // Pending leave sends the date box text without trimming and sends no criteria value.
            Response.Redirect("~/elsaTec/ReportViewer.aspx?value=PendingLeave&BranchID=" + ddlBranch.SelectedValue.ToString() + "&Excel=" + exp + "&FD="
                + txtFromDate.Text + "&TD=" + txtToDate.Text + "&EmpID=" + ddlEmployee.SelectedValue + "&Department=" + ddlDepartment.SelectedValue
                + "&ServiceType=" + ddlServiceType.SelectedValue + "&Orderby=" + ddlOrderby.SelectedValue, false);
        }
         }
         else
         {
             lblMsg.Text = "Permission Denied...";
         }
    }
    /// <summary>
    /// Shows the date-range inputs and hides the month picker, leaving the criteria dropdown's
    /// visibility unchanged.
    /// </summary>
    protected void rbEmployeeList_CheckedChanged(object sender, EventArgs e)
    {
        txtFromDate.Visible = true;
        lblFromDate.Visible = true;
        txtToDate.Visible = true;
        lblToDate.Visible = true;
        ddlMonth.Visible = false;
        lblMonth.Visible = false;
    }
    /// <summary>
    /// Hidden controls are not rendered, but the button handlers still read them, so their last
    /// values still appear in the redirect query string.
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
    /// The summary report takes a month instead of a date range, so only the month picker is shown.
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
    /// Builds the same redirects as btnPreview_Click with Excel=True, again gated on UPRINT being
    /// "True". Unlike the preview, the pending-leave redirect here also sends Criteria1 and trims
    /// the dates.
    /// </summary>
    protected void btnExport_Click(object sender, EventArgs e)
    {
        string exp = "True";
        if (ViewState["UPRINT"].ToString() == "True")
        {
            if (rbAttendance.Checked == true)
        {
            string strwebsiteurl = HttpContext.Current.Request.Url.Authority;
            Response.Redirect("~/elsaTec/ReportViewer.aspx?value=EmpAttendancePunchDetails&BranchID=" + ddlBranch.SelectedValue.ToString() +
            "&Criteria1=" + ddlCriteria.SelectedItem.Text.ToString() + "&FD=" + txtFromDate.Text.ToString().Trim() +
            "&TD=" + txtToDate.Text.ToString().Trim() + "&EmpID=" + ddlEmployee.SelectedValue + "&Excel=" + exp + "&Department=" + ddlDepartment.SelectedValue
            + "&ServiceType=" + ddlServiceType.SelectedValue + "&Orderby=" + ddlOrderby.SelectedValue, false);
        }
        if (rbAttSummary.Checked == true)
        {
            string strwebsiteurl = HttpContext.Current.Request.Url.Authority;
            Response.Redirect("~/elsaTec/ReportViewer.aspx?value=EmpAttendanceSummary&BranchID=" + ddlBranch.SelectedValue.ToString() +
            "&FD=" + ddlMonth.SelectedValue + "&Month=" + ddlMonth.SelectedItem.Text + "&EmpID=" + ddlEmployee.SelectedValue + "&Excel=" + exp
            + "&Department=" + ddlDepartment.SelectedValue + "&ServiceType=" + ddlServiceType.SelectedValue + "&Orderby=" + ddlOrderby.SelectedValue, false);
        }
        if (rbAttDetails.Checked == true)
        {
            string strwebsiteurl = HttpContext.Current.Request.Url.Authority;
            Response.Redirect("~/elsaTec/ReportViewer.aspx?value=AttendanceDetails&BranchID=" + ddlBranch.SelectedValue.ToString() +
            "&FD=" + ddlMonth.SelectedValue + "&EmpID=" + ddlEmployee.SelectedValue + "&Month=" + ddlMonth.SelectedItem.Text +
            "&Excel=" + exp + "&Department=" + ddlDepartment.SelectedValue + "&ServiceType=" + ddlServiceType.SelectedValue + "&Orderby=" + ddlOrderby.SelectedValue, false);
        }

        if (rbtattreport.Checked == true)
        {
            string strwebsiteurl = HttpContext.Current.Request.Url.Authority;
            Response.Redirect("~/elsaTec/ReportViewer.aspx?value=Attreport&BranchID=" + ddlBranch.SelectedValue.ToString() +
                "&Excel=" + exp + "&Month=" + ddlMonth.SelectedItem.Text + "&EmpID=" + ddlEmployee.SelectedValue + "&Department=" + ddlDepartment.SelectedValue
                + "&ServiceType=" + ddlServiceType.SelectedValue + "&Orderby=" + ddlOrderby.SelectedValue, false);
        }
        if (rbtpendingLeave.Checked == true)
        {
            string strwebsiteurl = HttpContext.Current.Request.Url.Authority;
            Response.Redirect("~/elsaTec/ReportViewer.aspx?value=PendingLeave&BranchID=" + ddlBranch.SelectedValue.ToString() +
            "&Criteria1=" + ddlCriteria.SelectedItem.Text.ToString() + "&FD=" + txtFromDate.Text.ToString().Trim() +
            "&TD=" + txtToDate.Text.ToString().Trim() + "&EmpID=" + ddlEmployee.SelectedValue + "&Excel=" + exp + "&Department=" + ddlDepartment.SelectedValue
            + "&ServiceType=" + ddlServiceType.SelectedValue + "&Orderby=" + ddlOrderby.SelectedValue, false);
        }
    }
         else
         {
             lblMsg.Text = "Permission Denied...";
         }
    }
    /// <summary>
    /// The attendance report uses the month layout, the same as the summary and details options.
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
