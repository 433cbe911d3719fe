/*
 * Runs an ASP.NET Web Forms page that lists, adds, edits and deletes exam date-sheet records
 * through a SmsServicesClient web service. Each call passes a Hashtable of parameters, and its
 * "Identity" entry picks the operation inside a shared stored procedure. User rights are kept in
 * ViewState as the strings "True" or "False" under UADD, UDELETE, UEDIT, UPRINT and UVIEW, and
 * every action handler compares against exactly "True". The list grid is paged through ViewState
 * "PageNumber" and "CountRecord", and result messages are injected as HTML popups into labels.
 */
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.Web;
using System.Web.Profile;
using System.Security.Cryptography;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using WebService;

public partial class Exam_DateSheet : System.Web.UI.Page
{
    /// <summary>
    /// Page_Load runs before any control event handler, so clearing LblMessage at the end leaves
    /// only the messages that the current postback's handler sets.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // With no session user, the page redirects and ends the response, so the rest of the page
        // lifecycle does not run.
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                // Paging starts on page 1. GridBind and the prev, next and jump handlers all read
                // and update this value.
                ViewState["PageNumber"] = 1;
                // The user type is compared upper-cased. A value other than ADMIN or USER binds no
                // data and stores no permission flags.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    Master.FindControl("lbPageName");
                    // The binding order matters. GridBind reads ddlBranch and ddlSymbolType, and
                    // GridClassLoad reads ddlBranch, so both dropdowns must be filled before these
                    // calls.
                    BindBranch();
                    BindSymbol();
                    GridBind();
                   GridClassLoad();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // CheckPermission stores a value for every flag, using "False" when no row
                    // comes back or the call fails, so the UVIEW read below has something to read.
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        Master.FindControl("lbPageName");
                        BindBranch();
                        BindSymbol();
                        GridBind();
                       GridClassLoad();
                    }
                    else
                    {
                        // For a user without view rights, only the denial popup is set here. The
                        // dropdowns and grids stay unbound.
                        lblpermission.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }

            }
            LblMessage.Text = string.Empty;
        }
        else
        {
            Response.Redirect("~/Login.aspx", true);
        }
    }
    /// <summary>
    /// Asks USP_login whether the session's credentials grant rights on the "Student Calendar"
    /// menu, and copies the answer into the five ViewState flags.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient objservice = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "CheckPermission");
            ht.Add("UserName", Session["UserName"]);
            ht.Add("Password", Session["Password"]);
            ht.Add("MenuName", "Student Calendar");

            dt = objservice.GetTable("USP_login", ht);
            if (dt.Rows.Count > 0)
            {
                // Only the first returned row counts. Each column is stored in its string form, so
                // it grants a right only if it converts exactly to "True".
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
            // An exception denies every right and puts the exception text into LblMessage.
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            LblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Fills both branch dropdowns from the same result table. ddlBranchID is the entry-form
    /// branch, and ddlBranch filters the list grid. Errors surface as a browser alert through
    /// ShowMessage.
    /// </summary>
    private void BindBranch()
    {
        try
        {
            WebService.SmsServicesClient objservice = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "BindBranch");
            ht.Add("UserID", Session["Userid"].ToString());
            ht.Add("FY", Session["FY"].ToString());
            dt = objservice.GetTable("Usp_MasterBindData", ht);
            ddlBranchID.DataTextField = "ShortCode";
            ddlBranchID.DataValueField = "ID";
            ddlBranchID.DataSource = dt;
            ddlBranchID.DataBind();

            ddlBranch.DataTextField = "ShortCode";
            ddlBranch.DataValueField = "ID";
            ddlBranch.DataSource = dt;
            ddlBranch.DataBind();
            objservice = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Loads the subject list and prepends a "Select" row with ID 0. It binds the result to
    /// ddlSymbol on the entry form and to ddlSymbolType as the list filter, so an untouched filter
    /// sends "0".
    /// </summary>
    private void BindSymbol()
    {
        try
        {
            WebService.SmsServicesClient objservice = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "BindSubjectDatesheet");
            dt = objservice.GetTable("Usp_MasterBindData", ht);

            // NewRow needs the returned table to contain SubjectName and ID columns. Otherwise the
            // exception reaches ShowMessage and both subject dropdowns stay unbound.
            DataRow dr = dt.NewRow();
            dr["SubjectName"] = "Select";
            dr["ID"] = 0;

            dt.Rows.InsertAt(dr, 0);

            ddlSymbol.DataSource = dt;
            ddlSymbol.DataTextField = "SubjectName";
            ddlSymbol.DataValueField = "ID";
            ddlSymbol.DataBind();

            ddlSymbolType.DataSource = dt;
            ddlSymbolType.DataTextField = "SubjectName";
            ddlSymbolType.DataValueField = "ID";
            ddlSymbolType.DataBind();

            objservice = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// The button text chooses the operation: "Save" inserts and anything else updates. Reset sets
    /// "Save" and GetData sets "Update". The GridBind at the end runs on every path that does not
    /// return early, including after a caught exception.
    /// </summary>
    protected void BtnSave_Click(object sender, EventArgs e)
    {
        // Other handlers hide LblMessage, so it is shown again before any message is written into
        // it.
        LblMessage.Style.Add("display", "block");
        try
        {
            if (BtnSave.Text == "Save")
            {
                // Permission is checked before any field is validated. The exam name, from-date
                // and to-date are then checked in that order, and the first failure supplies the
                // message.
                if (Convert.ToString(ViewState["UADD"]) != "True")
                {
                    LblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    return;
                }
                if (TxtExamName.Text == "")
                {
                    LblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Please Exam Name!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    return;
                }
               

                if (TxtCalendarFromDate.Text == "")
                {
                    LblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Please Select Date !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    return;
                }
                // A missing to-date shows a message but does not return, so execution still falls
                // through to GridBind at the end.
                if (TxtCalendarToDate.Text == "")
                {
                    LblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Please Select Date !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                else
                {
                    #region

                    // This table-valued parameter gets one row per checked row in the class grid,
                    // holding its ClassID and SectionID. If nothing is checked, an empty table is
                    // sent.
                    DataTable dtClass = new DataTable("UDTAble_ClassSection");
                    dtClass.Columns.Add("ClassID", typeof(int));
                    dtClass.Columns.Add("SectionID", typeof(int));
                    string ClassName = string.Empty;
                    string SectionName = string.Empty;

                    WebService.SmsServicesClient objservice = new SmsServicesClient();
                    Hashtable ht = new Hashtable();
                    ht.Add("FY", Session["FY"]);
                    ht.Add("BranchID", ddlBranchID.SelectedValue);
                    ht.Add("SubjectID", ddlSymbol.SelectedValue);
                    ht.Add("ExamName", TxtExamName.Text.Trim());
                    // Dates reach the procedure as trimmed text, not as parsed DateTime values.
                    // Only the from-date handler checks the dd/MM/yyyy format.
                    ht.Add("FromDate", TxtCalendarFromDate.Text.Trim());
                    ht.Add("ToDate", TxtCalendarToDate.Text.Trim());
                    ht.Add("DayName", TxtdayName.Text.Trim());
                    ht.Add("UserID", Session["UserID"].ToString());
                    ht.Add("Timing", TxtTiming.Text.Trim());

                    foreach (GridViewRow gvrow in GridClass.Rows)
                    {
                        CheckBox ChkChild = (CheckBox)gvrow.FindControl("ChkChild");
                        if (ChkChild.Checked)
                        {
                            DataRow drClass = dtClass.NewRow();
                            // The class and section IDs come from the first and second data keys
                            // of the grid row. The string values are converted to the table's int
                            // columns when they are assigned.
                            drClass["ClassID"] = GridClass.DataKeys[gvrow.RowIndex].Values[0].ToString();
                            drClass["SectionID"] = GridClass.DataKeys[gvrow.RowIndex].Values[1].ToString();
                            dtClass.Rows.Add(drClass);
                        }
                    }

                    // The table is added under the same name it was created with.
                    ht.Add("UDTAble_ClassSection", dtClass);
                    #endregion region

                    // The "Identity" entry selects the insert branch of USP_Pelderix_mstDatesheet,
                    // the same procedure that GridBind, GetData, Delete and Update call with other
                    // Identity values.
                    ht.Add("Identity", "Insert");
                    int result = objservice.GetExecuteQuery("USP_Pelderix_mstDatesheet", ht);
                    // Any positive affected-row count counts as saved. Zero or less shows the
                    // "Record Exist" popup.
                    if (result > 0)
                    {
                        LblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                    else
                    {
                        LblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Exist !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                    objservice = null;
                    ht = null;
                }

            }
            else
            {
                // The update path needs UEDIT and works on the record ID that the "Edits" row
                // command stored in ViewState["ID"].
                if (Convert.ToString(ViewState["UEDIT"]) != "True")
                {
                    LblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    return;
                }
                LblMessage.Text = string.Empty;
                LblMessage.Style.Add("display", "block");
                Update();
            }
        }
        catch (Exception ex)
        {
            LblMessage.Text = ex.Message;
        }
        GridBind();
    }
  
    protected void BtnReset_Click(object sender, EventArgs e)
    {
        Reset();
    }
    /// <summary>
    /// Returns the form to insert mode by clearing the inputs, setting the button back to "Save"
    /// and clearing the search text. It then reloads the list without a text filter.
    /// </summary>
    private void Reset()
    {
        ddlBranchID.SelectedIndex = -1;
        ddlBranch.SelectedIndex = -1;
        LblMessage.Text = string.Empty;
        LblMessage.Style.Add("display", "none");
        TxtExamName.Text = string.Empty;
        TxtdayName.Text = string.Empty;
        TxtTiming.Text = string.Empty;
        BtnSave.Text = "Save";
        TxtSearch.Text = string.Empty;
        GridBind();
        TxtCalendarFromDate.Text=string.Empty;
        TxtCalendarToDate.Text = string.Empty;
        ddlSymbol.SelectedIndex = -1;
        // The to-date box stays disabled until TxtCalendarFromDate_TextChanged accepts a
        // from-date.
        TxtCalendarToDate.Enabled = false;
        // The header checkbox is reached only inside the row loop, so a class grid with no rows
        // leaves it unchanged.
        foreach (GridViewRow gvrow in GridClass.Rows)
        {
            CheckBox ChkParent = (CheckBox)GridClass.HeaderRow.FindControl("chkParent");
            if (ChkParent != null)
            {
                ChkParent.Checked = false;
            }
            CheckBox ChkChild = (CheckBox)gvrow.FindControl("chkChild");
            if (ChkChild != null)
            {
                ChkChild.Checked = false;
            }
        }
    }
    /// <summary>
    /// Builds the list query from the page number, search text, subject filter and branch filter,
    /// binds grdholiday, and stores the total match count. For example, a page box holding "3"
    /// requests page 3, while a blank box requests ViewState's page.
    /// </summary>
    private void GridBind()
    {
        WebService.SmsServicesClient objservice = new SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();
        ht.Add("Identity", "GridBind");
        int typedPage;
        if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0" && int.TryParse(txtPageNo.Text.Trim(), out typedPage))
        {
            // A non-numeric page box falls back to ViewState like blank and "0".
            ht.Add("PageNumber", typedPage);
        }
        else
        {
            // If ViewState has no page yet, Convert.ToInt32 of null yields 0.
            ht.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
        }
        ht.Add("Search", TxtSearch.Text);
        ht.Add("SubjectID",ddlSymbolType.SelectedValue);
        ht.Add("BranchID", ddlBranch.SelectedValue);
        dt = objservice.GetTable("USP_Pelderix_mstDatesheet", ht);
        if (dt.Rows.Count > 0)
        {

            grdholiday.DataSource = dt;
            grdholiday.DataBind();
            // The full match count, which the paging buttons use as their "CountRecord".
            LblRecord.Text = dt.Rows[0]["count"].ToString();
            ViewState["CountRecord"] = dt.Rows[0]["count"].ToString();
        }
        else
        {
            // An empty result is still bound, so the grid clears instead of keeping the previous
            // page's rows.
            grdholiday.DataSource = dt;
            grdholiday.DataBind();
            ViewState["Count"] = "0";
            LblRecord.Text = "0";
            ViewState["CountRecord"] = "0";
        }
        objservice = null;
        ht = null;
        dt = null;
    }
    /// <summary>
    /// Handles the list's row buttons. The CommandArgument carries the record ID for both "Edits"
    /// and "Deletes", and each command is gated by its own permission flag.
    /// </summary>
    protected void grdholiday_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edits")
        {
            if (ViewState["UEDIT"].ToString() == "True")
            {
                lblErrormsg.Style.Add("display", "none");

                string id = e.CommandArgument.ToString();
                // The ID is kept in ViewState so that the later Save click, which runs as a
                // separate postback, can pass it to Update.
                ViewState["ID"] = id;
                // Showing "light" and "fade" opens the same popup form that btnAddNew_Click uses
                // for inserts.
                light.Style.Add("display", "block");
                fade.Style.Add("display", "block");
                GetData(Convert.ToInt32(id));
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
                GridBind();
            }
            else
            {
                lblpermission.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4> Permission Denied..</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }
    /// <summary>
    /// Loads one record into the form and switches the button to "Update" only when a row comes
    /// back. With no row, the form keeps its current mode.
    /// </summary>
    private void GetData(int id)
    {
        WebService.SmsServicesClient objservice = new SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();
        ht.Add("ID", id);
        ht.Add("Identity", "GetData");
        dt = objservice.GetTable("USP_Pelderix_mstDatesheet", ht);

        if (dt.Rows.Count > 0)
        {
            ddlBranchID.Text = dt.Rows[0]["BranchID"].ToString(); 
            TxtExamName.Text = dt.Rows[0]["ExamName"].ToString();
            TxtCalendarFromDate.Text = dt.Rows[0]["FromDate"].ToString();
            TxtCalendarToDate.Text = dt.Rows[0]["ToDate"].ToString();
            BtnSave.Text = "Update";
           
        }
        objservice = null;
        ht = null;
        dt = null;
    }
    /// <summary>
    /// Asks the procedure to delete the record. A positive count resets paging to page 1 before
    /// rebinding, and anything else shows the "Record In Use" popup.
    /// </summary>
    private void Delete(int id)
    {
        WebService.SmsServicesClient objservice = new SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();
        ht.Add("ID", id);
        ht.Add("Identity", "Delete");
        int result = objservice.GetExecuteQuery("USP_Pelderix_mstDatesheet", ht);
        if (result > 0)
        {
            ViewState["PageNumber"] = 1;
            lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            GridBind();
        }
        else
        {
            lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record In Use..!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        objservice = null;
        ht = null;
    }
    /// <summary>
    /// Sends the stored record ID with the exam name and date texts. If no edit has set
    /// ViewState["ID"], Convert.ToInt32 of null sends 0.
    /// </summary>
    private void Update()
    {
        int id = Convert.ToInt32(ViewState["ID"]);
        string HolidayName = TxtExamName.Text;
        string FromDate = TxtCalendarFromDate.Text;
        string Todate = TxtCalendarToDate.Text;
        WebService.SmsServicesClient objservice = new SmsServicesClient();
        Hashtable ht = new Hashtable();
        ht.Add("Identity", "Update");
        ht.Add("ID", id);
        ht.Add("HolidayName", HolidayName);
        ht.Add("FromDate", FromDate);
        ht.Add("ToDate", Todate);
        int result = objservice.GetExecuteQuery("USP_Pelderix_mstDatesheet", ht);
        // As with the insert, only a positive count counts as success. The list is rebound here
        // and again by BtnSave_Click afterwards.
        if (result > 0)
        {
            LblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            GridBind();
        }
        else
        {
            LblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Exist !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        objservice = null;
        ht = null;
    }
    protected void BtnGO_Click(object sender, EventArgs e)
    {
        GridBind();
    }
    /// <summary>
    /// Opens the popup form only for users with add rights, and hides any leftover messages.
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
    /// Closing the popup also runs Reset, so the form returns to "Save" mode and the list reloads.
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
    /// JavaScriptStringEncode escapes quotes and line breaks, so the message stays inside the
    /// alert's string literal. The script is registered under a fixed type and key.
    /// </summary>
    private void ShowMessage(string msg)
    {
        String cstext2 = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", cstext2, true);
    }
    /// <summary>
    /// A new branch filter restarts paging at page 1 before rebinding.
    /// </summary>
    protected void ddlBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblErrormsg.Style.Add("display", "none");
        LblMessage.Style.Add("display", "none");
        lblmsg.Style.Add("display", "none");

        lblpermission.Text = "";
        ViewState["PageNumber"] = 1;
        GridBind();

    }
    /// <summary>
    /// The page box is cleared so that GridBind uses the decremented ViewState page instead of a
    /// typed value. The decrement happens only above page 1, so the page never drops below 1.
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
                ViewState["PageNumber"] = (Convert.ToInt32(ViewState["PageNumber"]) - 1);
                GridBind();
            }

        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// A new search restarts at page 1, then hides Div1 and the fade overlay.
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        GridBind();
        Div1.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblMsgSearch.Style.Add("display", "block");
        lblShoMsg.Style.Add("display", "none");
    }
    protected void btnNext_Click(object sender, ImageClickEventArgs e)
    {
        lblmsg.Text = string.Empty;
        lblErrormsg.Style.Add("display", "none");
        LblMessage.Style.Add("display", "none");
        lblmsg.Style.Add("display", "none");

        // Clearing the page box makes GridBind read the page that this handler advances in
        // ViewState.
        txtPageNo.Text = string.Empty;
        double totalPage = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
        double finalPage = Math.Ceiling(totalPage);
        if (finalPage > 10)
        {
            ViewState["PageNumber"] = (Convert.ToInt32(ViewState["PageNumber"]) + 1);
            GridBind();
        }
    }
    /// <summary>
    /// Jumps to the typed page when it lies within the page count. Blank or "0" shows the error
    /// popup, and text that Convert.ToInt32 cannot parse lands in lblmsg through the catch.
    /// </summary>
    protected void btnGrdGO_Click(object sender, EventArgs e)
    {
        lblErrormsg.Style.Add("display", "block");

        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                // Each page is taken as ten rows. For example, 45 records gives 4.5, rounded up to
                // 5, so pages 1 to 5 are accepted and 6 is ignored without a message.
                double totalPage = Convert.ToDouble(ViewState["CountRecord"]) / 10;
                double finalPage = Math.Ceiling(totalPage);
                if (finalPage >= Convert.ToInt32(txtPageNo.Text))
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
    /// Loads the class and section rows offered as checkboxes for a new date-sheet. It reads the
    /// branch from ddlBranch, and a value that does not convert to an int ends in ShowMessage.
    /// </summary>
    private void GridClassLoad()
    {
        try
        {
            WebService.SmsServicesClient objservice = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "GridBindClass");
            ht.Add("BranchID", Convert.ToInt32(ddlBranch.SelectedValue));
            ht.Add("FY", Session["FY"]);
            dt = objservice.GetTable("USP_LiveClass", ht);
            if (dt.Rows.Count > 0)
            {

                GridClass.DataSource = dt;
                GridClass.DataBind();
            }
            else
            {
                // Binding null clears rows left from a previous branch.
                GridClass.DataSource = null;
                GridClass.DataBind();
            }
            objservice = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    protected void GridClass_RowDataBound(object sender, GridViewRowEventArgs e)
    {

    }
    /// <summary>
    /// Rebinding the class grid discards any checkbox ticks made for the previous selection.
    /// </summary>
    protected void ddlBranchID_SelectedIndexChanged(object sender, EventArgs e)
    {
        GridClassLoad();
        lblErrormsg.Style.Add("display", "none");
        LblMessage.Style.Add("display", "none");
        lblmsg.Style.Add("display", "none");
    }

    /// <summary>
    /// Accepts only day-first dd/MM/yyyy text in the invariant culture. A string whose day does not
    /// exist in that month, such as day 31 in a 30-day month, fails the parse and disables the
    /// to-date box.
    /// </summary>
    protected void TxtCalendarFromDate_TextChanged(object sender, EventArgs e)
    {
        if (!string.IsNullOrEmpty(TxtCalendarFromDate.Text))
        {
            DateTime fromdate;
            string DateStringFormat = TxtCalendarFromDate.Text;
            bool isValidFromDate = DateTime.TryParseExact(DateStringFormat, "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out fromdate);
            if (isValidFromDate)
            {
                // The to-date calendar cannot offer days before the from-date, and the to-date box
                // is pre-filled with the same day.
                TxtCalendarToDate_CalendarExtender.StartDate = fromdate;

                TxtCalendarToDate.Enabled = true;
                TxtCalendarToDate.Text = DateStringFormat;
                // The "dddd" format gives the full weekday name in the current thread's culture.
                string dayName = fromdate.ToString("dddd");
                TxtdayName.Text = dayName;
            }
            else
            {
                TxtCalendarToDate.Enabled = false;
                TxtCalendarToDate.Text = "";
                TxtdayName.Text = "Invalid date format!";
            }
        }
    }

    /// <summary>
    /// Changing the subject filter restarts paging at page 1 before rebinding the list.
    /// </summary>
    protected void ddlSymbolType_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblpermission.Text = "";
        ViewState["PageNumber"] = 1;
        lblErrormsg.Style.Add("display", "none");
        LblMessage.Style.Add("display", "none");
        lblmsg.Style.Add("display", "none");
        GridBind();
    }
}
