/*
 * Lists, adds, edits and deletes records holding a short name, criteria name, points value and
 * branch, through a web service client that runs stored procedures; an "Identity" entry in each
 * Hashtable picks the operation. Page_Load checks the session and fills five ViewState permission
 * flags: all "True" for ADMIN, or from CheckPermission for USER. It then binds the branch lists
 * and the grid. Each action handler checks those flags before calling the service, and the save
 * button's text ("Save" or "Update") chooses insert or update. ViewState["PageNumber"] and
 * ViewState["CountRecord"] hold the paging state, and every successful write rebinds the grid so
 * the total refreshes.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.HtmlControls;


public partial class Control_AdmissionCriteriaPoints : System.Web.UI.Page
{
    #region "Page_Load"
    /// <summary>
    /// Setup runs only on the first request, because ViewState then carries the permission flags
    /// and page number through every postback handler. A missing UserID sends the user to the login
    /// page and ends the response. A UserType other than ADMIN or USER sets no flags and binds
    /// nothing.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                // Paging starts at page 1; the Prev, Next and Go handlers and MainGrdBind all read
                // this value.
                ViewState["PageNumber"] = 1;
                // ToUpper makes the match ignore case, so "admin" or "Admin" also gets full
                // rights.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    BindBranch();
                    MainGrdBind();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // CheckPermission has to run first, since for USER accounts it is the only
                    // code that writes ViewState["UVIEW"].
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        BindBranch();
                        MainGrdBind();
                    }
                    else
                    {
                        // Without view rights only the denial overlay is written, and neither the
                        // branch lists nor the grid are bound.
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
            }
        }
        else
            Response.Redirect("~/Login.aspx", true);
    }
    #endregion

    #region "CheckPermission"
    /// <summary>
    /// Asks USP_login for the session user's rights on the "Master 1 &amp; 2" menu and copies the
    /// first row's UADD, UDELETE, UEDIT, UPRINT and UVIEW columns into ViewState as strings.
    /// Handlers compare those strings to "True", so a bool column (which stringifies as
    /// "True"/"False") fits. An empty result or any exception sets all five to "False", which
    /// leaves the page denying every action.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient Ws = new WebService.SmsServicesClient();
            Hashtable HshInput = new Hashtable();
            DataTable dtbl = new DataTable();
            HshInput.Add("Identity", "CheckPermission");
            HshInput.Add("UserName", Session["UserName"]);
            HshInput.Add("Password", Session["Password"]);
            HshInput.Add("MenuName", "Master 1 & 2");
            // GetTable takes the procedure name and the Hashtable of parameters; the "Identity"
            // entry selects the branch of work inside the procedure.
            dtbl = Ws.GetTable("USP_login", HshInput);
            if (dtbl.Rows.Count > 0)
            {
                ViewState["UADD"] = dtbl.Rows[0]["UADD"].ToString();
                ViewState["UDELETE"] = dtbl.Rows[0]["UDELETE"].ToString();
                ViewState["UEDIT"] = dtbl.Rows[0]["UEDIT"].ToString();
                ViewState["UPRINT"] = dtbl.Rows[0]["UPRINT"].ToString();
                ViewState["UVIEW"] = dtbl.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";
            }
            Ws = null;
            HshInput = null;
            dtbl = null;
        }
        catch (Exception ex)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblErrormsg.Text = ex.Message;
        }

    }
    #endregion

    #region "btnAddNew"
    /// <summary>
    /// Opens the popup in insert mode by showing the light panel and fade backdrop, then clears the
    /// fields. Setting the button text to "Save" is what makes btnSave_Click take the Insert
    /// branch.
    /// </summary>
    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        if (ViewState["UADD"].ToString() == "True")
        {
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            Clear();
            lblShowMsg.Text = string.Empty;
            btnSave.Text = "Save";
        }
        else
        {
            lblErrormsg.Style.Add("Display", "block");
            lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    #endregion

    #region "MainGrdBind"
    /// <summary>
    /// Loads one page of grid rows for Session["FY"] and the branch selected in ddlSerachBranch. A
    /// positive whole number in txtPageNo wins over ViewState["PageNumber"]: "3" sends page 3 even
    /// if ViewState holds 1, while "", "0" or "abc" fall back to ViewState. There is no try/catch
    /// here, so service errors rise to whichever handler called this method.
    /// </summary>
    private void MainGrdBind()
    {
        WebService.SmsServicesClient Ws = new WebService.SmsServicesClient();
        Hashtable HshInput = new Hashtable();
        DataTable dtbl = new DataTable();
        HshInput.Add("FY", Session["FY"]);
        HshInput.Add("BranchID", ddlSerachBranch.SelectedValue); 
        HshInput.Add("Identity", "MainGridBind");
        int typedPage;
        if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0" && int.TryParse(txtPageNo.Text.Trim(), out typedPage))
        {
            HshInput.Add("PageNumber", typedPage);
        }
        else
        {
            HshInput.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
        }
        dtbl = Ws.GetTable("USP_mstAdmissionCriteriaPoints", HshInput);
        if (dtbl.Rows.Count > 0)
        {
            grdLateFee.DataSource = dtbl;
            grdLateFee.DataBind();
            // Each returned row carries the overall total in its "count" column, so row 0 is
            // enough. The Next and Go handlers divide this stored total to decide whether a page
            // exists.
            lblRecordCount.Text = dtbl.Rows[0]["count"].ToString();
            ViewState["CountRecord"] = dtbl.Rows[0]["count"];
        }
        else
        {
            // An empty result still binds, which clears rows left over from a previous branch or
            // page.
            grdLateFee.DataSource = dtbl;
            grdLateFee.DataBind();
            lblRecordCount.Text = "0";
            ViewState["CountRecord"] = 0;
        }
        Ws = null;
        HshInput = null;
        dtbl = null;
    }
    #endregion

    #region "Bind all Dropdown"
    /// <summary>
    /// Fills both ddlBranch (used in the popup) and ddlSerachBranch from one "BindBranch" result,
    /// showing ShortCode and keeping ID as the value. It runs before MainGrdBind on first load, so
    /// ddlSerachBranch already has a selected value when the grid is queried. On error both lists
    /// stay unbound and the message goes to lblShowMsg.
    /// </summary>
    private void BindBranch()
    {
        try
        {
            WebService.SmsServicesClient Ws = new WebService.SmsServicesClient();
            Hashtable HshInput = new Hashtable();
            DataTable dtbl = new DataTable();
            HshInput.Add("Identity", "BindBranch");
            HshInput.Add("UserID", Session["Userid"].ToString());
            HshInput.Add("FY", Session["FY"].ToString());
            dtbl = Ws.GetTable("Usp_MasterBindData", HshInput);
            ddlBranch.DataTextField = "ShortCode";
            ddlBranch.DataValueField = "ID";
            ddlBranch.DataSource = dtbl;
            ddlBranch.DataBind();

            ddlSerachBranch.DataTextField = "ShortCode";
            ddlSerachBranch.DataValueField = "ID";
            ddlSerachBranch.DataSource = dtbl;
            ddlSerachBranch.DataBind();
            Ws = null;
            HshInput = null;
            dtbl = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    #endregion

    #region "imgClose_Click"
    /// <summary>
    /// Only hides the popup; the field values and the Save/Update mode are left as they were.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
    }
    #endregion

    #region "btnSave_Click"
    /// <summary>
    /// The button text chooses the path: "Save" (set by btnAddNew_Click and btnReset_Click) or
    /// "Update" (set by GetData). Each path also needs its matching ViewState flag, and any other
    /// pairing shows the denial overlay. GetExecuteQuery returns an int, and a value above zero
    /// counts as success and rebinds the grid.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblShowMsg.Style.Add("display", "block");
        try
        {
            if (btnSave.Text == "Save" && ViewState["UADD"].ToString() == "True")
            {
                WebService.SmsServicesClient Ws = new WebService.SmsServicesClient();
                Hashtable HshInput = new Hashtable();
                HshInput.Add("FY", Session["FY"]);
                // Only the insert sends BranchID from ddlBranch; the update path sends the stored
                // ID instead, because ddlBranch is disabled while a row is being edited.
                HshInput.Add("BranchID", ddlBranch.SelectedValue);
                HshInput.Add("ShortName", txtShortName.Text.Trim());
                HshInput.Add("AdmissionCriteriaName", txtCriteriaName.Text.Trim());
                // Points is sent as trimmed text, so any conversion to a number happens in the
                // procedure.
                HshInput.Add("Points", txtPoints.Text.Trim());
                HshInput.Add("Identity", "Insert");
                int Result = Ws.GetExecuteQuery("USP_mstAdmissionCriteriaPoints", HshInput);
                if (Result > 0)
                {
                    lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    MainGrdBind();
                }
                else
                {
                    lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Saved !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                Ws = null;
                HshInput = null;
            }
            else if (btnSave.Text == "Update" && ViewState["UEDIT"].ToString() == "True")
            {
                lblShowMsg.Style.Add("display", "block");
                WebService.SmsServicesClient Ws = new WebService.SmsServicesClient();
                Hashtable HshInput = new Hashtable();
                HshInput.Add("FY", Session["FY"]);
                // ViewState["ID"] was stored by grdLateFee_RowCommand when Edit was clicked.
                // Convert.ToInt32 turns a null there into 0.
                int ID = Convert.ToInt32(ViewState["ID"]);
                HshInput.Add("ID", ID);
                HshInput.Add("ShortName", txtShortName.Text.Trim());
                HshInput.Add("AdmissionCriteriaName", txtCriteriaName.Text.Trim());
                HshInput.Add("Points", txtPoints.Text.Trim());
                HshInput.Add("Identity", "Update");
                int Result = Ws.GetExecuteQuery("USP_mstAdmissionCriteriaPoints", HshInput);
                if (Result > 0)
                {
                    lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    // Re-enables the short name box, which GetData locks for the reserved codes.
                    txtShortName.Enabled = true;
                    MainGrdBind();
                }
                else
                {
                    lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Update Successfully</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                Ws = null;
                HshInput = null;
            }
            else
            {
                lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            // Errors here, including those thrown by MainGrdBind after a write, show the raw
            // exception message in the popup label.
            lblShowMsg.Text = ex.Message;
        }
    }
    #endregion

    #region "grdLateFee_RowCommand"
    /// <summary>
    /// CommandArgument carries the row's record ID as text, and both commands store it in
    /// ViewState["ID"]. The "Edits" and "Deletes" names must match the CommandName values used in
    /// the grid markup. Edit loads the record into the popup and locks ddlBranch; Delete first
    /// checks UDELETE.
    /// </summary>
    protected void grdLateFee_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edits")
        {
            lblErrormsg.Style.Add("display", "none");
            lblShowMsg.Style.Add("display", "none");
            string ID = e.CommandArgument.ToString();
            ViewState["ID"] = ID;
            GetData(Convert.ToInt32(ID));
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            ddlBranch.Enabled = false;
            lblShowMsg.Text = string.Empty;
        }
        if (e.CommandName == "Deletes")
        {
            lblErrormsg.Style.Add("display", "block");
            lblShowMsg.Style.Add("display", "block"); 
            if (ViewState["UDELETE"].ToString() == "True")
            {
                string lblID = e.CommandArgument.ToString();
                ViewState["ID"] = lblID;
                Delete(Convert.ToInt32(lblID));
            }
            else
            {
                lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }
    #endregion

    #region "GetData"
    /// <summary>
    /// Fills the popup from the "GetData" row for the given ID. The short names DIST, STAFF and GC
    /// are shown read-only, while other codes stay editable. The button switches to "Update" even
    /// when no row comes back, so in that case the fields keep whatever they held before.
    /// </summary>
    private void GetData(int ID)
    {
        try
        {
            WebService.SmsServicesClient Ws = new WebService.SmsServicesClient();
            Hashtable HshInput = new Hashtable();
            DataTable dtbl = new DataTable();
            HshInput.Add("ID", ID);
            HshInput.Add("Identity", "GetData");
            dtbl = Ws.GetTable("USP_mstAdmissionCriteriaPoints", HshInput);
            if (dtbl.Rows.Count > 0)
            {
                if (dtbl.Rows[0]["ShortName"].ToString() == "DIST" || dtbl.Rows[0]["ShortName"].ToString() == "STAFF" || dtbl.Rows[0]["ShortName"].ToString() == "GC")
                {
                    txtShortName.Text = dtbl.Rows[0]["ShortName"].ToString();
                    txtShortName.Enabled = false;
                }
                else
                {
                    txtShortName.Text = dtbl.Rows[0]["ShortName"].ToString();
                    txtShortName.Enabled = true;
                }
                
                ddlBranch.SelectedValue = dtbl.Rows[0]["BranchID"].ToString();
                txtCriteriaName.Text = dtbl.Rows[0]["AdmissionCriteriaName"].ToString();
                txtPoints.Text = dtbl.Rows[0]["Points"].ToString();
            }
            btnSave.Text = "Update";
            Ws = null;
            HshInput = null;
            dtbl = null;
        }
        catch (Exception Ex)
        {
            lblShowMsg.Text = Ex.Message;
        }
    }
    #endregion

    #region "Delete"
    /// <summary>
    /// Runs the "Delete" branch; a result above zero shows success and rebinds the grid. Messages
    /// go to lblErrormsg because no popup is open while a row is deleted from the grid.
    /// </summary>
    private void Delete(int ID)
    {
        try
        {
            WebService.SmsServicesClient Ws = new WebService.SmsServicesClient();
            Hashtable HshInput = new Hashtable();
            HshInput.Add("ID", ID);
            HshInput.Add("Identity", "Delete");
            int ResultStatus = Ws.GetExecuteQuery("USP_mstAdmissionCriteriaPoints", HshInput);
            if (ResultStatus > 0)
            {
                lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                MainGrdBind();
            }
            else
            {
                lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Deleted.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            Ws = null;
            HshInput = null;
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    #endregion

    #region "Clear"
    /// <summary>
    /// Walks every posted form key, looks it up with Page.FindControl and empties any TextBox it
    /// finds. It then clears txtShortName by name and re-enables it and ddlBranch, since editing
    /// locks both.
    /// </summary>
    private void Clear()
    {
        foreach (string ctrl in Request.Form.AllKeys)
        {
            System.Web.UI.Control c = this.Page.FindControl(ctrl);
            if (c is TextBox)
            {
                TextBox textBox1 = (TextBox)c;
                textBox1.Text = string.Empty;
            }
        }
        txtShortName.Text = string.Empty;
        txtShortName.Enabled = true;
        ddlBranch.Enabled = true;
    }
    #endregion

    #region "Pagination"
    /// <summary>
    /// Clearing txtPageNo makes MainGrdBind use ViewState. The page count is only lowered while
    /// above 1, so page 1 never drops to 0.
    /// </summary>
    protected void btnPrev_Click(object sender, EventArgs e)
    {
        lblErrormsg.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                MainGrdBind();
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Moves forward only while CountRecord divided by the current page, rounded up, is above 10.
    /// With 15 records on page 1, 15 is above 10, so it moves to page 2. On page 2, 15/2 = 7.5
    /// rounds up to 8, so it stays.
    /// </summary>
    protected void btnNext_Click(object sender, EventArgs e)
    {
        lblErrormsg.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            double CountNo = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
            var roundedValue = Math.Ceiling(CountNo);
            if (roundedValue > 10)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
                MainGrdBind();
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Accepts a typed page only if it does not exceed the total divided by 10, rounded up. With 25
    /// records that gives 3 pages: "3" loads, while "4" does nothing and shows no message. Text
    /// that is not a number makes Convert.ToInt32 throw, and the catch shows that message. Blank
    /// text or "0" shows the overlay instead.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                double CountNo = Convert.ToDouble(ViewState["CountRecord"]) / 10;
                var roundedValue = Math.Ceiling(CountNo);
                if (roundedValue >= Convert.ToInt32(txtPageNo.Text))
                {
                    lblErrormsg.Text = string.Empty;
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    MainGrdBind();
                }
            }
            else
            {
                lblErrormsg.Style.Add("Display", "block");
                lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    #endregion
     
    #region "btnReset_Click"
    /// <summary>
    /// Puts the popup back into insert mode and hides both message labels; the popup itself stays
    /// open.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        Clear();
        lblShowMsg.Text = string.Empty;
        btnSave.Text = "Save";
        lblErrormsg.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
    }
    #endregion
  
    #region "ddlSerachBranch_SelectedIndexChanged"
    /// <summary>
    /// A new branch filter restarts at page 1 and clears txtPageNo, because MainGrdBind would
    /// otherwise reuse a typed page number meant for the old branch.
    /// </summary>
    protected void ddlSerachBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        MainGrdBind();
        lblErrormsg.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
    }

    #endregion
}
