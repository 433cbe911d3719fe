/*
 * Code-behind for a branch master page: a grid of branches plus a popup form for one branch's
 * details, its settings for a financial year, and its printed address lines. Every read and write
 * goes through WebService.SmsServicesClient, which gets a Hashtable of named values; an "Identity"
 * entry in it picks the operation inside USP_mstBranchFYSetting or USP_mstBranchPrintDetails.
 * Between postbacks, ViewState["ID"] holds the branch being edited. The captions of btnSaveBranch
 * and btnBranchPrintSave hold the mode: "Save" inserts and "Update" updates. Session["FY"]
 * supplies the financial year for binding, loading and updating. The print-details save refuses to
 * run until a branch has been saved or loaded, which it checks through lblshowBranchName.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Masters_Branch : System.Web.UI.Page
{
    /// <summary>
    /// Set only on the first GET, from the query string. A page object is rebuilt on every request,
    /// so this field is empty on postbacks; the value also stays in ViewState["TableName"].
    /// </summary>
    string TableName;         
    /// <summary>
    /// The first GET sets the page heading, fills the late-charge start list, binds the grid and
    /// disables the fixed transport price inputs. Postbacks skip all of this and rely on view
    /// state.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            btnAddNewFY.Visible = false;
            // QueryString is a NameValueCollection, whose lookups ignore case, so "Value" and
            // "value" read the same entry.
            if (Request.QueryString["Value"] != null)
            {
                this.ViewState["TableName"] = Request.QueryString["value"];
                TableName = Convert.ToString(this.ViewState["TableName"]);
                // Label.Text is written out as raw markup, so encoding the query value makes
                // characters such as < appear as text.
                lblPageName.Text = HttpUtility.HtmlEncode(TableName);
            }
            // Inserting at position i puts the values "1" to "20" after whatever sits at index 0.
            // Insert throws if the list holds fewer than i items, so the list needs an entry at
            // index 0 before the loop runs. GetData later matches these texts against
            // LateChargeStartFrom.
            for (int i = 1; i < 21; i++)
            {
                ddlLateChargeStart.Items.Insert(i, new ListItem(i.ToString()));
            }
            bindGridBranch();
            // These six price controls start disabled. Only the "RS" transport type turns them on,
            // through ddlTransportType_SelectedIndexChanged or GetData.
            lblTransportFixedBothPrice.Enabled = false;
            lblTransportFixedDropPrice.Enabled = false;
            lblTransportFixedPickPrice.Enabled = false;
            txtTransportFixedBothPrice.Enabled = false;
            txtTransportFixedDropPrice.Enabled = false;
            txtTransportFixedPickPrice.Enabled = false;



        }
    }  
    /// <summary>
    /// Opens the popup in insert mode. Both save captions go back to "Save", so the next branch
    /// save inserts a new row instead of updating the one in ViewState["ID"].
    /// </summary>
    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        btnAddNewFY.Visible = false;
        // "light" and "fade" are the popup and its backdrop. A display of "block" shows them;
        // imgClose_Click sets "none" to hide them.
        light.Style.Add("display", "block");
        fade.Style.Add("display", "block");
        Clear();
        lblmsg.Text = string.Empty;
        lblMsgSearch.Text = string.Empty;
        btnSaveBranch.Text = "Save";
        btnBranchPrintSave.Text = "Save";
        // Clear does not touch the logo, so the placeholder image is restored here.
        imgBranchLogo.ImageUrl = "~/img/upload-image.jpg";
    }
    /// <summary>
    /// Loads the grid for the session's financial year with the "GridBind" operation.
    /// </summary>
    private void bindGridBranch()
    {
        WebService.SmsServicesClient obj = new WebService.SmsServicesClient();

        Hashtable param = new Hashtable();
        DataTable dtGroup = new DataTable();
        param.Add("FY", Session["FY"]);
        param.Add("Identity", "GridBind");

        dtGroup = obj.GetTable("USP_mstBranchFYSetting", param);
        // With zero rows the grid is not rebound, so it keeps the content restored from view state
        // (or nothing on first load).
        if (dtGroup.Rows.Count > 0)
        {
            grdShowBranch.DataSource = dtGroup;
            grdShowBranch.DataBind();
        }
        obj = null;
        param = null;
        dtGroup = null;

    }
    /// <summary>
    /// Fills the three address boxes for the type chosen in ddlType, or blanks them when the lookup
    /// returns no row. Only the type text and the "CheckAddress" selector are sent.
    /// </summary>
    private void CheckAddress()
    {
        WebService.SmsServicesClient obj = new WebService.SmsServicesClient();

        Hashtable param = new Hashtable();
        DataTable dtGroup = new DataTable();
        param.Add("Type", ddlType.SelectedItem.Text);
        param.Add("Identity", "CheckAddress");

        dtGroup = obj.GetTable("USP_mstBranchPrintDetails", param);
        if (dtGroup.Rows.Count > 0)
        {
            // Only the first row is read; any further rows are ignored.
            txtAddress1.Text = dtGroup.Rows[0]["Address1"].ToString();
            txtAddress2.Text = dtGroup.Rows[0]["Address2"].ToString();
            txtAddress3.Text = dtGroup.Rows[0]["Address3"].ToString();
        }
        else
        {
            txtAddress1.Text = string.Empty;
            txtAddress2.Text = string.Empty;
            txtAddress3.Text = string.Empty;
        }
        obj = null;
        param = null;
        dtGroup = null;
    }    
    /// <summary>
    /// Saves the branch form. The button caption picks the operation: "Save" inserts with
    /// GetExecuteQueryWithReturnID, "Update" updates with GetExecuteQuery. A caption that is
    /// neither does nothing. Any exception, such as a FormatException from an empty or non-numeric
    /// amount, ends in the catch block, and its message is shown in lblmsg.
    /// </summary>
    protected void btnSaveBranch_Click(object sender, EventArgs e)
    {
        try
        {
            if (btnSaveBranch.Text == "Save")
            {
                WebService.SmsServicesClient obj = new WebService.SmsServicesClient();

                Hashtable param = new Hashtable();

                param.Add("ShortCode", txtShortCode.Text);
                param.Add("FullName", txtFullName.Text);
                param.Add("BranchType", ddlBranchType.SelectedItem.Text);
                param.Add("Email", txtEmail.Text);
                param.Add("ContactNos", txtContact.Text);
                param.Add("WebSite", txtWebsite.Text);
                param.Add("FyStartDate", txtFinancialStart.Text.Trim());
                param.Add("FyEndDate", txtFinancialEnd.Text.Trim());
                param.Add("LateChargeType", ddlLateChargeType.SelectedItem.Text);
                param.Add("AttendencePerday", ddlAttendencePerday.SelectedItem.Text);
                param.Add("TransportType", ddlTransportType.SelectedItem.Text);
                // Only the "RS" transport type sends the three fixed prices, as raw text. Any
                // other type sends integer 0 for all three, whatever the disabled boxes contain.
                if (ddlTransportType.SelectedItem.Text == "RS")
                {
                    param.Add("TptFixedPrice", txtTransportFixedBothPrice.Text);
                    param.Add("TptFixedPriceP", txtTransportFixedPickPrice.Text);
                    param.Add("TptFixedPriceD", txtTransportFixedDropPrice.Text);
                }
                else
                {
                    param.Add("TptFixedPrice", Convert.ToInt32(0));
                    param.Add("TptFixedPriceP", Convert.ToInt32(0));
                    param.Add("TptFixedPriceD", Convert.ToInt32(0));
                }
                // The late-charge start and the admission start number go as text. The four
                // amounts below go through Convert.ToInt32, which throws on empty text: a blank
                // txtReadmitCharge, for example, stops the save before any service call.
                param.Add("LateChargeStartFrom", ddlLateChargeStart.SelectedValue);
                param.Add("AdmissionStartNo", txtAddmissionStart.Text);
                param.Add("ReadmitCharge", Convert.ToInt32(txtReadmitCharge.Text));
                param.Add("FeeRptStartNo", Convert.ToInt32(txtFeeReceiptStart.Text));
                param.Add("AgeOnDate", txtAgeOnDate.Text.Trim());
                param.Add("LateChargePerDay", Convert.ToInt32(txtLateChargePerday.Text));
                param.Add("ChequeBounceCharges", Convert.ToInt32(txtChequeBounceCharge.Text));
                param.Add("Identity", "Insert");
                //------------------Get-Photo----------------------
                FileUpload fu = FileUpload1;

                byte[] img = null;

                // Checking "is object" is a null test on PostedFile. With no upload, img stays
                // null and "Logo" is sent as null.
                if (fu.HasFile && fu.PostedFile is object)
                {
                    HttpPostedFile f = FileUpload1.PostedFile;
                    int length = FileUpload1.PostedFile.ContentLength;
                    img = new byte[length];
                    // Reads the whole upload into a buffer sized from ContentLength.
                    f.InputStream.Read(img, 0, length);
                }
                param.Add("Logo", img);

                // A positive result counts as success and is kept as the new branch ID. A result
                // of 0 or less shows "Record Not Saved" and leaves ViewState["ID"] unchanged.
                int result = obj.GetExecuteQueryWithReturnID("USP_mstBranchFYSetting", param);
                if (result > 0)
                {
                    lblmsg.ForeColor = System.Drawing.Color.Green;
                    lblmsg.Text = "Record Saved";
                    // Later updates, print-detail saves and new-FY rows all use this ID.
                    this.ViewState["ID"] = result;
                    // Copying the saved name here unlocks btnBranchPrintSave_Click, which requires
                    // this label to equal txtFullName. For example, save "North Campus" and then
                    // retype the name as "North": the print save refuses.
                    lblshowBranchName.Text = @txtFullName.Text;
                }
                else
                {
                    lblmsg.ForeColor = System.Drawing.Color.Red;
                    lblmsg.Text = "Record Not Saved";
                }
                obj = null;
                param = null;
            }
            else if (btnSaveBranch.Text == "Update")
            {
                WebService.SmsServicesClient obj = new WebService.SmsServicesClient();

                Hashtable param = new Hashtable();
                // The ID was stored either as an int (after an insert) or as a string (from the
                // grid command), so Convert.ToInt32 handles both. "ID" and "BranchID" both get the
                // same value.
                int ID = Convert.ToInt32(this.ViewState["ID"]);
                param.Add("ID", ID);
                param.Add("BranchID", ID);
                // The update applies to the session's financial year, so the settings row changed
                // is the one for Session["FY"].
                param.Add("FY", Session["FY"]);
                param.Add("ShortCode", txtShortCode.Text);
                param.Add("BranchType", ddlBranchType.SelectedItem.Text);
                param.Add("FullName", txtFullName.Text);
                param.Add("Email", txtEmail.Text);
                param.Add("ContactNos", txtContact.Text);
                param.Add("WebSite", txtWebsite.Text);
                param.Add("FyStartDate", txtFinancialStart.Text.Trim());
                param.Add("FyEndDate", txtFinancialEnd.Text.Trim());
                param.Add("LateChargeType", ddlLateChargeType.SelectedItem.Text);
                param.Add("AttendencePerday", ddlAttendencePerday.SelectedItem.Text);
                param.Add("TransportType", ddlTransportType.SelectedItem.Text);
                param.Add("LateChargeStartFrom", ddlLateChargeStart.SelectedValue);
                param.Add("AdmissionStartNo", txtAddmissionStart.Text);
                param.Add("ReadmitCharge", Convert.ToInt32(txtReadmitCharge.Text));
                param.Add("FeeRptStartNo", Convert.ToInt32(txtFeeReceiptStart.Text));
                param.Add("AgeOnDate", txtAgeOnDate.Text.Trim());
                param.Add("LateChargePerDay", Convert.ToInt32(txtLateChargePerday.Text));
                param.Add("ChequeBounceCharges", Convert.ToInt32(txtChequeBounceCharge.Text));
                // Same rule as the insert path: the three prices are sent only for "RS", otherwise
                // 0.
                if (ddlTransportType.SelectedItem.Text == "RS")
                {
                    param.Add("TptFixedPrice", txtTransportFixedBothPrice.Text);
                    param.Add("TptFixedPriceP", txtTransportFixedPickPrice.Text);
                    param.Add("TptFixedPriceD", txtTransportFixedDropPrice.Text);
                }
                else
                {
                    param.Add("TptFixedPrice", Convert.ToInt32(0));
                    param.Add("TptFixedPriceP", Convert.ToInt32(0));
                    param.Add("TptFixedPriceD", Convert.ToInt32(0));
                }
                param.Add("Identity", "Update");

                //------------------Get-Photo----------------------

                FileUpload fu = FileUpload1;

                byte[] img = null;

                if (fu.HasFile && fu.PostedFile is object)
                {
                    HttpPostedFile f = FileUpload1.PostedFile;
                    int length = FileUpload1.PostedFile.ContentLength;
                    img = new byte[length];
                    f.InputStream.Read(img, 0, length);
                }
                param.Add("Logo", img);

                // The update path calls GetExecuteQuery, which returns no new ID, so
                // ViewState["ID"] keeps the loaded branch.
                int result = obj.GetExecuteQuery("USP_mstBranchFYSetting", param);
                if (result > 0)
                {
                    lblmsg.ForeColor = System.Drawing.Color.Green;
                    lblmsg.Text = "Record Updated Successfully";
                    // A successful update rebinds the grid so the edited values show in it.
                    bindGridBranch();
                }
                else
                {
                    lblmsg.ForeColor = System.Drawing.Color.Red;
                    lblmsg.Text = "Record Not Update";
                }
                obj = null;
                param = null;
            }
        }
        catch (Exception ex)
        {
            lblmsg.ForeColor = System.Drawing.Color.Red;
            lblmsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Saves the three address lines for the selected type against the branch in ViewState["ID"].
    /// Any exception is caught, and its message is shown in lblBranchPrintMsg.
    /// </summary>
    protected void btnBranchPrintSave_Click(object sender, EventArgs e)
    {
        try
        {
            if (btnBranchPrintSave.Text == "Save")
            {
                // Requires a non-empty saved name equal to the current text box. That state exists
                // only after a successful insert or after GetData, and btnBranchPrintReset_Click
                // clears it.
                if (lblshowBranchName.Text !="" && lblshowBranchName.Text == txtFullName.Text)
                {
                    WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
                    Hashtable param = new Hashtable();
                    // The raw ViewState value is passed here without conversion, unlike the update
                    // branch below, which converts it to int.
                    param.Add("BranchID", this.ViewState["ID"]);
                    param.Add("Type", ddlType.SelectedItem.Text);
                    param.Add("Identity", "Insert");
                    param.Add("Address1", txtAddress1.Text);
                    param.Add("Address2", txtAddress2.Text);
                    param.Add("Address3", txtAddress3.Text);
                    int result = obj.GetExecuteQuery("USP_mstBranchPrintDetails", param);
                    if (result > 0)
                    {
                        lblBranchPrintMsg.ForeColor = System.Drawing.Color.Green;
                        lblBranchPrintMsg.Text = "Record Saved";
                    }
                    else
                    {
                        lblBranchPrintMsg.ForeColor = System.Drawing.Color.Red;
                        lblBranchPrintMsg.Text = "Record Not Saved";
                    }

                    obj = null;
                    param = null;

                }
                else
                {
                    lblBranchPrintMsg.ForeColor = System.Drawing.Color.Red;
                    lblBranchPrintMsg.Text = "Please Save Branch Name";
                }
            }
            else if (btnBranchPrintSave.Text == "Update")
            {
                // No name check runs in this branch; it relies on ViewState["ID"] already holding
                // a branch.
                WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
                Hashtable param = new Hashtable();
                int ID = Convert.ToInt32(this.ViewState["ID"]);

                param.Add("BranchID", ID);
                param.Add("Type", ddlType.SelectedItem.Text);
                param.Add("Address1", txtAddress1.Text);
                param.Add("Address2", txtAddress2.Text);
                param.Add("Address3", txtAddress3.Text);
                param.Add("Identity", "Insert");
                int result = obj.GetExecuteQuery("USP_mstBranchPrintDetails", param);
                if (result > 0)
                {
                    lblBranchPrintMsg.ForeColor = System.Drawing.Color.Green;
                    lblBranchPrintMsg.Text = "Record Update";
                }
                else
                {
                    lblBranchPrintMsg.ForeColor = System.Drawing.Color.Red;
                    lblBranchPrintMsg.Text = "Record Not Update";
                }

                obj = null;
                param = null;
            }
        }
        catch (Exception ex)
        {
            lblBranchPrintMsg.ForeColor = System.Drawing.Color.Red;
            lblBranchPrintMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// "Edites" is the command name the grid's edit command must carry. Its argument is the branch
    /// ID, which is stored in ViewState before GetData runs, because GetData reads the ID from
    /// ViewState rather than from its parameter.
    /// </summary>
    protected void grdShowBranch_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edites")
        {
            // Like the other handlers, this leaves btnAddNewFY hidden.
            btnAddNewFY.Visible = false;
            string args = e.CommandArgument.ToString();
            this.ViewState["ID"] = args;
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            GetData(Convert.ToInt32(args));
            lblmsg.Text = string.Empty;
            lblBranchPrintMsg.Text = string.Empty;


        }
    }
    /// <summary>
    /// Loads one branch for the session's financial year into the whole form: details, settings,
    /// address lines and logo. It then switches btnSaveBranch to "Update" and btnBranchPrintSave to
    /// "Save". Any exception is shown in lblmsg, and in that case the captions are not changed.
    /// </summary>
    private void GetData(int ID)
    {
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();

            Hashtable param = new Hashtable();
            DataTable dtGroup = new DataTable();

            // The branch comes from ViewState["ID"]; the ID argument is not used.
            param.Add("BranchID", this.ViewState["ID"]);
            param.Add("FY", Session["FY"]);
            param.Add("Identity", "GetData");
            dtGroup = obj.GetTable("USP_mstBranchFYSetting", param);
            if (dtGroup.Rows.Count > 0)
            {
                txtAddmissionStart.Text = dtGroup.Rows[0]["AdmissionStartNo"].ToString();
                txtAgeOnDate.Text = dtGroup.Rows[0]["AgeOnDate"].ToString();
                txtChequeBounceCharge.Text = dtGroup.Rows[0]["ChequeBounceCharges"].ToString();
                txtFeeReceiptStart.Text = dtGroup.Rows[0]["FeeRptStartNo"].ToString();
                txtFinancialEnd.Text = dtGroup.Rows[0]["FyEndDate"].ToString();
                txtFinancialStart.Text = dtGroup.Rows[0]["FyStartDate"].ToString();
                txtLateChargePerday.Text = dtGroup.Rows[0]["LateChargePerDay"].ToString();
                txtReadmitCharge.Text = dtGroup.Rows[0]["ReadmitCharge"].ToString();

                // Each drop-down is matched by visible text against the stored column. When
                // nothing matches, the loop ends without a break and the previous selection stays.
                for (int i = 0; i < ddlAttendencePerday.Items.Count; i++)
                {
                    if (ddlAttendencePerday.Items[i].Text == dtGroup.Rows[0]["AttendencePerday"].ToString())
                    {
                        ddlAttendencePerday.SelectedIndex = i;
                        break;
                    }
                }
                for (int i = 0; i < ddlLateChargeType.Items.Count; i++)
                {
                    if (ddlLateChargeType.Items[i].Text == dtGroup.Rows[0]["LateChargeType"].ToString())
                    {
                        ddlLateChargeType.SelectedIndex = i;
                        break;
                    }
                }
                for (int i = 0; i < ddlTransportType.Items.Count; i++)
                {
                    if (ddlTransportType.Items[i].Text == dtGroup.Rows[0]["TransportType"].ToString())
                    {
                        ddlTransportType.SelectedIndex = i;
                        break;
                    }
                }
                for (int i = 0; i < ddlLateChargeStart.Items.Count; i++)
                {
                    if (ddlLateChargeStart.Items[i].Text == dtGroup.Rows[0]["LateChargeStartFrom"].ToString())
                    {
                        ddlLateChargeStart.SelectedIndex = i;
                        break;
                    }
                }
                // The enabled state of the price controls follows the stored transport type. For a
                // type other than "RS", the price boxes keep whatever text they held before.
                if (dtGroup.Rows[0]["TransportType"].ToString() == "RS")
                {
                    txtTransportFixedBothPrice.Text = dtGroup.Rows[0]["TptFixedPrice"].ToString();
                    txtTransportFixedDropPrice.Text = dtGroup.Rows[0]["TptFixedPriceD"].ToString();
                    txtTransportFixedPickPrice.Text = dtGroup.Rows[0]["TptFixedPriceP"].ToString();
                    lblTransportFixedBothPrice.Enabled = true;
                    lblTransportFixedDropPrice.Enabled = true;
                    lblTransportFixedPickPrice.Enabled = true;
                    txtTransportFixedBothPrice.Enabled = true;
                    txtTransportFixedDropPrice.Enabled = true;
                    txtTransportFixedPickPrice.Enabled = true;
                }
                else
                {
                    lblTransportFixedBothPrice.Enabled = false;
                    lblTransportFixedDropPrice.Enabled = false;
                    lblTransportFixedPickPrice.Enabled = false;
                    txtTransportFixedBothPrice.Enabled = false;
                    txtTransportFixedDropPrice.Enabled = false;
                    txtTransportFixedPickPrice.Enabled = false;
                }
               
                // The chained assignment sets both the label and the text box, so the
                // print-details name check passes right after loading.
                txtFullName.Text = lblshowBranchName.Text = dtGroup.Rows[0]["FullName"].ToString();
                txtShortCode.Text = dtGroup.Rows[0]["ShortCode"].ToString();
                txtAddress1.Text = dtGroup.Rows[0]["Address1"].ToString();
                txtAddress2.Text = dtGroup.Rows[0]["Address2"].ToString();
                txtAddress3.Text = dtGroup.Rows[0]["Address3"].ToString();
                txtEmail.Text = dtGroup.Rows[0]["Email"].ToString();
                txtContact.Text = dtGroup.Rows[0]["ContactNos"].ToString();
                txtWebsite.Text = dtGroup.Rows[0]["WebSite"].ToString();               
                for (int i = 0; i < ddlBranchType.Items.Count; i++)
                {
                    if (ddlBranchType.Items[i].Text == dtGroup.Rows[0]["BranchType"].ToString())
                    {
                        ddlBranchType.SelectedIndex = i;
                        break;
                    }
                }
                for (int i = 0; i < ddlType.Items.Count; i++)
                {
                    if (ddlType.Items[i].Text == dtGroup.Rows[0]["Type"].ToString())
                    {
                        ddlType.SelectedIndex = i;
                        break;
                    }
                }
                // A null logo leaves imgBranchLogo showing whatever URL it already had. A stored
                // logo is rendered inline as a base64 data URI with an image/png type.
                if (dtGroup.Rows[0]["Logo"] != DBNull.Value)
                {
                    byte[] img1 = (byte[])dtGroup.Rows[0]["Logo"];
                    imgBranchLogo.ImageUrl = "data:image/png;base64," + Convert.ToBase64String(img1);
                }
            }
            // These captions run even when no row was returned, so an edit command with an unknown
            // ID still leaves the form in update mode.
            btnBranchPrintSave.Text = "Save";
            btnSaveBranch.Text = "Update";
            obj = null;
            param = null;
            dtGroup = null;
        }
        catch (Exception ex)
        {
            lblmsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Runs when the transport type selection changes. It uses the same "RS" test as the save
    /// paths, so the enabled inputs match the values that a save will send.
    /// </summary>
    protected void ddlTransportType_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (ddlTransportType.SelectedItem.Text == "RS")
        {
            lblTransportFixedBothPrice.Enabled = true;
            lblTransportFixedDropPrice.Enabled = true;
            lblTransportFixedPickPrice.Enabled = true;
            txtTransportFixedBothPrice.Enabled = true;
            txtTransportFixedDropPrice.Enabled = true;
            txtTransportFixedPickPrice.Enabled = true;
        }
        else
        {
            lblTransportFixedBothPrice.Enabled = false;
            lblTransportFixedDropPrice.Enabled = false;
            lblTransportFixedPickPrice.Enabled = false;
            txtTransportFixedBothPrice.Enabled = false;
            txtTransportFixedDropPrice.Enabled = false;
            txtTransportFixedPickPrice.Enabled = false;
        }
    }
    /// <summary>
    /// Resets only the financial-year settings fields and the transport price controls. Name, short
    /// code, contact details, address lines, logo and the button captions are left as they are.
    /// </summary>
    private void Clear()
    {
        txtFinancialStart.Text = string.Empty;
        txtFinancialEnd.Text = string.Empty;
        txtAgeOnDate.Text = string.Empty;
        // Setting SelectedIndex to -1 clears the selection; a DropDownList with items then reports
        // its first item as selected, so later SelectedItem reads do not return null.
        ddlLateChargeType.SelectedIndex = -1;
        ddlLateChargeStart.SelectedIndex = -1;
        txtReadmitCharge.Text = string.Empty;
        txtAddmissionStart.Text = string.Empty;
        txtLateChargePerday.Text = string.Empty;
        txtChequeBounceCharge.Text = string.Empty;
        txtFeeReceiptStart.Text = string.Empty;
        ddlAttendencePerday.SelectedIndex = -1;
        ddlTransportType.SelectedIndex = -1;
        lblTransportFixedBothPrice.Enabled = false;
        lblTransportFixedDropPrice.Enabled = false;
        lblTransportFixedPickPrice.Enabled = false;
        txtTransportFixedBothPrice.Enabled = false;
        txtTransportFixedDropPrice.Enabled = false;
        txtTransportFixedPickPrice.Enabled = false;
    }

    /// <summary>
    /// Clearing lblshowBranchName means the next print-details save is refused until a branch is
    /// saved or loaded again.
    /// </summary>
    protected void btnBranchPrintReset_Click(object sender, EventArgs e)
    {
        Clear();
        ddlType.Enabled = true;
        btnBranchPrintSave.Text = "Save";
        lblBranchPrintMsg.Text = string.Empty;
        lblBranchPrintMsg.Text = string.Empty;
        lblshowBranchName.Text = string.Empty;
    }
    /// <summary>
    /// Returns the branch form to insert mode. ViewState["ID"] keeps its value, so print-detail and
    /// new-FY saves still target the last branch.
    /// </summary>
    protected void btnResetBranch_Click(object sender, EventArgs e)
    {
        Clear();
        btnSaveBranch.Text = "Save";
        lblmsg.Text = string.Empty;
        imgBranchLogo.ImageUrl = "~/img/upload-image.jpg";
    }
    /// <summary>
    /// Keeps the popup shown and clears the settings fields; the save captions are left unchanged.
    /// </summary>
    protected void btnBackBranch_Click(object sender, EventArgs e)
    {
        light.Style.Add("display", "block");
        fade.Style.Add("display", "block");
        Clear();
        lblMsgSearch.Text = string.Empty;
        lblmsg.Text = string.Empty;
    }
    protected void btnBranchPrintClose_Click(object sender, EventArgs e)
    {
        ddlType.Enabled = true;
        light.Style.Add("display", "block");
        fade.Style.Add("display", "block");
        Clear();
        lblMsgSearch.Text = string.Empty;
        lblBranchPrintMsg.Text = string.Empty;
    }
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
    }
    /// <summary>
    /// Each change of type reloads the address lines for that type, so unsaved text in the address
    /// boxes is replaced.
    /// </summary>
    protected void ddlType_SelectedIndexChanged(object sender, EventArgs e)
    {
        CheckAddress();
        lblBranchPrintMsg.Text = string.Empty;
    }
    /// <summary>
    /// Adds a settings row for a new financial year to the branch in ViewState["ID"]. A non-numeric
    /// amount is caught and its message shown in lblmsg; nothing is saved.
    /// </summary>
    protected void btnAddNewFY_Click(object sender, EventArgs e)
    {
        try
        {
        WebService.SmsServicesClient obj = new WebService.SmsServicesClient();

        Hashtable param = new Hashtable();

        // The new settings row attaches to the branch already in ViewState["ID"]; nothing here
        // checks that one was saved or loaded.
        param.Add("BranchID", this.ViewState["ID"]);
        param.Add("FyStartDate", txtFinancialStart.Text.Trim());
        param.Add("FyEndDate", txtFinancialEnd.Text.Trim());
        param.Add("LateChargeType", ddlLateChargeType.SelectedItem.Text);
        param.Add("AttendencePerday", ddlAttendencePerday.SelectedItem.Text);
        param.Add("TransportType", ddlTransportType.SelectedItem.Text);
        // Same "RS" rule as the branch save: text prices for "RS", otherwise 0.
        if (ddlTransportType.SelectedItem.Text == "RS")
        {
            param.Add("TptFixedPrice", txtTransportFixedBothPrice.Text);
            param.Add("TptFixedPriceP", txtTransportFixedPickPrice.Text);
            param.Add("TptFixedPriceD", txtTransportFixedDropPrice.Text);
        }
        else
        {
            param.Add("TptFixedPrice", Convert.ToInt32(0));
            param.Add("TptFixedPriceP", Convert.ToInt32(0));
            param.Add("TptFixedPriceD", Convert.ToInt32(0));
        }
        param.Add("LateChargeStartFrom", ddlLateChargeStart.SelectedValue);
        param.Add("AdmissionStartNo", txtAddmissionStart.Text);
        param.Add("ReadmitCharge", Convert.ToInt32(txtReadmitCharge.Text));
        param.Add("FeeRptStartNo", Convert.ToInt32(txtFeeReceiptStart.Text));
        param.Add("AgeOnDate", txtAgeOnDate.Text.Trim());
        param.Add("LateChargePerDay", Convert.ToInt32(txtLateChargePerday.Text));
        param.Add("ChequeBounceCharges", Convert.ToInt32(txtChequeBounceCharge.Text));
        // "AddNewFY" sends FyStartDate and FyEndDate from the form but no Session["FY"], unlike
        // the update path.
        param.Add("Identity", "AddNewFY");
        int result = obj.GetExecuteQuery("USP_mstBranchFYSetting", param);
        // A result of 0 or less is reported as a financial year that already exists for the
        // branch; no other cause is told apart.
        if (result > 0)
        {
            lblmsg.ForeColor = System.Drawing.Color.Green;
            lblmsg.Text = "Record Saved";
        }
        else
        {
            lblmsg.ForeColor = System.Drawing.Color.Red;
            lblmsg.Text = "This FY Already Insert";
        }
        obj = null;
        param = null;
        }
        catch (Exception ex)
        {
            lblmsg.ForeColor = System.Drawing.Color.Red;
            lblmsg.Text = ex.Message;
        }
    }
}
