/*
 * Maintains area records and their per-month pick/drop amounts through a paged grid, a popup form
 * and the Usp_mstArea stored procedure, reached through SmsServicesClient. Each call picks its
 * action by the "Identity" entry in a Hashtable of parameters. The save button's text acts as the
 * form's mode: "Save" inserts an area, "Update" edits the chosen area's name and distance, and
 * "Update_Month" applies the amount boxes to the checked month rows. ViewState carries state
 * between postbacks: PageNumber and CountRecord drive paging, and ID holds the row most recently
 * chosen or saved, which the month grid and the updates read. The popup shows either name and
 * distance or the three amounts, by toggling which field group is visible.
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
using System.Data.SqlClient;
using WebService;
public partial class Masters_mstArea : System.Web.UI.Page
{
    #region Private Variables
    /// <summary>
    /// Comma-separated month keys built by UpdateGrdMonthwise; a new page instance per request
    /// means it starts empty on each postback.
    /// </summary>
    string MonthIds = String.Empty;
    /// <summary>
    /// Set when an area row is opened for editing; saving and updating read ViewState["ID"]
    /// instead.
    /// </summary>
    private int AreaID = 0;
    #endregion
    protected void Page_Load(object sender, EventArgs e)
    {
        // Without Session["FY"] the user goes to the login page; passing false to Redirect lets
        // the current request finish instead of aborting the thread.
        if (Session["FY"] != null)
        {
            if (!IsPostBack)
            {

                // Paging starts at page 1; later postbacks keep the value in ViewState.
                ViewState["PageNumber"] = 1;
                if (Request.QueryString["Value"] != null)
                {

                    // QueryString lookups ignore case, so "Value" and "value" find the same key;
                    // the name is HTML-encoded before it is displayed.
                    ViewState["TableName"] = Request.QueryString["value"];
                    string TableName = Convert.ToString(ViewState["TableName"]);
                    lblPageName.Text = HttpUtility.HtmlEncode(TableName);
                }
                grdAreaBind();
                // On first load ViewState["ID"] is still unset, so the month grid is requested
                // with a null AreaID.
                grdMonthwiseDetails();
            }
        }
        else
        {
            Response.Redirect("~/Login.aspx", false);
        }
    }


    /// <summary>
    /// Binds one page of areas to showGrd, filtered by the search box when it has text, and stores
    /// the total row count for the paging buttons; any failure, including a non-numeric page box,
    /// is shown in lblMsgSearch.
    /// </summary>
    private void grdAreaBind()
    {
        try
        {
            SmsServicesClient objsmsService = new SmsServicesClient();
            Hashtable htable = new Hashtable();
            DataTable dt = new DataTable();
            // A page number typed in the box takes priority over the stored one; an empty box or
            // "0" falls back to ViewState["PageNumber"].
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                htable.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                htable.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }
            if (txtSearchAreaName.Text != null && txtSearchAreaName.Text != string.Empty && txtSearchAreaName.Text != "")
            {
                htable.Add("search", txtSearchAreaName.Text.Trim());
            }
            htable.Add("Identity", "GridBind");
            dt = objsmsService.GetTable("Usp_mstArea", htable);
            if (dt.Rows.Count > 0)
            {
                showGrd.DataSource = dt;
                showGrd.DataBind();
                // The first row's "count" column supplies the total across all pages, which
                // btnNext_Click and btnGo_Click later divide.
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                // An empty table is still bound so the grid clears, and the count resets to 0,
                // which keeps btnNext_Click from advancing.
                showGrd.DataSource = dt;
                showGrd.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            objsmsService = null;
            htable = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblMsgSearch.Text = ex.Message;
        }
    }

    /// <summary>
    /// Loads the month rows for the area in ViewState["ID"] into grdMonthWiseAmount; it has no
    /// try/catch, so service errors reach the caller.
    /// </summary>
    private void grdMonthwiseDetails()
    {
        SmsServicesClient objsmsService = new SmsServicesClient();
        Hashtable htable = new Hashtable();
        DataTable dt = new DataTable();
        htable.Add("Identity", "GridBindMonth");
        htable.Add("AreaID", ViewState["ID"]);
        dt = objsmsService.GetTable("Usp_mstArea", htable);
        grdMonthWiseAmount.DataSource = dt;
        grdMonthWiseAmount.DataBind();
        objsmsService = null;
        htable = null;
        dt = null;
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            // The button text selects the action and is set by the other handlers on this page as
            // the form changes mode.
            if (btnSave.Text == "Save")
            {
                SmsServicesClient objsmsService = new SmsServicesClient();
                Hashtable htable = new Hashtable();
                htable.Add("FY", Session["FY"]);
                htable.Add("AreaName",  txtname.Text.Trim());
                // Convert.ToInt32 throws on blank or non-numeric input; the catch below shows that
                // message in lblMsg and nothing is inserted.
                htable.Add("Distance", Convert.ToInt32(txtdistance.Text.Trim()));
                htable.Add("PickDropAmount", Convert.ToInt32(TextBoth.Text.Trim()));
                htable.Add("PickAmount", Convert.ToInt32(TextPick.Text.Trim()));
                htable.Add("DropAmount",  Convert.ToInt32(TextDrop.Text.Trim()));
                htable.Add("Identity", "Insert");
                // A positive returned ID counts as success; it is kept in ViewState["ID"] so the
                // month grid binds for the new area.
                int AreaID = objsmsService.GetExecuteQueryWithReturnID("Usp_mstArea", htable);
                if (AreaID > 0)
                {
                    lblMsg.ForeColor = System.Drawing.Color.Green;
                    lblMsg.Text = "Record Saved";
                    ViewState["ID"] = AreaID;
                    grdAreaBind();
                    grdMonthwiseDetails();
                }
                else
                {
                    lblMsg.ForeColor = System.Drawing.Color.Red;
                    lblMsg.Text = "Record Not Saved";
                }
                objsmsService = null;
                htable = null;
            }
            else if (btnSave.Text == "Update")
            {
                update();
            }
            else if(btnSave.Text== "Update_Month")
            {
                UpdateGrdMonthwise();
            }
            
        }
        catch (Exception ex)
        {
            lblMsg.Text = ex.Message;
        }
    }
    protected void showGrd_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // Opens the popup in area mode: only name and distance are shown, and GetData switches the
        // button to "Update".
        if (e.CommandName == "showEdits")
        {
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            string ID = e.CommandArgument.ToString();
            // ViewState["ID"] now names this area for update() and grdMonthwiseDetails.
            ViewState["ID"] = ID;
            AreaID = Convert.ToInt32(ID);
            GetData(Convert.ToInt32(ID));
            TextBoth.Visible = false;
            TextPick.Visible = false;
            TextDrop.Visible = false;
            lblDropAmount.Visible = false;
            lblPickAmount.Visible = false;
            lblBothAmount.Visible = false;
            txtdistance.Visible = true;
            txtname.Visible = true;
            lblDistance.Visible = true;
            lblAreaname.Visible = true;
        }
        if (e.CommandName == "Deletes")
        {
            string ID = e.CommandArgument.ToString();
            Delete(Convert.ToInt32(ID));
            // The grid is rebound after the delete whether it succeeded or not.
            grdAreaBind();
        }
    }
    /// <summary>
    /// Fills name and distance for the given area ID and refreshes its month grid; when no row
    /// comes back the form and button text are left as they were.
    /// </summary>
    private void GetData(int ID)
    {
        SmsServicesClient objsmsService = new SmsServicesClient();
        Hashtable htable = new Hashtable();
        DataTable table = new DataTable();
        htable.Add("ID", ID);
        htable.Add("Identity", "GetData");
        table = objsmsService.GetTable("Usp_mstArea", htable);
        if (table.Rows.Count > 0)
        {
            txtname.Text = table.Rows[0]["AreaName"].ToString();
            txtdistance.Text = table.Rows[0]["Distance"].ToString();
            btnSave.Text = "Update";
            grdMonthwiseDetails();
        }
        objsmsService = null;
        htable = null;
        table = null;
    }

    /// <summary>
    /// Sends the edited name and distance for ViewState["ID"]; on success the form returns to
    /// "Save" mode, and the area grid is rebound either way. A non-numeric distance throws to
    /// btnSave_Click's catch before the rebind.
    /// </summary>
    private  void update()
    {
        SmsServicesClient objsmsService = new SmsServicesClient();
        Hashtable htable = new Hashtable();
        int ID = Convert.ToInt32(ViewState["ID"]);
        htable.Add("AreaName", txtname.Text.Trim());
        htable.Add("Distance", Convert.ToInt32(txtdistance.Text.Trim()));
        htable.Add("ID", ID);
        htable.Add("Identity", "Update");
        int count = objsmsService.GetExecuteQuery("Usp_mstArea", htable);
        if (count > 0)
        {
            lblMsg.ForeColor = System.Drawing.Color.Green;
            lblMsg.Text = "Record Updated";
            btnSave.Text = "Save";
        }
        else
        {
            lblMsg.ForeColor = System.Drawing.Color.Red;
            lblMsg.Text = "Record Not Updated";
        }
        objsmsService = null;
        htable = null;
        grdAreaBind();
    }
    /// <summary>
    /// Deletes by ID and reports the result in lblMsgSearch rather than the popup's lblMsg; the
    /// caller rebinds the grid.
    /// </summary>
    protected  void Delete(int ID)
    {
        try
        {
            SmsServicesClient objsmsService = new SmsServicesClient();
            Hashtable htable = new Hashtable();
            htable.Add("ID", ID);
            htable.Add("Identity", "Delete");
            int count = objsmsService.GetExecuteQuery("Usp_mstArea", htable);
            if (count > 0)
            {
                lblMsgSearch.ForeColor = System.Drawing.Color.Green;
                lblMsgSearch.Text = "Record Deleted";
            }
            else
            {
                lblMsgSearch.ForeColor = System.Drawing.Color.Red;
                lblMsgSearch.Text = "Record not Deleted";

            }
            objsmsService = null;
            htable = null;
        }
        catch (Exception ex)
        {
            lblMsgSearch.Text = ex.Message;

        }
    }



    protected void grdMonthWiseAmount_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // Switches the popup to month mode: name and distance are hidden, the three amount boxes
        // are filled from the chosen row, and the button becomes "Update_Month".
        if (e.CommandName == "Edites")
        {
            string ID = e.CommandArgument.ToString();
            // This replaces the area ID in ViewState["ID"] with the month row's ID, and
            // UpdateGrdMonthwise later sends ViewState["ID"] as AreaID.
            ViewState["ID"] = ID;
            MonthwiseDetail(Convert.ToInt32(ID));
            txtdistance.Visible = false;
            txtname.Visible = false;
            lblDistance.Visible = false;
            lblAreaname.Visible = false;
            TextBoth.Visible = true;
            TextPick.Visible = true;
            TextDrop.Visible = true;
            lblDropAmount.Visible = true;
            lblPickAmount.Visible = true;
            lblBothAmount.Visible = true;
            lblMsg.Text = string.Empty;
            btnSave.Text = "Update_Month";
        }
    }
    /// <summary>
    /// Reads the three amounts for one month row; if none is found the boxes keep their previous
    /// text.
    /// </summary>
    private void MonthwiseDetail(int ID)
    {
        SmsServicesClient objsmsService = new SmsServicesClient();
        Hashtable htable = new Hashtable();
        DataTable table = new DataTable();
        htable.Add("ID", ID);
        htable.Add("Identity", "GetMonth");
        table = objsmsService.GetTable("Usp_mstArea", htable);
        if (table.Rows.Count > 0)
        {
            TextBoth.Text = table.Rows[0]["PickDropAmount"].ToString();
            TextPick.Text = table.Rows[0]["PickAmount"].ToString();
            TextDrop.Text = table.Rows[0]["DropAmount"].ToString();
        }
        objsmsService = null;
        htable = null;
        table = null;
    }

    /// <summary>
    /// Applies the three amounts to every checked month row in a single call; with nothing checked
    /// no call is made and no message appears.
    /// </summary>
    private void UpdateGrdMonthwise()
    {
        try
        {
            SmsServicesClient objsmsService = new SmsServicesClient();
            Hashtable htable = new Hashtable();
            foreach (GridViewRow row in grdMonthWiseAmount.Rows)
            {
                CheckBox ChkBoxRows = (CheckBox)row.FindControl("ChkMonthName");
                if (ChkBoxRows.Checked)
                {
                    // Values[0] of the row's DataKeys is its key; checking rows with keys 3 and 5
                    // builds "3,5,".
                    MonthIds += grdMonthWiseAmount.DataKeys[row.RowIndex].Values[0].ToString() + ',';
                }

            }

            if (MonthIds.Length > 0)
            {
                // Removing from the last comma drops the trailing one, so "3,5," becomes "3,5".
                MonthIds = MonthIds.Remove(MonthIds.LastIndexOf(','));
                htable.Add("AreaID", ViewState["ID"]);
                htable.Add("PickDropAmount", Convert.ToInt32(TextBoth.Text.Trim()));
                htable.Add("PickAmount", Convert.ToInt32(TextPick.Text.Trim()));
                htable.Add("DropAmount", Convert.ToInt32(TextDrop.Text.Trim()));
            htable.Add("MonthIds", MonthIds);
                htable.Add("Identity", "Update");
                int count = objsmsService.GetExecuteQuery("Usp_mstArea", htable);
                // Success restores Save mode and refreshes the month grid; a zero count rebinds
                // the area grid instead and leaves the message unchanged.
                if (count > 0)
                {
                    lblMsg.ForeColor = System.Drawing.Color.Green;
                    lblMsg.Text = "Record Updated";
                    btnSave.Visible = true;
                    btnSave.Text = "Save";
                grdMonthwiseDetails();
                }
                else
                {
                grdAreaBind();
                }
            }
            objsmsService = null;
            htable = null;
        }
        catch (Exception ex)
        {
            lblMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Clears the form, restores both field groups and Save mode, and empties the month grid by
    /// binding null.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        Reset();
        lblMsg.Text = string.Empty;
        TextBoth.Visible = true;
        TextPick.Visible = true;
        TextDrop.Visible = true;
        lblDropAmount.Visible = true;
        lblPickAmount.Visible = true;
        lblBothAmount.Visible = true;
        txtdistance.Visible = true;
        txtname.Visible = true;
        lblDistance.Visible = true;
        lblAreaname.Visible = true;
        btnSave.Text = "Save";
        grdMonthWiseAmount.DataSource = null;
        grdMonthWiseAmount.DataBind();    
    }
    private void Reset()
    {
        txtname.Text = string.Empty;
        txtdistance.Text = string.Empty;
        TextBoth.Text = string.Empty;
        TextDrop.Text = string.Empty;
        TextPick.Text = string.Empty;   
    }

    /// <summary>
    /// Opens the popup for a new area with both field groups visible, empty boxes, no month rows
    /// and Save mode.
    /// </summary>
    protected void hlinkAddNew_Click(object sender, EventArgs e)
    {
        light.Style.Add("display", "block");
        fade.Style.Add("display", "block");
        TextBoth.Visible = true;
        TextPick.Visible = true;
        TextDrop.Visible = true;
        lblDropAmount.Visible = true;
        lblPickAmount.Visible = true;
        lblBothAmount.Visible = true;
        txtdistance.Visible = true;
        txtname.Visible = true;
        lblDistance.Visible = true;
        lblAreaname.Visible = true;
        Reset();
        grdMonthWiseAmount.DataSource = null;
        grdMonthWiseAmount.DataBind();
        btnSave.Text = "Save";
        lblMsg.Text = string.Empty;

    }
    /// <summary>
    /// A new search restarts at page 1, and clearing the page box stops a typed number from
    /// overriding that.
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        grdAreaBind();
    }
    /// <summary>
    /// Steps back one page, never below 1, after clearing the page box so the stored number drives
    /// the rebind.
    /// </summary>
    protected void btnPrev_Click(object sender, EventArgs e)
    {
        try
        {
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                grdAreaBind();
            }
        }
        catch (Exception ex)
        {
            lblMsgSearch.Text = ex.Message;
        }
    }
    protected void btnNext_Click(object sender, EventArgs e)
    {
        try
        {
            txtPageNo.Text = string.Empty;
            // Next is allowed while CountRecord divided by the current page, rounded up, exceeds
            // 10: with 23 records, page 1 gives 23 and page 2 gives 12, so both advance, but page
            // 3 gives 8 and stays.
            double CountPage = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);//Convert count of pages to int
            double RowCount = Math.Ceiling(CountPage);
            if (RowCount > 10)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
                grdAreaBind();
            }
        }
        catch (Exception ex)
        {
            lblMsgSearch.Text = ex.Message;
        }
    }
    protected void btnGo_Click(object sender, EventArgs e)
    {
        try
        {
            // Blank or "0" is refused with a message; non-numeric text throws in Convert.ToInt32
            // and the catch shows it.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                // Pages hold 10 rows here: 23 records give ceiling(2.3) = 3 pages, so 3 is
                // accepted and 4 is ignored without a message.
                double CountPage = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(10);//Convert count of pages to int
                double RowCount = Math.Ceiling(CountPage);
                if (RowCount >= Convert.ToInt32(txtPageNo.Text))
                {
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    grdAreaBind();
                    lblMsgSearch.Text = string.Empty;
                }
            }
            else
            {
                lblMsgSearch.ForeColor = System.Drawing.Color.Red;
                lblMsgSearch.Text = "Can't go by Zero(0) or blank text.";
            }
        }
        catch (Exception ex)
        {
            lblMsgSearch.Text = ex.Message;
        }
    }
    /// <summary>
    /// Hides the popup and its backdrop by style only; ViewState and the button mode stay as they
    /// were.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblMsg.Text = string.Empty;
    }
}
