/*
 * Manages exam units for one financial year: a paged grid filtered by branch, exam class group,
 * term and search text, with a popup form to add or edit a unit, plus row delete, copying units
 * between class groups and copying them from the previous financial year. Every read and write
 * goes through WebService.SmsServicesClient, passing a stored procedure name and a Hashtable whose
 * "Identity" entry picks the operation. Page_Load fills five permission flags in ViewState
 * ("True"/"False" strings), and each action handler checks the matching flag before calling the
 * service. The popup's mode lives in btnSaveUnit.Text: GetData switches it to "Update", and
 * btnADD_Click and btnResetUnit_Click switch it back to "Save". Paging state is shared through
 * ViewState["PageNumber"] and ViewState["CountRecord"], which GridViewUnitLoad and the Go, Prev
 * and Next handlers read and write.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;


public partial class Unit : System.Web.UI.Page
{
    /// <summary>
    /// Without a session user the request is redirected. Binding happens only on the first request;
    /// on postbacks the dropdown contents and the ViewState flags carry over through view state.
    /// ddlBindBranch runs first because the other bind methods and the grid load read ddlBranch or
    /// ddlBran.SelectedValue.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                // GridViewUnitLoad uses this value whenever txtPageNo is blank or "0".
                ViewState["PageNumber"] = 1;
                // The comparison is on the upper-cased type, so "admin" and "Admin" also match.
                // Admins get all five flags set to "True" with no server check.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    ddlBindBranch();
                    GridTermList();
                    BindExamClassGroupID();
                    ddlBindTerm();
                    ddlBindAssesment();
                    GridViewUnitLoad();
                    BindExamClassGrid();
                    BindCopyExamClassGroup();
                    ddlBindMonthname();
                    BindData();
                    BindData1();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // For a "USER", the flags come only from CheckPermission, so it must run
                    // before UVIEW is read. Any other user type gets no flags and nothing is
                    // bound.
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        ddlBindBranch();
                        GridTermList();
                        BindExamClassGroupID();
                        ddlBindTerm();
                        GridViewUnitLoad();
                        BindExamClassGrid();
                        BindCopyExamClassGroup();
                        ddlBindAssesment();
                        ddlBindMonthname();
                        BindData();
                        BindData1();
                    }
                    else
                    {
                        // The grid and lists are left unbound, and the denial text goes into
                        // lblContentMessage.
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
            }
        }
        else
        {
            // Passing true ends the response, so no further page processing runs for a user
            // without a session.
            Response.Redirect("~/Login.aspx", true);
        }
    }
    /// <summary>
    /// Sends the session user name, password and the menu name "Unit" to USP_login under
    /// "CheckPermission", then copies the five permission columns of the first returned row into
    /// ViewState as strings. If no row comes back, or any exception occurs, all five flags become
    /// "False", so a failed check denies everything. On an exception the message is also shown in
    /// lblMsg.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient client = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "CheckPermission");
            ht.Add("UserName", Session["UserName"]);
            ht.Add("Password", Session["Password"]);
            ht.Add("MenuName", "Unit");
            dt = client.GetTable("USP_login", ht);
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
            client = null;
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
    /// Opens the popup (light plus the fade overlay) in "Save" mode with the key fields enabled. It
    /// rebinds the branch, class group and assessment lists so the form starts from fresh data.
    /// btnSaveUnit_Click reads the "Save" text to choose INSERT.
    /// </summary>
    protected void btnADD_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        lblUnitMassage.Style.Add("display", "none");
        if (ViewState["UADD"].ToString() == "True")
        {
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            btnSaveUnit.Text = "Save";
            ddlExamClassGroupID.Enabled = true;
            ddlBranch.Enabled = true;
            ddlBindBranch();
            BindExamClassGroupID();
            ddlBindAssesment();
            ddlTerm.Enabled = true;
            ddlAssesment.Enabled = true;
        }
        else
        {
            lblMsg.Style.Add("display", "block");
            lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    /// <summary>
    /// Closing the popup hides it and every message, reloads the grid and clears the form. The
    /// order box goes back to its default of "1".
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblContentMessage.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        lblUnitMassage.Style.Add("display", "none");
        GridViewUnitLoad();
        clear();
        txtOrder.Text = "1";
    }
    /// <summary>
    /// Builds the filter from the grid-side controls (ddlBran, ddlexamgroup, ddlTermG and the
    /// search box), plus FY and user name, and asks USP_mstExamUnit_New for one page. The total
    /// record count is read from the "count" column of the first returned row and stored in
    /// CountRecord for the Go and Next handlers. An empty result clears the grid and sets the count
    /// to 0. Errors are shown as a browser alert.
    /// </summary>
    protected void GridViewUnitLoad()
    {
        try
        {
            WebService.SmsServicesClient client = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "GridBind");
            ht.Add("BranchID", ddlBran.SelectedValue);
            ht.Add("FY", Session["FY"].ToString());
            ht.Add("UserName", Session["UserName"].ToString());
            // A typed page number takes priority over ViewState. Prev, Next and the filter
            // handlers clear the box so the stored page is used instead. Non-numeric text makes
            // Convert.ToInt32 throw, and that ends in the catch below.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                ht.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                ht.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }
            ht.Add("ExamGroupID", ddlexamgroup.SelectedValue);
            ht.Add("TermID", ddlTermG.SelectedValue);
            ht.Add("SearchItem", txtSearchUnitName.Text.Trim());
            dt = client.GetTable("USP_mstExamUnit_New", ht);
            if (dt.Rows.Count > 0)
            {
                GridViewUnit.DataSource = dt;
                GridViewUnit.DataBind();
                // The count is the total across all pages, not the rows on this page. For example,
                // 45 matching units with 10 shown still give "45".
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                GridViewUnit.DataSource = null;
                GridViewUnit.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            client = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// CommandArgument carries the unit ID. The two command names are checked separately. "Edits"
    /// needs UEDIT, opens the popup and fills it through GetData. "Deletes" needs UDELETE and calls
    /// Delete. A non-numeric argument throws here, because this handler has no try.
    /// </summary>
    protected void GridViewUnit_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edits")
        {
            if (ViewState["UEDIT"].ToString() == "True")
            {
                lblContentMessage.Style.Add("display", "none");
                lblMsg.Style.Add("display", "none");
                lblUnitMassage.Style.Add("display", "none");
                string id = e.CommandArgument.ToString();
                light.Style.Add("display", "block");
                fade.Style.Add("display", "block");
                ddlBindTerm();
                GetData(Convert.ToInt32(id));
            }
            else
            {
                lblMsg.Style.Add("display", "block");
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        if (e.CommandName == "Deletes")
        {
            // lblMsg is made visible before the permission check, so it shows either Delete's
            // result text or the denial text.
            lblMsg.Style.Add("display", "block");
            if (ViewState["UDELETE"].ToString() == "True")
            {
                string id = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(id));
            }
            else
            {
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }
    /// <summary>
    /// Fills the popup's class group list for the branch chosen in the popup (ddlBranch), with
    /// "Select"/"0" first. If the service returns no rows, the list keeps its previous items.
    /// </summary>
    private void BindExamClassGroupID()
    {
        try
        {
            WebService.SmsServicesClient client = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("TableName", "ExamClassGroup");
            ht.Add("FY", Session["FY"]);
            ht.Add("BranchID", ddlBranch.SelectedValue);
            ht.Add("Identity", "BindExamClassGroup");
            dt = client.GetTable("USP_mstExamUnit_New", ht);
            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.NewRow();
                dr["FullName"] = "Select";
                dr["ID"] = "0";
                dt.Rows.InsertAt(dr, 0);
                ddlExamClassGroupID.DataTextField = "FullName";
                ddlExamClassGroupID.DataValueField = "ID";
                ddlExamClassGroupID.DataSource = dt;
                ddlExamClassGroupID.DataBind();
            }
            client = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Same procedure and identity as BindExamClassGroupID, but it filters by the grid's branch
    /// (ddlBran) and fills the grid filter list ddlexamgroup.
    /// </summary>
    private void BindExamClassGrid()
    {
        try
        {
            WebService.SmsServicesClient client = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("TableName", "ExamClassGroup");
            ht.Add("FY", Session["FY"]);
            ht.Add("BranchID", ddlBran.SelectedValue);
            ht.Add("Identity", "BindExamClassGroup");
            dt = client.GetTable("USP_mstExamUnit_New", ht);
            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.NewRow();
                dr["FullName"] = "Select";
                dr["ID"] = "0";
                dt.Rows.InsertAt(dr, 0);
                ddlexamgroup.DataTextField = "FullName";
                ddlexamgroup.DataValueField = "ID";
                ddlexamgroup.DataSource = dt;
                ddlexamgroup.DataBind();
            }
            client = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Fills the copy-target class group list for the grid's branch. The "Select" row is added even
    /// when no rows come back, so an empty result still binds a list holding only "Select". This
    /// only needs the returned table to have FullName and ID columns; otherwise the indexer throws
    /// and the error is alerted.
    /// </summary>
    private void BindCopyExamClassGroup()
    {
        try
        {
            WebService.SmsServicesClient client = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("FY", Session["FY"]);
            ht.Add("BranchID", ddlBran.SelectedValue);
            ht.Add("Identity", "CopyExamClassGroup");

            dt = client.GetTable("USP_mstExamUnit_New", ht);
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);
            ddlexamgroupCopy.DataTextField = "FullName";
            ddlexamgroupCopy.DataValueField = "ID";
            ddlexamgroupCopy.DataSource = dt;
            ddlexamgroupCopy.DataBind();
            client = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Runs only once a real class group is chosen (index above the "Select" row). The request
    /// carries only the identity, so the term list is the same for every class group. It targets
    /// the popup's ddlTerm.
    /// </summary>
    private void ddlBindTerm()
    {
        if (ddlExamClassGroupID.SelectedIndex > 0)
        {
            try
            {
                WebService.SmsServicesClient client = new WebService.SmsServicesClient();
                Hashtable ht = new Hashtable();
                DataTable dt = new DataTable();
                ht.Add("Identity", "BindTerm");
                dt = client.GetTable("USP_mstExamTerm", ht);
                if (dt.Rows.Count > 0)
                {
                    DataRow dr = dt.NewRow();
                    dr["TermName"] = "Select";
                    dr["ID"] = "0";
                    dt.Rows.InsertAt(dr, 0);
                    ddlTerm.DataSource = dt;
                    ddlTerm.DataTextField = "TermName";
                    ddlTerm.DataValueField = "ID";

                    ddlTerm.DataBind();
                }
                client = null;
                ht = null;
                dt = null;
            }
            catch (Exception ex)
            {
                ShowMessage(ex.Message);
            }
        }
    }
    /// <summary>
    /// Same term query as ddlBindTerm, but it always runs and fills the grid filter list ddlTermG.
    /// </summary>
    private void GridTermList()
    {
        try
        {
            WebService.SmsServicesClient client = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "BindTerm");
            dt = client.GetTable("USP_mstExamTerm", ht);
            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.NewRow();
                dr["TermName"] = "Select";
                dr["ID"] = 0;
                dt.Rows.InsertAt(dr, 0);
                ddlTermG.DataSource = dt;
                ddlTermG.DataTextField = "TermName";
                ddlTermG.DataValueField = "ID";
                ddlTermG.DataBind();
            }
            client = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }

    }
    /// <summary>
    /// Loads assessments for the current FY, popup class group and popup term, and always puts
    /// "Select"/"0" first. If no class group or term is chosen, the values sent are those of the
    /// "Select" rows or of empty lists.
    /// </summary>
    private void ddlBindAssesment()
    {
        try
        {
            WebService.SmsServicesClient client = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "BindAssesment");
            ht.Add("FY", Session["FY"]);
            ht.Add("ExamClassGroupID", ddlExamClassGroupID.SelectedValue);
            ht.Add("TermID", ddlTerm.SelectedValue);
            dt = client.GetTable("USP_mstExamAssesment_New", ht);
            DataRow dr = dt.NewRow();
            dr["AssesmentName"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);
            ddlAssesment.DataTextField = "AssesmentName";
            ddlAssesment.DataValueField = "ID";
            ddlAssesment.DataSource = dt;
            ddlAssesment.DataBind();
            client = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Setting SelectedIndex to -1 clears the selection, so each list shows its first item,
    /// normally "Select". It also hides both message labels.
    /// </summary>
    private void clear()
    {
        ddlExamClassGroupID.SelectedIndex = -1;
        ddlTerm.SelectedIndex = -1;
        ddlAssesment.SelectedIndex = -1;
        txtUnit.Text = string.Empty;
        ddlAddTotal.SelectedIndex = -1;
        ddlRoundMark.SelectedIndex = -1;
        ddlfeepaiduptomonth.SelectedIndex = -1;
        lblUnitMassage.Text = string.Empty;
        lblMsg.Text = string.Empty;
        lblUnitMassage.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// The action depends on both the button text and a flag: "Save" with UADD sends INSERT, and
    /// "Update" with UEDIT sends Update using the ID held in lblID (set by GetData). Any other
    /// pairing, such as "Update" without UEDIT, shows a denial. A result above 0 from
    /// GetExecuteQuery counts as success, and only then is the grid reloaded. The popup stays open
    /// either way.
    /// </summary>
    protected void btnSaveUnit_Click(object sender, EventArgs e)
    {

        lblUnitMassage.Style.Add("display", "block");
        if (btnSaveUnit.Text == "Save" && ViewState["UADD"].ToString() == "True")
        {
            WebService.SmsServicesClient client = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            ht.Add("FY", Session["FY"]);
            ht.Add("ExamClassGroupID", ddlExamClassGroupID.SelectedValue);
            ht.Add("TermID", ddlTerm.SelectedValue);
            ht.Add("AssesmentID", ddlAssesment.SelectedValue);
            ht.Add("UnitName", txtUnit.Text.Trim());
            // AddInTotal, Round and RoundPlace are sent as the shown item text, while the fee
            // month is sent as its value ("0" when "Select" is chosen).
            ht.Add("AddInTotal", ddlAddTotal.SelectedItem.Text);
            ht.Add("Round", ddlRoundMark.SelectedItem.Text);
            ht.Add("Orderid", txtOrder.Text.Trim());
            ht.Add("RoundPlace", ddlRoundPlace.SelectedItem.Text);
            ht.Add("feepaiduptomonth", ddlfeepaiduptomonth.SelectedValue);
            ht.Add("PublishDate", txtpubDate.Text.Trim());
            ht.Add("Identity", "INSERT");

            int result = client.GetExecuteQuery("USP_mstExamUnit_New", ht);
            if (result > 0)
            {
                lblUnitMassage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                GridViewUnitLoad();
            }
            else
            {
                lblUnitMassage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record not Saved</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            client = null;
            ht = null;

        }
        else if (btnSaveUnit.Text == "Update" && ViewState["UEDIT"].ToString() == "True")
        {
            lblUnitMassage.Style.Add("display", "block");
            WebService.SmsServicesClient client = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            // lblID is filled only by GetData, so Update mode depends on a record having been
            // loaded first.
            ht.Add("ID", lblID.Text);
            ht.Add("FY", Session["FY"]);
            ht.Add("ExamClassGroupID", ddlExamClassGroupID.SelectedValue);
            ht.Add("TermID", ddlTerm.SelectedValue);
            ht.Add("AssesmentID", ddlAssesment.SelectedValue);
            ht.Add("UnitName", txtUnit.Text.Trim());
            ht.Add("AddInTotal", ddlAddTotal.SelectedItem.Text);
            ht.Add("Round", ddlRoundMark.SelectedItem.Text);
            ht.Add("Orderid", txtOrder.Text.Trim());
            ht.Add("RoundPlace", ddlRoundPlace.SelectedItem.Text);
            ht.Add("PublishDate", txtpubDate.Text.Trim());
            ht.Add("feepaiduptomonth", ddlfeepaiduptomonth.SelectedValue);
            ht.Add("Identity", "Update");
            int result = client.GetExecuteQuery("USP_mstExamUnit_New", ht);
            if (result > 0)
            {
                lblUnitMassage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                GridViewUnitLoad();
            }
            else
            {
                lblUnitMassage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Updated</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            client = null;
            ht = null;
        }
        else
        {
            lblUnitMassage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    /// <summary>
    /// Puts the popup back into add mode: "Save" text, key fields enabled again after GetData
    /// locked them, order "1", and fresh branch and class group lists. The round place and fee
    /// month selections are not touched here.
    /// </summary>
    protected void btnResetUnit_Click(object sender, EventArgs e)
    {
        ddlExamClassGroupID.SelectedIndex = -1;
        ddlTerm.SelectedIndex = -1;
        ddlAssesment.SelectedIndex = -1;
        txtUnit.Text = string.Empty;
        ddlAddTotal.SelectedIndex = -1;
        ddlRoundMark.SelectedIndex = -1;
        lblUnitMassage.Text = string.Empty;
        lblUnitMassage.Style.Add("display", "none");
        btnSaveUnit.Text = "Save";
        ddlExamClassGroupID.Enabled = true;
        ddlTerm.Enabled = true;
        ddlAssesment.Enabled = true;
        txtUnit.Enabled = true;
        txtOrder.Text = "1";
        ddlBranch.Enabled = true;
        ddlBindBranch();

        BindExamClassGroupID();

    }
    /// <summary>
    /// Loads one unit by ID and fills the popup step by step. It sets the branch, rebinds class
    /// groups for that branch, selects the class group, binds terms (which needs that class group
    /// selected), selects the term, then binds and selects the assessment. Each list must be bound
    /// before its value is set, and each child list reads its parent's SelectedValue, so this order
    /// cannot be changed. The key fields are then locked and the mode becomes "Update". If no row
    /// is returned nothing changes, although the caller has already shown the popup.
    /// </summary>
    private void GetData(int ID)
    {
        WebService.SmsServicesClient client = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();
        ht.Add("Identity", "GetData");
        ht.Add("FY", Session["FY"]);
        ht.Add("ID", ID);
        dt = client.GetTable("USP_mstExamUnit_New", ht);
        if (dt.Rows.Count > 0)
        {
            ddlBranch.SelectedValue = dt.Rows[0]["BranchID"].ToString();
            lblID.Text = dt.Rows[0]["ID"].ToString();
            BindExamClassGroupID();
            // Setting Text on a list control selects the item whose value equals the given string.
            ddlExamClassGroupID.Text = dt.Rows[0]["ExamClassGroupID"].ToString();
            ddlBindTerm();
            ddlTerm.SelectedValue = dt.Rows[0]["TermID"].ToString();
            ddlBindAssesmentEDIT();
            ddlAssesment.SelectedValue = dt.Rows[0]["AssesmentID"].ToString();
            txtUnit.Text = dt.Rows[0]["UnitName"].ToString();
            ddlAddTotal.Text = dt.Rows[0]["AddInTotal"].ToString();
            ddlRoundMark.Text = dt.Rows[0]["Round"].ToString();
            txtOrder.Text = dt.Rows[0]["Orderid"].ToString();
            ddlRoundPlace.Text = dt.Rows[0]["RoundPlace"].ToString();
            ddlfeepaiduptomonth.SelectedValue = dt.Rows[0]["Feepaiduptomonth"].ToString();

            // Convert.ToString turns a DBNull publish date into an empty string rather than
            // throwing.
            txtpubDate.Text = Convert.ToString(dt.Rows[0]["PublishDate"]);

            ddlExamClassGroupID.Enabled = false;
            ddlTerm.Enabled = false;
            ddlAssesment.Enabled = false;
            ddlBranch.Enabled = false;

            btnSaveUnit.Text = "Update";
            // CheckValidation reads lblID, ddlBranch and ddlExamClassGroupID, so it has to run
            // after they are set above. A count above 0 locks the two rounding lists, and 0
            // unlocks them.
            int res = CheckValidation();
            if (res > 0)
            {
                ddlRoundMark.Enabled = false;
                ddlRoundPlace.Enabled = false;

            }
            else
            {

                ddlRoundMark.Enabled = true;
                ddlRoundPlace.Enabled = true;
            }
        }
        client = null;
        ht = null;
        dt = null;
    }
    /// <summary>
    /// Same as ddlBindAssesment but with the "BindAssesmentedit" identity. GetData uses this
    /// variant when loading a record, and the add path uses the other.
    /// </summary>
    private void ddlBindAssesmentEDIT()
    {
        try
        {
            WebService.SmsServicesClient client = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "BindAssesmentedit");
            ht.Add("FY", Session["FY"]);
            ht.Add("ExamClassGroupID", ddlExamClassGroupID.SelectedValue);
            ht.Add("TermID", ddlTerm.SelectedValue);
            dt = client.GetTable("USP_mstExamAssesment_New", ht);
            DataRow dr = dt.NewRow();
            dr["AssesmentName"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);
            ddlAssesment.DataTextField = "AssesmentName";
            ddlAssesment.DataValueField = "ID";
            ddlAssesment.DataSource = dt;
            ddlAssesment.DataBind();
            client = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Deletes by ID and FY. A result above 0 shows success and reloads the grid. Exceptions are
    /// only written to the console, so the user sees whatever lblMsg already held.
    /// </summary>
    private void Delete(int ID)
    {
        try
        {
            WebService.SmsServicesClient client = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            ht.Add("ID", ID);
            ht.Add("FY", Session["FY"]);
            ht.Add("Identity", "Delete");
            int result = client.GetExecuteQuery("USP_mstExamUnit_New", ht);
            if (result > 0)
            {
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale5' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                GridViewUnitLoad();
                GridViewUnitLoad();
            }
            else
            {
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error5' class='well'><h4>Record Not Deleted.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            client = null;
            ht = null;
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex);
        }
    }
    /// <summary>
    /// Accepts a typed page only if it is within the page count, figured at 10 rows per page. For
    /// example, CountRecord 45 gives 4.5, rounded up to 5 pages: page 5 is stored and loaded, and
    /// page 6 does nothing. Text that is not a number throws in Convert.ToInt32, and the exception
    /// message goes into lblMsg.
    /// </summary>
    protected void btnGrdGO_Click(object sender, EventArgs e)
    {
        lblMsg.Style.Add("display", "none");
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                double dblPageCount = Convert.ToDouble(ViewState["CountRecord"]) / 10;
                double pageCount = Math.Ceiling(dblPageCount);
                if (pageCount >= Convert.ToInt32(txtPageNo.Text))
                {
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    GridViewUnitLoad();
                }
            }
            else
            {
                lblMsg.Style.Add("display", "block");
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Clears the page box so GridViewUnitLoad falls back to ViewState, and steps back only while
    /// the page is above 1.
    /// </summary>
    protected void btnPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        lblUnitMassage.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                GridViewUnitLoad();
            }
        }
        catch (Exception ex)
        {
            lblMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Clears the page box, divides CountRecord by the current page, rounds up, and advances while
    /// the result exceeds 10. With CountRecord 45: page 4 gives 11.25, rounded to 12, so it moves
    /// to page 5; page 5 gives 9, so it stops.
    /// </summary>
    protected void btnNext_Click(object sender, ImageClickEventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        lblUnitMassage.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            double dblPageCount = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
            double pageCount = Math.Ceiling(dblPageCount);
            if (pageCount > 10.00)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
                GridViewUnitLoad();
            }

        }
        catch (Exception ex)
        {
            lblMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Resets to page 1 and reloads the grid. The search box is cleared only after the load, so
    /// that load still applies the typed search text.
    /// </summary>
    protected void ddlexamgroup_SelectedIndexChanged(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        GridViewUnitLoad();
        txtSearchUnitName.Text = string.Empty;
        lblContentMessage.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        lblUnitMassage.Style.Add("display", "none");
    }
    /// <summary>
    /// Fills txtUnit with the report name stored for the chosen branch, class group, term and
    /// assessment, then resets the add-in-total and rounding lists.
    /// </summary>
    protected void ddlAssesment_SelectedIndexChanged(object sender, EventArgs e)
    {
        ddlBindAssesmentname();
        ddlAddTotal.SelectedIndex = -1;
        ddlRoundMark.SelectedIndex = -1;
        lblContentMessage.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        lblUnitMassage.Style.Add("display", "none");

    }
    /// <summary>
    /// For a real term, it loads assessments for that term and the popup class group, with "Select"
    /// first. For "Select", the list is cut down to the "Select" item alone. Either way, the
    /// dependent selections are cleared and the order resets to "1". A non-numeric class group
    /// value makes Convert.ToInt32 throw into the catch.
    /// </summary>
    protected void ddlTerm_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        lblUnitMassage.Style.Add("display", "none");
        try
        {
            WebService.SmsServicesClient client = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            if (ddlTerm.SelectedIndex > 0)
            {
                ht.Add("TermID", Convert.ToInt32(ddlTerm.SelectedValue));
                ht.Add("Identity", "GetDataByTerm");
                ht.Add("ExamClassGroupID", Convert.ToInt32(ddlExamClassGroupID.SelectedValue));
                ht.Add("FY", Session["FY"]);
                dt = client.GetTable("USP_mstExamAssesment_New", ht);
                DataRow dr = dt.NewRow();
                dr["AssesmentName"] = "Select";
                dr["ID"] = "0";
                dt.Rows.InsertAt(dr, 0);
                ddlAssesment.DataSource = dt;
                ddlAssesment.DataTextField = "AssesmentName";
                ddlAssesment.DataValueField = "ID";
                ddlAssesment.DataBind();
            }

            else
            {
                ddlAssesment.Items.Clear();
                ddlAssesment.Items.Add(new ListItem("Select", "0"));
                ddlAssesment.DataTextField = "AssesmentName";
                ddlAssesment.DataValueField = "ID";
                ddlAssesment.DataBind();
            }
            client = null;
            ht = null;
            dt = null;

            ddlAddTotal.SelectedIndex = -1;
            ddlRoundMark.SelectedIndex = -1;
            ddlAssesment.SelectedIndex = -1;
            txtOrder.Text = "1";
        }
        catch (Exception ex)
        {
            lblMsg.Text = ex.Message;
        }

    }
    /// <summary>
    /// JavaScriptStringEncode escapes quotes and line breaks so the message cannot end the alert's
    /// string literal early. Registering through ScriptManager also works on partial postbacks.
    /// Because the key "Confirmation" is fixed, a second call in the same request with the same
    /// type and key is ignored, so only the first message is alerted.
    /// </summary>
    private void ShowMessage(string msg)
    {
        string message = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, GetType(), "Confirmation", message, true);
        lblContentMessage.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        lblUnitMassage.Style.Add("display", "none");

    }

    /// <summary>
    /// Rebinds terms for the newly chosen class group and clears the term, assessment and rounding
    /// selections. The assessment list itself is not rebound here.
    /// </summary>
    protected void ddlExamClassGroupID_SelectedIndexChanged(object sender, EventArgs e)
    {
        ddlBindTerm();
        ddlAddTotal.SelectedIndex = -1;
        ddlRoundMark.SelectedIndex = -1;
        ddlTerm.SelectedIndex = -1;
        ddlAssesment.SelectedIndex = -1;
        txtOrder.Text = "1";
    }
    /// <summary>
    /// Copies units from the grid's class group (ddlexamgroup) to the class group picked in
    /// ddlexamgroupCopy, and needs UADD. lblMsg is shown first so that the denial or the result
    /// text is visible. The grid reloads only when the result is above 0.
    /// </summary>
    protected void ExamGroupCopy_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        lblMsg.Style.Add("display", "block");
        lblUnitMassage.Style.Add("display", "none");
        if (ViewState["UADD"].ToString() != "True")
        {
            lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            return;
        }
        WebService.SmsServicesClient client = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        ht.Add("FY", Session["FY"]);
        ht.Add("ExamClassGroupID", ddlexamgroup.SelectedValue);
        ht.Add("CExamClassGroupID", ddlexamgroupCopy.SelectedValue);
        ht.Add("Identity", "CopyToClassGroup");
        int result = client.GetExecuteQuery("USP_mstExamUnit_New", ht);
        if (result > 0)
        {
            lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Copied..!!</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            GridViewUnitLoad();

        }
        else
        {
            lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Saved !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

        }
        client = null;
        ht = null;
    }

    /// <summary>
    /// Starts over at page 1 so the search is not applied to a page that may not exist for the new
    /// result.
    /// </summary>
    protected void btnSearch_Click(object sender, ImageClickEventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        GridViewUnitLoad();
        lblContentMessage.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        lblUnitMassage.Style.Add("display", "none");
    }

    /// <summary>
    /// Changing the popup branch rebinds only the popup class group list; terms and assessments
    /// stay as they were.
    /// </summary>
    protected void ddlbranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindExamClassGroupID();
    }

    /// <summary>
    /// One query feeds both branch lists: ddlBranch in the popup and ddlBran in the grid filter.
    /// Neither gets a "Select" row, so the first branch is selected by default, and the grid and
    /// the class group lists get a real branch on the first load. An empty result leaves both lists
    /// unbound.
    /// </summary>
    private void ddlBindBranch()
    {
        try
        {
            WebService.SmsServicesClient client = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "BindBranch");
            ht.Add("FY", Session["FY"]);
            dt = client.GetTable("USP_mstExamClassGroup", ht);
            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.NewRow();
                ddlBranch.DataSource = dt;
                ddlBranch.DataTextField = "ShortCode";
                ddlBranch.DataValueField = "ID";
                ddlBranch.DataBind();

                ddlBran.DataSource = dt;
                ddlBran.DataTextField = "ShortCode";
                ddlBran.DataValueField = "ID";
                ddlBran.DataBind();
                client = null;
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
    /// Returns to page 1 and rebinds everything that depends on the grid branch: the grid class
    /// group list, the grid itself and the copy-target list. It also calls BindExamClassGroupID,
    /// which still reads the popup's ddlBranch.
    /// </summary>
    protected void ddlBran_SelectedIndexChanged(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        lblContentMessage.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        BindExamClassGroupID();
        BindExamClassGrid();
        GridViewUnitLoad();
        BindCopyExamClassGroup();

    }

    /// <summary>
    /// Looks up the report name for the full popup key (branch, class group, term, assessment). If
    /// no row comes back, txtUnit keeps its previous text.
    /// </summary>
    private void ddlBindAssesmentname()
    {
        try
        {
            WebService.SmsServicesClient client = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "Bindassesmentname");
            ht.Add("FY", Session["FY"]);
            ht.Add("BranchID", ddlBranch.SelectedValue);
            ht.Add("ExamGroupID", ddlExamClassGroupID.SelectedValue);
            ht.Add("TermID", ddlTerm.SelectedValue);
            ht.Add("AssesmentID", ddlAssesment.SelectedValue);
            dt = client.GetTable("USP_mstExamUnit_New", ht);
            if (dt.Rows.Count > 0)
            {
                txtUnit.Text = dt.Rows[0]["ReportName"].ToString();
            }
            client = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Fills the fee-paid-up-to month list with "Select"/"0" first. Save and Update send this
    /// list's SelectedValue.
    /// </summary>
    private void ddlBindMonthname()
    {
        try
        {
            WebService.SmsServicesClient client = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "mstBindMonth");
            dt = client.GetTable("USP_mstExamTerm", ht);
            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.NewRow();
                dr["MonthName"] = "Select";
                dr["ID"] = "0";
                dt.Rows.InsertAt(dr, 0);

                ddlfeepaiduptomonth.DataSource = dt;
                ddlfeepaiduptomonth.DataTextField = "MonthName";
                ddlfeepaiduptomonth.DataValueField = "ID";
                ddlfeepaiduptomonth.DataBind();
            }
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// With UADD, this calls the unit procedure with only FY, then opens the year-copy popup
    /// (light1 plus fade) and resets the copy buttons through referesh. Without UADD, it shows the
    /// denial.
    /// </summary>
    protected void btnCOPY_Click(object sender, EventArgs e)
    {
        lblMsg.Style.Add("Display", "none");
        if (ViewState["UADD"].ToString() == "True")
        {

            WebService.SmsServicesClient client = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            ht.Add("FY", Session["FY"]);
            int result = client.GetExecuteQuery("USP_mstExamUnit_New", ht);
            if (result > 0)
            {
                lblMsg.Style.Add("Display", "none");
            }

            lblContentMessage.Text = "";
            light1.Style.Add("Display", "Block");
            fade.Style.Add("display", "block");
            referesh();
        }
        else
        {
            lblMsg.Style.Add("Display", "block");
            lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    /// <summary>
    /// Puts "Copy" back on both copy buttons, which btnCOPY1_Click needs in order to run the copy.
    /// </summary>
    private void referesh()
    {
        lblMsg.Style.Add("Display", "none");
        lblContentMessage.Text = "";
        btnCOPY1.Text = "Copy";
        btnCOPY.Text = "Copy";
        ddlBranch.Enabled = true;

    }
    /// <summary>
    /// With UADD and "Copy" on the button, sends the current year (lblfy1, from BindData1) as
    /// "FY12" and the previous year (lblfy, from BindData) under "ExamUnitCopy". If either check
    /// fails, nothing is shown. Any exception is swallowed, so lblMsg stays visible with whatever
    /// text it already held.
    /// </summary>
    protected void btnCOPY1_Click(object sender, EventArgs e)
    {
        lblContentMessage.Text = "";
        lblMsg.Style.Add("display", "block");
        try
        {
            if (btnCOPY1.Text == "Copy" && ViewState["UADD"].ToString() == "True")
            {

                WebService.SmsServicesClient client = new WebService.SmsServicesClient();
                Hashtable ht = new Hashtable();
                ht.Add("FY12", lblfy1.Text);
                ht.Add("FY", lblfy.Text);
                ht.Add("Identity", "ExamUnitCopy");

                int result = client.GetExecuteQuery("USP_mstExamUnit_New", ht);
                if (result > 0)
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Copy Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                else
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Not Copy </h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
        }
        catch (Exception)
        {
        }
    }
    /// <summary>
    /// Closes the year-copy popup and its overlay and hides lblMsg.
    /// </summary>
    protected void imgClose_Click1(object sender, ImageClickEventArgs e)
    {
        lblContentMessage.Text = "";
        light1.Style.Add("Display", "none");
        fade.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Derives the previous financial year by subtracting 1 from both halves of a "from-to" FY
    /// string, so "21-22" becomes "20-21". Because the parts go through int, leading zeros are
    /// lost: "09-10" becomes "8-9". An FY without a dash throws on the second index, is caught, and
    /// leaves lblfy unchanged.
    /// </summary>
    private void BindData()
    {
        try
        {
            string str = Session["FY"].ToString();
            string[] strSplitArr = null;
            string pfromdate, ptodate;
            int pfromyear, ptoyear;
            string Strplantime;
            strSplitArr = str.Split('-');
            pfromdate = strSplitArr[0].ToString();
            ptodate = strSplitArr[1].ToString();
            pfromyear = Convert.ToInt32(pfromdate);
            ptoyear = Convert.ToInt32(ptodate);
            pfromyear = Convert.ToInt32(pfromyear) - 1;
            ptoyear = Convert.ToInt32(ptoyear) - 1;
            Strplantime = pfromyear + "-" + ptoyear;
            lblfy.Text = Strplantime.ToString();
        }
        catch (Exception)
        {
        }
    }



    /// <summary>
    /// Shows the current FY, which btnCOPY1_Click sends as "FY12".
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
    /// Asks USP_mstExamPlan_New ("CheckMarksEntry") for a count tied to the unit in lblID, the
    /// popup branch and the popup class group, and returns the "Count" column of the first row of
    /// the first table. GetData calls it after filling those controls and locks the rounding lists
    /// when it returns more than 0.
    /// </summary>
    public int CheckValidation()
    {

        WebService.SmsServicesClient client = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        ht.Add("Identity", "CheckMarksEntry");
        ht.Add("FY", Session["FY"]);
        ht.Add("BranchID", ddlBranch.SelectedValue);
        ht.Add("UnitID", lblID.Text);
        ht.Add("ExamClassGroupID", ddlExamClassGroupID.SelectedValue);
        DataSet ds = client.GetDataset("USP_mstExamPlan_New", ht);
        return Convert.ToInt32(ds.Tables[0].Rows[0]["Count"].ToString());
    }

    /// <summary>
    /// Works like the class group filter change: back to page 1, reload, then clear the search box
    /// after the load has already used it.
    /// </summary>
    protected void ddlTermG_SelectedIndexChanged(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        GridViewUnitLoad();
        txtSearchUnitName.Text = string.Empty;
        lblContentMessage.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        lblUnitMassage.Style.Add("display", "none");
    }
}
