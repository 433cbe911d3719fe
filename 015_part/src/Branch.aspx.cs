/*
 * Runs a Web Forms page that lists branches for the session's financial year in a grid and edits
 * one branch at a time in a popup form, together with a print-details section. That section holds
 * a header, three address lines and a signature image per type. Page_Load checks the session login
 * and stores five permission flags in ViewState: all "True" for admins, looked up through the web
 * service for users. The click handlers check those flags before they act. Data goes to the web
 * service client as Hashtable parameter sets for stored procedures, and results come back as
 * DataTables that are bound to the dropdowns, the grid and the form. Edit state is shared across
 * postbacks: ViewState["ID"] holds the current branch, the save buttons' text ("Save" or "Update")
 * picks insert or update, and lblshowBranchName holds the saved name that the print section
 * requires.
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
using System.Drawing;
using System.IO;
using System.Web.UI.DataVisualization.Charting;
public partial class Masters_Branch : System.Web.UI.Page
{
    /// <summary>
    /// Set from the query string only on the first request. Being an instance field, it starts
    /// empty again on every postback, while the copy in ViewState["TableName"] survives.
    /// </summary>
    private string TableName;
    /// <summary>
    /// Runs on every request, but all binding and permission setup sits behind !IsPostBack. On
    /// postbacks the controls keep their state from ViewState, and the flags stored on the first
    /// load are what the click handlers read.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Without a UserID in session the request goes straight to the login page. Redirect with
        // true ends the response, so nothing below runs.
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                // QueryString lookups ignore case, so the check on "Value" and the read of "value"
                // find the same key.
                if (Request.QueryString["Value"] != null)
                {
                    ViewState["TableName"] = Request.QueryString["value"];
                    TableName = Convert.ToString(ViewState["TableName"]);
                    // HtmlEncode makes the label show the query value as text, so a value such as
                    // <b>x</b> appears literally instead of being rendered as markup.
                    lblPageName.Text = HttpUtility.HtmlEncode(TableName);
                }
                
                // The user type is upper-cased before comparing, so "admin" and "Admin" both
                // match. A type that is neither ADMIN nor USER binds nothing and sets no
                // permission flags on this request.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    // Flags are stored as the strings "True" and "False", and every handler
                    // compares against the exact string "True". A flag copied from the lookup as
                    // "true" would therefore count as denied.
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    BindDdlBank();
                    BindMonths();
                    bindGridBranch();
                    // The fixed transport price fields start disabled. They are enabled only when
                    // the transport type is RS, either by GetData or by
                    // ddlTransportType_SelectedIndexChanged.
                    lblTransportFixedBothPrice.Enabled = false;
                    lblTransportFixedDropPrice.Enabled = false;
                    txtTransportFixedBothPrice.Enabled = false;
                    txtTransportFixedDropPrice.Enabled = false;
                    txtTransportFixedPickPrice.Enabled = false;
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // CheckPermission fills all five flags before UVIEW is read here. On a failed
                    // lookup or an exception it sets them to "False", so this test then takes the
                    // denied branch.
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        BindDdlBank();
                        bindGridBranch();
                        BindMonths();
                        lblTransportFixedBothPrice.Enabled = false;
                        lblTransportFixedDropPrice.Enabled = false;
                        txtTransportFixedBothPrice.Enabled = false;
                        txtTransportFixedDropPrice.Enabled = false;
                        txtTransportFixedPickPrice.Enabled = false;
                    }
                    else
                    {
                        // The label renders its Text as raw HTML, so this markup appears as a
                        // popup. AllContent is not made visible on this path.
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

                    }
                }
                // Insert at index i needs i to be no greater than the current item count, so the
                // list must already hold at least one item. Each number i lands at index i: with
                // one item at index 0, the list reads that item and then 1 through 27. A ListItem
                // built from text alone uses the same text as its value. This is why GetData can
                // match on text what the save handlers send as SelectedValue. This runs on the
                // first load even when viewing is denied.
                for (int i = 1; i < 28; i++)
                {
                    ddlLateChargeStart.Items.Insert(i, new ListItem((i).ToString()));
                }
            }
        }
        else
        {
            Response.Redirect("~/Login.aspx", true);
        }
    }
    /// <summary>
    /// Loads the months for the online class fee dropdown and puts an NA entry with ID 0 first, so
    /// a branch without a month still has an item to select. Any exception is swallowed, which
    /// leaves the dropdown unbound and shows no message.
    /// </summary>
    private void BindMonths()
    {
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable htParam = new Hashtable();
            DataTable dt = new DataTable();
            htParam.Add("Identity", "mstBindMonth1");
            // The dropdown binds MonthName as text and ID as value, so the returned table must
            // carry both columns. If either is missing, the NewRow assignments below throw and the
            // catch swallows it.
            dt = obj.GetTable("USP_mstExamTerm", htParam);
            DataRow drow = dt.NewRow();
            drow["MonthName"] = "NA";
            drow["ID"] = "0";
            // InsertAt with index 0 puts the NA row first, so it is the default selection after
            // DataBind.
            dt.Rows.InsertAt(drow, 0);
            ddlOnlineClassFeeMonth.DataSource = dt;
            ddlOnlineClassFeeMonth.DataTextField = "MonthName";
            ddlOnlineClassFeeMonth.DataValueField = "ID";
            ddlOnlineClassFeeMonth.DataBind();
        }
        catch (Exception)
        {
        }
    }
    /// <summary>
    /// Looks up the current user's rights for this page. The first returned row's UADD, UDELETE,
    /// UEDIT, UPRINT and UVIEW columns are copied into ViewState as strings. If no row comes back,
    /// or any exception occurs, all five are set to "False"; an exception also puts its message in
    /// lblMsgSearch.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable htParam = new Hashtable();
            DataTable dt = new DataTable();
            htParam.Add("Identity", "CheckPermission");
            // The user name and password come from the session values set at login, and MenuName
            // fixes the lookup to the "Branch" entry.
            htParam.Add("UserName", Session["UserName"]);
            htParam.Add("Password", Session["Password"]);
            htParam.Add("MenuName", "Branch");
            dt = obj.GetTable("USP_login", htParam);
            // Only the first row is read; any further rows are ignored.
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
            obj = null;
            htParam = null;
            dt = null;
        }
        catch (Exception ex)
        {
            // On an exception every flag falls back to "False", so Page_Load's UVIEW check shows
            // the denied popup.
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblMsgSearch.Text = ex.Message;
        }
    }
    /// <summary>
    /// Fills the bank dropdown from the master-data procedure and puts a Select row with ID 0
    /// first. There is no try block here, so a service failure propagates out of Page_Load on the
    /// first request.
    /// </summary>
    private void BindDdlBank()
    {
        WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
        Hashtable htParam = new Hashtable();
        DataTable dt = new DataTable();
        htParam.Add("Identity", "mstBindDD");
        htParam.Add("TableName", "Bank");
        // The Bank table is read through the general master-data procedure. FullName and ID are
        // the columns bound below.
        dt = obj.GetTable("Usp_MasterBindData", htParam);
        DataRow drow = dt.NewRow();
        // ID 0 marks the placeholder. The save handlers send the selected value as it is, so an
        // untouched dropdown sends "0" as BankID.
        drow["FullName"] = "Select";
        drow["ID"] = "0";
        dt.Rows.InsertAt(drow, 0);
        ddlBankID.DataSource = dt;
        ddlBankID.DataTextField = "FullName";
        ddlBankID.DataValueField = "ID";
        ddlBankID.DataBind();

        obj = null;
        htParam = null;
        dt = null;
    }
    /// <summary>
    /// Opens the popup as a blank form for a new branch when UADD is "True". It shows the light and
    /// fade panels, clears the fields, hides both message labels and sets both save buttons to
    /// "Save". That button text is what makes the next click of btnSaveBranch insert rather than
    /// update. Without UADD only the denied popup is shown.
    /// </summary>
    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        
        if (ViewState["UADD"].ToString() == "True")
        {
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");

            Clear();
            lblmsg.Text = string.Empty;
            lblMsgSearch.Text = string.Empty;
            lblmsg.Style.Add("display", "none");
            lblMsgSearch.Style.Add("display", "none");
            btnSaveBranch.Text = "Save";
            btnBranchPrintSave.Text = "Save";
            // The logo goes back to the upload placeholder here because Clear does not reset it.
            imgBranchLogo.ImageUrl = "~/img/upload-image.jpg";
           
        }
        else
        {
            lblMsgSearch.Style.Add("display", "block");
            lblMsgSearch.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    //Grid Bind
    private void bindGridBranch()
    {
        // Binds the grid with the branches for the session's FY. When no rows come back the grid
        // is not rebound, so it keeps whatever it showed before; on a first load that means it
        // stays empty.
        WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
        Hashtable htParam = new Hashtable();
        DataTable dt = new DataTable();
        htParam.Add("FY",Session["FY"]);
        htParam.Add("Identity", "GridBind");
        // This procedure is called across the page with the Identity values GridBind, GetData,
        // Insert, Update and AddNewFY.
        dt = obj.GetTable("USP_mstBranchFYSetting", htParam);
        if (dt.Rows.Count > 0)
        {
            grdShowBranch.DataSource = dt;
            grdShowBranch.DataBind();
        }
        obj = null;
        htParam = null;
        dt = null;
    }
    /// <summary>
    /// Loads the print details for the branch in lblBranchID and the type chosen in ddlType. A
    /// match fills the header and address boxes, and also the signature image when one is stored.
    /// No match empties the text boxes but leaves the image alone, which is why
    /// ddlType_SelectedIndexChanged resets the image before calling this.
    /// </summary>
    private void CheckAddress()
    {
        WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
        Hashtable htParam = new Hashtable();
        DataTable dt = new DataTable();
        // lblBranchID is set by GetData or by a successful insert, so this lookup only finds a
        // branch after one of those has run.
        htParam.Add("BranchID", lblBranchID.Text);
        htParam.Add("Type", ddlType.SelectedItem.Text);
        htParam.Add("Identity","CheckAddress");
        dt = obj.GetTable("USP_mstBranchPrintDetails", htParam);
        if (dt.Rows.Count > 0)
        {
            txtHeaderName.Text = dt.Rows[0]["HeaderName"].ToString();
            txtAddress1.Text = dt.Rows[0]["Address1"].ToString();
            txtAddress2.Text = dt.Rows[0]["Address2"].ToString();
            txtAddress3.Text = dt.Rows[0]["Address3"].ToString();

            // A NULL signature comes back as DBNull. The cast to a byte array runs only when the
            // column holds data; otherwise the image stays as it was.
            if (dt.Rows[0]["Signature"] != System.DBNull.Value)
                {
                    Byte[] imgsign = (Byte[])dt.Rows[0]["Signature"];
                    // The bytes are embedded as a base64 data URI, so the browser shows the image
                    // without a separate request. For example, the bytes 1, 2, 3 become "AQID".
                    imgSign.ImageUrl = "data:image/png;base64," + Convert.ToBase64String(imgsign);
                }
        }
        else
        {
            txtHeaderName.Text = string.Empty;
            txtAddress1.Text = string.Empty;
            txtAddress2.Text = string.Empty;
            txtAddress3.Text = string.Empty;
        }
        obj = null;
        htParam = null;
        dt = null;
    }
    /// <summary>
    /// Inserts or updates the branch settings, depending on the button text and the matching flag.
    /// "Save" needs UADD, "Update" needs UEDIT, and any other pairing shows the denied popup. Each
    /// path builds one Hashtable of parameters from the form, reads an optional logo upload and
    /// calls the FY settings procedure. Any exception is caught and its message shown in red in
    /// lblmsg.
    /// </summary>
    protected void btnSaveBranch_Click(object sender, EventArgs e)
    {
        // The message label is made visible first, so success, failure, denial and exception
        // messages all show.
        lblmsg.Style.Add("display", "block");
        try
        {
            if (btnSaveBranch.Text == "Save" && ViewState["UADD"].ToString() == "True")
            {
                WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
                Hashtable htParam = new Hashtable();
                // Hashtable.Add throws on a repeated key, so every key is added exactly once. The
                // if/else pairs below each add their key on one branch only.
                htParam.Add("ShortCode", txtShortCode.Text);
                htParam.Add("FullName", txtFullName.Text);
                htParam.Add("OrderId", txtOrder.Text);
                htParam.Add("BranchType", ddlBranchType.SelectedItem.Text);
                htParam.Add("Email", txtEmail.Text);
                htParam.Add("ContactNos", txtContact.Text);
                htParam.Add("WebSite", txtWebsite.Text);
                htParam.Add("FyStartDate", txtFinancialStart.Text.Trim());
                htParam.Add("FyEndDate", txtFinancialEnd.Text.Trim());
                htParam.Add("LateChargeType", ddlLateChargeType.SelectedItem.Text);
                // The month is sent by value (the month ID, or 0 for NA), while several other
                // dropdowns here send their item text.
                htParam.Add("OnlineClassFeeMonthId", ddlOnlineClassFeeMonth.SelectedValue);
                htParam.Add("AttendencePerday", ddlAttendencePerday.SelectedItem.Text);
                htParam.Add("TransportType", ddlTransportType.SelectedItem.Text);
                htParam.Add("BankID", ddlBankID.SelectedValue.ToString());
                htParam.Add("AccountNo", txtAccountNo.Text);
                htParam.Add("BranchAddress", txtBranchAdd.Text);
                htParam.Add("PayGroup", ddlPayGroup.SelectedValue.ToString());
                htParam.Add("Rcvpp", DDLRCVPP.SelectedValue.ToString());
                htParam.Add("OnlineFee", ddlonlinepayment.SelectedValue.ToString());
                htParam.Add("AllowLastYearFee", ddlLastYearFee.SelectedValue.ToString());
                htParam.Add("PrevPayment", ddlprevpayment.SelectedValue.ToString());
                htParam.Add("SavefeemaxDate", txtSavefeemaxDate.Text);
                htParam.Add("GetadmissiDay", txtGetadmissiDay.Text);
                // The checkbox becomes an integer flag: checked sends 1, unchecked sends 0.
                // GetData reads it back by comparing the column's text with "1".
                if(chkRecptDate.Checked)
                    htParam.Add("ReceiptDate", 1);
                else
                    htParam.Add("ReceiptDate", 0);
                // The fixed prices are sent as the raw box text only when the transport type is
                // RS. For any other type all three go as integer 0, whatever the disabled boxes
                // hold.
                if (ddlTransportType.SelectedItem.Text == "RS")
                {
                    htParam.Add("TptFixedPrice", txtTransportFixedBothPrice.Text);
                    htParam.Add("TptFixedPriceP", txtTransportFixedPickPrice.Text);
                    htParam.Add("TptFixedPriceD", txtTransportFixedDropPrice.Text);
                }
                else
                {
                    htParam.Add("TptFixedPrice", Convert.ToInt32(0));
                    htParam.Add("TptFixedPriceP", Convert.ToInt32(0));
                    htParam.Add("TptFixedPriceD", Convert.ToInt32(0));
                }
                htParam.Add("LateChargeStartFrom", ddlLateChargeStart.SelectedValue.ToString());
                htParam.Add("AdmissionStartNo", txtAddmissionStart.Text);
                // Convert.ToInt32 turns "250" into 250 but throws FormatException on empty or
                // non-numeric text, such as a blank readmit charge. That skips the service call,
                // and the catch below shows the exception message.
                htParam.Add("ReadmitCharge", Convert.ToInt32(txtReadmitCharge.Text));
                htParam.Add("FeeRptStartNo", Convert.ToInt32(txtFeeReceiptStart.Text));
                htParam.Add("AgeOnDate", txtAgeOnDate.Text.Trim());
                htParam.Add("LateChargePerDay", Convert.ToInt32(txtLateChargePerday.Text));
                htParam.Add("ChequeBounceCharges", Convert.ToInt32(txtChequeBounceCharge.Text));
                htParam.Add("Identity", "Insert");

                FileUpload logoUpload = FileUpload1;
                Byte[] imgByte = null;
                // With no file chosen, imgByte stays null and Logo is sent as null. Otherwise the
                // buffer is sized to the posted ContentLength and filled from the upload stream.
                if (logoUpload.HasFile && logoUpload.PostedFile != null)
                {
                    HttpPostedFile File = FileUpload1.PostedFile;
                    int FileLength = FileUpload1.PostedFile.ContentLength;
                    imgByte = new Byte[FileLength];
                    File.InputStream.Read(imgByte, 0, FileLength);
                }
                htParam.Add("Logo", imgByte);
                // The insert uses the call that returns the new record's ID. A value above 0
                // counts as success and becomes the current branch.
                int retval = obj.GetExecuteQueryWithReturnID("USP_mstBranchFYSetting", htParam);
                if (retval > 0)
                {
                    lblmsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    // Storing the new ID in ViewState and lblBranchID, and the name in
                    // lblshowBranchName, gives the page the same state as after loading a branch
                    // for edit. The print section checks lblshowBranchName against the name box,
                    // and CheckAddress reads lblBranchID.
                    ViewState["ID"] = retval;
                    lblshowBranchName.Text = txtFullName.Text;
                    lblBranchID.Text = retval.ToString();
                    bindGridBranch();
                }
                else
                {
                    lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Saved !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                obj = null;
                htParam = null;
            }//Save
            else if (btnSaveBranch.Text == "Update" && ViewState["UEDIT"].ToString() == "True")
            {
                // Update path: it needs the "Update" text, which GetData sets, together with UEDIT
                // "True".
                lblmsg.Style.Add("display", "block");
                WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
                Hashtable htParam = new Hashtable();
                // ViewState["ID"] holds the branch set by the grid's edit command or by a
                // successful insert. Convert.ToInt32 turns a missing (null) value into 0.
                int ID = Convert.ToInt32(ViewState["ID"]);
                htParam.Add("ID", ID);
                // The same ID is passed under both ID and BranchID, along with the session FY.
                htParam.Add("BranchID", ID);
                htParam.Add("FY", Session["FY"]);
                htParam.Add("ShortCode", txtShortCode.Text);
                htParam.Add("FullName", txtFullName.Text);
                htParam.Add("Email", txtEmail.Text);
                htParam.Add("Identity", "Update");
                htParam.Add("ContactNos", txtContact.Text);
                htParam.Add("OrderId", txtOrder.Text);
                htParam.Add("WebSite", txtWebsite.Text);
                
                htParam.Add("FyStartDate", txtFinancialStart.Text.Trim());
               
                htParam.Add("PayGroup", ddlPayGroup.SelectedValue.ToString());
                // Unlike the insert, the update also sends TransportFeeType and FeeType, both
                // taken by value.
                htParam.Add("TransportFeeType", ddltranfeetype.SelectedValue.ToString());
                htParam.Add("FyEndDate", txtFinancialEnd.Text.Trim());
                htParam.Add("LateChargeType", ddlLateChargeType.SelectedItem.Text);
                htParam.Add("OnlineClassFeeMonthId", ddlOnlineClassFeeMonth.SelectedValue);
                htParam.Add("AttendencePerday", ddlAttendencePerday.SelectedItem.Text);
                htParam.Add("TransportType", ddlTransportType.SelectedItem.Text);
                htParam.Add("LateChargeStartFrom", ddlLateChargeStart.SelectedValue.ToString());
                htParam.Add("AdmissionStartNo", txtAddmissionStart.Text);
                htParam.Add("ReadmitCharge", Convert.ToInt32(txtReadmitCharge.Text));
                htParam.Add("FeeRptStartNo", Convert.ToInt32(txtFeeReceiptStart.Text));
                htParam.Add("AgeOnDate", txtAgeOnDate.Text.Trim());
                htParam.Add("BankID", ddlBankID.SelectedValue.ToString());
                htParam.Add("AccountNo", txtAccountNo.Text);
                htParam.Add("BranchAddress", txtBranchAdd.Text);
                htParam.Add("LateChargePerDay", Convert.ToInt32(txtLateChargePerday.Text));
                htParam.Add("ChequeBounceCharges", Convert.ToInt32(txtChequeBounceCharge.Text));
                htParam.Add("Rcvpp", DDLRCVPP.SelectedItem.Text);
                htParam.Add("OnlineFee", ddlonlinepayment.SelectedItem.Text);
                htParam.Add("AllowLastYearFee", ddlLastYearFee.SelectedItem.Text);
                htParam.Add("PrevPayment", ddlprevpayment.SelectedValue.ToString());
                htParam.Add("SavefeemaxDate", txtSavefeemaxDate.Text);
                htParam.Add("GetadmissiDay", txtGetadmissiDay.Text);
                htParam.Add("FeeType", ddlFeeType.SelectedValue.ToString());
               
                if (chkRecptDate.Checked)
                    htParam.Add("ReceiptDate", 1);
                else
                    htParam.Add("ReceiptDate",0);
                if (ddlTransportType.SelectedItem.Text == "RS")
                {
                    htParam.Add("TptFixedPrice", txtTransportFixedBothPrice.Text);
                    htParam.Add("TptFixedPriceP", txtTransportFixedPickPrice.Text);
                    htParam.Add("TptFixedPriceD", txtTransportFixedDropPrice.Text);
                }
                else
                {
                    htParam.Add("TptFixedPrice", Convert.ToInt32(0));
                    htParam.Add("TptFixedPriceP", Convert.ToInt32(0));
                    htParam.Add("TptFixedPriceD", Convert.ToInt32(0));
                }
                FileUpload logoUpload = FileUpload1;
                Byte[] imgByte = null;
                if (logoUpload.HasFile && logoUpload.PostedFile != null)
                {
                    HttpPostedFile File = FileUpload1.PostedFile;
                    int FileLength = FileUpload1.PostedFile.ContentLength;
                    imgByte = new Byte[FileLength];
                    File.InputStream.Read(imgByte, 0, FileLength);
                }
                htParam.Add("Logo", imgByte);
                // The update uses GetExecuteQuery, and a result above 0 counts as success.
                int retval = obj.GetExecuteQuery("USP_mstBranchFYSetting", htParam);
                if (retval > 0)
                {
                    lblmsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    bindGridBranch();
                    // After a successful update the grid is rebound and the form is reloaded from
                    // the stored record. The reload leaves this button on "Update" and sets the
                    // print button to "Save".
                    GetData(Convert.ToInt32(ID)); 
                }
                else
                {
                    lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Updated !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                obj = null;
                htParam = null;
            }//Update
            else
            {
                // Reached when the text and flag don't pair, for example "Update" with UEDIT
                // "False", or "Save" with UADD "False".
                lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }//try
        catch (Exception ex)
        {
            // Red text marks the exception message, which replaces any popup markup in the label.
            lblmsg.ForeColor = Color.Red;
            lblmsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Saves the print details (type, header, three address lines and an optional signature image)
    /// for the current branch. "Save" requires UADD and a branch already saved under the name now
    /// in the form; "Update" requires UEDIT. Every path, including an exception, ends by
    /// registering the tab script below.
    /// </summary>
    protected void btnBranchPrintSave_Click(object sender, EventArgs e)
    {
        lblBranchPrintMsg.Style.Add("display", "block");
        try
        {
            if (btnBranchPrintSave.Text == "Save" && ViewState["UADD"].ToString() == "True")
            {
                // lblshowBranchName holds the name last saved or loaded, so this check passes only
                // when that name is non-empty and the name box still matches it. For example,
                // after saving "North", changing the box to "North Campus" fails the check until
                // the branch is saved again.
                if (lblshowBranchName.Text != "" && lblshowBranchName.Text == txtFullName.Text)
                {
                    WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
                    Hashtable htParam = new Hashtable();
                    // The branch ID is taken from ViewState as it is, without conversion.
                    htParam.Add("BranchID", ViewState["ID"]);
                    htParam.Add("Type", ddlType.SelectedItem.Text);
                    htParam.Add("Identity", "Insert");
                    htParam.Add("HeaderName", txtHeaderName.Text);
                    htParam.Add("Address1", txtAddress1.Text);
                    htParam.Add("Address2", txtAddress2.Text);
                    htParam.Add("Address3", txtAddress3.Text);
                    FileUpload FileUpload = file_upload;
                    Byte[] imgByte = null;
                    // With no file chosen, Signature is sent as null.
                    if (FileUpload.HasFile && FileUpload.PostedFile != null)
                    {
                        HttpPostedFile File = file_upload.PostedFile;
                        int FileLength = file_upload.PostedFile.ContentLength;
                        imgByte = new Byte[FileLength];
                        File.InputStream.Read(imgByte, 0, FileLength);
                    }
                    htParam.Add("Signature", imgByte);
                    // A result above 0 counts as success.
                    int retval = obj.GetExecuteQuery("USP_mstBranchPrintDetails", htParam);
                    if (retval > 0)
                    {
                        lblBranchPrintMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                    else
                    {
                        lblBranchPrintMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Saved !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                    obj = null;
                    htParam = null;
                }//Branch Name Exist or Not
                else
                {
                    lblBranchPrintMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Please Save Branch Name</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }//Save
            else if (btnBranchPrintSave.Text == "Update" && ViewState["UEDIT"].ToString() == "True")
            {
                lblBranchPrintMsg.Style.Add("display", "block");
                WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
                Hashtable htParam = new Hashtable();
                // Update path of the print section: the branch ID is converted from ViewState, and
                // a missing value becomes 0.
                int ID = Convert.ToInt32(ViewState["ID"]);
                htParam.Add("BranchID", ID);
                htParam.Add("Type", ddlType.SelectedItem.Text);
                htParam.Add("HeaderName", txtHeaderName.Text);
                htParam.Add("Address1", txtAddress1.Text);
                htParam.Add("Address2", txtAddress2.Text);
                htParam.Add("Address3", txtAddress3.Text);
                FileUpload FileUpload = file_upload;
                Byte[] imgByte = null;
                if (FileUpload.HasFile && FileUpload.PostedFile != null)
                {
                    HttpPostedFile File = file_upload.PostedFile;
                    int FileLength = file_upload.PostedFile.ContentLength;
                    imgByte = new Byte[FileLength];
                    File.InputStream.Read(imgByte, 0, FileLength);
                }
                htParam.Add("Signature", imgByte);
                htParam.Add("Identity", "Insert");
                int retval = obj.GetExecuteQuery("USP_mstBranchPrintDetails", htParam);
                if (retval > 0)
                {
                    lblBranchPrintMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    
                }
                else
                {
                    lblBranchPrintMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Updated</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                obj = null;
                htParam = null;
            }
            else
            {
                lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblBranchPrintMsg.ForeColor = Color.Red;
            lblBranchPrintMsg.Text = ex.Message;
        }
        ScriptManager.RegisterStartupScript(this, this.GetType(), "function", "OnClickLbrad('" + HttpUtility.JavaScriptStringEncode(txtTabHidden.Text) + "');", true);
    }
    /// <summary>
    /// Handles the grid's "Edites" command, whose name must match the CommandName in the markup.
    /// The command argument is the branch ID. It is stored in ViewState before GetData runs because
    /// GetData reads ViewState rather than its parameter. A non-numeric argument makes
    /// Convert.ToInt32 throw here, outside GetData's catch.
    /// </summary>
    protected void grdShowBranch_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edites")
        {
            lblMsgSearch.Style.Add("display", "none");
            lblmsg.Style.Add("display", "none");
            lblBranchPrintMsg.Style.Add("display", "none");
            string ID = e.CommandArgument.ToString();
            ViewState["ID"] = ID;
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            GetData(Convert.ToInt32(ID));
            // The messages are cleared and hidden after GetData, so any error text GetData wrote
            // to lblmsg is hidden as well.
            lblmsg.Text = string.Empty;
            lblBranchPrintMsg.Text = string.Empty;
            lblmsg.Style.Add("display", "none");
            lblBranchPrintMsg.Style.Add("display", "none");
        }
    }
    /// <summary>
    /// Loads one branch's settings for the session FY into the popup form and switches it to edit
    /// mode. The lookup key is ViewState["ID"], which both callers set to the same value as ID
    /// beforehand, and only row 0 is used. An exception, such as a SelectedValue missing from its
    /// list, stops the load part way, shows its message in lblmsg and leaves the button texts
    /// unchanged.
    /// </summary>
    private void GetData(int ID)
    {
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable htParam = new Hashtable();
            DataTable dt = new DataTable();
            htParam.Add("BranchID", ViewState["ID"]);
            htParam.Add("FY", Session["FY"]);
            htParam.Add("Identity", "GetData");
            dt = obj.GetTable("USP_mstBranchFYSetting", htParam);
            if (dt.Rows.Count > 0)
            {
                // A NULL column converts to an empty string (DBNull gives ""), so in effect this
                // test skips empty or NULL columns. A skipped box keeps its earlier text: empty
                // after Clear, otherwise possibly the value of the branch shown before.
                if (dt.Rows[0]["AdmissionStartNo"].ToString() != null && dt.Rows[0]["AdmissionStartNo"].ToString() != "")
                {
                    txtAddmissionStart.Text = dt.Rows[0]["AdmissionStartNo"].ToString();
                }
                if (dt.Rows[0]["AgeOnDate"].ToString() != null && dt.Rows[0]["AgeOnDate"].ToString() != "")
                {
                    txtAgeOnDate.Text = dt.Rows[0]["AgeOnDate"].ToString();
                }
                if (dt.Rows[0]["ChequeBounceCharges"].ToString() != null && dt.Rows[0]["ChequeBounceCharges"].ToString() != "")
                {
                    txtChequeBounceCharge.Text = dt.Rows[0]["ChequeBounceCharges"].ToString();
                }
                if (dt.Rows[0]["FeeRptStartNo"].ToString() != null && dt.Rows[0]["FeeRptStartNo"].ToString() != "")
                {
                    txtFeeReceiptStart.Text = dt.Rows[0]["FeeRptStartNo"].ToString();
                }
                if (dt.Rows[0]["FyEndDate"].ToString() != null && dt.Rows[0]["FyEndDate"].ToString() != "")
                {
                    txtFinancialEnd.Text = dt.Rows[0]["FyEndDate"].ToString();
                }
                if (dt.Rows[0]["FyStartDate"].ToString() != null && dt.Rows[0]["FyStartDate"].ToString() != "")
                {
                    txtFinancialStart.Text = dt.Rows[0]["FyStartDate"].ToString();
                }
                // The box is checked only when the text is exactly "1"; 0, NULL or any other value
                // unchecks it.
                if (dt.Rows[0]["ReceiptDate"].ToString() == "1")
                    chkRecptDate.Checked = true;
                else
                    chkRecptDate.Checked = false;
                
                if (dt.Rows[0]["LateChargePerDay"].ToString() != null && dt.Rows[0]["LateChargePerDay"].ToString() != "")
                {
                    txtLateChargePerday.Text = dt.Rows[0]["LateChargePerDay"].ToString();
                }
                if (dt.Rows[0]["GetadmissiDay"].ToString() != null && dt.Rows[0]["GetadmissiDay"].ToString() != "")
                {
                    txtGetadmissiDay.Text = dt.Rows[0]["GetadmissiDay"].ToString();
                }
                if (dt.Rows[0]["SavefeemaxDate"].ToString() != null && dt.Rows[0]["SavefeemaxDate"].ToString() != "")
                {
                    txtSavefeemaxDate.Text = dt.Rows[0]["SavefeemaxDate"].ToString();
                }
                if (dt.Rows[0]["ReadmitCharge"].ToString() != null && dt.Rows[0]["ReadmitCharge"].ToString() != "")
                {
                    txtReadmitCharge.Text = dt.Rows[0]["ReadmitCharge"].ToString();
                }

                // lblBranchID gets the record's ID here, and CheckAddress reads it later.
                if (dt.Rows[0]["ID"].ToString() != null && dt.Rows[0]["ID"].ToString() != "")
                {
                    lblBranchID.Text = dt.Rows[0]["ID"].ToString();
                }

                // Dropdowns are matched on item text, and the first matching index wins. With no
                // match the selection stays as it was. For example, a stored AttendencePerday of
                // "2" selects the first item whose text is "2".
                for (int i = 0; i < ddlAttendencePerday.Items.Count; i++)
                {

                    if (ddlAttendencePerday.Items[i].Text.ToString() == dt.Rows[0]["AttendencePerday"].ToString())
                    {
                        ddlAttendencePerday.SelectedIndex = i;
                        break;
                    }
                }
                for (int i = 0; i < ddlLateChargeType.Items.Count; i++)
                {
                    if (ddlLateChargeType.Items[i].Text.ToString() == dt.Rows[0]["LateChargeType"].ToString())
                    {
                        ddlLateChargeType.SelectedIndex = i;
                        break;
                    }
                }
                for (int i = 0; i < DDLRCVPP.Items.Count; i++)
                {

                    if (DDLRCVPP.Items[i].Text.ToString() == dt.Rows[0]["rcvpp"].ToString())
                    {
                        DDLRCVPP.SelectedIndex = i;
                        break;
                    }
                }

                // The month dropdown is matched by value instead, because the save handlers send
                // the month ID rather than its name.
                for (int i = 0; i < ddlOnlineClassFeeMonth.Items.Count; i++)
                {
                    if (ddlOnlineClassFeeMonth.Items[i].Value == dt.Rows[0]["OnlineClassFeeMonthId"].ToString())
                    {
                        ddlOnlineClassFeeMonth.SelectedIndex = i;
                        break;
                    }

                }

                

                for (int i = 0; i < ddlonlinepayment.Items.Count; i++)
                {

                    if (ddlonlinepayment.Items[i].Text.ToString() == dt.Rows[0]["onlinefee"].ToString())
                    {
                        ddlonlinepayment.SelectedIndex = i;
                        break;
                    }
                }
                for (int i = 0; i < ddlLastYearFee.Items.Count; i++)
                {

                    if (ddlLastYearFee.Items[i].Text.ToString() == dt.Rows[0]["AllowLastYearFee"].ToString())
                    {
                        ddlLastYearFee.SelectedIndex = i;
                        break;
                    }
                }
                for (int i = 0; i < ddlprevpayment.Items.Count; i++)
                {
                    if (ddlprevpayment.Items[i].Text.ToString() == dt.Rows[0]["prevpayment"].ToString())
                    {
                        ddlprevpayment.SelectedIndex = i;
                        break;
                    }
                }
                for (int i = 0; i < ddlTransportType.Items.Count; i++)
                {

                    if (ddlTransportType.Items[i].Text.ToString() == dt.Rows[0]["TransportType"].ToString())
                    {
                        ddlTransportType.SelectedIndex = i;
                        break;
                    }
                }
                // The stored value matches the 1 to 27 items added in Page_Load, whose text equals
                // their value, so "5" selects the item at index 5 there.
                for (int i = 0; i < ddlLateChargeStart.Items.Count; i++)
                {
                    if (ddlLateChargeStart.Items[i].Text.ToString() == dt.Rows[0]["LateChargeStartFrom"].ToString())
                    {
                        ddlLateChargeStart.SelectedIndex = i;
                        break;
                    }
                }

                // The price boxes are filled and enabled only for RS. For any other type their
                // text is left unchanged and they are disabled, matching the toggle in
                // ddlTransportType_SelectedIndexChanged.
                if (dt.Rows[0]["TransportType"].ToString() == "RS")
                {
                    txtTransportFixedBothPrice.Text = dt.Rows[0]["TptFixedPrice"].ToString();
                    txtTransportFixedDropPrice.Text = dt.Rows[0]["TptFixedPriceD"].ToString();
                    txtTransportFixedPickPrice.Text = dt.Rows[0]["TptFixedPriceP"].ToString();
                    lblTransportFixedBothPrice.Enabled = true;
                    lblTransportFixedDropPrice.Enabled = true;
                    txtTransportFixedBothPrice.Enabled = true;
                    txtTransportFixedDropPrice.Enabled = true;
                    txtTransportFixedPickPrice.Enabled = true;
                }
                else
                {
                    lblTransportFixedBothPrice.Enabled = false;
                    lblTransportFixedDropPrice.Enabled = false;
                    txtTransportFixedBothPrice.Enabled = false;
                    txtTransportFixedDropPrice.Enabled = false;
                    txtTransportFixedPickPrice.Enabled = false;
                }
                if (dt.Rows[0]["FullName"].ToString() != null && dt.Rows[0]["FullName"].ToString() != "")
                {
                    // The loaded name also goes into lblshowBranchName, which is what lets the
                    // print section save for this branch.
                    txtFullName.Text = lblshowBranchName.Text = dt.Rows[0]["FullName"].ToString();
                }
                if (dt.Rows[0]["ShortCode"].ToString() != null && dt.Rows[0]["ShortCode"].ToString() != "")
                {
                    txtShortCode.Text = dt.Rows[0]["ShortCode"].ToString();
                }
                if (dt.Rows[0]["OrderID"].ToString() != null && dt.Rows[0]["OrderID"].ToString() != "")
                {
                    txtOrder.Text = dt.Rows[0]["OrderID"].ToString();
                }
                if (dt.Rows[0]["HeaderName"].ToString() != null && dt.Rows[0]["HeaderName"].ToString() != "")
                {
                    txtHeaderName.Text = dt.Rows[0]["HeaderName"].ToString();
                }
                if (dt.Rows[0]["Address1"].ToString() != null && dt.Rows[0]["Address1"].ToString() != "")
                {
                    txtAddress1.Text = dt.Rows[0]["Address1"].ToString();
                }
                if (dt.Rows[0]["Address2"].ToString() != null && dt.Rows[0]["Address2"].ToString() != "")
                {
                    txtAddress2.Text = dt.Rows[0]["Address2"].ToString();
                }
                if (dt.Rows[0]["Address3"].ToString() != null && dt.Rows[0]["Address3"].ToString() != "")
                {
                    txtAddress3.Text = dt.Rows[0]["Address3"].ToString();
                }
                if (dt.Rows[0]["Email"].ToString() != null && dt.Rows[0]["Email"].ToString() != "")
                {
                    txtEmail.Text = dt.Rows[0]["Email"].ToString();
                }
                if (dt.Rows[0]["ContactNos"].ToString() != null && dt.Rows[0]["ContactNos"].ToString() != "")
                {
                    txtContact.Text = dt.Rows[0]["ContactNos"].ToString();
                }
                if (dt.Rows[0]["WebSite"].ToString() != null && dt.Rows[0]["WebSite"].ToString() != "")
                {
                    txtWebsite.Text = dt.Rows[0]["WebSite"].ToString();
                }
                if (dt.Rows[0]["AccountNo"].ToString() != null && dt.Rows[0]["AccountNo"].ToString() != "")
                {
                    txtAccountNo.Text = dt.Rows[0]["AccountNo"].ToString();
                }
                if (dt.Rows[0]["BranchAddress"].ToString() != null && dt.Rows[0]["BranchAddress"].ToString() != "")
                {
                    txtBranchAdd.Text = dt.Rows[0]["BranchAddress"].ToString();
                }
                if (dt.Rows[0]["BankID"].ToString() != null && dt.Rows[0]["BankID"].ToString() != "")
                {
                    // Setting SelectedValue to a value that is not in the list throws
                    // ArgumentOutOfRangeException. The catch turns that into a message and ends
                    // the load before the later fields.
                    ddlBankID.SelectedValue = dt.Rows[0]["BankID"].ToString();
                }
                if (dt.Rows[0]["TransportFeeType"].ToString() != null && dt.Rows[0]["TransportFeeType"].ToString() != "")
                {
                    ddltranfeetype.SelectedValue = dt.Rows[0]["TransportFeeType"].ToString();
                }
                if (dt.Rows[0]["FeeType"].ToString() != null && dt.Rows[0]["FeeType"].ToString() != "")
                {
                    ddlFeeType.SelectedValue = dt.Rows[0]["FeeType"].ToString();
                }
                if (dt.Rows[0]["Paygroup"].ToString() != null && dt.Rows[0]["Paygroup"].ToString() != "")
                {
                    ddlPayGroup.SelectedValue = dt.Rows[0]["Paygroup"].ToString();
                }
                for (int i = 0; i < ddlBranchType.Items.Count; i++)
                {

                    if (ddlBranchType.Items[i].Text.ToString() == dt.Rows[0]["BranchType"].ToString())
                    {
                        ddlBranchType.SelectedIndex = i;
                        break;
                    }
                }
                for (int i = 0; i < ddlType.Items.Count; i++)
                {
                    if (ddlType.Items[i].Text.ToString() == dt.Rows[0]["Type"].ToString())
                    {
                        ddlType.SelectedIndex = i;
                        break;
                    }
                }

                // Stored images are shown inline as base64 data URIs. A NULL column leaves
                // whatever image was shown before.
                if (dt.Rows[0]["Logo"] != System.DBNull.Value)
                {
                    Byte[] imgsrc = (Byte[])dt.Rows[0]["Logo"];
                    imgBranchLogo.ImageUrl = "data:image/png;base64," + Convert.ToBase64String(imgsrc);
                }
                if (dt.Rows[0]["Signature"] != System.DBNull.Value)
                {
                    Byte[] imgsign = (Byte[])dt.Rows[0]["Signature"];
                    imgSign.ImageUrl = "data:image/png;base64," + Convert.ToBase64String(imgsign);
                }
            }
            // These run even when no row came back, so an ID with no record still puts the form in
            // Update mode. On a completed load the print button is set back to "Save".
            btnBranchPrintSave.Text = "Save";
            btnSaveBranch.Text = "Update";
            obj = null;
            htParam = null;
            dt = null;

        }
        catch (Exception ex)
        {
            lblmsg.Text = ex.Message;
        }

    }
    /// <summary>
    /// Enables the three fixed price boxes and their two labels only for RS, and disables them
    /// otherwise. Both message labels are hidden so an earlier popup does not show again on this
    /// postback.
    /// </summary>
    protected void ddlTransportType_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblmsg.Style.Add("display", "none");
        lblBranchPrintMsg.Style.Add("display", "none");
        if (ddlTransportType.SelectedItem.Text == "RS")
        {
            lblTransportFixedBothPrice.Enabled = true;
            lblTransportFixedDropPrice.Enabled = true;
            txtTransportFixedBothPrice.Enabled = true;
            txtTransportFixedDropPrice.Enabled = true;
            txtTransportFixedPickPrice.Enabled = true;



        }
        else
        {
            lblTransportFixedBothPrice.Enabled = false;
            lblTransportFixedDropPrice.Enabled = false;
            txtTransportFixedBothPrice.Enabled = false;
            txtTransportFixedDropPrice.Enabled = false;
            txtTransportFixedPickPrice.Enabled = false;
        }
    }

    /// <summary>
    /// Empties the branch form and the print section for a new entry. SelectedIndex -1 clears the
    /// selection, so each dropdown falls back to its first item. Website, branch address, pay
    /// group, txtSavefeemaxDate, txtGetadmissiDay, the receipt-date checkbox, the logo image and
    /// the button texts are left as they are, so callers reset what they need. Emptying
    /// lblshowBranchName means print details can't be saved until a branch is saved or loaded
    /// again.
    /// </summary>
    private void Clear()
    {
        txtFinancialStart.Text = string.Empty;
        txtFinancialEnd.Text = string.Empty;
        txtAgeOnDate.Text = string.Empty;
        ddlLateChargeType.SelectedIndex = -1;
        ddlLateChargeStart.SelectedIndex = -1;
        ddlBranchType.SelectedIndex = -1;
        ddlType.SelectedIndex = -1;
        txtHeaderName.Text = string.Empty;
        txtAddress1.Text = string.Empty;
        txtAddress2.Text = string.Empty;
        txtAddress3.Text = string.Empty;
        txtShortCode.Text = string.Empty;
        txtFullName.Text = string.Empty;
        txtEmail.Text = string.Empty;
        txtContact.Text = string.Empty;
        txtAccountNo.Text = string.Empty;
        txtReadmitCharge.Text = string.Empty;
        txtAddmissionStart.Text = string.Empty;
        txtLateChargePerday.Text = string.Empty;
        txtChequeBounceCharge.Text = string.Empty;
        txtFeeReceiptStart.Text = string.Empty;
        ddlBankID.SelectedIndex = -1;
        ddlAttendencePerday.SelectedIndex = -1;
        ddlTransportType.SelectedIndex = -1;
        lblshowBranchName.Text = string.Empty;
        lblshowBranchName.Style.Add("display", "none");
        lblTransportFixedBothPrice.Enabled = false;
        lblTransportFixedDropPrice.Enabled = false;
        txtTransportFixedBothPrice.Enabled = false;
        txtTransportFixedDropPrice.Enabled = false;
        txtTransportFixedPickPrice.Enabled = false;
     // The signature goes back to its placeholder image; the logo does not.
     imgSign.ImageUrl = "../img/Signature-logo.png";

    }
    /// <summary>
    /// Resets only the print section: type, header, address lines and the signature placeholder.
    /// The branch fields and ViewState["ID"] stay, so print details can be entered again for the
    /// same branch.
    /// </summary>
    private void ClearReset()
    {
        ddlType.SelectedIndex = -1;
        txtHeaderName.Text = string.Empty;
        txtAddress1.Text = string.Empty;
        txtAddress2.Text = string.Empty;
        txtAddress3.Text = string.Empty;
        imgSign.ImageUrl = "../img/Signature-logo.png";
    }
   
    /// <summary>
    /// Clears the print section, re-enables the type dropdown and returns its save button to
    /// "Save". It then registers the tab script again, so the client function receives the hidden
    /// tab value after this postback.
    /// </summary>
    protected void btnBranchPrintReset_Click(object sender, EventArgs e)
    {
        lblmsg.Style.Add("display", "none");
        lblBranchPrintMsg.Style.Add("display", "none");
        ClearReset();
        ddlType.Enabled = true;
        btnBranchPrintSave.Text = "Save";
        lblBranchPrintMsg.Text = string.Empty;
        lblBranchPrintMsg.Text = string.Empty;
        lblBranchPrintMsg.Style.Add("display", "none");
        ScriptManager.RegisterStartupScript(this, this.GetType(), "function", "OnClickLbrad('" + HttpUtility.JavaScriptStringEncode(txtTabHidden.Text) + "');", true);
    }
    /// <summary>
    /// Clears the form and returns the branch save button to "Save", so the next save inserts.
    /// ViewState["ID"] is kept, so AddNewFY still points at the last branch.
    /// </summary>
    protected void btnResetBranch_Click(object sender, EventArgs e)
    {
        lblmsg.Style.Add("display", "none");
        lblBranchPrintMsg.Style.Add("display", "none");
        Clear();
        btnSaveBranch.Text = "Save";
        lblmsg.Style.Add("display", "none");
        ScriptManager.RegisterStartupScript(this, this.GetType(), "function", "OnClickLbrad('" + HttpUtility.JavaScriptStringEncode(txtTabHidden.Text) + "');", true);
    }
    /// <summary>
    /// Keeps the popup open and clears the form and message labels. The save buttons keep their
    /// text, so the save mode stays whatever was last set.
    /// </summary>
    protected void btnBackBranch_Click(object sender, EventArgs e)
    {
        light.Style.Add("display", "block");
        fade.Style.Add("display", "block");
        Clear();
        lblMsgSearch.Text = string.Empty;
        lblmsg.Text = string.Empty;
        lblMsgSearch.Style.Add("display", "none");
        lblmsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Works like the back button, but also re-enables the type dropdown and hides the print
    /// message instead of the branch message.
    /// </summary>
    protected void btnBranchPrintClose_Click(object sender, EventArgs e)
    {
        ddlType.Enabled = true;
        light.Style.Add("display", "block");
        fade.Style.Add("display", "block");
        Clear();
        lblMsgSearch.Text = string.Empty;
        lblMsgSearch.Style.Add("display", "none");
        lblBranchPrintMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Hides the popup panels and clears both the branch form and the print section.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        Clear();
        ClearReset();
    }
    /// <summary>
    /// Changing the print type reloads that type's details. The signature is set to the placeholder
    /// first because CheckAddress sets the image only when a stored signature exists; without this
    /// step the previous type's signature would stay.
    /// </summary>
    protected void ddlType_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblmsg.Style.Add("display", "none");
        lblBranchPrintMsg.Style.Add("display","none");
        imgSign.ImageUrl = "../img/Signature-logo.png";
        CheckAddress();
        ScriptManager.RegisterStartupScript(this, this.GetType(), "function", "OnClickLbrad('" + HttpUtility.JavaScriptStringEncode(txtTabHidden.Text) + "');", true);
    }
    /// <summary>
    /// Adds settings for another financial year to the current branch (ViewState["ID"]) from the
    /// values now in the form, passing the session FY as LFY. The popup stays open, and the print
    /// section is cleared before the permission check. A result of 0 or less shows the "This FY
    /// Already Insert" popup, and a conversion error in the charge boxes lands in the catch.
    /// </summary>
    protected void btnAddNewFY_Click(object sender, EventArgs e)
    {
        light.Style.Add("display", "block");
        fade.Style.Add("display", "block");
        ClearReset();
        try
        {
        if (ViewState["UADD"].ToString() == "True")
        {
            lblmsg.Style.Add("display", "Block");
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable htParam = new Hashtable();
            // ViewState["ID"] is sent unconverted; it holds the branch last loaded or inserted.
            htParam.Add("BranchID", ViewState["ID"]);
            htParam.Add("FyStartDate", txtFinancialStart.Text.Trim());
            htParam.Add("FyEndDate", txtFinancialEnd.Text.Trim());
            htParam.Add("LateChargeType", ddlLateChargeType.SelectedItem.Text);
            htParam.Add("LFY", Session["FY"]);
            htParam.Add("AttendencePerday", ddlAttendencePerday.SelectedItem.Text);
            // TransportFeeType goes by value, as in the update.
            htParam.Add("TransportFeeType", ddltranfeetype.SelectedValue);
            htParam.Add("TransportType", ddlTransportType.SelectedItem.Text);
            if (ddlTransportType.SelectedItem.Text == "RS")
            {
                htParam.Add("TptFixedPrice", txtTransportFixedBothPrice.Text);
                htParam.Add("TptFixedPriceP", txtTransportFixedPickPrice.Text);
                htParam.Add("TptFixedPriceD", txtTransportFixedDropPrice.Text);
            }
            else
            {
                htParam.Add("TptFixedPrice", Convert.ToInt32(0));
                htParam.Add("TptFixedPriceP", Convert.ToInt32(0));
                htParam.Add("TptFixedPriceD", Convert.ToInt32(0));
            }
            htParam.Add("LateChargeStartFrom", ddlLateChargeStart.SelectedValue.ToString());
            htParam.Add("AdmissionStartNo", txtAddmissionStart.Text);
            htParam.Add("ReadmitCharge", Convert.ToInt32(txtReadmitCharge.Text));
            htParam.Add("FeeRptStartNo", Convert.ToInt32(txtFeeReceiptStart.Text));
            htParam.Add("AgeOnDate", txtAgeOnDate.Text.Trim());
            htParam.Add("LateChargePerDay", Convert.ToInt32(txtLateChargePerday.Text));
            htParam.Add("ChequeBounceCharges", Convert.ToInt32(txtChequeBounceCharge.Text));
            if (chkRecptDate.Checked)
                htParam.Add("ReceiptDate", 1);
            else
                htParam.Add("ReceiptDate", 0);
            // Under this Identity only the dates, charges, transport and attendance settings
            // listed above are sent, with no name, contact, bank or logo fields.
            htParam.Add("Identity", "AddNewFY");
            int retval = obj.GetExecuteQuery("USP_mstBranchFYSetting", htParam);
            // A result above 0 counts as success.
            if (retval > 0)
            {
                lblmsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            else
            {
                lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>This FY Already Insert</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            obj = null;
            htParam = null;
        }
        else
        {
            lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        }
        catch (Exception ex)
        {
            lblmsg.ForeColor = Color.Red;
            lblmsg.Text = ex.Message;
        }
    }
    protected void btnpermission_Click(object sender, EventArgs e)
    {
        
    }

}
