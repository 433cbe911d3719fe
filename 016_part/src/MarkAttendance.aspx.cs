/*
 * Code-behind for a monthly attendance page. The user picks a branch and a month, generates one
 * row per employee through the USP_MarkAttendance procedure (called via the SmsServicesClient web
 * service), edits absent and paid-holiday counts, then saves, views, updates or deletes that
 * month's records. Page_Load checks the session, sets the permission flags in ViewState (all True
 * for admins, read through CheckPermission for users), binds branches and stores the current month
 * and year. The shared state between postbacks is the ViewState flags, the ViewState month and
 * year, and Btnmarkattendance's text, which Generate sets to "Save" and View sets to "Update".
 * Results appear as popup HTML written into Lblmarkmessage.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Collections;
using System.Globalization;

public partial class Payroll_MarkAttendance : System.Web.UI.Page
{
    /// <summary>
    /// Runs on every request. Without a UserID in session it redirects to the login page. The
    /// permission flags and the month and year are stored only on the first load, in the ADMIN or
    /// USER branch, and later postbacks read them back from ViewState.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            // The empty branch means the request continues when at least one of FullName, FY or
            // UserName is present. It redirects only when all three are null.
            if (Session["FullName"] != null || Session["FY"] != null || Session["UserName"] != null)
            {
               
            }
            else
            {
                Response.Redirect("~/Login.aspx", true);
            }
            if (!IsPostBack)
            {
                // Expects Session["UserType"] to be set. The comparison ignores case because both
                // sides are upper-cased.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    // Admins get every flag as the string "True". The button handlers compare
                    // against that exact string.
                    ViewState["UADD"] = "True"; ViewState["UDELETE"] = "True"; ViewState["UEDIT"] = "True"; ViewState["UPRINT"] = "True"; ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    BindBranch();
                    // "MMMM yyyy" uses the current culture's month name for display. GridBind
                    // later parses this text back with the same pattern.
                    string month = DateTime.Now.ToString("MMMM yyyy");
                    // "M yyyy" gives the month without a leading zero and a space before the year,
                    // so the split yields the month number and the four-digit year as strings.
                    string str =DateTime.Now.ToString("M yyyy");
                    string[] values = str.Split(' ');
                    ViewState["month"] = values[0];
                    ViewState["year"] = values[1];
                    TxtCalendar.Text = month.ToString();
                    // Stored for paging. No handler in this class reads it.
                    ViewState["PageNumber"] = 1;
                   
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // Fills all five flags in ViewState before UVIEW is tested below, so this call
                    // must come first.
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {

                        AllContent.Visible = true;
                        BindBranch();
                        string month = DateTime.Now.ToString("MMMM yyyy");
                        string str = DateTime.Now.ToString("M yyyy");
                        string[] values = str.Split(' ');
                        ViewState["month"] = values[0];
                        ViewState["year"] = values[1];
                        TxtCalendar.Text = month.ToString();
                        ViewState["PageNumber"] = 1;
                       
                    }
                    else
                    {
                        // For a user without view rights only the message is set. The content is
                        // not made visible and no branches or month are stored here.
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
            }
        }
        else
        {
            Response.Redirect("~/Login.aspx", true);
        }
    }
    #region CheckPermission
    /// <summary>
    /// Asks USP_login, with the session user name and password and the menu name, for the rights
    /// the user has on this menu. The first returned row's UADD, UDELETE, UEDIT, UPRINT and UVIEW
    /// values are copied into ViewState as strings.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient clsser = new WebService.SmsServicesClient();
            Hashtable htable = new Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();
            htable.Add("Identity", "CheckPermission");
            htable.Add("UserName", Session["UserName"]);
            htable.Add("Password", Session["Password"]);
            htable.Add("MenuName", "Generate Attendance");
            dt = clsser.GetTable("USP_login", htable);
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
                // With no matching row every right is denied.
                ViewState["UADD"] = "False"; ViewState["UDELETE"] = "False"; ViewState["UEDIT"] = "False"; ViewState["UPRINT"] = "False"; ViewState["UVIEW"] = "False";
            }
            clsser = null; htable = null; dt = null;
        }
        catch (Exception ex)
        {
            // Any failure in the call also denies every right, and the exception text is shown in
            // the message label.
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            Lblmarkmessage.Text = ex.Message;
        }
    }
    #endregion

    /// <summary>
    /// Fires on postback when an absent count changes. It recomputes the row's paid and present
    /// days from the row's labels. Example: LblDays 31, absent 2, paid holidays 1 gives paid days
    /// 30; LblWD 26 gives present 25.
    /// </summary>
    protected void Txtabsent_TextChanged(object sender, EventArgs e)  
    {
        // Hides both message labels so a popup from an earlier action does not show again on this
        // postback.
        Lblmarkmessage.Style.Add("display", "none");
        lblContentMessage.Style.Add("display", "none");
        TextBox Txtabsent = (TextBox)sender;
        // The text box sits inside a grid cell, and the cell sits inside the GridViewRow, so two
        // Parent steps reach the row.
        GridViewRow row = (GridViewRow)Txtabsent.Parent.Parent;

        TextBox Txtabsents = (TextBox)row.FindControl("Txtabsent") as TextBox;
        TextBox TxtPaidHoliday = (TextBox)row.FindControl("TxtPaidHolidays") as TextBox;
        Label LblPaidDays = (Label)row.FindControl("LblPaidDays") as Label;
        Label LblDays = (Label)row.FindControl("LblDays") as Label;
        Label LblPresent = (Label)row.FindControl("LblPresent") as Label;
        Label LblWD = (Label)row.FindControl("LblWD") as Label;

        double txtabsent;
        // TryParse leaves 0 when the text is empty or not numeric, so a blank absent box counts as
        // zero absences.
        double.TryParse(Txtabsents.Text, out txtabsent);
        double txtpaidheloday;
        double.TryParse(TxtPaidHoliday.Text.Trim(), out txtpaidheloday);
        LblPaidDays.Text = Convert.ToString((Convert.ToDouble(LblDays.Text) - Convert.ToDouble(txtabsent) + Convert.ToDouble(txtpaidheloday)));
        // LblWD is parsed as an integer, so a working-days value with a fraction would throw here.
        LblPresent.Text = Convert.ToString((Convert.ToInt32(LblWD.Text) - Convert.ToDouble(txtabsent) + Convert.ToDouble(txtpaidheloday)));
    }

    /// <summary>
    /// Same recalculation as Txtabsent_TextChanged, triggered from the paid-holidays box.
    /// </summary>
    protected void TxtPaidHolidays_TextChanged(object sender, EventArgs e)
    {
        Lblmarkmessage.Style.Add("display", "none");
        lblContentMessage.Style.Add("display", "none");
        TextBox Txtpaidholidays = (TextBox)sender;
        GridViewRow row = (GridViewRow)Txtpaidholidays.Parent.Parent;

        TextBox Txtabsents = (TextBox)row.FindControl("Txtabsent") as TextBox;
        TextBox TxtPaidHoliday = (TextBox)row.FindControl("TxtPaidHolidays") as TextBox;
        Label LblPaidDays = (Label)row.FindControl("LblPaidDays") as Label;
        Label LblDays = (Label)row.FindControl("LblDays") as Label;
        Label LblPresent = (Label)row.FindControl("LblPresent") as Label;
        Label LblWD = (Label)row.FindControl("LblWD") as Label;

        double txtabsent = Convert.ToDouble(Txtabsents.Text);
        double txtpaidholidays = Convert.ToDouble(TxtPaidHoliday.Text.Trim());
        LblPaidDays.Text = Convert.ToString((Convert.ToDouble(LblDays.Text) - Convert.ToDouble(txtabsent) + Convert.ToDouble(txtpaidholidays)));
        LblPresent.Text = Convert.ToString((Convert.ToInt32(LblWD.Text) - Convert.ToDouble(txtabsent) + Convert.ToDouble(txtpaidholidays)));
    }

    /// <summary>
    /// Generation is gated on the UPRINT flag. Setting the button text to "Save" makes the next
    /// Btnmarkattendance click take the insert path.
    /// </summary>
    protected void BtnGenerate_Click(object sender, EventArgs e)
    {
        if (ViewState["UPRINT"].ToString() == "True")
        {
            Btnmarkattendance.Text = "Save";
            // The month and year are kept in ViewState as strings and are converted back to
            // integers for the query.
            if (ViewState["month"] != null && ViewState["year"] != null)
                GridBindCheckData(Convert.ToInt32(ViewState["month"]), Convert.ToInt32(ViewState["year"]));
        }
        else
        {
            Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    #region BindBranch
    private void BindBranch()
    {
        try
        {
            WebService.SmsServicesClient clsser = new WebService.SmsServicesClient();
            Hashtable htable = new Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();
            htable.Add("Identity", "BindBranch");
            htable.Add("UserID", Session["Userid"].ToString());
            htable.Add("FY", Session["FY"].ToString());
            dt = clsser.GetTable("Usp_MasterBindData", htable);
            ddlBranch.DataTextField = "ShortCode";
            ddlBranch.DataValueField = "ID";
            ddlBranch.DataSource = dt;
            ddlBranch.DataBind();
            clsser = null; htable = null; dt = null;
        }
        catch (Exception)
        {
        }
    }
    #endregion

    /// <summary>
    /// Asks USP_MarkAttendance (Identity "select") whether attendance already exists for the year,
    /// month, FY and selected branch. If it does, it shows a message and makes the grid visible
    /// without rebinding it. Otherwise it generates fresh rows.
    /// </summary>
    private void GridBindCheckData(int month, int year)  
    {
        WebService.SmsServicesClient clsser = new WebService.SmsServicesClient();
        Hashtable htable = new Hashtable();
        System.Data.DataTable dt = new System.Data.DataTable();
        htable.Add("Identity", "select");
        htable.Add("year", year);
        htable.Add("AttMonth", month);
        htable.Add("FY", Session["FY"]);
        htable.Add("BranchID", ddlBranch.SelectedValue.ToString()); 

        dt = clsser.GetTable("USP_MarkAttendance", htable);
        if (dt.Rows.Count > 0)
        {
            Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Already Generated !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            GridView1.Visible = true;
        }
        else
        {
            // Uses the ViewState month and year. Both callers have just passed those same values
            // as arguments.
            GridBind(Convert.ToInt32(ViewState["month"]), Convert.ToInt32(ViewState["year"]));
        }
        clsser = null; htable = null; dt = null;
    }

    /// <summary>
    /// Parses the calendar text back into a month and year. ParseExact throws FormatException if
    /// the text does not match "MMMM yyyy", for example after Reset has emptied the box.
    /// </summary>
    private void GridBind()
    {
        DateTime date = DateTime.ParseExact(TxtCalendar.Text.ToString(), "MMMM yyyy", null);
        // "MM" pads the month to two digits, e.g. "03". Convert.ToInt32 later turns that into 3.
        string input = date.ToString("MM/yyyy", CultureInfo.InvariantCulture);
        string[] values = input.Split('/');

        ViewState["month"] = values[0];
        ViewState["year"] = values[1];

        Lblmarkmessage.Style.Add("display", "none");
        GridBindCheckData(Convert.ToInt32(ViewState["month"]), Convert.ToInt32(ViewState["year"]));
    }

    protected void TxtCalendar_TextChanged(object sender, EventArgs e)
    {
        GridBind();
    }

    /// <summary>
    /// Asks USP_markAttendance for the generated rows for the month, year, FY and branch, and binds
    /// them to the grid. An empty result hides the grid and shows an error message.
    /// </summary>
    private void GridBind(int month, int year)  
    {
        WebService.SmsServicesClient clsser = new WebService.SmsServicesClient();
        Hashtable htable = new Hashtable();
        System.Data.DataTable dt = new System.Data.DataTable();
        htable.Add("Identity", "    ");
        htable.Add("month", month);
        htable.Add("year", year);
        htable.Add("FY", Session["FY"]);
        htable.Add("BranchID", ddlBranch.SelectedValue.ToString());

        dt = clsser.GetTable("USP_markAttendance", htable);
        if (dt.Rows.Count > 0)
        {
            GridView1.DataSource = dt;
            GridView1.DataBind();
            Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Generated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            GridView1.Visible = true;
        }
        else
        {
            Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Please First Be Record Generate Then Save Record!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            GridView1.Visible = false;
        }
        clsser = null; htable = null; dt = null;
    }

    /// <summary>
    /// Saves the grid. If the button reads "Save" and UADD is granted, each row is inserted. If it
    /// reads "Update" and UEDIT is granted, Update() runs. Any other combination shows Permission
    /// Denied. Exceptions from any path are caught and their message is shown.
    /// </summary>
    protected void Btnmarkattendance_Click(object sender, EventArgs e)
    {
        Lblmarkmessage.Style.Add("display", "block");
        try
        {
            if (Btnmarkattendance.Text == "Save" && ViewState["UADD"].ToString() == "True")
            {
                // Once any row fails, later successes no longer overwrite the failure message. The
                // label then keeps the most recent failure text.
                bool anyFailed = false;
                foreach (GridViewRow row in GridView1.Rows)
                {
                    TextBox Txtabsent = (TextBox)row.FindControl("Txtabsent") as TextBox;
                    TextBox Txtpaidholiday = (TextBox)row.FindControl("TxtPaidHolidays") as TextBox;
                    Label lblID = (Label)row.FindControl("LblID") as Label;
                    Label LblEmpID = (Label)row.FindControl("LblEmpID") as Label;
                    Label LblEmpCode = (Label)row.FindControl("LblEmpCode") as Label;
                    Label LblName = (Label)row.FindControl("LblName") as Label;
                    Label LblDays = (Label)row.FindControl("LblDays") as Label;
                    Label LblSunday = (Label)row.FindControl("LblSunday") as Label;
                    Label LblWeekOff = (Label)row.FindControl("LblWeekOff") as Label;
                    Label LblWD = (Label)row.FindControl("LblWD") as Label;
                  
                    Label LblPresent = (Label)row.FindControl("LblPresent") as Label;
                    Label LblPaidDays = (Label)row.FindControl("LblPaidDays") as Label;

                    // One service call per grid row. Each row is sent independently, so rows saved
                    // before a failure stay saved.
                    WebService.SmsServicesClient clsser = new WebService.SmsServicesClient();
                    Hashtable htable = new Hashtable();
                    // The values come from the row's labels and text boxes as displayed. Present
                    // and PaidDays are the figures recomputed by the TextChanged handlers.
                    htable.Add("EmpID", LblEmpID.Text);                 
                    htable.Add("AttMonth", ViewState["month"]);
                    htable.Add("year", ViewState["year"]);
                    htable.Add("FY", Session["FY"]);
                    htable.Add("MonthDays", LblDays.Text);
                    htable.Add("Sunday", LblSunday.Text);
                    htable.Add("WeekOff", LblWeekOff.Text);
                    htable.Add("WorkingDays", LblWD.Text);                   
                    htable.Add("Present", LblPresent.Text);
                    htable.Add("Absent", Txtabsent.Text);
                    htable.Add("PaidHoliday", Txtpaidholiday.Text);
                    htable.Add("PaidDays", LblPaidDays.Text);
                    htable.Add("UserID", Session["UserID"]);
                    htable.Add("Identity", "Insert");

                    // A positive return counts as success. Zero or less is shown as an existing
                    // record or an undefined employee payhead.
                    int qurey_value = clsser.GetExecuteQuery("USP_MarkAttendance", htable);
                    if (qurey_value > 0)
                    {
                        GridView1.Visible = true;
                        if (!anyFailed)
                            Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                    else
                    {
                        Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Record Exist or Employee Payhead Not Defined!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                        anyFailed = true;
                    }
                    clsser = null; htable = null;
                }
            }
            else if (Btnmarkattendance.Text == "Update" && ViewState["UEDIT"].ToString() == "True")
            {
                Update();
                Btnmarkattendance.Style.Add("display", "block");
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
    /// Loads the saved attendance for the ViewState month, FY and branch (Identity "GetData"; no
    /// year is sent). It binds the result and switches the button to "Update" so the next save
    /// edits these rows.
    /// </summary>
    protected void BtnView_Click(object sender, EventArgs e)   
    {
        if (ViewState["UPRINT"].ToString() == "True")
        {
            WebService.SmsServicesClient clsser = new WebService.SmsServicesClient();
            Lblmarkmessage.Text = string.Empty;
            Lblmarkmessage.Style.Add("display", "block");
            Hashtable htable = new Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();
            htable.Add("AttMonth", ViewState["month"]);
            htable.Add("FY", Session["FY"]);
            htable.Add("BranchID", ddlBranch.SelectedValue.ToString()); 
            htable.Add("Identity", "GetData");

            dt = clsser.GetTable("USP_MarkAttendance", htable);
            if (dt.Rows.Count > 0)
            {
                GridView1.DataSource = dt;
                GridView1.DataBind();
                // The record count is read from a count column on the first returned row.
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dt.Rows[0]["count"];
                GridView1.Visible = true;
                Btnmarkattendance.Text = "Update";
            }
            else
            {
                Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Found !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                GridView1.Visible = false;
                // The count is also kept in ViewState; no handler in this class reads it back.
                lblRecordCount.Text = "0"; ViewState["CountRecord"] = 0;
            }
            clsser = null; htable = null; dt = null;
        }
        else
        {
            Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }


    }

    protected void BtnReset_Click(object sender, EventArgs e)
    {
        Reset();
    }

    /// <summary>
    /// Clears the message and the calendar text and hides the grid. The ViewState month, year and
    /// permission flags are left unchanged.
    /// </summary>
    private void Reset()
    {
        Lblmarkmessage.Text = string.Empty;
        Lblmarkmessage.Style.Add("display", "block");
        TxtCalendar.Text = string.Empty;
        GridView1.Visible = false;
    }

    /// <summary>
    /// Sends one "Update" call per grid row, keyed by the row's LblID and carrying its edited
    /// values. It sends AttMonth and FY but no year.
    /// </summary>
    protected void Update()
    {
        foreach (GridViewRow row in GridView1.Rows)
            {
                TextBox Txtabsent = (TextBox)row.FindControl("Txtabsent") as TextBox;
                TextBox Txtpaidholiday = (TextBox)row.FindControl("TxtPaidHolidays") as TextBox;
                Label lblID = (Label)row.FindControl("LblID") as Label;
                Label LblEmpID = (Label)row.FindControl("LblEmpID") as Label;
                Label LblEmpCode = (Label)row.FindControl("LblEmpCode") as Label;
                Label LblName = (Label)row.FindControl("LblName") as Label;
                Label LblDays = (Label)row.FindControl("LblDays") as Label;
                Label LblSunday = (Label)row.FindControl("LblSunday") as Label;
                Label LblWeekOff = (Label)row.FindControl("LblWeekOff") as Label;
                Label LblWD = (Label)row.FindControl("LblWD") as Label;
                Label LblPresent = (Label)row.FindControl("LblPresent") as Label;
                Label LblPaidDays = (Label)row.FindControl("LblPaidDays") as Label;
                WebService.SmsServicesClient clsser = new WebService.SmsServicesClient();
                Hashtable htable = new Hashtable();
                htable.Add("Identity", "Update");
                htable.Add("ID", lblID.Text);
                htable.Add("EmpID", LblEmpID.Text);               
                htable.Add("AttMonth", ViewState["month"]);
                htable.Add("FY", Session["FY"]);
                htable.Add("MonthDays", LblDays.Text);
                htable.Add("Sunday", LblSunday.Text);
                htable.Add("WeekOff", LblWeekOff.Text);
                htable.Add("WorkingDays", LblWD.Text);
               
                htable.Add("Present", LblPresent.Text);
                htable.Add("Absent", Txtabsent.Text);
                htable.Add("PaidHoliday", Txtpaidholiday.Text);
                htable.Add("PaidDays", LblPaidDays.Text);
                int qurey_value = clsser.GetExecuteQuery("USP_MarkAttendance", htable);
                if (qurey_value > 0)
                {
                    // The message is overwritten on every row, so after the loop it reflects only
                    // the last row's outcome.
                    Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                else
                {
                    Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Updated</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                // Set back to "Save" on each pass, so after any update the next click takes the
                // insert path unless View is used again.
                Btnmarkattendance.Text = "Save";
                clsser = null; htable = null;
            }
    }

    /// <summary>
    /// Requires the UDELETE flag. Deletes the attendance for the ViewState month, FY and selected
    /// branch in one call (Identity "DeleteAttendance"), and hides the grid when the call reports
    /// affected rows.
    /// </summary>
    protected void BtnDelete_Click(object sender, EventArgs e)
    {
        if (ViewState["UDELETE"].ToString() == "True")
        {
            Lblmarkmessage.Style.Add("display", "block");
            WebService.SmsServicesClient clsser = new WebService.SmsServicesClient();
            Hashtable htable = new Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();
            htable.Add("FY", Session["FY"]);
            htable.Add("AttMonth", ViewState["month"]);
            htable.Add("Identity", "DeleteAttendance");
            htable.Add("BranchID", ddlBranch.SelectedValue.ToString());

            // A positive return counts as deleted. Otherwise the grid stays as it was and an error
            // message is shown.
            int qurey_value = clsser.GetExecuteQuery("USP_MarkAttendance", htable);
            if (qurey_value > 0)
            {
                Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                GridView1.Visible = false;
            }
            else
            {
                Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Deleted.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            clsser = null; htable = null;
        }
        else
        {
            Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
}
