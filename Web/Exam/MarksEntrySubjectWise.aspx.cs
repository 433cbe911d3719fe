/*
 * Runs a marks entry page: the user picks a branch, teacher, class-section, exam group, unit and
 * student, then enters theory and practical marks for each subject in a grid and saves, updates or
 * deletes them. Every read and write goes through WebService.SmsServicesClient with a Hashtable of
 * named parameters, and the Identity entry in that table chooses the action inside a stored
 * procedure. Permission flags are worked out once on the first request and kept in ViewState as
 * the strings True or False, and the later button handlers read them. The dropdowns form a
 * cascade: each selection change clears the controls below it and rebinds the next list from the
 * current selections, so each handler needs the lists above it to already hold values. The save
 * button's caption also acts as the switch between save and update mode.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Drawing;

public partial class Exam_MarksEntrySubjectWise : System.Web.UI.Page
{
    /// <summary>
    /// Running sum of the counts returned by each per-row save call in the current request. A new
    /// page instance is created for each request, so this starts at zero every time.
    /// </summary>
    private int Total;
    /// <summary>
    /// Count returned by the most recent per-row save call. The success message after a save or
    /// update looks only at this last value: if rows A and B are saved in that order, only B's
    /// result decides the message. If no row has text, no call runs and this stays zero.
    /// </summary>
    private int i;

    /// <summary>
    /// Binding and permission lookup run only on the first request; postbacks rely on the flags and
    /// lists carried in ViewState. If the session has no Userid, the user is redirected and the
    /// rest of the request is ended.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["Userid"] != null)
        {
            if (!IsPostBack)
            {
                // Admins get every flag set without a lookup. For any user type other than ADMIN
                // or USER, no flag is set and no list is bound.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    // Order matters here. Branches must be bound before teachers because BindEmp
                    // reads the selected branch, and BindEmp binds the class list that the group
                    // and student loaders read, but only when it finds teachers.
                    ddlBindBranch();
                    BindEmp();
                    BindExamClassGroupID();
                    // At this point the class list holds either nothing or the Select row with
                    // value 0, and neither contains a hyphen. The two student loaders therefore
                    // stop at Substring and leave the roll list unbound, while the group loader
                    // clears its list.
                    BindDDLStudentwithleaving();
                    BindDDLStudent();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // Loads this user's flags from the login procedure; UVIEW decides whether the
                    // page content is shown at all.
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        ddlBindBranch();
                        BindEmp();
                        BindExamClassGroupID();
                        BindDDLStudentwithleaving();
                        BindDDLStudent();
                    }
                    else
                    {
                        // Hides the whole content panel and shows a permission-denied popup in its
                        // place.
                        AllContent.Visible = false;
                        lblContentMessage.Text = "<div class='overlay8'><div id='fadeandscale_Error8' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose8 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
            }
        }
        else
        {
            Response.Redirect("~/Admission.aspx", true);
        }
    }
    /// <summary>
    /// Looks up the permission row for the menu entry named here, using the session's user name and
    /// password. The first returned row supplies the five flags as text. If no row comes back or
    /// the service call throws, every flag is set to False, so later checks against "True" refuse
    /// the action.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
           
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            Hashtable htbl = new Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();

            htbl.Add("Identity", "CheckPermission");
            htbl.Add("UserName", Session["UserName"]);
            htbl.Add("Password", Session["Password"]);
            htbl.Add("MenuName", "Enter Marks(Subject)");
           

            // Column values are copied as text, so a flag must read exactly True for the later
            // string comparisons to pass.
            dt = objService.GetTable("USP_login", htbl);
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

            objService = null;
            htbl = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            // The exception text goes into the message label rather than into an alert.
            lblmsg.Text = ex.Message;
        }
        }

    #region Methods

    /// <summary>
    /// Binds branches for the signed-in user and financial year, showing ShortCode and keeping ID
    /// as the value. No Select row is added, so the first branch becomes selected and the teacher
    /// list bound next is filtered by it. When nothing comes back, the list is left as it was.
    /// </summary>
    private void ddlBindBranch()
    {
        try
        {
           

            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            Hashtable htbl = new Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();
            htbl.Add("Identity", "BindBranch");
            htbl.Add("UserID", Session["Userid"].ToString());
            htbl.Add("FY", Session["FY"].ToString());
            dt = objService.GetTable("USP_masterBindData", htbl);
            if (dt.Rows.Count > 0)
            {
                ddlBranch.DataSource = dt;
                ddlBranch.DataTextField = "ShortCode";
                ddlBranch.DataValueField = "ID";
               
                ddlBranch.DataBind();

                objService = null;
                htbl = null;
                dt = null;

            }

        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }

    }
 /// <summary>
 /// Loads teachers for the selected branch; the user type and user id are passed so the procedure
 /// can narrow the list. Only admins get a leading Select row with ID 0, so for other users the
 /// first listed teacher is selected straight away. Class binding is chained from here and runs
 /// only when teachers were found.
 /// </summary>
 private void BindEmp()
    {
    
        

        
        try
        {
            
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable htbl = new Hashtable();

            System.Data.DataTable dt = new System.Data.DataTable();

            // Convert.ToInt32 on an empty branch selection throws a FormatException, which the
            // catch shows as an alert.
            htbl.Add("BranchID", Convert.ToInt32(ddlBranch.SelectedValue));
          
            htbl.Add("UserType", Session["UserType"].ToString());
            htbl.Add("EmpId", Session["Userid"]);

            htbl.Add("Identity", "BindEmpID");

            dt = obj.GetTable("USP_mstExamTeacherSubject", htbl);
            if (dt.Rows.Count > 0)
            {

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
                ddlClassBind();
            }
            else
            {
                ddlTeacher.DataSource = null;
                ddlTeacher.DataBind();
                
              
            }
            obj = null;
            htbl = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }

    }
    /// <summary>
    /// Binds class-section entries for the session year and selected branch, and always puts a
    /// Select row with ID 0 first, even when the table is empty. The value bound from ID is read
    /// elsewhere as classid-sectionid and split at the first hyphen, so the Select row's value 0
    /// never passes that split.
    /// </summary>
    private void ddlClassBind()
    {
        try
        {
            
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            Hashtable htbl = new Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();
            htbl.Add("Identity", "GetClass");
            htbl.Add("FY", Session["FY"].ToString());
            htbl.Add("BranchID", Convert.ToInt32(ddlBranch.SelectedValue));
            dt = objService.GetTable("USP_mstClass", htbl);
            DataRow dr = dt.NewRow();
            dr["class"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);

            ddlClass.DataSource = dt;
            ddlClass.DataTextField = "class";
            ddlClass.DataValueField = "ID";
            ddlClass.DataBind();


            objService = null;
            htbl = null;
            dt = null;

        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Splits the class value at its first hyphen and loads the exam class groups for that class
    /// and section pair in the session year. If there is no hyphen, as with the Select row, the
    /// group list is emptied and no call is made. No Select row is added, so the first group
    /// returned becomes the selection that ddlBindUnit reads.
    /// </summary>
    private void BindExamClassGroupID()
    {
        
        try
        {
           

            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            Hashtable htbl = new Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();

            htbl.Add("Identity", "mstExamGroup");
            int pos = ddlClass.SelectedValue.IndexOf('-');
            if (pos < 0)
            {
                ddlClassGroup.Items.Clear();
                return;
            }
            // With the value 12-3, pos is 2, so Substring(0, 2) gives 12 and Substring(3) gives 3.
            // A value with more hyphens keeps the extra ones in the section text, and
            // Convert.ToInt32 then throws.
            string classid = ddlClass.SelectedValue.Substring(0, pos);
            string sectionid = ddlClass.SelectedValue.Substring(pos + 1);
            htbl.Add("ClassID", Convert.ToInt32(classid));
            htbl.Add("SectionID", Convert.ToInt32(sectionid));
            htbl.Add("FY", Session["FY"].ToString());

            dt = objService.GetTable("USP_tblExamMarksEntry_New", htbl);
           
            DataRow dr = dt.NewRow();

            ddlClassGroup.DataTextField = "FullName";
            ddlClassGroup.DataValueField = "ID";
            ddlClassGroup.DataSource = dt;
            ddlClassGroup.DataBind();


            objService = null;
            htbl = null;
            dt = null;

        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Loads the units of the selected exam group for the year, behind a Select row with ID 0. The
    /// save button is reset to Save, so a freshly loaded unit list always starts in save mode.
    /// </summary>
    private void ddlBindUnit()
    {
        try
        {
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            Hashtable htbl = new Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();

            // An empty group list makes this conversion throw; the error shows as an alert and the
            // unit list is left unchanged.
            htbl.Add("ExamClassGroupID", Convert.ToInt32(ddlClassGroup.SelectedValue));
            htbl.Add("FY", Session["FY"]);
            htbl.Add("Identity", "BindUnitEP");
            dt = objService.GetTable("USP_mstExamUnit_New", htbl);
            DataRow dr = dt.NewRow();

            dr["UnitName"] = "Select";
            dr["ID"] = "0";

            dt.Rows.InsertAt(dr, 0);

            ddlUnit.DataTextField = "UnitName";
            ddlUnit.DataValueField = "ID";
            ddlUnit.DataSource = dt;
            ddlUnit.DataBind();

            objService = null;
            htbl = null;
            dt = null;

            btnSave.Text = "Save";

        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Binds the current students of the selected branch and class-section, showing StudentName and
    /// keeping AdmissionID as the value. There is no Select row, so the first student is chosen at
    /// once. There is no hyphen check here, so a class value without one makes Substring throw and
    /// the catch shows the error.
    /// </summary>
    private void ddlRollNoBind()
    {
        try
        {
           

            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            Hashtable htbl = new Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();

            htbl.Add("Identity", "DDLStudent");
            htbl.Add("FY", Session["FY"]);
            htbl.Add("BranchID", ddlBranch.SelectedValue);
            int pos = ddlClass.SelectedValue.IndexOf('-');
            string classid = ddlClass.SelectedValue.Substring(0, pos);
            string sectionid = ddlClass.SelectedValue.Substring(pos + 1);
            htbl.Add("ClassID", Convert.ToInt32(classid));
            htbl.Add("SectionID", Convert.ToInt32(sectionid));
            dt = objService.GetTable("Usp_MasterBindData", htbl);

            ddlRollNo.DataSource = dt;
            ddlRollNo.DataTextField = "StudentName";
            ddlRollNo.DataValueField = "AdmissionID";
            ddlRollNo.DataBind();

            objService = null;
            htbl = null;
            dt = null;

            btnSave.Text = "Save";

        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Fetches the student record for a roll number in the selected class-section and shows the
    /// name, admission number and admission id in labels. The roll number is taken from the text of
    /// the selected roll list item and must parse as an integer. Only the first row is read; an
    /// empty result throws on Rows[0] and is reported through the alert.
    /// </summary>
    private void GetStdName()
    {
        try
        {
            
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            Hashtable htbl = new Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();

            htbl.Add("Identity", "GetDataByRollno");
            htbl.Add("BranchID", ddlBranch.SelectedValue);
            htbl.Add("FY", Session["FY"]);
            int pos = ddlClass.SelectedValue.IndexOf('-');
            string classid = ddlClass.SelectedValue.Substring(0, pos);
            string sectionid = ddlClass.SelectedValue.Substring(pos + 1);
            htbl.Add("ClassID", Convert.ToInt32(classid));
            htbl.Add("SectionID", Convert.ToInt32(sectionid));
            htbl.Add("RollNo", Convert.ToInt32(ddlRollNo.SelectedItem.Text));
            dt = objService.GetTable("USP_tblExamIndicatorEntry", htbl);
            DataRow dr = dt.NewRow();

            lblName.ForeColor = System.Drawing.Color.Green;
            lblAdmissionNo.ForeColor = System.Drawing.Color.Green;

            lblStdName.Text = dt.Rows[0]["StudentName"].ToString();

            lblAdmNo.Text = dt.Rows[0]["AdmissionNo"].ToString();

            lblAdmissionID.Text = dt.Rows[0]["AdmissionID"].ToString();
            lblAdmissionNo.DataBind();

            objService = null;
            htbl = null;
            dt = null;

        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Fills the marks grid with the subjects for the chosen teacher, student, exam group and unit,
    /// and shows the row count. The student, group and unit ids are converted to integers first, so
    /// an empty selection in any of them throws, shows as an alert and leaves the grid as it was.
    /// The first data key of each grid row is later read as the subject id when saving or deleting.
    /// </summary>
    private void ddlBindSubject()
    {
        try
        {
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            Hashtable htbl = new Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();

            htbl.Add("FY", Session["FY"]);
          
            ddlTeacher.SelectedValue.ToString();
            htbl.Add("UserId", ddlTeacher.SelectedValue);
            htbl.Add("Admissionid", Convert.ToInt32(ddlRollNo.SelectedValue));
            htbl.Add("ExamClassGroupID", Convert.ToInt32(ddlClassGroup.SelectedValue));
            htbl.Add("UnitID", Convert.ToInt32(ddlUnit.SelectedValue));
            htbl.Add("Identity", "GridBindSubject");

            dt = objService.GetTable("USP_tblExamMarksEntry_New", htbl);
            GridMarksEnrty.DataSource = dt;
            GridMarksEnrty.DataBind();
            lblRecordCount.Text = dt.Rows.Count.ToString();

            objService = null;
            htbl = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Takes the same selections as ddlBindSubject but uses the view identity and converts the
    /// teacher id to an integer, so it loads the marks already stored for that selection.
    /// btnView_Click and btnDelete_Click use it to show saved marks.
    /// </summary>
    private void ddlBindSubjectView()
    {
        try
        {
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            Hashtable htbl = new Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();


            htbl.Add("UserId", Convert.ToInt32(ddlTeacher.SelectedValue));
           
            htbl.Add("FY", Session["FY"]);
            htbl.Add("Admissionid", Convert.ToInt32(ddlRollNo.SelectedValue));
            htbl.Add("ExamClassGroupID", Convert.ToInt32(ddlClassGroup.SelectedValue));
            htbl.Add("UnitID", Convert.ToInt32(ddlUnit.SelectedValue));
            htbl.Add("Identity", "GridBindSubjectView");

            dt = objService.GetTable("USP_tblExamMarksEntry_New", htbl);
            GridMarksEnrty.DataSource = dt;
            GridMarksEnrty.DataBind();
            lblRecordCount.Text = dt.Rows.Count.ToString();
            objService = null;
            htbl = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    #endregion

    #region Events

    /// <summary>
    /// Saves or updates marks row by row. The button caption picks the mode: Save needs the add
    /// flag, Update needs the edit flag, and any other combination shows a denial. Each grid row
    /// makes its own service call, and rows with both textboxes empty are skipped. When the last
    /// executed call returns a positive count, report card generation runs for the whole class
    /// group.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        
       lblmsg.Style.Add("display", "block");

        try
        {
           
            // The ViewState flags are strings compared exactly with True; a flag that was never
            // set throws here, and the catch shows that as an alert.
            if (btnSave.Text == "Save" && ViewState["UADD"].ToString() == "True")
            {

               

                foreach (GridViewRow GVRow in GridMarksEnrty.Rows)
                {
                   

                    WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
                    Hashtable htbl = new Hashtable();

                    htbl.Add("FY", Session["FY"].ToString());
                    htbl.Add("FYID", Session["ID"]);
                    htbl.Add("AdmissionID", Convert.ToInt32(ddlRollNo.SelectedValue));
                    // Values[0] of the row's data keys is the subject id. The subject, unit,
                    // teacher and student ids go with every row so the procedure can identify the
                    // record.
                    htbl.Add("SubjectID", Convert.ToInt32(GridMarksEnrty.DataKeys[GVRow.RowIndex].Values[0].ToString()));
                    htbl.Add("UnitID", Convert.ToInt32(ddlUnit.SelectedValue));
                    htbl.Add("UserID", Convert.ToInt32(ddlTeacher.SelectedValue));
                    TextBox txtTHObtMarks = (TextBox)GVRow.FindControl("txtTHObtMarks");
                    TextBox txtPRObtMarks = (TextBox)GVRow.FindControl("txtPRObtMarks");
                    // Theory-side normalization: ab, Ab and aB become AB, and ml, Ml and mL become
                    // ML, so the code is stored in upper case. When theory is AB or ML and
                    // practical was left blank, practical is set to 0. For example, a row with
                    // theory ab and an empty practical box is sent as TMarks AB and PMarks 0.
                    if ((txtTHObtMarks.Text != null && txtTHObtMarks.Text != "") || (txtPRObtMarks.Text != null && txtPRObtMarks.Text != ""))
                    {
                        if (txtTHObtMarks.Text == "ab" || txtTHObtMarks.Text == "Ab" || txtTHObtMarks.Text == "aB")
                        {
                            txtTHObtMarks.Text = "AB";
                        }
                        if (txtTHObtMarks.Text == "ml" || txtTHObtMarks.Text == "Ml" || txtTHObtMarks.Text == "mL")
                        {
                            txtTHObtMarks.Text = "ML";
                        }
                        htbl.Add("TMarks", txtTHObtMarks.Text);
                        if (txtTHObtMarks.Text == "AB" && txtPRObtMarks.Text == "")
                        {
                            txtPRObtMarks.Text = "0";
                        }
                        if (txtTHObtMarks.Text == "ML" && txtPRObtMarks.Text == "")
                        {
                            txtPRObtMarks.Text = "0";
                        }
                    }
                    // Practical-side normalization runs after the theory block, so a 0 filled in
                    // above is already there when PMarks is added. Both mark keys are added
                    // whenever either box has text, so an empty box is sent as an empty string.
                    if ((txtTHObtMarks.Text != null && txtTHObtMarks.Text != "") || (txtPRObtMarks.Text != null && txtPRObtMarks.Text != ""))
                    {
                        if (txtPRObtMarks.Text == "ab" || txtPRObtMarks.Text == "Ab" || txtPRObtMarks.Text == "aB")
                        {
                            txtPRObtMarks.Text = "AB";
                        }
                        if (txtPRObtMarks.Text == "ml" || txtPRObtMarks.Text == "mL" || txtPRObtMarks.Text == "Ml")
                        {
                            txtPRObtMarks.Text = "ML";
                        }
                        htbl.Add("PMarks",txtPRObtMarks.Text);
                    }

                    htbl.Add("Identity", "Insert");

                   
                    
                        // The call runs only for rows with at least one mark, using the same test
                        // as the two blocks above, so every Hashtable sent carries both mark keys.
                        if ((txtTHObtMarks.Text != null && txtTHObtMarks.Text != "") || (txtPRObtMarks.Text != null && txtPRObtMarks.Text != ""))
                        {
                           

                             i = objService.GetExecuteQuery("USP_tblExamMarksEntry_New", htbl);
                            Total = Total + i;
                        }
                        objService = null;
                        htbl = null;
                    }
                // The decision rests on i, which holds the count from the last executed row.
                if (i > 0)
                {
                   
                    lblmsg.Text = "<div class='overlay8'><div id='fadeandscale8' class='well'><h4>Record Saved Successfully</h4><button class='popupclose8 btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    

                    // The report card is rebuilt after marks change. If that call throws, the
                    // catch below shows an alert while the success text has already been set in
                    // the label.
                    GenerateReportCard();

                }
                else
                {
                    lblmsg.Text = "<div class='overlay8'><div id='fadeandscale_Error8' class='well'><h4>Record Not Saved !!</h4><button class='popupclose8 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
            else if (btnSave.Text == "Update" && ViewState["UEDIT"].ToString() == "True")
            {
                // Update mode repeats the save loop row by row, with the same normalization and
                // the same Insert identity, so the procedure receives identical parameters in both
                // modes. Only the permission flag and the message texts differ.
                lblmsg.Style.Add("display", "block");
                

                foreach (GridViewRow GVRow in GridMarksEnrty.Rows)
                {
                  

                    WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
                    Hashtable htbl = new Hashtable();

                    htbl.Add("FY", Session["FY"]);
                    htbl.Add("FYID", Session["ID"]);
                    htbl.Add("AdmissionID", Convert.ToInt32(ddlRollNo.SelectedValue));
                    htbl.Add("SubjectID", Convert.ToInt32(GridMarksEnrty.DataKeys[GVRow.RowIndex].Values[0].ToString()));
                    htbl.Add("UnitID", Convert.ToInt32(ddlUnit.SelectedValue));
                    htbl.Add("UserID", Convert.ToInt32(ddlTeacher.SelectedValue));
                    TextBox txtTHObtMarks = (TextBox)GVRow.FindControl("txtTHObtMarks");
                    TextBox txtPRObtMarks = (TextBox)GVRow.FindControl("txtPRObtMarks");
                    if ((txtTHObtMarks.Text != null && txtTHObtMarks.Text != "") || (txtPRObtMarks.Text != null && txtPRObtMarks.Text != ""))
                    {
                        if (txtTHObtMarks.Text == "ab" || txtTHObtMarks.Text == "Ab" || txtTHObtMarks.Text == "aB")
                        {
                            txtTHObtMarks.Text = "AB";
                        }
                        if (txtTHObtMarks.Text == "ml" || txtTHObtMarks.Text == "Ml" || txtTHObtMarks.Text == "mL")
                        {
                            txtTHObtMarks.Text = "ML";
                        }
                        htbl.Add("TMarks", txtTHObtMarks.Text);
                        if (txtTHObtMarks.Text == "AB" && txtPRObtMarks.Text == "")
                        {
                            txtPRObtMarks.Text = "0";
                        }
                        if (txtTHObtMarks.Text == "ML" && txtPRObtMarks.Text == "")
                        {
                            txtPRObtMarks.Text = "0";
                        }
                    }
                    if ((txtTHObtMarks.Text != null && txtTHObtMarks.Text != "") || (txtPRObtMarks.Text != null && txtPRObtMarks.Text != ""))
                    {
                        if (txtPRObtMarks.Text == "ab" || txtPRObtMarks.Text == "Ab" || txtPRObtMarks.Text == "aB")
                        {
                            txtPRObtMarks.Text = "AB";
                        }
                        if (txtPRObtMarks.Text == "ml" || txtPRObtMarks.Text == "mL" || txtPRObtMarks.Text == "Ml")
                        {
                            txtPRObtMarks.Text = "ML";
                        }
                        htbl.Add("PMarks", txtPRObtMarks.Text);
                    }

                    htbl.Add("Identity", "Insert");

                   
                    
                        if ((txtTHObtMarks.Text != null && txtTHObtMarks.Text != "") || (txtPRObtMarks.Text != null && txtPRObtMarks.Text != ""))
                        {
                           

                            i = objService.GetExecuteQuery("USP_tblExamMarksEntry_New", htbl);
                            Total = Total + i;
                        }
                        objService = null;
                        htbl = null;
                    }
                // As in save mode, the outcome depends only on the last executed row.
                if (i > 0)
                {
                    
                    lblmsg.Text = "<div class='overlay8'><div id='fadeandscale8' class='well'><h4>Record Updated Successfully</h4><button class='popupclose8 btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

                    GenerateReportCard();

                }
                else
                {
                    lblmsg.Text = "<div class='overlay8'><div id='fadeandscale_Error8' class='well'><h4>Record Not Updated</h4><button class='popupclose8 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
            else
            {
                lblmsg.Text = "<div class='overlay8'><div id='fadeandscale_Error8' class='well'><h4>Permission Denied...</h4><button class='popupclose8 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// When the delete flag is True, deletes the stored marks of every checked row for the selected
    /// student and unit, with one service call per row. count keeps only the last call's result, so
    /// the message reflects the last checked row. With no rows checked it stays 0 and the
    /// not-deleted message appears. On success the grid is reloaded in view mode to show what
    /// remains.
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        lblmsg.Style.Add("display", "block");

        try
        {
            if (ViewState["UDELETE"].ToString() == "True")
            {
                int count = 0;
                foreach (GridViewRow GVRow in GridMarksEnrty.Rows)
                {
                    CheckBox both = (CheckBox)GVRow.FindControl("chkMarksEntrySub");
                    if (both.Checked)
                    {
                        WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
                        Hashtable htbl = new Hashtable();

                        htbl.Add("FY", Session["FY"]);
                      
                        htbl.Add("AdmissionID", Convert.ToInt32(ddlRollNo.SelectedValue));
                        htbl.Add("SubjectID", Convert.ToInt32(GridMarksEnrty.DataKeys[GVRow.RowIndex].Values[0].ToString()));
                        htbl.Add("UnitID", Convert.ToInt32(ddlUnit.SelectedValue));
                        htbl.Add("Identity", "Delete");

                        // Each checked row replaces count rather than adding to it.
                        count = objService.GetExecuteQuery("USP_tblExamMarksEntry_New", htbl);

                        objService = null;
                        htbl = null;
                    }
                }
                    if (count > 0)
                    {
                        ddlBindSubjectView();
                        lblmsg.Text = "<div class='overlay8'><div id='fadeandscale8' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose8 btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

                    }
                    else
                    {
                        lblmsg.Text = "<div class='overlay8'><div id='fadeandscale_Error8' class='well'><h4>Record Not Deleted.</h4><button class='popupclose8 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
                else
                {
                    lblmsg.Text = "<div class='overlay8'><div id='fadeandscale_Error8' class='well'><h4>Permission Denied...</h4><button class='popupclose8 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
        
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Resets the selections below branch and teacher by calling clear.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        clear();
    }
    /// <summary>
    /// clear runs first, while the class list still belongs to the old branch. The class list is
    /// then rebound for the new branch with Select on top. The teacher list is left as it is.
    /// </summary>
    protected void ddlBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        clear();
        lblmsg.Text = string.Empty;
        ddlClassGroup.SelectedIndex = -1 ;
        ddlRollNo.SelectedIndex = -1;

        lblmsg.Style.Add("display", "none");

        ddlClassBind();
    }
    /// <summary>
    /// Rebinds classes for the current branch and resets everything below the teacher, emptying the
    /// grid and setting the record count to zero.
    /// </summary>
    protected void ddlTeacher_SelectedIndexChanged(object sender, EventArgs e)
    {

        ddlClassBind();
        ddlClassGroup.SelectedIndex = -1;
        ddlClass.SelectedIndex = -1;
        ddlRollNo.SelectedValue = null;
        ddlUnit.SelectedIndex = -1;

        GridMarksEnrty.DataSource = null;
        GridMarksEnrty.DataBind();

        lblmsg.Text = string.Empty;

        lblmsg.Style.Add("display", "none");
        lblRecordCount.Text = "0";
    }
    /// <summary>
    /// Reloads exam groups from the class value current at call time, deselects class, student and
    /// unit, empties the grid and puts the save button back into Save mode.
    /// </summary>
    private void clear()
    {
        BindExamClassGroupID();
        ddlClass.SelectedIndex = -1;
        ddlRollNo.SelectedIndex = -1;
        ddlUnit.SelectedIndex = -1;


        GridMarksEnrty.DataSource = null;
        GridMarksEnrty.DataBind();

        lblmsg.Text = string.Empty;

        lblmsg.Style.Add("display", "none");
        lblRecordCount.Text = "0";
        btnSave.Text = "Save";
    }
    /// <summary>
    /// Shows msg in a browser alert once the page loads. JavaScriptStringEncode escapes quotes and
    /// line breaks, so text such as it's stays inside the script string. Every call uses the same
    /// type and key, and ScriptManager registers a script only once per type and key. If several
    /// messages occur in one request, only the first alert appears.
    /// </summary>
    private void ShowMessage(string msg)
    {

        String cstext1 = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";

        ScriptManager.RegisterStartupScript(this, GetType(), "Confirmation", cstext1, true);

    }

    /// <summary>
    /// Resets the lower controls, reloads exam groups for the new class-section, then loads units
    /// for the first group, which becomes selected because the group list has no Select row. The
    /// roll list is only deselected here; students are bound when a unit is chosen.
    /// </summary>
    protected void ddlClass_SelectedIndexChanged(object sender, EventArgs e)
    {

        ddlClassGroup.SelectedIndex = -1;
        ddlRollNo.SelectedIndex = -1;
        ddlUnit.SelectedIndex = -1;


        GridMarksEnrty.DataSource = null;
        GridMarksEnrty.DataBind();

        lblmsg.Text = string.Empty;

        lblmsg.Style.Add("display", "none");
        lblRecordCount.Text = "0";
        BindExamClassGroupID();

        ddlBindUnit();
        ddlRollNo.SelectedIndex = -1;
    }

    /// <summary>
    /// Choosing a unit loads the current students, then loads the subject grid for whichever
    /// student is now first and selected, and puts the page back into Save mode.
    /// </summary>
    protected void ddlUnit_SelectedIndexChanged(object sender, EventArgs e)
    {
        GridMarksEnrty.DataSource = null;
        GridMarksEnrty.DataBind();
        lblRecordCount.Text = "0";
        lblmsg.Text = string.Empty;

        lblmsg.Style.Add("display", "none");
        ddlRollNoBind();
        ddlBindSubject();

        btnSave.Text = "Save";
    }
    /// <summary>
    /// Reloads the subject grid for the newly chosen student in Save mode; marks already typed into
    /// the grid are dropped by the rebind.
    /// </summary>
    protected void ddlRollNo_SelectedIndexChanged(object sender, EventArgs e)
    {
        
        ddlBindSubject();
        lblmsg.Text = string.Empty;

        lblmsg.Style.Add("display", "none");
        btnSave.Text = "Save";
    }
    /// <summary>
    /// Loads the stored marks for the current selection and switches the save button to Update, so
    /// the next save click takes the update branch and needs the edit flag.
    /// </summary>
    protected void btnView_Click(object sender, EventArgs e)
    {
        GridMarksEnrty.DataSource = null;
        GridMarksEnrty.DataBind();
        lblRecordCount.Text = "0";
        lblmsg.Text = string.Empty;
        lblmsg.Style.Add("display", "none");
        ddlBindSubjectView();
        btnSave.Text = "Update";
    }

    /// <summary>
    /// Validates a theory entry when its textbox posts back. The row's lblEnterMode sets the rule:
    /// G means the text must be a grade known for the selected exam group and branch, and M means
    /// it must be a number no greater than the row's theory maximum in lblTHCMM. AB, ML and NA in
    /// any case pass unchecked, and any other mode skips validation. A rejected entry is cleared,
    /// focused and reported by an alert.
    /// </summary>
    protected void txtTHObtMarks_TextChanged(object sender, EventArgs e)
    {
        try
        {
            TextBox btn = (TextBox)sender;
            // The NamingContainer of a control inside a GridView template is its GridViewRow,
            // which lets FindControl reach the other controls in the same row.
            GridViewRow GVRow = (GridViewRow)btn.NamingContainer;
            TextBox txtTHObtMarks = (TextBox)GVRow.FindControl("txtTHObtMarks");
            Label lblEnterMode = (Label)GVRow.FindControl("lblEnterMode");
            Label lblTHMaxMarks = (Label)GVRow.FindControl("lblTHCMM");

            if (lblEnterMode.Text == "G")
            {
                if (txtTHObtMarks.Text.ToUpper() != "AB" && txtTHObtMarks.Text.ToUpper() != "ML" && txtTHObtMarks.Text.ToUpper() != "NA")
                {
                   

                    WebService.SmsServicesClient objService = new WebService.SmsServicesClient();

                    Hashtable htbl = new Hashtable();
                    System.Data.DataTable dt = new System.Data.DataTable();

                    htbl.Add("FY", Session["FY"]);
                  
                    htbl.Add("ExamClassGroupID", ddlClassGroup.SelectedValue);
                    htbl.Add("BranchID", ddlBranch.SelectedValue);
                    htbl.Add("Grade", txtTHObtMarks.Text);
                    htbl.Add("Identity", "Gradechecknew ");
                    dt = objService.GetTable("USP_tblExamMarksEntry_New", htbl);
                    // An empty lookup result means the grade is unknown for this group and branch.
                    if (dt.Rows.Count <= 0)
                    {
                        txtTHObtMarks.Text = "";
                        txtTHObtMarks.Focus();
                        ShowMessage("Invalid Grade");
                    }
                    objService = null;
                    htbl = null;
                   
                }
            }
            else if (lblEnterMode.Text == "M")
            {
                if (txtTHObtMarks.Text.ToUpper() != "AB" && txtTHObtMarks.Text.ToUpper() != "ML" && txtTHObtMarks.Text.ToUpper() != "NA")
                {

                    double obtmark;
                    double maxmark;

                    // With a maximum of 80, an entry of 85 is cleared and 80 is kept. Text that
                    // does not parse, including an empty box, is cleared with the null-value
                    // message.
                    if (double.TryParse(txtTHObtMarks.Text, out obtmark) && double.TryParse(lblTHMaxMarks.Text, out maxmark))
                    {
                        if (obtmark > maxmark)
                        {
                            txtTHObtMarks.Text = "";
                            txtTHObtMarks.Focus();
                            ShowMessage("Invalid  Marks");
                        }


                    }
                    else
                    {
                        txtTHObtMarks.Text = "";
                        txtTHObtMarks.Focus();
                        ShowMessage("Invalid OR Null  Value  Not Allowed");
                    }

                }
            }
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Applies the same checks to the practical entry, comparing against lblPRCMM. Unlike the
    /// theory handler, the grade branch returns as soon as a grade is rejected.
    /// </summary>
    protected void txtPRObtMarks_TextChanged(object sender, EventArgs e)
    {
        try
        {
            TextBox btn = (TextBox)sender;
            GridViewRow GVRow = (GridViewRow)btn.NamingContainer;
            TextBox txtPRObtMarks = (TextBox)GVRow.FindControl("txtPRObtMarks");
            Label lblEnterMode = (Label)GVRow.FindControl("lblEnterMode");
            Label lblTHMaxMarks = (Label)GVRow.FindControl("lblPRCMM");

            if (lblEnterMode.Text == "G")
            {
                if (txtPRObtMarks.Text.ToUpper() != "AB" && txtPRObtMarks.Text.ToUpper() != "ML" && txtPRObtMarks.Text.ToUpper() != "NA")
                {

                   

                    WebService.SmsServicesClient objService = new WebService.SmsServicesClient();

                    Hashtable htbl = new Hashtable();
                    System.Data.DataTable dt = new System.Data.DataTable();

                    htbl.Add("FY", Session["FY"]);
                    
                    htbl.Add("ExamClassGroupID", ddlClassGroup.SelectedValue);
                    htbl.Add("BranchID", ddlBranch.SelectedValue);
                    htbl.Add("Grade", txtPRObtMarks.Text);
                    htbl.Add("Identity", "Gradechecknew ");
                    dt = objService.GetTable("USP_tblExamMarksEntry_New", htbl);
                    if (dt.Rows.Count <= 0)
                    {
                        txtPRObtMarks.Text = "";
                        txtPRObtMarks.Focus();
                        ShowMessage("Invalid Grade");
                        return;
                    }
                    objService = null;
                    htbl = null;
                   
                }
            }
            else if (lblEnterMode.Text == "M")
            {
                if (txtPRObtMarks.Text.ToUpper() != "AB" && txtPRObtMarks.Text.ToUpper() != "ML" && txtPRObtMarks.Text.ToUpper() != "NA")
                {
                    double obtmark;
                    double maxmark;

                    if (double.TryParse(txtPRObtMarks.Text, out obtmark) && double.TryParse(lblTHMaxMarks.Text, out maxmark))
                    {
                        if (obtmark > maxmark)
                        {
                            txtPRObtMarks.Text = "";
                            txtPRObtMarks.Focus();
                            ShowMessage("Invalid  Marks");
                        }


                    }
                    else
                    {
                        txtPRObtMarks.Text = "";
                        txtPRObtMarks.Focus();
                        ShowMessage("Invalid OR Null  Value  Not Allowed");
                    }

                }
            }
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Binds the student list with the leaving-student identity, so students who have left are
    /// included, using the same class-section split as the other student loaders. Any exception,
    /// including one from a class value without a hyphen, is caught with no message and the list
    /// stays as it was.
    /// </summary>
    private void BindDDLStudentwithleaving()
    {
        

        try
        {
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            Hashtable htbl = new Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();

            htbl.Add("Identity", "DDLStudentwithLeaving");
            htbl.Add("FY", Session["FY"]);
            htbl.Add("BranchID", ddlBranch.SelectedValue);
            int pos = ddlClass.SelectedValue.IndexOf('-');
            string classid = ddlClass.SelectedValue.Substring(0, pos);
            string sectionid = ddlClass.SelectedValue.Substring(pos + 1);
            htbl.Add("ClassID", Convert.ToInt32(classid));
            htbl.Add("SectionID", Convert.ToInt32(sectionid));
            dt = objService.GetTable("Usp_MasterBindData", htbl);

            ddlRollNo.DataSource = dt;
            ddlRollNo.DataTextField = "StudentName";
            ddlRollNo.DataValueField = "AdmissionID";
            ddlRollNo.DataBind();
            objService = null;
            htbl = null;
            dt = null;



        }
        catch (Exception ex)
        {

        }
    }
    /// <summary>
    /// Switches the student list between including and excluding students who have left, then
    /// reloads the subject grid for whichever student is now selected.
    /// </summary>
    protected void chkleaving_CheckedChanged(object sender, EventArgs e)
    {
        if (chkleaving.Checked)
        {
            BindDDLStudentwithleaving();
            ddlBindSubject();
        }
        else if (!chkleaving.Checked)
        {
            BindDDLStudent();
            ddlBindSubject();
        }
    }
    /// <summary>
    /// Binds current students only, with the DDLStudent identity. It sends the same parameters as
    /// ddlRollNoBind, but errors are caught with no message and the save caption is not changed.
    /// </summary>
    private void BindDDLStudent()
    {
       

        try
        {
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            Hashtable htbl = new Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();

            htbl.Add("Identity", "DDLStudent");
            htbl.Add("FY", Session["FY"]);
            htbl.Add("BranchID", ddlBranch.SelectedValue);
            int pos = ddlClass.SelectedValue.IndexOf('-');
            string classid = ddlClass.SelectedValue.Substring(0, pos);
            string sectionid = ddlClass.SelectedValue.Substring(pos + 1);
            htbl.Add("ClassID", Convert.ToInt32(classid));
            htbl.Add("SectionID", Convert.ToInt32(sectionid));
            dt = objService.GetTable("Usp_MasterBindData", htbl);

            ddlRollNo.DataSource = dt;
            ddlRollNo.DataTextField = "StudentName";
            ddlRollNo.DataValueField = "AdmissionID";
            ddlRollNo.DataBind();
            objService = null;
            htbl = null;
            dt = null;



        }
        catch (Exception ex)
        {

        }
    }

    /// <summary>
    /// Asks the service to build report card data for the whole selected class-section and exam
    /// group in the session year; the returned table is not read. It has no try block of its own,
    /// so a failure reaches the caller's catch, which in btnSave_Click shows it as an alert.
    /// </summary>
    protected void GenerateReportCard()
    {

        WebService.SmsServicesClient objService = new WebService.SmsServicesClient();

        Hashtable htbl = new Hashtable();
        System.Data.DataTable dt = new System.Data.DataTable();

        htbl.Add("Identity", "GenerateReportcard");
        htbl.Add("FY", Session["FY"]);
        htbl.Add("BranchID", ddlBranch.SelectedValue);
        int pos = ddlClass.SelectedValue.IndexOf('-');
        string classid = ddlClass.SelectedValue.Substring(0, pos);
        string sectionid = ddlClass.SelectedValue.Substring(pos + 1);
        htbl.Add("ClassID", Convert.ToInt32(classid));
        htbl.Add("SectionID", Convert.ToInt32(sectionid));
        htbl.Add("FYID", Session["ID"]);
        htbl.Add("ExamClassGroupID", ddlClassGroup.SelectedValue);

        objService.GetTable("USP_tblExamMarksEntry_New", htbl);

        objService = null;
        htbl = null;
    }

    #endregion


}
