/*
 * Manages holiday records per branch and financial year through a paged, searchable grid filtered
 * by a branch drop-down. A popup form adds, loads, updates and deletes a holiday with a name, a
 * from date and a to date. Each data call goes through SmsServicesClient to USP_mstAttHoliday,
 * where the Identity entry in the Hashtable picks the operation and the session's FY scopes the
 * records. Page_Load stores five permission flags in ViewState as strings, and the add, edit and
 * delete paths read them. The record being edited is tracked in ViewState ID and the save button's
 * caption, and paging uses ViewState PageNumber and CountRecord with ten rows per page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using WebService;

public partial class Payroll_StaffHoliday : System.Web.UI.Page
{
    /// <summary>
    /// Sets up state only on the first request from a logged-in session. ADMIN gets all five flags
    /// as True; USER loads them from the service and sees content only when UVIEW is True. Any
    /// other user type takes neither branch.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {

                ViewState["PageNumber"] = 1;
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    Master.FindControl("lbPageName");
                    // BindBranch runs before GridBind because GridBind filters by
                    // ddlBranch.SelectedValue.
                    BindBranch();
                    GridBind();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        Master.FindControl("lbPageName");
                        BindBranch();
                        GridBind();
                    }
                    else
                    {
                        lblpermission.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
            }
            // Runs on every logged-in request, postbacks included, before the event handlers, so
            // only a message set by the current handler is shown.
            LblMessage.Text = string.Empty;
        }
        else
        {
            Response.Redirect("~/Login.aspx", true);
        }
    }

    /// <summary>
    /// Reads the user's rights for the Holiday menu from USP_login into the five ViewState flags.
    /// No row, or any exception, leaves all of them False, and the exception text goes to
    /// LblMessage.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            SmsServicesClient ws = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "CheckPermission");
            ht.Add("UserName", Session["UserName"]);
            ht.Add("Password", Session["Password"]);
            ht.Add("MenuName", "Holiday");
            dt = ws.GetTable("USP_login", ht);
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
            LblMessage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Binds the same branch table to the form's ddlBranchID and the filter ddlBranch, with
    /// ShortCode as text and ID as value. The list depends on the session's user and FY. No
    /// placeholder row is added, so the first branch is selected by default. A failure is shown as
    /// an alert.
    /// </summary>
    private void BindBranch()
    {
        try
        {
            SmsServicesClient ws = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "BindBranch");
            ht.Add("UserID", Session["Userid"].ToString());
            ht.Add("FY", Session["FY"].ToString());
            dt = ws.GetTable("Usp_MasterBindData", ht);
            ddlBranchID.DataTextField = "ShortCode";
            ddlBranchID.DataValueField = "ID";
            ddlBranchID.DataSource = dt;
            ddlBranchID.DataBind();

            ddlBranch.DataTextField = "ShortCode";
            ddlBranch.DataValueField = "ID";
            ddlBranch.DataSource = dt;
            ddlBranch.DataBind();
            ws = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// The caption picks the required flag: Save needs UADD, and any other caption needs UEDIT.
    /// Convert.ToString turns a missing flag into an empty string, which fails the check instead of
    /// throwing. In Save mode the name, from date and to date must be non-empty, checked in that
    /// order.
    /// </summary>
    protected void BtnSave_Click(object sender, EventArgs e)
    {
        LblMessage.Style.Add("display", "block");
        try
        {
            string perm = BtnSave.Text == "Save" ? "UADD" : "UEDIT";
            if (Convert.ToString(ViewState[perm]) != "True")
            {
                LblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                return;
            }
            if (BtnSave.Text == "Save")
            {
                if (TxtHolidayName.Text == "")
                {
                    LblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Please Enter Name!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    return;
                }
                else if (TxtCalendarFromDate.Text == "")
                {
                    LblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Please Select Date !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    return;
                }
                else if (TxtCalendarToDate.Text == "")
                {
                    // This check does not return, unlike the two above it, so the grid is still
                    // rebound at the end of the method.
                    LblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Please Select Date !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                else
                {
                    SmsServicesClient ws = new SmsServicesClient();
                    Hashtable ht = new Hashtable();
                    ht.Add("FY", Session["FY"]);
                    ht.Add("BranchID", ddlBranchID.SelectedValue);
                    ht.Add("HolidayName", TxtHolidayName.Text.Trim());
                    ht.Add("FromDate", TxtCalendarFromDate.Text.Trim());
                    ht.Add("ToDate", TxtCalendarToDate.Text.Trim());
                    ht.Add("Identity", "Insert");
                    // Any non-positive result is reported as an existing record.
                    int id = ws.GetExecuteQuery("USP_mstAttHoliday", ht);
                    if (id > 0)
                    {
                        LblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

                    }
                    else
                    {
                        LblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Exist !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";


                    }
                    ws = null;
                    ht = null;
                }
            }
            else
            {
                // In Update mode, Update rebinds the grid itself on success, and the call at the
                // end of this method rebinds it again.
                LblMessage.Text = string.Empty;
                LblMessage.Style.Add("display", "block");
                Update();
            }
        }
        catch (Exception ex)
        {
            LblMessage.Text = ex.Message;
        }
        // Reached after an insert, an update, the missing to-date message or a caught exception.
        // The permission return and the first two validation returns skip it.
        GridBind();
    }

    protected void BtnReset_Click(object sender, EventArgs e)
    {
        Reset();
    }

    /// <summary>
    /// Returns the form to insert mode and clears the search box before rebinding, so the grid
    /// reloads without the search filter. The dates are cleared after the rebind, which does not
    /// read them.
    /// </summary>
    private void Reset()
    {
        ddlBranchID.SelectedIndex = -1;
        ddlBranch.SelectedIndex = -1;
        LblMessage.Text = string.Empty;
        LblMessage.Style.Add("display", "none");
        TxtHolidayName.Text = string.Empty;
        BtnSave.Text = "Save";
        TxtSearch.Text = string.Empty;
        GridBind();
        TxtCalendarFromDate.Text = string.Empty;
        TxtCalendarToDate.Text = string.Empty;
    }
    /// <summary>
    /// Builds the query for one page of holidays. A page typed in txtPageNo is used if it parses
    /// and is not 0; otherwise ViewState PageNumber is used. Search is sent only when the search
    /// box has text, and the branch filter is always sent. The first row's count column is the
    /// total match count, kept in ViewState CountRecord for the paging handlers. An empty result
    /// still binds the empty table so the grid clears, and stores the count as the string 0.
    /// </summary>
    private void GridBind()
    {

        SmsServicesClient ws = new SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();
        ht.Add("Identity", "GridBind");
        ht.Add("FY", Session["FY"]);
        int typedPage;
        if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0" && int.TryParse(txtPageNo.Text.Trim(), out typedPage))
        {
            ht.Add("PageNumber", typedPage);
        }
        else
        {
            ht.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
        }
        if (TxtSearch.Text != null && TxtSearch.Text != "")
        {
            ht.Add("Search", TxtSearch.Text);
        }
       ht.Add("BranchID", ddlBranch.SelectedValue);
        dt = ws.GetTable("USP_mstAttHoliday", ht);
        if (dt.Rows.Count > 0)
        {
            grdholiday.DataSource = dt;
            grdholiday.DataBind();
            LblRecord.Text = dt.Rows[0]["count"].ToString();
            ViewState["CountRecord"] = dt.Rows[0]["count"];
        }
        else
        {
            grdholiday.DataSource = dt;
            grdholiday.DataBind();
            ViewState["Count"] = "0";
            LblRecord.Text = "0";
            ViewState["CountRecord"] = "0";
        }
        ws = null;
        ht = null;
        dt = null;
    }

    /// <summary>
    /// Edit requires UEDIT. It stores the record ID in ViewState ID, which Update reads on the
    /// later save, and opens the popup with the record loaded. Delete requires UDELETE. Both
    /// command arguments must parse as integers.
    /// </summary>
    protected void grdholiday_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edits")
        {
            if (ViewState["UEDIT"].ToString() == "True")
            {
                lblErrormsg.Style.Add("display", "none");
                string ID = e.CommandArgument.ToString();
                ViewState["ID"] = ID;
                light.Style.Add("display", "block");
                fade.Style.Add("display", "block");
                GetData(Convert.ToInt32(ID));
            }
            else
            {
                lblpermission.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        if (e.CommandName == "Deletes")
        {
            lblpermission.Text = "";
            if (ViewState["UDELETE"].ToString() == "True")
            {
                lblErrormsg.Style.Add("display", "Block");
                string id = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(id));
                // Delete already rebinds on success, so a successful delete binds the grid twice.
                GridBind();

            }
            else
            {
                lblpermission.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4> Permission Denied..</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

            }
        }
    }

    /// <summary>
    /// Fills the form from the record with the given ID. Assigning ddlBranchID.Text selects the
    /// list item whose value matches the stored BranchID. The caption becomes Update only when a
    /// row is found.
    /// </summary>
    private void GetData(int id)
    {
        SmsServicesClient ws = new SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();
        ht.Add("ID", id);
        ht.Add("Identity", "GetData");
        dt = ws.GetTable("USP_mstAttHoliday", ht);
        if (dt.Rows.Count > 0)
        {
            ddlBranchID.Text = dt.Rows[0]["BranchID"].ToString();
            TxtHolidayName.Text = dt.Rows[0]["HolidayName"].ToString();
            TxtCalendarFromDate.Text = dt.Rows[0]["FromDate"].ToString();
            TxtCalendarToDate.Text = dt.Rows[0]["ToDate"].ToString();
            BtnSave.Text = "Update";
        }
        ws = null;
        ht = null;
        dt = null;
    }
    /// <summary>
    /// On success, paging returns to page 1 and the grid is rebound; the success popup is written
    /// only for ADMIN sessions. A non-positive result is reported as a record in use.
    /// </summary>
    private void Delete(int id)
    {
        SmsServicesClient ws = new SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();
        ht.Add("ID", id);
        ht.Add("Identity", "Delete");
        int ID = ws.GetExecuteQuery("USP_mstAttHoliday", ht);
        if (ID > 0)
        {
            ViewState["PageNumber"] = 1;
            if (Session["UserType"].ToString().ToUpper() == "ADMIN")
            {
                lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            GridBind();
        }
        else
        {
            lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record In Use..!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        ws = null;
        ht = null;
    }
    /// <summary>
    /// Sends the edited fields with the ID stored by the Edit command. If no Edit has stored an ID,
    /// ViewState ID is null and Convert.ToInt32 gives 0.
    /// </summary>
    private void Update()
    {
        int ID = Convert.ToInt32(ViewState["ID"]);
        string HolidayName = TxtHolidayName.Text;
        string FromDate = TxtCalendarFromDate.Text;
        string ToDate = TxtCalendarToDate.Text;
      


        SmsServicesClient ws = new SmsServicesClient();
        Hashtable ht = new Hashtable();
        ht.Add("Identity", "Update");
        ht.Add("ID", ID);
        ht.Add("BranchID", ddlBranchID.SelectedValue);
        ht.Add("HolidayName", HolidayName);
        ht.Add("FromDate", FromDate);
        ht.Add("ToDate", ToDate);
        int count = ws.GetExecuteQuery("USP_mstAttHoliday", ht);
        if (count > 0)
        {
            LblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

            GridBind();
        }
        else
        {
            LblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Exist !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        ws = null;
        ht = null;
    }

    /// <summary>
    /// Rebinds with the current page box, search text and branch filter, so a typed page number or
    /// search text takes effect here.
    /// </summary>
    protected void BtnGO_Click(object sender, EventArgs e)
    {
        GridBind();
    }
    /// <summary>
    /// Opens the empty form only when UADD is True; BtnSave_Click checks UADD again on submit.
    /// </summary>
    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        lblpermission.Text = "";
        if (ViewState["UADD"].ToString() == "True")
        {
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            lblErrormsg.Style.Add("display", "none");
            LblMessage.Style.Add("display", "none");
            lblmsg.Style.Add("display", "none");

        }
        else 
        {
            lblpermission.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

        }
    }
    /// <summary>
    /// Hides the popup and its messages, then Reset puts the form back in Save mode and rebinds the
    /// grid.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
        LblMessage.Style.Add("display", "none");
        lblmsg.Style.Add("display", "none");
        Reset();
    }
    /// <summary>
    /// Alert shown after render; the message is JavaScript-encoded so quotes cannot close the
    /// script literal.
    /// </summary>
    private void ShowMessage(string msg)
    {
        string message = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, GetType(), "Confirmation", message, true);
    }
    /// <summary>
    /// A new branch filter changes the matching set, so paging restarts at page 1. The page box is
    /// cleared because GridBind would otherwise prefer the typed page.
    /// </summary>
    protected void ddlBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        lblpermission.Text = "";
        GridBind();
    }
    /// <summary>
    /// Steps back one page, stopping at 1. txtPageNo is cleared first so GridBind uses the
    /// ViewState page.
    /// </summary>
    protected void btnPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblmsg.Text = string.Empty;
        lblErrormsg.Style.Add("display", "none");
        LblMessage.Style.Add("display", "none");
        lblmsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                GridBind();
            }
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Runs BindGridShowDetail from page 1, then hides the search panel and overlay.
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindGridShowDetail();
        Div1.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblMsgSearch.Style.Add("display", "block");
        lblShoMsg.Style.Add("display", "none");
    }

    /// <summary>
    /// Advances while the total count divided by the current page, rounded up, exceeds 10. With 30
    /// records, page 2 gives 15 and moves on to page 3. Page 3 gives exactly 10, which is not above
    /// 10, so it stops.
    /// </summary>
    protected void btnNext_Click(object sender, ImageClickEventArgs e)
    {
        lblmsg.Text = string.Empty;
        lblErrormsg.Style.Add("display", "none");
        LblMessage.Style.Add("display", "none");
        lblmsg.Style.Add("display", "none");
        txtPageNo.Text = string.Empty;
        double recordsPerPage = (Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]));
        double roundedRecordsPerPage = Math.Ceiling(recordsPerPage);
        if (roundedRecordsPerPage > 10)
        {
            ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
            GridBind();
        }
    }
    /// <summary>
    /// Checks the typed page against the page count, which is the total divided by 10 and rounded
    /// up; 21 records give 3 pages. Non-numeric text makes Convert.ToInt32 throw, and the message
    /// goes to lblmsg. The text stays in txtPageNo, so GridBind also reads the typed number itself.
    /// </summary>
    protected void btnGrdGO_Click(object sender, EventArgs e)
    {
        lblErrormsg.Style.Add("display", "block");
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                double pages = (Convert.ToDouble(ViewState["CountRecord"]) / 10);
                double pageCount = Math.Ceiling(pages);
                if (pageCount >= Convert.ToInt32(txtPageNo.Text))
                {
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    GridBind();
                }
            }
            else
            {
                lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblmsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Loads a page of holidays for the session's FY with a Type of R. It takes the page from
    /// txtPageNo or ViewState as GridBind does, but sends no search or branch filter. The whole
    /// DataSet is bound, so the grid shows its first table, whose count column sets the record
    /// total. The second table's first Total value fills lbltotalgrdPiad when rows exist. A result
    /// with fewer than two tables throws, and the message lands in lblShoMsg.
    /// </summary>
    private void BindGridShowDetail()
    {
        try
        {
            SmsServicesClient ws = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            DataSet ds = new DataSet();
            ht.Add("FY", Session["FY"]);
            ht.Add("identity", "GridBind");
            ht.Add("Type", "R");
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                ht.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                ht.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }
            ds = ws.GetDataset("USP_mstAttHoliday", ht);
            if (ds.Tables[0].Rows.Count > 0)
            {
                grdholiday.DataSource = ds;
                grdholiday.DataBind();
                LblRecord.Text = Convert.ToString(ds.Tables[0].Rows[0]["count"]);
                ViewState["CountRecord"] = Convert.ToString(ds.Tables[0].Rows[0]["count"]);
            }
            else
            {
                grdholiday.DataSource = ds;
                grdholiday.DataBind();
                LblRecord.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            if (ds.Tables[1].Rows.Count > 0)
            {
                lbltotalgrdPiad.Text = ds.Tables[1].Rows[0]["Total"].ToString();
            }
          
            ws = null;
            ht = null;
        }
        catch (Exception ex)
        {
            lblShoMsg.Text = ex.Message;
        }
    }
}
