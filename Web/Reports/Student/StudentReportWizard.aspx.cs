/*
 * Drives a student-report selection page: on first load it checks the session and the user's
 * rights, then fills the branch, class, section, class-group, staff, subject and export-field
 * lists from stored procedures through SmsServicesClient. The radio-button handlers show or hide
 * the filter controls each report needs. The class-group and criterion lists rebind the lists that
 * depend on them when they change. The ticked rows of the class and section grids are collected
 * into comma-separated ID strings, kept in fields that last only for the current request.
 */
using System;
using System.Data;
using System.Web.UI;
using WebService;
using System.Collections;
using System.Web.UI.WebControls;
using System.Web.Script.Serialization;
using System.Web;

public partial class Reports_Student_StudentReportWizard : System.Web.UI.Page
{
    /// <summary>
    /// Comma-separated ID lists filled by the IsSelected... methods. They are empty until those
    /// run, and they start empty again on each request because a new page instance serves every
    /// postback.
    /// </summary>
    string IsCheckedClassesVal = string.Empty, IsCheckedSectionVal = string.Empty, IsCheckedSectionClassWiseVal = string.Empty;

    /// <summary>
    /// Report by class and section over a date range: shows the branch and both date boxes, hides
    /// every other filter and unchecks rbReg.
    /// </summary>
    protected void rbclassSec_CheckedChanged(object sender, System.EventArgs e)
    {
        rbWOFY.Visible = false;
        rbOFY.Visible = false;
        lblWOFY.Visible = false;
        lblOFY.Visible = false;
        lblCriteria1.Visible = false;
        ddlCriteria1.Visible = false;
        lblFilter1.Visible = false;
        ddlFilter1.Visible = false;
        lblFromDate.Visible = true;
        txtFromDate.Visible = true;
        lblToDate.Visible = true;
        txtToDate.Visible = true;
        rbDropout.Visible = false;
        rbLeaving.Visible = false;
        rbCancel.Visible = false;
        rbFront.Visible = false;
        rbBack.Visible = false;
        lblAdmissionNo.Visible = false;
        txtAdmissionNo.Visible = false;
        lblEmp.Visible = false;
        ddlEmployee.Visible = false;
        ddlBranch.Visible = true;
        lblBranch.Visible = true;
        rbListOne.Visible = false;
        rbListTwo.Visible = false;
        chkCancel.Visible = false;
        chkDropout.Visible = false;
        chkLeaving.Visible = false;
        chkNormal.Visible = false;
        lblchkFromdate.Visible = false;
        chkFromdate.Visible = false;
        chkissueDatewise.Visible = false;
        chkLeavingDatewise.Visible = false;
        rbReg.Checked = false;

    }
    
    protected void ddlClassGroup_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            // The "Select" row that BindSelectList puts first has value 0, so choosing it shows
            // all of the branch's classes instead of one group's.
            if (ddlClassGroup.SelectedValue == "0")
            {
                BindClass();

            }
            else
            {
                SmsServicesClient objDb = new SmsServicesClient();
                Hashtable htIn = new Hashtable();
                DataTable dtBindClass = new DataTable();
                htIn.Add("Identity", "mstBindClassGroupWise");
                htIn.Add("BranchID", ddlBranch.SelectedValue);
                htIn.Add("ClassGroupID", ddlClassGroup.SelectedValue);

                // Same procedure as BindClass, narrowed to the group. Rebinding recreates the grid
                // rows, so classes ticked before the change come back unticked.
                dtBindClass = objDb.GetTable("Usp_MasterBindData", htIn);
                grdClass.DataSource = dtBindClass;
                grdClass.DataBind();
                objDb = null;
                htIn = null;
                dtBindClass = null;

            }
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

            /// <summary>
            /// Subject-wise attendance takes a date range, one admission number and a subject.
            /// </summary>
            protected void rbSubjectWiseAtt_CheckedChanged(object sender, System.EventArgs e)
            {
                rbWOFY.Visible = false;
                // Restores the caption that rbExpiredCertificate_CheckedChanged replaces with
                // "Expired Till Date".
                lblFromDate.Text = "From Date";
                rbOFY.Visible = false;
                lblWOFY.Visible = false;
                lblOFY.Visible = false;
                lblFromDate.Visible = true;
                txtFromDate.Visible = true;
                lblToDate.Visible = true;
                txtToDate.Visible = true;
                lblAdmissionNo.Visible = true;
                txtAdmissionNo.Visible = true;
                lblEmp.Visible = false;
                ddlEmployee.Visible = false;
                lblCriteria1.Visible = false;
                ddlCriteria1.Visible = false;
                lblFilter1.Visible = false;
                ddlFilter1.Visible = false;
                rbDropout.Visible = false;
                rbLeaving.Visible = false;
                rbCancel.Visible = false;
                rbFront.Visible = false;
                rbBack.Visible = false;
                // Only a single admission number applies here, so the upper bound box is hidden.
                lblToAdmissionNo.Visible = false;
                txtToAdmissionNo.Visible = false;
                rbListOne.Visible = false;
                rbListTwo.Visible = false;
                ddlEmployee.Visible = false;
                ddlBranch.Visible = true;
                lblBranch.Visible = true;
                lblchkFromdate.Visible = false;
                chkFromdate.Visible = false;
                chkNormal.Visible = false;
                chkDropout.Visible = false;
                chkLeaving.Visible = false;
                chkissueDatewise.Visible = false;
                chkLeavingDatewise.Visible = false;
                ddlSubjects.Visible = true;
                lblSubject.Visible = true;

            }
    /// <summary>
    /// Copies ApiBaseUrl from the first row of USP_login's GetBaseUrl result. No row gives an empty
    /// string. A failed call is swallowed and leaves ApiBaseUrl as it was, which is null on a fresh
    /// request.
    /// </summary>
    private void GetBaseUrl()
    {
        try
        {
            SmsServicesClient objDb = new SmsServicesClient();
            Hashtable htIn = new Hashtable();
            DataTable dtbase = new DataTable();
            htIn.Add("Identity", "GetBaseUrl");

            dtbase = objDb.GetTable("USP_login", htIn);

            if (dtbase.Rows.Count > 0)
            {
                ApiBaseUrl = dtbase.Rows[0]["ApiBaseUrl"].ToString();
            }
            else
            {
                ApiBaseUrl = string.Empty;
            }


            objDb = null;
            htIn = null;
            dtbase = null;
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Expired certificates need one cut-off date, so the from-date box is relabelled and the
    /// to-date box is hidden.
    /// </summary>
    protected void rbExpiredCertificate_CheckedChanged(object sender, System.EventArgs e)
    {
        rbWOFY.Visible = false;
        rbOFY.Visible = false;
        lblWOFY.Visible = false;
        lblOFY.Visible = false;
        lblCriteria1.Visible = false;
        ddlCriteria1.Visible = false;
        lblFilter1.Visible = false;
        ddlFilter1.Visible = false;
        lblFromDate.Visible = true;
        txtFromDate.Visible = true;
        lblToDate.Visible = false;
        txtToDate.Visible = false;
        rbDropout.Visible = false;
        rbLeaving.Visible = false;
        rbCancel.Visible = false;
        rbFront.Visible = false;
        rbBack.Visible = false;
        lblFromDate.Text = "Expired Till Date";
        lblAdmissionNo.Visible = false;
        txtAdmissionNo.Visible = false;
        lblToAdmissionNo.Visible = false;
        txtToAdmissionNo.Visible = false;
        lblEmp.Visible = false;
        ddlEmployee.Visible = false;
        ddlBranch.Visible = true;
        rbListOne.Visible = false;
        rbListTwo.Visible = false;
        lblBranch.Visible = true;
        chkCancel.Visible = false;
        chkNormal.Visible = false;
        chkLeaving.Visible = false;
        chkDropout.Visible = false;
        lblchkFromdate.Visible = false;
        chkFromdate.Visible = false;
        chkissueDatewise.Visible = false;
        chkLeavingDatewise.Visible = false;

    }

    /// <summary>
    /// Report flags sent to the viewer ("1"/"0") and the service base address; set by the buttons'
    /// handlers before the report links are built.
    /// </summary>
    string Cancel, Dropout, Leaving, Studying, ReportType, ApiBaseUrl;

    /// <summary>
    /// A request without UserID in session ends in a redirect to the login page. Lists are bound
    /// only on the first load, and postbacks keep their items through view state.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                // Admins get all five rights without a database call, and users get theirs from
                // CheckPermission. For any other user type this method neither shows AllContent
                // nor sets a message.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    BindPage();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    CheckPermission();
                    // Only the exact text "True" grants viewing. CheckPermission sets UVIEW on
                    // every path, including errors, so the view-state entry is present here.
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        BindPage();
                    }
                    else
                    {
                        lblContentMessage.ForeColor = System.Drawing.Color.Red;
                        lblContentMessage.Text = "Permission Denied...You can't see the Page!";
                    }
                }
            }
        }
        else Response.Redirect("~/Login.aspx", true);
    }

    /// <summary>
    /// First load: the branch first (the classes and staff are the branch's), then the other lists and
    /// today's date in both date boxes.
    /// </summary>
    private void BindPage()
    {
        // After binding, ddlBranch's selected value is the first returned branch's ID, so
        // BindClass and BindEmpName start with that branch.
        BindBranch();
        BindClass();
        BindSection();
        BindClassGroup();
        BindEmpName();
        BindSubjects();
        // Reads the current selection of ddlSelectFields, which is not bound here, so it depends
        // on the items the control already has.
        BindFields();
        // Both boxes start at today in day/month/year form, making the default range a single day.
        txtFromDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
        txtToDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
    }

    /// <summary>
    /// Asks USP_login for the rights that the session's user name and password hold on the "Student
    /// Reports" menu. The first row's five flags go into view state. No row, or any error, sets all
    /// five to "False", and an error also puts its text in lblMsg.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            SmsServicesClient objDb = new SmsServicesClient();
            Hashtable htIn = new Hashtable();
            DataTable dt = new DataTable();
            htIn.Add("Identity", "CheckPermission");
            htIn.Add("UserName", Session["UserName"]);
            htIn.Add("Password", Session["Password"]);
            htIn.Add("MenuName", "Student Reports");
            dt = objDb.GetTable("USP_login", htIn);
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
            objDb = null;
            htIn = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Branches for the session's UserID and FY. There is no "Select" row, so a branch is selected
    /// whenever any is returned.
    /// </summary>
    private void BindBranch()
    {
        SmsServicesClient objDb = new SmsServicesClient();
        Hashtable htIn = new Hashtable();
        htIn.Add("Identity", "BindBranch");
        htIn.Add("UserID", Session["UserID"].ToString());
        htIn.Add("FY", Session["FY"].ToString());
        DataTable dt = objDb.GetTable("Usp_MasterBindData", htIn);
        ddlBranch.DataTextField = "ShortCode";
        ddlBranch.DataValueField = "ID";
        ddlBranch.DataSource = dt;
        ddlBranch.DataBind();
    }

    /// <summary>The selected branch's classes, each with its check box.</summary>
    private void BindClass()
    {
        SmsServicesClient objDb = new SmsServicesClient();
        Hashtable htIn = new Hashtable();
        htIn.Add("Identity", "mstBindClass");
        htIn.Add("BranchID", ddlBranch.SelectedValue);
        grdClass.DataSource = objDb.GetTable("Usp_MasterBindData", htIn);
        grdClass.DataBind();
    }

    /// <summary>
    /// Every section of the Section master. The list is not narrowed by branch.
    /// </summary>
    private void BindSection()
    {
        SmsServicesClient objDb = new SmsServicesClient();
        Hashtable htIn = new Hashtable();
        htIn.Add("Identity", "mstBindDD");
        htIn.Add("TableName", "Section");
        grdSection.DataSource = objDb.GetTable("Usp_MasterBindData", htIn);
        grdSection.DataBind();
    }

    private void BindClassGroup()
    {
        BindSelectList(ddlClassGroup, "mstBindDD", "TableName", "ClassGroup", "FullName");
    }

    /// <summary>The selected branch's staff, with "Select" (0) first.</summary>
    private void BindEmpName()
    {
        // Uses the branch selected at call time, so it has to run after BindBranch.
        BindSelectList(ddlEmployee, "MstBindEmployee", "BranchID", ddlBranch.SelectedValue, "EmpFullName");
    }

    /// <summary>The rows of Usp_MasterBindData for Identity and its one value (Key) in list, "Select" (0) first, TextField shown.</summary>
    private void BindSelectList(DropDownList list, string Identity, string Key, string Value, string TextField)
    {
        SmsServicesClient objDb = new SmsServicesClient();
        Hashtable htIn = new Hashtable();
        htIn.Add("Identity", Identity);
        htIn.Add(Key, Value);
        DataTable dt = objDb.GetTable("Usp_MasterBindData", htIn);
        // The new row takes the result's schema, so TextField and ID must be columns of the
        // returned table or the assignments throw. For ddlEmployee the row inserted at position 0
        // is EmpFullName "Select", ID 0.
        DataRow dr = dt.NewRow();
        dr[TextField] = "Select";
        dr["ID"] = 0;
        dt.Rows.InsertAt(dr, 0);
        list.DataTextField = TextField;
        list.DataValueField = "ID";
        list.DataSource = dt;
        list.DataBind();
    }

    /// <summary>
    /// Every subject title, with no "Select" row, so the first subject starts out selected.
    /// </summary>
    private void BindSubjects()
    {
        SmsServicesClient objDb = new SmsServicesClient();
        Hashtable htIn = new Hashtable();
        htIn.Add("Identity", "BindSubjectTitle");
        DataTable dt = objDb.GetTable("Usp_MasterBindData", htIn);
        ddlSubjects.DataTextField = "SubjectName";
        ddlSubjects.DataValueField = "ID";
        ddlSubjects.DataSource = dt;
        ddlSubjects.DataBind();
    }

    /// <summary>
    /// The columns the Excel export of the chosen list (ddlSelectFields) can hold: FieldName is the
    /// heading, AliasName the data column.
    /// </summary>
    private void BindFields()
    {
        SmsServicesClient objDb = new SmsServicesClient();
        Hashtable htIn = new Hashtable();
        htIn.Add("Identity", "BindFields");
        // SelectedItem is null when ddlSelectFields has no items, so the list needs at least one
        // entry before this runs.
        htIn.Add("SelectFields", ddlSelectFields.SelectedItem.Text);
        grdFields.DataSource = objDb.GetTable("USP_mstExcelExport", htIn);
        grdFields.DataBind();
    }

    protected void ddlSelectFields_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindFields();
    }

    /// <summary>Filter values of the chosen criterion (the masters kept under its name), "Select" (0) first.</summary>
    protected void ddlCriteria1_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The criterion's selected value is passed as the master table name. Whatever that value
        // names decides which rows fill ddlFilter1.
        BindSelectList(ddlFilter1, "mstBindDD", "TableName", ddlCriteria1.SelectedValue, "FullName");
    }

    /// <summary>The IDs of the ticked classes, comma separated (empty when none is ticked).</summary>
    private void IsSelectedClassBind()
    {
        IsCheckedClassesVal = CheckedIDs(grdClass);
    }

    /// <summary>The IDs of the ticked sections, comma separated (empty when none is ticked).</summary>
    private void IsSelectedSectionBind()
    {
        IsCheckedSectionVal = CheckedIDs(grdSection);
    }

    /// <summary>Every section's ID, comma separated: the sections the ticked classes are taken in when none is ticked.</summary>
    private void IsSelectedSectionClassConditionBind()
    {
        string ids = string.Empty;
        // Only DataKeys is read and the tick boxes are ignored. With section keys 1, 2 and 4 the
        // result is "1,2,4".
        for (int i = 0; i < grdSection.Rows.Count; i++)
        {
            ids = ids + (ids == string.Empty ? "" : ",") + grdSection.DataKeys[i].Value.ToString();
        }
        IsCheckedSectionClassWiseVal = ids;
    }

    /// <summary>
    /// Walks the rows in order and adds the DataKeys value of each row whose chkChild box is
    /// ticked. The comma is written only once the string is non-empty. With keys 3, 5 and 8 and the
    /// first and third rows ticked, the result is "3,8". Rows without a chkChild control are
    /// skipped. The grid needs DataKeyNames so that DataKeys[i] belongs to Rows[i].
    /// </summary>
    private string CheckedIDs(GridView grid)
    {
        string ids = string.Empty;
        for (int i = 0; i < grid.Rows.Count; i++)
        {
            CheckBox chk = (CheckBox)grid.Rows[i].FindControl("chkChild");
            if (chk != null && chk.Checked)
            {
                ids = ids + (ids == string.Empty ? "" : ",") + grid.DataKeys[i].Value.ToString();
            }
        }
        return ids;
    }

    /// <summary>Appends a line to today's log of the page's errors (App_Data/OnlineLog).</summary>
    private void WriteOnlineLog(string message)
    {
        try
        {
            // The folder is created on first use, so a fresh deployment needs no setup.
            string path = Server.MapPath("~/App_Data/OnlineLog");
            if (!System.IO.Directory.Exists(path))
            {
                System.IO.Directory.CreateDirectory(path);
            }
            // One file per day, named day-month-two-digit-year, so every line written on the same
            // day goes to the same file.
            path = System.IO.Path.Combine(path, DateTime.Today.ToString("dd-MM-yy") + ".txt");
            // Each line starts with the full timestamp to the second, because the file name holds
            // only the day.
            System.IO.File.AppendAllText(path, DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + " " + message + Environment.NewLine);
        }
        catch (Exception)
        {
        }
    }
}
