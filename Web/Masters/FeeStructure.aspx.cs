/*
 * Manages fee amounts per branch, fee group, fee header and month or semester for the session's
 * financial year. All data goes through a web service client that runs stored procedures, taking a
 * Hashtable of named parameters whose "Identity" entry selects the operation. Page_Load checks the
 * session, sets the add, delete, edit, print and view flags in view state, then fills the
 * drop-downs and the paged list. Add and edit share one popup: bindDdlMonth fills its month grid
 * for a new entry and bindGirdMonth fills it for an existing one. The text of btnSave, "Save" or
 * "Update", decides whether saving inserts or updates. The branch type from GetInstututionType
 * switches between school-style controls and grid columns (fee group filter) and college-style
 * ones (admission number).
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


public partial class Masters_FeeStructure : System.Web.UI.Page 
{
    #region Load Data
    /// <summary>
    /// Holds the month key of the grid row being inserted by btnSave_Click. A new page instance is
    /// built for each request, so this starts empty on every postback.
    /// </summary>
    string MonthId = string.Empty;
    /// <summary>
    /// Set by GetInstututionType to the BranchType of the first row it reads, or left empty when
    /// there are none. Page_Load and grdFeeStructure_RowDataBound read it, so GetInstututionType
    /// must run before either one checks it.
    /// </summary>
    string Branchtype = string.Empty;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Without a session the user is redirected, with endResponse set to true, so no postback
        // handler runs.
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                // Paging starts at page 1. bindGridFeeStructure falls back to this value whenever
                // txtPageNo is empty or "0".
                this.ViewState["PageNumber"] = 1;
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    // Flags are stored as the strings "True" and "False", and every handler
                    // compares them with ToString() == "True". Any other spelling denies the
                    // action.
                    this.ViewState["UADD"] = "True";
                    this.ViewState["UDELETE"] = "True";
                    this.ViewState["UEDIT"] = "True";
                    this.ViewState["UPRINT"] = "True";
                    this.ViewState["UVIEW"] = "True";
                    // This must come before the Branchtype test below, because only this call sets
                    // Branchtype for this request.
                    GetInstututionType();
                    BindData();
                    BindData1();
                    if (Branchtype == "College")
                    {
                        // For admins on a college branch, the "True" flags set above are replaced
                        // by whatever USP_login returns for the user. If that call fails, every
                        // flag becomes "False".
                        CheckPermission();
                    }
                    if (this.ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        // BindBranch must run before bindDdlHeader, because the header list is
                        // loaded for ddlBranch.SelectedValue.
                        BindBranch();
                        bindDdlClass();
                        bindDdlHeader();
                        BindFeeGroup();
                        bindDdlMonth();
                        // The grid query reads the selections of ddlSerachBranch and
                        // ddlClassSearch, so the calls that fill those lists run first.
                        bindGridFeeStructure();
                        GetInstututionType();
                        BindData();
                        BindData1();
                    }
                    else
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!  </h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {

                    // For users, permissions come only from CheckPermission. If it throws, UVIEW
                    // is "False" and the page is denied.
                    CheckPermission();
                    if (this.ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        BindBranch();
                        bindDdlClass();
                        bindDdlHeader();
                        BindFeeGroup();
                        bindDdlMonth();
                        bindGridFeeStructure();
                        GetInstututionType();
                        BindData();
                        BindData1();
                      

                    }
                    else
                    {
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }


            }
        }
        else
        { Response.Redirect("~/Login.aspx", true); }
    }
    /// <summary>
    /// Asks USP_login for this user's rights on the "Fee Structure" menu, using the user name and
    /// password stored in the session. It copies the five flag columns of the first returned row
    /// into view state. With no row, or with any exception, all five flags become "False", which
    /// denies every action.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable htin = new Hashtable();
            System.Data.DataTable dtb = new DataTable();
            htin.Add("Identity", "CheckPermission");
            htin.Add("UserName", Session["UserName"]);
            htin.Add("Password", Session["Password"]);
            htin.Add("MenuName", "Fee Structure");
            dtb = ws.GetTable("USP_login", htin);
            if (dtb.Rows.Count > 0)
            {
                // Only the first row is used. The column values are turned into strings so they
                // match the "True" comparisons made elsewhere.
                this.ViewState["UADD"] = dtb.Rows[0]["UADD"].ToString();
                this.ViewState["UDELETE"] = dtb.Rows[0]["UDELETE"].ToString();
                this.ViewState["UEDIT"] = dtb.Rows[0]["UEDIT"].ToString();
                this.ViewState["UPRINT"] = dtb.Rows[0]["UPRINT"].ToString();
                this.ViewState["UVIEW"] = dtb.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                this.ViewState["UADD"] = "False";
                this.ViewState["UDELETE"] = "False";
                this.ViewState["UEDIT"] = "False";
                this.ViewState["UPRINT"] = "False";
                this.ViewState["UVIEW"] = "False";
            }
            ws=null;
            htin = null;
            dtb = null;
        }
        catch (Exception ex)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            // Besides denying everything, the exception text is shown in lblErrormsg.
            lblErrormsg.Text = ex.Message;
        }
    }
    #endregion
    #region BUTTON CLICK
    /// <summary>
    /// Opens the add popup ("light" plus the "fade" overlay) in insert mode. Reset clears the three
    /// key drop-downs, reloads the blank month grid and sets btnSave back to "Save".
    /// </summary>
    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        if (this.ViewState["UADD"].ToString() == "True")
        {
            light.Style.Add("display", "block");
            lightNew.Style.Add("display", "none");
            fade.Style.Add("display", "block");
            ddlFeeHeader.Enabled = true;
            ddlFeeGroupID.Enabled = true;
            Reset();
            lblShowMsg.Text = string.Empty;
            lblShowMsg.Style.Add("display", "none");
            lblErrormsg.Style.Add("display", "none");


            bindDdlMonth();
        }
        else
        {
            lblErrormsg.Style.Add("display", "block");
            lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    #endregion
    #region BIND DropDownList
    /// <summary>
    /// Loads the fee groups for the session's year into ddlFeeGroupID, the group picker of the
    /// add/edit popup. A placeholder row is added first. When the service returns no rows, the list
    /// is not rebound and keeps whatever it held.
    /// </summary>
    private void bindDdlClass()
    {
        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
        Hashtable htin = new Hashtable();
        System.Data.DataTable dtb = new DataTable();
        htin.Add("Identity", "mstBindDD");
        htin.Add("FY", Session["FY"]);
        htin.Add("FYID", Session["ID"]);
        htin.Add("TableName", "FeeGroup");
        dtb = ws.GetTable("USP_masterBindData", htin);
        if (dtb.Rows.Count > 0)
        {
            System.Data.DataRow dr = dtb.NewRow();
            // The placeholder has ID "0". If it is still selected on save, the Convert.ToInt32 in
            // btnSave_Click sends FeeGroupID 0.
            dr["FullName"] = "<-Select->";
            dr["ID"] = "0";
            dtb.Rows.InsertAt(dr, 0);
            ddlFeeGroupID.DataTextField = "FullName";
            ddlFeeGroupID.DataValueField = "ID";
            ddlFeeGroupID.DataSource = dtb;
            ddlFeeGroupID.DataBind();
        }
        ws = null;
        htin = null;
        dtb = null;
    }
    /// <summary>
    /// Loads the same fee-group query into ddlClassSearch, the search filter. There is no
    /// placeholder, so the first group is selected by default and the grid opens filtered to it.
    /// </summary>
    private void BindFeeGroup()
    {
        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
        Hashtable htin = new Hashtable();
        System.Data.DataTable dtb = new DataTable();
        htin.Add("Identity", "mstBindDD");
        htin.Add("FY", Session["FY"]);
        htin.Add("FYID", Session["ID"]);
        htin.Add("TableName", "FeeGroup");
        dtb = ws.GetTable("USP_masterBindData", htin);
        if (dtb.Rows.Count > 0)
        {
            ddlClassSearch.DataTextField = "FullName";
            ddlClassSearch.DataValueField = "ID";
            ddlClassSearch.DataSource = dtb;
            ddlClassSearch.DataBind();

        }
        ws = null;
        htin = null;
        dtb = null;
    }
    /// <summary>
    /// Fills both the popup branch list and the search branch list from one result, so they offer
    /// the same branches with the same IDs. Any failure is swallowed and leaves both lists as they
    /// were.
    /// </summary>
    private void BindBranch()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable htin = new Hashtable();
            System.Data.DataTable dtb = new DataTable();
            htin.Add("Identity", "BindBranch");
            htin.Add("UserID", Session["Userid"].ToString());
            htin.Add("FY", Session["FY"].ToString());
            dtb = ws.GetTable("Usp_MasterBindData", htin);


            ddlBranch.DataTextField = "ShortCode";
            ddlBranch.DataValueField = "ID";
            ddlBranch.DataSource = dtb;
            ddlBranch.DataBind();

            ddlSerachBranch.DataTextField = "ShortCode";
            ddlSerachBranch.DataValueField = "ID";
            ddlSerachBranch.DataSource = dtb;
            ddlSerachBranch.DataBind();
            ws = null;
            htin = null;
            dtb = null;
        }
        catch (Exception)
        {


        }
    }

    #endregion
    #region BIND GRIDVIEW
    //BIND GIRDVIEW
    private void bindGridFeeStructure()
    {
        // Loads one page of the fee-structure list for the search branch, fee group and admission
        // number. It also saves the total record count for the paging buttons. Any exception, such
        // as non-numeric page text, is shown in lblErrormsg instead of the grid being rebound.
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable htin = new Hashtable();
            System.Data.DataTable dtb = new DataTable();
            htin.Add("BranchID", ddlSerachBranch.SelectedValue);
            htin.Add("FY", Session["FY"]);
            htin.Add("FYID", Session["ID"]);
            htin.Add("FeeGroupID", ddlClassSearch.SelectedValue);
            htin.Add("AdmissionNo", txtSearchAdmissionNo.Text);
            htin.Add("Identity", "GridBind");
            // A page typed into txtPageNo wins over the stored page. For example, "3" asks for
            // page 3, while empty or "0" uses ViewState["PageNumber"]. Handlers that move by one
            // page clear txtPageNo first so this fallback applies.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                htin.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                htin.Add("PageNumber", Convert.ToInt32(this.ViewState["PageNumber"]));
            }
            dtb = ws.GetTable("USP_mstFeeStructure", htin);
            if (dtb.Rows.Count > 0)
            {
                grdFeeStructure.DataSource = dtb;
                grdFeeStructure.DataBind();
                // The "count" column of the first row is taken as the total number of matching
                // records, not the rows on this page. btnGo_Click and imgNext_Click read it back
                // from CountRecord.
                lblRecordCount.Text = dtb.Rows[0]["count"].ToString();
                this.ViewState["CountRecord"] = dtb.Rows[0]["count"];
           

            }
            else
            {
                // An empty result is still bound, so rows from an earlier search do not stay on
                // screen. CountRecord becomes 0.
                grdFeeStructure.DataSource = dtb;
                grdFeeStructure.DataBind();
                lblRecordCount.Text = "0";
                this.ViewState["CountRecord"] = 0;
            }

            ws = null;
            htin = null;
            dtb = null;
        }
        catch (Exception ex)
        {
             lblErrormsg.Text = ex.Message;
        }
    }
    //BIND GRIDVIEW MOUTH WISE
    int i;
    /// <summary>
    /// Holds the fee record ID of the grid row being updated in btnSave_Click.
    /// </summary>
    string FeeID;
    /// <summary>
    /// Loads the saved amounts of one fee header, within the group in ViewState["ID"] and the
    /// branch of ddlSerachBranch, into the popup's month grid. It then selects the branch, header
    /// and group of the first row in the popup. With an empty result, Rows[0] throws before
    /// DataBind, and the message appears in lblShowMsg.
    /// </summary>
    private void bindGirdMonth(int hID)
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();

            Hashtable htin = new Hashtable();
            System.Data.DataTable dtb = new DataTable();
            htin.Add("FeeHeaderID", hID);
            htin.Add("FeeGroupID", this.ViewState["ID"]);
            htin.Add("BranchID", ddlSerachBranch.SelectedValue);
            htin.Add("FY", Session["FY"]);
            htin.Add("FYID", Session["ID"]);
            htin.Add("Identity", "GridBindMonth");
            dtb = ws.GetTable("USP_mstFeeStructure", htin);
            grdMonth.DataSource = dtb;
            ddlBranch.SelectedValue = dtb.Rows[0]["BranchID"].ToString();
            // Setting SelectedValue throws when the value is not in the list. The caller reloads
            // ddlFeeHeader for this branch just before calling here, so the header can be found.
            ddlFeeHeader.SelectedValue = dtb.Rows[0]["FeeHeaderID"].ToString();
            ddlFeeGroupID.SelectedValue = dtb.Rows[0]["FeeGroupID"].ToString();
            grdMonth.DataBind();
            ws = null;
            htin = null;
            dtb = null;

        }
        catch (Exception ex)
        {

            lblShowMsg.Text = ex.Message;

        }

    }
    #endregion
    #region BIND DROPDOWNLIST
    //BIND DDL HEADER
    private void bindDdlHeader()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable htin = new Hashtable();
            System.Data.DataTable dtb = new DataTable();
            htin.Add("BranchID", ddlBranch.SelectedValue);
            htin.Add("Identity", "BindDdlHeader");
            dtb = ws.GetTable("USP_mstFeeStructure", htin);
            // The placeholder is inserted even when no headers come back, so the list always has
            // at least "<-Select->" with ID 0. Errors leave the list unchanged and show nothing.
            DataRow dr = dtb.NewRow();
            dr["FeeHeaderName"] = "<-Select->";
            dr["ID"] = "0";
            dtb.Rows.InsertAt(dr, 0);
            ddlFeeHeader.DataTextField = "FeeHeaderName";
            ddlFeeHeader.DataValueField = "ID";
            ddlFeeHeader.DataSource = dtb;
            ddlFeeHeader.DataBind();
            ws = null;
            htin = null;
            dtb = null;
        }
        catch (Exception)
        {
            
        }
      
    }
    //BIND DDL MONTH
    private void bindDdlMonth()
    {
        // Fills the popup's month grid with the month or semester rows for a new entry. Its data
        // keys supply the MonthID that the insert path reads. An empty result leaves the grid as
        // it was.
        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
        Hashtable htin = new Hashtable();
        System.Data.DataTable dtb = new DataTable();
        htin.Add("Identity", "Bindmonth");
        dtb = ws.GetTable("USP_mstFeeStructure", htin);
        if (dtb.Rows.Count > 0)
        {
            grdMonth.DataSource = dtb;
            grdMonth.DataBind();
        }
        ws = null;
        htin = null;
        dtb = null;
    }
    #endregion
    #region Class Search Changed
    protected void ddlClassSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Returns to page 1 and clears txtPageNo. A typed page number would otherwise override the
        // reset inside bindGridFeeStructure.
        this.ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        bindGridFeeStructure();
        lblShowMsg.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
    }
    #endregion

    #region SAVE RECORD TO DATABASE
    /// <summary>
    /// Inserts or updates one fee record per row of the month grid, depending on btnSave's text and
    /// the matching permission flag. Each row makes its own service call. The message is chosen
    /// only after the loop.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblShowMsg.Style.Add("display", "block");
        try
        { 
            // Insert mode needs the grid to have been filled by bindDdlMonth, because each row's
            // MonthID data key is read below.
            if (btnSave.Text == "Save" && this.ViewState["UADD"].ToString() == "True")
        {
                foreach (GridViewRow row in grdMonth.Rows)
                {
                    TextBox txtAmount = (TextBox)grdMonth.Rows[row.RowIndex].Cells[0].FindControl("txtAmount");
                    MonthId = grdMonth.DataKeys[row.RowIndex].Values["MonthID"].ToString();

                    WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
                    Hashtable htin = new Hashtable();
                    htin.Add("UserID", Session["UserID"]);
                    htin.Add("FY", Session["FY"]);
                    htin.Add("FYID", Session["ID"]);
                    htin.Add("BranchID", ddlBranch.SelectedValue);
                    htin.Add("FeeHeaderID", ddlFeeHeader.SelectedValue);
                    // The fee group is converted to an integer, but branch and header are passed
                    // as the raw selected strings.
                    htin.Add("FeeGroupID", Convert.ToInt32(ddlFeeGroupID.SelectedValue));
                    // An empty amount is sent as 0. Text that is not an integer throws
                    // FormatException, which is caught below, and rows handled before it have
                    // already been sent.
                    if (txtAmount.Text != "")
                    {
                        htin.Add("FeeAmount", Convert.ToInt32(txtAmount.Text.Trim()));
                    }
                    else
                    {
                        htin.Add("FeeAmount", 0);
                    }
                    htin.Add("MonthSemesterID", MonthId);
                    htin.Add("Identity", "Insert");
                    // The field i is overwritten on every row, so only the last call's result
                    // picks the message. For 12 rows where the first 11 return 1 and the last
                    // returns 0, the "already in use" message appears. With no grid rows, i keeps
                    // its default of 0.
                    i = ws.GetExecuteQuery("USP_mstFeeStructure", htin);
                    ws = null;
                    htin = null;
                }
                if (i > 0)
                {
                    lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    bindGridFeeStructure();
                }
                else
                {
                    lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Record already in use. Try other one!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
            else if (btnSave.Text == "Update" && this.ViewState["UEDIT"].ToString() == "True")
        {
            lblShowMsg.Style.Add("display", "block");
                foreach (GridViewRow row in grdMonth.Rows)
                {
                    WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
                    Hashtable htin = new Hashtable();
                    TextBox txtAmount = (TextBox)grdMonth.Rows[row.RowIndex].Cells[0].FindControl("txtAmount");
                    FeeID = grdMonth.DataKeys[row.RowIndex].Values["ID"].ToString();
                    
                    htin.Add("ID", Convert.ToInt32(FeeID));
                    // The same amount rules apply here: empty sends 0, and non-integer text throws
                    // and stops the loop.
                    if (txtAmount.Text.Trim() != "")
                    {
                        htin.Add("FeeAmount", Convert.ToInt32(txtAmount.Text.Trim()));
                    }
                    else
                    {
                        htin.Add("FeeAmount", 0);
                    }
                    htin.Add("UserID", Session["UserID"]);
                    htin.Add("Identity", "Update");
                    htin.Add("FYID", Session["ID"]);
                    i = ws.GetExecuteQuery("USP_mstFeeStructure", htin);
                    ws = null;
                    htin = null;
                }
                // As with insert, only the result of the last row's update decides which message
                // is shown.
                if (i > 0)
                {
                    lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    bindGridFeeStructure();
                }
                else
                {
                    lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Update !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
            else
            {
                // Reached when the flag for the current mode is not "True", or when the button
                // text is neither "Save" nor "Update".
                lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {

            lblShowMsg.Text = ex.Message;
        }
    }
    #endregion
    #region GRIDVIEW ROW COMMAND
    //EDIT RECORDS OF GRIDVIEW
    string IDh;
    /// <summary>
    /// Handles the list grid's "Edits" and "Deletes" commands. Both read a CommandArgument of the
    /// form group-header split on '-'. For example, "7-3" stores 7 in ViewState["ID"] as the fee
    /// group and passes 3 on as the fee header.
    /// </summary>
    protected void grdFeeStructure_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edits")
        {

            string IDhD = e.CommandArgument.ToString();
            String[] split = IDhD.Split(new Char[] { '-' });
            this.ViewState["ID"] = split[0];
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            // The popup branch is taken from the search branch before bindDdlHeader runs, so the
            // header list matches the branch whose rows are loaded next.
            ddlBranch.SelectedValue = ddlSerachBranch.SelectedValue;
            bindDdlHeader();
            bindGirdMonth(Convert.ToInt32(split[1]));
            // The key drop-downs are locked so the update stays on the loaded group, header and
            // branch. Edit permission is checked only later, when btnSave_Click runs in "Update"
            // mode.
            ddlFeeGroupID.Enabled = false;
            ddlFeeHeader.Enabled = false;
            ddlBranch.Enabled = false;
            grdMonth.Visible = true;
            lblShowMsg.Style.Add("display", "none");
            lblErrormsg.Style.Add("display", "none");
            btnSave.Text = "Update";
        }

        //DELETE
        if (e.CommandName == "Deletes")
        {
            // The label is made visible before the permission check, so either the denial or the
            // delete result shows.
            lblErrormsg.Style.Add("display", "block");

            if (this.ViewState["UDELETE"].ToString() == "True")
            {
                string IDh = e.CommandArgument.ToString();
                String[] split = IDh.Split(new Char[] { '-' });
                // ViewState["ID"] must be set before Delete, which reads it as the fee group.
                this.ViewState["ID"] = split[0];
                Delete(Convert.ToInt32(split[1]));
            }
            else
            {
                lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }
    #endregion
    #region GET DATA FOR EDIT RECORDS
    private void GetData(int ID)
    {
        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
        System.Data.DataTable dtb = new DataTable();
        Hashtable htin = new Hashtable();
        htin.Add("FeeGroupID", ID);
        htin.Add("FYID", Session["ID"]);
        htin.Add("BranchID", ddlSerachBranch.SelectedValue);
        htin.Add("Identity", "GetData");
        dtb = ws.GetTable("USP_mstFeeStructure", htin);
        if (dtb.Rows.Count > 0)
        {
            ddlBranch.SelectedValue = dtb.Rows[0]["BranchID"].ToString();
            ddlFeeGroupID.SelectedValue = dtb.Rows[0]["FeeGroupID"].ToString();
            ddlFeeHeader.SelectedValue = IDh= dtb.Rows[0]["FeeHeaderID"].ToString();
        }
        btnSave.Text = "Update";
        ddlFeeGroupID.Enabled = false;
        ddlFeeHeader.Enabled = false;
        ws=null;
        htin = null;
        dtb = null; 
    }
    #endregion
    #region GRIDVIEW ROW DELETE RECORDS
    /// <summary>
    /// Deletes every fee row for the given header, the group in ViewState["ID"] and the search
    /// branch. The list is reloaded only when the service reports affected rows.
    /// </summary>
    private void Delete(int ID)
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable htin = new Hashtable();
            htin.Add("FeeHeaderID",ID );
            htin.Add("FeeGroupID", this.ViewState["ID"]);
            htin.Add("BranchID", ddlSerachBranch.SelectedValue);
            htin.Add("Identity", "Delete");
            int i = ws.GetExecuteQuery("USP_mstFeeStructure", htin);
            if (i > 0)
            {
                lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale5' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                bindGridFeeStructure();
            }
            else
            {
                lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error5' class='well'><h4>Record Not Deleted !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            ws = null;
            htin = null;
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;

        }
        finally {
            // Runs on success, failure or exception, so whatever message was written to
            // lblErrormsg is rendered.
            lblErrormsg.Visible = true;
        }
    }
    #endregion

    #region BUTTON RESET AND SAVE
    private void Reset()
    {
        // An index of -1 clears the selection, so each list falls back to its first item, such as
        // the "<-Select->" placeholder where one exists.
        ddlFeeGroupID.SelectedIndex = -1;
        ddlFeeHeader.SelectedIndex = -1;
        ddlBranch.SelectedIndex = -1;
        ddlFeeHeader.Enabled = true;
        ddlFeeGroupID.Enabled = true;
        ddlBranch.Enabled = true;
       
        // Rebinding the month grid drops any typed amounts. Setting the button to "Save" puts the
        // popup back in insert mode.
        bindDdlMonth();
        btnSave.Text = "Save";
    }
    /// <summary>
    /// Clears the popup form and hides both message labels without closing the popup.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        Reset();
        lblShowMsg.Text = string.Empty;
        lblShowMsg.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none" );
        lblErrormsg.Style.Add("display", "none");

    }
    #endregion

    #region BUTTON GO
    /// <summary>
    /// Jumps to the typed page when it lies within the page count, which is derived from
    /// CountRecord at 10 rows per page. Non-numeric text throws, and the message goes to
    /// lblErrormsg.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                // For example, CountRecord 25 gives 2.5, rounded up to 3 pages. Page 3 loads,
                // while page 4 fails the test below and nothing happens, with no message.
                double d = Convert.ToDouble(this.ViewState["CountRecord"]) / 10;
                double doubleValue = (Math.Ceiling(d));
                if (doubleValue >= Convert.ToInt32(txtPageNo.Text))
                {
                    lblErrormsg.Text = string.Empty;
                    lblErrormsg.Style.Add("display", "none");
                    this.ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    bindGridFeeStructure();
                }
            }
            else
            {
                lblErrormsg.Style.Add("display", "block");
                lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;

        }
    }
    #endregion

    #region PANEL CLOSE ICON
    /// <summary>
    /// Hides the add/edit popup, the other panel and the overlay. Form values stay as they were
    /// until the next Reset.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        lightNew.Style.Add("display", "none");
        fade.Style.Add("display", "none");

        lblShowMsg.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
    }
    #endregion
    /// <summary>
    /// Same page-1 reset as the class filter, because the grid query depends on the search branch.
    /// </summary>
    protected void ddlSerachBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        bindGridFeeStructure();
        lblShowMsg.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
    }
    protected void ddlBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Fee headers are loaded per branch, so changing the popup branch reloads the header list.
        bindDdlHeader();
        lblShowMsg.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");

    }
    /// <summary>
    /// Clears txtPageNo so bindGridFeeStructure uses the stored page. The page never goes below 1.
    /// </summary>
    protected void imgPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblShowMsg.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(this.ViewState["PageNumber"]) > 1)
            {
                this.ViewState["PageNumber"] = Convert.ToInt32(this.ViewState["PageNumber"]) - 1;
                bindGridFeeStructure();
            }
        }
        catch (Exception ex)
        {

            lblErrormsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Clears txtPageNo for the same reason as imgPrev_Click, so the page number stored in view
    /// state is the one used.
    /// </summary>
    protected void imgNext_Click(object sender, ImageClickEventArgs e)
    {
        lblShowMsg.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            double d = Convert.ToDouble(this.ViewState["CountRecord"]) / Convert.ToDouble(this.ViewState["PageNumber"]); 
            double doubleValue = (Math.Ceiling(d)); 
            if (doubleValue > 10)
            {
                this.ViewState["PageNumber"] = Convert.ToInt32(this.ViewState["PageNumber"]) + 1;
                bindGridFeeStructure();
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Shows the lightNew panel in place of the add/edit popup, with the same overlay.
    /// </summary>
    protected void btnAddNew1_Click(object sender, EventArgs e)
    {
        light.Style.Add("display", "none");
        lightNew.Style.Add("display", "block");
        fade.Style.Add("display", "block");
        lblShowMsg.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
    }
    protected void imgCloseNew_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        lightNew.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Starts the college-style admission-number search from page 1. bindGridFeeStructure sends
    /// txtSearchAdmissionNo with the query.
    /// </summary>
    protected void ImgSearch_Click(object sender, ImageClickEventArgs e)
    {
        this.ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        GetInstututionType();
        bindGridFeeStructure();
        lblShowMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Only refreshes which search controls are visible for the branch type.
    /// </summary>
    protected void ImgSearch_Click1(object sender, ImageClickEventArgs e)
    {
        GetInstututionType();
        lblShowMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Reads the branch type from the first row of GetBranchType, which takes no branch or user
    /// parameter. "School" shows the fee-group filter and copy button, and "College" shows the
    /// admission-number controls. Any other value leaves visibility as it was. There is no try
    /// block, so service errors reach the caller.
    /// </summary>
    protected void GetInstututionType()
    {
        
            // Clearing first means an empty result leaves Branchtype empty.
            // grdFeeStructure_RowDataBound then treats it like a college branch.
            Branchtype = string.Empty;
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable htin = new Hashtable();
            System.Data.DataTable dtb = new DataTable();
            htin.Add("Identity", "GetBranchType");
            dtb = ws.GetTable("USP_masterBindData", htin);
            if (dtb.Rows.Count > 0)
            {
                Branchtype = dtb.Rows[0]["BranchType"].ToString();
                if (dtb.Rows[0]["BranchType"].ToString() == "School")
                {
                    ddlClassSearch.Visible = true;
                    txtSearchAdmissionNo.Visible = false;
                    ImgSearch.Visible = false;
                    txtAdmissionNo.Visible = false;
                    imgbtnSearchOneAdmission.Visible = false;
                    Label2.Visible = false;
                    btnSCopy.Visible = true;

                }
                else if (dtb.Rows[0]["BranchType"].ToString() == "College")
                {
                    ddlClassSearch.Visible = false;
                    txtSearchAdmissionNo.Visible = true;
                    ImgSearch.Visible = true;
                    txtAdmissionNo.Visible = true;
                    imgbtnSearchOneAdmission.Visible = true;
                    Label2.Visible = true;
                    btnSCopy.Visible = false;
                }

            }
        
    }
    #region//BIND PREVIOUS FINANCIAL YEAR
    /// <summary>
    /// Builds the previous financial-year label from the session's FY by taking one off each side
    /// of the dash. For example, "15-16" gives "14-15". A value without a dash or with non-numeric
    /// parts throws, the error is swallowed, and lblfy keeps its old text.
    /// </summary>
    private void BindData()
    {
        try
        { 
            String[] Year = Session["FY"].ToString().Split('-');
            String Fyear = Year[0].ToString();
            String Eyear = Year[1].ToString();
            int IEeyear = Convert.ToInt32(Eyear);
            int pfy = Convert.ToInt32(Fyear) - 1;
            int peyear = Convert.ToInt32(Eyear) - 1;
            string pre_year = pfy + "-" + peyear;
            lblfy.Text = pre_year;
        }
        catch (Exception)
        {

         
        }
    }
    #endregion
    #region //BIND CURRENT FINANCIAL YEAR
    /// <summary>
    /// Shows the session's FY as the current year. btnCOPY1_Click reads this label together with
    /// lblfy.
    /// </summary>
    private void BindData1()
    {
        try
        {
         
                lblCfy.Text = Session["FY"].ToString();
            
        }
        catch (Exception)
        {
           
        }
    }
    #endregion
    /// <summary>
    /// Looks up an admission number for the session's year and selects that record's fee group in
    /// the popup. When no row is found, both labels are hidden and a browser alert is shown.
    /// </summary>
    protected void imgbtnSearchOneAdmission_Click(object sender, ImageClickEventArgs e)
    {
        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
        Hashtable htin = new Hashtable();
        DataSet ds = new DataSet();
        htin.Add("FY", Session["FY"]);
        htin.Add("AdmissionNo", txtAdmissionNo.Text.Trim());
        htin.Add("Identity", "feesbind");
        ds = ws.GetDataset("USP_mstDriver", htin);
        // Both tests are needed: the dataset may have no tables, or a first table with no rows.
        if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
        {
            ddlFeeGroupID.SelectedValue = ds.Tables[0].Rows[0]["FeeGroupID"].ToString();

        }
        else
        {
            lblShowMsg.Style.Add("display", "none");
            lblErrormsg.Style.Add("display", "none");
            ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert(' Admission No. Not Exists');", true);
        }
    }
    /// <summary>
    /// Runs for every bound row, including header and footer rows. Each run calls
    /// GetInstututionType, and so the service, again. School branches show columns 2–5 and hide
    /// 14–17, and any other type does the reverse.
    /// </summary>
    protected void grdFeeStructure_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        GetInstututionType();
        if (Branchtype == "School")
        {
            grdFeeStructure.Columns[2].Visible = true;
            grdFeeStructure.Columns[3].Visible = true;
            grdFeeStructure.Columns[4].Visible = true;
            grdFeeStructure.Columns[5].Visible = true;
            grdFeeStructure.Columns[14].Visible = false;
            grdFeeStructure.Columns[15].Visible = false;
            grdFeeStructure.Columns[16].Visible = false;
            grdFeeStructure.Columns[17].Visible = false;
        }
        else
        {
            grdFeeStructure.Columns[2].Visible = false;
            grdFeeStructure.Columns[3].Visible = false;
            grdFeeStructure.Columns[4].Visible = false;
            grdFeeStructure.Columns[5].Visible = false;
            grdFeeStructure.Columns[14].Visible = true;
            grdFeeStructure.Columns[15].Visible = true;
            grdFeeStructure.Columns[16].Visible = true;
            grdFeeStructure.Columns[17].Visible = true;
            
        }




    }
    /// <summary>
    /// After an add-permission check, clears lblContentMessage and opens the copy popup light1 with
    /// the overlay.
    /// </summary>
    protected void btnSCopy_Click(object sender, EventArgs e)
    {
        lblShowMsg.Style.Add("Display", "none");
        if (this.ViewState["UADD"].ToString() == "True")
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable htin = new Hashtable();
            htin.Add("FY", Session["FY"]);
            int i = ws.GetExecuteQuery("USP_mstFeeStructure", htin);

            if (i > 0)
            {
                lblShowMsg.Style.Add("Display", "none");
            }
            lblContentMessage.Text = "";
            light1.Style.Add("Display", "Block");
            fade.Style.Add("display", "block");
        }
        else
        {
            lblShowMsg.Style.Add("Display", "block");
            lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }

    }
    /// <summary>
    /// Closes the copy popup and overlay and clears the content message.
    /// </summary>
    protected void imgCloseCopy_Click(object sender, ImageClickEventArgs e)
    {
        lblContentMessage.Text = "";

        light1.Style.Add("Display", "none");
        lblShowMsg.Style.Add("display", "none");
        fade.Style.Add("display", "none");
    }
    /// <summary>
    /// Asks USP_mstFeeStructure, with "FeeStructureCopy", to copy from the year in lblfy to the
    /// year in lblCfy. Those labels are filled by BindData and BindData1. It runs only when the
    /// button text is "COPY" and add permission is "True"; otherwise nothing is shown. Exceptions
    /// are swallowed with no message.
    /// </summary>
    protected void btnCOPY1_Click(object sender, EventArgs e)
    {
        lblContentMessage.Text = "";
        lblMessage.Style.Add("display", "block");
        try
        {
            if (btnCOPY1.Text == "COPY" && this.ViewState["UADD"].ToString() == "True")
            {
                WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
                Hashtable htin = new Hashtable();
                htin.Add("CFY", lblCfy.Text);
                htin.Add("FY", lblfy.Text);
                htin.Add("Identity", "FeeStructureCopy");
                int i = ws.GetExecuteQuery("USP_mstFeeStructure", htin);
                if (i > 0)
                {
                    // The list is reloaded only after a copy reports affected rows.
                    bindGridFeeStructure();
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Copy Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                  
                }
                else
                {
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Not Copy </h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                   
                }
            }
        }
        catch (Exception)
        {
            
        }
    }
}
