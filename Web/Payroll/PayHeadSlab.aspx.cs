/*
 * Manages slab rows (from amount, to amount, percent) that belong to a pay head, through a paged
 * grid with a pay-head filter and a popup form for adding and editing. Every read and write goes
 * through the web service client with a Hashtable, whose "Identity" entry picks the operation of
 * USP_mstPayHeadSlab: GridBind, BindPayHead, Insert, Update, GetData or Delete. Page_Load sets
 * five permission flags in ViewState on the first request, and the save and delete handlers read
 * them on later postbacks, so they must be set before those handlers run. ViewState also holds the
 * current page number and the total count from the last grid bind, which the paging buttons use.
 * The Save button's text decides whether a save inserts or updates, and the label lblId carries
 * the row ID from GetData to Update.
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
using System.Security.Cryptography;
using System.Net.Mail;

public partial class Payroll_PayHeadSlab : System.Web.UI.Page
{
    /// <summary>
    /// Sends requests with no session UserID to the login page. On the first request it sets paging
    /// to page 1 and resolves permissions before binding the dropdowns and grid.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                ViewState["PageNumber"] = 1;
                // Admins get all five flags as "True" without a service call. A user type other
                // than ADMIN or USER leaves the flags unset and binds nothing.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    BindPayHead();
                    BindMainGrid();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // Regular users get their flags from the service. Data is bound only when
                    // UVIEW is the string "True"; otherwise a denial popup is written into
                    // lblContentMessage.
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        BindPayHead();
                        BindMainGrid();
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
            Response.Redirect("~/Login.aspx", true);
        }
    }
    /// <summary>
    /// Calls USP_login with Identity CheckPermission, the session credentials and the menu name
    /// "Pay Head Slab", then copies the first row's UADD, UDELETE, UEDIT, UPRINT and UVIEW columns
    /// into ViewState as strings. If no row comes back, or any exception occurs, all five flags are
    /// set to "False"; an exception also puts its message in lblMessage. Later checks compare
    /// against the exact string "True", so any other rendering of a column counts as denied.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient objclint = new WebService.SmsServicesClient();
            Hashtable Hst = new Hashtable();
            DataTable dt = new DataTable();
            Hst.Add("Identity", "CheckPermission");
            Hst.Add("UserName", Session["UserName"]);
            Hst.Add("Password", Session["Password"]);
            Hst.Add("MenuName", "Pay Head Slab");
            dt = objclint.GetTable("USP_login", Hst);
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
            objclint = null;
            Hst = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblMessage.Text = ex.Message.ToString();
        }
    }
    /// <summary>
    /// Each row command carries the slab ID as CommandArgument. "Edits" loads the row into the form
    /// and shows the popup (the light and fade panels) with no permission check here, because UEDIT
    /// is checked when Save is pressed. "Deletes" needs UDELETE, then rebinds the grid and keeps
    /// the current page number.
    /// </summary>
    protected void PayHeadSlabGrid_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edits")
        {
            lblMessage.Style.Add("display", "none");

            string Id = e.CommandArgument.ToString();
            GetData(Convert.ToInt32(Id));
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");

        }
        if (e.CommandName == "Deletes")
        {
            lblMessage.Style.Add("display", "block");
            lblMsg.Style.Add("display", "block");
            if (ViewState["UDELETE"].ToString() == "True")
            {
                string Id = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(Id));
                BindMainGrid();
            }
            else
            {
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }

        }
    }
    /// <summary>
    /// Loads one page of slabs. A page typed in txtPageNo is used when it parses to a non-zero
    /// integer; otherwise ViewState["PageNumber"] is used. For example, "3" sends 3, while "", "0"
    /// or "abc" send the stored number.
    /// </summary>
    private void BindMainGrid()
    {
        WebService.SmsServicesClient objclint = new WebService.SmsServicesClient();
        Hashtable Hst = new Hashtable();
        DataTable dt = new DataTable();
        Hst.Add("Identity", "GridBind");
        int typedPage;
        if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0" && int.TryParse(txtPageNo.Text.Trim(), out typedPage))
        {
            Hst.Add("PageNumber", typedPage);
        }
        else
        {
            Hst.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
        }
        // The filter is sent whenever the filter dropdown has a value, and that includes the "0"
        // of its Select entry.
        if (ddlPayHeads.SelectedValue != null && ddlPayHeads.SelectedValue != string.Empty && ddlPayHeads.SelectedValue != "")
        {
            Hst.Add("PayHeadID", ddlPayHeads.SelectedValue);
        }
        dt = objclint.GetTable("USP_mstPayHeadSlab", Hst);
        // The total is read from the "count" column of the first row, so the procedure's result
        // must carry the total on its rows. It is kept in ViewState for the paging buttons, and an
        // empty result records 0.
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
    /// Fetches the pay heads and inserts a "Select" row with ID "0" at the top, so index 0 of each
    /// dropdown is a placeholder. The same table feeds the form dropdown ddlPayHead and the grid
    /// filter ddlPayHeads.
    /// </summary>
    private void BindPayHead()
    {
        WebService.SmsServicesClient objclint = new WebService.SmsServicesClient();
        Hashtable Hst = new Hashtable();
        DataTable dt = new DataTable();
        Hst.Add("Identity", "BindPayHead");
        dt = objclint.GetTable("USP_mstPayHeadSlab", Hst);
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

        objclint = null;
        Hst = null;
        dt = null;
    }
    /// <summary>
    /// The button text picks the mode: "Save" inserts if UADD is "True", and any other text updates
    /// if UEDIT is "True".
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "block");
        if (btnSave.Text == "Save")
        {
            if (ViewState["UADD"].ToString() == "True")
            {
                WebService.SmsServicesClient objclint = new WebService.SmsServicesClient();
                Hashtable Hst = new Hashtable();
                Hst.Add("PayHeadID", ddlPayHead.SelectedValue);
                Hst.Add("FromAmount", txtFrom.Text.Trim());
                Hst.Add("ToAmount", txtTo.Text.Trim());
                Hst.Add("SlabPercent", txtPercent.Text.Trim());
                if (Convert.ToDouble(txtFrom.Text) < Convert.ToDouble(txtTo.Text))
                {
                    Hst.Add("Identity", "Insert");
                    // A result above zero counts as saved, and the grid is then rebound so the new
                    // slab shows.
                    int result = objclint.GetExecuteQuery("USP_mstPayHeadSlab", Hst);
                    if (result > 0)
                    {
                        lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                        BindMainGrid();
                    }
                    else
                    {
                        lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Saved !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
                else
                {
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>To Amount must be greater than For Percent!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
            else
            {
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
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
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }
    /// <summary>
    /// Sends the form values with the ID that GetData left in lblId. A result above zero counts as
    /// updated and rebinds the grid. btnSave still reads "Update" afterwards, so further saves keep
    /// updating the same ID until clear runs.
    /// </summary>
    private void Update()
    {
        WebService.SmsServicesClient objclint = new WebService.SmsServicesClient();
        Hashtable Hst = new Hashtable();
        Hst.Add("PayHeadID", ddlPayHead.SelectedValue);
        Hst.Add("FromAmount", txtFrom.Text.Trim());
        Hst.Add("ToAmount", txtTo.Text.Trim());
        Hst.Add("SlabPercent", txtPercent.Text.Trim());
        Hst.Add("ID", lblId.Text);
        Hst.Add("Identity", "Update");
        int result = objclint.GetExecuteQuery("USP_mstPayHeadSlab", Hst);
        if (result > 0)
        {
            lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            BindMainGrid();
        }
        else
        {
            lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Updated!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    protected void btnRest_Click(object sender, EventArgs e)
    {
        clear();
    }
    /// <summary>
    /// Fills the form from the GetData row and sets btnSave to "Update", so the next save goes to
    /// Update. If no row comes back, the form keeps its previous values and mode. The stored
    /// PayHeadID must match an item loaded by BindPayHead for the selection to take.
    /// </summary>
    private void GetData(int ID)
    {
        WebService.SmsServicesClient objclint = new WebService.SmsServicesClient();
        Hashtable Hst = new Hashtable();
        DataTable dt = new DataTable();
        Hst.Add("ID", ID);
        Hst.Add("Identity", "GetData");
        dt = objclint.GetTable("USP_mstPayHeadSlab", Hst);
        if (dt.Rows.Count > 0)
        {
            ddlPayHead.SelectedValue = dt.Rows[0]["PayHeadID"].ToString();
            txtPercent.Text = dt.Rows[0]["SlabPercent"].ToString();
            txtFrom.Text = dt.Rows[0]["FromAmount"].ToString();
            txtTo.Text = dt.Rows[0]["ToAmount"].ToString();
            lblId.Text = dt.Rows[0]["ID"].ToString();
            btnSave.Text = "Update";
        }
        objclint = null;
        Hst = null;
        dt = null;
    }
    /// <summary>
    /// Deletes by ID and writes the outcome to lblMsg rather than lblMessage; the caller rebinds
    /// the grid.
    /// </summary>
    private void Delete(int ID)
    {
        WebService.SmsServicesClient objclint = new WebService.SmsServicesClient();
        Hashtable Hst = new Hashtable();
        Hst.Add("Identity", "Delete");
        Hst.Add("ID", ID);
        int result = objclint.GetExecuteQuery("USP_mstPayHeadSlab", Hst);
        if (result > 0)
        {
            lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        else
        {
            lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Can Not Be Deleted!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    /// <summary>
    /// Only shows the popup; the form keeps whatever values and mode it already held.
    /// </summary>
    protected void btnADD_Click(object sender, EventArgs e)
    {
        light.Style.Add("display", "block");
        fade.Style.Add("display", "block");
    }
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        clear();
    }
    /// <summary>
    /// Resets both dropdowns and all form fields, sets btnSave back to "Save" so the next save
    /// inserts, and empties and hides both message labels. The filter dropdown is reset too, but
    /// the grid is not rebound, so it still shows the previous filter's rows until the next bind.
    /// </summary>
    private void clear()
    {
        ddlPayHead.SelectedIndex = -1;
        ddlPayHeads.SelectedIndex = -1;
        txtPercent.Text = string.Empty;
        txtFrom.Text = string.Empty;
        txtTo.Text = string.Empty;
        lblId.Text = string.Empty;
        btnSave.Text = "Save";
        lblMessage.Text = string.Empty;
        lblMsg.Text = string.Empty;
        lblMessage.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Clears the typed page so BindMainGrid uses the stored number, then steps back one page only
    /// when the current page is above 1. Exceptions are shown as a browser alert.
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
    /// Clears the typed page so the stored page number drives the bind. The page is advanced and
    /// the grid rebound only when the value computed from the stored count and page number, rounded
    /// up, exceeds 10.
    /// </summary>
    protected void btnNext_Click(object sender, ImageClickEventArgs e)
    {
        lblMsg.Text = string.Empty;
        lblMessage.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        txtPageNo.Text = string.Empty;
        double PageCount = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
        double PageNumber = Math.Ceiling(PageCount);

        if (PageNumber > 10)
        {
            ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
            BindMainGrid();
        }
    }
    /// <summary>
    /// Jumps to the typed page only if it is no more than the page count, which is the record count
    /// divided by 10 rows and rounded up. For example, 25 records give 3 pages, so 3 is accepted
    /// and 4 is ignored without a message. Blank, zero or non-numeric input shows an error popup
    /// instead.
    /// </summary>
    protected void btnGrdGO_Click(object sender, EventArgs e)
    {
        lblMsg.Text = string.Empty;
        lblMsg.Style.Add("display", "block");
        int goPage;
        if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0" && int.TryParse(txtPageNo.Text.Trim(), out goPage))
        {
            double PageCount = Convert.ToDouble(ViewState["CountRecord"]) / 10;
            double PageNumber = Math.Ceiling(PageCount);
            if (PageNumber >= goPage)
            {
                ViewState["PageNumber"] = goPage;
                BindMainGrid();
            }
        }
        else
        {
            lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    /// <summary>
    /// JavaScriptStringEncode escapes quotes and line breaks so the message stays inside the
    /// alert's string literal. The script is registered as a startup script under the key
    /// "Confirmation".
    /// </summary>
    private void ShowMessage(string msg)
    {
        string script1 = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, GetType(), "Confirmation", script1, true);
    }
    /// <summary>
    /// A new filter starts again at page 1, and the typed page is cleared so it cannot override
    /// that.
    /// </summary>
    protected void ddlPayHeads_SelectedIndexChanged(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindMainGrid();
    }
}
