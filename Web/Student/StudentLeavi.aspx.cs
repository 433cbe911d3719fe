/*
 * Runs a web page for issuing, editing, cancelling, readmitting and printing student leaving
 * certificates. Every read and write goes through one service client, as a stored-procedure name
 * plus a Hashtable of named parameters. Page_Load checks the session and sets five permission
 * flags in ViewState: all "True" for admins, looked up for the Student Leaving menu for users. It
 * then fills the lookup lists and the paged main grid. Add and edit share one popup form, and
 * btnSave's text ("Save" or "Update") decides which write runs. ViewState carries the page number,
 * record count, admission ID, branch and flags between postbacks, while Session supplies the user,
 * password and financial year.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Collections;
using CrystalDecisions.CrystalReports.Engine;

public partial class Student_StudentLeavi : Page
{
    private string printo = string.Empty;
    #region Protected Events
    /// <summary>
    /// Report file name under ~/crReports/Student/. GetCustomReportName sets it just before
    /// btnPrint_Click loads the file; each request starts with a new page instance, so it begins
    /// empty every time.
    /// </summary>
    string ReportName = string.Empty;
    /// <summary>
    /// One ReportDocument per page instance. btnPrint_Click loads and exports it, and
    /// CrystalReportViewer1_Unload closes and disposes it, then sets the field to null.
    /// </summary>
    ReportDocument rpt = new ReportDocument();

    /// <summary>
    /// Does setup only on the first GET; postbacks rely on ViewState and control state for the
    /// flags, lists and grid. A missing UserID in Session redirects to the login page with
    /// endResponse true, which ends the request.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                // Paging starts at 1, and BindMainGrid falls back to this stored value whenever
                // txtPageNo is blank or "0".
                ViewState["PageNumber"] = 1;
                // UserType is upper-cased before comparing, so "admin" and "Admin" both match. A
                // type other than ADMIN or USER sets no flags and binds nothing.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    // Admins get all five flags without a service call. Every handler later
                    // compares these strings to exactly "True".
                    ViewState["UADD"] = "True"; ViewState["UDELETE"] = "True"; ViewState["UEDIT"] = "True"; ViewState["UPRINT"] = "True"; ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    // Branches are bound before the main grid because BindMainGrid sends
                    // ddlSerachBranch.SelectedValue, which is only a branch ID once that list is
                    // filled.
                    BindReason(); BindGames(); BindActivity(); BindSubject(); BindBranch(); BindMainGrid();
                    // All three certificate dates default to today as dd/MM/yyyy text, which Save
                    // later sends unchanged.
                    txtIssueDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
                    txttcappliedDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
                    txtLeavingDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // Every path through CheckPermission writes UVIEW (from the lookup, or "False"
                    // on no row or an error), so the next line can read it.
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        BindReason(); BindGames(); BindActivity(); BindSubject(); BindBranch(); BindMainGrid();
                        txtIssueDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
                        txttcappliedDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
                        txtLeavingDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
                    }
                    else
                    {
                        // Users without view rights get only this popup; AllContent is not made
                        // visible here and no lists are bound.
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Student Not Bind !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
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
    #region Private Methods
    /// <summary>
    /// Asks USP_login for the current user's rights on the Student Leaving menu, sending the
    /// session user name and password. It copies the first row's five flag columns into ViewState
    /// as strings. No row, or any exception, sets all five to "False", so later checks deny by
    /// default; an exception also puts its message in lblMessage.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient dc = new WebService.SmsServicesClient();
            Hashtable htUsers = new Hashtable();
            DataTable dt = new DataTable();

            htUsers.Add("Identity", "CheckPermission");
            htUsers.Add("UserName", Session["UserName"]);
            htUsers.Add("Password", Session["Password"]);
            htUsers.Add("MenuName", "Student Leaving");

            dt = dc.GetTable("USP_login", htUsers);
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
            dc = null;
            htUsers = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Fills the leaving-reason list from the TCReason master and inserts a placeholder "Select"
    /// row with ID 0 at index 0. That first item becomes the default, and its value converts to 0
    /// when Save sends ReasonId.
    /// </summary>
    private void BindReason()
    {
        try
        {
            WebService.SmsServicesClient dc = new WebService.SmsServicesClient();
            Hashtable htUsers = new Hashtable();
            DataTable dt = new DataTable();

            htUsers.Add("Identity", "mstBindDD"); htUsers.Add("TableName", "TCReason");
            dt = dc.GetTable("Usp_MasterBindData", htUsers);
            // NewRow needs the returned table to already have FullName and ID columns. InsertAt
            // rather than Add puts the placeholder first.
            DataRow newRow = dt.NewRow(); newRow["FullName"] = "Select"; newRow["ID"] = "0"; dt.Rows.InsertAt(newRow, 0);
            ddlReason.DataSource = dt; ddlReason.DataTextField = "FullName"; ddlReason.DataValueField = "ID"; ddlReason.DataBind();

            dc = null;
            htUsers = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Binds the Games master to grdGames, with no placeholder. chkChildGames_CheckedChanged later
    /// reads that grid's checkboxes to build txtGames.
    /// </summary>
    private void BindGames()
    {
        try
        {
            WebService.SmsServicesClient dc = new WebService.SmsServicesClient();
            Hashtable htUsers = new Hashtable();
            DataTable dt = new DataTable();

            htUsers.Add("Identity", "mstBindDD"); htUsers.Add("TableName", "Games");
            dt = dc.GetTable("Usp_MasterBindData", htUsers);
            grdGames.DataSource = dt;
            grdGames.DataBind();

            dc = null;
            htUsers = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Binds the CurrActivity master to grdActivity. chkChildActivity_CheckedChanged reads that
    /// grid's checkboxes to build txtExtraAct.
    /// </summary>
    private void BindActivity()
    {
        try
        {
            WebService.SmsServicesClient dc = new WebService.SmsServicesClient();
            Hashtable htUsers = new Hashtable();
            DataTable dt = new DataTable();

            htUsers.Add("Identity", "mstBindDD"); htUsers.Add("TableName", "CurrActivity");
            dt = dc.GetTable("Usp_MasterBindData", htUsers);
            grdActivity.DataSource = dt;
            grdActivity.DataBind();

            dc = null;
            htUsers = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Binds subjects from a different procedure, USP_examBindData with Identity BindSubjectTc.
    /// Both chkChildSubject_CheckedChanged and btnAddSub_Click read the grid's ticked rows into
    /// txtSubjectStu.
    /// </summary>
    private void BindSubject()
    {
        try
        {
            WebService.SmsServicesClient dc = new WebService.SmsServicesClient();
            Hashtable htUsers = new Hashtable();
            DataTable dt = new DataTable();

            htUsers.Add("Identity", "BindSubjectTc");
            dt = dc.GetTable("USP_examBindData", htUsers);
            grdSubject.DataSource = dt;
            grdSubject.DataBind();

            dc = null;
            htUsers = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Loads one page of leaving records for the session financial year and the selected branch. It
    /// can narrow to cancelled records only, or to one admission number. The total shown comes from
    /// the count column of the first returned row, not from dt.Rows.Count, and is kept in ViewState
    /// for btnGo_Click and imgNext_Click. An empty result still rebinds the grid, so old rows
    /// disappear.
    /// </summary>
    private void BindMainGrid()
    {
        try
        {
            // Hides any earlier message before the grid is refreshed.
            lblMessage.Style.Add("display", "none");

            WebService.SmsServicesClient dc = new WebService.SmsServicesClient();
            Hashtable htUsers = new Hashtable();
            DataTable dt = new DataTable();

            htUsers.Add("Identity", "GridBind"); htUsers.Add("FY", Session["FY"]);
            htUsers.Add("BranchID", ddlSerachBranch.SelectedValue);
            // Cancel = 1 is sent only when the box is ticked; otherwise the parameter is left out
            // entirely.
            if (ChkTCCancleRecord.Checked)
            {
                htUsers.Add("Cancel", 1);
            }
            // A typed page number takes priority over the stored one; for example, txtPageNo "3"
            // with stored page 1 requests page 3. Non-numeric text throws in Convert.ToInt32, and
            // the catch reports it through ShowMessage.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                htUsers.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                htUsers.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }
            // The search text is trimmed and sent as AdmissionNo only when it is non-empty.
            if (txtSearch.Text != null && txtSearch.Text != string.Empty && txtSearch.Text != "")
            {
                htUsers.Add("AdmissionNo", txtSearch.Text.Trim());
            }
            dt = dc.GetTable("USP_tblStudentLeaving", htUsers);
            if (dt.Rows.Count > 0)
            {
                grdLeavingStudent.DataSource = dt;
                grdLeavingStudent.DataBind();
                // This is the total across all pages, not the number of rows on this page.
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                grdLeavingStudent.DataSource = dt;
                grdLeavingStudent.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }

            dc = null;
            htUsers = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Inserts a new leaving record from the popup form. GetExecuteQuery's return value picks the
    /// message: above 0 means saved, exactly 0 is shown as an existing TC number, and below 0 means
    /// not saved. AdmissionID, TCCharge, ReasonId and admitclassid go through Convert.ToInt32, so a
    /// blank TC charge or no loaded student throws. In that case only the exception message
    /// appears, in lblMessage.
    /// </summary>
    private void Save()
    {
        try
        {
            WebService.SmsServicesClient dc = new WebService.SmsServicesClient();
            Hashtable htUsers = new Hashtable();

            htUsers.Add("Identity", "Insert"); htUsers.Add("FY", Session["FY"]);
            htUsers.Add("TCno", txtTCno.Text);
            htUsers.Add("AdmissionID", Convert.ToInt32(lblAdmissionID.Text));
            // The three dates are sent as raw text: either the dd/MM/yyyy default or whatever the
            // user typed.
            htUsers.Add("IssueDate", txtIssueDate.Text);
            htUsers.Add("TcappliedDate", txttcappliedDate.Text);
            htUsers.Add("LeavingDate", txtLeavingDate.Text);
            htUsers.Add("FeesPaidUpto", txtFeePaid.Text);
            htUsers.Add("TCCharge", Convert.ToInt32(txtTCCharge.Text));
            htUsers.Add("WhetherQualified", ddlQualified.SelectedValue);
            htUsers.Add("ExamIN", ddlExamIn.SelectedValue);
            htUsers.Add("CurPrevClass", txtStudyingClass.Text);
            htUsers.Add("ToWhichClass", txtToClass.Text);
            htUsers.Add("ToWhichClassInwords", txtClassInWords.Text);
            htUsers.Add("Attendance", txtObtAttend.Text);
            htUsers.Add("MaxAttendance", txtMaxAttend.Text);
            htUsers.Add("Conduct", txtConduct.Text);
            htUsers.Add("Remarks", txtRemark.Text);
            // An unchosen reason sends the placeholder value 0 instead of failing the conversion;
            // the same holds for the admitted-class list below.
            htUsers.Add("ReasonId", Convert.ToInt32(ddlReason.SelectedValue));
            htUsers.Add("admitclassid", Convert.ToInt32(ddladmitclass.SelectedValue));

            htUsers.Add("SubjectStudied", txtSubjectStu.Text);
            htUsers.Add("GamesPlayed", txtGames.Text);
            htUsers.Add("ExtraCurricularActivities", txtExtraAct.Text);
            htUsers.Add("WhetherFailed", ddlWhetherfailed.SelectedValue);
            // FailCount is sent even while ddlCount is hidden, carrying whatever selection the
            // list holds.
            htUsers.Add("FailCount", ddlCount.SelectedValue);
            htUsers.Add("UserID", Session["Userid"].ToString());


            int i = dc.GetExecuteQuery("USP_tblStudentLeaving", htUsers);
            if (i > 0)
            {
                lblShowMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

            }
            else if (i == 0)
            {
                lblShowMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>TC No. already exists.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

            }
            else
            {
                lblShowMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Saved!!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

            }

            dc = null;
            htUsers = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Asks the procedure for the TC number to suggest for the loaded student's branch in the
    /// current year and writes it into txtTCno; a DBNull value becomes "1". An empty result leaves
    /// the box unchanged. It needs ViewState["Branchid"], which BindStudentInfo sets; while that is
    /// null, ToString throws and the message goes to ShowMessage.
    /// </summary>
    private void FillTCNo()
    {
        try
        {
            WebService.SmsServicesClient dc = new WebService.SmsServicesClient();
            Hashtable htUsers = new Hashtable();
            DataTable dt = new DataTable();

            htUsers.Add("FY", Session["FY"].ToString());
            htUsers.Add("Identity", "CheckTCNo");
            htUsers.Add("Branchid", ViewState["Branchid"].ToString());
            dt = dc.GetTable("USP_tblStudentLeaving", htUsers);
            if (dt.Rows.Count > 0)
            {
                if (dt.Rows[0]["TCno"] != null && dt.Rows[0]["TCno"] != DBNull.Value)
                {
                    txtTCno.Text = dt.Rows[0]["TCno"].ToString();
                }
                else if (dt.Rows[0]["TCno"] == DBNull.Value)
                {
                    txtTCno.Text = "1";
                }
                else if (txtTCno.Text == null)
                {
                    txtTCno.Text = "1";
                }
            }
            dc = null;
            htUsers = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    #endregion
    #region Protected Events
    /// <summary>
    /// Resets to page 1 and clears the typed page number, so the new search loads its first page
    /// through the stored value.
    /// </summary>
    protected void ImgSearch_Click(object sender, ImageClickEventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;

        BindMainGrid();
        lblMessage.Style.Add("display", "none");
    }
    /// <summary>
    /// Opens the popup (light plus the fade overlay) in add mode, but only with UADD rights. It
    /// re-enables the admission search, hides the fail-count list and the readmit button shown in
    /// edit mode, and refills the admitted-class list. The button text is not changed here;
    /// imgClose_Click is what sets it back to "Save" after an edit.
    /// </summary>
    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "none");
        lblShowMessage.Style.Add("display", "none");

        if (ViewState["UADD"].ToString() == "True")
        {
            btnSearch.Enabled = true;
            txtAdmissionNo.Enabled = true;
            ddlCount.Visible = false;
            BindAdmitclass();
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            btnReadmit.Visible = false;
        }
        else
        {
            lblMessage.Style.Add("display", "block");
            lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    /// <summary>
    /// First step of adding a certificate. TCCHKFY returns the financial year the admission number
    /// belongs to, and the add continues to checkExistingtc only when that year equals the session
    /// year. No row means the admission number was not found for that lookup.
    /// </summary>
    protected void btnSearchStudent_Click(object sender, EventArgs e)
    {

        lblMessage.Style.Add("display", "none");
        lblShowMessage.Style.Add("display", "none");
        WebService.SmsServicesClient dc = new WebService.SmsServicesClient();
        Hashtable htUsers = new Hashtable();
        DataTable dt = new DataTable();

        htUsers.Add("Identity", "TCCHKFY"); htUsers.Add("FY", Session["FY"].ToString());
        htUsers.Add("AdmissionNo", txtAdmissionNo.Text);
        dt = dc.GetTable("USP_tblStudentLeaving", htUsers);
        if (dt.Rows.Count > 0)
        {
            string admFY = dt.Rows[0]["FY"].ToString();
            string CurrFY = Session["FY"].ToString();
            // This is a plain string comparison, so any difference at all counts as a different
            // year, and the alert names the student's year.
            if (CurrFY == admFY)
            {
                checkExistingtc();
            }
            else
            {
                ShowMessage("You can not create  TC in this  FY as this student  currently in  " + admFY + " Session");
            }
        }
        else
        {
            ShowMessage("Incorrect Admission NO");
        }
        dc = null;
        htUsers = null;
        dt = null;
    }
    /// <summary>
    /// Stops a second certificate for the same admission number. Any row from CheckExistingTC shows
    /// an alert; only zero rows goes on to load the student into the form.
    /// </summary>
    private void checkExistingtc()
    {
        try
        {
            WebService.SmsServicesClient dc = new WebService.SmsServicesClient();
            Hashtable htUsers = new Hashtable();
            DataTable dt = new DataTable();

            htUsers.Add("Identity", "CheckExistingTC"); htUsers.Add("AdmissionNo", txtAdmissionNo.Text);

            dt = dc.GetTable("USP_tblStudentLeaving", htUsers);
            if (dt.Rows.Count > 0)
            {
                ShowMessage("Already exists in leaving students.");
            }
            else if (dt.Rows.Count == 0)
            {

                BindStudentInfo(txtAdmissionNo.Text);
            }
            dc = null;
            htUsers = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Refills the admitted-class list for the session year and the current lblAdmissionID, with a
    /// "Select"/0 placeholder at index 0. Callers such as GetData and BindStudentInfo set
    /// lblAdmissionID before calling it. The text field is bound as "class" while the placeholder
    /// writes "Class"; DataTable column lookup falls back to a case-insensitive match, so both name
    /// the same column.
    /// </summary>
    private void BindAdmitclass()
    {
        WebService.SmsServicesClient dc = new WebService.SmsServicesClient();
        Hashtable htUsers = new Hashtable();
        DataTable dt = new DataTable();

        htUsers.Add("Identity", "BindClass"); htUsers.Add("FY", Session["FY"]);
        htUsers.Add("Admissionid ", lblAdmissionID.Text);
        dt = dc.GetTable("USP_SearchAdmission", htUsers);
        DataRow newRow = dt.NewRow(); newRow["Class"] = "Select"; newRow["ID"] = "0"; dt.Rows.InsertAt(newRow, 0);
        ddladmitclass.DataSource = dt; ddladmitclass.DataTextField = "class"; ddladmitclass.DataValueField = "ID"; ddladmitclass.DataBind();
        dc = null;
        htUsers = null;
        dt = null;
    }
    /// <summary>
    /// Fills the form from an admission number. Table 0 holds the student row and table 1 the fee
    /// months; an empty table 1 clears the fee box. The order inside matters: the branch is stored
    /// for FillTCNo, a TC number is suggested, and the class list is rebound before the student's
    /// admitted class is selected. Selecting first would be lost in the rebind. Any exception shows
    /// the same "No fee paid" alert.
    /// </summary>
    private void BindStudentInfo(string ADMNO)
    {
        try
        {
            WebService.SmsServicesClient dc = new WebService.SmsServicesClient();
            Hashtable htUsers = new Hashtable();
            DataSet ds = new DataSet();

            htUsers.Add("FY", Session["FY"]); htUsers.Add("AdmissionNo ", ADMNO);
            htUsers.Add("Identity", "SearchStudent");
            ds = dc.GetDataset("USP_SearchAdmission", htUsers);
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    lblName.Text = ds.Tables[0].Rows[0]["StudentName"].ToString();
                    txtStudyingClass.Text = ds.Tables[0].Rows[0]["Class"].ToString();
                    // The target class starts out equal to the current class.
                    txtToClass.Text = ds.Tables[0].Rows[0]["Class"].ToString();
                    lblAdmissionID.Text = ds.Tables[0].Rows[0]["ID"].ToString();
                    ViewState["Branchid"] = ds.Tables[0].Rows[0]["BranchID"].ToString();
                    FillTCNo();
                    BindAdmitclass();
                    // Setting a value that is not in the freshly bound list throws
                    // ArgumentOutOfRangeException. The catch then reports it, and the fields below
                    // stay unfilled.
                    ddladmitclass.SelectedValue = ds.Tables[0].Rows[0]["admitclass"].ToString();

                    lblClass.Text = ds.Tables[0].Rows[0]["Class"].ToString();
                    lblSec.Text = ds.Tables[0].Rows[0]["Section"].ToString();
                    lblRollNo.Text = ds.Tables[0].Rows[0]["RollNo"].ToString();
                    txtStudyingClass.Text = ds.Tables[0].Rows[0]["Class"].ToString();
                    txtClassInWords.Text = ds.Tables[0].Rows[0]["ClassInWords"].ToString();
                    txtSubjectStu.Text = Convert.ToString(ds.Tables[0].Rows[0]["SubjectsStudied"]);
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        txtFeePaid.Text = ds.Tables[1].Rows[0]["FeeMonths"].ToString();
                    }
                    else
                    {
                        txtFeePaid.Text = "";
                    }
                }
                else
                {
                    ShowMessage("Record Not Exists");
                }
            }

            dc = null;
            htUsers = null;
            ds = null;
        }
        catch (Exception)
        {
            ShowMessage("No fee paid");
        }
    }
    /// <summary>
    /// Chooses insert or update from the button text, which GetData sets to "Update" and
    /// imgClose_Click sets back to "Save", together with the matching UADD or UEDIT flag. Any other
    /// combination shows Permission Denied. A missing user or year in Session redirects with
    /// endResponse false, so the request finishes but skips the else branch.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        if (Session["UserID"] == null || Session["Fy"] == null)
        {
            Response.Redirect("~/Login.aspx", false);
        }
        else
        {
            lblShowMessage.Style.Add("display", "block");
            try
            {

                // Before inserting, ChkBookIssue must return no rows for this admission ID and
                // year; any row blocks the save with the return-book message.
                if (btnSave.Text == "Save" && ViewState["UADD"].ToString() == "True")
                {
                    WebService.SmsServicesClient dc = new WebService.SmsServicesClient();
                    Hashtable htUsers = new Hashtable();
                    DataTable dt = new DataTable();

                    htUsers.Add("Identity", "ChkBookIssue"); htUsers.Add("FY", Session["FY"]);
                    htUsers.Add("AdmissionID", Convert.ToInt32(lblAdmissionID.Text));
                    dt = dc.GetTable("USP_tblStudentLeaving", htUsers);
                    if (dt.Rows.Count > 0)
                    {
                        lblShowMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Please Return Book First !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                    else
                    {
                        Save();
                    }
                    dc = null;
                    htUsers = null;
                    dt = null;

                }
                else if (btnSave.Text == "Update" && ViewState["UEDIT"].ToString() == "True")
                {
                    // The update sends the same fields as Save under Identity Update, with
                    // AdmissionID and FY identifying the record.
                    lblShowMessage.Style.Add("display", "block");
                    WebService.SmsServicesClient dc = new WebService.SmsServicesClient();
                    Hashtable htUsers = new Hashtable();
                    htUsers.Add("Identity", "Update"); htUsers.Add("FY", Session["FY"]);
                    htUsers.Add("TCno", txtTCno.Text);
                    htUsers.Add("AdmissionID", Convert.ToInt32(lblAdmissionID.Text));

                    htUsers.Add("IssueDate", txtIssueDate.Text);
                    htUsers.Add("TcappliedDate", txttcappliedDate.Text);
                    htUsers.Add("LeavingDate", txtLeavingDate.Text);

                    htUsers.Add("FeesPaidUpto", txtFeePaid.Text);
                    htUsers.Add("TCCharge", Convert.ToInt32(txtTCCharge.Text));
                    htUsers.Add("WhetherQualified", ddlQualified.SelectedItem.Text);
                    htUsers.Add("ExamIN", ddlExamIn.SelectedValue);
                    htUsers.Add("CurPrevClass", txtStudyingClass.Text);
                    htUsers.Add("ToWhichClass", txtToClass.Text);
                    htUsers.Add("ToWhichClassInwords", txtClassInWords.Text);
                    htUsers.Add("Attendance", txtObtAttend.Text);
                    htUsers.Add("MaxAttendance", txtMaxAttend.Text);
                    htUsers.Add("Conduct", txtConduct.Text);
                    htUsers.Add("Remarks", txtRemark.Text);
                    htUsers.Add("ReasonId", Convert.ToInt32(ddlReason.SelectedValue));
                    htUsers.Add("admitclassid", Convert.ToInt32(ddladmitclass.SelectedValue));

                    htUsers.Add("SubjectStudied", txtSubjectStu.Text);
                    htUsers.Add("GamesPlayed", txtGames.Text);
                    htUsers.Add("ExtraCurricularActivities", txtExtraAct.Text);
                    htUsers.Add("WhetherFailed", ddlWhetherfailed.SelectedValue);
                    htUsers.Add("FailCount", ddlCount.SelectedValue);
                    htUsers.Add("UserID", Session["Userid"].ToString());



                    int i = dc.GetExecuteQuery("USP_tblStudentLeaving", htUsers);
                    // Unlike Save, a result of zero or below is reported simply as not updated.
                    if (i > 0)
                    {
                        lblShowMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

                    }
                    else
                    {
                        lblShowMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Updated!!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                    dc = null;
                    htUsers = null;
                }
                else
                {
                    lblShowMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
            catch (Exception ex)
            {
                ShowMessage(ex.Message);
            }
        }
    }
    /// <summary>
    /// Handles the grid's Edites and Deletes commands; CommandArgument carries the admission ID.
    /// Edit opens the popup, loads the record through GetData, and stores the ID in ViewState for
    /// btnReadmitStudent_Click. It then locks the admission number box and both search buttons, and
    /// shows the readmit button. Rights for an edit are checked only when btnSave_Click runs the
    /// update.
    /// </summary>
    protected void grdLeavingStudent_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edites")
        {
            lblMessage.Style.Add("display", "none");
            lblShowMessage.Style.Add("display", "none");
            string i = e.CommandArgument.ToString();
            ViewState["ID"] = i;
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");

            GetData(Convert.ToInt32(i));

            // Runs after GetData has set ddlWhetherfailed, so the fail count shows only for
            // records saved with "Yes".
            if (ddlWhetherfailed.SelectedValue == "Yes")
            {
                ddlCount.Visible = true;
            }
            else
            {
                ddlCount.Visible = false;
            }
            BindMainGrid();
            btnSearch.Enabled = false;
            txtAdmissionNo.Enabled = false;
            btnSearchStudent.Enabled = false;
            btnReadmit.Visible = true;
        }
        if (e.CommandName == "Deletes")
        {
            lblMessage.Style.Add("display", "none");
            lblShowMessage.Style.Add("display", "none");
            // Delete requires UDELETE. Delete() already rebinds the grid on success, and this line
            // rebinds it once more.
            if (ViewState["UDELETE"].ToString() == "True")
            {
                string i = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(i));
                BindMainGrid();
            }
            else
            {
                lblMessage.Style.Add("display", "block");
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }
    /// <summary>
    /// Loads an existing certificate by admission ID and year into every form field and switches
    /// btnSave to "Update". lblAdmissionID is set first because BindAdmitclass reads it, and the
    /// admitted class is selected after that rebind. FailCount goes through FindByValue, so an
    /// unknown value keeps the current selection. The other SelectedValue assignments throw on an
    /// unknown value; the catch then stops the load before the button text changes.
    /// </summary>
    private void GetData(int AID)
    {
        try
        {
            WebService.SmsServicesClient dc = new WebService.SmsServicesClient();
            Hashtable htUsers = new Hashtable();
            DataTable dt = new DataTable();

            htUsers.Add("Identity", "GetData"); htUsers.Add("AdmissionID", AID);
            htUsers.Add("FY", Session["FY"]);
            dt = dc.GetTable("USP_tblStudentLeaving", htUsers);
            if (dt.Rows.Count > 0)
            {
                lblAdmissionID.Text = dt.Rows[0]["AdmissionID"].ToString();
                BindAdmitclass();
                txtAdmissionNo.Text = dt.Rows[0]["AdmissionNo"].ToString();
                lblName.Text = dt.Rows[0]["StudentName"].ToString();
                lblClass.Text = dt.Rows[0]["Class"].ToString();
                lblSec.Text = dt.Rows[0]["Section"].ToString();
                lblRollNo.Text = dt.Rows[0]["RollNo"].ToString();
                txtStudyingClass.Text = dt.Rows[0]["CurPrevClass"].ToString(); txtToClass.Text = dt.Rows[0]["ToWhichClass"].ToString();
                txtClassInWords.Text = dt.Rows[0]["ToWhichClassInwords"].ToString();
                txtIssueDate.Text = dt.Rows[0]["IssueDate"].ToString();
                txttcappliedDate.Text = dt.Rows[0]["TcappliedDate"].ToString();
                txtLeavingDate.Text = dt.Rows[0]["LeavingDate"].ToString();
                txtObtAttend.Text = dt.Rows[0]["Attendance"].ToString(); txtMaxAttend.Text = dt.Rows[0]["MaxAttendance"].ToString();
                txtFeePaid.Text = dt.Rows[0]["FeesPaidUpto"].ToString(); txtTCCharge.Text = dt.Rows[0]["TCCharge"].ToString();
                txtTCno.Text = dt.Rows[0]["TCno"].ToString();
                ddlExamIn.SelectedValue = dt.Rows[0]["ExamIn"].ToString();
                ddlQualified.SelectedValue = dt.Rows[0]["WhetherQualified"].ToString();
                ddladmitclass.SelectedValue = dt.Rows[0]["admitclass"].ToString();
                txtConduct.Text = dt.Rows[0]["Conduct"].ToString(); txtRemark.Text = dt.Rows[0]["Remarks"].ToString();
                ddlReason.SelectedValue = dt.Rows[0]["ReasonId"].ToString();
                txtSubjectStu.Text = dt.Rows[0]["SubjectStudied"].ToString();
                ddladmitclass.SelectedValue = dt.Rows[0]["admitclass"].ToString();
                txtGames.Text = dt.Rows[0]["GamesPlayed"].ToString();
                txtExtraAct.Text = dt.Rows[0]["ExtraCurricularActivities"].ToString();
                ddlWhetherfailed.SelectedValue = dt.Rows[0]["WhetherFailed"].ToString();
                ListItem failItem = ddlCount.Items.FindByValue(dt.Rows[0]["FailCount"].ToString());
                if (failItem != null) ddlCount.SelectedValue = failItem.Value;
                btnSave.Text = "Update";
            }
            dc = null;
            htUsers = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Deletes the leaving record for the admission ID in the current year. On a positive result it
    /// alerts and refreshes the grid; zero gives a not-deleted alert, and a negative result shows
    /// nothing.
    /// </summary>
    private void Delete(int AID)
    {
        try
        {
            WebService.SmsServicesClient dc = new WebService.SmsServicesClient();
            Hashtable htUsers = new Hashtable();

            htUsers.Add("Identity", "Delete"); htUsers.Add("FY", Session["FY"]);
            htUsers.Add("AdmissionID", AID);
            int i = dc.GetExecuteQuery("USP_tblStudentLeaving", htUsers);
            if (i > 0)
            {
                ShowMessage("Record Deleted Successfully");
                BindMainGrid();
            }
            else if (i == 0)
            {
                ShowMessage("Record not deleted");
            }
            dc = null;
            htUsers = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Closing the popup clears the form and sets the button back to "Save", so the next open is in
    /// add mode. It also refreshes the grid and hides the popup and overlay.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        Clear();
        btnSave.Text = "Save";
        BindMainGrid();
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
    }
    /// <summary>
    /// Rebuilds txtExtraAct from scratch on every tick change by appending each checked row's label
    /// followed by ", ". For example, checked rows Music and Art give "Music, Art, ", keeping the
    /// trailing separator.
    /// </summary>
    protected void chkChildActivity_CheckedChanged(object sender, EventArgs e)
    {
        lblShowMessage.Style.Add("display", "none");
        txtExtraAct.Text = string.Empty;
        foreach (GridViewRow row in grdActivity.Rows)
        {
            // Rows[row.RowIndex] is the loop's own row. FindControl looks up the templated
            // checkbox and label by ID in the first cell.
            CheckBox chkChildActivity = (CheckBox)grdActivity.Rows[row.RowIndex].Cells[0].FindControl("chkChildActivity");
            Label lblActivity = (Label)grdActivity.Rows[row.RowIndex].Cells[0].FindControl("lblActivityInGrid");
            if (chkChildActivity.Checked)
            {
                txtExtraAct.Text = txtExtraAct.Text + lblActivity.Text + ", ";
            }
        }
    }
    /// <summary>
    /// Same rebuild as the activity handler, over grdGames into txtGames.
    /// </summary>
    protected void chkChildGames_CheckedChanged(object sender, EventArgs e)
    {
        txtGames.Text = string.Empty;
        lblShowMessage.Style.Add("display", "none");
        foreach (GridViewRow row in grdGames.Rows)
        {
            CheckBox chkChildGames = (CheckBox)grdGames.Rows[row.RowIndex].Cells[0].FindControl("chkChildGames");
            Label lblGames = (Label)grdGames.Rows[row.RowIndex].Cells[0].FindControl("lblGamesInGrid");
            if (chkChildGames.Checked)
            {
                txtGames.Text = txtGames.Text + lblGames.Text + ", ";
            }
        }
    }
    /// <summary>
    /// Same rebuild over grdSubject into txtSubjectStu; btnAddSub_Click does the identical work
    /// from a button.
    /// </summary>
    protected void chkChildSubject_CheckedChanged(object sender, EventArgs e)
    {
        txtSubjectStu.Text = string.Empty;
        lblShowMessage.Style.Add("display", "none");
        foreach (GridViewRow row in grdSubject.Rows)
        {
            CheckBox chkChildSubject = (CheckBox)grdSubject.Rows[row.RowIndex].Cells[0].FindControl("chkChildSubject");
            Label lblSubject = (Label)grdSubject.Rows[row.RowIndex].Cells[0].FindControl("lblSubjectInGrid");
            if (chkChildSubject.Checked)
            {
                txtSubjectStu.Text = txtSubjectStu.Text + lblSubject.Text + ", ";
            }
        }
    }
    /// <summary>
    /// Needs UPRINT. It resolves the report file through GetCustomReportName, which reads
    /// lblAdmissionID, so the form must hold a loaded student. It then fetches a 13-table DataSet
    /// for the TC number. Errors land in lblShowMessage in red.
    /// </summary>
    protected void btnPrint_Click(object sender, EventArgs e)
    {
        try
        {
            if (ViewState["UPRINT"].ToString() == "True")
            {
                GetCustomReportName("TC");
                WebService.SmsServicesClient dc = new WebService.SmsServicesClient();
                Hashtable htUsers = new Hashtable();
                DataSet ds = new DataSet();

                htUsers.Add("Identity", "TCPrint"); htUsers.Add("FY", Session["FY"]);
                htUsers.Add("TCno", txtTCno.Text);
                ds = dc.GetDataset("USP_tblStudentLeaving", htUsers);

                // Renames the tables by position to the names the report's tables are matched on
                // in SetDataSource. The procedure's result-set order therefore has to stay as
                // listed.
                ds.Tables[0].TableName = "TCReason"; ds.Tables[1].TableName = "PELDERIX_mstBranchPrintDetails";
                ds.Tables[2].TableName = "PELDERIX_tblAdmission"; ds.Tables[3].TableName = "PELDERIX_tblStudentLeaving";
                ds.Tables[4].TableName = "PELDERIX_mstBranch"; ds.Tables[5].TableName = "ConcCategory"; ds.Tables[6].TableName = "Nationality";
                ds.Tables[7].TableName = "PELDERIX_tblAdmissionSessionDetails"; ds.Tables[8].TableName = "Category"; ds.Tables[9].TableName = "AdmitClass";
                ds.Tables[10].TableName = "CurrClass"; ds.Tables[11].TableName = "PELDERIX_tblStudentDocument"; ds.Tables[12].TableName = "Pelderix_mstmasters";

                rpt.Load(Server.MapPath("~/crReports/Student/" + ReportName));
                rpt.SetDataSource(ds);
                // false means the PDF is sent inline rather than as an attachment. The file name
                // replaces slashes in the TC number, so "12/A" becomes LeavingCertificate_12_A.
                rpt.ExportToHttpResponse(CrystalDecisions.Shared.ExportFormatType.PortableDocFormat, Response, false, "LeavingCertificate_" + txtTCno.Text.Replace("/", "_"));

                dc = null;
                htUsers = null;
                ds = null;
            }
            else
            {
                lblShowMessage.Style.Add("Display", "block");
                lblShowMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblShowMessage.ForeColor = System.Drawing.Color.Red;
            lblShowMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Looks up the report file for a short name and the student's admission ID in
    /// USP_mstCustomReports. ReportName is set only when the first row's CRPName is non-empty;
    /// otherwise the field keeps its current value. A blank admission ID throws in the conversion
    /// and is reported through ShowMessage.
    /// </summary>
    private void GetCustomReportName(string ShortName)
    {
        try
        {
            WebService.SmsServicesClient dc = new WebService.SmsServicesClient();
            Hashtable htUsers = new Hashtable();
            DataTable dt = new DataTable();

            htUsers.Add("Identity", "GetReportNameByAdmnID");
            htUsers.Add("ShortName", ShortName);
            htUsers.Add("AdmissionID", Convert.ToInt32(lblAdmissionID.Text));
            dt = dc.GetTable("USP_mstCustomReports", htUsers);
            if (dt.Rows.Count > 0 && dt.Rows[0]["CRPName"].ToString() != null && dt.Rows[0]["CRPName"].ToString() != "")
            {
                ReportName = dt.Rows[0]["CRPName"].ToString();
            }

            dc = null;
            htUsers = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Fills the student search popup for the session year. The admission-number box is sent as
    /// Search and the second box as SearchMob, each only when non-empty, so with both blank only
    /// the year is sent. Both branches bind the same way, so an empty result clears the grid.
    /// </summary>
    private void BindgrdShowAllStudent()
    {
        try
        {
            WebService.SmsServicesClient dc = new WebService.SmsServicesClient();
            Hashtable htUsers = new Hashtable();
            DataTable dt = new DataTable();

            htUsers.Add("Identity", "SearchAllStudent"); htUsers.Add("FY", Session["FY"]);
            if (txtSearchAdmnNo.Text != null && txtSearchAdmnNo.Text != string.Empty && txtSearchAdmnNo.Text != "")
            {
                htUsers.Add("Search", txtSearchAdmnNo.Text);
            }
            if (txtSarchFatherName.Text != null && txtSarchFatherName.Text != string.Empty && txtSarchFatherName.Text != "")
            {
                htUsers.Add("SearchMob", txtSarchFatherName.Text);
            }
            dt = dc.GetTable("USP_masterBindData", htUsers);
            if (dt.Rows.Count > 0)
            {
                grdShowAllStudent.DataSource = dt;
                grdShowAllStudent.DataBind();
            }
            else
            {
                grdShowAllStudent.DataSource = dt;
                grdShowAllStudent.DataBind();
            }
            dc = null;
            htUsers = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Jumps to a typed page if it lies within the page count: the stored total divided by 10,
    /// rounded up. For example, 45 records give ceiling(4.5) = 5, so page 5 loads and page 6 is
    /// ignored with no message. Non-numeric text throws in Convert.ToInt32, and its message goes to
    /// lblMessage.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "none");
        lblShowMessage.Style.Add("display", "none");
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                double dRecord = Convert.ToDouble(ViewState["CountRecord"]) / 10;
                double dpagenumber = Math.Ceiling(dRecord);
                if (dpagenumber >= Convert.ToInt32(txtPageNo.Text))
                {
                    lblMessage.Style.Add("display", "block");
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    BindMainGrid();
                }
            }
            else
            {
                lblMessage.Style.Add("display", "block");
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Steps back one page but never below 1. The typed page is cleared so BindMainGrid uses the
    /// stored number.
    /// </summary>
    protected void imgPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblMessage.Style.Add("display", "none");
        lblShowMessage.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                BindMainGrid();
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Divides the stored total by the current page number and moves forward only when the
    /// rounded-up quotient exceeds 10. With 45 records, page 1 gives 45 and page 4 gives
    /// ceiling(11.25) = 12, so both advance; page 5 gives 9 and stays.
    /// </summary>
    protected void imgNext_Click(object sender, ImageClickEventArgs e)
    {
        lblMessage.Style.Add("display", "none");
        lblShowMessage.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;

            double dRecord = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
            double dpagenumber = Math.Ceiling(dRecord);
            if (dpagenumber > 10)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
                BindMainGrid();
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Clears the form, then asks again for a suggested TC number. FillTCNo uses the branch left in
    /// ViewState by the last loaded student, because Clear does not reset it.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        Clear();
        FillTCNo();
    }
    /// <summary>
    /// Resets the popup form. Labels go back to their caption text, dates to today, other boxes to
    /// empty, and lists lose any explicit selection. The admission search is re-enabled, and every
    /// checkbox in the subject, games and activity grids is unticked. btnSave.Text,
    /// ViewState["Branchid"] and ViewState["ID"] are left as they are.
    /// </summary>
    private void Clear()
    {
        lblAdmissionID.Text = string.Empty; lblClass.Text = "Class"; lblName.Text = "Name"; lblSec.Text = "Section"; lblRollNo.Text = "Roll No";
        txtAdmissionNo.Text = string.Empty;
        txtIssueDate.Text = DateTime.Now.ToString("dd/MM/yyyy"); txttcappliedDate.Text = DateTime.Now.ToString("dd/MM/yyyy"); txtLeavingDate.Text = DateTime.Now.ToString("dd/MM/yyyy"); txtFeePaid.Text = string.Empty; txtTCCharge.Text = string.Empty;
        txtTCno.Text = string.Empty;
        txtObtAttend.Text = string.Empty; txtMaxAttend.Text = string.Empty;
        txtConduct.Text = string.Empty; txtRemark.Text = string.Empty; txtSubjectStu.Text = string.Empty; txtGames.Text = string.Empty; txtExtraAct.Text = string.Empty;
        txtToClass.Text = string.Empty; txtStudyingClass.Text = string.Empty; txtClassInWords.Text = string.Empty;
        ddlQualified.SelectedIndex = -1; ddlReason.SelectedIndex = -1; ddlExamIn.SelectedIndex = -1;
        lblShowMessage.Style.Add("display", "none");
        // Runs after lblAdmissionID has been emptied, so the class list is fetched with a blank
        // admission ID.
        BindAdmitclass();
        btnSearch.Enabled = true;
        txtAdmissionNo.Enabled = true;
        btnSearchStudent.Enabled = true;
        ddlWhetherfailed.SelectedIndex = -1;
        ddlCount.SelectedIndex = -1;
        foreach (GridViewRow row in grdSubject.Rows)
        {
            CheckBox chkChildSubject = (CheckBox)grdSubject.Rows[row.RowIndex].Cells[0].FindControl("chkChildSubject");
            chkChildSubject.Checked = false;
        }
        foreach (GridViewRow row in grdGames.Rows)
        {
            CheckBox chkChildGames = (CheckBox)grdGames.Rows[row.RowIndex].Cells[0].FindControl("chkChildGames");
            chkChildGames.Checked = false;
        }
        foreach (GridViewRow row in grdActivity.Rows)
        {
            CheckBox chkChildActivity = (CheckBox)grdActivity.Rows[row.RowIndex].Cells[0].FindControl("chkChildActivity");
            chkChildActivity.Checked = false;
        }

    }
    /// <summary>
    /// Shows msg as a browser alert through a startup script. JavaScriptStringEncode escapes quotes
    /// and line breaks, so the text cannot end the string literal early. Because the key
    /// "Confirmation" is fixed, only the first message registered in a request is emitted; later
    /// ones with the same type and key are ignored.
    /// </summary>
    private void ShowMessage(string msg)
    {
        string script = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", script, true);
    }
    /// <summary>
    /// Closes and disposes the ReportDocument and clears the field, so rpt is null for the rest of
    /// this page instance.
    /// </summary>
    protected void CrystalReportViewer1_Unload(object sender, EventArgs e)
    {
        rpt.Close(); rpt.Clone(); rpt.Dispose(); rpt = null; GC.Collect(); GC.WaitForPendingFinalizers();
    }
    /// <summary>
    /// Opens the student search popup (Div1) over the fade overlay, with an empty result grid and
    /// cleared search boxes.
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        Div1.Style.Add("display", "block");
        fade.Style.Add("display", "block");
        grdShowAllStudent.DataSource = null;
        grdShowAllStudent.DataBind();
        txtSearchAdmnNo.Text = string.Empty;
        txtSarchFatherName.Text = string.Empty;
    }
    /// <summary>
    /// Closes only the search popup and returns to the certificate popup. The fade overlay stays
    /// visible because that popup is still open.
    /// </summary>
    protected void ImgCloseDiv_Click(object sender, ImageClickEventArgs e)
    {
        fade.Style.Add("display", "block");
        Div1.Style.Add("display", "none");
        light.Style.Add("display", "block");
    }
    protected void imgbtnSearchAdmnoNo_Click(object sender, ImageClickEventArgs e)
    {
        BindgrdShowAllStudent();
    }
    /// <summary>
    /// Picks a student from the search grid. If several rows are ticked, the last one wins; with
    /// none ticked, txtAdmissionNo keeps its old value. The student then loads directly through
    /// BindStudentInfo, without the year and existing-certificate lookups that
    /// btnSearchStudent_Click makes.
    /// </summary>
    protected void chk_CheckedChanged(object sender, EventArgs e)
    {
        fade.Style.Add("display", "none");
        Div1.Style.Add("display", "none"); ;
        foreach (GridViewRow row in grdShowAllStudent.Rows)
        {
            CheckBox chk = (CheckBox)grdShowAllStudent.Rows[row.RowIndex].Cells[0].FindControl("chk");
            Label lblAdmissionNo = (Label)grdShowAllStudent.Rows[row.RowIndex].Cells[0].FindControl("lblAdmissionNo");
            if (chk.Checked)
            {
                txtAdmissionNo.Text = lblAdmissionNo.Text;
            }
        }
        BindStudentInfo(txtAdmissionNo.Text);
        grdShowAllStudent.DataSource = null;
        grdShowAllStudent.DataBind();
        txtSearchAdmnNo.Text = string.Empty;
    }
    /// <summary>
    /// On a DropDownList, Text returns the selected value, so this shows the fail count only for
    /// "Yes", the same rule used when a record is opened.
    /// </summary>
    protected void ddlWhetherfailed_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblShowMessage.Style.Add("display", "none");
        if (ddlWhetherfailed.Text == "Yes")
        {
            ddlCount.Visible = true;
        }
        else
        {
            ddlCount.Visible = false;
        }
    }
    protected void btnAddSub_Click(object sender, EventArgs e)
    {
        txtSubjectStu.Text = string.Empty;
        lblShowMessage.Style.Add("display", "none");
        foreach (GridViewRow row in grdSubject.Rows)
        {
            CheckBox chkChildSubject = (CheckBox)grdSubject.Rows[row.RowIndex].Cells[0].FindControl("chkChildSubject");
            Label lblSubject = (Label)grdSubject.Rows[row.RowIndex].Cells[0].FindControl("lblSubjectInGrid");
            if (chkChildSubject.Checked)
            {
                txtSubjectStu.Text = txtSubjectStu.Text + lblSubject.Text + ", ";
            }
        }


    }
    /// <summary>
    /// A branch change goes back to page 1 and clears the typed page, as a new search does.
    /// </summary>
    protected void ddlSerachBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        lblShowMessage.Style.Add("display", "none");
        BindMainGrid();
    }
    /// <summary>
    /// Fills the branch filter with the branches for the user and year, with no placeholder. The
    /// first branch is therefore selected by default, and BindMainGrid sends a real branch ID
    /// whenever any branch exists.
    /// </summary>
    private void BindBranch()
    {
        try
        {
            WebService.SmsServicesClient dc = new WebService.SmsServicesClient();
            Hashtable htUsers = new Hashtable(); DataTable dt = new DataTable();
            htUsers.Add("Identity", "BindBranch");
            htUsers.Add("UserID", Session["Userid"].ToString());
            htUsers.Add("FY", Session["FY"].ToString());
            dt = dc.GetTable("Usp_MasterBindData", htUsers);
            ddlSerachBranch.DataTextField = "ShortCode"; ddlSerachBranch.DataValueField = "ID";
            ddlSerachBranch.DataSource = dt;
            ddlSerachBranch.DataBind(); dc = null; htUsers = null; dt = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Shows the readmit popup; the button is visible only after a record is opened for edit.
    /// </summary>
    protected void btnReadmit_Click(object sender, EventArgs e)
    {
        POPReadmitForm.Style.Add("display", "block");
    }
    protected void ImgClosePortlet_Click(object sender, ImageClickEventArgs e)
    {
        POPReadmitForm.Style.Add("display", "none");
    }
    /// <summary>
    /// Readmits the student of the record opened in edit mode. ViewState["ID"] holds the admission
    /// ID stored by the Edites command and is sent with the readmit date and remarks. It requires
    /// UADD rather than UEDIT. A result above 0 shows success in lblShowReadmitMsg and refreshes
    /// the grid; zero or below shows failure.
    /// </summary>
    protected void btnReadmitStudent_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");

        if (ViewState["UADD"].ToString() == "True")
        {
            WebService.SmsServicesClient dc = new WebService.SmsServicesClient();
            Hashtable htUsers = new Hashtable();

            htUsers.Add("FY", Session["FY"]);
            htUsers.Add("AdmissionID", ViewState["ID"]);
            htUsers.Add("ReadmitTCDate", txtReadmitDate.Text);
            htUsers.Add("Remarks", txtCancelRemarks.Text);
            htUsers.Add("Identity", "ReadmitAdmission");

            int i = dc.GetExecuteQuery("USP_tblStudentLeaving", htUsers);

            if (i > 0)
            {
                lblShowReadmitMsg.ForeColor = System.Drawing.Color.Green;

                lblShowReadmitMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>This Student is Readmit</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                BindMainGrid();
            }
            else
            {
                lblShowReadmitMsg.ForeColor = System.Drawing.Color.Red;
                lblShowReadmitMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>This Student is not Readmit</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        else
        {
            lblShowReadmitMsg.ForeColor = System.Drawing.Color.Red;
            lblShowReadmitMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }

    }
    /// <summary>
    /// Switches the grid between all and cancelled-only records. Unlike a branch change, the
    /// current page number is kept.
    /// </summary>
    protected void ChkTCCancleRecord_CheckedChanged(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "none");
        BindMainGrid();
    }
    #endregion





}
