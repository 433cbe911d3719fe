/*
 * Runs a marks-entry page. A signed-in user narrows the choice through cascading drop-downs
 * (branch, teacher, class-section, exam group, unit, subject), then enters, updates or deletes
 * each student's theory and practical marks or grades in a grid. Every lookup and write goes
 * through SmsServicesClient with a Hashtable of parameters, whose "Identity" entry picks the
 * operation inside a named stored procedure. Permission flags are stored in ViewState on first
 * load and read by the save and delete handlers on later postbacks. GetTotalMarks fills plan
 * labels that the entry handlers and the per-cell check later read back as their settings.
 */
using System;
using System.Web.UI.WebControls;
using System.Data;
using System.Collections;
using System.Web.Security;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using WebService;

public partial class Exam_MarksEntry : System.Web.UI.Page
{
    /// <summary>
    /// Holds the result of the latest insert or update call in btnSave_Click. The message shown
    /// after the loop is chosen from this value, so it reflects the last row that was sent, not the
    /// whole batch. As an instance field it starts at 0 on each request, because ASP.NET builds a
    /// new page object per request.
    /// </summary>
    int i;
    /// <summary>
    /// Running sum of the values returned by each row's save call in btnSave_Click. It starts at 0
    /// on every request for the same reason as i.
    /// </summary>
    int Total;
    /// <summary>
    /// A request with no Userid in session is sent to the login page, and endResponse true stops
    /// the rest of the page from running. Setup happens only on the first load. Postbacks rely on
    /// ViewState for the permission flags and on the drop-downs' own view state for their bound
    /// items.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {

        if (Session["Userid"] != null)
        {
            if (!IsPostBack)
            {
                // Admins get every right without asking the server. The flags are stored as the
                // strings "True"/"False" because every later check compares ToString() against
                // "True".
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    // Branch must be bound before BindEmp, which reads ddlBranch.SelectedValue.
                    // The first branch is selected by default, so teachers for it load straight
                    // away.
                    ddlBindBranch();
                    BindEmp();
                    
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // Ordinary users get their flags from the server. CheckPermission sets all of
                    // them to "False" on an empty result or an exception, so UVIEW is always
                    // present for the next line to read.
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        ddlBindBranch();
                        BindEmp();
                    }
                    else
                    {
                        // Hides the whole form and shows a popup instead. Nothing is bound, so
                        // none of the lists carry data.
                        AllContent.Visible = false;
                        lblContentMessage.Text = "<div class='overlay8'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose8 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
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
    /// Asks USP_login, with the session's user name, password and the menu name "Enter
    /// Marks/Grade", for this user's rights on the page. Only the first returned row is used. Each
    /// flag is copied into ViewState as a string, which btnSave_Click and btnDelete_Click later
    /// compare against "True".
    /// </summary>
    private void CheckPermission()
    {
        try
        {

            SmsServicesClient objWebService = new SmsServicesClient();
            Hashtable htSave = new Hashtable();
            DataTable dt = new DataTable();

            htSave.Add("Identity", "CheckPermission");
            htSave.Add("UserName", Session["UserName"]);
            htSave.Add("Password", Session["Password"]);
            htSave.Add("MenuName", "Enter Marks/Grade");
            dt = objWebService.GetTable("USP_login", htSave);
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
            objWebService = null;
            htSave = null; dt = null;
        }
        catch (Exception ex)
        {
            // Any failure, including a service error, denies every right and puts the exception
            // text in lblmsg.
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblmsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Fills ddlBranch from USP_masterBindData for the session's user and financial year, showing
    /// ShortCode and keeping ID as the value. On an empty result the list is left unbound, so the
    /// next Convert.ToInt32(ddlBranch.SelectedValue) gets an empty string and throws into the
    /// caller's catch.
    /// </summary>
    private void ddlBindBranch()
    {
        try
        {
            SmsServicesClient objWebService = new SmsServicesClient();
            Hashtable htSave = new Hashtable();
            DataTable dt = new DataTable();
            htSave.Add("Identity", "BindBranch");
            htSave.Add("UserID", Session["Userid"].ToString());
            htSave.Add("FY", Session["FY"].ToString());
            dt = objWebService.GetTable("USP_masterBindData", htSave);
            if (dt.Rows.Count > 0)
            {

                ddlBranch.DataSource = dt;
                ddlBranch.DataTextField = "ShortCode";
                ddlBranch.DataValueField = "ID";
                ddlBranch.DataBind();
                objWebService = null;
                htSave = null; dt = null;
            }
        }
        catch (Exception em)
        {
            ShowMessage(em.Message);
        }

    }
    /// <summary>
    /// Loads the teachers for the selected branch from USP_mstExamTeacherSubject, sending UserType
    /// and the session user along with the branch. Only admins get a "Select" row with ID 0 at the
    /// top. For other users the first returned teacher stays selected, and that teacher's classes
    /// are bound at once through ddlClassBind.
    /// </summary>
    private void BindEmp()
    {
        try
        {
            SmsServicesClient objWebService = new SmsServicesClient();
            Hashtable htFilters = new Hashtable();
            DataTable DTsign = new DataTable();
            // An empty branch value makes Convert.ToInt32 throw FormatException; the catch below
            // turns it into an alert and leaves the teacher list as it was.
            htFilters.Add("BranchID", Convert.ToInt32(ddlBranch.SelectedValue));
            htFilters.Add("UserType", Session["UserType"].ToString());
            htFilters.Add("EmpId", Session["Userid"]);
            htFilters.Add("Identity", "BindEmpID");
            DTsign = objWebService.GetTable("USP_mstExamTeacherSubject", htFilters);
            if (DTsign.Rows.Count > 0)
            {
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    // The placeholder becomes index 0 and stays selected after binding. For an
                    // admin, ddlClassBind therefore runs with teacher value "0" and requests
                    // classes for UserId 0.
                    DataRow row = DTsign.NewRow();
                    row["EmpFullName"] = "Select";
                    row["ID"] = 0;
                    DTsign.Rows.InsertAt(row, 0);
                }
                ddlTeacher.DataSource = DTsign;
                ddlTeacher.DataTextField = "EmpFullName";
                ddlTeacher.DataValueField = "ID";
                ddlTeacher.DataBind();
                ddlClassBind();

            }
            else
            {
                // With no rows the teacher list is bound empty and ddlClassBind is not called, so
                // the class list keeps whatever it held before.
                ddlTeacher.DataSource = DTsign;
                ddlTeacher.DataBind();
            }
            objWebService = null;
            htFilters = null; DTsign = null;
        }
        catch (Exception ax)
        {
            ShowMessage(ax.Message);
        }

    }
    /// <summary>
    /// Loads the class-sections the selected teacher handles in this branch and financial year, via
    /// the BindClassMarkEntry operation. Each ID is a combined string that later readers split at
    /// the first '-' into ClassID and SectionID: "7-3" gives class 7, section 3. The "Select" row
    /// added here has ID 0 and no '-'.
    /// </summary>
    private void ddlClassBind()
    {
        try
        {
            // An empty teacher list leaves SelectedValue as "", which Convert.ToInt32 could not
            // parse, so the class list is cleared instead of querying.
            if (ddlTeacher.SelectedValue != "")
            {
                SmsServicesClient objWebService = new SmsServicesClient();
                Hashtable htSave = new Hashtable();
                DataTable dt = new DataTable();
                htSave.Add("Identity", "BindClassMarkEntry");
                htSave.Add("FY", Session["FY"].ToString());
                htSave.Add("FYID", Session["ID"]);
                htSave.Add("BranchID", Convert.ToInt32(ddlBranch.SelectedValue));
                htSave.Add("UserId", Convert.ToInt32(ddlTeacher.SelectedValue));
                dt = objWebService.GetTable("USP_tblExamMarksEntry_New", htSave);
                DataRow row = dt.NewRow();
                row["ClassSection"] = "Select";
                row["ID"] = 0;
                dt.Rows.InsertAt(row, 0);
                ddlClass.DataSource = dt;
                ddlClass.DataTextField = "ClassSection";
                ddlClass.DataValueField = "ID";
                ddlClass.DataBind();
                objWebService = null;
                htSave = null;
                dt = null;
            }
            else
            {
                ddlClass.DataSource = null;
                ddlClass.DataBind();
            }
        }
        catch (Exception em)
        {
            ShowMessage(em.Message);
        }
    }

    /// <summary>
    /// Loads the exam groups for the chosen class-section through the mstExamGroup operation. No
    /// placeholder row is added, so the first group is selected as soon as the list binds.
    /// ddlClass_SelectedIndexChanged relies on that when it calls ddlBindUnit right after.
    /// </summary>
    private void BindExamClassGroupID()
    {
        try
        {
            if (ddlClass.SelectedValue != "")
            {
                SmsServicesClient objWebService = new SmsServicesClient();
                Hashtable htSave = new Hashtable();
                DataTable dt = new DataTable();
                htSave.Add("Identity", "mstExamGroup");

                // Splits the combined class value at the first '-': "7-3" gives "7" and "3". For a
                // value with no '-', such as the "Select" row's "0", IndexOf returns -1,
                // Substring(0, -1) throws ArgumentOutOfRangeException, and the catch shows it as
                // an alert.
                int pos = ddlClass.SelectedValue.IndexOf('-');
                string firt_string = ddlClass.SelectedValue.Substring(0, pos);
                string second_string = ddlClass.SelectedValue.Substring(pos + 1);
                htSave.Add("ClassID", Convert.ToInt32(firt_string));
                htSave.Add("SectionID", Convert.ToInt32(second_string));
                htSave.Add("FY", Session["FY"].ToString());
                htSave.Add("FYID", Session["ID"]);

                dt = objWebService.GetTable("USP_tblExamMarksEntry_New", htSave);
                DataRow row = dt.NewRow();
                ddlClassGroup.DataTextField = "FullName";
                ddlClassGroup.DataValueField = "ID";
                ddlClassGroup.DataSource = dt;
                ddlClassGroup.DataBind();
                objWebService = null;
                htSave = null;
                dt = null;
            }
            else
            {
                ddlClassGroup.DataSource = null;
                ddlClassGroup.DataBind();
            }
        }
        catch (Exception em)
        {
            ShowMessage(em.Message);
        }
    }

    /// <summary>
    /// Loads the units set for the selected exam group via BindUnitEP in USP_mstExamUnit_New and
    /// puts a "Select" row with ID "0" first, so no unit is chosen until the user picks one. The
    /// group value is passed as the raw string, while most other IDs on this page are converted to
    /// int first.
    /// </summary>
    private void ddlBindUnit()
    {
        try
        {
            SmsServicesClient objWebService = new SmsServicesClient();
            Hashtable htFilters = new Hashtable();
            DataTable DTUnit = new DataTable();
            htFilters.Add("ExamClassGroupID", ddlClassGroup.SelectedValue);
            htFilters.Add("Identity", "BindUnitEP");
            htFilters.Add("FY", Session["FY"]);
            htFilters.Add("FYID", Session["ID"]);

            DTUnit = objWebService.GetTable("USP_mstExamUnit_New", htFilters);
            DataRow row = DTUnit.NewRow();
            row["UnitName"] = "Select";
            row["ID"] = "0";
            DTUnit.Rows.InsertAt(row, 0);
            ddlUnit.DataTextField = "UnitName";
            ddlUnit.DataValueField = "ID";
            ddlUnit.DataSource = DTUnit;
            ddlUnit.DataBind();
            objWebService = null;
            htFilters = null;
            DTUnit = null;
        }
        catch (Exception em)
        {
            ShowMessage(em.Message);
        }
    }
    /// <summary>
    /// Shows the caption and value labels that GetTotalMarks fills later, then loads the subjects
    /// for this teacher, class-section, exam group and unit. The guard checks only the teacher
    /// list. A class still on "Select" throws during the split inside the try, which ends in an
    /// alert and leaves ddlSubject as it was.
    /// </summary>
    private void ddlBindSubject()
    {
        lblEnterMode.Visible = true;
        lblEnterModeType.Visible = true;
        lblcThMaxMark.Visible = true;
        lblcCThMaxMark.Visible = true;
        lblPcThMaxMark.Visible = true;
        lblPThMaxMark.Visible = true;
        lblThWeightage.Visible = true;
        lblTheWeightage.Visible = true;
        lblPraWeightage.Visible = true;
        lblPrWeightage.Visible = true;
        try
        {
            if (ddlTeacher.SelectedValue != "")
            {
                SmsServicesClient objWebService = new SmsServicesClient();
                Hashtable htFilters = new Hashtable();
                DataTable DTSuject = new DataTable();
                htFilters.Add("UserId", Convert.ToInt32(ddlTeacher.SelectedValue));
                htFilters.Add("Fy", Session["FY"]);
                htFilters.Add("FYID", Session["ID"]);
                int pos = ddlClass.SelectedValue.IndexOf('-');
                string firt_string = ddlClass.SelectedValue.Substring(0, pos);
                string second_string = ddlClass.SelectedValue.Substring(pos + 1);
                htFilters.Add("ClassID", Convert.ToInt32(firt_string));
                htFilters.Add("SectionID", Convert.ToInt32(second_string));
                htFilters.Add("ExamClassGroupID", Convert.ToInt32(ddlClassGroup.SelectedValue));
                htFilters.Add("UnitID", Convert.ToInt32(ddlUnit.SelectedValue));
                htFilters.Add("Identity", "BindSubject");
                DTSuject = objWebService.GetTable("USP_tblExamMarksEntry_New", htFilters);
                // The "Select" row takes index 0 with SubjectID "0". The subject handlers and the
                // grid loaders treat SelectedIndex 0 as no subject chosen.
                DataRow row = DTSuject.NewRow();
                row["SubjectName"] = "Select";
                row["SubjectID"] = "0";
                DTSuject.Rows.InsertAt(row, 0);
                ddlSubject.DataTextField = "SubjectName";
                ddlSubject.DataValueField = "SubjectID";
                ddlSubject.DataSource = DTSuject;
                ddlSubject.DataBind();
                objWebService = null;
                htFilters = null;
                DTSuject = null;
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
    /// Reads the exam plan for the chosen group, unit and subject (BindTotal) and copies its first
    /// row into labels: the enter mode (tested elsewhere against "M" and "G"), the theory and
    /// practical maximums, and the two weightages. ddlSubject_SelectedIndexChanged, btnview_Click
    /// and lblPrMarks_TextChanged read those texts back as the plan, so this must run before their
    /// decisions. With no catch here, an empty result makes Rows[0] throw into the caller.
    /// </summary>
    private void GetTotalMarks()
    {
        SmsServicesClient objWebService = new SmsServicesClient();
        Hashtable htFilters = new Hashtable();
        DataTable DTClass = new DataTable();
        htFilters.Add("Fy", Session["FY"]);
        htFilters.Add("FYID", Session["ID"]);
        htFilters.Add("ExamClassGroupID", Convert.ToInt64(ddlClassGroup.SelectedValue));
        htFilters.Add("UnitID", Convert.ToInt32(ddlUnit.SelectedValue));
        htFilters.Add("SubjectID", Convert.ToInt32(ddlSubject.SelectedValue));
        htFilters.Add("Identity", "BindTotal");

        DTClass = objWebService.GetTable("USP_tblExamMarksEntry_New", htFilters);
        lblEnterMode.Text = "Enter Mode :";
        lblEnterModeType.Text = DTClass.Rows[0]["EnterMode"].ToString();
        lblcThMaxMark.Text = "Theory Max Marks:";
        // Only the value labels hold numbers: lblcCThMaxMark gets the theory maximum and
        // lblPcThMaxMark the practical maximum. lblcThMaxMark and lblPThMaxMark carry only
        // captions.
        lblcCThMaxMark.Text = DTClass.Rows[0]["CTheoryMaxMarks"].ToString();
        lblPThMaxMark.Text = "Practical Max Marks:";
        lblPcThMaxMark.Text = DTClass.Rows[0]["CPracticalMaxMarks"].ToString();
        lblThWeightage.Text = "Theory Weightage:";
        lblTheWeightage.Text = DTClass.Rows[0]["WTheoryPercent"].ToString();
        lblPrWeightage.Text = "Practical Weightage:";
        lblPraWeightage.Text = DTClass.Rows[0]["WPracticalPercent"].ToString();


    }
    /// <summary>
    /// Rebinds classes for the new teacher, then drops every downstream selection, the grid, the
    /// plan labels and the message, so nothing from the previous teacher stays on screen. The
    /// record counter is reset to "0" rather than emptied.
    /// </summary>
    protected void ddlTeacher_SelectedIndexChanged(object sender, EventArgs e)
    {
        ddlClassBind();
        // SelectedIndex -1 clears the current choice in each list without removing its items.
        ddlClassGroup.SelectedIndex = -1;
        ddlClass.SelectedIndex = -1;
        ddlSubject.SelectedIndex = -1;
        ddlUnit.SelectedIndex = -1;
        GridMarksEnrty.DataSource = null;
        GridMarksEnrty.DataBind();
        lblmsg.Text = string.Empty; lblmsg.Style.Add("display", "none");
        lblcCThMaxMark.Text = string.Empty;
        lblcThMaxMark.Text = string.Empty;
        lblPcThMaxMark.Text = string.Empty;
        lblPThMaxMark.Text = string.Empty;
        lblPraWeightage.Text = string.Empty;
        lblPrWeightage.Text = string.Empty;
        lblTheWeightage.Text = string.Empty;
        lblThWeightage.Text = string.Empty;
        lblRecordCount.Text = "0";
        lblEnterModeType.Text = string.Empty;
        lblEnterMode.Text = string.Empty;


    }
    /// <summary>
    /// A new exam group invalidates the subject and the loaded plan, so those are cleared first.
    /// The unit list is rebuilt for the group last, after the reset.
    /// </summary>
    protected void ddlClassGroup_SelectedIndexChanged(object sender, EventArgs e)
    {
        ddlSubject.SelectedIndex = -1;
        GridMarksEnrty.DataSource = null;
        GridMarksEnrty.DataBind();
        lblmsg.Text = string.Empty; lblmsg.Style.Add("display", "none");
        lblcCThMaxMark.Text = string.Empty;
        lblcThMaxMark.Text = string.Empty;
        lblPcThMaxMark.Text = string.Empty;
        lblPThMaxMark.Text = string.Empty;
        lblRecordCount.Text = "0";
        lblEnterModeType.Text = string.Empty;
        lblEnterMode.Text = string.Empty;
        lblPraWeightage.Text = string.Empty;
        lblPrWeightage.Text = string.Empty;
        lblTheWeightage.Text = string.Empty;
        lblThWeightage.Text = string.Empty;
        ddlBindUnit();

    }
    /// <summary>
    /// Binds the grid with the GridBind operation to show what is stored for the class-section,
    /// subject and unit. The view, delete and no-plan paths use it. It does nothing while the
    /// subject list is on "Select" (index 0). The chkleaving state goes to the server as the
    /// boolean LEAVING, and lblRecordCount shows the number of returned rows.
    /// </summary>
    private void GridStudentLoad()
    {
        try
        {
            if (ddlSubject.SelectedIndex > 0)
            {
                SmsServicesClient objWebService = new SmsServicesClient();
                Hashtable htFilters = new Hashtable();
                DataTable DTFilters = new DataTable();
                htFilters.Add("Identity", "GridBind");
                htFilters.Add("BranchID", Convert.ToInt32(ddlBranch.SelectedValue));
                htFilters.Add("FY", Session["FY"]);
                htFilters.Add("FYID", Session["ID"]);
                int pos = ddlClass.SelectedValue.IndexOf('-');
                string firt_string = ddlClass.SelectedValue.Substring(0, pos);
                string second_string = ddlClass.SelectedValue.Substring(pos + 1);
                htFilters.Add("ClassID", Convert.ToInt32(firt_string));
                htFilters.Add("SectionID", Convert.ToInt32(second_string));
                htFilters.Add("SubjectID", Convert.ToInt32(ddlSubject.SelectedValue));
                htFilters.Add("UnitID", Convert.ToInt32(ddlUnit.SelectedValue));
                htFilters.Add("LEAVING",chkleaving.Checked);
                DTFilters = objWebService.GetTable("USP_tblExamMarksEntry_New", htFilters);
                GridMarksEnrty.DataSource = DTFilters;
                GridMarksEnrty.DataBind();
                lblRecordCount.Text = DTFilters.Rows.Count.ToString();
                objWebService = null;
                htFilters = null;
                DTFilters = null;
            }
        }
        catch (Exception em)
        {
            ShowMessage(em.Message);
        }
    }

    /// <summary>
    /// Same parameters as GridStudentLoad but with the BindStudent operation.
    /// ddlSubject_SelectedIndexChanged and chkleaving_CheckedChanged use it to fill the grid for
    /// fresh entry. It is likewise skipped while no subject is chosen.
    /// </summary>
    private void GridStudent()
    {
        try
        {
            if (ddlSubject.SelectedIndex > 0)
            {
                SmsServicesClient objWebService = new SmsServicesClient();
                Hashtable htFilters = new Hashtable();
                DataTable DTFilters = new DataTable();
                htFilters.Add("Identity", "BindStudent");
                htFilters.Add("BranchID", Convert.ToInt32(ddlBranch.SelectedValue));
                htFilters.Add("FY", Session["FY"]);
                htFilters.Add("FYID", Session["ID"]);
                int pos = ddlClass.SelectedValue.IndexOf('-');
                string firt_string = ddlClass.SelectedValue.Substring(0, pos);
                string second_string = ddlClass.SelectedValue.Substring(pos + 1);
                htFilters.Add("ClassID", Convert.ToInt32(firt_string));
                htFilters.Add("SectionID", Convert.ToInt32(second_string));
                htFilters.Add("SubjectID", Convert.ToInt32(ddlSubject.SelectedValue));
                htFilters.Add("UnitID", Convert.ToInt32(ddlUnit.SelectedValue));
                htFilters.Add("LEAVING", chkleaving.Checked);
                DTFilters = objWebService.GetTable("USP_tblExamMarksEntry_New", htFilters);
                GridMarksEnrty.DataSource = DTFilters;
                GridMarksEnrty.DataBind();
                lblRecordCount.Text = DTFilters.Rows.Count.ToString();
                objWebService = null;
                htFilters = null;
                DTFilters = null;
            }
        }
        catch (Exception em)
        {
            ShowMessage(em.Message);
        }
    }

    /// <summary>
    /// Picks the entry mode from the plan labels that GetTotalMarks has just filled. A theory
    /// maximum other than 0 means marks entry. Otherwise an enter mode of "G" means grade entry.
    /// Anything else means no usable plan, so stored rows are shown with Save disabled. For
    /// example, mode "M" with theory 80 and practical 0 takes the first branch and locks the
    /// practical box; mode "G" with theory 0 takes the second.
    /// </summary>
    protected void ddlSubject_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (ddlSubject.SelectedIndex > 0)
        {
            GetTotalMarks();

            if (Convert.ToInt32(lblcCThMaxMark.Text) != 0)
            {
                lblmsg.Style.Add("display", "none");
                // Puts the button in Save mode. btnSave_Click inserts only when the button text is
                // "Save" and UADD is "True".
                GridStudent();
                btnSave.Enabled = true;
                btnSave.Text = "Save";
                // Only marks mode with a practical maximum of exactly "0" locks each row's
                // practical box. The row checkbox read by btnDelete_Click is disabled as well. In
                // marks mode with a practical part, neither control is touched here.
                if (lblEnterModeType.Text == "M" && lblPcThMaxMark.Text == "0")
                {
                    foreach (GridViewRow dr in GridMarksEnrty.Rows)
                    {
                        TextBox txt = (TextBox)dr.Cells[0].FindControl("lblPrMarks");
                        CheckBox chk = (CheckBox)dr.Cells[0].FindControl("chkChild");
                        chk.Enabled = false;

                        txt.Enabled = false;
                    }
                }
            }
            else if (lblEnterModeType.Text == "G")
            {
                lblmsg.Text = string.Empty;
                lblmsg.Style.Add("display", "none");
                GridStudent();
                btnSave.Enabled = true;
                // Grade mode disables the practical box and the row checkbox on every row, leaving
                // only the theory box open.
                foreach (GridViewRow dr in GridMarksEnrty.Rows)
                {
                    TextBox txt = (TextBox)dr.Cells[0].FindControl("lblPrMarks");
                    CheckBox chk = (CheckBox)dr.Cells[0].FindControl("chkChild");
                    chk.Enabled = false;

                    txt.Enabled = false;
                    
                }
            }
            else
            {
                // No usable plan: stored rows are shown but Save stays disabled, and the popup
                // asks for the exam plan to be made.
                GridStudentLoad();
                btnSave.Enabled = false;
                lblmsg.Text = "<div class='overlay8'><div id='fadeandscale_Error' class='well'><h4>Please make exam plan first..!</h4><button class='popupclose8 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

            }
        }
        else
        {
            // Back on "Select": clears the grid and every plan label, so no stale maximums remain
            // for later checks.
            GridMarksEnrty.DataSource = null;
            GridMarksEnrty.DataBind();
            lblcCThMaxMark.Text = string.Empty;
            lblcThMaxMark.Text = string.Empty;
            lblPcThMaxMark.Text = string.Empty;
            lblPThMaxMark.Text = string.Empty;
            lblRecordCount.Text = "0";
            lblEnterModeType.Text = string.Empty;
            lblEnterMode.Text = string.Empty;
            lblPraWeightage.Text = string.Empty;
            lblPrWeightage.Text = string.Empty;
            lblTheWeightage.Text = string.Empty;
            lblThWeightage.Text = string.Empty;


        }
    }

    /// <summary>
    /// Rebinds subjects for the new unit first, then clears the grid and labels. The subject
    /// selection is reset after the rebind so the cleared labels match a list with no subject
    /// chosen.
    /// </summary>
    protected void ddlUnit_SelectedIndexChanged(object sender, EventArgs e)
    {
        ddlBindSubject();
        GridMarksEnrty.DataSource = null;
        GridMarksEnrty.DataBind();
        lblcCThMaxMark.Text = string.Empty;
        lblcThMaxMark.Text = string.Empty;
        lblPcThMaxMark.Text = string.Empty;
        lblPThMaxMark.Text = string.Empty;
        lblRecordCount.Text = "0";
        lblEnterModeType.Text = string.Empty;
        lblEnterMode.Text = string.Empty;
        lblPraWeightage.Text = string.Empty;
        lblPrWeightage.Text = string.Empty;
        lblTheWeightage.Text = string.Empty;
        lblThWeightage.Text = string.Empty;
        ddlSubject.SelectedIndex = -1;
        lblmsg.Style.Add("display", "none");
        lblContentMessage.Style.Add("display", "none");
    }

    /// <summary>
    /// One handler serves both insert and update. The button text picks the path:
    /// ddlSubject_SelectedIndexChanged and clear set "Save", btnview_Click sets "Update". The
    /// matching ViewState flag (UADD or UEDIT) must also be "True". Each grid row becomes its own
    /// service call, carrying the row's AdmissionID plus the selected subject, unit and teacher.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblmsg.Style.Add("display", "block");
        try
        {
            string query = string.Empty;
            if (btnSave.Text == "Save" && ViewState["UADD"].ToString() == "True")
            {
                foreach (GridViewRow row in GridMarksEnrty.Rows)
                {
                    SmsServicesClient objWebService = new SmsServicesClient();
                    Hashtable htSave = new Hashtable();
                    htSave.Add("FY", Session["FY"]);
                    htSave.Add("FYID", Session["ID"]);
                    // DataKeys[row.RowIndex].Values[0] is the grid's first key field, sent as
                    // AdmissionID. Each row is a separate call, so if a later row throws, the rows
                    // already sent stay saved and the catch ends the loop.
                    htSave.Add("AdmissionID", Convert.ToInt32(GridMarksEnrty.DataKeys[row.RowIndex].Values[0].ToString()));
                    htSave.Add("SubjectID", Convert.ToInt32(ddlSubject.SelectedValue));
                    htSave.Add("UnitID", Convert.ToInt32(ddlUnit.SelectedValue));
                    htSave.Add("UserID", Convert.ToInt32(ddlTeacher.SelectedValue));
                    TextBox txt2 = (TextBox)row.FindControl("lblThMarks");
                    TextBox txt = (TextBox)row.FindControl("lblPrMarks");

                    // && binds tighter than ||, so this reads as "theory box non-empty or
                    // practical box non-empty". A row with both boxes empty is skipped and no call
                    // is made for it.
                    if (txt2.Text != null && txt2.Text != "" || txt.Text != null && txt.Text != "")
                    {
                        // Only the listed mixed-case spellings are rewritten to the codes AB, ML
                        // and NA. A value already in upper case passes unchanged, and anything
                        // else is sent as typed.
                        if (txt2.Text == "ab" || txt2.Text == "Ab" || txt2.Text == "aB")
                        {
                            txt2.Text = "AB";
                        }
                        if (txt2.Text == "ml" || txt2.Text == "Ml" || txt2.Text == "mL")
                        {
                            txt2.Text = "ML";
                        }
                        if (txt2.Text == "na" || txt2.Text == "Na" || txt2.Text == "nA")
                        {
                            txt2.Text = "NA";
                        }
                        // TMarks is added whenever either box has text, so a row with only a
                        // practical value sends an empty theory string.
                        htSave.Add("TMarks", txt2.Text);
                        // When theory is one of the codes and the practical box is empty,
                        // practical is set to "0" before it is read below. For example, theory
                        // "ab" with an empty practical sends TMarks "AB" and PMarks "0".
                        if (txt2.Text == "AB" && txt.Text == "")
                        {
                            txt.Text = "0";
                        }
                        if (txt2.Text == "ML" && txt.Text == "")
                        {
                            txt.Text = "0";
                        }
                        if (txt2.Text == "NA" && txt.Text == "")
                        {
                            txt.Text = "0";
                        }
                    }
                    // The same non-empty test repeats because the practical box may just have been
                    // filled with "0". The practical value's codes are then normalized the same
                    // way.
                    if (txt2.Text != null && txt2.Text != "" || txt.Text != null && txt.Text != "")
                    {
                        if (txt.Text == "ab" || txt.Text == "Ab" || txt.Text == "aB")
                        {
                            txt.Text = "AB";
                        }
                        if (txt.Text == "ml" || txt.Text == "Ml" || txt.Text == "mL")
                        {
                            txt.Text = "ML";
                        }
                        if (txt.Text == "na" || txt.Text == "Na" || txt.Text == "nA")
                        {
                            txt.Text = "NA";
                        }
                        htSave.Add("PMarks", txt.Text);
                    }
                    // Identity is added outside the if, so every row's table has it, but the
                    // service is called only for rows that passed the non-empty test.
                    htSave.Add("Identity", "Insert");
                    if (txt2.Text != null && txt2.Text != "" || txt.Text != null && txt.Text != "")
                    {
                        // The insert path uses GetExecuteQueryWithReturnID. Its return value is
                        // kept in i and added to Total.
                        i = objWebService.GetExecuteQueryWithReturnID("USP_tblExamMarksEntry_New", htSave);
                        Total = Total + i;
                    }
                    objWebService = null;
                    htSave = null;
                }
                // Success is judged from i alone, the value returned for the last row that was
                // sent (0 if no row was sent). A positive value shows the success popup and
                // regenerates report cards through GenerateReportCard.
                if (i > 0)
                {
                    lblmsg.ForeColor = System.Drawing.Color.Green;
                    lblmsg.Text = Total.ToString() + " Record Saved..";
                    lblmsg.Text = "<div class='overlay8'><div id='fadeandscale8' class='well'><h4>Record Saved Successfully</h4><button class='popupclose8 btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    GenerateReportCard();
                }
                else
                {
                    lblmsg.ForeColor = System.Drawing.Color.Red;
                    lblmsg.Text = "Record Not Saved..";
                    lblmsg.Text = "<div class='overlay8'><div id='fadeandscale_Error8' class='well'><h4>Record Not Saved !!</h4><button class='popupclose8 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
            else if (btnSave.Text == "Update" && ViewState["UEDIT"].ToString() == "True")
            {
                lblmsg.Style.Add("display", "block");
                // The update path builds the same per-row parameters and normalization, including
                // Identity "Insert", but calls GetExecuteQuery instead.
                foreach (GridViewRow row in GridMarksEnrty.Rows)
                {
                    SmsServicesClient objWebService = new SmsServicesClient();
                    Hashtable htSave = new Hashtable();
                    htSave.Add("FY", Session["FY"]);
                    htSave.Add("FYID", Session["ID"]);
                    htSave.Add("AdmissionID", Convert.ToInt32(GridMarksEnrty.DataKeys[row.RowIndex].Values[0].ToString()));
                    htSave.Add("SubjectID", Convert.ToInt32(ddlSubject.SelectedValue));
                    htSave.Add("UnitID", Convert.ToInt32(ddlUnit.SelectedValue));
                    htSave.Add("UserID", Convert.ToInt32(ddlTeacher.SelectedValue));
                    TextBox txt2 = (TextBox)row.FindControl("lblThMarks");
                    TextBox txt = (TextBox)row.FindControl("lblPrMarks");

                    if (txt2.Text != null && txt2.Text != "" || txt.Text != null && txt.Text != "")
                    {
                        if (txt2.Text == "ab" || txt2.Text == "Ab" || txt2.Text == "aB")
                        {
                            txt2.Text = "AB";
                        }
                        if (txt2.Text == "ml" || txt2.Text == "Ml" || txt2.Text == "mL")
                        {
                            txt2.Text = "ML";
                        }
                        if (txt2.Text == "na" || txt2.Text == "Na" || txt2.Text == "nA")
                        {
                            txt2.Text = "NA";
                        }
                        htSave.Add("TMarks", txt2.Text);
                        if (txt2.Text == "AB" && txt.Text == "")
                        {
                            txt.Text = "0";
                        }
                        if (txt2.Text == "ML" && txt.Text == "")
                        {
                            txt.Text = "0";
                        }
                        if (txt2.Text == "NA" && txt.Text == "")
                        {
                            txt.Text = "0";
                        }
                    }
                    if (txt2.Text != null && txt2.Text != "" || txt.Text != null && txt.Text != "")
                    {
                        if (txt.Text == "ab" || txt.Text == "Ab" || txt.Text == "aB")
                        {
                            txt.Text = "AB";
                        }
                        if (txt.Text == "ml" || txt.Text == "Ml" || txt.Text == "mL")
                        {
                            txt.Text = "ML";
                        }
                        if (txt.Text == "na" || txt.Text == "Na" || txt.Text == "nA")
                        {
                            txt.Text = "NA";
                        }
                        htSave.Add("PMarks", txt.Text);
                    }
                    htSave.Add("Identity", "Insert");
                    if (txt2.Text != null && txt2.Text != "" || txt.Text != null && txt.Text != "")
                    {
                        query += GridMarksEnrty.DataKeys[row.RowIndex].Values[0].ToString() + "=" + txt2.Text + ",";
                        i = objWebService.GetExecuteQuery("USP_tblExamMarksEntry_New", htSave);
                        Total = Total + i;
                    }
                    objWebService = null;
                    htSave = null;
                }
                // As on the insert path, only the last sent row's result decides the message. On
                // success the report cards are regenerated and the method returns.
                if (i > 0)
                {
                    lblmsg.ForeColor = System.Drawing.Color.Green;
                    lblmsg.Text = "<div class='overlay8'><div id='fadeandscale8' class='well'><h4>Record Updated Successfully</h4><button class='popupclose8 btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    GenerateReportCard();
                    return;
                }
                else
                {
                    lblmsg.Text = "<div class='overlay8'><div id='fadeandscale_Error8' class='well'><h4>Record Not Saved !!</h4><button class='popupclose8 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
            else
            {
                // Reached when the button text and its flag don't line up, for example "Save" with
                // UADD "False", or any other button text.
                lblmsg.Text = "<div class='overlay8'><div id='fadeandscale_Error8' class='well'><h4>Permission Denied...</h4><button class='popupclose8 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                return;
            }

        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Needs UDELETE "True". Each row whose chkChild box is checked is then deleted by AdmissionID
    /// for the selected unit and subject through the Delete operation, with unit and subject passed
    /// as strings.
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        try
        {
            
            if(ViewState["UDELETE"].ToString() == "True")
            {
                lblmsg.Style.Add("display", "block");
                // j lives outside the loop, so it keeps the latest delete call's result across the
                // unchecked rows that follow.
                int j = 0;
                foreach (GridViewRow dr in GridMarksEnrty.Rows)
                {
                    CheckBox chkdeleteRecord = (CheckBox)dr.FindControl("chkChild");
                    if (chkdeleteRecord.Checked == true)
                    {
                        SmsServicesClient objWebService = new SmsServicesClient();
                        Hashtable htSave = new Hashtable();
                        htSave.Add("FY", Session["FY"]);
                        htSave.Add("FYID", Session["ID"]);
                        htSave.Add("AdmissionID", Convert.ToInt32(GridMarksEnrty.DataKeys[dr.RowIndex].Values[0].ToString()));
                        htSave.Add("UnitID", ddlUnit.SelectedValue);
                        htSave.Add("SubjectID", ddlSubject.SelectedValue);
                        htSave.Add("Identity", "Delete");
                        j = objWebService.GetExecuteQuery("USP_tblExamMarksEntry_New", htSave);
                        objWebService = null;
                        htSave = null;
                    }
                    // This check runs for every row, checked or not, so the message left at the
                    // end is the one set on the last grid row from the latest delete result. A
                    // successful delete on row 2 followed by an unchecked row 3 still shows the
                    // success popup; with no row checked it shows "Record Not Deleted.".
                    if (j > 0)
                    {
                        lblmsg.Text = "<div class='overlay8'><div id='fadeandscale8' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose8 btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

                    }
                    else
                    {
                        lblmsg.Text = "<div class='overlay8'><div id='fadeandscale_Error8' class='well'><h4>Record Not Deleted.</h4><button class='popupclose8 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
                // Reloads the stored rows after the deletes, so the grid shows what the server now
                // holds.
                GridStudentLoad();
            }
            else
            {
                lblmsg.Style.Add("display", "block");
                lblmsg.Text = "<div class='overlay8'><div id='fadeandscale_Error8' class='well'><h4>Permission Denied...</h4><button class='popupclose8 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception em)
        {
            ShowMessage(em.Message);
        }
    }

    protected void btnReset_Click(object sender, EventArgs e)
    {
        clear();
    }
    /// <summary>
    /// Resets every selection below the branch, the grid and the plan labels. It puts the button
    /// back to "Save" so the next click inserts rather than updates. The branch selection is left
    /// as it is.
    /// </summary>
    private void clear()
    {
        ddlClassGroup.SelectedIndex = -1;
        ddlClass.SelectedIndex = -1;
        ddlSubject.SelectedIndex = -1;
        ddlUnit.SelectedIndex = -1;
        ddlTeacher.SelectedIndex = -1;
        GridMarksEnrty.DataSource = null;
        GridMarksEnrty.DataBind();
        lblmsg.Text = string.Empty; lblmsg.Style.Add("display", "none");
        lblcCThMaxMark.Text = string.Empty;
        lblcThMaxMark.Text = string.Empty;
        lblPcThMaxMark.Text = string.Empty;
        lblPThMaxMark.Text = string.Empty;
        lblRecordCount.Text = "0";
        lblEnterModeType.Text = string.Empty;
        lblEnterMode.Text = string.Empty;
        lblPraWeightage.Text = string.Empty;
        lblPrWeightage.Text = string.Empty;
        lblTheWeightage.Text = string.Empty;
        lblThWeightage.Text = string.Empty;
        btnSave.Text = "Save";
    }
    /// <summary>
    /// Order matters here. clear runs first, then classes are bound for the teacher list still
    /// showing. BindEmp then rebinds teachers for the new branch and, when it finds any, binds
    /// classes again for the new first teacher.
    /// </summary>
    protected void ddlBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        clear();
        ddlClassBind();
        BindEmp();
    }

    /// <summary>
    /// Clears everything below the class, then binds exam groups before units, because ddlBindUnit
    /// reads the group that BindExamClassGroupID leaves selected.
    /// </summary>
    protected void ddlClass_SelectedIndexChanged(object sender, EventArgs e)
    {
        ddlClassGroup.SelectedIndex = -1;
        ddlSubject.SelectedIndex = -1;
        ddlUnit.SelectedIndex = -1;
        GridMarksEnrty.DataSource = null;
        GridMarksEnrty.DataBind();
        lblmsg.Text = string.Empty; lblmsg.Style.Add("display", "none");
        lblcCThMaxMark.Text = string.Empty;
        lblcThMaxMark.Text = string.Empty;
        lblPcThMaxMark.Text = string.Empty;
        lblPThMaxMark.Text = string.Empty;
        lblPraWeightage.Text = string.Empty;
        lblPrWeightage.Text = string.Empty;
        lblTheWeightage.Text = string.Empty;
        lblThWeightage.Text = string.Empty;
        lblRecordCount.Text = "0";
        lblEnterModeType.Text = string.Empty;
        lblEnterMode.Text = string.Empty;
        BindExamClassGroupID();
        ddlBindUnit();
    }

    /// <summary>
    /// Shows msg as a browser alert once the page loads. JavaScriptStringEncode escapes quotes and
    /// control characters so the text stays inside the single-quoted literal. Every call uses the
    /// key "Confirmation", and ScriptManager registers a given type and key only once per response,
    /// so if several messages are raised in one postback only the first appears.
    /// </summary>
    private void ShowMessage(string msg)
    {
        string strMessage = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, GetType(), "Confirmation", strMessage, true);
    }

    /// <summary>
    /// Loads stored marks for editing. It makes the same plan checks as
    /// ddlSubject_SelectedIndexChanged, but uses GridStudentLoad, sets the button to "Update", and
    /// enables each row's checkbox so rows can be picked for btnDelete_Click. Marks mode with
    /// practical maximum "0" and grade mode keep the practical box disabled; marks mode with a
    /// practical part enables it.
    /// </summary>
    protected void btnview_Click(object sender, EventArgs e)
    {
        if (ddlSubject.SelectedIndex > 0)
        {
            GetTotalMarks();
            if (Convert.ToInt32(lblcCThMaxMark.Text) != 0)
            {
                lblmsg.Style.Add("display", "none");
                GridStudentLoad();
                btnSave.Enabled = true;
                btnSave.Text = "Update";

                if (lblEnterModeType.Text == "M" && lblPcThMaxMark.Text == "0")
                {
                    foreach (GridViewRow dr in GridMarksEnrty.Rows)
                    {
                        TextBox txt = (TextBox)dr.Cells[0].FindControl("lblPrMarks");
                        CheckBox chk = (CheckBox)dr.Cells[0].FindControl("chkChild");
                        chk.Enabled = true;

                        txt.Enabled = false;
                    }
                }
                else
                {

                    foreach (GridViewRow dr in GridMarksEnrty.Rows)
                    {
                        TextBox txt = (TextBox)dr.Cells[0].FindControl("lblPrMarks");
                        CheckBox chk = (CheckBox)dr.Cells[0].FindControl("chkChild");
                        chk.Enabled = true;

                        txt.Enabled = true;
                    }
                }
            }
            else if (lblEnterModeType.Text == "G")
            {

                lblmsg.Style.Add("display", "none");
                GridStudentLoad();
                btnSave.Enabled = true;
                btnSave.Text = "Update";
                foreach (GridViewRow dr in GridMarksEnrty.Rows)
                {
                    TextBox txt = (TextBox)dr.Cells[0].FindControl("lblPrMarks");
                    CheckBox chk = (CheckBox)dr.Cells[0].FindControl("chkChild");
                    chk.Enabled = true;
                    txt.Enabled = false;
                }
            }
            else
            {
                // The no-plan case here writes plain red text instead of the popup markup used on
                // the subject-change path.
                GridStudentLoad();
                btnSave.Enabled = false;
                lblmsg.ForeColor = System.Drawing.Color.Red;
                lblmsg.Text = "Please make exam plan first..!";
                return;

            }
        }
        else
        {
            GridMarksEnrty.DataSource = null;
            GridMarksEnrty.DataBind();
            lblcCThMaxMark.Text = string.Empty;
            lblcThMaxMark.Text = string.Empty;
            lblPcThMaxMark.Text = string.Empty;
            lblPThMaxMark.Text = string.Empty;
            lblRecordCount.Text = "0";
            lblEnterModeType.Text = string.Empty;
            lblEnterMode.Text = string.Empty;
            lblPraWeightage.Text = string.Empty;
            lblPrWeightage.Text = string.Empty;
            lblTheWeightage.Text = string.Empty;
            lblThWeightage.Text = string.Empty;
        }

    }
    /// <summary>
    /// Checks one practical box when its text changes on postback. The sender's NamingContainer is
    /// its GridViewRow, so the lookup finds the box in the same row. In either mode the codes AB,
    /// ML and NA pass in any case without further checks.
    /// </summary>
    protected void lblPrMarks_TextChanged(object sender, EventArgs e)
    {
        try
        {

            TextBox ctrlTxtBox = (TextBox)sender;
            GridViewRow gridRow = (GridViewRow)ctrlTxtBox.NamingContainer;
            TextBox txt = (TextBox)gridRow.FindControl("lblPrMarks");
            // Grade mode: the typed grade goes with the exam group and branch to the Gradechecknew
            // operation. No returned row means the grade is not known, so the box is cleared,
            // refocused and an alert shown.
            if (lblEnterModeType.Text.ToUpper() == "G")
            {
                if (!(txt.Text.ToUpper() == "AB" || txt.Text.ToUpper() == "ML" || txt.Text.ToUpper() == "NA"))
                {
                    SmsServicesClient objWebService = new SmsServicesClient();
                    Hashtable htFilters = new Hashtable();
                    DataTable DTFilters = new DataTable();
                    htFilters.Add("FY", Session["FY"]);
                    htFilters.Add("ExamClassGroupID", ddlClassGroup.SelectedValue);
                    htFilters.Add("BranchID", ddlBranch.SelectedValue);
                    htFilters.Add("Grade", txt.Text);
                    htFilters.Add("Identity", "Gradechecknew ");
                    DTFilters = objWebService.GetTable("USP_tblExamMarksEntry_New", htFilters);
                    if (DTFilters.Rows.Count <= 0)
                    {
                        txt.Text = "";
                        txt.Focus();
                        ShowMessage("Invalid Grade");
                        return;

                    }
                    objWebService = null;
                    htFilters = null;
                }
            }
            else
            {
                if (lblEnterModeType.Text.ToUpper() == "M")
                {
                    if (!(txt.Text.ToUpper() == "AB" || txt.Text.ToUpper() == "ML" || txt.Text.ToUpper() == "NA"))
                    {

                        double number;

                        // Marks mode: the text must parse as a double no greater than the
                        // practical maximum in lblPcThMaxMark. With a maximum of "20", "18.5"
                        // stays, "25" is cleared with "Invalid  Marks", and "x" is cleared as not
                        // a number.
                        if (double.TryParse(txt.Text, out number))
                        {

                            if (number > Convert.ToDouble(lblPcThMaxMark.Text))
                            {
                                txt.Text = "";
                                txt.Focus();
                                ShowMessage("Invalid  Marks");
                            }
                        }
                        else
                        {
                            txt.Text = "";
                            txt.Focus();

                            ShowMessage("Invalid OR Null  Value  Not Allowed");
                        }

                    }
                    else
                        return;
                }
            }
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    private void BindDDLStudentwithleaving()
    {
        try
        {
            SmsServicesClient objWebService = new SmsServicesClient();
            Hashtable htSave = new Hashtable();
            DataTable dt = new DataTable();
            htSave.Add("Identity", "DDLStudentwithLeaving");
            htSave.Add("FY", Session["FY"]);
            htSave.Add("BranchID", ddlBranch.SelectedValue);

            int pos = ddlClass.SelectedValue.IndexOf('-');
            string firt_string = ddlClass.SelectedValue.Substring(0, pos);
            string second_string = ddlClass.SelectedValue.Substring(pos + 1);
            htSave.Add("ClassID", Convert.ToInt32(firt_string));
            htSave.Add("SectionID", Convert.ToInt32(second_string));
            dt = objWebService.GetTable("Usp_MasterBindData", htSave);

            DataRow row = dt.NewRow();
            row["StudentName"] = "--ALL--";
            row["AdmissionID"] = "0";
            dt.Rows.InsertAt(row, 0);

            GridMarksEnrty.DataSource = dt;
            ddlSubject.DataTextField = "SubjectName";
            ddlSubject.DataValueField = "SubjectID";

            GridMarksEnrty.DataBind();
            objWebService = null;
            htSave = null;
            dt = null;
        }
        catch (Exception)
        {

        }
    }

    /// <summary>
    /// Both states reload the grid the same way: GridStudent reads chkleaving.Checked itself and
    /// sends it as LEAVING.
    /// </summary>
    protected void chkleaving_CheckedChanged(object sender, EventArgs e)
    {
        if (chkleaving.Checked == true)
        {
            GridStudent();
        }
        else if (chkleaving.Checked == false)
        {
            GridStudent();
        }


    }

    private void BindDDLStudent()
    {
        try
        {
            SmsServicesClient objWebService = new SmsServicesClient();
            Hashtable htSave = new Hashtable();
            DataTable dt = new DataTable();
            htSave.Add("Identity", "DDLStudent");
            htSave.Add("FY", Session["FY"]);
            htSave.Add("BranchID", ddlBranch.SelectedValue);

            int pos = ddlClass.SelectedValue.IndexOf('-');
            string firt_string = ddlClass.SelectedValue.Substring(0, pos);
            string second_string = ddlClass.SelectedValue.Substring(pos + 1);
            htSave.Add("ClassID", Convert.ToInt32(firt_string));
            htSave.Add("SectionID", Convert.ToInt32(second_string));

            dt = objWebService.GetTable("Usp_MasterBindData", htSave);
            GridMarksEnrty.DataSource = dt;
            ddlSubject.DataTextField = "SubjectName";
            ddlSubject.DataValueField = "SubjectID";

            GridMarksEnrty.DataBind();
            objWebService = null;
            htSave = null;
            dt = null;
        }
        catch (Exception)
        {

        }
    }

    /// <summary>
    /// Asks the server to build report cards for the class-section and exam group after a
    /// successful save or update; the returned table is not used. With no catch of its own, a
    /// failure here lands in btnSave_Click's catch and shows as an alert. A class value without '-'
    /// throws during the split.
    /// </summary>
    protected void GenerateReportCard()
    {
        SmsServicesClient objWebService = new SmsServicesClient();
        Hashtable htSave = new Hashtable();
        DataTable dt = new DataTable();
        htSave.Add("Identity", "GenerateReportcard");
        htSave.Add("FY", Session["FY"]);
        htSave.Add("BranchID", ddlBranch.SelectedValue);

        int pos = ddlClass.SelectedValue.IndexOf('-');
        string firt_string = ddlClass.SelectedValue.Substring(0, pos);
        string second_string = ddlClass.SelectedValue.Substring(pos + 1);
        htSave.Add("ClassID", Convert.ToInt32(firt_string));
        htSave.Add("SectionID", Convert.ToInt32(second_string));
        htSave.Add("FYID", Session["ID"]);
       
        htSave.Add("ExamClassGroupID", ddlClassGroup.SelectedValue);
        objWebService.GetTable("USP_tblExamMarksEntry_New", htSave);
        objWebService = null;
        htSave = null;
    }

}
