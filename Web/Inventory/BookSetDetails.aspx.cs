/*
 * Lets a signed-in user pick a book set, see the items already linked to it with each item's set
 * quantity, rate and amount, pull in items from checked categories, and save or delete those
 * links. All data goes through the SmsServicesClient web service: a Hashtable of named parameters
 * is sent with a stored procedure name, and its Identity (or identity) entry picks the operation
 * inside that procedure. On the first request, Page_Load stores the UADD, UDELETE, UEDIT, UPRINT
 * and UVIEW flags in ViewState. The submit, delete and print handlers read those flags on
 * postbacks. The footer totals under the item grid are rebuilt from the grid rows by AddQty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;

public partial class Inventory_BookSetDetails : System.Web.UI.Page
{
    /// <summary>
    /// Comma-separated category keys built up by btnMove_Click. A new page instance serves each
    /// request, so this starts empty on every postback and keeps nothing between clicks.
    /// </summary>
    private string IsCheckedClassesVal = string.Empty;

    protected void Page_Load(object sender, EventArgs e)
    {

        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {

                ViewState["PageNumber"] = 1;
                // ToUpper makes the match case-insensitive, so "admin" and "Admin" both match. A
                // user type that is neither ADMIN nor USER sets no flags and binds nothing.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    // Admins get every right without asking the permission service.
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    BindBookSet();
                    BindgrdItemCategory();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // CheckPermission sets UVIEW to "False" if the service call throws.
                    CheckPermission();
                    // UVIEW holds whatever text the procedure returned, so only the exact string
                    // "True" shows the content.
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        BindBookSet();
                        BindgrdItemCategory();
                    }
                    else
                    {
                        AllContent.Visible = false;
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
            }
        }
        else
        {
            // Passing true calls Response.End, so no event handler runs after the redirect is
            // queued.
            Response.Redirect("~/Login.aspx", true);
        }
    }
    /// <summary>
    /// Asks USP_login, through the CheckPermission identity, for the rights of the session's user
    /// on the BookSetDetails menu. The first returned row's UADD to UVIEW columns are copied into
    /// ViewState as strings. If no row comes back, every right is denied.
    /// </summary>
    private void CheckPermission()
    {

        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();
            HshIn.Add("Identity", "CheckPermission");
            HshIn.Add("UserName", Session["UserName"]);
            HshIn.Add("Password", Session["Password"]);
            HshIn.Add("MenuName", "BookSetDetails");
            dt = ws.GetTable("USP_login", HshIn);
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
            ws = null;
            HshIn = null;
            dt = null;
        }
        catch (Exception ex)

        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Fills ddlBookSet from USP_stkMstBookSet and puts a placeholder row at index 0 with text
    /// Select and value 0. Index 0 therefore means no set is chosen, which btnMove_Click checks.
    /// The returned table must have BookSetName and ID columns, or filling the new row throws and
    /// lblMsg shows the message.
    /// </summary>
    private void BindBookSet()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();
            HshIn.Add("identity", "BindBookSet");
            dt = ws.GetTable("USP_stkMstBookSet", HshIn);
            DataRow row = dt.NewRow();
            row["BookSetName"] = "Select";
            row["ID"] = 0;
            dt.Rows.InsertAt(row, 0);
            ddlBookSet.DataSource = dt;
            ddlBookSet.DataTextField = "BookSetName";
            ddlBookSet.DataValueField = "ID";
            ddlBookSet.DataBind();
            ws = null;
            HshIn = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblMsg.Text = ex.Message;
        }

    }
    /// <summary>
    /// Binds the category grid from USP_stkMstItem with identity BindCategory1. An empty result
    /// binds null, so the grid shows its empty state instead of old rows.
    /// </summary>
    private void BindgrdItemCategory()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();
            HshIn.Add("Identity", "BindCategory1");
            dt = ws.GetTable("USP_stkMstItem", HshIn);
            if (dt.Rows.Count > 0)
            {
                grdItemCategory.DataSource = dt;
                grdItemCategory.DataBind();
            }
            else
            {
                grdItemCategory.DataSource = null;
                grdItemCategory.DataBind();
            }
            ws = null;
            HshIn = null;
            dt = null;

        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Loads the items already linked to the selected set (identity BindPromotedItem) into
    /// grdBookSetItem, then recomputes the footer totals. The Select placeholder converts to
    /// BookSetID 0. lblItemSum shows the number of rows returned, so three linked items display 3.
    /// </summary>
    private void BindgrdBookSetItem()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();
            HshIn.Add("Identity", "BindPromotedItem");
            HshIn.Add("BookSetID", Convert.ToInt32(ddlBookSet.SelectedValue));
            dt = ws.GetTable("USP_stkMstBookSet", HshIn);
            if (dt.Rows.Count > 0)
            {
                grdBookSetItem.DataSource = dt;
                grdBookSetItem.DataBind();
                // AddQty reads the freshly bound rows, so it must run after DataBind.
                AddQty();
            }
            else
            {
                grdBookSetItem.DataSource = null;
                grdBookSetItem.DataBind();
                AddQty();
            }
            lblItemSum.Text = dt.Rows.Count.ToString();
            ws = null;
            HshIn = null;
            dt = null;

        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Adds each row's set quantity and displayed amount into the two footer labels. For example,
    /// rows with quantities 2 and 3 and amounts 50 and 90 give 5 and 140.
    /// </summary>
    private void AddQty()
    {
        int Qty = 0;
        int Amount = 0;
        foreach (GridViewRow grdItem in grdBookSetItem.Rows)
        {
            TextBox txtSetQty = (TextBox)grdBookSetItem.Rows[grdItem.RowIndex].Cells[0].FindControl("txtSetQty");
            Label lblAmount = (Label)grdBookSetItem.Rows[grdItem.RowIndex].Cells[0].FindControl("lblAmount");
            int SetQty;
            if (txtSetQty.Text != "" && txtSetQty.Text != null && int.TryParse(txtSetQty.Text, out SetQty))
            {
                // The amount is summed only for rows whose quantity is a whole number. Rows with an
                // empty or non-numeric quantity add nothing to either total.
                Qty = Qty + SetQty;
                // The amount label is parsed with Convert.ToInt32, so this relies on it holding
                // whole-number text.
                Amount = Amount + Convert.ToInt32(lblAmount.Text);
            }

        }
        lblSetQtySum.Text = Qty.ToString();
        lblAmountTotal.Text = Amount.ToString();

    }
    /// <summary>
    /// Sets every row's amount to quantity times rate; quantity 4 at rate 25 gives 100. Rows with
    /// an empty quantity are passed over, and both values are parsed with Convert.ToInt32, so they
    /// must hold whole-number text.
    /// </summary>
    private void GetAmount()
    {
        foreach (GridViewRow grdItem in grdBookSetItem.Rows)
        {
            TextBox txtSetQty = (TextBox)grdBookSetItem.Rows[grdItem.RowIndex].Cells[0].FindControl("txtSetQty");
            Label lblRate = (Label)grdBookSetItem.Rows[grdItem.RowIndex].Cells[0].FindControl("lblRate");
            if (txtSetQty.Text != "" && txtSetQty.Text != null)
            {
                int Result = Convert.ToInt32(txtSetQty.Text) * Convert.ToInt32(lblRate.Text);
                Label lblAmount = (Label)grdBookSetItem.Rows[grdItem.RowIndex].Cells[0].FindControl("lblAmount");
                lblAmount.Text = Result.ToString();
            }
        }
    }
    /// <summary>
    /// Runs on the postback raised when a quantity box in grdBookSetItem changes. It finds the
    /// sender's own row, sets that row's amount to quantity times rate, and refreshes the footer
    /// totals.
    /// </summary>
    protected void txtSetQty_TextChanged(object sender, EventArgs e)
    {
        foreach (GridViewRow row in grdBookSetItem.Rows)
        {
            TextBox txtbox = (TextBox)sender;
            // The box sits in a table cell whose parent is the GridViewRow. Wrapping the box in
            // another container in the markup would break this cast.
            GridViewRow gvrow = (GridViewRow)txtbox.Parent.Parent;
            TextBox txtSetQty = (TextBox)gvrow.Cells[0].FindControl("txtSetQty");
            Label lblRate = (Label)gvrow.Cells[0].FindControl("lblRate");
            int SetQty;
            if (txtSetQty != null && lblRate != null && int.TryParse(txtSetQty.Text, out SetQty))
            {
                // A blank or non-numeric quantity leaves the row's amount as it is; AddQty leaves
                // that row out of the totals.
                int Result = SetQty * Convert.ToInt32(lblRate.Text);
                Label lblAmount = (Label)gvrow.Cells[0].FindControl("lblAmount");
                lblAmount.Text = Result.ToString();
            }

            // Puts focus back on the edited box after the postback so the user can keep typing.
            txtbox.Focus();
            AddQty();
        }


    }
    /// <summary>
    /// Switching sets clears the message and the footer labels and unticks every category box,
    /// including the header select-all box. The old category choice therefore does not carry over
    /// into a Move for the new set.
    /// </summary>
    protected void ddlBookSet_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblMsg.Text = string.Empty;
        lblMsg.Style.Add("display", "none");
        lblNo.Text = "Item";
        lblItemSum.Text = "0";
        lblSetQtySum.Text = "0";
        lblTotal.Text = "Total";
        lblAmountTotal.Text = "0";
        foreach (GridViewRow gridrow in grdItemCategory.Rows)
        {
            CheckBox chkChildItem = (CheckBox)gridrow.FindControl("chkChildItem");
            if (chkChildItem.Checked)
            {
                chkChildItem.Checked = false;
            }
        }
        CheckBox chkParentItem = (CheckBox)grdItemCategory.HeaderRow.FindControl("chkParentItem");
        if (chkParentItem.Checked)
        {
            chkParentItem.Checked = false;
        }
        BindgrdBookSetItem();

    }
    /// <summary>
    /// Replaces the right-hand grid with the items of the checked categories. The checked rows'
    /// keys are joined with commas and sent as CategoryID to USP_stkMstItem with identity
    /// BindItemCategory; checked keys 4 and 9 give "4,9". AddQty is not called here, so the footer
    /// keeps its previous values until a quantity changes.
    /// </summary>
    protected void btnMove_Click(object sender, EventArgs e)
    {
        lblMsg.Style.Add("display", "none");
        // Index 0 is the Select placeholder added by BindBookSet, so nothing happens until a real
        // set is chosen.
        if (ddlBookSet.SelectedIndex.ToString() != "0")
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();
            HshIn.Add("Identity", "BindItemCategory");
            foreach (GridViewRow gridrow in grdItemCategory.Rows)
            {
                CheckBox chkChildItem = (CheckBox)gridrow.FindControl("chkChildItem");
                if (chkChildItem.Checked)
                {
                    // Values[0] is the first DataKeyNames field of the category grid, taken as the
                    // category key.
                    IsCheckedClassesVal = IsCheckedClassesVal + grdItemCategory.DataKeys[gridrow.RowIndex].Values[0].ToString() + ',';
                }
            }
            if (IsCheckedClassesVal != "")
            {
                // Cuts the trailing comma, so "4,9," becomes "4,9". If no box is checked the
                // string stays empty, and an empty CategoryID is sent.
                IsCheckedClassesVal = IsCheckedClassesVal.Remove(IsCheckedClassesVal.LastIndexOf(','));
            }
            HshIn.Add("CategoryID", IsCheckedClassesVal);
            dt = ws.GetTable("USP_stkMstItem", HshIn);
            if (dt.Rows.Count > 0)
            {
                grdBookSetItem.DataSource = dt;
                grdBookSetItem.DataBind();

            }
            else
            {
                grdBookSetItem.DataSource = null;
                grdBookSetItem.DataBind();
            }

        }
    }

    /// <summary>
    /// For each row whose quantity is neither empty nor exactly "0", makes one InsertSetDetails
    /// call that links the row's ItemID to the selected BookSetID, with SaleQty passed as the typed
    /// text. Positive results are added into Count. Success is reported when at least one call
    /// returned a positive count, and the grid is then reloaded from the database.
    /// </summary>
    protected void btnSubmit_Click(object sender, EventArgs e)
    {


        if (ViewState["UADD"].ToString() == "True")
        {
            lblMsg.Style.Add("display", "block");
            int Result = 0;
            int Count = 0;
            foreach (GridViewRow gridrow in grdBookSetItem.Rows)
            {

                TextBox txtSaleQty = (TextBox)gridrow.FindControl("txtSetQty");
                if (txtSaleQty.Text != null && txtSaleQty.Text != "" && txtSaleQty.Text != "0")
                {
                    WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
                    Hashtable HshIn = new Hashtable();
                    HshIn.Add("BookSetID", Convert.ToInt32(ddlBookSet.SelectedValue));

                    // Values[0] must be the item key, so the grid's DataKeyNames has to list it
                    // first.
                    HshIn.Add("ItemID", Convert.ToInt32(grdBookSetItem.DataKeys[gridrow.RowIndex].Values[0].ToString()));

                    TextBox txtQty = (TextBox)gridrow.FindControl("txtSetQty");
                    if (txtQty.Text != null && txtQty.Text != "")
                    {
                        HshIn.Add("SaleQty", txtQty.Text);
                    }
                    HshIn.Add("Identity", "InsertSetDetails");
                    Result = ws.GetExecuteQuery("USP_stkMstBookSet", HshIn);
                    ws = null;
                    HshIn = null;
                    if (Result > 0)
                    {
                        Count = Count + Result;
                    }
                }
            }
            if (Count > 0)
            {
                BindgrdBookSetItem();
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            else
            {
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Saved !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        else
        {
            lblMsg.Style.Add("display", "block");
            lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied....</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    /// <summary>
    /// Sends one DeleteBookDetails call for each row whose chkChildTo box is ticked. Each call
    /// overwrites Result, so the success or failure message follows the last ticked row's outcome.
    /// If nothing is ticked, Result stays 0, so "Record Not Deleted" is set and the alert is raised
    /// as well.
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        try
        {
            if (ViewState["UDELETE"].ToString() == "True")
            {
                lblMsg.Style.Add("display", "block");
                bool IsChecked = false;
                int Result = 0;
                foreach (GridViewRow gridrow in grdBookSetItem.Rows)
                {
                    CheckBox chkChildTo = (CheckBox)gridrow.FindControl("chkChildTo");
                    if (chkChildTo.Checked)
                    {
                        IsChecked = true;

                        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
                        Hashtable HshIn = new Hashtable();
                        HshIn.Add("Identity", "DeleteBookDetails");
                        HshIn.Add("ItemID", Convert.ToInt32(grdBookSetItem.DataKeys[gridrow.RowIndex].Values[0].ToString()));
                        HshIn.Add("BookSetID", Convert.ToInt32(ddlBookSet.SelectedValue));
                        Result = ws.GetExecuteQuery("USP_stkMstBookSet", HshIn);
                        ws = null;
                        HshIn = null;

                    }
                }
                if (Result > 0)
                {
                    BindgrdBookSetItem();
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                else
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Deleted</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }

                // This alert is added on top of the label message set above, not in its place.
                if (IsChecked == false)
                {

                    ShowMessage("Atleast one Item of right side grid  must be selected");
                }

            }
            else
            {
                lblMsg.Style.Add("display", "block");
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblMsg.Text = ex.Message;
        }

    }
    /// <summary>
    /// Reset returns the page to its just-loaded state without calling the service.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        clear();
    }
    /// <summary>
    /// Empties the item grid, clears the set selection, resets the footer labels and unticks all
    /// category boxes. With SelectedIndex at -1 the drop-down has no selected item, so the browser
    /// shows its first entry, the Select placeholder.
    /// </summary>
    private void clear()
    {
        lblMsg.Text = string.Empty;
        lblMsg.Style.Add("display", "none");

        grdBookSetItem.DataSource = null;
        grdBookSetItem.DataBind();
        ddlBookSet.SelectedIndex = -1;
        lblNo.Text = "Item";
        lblItemSum.Text = "0";
        lblSetQtySum.Text = "0";
        lblTotal.Text = "Total";
        lblAmountTotal.Text = "0";
        foreach (GridViewRow gridrow in grdItemCategory.Rows)
        {
            CheckBox chkChildItem = (CheckBox)gridrow.FindControl("chkChildItem");
            if (chkChildItem.Checked)
            {
                chkChildItem.Checked = false;
            }
        }
        CheckBox chkParentItem = (CheckBox)grdItemCategory.HeaderRow.FindControl("chkParentItem");
        if (chkParentItem.Checked)
        {
            chkParentItem.Checked = false;
        }

    }
    /// <summary>
    /// Shows msg in a browser alert by registering a startup script through ScriptManager, which
    /// also runs after partial postbacks. JavaScriptStringEncode escapes quotes, so a message
    /// containing an apostrophe cannot end the script's string literal. The key is fixed, so if a
    /// second message is registered in the same request, only the first one is shown.
    /// </summary>
    private void ShowMessage(string msg)
    {
        String csname1 = "Confirmation";
        String script = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, GetType(), csname1, script, true);
        return;
    }
    /// <summary>
    /// Redirects to the report viewer for the selected set, passing the report name BookSetList,
    /// the BookSetID and Excel=FALSE in the query string. Passing false lets the request finish
    /// normally instead of ending the response at once.
    /// </summary>
    protected void btnPrint_Click(object sender, EventArgs e)
    {
        if (ViewState["UPRINT"].ToString() == "True")
        {
            string Excel = "FALSE";
            string Host = HttpContext.Current.Request.Url.Authority;
            Response.Redirect("~/elsaTec/ReportViewer.aspx?value=BookSetList" + "&BookSetID=" + ddlBookSet.SelectedValue + "&Excel=" + Excel, false);
        }
        else
        {
            lblMsg.Style.Add("display", "block");
            lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }


    }
}
