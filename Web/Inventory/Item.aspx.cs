/*
 * Code-behind for an inventory item page that lists items in a paged, filtered grid and opens a
 * popup form to add, edit or delete them. On the first request Page_Load reads the user's add,
 * delete, edit, print and view rights into ViewState as the strings "True" or "False", and every
 * later postback handler checks those strings before acting. All data goes through one web service
 * client: GetTable returns a DataTable and GetExecuteQuery returns an affected-row count, each
 * given a stored procedure name and a Hashtable whose "Identity" entry picks the operation. The
 * grid's current page lives in ViewState["PageNumber"] and its total row count in
 * ViewState["CountRecord"], which the paging buttons read.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Inventory_Item : System.Web.UI.Page
{    
    /// <summary>
    /// Rights and the first data bind are set only on the first request; postbacks keep the rights
    /// through ViewState. Any user type other than ADMIN or USER sets no rights and binds nothing.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                // Grid paging starts at page 1; BindgrdItem falls back to this value whenever
                // txtPageNo is blank or "0".
                ViewState["PageNumber"] = 1;
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    // Admins get every right without asking the service. The values are strings
                    // because every handler compares them with "True" exactly.
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;                   
                    BindCategory();                    
                    BindgrdItem();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // CheckPermission must run before UVIEW is read. If it fails, every right is
                    // set to "False".
                    CheckPermission();
                    // A USER whose UVIEW is not "True" gets only the denial popup; AllContent is
                    // left as it is and no data is bound.
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        BindCategory();
                        BindgrdItem();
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
            // Passing true ends the request here, so no later lifecycle step or handler runs.
            Response.Redirect("~/Login.aspx", true);
        }

    }
    #region ======metods part=======
    /// <summary>
    /// for checking permission of user
    /// </summary>
    private void CheckPermission()
    {
        // Asks USP_login for this user's rights on the "Item" menu, sending the session's UserName
        // and Password. The first returned row supplies the five right columns, whose ToString
        // values must be "True" for handlers to allow an action.
        try
        {
            
            WebService.SmsServicesClient objservices = new WebService.SmsServicesClient();
            Hashtable hst = new Hashtable();
            DataTable dtbl = new DataTable();
            hst.Add("Identity", "CheckPermission");
            hst.Add("UserName", Session["UserName"]);
            hst.Add("Password", Session["Password"]);
            hst.Add("MenuName", "Item");            
            // An empty result means the user has no entry for this menu, so every right becomes
            // "False".
            dtbl = objservices.GetTable("USP_login", hst);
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
            objservices = null;
            hst = null;
            dtbl = null;
        }
        catch (Exception ex)
        {
            // The exception text goes into lblErrorMsg, so the page still loads and shows the view
            // denial.
            lblErrorMsg.Text = ex.Message;
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
        }
    }
    /// <summary>
    /// for binding item category details
    /// </summary>
    private void BindCategory()
    {
        // Fetches item categories and binds the same table to both ddlCategory in the popup form
        // and ddlItemCategory in the grid filter.
        try
        {
            WebService.SmsServicesClient objservices = new WebService.SmsServicesClient();
            Hashtable hst = new Hashtable();
            DataTable dtbl = new DataTable();
            hst.Add("Identity", "BindCategory1");
            dtbl = objservices.GetTable("USP_stkMstItem", hst);
            // A "Select" row with ID 0 is inserted at index 0 of both lists. BindgrdItem treats
            // index 0 as "no category filter", and clear() resets the form list with SelectedIndex
            // -1.
            DataRow dtrow = dtbl.NewRow();
            dtrow["ItemCategory"] = "Select";
            dtrow["ID"] = 0;
            dtbl.Rows.InsertAt(dtrow, 0);
            ddlCategory.DataSource = dtbl;
            ddlCategory.DataTextField = "ItemCategory";
            ddlCategory.DataValueField = "ID";
            ddlCategory.DataBind();
            ddlItemCategory.DataSource = dtbl;
            ddlItemCategory.DataTextField = "ItemCategory";
            ddlItemCategory.DataValueField = "ID";
            ddlItemCategory.DataBind();
            objservices = null;
            hst = null;
            dtbl = null;          
        }
        catch (Exception)
        {

        }
    }
    /// <summary>
    /// for binding grid of item
    /// </summary>
    private void BindgrdItem()
    {
        // Builds the "GridBind" request from the current filters and page, then fills grdItem and
        // the record count. Every filter handler and successful save or delete calls it again.
        try
        {
            WebService.SmsServicesClient objservices = new WebService.SmsServicesClient();
            Hashtable hst = new Hashtable();
            DataTable dtbl = new DataTable();
            hst.Add("Identity", "GridBind");
            // A page typed in txtPageNo wins over ViewState["PageNumber"], which is why the Prev,
            // Next, search and category handlers blank txtPageNo before rebinding. Text that is
            // not a number makes Convert.ToInt32 throw, and the catch below shows it as an alert.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                hst.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                hst.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }
            // Search and ItemCategoryID are sent only when set, so omitting them means no filter;
            // index 0 of ddlItemCategory is the "Select" row.
            if (txtSearch.Text != null && txtSearch.Text != "" )
            {
                hst.Add("Search", txtSearch.Text);
            }            
            if (ddlItemCategory.SelectedIndex>0)
            {
                hst.Add("ItemCategoryID", ddlItemCategory.SelectedValue);
            }
            // Saleable and Consumable are always sent, as 1 or 0, so an unchecked box is passed to
            // the procedure as 0 rather than left out.
            if (ChkSale.Checked)
            {
                hst.Add("Saleable", 1);
            }
            else
            {
                hst.Add("Saleable", 0);
            }
            if (ChkConsum.Checked)
            {
                hst.Add("Consumable", 1);
            }
            else
            {
                hst.Add("Consumable", 0);
            }
            dtbl = objservices.GetTable("USP_stkMstItem", hst);
            if (dtbl.Rows.Count > 0)
            {
                grdItem.DataSource = dtbl;
                grdItem.DataBind();
                // The "count" column of the first row holds the total matching record count, not
                // the rows on this page; the paging handlers divide it to find the last page.
                lblRecordCount.Text = dtbl.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dtbl.Rows[0]["count"];
            }
            else
            {
                // With no rows the grid is cleared and CountRecord set to 0, so Next and Go find
                // no further page.
                grdItem.DataSource = null;
                grdItem.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            objservices = null;
            hst = null;
            dtbl = null;

        }
        catch (Exception ex)
        {
            // Any failure, including a bad page number or a service error, becomes a browser alert
            // via ShowMessage.
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// for deleting record from database
    /// </summary>
    /// <param name="ID">ID for deleting</param>
    private void Delete(int ID)
    {
        // Runs the "Delete" operation for one item ID; a return value above 0 counts as success
        // and rebinds the grid so the row disappears. A return of 0 or less shows the not-deleted
        // popup and leaves the grid as it is.
        WebService.SmsServicesClient objservices = new WebService.SmsServicesClient();
        Hashtable hst = new Hashtable();
        hst.Add("ID", ID);
        hst.Add("Identity", "Delete");
        int retVal = objservices.GetExecuteQuery("USP_stkMstItem", hst);
        if (retVal > 0)
        {
            lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale5' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            BindgrdItem();
        }
        else
        {
            lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error5' class='well'><h4>Record Not Deleted.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    /// <summary>
    /// for getting record for updating
    /// </summary>
    /// <param name="ID"> ID for updatin</param>
    private void GetData(int ID)
    {
        // Loads one item by ID into the popup form and sets btnSave to "Update", which is the flag
        // btnSave_Click uses to choose the update path. If no row is found the form fields are
        // left untouched.
        WebService.SmsServicesClient objservices = new WebService.SmsServicesClient();
        Hashtable hst = new Hashtable();
        DataTable dtbl = new DataTable();
        hst.Add("Identity", "GetData");
        hst.Add("ID", ID);
        dtbl = objservices.GetTable("USP_stkMstItem", hst);
        if (dtbl.Rows.Count > 0)
        {
            btnSave.Text = "Update";
            // lblID keeps the item's ID across the postback; the Update branch of btnSave_Click
            // sends this label's text as the ID.
            lblID.Text = dtbl.Rows[0]["ID"].ToString();
            txtItem.Text = dtbl.Rows[0]["ItemName"].ToString();
            
            // The category ID must match a value bound by BindCategory, since a DropDownList
            // rejects a SelectedValue that is not in its items.
            ddlCategory.SelectedValue = dtbl.Rows[0]["ItemCategoryID"].ToString();
            txtOb.Text = dtbl.Rows[0]["OB"].ToString();
            txtStockInHand.Text = dtbl.Rows[0]["StockInHand"].ToString();
            txtSaleRate.Text = dtbl.Rows[0]["SaleRate"].ToString();
            // Bit columns come back from the DataRow as "True" or "False" through ToString, so
            // only "True" checks the box.
            if (dtbl.Rows[0]["Consumable"].ToString()=="True")
            {
                chkConsumable.Checked = true;
            }
            else
            {
                chkConsumable.Checked = false;
            }
            txtLocation.Text = dtbl.Rows[0]["Location"].ToString();
            if (dtbl.Rows[0]["IsSaleable"].ToString()=="True")
            {
                chkSaleable.Checked = true;
            }
            else
            {
                chkSaleable.Checked = false;
            }
        }

    }
    /// <summary>
    /// for clearing textbox and label
    /// </summary>
    private void clear()
    {
        // Returns the popup form to its empty "Save" state. lblID is not cleared, but setting
        // btnSave.Text to "Save" means the next save takes the insert path.
        ddlCategory.SelectedIndex = -1;
        txtItem.Text = string.Empty;
        txtLocation.Text = string.Empty;
        chkSaleable.Checked = false;
        lblMsg.Style.Add("display", "none");
        btnSave.Text = "Save";
        txtOb.Text = string.Empty;
        txtSaleRate.Text = string.Empty;
        txtStockInHand.Text = string.Empty;
        chkConsumable.Checked = false;
    }
    /// <summary>
    /// for showing error messages
    /// </summary>
    /// <param name="msg">string to show</param>
    private void ShowMessage(string msg)
    {
        // Hides both message labels and shows msg as a JavaScript alert when the page loads.
        // JavaScriptStringEncode escapes quotes and line breaks so the text stays inside the
        // alert's string literal; ScriptManager emits only one script per type and key, so a
        // second call in the same request is dropped.
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        string myScript = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, GetType(), "Confirmation", myScript, true);
    }
    #endregion
    /// <summary>
    /// for adding new item
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        // Opens the popup in insert mode only with the add right. Opening balance and stock in
        // hand are enabled here because the edit path disables them.
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        if (ViewState["UADD"].ToString() == "True")
        {
            txtOb.Enabled=true;
            txtStockInHand.Enabled=true;
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            btnSave.Text = "Save";
        }
        else
        {
            lblErrorMsg.Style.Add("display", "block");
            lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        
    }
    /// <summary>
    /// for closing pop up
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        // Hiding "light" and "fade" closes the popup; clear() then resets the form so the next
        // opening starts blank.
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        clear();
    }
    /// <summary>
    /// for saving and updating data
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Chooses insert or update from btnSave's text, and each path also needs its matching
        // right; a mode without its right falls to the "Permission Denied" popup.
        lblMsg.Style.Add("display", "block");
        try
        {
            // Insert uses the text box contents as strings; the procedure receives them
            // unconverted.
            if (btnSave.Text == "Save" && ViewState["UADD"].ToString()=="True")
            {
                WebService.SmsServicesClient objservices = new WebService.SmsServicesClient();
                Hashtable hst = new Hashtable();
                hst.Add("ItemCategoryID", ddlCategory.SelectedValue);
                hst.Add("ItemName", txtItem.Text.Trim());
                hst.Add("OB", txtOb.Text.Trim());
                hst.Add("StockInHand", txtStockInHand.Text.Trim());
                // A blank sale rate is sent as 1.
                if (txtSaleRate.Text.Trim()!=null && txtSaleRate.Text.Trim()!="")
                {
                    hst.Add("SaleRate", txtSaleRate.Text.Trim());
                }
                else
                {
                    hst.Add("SaleRate", 1);
                }
                hst.Add("Location", txtLocation.Text.Trim());
                if (chkSaleable.Checked)
                {                    
                    hst.Add("IsSaleable", 1);
                }
                else
                {
                    hst.Add("IsSaleable", 0);
                }
                if (chkConsumable.Checked)
                {
                    hst.Add("Consumable", 1);
                }
                else
                {
                    hst.Add("Consumable", 0);
                }
                hst.Add("Identity", "Insert");
                int retVal = objservices.GetExecuteQuery("USP_stkMstItem", hst);
                if (retVal > 0)
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    BindgrdItem();
                }
                else
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Saved !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                objservices = null;
                hst = null;
            }
            else if (btnSave.Text == "Update" && ViewState["UEDIT"].ToString()=="True")
            {
                lblMsg.Style.Add("display", "block");
                WebService.SmsServicesClient objservices = new WebService.SmsServicesClient();
                Hashtable hst = new Hashtable();
                int ID = Convert.ToInt32(ViewState["ID"]);
                hst.Add("ID", lblID.Text);
                hst.Add("ItemCategoryID", ddlCategory.SelectedValue);
                hst.Add("ItemName", txtItem.Text.Trim());
                hst.Add("OB", txtOb.Text.Trim());
                hst.Add("StockInHand", txtStockInHand.Text.Trim());
                if (txtSaleRate.Text.Trim() != null && txtSaleRate.Text.Trim() != "")
                {
                    hst.Add("SaleRate", txtSaleRate.Text.Trim());
                }
                else
                {
                    hst.Add("SaleRate", 1);
                }
                hst.Add("Location", txtLocation.Text.Trim());
                if (chkSaleable.Checked)
                {
                    hst.Add("IsSaleable", 1);
                }
                else
                {
                    hst.Add("IsSaleable", 0);
                }
                if (chkConsumable.Checked)
                {
                    hst.Add("Consumable", 1);
                }
                else
                {
                    hst.Add("Consumable", 0);
                }
                hst.Add("Identity", "Update");
                int retVal = objservices.GetExecuteQuery("USP_stkMstItem", hst);
                if (retVal > 0)
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    BindgrdItem();
                }
                else
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Updated</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                objservices = null;
                hst = null;
            }
            else
            {
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }

        }
        catch (Exception ex)
        {
            // Any exception's message is shown in lblMsg, which was made visible at the start of
            // this handler.
            lblMsg.Text = ex.Message ;
        }
    }
    /// <summary>
    /// for resetting text box and label
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        clear();
    }
    /// <summary>
    /// for update and delete operation
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void grdClassShow_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // Handles grid row buttons whose CommandName is "Edits" or "Deletes"; CommandArgument must
        // be the item's numeric ID, as Convert.ToInt32 parses it.
        if (e.CommandName == "Edits")
        {
            if (ViewState["UEDIT"].ToString() == "True")
            {
                lblErrorMsg.Style.Add("display", "none");
                lblMsg.Style.Add("display", "none");
                string ID = e.CommandArgument.ToString();                
                // Opening balance and stock in hand are locked when editing, so only the insert
                // path lets a user type them.
                txtOb.Enabled = false;
                txtStockInHand.Enabled = false;
                light.Style.Add("display", "block");
                fade.Style.Add("display", "block");
                GetData(Convert.ToInt32(ID));
                btnSave.Text = "Update";
            }
            else
            {
                lblErrorMsg.Style.Add("display", "block");
                lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        // The error label is made visible before the right check so either the denial or Delete's
        // success or failure popup shows.
        if (e.CommandName == "Deletes")
        {
            lblErrorMsg.Style.Add("display", "block");
            if (ViewState["UDELETE"].ToString() == "True")
            {
                string ID = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(ID));
            }
            else
            {
                lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }
    /// <summary>
    /// for searching item
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ImgSearch_Click(object sender, ImageClickEventArgs e)
    {
        // A new search restarts at page 1 and blanks txtPageNo, otherwise BindgrdItem would keep
        // using a page typed earlier that may not exist in the new result.
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindgrdItem();
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// for index changing of item
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ddlItemCategory_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Changing the category filter resets paging the same way as a new search.
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindgrdItem();
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
    }
    // for pagination
    protected void btnPrev_Click(object sender, ImageClickEventArgs e)
    {
        // Moves one page back, never below page 1; on page 1 nothing is rebound.
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                BindgrdItem();
            }
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Moves one page forward only when CountRecord divided by the current page number, rounded up,
    /// is above 10. For example, 25 records on page 2 give 12.5, rounded to 13, so page 3 is
    /// requested; 18 records on page 2 give 9, so the page stays.
    /// </summary>
    protected void btnNext_Click(object sender, ImageClickEventArgs e)
    {
        txtPageNo.Text = string.Empty;
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        double DbCount = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
        double decCount = Math.Ceiling(DbCount);
        if (decCount > 10)
        {
            ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
            BindgrdItem();
        }
    }
    /// <summary>
    /// Jumps to the page typed in txtPageNo. The last page is CountRecord divided by 10 rounded up:
    /// 25 records give 2.5, rounded to 3, so page 3 is accepted and page 4 is ignored.
    /// </summary>
    protected void btnGrdGO_Click(object sender, EventArgs e)
    {
        lblErrorMsg.Text = string.Empty;
        lblErrorMsg.Style.Add("display", "block");
        // Blank or "0" input shows the error popup instead; BindgrdItem is not called.
        if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
        {
            double DbCount = Convert.ToDouble(ViewState["CountRecord"]) / 10;
            double decCount = Math.Ceiling(DbCount);
            // Text that is not numeric is ignored. A page number past the last page leaves
            // ViewState["PageNumber"] unchanged and shows nothing.
            int pageNo;
            if (int.TryParse(txtPageNo.Text, out pageNo) && decCount >= pageNo)
            {
                ViewState["PageNumber"] = pageNo;
                BindgrdItem();
            }
        }
        else
        {
            lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error5' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    /// <summary>
    /// for binding grid for checkbox
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ChkSale_CheckedChanged(object sender, EventArgs e)
    {
        // Saleable filter changes rebind at the current page; unlike search and category changes,
        // the page number is not reset.
        BindgrdItem();
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Consumable filter changes rebind the same way, also keeping the current page number.
    /// </summary>
    protected void ChkConsum_CheckedChanged(object sender, EventArgs e)
    {
        BindgrdItem();
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
    }
}
