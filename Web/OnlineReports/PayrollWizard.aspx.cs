/*
 * Drives a report-selection page: on first load it rejects sessions without a user, sets five
 * permission flags in ViewState, and fills the branch, class and employee drop-downs through the
 * SmsServicesClient GetTable service. Admins get every flag and the date fields; users get flags
 * from CheckPermission and can use the page only if their view flag is "True". The drop-downs
 * cascade on postback: branch reloads classes and employees, class reloads sections, section
 * reloads subjects, and subject replaces the employee list with teachers. Preview and Export turn
 * the selections into a query string for ReportViewer.aspx, and only when the feedback summary
 * option is checked.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using WebService;
public partial class OnlineReports_PayrollWizard : System.Web.UI.Page
{
    /// <summary>
    /// btnPreview_Click and btnExport_Click each declare a local named Excel that hides this field,
    /// so the value sent in the report URL comes from those locals.
    /// </summary>
    string Excel = "FALSE";
    /// <summary>
    /// Setup runs only on the first GET, so the user's drop-down choices survive postbacks. A
    /// UserType other than ADMIN or USER leaves the page unbound. The code reads
    /// Session["UserType"] whenever UserID is present.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                // ToUpper makes the role test case-insensitive, so "admin" and "Admin" both match.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    // Admins skip the service lookup. The flags are stored as the strings "True"
                    // or "False" and are later compared by exact string.
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    BindBranch();
                    // BindBranch has to run before BindEmpName, which reads
                    // ddlBranch.SelectedValue. Classes are first loaded with BranchID 0 and are
                    // reloaded for the chosen branch in ddlBranch_SelectedIndexChanged.
                    BindClass(0);
                    BindEmpName();
                    // Both dates default to today's server date in day/month/year form, for
                    // example "05/03/2024".
                    txtFromDate.Text = System.DateTime.Now.ToString("dd/MM/yyyy");
                    txtToDate.Text = System.DateTime.Now.ToString("dd/MM/yyyy");
                    DateTime firstDate = System.DateTime.Today;

                    DateTime firstDayOfMonth = new DateTime(firstDate.Year, System.DateTime.Today.Month, 1);
                    // Only admins see the date range on first load. Users get the same fields
                    // hidden.
                    txtFromDate.Visible = true;
                    lblFromDate.Visible = true;
                    txtToDate.Visible = true;
                    lblToDate.Visible = true;
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // CheckPermission must fill the flags before the next line reads UVIEW. If the
                    // lookup finds no row or fails, every flag is "False".
                    CheckPermission();
                    // The comparison is exact, so a stored value of "true" or "TRUE" counts as no
                    // view permission.
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        BindBranch();
                        BindClass(0);
                        BindEmpName();
                        txtFromDate.Text = System.DateTime.Now.ToString("dd/MM/yyyy");
                        txtToDate.Text = System.DateTime.Now.ToString("dd/MM/yyyy");
                        DateTime firstDate = System.DateTime.Today;

                        DateTime firstDayOfMonth = new DateTime(firstDate.Year, System.DateTime.Today.Month, 1);
                        txtFromDate.Visible = false;
                        lblFromDate.Visible = false;
                        txtToDate.Visible = false;
                        lblToDate.Visible = false;
                    }
                    else
                    {
                        // On denial AllContent is not made visible, so only this message shows.
                        lblContentMessage.ForeColor = System.Drawing.Color.Red;
                        lblContentMessage.Text = "Permission Denied...You can't see the Page!";
                    }
                }

            }
        }
        else
        {
            // Passing true ends the response here, so nothing after this line runs for a
            // signed-out request.
            HttpContext.Current.Response.Redirect("~/Login.aspx", true);
        }

    }
    /// <summary>
    /// Sends the CheckPermission identity with the session's user name, password and a fixed menu
    /// name to USP_login, then copies the five permission columns of the first returned row into
    /// ViewState as strings. Zero rows or any exception leaves all five flags "False", and an
    /// exception's message is shown in lblMsg.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            SmsServicesClient _ws = new SmsServicesClient();
            Hashtable _htPerm = new Hashtable();
            DataTable _dtbl = new DataTable();

            _htPerm.Add("Identity", "CheckPermission");
            _htPerm.Add("UserName", Session["UserName"]);
            _htPerm.Add("Password", Session["Password"]);
            _htPerm.Add("MenuName", "Online WIZARD");
            _dtbl = _ws.GetTable("USP_login", _htPerm);
            if (_dtbl.Rows.Count > 0)
            {
                ViewState["UADD"] = _dtbl.Rows[0]["UADD"].ToString();
                ViewState["UDELETE"] = _dtbl.Rows[0]["UDELETE"].ToString();
                ViewState["UEDIT"] = _dtbl.Rows[0]["UEDIT"].ToString();
                ViewState["UPRINT"] = _dtbl.Rows[0]["UPRINT"].ToString();
                ViewState["UVIEW"] = _dtbl.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";
            }
            _ws = null;
            _htPerm = null;
            _dtbl = null;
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
    /// Lists the branches for the session user and financial year, showing ShortCode and posting
    /// back ID. Any exception is swallowed and the list stays empty. No placeholder row is added,
    /// so the first branch is selected by default.
    /// </summary>
    private void BindBranch()
    {
        try
        {
            SmsServicesClient _ws = new SmsServicesClient();
            Hashtable _htPerm = new Hashtable();
            DataTable _dtbl = new DataTable();

            _htPerm.Add("Identity", "BindBranch");
            _htPerm.Add("UserID", Session["Userid"].ToString());
            _htPerm.Add("FY", Session["FY"].ToString());
            _dtbl = _ws.GetTable("Usp_MasterBindData", _htPerm);
            ddlBranch.DataTextField = "ShortCode";
            ddlBranch.DataValueField = "ID";
            ddlBranch.DataSource = _dtbl;
            ddlBranch.DataBind();
            _ws = null;
            _htPerm = null;
            _dtbl = null;
        }
        catch (Exception ex)
        {
        }
    }
    /// <summary>
    /// Loads employees for the currently selected branch and inserts a "Select" row with value "0"
    /// at index 0, so the list's first item is a placeholder. bindTeacher later rebinds this same
    /// list with teachers.
    /// </summary>
    private void BindEmpName()
    {
        try
        {
            SmsServicesClient _ws = new SmsServicesClient();
            Hashtable _htPerm = new Hashtable();
            DataTable _dtbl = new DataTable();

            _htPerm.Add("Identity", "MstBindEmployee");
            _htPerm.Add("BranchID", ddlBranch.SelectedValue);
            _dtbl = _ws.GetTable("USP_masterBindData", _htPerm);
            DataRow _dr = _dtbl.NewRow();
            _dr["EmpFullName"] = "Select";
            _dr["ID"] = "0";
            _dtbl.Rows.InsertAt(_dr, 0);
            ddlEmployee.DataSource = _dtbl;
            ddlEmployee.DataTextField = "EmpFullName";
            ddlEmployee.DataValueField = "ID";
            ddlEmployee.DataBind();
            _ws = null;
            _htPerm = null;
            _dtbl = null;
        }
        catch (Exception ex)
        {

        }
    }
    /// <summary>
    /// Convert.ToInt32 requires the selected value to be numeric. Classes are reloaded before
    /// employees, and both use the newly chosen branch.
    /// </summary>
    protected void ddlBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindClass(Convert.ToInt32(ddlBranch.SelectedValue));
        BindEmpName();
    }
    /// <summary>
    /// Needs UPRINT "True". With it, only the feedback summary option produces a redirect; other
    /// options do nothing. Example: branch 3, employee 0, subject 7, class 12 and section 4 give
    /// "...BranchID=3&amp;EmpID=0&amp;subjectID=7&amp;ClassID=12&amp;SectionID=4&amp;Excel=FALSE".
    /// Redirect with false lets the page finish its lifecycle instead of aborting the thread.
    /// </summary>
    protected void btnPreview_Click(object sender, EventArgs e)
    {

        if (ViewState["UPRINT"].ToString() == "True")
        {
            if (rbFeedBackSummary.Checked == true)
            {
                string Excel = "FALSE";
                string strUrl = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=FeedbackSummary&BranchID=" + ddlBranch.SelectedValue + "&EmpID=" + ddlEmployee.SelectedValue + "&subjectID=" + ddlSubject.SelectedValue + "&ClassID=" + ddlClass.SelectedValue + "&SectionID=" + ddlSection.SelectedValue + "&Excel=" + Excel, false);
            }
        }
        else
        {
            lblMsg.Text = "Permission Denied...";
        }
    }

    /// <summary>
    /// These radio handlers only toggle the date range. In the shown code, rbAttendance and
    /// rbFeedBackSummary show it and the others hide it.
    /// </summary>
    protected void rbEmployeeList_CheckedChanged(object sender, EventArgs e)
    {
        txtFromDate.Visible = false;
        lblFromDate.Visible = false;
        txtToDate.Visible = false;
        lblToDate.Visible = false;
    }
    protected void rbAttendance_CheckedChanged(object sender, EventArgs e)
    {
        txtFromDate.Visible = true;
        lblFromDate.Visible = true;
        txtToDate.Visible = true;
        lblToDate.Visible = true;
    }
    protected void rbAttSummary_CheckedChanged(object sender, EventArgs e)
    {
        txtFromDate.Visible = false;
        lblFromDate.Visible = false;
        txtToDate.Visible = false;
        lblToDate.Visible = false;
    }
    protected void rbAttDetails_CheckedChanged(object sender, EventArgs e)
    {
        txtFromDate.Visible = false;
        lblFromDate.Visible = false;
        txtToDate.Visible = false;
        lblToDate.Visible = false;
    }
    /// <summary>
    /// Builds the same URL as btnPreview_Click, but with Excel=True, so ReportViewer.aspx receives
    /// the export request through that parameter alone.
    /// </summary>
    protected void btnExport_Click(object sender, EventArgs e)
    {

        if (ViewState["UPRINT"].ToString() == "True")
        {
            if (rbFeedBackSummary.Checked == true)
            {
                string Excel = "True";
                string strUrl = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=FeedbackSummary&BranchID=" + ddlBranch.SelectedValue + "&EmpID=" + ddlEmployee.SelectedValue + "&subjectID=" + ddlSubject.SelectedValue + "&ClassID=" + ddlClass.SelectedValue + "&SectionID=" + ddlSection.SelectedValue + "&Excel=" + Excel, false);

            }

        }
        else
        {
            lblMsg.Text = "Permission Denied...";
        }
    }
    /// <summary>
    /// Fetches teachers for the session year and the selected class, section and subject from
    /// USP_MarksDetails, then rebinds ddlEmployee with Name and ID, replacing the branch employee
    /// list. The "--Select Teacher--"/0 row is inserted whether or not rows come back, so an empty
    /// result leaves a one-item list. Exceptions leave the previous list in place.
    /// </summary>
    private void bindTeacher(int SubjectID)
    {
        try
        {
            SmsServicesClient _ws = new SmsServicesClient();
            Hashtable _htPerm = new Hashtable();
            DataTable _dtbl = new DataTable();

            _htPerm.Add("Identity", "FBTeacherSummary");
            _htPerm.Add("FY", Session["FY"]);
            _htPerm.Add("ClassID", ddlClass.SelectedValue);
            _htPerm.Add("SectionID", ddlSection.SelectedValue);
            _htPerm.Add("SubjectID", SubjectID);
            _dtbl = _ws.GetTable("USP_MarksDetails", _htPerm);
            if (_dtbl.Rows.Count > 0)
            {
                DataRow _dr1 = _dtbl.NewRow();
                _dr1["Name"] = "--Select Teacher--";
                _dr1["ID"] = "0";
                _dtbl.Rows.InsertAt(_dr1, 0);
                ddlEmployee.DataSource = _dtbl;
                ddlEmployee.DataTextField = "Name";
                ddlEmployee.DataValueField = "ID";
                ddlEmployee.DataBind();
            }
            else
            {
                DataRow _dr1 = _dtbl.NewRow();
                _dr1["Name"] = "--Select Teacher--";
                _dr1["ID"] = "0";
                _dtbl.Rows.InsertAt(_dr1, 0);
                ddlEmployee.DataSource = _dtbl;
                ddlEmployee.DataTextField = "Name";
                ddlEmployee.DataValueField = "ID";
                ddlEmployee.DataBind();
            }
            _ws = null;
            _htPerm = null;
            _dtbl = null;
        }
        catch (Exception ex)
        {

        }
    }
    /// <summary>
    /// Loads classes for the given branch, user and year. The placeholder row uses ClassID "0"
    /// because this result's value column is ClassID, not ID.
    /// </summary>
    private void BindClass(int BranchID)
    {
        try
        {
            SmsServicesClient _ws = new SmsServicesClient();
            Hashtable _htPerm = new Hashtable();
            DataTable _dtbl = new DataTable();

            _htPerm.Add("Identity", "BindFeedbackClass");
            _htPerm.Add("BranchID", BranchID);
            _htPerm.Add("UserID", Session["UserID"].ToString());
            _htPerm.Add("FY", Session["FY"].ToString());
            _dtbl = _ws.GetTable("USP_masterBindData", _htPerm);
            DataRow _dr1 = _dtbl.NewRow();
            _dr1["FullName"] = "Select";
            _dr1["ClassID"] = "0";
            _dtbl.Rows.InsertAt(_dr1, 0);
            ddlClass.DataSource = _dtbl;
            ddlClass.DataTextField = "FullName";
            ddlClass.DataValueField = "ClassID";
            ddlClass.DataBind();

            _ws = null;
            _htPerm = null;
            _dtbl = null;
        }
        catch (Exception ex)
        {

        }
    }
    /// <summary>
    /// Loads sections for the selected class, user and year. When the class placeholder is
    /// selected, ClassID "0" is sent. The placeholder "Select" with ID "0" is prepended.
    /// </summary>
    private void BindClassSectionWise()
    {
        try
        {


            SmsServicesClient _ws = new SmsServicesClient();
            Hashtable _htPerm = new Hashtable();
            DataTable _dtbl = new DataTable();

            _htPerm.Add("Identity", "BindFeedbackSection");
            _htPerm.Add("UserID", Session["UserID"].ToString());
            _htPerm.Add("FY", Session["FY"].ToString());
            _htPerm.Add("ClassID", ddlClass.SelectedValue);
            _dtbl = _ws.GetTable("USP_masterBindData", _htPerm);
            DataRow _dr = _dtbl.NewRow();
            _dr["FullName"] = "Select";
            _dr["ID"] = "0";
            _dtbl.Rows.InsertAt(_dr, 0);
            ddlSection.DataSource = _dtbl;
            ddlSection.DataTextField = "FullName";
            ddlSection.DataValueField = "ID";
            ddlSection.DataBind();

            _ws = null;
            _htPerm = null;
            _dtbl = null;
        }
        catch (Exception ex)
        {

        }
    }
    /// <summary>
    /// Loads subjects for the selected class and section. The "--Select Subject--"/0 row is added
    /// on both branches, so an empty result still yields one entry.
    /// </summary>
    private void bindSubject()
    {
        try
        {
            SmsServicesClient _ws = new SmsServicesClient();
            Hashtable _htPerm = new Hashtable();
            DataTable _dtbl = new DataTable();

            _htPerm.Add("Identity", "BindSubjectFeedback");
            _htPerm.Add("FY", Session["FY"]);
            _htPerm.Add("ClassID", ddlClass.SelectedValue);
            _htPerm.Add("SectionID", ddlSection.SelectedValue);
            _dtbl = _ws.GetTable("USP_MarksDetails", _htPerm);
            if (_dtbl.Rows.Count > 0)
            {
                DataRow _dr = _dtbl.NewRow();
                _dr["SubjectName"] = "--Select Subject--";
                _dr["ID"] = "0";
                _dtbl.Rows.InsertAt(_dr, 0);
                ddlSubject.DataSource = _dtbl;
                ddlSubject.DataTextField = "SubjectName";
                ddlSubject.DataValueField = "ID";
                ddlSubject.DataBind();
            }
            else
            {
                DataRow _dr = _dtbl.NewRow();
                _dr["SubjectName"] = "--Select Subject--";
                _dr["ID"] = "0";
                _dtbl.Rows.InsertAt(_dr, 0);
                ddlSubject.DataSource = _dtbl;
                ddlSubject.DataTextField = "SubjectName";
                ddlSubject.DataValueField = "ID";
                ddlSubject.DataBind();
            }
            _ws = null;
            _htPerm = null;
            _dtbl = null;
        }
        catch (Exception ex)
        {

        }
    }
    protected void rbtattreport_CheckedChanged(object sender, EventArgs e)
    {
        txtFromDate.Visible = false;
        lblFromDate.Visible = false;
        txtToDate.Visible = false;
        lblToDate.Visible = false;
    }
    protected void rbFeedBackSummary_CheckedChanged(object sender, EventArgs e)
    {
        txtFromDate.Visible = true;
        lblFromDate.Visible = true;
        txtToDate.Visible = true;
        lblToDate.Visible = true;
    }
    /// <summary>
    /// Changing the class reloads only the sections; subjects and teachers keep their old lists
    /// until the section changes.
    /// </summary>
    protected void ddlClass_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindClassSectionWise();
    }
    /// <summary>
    /// Selecting the subject placeholder passes 0 to bindTeacher, which still queries and rebinds
    /// the list.
    /// </summary>
    protected void ddlSubject_SelectedIndexChanged(object sender, EventArgs e)
    {
        bindTeacher(Convert.ToInt32(ddlSubject.SelectedValue));
    }
    /// <summary>
    /// The section drives the subject list, and the subject then drives the teacher list.
    /// </summary>
    protected void ddlSection_SelectedIndexChanged(object sender, EventArgs e)
    {
        bindSubject();
    }
}
