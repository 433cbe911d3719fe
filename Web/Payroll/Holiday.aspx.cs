/*
 * Manages holiday entries through a web service client: it lists and filters them page by page,
 * adds or edits one along with its chosen class-section pairs, and deletes them. On the first
 * request, Page_Load stores five permission flags in ViewState and then fills the dropdowns and
 * both grids. Admins get every flag set; users get theirs from CheckPermission. Later handlers
 * compare those flags with the string "True" before acting. BtnSave serves both inserting and
 * updating: its text decides which, GetData sets it to "Update" and Reset sets it back to "Save".
 * Paging state is kept in ViewState["PageNumber"] and ViewState["CountRecord"], which GridBind
 * reads and refreshes and the paging buttons adjust.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

public partial class Payroll_Holiday : System.Web.UI.Page
{
    /// <summary>
    /// Without Session["UserID"] the request is sent to the login page. Otherwise binding happens
    /// only on the first request. BindBranch runs before GridClassLoad and GridBind because both
    /// read the selected values of the branch dropdowns it fills.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                // GridBind falls back to this page number whenever the page-number box holds no
                // usable value.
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
                    BindBranch();
                    BindSymbol();
                    GridBind();
                    GridClassLoad();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // CheckPermission sets all five flags on every path, including its catch
                    // block, so UVIEW exists before the next line reads it.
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
                        lblpermission.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }

            }
            // This runs on every request, postbacks included, before the control event handlers.
            // The message label is emptied here so that only the handler that follows can fill it.
            LblMessage.Text = string.Empty;
        }
        else
        {
            // Passing true ends the response, so nothing after the redirect runs for a request
            // without a user.
            Response.Redirect("~/Login.aspx", true);
        }
    }
    /// <summary>
    /// Sends the identity "CheckPermission", the session user name, the password and a fixed menu
    /// name to USP_login. It copies the first row's UADD, UDELETE, UEDIT, UPRINT and UVIEW columns
    /// into ViewState as text. When no row comes back, or any exception is thrown, every flag
    /// becomes "False", and such a user then sees only the permission-denied message.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient client = new  WebService.SmsServicesClient();
            Hashtable htUserinfo = new Hashtable();
            DataTable dtrole = new DataTable();
            htUserinfo.Add("Identity", "CheckPermission");
            htUserinfo.Add("UserName", Session["UserName"]);
            htUserinfo.Add("Password", Session["Password"]);
            htUserinfo.Add("MenuName", "Student Calendar");
            dtrole = client.GetTable("USP_login", htUserinfo);
            if (dtrole.Rows.Count > 0)
            {
                // Handlers test for the exact text "True", so an action is allowed only when the
                // column value converts to that string.
                ViewState["UADD"] = dtrole.Rows[0]["UADD"].ToString();
                ViewState["UDELETE"] = dtrole.Rows[0]["UDELETE"].ToString();
                ViewState["UEDIT"] = dtrole.Rows[0]["UEDIT"].ToString();
                ViewState["UPRINT"] = dtrole.Rows[0]["UPRINT"].ToString();
                ViewState["UVIEW"] = dtrole.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                ViewState["UADD"] = "False"; ;
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";

            }
            client = null;
            htUserinfo = null;
            dtrole = null;
        }
        catch (Exception ex)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            LblMessage.Text = ex.Message;
            return;
        }
    }
    /// <summary>
    /// Binds one service result to two dropdowns: ddlBranchID inside the add/edit form and
    /// ddlBranch, which filters the list. Both show ShortCode and carry ID as the value. Any
    /// failure is reported through a browser alert instead of an exception.
    /// </summary>
    private void BindBranch()
    {
        try
        {
            WebService.SmsServicesClient client = new  WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "BindBranch");
            ht.Add("UserID", Session["Userid"].ToString());
            ht.Add("FY", Session["FY"].ToString());
            dt = client.GetTable("Usp_MasterBindData", ht);
            ddlBranchID.DataTextField = "ShortCode";
            ddlBranchID.DataValueField = "ID";
            ddlBranchID.DataSource = dt;
            ddlBranchID.DataBind();

            ddlBranch.DataTextField = "ShortCode";
            ddlBranch.DataValueField = "ID";
            ddlBranch.DataSource = dt;
            ddlBranch.DataBind();
            client = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Inserts a "Select" row with ID 0 at index 0 before binding, so the form dropdown and the
    /// filter dropdown both start on that placeholder with value "0". Building the row with NewRow
    /// needs ShortCode and ID columns in the returned table; without them the exception ends up in
    /// an alert.
    /// </summary>
    private void BindSymbol()
    {
        try
        {
            WebService.SmsServicesClient client = new  WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "mstBindSymbol");
            dt = client.GetTable("Usp_MasterBindData", ht);
            DataRow dr = dt.NewRow();
            dr["ShortCode"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlSymbol.DataSource = dt;
            ddlSymbol.DataTextField = "ShortCode";
            ddlSymbol.DataValueField = "ID";
            ddlSymbol.DataBind();
            ddlSymbolType.DataSource = dt;
            ddlSymbolType.DataTextField = "ShortCode";
            ddlSymbolType.DataValueField = "ID";
            ddlSymbolType.DataBind();
            client = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// BtnSave.Text picks the path. On "Save" the checks run in this order: add permission, name,
    /// from-date, then to-date, and the first one that fails shows its message. On any other text
    /// the edit permission is checked and Update runs. GridBind at the end runs after success,
    /// after failure and after a caught exception, but not after the early returns.
    /// </summary>
    protected void BtnSave_Click(object sender, EventArgs e)
    {
        LblMessage.Style.Add("display", "block");
        try
        {
            if (BtnSave.Text == "Save")
            {
                if (Convert.ToString(ViewState["UADD"]) != "True")
                {
                    lblpermission.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    return;
                }
                if (TxtHolidayName.Text == "")
                {
                    LblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Please Enter Name!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    return;
                }
                if (TxtCalendarFromDate.Text == "")
                {
                    LblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Please Select Date !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    return;
                }
                if (TxtCalendarToDate.Text == "")
                {
                    LblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Please Select Date !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                else
                {
                    // The table name and the two int columns set the shape sent under the key
                    // "UDTAble_ClassSection". If no checkbox is ticked, the table is still sent,
                    // with zero rows.
                    DataTable dt = new DataTable();
                    dt.TableName = "UDTAble_ClassSection";
                    dt.Columns.Add("ClassID", typeof(int));
                    dt.Columns.Add("SectionID", typeof(int));
                    string Class = string.Empty;
                    string Section = string.Empty;

                    WebService.SmsServicesClient client = new  WebService.SmsServicesClient();
                    Hashtable ht = new Hashtable();
                    ht.Add("FY", Session["FY"]);
                    ht.Add("BranchID", ddlBranchID.SelectedValue);
                    ht.Add("SymbolID", ddlSymbol.SelectedValue);
                    ht.Add("HolidayName", TxtHolidayName.Text.Trim());
                    ht.Add("FromDate", TxtCalendarFromDate.Text.Trim());
                    ht.Add("ToDate", TxtCalendarToDate.Text.Trim());
                    ht.Add("UserID", Session["UserID"].ToString());
                    // Each ticked row supplies its first and second DataKeys values. They are
                    // assigned as strings and converted into the int columns; for example, keys 3
                    // and 7 become ClassID 3 and SectionID 7.
                    foreach (GridViewRow gr in GridClass.Rows)
                    {
                        CheckBox chkChild = (CheckBox)gr.FindControl("ChkChild");
                        if (chkChild.Checked == true)
                        {
                            DataRow dr = dt.NewRow();
                            dr["ClassID"] = GridClass.DataKeys[gr.RowIndex].Values[0].ToString();
                            dr["SectionID"] = GridClass.DataKeys[gr.RowIndex].Values[1].ToString();
                            dt.Rows.Add(dr);
                        }
                    }
                    ht.Add("UDTAble_ClassSection", dt);
                    ht.Add("Identity", "Insert");
                    int ret = client.GetExecuteQuery("USP_mstStudentCalendar", ht);
                    // Only a positive count from GetExecuteQuery counts as saved. Zero or a
                    // negative count produces the "Record Exist" message.
                    if (ret > 0)
                    {
                        LblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                    else
                    {
                        LblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Exist !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                    client = null;
                    ht = null;

                }

            }
            else
            {
                // Update sends the ID that grdholiday_RowCommand stored in ViewState when the row
                // was opened for editing.
                if (Convert.ToString(ViewState["UEDIT"]) != "True")
                {
                    lblpermission.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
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
    /// Clears the form and the list filters and switches BtnSave back to "Save", so the next save
    /// takes the insert path. GridBind runs after the search text and branch filter are cleared, so
    /// the list reloads without them.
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
        ddlSymbol.SelectedIndex = -1;
        // The to-date box stays disabled until TxtCalendarFromDate_TextChanged receives a
        // from-date.
        TxtCalendarToDate.Enabled = false;
        // The header checkbox is cleared inside the row loop, so it is unchecked only when
        // GridClass has at least one row.
        foreach (GridViewRow gr in GridClass.Rows)
        {
            CheckBox chkParent = (CheckBox)GridClass.HeaderRow.FindControl("chkParent");
            if (chkParent != null)
            {
                chkParent.Checked = false;
            }
            CheckBox chkChild = (CheckBox)gr.FindControl("chkChild");
            if (chkChild != null)
            {
                chkChild.Checked = false;
            }
        }
    }
    /// <summary>
    /// Builds the list request. It sends a page number, the search text, FY, the symbol filter and
    /// the branch filter with identity "GridBind", then binds whatever comes back. A typed page is
    /// sent but not written to ViewState["PageNumber"].
    /// </summary>
    private void GridBind()
    {
        WebService.SmsServicesClient client = new  WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();
        ht.Add("Identity", "GridBind");
        int typedPage;
        // A typed page is used only when it parses as an integer other than "0". For example, "3"
        // sends 3, while "", "0" and "abc" fall back to the stored page.
        if ((txtPageNo.Text != null) && (txtPageNo.Text != string.Empty) && (txtPageNo.Text != "") && (txtPageNo.Text != "0") && int.TryParse(txtPageNo.Text.Trim(), out typedPage))
        {
            ht.Add("PageNumber", typedPage);
        }
        else
        {
            ht.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
        }
        ht.Add("Search", TxtSearch.Text);
        ht.Add("FY", Session["FY"].ToString());
        ht.Add("SymbolID", ddlSymbolType.SelectedValue);
        ht.Add("BranchID", ddlBranch.SelectedValue);
        dt = client.GetTable("USP_mstStudentCalendar", ht);
        if (dt.Rows.Count > 0)
        {
            grdholiday.DataSource = dt;
            grdholiday.DataBind();
            // The first row's Count column is read as the total number of matching records.
            // btnNext_Click and btnGrdGO_Click divide CountRecord to decide whether a page move is
            // allowed. When there are no rows, both the label and CountRecord become "0".
            LblRecord.Text = dt.Rows[0]["Count"].ToString();
            ViewState["CountRecord"] = dt.Rows[0]["Count"].ToString();
        }
        else
        {
            grdholiday.DataSource = dt;
            grdholiday.DataBind();
            ViewState["Count"] = "0";
            LblRecord.Text = "0";
            ViewState["CountRecord"] = "0";
        }
        client = null;
        ht = null;
        dt = null;
    }
    /// <summary>
    /// The grid commands "Edits" and "Deletes" are each allowed only by their flag. CommandArgument
    /// must be an integer record ID; Convert.ToInt32 throws otherwise, and nothing here catches it.
    /// </summary>
    protected void grdholiday_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edits")
        {
            if (ViewState["UEDIT"].ToString() == "True")
            {
                lblErrormsg.Style.Add("display", "none");
                string id = e.CommandArgument.ToString();
                // The ID is kept in ViewState so that Update can send it on the later postback
                // from the save button.
                ViewState["ID"] = id;
                // Showing the light and fade elements opens the edit popup, and the branch is
                // locked while a record is being edited.
                light.Style.Add("display", "block");
                fade.Style.Add("display", "block");
                ddlBranchID.Enabled = false;
                GetData(Convert.ToInt32(id));
            }
            else
            {
                lblpermission.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                return;
            }
        }
        if (e.CommandName == "Deletes")
        {
            lblpermission.Text = "";
            if (ViewState["UDELETE"].ToString() == "True")
            {
                lblErrormsg.Style.Add("display", "Block");
                string ID = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(ID));
                // The list is rebound here whatever Delete reported, so it stays current even when
                // the record was in use.
                GridBind();
            }
            else
            {
                lblpermission.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4> Permission Denied..</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                return;
            }
        }
    }
    /// <summary>
    /// Expects two result tables. Table 0 holds the record fields in its first row, and table 1
    /// replaces the branch class list in GridClass, so its DataKeys supply the pairs Update
    /// collects. The form and the button change only when table 0 has a row.
    /// </summary>
    private void GetData(int id)
    {
        WebService.SmsServicesClient client = new  WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataSet ds = new DataSet();
        DataTable dtt = new DataTable();
        ht.Add("ID", id);
        ht.Add("fy", Session["FY"].ToString());
        ht.Add("Identity", "GetData");
        ds = client.GetDataset("USP_mstStudentCalendar", ht);
        if (ds.Tables[0].Rows.Count > 0)
        {
            // Setting Text on a list control selects the item whose value matches, so the branch
            // dropdown shows the record's branch.
            ddlBranchID.Text = ds.Tables[0].Rows[0]["BranchID"].ToString();
            TxtHolidayName.Text = ds.Tables[0].Rows[0]["HolidayName"].ToString();
            TxtCalendarFromDate.Text = ds.Tables[0].Rows[0]["FromDate"].ToString();
            TxtCalendarToDate.Text = ds.Tables[0].Rows[0]["ToDate"].ToString();
            ddlSymbol.SelectedValue = ds.Tables[0].Rows[0]["SymbolID"].ToString();
            GridClass.DataSource = ds.Tables[1];
            GridClass.DataBind();
            // With this text, the next BtnSave click takes the update path.
            BtnSave.Text = "Update";
        }
        client = null;
        ht = null;
    }
    /// <summary>
    /// A positive count means the record was deleted. The page goes back to 1 and the list is
    /// rebound, so it cannot stay on a page that no longer exists. Zero or less shows "Record In
    /// Use".
    /// </summary>
    private void Delete(int id)
    {
        WebService.SmsServicesClient client = new  WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();
        ht.Add("ID", id);
        ht.Add("Identity", "Delete");
        int ret = client.GetExecuteQuery("USP_mstStudentCalendar", ht);
        if (ret > 0)
        {
            ViewState["PageNumber"] = 1;
            lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            GridBind();
        }
        else
        {
            lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record In Use..!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        client = null;
        ht = null;
    }
    /// <summary>
    /// Builds the same parameters and class-section table as the insert path, adds the stored ID
    /// and uses identity "Update". The field checks of the insert path are not repeated here.
    /// </summary>
    private void Update()
    {
        WebService.SmsServicesClient client = new  WebService.SmsServicesClient();
        int ID = Convert.ToInt32(ViewState["ID"]);
        DataTable dt = new DataTable();
        dt.TableName = "UDTAble_ClassSection";
        dt.Columns.Add("ClassID", typeof(int));
        dt.Columns.Add("SectionID", typeof(int));

        string Class = string.Empty;
        string Section = string.Empty;
        Hashtable ht = new Hashtable();
        ht.Add("FY", Session["FY"]);
        ht.Add("BranchID", ddlBranchID.SelectedValue);
        ht.Add("SymbolID", ddlSymbol.SelectedValue);
        ht.Add("HolidayName", TxtHolidayName.Text.Trim());
        ht.Add("FromDate", TxtCalendarFromDate.Text.Trim());
        ht.Add("ID", ID);
        ht.Add("ToDate", TxtCalendarToDate.Text.Trim());
        ht.Add("UserID", Session["UserID"].ToString());
        foreach (GridViewRow gr in GridClass.Rows)
        {
            CheckBox chkChild = (CheckBox)gr.FindControl("ChkChild");
            if (chkChild.Checked == true)
            {
                DataRow dr = dt.NewRow();
                dr["ClassID"] = GridClass.DataKeys[gr.RowIndex].Values[0].ToString();
                dr["SectionID"] = GridClass.DataKeys[gr.RowIndex].Values[1].ToString();
                dt.Rows.Add(dr);
            }
        }
        ht.Add("UDTAble_ClassSection", dt);
        ht.Add("Identity", "Update");
        // As with insert, only a positive count is reported as success. Otherwise "Record Exist"
        // is shown and the list is not rebound.
        int ret = client.GetExecuteQuery("USP_mstStudentCalendar", ht);
        if (ret > 0)
        {
            LblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            GridBind();
        }
        else
        {
            LblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Exist !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        client = null;
        ht = null;
    }
    protected void BtnGO_Click(object sender, EventArgs e)
    {
        GridBind();
    }
    /// <summary>
    /// Opens the popup for a new record and unlocks the branch dropdown, which the edit path
    /// disabled.
    /// </summary>
    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        lblpermission.Text = "";
        if (ViewState["UADD"].ToString() == "True")
        {
            ddlBranchID.Enabled = true;
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            lblErrormsg.Style.Add("display", "none");
            LblMessage.Style.Add("display", "none");
            lblmsg.Style.Add("display", "none");
        }
        else
        {
            lblpermission.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            return;
        }
    }
    /// <summary>
    /// Hides the popup and its messages, then calls Reset, which also puts BtnSave back into insert
    /// mode.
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
    /// JavaScriptStringEncode escapes quotes and backslashes so the text fits inside the
    /// single-quoted alert. Because the script key is fixed, only the first message registered
    /// during a request is emitted.
    /// </summary>
    private void ShowMessage(string msg)
    {
        string message = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, GetType(), "Confirmation", message, true);
    }
    /// <summary>
    /// A changed branch filter goes back to page 1, so the list never asks for a page beyond the
    /// new result's range.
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
    /// Empties the typed page so GridBind uses the stored page, and steps back only while that page
    /// is above 1.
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
            return;
        }
    }
    /// <summary>
    /// A new search starts at page 1, then hides the search panel and its overlay.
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
        txtPageNo.Text = string.Empty;
        // Dividing the total by the current page and moving on only while the ceiling exceeds 10
        // limits forward paging to the record count. For 25 records, page 1 gives 25 and page 2
        // gives 13, so both advance; page 3 gives 9 and stays.
        double recordsPerPage = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
        double roundedRecordsPerPage = Math.Ceiling(recordsPerPage);
        if (roundedRecordsPerPage > 10)
        {
            ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
            GridBind();
        }
    }
    /// <summary>
    /// Accepts a typed page only up to ceiling(CountRecord / 10); for 25 records that is 3, so 3 is
    /// taken and 4 is ignored without a message. Text that does not parse throws in
    /// Convert.ToInt32, and the exception message is shown in lblmsg.
    /// </summary>
    protected void btnGrdGO_Click(object sender, EventArgs e)
    {
        lblErrormsg.Style.Add("display", "block");
        try
        {
            if ((txtPageNo.Text != null) && (txtPageNo.Text != string.Empty) && (txtPageNo.Text != "") && (txtPageNo.Text != "0"))
            {
                double pages = Convert.ToDouble(ViewState["CountRecord"]) / 10;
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
                return;
            }
        }
        catch (Exception ex)
        {
            lblmsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Loads the class-section rows for the branch selected in the form with identity
    /// "GridBindCalendarClass". An empty result binds null, which clears the grid. An empty
    /// selection fails in Convert.ToInt32 and is reported in an alert.
    /// </summary>
    private void GridClassLoad()
    {
        try
        {
            WebService.SmsServicesClient client = new  WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "GridBindCalendarClass");
            ht.Add("BranchID", Convert.ToInt32(ddlBranchID.SelectedValue));
            ht.Add("FY", Session["FY"]);
            dt = client.GetTable("USP_mstStudentCalendar", ht);
            if (dt.Rows.Count > 0)
            {
                GridClass.DataSource = dt;
                GridClass.DataBind();
            }
            else
            {
                GridClass.DataSource = null;
                GridClass.DataBind();
            }
            client = null;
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
    /// Reloads the class grid so its checkboxes match the branch now chosen in the form.
    /// </summary>
    protected void ddlBranchID_SelectedIndexChanged(object sender, EventArgs e)
    {
        GridClassLoad();
        lblErrormsg.Style.Add("display", "none");
        LblMessage.Style.Add("display", "none");
        lblmsg.Style.Add("display", "none");
    }
    /// <summary>
    /// The from-date is parsed as dd/MM/yyyy with the current culture, and text in any other format
    /// throws here. The parsed date becomes the earliest date the to-date calendar allows. The
    /// to-date box is enabled and filled with the same text, so a one-day range is the default.
    /// </summary>
    protected void TxtCalendarFromDate_TextChanged(object sender, EventArgs e)
    {
        if (TxtCalendarFromDate.Text != "")
        {
            string FromDate = TxtCalendarFromDate.Text;
            TxtCalendarToDate_CalendarExtender.StartDate = DateTime.ParseExact(FromDate, "dd/MM/yyyy", null);
            TxtCalendarToDate.Enabled = true;
            TxtCalendarToDate.Text = FromDate;
        }
    }
    /// <summary>
    /// Changing the symbol filter, like changing the branch filter, resets the list to page 1 and
    /// clears earlier messages before rebinding.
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
