/*
 * Manages scrap records for stock items through a paged, searchable grid and a popup form for
 * adding, editing and deleting, all by calling the web service's USP_stkScrap procedure with an
 * Identity key that picks the operation. On the first request Page_Load grants every right to
 * ADMIN users, or loads per-menu rights for USER through CheckPermission, and then fills the item
 * list and the grid. The rights, the current page number and the total record count are kept in
 * ViewState, so later postback handlers read them from there instead of loading them again. The
 * save button's text, Save or Update, decides which write the save handler performs.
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

public partial class Inventory_Scrap: System.Web.UI.Page
{
    /// <summary>
    /// Without a UserID in session every request goes to the login page. The rights flags are set
    /// only on the first request, and later handlers depend on them being in ViewState.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                // Paging starts at page 1. The prev, next, go and search handlers change this
                // value, and BindgrdScrap reads it.
                ViewState["PageNumber"] = 1;
                if(Session["UserType"].ToString().ToUpper()=="ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;                    
                    BindItem();
                    BindgrdScrap();
                    txtScrapDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
                    
                }
                else if(Session["UserType"].ToString().ToUpper()=="USER")
                {
                    // The rights must be loaded before UVIEW is read below, because only
                    // CheckPermission sets it for USER accounts.
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;                        
                        BindItem();
                        BindgrdScrap();
                        txtScrapDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
                        
                    }
                    else
                    {
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
            }
        }
        else
            Response.Redirect("~/Login.aspx", true);
    }

    /// <summary>
    /// Looks up this user's rights for the Scrap menu through USP_login. A missing row or any
    /// exception sets all five flags to "False", so every later check refuses.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient objModel = new WebService.SmsServicesClient();
            Hashtable hshIn = new Hashtable();
            DataTable dt = new DataTable();
            hshIn.Add("Identity", "CheckPermission");
            hshIn.Add("UserName", Session["UserName"]);
            hshIn.Add("Password", Session["Password"]);
            hshIn.Add("MenuName", "Scrap");

            dt = objModel.GetTable("USP_login", hshIn);
            // Only the first returned row is used. Each column's text is stored as it is, and the
            // handlers compare it with the exact string "True".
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
            objModel = null;
            hshIn = null;
            dt = null;
        }
        catch (Exception Ex)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblErrorMsg.Text = Ex.Message;
        }
    }

    /// <summary>
    /// Fills the grid with one page of scrap records. The page number comes from the page-number
    /// box when it holds something other than blank or "0", and otherwise from ViewState, together
    /// with the search text and the status filter.
    /// </summary>
    private void BindgrdScrap()
    {
        try
        {
            WebService.SmsServicesClient objModel = new WebService.SmsServicesClient();
            Hashtable hshIn = new Hashtable();
            DataTable dt = new DataTable();

            hshIn.Add("Identity", "GridBind");
            
            // Non-numeric text here makes Convert.ToInt32 throw. The catch below then shows the
            // message as a browser alert.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
                { hshIn.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim())); }
            else
                { hshIn.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"])); }
            if ((txtSearch.Text != null) && (txtSearch.Text != ""))
            { hshIn.Add("search",  txtSearch.Text.Trim()); }
            // Index 0 is treated as "no filter", so an empty Status is sent instead of that item's
            // value.
            if (ddlStatusSearch.SelectedIndex > 0)
            { hshIn.Add("Status", ddlStatusSearch.SelectedValue); }
            else
            { hshIn.Add("Status", ""); }
            dt = objModel.GetTable("USP_stkScrap", hshIn);
            
            if (dt.Rows.Count > 0)
            {
                grdScrap.DataSource = dt;
                grdScrap.DataBind();
                // The total is read from the count column of the first row, not from the number of
                // rows returned. btnNext_Click and btnGrdGO_Click later use this stored total to
                // bound paging.
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                // Binding null clears the rows from the previous page or search, and the count is
                // reset to 0 so that paging cannot move forward.
                grdScrap.DataSource = null;
                grdScrap.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            objModel = null;
            hshIn = null;
            dt = null;
        }
        catch (Exception Ex)
        {
            ShowMessage(Ex.Message);
        }
    }

    /// <summary>
    /// Loads the item drop-down from USP_stkMstBookSet and adds a placeholder entry in front of the
    /// real items.
    /// </summary>
    private void BindItem()
    {
        try
        {
            WebService.SmsServicesClient objModel = new WebService.SmsServicesClient();
            Hashtable hshIn = new Hashtable();
            DataTable dt = new DataTable();
            hshIn.Add("identity", "BindItem");
            
            dt = objModel.GetTable("USP_stkMstBookSet", hshIn);
            // The placeholder "Select" row with ID 0 is inserted at index 0, so it becomes the
            // default selection and SelectedIndex 0 means no item chosen.
            DataRow NewRow = dt.NewRow();
            NewRow["ItemName"] = "Select";
            NewRow["ID"] = 0;
            dt.Rows.InsertAt(NewRow, 0);
            ddlItem.DataSource = dt;
            ddlItem.DataTextField = "ItemName";
            ddlItem.DataValueField = "ID";
            ddlItem.DataBind();
            objModel = null;
            hshIn = null;
            dt = null;
        }
        catch (Exception Ex)
        {
            lblMsg.Text = Ex.Message;
        }
    }

    /// <summary>
    /// Both commands check the matching ViewState flag first, and the grid row's command argument
    /// gives the record ID.
    /// </summary>
    protected void grdScrap_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edits")
        {
            if (ViewState["UEDIT"].ToString() == "True")
            {
                lblMsg.Style.Add("display", "block");
                lblErrorMsg.Style.Add("display", "block");
                string id = e.CommandArgument.ToString();
                light.Style.Add("display", "block");
                fade.Style.Add("display", "block");
                // GetData hides btnSave when it finds the record. The two lines after it make the
                // button visible again and switch it to Update mode, so this order matters.
                GetData(Convert.ToInt32(id));
                btnSave.Visible = true;
                btnSave.Text = "Update";
            }
            else
            {
                lblErrorMsg.Style.Add("display", "block");
                lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        if (e.CommandName == "Deletes")
        {
            lblMsg.Style.Add("display", "block");
            lblErrorMsg.Style.Add("display", "block");
            if (ViewState["UDELETE"].ToString() == "True")
            {
                string id = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(id));
            }
            else
            {
                lblErrorMsg.Style.Add("display", "block");
                lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }

    /// <summary>
    /// The button text chooses the operation. Text alone is not enough: the matching UADD or UEDIT
    /// flag must also be "True", otherwise the permission message is shown.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblMsg.Style.Add("display", "block");
        try
        {
            if (btnSave.Text == "Save" && ViewState["UADD"].ToString() == "True")
            {
                WebService.SmsServicesClient objModel = new WebService.SmsServicesClient();
                Hashtable hshIn = new Hashtable();

                // Amount and quantity must parse as whole numbers. Blank or decimal text throws,
                // and the catch shows the exception message in lblMsg.
                hshIn.Add("Amount", Convert.ToInt32(txtAmount.Text.Trim()));
                hshIn.Add("Qty", Convert.ToInt32(txtQTY.Text.Trim()));
                hshIn.Add("Remarks", txtRemarks.Text);
                hshIn.Add("UserID", Convert.ToInt32(Session["UserID"].ToString()));
                // Status is sent as the selected item's display text, while GetData fills the list
                // back by value. Both work together only when the text and the value of each
                // status item match.
                hshIn.Add("Status", ddlStatus.SelectedItem.Text);
                hshIn.Add("ItemID", Convert.ToInt32(ddlItem.SelectedValue));
                hshIn.Add("ScrapDate", txtScrapDate.Text);
                hshIn.Add("Identity", "Insert");

                // A positive affected-row count counts as success, and only then is the grid
                // reloaded.
                int chk = objModel.GetExecuteQuery("USP_stkScrap", hshIn);
                if (chk > 0)
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    BindgrdScrap();
                }
                else
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Saved !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                objModel = null;
                hshIn = null;
            }
            else if (btnSave.Text == "Update" && ViewState["UEDIT"].ToString() == "True")
            {
                lblMsg.Style.Add("display", "block");
                WebService.SmsServicesClient objModel = new WebService.SmsServicesClient();
                Hashtable hshIn = new Hashtable();

                // The ID comes from the hidden label that GetData filled when Edits was clicked,
                // so updating needs that step to have run first.
                hshIn.Add("ID", lblID.Text);
                hshIn.Add("Amount", Convert.ToInt32(txtAmount.Text.Trim()));
                hshIn.Add("Qty", Convert.ToInt32(txtQTY.Text.Trim()));
                hshIn.Add("Remarks", txtRemarks.Text);
                hshIn.Add("UserID", Convert.ToInt32(Session["UserID"].ToString()));
                hshIn.Add("Status", ddlStatus.SelectedItem.Text);
                hshIn.Add("ItemID", Convert.ToInt32(ddlItem.SelectedValue));
                hshIn.Add("ScrapDate", txtScrapDate.Text);
                hshIn.Add("Identity", "Update");


                int chk = objModel.GetExecuteQuery("USP_stkScrap", hshIn);
                if (chk > 0)
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    BindgrdScrap();
                }
                else
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Updated</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                objModel = null;
                hshIn = null;
            }
            else
            {
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception Ex)
        {
            lblMsg.Text = Ex.Message;
        }
    }

    protected void btnReset_Click(object sender, EventArgs e)
    {
        clear();
    }

    /// <summary>
    /// A new search restarts at page 1 and clears the typed page number, because BindgrdScrap would
    /// otherwise prefer the typed page.
    /// </summary>
    protected void ImgSearch_Click(object sender, ImageClickEventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindgrdScrap();
        lblErrorMsg.Style.Add("display", "none");
    }

    /// <summary>
    /// Resets the form fields and hides both message labels. The date goes back to today in
    /// dd/MM/yyyy, the format the new-record path also uses.
    /// </summary>
    private void clear()
    {
        txtAmount.Text = string.Empty;
        txtQTY.Text = string.Empty;
        txtRemarks.Text = string.Empty;
        ddlStatus.SelectedIndex = -1;
        ddlItem.SelectedIndex = -1;
        lblMsg.Text = string.Empty;
        lblMsg.Style.Add("display", "none");
        lblErrorMsg.Text = string.Empty;
        lblErrorMsg.Style.Add("display", "none");
        btnSave.Visible = true;
        txtScrapDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
    }

    /// <summary>
    /// Loads one record into the popup form by ID. Setting SelectedValue to a status or item that
    /// is not in the list makes the list control throw, and nothing here catches it.
    /// </summary>
    private void GetData(int ID)
    {
        WebService.SmsServicesClient objModel = new WebService.SmsServicesClient();
        Hashtable hshIn = new Hashtable();
        DataTable dt = new DataTable();

        hshIn.Add("Identity", "GetData");
        hshIn.Add("ID", ID);
        dt = objModel.GetTable("USP_stkScrap", hshIn);
        if (dt.Rows.Count > 0)
        {
            btnSave.Visible = false;
            lblID.Text = dt.Rows[0]["ID"].ToString();
            txtAmount.Text = dt.Rows[0]["Amount"].ToString();
            txtQTY.Text = dt.Rows[0]["QTY"].ToString();
            txtRemarks.Text = dt.Rows[0]["Remarks"].ToString();
            ddlStatus.SelectedValue = dt.Rows[0]["Status"].ToString();
            ddlItem.SelectedValue = dt.Rows[0]["ItemID"].ToString();
            txtScrapDate.Text = dt.Rows[0]["ScrapDate"].ToString();
        }
    }

    /// <summary>
    /// Deletes by ID and reports the result in lblErrorMsg. On success the grid is reloaded so that
    /// the count and paging stay current.
    /// </summary>
    private void Delete(int ID)
    {
        WebService.SmsServicesClient objModel = new WebService.SmsServicesClient();
        Hashtable hshIn = new Hashtable();
        hshIn.Add("ID", ID);
        hshIn.Add("Identity", "Delete");
        int chk = objModel.GetExecuteQuery("USP_stkScrap", hshIn);
        if (chk > 0)
        {
            lblErrorMsg.Style.Add("Display", "block");
            lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            BindgrdScrap();
        }
        else
        {
            lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Deleted</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }

    /// <summary>
    /// Opens the popup in Save mode. The form fields are not cleared here, so they are emptied only
    /// by reset or by closing the popup.
    /// </summary>
    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        lblErrorMsg.Style.Add("display", "none");
        if (ViewState["UADD"].ToString() == "True")
        {
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            btnSave.Visible = true;
            txtScrapDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
            btnSave.Text = "Save";
        }
        else
        {
            lblErrorMsg.Style.Add("display", "block");
            lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }

    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        clear();
    }

    /// <summary>
    /// The typed page number is cleared so that BindgrdScrap uses the ViewState page. On page 1
    /// nothing happens.
    /// </summary>
    protected void btnPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblErrorMsg.Text = string.Empty;
        lblErrorMsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                BindgrdScrap();
            }
        }
        catch (Exception Ex)
        {
            ShowMessage(Ex.Message);
        }
    }

    protected void btnNext_Click(object sender, ImageClickEventArgs e)
    {
        lblErrorMsg.Text = string.Empty;
        lblErrorMsg.Style.Add("display", "none");
        txtPageNo.Text = string.Empty;
        // This divides the total by the current page number, and the result must be above 10 to
        // move on. For a total of 25: page 1 gives 25, so it goes to page 2. Page 2 gives 12.5,
        // rounded to 13, so it goes to page 3. Page 3 gives 8.33, rounded to 9, so it stops.
        double recordsPerPage = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
        double roundedRecordsPerPage = Math.Ceiling(recordsPerPage);
        if (roundedRecordsPerPage > 10)
        {
            ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
            BindgrdScrap();
        }
    }

    protected void btnGrdGO_Click(object sender, EventArgs e)
    {
        lblErrorMsg.Text = string.Empty;
        lblErrorMsg.Style.Add("display", "block");
        int goPage;
        // TryParse rejects non-numeric input and sends it to the "can't go" message. A negative
        // number passes this check.
        if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0" && int.TryParse(txtPageNo.Text.Trim(), out goPage))
        {
            // With ten rows per page, a total of 25 gives 3 pages. Asking for page 4 then does
            // nothing and shows no message.
            double pages = Convert.ToDouble(ViewState["CountRecord"]) / 10;
            double pageCount = Math.Ceiling(pages);
            if (pageCount >= (goPage))
            {
                ViewState["PageNumber"] = goPage;
                BindgrdScrap();
            }
        }
        else
        {
            lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }

    /// <summary>
    /// JavaScriptStringEncode escapes quotes and line breaks, so the message cannot end the
    /// single-quoted alert literal. The fixed "Confirmation" key means only one such script is
    /// registered per response.
    /// </summary>
    private void ShowMessage(string msg)
    {
        string strScript;
        strScript = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "Confirmation", strScript, true);
    }

    /// <summary>
    /// Choosing an item fills the amount with that item's SaleRate. The "Select" placeholder sends
    /// ItemID 0, and if no row comes back the amount keeps its old value.
    /// </summary>
    protected void ddlItem_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblErrorMsg.Style.Add("display", "none");
        WebService.SmsServicesClient objModel = new WebService.SmsServicesClient();
        Hashtable hshIn = new Hashtable();
        DataTable dt = new DataTable();
        hshIn.Add("Identity", "GetRate");
        hshIn.Add("ItemID", Convert.ToInt32(ddlItem.SelectedValue));
        dt = objModel.GetTable("USP_stkScrap", hshIn);
        if (dt.Rows.Count > 0)
        {
            txtAmount.Text = dt.Rows[0]["SaleRate"].ToString();
        }
    }
    /// <summary>
    /// Changing the status filter restarts at page 1, for the same reason as a new search.
    /// </summary>
    protected void ddlStatusSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindgrdScrap();
    }
}
