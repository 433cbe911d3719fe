/*
 * Runs the exam group page: a grid filtered by branch, search text and page number, a popup form
 * that adds or edits a group, row deletion, and copying groups from the previous financial year
 * into the current one. All group data goes through SmsServicesClient calls to the procedure
 * Usp_MstExamGroup, with a Hashtable whose "Identity" entry picks the operation. Permission flags
 * are set once on the first request and kept in view state, and each changing handler checks them.
 * GridBind writes the view state keys "PageNumber" and "CountRecord", and the paging handlers read
 * them.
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
using WebService;
public partial class Exam_ExamGroup : System.Web.UI.Page
{
    /// <summary>
    /// Holds the query string "Value" on first load, restored from view state on postbacks because
    /// fields do not survive between requests; it is only shown in lblPageName, and the service
    /// calls pass the literal table name.
    /// </summary>
    private string TableName = "ExamClassGroup";
    protected void Page_Load(object sender, EventArgs e)
    {
        // Without a session user, the page redirects and ends the response, so no further page
        // logic runs.
        if (Session["UserID"] != null)
        {
            // Initial setup runs only on the first GET; postbacks keep the grid, dropdowns and
            // labels through view state.
            if (!IsPostBack)
            {
                // Paging starts at page 1; GridBind falls back to this value whenever txtPageNo is
                // blank or "0".
                this.ViewState["PageNumber"] = 1;
                if (Request.QueryString["Value"] != null)
                {
                    this.ViewState["TableName"] = Request.QueryString["value"];
                    TableName = Convert.ToString(this.ViewState["TableName"]);
                    this.lblPageName.Text = HttpUtility.HtmlEncode(TableName);
                }
                // Admins get every flag set to the string "True"; handlers later compare against
                // exactly "True", so any other text, such as "true", counts as denied.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    this.ViewState["UADD"] = "True";
                    this.ViewState["UDELETE"] = "True";
                    this.ViewState["UEDIT"] = "True";
                    this.ViewState["UPRINT"] = "True";
                    this.ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    bindBranch();
                    BindData();
                    BindData1();
                    GridBind();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // Users get their flags from the login procedure, and only a "True" view flag
                    // binds the content; otherwise AllContent is not made visible here and only
                    // the denial popup is shown.
                    this.CheckPermission();
                    if (this.ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        bindBranch();
                        BindData();
                        BindData1();
                        GridBind();
                    }
                    else
                    {
                        this.lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }

            }
            else
            {
                // The field is reset on every request, so it is copied back from view state on
                // each postback.
                TableName = Convert.ToString(this.ViewState["TableName"]);
            }
        }
        else
        {
            Response.Redirect("~/Login.aspx", true);
        }
    }
    #region MemberFunction
    /// <summary>
    /// Queries USP_login for the "Exam Group" menu with the session user name and password, and
    /// copies the first returned row's five flag columns into view state. No row, or any exception,
    /// sets all five to "False", so a failed lookup denies everything and the user branch of
    /// Page_Load shows the denial message.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            SmsServicesClient _ObjData = new SmsServicesClient();
            Hashtable _HshIn = new Hashtable();
            DataTable _Dt = new DataTable();
            _HshIn.Add("Identity", "CheckPermission");

            _HshIn.Add("UserName", Session["UserName"]);
            _HshIn.Add("Password", Session["Password"]);
            _HshIn.Add("MenuName", "Exam Group");
            // Only row 0 is read; any other rows returned are ignored.
            _Dt = _ObjData.GetTable("USP_login", _HshIn);
            if (_Dt.Rows.Count > 0)
            {
                this.ViewState["UADD"] = _Dt.Rows[0]["UADD"].ToString();
                this.ViewState["UDELETE"] = _Dt.Rows[0]["UDELETE"].ToString();
                this.ViewState["UEDIT"] = _Dt.Rows[0]["UEDIT"].ToString();
                this.ViewState["UPRINT"] = _Dt.Rows[0]["UPRINT"].ToString();
                this.ViewState["UVIEW"] = _Dt.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                this.ViewState["UADD"] = "False";
                this.ViewState["UDELETE"] = "False";
                this.ViewState["UEDIT"] = "False";
                this.ViewState["UPRINT"] = "False";
                this.ViewState["UVIEW"] = "False";
            }
            _ObjData = null;
            _HshIn = null;
            _Dt = null;
        }
        catch (Exception ex)
        {
            this.ViewState["UADD"] = "False";
            this.ViewState["UDELETE"] = "False";
            this.ViewState["UEDIT"] = "False";
            this.ViewState["UPRINT"] = "False";
            this.ViewState["UVIEW"] = "False";
            this.lblMessage.Text = ex.Message;
        }
    }
    #endregion

    #region Grid
    /// <summary>
    /// Loads one page of groups for the selected branch and session financial year, with optional
    /// search text, and binds it to grdMaster. The "count" column of the first row is stored as
    /// CountRecord, which imgNext_Click and btnGo_Click use to limit navigation. An empty result
    /// still binds, which clears the grid, and sets the count to 0. Any failure, including a
    /// non-numeric txtPageNo, is caught and its message shown in lblMessage.
    /// </summary>
    private void GridBind()
    {
        try
        {
            this.lblMessage.Text = "";
            SmsServicesClient _ObjData = new SmsServicesClient();
            Hashtable _HshIn = new Hashtable();
            DataTable _Dt = new DataTable();
            _HshIn.Add("TableName", "ExamClassGroup");
            _HshIn.Add("BranchID", ddlBran.SelectedValue);
            _HshIn.Add("FY", Session["FY"]);
            
            // A typed page number takes priority over the view state page; "0" and blank fall back
            // to view state.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                _HshIn.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                _HshIn.Add("PageNumber", Convert.ToInt32(this.ViewState["PageNumber"]));
            }
            // The search key is added only for non-empty text, so a blank box leaves the search
            // term out.
            if (txtSearch.Text != null && txtSearch.Text != string.Empty && txtSearch.Text != "")
            {
                _HshIn.Add("search", txtSearch.Text.Trim());
            }
            _HshIn.Add("Identity", "Search");
            _Dt = _ObjData.GetTable("Usp_MstExamGroup", _HshIn);
            if (_Dt.Rows.Count > 0)
            {
                grdMaster.DataSource = _Dt;
                grdMaster.DataBind();
                // The total is read from a column of the first data row, so every row is expected
                // to carry the same count.
                lblRecordCount.Text = _Dt.Rows[0]["count"].ToString();
                this.ViewState["CountRecord"] = _Dt.Rows[0]["count"];
            }
            else
            {
                grdMaster.DataSource = _Dt;
                grdMaster.DataBind();
                lblRecordCount.Text = "0";
                this.ViewState["CountRecord"] = 0;
            }
            _ObjData = null;
           _HshIn = null;
            _Dt = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Dispatches grid buttons by command name, "Edite" or "Deletes", with the record ID as
    /// CommandArgument, and checks the matching permission flag first.
    /// </summary>
    protected void grdMaster_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        this.lblMessage.Style.Add("Display", "block");
        if (e.CommandName == "Edite")
        {
            if (this.ViewState["UEDIT"].ToString() == "True")
            {
                string id = e.CommandArgument.ToString();
                this.ViewState["ID"] = id;
                this.lblMessage.Text = string.Empty;
                lblMessage.Style.Add("display", "none");
                // Loads the row into the popup form and switches btnSave to "Update" mode.
                GetData(Convert.ToInt32(id));
            }
            else
            {
                this.lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        if (e.CommandName == "Deletes")
        {
            if (this.ViewState["UDELETE"].ToString() == "True")
            {
                this.lblMessage.Style.Add("display", "block");
                string id = e.CommandArgument.ToString();
                // Delete refreshes the grid itself, so no rebind is needed here.
                Delete(Convert.ToInt32(id));
            }
            else
            {
                this.lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }
    /// <summary>
    /// Fills the popup form for one record and opens it. The "Update" caption and hddID set here
    /// are what btnSave_Click later uses to choose the update path and the record ID. The branch
    /// dropdown is locked so an edit cannot move the group to another branch. With no try block, a
    /// failing service call leaves this method and returns to the row command handler.
    /// </summary>
    private void GetData(int ID)
    {
        this.lblContentMessage.Text = "";
        SmsServicesClient _ObjData = new SmsServicesClient();
        Hashtable _HshIn = new Hashtable();
        DataTable _Dt = new DataTable();
        _HshIn.Add("ID", ID);
        _HshIn.Add("Identity", "GetData");
        _HshIn.Add("TableName", "ExamClassGroup");
        _Dt = _ObjData.GetTable("Usp_MstExamGroup", _HshIn);
        // When no row comes back, the popup stays closed and the form is left as it was.
        if (_Dt.Rows.Count > 0)
        {
            this.light.Style.Add("display", "block");
            this.fade.Style.Add("display", "block");
            this.btnSave.Text = "Update";
            ddlBranch.SelectedValue = _Dt.Rows[0]["BranchID"].ToString();
            txtshortName.Text = _Dt.Rows[0]["ShortName"].ToString();
            txtfullname.Text = _Dt.Rows[0]["FullName"].ToString();
            hddID.Value = _Dt.Rows[0]["ID"].ToString();
            this.ddlBranch.Enabled = false;

        }
        _ObjData = null;
        _HshIn = null;
        _Dt = null;
    }
    /// <summary>
    /// Deletes a record for the session financial year and puts a success or failure popup in
    /// lblContentMessage, based on whether the procedure reports more than zero affected rows.
    /// </summary>
    private void Delete(int ID)
    {
        this.lblContentMessage.Text = "";
        try
        {
            SmsServicesClient _ObjData = new SmsServicesClient();
            Hashtable _HshIn = new Hashtable();
            _HshIn.Add("ID", ID);
            _HshIn.Add("FY", Session["FY"]);
            _HshIn.Add("Identity", "Delete");
            _HshIn.Add("TableName", "ExamClassGroup");
            int _IntOp = _ObjData.GetExecuteQuery("Usp_MstExamGroup", _HshIn);
            if (_IntOp > 0)
            {
                lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale5' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

            }

            else
            {
                lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error5' class='well'><h4>Record Not Deleted</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            _ObjData = null;
            _HshIn = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
        finally
        {
            // Runs on success, failure and exception, so the grid always reflects the state after
            // the attempt.
            GridBind();
        }
        
    }

    #endregion
    #region Pagenation
    /// <summary>
    /// Starts a new search on page 1; clearing txtPageNo makes GridBind use the view state page
    /// instead of a stale typed number.
    /// </summary>
    protected void ImgSearch_Click(object sender, ImageClickEventArgs e)
    {
        this.ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        GridBind();
        this.lblMessage.Style.Add("display", "none");
    }

    /// <summary>
    /// Clears only the search box and the content message; the branch filter and page number are
    /// left for the caller.
    /// </summary>
    private void Clear()
    {
        lblContentMessage.Text = "";
        this.txtSearch.Text = string.Empty;
    }


    /// <summary>
    /// Empties the search box and reloads page 1 with the current branch filter.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        lblContentMessage.Text = "";
        lblMessage.Text = string.Empty;
        this.lblMessage.Style.Add("display", "none");
        this.Clear();
        this.ViewState["PageNumber"] = 1;
        this.GridBind();
    }
    /// <summary>
    /// Moves back one page; page 1 is the floor, and nothing is reloaded there.
    /// </summary>
    protected void imgPrev_Click(object sender, ImageClickEventArgs e)
    {
        this.lblContentMessage.Text = "";
        try
        {
            this.txtPageNo.Text = string.Empty;
            this.lblMessage.Style.Add("display", "none");
            if (Convert.ToInt32(this.ViewState["PageNumber"]) > 1)
            {
                this.ViewState["PageNumber"] = Convert.ToInt32(this.ViewState["PageNumber"]) - 1;
                this.GridBind();
            }
        }
        catch (Exception ex)
        {
            this.lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Advances one page only when the ceiling of CountRecord divided by the current page number is
    /// above 10. For example, 35 records on page 2 give 17.5, which rounds up to 18, so the page
    /// advances; 15 records on page 2 give 8, so nothing happens.
    /// </summary>
    protected void imgNext_Click(object sender, ImageClickEventArgs e)
    {
        this.lblContentMessage.Text = "";
        try
        {
            this.txtPageNo.Text = string.Empty;
            this.lblMessage.Style.Add("display", "none");
            double _Pages = Convert.ToDouble(this.ViewState["CountRecord"]) / Convert.ToDouble(this.ViewState["PageNumber"]);
            double _page = Math.Ceiling(_Pages);
            if (_page > 10)
            {
                this.ViewState["PageNumber"] = Convert.ToInt32(this.ViewState["PageNumber"]) + 1;
                this.GridBind();
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Jumps to the typed page when it is within ceiling(CountRecord / 10). For example, 25 records
    /// give 3 pages: typing 3 loads that page, and typing 4 is ignored with no message. Non-numeric
    /// input throws in Convert.ToInt32 and the message is shown.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        this.lblContentMessage.Text = "";
        this.lblMessage.Style.Add("display", "none");
        try
        {

            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {

                double _Pages = Convert.ToDouble(this.ViewState["CountRecord"]) / 10;
                double _page = Math.Ceiling(_Pages);
                if (_page >= Convert.ToInt32(txtPageNo.Text))
                {
                    this.ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    this.GridBind();
                }
            }
            else
            {
                this.lblMessage.Style.Add("display", "block");
                this.lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            this.lblMessage.Text = ex.Message;
        }
    }

    #endregion
    /// <summary>
    /// No server action; choosing an item only causes the postback.
    /// </summary>
    protected void ddlCla_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// A branch filter change restarts paging at page 1 and clears any typed page before reloading.
    /// </summary>
    protected void ddlBran_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        lblContentMessage.Text = "";
        GridBind();
    }
    /// <summary>
    /// Hides the add/edit popup (light) and its backdrop; no form fields are reset here.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        lblContentMessage.Text = "";
        this.light.Style.Add("Display", "none");
        this.fade.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
    }
    #region UserDefine Functions
    /// <summary>
    /// Hides the copy popup (light1) and the shared backdrop.
    /// </summary>
    protected void imgClose_Click1(object sender, ImageClickEventArgs e)
    {
        lblContentMessage.Text = "";
        this.light1.Style.Add("Display", "none");
        this.fade.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");

    }
    /// <summary>
    /// Opens the add/edit popup in "Save" mode only for users with the add flag; referesh clears
    /// the fields and unlocks the branch dropdown left locked by a previous edit.
    /// </summary>
    protected void btnADD_Click(object sender, EventArgs e)
    {
        this.lblMessage.Style.Add("Display", "none");
        if (this.ViewState["UADD"].ToString() == "True")
        {
            this.lblMessage.Style.Add("Display", "none");
            this.lblContentMessage.Text = "";
            this.light.Style.Add("Display", "Block");
            this.fade.Style.Add("display", "block");
            this.referesh();
        }
        else
        {
            this.lblMessage.Style.Add("Display", "block");
            this.lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }

    /// <summary>
    /// Requires the add flag, like btnADD_Click, then opens the copy popup (light1) and resets the
    /// form state through referesh.
    /// </summary>
    protected void btnCOPY_Click(object sender, EventArgs e)
    {


        this.lblMessage.Style.Add("Display", "none");
        if (this.ViewState["UADD"].ToString() == "True")
        {
            SmsServicesClient _ObjData = new SmsServicesClient();
            Hashtable _HshIn = new Hashtable();
            _HshIn.Add("FY", Session["FY"]);
            
            int _IntOp = _ObjData.GetExecuteQuery("Usp_MstExamGroup", _HshIn);
            if (_IntOp > 0)
            {
                this.lblMessage.Style.Add("Display", "none");
            }
            this.lblContentMessage.Text = "";
            this.light1.Style.Add("Display", "Block");
            this.fade.Style.Add("display", "block");
            this.referesh();

        }
        else
        {
            this.lblMessage.Style.Add("Display", "block");
            this.lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }


    /// <summary>
    /// Resets the popup to insert mode. The "Save" and "Copy" captions matter because btnSave_Click
    /// and btnCOPY1_Click choose their action by comparing the button text. The branch list is
    /// rebound and re-enabled after GetData locked it.
    /// </summary>
    private void referesh()
    {
        this.lblMessage.Style.Add("Display", "none");
        this.lblContentMessage.Text = "";
        btnSave.Text = "Save";
        btnCOPY1.Text = "Copy";
        btnCOPY.Text = "Copy";
        txtfullname.Text = "";
        txtshortName.Text = "";
        bindBranch();
        ddlBranch.Enabled = true;
    }

    /// <summary>
    /// Inserts or updates depending on btnSave's caption, and each path also requires its own
    /// permission flag. If neither caption and flag pair matches, nothing is saved and no message
    /// is set. The grid is reloaded only on success, before the message is written, because
    /// GridBind clears lblMessage.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        this.lblContentMessage.Text = "";
        this.lblMessage.Style.Add("display", "block");
        try
        {
            if (this.btnSave.Text == "Save" && this.ViewState["UADD"].ToString() == "True")
            {
                SmsServicesClient _ObjData = new SmsServicesClient();
                Hashtable _HshIn = new Hashtable();
                // The branch ID must parse as an integer; otherwise the exception is caught and its
                // message is shown.
                _HshIn.Add("BranchID", Convert.ToInt32(ddlBranch.SelectedValue));
                _HshIn.Add("TableName", "ExamClassGroup");
                _HshIn.Add("ShortName", txtshortName.Text.Trim());
                _HshIn.Add("FullName", txtfullname.Text.Trim());
                _HshIn.Add("FY", Session["FY"]);
                _HshIn.Add("Identity", "Insert");
                int _IntOp = _ObjData.GetExecuteQuery("Usp_MstExamGroup", _HshIn);
                if (_IntOp > 0)
                {
                    GridBind();
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record save Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                else
                {
                    this.lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Not Save </h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }

            }
            else if (this.btnSave.Text == "Update" && this.ViewState["UEDIT"].ToString() == "True")
            {
                SmsServicesClient _ObjData = new SmsServicesClient();
                Hashtable _HshIn = new Hashtable();
                // The branch is sent again on update even though the dropdown was locked by
                // GetData, so it carries the record's original branch.
                _HshIn.Add("BranchID", Convert.ToInt32(ddlBranch.SelectedValue));
                _HshIn.Add("TableName", "ExamClassGroup");
                _HshIn.Add("ShortName", txtshortName.Text.Trim());
                _HshIn.Add("FullName", txtfullname.Text.Trim());
                // hddID comes from GetData; an empty value throws here and the catch shows the
                // message.
                _HshIn.Add("ID", Convert.ToInt32(hddID.Value));
                _HshIn.Add("FY", Session["FY"]);
                _HshIn.Add("Identity", "Update");
                int _InrOp = _ObjData.GetExecuteQuery("Usp_MstExamGroup", _HshIn);
                if (_InrOp > 0)
                {
                    GridBind();
                    this.lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                else
                {
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record not Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }

        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Copies exam groups between years using the two labels set on first load: FY12 is lblfy1
    /// (current session year from BindData1) and FY is lblfy (the previous year from BindData). It
    /// runs only while the caption is "Copy" and the user has the add flag. It reports success when
    /// the procedure affects at least one row.
    /// </summary>
    protected void btnCOPY1_Click(object sender, EventArgs e)
    {
        this.lblContentMessage.Text = "";
        this.lblMessage.Style.Add("display", "block");
        try
        {
            if (this.btnCOPY1.Text == "Copy" && this.ViewState["UADD"].ToString() == "True")
            {
                SmsServicesClient _ObjData = new SmsServicesClient();
                Hashtable _HshIn = new Hashtable();
                _HshIn.Add("FY12", lblfy1.Text);
                _HshIn.Add("FY", lblfy.Text);
                _HshIn.Add("Identity", "ExamGroupCopy");
                int _InrOp = _ObjData.GetExecuteQuery("Usp_MstExamGroup", _HshIn);
                if (_InrOp > 0)
                {
                    GridBind();
                    this.lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Copy Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                else
                {
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Not Copy </h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }

        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Resets the popup form to insert mode without closing it.
    /// </summary>
    protected void btnReset_Click1(object sender, EventArgs e)
    {
        lblContentMessage.Text = "";
        this.lblMessage.Style.Add("Display", "None");
        this.referesh();

    }
    #endregion
    #region Event
    /// <summary>
    /// No server action; the form's branch selection is read only when saving.
    /// </summary>
    protected void ddlBranch_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
    #endregion

    #region Bind_Dropdown
    /// <summary>
    /// Loads the branches for the session financial year and binds the same table to both
    /// dropdowns: ddlBranch in the popup form and ddlBran, the grid filter read by GridBind. Both
    /// show ShortCode and use ID as the value. An empty result leaves both dropdowns with their
    /// previous items.
    /// </summary>
    private void bindBranch()
    {
        SmsServicesClient _ObjData = new SmsServicesClient();
        Hashtable _HshIn = new Hashtable();
        DataTable _Dt = new DataTable();
        _HshIn.Add("Identity", "BindBranch");
        _HshIn.Add("FY", Session["FY"]);
        
        _Dt = _ObjData.GetTable("Usp_MstExamGroup", _HshIn);
        if (_Dt.Rows.Count > 0)
        {
            _Dt.NewRow();
            ddlBranch.DataSource = _Dt;
            ddlBranch.DataTextField = "ShortCode";
            ddlBranch.DataValueField = "ID";
            ddlBranch.DataBind();

            ddlBran.DataSource = _Dt;
            ddlBran.DataTextField = "ShortCode";
            ddlBran.DataValueField = "ID";
            ddlBran.DataBind();
        }



    }
    #endregion
    #region
    /// <summary>
    /// Sets lblfy to the year before the session year by subtracting 1 from each half, for example
    /// "15-16" becomes "14-15". btnCOPY1_Click sends this label as the copy's FY value.
    /// </summary>
    private void BindData()
    {
        try
        {
            // The session year must look like "start-end" with numeric halves. A value without a
            // dash throws on parts[1], and the catch leaves lblfy unchanged.
            string fy = (Session["FY"]).ToString();
            string[] parts = fy.Split('-');
            string F_Dt = parts[0];
            string T_Dt = parts[1];


            int previousFirstYear = Convert.ToInt32(F_Dt)-1;
            int previousLastYear = Convert.ToInt32(T_Dt)-1;
            string previousFY = previousFirstYear+"-"+previousLastYear;
            lblfy.Text = previousFY;
        }
        catch (Exception ex)
        {
        }
    }
    /// <summary>
    /// Shows the current session year in lblfy1, the FY12 value sent by the copy; a missing session
    /// value throws and the label is left unchanged.
    /// </summary>
    private void BindData1()
    {
        try
        {
            lblfy1.Text = Session["FY"].ToString();
        }
        catch (Exception ex)
        {
        }
    }

    #endregion

}
