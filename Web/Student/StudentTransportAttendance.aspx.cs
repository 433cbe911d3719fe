/*
 * Records daily transport attendance (pick-up or drop) for a route and shows it by day or by
 * month. Page_Load checks the session, puts five permission flags into ViewState ("True" for
 * ADMIN, looked up by CheckPermission for USER) and fills the branch, month and route lists.
 * Changing the date or route loads the day grid grdShowHalf through HalfGridAttendance, while
 * btnFullAttendance shows the month grid read-only. btnAB marks typed admission numbers as "A" on
 * screen. btnSave then writes each day-grid row through the web service and calls SendSMS for rows
 * marked "A" or "L", using gateway settings that GetAPI stores in ViewState.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Configuration;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using MySqlConnector;
using System.Text;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using WebService;

public partial class Student_StudentTransportAttendance : System.Web.UI.Page
{
    /// <summary>
    /// Filled by GetAPI from the CountryCode column; as a page field it lasts only for the current
    /// request, because page instances are not kept between postbacks.
    /// </summary>
    string CountryCode = string.Empty;
    /// <summary>
    /// With no UserID in session the user is sent to the login page, and endResponse true ends the
    /// request. All setup runs only on the first GET; on postbacks the handlers rely on the
    /// permission flags and list contents coming back from ViewState.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                // Only ADMIN and USER are handled; any other user type gets no flags and no list
                // binding.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    // Flags are stored as the strings "True"/"False", and every handler compares
                    // them by exact text.
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";

                    AllContent.Visible = true;
                    BindBranch();
                    bindDdlMonthName();
                    // bindDdlMonthName must run first. The lookup value is the month number
                    // without a leading zero, such as "3" for March, so month IDs must be plain
                    // integers. If no item matches, FindByValue returns null and setting Selected
                    // throws.
                    ddlMonth.Items.FindByValue(DateTime.Now.Month.ToString()).Selected = true;
                    // Written as dd/MM/yyyy, the exact pattern HalfGridSaveCoding parses with
                    // ParseExact, so this box must keep that format.
                    this.txtDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
                    // BindRoute reads ddldroppick.SelectedValue, so the first load uses whichever
                    // pick/drop item is selected at that point.
                    BindRoute();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // CheckPermission sets all five flags on every outcome: service rows, no rows
                    // ("False") or an exception ("False"). So the UVIEW read below always finds a
                    // value.
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        BindBranch();
                        bindDdlMonthName();
                        ddlMonth.Items.FindByValue(DateTime.Now.Month.ToString()).Selected = true;
                        this.txtDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
                        BindRoute();

                    }
                    else
                    {
                        // Denied users see only this popup; no list is bound.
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

    /// <summary>
    /// Asks USP_login for the current user's rights on the "Transport Attendance" menu, passing the
    /// session user name and password. The UADD/UDELETE/UEDIT/UPRINT/UVIEW columns of the first row
    /// are copied as text into ViewState. When there is no row or an exception occurs, all five
    /// flags become "False", and the exception message goes to lblShowMsg.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient objclsBALLogin = new WebService.SmsServicesClient();

            Hashtable htInsert = new Hashtable();
            DataTable dt = new DataTable();

            htInsert.Add("Identity", "CheckPermission");
            htInsert.Add("UserName", Session["UserName"]);
            htInsert.Add("Password", Session["Password"]);
            htInsert.Add("MenuName", "Transport Attendance");
            // GetTable takes a procedure name and a Hashtable of parameter name/value pairs. Each
            // service call on this page passes an Identity value alongside its other parameters.
            dt = objclsBALLogin.GetTable("USP_login", htInsert);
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
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";
            }
            objclsBALLogin = null;
            htInsert = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Fills the month list from the BindMonth call, using MonthName as text and ID as value. An
    /// empty result leaves the list unbound, and Page_Load's FindByValue then finds nothing.
    /// </summary>
    private void bindDdlMonthName()
    {
        try
        {
            WebService.SmsServicesClient objclsBALLogin = new WebService.SmsServicesClient();

            Hashtable htInsert = new Hashtable();
            DataTable dt = new DataTable();

            htInsert.Add("Identity", "BindMonth");
            dt = objclsBALLogin.GetTable("USP_tblStudentAttendance", htInsert);
            if (dt.Rows.Count > 0)
            {
                ddlMonth.DataTextField = "MonthName";
                ddlMonth.DataValueField = "ID";
                ddlMonth.DataSource = dt;
                ddlMonth.DataBind();
            }
            objclsBALLogin = null;
            htInsert = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Binds one route table to both route lists. The route set depends on the pick/drop mode,
    /// which is why ddldroppick_SelectedIndexChanged calls this again. Any exception, for example
    /// from missing columns, is shown in lblShowMsg and leaves the lists as they were.
    /// </summary>
    private void BindRoute()
    {
        try
        {
            WebService.SmsServicesClient objclsBALLogin = new WebService.SmsServicesClient();

            Hashtable htInsert = new Hashtable();
            DataTable dt = new DataTable();

            htInsert.Add("Identity", "mstBindDD");
            htInsert.Add("TableName", "Routeatt");
            htInsert.Add("droppick", ddldroppick.SelectedValue);
            
            dt = objclsBALLogin.GetTable("Usp_MasterBindData", htInsert);

            // NewRow uses the returned table's schema, so the service must return FullName and ID
            // columns. The inserted "Select" row with ID 0 sits at index 0, so a SelectedValue of
            // "0" means no route has been chosen.
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);

            ddlPickRoute.DataSource = dt;
            ddlPickRoute.DataTextField = "FullName";
            ddlPickRoute.DataValueField = "ID";
            ddlPickRoute.DataBind();
            ddlDropRoute.DataSource = dt;
            ddlDropRoute.DataTextField = "FullName";
            ddlDropRoute.DataValueField = "ID";
            ddlDropRoute.DataBind();

            objclsBALLogin = null;
            htInsert = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    } 
    /// <summary>
    /// Lists the branches for the session user and financial year. No "Select" row is added, so the
    /// first returned branch is selected after binding.
    /// </summary>
    private void BindBranch()
    {
        try
        {
            WebService.SmsServicesClient objclsBALLogin = new WebService.SmsServicesClient();

            Hashtable htInsert = new Hashtable();
            DataTable dt = new DataTable();

            htInsert.Add("Identity", "BindBranch");
            // ASP.NET session keys are case-insensitive, so "Userid" reads the same entry as
            // "UserID" elsewhere.
            htInsert.Add("UserID", Session["Userid"].ToString());
            htInsert.Add("FY", Session["FY"].ToString());

            dt = objclsBALLogin.GetTable("Usp_MasterBindData", htInsert);
     

            ddlBranch.DataTextField = "ShortCode";
            ddlBranch.DataValueField = "ID";
            ddlBranch.DataSource = dt;
            ddlBranch.DataBind();

            objclsBALLogin = null;
            htInsert = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Clears the typed admission numbers and hides the message; the grids are not reloaded on a
    /// branch change.
    /// </summary>
    protected void ddlBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        txtAdmissionNo.Text = string.Empty;
        lblShowMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Loads one day's marks for the chosen branch, month, route and date into grdShowHalf, sorted
    /// by OrderBy, and counts them. "P" turns black and counts as present; "A" turns red and counts
    /// as absent; any other text, including empty, turns red and counts in currentcount. For
    /// example, marks P,P,A,L,"" give total 5, present 2, absent 1 and currentcount 2. There is no
    /// try/catch here, so a service error reaches the calling event handler.
    /// </summary>
    private void HalfGridAttendance(string OrderBy)
    {
        int count = 0, abcount = 0, currentcount = 0;
        WebService.SmsServicesClient objclsBALLogin = new WebService.SmsServicesClient();

        Hashtable htInsert = new Hashtable();
        DataTable dt = new DataTable();

        htInsert.Add("Identity", "GridBindHalf");
        htInsert.Add("BranchID", ddlBranch.SelectedValue);
        htInsert.Add("FY", Session["FY"]);
        // The route ID goes under PickRouteID in PICK mode and under DropRouteID otherwise. In
        // both cases the value comes from ddlPickRoute and is also sent as RouteID.
        if (ddldroppick.SelectedValue == "PICK")
        {
            htInsert.Add("PickRouteID", ddlPickRoute.SelectedValue);
        }
        else
        {
            htInsert.Add("DropRouteID", ddlPickRoute.SelectedValue);
        }
        htInsert.Add("MonthID", ddlMonth.SelectedValue);
        htInsert.Add("RouteID", ddlPickRoute.SelectedValue);
        htInsert.Add("EnterDate", txtDate.Text);
        htInsert.Add("OrderBy", OrderBy);
        htInsert.Add("droppick", ddldroppick.SelectedValue);


        dt = objclsBALLogin.GetTable("USP_TblTransportAttendance", htInsert);
        if (dt.Rows.Count > 0)
        {
            grdShowHalf.DataSource = dt;
            grdShowHalf.DataBind();
            // The time box is filled from the first row's PickTime; later rows' values are not
            // read.
            txtPickTime.Text = dt.Rows[0]["PickTime"].ToString();
            foreach (GridViewRow grdrow in grdShowHalf.Rows)
            {
                // A table cell is not a naming container, so FindControl searches the whole row
                // and finds txt1 in any column. A row without txt1 yields null, and reading .Text
                // throws.
                TextBox txtHalf = (TextBox)grdShowHalf.Rows[grdrow.RowIndex].Cells[0].FindControl("txt1");
                if (txtHalf.Text == "P")
                {
                    txtHalf.ForeColor = System.Drawing.Color.Black;
                    count = count + 1;
                }
                else
                {
                    txtHalf.ForeColor = System.Drawing.Color.Red;
                    if (txtHalf.Text == "A")
                    {
                        abcount = abcount + 1;
                    }
                    else
                    { currentcount = currentcount + 1; }
                }
            }
        }
        else
        {
            // Binding null empties the grid, so rows from an earlier route or date do not stay on
            // screen.
            grdShowHalf.DataSource = null;
            grdShowHalf.DataBind();
        }
        // Set on both branches, so an empty result shows 0 in all three labels.
        lblTAttendance.Text = dt.Rows.Count.ToString();
        lblPAttendance.Text = count.ToString();
        lblAbAttendance.Text = abcount.ToString();
        objclsBALLogin = null;
        htInsert = null;
        dt = null;
    }
    /// <summary>
    /// Loads the month view into grdShowAttendance for the chosen branch, month and route, sorted
    /// by OrderBy. The route ID is sent as RouteID, PickRouteID and DropRouteID together, and no
    /// pick/drop mode is passed. Both branches bind dt, so an empty result shows an empty grid;
    /// only a non-empty result hides lblShowMsg.
    /// </summary>
    private void AttendanceGridBind(string OrderBy)
    {
        try
        {
            WebService.SmsServicesClient objclsBALLogin = new WebService.SmsServicesClient();
            Hashtable htInsert = new Hashtable();
            DataTable dt = new DataTable();

            htInsert.Add("Identity", "GridBind");
            htInsert.Add("BranchID", ddlBranch.SelectedValue);
            htInsert.Add("FY", Session["FY"]);
            htInsert.Add("MonthID", ddlMonth.SelectedValue);
            htInsert.Add("RouteID", ddlPickRoute.SelectedValue);
            htInsert.Add("PickRouteID", ddlPickRoute.SelectedValue);
            htInsert.Add("DropRouteID", ddlPickRoute.SelectedValue);
            htInsert.Add("EnterDate", txtDate.Text);
            htInsert.Add("OrderBy", OrderBy);

            dt = objclsBALLogin.GetTable("USP_TblTransportAttendance", htInsert);

            if (dt.Rows.Count > 0)
            {
                lblShowMsg.Style.Add("display", "none");
                grdShowAttendance.DataSource = dt;
                grdShowAttendance.DataBind();

            }
            else
            {
                grdShowAttendance.DataSource = dt;
                grdShowAttendance.DataBind();

            }
            objclsBALLogin = null;
            htInsert = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }



    protected void grdShowAttendance_RowCommand(object sender, GridViewCommandEventArgs e)
    {

    }
    /// <summary>
    /// Switches to the month grid in view-only mode: the day grid is hidden, save is disabled, and
    /// every day box is disabled after binding. The disabling must follow the bind, because
    /// DataBind recreates the row controls. If any row lacks one of txt1..txt31, FindControl
    /// returns null and the catch shows the exception message.
    /// </summary>
    protected void btnFullAttendance_Click(object sender, EventArgs e)
    {
        lblShowMsg.Style.Add("display", "none");
        try
        {

            grdShowAttendance.Visible = true;
            grdShowHalf.Visible = false;
            btnSave.Enabled = false;

            AttendanceGridBind("RollNo");
            // The outer loop runs over day numbers 1..31 and the inner loop over rows, so the work
            // is 31 lookups per row.
            for (int i = 1; i <= 31; i++)
            {
                foreach (GridViewRow grdrow in grdShowAttendance.Rows)
                {
                    TextBox txt = (TextBox)grdShowAttendance.Rows[grdrow.RowIndex].Cells[0].FindControl("txt" + i);
                    txt.Enabled = false;
                }
            }

        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Sends each month-grid row as one Insert call. The 31 day boxes go under keys "1".."31",
    /// together with the row's present, absent and percentage labels and the working-day settings.
    /// A new service client and Hashtable are made for each row.
    /// </summary>
    private void FullGridSaveCoding()
    {
        try
        {
            int i = 0;
            foreach (GridViewRow grdrow in grdShowAttendance.Rows)
            {
                WebService.SmsServicesClient objclsBALLogin = new WebService.SmsServicesClient();
                Hashtable htInsert = new Hashtable();

                TextBox txt1 = (TextBox)grdShowAttendance.Rows[grdrow.RowIndex].Cells[0].FindControl("txt1");
                TextBox txt2 = (TextBox)grdShowAttendance.Rows[grdrow.RowIndex].Cells[0].FindControl("txt2");
                TextBox txt3 = (TextBox)grdShowAttendance.Rows[grdrow.RowIndex].Cells[0].FindControl("txt3");
                TextBox txt4 = (TextBox)grdShowAttendance.Rows[grdrow.RowIndex].Cells[0].FindControl("txt4");
                TextBox txt5 = (TextBox)grdShowAttendance.Rows[grdrow.RowIndex].Cells[0].FindControl("txt5");
                TextBox txt6 = (TextBox)grdShowAttendance.Rows[grdrow.RowIndex].Cells[0].FindControl("txt6");
                TextBox txt7 = (TextBox)grdShowAttendance.Rows[grdrow.RowIndex].Cells[0].FindControl("txt7");
                TextBox txt8 = (TextBox)grdShowAttendance.Rows[grdrow.RowIndex].Cells[0].FindControl("txt8");
                TextBox txt9 = (TextBox)grdShowAttendance.Rows[grdrow.RowIndex].Cells[0].FindControl("txt9");
                TextBox txt10 = (TextBox)grdShowAttendance.Rows[grdrow.RowIndex].Cells[0].FindControl("txt10");
                TextBox txt11 = (TextBox)grdShowAttendance.Rows[grdrow.RowIndex].Cells[0].FindControl("txt11");
                TextBox txt12 = (TextBox)grdShowAttendance.Rows[grdrow.RowIndex].Cells[0].FindControl("txt12");
                TextBox txt13 = (TextBox)grdShowAttendance.Rows[grdrow.RowIndex].Cells[0].FindControl("txt13");
                TextBox txt14 = (TextBox)grdShowAttendance.Rows[grdrow.RowIndex].Cells[0].FindControl("txt14");
                TextBox txt15 = (TextBox)grdShowAttendance.Rows[grdrow.RowIndex].Cells[0].FindControl("txt15");
                TextBox txt16 = (TextBox)grdShowAttendance.Rows[grdrow.RowIndex].Cells[0].FindControl("txt16");
                TextBox txt17 = (TextBox)grdShowAttendance.Rows[grdrow.RowIndex].Cells[0].FindControl("txt17");
                TextBox txt18 = (TextBox)grdShowAttendance.Rows[grdrow.RowIndex].Cells[0].FindControl("txt18");
                TextBox txt19 = (TextBox)grdShowAttendance.Rows[grdrow.RowIndex].Cells[0].FindControl("txt19");
                TextBox txt20 = (TextBox)grdShowAttendance.Rows[grdrow.RowIndex].Cells[0].FindControl("txt20");
                TextBox txt21 = (TextBox)grdShowAttendance.Rows[grdrow.RowIndex].Cells[0].FindControl("txt21");
                TextBox txt22 = (TextBox)grdShowAttendance.Rows[grdrow.RowIndex].Cells[0].FindControl("txt22");
                TextBox txt23 = (TextBox)grdShowAttendance.Rows[grdrow.RowIndex].Cells[0].FindControl("txt23");
                TextBox txt24 = (TextBox)grdShowAttendance.Rows[grdrow.RowIndex].Cells[0].FindControl("txt24");
                TextBox txt25 = (TextBox)grdShowAttendance.Rows[grdrow.RowIndex].Cells[0].FindControl("txt25");
                TextBox txt26 = (TextBox)grdShowAttendance.Rows[grdrow.RowIndex].Cells[0].FindControl("txt26");
                TextBox txt27 = (TextBox)grdShowAttendance.Rows[grdrow.RowIndex].Cells[0].FindControl("txt27");
                TextBox txt28 = (TextBox)grdShowAttendance.Rows[grdrow.RowIndex].Cells[0].FindControl("txt28");
                TextBox txt29 = (TextBox)grdShowAttendance.Rows[grdrow.RowIndex].Cells[0].FindControl("txt29");
                TextBox txt30 = (TextBox)grdShowAttendance.Rows[grdrow.RowIndex].Cells[0].FindControl("txt30");
                TextBox txt31 = (TextBox)grdShowAttendance.Rows[grdrow.RowIndex].Cells[0].FindControl("txt31");
                Label lblPresent = (Label)grdShowAttendance.Rows[grdrow.RowIndex].Cells[0].FindControl("lblPresent");
                Label lblAbsent = (Label)grdShowAttendance.Rows[grdrow.RowIndex].Cells[0].FindControl("lblAbsent");
                Label lblPercentage = (Label)grdShowAttendance.Rows[grdrow.RowIndex].Cells[0].FindControl("lblPercentage");
                Label lblAdmissionID = (Label)grdShowAttendance.Rows[grdrow.RowIndex].Cells[0].FindControl("lblAdmissionID");

                htInsert.Add("FY", Session["FY"]);
                htInsert.Add("UserID", Session["UserID"]);
                htInsert.Add("MonthID", ddlMonth.SelectedValue);
                htInsert.Add("TotalworkingDays", txtWorkingDays.Text);
                htInsert.Add("AttPerDay", txtAttendance.Text);
                htInsert.Add("1", txt1.Text);
                htInsert.Add("2", txt2.Text);
                htInsert.Add("3", txt3.Text);
                htInsert.Add("4", txt4.Text);
                htInsert.Add("5", txt5.Text);
                htInsert.Add("6", txt6.Text);
                htInsert.Add("7", txt7.Text);
                htInsert.Add("8", txt8.Text);
                htInsert.Add("9", txt9.Text);
                htInsert.Add("10", txt10.Text);
                htInsert.Add("11", txt11.Text);
                htInsert.Add("12", txt12.Text);
                htInsert.Add("13", txt13.Text);
                htInsert.Add("14", txt14.Text);
                htInsert.Add("15", txt15.Text);
                htInsert.Add("16", txt16.Text);
                htInsert.Add("17", txt17.Text);
                htInsert.Add("18", txt18.Text);
                htInsert.Add("19", txt19.Text);
                htInsert.Add("20", txt20.Text);
                htInsert.Add("21", txt21.Text);
                htInsert.Add("22", txt22.Text);
                htInsert.Add("23", txt23.Text);
                htInsert.Add("24", txt24.Text);
                htInsert.Add("25", txt25.Text);
                htInsert.Add("26", txt26.Text);
                htInsert.Add("27", txt27.Text);
                htInsert.Add("28", txt28.Text);
                htInsert.Add("29", txt29.Text);
                htInsert.Add("30", txt30.Text);
                htInsert.Add("31", txt31.Text);

                htInsert.Add("AdmissionID", lblAdmissionID.Text);
                htInsert.Add("Absent", lblAbsent.Text);
                htInsert.Add("Present", lblPresent.Text);
                htInsert.Add("Percentage", lblPercentage.Text);
                htInsert.Add("RouteID", ddlPickRoute.SelectedValue);
                htInsert.Add("Identity", "Insert");

                // i is overwritten on each row, so the message below reflects only the last row's
                // result. An empty grid leaves i at 0 and shows "Record Not Saved".
                i = objclsBALLogin.GetExecuteQuery("USP_TblTransportAttendance", htInsert);
                objclsBALLogin = null;
                htInsert = null;
            }
            if (i > 0)
            {
                lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

            }
            else
            {
                lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Saved !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }

        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }

    }
    /// <summary>
    /// Saves the day grid. Each row becomes one Insert call that carries only that day's mark and
    /// the pick and drop times, followed by a message for rows marked "A" or "L". i keeps only the
    /// last row's return value, and an empty grid leaves it 0.
    /// </summary>
    private void HalfGridSaveCoding()
    {
        try
        {
            int i = 0;
            // The date is parsed once, before the loop. Text that does not match dd/MM/yyyy, such
            // as an empty box, throws FormatException, which the catch reports, and then no row is
            // saved.
            string a = DateTime.ParseExact(txtDate.Text, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat).ToString("dd");
            foreach (GridViewRow grdrow in grdShowHalf.Rows)
            {
                WebService.SmsServicesClient objclsBALLogin = new WebService.SmsServicesClient();
                Hashtable htInsert = new Hashtable();
                TextBox txt1 = (TextBox)grdShowHalf.Rows[grdrow.RowIndex].Cells[0].FindControl("txt1");
                Label lblAdmissionID = (Label)grdShowHalf.Rows[grdrow.RowIndex].Cells[0].FindControl("lblAdmissionID");
                Label lblStudentName = (Label)grdShowHalf.Rows[grdrow.RowIndex].Cells[0].FindControl("lblStudentName");
                Label lblMobileNo = (Label)grdShowHalf.Rows[grdrow.RowIndex].Cells[0].FindControl("lblSMSAlert");
                Label lblAdmNo = (Label)grdShowHalf.Rows[grdrow.RowIndex].Cells[0].FindControl("lblAdmNo");
                Label lblClass = (Label)grdShowHalf.Rows[grdrow.RowIndex].Cells[0].FindControl("lblClass");
                Label lblSec = (Label)grdShowHalf.Rows[grdrow.RowIndex].Cells[0].FindControl("lblSec");
                string classsec = lblClass.Text + "-" + lblSec.Text;

                htInsert.Add("FY", Session["FY"]);
                htInsert.Add("UserID", Session["UserID"]);
                htInsert.Add("MonthID", ddlMonth.SelectedValue);
                htInsert.Add("RouteID", ddlPickRoute.SelectedValue);
                htInsert.Add("TotalworkingDays", txtWorkingDays.Text);
                htInsert.Add("AttPerDay", txtAttendance.Text);
                // Converting the day part removes its leading zero. A day part of "07" gives the
                // key "7" plus Day7PickTime and Day7DropTime, matching the "1".."31" keys used by
                // FullGridSaveCoding.
                htInsert.Add(Convert.ToString(Convert.ToInt32(a)), txt1.Text);
                htInsert.Add("Day" + Convert.ToInt32(a) + "PickTime", txtPickTime.Text.Trim());
                htInsert.Add("Day" + Convert.ToInt32(a) + "DropTime", txtDropTime.Text.Trim());
                htInsert.Add("AdmissionID",lblAdmissionID.Text);
                // Absent, Present and Percentage are sent as 0 for every row in this day save.
                htInsert.Add("Absent", 0);
                htInsert.Add("Present", 0);
                htInsert.Add("Percentage", 0);
                htInsert.Add("Identity", "Insert");

                i = objclsBALLogin.GetExecuteQuery("USP_TblTransportAttendance", htInsert);
                objclsBALLogin = null;
                htInsert = null;
                // The row is saved before its message is started. SendSMS is async void, so this
                // loop does not wait for it, and any exception inside it is caught there and not
                // reported.
                if (txt1.Text == "A" || txt1.Text == "L")
                {
                    SendSMS(lblAdmNo.Text, lblStudentName.Text, lblMobileNo.Text, classsec.ToString());
                }
            }
            if (i > 0)
            {
                lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            else
            {
                lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Saved !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }

        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Requires UADD. lblShowMsg is shown first because other handlers hide it with display:none.
    /// After saving, the day grid is reloaded so the colours and counts match the stored marks.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblShowMsg.Style.Add("display", "Block");
        if (ViewState["UADD"].ToString() == "True")

        {
            HalfGridSaveCoding();
            HalfGridAttendance("RollNo");

        }
        else
        {
            lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

        }

    }
    /// <summary>
    /// Requires UADD. Calls AttendenceGenrate on USP_tblStudentAttendance with no other parameters,
    /// so no selection on the page affects it. A return value above 0 shows success.
    /// </summary>
    protected void btnGrnerate_Click(object sender, EventArgs e)
    {
        try
        {
            if (ViewState["UADD"].ToString() == "True")

            {
                WebService.SmsServicesClient objclsBALLogin = new WebService.SmsServicesClient();
                Hashtable htInsert = new Hashtable();
                DataTable dt = new DataTable();
                htInsert.Add("Identity", "AttendenceGenrate");
                int i = objclsBALLogin.GetExecuteQuery("USP_tblStudentAttendance", htInsert);
                if (i > 0)
                {
                    lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Attendance Gentated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                else
                {
                    lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Attendance Not Gentated</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                objclsBALLogin = null;
                htInsert = null;
            }
            else
            {
                lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

            }

        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }


    /// <summary>
    /// A new date switches back to the day grid, enables save and reloads the marks. Errors from
    /// HalfGridAttendance are not caught by this handler.
    /// </summary>
    protected void txtDate_TextChanged(object sender, EventArgs e)
    {
        grdShowHalf.Visible = true;
        grdShowAttendance.Visible = false;
        btnSave.Enabled = true;
        HalfGridAttendance("RollNo");
    }
    /// <summary>
    /// Marks the typed admission numbers absent in the day grid only; nothing is stored until
    /// btnSave. The input is split on commas with empty entries dropped, and entries are compared
    /// with lblAdmNo by exact text without trimming. So "12,,15" gives "12" and "15", but "12, 15"
    /// gives "12" and " 15", and " 15" does not match.
    /// </summary>
    protected void btnAB_Click(object sender, EventArgs e)
    {
        lblShowMsg.Style.Add("display", "none");
        bool flag = false;
        bool flag1 = false;
        lblmsg.Text = "";
        if (ViewState["UADD"].ToString() == "True")
        {
            string a = txtAdmissionNo.Text;
            string[] splitString = a.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);


            foreach (string element in splitString)
            {
                // flag is reset for each entry, while flag1 stays true once any entry has failed
                // to match, which triggers the single popup below.
                flag = false;
                foreach (GridViewRow grdrow in grdShowHalf.Rows)
                {
                    TextBox txt1 = (TextBox)grdShowHalf.Rows[grdrow.RowIndex].Cells[0].FindControl("txt1");
                    Label lblAdmissionID = (Label)grdShowHalf.Rows[grdrow.RowIndex].Cells[0].FindControl("lblAdmissionID");
                    Label lblAdmNo = (Label)grdShowHalf.Rows[grdrow.RowIndex].Cells[0].FindControl("lblAdmNo");
                    if (element == lblAdmNo.Text)
                    {
                        flag = true;
                        // Only the first row with that admission number is changed, because of the
                        // break.
                        txt1.Text = "A";
                        txt1.ForeColor = System.Drawing.Color.Red;
                        break;
                    }

                }
                if (flag == false)
                {
                    flag1 = true;
                    // Entries are user input and a Label writes its text without encoding, so each
                    // one is HTML-encoded before it is added with a trailing comma.
                    lblmsg.Text = lblmsg.Text + HttpUtility.HtmlEncode(element) + "," ;
                    lblmsg.ForeColor = System.Drawing.Color.Red;
                }
            }
            if (flag1 == true)
            {
                lblmsg.Text = lblmsg.Text + "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Admission no not exists in this class.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        else
        {
            lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

        }
    }
    /// <summary>
    /// Requires UPRINT. Redirects to the report viewer with the route, branch, month and mode
    /// values in the query string. endResponse false lets the current request finish its lifecycle
    /// while the client receives the redirect.
    /// </summary>
    protected void btnPrint_Click(object sender, EventArgs e)
    {
        lblShowMsg.Style.Add("display", "none");
        if (ViewState["UPRINT"].ToString() == "True")

        {
            string url = HttpContext.Current.Request.Url.Authority;
            Response.Redirect("~/elsaTec/ReportViewer.aspx?value=TransportAttendance&RouteID=" + ddlPickRoute.SelectedValue + "&BranchID=" + ddlBranch.SelectedValue + "&Month=" + ddlMonth.SelectedValue+ "&Mode=" +ddldroppick.SelectedValue, false);
        }
        else
        {
            lblShowMsg.Style.Add("display", "block");
            lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

        }
    }
    /// <summary>
    /// Same permission and query string as btnPrint, but the report name depends on the mode: PICK
    /// gives RouteWiseAttendancepick, anything else gives RouteWiseAttendance.
    /// </summary>
    protected void btnroutewiseattendance_Click(object sender, EventArgs e)
    {
        lblShowMsg.Style.Add("display", "none");
        if (ViewState["UPRINT"].ToString() == "True")

        {
            string url = HttpContext.Current.Request.Url.Authority;
            string routeid=ddlPickRoute.SelectedValue;
            string branchid=ddlBranch.SelectedValue;
            string month=ddlMonth.SelectedValue;

            if (ddldroppick.SelectedValue == "PICK")
            {
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=RouteWiseAttendancepick&RouteID=" + ddlPickRoute.SelectedValue + "&BranchID=" + ddlBranch.SelectedValue + "&Month=" + ddlMonth.SelectedValue + "&Mode=" + ddldroppick.SelectedValue, false);
            }
            else
            {
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=RouteWiseAttendance&RouteID=" + ddlPickRoute.SelectedValue + "&BranchID=" + ddlBranch.SelectedValue + "&Month=" + ddlMonth.SelectedValue + "&Mode=" + ddldroppick.SelectedValue, false);
            }

        }
        else
        {
            lblShowMsg.Style.Add("display", "block");
            lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</button></div></div>";

        }
    }
    
    /// <summary>
    /// The month-grid sort links pass RollNo, AdmnNo or StudentName as the OrderBy value.
    /// </summary>
    protected void lbRollNo_Click(object sender, EventArgs e)
    {
        AttendanceGridBind("RollNo");
    }
    protected void lbAdmNo_Click(object sender, EventArgs e)
    {
        AttendanceGridBind("AdmnNo");
    }
    protected void lbName_Click(object sender, EventArgs e)
    {
        AttendanceGridBind("StudentName");
    }


       /// <summary>
       /// The day-grid sort links reload grdShowHalf with the same three OrderBy values.
       /// </summary>
       protected void lbRollNoH_Click(object sender, EventArgs e)
    {
        HalfGridAttendance("RollNo");
    }
    protected void lbAdmNoH_Click(object sender, EventArgs e)
    {
        HalfGridAttendance("AdmnNo");
    }
    protected void lbNameH_Click(object sender, EventArgs e)
    {
        HalfGridAttendance("StudentName");
    }
    /// <summary>
    /// A route change resets the view the same way a date change does, and also clears the typed
    /// admission numbers.
    /// </summary>
    protected void ddlPickRoute_SelectedIndexChanged(object sender, EventArgs e)
    {
        grdShowHalf.Visible = true;
        grdShowAttendance.Visible = false;
        btnSave.Enabled = true;
        txtAdmissionNo.Text = string.Empty;
        lblShowMsg.Style.Add("display", "none");
        HalfGridAttendance("RollNo");
    }
    /// <summary>
    /// Mirrors the pick-route handler. HalfGridAttendance reads the route from ddlPickRoute, not
    /// from this list.
    /// </summary>
    protected void ddlDropRoute_SelectedIndexChanged(object sender, EventArgs e)
    {
        grdShowHalf.Visible = true;
        grdShowAttendance.Visible = false;
        btnSave.Enabled = true;
        txtAdmissionNo.Text = string.Empty;
        lblShowMsg.Style.Add("display", "none");
        HalfGridAttendance("RollNo");
    }
    /// <summary>
    /// A mode change rebinds both route lists, which resets them to "Select" (ID 0). The grid is
    /// not reloaded until the route or date changes.
    /// </summary>
    protected void ddldroppick_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblShowMsg.Style.Add("display", "none");
        BindRoute();
    }
    /// <summary>
    /// Reads the "ABSENT" message template straight from MySQL, then calls GetAPI to load the
    /// gateway settings. Nothing is sent unless a template row exists and ViewState["Active"] is
    /// exactly "Yes". The template text and URL placeholders are filled with the student's data.
    /// WhatsappType chooses the route: "O" goes through objcls.SendMessageAsync, "T" builds a URL
    /// from the template row, and any other value makes a plain HTTP GET. Every exception is caught
    /// and ignored, and the connection is closed in finally.
    /// </summary>
    async void SendSMS(string StuAdmn, string StuName, string MobileNo, string ClassSec)
    {

        WhatsappWeb objcls = new WhatsappWeb();
        HttpWebResponse response = null;
        int check = 0;
        DataSet ds = new DataSet();
        MySqlConnection Conn = new MySqlConnection(ConfigurationManager.ConnectionStrings["myConnectionString"].ConnectionString);
        try
        {
            string SqlCmd = "USP_mstMessageTemplate";
            MySqlCommand myCommand = new MySqlCommand(SqlCmd, Conn);
            myCommand.CommandType = CommandType.StoredProcedure;
            myCommand.Parameters.AddWithValue("@Identity", "GetSMSTemplate");

            myCommand.Parameters.AddWithValue("@ShortCode", "ABSENT");

            // The connection is opened only around Fill and closed straight after; finally closes
            // it again when Fill throws.
            Conn.Open();
            MySqlDataAdapter myAdapter = new MySqlDataAdapter(myCommand);
            myAdapter.Fill(ds);
            Conn.Close();

            if (ds.Tables[0].Rows.Count > 0)
            {
                GetAPI();
                // GetAPI sets Active to "NO" before its lookup, so this key always exists. The
                // comparison is case-sensitive, so "NO" or "yes" both skip sending.
                if (ViewState["Active"].ToString() == "Yes")
                {
                    String URL = string.Empty;
                    if (ViewState["WhatsappType"].ToString() != "N")
                    {
                        URL = ViewState["API"].ToString();
                    }
                    else { URL = ViewState["WhatsappAPI"].ToString(); }
                    string msgBody = ds.Tables[0].Rows[0]["MessageMatter"].ToString();
                    String NameClassSection = ClassSec;
                    String BalanceAmt = "";
                    String Date = txtDate.Text;
                    string WhatsappURL = ViewState["WhatsappAPI"].ToString();
                    string WhatsappMessType = "absent";
                    string Token = ViewState["TokenID"].ToString();
                    string CountryCode = ViewState["CountryCode"].ToString();
                    string WhatsappType = ViewState["WhatsappType"].ToString();

                    if (ViewState["WhatsappType"].ToString() != "T")

                    {
                        if (WhatsappType == "N") { URL = WhatsappURL; }
                        msgBody = msgBody.Replace("[CSEC]", NameClassSection);
                        msgBody = msgBody.Replace("[SNAME]", StuName);
                        msgBody = msgBody.Replace("[ADMNO]", StuAdmn);
                        // This path fills [DATED], while the "T" path below fills [DATE].
                        msgBody = msgBody.Replace("[DATED]", Date);
                        
                        // Non-numeric or empty mobile text makes Convert.ToInt64 throw, and the
                        // catch then skips this student. Leading zeros are dropped, so "0987"
                        // becomes 987, and the CountryCode text is put in front.
                        URL = URL.Replace("[mob]", CountryCode + Convert.ToInt64(MobileNo));
                        // The message is URL-encoded so that spaces or "&" in it do not break the
                        // query string.
                        URL = URL.Replace("[msg]", HttpUtility.UrlEncode(msgBody));

                        URL = URL.Replace("[pdf]", "");
                        URL = URL.Replace("[img]", "");
                        // Once the named placeholders are filled, any remaining square brackets
                        // are stripped and the text between them is kept.
                        URL = URL.Replace("[", "");
                        URL = URL.Replace("]", "");


                        Hashtable htInsert = new Hashtable();
                        htInsert.Add("Identity", "Insert");
                        htInsert.Add("UserID", Session["UserID"]);
                        htInsert.Add("Date", txtDate.Text);
                        htInsert.Add("Description", (msgBody));
                        htInsert.Add("Subject", "Absent SMS");

                        htInsert.Add("GPRCANType", "SMS");
                        htInsert.Add("FY", Session["FY"]);




                        if (WhatsappType == "O")
                        {
                            // Collects each {...} piece of the message, but the loop keeps only
                            // the last one. So "see {a} and {b}" sends { "b" }, and a message
                            // without braces sends { "" }. The recipient here is CountryCode plus
                            // the raw MobileNo text, not the Int64 form.
                            List<string> strList = ExtractData(msgBody);
                            string urlvar = string.Empty;
                            foreach (var str in strList)
                            {
                                urlvar = str;
                            }
                            string[] urlarray = new String[] { urlvar };

                            // Awaited, so the rest of SendSMS runs as a continuation after the
                            // caller has moved on.
                            await objcls.SendMessageAsync(URL, Token.ToString(), WhatsappMessType.ToString().ToLower(), CountryCode + MobileNo, urlarray);

                        }
                        else
                        {

                            StringBuilder sbURL2 = new StringBuilder();
                            // Braces are removed first. AppendFormat treats URL as a composite
                            // format string, where a lone { or } throws FormatException.
                            URL = URL.Replace("{", "");
                            URL = URL.Replace("}", "");
                            sbURL2.AppendFormat(URL);
                            ServicePointManager.Expect100Continue = true;
                            // ServicePointManager settings are process-wide, so they apply to
                            // every later outbound HttpWebRequest in the application domain.
                            ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3 | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                            var request2 = (HttpWebRequest)WebRequest.Create(URL);
                            // GetResponse throws WebException for non-success HTTP status codes,
                            // and that lands in the empty catch. The response body is not read.
                            response = (HttpWebResponse)request2.GetResponse();
                            check = 1;
                            if (check == 1)
                            {
                                string verify = response.GetResponseHeader("Content-Length");
                                StreamReader reader = new StreamReader(response.GetResponseStream());

                                response.Close();
                            }
                            response.Close();
                        }
                    }
                    else
                    {

                        // The "T" path takes its URL, peid and templateid from the template row
                        // instead of GetAPI. [ADMNO] is replaced with the empty BalanceAmt, and
                        // [RPTNO] reads ds.Tables[1], so the template call must return a second
                        // result set with a row. Otherwise the exception is caught and nothing is
                        // sent.
                        if (ds.Tables[0].Rows[0]["peid"].ToString() != null || ds.Tables[0].Rows[0]["peid"].ToString() != "")
                        {
                            if (ds.Tables[0].Rows[0]["templateid"].ToString() != null || ds.Tables[0].Rows[0]["templateid"].ToString() != "")
                            {
                                URL = ds.Tables[0].Rows[0]["URL"].ToString();
                                string peid = ds.Tables[0].Rows[0]["peid"].ToString();
                                string templateid = ds.Tables[0].Rows[0]["templateid"].ToString();
                                msgBody = ds.Tables[0].Rows[0]["MessageMatter"].ToString();
                                msgBody = msgBody.Replace("[CSEC]", NameClassSection);
                                msgBody = msgBody.Replace("[SNAME]", StuName);
                                msgBody = msgBody.Replace("[DATE]", Date);
                                msgBody = msgBody.Replace("[ADMNO]", BalanceAmt);
                                msgBody = msgBody.Replace("[RPTNO]", ds.Tables[1].Rows[0]["ReceiptNo"].ToString());

                                URL = URL.Replace("[mob]", CountryCode + Convert.ToInt64(MobileNo));
                                URL = URL.Replace("[msg]", HttpUtility.UrlEncode(msgBody));
                                URL = URL.Replace("[peid]", peid);
                                URL = URL.Replace("[templateid]", templateid);

                                URL = URL.Replace("[pdf]", "");
                                URL = URL.Replace("[img]", "");
                                URL = URL.Replace("{", "");
                                URL = URL.Replace("}", "");

                                StringBuilder sbURL2 = new StringBuilder();
                                URL = URL.Replace("{", "");
                                URL = URL.Replace("}", "");
                                sbURL2.AppendFormat(URL);
                                ServicePointManager.Expect100Continue = true;
                                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3 | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                                var request2 = (HttpWebRequest)WebRequest.Create(URL);
                                response = (HttpWebResponse)request2.GetResponse();
                                if (check == 1)
                                {
                                    string verify = response.GetResponseHeader("Content-Length");
                                    StreamReader reader = new StreamReader(response.GetResponseStream());
                                    response.Close();
                                }
                                response.Close();
                            }
                        }
                    }
                }
            }
            // check is 1 only after the plain-request path, and it is reset to 0 here.
            if (check == 1)
            {
                string verify = response.GetResponseHeader("Content-Length");
                StreamReader reader = new StreamReader(response.GetResponseStream());
                response.Close();
            }
            check = 0;
        }
        catch (Exception Ex)
        {

        }
        finally
        {
            // This runs after both success and exception; closing an already closed
            // MySqlConnection is allowed.
            Conn.Close();
        }
    }
    /// <summary>
    /// The non-greedy pattern returns the text between each brace pair in order, so "x{a}y{}z{b}"
    /// gives "a", "", "b". The dot does not match a newline, so a pair spanning lines is skipped.
    /// For nested braces, "{a{b}}" yields "a{b".
    /// </summary>
    private static List<string> ExtractData(string input)
    {
        List<string> data = new List<string>();

        Regex regex = new Regex(@"\{(.*?)\}");
        MatchCollection matches = regex.Matches(input);

        foreach (Match match in matches)
        {
            data.Add(match.Groups[1].Value);
        }

        return data;
    }

    /// <summary>
    /// Sets Active to "NO" first, so a failed or empty lookup leaves sending switched off. The
    /// first row's columns are copied into ViewState: URL to API, BalanceURL to WhatsappAPI,
    /// SENDERID to TokenID, plus MobCount, Active, CountryCode and WhatsappType. SendSMS calls this
    /// once per message, so every absent or late student costs one extra service call. Exceptions
    /// are ignored.
    /// </summary>
    private void GetAPI()
    {
        try
        {
            ViewState["Active"] = "NO";
            WebService.SmsServicesClient objclsBALLogin = new WebService.SmsServicesClient();
            Hashtable htInsert = new Hashtable();
            DataTable dt = new DataTable();
            htInsert.Add("Identity", "GetAPI");
            dt = objclsBALLogin.GetTable("USP_mstMessageTemplate", htInsert);
            if (dt.Rows.Count > 0)
            {
                ViewState["API"] = dt.Rows[0]["URL"].ToString();
                ViewState["WhatsappAPI"] = dt.Rows[0]["BalanceURL"].ToString();
                ViewState["MobCount"] = dt.Rows[0]["MobCount"].ToString();
                ViewState["Active"] = dt.Rows[0]["Active"].ToString();
                ViewState["CountryCode"] = dt.Rows[0]["CountryCode"].ToString();
                ViewState["TokenID"] = dt.Rows[0]["SENDERID"].ToString();
                ViewState["WhatsappType"] = dt.Rows[0]["WhatsappType"].ToString();
                CountryCode = dt.Rows[0]["CountryCode"].ToString();
            }
            objclsBALLogin = null;
            htInsert = null;
            dt = null;
        }
        catch (Exception ExMsg)
        {


        }
    }
}
