/*
 * Lets a signed-in user pick a payroll report and its filters, then redirects to the shared report
 * viewer with those choices in the query string. On first load, Page_Load stores the user's rights
 * in view state (all "True" for ADMIN, looked up by CheckPermission for USER) and fills the
 * branch, employee, month and department lists. The CheckedChanged handlers show or hide the
 * month, format, deduction and card-side inputs for the chosen report. btnPreview_Click and
 * btnExport_Click both need the print right and build almost the same URLs, differing in the Excel
 * flag. The month comes from the server dropdown ddlMonth or from the client-side
 * ddlmon/ddlmonName, depending on the report and format.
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
using System.Drawing;
using System.Net.Mail;
using System.Web.Services;

public partial class Reports_Payroll_PayrollWizard : System.Web.UI.Page
{
    /// <summary>
    /// Without a UserID in session the request is redirected to the login page and nothing else
    /// runs. Binding and the rights setup happen only on the first GET; after that, view state
    /// carries the rights and the list contents across postbacks.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                DateTime fistday;
                // Only the user types ADMIN and USER are handled; the check is case-insensitive
                // because both sides are upper-cased.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    // Rights are stored as the strings "True"/"False" because every later check
                    // compares with the exact string "True".
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    // BindBranch must run before BindEmpName, which filters employees by
                    // ddlBranch.SelectedValue. With no placeholder row in the branch list, that
                    // value is the first branch.
                    BindBranch();
                    BindEmpName();
                    BindMonth();

                    DateTime FirstDate = DateTime.Today;// Get current Day
                    // Builds the first day of the current month so that AddMonths(-1) always lands
                    // on a valid date. For example, 15 March gives 1 March, then 1 February, then
                    // "02", then 2, then "2"; in January it gives December of the previous year,
                    // which becomes "12".
                    fistday = new DateTime(FirstDate.Year, DateTime.Today.Month, 1);
                    // The default month is the previous one and is written without a leading zero,
                    // so that value must exist among the IDs bound by BindMonth. In ASP.NET,
                    // setting a SelectedValue that isn't in the list throws.
                    ddlMonth.SelectedValue = Convert.ToInt32(fistday.AddMonths(-1).ToString("MM")).ToString();
                    Dropdowndepartment();
                    // The card-side and format options start hidden; they appear only once the
                    // I-card or salary-detail report is chosen.
                    lblFront.Visible = false;
                    rbFront.Visible = false;
                    lblBack.Visible = false;
                    rbBack.Visible = false;

                    lblFormat1.Visible = false;
                    rbFormat1.Visible = false;
                    lblformat2.Visible = false;
                    rbformat2.Visible = false;
                    // Hides the client-side month picker with CSS rather than Visible, so its
                    // markup is still rendered and script can still reach it.
                    divdllMonth.Style["display"] = "none";
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // Fills the five rights in view state. If the lookup fails, they all become
                    // "False", so the check below denies the view.
                    CheckPermission();
                    // Without the view right nothing is bound and only the denial message is
                    // shown.
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        BindBranch();
                        BindEmpName();
                        BindMonth();

                        DateTime FirstDate = DateTime.Today;// Get current Day
                        fistday = new DateTime(FirstDate.Year, DateTime.Today.Month, 1);
                        ddlMonth.SelectedValue = Convert.ToInt32(fistday.AddMonths(-1).ToString("MM")).ToString();
                        Dropdowndepartment();
                        lblFront.Visible = false;
                        rbFront.Visible = false;
                        lblBack.Visible = false;
                        rbBack.Visible = false;

                        lblFormat1.Visible = false;
                        rbFormat1.Visible = false;
                        lblformat2.Visible = false;
                        rbformat2.Visible = false;
                    }
                    else
                    {
                        lblContentMessage.ForeColor = System.Drawing.Color.Red;
                        lblContentMessage.Text = "Permission Denied...You can't see the Page!";
                    }
                }
            }
            //For Make a default dropdown values to a dynamic content
            ScriptManager.RegisterStartupScript(this, this.GetType(), "InitializeDropdown", "setDefaultSelectedValues();", true);
            // Both scripts are registered on every authenticated request, postbacks included,
            // under different keys so that both are emitted. They call client functions that set
            // up the client-side month controls after each render.
            ScriptManager.RegisterStartupScript(this, this.GetType(), "InitializeDropdown2", "calldropdow();", true);
        }
        else Response.Redirect("~/Login.aspx", true);
    }
    #region Checkpermission
    /// <summary>
    /// Loads this user's rights for the "Payroll REPORTS" menu into view state as the strings
    /// "True"/"False". If no row matches, every right is set to "False". If the call fails, every
    /// right is set to "False" as well and the message label shows the error.
    /// </summary>
    private void CheckPermission()
    {
        // Every failure path leaves all five rights as "False", so a failed lookup never grants
        // access.
        try
        {
            SmsServicesClient proxy = new SmsServicesClient();
            Hashtable hsPara = new Hashtable();
            DataTable dt = new DataTable();
            // The credentials and the fixed menu name are sent to the USP_login procedure through
            // the service's GetTable call.
            hsPara.Add("Identity", "CheckPermission");
            hsPara.Add("UserName", Session["UserName"]);
            hsPara.Add("Password", Session["Password"]);
            hsPara.Add("MenuName", "Payroll REPORTS");
            dt = proxy.GetTable("USP_login", hsPara);
            // Only the first row is read. If several rows come back for this menu, the rest are
            // ignored.
            if (dt.Rows.Count > 0)
            {
                // Each value is stored as its ToString text. A right counts as granted only if
                // that text is exactly "True".
                ViewState["UADD"] = dt.Rows[0]["UADD"].ToString();
                ViewState["UDELETE"] = dt.Rows[0]["UDELETE"].ToString();
                ViewState["UEDIT"] = dt.Rows[0]["UEDIT"].ToString();
                ViewState["UPRINT"] = dt.Rows[0]["UPRINT"].ToString();
                ViewState["UVIEW"] = dt.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";
            }
            proxy = null;
            hsPara = null;
            dt = null;
        }
        catch (Exception ex)
        {
            // The exception text goes to lblMsg, but the caller then shows lblContentMessage's
            // denial.
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblMsg.Text = ex.Message;
        }
    }
    #endregion
    #region DropDownBind
    /// <summary>
    /// Unlike the other binders, this one has no try/catch, so a service failure here propagates
    /// out of Page_Load.
    /// </summary>
    private void Dropdowndepartment()
    {
        SmsServicesClient proxy = new SmsServicesClient();
        Hashtable hsPara = new Hashtable();
        DataTable dt = new DataTable();
        hsPara.Add("Identity", "mstBindDD");
        hsPara.Add("TableName", "Department");
        dt = proxy.GetTable("Usp_MasterBindData", hsPara);
        // Adds a "Select" row with ID "0" at index 0 so the list starts on a placeholder. Until a
        // department is chosen, the reports receive Department=0. The returned table must have
        // FullName and ID columns, or these assignments throw.
        DataRow dr = dt.NewRow();
        dr["FullName"] = "Select";
        dr["ID"] = "0";
        dt.Rows.InsertAt(dr, 0);
        ddlDepartment.DataSource = dt;
        ddlDepartment.DataTextField = "FullName";
        ddlDepartment.DataValueField = "ID";
        ddlDepartment.DataBind();
        proxy = null;
        hsPara = null;
        dt = null;
    }
    /// <summary>
    /// Branch list for the current user and financial year. It has no placeholder row, so some
    /// branch is always selected when any rows exist.
    /// </summary>
    private void BindBranch()
    {
        // Any failure is swallowed and leaves ddlBranch unbound with no message. BindEmpName then
        // filters by an empty branch value.
        try
        {
            SmsServicesClient proxy = new SmsServicesClient();
            Hashtable hsPara = new Hashtable();
            DataTable dt = new DataTable();
            hsPara.Add("Identity", "BindBranch");
            // Reads the session key "Userid" while Page_Load checks "UserID".
            hsPara.Add("UserID", Session["Userid"].ToString());
            hsPara.Add("FY", Session["FY"].ToString());
            dt = proxy.GetTable("Usp_MasterBindData", hsPara);
            ddlBranch.DataTextField = "ShortCode";
            ddlBranch.DataValueField = "ID";
            ddlBranch.DataSource = dt;
            ddlBranch.DataBind();
            proxy = null;
            hsPara = null;
            dt = null;
        }
        catch (Exception ex)
        {
        }
    }
    /// <summary>
    /// Fills the server-side month list. Its IDs are the values sent as Month by the reports that
    /// use ddlMonth.
    /// </summary>
    private void BindMonth()
    {
        SmsServicesClient proxy = new SmsServicesClient();
        Hashtable hsPara = new Hashtable();
        DataTable dt = new DataTable();
        hsPara.Add("Identity", "BindMonth");
        dt = proxy.GetTable("USP_tblStudentAttendance", hsPara);
        // Placeholder "Select" with ID 0 goes first. The count check is then true even when the
        // service returns no months, so the list is always bound.
        DataRow dr = dt.NewRow();
        dr["MonthName"] = "Select";
        dr["ID"] = 0;
        dt.Rows.InsertAt(dr, 0);
        if (dt.Rows.Count > 0)
        {
            ddlMonth.DataTextField = "MonthName";
            ddlMonth.DataValueField = "ID";
            ddlMonth.DataSource = dt;
            ddlMonth.DataBind();
        }
        proxy = null;
        hsPara = null;
        dt = null;
    }
    /// <summary>
    /// Employee list for the branch now selected. Page_Load and ddlBranch_SelectedIndexChanged call
    /// it, so changing branch resets the employee choice to the placeholder.
    /// </summary>
    private void BindEmpName()
    {
        try
        {
            SmsServicesClient proxy = new SmsServicesClient();
            Hashtable hsPara = new Hashtable();
            DataTable dt = new DataTable();
            hsPara.Add("Identity", "MstBindEmployee");
            // This reads the branch selection, which is why BindBranch must bind first.
            hsPara.Add("BranchID", ddlBranch.SelectedValue);
            dt = proxy.GetTable("USP_masterBindData", hsPara);
            // The placeholder ID "0" is what the reports receive as EmpID when no single employee
            // is chosen.
            DataRow dr = dt.NewRow();
            dr["EmpFullName"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);
            ddlEmployee.DataSource = dt;
            ddlEmployee.DataTextField = "EmpFullName";
            ddlEmployee.DataValueField = "ID";
            ddlEmployee.DataBind();
            proxy = null;
            hsPara = null;
            dt = null;
        }
        catch (Exception ex)
        {
        }
    }
    #endregion

    /// <summary>
    /// Sends the user to the report viewer with the chosen report's filters as query parameters and
    /// Excel=FALSE. Only the first checked report radio in this else-if order is used; if none is
    /// checked, nothing happens and no message is shown.
    /// </summary>
    protected void btnPreview_Click(object sender, EventArgs e)

    {
        // UPRINT was set on first load and comes back through view state, so the permission holds
        // for the whole page visit.
        if (ViewState["UPRINT"].ToString() == "True")
        {
            // These start from the client-side month controls; each branch overwrites the ones its
            // report needs. In the salary-detail branch, "month" is reused to carry the format
            // name, not a month.
            string monthID = ddlmon.Value;

            string month = ddlmon.Value;

            string Month = ddlmonName.Value;
            // Value="True" for Excel
            string Value = "FALSE";

            // Redirects with endResponse false, so the request is not aborted: the rest of this
            // method and the page lifecycle still run, but the else-if chain ensures only one
            // redirect is issued.
            if (rbSalaryRegister.Checked)
            {
                Month = ddlMonth.SelectedItem.Text;
                string Url = HttpContext.Current.Request.Url.Authority;
                // Month carries the server dropdown's ID and MonthName its text. For example, ID 2
                // and text February become Month=2&MonthName=February.
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=SalaryRegister&BranchID=" + ddlBranch.SelectedValue + "&EmpID=" + ddlEmployee.SelectedValue + "&Excel=" + Value + "&Month=" + ddlMonth.SelectedValue + "&MonthName=" + Month + "&Department=" + ddlDepartment.SelectedValue + "&Dept=" + ddlDepartment.SelectedItem.Text + "&Orderby=" + ddlOrderby.SelectedValue, false);

            }
            else if (rbSalaryDetail.Checked)
            {

                // Format1 reads the server month dropdown. Otherwise Format2 is sent with the
                // client-side month, and MonthName stays as ddlmonName's value.
                if (rbFormat1.Checked)
                {
                    monthID = ddlMonth.SelectedValue;
                    Month = ddlMonth.SelectedItem.Text;
                    month = "Format1";

                }
                else
                {
                    // For example, Format1 with ddlMonth set to 3/"March" sends Month=3,
                    // MonthName=March and Format=Format1. Format2 sends ddlmon's value and
                    // Format=Format2.
                    monthID = ddlmon.Value;
                    month = "Format2";

                }


                string Url = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=SalaryDetail&BranchID=" + ddlBranch.SelectedValue + "&EmpID=" + ddlEmployee.SelectedValue + "&EmpName=" + ddlEmployee.SelectedItem.Text + "&MonthName=" + Month + "&Excel=" + Value + "&Month=" + monthID + "&Department=" + ddlDepartment.SelectedValue + "&Dept=" + ddlDepartment.SelectedItem.Text + "&Orderby=" + ddlOrderby.SelectedValue + "&Format=" + month, false);
            }

            else if (PayStructure.Checked)
            {
                string Types;
                Types = null;
                // Types is "WihtoutDed" when the without-deductions radio is checked and "WithDed"
                // in every other case, including when neither is checked. The value is passed as
                // spelled. No month is sent for this report.
                if (rbWithoutDed.Checked)
                {
                    Types = "WihtoutDed";
                }
                else
                {
                    Types = "WithDed";
                }
                string Url = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=PayStructure&BranchID=" + ddlBranch.SelectedValue + "&EmpID=" + ddlEmployee.SelectedValue + "&Excel=" + Value + "&Department=" + ddlDepartment.SelectedValue  + "&Dept=" + ddlDepartment.SelectedItem.Text + "&Orderby=" + ddlOrderby.SelectedValue + "&Types=" + Types, false);

            }

            else if (rbSalarySummary.Checked)
            {
                string Url = HttpContext.Current.Request.Url.Authority;
                // For a ListItem, SelectedItem.ToString() returns its Text, so MonthName gets the
                // month's display name here.
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=SalarySummary&BranchID=" + ddlBranch.SelectedValue + "&EmpID=" + ddlEmployee.SelectedValue + "&Excel=" + Value + "&Month=" + ddlMonth.SelectedValue + "&Department=" + ddlDepartment.SelectedValue + "&MonthName=" + ddlMonth.SelectedItem.ToString() + "&Dept=" + ddlDepartment.SelectedItem.Text + "&Orderby=" + ddlOrderby.SelectedValue, false);
            }

            else if (rbSalarySlip.Checked)
            {
                // The salary slip uses only the client-side month pair (ddlmon for Month,
                // ddlmonName for MonthName) and ignores the server month dropdown, which
                // rbSalarySlip_CheckedChanged hides.
                month = ddlmon.Value;
                string Url = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=SalarySlip&BranchID=" + ddlBranch.SelectedValue + "&Excel=" + Value + "&Month=" + month + "&EmpID=" + ddlEmployee.SelectedValue + "&EmpName=" + ddlEmployee.SelectedItem.Text + "&Department=" + ddlDepartment.SelectedValue + "&MonthName=" + Month + "&Dept=" + ddlDepartment.SelectedItem.Text + "&Orderby=" + ddlOrderby.SelectedValue, false);
            }

            else if (rbPayGrandSummary.Checked)
            {
                string Url = HttpContext.Current.Request.Url.Authority;
                // For this report, Month carries the month's display text rather than its ID, as
                // it also does for GrandSummary.
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=PayRegisterGrandSummary&BranchID=" + ddlBranch.SelectedValue + "&Excel=" + Value + "&Month=" + ddlMonth.SelectedItem.Text + "&EmpID=" + ddlEmployee.SelectedValue + "&Department=" + ddlDepartment.SelectedValue + "&Dept=" + ddlDepartment.SelectedItem.Text + "&Orderby=" + ddlOrderby.SelectedValue, false);
            }


            else if (rbSalaryBank.Checked)
            {
                string Url = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=SalaryForBank&BranchID=" + ddlBranch.SelectedValue + "&Excel=" + Value + "&Month=" + ddlMonth.SelectedValue + "&EmpID=" + ddlEmployee.SelectedValue + "&MonthName=" + ddlMonth.SelectedItem.ToString()+ "&Department=" + ddlDepartment.SelectedValue + "&Dept=" + ddlDepartment.SelectedItem.Text + "&Orderby=" + ddlOrderby.SelectedValue, false);
            }

            else if (rbEmployeeList.Checked)
            {
                string Url = HttpContext.Current.Request.Url.Authority;
                // The employee list sends neither a month nor the department's display text.
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=EmployeeList&BranchID=" + ddlBranch.SelectedValue + "&EmpID=" + ddlEmployee.SelectedValue + "&Excel=" + Value + "&Department=" + ddlDepartment.SelectedValue + "&Orderby=" + ddlOrderby.SelectedValue, false);
            }

            else if (rbGrandSummary.Checked)
            {
                string Url = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=GrandSummary&BranchID=" + ddlBranch.SelectedValue + "&EmpID=" + ddlEmployee.SelectedValue + "&Excel=" + Value + "&Department=" + ddlDepartment.SelectedValue + "&Month=" + ddlMonth.SelectedItem.Text + "&Dept=" + ddlDepartment.SelectedItem.Text + "&Orderby=" + ddlOrderby.SelectedValue, false);
            }

            else if (rbtIcard.Checked)
            {
                // If neither side is checked, SICardType is sent empty.
                string strType = string.Empty;
                if (rbFront.Checked)
                {
                    strType = "FRONT";
                }
                else if (rbBack.Checked)
                {
                    strType = "BACK";
                }
                string Url = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=EmpIcard&BranchID=" + ddlBranch.SelectedValue + "&EmpID=" + ddlEmployee.SelectedValue + "&SICardType=" + strType + "" + "&Excel=" + Value + "&Department=" + ddlDepartment.SelectedValue + "&Orderby=" + ddlOrderby.SelectedValue, false);
            }
        }
        else
        {
            // Reached when the print right is not "True". No redirect takes place and the message
            // appears on this page.
            lblMsg.ForeColor = System.Drawing.Color.Red;
            lblMsg.Text = "Permission Denied...";
        }
    }

    /// <summary>
    /// Shows msg in a browser alert once the page loads.
    /// </summary>
    public void ShowMessage(string msg)
    {
        // JavaScriptStringEncode escapes quotes and line breaks, so any message text stays inside
        // the alert's string literal.
        String scriptString = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        // Uses a fixed key, so if this is called more than once in a request, only the first
        // registered alert is emitted.
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", scriptString, true);
    }

    /// <summary>
    /// Same routing as btnPreview, with Excel set to "True". Some reports send fewer parameters
    /// here, for example no MonthName for SalarySlip.
    /// </summary>
    protected void btnExport_Click(object sender, EventArgs e)
    {
        // Uses the same view-state right as preview: exporting also needs the print right.
        if (ViewState["UPRINT"].ToString() == "True")
        {
            string monthID = ddlmon.Value;

            string month = ddlmon.Value;

            string Month = ddlmonName.Value;

            // Value="True" for Excel
            string Value = "True";

            // Checks the report radios in a different order from btnPreview_Click, and several
            // reports send fewer parameters than in preview.
            if (rbSalaryRegister.Checked == true)
            {
                Month = ddlMonth.SelectedItem.Text;
                string Url = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=SalaryRegister&BranchID=" + ddlBranch.SelectedValue + "&EmpID=" + ddlEmployee.SelectedValue + "&Excel=" + Value + "&Month=" + ddlMonth.SelectedValue + "&MonthName=" + Month + "&Department=" + ddlDepartment.SelectedValue + "&Dept=" + ddlDepartment.SelectedItem.Text + "&Orderby=" + ddlOrderby.SelectedValue, false);

            }

            else if (rbSalaryDetail.Checked)
            {

                if (rbFormat1.Checked)
                {
                    monthID = ddlMonth.SelectedValue;
                    Month = ddlMonth.SelectedItem.Text;
                    month = "Format1";
                }
                else
                {
                    monthID = ddlmon.Value;
                    month = "Format2";
                }


                string Url = HttpContext.Current.Request.Url.Authority;
                // MonthName holds the hidden-field name for Format2 and the server dropdown name
                // for Format1.
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=SalaryDetail&BranchID=" + ddlBranch.SelectedValue + "&EmpID=" + ddlEmployee.SelectedValue + "&Excel=" + Value + "&Month=" + monthID + "&MonthName=" + Month + "&Department=" + ddlDepartment.SelectedValue + "&Dept=" + ddlDepartment.SelectedItem.Text + "&Orderby=" + ddlOrderby.SelectedValue + "&Format=" + month, false);
            }

            else if (rbSalarySlip.Checked == true)
            {
                string Url = HttpContext.Current.Request.Url.Authority;
                // Sends monthID, which still holds ddlmon's value here, and sends no MonthName or
                // EmpName.
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=SalarySlip&BranchID=" + ddlBranch.SelectedValue + "&Excel=" + Value + "&Month=" + monthID + "&EmpID=" + ddlEmployee.SelectedValue + "&Department=" + ddlDepartment.SelectedValue + "&Dept=" + ddlDepartment.SelectedItem.Text + "&Orderby=" + ddlOrderby.SelectedValue, false);
            }
            else if (rbPayGrandSummary.Checked == true)
            {
                string Url = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=PayRegisterGrandSummary&BranchID=" + ddlBranch.SelectedValue + "&Excel=" + Value + "&Month=" + ddlMonth.SelectedItem.Text + "&EmpID=" + ddlEmployee.SelectedValue + "&Department=" + ddlDepartment.SelectedValue + "&Dept=" + ddlDepartment.SelectedItem.Text + "&Orderby=" + ddlOrderby.SelectedValue, false);
            }


            else if (rbSalarySummary.Checked == true)
            {
                string Url = HttpContext.Current.Request.Url.Authority;
                // Unlike preview, no MonthName is sent for the salary summary in export.
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=SalarySummary&BranchID=" + ddlBranch.SelectedValue + "&EmpID=" + ddlEmployee.SelectedValue + "&Excel=" + Value + "&Month=" + ddlMonth.SelectedValue  + "&Department=" + ddlDepartment.SelectedValue + "&Dept=" + ddlDepartment.SelectedItem.Text + "&Orderby=" + ddlOrderby.SelectedValue, false);
            }
            else if (rbEmployeeList.Checked == true)
            {
                string Url = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=EmployeeList&BranchID=" + ddlBranch.SelectedValue + "&EmpID=" + ddlEmployee.SelectedValue + "&Excel=" + Value + "&Department=" + ddlDepartment.SelectedValue + "&Orderby=" + ddlOrderby.SelectedValue, false);
            }

            else if (rbSalaryBank.Checked == true)
            {
                string Url = HttpContext.Current.Request.Url.Authority;
                // Keeps MonthName for the bank report, taken from the selected ListItem's text.
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=SalaryForBank&BranchID=" + ddlBranch.SelectedValue + "&Excel=" + Value + "&Month=" + ddlMonth.SelectedValue + "&EmpID=" + ddlEmployee.SelectedValue + "&Department=" + ddlDepartment.SelectedValue + "&MonthName=" + ddlMonth.SelectedItem.ToString()+ "&Dept=" + ddlDepartment.SelectedItem.Text + "&Orderby=" + ddlOrderby.SelectedValue, false);
            }
            else if (rbGrandSummary.Checked == true)
            {
                string Url = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=GrandSummary&BranchID=" + ddlBranch.SelectedValue + "&EmpID=" + ddlEmployee.SelectedValue + "&Excel=" + Value + "&Department=" + ddlDepartment.SelectedValue + "&Month=" + ddlMonth.SelectedItem.Text + "&Dept=" + ddlDepartment.SelectedItem.Text + "&Orderby=" + ddlOrderby.SelectedValue, false);
            }

            else if (PayStructure.Checked == true)
            {
                string Types;
                Types = null;
                if (rbWithoutDed.Checked == true)
                {
                    Types = "WihtoutDed";
                }
                else
                {
                    Types = "WithDed";
                }
                string Url = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=PayStructure&BranchID=" + ddlBranch.SelectedValue + "&EmpID=" + ddlEmployee.SelectedValue + "&Excel=" + Value + "&Department=" + ddlDepartment.SelectedValue + "&Dept=" + ddlDepartment.SelectedItem.Text + "&Orderby=" + ddlOrderby.SelectedValue + "&Types=" + Types, false);

            }
            else if (rbtIcard.Checked)
            {
                string strType = string.Empty;
                if (rbFront.Checked)
                {
                    strType = "FRONT";
                }
                else if (rbBack.Checked)
                {
                    strType = "BACK";
                }
                string Url = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=EmpIcard&BranchID=" + ddlBranch.SelectedValue + "&EmpID=" + ddlEmployee.SelectedValue + "&SICardType=" + strType + "" + "&Excel=" + Value + "&Department=" + ddlDepartment.SelectedValue + "&Orderby=" + ddlOrderby.SelectedValue, false);
            }
        }
        else
        {
            lblMsg.ForeColor = System.Drawing.Color.Red;
            lblMsg.Text = "Permission Denied...";
        }
    }
    /// <summary>
    /// Salary slip: swaps the server month dropdown for the client-side picker and hides the
    /// card-side, deduction and format options. lblMonth stays visible as the caption for the
    /// client-side picker.
    /// </summary>
    protected void rbSalarySlip_CheckedChanged(object sender, EventArgs e)
    {
        lblFront.Visible = false;
        rbFront.Visible = false;
        lblBack.Visible = false;
        rbBack.Visible = false;

        lblMonth.Visible = true;
        rbWithDed.Visible = false;
        rbWithoutDed.Visible = false;

        // Setting Visible to false stops ddlMonth from rendering, but it still keeps its
        // view-state selection on the server.
        ddlMonth.Visible = false;

        lblFormat1.Visible = false;
        rbFormat1.Visible = false;
        lblformat2.Visible = false;
        rbformat2.Visible = false;
        // The client-side picker is shown through CSS; it stays rendered in the other modes, just
        // hidden.
        divdllMonth.Style["display"] = "block";

    }

    /// <summary>
    /// Grand summary uses the server month dropdown and hides every other optional input, including
    /// the client-side picker.
    /// </summary>
    protected void rbGrandSummary_CheckedChanged(object sender, EventArgs e)
    {
        lblFront.Visible = false;
        rbFront.Visible = false;
        lblBack.Visible = false;
        rbBack.Visible = false;



        ddlMonth.Visible = true;
        lblMonth.Visible = true;

        rbWithDed.Visible = false;
        rbWithoutDed.Visible = false;

        lblFormat1.Visible = false;
        rbFormat1.Visible = false;
        lblformat2.Visible = false;
        rbformat2.Visible = false;
        divdllMonth.Style["display"] = "none";


        
    }
    /// <summary>
    /// Salary register shows the same inputs as grand summary: only the server month dropdown.
    /// </summary>
    protected void rbSalaryRegister_CheckedChanged(object sender, EventArgs e)
    {
        lblFront.Visible = false;
        rbFront.Visible = false;
        lblBack.Visible = false;
        rbBack.Visible = false;

        ddlMonth.Visible = true;
        lblMonth.Visible = true;

        rbWithDed.Visible = false;
        rbWithoutDed.Visible = false;


        lblFormat1.Visible = false;
        rbFormat1.Visible = false;
        lblformat2.Visible = false;
        rbformat2.Visible = false;
        divdllMonth.Style["display"] = "none";

    }
    /// <summary>
    /// Salary detail shows the format radios along with the server month dropdown. Choosing a
    /// format afterwards swaps the pickers through rbFormat1/rbformat2.
    /// </summary>
    protected void rbSalaryDetail_CheckedChanged(object sender, EventArgs e)
    {
        lblFront.Visible = false;
        rbFront.Visible = false;
        lblBack.Visible = false;
        rbBack.Visible = false;

        ddlMonth.Visible = true;
        lblMonth.Visible = true;

        rbWithDed.Visible = false;
        rbWithoutDed.Visible = false;
        // The client-side picker starts hidden here, whichever format radio is currently checked.
        divdllMonth.Style["display"] = "none";

        lblFormat1.Visible = true;
        rbFormat1.Visible = true;
        lblformat2.Visible = true;
        rbformat2.Visible = true;
    }
    /// <summary>
    /// The employee list needs no month, so both month inputs are hidden along with all other
    /// options.
    /// </summary>
    protected void rbEmployeeList_CheckedChanged(object sender, EventArgs e)
    {
        lblFront.Visible = false;
        rbFront.Visible = false;
        lblBack.Visible = false;
        rbBack.Visible = false;


        ddlMonth.Visible = false;
        lblMonth.Visible = false;

        rbWithDed.Visible = false;
        rbWithoutDed.Visible = false;


        lblFormat1.Visible = false;
        rbFormat1.Visible = false;
        lblformat2.Visible = false;
        rbformat2.Visible = false;
        divdllMonth.Style["display"] = "none";
    }
    /// <summary>
    /// I-card shows the front/back choice, whose value becomes SICardType, and hides all month
    /// inputs.
    /// </summary>
    protected void rbtIcard_CheckedChanged(object sender, EventArgs e)
    {
        lblFront.Visible = true;
        rbFront.Visible = true;
        lblBack.Visible = true;
        rbBack.Visible = true;


        ddlMonth.Visible = false;
        lblMonth.Visible = false;

        rbWithDed.Visible = false;
        rbWithoutDed.Visible = false;


        lblFormat1.Visible = false;
        rbFormat1.Visible = false;
        lblformat2.Visible = false;
        rbformat2.Visible = false;
        divdllMonth.Style["display"] = "none";
    }
    /// <summary>
    /// Rebinding on branch change keeps the employee list limited to the chosen branch and resets
    /// the selection to the "Select" placeholder.
    /// </summary>
    protected void ddlBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindEmpName();
    }
    /// <summary>
    /// Pay structure shows the with/without-deduction radios that set Types. It does not touch
    /// divdllMonth, so that keeps the display the previous handler gave it.
    /// </summary>
    protected void PayStructure_CheckedChanged(object sender, EventArgs e)
    {
        lblFront.Visible = false;
        rbFront.Visible = false;
        lblBack.Visible = false;
        rbBack.Visible = false;

        ddlMonth.Visible = true;
        lblMonth.Visible = true;

        rbWithDed.Visible = true;
        rbWithoutDed.Visible = true;

        lblFormat1.Visible = false;
        rbFormat1.Visible = false;
        lblformat2.Visible = false;
        rbformat2.Visible = false;

    }
    /// <summary>
    /// Format1 takes its month from the server dropdown, so that dropdown is shown and the
    /// client-side picker hidden.
    /// </summary>
    protected void rbFormat1_CheckedChanged(object sender, EventArgs e)
    {
        ddlMonth.Visible = true;
        divdllMonth.Style["display"] = "none";
    }
    /// <summary>
    /// Format2 takes its month from the client-side ddlmon/ddlmonName, so that picker is shown and
    /// the server dropdown hidden.
    /// </summary>
    protected void rbformat2_CheckedChanged(object sender, EventArgs e)
    {
        ddlMonth.Visible = false;
        divdllMonth.Style["display"] = "block";
    }
}
