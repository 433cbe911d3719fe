/*
 * Runs a monthly attendance page. The user picks a branch and a month as MM-yyyy, then generates
 * or views per-employee rows through the USP_MarkAttendance stored procedure via
 * SmsServicesClient, edits absent and paid-holiday figures in the grid, and saves, updates,
 * deletes or locks that month. Page_Load stores per-action permission flags in ViewState (all True
 * for ADMIN, loaded from USP_login for USER), and every button checks one of those flags before
 * calling the service. The chosen month and year also live in ViewState and are refreshed by
 * Generate and View, so Save, Update, Delete and Lock act on whichever month was last loaded. The
 * text of Btnmarkattendance doubles as a mode switch: Generate sets it to Save, while View or an
 * already generated month sets it to Update.
 */
using System;
using System.Data;
using System.Collections;
using System.Web.UI.WebControls;
using WebService;
using System.Globalization;


public partial class Payroll_MarkAttendance : System.Web.UI.Page
{
    /// <summary>
    /// Picks the master page from the Page query-string value; this has to happen in PreInit
    /// because ASP.NET rejects a MasterPageFile change later in the page lifecycle.
    /// </summary>
    protected void Page_PreInit(Object sender, EventArgs e)
    {
        string Masterpage = Request.QueryString["Page"];
        // Only the exact value Payroll selects the payroll master; a missing value or any other
        // value, including a different letter case, falls back to the attendance master.
        if (Masterpage == "Payroll")
        {
            this.MasterPageFile = "~/PayrollHome.master";
        }
        else
        {
            this.MasterPageFile = "~/AttendanceHome.master";
        }

    }
    /// <summary>
    /// On first load sets up permissions, the branch list and a default month; postbacks repeat
    /// only the session check and rely on what ViewState already holds.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // A missing UserID sends the user to login; passing true ends the response, so nothing
        // below runs.
        if (Session["UserID"] != null)
        {
            // The redirect happens only when all three of these session values are gone; if any
            // one is still present the page carries on.
            if (Session["FullName"] == null && Session["FY"] == null && Session["UserName"] == null)
            {
                Response.Redirect("~/Login.aspx",true);
            }

            if (!IsPostBack)
            {

                // Admins get every flag set to the string True, the same form CheckPermission
                // stores, because every handler compares against that exact string.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    BindBranch();
                    DateTime date = DateTime.Today;
                    // Starts from the first day of the current month so that stepping back one
                    // month always lands on a valid day; a run in March gives 02 and the current
                    // year, and one in January gives 12 and the previous year.
                    DateTime myDate = new DateTime(date.Year, DateTime.Today.Month, 1);
                    DateTime dstrdate = myDate.AddMonths(-1);
                    string tstrdate = dstrdate.ToString("MM-yyyy");
                    string month = myDate.AddMonths(-1).ToString("MM-yyyy");
                    string date1;
                    date1 = myDate.AddMonths(-1).ToString("MM-yyyy");
                    // Splitting MM-yyyy puts the two-digit month in dd[0] and the four-digit year
                    // in dd[1]; both are kept as strings in ViewState and converted with
                    // Convert.ToInt32 where numbers are needed.
                    string[] dd = date1.Split('-');

                    ViewState["month"] = dd[0];
                    ViewState["year"] = dd[1];

                    TxtCalendar.Text = month.ToString();
                    ViewState["PageNumber"] = 1;
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // Fills all five flags in ViewState on every path, so the UVIEW read below
                    // always finds a value.
                    CheckPermission();

                    // UVIEW gates the whole page for ordinary users; the other four flags are
                    // checked later by the individual buttons.
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        BindBranch();
                        // Ordinary users default to the current month, whereas admins start on the
                        // previous one.
                        string date = DateTime.Now.ToString("MM-yyyy");

                        if (DateTime.Now.ToString() != null)
                        {
                            string d = DateTime.Now.ToString("MM-yyyy");
                            string[] dd = d.Split('-');

                            ViewState["month"] = dd[0];
                            ViewState["year"] = dd[1];
                            TxtCalendar.Text = date.ToString();
                            ViewState["PageNumber"] = 1;

                        }
                    }
                    else
                    {
                        // Without view rights the content panel is never made visible and this
                        // overlay is the only output.
                        lblContentMessage.Text = "<div class='overlay1'>" +
                               "<div id='fadeandscale_Error1' class='well'>" +
                                  "<h4>Permission Denied...You can't see the Page!</h4>" +
                            "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                        "</div>" +
                    "</div>";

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
    /// Asks USP_login for the user's add, delete, edit, print and view rights. It sends the session
    /// user name and password and the menu name Generate Attendance, then copies the first returned
    /// row's values into ViewState as strings.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            SmsServicesClient Obj = new SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();
            HshIn.Add("Identity", "CheckPermission");
            HshIn.Add("UserName", Session["UserName"]);
            HshIn.Add("Password", Session["Password"]);
            HshIn.Add("MenuName", "Generate Attendance");
            dt = Obj.GetTable("USP_login", HshIn);

            if (dt.Rows.Count > 0)
            {
                // Values are stored as the column text, so a right is granted only where that text
                // is exactly True.
                ViewState["UADD"] = dt.Rows[0]["UADD"].ToString();
                ViewState["UDELETE"] = dt.Rows[0]["UDELETE"].ToString();
                ViewState["UEDIT"] = dt.Rows[0]["UEDIT"].ToString();
                ViewState["UPRINT"] = dt.Rows[0]["UPRINT"].ToString();
                ViewState["UVIEW"] = dt.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                // No matching row means every right is denied.
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";
            }

            Obj = null;
            HshIn = null;
            dt = null;
        }
        catch (Exception ex)
        {
            // A service failure also denies every right and shows the exception text, so a failed
            // permission lookup hides the page rather than opening it.
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            Lblmarkmessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Recalculates a row's paid days and present days after its absent box changes. The TextBox
    /// sits in a grid cell whose parent is the GridViewRow, hence the double Parent hop.
    /// </summary>
    protected void Txtabsent_TextChanged(object sender, EventArgs e)
    {
        TextBox txt = (TextBox)sender;
        GridViewRow gr = (GridViewRow)txt.Parent.Parent;
        var Absent = gr.FindControl("Txtabsent") as TextBox;
        var Holidays = gr.FindControl("TxtPaidHolidays") as TextBox;
        var Paiddays = gr.FindControl("LblPaidDays") as Label;
        var monthdays = gr.FindControl("LblDays") as Label;
        var Present = gr.FindControl("LblPresent") as Label;
        var Workingdays = gr.FindControl("LblWD") as Label;

        // TryParse leaves zero for an empty or non-numeric box, so clearing a field counts as zero
        // days instead of raising an error.
        double.TryParse(Absent.Text, out double absentDays);
        double.TryParse(Holidays.Text.Trim(), out double paidHolidays);
        // Paid days = month days − absent + paid holidays, and present = working days − absent +
        // paid holidays. With 31 month days, 26 working days, 2 absent and 1 holiday this gives 30
        // paid and 25 present. Working days goes through Convert.ToInt32, so that label must hold
        // whole-number text.
        Paiddays.Text = Convert.ToString(Convert.ToDouble(monthdays.Text) - absentDays + paidHolidays);
        Present.Text = Convert.ToString(Convert.ToInt32(Workingdays.Text) - absentDays + paidHolidays);
    }
    /// <summary>
    /// Runs the same recalculation as the absent handler when the paid-holiday box changes, so
    /// editing either box keeps both labels in step.
    /// </summary>
    protected void TxtPaidHolidays_TextChanged(object sender, EventArgs e)
    {
        TextBox txt = (TextBox)sender;
        GridViewRow gr = (GridViewRow)txt.Parent.Parent;
        var Absent = gr.FindControl("Txtabsent") as TextBox;
        var Holidays = gr.FindControl("TxtPaidHolidays") as TextBox;
        var Paiddays = gr.FindControl("LblPaidDays") as Label;
        var monthdays = gr.FindControl("LblDays") as Label;
        var Present = gr.FindControl("LblPresent") as Label;
        var Workingdays = gr.FindControl("LblWD") as Label;

        double.TryParse(Absent.Text, out double absentDays);
        double.TryParse(Holidays.Text.Trim(), out double paidHolidays);
        Paiddays.Text = Convert.ToString(Convert.ToDouble(monthdays.Text) - absentDays + paidHolidays);
        Present.Text = Convert.ToString(Convert.ToInt32(Workingdays.Text) - absentDays + paidHolidays);
    }
    /// <summary>
    /// Needs print rights; reads the month from TxtCalendar into ViewState, then either reports
    /// that attendance already exists or generates fresh rows.
    /// </summary>
    protected void BtnGenerate_Click(object sender, EventArgs e)
    {
        if (ViewState["UPRINT"].ToString() == "True")
        {
            Lblmarkmessage.Style["display"] = "block";
            // Puts the main button into Save mode; GridBindCheckData switches it back to Update if
            // the month was already generated.
            Btnmarkattendance.Text = "Save";
            TxtCalendar.Text.ToString();

            string date1Str = TxtCalendar.Text;
            // Expects MM-yyyy text; without a dash there is no parts[1] and the indexing throws.
            string[] parts = date1Str.Split('-');
            ViewState["month"] = parts[0];
            ViewState["year"] = parts[1];
            if (ViewState["month"] != null && ViewState["year"] != null)
            {

                GridBindCheckData(Convert.ToInt32(ViewState["month"]), Convert.ToInt32(ViewState["year"]));

            }
            Lblmarkmessage.Style["display"] = "Block";
        }
        else
        {
            Lblmarkmessage.Text = "<div class='overlay1'>" +
                            "<div id='fadeandscale_Error' class='well'>" +
                               "<h4>Permission Denied...</h4>" +
                         "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                     "</div>" +
                 "</div>";
        }
    }

    /// <summary>
    /// Fills the branch dropdown from Usp_MasterBindData for the session user and financial year,
    /// showing ShortCode and using ID as the value. The selected ID is the BranchID sent with later
    /// queries. Any failure is swallowed and leaves the dropdown as it was.
    /// </summary>
    private void BindBranch()
    {
        try
        {


            SmsServicesClient Obj = new SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();

            HshIn.Add("Identity", "BindBranch");
            HshIn.Add("UserID", Session["Userid"].ToString());
            HshIn.Add("FY", Session["FY"].ToString());

            dt = Obj.GetTable("Usp_MasterBindData", HshIn);

            ddlBranch.DataTextField = "ShortCode";
            ddlBranch.DataValueField = "ID";
            ddlBranch.DataSource = dt;
            ddlBranch.DataBind();

            Obj = null;
            HshIn = null;
            dt = null;

        }
        catch (Exception)
        {


        }
    }
    /// <summary>
    /// Asks the procedure in select mode whether attendance already exists for this month, year,
    /// financial year and branch before anything is generated.
    /// </summary>
    private void GridBindCheckData(int month, int year)
    {
        SmsServicesClient Obj = new SmsServicesClient();
        Hashtable HshIn = new Hashtable();
        DataTable dt = new DataTable();

        HshIn.Add("Identity", "select");
        HshIn.Add("year", year);
        HshIn.Add("AttMonth", month);
        HshIn.Add("FY", Session["FY"]);
        HshIn.Add("BranchID", ddlBranch.SelectedValue);
        dt = Obj.GetTable("USP_MarkAttendance", HshIn);

        // Existing rows mean the month is already generated: the user is told to use View, the
        // button goes to Update mode, and the grid is made visible without being rebound here, so
        // it shows whatever it last held.
        if (dt.Rows.Count > 0)
        {
            Lblmarkmessage.Style["display"] = "block";
            Lblmarkmessage.Text = "<div class='overlay1'>" +
                                  "<div id='fadeandscale' class='well'>" +
                                     "<h4>Record Already Generated !! \n Please Click View </h4>" +
                               "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                           "</div>" +
                       "</div>";

            GridView1.Visible = true;
            Btnmarkattendance.Text = "Update";
        }
        else
        {
            // Passes the ViewState month and year rather than the parameters; each caller stores
            // the same values in ViewState first, so they match.
            GridBind(Convert.ToInt32(ViewState["month"]), Convert.ToInt32(ViewState["year"]));
        }


        Obj = null;
        HshIn = null;
        dt = null;




    }
    /// <summary>
    /// Parses TxtCalendar strictly as MM-yyyy (ParseExact throws on any other text) and re-formats
    /// it in the invariant culture. It then stores month and year, hides the message and runs the
    /// same existence check as Generate.
    /// </summary>
    private void GridBind()
    {
        DateTime date = DateTime.ParseExact(TxtCalendar.Text, "MM-yyyy", null);
        var strDate = date.ToString("MM-yyyy", CultureInfo.InvariantCulture);
        string date1 = strDate;
        string[] parts = date1.Split('-');
        ViewState["month"] = parts[0];
        ViewState["year"] = parts[1];
        Lblmarkmessage.Style["display"] = "none";
        GridBindCheckData(Convert.ToInt32(ViewState["month"]), Convert.ToInt32(ViewState["year"]));
    }
    /// <summary>
    /// Changing the month reloads saved attendance ordered by name, exactly as the View button
    /// does.
    /// </summary>
    protected void TxtCalendar_TextChanged(object sender, EventArgs e)
    {
        ViewAttendance("Name");
    }

    /// <summary>
    /// Calls the procedure in GridBind mode to produce the month's rows for the selected branch and
    /// financial year, then binds them to the grid.
    /// </summary>
    private void GridBind(int month, int year)
    {
        SmsServicesClient Obj = new SmsServicesClient();
        Hashtable HshIn = new Hashtable();
        DataTable dt = new DataTable();

        HshIn.Add("Identity", "GridBind");
        HshIn.Add("month", month);
        HshIn.Add("year", year);
        HshIn.Add("FY", Session["FY"]);
        HshIn.Add("BranchID", ddlBranch.SelectedValue);
        dt = Obj.GetTable("USP_MarkAttendance", HshIn);

        if (dt.Rows.Count > 0)
        {
            GridView1.DataSource = dt;
            GridView1.DataBind();


            Lblmarkmessage.Text = "<div class='overlay1'>" +
                                  "<div id='fadeandscale' class='well'>" +
                                     "<h4>Record Generated Successfully</h4>" +
                               "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                           "</div>" +
                       "</div>";

            GridView1.Visible = true;
            // The total is read from the count column of the first returned row, so the result
            // must carry that column. It is shown in lblRecordCount and kept in ViewState as
            // CountRecord.
            lblRecordCount.Text = dt.Rows[0]["count"].ToString();
            ViewState["CountRecord"] = dt.Rows[0]["count"];
        }
        else
        {

            Lblmarkmessage.Text = "<div class='overlay1'>" +
                            "<div id='fadeandscale_Error1' class='well'>" +
                               "<h4>Please First Be Record Generate Then Save Record!</h4>" +
                        "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                    "</div>" +
                "</div>";

            // An empty result hides the grid and resets the count to zero.
            GridView1.Visible = false;
            lblRecordCount.Text = "0";
            ViewState["CountRecord"] = "0";
        }

        Obj = null;
        HshIn = null;
        dt = null;


    }
    /// <summary>
    /// Saves or updates every grid row, depending on the button's mode and the matching right. Any
    /// exception from either path lands in the catch below, and its message replaces the overlay.
    /// </summary>
    protected void Btnmarkattendance_Click(object sender, EventArgs e)
    {
        Lblmarkmessage.Style["display"] = "block";
        try
        {
            // Save mode needs add rights and Update mode needs edit rights; a mode without its
            // right, or any other button text, falls through to Permission Denied.
            if (Btnmarkattendance.Text == "Save" && ViewState["UADD"].ToString() == "True")
            {
                Lblmarkmessage.Style["display"] = "block";
                // Once any row fails, later successes stop overwriting the message, so the success
                // text remains only if every row succeeded. For example, if row A saves, B fails
                // and C saves, the user sees B's error.
                bool anyFailed = false;
                foreach (GridViewRow gr in GridView1.Rows)
                {
                    var Absent = gr.FindControl("Txtabsent") as TextBox;
                    var Holidays = gr.FindControl("TxtPaidHolidays") as TextBox;
                    var txtWeekOffCome = gr.FindControl("txtWeekOffCome") as Label;
                    var ID = gr.FindControl("LblID") as Label;
                    var EmpID = gr.FindControl("LblEmpID") as Label;
                    var Code = gr.FindControl("LblEmpCode") as Label;
                    var Name = gr.FindControl("LblName") as Label;
                    var MonthDays = gr.FindControl("LblDays") as Label;
                    var Sunday = gr.FindControl("LblSunday") as Label;
                    var Weekoff = gr.FindControl("LblWeekOff") as Label;
                    var Workingdays = gr.FindControl("LblWD") as Label;
                    var Present = gr.FindControl("LblPresent") as Label;
                    var Paiddays = gr.FindControl("LblPaidDays") as Label;
                    var Late = gr.FindControl("lblLateCount") as Label;
                    var LateAb = gr.FindControl("lblLateAb") as Label;
                    var AbsentWL = gr.FindControl("lblAbsentAL") as Label;
                    var Leave = gr.FindControl("lblHalfDay") as Label;
                    var Leaves = gr.FindControl("LblLeaves") as Label;
                    var Holiday = gr.FindControl("LblHoliDay") as Label;


                    // Each row is sent as its own Insert call carrying its month, year, financial
                    // year and the session user ID, so success is judged row by row.
                    SmsServicesClient Obj = new SmsServicesClient();
                    Hashtable HshIn = new Hashtable();

                    // Insert identifies the row by employee ID, month and year; only the Update
                    // path also sends the row ID.
                    HshIn.Add("EmpID", EmpID.Text);
                    HshIn.Add("AttMonth", ViewState["month"]);
                    HshIn.Add("year", ViewState["year"]);
                    HshIn.Add("FY", Session["FY"]);
                    HshIn.Add("MonthDays", MonthDays.Text);
                    HshIn.Add("Sunday", Sunday.Text);
                    HshIn.Add("WeekOff", Weekoff.Text);
                    HshIn.Add("WorkingDays", Workingdays.Text);
                    HshIn.Add("Present", Present.Text);
                    HshIn.Add("Absent", Absent.Text);
                    HshIn.Add("PaidHoliday", Holidays.Text);
                    HshIn.Add("Late", Late.Text);
                    HshIn.Add("LateAb", LateAb.Text);
                    HshIn.Add("AbsentWL", AbsentWL.Text);
                    HshIn.Add("PaidDays", Paiddays.Text);
                    HshIn.Add("WeekOffCome", txtWeekOffCome.Text);

                    HshIn.Add("Leaves", Leaves.Text);
                    HshIn.Add("HalfDay", Leave.Text);
                    HshIn.Add("UserID", Session["UserID"]);

                    HshIn.Add("HoliDay", Holiday.Text);


                    HshIn.Add("Identity", "Insert");
                    int Result = Obj.GetExecuteQuery("USP_MarkAttendance", HshIn);
                    // A result above zero counts as saved; zero or less shows the
                    // exists-or-payhead message and marks the batch as failed.
                    if (Result > 0)
                    {
                        GridView1.Visible = true;
                        if (!anyFailed)
                        Lblmarkmessage.Text = "<div class='overlay1'>" +
                                  "<div id='fadeandscale' class='well'>" +
                                     "<h4>Record Saved Successfully</h4>" +
                               "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                           "</div>" +
                       "</div>";
                    }
                    else
                    {
                        Lblmarkmessage.Text = "<div class='overlay1'>" +
                                  "<div id='fadeandscale_Error1' class='well'>" +
                                     "<h4>Record Exist or Employee Payhead Not Defined!</h4>" +
                               "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                           "</div>" +
                       "</div>";
                        anyFailed = true;
                    }
                    Obj = null;
                    HshIn = null;

                }



            }
            else if (Btnmarkattendance.Text == "Update" && ViewState["UEDIT"].ToString() == "True")
            {
                Update();
                Lblmarkmessage.Style["display"] = "block";
            }
            else
            {
                Lblmarkmessage.Text = "<div class='overlay1'>" +
                                "<div id='fadeandscale_Error' class='well'>" +
                                   "<h4>Permission Denied...</h4>" +
                             "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                         "</div>" +
                     "</div>";
            }

        }
        catch (Exception ex)
        {
            Lblmarkmessage.Text = ex.Message;

        }
    }


    /// <summary>
    /// Loads saved attendance for the selected month, ordered by name.
    /// </summary>
    protected void BtnView_Click(object sender, EventArgs e)
    {
        ViewAttendance("Name");
    }

    /// <summary>
    /// Needs print rights. Parses the month strictly, then asks the procedure in GetData mode for
    /// that month, the financial year and the branch, passing OrderBy through as Name or Code.
    /// </summary>
    protected void ViewAttendance(string OrderBy)
    {
        if (ViewState["UPRINT"].ToString() == "True")
        {
            DateTime date = DateTime.ParseExact(TxtCalendar.Text, "MM-yyyy", null);
            var strDate = date.ToString("MM-yyyy", CultureInfo.InvariantCulture);

            string date1 = strDate;
            string[] parts = date1.Split('-');
            ViewState["month"] = parts[0];
            ViewState["year"] = parts[1];

            SmsServicesClient Obj = new SmsServicesClient();
            Lblmarkmessage.Style["display"] = "none";
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();

            HshIn.Add("AttMonth", ViewState["month"]);
            HshIn.Add("FY", Session["FY"]);
            HshIn.Add("BranchID", ddlBranch.SelectedValue);
            HshIn.Add("OrderBy", OrderBy);
            HshIn.Add("Identity", "GetData");
            dt = Obj.GetTable("USP_MarkAttendance", HshIn);

            // Found rows are bound and the count comes from the first row's count column; the
            // button switches to Update so the next click edits these rows.
            if (dt.Rows.Count > 0)
            {
                GridView1.DataSource = dt;
                GridView1.DataBind();
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dt.Rows[0]["count"];
                GridView1.Visible = true;
                Btnmarkattendance.Text = "Update";
            }
            else
            {
                Lblmarkmessage.Style["display"] = "block";
                Lblmarkmessage.Text = "<div class='overlay1'>" +
                                  "<div id='fadeandscale_Error' class='well'>" +
                                     "<h4>Attendance not Generated !!</h4>" +
                               "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                           "</div>" +
                       "</div>";
                // With no rows the grid is hidden and the month is reported as not generated;
                // CountRecord is stored here as the number 0, whereas GridBind stores the string
                // "0".
                GridView1.Visible = false;
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            Obj = null;
            HshIn = null;
            dt = null;

        }
        else
        {
            Lblmarkmessage.Text = "<div class='overlay1'>" +
                                "<div id='fadeandscale_Error' class='well'>" +
                                   "<h4>Permission Denied...</h4>" +
                             "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                         "</div>" +
                     "</div>";
        }
    }
    protected void BtnReset_Click(object sender, EventArgs e)
    {
        Reset();
    }

    /// <summary>
    /// Clears the message and month text and hides the grid; ViewState month, year and the button
    /// mode are left unchanged, so Delete and Lock still target the last loaded month.
    /// </summary>
    private void Reset()
    {
        Lblmarkmessage.Style["display"] = "none";
        TxtCalendar.Text = string.Empty;
        GridView1.Visible = false;
    }
    /// <summary>
    /// Sends each grid row to the procedure in Update mode, identified by the row ID from LblID
    /// plus employee ID and month. Its only caller is Btnmarkattendance_Click, whose catch shows
    /// any exception raised here.
    /// </summary>
    protected void Update()
    {
        bool anyFailed = false;
        foreach (GridViewRow gr in GridView1.Rows)
        {
            var Absent = gr.FindControl("Txtabsent") as TextBox;
            var Holidays = gr.FindControl("TxtPaidHolidays") as TextBox;
            var ID = gr.FindControl("LblID") as Label;
            var EmpID = gr.FindControl("LblEmpID") as Label;
            var Code = gr.FindControl("LblEmpCode") as Label;
            var Name = gr.FindControl("LblName") as Label;
            var MonthDays = gr.FindControl("LblDays") as Label;
            var Sunday = gr.FindControl("LblSunday") as Label;
            var Weekoff = gr.FindControl("LblWeekOff") as Label;
            var Workingdays = gr.FindControl("LblWD") as Label;
            var Present = gr.FindControl("LblPresent") as Label;
            var Paiddays = gr.FindControl("LblPaidDays") as Label;
            var Late = gr.FindControl("lblLateCount") as Label;
            var LateAb = gr.FindControl("lblLateAb") as Label;
            var AbsentWL = gr.FindControl("lblAbsentAL") as Label;
            var Leaves = gr.FindControl("LblLeaves") as Label;
            var Leave = gr.FindControl("lblHalfDay") as Label;
            var txtWeekOffCome = gr.FindControl("txtWeekOffCome") as Label;
            var Holiday = gr.FindControl("LblHoliDay") as Label;

            SmsServicesClient Obj = new SmsServicesClient();
            Hashtable HshIn = new Hashtable();

            HshIn.Add("Identity", "Update");
            HshIn.Add("ID", ID.Text);
            HshIn.Add("EmpID", EmpID.Text);
            HshIn.Add("AttMonth", ViewState["month"]);
            HshIn.Add("FY", Session["FY"]);
            HshIn.Add("MonthDays", MonthDays.Text);
            HshIn.Add("Sunday", Sunday.Text);
            HshIn.Add("WeekOff", Weekoff.Text);
            HshIn.Add("WorkingDays", Workingdays.Text);
            HshIn.Add("Present", Present.Text);
            HshIn.Add("Absent", Absent.Text);
            HshIn.Add("PaidHoliday", Holidays.Text);
            HshIn.Add("Late", Late.Text);
            HshIn.Add("LateAb", LateAb.Text);
            HshIn.Add("AbsentWL", AbsentWL.Text);
            HshIn.Add("PaidDays", Paiddays.Text);
            HshIn.Add("Leaves", Leaves.Text);
            HshIn.Add("HalfDay", Leave.Text);
            HshIn.Add("WeekOffCome", txtWeekOffCome.Text);
            HshIn.Add("HoliDay", Holiday.Text);

            int Result = Obj.GetExecuteQuery("USP_MarkAttendance", HshIn);
            if (Result > 0)
            {
                // Same rule as Save: once a row fails, its failure message stays even if later
                // rows succeed.
                if (!anyFailed)
                Lblmarkmessage.Text = "<div class='overlay1'>" +
                          "<div id='fadeandscale' class='well'>" +
                             "<h4>Record Updated Successfully</h4>" +
                       "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                   "</div>" +
               "</div>";
            }
            else
            {
                Lblmarkmessage.Text = "<div class='overlay1'>" +
                                "<div id='fadeandscale_Error' class='well'>" +
                                   "<h4>Record Not Updated or Locked</h4>" +
                             "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                         "</div>" +
                     "</div>";
                anyFailed = true;
            }

            // Keeps the button in Update mode after each row, so a repeated click edits the same
            // rows again.
            Btnmarkattendance.Text = "Update";
            Obj = null;
            HshIn = null;


        }
    }
    /// <summary>
    /// Needs delete rights; removes the branch's attendance for the ViewState month and financial
    /// year with one DeleteAttendance call, hiding the grid when the result is above zero.
    /// </summary>
    protected void BtnDelete_Click(object sender, EventArgs e)
    {
        if (ViewState["UDELETE"].ToString() == "True")
        {
            Lblmarkmessage.Style["display"] = "block";
            SmsServicesClient Obj = new SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();

            HshIn.Add("FY", Session["FY"]);
            // The month comes from ViewState, meaning the month last set by page load, Generate or
            // View, which may differ from what TxtCalendar currently shows.
            HshIn.Add("AttMonth", ViewState["month"]);
            HshIn.Add("Identity", "DeleteAttendance");
            HshIn.Add("BranchID", ddlBranch.SelectedValue);
            int Result = Obj.GetExecuteQuery("USP_MarkAttendance", HshIn);
            if (Result > 0)
            {
                Lblmarkmessage.Text = "<div class='overlay1'>" +
                                   "<div id='fadeandscale' class='well'>" +
                                      "<h4>Record Deleted Successfully</h4>" +
                                "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                            "</div>" +
                        "</div>";
                GridView1.Visible = false;
            }
            else
            {
                Lblmarkmessage.Text = "<div class='overlay1'>" +
                                "<div id='fadeandscale_Error' class='well'>" +
                                   "<h4>Record Not Deleted or Locked.</h4>" +
                             "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                         "</div>" +
                     "</div>";
            }
            Obj = null;
            HshIn = null;
        }
        else
        {
            Lblmarkmessage.Text = "<div class='overlay1'>" +
                                "<div id='fadeandscale_Error' class='well'>" +
                                   "<h4>Permission Denied...</h4>" +
                             "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                         "</div>" +
                     "</div>";
        }
    }
    /// <summary>
    /// Reloads the view sorted by employee code; Name_Click below sorts by name.
    /// </summary>
    protected void Code_Click(object sender, EventArgs e)
    {
        ViewAttendance("Code");
    }
    protected void Name_Click(object sender, EventArgs e)
    {
        ViewAttendance("Name");
    }

    /// <summary>
    /// Gives only the first data row an inline height of 5px; header, footer and all other rows are
    /// left alone.
    /// </summary>
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            if (e.Row.RowIndex == 0)
                e.Row.Style.Add("height", "5px");
        }

    }
    /// <summary>
    /// Recomputes paid and present days when the week-off box changes, using the same formula as
    /// the absent handler.
    /// </summary>
    protected void txtWeekOffCome_TextChanged(object sender, EventArgs e)
    {
        TextBox txt = (TextBox)sender;
        GridViewRow gr = (GridViewRow)txt.Parent.Parent;
        var Absent = gr.FindControl("Txtabsent") as TextBox;
        var Holidays = gr.FindControl("TxtPaidHolidays") as TextBox;
        var Paiddays = gr.FindControl("LblPaidDays") as Label;
        var monthdays = gr.FindControl("LblDays") as Label;
        var Present = gr.FindControl("LblPresent") as Label;
        var Workingdays = gr.FindControl("LblWD") as Label;

        double absentDays = Convert.ToDouble(Absent.Text);
        double paidHolidays = Convert.ToDouble(Holidays.Text.Trim());
        Paiddays.Text = Convert.ToString(Convert.ToDouble(monthdays.Text) - absentDays + paidHolidays);
        Present.Text = Convert.ToString(Convert.ToInt32(Workingdays.Text) - absentDays + paidHolidays);
    }

    /// <summary>
    /// Locking requires add rights; without them the handler shows Permission Denied and returns
    /// before any service call.
    /// </summary>
    protected void btnLock_Click(object sender, EventArgs e)
    {
        if (ViewState["UADD"].ToString() != "True")
        {
            Lblmarkmessage.Style["display"] = "block";
            Lblmarkmessage.Text = "<div class='overlay1'>" +
                                "<div id='fadeandscale_Error' class='well'>" +
                                   "<h4>Permission Denied...</h4>" +
                             "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                         "</div>" +
                     "</div>";
            return;
        }
        SmsServicesClient Obj = new SmsServicesClient();
        Hashtable HshIn = new Hashtable();
        // LockAtt is sent the ViewState month and the financial year; a result above zero is
        // reported as locked, anything else as not locked.
        HshIn.Add("Identity", "LockAtt");
        HshIn.Add("AttMonth", ViewState["month"]);
        HshIn.Add("FY", Session["FY"]);
        int Locked = Obj.GetExecuteQuery("USP_MarkAttendance", HshIn);
        if (Locked > 0)
        {
            Lblmarkmessage.Style["display"] = "block";
            Lblmarkmessage.Text = "<div class='overlay1'>" +
                      "<div id='fadeandscale' class='well'>" +
                         "<h4>Attendance Locked Successfully</h4>" +
                   "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
               "</div>" +
           "</div>";
        }
        else
        {
            Lblmarkmessage.Style["display"] = "block";
            Lblmarkmessage.Text = "<div class='overlay1'>" +
                     "<div id='fadeandscale_Error' class='well'>" +
                        "<h4>Attendance Not Locked</h4>" +
                  "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
              "</div>" +
          "</div>";
        }


    }
}
