/*
 * Serves a page that lists school events in a paged grid and lets permitted users add, edit and
 * delete them through a popup form, with every data call going to the USP_mstEvent procedure
 * through a web service client. Page_Load does its work only on the first request. It redirects
 * when no user is in session, fills five permission flags in ViewState and binds the first page.
 * Those flags, the current page number, the total record count and the ID being edited all live in
 * ViewState, and later postback handlers read them. Insert and update share btnSave, and its
 * caption chooses the operation: GetData sets it to Update, while the add and reset handlers set
 * it back to Save.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Collections;

/// <summary>
/// Code-behind page whose protected fields are the markup controls it reads and writes;
/// implementing IRequiresSessionState makes Session available to every handler.
/// </summary>
public class Masters_SchoolEvent : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    protected ScriptManager ScriptManager1;
    protected UpdateProgress UpdateProgress2;
    protected Label lblPageName;
    protected Label lblErrorMsg;
    protected Label lblSearch;
    protected TextBox txtTitle;
    protected Label Label1;
    protected TextBox txtDateSelect;
    protected AjaxControlToolkit.CalendarExtender CalendarExtender1;
    protected Button btnSearch;
    protected Button btnAddNew;
    protected GridView grdEventShow;
    protected Label lblRecordCount;
    protected ImageButton imgPrev;
    protected ImageButton imgNext;
    protected TextBox txtPageNo;
    protected Button btnGo;
    protected HtmlGenericControl AllContent;
    protected Label lblContentMessage;
    protected ImageButton imgClose;
    protected Label lblEventDate;
    protected TextBox txtDate;
    protected AjaxControlToolkit.CalendarExtender txtDate_CalendarExtender;
    protected Label lblEventTitle;
    protected TextBox txtEventTitle;
    protected Label lblEventTime;
    protected TextBox txtEventTime;
    protected Label lblEventVenue;
    protected TextBox txtEventVenue;
    protected Label lblEventDesc;
    protected TextBox txtEventDesc;
    protected Label lblAT1Url;
    protected TextBox txtAT1Url;
    protected Label lblAT2Url;
    protected TextBox txtAT2Url;
    protected Label lblMsg;
    protected Button btnSave;
    protected Button btnReset;
    protected HtmlGenericControl light;
    protected HtmlGenericControl fade;
    protected UpdatePanel UpdatePanel1;
    protected TextBox txtTabHidden;

    protected void Page_Load(object sender, EventArgs e)
    {
        // With no UserID the user goes to the login page, and Redirect with true ends the response
        // so nothing below runs.
        if (Session["UserID"] != null)
        {
            // Setup runs only on the first request; on postbacks the permission flags and page
            // number come back from ViewState.
            if (!IsPostBack)
            {
                this.ViewState["PageNumber"] = 1;
                // ADMIN gets all five flags as the string True without a lookup, and USER gets
                // them from CheckPermission. Any other UserType leaves the flags unset and binds
                // no grid.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    this.ViewState["UADD"] = "True";
                    this.ViewState["UDELETE"] = "True";
                    this.ViewState["UEDIT"] = "True";
                    this.ViewState["UPRINT"] = "True";
                    this.ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    grdShowEventDetails();
                    lblErrorMsg.Text = string.Empty;
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    CheckPermission();
                    // The flag is compared to the exact string True, as copied from the UVIEW
                    // column by CheckPermission.
                    if (this.ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        grdShowEventDetails();
                        lblErrorMsg.Text = string.Empty;
                    }
                    else
                    {
                        // The denial is an HTML popup placed in the label text, and the grid is
                        // not bound.
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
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
    /// Looks up the user's rights for the Event menu through USP_login with the CheckPermission
    /// identity and copies the first returned row's five columns into ViewState as strings. No row,
    /// or any exception, sets all five to False, so a failed lookup denies every action and the
    /// message shows in lblErrorMsg.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient SMS = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "CheckPermission");
            ht.Add("UserName", Session["UserName"]);
            ht.Add("Password", Session["Password"]);
            ht.Add("MenuName", "Event");
            dt = SMS.GetTable("USP_login", ht);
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
                this.ViewState["UADD"] = "False";
                this.ViewState["UDELETE"] = "False";
                this.ViewState["UEDIT"] = "False";
                this.ViewState["UPRINT"] = "False";
                this.ViewState["UVIEW"] = "False";
            }
            SMS = null;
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
            lblErrorMsg.Text = ex.Message;
        }

    }
    /// <summary>
    /// Accepts the popup date only when it matches dd/MM/yyyy exactly, with a two-digit day and
    /// month, a four-digit year and slashes, so a single-digit day fails. It then inserts or
    /// updates according to the button caption, and the UADD or UEDIT flag gates each. Save without
    /// the add right, or Update without the edit right, falls into the Permission Denied branch.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblMsg.Style.Add("display", "block");
        DateTime date;
        if (DateTime.TryParseExact(txtDate.Text, "dd/MM/yyyy", null, System.Globalization.DateTimeStyles.None, out date) == true)
        {
            try
            {
                if (btnSave.Text == "Save" && this.ViewState["UADD"].ToString() == "True")
                {
                    WebService.SmsServicesClient SMS = new WebService.SmsServicesClient();
                    Hashtable ht = new Hashtable();
                    FcmService fcmHelper = new FcmService();
                    // The trimmed text is sent, not the parsed DateTime, so the procedure receives
                    // the dd/MM/yyyy string.
                    ht.Add("EventDate", txtDate.Text.Trim());
                    ht.Add("EventTime", txtEventTime.Text.Trim());
                    ht.Add("EventTitle", txtEventTitle.Text.Trim());
                    ht.Add("EventVenue", txtEventVenue.Text.Trim());
                    ht.Add("EventDesc", txtEventDesc.Text.Trim());
                    ht.Add("FY", Session["FY"]);
                    ht.Add("UserID", Session["UserID"].ToString());
                    ht.Add("Identity", "Insert");
                    // The insert returns a dataset whose first table holds one row per
                    // notification recipient. An empty first table is reported as Record Already
                    // Exists.
                    DataSet ds = SMS.GetDataset("USP_mstEvent", ht);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        DataTable tokens = ds.Tables[0];
                        // Rows with an empty TokenID are skipped. For every other row the
                        // notification task is waited on through Result, so the click blocks until
                        // each send finishes. A faulted task throws from Result into the catch
                        // below after the insert has already happened.
                        foreach (DataRow row in tokens.Rows)
                        {
                            if (row["TokenID"].ToString() != "")
                            {
                                string response = fcmHelper.SendFcmNotificationAsync(row["TokenID"].ToString(), row["Tittle"].ToString(), row["Message"].ToString()).Result;
                            }
                        }
                        lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                        // The rebind shows the new event on the current page.
                        grdShowEventDetails();
                    }
                    else
                    {
                        lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Already Exists !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                    SMS = null;
                    ht = null;
                }
                else if (btnSave.Text == "Update" && this.ViewState["UEDIT"].ToString() == "True")
                {
                    lblMsg.Style.Add("display", "block");
                    WebService.SmsServicesClient SMS = new WebService.SmsServicesClient();
                    Hashtable ht = new Hashtable();
                    // The ID comes from the Edites row command, and Convert.ToInt32 turns a
                    // missing ViewState value into 0.
                    int id = Convert.ToInt32(this.ViewState["ID"]);
                    ht.Add("ID", id);
                    ht.Add("EventDate", txtDate.Text.Trim());
                    ht.Add("EventTime", txtEventTime.Text.Trim());
                    ht.Add("EventTitle", txtEventTitle.Text.Trim());
                    ht.Add("EventVenue", txtEventVenue.Text.Trim());
                    ht.Add("EventDesc", txtEventDesc.Text.Trim());
                    ht.Add("FY", Session["FY"]);
                    ht.Add("Identity", "Update");
                    // Any affected-row count above zero counts as updated; anything else shows
                    // Record Not Updated.
                    int result = SMS.GetExecuteQuery("USP_mstEvent", ht);
                    if (result > 0)
                    {
                        lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                        grdShowEventDetails();
                    }
                    else
                    {
                        lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Updated</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                    SMS = null;
                    ht = null;
                }
                else
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
            catch (Exception ex)
            {
                // The raw exception message replaces the popup text.
                lblMsg.Text = ex.Message;

            }

        }
        else
        {
            lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Please Check Date Format..!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

        }
        // Runs after every outcome, including the date-format error, and calls the client
        // OnClickLbrad function with the hidden tab value. JavaScriptStringEncode escapes quotes
        // and backslashes so the value stays inside the single-quoted argument.
        ScriptManager.RegisterStartupScript(Page, GetType(), "function", "OnClickLbrad('" + HttpUtility.JavaScriptStringEncode(txtTabHidden.Text) + "');", true);
    }

    /// <summary>
    /// With UADD True, shows the popup by displaying the light and fade elements, puts the form in
    /// Save mode and clears the fields; otherwise it shows a denial in lblErrorMsg.
    /// </summary>
    protected void btnAddNew_Click(object sender, EventArgs e)
    {

        if (this.ViewState["UADD"].ToString() == "True")
        {
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            btnSave.Text = "Save";
            // Reset clears every popup field except txtDate, and it also empties the search title
            // box.
            Reset();
            lblMsg.Text = string.Empty;
        }
        else
        {
            lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }

    }

    /// <summary>
    /// Binds the grid with the GridBind identity and no search filters. A nonzero page box value is
    /// sent as the page, and blank or 0 falls back to the ViewState page, so 3 in the box requests
    /// page 3. The first row's count column is taken as the total and saved as CountRecord for the
    /// paging handlers. An empty result binds the empty table and stores 0. A non-numeric page box
    /// makes Convert throw, and the message goes to lblErrorMsg.
    /// </summary>
    private void grdShowEventDetails()
    {
        try
        {
            WebService.SmsServicesClient SMS = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "GridBind");
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                ht.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                ht.Add("PageNumber", Convert.ToInt32(this.ViewState["PageNumber"]));
            }
            dt = SMS.GetTable("USP_mstEvent", ht);
            if (dt.Rows.Count > 0)
            {
                grdEventShow.DataSource = dt;
                grdEventShow.DataBind();
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                this.ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                grdEventShow.DataSource = dt;
                grdEventShow.DataBind();
                lblRecordCount.Text = "0";
                this.ViewState["CountRecord"] = 0;
            }
            SMS = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Edites loads the clicked row's event into the popup and rebinds the grid. No flag is checked
    /// here; the UEDIT check happens when Update is saved. Deletes needs UDELETE to be True.
    /// </summary>
    protected void grdEventShow_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edites")
        {
            lblErrorMsg.Style.Add("display", "none");
            lblMsg.Style.Add("display", "none");
            string ID = e.CommandArgument.ToString();
            // Stored so btnSave_Click can send it with the Update.
            this.ViewState["ID"] = ID;
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            // The CommandArgument must be numeric, or Convert.ToInt32 throws; this handler has no
            // catch.
            GetData(Convert.ToInt32(ID));
            grdShowEventDetails();
        }
        if (e.CommandName.ToString() == "Deletes")
        {
            lblErrorMsg.Style.Add("display", "block");
            if (this.ViewState["UDELETE"].ToString() == "True")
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
    /// Fills the popup fields from the GetData row for the given ID and switches the save button to
    /// Update. With no row, the fields and caption stay as they were. EventDate is shown as the
    /// procedure returns it, and saving requires dd/MM/yyyy, so the update passes the date check
    /// only when that text is in that format.
    /// </summary>
    private void GetData(int ID)
    {
        WebService.SmsServicesClient SMS = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();
        ht.Add("ID", ID);
        ht.Add("Identity", "GetData");
        dt = SMS.GetTable("USP_mstEvent", ht);
        if (dt.Rows.Count > 0)
        {
            txtDate.Text = dt.Rows[0]["EventDate"].ToString();
            txtEventTime.Text = dt.Rows[0]["EventTime"].ToString();
            txtEventTitle.Text = dt.Rows[0]["EventTitle"].ToString();
            txtEventVenue.Text = dt.Rows[0]["EventVenue"].ToString();
            txtEventDesc.Text = dt.Rows[0]["EventDesc"].ToString();
            btnSave.Text = "Update";
        }
        SMS = null;
        ht = null;
        dt = null;
    }

    /// <summary>
    /// Runs the Delete identity for the ID, then rebinds the grid only when the result is above
    /// zero. The outcome popup goes to lblErrorMsg, which the Deletes branch has already made
    /// visible.
    /// </summary>
    private void Delete(int ID)
    {
        try
        {
            WebService.SmsServicesClient SMS = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            ht.Add("ID", ID);
            ht.Add("Identity", "Delete");
            int result = SMS.GetExecuteQuery("USP_mstEvent", ht);
            if (result > 0)
            {
                lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                grdShowEventDetails();
            }
            else
            {
                lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Deleted</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            SMS = null;
            ht = null;
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Clears the form and returns the popup to insert mode. ViewState ID is left in place, but
    /// with the Save caption it is not read.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        lblMsg.Text = string.Empty;
        Reset();
        btnSave.Text = "Save";
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
    }


    /// <summary>
    /// Clears the text of the time, title, venue and description fields and the search title box,
    /// and hides both message labels. txtDate is left unchanged.
    /// </summary>
    private void Reset()
    {
        txtEventTime.Text = string.Empty;
        txtEventTitle.Text = string.Empty;
        txtEventVenue.Text = string.Empty;
        txtEventDesc.Text = string.Empty;
        txtTitle.Text = string.Empty;
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
    }

    /// <summary>
    /// Jumps to a typed page if it does not exceed the last page, which is CountRecord divided by
    /// 10 and rounded up. For 23 records, 2.3 rounds to 3, so pages 1 to 3 are accepted and 4 is
    /// ignored without a message. The accepted page is saved to PageNumber, and btnSearch_Click1
    /// rebinds with a null sender, which keeps the page and the current filters.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                double result = Convert.ToDouble(this.ViewState["CountRecord"]) / 10;
                double Lastdatapage = Math.Ceiling(result);
                // A non-numeric entry throws here, and the message is shown by the catch.
                if (Lastdatapage >= Convert.ToInt32(txtPageNo.Text))
                {
                    lblErrorMsg.Text = string.Empty;
                    this.ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    btnSearch_Click1(null, null);
                }
            }
            else
            {
                lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }

        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Hides the popup and both messages but leaves the field values and the button caption, so
    /// reopening through Edites or Add New sets them again.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblMsg.Text = string.Empty;
        lblErrorMsg.Text = string.Empty;
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
    }

    /// <summary>
    /// Clears the typed page so the ViewState page drives the request, then steps back one page
    /// only while the page is above 1. On page 1 nothing is rebound.
    /// </summary>
    protected void imgPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(this.ViewState["PageNumber"]) > 1)
            {
                this.ViewState["PageNumber"] = Convert.ToInt32(this.ViewState["PageNumber"]) - 1;
                // The null sender tells btnSearch_Click1 to keep the page just set instead of
                // restarting at 1.
                btnSearch_Click1(null, null);
            }

        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Clears the typed page so the ViewState page is used, then advances PageNumber by one and
    /// rebinds through btnSearch_Click1 when the check below passes. Otherwise the grid stays as it
    /// is.
    /// </summary>
    protected void imgNext_Click(object sender, ImageClickEventArgs e)
    {
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            double result = Convert.ToDouble(this.ViewState["CountRecord"]) / Convert.ToDouble(this.ViewState["PageNumber"]);
            double Lastdatapage = Math.Ceiling(result);
            if (Lastdatapage > Convert.ToDouble("10"))
            {
                this.ViewState["PageNumber"] = Convert.ToInt32(this.ViewState["PageNumber"]) + 1;
                btnSearch_Click1(null, null);
            }

        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }

    }

    /// <summary>
    /// Shared by the Search button and the paging handlers. A real click, which has a non-null
    /// sender, restarts at page 1 and clears the typed page, while the null sender from paging
    /// keeps PageNumber. Blank date or title boxes are sent as empty strings, and the date filter
    /// is passed as typed without format checks. Binding, the count column and CountRecord work as
    /// in grdShowEventDetails, but here the filters are included.
    /// </summary>
    protected void btnSearch_Click1(object sender, EventArgs e)
    {
        if (sender != null)
        {
            this.ViewState["PageNumber"] = 1;
            txtPageNo.Text = string.Empty;
        }
        try
        {
            string EventDate = string.Empty;
            string EventTitle = string.Empty;
            WebService.SmsServicesClient SMS = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            if (txtDateSelect.Text.Trim() != "")
            {
                EventDate = txtDateSelect.Text.Trim();

            }
            if (txtTitle.Text.Trim() != "")
            {
                EventTitle = txtTitle.Text.Trim();

            }
            ht.Add("Identity", "GridBind");
            ht.Add("EventDate", EventDate);
            ht.Add("EventTitle", EventTitle);
            // btnGo_Click leaves its typed value in the box, so that value is sent, matching the
            // PageNumber it just saved.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                ht.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                ht.Add("PageNumber", Convert.ToInt32(this.ViewState["PageNumber"]));
            }
            dt = SMS.GetTable("USP_mstEvent", ht);
            if (dt.Rows.Count > 0)
            {
                grdEventShow.DataSource = dt;
                grdEventShow.DataBind();
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                this.ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                grdEventShow.DataSource = dt;
                grdEventShow.DataBind();
                lblRecordCount.Text = "0";
                // Storing 0 makes btnGo_Click accept no page until a search returns rows.
                this.ViewState["CountRecord"] = 0;
            }
            SMS = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }
}
