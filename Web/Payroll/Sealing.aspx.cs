/*
 * Maintains pay head slab records through a paged grid, filtered by a pay head drop-down, and a
 * popup form that inserts, loads, updates and deletes one record. Every read and write goes
 * through SmsServicesClient to the USP_mstPayHeadSlab procedure, and the Identity entry in the
 * parameter Hashtable selects the operation. Page_Load stores five permission flags in ViewState
 * as the strings True or False, and the handlers read them on later postbacks, so they must be set
 * first. The page number and total record count also live in ViewState and drive the paging
 * handlers, which assume ten rows per page. The save button's caption switches the form between
 * insert and update mode.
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

public partial class Payroll_Sealing : System.Web.UI.Page
{
    #region "Page Events"
    /// <summary>
    /// Redirects to login when the session has no user. Only the first request sets up state;
    /// postbacks rely on the ViewState values written here.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {               
                // Paging starts at page 1; BindMainGrid sends this value to the procedure.
                ViewState["PageNumber"] = 1;
                // Both sides are upper-cased, so the comparison ignores case. Administrators get
                // every flag set to True without a service call. Session types other than ADMIN
                // and USER take neither branch, so no flags or content are set up for them.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    // BindPayHead has to run before BindMainGrid, because the grid filter reads
                    // ddlPayHeads.SelectedValue, which on first load is the 0 of the inserted
                    // Select row.
                    BindPayHead();
                    BindMainGrid();
                    this.Gridviewbind();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // Users have their flags loaded from the service, and the content stays hidden
                    // unless UVIEW came back as True.
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        BindPayHead();
                        BindMainGrid();
                        this.Gridviewbind();
                    }
                    else
                    {
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4>" +
                            "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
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
    /// Asks USP_login for the session user's rights on the Pay Head Slab menu and copies the first
    /// row's UADD, UDELETE, UEDIT, UPRINT and UVIEW columns into ViewState as strings. No row, or
    /// any exception from the call, sets all five to False, so a failed lookup denies everything.
    /// The exception text is shown in lblMessage.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient Smsservice = new WebService.SmsServicesClient();
            Hashtable param = new Hashtable();
            DataTable dt = new DataTable();
            param.Add("Identity", "CheckPermission");
            param.Add("UserName", Session["UserName"]);
            param.Add("Password", Session["Password"]);
            param.Add("MenuName", "Pay Head Slab");
            dt = Smsservice.GetTable("USP_login", param);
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
            Smsservice = null;
            param = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblMessage.Text = ex.Message;
        }
    }
    #endregion

    #region "Grid Events"   
    /// <summary>
    /// Edits loads the chosen record into the popup without a permission check here; UEDIT is
    /// checked later in btnSave_Click when the form is submitted. Deletes is checked against
    /// UDELETE, and the grid is then rebound so the rows and count reflect the deletion. The
    /// command argument must parse as an integer, or Convert.ToInt32 throws.
    /// </summary>
    protected void PayHeadSlabGrid_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edits")
        {
            lblMessage.Style.Add("display", "none");
            string cmdArg = e.CommandArgument.ToString();
            GetData(Convert.ToInt32(cmdArg));
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
        }
        if (e.CommandName == "Deletes")
        {
            lblMessage.Style.Add("display", "block");
            lblMsg.Style.Add("display", "block");
            if (ViewState["UDELETE"].ToString() == "True")
            {
                string cmdArg = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(cmdArg));
                BindMainGrid();
            }
            else
            {
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4>" +
                        "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }
    #endregion

    #region "Bind Data"   
    /// <summary>
    /// Fetches one page of records for the pay head picked in ddlPayHeads. Each row carries the
    /// total match count in a count column. The first row's value fills the record label and
    /// ViewState CountRecord, which btnNext_Click and btnGrdGO_Click use to bound paging. An empty
    /// result binds null and sets the count to 0.
    /// </summary>
    private void BindMainGrid()
    {
        WebService.SmsServicesClient Smsservice = new WebService.SmsServicesClient();
        Hashtable param = new Hashtable();
        DataTable dt = new DataTable();
        param.Add("Identity", "GridBindPFSealing");        
        param.Add("PayHeadID", ddlPayHeads.SelectedValue);
        param.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
        dt = Smsservice.GetTable("USP_mstPayHeadSlab", param);
        if (dt.Rows.Count > 0)
        {
            PayHeadSlabGrid.DataSource = dt;
            PayHeadSlabGrid.DataBind();
            lblRecordCount.Text = dt.Rows[0]["count"].ToString();
            ViewState["CountRecord"] = dt.Rows[0]["count"];
        }
        else
        {
            PayHeadSlabGrid.DataSource = null;
            PayHeadSlabGrid.DataBind();
            lblRecordCount.Text = "0";
            ViewState["CountRecord"] = 0;
        }
    }
    /// <summary>
    /// Loads the pay heads and inserts a Select row with ID 0 at the top. It then binds the same
    /// table to the form's ddlPayHead and the filter ddlPayHeads, so both lists offer identical
    /// items.
    /// </summary>
    private void BindPayHead()
    {
        WebService.SmsServicesClient Smsservice = new WebService.SmsServicesClient();
        Hashtable param = new Hashtable();
        DataTable dt = new DataTable();
        param.Add("Identity", "BindSlabPayHead");
        dt = Smsservice.GetTable("USP_mstPayHeadSlab", param);
        DataRow dr = dt.NewRow();
        dr["PayDesc"] = "Select";
        dr["ID"] = "0";
        dt.Rows.InsertAt(dr, 0);
        ddlPayHead.DataSource = dt;
        ddlPayHead.DataTextField = "PayDesc";
        ddlPayHead.DataValueField = "ID";
        ddlPayHead.DataBind();
        ddlPayHeads.DataSource = dt;
        ddlPayHeads.DataTextField = "PayDesc";
        ddlPayHeads.DataValueField = "ID";
        ddlPayHeads.DataBind();
        Smsservice = null;
        param = null;
        dt = null;
    }
    #endregion

    #region Save ,Reset Button
    /// <summary>
    /// The button caption selects the mode. Save inserts after checking UADD; any other caption
    /// (GetData sets it to Update) updates after checking UEDIT. Form values go to the procedure as
    /// trimmed text, the returned count decides the message, and only a positive count rebinds the
    /// grid.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "block");
        if (btnSave.Text == "Save")
        {
            if (ViewState["UADD"].ToString() == "True")
            {
                WebService.SmsServicesClient Smsservice = new WebService.SmsServicesClient();
                Hashtable param = new Hashtable();
                param.Add("PayHeadID", ddlPayHead.SelectedValue);
                param.Add("FromAmount", txtFrom.Text.Trim());                
                param.Add("PayEquation", TxtPayEquation.Text.Trim());
                param.Add("Wef", Txtcalender.Text.Trim());
                param.Add("Userid", Session["Userid"].ToString());
                param.Add("Identity", "InsertPfSelling");
                int i = Smsservice.GetExecuteQuery("USP_mstPayHeadSlab", param);
                if (i > 0)
                {
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4>" +
                          "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    BindMainGrid();
                }
                else
                {
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Saved !!</h4>" +
                                   "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
            else
            {
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4>" +
                                   "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        else
        {
            if (ViewState["UEDIT"].ToString() == "True")
            {
                Update();
            }
            else
            {
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4>" +
                                   "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }

        }
    }
    /// <summary>
    /// Sends the same form fields as an insert, plus the record ID held in lblId, which GetData
    /// filled when the row was opened for editing.
    /// </summary>
    private void Update()
    {
        WebService.SmsServicesClient Smsservice = new WebService.SmsServicesClient();
        Hashtable param = new Hashtable();
        param.Add("PayHeadID", ddlPayHead.SelectedValue);        
        param.Add("FromAmount", txtFrom.Text.Trim());
        param.Add("PayEquation", TxtPayEquation.Text.Trim());
        param.Add("Wef", Txtcalender.Text.Trim());
        param.Add("Userid", Session["Userid"].ToString());
        param.Add("ID", lblId.Text);
        param.Add("Identity", "UpdatePf");
        int i = Smsservice.GetExecuteQuery("USP_mstPayHeadSlab", param);
        if (i > 0)
        {
            lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4>" +
                                  "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            BindMainGrid();
        }
        else
        {
            lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Updated!</h4>" +
                                   "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    protected void btnRest_Click(object sender, EventArgs e)
    {
        clear();
    }
    #endregion

    #region "Get data and Delete"   
    /// <summary>
    /// Loads one record by ID into the popup and switches the button to Update. The form's From
    /// field is filled from the MaxAmount column. If no row comes back, the form and the button
    /// caption are left as they were.
    /// </summary>
    private void GetData(int ID)
    {
        WebService.SmsServicesClient Smsservice = new WebService.SmsServicesClient();
        Hashtable param = new Hashtable();
        DataTable dt = new DataTable();
        param.Add("ID", ID);
        param.Add("Identity", "GetPfData");
        dt = Smsservice.GetTable("USP_mstPayHeadSlab", param);       
        if (dt.Rows.Count > 0)
        {
            ddlPayHead.SelectedValue = dt.Rows[0]["PayHeadID"].ToString();
            TxtPayEquation.Text = dt.Rows[0]["PayEquation"].ToString();
            txtFrom.Text = dt.Rows[0]["MaxAmount"].ToString();
            Txtcalender.Text = dt.Rows[0]["Wef"].ToString();
            lblId.Text = dt.Rows[0]["ID"].ToString();
            btnSave.Text = "Update";            
        }
        Smsservice = null;
        param = null;
        dt = null;
    }
    /// <summary>
    /// Deletes by ID and reports the outcome in lblMsg; a non-positive result count is shown as a
    /// record that cannot be deleted. The caller rebinds the grid afterwards.
    /// </summary>
    private void Delete(int ID)
    {
        WebService.SmsServicesClient Smsservice = new WebService.SmsServicesClient();
        Hashtable param = new Hashtable();
        param.Add("Identity", "DeletePf");
        param.Add("ID", ID);
        int res = Smsservice.GetExecuteQuery("USP_mstPayHeadSlab", param);
        if (res > 0)
        {
            lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4>" +
                                       "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        else
        {
            lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Can Not Be Deleted!</h4>" +
                                       "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }


    #endregion

    #region "Add Button"
    /// <summary>
    /// Shows the popup and its fade overlay; the form keeps whatever values it already holds.
    /// </summary>
    protected void btnADD_Click(object sender, EventArgs e)
    {
        light.Style.Add("display", "block");
        fade.Style.Add("display", "block");
    }
    /// <summary>
    /// Hides the popup and calls clear, so the next open starts in Save mode.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        clear();
    }
    #endregion
    #region "Clear Data"    
    /// <summary>
    /// Puts the form back in insert mode. It empties the ID label that Update would otherwise send,
    /// sets the caption to Save, and clears and hides both message labels. Setting SelectedIndex to
    /// -1 clears the selection on both drop-downs; the grid is not rebound here.
    /// </summary>
    private void clear()
    {
        ddlPayHead.SelectedIndex = -1;       
        ddlPayHeads.SelectedIndex = -1;
        txtFrom.Text = string.Empty;
        lblId.Text = string.Empty;
        btnSave.Text = "Save";
        lblMessage.Text = string.Empty;
        lblMsg.Text = string.Empty;
        lblMessage.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
    }
    #endregion
    #region "Grid View Paging"

    /// <summary>
    /// Moves back one page, never below page 1, after clearing the typed page number.
    /// </summary>
    protected void btnPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblMsg.Text = string.Empty;
        lblMessage.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                BindMainGrid();
            }
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Advances only when the total count divided by the current page number, rounded up, exceeds
    /// 10. With 25 records on page 2, 25 / 2 = 12.5 rounds to 13, so it moves to page 3. On page 3,
    /// 25 / 3 rounds up to 9, so it stays.
    /// </summary>
    protected void btnNext_Click(object sender, ImageClickEventArgs e)
    {
        lblMsg.Text = string.Empty;
        lblMessage.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        txtPageNo.Text = string.Empty;
        double recordsPerPage = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
        double roundedRecordsPerPage = Math.Ceiling(recordsPerPage);
        if (roundedRecordsPerPage > 10)
        {
            ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
            BindMainGrid();
        }
    }
    /// <summary>
    /// Jumps to a typed page if it parses as an integer other than 0 and does not exceed the page
    /// count, which is the total divided by 10 and rounded up. With 25 records there are 3 pages,
    /// so typing 4 changes nothing and shows no message. Blank, 0 or non-numeric text shows the
    /// error popup.
    /// </summary>
    protected void btnGrdGO_Click(object sender, EventArgs e)
    {
        lblMsg.Text = string.Empty;
        lblMsg.Style.Add("display", "block");
        int goPage;
        if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0" && int.TryParse(txtPageNo.Text.Trim(), out goPage))
        {
            double pages = Convert.ToDouble(ViewState["CountRecord"]) / 10;
            double pageCount = Math.Ceiling(pages);
            if (pageCount >= goPage)
            {
                ViewState["PageNumber"] = goPage;
                BindMainGrid();
            }
        }
        else
        {
            lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Can't go by Zero(0) or blank text.</h4>" +
                              "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    #endregion
    #region Grid View PayHeads

    /// <summary>
    /// Binds the first table returned for BindPayHeads to Gview and hides its first column whether
    /// or not rows came back.
    /// </summary>
    private void Gridviewbind()
    {
        WebService.SmsServicesClient Smsservice = new WebService.SmsServicesClient();
        Hashtable param = new Hashtable();
        DataSet dt = new DataSet();
        param.Add("Identity", "BindPayHeads");
        dt = Smsservice.GetDataset("USP_mstPayHeadSlab", param);
        if (dt.Tables[0].Rows.Count > 0)
        {
            this.Gview.DataSource = dt.Tables[0];
            this.Gview.Columns[0].Visible = false;
            this.Gview.DataBind();
        }
        else
        {
            this.Gview.DataSource = null;
            this.Gview.Columns[0].Visible = false;
            this.Gview.DataBind();
        }
        Smsservice = null;
        param = null;
        dt = null;
    }
    #endregion
    /// <summary>
    /// Shows a browser alert on the next render. JavaScriptStringEncode escapes quotes and line
    /// breaks so the message cannot end the single-quoted script literal early.
    /// </summary>
    private void ShowMessage(string msg)
    {
        string script = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", script, true);
    }
    /// <summary>
    /// A new filter changes which records match, so paging restarts at page 1 and the typed page is
    /// cleared before rebinding.
    /// </summary>
    protected void ddlPayHeads_SelectedIndexChanged(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindMainGrid();
    }
}
