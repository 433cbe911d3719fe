/*
 * Runs a student attendance page. On the first request it checks the session, stores the user's
 * rights as string flags in ViewState (UADD, UDELETE, UEDIT, UPRINT, UVIEW) and fills the branch,
 * month, class, section, subject, lecture and group lists from stored procedures reached through
 * WebService.SmsServicesClient. Attendance is shown in two grids: grdShowHalf holds one editable
 * mark per student for the day in txtDate, and grdShowAttendance holds a month of day boxes txt1
 * to txt31, which the full and total views disable. Saving or deleting sends one call per grid row
 * to USP_tblStudentAttendance, and for School branches an A or L mark on the daily save also
 * starts SendSMS, which fills a template and sends it as an app notification and through an HTTP
 * gateway. Branchtype starts empty on every request, so GetInstututionType must run within a
 * request before it is read; report buttons redirect to a report viewer with the current filters
 * in the query string.
 */
using System;
using System.Collections;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using MySqlConnector;
using AjaxControlToolkit;
using System.IO;
using System.Net;
using System.Globalization;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Text;

public partial class Student_StudentAttendance : System.Web.UI.Page
{
    /// <summary>
    /// Set only by GetInstututionType; as a page field it starts empty on each request, so every
    /// handler that branches on it calls GetInstututionType first.
    /// </summary>
    string Branchtype = string.Empty;
    /// <summary>
    /// Written by GetAPI from the gateway settings; SendSMS reads the country code from ViewState
    /// instead, through a local variable of the same name.
    /// </summary>
    string CountryCode = string.Empty;
    /// <summary>
    /// Without a UserID in session the request goes to the login page, and the true argument ends
    /// the response there. Setup runs only on the first GET, because later postbacks rely on
    /// ViewState for the list contents and the permission flags.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                // Session["UserType"] must be set whenever UserID is. ToUpper makes the test
                // case-insensitive, so 'admin' and 'Admin' both match. A type other than ADMIN or
                // USER sets no permission flags and leaves AllContent as it was.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    // Admins get every right without a database lookup. The flags are strings, and
                    // later checks compare them with the exact text 'True'.
                    this.ViewState["UADD"] = "True";
                    this.ViewState["UDELETE"] = "True";
                    this.ViewState["UEDIT"] = "True";
                    this.ViewState["UPRINT"] = "True";
                    this.ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    // BindBranch runs first because the class binders read
                    // ddlBranch.SelectedValue; BindBranch adds no placeholder row, so its first
                    // branch is already selected when they run.
                    BindBranch();
                    bindDdlMonthName();
                    ddlClassBind();
                    BindClassSection();
                    GetInstututionType();
                    BindSubject();
                    BindLecture();
                    BindGroup();
                    // FindByValue needs a month item whose value is the current month number
                    // without a leading zero, such as '2' for February. If bindDdlMonthName found
                    // no rows it returns null and the Selected access throws, with no catch in
                    // this method.
                    ddlMonth.Items.FindByValue(System.DateTime.Now.Month.ToString()).Selected = true;
                    txtDate.Text = System.DateTime.Now.ToString("dd/MM/yyyy");
                    // The invariant-culture value is the one kept. It forces '/' as the separator,
                    // which the ParseExact calls below need whatever the server culture is.
                    txtDate.Text = System.DateTime.Now.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                    // The date is parsed back and formatted as 'MM' and 'yyyy' to get numbers.
                    // DaysInMonth then gives the default working-day count, for example 29 for
                    // February of a leap year or 30 for April.
                    int selMonth = Convert.ToInt32(DateTime.ParseExact(txtDate.Text, "dd/MM/yyyy", CultureInfo.InvariantCulture.DateTimeFormat).ToString("MM"));

                    int selYear = Convert.ToInt32(DateTime.ParseExact(txtDate.Text, "dd/MM/yyyy", CultureInfo.InvariantCulture.DateTimeFormat).ToString("yyyy"));
                    int totdays = DateTime.DaysInMonth(selYear, selMonth);
                    txtAttendance.Text = totdays.ToString();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // CheckPermission fills the same five ViewState flags from the database, and
                    // only UVIEW decides whether the page content is shown.
                    CheckPermission();
                    if (this.ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        BindBranch();
                        bindDdlMonthName();
                        GetInstututionType();
                        // GetInstututionType was called just before, so Branchtype is set here.
                        // School branches bind classes through BindClass, and every other type
                        // goes through ddlClassBind.
                        if (Branchtype == "School")
                        {
                            BindClass();
                        }
                        else
                        {
                            ddlClassBind();
                        }
                        BindClassSection();
                        BindSubject();
                        BindLecture();
                        BindGroup();
                        ddlMonth.Items.FindByValue(System.DateTime.Now.Month.ToString()).Selected = true;
                        txtDate.Text = System.DateTime.Now.ToString("dd/MM/yyyy");
                        txtDate.Text = System.DateTime.Now.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                        int selMonth = Convert.ToInt32(DateTime.ParseExact(txtDate.Text, "dd/MM/yyyy", CultureInfo.InvariantCulture.DateTimeFormat).ToString("MM"));
                        int selYear = Convert.ToInt32(DateTime.ParseExact(txtDate.Text, "dd/MM/yyyy", CultureInfo.InvariantCulture.DateTimeFormat).ToString("yyyy"));
                        int totdays = DateTime.DaysInMonth(selYear, selMonth);
                        txtAttendance.Text = totdays.ToString();
                    }
                    else
                    {
                        // With no view right the content panel keeps its default visibility, and
                        // only this popup markup is written into the label.
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4>" + "<button class='popupclose btn btn-danger' " + "data-dismiss='alert' " + "aria-label='close' " + "runat='server'>Close</a></div></div>";
                    }
                }
            }
        }
        else
        {
            Response.Redirect("~/Login.aspx", true);
        }
    }
    #region Method

    /// <summary>
    /// Asks USP_login for the user's rights, passing the session user name and password and the
    /// menu name 'Attendance', and copies the first row's five columns into ViewState. No row, or
    /// any exception, sets all five flags to 'False', so a failed lookup denies everything instead
    /// of leaving the flags unset. An exception's text goes to lblShowMsg.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient objData = new WebService.SmsServicesClient();
            Hashtable hsIn = new Hashtable();
            DataTable dt = new DataTable();
            hsIn.Add("Identity", "CheckPermission");
            hsIn.Add("UserName", Session["UserName"]);
            hsIn.Add("Password", Session["Password"]);
            hsIn.Add("MenuName", "Attendance");
            dt = objData.GetTable("USP_login", hsIn);
            if (dt.Rows.Count > 0)
            {
                // Only the first row counts if the procedure returns several. Each value is kept
                // in its string form, so a right is granted only when it reads exactly 'True'.
                this.ViewState["UADD"] = dt.Rows[0]["UADD"].ToString();
                this.ViewState["UDELETE"] = dt.Rows[0]["UDELETE"].ToString();
                this.ViewState["UEDIT"] = dt.Rows[0]["UEDIT"].ToString();
                this.ViewState["UPRINT"] = dt.Rows[0]["UPRINT"].ToString();
                this.ViewState["UVIEW"] = dt.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                this.ViewState["UADD"] = "False";
                this.ViewState["UDELETE"] = "False";
                this.ViewState["UEDIT"] = "False";
                this.ViewState["UPRINT"] = "False";
                this.ViewState["UVIEW"] = "False";
            }
            objData = null;
            hsIn = null;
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
    /// Fills ddlMonth from the BindMonth query, with MonthName as text and ID as value. No
    /// placeholder is added, so each item's value must be the month number that FindByValue and
    /// SelectedValue use elsewhere. An empty result leaves the list as it was.
    /// </summary>
    private void bindDdlMonthName()
    {
        try
        {
            WebService.SmsServicesClient objData = new WebService.SmsServicesClient();
            Hashtable hsIn = new Hashtable();
            DataTable dt = new DataTable();
            hsIn.Add("Identity", "BindMonth");
            dt = objData.GetTable("USP_tblStudentAttendance", hsIn);
            if (dt.Rows.Count > 0)
            {
                ddlMonth.DataTextField = "MonthName";
                ddlMonth.DataValueField = "ID";
                ddlMonth.DataSource = dt;
                ddlMonth.DataBind();
            }
            objData = null;
            hsIn = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Lists the classes of the selected branch and inserts a 'Class' row with ID '0' at the top,
    /// so index 0 is the no-class choice that btnSave_Click tests. The placeholder is built from
    /// the returned table, so that table must have Class and ID columns; otherwise the assignment
    /// throws and the message lands in lblShowMsg.
    /// </summary>
    private void BindClass()
    {
        try
        {
            WebService.SmsServicesClient objData = new WebService.SmsServicesClient();
            Hashtable hsIn = new Hashtable();
            DataTable dt = new DataTable();
            hsIn.Add("Identity", "mstBindClass");
            hsIn.Add("BranchID", ddlBranch.SelectedValue);
            dt = objData.GetTable("USP_masterBindData", hsIn);
            DataRow r = dt.NewRow();
            r["Class"] = "Class";
            r["ID"] = "0";
            dt.Rows.InsertAt(r, 0);
            ddlClass.DataSource = dt;
            ddlClass.DataTextField = "Class";
            ddlClass.DataValueField = "ID";
            ddlClass.DataBind();
            objData = null;
            hsIn = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Loads the general section list (TableName 'Section') with no class filter, behind a
    /// '-Section-' row with ID '0'. ddlClass_SelectedIndexChanged calls this again, so changing the
    /// class does not narrow the sections.
    /// </summary>
    private void BindClassSection()
    {
        try
        {
            WebService.SmsServicesClient objData = new WebService.SmsServicesClient();
            Hashtable hsIn = new Hashtable();
            DataTable dt = new DataTable();
            hsIn.Add("Identity", "mstBindDD");
            hsIn.Add("TableName", "Section");
            dt = objData.GetTable("Usp_MasterBindData", hsIn);
            DataRow r = dt.NewRow();
            r["FullName"] = "-Section-";
            r["ID"] = "0";
            dt.Rows.InsertAt(r, 0);
            ddlSection.DataSource = dt;
            ddlSection.DataTextField = "FullName";
            ddlSection.DataValueField = "ID";
            ddlSection.DataBind();
            objData = null;
            hsIn = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Uses the same pattern for lectures: master table 'Lecture', with '--Lecture--' at index 0.
    /// The college save path requires the user to choose a row past that placeholder.
    /// </summary>
    private void BindLecture()
    {
        try
        {
            WebService.SmsServicesClient objData = new WebService.SmsServicesClient();
            Hashtable hsIn = new Hashtable();
            DataTable dt = new DataTable();
            hsIn.Add("Identity", "mstBindDD");
            hsIn.Add("TableName", "Lecture");
            dt = objData.GetTable("Usp_MasterBindData", hsIn);
            DataRow r = dt.NewRow();
            r["FullName"] = "--Lecture--";
            r["ID"] = "0";
            dt.Rows.InsertAt(r, 0);
            ddlLecture.DataSource = dt;
            ddlLecture.DataTextField = "FullName";
            ddlLecture.DataValueField = "ID";
            ddlLecture.DataBind();
            objData = null;
            hsIn = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Fills groups from the 'Group' master table with '-No Group-' (ID '0') first.
    /// ddlBranch_SelectedIndexChanged resets the list to that row, and its '0' is what the
    /// attendance calls send as GroupID when no group is chosen.
    /// </summary>
    private void BindGroup()
    {
        try
        {
            WebService.SmsServicesClient objData = new WebService.SmsServicesClient();
            Hashtable hsIn = new Hashtable();
            DataTable dt = new DataTable();
            hsIn.Add("Identity", "mstBindDD");
            hsIn.Add("TableName", "Group");
            dt = objData.GetTable("Usp_MasterBindData", hsIn);
            DataRow r = dt.NewRow();
            r["FullName"] = "-No Group-";
            r["ID"] = "0";
            dt.Rows.InsertAt(r, 0);
            ddlGroup.DataSource = dt;
            ddlGroup.DataTextField = "FullName";
            ddlGroup.DataValueField = "ID";
            ddlGroup.DataBind();
            objData = null;
            hsIn = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Fills ddlSubject with every subject from BindSubjectTitle, behind '--Subject--' (ID '0').
    /// Unlike the other binders, an exception here is dropped with no message and the list stays as
    /// before. Once a section is chosen, ddlBindSubject replaces this list with the subjects of
    /// that class and section.
    /// </summary>
    private void BindSubject()
    {
        try
        {
            WebService.SmsServicesClient objData = new WebService.SmsServicesClient();
            Hashtable hsIn = new Hashtable();
            DataTable dt = new DataTable();
            hsIn.Add("Identity", "BindSubjectTitle");
            dt = objData.GetTable("Usp_MasterBindData", hsIn);
            DataRow r = dt.NewRow();
            r["SubjectName"] = "--Subject--";
            r["ID"] = "0";
            dt.Rows.InsertAt(r, 0);
            ddlSubject.DataTextField = "SubjectName";
            ddlSubject.DataValueField = "ID";
            ddlSubject.DataSource = dt;
            ddlSubject.DataBind();
            objData = null;
            hsIn = null;
            dt = null;
        }
        catch (Exception)
        {
        }
    }
    /// <summary>
    /// Fills ddlSection with the sections of the selected class for the session FY, using Section
    /// as text and a '--Section--' placeholder with ID '0' at index 0.
    /// </summary>
    private void BindClassWiseSection()
    {
        try
        {
            WebService.SmsServicesClient objData = new WebService.SmsServicesClient();
            Hashtable hsIn = new Hashtable();
            DataTable dt = new DataTable();
            hsIn.Add("Identity", "SectionClassWise");
            hsIn.Add("ClassID", ddlClass.SelectedValue);
            hsIn.Add("FY", Session["FY"]);
            dt = objData.GetTable("Usp_MasterBindData", hsIn);
            DataRow r = dt.NewRow();
            r["Section"] = "--Section--";
            r["ID"] = "0";
            dt.Rows.InsertAt(r, 0);
            ddlSection.DataSource = dt;
            ddlSection.DataTextField = "Section";
            ddlSection.DataValueField = "ID";
            ddlSection.DataBind();
            objData = null;
            hsIn = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Lists the branches available to the session user for the session FY, showing ShortCode with
    /// ID as value. Both session values are read with ToString, so a missing one throws; the
    /// message goes to lblShowMsg and the list stays unbound.
    /// </summary>
    private void BindBranch()
    {
        try
        {
            WebService.SmsServicesClient objData = new WebService.SmsServicesClient();
            Hashtable hsIn = new Hashtable();
            DataTable dt = new DataTable();
            hsIn.Add("Identity", "BindBranch");
            hsIn.Add("UserID", Session["Userid"].ToString());
            hsIn.Add("FY", Session["FY"].ToString());
            dt = objData.GetTable("Usp_MasterBindData", hsIn);
            ddlBranch.DataTextField = "ShortCode";
            ddlBranch.DataValueField = "ID";
            ddlBranch.DataSource = dt;
            ddlBranch.DataBind();
            objData = null;
            hsIn = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    #endregion Method
    /// <summary>
    /// A new branch reloads classes through BindClass, whatever the branch type, and clears the
    /// typed admission numbers and the message. Sections are not reloaded, and the group returns to
    /// its placeholder at index 0.
    /// </summary>
    protected void ddlBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindClass();
        txtAdmissionNo.Text = string.Empty;
        lblShowMsg.Text = string.Empty;
        lblShowMsg.Style.Add("display", "none");
        ddlGroup.SelectedIndex = 0;
    }
    /// <summary>
    /// A new section switches to the daily grid, re-enables Save and reloads subjects for the new
    /// class and section. The grid is emptied, which gives the save and delete loops no rows until
    /// a search loads marks for the new filters.
    /// </summary>
    protected void ddlSection_SelectedIndexChanged(object sender, EventArgs e)
    {
        grdShowHalf.Visible = true;
        grdShowAttendance.Visible = false;
        btnSave.Enabled = true;
        txtAdmissionNo.Text = string.Empty;
        ddlBindSubject();
        grdShowHalf.DataSource = null;
        grdShowHalf.DataBind();
        lblShowMsg.Style.Add("display", "none");
    }

    /// <summary>
    /// Does the same reset as a section change without the subject reload. The daily grid is
    /// emptied, so marks must be reloaded for the new subject before saving.
    /// </summary>
    protected void ddlSubject_SelectedIndexChanged(object sender, EventArgs e)
    {
        grdShowHalf.Visible = true;
        grdShowAttendance.Visible = false;
        btnSave.Enabled = true;
        txtAdmissionNo.Text = string.Empty;
        grdShowHalf.DataSource = null;
        grdShowHalf.DataBind();
        lblShowMsg.Style.Add("display", "none");
    }

    /// <summary>
    /// Resets the daily view the same way for a new lecture.
    /// </summary>
    protected void ddlLecture_SelectedIndexChanged(object sender, EventArgs e)
    {
        grdShowHalf.Visible = true;
        grdShowAttendance.Visible = false;
        btnSave.Enabled = true;
        txtAdmissionNo.Text = string.Empty;
        grdShowHalf.DataSource = null;
        grdShowHalf.DataBind();
        lblShowMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Loads the day's marks into grdShowHalf for the current branch, FY, class, section, month,
    /// subject, lecture, group and txtDate, sorted by OrderBy, and then tallies them. There is no
    /// try block, so a service error reaches the calling handler. Table 0 must exist even when it
    /// is empty, because its row count is read after either branch; table 1 is read only when table
    /// 0 has rows.
    /// </summary>
    private void HalfGridAttendance(string OrderBy)
    {
        int p = 0;
        int a = 0;
        int l = 0;
        WebService.SmsServicesClient objData = new WebService.SmsServicesClient();
        Hashtable hsIn = new Hashtable();
        DataTable dt = new DataTable();
        DataSet ds = new DataSet();
        hsIn.Add("Identity", "GridBindHalf");
        hsIn.Add("BranchID", ddlBranch.SelectedValue);
        hsIn.Add("FY", Session["FY"]);
        hsIn.Add("AdmitClassID", ddlClass.SelectedValue);
        hsIn.Add("AdmitSectionID", ddlSection.SelectedValue);
        hsIn.Add("MonthID", ddlMonth.SelectedValue);
        hsIn.Add("LectureSubjectID", ddlSubject.SelectedValue);
        hsIn.Add("AttendanceLectureID", ddlLecture.SelectedValue);
        hsIn.Add("GroupID", ddlGroup.SelectedValue);
        hsIn.Add("EnterDate", txtDate.Text);
        hsIn.Add("OrderBy", OrderBy);
        ds = objData.GetDataset("USP_tblStudentAttendance", hsIn);
        if (ds.Tables[0].Rows.Count > 0)
        {
            grdShowHalf.DataSource = ds.Tables[0];
            grdShowHalf.DataBind();
            // Each row's txt1 holds one mark. P is shown black and counted as present; A and L are
            // shown red and counted as absent and leave. Any other text, such as a blank, is in no
            // tally but is still in the total: 30 rows with 25 P, 3 A, 1 L and 1 blank give 30,
            // 25, 3 and 1.
            foreach (GridViewRow gvrow in grdShowHalf.Rows)
            {
                TextBox txt1 = (TextBox)grdShowHalf.Rows[gvrow.RowIndex].Cells[0].FindControl("txt1");
                if (txt1.Text == "P")
                {
                    txt1.ForeColor = System.Drawing.Color.Black;
                    p = p + 1;
                }
                else if (txt1.Text == "A")
                {
                    txt1.ForeColor = System.Drawing.Color.Red;
                    a = a + 1;
                }
                else if (txt1.Text == "L")
                {
                    txt1.ForeColor = System.Drawing.Color.Red;
                    l = l + 1;
                }
            }
            // The first row of the second result set supplies the Day text shown in lblmsgall.
            lblmsgall.Text = ds.Tables[1].Rows[0]["Day"].ToString();
        }
        else
        {
            // An empty result unbinds the grid, and lblmsgall keeps whatever it showed before.
            grdShowHalf.DataSource = null;
            grdShowHalf.DataBind();
        }
        lblTAttendance.Text = ds.Tables[0].Rows.Count.ToString();
        lblPAttendance.Text = p.ToString();
        lblAbAttendance.Text = a.ToString();
        // The post-increment returns the value before adding one, so the label shows the leave
        // count l.
        lblLvAttendance.Text = l++.ToString();


        objData = null;
        hsIn = null;
    }
    /// <summary>
    /// Loads the monthly grid (Identity 'GridBind') into grdShowAttendance, using the same filters
    /// as HalfGridAttendance. An empty table is bound too, which clears the grid; only a non-empty
    /// one also hides lblShowMsg. Errors go to lblShowMsg and leave the grid as it was.
    /// </summary>
    private void AttendanceGridBind(string OrderBy)
    {
        try
        {
            WebService.SmsServicesClient objData = new WebService.SmsServicesClient();
            Hashtable hsIn = new Hashtable();
            DataTable dt = new DataTable();
            hsIn.Add("Identity", "GridBind");
            hsIn.Add("BranchID", ddlBranch.SelectedValue);
            hsIn.Add("FY", Session["FY"]);
            hsIn.Add("AdmitClassID", ddlClass.SelectedValue);
            hsIn.Add("AdmitSectionID", ddlSection.SelectedValue);
            hsIn.Add("MonthID", ddlMonth.SelectedValue);
            hsIn.Add("LectureSubjectID", ddlSubject.SelectedValue);
            hsIn.Add("AttendanceLectureID", ddlLecture.SelectedValue);
            hsIn.Add("GroupID", ddlGroup.SelectedValue);
            hsIn.Add("EnterDate", txtDate.Text);
            hsIn.Add("OrderBy", OrderBy);
            dt = objData.GetTable("USP_tblStudentAttendance", hsIn);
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
            objData = null;
            hsIn = null;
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
    /// Saves the monthly grid. For each row it gathers the 31 day boxes and the total, present,
    /// absent, leave and percentage labels, and sends one Insert to USP_tblStudentAttendance with
    /// day keys '1' to '31'. Controls are found by ID, so the row template must contain txt1 to
    /// txt31 and the six labels; a missing one gives a null reference, and the catch turns it into
    /// lblShowMsg text.
    /// </summary>
    private void FullGridSaveCoding()
    {
        try
        {
            int returnValue = 0;

            foreach (GridViewRow gvrow in grdShowAttendance.Rows)
            {
                // Each row gets a new parameter table, because Hashtable.Add throws when a key is
                // already present.
                WebService.SmsServicesClient objData = new WebService.SmsServicesClient();
                Hashtable hsIn = new Hashtable();

                TextBox txt1 = (TextBox)grdShowAttendance.Rows[gvrow.RowIndex].Cells[0].FindControl("txt1");
                TextBox txt2 = (TextBox)grdShowAttendance.Rows[gvrow.RowIndex].Cells[0].FindControl("txt2");
                TextBox txt3 = (TextBox)grdShowAttendance.Rows[gvrow.RowIndex].Cells[0].FindControl("txt3");
                TextBox txt4 = (TextBox)grdShowAttendance.Rows[gvrow.RowIndex].Cells[0].FindControl("txt4");
                TextBox txt5 = (TextBox)grdShowAttendance.Rows[gvrow.RowIndex].Cells[0].FindControl("txt5");
                TextBox txt6 = (TextBox)grdShowAttendance.Rows[gvrow.RowIndex].Cells[0].FindControl("txt6");
                TextBox txt7 = (TextBox)grdShowAttendance.Rows[gvrow.RowIndex].Cells[0].FindControl("txt7");
                TextBox txt8 = (TextBox)grdShowAttendance.Rows[gvrow.RowIndex].Cells[0].FindControl("txt8");
                TextBox txt9 = (TextBox)grdShowAttendance.Rows[gvrow.RowIndex].Cells[0].FindControl("txt9");
                TextBox txt10 = (TextBox)grdShowAttendance.Rows[gvrow.RowIndex].Cells[0].FindControl("txt10");
                TextBox txt11 = (TextBox)grdShowAttendance.Rows[gvrow.RowIndex].Cells[0].FindControl("txt11");
                TextBox txt12 = (TextBox)grdShowAttendance.Rows[gvrow.RowIndex].Cells[0].FindControl("txt12");
                TextBox txt13 = (TextBox)grdShowAttendance.Rows[gvrow.RowIndex].Cells[0].FindControl("txt13");
                TextBox txt14 = (TextBox)grdShowAttendance.Rows[gvrow.RowIndex].Cells[0].FindControl("txt14");
                TextBox txt15 = (TextBox)grdShowAttendance.Rows[gvrow.RowIndex].Cells[0].FindControl("txt15");
                TextBox txt16 = (TextBox)grdShowAttendance.Rows[gvrow.RowIndex].Cells[0].FindControl("txt16");
                TextBox txt17 = (TextBox)grdShowAttendance.Rows[gvrow.RowIndex].Cells[0].FindControl("txt17");
                TextBox txt18 = (TextBox)grdShowAttendance.Rows[gvrow.RowIndex].Cells[0].FindControl("txt18");
                TextBox txt19 = (TextBox)grdShowAttendance.Rows[gvrow.RowIndex].Cells[0].FindControl("txt19");
                TextBox txt20 = (TextBox)grdShowAttendance.Rows[gvrow.RowIndex].Cells[0].FindControl("txt20");
                TextBox txt21 = (TextBox)grdShowAttendance.Rows[gvrow.RowIndex].Cells[0].FindControl("txt21");
                TextBox txt22 = (TextBox)grdShowAttendance.Rows[gvrow.RowIndex].Cells[0].FindControl("txt22");
                TextBox txt23 = (TextBox)grdShowAttendance.Rows[gvrow.RowIndex].Cells[0].FindControl("txt23");
                TextBox txt24 = (TextBox)grdShowAttendance.Rows[gvrow.RowIndex].Cells[0].FindControl("txt24");
                TextBox txt25 = (TextBox)grdShowAttendance.Rows[gvrow.RowIndex].Cells[0].FindControl("txt25");
                TextBox txt26 = (TextBox)grdShowAttendance.Rows[gvrow.RowIndex].Cells[0].FindControl("txt26");
                TextBox txt27 = (TextBox)grdShowAttendance.Rows[gvrow.RowIndex].Cells[0].FindControl("txt27");
                TextBox txt28 = (TextBox)grdShowAttendance.Rows[gvrow.RowIndex].Cells[0].FindControl("txt28");
                TextBox txt29 = (TextBox)grdShowAttendance.Rows[gvrow.RowIndex].Cells[0].FindControl("txt29");
                TextBox txt30 = (TextBox)grdShowAttendance.Rows[gvrow.RowIndex].Cells[0].FindControl("txt30");
                TextBox txt31 = (TextBox)grdShowAttendance.Rows[gvrow.RowIndex].Cells[0].FindControl("txt31");
                Label lblTotal = (Label)grdShowAttendance.Rows[gvrow.RowIndex].Cells[0].FindControl("lblTotal");
                Label lblPresent = (Label)grdShowAttendance.Rows[gvrow.RowIndex].Cells[0].FindControl("lblPresent");
                Label lblAbsent = (Label)grdShowAttendance.Rows[gvrow.RowIndex].Cells[0].FindControl("lblAbsent");
                Label lblLeave = (Label)grdShowAttendance.Rows[gvrow.RowIndex].Cells[0].FindControl("lblLeave");
                Label lblPercentage = (Label)grdShowAttendance.Rows[gvrow.RowIndex].Cells[0].FindControl("lblPercentage");
                Label lblAdmissionID = (Label)grdShowAttendance.Rows[gvrow.RowIndex].Cells[0].FindControl("lblAdmissionID");

                hsIn.Add("FY", Session["FY"]);
                hsIn.Add("UserID", Session["UserID"]);
                hsIn.Add("MonthID", ddlMonth.SelectedValue);
                hsIn.Add("LectureSubjectID", ddlSubject.SelectedValue);
                hsIn.Add("AttendanceLectureID", ddlLecture.SelectedValue);
                hsIn.Add("GroupID", ddlGroup.SelectedValue);
                // This save takes working days from txtWorkingDays, while the daily save sends
                // txtAttendance.
                hsIn.Add("TotalworkingDays", txtWorkingDays.Text);
                hsIn.Add("AttPerDay", "0");
                hsIn.Add("1", txt1.Text);
                hsIn.Add("2", txt2.Text);
                hsIn.Add("3", txt3.Text);
                hsIn.Add("4", txt4.Text);
                hsIn.Add("5", txt5.Text);
                hsIn.Add("6", txt6.Text);
                hsIn.Add("7", txt7.Text);
                hsIn.Add("8", txt8.Text);
                hsIn.Add("9", txt9.Text);
                hsIn.Add("10", txt10.Text);
                hsIn.Add("11", txt11.Text);
                hsIn.Add("12", txt12.Text);
                hsIn.Add("13", txt13.Text);
                hsIn.Add("14", txt14.Text);
                hsIn.Add("15", txt15.Text);
                hsIn.Add("16", txt16.Text);
                hsIn.Add("17", txt17.Text);
                hsIn.Add("18", txt18.Text);
                hsIn.Add("19", txt19.Text);
                hsIn.Add("20", txt20.Text);
                hsIn.Add("21", txt21.Text);
                hsIn.Add("22", txt22.Text);
                hsIn.Add("23", txt23.Text);
                hsIn.Add("24", txt24.Text);
                hsIn.Add("25", txt25.Text);
                hsIn.Add("26", txt26.Text);
                hsIn.Add("27", txt27.Text);
                hsIn.Add("28", txt28.Text);
                hsIn.Add("29", txt29.Text);
                hsIn.Add("30", txt30.Text);
                hsIn.Add("31", txt31.Text);
                hsIn.Add("AdmissionID", lblAdmissionID.Text);
                hsIn.Add("Absent", lblAbsent.Text);
                hsIn.Add("Total", lblTotal.Text);
                hsIn.Add("Present", lblPresent.Text);
                hsIn.Add("Leave", lblLeave.Text);
                hsIn.Add("Percentage", lblPercentage.Text);
                hsIn.Add("Identity", "Insert");
                returnValue = objData.GetExecuteQuery("USP_tblStudentAttendance", hsIn);
                objData = null;
                hsIn = null;
            }
            // returnValue is overwritten on each pass, so the popup reports only the final row's
            // result. An empty grid leaves it at 0 and shows the failure popup.
            if (returnValue > 0)
            {
                lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4>" + "<button class='popupclose btn btn-success' " + "data-dismiss='alert' " + "aria-label='close' " + "runat='server'>Close</a></div></div>";
            }
            else
            {
                lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Saved !!</h4>" + "<button class='popupclose btn btn-danger' " + "data-dismiss='alert' " + "aria-label='close' " + "runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Saves the daily grid. Each row becomes one Insert call whose only day key is the day of
    /// txtDate, holding that row's mark, with the count fields sent as 0. Working days must be
    /// non-blank and not '0' after trimming, so ' 0 ' also fails; in that case nothing is sent and
    /// an alert is shown.
    /// </summary>
    private void HalfGridSaveCoding()
    {
        try
        {
            if (txtAttendance.Text.Trim() != "" && txtAttendance.Text.Trim() != "0")
            {
                int returnValue = 0;
                // The day is formatted as two digits and then converted to int and back, so '07'
                // becomes the key '7'. That matches the '1' to '31' keys of the monthly save. A
                // txtDate not in dd/MM/yyyy throws FormatException here, before any row is sent,
                // and the catch shows it in lblShowMsg.
                string dd = DateTime.ParseExact(txtDate.Text, "dd/MM/yyyy", CultureInfo.InvariantCulture.DateTimeFormat).ToString("dd");
                foreach (GridViewRow gvrow in grdShowHalf.Rows)
                {
                    WebService.SmsServicesClient objData = new WebService.SmsServicesClient();
                    Hashtable hsIn = new Hashtable();

                    TextBox txt1 = (TextBox)grdShowHalf.Rows[gvrow.RowIndex].Cells[0].FindControl("txt1");
                    Label lblAdmissionID = (Label)grdShowHalf.Rows[gvrow.RowIndex].Cells[0].FindControl("lblAdmissionID");
                    Label lblStudentName = (Label)grdShowHalf.Rows[gvrow.RowIndex].Cells[0].FindControl("lblStudentName");
                    // lblSMSAlert holds the mobile number passed to SendSMS, and lblTokenID holds
                    // the comma-separated app tokens for notifications.
                    Label lblSMSAlert = (Label)grdShowHalf.Rows[gvrow.RowIndex].Cells[0].FindControl("lblSMSAlert");
                    Label lblAdmNo = (Label)grdShowHalf.Rows[gvrow.RowIndex].Cells[0].FindControl("lblAdmNo");
                    Label lblTokenID = (Label)grdShowHalf.Rows[gvrow.RowIndex].Cells[0].FindControl("lblTokenID");
                    hsIn.Add("FY", Session["FY"]);
                    hsIn.Add("UserID", Session["UserID"]);
                    hsIn.Add("MonthID", ddlMonth.SelectedValue);
                    hsIn.Add("TotalworkingDays", txtAttendance.Text);
                    hsIn.Add("AttPerDay", "0");
                    hsIn.Add("LectureSubjectID", ddlSubject.SelectedValue);
                    hsIn.Add("AttendanceLectureID", ddlLecture.SelectedValue);
                    hsIn.Add("GroupID", ddlGroup.SelectedValue);

                    hsIn.Add(Convert.ToString(Convert.ToInt32(dd)), txt1.Text);
                    hsIn.Add("AdmissionID", lblAdmissionID.Text);
                    hsIn.Add("AdmitClassID", ddlClass.SelectedValue);
                    hsIn.Add("AdmitSectionID", ddlSection.SelectedValue);
                    hsIn.Add("Absent", 0);
                    hsIn.Add("Present", 0);
                    hsIn.Add("Leave", 0);
                    hsIn.Add("Percentage", 0);
                    hsIn.Add("Identity", "Insert");
                    returnValue = objData.GetExecuteQuery("USP_tblStudentAttendance", hsIn);
                    objData = null;
                    hsIn = null;
                    // Branchtype is read again from the service on every row before the School
                    // test. For School branches, an A or L mark starts SendSMS.
                    GetInstututionType();
                    if (Branchtype == "School")
                    {
                        if (txt1.Text == "A" || txt1.Text == "L")
                        {
                            // SendSMS is async void and catches its own exceptions, so a failed
                            // message does not stop this loop. It runs synchronously until its
                            // only await, in the 'O' message-type path, and the loop continues
                            // from that point.
                            SendSMS(lblAdmNo.Text, lblStudentName.Text, lblSMSAlert.Text, lblTokenID.Text);
                        }
                    }
                }
                // As in the monthly save, only the last row's return value decides which popup
                // appears.
                if (returnValue > 0)
                {
                    lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4>" + "<button class='popupclose btn btn-success' " + "data-dismiss='alert' " + "aria-label='close' " + "runat='server'>Close</a></div></div>";
                }
                else
                {
                    lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Saved !!</h4>" + "<button class='popupclose btn btn-danger' " + "data-dismiss='alert' " + "aria-label='close' OnClick='imgClose_Clickman' " + "runat='server'>Close</a></div></div>";
                }
            }
            else
            {
                ShowMessage("Please Enter Total Working Days.");
            }
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Requires the UADD flag, which exists only after Page_Load set it on the first request.
    /// School branches save at once and reload the daily grid in roll-number order. Other branch
    /// types must first have a subject and a lecture chosen past their placeholders. In both cases
    /// the reload shows the marks just sent, and the label is made visible for the save popup.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        if (this.ViewState["UADD"].ToString() == "True")
        {
            GetInstututionType();
            if (Branchtype == "School")
            {
                HalfGridSaveCoding();
                HalfGridAttendance("RollNo");
                lblShowMsg.Style.Add("display", "block");
            }
            else
            {
                if (ddlLecture.SelectedIndex > 0 && ddlSubject.SelectedIndex > 0)
                {
                    HalfGridSaveCoding();
                    HalfGridAttendance("RollNo");
                    lblShowMsg.Style.Add("display", "block");
                }
                else
                {
                    // Each missing choice registers an alert, but ShowMessage uses the same script
                    // key 'Confirmation' every time. A second startup script with the same type
                    // and key is ignored, so only the first failing message appears: with class
                    // and section both unselected, the user sees only the class message.
                    if (ddlClass.SelectedIndex == 0)
                    {
                        ShowMessage("Class Must Selected Out.");
                    }
                    if (ddlSection.SelectedIndex == 0)
                    {
                        ShowMessage("Section Must Selected Out.");
                    }

                    if (ddlLecture.SelectedIndex == 0)
                    {
                        ShowMessage("Lecture Must Selected Out.");
                    }
                    if (ddlSubject.SelectedIndex == 0)
                    {
                        ShowMessage("Subject Must Selected Out.");
                    }
                }
            }
        }
        else
        {
            lblShowMsg.Style.Add("display", "block");
            lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4>" + "<button class='popupclose btn btn-danger' " + "data-dismiss='alert' " + "aria-label='close' " + "runat='server'>Close</a></div></div>";
        }
    }
    /// <summary>
    /// With UADD and a working-day value set, asks the procedure (Identity 'AttendenceGenrate') to
    /// create attendance for the branch, month, subject, lecture and group. A positive return
    /// counts as success.
    /// </summary>
    protected void btnGrnerate_Click(object sender, EventArgs e)
    {
        try
        {
            if (this.ViewState["UADD"].ToString() == "True")
            {
                if (txtAttendance.Text.Trim() != "" && txtAttendance.Text.Trim() != "0")
                {
                    WebService.SmsServicesClient objData = new WebService.SmsServicesClient();
                    Hashtable hsIn = new Hashtable();
                    DataTable dt = new DataTable();
                    hsIn.Add("Identity", "AttendenceGenrate");
                    hsIn.Add("FY", Session["FY"]);
                    hsIn.Add("BranchID", ddlBranch.SelectedValue);
                    hsIn.Add("MonthID", ddlMonth.SelectedValue);
                    hsIn.Add("LectureSubjectID", ddlSubject.SelectedValue);
                    hsIn.Add("AttendanceLectureID", ddlLecture.SelectedValue);
                    hsIn.Add("GroupID", ddlGroup.SelectedValue);
                    int returnValue = objData.GetExecuteQuery("USP_tblStudentAttendance", hsIn);
                    if (returnValue > 0)
                    {
                        lblShowMsg.ForeColor = System.Drawing.Color.Green;
                        lblShowMsg.Text = "Attendance Generated Successfully";
                        // The popup markup replaces the plain text assigned just above, and the
                        // ForeColor stays on the label.
                        lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Attendance Generated Successfully</h4>" + "<button class='popupclose btn btn-success' " + "data-dismiss='alert' " + "aria-label='close' " + "runat='server'>Close</a></div></div>";
                    }
                    else
                    {
                        lblShowMsg.ForeColor = System.Drawing.Color.Red;
                        lblShowMsg.Text = "Attendance Not Generated";
                        lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Attendance Not Generated</h4>" + "<button class='popupclose btn btn-danger' " + "data-dismiss='alert' " + "aria-label='close' " + "runat='server'>Close</a></div></div>";
                    }
                    objData = null;
                    hsIn = null;
                }
                else
                {
                    ShowMessage("Please Enter Total Working Days.");
                }
            }
            else
            {
                lblShowMsg.Style.Add("display", "block");
                lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4>" + "<button class='popupclose btn btn-danger' " + "data-dismiss='alert' " + "aria-label='close' OnClick='imgClose_Clickman' " + "runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// A new date switches to the daily grid, hides the month list, moves the list to the date's
    /// month and resets working days to that month's length: '31/01/...' gives month 1 and 31 days.
    /// No try block guards this handler. Text not matching dd/MM/yyyy throws FormatException from
    /// ParseExact, and a month with no matching list item makes the SelectedValue assignment throw.
    /// </summary>
    protected void txtDate_TextChanged(object sender, EventArgs e)
    {
        grdShowHalf.Visible = true;
        grdShowAttendance.Visible = false;
        btnSave.Enabled = true;
        ddlMonth.Visible = false;
        lblShowMsg.Style.Add("display", "none");
        int selMonth = Convert.ToInt32(DateTime.ParseExact(txtDate.Text, "dd/MM/yyyy", CultureInfo.InvariantCulture.DateTimeFormat).ToString("MM"));
        ddlMonth.SelectedValue = selMonth.ToString();
        int selYear = Convert.ToInt32(DateTime.ParseExact(txtDate.Text, "dd/MM/yyyy", CultureInfo.InvariantCulture.DateTimeFormat).ToString("yyyy"));
        int totdays = DateTime.DaysInMonth(selYear, selMonth);
        txtAttendance.Text = totdays.ToString();
    }
    /// <summary>
    /// Marks students absent in the daily grid from a comma-separated list of admission numbers
    /// typed in txtAdmissionNo; nothing is saved until Save. Each piece is compared exactly with
    /// lblAdmNo and is not trimmed: '101, 102' splits into '101' and ' 102', and the second matches
    /// nothing unless the label also has the space. RemoveEmptyEntries drops the empty pieces from
    /// ',,'.
    /// </summary>
    protected void btnAB_Click(object sender, EventArgs e)
    {
        bool Exists = false;
        bool NotEsists = false;
        lblmsg.Text = "";
        if (this.ViewState["UADD"].ToString() == "True")
        {
            string AbsentList = txtAdmissionNo.Text;
            string[] strListArray = AbsentList.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string AdmsNo in strListArray)
            {
                Exists = false;

                // The first matching row gets a red 'A' and the search stops there. A number
                // listed twice just marks the same row again.
                foreach (GridViewRow gvrow in grdShowHalf.Rows)
                {
                    TextBox txt1 = (TextBox)grdShowHalf.Rows[gvrow.RowIndex].Cells[0].FindControl("txt1");
                    Label lblAdmissionID = (Label)grdShowHalf.Rows[gvrow.RowIndex].Cells[0].FindControl("lblAdmissionID");
                    Label lblAdmNo = (Label)grdShowHalf.Rows[gvrow.RowIndex].Cells[0].FindControl("lblAdmNo");

                    if (AdmsNo == lblAdmNo.Text)
                    {
                        Exists = true;
                        txt1.Text = "A";
                        txt1.ForeColor = System.Drawing.Color.Red;
                        break;
                    }
                }
                // Unmatched numbers are HTML-encoded before going into lblmsg, whose text is
                // rendered as markup, and each is followed by a comma.
                if (!Exists)
                {
                    NotEsists = true;
                    lblmsg.Text += HttpUtility.HtmlEncode(AdmsNo) + ",";
                    lblmsg.ForeColor = System.Drawing.Color.Red;
                }
            }
            // One popup is appended after the whole list, however many numbers failed.
            if (NotEsists)
            {
                lblmsg.Text += "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Admission no not exists in this class.</h4>" + "<button class='popupclose btn btn-danger' " + "data-dismiss='alert' " + "aria-label='close' OnClick='imgClose_Clickman' " + "runat='server'>Close</a></div></div>";
            }
        }
        else
        {
            lblShowMsg.Style.Add("display", "block");
            lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4>" + "<button class='popupclose btn btn-danger' " + "data-dismiss='alert' " + "aria-label='close' OnClick='imgClose_Clickman' " + "runat='server'>Close</a></div></div>";
        }
    }
    /// <summary>
    /// With UPRINT, redirects to the report viewer for the StudentAttendance report with the
    /// current filters and Excel 'FALSE'; btnExport_Click sends the same query with 'TRUE'. Passing
    /// false to Redirect does not end the response, so the rest of the page lifecycle still runs.
    /// </summary>
    protected void btnPrint_Click(object sender, EventArgs e)
    {
        lblShowMsg.Style.Add("display", "none");
        if (this.ViewState["UPRINT"].ToString() == "True")
        {
            string Excel = "FALSE";
            string ServerUrl = System.Web.HttpContext.Current.Request.Url.Authority;
            Response.Redirect("~/elsaTec/ReportViewer.aspx?value=StudentAttendance&ClassID=" + ddlClass.SelectedValue + "&SectionID=" + ddlSection.SelectedValue + "&BranchID=" + ddlBranch.SelectedValue + "&SubjectID=" + ddlSubject.SelectedValue + "&LectureID=" + ddlLecture.SelectedValue + "&ToMonth=" + ddlMonth.SelectedValue + "&Month=" + ddlMonth.SelectedItem.Text + "&Excel=" + Excel, false);
        }
        else
        {
            lblShowMsg.Style.Add("display", "block");
            lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4>" + "<button class='popupclose btn btn-danger' " + "data-dismiss='alert' " + "aria-label='close' OnClick='imgClose_Clickman' " + "runat='server'>Close</a></div></div>";
        }
    }
    /// <summary>
    /// Opens the StudentAbsent report for the class, section, branch and month, and passes the date
    /// in TD exactly as typed in txtDate.
    /// </summary>
    protected void btnAbsent_Click(object sender, EventArgs e)
    {
        lblShowMsg.Style.Add("display", "none");
        if (this.ViewState["UPRINT"].ToString() == "True")
        {
            string ServerUrl = System.Web.HttpContext.Current.Request.Url.Authority;
            Response.Redirect("~/elsaTec/ReportViewer.aspx?value=StudentAbsent&ClassID=" + ddlClass.SelectedValue + "&SectionID=" + ddlSection.SelectedValue + "&BranchID=" + ddlBranch.SelectedValue + "&ToMonth=" + ddlMonth.SelectedValue + "&Month=" + ddlMonth.SelectedItem.Text + "&TD=" + txtDate.Text, false);
        }
        else
        {
            lblShowMsg.Style.Add("display", "block");
            lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4>" + "<button class='popupclose btn btn-danger' " + "data-dismiss='alert' " + "aria-label='close' OnClick='imgClose_Clickman' " + "runat='server'>Close</a></div></div>";
        }
    }
    /// <summary>
    /// Opens the StudentFullAttendance report. Unlike btnPrint_Click, it passes no subject or
    /// lecture.
    /// </summary>
    protected void btPrint_Click(object sender, EventArgs e)
    {
        lblShowMsg.Style.Add("display", "none");
        if (this.ViewState["UPRINT"].ToString() == "True")
        {
            string ServerUrl = System.Web.HttpContext.Current.Request.Url.Authority;
            Response.Redirect("~/elsaTec/ReportViewer.aspx?value=StudentFullAttendance&BranchID=" + ddlBranch.SelectedValue + "&ToMonth=" + ddlMonth.SelectedValue + "&Month=" + ddlMonth.SelectedItem.Text + "&ClassID=" + ddlClass.SelectedValue + "&SectionID=" + ddlSection.SelectedValue, false);
        }
        else
        {
            lblShowMsg.Style.Add("display", "block");
            lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4>" + "<button class='popupclose btn btn-danger' " + "data-dismiss='alert' " + "aria-label='close' OnClick='imgClose_Clickman' " + "runat='server'>Close</a></div></div>";
        }
    }
    /// <summary>
    /// Both calls bind grdShowAttendance, so the class-filtered AttendanceGridBind result is what
    /// remains. The branch-wide AttendanceBind result shows only if the second call fails, which
    /// leaves the grid untouched. The sort key reaches the procedure as OrderBy.
    /// </summary>
    protected void lbRollNo_Click(object sender, EventArgs e)
    {
        AttendanceBind("RollNo");
        AttendanceGridBind("RollNo");
    }
    /// <summary>
    /// Uses the same double bind as the roll-number sort, ordered by 'AdmnNo'.
    /// </summary>
    protected void lbAdmNo_Click(object sender, EventArgs e)
    {
        AttendanceBind("AdmnNo");
        AttendanceGridBind("AdmnNo");
    }
    /// <summary>
    /// Uses the same double bind, ordered by 'StudentName'.
    /// </summary>
    protected void lbName_Click(object sender, EventArgs e)
    {
        AttendanceBind("StudentName");
        AttendanceGridBind("StudentName");
    }
    /// <summary>
    /// Re-sorts the daily grid by roll number. Marks that were typed but not yet saved are replaced
    /// by the stored ones.
    /// </summary>
    protected void lbRollNoH_Click(object sender, EventArgs e)
    {
        HalfGridAttendance("RollNo");
    }
    /// <summary>
    /// Re-sorts the daily grid by admission number and reloads the stored marks.
    /// </summary>
    protected void lbAdmNoH_Click(object sender, EventArgs e)
    {
        HalfGridAttendance("AdmnNo");
    }
    /// <summary>
    /// Re-sorts the daily grid by student name and reloads the stored marks.
    /// </summary>
    protected void lbNameH_Click(object sender, EventArgs e)
    {
        HalfGridAttendance("StudentName");
    }
    /// <summary>
    /// Reloads sections from the general list, not a class-specific one, and clears the typed
    /// admission numbers. The grids keep their contents until a section change or a search reloads
    /// them.
    /// </summary>
    protected void ddlClass_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindClassSection();
        txtAdmissionNo.Text = string.Empty;
        lblShowMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Shows the class month grid read-only: Save is disabled, the grid is loaded in roll order,
    /// and each day box txt1 to txt31 in each row is disabled. If a row lacks one of those boxes,
    /// FindControl returns null. The catch then writes the error to lblShowMsg, and boxes not yet
    /// reached stay enabled.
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
            for (int i = 1; i <= 31; i++)
            {
                foreach (GridViewRow gvrow in grdShowAttendance.Rows)
                {
                    TextBox txt1 = (TextBox)grdShowAttendance.Rows[gvrow.RowIndex].Cells[0].FindControl("txt" + i);
                    txt1.Enabled = false;
                }
            }
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Clears the day's summary counts and shows the branch-wide month grid from AttendanceBind,
    /// disabled the same way. This view is not filtered by class or section.
    /// </summary>
    protected void btnTotalAttendance_Click(object sender, EventArgs e)
    {
        lblShowMsg.Style.Add("display", "none");
        lblTAttendance.Text = "";
        lblPAttendance.Text = "";
        lblAbAttendance.Text = "";
        lblLvAttendance.Text = "";
        try
        {
            grdShowAttendance.Visible = true;
            grdShowHalf.Visible = false;
            btnSave.Enabled = false;
            AttendanceBind("RollNo");
            for (int i = 1; i <= 31; i++)
            {
                foreach (GridViewRow gvrow in grdShowAttendance.Rows)
                {
                    TextBox txt1 = (TextBox)grdShowAttendance.Rows[gvrow.RowIndex].Cells[0].FindControl("txt" + i);
                    txt1.Enabled = false;
                }
            }
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Loads grdShowHalf with the 'GridBindFull' query and colours each row's txt1 the same way
    /// HalfGridAttendance does. There is no try block, so service errors reach the caller.
    /// </summary>
    private void FullGridAttendance(string OrderBy)
    {
        int p = 0;
        int a = 0;
        int l = 0;
        WebService.SmsServicesClient objData = new WebService.SmsServicesClient();
        Hashtable hsIn = new Hashtable();
        DataTable dt = new DataTable();
        hsIn.Add("Identity", "GridBindFull");
        hsIn.Add("BranchID", ddlBranch.SelectedValue);
        hsIn.Add("FY", Session["FY"]);
        hsIn.Add(" ", ddlClass.SelectedValue);
        hsIn.Add("AdmitSectionID", ddlSection.SelectedValue);
        hsIn.Add("LectureSubjectID", ddlSubject.SelectedValue);
        hsIn.Add("AttendanceLectureID", ddlLecture.SelectedValue);
        hsIn.Add("GroupID", ddlGroup.SelectedValue);
        hsIn.Add("MonthID", ddlMonth.SelectedValue);
        hsIn.Add("EnterDate", txtDate.Text);
        hsIn.Add("OrderBy", OrderBy);
        dt = objData.GetTable("USP_tblStudentAttendance", hsIn);
        if (dt.Rows.Count > 0)
        {
            grdShowHalf.DataSource = dt;
            grdShowHalf.DataBind();
            foreach (GridViewRow gvrow in grdShowHalf.Rows)
            {
                TextBox txt1 = (TextBox)grdShowHalf.Rows[gvrow.RowIndex].Cells[0].FindControl("txt1");
                if (txt1.Text == "P")
                {
                    txt1.ForeColor = System.Drawing.Color.Black;
                    p = p + 1;
                }
                else if (txt1.Text == "A")
                {
                    txt1.ForeColor = System.Drawing.Color.Red;
                    a = a + 1;
                }
                else if (txt1.Text == "L")
                {
                    txt1.ForeColor = System.Drawing.Color.Red;
                    l = l + 1;
                }
            }
        }
        else
        {
            grdShowHalf.DataSource = null;
            grdShowHalf.DataBind();
        }

        objData = null;
        hsIn = null;
        dt = null;
    }
    /// <summary>
    /// Loads the month grid for the whole branch (Identity 'GridFull'), filtered only by FY, month
    /// and txtDate. An empty table is bound as well, which clears the grid.
    /// </summary>
    private void AttendanceBind(string OrderBy)
    {
        try
        {
            WebService.SmsServicesClient objData = new WebService.SmsServicesClient();
            Hashtable hsIn = new Hashtable();
            DataTable dt = new DataTable();
            hsIn.Add("Identity", "GridFull");
            hsIn.Add("BranchID", ddlBranch.SelectedValue);
            hsIn.Add("FY", Session["FY"]);
            hsIn.Add("MonthID", ddlMonth.SelectedValue);
            hsIn.Add("EnterDate", txtDate.Text);
            hsIn.Add("OrderBy", OrderBy);
            dt = objData.GetTable("USP_tblStudentAttendance", hsIn);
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
            objData = null;
            hsIn = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// With UPRINT, opens the StudentAttendanceSummary report with the class, section, branch,
    /// month and date filters.
    /// </summary>
    protected void btnSummary_Click(object sender, EventArgs e)
    {
        lblShowMsg.Style.Add("display", "none");
        if (this.ViewState["UPRINT"].ToString() == "True")
        {
            string ServerUrl = System.Web.HttpContext.Current.Request.Url.Authority;
            Response.Redirect("~/elsaTec/ReportViewer.aspx?value=StudentAttendanceSummary&ClassID=" + ddlClass.SelectedValue + "&SectionID=" + ddlSection.SelectedValue + "&BranchID=" + ddlBranch.SelectedValue + "&ToMonth=" + ddlMonth.SelectedValue + "&Month=" + ddlMonth.SelectedItem.Text + "&TD=" + txtDate.Text, false);
        }
        else
        {
            lblShowMsg.Style.Add("display", "block");
            lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4>" + "<button class='popupclose btn btn-danger' " + "data-dismiss='alert' " + "aria-label='close' OnClick='imgClose_Clickman' " + "runat='server'>Close</a></div></div>";
        }
    }
    /// <summary>
    /// Reads the branch type from the first row of 'GetBranchType', stores it in Branchtype and
    /// sets which controls show. 'School' hides the subject, lecture and group lists and the
    /// subject report buttons. 'College' shows subject and lecture, hides the monthly and report
    /// buttons, and shows the subject report buttons. Any other value changes only Branchtype.
    /// There is no try block, so service errors propagate.
    /// </summary>
    protected void GetInstututionType()
    {
        // Cleared first, so an empty result gives an empty type instead of the value from an
        // earlier call in the same request; callers then take their non-School path.
        Branchtype = string.Empty;
        WebService.SmsServicesClient objData = new WebService.SmsServicesClient();
        Hashtable hsIn = new Hashtable();
        DataTable dt = new DataTable();
        hsIn.Add("Identity", "GetBranchType");
        dt = objData.GetTable("USP_masterBindData", hsIn);
        if (dt.Rows.Count > 0)
        {
            Branchtype = dt.Rows[0]["BranchType"].ToString();
            if (dt.Rows[0]["BranchType"].ToString() == "School")
            {
                lblMonthID.Text = "Working Day";
                ddlSubject.Visible = false;
                ddlLecture.Visible = false;
                ddlGroup.Visible = false;
                btnsubjectAtt.Visible = false;
                btnExport1.Visible = false;
            }
            else if (dt.Rows[0]["BranchType"].ToString() == "College")
            {
                // ddlGroup is left as it is in this case, so it stays hidden if an earlier School
                // result hid it.
                lblMonthID.Text = "W. D.";
                ddlSubject.Visible = true;
                ddlLecture.Visible = true;
                btnPrint.Visible = false;
                btnFullAttendance.Visible = false;
                btPrint.Visible = false;
                btnSummary.Visible = false;
                btnGrnerate.Visible = false;
                btnsubjectAtt.Visible = true;
                btnExport.Visible = false;
                btnExport1.Visible = true;
            }
        }
    }
    /// <summary>
    /// A new group switches to the daily grid and clears the admission numbers. Unlike the section
    /// and subject handlers, it leaves the grid's rows in place.
    /// </summary>
    protected void ddlGroup_SelectedIndexChanged(object sender, EventArgs e)
    {
        grdShowHalf.Visible = true;
        grdShowAttendance.Visible = false;
        btnSave.Enabled = true;
        txtAdmissionNo.Text = string.Empty;
        lblShowMsg.Style.Add("display", "none");
    }

    #region Method

    /// <summary>
    /// Lists classes through USP_tblExamMarksEntry ('BindClassAtt') for the session FY, the session
    /// 'ID', the branch and the user, with '--Class--' and ID 0 on top. Convert.ToInt32 throws on
    /// the '' value of an empty branch list, and the catch shows that as an alert. A blank UserID
    /// unbinds the list.
    /// </summary>
    private void ddlClassBind()
    {
        try
        {
            if (Session["UserID"].ToString() != "")
            {
                WebService.SmsServicesClient objData = new WebService.SmsServicesClient();
                Hashtable hsIn = new Hashtable();
                DataTable dt = new DataTable();
                hsIn.Add("Identity", "BindClassAtt");
                hsIn.Add("FY", Session["FY"].ToString());
                hsIn.Add("FYID", Session["ID"]);
                hsIn.Add("BranchID", Convert.ToInt32(ddlBranch.SelectedValue));
                hsIn.Add("UserId", Session["UserID"]);
                dt = objData.GetTable("USP_tblExamMarksEntry", hsIn);
                DataRow r = dt.NewRow();
                r["Class"] = "--Class--";
                r["ID"] = 0;
                dt.Rows.InsertAt(r, 0);
                ddlClass.DataSource = dt;
                ddlClass.DataTextField = "Class";
                ddlClass.DataValueField = "ID";
                ddlClass.DataBind();
                objData = null;
                hsIn = null;
                dt = null;
            }
            else
            {
                ddlClass.DataSource = null;
                ddlClass.DataBind();
            }
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Uses the same source for the sections of the selected class ('BindSectionAtt'), with
    /// '--Section--' and ID 0 first. Branch and class must both parse as integers: the class
    /// placeholder is sent as 0, while an empty value throws into the alert.
    /// </summary>
    private void ddlSectionBind()
    {
        try
        {
            if (Session["UserID"].ToString() != "")
            {
                WebService.SmsServicesClient objData = new WebService.SmsServicesClient();
                Hashtable hsIn = new Hashtable();
                DataTable dt = new DataTable();
                hsIn.Add("Identity", "BindSectionAtt");
                hsIn.Add("FY", Session["FY"].ToString());
                hsIn.Add("FYID", Session["ID"]);
                hsIn.Add("BranchID", Convert.ToInt32(ddlBranch.SelectedValue));
                hsIn.Add("ClassID", Convert.ToInt32(ddlClass.SelectedValue));
                hsIn.Add("UserId", Session["UserID"]);
                dt = objData.GetTable("USP_tblExamMarksEntry", hsIn);
                DataRow r = dt.NewRow();
                r["Section"] = "--Section--";
                r["ID"] = 0;
                dt.Rows.InsertAt(r, 0);
                ddlSection.DataSource = dt;
                ddlSection.DataTextField = "Section";
                ddlSection.DataValueField = "ID";
                ddlSection.DataBind();
                objData = null;
                hsIn = null;
                dt = null;
            }
            else
            {
                ddlClass.DataSource = null;
                ddlClass.DataBind();
            }
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Loads subjects for the selected class and section ('BindAttSubject'), with SubjectID as
    /// value and '--Subject--' with '0' on top. The user id, class and section are parsed as
    /// integers, so placeholder values '0' are sent as 0, and text that is not numeric throws into
    /// the alert.
    /// </summary>
    private void ddlBindSubject()
    {
        try
        {
            if (Session["UserID"].ToString() != "")
            {
                WebService.SmsServicesClient objData = new WebService.SmsServicesClient();
                Hashtable hsIn = new Hashtable();
                DataTable dt = new DataTable();
                hsIn.Add("UserId", Convert.ToInt32(Session["UserID"].ToString()));
                hsIn.Add("Fy", Session["FY"]);
                hsIn.Add("FYID", Session["ID"]);
                string ClassID = ddlClass.SelectedValue;
                string SectionID = ddlSection.SelectedValue;
                hsIn.Add("ClassID", Convert.ToInt32(ClassID));
                hsIn.Add("SectionID", Convert.ToInt32(SectionID));
                hsIn.Add("Identity", "BindAttSubject");
                dt = objData.GetTable("USP_tblExamMarksEntry", hsIn);
                DataRow r = dt.NewRow();
                r["SubjectName"] = "--Subject--";
                r["SubjectID"] = "0";
                dt.Rows.InsertAt(r, 0);
                ddlSubject.DataTextField = "SubjectName";
                ddlSubject.DataValueField = "SubjectID";
                ddlSubject.DataSource = dt;
                ddlSubject.DataBind();
                objData = null;
                hsIn = null;
                dt = null;
            }
            else
            {
                ddlSubject.DataSource = null;
                ddlSubject.DataBind();
            }
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Shows msg in a browser alert after the page loads. JavaScriptStringEncode escapes quotes and
    /// line breaks, so text such as an exception message cannot end the script literal early. Every
    /// call uses the key 'Confirmation', and only the first startup script with a given type and
    /// key is emitted per response.
    /// </summary>
    private void ShowMessage(string msg)
    {
        string js = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, GetType(), "Confirmation", js, true);
    }
    #endregion Method
    /// <summary>
    /// With UPRINT, opens the StudentSubjectAttendance report for the chosen subject and date with
    /// Excel 'FALSE'; btnExport1_Click sends the same query with 'TRUE'.
    /// </summary>
    protected void btnsubjectAtt_Click(object sender, EventArgs e)
    {
        lblShowMsg.Style.Add("display", "none");
        if (this.ViewState["UPRINT"].ToString() == "True")
        {
            string Excel = "FALSE";
            string ServerUrl = System.Web.HttpContext.Current.Request.Url.Authority;
            Response.Redirect("~/elsaTec/ReportViewer.aspx?value=StudentSubjectAttendance&ClassID=" + ddlClass.SelectedValue + "&SectionID=" + ddlSection.SelectedValue + "&BranchID=" + ddlBranch.SelectedValue + "&ToMonth=" + ddlMonth.SelectedValue + "&Month=" + ddlMonth.SelectedItem.Text + "&SubjectId=" + ddlSubject.SelectedValue + "&TD=" + txtDate.Text + "&Excel=" + Excel, false);
        }
        else
        {
            lblShowMsg.Style.Add("display", "block");
            lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4>" + "<button class='popupclose btn btn-danger' " + "data-dismiss='alert' " + "aria-label='close' OnClick='imgClose_Clickman' " + "runat='server'>Close</a></div></div>";
        }
    }
    /// <summary>
    /// Deletes the day's marks for every row in the daily grid. Each call carries the admission,
    /// class, section, subject, lecture and group values, plus the txtDate day key holding the
    /// row's mark, under Identity 'Delete'. The day key is built as in HalfGridSaveCoding, so '09'
    /// becomes '9'. Only the final row's return value chooses between reloading with the success
    /// popup and the failure popup; an empty grid gives 0.
    /// </summary>
    protected void btndelete_Click(object sender, EventArgs e)
    {
        try
        {
            int returnValue = 0;
            string dd = DateTime.ParseExact(txtDate.Text, "dd/MM/yyyy", CultureInfo.InvariantCulture.DateTimeFormat).ToString("dd");
            foreach (GridViewRow gvrow in grdShowHalf.Rows)
            {
                WebService.SmsServicesClient objData = new WebService.SmsServicesClient();
                Hashtable hsIn = new Hashtable();

                TextBox txt1 = (TextBox)grdShowHalf.Rows[gvrow.RowIndex].Cells[0].FindControl("txt1");
                Label lblAdmissionID = (Label)grdShowHalf.Rows[gvrow.RowIndex].Cells[0].FindControl("lblAdmissionID");
                hsIn.Add("FY", Session["FY"]);
                hsIn.Add("UserID", Session["UserID"]);
                hsIn.Add("MonthID", ddlMonth.SelectedValue);
                hsIn.Add("LectureSubjectID", ddlSubject.SelectedValue);
                hsIn.Add("AttendanceLectureID", ddlLecture.SelectedValue);
                hsIn.Add("GroupID", ddlGroup.SelectedValue);

                hsIn.Add(Convert.ToString(Convert.ToInt32(dd)), txt1.Text);
                hsIn.Add("AdmissionID", lblAdmissionID.Text);
                hsIn.Add("AdmitClassID", ddlClass.SelectedValue);
                hsIn.Add("AdmitSectionID", ddlSection.SelectedValue);
                hsIn.Add("Identity", "Delete");
                returnValue = objData.GetExecuteQuery("USP_tblStudentAttendance", hsIn);
                objData = null;
                hsIn = null;
            }
            if (returnValue > 0)
            {
                HalfGridAttendance("RollNo");
                lblShowMsg.Style.Add("display", "block");
                lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4>" + "<button class='popupclose btn btn-success' " + "data-dismiss='alert' " + "aria-label='close' " + "runat='server'>Close</a></div></div>";
            }
            else
            {
                lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Deleted !!</h4>" + "<button class='popupclose btn btn-danger' " + "data-dismiss='alert' " + "aria-label='close' OnClick='imgClose_Clickman' " + "runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Uses the same report and filters as btnPrint_Click, with Excel 'TRUE'.
    /// </summary>
    protected void btnExport_Click(object sender, EventArgs e)
    {
        lblShowMsg.Style.Add("display", "none");

        if (this.ViewState["UPRINT"].ToString() == "True")
        {
            string Excel = "TRUE";
            string ServerUrl = System.Web.HttpContext.Current.Request.Url.Authority;
            Response.Redirect("~/elsaTec/ReportViewer.aspx?value=StudentAttendance&ClassID=" + ddlClass.SelectedValue + "&SectionID=" + ddlSection.SelectedValue + "&BranchID=" + ddlBranch.SelectedValue + "&SubjectID=" + ddlSubject.SelectedValue + "&LectureID=" + ddlLecture.SelectedValue + "&ToMonth=" + ddlMonth.SelectedValue + "&Month=" + ddlMonth.SelectedItem.Text + "&Excel=" + Excel, false);
        }
        else
        {
            lblShowMsg.Style.Add("display", "block");
            lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4>" + "<button class='popupclose btn btn-danger' " + "data-dismiss='alert' " + "aria-label='close' OnClick='imgClose_Clickman' " + "runat='server'>Close</a></div></div>";
        }
    }
    /// <summary>
    /// Uses the same query as btnsubjectAtt_Click, with Excel 'TRUE'.
    /// </summary>
    protected void btnExport1_Click(object sender, EventArgs e)
    {
        lblShowMsg.Style.Add("display", "none");
        if (this.ViewState["UPRINT"].ToString() == "True")
        {
            string Excel = "TRUE";
            string ServerUrl = System.Web.HttpContext.Current.Request.Url.Authority;
            Response.Redirect("~/elsaTec/ReportViewer.aspx?value=StudentSubjectAttendance&ClassID=" + ddlClass.SelectedValue + "&SectionID=" + ddlSection.SelectedValue + "&BranchID=" + ddlBranch.SelectedValue + "&ToMonth=" + ddlMonth.SelectedValue + "&Month=" + ddlMonth.SelectedItem.Text + "&SubjectId=" + ddlSubject.SelectedValue + "&TD=" + txtDate.Text + "&Excel=" + Excel, false);
        }
        else
        {
            lblShowMsg.Style.Add("display", "block");
            lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4>" + "<button class='popupclose btn btn-danger' " + "data-dismiss='alert' " + "aria-label='close' OnClick='imgClose_Clickman' " + "runat='server'>Close</a></div></div>";
        }
    }


    /// <summary>
    /// Sends an absence notice for one student. It reads the 'ABSENT' template from MySQL, fills
    /// the [CSEC], [SNAME], [ADMNO] and [DATED] placeholders, and sends an app notification to each
    /// token in tokenID. When GetAPI's settings have Active 'Yes', WhatsappType then picks the
    /// gateway path: 'O' calls WhatsappWeb, 'T' builds a URL from the template row, and any other
    /// type sends a GET to the API address, or to BalanceURL for 'N'. Every exception is swallowed,
    /// so a failure leaves nothing on the page.
    /// </summary>
    private async void SendSMS(string StuAdmn, string StuName, string MobileNo, string tokenID)
    {
        try
        {
            int IsValidConnection = 0;

            HttpWebResponse response = null;
            DataSet ds = new DataSet();
            FcmService fcmService = new FcmService();

            // The connection string 'myConnectionString' must exist in configuration. The using
            // block closes the connection even if Fill throws.
            using (MySqlConnection myConnection = new MySqlConnection(ConfigurationManager.ConnectionStrings["myConnectionString"].ConnectionString))
            {

                WhatsappWeb whatsappWebService = new WhatsappWeb();

                // Fetch Absent template
                string cmdText = "USP_mstMessageTemplate";
                using (MySqlCommand cmd = new MySqlCommand(cmdText, myConnection))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@Identity", "GetSMSTemplate");
                    cmd.Parameters.AddWithValue("@ShortCode", "ABSENT");
                    // The connection is opened before Fill and closed after it. The template is
                    // the first result set of the stored procedure.
                    myConnection.Open();

                    using (MySqlDataAdapter da = new MySqlDataAdapter(cmd))
                    {
                        da.Fill(ds);
                    }

                    myConnection.Close();
                }

                // Process the message if the template exists
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // GetAPI must run before the ViewState reads below. It sets Active to 'NO'
                    // first, so a missing settings row or a failed lookup skips the gateway send.
                    GetAPI();
                    string CSec = ddlClass.SelectedItem.Text + "-" + ddlSection.SelectedItem.Text;
                    string Dated = txtDate.Text;
                    string message = ds.Tables[0].Rows[0]["MessageMatter"].ToString();
                    message = message.Replace("[CSEC]", CSec);
                    message = message.Replace("[SNAME]", StuName);
                    message = message.Replace("[ADMNO]", StuAdmn);
                    message = message.Replace("[DATED]", Dated);

                    // Send app notification if tokenID is available
                    if (tokenID.Trim() != "")
                    {
                        // Tokens are split on commas without trimming, so each piece is passed as
                        // it is. '.Result' blocks until each notification finishes before the next
                        // one starts.
                        string[] tokenIds = tokenID.Split(',');
                        foreach (string tokenId in tokenIds)
                        {
                            var appNotification = fcmService.SendFcmNotificationAsync(tokenId, "Attendance", message).Result;
                        }
                    }

                    // The comparison is exact, so 'YES' or 'yes' does not enable sending.
                    if (ViewState["Active"].ToString() == "Yes")
                    {
                        string Url = string.Empty;
                        // Type 'N' starts with the BalanceURL address and every other type with
                        // URL; the 'N' case is assigned again below.
                        if (ViewState["WhatsappType"].ToString() != "N")
                        {
                            Url = ViewState["API"].ToString();
                        }
                        else
                        {
                            Url = ViewState["WhatsappAPI"].ToString();
                        }

                        // Prepare SMS or WhatsApp content
                        string msg = ds.Tables[0].Rows[0]["MessageMatter"].ToString();
                        string CSecId = ddlClass.SelectedItem.Text + "-" + ddlSection.SelectedItem.Text;
                        string AdmNo = "";
                        string DateValue = txtDate.Text;
                        // AdmNo stays empty and is used only in the 'T' path, where [ADMNO] is
                        // therefore replaced with nothing. SendType 'absent' is passed to
                        // WhatsappWeb in lower case.
                        string API = ViewState["WhatsappAPI"].ToString();
                        string SendType = "absent";
                        string Token = ViewState["TokenID"].ToString();
                        string CountryCode = ViewState["CountryCode"].ToString();
                        string WhatAppMsgType = ViewState["WhatsappType"].ToString();

                        // Send message based on WhatsApp message type
                        if (WhatAppMsgType != "T")
                        {
                            if (WhatAppMsgType == "N")
                            {
                                Url = API;
                            }

                            // Replace placeholders in the message
                            msg = msg.Replace("[CSEC]", CSecId);
                            msg = msg.Replace("[SNAME]", StuName);
                            msg = msg.Replace("[ADMNO]", StuAdmn);
                            msg = msg.Replace("[DATED]", DateValue);
                            // Convert.ToInt64 drops leading zeros, so a mobile of '0123' becomes
                            // 123 before the country code is prefixed. A blank or non-numeric
                            // value throws here, and the catch ends the send silently.
                            Url = Url.Replace("[mob]", CountryCode + Convert.ToInt64(MobileNo));
                            Url = Url.Replace("[msg]", HttpUtility.UrlEncode(msg));
                            Url = Url.Replace("[pdf]", "");
                            Url = Url.Replace("[img]", "");
                            // After the known placeholders are filled, any remaining square
                            // brackets are removed, so an unknown placeholder such as [x] is sent
                            // as the bare text x.
                            Url = Url.Replace("[", "");
                            Url = Url.Replace("]", "");

                            WebService.SmsServicesClient objData = new WebService.SmsServicesClient();
                            Hashtable hsIn = new Hashtable
                            {
                                { "Identity", "Insert" },
                                { "UserID", Session["UserID"] },
                                { "Date", txtDate.Text },
                                { "Description", msg },
                                { "Subject", "Absent SMS" },
                                { "GPRCANType", "SMS" },
                                { "FY", Session["FY"] }
                            };

                            // The 'O' path sends only one parameter: the text inside the last
                            // {...} pair in the message, or an empty string if there is none. Here
                            // the mobile is passed as the country code plus MobileNo, without
                            // parsing.
                            if (WhatAppMsgType == "O")
                            {
                                List<string> extractedData = ExtractData(msg);
                                string valueCapturedFromCurlyBraces = string.Empty;
                                foreach (string data in extractedData)
                                {
                                    // Each pass overwrites the value, so for '{a} and {b}' the
                                    // parameter is 'b'.
                                    valueCapturedFromCurlyBraces = data;
                                }
                                string[] parameters = new string[1];
                                parameters[0] = valueCapturedFromCurlyBraces;
                                string[] Parameters = parameters;
                                await whatsappWebService.SendMessageAsync(Url, Token.ToString(), SendType.ToString().ToLower(), CountryCode + MobileNo, Parameters);
                            }
                            else
                            {
                                StringBuilder sb = new StringBuilder();
                                // Braces are removed first because AppendFormat treats { and } as
                                // format markers and throws on unmatched or unfilled ones.
                                Url = Url.Replace("{", "");
                                Url = Url.Replace("}", "");
                                sb.AppendFormat(Url);
                                // ServicePointManager settings apply to the whole process, so
                                // these protocol and Expect: 100-continue choices affect every
                                // later HTTP request in the application, not only this one.
                                System.Net.ServicePointManager.Expect100Continue = true;
                                System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3 |
                                              SecurityProtocolType.Tls |
                                              SecurityProtocolType.Tls11 |
                                              SecurityProtocolType.Tls12;
                                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url);
                                // GetResponse sends the GET and throws WebException on an error
                                // status or a network failure, which the outer catch swallows. The
                                // response body is not read.
                                response = (HttpWebResponse)request.GetResponse();
                                IsValidConnection = 1; // Valid connection flag
                                if (IsValidConnection == 1)
                                {
                                    response.GetResponseHeader("Content-Length");
                                    StreamReader reader2 = new StreamReader(response.GetResponseStream());
                                    response.Close();
                                }

                                response.Close();
                            }
                        }
                        else
                        {
                            // The 'T' path takes its endpoint, peid and templateid from the
                            // template row instead of GetAPI's settings. It fills [DATE] instead
                            // of [DATED], and it fills [RPTNO] from the first row of a second
                            // result set. The template procedure must therefore return two tables,
                            // or the index throws and the send is dropped.
                            if (ds.Tables[0].Rows[0]["peid"].ToString() != null || ds.Tables[0].Rows[0]["peid"].ToString() != "")
                            {
                                if (ds.Tables[0].Rows[0]["templateid"].ToString() != null || ds.Tables[0].Rows[0]["templateid"].ToString() != "")
                                {
                                    Url = ds.Tables[0].Rows[0]["URL"].ToString();
                                    string peid = ds.Tables[0].Rows[0]["peid"].ToString();
                                    string templateId = ds.Tables[0].Rows[0]["templateid"].ToString();
                                    msg = ds.Tables[0].Rows[0]["MessageMatter"].ToString();
                                    msg = msg.Replace("[CSEC]", CSecId);
                                    msg = msg.Replace("[SNAME]", StuName);
                                    msg = msg.Replace("[DATE]", DateValue);
                                    msg = msg.Replace("[ADMNO]", AdmNo);
                                    msg = msg.Replace("[RPTNO]", ds.Tables[1].Rows[0]["ReceiptNo"].ToString());
                                    // Handles the mobile as the other path does, then fills peid
                                    // and templateid; unlike that path, leftover square brackets
                                    // are not removed.
                                    Url = Url.Replace("[mob]", CountryCode + Convert.ToInt64(MobileNo));
                                    Url = Url.Replace("[msg]", HttpUtility.UrlEncode(msg));
                                    Url = Url.Replace("[peid]", peid);
                                    Url = Url.Replace("[templateid]", templateId);
                                    Url = Url.Replace("[pdf]", "");
                                    Url = Url.Replace("[img]", "");

                                    Url = Url.Replace("{", "");
                                    Url = Url.Replace("}", "");
                                    StringBuilder sb = new StringBuilder();
                                    Url = Url.Replace("{", "");
                                    Url = Url.Replace("}", "");
                                    sb.AppendFormat(Url);
                                    System.Net.ServicePointManager.Expect100Continue = true;
                                    System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3 |
                                                  SecurityProtocolType.Tls |
                                                  SecurityProtocolType.Tls11 |
                                                  SecurityProtocolType.Tls12;
                                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url);
                                    // IsValidConnection is still 0 on this path, so the header and
                                    // reader lines below are skipped and the response is just
                                    // closed.
                                    response = (HttpWebResponse)request.GetResponse();
                                    if (IsValidConnection == 1)
                                    {
                                        response.GetResponseHeader("Content-Length");
                                        StreamReader reader2 = new StreamReader(response.GetResponseStream());
                                        response.Close();
                                    }
                                    response.Close();
                                }

                            }
                        }
                        // This block is reached after any of the three paths, but the flag is 1
                        // only after the plain GET path.
                        if (IsValidConnection == 1)
                        {
                            response.GetResponseHeader("Content-Length");
                            StreamReader reader2 = new StreamReader(response.GetResponseStream());
                            response.Close();
                        }
                        IsValidConnection = 0;
                    }
                }
            }
        }
        catch (Exception)
        {
        }
    }


    /// <summary>
    /// Loads the daily grid for the current filters in roll-number order and clears the typed
    /// admission numbers. Service errors propagate, because HalfGridAttendance has no try block.
    /// </summary>
    protected void ImgSearch_Click(object sender, ImageClickEventArgs e)
    {
        grdShowHalf.Visible = true;
        grdShowAttendance.Visible = false;
        btnSave.Enabled = true;
        txtAdmissionNo.Text = string.Empty;
        HalfGridAttendance("RollNo");
        lblShowMsg.Style.Add("display", "none");
    }

    /// <summary>
    /// Returns the text between each non-overlapping pair of braces, in order: 'x {a} y {b}' gives
    /// ['a', 'b']. The lazy .*? stops at the first closing brace, so '{a{b}' yields 'a{b'. Because
    /// . does not match a newline, a pair split across lines is not found. Input without braces
    /// gives an empty list.
    /// </summary>
    private static List<string> ExtractData(string input)
    {
        List<string> extractedData = new List<string>();
        Regex regex = new Regex(@"\{(.*?)\}");
        MatchCollection matches = regex.Matches(input);
        foreach (Match match in matches)
        {
            extractedData.Add(match.Groups[1].Value);
        }
        return extractedData;
    }
    /// <summary>
    /// Copies the first row of the 'GetAPI' settings into ViewState for SendSMS: URL as API,
    /// BalanceURL as WhatsappAPI and SENDERID as TokenID, plus MobCount, Active, CountryCode and
    /// WhatsappType. Active is reset to 'NO' before the lookup, so no row or an exception leaves
    /// sending off. An exception is shown through ShowMessage.
    /// </summary>
    private void GetAPI()
    {
        try
        {
            this.ViewState["Active"] = "NO";
            WebService.SmsServicesClient objData = new WebService.SmsServicesClient();
            Hashtable hsIn = new Hashtable();
            DataTable dt = new DataTable();
            hsIn.Add("Identity", "GetAPI");
            dt = objData.GetTable("USP_mstMessageTemplate", hsIn);
            if (dt.Rows.Count > 0)
            {
                this.ViewState["API"] = dt.Rows[0]["URL"].ToString();
                this.ViewState["WhatsappAPI"] = dt.Rows[0]["BalanceURL"].ToString();
                this.ViewState["MobCount"] = dt.Rows[0]["MobCount"].ToString();
                this.ViewState["Active"] = dt.Rows[0]["Active"].ToString();
                this.ViewState["CountryCode"] = dt.Rows[0]["CountryCode"].ToString();
                this.ViewState["TokenID"] = dt.Rows[0]["SENDERID"].ToString();
                this.ViewState["WhatsappType"] = dt.Rows[0]["WhatsappType"].ToString();
                // The country code is also kept in the CountryCode field for the rest of this
                // request.
                CountryCode = dt.Rows[0]["CountryCode"].ToString();
            }
            objData = null;
            hsIn = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
}
