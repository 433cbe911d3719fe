/*
 * Lets staff assign exam subjects to a teacher for chosen class and section pairs in the session's
 * financial year, list and delete those assignments page by page, and copy assignments from one
 * year to another. On first load, Page_Load sets five permission flags in ViewState (all "True"
 * for admins, looked up by CheckPermission for users) and then fills the branch, teacher, class,
 * section and semester lists and the two year labels. The user ticks classes in GridClass and
 * clicks Go to fill GridSubject, then ticks subjects and adds them. Add sends one insert per
 * ticked class and ticked subject. BindGridSubjectTeacher reads the saved assignments back, using
 * ViewState "PageNumber" and "CountRecord" for paging. Every data call goes through
 * SmsServicesClient with a Hashtable of parameters, and the "Identity" entry selects the operation
 * inside the stored procedure.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using WebService;

public partial class Exam_TeacherTeaching_Clg : System.Web.UI.Page
{
    /// <summary>
    /// Picks the master page from the "Page" query string: "Result" uses ResultHome.master and any
    /// other value, or none, uses All.master. ASP.NET only accepts a MasterPageFile change during
    /// PreInit, so this cannot move to Page_Load.
    /// </summary>
    private void Page_PreInit(object sender, EventArgs e)
    {
        string browserType = Request.QueryString["Page"];

        if (browserType == "Result")
        {
            this.MasterPageFile = "~/ResultHome.master";
        }
        else
        {
            this.MasterPageFile = "~/All.master";
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                // Paging starts at page 1 on the first request. Later postbacks keep whatever page
                // the paging handlers store in ViewState.
                ViewState["PageNumber"] = 1;
                // Session["UserType"] is read whenever UserID is present, and the comparison
                // ignores case. A user type other than ADMIN or USER matches neither branch, so no
                // list is bound and no permission flag is set.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    // Admins get every flag set to "True" with no service lookup. The handlers
                    // later read these flags from ViewState on each postback.
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";

                    AllContent.Visible = true;

                    // The branch list is bound first because GridClassLoad, BindEmp and BindClass
                    // all read ddlBranch.SelectedValue. After binding, that value is the first
                    // branch.
                    ddlBindBranch();
                    GridClassLoad();
                    // Both assignment and subject grids start empty. GridSubject is filled only by
                    // the Go button, and GridSubjectTeacher only once a teacher is chosen.
                    GridSubjectTeacher.DataSource = null;
                    GridSubjectTeacher.DataBind();
                    GridSubject.DataSource = null;
                    GridSubject.DataBind();
                    BindEmp();
                    BindClass(Convert.ToInt32(ddlBranch.SelectedValue));
                    BindClassSection();

                    // BindData puts the previous financial year into lblfy and BindData1 puts the
                    // current one into lblfy1. The copy button later sends both labels.
                    BindData();
                    BindData1();
                    BindSemster();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // CheckPermission must run before the UVIEW test, because it is what writes
                    // the flag for non-admin users.
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;

                        ddlBindBranch();
                        GridClassLoad();
                        GridSubjectTeacher.DataSource = null;
                        GridSubjectTeacher.DataBind();
                        GridSubject.DataSource = null;
                        GridSubject.DataBind();
                        BindEmp();
                        BindClass(Convert.ToInt32(ddlBranch.SelectedValue));
                        BindClassSection();


                        BindData();
                        BindData1();
                        BindSemster();
                    }
                    else
                    {
                        // Without view permission only this overlay message is rendered, and none
                        // of the lists or grids are bound.
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
            }
        }
        else
        {
            // The true argument ends the current request, so the rest of the page lifecycle does
            // not run after the redirect is set.
            Response.Redirect("~/Login.aspx", true);
        }
    }

    /// <summary>
    /// Loads the add, delete, edit, print and view flags for this menu into ViewState. With no
    /// matching row, or if the service call throws, every flag is "False".
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            SmsServicesClient objSmsService = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            // The user's session credentials and the fixed menu name pick out the permission row.
            // Only the first returned row is used.
            ht.Add("Identity", "CheckPermission");
            ht.Add("UserName", Session["UserName"]);
            ht.Add("Password", Session["Password"]);
            ht.Add("MenuName", "Assign Teacher Subject");
            dt = objSmsService.GetTable("USP_login", ht);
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
            objSmsService = null;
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
            // Any failure leaves the user with no rights and shows the raw exception text in
            // lblMsg.
            lblMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Fills ddlBranch with the branches returned for this user and year, showing ShortCode and
    /// using ID as the value. If no rows come back, the dropdown is left unbound. Errors appear as
    /// a browser alert through ShowMessage.
    /// </summary>
    private void ddlBindBranch()
    {
        try
        {
            SmsServicesClient objSmsService = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "BindBranch");
            ht.Add("UserID", Session["Userid"].ToString());
            ht.Add("FY", Session["FY"].ToString());
            dt = objSmsService.GetTable("USP_masterBindData", ht);

            if (dt.Rows.Count > 0)
            {
                ddlBranch.DataSource = dt;
                ddlBranch.DataTextField = "ShortCode";
                ddlBranch.DataValueField = "ID";
                ddlBranch.DataBind();

                objSmsService = null;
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
    /// Sends the ticked GridClass rows to the procedure as comma-separated id lists and binds the
    /// returned subjects to GridSubject. This method has no try block, so a service error reaches
    /// the caller.
    /// </summary>
    protected void GridSubjectLoad()
    {
        SmsServicesClient objSmsService = new SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();

        ht.Add("Identity", "GridbindSubject");
        ht.Add("FY", Session["FY"]);    

        string receivedids = "";
        string receivedsectionids = "";
        // DataKeys value 0 of a GridClass row is its class id and value 1 is its section id. Both
        // lists are gathered under the same row checkbox, so the i-th class id and the i-th
        // section id come from the same row.
        foreach (GridViewRow gr in GridClass.Rows)
        {
            CheckBox chkChildClass = (CheckBox)gr.FindControl("chkChildClass");
            if (chkChildClass.Checked)
            {
                receivedids += GridClass.DataKeys[gr.RowIndex].Values[0].ToString() + ',';
            }
            CheckBox chkChildSection = (CheckBox)gr.FindControl("chkChildClass");
            if (chkChildSection.Checked)
            {
                receivedsectionids += GridClass.DataKeys[gr.RowIndex].Values[1].ToString() + ',';
            }
        }
        // The trailing comma is cut off at its last position. For example, ticked rows keyed (3,1)
        // and (5,2) give "3,5," and "1,2,", which are sent as "3,5" and "1,2". With nothing
        // ticked, neither parameter is added at all.
        if (receivedids != null && receivedids != "")
        {
            receivedids = receivedids.Remove(receivedids.LastIndexOf(','));
            ht.Add("classids", receivedids);
        }
  
        if (receivedsectionids != null && receivedsectionids != "")
        {
            receivedsectionids = receivedsectionids.Remove(receivedsectionids.LastIndexOf(','));
            ht.Add("sectionids", receivedsectionids);
        }
        dt = objSmsService.GetTable("USP_mstExamTeacherSubject", ht);
        // An empty result binds null so that subjects from an earlier Go do not stay on screen.
        if (dt.Rows.Count > 0)
        {
            GridSubject.DataSource = dt;
            GridSubject.DataBind();
        }
        else
        {
            GridSubject.DataSource = null;
            GridSubject.DataBind();
        }


        objSmsService = null;
        ht = null;
        dt = null;
    }                                                                    

    /// <summary>
    /// A branch change reloads the teachers and classes for the new branch and empties the
    /// assignment grid, which belonged to the old branch. GridSubject and the class and section
    /// filters are not reloaded here.
    /// </summary>
    protected void ddlBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblMsg.Style.Add("display", "none");
        try
        {
            BindEmp();
            GridClassLoad();
            GridSubjectTeacher.DataSource = null;
            GridSubjectTeacher.DataBind();
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Binds the classes of the selected branch for this year into GridClass. Its DataKeys carry
    /// class id and section id, which GridSubjectLoad and btnAdd_Click read. An empty result binds
    /// null to clear the old rows.
    /// </summary>
    private void GridClassLoad()
    {
        try
        {
            SmsServicesClient objSmsService = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "GridBindClass");
            ht.Add("BranchID", Convert.ToInt32(ddlBranch.SelectedValue));
            ht.Add("FY", Session["FY"]);
            dt = objSmsService.GetTable("USP_mstExamTeacherSubject", ht);
            if (dt.Rows.Count > 0)
            {
                GridClass.DataSource = dt;
                GridClass.DataBind();
            }
            else
            {
                GridClass.DataSource = null;
                GridClass.DataBind();
            }

            objSmsService = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Loads the teachers for the selected branch. The user type and the session user id are sent
    /// with the request, so the procedure can narrow the list per user.
    /// </summary>
    private void BindEmp()
    {
        try
        {
            SmsServicesClient objSmsService = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();


            ht.Add("BranchID", ddlBranch.SelectedValue);
            ht.Add("Identity", "BindEmp");
            ht.Add("FY", Session["FY"]);
            ht.Add("UserType", Session["UserType"].ToString());
            ht.Add("EmpId", Session["UserID"]);
            dt = objSmsService.GetTable("USP_mstExamTeacherSubject", ht);
            // A "Select" row with ID 0 is put at index 0. SelectedIndex 0 therefore means no
            // teacher is chosen, and btnAdd_Click and ddlTeacher_SelectedIndexChanged test for
            // that.
            DataRow dr = dt.NewRow();
            dr["EmpFullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlTeacher.DataSource = dt;
            ddlTeacher.DataTextField = "EmpFullName";
            ddlTeacher.DataValueField = "ID";
            ddlTeacher.DataBind();
            ddlTeacher.DataSource = null;
            ddlTeacher.DataBind();
            objSmsService = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Loads one page of the chosen teacher's saved assignments for the branch and year. It
    /// optionally filters by class and section, binds GridSubjectTeacher and records the total
    /// count for paging.
    /// </summary>
    private void BindGridSubjectTeacher()
    {
        try
        {
            
            SmsServicesClient objSmsService = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "GetData");
            ht.Add("FY", Session["FY"]);
            ht.Add("BranchID", Convert.ToInt32(ddlBranch.SelectedValue));
            ht.Add("EmpID", Convert.ToInt32(ddlTeacher.SelectedValue));
            // Index 0 of both filter lists is the "Select" placeholder, so a filter is sent only
            // for a real choice.
            if (ddlClassSearch.SelectedIndex > 0)
            {
                ht.Add("ClassID", Convert.ToInt32(ddlClassSearch.SelectedValue));
            }
            if (ddlSectionSearch.SelectedIndex > 0)
            {
                ht.Add("SectionID", Convert.ToInt32(ddlSectionSearch.SelectedValue));
            }
            // A page number typed in txtPageNo overrides the stored page but is not written back
            // to ViewState. Text that is not a number makes Convert.ToInt32 throw, and the catch
            // below reports that as an alert.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                ht.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                ht.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }
            dt = objSmsService.GetTable("USP_mstExamTeacherSubject", ht);
            if (dt.Rows.Count > 0)
            {
                GridSubjectTeacher.DataSource = dt;
                GridSubjectTeacher.DataBind();
                // The total is read from the "count" column of the first returned row. For
                // example, a count of 25 gives "Records:25" and CountRecord 25, which the
                // page-jump handler divides by ten.
                lblRecordCount.Text = "Records:" + dt.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dt.Rows[0]["count"].ToString();
            }
            else
            {
                GridSubjectTeacher.DataSource = null;
                GridSubjectTeacher.DataBind();
                lblRecordCount.Text = "Records:0";
                ViewState["CountRecord"] = 0;
            }
            objSmsService = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Saves the assignment for every pair of a ticked class row and a ticked subject row. For
    /// example, 2 classes and 3 subjects make 6 insert calls, each carrying that row's class id and
    /// section id.
    /// </summary>
    protected void btnAdd_Click(object sender, EventArgs e)
    {
        lblMsg.Style.Add("display", "block");
        int n = 0;
        int TotalAfEffRows = 0;
        try
        {
            // The add flag comes from ViewState, so it must have been set on the first load of
            // this page.
            if (ViewState["UADD"].ToString() == "True")
            {
                if (ddlTeacher.SelectedIndex <= 0)
                {
                    ShowMessage("Please select a teacher");
                    return;
                }
                bool ischecked = false;
                bool checkedSubj = false;

                foreach (GridViewRow gr in GridClass.Rows)
                {
                    CheckBox chkSelectClass = (CheckBox)gr.FindControl("chkChildClass");
                    if (chkSelectClass.Checked)
                    {
                        ischecked = true;

                        foreach (GridViewRow gvr in GridSubject.Rows)
                        {
                            CheckBox chkSelectSub = (CheckBox)gvr.FindControl("chkChildSubject");
                            if (chkSelectSub != null && chkSelectSub.Checked)
                            {
                                checkedSubj = true;

                                SmsServicesClient objSmsService = new SmsServicesClient();
                                Hashtable ht = new Hashtable();
                                ht.Add("Identity", "Insert");
                                ht.Add("FY", Session["FY"]);

                                ht.Add("BranchID", Convert.ToInt32(ddlBranch.SelectedValue));
                                // The semester placeholder has value "0", so when no semester is
                                // chosen, SemesterID 0 is sent.
                                ht.Add("SemesterID", Convert.ToInt32(ddlSemester.SelectedValue));
                                ht.Add("SubjectID", Convert.ToInt32(GridSubject.DataKeys[gvr.RowIndex].Values[0].ToString()));
                                ht.Add("ClassID", Convert.ToInt32(GridClass.DataKeys[gr.RowIndex].Values[0].ToString()));
                                ht.Add("SectionID", Convert.ToInt32(GridClass.DataKeys[gr.RowIndex].Values[1].ToString()));
                                // The teacher id is sent as the raw dropdown value. "0" is the
                                // "Select" placeholder from BindEmp, which is turned away before
                                // the loop.
                                ht.Add("EmpID", ddlTeacher.SelectedValue);

                                n = objSmsService.GetExecuteQuery("USP_mstExamTeacherSubject", ht);

                                // Affected-row counts are summed over all calls. The success
                                // overlay shows if any single insert reported a row.
                                if (n > 0)
                                {
                                    TotalAfEffRows += n;
                                }
                                objSmsService = null;
                                ht = null;
                            }
                        }
                    }
                }

                if (TotalAfEffRows > 0)
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                else
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Saved !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                // The assignment grid is reloaded after every add attempt, so newly saved rows
                // appear at once.
                BindGridSubjectTeacher();

                // ShowMessage hides lblMsg, so when nothing was ticked the alert replaces the
                // "Record Not Saved" overlay. When no class is ticked, both alerts are registered
                // under the same key, and only the first one, about the class, is shown.
                if (!ischecked)
                {
                    ShowMessage("Atleast one Class must be selected");
                }
                if (!checkedSubj)
                {
                    ShowMessage("Atleast one subject must be selected out.. Click Go Button to view Subject List");
                }

            }
            else
            {
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            // The raw exception text is put straight into lblMsg.
            lblMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Shows msg as a browser alert after the postback and hides lblMsg. JavaScriptStringEncode
    /// escapes quotes and line breaks so the text stays inside the script's string literal. Every
    /// call uses the key "Confirmation", and a second script registered with the same type and key
    /// in one request is ignored.
    /// </summary>
    private void ShowMessage(string msg)
    {
        lblMsg.Style.Add("display", "none");
        string script = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", script, true);
    }

    /// <summary>
    /// Changing the teacher unticks every class and subject checkbox and both header boxes. It then
    /// hides the message and either loads that teacher's assignments or, for the "Select" entry,
    /// empties the grid.
    /// </summary>
    protected void ddlTeacher_SelectedIndexChanged(object sender, EventArgs e)
    {
        foreach (GridViewRow gvr in GridSubject.Rows)
        {
            CheckBox chkSelectSub = (CheckBox)gvr.FindControl("chkChildSubject");
            if (chkSelectSub != null)
            {
                chkSelectSub.Checked = false;
            }
        }
        foreach (GridViewRow gv in GridClass.Rows)
        {
            CheckBox chkSelectClass = (CheckBox)gv.FindControl("chkChildClass");
            if (chkSelectClass != null)
            {
                chkSelectClass.Checked = false;
            }
        }

        CheckBox chkSelectAll2 = (CheckBox)GridClass.HeaderRow.FindControl("chkParentClass");
        chkSelectAll2.Checked = false;

        // The loop body runs at most once, and only when GridSubject has rows, so its header row
        // exists before it is read.
        foreach (GridViewRow gvr in GridSubject.Rows)
        {
            CheckBox chkSelectSub = (CheckBox)GridSubject.HeaderRow.FindControl("chkParentSub");
            chkSelectSub.Checked = false;
            break;
        }


        lblMsg.Text = string.Empty;
        lblMsg.Style.Add("display", "none");
        if (ddlTeacher.SelectedIndex > 0)
        {
            BindGridSubjectTeacher();
        }
        else
        {
            GridSubjectTeacher.DataSource = null;
            GridSubjectTeacher.DataBind();
            lblRecordCount.Text = "Records:0";
        }
        // The search filters go back to "Select" after the list has been loaded, so that load used
        // the filter values chosen before. Value "0" exists in both lists because of the
        // placeholder rows added in BindClass and BindClassSection.
        ddlClassSearch.SelectedValue = "0";
        ddlSectionSearch.SelectedValue = "0";
    }

    /// <summary>
    /// Resets the form through clear. Setting SelectedIndex to -1 clears a DropDownList's
    /// selection, so it renders its first item, which for ddlTeacher is "Select".
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        clear();
        ddlTeacher.SelectedIndex = -1;
        GridSubjectTeacher.DataSource = null;
        GridSubjectTeacher.DataBind();
    }

    /// <summary>
    /// Unticks subject and header checkboxes, empties the assignment grid and puts the teacher and
    /// branch dropdowns back on their first item. Teachers and classes are not reloaded for that
    /// branch.
    /// </summary>
    private void clear()
    {
        foreach (GridViewRow gvr in GridSubject.Rows)
        {
            CheckBox chkSelectSub = (CheckBox)gvr.FindControl("chkChildSubject");
            if (chkSelectSub != null)
            {
                chkSelectSub.Checked = false;
            }
        }
        foreach (GridViewRow gv in GridClass.Rows)
        {
            CheckBox chkSelectClass = (CheckBox)gv.FindControl("chkParentClass");
            if (chkSelectClass != null)
            {
                chkSelectClass.Checked = false;
            }
        }
        CheckBox chkSelectAll2 = (CheckBox)GridClass.HeaderRow.FindControl("chkParentClass");
        chkSelectAll2.Checked = false;

        // HeaderRow is null when GridSubject has never been bound with rows, for example before Go
        // is clicked. In that case the header checkbox is skipped.
        if (GridSubject.HeaderRow != null)
        {
            CheckBox chkSelectSub1 = (CheckBox)GridSubject.HeaderRow.FindControl("chkParentSub");
            chkSelectSub1.Checked = false;
        }


        lblMsg.Text = string.Empty;
        ddlTeacher.SelectedIndex = -1;
        GridSubjectTeacher.DataSource = null;
        GridSubjectTeacher.DataBind();
        ddlBranch.SelectedIndex = -1;
        lblMsg.Text = string.Empty;
        lblMsg.Style.Add("display", "none");
        lblRecordCount.Text = "0";
    }

    /// <summary>
    /// Deletes every ticked row of GridSubjectTeacher, using DataKeys value 0 as the assignment ID
    /// and value 1 as the subject id, together with the selected teacher and the year.
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        try
        {
            lblMsg.Style.Add("display", "block");
            
                if (ViewState["UDELETE"].ToString() == "True")
                {
                    lblMsg.Style.Add("display", "block");
                    int n = 0;
                    bool changed = false;
                    foreach (GridViewRow gr in GridSubjectTeacher.Rows)
                    {
                        CheckBox chkSelect = (CheckBox)gr.FindControl("chkChildT");
                        if (chkSelect.Checked)
                        {
                            changed = true;
                            SmsServicesClient objSmsService = new SmsServicesClient();
                            Hashtable ht = new Hashtable();
                            ht.Add("Identity", "Delete");
                            ht.Add("ID", Convert.ToInt32(GridSubjectTeacher.DataKeys[gr.RowIndex].Values[0].ToString()));
                            ht.Add("SubjectID", Convert.ToInt32(GridSubjectTeacher.DataKeys[gr.RowIndex].Values[1].ToString()));
                            ht.Add("EmpID", ddlTeacher.SelectedValue);
                            ht.Add("FY", Session["FY"]);
                            n = objSmsService.GetExecuteQuery("USP_mstExamTeacherSubject", ht);
                            objSmsService = null;
                            ht = null;
                        }
                    }

                    // n is overwritten by each delete call, so the message and the grid refresh
                    // depend on the last ticked row's result. With nothing ticked, n stays 0, and
                    // the alert below then hides the "Record Not Deleted" overlay.
                    if (n > 0)
                    {
                        lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                        BindGridSubjectTeacher();
                    }
                    else
                    {
                        lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Deleted !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                    if (!changed)
                    {
                        ShowMessage("Atleast one subject must be selected");
                    }
                }
                else
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }

        }
        catch (Exception ex)
        {
            lblMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Clears any typed page so that BindGridSubjectTeacher uses the stored page. Below page 2
    /// nothing happens.
    /// </summary>
    protected void imgPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblMsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                BindGridSubjectTeacher();
            }
        }
        catch (Exception ex)
        {
            lblMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Clears any typed page, then advances only while the computed value exceeds 10. For example,
    /// CountRecord 45 and PageNumber 2 give 45 / 2 = 22.5, rounded up to 23, so the grid moves to
    /// page 3.
    /// </summary>
    protected void imgNext_Click(object sender, ImageClickEventArgs e)
    {
        lblMsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            double dblPageCount = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
            double pageCount = Math.Ceiling(dblPageCount);
            if (pageCount > 10)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
                BindGridSubjectTeacher();
            }
        }
        catch (Exception ex)
        {
            lblMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// This upper-case Go loads the subject list for the ticked classes. The page jump is handled
    /// separately by btnGo_Click.
    /// </summary>
    protected void btnGO_Click(object sender, EventArgs e)
    {
        GridSubjectLoad();
        lblMsg.Style.Add("display", "none");
        lblContentMessage.Style.Add("display", "none");
    }

    /// <summary>
    /// Fills the class search filter for the given branch with a leading "Select" entry of value 0,
    /// which BindGridSubjectTeacher treats as no filter.
    /// </summary>
    private void BindClass(int BranchID)
    {
        try
        {
            SmsServicesClient objSmsService = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "mstBindClass");
            ht.Add("BranchID", BranchID);

            dt = objSmsService.GetTable("USP_masterBindData", ht);

            DataRow dr = dt.NewRow();
            dr["Class"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);

            ddlClassSearch.DataSource = dt;
            ddlClassSearch.DataTextField = "Class";
            ddlClassSearch.DataValueField = "ID";
            ddlClassSearch.DataBind();

            objSmsService = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Fills the section search filter with every row of the Section table, whatever the branch,
    /// with a leading "Select" entry of value 0.
    /// </summary>
    private void BindClassSection()
    {
        try
        {
            SmsServicesClient objSmsService = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "Section");

            dt = objSmsService.GetTable("Usp_MasterBindData", ht);
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);
            ddlSectionSearch.DataSource = dt;
            ddlSectionSearch.DataTextField = "FullName";
            ddlSectionSearch.DataValueField = "ID";
            ddlSectionSearch.DataBind();

            objSmsService = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Jumps to the typed page only if it is within the page count worked out from CountRecord. A
    /// larger number is ignored. Non-numeric input throws, and the empty catch swallows it, leaving
    /// the grid as it was.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        lblMsg.Style.Add("display", "none");
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                // Assumes ten rows per page, e.g. 25 records give Math.Ceiling(2.5) = 3 pages.
                // ViewState["CountRecord"] is set by BindGridSubjectTeacher from the last loaded
                // page.
                double dblPageCount = Convert.ToDouble(ViewState["CountRecord"]) / 10;
                double pageCount = Math.Ceiling(dblPageCount);
                if (pageCount >= Convert.ToInt32(txtPageNo.Text))
                {
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    BindGridSubjectTeacher();
                }
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// A new class filter starts again from page 1, and the typed page is cleared so it cannot
    /// override that.
    /// </summary>
    protected void ddlClassSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        lblMsg.Text = "";
        BindGridSubjectTeacher();
    }

    /// <summary>
    /// Same reset for the section filter: page 1, typed page cleared, then the list is reloaded.
    /// </summary>
    protected void ddlSectionSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        lblMsg.Text = "";
        BindGridSubjectTeacher();
    }

    /// <summary>
    /// With add permission, this opens the copy popup by showing the light1 panel and the fade
    /// overlay, then resets the popup through referesh. Without permission, only the denial message
    /// is shown.
    /// </summary>
    protected void btnCopy_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("Display", "none");
        if (ViewState["UADD"].ToString() == "True")
        {
            SmsServicesClient Obj = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            ht.Add("FY", Session["FY"]);
            int result = Obj.GetExecuteQuery("USP_mstExamTeacherSubject", ht);
            if (result > 0)
            {
                lblContentMessage.Style.Add("Display", "none");
            }
            lblContentMessage.Text = "";
            light1.Style.Add("Display", "Block");
            fade.Style.Add("display", "block");
            referesh();
        }
        else
        {
            lblContentMessage.Style.Add("Display", "block");
            lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }

    /// <summary>
    /// Sets the copy button's text to "Copy", which btnCOPY1_Click requires before it sends
    /// anything, and clears the popup message.
    /// </summary>
    private void referesh()
    {
        lblContentMessage.Style.Add("Display", "none");
        lblContentMessage.Text = "";
        btnCOPY1.Text = "Copy";
        ddlBranch.Enabled = true;
    }

    /// <summary>
    /// Sends the ExamSubjectCopy operation with lblfy1 (the current year, set by BindData1) as
    /// "FY12" and lblfy (the previous year, set by BindData) as "FY". Label text is kept in
    /// ViewState, so both values from the first load are still there on this postback.
    /// </summary>
    protected void btnCOPY1_Click(object sender, EventArgs e)
    {
        lblContentMessage.Text = "";
        lblContentMessage.Style.Add("display", "block");
        try
        {
            if (btnCOPY1.Text == "Copy" && ViewState["UADD"].ToString() == "True")
            {
                SmsServicesClient objSmsService = new SmsServicesClient();
                Hashtable ht = new Hashtable();

                ht.Add("FY12", lblfy1.Text);
                ht.Add("FY", lblfy.Text);
                ht.Add("Identity", "ExamSubjectCopy");

                int result = objSmsService.GetExecuteQuery("USP_mstExamTeacherSubject", ht);
                // Both outcomes use the success-styled overlay, and only the heading text differs.
                // Exceptions are swallowed by the empty catch, so a failed call shows no message.
                if (result > 0)
                {
                    lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Copy Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                else
                {
                    lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Not Copy </h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }

            }
        }
        catch (Exception)
        {

        }
    }

    /// <summary>
    /// Hides the copy popup, its fade overlay and its message again.
    /// </summary>
    protected void imgClose_Click1(object sender, ImageClickEventArgs e)
    {
        lblContentMessage.Text = "";
        light1.Style.Add("Display", "none");
        fade.Style.Add("display", "none");
        lblContentMessage.Style.Add("display", "none");
    }

    /// <summary>
    /// Works out the year before the session's year by splitting on "-" and taking one from each
    /// part. For example, "10-11" becomes "9-10" in lblfy. A value without a hyphen, or with
    /// non-numeric parts, throws, and the empty catch leaves lblfy as it was.
    /// </summary>
    private void BindData()
    {
        try
        {
            string FY = Session["FY"].ToString();
            string[] fycode;
            string branchLastYr, branchNewYr;
            int previousFirstYear, previousLastYear;
            string finalVal;
            fycode = FY.Split('-');
            branchLastYr = fycode[0];
            branchNewYr = fycode[1];
            Convert.ToInt32(branchNewYr);
            previousFirstYear = Convert.ToInt32(branchLastYr) - 1;
            previousLastYear = Convert.ToInt32(branchNewYr) - 1;
            finalVal = previousFirstYear + "-" + previousLastYear;

            lblfy.Text = finalVal;
           
        }
        catch (Exception)
        {

        }
    }

    /// <summary>
    /// Fills ddlSemester from the SEMESTER table with a leading "Select" entry of value 0. Errors
    /// are swallowed, leaving the list unbound.
    /// </summary>
    private void BindSemster()
    {
        try
        {
            SmsServicesClient objSmsService = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "SEMESTER");

            dt = objSmsService.GetTable("Usp_MasterBindData", ht);
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);
            ddlSemester.DataSource = dt;
            ddlSemester.DataTextField = "FullName";
            ddlSemester.DataValueField = "ID";
            ddlSemester.DataBind();

            objSmsService = null;
            ht = null;
            dt = null;
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Shows the session's financial year unchanged in lblfy1. If FY is missing from the session,
    /// the exception is swallowed and the label keeps its text.
    /// </summary>
    private void BindData1()
    {
        try
        {
            lblfy1.Text = Session["FY"].ToString();
        }
        catch (Exception)
        {

        }
    }


    /// <summary>
    /// Choosing a semester does nothing by itself. The selected value is only read when
    /// btnAdd_Click builds its insert calls.
    /// </summary>
    protected void ddlSemester_SelectedIndexChanged(object sender, EventArgs e)
    {
    }
}
