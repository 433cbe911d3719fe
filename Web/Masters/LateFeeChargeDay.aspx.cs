/*
 * Maintains late-fee bands per branch: each band is a From day, a To day and a charge, and all
 * reads and writes go through USP_mstFeeLateChargeDays with an Identity value selecting the
 * action. Page_Load fills the text flags UADD, UDELETE, UEDIT, UPRINT and UVIEW in view state, and
 * the add, delete and save handlers check them. The grid is paged by a page number kept in view
 * state or typed into txtPageNo. The total row count returned with each page drives the Go and
 * Next checks. One popup serves both insert and update, with btnSave's caption selecting the mode,
 * and the From day is computed by FillFromDays rather than typed.
 */
using System;
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
public partial class Masters_LateFeeChargeDay : System.Web.UI.Page
{
    /// <summary>
    /// Holds the branch type only for the current request; GetInstututionType fills it and
    /// Page_Load reads it right after.
    /// </summary>
    string Branchtype = string.Empty;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                // Paging starts at page 1, and the Prev, Next and Go handlers change this value on
                // later postbacks.
                ViewState["PageNumber"] = 1;
                // Admins start with every flag True, and only when the branch type is College are
                // these replaced by the stored permissions for this menu.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    GetInstututionType();
                    if (Branchtype=="College")
                    {
                        CheckPermission();
                    }
                    
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        BindBranch();
                        BindgridLateFee();
                        // The From day is computed by FillFromDays, so the user cannot type it.
                        txtFromDays.Enabled=false;
                        return;
                    }
                    else
                    {
                        // Without the view right only the denial overlay is shown, and the method
                        // returns before any data is bound.
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!  </h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                        return;
                    }
                }
                // Users always get their flags from CheckPermission; a user type other than ADMIN
                // or USER reaches neither branch, so nothing is bound.
                if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        BindBranch();
                        BindgridLateFee();
                        txtFromDays.Enabled = false;
                        return;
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
            // With no UserID in session nothing is loaded, and the request ends with a redirect to
            // the login page.
            Response.Redirect("~/Login.aspx", true);
        }
    }
    protected void GetInstututionType()
    {
        // Cleared first, so when the query returns no rows the type stays empty and Page_Load
        // skips the permission lookup.
        Branchtype = string.Empty;
        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();
        ht.Add("Identity", "GetBranchType");
        dt = ws.GetTable("USP_masterBindData", ht);
        if (dt.Rows.Count > 0)
        {
            Branchtype = dt.Rows[0]["BranchType"].ToString();
        }
    }
    /// <summary>
    /// Looks up the signed-in user's rights for the Late Fee Charge Days menu and copies each flag
    /// into view state as text; callers compare them with the exact string True.
    /// </summary>
    void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "CheckPermission");
            ht.Add("UserName", Session["UserName"]);
            ht.Add("Password", Session["Password"]);
            ht.Add("MenuName", "Late Fee Charge Days");
            dt = ws.GetTable("USP_login", ht);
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
                // No matching row, like the exception path below, denies every right, which makes
                // Page_Load show the denial overlay.
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";
            }
            ws = null;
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
            lblErrormsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Loads one page of bands for the branch chosen in the search list and the session's financial
    /// year; the first returned row also carries the total in its count column.
    /// </summary>
    void BindgridLateFee()
    {
        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();
        ht.Add("BranchID", ddlSerachBranch.SelectedValue);
        ht.Add("FY", Session["FY"]);
        ht.Add("FYID", Session["ID"]);
        int typedPage;
        // A typed page number takes priority when it parses as an integer and is not 0; otherwise
        // the view-state page is sent. Prev and Next clear the box so that the stored page
        // applies.
        if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0" && int.TryParse(txtPageNo.Text.Trim(), out typedPage))
        {
            ht.Add("PageNumber", typedPage);
        }
        else
        {
            ht.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
        }
        ht.Add("Identity", "GridBind");
        dt = ws.GetTable("USP_mstFeeLateChargeDays", ht);
        if (dt.Rows.Count > 0)
        {
            grdLateFee.DataSource = dt;
            grdLateFee.DataBind();
            // The total is kept in view state because btnGo_Click and imgNext_Click page against
            // it on later postbacks.
            lblRecordCount.Text = dt.Rows[0]["count"].ToString();
            ViewState["CountRecord"] = dt.Rows[0]["count"];
        }
        else
        {
            // An empty result still binds, so the grid clears and the count becomes 0.
            grdLateFee.DataSource = dt;
            grdLateFee.DataBind();
            lblRecordCount.Text = "0";
            ViewState["CountRecord"] = 0;
        }
        ws = null;
        ht = null;
        dt = null;
    }
    private void BindBranch()
    {
        // Both drop-downs are filled from the same table, showing ShortCode and posting ID. Any
        // failure is discarded, leaving both lists as they were.
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "BindBranch");
            ht.Add("UserID", Session["Userid"].ToString());
            ht.Add("FY", Session["FY"].ToString());
            dt = ws.GetTable("Usp_MasterBindData", ht);
            ddlBranch.DataTextField = "ShortCode";
            ddlBranch.DataValueField = "ID";
            ddlBranch.DataSource = dt;
            ddlBranch.DataBind();

            ddlSerachBranch.DataTextField = "ShortCode";
            ddlSerachBranch.DataValueField = "ID";
            ddlSerachBranch.DataSource = dt;
            ddlSerachBranch.DataBind();
            ws = null;
            ht = null;
            dt = null;
        }
        catch (Exception)
        {
        }
    }
    protected void btnAddnew_Click(object sender, EventArgs e)
    {
        lblErrormsg.Style.Add("display", "none");
        // Only with the add right is the popup opened, cleared and given the next From day; the
        // caption Save makes btnSave_Click insert.
        if (ViewState["UADD"].ToString() == "True")
        {
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            Reset();
            FillFromDays();
            btnSave.Text = "Save";
        }
        else
        {
            lblErrormsg.Style.Add("display", "block");
            lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    protected void grdLateFee_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        lblErrormsg.Style.Add("display", "none");
        // Edit loads the row into the popup and disables the branch list, so only days and charge
        // can change; the edit right is checked later, when saving.
        if (e.CommandName == "Edits")
        {
            string ID = e.CommandArgument.ToString();
            ViewState["ID"] = ID;
            GetData(Convert.ToInt32(ID));
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            lblShowMsg.Text = string.Empty;
            lblShowMsg.Style.Add("display", "none");
            ddlBranch.Enabled = false;
        }
        if (e.CommandName == "Deletes")
        {
            // Delete needs the delete right; without it the denial overlay is shown and nothing is
            // removed.
            lblErrormsg.Style.Add("display", "block");
            lblShowMsg.Style.Add("display", "block");
            if (ViewState["UDELETE"].ToString() == "True")
            {
                string ID = e.CommandArgument.ToString();
                // The ID is also stored in view state, and Delete reads it from there.
                ViewState["ID"] = ID;
                Delete(Convert.ToInt32(ID));
            }
            else
            {
                lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }
    /// <summary>
    /// Fills the popup from the stored row; setting ddlBranch.Text selects the item whose value is
    /// the BranchID. The caption becomes Update even when no row comes back, so the next save runs
    /// UpdateGrid.
    /// </summary>
    void GetData(int ID)
    {
        lblShowMsg.Style.Add("display", "none");
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("ID", ID);
            ht.Add("Identity", "GetData");
            dt = ws.GetTable("USP_mstFeeLateChargeDays", ht);
            if (dt.Rows.Count > 0)
            {
                ddlBranch.Text = dt.Rows[0]["BranchID"].ToString();
                txtFromDays.Text = dt.Rows[0]["FromDays"].ToString();
                txtToDays.Text = dt.Rows[0]["ToDays"].ToString();
                txtLateCharge.Text = dt.Rows[0]["LateFeeCharge"].ToString();
            }
            btnSave.Text = "Update";
            ws = null;
            ht = null;
            dt = null;
        }
        catch (Exception Ex)
        {
            lblShowMsg.Text = Ex.Message;
        }
    }
    private void UpdateGrid()
    {
        // Rejects a band whose To day is below its From day, for example From 31 and To 20. Blank
        // or non-numeric text throws here and is caught by btnSave_Click.
        if (Convert.ToInt32(txtToDays.Text) < Convert.ToInt32(txtFromDays.Text))
        {
            lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Please Insert Correct Value</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            return;
        }
        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        // The update sends the row ID and FYID but, unlike the insert, no FY value.
        ht.Add("BranchID", ddlBranch.SelectedValue);
        int ID = Convert.ToInt32(ViewState["ID"]);
        ht.Add("ID", ID);        
        ht.Add("FYID", Session["ID"]);        
        ht.Add("FromDays", txtFromDays.Text.Trim());
        ht.Add("ToDays", txtToDays.Text.Trim());
        ht.Add("LateFeeCharge", txtLateCharge.Text.Trim());
        ht.Add("Identity", "Update");
        int result = ws.GetExecuteQuery("USP_mstFeeLateChargeDays", ht);
        // A positive affected-row count counts as success; the grid is then rebound and the
        // caption returns to Save.
        if (result > 0)
        {
            lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            BindgridLateFee();
            btnSave.Text = "Save";
        }
        else
        {
            lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Updated !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        ws = null;
        ht = null;

    }
    void Delete(int ID)
    {
        lblErrormsg.Style.Add("display", "block");
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            // The argument is replaced by the ID that grdLateFee_RowCommand stored in view state
            // just before, which is the same value.
            ID = Convert.ToInt32(ViewState["ID"]);
            ht.Add("ID", ID);
            ht.Add("Identity", "Delete");
            int result = ws.GetExecuteQuery("USP_mstFeeLateChargeDays", ht);
            if (result > 0)
            {
                lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale5' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                BindgridLateFee();
            }
            else
            {
                lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error5' class='well'><h4>Record Not Deleted !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            ws = null;
            ht = null;
        }
        catch (Exception Ex)
        {
            lblErrormsg.Text = Ex.Message;
        }
    }
    /// <summary>
    /// Clears the charge, the To day and both messages, deselects the branch, recomputes the From
    /// day and re-enables the branch list that editing disabled.
    /// </summary>
    void Reset()
    {
        txtLateCharge.Text = string.Empty;       
        txtToDays.Text = string.Empty;
        lblShowMsg.Text = string.Empty;
        lblErrormsg.Text = string.Empty;
        lblShowMsg.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
        ddlBranch.SelectedIndex = -1;
        FillFromDays();
        ddlBranch.Enabled = true;
    }
    protected void btnReset_Click(object sender, EventArgs e)
    {
        Reset();
        lblShowMsg.Style.Add("display", "none");
        btnSave.Text = "Save";
    }
    protected void btnGo_Click(object sender, EventArgs e)
    {
        lblErrormsg.Style.Add("display", "none");
        try
        {
            // Only a non-blank, non-zero entry is checked. The last page is the count divided by
            // ten and rounded up, so 35 rows give 3.5, then 4: pages 1 to 4 are accepted and 5 is
            // ignored without a message. Non-numeric text throws and is shown by the catch.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                double count = Convert.ToDouble(ViewState["CountRecord"]) / 10;
                double count1 = Math.Ceiling(count);
                if (count1 >= Convert.ToInt32(txtPageNo.Text))
                {
                    lblErrormsg.Style.Add("display", "none");
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    BindgridLateFee();
                }
            }
            else
            {
                lblErrormsg.Style.Add("display", "block");
                lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }

        }
        catch (Exception Ex)
        {
            lblErrormsg.Text = Ex.Message;
        }
    }
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        // Closing only hides the popup; its fields keep their values until Reset runs.
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
    }
    protected void ddlSerachBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Changing the search branch rebinds with the current page number, not page 1.
        BindgridLateFee();
        lblErrormsg.Style.Add("display", "none");
    }

    protected void ddlBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        // A branch chosen in the popup gets its own next From day.
        FillFromDays();
        lblShowMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Asks the procedure for the branch's last band and sets the From day one past its To day, so
    /// a stored To day of 30 gives 31. A null To day gives 1, and when no rows return the box keeps
    /// its value.
    /// </summary>
    private void FillFromDays()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("FY", Session["FY"]);
            ht.Add("FYID", Session["ID"]);
            ht.Add("BranchID", ddlBranch.SelectedValue);
            ht.Add("Identity", "CheckDays");
            dt = ws.GetTable("USP_mstFeeLateChargeDays", ht);
            if (dt.Rows.Count > 0)
            {
                if (dt.Rows[0]["ToDays"] != null && dt.Rows[0]["ToDays"] != DBNull.Value)
                {
                    txtFromDays.Text = (Convert.ToInt32(dt.Rows[0]["ToDays"]) + 1).ToString();
                }
                else
                {
                    if (txtFromDays.Text == "")
                    {
                        txtFromDays.Text = "1";
                    }
                    else
                    {
                        txtFromDays.Text = "1";
                    }
                }
            }
            ws = null;
            ht = null;
            dt = null;
        }
        catch (Exception Ex)
        {
            lblShowMsg.Text = Ex.Message;
        }
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblShowMsg.Style.Add("display", "block");
        try
        {
            // The caption picks insert or update, and each also needs its own right; any other
            // combination shows Permission Denied.
            if(btnSave.Text=="Save" && ViewState["UADD"].ToString() == "True")
            {
                WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
                Hashtable ht = new Hashtable();
                ht.Add("BranchID", ddlBranch.SelectedValue);
                ht.Add("FY", Session["FY"]);
                ht.Add("FYID", Session["ID"]);
                ht.Add("FromDays", txtFromDays.Text.Trim());
                ht.Add("ToDays", txtToDays.Text.Trim());
                ht.Add("LateFeeCharge", txtLateCharge.Text.Trim()); 
                ht.Add("Identity", "Insert");         
                int result=0;
                // The band is inserted only when To is at least From, for example 31 to 60; blank
                // or non-numeric days throw and land in the catch.
                if (Convert.ToInt32(txtToDays.Text) >= Convert.ToInt32(txtFromDays.Text))
                {
                   
                     result = ws.GetExecuteQuery("USP_mstFeeLateChargeDays", ht);
                    if (result > 0)
                    {
                        lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                        BindgridLateFee();
                        // After a successful insert the From day is recomputed for the same
                        // branch, so the next band starts from the stored ranges.
                        FillFromDays();
                    }
                    else
                    {
                        lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Saved !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
                else
                {
                    lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Please Insert Correct Value</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }                                  
                ws = null;
                ht = null;
            }
            else if (btnSave.Text == "Update" && ViewState["UEDIT"].ToString() == "True")
            {
                lblShowMsg.Style.Add("display", "block");
                UpdateGrid();
            }
            else
            {
                lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            
        }
        catch (Exception Ex)
        {
            lblShowMsg.Text = Ex.Message;
        }
    }
    protected void imgPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblErrormsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            // Going back stops at page 1; the box is cleared first so BindgridLateFee uses the
            // stored page.
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                BindgridLateFee();
            }
        }
        catch (Exception Ex)
        {
            lblErrormsg.Text = Ex.Message;
        }
    }
    protected void imgNext_Click(object sender, ImageClickEventArgs e)
    {
        lblErrormsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            // Next advances only while the total divided by the current page, rounded up, is above
            // 10. With 35 rows, page 1 gives 35, page 2 gives 18 and page 3 gives 12, each moving
            // on, while page 4 gives 9 and stays.
            double count = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
            double cnt = Math.Ceiling(count);
            if (cnt > 10)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
                BindgridLateFee();
            }
        }
        catch (Exception Ex)
        {
            lblErrormsg.Text = Ex.Message;
        }
    }
}
