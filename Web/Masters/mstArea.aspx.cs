/*
 * Manages area records for the financial year held in Session["FY"]. It shows a paged, searchable
 * grid of areas and a popup form to add or edit an area's name, distance and pick/drop amounts. It
 * also shows per-month amount rows for the selected area, and a second popup that removes
 * transport for checked months. Each data call builds a Hashtable whose "Identity" entry names the
 * operation and passes it to a web service client, which runs a stored procedure and returns
 * either a DataTable or an int. State carries across postbacks in ViewState (the five permission
 * flags, the selected "ID", "PageNumber" and "CountRecord"), while btnSave's text doubles as the
 * form's mode, so any handler that opens the form must set it before the user submits.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class Masters_mstArea : System.Web.UI.Page
{
    /// <summary>
    /// Instance fields are rebuilt for every request, so this value does not carry over to the next
    /// postback; the selected key persists in ViewState["ID"] instead.
    /// </summary>
    private int AreaID = 0;
    /// <summary>
    /// Starts empty on every request because a new page object serves each postback, so
    /// UpdateGrdMonthwise builds its comma list from scratch each time.
    /// </summary>
    private string MonthIds = string.Empty;
    #region "<<<-------PageLoad-------->>>"

    /// <summary>
    /// Sends requests without Session["UserID"] to the login page. On the first request only, it
    /// sets the permission flags and binds the area grid, the month list and the month-amount grid;
    /// postbacks skip this block and rely on the values kept in ViewState.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {

        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                ViewState["PageNumber"] = 1;
                if (Request.QueryString["Value"] != null)
                {
                    // The page title comes from the request's query string, so it is HTML-encoded
                    // before it is put into the label.
                    ViewState["TableName"] = Request.QueryString["value"];
                    string TableName = Convert.ToString(ViewState["TableName"]);
                    lblPageName.Text = Server.HtmlEncode(TableName);
                }

                // Admins get every flag set to "True" without a service call. Later checks compare
                // against the exact string "True", so the flags must keep that spelling. A user
                // type other than ADMIN or USER leaves the flags unset and the content unbound.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    grdAreaBind();
                    BinDmonth();
                    grdMonthwiseDetails();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // CheckPermission must run before UVIEW is read here, because it is what fills
                    // the five flags for a USER.
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        grdAreaBind();
                        BinDmonth();
                        grdMonthwiseDetails();

                    }
                    else
                    {
                        // Messages across the page are HTML popups placed in a label's Text, which
                        // the label writes out as markup.
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
            }
        }
        else
        {
            // Passing true ends the response, so nothing after the redirect runs for a request
            // without a login.
            Response.Redirect("~/Login.aspx", true);
        }
    }
    #endregion


    #region "<<<<<<<<<<----CheckPermission---->>>>>>>>>>"
    /// <summary>
    /// Asks "USP_login" for this user's rights on the "Area" menu and copies the first row's UADD,
    /// UDELETE, UEDIT, UPRINT and UVIEW columns into ViewState as strings. With no row, or when the
    /// call throws, all five are set to "False", so a failed lookup denies every action.
    /// </summary>
    private void CheckPermission()
    {        lblnotify.Style.Add("display", "none");
        try
        {
            WebService.SmsServicesClient objdata = new WebService.SmsServicesClient();
            Hashtable objHashTable = new Hashtable();
            DataTable dtDetail = new DataTable();
            objHashTable.Add("Identity", "CheckPermission");
            objHashTable.Add("UserName", Session["UserName"]);
            objHashTable.Add("Password", Session["Password"]);
            objHashTable.Add("MenuName", "Area");
            dtDetail = objdata.GetTable("USP_login", objHashTable);
            if (dtDetail.Rows.Count > 0)
            {
                ViewState["UADD"] = dtDetail.Rows[0]["UADD"].ToString();
                ViewState["UDELETE"] = dtDetail.Rows[0]["UDELETE"].ToString();
                ViewState["UEDIT"] = dtDetail.Rows[0]["UEDIT"].ToString();
                ViewState["UPRINT"] = dtDetail.Rows[0]["UPRINT"].ToString();
                ViewState["UVIEW"] = dtDetail.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";
            }
            objdata = null;
            objHashTable = null;
            dtDetail = null;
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
    #endregion

    #region "<<<<<<<<<---GridBind--------->>>>>>>>"
    /// <summary>
    /// Loads one page of areas into showGrd. The page number comes from txtPageNo when it holds
    /// anything but blank or "0", otherwise from ViewState["PageNumber"]. Non-numeric text makes
    /// Convert.ToInt32 throw, and the message is shown in lblMsgSearch. A "search" entry is sent
    /// only when the search box has text.
    /// </summary>
    private void grdAreaBind()
    {
        lblnotify.Style.Add("display", "none");
        try
        {
            WebService.SmsServicesClient objdata = new WebService.SmsServicesClient();
            Hashtable objHashTable = new Hashtable();
            DataTable dtDetail = new DataTable();
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                objHashTable.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                objHashTable.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }
            if (txtSearchAreaName.Text != null && txtSearchAreaName.Text != string.Empty && txtSearchAreaName.Text != "")
            {
                objHashTable.Add("search", txtSearchAreaName.Text.Trim());

            }
                objHashTable.Add("FY", Session["FY"]);
            objHashTable.Add("Identity", "GridBind");
            dtDetail = objdata.GetTable("Usp_mstArea", objHashTable);
            if (dtDetail.Rows.Count > 0)
            {
                showGrd.DataSource = dtDetail;
                showGrd.DataBind();
                // The total match count is read from the first row's "count" column; it feeds the
                // record label and the ViewState["CountRecord"] value that the Go and Next buttons
                // divide.
                lblRecordCount.Text = dtDetail.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dtDetail.Rows[0]["count"];
              
            }
            else
            {
                // An empty table is still bound, so the grid clears instead of keeping the
                // previous page's rows.
                showGrd.DataSource = dtDetail;
                showGrd.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
               
            }
            objdata = null;
            objHashTable = null;
            dtDetail = null;
        }
        catch (Exception ex)
        {
            lblMsgSearch.Text = ex.Message;
        }
    }
    #endregion

    #region "MonthIdGridBind"
    /// <summary>
    /// Binds grdMonthWiseAmount with the month rows for ViewState["ID"] in the current year; on the
    /// first page load that key has not been set yet. There is no catch here, so a service failure
    /// goes to the caller's handler or, when called from Page_Load, out of the page.
    /// </summary>
    private void grdMonthwiseDetails()
    {
        lblnotify.Style.Add("display", "none");
            WebService.SmsServicesClient objdata = new WebService.SmsServicesClient();
            Hashtable objHashTable = new Hashtable();
            DataTable dtDetail = new DataTable();

            objHashTable.Add("FY", Session["FY"]);
            objHashTable.Add("Identity", "GridBindMonth");
            objHashTable.Add("AreaID", ViewState["ID"]);

            dtDetail = objdata.GetTable("Usp_mstArea", objHashTable);
            grdMonthWiseAmount.DataSource = dtDetail;
            grdMonthWiseAmount.DataBind();
            objdata = null;
            objHashTable = null;
            dtDetail = null;
        
    }
    #endregion

    #region "<<<<<<<<<<---Save&Update---->>>>>>>>>>"
    /// <summary>
    /// Dispatches on btnSave.Text together with the matching flag: "Save" needs UADD, while
    /// "Update" and "Update_Month" need UEDIT. Any other pairing shows Permission Denied.
    /// Conversion errors from the number boxes land in the catch, and their message is shown in
    /// lblMsg.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblnotify.Style.Add("display", "none");
        lblMsg.Style.Add("display", "block");
        try
        {
            if (btnSave.Text == "Save" && ViewState["UADD"].ToString() == "True")
            {
                WebService.SmsServicesClient objdata = new WebService.SmsServicesClient();
                Hashtable objHashTable = new Hashtable();
                
                    objHashTable.Add("FY", Session["FY"]);
                objHashTable.Add("AreaName", txtname.Text.Trim());
                // Only distance is checked for blank. The three amount boxes are converted
                // unchecked, so a blank amount throws and the catch reports it.
                if(txtdistance.Text!="")
                {
                    objHashTable.Add("Distance", Convert.ToInt32(txtdistance.Text.Trim()));
                objHashTable.Add("PickDropAmount", Convert.ToInt32(TextBoth.Text.Trim()));
                objHashTable.Add("PickAmount", Convert.ToInt32(TextPick.Text.Trim()));
                objHashTable.Add("DropAmount", Convert.ToInt32(TextDrop.Text.Trim()));
                objHashTable.Add("Identity", "Insert");
                // A positive return is taken as the new area's ID. Storing it in ViewState["ID"]
                // lets grdMonthwiseDetails show the month rows of the area just created.
                int Val = objdata.GetExecuteQueryWithReturnID("Usp_mstArea", objHashTable);
                    if (Val > 0)
                    {
                        lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                        ViewState["ID"] = Val;
                        grdAreaBind();
                        grdMonthwiseDetails();
                        
                    }
                    else
                    {
                        lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Saved !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

                    }
                }
                else
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Please Fill Distance !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                objdata = null;
                objHashTable = null;
            }
            else if (btnSave.Text == "Update" && ViewState["UEDIT"].ToString() == "True")
            {
                // update performs the write and leaves its result message in lblMsg; the grids are
                // rebound afterwards so they show the changed values.
                update();
                grdAreaBind();
                grdMonthwiseDetails();
                lblMsg.Style.Add("display", "block");
                lblMsgSearch.Style.Add("display", "none");
            }
            else if (btnSave.Text == "Update_Month" && ViewState["UEDIT"].ToString() == "True")
            {
                // Only the month rows ticked in grdMonthWiseAmount are written, using the amounts
                // typed in the form.
                grdAreaBind();
                UpdateGrdMonthwise();
                lblMsgSearch.Style.Add("display", "none");
            }
            else
            {
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblMsg.Text = ex.Message;
        }
    }
    #endregion

    #region "<<<<<------RowCommand--------->>>>>>"
    /// <summary>
    /// "showEdits" opens the popup for the clicked area and loads it through GetData, which
    /// switches the button to "Update". "Deletes" removes the area only when UDELETE is "True".
    /// </summary>
    protected void showGrd_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        lblnotify.Style.Add("display", "none");
        if (e.CommandName == "showEdits")
        {
           
            light.Style.Add("display", "block");
                fade.Style.Add("display", "block");
            lblMsgSearch.Style.Add("display", "none");
            string ID = e.CommandArgument.ToString();
            ViewState["ID"] = ID;
            AreaID = Convert.ToInt32(ID);
            GetData(Convert.ToInt32(ID));
            // GetData has just rebound the month grid for this area. If it has rows, amounts are
            // edited per month there, so the area-level amount boxes are hidden. Otherwise the
            // boxes are shown empty, so amounts can be sent with the update, which adds them only
            // in that case.
            if (grdMonthWiseAmount.Rows.Count > 0)
            {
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
            else
            { 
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
                TextBoth.Text = string.Empty;
                TextPick.Text = string.Empty;
                TextDrop.Text = string.Empty;
            }
        }
        if (e.CommandName == "Deletes")
        {
            if (ViewState["UDELETE"].ToString() == "True")
            {
                string ID = e.CommandArgument.ToString(); ;
                Delete(Convert.ToInt32(ID));
                grdAreaBind();
            }
            else
            {
                lblMsgSearch.Style.Add("display", "block");
                lblMsgSearch.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }
    #endregion

    #region "<<<<--GetData-->>>>"
    /// <summary>
    /// Fills the name and distance boxes from the "GetData" row for ID, switches the form to update
    /// mode and rebinds the month grid. When no row comes back, the boxes, button text and month
    /// grid stay as they were.
    /// </summary>
    private void GetData(int ID)
    {
        lblnotify.Style.Add("display", "none");
        WebService.SmsServicesClient objdata = new WebService.SmsServicesClient();
        Hashtable objHashTable = new Hashtable();
        DataTable dtDetail = new DataTable();
        objHashTable.Add("ID", ID);
        objHashTable.Add("Identity", "GetData");
        dtDetail = objdata.GetTable("Usp_mstArea", objHashTable);
        if (dtDetail.Rows.Count > 0)
        {
            txtname.Text = dtDetail.Rows[0]["AreaName"].ToString();
            txtdistance.Text = dtDetail.Rows[0]["Distance"].ToString();
            btnSave.Text = "Update";
            grdMonthwiseDetails();
           
        }
        objdata = null;
        objHashTable = null;
        dtDetail = null;
    }
    #endregion

    #region "<<<<<------Update-------->>>>>>"
    /// <summary>
    /// Sends the edited name and distance for ViewState["ID"], passing the same value as both "ID"
    /// and "AreaID". Amounts and FY are added only when the area has no month rows. It has no
    /// catch, so btnSave_Click reports its exceptions. A positive affected count shows the success
    /// popup.
    /// </summary>
    private void update()
    {
        lblnotify.Style.Add("display", "none");
        WebService.SmsServicesClient objdata = new WebService.SmsServicesClient();
        Hashtable objHashTable = new Hashtable();
        int UpdateID = Convert.ToInt32(ViewState["ID"]);
        objHashTable.Add("AreaName", txtname.Text.Trim());
       
        objHashTable.Add("Distance", Convert.ToInt32(txtdistance.Text.Trim()));
        objHashTable.Add("ID", UpdateID);
        objHashTable.Add("AreaID", UpdateID);
        // With month rows present, amounts are left to the month-wise update, and the message
        // label is hidden although its text is still set below.
        if (grdMonthWiseAmount.Rows.Count > 0)
        {
            lblMsg.Style.Add("display", "none");
        }
        else
        {
            objHashTable.Add("FY", Session["FY"]);
            objHashTable.Add("PickDropAmount", Convert.ToInt32(TextBoth.Text.Trim()));
            objHashTable.Add("PickAmount", Convert.ToInt32(TextPick.Text.Trim()));
            objHashTable.Add("DropAmount", Convert.ToInt32(TextDrop.Text.Trim()));
        }
        objHashTable.Add("Identity", "Update");
        int Val = objdata.GetExecuteQuery("Usp_mstArea", objHashTable);
        
        if (Val > 0)
        {
            grdAreaBind();
            lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            
        }
        else
        {
            lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Updated</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        objdata = null;
        objHashTable = null;
        grdAreaBind();
    }
    #endregion

    #region "<<<<<<<-----Delete---------->>>>>>"
    /// <summary>
    /// Deletes area ID through the "Delete" identity and reports the outcome in lblMsgSearch. That
    /// label is made visible first so the popup appears. Service errors are caught and shown in the
    /// same label.
    /// </summary>
    protected void Delete(int ID)
    {
        lblnotify.Style.Add("display", "none");
        lblMsgSearch.Style.Add("display", "block");
        try
        {
            WebService.SmsServicesClient objdata = new WebService.SmsServicesClient();
            Hashtable objHashTable = new Hashtable();
            objHashTable.Add("ID", ID);
            objHashTable.Add("Identity", "Delete");
            int Val = objdata.GetExecuteQuery("Usp_mstArea", objHashTable);
            if (Val > 0)
            {
                grdAreaBind();
                lblMsgSearch.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

            }
            else
            {
                lblMsgSearch.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Record Not Deleted !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

            }
            objdata = null;
            objHashTable = null;
        }
        catch (Exception ex)
        {
            lblMsgSearch.Text = ex.Message;
        }
    }
    #endregion


    #region  "MonthRowCommand"

    /// <summary>
    /// "Edites" loads the clicked month row's amounts and switches the form to month mode. Name and
    /// distance are hidden, the three amount boxes are shown, and the button is set to
    /// "Update_Month" so the next save goes to UpdateGrdMonthwise. ViewState["ID"] now holds this
    /// row's command argument, which later calls send as AreaID.
    /// </summary>
    protected void grdMonthWiseAmount_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        lblnotify.Style.Add("display", "none");
        if (e.CommandName == "Edites")
        {
            lblMsgSearch.Style.Add("display", "none");
            string ID = e.CommandArgument.ToString();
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
            lblMsg.Style.Add("display", "none");
            btnSave.Text = "Update_Month";
           
        }
    }
 #endregion

    #region "GetDataRowCommand"
    /// <summary>
    /// Fetches the "GetMonth" row for ID and FY into the three amount boxes when UEDIT is "True".
    /// With no row returned, the boxes keep their previous text.
    /// </summary>
    private void MonthwiseDetail(int ID)
    {
        lblnotify.Style.Add("display", "none");
        if ( ViewState["UEDIT"].ToString() == "True")
        {
            WebService.SmsServicesClient objdata = new WebService.SmsServicesClient();
            Hashtable objHashTable = new Hashtable();
            DataTable dtDetail = new DataTable();
            objHashTable.Add("FY", Session["FY"]);
            objHashTable.Add("ID", ID);
            objHashTable.Add("Identity", "GetMonth");
            dtDetail = objdata.GetTable("Usp_mstArea", objHashTable);

            if (dtDetail.Rows.Count > 0)
            {

                TextBoth.Text = dtDetail.Rows[0]["PickDropAmount"].ToString();
                TextPick.Text = dtDetail.Rows[0]["PickAmount"].ToString();
                TextDrop.Text = dtDetail.Rows[0]["DropAmount"].ToString();
            }
            objdata = null;
            objHashTable = null;
            dtDetail = null;
        }
        else
        {
            lblMsgSearch.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    #endregion

    #region "UpdateGrdMonthwise" 
    /// <summary>
    /// Collects the first data key of each checked month row into a comma list and sends it with
    /// the three amounts in a single "Update" call. For example, checked rows with keys 3 and 5
    /// give "3,5,", and Remove at the last comma trims it to "3,5". With no rows checked nothing is
    /// sent and no message is set.
    /// </summary>
    private void UpdateGrdMonthwise()
    {
        lblnotify.Style.Add("display", "none");
        try
        {
            if (ViewState["UEDIT"].ToString() == "True")
            {
                WebService.SmsServicesClient objdata = new WebService.SmsServicesClient();
                Hashtable objHashTable = new Hashtable();
                foreach (GridViewRow gvRow in grdMonthWiseAmount.Rows)
                {
                    CheckBox ChkMonthName;
                    // A row without a "ChkMonthName" checkbox gives null here, and the resulting
                    // exception is caught below and shown in lblMsg.
                    ChkMonthName = (CheckBox)gvRow.FindControl("ChkMonthName");
                    if (ChkMonthName.Checked)
                    {

                        MonthIds += grdMonthWiseAmount.DataKeys[gvRow.RowIndex].Values[0].ToString() + ',';
                    }

                }
                if (MonthIds.Length > 0)
                {
                    MonthIds = MonthIds.Remove(MonthIds.LastIndexOf(','));
                        objHashTable.Add("AreaID", ViewState["ID"]);
                        objHashTable.Add("PickDropAmount", Convert.ToInt32(TextBoth.Text.Trim()));
                        objHashTable.Add("PickAmount", Convert.ToInt32(TextPick.Text.Trim()));
                        objHashTable.Add("DropAmount", Convert.ToInt32(TextDrop.Text.Trim()));
                        objHashTable.Add("FY", Session["FY"]);
                        objHashTable.Add("MonthIds", MonthIds);

                        objHashTable.Add("Identity", "Update");
                        int Val = objdata.GetExecuteQuery("Usp_mstArea", objHashTable);
                        if (Val > 0)
                        {
                            grdAreaBind();

                            // This success message is plain green text rather than the popup
                            // markup used by the other handlers.
                            lblMsg.ForeColor = Color.Green;
                            lblMsg.Text = "Record Updated";
                            btnSave.Visible = true;
                            grdMonthwiseDetails();

                        }
                        else
                        {
                            // On a failed update only the area grid is rebound; no message is
                            // shown.
                            grdAreaBind();

                        }
                    }
                objdata = null;
                objHashTable = null;
            }
            else
            {
                lblMsgSearch.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblMsg.Text = ex.Message;
        }
    }
    #endregion



    #region "<<<<<-----Reset---------->>>>>"
    /// <summary>
    /// Returns the form to add mode: it clears the inputs, shows every field and empties the month
    /// grid by binding null.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        lblnotify.Style.Add("display", "none");
        Reset();
        lblMsg.Style.Add("display", "none");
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
    #endregion

    #region "<<<<<----Reset-------->>>>>>"
    /// <summary>
    /// Clears the form inputs and the search message and puts the button back in "Save" mode;
    /// callers handle field visibility themselves.
    /// </summary>
    private void Reset()
    {
        lblnotify.Style.Add("display", "none");
        lblMsgSearch.Text = string.Empty;
        txtname.Text = string.Empty;
        txtdistance.Text = string.Empty;
        TextBoth.Text = string.Empty;
        TextDrop.Text = string.Empty;
        TextPick.Text = string.Empty;
        btnSave.Text = "Save";
    }
    #endregion

    #region "<<<<<---AddNew------------>>>>>"
    /// <summary>
    /// When UADD is "True", opens the popup for a new area with the month grid emptied and every
    /// field visible. Without the flag it shows Permission Denied and leaves the popup closed.
    /// </summary>
    protected void hlinkAddNew_Click(object sender, EventArgs e)
    {
        lblnotify.Style.Add("display", "none");
        if (ViewState["UADD"].ToString() == "True")
        {

            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
           
            
           
                grdMonthWiseAmount.DataSource = null;
                grdMonthWiseAmount.DataBind();

            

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
            btnSave.Text = "Save";
            lblMsg.Style.Add("display", "none");
        }
        else
        {
            lblMsgSearch.Style.Add("display", "block");
            lblMsgSearch.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    #endregion


    #region "<<<<<<<----search-------->>>>>"
    /// <summary>
    /// A new search always restarts at page 1. Clearing txtPageNo matters because grdAreaBind
    /// prefers that box over ViewState.
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        lblnotify.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        lblMsgSearch.Style.Add("display", "none");
        grdAreaBind();
    }
    #endregion

    #region "<<<--grdview-------->>>"
    /// <summary>
    /// Jumps to the typed page when it is within range, assuming 10 rows per page. For example,
    /// CountRecord 23 gives 2.3, rounded up to 3 pages, so pages 1 to 3 bind and 4 is ignored
    /// without a message. Non-numeric text throws in Convert.ToInt32, and the message is shown.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        lblnotify.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        lblMsgSearch.Style.Add("display", "block");
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                double Count = Convert.ToDouble(ViewState["CountRecord"]) / 10;
                double pageCount = Math.Ceiling(Count);
                if (pageCount >= Convert.ToInt32(txtPageNo.Text))
                {
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    grdAreaBind();
                    lblMsgSearch.Text = string.Empty;
                }
            }
            else
            {
                lblMsgSearch.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblMsgSearch.Text = ex.Message;
        }
    }
    #endregion

    #region "<<<<<<<<----btnClose popup-close------>>>>>>>"
    /// <summary>
    /// Hides the edit popup and its backdrop; the form keeps its values and its current mode.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        lblnotify.Style.Add("display", "none");
        light.Style.Add("display", "none");
                fade.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
    }
    #endregion

    #region "<<<<<----btnImageButton-------->>>>>>"
    /// <summary>
    /// Steps back one page and never goes below page 1. txtPageNo is cleared first so grdAreaBind
    /// reads the ViewState page number.
    /// </summary>
    protected void imgPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblnotify.Style.Add("display", "none");
        lblMsgSearch.Text = string.Empty;
        lblMsgSearch.Style.Add("display", "none");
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

    /// <summary>
    /// Decides whether a next page exists by dividing CountRecord by the current page number and
    /// advancing while the rounded-up result exceeds 10. With 23 records: page 1 gives 23, so it
    /// moves to 2; page 2 gives 11.5, rounded to 12, so it moves to 3; page 3 gives 7.67, rounded
    /// to 8, so it stops.
    /// </summary>
    protected void imgNext_Click(object sender, ImageClickEventArgs e)
    {
        lblnotify.Style.Add("display", "none");
        lblMsgSearch.Text = string.Empty;
        lblMsgSearch.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            double Count = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
            double Last = Math.Ceiling(Count);
            if (Last > 10)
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
    #endregion

    #region "btnRemoveTransport_Click"
    /// <summary>
    /// Opens the remove-transport popup (Div1) and its backdrop for users with UEDIT. Results and
    /// denials from this feature go to lblnotify, which is why the other handlers hide that label
    /// first.
    /// </summary>
    protected void btnRemoveTransport_Click(object sender, EventArgs e)
    {
        lblMsgSearch.Style.Add("display", "none");
        if (ViewState["UEDIT"].ToString() == "True")
        {
            lblnotify.Style.Add("display", "none");
            Div1.Style.Add("display", "block");
            fade.Style.Add("display", "block");
        }
        else
        {
            lblnotify.Style.Add("display", "block");
            lblnotify.Text = "<div class='overlay8'><div id='fadeandscale_Error8' class='well'><h4>Permission Denied...</h4><button class='popupclose8 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }

    }
    /// <summary>
    /// Closes the remove-transport popup and its backdrop.
    /// </summary>
    protected void Imgbtnclose1_Click(object sender, ImageClickEventArgs e)
    {
        lblnotify.Style.Add("display", "none");
        Div1.Style.Add("display", "none");
        fade.Style.Add("display", "none");
    }
    #endregion

    #region "BinDmonth"
    /// <summary>
    /// Binds Gridviewmonth with the "Bindmonthid" rows. An empty result leaves the grid unbound,
    /// and any exception is swallowed, so a failure shows no message.
    /// </summary>
    private void BinDmonth()
    {
        try
        {
            WebService.SmsServicesClient objdata = new WebService.SmsServicesClient();
            Hashtable objHashTable = new Hashtable();
            DataTable dtDetail = new DataTable();
            objHashTable.Add("Identity", "Bindmonthid");
            dtDetail = objdata.GetTable("Usp_mstArea", objHashTable);
            if (dtDetail.Rows.Count > 0)
            {
                Gridviewmonth.DataSource = dtDetail;
                Gridviewmonth.DataBind();
            }
        }
        catch (Exception)
        {

        }
    }
    #endregion

    #region "btnRemoveTransid_Click"
    /// <summary>
    /// Calls "RemoveTransPort" once for each checked row of Gridviewmonth, using the month ID from
    /// the row's lblmonthid label and the current FY. Val keeps only the last call's result, so the
    /// success popup depends on the last checked row. With nothing checked, Val stays 0 and
    /// "Transport Not Remove" is shown. Exceptions are swallowed without a message.
    /// </summary>
    protected void btnRemoveTransid_Click(object sender, EventArgs e)
    {
        lblnotify.Style.Add("display", "none");
       
        try
        {

            int Val = 0;
            if (ViewState["UEDIT"].ToString() == "True")
            {
                foreach (GridViewRow gvRow in Gridviewmonth.Rows)
                {
                    CheckBox ChkMonthName;
                    Label lblmontid;
                    ChkMonthName = (CheckBox)gvRow.FindControl("ChkMonthName");
                    lblmontid = (Label)gvRow.FindControl("lblmonthid");
                    if (ChkMonthName.Checked)
                    {
                        WebService.SmsServicesClient objdata = new WebService.SmsServicesClient();
                        Hashtable objhast = new Hashtable();
                        objhast.Add("FY", Session["FY"]);
                        objhast.Add("MonthID", lblmontid.Text.Trim());
                        objhast.Add("Identity", "RemoveTransPort");
                        Val = objdata.GetExecuteQuery("USP_mstArea", objhast);
                        objdata = null;
                        objhast = null;
                    }
                }
                if (Val > 0)
                {
                    grdAreaBind();
                    lblnotify.Style.Add("display", "block");
                    lblnotify.Text = "<div class='overlay8'><div id='fadeandscale8' class='well'><h4>Remove Transport Successfully</h4><button class='popupclose8 btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                else
                {
                    lblnotify.Style.Add("display", "block");
                    lblnotify.Text = "<div class='overlay8'><div id='fadeandscale_Error8' class='well'><h4> Transport Not Remove</h4><button class='popupclose8 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
            else
            {
                lblnotify.Style.Add("display", "block");
                lblnotify.Text = "<div class='overlay8'><div id='fadeandscale_Error8' class='well'><h4>Permission Denied...</h4><button class='popupclose8 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception)
        {

        }
    }
    #endregion
}
