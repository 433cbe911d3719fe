/*
 * Lets a logged-in user pick a branch, class, section and fee header, list the matching students,
 * tick the ones who take that optional fee, and store the ticks. On the first request, Page_Load
 * puts five permission flags in ViewState and then fills the dropdowns. Later postbacks read those
 * flags, and btnSave_Click checks UADD. Changing the branch rebinds the class and fee-header
 * lists, and changing the fee header loads the grid. Saving first deletes the stored rows for the
 * whole selection, then inserts one row for each ticked student, then reloads the grid. Every data
 * call passes a Hashtable whose "Identity" entry picks the stored procedure's branch.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using WebService;
using System.Collections;
using System.Data;

public partial class Student_OptionalFees : System.Web.UI.Page
{
     /// <summary>
     /// Set only by GetInstututionType and read right after it in Page_Load. A new page object is
     /// built for each request, so the value is empty again on every postback.
     /// </summary>
     private string Branchtype = string.Empty;
    protected void Page_Load(object sender, EventArgs e)
    {
        // A missing UserID sends the user to the login page. Passing true ends the response, so
        // nothing below runs.
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                ViewState["PageNumber"] = 1;
                // The user type is upper-cased, so "admin" and "Admin" both match. Any type other
                // than ADMIN or USER skips both branches, and no dropdown is bound.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    // An admin starts with every right. The flags live in ViewState, so they stay
                    // in place across postbacks without being looked up again.
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    GetInstututionType();
                    // The match is exact and case-sensitive. Only a branch type of "College" makes
                    // admin rights come from CheckPermission, which may turn them all to "False".
                    if (Branchtype == "College")
                    {
                        CheckPermission();
                    }
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        // BindBranch must run first. DDLBindClass and DDLFeeHeader read
                        // ddlBranch.SelectedValue, which after binding is the first branch, so
                        // both lists start out filtered by that branch.
                        BindBranch();
                        DDLBindClass();
                        DDLBindSection();
                        DDLFeeHeader();
                        // Kept hidden until BindGrdFeeOptional finds at least one student.
                        panelShowTransportFee.Visible = false;
                    }
                    else
                    {
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!  </h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        BindBranch();
                        DDLBindClass();
                        DDLBindSection();
                        DDLFeeHeader();
                        panelShowTransportFee.Visible = false;
                    }
                    else
                    {
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
            }
        }
        else
        {
            Response.Redirect("~/Login.aspx", true);
        }
    }
    /// <summary>
    /// Reads BranchType from the first row that USP_masterBindData returns for GetBranchType. If no
    /// row comes back, Branchtype stays empty, the "College" test fails, and an admin keeps full
    /// rights. There is no try/catch here, so a service error escapes Page_Load.
    /// </summary>
    protected void GetInstututionType()
    {
        Branchtype=string.Empty;
        WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
        Hashtable htControl = new Hashtable();
        System.Data.DataTable dt = new System.Data.DataTable();
        htControl.Add("Identity", "GetBranchType");
        dt = objService.GetTable("USP_masterBindData", htControl);
        if (dt.Rows.Count > 0)
        {
            Branchtype = dt.Rows[0]["BranchType"].ToString();
        }

    }
    /// <summary>
    /// Sends the session user name, the session password and the menu name "Optional Fee" to
    /// USP_login. The first row's five columns are stored as strings. Elsewhere a right is granted
    /// only by the exact text "True", so a value such as "1" counts as denied.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            Hashtable htControl = new Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();

            htControl.Add("Identity","CheckPermission");
            htControl.Add("UserName", Session["UserName"]);
            htControl.Add("Password", Session["Password"]);
            htControl.Add("MenuName", "Optional Fee");
            dt = objService.GetTable("USP_login", htControl);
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
                // No matching permission row means every right is denied, including viewing the
                // page.
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";
            }
            objService = null;
            htControl = null;
            dt = null;
        }
        catch (Exception ex)
        {
            // Any failure also denies every right, and the exception text is shown in lblMessage.
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Loads the branches for the session user and financial year. No placeholder row is added, so
    /// the first real branch is selected by default. Any error, such as a missing session value, is
    /// caught and shown as text.
    /// </summary>
    private void BindBranch()
    {
        try
        {
            SmsServicesClient objService = new SmsServicesClient();
            Hashtable htControl = new Hashtable();
            DataTable dt = new DataTable();

            htControl.Add("Identity", "BindBranch");
            htControl.Add("UserID", Session["Userid"].ToString());
            htControl.Add("FY", Session["FY"].ToString());
            dt = objService.GetTable("Usp_MasterBindData", htControl);
            ddlBranch.DataTextField = "ShortCode";
            ddlBranch.DataValueField = "ID";
            ddlBranch.DataSource = dt;
            ddlBranch.DataBind();

            objService = null;
            htControl = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Loads the classes for the selected branch and adds a "Class" row at index 0. That row's ID
    /// is DBNull, which binds as an empty value, so choosing it sends ClassID "" to later calls.
    /// </summary>
    private void DDLBindClass()
    {
        try
        {
            SmsServicesClient objService = new SmsServicesClient();
            Hashtable htControl = new Hashtable();
            DataTable dt = new DataTable();

            htControl.Add("Identity", "mstBindClass");
            htControl.Add("BranchID", ddlBranch.SelectedValue);
            dt = objService.GetTable("Usp_MasterBindData", htControl);
            // NewRow copies the schema of the returned table. If that table has no "Class" column,
            // the assignment throws and the catch shows the message.
            DataRow dr = dt.NewRow();
            dr["Class"] = "Class";
            dt.Rows.InsertAt(dr, 0);
            ddlClass.DataSource = dt;
            ddlClass.DataTextField = "Class";
            ddlClass.DataValueField = "ID";
            ddlClass.DataBind();

            objService = null;
            htControl = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Sections come from the generic Section table and are not filtered by branch. They are bound
    /// only on the first load, and a branch change does not rebind them.
    /// </summary>
    private void DDLBindSection()
    {
        try
        {
            SmsServicesClient objService = new SmsServicesClient();
            Hashtable htControl = new Hashtable();
            DataTable dt = new DataTable();

            htControl.Add("Identity", "mstBindDD");
            htControl.Add("TableName", "Section");
            dt = objService.GetTable("Usp_MasterBindData", htControl);
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Section";
            dt.Rows.InsertAt(dr, 0);
            ddlSection.DataTextField = "FullName";
            ddlSection.DataValueField = "ID";
            ddlSection.DataSource = dt;
            ddlSection.DataBind();

            objService = null;
            htControl = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Fee headers depend on the selected branch, so this runs after BindBranch and again on every
    /// branch change. The "&lt;-Select-&gt;" placeholder has an empty value.
    /// </summary>
    private void DDLFeeHeader()
    {
        try
        {
            SmsServicesClient objService = new SmsServicesClient();
            Hashtable htControl = new Hashtable();
            DataTable dt = new DataTable();

            htControl.Add("BranchID", ddlBranch.SelectedValue);
            htControl.Add("Identity", "mstBindFeeHeader");
            dt = objService.GetTable("Usp_MasterBindData", htControl);
            DataRow dr = dt.NewRow();
            dr["FeeHeaderName"] = "<-Select->";
            dt.Rows.InsertAt(dr, 0);
            ddlFeeHeader.DataTextField = "FeeHeaderName";
            ddlFeeHeader.DataValueField = "ID";
            ddlFeeHeader.DataSource = dt;
            ddlFeeHeader.DataBind();

            objService = null;
            htControl = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Sends the current class, section, branch and fee header, plus the session FY and ID, and
    /// binds whatever students come back. Each ticked checkbox reflects the stored data that the
    /// procedure returns for that row.
    /// </summary>
    private void BindGrdFeeOptional()
    {
        try
        {
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            Hashtable htControl = new Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();
            htControl.Add("ClassID", ddlClass.SelectedValue);
            htControl.Add("SectionID", ddlSection.SelectedValue);
            htControl.Add("BranchID", ddlBranch.SelectedValue);
            htControl.Add("FY", Session["FY"]);
            htControl.Add("FYID", Session["ID"]);
            htControl.Add("FeeHeaderID", ddlFeeHeader.SelectedValue);
            htControl.Add("Identity", "BindStudent");
            dt = objService.GetTable("USP_mstStudentOptionalFees", htControl);
            if (dt.Rows.Count > 0)
            {
                GrdFeeOptional.DataSource = dt;
                GrdFeeOptional.DataBind();
                // The count is shown only when rows exist. An empty result leaves the earlier
                // count and panel visibility unchanged.
                lblRecordCount.Text = dt.Rows.Count.ToString();
                panelShowTransportFee.Visible = true;
            }
            else
            {
                // An empty string is an empty sequence of characters, so DataBind renders zero
                // rows.
                GrdFeeOptional.DataSource = string.Empty;
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Students Not Bind!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                GrdFeeOptional.DataBind();
            }
            objService = null;
            htControl = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Works only when the button reads "Save" and UADD is "True". Unticked students get no insert
    /// after the delete, so after a save only the ticked students have stored records for this
    /// selection. Every message overwrites lblMessage, so the last one written is the one shown.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Other handlers hide the label, so it is shown again here before any message is written.
        lblMessage.Style.Add("display", "block");
        try
        {
            if (btnSave.Text == "Save" && ViewState["UADD"].ToString() == "True")
            {
                WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
                Hashtable htControl = new Hashtable();

                htControl.Add("FY", Session["FY"]);
                htControl.Add("FYID", Session["ID"]);
                htControl.Add("FeeHeaderID", ddlFeeHeader.SelectedValue);
                htControl.Add("ClassID", ddlClass.SelectedValue);
                htControl.Add("SectionID", ddlSection.SelectedValue);
                htControl.Add("BranchID", ddlBranch.SelectedValue);
                htControl.Add("Identity", "Delete");
                // The delete runs only when the grid has rows. With an empty grid, result is 0 and
                // "Record not Deleted" is shown even though nothing was tried.
                int result = GrdFeeOptional.Rows.Count > 0 ? objService.GetExecuteQuery("USP_mstStudentOptionalFees", htControl) : 0;
                if (result > 0)
                {
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                else
                {
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record not Deleted !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }


                // The message after the loop comes from the last ticked row. For example, with
                // three ticked rows where the second insert fails and the third succeeds, "Record
                // Saved Successfully" is shown. If no row is ticked, the delete message stays.
                foreach (GridViewRow gvrow in GrdFeeOptional.Rows)
                {
                    // These IDs must match the grid template. A missing control gives null, and
                    // the NullReferenceException drops to the outer catch partway through the
                    // loop. By then the delete and the earlier inserts have already run.
                    CheckBox chkBx = (CheckBox)gvrow.FindControl("chkIsOptional");
                    Label lblAdmn = (Label)gvrow.FindControl("lblAdmissionNo");
                    Label lblid = (Label)gvrow.FindControl("lblAdminID");
                    WebService.SmsServicesClient objService1 = new WebService.SmsServicesClient();
                    Hashtable htControl1 = new Hashtable();
                    
                    htControl1.Add("FY", Session["FY"]);
                    htControl1.Add("FYID", Session["ID"]);
                    htControl1.Add("FeeHeaderID", ddlFeeHeader.SelectedValue);
                    // The admission ID is read from the hidden lblAdminID label in each row.
                    htControl1.Add("AdmissionID", lblid.Text);
                    htControl1.Add("ClassID", ddlClass.SelectedValue);
                    htControl1.Add("SectionID", ddlSection.SelectedValue);
                    htControl1.Add("IsOptional", 1);
                    if (chkBx.Checked)
                    {
                        htControl1.Add("Identity", "Insert");
                        int result1 = objService1.GetExecuteQuery("USP_mstStudentOptionalFees", htControl1);
                        if (result1 > 0)
                        {
                            lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully !!</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                        }
                        else
                        {
                            lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='wel'><h4>Record Not Saved !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                        }

                    }

                    objService1 = null;
                    htControl1 = null;
                }

                objService = null;
                htControl = null;
            }
            else
            {
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
        // Always runs, even after a denial or an exception, so the grid shows the ticks as they
        // are stored now.
        BindGrdFeeOptional();
    }
    /// <summary>
    /// Hides any earlier message, then reloads the grid for the new fee header. Choosing
    /// "&lt;-Select-&gt;" sends an empty FeeHeaderID.
    /// </summary>
    protected void ddlFeeHeader_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "none");
        BindGrdFeeOptional();
    }
    /// <summary>
    /// Copies the header checkbox state to every row's chkIsOptional on the server. If the grid has
    /// never been bound, HeaderRow is null and the error is caught. The label was already hidden,
    /// so that error text stays hidden until a handler shows the label again.
    /// </summary>
    protected void CheckBoxHeader_CheckedChanged(object sender, EventArgs e)
    {
        try
        {
            lblMessage.Style.Add("display", "none");
            CheckBox head = (CheckBox)GrdFeeOptional.HeaderRow.FindControl("CheckBoxHeader");
            foreach (GridViewRow row in GrdFeeOptional.Rows)
            {
                CheckBox chkcheckbox = (CheckBox)row.FindControl("chkIsOptional");
                if (head.Checked)
                {
                    chkcheckbox.Checked = true;
                }
                else
                {
                    chkcheckbox.Checked = false;
                }
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Clearing SelectedIndex makes each DropDownList fall back to its first item. DDLBindClass and
    /// DDLFeeHeader therefore rebind for the first branch. The section list keeps its items, and
    /// the transport panel's visibility is not changed.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        ddlFeeHeader.SelectedIndex = -1;
        ddlClass.SelectedIndex = -1;
        ddlSection.SelectedIndex = -1;
        ddlBranch.SelectedIndex = -1;
        DDLBindClass();
        DDLFeeHeader();
        lblMessage.Style.Add("display", "none");
        lblRecordCount.Text = "#";
        GrdFeeOptional.DataSource = string.Empty;
        GrdFeeOptional.DataBind();
     }
    /// <summary>
    /// Only the class and fee-header lists are rebound. The grid keeps showing its earlier rows
    /// until the fee header changes.
    /// </summary>
    protected void ddlBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "none");
        DDLBindClass();
        DDLFeeHeader();
    }
}
