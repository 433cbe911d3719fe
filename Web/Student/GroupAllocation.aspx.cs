/*
 * Lets a signed-in user choose a branch, class, section and group, lists the matching students in
 * a grid, and saves which of them belong to that group. Page_Load checks the session and fills the
 * ViewState permission flags: all "True" for ADMIN, or read through CheckPermission for USER. It
 * then binds the four drop-downs on the first request only. Each bind method sends a Hashtable,
 * keyed by an "Identity" entry, to a stored procedure through SmsServicesClient and binds the
 * DataTable it gets back. The selection handlers rebind the lists that depend on each other and
 * reload the grid through BindGrdFeeOptional, and btnSave_Click uses both the UADD flag kept in
 * ViewState and the rows of the last grid bind.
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
using WebService;

public partial class Student_GroupAllocation : System.Web.UI.Page
{
    /// <summary>
    /// Casts the request's profile to DefaultProfile so page code can use it with a typed property.
    /// </summary>
    protected global::System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    protected global::System.Web.HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }
    /// <summary>
    /// Setup runs only on the first request. Postbacks keep the drop-down contents and the
    /// permission flags in ViewState, so later handlers read them without calling the service
    /// again. A user type other than ADMIN or USER gets neither bound lists nor a message from this
    /// method.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                ViewState["PageNumber"] = 1;
                // ToUpper makes the check ignore case, so "admin" and "Admin" both take this
                // branch.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";

                    // AllContent is made visible only here and in the USER branch with view
                    // rights. A user without view rights sees only the overlay in
                    // lblContentMessage.
                    AllContent.Visible = true;

                    // BindBranch must run before DDLBindClass, because DDLBindClass sends
                    // ddlBranch.SelectedValue, which after binding is the first branch's ID.
                    BindBranch();
                    DDLBindClass();
                    DDLBindSection();
                    BindGroup();
                    // The grid panel stays hidden until BindGrdFeeOptional finds at least one
                    // student.
                    panelShowTransportFee.Visible = false;
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    CheckPermission();
                    // CheckPermission always sets UVIEW, either from the service or "False" when
                    // no row comes back or the call fails, so this read always has a value.
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        BindBranch();
                        DDLBindClass();
                        DDLBindSection();
                        BindGroup();
                        panelShowTransportFee.Visible = false;
                    }
                    else
                    {
                        lblContentMessage.Text = "<div class='overlay1'>" +
                            "<div id='fadeandscale_Error1' class='well'>" +
                            "<h4>Permission Denied...You can't see the Page!</h4>" +
                            "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
            }
        }
        else
        {
            // Passing true ends the request so that no postback handler runs without a user.
            Response.Redirect("~/Login.aspx", true);
        }
    }
    /// <summary>
    /// Asks USP_login for this user's rights on the "Group Allocation" menu, using the name and
    /// password held in the session, and reads only the first row returned. Callers compare each
    /// flag with "True" exactly, so a returned value such as "true" or "1" counts as no permission.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
            Hashtable Hashtable = new Hashtable();
            DataTable DataTable = new DataTable();
            Hashtable.Add("Identity", "CheckPermission");
            Hashtable.Add("UserName", Session["UserName"]);
            Hashtable.Add("Password", Session["Password"]);
            Hashtable.Add("MenuName", "Group Allocation");
            DataTable = proxy.GetTable("USP_login", Hashtable);
            if (DataTable.Rows.Count > 0)
            {
                ViewState["UADD"] = DataTable.Rows[0]["UADD"].ToString();
                ViewState["UDELETE"] = DataTable.Rows[0]["UDELETE"].ToString();
                ViewState["UEDIT"] = DataTable.Rows[0]["UEDIT"].ToString();
                ViewState["UPRINT"] = DataTable.Rows[0]["UPRINT"].ToString();
                ViewState["UVIEW"] = DataTable.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";
            }
            proxy = null; Hashtable = null; DataTable = null;
        }
        catch (Exception ex)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            // On failure every right becomes "False" and the exception text is shown in
            // lblMessage.
            lblMessage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Loads the branches for the session user and financial year. ShortCode is displayed, and ID
    /// becomes the value that later calls send as BranchID.
    /// </summary>
    private void BindBranch()
    {
        try
        {
            WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
            Hashtable Hashtable = new Hashtable();
            DataTable DataTable = new DataTable();

            Hashtable.Add("Identity", "BindBranch");
            Hashtable.Add("UserID", Session["Userid"].ToString());
            Hashtable.Add("FY", Session["FY"].ToString());
            DataTable = proxy.GetTable("Usp_MasterBindData", Hashtable);
            ddlBranch.DataTextField = "ShortCode";
            ddlBranch.DataValueField = "ID";
            ddlBranch.DataSource = DataTable;
            ddlBranch.DataBind();

            proxy = null; Hashtable = null; DataTable = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Loads the classes of the selected branch and puts a placeholder row with the text "Class" at
    /// index 0. No ID is assigned to that row, unlike BindClassSectionWise, which gives its
    /// placeholder "0".
    /// </summary>
    private void DDLBindClass()
    {
        try
        {
            WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
            Hashtable Hashtable = new Hashtable();
            DataTable DataTable = new DataTable();
            Hashtable.Add("Identity", "mstBindClass");
            Hashtable.Add("BranchID", ddlBranch.SelectedValue);
            DataTable = proxy.GetTable("Usp_MasterBindData", Hashtable);
            DataRow dr = DataTable.NewRow();
            dr["Class"] = "Class";
            DataTable.Rows.InsertAt(dr, 0);
            ddlClass.DataSource = DataTable;
            ddlClass.DataTextField = "Class";
            ddlClass.DataValueField = "ID";
            ddlClass.DataBind();

            proxy = null; Hashtable = null; DataTable = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Loads every section from the master table, not filtered by class, under a "Section"
    /// placeholder. After a class change, BindClassSectionWise replaces this list with the sections
    /// of that class.
    /// </summary>
    private void DDLBindSection()
    {
        try
        {
            WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
            Hashtable Hashtable = new Hashtable();
            DataTable DataTable = new DataTable();
            Hashtable.Add("Identity", "mstBindDD");
            Hashtable.Add("TableName", "Section");
            DataTable = proxy.GetTable("Usp_MasterBindData", Hashtable);
            DataRow dr = DataTable.NewRow();
            dr["FullName"] = "Section";
            DataTable.Rows.InsertAt(dr, 0);
            ddlSection.DataTextField = "FullName";
            ddlSection.DataValueField = "ID";
            ddlSection.DataSource = DataTable;
            ddlSection.DataBind();



            proxy = null; Hashtable = null; DataTable = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }

    /// <summary>
    /// No placeholder row is inserted, so the first group is selected once the list is bound.
    /// Setting ddlGroup.SelectedIndex to -1 elsewhere clears the selection, and a DropDownList then
    /// reports its first item as selected, so that first group is used again.
    /// </summary>
    private void BindGroup()
    {
        try
        {
            WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
            Hashtable Hashtable = new Hashtable();
            DataTable DataTable = new DataTable();

            Hashtable.Add("Identity", "mstBindDD");
            Hashtable.Add("TableName", "Group");
            DataTable = proxy.GetTable("Usp_MasterBindData", Hashtable);

            ddlGroup.DataSource = DataTable;
            ddlGroup.DataTextField = "FullName";
            ddlGroup.DataValueField = "ID";
            ddlGroup.DataBind();
            proxy = null; Hashtable = null; DataTable = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Sends the current branch, class, section and group, plus the financial year from the
    /// session, to BindStudentGroup and shows the students it returns. If rows come back, the count
    /// and the panel are updated as well.
    /// </summary>
    private void BindGrdFeeOptional()
    {
        try
        {
            WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
            Hashtable Hashtable = new Hashtable();
            DataTable DataTable = new DataTable();

            Hashtable.Add("ClassID", ddlClass.SelectedValue);
            Hashtable.Add("SectionID", ddlSection.SelectedValue);
            Hashtable.Add("BranchID", ddlBranch.SelectedValue);
            Hashtable.Add("FY", Session["FY"]);
            Hashtable.Add("FYID", Session["ID"]);
            Hashtable.Add("GroupID", ddlGroup.SelectedValue);
            Hashtable.Add("Identity", "BindStudentGroup");
            DataTable = proxy.GetTable("USP_tblAdmission", Hashtable);
            if (DataTable.Rows.Count > 0)
            {
                GrdFeeOptional.DataSource = DataTable;
                GrdFeeOptional.DataBind();
                lblRecordCount.Text = DataTable.Rows.Count.ToString();
                panelShowTransportFee.Visible = true;
            }
            else
            {
                // An empty string is an enumerable with no items, so the grid binds zero rows.
                // lblRecordCount and the panel visibility keep their earlier values.
                GrdFeeOptional.DataSource = string.Empty;
                GrdFeeOptional.DataBind();
            }

            proxy = null; Hashtable = null; DataTable = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Returns without a message when the session has no user. Saving happens only when the button
    /// reads "Save" and UADD is "True"; any other case shows the permission-denied overlay.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        if (Session["UserID"] == null)
        {
            return;
        }
        lblMessage.Style.Add("display", "block");
        try
        {
            // UADD was stored in ViewState on the first request, either set directly for ADMIN or
            // read through CheckPermission for USER.
            if (btnSave.Text == "Save" && ViewState["UADD"].ToString() == "True")
            {
                WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
                Hashtable Hashtable = new Hashtable();

                Hashtable.Add("FY", Session["FY"]);
                Hashtable.Add("FYID", Session["ID"]);
                Hashtable.Add("GroupID", ddlGroup.SelectedValue);
                Hashtable.Add("ClassID", ddlClass.SelectedValue);
                Hashtable.Add("SectionID", ddlSection.SelectedValue);
                Hashtable.Add("BranchID", ddlBranch.SelectedValue);
                Hashtable.Add("Identity", "DeleteGroup");
                // DeleteGroup first removes the current allocation for this group, class, section,
                // branch and year, and the loop then inserts only the checked rows. So unchecked
                // rows end up unallocated, and if the grid has no rows the group is simply
                // cleared.
                proxy.GetExecuteQuery("USP_tblAdmission", Hashtable);

                // Each checked row overwrites lblMessage, so the overlay shown reflects the insert
                // of the last checked row. If no row is checked, lblMessage keeps the text it had
                // before.
                foreach (GridViewRow dr in GrdFeeOptional.Rows)
                {
                    var isOptional = (CheckBox)dr.FindControl("chkIsOptional");
                    var lblAdmissionNo = (Label)dr.FindControl("lblAdmissionNo");
                    var lblAdminID = (Label)dr.FindControl("lblAdminID");

                  
                        // Each row gets a new proxy and Hashtable, because Hashtable.Add would
                        // throw on a key added by the previous row.
                        proxy = new WebService.SmsServicesClient();
                        Hashtable = new Hashtable();
                        Hashtable.Add("FY", Session["FY"]);
                        Hashtable.Add("FYID", Session["ID"]);
                        Hashtable.Add("GroupID", ddlGroup.SelectedValue);
                        // AdmissionID comes from the lblAdminID label inside the row template, not
                        // from any cell text.
                        Hashtable.Add("AdmissionID", lblAdminID.Text);
                        Hashtable.Add("ClassID", ddlClass.SelectedValue);
                        Hashtable.Add("SectionID", ddlSection.SelectedValue);
                        if (isOptional.Checked == true)
                        {
                            Hashtable.Add("Identity", "InsertGroup");
                            // GetExecuteQuery returns a count; anything above zero counts as
                            // saved. For example, a return of 1 shows the success overlay and 0
                            // shows "Record Not Saved".
                            int num = proxy.GetExecuteQuery("USP_tblAdmission", Hashtable);
                            if (num > 0)
                            {
                                lblMessage.Text = "<div class='overlay1'>" +
                                "<div id='fadeandscale' class='well'>" +
                                "<h4>Record Saved Successfully !!</h4>" +
                                "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                            }
                            else
                            {
                                lblMessage.Text = "<div class='overlay1'>" +
                                 "<div id='fadeandscale_Error' class='wel'>" +
                                 "<h4>Record Not Saved !!</h4>" +
                                 "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                            }
                        }
                        proxy = null; Hashtable = null;
                    
                }
                proxy = null; Hashtable = null;
            }
            else
            {
                lblMessage.Text = "<div class='overlay1'>" +
                                "<div id='fadeandscale_Error' class='well'>" +
                                "<h4>Permission Denied...</h4>" +
                                "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex) { lblMessage.Text = ex.Message; }
        // Runs after success, denial or an exception, so the grid is reloaded with whatever the
        // procedure now returns for the current selection.
        BindGrdFeeOptional();


    }
    /// <summary>
    /// Hides the previous message, then lists the students for the newly chosen group.
    /// </summary>
    protected void ddlGroup_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "none");
        BindGrdFeeOptional();
    }
    /// <summary>
    /// Copies the header checkbox state to chkIsOptional in every row of the current grid. This
    /// changes only the page; nothing is stored until Save is clicked.
    /// </summary>
    protected void CheckBoxHeader_CheckedChanged(object sender, EventArgs e)
    {
        try
        {
            lblMessage.Style.Add("display", "none");
            CheckBox ChkBoxHeader = (CheckBox)GrdFeeOptional.HeaderRow.FindControl("CheckBoxHeader");
            foreach (GridViewRow row in GrdFeeOptional.Rows)
            {
                CheckBox ChkBoxRows = (CheckBox)row.FindControl("chkIsOptional");
                if (ChkBoxHeader.Checked == true)
                {
                    ChkBoxRows.Checked = true;

                }
                else
                {
                    ChkBoxRows.Checked = false;
                }
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Clearing the selections makes the first branch, class, section and group current. Classes
    /// and groups are then rebound for that branch, and the grid is emptied with "#" as its count.
    /// The section list is not rebound, so it keeps the items it last had.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        ddlGroup.SelectedIndex = -1;
        ddlClass.SelectedIndex = -1;
        ddlSection.SelectedIndex = -1;
        ddlBranch.SelectedIndex = -1;
        DDLBindClass();
        BindGroup();
        lblMessage.Style.Add("display", "none");
        lblRecordCount.Text = "#";
        GrdFeeOptional.DataSource = string.Empty;
        GrdFeeOptional.DataBind();
    }
    /// <summary>
    /// Changing the branch rebinds classes and groups, but the sections and the grid are left as
    /// they are.
    /// </summary>
    protected void ddlBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "none");
        DDLBindClass();
        BindGroup();
    }

    /// <summary>
    /// Replaces the section list with the sections of the selected class for the session year,
    /// under a "Select" placeholder whose ID is "0". For example, a class with sections A and B
    /// gives the items Select(0), A and B.
    /// </summary>
    private void BindClassSectionWise()
    {
        try
        {
            WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
            Hashtable Hashtable = new Hashtable();
            DataTable DataTable = new DataTable();
            Hashtable.Add("Identity", "SectionClassWise");
            Hashtable.Add("ClassID", ddlClass.SelectedValue);
            Hashtable.Add("FY", Session["FY"]);
            DataTable = proxy.GetTable("Usp_MasterBindData", Hashtable);
            DataRow dr = DataTable.NewRow();
            dr["Section"] = "Select";
            dr["ID"] = "0";
            DataTable.Rows.InsertAt(dr, 0);
            ddlSection.DataSource = DataTable;
            ddlSection.DataTextField = "Section";
            ddlSection.DataValueField = "ID";
            ddlSection.DataBind();

            proxy = null; Hashtable = null; DataTable = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }

    /// <summary>
    /// The sections are rebound first, so the grid query that follows sends the new placeholder
    /// value "0" as SectionID. The group is reset to its first item before the grid reloads.
    /// </summary>
    protected void ddlClass_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindClassSectionWise();
        ddlGroup.SelectedIndex = -1;
        BindGrdFeeOptional();

    }
    /// <summary>
    /// Changing the section also resets the group to its first item before the students are
    /// reloaded.
    /// </summary>
    protected void ddlSection_SelectedIndexChanged(object sender, EventArgs e)
    {
        ddlGroup.SelectedIndex = -1;
        BindGrdFeeOptional();

    }
}
