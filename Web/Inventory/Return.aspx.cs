/*
 * Manages stock return records: a paged, searchable grid of return headers, a modal form for
 * adding a return with item lines, editing a header, deleting, and printing a receipt. All data
 * goes through the web service client, mostly the USP_stkReturn procedure chosen by an "Identity"
 * key. Permission flags UADD, UDELETE, UEDIT, UPRINT and UVIEW are set in ViewState on the first
 * load and checked by the action handlers. bindMainGrd and the paging buttons share ViewState
 * PageNumber and CountRecord. The item lines being built live in ViewState "ReturnDetailGrid"
 * until Save sends them.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Collections;
using System.Web.Security;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;

public partial class Inventory_Return : System.Web.UI.Page
{
    #region Events
    /// <summary>
    /// Setup happens only on the first request; postbacks rely on the ViewState flags and the grids
    /// kept from it. A session without UserID goes to the login page.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                // The page number starts at 1, and bindMainGrd falls back to it when the page box
                // is empty or "0".
                ViewState["PageNumber"] = 1;
                // UserType must be in session alongside UserID, since ToString is called on it
                // directly; a type other than ADMIN or USER binds nothing.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    // Admins get every flag as the string "True", and every later check compares
                    // against that exact string.
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;


                    bindMainGrd();
                    BindItem();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // CheckPermission always sets all five flags, so UVIEW below has a value even
                    // when the lookup fails.
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        bindMainGrd();
                        BindItem();
                    }
                    else
                    {
                        // Denied users get only this popup, and neither grid is bound.
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
            }
        }
        else
        {
            // Passing true ends the response here, so nothing after the redirect runs.
            Response.Redirect("~/Login.aspx", true);
        }
    }
    #endregion

    #region Functions
    /// <summary>
    /// Asks USP_login for the session user's rights on the menu "Return", passing the stored user
    /// name and password. The first row's five columns are copied as strings. With no row or any
    /// exception all five become "False", so the handlers that read them never meet a null flag.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient Ws = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "CheckPermission");
            ht.Add("UserName", Session["UserName"]);
            ht.Add("Password", Session["Password"]);
            ht.Add("MenuName", "Return");
            dt = Ws.GetTable("USP_login", ht);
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
            Ws = null;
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
            // The raw exception text goes to the error label; the flags are already "False" by
            // this point.
            lblErrorMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Loads one page of return headers for the session's financial year using identity GridBind.
    /// Each result row carries the total match count in a "count" column. The first row's count
    /// feeds the record label and ViewState CountRecord, which btnNext_Click and btnGrdGO_Click use
    /// to bound paging. Any exception becomes a browser alert through ShowMessage.
    /// </summary>
    private void bindMainGrd()
    {
        try
        {
            WebService.SmsServicesClient Ws = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("FY", Session["FY"].ToString());

            ht.Add("Identity", "GridBind");
            // A typed page number wins over ViewState. A non-numeric entry makes Convert.ToInt32
            // throw, which ends in the catch below as an alert.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                ht.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                ht.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }
            // A blank search is sent as an empty string rather than left out, so the key is always
            // present.
            if (txtSearch.Text != null && txtSearch.Text != "")
            {
                ht.Add("Search", txtSearch.Text.Trim());
            }
            else
            {
                ht.Add("Search", "");
            }
            dt = Ws.GetTable("USP_stkReturn", ht);
            if (dt.Rows.Count > 0)
            {
                grdReturnMain.DataSource = dt;
                grdReturnMain.DataBind();
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                // Binding null clears the grid, so an empty result shows no stale rows.
                grdReturnMain.DataSource = null;
                grdReturnMain.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            Ws = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Fills the item dropdown from USP_stkMstBookSet. A "Select" row with ID 0 is inserted at
    /// index 0, so the first entry always carries the value 0.
    /// </summary>
    private void BindItem()
    {
        try
        {
            WebService.SmsServicesClient Ws = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("identity", "BindItem");
            dt = Ws.GetTable("USP_stkMstBookSet", ht);
            // NewRow follows the returned table's schema, so the result must contain ItemName and
            // ID columns or the assignments throw.
            DataRow row = dt.NewRow();
            row["ItemName"] = "Select";
            row["ID"] = 0;
            dt.Rows.InsertAt(row, 0);
            ddlItemG.DataSource = dt;
            ddlItemG.DataTextField = "ItemName";
            ddlItemG.DataValueField = "ID";
            ddlItemG.DataBind();

            Ws = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Makes no permission check itself; the Deletes branch of grdReturnMain_RowCommand checks
    /// UDELETE first. A positive affected count rebinds the grid and shows success. Exceptions are
    /// not caught here and leave through the row command handler.
    /// </summary>
    private void Delete(int ID)
    {
        WebService.SmsServicesClient Ws = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        ht.Add("ID", ID);
        ht.Add("Identity", "Delete");
        int Result = Ws.GetExecuteQuery("USP_stkReturn", ht);
        if (Result > 0)
        {
            // Rebinding keeps the current ViewState page, so the list stays where the user was.
            bindMainGrd();
            lblErrorMsg.Text="<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            return;
        }
        else
        {
            lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Deleted</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

        }
    }
    #endregion

    #region Buttons
    /// <summary>
    /// Inserts or updates depending on the button caption: clear sets "Save" and the Edits command
    /// sets "Update". Each path also needs its flag (UADD or UEDIT). When neither holds, nothing
    /// runs and no message appears.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblMsg.Style.Add("display", "block");

        try
        {
            // Insert path: the header goes first, then one call per detail row using the header's
            // new ID.
            if(btnSave.Text == "Save" && ViewState["UADD"].ToString()=="True")
            {
                WebService.SmsServicesClient Ws = new WebService.SmsServicesClient();
                Hashtable ht = new Hashtable();


                ht.Add("FY", Session["FY"].ToString());
                // "0" stands for a new header; the procedure's return value supplies the real ID.
                ht.Add("ReturnID", "0");
                ht.Add("BillDate", txtBillDate.Text.Trim());
                if (txtBillNo.Text != null && txtBillNo.Text != "")
                {
                    // Bill number is optional and blank is sent as 0; a non-numeric entry throws
                    // and ends as an alert.
                    ht.Add("Billno", Convert.ToInt32(txtBillNo.Text.Trim()));
                }
                else
                {
                    ht.Add("Billno", 0);
                }
                ht.Add("ReturnDate", txtReturnDate.Text.Trim());
                ht.Add("CustName", txtName.Text.Trim());
                // Quantity and amount must be whole numbers; AddQty fills these boxes with integer
                // sums.
                ht.Add("ReturnQty", Convert.ToInt32(txtReturnQty.Text.Trim()));
                ht.Add("TotalAmount", Convert.ToInt32(txtReturnAmount.Text.Trim()));
                ht.Add("Remarks", txtRemarks.Text.Trim());
                ht.Add("AuthorisedBY", txtAuthorisedBY.Text.Trim());
                ht.Add("UserID", Session["UserID"].ToString());
                ht.Add("cancel", "0");

                ht.Add("Identity", "Insert");
                // The new ID is kept in lblReturnID so the detail rows and btnPrint_Click can
                // refer to it.
                int Id = Ws.GetExecuteQueryWithReturnID("USP_stkReturn", ht);
                lblReturnID.Text = Id.ToString();
                foreach (GridViewRow row in grdReturnDetails.Rows)
                {
                    ht = new Hashtable();

                    // The row template must hold controls named txtSetQty and lblAmount, or the
                    // casts give null and the Text reads throw.
                    TextBox txtSetQty = (TextBox)grdReturnDetails.Rows[row.RowIndex].Cells[0].FindControl("txtSetQty");
                    Label lblRate2 = (Label)grdReturnDetails.Rows[row.RowIndex].Cells[0].FindControl("lblAmount");

                    ht.Add("ReturnID", lblReturnID.Text);
                    // DataKeys index 0 is taken as the item ID and index 2 as the rate, so this
                    // depends on the order of the grid's DataKeyNames.
                    ht.Add("ItemID", Convert.ToInt32(grdReturnDetails.DataKeys[row.RowIndex].Values[0].ToString()));
                    ht.Add("ReturnQty", Convert.ToInt32(txtSetQty.Text));
                    ht.Add("ReturnRate", Convert.ToInt32(grdReturnDetails.DataKeys[row.RowIndex].Values[2].ToString()));
                    ht.Add("ReturnAmount", Convert.ToInt32(lblRate2.Text));

                    ht.Add("Identity", "Insert");
                    // The detail calls' return values are not checked; only an exception would
                    // stop the loop.
                    Ws.GetExecuteQueryWithReturnID("USP_stkReturn", ht);

                }

                // Success is judged by the header ID alone, and only after the detail rows have
                // been sent.
                if (Id > 0)
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    bindMainGrd();

                  
                }
                else
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Saved !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                Ws = null;
                ht = null;
            }
            else if (btnSave.Text == "Update" && ViewState["UEDIT"].ToString()=="True")
            {
                // Update sends header fields only; quantity and item lines are not sent, which
                // matches the detail grid being locked in edit mode.
                WebService.SmsServicesClient Ws = new WebService.SmsServicesClient();
                Hashtable ht = new Hashtable();


                ht.Add("FY", Session["FY"].ToString());
                ht.Add("ID", lblReturnID.Text);
                ht.Add("BillDate", txtBillDate.Text.Trim());
                if (txtBillNo.Text != null && txtBillNo.Text != "")
                {
                    ht.Add("Billno", Convert.ToInt32(txtBillNo.Text.Trim()));
                }
                else
                {
                    ht.Add("Billno", 0);
                }
                ht.Add("ReturnDate", txtReturnDate.Text.Trim());
                ht.Add("CustName", txtName.Text.Trim());
                ht.Add("TotalAmount", Convert.ToInt32(txtReturnAmount.Text.Trim()));
                ht.Add("Remarks", txtRemarks.Text.Trim());
                ht.Add("AuthorisedBY", txtAuthorisedBY.Text.Trim());

                ht.Add("Identity", "Update");

                // The affected row count decides the message; positive means updated.
                int result = Ws.GetExecuteQuery("USP_stkReturn", ht);
                if (result > 0)
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    bindMainGrd();

                   
                }
                else
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Updated !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Handles the Edits and Deletes commands of the main grid; CommandArgument carries the record
    /// ID.
    /// </summary>
    protected void grdReturnMain_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edits")
        {
            
            if(ViewState["UEDIT"].ToString()=="True")
            {
                lblMsg.Style.Add("display", "none");
                string ID = e.CommandArgument.ToString();
                // light and fade are the modal panel and its backdrop.
                light.Style.Add("display", "block");
                fade.Style.Add("display", "block");
                // GetData hides btnSave when it finds the record, so it is made visible again
                // right after.
                GetData(Convert.ToInt32(ID));
                btnSave.Visible = true;
                btnSave.Text = "Update";
                // Item entry is locked while editing because the Update path sends no detail data.
                grdReturnDetails.Enabled = false;
                ddlItemG.Enabled = false;
                TxtQtyG.Enabled = false;
            }
            else
            {
                lblErrorMsg.Style.Add("Display", "block");
                lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

            }

        }
        if (e.CommandName == "Deletes")
        {
            lblMsg.Style.Add("display", "block");

            if (ViewState["UDELETE"].ToString()=="True")
            {
                string ID = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(ID));
            }
            else
            {
                lblErrorMsg.Style.Add("Display", "block");
                lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

            }

        }
    }

    /// <summary>
    /// Loads one return by ID using identity GetData. Every result row is bound as a detail line,
    /// and the header fields come from the first row. Exceptions are only written to the console,
    /// so a failed load leaves the form unchanged and shows no message.
    /// </summary>
    private void GetData(int ID)
    {
        try
        {
            WebService.SmsServicesClient Ws = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("FY", Session["FY"].ToString());

            ht.Add("Identity", "GetData");

            ht.Add("ID", ID);
            dt = Ws.GetTable("USP_stkReturn", ht);
            if (dt.Rows.Count > 0)
            {
                btnSave.Visible = false;
                grdReturnDetails.DataSource = dt;
                grdReturnDetails.DataBind();

                lblReturnID.Text = dt.Rows[0]["ID"].ToString();
                txtBillDate.Text = dt.Rows[0]["BillDate"].ToString();
                txtName.Text = dt.Rows[0]["CustName"].ToString();
                txtBillNo.Text = dt.Rows[0]["BillNo"].ToString();
                txtReturnDate.Text = dt.Rows[0]["ReturnDate"].ToString();

                txtReturnQty.Text = dt.Rows[0]["ReturnQty"].ToString();
                lblReturnID.Text = dt.Rows[0]["ID"].ToString();
                txtReturnAmount.Text = dt.Rows[0]["TotalAmount"].ToString();

                txtRemarks.Text = dt.Rows[0]["Remarks"].ToString();
                txtAuthorisedBY.Text = dt.Rows[0]["AuthorisedBY"].ToString();
            }
        }
        catch (Exception ex)
        {

            Console.WriteLine(ex);
        }
    }

    /// <summary>
    /// Sums each row's txtSetQty into the header quantity and each row's lblAmount into the header
    /// amount. Rows with an empty quantity are skipped. Example: rows of 2 with amount 100 and 3
    /// with amount 120 give quantity 5 and amount 220. Non-numeric text throws to the caller.
    /// </summary>
    private void AddQty()
    {
        int total = 0;
        int total2 = 0;
        foreach (GridViewRow row in grdReturnDetails.Rows)
        {

            TextBox txtSetQty = (TextBox)grdReturnDetails.Rows[row.RowIndex].Cells[0].FindControl("txtSetQty");
            Label lblRate2 = (Label)grdReturnDetails.Rows[row.RowIndex].Cells[0].FindControl("lblAmount");
            if (txtSetQty.Text != "" && txtSetQty.Text != null)
            {
                total += Convert.ToInt32(txtSetQty.Text);
                total2 += Convert.ToInt32(lblRate2.Text);
            }
        }
        txtReturnQty.Text = total.ToString();
        txtReturnAmount.Text = total2.ToString();

    }

    /// <summary>
    /// Sets each row's lblAmount to lblQty times lblRate, for example 4 × 25 = 100. Rows whose
    /// quantity label is empty keep their old amount.
    /// </summary>
    private void GetAmount()
    {
        foreach (GridViewRow row in grdReturnDetails.Rows)
        {
            Label lblQty = (Label)grdReturnDetails.Rows[row.RowIndex].Cells[0].FindControl("lblQty");
            Label lblRate = (Label)grdReturnDetails.Rows[row.RowIndex].Cells[0].FindControl("lblRate");

            if (lblQty.Text != "" && lblQty.Text != null)
            {

                int result = Convert.ToInt32(lblQty.Text) * Convert.ToInt32(lblRate.Text);
                Label lblRate2 = (Label)grdReturnDetails.Rows[row.RowIndex].Cells[0].FindControl("lblAmount");
                lblRate2.Text = result.ToString();
            }
        }
    }

    #endregion

    #region ImageButton
    /// <summary>
    /// A new search restarts at page 1 and clears the typed page, so bindMainGrd uses the ViewState
    /// page.
    /// </summary>
    protected void ImgSearch_Click(object sender, ImageClickEventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        bindMainGrd();
        lblMsg.Style.Add("display", "none");
        lblErrorMsg.Style.Add("display", "none");
    }

    /// <summary>
    /// Opens the modal empty for a new return; requires UADD. clear sets the caption back to
    /// "Save", so btnSave_Click takes the insert path.
    /// </summary>
    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        if (ViewState["UADD"].ToString() == "True")
        {
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            lblMsg.Style.Add("display", "none");
            lblErrorMsg.Style.Add("display", "none");
            btnSave.Visible = true;
            grdReturnDetails.Enabled = true;
            ddlItemG.Enabled = true;
            TxtQtyG.Enabled = true;
            txtReturnDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
            // Dropping the stored table makes btnAdd_Click start a fresh item list.
            ViewState["ReturnDetailGrid"] = null;
            clear();
        }
        else
        {
            lblErrorMsg.Style.Add("display", "block");
            lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

        }

    }

    /// <summary>
    /// Closing hides the modal and resets the form, so the next open starts empty.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        lblErrorMsg.Style.Add("display", "none");
        clear();

    }

    /// <summary>
    /// Reset also reshows btnSave, which GetData may have hidden.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        clear();
        btnSave.Visible = true;
        lblMsg.Style.Add("display", "none");
        lblErrorMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Returns the form to the new-entry state: "Save" caption, blank header and item fields,
    /// today's date as dd/MM/yyyy, and no stored or bound detail lines. lblReturnID, the search
    /// box, the page number and the flags are left as they are.
    /// </summary>
    private void clear()
    {
        btnSave.Text = "Save";
        ddlItemG.SelectedIndex = -1;
        TxtQtyG.Text = string.Empty;
        txtAuthorisedBY.Text = string.Empty;
        txtRateG.Text = string.Empty;
        txtAmountG.Text = string.Empty;
        lblErrorMsg.Text = string.Empty;
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Text = string.Empty;
        lblMsg.Style.Add("display", "none");
        txtReturnDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
        txtBillDate.Text = string.Empty;
        txtBillNo.Text = string.Empty;
        txtName.Text = string.Empty;
        txtReturnQty.Text = string.Empty;
        txtReturnAmount.Text = string.Empty;
        txtRemarks.Text = string.Empty;
        lblMsg.Text = string.Empty;
        lblMsg.Style.Add("display", "none");
        ViewState["ReturnDetailGrid"] = null;
        grdReturnDetails.DataSource = null;
        grdReturnDetails.DataBind();
    }

    /// <summary>
    /// Moves back one page, stopping at page 1; the typed page is cleared first so bindMainGrd
    /// reads ViewState.
    /// </summary>
    protected void btnPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblMsg.Text = string.Empty;
        lblMsg.Style.Add("display", "none");
        lblErrorMsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                bindMainGrd();
            }
        }
        catch (Exception ex)
        {
            lblMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Advances only while CountRecord divided by the current page, rounded up, exceeds 10. Example
    /// with 35 records: at page 1, 35 &gt; 10, so it goes to page 2; at page 3, 35/3 = 11.67 rounds
    /// to 12, so it goes to page 4; at page 4, 8.75 rounds to 9 and it stays put.
    /// </summary>
    protected void btnNext_Click(object sender, ImageClickEventArgs e)
    {
        lblMsg.Text = string.Empty;
        lblMsg.Style.Add("display", "none");
        lblErrorMsg.Style.Add("display", "none");
        txtPageNo.Text = string.Empty;
        double recordsPerPage = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
        double roundedRecordsPerPage = Math.Ceiling(recordsPerPage);
        if (roundedRecordsPerPage > 10)
        {
            ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
            bindMainGrd();
        }
    }

    /// <summary>
    /// Jumps to the typed page when it parses as an integer, is not "0", and is not past
    /// ceiling(CountRecord / 10). Example: 35 records give 4 pages, so 5 is ignored with no
    /// message. bindMainGrd then reads the page from txtPageNo, because it is non-empty.
    /// </summary>
    protected void btnGrdGO_Click(object sender, EventArgs e)
    {
        lblErrorMsg.Text = string.Empty;
        lblErrorMsg.Style.Add("display", "blcok");
        int goPage;
        if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0" && int.TryParse(txtPageNo.Text.Trim(), out goPage))
        {
            double pages = Convert.ToDouble(ViewState["CountRecord"]) / 10;
            double pageCount = Math.Ceiling(pages);
            if (pageCount >= goPage)
            {
                ViewState["PageNumber"] = goPage;
                bindMainGrd();
            }
        }
        else
        {
            lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    #endregion

    #region ShowMessage
    /// <summary>
    /// Hides both labels and shows msg in a browser alert. JavaScriptStringEncode keeps quotes in
    /// msg from breaking the script string. The fixed key "Confirmation" means only the first alert
    /// registered in a response is emitted.
    /// </summary>
    private void ShowMessage(string msg)
    {
        lblMsg.Style.Add("display", "none");
        lblErrorMsg.Style.Add("display", "none");
        string message = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", message, true);
    }
    #endregion

    /// <summary>
    /// Opens the receipt report for the ID in lblReturnID, which holds the last saved or loaded
    /// return. Passing false lets the page finish its lifecycle instead of ending the response.
    /// </summary>
    protected void btnPrint_Click(object sender, EventArgs e)
    {
        lblMsg.Style.Add("display", "none");
        lblErrorMsg.Style.Add("display", "none");
        string ReportURL = HttpContext.Current.Request.Url.Authority;
        Response.Redirect("~/elsaTec/ReportViewer.aspx?value=ReturnReceipt&ReturnID=" + lblReturnID.Text, false);
    }

    /// <summary>
    /// Appends the selected item with its quantity, rate and amount to the item list kept in
    /// ViewState, rebinds the detail grid and refreshes the header totals. The local table is used
    /// only when nothing is stored; otherwise the stored table replaces it. The loop runs once. A
    /// stored table with zero rows gets no new row.
    /// </summary>
    protected void btnAdd_Click(object sender, EventArgs e)
    {

        lblMsg.Style.Add("display", "none");
        lblErrorMsg.Style.Add("display", "none");

        DataTable dt = new DataTable();
        dt.Columns.Add("ID");
        dt.Columns.Add("ItemName");
        dt.Columns.Add("ReturnQty");
        dt.Columns.Add("ReturnRate");
        dt.Columns.Add("ReturnAmount");

        DataRow row = null;
        if (ViewState["ReturnDetailGrid"] != null)
        {
            for (int i = 0; i < 1; i++)
            {
                dt = (DataTable)ViewState["ReturnDetailGrid"];
                if (dt.Rows.Count > 0)
                {
                    row = dt.NewRow();
                    row["ID"] = ddlItemG.SelectedValue;
                    row["ItemName"] = ddlItemG.SelectedItem.Text;
                    row["ReturnQty"] = TxtQtyG.Text;
                    row["ReturnRate"] = txtRateG.Text;
                    row["ReturnAmount"] = txtAmountG.Text;
                    dt.Rows.Add(row);
                    grdReturnDetails.DataSource = dt;
                    grdReturnDetails.DataBind();
                }


            }
        }
        else
        {
            row = dt.NewRow();
            row["ID"] = ddlItemG.SelectedValue;
            row["ItemName"] = ddlItemG.SelectedItem.Text;
            row["ReturnQty"] = TxtQtyG.Text;
            row["ReturnRate"] = txtRateG.Text;
            row["ReturnAmount"] = txtAmountG.Text;
            dt.Rows.Add(row);
            grdReturnDetails.DataSource = dt;
            grdReturnDetails.DataBind();
        }
        AddQty();
        // Stored back so the next Add on a later postback keeps appending to the same list.
        ViewState["ReturnDetailGrid"] = dt;
    }

    /// <summary>
    /// Prefills rate, quantity and amount for the chosen item from USP_stkSale (GetItemD). The
    /// "Select" entry sends ID 0. With no row the quantity and amount stay blank, and exceptions
    /// are not caught here.
    /// </summary>
    protected void ddlItemG_SelectedIndexChanged(object sender, EventArgs e)
    {

        lblMsg.Style.Add("display", "none");
        lblErrorMsg.Style.Add("display", "none");

        TxtQtyG.Text = string.Empty;
        txtAmountG.Text = string.Empty;



        WebService.SmsServicesClient Ws = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();

        ht.Add("Identity", "GetItemD");
        ht.Add("ID", Convert.ToInt32(ddlItemG.SelectedValue));

        dt = Ws.GetTable("USP_stkSale", ht);
        if (dt.Rows.Count > 0)
        {
            txtRateG.Text = dt.Rows[0]["SaleRate"].ToString();
            TxtQtyG.Text = dt.Rows[0]["Qty"].ToString();
            txtAmountG.Text = dt.Rows[0]["amount"].ToString();
        }

    }

    /// <summary>
    /// Amount is quantity times rate when both parse as integers, for example 3 × 120 = 360;
    /// otherwise it is blanked.
    /// </summary>
    protected void TxtQtyG_TextChanged(object sender, EventArgs e)
    {
        lblMsg.Style.Add("display", "none");
        lblErrorMsg.Style.Add("display", "none");
        int qtyG, rateG;
        if (int.TryParse(TxtQtyG.Text.Trim(), out qtyG) && int.TryParse(txtRateG.Text.Trim(), out rateG))
        {
            txtAmountG.Text = Convert.ToString(qtyG * rateG);
        }
        else
        {
            txtAmountG.Text = string.Empty;
        }
    }

    /// <summary>
    /// Acts on the row holding the changed box: a quantity that is not a positive integer triggers
    /// an alert and is reset to 0. The row amount then becomes quantity times lblRate, and AddQty
    /// refreshes the totals. The body works on the sender's row on every pass, so it repeats once
    /// for each grid row.
    /// </summary>
    protected void txtSetQty_TextChanged(object sender, EventArgs e)
    {
        lblMsg.Style.Add("display", "none");
        lblErrorMsg.Style.Add("display", "none");

        foreach (GridViewRow row in grdReturnDetails.Rows)
        {

            TextBox txt = (TextBox)sender;

            // The TextBox's parent is the cell and the cell's parent is the GridViewRow, so this
            // depends on the template placing the box directly in a cell.
            GridViewRow row2 = (GridViewRow)(txt.Parent.Parent);
            TextBox txtSetQty = (TextBox)row2.Cells[0].FindControl("txtSetQty");
            Label lblRate2 = (Label)row2.Cells[0].FindControl("lblRate");

            int setQty;
            if (int.TryParse(txtSetQty.Text, out setQty) && setQty > 0)
            {
                txt.Focus();
            }
            else
            {
                ShowMessage("Entered Quantity can not be greater or zero than Stock In Hand..!");
                txtSetQty.Text = "0";
            }

            if (txtSetQty != null && lblRate2 != null)
            {
                // Example: quantity 3 and rate 40 give an amount of 120 in lblAmount before AddQty
                // sums the rows.
                int result = Convert.ToInt32(txtSetQty.Text) * Convert.ToInt32(lblRate2.Text);
                Label lblRate3 = (Label)row2.Cells[0].FindControl("lblAmount");
                lblRate3.Text = result.ToString();
            }
            AddQty();
        }
    }
}
