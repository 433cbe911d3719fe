/*
 * Runs a paged, filterable list of support complaints and a popup form for adding them, answering
 * them and changing their status. Every read and write goes through WebService.SmsServicesClient:
 * a Hashtable of named parameters is sent, and its "Identity" entry picks the operation inside a
 * stored procedure such as USP_tblSupport. State between postbacks lives in ViewState (permission
 * flags, page number, record count, open record ID and status) and in Session (user, financial
 * year, licensee name in "DbName"). BindGridShowAll rebuilds the grid from the current filters.
 * btnSave's caption ("Save" or "Update") decides whether a save inserts or updates.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Configuration;
using System.Drawing;
using System.Collections;


public partial class Masters_Support : System.Web.UI.Page
{
    /// <summary>
    /// Filled only on first load. The handlers read ViewState["TableName"] instead, because a page
    /// field is reset on every postback.
    /// </summary>
    private string TableName;

    /// <summary>
    /// Without a logged-in user the page redirects. Otherwise the first request sets permissions,
    /// default dates, dropdowns and the first grid page. Postbacks rely on ViewState and on the
    /// posted control values.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Session["UserID"] is the only login check. Every other Session value the page uses is
        // assumed to exist once it is set.
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                // Page 1 is the default. BindGridShowAll uses it whenever txtPageNo is blank or
                // "0".
                ViewState["PageNumber"] = 1;
                // Query string lookups ignore case, so the "Value" test and the "value" read refer
                // to the same parameter. It becomes the "Module" sent with every list query and
                // save.
                if (Request.QueryString["Value"] != null)
                {
                    ViewState["TableName"] = Request.QueryString["value"];

                    TableName = Convert.ToString(ViewState["TableName"]);
                    getLicenceto();

                }
                // Safe defaults in case CheckPermission cannot reach the service. CheckPermission
                // overwrites all of them and also sets UPRINT.
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UVIEW"] = "False";
                CheckPermission();
                AllContent.Visible = true;
                // Dates stay as text in dd/MM/yyyy HH:mm:ss form and go to the procedures
                // unparsed, e.g. "05/03/2024 14:07:09".
                txtDate.Text = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");
                txtResponseDate.Text = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");

                // Both Bindddl methods below fill ddlPelderixResponsePerson.
                // BindddlPelderixResponse runs second and rebinds it from the "BindddlEmp" query,
                // so the dropdown ends up with that list.
                BindddlPelderixResponsePerson();
                BindddlResponsePerson();
                BindddlPelderixResponse();
                BindGridShowAll();
                // Hides the response person, response, response date and status fields. Only
                // opening an existing record through the grid shows them again.
                labelshowhide();
            }
        }
        else
        {
            // Passing true ends the response here, so none of the page setup runs for an anonymous
            // request.
            Response.Redirect("~/Login.aspx", true);
        }
    }
    /// <summary>
    /// Fetches the user's rights for the "Support" menu. It stores each right as the string "True"
    /// or "False", and the handlers compare against "True" exactly. No row, or any exception,
    /// leaves every right "False".
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient client = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "CheckPermission");
            ht.Add("UserName", Session["UserName"]);
            ht.Add("Password", Session["Password"]);
            ht.Add("MenuName", "Support");
            // Sends the Session credentials with the request. Only the first returned row is read.
            dt = client.GetTable("USP_login", ht);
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
            client = null;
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
            lblErrormsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Called only on first load. btnAddnew_Click hides the same controls itself, and the grid's
    /// Edits command shows them.
    /// </summary>
    private void labelshowhide()
    {
        lblPelderixResponsePerson.Visible = false;
        lblPelderixResponse.Visible = false;
        lblResponseDate.Visible = false;
        lblComplaintStatus.Visible = false;
        ddlPelderixResponsePerson.Visible = false;
        txtPelderixResponse.Visible = false;
        txtResponseDate.Visible = false;
        ddlComplaintStatus.Visible = false;
    }
    /// <summary>
    /// Rebuilds grdShowAll from page number, search text, module, status radio, licensee and
    /// response person. The row count is kept for the paging handlers. Any exception is swallowed
    /// and leaves the grid as it was. Examples are non-numeric page text, a duplicate Hashtable
    /// key, or an empty ddlResponsePerson whose SelectedItem is null.
    /// </summary>
    private void BindGridShowAll()
    {
        try
        {
            WebService.SmsServicesClient client = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "GridBind");
            ht.Add("FY", Session["FY"]);

            // A typed page number takes precedence over ViewState["PageNumber"]. For that reason,
            // Prev, Next and Search clear txtPageNo before rebinding.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                ht.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                ht.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }
            // Without search text, no "search" key is sent at all, not an empty string.
            if (txtSearch.Text != null && txtSearch.Text != string.Empty && txtSearch.Text != "")
            {
                ht.Add("search", txtSearch.Text.Trim());
            }
            ht.Add("Module", ViewState["TableName"]);
            // At most one status key may be added. If two radios were checked, the second Add
            // would throw on the duplicate key. No radio checked, or only rbReOpen, sends no
            // status filter.
            if (rbOpen.Checked)
            {
                ht.Add("ComplaintStatus", "OPEN");
            }
            if (rbInprocess.Checked)
            {
                ht.Add("ComplaintStatus", "INPROCESS");
            }
            if (rbClose.Checked)
            {
                ht.Add("ComplaintStatus", "CLOSE");
            }
            // Session["DbName"] holds the licensee name set by getLicenceto. The list is requested
            // for that customer.
            ht.Add("customerName", Session["DbName"]);
            // The "Select" placeholder means "no filter" and is sent as an empty string. Any other
            // choice is sent by its display text.
            if (ddlResponsePerson.SelectedItem.Text.ToString() == "Select")
            {
                ht.Add("PelderixResponsePerson", "");
            }
            else
            {
                ht.Add("PelderixResponsePerson", ddlResponsePerson.SelectedItem.ToString());
            }
            // Each returned row carries a "count" column. The first row's value is used as the
            // total across all pages. With 45 matches, for example, the label shows 45 even though
            // only one page is bound.
            dt = client.GetTable("USP_tblSupport", ht);
            if (dt.Rows.Count > 0)
            {
                grdShowAll.DataSource = dt;
                grdShowAll.DataBind();
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dt.Rows[0]["count"];
            }

            else
            {
                // Binding the empty table clears rows left over from an earlier search.
                grdShowAll.DataSource = dt;
                grdShowAll.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;

            }
        }
        catch (Exception)
        {
        }

    }
    protected void rbOpen_CheckedChanged(object sender, EventArgs e)
    {
        BindGridShowAll();
    }
    protected void rbInprocess_CheckedChanged(object sender, EventArgs e)
    {
        BindGridShowAll();
    }
    protected void rbClose_CheckedChanged(object sender, EventArgs e)
    {
        BindGridShowAll();
    }
    /// <summary>
    /// BindGridShowAll has no rbReOpen branch. Unless another status radio is also checked, the
    /// list comes back unfiltered by status.
    /// </summary>
    protected void rbReOpen_CheckedChanged(object sender, EventArgs e)
    {
        BindGridShowAll();

    }
    /// <summary>
    /// Inserts or updates one complaint, chosen by btnSave's caption and checked against the
    /// matching ViewState right. A missing right shows "Permission Denied...". A positive return
    /// from GetExecuteQuery is treated as success and refreshes the grid.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Makes the message label visible. Clear and the popup handlers hide it with display:none.
        lblShowMsg.Style.Add("display", "Block");

        try
        {
            // Refreshes Session["DbName"] so the record is saved under the current licensee name.
            getLicenceto();
            if (btnSave.Text == "Save" && ViewState["UADD"].ToString() == "True")
            {
                WebService.SmsServicesClient client = new WebService.SmsServicesClient();
                Hashtable ht = new Hashtable();
                ht.Add("FY", Session["FY"]);
                ht.Add("Module", ViewState["TableName"]);
                ht.Add("ComplaintGivenBy", txtComplaintGivenBy.Text);
                ht.Add("customerName", Session["DbName"]);
                ht.Add("Date", txtDate.Text);
                ht.Add("ComplaintContactNo", txtComplaintContactNo.Text);
                ht.Add("ComplaintDesc", txtComplaintDesc.Text);
                // New complaints start with no response person and no response date. Those are
                // filled in later through the Update path.
                ht.Add("PelderixResponsePerson", "");
                ht.Add("PelderixResponse", txtPelderixResponse.Text);
                // On an add, the status dropdown is hidden, and its first item is what gets
                // posted. After btnReset that item is "OPEN". An empty dropdown gives an empty
                // string.
                ht.Add("ComplaintStatus", ddlComplaintStatus.SelectedValue);
                ht.Add("Identity", "Insert");
                int flag = client.GetExecuteQuery("USP_tblSupport", ht);
                if (flag > 0)
                {
                    // The Label text is written out as HTML, so this markup renders a popup with a
                    // close button.
                    lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>" + "Record Saved Sucessfully" + "</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    BindGridShowAll();
                }
                else
                {
                    lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>" + "Record Not Saved !!" + "</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                client = null;
                ht = null;

            }
            else if (btnSave.Text == "Update" && ViewState["UEDIT"].ToString() == "True")
            {

                lblShowMsg.Style.Add("display", "block");
                WebService.SmsServicesClient client = new WebService.SmsServicesClient();
                Hashtable ht = new Hashtable();

                // ViewState["ID"] is set by the grid's Edits command. Update needs that record to
                // have been opened first.
                ht.Add("ID", Convert.ToInt32(ViewState["ID"]));
                ht.Add("FY", Session["FY"]);
                ht.Add("Module", ViewState["TableName"]);
                ht.Add("ComplaintGivenBy", txtComplaintGivenBy.Text);
                ht.Add("customerName", Session["DbName"]);
                ht.Add("Date", txtDate.Text);
                ht.Add("ComplaintContactNo", txtComplaintContactNo.Text);
                ht.Add("ComplaintDesc", txtComplaintDesc.Text);
                // The response person is sent by display text. It matches the value, because the
                // dropdown uses EmpFullName for both.
                ht.Add("PelderixResponsePerson", ddlPelderixResponsePerson.SelectedItem.Text);
                ht.Add("ResponseDate", txtResponseDate.Text);
                ht.Add("PelderixResponse", txtPelderixResponse.Text);
                ht.Add("ComplaintStatus", ddlComplaintStatus.SelectedValue);
                ht.Add("Identity", "Update");
                int flag = client.GetExecuteQuery("USP_tblSupport", ht);
                if (flag > 0)
                {
                    lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>" + "Record Updated Sucessfully" + "</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    BindGridShowAll();

                }
                else
                {
                    lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>" + "Record Not Updated" + "</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                client = null;
                ht = null;
            }
            else
            {
                lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>" + "Permission Denied..." + "</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            // Exception messages replace the popup markup as plain red text.
            lblShowMsg.ForeColor = Color.Red;
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Handles the grid's "Edits" command. It makes the complaint fields read-only, loads the row
    /// whose ID is in CommandArgument, opens the light/fade popup, and shows the response and
    /// status fields. Under one of four hardcoded licensee names, the response date and status can
    /// also be edited. For every other licensee they stay disabled.
    /// </summary>
    protected void grdShowAllGatePassStudent_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edits")
        {

            getLicenceto();
            if (Session["DbName"].ToString() == "Demo Public School" || Session["DbName"].ToString() == "Test local generic" || Session["DbName"].ToString() == "Local Testing School" || Session["DbName"].ToString() == "DEMO PUBLIC SCHOOL")
            {
                txtComplaintGivenBy.ReadOnly = true;
                txtComplaintContactNo.ReadOnly = true;
                txtComplaintDesc.ReadOnly = true;
                ddlPelderixResponsePerson.Enabled = true;
                txtPelderixResponse.ReadOnly = false;
                txtResponseDate.Enabled = true;
                ddlComplaintStatus.Enabled = true;
                btnReset.Visible = false;
            }
            else
            {
                // Other licensees can change only the response person and the response text. The
                // status and date fields are disabled and post back their current values.
                txtComplaintGivenBy.ReadOnly = true;
                txtComplaintContactNo.ReadOnly = true;
                txtComplaintDesc.ReadOnly = true;
                ddlPelderixResponsePerson.Enabled = true;
                txtPelderixResponse.ReadOnly = false;
                txtResponseDate.Enabled = false;
                ddlComplaintStatus.Enabled = false;
                btnReset.Visible = false;
            }

            // The ID is kept in ViewState so that btnSave_Click and btnReOpen_click can send it
            // with their updates.
            string sID = e.CommandArgument.ToString();
            ViewState["ID"] = sID;
            lblShowMsg.Text = string.Empty;
            lblShowMsg.Style.Add("display", "none");

            light.Style.Add("display", "block"); fade.Style.Add("display", "block");
            lblErrormsg.Style.Add("display", "none");
            lblShowMsg.Style.Add("display", "none");
            // GetData fills the form, records the status in ViewState["ViewCompstus"] and switches
            // btnSave to "Update".
            GetData(Convert.ToInt32(sID));
            // Rebinding clears the list, which resets the selection to its first item. In every
            // branch of BindddlComplaintStatus, that first item is the stored status itself, so
            // the displayed value is unchanged.
            BindddlComplaintStatus();
            // A non-numeric CommandArgument would already have thrown in GetData's caller. Only
            // positive IDs reveal the response fields.
            if (Convert.ToInt32(sID) > 0)
            {
                lblPelderixResponsePerson.Visible = true;
                ddlPelderixResponsePerson.Visible = true;
                lblPelderixResponse.Visible = true;
                txtPelderixResponse.Visible = true;
                lblResponseDate.Visible = true;
                txtResponseDate.Visible = true;
                lblComplaintStatus.Visible = true;
                ddlComplaintStatus.Visible = true;
            }
        }
    }
    /// <summary>
    /// Fills the form's response person dropdown from the "BindPelderixEmp" employee query. A
    /// "Select" row with ID "0" is inserted first. If the query returns no rows, the dropdown is
    /// not rebound.
    /// </summary>
    private void BindddlPelderixResponsePerson()
    {
        try
        {
            WebService.SmsServicesClient client = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "BindPelderixEmp");
            dt = client.GetTable("USP_mstEmployee", ht);
            if (dt.Rows.Count > 0)
            {
                DataRow newRow = dt.NewRow();
                newRow["EmpFullName"] = "Select";
                newRow["ID"] = "0";
                dt.Rows.InsertAt(newRow, 0);
                ddlPelderixResponsePerson.DataSource = dt;
                ddlPelderixResponsePerson.DataTextField = "EmpFullName";
                // The value is the full name, not the ID. GetData selects by the stored name, and
                // saves send the name.
                ddlPelderixResponsePerson.DataValueField = "EmpFullName";
                ddlPelderixResponsePerson.DataBind();
            }
            client = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Fills the grid's person filter from the same query. If no rows come back, the list stays
    /// empty, and BindGridShowAll's SelectedItem access then fails inside its catch.
    /// </summary>
    private void BindddlResponsePerson()
    {
        try
        {
            WebService.SmsServicesClient client = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "BindPelderixEmp");
            dt = client.GetTable("USP_mstEmployee", ht);
            if (dt.Rows.Count > 0)
            {
                DataRow newRow = dt.NewRow();
                newRow["EmpFullName"] = "Select";
                newRow["ID"] = "0";
                dt.Rows.InsertAt(newRow, 0);
                ddlResponsePerson.DataSource = dt;
                ddlResponsePerson.DataTextField = "EmpFullName";
                ddlResponsePerson.DataValueField = "EmpFullName";
                ddlResponsePerson.DataBind();
            }
            client = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Uses the "BindddlEmp" query, but binds ddlPelderixResponsePerson rather than a separate
    /// control. Whichever of this and BindddlPelderixResponsePerson runs last sets the dropdown's
    /// items.
    /// </summary>
    private void BindddlPelderixResponse()
    {
        try
        {
            WebService.SmsServicesClient client = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "BindddlEmp");
            dt = client.GetTable("USP_mstEmployee", ht);
            if (dt.Rows.Count > 0)
            {
                DataRow newRow = dt.NewRow();
                newRow["EmpFullName"] = "Select";
                newRow["ID"] = "0";
                dt.Rows.InsertAt(newRow, 0);
                ddlPelderixResponsePerson.DataSource = dt;
                ddlPelderixResponsePerson.DataTextField = "EmpFullName";
                ddlPelderixResponsePerson.DataValueField = "EmpFullName";
                ddlPelderixResponsePerson.DataBind();
            }
            client = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Limits the status dropdown to the moves allowed from the stored status. OPEN offers OPEN,
    /// INPROCESS and CLOSE; INPROCESS offers INPROCESS and CLOSE; CLOSE offers CLOSE and RE-OPEN;
    /// RE-OPEN offers RE-OPEN and CLOSE. A null or unknown status leaves the list empty.
    /// </summary>
    private void BindddlComplaintStatus()
    {
        try
        {
            // Clearing first stops items piling up when this runs twice for one record, once from
            // GetData and once from the row command.
            ddlComplaintStatus.Items.Clear();
            if (ViewState["ViewCompstus"] != null && ViewState["ViewCompstus"].ToString() == "OPEN")
            {
                ddlComplaintStatus.Items.Add("OPEN");
                ddlComplaintStatus.Items.Add("INPROCESS");
                ddlComplaintStatus.Items.Add("CLOSE");
                btnReOpen.Visible = false;
            }
            else if (ViewState["ViewCompstus"] != null && ViewState["ViewCompstus"].ToString() == "INPROCESS")
            {
                ddlComplaintStatus.Items.Add("INPROCESS");
                ddlComplaintStatus.Items.Add("CLOSE");
                btnReOpen.Visible = false;
            }
            else if (ViewState["ViewCompstus"] != null && ViewState["ViewCompstus"].ToString() == "CLOSE")
            {
                ddlComplaintStatus.Items.Add("CLOSE");
                ddlComplaintStatus.Items.Add("RE-OPEN");
                btnReOpen.Visible = false;
            }
            else if (ViewState["ViewCompstus"] != null && ViewState["ViewCompstus"].ToString() == "RE-OPEN")
            {
                ddlComplaintStatus.Items.Add("RE-OPEN");
                ddlComplaintStatus.Items.Add("CLOSE");
                btnReOpen.Visible = false;
            }
            else if (ViewState["ViewCompstus"] != null && ViewState["ViewCompstus"].ToString() == "CLOSE")
            {
                btnReOpen.Visible = false;
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Loads one complaint into the form by ID. It clears the form first, so any blank column keeps
    /// the cleared value, and both date boxes keep the current time. If no row is returned, the
    /// form stays blank but still switches to Update mode.
    /// </summary>
    private void GetData(int ID)
    {
        try
        {
            Clear();
            WebService.SmsServicesClient client = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("ID", ID);
            ht.Add("Identity", "GetData");
            dt = client.GetTable("USP_tblSupport", ht);
            if (dt.Rows.Count > 0)
            {
                // A DataRow value's ToString() is never null; DBNull gives "". The empty-string
                // test is what skips blank columns.
                if (dt.Rows[0]["Date"].ToString() != null && dt.Rows[0]["Date"].ToString() != "")
                {
                    txtDate.Text = dt.Rows[0]["Date"].ToString();
                }
                if (dt.Rows[0]["Module"].ToString() != null && dt.Rows[0]["Module"].ToString() != "")
                {
                    txtModule.Text = dt.Rows[0]["Module"].ToString();
                }
                if (dt.Rows[0]["ComplaintGivenBy"].ToString() != null && dt.Rows[0]["ComplaintGivenBy"].ToString() != "")
                {
                    txtComplaintGivenBy.Text = dt.Rows[0]["ComplaintGivenBy"].ToString();
                }
                if (dt.Rows[0]["customerName"].ToString() != null && dt.Rows[0]["customerName"].ToString() != "")
                {
                    txtcustomerName.Text = dt.Rows[0]["customerName"].ToString();
                }
                if (dt.Rows[0]["ComplaintContactNo"].ToString() != null && dt.Rows[0]["ComplaintContactNo"].ToString() != "")
                {
                    txtComplaintContactNo.Text = dt.Rows[0]["ComplaintContactNo"].ToString();
                }
                if (dt.Rows[0]["ComplaintDesc"].ToString() != null && dt.Rows[0]["ComplaintDesc"].ToString() != "")
                {
                    txtComplaintDesc.Text = dt.Rows[0]["ComplaintDesc"].ToString();
                }
                if (dt.Rows[0]["PelderixResponsePerson"].ToString() != null && dt.Rows[0]["PelderixResponsePerson"].ToString() != "")
                {
                    // The stored name must be one of the dropdown's values. Otherwise the
                    // assignment throws, the rest of the fields stay unset and the caption is not
                    // switched, and the message goes to lblErrormsg.
                    ddlPelderixResponsePerson.SelectedValue = dt.Rows[0]["PelderixResponsePerson"].ToString();
                }
                if (dt.Rows[0]["PelderixResponse"].ToString() != null && dt.Rows[0]["PelderixResponse"].ToString() != "")
                {
                    txtPelderixResponse.Text = dt.Rows[0]["PelderixResponse"].ToString();
                }
                if (dt.Rows[0]["ComplaintStatus"].ToString() != null && dt.Rows[0]["ComplaintStatus"].ToString() != "")
                {
                    // When the row's status is blank, ViewState["ViewCompstus"] keeps the previous
                    // record's value.
                    ViewState["ViewCompstus"] = dt.Rows[0]["ComplaintStatus"].ToString();
                    BindddlComplaintStatus();
                    ddlComplaintStatus.SelectedValue = dt.Rows[0]["ComplaintStatus"].ToString();
                }
                if (dt.Rows[0]["ResponseDate"].ToString() != null && dt.Rows[0]["ResponseDate"].ToString() != "")
                {
                    // When the row has a response date, the box shows the current time. The stored
                    // value is not shown, and an update sends the current time.
                    txtResponseDate.Text = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");
                }
            }
            client = null;
            ht = null;
            dt = null;
            // Switching the caption is what routes the next btnSave_Click to the update branch.
            btnSave.Text = "Update";
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Resets the text fields and hides the message label. Dropdown selections are left alone.
    /// </summary>
    private void Clear()
    {
        txtDate.Text = string.Empty;
        txtResponseDate.Text = string.Empty;
        txtModule.Text = string.Empty;
        txtComplaintGivenBy.Text = string.Empty;
        txtcustomerName.Text = string.Empty;
        txtComplaintContactNo.Text = string.Empty;
        txtComplaintDesc.Text = string.Empty;
        txtPelderixResponse.Text = string.Empty;
        lblShowMsg.Style.Add("display", "none");
        // The date boxes are refilled with the current time rather than left empty, so a new
        // complaint always posts a date.
        txtDate.Text = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");
        txtResponseDate.Text = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");
    }
    /// <summary>
    /// Sends the same update as btnSave's Update branch, but forces ComplaintStatus to "RE-OPEN"
    /// whatever the dropdown shows. It uses the record ID stored by the last Edits command.
    /// </summary>
    protected void btnReOpen_click(object sender, EventArgs e)
    {
        try
        {
            lblShowMsg.Style.Add("display", "block");
            WebService.SmsServicesClient client = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            ht.Add("ID", Convert.ToInt32(ViewState["ID"]));
            ht.Add("FY", Session["FY"]);
            ht.Add("Module", ViewState["TableName"]);
            ht.Add("ComplaintGivenBy", txtComplaintGivenBy.Text);
            ht.Add("customerName", Session["DbName"]);
            ht.Add("Date", txtDate.Text);
            ht.Add("ComplaintContactNo", txtComplaintContactNo.Text);
            ht.Add("ComplaintDesc", txtComplaintDesc.Text);
            ht.Add("PelderixResponsePerson", ddlPelderixResponsePerson.SelectedItem.Text);
            ht.Add("ResponseDate", txtResponseDate.Text);
            ht.Add("PelderixResponse", txtPelderixResponse.Text);
            ht.Add("ComplaintStatus", "RE-OPEN");
            ht.Add("Identity", "Update");
            int flag = client.GetExecuteQuery("USP_tblSupport", ht);
            if (flag > 0)
            {
                lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>" + "Re-Open Sucessfully" + "</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                BindGridShowAll();
            }
            else
            {
                lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>" + "Re-Open Not Sucessfully" + "</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            client = null;
            ht = null;
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Returns the form to add mode. The status list is restored to OPEN, INPROCESS and CLOSE, and
    /// btnSave goes back to "Save", so the next save inserts.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        Clear();
        ddlComplaintStatus.Items.Clear();
        ddlComplaintStatus.Items.Add("OPEN");
        ddlComplaintStatus.Items.Add("INPROCESS");
        ddlComplaintStatus.Items.Add("CLOSE");
        btnReOpen.Text = "ReOpen";
        btnSave.Text = "Save";
        btnReset.Text = "Reset";
        lblShowMsg.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Jumps to the page typed in txtPageNo if it exists. The page count is the stored record count
    /// divided by 10, rounded up. For example, 45 records gives 4.5 and then 5 pages. Entering 6
    /// then does nothing, while entering 5 stores page 5 and rebinds.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        lblErrormsg.Style.Add("display", "block");
        try
        {
            // Blank or "0" input gets a popup message. Non-numeric input makes Convert throw, and
            // the exception message is shown instead.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                double CountPage = Convert.ToDouble((Convert.ToDouble(ViewState["CountRecord"])) / 10);
                double page = Math.Ceiling(CountPage);
                if (page >= Convert.ToInt32(txtPageNo.Text))
                {
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    BindGridShowAll();
                }
            }
            else
            {
                lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>" + "Can't go by Zero(0) or blank text." + "</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// A new search starts from page 1. txtPageNo is cleared so BindGridShowAll uses
    /// ViewState["PageNumber"].
    /// </summary>
    protected void imgbtnSearch_Click(object sender, ImageClickEventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindGridShowAll();
    }
    /// <summary>
    /// Same reset as imgbtnSearch_Click, for the second search button.
    /// </summary>
    protected void imgmodSearch_Click(object sender, ImageClickEventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindGridShowAll();
    }
    /// <summary>
    /// Opens the popup in add mode if the user's UADD right is "True". The complaint fields become
    /// editable. Response, status and ReOpen controls are hidden, and btnSave's caption is set so
    /// saving inserts.
    /// </summary>
    protected void btnAddnew_Click(object sender, EventArgs e)
    {
        lblErrormsg.Style.Add("display", "none");
        if (ViewState["UADD"].ToString() == "True")
        {
            light.Style.Add("display", "block"); fade.Style.Add("display", "block");
            Clear();
            txtComplaintGivenBy.ReadOnly = false;
            txtComplaintContactNo.ReadOnly = false;
            txtComplaintDesc.ReadOnly = false;
            lblResponseDate.Visible = false;
            txtResponseDate.Visible = false;

            lblPelderixResponsePerson.Visible = false;
            lblPelderixResponse.Visible = false;
            lblComplaintStatus.Visible = false;


            ddlPelderixResponsePerson.Visible = false;
            txtPelderixResponse.Visible = false;
            ddlComplaintStatus.Visible = false;
            btnReOpen.Visible = false;
            btnReset.Visible = true;
            btnSave.Text = "Save";
        }
        else
        {
            lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>" + "Permission Denied..." + "</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    /// <summary>
    /// Hides the popup and both message labels. The form values stay in place until the next add or
    /// edit.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none"); fade.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Goes back one page unless already on page 1. txtPageNo is cleared so the ViewState page
    /// number is used.
    /// </summary>
    protected void imgPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblShowMsg.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                BindGridShowAll();
            }
        }

        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }

    }
    /// <summary>
    /// Advances one page when the stored record count divided by the current page number, rounded
    /// up, is above 10. With 45 records on page 2: 45/2 = 22.5, which rounds to 23, so the page
    /// moves to 3. On page 5: 45/5 = 9, so it stays.
    /// </summary>
    protected void imgNext_Click(object sender, ImageClickEventArgs e)
    {
        lblShowMsg.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            double CountPage = (Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]));
            double page = Math.Ceiling(CountPage);
            if (page > 10)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
                BindGridShowAll();
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Reads the licence holder through the "GetFY" identity of USP_Login and stores the first
    /// row's LicenceTo in Session["DbName"]. No rows leaves the previous value. The RowCommand
    /// licensee check and the saved customerName both depend on this value.
    /// </summary>
    public void getLicenceto()
    {

        try
        {

            WebService.SmsServicesClient client = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataSet ds = new DataSet();

            ht.Add("Identity", "GetFY");
            // The first table of the returned DataSet is used. If no table comes back, the
            // exception is caught and its message shown.
            ds = client.GetDataset("USP_Login", ht);

            if (ds.Tables[0].Rows.Count > 0)
            {
                Session["DbName"] = ds.Tables[0].Rows[0]["LicenceTo"].ToString();
            }
            client = null;
            ht = null;
            ds = null;

        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Rebinds the grid with the newly chosen person filter. The current page number is kept, not
    /// reset to 1.
    /// </summary>
    protected void ddlPerson_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindGridShowAll();
        lblShowMsg.Style.Add("display", "none");
    }

}
