/*
 * Serves a paged, searchable list of book sets, with a popup form for adding and editing entries
 * and a row command for deleting them. Every data operation goes through the remote service's
 * GetTable or GetExecuteQuery, with a Hashtable whose "Identity" entry picks the operation. On the
 * first request Page_Load stores five permission flags in ViewState: all "True" for admins, or
 * read from the service for other users. Later handlers read those flags before acting. The
 * current page number and the record count also live in ViewState, so paging buttons change
 * ViewState["PageNumber"] and then call bindGrdBookSet, which reads it back. The text of btnSave,
 * set to "Save" or "Update" when the popup opens, tells btnSave_Click which operation to run.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using WebService;


public partial class Inventory_BookSet : System.Web.UI.Page
{
    /// <summary>
    /// Controls declared in the page markup: light and fade are the popup and its backdrop, shown
    /// or hidden through their display style. AllContent wraps the main content, and lblID carries
    /// the ID of the record being edited from the edit request to the save.
    /// </summary>
    protected ScriptManager ScriptManager1;
    protected UpdateProgress UpdateProgress2;
    protected Label lblPageName;
    protected Label lblID;
    protected TextBox txtSearch;
    protected ImageButton ImgSearch;
    protected Label lblErrorMsg;
    protected Button btnAddNew;
    protected GridView grdBookSet;
    protected Label lblRecordCount;
    protected ImageButton imgPrev;
    protected ImageButton imgNext;
    protected TextBox txtPageNo;
    protected Button btnGo;
    protected HtmlGenericControl AllContent;
    protected Label lblContentMessage;
    protected ImageButton imgClose;
    protected Label lblBookSet;
    protected TextBox txtBookSet;
    protected Label lblMsg;
    protected Button btnSave;
    protected HtmlGenericControl light;
    protected HtmlGenericControl fade;
    protected UpdatePanel UpdatePanel1;

    /// <summary>
    /// Typed shortcut over Context.Profile; the cast fails at run time if the configured profile is
    /// not a DefaultProfile.
    /// </summary>
    protected DefaultProfile Profile
    {
        get { return (DefaultProfile)Context.Profile; }
    }
    protected HttpApplication ApplicationInstance
    {
        get { return Context.ApplicationInstance; }
    }
    #region "PageLoad"
    /// <summary>
    /// Permissions and the page number are set only on the first request, and postbacks depend on
    /// the values carried in ViewState from that request. Without a UserID in Session the request
    /// is redirected to the login page and the rest of the response is ended.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                ViewState["PageNumber"] = 1;
                // The user type is compared by upper-casing both sides, so "admin", "Admin" and
                // "ADMIN" all match.
                if (Session["UserType"].ToString().ToUpper() == ("Admin").ToUpper())
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    bindGrdBookSet();
                }
                else if (Session["UserType"].ToString().ToUpper() == ("User").ToUpper())
                {
                    // CheckPermission always writes UVIEW, using "False" on error or when no rows
                    // come back, so the string test on the next line has a value to read.
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        bindGrdBookSet();
                    }
                    else
                    {
                        AllContent.Visible = false;
                        // Without view rights the whole content block is hidden and only the
                        // denial markup is written to lblContentMessage; the grid is never bound.
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>" + "Permission Denied...You can't see the Page!" + "</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>" + ("Close") + "</a></div></div>";
                    }
                }
            }
        }
        else
        {
            Response.Redirect("~/Login.aspx", true);
        }
    }
    #endregion

    #region "CheckPermission"
    /// <summary>
    /// Asks the "USP_login" procedure, through the "CheckPermission" identity, for the logged-in
    /// user's rights on the "BookSet" menu, sending the session's user name and password. Only the
    /// first returned row is used. Its five columns are copied as strings into ViewState, so the
    /// later "True" comparisons depend on the exact text the service returns.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            SmsServicesClient objWebReference = new SmsServicesClient();
            Hashtable htIn = new Hashtable();
            DataTable dtbl = new DataTable();
            htIn.Add("Identity", "CheckPermission");
            htIn.Add("UserName", Session["UserName"]);
            htIn.Add("Password", Session["Password"]);
            htIn.Add("MenuName", "BookSet");
            dtbl = objWebReference.GetTable("USP_login", htIn);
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
                // No row means no rights, so every flag becomes "False".
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";
            }
            objWebReference = null;
            htIn = null;
            dtbl = null;
        }
        catch (Exception Ex)
        {
            // A failed service call also denies every right, and the exception text is shown in
            // lblErrorMsg.
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblErrorMsg.Text = Ex.Message;
        }
    }
    #endregion

    #region "grdBookSet_RowCommand"
    /// <summary>
    /// Handles the "Edites" and "Deletes" commands; any other command name does nothing.
    /// CommandArgument carries the row's record ID and is converted with Convert.ToInt32 before
    /// use.
    /// </summary>
    protected void grdBookSet_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edites")
        {
            if (ViewState["UEDIT"].ToString() == "True")
            {
                // Hides old messages, opens the popup, loads the record, then switches btnSave to
                // "Update" so the next save runs the update branch.
                lblMsg.Style.Add("display", "none");
                lblErrorMsg.Style.Add("display", "none");
                string ID = e.CommandArgument.ToString();
                light.Style.Add("display", "block");
                fade.Style.Add("display", "block");
                GetData(Convert.ToInt32(ID));
                btnSave.Text = ("Update");
            }
            else
            {
                lblErrorMsg.Style.Add("display", "block");
                lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>" + ("Permission Denied...") + "</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>" + ("Close") + "</a></div></div>";
            }
        }
        if (e.CommandName == "Deletes")
        {
            // The message label is made visible first so that either the result written by Delete
            // or the denial below is shown.
            lblErrorMsg.Style.Add("display", "block");
            if (ViewState["UDELETE"].ToString() == "True")
            {
                string ID = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(ID));
            }
            else
            {
                lblErrorMsg.Style.Add("display", "block");
                lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>" + ("Permission Denied...") + "</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>" + ("Close") + "</a></div></div>";
            }

        }
    }
    #endregion

    #region "bindGrdBookSet"
    /// <summary>
    /// Sends the "GridBind" identity with a page number and an optional search term, and binds
    /// whatever table comes back. Any exception, including a FormatException from a non-numeric
    /// page box, is reported through ShowMessage instead of being thrown.
    /// </summary>
    private void bindGrdBookSet()
    {
        try
        {
            SmsServicesClient objWebReference = new SmsServicesClient();
            Hashtable htIn = new Hashtable();
            DataTable dtbl = new DataTable();
            htIn.Add("Identity", "GridBind");

            // A typed page number takes priority over ViewState. For example, "3" sends 3, while
            // an empty box or "0" falls back to ViewState["PageNumber"]. The search, previous and
            // next handlers clear the box first so their ViewState value is the one used.
            if (txtPageNo.Text != null && txtPageNo.Text != String.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                htIn.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                htIn.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }
            // The "Search" key is added only when the box has text, so an empty search sends no
            // filter entry at all.
            if (txtSearch.Text != null && txtSearch.Text != "")
            {
                htIn.Add("Search", txtSearch.Text);
            }
            dtbl = objWebReference.GetTable("USP_stkMstBookSet", htIn);
            if (dtbl.Rows.Count > 0)
            {
                grdBookSet.DataSource = dtbl;
                grdBookSet.DataBind();
                // The record count is read from the "count" column of the first row and kept in
                // ViewState["CountRecord"] for the paging handlers; an empty result stores 0.
                lblRecordCount.Text = dtbl.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dtbl.Rows[0]["count"];
            }
            else
            {

                // Binding a null source clears the rows left from the previous bind.
                grdBookSet.DataSource = null;
                grdBookSet.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            objWebReference = null;
            htIn = null;
            dtbl = null;
        }
        catch (Exception Ex)
        {
            ShowMessage(Ex.Message);
        }
    }
    #endregion

    #region "GetData"
    /// <summary>
    /// Loads one record by ID through the "GetData" identity into the popup fields. When no row
    /// comes back the fields keep their previous values. lblID keeps the ID for the update branch
    /// of btnSave_Click.
    /// </summary>
    private void GetData(int ID)
    {
        SmsServicesClient objWebReference = new SmsServicesClient();
        Hashtable htIn = new Hashtable();
        DataTable dtbl = new DataTable();
        htIn.Add("Identity", "GetData");
        htIn.Add("ID", ID);
        dtbl = objWebReference.GetTable("USP_stkMstBookSet", htIn);
        if (dtbl.Rows.Count > 0)
        {
            lblID.Text = dtbl.Rows[0]["ID"].ToString();
            txtBookSet.Text = dtbl.Rows[0]["BookSetName"].ToString();
        }
    }
    #endregion

    #region "Delete"
    /// <summary>
    /// Runs the "Delete" identity for the given ID. A positive affected count is treated as
    /// success, and the grid is rebound so the removed row disappears. Zero or less leaves the grid
    /// as it was and shows a failure message.
    /// </summary>
    private void Delete(int ID)
    {
        SmsServicesClient objWebReference = new SmsServicesClient();
        Hashtable htIn = new Hashtable();
        htIn.Add("ID", ID);
        htIn.Add("Identity", "Delete");
        int output = objWebReference.GetExecuteQuery("USP_stkMstBookSet", htIn);
        if (output > 0)
        {
            lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale5' class='well'><h4>" + ("Record Deleted Successfully") + "</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>" + ("Close") + "</a></div></div>";
            bindGrdBookSet();
        }
        else
        {
            lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error5' class='well'><h4>" + ("Record Not Deleted") + "</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>" + ("Close") + "</a></div></div>";
        }
    }
    #endregion

    #region "Clear"
    /// <summary>
    /// Empties the name box and both message labels and hides the labels. lblID is not touched, and
    /// the add branch of btnSave_Click does not read it.
    /// </summary>
    private void Clear()
    {
        txtBookSet.Text = string.Empty;
        lblMsg.Text = string.Empty;
        lblMsg.Style.Add("display", "none");
        lblErrorMsg.Text = string.Empty;
        lblErrorMsg.Style.Add("display", "none");
    }
    #endregion


    #region "btnSave_Click"
    /// <summary>
    /// The branch depends on both btnSave.Text and the matching flag: "Save" needs UADD and
    /// "Update" needs UEDIT. Anything else, including a mode whose flag is not "True", falls
    /// through to the denial message. Success messages go to lblErrorMsg and failure messages to
    /// lblMsg. Exceptions from the service calls end up in a browser alert via ShowMessage.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblErrorMsg.Style.Add("display", "block");
        try
        {
            if (btnSave.Text == "Save" && ViewState["UADD"].ToString() == "True")
            {
                SmsServicesClient objWebReference = new SmsServicesClient();
                Hashtable htIn = new Hashtable();
                htIn.Add("BookSetName", txtBookSet.Text);
                htIn.Add("Identity", "Insert");
                // A positive affected count from "Insert" counts as saved and triggers a rebind of
                // the current page.
                int output = objWebReference.GetExecuteQuery("USP_stkMstBookSet", htIn);
                if (output > 0)
                {
                    lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>" + ("Record Saved Successfully") + "</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>" + ("Close") + "</a></div></div>";
                    bindGrdBookSet();
                }
                else
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>" + ("Record Not Saved !!") + "</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>" + ("Close") + "</a></div></div>";
                }
                objWebReference = null;
                htIn = null;
            }
            else if (btnSave.Text == "Update" && ViewState["UEDIT"].ToString() == "True")
            {
                lblErrorMsg.Style.Add("display", "block");
                SmsServicesClient objWebReference = new SmsServicesClient();
                Hashtable htIn = new Hashtable();
                htIn.Add("BookSetName", txtBookSet.Text);
                // The ID is sent as the text of lblID, filled earlier by GetData when the edit
                // popup opened.
                htIn.Add("ID", lblID.Text);
                htIn.Add("Identity", "update");
                int output = objWebReference.GetExecuteQuery("USP_stkMstBookSet", htIn);
                if (output > 0)
                {
                    lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>" + ("Record Updated Successfully") + "</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>" + ("Close") + "</a></div></div>";
                    bindGrdBookSet();
                }
                else
                {
                    lblMsg.ForeColor = System.Drawing.Color.Red;
                    lblMsg.Text = "Record Not Updated";
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>" + ("Record Not Updated") + "</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>" + ("Close") + "</a></div></div>";
                }
                objWebReference = null;
                htIn = null;
            }
            else
            {
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>" + ("Permission Denied...") + "</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>" + ("Close") + "</a></div></div>";
            }
        }
        catch (Exception Ex)
        {
            ShowMessage(Ex.Message);
        }
    }
    #endregion

    #region "ImgSearch_Click"
    /// <summary>
    /// A new search starts from page 1. The page box is cleared so bindGrdBookSet uses that
    /// ViewState value instead of an old typed number.
    /// </summary>
    protected void ImgSearch_Click(object sender, ImageClickEventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        bindGrdBookSet();
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
    }
    #endregion

    #region "Addnew_Click"
    /// <summary>
    /// Opening the popup for a new record clears leftovers from an earlier edit and sets btnSave to
    /// "Save", which btnSave_Click uses to run the insert.
    /// </summary>
    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        if (ViewState["UADD"].ToString() == "True")
        {
            Clear();
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            btnSave.Text = "Save";
        }
        else
        {
            lblErrorMsg.Style.Add("Display", "block");
            lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>" + ("Permission Denied...") + "</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>" + ("Close") + "</a></div></div>";
        }
    }
    #endregion

    #region "imgClose_Click"
    /// <summary>
    /// Closing the popup resets its fields and hides the popup and backdrop; nothing is sent to the
    /// service.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        Clear();
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
    }
    #endregion

    #region "btnPrev_Click"
    /// <summary>
    /// The page number only goes down while it is above 1, so the first page is the floor. For
    /// example, page 2 becomes 1, while on page 1 nothing is rebound. Clearing txtPageNo makes
    /// bindGrdBookSet use the decremented ViewState value.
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
                bindGrdBookSet();
            }
        }
        catch (Exception Ex)
        {
            ShowMessage(Ex.Message);
        }
    }
    #endregion

    #region "btnNext_Click"
    /// <summary>
    /// Clears the typed page so the bind uses ViewState["PageNumber"]. It then moves forward one
    /// page and rebinds only when the value computed from the record count and the page number is
    /// above 10; otherwise nothing changes.
    /// </summary>
    protected void btnNext_Click(object sender, ImageClickEventArgs e)
    {
        lblErrorMsg.Text = string.Empty;
        lblErrorMsg.Style.Add("display", "none");

        txtPageNo.Text = string.Empty;
        double dblPageCount = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
        decimal PageCount = (int)Math.Ceiling(dblPageCount);
        if (PageCount > 10)
        {
            ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
            bindGrdBookSet();
        }
    }
    #endregion

    #region "btnGrdGO_Click"
    /// <summary>
    /// A page number is accepted only when it is non-empty, not "0", and parses as an integer. The
    /// typed text stays in txtPageNo, and bindGrdBookSet reads it from there first. Text that fails
    /// these checks gets the error popup.
    /// </summary>
    protected void btnGrdGO_Click(object sender, EventArgs e)
    {
        lblErrorMsg.Text = string.Empty;
        lblErrorMsg.Style.Add("display", "block");
        int goPage;
        if (txtPageNo.Text != null && txtPageNo.Text != String.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0" && int.TryParse(txtPageNo.Text.Trim(), out goPage))
        {
            // The page count is the stored record count divided by 10 and rounded up. For example,
            // 23 records give 2.3, rounded to 3, so pages up to 3 are shown and 4 is ignored
            // without a message.
            double dblPageCount2 = Convert.ToDouble(ViewState["CountRecord"]) / 10;
            decimal PageCount2 = (int)Math.Ceiling(dblPageCount2);
            if (PageCount2 >= goPage)
            {
                ViewState["PageNumber"] = goPage;
                bindGrdBookSet();
            }
        }
        else
        {
            lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>" + ("Can't go by Zero(0) or blank text.") + "</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>" + ("Close") + "</a></div></div>";
        }
    }
    #endregion

    #region "ShowMessage"
    /// <summary>
    /// Shows the message as a browser alert. JavaScriptStringEncode escapes quotes and line breaks
    /// so the text stays inside the single-quoted literal. Registering through ScriptManager makes
    /// the script run after partial postbacks in the UpdatePanel too. Because the key
    /// "Confirmation" is fixed, a second registration in the same request with the same type and
    /// key is ignored.
    /// </summary>
    private void ShowMessage(string msg)
    {
        string script = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", script, true);
    }
    #endregion
}
