/*
 * Lets a signed-in user pick branch, teacher, class-section, term, subject group and subject, load
 * each student's indicator grade and description into a grid, and save them through the
 * SmsServicesClient web service. Every data access builds a Hashtable whose "Identity" entry
 * selects the operation inside a named stored procedure, then calls GetTable or GetExecuteQuery.
 * Page_Load checks the session, sets five permission flags in ViewState (all "True" for admins, or
 * read by CheckPermission for users) and fills the first dropdowns. Later selection events cascade
 * downward, each parent change rebinding or clearing the lists and grid below it. The grid loads
 * once a subject is chosen, and saving and grade-to-description lookups walk its rows. Most errors
 * surface through ShowMessage as a browser alert.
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
using System.Drawing;
using WebService;


public class Exam_IndicatorEntry : System.Web.UI.Page
{
    protected ScriptManager ScriptManager1;
    protected UpdateProgress UpdateProgress2;
    protected Label lblPageName;
    protected Label lblBranch;
    protected DropDownList ddlBranch;
    protected Label lblTeacher;
    protected DropDownList ddlTeacher;
    protected Label lblClass;
    protected DropDownList ddlClass;
    protected Label lblSection;
    protected DropDownList ddlSection;
    protected Label lblTerm;
    protected DropDownList ddlTerm;
    protected Label lblGroup;
    protected DropDownList ddlGroup;
    protected Label lblSubject;
    protected DropDownList ddlSubject;
    protected CheckBox chkleaving;
    protected Button btnSave;
    protected Button btnReset;
    protected Label lblMsg;
    protected GridView GridIndicatorEntry;
    protected Label lblRecordCount;
    protected HtmlGenericControl AllContent;
    protected Label lblContentMessage;
    protected UpdatePanel UpdatePanel;

    protected void Page_Load(object sender, EventArgs e)
    {
        // A request without Session["UserID"] goes to the login page; the rest of the page reads
        // Session["UserType"], "FY" and "Userid" on the assumption that they are set alongside it.
        if (Session["UserID"] != null)
        {
            // Dropdowns and permission flags are built only on the first request; postbacks rely
            // on view state to keep them.
            if (!IsPostBack)
            {
                // User type is compared case-insensitively; a type other than ADMIN or USER leaves
                // no data bound and no permission flags set.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    // Admins get every flag without a service call; flags are stored as the
                    // strings "True"/"False" and read back by exact string comparison.
                    this.ViewState["UADD"] = "True";
                    this.ViewState["UDELETE"] = "True";
                    this.ViewState["UEDIT"] = "True";
                    this.ViewState["UPRINT"] = "True";
                    this.ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;

                    // Order matters: BindEmp reads ddlBranch.SelectedValue, so branches must be
                    // bound first. Admins get no class list here; it fills once a branch or
                    // teacher is changed.
                    ddlBindBranch();
                    BindEmp();
                    ddlSubGroupBind();
                    ddlTermBind();
                   
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    CheckPermission();
                    // ViewState["UVIEW"] is always set here, either from the permission row or as
                    // "False" when no row matches or the service call throws.
                    if (this.ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        ddlBindBranch();
                        BindEmp();
                        // ddlBindClass reads both the branch and teacher selections, so it must
                        // follow ddlBindBranch and BindEmp; users can be bound now because their
                        // teacher list has no placeholder and already selects a teacher.
                        ddlBindClass();
                        
                        ddlSubGroupBind();
                        ddlTermBind();

                    }
                    else
                    {
                        AllContent.Visible = false;
                        lblContentMessage.ForeColor = Color.Red;
                        lblContentMessage.Text = "Permission Denied...You can't see the Page!";
                    }
                }
            }
        }
        else
            Response.Redirect("~/Login.aspx", true);
    }

    /// <summary>
    /// Reads the current user's rights for the "Enter Indicator Grade" menu from USP_login using
    /// the session credentials; only the first returned row is used. No row, or any failure, sets
    /// all five flags to "False", which hides the page content in Page_Load and blocks saving.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            SmsServicesClient Proxyobj = new SmsServicesClient();
            Hashtable HtSearch = new Hashtable();
            DataTable dt = new DataTable();
            HtSearch.Add("Identity", "CheckPermission");
            HtSearch.Add("UserName", Session["UserName"]);
            HtSearch.Add("Password", Session["Password"]);
            HtSearch.Add("MenuName", "Enter Indicator Grade");
            dt = Proxyobj.GetTable("USP_login", HtSearch);
            if (dt.Rows.Count > 0)
            {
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
            Proxyobj = null;
            HtSearch = null;
            dt = null;

        }
        catch (Exception ex)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            // The exception text goes into lblMsg here instead of an alert.
            lblMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Binds branches for the session's financial year and user, showing ShortCode with ID as
    /// value. No placeholder is added, so the first branch is selected; with no rows the list keeps
    /// its old items.
    /// </summary>
    private void ddlBindBranch()
    {
        try
        {
            SmsServicesClient Proxyobj = new SmsServicesClient();
            Hashtable HtSearch = new Hashtable();
            DataTable dt = new DataTable();
            HtSearch.Add("Identity", "BindBranch");
            HtSearch.Add("FY", Session["FY"].ToString());
            HtSearch.Add("UserID", Session["Userid"].ToString());
            dt = Proxyobj.GetTable("USP_masterBindData", HtSearch);
            if (dt.Rows.Count > 0)
            {
                ddlBranch.DataSource = dt;
                ddlBranch.DataTextField = "ShortCode";
                ddlBranch.DataValueField = "ID";
                ddlBranch.DataBind();
                Proxyobj = null;
                HtSearch = null;
                dt = null;
            }
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Fills ddlClass for the chosen branch, year and teacher, showing ClassSection with ID as
    /// value; GridBind and GetData expect that value as "classId-sectionId". Exceptions are
    /// swallowed without a message, leaving the previous items in place.
    /// </summary>
    private void ddlBindClass()
    {
        try
        {
            SmsServicesClient Proxyobj = new SmsServicesClient();
            Hashtable HtSearch = new Hashtable();
            DataTable dt = new DataTable();
            HtSearch.Add("BranchID", Convert.ToInt32(ddlBranch.SelectedValue));
            HtSearch.Add("FY", Session["FY"].ToString());
            HtSearch.Add("Identity", "BindClassMarkEntry");

            HtSearch.Add("UserId", Convert.ToInt32(ddlTeacher.SelectedValue));

            dt = Proxyobj.GetTable("USP_tblExamMarksEntry", HtSearch);

            // A "Select"/0 row goes first even when no classes come back, so index 0 is always the
            // placeholder; NewRow needs the returned table to carry ClassSection and ID columns.
            DataRow dr = dt.NewRow();
            dr["ClassSection"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);

            ddlClass.DataSource = dt;
            ddlClass.DataTextField = "ClassSection";
            ddlClass.DataValueField = "ID";
            ddlClass.DataBind();
            Proxyobj = null;
            HtSearch = null;
            dt = null;
          

        }
        catch (Exception ex)
        {
        }
    }
    /// <summary>
    /// Binds teachers for the selected branch via USP_mstExamTeacherSubject, also passing the
    /// session user type and user id.
    /// </summary>
    private void BindEmp()
    {
        try
        {
            SmsServicesClient Proxyobj = new SmsServicesClient();
            Hashtable HtSearch = new Hashtable();
            DataTable dt = new DataTable();
            HtSearch.Add("BranchID", Convert.ToInt32(ddlBranch.SelectedValue));
            HtSearch.Add("UserType", Session["UserType"].ToString());
            HtSearch.Add("EmpId", Session["Userid"]);
            HtSearch.Add("Identity", "BindEmpID");
            dt = Proxyobj.GetTable("USP_mstExamTeacherSubject", HtSearch);
            if (dt.Rows.Count > 0)
            {
                // Only admins get the "Select"/0 placeholder; for users the first returned
                // employee is selected, and that is what ddlBindClass then sends as UserId.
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
                // With no rows the list is emptied, so ddlTeacher.SelectedValue becomes empty and
                // Convert.ToInt32 in ddlBindClass throws there, where the error is swallowed.
                ddlTeacher.DataSource = null;
                ddlTeacher.DataBind();
            }
            Proxyobj = null;
            HtSearch = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Binds sections for the selected class, adding a "Select"/0 placeholder only when rows exist;
    /// with no rows the section list keeps its old items.
    /// </summary>
    private void ddlBindSection()
    {
        try
        {
            SmsServicesClient Proxyobj = new SmsServicesClient();
            Hashtable HtSearch = new Hashtable();
            DataTable dt = new DataTable();
            HtSearch.Add("Identity", "SectionClassWise");
            HtSearch.Add("FY", Session["FY"]);
            HtSearch.Add("ClassID", ddlClass.SelectedValue);
            dt = Proxyobj.GetTable("USP_masterBindData", HtSearch);
            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.NewRow();
                dr["Section"] = "Select";
                dr["ID"] = 0;
                dt.Rows.InsertAt(dr, 0);
                ddlSection.DataSource = dt;
                ddlSection.DataTextField = "Section";
                ddlSection.DataValueField = "ID";
                ddlSection.DataBind();
                Proxyobj = null;
                HtSearch = null;
                dt = null;
            }
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Loads subject groups with a "Select"/0 placeholder at index 0; only the Identity is sent,
    /// with no filter values.
    /// </summary>
    private void ddlSubGroupBind()
    {
        try
        {
            SmsServicesClient Proxyobj = new SmsServicesClient();
            Hashtable HtSearch = new Hashtable();
            DataTable dt = new DataTable();
            HtSearch.Add("Identity", "BindSubGroup");
            dt = Proxyobj.GetTable("USP_tblExamIndicatorEntry", HtSearch);
            DataRow dr = dt.NewRow();
            dr["Name"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlGroup.DataSource = dt;
            ddlGroup.DataTextField = "Name";
            ddlGroup.DataValueField = "ID";
            ddlGroup.DataBind();
            Proxyobj = null;
            HtSearch = null;
            dt = null;


        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Loads subjects for the chosen group; the group's ID travels under the key "SubjectID". The
    /// placeholder is added even on an empty result, so index 0 is always "Select".
    /// </summary>
    private void ddlSubBind()
    {
        try
        {
            SmsServicesClient Proxyobj = new SmsServicesClient();
            Hashtable HtSearch = new Hashtable();
            DataTable dt = new DataTable();
            HtSearch.Add("Identity", "BindSub");
            HtSearch.Add("SubjectID", ddlGroup.SelectedValue);
            dt = Proxyobj.GetTable("USP_tblExamIndicatorEntry", HtSearch);
            DataRow dr = dt.NewRow();
            dr["SubjectName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlSubject.DataSource = dt;
            ddlSubject.DataTextField = "SubjectName";
            ddlSubject.DataValueField = "ID";
            ddlSubject.DataBind();
            Proxyobj = null;
            HtSearch = null;
            dt = null;


        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Loads terms with a "Select"/0 placeholder when any exist. The term's display text, not its
    /// ID, is what GridBind, btnSave and GetData send as "SelectItem", and btnSave compares it with
    /// "TERM II".
    /// </summary>
    private void ddlTermBind()
    {
        try
        {
            SmsServicesClient Proxyobj = new SmsServicesClient();
            Hashtable HtSearch = new Hashtable();
            DataTable dt = new DataTable();
            HtSearch.Add("Identity", "BindTerm");
            dt = Proxyobj.GetTable("USP_tblExamIndicatorEntry", HtSearch);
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
            Proxyobj = null;
            HtSearch = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Loads students and saved grades for branch, year, class-section, term, subject and the
    /// leaving checkbox. Index 0 is the placeholder, so only a real subject triggers the query;
    /// otherwise the grid is emptied while lblRecordCount keeps its previous value.
    /// </summary>
    private void GridBind()
    {
        try
        {


            if (ddlSubject.SelectedIndex > 0)
            {

                SmsServicesClient Proxyobj = new SmsServicesClient();
                Hashtable HtSearch = new Hashtable();
                DataTable dt = new DataTable();

                HtSearch.Add("Identity", "GridBindGrade");
                HtSearch.Add("BranchID", Convert.ToInt32(ddlBranch.SelectedValue));
                HtSearch.Add("FY", Session["FY"]);

                // The class value is expected as "classId-sectionId"; the part before the first
                // hyphen is the class and the rest the section. For "12-3", j is 2, classID is "12"
                // and sectionID is "3". A value with no hyphen (such as the "0" placeholder) makes j -1 and
                // Substring throws, which the catch reports as an alert.
                int j = ddlClass.SelectedValue.IndexOf('-');
                string classID = ddlClass.SelectedValue.Substring(0, j);
                string sectionID = ddlClass.SelectedValue.Substring(j + 1);


                HtSearch.Add("ClassID", Convert.ToInt32(classID));
                HtSearch.Add("SectionID", Convert.ToInt32(sectionID));
                
                // The term is sent by its text, so with no real term chosen this is "Select"; an
                // empty term list makes SelectedItem null and the call throws into the catch.
                HtSearch.Add("SelectItem", ddlTerm.SelectedItem.Text);
                HtSearch.Add("SubjectID",ddlSubject.SelectedValue);
                // The checkbox state goes as a bool; chkleaving_CheckedChanged rebinds so the grid
                // follows it.
                HtSearch.Add("LEAVING", chkleaving.Checked);

                dt = Proxyobj.GetTable("USP_tblExamIndicatorEntry", HtSearch);
                // When no rows come back the grid is cleared and the record count is reset.
                if (dt.Rows.Count > 0)
                {
                    GridIndicatorEntry.DataSource = dt;
                    GridIndicatorEntry.DataBind();
                    lblRecordCount.Text = dt.Rows.Count.ToString();
                  
                }
                else
                {
                    GridIndicatorEntry.DataSource = null;
                    GridIndicatorEntry.DataBind();
                    lblRecordCount.Text = "0";
                }
                Proxyobj = null;
                HtSearch = null;
                dt = null;
            }
            else
            {
                GridIndicatorEntry.DataSource = null;
                GridIndicatorEntry.DataBind();
            }

        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// A new group invalidates the subject choice, so subjects are rebound, the selection cleared
    /// and the grid, count and message reset.
    /// </summary>
    protected void ddlGroup_SelectedIndexChanged(object sender, EventArgs e)
    {
        ddlSubBind();
        ddlSubject.SelectedIndex = -1;
        GridIndicatorEntry.DataSource = null;
        GridIndicatorEntry.DataBind();
        lblRecordCount.Text = "0";
        lblMsg.Text = string.Empty;
        lblMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Shows msg as a browser alert after the postback and hides lblMsg. JavaScriptStringEncode
    /// escapes quotes and backslashes so the text stays inside the single-quoted literal. Every
    /// call uses the key "Confirmation", so within one request only the first registered alert is
    /// emitted.
    /// </summary>
    private void ShowMessage(string msg)
    {
        this.lblMsg.Style.Add("display", "none");

        string strScript = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", strScript, true);
    }
    
    /// <summary>
    /// Picking a subject is what loads the grid.
    /// </summary>
    protected void ddlSubject_SelectedIndexChanged(object sender, EventArgs e)
    {
        GridBind();
        lblMsg.Text = string.Empty;
        lblMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Saves grades row by row, allowed only when UADD is exactly "True". lblMsg is set to display
    /// first so the popup HTML written below is visible.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            lblMsg.Style.Add("display", "block");
            if (this.ViewState["UADD"].ToString() == "True")
            {
                // One GetExecuteQuery call per grid row, each with a new service client; an
                // exception on one row ends the loop in the catch, leaving earlier rows already
                // saved.
                foreach (GridViewRow gr in GridIndicatorEntry.Rows)
                {
                    SmsServicesClient Proxyobj = new SmsServicesClient();
                    Hashtable HtSearch = new Hashtable();
                    DataTable dt = new DataTable();

                    HtSearch.Add("Identity", "Insert");
                    HtSearch.Add("FY", Session["FY"]);
                    // The row's first data key is used as the admission id, so the grid's data
                    // keys must hold it at index 0.
                    HtSearch.Add("AdmissionID", Convert.ToInt32(this.GridIndicatorEntry.DataKeys[gr.RowIndex].Values[0].ToString()));
                    HtSearch.Add("SubjectID", ddlSubject.SelectedValue);
                    HtSearch.Add("UserID", Session["UserID"]);
                    HtSearch.Add("SelectItem", ddlTerm.SelectedItem.Text);

                    TextBox txtGrade = (TextBox)gr.FindControl("txtGrade");
                    TextBox txtDescp = (TextBox)gr.FindControl("txtDescp");
                    // Any term text other than exactly "TERM II", including "Select", writes to
                    // the Term 1 columns. If both grade and description are empty, no grade keys
                    // are added and the call carries only the identifying keys.
                    if (ddlTerm.SelectedItem.Text != "TERM II")
                    {
                        if ((txtGrade.Text != null && txtGrade.Text != "") || (txtDescp.Text != null && txtDescp.Text != ""))
                        {
                            HtSearch.Add("Term1Grade", txtGrade.Text);
                            HtSearch.Add("Term1IndicatorDesc", txtDescp.Text);
                        }
                    }
                    else
                    {
                        if ((txtGrade.Text != null && txtGrade.Text != "") || (txtDescp.Text != null && txtDescp.Text != ""))
                        {
                            HtSearch.Add("Term2Grade", txtGrade.Text);
                            HtSearch.Add("Term2IndicatorDesc", txtDescp.Text);
                        }
                    }
                    int res = Proxyobj.GetExecuteQuery("USP_tblExamIndicatorEntry", HtSearch);

                    // lblMsg is overwritten on every row, so the popup reflects only the last
                    // row's result; with no rows it keeps whatever text it had.
                    if (res > 0)
                    {
                        lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4>" +
                                "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

                    }
                    else
                    {
                        lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Saved....!</h4>" +
                               "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

                    }
                    Proxyobj = null;
                    HtSearch = null;

                }
            }
            else
            {
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied....</h4>" +
                                         "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

            }
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// For each grid row, looks up the description for that row's trimmed grade within
    /// class-section, subject and term, and fills txtDescp when a match exists; rows without a
    /// match keep their text. Every row is re-queried on each call, and exceptions are swallowed.
    /// </summary>
    private void GetData()
    {
        try
        {
            foreach (GridViewRow gr in GridIndicatorEntry.Rows)
            {
                SmsServicesClient Proxyobj = new SmsServicesClient();
                Hashtable HtSearch = new Hashtable();
                DataTable dt = new DataTable();

                HtSearch.Add("Identity", "GetDescByGrade");
                HtSearch.Add("FY", Session["FY"]);
                // Same "classId-sectionId" split as GridBind, repeated for each row.
                int j = ddlClass.SelectedValue.IndexOf('-');
                string classID = ddlClass.SelectedValue.Substring(0, j);
                string sectionID = ddlClass.SelectedValue.Substring(j + 1);


                HtSearch.Add("ClassID", Convert.ToInt32(classID));
                HtSearch.Add("SectionID", Convert.ToInt32(sectionID));
                HtSearch.Add("SubjectID", ddlSubject.SelectedValue);
                HtSearch.Add("SelectItem", ddlTerm.SelectedItem.Text);
                TextBox txtGrade = (TextBox)gr.FindControl("txtGrade");
                HtSearch.Add("Grade", txtGrade.Text.Trim());
                TextBox txtDescp = (TextBox)gr.FindControl("txtDescp");

                dt = Proxyobj.GetTable("USP_tblExamIndicatorEntry", HtSearch);
                if (dt.Rows.Count > 0)
                {
                    txtDescp.Text = dt.Rows[0]["IndicatorDesc"].ToString();
                    txtDescp.Focus();

                }
                Proxyobj = null;
                HtSearch = null;
                dt = null;
            }
        }
        catch(Exception ex)
        {
        }
    }

    /// <summary>
    /// Any row's grade box raises this; sender is not used, so GetData refreshes all rows.
    /// </summary>
    protected void txtGrade_TextChanged(object sender, EventArgs e)
    {
        GetData();
         lblMsg.Style.Add("display", "none");

    }

    /// <summary>
    /// Setting SelectedIndex to -1 clears each selection so the list falls back to its first item,
    /// the placeholder where one exists; the lists themselves are not rebound.
    /// </summary>
    protected void ddlClass_SelectedIndexChanged(object sender, EventArgs e)
    {
        ddlSection.SelectedIndex = -1;
        ddlTerm.SelectedIndex = -1;
        ddlGroup.SelectedIndex = -1;
        ddlSubject.SelectedIndex = -1;
        GridIndicatorEntry.DataSource = null;
        GridIndicatorEntry.DataBind();
        lblRecordCount.Text = "0";
        lblMsg.Text = string.Empty;
        lblMsg.Style.Add("display", "none");

    }
    /// <summary>
    /// Same reset as a class change, one level down, keeping class intact.
    /// </summary>
    protected void ddlSection_SelectedIndexChanged(object sender, EventArgs e)
    {

        ddlTerm.SelectedIndex = -1;
        ddlGroup.SelectedIndex = -1;
        ddlSubject.SelectedIndex = -1;
        GridIndicatorEntry.DataSource = null;
        GridIndicatorEntry.DataBind();
        lblRecordCount.Text = "0";
        lblMsg.Text = string.Empty;
        lblMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Keeps class and section, resets group, subject, grid and count.
    /// </summary>
    protected void ddlTerm_SelectedIndexChanged(object sender, EventArgs e)
    {

        ddlGroup.SelectedIndex = -1;
        ddlSubject.SelectedIndex = -1;
        GridIndicatorEntry.DataSource = null;
        GridIndicatorEntry.DataBind();
        lblRecordCount.Text = "0";
        lblMsg.Text = string.Empty;
        lblMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Clears every selection from class down plus the grid; branch and teacher stay as they are.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        ddlClass.SelectedIndex =-1;
        ddlSection.SelectedIndex = -1;
        ddlTerm.SelectedIndex = -1;
        ddlGroup.SelectedIndex = -1;
        ddlSubject.SelectedIndex = -1;
        GridIndicatorEntry.DataSource = null;
        GridIndicatorEntry.DataBind();
        lblRecordCount.Text = "0";
        lblMsg.Text = string.Empty;
        lblMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Teachers are rebound before classes because ddlBindClass reads the new teacher selection.
    /// The grid and lower selections are left as they were.
    /// </summary>
    protected void ddlBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindEmp();
        ddlBindClass();
        
       
        lblMsg.Style.Add("display", "none");

    }
    /// <summary>
    /// The class list depends on the teacher as well as the branch.
    /// </summary>
    protected void ddlTeacher_SelectedIndexChanged(object sender, EventArgs e)
    {
        ddlBindClass();
    }
    /// <summary>
    /// Either state rebinds the grid, passing the new LEAVING value to GridBind.
    /// </summary>
    protected void chkleaving_CheckedChanged(object sender, EventArgs e)
    {
        if (chkleaving.Checked)
        {
            GridBind();

        }
        else if (!chkleaving.Checked)
        {
            GridBind();
        }
    }
}
