/*
 * Manages the fee-head master list: on first load it works out the user's add, edit, delete, print
 * and view rights, fills the branch lists and shows a paged grid of fee heads. Every read and
 * write goes through SmsServicesClient with a Hashtable of parameters, and its "Identity" entry
 * picks the operation inside a stored procedure, mostly USP_mstFeeHeader. The rights are kept in
 * ViewState as text and checked again in the add, save and delete handlers. One popup serves both
 * add and edit: the save button's text and ViewState["ID"] decide whether btnSave_Click inserts or
 * updates. Paging state lives in ViewState["PageNumber"] and ViewState["CountRecord"], which
 * bindGridHeaderFee and the navigation handlers share.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Masters_FeeHeaderName : System.Web.UI.Page
{
    /// <summary>
    /// Filled by GetInstututionType and read only during the first load, in Page_Load. It starts
    /// empty on every request because each request builds a new page instance.
    /// </summary>
    string Branchtype = string.Empty;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            if (IsPostBack)
            {
            }
            else
            {
                // Set only on the first load. Later postbacks keep the page number in ViewState,
                // and the paging handlers change it there.
                ViewState["PageNumber"] = 1;
                // An admin starts with every right. Only when the branch type is "College" are
                // these rights replaced by the stored "Fee Head" rights, so an admin of any other
                // branch type keeps all of them.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    GetInstututionType();
                    if (Branchtype == "College")
                    {
                        CheckPermission();
                    }
                    // BindBranch must run before bindGridHeaderFee, because the grid query reads
                    // ddlSerachBranch.SelectedValue. After DataBind, that value is the first
                    // branch in the list.
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        BindBranch();
                        bindGridHeaderFee();
                        // FindByText returns null when no item reads "No", so both lists must
                        // contain that item or this line throws.
                        ddlOptional.Items.FindByText("No").Selected = true;
                        ddlShowInReceipt.Items.FindByText("No").Selected = true;
                    }
                    else
                    {
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!  </h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        BindBranch();
                        bindGridHeaderFee();
                        ddlOptional.Items.FindByText("No").Selected = true;
                        ddlShowInReceipt.Items.FindByText("No").Selected = true;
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
            // Passing true ends the response here, so no postback event handler runs after the
            // redirect.
            Response.Redirect("~/Login.aspx", true);
        }
    }
    /// <summary>
    /// Reads the branch type from the first row that USP_masterBindData returns for
    /// "GetBranchType". With no rows, Branchtype stays empty, and that never equals "College".
    /// </summary>
    protected void GetInstututionType()
    {
        Branchtype = string.Empty;
        WebService.SmsServicesClient objservice = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new System.Data.DataTable();
        ht.Add("Identity", "GetBranchType");
        dt = objservice.GetTable("USP_masterBindData", ht);
        if (dt.Rows.Count > 0)
        {
            Branchtype = dt.Rows[0]["BranchType"].ToString();
        }
    }
    /// <summary>
    /// Looks up this user's rights on the "Fee Head" menu. With no matching row, every flag is
    /// "False". If an exception occurs, every flag is also "False".
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient objservice = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new System.Data.DataTable();
            ht.Add("Identity", "CheckPermission");
            ht.Add("UserName", Session["UserName"]);
            ht.Add("Password", Session["Password"]);
            ht.Add("MenuName", "Fee Head");
            dt = objservice.GetTable("USP_login", ht);
            // Every rights check compares against exactly "True", so any other stored text, such
            // as "1" or "true", counts as no right.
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
            objservice = null;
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
    /// Binds the same branch table to both the popup's branch list and the search filter, showing
    /// ShortCode and using ID as the value. Any exception is swallowed, which leaves both lists
    /// unbound.
    /// </summary>
    private void BindBranch()
    {
        try
        {

            WebService.SmsServicesClient objservice = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new System.Data.DataTable();
            ht.Add("Identity", "BindBranch");
            ht.Add("UserID", Session["Userid"].ToString());
            ht.Add("FY", Session["FY"].ToString());
            dt = objservice.GetTable("Usp_MasterBindData", ht);
            ddlBranch.DataTextField = "ShortCode";
            ddlBranch.DataValueField = "ID";
            ddlBranch.DataSource = dt;
            ddlBranch.DataBind();

            ddlSerachBranch.DataTextField = "ShortCode";
            ddlSerachBranch.DataValueField = "ID";
            ddlSerachBranch.DataSource = dt;
            ddlSerachBranch.DataBind();
            objservice = null;
            ht = null;
            dt = null;
        }
        catch (Exception)
        {
        }
    }
    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        if (ViewState["UADD"].ToString() == "True")
        { light.Style.Add("display", "block"); fade.Style.Add("display", "block"); Reset(); lblShowMsg.Style.Add("display", "none"); }
        else { lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>"; }

    }
    /// <summary>
    /// Loads one page of fee heads for the selected search branch. The procedure is expected to put
    /// the total matching count in a "count" column on every row, and the first row's value feeds
    /// the record label and CountRecord.
    /// </summary>
    private void bindGridHeaderFee()
    {
        WebService.SmsServicesClient objservice = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new System.Data.DataTable();
        ht.Add("BranchID", ddlSerachBranch.SelectedValue);
        // "0", blank and non-numeric text all fall back to the stored page.
        int typedPage;
        // A typed page number wins over the stored one. For example, "3" sends 3, while " 3 " also
        // parses because it is trimmed before TryParse.
        if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0" && int.TryParse(txtPageNo.Text.Trim(), out typedPage))
        {
            ht.Add("PageNumber", typedPage);
        }
        else
        {
            ht.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
        }
        // The search filter is sent only when the box holds text, so an empty box asks for all fee
        // heads of the branch.
        if (txtSearchHeaderName.Text != null && txtSearchHeaderName.Text != string.Empty && txtSearchHeaderName.Text != "")
        {
            ht.Add("search", txtSearchHeaderName.Text.Trim());
        }
        ht.Add("Identity", "GridBind");
        dt = objservice.GetTable("USP_mstFeeHeader", ht);
        if (dt.Rows.Count > 0)
        {
            grdshowHeaderFee.DataSource = dt;
            grdshowHeaderFee.DataBind();
            lblRecordCount.Text = dt.Rows[0]["count"].ToString();
            // CountRecord is the total across all pages, not the rows on this page. btnGo_Click
            // and imgNext_Click derive the page limits from it.
            ViewState["CountRecord"] = dt.Rows[0]["count"];
        }
        else
        {
            // Binding the empty table still clears the rows from any earlier search.
            grdshowHeaderFee.DataSource = dt;
            grdshowHeaderFee.DataBind();
            lblRecordCount.Text = "0";
            ViewState["CountRecord"] = 0;
        }
        objservice = null;
        ht = null;
        dt = null;
    }
    /// <summary>
    /// The button's text picks the path: "Save" inserts and "Update" calls UpdateGrid. Each path
    /// also needs its own right, so the wrong text or a missing right falls through to Permission
    /// Denied.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblShowMsg.Style.Add("display", "block");
        try
        {
            if (btnSave.Text == "Save" && ViewState["UADD"].ToString() == "True")
            {
                WebService.SmsServicesClient objservice = new WebService.SmsServicesClient();
                Hashtable ht = new Hashtable();
                ht.Add("FY", Session["FY"]);
                ht.Add("BranchID", ddlBranch.SelectedValue);
                ht.Add("FeeHeaderName", txtName.Text.Trim());
                ht.Add("FeeHeaderCode", txtShortCode.Text.Trim());
                ht.Add("FeeTakenFrom", ddlAdmCharge.SelectedItem.Text);
                ht.Add("IsOptional", ddlOptional.SelectedItem.Text);
                // A blank or non-numeric order throws a FormatException here. The catch below then
                // shows its message, and nothing is inserted.
                ht.Add("OrderID", Convert.ToInt32(txtOrder.Text.Trim()));
                ht.Add("ShowInReceipt", ddlShowInReceipt.SelectedItem.Text);
                ht.Add("EditConcession", ddlEditConcession.SelectedItem.Text);
                ht.Add("EditFee", ddlEditFee.SelectedItem.Text);
                ht.Add("Identity", "Insert");
                ht.Add("FYID", Session["ID"]);
                // A return of 0 or less is reported as a duplicate, because the procedure affects
                // no rows when the record already exists.
                int i = objservice.GetExecuteQuery("USP_mstFeeHeader", ht);
                if (i > 0)
                {
                    lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    bindGridHeaderFee();
                }
                else
                {
                    lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Already Exists</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                objservice = null;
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
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    protected void grdshowHeaderFee_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // Opening a record for edit does not check UEDIT. That right is checked only when the
        // changes are saved.
        if (e.CommandName == "Edits")
        {
            String ID = e.CommandArgument.ToString();
            // UpdateGrid later reads this ID, so it must be set before the popup is saved in
            // Update mode.
            ViewState["ID"] = ID;
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            lblErrormsg.Style.Add("display", "none");
            lblShowMsg.Style.Add("display", "none");
            GetData(Convert.ToInt32(ID));
            // The branch is locked while editing, so an update keeps the record's branch. Reset
            // turns it back on.
            ddlBranch.Enabled = false;
        }
        if (e.CommandName == "Deletes")
        {
            lblErrormsg.Style.Add("display", "block");
            if (ViewState["UDELETE"].ToString() == "True")
            {
                String ID = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(ID));
            }
            else
            {
                lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }
    /// <summary>
    /// A non-positive result is shown as a permission message, because the procedure is expected to
    /// affect no rows when it refuses the delete.
    /// </summary>
    private void Delete(int ID)
    {
        try
        {
            WebService.SmsServicesClient objservice = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            ht.Add("Identity", "Delete");
            ht.Add("ID", ID);
            ht.Add("FY", Session["FY"]);
            ht.Add("FYID", Session["ID"]);
            int i = objservice.GetExecuteQuery("USP_mstFeeHeader", ht);
            if (i > 0)
            {
                lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale5' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                bindGridHeaderFee();
            }
            else { lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error5' class='well'><h4>You have no permission for delete this Record</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>"; }
            objservice = null;
            ht = null;
        }
        catch (Exception ex)
        {
            lblErrormsg.ForeColor = Color.Red;
            lblErrormsg.Text = ex.Message;
        }
    }
    private void GetData(int ID)
    {
        try
        {
            WebService.SmsServicesClient objservice = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new System.Data.DataTable();
            ht.Add("ID", ID);
            ht.Add("FY", Session["FY"]);
            ht.Add("FYID", Session["ID"]);
            // The filter branch is sent as well, so the lookup is made within the branch chosen in
            // the search list.
            ht.Add("BranchID", ddlSerachBranch.SelectedValue);
            ht.Add("Identity", "GetData");
            dt = objservice.GetTable("USP_mstFeeHeader", ht);


            if (dt.Rows.Count > 0)
            {
                // Setting SelectedValue to a value missing from the list throws. The catch below
                // then resets the form, closes the popup and shows the message.
                ddlBranch.SelectedValue = dt.Rows[0]["BranchID"].ToString();
                txtName.Text = dt.Rows[0]["FeeHeaderName"].ToString();
                txtOrder.Text = dt.Rows[0]["OrderID"].ToString();
                txtShortCode.Text = dt.Rows[0]["FeeHeaderCode"].ToString();
                // The lists are set by value from stored data, while inserts and updates send each
                // item's text. The lists therefore need matching text and values for a round trip
                // to work.
                ddlAdmCharge.SelectedValue = dt.Rows[0]["FeeTakenFrom"].ToString();
                ddlOptional.SelectedValue = dt.Rows[0]["IsOptional"].ToString();
                ddlShowInReceipt.SelectedValue = dt.Rows[0]["ShowInReceipt"].ToString();
                ddlEditConcession.SelectedValue = dt.Rows[0]["EditConcession"].ToString();
                ddlEditFee.SelectedValue = dt.Rows[0]["EditFee"].ToString();
                // Fee heads with these built-in codes keep their short code: the box is locked for
                // them and unlocked for every other code.
                if (dt.Rows[0]["FeeHeaderCode"].ToString() == "TC" || dt.Rows[0]["FeeHeaderCode"].ToString() == "TF" || dt.Rows[0]["FeeHeaderCode"].ToString() == "LF" || dt.Rows[0]["FeeHeaderCode"].ToString() == "CBC" || dt.Rows[0]["FeeHeaderCode"].ToString() == "LBF" || dt.Rows[0]["FeeHeaderCode"].ToString() == "ATF" || dt.Rows[0]["FeeHeaderCode"].ToString() == "DSLF" || dt.Rows[0]["FeeHeaderCode"].ToString() == "SPA")
                {
                    txtShortCode.Enabled = false;
                }
                else
                {
                    txtShortCode.Enabled = true;
                }
                if (dt.Rows[0]["FeeHeaderName"].ToString() == "LIBRARY FINE" || dt.Rows[0]["FeeHeaderName"].ToString() == "ATTENDANCE FINE" || dt.Rows[0]["FeeHeaderName"].ToString() == "DOCUMENT SUBMISSION LATE FINE")
                {
                    txtName.Enabled = false;
                }
                else { txtName.Enabled = true; }
            }
            // Switching the button to "Update" sends the next save through UpdateGrid.
            btnSave.Text = "Update";
            objservice = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
            Reset();
            light.Style.Add("display", "none");
            fade.Style.Add("display", "none");
            lblErrormsg.Style.Add("display", "block");
            lblErrormsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Exceptions are not caught here. They reach the catch in btnSave_Click, which shows the
    /// message in lblShowMsg.
    /// </summary>
    private void UpdateGrid()
    {
        WebService.SmsServicesClient objservice = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        // Convert.ToInt32 on a missing ViewState entry gives 0, so an update without a prior edit
        // command sends ID 0.
        int ID = Convert.ToInt32(ViewState["ID"]);
        ht.Add("ID", ID);
        ht.Add("FY", Session["FY"]);
        ht.Add("FYID", Session["ID"]);
        ht.Add("BranchID", ddlBranch.SelectedValue);
        ht.Add("FeeHeaderName", txtName.Text.Trim());
        ht.Add("FeeHeaderCode", txtShortCode.Text.Trim());
        ht.Add("FeeTakenFrom", ddlAdmCharge.SelectedItem.Text.Trim());
        ht.Add("IsOptional", ddlOptional.SelectedItem.Text.Trim());
        ht.Add("OrderID", Convert.ToInt32(txtOrder.Text.Trim()));
        ht.Add("ShowInReceipt", ddlShowInReceipt.SelectedItem.Text);
        ht.Add("EditConcession", ddlEditConcession.SelectedItem.Text);
        ht.Add("EditFee", ddlEditFee.SelectedItem.Text);
        ht.Add("Identity", "Update");
        int i = objservice.GetExecuteQuery("USP_mstFeeHeader", ht);
        if (i > 0)
        {
            lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            bindGridHeaderFee();
        }
        else
        {
            lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Updated</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        objservice = null;
        ht = null;
    }
    protected void btnReset_Click(object sender, EventArgs e)
    {
        lblShowMsg.Text = string.Empty;
        lblErrormsg.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
        btnSave.Text = "Save";
        // Reset leaves the optional and show-in-receipt lists alone, so they are cleared here.
        // Clearing leaves the first item shown as selected.
        ddlOptional.SelectedIndex = -1;
        ddlShowInReceipt.SelectedIndex = -1;
        Reset();
    }
    /// <summary>
    /// Clears the popup and returns it to insert mode. It does not change txtName's enabled state
    /// or the optional and show-in-receipt lists.
    /// </summary>
    private void Reset()
    {
        txtShortCode.Text = string.Empty;
        txtOrder.Text = string.Empty;
        txtName.Text = string.Empty;
        btnSave.Text = "Save";
        txtShortCode.Enabled = true;
        ddlBranch.Enabled = true;
        ddlEditFee.SelectedIndex = -1;
        ddlEditConcession.SelectedIndex = -1;
        ddlBranch.SelectedIndex = -1;
        ddlAdmCharge.SelectedIndex = -1;
    }
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        // A new search goes back to page 1. The page box is cleared so that bindGridHeaderFee uses
        // this stored page.
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        bindGridHeaderFee();
        lblErrormsg.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
    }
    protected void btnGo_Click(object sender, EventArgs e)
    {
        lblErrormsg.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                // Pages hold 10 records. For example, 25 records give 2.5, rounded up to 3 pages:
                // entering 3 loads it, while 4 is quietly ignored.
                double doubPageCount = Convert.ToDouble(ViewState["CountRecord"]) / 10;
                double countPage = Math.Ceiling(doubPageCount);
                // Non-numeric text throws in Convert.ToInt32, and the catch below shows the error.
                if (countPage >= Convert.ToInt32(txtPageNo.Text))
                {
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    bindGridHeaderFee();
                }
            }
            else
            {
                lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Closes the popup and clears its fields, so the next add starts empty and in Save mode.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblErrormsg.Text = string.Empty;
        lblErrormsg.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
        Reset();
    }
    protected void ddlSerachBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Changing the filter branch starts again at page 1, with the same reset as a search.
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        bindGridHeaderFee();
        lblErrormsg.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
    }
    protected void imgPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblErrormsg.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
        try
        {
            // The page box is cleared so that bindGridHeaderFee uses the stored page instead of
            // any typed number.
            txtPageNo.Text = string.Empty;
            // Stops at page 1, so pressing it on the first page does nothing.
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                bindGridHeaderFee();
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    protected void imgNext_Click(object sender, ImageClickEventArgs e)
    {
        lblErrormsg.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            // Moves on while the record count divided by the current page, rounded up, is above
            // 10. For example, 25 records on page 1 give 25, so it moves to page 2; page 2 gives
            // 13, so it moves to page 3; page 3 gives 9, so it stays there.
            double doubCount = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
            double count = Math.Ceiling(doubCount);
            if (count > 10)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
                bindGridHeaderFee();
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
}
