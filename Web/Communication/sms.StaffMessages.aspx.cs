/*
 * Builds gateway URLs from a stored template and sends SMS or WhatsApp messages to checked
 * employees, logging each message and firing push notifications through SmsServicesClient stored
 * procedures. It also fills grdData and ddlRoute from lookup queries: blood group, concession,
 * caste, stream and department. The send path reads the template from ViewState "API" or
 * "WhatsappAPI" and the batch size from ViewState "MobCount", so both must be stored before
 * SendMessageEmployee runs. SaveAllSMS reads ViewState "MacAddress", which GetMacAddress writes.
 * Every database call relies on Session "FY" and "UserID". The page fields api and MessageMatter
 * are overwritten by each send method.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using System.Data.SqlClient;
using AjaxControlToolkit;
using WebService;
using System.Net.NetworkInformation;

public partial class Communication_sms : System.Web.UI.Page
{
    /// <summary>
    /// The two selection-change handlers do no work of their own; each passes straight on to a bind
    /// method.
    /// </summary>
    protected void ddlStaff_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindEmp();
    }
    protected void ddldept_SelectedIndexChanged(object sender, EventArgs e)
    {
        Binddept();
    }

    /// <summary>
    /// Sends one request per checked employee when the body contains [ENAME], or groups numbers
    /// into comma-separated requests of MobCount rows otherwise. It then sends once more to any
    /// number typed in txtMobile. The method has no try/catch, so a failed GetResponse leaves the
    /// method at that point and the rows after it are not sent.
    /// </summary>
    private void SendMessageEmployee()
    {
        int requestMade = 0;
        int rowsInBatch = 0;
        int pendingRows = 0;
        string batchNumbers = null;
        string rowMobile = null;
        string batchMobiles = null;
        int MobCount = 0;
        // At most one response is kept open at a time; before it is replaced, the earlier one is
        // closed, and only the last one is read into txtResponse.
        HttpWebResponse responsedoc = null;  
        txtResponse.Text = string.Empty;

        // ViewState["MobCount"] must already be set, or ToString() throws before any send. If it
        // stays 0, every checked row later meets rowsInBatch >= MobCount and sends its own request.
        if (ViewState["MobCount"].ToString() != null && ViewState["MobCount"].ToString() != "")
        {
            MobCount = Convert.ToInt32(ViewState["MobCount"].ToString());
        }
        string Message = txtMessageBody.Text;
        MessageMatter = Message;
        // An empty body skips every send and reaches the alert below; a non-empty one always
        // leaves through the return at the end of this block.
        if (Message != null && Message != "")
        {
            // [ENAME] forces one request per row, because each recipient gets different text, so
            // no batching happens on this path.
            if (MessageMatter.Contains("[ENAME]"))
            {
                foreach (GridViewRow row in grdEmployee.Rows)
                {
                    CheckBox chkBxHeader = (CheckBox)row.FindControl("chkGrdEmpChild");

                    if (chkBxHeader.Checked)
                    {
                        // MessageMatter is reset from the untouched body on each row so that one
                        // employee's name and code never carry over into the next row's text.
                        MessageMatter = Message;
                        // The template is reloaded on every row because the previous row's Replace
                        // calls have already filled in its placeholders.
                        if (rbwhatsapp.Checked)
                        {
                            api = ViewState["WhatsappAPI"].ToString();
                        }
                        else
                        {
                            api = ViewState["API"].ToString();
                        }
                        // DataKeys values hold, in order, the id passed to SaveWebSMS (0), the
                        // name (1), the mobile number (2) and the code (3).
                        MessageMatter = MessageMatter.Replace("[ENAME]", grdEmployee.DataKeys[row.RowIndex].Values[1].ToString());
                        MessageMatter = MessageMatter.Replace("[ECODE]", grdEmployee.DataKeys[row.RowIndex].Values[3].ToString());
                        // Only a 10-character value is used as a number. Convert.ToInt64 drops
                        // leading zeros, so a stored "0123456789" would be sent as CountryCode
                        // followed by "123456789".
                        if (grdEmployee.DataKeys[row.RowIndex].Values[2].ToString().Length == 10)
                        {
                            api = api.Replace("[mob]", CountryCode + Convert.ToInt64(grdEmployee.DataKeys[row.RowIndex].Values[2]).ToString());
                        }

                        // The message is URL-encoded before brackets are stripped, so square
                        // brackets typed in the message are already percent-encoded and survive
                        // the strip; the pdf and img values are inserted raw and lose any brackets
                        // they contain.
                        api = api.Replace("[msg]", HttpUtility.UrlEncode(MessageMatter.ToString()));
                        api = api.Replace("[pdf]", PdfUrl.Value.ToString());
                        api = api.Replace("[img]", ImgUrl.Value.ToString());
                        // Stripping the brackets removes the markers from any placeholder left
                        // unreplaced, such as [mob] when the number was not 10 characters, and
                        // leaves its bare name in the URL.
                        api = api.Replace("[", "");
                        api = api.Replace("]", "");
                        // The message is logged before the request is made, and SaveWebSMS catches
                        // its own errors, so a logging failure does not stop the send.
                        SaveWebSMS(grdEmployee.DataKeys[row.RowIndex].Values[0].ToString(), HttpUtility.UrlEncode(MessageMatter.ToString()));
                        StringBuilder sburlBUilder = new StringBuilder();
                        sburlBUilder.AppendFormat(api);
                        // ServicePointManager settings are process-wide, so setting them here
                        // affects every outgoing request the application makes.
                        ServicePointManager.Expect100Continue = true;
                        ServicePointManager.SecurityProtocol = SecurityProtocolType.SystemDefault;
                        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(api);
                        responsedoc = (HttpWebResponse)request.GetResponse();       
                        requestMade = 1;
                    } 
                    // requestMade marks that a request was made on this pass; the response is read only
                    // then, so responsedoc is never touched when the row was skipped.
                    if (requestMade == 1)
                    {
                        responsedoc.GetResponseHeader("Content-Length");
                        StreamReader rdr = new StreamReader(responsedoc.GetResponseStream());
                        // The text is overwritten on each row, so after the loop only the last
                        // row's gateway reply stays visible.
                        txtResponse.Text = "Response : " + rdr.ReadToEnd().Trim();
                        responsedoc.Close();
                    }
                    requestMade = 0;
                }
                // The typed number gets the raw body without per-employee substitution, and it is
                // not logged through SaveWebSMS.
                if (txtMobile.Text != null && txtMobile.Text != "")
                {
                    if (rbwhatsapp.Checked)
                    {
                        api = ViewState["WhatsappAPI"].ToString();
                    }
                    else
                    {
                        api = ViewState["API"].ToString();
                    }
                    MessageMatter = txtMessageBody.Text;
                    if (txtMobile.Text.Length == 10)
                    {
                        api = api.Replace("[mob]", CountryCode + Convert.ToInt64(txtMobile.Text).ToString());
                    }

                    api = api.Replace("[msg]", HttpUtility.UrlEncode(MessageMatter.ToString()));
                    api = api.Replace("[pdf]", PdfUrl.Value.ToString());
                    api = api.Replace("[img]", ImgUrl.Value.ToString());
                    api = api.Replace("[", "");
                    api = api.Replace("]", "");
                    StringBuilder sburlBUilder = new StringBuilder();
                    sburlBUilder.AppendFormat(api);
                    ServicePointManager.Expect100Continue = true;
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.SystemDefault;
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(api);
                    responsedoc = (HttpWebResponse)request.GetResponse();
                    requestMade = 1;
                }
                if (requestMade == 1)
                {
                    responsedoc.GetResponseHeader("Content-Length");
                    StreamReader rdr = new StreamReader(responsedoc.GetResponseStream());
                    txtResponse.Text = "Response : " + rdr.ReadToEnd().Trim();
                    responsedoc.Close();
                }
                requestMade = 0;
            }
            else
            {
                // Batched path: one message body for everyone, so numbers can be grouped into one
                // request each.
                foreach (GridViewRow row in grdEmployee.Rows)
                {

                    CheckBox chkBxHeader = (CheckBox)row.FindControl("chkGrdEmpChild");

                    if (chkBxHeader.Checked)
                    {
                        // rowsInBatch counts checked rows since the last flush, including rows whose number
                        // was not 10 digits; pendingRows marks that rows are pending for the final flush.
                        ++rowsInBatch;
                        ++pendingRows;
                        rowMobile = null;
                        // The template is reloaded on each checked row, so after a flush the next
                        // row starts again from unfilled placeholders.
                        if (rbwhatsapp.Checked)
                        {
                            api = ViewState["WhatsappAPI"].ToString();
                        }
                        else
                        {
                            api = ViewState["API"].ToString();
                        }

                        MessageMatter = txtMessageBody.Text;

                        // A row with a blank or wrong-length number is still counted and logged,
                        // but adds nothing to batchNumbers.
                        if (grdEmployee.DataKeys[row.RowIndex].Values[2].ToString() != null && grdEmployee.DataKeys[row.RowIndex].Values[2].ToString() != "" && grdEmployee.DataKeys[row.RowIndex].Values[2].ToString().Length == 10)
                        {
                            rowMobile = CountryCode + Convert.ToInt64(grdEmployee.DataKeys[row.RowIndex].Values[2]).ToString();
                        }
                        // Each checked row is logged individually, even though its number may go
                        // out in a shared request.
                        SaveWebSMS(grdEmployee.DataKeys[row.RowIndex].Values[0].ToString(), HttpUtility.UrlEncode(MessageMatter.ToString()));                        
                        if (rowMobile != null)
                        {
                            batchNumbers += rowMobile + ",";
                        }
                        // With MobCount 3 and five checked rows that all have valid numbers, row 3
                        // sends "a,b,c" and resets the counters, and rows 4 and 5 remain pending.
                        // If the first rows in a batch have no valid numbers, batchNumbers stays
                        // null, rowsInBatch keeps climbing past MobCount, and the next valid row
                        // is sent at once in a batch of one.
                        if (rowsInBatch >= MobCount && batchNumbers != null)
                        {
                            batchMobiles = batchNumbers.TrimEnd(',');
                            api = api.Replace("[mob]", batchMobiles);
                            api = api.Replace("[msg]", HttpUtility.UrlEncode(MessageMatter.ToString()));
                            api = api.Replace("[pdf]", PdfUrl.Value.ToString());
                            api = api.Replace("[img]", ImgUrl.Value.ToString());
                            api = api.Replace("[", "");
                            api = api.Replace("]", "");


                            StringBuilder sburlBUilder = new StringBuilder();
                            sburlBUilder.AppendFormat(api);
                            ServicePointManager.Expect100Continue = true;
                            ServicePointManager.SecurityProtocol = SecurityProtocolType.SystemDefault;
                            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(api);
                            // The earlier batch's response is closed unread, so only the final
                            // request's reply is shown later.
                            if (responsedoc != null) responsedoc.Close();
                            responsedoc = (HttpWebResponse)request.GetResponse();
                             // Resetting here starts the next batch clean; pendingRows at 0 also
                             // stops the flush after the loop from sending the same numbers again.
                             rowsInBatch = 0;
                            pendingRows = 0;
                            batchNumbers = null;
                            rowMobile = null;
                            batchMobiles = null;
                            requestMade = 1;

                        }
                    }
                }
                // Sends the last partial batch, such as the remaining two numbers in the example
                // above. When the count divided evenly, pendingRows is 0 here and nothing is sent twice.
                if (pendingRows > 0 && batchNumbers != null)
                {
                    batchMobiles = batchNumbers.TrimEnd(',');
                    api = api.Replace("[mob]", batchMobiles);
                    api = api.Replace("[msg]", HttpUtility.UrlEncode(MessageMatter.ToString()));
                    api = api.Replace("[pdf]", PdfUrl.Value.ToString());
                    api = api.Replace("[img]", ImgUrl.Value.ToString());
                    api = api.Replace("[", "");
                    api = api.Replace("]", "");


                    StringBuilder sburlBUilder = new StringBuilder();
                    sburlBUilder.AppendFormat(api);
                    ServicePointManager.Expect100Continue = true;
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.SystemDefault;
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(api);
                    if (responsedoc != null) responsedoc.Close();
                    responsedoc = (HttpWebResponse)request.GetResponse();
                     rowsInBatch = 0;
                    pendingRows = 0;
                    batchNumbers = null;
                    rowMobile = null;
                    batchMobiles = null;
                    requestMade = 1;
                }
                // The typed number is sent separately after all batches. The previous response is
                // closed first, so this reply becomes the one that is read.
                if (txtMobile.Text != null && txtMobile.Text != "")
                {
                    if (rbwhatsapp.Checked)
                    {
                        api = ViewState["WhatsappAPI"].ToString();
                    }
                    else
                    {
                        api = ViewState["API"].ToString();
                    }
                    MessageMatter = txtMessageBody.Text;
                    if (txtMobile.Text.Length == 10)
                    {
                        api = api.Replace("[mob]", CountryCode + Convert.ToInt64(txtMobile.Text).ToString());
                    }
                    api = api.Replace("[msg]", HttpUtility.UrlEncode(MessageMatter.ToString()));
                    api = api.Replace("[pdf]", PdfUrl.Value.ToString());
                    api = api.Replace("[img]", ImgUrl.Value.ToString());
                    api = api.Replace("[", "");
                    api = api.Replace("]", "");

                    StringBuilder sburlBUilder = new StringBuilder();
                    sburlBUilder.AppendFormat(api);
                    ServicePointManager.Expect100Continue = true;
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.SystemDefault;
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(api);
                    if (responsedoc != null) responsedoc.Close();
                    responsedoc = (HttpWebResponse)request.GetResponse();
                    requestMade = 1;
                }
                // Only the most recent response is read; responses from earlier batches were
                // closed when a later request replaced them.
                if (requestMade == 1)
                {
                    responsedoc.GetResponseHeader("Content-Length");
                    StreamReader rdr = new StreamReader(responsedoc.GetResponseStream());
                    txtResponse.Text = "Response : " + rdr.ReadToEnd().Trim();
                    responsedoc.Close();
                }
                requestMade = 0;
            }
            return;
        }
        ShowMessage("Please write a message to send OR Select a template");
    }

    /// <summary>
    /// Does anything only when the ddlSelect text matches "ABSENT STUDENT" regardless of case, and
    /// records an absent message against an admission number through USP_tblStudentGatePass. Any
    /// failure, such as a missing Session value, is shown as an alert and not rethrown.
    /// </summary>
    private void SaveAbsentSMS(string AdmnNo, string Desc, string MobileNo)
    {
        try
        {
            if (ddlSelect.SelectedItem.Text.ToUpper() == "ABSENT STUDENT")
            {
                SmsServicesClient ws = new SmsServicesClient();
                Hashtable Param = new Hashtable();
                Param.Add("Identity", "InsertAbsentSms");
                Param.Add("FY", Session["FY"].ToString());
                Param.Add("AdmissionNo", AdmnNo);
                Param.Add("UserID", Convert.ToInt64(Session["UserID"].ToString()));
                Param.Add("Date", txtFromDate.Text.Trim());
                Param.Add("Description", Desc);
                Param.Add("GPRCANType", "AbsentSms");
                Param.Add("MobileNo", MobileNo);
                Param.Add("Subject", "Absent Sms");
                ws.GetExecuteQuery("USP_tblStudentGatePass", Param);
                ws = null;
                Param = null;
            }
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Stores the message body for the mobile app through USP_tblStudentGatePass. The result of the
    /// last call decides which alert is shown, and any error is written to txtResponse instead of
    /// an alert.
    /// </summary>
    public void SaveHomework()
    {
        try
        {
            // When both radio buttons are checked, an extra insert is made with a URL-encoded
            // description before the unconditional insert below, which stores the raw text, so
            // that case writes two records.
            if(rbBoth.Checked && rbStudent.Checked)
            {
                SmsServicesClient wss = new SmsServicesClient();
                Hashtable Param = new Hashtable();
                Param.Add("Identity", "InsertForMobileApp");
                Param.Add("FY", Session["FY"].ToString());
                Param.Add("UserID", Convert.ToInt64(Session["UserID"].ToString()));
                Param.Add("Date", txtFromDate.Text.Trim());
                Param.Add("Description", HttpUtility.UrlEncode(txtMessageBody.Text));
                if (rbStudent.Checked == true)
                {
                    Param.Add("Subject", "Student");
                    Param.Add("Type", "SMS");
                }
                else
                {
                    Param.Add("Subject", "Staff");
                    Param.Add("Type", "ESMS");
                }
                i = wss.GetExecuteQuery("USP_tblStudentGatePass", Param);
            }

            SmsServicesClient ws = new SmsServicesClient();
            Hashtable Params = new Hashtable();
            Params.Add("Identity", "InsertForMobileApp");
            Params.Add("FY", Session["FY"].ToString());
            Params.Add("UserID", Convert.ToInt64(Session["UserID"].ToString()));
            Params.Add("Date", txtFromDate.Text.Trim());
            Params.Add("Description", txtMessageBody.Text);
            if (rbStudent.Checked == true)
            {
                Params.Add("Subject", "Student");
                Params.Add("Type", "SMS");
            }
            else
            {
                Params.Add("Subject", "Staff");
                Params.Add("Type", "ESMS");
            }
            // The stored procedure's return value is read as the number of affected rows; 0 or
            // less is reported as a duplicate.
            i = ws.GetExecuteQuery("USP_tblStudentGatePass", Params);
             if (i > 0)
                ShowMessage("Successfully sent!");
            else
                ShowMessage("Error Occour! Duplicate Message..");
        }
        catch (Exception e)
        {
            txtResponse.Text = e.Message;
        }
    }
    /// <summary>
    /// Logs one web message for a recipient id and sends a push notification for each row the
    /// stored procedure returns that has a device token. The caller passes an already URL-encoded
    /// message, which is stored as given.
    /// </summary>
    public void SaveWebSMS(string AdmissionID,string Message)
    {
        try
        {
            FcmService obj = new FcmService();
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable Params = new Hashtable();
            Params.Add("Identity", "InsertWebSms");
            Params.Add("FY", Session["FY"].ToString());
            Params.Add("AdmissionNo", AdmissionID);
            Params.Add("UserID", Convert.ToInt64(Session["UserID"].ToString()));
            Params.Add("Date", txtFromDate.Text.Trim());
            Params.Add("Description", Message.ToString());
            if (rbStudent.Checked == true)
            {
                Params.Add("Subject", "Student");
                Params.Add("Type", "SMS");
            }
            else
            {
                Params.Add("Subject", "Staff");
                Params.Add("Type", "ESMS");
            }
            // If the result has no tables, Tables[0] throws; the catch below writes the error to
            // txtResponse, so the caller carries on.
            DataSet ds = ws.GetDataset("USP_tblStudentGatePass", Params);
            if (ds.Tables[0].Rows.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                foreach (DataRow dr1 in dt.Rows)
                {
                    if (dr1["TokenID"].ToString() != "")
                    {
                        // Reading .Result waits for each notification to finish before the next
                        // row, so the page request takes as long as all the sends together.
                        var responseCode = obj.SendFcmNotificationAsync(dr1["TokenID"].ToString(), dr1["Tittle"].ToString(), dr1["Message"].ToString()).Result;
                    }
                }
            }
        }
        catch (Exception e)
        {
            txtResponse.Text = e.Message;
        }
    }
    /// <summary>
    /// Writes a row to USP_TblMessageLog for one recipient; the parameter names here are in the
    /// casing that procedure call uses. Errors become an alert.
    /// </summary>
    private void SaveAllSMS(string AdmnNo, string Desc, string MobileNo)
    {
        try
        {

            SmsServicesClient ws = new SmsServicesClient();
            Hashtable Param = new Hashtable();
            Param.Add("identity", "Insert");
            Param.Add("FY", Session["FY"]);
            Param.Add("AdmissionNo", AdmnNo.ToString());
            Param.Add("Userid", Convert.ToInt64(Session["UserID"].ToString()));
            // GetMacAddress must have run earlier on this page, or this ViewState entry is null
            // and the insert fails into the catch below.
            Param.Add("Macaddress", ViewState["MacAddress"].ToString());
            Param.Add("Message", Desc.ToString());
            // Staff messages are always typed "E"; otherwise the chosen template's text is used.
            // Index 0 is taken to mean that no template was chosen, and that case is logged as
            // "-".
            if (rbStaff.Checked == true)
            {
                Param.Add("Type", "E");
            }
            else if (ddlTemplate.SelectedIndex > 0)
            {
                Param.Add("Type", ddlTemplate.SelectedItem.Text);
            }
            else
            {
                Param.Add("Type", "-");
            }
            Param.Add("Mobileno", MobileNo.ToString());
            ws.GetExecuteQuery("USP_TblMessageLog", Param);
            ws = null;
            Param = null;

        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Sends the body to one number and shows the gateway's reply as an alert. Unlike
    /// SendMessageEmployee, it adds no CountryCode, and the [pdf] and [img] placeholders are not
    /// filled in, so stripping the brackets leaves their bare names in the URL.
    /// </summary>
    private void SendSMS(string MobileNo)
    {
        try
        {
            if (rbwhatsapp.Checked)
            {
                api = ViewState["WhatsappAPI"].ToString();
            }
            else
            {
                api = ViewState["API"].ToString();
            }
            MessageMatter = txtMessageBody.Text;
            api = api.Replace("[msg]", HttpUtility.UrlEncode(MessageMatter.ToString()));
            // Convert.ToInt64 throws a FormatException on a number with non-digit characters,
            // which the catch turns into an alert; any leading zeros are dropped.
            api = api.Replace("[mob]", Convert.ToInt64(MobileNo).ToString());
            api = api.Replace("[", "");
            api = api.Replace("]", "");
            StringBuilder sburlBUilder = new StringBuilder();
            sburlBUilder.AppendFormat(api);
            ServicePointManager.Expect100Continue = true;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.SystemDefault;
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(api);

            HttpWebResponse httpResponse = (HttpWebResponse)request.GetResponse();
            httpResponse.GetResponseHeader("Content-Length");
            StreamReader rdr = new StreamReader(httpResponse.GetResponseStream());

            ShowMessage(rdr.ReadToEnd().Trim());
            httpResponse.Close();
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Shows msg as a browser alert once the page loads. JavaScriptStringEncode escapes quotes and
    /// control characters so the text cannot end the single-quoted literal early.
    /// </summary>
    private void ShowMessage(string msg)
    {
        // Display JavaScript alert in ASP.NET
        string script = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        // The key is fixed, and ScriptManager treats a second script with the same type and key as
        // a duplicate, so only the first message registered in a request is shown.
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", script, true);
    }

    /// <summary>
    /// Returns the hardware address, as unseparated hex, of the first network interface on the web
    /// server that reports Up, or "" if none does. It also saves the value in ViewState for
    /// SaveAllSMS.
    /// </summary>
    private String GetMacAddress()
    {
        string physicalAddress = "";
        foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
        {
            // The break keeps only one interface, so the += always appends to an empty string. The
            // loop order decides which adapter is chosen when several are up.
            if (nic.OperationalStatus == OperationalStatus.Up)
            {
                physicalAddress += nic.GetPhysicalAddress().ToString();
                break;
            }
        }        
        // Storing the value here is what satisfies the precondition in SaveAllSMS.
        ViewState["MacAddress"] = physicalAddress;
        return physicalAddress;
    }

    /// <summary>
    /// Returns the client address, preferring the first entry of X-Forwarded-For (for "a, b" it
    /// returns "a") and falling back to REMOTE_ADDR when that header is empty or missing.
    /// </summary>
    protected string GetIPAddress()
    {

        string sIPAddress = Request.ServerVariables["HTTP_X_FORWARDED_FOR"];

        if (sIPAddress == null)
        {
            sIPAddress = Request.ServerVariables["REMOTE_ADDR"];
        }

        string ipList = sIPAddress.Split(',')[0].Trim();
        HttpContext context = HttpContext.Current;


        // The value returned comes only from this second lookup; the header may hold several
        // comma-separated hops, and the first one is taken.
        string ipList1 = context.Request.ServerVariables["HTTP_X_FORWARDED_FOR"];

        if (!string.IsNullOrEmpty(ipList1))
        {
            string[] ipAddresses = ipList1.Split(',');
            if (ipAddresses.Length > 0)
                return ipAddresses[0];
        }
        return context.Request.ServerVariables["REMOTE_ADDR"];
    }

    /// <summary>
    /// Loads students who match the blood group chosen in ddlRoute, restricted to the branch and to
    /// the checked classes and sections, into grdData.
    /// </summary>
    private void GetBloodGroup()
    {
        try
        {
            // These two calls come before the parameters are built, which read CheckedClasses and
            // CheckedSection.
            SelectedClasses();
            SelectedSection();
            
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
                        Hashtable Params = new Hashtable();
                        DataSet Ds = new DataSet();
                        
            Params.Add("Identity", "GetDataForSMS");
                        Params.Add("Flag", "BloodGroup");
                        Params.Add("BloodGroupID", ddlRoute.SelectedValue);
                        Params.Add("FY", Session["FY"]);
                        Params.Add("BranchID", ddlBranch.SelectedValue);
                        
                        Params.Add("ClassID", CheckedClasses);
                        Params.Add("SectionID", CheckedSection);
            Ds = ws.GetDataset("USP_masterBindData", Params);
            
            // Only a result with no tables at all triggers "No Record Found"; an empty table is
            // still bound, and the count shows 0.
            if (Ds.Tables.Count > 0)
            {
                lblRecordCount.Text = Ds.Tables[0].Rows.Count.ToString();
                grdData.DataSource = Ds;
                grdData.DataBind();
            }
            else
            {
                ShowMessage("No Record Found !");
                grdData.DataSource = null;
                grdData.DataBind();
            }
            ws = null;
            Params = null;
            Ds = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Fills ddlRoute with blood groups, passing the current selection as a filter before the list
    /// is rebound.
    /// </summary>
    private void BindBloodGroup()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable Params = new Hashtable();
            DataTable Dt = new DataTable();
            Params.Add("Identity", "mstBindDD");
            Params.Add("TableName", "BloodGroup");
            Params.Add("BloodGroupID", ddlRoute.SelectedValue);
            Dt = ws.GetTable("Usp_MasterBindData", Params); 
            // The inserted "Select"/"0" row makes index 0 a placeholder; the returned table must
            // have FullName and ID columns, or these assignments throw into the catch.
            DataRow dr = Dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            Dt.Rows.InsertAt(dr, 0);
            ddlRoute.DataSource = Dt;
            ddlRoute.DataTextField = "FullName";
            ddlRoute.DataValueField = "ID";
            ddlRoute.DataBind();
            ws = null;
            Params = null;
            Dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Fills ddlRoute with concession categories in the same way, with "Select"/"0" added as the
    /// first item.
    /// </summary>
    private void BindConcession()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable Params = new Hashtable();
            DataTable Dt = new DataTable();
            Params.Add("Identity", "mstBindDD");
            Params.Add("TableName", "ConcCategory");
            Params.Add("ConcessionID", ddlRoute.SelectedValue);
            Dt = ws.GetTable("Usp_MasterBindData", Params);
            DataRow dr = Dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            Dt.Rows.InsertAt(dr, 0);
            ddlRoute.DataSource = Dt;
            ddlRoute.DataTextField = "FullName";
            ddlRoute.DataValueField = "ID";
            ddlRoute.DataBind();
            ws = null;
            Params = null;
            Dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Loads students in the concession category chosen in ddlRoute, with the same class, section
    /// and branch filters and the same empty-result rules as GetBloodGroup.
    /// </summary>
    private void GetConcession()
    {
        try
        {
            SelectedClasses();
            SelectedSection();

            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
                        Hashtable Params = new Hashtable();
                        DataSet Ds = new DataSet();
                       
            Params.Add("Identity", "GetDataForSMS");
                        Params.Add("Flag", "Concession");
                        Params.Add("ConcessionID", ddlRoute.SelectedValue);
                        Params.Add("FY", Session["FY"]);
                        Params.Add("BranchID", ddlBranch.SelectedValue);
                        
                        Params.Add("ClassID", CheckedClasses);
                        Params.Add("SectionID", CheckedSection);
            Ds = ws.GetDataset("USP_masterBindData", Params);
            if (Ds.Tables.Count > 0)
            {
                lblRecordCount.Text = Ds.Tables[0].Rows.Count.ToString();
                grdData.DataSource = Ds;
                grdData.DataBind();
            }
            else
            {
                ShowMessage("No Record Found !");
                grdData.DataSource = null;
                grdData.DataBind();
            }
            ws = null;
            Params = null;
            Ds = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Binds the department list into grdData; unlike the other loaders, it sends no branch, class
    /// or section filters.
    /// </summary>
    private void Getdept()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable Params = new Hashtable();
            DataSet Ds = new DataSet();

            Params.Add("Identity", "getdept");
            Params.Add("TableName", "department");
            Ds = ws.GetDataset("USP_masterBindData", Params);
            if (Ds.Tables.Count > 0)
            {
                lblRecordCount.Text = Ds.Tables[0].Rows.Count.ToString();
                grdData.DataSource = Ds;
                grdData.DataBind();
            }
            else
            {
                ShowMessage("No Record Found !");
                grdData.DataSource = null;
                grdData.DataBind();
            }
            ws = null;
            Params = null;
            Ds = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Loads students by the caste chosen in ddlRoute into grdData, with the same class, section
    /// and branch filters as the other loaders.
    /// </summary>
    private void GetCaste()
    {
        try
        {
            SelectedClasses();
            SelectedSection();

            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
                        Hashtable Params = new Hashtable();
                        DataSet Ds = new DataSet();
                        
            Params.Add("Identity", "GetDataForSMS");
                        Params.Add("Flag", "Caste");
                        // The ddlRoute value is sent under the key RouteID here, while the blood
                        // group and concession loaders use their own key names.
                        Params.Add("RouteID", ddlRoute.SelectedValue);
                        Params.Add("FY", Session["FY"]);
                        Params.Add("BranchID", ddlBranch.SelectedValue);
                        
                        Params.Add("ClassID", CheckedClasses);
                        Params.Add("SectionID", CheckedSection);
            Ds = ws.GetDataset("USP_masterBindData", Params);
            if (Ds.Tables.Count > 0)
            {
                lblRecordCount.Text = Ds.Tables[0].Rows.Count.ToString();
                grdData.DataSource = Ds;
                grdData.DataBind();
            }
            else
            {
                ShowMessage("No Record Found !");
                grdData.DataSource = null;
                grdData.DataBind();
            }
            ws = null;
            Params = null;
            Ds = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Loads students by the stream chosen in ddlRoute into grdData. The dropdown value again goes
    /// under RouteID, and the empty-result rules are the same as in GetBloodGroup.
    /// </summary>
    private void GetStream()
    {
        try
        {
            SelectedClasses();
            SelectedSection();

            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
                        Hashtable Params = new Hashtable();
                        DataSet Ds = new DataSet();
                        
            Params.Add("Identity", "GetDataForSMS");
                        Params.Add("Flag", "Stream");
                        Params.Add("RouteID", ddlRoute.SelectedValue);
                        Params.Add("FY", Session["FY"]);
                        Params.Add("BranchID", ddlBranch.SelectedValue);
                        
                        Params.Add("ClassID", CheckedClasses);
                        Params.Add("SectionID", CheckedSection);
            Ds = ws.GetDataset("USP_masterBindData", Params);
            if (Ds.Tables.Count > 0)
            {
                lblRecordCount.Text = Ds.Tables[0].Rows.Count.ToString();
                grdData.DataSource = Ds;
                grdData.DataBind();
            }
            else
            {
                ShowMessage("No Record Found !");
                grdData.DataSource = null;
                grdData.DataBind();
            }
            ws = null;
            Params = null;
            Ds = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
}
