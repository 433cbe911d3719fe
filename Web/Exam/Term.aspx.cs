/*
 * Maintains the exam-term list: a logged-in admin, or a user whose rights allow it, sees a grid of
 * terms and a modal form for adding or editing one. Rights are worked out once on the first load
 * and kept in ViewState as the text flags UADD, UDELETE, UEDIT, UPRINT and UVIEW, which the later
 * postback handlers compare against "True". The modal is the light and fade panels shown or hidden
 * through their display style. btnSaveTerm's caption decides whether a save inserts or updates:
 * btnADD_Click sets it to "Save", and GetData sets it to "Update" once it finds a row. All data
 * goes through SmsServicesClient calls to USP_mstExamTerm and USP_login, each selected by an
 * "Identity" key, and most errors end up as a browser alert through ShowMessage.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data;
using WebService;
using System.Collections;


public partial class Exam_Term : System.Web.UI.Page
{
    #region Page Lifecycle

    /// <summary>
    /// Setup runs only on the first request. On postbacks the flags already in ViewState and the
    /// controls' own state carry over, so handlers don't repeat the permission lookup or the data
    /// binding.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Without a Userid in session the visitor is sent to the login page before anything else
        // runs.
        if (Session["Userid"] != null)
        {
            if (!IsPostBack)
            {
                // UserType is read without a null check, so it must be in session whenever Userid
                // is. A type other than ADMIN or USER matches neither branch, so no flags are set
                // and nothing is bound.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    // Admins get all five rights directly, with no database lookup.
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";

                    AllContent.Visible = true;
                    // The grid and the month list are filled only here and, for the grid, again
                    // after a successful save.
                    this.BindGridVeiwTerm();
                    this.BindMonths();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // CheckPermission has to run first because the next line reads the UVIEW flag
                    // it writes.
                    this.CheckPermission();
                    // CheckPermission fills UVIEW on every path. A user with no permission row, or
                    // whose lookup fails, gets "False" and sees the denial message.
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        this.BindGridVeiwTerm();
                        this.BindMonths();
                    }
                    else
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied..!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
        }
        else
        {
            // Passing true ends the response, so no later part of the page lifecycle runs after
            // the redirect.
            Response.Redirect("~/Login.aspx", true);
        }
    }

    #endregion

    #region Permission Methods

    /// <summary>
    /// Check user permissions from database
    /// </summary>
    private void CheckPermission()
    {
        // Sends the session credentials and the menu name "Exam Term" to USP_login and copies the
        // first returned row's five columns into ViewState as text. Callers compare with "True",
        // so a bit column (whose ToString gives "True"/"False") works, but a value stored as "1"
        // counts as denied.
        try
        {
            SmsServicesClient objclient = new SmsServicesClient();
            Hashtable Ht = new Hashtable();
            DataTable dt = new DataTable();

            Ht.Add("Identity", "CheckPermission");
            Ht.Add("UserName", Session["UserName"]);
            Ht.Add("Password", Session["Password"]);
            Ht.Add("MenuName", "Exam Term");

            dt = objclient.GetTable("USP_login", Ht);

            // Load permissions from db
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
                // Blocked user: no permissions granted
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";
            }
            objclient = null;
            Ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            // On failure the exception text goes into the page content label, and all rights are
            // cleared so the page stays closed.
            lblContentMessage.Text = ex.Message;
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
        }
    }

    #endregion

    #region Event Handlers - Grid Operations

    /// <summary>
    /// Add new exam term (opens modal)
    /// </summary>
    protected void btnADD_Click(object sender, EventArgs e)
    {
        // Switching the caption to "Save" makes btnSaveTerm_Click take the insert path. Only the
        // name and ID are cleared; the dropdowns and alert text keep whatever the last edit
        // loaded.
        light.Style.Add("display", "block");
        fade.Style.Add("display", "block");
        btnSaveTerm.Text = "Save";
        lblID.Text = string.Empty;
        txtName.Text = string.Empty;
        txtName.Enabled = true;
    }

    /// <summary>
    /// Open the selected row for editing
    /// </summary>
    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // The command argument is parsed as an integer term ID, so a non-numeric argument throws a
        // FormatException, which nothing here catches. This handler does not check UEDIT.
        string status = e.CommandArgument.ToString();
        light.Style.Add("display", "block");
        fade.Style.Add("display", "block");

        GetData(Convert.ToInt32(status));
        lblTermmsg.Style.Add("display", "none");
    }

    /// <summary>
    /// Handle grid row commands
    /// </summary>
    protected void GridVeiwTerm_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // Only the "Edits" command does anything here; any other command name is ignored.
        if (e.CommandName == "Edits")
        {
            if (ViewState["UEDIT"].ToString() == "True")
            {
                lblTermmsg.Style.Add("display", "none");
                string status = e.CommandArgument.ToString();
                light.Style.Add("display", "block");
                fade.Style.Add("display", "block");

                // GetData loads the row and switches the save button to "Update".
                GetData(Convert.ToInt32(status));

                // Enable decimal point based on round status
                if (ddlRoundMark.Text.ToUpper() == "NO")
                    ddlDecimalPoint.Enabled = false;
                else
                    ddlDecimalPoint.Enabled = true;

                // The term name is locked while editing; btnADD_Click unlocks it again for new
                // entries.
                txtName.Enabled = false;
            }
            else
                lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied..!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }

    #endregion

    #region Event Handlers - Form Operations

    /// <summary>
    /// Close modal dialog
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        // Hiding both panels closes the modal, and the pending result message is cleared so it
        // doesn't show when the modal is next opened.
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblTermmsg.Text = string.Empty;
        lblTermmsg.Style.Add("display", "none");
    }

    /// <summary>
    /// Handle round mark selection - toggle decimal point field
    /// </summary>
    protected void ddlRoundMark_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Round "NO" turns off decimal-point entry; any other value turns it on.
        lblTermmsg.Style.Add("display", "none");

        // If round is "NO", disable decimal point
        if (ddlRoundMark.Text.ToUpper() == "NO")
            ddlDecimalPoint.Enabled = false;
        else
            ddlDecimalPoint.Enabled = true;
    }

    /// <summary>
    /// Save or Update exam term
    /// </summary>
    protected void btnSaveTerm_Click(object sender, EventArgs e)
    {
        // The result label is shown up front; if an exception occurs, ShowMessage hides it again
        // and shows an alert instead.
        lblTermmsg.Style.Add("display", "block");

        try
        {
            // === INSERT New Record ===
            if (btnSaveTerm.Text == "Save")
            {
                // Convert.ToString turns a missing flag into an empty string, so a missing flag
                // denies the action instead of throwing.
                if (Convert.ToString(ViewState["UADD"]) != "True")
                {
                    lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied..!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    return;
                }

                SmsServicesClient objclient = new SmsServicesClient();
                Hashtable Ht = new Hashtable();

                Ht.Add("TermName", txtName.Text);
                Ht.Add("Round", ddlRoundMark.SelectedValue);
                // DecimalPoint is sent even when its dropdown is disabled (Round "NO"), carrying
                // whatever value it last held.
                Ht.Add("DecimalPoint", ddlDecimalPoint.SelectedValue);
                Ht.Add("feePaidUptoMonth", ddlpaiduptomonth.SelectedValue);
                Ht.Add("PercentageRound", ddlPerDecimal.SelectedValue);
                Ht.Add("AlertMessage", txtAlert.Text.Trim());
                Ht.Add("Identity", "Insert");

                // Any positive return value counts as saved; zero or a negative value shows the
                // failure message.
                int result = objclient.GetExecuteQuery("USP_mstExamTerm", Ht);

                if (result > 0)
                {
                    lblTermmsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    // The grid is rebound so the new row appears, while the modal stays open
                    // showing the result.
                    this.BindGridVeiwTerm();
                }
                else
                {
                    lblTermmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Saved !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }

            // === UPDATE Existing Record ===
            if (btnSaveTerm.Text == "Update")
            {
                if (Convert.ToString(ViewState["UEDIT"]) != "True")
                {
                    lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied..!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    return;
                }

                lblTermmsg.Style.Add("display", "block");

                SmsServicesClient objclient = new SmsServicesClient();
                Hashtable Ht = new Hashtable();

                // The ID comes from the hidden label that GetData filled, and it is sent as text.
                Ht.Add("ID", lblID.Text);
                Ht.Add("TermName", txtName.Text);
                Ht.Add("Round", ddlRoundMark.SelectedValue);
                Ht.Add("DecimalPoint", ddlDecimalPoint.SelectedValue);
                Ht.Add("PercentageRound", ddlPerDecimal.SelectedValue);
                Ht.Add("feePaidUptoMonth", ddlpaiduptomonth.SelectedValue);
                Ht.Add("AlertMessage", txtAlert.Text.Trim());
                Ht.Add("Identity", "Update");

                int result = objclient.GetExecuteQuery("USP_mstExamTerm", Ht);

                if (result > 0)
                {
                    lblTermmsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    this.BindGridVeiwTerm();
                }
                else
                {
                    lblTermmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Updated</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
        }
        catch (Exception ex)
        {
            // Service or conversion errors from either path show up as a browser alert.
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Reset form to default values
    /// </summary>
    protected void btnResetTerm_Click(object sender, EventArgs e)
    {
        // Only the name and the round choice are cleared. A SelectedIndex of -1 removes the
        // selection, so the list falls back to its first item; the other fields and the enabled
        // state of the decimal dropdown stay as they were.
        txtName.Text = string.Empty;
        ddlRoundMark.SelectedIndex = -1;
        lblTermmsg.Style.Add("display", "none");
    }

    #endregion

    #region Database Operations

    /// <summary>
    /// Bind all exam terms to grid
    /// </summary>
    private void BindGridVeiwTerm()
    {
        // Binding null when there are no rows makes the grid drop any earlier rows and show its
        // empty state.
        try
        {
            SmsServicesClient objclient = new SmsServicesClient();
            Hashtable Ht = new Hashtable();
            DataTable dt = new DataTable();

            Ht.Add("Identity", "BindTerm");
            dt = objclient.GetTable("USP_mstExamTerm", Ht);

            if (dt.Rows.Count > 0)
            {
                GridVeiwTerm.DataSource = dt;
                GridVeiwTerm.DataBind();
            }
            else
            {
                GridVeiwTerm.DataSource = null;
                GridVeiwTerm.DataBind();
            }

            objclient = null;
            Ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Get exam term data by ID for editing
    /// </summary>
    private void GetData(int ID)
    {
        // If no row matches the ID, the form is left as it was and the caption keeps its earlier
        // value. For example, a form opened through btnADD would still say "Save", so saving would
        // insert rather than update.
        lblTermmsg.Style.Add("display", "none");
        try
        {
            SmsServicesClient objclient = new SmsServicesClient();
            Hashtable Ht = new Hashtable();
            DataTable dt = new DataTable();

            Ht.Add("Identity", "GetData");
            Ht.Add("ID", ID);
            dt = objclient.GetTable("USP_mstExamTerm", Ht);

            if (dt.Rows.Count > 0)
            {
                btnSaveTerm.Text = "Update";
                lblID.Text = dt.Rows[0]["ID"].ToString();
                txtName.Text = dt.Rows[0]["TermName"].ToString();
                // Setting Text on a list control selects the item with that value. A stored value
                // that isn't in the list throws, and the catch below turns that into an alert.
                ddlRoundMark.Text = dt.Rows[0]["Round"].ToString();
                ddlDecimalPoint.Text = dt.Rows[0]["DecimalPoint"].ToString();
                ddlPerDecimal.Text = dt.Rows[0]["PercentageRound"].ToString();
                // The term stores the month by the ID used as the value field in BindMonths. An ID
                // of "0" matches the "Select" placeholder.
                ddlpaiduptomonth.SelectedValue = Convert.ToString(dt.Rows[0]["FeePaiduptoMonth"]);
                ddlpaiduptomonth.DataBind();
                txtAlert.Text = Convert.ToString(dt.Rows[0]["AlertMessage"]);
            }
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Bind month dropdown
    /// </summary>
    private void BindMonths()
    {
        // The result table must have MonthName and ID columns; otherwise adding the placeholder
        // row throws and the error is shown as an alert.
        try
        {
            SmsServicesClient objclient = new SmsServicesClient();
            Hashtable Ht = new Hashtable();
            DataTable dt = new DataTable();

            Ht.Add("Identity", "mstBindMonth");

            dt = objclient.GetTable("USP_mstExamTerm", Ht);

            // Add "Select" option at the beginning
            DataRow dr = dt.NewRow();
            dr["MonthName"] = "Select";
            dr["ID"] = "0";
            // Putting the placeholder at index 0 makes "Select" the default entry, with the value
            // "0" standing for no month chosen.
            dt.Rows.InsertAt(dr, 0);

            ddlpaiduptomonth.DataSource = dt;
            ddlpaiduptomonth.DataTextField = "MonthName";
            ddlpaiduptomonth.DataValueField = "ID";
            ddlpaiduptomonth.DataBind();
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    #endregion

    #region Helper Methods

    /// <summary>
    /// Display message to user
    /// </summary>
    private void ShowMessage(string msg)
    {
        // JavaScriptStringEncode escapes quotes and line breaks, so the message cannot end the
        // single-quoted script string early. Because the key is fixed, only one such alert is
        // registered per response.
        lblTermmsg.Style.Add("display", "none");
        string script = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, GetType(), "Confirmation", script, true);
    }

    #endregion

}
