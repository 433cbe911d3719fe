/*
 * Code-behind for a page that records a descriptive indicator and a grade for one student, subject
 * and term. Every read and write goes through the SmsServicesClient web service: a Hashtable of
 * named parameters is sent to a stored procedure, and its "Identity" entry picks the operation.
 * The first load fills the lists in dependency order: branch, then teacher, then class, then term,
 * group and grade. After that, each list's change handler rebinds the lists below it and clears
 * what they showed. The UADD/UDELETE/UEDIT/UPRINT/UVIEW permission strings live in ViewState, are
 * set once on the first load, and are checked later by the save and delete handlers. Class list
 * values are parsed as "classId-sectionId" wherever class and section are sent to the service.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.UI.HtmlControls;
using System.Drawing;

public partial class Exam_StudentDescriptiveIndicater : System.Web.UI.Page, IRequiresSessionState
{
    #region “ PAGE EVENTS “
    protected void Page_Load(object sender, EventArgs e)
    {
        // A request with no UserID in session is sent to the login page. Passing true to
        // Response.Redirect ends the response, so nothing below runs for it.
        if (Session["UserID"] != null)
        {
            // Lists are bound only on the first load; postbacks keep their items and selections in
            // view state.
            if (!IsPostBack)
            {
                // Only "ADMIN" and "USER" get any handling. For any other user type no permissions
                // are set and no list is bound.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    // Admins get every permission flag set to "True" without asking the service.
                    // Later checks compare against that exact string.
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    // The order matters. BindEmp and ddlClassBind read ddlBranch.SelectedValue,
                    // and ddlClassBind reads ddlTeacher.SelectedValue, so branch and teacher must
                    // be bound first.
                    ddlBindBranch();
                    BindEmp();
                    ddlClassBind();
                    ddlTermBind();
                    ddlSubGroupBind();
                    // At this point the class list shows its "Select" row, whose value is 0 and
                    // has no dash, so BindGrade returns early and the grade list stays unbound.
                    BindGrade();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // CheckPermission fills all five ViewState flags, so reading UVIEW right after
                    // it always finds a value.
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        ddlBindBranch();
                        BindEmp();
                        ddlClassBind();
                        ddlTermBind();
                        ddlSubGroupBind();
                        BindGrade();
                    }
                    else
                    {
                        // Without view permission AllContent is not made visible here, and only
                        // the denial message is set.
                        lblPermission.ForeColor = Color.Red;
                        lblPermission.Text = "Permission Denied...You can't see the Page!";
                    }
                }
            }
        }
        else
        {
            Response.Redirect("~/Login.aspx", true);
        }
    }
    #endregion

    #region “ METHODS “

    #region “ StudentGrid”

    /// <summary>
    /// Loads the indicator rows for the selected subject and year into the grid. Each row supplies
    /// the chkIndicator checkbox and the lblIndicatorDesc label that chkIndicator_CheckedChanged
    /// reads.
    /// </summary>
    private void BindGrid()
    {
        WebService.SmsServicesClient svc = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();
        ht.Add("Identity", "BindGrid");
        ht.Add("FY", Session["FY"]);
        ht.Add("SubjectID", ddlSubject.SelectedValue);
        dt = svc.GetTable("USP_tblExamIndicatorEntry", ht);
        if (dt.Rows.Count > 0)
        {
            GridIndicatorEntry.DataSource = dt;
            GridIndicatorEntry.DataBind();
        }
        else
        {
            // An empty result binds null, which clears rows left from an earlier subject.
            GridIndicatorEntry.DataSource = null;
            GridIndicatorEntry.DataBind();
        }
        svc = null;
        ht = null;
        dt = null;
    }
    #endregion

    #region “ GetData ”
    /// <summary>
    /// Loads the saved description and grade for the selected student, subject and term into the
    /// edit controls.
    /// </summary>
    private void GetData()
    {
        // With no roll number there is no AdmissionID to send, and Convert.ToInt32 would throw on
        // an empty string.
        if (string.IsNullOrEmpty(ddlRollNo.SelectedValue))
        {
            return;
        }
        WebService.SmsServicesClient svc = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();
        ht.Add("Identity", "GetDesc");
        ht.Add("FY", Session["FY"]);
        ht.Add("AdmissionID", Convert.ToInt32(ddlRollNo.SelectedValue));
        ht.Add("SubjectID", ddlSubject.SelectedValue);
        // The term is sent by its display text, not its ID.
        ht.Add("SelectItem", ddlTerm.SelectedItem.Text);
        dt = svc.GetTable("USP_tblExamIndicatorEntry", ht);
        if (dt.Rows.Count > 0)
        {
            // Only the exact text "TERM I" reads the Term1 columns; any other selected term text
            // reads the Term2 columns.
            if (ddlTerm.SelectedItem.Text == "TERM I")
            {
                txtIndicatorDesc.Text = dt.Rows[0]["Term1IndicatorDesc"].ToString();
                // This changes the text of whichever grade item is currently selected; the
                // selected index is not moved.
                ddlGrade.SelectedItem.Text = dt.Rows[0]["Term1Grade"].ToString();
            }
            else
            {
                txtIndicatorDesc.Text = dt.Rows[0]["Term2IndicatorDesc"].ToString();
                ddlGrade.SelectedItem.Text = dt.Rows[0]["Term2Grade"].ToString();
            }
        }
        else
        {
            // With no saved record the description is cleared and the grade list is rebuilt, so no
            // text put there earlier by this method remains.
            txtIndicatorDesc.Text = string.Empty;
            ddlGrade.SelectedIndex = -1;
            BindGrade();
        }
        svc = null;
        ht = null;
        dt = null;
    }


    #endregion

    #region “ PRIVATE METHODS”

    /// <summary>
    /// Asks the login procedure for this user's rights on the "Descriptive Indicator" menu and
    /// stores them as strings in ViewState.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient svc = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "CheckPermission");
            ht.Add("UserName", Session["UserName"]);
            ht.Add("Password", Session["Password"]);
            ht.Add("MenuName", "Descriptive Indicator");
            dt = svc.GetTable("USP_login", ht);
            if (dt.Rows.Count > 0)
            {
                // The values are kept as their ToString text. Only a value whose text is exactly
                // "True" passes the checks in Page_Load, btnSave_Click and btnDelete_Click.
                ViewState["UADD"] = dt.Rows[0]["UADD"].ToString();
                ViewState["UDELETE"] = dt.Rows[0]["UDELETE"].ToString();
                ViewState["UEDIT"] = dt.Rows[0]["UEDIT"].ToString();
                ViewState["UPRINT"] = dt.Rows[0]["UPRINT"].ToString();
                ViewState["UVIEW"] = dt.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                // No matching row denies every right.
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";
            }
            svc = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            // Any service failure also denies every right, and the error text goes to lblMsg.
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Fills the branch list with no "Select" row, so the first returned branch stays selected and
    /// drives the teacher and class binds that follow. An empty result leaves the list as it was.
    /// </summary>
    private void ddlBindBranch()
    {
        try
        {
            WebService.SmsServicesClient svc = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "BindBranch");
            ht.Add("FY", Session["FY"].ToString());
            ht.Add("UserID", Session["Userid"].ToString());
            dt = svc.GetTable("USP_masterBindData", ht);
            if (dt.Rows.Count > 0)
            {
                dt.NewRow();
                ddlBranch.DataSource = dt;
                ddlBranch.DataTextField = "ShortCode";
                ddlBranch.DataValueField = "ID";
                ddlBranch.DataBind();
                svc = null;
                ht = null;
                dt = null;
            }
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Fills the class list for the selected branch and teacher. Item values come from the ID
    /// column and are later split on '-' into class and section.
    /// </summary>
    private void ddlClassBind()
    {
        try
        {
            WebService.SmsServicesClient svc = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("BranchID", Convert.ToInt32(ddlBranch.SelectedValue));
            ht.Add("FY", Session["FY"].ToString());
            ht.Add("Identity", "BindClassMarkEntry");
            // For an admin, the teacher "Select" row has value 0, so 0 is sent as UserId. An empty
            // teacher list makes Convert.ToInt32 throw a FormatException, which is shown as an
            // alert.
            ht.Add("UserId", Convert.ToInt32(ddlTeacher.SelectedValue));
            dt = svc.GetTable("USP_tblExamMarksEntry", ht);
            // The "Select" row is inserted whether or not the service returned rows. Its value 0
            // has no dash, which is what makes BindGrade skip a class that has not been chosen.
            DataRow dr = dt.NewRow();
            dr["ClassSection"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlClass.DataSource = dt;
            ddlClass.DataTextField = "ClassSection";
            ddlClass.DataValueField = "ID";
            lblAdmissionID.Text = "AdmissionID";
            ddlClass.DataBind();
            svc = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Fills the term list with a leading "Select" row, but only when the service returns at least
    /// one term.
    /// </summary>
    private void ddlTermBind()
    {
        try
        {
            WebService.SmsServicesClient svc = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "BindTerm");
            dt = svc.GetTable("USP_tblExamIndicatorEntry", ht);
            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.NewRow();
                dr["TermName"] = "Select";
                dr["ID"] = 0;
                dt.Rows.InsertAt(dr, 0);
                ddlTerm.DataSource = dt;
                ddlTerm.DataTextField = "TermName";
                ddlTerm.DataValueField = "ID";
                ddlTerm.DataBind();
            }
            svc = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Fills the subject-group list. The "Select" row is added even when the result is empty.
    /// </summary>
    private void ddlSubGroupBind()
    {
        try
        {
            WebService.SmsServicesClient svc = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "BindSubGroup");
            dt = svc.GetTable("USP_tblExamIndicatorEntry", ht);
            DataRow dr = dt.NewRow();
            dr["Name"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlGroup.DataSource = dt;
            ddlGroup.DataTextField = "Name";
            ddlGroup.DataValueField = "ID";
            ddlGroup.DataBind();
            svc = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Fills the teacher list for the branch. The current user's type and ID are sent so the
    /// procedure can narrow the result.
    /// </summary>
    private void BindEmp()
    {
        try
        {
            WebService.SmsServicesClient svc = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("BranchID", Convert.ToInt32(ddlBranch.SelectedValue));
            ht.Add("UserType", Session["UserType"].ToString());
            ht.Add("EmpId", Session["Userid"]);
            ht.Add("Identity", "BindEmpID");
            dt = svc.GetTable("USP_mstExamTeacherSubject", ht);
            if (dt.Rows.Count > 0)
            {
                // Only admins get a "Select" row. For other users the first returned teacher is
                // selected, and it is that teacher's classes that ddlClassBind loads.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    DataRow dr = dt.NewRow();
                    dr["EmpFullName"] = "Select";
                    dr["ID"] = 0;
                    dt.Rows.InsertAt(dr, 0);
                }
                ddlTeacher.DataSource = dt;
                ddlTeacher.DataTextField = "EmpFullName";
                ddlTeacher.DataValueField = "ID";
                ddlTeacher.DataBind();
            }
            else
            {
                // No teachers clears the list, and ddlClassBind then fails to parse the empty
                // value.
                ddlTeacher.DataSource = null;
                ddlTeacher.DataBind();
            }
            svc = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Fills the subject list for the chosen group. The group's value is sent under the key
    /// "SubjectID".
    /// </summary>
    private void ddlSubBind()
    {
        try
        {
            WebService.SmsServicesClient svc = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "BindSub");
            ht.Add("SubjectID", ddlGroup.SelectedValue);
            dt = svc.GetTable("USP_tblExamIndicatorEntry", ht);
            DataRow dr = dt.NewRow();
            dr["SubjectName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlSubject.DataSource = dt;
            ddlSubject.DataTextField = "SubjectName";
            ddlSubject.DataValueField = "ID";
            ddlSubject.DataBind();
            svc = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Fills the roll-number list for the branch, year and chosen class-section. The text is the
    /// roll number and the value is the AdmissionID that GetData, save and delete send. No
    /// placeholder row is added.
    /// </summary>
    private void ddlRollNoBind()
    {
        try
        {
            WebService.SmsServicesClient svc = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "BindRollno");
            ht.Add("BranchID", ddlBranch.SelectedValue);
            ht.Add("FY", Session["FY"]);

            // For a value such as "12-3", the dash is at index 2, giving ClassID 12 and SectionID
            // 3. When there is no dash, IndexOf returns -1 and Substring throws. That lands in the
            // catch below and shows an alert.
            int index = ddlClass.SelectedValue.IndexOf('-');
            string classid = ddlClass.SelectedValue.Substring(0, index);
            string sectionid = ddlClass.SelectedValue.Substring(index + 1);

            ht.Add("ClassID", Convert.ToInt32(classid));
            ht.Add("SectionID", Convert.ToInt32(sectionid));

            dt = svc.GetTable("USP_tblExamIndicatorEntry", ht);
            ddlRollNo.DataSource = dt;
            ddlRollNo.DataTextField = "RollNo";
            ddlRollNo.DataValueField = "AdmissionID";
            ddlRollNo.DataBind();
            svc = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Looks up the name and admission details for the selected roll number. That number is parsed
    /// from the item text, not taken from the value.
    /// </summary>
    private void GetStdName()
    {
        try
        {
            WebService.SmsServicesClient svc = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "GetDataByRollno");
            ht.Add("BranchID", ddlBranch.SelectedValue);
            ht.Add("FY", Session["FY"]);
            int index = ddlClass.SelectedValue.IndexOf('-');
            string classid = ddlClass.SelectedValue.Substring(0, index);
            string sectionid = ddlClass.SelectedValue.Substring(index + 1);

            ht.Add("ClassID", Convert.ToInt32(classid));
            ht.Add("SectionID", Convert.ToInt32(sectionid));
            ht.Add("RollNo", Convert.ToInt32(ddlRollNo.SelectedItem.Text));
            dt = svc.GetTable("USP_tblExamIndicatorEntry", ht);
            dt.NewRow();
            lblName.ForeColor = Color.Green;
            lblAdmissionNo.ForeColor = Color.Green;
            // Rows[0] throws when no student matches. The catch then shows an alert, and the
            // labels keep their earlier text.
            lblName.Text = dt.Rows[0]["StudentName"].ToString();
            lblAdmissionNo.Text = dt.Rows[0]["AdmissionNo"].ToString();
            lblAdmissionID.Text = dt.Rows[0]["AdmissionID"].ToString();
            lblAdmissionNo.DataBind();
            svc = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Fills the grade list for the branch, class-section and year, with a leading "Select" row.
    /// </summary>
    private void BindGrade()
    {
        try
        {
            WebService.SmsServicesClient svc = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "BindGrade");
            ht.Add("BranchID", ddlBranch.SelectedValue);
            int index = ddlClass.SelectedValue.IndexOf('-');
            // The class "Select" row has value "0", which has no dash. This return skips the call
            // and leaves the grade list exactly as it was.
            if (index < 0)
            {
                return;
            }
            string classid = ddlClass.SelectedValue.Substring(0, index);
            string sectionid = ddlClass.SelectedValue.Substring(index + 1);

            ht.Add("ClassID", Convert.ToInt32(classid));
            ht.Add("SectionID", Convert.ToInt32(sectionid));
            ht.Add("FY", Session["FY"]);


            dt = svc.GetTable("USP_tblExamIndicatorEntry", ht);
            DataRow dr = dt.NewRow();
            dr["Grade"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlGrade.DataSource = dt;
            ddlGrade.DataTextField = "Grade";
            ddlGrade.DataValueField = "ID";
            ddlGrade.DataBind();
            svc = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }


    #endregion


    #endregion

    #region “ CONTROL EVENTS “
    /// <summary>
    /// A new branch changes the teachers, and through them the classes, so both are rebound before
    /// the lower selections are reset.
    /// </summary>
    protected void ddlBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindEmp();
        ddlClassBind();
        clear();
    }

    /// <summary>
    /// Resets the lower lists and the grid, but does not rebind roll numbers or grades for the new
    /// class; the group and subject handlers do that.
    /// </summary>
    protected void ddlClass_SelectedIndexChanged(object sender, EventArgs e)
    {
        ddlSubject.SelectedIndex = -1;
        ddlGrade.SelectedIndex = -1;
        ddlGroup.SelectedIndex = -1;
        ddlTerm.SelectedIndex = -1;
        GridIndicatorEntry.DataSource = null;
        GridIndicatorEntry.DataBind();
        txtIndicatorDesc.Text = string.Empty;
        lblMsg.Text = string.Empty;
        lblMsg.Style.Add("display", "none");
        txtCount.Text = "0";
    }
    protected void ddlGroup_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Grades depend on the class, so they are rebuilt here too, after the class has been
        // chosen.
        ddlSubBind();
        BindGrade();
        ddlSubject.SelectedIndex = -1;
        ddlRollNo.SelectedIndex = -1;
        ddlGrade.SelectedIndex = -1;
        txtCount.Text = "0";
        txtIndicatorDesc.Text = string.Empty;
        lblMsg.Text = string.Empty;
        lblMsg.Style.Add("display", "none");

        GridIndicatorEntry.DataSource = null;
        GridIndicatorEntry.DataBind();

    }
    /// <summary>
    /// The roll numbers are rebound for the class before the grid and the stored record are loaded.
    /// </summary>
    protected void ddlSubject_SelectedIndexChanged(object sender, EventArgs e)
    {
        ddlRollNoBind();
        ddlRollNo.SelectedIndex = -1;
        ddlGrade.SelectedIndex = -1;
        txtCount.Text = "0";
        txtIndicatorDesc.Text = string.Empty;
        lblMsg.Text = string.Empty;
        lblMsg.Style.Add("display", "none");

        BindGrid();
        // GetData runs last so that the description and grade it loads are not cleared by the
        // resets above.
        GetData();
    }
    protected void ddlRollNo_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The grade list is rebuilt before GetData, because GetData then edits the selected item
        // of that fresh list.
        BindGrade();
        GetData();
        lblMsg.Text = string.Empty;
        txtCount.Text = "0";
        // Clears every indicator checkbox, because the ticks belonged to the previous student.
        foreach (GridViewRow gvrow in GridIndicatorEntry.Rows)
        {
            CheckBox chk = (CheckBox)gvrow.FindControl("chkIndicator");
            if (chk != null)
            {
                chk.Checked = false;
            }
        }

    }
    /// <summary>
    /// Rebuilds the description from scratch on every tick or untick, so it always matches the
    /// boxes checked at that moment. Text loaded by GetData is replaced.
    /// </summary>
    protected void chkIndicator_CheckedChanged(object sender, EventArgs e)
    {
        txtIndicatorDesc.Text = string.Empty;
        lblMsg.Style.Add("display", "none");
        txtIndicatorDesc.Style.Add("display", "none");
        foreach (GridViewRow row in GridIndicatorEntry.Rows)
        {
            CheckBox chkCurrent = (CheckBox)GridIndicatorEntry.Rows[row.RowIndex].Cells[0].FindControl("chkIndicator");
            Label lblCommentId = (Label)GridIndicatorEntry.Rows[row.RowIndex].Cells[0].FindControl("lblIndicatorDesc");

            if (chkCurrent.Checked)
            {
                // Each checked description is followed by a comma. With rows "A" and "B" checked
                // the text becomes "A,B,", and btnSave_Click trims it to "A,B".
                txtIndicatorDesc.Text += lblCommentId.Text + ",";
            }

        }
    }

    /// <summary>
    /// Saves the grade and description for the selected student, subject and term. The "Insert"
    /// identity is used whether or not a record already exists.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // The message label is made visible first, so the success, failure or denial text below is
        // shown.
        lblMsg.Style.Add("display", "block");
        if (ViewState["UADD"].ToString() == "True")
        {
            WebService.SmsServicesClient svc = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "Insert");
            ht.Add("FY", Session["FY"]);
            ht.Add("AdmissionID", Convert.ToInt32(ddlRollNo.SelectedValue));
            ht.Add("SubjectID", ddlSubject.SelectedValue);
            int index = ddlClass.SelectedValue.IndexOf('-');
            string classid = ddlClass.SelectedValue.Substring(0, index);
            string sectionid = ddlClass.SelectedValue.Substring(index + 1);
            ht.Add("ClassID", Convert.ToInt32(classid));
            ht.Add("SectionID", Convert.ToInt32(sectionid));
            ht.Add("UserID", Session["UserID"]);
            ht.Add("SelectItem", ddlTerm.SelectedItem.Text);
            // Any term text other than exactly "TERM II", including "Select", is saved into the
            // Term1 fields.
            if (ddlTerm.SelectedItem.Text != "TERM II")
            {
                ht.Add("Term1Grade", ddlGrade.SelectedItem.Text);
                // TrimEnd removes every trailing comma left by chkIndicator_CheckedChanged.
                ht.Add("Term1IndicatorDesc", txtIndicatorDesc.Text.TrimEnd(','));
            }
            else
            {
                ht.Add("Term2Grade", ddlGrade.SelectedItem.Text);
                ht.Add("Term2IndicatorDesc", txtIndicatorDesc.Text.TrimEnd(','));
            }

            // A result above zero is treated as success; zero or a negative value shows the
            // not-saved message.
            int result = svc.GetExecuteQuery("USP_tblExamIndicatorEntry", ht);
            if (result > 0)
            {
                lblMsg.Text = "<div class='overlay8'><div id='fadeandscale8' class='well'><h4>Record Saved Successfully</h4><button class='popupclose8 btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            else
            {
                lblMsg.Text = "<div class='overlay8'><div id='fadeandscale_Error8' class='well'><h4>Record Not Saved !!</h4><button class='popupclose8 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            svc = null;
            ht = null;
        }
        else
        {
            lblMsg.Text = "<div class='overlay8'><div id='fadeandscale_Error8' class='well'><h4>Permission Denied...</h4><button class='popupclose8 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }

    /// <summary>
    /// Deletes by year, admission and subject only; the selected term is not sent.
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        lblMsg.Style.Add("display", "block");
        if (ViewState["UDELETE"].ToString() == "True")
        {

            WebService.SmsServicesClient svc = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "Delete");
            ht.Add("FY", Session["FY"]);
            ht.Add("AdmissionID", Convert.ToInt32(ddlRollNo.SelectedValue));
            ht.Add("SubjectID", ddlSubject.SelectedValue);
            int result = svc.GetExecuteQuery("USP_tblExamIndicatorEntry", ht);
            if (result > 0)
            {
                lblMsg.Text = "<div class='overlay8'><div id='fadeandscale8' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose8 btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            else
            {
                lblMsg.Text = "<div class='overlay8'><div id='fadeandscale_Error8' class='well'><h4>Record Not Deleted.</h4><button class='popupclose8 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            svc = null;
            ht = null;
        }
        else
        {
            lblMsg.Text = "<div class='overlay8'><div id='fadeandscale_Error8' class='well'><h4>Permission Denied...</h4><button class='popupclose8 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    /// <summary>
    /// Resets every selection below branch, the student labels, the description and the grid after
    /// a branch change. Lists keep their items; only their selection is cleared.
    /// </summary>
    private void clear()
    {
        ddlClass.SelectedIndex = -1;
        ddlTerm.SelectedIndex = -1;
        ddlGroup.SelectedIndex = -1;
        ddlSubject.SelectedIndex = -1;
        ddlRollNo.SelectedIndex = -1;
        lblAdmissionID.Text = string.Empty;
        lblAdmissionNo.Text = string.Empty;
        lblName.Text = string.Empty;
        lblName.Style.Add("display", "none");
        ddlGrade.SelectedIndex = -1;
        txtCount.Text = "0";
        txtIndicatorDesc.Text = string.Empty;
        lblMsg.Text = string.Empty;
        lblMsg.Style.Add("display", "none");
        GridIndicatorEntry.DataSource = null;
        GridIndicatorEntry.DataBind();
    }
    /// <summary>
    /// Shows a message as a browser alert once the page loads. JavaScriptStringEncode escapes
    /// quotes and line breaks so the text stays inside the single-quoted literal.
    /// </summary>
    private void ShowMessage(string msg)
    {
        string Confmessage = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        // The key "Confirmation" is the same for every call. ScriptManager keeps only the first
        // script registered under a given type and key, so a request that fails twice shows one
        // alert.
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", Confmessage, true);
    }
    #endregion
    /// <summary>
    /// Reloading the grid gives it fresh rows, and unchecking them keeps the boxes in step with the
    /// description that was just cleared or reloaded.
    /// </summary>
    protected void ddlGrade_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblMsg.Style.Add("display", "none");
        BindGrid();
        foreach (GridViewRow gvrow in GridIndicatorEntry.Rows)
        {
            CheckBox chk = (CheckBox)gvrow.FindControl("chkIndicator");
            if (chk != null)
            {
                chk.Checked = false;
            }
        }
    }
    /// <summary>
    /// Classes depend on the teacher, so they are rebound. The lower lists are not reset here.
    /// </summary>
    protected void ddlTeacher_SelectedIndexChanged(object sender, EventArgs e)
    {
        ddlClassBind();
    }
}
