/*
 * Lets a signed-in user list, add, edit and delete SMS and e-mail sending settings, with every
 * read and write going through SmsServicesClient calls to the USP_SmsAPI procedure, chosen by an
 * "Identity" key in a Hashtable. Page_Load checks the session, fills the add, delete, edit, print
 * and view flags in ViewState, then binds the grid and the Yes/No lists; every later handler reads
 * those flags as the strings "True" or "False". The popup form is shared: btnSave's text ("Save"
 * or "Update") decides whether btnSave_Click inserts or updates, and ViewState["ID"] carries the
 * row picked for editing. Paging shares ViewState["PageNumber"] and ViewState["CountRecord"]
 * between bindGRDSMS and the Prev, Next and Go buttons.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using WebService;

public partial class Masters_SMS_API : System.Web.UI.Page
{
    /// <summary>
    /// Entry point for each request: users without a session go to the login page, and only the
    /// first load sets up permissions and data, since ViewState keeps them across postbacks.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // The session key UserID is the only sign-in test; the page never reads its value.
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                // The page starts at 1; bindGRDSMS falls back to this value whenever txtPageNo is
                // blank or "0".
                ViewState["PageNumber"] = 1;
                // Permission flags are only set for the user types ADMIN and USER (compared in
                // upper case); for any other type nothing is bound and no flag is written to
                // ViewState.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;

                    bindGRDSMS();
                    bindDDl();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // CheckPermission must run before the UVIEW test below, because it is the only
                    // place a USER's flags are written.
                    CheckPermission();
                    // Without view rights, AllContent is not made visible here, nothing is bound,
                    // and only the denial popup markup is placed in lblContentMessage.
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        bindGRDSMS();
                        bindDDl();
                    }
                    else
                    {
                        // The label renders this HTML overlay as is; the same markup pattern is
                        // reused for every popup message on the page.
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
            }
        }
        else
        {
            // Passing false as the second argument means the current response is not ended at
            // once; the rest of Page_Load is skipped only because it sits in the other branch.
            Response.Redirect("~/Login.aspx", false);
        }
    }
    /// <summary>
    /// Reads the signed-in user's rights for the "SMS API" menu from USP_login and copies them into
    /// the five ViewState flags that the button and grid handlers compare with "True".
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            SmsServicesClient ws = new SmsServicesClient();
            Hashtable htDetails = new Hashtable();
            DataTable dt = new DataTable();
            // USP_login is called with the identity CheckPermission and the session's UserName and
            // Password, so the rights returned belong to that session user.
            htDetails.Add("Identity", "CheckPermission");
            htDetails.Add("UserName", Session["UserName"]);
            htDetails.Add("Password", Session["Password"]);
            htDetails.Add("MenuName", "SMS API");
            // Only the first row is read; if the procedure returns several rows, the others are
            // ignored.
            dt = ws.GetTable("USP_login", htDetails);
            if (dt.Rows.Count > 0)      // USER IN THE DATABASE
            {
                ViewState["UADD"] = dt.Rows[0]["UADD"].ToString();
                ViewState["UDELETE"] = dt.Rows[0]["UDELETE"].ToString();
                ViewState["UEDIT"] = dt.Rows[0]["UEDIT"].ToString();
                ViewState["UPRINT"] = dt.Rows[0]["UPRINT"].ToString();
                ViewState["UVIEW"] = dt.Rows[0]["UVIEW"].ToString();
            }
            else    // USER NOT IN THE DATABASE
            {
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";
            }
            ws = null;
            htDetails = null;
            dt = null;
        }
        catch (Exception ex)
        {
            // Any failure, such as an unreachable service or a missing column, leaves every right
            // at "False", so the page then shows the denial message instead of the data.
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            // The exception text is shown to the user in the error label.
            lblErrormsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Fills each Yes/No drop-down with exactly two items, in that order, whose text doubles as
    /// value; it runs only on the first load, so repeat calls would add duplicates, and GetData's
    /// SelectedValue matching relies on these exact strings.
    /// </summary>
    private void bindDDl()
    {
        ddlAdmission.Items.Add("Yes");
        ddlAdmission.Items.Add("No");
        ddlRegistration.Items.Add("Yes");
        ddlRegistration.Items.Add("No");
        ddlFeeReciept.Items.Add("Yes");
        ddlFeeReciept.Items.Add("No");
        ddlCequeBounced.Items.Add("Yes");
        ddlCequeBounced.Items.Add("No");
        dllEnquiry.Items.Add("Yes");
        dllEnquiry.Items.Add("No");
        ddlAFeeDefaulter.Items.Add("Yes");
        ddlAFeeDefaulter.Items.Add("No");
        ddlAEAnniversary.Items.Add("Yes");
        ddlAEAnniversary.Items.Add("No");
        ddlAEBirthday.Items.Add("Yes");
        ddlAEBirthday.Items.Add("No");
        ddlASBirthday.Items.Add("Yes");
        ddlASBirthday.Items.Add("No");
        ddlEGatepass.Items.Add("Yes");
        ddlEGatepass.Items.Add("No");
        ddlEAdmission.Items.Add("Yes");
        ddlEAdmission.Items.Add("No");
        ddlEChequeBounce.Items.Add("Yes");
        ddlEChequeBounce.Items.Add("No");
        ddlEFeeReceipt.Items.Add("Yes");
        ddlEFeeReceipt.Items.Add("No");
        ddlERegistration.Items.Add("Yes");
        ddlERegistration.Items.Add("No");
        ddlEEnquiry.Items.Add("Yes");
        ddlEEnquiry.Items.Add("No");
        ddlSendEmail.Items.Add("Yes");
        ddlSendEmail.Items.Add("No");
        ddlMemo.Items.Add("Yes");
        ddlMemo.Items.Add("No");
        ddlActive.Items.Add("Yes");
        ddlActive.Items.Add("No");
    }
    /// <summary>
    /// Loads one page of setting records into grdShowSMS and records the count column for the
    /// paging buttons; service or conversion errors are shown in lblErrormsg and leave the grid as
    /// it was.
    /// </summary>
    private void bindGRDSMS()
    {
        try
        {
            SmsServicesClient ws = new SmsServicesClient();
            Hashtable htDetails = new Hashtable();
            DataTable dt = new DataTable();
            // A typed page number wins over the stored one; blank or "0" falls back to ViewState.
            // A non-numeric entry makes Convert.ToInt32 throw, which the catch below turns into an
            // error message.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                htDetails.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                htDetails.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }
            htDetails.Add("Identity", "GridBind");
            // The GridBind identity returns the rows for the requested page; the page size itself
            // is set by the procedure.
            dt = ws.GetTable("USP_SmsAPI", htDetails);
            if (dt.Rows.Count > 0)
            {
                grdShowSMS.DataSource = dt;
                grdShowSMS.DataBind();

                // The first row's count column feeds both the label and ViewState["CountRecord"],
                // which btnNext_Click and btnGo_Click divide to decide whether a page exists.
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                // An empty result is still bound so the grid clears, and the count resets to 0,
                // which stops Next and Go from moving.
                grdShowSMS.DataSource = dt;
                grdShowSMS.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            ws = null;
            htDetails = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Opens the popup form in insert mode: it is shown only with add rights, btnSave is switched
    /// to "Save" and the fields are emptied.
    /// </summary>
    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        // UADD must already be in ViewState; it is written during the first load for ADMIN and
        // USER.
        if (ViewState["UADD"].ToString() == "True")
        {
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            lblShowMsg.Text = string.Empty;
            lblShowMsg.Style.Add("display", "none");
            btnSave.Text = "Save";
            // MobCount starts at "0" so the Convert.ToInt32 in btnSave_Click has a number to parse
            // if the user leaves it alone; Reset sets it again below.
            txtCount.Text = "0";
            Reset();
        }
        else
        {
            lblErrormsg.Text = "<div class='overlay1'><div id=' ' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    /// <summary>
    /// Saves the popup form. The button's own text chooses the path: "Save" inserts when UADD is
    /// "True", "Update" updates through UpdateGrd when UEDIT is "True", and any other mix shows the
    /// denial popup.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // The message label is made visible first, so the success, failure, denial or exception
        // text set below is always shown.
        lblShowMsg.Style.Add("display", "block");
        try
        {
            if (btnSave.Text == "Save" && ViewState["UADD"].ToString() == "True")
            {
                SmsServicesClient ws = new SmsServicesClient();
                Hashtable htDetails = new Hashtable();
                htDetails.Add("USERNAME", txtUserID.Text.Trim());
                htDetails.Add("PASSWORD", txtPassword.Text.Trim());
                htDetails.Add("SENDERID", txtSenderID.Text.Trim());
                // A blank or non-numeric count throws here before the service is called; the catch
                // shows the exception text and nothing is saved.
                htDetails.Add("MobCount", Convert.ToInt32(txtCount.Text.Trim()));
                htDetails.Add("BalanceURL", txtBalanceApi.Text.Trim());
                htDetails.Add("URL", txtAPI.Text.Trim());
                htDetails.Add("NewAdmSMS", ddlAdmission.SelectedItem.Value);
                htDetails.Add("ChqBounceSMS", ddlCequeBounced.SelectedItem.Value);
                htDetails.Add("FeeReceiptSMS", ddlFeeReciept.SelectedItem.Value);
                htDetails.Add("MemoSMS", ddlMemo.SelectedItem.Value);
                htDetails.Add("Registration", ddlRegistration.SelectedItem.Value);
                htDetails.Add("SendEmail", ddlSendEmail.SelectedItem.Value);
                htDetails.Add("EnquirySms", dllEnquiry.SelectedItem.Value);
                htDetails.Add("Active", ddlActive.SelectedItem.Value);
                htDetails.Add("Emailid", txtEmailid.Text.Trim());
                htDetails.Add("Emailpassword", txtEmailpassword.Text.Trim());
                htDetails.Add("EEnquirySms", ddlEEnquiry.SelectedItem.Value);
                htDetails.Add("EChqBounceSMS", ddlEChequeBounce.SelectedItem.Value);
                htDetails.Add("ERegistrationSMS", ddlERegistration.SelectedItem.Value);
                htDetails.Add("EFeeReceiptSMS", ddlEFeeReceipt.SelectedItem.Value);
                htDetails.Add("ENewAdmSMS", ddlEAdmission.SelectedItem.Value);
                htDetails.Add("EGatepass", ddlEGatepass.SelectedItem.Value);

                htDetails.Add("ASBirthday", ddlASBirthday.SelectedItem.Value);
                htDetails.Add("AEBirthday", ddlAEBirthday.SelectedItem.Value);
                htDetails.Add("AEAnniversary", ddlAEAnniversary.SelectedItem.Value);
                htDetails.Add("AFeeDefaulter", ddlAFeeDefaulter.SelectedItem.Value);
                
                // The Identity key sends USP_SmsAPI to its insert branch; the insert keys match
                // UpdateGrd's, except that no ID is sent.
                htDetails.Add("Identity", "Insert");
                // GetExecuteQuery returns an int; only a value above 0 counts as saved.
                int Result = ws.GetExecuteQuery("USP_SmsAPI", htDetails);
                // After a successful insert the grid is reloaded at the current page so the new
                // record and count show up.
                if (Result > 0)
                {
                    lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    bindGRDSMS();
                }
                else
                {
                    lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Saved !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                ws = null;
                htDetails = null;
            }
            else if (btnSave.Text == "Update" && ViewState["UEDIT"].ToString() == "True")
            {
                // UpdateGrd has no try block of its own; its exceptions fall through to the catch
                // below and end up in lblShowMsg.
                lblShowMsg.Style.Add("display", "block");
                UpdateGrd();
            }
            else
            {
                // Reached when the mode's right is missing, or when btnSave carries neither "Save"
                // nor "Update".
                lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            // Exception text from either the insert or update path, such as a bad count, is shown
            // in the popup label.
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Handles the grid's row buttons; the command argument holds the record ID and is parsed with
    /// Convert.ToInt32, which throws on a non-numeric value.
    /// </summary>
    protected void grdShowSMS_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edites")
        {
            string ID = e.CommandArgument.ToString();
            // The ID is kept in ViewState because UpdateGrd runs on a later postback and reads it
            // from there.
            ViewState["ID"] = ID;
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            // Opening a record for editing needs no UEDIT right; that right is checked only when
            // btnSave_Click saves.
            GetData(Convert.ToInt32(ID));
            // The grid is rebound after loading the record, using the same page number logic as
            // any other bind.
            bindGRDSMS();
            lblShowMsg.Text = string.Empty;
            lblShowMsg.Style.Add("display", "none");
            // The WhatsApp type drop-down is locked while a record is open for editing; UpdateGrd
            // sends no value for it.
            ddlWhatsappType.Enabled = false;
        }
        // This is a separate if, not else if, but a command name can only match one of the two
        // branches.
        if (e.CommandName == "Deletes")
        {
            if (ViewState["UDELETE"].ToString() == "True")
            {
                string ID = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(ID));
            }
            else
            {
                lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }
    /// <summary>
    /// Fills the popup form from one record returned by the GetData identity and switches btnSave
    /// to "Update", so the next save goes through UpdateGrd.
    /// </summary>
    private void GetData(int ID)
    {
        try
        {
            SmsServicesClient ws = new SmsServicesClient();
            Hashtable htDetails = new Hashtable();
            DataTable dt = new DataTable();
            htDetails.Add("ID", ID);
            htDetails.Add("Identity", "GetData");
            dt = ws.GetTable("USP_SmsAPI", htDetails);
            // If no row comes back the fields keep their current contents, but the button still
            // switches to "Update" below.
            if (dt.Rows.Count > 0)
            {
                txtAPI.Text = dt.Rows[0]["URL"].ToString();
                txtBalanceApi.Text = dt.Rows[0]["BalanceURL"].ToString();
                txtCount.Text = dt.Rows[0]["MobCount"].ToString();
                txtPassword.Text = dt.Rows[0]["PASSWORD"].ToString();
                txtSenderID.Text = dt.Rows[0]["SENDERID"].ToString();
                txtUserID.Text = dt.Rows[0]["USERNAME"].ToString();
                // Setting SelectedValue to a value missing from the list throws
                // ArgumentOutOfRangeException; the catch shows it, the remaining fields stay
                // unfilled and btnSave is not switched to "Update".
                ddlActive.SelectedValue = dt.Rows[0]["Active"].ToString();
                ddlAdmission.SelectedValue = dt.Rows[0]["NewAdmSMS"].ToString();
                ddlCequeBounced.SelectedValue = dt.Rows[0]["ChqBounceSMS"].ToString();
                ddlFeeReciept.SelectedValue = dt.Rows[0]["FeeReceiptSMS"].ToString();
                ddlMemo.SelectedValue = dt.Rows[0]["MemoSMS"].ToString();
                ddlRegistration.SelectedValue = dt.Rows[0]["RegistrationSMS"].ToString();
                ddlSendEmail.SelectedValue = dt.Rows[0]["SendEmail"].ToString();
                dllEnquiry.SelectedValue = dt.Rows[0]["EnquirySms"].ToString();
                txtEmailid.Text = dt.Rows[0]["Emailid"].ToString();
                txtEmailpassword.Text = dt.Rows[0]["Emailpassword"].ToString();
                ddlEEnquiry.SelectedValue = dt.Rows[0]["EEnquirySms"].ToString();
                ddlEChequeBounce.SelectedValue = dt.Rows[0]["EChqBounceSMS"].ToString();
                ddlERegistration.SelectedValue = dt.Rows[0]["ERegistrationSMS"].ToString();
                ddlEFeeReceipt.SelectedValue = dt.Rows[0]["EFeeReceiptSMS"].ToString();
                ddlEAdmission.SelectedValue = dt.Rows[0]["ENewAdmSMS"].ToString();
                ddlEGatepass.SelectedValue = dt.Rows[0]["EGatepass"].ToString();

                ddlASBirthday.SelectedValue = dt.Rows[0]["ASBirthday"].ToString();
                ddlAEBirthday.SelectedValue = dt.Rows[0]["AEBirthday"].ToString();
                ddlAEAnniversary.SelectedValue = dt.Rows[0]["AEAnniversary"].ToString();
                ddlAFeeDefaulter.SelectedValue = dt.Rows[0]["AFeeDefaulter"].ToString();

                // The WhatsApp type is loaded for display only; ddlWhatsappType is filled outside
                // the code shown here and is not sent by either save path.
                ddlWhatsappType.SelectedValue = dt.Rows[0]["WhatsappType"].ToString();
            }

            // Set after the if, so an empty result still puts the form into update mode for the ID
            // in ViewState.
            btnSave.Text = "Update";
            ws = null;
            htDetails = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Sends the edited form to USP_SmsAPI's update branch for the record whose ID was stored by
    /// grdShowSMS_RowCommand, then shows success or failure in the popup label.
    /// </summary>
    private void UpdateGrd()
    {
        SmsServicesClient ws = new SmsServicesClient();
        Hashtable htDetails = new Hashtable();
        // Convert.ToInt32 on a missing ViewState entry gives 0, so an update with no record
        // selected is sent with ID 0.
        int ID = Convert.ToInt32(ViewState["ID"]);
        htDetails.Add("ID", ID);
        htDetails.Add("USERNAME", txtUserID.Text.Trim());
        htDetails.Add("PASSWORD", txtPassword.Text.Trim());
        htDetails.Add("SENDERID", txtSenderID.Text.Trim());
        htDetails.Add("MobCount", Convert.ToInt32(txtCount.Text.Trim()));
        htDetails.Add("NewAdmSMS", ddlAdmission.SelectedItem.Value);
        htDetails.Add("ChqBounceSMS", ddlCequeBounced.SelectedItem.Value);
        htDetails.Add("FeeReceiptSMS", ddlFeeReciept.SelectedItem.Value);
        htDetails.Add("MemoSMS", ddlMemo.SelectedItem.Value);
        htDetails.Add("Registration", ddlRegistration.SelectedItem.Value);
        htDetails.Add("SendEmail", ddlSendEmail.SelectedItem.Value);
        htDetails.Add("EnquirySms", dllEnquiry.SelectedItem.Value);
        htDetails.Add("BalanceURL", txtBalanceApi.Text.Trim());
        htDetails.Add("URL", txtAPI.Text);
        htDetails.Add("Active", ddlActive.SelectedItem.Value);
        htDetails.Add("Emailid", txtEmailid.Text.Trim());
        htDetails.Add("Emailpassword", txtEmailpassword.Text.Trim());
        htDetails.Add("EEnquirySms", ddlEEnquiry.SelectedItem.Value);
        htDetails.Add("EChqBounceSMS", ddlEChequeBounce.SelectedItem.Value);
        htDetails.Add("ERegistrationSMS", ddlERegistration.SelectedItem.Value);
        htDetails.Add("EFeeReceiptSMS", ddlEFeeReceipt.SelectedItem.Value);
        htDetails.Add("ENewAdmSMS", ddlEAdmission.SelectedItem.Value);
        htDetails.Add("EGatepass", ddlEGatepass.SelectedItem.Value);

        htDetails.Add("ASBirthday", ddlASBirthday.SelectedItem.Value);
        htDetails.Add("AEBirthday", ddlAEBirthday.SelectedItem.Value);
        htDetails.Add("AEAnniversary", ddlAEAnniversary.SelectedItem.Value);
        htDetails.Add("AFeeDefaulter", ddlAFeeDefaulter.SelectedItem.Value);
        htDetails.Add("Identity", "Update");
        // As with insert, only a result above 0 counts as success and triggers a grid reload.
        int Result = ws.GetExecuteQuery("USP_SmsAPI", htDetails);
        if (Result > 0)
        {
            lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            bindGRDSMS();
        }
        else
        {
            lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Updated !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        ws = null;
        htDetails = null;
    }
    /// <summary>
    /// Deletes one record by ID through the Delete identity and reports in lblErrormsg, the
    /// page-level label, since the popup form is not open during a delete.
    /// </summary>
    private void Delete(int ID)
    {
        try
        {
            SmsServicesClient ws = new SmsServicesClient();
            Hashtable htDetails = new Hashtable();
            htDetails.Add("ID", ID);
            htDetails.Add("Identity", "Delete");
            // Any result of 0 or less is shown as "Record Not Deleted"; exceptions are shown by
            // the catch.
            int Result = ws.GetExecuteQuery("USP_SmsAPI", htDetails);
            if (Result > 0)
            {
                lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale5' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                bindGRDSMS();
            }
            else
            {
                lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error5' class='well'><h4>Record Not Deleted !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            ws = null;
            htDetails = null;
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Clears the popup form back to insert defaults; it does not touch btnSave's text, so callers
    /// set the mode themselves.
    /// </summary>
    private void Reset()
    {
        txtAPI.Text = string.Empty;
        txtBalanceApi.Text = string.Empty;
        // Count goes back to "0" rather than empty, so Convert.ToInt32 in the save paths can still
        // parse it.
        txtCount.Text = "0";
        txtPassword.Text = string.Empty;
        txtSenderID.Text = string.Empty;
        txtUserID.Text = string.Empty;
        lblShowMsg.Text = string.Empty;
        lblShowMsg.Style.Add("display", "none");
        // Clearing the selection on a DropDownList makes it render its first item, so after a
        // reset each Yes/No list shows "Yes".
        ddlSendEmail.SelectedIndex = -1;
        ddlMemo.SelectedIndex = -1;
        ddlAdmission.SelectedIndex = -1;
        ddlActive.SelectedIndex = -1;
        ddlCequeBounced.SelectedIndex = -1;
        ddlRegistration.SelectedIndex = -1;
        ddlFeeReciept.SelectedIndex = -1;
        dllEnquiry.SelectedIndex = -1;
        ddlEEnquiry.SelectedIndex = -1;
        ddlEFeeReceipt.SelectedIndex = -1;
        ddlERegistration.SelectedIndex = -1;
        ddlEChequeBounce.SelectedIndex = -1;
        ddlEAdmission.SelectedIndex = -1;
        ddlEGatepass.SelectedIndex = -1;

        ddlASBirthday.SelectedIndex = -1;
        ddlAEBirthday.SelectedIndex = -1;
        ddlAEAnniversary.SelectedIndex = -1;
        ddlAFeeDefaulter.SelectedIndex = -1;

    }
    /// <summary>
    /// Returns the form to insert mode; Reset alone would leave btnSave in "Update" after an edit.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        btnSave.Text = "Save";
        Reset();
    }
    /// <summary>
    /// Moves back one page, but never below page 1; both message labels are hidden first.
    /// </summary>
    protected void btnPrev_Click(object sender, EventArgs e)
    {
        lblErrormsg.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
        try
        {
            // The typed page number is cleared so bindGRDSMS uses the ViewState page instead of an
            // old value in txtPageNo.
            txtPageNo.Text = string.Empty;
            // At page 1 nothing happens and the grid is not rebound.
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                bindGRDSMS();
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Moves forward one page when the stored count, divided by the current page number and rounded
    /// up, is above 10.
    /// </summary>
    protected void btnNext_Click(object sender, EventArgs e)
    {
        lblErrormsg.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            // Example: CountRecord 25 on page 1 gives 25, above 10, so the page becomes 2; on page
            // 2, 12.5 rounds up to 13, so it becomes 3; on page 3, 8.33 rounds up to 9 and the
            // page stays.
            double Record = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
            double recordsPerPage = Math.Ceiling(Record);
            // When the test fails the page does not change and the grid is not rebound.
            if (recordsPerPage > 10)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
                bindGRDSMS();
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Jumps to the page typed in txtPageNo if it lies within the count divided by 10, rounded up;
    /// blank or "0" shows an error popup instead.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        try
        {
            // Same blank and "0" test as bindGRDSMS; a non-numeric entry passes here and throws in
            // the Convert.ToInt32 below, which the catch reports.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                // Example: CountRecord 25 gives 2.5, rounded up to 3 pages, so "3" is accepted and
                // "4" is silently ignored.
                double Record = Convert.ToDouble(ViewState["CountRecord"]) / 10;
                double pageCount = Math.Ceiling(Record);
                // A page number above the computed count leaves the page unchanged and shows no
                // message.
                if (pageCount >= Convert.ToInt32(txtPageNo.Text))
                {
                    lblErrormsg.Text = string.Empty;
                    lblErrormsg.Style.Add("display", "block");
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    bindGRDSMS();
                }
            }
            else
            {
                // The error overlay is written into lblErrormsg.
                lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Hides the popup and its backdrop only; form contents, btnSave's mode and ViewState["ID"]
    /// stay as they are until the next Add New or edit command.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
    }
}
