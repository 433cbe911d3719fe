/*
 * Runs a master page for the stops on bus routes: it lists route-detail records page by page and
 * lets a user add, edit or delete them, all through calls to a remote SMS service. The first load
 * checks that a user is signed in, sets ViewState["PageNumber"] to 1 and stores the user's rights
 * in ViewState as "True"/"False" strings. An ADMIN gets every right, while a USER gets the rights
 * returned by CheckPermission. Each later handler checks these strings before it acts. Every data
 * call packs its parameters into a Hashtable with an "Identity" key that picks the action inside
 * one stored procedure. The text of btnSave decides whether a save inserts a new row or updates
 * the rows shown in grdBulkstop.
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

public partial class Masters_RouteDetail : System.Web.UI.Page
{
    /// <summary>
    /// Rights and the first data binding are set up only on the first request. Postbacks rely on
    /// what ViewState and the bound controls kept from that request.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // A session without UserID is sent to the login page. Nothing else on the page runs for
        // it.
        if (Session["UserID"] != null)
        {
            // On a postback, the grid, the dropdowns and the rights already live in ViewState, so
            // they are not fetched again.
            if (!IsPostBack)
            {
                // Starts the list on page 1. BindGrdMain uses this value whenever the page-number
                // box is empty or "0".
                ViewState["PageNumber"] = 1;
                // The user type is compared in upper case, so "admin" and "Admin" also count as
                // ADMIN. A user type that is neither ADMIN nor USER gets no rights set and no
                // content bound.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    BindGrdMain();
                    BindRoute();
                    BindStop();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // Fills the five rights in ViewState from the service, or sets them all to
                    // "False". UVIEW is therefore always set before it is read on the next line.
                    CheckPermission();
                    // Without the view right, AllContent stays hidden and only the denial popup is
                    // shown.
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        BindGrdMain();
                        BindRoute();
                        BindStop();
                    }
                    else
                    {
                        // The popup is raw HTML placed in a label, and page-side CSS and script
                        // show and close it.
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'>" +
                        "<h4>Permission Denied...You can't see the Page!</h4>" +
                        "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                        "</div></div>";
                    }
                }
            }
        }
        else
        {
            // Passing true ends the response here, so no later event handler of the page runs.
            Response.Redirect("~/Login.aspx", true);
        }
    }
    /// <summary>
    /// Asks USP_login for this user's rights on the "Route Details" menu and copies them into
    /// ViewState as strings. If no row comes back, every right is set to "False". If the call
    /// throws, the message is shown and every right is also set to "False".
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient Smsservices = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            // The session's user name and password are sent with the menu name so the procedure
            // can return this user's rights on this one menu.
            ht.Add("Identity", "CheckPermission");
            ht.Add("UserName", Session["UserName"]);
            ht.Add("Password", Session["Password"]);
            ht.Add("MenuName", "Route Details");

            dt = Smsservices.GetTable("USP_login", ht);
            // Only the first row is read. Each right is kept as the string form of the column
            // value, and later checks compare it with "True".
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
            Smsservices = null;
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
            lblMsgSearch.Text = ex.Message;
        }
    }
    /// <summary>
    /// Fills grdShowRouteDetail with one page of route details for the session's financial year. It
    /// applies the optional name search and the route filter. It also stores the total record count
    /// used by the paging buttons.
    /// </summary>
    private void BindGrdMain()
    {
        try
        {
            WebService.SmsServicesClient Smsservices = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "GridBind");
            ht.Add("FY", Session["FY"]);
            // A number typed in the page box wins over the stored page. A non-numeric entry makes
            // Convert.ToInt32 throw, and the catch block then shows the message.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            { ht.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim())); }
            else { ht.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"])); }
            // The search term is sent only when the box has text, so an empty box means no name
            // filter.
            if (txtSearchRouteName.Text != null && txtSearchRouteName.Text != string.Empty && txtSearchRouteName.Text != "")
            { ht.Add("search", txtSearchRouteName.Text.Trim()); }
            // Index 0 is the "Select" row that BindRoute inserts, so the route filter is added
            // only when a real route is chosen.
            if (ddlSearchRoute.SelectedIndex > 0)
            {
                ht.Add("RouteID", ddlSearchRoute.SelectedValue);
            }
            // A table with no rows is still bound in the else branch, so the grid is cleared
            // instead of keeping the old page.
            dt = Smsservices.GetTable("USP_mstRouteDetails", ht);
            if (dt.Rows.Count > 0)
            {
                 grdShowRouteDetail.DataSource = dt;
                grdShowRouteDetail.DataBind();
                // Every returned row carries the total in the "count" column, so the first row is
                // enough. ViewState["CountRecord"] keeps it for btnNext_Click and btnGo_Click.
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                grdShowRouteDetail.DataSource = dt;
                grdShowRouteDetail.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            Smsservices = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblMsgSearch.Text = ex.Message;
        }
    }
    /// <summary>
    /// Fills grdBulkstop with the stops for the financial year, filtered by route when one is
    /// chosen in the search dropdown. It updates the same record count as the main grid.
    /// </summary>
    private void Bulkstop()
    {
        try
        {
            WebService.SmsServicesClient Smsservices = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "Bulkstop");
            ht.Add("FY", Session["FY"]);
            if (ddlSearchRoute.SelectedIndex > 0)
            {
                ht.Add("RouteID", ddlSearchRoute.SelectedValue);
            }
            dt = Smsservices.GetTable("USP_mstRouteDetails", ht);
            if (dt.Rows.Count > 0)
            {
                grdBulkstop.DataSource = dt;
                grdBulkstop.DataBind();
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                grdBulkstop.DataSource = dt;
                grdBulkstop.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            Smsservices = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblMsgSearch.Text = ex.Message;
        }
    }
    /// <summary>
    /// Loads all routes and binds the same table to the form's route dropdown and to the search
    /// filter. Both lists therefore share the same items in the same order.
    /// </summary>
    private void BindRoute()
    {
        try
        {
            WebService.SmsServicesClient Smsservices = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "Route");
            ht.Add("droppick", "");
            dt = Smsservices.GetTable("Usp_MasterBindData", ht);
            // A "Select" row with ID "0" is inserted at index 0. btnSave_Click rejects the value
            // "0" as no route chosen, and BindGrdMain treats index 0 as no filter.
            DataRow dr;
            dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);
            ddlRoute.DataSource = dt;
            ddlRoute.DataTextField = "FullName";
            ddlRoute.DataValueField = "ID";
            ddlRoute.DataBind();
            ddlSearchRoute.DataSource = dt;
            ddlSearchRoute.DataTextField = "FullName";
            ddlSearchRoute.DataValueField = "ID";
            ddlSearchRoute.DataBind();
            Smsservices = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblMsgSearch.Text = ex.Message;
        }
    }
    /// <summary>
    /// Loads the bus stops into the stop dropdown. As with routes, a "Select" row with ID "0" goes
    /// first, and the save check rejects it.
    /// </summary>
    private void BindStop()
    {
        try
        {
            WebService.SmsServicesClient Smsservices = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "Busstop");
            dt = Smsservices.GetTable("Usp_MasterBindData", ht);
            DataRow dr;
            dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);
            ddlStop.DataSource = dt;
            ddlStop.DataTextField = "FullName";
            ddlStop.DataValueField = "ID";
            ddlStop.DataBind();
            Smsservices = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblMsgSearch.Text = ex.Message;
        }
    }
   
    /// <summary>
    /// Opens the add popup in insert mode, but only with the add right. The popup is the light and
    /// fade panels, which are shown by setting CSS display to block.
    /// </summary>
    protected void hlinkbtnAddnew_Click(object sender, EventArgs e)
    {
        if (ViewState["UADD"].ToString() == "True")
        {
            // The search message label is hidden so an earlier message does not show behind the
            // popup.
            lblMsgSearch.Style.Add("Display","none");
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            Clear();
            // These lines undo what the "Edits" command hides and disables, so the single-stop
            // fields are back when adding.
            ddlRoute.Enabled = true;
            ddlStop.Visible = true;
            lblStop.Visible = true;
            lblArivalTime.Visible = true;
            txtArivalTime.Visible = true;
            lblStoppage.Visible = true;
            txtStoppage.Visible = true;
            // btnSave_Click reads this text to choose the insert branch.
            btnSave.Text = "Save";
            lblShowMsg.Text = "";

        }
        else
        {
            lblMsgSearch.Style.Add("Display", "block");
            lblMsgSearch.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>" +
                   "<h4>Permission Denied...</h4>" +
                   "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                   "</div></div>";
            
        }
    }
    /// <summary>
    /// Closes the popup by hiding both panels and clears any search message. No data is changed.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblMsgSearch.Text = "";
        lblMsgSearch.Style.Add("Display", "none");

    }
    /// <summary>
    /// The button's text picks the mode. "Save" inserts one route/stop pair from the popup fields,
    /// and "Update" writes back the arrival time and stoppage of each row in grdBulkstop. Every
    /// outcome is shown as an HTML popup in lblShowMsg, and any exception's message replaces it.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblShowMsg.Style.Add("display", "block");
       
        try
        {
            
            
            // The two mode checks are separate ifs, and each one compares the text as it is at the
            // time of the check.
            if (btnSave.Text == "Save")
            {
                // An item value of "0" is the inserted "Select" row, so a route must be picked
                // before the stop is checked.
                if (ddlRoute.SelectedValue == null || ddlRoute.SelectedValue != "0")
                {
                    if (ddlStop.SelectedValue == null || ddlStop.SelectedValue != "0")
                    {
                        // The add right is checked again on the server, because the button can be
                        // posted even when the popup was opened some other way.
                        if (ViewState["UADD"].ToString() == "True")
                        {
                            WebService.SmsServicesClient Smsservices = new WebService.SmsServicesClient();
                            Hashtable ht = new Hashtable();
                            ht.Add("FY", Session["FY"]);
                            ht.Add("Identity", "Insert");
                            ht.Add("RouteID", Convert.ToInt32(ddlRoute.SelectedValue));
                            ht.Add("StandID", Convert.ToInt32(ddlStop.SelectedValue));
                            ht.Add("ArrivalTime", txtArivalTime.Text);
                            ht.Add("Stoppage", txtStoppage.Text);

                            // GetExecuteQuery returns an int, and any value above 0 counts as
                            // saved. The list is then rebound so the new row appears.
                            int result = Smsservices.GetExecuteQuery("USP_mstRouteDetails", ht);
                            if (result > 0)
                            {
                                lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'>" +
                                 "<h4>Record Saved Successfully</h4>" +
                                 "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" + "</div></div>";
                                BindGrdMain();

                            }
                            else
                            {
                                lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>" +
                                 "<h4>Record Not Saved !!</h4>" +
                                 "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                                 "</div></div>";
                            }
                            Smsservices = null;
                            ht = null;
                        }
                        else
                        {
                            lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>" +
                            "<h4>Permission Denied...</h4>" +
                            "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                            "</div></div>";
                        }
                    }
                    else
                    {
                        lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>" +
                       "<h4>Please Fill Stop</h4>" +
                       "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                       "</div></div>";
                    }
                }
                else
                {
                    lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>" +
                   "<h4>Please Fill Route</h4>" +
                   "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                   "</div></div>";
                }
                }
            // Update mode is set by GetData after an "Edits" command loaded the route's stops into
            // grdBulkstop.
            if (btnSave.Text == "Update")
            {
                lblShowMsg.Style.Add("display","block");
                // Each grid row gets its own service call, and the edit right is checked per row.
                // With several rows, lblShowMsg ends up holding the result of the last row only.
                foreach (GridViewRow gdr in grdBulkstop.Rows)
                {
                    if (ViewState["UEDIT"].ToString() == "True")
                    {
                        WebService.SmsServicesClient Smsservices = new WebService.SmsServicesClient();
                        Hashtable ht = new Hashtable();
                        // These locals hide the page's popup fields of the same name, so the
                        // values come from the textboxes inside the grid row.
                        TextBox txtArivalTime = gdr.FindControl("txtArivalTime2") as TextBox;
                        TextBox txtStoppage = gdr.FindControl("txtStoppage2") as TextBox;
                        Label lblID = gdr.FindControl("LblID") as Label;

                        // The row ID comes from the label text in the grid. Text that is not a
                        // number throws, and the catch shows the exception message.
                        ht.Add("ID", Convert.ToInt32(lblID.Text));
                        ht.Add("Identity", "Update");
                        ht.Add("ArrivalTime", txtArivalTime.Text);
                        ht.Add("Stoppage", txtStoppage.Text);
                        int result = Smsservices.GetExecuteQuery("USP_mstRouteDetails", ht);
                        if (result > 0)
                        {
                            lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'>" +
                             "<h4>Record Updated Successfully</h4>" +
                             "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                             "</div></div>";
                            BindGrdMain();
                        }
                        else
                        {
                            lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>" +
                             "<h4>Record Not Updated</h4>" +
                             "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                             "</div></div>";
                        }
                        Smsservices = null;
                        ht = null;                        
                    }
                    else
                    {
                        lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>" +
                        "<h4>Permission Denied...</h4>" +
                        "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                        "</div></div>";
                    }
                }    
            }
          
        }
        catch (Exception ex)
        {
            // A failure in any step ends the whole save, and rows already updated in the loop stay
            // updated.
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Handles the per-row buttons of the main grid. The CommandArgument holds the record ID.
    /// "Edits" opens the popup in update mode, and "Deletes" removes the record if the delete right
    /// is present.
    /// </summary>
    protected void grdShowRouteDetail_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edits")
        {
            lblMsgSearch.Style.Add("Display","none");
            string ID = e.CommandArgument.ToString();
            // The ID is kept in ViewState so it survives the postbacks that follow.
            ViewState["ID"] = ID;
            GetData(Convert.ToInt32(ID));
            // The route cannot be changed while editing, and the single-stop fields are hidden
            // because editing goes through the rows of grdBulkstop. The edit right is checked
            // later, per row, when saving.
            ddlRoute.Enabled = false;
            ddlStop.Visible = false;
            lblStop.Visible = false;
            lblArivalTime.Visible = false;
            txtArivalTime.Visible = false;
            lblStoppage.Visible = false;
            txtStoppage.Visible = false;
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            lblShowMsg.Text = "";
        }
        // Only the delete right is checked here. Delete shows its own success or "in use" popup.
        if (e.CommandName == "Deletes")
        {
            lblMsgSearch.Style.Add("display", "none");
            if (ViewState["UDELETE"].ToString() == "True")
            {
                string ID = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(ID));
            }
            else
            {
                lblMsgSearch.Style.Add("Display","block");
                lblMsgSearch.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>" +
                       "<h4>Permission Denied...</h4>" +
                       "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                       "</div></div>";
            }
        }
    }
    /// <summary>
    /// Loads the stops for the record with this ID into grdBulkstop. It selects the record's route
    /// and fills the popup fields from the first row. It then switches btnSave into "Update" mode.
    /// </summary>
    private void GetData(int ID)
    {
        try
        {
            WebService.SmsServicesClient Smsservices = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("ID", ID);
            ht.Add("Identity", "Bulkstop");
            // With Identity "Bulkstop" and an ID, the procedure returns that record's stop rows,
            // each with RouteID, ArrivalTime, Stoppage and count.
            dt = Smsservices.GetTable("USP_mstRouteDetails", ht);
            ddlRoute.SelectedValue = dt.Rows[0]["RouteID"].ToString();
            if (dt.Rows.Count > 0)
            {
                grdBulkstop.DataSource = dt;
                grdBulkstop.DataBind();
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                grdBulkstop.DataSource = dt;
                grdBulkstop.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            txtArivalTime.Text = dt.Rows[0]["ArrivalTime"].ToString();
            txtStoppage.Text = dt.Rows[0]["Stoppage"].ToString();
            // This text is what sends the next btnSave_Click into the update branch.
            btnSave.Text = "Update";
            Smsservices = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Deletes one record by ID for the session's financial year. On success it rebinds the list. A
    /// result of 0 or less is reported as the route or stand being in use.
    /// </summary>
    private void Delete(int ID)
    {
        try
        {
            WebService.SmsServicesClient Smsservices = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "Delete");
            ht.Add("ID", ID);
            // This key is spelled "Fy", while the other calls here use "FY".
            ht.Add("Fy", Session["FY"]);
            int result = Smsservices.GetExecuteQuery("USP_mstRouteDetails", ht);
            // A result above 0 means the row was removed. The list is rebound so the deleted row
            // disappears.
            if (result > 0)
            {
                lblMsgSearch.Style.Add("Display", "block");
                lblMsgSearch.Text = "<div class='overlay1'><div id='fadeandscale5' class='well'>" +
                        "<h4>Record Deleted Successfully</h4>" +
                        "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                        "</div></div>";
                BindGrdMain();

            }
            else
            {
                lblMsgSearch.Style.Add("Display", "block");
                lblMsgSearch.Text = "<div class='overlay1'><div id='fadeandscale_Error5' class='well'>" +
                        "<h4>Route/Stand is in use</h4>" +
                        "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                        "</div></div>";
            }
            Smsservices = null;
            ht = null;
        }
        catch (Exception ex)
        {
            // Exception text is shown in red in the same label, and the label's display style is
            // left as it was.
            lblMsgSearch.ForeColor = System.Drawing.Color.Red;
            lblMsgSearch.Text = ex.Message;
        }
    }
    /// <summary>
    /// A new search always starts from page 1. The page box is cleared so BindGrdMain uses the
    /// stored page number.
    /// </summary>
    protected void btnSearch_Click(object sender, ImageClickEventArgs e)
    {
        lblMsgSearch.Style.Add("display", "none");
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindGrdMain();
    }
    /// <summary>
    /// A SelectedIndex of -1 clears the selection, so each dropdown falls back to its first item,
    /// the "Select" row.
    /// </summary>
    private void Clear()
    {
        txtArivalTime.Text = "";
        txtStoppage.Text = "";
        ddlRoute.SelectedIndex = -1;
        ddlStop.SelectedIndex = -1;
        ddlStop.Enabled = true;
    }
    /// <summary>
    /// Returns the popup to insert mode with empty fields and both dropdowns enabled.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        Clear();
        btnSave.Text = "Save";
        lblShowMsg.Text = "";
        ddlRoute.Enabled = true;
        ddlStop.Enabled = true;
    }
    /// <summary>
    /// Goes back one page, but never below 1. On page 1 the click does nothing beyond hiding the
    /// message.
    /// </summary>
    protected void btnPrev_Click(object sender,EventArgs e)
    {
        lblMsgSearch.Style.Add("display", "none");
        try
        {
            // The box is cleared first so BindGrdMain uses the changed ViewState page and not a
            // typed value.
            txtPageNo.Text = "";
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                BindGrdMain();
            }
        }
        catch (Exception ex)
        {
            lblMsgSearch.Text = ex.Message;
        }
    }
    /// <summary>
    /// Moves forward one page when the check on CountRecord and PageNumber passes. It clears the
    /// page box first, for the same reason as btnPrev_Click.
    /// </summary>
    protected void btnNext_Click(object sender,EventArgs e)
    {
        lblMsgSearch.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = "";
            double pages = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
            Double results = Math.Ceiling(pages);
            if (results > 10)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
                BindGrdMain();
            }
        }
        catch (Exception ex)
        {
            lblMsgSearch.Text = ex.Message;
        }
    }
    /// <summary>
    /// Jumps to the page typed in txtPageNo, counting 10 records per page. A page past the end
    /// leaves the view unchanged and shows no message.
    /// </summary>
    protected void btnGo_Click(object sender,EventArgs e)
    {
        lblMsgSearch.Style.Add("display", "none");
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                // Example: with CountRecord 23, 23 / 10 is 2.3, which rounds up to 3 pages.
                // Entering 3 loads page 3, and entering 4 does nothing.
                double pages = Convert.ToDouble(ViewState["CountRecord"]) / 10;
                Double results = Math.Ceiling(pages);
                // A non-numeric entry makes Convert.ToInt32 throw, and the catch then shows the
                // exception message.
                if (results >= Convert.ToInt32(txtPageNo.Text))
                {
                    lblMsgSearch.Text = "";
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    BindGrdMain();
                }
            }
            else
            {
                lblMsgSearch.Style.Add("display","block");
                lblMsgSearch.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'>" +
                         "<h4>Can't go by Zero(0) or blank text.</h4>" +
                         "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                         "</div></div>";
            }
        }
        catch (Exception ex)
        {
            lblMsgSearch.Text = ex.Message;
        }
    }


    /// <summary>
    /// A change of route filter rebinds the list from page 1.
    /// </summary>
    protected void ddlSearchRoute_SelectedIndexChanged(object sender,EventArgs e)
    {
        lblMsgSearch.Style.Add("display","none");
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindGrdMain();
    }
}
