/*
 * Manages item-category records on one page. It offers a paged, searchable grid, a popup form for
 * adding and editing, and deletion from grid rows. Every read and write goes through
 * SmsServicesClient to USP_stkMstItemCategory, and the "Identity" key in a Hashtable picks the
 * operation. Page_Load stores add, edit, delete, print and view flags in ViewState as the strings
 * "True" or "False", and the button and grid handlers check them before acting. Paging state lives
 * in ViewState["PageNumber"] and ViewState["CountRecord"], which BindgrdClassShow reads and
 * refreshes after each change.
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
using WebService;
using System.Data.SqlClient;

public partial class Inventory_ItemCategory : System.Web.UI.Page
{
    #region "Default Page"
    protected void Page_Load(object sender, EventArgs e)
    {
        // The session check runs on every request, so a request without UserID is redirected even
        // on postback. The setup below runs only on first load because ViewState carries the page
        // number and permission flags across postbacks.
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                this.ViewState["PageNumber"] = 1;

                // Admins get every flag set to "True" without a service call, while USER accounts
                // load theirs through CheckPermission. ToUpper makes the type comparison
                // case-insensitive.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    this.ViewState["UADD"] = "True"; this.ViewState["UDELETE"] = "True";
                    this.ViewState["UEDIT"] = "True"; this.ViewState["UPRINT"] = "True"; this.ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    BindgrdClassShow();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    CheckPermission();
                    // When the view flag is not "True", the grid is never bound and AllContent is
                    // not made visible here; only the denial overlay is written.
                    if (this.ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        BindgrdClassShow();
                    }
                    else
                    {
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'>" +
                        "<h4>Permission Denied...You can't see the Page!</h4>" +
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
    /// Asks USP_login (identity CheckPermission) for the session user's flags on the "Item
    /// Category" menu and copies the first row's UADD to UVIEW columns into ViewState as text. An
    /// empty result or any exception sets all five flags to "False", so a failed lookup denies
    /// every action instead of leaving the flags unset.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            SmsServicesClient service = new SmsServicesClient();
            Hashtable HT = new Hashtable();
            DataTable dt = new DataTable();
            HT.Add("Identity", "CheckPermission");
            HT.Add("UserName", Session["UserName"]);
            HT.Add("Password", Session["Password"]);
            HT.Add("MenuName", "Item Category");
            dt = service.GetTable("USP_login", HT);
            if (dt.Rows.Count > 0)
            {
                this.ViewState["UADD"] = dt.Rows[0]["UADD"].ToString();
                this.ViewState["UDELETE"] = dt.Rows[0]["UDELETE"].ToString();
                this.ViewState["UEDIT"] = dt.Rows[0]["UEDIT"].ToString();
                this.ViewState["UPRINT"] = dt.Rows[0]["UPRINT"].ToString();
                this.ViewState["UVIEW"] = dt.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                this.ViewState["UADD"] = "False"; this.ViewState["UDELETE"] = "False";
                this.ViewState["UEDIT"] = "False"; this.ViewState["UPRINT"] = "False"; this.ViewState["UVIEW"] = "False";
            }
            service = null; HT = null; dt = null;
        }
        catch (Exception es)
        {
            lblerrormsg.Text = es.Message;
            this.ViewState["UADD"] = "False"; this.ViewState["UDELETE"] = "False";
            this.ViewState["UEDIT"] = "False"; this.ViewState["UPRINT"] = "False"; this.ViewState["UVIEW"] = "False";
        }
    }
    #endregion

    #region "Button Events"
    /// <summary>
    /// Opens the popup (the light and fade panels) in insert mode. The "Save" text on btnSave is
    /// what later sends btnSave_Click into its insert branch.
    /// </summary>
    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        lblerrormsg.Style.Add("display", "none");
        if (this.ViewState["UADD"].ToString() == "True")
        {
            light.Style.Add("display", "block"); fade.Style.Add("display", "block");
            btnSave.Text = "Save";
        }
        else
        {
            lblerrormsg.Style.Add("display", "block");
            lblerrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>" +
                          "<h4>Permission Denied...</h4>" +
                          "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none"); fade.Style.Add("display", "none");
        Clear();
    }
    /// <summary>
    /// The button text picks the operation: "Save" inserts, and "Update" updates the row whose ID
    /// is held in lblID. Each runs only if its matching flag is "True"; any other combination shows
    /// a denial. A returned count above zero counts as success and rebinds the grid, while zero or
    /// less shows a failure overlay. Service exceptions replace lblMsg with the raw exception
    /// message.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblMsg.Style.Add("display", "block");
        try
        {
            if (btnSave.Text == "Save" && this.ViewState["UADD"].ToString() == "True")
            {
                SmsServicesClient service = new SmsServicesClient();
                Hashtable HT = new Hashtable();
                HT.Add("ItemCategory", txtItem.Text.Trim());
                HT.Add("Identity", "Insert");
                int count = service.GetExecuteQuery("USP_stkMstItemCategory", HT);
                if (count > 0)
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'>" +
                          "<h4>Record Saved Successfully</h4>" +
                          "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    BindgrdClassShow();
                }
                else
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>" +
                                  "<h4>Record Not Saved !!</h4>" +
                                  "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                service = null;
                HT = null;
            }
            else if (btnSave.Text == "Update" && this.ViewState["UEDIT"].ToString() == "True")
            {
                lblMsg.Style.Add("display", "block");
                SmsServicesClient service = new SmsServicesClient();
                Hashtable HT = new Hashtable();
                // lblID was filled by GetData when the row's Edits command opened the form.
                HT.Add("ID", lblID.Text);
                HT.Add("ItemCategory", txtItem.Text.Trim());
                HT.Add("Identity", "Update");
                int count = service.GetExecuteQuery("USP_stkMstItemCategory", HT);
                if (count > 0)
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'>" +
                          "<h4>Record Updated Successfully</h4>" +
                          "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    BindgrdClassShow();
                }
                else
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>" +
                          "<h4>Record Not Updated</h4>" +
                          "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                service = null;
                HT = null;
            }
            else
            {
                lblMsg.Style.Add("display", "block");
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>" +
                              "<h4>Permission Denied...</h4>" +
                              "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

            }
        }
        catch (Exception es)
        {
            lblMsg.Text = es.Message;
        }
    }
    /// <summary>
    /// Returns the form to insert mode and clears the input, so the next save inserts a new record
    /// instead of updating the last edited one.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        btnSave.Text = "Save";
        Clear();
    }
    #endregion

    #region "Grid Events"
    /// <summary>
    /// Handles the grid's custom "Edits" and "Deletes" commands. CommandArgument holds the record
    /// ID as text, which Convert.ToInt32 parses.
    /// </summary>
    protected void grdClassShow_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edits")
        {
            if (this.ViewState["UEDIT"].ToString() == "True")
            {
                lblerrormsg.Style.Add("display", "none");
                string ID = e.CommandArgument.ToString();
                light.Style.Add("display", "block"); fade.Style.Add("display", "block");
                // GetData loads the record into the form, and btnSave is then set to "Update" even
                // if no row came back.
                GetData(Convert.ToInt32(ID));
                btnSave.Text = "Update";
            }
            else
            {
                lblerrormsg.Style.Add("display", "block"); lblMsg.Style.Add("display", "block");
                lblerrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>" +
                              "<h4>Permission Denied...</h4>" +
                              "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        if (e.CommandName == "Deletes")
        {
            // The label is made visible first because Delete writes its success or failure overlay
            // into this same label.
            lblerrormsg.Style.Add("display", "block");
            if (this.ViewState["UDELETE"].ToString() == "True")
            {
                string ID = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(ID));
            }
            else
            {
                lblerrormsg.Style.Add("display", "block");
                lblerrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>" +
                                   "<h4>Permission Denied...</h4>" +
                                   "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }
    #endregion

    #region "User Defined Function"

    /// <summary>
    /// Fetches one record by ID (Identity GetData) and fills lblID and txtItem from the first row.
    /// With no rows, the form keeps whatever values it already had.
    /// </summary>
    private void GetData(int ID)
    {
        SmsServicesClient service = new SmsServicesClient();
        Hashtable HT = new Hashtable();
        DataTable dt = new DataTable();
        HT.Add("Identity", "GetData");
        HT.Add("ID", ID);
        dt = service.GetTable("USP_stkMstItemCategory", HT);
        if (dt.Rows.Count > 0)
        {
            btnSave.Text = "Update";
            lblID.Text = dt.Rows[0]["ID"].ToString();
            txtItem.Text = dt.Rows[0]["ItemCategory"].ToString();
        }
    }
    /// <summary>
    /// Deletes by ID through Identity Delete. A count above zero means success, and the grid is
    /// rebound with the current page and search text.
    /// </summary>
    private void Delete(int ID)
    {
        SmsServicesClient service = new SmsServicesClient();
        Hashtable HT = new Hashtable();
        HT.Add("ID", ID);
        HT.Add("Identity", "Delete");
        int count = service.GetExecuteQuery("USP_stkMstItemCategory", HT);
        if (count > 0)
        {
            lblerrormsg.Text = "<div class='overlay1'><div id='fadeandscale5' class='well'>" +
                          "<h4>Record Deleted Successfully</h4>" +
                          "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            BindgrdClassShow();
        }
        else
        {
            lblerrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error5' class='well'>" +
                          "<h4>Record Not Deleted.</h4>" +
                          "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    /// <summary>
    /// Requests one page of the grid (Identity GridBind). A typed page number in txtPageNo, unless
    /// blank or "0", takes precedence over ViewState["PageNumber"], and search text is sent only
    /// when non-empty. The total record count comes from the "count" column of the first returned
    /// row and is kept in ViewState["CountRecord"] for the Next and Go handlers; no rows gives an
    /// empty grid and a count of 0. Non-numeric page text makes Convert.ToInt32 throw, and the
    /// message reaches the user as a browser alert through ShowMessage.
    /// </summary>
    private void BindgrdClassShow()
    {
        try
        {
            SmsServicesClient service = new SmsServicesClient();
            Hashtable HT = new Hashtable();
            DataTable dt = new DataTable();
            HT.Add("Identity", "GridBind");
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                HT.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                HT.Add("PageNumber", Convert.ToInt32(this.ViewState["PageNumber"]));
            }
            if (txtSearch.Text != null && txtSearch.Text != "")
            {
                HT.Add("Search", txtSearch.Text);
            }
            dt = service.GetTable("USP_stkMstItemCategory", HT);
            if (dt.Rows.Count > 0)
            {
                grdClassShow.DataSource = dt;
                grdClassShow.DataBind();
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                this.ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                grdClassShow.DataSource = null;
                grdClassShow.DataBind();
                lblRecordCount.Text = "0";
                this.ViewState["CountRecord"] = 0;
            }
            service = null;
            HT = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Empties the item text and both message labels and hides the labels. lblID and btnSave's text
    /// are left as they are, so the form's mode does not change here.
    /// </summary>
    private void Clear()
    {
        txtItem.Text = string.Empty;
        lblMsg.Text = string.Empty;
        lblerrormsg.Text = string.Empty;
        lblerrormsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
    }
    #endregion

    #region "For Search, Next, Previous"
    /// <summary>
    /// A new search restarts at page 1 and clears the typed page, so BindgrdClassShow falls back to
    /// the ViewState page.
    /// </summary>
    protected void ImgSearch_Click(object sender, ImageClickEventArgs e)
    {
        this.ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        lblerrormsg.Text = string.Empty;
        lblerrormsg.Style.Add("display", "none");
        BindgrdClassShow();
    }
    protected void btnPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblerrormsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            // Never moves below page 1; on page 1 the click changes nothing and does not rebind.
            if (Convert.ToInt32(this.ViewState["PageNumber"]) > 1)
            {
                this.ViewState["PageNumber"] = Convert.ToInt32(this.ViewState["PageNumber"]) - 1;
                BindgrdClassShow();
            }
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    protected void btnNext_Click(object sender, ImageClickEventArgs e)
    {
        lblerrormsg.Style.Add("display", "none");
        // The typed page is cleared so that BindgrdClassShow uses the ViewState page changed
        // below.
        txtPageNo.Text = string.Empty;
        double recordsPerPage = Convert.ToDouble(this.ViewState["CountRecord"]) / Convert.ToDouble(this.ViewState["PageNumber"]);
        double roundedRecordsPerPage = Math.Ceiling(recordsPerPage);
        if (roundedRecordsPerPage > 10)
        {
            this.ViewState["PageNumber"] = Convert.ToInt32(this.ViewState["PageNumber"]) + 1;
            BindgrdClassShow();
        }
    }
    /// <summary>
    /// Jumps to a typed page only when the text parses as an integer and does not exceed the page
    /// count, which is CountRecord divided by 10 and rounded up. For example, 23 records gives
    /// ceiling(2.3) = 3, so page 3 is accepted and page 4 is ignored without a message. Blank, "0"
    /// or non-numeric text shows the overlay instead.
    /// </summary>
    protected void btnGrdGO_Click(object sender, EventArgs e)
    {
        lblerrormsg.Text = string.Empty;
        lblerrormsg.Style.Add("display", "block");
        int goPage;
        if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0" && int.TryParse(txtPageNo.Text.Trim(), out goPage))
        {
            double pages = Convert.ToDouble(this.ViewState["CountRecord"]) / 10;
            double pageCount = Math.Ceiling(pages);
            if (pageCount >= goPage)
            {
                this.ViewState["PageNumber"] = goPage;
                // txtPageNo is not cleared here, so BindgrdClassShow reads the same page from the
                // typed text, which it prefers over ViewState.
                BindgrdClassShow();
            }
        }
        else
        {
            lblerrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'>" +
                                     "<h4>Can't go by Zero(0) or blank text.</h4>" +
                                     "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    #endregion
    /// <summary>
    /// Shows msg as a browser alert after the postback. JavaScriptStringEncode escapes quotes and
    /// line breaks so the text stays inside the single-quoted JavaScript string. Registering
    /// through ScriptManager lets the script run after UpdatePanel partial updates as well.
    /// </summary>
    private void ShowMessage(String msg)
    {
        String csname = "Confirmation";
        Type cstype = this.GetType();
        String cstext = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, cstype, csname, cstext, true);
    }
}
