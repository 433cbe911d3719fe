/*
 * Code-behind for a purchase-entry page. It lists the session's financial-year purchases in a
 * paged, searchable grid. It also builds a bill from item lines, saves or updates it, deletes it
 * and records payments against it. Almost every data operation calls the web-service client with a
 * Hashtable of parameters, where the "Identity" entry picks the branch of the stored procedure.
 * Permission flags are set on the first load and kept in ViewState as "True"/"False" strings that
 * the action handlers check. Item lines being entered live in a DataTable in
 * ViewState["Purcahse"], and each change rebinds grdPurchaseDetails and then runs GetAmount before
 * AddQty.
 */
using System;
using System.Linq;
using System.Collections;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;

public partial class Inventory_Purchase : System.Web.UI.Page
{
    /// <summary>
    /// Setup runs only on the first request of a signed-in user. Later postbacks rely on the
    /// permission flags, page number and control state already saved in ViewState.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                // Paging starts at page 1. bindMainGrd falls back to this value whenever txtPageNo
                // is blank or "0".
                ViewState["PageNumber"] = 1;
                // An ADMIN gets every flag set to "True" with no service call. Any user type other
                // than ADMIN or USER binds nothing and sets no flags.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    BindVendor();
                    bindMainGrd();
                    BindItem();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // CheckPermission fills all five flags. UVIEW alone decides whether the page
                    // content and its lists are loaded.
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        BindVendor();
                        bindMainGrd();
                        BindItem();
                    }
                    else
                    {
                        // When the user lacks view rights, the content panel is hidden and the
                        // denial popup markup is written into lblContentMessage instead.
                        AllContent.Visible = false;
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
            }
        }
        else
        {
            // Passing true ends the response, so nothing after the redirect runs for a request
            // without a UserID in session.
            Response.Redirect("~/Login.aspx", true);
        }
    }
    /// <summary>
    /// Loads this user's rights for the "Purchase" menu into the five ViewState flags. The first
    /// returned row supplies the values as strings. No row, or any exception, sets every flag to
    /// "False", so a failed lookup leaves the user with no rights.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable hshIn = new Hashtable();
            DataTable dtbl = new DataTable();
            hshIn.Add("Identity", "CheckPermission");
            hshIn.Add("UserName", Session["UserName"]);
            hshIn.Add("Password", Session["Password"]);
            hshIn.Add("MenuName", "Purchase");
            // The session's user name and password are sent with the menu name, and
            // "CheckPermission" selects the branch of USP_login.
            dtbl = ws.GetTable("USP_login", hshIn);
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
            ws = null;
            hshIn = null;
            dtbl = null;
        }
        catch (Exception ec)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            // The exception text is shown as plain text in lblErrorMsg, after the flags have
            // already been reset.
            lblErrorMsg.Text = ec.Message;
        }
    }
    /// <summary>
    /// Fills the vendor drop-down from the "BindVendor" branch. There is no try/catch here, so a
    /// service failure propagates to Page_Load.
    /// </summary>
    private void BindVendor()
    {
        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
        Hashtable hshIn = new Hashtable();
        DataTable dt = new DataTable();
        hshIn.Add("Identity", "BindVendor");
        dt = ws.GetTable("USP_stkPurchase", hshIn);
        DataRow AddRow = dt.NewRow();
        AddRow["VendorName"] = "Select";
        AddRow["ID"] = "0";
        // A "Select" row with ID 0 is inserted at index 0, so the first entry is always a
        // placeholder whose value converts to 0.
        dt.Rows.InsertAt(AddRow, 0);       
        ddlVendor.DataSource = dt;
        ddlVendor.DataTextField = "VendorName";
        ddlVendor.DataValueField = "ID";
        ddlVendor.DataBind();
        ws = null;
        hshIn = null;
        dt = null;
    }

    /// <summary>
    /// Fills the item drop-down the same way as BindVendor, using ItemName as the text and a
    /// "Select"/0 placeholder at the top.
    /// </summary>
    private void BindItem()
    {
        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
        Hashtable hshIn = new Hashtable();
        DataTable dt = new DataTable();
        hshIn.Add("Identity", "BindItem");
        dt = ws.GetTable("USP_stkPurchase", hshIn);
        DataRow AddRow = dt.NewRow();
        AddRow["ItemName"] = "Select";
        AddRow["ID"] = "0";
        dt.Rows.InsertAt(AddRow, 0);
        ddlItemG.DataSource = dt;
        ddlItemG.DataTextField = "ItemName";
        ddlItemG.DataValueField = "ID";
        ddlItemG.DataBind();
        ws = null;
        hshIn = null;
        dt = null;
    }

    /// <summary>
    /// Loads one page of the purchase list filtered by search text and date, then refreshes the
    /// record count and the total and paid sums. It is the single rebind point used after search,
    /// paging, save, update, delete and payment.
    /// </summary>
    private void bindMainGrd()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable hshIn = new Hashtable();
            DataSet dt = new DataSet();
            hshIn.Add("Identity", "GridBind");
            hshIn.Add("FY", Session["FY"].ToString());
            // A typed page number wins over ViewState["PageNumber"]. Text that is not an integer
            // makes Convert.ToInt32 throw, and the catch below then shows it as an alert.
            if ((txtPageNo.Text != null) && (txtPageNo.Text != string.Empty) && (txtPageNo.Text != "") && (txtPageNo.Text != "0"))
                hshIn.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            else
                hshIn.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));

            hshIn.Add("Search", txtSearch.Text);
            hshIn.Add("SearchDate", txtSearchDate.Text);
            // The dataset is expected to hold the page rows in table 0, with a "count" column, and
            // the overall sums in table 1.
            dt = ws.GetDataset("USP_stkPurchase", hshIn);
            if (dt.Tables[0].Rows.Count > 0)
            {
                grdPurchaseMain.DataSource = dt;
                grdPurchaseMain.DataBind();
                // The total record count is read from the first row of the page, so each row is
                // expected to carry the same count. btnNext and btnGrdGO use it from ViewState.
                lblRecordCount.Text = dt.Tables[0].Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dt.Tables[0].Rows[0]["count"];
                // These labels are written after DataBind. They therefore replace the running sums
                // that grdPurchaseMain_RowDataBound wrote into the same labels during binding.
                lbltotalpurchAmt.Text = Convert.ToString(dt.Tables[1].Rows[0]["TotalAmount"]);
                lbltoalPaid.Text = Convert.ToString(dt.Tables[1].Rows[0]["paidAmount"]);
            }
            else
            {
                // With no rows, the grid is emptied and every figure is reset to zero, so paging
                // sees a count of 0.
                grdPurchaseMain.DataSource = null;
                grdPurchaseMain.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
                lbltotalpurchAmt.Text = "0";
                lbltoalPaid.Text = "0";
            }
            ws = null;
            hshIn = null;
            dt = null;
        }
        catch (Exception ex)
        {
            // Any failure, including a missing "FY" session value, surfaces as a browser alert
            // through ShowMessage.
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Deletes one purchase by ID. A positive affected-row count triggers a rebind before the
    /// success popup is set. Zero or less leaves the grid unchanged and shows the failure popup.
    /// </summary>
    private void Delete(int ID)
    {
        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
        Hashtable hshIn = new Hashtable();
        hshIn.Add("ID", ID);
        hshIn.Add("Identity", "Delete");
        int res = ws.GetExecuteQuery("USP_stkPurchase", hshIn);
        if (res > 0)
        {
            bindMainGrd();
            lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        else
        {
            lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Deleted</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }

    /// <summary>
    /// Appends one item line, built from the item drop-down, quantity and rate boxes, to the
    /// pending detail table and rebinds the details grid.
    /// </summary>
    protected void btnAdd_Click(object sender, EventArgs e)
    {
        // "A" marks add mode, so grdPurchaseDetails_RowDataBound enables each line's delete
        // button.
        hiddendelete.Value = "A";
        lblMsg.Style.Add("display", "none");

        DataTable dtnew = new DataTable();
        dtnew.Columns.Add("ID", typeof(System.Guid));
        dtnew.Columns.Add("ItemID");
        dtnew.Columns.Add("ItemName");
        dtnew.Columns.Add("PurchaseQty");
        dtnew.Columns.Add("PurchaseRate");
        dtnew.Columns.Add("PurchaseAmount");

        DataRow rownew = null;

        // The first line builds a fresh table with a Guid ID column. Later lines reuse the table
        // restored from ViewState, and the Guid lets grdPurchaseDetails_RowCommand find a row to
        // remove.
        if (ViewState["Purcahse"] != null)
        {
            for (int i = 0; i < 1; i++)
            {
                dtnew = (DataTable)ViewState["Purcahse"];
                // If the stored table exists but has no rows, no line is added on this click.
                if (dtnew.Rows.Count > 0)
                {
                    rownew = dtnew.NewRow();
                    rownew["ID"] = System.Guid.NewGuid();
                    rownew["ItemID"] = ddlItemG.SelectedValue;
                    rownew["ItemName"] = ddlItemG.SelectedItem.Text;
                    rownew["PurchaseQty"] = TxtQtyG.Text;
                    rownew["PurchaseRate"] = txtRateG.Text;
                    // The stored amount is always "0". The real line amount exists only in the
                    // grid label that GetAmount computes after each bind.
                    rownew["PurchaseAmount"] = "0";
                    dtnew.Rows.Add(rownew);
                    grdPurchaseDetails.DataSource = dtnew;
                    grdPurchaseDetails.DataBind();
                }
            }
        }
        else
        {
            rownew = dtnew.NewRow();
            rownew["ID"] = System.Guid.NewGuid();
            rownew["ItemID"] = ddlItemG.SelectedValue;
            rownew["ItemName"] = ddlItemG.SelectedItem.Text;
            rownew["PurchaseQty"] = TxtQtyG.Text;
            rownew["PurchaseRate"] = txtRateG.Text;
            rownew["PurchaseAmount"] = "0";
            dtnew.Rows.Add(rownew);
            grdPurchaseDetails.DataSource = dtnew;
            grdPurchaseDetails.DataBind();
        }
        // The order matters: GetAmount writes qty × rate into each lblAmount, and AddQty then sums
        // those labels into the header totals.
        GetAmount();
        AddQty();
        // The table goes back into ViewState so the next postback can add or remove lines.
        ViewState["Purcahse"] = dtnew;
    }

    /// <summary>
    /// Saves a new purchase or updates the loaded one, depending on btnSave's text. "Save" needs
    /// UADD and "Update" needs UEDIT. Failing the check does nothing at all, and any exception
    /// becomes an alert.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
       
        // The message label is made visible before the work, so whichever popup markup is set
        // below is shown.
        lblMsg.Style.Add("display", "block");
        try
        {
            if (btnSave.Text == "Save" && ViewState["UADD"].ToString() == "True")
            {
                WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
                Hashtable hshIn = new Hashtable();
                hshIn.Add("PurchaseID", "0");
                // The vendor, bill number, quantity and amount are parsed with Convert.ToInt32.
                // Leaving the vendor at "Select" sends 0, and non-integer text throws into the
                // catch.
                hshIn.Add("VendorID", Convert.ToInt32(ddlVendor.SelectedValue));
                hshIn.Add("BillDate", txtBillDate.Text.Trim());
                hshIn.Add("BillNo", Convert.ToInt32(txtBillNo.Text.Trim()));
                hshIn.Add("RecdDate", txtReceiveDate.Text.Trim());
                hshIn.Add("PurchaseQty", Convert.ToInt32(txtPurchaseQty.Text.Trim()));
                hshIn.Add("TotalAmount", Convert.ToInt32(txtPurchaseAmount.Text.Trim()));
                hshIn.Add("Remarks", txtRemarks.Text.Trim());
                hshIn.Add("UserID", Session["UserID"].ToString());
                hshIn.Add("FY", Session["FY"].ToString());
                hshIn.Add("Cancel", "0");
                hshIn.Add("Identity", "InsertPurchase");
                // The header insert returns the new purchase ID. It is kept in lblPurchaseID for
                // the detail inserts and for btnPrint.
                int res = ws.GetExecuteQueryWithReturnID("USP_stkPurchase", hshIn);
                lblPurchaseID.Text = res.ToString();
                // Each details-grid row is sent as a separate "InsertPurchase" call carrying the
                // returned PurchaseID, with quantity, rate and amount read back from the row's
                // labels.
                foreach (GridViewRow row in grdPurchaseDetails.Rows)
                {
                    hshIn = new Hashtable();
                    var Qty = (Label)grdPurchaseDetails.Rows[row.RowIndex].Cells[0].FindControl("lblQty");
                    var Rate = (Label)grdPurchaseDetails.Rows[row.RowIndex].Cells[0].FindControl("lblRate");
                    var Amount = (Label)grdPurchaseDetails.Rows[row.RowIndex].Cells[0].FindControl("lblAmount");
                    hshIn.Add("PurchaseID", lblPurchaseID.Text);
                    // The row's first data key value is sent as the item ID.
                    hshIn.Add("ItemID", Convert.ToInt32(grdPurchaseDetails.DataKeys[row.RowIndex].Values[0].ToString()));
                    hshIn.Add("PurchaseQty", Convert.ToInt32(Qty.Text));
                    hshIn.Add("PurchaseRate", Convert.ToInt32(Rate.Text));
                    hshIn.Add("PurchaseAmount", Convert.ToInt32(Amount.Text));
                    hshIn.Add("Identity", "InsertPurchase");
                    ws.GetExecuteQueryWithReturnID("USP_stkPurchase", hshIn);

                }
                // A non-positive ID from the header insert is reported as an existing bill number.
                // A positive one refreshes the list.
                if (res > 0)
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    bindMainGrd();
                }
                else
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Bill No. Already Exists</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
            else if (btnSave.Text == "Update" && ViewState["UEDIT"].ToString() == "True")
            {
                // An update resends the header fields with ID taken from lblPurchaseID, which
                // GetData filled. Detail lines are not sent on this path.
                WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
                Hashtable hshIn = new Hashtable();
                hshIn.Add("PurchaseID", "0");
                hshIn.Add("ID", lblPurchaseID.Text);
                hshIn.Add("VendorID", Convert.ToInt32(ddlVendor.SelectedValue));
                hshIn.Add("BillDate", txtBillDate.Text.Trim());
                hshIn.Add("BillNo", Convert.ToInt32(txtBillNo.Text.Trim()));
                hshIn.Add("RecdDate", txtReceiveDate.Text.Trim());
                hshIn.Add("PurchaseQty", Convert.ToInt32(txtPurchaseQty.Text.Trim()));
                hshIn.Add("TotalAmount", Convert.ToInt32(txtPurchaseAmount.Text.Trim()));
                hshIn.Add("Remarks", txtRemarks.Text.Trim());
                hshIn.Add("UserID", Session["UserID"].ToString());
                hshIn.Add("FY", Session["FY"].ToString());
                hshIn.Add("Cancel", "0");
                hshIn.Add("Identity", "Update");
                // Success is judged by the affected-row count being above zero.
                int res = ws.GetExecuteQuery("USP_stkPurchase", hshIn);
                if (res > 0)
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    bindMainGrd();
                }
                else
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Updated</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Handles the list grid's row buttons. CommandArgument carries the purchase ID for the
    /// "Edits", "Deletes" and "purcpay" commands. Each command first checks its own ViewState flag.
    /// </summary>
    protected void grdPurchaseMain_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edits")
        {
            // "U" is set even when editing is denied. It disables line delete buttons whenever the
            // details grid is next bound.
            hiddendelete.Value = "U";
            if (ViewState["UEDIT"].ToString() == "True")
            {
                lblMsg.Style.Add("display", "none");
                lblErrorMsg.Style.Add("display", "none");
                string str = e.CommandArgument.ToString();
                light.Style.Add("display", "block");
                fade.Style.Add("display", "block");
                // GetData fills the popup that the two style changes just made visible.
                GetData(Convert.ToInt32(str));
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
                string str = e.CommandArgument.ToString();
                // The argument must be an integer string, or Convert.ToInt32 throws; this handler
                // has no catch.
                Delete(Convert.ToInt32(str));
            }
            else
            {
                lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        if (e.CommandName == "purcpay")
        {
            // Payments are gated by UEDIT here, but btnpayment_Click itself checks UADD.
            if (ViewState["UEDIT"].ToString() == "True")
            {
                div2.Style.Add("display", "block");
                fade2.Style.Add("display", "block");
                BindBank();
                string str = e.CommandArgument.ToString();
                // The amount box is pre-filled with the purchase's total from the "GetAmount"
                // branch.
                GetPuchaseAmount(Convert.ToInt32(str));
                // The payment popup is reset to today's date in dd/MM/yyyy form, cash mode, and
                // disabled, empty bank fields. The purchase ID is kept in hddID for
                // Validatepayment and btnpayment_Click.
                txtpaymentdate.Text = DateTime.Now.ToString("dd/MM/yyyy");
                hddID.Value = str;
                lblMsg1.Text = "";
                radioBank.Checked = false;
                radiocash.Checked = true;
                ddlbankList.Enabled = false;
                textDate.Enabled = false;
                instNo.Text = "";
                instNo.Enabled = false;
                textDate.Text = "";
            }
            else
            {
                lblErrorMsg.Style.Add("display", "block");
                lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }

    /// <summary>
    /// Puts a purchase's TotalAmount into textamount. No row leaves the box as it was, and any
    /// exception is ignored.
    /// </summary>
    private void GetPuchaseAmount(int ID)
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable hshIn = new Hashtable();
            DataTable dt = new DataTable();
            hshIn.Add("Identity", "GetAmount");
            hshIn.Add("ID", ID);
            dt = ws.GetTable("USP_stkPurchase", hshIn);
            if (dt.Rows.Count > 0)
            {
                textamount.Text = dt.Rows[0]["TotalAmount"].ToString();
            }
        }
        catch (Exception)
        {
        }
    }
    /// <summary>
    /// Loads one purchase for editing. Table 0 feeds the details grid and the first row of table 1
    /// fills the header fields. Nothing changes unless table 0 has rows.
    /// </summary>
    private void GetData(int ID)
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable hshIn = new Hashtable();
            DataSet ds = new DataSet();
            hshIn.Add("Identity", "GetData");
            hshIn.Add("ID", ID);
            // The item drop-down's current value is sent too. At the "Select" placeholder it is 0.
            hshIn.Add("ItemID", Convert.ToInt32(ddlItemG.SelectedValue));
            ds = ws.GetDataset("USP_stkPurchase", hshIn);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Switching the button text to "Update" is what routes the next btnSave_Click to
                // the update branch.
                btnSave.Text = "Update";
                grdPurchaseDetails.DataSource = ds;
                grdPurchaseDetails.DataBind();
                ddlVendor.SelectedValue = ds.Tables[1].Rows[0]["VendorID"].ToString();
                txtBillDate.Text = (ds.Tables[1].Rows[0]["BillDate"]).ToString();
                txtBillNo.Text = ds.Tables[1].Rows[0]["BillNo"].ToString();
                txtReceiveDate.Text = (ds.Tables[1].Rows[0]["RecdDate"]).ToString();
                txtPurchaseQty.Text = ds.Tables[1].Rows[0]["PurchaseQty"].ToString();
                lblPurchaseID.Text = ds.Tables[1].Rows[0]["PurchaseID"].ToString();
                txtPurchaseAmount.Text = ds.Tables[1].Rows[0]["TotalAmount"].ToString();
                txtRemarks.Text = ds.Tables[1].Rows[0]["Remarks"].ToString();
                // Line entry is locked so no lines are added to a loaded purchase. clear()
                // re-enables these controls.
                ddlItemG.Enabled = false;
                TxtQtyG.Enabled = false;
                txtRateG.Enabled = false;
                btnAdd.Enabled = false;

            }
        }
        catch (Exception ec)
        {
            // Errors are only written to the console, so a failed load leaves the popup open with
            // whatever values it held.
            Console.WriteLine(ec);
        }
    }

    /// <summary>
    /// Totals the details grid into the header: the quantity sum goes to txtPurchaseQty, the amount
    /// sum to txtPurchaseAmount, and the rate sum to lblPurchaseRate. For example, lines of 2 @ 50
    /// = 100 and 3 @ 20 = 60 give quantity 5, amount 160 and rate 70.
    /// </summary>
    private void AddQty()
    { 
        int Qty = 0;
        int Amount = 0; int rate = 0;
        foreach (GridViewRow row in grdPurchaseDetails.Rows)
        {
            var qty = (Label)grdPurchaseDetails.Rows[row.RowIndex].Cells[0].FindControl("lblQty");
            var amount = (Label)grdPurchaseDetails.Rows[row.RowIndex].Cells[0].FindControl("lblAmount");
            var rte = (Label)grdPurchaseDetails.Rows[row.RowIndex].Cells[0].FindControl("lblRate");
            // Rows with an empty quantity label are skipped. Non-integer text in any of the three
            // labels throws FormatException.
            if (qty.Text != "" && qty.Text != null)
            {
                Qty = Qty + Convert.ToInt32(qty.Text);
                Amount = Amount + Convert.ToInt32(amount.Text);
                rate = rate + Convert.ToInt32(rte.Text);
            }
        }
        txtPurchaseQty.Text = Qty.ToString();
        txtPurchaseAmount.Text = Amount.ToString();
        lblPurchaseRate.Text = rate.ToString();
    }

    /// <summary>
    /// Recomputes each line's amount as quantity × rate and writes it into that row's lblAmount, so
    /// 4 × 25 shows 100. Only the label changes, not the DataTable behind the grid, so this must
    /// rerun after every bind.
    /// </summary>
    private void GetAmount()
    {               
        foreach (GridViewRow row in grdPurchaseDetails.Rows)
        {
            var qty = (Label)grdPurchaseDetails.Rows[row.RowIndex].Cells[0].FindControl("lblQty");
            var Rate = (Label)grdPurchaseDetails.Rows[row.RowIndex].Cells[0].FindControl("lblRate");
            if (qty.Text!="" && qty.Text!=null)
            {
                int lineAmount = Convert.ToInt32(qty.Text) * Convert.ToInt32(Rate.Text);
                var Netamount = (Label)grdPurchaseDetails.Rows[row.RowIndex].Cells[0].FindControl("lblAmount");
                Netamount.Text = lineAmount.ToString();
            }
        }
    }

    /// <summary>
    /// Fills the bank drop-down from the shared master-data procedure with TableName "Bank", with a
    /// "Select"/0 placeholder first. A failure shows its message in lblMsg.
    /// </summary>
    private void BindBank()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable hshIn = new Hashtable();
            DataTable dt = new DataTable();
            hshIn.Add("Identity", "mstBindDD");
            hshIn.Add("TableName", "Bank");
            dt = ws.GetTable("Usp_MasterBindData", hshIn);
            DataRow AddRow = dt.NewRow();
            AddRow["FullName"] = "Select";
            AddRow["ID"] = "0";
            // The placeholder's "0" is the value radiocash_CheckedChanged selects to clear a bank
            // choice.
            dt.Rows.InsertAt(AddRow, 0);
            ddlbankList.DataSource = dt;
            ddlbankList.DataTextField = "FullName";
            ddlbankList.DataValueField = "ID";
            ddlbankList.DataBind();
            ws = null;
            hshIn = null;
            dt = null;
        }
        catch (Exception ec)
        {
            lblMsg.Text = ec.Message;
        }
    }

    /// <summary>
    /// A new search always starts at page 1. Clearing txtPageNo makes bindMainGrd use
    /// ViewState["PageNumber"] instead of a stale typed page.
    /// </summary>
    protected void ImgSearch_Click(object sender, ImageClickEventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;

        lblBillSearch.Style.Add("display", "none");
        lblBillSearch.Text = string.Empty;
        bindMainGrd();
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
    }

    /// <summary>
    /// Opens the entry popup in add mode when UADD is "True". It drops any pending lines and resets
    /// the form through clear(), which also sets both dates to today.
    /// </summary>
    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        if (ViewState["UADD"].ToString() == "True")
        {
            lblBillSearch.Style.Add("display", "none");
            lblErrorMsg.Style.Add("display", "none");
            lblMsg.Style.Add("display", "none");
            ViewState["Purcahse"] = null;
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            txtReceiveDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
            txtBillDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
            clear();
        }
        else
        {
            lblErrorMsg.Style.Add("Display", "block");
            lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied..</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }

    /// <summary>
    /// Closing the entry popup discards pending lines and resets the form, so reopening starts
    /// empty.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        ViewState["Purcahse"] = null;
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        clear();
    }

    /// <summary>
    /// Resets the form through clear() without closing the popup.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        clear();
    }

    /// <summary>
    /// Returns the entry form to a blank "Save" state. It empties every field and the details grid,
    /// drops the pending ViewState table and re-enables the line-entry controls that GetData
    /// disables. A SelectedIndex of -1 clears the drop-down selections.
    /// </summary>
    private void clear()
    {
        btnSave.Text = "Save";
        lblErrorMsg.Text = string.Empty;
       lblErrorMsg.Style.Add("display", "none");
       lblMsg.Text = string.Empty;      
        txtReceiveDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
        txtBillDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
        txtBillNo.Text = string.Empty;
        ddlVendor.SelectedIndex = -1;
        txtPurchaseQty.Text = string.Empty;
        txtPurchaseAmount.Text = string.Empty;
        txtRemarks.Text = string.Empty;
        TxtQtyG.Text = string.Empty;
        txtRateG.Text = string.Empty;
        ddlItemG.SelectedIndex = -1;
        lblMsg.Text = string.Empty;
        lblMsg.Style.Add("display", "none");
        grdPurchaseDetails.DataSource = null;
        grdPurchaseDetails.DataBind();
        ViewState["Purcahse"] = null;
        ddlItemG.Enabled = true;
        TxtQtyG.Enabled = true;
        txtRateG.Enabled = true;
        btnAdd.Enabled = true;
    }
    /// <summary>
    /// Moves back one page. The page number never goes below 1, so at page 1 nothing is rebound.
    /// </summary>
    protected void btnPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblMsg.Text = string.Empty;
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        try
        {
            // The typed page box is cleared so bindMainGrd follows the decremented ViewState
            // value.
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
    /// Advances one page when the record count divided by the current page number, rounded up, is
    /// above 10. For example, 35 records on page 3 give 11.67, rounded to 12, so it advances. On
    /// page 4 they give 8.75, rounded to 9, so it stays.
    /// </summary>
    protected void btnNext_Click(object sender, ImageClickEventArgs e)
    {
        lblMsg.Text = string.Empty;
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        txtPageNo.Text = string.Empty;
        double result = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
        double res = Math.Ceiling(result);
        if (res > 10)
        {
            ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
            bindMainGrd();
        }
    }
    /// <summary>
    /// Jumps to a typed page when it parses as a non-zero integer and is within the page count. The
    /// count assumes 10 rows per page, so 35 records give 4 pages. A request for page 5 is ignored
    /// without a message.
    /// </summary>
    protected void btnGrdGO_Click(object sender, EventArgs e)
    {
        lblErrorMsg.Text = string.Empty;
        lblErrorMsg.Style.Add("display", "block");
        int goPage;
        if ((txtPageNo.Text != null) && (txtPageNo.Text != string.Empty) && (txtPageNo.Text != "") && (txtPageNo.Text != "0") && int.TryParse(txtPageNo.Text.Trim(), out goPage))
        {
            double result = Convert.ToDouble(ViewState["CountRecord"]) / 10;
            double res = Math.Ceiling(result);
            if (res >= goPage)
            {
                ViewState["PageNumber"] = goPage;
                bindMainGrd();
            }
        }
        else
        {
            // Blank, "0" or non-numeric input shows this popup instead.
            lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }

    /// <summary>
    /// Shows a message as a browser alert and hides both message labels. JavaScriptStringEncode
    /// escapes quotes and line breaks so the text can sit inside the single-quoted JavaScript
    /// string.
    /// </summary>
    private void ShowMessage(string msg)
    {
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        string message = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        // The script is registered under the key "Confirmation", so only the first call with this
        // key in a request takes effect. The final true wraps it in script tags.
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", message, true);
    }

    /// <summary>
    /// Opens the purchase receipt report by redirecting with the current lblPurchaseID and vendor
    /// value in the query string. Both are empty or 0 until a purchase is saved or loaded.
    /// </summary>
    protected void btnPrint_Click(object sender, EventArgs e)
    {
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        string LocalPath;
        string AbsolutePath = HttpContext.Current.Request.Url.Authority;
        LocalPath = "~/elsaTec/ReportViewer.aspx?value=PurchaseReceipt" + "&PurchaseID=" + lblPurchaseID.Text + "&VendorID=" + ddlVendor.SelectedValue;
        // Passing false lets the rest of the page lifecycle continue instead of ending the
        // response at this call.
        Response.Redirect(LocalPath, false);
    }
    public object purcpay { get; set; }
    /// <summary>
    /// Hides the payment popup and its overlay.
    /// </summary>
    protected void ImgbtnClose_Click(object sender, ImageClickEventArgs e)
    {
        div2.Style.Add("display", "none");
        fade2.Style.Add("display", "none");
    }
    /// <summary>
    /// Records a payment against the purchase whose ID is in hddID. Validatepayment must first
    /// confirm the amount fits the remaining balance. The button must read "Pay" and UADD must be
    /// "True". Exceptions are caught and ignored, so a failure shows no message.
    /// </summary>
    protected void btnpayment_Click(object sender, EventArgs e)
    {
        lblMsg1.Text = "";
        if (Validatepayment())
        {
        try
        {
            if (btnpayment.Text == "Pay" && ViewState["UADD"].ToString() == "True")
            {
                WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
                Hashtable hshIn = new Hashtable();
                hshIn.Add("FY", Session["FY"].ToString());
                hshIn.Add("paymentDate", txtpaymentdate.Text.Trim());
                hshIn.Add("paymentAmount", Convert.ToInt32(textamount.Text.Trim()));
                // Exactly one mode key is added when one radio is checked. With neither checked,
                // PaymentMode is not sent, and the two branches never both add the same key.
                if (radioBank.Checked)
                {
                    hshIn.Add("PaymentMode", "Bank");
                }
                if (radiocash.Checked)
                {
                    hshIn.Add("PaymentMode", "Cash");
                }
                // Bank, cheque date and instrument number are sent even in cash mode, when
                // radiocash_CheckedChanged has reset them to "0" and empty.
                hshIn.Add("BankName", ddlbankList.SelectedValue);
                hshIn.Add("ChequeDate", textDate.Text.Trim());
                hshIn.Add("InstNo", instNo.Text.Trim());
                hshIn.Add("Remarks", textRemark.Text.Trim());
                hshIn.Add("UserID", Session["UserID"].ToString());
                hshIn.Add("ID", hddID.Value);
                hshIn.Add("Identity", "StkPayment");
                // A positive affected-row count shows success and rebinds the list so the paid
                // figures refresh.
                int res = ws.GetExecuteQuery("USP_stkPurchase", hshIn);
                if (res > 0)
                {
                    lblMsg1.Style.Add("display", "block");
                    lblMsg1.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    bindMainGrd();
                }
                else
                {
                    lblMsg1.Style.Add("display", "block");
                    lblMsg1.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Saved !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                hshIn = null;
                ws = null;
            }
        }
        catch (Exception)
        {
        }
    }
    }
    /// <summary>
    /// Returns true when the entered amount plus what is already paid does not exceed the purchase
    /// total from the "calc" branch. For example, a total of 1000 with 600 paid accepts 400 but
    /// rejects 500 (1100 &gt; 1000) with an alert.
    /// </summary>
    private bool Validatepayment()
    {
        try
        {
            int amt = 0;
            int total = 0;
            int totpaid = 0;
            amt = Convert.ToInt32(textamount.Text);
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable hshIn = new Hashtable();
            DataTable dt = new DataTable();
            hshIn.Add("Identity", "calc");
            hshIn.Add("ID", hddID.Value);
            dt = ws.GetTable("USP_stkPurchase", hshIn);
            // If no row comes back, total and paid stay 0, so any positive amount is rejected and
            // only 0 passes.
            if (dt.Rows.Count > 0)
            {
                total = Convert.ToInt32(dt.Rows[0]["TotalAmount"]);
                totpaid = Convert.ToInt32(dt.Rows[0]["paidAmount"]);
            }
            if (total == (totpaid + amt))
            {
                return true;
            }
            else if (total > (totpaid + amt))
            {
                return true;
            }
            else if (total < (totpaid + amt))
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('Incorrect Amount')", true);
                return false;
            }
            else
            {
                return false;
            }
        }
        catch (Exception)
        {
            // A non-integer amount or a service failure returns false without any message.
            return false;
        }
    }
    /// <summary>
    /// Cash mode disables and clears the bank fields. Selecting "0" relies on the "Select"
    /// placeholder that BindBank inserts.
    /// </summary>
    protected void radiocash_CheckedChanged(object sender, EventArgs e)
    {
        ddlbankList.Enabled = false;
        textDate.Enabled = false;
        instNo.Enabled = false;
        lblMsg1.Text = "";
        ddlbankList.SelectedValue = "0";
        textDate.Text = "";
    }
    /// <summary>
    /// Bank mode only re-enables the bank fields and keeps their previous values.
    /// </summary>
    protected void radioBank_CheckedChanged(object sender, EventArgs e)
    {
        ddlbankList.Enabled = true;
        textDate.Enabled = true;
        instNo.Enabled = true;
        lblMsg1.Text = "";

    }
    /// <summary>
    /// Hides the payment popup without saving.
    /// </summary>
    protected void btncancel_Click(object sender, EventArgs e)
    {
        div2.Style.Add("display", "none");
        fade2.Style.Add("display", "none");
    }
    /// <summary>
    /// Adds each data row's total and paid amounts to the page-level running sums and writes them
    /// to the summary labels after every row. On the bindMainGrd path, the table 1 values written
    /// after DataBind replace them.
    /// </summary>
    protected void grdPurchaseMain_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Label lbltotalamount = (Label)e.Row.FindControl("lbltotalamount");
            if (!object.Equals(lbltotalamount, null) && !string.IsNullOrEmpty(lbltotalamount.Text))
            {
                // Non-integer label text throws here and ends the bind with an exception.
                totalamount += Convert.ToInt32(lbltotalamount.Text);
            }
            Label lblpaidamount = (Label)e.Row.FindControl("lblpaidamount");
            if (!object.Equals(lblpaidamount, null) && !string.IsNullOrEmpty(lblpaidamount.Text))
            {
                totalpaid += Convert.ToInt32(lblpaidamount.Text);
            }
        }
        lbltotalpurchAmt.Text = totalamount.ToString();
        lbltoalPaid.Text = totalpaid.ToString();
    }
    /// <summary>
    /// These sums start at 0 on each request because the page object is recreated per request. They
    /// only accumulate across rows within one bind.
    /// </summary>
    int totalamount = 0;
    int totalpaid = 0;
    /// <summary>
    /// Removes a pending line by the Guid passed as the command argument. It then rebinds,
    /// recomputes the amounts and totals in the same order as btnAdd_Click, and stores the table
    /// back in ViewState. An argument that is not a Guid makes Guid.Parse throw.
    /// </summary>
    protected void grdPurchaseDetails_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "DeleteRow")
        {
            Guid ID = Guid.Parse(e.CommandArgument.ToString());
            DataTable dt = new DataTable();
            if (ViewState["Purcahse"] != null)
            {
                for (int i = 0; i < 1; i++)
                {
                    dt = (DataTable)ViewState["Purcahse"];
                    EnumerableRowCollection<DataRow> query = from row in dt.AsEnumerable()
                                                             where row.Field<Guid>("ID") == ID
                                                             select row;

                    // When no row has the Guid, nothing is removed, rebound or stored.
                    DataRow newDr = query.FirstOrDefault();
                    if (dt.Rows.Count > 0 && newDr != null)
                    {
                        dt.Rows.Remove(newDr);
                        grdPurchaseDetails.DataSource = dt;
                        grdPurchaseDetails.DataBind();
                        GetAmount();
                        AddQty();
                        ViewState["Purcahse"] = dt;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Only reads the row index. Line removal is done by grdPurchaseDetails_RowCommand.
    /// </summary>
    protected void grdPurchaseDetails_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        int listIndex = e.RowIndex;
    }
    /// <summary>
    /// Enables a line's delete button only when hiddendelete is "A", which btnAdd_Click sets. Lines
    /// loaded for editing, marked "U", cannot be removed from the grid.
    /// </summary>
    protected void grdPurchaseDetails_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            ImageButton ImgbtnDelete = (ImageButton)e.Row.FindControl("ImgbtnDelete");
            string Tpe = hiddendelete.Value.ToString();
            if (ImgbtnDelete != null)
            {
                if (Tpe == "A")
                {
                    ImgbtnDelete.Enabled = true;
                }
                else
                {
                    ImgbtnDelete.Enabled = false;
                }
            }

        }
    }
}
