/*
 * Lets a user pick a branch, a class-section and an optional subject, list the students for that
 * choice, and save or remove their subject assignments. Every read and write goes through the
 * SmsServicesClient web service, which gets a Hashtable of named parameters; its "Identity" entry
 * selects the operation inside a stored procedure. Page_Load checks the session, sets five
 * permission flags in ViewState on the first request and fills the three drop-down lists. The
 * postback handlers read those flags before any write. Choosing a branch rebinds classes, choosing
 * a class rebinds subjects, and choosing a subject loads the student grid whose checked rows drive
 * save and delete.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Exam_AssignOptionalSub : System.Web.UI.Page
{
    /// <summary>
    /// Setup runs only on the first request; on postbacks the flags kept in ViewState and the
    /// already bound lists are reused. Flags are set only when UserType is ADMIN or USER, compared
    /// without regard to case.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    // Administrators get every permission without asking the service.
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    // Branches are bound before classes because DdlClassBind reads
                    // ddlBranch.SelectedValue to choose which classes to load.
                    ddlBindBranch();
                    ddlBindSubject();
                    DdlClassBind();

                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    CheckPermission();
                    // CheckPermission sets UVIEW in every branch. If its service call throws, the
                    // flag is set to "False" and the permission message is shown.
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        ddlBindBranch();
                        ddlBindSubject();
                        DdlClassBind();
                    }
                    else
                    {
                        // The denial is shown as an HTML overlay inside a label, and AllContent is
                        // not made visible on this path.
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error5' class='well'>" +
                                                      "<h4>Permission Denied...You can't see the Page!</h4>" +
                                                      "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                                                      "</div></div>";
                    }
                }
            }
        }
        else
        {
            // The true argument makes Response.Redirect end the request, so no postback handler
            // runs without a session.
            Response.Redirect("~/Login.aspx", true);
        }
    }

    /// <summary>
    /// Asks the USP_login procedure for this user's rights on the "Assign Optional Subject" menu,
    /// sending the user name and password held in session. The first returned row's UADD, UDELETE,
    /// UEDIT, UPRINT and UVIEW values are stored as strings. Callers compare them to the exact text
    /// "True", so any other spelling denies the action. No row, or an exception, sets all five to
    /// "False", and an exception's message also goes into lblMsg.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient ObjWs = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "CheckPermission");
            ht.Add("UserName", Session["UserName"]);
            ht.Add("Password", Session["Password"]);
            ht.Add("MenuName", "Assign Optional Subject");
            dt = ObjWs.GetTable("USP_login", ht);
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
            ObjWs = null;
            ht = null;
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
    /// Fills the branch list from BindBranch for the session user and financial year, showing
    /// ShortCode and posting ID. When no row comes back the list is left as it was; a failure is
    /// reported through ShowMessage.
    /// </summary>
    private void ddlBindBranch()
    {

        try
        {
            WebService.SmsServicesClient ObjWs = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "BindBranch");
            ht.Add("UserID", Session["Userid"].ToString());
            ht.Add("FY", Session["FY"].ToString());
            dt = ObjWs.GetTable("USP_masterBindData", ht);
            if (dt.Rows.Count > 0)
            {
                ddlBranch.DataSource = dt;
                ddlBranch.DataTextField = "ShortCode";
                ddlBranch.DataValueField = "ID";
                ddlBranch.DataBind();
                ObjWs = null;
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
    /// Loads the class-sections for the selected branch and year. Each item's value is the string
    /// the other methods split at '-' into class and section ids.
    /// </summary>
    private void DdlClassBind()
    {

        try
        {

            WebService.SmsServicesClient ObjWs = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "DDlGridBindClass");
            ht.Add("BranchID", Convert.ToInt32(ddlBranch.SelectedValue));
            ht.Add("FY", Session["FY"].ToString());
            dt = ObjWs.GetTable("USP_mstExamStudentOptionalSubject", ht);
            // A "Select" placeholder with value 0 goes at index 0, so the list starts on an entry
            // that has no '-' and matches no class.
            DataRow dr = dt.NewRow();
            dr["ClassSection"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlClass.DataSource = dt;
            ddlClass.DataTextField = "ClassSection";
            ddlClass.DataValueField = "ID";
            ddlClass.DataBind();
            ObjWs = null;
            ht = null;
            dt = null;
        }

        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }


    }

    /// <summary>
    /// Changing branch rebinds classes and drops the subject choice and the grid, so students from
    /// the previous branch are not left on screen.
    /// </summary>
    protected void ddlBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblMsg.Style.Add("display", "none");
        try
        {
            DdlClassBind();
            ddlSubject.SelectedIndex = -1;
            GridOptionalSubject.DataSource = null;
            GridOptionalSubject.DataBind();
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Loads the optional subjects for the chosen class and section, with a "Select" placeholder of
    /// SubjectID 0 in front.
    /// </summary>
    private void ddlBindSubject()
    {
        try
        {

            WebService.SmsServicesClient ObjWs = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "BindSubject");
            ht.Add("FY", Session["FY"]);
            // This uses the same "classId-sectionId" split as GridStudentLoad and
            // DeleteAllStudent. On first load the class list still shows "Select" (value 0), which
            // has no '-', so the subject list is cleared and nothing is loaded.
            int idx = ddlClass.SelectedValue.IndexOf('-');
            if (idx < 0)
            {
                ddlSubject.Items.Clear();
                return;
            }
            // For a value of "5-2", idx is 1, so classId is "5" and secId is "2".
            string classId = ddlClass.SelectedValue.Substring(0, idx);
            string secId = ddlClass.SelectedValue.Substring(idx + 1);
            ht.Add("ClassID", Convert.ToInt32(classId));
            ht.Add("SectionID", Convert.ToInt32(secId));
            dt = ObjWs.GetTable("USP_mstExamStudentOptionalSubject", ht);
            DataRow dr = dt.NewRow();
            dr["SubjectName"] = "Select";
            dr["SubjectID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlSubject.DataSource = dt;
            ddlSubject.DataTextField = "SubjectName";
            ddlSubject.DataValueField = "SubjectID";
            ddlSubject.DataBind();
            ObjWs = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Shows the students for the chosen branch, year, class-section and subject. Index 0 is the
    /// "Select" placeholder, so any index at or below it empties the grid instead of calling the
    /// service.
    /// </summary>
    private void GridStudentLoad()
    {
        try
        {
            if (ddlSubject.SelectedIndex > 0)
            {
                WebService.SmsServicesClient ObjWs = new WebService.SmsServicesClient();
                Hashtable ht = new Hashtable();
                DataTable dt = new DataTable();
                ht.Add("Identity", "GetStudent");
                ht.Add("BranchID", Convert.ToInt32(ddlBranch.SelectedValue));
                ht.Add("FY", Session["FY"]);
                int idx = ddlClass.SelectedValue.IndexOf('-');
                string classId = ddlClass.SelectedValue.Substring(0, idx);
                string secId = ddlClass.SelectedValue.Substring(idx + 1);
                ht.Add("ClassID", Convert.ToInt32(classId));
                ht.Add("SectionID", Convert.ToInt32(secId));
                ht.Add("SubjectID", Convert.ToInt32(ddlSubject.SelectedValue));
                dt = ObjWs.GetTable("USP_mstExamStudentOptionalSubject", ht);
                GridOptionalSubject.DataSource = dt;
                GridOptionalSubject.DataBind();

                // The totals come from the first row's count and SCount columns; with no rows the
                // two labels keep their earlier text.
                if (dt.Rows.Count > 0)
                {
                    lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                    lblAssingStudent.Text = dt.Rows[0]["SCount"].ToString();
                }
                ObjWs = null;
                ht = null;
                dt = null;
            }
            else
            {
                GridOptionalSubject.DataSource = null;
                GridOptionalSubject.DataBind();
            }
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);

        }
    }
    /// <summary>
    /// Every subject change reloads the grid from the service, so checkbox ticks made before the
    /// change are lost.
    /// </summary>
    protected void ddlSubject_SelectedIndexChanged(object sender, EventArgs e)
    {
        GridStudentLoad();
        lblMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Replaces the stored assignments for the subject, class and section with the rows checked in
    /// the grid.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblMsg.Style.Add("display", "block");

        try
        {
            if (ViewState["UADD"].ToString() == "True")
            {
                // The clearing step runs only for users who may add, so the inserts always follow it.
                DeleteAllStudent();
                // DeleteAllStudent does its own UDELETE check. Without that right nothing is
                // cleared, and its denial text goes into lblMsg, where the save result below then
                // overwrites it.
                bool chkStud = false;
                int j = 0;
                foreach (GridViewRow gr in GridOptionalSubject.Rows)
                {
                    CheckBox chkChild = (CheckBox)gr.FindControl("chkChild");
                    if (chkChild.Checked)
                    {
                        chkStud = true;
                        WebService.SmsServicesClient ObjWs = new WebService.SmsServicesClient();
                        Hashtable ht = new Hashtable();
                        ht.Add("Identity", "Insert");
                        ht.Add("FY", Session["FY"]);
                        // The row's first data key value is sent as AdmissionID; RowIndex selects
                        // the matching DataKeys entry.
                        ht.Add("AdmissionID", Convert.ToInt32(GridOptionalSubject.DataKeys[gr.RowIndex].Values[0].ToString()));
                        ht.Add("SubjectID", Convert.ToInt32(ddlSubject.SelectedValue));
                        // j keeps only the result of the latest insert, so the message chosen
                        // below depends on the last checked row.
                        j = ObjWs.GetExecuteQuery("USP_mstExamStudentOptionalSubject", ht);
                        ObjWs = null;
                        ht = null;
                    }

                }
                if (j > 0)
                {
                    GridStudentLoad();
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'>" +
                                                       "<h4>Record Saved Successfully</h4>" +
                                                       "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                                                       "</div></div>";
                }
                else
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>" +
                                         "<h4>Record Not Saved !!</h4>" +
                                         "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                                         "</div></div>";
                }
                // With no row checked j stays 0, so the "Not Saved" text is set first; ShowMessage
                // then hides lblMsg and shows a browser alert instead.
                if (chkStud == false)
                {
                    ShowMessage("Atleast one Student must be selected");
                }
            }
            else
            {
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>" +
                                                   "<h4>Permission Denied...</h4>" +
                                                   "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                                                   "</div></div>";
            }
        }
        catch (Exception ex)
        {
            lblMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Removes each checked row's assignment, identified by the row's second data key value sent as
    /// ID. Success and failure messages follow the same rules as btnSave_Click.
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {

        try
        {
            if (ViewState["UDELETE"].ToString() == "True")
            {
                lblMsg.Style.Add("display", "block");
                bool chkStud = false;
                int j = 0;
                foreach (GridViewRow gr in GridOptionalSubject.Rows)
                {
                    CheckBox chkChild = (CheckBox)gr.FindControl("chkChild");
                    if (chkChild.Checked)
                    {
                        chkStud = true;
                        WebService.SmsServicesClient ObjWs = new WebService.SmsServicesClient();
                        Hashtable ht = new Hashtable();
                        ht.Add("Identity", "Delete");
                        ht.Add("FY", Session["FY"]);
                        ht.Add("ID", Convert.ToInt32(GridOptionalSubject.DataKeys[gr.RowIndex].Values[1].ToString()));
                        j = ObjWs.GetExecuteQuery("USP_mstExamStudentOptionalSubject", ht);
                        ObjWs = null;
                        ht = null;
                    }

                }
                if (j > 0)
                {
                    GridStudentLoad();
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'>" +
                                                       "<h4>Record Deleted Successfully</h4>" +
                                                       "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                                                       "</div></div>";
                }
                else
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>" +
                                         "<h4>Record Not Deleted</h4>" +
                                         "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                                         "</div></div>";
                }
                if (chkStud == false)
                {
                    ShowMessage("Atleast one Student must be selected");
                }
            }
            else
            {
                lblMsg.Style.Add("display", "block");
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>" +
                                         "<h4>Permission Denied...</h4>" +
                                         "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                                         "</div></div>";
            }
        }
        catch (Exception ex)
        {
            lblMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Clears the ticks and selections, then empties the grid; the lists keep their items, so no
    /// service call is made.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        lblMsg.Style.Add("display", "none");
        foreach (GridViewRow gr in GridOptionalSubject.Rows)
        {
            CheckBox chkChild = gr.FindControl("chkChild") as CheckBox;
            if (chkChild != null)
            {
                chkChild.Checked = false;
            }
        }
        ddlClass.SelectedIndex = -1;
        GridOptionalSubject.DataSource = null;
        GridOptionalSubject.DataBind();
        ddlSubject.SelectedIndex = -1;
    }
    /// <summary>
    /// Removes every assignment of the selected subject for the selected class and section through
    /// the DeleteAllSubject operation. It needs UDELETE. Its result is not checked, and exceptions
    /// reach the catch block of btnSave_Click, its only caller here.
    /// </summary>
    private void DeleteAllStudent()
    {
        if (ViewState["UDELETE"].ToString() == "True")
        {
            lblMsg.Style.Add("display", "block");
            WebService.SmsServicesClient ObjWs = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            ht.Add("Identity", "DeleteAllSubject");
            ht.Add("FY", Session["FY"]);
            ht.Add("SubjectID", Convert.ToInt32(ddlSubject.SelectedValue));
            int idx = ddlClass.SelectedValue.IndexOf('-');
            string classId = ddlClass.SelectedValue.Substring(0, idx);
            string secId = ddlClass.SelectedValue.Substring(idx + 1);
            ht.Add("ClassID", Convert.ToInt32(classId));
            ht.Add("SectionID", Convert.ToInt32(secId));
            int j = ObjWs.GetExecuteQuery("USP_mstExamStudentOptionalSubject", ht);
        }
        else
        {
            lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>" +
                                                "<h4>Permission Denied...</h4>" +
                                                "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                                                "</div></div>";
        }
    }
    /// <summary>
    /// The class change loads the student grid, then rebinds the subject list and empties the grid,
    /// so the user must choose a subject before any students are listed.
    /// </summary>
    protected void ddlClass_SelectedIndexChanged(object sender, EventArgs e)
    {
        GridStudentLoad();
        ddlBindSubject();
        ddlSubject.SelectedIndex = -1;
        GridOptionalSubject.DataSource = null;
        GridOptionalSubject.DataBind();
        lblMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Shows msg in a browser alert registered as a startup script and hides lblMsg, so the two
    /// messages do not appear together. JavaScriptStringEncode escapes quotes and line breaks, so
    /// the message cannot end the alert string early.
    /// </summary>
    private void ShowMessage(string msg)
    {
        lblMsg.Style.Add("display", "none");
        String csname = "Confirmation";
        Type cstype = this.GetType();
        String cstext = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, cstype, csname, cstext, true);
    }
}
