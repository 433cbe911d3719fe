/*
 * Serves a page where a signed-in admin or permitted user picks branch, teacher, class, subject
 * and exam title, lists online test results in a grid, and enters marks, either per question in a
 * popup of one student's answers or per student in the grid. Page_Load checks the session and, on
 * the first request only, stores five permission flags in ViewState and fills the first dropdowns;
 * each later list is bound from the choice above it, so the change handlers clear whatever depends
 * on that choice. Every lookup and write builds a Hashtable of named parameters, including an
 * identity value, and sends it with a stored procedure name through SmsServicesClient, using
 * GetTable for rows or GetExecuteQuery for a count. Class values are plain class IDs or
 * "ClassID-SectionID" pairs depending on which method bound the list, and the methods differ in
 * which form they accept. Most failures are caught and shown as a browser alert through
 * ShowMessage.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using WebService;
using System.Collections;
using System.Data;
using System.Drawing;
public partial class OnlineTestMarks : System.Web.UI.Page
{
    #region "Page Load"
    /// <summary>
    /// Holds the count returned by the last GetExecuteQuery call in btnSave_Click, and the result
    /// message is chosen from it after each loop. A new page object serves each request, so it
    /// starts at 0 every time.
    /// </summary>
    int i;
    /// <summary>
    /// Running sum of the counts from the Update branch of btnSave_Click; like i it restarts at 0
    /// on each request.
    /// </summary>
    int Total;
    /// <summary>
    /// Runs on every request. Without a Userid in session the request goes to the login page;
    /// otherwise only the first, non-postback request sets permissions and fills dropdowns, because
    /// ViewState and the bound list items carry them through later postbacks.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["Userid"] != null)
        {
            if (!IsPostBack)
            {
                ViewState["PageNumber1"] = 1;
                // Admins get all five flags as "True" with no lookup. The comparison is made on
                // the upper-cased value, so "admin" also matches; a user type that is neither
                // ADMIN nor USER sets no flags and binds nothing.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    // Order matters: the branch list is bound first because BindEmp and
                    // BindddlClass read ddlBranch.SelectedValue. BindEmp may bind ddlClass with
                    // class-section pairs through ddlClassBind, then BindddlClass rebinds it with
                    // plain classes for the branch, so an admin starts with plain class IDs and
                    // the section comes from ddlsection.
                    this.ddlBindBranch();
                    this.BindEmp();
                    this.BindddlClass();
                    this.BindSection();
                    this.BindSubject();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // CheckPermission always fills UVIEW. If the service call throws, UVIEW is set
                    // to "False" and the permission message is shown.
                    this.CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        // Users get only the branch and teacher lists here, with the class list
                        // coming from ddlClassBind through BindEmp; the section and master subject
                        // lists stay unbound.
                        this.ddlBindBranch();
                        this.BindEmp();
                    }
                    else
                    {
                        AllContent.Visible = false;
                        // The label text is raw HTML for a dismissible popup, and hiding
                        // AllContent keeps the form itself from rendering.
                        lblContentMessage.Text = "<div class='overlay8'><div id='fadeandscale_Error1' class='well'>" +
                            "<h4>Permission Denied...You can't see the Page!</h4>" +
                            "<button class='popupclose8 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                            "</div></div>";
                    }
                }
            }
        }
        else
        {
            // Passing true ends the request, so no postback handler runs without a session.
            Response.Redirect("~/Login.aspx", true);
        }
    }
    /// <summary>
    /// Fills ddlClass with the branch's classes from master data. A "Select" row with ID "0" is put
    /// at index 0 so the first entry is a placeholder. NewRow takes its columns from the returned
    /// table, so a result lacking a Class or ID column makes the assignment throw and the error is
    /// shown as an alert.
    /// </summary>
    private void BindddlClass()
    {
        try
        {
            Hashtable htIn = new Hashtable();
            WebService.SmsServicesClient objHttp = new WebService.SmsServicesClient();
            DataTable dtbl = new DataTable();
            htIn.Add("Identity", "mstBindClass");
            htIn.Add("BranchID", ddlBranch.SelectedValue);
            dtbl = objHttp.GetTable("USP_masterBindData", htIn);
            DataRow dr = dtbl.NewRow();
            dr["Class"] = "Select";
            dr["ID"] = "0";
            dtbl.Rows.InsertAt(dr, 0);
            ddlClass.DataTextField = "Class";
            ddlClass.DataValueField = "ID";
            ddlClass.DataSource = dtbl;
            ddlClass.DataBind();
            objHttp = null;
            htIn = null;
            dtbl = null;
        }
        catch (Exception ex)
        {
            this.ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Fills ddlsection from the Section master table, not filtered by branch, with the same
    /// "Select"/"0" placeholder at index 0. GridStudentLoad reads this list only when the class
    /// value has no dash.
    /// </summary>
    private void BindSection()
    {
        try
        {
            Hashtable htIn = new Hashtable();
            WebService.SmsServicesClient objHttp = new WebService.SmsServicesClient();
            DataTable dtbl = new DataTable();
            htIn.Add("Identity", "mstBindDD");
            htIn.Add("TableName", "Section");
            dtbl = objHttp.GetTable("Usp_MasterBindData", htIn);
            DataRow dr = dtbl.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            dtbl.Rows.InsertAt(dr, 0);
            ddlsection.DataTextField = "FullName";
            ddlsection.DataValueField = "ID";
            ddlsection.DataSource = dtbl;
            ddlsection.DataBind();
            objHttp = null;
            htIn = null;
            dtbl = null;
        }
        catch (Exception ex)
        {
            this.ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Fills ddlSubject with every subject title from master data, valued by ID. ddlBindSubject
    /// later rebinds the same dropdown from a SubjectID column for the chosen teacher, class, group
    /// and unit.
    /// </summary>
    private void BindSubject()
    {
        try
        {
            Hashtable htIn = new Hashtable();
            WebService.SmsServicesClient objHttp = new WebService.SmsServicesClient();
            DataTable dtbl = new DataTable();
            htIn.Add("Identity", "BindSubjectTitle");
            dtbl = objHttp.GetTable("Usp_MasterBindData", htIn);
            DataRow dr = dtbl.NewRow();
            dr["SubjectName"] = "Select";
            dr["ID"] = "0";
            dtbl.Rows.InsertAt(dr, 0);
            ddlSubject.DataTextField = "SubjectName";
            ddlSubject.DataValueField = "ID";
            ddlSubject.DataSource = dtbl;
            ddlSubject.DataBind();
            objHttp = null;
            htIn = null;
            dtbl = null;
        }
        catch (Exception ex)
        {
            this.ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Loads exam titles for the chosen class and subject. Only the class part of the class value is
    /// passed, so both the plain class ID and the "ClassID-SectionID" form are accepted.
    /// </summary>
    private void BindTitle()
    {
        try
        {
            Hashtable htIn = new Hashtable();
            WebService.SmsServicesClient objHttp = new WebService.SmsServicesClient();
            DataTable dtbl = new DataTable();
            htIn.Add("Identity", "BindTitle");
            // Example: a value of "12-3" has its dash at index 2, so "12" is sent; a value of "12"
            // gives -1 and is sent whole. Only ddlSubject_SelectedIndexChanged calls this method,
            // and only with a real subject picked.
            int iDash = ddlClass.SelectedValue.IndexOf('-');
            htIn.Add("ClassID", iDash >= 0 ? ddlClass.SelectedValue.Substring(0, iDash) : ddlClass.SelectedValue);
            htIn.Add("SubjectID", ddlSubject.SelectedValue);
            // The result must hold titlename and titleid columns; the placeholder row with titleid
            // "0" goes first, and GridStudentLoad later parses the selected titleid as
            // ExamTitleID.
            dtbl = objHttp.GetTable("USP_OnlineCreateTestQuestion", htIn);
            DataRow dr = dtbl.NewRow();
            dr["titlename"] = "Select";
            dr["titleid"] = "0";
            dtbl.Rows.InsertAt(dr, 0);
            ddlExamTitle.DataTextField = "titlename";
            ddlExamTitle.DataValueField = "titleid";
            ddlExamTitle.DataSource = dtbl;
            ddlExamTitle.DataBind();
            objHttp = null;
            htIn = null;
            dtbl = null;
        }

        catch (Exception ex)
        {
            this.ShowMessage(ex.Message);
        }
    }
    #endregion
    #region "CheckPermission"
    /// <summary>
    /// Looks up the signed-in user's rights on the "Enter Marks/Grade" menu by sending the user
    /// name and password from session, and stores the five rights as strings in ViewState so the
    /// button handlers can check them on later postbacks.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            Hashtable htIn = new Hashtable();
            WebService.SmsServicesClient objHttp = new WebService.SmsServicesClient();
            DataTable dtbl = new DataTable();
            htIn.Add("Identity", "CheckPermission");
            htIn.Add("UserName", Session["UserName"]);
            htIn.Add("Password", Session["Password"]);
            htIn.Add("MenuName", "Enter Marks/Grade");
            dtbl = objHttp.GetTable("USP_login", htIn);
            // Only the first row is used; with no rows every right becomes "False".
            if (dtbl.Rows.Count > 0)
            {
                // Flags are later compared to "True" with a case-sensitive match, so a stored
                // "true" or "1" counts as denied.
                ViewState["UADD"] = dtbl.Rows[0]["UADD"].ToString();
                ViewState["UDELETE"] = dtbl.Rows[0]["UDELETE"].ToString();
                ViewState["UEDIT"] = dtbl.Rows[0]["UEDIT"].ToString();
                ViewState["UPRINT"] = dtbl.Rows[0]["UPRINT"].ToString();
                ViewState["UVIEW"] = dtbl.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";
            }
            objHttp = null;
            htIn = null;
            dtbl = null;
        }
        catch (Exception ex)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            // An error here sets every ViewState flag to "False", so the user is denied every
            // right.
            lblmsg.Text = ex.Message;
        }
    }
    #endregion
    #region "BindBranch"
    /// <summary>
    /// Fills ddlBranch with the branches for the session user and financial year. With no rows the
    /// list is left unbound and empty, so BindEmp's Convert.ToInt32 of the empty SelectedValue
    /// throws a FormatException that BindEmp shows as an alert.
    /// </summary>
    private void ddlBindBranch()//Branch
    {
        try
        {
            Hashtable htIn = new Hashtable();
            WebService.SmsServicesClient objHttp = new WebService.SmsServicesClient();
            DataTable dtbl = new DataTable();
            htIn.Add("Identity", "BindBranch");
            htIn.Add("UserID", Session["Userid"].ToString());
            htIn.Add("FY", Session["FY"].ToString());
            dtbl = objHttp.GetTable("USP_masterBindData", htIn);
            if (dtbl.Rows.Count > 0)
            {
                ddlBranch.DataSource = dtbl;
                ddlBranch.DataTextField = "ShortCode";
                ddlBranch.DataValueField = "ID";
                ddlBranch.DataBind();
                objHttp = null;
                htIn = null;
                dtbl = null;
            }
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    #endregion
    #region "BindEmployee"
    /// <summary>
    /// Fills ddlTeacher for the selected branch, sending the session user type and ID as well.
    /// Admins get a "Select" row with ID 0 first, so no teacher is picked by default; for users the
    /// first returned teacher is selected, since a bound drop-down list selects its first item.
    /// </summary>
    private void BindEmp()
    {
        try
        {
            Hashtable htIn = new Hashtable();
            WebService.SmsServicesClient objHttp = new WebService.SmsServicesClient();
            DataTable dtbl = new DataTable();
            htIn.Add("BranchID", Convert.ToInt32(ddlBranch.SelectedValue));
            htIn.Add("UserType", Session["UserType"].ToString());
            htIn.Add("EmpId", Session["Userid"]);
            htIn.Add("Identity", "BindEmpID");
            dtbl = objHttp.GetTable("USP_mstExamTeacherSubject", htIn);
            if (dtbl.Rows.Count > 0)
            {
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    DataRow dr = dtbl.NewRow();
                    dr["EmpFullName"] = "Select";
                    dr["ID"] = 0;
                    dtbl.Rows.InsertAt(dr, 0);
                }
                ddlTeacher.DataSource = dtbl;
                ddlTeacher.DataTextField = "EmpFullName";
                ddlTeacher.DataValueField = "ID";
                ddlTeacher.DataBind();
                // Classes are rebound for whichever teacher is now selected; for an admin that is
                // the placeholder, so UserId 0 is sent.
                this.ddlClassBind();
            }
            else
            {
                // With no teachers the teacher list is emptied, while ddlClass keeps its old
                // items.
                ddlTeacher.DataSource = null;
                ddlTeacher.DataBind();
            }
            objHttp = null;
            htIn = null;
            dtbl = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    #endregion
    #region"ddlBind"
    /// <summary>
    /// Fills ddlClass with the class-section rows the procedure returns for the selected teacher,
    /// branch and session year. The empty check covers a teacher list with no items; the admin
    /// placeholder "0" passes it and is sent as UserId 0.
    /// </summary>
    private void ddlClassBind()
    {
        try
        {
            if (ddlTeacher.SelectedValue != "")
            {
                Hashtable htIn = new Hashtable();
                WebService.SmsServicesClient objHttp = new WebService.SmsServicesClient();
                DataTable dtbl = new DataTable();
                htIn.Add("Identity", "BindClassMarkEntry");
                htIn.Add("FY", Session["FY"].ToString());
                htIn.Add("BranchID", Convert.ToInt32(ddlBranch.SelectedValue));
                htIn.Add("UserId", Convert.ToInt32(ddlTeacher.SelectedValue));
                dtbl = objHttp.GetTable("USP_tblExamMarksEntry", htIn);
                DataRow dr = dtbl.NewRow();
                dr["ClassSection"] = "Select";
                dr["ID"] = 0;
                dtbl.Rows.InsertAt(dr, 0);
                ddlClass.DataSource = dtbl;
                ddlClass.DataTextField = "ClassSection";
                ddlClass.DataValueField = "ID";
                ddlClass.DataBind();
                objHttp = null;
                htIn = null;
                dtbl = null;
            }
            else
            {
                // An empty teacher list empties the class list too, so nothing below it can be
                // picked.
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
    /// Fills ddlClassGroup for a "ClassID-SectionID" value. Example: "12-3" gives class 12 and
    /// section 3. A value with no dash makes IndexOf return -1 and Substring(0, -1) throw, and the
    /// error is shown as an alert. No placeholder row is added, so the first returned group is
    /// selected.
    /// </summary>
    private void BindExamClassGroupID()
    {
        try
        {
            if (ddlClass.SelectedValue != "")
            {
                Hashtable htIn = new Hashtable();
                WebService.SmsServicesClient objHttp = new WebService.SmsServicesClient();
                DataTable dtbl = new DataTable();
                htIn.Add("Identity", "mstExamGroup");
                int index = ddlClass.SelectedValue.IndexOf('-');
                string iClassID = ddlClass.SelectedValue.Substring(0, index);
                string iSectionID = ddlClass.SelectedValue.Substring(index + 1);
                htIn.Add("ClassID", Convert.ToInt32(iClassID));
                htIn.Add("SectionID", Convert.ToInt32(iSectionID));
                dtbl = objHttp.GetTable("USP_tblExamMarksEntry", htIn);
                DataRow dr = dtbl.NewRow();
                ddlClassGroup.DataTextField = "FullName";
                ddlClassGroup.DataValueField = "ID";
                ddlClassGroup.DataSource = dtbl;
                ddlClassGroup.DataBind();
                objHttp = null;
                htIn = null;
                dtbl = null;
            }
            else
            {
                ddlClassGroup.DataSource = null;
                ddlClassGroup.DataBind();
            }
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Fills ddlUnit for the selected class group and session year, with a "Select"/"0" row first.
    /// An empty group list makes Convert.ToInt32 of the empty value throw a FormatException, which
    /// is shown as an alert.
    /// </summary>
    private void ddlBindUnit()
    {
        try
        {
            Hashtable htIn = new Hashtable();
            WebService.SmsServicesClient objHttp = new WebService.SmsServicesClient();
            DataTable dtbl = new DataTable();
            htIn.Add("ExamClassGroupID", Convert.ToInt32(ddlClassGroup.SelectedValue));
            htIn.Add("Identity", "BindUnitEP");
            htIn.Add("FY", Session["FY"]);
            dtbl = objHttp.GetTable("USP_mstExamUnit", htIn);
            DataRow dr = dtbl.NewRow();
            dr["UnitName"] = "Select";
            dr["ID"] = "0";
            dtbl.Rows.InsertAt(dr, 0);
            ddlUnit.DataTextField = "UnitName";
            ddlUnit.DataValueField = "ID";
            ddlUnit.DataSource = dtbl;
            ddlUnit.DataBind();
            objHttp = null;
            htIn = null;
            dtbl = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Shows the plan labels, then rebinds ddlSubject with the subjects for the selected teacher,
    /// class-section, group and unit. The labels are made visible before the try, so they stay
    /// visible even if the lookup fails; their text is filled later by GetTotalMarks.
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
                Hashtable htIn = new Hashtable();
                WebService.SmsServicesClient objHttp = new WebService.SmsServicesClient();
                DataTable dtbl = new DataTable();
                htIn.Add("UserId", Convert.ToInt32(ddlTeacher.SelectedValue));
                htIn.Add("Fy", Session["FY"]);
                // This path needs a "ClassID-SectionID" value: "12-3" gives 12 and 3, while a
                // plain "12" makes Substring(0, -1) throw. The group and unit values must parse as
                // integers, which the "0" placeholders do.
                int index = ddlClass.SelectedValue.IndexOf('-');
                string iClassID = ddlClass.SelectedValue.Substring(0, index);
                string iSectionID = ddlClass.SelectedValue.Substring(index + 1);
                htIn.Add("ClassID", Convert.ToInt32(iClassID));
                htIn.Add("SectionID", Convert.ToInt32(iSectionID));
                htIn.Add("ExamClassGroupID", Convert.ToInt32(ddlClassGroup.SelectedValue));
                htIn.Add("UnitID", Convert.ToInt32(ddlUnit.SelectedValue));
                htIn.Add("Identity", "BindSubject");
                dtbl = objHttp.GetTable("USP_tblExamMarksEntry", htIn);
                DataRow dr = dtbl.NewRow();
                dr["SubjectName"] = "Select";
                dr["SubjectID"] = "0";
                dtbl.Rows.InsertAt(dr, 0);
                ddlSubject.DataTextField = "SubjectName";
                // Values come from the SubjectID column, which GetTotalMarks, GridStudent and
                // btnSave_Click parse as integers.
                ddlSubject.DataValueField = "SubjectID";
                ddlSubject.DataSource = dtbl;
                ddlSubject.DataBind();
                objHttp = null;
                htIn = null;
                dtbl = null;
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
    #endregion
    #region"GetTotalMarks"
    /// <summary>
    /// Reads the marking plan for the chosen group, unit and subject. With no plan, the theory
    /// maximum is set to 0 and the enter mode is cleared, so btnview_Click shows the plan message.
    /// </summary>
    private void GetTotalMarks()
    {
        // Exceptions are not caught here; they pass straight to btnview_Click.
        WebService.SmsServicesClient objHttp = new WebService.SmsServicesClient();
        Hashtable htIn = new Hashtable();
        DataTable dtbl = new DataTable();
        htIn.Add("Fy", Session["FY"]);
        htIn.Add("ExamClassGroupID", Convert.ToInt32(ddlClassGroup.SelectedValue));
        htIn.Add("UnitID", Convert.ToInt32(ddlUnit.SelectedValue));
        htIn.Add("SubjectID", Convert.ToInt32(ddlSubject.SelectedValue));
        htIn.Add("Identity", "BindTotal");
        dtbl = objHttp.GetTable("USP_tblExamMarksEntry", htIn);
        if (dtbl.Rows.Count == 0)
        {
            lblEnterModeType.Text = string.Empty;
            lblcCThMaxMark.Text = "0";
            return;
        }
        // Only the first row is read. The maximum marks and weightages are copied as text;
        // btnview_Click parses CTheoryMaxMarks with Convert.ToInt32, so it must be a whole number
        // such as "80", and compares CPracticalMaxMarks to "0" as text.
        lblEnterMode.Text = "Enter Mode :";
        lblEnterModeType.Text = dtbl.Rows[0]["EnterMode"].ToString();
        lblcThMaxMark.Text = "Theory Max Marks:";
        lblcCThMaxMark.Text = dtbl.Rows[0]["CTheoryMaxMarks"].ToString();
        lblPThMaxMark.Text = "Practical Max Marks:";
        lblPcThMaxMark.Text = dtbl.Rows[0]["CPracticalMaxMarks"].ToString();
        lblThWeightage.Text = "Theory Weightage:";
        lblTheWeightage.Text = dtbl.Rows[0]["WTheoryPercent"].ToString();

        lblPrWeightage.Text = "Practical Weightage:";
        lblPraWeightage.Text = dtbl.Rows[0]["WPracticalPercent"].ToString();
    }
    #endregion
    #region "EventArea"
    /// <summary>
    /// Rebinds classes for the new teacher, then clears the lower selections, the grid and the plan
    /// labels so nothing from the previous teacher stays on screen. Setting SelectedIndex to -1
    /// clears a selection but keeps each list's items.
    /// </summary>
    protected void ddlTeacher_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.ddlClassBind();
        ddlClassGroup.SelectedIndex = -1;
        ddlClass.SelectedIndex = -1;
        ddlSubject.SelectedIndex = -1;
        ddlUnit.SelectedIndex = -1;
        GridMarksEnrty.DataSource = null;
        GridMarksEnrty.DataBind();
        lblmsg.Text = string.Empty;
        lblmsg.Style.Add("display", "none");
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
    /// Clears the subject choice, the grid and every plan label, since the marking plan read by
    /// GetTotalMarks depends on the group.
    /// </summary>
    protected void ddlClassGroup_SelectedIndexChanged(object sender, EventArgs e)
    {
        ddlSubject.SelectedIndex = -1;
        GridMarksEnrty.DataSource = null;
        GridMarksEnrty.DataBind();
        lblmsg.Text = string.Empty;
        lblmsg.Style.Add("display", "none");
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
    #endregion
    #region"GridLoad"
    /// <summary>
    /// Loads the students' test results for the selected branch, year, class, section and exam
    /// title into GridMarksEnrty. It runs only when a real subject is chosen, although the subject
    /// value itself is not sent.
    /// </summary>
    private void GridStudentLoad()
    {
        try
        {
            if (ddlSubject.SelectedIndex > 0)
            {
                Hashtable htIn = new Hashtable();
                WebService.SmsServicesClient objHttp = new WebService.SmsServicesClient();
                DataTable dtbl = new DataTable();
                htIn.Add("Identity", "GridBind");
                htIn.Add("BranchID", Convert.ToInt32(ddlBranch.SelectedValue));
                htIn.Add("FY", Session["FY"]);
                // A "ClassID-SectionID" value is split at the dash; a plain class value uses the
                // section list instead.
                int iDash = ddlClass.SelectedValue.IndexOf('-');
                htIn.Add("ClassID", Convert.ToInt32(iDash >= 0 ? ddlClass.SelectedValue.Substring(0, iDash) : ddlClass.SelectedValue));
                // Example: "7-2" sends class 7 and section 2; "7" sends class 7 with ddlsection's
                // value, and the "0" placeholder there sends section 0.
                htIn.Add("SectionID", Convert.ToInt32(iDash >= 0 ? ddlClass.SelectedValue.Substring(iDash + 1) : ddlsection.SelectedValue));
                htIn.Add("ExamTitleID", Convert.ToInt32(ddlExamTitle.SelectedValue));
                dtbl = objHttp.GetTable("USP_OnlineCheckTestQuestion", htIn);
                // The first row's totmarks fills lblexammarksmarks; with no rows that label keeps
                // its old text while the grid and count are reset.
                if (dtbl.Rows.Count > 0)
                {
                    GridMarksEnrty.DataSource = dtbl;
                    GridMarksEnrty.DataBind();
                    lblexammarksmarks.Text = dtbl.Rows[0]["totmarks"].ToString();
                    lblRecordCount.Text = dtbl.Rows.Count.ToString();
                }
                else
                {
                    GridMarksEnrty.DataSource = null;
                    GridMarksEnrty.DataBind();
                    lblRecordCount.Text = dtbl.Rows.Count.ToString();
                }
                objHttp = null;
                htIn = null;
                dtbl = null;
            }
        }
        catch (Exception ex)
        {
            this.ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Loads student rows for term mark entry, splitting the class value as ddlBindSubject does.
    /// Unlike GridStudentLoad, it binds the result even when it has no rows, so the grid simply
    /// shows empty.
    /// </summary>
    private void GridStudent()
    {
        try
        {
            if (ddlSubject.SelectedIndex > 0)
            {
                Hashtable htIn = new Hashtable();
                WebService.SmsServicesClient objHttp = new WebService.SmsServicesClient();
                DataTable dtbl = new DataTable();
                htIn.Add("Identity", "BindStudent");
                htIn.Add("BranchID", Convert.ToInt32(ddlBranch.SelectedValue));
                htIn.Add("FY", Session["FY"]);
                int index = ddlClass.SelectedValue.IndexOf('-');
                string iClassID = ddlClass.SelectedValue.Substring(0, index);
                string iSectionID = ddlClass.SelectedValue.Substring(index + 1);
                htIn.Add("ClassID", Convert.ToInt32(iClassID));
                htIn.Add("SectionID", Convert.ToInt32(iSectionID));
                htIn.Add("SubjectID", Convert.ToInt32(ddlSubject.SelectedValue));
                htIn.Add("UnitID", Convert.ToInt32(ddlUnit.SelectedValue));
                dtbl = objHttp.GetTable("USP_tblExamMarksEntry", htIn);
                GridMarksEnrty.DataSource = dtbl;
                GridMarksEnrty.DataBind();
                lblRecordCount.Text = dtbl.Rows.Count.ToString();
                objHttp = null;
                htIn = null;
                dtbl = null;
            }
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    #endregion
    #region "Events"
    /// <summary>
    /// Only a real subject loads exam titles; picking the placeholder leaves the title list as it
    /// was.
    /// </summary>
    protected void ddlSubject_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (ddlSubject.SelectedIndex > 0)
        {
            BindTitle();
        }
    }
    /// <summary>
    /// A unit change rebinds the subjects for it, then clears the grid and plan labels and hides
    /// both message labels. The subject selection is reset after the rebind, so a subject must be
    /// picked again before viewing.
    /// </summary>
    protected void ddlUnit_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.ddlBindSubject();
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
    /// The button caption selects the action. "Save" writes per-question marks from the answer
    /// popup, and "Update" writes term marks from the student grid. Each action also needs its
    /// permission flag to be "True". Exceptions in this handler are shown in an alert.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // The message label is made visible first so that whichever branch runs shows its result
        // there.
        lblmsg.Style.Add("display", "block");
        try
        {
            // Reads ViewState UADD, which CheckPermission sets to "False" if its lookup failed.
            if (btnSave.Text == "Save" && ViewState["UADD"].ToString() == "True")
            {
                int Save = 0;
                // Each popup row is written with its own call, keyed by the row's first data key.
                foreach (GridViewRow grdRow in grdCreateQuestion.Rows)
                {
                    WebService.SmsServicesClient objHttp = new WebService.SmsServicesClient();
                    Hashtable htIn = new Hashtable();
                    string iID = grdCreateQuestion.DataKeys[grdRow.RowIndex].Values[0].ToString();
                    TextBox lblThMarks = (TextBox)grdRow.FindControl("lblThMarks");

                    htIn.Add("Marks", lblThMarks.Text);
                    if (lblThMarks.Text == "")
                    {
                        lblThMarks.Text = "0";
                    }

                    // Non-numeric text makes Convert.ToInt32 throw; the loop stops there, rows
                    // already written stay written, and the catch below shows the error.
                    int lblMarks = Convert.ToInt32(lblThMarks.Text);
                    htIn.Add("ID", iID);
                    htIn.Add("Identity", "UpdateMarksRecords");
                    i = objHttp.GetExecuteQuery("USP_OnlineCheckTestQuestion", htIn);
                    Save = Save + lblMarks;
                    objHttp = null;
                    htIn = null;
                }
                // Only the last row's count is checked. Example: three rows returning 1, 1 and 0
                // give the "Not Saved" message; with no rows i is still 0, which gives the same
                // message.
                if (i > 0)
                {
                    lblmsg.Text = "<div class='overlay8'><div id='fadeandscale8' class='well'>" +
                        "<h4>Record Saved Successfully</h4>" +
                            "<button class='popupclose8 btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                                "</div></div>";
                }
                else
                {
                    lblmsg.ForeColor = System.Drawing.Color.Red;
                    lblmsg.Text = "Record Not Saved..";
                    lblmsg.Text = "<div class='overlay8'><div id='fadeandscale_Error8' class='well'>" +
                        "<h4>Record Not Saved !!</h4>" +
                            "<button class='popupclose8 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                                "</div></div>";
                }
            }
            else if (btnSave.Text == "Update" && ViewState["UEDIT"].ToString() == "True")
            {
                lblmsg.Style.Add("display", "block");
                // Writes term marks for every student row in the grid. The selected subject, unit
                // and teacher are parsed as integers, so an empty or non-numeric value throws and
                // stops the loop.
                foreach (GridViewRow grdRow in GridMarksEnrty.Rows)
                {
                    WebService.SmsServicesClient objHttp = new WebService.SmsServicesClient();
                    Hashtable htIn = new Hashtable();
                    htIn.Add("FY", Session["FY"]);
                    htIn.Add("AdmissionID", Convert.ToInt32(GridMarksEnrty.DataKeys[grdRow.RowIndex].Values[0].ToString()));
                    htIn.Add("SubjectID", Convert.ToInt32(ddlSubject.SelectedValue));
                    htIn.Add("UnitID", Convert.ToInt32(ddlUnit.SelectedValue));
                    htIn.Add("UserID", Convert.ToInt32(ddlTeacher.SelectedValue));


                    TextBox lblThMarks = (TextBox)grdRow.FindControl("lblThMarks");
                    TextBox lblPrMarks = (TextBox)grdRow.FindControl("lblPrMarks");

                    // Because && binds tighter than ||, this reads as theory filled or practical
                    // filled. The three tests are the same, so a row with either box filled sends
                    // both TMarks and PMarks, one possibly as empty text, and a row with both
                    // boxes empty is skipped with no call.
                    if ((lblThMarks.Text != null && lblThMarks.Text != "") || lblPrMarks.Text != null && lblPrMarks.Text != "")
                    {
                        htIn.Add("TMarks", lblThMarks.Text);
                    }
                    if ((lblThMarks.Text != null && lblThMarks.Text != "") || lblPrMarks.Text != null && lblPrMarks.Text != "")
                    {
                        htIn.Add("PMarks", lblPrMarks.Text);
                    }
                    htIn.Add("Identity", "Insert");
                    if ((lblThMarks.Text != null && lblThMarks.Text != "") || lblPrMarks.Text != null && lblPrMarks.Text != "")
                    {
                        i = objHttp.GetExecuteQuery("USP_tblExamMarksEntry", htIn);
                        Total = i + Total;
                    }

                    objHttp = null;
                    htIn = null;
                }
                // Only the count from the last written row decides the message; if no row had any
                // marks, i stays 0 and "Not Saved" is shown.
                if (i > 0)
                {
                    lblmsg.ForeColor = System.Drawing.Color.Green;
                    lblmsg.Text = "<div class='overlay8'><div id='fadeandscale8' class='well'>" +
                        "<h4>Record Updated Successfully</h4>" +
                            "<button class='popupclose8 btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                                "</div></div>";
                }
                else
                {
                    lblmsg.Text = "<div class='overlay8'><div id='fadeandscale_Error8' class='well'>" +
                    "<h4>Record Not Saved !!</h4>" +
                    "<button class='popupclose8 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                     "</div></div>";
                }
            }
            else
            {
                lblmsg.Text = "<div class='overlay8'><div id='fadeandscale_Error8' class='well'>" +
                    "<h4>Permission Denied...</h4>" +
                    "<button class='popupclose8 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                    "</div></div>";
            }
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Deletes the marks of each checked student row for the selected unit and subject, after
    /// checking the UDELETE flag.
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        try
        {
            if (ViewState["UDELETE"].ToString() == "True")
            {
                lblmsg.Style.Add("display", "block");
                int Del = 0;
                foreach (GridViewRow grdRow in GridMarksEnrty.Rows)
                {
                    CheckBox chkChild = (CheckBox)grdRow.FindControl("chkChild");
                    if (chkChild.Checked == true)
                    {
                        WebService.SmsServicesClient objHttp = new WebService.SmsServicesClient();
                        Hashtable htIn = new Hashtable();
                        htIn.Add("FY", Session["FY"]);
                        htIn.Add("AdmissionID", Convert.ToInt32(GridMarksEnrty.DataKeys[grdRow.RowIndex].Values[0].ToString()));
                        htIn.Add("UnitID", ddlUnit.SelectedValue);
                        htIn.Add("SubjectID", ddlSubject.SelectedValue);
                        htIn.Add("Identity", "Delete");
                        Del = objHttp.GetExecuteQuery("USP_tblExamMarksEntry", htIn);
                        objHttp = null;
                        htIn = null;
                    }
                    // The message is rewritten for every row, checked or not, and Del keeps its
                    // last value through unchecked rows. Example: a checked row returning 1
                    // followed by an unchecked row still ends on "Deleted"; with no row checked,
                    // Del stays 0 and the message is "Not Deleted".
                    if (Del > 0)
                    {
                        lblmsg.Text = "<div class='overlay8'><div id='fadeandscale8' class='well'>" +
                            "<h4>Record Deleted Successfully</h4>" +
                            "<button class='popupclose8 btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                            "</div></div>";
                    }
                    else
                    {
                        lblmsg.Text = "<div class='overlay8'><div id='fadeandscale_Error8' class='well'>" +
                            "<h4>Record Not Deleted.</h4>" +
                            "<button class='popupclose8 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                            "</div></div>";
                    }
                }
            }
            else
            {
                lblmsg.Text = "<div class='overlay8'><div id='fadeandscale_Error8' class='well'>" +
                    "<h4>Permission Denied...</h4>" +
                    "<button class='popupclose8 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                    "</div></div>";
            }
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    protected void btnReset_Click(object sender, EventArgs e)
    {
        this.clear();
    }
    /// <summary>
    /// Resets every selection, the grid and the plan labels. Putting the caption back to "Save"
    /// makes btnSave_Click take its popup branch again.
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
        lblmsg.Text = string.Empty;
        lblmsg.Style.Add("display", "none");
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
    #endregion
    /// <summary>
    /// clear runs first so no selection from the old branch stays. ddlClassBind then runs for the
    /// teacher still listed, and BindEmp rebinds the teachers for the new branch and, when any are
    /// found, binds the classes again.
    /// </summary>
    protected void ddlBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.clear();
        this.ddlClassBind();
        this.BindEmp();
    }

    #region "ShowMessage"
    /// <summary>
    /// Shows msg in a browser alert after the page loads. JavaScriptStringEncode escapes quotes,
    /// backslashes and line breaks so the message stays inside the single-quoted literal. Every
    /// call uses the key "Confirmation", and ASP.NET keeps only the first startup script registered
    /// with a given type and key, so only the first message of a request appears.
    /// </summary>
    private void ShowMessage(string msg)
    {
        string popMessage = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", popMessage, true);
    }
    #endregion

    /// <summary>
    /// Reads the marking plan for the chosen subject and opens the rows already in GridMarksEnrty
    /// for editing; it does not reload the grid. Setting the caption to "Update" switches
    /// btnSave_Click to its term-mark branch.
    /// </summary>
    protected void btnview_Click(object sender, EventArgs e)
    {
        if (ddlSubject.SelectedIndex > 0)
        {
            GetTotalMarks();
            // GetTotalMarks writes "0" here when no plan exists, so this parse sees 0 rather than
            // empty text.
            if (Convert.ToInt32(lblcCThMaxMark.Text) != 0)
            {

                lblmsg.Style.Add("display", "none");
                btnSave.Enabled = true;
                btnSave.Text = "Update";
                // Example: EnterMode "M" with theory maximum 80 and practical maximum "0" enables
                // only the theory box; any other mode or a non-zero practical maximum enables
                // both.
                if (lblEnterModeType.Text == "M" && lblPcThMaxMark.Text == "0")
                {
                    foreach (GridViewRow grdRow in GridMarksEnrty.Rows)
                    {
                        // FindControl on a cell searches the whole row, since the cell is not a
                        // naming container, so these controls are found whichever column holds
                        // them.
                        TextBox lblPrMarks = (TextBox)grdRow.Cells[0].FindControl("lblPrMarks");
                        CheckBox chkChild = (CheckBox)grdRow.Cells[0].FindControl("chkChild");
                        chkChild.Enabled = true;
                        lblPrMarks.Enabled = false;
                    }
                }
                else
                {
                    foreach (GridViewRow grdRow in GridMarksEnrty.Rows)
                    {
                        TextBox lblPrMarks = (TextBox)grdRow.Cells[0].FindControl("lblPrMarks");
                        CheckBox chkChild = (CheckBox)grdRow.Cells[0].FindControl("chkChild");
                        chkChild.Enabled = true;
                        lblPrMarks.Enabled = true;
                    }
                }
            }
            else
            {
                // A zero theory maximum is still accepted in grade mode "G", with the practical
                // box disabled; with any other mode the save button is turned off and the plan
                // message shown.
                if (lblEnterModeType.Text == "G")
                {
                    lblmsg.Style.Add("display", "none");
                    btnSave.Enabled = true;
                    btnSave.Text = "Update";
                    foreach (GridViewRow grdRow in GridMarksEnrty.Rows)
                    {
                        TextBox lblPrMarks = (TextBox)grdRow.Cells[0].FindControl("lblPrMarks");
                        CheckBox chkChild = (CheckBox)grdRow.Cells[0].FindControl("chkChild");
                        chkChild.Enabled = true;
                        lblPrMarks.Enabled = false;
                    }
                }
                else
                {
                    btnSave.Enabled = false;
                    lblmsg.ForeColor = System.Drawing.Color.Red;
                    lblmsg.Text = "Please make exam plan first..!";
                    return;
                }
            }
        }
        else
        {
            // With no subject chosen, the grid and plan labels are cleared.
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
    /// Any title change, including back to the placeholder, reloads the results grid;
    /// GridStudentLoad itself still requires a real subject.
    /// </summary>
    protected void ddlExamTitle_SelectedIndexChanged(object sender, EventArgs e)
    {
        GridStudentLoad();
    }
    #region"edit"
    /// <summary>
    /// Handles the grid's "Edites" row command: the command argument is kept in ViewState, where
    /// bindquesgrid reads it as AdmissionID, that student's answers are bound into the popup grid,
    /// and the light and fade elements are shown to open it.
    /// </summary>
    protected void GridMarksEnrty_RowCommand(object sender, GridViewCommandEventArgs e)
    {



        if (e.CommandName == "Edites")
        {

            lblContentMessage.Style.Add("display", "none");
            string ID = e.CommandArgument.ToString();
            ViewState["ID"] = ID;


            // While the caption is "Update" after btnview_Click, btnSave_Click writes the
            // term-mark grid rather than this popup; clear puts the caption back to "Save".
            this.bindquesgrid();

            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
        }


    }
    #endregion

    /// <summary>
    /// Binds the popup grid with the answer records for the ID in ViewState and the selected exam
    /// title. ViewState must hold a numeric ID, set by GridMarksEnrty_RowCommand, or
    /// Convert.ToInt32 throws.
    /// </summary>
    private void bindquesgrid()
    {
        Hashtable htIn = new Hashtable();
        WebService.SmsServicesClient objHttp = new WebService.SmsServicesClient();
        DataTable dtbl = new DataTable();

        htIn.Add("identity", "UserTestAnsRecordList");
        htIn.Add("AdmissionID", Convert.ToInt32(ViewState["ID"]));
        htIn.Add("ExamTitleID", Convert.ToInt32(ddlExamTitle.SelectedValue));
        dtbl = objHttp.GetTable("USP_OnlineCheckTestQuestion", htIn);

        // Both branches bind the result, so an empty result clears the popup grid; the first row's
        // count column, or 0, goes into ViewState["CountRecord1"].
        if (dtbl.Rows.Count > 0)
        {
            grdCreateQuestion.DataSource = dtbl;
            grdCreateQuestion.DataBind();
            ViewState["CountRecord1"] = dtbl.Rows[0]["count"];
        }
        else
        {
            grdCreateQuestion.DataSource = dtbl;
            grdCreateQuestion.DataBind();
            ViewState["CountRecord1"] = 0;

        }


        objHttp = null;
        htIn = null;
        dtbl = null;
    }
    /// <summary>
    /// Closes the popup by hiding the light and fade elements, and hides the message label.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblmsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Checks a mark typed in a popup row against that row's maximum. The sender's naming container
    /// is its GridViewRow, so the mark box and the lblmaxMarks label are found in the same row.
    /// </summary>
    protected void txtThMarks_TextChanged(object sender, EventArgs e)
    {
        try
        {
            TextBox txtThMarks = (TextBox)sender;


            GridViewRow gr = (GridViewRow)txtThMarks.NamingContainer;

            TextBox thMarks = (TextBox)gr.FindControl("lblThMarks");
            Label lbltotMarks = (Label)gr.FindControl("lblmaxMarks");

            int Thmarks = Convert.ToInt32(thMarks.Text);
            int LblMaxMarks = Convert.ToInt32(lbltotMarks.Text);
            // A mark equal to the maximum is allowed. Example: maximum 5, typed 7 shows the alert
            // and resets the box to "0"; typed 5 passes. Empty or non-numeric text makes
            // Convert.ToInt32 throw, and the empty catch leaves the text as typed with no message.
            if (Thmarks > LblMaxMarks)
            {


                ShowMessage("Max Marks.");

                thMarks.Text = "0";


                return;
            }
        }
        catch (Exception)
        {
        }
    }
}
