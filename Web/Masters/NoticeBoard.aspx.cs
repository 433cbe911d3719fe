/*
 * Runs the notice-board admin page. On first load it stores the licence holder in session and
 * shows content only for one licence name. It then sets the add, delete, edit, print and view
 * rights: all "True" for admins, or read from a permission lookup for users. These rights live in
 * ViewState as the strings "True" or "False", and the save, add-new and delete handlers check
 * them. Every data call passes a Hashtable to a web service, and its "Identity" entry chooses the
 * stored procedure's operation. Paging keeps PageNumber and CountRecord in ViewState, and a popup
 * panel holds the add and edit form.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Net.NetworkInformation;
using System.Net.Mail;
using System.Collections;
using System.Drawing;
using System.Net.Security;
public partial class Masters_NoticeBoard : System.Web.UI.Page
{
    /// <summary>
    /// Set only on the first load. A new page object serves each request, so this field is empty on
    /// postbacks, while the ViewState copy survives them.
    /// </summary>
    string TableName;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Without a logged-in user every request is redirected. All setup happens on the first GET
        // only, and postbacks rely on the ViewState values stored here.
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                // Refreshes Session["DbName"] from the licence lookup, and the next line reads
                // that value.
                getLicenceto();
                string DbName = Session["DbName"].ToString();
                if (DbName == "DEMO PUBLIC SCHOOL")
                {
                    // Paging starts at page 1. Prev, Next and Go change this value, a search resets it,
                    // and BindGrdShowAllGatePassStudent reads it whenever txtPageNo is empty or "0".
                    this.ViewState["PageNumber"] = 1;
                    // Checks "Value" but reads "value". The query string collection ignores case,
                    // so both refer to the same key.
                    if (Request.QueryString["Value"] != null)
                    {
                        this.ViewState["TableName"] = Request.QueryString["value"];
                        TableName = Convert.ToString(this.ViewState["TableName"]);
                        // The page name comes from the query string, so it is HTML-encoded before
                        // it reaches the labels.
                        lblPageName.Text = HttpUtility.HtmlEncode(TableName);
                        lblShowPageName.Text = HttpUtility.HtmlEncode(TableName);
                    }
                    // Admins receive all five rights without a lookup. A user type other than
                    // ADMIN or USER matches neither branch, so the grid is never bound.
                    if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                    {
                        this.ViewState["UADD"] = "True";
                        this.ViewState["UDELETE"] = "True";
                        this.ViewState["UEDIT"] = "True";
                        this.ViewState["UPRINT"] = "True";
                        this.ViewState["UVIEW"] = "True";
                        AllContent.Visible = true;
                        BindGrdShowAllGatePassStudent();
                    }
                    else if (Session["UserType"].ToString().ToUpper() == "USER")
                    {
                        // Fills the five rights in ViewState. UVIEW alone decides whether a user
                        // sees the content.
                        CheckPermission();
                        if (this.ViewState["UVIEW"].ToString() == "True")
                        {
                            AllContent.Visible = true;
                            BindGrdShowAllGatePassStudent();
                        }
                        else
                        {
                            // The label renders raw HTML, so the denial appears as an overlay
                            // popup.
                            lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4>" +
                                       "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                        }
                    }
                }
                else
                {
                    // Any licence name other than the one checked above gets the denial overlay
                    // instead of the page content.
                    lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4>" +
                                "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
        }
        else
        {
            Response.Redirect("~/Login.aspx", true);
        }
    }
    /// <summary>
    /// Calls USP_Login with Identity "GetFY" and copies LicenceTo from the first row of the first
    /// table into Session["DbName"]. When no rows come back, the session value keeps whatever it
    /// held before. Errors are shown in lblShowMsg.
    /// </summary>
    public void getLicenceto()
    {
        try
        {
            WebService.SmsServicesClient _smsSRV = new WebService.SmsServicesClient();
            Hashtable htUserDatetl = new Hashtable();
            DataSet ds = new DataSet();
            htUserDatetl.Add("Identity", "GetFY");
            ds = _smsSRV.GetDataset("USP_Login", htUserDatetl);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Session["DbName"] = ds.Tables[0].Rows[0]["LicenceTo"].ToString();
            }
            _smsSRV = null;
            htUserDatetl = null;
            ds = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Sends the session user name, password and the menu name "Gate Pass" to USP_login. It copies
    /// the first row's rights columns as strings. When the lookup finds no row or throws, all five
    /// rights become "False", so the user sees the denial overlay.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient _smsSRV = new WebService.SmsServicesClient();
            Hashtable htUserDatetl = new Hashtable();
            DataTable DtblSchool = new DataTable();
            htUserDatetl.Add("Identity", "CheckPermission");
            htUserDatetl.Add("UserName", Session["UserName"]);
            htUserDatetl.Add("Password", Session["Password"]);
            htUserDatetl.Add("MenuName", "Gate Pass");
            DtblSchool = _smsSRV.GetTable("USP_login", htUserDatetl);
            if (DtblSchool.Rows.Count > 0)
            {
                this.ViewState["UADD"] = DtblSchool.Rows[0]["UADD"].ToString();
                this.ViewState["UDELETE"] = DtblSchool.Rows[0]["UDELETE"].ToString();
                this.ViewState["UEDIT"] = DtblSchool.Rows[0]["UEDIT"].ToString();
                this.ViewState["UPRINT"] = DtblSchool.Rows[0]["UPRINT"].ToString();
                this.ViewState["UVIEW"] = DtblSchool.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                this.ViewState["UADD"] = "False";
                this.ViewState["UDELETE"] = "False";
                this.ViewState["UEDIT"] = "False";
                this.ViewState["UPRINT"] = "False";
                this.ViewState["UVIEW"] = "False";
            }
            _smsSRV = null;
            htUserDatetl = null;
            DtblSchool = null;
        }
        catch (Exception ex)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblErrormsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Loads one page of notices for Session["FY"], filtered by the text in txtSearchDate. The
    /// first row's "count" column holds the total match count, which imgNext_Click and btnGo_Click
    /// later use.
    /// </summary>
    private void BindGrdShowAllGatePassStudent()
    {
        try
        {
            WebService.SmsServicesClient _smsSRV = new WebService.SmsServicesClient();
            Hashtable htUserDatetl = new Hashtable();
            DataTable dtblshow = new DataTable();
            htUserDatetl.Add("FY", Session["FY"]);
            // A typed page number wins over ViewState. A non-numeric entry makes Convert.ToInt32
            // throw, the message goes to lblShowMsg, and the grid keeps its previous rows.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                htUserDatetl.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                htUserDatetl.Add("PageNumber", Convert.ToInt32(this.ViewState["PageNumber"]));
            }
            htUserDatetl.Add("search", txtSearchDate.Text.Trim());
            htUserDatetl.Add("Identity", "GridBind");
            dtblshow = _smsSRV.GetTable("USP_tblNoticeBoard", htUserDatetl);
            // The grid is bound in both branches, so an empty result still clears old rows. The
            // count becomes 0, which stops Next and limits Go to nothing.
            if (dtblshow.Rows.Count > 0)
            {
                grdShowNotice.DataSource = dtblshow;
                grdShowNotice.DataBind();
                lblRecordCount.Text = dtblshow.Rows[0]["count"].ToString();
                this.ViewState["CountRecord"] = dtblshow.Rows[0]["count"];
            }
            else
            {
                grdShowNotice.DataSource = dtblshow;
                grdShowNotice.DataBind();
                lblRecordCount.Text = "0";
                this.ViewState["CountRecord"] = 0;
            }
            _smsSRV = null;
            htUserDatetl = null;
            dtblshow = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// The button caption picks the operation: "Save" inserts, and "Update" changes the row whose
    /// ID GetData put in HiddenID. A caption without the matching right does nothing and shows no
    /// message. A result above zero counts as success. The grid is not rebound here.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "block");
        try
        {
            WebService.SmsServicesClient _smsSRV = new WebService.SmsServicesClient();
            Hashtable htUserDatetl = new Hashtable();
            // If the rights were never stored, ToString on the missing ViewState entry throws, and
            // the exception message lands in lblMessage.
            if (btnSave.Text == "Save" && this.ViewState["UADD"].ToString() == "True")
            {
                htUserDatetl.Add("Identity", "Insert");
                htUserDatetl.Add("NoticeDate", txtDate.Text.Trim());
                htUserDatetl.Add("Subject", txtSubject.Text.Trim());
                htUserDatetl.Add("Description", txtDescription.Text.Trim());
                int res = _smsSRV.GetExecuteQuery("USP_tblNoticeBoard", htUserDatetl);
                if (res > 0)
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('Saved Successfully');", true);
                    btnSave.Visible = true;
                    btnReset.Visible = true;
                }
                else
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('Saved not Successfully');", true);
                }
                _smsSRV = null;
                htUserDatetl = null;
            }
            else if (btnSave.Text == "Update" && this.ViewState["UEDIT"].ToString() == "True")
            {
                lblMessage.Style.Add("display", "block");
                htUserDatetl.Add("Identity", "Update");
                // HiddenID is filled only by GetData, so updating requires the Edits command to
                // have run first.
                htUserDatetl.Add("ID", HiddenID.Value);
                htUserDatetl.Add("NoticeDate", txtDate.Text.Trim());
                htUserDatetl.Add("Subject", txtSubject.Text.Trim());
                htUserDatetl.Add("Description", txtDescription.Text.Trim());
                int res = _smsSRV.GetExecuteQuery("USP_tblNoticeBoard", htUserDatetl);
                if (res > 0)
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('updated  Successful ');", true);
                }
                else
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert(' Not updated  Successful');", true);
                }
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Student lookup through USP_masterBindData. Each filter is sent only when its box has text.
    /// When no rows come back the grid is bound to the empty table.
    /// </summary>
    private void BindgrdShowAllStudent()
    {
        try
        {
            WebService.SmsServicesClient _smsSRV = new WebService.SmsServicesClient();
            Hashtable htUserDatetl = new Hashtable();
            DataTable DtblSchool = new DataTable();
            htUserDatetl.Add("Identity", "SearchAllStudent");
            htUserDatetl.Add("FY", Session["FY"]);
            if (txtSearchDate.Text != null && txtSearchDate.Text != string.Empty && txtSearchDate.Text != "")
            {
                htUserDatetl.Add("Search", txtSearchDate.Text);
            }
            if (txtSarchFatherName.Text != null && txtSarchFatherName.Text != string.Empty && txtSarchFatherName.Text != "")
            {
                // Only the second box's text is sent, under the SearchMob key.
                htUserDatetl.Add("SearchMob", txtSarchFatherName.Text);
            }
            DtblSchool = _smsSRV.GetTable("USP_masterBindData", htUserDatetl);
            if (DtblSchool.Rows.Count > 0)
            {
                grdShowAllStudent.DataSource = DtblSchool;
                grdShowAllStudent.DataBind();
            }
            else
            {
                grdShowAllStudent.DataSource = DtblSchool;
                grdShowAllStudent.DataBind();
            }
            _smsSRV = null;
            htUserDatetl = null;
            DtblSchool = null;
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Fetches one notice by ID and fills the popup form. It switches the caption to "Update", so
    /// the next save becomes an update. When no row is found, the form and the caption stay as they
    /// were.
    /// </summary>
    private void GetData(int ID)
    {
        try
        {
            WebService.SmsServicesClient _smsSRV = new WebService.SmsServicesClient();
            Hashtable htUserDatetl = new Hashtable();
            DataSet ds = new DataSet();
            htUserDatetl.Add("ID", ID);
            htUserDatetl.Add("Identity", "GetData");
            ds = _smsSRV.GetDataset("USP_tblNoticeBoard", htUserDatetl);
            if (ds.Tables[0].Rows.Count > 0)
            {
                HiddenID.Value = ds.Tables[0].Rows[0]["id"].ToString();
                txtDate.Text = ds.Tables[0].Rows[0]["NoticeDate"].ToString();
                txtSubject.Text = ds.Tables[0].Rows[0]["Subject"].ToString();
                txtDescription.Text = ds.Tables[0].Rows[0]["Description"].ToString();
                btnSave.Text = "Update";
            }
            _smsSRV = null;
            htUserDatetl = null;
            ds = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// The CommandArgument holds the row ID. Opening a row for editing is not checked against UEDIT
    /// here, because that check happens at save time.
    /// </summary>
    protected void grdShowAllGatePassStudent_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edits")
        {
            string ID = e.CommandArgument.ToString();
            // This ViewState copy of the ID is not read by the save path, which uses HiddenID.
            this.ViewState["ID"] = ID;
            lblShowMsg.Text = string.Empty;
            lblShowMsg.Style.Add("display", "none");
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            GetData(Convert.ToInt32(ID));
            string get = Request.QueryString["value"];
            // Print is shown here when the query value is not "GATEPASS". btnAddnew_Click does the
            // opposite and shows it only for "GATEPASS".
            if (get != "GATEPASS")
            {
                btnPrint.Visible = true;
            }
        }
        if (e.CommandName == "Deletes")
        {
            lblErrormsg.Style.Add("display", "Block");
            if (this.ViewState["UDELETE"].ToString() == "True")
            {
                string getid = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(getid));
            }
            else
            {
                lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }
    /// <summary>
    /// Deletes by ID through USP_tblNoticeBoard. When no row is affected, no message appears and
    /// the grid is not rebound. On success the grid reloads at the current page number.
    /// </summary>
    private void Delete(int ID)
    {
        try
        {
            WebService.SmsServicesClient _smsSRV = new WebService.SmsServicesClient();
            Hashtable htUserDatetl = new Hashtable();
            htUserDatetl.Add("Identity", "Delete");
            htUserDatetl.Add("ID", ID);
            int res = _smsSRV.GetExecuteQuery("USP_tblNoticeBoard", htUserDatetl);
            if (res > 0)
            {
                lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale1' class='well'><h4>Record Deleted Successfully</h4>" +
                           "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                BindGrdShowAllGatePassStudent();
            }
            _smsSRV = null;
            htUserDatetl = null;
        }
        catch (Exception ex)
        {
            lblErrormsg.ForeColor = Color.Red;
            lblErrormsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Resets the page to 1 and empties txtPageNo, so that BindGrdShowAllGatePassStudent falls back
    /// to the ViewState page.
    /// </summary>
    protected void imgbtnSearch_Click(object sender, ImageClickEventArgs e)
    {
        this.ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindGrdShowAllGatePassStudent();
    }
    /// <summary>
    /// Opens the popup with an empty form and today's date. It sets the caption to "Save", so
    /// btnSave_Click inserts.
    /// </summary>
    protected void btnAddnew_Click(object sender, EventArgs e)
    {
        lblErrormsg.Style.Add("display", "none");
        if (this.ViewState["UADD"].ToString() == "True")
        {
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            Clear();
            // The "/" in a custom format is replaced by the current culture's date separator. The
            // text may therefore differ from slashes under some cultures.
            txtDate.Text = System.DateTime.Now.ToString("dd/MM/yyyy");
            btnSave.Text = "Save";
            string get = Request.QueryString["value"];
            if (get == "GATEPASS")
            {
                btnPrint.Visible = true;
            }
            else
            {
                btnPrint.Visible = false;
            }
        }
        else
        {
            lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        Clear();
    }
    /// <summary>
    /// Walks the keys posted in this request and looks up each one with Page.FindControl. Text
    /// boxes are emptied and drop-downs lose their selection. Keys that resolve to any other
    /// control, such as the HiddenField holding the ID, are left unchanged.
    /// </summary>
    private void Clear()
    {
        foreach (string Key in Request.Form.AllKeys)
        {
            Control clearctrl = this.Page.FindControl(Key);
            if (clearctrl is TextBox)
            {
                TextBox ctrl = (TextBox)clearctrl;
                ctrl.Text = string.Empty;
            }
            else if (clearctrl is DropDownList)
            {
                DropDownList ctrl = (DropDownList)clearctrl;
                ctrl.SelectedIndex = -1;
            }
        }
    }
    /// <summary>
    /// Sets the caption back to "Save", so the next submit inserts even though HiddenID may still
    /// hold the last edited ID.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        Clear();
        btnSave.Text = "Save";
    }
    /// <summary>
    /// Empties txtPageNo so the decremented ViewState page is used. At page 1 nothing changes and
    /// no rebind happens.
    /// </summary>
    protected void imgPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblErrormsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(this.ViewState["PageNumber"]) > 1)
            {
                this.ViewState["PageNumber"] = Convert.ToInt32(this.ViewState["PageNumber"]) - 1;
                BindGrdShowAllGatePassStudent();
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    protected void imgNext_Click(object sender, ImageClickEventArgs e)
    {
        lblErrormsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            // Divides the total count by the current page number, rounds up, and advances only
            // when the result is above 10. Example: with 35 records, page 1 gives 35 and page 3
            // gives ceil(11.67) = 12, so both advance. Page 4 gives ceil(8.75) = 9, so it stays.
            double divide = Convert.ToDouble(this.ViewState["CountRecord"]) / Convert.ToDouble(this.ViewState["PageNumber"]);
            double recordsPerPage = Math.Ceiling(divide);
            if (recordsPerPage > 10)
            {
                this.ViewState["PageNumber"] = Convert.ToInt32(this.ViewState["PageNumber"]) + 1;
                BindGrdShowAllGatePassStudent();
                lblErrormsg.Text = string.Empty;
                lblErrormsg.Style.Add("display", "none");
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    protected void btnGo_Click(object sender, EventArgs e)
    {
        lblErrormsg.Style.Add("display", "block");
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                // Assumes 10 rows per page. Example: 35 records give ceil(3.5) = 4, so pages 1 to
                // 4 are accepted. Page 5 is ignored with no message. A non-numeric entry throws
                // and shows its message in lblErrormsg.
                double divide = Convert.ToDouble(this.ViewState["CountRecord"]) / 10;
                double pageCount = Math.Ceiling(divide);
                if (pageCount >= Convert.ToInt32(txtPageNo.Text))
                {
                    // txtPageNo keeps its value, so the bind reads the typed number directly.
                    this.ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    BindGrdShowAllGatePassStudent();
                    lblErrormsg.Text = string.Empty;
                    lblErrormsg.Style.Add("display", "none");
                }
            }
            else
            {
                lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Opens the student search panel over the fade layer. It empties both filter boxes and binds
    /// null, which leaves the student grid with no rows.
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        Div1.Style.Add("display", "block");
        fade.Style.Add("display", "block");
        txtSearchDate.Text = string.Empty;
        txtSarchFatherName.Text = string.Empty;
        grdShowAllStudent.DataSource = null;
        grdShowAllStudent.DataBind();
    }
    /// <summary>
    /// Hides the search panel but keeps the fade and the form popup visible, so the user returns to
    /// the form being edited.
    /// </summary>
    protected void ImgCloseDiv_Click(object sender, ImageClickEventArgs e)
    {
        fade.Style.Add("display", "block");
        Div1.Style.Add("display", "none");
        light.Style.Add("display", "block");
    }
    /// <summary>
    /// Does the same as imgbtnSearch_Click: back to page 1, then rebind.
    /// </summary>
    protected void imgbtnSearch_Click1(object sender, ImageClickEventArgs e)
    {
        this.ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindGrdShowAllGatePassStudent();
    }
    protected void imgbtnSearchAdmnoNo_Click(object sender, ImageClickEventArgs e)
    {
        BindgrdShowAllStudent();
    }
    /// <summary>
    /// JavaScriptStringEncode escapes quotes and line breaks so the message cannot end the alert's
    /// string literal. Startup scripts are registered once per type and key, so a second call in
    /// the same request with "Confirmation" is dropped.
    /// </summary>
    private void ShowMessage(string msg)
    {
        string MyScript = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", MyScript, true);
    }
    /// <summary>
    /// Returns the physical address of the first server network interface whose status is Up, as
    /// hex digits with no separators. When no interface is up, it returns the empty string. The
    /// result is also stored in ViewState["MacAddress"].
    /// </summary>
    private string GetMacAddress()
    {
        string macAddresses = string.Empty;

        foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
        {
            if (nic.OperationalStatus == OperationalStatus.Up)
            {
                macAddresses += nic.GetPhysicalAddress().ToString();
                break;
            }
        }
        this.ViewState["MacAddress"] = macAddresses;
        return macAddresses;
    }
}
