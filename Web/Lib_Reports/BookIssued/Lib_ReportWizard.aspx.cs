/*
 * Builds the selection page for the library reports. On the first request it checks the session,
 * works out the caller's rights and fills the type, subject, branch, class and section controls
 * through the shared web-service client. When View is clicked it redirects to the report viewer,
 * passing the chosen report key and the filters in the query string. Rights are kept in ViewState
 * as the text "True" or "False" under UADD, UDELETE, UEDIT, UPRINT and UVIEW: Page_Load sets them
 * for ADMIN and USER sessions, and btnView_Click reads UPRINT on postback. The radio-button
 * handlers only change which filter controls are visible.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class Lib_Reports_BookIssued_Lib_ReportWizard : System.Web.UI.Page
{
    /// <summary>
    /// Comma-separated DataKey values of the checked class rows, built by IsSelectedClassBind. A
    /// new page instance serves each request, so this starts empty and holds only the current
    /// click's selection.
    /// </summary>
    string IsCheckedClassesVal = string.Empty;
    /// <summary>
    /// Comma-separated DataKey values of the checked section rows, built by IsSelectedSectionBind
    /// in the same way as the class list.
    /// </summary>
    string IsCheckedSectionVal = string.Empty;
    

    /// <summary>
    /// A session without UserID goes to the login page. Otherwise the rights and the lists are set
    /// up only on the first GET; postbacks rely on ViewState to keep both the rights and the list
    /// items.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                // Admins get all five rights without a service call. The rights are stored as the
                // text True so that the string comparisons made later on postback match.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";

                    // BindBranch runs before BindClass because BindClass reads
                    // ddlBranch.SelectedValue, which after binding is the first branch in the
                    // list.
                    AllContent.Visible = true;
                    BindDDLType();
                    BindDDLSubjects();
                    BindBranch();
                    BindClass();
                    BindSection();
                    // Both date boxes default to today's date as dd/MM/yyyy text, and the viewer
                    // receives this text unchanged in fromD and ToD.
                    txtFromDate.Text = System.DateTime.Now.ToString("dd/MM/yyyy");
                    txtToDate.Text = System.DateTime.Now.ToString("dd/MM/yyyy");
                }

                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // Normal users get their rights from the service. CheckPermission sets UVIEW
                    // on every path, falling back to False when no row comes back or an error
                    // occurs, so the next line can read it.
                    CheckPermission();
                    // Only the exact text True opens the page. Any other value, including an empty
                    // column, shows the denial message instead of binding the lists.
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        BindDDLType();
                        BindDDLSubjects();
                        BindBranch();
                        BindClass();
                        BindSection();
                        txtFromDate.Text=System.DateTime.Now.ToString("dd/MM/yyyy");
                        txtToDate.Text = System.DateTime.Now.ToString("dd/MM/yyyy");
                    }
                    else
                    {
                        lblContentMessage.ForeColor = System.Drawing.Color.Red;
                        lblContentMessage.Text = "Permission Denied...You can't see the Page!";
                    }
                }
            }
        }
        else
        {
            // Passing true ends the response here, so none of the page code runs for a visitor
            // without a session.
            Response.Redirect("~/Login.aspx", true);
        }
    }
    /// <summary>
    /// Asks USP_login, through the generic GetTable call, for the current user's rights on the
    /// Reports menu, using the user name and password held in session. The first returned row
    /// supplies the five flags as text. An empty result or any exception sets all five to False,
    /// and the exception message is shown in lblMsg.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient Client = new WebService.SmsServicesClient();
            System.Collections.Hashtable HT = new System.Collections.Hashtable();
            System.Data.DataTable DT = new System.Data.DataTable();
            HT.Add("Identity", "CheckPermission");
          
            HT.Add("UserName", Session["UserName"]);
            HT.Add("Password", Session["Password"]);
            HT.Add("MenuName", "Reports");
            DT = Client.GetTable("USP_login", HT);
            if (DT.Rows.Count > 0)
            {
                ViewState["UADD"] = DT.Rows[0]["UADD"].ToString();
                ViewState["UDELETE"] = DT.Rows[0]["UDELETE"].ToString();
                ViewState["UEDIT"] = DT.Rows[0]["UEDIT"].ToString();
                ViewState["UPRINT"] = DT.Rows[0]["UPRINT"].ToString();
                ViewState["UVIEW"] = DT.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";
            }
            Client = null;
            HT = null;
            DT = null;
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
    /// Requires UPRINT to be True, then gathers the checked class and section IDs before choosing a
    /// report. The radio buttons are tested in order and the first checked one wins; if none is
    /// checked, nothing happens.
    /// </summary>
    protected void btnView_Click(object sender, EventArgs e)
    {
        if (ViewState["UPRINT"].ToString() == "True")
        {
            IsSelectedClassBind();
            IsSelectedSectionBind();
            if (RbBookIssuedStud.Checked == true)
            {
                // The viewer address is built from the host and port of the current request,
                // always over http. Passing false lets the page finish its lifecycle instead of
                // ending the response at once.
                string Pathname = HttpContext.Current.Request.Url.Authority;

                // Example: with classes 3 and 5 checked, no sections and branch 2, the query ends
                // ClassID=3,5&SectionID=&BranchID=2. The values are appended exactly as they
                // stand.
                Response.Redirect("http://" + Pathname + "/Lib_Reports/Lib_ReportViewer.aspx?value=RptBookIssuedStud&fromD="+txtFromDate.Text+"&ToD="+txtToDate.Text+"&ClassID="+IsCheckedClassesVal+"&SectionID="+IsCheckedSectionVal+"&BranchID="+ddlBranch.SelectedValue, false);
            }
            else if (RbBookIssuedEmp.Checked == true)
            {
                string Pathname = HttpContext.Current.Request.Url.Authority;

                Response.Redirect("http://" + Pathname + "/Lib_Reports/Lib_ReportViewer.aspx?value=LibRptBookIssuedEmp&fromD=" + txtFromDate.Text + "&ToD=" + txtToDate.Text + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&BranchID=" + ddlBranch.SelectedValue, false);
            }
            else if(RbBookReturned.Checked == true)
            {
                string Pathname = HttpContext.Current.Request.Url.Authority;

                Response.Redirect("http://" + Pathname + "/Lib_Reports/Lib_ReportViewer.aspx?value=LibRptBookReturned&fromD=" + txtFromDate.Text + "&ToD=" + txtToDate.Text + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&BranchID=" + ddlBranch.SelectedValue, false);
            }
            else if (RbItemList.Checked == true)
            {
                string Pathname = HttpContext.Current.Request.Url.Authority;

                // The item list ignores the dates, classes and sections. The type and subject
                // values go through Convert.ToInt32, so the --Select-- placeholder is sent as 0.
                Response.Redirect("http://" + Pathname + "/Lib_Reports/Lib_ReportViewer.aspx?value=ItemList&TypeId=" + Convert.ToInt32(ddlType.SelectedValue) +"&SubjectId="+ Convert.ToInt32(ddlSubject.SelectedValue) + "&Status=" + ddlStatus.SelectedValue, false);
        
            }
            else if (RbDueAdvance.Checked == true)
            {
               string Pathname = HttpContext.Current.Request.Url.Authority;

               // BranchID is sent empty for this report, whatever branch is selected.
               Response.Redirect("http://" + Pathname + "/Lib_Reports/Lib_ReportViewer.aspx?value=DueAdvance&fromD="+txtFromDate.Text+"&ToD="+txtToDate.Text+"&ClassID="+IsCheckedClassesVal+"&SectionID="+ IsCheckedSectionVal + "&BranchID=", false);
           
            }
            else if (RbEmpBookReturned.Checked == true)
            {
                string Pathname = HttpContext.Current.Request.Url.Authority;

                // Only the date range is passed; the class, section and branch choices are not
                // sent.
                Response.Redirect("http://" + Pathname + "/Lib_Reports/Lib_ReportViewer.aspx?value=EmpBookReturned&fromD="+txtFromDate.Text+"&ToD="+txtToDate.Text, false);
           
            }

        }
        else
        {
            // Reached when UPRINT is anything other than True, for example a user whose rights row
            // had UPRINT False.
            lblMsg.ForeColor = System.Drawing.Color.Red;
            lblMsg.Text="Permission Denied...";
        }
    }
    /// <summary>
    /// Fills ddlType from USP_libMstDDLBinds with TableName Type for the session's branch. It then
    /// inserts a --Select-- row with ID 0 at index 0, so the list's default value is 0. NewRow and
    /// the binding both need the returned table to have FullName and ID columns.
    /// </summary>
    private void BindDDLType()
    {
        WebService.SmsServicesClient Client = new WebService.SmsServicesClient();
        System.Collections.Hashtable HT = new System.Collections.Hashtable();
        System.Data.DataTable DT = new System.Data.DataTable();
        HT.Add("Identity", "mstDDLBind");
        HT.Add("BranchID", Session["BranchID"]);
        HT.Add("TableName", "Type");
        DT = Client.GetTable("USP_libMstDDLBinds", HT);
        DataRow dr = DT.NewRow();
        dr["FullName"] = "--Select--";
        dr["ID"] = "0";
        DT.Rows.InsertAt(dr, 0);

        ddlType.DataSource = DT;
        ddlType.DataTextField = "FullName";
        ddlType.DataValueField = "ID";
        ddlType.DataBind();
        Client = null;
        HT = null;
        DT = null;
    }
    /// <summary>
    /// Same steps as BindDDLType but with TableName Subject. The 0 placeholder row is the value
    /// btnView_Click converts when no subject is picked.
    /// </summary>
    private  void  BindDDLSubjects()
    {
        WebService.SmsServicesClient Client = new WebService.SmsServicesClient();
        System.Collections.Hashtable HT = new System.Collections.Hashtable();
        System.Data.DataTable DT = new System.Data.DataTable();
        HT.Add("Identity", "mstDDLBind");
        HT.Add("BranchID", Session["BranchID"]);
        HT.Add("TableName", "Subject");
        DT = Client.GetTable("USP_libMstDDLBinds", HT);
        DataRow dr = DT.NewRow();
        dr["FullName"] = "--Select--";
        dr["ID"] = "0";
        DT.Rows.InsertAt(dr, 0);

        ddlSubject.DataSource = DT;
        ddlSubject.DataTextField = "FullName";
        ddlSubject.DataValueField = "ID";
        ddlSubject.DataBind();
        Client = null;
        HT = null;
        DT = null;
    }
    /// <summary>
    /// Shows the date range and hides type, subject and status. The employee-issued, returned,
    /// due-advance and employee-returned handlers set exactly the same visibility. None of these
    /// handlers touch the class or section grids or the branch list.
    /// </summary>
    protected void RbBookIssuedStud_CheckedChanged(object sender, EventArgs e)
    {
        lblFromDate.Visible = true;
        lblToDate.Visible = true;
        lblType.Visible = false;
        lblSubject.Visible = false;
        ddlSubject.Visible = false;
        lblStatus.Visible = false;
        ddlStatus.Visible = false;
        ddlType.Visible = false;
        txtFromDate.Visible = true;
        txtToDate.Visible = true;
    }
    protected void RbBookIssuedEmp_CheckedChanged(object sender, EventArgs e)
    {

        lblFromDate.Visible = true;
        lblToDate.Visible = true;
        lblType.Visible = false;
        lblSubject.Visible = false;
        ddlSubject.Visible = false;
        ddlType.Visible = false;
        txtFromDate.Visible = true;
        txtToDate.Visible = true;
        lblStatus.Visible = false;
        ddlStatus.Visible = false;
    }
    protected void RbBookReturned_CheckedChanged(object sender, EventArgs e)
    {
        lblFromDate.Visible = true;
        lblToDate.Visible = true;
        lblType.Visible = false;
        lblSubject.Visible = false;
        ddlSubject.Visible = false;
        ddlType.Visible = false;
        txtFromDate.Visible = true;
        txtToDate.Visible = true;
        lblStatus.Visible = false;
        ddlStatus.Visible = false;
    }
    /// <summary>
    /// The reverse of the date-based handlers: it hides the date boxes and shows type, subject and
    /// status, which are the only inputs the ItemList redirect uses.
    /// </summary>
    protected void RbItemList_CheckedChanged(object sender, EventArgs e)
    {
        lblFromDate.Visible = false;
        lblToDate.Visible = false;
        lblType.Visible = true;
        lblSubject.Visible = true;
        ddlSubject.Visible = true;
        ddlType.Visible = true;
        txtFromDate.Visible = false;
        txtToDate.Visible = false;
        lblStatus.Visible = true;
        ddlStatus.Visible = true;
    }
    protected void RbDueAdvance_CheckedChanged(object sender, EventArgs e)
    {
        lblFromDate.Visible = true;
        lblToDate.Visible = true;
        lblType.Visible = false;
        lblSubject.Visible = false;
        ddlSubject.Visible = false;
        ddlType.Visible = false;
        txtFromDate.Visible = true;
        txtToDate.Visible = true;
        lblStatus.Visible = false;
        ddlStatus.Visible = false;
    }
    protected void RbEmpBookReturned_CheckedChanged(object sender, EventArgs e)
    {
        lblFromDate.Visible = true;
        lblToDate.Visible = true;
        lblType.Visible = false;
        lblSubject.Visible = false;
        ddlSubject.Visible = false;
        ddlType.Visible = false;
        txtFromDate.Visible = true;
        txtToDate.Visible = true;
        lblStatus.Visible = false;
        ddlStatus.Visible = false;
    }
    /// <summary>
    /// Goes through every grdClass row and, for each row whose chkChild box is checked, appends
    /// that row's first DataKey value followed by a comma. Example: rows with keys 3, 7 and 9 where
    /// the first and last are checked give "3,9," and then "3,9" once the last comma is stripped.
    /// Because it appends to the field, it should run only once per request.
    /// </summary>
    private void IsSelectedClassBind()
    {
        foreach (GridViewRow gridViewRow in grdClass.Rows)
        {
            CheckBox chkBxChild = (CheckBox)gridViewRow.FindControl("chkChild");
            if (chkBxChild.Checked)
            {
                IsCheckedClassesVal += grdClass.DataKeys[gridViewRow.RowIndex].Values[0].ToString()+',';
            }
        }
        // Removing from the last comma drops only the trailing separator. The empty check is
        // needed because LastIndexOf returns -1 on an empty string, and Remove rejects -1.
        if (IsCheckedClassesVal != "")
        {
            IsCheckedClassesVal = IsCheckedClassesVal.Remove(IsCheckedClassesVal.LastIndexOf(','));
        }
    }
    /// <summary>
    /// Same as IsSelectedClassBind, but over grdSection with the chkSectionChild box, building
    /// IsCheckedSectionVal.
    /// </summary>
    private void IsSelectedSectionBind()
    {
        foreach (GridViewRow gridSectionViewRow in grdSection.Rows)
        {
            CheckBox chkBxChild = (CheckBox)gridSectionViewRow.FindControl("chkSectionChild");
            if (chkBxChild.Checked)
            {
                IsCheckedSectionVal += grdSection.DataKeys[gridSectionViewRow.RowIndex].Values[0].ToString()+',';
            }
        }
        if (IsCheckedSectionVal != "")
        {
            IsCheckedSectionVal = IsCheckedSectionVal.Remove(IsCheckedSectionVal.LastIndexOf(','));
        }
    }
    /// <summary>
    /// Loads the classes for the branch currently selected in ddlBranch into grdClass, using
    /// USP_stkSale with Identity mstBindClass. Any exception is shown in lblMsg through
    /// ShowMessage.
    /// </summary>
    private void BindClass()
    {
        try
        {
            WebService.SmsServicesClient Client = new WebService.SmsServicesClient();
            System.Collections.Hashtable HT = new System.Collections.Hashtable();
            System.Data.DataTable DT = new System.Data.DataTable();
            HT.Add("Identity", "mstBindClass");
            HT.Add("BranchID", ddlBranch.SelectedValue);
            
            DT = Client.GetTable("USP_stkSale", HT);
            grdClass.DataSource = DT;
            
            grdClass.DataBind();
            Client = null;
            HT = null;
            DT = null;
        }
        catch (Exception ae)
        {
            ShowMessage(ae.Message);
        }
    }
    /// <summary>
    /// Sections come from the same procedure and are keyed only by the session's FY, not by branch,
    /// so changing the branch leaves this grid as it is.
    /// </summary>
    private void BindSection()
    {
        try
        {
            WebService.SmsServicesClient Client = new WebService.SmsServicesClient();
            System.Collections.Hashtable HT = new System.Collections.Hashtable();
            System.Data.DataTable DT = new System.Data.DataTable();
            HT.Add("Identity", "mstBindSection");

            HT.Add("FY", Session["FY"]);


            DT = Client.GetTable("USP_stkSale", HT);
            grdSection.DataSource = DT;

            grdSection.DataBind();
            Client = null;
            HT = null;
            DT = null;
        }
        catch (Exception ae)
        {
            ShowMessage(ae.Message);
        }
    }

    private void ShowMessage(string message)
    {
        lblMsg.Text = message;
    }
    /// <summary>
    /// Fills ddlBranch with ShortCode as the text and ID as the value for the session's FY. Any
    /// exception, including FY missing from session, is caught without a message and leaves the
    /// list unbound.
    /// </summary>
    private void BindBranch()
    {
        try
        {
            WebService.SmsServicesClient Client = new WebService.SmsServicesClient();
            System.Collections.Hashtable HT = new System.Collections.Hashtable();
            System.Data.DataTable DT = new System.Data.DataTable();
            HT.Add("Identity", "BindBranch");
            HT.Add("FY", Session["FY"].ToString());
            DT = Client.GetTable("USP_stkSale", HT);
            ddlBranch.DataTextField = "ShortCode";
            
            ddlBranch.DataValueField = "ID";
            ddlBranch.DataSource = DT;
            
            ddlBranch.DataBind();
            Client = null;
            HT = null;
            DT = null;
        }
        catch (Exception)
        {
        }
    }
    /// <summary>
    /// Rebinds only the class grid for the new branch; the section grid keeps its rows.
    /// </summary>
    protected void ddlBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindClass();
    }
}
