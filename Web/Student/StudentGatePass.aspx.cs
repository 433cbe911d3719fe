/*
 * Lists, creates, edits, deletes and prints gate-pass style records of several kinds (gate pass,
 * request, complaint, notice, achievement). The kind comes from the "value" query string and is
 * kept in ViewState and the page labels. Every data call goes through SmsServicesClient with a
 * Hashtable of named parameters, and its "Identity" entry picks the operation inside the stored
 * procedure. Page_Load checks the session, fills the permission flags in ViewState and binds the
 * first grid page, and later postback handlers read those flags before acting. Choosing a student
 * fills the labels that Save and Update require, and a successful insert then calls SendSMS and
 * SentEmail. Paging state is kept in ViewState as PageNumber and CountRecord.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using WebService;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Net.NetworkInformation;
using System.Net.Mail;

public partial class Student_StudentGatePass : System.Web.UI.Page
{
    /// <summary>
    /// Filled by GetAPI or GetAPIEmail during the same request. Instance fields are rebuilt on
    /// every request, so SendSMS must call GetAPI before it reads this value for the SMS URL.
    /// </summary>
    private String CountryCode = string.Empty;
    /// <summary>
    /// Set only inside the first-load branch of Page_Load. On postbacks this field is not restored,
    /// and the kind can only be read from ViewState["TableName"] or from lblPageName and
    /// lblShowPageName.
    /// </summary>
    private string TableName;
    /// <summary>
    /// Holds the last gateway response that SendSMS opened. It is closed at once, and the response
    /// body is never read.
    /// </summary>
    private HttpWebResponse myResp;
    private string StuName;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, before the session check, so ViewState["MacAddress"] is always
        // set before SaveAllSMS could read it.
        GetMacAddress();
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                this.ViewState["PageNumber"] = 1;
                // QueryString lookups ignore case, so "Value" and "value" read the same key. When
                // the key is missing, TableName stays null, the labels stay empty, and the grid is
                // bound with an empty kind.
                if (Request.QueryString["Value"] != null)
                {
                    this.ViewState["TableName"] = Request.QueryString["value"];
                    TableName = Convert.ToString(this.ViewState["TableName"]);
                    // The labels get the HTML-encoded kind. The later comparisons against plain
                    // upper-case words such as "GATEPASS" still match, because those words contain
                    // no characters that encoding changes.
                    lblPageName.Text = HttpUtility.HtmlEncode(TableName);
                    lblShowPageName.Text = HttpUtility.HtmlEncode(TableName);
                }
                // Admins get every permission flag set to "True" without a database lookup. Every
                // permission check elsewhere compares against the exact string "True".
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
                    // CheckPermission reads TableName, so it must run after TableName is set
                    // above. When the lookup finds no rows or fails, it leaves every flag at
                    // "False", so UVIEW is then "False" and the denial popup is shown.
                    CheckPermission();
                    if (this.ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        BindGrdShowAllGatePassStudent();
                    }
                    else
                    {
                        // The denial popup is raw HTML assigned to a label, which the page shows
                        // in place of the content.
                        lblContentMessage.Text = "<div class='overlay1'>" +
                                   "<div id='fadeandscale_Error1' class='well'>" +
                                   "<h4>Permission Denied...You can't see the Page!</h4>" +
                                   "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                                   "</div></div>";
                    }
                }
                // Hides the form fields that do not apply to the current kind. It runs only on the
                // first request, and the visibility it sets is kept across postbacks until a
                // handler changes it.
                labelshowhide();
            }
        }
        else
        {
            // Passing true for endResponse stops the page at once, so no handler runs without a
            // session.
            Response.Redirect("~/Login.aspx", true);
        }
    }
    /// <summary>
    /// Loads the add, delete, edit, print and view flags for a non-admin user from USP_login. The
    /// menu name sent depends on the kind, and the menu-level rights are copied as strings into
    /// ViewState.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable obj_ht = new Hashtable();
            DataTable dt = new DataTable();
            obj_ht.Add("Identity", "CheckPermission");
            obj_ht.Add("UserName", Session["UserName"]);
            obj_ht.Add("Password", Session["Password"]);
            // REQUEST and NOTICE have their own menu entries. Every other kind, including
            // GATEPASS, COMPLAINT, ACHIEVEMENT and a null TableName, is checked against the
            // "Student GatePass" menu.
            if (TableName == "REQUEST")
            {
                obj_ht.Add("MenuName", "Parent's Request");
            }
            else if (TableName == "NOTICE")
            {
                obj_ht.Add("MenuName", "Notice");
            }
            else
            {

                obj_ht.Add("MenuName", "Student GatePass");
            }
            dt = obj.GetTable("USP_login", obj_ht);
            if (dt.Rows.Count > 0)
            {
                // Only the first returned row is used. Its values are stored as text, so the row
                // must hold "True" for a permission to count as granted.
                this.ViewState["UADD"] = dt.Rows[0]["UADD"].ToString();
                this.ViewState["UDELETE"] = dt.Rows[0]["UDELETE"].ToString();
                this.ViewState["UEDIT"] = dt.Rows[0]["UEDIT"].ToString();
                this.ViewState["UPRINT"] = dt.Rows[0]["UPRINT"].ToString();
                this.ViewState["UVIEW"] = dt.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                this.ViewState["UADD"] = "False";
                this.ViewState["UDELETE"] = "False";
                this.ViewState["UEDIT"] = "False";
                this.ViewState["UPRINT"] = "False";
                this.ViewState["UVIEW"] = "False";
            }
            obj = null;
            obj_ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            // Any failure, such as a service error or a missing column, denies every permission
            // instead of leaving the flags unset.
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblErrormsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Adjusts field visibility and captions for each kind. The branches are checked in sequence,
    /// and an unknown kind falls through all of them, leaving every field visible.
    /// </summary>
    private void labelshowhide()
    {
        // A gate pass needs an out time, a receiver and an authorizer, but no status or subject.
        if (TableName == "GATEPASS")
        {
            lblStatus.Visible = false;
            ddlStatus.Visible = false;
            lblSubject.Visible = false;
            txtSubject.Visible = false;
        }
        if (TableName == "REQUEST" || TableName == "COMPLAINT")
        {
            lblOutTime.Visible = false;
            txtOutTime.Visible = false;
            lblStatus.Visible = false;
            ddlStatus.Visible = false;
            lblAuthPerson.Visible = false;
            txtAuthPerson.Visible = false;
            // REQUEST and COMPLAINT share one form and differ only in the caption of the receiver
            // field.
            if (TableName == "REQUEST")
            {
                lblreceiverPerson.Text = "Request By";
            }
            if (TableName == "COMPLAINT")
            {
                lblreceiverPerson.Text = "Complaint By";
            }
            // This caption changes while the field is hidden. RowCommand shows the field again
            // when a REQUEST or COMPLAINT record is opened for editing.
            lblAuthPerson.Text = "Action Taken";
        }
        // Notices and achievements concern only the student, so every receiver and authorizer
        // field is hidden.
        if (TableName == "NOTICE" || TableName == "ACHIEVEMENT")
        {
            lblOutTime.Visible = false;
            txtOutTime.Visible = false;
            lblStatus.Visible = false;
            ddlStatus.Visible = false;
            lblAuthPerson.Visible = false;
            txtAuthPerson.Visible = false;
            lblreceiverPerson.Visible = false;
            txtreceiverPerson.Visible = false;
            lblReceiverMobileNo.Visible = false;
            txtReceiverMobileNo.Visible = false;
        }
    }
    /// <summary>
    /// Binds one page of records for the current kind and the current financial year. The stored
    /// procedure returns the rows together with a "count" column holding the total number of
    /// matches, and imgNext and btnGo use that total for paging.
    /// </summary>
    private void BindGrdShowAllGatePassStudent()
    {
        try
        {
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable obj_ht = new Hashtable();
            DataTable dt = new DataTable();
            obj_ht.Add("FY", Session["FY"]);
            // The stored procedure knows gate passes as "SGATEPASS", while every other kind is
            // passed on exactly as the label shows it. GetData uses the same mapping.
            if (lblPageName.Text == "GATEPASS")
            {
                obj_ht.Add("GPRCANType", "SGATEPASS");
            }
            else
            {
                obj_ht.Add("GPRCANType", lblPageName.Text);
            }

            // A typed page number takes priority over the one kept in ViewState. For example, "3"
            // in the box loads page 3, and an empty box or "0" falls back to
            // ViewState["PageNumber"]. Text that is not a number makes Convert.ToInt32 throw, and
            // the empty catch then leaves the grid unchanged.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                obj_ht.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                obj_ht.Add("PageNumber", Convert.ToInt32(this.ViewState["PageNumber"]));
            }
            // The search key is added only when text was entered, so without it the procedure
            // returns every record of the kind.
            if (txtSearchStudentName.Text != null && txtSearchStudentName.Text != string.Empty && txtSearchStudentName.Text != "")
            {
                obj_ht.Add("search", txtSearchStudentName.Text.Trim());
            }
            obj_ht.Add("Identity", "GridBind");
            dt = obj.GetTable("USP_tblStudentGatePass", obj_ht);
            if (dt.Rows.Count > 0)
            {
                grdShowAllGatePassStudent.DataSource = dt;
                grdShowAllGatePassStudent.DataBind();
                // Every row carries the same total, so the first row is enough to read it.
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                this.ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                // Binding the empty table clears the old rows from the grid, and a count of 0
                // makes both imgNext and btnGo refuse to move.
                grdShowAllGatePassStudent.DataSource = dt;
                grdShowAllGatePassStudent.DataBind();
                lblRecordCount.Text = "0";
                this.ViewState["CountRecord"] = 0;
            }
            obj = null;
            obj_ht = null;
            dt = null;
        }
        catch (Exception ex)
        {

        }
    }
    /// <summary>
    /// Looks up a student by the typed admission number and fills the student labels. It also
    /// stores the SMS alert number and the push token list that SendSMS uses after a save. An empty
    /// box does nothing.
    /// </summary>
    protected void ImgbtnSearchAdmission_Click(Object sender, ImageClickEventArgs e)
    {
        try
        {
            if (txtSearchAdmission.Text != null && txtSearchAdmission.Text != string.Empty && txtSearchAdmission.Text != "")
            {
                SmsServicesClient obj = new SmsServicesClient();
                Hashtable obj_ht = new Hashtable();
                DataTable dt = new DataTable();
                obj_ht.Add("FY", Session["FY"]);
                obj_ht.Add("AdmissionNo ", txtSearchAdmission.Text.Trim());
                obj_ht.Add("Identity", "SearchAddmission");
                dt = obj.GetTable("USP_SearchAdmission", obj_ht);
                if (dt.Rows.Count > 0)
                {
                    lblStuName.Text = dt.Rows[0]["StudentName"].ToString();
                    lblStuClass.Text = dt.Rows[0]["Class"].ToString();
                    lblStuSection.Text = dt.Rows[0]["Section"].ToString();
                    lblStuStream.Text = dt.Rows[0]["Stream"].ToString();
                    lblAdmissionID.Text = dt.Rows[0]["ID"].ToString();
                    lblMobileNo.Text = dt.Rows[0]["ContactNo"].ToString();
                    // This value is later passed to SendSMS as the mobile number to message.
                    this.ViewState["smsalert"] = dt.Rows[0]["SMSALERT"].ToString();
                    // The value may hold several comma-separated push tokens. SendSMS splits it
                    // and sends one notification per token.
                    lblTokenID.Value = dt.Rows[0]["tokenID"].ToString();
                    lblShowMsg.Style.Add("display", "none");
                }
                else
                {
                    lblShowMsg.Text = "<div class='overlay1'>" +
                                  "<div id='fadeandscale_Error' class='well'>" +
                                  "<h4>Record Not Exists !!</h4>" +
                                  "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                                  "</div></div>";
                    // Clearing these four labels blocks Save and Update, which both require all of
                    // them to be non-empty. lblAdmissionID keeps its earlier value.
                    lblStuName.Text = string.Empty;
                    lblStuClass.Text = string.Empty;
                    lblStuSection.Text = string.Empty;
                    lblStuStream.Text = string.Empty;
                }
                obj = null;
                obj_ht = null;
                dt = null;
            }
        }
        catch (Exception ex) { lblShowMsg.Text = ex.Message; }
    }
    /// <summary>
    /// A single button handles both insert and update. Its text, "Save" or "Update", is set by
    /// btnAddnew, btnReset and GetData, and decides the branch. Each branch also needs its own
    /// permission flag, and every other case shows the denial popup.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblShowMsg.Style.Add("display", "Block");
        try
        {
            if (btnSave.Text == "Save" && this.ViewState["UADD"].ToString() == "True")
            {
                // When no student is loaded, nothing is saved and no message is shown.
                if (lblStuName.Text != "" && lblStuClass.Text != "" && lblStuSection.Text != "" && lblStuStream.Text != "")
                {
                    SmsServicesClient obj = new SmsServicesClient();
                    Hashtable obj_ht = new Hashtable();

                    obj_ht.Add("FY", Session["FY"]);
                    obj_ht.Add("UserID", Session["UserID"]);
                    obj_ht.Add("Date", txtDate.Text);
                    // Only one of the three kind branches below can match, because the label and
                    // ViewState["TableName"] come from the same query value. This keeps each key
                    // added once, which matters because Hashtable.Add throws on a duplicate key.
                    if (lblShowPageName.Text == "GATEPASS")
                    {
                        obj_ht.Add("Outtime", txtOutTime.Text);
                        obj_ht.Add("MobileNo", txtReceiverMobileNo.Text);
                        obj_ht.Add("GPRCANType", "SGATEPASS");
                    }
                    obj_ht.Add("PersonName", txtreceiverPerson.Text);
                    // Requests and complaints store the receiver's typed mobile number. Notices
                    // and achievements below store the student's contact number instead.
                    if (this.ViewState["TableName"].ToString() == "REQUEST" || this.ViewState["TableName"].ToString() == "COMPLAINT")
                    {
                        obj_ht.Add("MobileNo", txtReceiverMobileNo.Text);
                        obj_ht.Add("GPRCANType", lblPageName.Text);

                        obj_ht.Add("Subject", txtSubject.Text);
                    }

                    if (this.ViewState["TableName"].ToString() == "NOTICE" || this.ViewState["TableName"].ToString() == "ACHIEVEMENT")
                    {
                        obj_ht.Add("MobileNo", lblMobileNo.Text);
                        obj_ht.Add("Subject", txtSubject.Text);
                        obj_ht.Add("GPRCANType", lblPageName.Text);
                    }

                    obj_ht.Add("Description", txtReason.Text);
                    obj_ht.Add("AdmissionID", Convert.ToInt32(lblAdmissionID.Text));
                    obj_ht.Add("AuthorizedPersonNActionTaken", txtAuthPerson.Text);
                    // ACHIEVEMENT and GATEPASS send no status. For REQUEST, COMPLAINT and NOTICE
                    // the selected item's text is sent, while Update sends the selected value.
                    if (this.ViewState["TableName"].ToString() == "REQUEST" || this.ViewState["TableName"].ToString() == "COMPLAINT" || this.ViewState["TableName"].ToString() == "NOTICE")
                    {
                        obj_ht.Add("RCStatus", ddlStatus.SelectedItem.Text);
                    }
                    FileUpload fu = StudentPic;
                    byte[] imgbyte = null;
                    if (fu.HasFile && fu.PostedFile != null)
                    {
                        HttpPostedFile File = StudentPic.PostedFile;
                        int imagelength = StudentPic.PostedFile.ContentLength;
                        // The size is the byte count divided by 1024 and rounded to two places.
                        // For example, 256,000 bytes gives 250.00 and passes, and 256,100 bytes
                        // gives 250.10 and is rejected.
                        decimal Kilobytes = Math.Round(((decimal)StudentPic.PostedFile.ContentLength / 1024), 2);
                        if (Kilobytes > 250)
                        {
                            lblShowMsg.Text = "<div class='overlay1'>" +
                                "<div id='fadeandscale_Error' class='well'>" +
                                "<h4>File size must not exceed 250 KB.</h4>" +
                                "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                                "</div></div>";
                            // Returning here skips the insert, so an oversized photo saves
                            // nothing.
                            return;

                        }
                        imgbyte = new byte[imagelength];
                        // The whole upload is read into a buffer sized from ContentLength and sent
                        // as the Photo parameter. When no file is chosen, the key is left out.
                        File.InputStream.Read(imgbyte, 0, imagelength);
                        obj_ht.Add("Photo", imgbyte);
                    }
                    obj_ht.Add("Identity", "Insert");
                    // GetExecuteQuery returns a number, and any value above zero is taken as
                    // success.
                    int i = obj.GetExecuteQuery("USP_tblStudentGatePass", obj_ht);
                    if (i > 0)
                    {
                        lblShowMsg.Text = "<div class='overlay1'>" +
                           "<div id='fadeandscale' class='well'>" +
                           "<h4>Record Saved Sucessfully</h4>" +
                           "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                           "</div></div>";
                        // The grid is rebound before the notifications run, so the new record
                        // shows even when messaging fails.
                        BindGrdShowAllGatePassStudent();
                        // SendSMS is async void and is not awaited. Its work runs inline until its
                        // first await, its own catch swallows its errors, and the third argument
                        // is the SMS alert number read during the student lookup.
                        SendSMS(lblAdmissionID.Text, lblStuName.Text, this.ViewState["smsalert"].ToString());
                        SentEmail(lblAdmissionID.Text, lblStuName.Text);
                    }
                    else
                    {
                        lblShowMsg.Text = "<div class='overlay1'>" +
                                          "<div id='fadeandscale_Error' class='well'>" +
                                          "<h4>Record Not Saved !!</h4>" +
                                          "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                                          "</div></div>";
                    }
                    obj = null;
                    obj_ht = null;
                }
            }
            else if (btnSave.Text == "Update" && this.ViewState["UEDIT"].ToString() == "True")
            {
                Update();
            }
            else
            {
                lblShowMsg.Text = "<div class='overlay1'>" +
                                  "<div id='fadeandscale_Error' class='well'>" +
                                  "<h4>Permission Denied...</h4>" +
                                  "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                                  "</div></div>";
            }
        }
        catch (Exception ex)
        {
            // Red text applies only to plain exception messages. The popups carry their own
            // styling.
            lblShowMsg.ForeColor = Color.Red;
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Sends the notifications that follow a new record. It fills the message template for the
    /// current kind, pushes the result to each device token, and then, when the template enables
    /// it, sends either a WhatsApp message or an SMS through URLs taken from the database. Every
    /// failure is swallowed by the empty catch.
    /// </summary>
    private async void SendSMS(String AdmnID, String StuName, String MobileNo)
    {
        try
        {
            // GetAPI must run first, because the branches below read WhatsappType, CountryCode,
            // TokenID and WhatsappAPI from ViewState, and the CountryCode field, which it fills.
            GetAPI();
            FcmService fcmService = new FcmService();
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable ht = new Hashtable();

            ht.Add("Identity", "GetDataForMessageSendingONGatepass");
            // The kind, such as "GATEPASS" or "REQUEST", selects the template. The procedure
            // returns the template and settings as the first table and, for the SMS path, the
            // student's admission number and class as the second.
            ht.Add("ShortCode", ViewState["TableName"].ToString());
            ht.Add("FY", Session["FY"]);
            ht.Add("AdmissionID", AdmnID);
            DataSet ds = obj.GetDataset("USP_mstMessageTemplate", ht);
            // When no template exists for the kind, no push, WhatsApp or SMS is sent.
            if (ds.Tables[0].Rows.Count > 0)
            {


                String AdmnNo = txtSearchAdmission.Text, Class = lblStuClass.Text;
                string message = ds.Tables[0].Rows[0]["MessageMatter"].ToString(), Url = "sgatepass";
                // The admission number and class come from the form here. The SMS path below
                // reloads them from the second result table.
                message = message.Replace("[CLASS]", Class);
                message = message.Replace("[SNAME]", StuName);
                message = message.Replace("[ADMNO]", AdmnNo);
                message = message.Replace("[GPRECIVER]", txtreceiverPerson.Text);
                message = message.Replace("[GPRECIVERMOB]", txtReceiverMobileNo.Text);
                // The reason combines subject and description with a space, for example "Leave
                // Fever". The SMS path without a template ID uses only the description.
                message = message.Replace("[REASON]", txtSubject.Text + " " + txtReason.Text);
                message = message.Replace("[DATED]", txtDate.Text + " " + txtOutTime.Text);

                // Curly braces are removed from the push text. The WhatsApp "O" mode reads them
                // from the raw template instead.
                message = message.Replace("{", "");
                message = message.Replace("}", "");
               string tokenIds = lblTokenID.Value;
                if (tokenIds != "")
                {
                    string[] s = tokenIds.Split(',');

                    foreach (var token in s)
                    {
                        // Each token gets a separate notification. Blocking on .Result makes them
                        // run one after another, and the result string is not checked.
                        string result = fcmService.SendFcmNotificationAsync(token, ViewState["TableName"].ToString(), message).Result;
                    }
                }


                // The "NewAdmSMS" column switches WhatsApp and SMS sending on or off, and any
                // value other than "Yes" stops after the push notifications.
                if (ds.Tables[0].Rows[0]["NewAdmSMS"].ToString() == "Yes")
            {
                // A WhatsappType of "T" chooses the SMS gateway. Every other value goes through
                // WhatsApp, with "N" taking the URL from settings and "O" using a client library
                // call.
                if (this.ViewState["WhatsappType"].ToString() != "T")
                {
                    string Mob = this.ViewState["CountryCode"].ToString();
                    string WhatsappType = this.ViewState["WhatsappType"].ToString();
                    string tocken = this.ViewState["TokenID"].ToString();
                    string waURL = ds.Tables[0].Rows[0]["URL"].ToString();
                    string MessageMatter = ds.Tables[0].Rows[0]["MessageMatter"].ToString();
                    if (WhatsappType == "N")
                    {
                        // For type "N", the WhatsApp endpoint comes from the BalanceURL column
                        // loaded by GetAPI, not from the template row.
                        waURL = this.ViewState["WhatsappAPI"].ToString();
                    }

                    MessageMatter = MessageMatter.Replace("[CLASS]", Class);
                    MessageMatter = MessageMatter.Replace("[SNAME]", StuName);
                    MessageMatter = MessageMatter.Replace("[ADMNO]",AdmnNo);
                    MessageMatter = MessageMatter.Replace("[GPRECIVER]", txtreceiverPerson.Text);
                    MessageMatter = MessageMatter.Replace("[GPRECIVERMOB]", txtReceiverMobileNo.Text);
                    MessageMatter = MessageMatter.Replace("[REASON]", txtSubject.Text + " " + txtReason.Text);
                    MessageMatter = MessageMatter.Replace("[DATED]", txtDate.Text + " " + txtOutTime.Text);

                    // The mobile number is parsed as Int64 before the country code is put in
                    // front, which drops leading zeros. For example, code "44" with "07700123"
                    // gives "447700123". Text that is not a number throws, and the catch swallows
                    // it.
                    waURL = waURL.Replace("[mob]", Mob + Convert.ToInt64(MobileNo));
                    // Mode "O" passes the template text unchanged, because its braces are needed
                    // later. The other modes strip brackets and braces and URL-escape the text so
                    // it fits into a query string.
                    waURL = waURL.Replace("[msg]", WhatsappType == "O" ? MessageMatter : Uri.EscapeDataString(MessageMatter.Replace("[", "").Replace("]", "").Replace("{", "").Replace("}", "")));
                    waURL = waURL.Replace("[pdf]", "");
                    waURL = waURL.Replace("[img]", "");
                    // After the known placeholders are filled, any remaining square brackets are
                    // removed, so unknown placeholders appear in the URL as bare words.
                    waURL = waURL.Replace("[", "");
                    waURL = waURL.Replace("]", "");


                        if (WhatsappType == "O")
                        {
                            WhatsappWeb w = new WhatsappWeb();
                            // Only the last brace group of the template becomes the single
                            // recipient entry. For "Dear {A}, pass for {B}" ExtractData returns
                            // ["A","B"] and "B" is sent, while a template without braces sends an
                            // empty string.
                            var indexString = ExtractData(MessageMatter);
                            string resultString = string.Empty;
                            foreach (var a in indexString)
                            {
                                resultString = a;
                            }
                            string[] recepient = { resultString };
                            // This call passes the number as stored, without the Int64 parse. Code
                            // after this await runs later, after the button handler has already
                            // returned.
                            String re = await w.SendMessageAsync(waURL, tocken.ToString(), Url.ToString().ToLower(), Mob + MobileNo.ToString(), recepient);

                        }
                        else
                        {
                            waURL = waURL.Replace("{", "");
                            waURL = waURL.Replace("}", "");
                            StringBuilder Sendparameters = new StringBuilder();


                            // The builder is filled but never read, and the request below uses
                            // waURL directly.
                            Sendparameters.AppendFormat(waURL);
                            ServicePointManager.Expect100Continue = true;
                            // These protocol settings are process-wide and affect every outgoing
                            // request the application makes, not only this one.
                            ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3 | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                            HttpWebRequest myReq = (HttpWebRequest)WebRequest.Create(waURL);
                            // A plain GET sends the message, and only success or an exception
                            // matters. Closing the response frees the connection.
                            myResp = (HttpWebResponse)myReq.GetResponse();
                            myResp.Close();
                        }



                }
                else
                {
                    // Templates without a registered template ID go to the plain gateway URL.
                    // DataRow.ToString never returns null, so only the empty-string checks decide
                    // this branch.
                    if ((ds.Tables[0].Rows[0]["peid"].ToString() == null || ds.Tables[0].Rows[0]["peid"].ToString() == "")
                        && (ds.Tables[0].Rows[0]["templateid"].ToString() == null || ds.Tables[0].Rows[0]["templateid"].ToString() == ""))
                    {
                            string url = ds.Tables[0].Rows[0]["URL"].ToString();
                            string MessageMatter = ds.Tables[0].Rows[0]["MessageMatter"].ToString();

                            AdmnNo = ds.Tables[1].Rows[0]["AdmnNo"].ToString();
                            Class = ds.Tables[1].Rows[0]["Class"].ToString();

                            MessageMatter = MessageMatter.Replace("[CLASS]", Class);
                            MessageMatter = MessageMatter.Replace("[SNAME]", StuName);
                            MessageMatter = MessageMatter.Replace("[ADMNO]", AdmnNo);
                            MessageMatter = MessageMatter.Replace("[GPRECIVER]", txtreceiverPerson.Text);
                            MessageMatter = MessageMatter.Replace("[GPRECIVERMOB]", txtReceiverMobileNo.Text);
                            MessageMatter = MessageMatter.Replace("[REASON]", txtReason.Text);
                            MessageMatter = MessageMatter.Replace("[DATED]", txtDate.Text + " " + txtOutTime.Text);

                            // This uses the CountryCode field, which GetAPI set earlier in the
                            // same request.
                            url = url.Replace("[mob]", CountryCode + Convert.ToInt64(MobileNo));
                            url = url.Replace("[msg]", Uri.EscapeDataString(MessageMatter));

                            ServicePointManager.Expect100Continue = true;
                            ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3 | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                            HttpWebRequest myReq = (HttpWebRequest)WebRequest.Create(url);
                            myResp = (HttpWebResponse)myReq.GetResponse();
                            myResp.Close();
                    }
                    else if (ds.Tables[0].Rows[0]["peid"].ToString() != null || ds.Tables[0].Rows[0]["peid"].ToString() != "")
                    {
                        if (ds.Tables[0].Rows[0]["templateid"].ToString() != null || ds.Tables[0].Rows[0]["templateid"].ToString() != "")
                        {
                            string url = ds.Tables[0].Rows[0]["URL"].ToString();
                            string MessageMatter = ds.Tables[0].Rows[0]["MessageMatter"].ToString();
                            string peid = ds.Tables[0].Rows[0]["peid"].ToString();
                            string tempid = ds.Tables[0].Rows[0]["templateid"].ToString();

                            AdmnNo = ds.Tables[1].Rows[0]["AdmnNo"].ToString();
                            Class = ds.Tables[1].Rows[0]["Class"].ToString();

                            MessageMatter = MessageMatter.Replace("[CLASS]", Class);
                            MessageMatter = MessageMatter.Replace("[SNAME]", StuName);
                            MessageMatter = MessageMatter.Replace("[ADMNO]", AdmnNo);
                            // This template form uses the [RECIVER] and [RECIVERMOB] placeholders,
                            // not the [GP…] names, and fills no reason or date.
                            MessageMatter = MessageMatter.Replace("[RECIVER]", txtreceiverPerson.Text);
                            MessageMatter = MessageMatter.Replace("[RECIVERMOB]", txtReceiverMobileNo.Text);

                            url = url.Replace("[mob]", CountryCode + Convert.ToInt64(MobileNo));
                            url = url.Replace("[msg]", Uri.EscapeDataString(MessageMatter));
                            url = url.Replace("[peid]", peid);
                            url = url.Replace("[templateid]", tempid);

                            ServicePointManager.Expect100Continue = true;
                            ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3 | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                            HttpWebRequest myReq = (HttpWebRequest)WebRequest.Create(url);
                            myResp = (HttpWebResponse)myReq.GetResponse();
                            myResp.Close();
                        }
                    }
                    }
                }
            }



            obj = null;
            ht = null;
            ds = null;

        }
        catch (Exception ex)
        { }
    }
    public String AdmnID { get; private set; }
    /// <summary>
    /// Mails the filled template to the student's stored address after a new record is saved. The
    /// sender account and password come from the same template row, and any failure, including a
    /// missing row, is caught and written to the console.
    /// </summary>
    public void SentEmail(String AdmnID, String StuName)
    {
        try
        {
            // Loads the gateway settings into ViewState and CountryCode. This method does not
            // check the SendEmail flag that GetAPIEmail stores.
            GetAPIEmail();
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable obj_ht = new Hashtable();
            DataSet dt = new DataSet();
            obj_ht.Add("Identity", "GetDataForMessageSendingONGatepassEmail");
            obj_ht.Add("ShortCode", ViewState["TableName"].ToString());
            obj_ht.Add("FY", Session["FY"]);
            // Convert.ToInt32 throws on an empty label. The catch below then skips the mail.
            obj_ht.Add("AdmissionID", Convert.ToInt32(lblAdmissionID.Text));
            dt = obj.GetDataset("USP_mstMessageTemplate", obj_ht);
            // Rows[0] is read without a row-count check, so a kind without an email template
            // throws here and no mail is sent. Only "Yes" in EGatepass enables sending.
            if (dt.Tables[0].Rows[0]["EGatepass"].ToString() == "Yes")
            {
                String AdmnNo = txtSearchAdmission.Text, Class = lblStuClass.Text;
                string message = dt.Tables[0].Rows[0]["MessageMatter"].ToString();
                string senderEmail = dt.Tables[0].Rows[0]["Emailid"].ToString();
                string password = dt.Tables[0].Rows[0]["Emailpassword"].ToString();
                string receiverEmail = dt.Tables[0].Rows[0]["SEmailAddress"].ToString();
                message = message.Replace("[CLASS]", Class);
                message = message.Replace("[SNAME]", StuName);
                message = message.Replace("[ADMNO]", AdmnNo);
                message = message.Replace("[GPRECIVER]", txtreceiverPerson.Text);
                message = message.Replace("[GPRECIVERMOB]", txtReceiverMobileNo.Text);
                // Placeholders match the push text, including subject plus description for the
                // reason and date plus time for [DATED].
                message = message.Replace("[REASON]", (txtSubject.Text + " " + txtReason.Text));
                message = message.Replace("[DATED]", txtDate.Text + " " + txtOutTime.Text);

                message = message.Replace("{", "");
                message = message.Replace("}", "");

                // Port 587 with EnableSsl makes SmtpClient upgrade the connection with STARTTLS
                // before it sends the credentials.
                SmtpClient smtp = new SmtpClient("smtp.gmail.com")
                {
                    Port = 587,
                    Credentials = new NetworkCredential(senderEmail, password),
                    
                    EnableSsl = true,
                };
                MailMessage mail = new MailMessage
                {
                    From = new MailAddress(senderEmail),
                    Subject = "GATEPASS FOR SCHOOL VALDEVEX",
                    Body = message,
                    IsBodyHtml = false,
                    
                };

                // One recipient is used, the student's address from the SEmailAddress column.
                mail.To.Add(receiverEmail);
                smtp.Send(mail);
                Console.WriteLine("Email sent successfully.");
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine($"An error occurred: {ex.Message}");
        }
    }
    /// <summary>
    /// Fills the student search popup. Either box can be empty, both filters may be sent together,
    /// and the second box's text goes to the procedure as SearchMob.
    /// </summary>
    private void BindgrdShowAllStudent()
    {
        try
        {
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable obj_ht = new Hashtable();
            DataTable dt = new DataTable();
            obj_ht.Add("Identity", "SearchAllStudent");
            obj_ht.Add("FY", Session["FY"]);
            if (txtSearchAdmnNo.Text != null && txtSearchAdmnNo.Text != string.Empty && txtSearchAdmnNo.Text != "")
            {
                obj_ht.Add("Search", txtSearchAdmnNo.Text);
            }
            if (txtSarchFatherName.Text != null && txtSarchFatherName.Text != string.Empty && txtSarchFatherName.Text != "")
            {
                obj_ht.Add("SearchMob", txtSarchFatherName.Text);
            }
            dt = obj.GetTable("USP_masterBindData", obj_ht);
            // Both branches bind the table, so an empty result clears the grid as well.
            if (dt.Rows.Count > 0)
            {
                grdShowAllStudent.DataSource = dt;
                grdShowAllStudent.DataBind();
            }
            else
            {
                grdShowAllStudent.DataSource = dt;
                grdShowAllStudent.DataBind();
            }
            obj = null;
            obj_ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Handles the grid's row buttons, where CommandArgument carries the record ID. Edits opens the
    /// form popup filled with the record, and Deletes removes it after checking UDELETE.
    /// </summary>
    protected void grdShowAllGatePassStudent_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        lblErrormsg.Style.Add("display", "none");
        if (e.CommandName == "Edits")
        {
            String ID = e.CommandArgument.ToString();
            // Update later reads this ID, so editing another row replaces it.
            this.ViewState["ID"] = ID;
            lblShowMsg.Text = string.Empty;
            lblShowMsg.Style.Add("display", "none");
            imgStudent.ImageUrl = "../img/upload-image.jpg";
            light.Style.Add("display", "block");
            // Setting the index to -1 clears any earlier selection, so a record with an empty
            // status does not keep the previous record's choice.
            ddlStatus.SelectedIndex=-1;
            fade.Style.Add("display", "block");
            GetData(Convert.ToInt32(ID));
            // Photo upload and printing are offered only for gate passes.
            if (Request.QueryString["value"] == "GATEPASS")
            {
                Image_Upload.Style.Add("display", "block");
                btnPrint.Visible = true;
            }
            else
            {
                btnPrint.Visible = false;
            }
            // Editing a request, complaint or notice shows the status and action fields again,
            // which labelshowhide and the insert form keep hidden.
            if (lblPageName.Text == "REQUEST" || lblPageName.Text == "COMPLAINT" || TableName == "NOTICE")
            {
                lblStatus.Visible = true;
                ddlStatus.Visible = true;
                lblAuthPerson.Visible = true;
                txtAuthPerson.Visible = true;
            }
        }
        if (e.CommandName == "Deletes")
        {
            lblErrormsg.Style.Add("display", "Block");
            if (this.ViewState["UDELETE"].ToString() == "True")
            {
                String ID = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(ID));
            }
            else
            {
                lblErrormsg.Style.Add("display", "Block");
                lblErrormsg.Text = "<div class='overlay1'>" +
                                "<div id='fadeandscale_Error' class='well'>" +
                                "<h4>Permission Denied...</h4>" +
                                "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                                "</div></div>";
            }
        }
    }
    /// <summary>
    /// Loads one record into the form for editing. Each control is set only when its column is
    /// non-empty, so a blank column keeps whatever the control already held. It then switches the
    /// form into update mode.
    /// </summary>
    private void GetData(int ID)
    {
        lblErrormsg.Style.Add("display", "none");
        try
        {
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable obj_ht = new Hashtable();
            DataTable dt = new DataTable();
            obj_ht.Add("ID", ID);
            if (lblPageName.Text == "GATEPASS")
            {
                obj_ht.Add("GPRCANType", "SGATEPASS");
            }
            else
            {
                obj_ht.Add("GPRCANType", lblPageName.Text);
            }
            obj_ht.Add("Identity", "GetData");
            dt = obj.GetTable("USP_tblStudentGatePass", obj_ht);
            if (dt.Rows.Count > 0)
            {
                if (dt.Rows[0]["AdmissionNo"].ToString() != null && dt.Rows[0]["AdmissionNo"].ToString() != "")
                {
                    txtSearchAdmission.Text = dt.Rows[0]["AdmissionNo"].ToString();
                }
                if (dt.Rows[0]["StudentName"].ToString() != null && dt.Rows[0]["StudentName"].ToString() != "")
                {
                    lblStuName.Text = dt.Rows[0]["StudentName"].ToString();
                }
                if (dt.Rows[0]["Class"].ToString() != null && dt.Rows[0]["Class"].ToString() != "")
                {
                    lblStuClass.Text = dt.Rows[0]["Class"].ToString();
                }
                if (dt.Rows[0]["Section"].ToString() != null && dt.Rows[0]["Section"].ToString() != "")
                {
                    lblStuSection.Text = dt.Rows[0]["Section"].ToString();
                }
                if (dt.Rows[0]["Stream"].ToString() != null && dt.Rows[0]["Stream"].ToString() != "")
                {
                    lblStuStream.Text = dt.Rows[0]["Stream"].ToString();
                }
                if (dt.Rows[0]["GatePassDate"].ToString() != null && dt.Rows[0]["GatePassDate"].ToString() != "")
                {
                    txtDate.Text = dt.Rows[0]["GatePassDate"].ToString();
                }
                if (dt.Rows[0]["Outtime"].ToString() != null && dt.Rows[0]["Outtime"].ToString() != "")
                {
                    txtOutTime.Text = dt.Rows[0]["Outtime"].ToString();
                }
                if (dt.Rows[0]["PersonName"].ToString() != null && dt.Rows[0]["PersonName"].ToString() != "")
                {
                    txtreceiverPerson.Text = dt.Rows[0]["PersonName"].ToString();
                }
                if (dt.Rows[0]["MobileNo"].ToString() != null && dt.Rows[0]["MobileNo"].ToString() != "")
                {
                    txtReceiverMobileNo.Text = dt.Rows[0]["MobileNo"].ToString();
                }
                if (dt.Rows[0]["Description"].ToString() != null && dt.Rows[0]["Description"].ToString() != "")
                {
                    txtReason.Text = dt.Rows[0]["Description"].ToString();
                }
                if (dt.Rows[0]["Subject"].ToString() != null && dt.Rows[0]["Subject"].ToString() != "")
                {
                    txtSubject.Text = dt.Rows[0]["Subject"].ToString();
                }
                if (dt.Rows[0]["AuthorizedPersonNActionTaken"].ToString() != null && dt.Rows[0]["AuthorizedPersonNActionTaken"].ToString() != "")
                {
                    txtAuthPerson.Text = dt.Rows[0]["AuthorizedPersonNActionTaken"].ToString();
                }
                if (dt.Rows[0]["AdmissionID"].ToString() != null && dt.Rows[0]["AdmissionID"].ToString() != "")
                {
                    lblAdmissionID.Text = dt.Rows[0]["AdmissionID"].ToString();
                }
                if (dt.Rows[0]["RCStatus"].ToString() != null && dt.Rows[0]["RCStatus"].ToString() != "")
                {
                    // Setting SelectedValue to a value that is not in the list throws. The catch
                    // then shows the message, and the steps below, including the switch to
                    // "Update", are skipped.
                    ddlStatus.SelectedValue = dt.Rows[0]["RCStatus"].ToString();
                }

                if (dt.Rows[0]["Photo"] != DBNull.Value)
                {
                    // The stored bytes are shown as an inline base64 data URL. The "png" label is
                    // used whatever the stored format is.
                    byte[] imageBytes = (byte[])dt.Rows[0]["Photo"];
                    imgStudent.ImageUrl = "data:image/png;base64," + Convert.ToBase64String(imageBytes);
                }
            }
            obj = null;
            obj_ht = null;
            dt = null;
            // This switches btnSave_Click to the Update branch. The admission search is disabled
            // because an update cannot move the record to another student.
            btnSave.Text = "Update";
            txtSearchAdmission.Enabled = false;
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Saves the edited form over the record in ViewState["ID"]. It requires the same four student
    /// labels as an insert and sends no notifications.
    /// </summary>
    private void Update()
    {
        try
        {
            if (lblStuName.Text != "" && lblStuClass.Text != "" && lblStuSection.Text != "" && lblStuStream.Text != "")
            {
                SmsServicesClient obj = new SmsServicesClient();
                Hashtable obj_ht = new Hashtable();
                Int32 ID = Convert.ToInt32(this.ViewState["ID"]);

                obj_ht.Add("ID", ID);
                // These fields are sent for every kind, including hidden ones, which carry
                // whatever GetData loaded or an empty string.
                obj_ht.Add("Date", txtDate.Text);
                obj_ht.Add("Outtime", txtOutTime.Text);
                obj_ht.Add("PersonName", txtreceiverPerson.Text);
                obj_ht.Add("MobileNo", txtReceiverMobileNo.Text);
                obj_ht.Add("Description", txtReason.Text);
                obj_ht.Add("AuthorizedPersonNActionTaken", txtAuthPerson.Text);
                // Subject goes only to the kinds that show a subject field, and status only to
                // those that show a status.
                if (lblShowPageName.Text == "REQUEST" || lblShowPageName.Text == "COMPLAINT" || lblShowPageName.Text == "NOTICE" || lblShowPageName.Text == "ACHIEVEMENT")
                {
                    obj_ht.Add("Subject", txtSubject.Text);
                }
                if (lblShowPageName.Text == "REQUEST" || lblShowPageName.Text == "COMPLAINT" || lblShowPageName.Text == "NOTICE")
                {
                    obj_ht.Add("RCStatus", ddlStatus.SelectedValue);
                }

                FileUpload fu = StudentPic;
                byte[] imgbyte = null;
                // Without a new upload, no Photo key is sent, and the procedure receives only the
                // fields above.
                if (fu.HasFile && fu.PostedFile != null)
                {
                    HttpPostedFile File = StudentPic.PostedFile;
                    int imagelength = StudentPic.PostedFile.ContentLength;
                    // The same 250 KB rule applies as in btnSave_Click. For example, 300,000 bytes
                    // gives 292.97 and returns before the update.
                    decimal Kilobytes = Math.Round(((decimal)StudentPic.PostedFile.ContentLength / 1024), 2);
                    if (Kilobytes > 250)
                    {
                        lblShowMsg.Text = "<div class='overlay1'>" +
                            "<div id='fadeandscale_Error1' class='well'>" +
                            "<h4>File size must not exceed 250 KB.</h4>" +
                            "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                            "</div></div>";
                        return;

                    }
                    imgbyte = new byte[imagelength];
                    File.InputStream.Read(imgbyte, 0, imagelength);
                    obj_ht.Add("Photo", imgbyte);
                }
                obj_ht.Add("Identity", "Update");
                int i = obj.GetExecuteQuery("USP_tblStudentGatePass", obj_ht);
                if (i > 0)
                {
                    lblShowMsg.Text = "<div class='overlay1'>" +
                    "<div id='fadeandscale' class='well'>" +
                    "<h4>Record Update Sucessfully</h4>" +
                    "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                    "</div></div>";
                    BindGrdShowAllGatePassStudent();
                }
                else
                {
                    lblShowMsg.Text = "<div class='overlay1'>" +
                                         "<div id='fadeandscale_Error' class='well'>" +
                                         "<h4>Record Not Update</h4>" +
                                         "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                                         "</div></div>";
                }
                obj = null;
                obj_ht = null;
            }
        }
        catch (Exception ex)
        {
            lblShowMsg.ForeColor = Color.Red;
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Deletes one record by ID and rebinds the grid on success. A zero result gives no message.
    /// </summary>
    private void Delete(int ID)
    {
        lblErrormsg.Style.Add("display", "block");
        try
        {
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable obj_ht = new Hashtable();
            obj_ht.Add("Identity", "Delete");
            obj_ht.Add("ID", ID);
            int i = obj.GetExecuteQuery("USP_tblStudentGatePass", obj_ht);
            if (i > 0)
            {
                lblErrormsg.Text = "<div class='overlay1'>" +
                               "<div id='fadeandscale1' class='well'>" +
                               "<h4>Record Deleted Successfully</h4>" +
                               "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                               "</div></div>";
                BindGrdShowAllGatePassStudent();
            }
            obj = null;
            obj_ht = null;
        }
        catch (Exception ex)
        {
            lblErrormsg.ForeColor = Color.Red;
            lblErrormsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// A new search starts again at page 1. Clearing the page box makes
    /// BindGrdShowAllGatePassStudent use the ViewState page.
    /// </summary>
    protected void imgbtnSearch_Click(object sender, ImageClickEventArgs e)
    {
        this.ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        lblErrormsg.Style.Add("display", "none");
        BindGrdShowAllGatePassStudent();
    }
    /// <summary>
    /// Opens an empty form in insert mode when UADD allows it. The date and time are preset to now,
    /// formatted as dd/MM/yyyy and HH:mm.
    /// </summary>
    protected void btnAddnew_Click(object sender, EventArgs e)
    {
        lblErrormsg.Style.Add("display", "none");
        if (this.ViewState["UADD"].ToString() == "True")
        {
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            // Clear runs before the date and time are set, because Clear empties the out time.
            Clear();
            imgStudent.ImageUrl = "../img/upload-image.jpg";
            txtDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
            txtOutTime.Text = DateTime.Now.ToString("HH:mm");
            btnSave.Text = "Save";
            if (Request.QueryString["value"] == "GATEPASS")
            {
                Image_Upload.Style.Add("display", "block");
                btnPrint.Visible = true;
            }
            else
            {
                btnPrint.Visible = false;
            }
        }
        else
        {
            lblErrormsg.Style.Add("Display", "block");
            lblErrormsg.Text = "<div class='overlay1'>" +
            "<div id='fadeandscale_Error' class='well'>" +
            "<h4>Permission Denied...</h4>" +
            "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
            "</div></div>";
        }
    }
    protected void btnPrint_Click(object sender, EventArgs e)
    {
        if (this.ViewState["UPRINT"].ToString() == "True")
        {
            if (lblAdmissionID.Text != null && lblAdmissionID.Text != "")
            {
                string currentUrl = HttpContext.Current.Request.Url.Authority;
                // Passing false for endResponse lets the request finish normally instead of
                // throwing ThreadAbortException. The admission ID and date are added to the query
                // string as they stand.
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=StudentGatePass" +
                                "&AdmissionID=" + lblAdmissionID.Text +
                                "&GatePassDate=" + txtDate.Text, false);
            }
        }
        else
        {
            lblShowMsg.Style.Add("Display", "block");
            lblShowMsg.Text = "<div class='overlay1'>" +
            "<div id='fadeandscale_Error' class='well'>" +
            "<h4>Permission Denied...</h4>" +
            "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
            "</div></div>";
        }
    }
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        Clear();
    }
    /// <summary>
    /// Resets the form fields and messages and re-enables the admission search. It does not touch
    /// lblAdmissionID, ddlStatus or btnSave.Text, which callers set themselves.
    /// </summary>
    private void Clear()
    {
        imgStudent.ImageUrl = "../img/upload-image.jpg";
        txtSubject.Text = string.Empty;
        txtSearchAdmission.Enabled = true;
        txtSearchAdmission.Text = string.Empty;
        lblStuClass.Text = string.Empty;
        lblStuName.Text = string.Empty;
        lblStuSection.Text = string.Empty;
        lblStuStream.Text = string.Empty;
        // The out time is set here and emptied again a few lines below, so after Clear the box is
        // empty.
        txtDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
        txtOutTime.Text = DateTime.Now.ToString("HH:mm");
        txtreceiverPerson.Text = string.Empty;
        txtReason.Text = string.Empty;
        txtAuthPerson.Text = string.Empty;
        txtOutTime.Text = string.Empty;
        lblShowMsg.Style.Add("display", "none");
        txtReceiverMobileNo.Text = string.Empty;
        lblErrormsg.Text = string.Empty;
        lblErrormsg.Style.Add("display", "none");
    }
    protected void btnReset_Click(object sender, EventArgs e)
    {
        Clear();
        btnSave.Text = "Save";
    }
    /// <summary>
    /// Moves one page back and stops at page 1. The page box is cleared so the ViewState page takes
    /// effect.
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
            // The number tested is the total record count divided by the current page, rounded up,
            // and moving on needs a value above 10. With 35 records: page 1 gives 35, page 2 gives
            // 18, page 3 gives 12, which all advance, and page 4 gives 9, which stops.
            Double getrowcount = Convert.ToDouble(this.ViewState["CountRecord"]) / Convert.ToDouble(this.ViewState["PageNumber"]);
            Double getpagecount = Math.Ceiling(getrowcount);
            if (getpagecount > 10)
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
                // The page count assumes 10 rows per page. For example, 35 records give ceil(3.5)
                // = 4 pages, so "4" is accepted and "5" is ignored without a message.
                Double getrowcount = Convert.ToDouble(this.ViewState["CountRecord"]) / 10;
                Double getpagecount = Math.Ceiling(getrowcount);
                // Convert.ToInt32 throws on text that is not a number, and the message appears
                // through the catch below.
                if (getpagecount >= Convert.ToInt32(txtPageNo.Text))
                {
                    this.ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    BindGrdShowAllGatePassStudent();
                    lblErrormsg.Text = string.Empty;
                    lblErrormsg.Style.Add("display", "none");
                }
            }
            else
            {
                lblErrormsg.Text = "<div class='overlay1'>" +
                              "<div id='fadeandscale_Error' class='well'>" +
                              "<h4>Can't go by Zero(0) or blank text.</h4>" +
                              "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                              "</div></div>";
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Opens the student search popup over the form with empty boxes and an empty grid, so no
    /// earlier results show.
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        Div1.Style.Add("display", "block");
        fade.Style.Add("display", "block");
        txtSearchAdmnNo.Text = string.Empty;
        txtSarchFatherName.Text = string.Empty;
        grdShowAllStudent.DataSource = null;
        grdShowAllStudent.DataBind();
    }
    /// <summary>
    /// Closes only the search popup. The overlay and the main form stay visible because the user
    /// goes back to the form.
    /// </summary>
    protected void ImgCloseDiv_Click(object sender, ImageClickEventArgs e)
    {
        fade.Style.Add("display", "block");
        Div1.Style.Add("display", "none");
        light.Style.Add("display", "block");
    }
    /// <summary>
    /// Does the same as imgbtnSearch_Click: back to page 1 and rebind with the current search text.
    /// </summary>
    protected void imgbtnSearch_Click1(object sender, ImageClickEventArgs e)
    {
        this.ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        lblErrormsg.Style.Add("display", "none");
        BindGrdShowAllGatePassStudent();
    }
    protected void imgbtnSearchAdmnoNo_Click(object sender, ImageClickEventArgs e)
    {
        BindgrdShowAllStudent();
    }
    /// <summary>
    /// Runs when a row checkbox in the search popup changes. It copies the admission number of the
    /// checked row into the form and loads that student.
    /// </summary>
    protected void chk_CheckedChanged(object sender, EventArgs e)
    {
        fade.Style.Add("display", "none");
        Div1.Style.Add("display", "none");
        foreach (GridViewRow gvr in grdShowAllStudent.Rows)
        {
            CheckBox c = (CheckBox)grdShowAllStudent.Rows[gvr.RowIndex].Cells[0].FindControl("chk");
            Label lblAdminNo = (Label)grdShowAllStudent.Rows[gvr.RowIndex].Cells[0].FindControl("lblAdmissionNo");
            // When several rows are checked, the last one in grid order wins.
            if (c.Checked)
            {
                txtSearchAdmission.Text = lblAdminNo.Text;
            }
        }
        // The student is looked up from txtSearchAdmission, which was just set. After that the
        // popup grid is emptied.
        BindStudentInfo(txtSearchAdmission.Text);
        grdShowAllStudent.DataSource = null;
        grdShowAllStudent.DataBind();
        txtSearchAdmnNo.Text = string.Empty;
    }
    /// <summary>
    /// Does the same lookup as ImgbtnSearchAdmission_Click, reading txtSearchAdmission rather than
    /// its parameter. It has no try block, so service errors go up to the caller.
    /// </summary>
    private void BindStudentInfo(string ADMNO)
    {
        SmsServicesClient obj = new SmsServicesClient();
        Hashtable obj_ht = new Hashtable();
        DataTable dt = new DataTable();
        obj_ht.Add("FY", Session["FY"]);
        obj_ht.Add("AdmissionNo ", txtSearchAdmission.Text.Trim());
        obj_ht.Add("Identity", "SearchAddmission");
        dt = obj.GetTable("USP_SearchAdmission", obj_ht);
        if (dt.Rows.Count > 0)
        {
            lblStuName.Text = dt.Rows[0]["StudentName"].ToString();
            lblStuClass.Text = dt.Rows[0]["Class"].ToString();
            lblStuSection.Text = dt.Rows[0]["Section"].ToString();
            lblStuStream.Text = dt.Rows[0]["Stream"].ToString();
            lblAdmissionID.Text = dt.Rows[0]["ID"].ToString();
            lblMobileNo.Text = dt.Rows[0]["ContactNo"].ToString();
            this.ViewState["smsalert"] = dt.Rows[0]["SMSALERT"].ToString();
            lblTokenID.Value = dt.Rows[0]["tokenID"].ToString();
            lblShowMsg.Style.Add("display", "none");
        }
        else
        {
            lblShowMsg.Text = "<div class='overlay1'>" +
                          "<div id='fadeandscale_Error' class='well'>" +
                          "<h4>Record Not Exists !!</h4>" +
                          "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                          "</div></div>";
            lblStuName.Text = string.Empty;
            lblStuClass.Text = string.Empty;
            lblStuSection.Text = string.Empty;
            lblStuStream.Text = string.Empty;
        }
        obj = null;
        obj_ht = null;
        dt = null;
    }
    /// <summary>
    /// Writes a sent message to the message log, with the admission number from the form, the user
    /// ID, the MAC address stored by Page_Load and the type "GATEPASS". Session["UserID"] must be
    /// numeric.
    /// </summary>
    private void SaveAllSMS(String AdmnNo, String Desc, String MobileNo)
    {
        try
        {
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable obj_ht = new Hashtable();

            obj_ht.Add("identity", "Insert");
            obj_ht.Add("AdmissionNo", txtSearchAdmission.Text);
            obj_ht.Add("Userid", Convert.ToInt32(Session["UserID"].ToString()));
            obj_ht.Add("Macaddress", this.ViewState["MacAddress"].ToString());
            obj_ht.Add("Message", Desc.ToString());
            obj_ht.Add("Type", "GATEPASS");
            obj_ht.Add("Mobileno", MobileNo.ToString());
            obj.GetExecuteQuery("USP_TblMessageLog", obj_ht);
            obj = null;
            obj_ht = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// JavaScriptStringEncode escapes quotes and line breaks, so the message cannot end the alert
    /// string early. The fixed key means only one such script is registered per response.
    /// </summary>
    private void ShowMessage(string msg)
    {
        string click_script1 = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", click_script1, true);
    }
    /// <summary>
    /// Reads the physical address of the first network interface that is up on the server running
    /// this code, not on the browser's machine. Without such an interface it stores an empty
    /// string.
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
    /// <summary>
    /// Loads the messaging gateway settings into ViewState and into the CountryCode field. Active
    /// is set to "NO" first, so it keeps that value when no settings row exists or the lookup
    /// fails.
    /// </summary>
    private void GetAPI()
    {
        try
        {
            this.ViewState["Active"] = "NO";
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable obj_ht = new Hashtable();
            DataTable dt = new DataTable();
            obj_ht.Add("Identity", "GetAPI");
            dt = obj.GetTable("USP_mstMessageTemplate", obj_ht);
            if (dt.Rows.Count > 0)
            {
                this.ViewState["API"] = dt.Rows[0]["URL"].ToString();
                this.ViewState["WhatsappAPI"] = dt.Rows[0]["BalanceURL"].ToString();
                this.ViewState["MobCount"] = dt.Rows[0]["MobCount"].ToString();
                this.ViewState["Active"] = dt.Rows[0]["Active"].ToString();
                this.ViewState["CountryCode"] = dt.Rows[0]["CountryCode"].ToString();
                // The SENDERID column is stored as TokenID and is later passed as the token to the
                // WhatsApp client in mode "O".
                this.ViewState["TokenID"] = dt.Rows[0]["SENDERID"].ToString();
                this.ViewState["WhatsappType"] = dt.Rows[0]["WhatsappType"].ToString();
                CountryCode = dt.Rows[0]["CountryCode"].ToString();
            }
            obj = null;
            obj_ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Loads the same settings as GetAPI through the "GetAPIEmail" operation and adds the SendEmail
    /// flag, which is set to "NO" first.
    /// </summary>
    private void GetAPIEmail()
    {
        try
        {
            this.ViewState["SendEmail"] = "NO";
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable obj_ht = new Hashtable();
            DataTable dt = new DataTable();
            obj_ht.Add("Identity", "GetAPIEmail");
            dt = obj.GetTable("USP_mstMessageTemplate", obj_ht);
            if (dt.Rows.Count > 0)
            {
                this.ViewState["API"] = dt.Rows[0]["URL"].ToString();
                this.ViewState["WhatsappAPI"] = dt.Rows[0]["BalanceURL"].ToString();
                this.ViewState["MobCount"] = dt.Rows[0]["MobCount"].ToString();
                this.ViewState["Active"] = dt.Rows[0]["Active"].ToString();
                this.ViewState["SendEmail"] = dt.Rows[0]["SendEmail"].ToString();
                this.ViewState["CountryCode"] = dt.Rows[0]["CountryCode"].ToString();
                this.ViewState["TokenID"] = dt.Rows[0]["SENDERID"].ToString();
                this.ViewState["WhatsappType"] = dt.Rows[0]["WhatsappType"].ToString();
                CountryCode = dt.Rows[0]["CountryCode"].ToString();
            }
            obj = null;
            obj_ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Returns the text inside each pair of curly braces, in order. The lazy .*? stops at the
    /// nearest closing brace, so "Hi {A} and {B}" gives ["A","B"] rather than one match "A} and
    /// {B". Input without braces gives an empty list.
    /// </summary>
    private static List<string> ExtractData(string input)
    {
        List<string> data = new List<string>();

        // Define a regex pattern to capture data inside curly braces
        Regex regex = new Regex(@"\{(.*?)\}");

        // Find all matches of the pattern in the input string
        MatchCollection matches = regex.Matches(input);

        // Iterate over the matches and add them to the list
        foreach (Match match in matches)
        {
            data.Add(match.Groups[1].Value); // Extract the content inside {}
        }

        return data;
    }
}
