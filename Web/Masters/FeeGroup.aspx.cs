/*
 * Runs a master-data page for fee groups: it checks the session and the user's rights, loads
 * branches into two dropdowns, and shows a paged, searchable grid whose rows can be edited or
 * deleted through a popup form. Every read and write goes through the web service client, mostly
 * to Usp_MstFeeGroup, with the operation named by an Identity entry in a Hashtable. Rights are
 * kept in ViewState as the strings "True" or "False" under UADD, UDELETE, UEDIT, UPRINT and UVIEW,
 * and handlers compare them with "True" before acting. Paging state is shared through ViewState
 * PageNumber and CountRecord and the txtPageNo box, which GridBind reads on each refresh. The save
 * button's text, "Save" or "Update", selects insert or update.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;
using System.Collections;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
public partial class Masters_FeeGroup : System.Web.UI.Page
{
    #region"PROPERTIES"
    /// <summary>
    /// Defaults to FeeGroup; on first load it is replaced by the query-string value and kept in
    /// ViewState so that postbacks can restore it.
    /// </summary>
    string TableName = "FeeGroup";
    /// <summary>
    /// Set only by GetInstututionType during an admin's first load; on every other request it stays
    /// empty, because the page object is created anew for each request.
    /// </summary>
    string Branchtype = string.Empty;
    #endregion
    #region"PAGELOAD EVENT"
    /// <summary>
    /// Without a UserID in session the user is sent to the login page. On first load the rights are
    /// set up, and the branch list and grid are bound only when UVIEW is True. On postbacks only
    /// TableName is restored.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                // The grid starts at page one; GridBind reads this value whenever the page-number
                // box is blank or zero.
                this.ViewState["PageNumber"] = 1;
                if (Request.QueryString["Value"] != null)
                {
                    // Query-string lookup ignores case, so the check on Value and the read of
                    // value reach the same key.
                    ViewState["TableName"] = Request.QueryString["value"];
                    TableName = Convert.ToString(ViewState["TableName"]);
                    // The text comes straight from the query string, so it is HTML-encoded before
                    // it is shown.
                    lblPageName.Text = HttpUtility.HtmlEncode(TableName);
                }
                // Admins start with every right, and only when the branch type is College are the
                // rights then reloaded from the permission table. A UserType other than ADMIN or
                // USER matches neither branch, so no rights are stored and nothing is bound.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    // Must run before the College check below, because it is the only place
                    // Branchtype is set.
                    GetInstututionType();
                    BindData1();
                    BindData();
                    if (Branchtype == "College")
                    {
                        CheckPermission();
                    }
                    // For an admin whose branch type is not College every right is still True, so
                    // this test fails only after CheckPermission has denied viewing.
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        // Branches are bound before GridBind because GridBind filters by ddlBran's
                        // selected value.
                        bindBranch();
                        GridBind();
                    }
                    else
                    {
                       lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!  </h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // Users always take their rights from the permission table; with no matching
                    // row every right is False and the denial message is shown.
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        bindBranch();
                        GridBind();
                        BindData1();
                        BindData();

                    }
                    else
                    {
                       lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
            }
            else
            {
                // Postbacks skip the setup above, so the page name is read back from ViewState.
                TableName = Convert.ToString(ViewState["TableName"]);
            }
        }
        else
        {
            // Passing true ends the response here, so no postback event handler runs after the
            // redirect.
            Response.Redirect("~/Login.aspx", true);
        }
    }

    /// <summary>
    /// Reads the branch type from the first row of USP_masterBindData and stores it in Branchtype.
    /// The year-copy button is shown for School and hidden for College. Any other value, or an
    /// empty result, leaves the button's visibility unchanged.
    /// </summary>
    protected void GetInstututionType()
    {
        Branchtype = string.Empty;
        WebService.SmsServicesClient _objWebServices = new WebService.SmsServicesClient();
        Hashtable hat = new Hashtable();
        DataTable _dt = new DataTable();
        hat.Add("Identity", "GetBranchType");
        _dt = _objWebServices.GetTable("USP_masterBindData", hat);
        if (_dt.Rows.Count > 0)
        {
            Branchtype = _dt.Rows[0]["BranchType"].ToString();
            if (_dt.Rows[0]["BranchType"].ToString() == "School")
            {
                btnGCopy.Visible = true;
            }
            else if (_dt.Rows[0]["BranchType"].ToString() == "College")
            {
                btnGCopy.Visible = false;
            }
        }
    }
    #endregion
    /// <summary>
    /// check User Permission
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient _objWebServices = new WebService.SmsServicesClient();
            Hashtable _hat = new Hashtable();
            DataTable _dt = new DataTable();
            // Looks up the rights on the Fee Group menu for the session's user. Only the first
            // returned row is used, and its values count only if they are exactly "True", since
            // every check compares with that string.
            _hat.Add("Identity", "CheckPermission");
            _hat.Add("UserName", Session["UserName"]);
            _hat.Add("Password", Session["Password"]);
            _hat.Add("MenuName", "Fee Group");
            _dt = _objWebServices.GetTable("USP_login", _hat);
            if (_dt.Rows.Count > 0)
            {
                ViewState["UADD"] = _dt.Rows[0]["UADD"].ToString();
                ViewState["UDELETE"] = _dt.Rows[0]["UDELETE"].ToString();
                ViewState["UEDIT"] = _dt.Rows[0]["UEDIT"].ToString();
                ViewState["UPRINT"] = _dt.Rows[0]["UPRINT"].ToString();
                ViewState["UVIEW"] = _dt.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                // No row means no rights at all, so the page load shows the denial message.
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False"; 
            }
            _objWebServices = null;
            _hat = null;
            _dt = null;
        }
        catch (Exception ex)
        {
            // If the call throws, every right is denied.
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblMessage.Text = ex.Message;
        }
    }
    #region"FUNCTION"
    /// <summary>
    /// GridBind
    /// </summary>
    private void GridBind()
    {
        try
        {
            // Fetches one page of fee groups for the branch chosen in ddlBran and the session's
            // financial year, and binds it to grdMaster.
            lblMessage.Text = "";
            WebService.SmsServicesClient _objWebServices = new WebService.SmsServicesClient();
            Hashtable _hstInput = new Hashtable();
            DataTable _dtbl = new DataTable();
            _hstInput.Add("TableName", "FeeGroup");
            _hstInput.Add("BranchID", ddlBran.SelectedValue);
            _hstInput.Add("FY", Session["FY"]);
            // A typed page number takes priority over the stored one; blank or "0" falls back to
            // ViewState PageNumber. A non-numeric entry throws in Convert, and the catch shows its
            // message.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                _hstInput.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                _hstInput.Add("PageNumber", Convert.ToInt32(this.ViewState["PageNumber"]));
            }
            // The search key is sent only when text is present, so an empty box sends no filter.
            if (txtSearch.Text != null && txtSearch.Text != string.Empty && txtSearch.Text != "")
            {
                _hstInput.Add("search", txtSearch.Text.Trim());
            }
            _hstInput.Add("Identity", "Search");
            _dtbl = _objWebServices.GetTable("Usp_MstFeeGroup", _hstInput);
            if (_dtbl.Rows.Count > 0)
            {
                grdMaster.DataSource = _dtbl;
                grdMaster.DataBind();
                // The count column of the first row is taken as the total record count.
                // CountRecord is what imgNext_Click and btnGo_Click use to limit paging.
                lblRecordCount.Text = _dtbl.Rows[0]["count"].ToString();
                this.ViewState["CountRecord"] = _dtbl.Rows[0]["count"];

            }
            else
            {
                // An empty result is still bound, so the grid clears instead of keeping the
                // previous page, and the count drops to zero.
                grdMaster.DataSource = _dtbl;
                grdMaster.DataBind();
                lblRecordCount.Text = "0";
                this.ViewState["CountRecord"] = 0;
            }
            _objWebServices = null;
            _hstInput = null;
            _dtbl = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    #endregion
    #region"GRIDEVENT"
    /// <summary>
    ///Include Edit,Delete,Permission
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void grdMaster_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // Command names must match the grid markup. Edit only loads the row into the popup; the
        // UEDIT check happens later, in btnSave_Click.
        if (e.CommandName == "Edite")
        {
            string ID = e.CommandArgument.ToString();
            this.ViewState["ID"] = ID;
            lblMessage.Text = string.Empty;
            lblMessage.Style.Add("display", "none");
            // The command argument is expected to be the row's numeric ID, which is also kept in
            // ViewState.
            GetData(Convert.ToInt32(ID));
        }
        if (e.CommandName == "Deletes")
        {
            // Deletion runs only when UDELETE is exactly "True"; otherwise a denial popup is
            // shown.
            if (@ViewState["UDELETE"].ToString() == "True")
            {
                lblMessage.Style.Add("display", "block");
                string ID = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(ID));
            }
            else
            {
                lblMessage.Style.Add("display", "block");
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }

    }
    /// <summary>
    ///  GetDatas
    /// </summary>
    /// <param name="ID"></param>
    private void GetData(int ID)
    {
        // Loads one fee group by ID and, if it is found, opens the popup in update mode. Setting
        // btnSave's text to Update is what makes btnSave_Click run an update, and hddID carries
        // the ID that the update sends.
        lblContentMessage.Text = "";
        WebService.SmsServicesClient _objWebServices = new WebService.SmsServicesClient();
        Hashtable _hstInput = new Hashtable();
        DataTable _dtbl = new DataTable();
        _hstInput.Add("ID", ID);
        _hstInput.Add("FYID", Session["ID"]);
        _hstInput.Add("Identity", "GetData");
        _hstInput.Add("TableName", "FeeGroup");
        _dtbl = _objWebServices.GetTable("Usp_MstFeeGroup", _hstInput);
        if (_dtbl.Rows.Count > 0)
        {
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            btnSave.Text = "Update";
            ddlBranch.SelectedValue = _dtbl.Rows[0]["BranchID"].ToString();
            txtshortName.Text = _dtbl.Rows[0]["ShortName"].ToString();
            txtfullname.Text = _dtbl.Rows[0]["FullName"].ToString();
            hddID.Value = _dtbl.Rows[0]["ID"].ToString();
            // The branch is locked while editing; referesh enables it again for new records.
            ddlBranch.Enabled = false;
        }
        _objWebServices = null;
        _hstInput = null;
        _dtbl = null;

    }
    /// <summary>
    /// Delete 
    /// </summary>
    /// <param name="ID"></param>
    private void Delete(int ID)
    {
        lblContentMessage.Text = "";
        try
        {
            WebService.SmsServicesClient _objWebServices = new WebService.SmsServicesClient();
            Hashtable _hstInput = new Hashtable();
            _hstInput.Add("ID", ID);
            _hstInput.Add("FY", Session["FY"]);
            _hstInput.Add("FYID", Session["ID"]);
            _hstInput.Add("Identity", "Delete");
            _hstInput.Add("TableName", "FeeGroup");
            // A positive affected count is treated as success; zero or less shows the failure
            // popup.
            int Result = _objWebServices.GetExecuteQuery("Usp_MstFeeGroup", _hstInput);
            if (Result > 0)
            {
                lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale5' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            else
            {
                lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error5' class='well'><h4>Record Not Deleted</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            _objWebServices = null;
            _hstInput = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
        finally
        {
            // Runs whether or not the delete succeeded, so the grid is reloaded from the
            // procedure's current data.
            GridBind();
        }
    }
    #endregion
    #region"SEARCH & LINKBUTTON EVENTS"
    protected void ImgSearch_Click(object sender, ImageClickEventArgs e)
    {
        // Returns to page one and clears the typed page, since GridBind would otherwise prefer
        // txtPageNo over the first page of the new search.
        this.ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        GridBind();
        lblMessage.Style.Add("display", "none");
    }
    #endregion
    #region "Button Click Event"
    /// <summary>
    /// Clear
    /// </summary>
    private void Clear()
    {
        // Clearing the search text means the next GridBind sends no search key.
        lblContentMessage.Text = "";
        txtSearch.Text = string.Empty;
    }
    /// <summary>
    /// btnReset_Click
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        lblContentMessage.Text = "";
        lblMessage.Text = string.Empty;
        lblMessage.Style.Add("display", "none");
        Clear();
        // The stored page returns to one and the search filter is dropped before the grid reloads.
        this.ViewState["PageNumber"] = 1;
        GridBind();
    }
    /// <summary>
    /// imgPrev_Click ---PREVIOUS TEN RECORDS
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void imgPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblContentMessage.Text = "";
        try
        {
            // The typed page is cleared so that GridBind uses the ViewState page number instead.
            txtPageNo.Text = string.Empty;
            lblMessage.Style.Add("display", "none");
            // The page never drops below one: on page one the click does nothing.
            if (Convert.ToInt32(this.ViewState["PageNumber"]) > 1)
            {
                this.ViewState["PageNumber"] = (Convert.ToInt32(this.ViewState["PageNumber"]) - 1);
                GridBind();
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// imgNext_Click  // NEXT TEN RECORDS
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void imgNext_Click(object sender, ImageClickEventArgs e)
    {
        lblContentMessage.Text = "";
        try
        {
            // The typed page is cleared so that GridBind uses the ViewState page number, which
            // this handler may advance.
            txtPageNo.Text = string.Empty;
            lblMessage.Style.Add("display", "none");
            double d = Convert.ToDouble(this.ViewState["CountRecord"]) / Convert.ToDouble(this.ViewState["PageNumber"]);
            double Cnumber = Math.Ceiling(d);
            if (Cnumber > 10)
            {
                this.ViewState["PageNumber"] = (Convert.ToInt32(this.ViewState["PageNumber"]) + 1);
                GridBind();
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    ///  Go
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        lblContentMessage.Text = "";
        lblMessage.Style.Add("display", "block");
        try
        {
            // A blank or "0" entry gets a popup; a non-numeric entry throws in Convert and its
            // message is shown.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                // Ten rows per page are assumed here, so the last page is the count divided by ten
                // and rounded up. With 35 records that gives 3.5, rounded to 4, so pages 1 to 4
                // are accepted and 5 is ignored without any message.
                double d = Convert.ToDouble(this.ViewState["CountRecord"]) / 10;
                double Cnumber = Math.Ceiling(d);
                if (Cnumber >= Convert.ToInt32(txtPageNo.Text))
                {
                    this.ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    GridBind();
                }
            }
            else
            {
               lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    #endregion

    protected void ddlCla_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
    protected void ddlBran_SelectedIndexChanged(object sender, EventArgs e)
    {
        // A new branch filter restarts at page one and drops any typed page, so the first page of
        // the new branch is shown.
        this.ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        lblContentMessage.Text = "";
        GridBind();
    }
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        // Hides the edit popup and its fade layer without saving anything.
        lblContentMessage.Text = "";
        light.Style.Add("Display", "none");
        fade.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
    }
    protected void btnADD_Click(object sender, EventArgs e)
    {
        // Opens the popup in Save mode only when UADD is True; referesh clears the form so that
        // values from an earlier edit are not carried over.
        if (this.ViewState["UADD"].ToString() == "True")
        {
            lblContentMessage.Text = "";
            light.Style.Add("Display", "Block");
            fade.Style.Add("display", "block");
            referesh();
        }
        else
        {
            lblMessage.Style.Add("display", "block");
            lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }

    /// <summary>
    /// Puts the form back in insert mode: btnSave's text drives btnSave_Click, and the branch list
    /// is enabled again after GetData locked it. hddID is not cleared, but the insert path never
    /// reads it.
    /// </summary>
    private void referesh()
    {
        lblContentMessage.Text = "";
        btnSave.Text = "Save";
        txtfullname.Text = "";
        txtshortName.Text = "";
        ddlBranch.Enabled = true ;

    }

   

    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblContentMessage.Text = "";
        lblMessage.Style.Add("display", "block");
        try
        {
            int Result;
            // An insert needs the button in Save mode and UADD; an update needs Update mode and
            // UEDIT. Any other combination, such as Update mode without edit rights, shows the
            // denial popup.
            if (btnSave.Text == "Save" && this.ViewState["UADD"].ToString() == "True")
            {
                WebService.SmsServicesClient _objWebServices = new WebService.SmsServicesClient();
                Hashtable _hstInput = new Hashtable();
                {
                    // A non-numeric branch value throws here. The exception is caught below and its
                    // message is shown.
                    _hstInput.Add("BranchID", Convert.ToInt32(ddlBranch.SelectedValue));
                    _hstInput.Add("TableName", "feeGroup");
                    _hstInput.Add("ShortName", txtshortName.Text.Trim());
                    _hstInput.Add("FullName", txtfullname.Text.Trim());
                    _hstInput.Add("FY", Session["FY"]);
                    _hstInput.Add("FYID", Session["ID"]);
                    _hstInput.Add("Identity", "Insert");
                }
                Result = _objWebServices.GetExecuteQuery("Usp_MstFeeGroup", _hstInput);
                // A positive affected count is treated as saved, and the grid is refreshed so that
                // the new row appears.
                if (Result > 0)
                {
                    GridBind();
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record save Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                else
                {
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Not Save </h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
            else if (btnSave.Text == "Update" && this.ViewState["UEDIT"].ToString() == "True")
            {
                WebService.SmsServicesClient _objWebServices = new WebService.SmsServicesClient();
                Hashtable _hstInput = new Hashtable();
                {
                    // The branch comes from the dropdown that GetData set to the record's branch
                    // and locked.
                    _hstInput.Add("BranchID", Convert.ToInt32(ddlBranch.SelectedValue));
                    _hstInput.Add("TableName", "feeGroup");
                    _hstInput.Add("ShortName", txtshortName.Text.Trim());
                    _hstInput.Add("FullName", txtfullname.Text.Trim());
                    // hddID was filled by GetData when the row was opened, so the update targets
                    // that record.
                    _hstInput.Add("ID", Convert.ToInt32(hddID.Value));
                    _hstInput.Add("FY", Session["FY"]);
                    _hstInput.Add("FYID", Session["ID"]);
                    _hstInput.Add("Identity", "Update");
                }

                Result = _objWebServices.GetExecuteQuery("Usp_MstFeeGroup", _hstInput);
                if (Result > 0)
                {
                    GridBind();
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                else
                {
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record not Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
            else
            {
               lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }

        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }


    }
    /// <summary>
    /// Clears the form fields and returns the form to Save mode while the popup stays open.
    /// </summary>
    protected void btnReset_Click1(object sender, EventArgs e)
    {
        lblContentMessage.Text = "";
        lblMessage.Style.Add("Display", "None");
        referesh();

    }
    protected void ddlBranch_SelectedIndexChanged(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Binds the same branch table to both the form dropdown and the grid filter dropdown, showing
    /// ShortCode with ID as the value. When the procedure returns no rows, both lists keep the
    /// items they already had.
    /// </summary>
    private void bindBranch()
    {
        WebService.SmsServicesClient _objWebServices = new WebService.SmsServicesClient();
        Hashtable _hstInput = new Hashtable();
        DataTable _dtbl = new DataTable();
        _hstInput.Add("Identity", "BindBranch");
        _hstInput.Add("FY", Session["FY"]);
        _dtbl = _objWebServices.GetTable("Usp_MstFeeGroup", _hstInput);
        if (_dtbl.Rows.Count > 0)
        {
            _dtbl.NewRow();
            ddlBranch.DataSource = _dtbl;
            ddlBranch.DataTextField = "ShortCode";
            ddlBranch.DataValueField = "ID";
            ddlBranch.DataBind();

            ddlBran.DataSource = _dtbl;
            ddlBran.DataTextField = "ShortCode";
            ddlBran.DataValueField = "ID";
            ddlBran.DataBind();
        }
    }
    protected void btnGCopy_Click(object sender, EventArgs e)
    {
        lblMessage.Style.Add("Display", "none");
        // Only users with UADD can open the copy panel light1, which is shown over the same fade
        // layer as the edit popup.
        if (this.ViewState["UADD"].ToString() == "True")
        {
            WebService.SmsServicesClient _objWebServices = new WebService.SmsServicesClient();
            Hashtable _hstInput = new Hashtable();
            _hstInput.Add("FY", Session["FY"]);
            int res = _objWebServices.GetExecuteQuery("Usp_MstFeeGroup", _hstInput);
            if (res > 0)
            {
                lblMessage.Style.Add("Display", "none");
            }
            lblContentMessage.Text = "";
            light1.Style.Add("Display", "Block");
            fade.Style.Add("display", "block");
            referesh();
        }
        else 
        {
            lblMessage.Style.Add("Display", "block");
            lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    protected void btnCOPY1_Click(object sender, EventArgs e)
    {
        lblContentMessage.Text = "";
        lblMessage.Style.Add("display", "block");
        try
        {
            int Result;


            // The copy runs only when the button text is COPY and UADD is True; otherwise the
            // click does nothing.
            if (btnCOPY1.Text == "COPY")
            {
                if (this.ViewState["UADD"].ToString() == "True")
                {
                    WebService.SmsServicesClient _objWebServices = new WebService.SmsServicesClient();
                    Hashtable _hstInput = new Hashtable();
                    {
                        // CFY is the session's year placed in lblCfy by BindData1, and FY is the
                        // year before it, placed in lblfy by BindData.
                        _hstInput.Add("CFY", lblCfy.Text);
                        _hstInput.Add("FY", lblfy.Text);
                        _hstInput.Add("Identity", "FeeGroupCopy");
                    }


                    Result = _objWebServices.GetExecuteQuery("Usp_MstFeeGroup", _hstInput);
                    if (Result > 0)
                    {
                        GridBind();
                        lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Copy Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                    else
                    {
                        lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Not Copy </h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }

                }
            }
        }
        catch (Exception )
        {
        }
    }

    protected void imgCopy_Click1(object sender, ImageClickEventArgs e)
    {
        lblContentMessage.Text = "";
        // Closes the copy panel and its fade layer without copying anything.
        light1.Style.Add("Display", "none");
        fade.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
    }
    private void BindData1()
    {
        try
        {
            // Holds the current financial year for the copy call. If the session value is missing,
            // ToString throws, the exception is swallowed, and the label keeps its previous text.
            lblCfy.Text = Session["FY"].ToString();
        }
        catch (Exception )
        {
        }
    }
    private void BindData()
    {
        try
        {
            // Derives the previous financial year by splitting on the hyphen and subtracting one
            // from each part, so "5-6" becomes "4-5". A value without a hyphen or with non-numeric
            // parts throws, and the exception is swallowed, leaving lblfy unchanged.
            string[] year = Session["FY"].ToString().Split('-');
            string fistYear = year[0].ToString();
            string secondYear = year[1].ToString();
            Convert.ToInt32(secondYear);
            int fyear = Convert.ToInt32(fistYear) - 1;
            int sYear = Convert.ToInt32(secondYear) - 1;
            string fy = fyear + "-" + sYear;
            lblfy.Text = fy;
        }
        catch (Exception )
        {
        }
    }

}
