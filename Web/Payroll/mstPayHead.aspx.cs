/*
 * Lists, adds, edits and deletes pay head records by calling stored procedures through
 * SmsServicesClient, passing a Hashtable whose "Identity" entry picks the operation inside
 * USP_MstPayHeads or USP_mstPayHeadSlab. On the first request Page_Load checks the session, sets
 * five permission flags (UADD, UDELETE, UEDIT, UPRINT, UVIEW) in ViewState, then binds both grids.
 * Later handlers read those flags and compare them with the exact string "True". Paging shares the
 * ViewState keys PageNumber and CountRecord between GridBind and the prev, next and go handlers.
 * Editing runs RowCommand, then GetData, which sets the Btnsave caption to "Update"; Btnsave_Click
 * then branches on that caption.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Collections;
using WebService;

public partial class Payroll_mstPayHead : System.Web.UI.Page
{
    #region "Page Load"
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            // The redirect happens only when FullName, FY and UserName are all missing; any one of
            // them being set lets the request through.
            if ((Session["FullName"] == null) && (Session["FY"] == null) && (Session["UserName"] == null))
            {
                Response.Redirect("~/Login.aspx", true);
            }

            // Permissions and the page number are set only on the first request; postbacks rely on
            // the values kept in ViewState.
            if (!IsPostBack)
            {
                // The starting page is 1; GridBind sends this value unless txtPageNo holds a
                // usable number.
                this.ViewState["PageNumber"] = 1;
                //Check UserType
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    // An admin gets every flag as "True" without a database lookup.
                    this.ViewState["UADD"] = "True";
                    this.ViewState["UDELETE"] = "True";
                    this.ViewState["UEDIT"] = "True";
                    this.ViewState["UPRINT"] = "True";
                    this.ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    GridBind();
                    Gridviewbind();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // The flags are loaded from the database before UVIEW is read on the next
                    // line, so this call has to come first.
                    CheckPermission();
                    if (this.ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        GridBind();
                        Gridviewbind();
                    }
                    else
                    {
                        // Without view rights only the message is set, and neither grid is bound.
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
            }
        }
        else
        {
            Response.Redirect("~/Login.aspx", true);
        }
    }
    #endregion

    #region "Check Permission"
    /// <summary>
    /// Sends the session user name, password and the menu name "Pay Head" to USP_login and copies
    /// the five permission columns of the first returned row into ViewState as strings. With no
    /// rows, or on any exception, all five flags become "False", and an exception's message also
    /// appears in lblErrormsg. Only the exact string "True" grants a right, so a value such as
    /// "true" or "1" counts as denied.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            SmsServicesClient nclient = new SmsServicesClient();
            Hashtable htIn = new Hashtable();
            DataTable dtb = new DataTable();
            htIn.Add("Identity", "CheckPermission");
            htIn.Add("UserName", Session["UserName"]);
            htIn.Add("Password", Session["Password"]);
            htIn.Add("MenuName", "Pay Head");
            dtb = nclient.GetTable("USP_login", htIn);
            if (dtb.Rows.Count > 0)
            {
                this.ViewState["UADD"] = dtb.Rows[0]["UADD"].ToString();
                this.ViewState["UDELETE"] = dtb.Rows[0]["UDELETE"].ToString();
                this.ViewState["UEDIT"] = dtb.Rows[0]["UEDIT"].ToString();
                this.ViewState["UPRINT"] = dtb.Rows[0]["UPRINT"].ToString();
                this.ViewState["UVIEW"] = dtb.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                this.ViewState["UADD"] = "False";
                this.ViewState["UDELETE"] = "False";
                this.ViewState["UEDIT"] = "False";
                this.ViewState["UPRINT"] = "False";
                this.ViewState["UVIEW"] = "False";
            }
            nclient = null;
            htIn = null;
            dtb = null;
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
    #endregion

    #region " Button Save_Click"
    /// <summary>
    /// The button caption selects the action: "Save" (set by Reset) inserts and "Update" (set by
    /// GetData) updates. Each path also needs its own ViewState flag, otherwise Permission Denied
    /// is shown. Any exception's message replaces the label text.
    /// </summary>
    protected void Btnsave_Click(object sender, EventArgs e)
    {
        // Other handlers hide this label, so it is made visible again before any message is
        // written to it.
        Lblmessage.Style.Add("display", "block");

        try
        {
            //save
            if (Btnsave.Text == "Save" && (this.ViewState["UADD"].ToString() == "True"))
            {
                // The checks run in order, and the first one that fails shows its message and
                // returns before any database call. Text boxes are compared with "" before
                // trimming.
                if (TxtCode.Text == "")
                {
                    Lblmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Please Enter Code!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    return;
                }
                else if (Txtdescription.Text == "")
                {
                    Lblmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Please Enter Description!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    return;
                }
                else if (DDLType.SelectedItem.Text == "Select")
                {
                    Lblmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Please Select Type!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    return;
                }
                else if (DDLPresencedependent.SelectedItem.Text == "Select")
                {
                    Lblmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Please Enter Equation!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    return;
                }
                else if (TxtPOIP.Text == "")
                {
                    Lblmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Please Select Print In PaySlip!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    return;
                }

                // Insert parameters: HeadType and IsSlab send the selected value, while the other
                // dropdowns send the visible item text. ApplyTo is fixed at "C" and PayEquation at
                // 0; the equation text goes separately as TxtForEquation.
                SmsServicesClient nClient = new SmsServicesClient();
                Hashtable htIn = new Hashtable();
                htIn.Add("PayCode", TxtCode.Text.Trim());
                htIn.Add("PayDesc", Txtdescription.Text.Trim());
                htIn.Add("HeadType", ddlPayHeadType.SelectedValue);
                htIn.Add("ApplyTo", "C");
                htIn.Add("TxtForEquation", txtforequation.Text);
                htIn.Add("IsSlab", ddlSlab.SelectedValue);
                if (DDLType.SelectedItem.Text == "Select")
                {
                    htIn.Add("PayType", "");
                }
                else
                {
                    htIn.Add("PayType", DDLType.SelectedItem.Text);
                }
                htIn.Add("PayEquation", 0);
                if (DDLPresencedependent.SelectedItem.Text == "Select")
                {
                    htIn.Add("PresenceDependent", "");
                }
                else { htIn.Add("PresenceDependent", DDLPresencedependent.SelectedItem.Text); }
                htIn.Add("PrintOrderInPaySlip", TxtPOIP.Text.Trim());
                htIn.Add("Taxable", DDLtaxable.SelectedItem.Text);
                htIn.Add("ShowOnPaySlip", DDLShowonpayslip.SelectedItem.Text);
                htIn.Add("Identity", "Insert");
                // A result above zero counts as a save. Any other result is reported as an
                // existing record, and the form keeps its values.
                int iResult = nClient.GetExecuteQuery("USP_MstPayHeads", htIn);
                if (iResult > 0)
                {
                    Lblmessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    // Only the main list is rebound; the sub head grid keeps the data bound at
                    // page load.
                    GridBind();
                }
                else
                {
                    Lblmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Exist!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                nClient = null;
                htIn = null;
            }
            else if (Btnsave.Text == "Update" && (this.ViewState["UEDIT"].ToString() == "True"))
            {
                Lblmessage.Style.Add("display", "block");
                // Update reads the record ID that RowCommand put into ViewState.
                Update();
            }
            else
            {
                Lblmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            Lblmessage.Text = ex.Message;
        }
    }
    #endregion

    #region " Button Reset_Click"
    protected void Btnreset_Click(object sender, EventArgs e)
    {
        Reset();
    }

    /// <summary>
    /// Clears the form and messages, sets the taxable, presence and show-on-payslip dropdowns to
    /// their default values, and restores the "Save" caption so the next save inserts. DDLType,
    /// ddlPayHeadType, txtforequation, TxtPayEquation and ddlInclude keep their values. DDLType and
    /// ddlPayHeadType also keep their enabled state, so btnAddnew re-enables them itself.
    /// </summary>
    private void Reset()
    {
        TxtCode.Text = String.Empty;
        Txtdescription.Text = String.Empty;
        DDLtaxable.SelectedValue = "No";
        DDLPresencedependent.SelectedValue = "Yes";
        DDLShowonpayslip.SelectedValue = "Yes";
        TxtPOIP.Text = String.Empty;
        Lblmessage.Text = String.Empty;
        lblErrormsg.Text = String.Empty;
        Btnsave.Text = "Save";
        TxtCode.Enabled = true;
        ddlSlab.SelectedIndex = 0;
    }
    #endregion

    #region Get Data
    /// <summary>
    /// Loads one pay head by ID and fills the popup form. It locks the code, head type and type
    /// fields, and those are not sent again on update. When no row comes back the form is left
    /// unchanged, including the button caption.
    /// </summary>
    private void GetData(int ID)
    {
        SmsServicesClient nClient = new SmsServicesClient();
        Hashtable htIn = new Hashtable();
        DataTable dtb = new DataTable();
        htIn.Add("ID", ID);
        htIn.Add("Identity", "GetData");
        dtb = nClient.GetTable("USP_MstPayHeads", htIn);
        if (dtb.Rows.Count > 0)
        {
            TxtCode.Enabled = false; ddlPayHeadType.Enabled = false; DDLType.Enabled = false;
            TxtCode.Text = dtb.Rows[0]["PayCode"].ToString();
            Txtdescription.Text = dtb.Rows[0]["PayDesc"].ToString();
            DDLType.SelectedValue = dtb.Rows[0]["PayType"].ToString();
            DDLPresencedependent.SelectedValue = dtb.Rows[0]["PresenceDependent"].ToString();
            ddlPayHeadType.SelectedValue = dtb.Rows[0]["HeadType"].ToString();
            TxtPOIP.Text = dtb.Rows[0]["PrintOrderInPaySlip"].ToString();
            TxtPayEquation.Text = dtb.Rows[0]["PayEquation"].ToString();
            ddlSlab.SelectedValue = dtb.Rows[0]["IsSlab"].ToString();
            // Taxable and ShowOnPaySlip are matched by FindByValue. An unmatched value gives an
            // index of -1, which clears the selection. The other dropdowns set SelectedValue
            // directly.
            DDLtaxable.SelectedIndex = DDLtaxable.Items.IndexOf(DDLtaxable.Items.FindByValue(dtb.Rows[0]["Taxable"].ToString()));
            DDLShowonpayslip.SelectedIndex = DDLShowonpayslip.Items.IndexOf(DDLShowonpayslip.Items.FindByValue(dtb.Rows[0]["ShowOnPaySlip"].ToString()));
            ddlInclude.SelectedValue = dtb.Rows[0]["Active"].ToString();
            // The new caption sends the next Btnsave_Click to Update instead of an insert.
            Btnsave.Text = "Update";
            TxtCode.Enabled = false;
        }
        nClient = null;
        htIn = null;
        dtb = null;
    }
    #endregion

    #region "Update"
    /// <summary>
    /// Builds the update parameters from the form and the ViewState ID. PayCode is not sent. The
    /// description goes untrimmed and the equation trimmed. Include takes ddlInclude, which GetData
    /// filled from the Active column. The caption stays "Update", so later saves keep changing the
    /// same ID until Reset runs. The grid is rebound whatever the result.
    /// </summary>
    private void Update()
    {
        // Convert.ToInt32 turns a missing ViewState entry into 0.
        int ID = Convert.ToInt32(ViewState["ID"]);
        string sPayDesc = Txtdescription.Text;

        string sPayType = DDLType.SelectedItem.Text;
        string sPayEquation = TxtPayEquation.Text.Trim();
        string sPresenceDependent = DDLPresencedependent.SelectedItem.Text;
        string sHeadType = ddlPayHeadType.SelectedValue;
        string sTaxable = DDLtaxable.SelectedItem.Text;
        string sPrintOrderInPaySlip = TxtPOIP.Text;
        string sShowOnPaySlip = DDLShowonpayslip.SelectedItem.Text;

        SmsServicesClient nClient = new SmsServicesClient();
        Hashtable htIn = new Hashtable();
        htIn.Add("Identity", "Update");
        htIn.Add("ID", ID);
        htIn.Add("PayDesc", sPayDesc);
        htIn.Add("PayType", sPayType);
        htIn.Add("PayEquation", sPayEquation);

        htIn.Add("PresenceDependent", sPresenceDependent);

        htIn.Add("HeadType", sHeadType);
        htIn.Add("Taxable", sTaxable);
        htIn.Add("PrintOrderInPaySlip", sPrintOrderInPaySlip);
        htIn.Add("ApplyTo", "C");
        htIn.Add("ShowOnPaySlip", sShowOnPaySlip);
        htIn.Add("IsSlab", ddlSlab.SelectedValue);
        htIn.Add("Include", ddlInclude.SelectedValue);

        int iResult = nClient.GetExecuteQuery("USP_MstPayHeads", htIn);
        if (iResult > 0)
        {
            Lblmessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            Btnsave.Text = "Update";
        }
        else
        {
            Lblmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Exists!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        nClient = null;
        htIn = null;
        GridBind();

    }
    #endregion

    #region "Delete"
    /// <summary>
    /// Deletes by ID and writes the outcome to lblErrormsg, which sits outside the popup. A result
    /// of zero or less is shown as the record being in use.
    /// </summary>
    private void Delete(int ID)
    {
        SmsServicesClient nClient = new SmsServicesClient();
        Hashtable htIn = new Hashtable();
        htIn.Add("ID", ID);
        htIn.Add("Identity", "Delete");
        int iResult = nClient.GetExecuteQuery("USP_MstPayHeads", htIn);
        if (iResult > 0)
        {
            lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

        }
        else
        {
            lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record in Used Can't Delete!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        nClient = null;
        htIn = null;
        GridBind();
    }
    #endregion

    #region Grid View Control
    /// <summary>
    /// CommandArgument carries the row ID. Edit needs no permission here, because UEDIT is checked
    /// only when the form is saved.
    /// </summary>
    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        //Edit
        if (e.CommandName == "Edits")
        {
            lblErrormsg.Style.Add("display", "none");
            string ID = e.CommandArgument.ToString();
            // The ID is stored so that Update can read it on a later postback.
            this.ViewState["ID"] = ID;
            GetData(Convert.ToInt32(ID));
            // Showing the light and fade elements opens the popup form with the loaded values.
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
        }
        //Delete
        if (e.CommandName == "Deletes")
        {
            lblErrormsg.Style.Add("display", "block");
            if (this.ViewState["UDELETE"].ToString() == "True")
            {
                string ID = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(ID));
                // Delete already rebinds, so the list binds twice on this path.
                GridBind();
            }
            else
            {
                lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }
    #endregion

    #region " Grid Bind"
    /// <summary>
    /// Loads one page of pay heads into GridView1. A usable number in txtPageNo is sent as the page
    /// without being saved to ViewState; otherwise the stored PageNumber is used. The search term
    /// is added only when the box is non-empty. The "count" column of the first row holds the total
    /// record count, which is kept in CountRecord for the paging handlers.
    /// </summary>
    private void GridBind()
    {
        SmsServicesClient nClient = new SmsServicesClient();
        Hashtable htIn = new Hashtable();
        DataTable dtb = new DataTable();
        htIn.Add("Identity", "GridBind");
        int typedPage;
        // For example, "3" sends page 3, while "abc" or "0" falls back to ViewState PageNumber.
        if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0" && int.TryParse(txtPageNo.Text.Trim(), out typedPage))
        {
            htIn.Add("PageNumber", typedPage);
        }
        else
        {
            htIn.Add("PageNumber", Convert.ToInt32(this.ViewState["PageNumber"]));
        }
        if (TxtSearch.Text != null && TxtSearch.Text != string.Empty && TxtSearch.Text != "")
        {
            htIn.Add("search", TxtSearch.Text.Trim());
        }

        dtb = nClient.GetTable("USP_MstPayHeads", htIn);
        if (dtb.Rows.Count > 0)
        {
            GridView1.DataSource = dtb;
            GridView1.DataBind();
            lblRecordCount.Text = dtb.Rows[0]["count"].ToString();
            this.ViewState["CountRecord"] = dtb.Rows[0]["count"];
        }
        else
        {
            // An empty result still binds so the old rows are cleared, and it resets the counts to
            // 0.
            GridView1.DataSource = dtb;
            GridView1.DataBind();
            lblRecordCount.Text = "0";
            this.ViewState["CountRecord"] = 0;
            this.ViewState["Count"] = 0;
        }
        nClient = null;
        htIn = null;
        dtb = null;
    }
    #endregion

    #region " ImageButton GO_Click"
    /// <summary>
    /// Applies the search on the current page number, which is not set back to 1.
    /// </summary>
    protected void BtnGO_Click(object sender, ImageClickEventArgs e)
    {
        GridBind();
        lblContentMessage.Style.Add("display", "none");
        Lblmessage.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
    }
    #endregion

    #region " ImageButton Close_Click"
    /// <summary>
    /// Closes the popup, hides all messages and resets the form, so the next open starts in insert
    /// mode.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblContentMessage.Style.Add("display", "none");
        Lblmessage.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
        Reset();
    }
    #endregion

    #region " Button AddNew_Click"
    /// <summary>
    /// With add rights, re-enables the three fields that GetData locked, opens the popup and clears
    /// it through Reset.
    /// </summary>
    protected void btnAddnew_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        Lblmessage.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
        if ((this.ViewState["UADD"].ToString() == "True"))
        {
            TxtCode.Enabled = true; ddlPayHeadType.Enabled = true; DDLType.Enabled = true;
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            Reset();
        }
        else
        {
            lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

        }
    }
    #endregion

    protected void Btncalci_Click(object sender, EventArgs e)
    {

    }

    #region " Button Previous_Click"
    /// <summary>
    /// Clearing txtPageNo makes GridBind use the ViewState page. The page never goes below 1.
    /// </summary>
    protected void btnPrev_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        Lblmessage.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = String.Empty;
            if (Convert.ToInt32(this.ViewState["PageNumber"]) > 1)
            {
                this.ViewState["PageNumber"] = (Convert.ToInt32(this.ViewState["PageNumber"]) - 1);
                GridBind();
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    #endregion

    #region " Button Next_Click"
    protected void btnNext_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        Lblmessage.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = String.Empty;

            // Divides the total count by the current page and moves forward only while the
            // rounded-up result exceeds 10. With 35 records: page 1 gives 35 and advances; page 2
            // gives 17.5, rounded to 18, and advances; page 3 gives about 11.67, rounded to 12,
            // and advances; page 4 gives 8.75, rounded to 9, and stops.
            double recordsPerPage = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(this.ViewState["PageNumber"]);
            double roundedRecordsPerPage = Math.Ceiling(recordsPerPage);

            if (roundedRecordsPerPage > 10)
            {
                this.ViewState["PageNumber"] = (Convert.ToInt32(this.ViewState["PageNumber"]) + 1);
                GridBind();
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    #endregion

    #region " Button Search Go_Click"
    protected void btnSearchGo_Click(object sender, EventArgs e)
    {
        lblErrormsg.Style.Add("display", "block");
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                // The page count assumes 10 rows per page: 35 records give ceiling(3.5) = 4 pages.
                double pages = Convert.ToDouble(ViewState["CountRecord"]) / 10;
                double pageCount = Math.Ceiling(pages);
                // A page beyond the count is ignored without a message. Text that is not a number
                // makes Convert.ToInt32 throw, and the catch shows that message.
                if (pageCount >= Convert.ToInt32(txtPageNo.Text))
                {
                    // Unlike GridBind, this stores the typed page, so prev and next carry on from
                    // it.
                    this.ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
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
            lblErrormsg.Text = ex.Message;
        }
    }
    #endregion

    #region "Grid View Bind For Sub head"
    /// <summary>
    /// Binds the first table returned by USP_mstPayHeadSlab to Gview, which is bound only on the
    /// first load of a user with view rights. The first column is hidden in both branches, and an
    /// empty result binds null to clear the grid.
    /// </summary>
    private void Gridviewbind()
    {
        SmsServicesClient nClient = new SmsServicesClient();
        Hashtable htIn = new Hashtable();
        DataSet dtb = new DataSet();
        htIn.Add("Identity", "BindPayHeads");
        dtb = nClient.GetDataset("USP_mstPayHeadSlab", htIn);
        if (dtb.Tables[0].Rows.Count > 0)
        {
            Gview.DataSource = dtb.Tables[0];
            Gview.Columns[0].Visible = false;
            Gview.DataBind();
        }
        else
        {
            Gview.DataSource = null;
            Gview.Columns[0].Visible = false;
            Gview.DataBind();
        }
        nClient = null;
        htIn = null;
        dtb = null;
    }
    #endregion
}
