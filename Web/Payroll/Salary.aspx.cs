/*
 * Code-behind for a payroll page that generates, deletes, locks and views monthly salary records
 * for one branch. Every data call goes through a web service client that takes a stored procedure
 * name and a Hashtable of named parameters, and returns either a DataTable or an affected-row
 * count. On the first request Page_Load loads the branch list, stores the user's five permission
 * flags in ViewState, and defaults the working month to the previous calendar month, also kept in
 * ViewState as "month" and "year". Each button handler reads one of those flags and the stored
 * month before calling the service. Results appear as HTML popup markup in labels and as grids
 * switched between visible and hidden.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Globalization;

public partial class Payroll_Salary :System.Web.UI.Page
{
    /// <summary>
    /// Without Session["UserID"] the user is sent to the login page. All setup runs only on the
    /// first request; the ViewState flags and month then travel with each postback.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                BindBranch();
                ViewState["PageNumber"] =1;
                // Admins get every permission without asking the service. For a user type other
                // than ADMIN or USER no flags are stored, and the permission checks in the button
                // handlers then end in their catch blocks.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;                 
                    // Start from day 1 of this month so that AddMonths(-1) always lands on a valid
                    // date. A day in March gives 1 March, then February. In January it rolls back
                    // to December of the previous year.
                    DateTime firstDayOfTheMonth = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
                    string Monthyear = firstDayOfTheMonth.AddMonths(-1).ToString("MMMM yyyy");
                    // "M yyyy" yields the month without a leading zero, such as "2" and the year,
                    // which the space split turns into the separate ViewState values. The "MMMM
                    // yyyy" text shown in the box uses the current culture's month name, which
                    // GridBind later parses back with the same culture.
                    string Totalmonthyear = firstDayOfTheMonth.AddMonths(-1).ToString("M yyyy");
                    string[] spliteddata = Totalmonthyear.Split(' ');
                    ViewState["month"] = spliteddata[0];
                    ViewState["year"] = spliteddata[1];
                    TxtCalendar.Text = Monthyear;
                } 
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // CheckPermission must run first, because it is the only place that sets
                    // ViewState["UVIEW"] for a USER before it is read here.
                    CheckPermission();

                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        DateTime firstDayOfTheMonth = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
                        string Monthyear = firstDayOfTheMonth.AddMonths(-1).ToString("MMMM yyyy");
                        string Totalmonthyear = firstDayOfTheMonth.AddMonths(-1).ToString("M yyyy");
                        string[] spliteddata = Totalmonthyear.Split(' ');
                        ViewState["month"] = spliteddata[0];
                        ViewState["year"] = spliteddata[1];
                        TxtCalendar.Text = Monthyear;
                    }
                    else
                    {
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                                     
                }
            }
        }
        else
        {
            // Passing true ends the current response, so nothing after the redirect runs.
            Response.Redirect("~/Login.aspx", true);
        }
     
        }

    /// <summary>
    /// Asks USP_login for the "Generate Salary" menu rights of the session's user and copies the
    /// first row's five columns into ViewState as strings. Callers compare against the exact text
    /// "True", so a column value must convert to that string to grant a right. An empty result or
    /// any exception sets all five to "False", denying every action.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient client = new WebService.SmsServicesClient();
            Hashtable htEmp = new Hashtable();
            DataTable dtTable = new DataTable();
            htEmp.Add("Identity", "CheckPermission");
            htEmp.Add("UserName", Session["UserName"]);
            htEmp.Add("Password", Session["Password"]);
            htEmp.Add("MenuName", "Generate Salary");  
            dtTable = client.GetTable("USP_login", htEmp);
            if (dtTable.Rows.Count > 0)
            {
                ViewState["UADD"] = dtTable.Rows[0]["UADD"].ToString();
                ViewState["UDELETE"] = dtTable.Rows[0]["UDELETE"].ToString();
                ViewState["UEDIT"] = dtTable.Rows[0]["UEDIT"].ToString();
                ViewState["UPRINT"] = dtTable.Rows[0]["UPRINT"].ToString();
                ViewState["UVIEW"] = dtTable.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";
            }
            client = null;
            htEmp = null;
            dtTable = null;
        }
        catch (Exception ex)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            Lblmarkmessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Fills the branch drop-down from Usp_MasterBindData for the session user and financial year,
    /// showing ShortCode and posting back ID. That selected ID is the BranchID sent by the
    /// generate, view and detail calls. On an exception the drop-down is left unbound and only the
    /// message label is set.
    /// </summary>
    private void BindBranch()
    {
        try
        {
            WebService.SmsServicesClient client = new WebService.SmsServicesClient();
            Hashtable htEmp = new Hashtable();
            DataTable dtTable = new DataTable();
            htEmp.Add("Identity", "BindBranch");
            htEmp.Add("UserID", Session["Userid"].ToString());
            htEmp.Add("FY", Session["FY"].ToString());
            dtTable = client.GetTable("Usp_MasterBindData", htEmp);
            ddlBranch.DataTextField = "ShortCode";
            ddlBranch.DataValueField = "ID";
            ddlBranch.DataSource = dtTable;
            ddlBranch.DataBind();
            client = null;
            htEmp = null;
            dtTable = null;
        }
        catch (Exception ex)
        {
            Lblmarkmessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// The TextBox sits in a grid cell, so Parent.Parent reaches its GridViewRow, and the row's
    /// sibling controls are found by ID. Paid days = total days − absent + paid holidays, and
    /// present = working days − absent + paid holidays. Example: days 30, working days 26, absent
    /// 2, holidays 1 gives paid 29 and present 25. A blank or non-numeric box counts as 0 because
    /// TryParse sets its output to 0 on failure. LblDays and LblWD are converted directly, so
    /// non-numeric text there throws, and LblWD must also be a whole number.
    /// </summary>
    protected void Txtabsent_TextChanged(object sender, EventArgs e)
    {
        TextBox txt = (TextBox)sender;
        GridViewRow gvrow = (GridViewRow)txt.Parent.Parent;
        TextBox Txtwdays = gvrow.FindControl("Txtabsent") as TextBox;
        TextBox Txtphol = gvrow.FindControl("TxtPaidHolidays") as TextBox;
        Label LblPaidays = gvrow.FindControl("LblPaidDays") as Label;
        Label LblDays = gvrow.FindControl("LblDays") as Label;
        Label LblPresent = gvrow.FindControl("LblPresent") as Label;
        Label LblWD = gvrow.FindControl("LblWD") as Label;

        double absdays;
        double.TryParse(Txtwdays.Text, out absdays);
        double Holiday;
        double.TryParse(Txtphol.Text, out Holiday);
        LblPaidays.Text = Convert.ToString((Convert.ToDouble(LblDays.Text) - (absdays) + Holiday));
        LblPresent.Text = Convert.ToString(Convert.ToInt32(LblWD.Text) - absdays + Holiday);
    }
    /// <summary>
    /// Runs the same calculation as Txtabsent_TextChanged, so editing either box in a row refreshes
    /// both derived labels.
    /// </summary>
    protected void TxtPaidHolidays_TextChanged(object sender, EventArgs e)
    {
        TextBox txt = (TextBox)sender;
        GridViewRow gvrow = (GridViewRow)txt.Parent.Parent;
        TextBox Txtwdays = gvrow.FindControl("Txtabsent") as TextBox;
        TextBox Txtphol = gvrow.FindControl("TxtPaidHolidays") as TextBox;
        Label LblPaidays = gvrow.FindControl("LblPaidDays") as Label;
        Label LblDays = gvrow.FindControl("LblDays") as Label;
        Label LblPresent = gvrow.FindControl("LblPresent") as Label;
        Label LblWD = gvrow.FindControl("LblWD") as Label;

        double absdays;
        double.TryParse(Txtwdays.Text, out absdays);
        double Holiday;
        double.TryParse(Txtphol.Text, out Holiday);
        LblPaidays.Text = Convert.ToString((Convert.ToDouble(LblDays.Text) - (absdays) + Holiday));
        LblPresent.Text = Convert.ToString(Convert.ToInt32(LblWD.Text) - absdays + Holiday);
    }
    /// <summary>
    /// Needs the UPRINT flag. It first asks USP_MarkAttendance ("GetData") whether attendance
    /// exists for the stored month, year and selected branch. Salary generation through
    /// USP_SalaryGenerate runs only when that returns rows. A positive row count counts as success
    /// and disables the button, which is enabled again by a branch change, a delete or a lock. The
    /// message label is made visible first because other handlers hide it.
    /// </summary>
    protected void BtnGenerate_Click(object sender, EventArgs e)
    {
        Lblmarkmessage.Style.Add("display", "block");
        try
        {
            if (ViewState["UPRINT"].ToString() == "True")
            {
                WebService.SmsServicesClient client = new WebService.SmsServicesClient();
                DataTable dtTable = new DataTable();
                Hashtable htEmp = new Hashtable();
                htEmp.Add("AttMonth", ViewState["month"]);
                htEmp.Add("Year", ViewState["year"]);
                htEmp.Add("FY", Session["FY"]);
                htEmp.Add("UserID", Session["UserID"]);
                htEmp.Add("BranchID", ddlBranch.SelectedValue);
                htEmp.Add("Identity", "GetData");
                dtTable = client.GetTable("USP_MarkAttendance", htEmp);
                if (dtTable.Rows.Count > 0)
                {
                    WebService.SmsServicesClient client1 = new WebService.SmsServicesClient();
                    Hashtable htEmp1 = new Hashtable();
                    htEmp1.Add("Month", ViewState["month"]);
                    htEmp1.Add("FY", Session["FY"]);
                    htEmp1.Add("UserID", Session["UserID"]);
                    htEmp1.Add("Year", ViewState["year"]);
                    htEmp1.Add("BranchID", ddlBranch.SelectedValue);
                    int i = client1.GetExecuteQuery("USP_SalaryGenerate", htEmp1);
                    if (i > 0)
                    {
                        Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Salary Generated Please View.!</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                        BtnGenerate.Enabled = false;
                    }
                    else
                    {
                        // Besides the popup markup, a browser alert is registered to run on page
                        // load.
                        this.Page.ClientScript.RegisterStartupScript(this.GetType(), "alert", "alert('Salary not Generated!')", true);
                        Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Salary not Generated!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
                else
                {
                    Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Attendance not Generated for Selected month.!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                client = null;
                htEmp = null;
                dtTable = null;
            }
            else
            {
                Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
           
        }
            catch (Exception ex)
            {
                Lblmarkmessage.Text = ex.Message;
            }
    }
        /// <summary>
        /// A "select" query on USP_MarkAttendance for the month, year, financial year and branch
        /// decides the path. If rows come back, the grid is only made visible, keeping whatever it
        /// was last bound to. Otherwise the grid is bound from the month and year stored in
        /// ViewState, which GridBind() has just set to the same values.
        /// </summary>
        private void GridBindCheckData(int month, int year)
        {
            WebService.SmsServicesClient client = new WebService.SmsServicesClient();
            Hashtable htEmp = new Hashtable();
            DataTable dtTable = new DataTable();
            htEmp.Add("Identity", "select");
            htEmp.Add("year", year);
            htEmp.Add("AttMonth", month);
            htEmp.Add("FY", Session["FY"]);
            htEmp.Add("BranchID", ddlBranch.SelectedValue);

            dtTable = client.GetTable("USP_MarkAttendance", htEmp);
            if (dtTable.Rows.Count > 0)
            {
                Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Already Generated!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                GridView1.Visible = true;
            }
        else
        {
            GridBind(Convert.ToInt32(ViewState["month"]), Convert.ToInt32(ViewState["year"]));
        }
        client = null;
        htEmp = null;
        dtTable = null;
        }
    /// <summary>
    /// TxtCalendar must hold text like "February" plus a year in the current culture's month names.
    /// Any other text makes ParseExact throw, and nothing here catches it. The date is reformatted
    /// as "MM/yyyy" with the invariant culture so that "/" stays a literal slash for the split.
    /// That gives a zero-padded month such as "02", unlike the "2" stored by Page_Load.
    /// Convert.ToInt32 accepts both, but handlers that pass ViewState["month"] straight through
    /// send whichever string was stored last.
    /// </summary>
    private void GridBind()
    {
        DateTime monthyear = DateTime.ParseExact(TxtCalendar.Text, "MMMM yyyy", null);
        string convertedDate = monthyear.ToString("MM/yyyy", CultureInfo.InvariantCulture);
        string htmonth = convertedDate.ToString();
        string[] spliteddata;
        spliteddata = htmonth.Split('/');
        ViewState["month"] = spliteddata[0];
        ViewState["year"] = spliteddata[1];
        Lblmarkmessage.Style.Add("display", "none");
        GridBindCheckData(Convert.ToInt32(ViewState["month"]), Convert.ToInt32(ViewState["year"]));
    }
    /// <summary>
    /// Each change of the month box re-derives the stored month and year and re-runs the
    /// existing-record check.
    /// </summary>
    protected void TxtCalendar_TextChanged(object sender, EventArgs e)
    {
       GridBind();
    }

    /// <summary>
    /// An overload taking numeric month and year. It asks USP_SalaryGenerate ("GridBind") for rows
    /// using only those two values, without branch or financial year. It binds and shows GridView1
    /// when rows exist and hides it otherwise.
    /// </summary>
    private void GridBind(int month, int year)
    {
        WebService.SmsServicesClient client = new WebService.SmsServicesClient();
        Hashtable htEmp = new Hashtable();
        DataTable dtTable = new DataTable();
        htEmp.Add("Identity", "GridBind");
        htEmp.Add("month", month);
        htEmp.Add("year", year);
        dtTable = client.GetTable("USP_SalaryGenerate", htEmp);
        if (dtTable.Rows.Count > 0)
        {
            GridView1.DataSource = dtTable;
            GridView1.DataBind();
            Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Generated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            GridView1.Visible = true;
        }
        else
        {
            GridView1.Visible = false;
        }
        client = null;
        htEmp = null;
        dtTable = null;
    }
    /// <summary>
    /// Needs the UDELETE flag. It calls "DeleteSalary" on USP_MarkAttendance with only the stored
    /// month and the financial year, so the branch and year are not sent. A positive count hides
    /// both grids and re-enables Generate so the month can be produced again.
    /// </summary>
    protected void Btnmarkattendance_Click(object sender, EventArgs e)
    {
        try
        {
            if (ViewState["UDELETE"].ToString() == "True")
            {
                WebService.SmsServicesClient client = new WebService.SmsServicesClient();
                Hashtable htEmp = new Hashtable();
                htEmp.Add("PayMonth", ViewState["month"]);
                htEmp.Add("FY", Session["FY"]);
                htEmp.Add("Identity", "DeleteSalary");
                int i = client.GetExecuteQuery("USP_MarkAttendance", htEmp);
                if (i > 0)
                {
                    Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    GridSalaryDetails.Visible = false;
                    BtnGenerate.Enabled = true;
                    GridView1.Visible = false;
                }
                else
                {
                    Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Deleted.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                client = null;
                htEmp = null;
            }
            else
            {
                Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
            catch (Exception exx)
            {
                Lblmarkmessage.Text = exx.Message;
            }
    }

    /// <summary>
    /// Loads generated salary rows for the stored month, financial year and branch, in the order
    /// named by Orderby, which is "Name" or "Code" from the callers. The record count comes from
    /// the "count" column of the first row, so the procedure must return it on each row. No rows
    /// shows the generate prompt, hides the grid and resets the count to 0. On success the details
    /// grid is hidden, because the two grids are shown one at a time.
    /// </summary>
    private void SalaryaView(string Orderby)
    {
        Lblmarkmessage.Text = string.Empty;
        WebService.SmsServicesClient client = new WebService.SmsServicesClient();
        DataTable dtTable = new DataTable();
        Hashtable htEmp = new Hashtable();
        htEmp.Add("AttMonth", ViewState["month"]);
        htEmp.Add("FY", Session["FY"]);
        htEmp.Add("BranchID", ddlBranch.SelectedValue);
        htEmp.Add("Orderby", Orderby);
        htEmp.Add("Identity", "GetDataSalary");
        dtTable = client.GetTable("USP_MarkAttendance", htEmp);
        if (dtTable.Rows.Count > 0)
        {
            GridView1.DataSource = dtTable;
            GridView1.DataBind();
            lblRecordCount.Text = dtTable.Rows[0]["count"].ToString();
            ViewState["CountRecord"] = dtTable.Rows[0]["count"];
            GridView1.Visible = true;
            GridSalaryDetails.Visible = false;
        }
        else
        {
            Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Salary Not Generated Please Generate!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            GridView1.Visible = false;
            lblRecordCount.Text = "0";
            ViewState["CountRecord"] = 0;
        }
        client = null;
        htEmp = null;
        dtTable = null;
    }
    /// <summary>
    /// Views salaries sorted by name, the same as Name_Click.
    /// </summary>
    protected void BtnView_Click(object sender, EventArgs e)
    {
       SalaryaView("Name");
    }
    /// <summary>
    /// Shows the per-employee salary details from USP_viewSalaryDetails for the stored month,
    /// financial year and branch in GridSalaryDetails. GridView1 is hidden on both outcomes, so
    /// only one grid is visible at a time. Unlike the action buttons, no permission flag is checked
    /// here.
    /// </summary>
    protected void btnSalaryDetails_Click(object sender, EventArgs e)
    {
        Lblmarkmessage.Text = string.Empty;
        WebService.SmsServicesClient client = new WebService.SmsServicesClient();
        Hashtable htEmp = new Hashtable();
        DataTable dtTable = new DataTable();
        htEmp.Add("AttMonth", ViewState["month"]);
        htEmp.Add("FY", Session["FY"]);
        htEmp.Add("BranchID", ddlBranch.SelectedValue);
        dtTable = client.GetTable("USP_viewSalaryDetails", htEmp);
        if (dtTable.Rows.Count > 0)
        {
            GridSalaryDetails.DataSource = dtTable;
            GridSalaryDetails.DataBind();
            GridSalaryDetails.Visible = true;
            GridView1.Visible = false;
        }
        else
        {
            Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Found!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            GridView1.Visible = false;
        }
        client = null;
        htEmp = null;
        dtTable = null;
    }
    /// <summary>
    /// Choosing another branch allows generation again and hides both message labels, so an earlier
    /// popup does not reappear on the next postback.
    /// </summary>
    protected void ddlBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        BtnGenerate.Enabled = true;
        lblContentMessage.Style.Add("display", "none");
        Lblmarkmessage.Style.Add("display", "none");
    }
    /// <summary>
    /// Re-queries the salary list ordered by employee code.
    /// </summary>
    protected void Code_Click(object sender, EventArgs e)
    {
        SalaryaView("Code");
    }
    /// <summary>
    /// Re-queries the salary list ordered by name.
    /// </summary>
    protected void Name_Click(object sender, EventArgs e)
    {
        SalaryaView("Name");
    }
    /// <summary>
    /// Needs the UADD flag. It sends "LockSalary" to USP_MarkAttendance with the stored month and
    /// the financial year. A positive count is handled the same way as a delete: both grids are
    /// hidden and Generate is re-enabled.
    /// </summary>
    protected void btnLock_Click(object sender, EventArgs e)
    {
        try
        {
            if (ViewState["UADD"].ToString() == "True")
            {
                WebService.SmsServicesClient client = new WebService.SmsServicesClient();
                Hashtable htEmp = new Hashtable();
                htEmp.Add("PayMonth", ViewState["month"]);
                htEmp.Add("FY", Session["FY"]);
                htEmp.Add("Identity", "LockSalary");
                int i = client.GetExecuteQuery("USP_MarkAttendance", htEmp);
                if (i > 0)
                {
                    Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    GridSalaryDetails.Visible = false;
                    BtnGenerate.Enabled = true;
                    GridView1.Visible = false;
                }
                else
                {
                    Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Deleted.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                client = null;
                htEmp = null;
            }
            else
            {
                Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception exx)
        {
            Lblmarkmessage.Text = exx.Message;
        }
    }
}
