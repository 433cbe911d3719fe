/*
 * Runs an SMS-sending page for logged-in staff. On first load it sets permission flags from the
 * user role or a database lookup, fills the branch, class and section lists, loads the branch's
 * SMS gateway settings and lists the students matching the checked classes and sections. Sending
 * fills the [mob] and [msg] placeholders of a gateway URL template and issues HTTP GET requests
 * through HttpWebRequest. It logs each recipient through a stored procedure and can also store the
 * text as homework for each checked class and section. Permission flags, the URL template, its
 * batch size and the Active flag live in ViewState, so the first-load setup must have run before
 * BtnSend_Click reads them. Every data call goes through SmsServicesClient with a Hashtable whose
 * "Identity" entry picks the stored-procedure branch.
 */
using System;
using System.Data;
using System.Collections;
using WebService;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web;
using System.Net.NetworkInformation;
using System.Net.Mail;
using System.Net.Mime;
using System.Linq;

public partial class Communication_sms : System.Web.UI.Page
{
    /// <summary>
    /// Working copy of the gateway URL template. It is reloaded from ViewState["API"] before each
    /// request because Replace consumes the [mob] and [msg] placeholders.
    /// </summary>
    private string api;
    /// <summary>
    /// Message text after placeholder substitution for the current recipient or batch.
    /// </summary>
    private string MessageMatter;
    /// <summary>
    /// Row count returned by the last homework insert in SaveHomework.
    /// </summary>
    private int i;

    /// <summary>
    /// Without Session["UserID"] the request goes to the login page. The setup inside the
    /// IsPostBack check runs only on the first GET, so postbacks keep the user's checkbox and radio
    /// selections.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            // Refreshed on every request from the "value" query string, which SaveHomework also
            // reads directly as the homework Type.
            this.ViewState["TableName"] = Request.QueryString["value"];

            if (!IsPostBack)
            {
                // An ADMIN gets all five flags as "True" with no database lookup.
                // Session["UserType"] must be set here, or ToString throws.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    this.ViewState["UADD"]     = "True";
                    this.ViewState["UDELETE"]  = "True";
                    this.ViewState["UEDIT"]    = "True";
                    this.ViewState["UPRINT"]   = "True";
                    this.ViewState["UVIEW"]    = "True";

                    AllContent.Visible = true;
                    txtCountCharacter.Enabled = false;
                    txtMessageCount.Enabled   = false;
                                     
                    // BindBranch must come before BindClass and GetAPI, since both read
                    // ddlBranch.SelectedValue. The class and section grids are bound before
                    // AppNotInstallStudent, which reads their checkboxes.
                    BindBranch();
                    BindClass();
                    BindSection();
                    GetAPI();

                    // Column 4 starts hidden; Rbmother_CheckedChanged and Rbfather_CheckedChanged
                    // swap columns 3 and 4.
                    grdData.Columns[4].Visible= false;                    
                    txtFromDate.Text = DateTime.Now.ToString("dd/MM/yyyy");

                    // GetMacAddress stores its result in ViewState["MacAddress"], which SaveAllSMS
                    // reads. The return values of both calls are not used here.
                    GetMacAddress();
                    GetIPAddress();

                    AppNotInstallStudent();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // CheckPermission fills the flags from the database. On failure they are
                    // "False", so the UVIEW test below falls through to the denial message.
                    CheckPermission();
                    if (this.ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        txtCountCharacter.Enabled = false;
                        txtMessageCount.Enabled = false;

                        BindBranch();
                        BindClass();
                        BindSection();
                        GetAPI();

                        grdData.Columns[4].Visible= false;                        
                        txtFromDate.Text = DateTime.Now.ToString("dd/MM/yyyy");

                        GetMacAddress();
                        GetIPAddress();

                        AppNotInstallStudent();
                    }
                    else
                    {
                        // Here AllContent.Visible is left as it is and only the denial text is
                        // shown.
                        lblContentMessage.ForeColor = System.Drawing.Color.Red;
                        lblContentMessage.Text= "Permission Denied...You can't see the Page!";
                    }
                }
            }
        }
        else
        {
            // Passing true ends the current response after the redirect.
            Response.Redirect("~/Login.aspx", true);
        }
    }
    /// <summary>
    /// Reads the rights for the "Send SMS" menu from the first row USP_login returns. Values are
    /// kept as the row's text, and later checks compare against exactly "True", so any other text
    /// counts as no right.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            SmsServicesClient sc = new SmsServicesClient();
            Hashtable hsForValues = new Hashtable();
            DataTable dt = new DataTable();

            hsForValues.Add("Identity", "CheckPermission");
            hsForValues.Add("UserName", Session["UserName"]);
            hsForValues.Add("Password", Session["Password"]);
            hsForValues.Add("MenuName", "Send SMS");

            dt = sc.GetTable("USP_login", hsForValues);

            if (dt.Rows.Count > 0)
            {
                this.ViewState["UADD"] = dt.Rows[0]["UADD"].ToString();
                this.ViewState["UDELETE"] = dt.Rows[0]["UDELETE"].ToString();
                this.ViewState["UEDIT"] = dt.Rows[0]["UEDIT"].ToString();
                this.ViewState["UPRINT"] = dt.Rows[0]["UPRINT"].ToString();
                this.ViewState["UVIEW"] = dt.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                // No matching row means no rights at all.
                this.ViewState["UADD"] = "False";
                this.ViewState["UDELETE"] = "False";
                this.ViewState["UEDIT"] = "False";
                this.ViewState["UPRINT"] = "False";
                this.ViewState["UVIEW"] = "False";
            }

            sc = null;
            hsForValues = null;
            dt = null;
        }
        catch (Exception ex)
        {
            // Any exception also denies every right and shows the error text in a browser alert.
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Binds branches with ShortCode as text and ID as value. The selected ID then drives the class
    /// list, the gateway settings and the student query.
    /// </summary>
    private void BindBranch()
    {
        try
        {
            SmsServicesClient sc = new SmsServicesClient();
            Hashtable hsForValues = new Hashtable();
            DataTable dt = new DataTable();

            hsForValues.Add("Identity", "BindBranch");

            dt = sc.GetTable("Usp_MasterBindData", hsForValues);

            ddlBranch.DataTextField = "ShortCode";
            ddlBranch.DataValueField = "ID";
            ddlBranch.DataSource = dt;
            ddlBranch.DataBind();

            sc = null;
            hsForValues = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Loads the classes of the selected branch into grdClass. The first DataKey of each row is the
    /// class ID that SelectedClasses and SaveHomework read.
    /// </summary>
    private void BindClass()
    {
        try
        {
            SmsServicesClient sc = new SmsServicesClient();
            Hashtable hsForValues = new Hashtable();
            DataTable dt = new DataTable();

            hsForValues.Add("Identity", "mstBindClass");
            hsForValues.Add("BranchID", ddlBranch.SelectedValue.ToString());

            dt = sc.GetTable("USP_masterBindData", hsForValues);

            grdClass.DataSource = dt;
            grdClass.DataBind();

            sc = null;
            hsForValues = null;
            dt = null;
        }

        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }

    }
    /// <summary>
    /// Loads sections into grdSection. Unlike classes, the lookup passes no branch ID.
    /// </summary>
    private void BindSection()
    {
        try
        {
            SmsServicesClient sc = new SmsServicesClient();
            Hashtable hsForValues = new Hashtable();
            DataTable dt = new DataTable();

            hsForValues.Add("Identity", "mstBindDD");
            hsForValues.Add("TableName", "Section");

            dt = sc.GetTable("Usp_MasterBindData", hsForValues);

            grdSection.DataSource = dt;
            grdSection.DataBind();

            sc = null;
            hsForValues = null;
            dt = null;
        }

        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }

    }
    /// <summary>
    /// Comma-separated IDs of the checked classes, rebuilt by SelectedClasses before each student
    /// query; empty when nothing is checked.
    /// </summary>
    private string CheckedClasses = string.Empty;
    private string CheckedSection = string.Empty;

    /// <summary>
    /// Appends each checked row's class ID plus a comma, then drops the trailing comma. With keys 3
    /// and 7 checked, "3,7," has its last comma at index 3, and Remove(3) leaves "3,7".
    /// </summary>
    private void SelectedClasses()
    {
        CheckedClasses = string.Empty;

        foreach (GridViewRow gvrow in grdClass.Rows)
        {
            CheckBox chk = (CheckBox)gvrow.FindControl("chkChild");

            if (chk.Checked)
            {
                this.CheckedClasses += grdClass.DataKeys[gvrow.RowIndex].Values[0].ToString() + ',';
            }
        }

        if (CheckedClasses != "")
        {
            CheckedClasses = CheckedClasses.Remove(CheckedClasses.LastIndexOf(','));
        }
    }

    /// <summary>
    /// Same scheme as SelectedClasses for the section grid, filling CheckedSection.
    /// </summary>
    private void SelectedSection()
    {
        CheckedSection = string.Empty;

        // to ge the sections
        foreach (GridViewRow gvrow in grdSection.Rows)
        {
            CheckBox chk = (CheckBox)gvrow.FindControl("chkSectionChild");

            if (chk.Checked)
            {
                CheckedSection += grdSection.DataKeys[gvrow.RowIndex].Values[0].ToString() + ',';
            }
        }

        if (CheckedSection != "")
        {
            CheckedSection = CheckedSection.Remove(CheckedSection.LastIndexOf(','));
        }
    }
    /// <summary>
    /// A branch change reloads that branch's gateway settings and class list before the student
    /// query runs again.
    /// </summary>
    protected void DdlBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        GetAPI();
        BindClass();
        BindSection();

        // AppNotInstallStudent sets grdData.DataSource and binds it, so the DataBind after it
        // binds the same data again.
        AppNotInstallStudent();
        grdData.DataBind();

    }
    /// <summary>
    /// Active is reset to "NO" first, so a branch with no template row, or a failed call, blocks
    /// sending in BtnSend_Click. API and MobCount are only overwritten when a row comes back.
    /// </summary>
    void GetAPI()
    {

        try
        {
            this.ViewState["Active"] = "NO";

            SmsServicesClient sc = new SmsServicesClient();
            Hashtable hsForValues = new Hashtable();
            DataTable dt = new DataTable();

            hsForValues.Add("Identity", "GetAPI");
            hsForValues.Add("Branchid", ddlBranch.SelectedValue.ToString());

            dt = sc.GetTable("USP_mstMessageTemplate", hsForValues);

            if (dt.Rows.Count > 0)
            {
                // URL holds the [mob] and [msg] placeholders that SendMessageStudent fills.
                // MobCount is how many numbers the batch path puts in one request.
                this.ViewState["API"]       = dt.Rows[0]["URL"].ToString();
                this.ViewState["MobCount"]  = dt.Rows[0]["MobCount"].ToString();
                this.ViewState["Active"]    = dt.Rows[0]["Active"].ToString();
            }

            sc = null;
            hsForValues = null;
            dt = null;


        }


        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }

    }

    /// <summary>
    /// Rebuilds the class and section ID lists from the checkboxes, then fetches students with Flag
    /// "NOTINSTALL" for the session's FY, the branch and those lists. The Mob key names the parent
    /// whose number to use and is left out when neither radio button is checked.
    /// </summary>
    void AppNotInstallStudent()
    {
        try
        {

            SelectedClasses();
            SelectedSection();

            SmsServicesClient sc = new SmsServicesClient();
            Hashtable hsForValues = new Hashtable();
            DataSet ds = new DataSet();

            hsForValues.Add("Identity", "GetDataForSMS");
            hsForValues.Add("Flag", "NOTINSTALL");
            hsForValues.Add("FY", Session["FY"]);

            hsForValues.Add("BranchID", ddlBranch.SelectedValue.ToString());

            hsForValues.Add("ClassID", this.CheckedClasses);

            hsForValues.Add("SectionID", this.CheckedSection);

             if (rbfather.Checked == true)
                {
                    hsForValues.Add("Mob", "Father");
                }
                else if (rbmother.Checked == true)
                {
                    hsForValues.Add("Mob", "Mother");
                }

            ds = sc.GetDataset("USP_masterBindData", hsForValues);

            // A result with no tables clears the grid and shows an alert. An empty first table
            // still binds and shows a count of 0.
            if (ds.Tables.Count > 0)
            {
                lblRecordCount.Text = ds.Tables[0].Rows.Count.ToString();
                grdData.DataSource = ds;
                grdData.DataBind();
            }
            else
            {
                ShowMessage("No Record Found !");
                grdData.DataSource = null;
                grdData.DataBind();
            }
            sc = null;
            hsForValues = null;
            ds = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }

    }


    protected void BtnSend_Click(object sender, EventArgs e)
    {
        // Sending needs the add right "True" and the branch's gateway Active value "YES" in any
        // letter case. The SMS and Both options go through the gateway; any other choice only
        // stores homework.
        if (this.ViewState["UADD"].ToString() == "True")
        {
                if (this.ViewState["Active"].ToString().ToUpper() == "YES")
                {
                    if (rbSms.Checked == true || rbBoth.Checked == true)
                    {
                        // Refreshes ViewState["MacAddress"] so SaveAllSMS logs a current value.
                        GetMacAddress();
                        GetIPAddress();
                        SendMessageStudent();
                    }
                    else
                    {
                        this.SaveHomework();
                    }
                } 
                else
                {
                    ShowMessage("Your SMS API is not Active. Please go to Admin/SMS Api to activate it.");
                }                
        }
        else
        {
            ShowMessage("Permission Denied...");
        }
    }

    /// <summary>
    /// Send Message using api to the available number;
    /// </summary>
    private void SendMessageStudent()
    {
        // Two modes follow. If the body contains [SNAME], each checked student gets a personalised
        // request. Otherwise numbers are grouped into requests of MobCount numbers each. Numbers
        // typed into txtMobile go in one further request. There is no try block, so a failed
        // request or an unparsable number leaves the method with an exception. Only the last
        // response is read at the end.
        int PostDoneFlag = 0;
        int MobCount = 0;
        string MobilePara = null;

        string Mobile = null;

        HttpWebResponse response = null;
        txtResponse.Text = String.Empty;

        // MobCount stays 0 when the stored value is empty. In the batch path that makes
        // LoopCounter >= MobCount true after every student, so each student is sent alone.
        if (this.ViewState["MobCount"].ToString() != null && this.ViewState["MobCount"].ToString() != "")
        {
            MobCount = Convert.ToInt32(this.ViewState["MobCount"].ToString());
        }

        string MsgData = txtMessageBody.Text.ToString();

        if (MsgData != null && MsgData != "")
        {
            //Send message from SMS - Start
            if (MsgData.Contains("[SNAME]"))
            {
                // Personalised path. Grid DataKeys are read by position: 0 and 1 are mobile
                // numbers, 2 the name, 3 the admission number, 5 the class and 6 the section.
                if (grdData.Visible == true)
                {
                    foreach (GridViewRow grdRow in grdData.Rows)
                    {
                        CheckBox chk = (CheckBox)grdRow.FindControl("chkGrdDataChild");

                        if (chk.Checked == true)
                        {
                            api = this.ViewState["API"].ToString();
                            MessageMatter = txtMessageBody.Text.ToString();

                            // For example, "Dear [SNAME], [CSEC]" becomes the row's name with
                            // class 5 and section A written as "5-A".
                            MessageMatter = MessageMatter.Replace("[SNAME]", grdData.DataKeys[grdRow.RowIndex].Values[2].ToString());

                            if (MsgData.Contains("[CLASS]"))
                            {
                                MessageMatter = MessageMatter.Replace("[CLASS]", grdData.DataKeys[grdRow.RowIndex].Values[5].ToString());
                            }                                

                            if (MsgData.Contains("[CSEC]"))
                            {
                                MessageMatter = MessageMatter.Replace("[CSEC]", grdData.DataKeys[grdRow.RowIndex].Values[5].ToString() + "-" + grdData.DataKeys[grdRow.RowIndex].Values[6].ToString());
                            }

                            if (MsgData.Contains("[ADMNO]"))
                            {
                                MessageMatter = MessageMatter.Replace("[ADMNO]", grdData.DataKeys[grdRow.RowIndex].Values[3].ToString());
                            }
                            if (MsgData.Contains("[DATED]"))
                            {
                                MessageMatter = MessageMatter.Replace("[DATED]", txtFromDate.Text.ToString());
                            }

                            if (rbmother.Checked == true)
                            {
                                // With the mother option, key 1 is used when it is not empty,
                                // otherwise key 0. Convert.ToInt64 followed by ToString normalises
                                // the number, so " 09876" is sent as "9876". Non-numeric text
                                // throws FormatException.
                                api = api.Replace("[mob]", Convert.ToInt64(grdData.DataKeys[grdRow.RowIndex].Values[1].ToString() != "" ? grdData.DataKeys[grdRow.RowIndex].Values[1] : grdData.DataKeys[grdRow.RowIndex].Values[0]).ToString());
                            }
                            else
                            {
                                api = api.Replace("[mob]", Convert.ToInt64(grdData.DataKeys[grdRow.RowIndex].Values[0]).ToString());
                            }
                            // URL-encoding keeps spaces, ampersands and other reserved characters
                            // in the message from breaking the query string.
                            api = api.Replace("[msg]", HttpUtility.UrlEncode(MessageMatter));

                            StringBuilder sb = new StringBuilder();
                            // The template is used as a format string with no arguments, so it
                            // must not contain { or } characters.
                            sb.AppendFormat(api);
                            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(sb.ToString());
                            // Closes the previous reply before the next request, so only one
                            // response is held open. The last one is read after the loop.
                            if (response != null)
                            {
                                response.Close();
                            }
                            response = (HttpWebResponse)req.GetResponse();
                            PostDoneFlag = 1;

                            // Logs the admission number, the personalised text and the row's key-0
                            // number.
                            SaveAllSMS(grdData.DataKeys[grdRow.RowIndex].Values[3].ToString(), MessageMatter, grdData.DataKeys[grdRow.RowIndex].Values[0].ToString());
                            // SaveHomework runs after every personalised send. With App or Both
                            // selected, it inserts once per sent student for each checked class
                            // and section pair.
                            SaveHomework();
                        }
                    }
                }

                // Typed numbers all receive the message body as written, with placeholders not
                // substituted. "98765 , 12345,," splits into two entries with empties removed, and
                // each is trimmed and parsed, giving "98765,12345".
                if (txtMobile.Text.ToString() != null && txtMobile.Text.ToString() != "")
                {
                    api = this.ViewState["API"].ToString();
                    MessageMatter = txtMessageBody.Text.ToString();
                    api = api.Replace("[mob]", string.Join(",", txtMobile.Text.Split(new Char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(n => Convert.ToInt64(n.Trim()).ToString()).ToArray()));
                    api = api.Replace("[msg]", HttpUtility.UrlEncode(MessageMatter));

                    StringBuilder sb = new StringBuilder();
                    sb.AppendFormat(api);
                    HttpWebRequest req = (HttpWebRequest)WebRequest.Create(sb.ToString());
                    // From here on, response refers to this reply, which is the one read at the
                    // end.
                    response = (HttpWebResponse)req.GetResponse();


                    string[] Mobiles = txtMobile.Text.Split(new Char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                    foreach (string m in Mobiles)
                    {
                        // Each typed entry is logged with an empty admission number and its
                        // untrimmed text.
                        SaveAllSMS("", MessageMatter, m);
                    }

                    PostDoneFlag = 1;
                }

            }
            else
            {
                MobilePara = "";

                int LoopCounter = 0;
                int Counter1 = 0;

                //if 2 mobile nos per id then get half the limit
                if (rbmother.Checked == true)
                {
                    // Halved with the mother option, e.g. 50 becomes 25. Integer division turns 1
                    // into 0.
                    MobCount = MobCount / 2;
                }

                if (grdData.Visible == true)
                {
                    foreach (GridViewRow grdRow in grdData.Rows)
                    {
                        CheckBox chk = (CheckBox)grdRow.FindControl("chkGrdDataChild");

                        if (chk.Checked == true)
                        {
                            // Counter1 and LoopCounter both count students added since the last
                            // request; both are reset when a batch is sent.
                            Counter1 = Counter1 + 1;

                            api = this.ViewState["API"].ToString();
                            MessageMatter = txtMessageBody.Text.ToString();

                            if (rbmother.Checked == true)
                            {
                                if (grdData.DataKeys[grdRow.RowIndex].Values[1].ToString() != null && grdData.DataKeys[grdRow.RowIndex].Values[1].ToString() != "")
                                {
                                    Mobile = grdData.DataKeys[grdRow.RowIndex].Values[1].ToString();
                                }
                                else
                                {
                                    Mobile = grdData.DataKeys[grdRow.RowIndex].Values[0].ToString();
                                }
                            }
                            else
                            {
                                Mobile = grdData.DataKeys[grdRow.RowIndex].Values[0].ToString();
                            }

                            string AdmissionNo = grdData.DataKeys[grdRow.RowIndex].Values[3].ToString();
                            // Each student is logged when added to the batch, with the message as
                            // typed.
                            SaveAllSMS(AdmissionNo, MessageMatter, Mobile);

                            MobilePara = MobilePara + Mobile + ",";
                            LoopCounter = LoopCounter + 1;

                            // With MobCount 2 and students A, B and C checked: after B,
                            // LoopCounter reaches 2 and "A,B" is sent. C is added next, and the
                            // loop ends with Counter1 at 1, so the block after the loop sends "C".
                            if (LoopCounter >= MobCount)
                            {
                                string MobString = MobilePara;

                                string MobileNos = MobString.TrimEnd(',');

                                // Batch numbers are the raw DataKey text, not normalised through
                                // Int64 as in the personalised path.
                                api = api.Replace("[mob]", MobileNos);
                                api = api.Replace("[msg]", HttpUtility.UrlEncode(MessageMatter));

                                StringBuilder sb = new StringBuilder();
                                sb.AppendFormat(api);
                                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(sb.ToString());
                                response = (HttpWebResponse)req.GetResponse();

                                LoopCounter = 0;
                                Counter1 = 0;
                                // Concatenating null with a string gives that string, so the next
                                // batch starts from an empty list.
                                MobilePara = null;
                                Mobile = null;
                                MobileNos = null;

                                PostDoneFlag = 1;
                                SaveHomework();
                            }
                        }
                    }
                    // Sends the remaining batch. api still holds its placeholders because it was
                    // reloaded at the last checked row, and that row did not trigger a send.
                    if (Counter1 > 0)
                    {
                        string MobString = MobilePara;

                        string MobileNos = MobString.TrimEnd(',');

                        api = api.Replace("[mob]", MobileNos);
                        api = api.Replace("[msg]", HttpUtility.UrlEncode(MessageMatter));

                        StringBuilder sb = new StringBuilder();
                        sb.AppendFormat(api);
                        HttpWebRequest req = (HttpWebRequest)WebRequest.Create(sb.ToString());
                        response = (HttpWebResponse)req.GetResponse();

                        SaveHomework();
                        PostDoneFlag = 1;
                    }

                }

                // Same typed-number request as the personalised path, followed here by one
                // SaveHomework call.
                if (txtMobile.Text.ToString() != null && txtMobile.Text.ToString() != "")
                {
                    api = this.ViewState["API"].ToString();
                    MessageMatter = txtMessageBody.Text.ToString();
                    api = api.Replace("[mob]", string.Join(",", txtMobile.Text.Split(new Char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(n => Convert.ToInt64(n.Trim()).ToString()).ToArray()));
                    api = api.Replace("[msg]", HttpUtility.UrlEncode(MessageMatter));

                    StringBuilder sb = new StringBuilder();
                    sb.AppendFormat(api);
                    HttpWebRequest req = (HttpWebRequest)WebRequest.Create(sb.ToString());
                    response = (HttpWebResponse)req.GetResponse();

                    string[] Mobiles = txtMobile.Text.Split(new Char[] { ',' },StringSplitOptions.RemoveEmptyEntries);

                    foreach (string m in Mobiles)
                    {
                        SaveAllSMS("", MessageMatter, m);
                    }

                    PostDoneFlag = 1;
                    this.SaveHomework();
                }
            }
            
            //Send message from SMS - End

            if (PostDoneFlag == 1)
            {
                var Str = response.GetResponseHeader("Content-Length");
                // Shows the body of the last reply received, then closes it.
                var Tmp = new StreamReader(response.GetResponseStream());
                txtResponse.Text = "Message sent to the server. Server Response : " + Tmp.ReadToEnd();
                response.Close();
            }
        }
        else
        {
            // An empty body sends nothing and no homework is stored.
            ShowMessage("Please write a message to send");
        }
    }

    /// <summary>
    /// For the App and Both options, inserts the message as homework for every checked class
    /// crossed with every checked section. For example, 2 classes and 3 sections give 6 calls, each
    /// followed by an alert.
    /// </summary>
    public void SaveHomework()
    {

        if (rbBoth.Checked == true || rbApp.Checked == true)
        {
            foreach (GridViewRow row in grdClass.Rows)
            {
                CheckBox chkClass = (CheckBox)row.FindControl("chkChild");

                if (chkClass.Checked == true)
                {
                    foreach (GridViewRow rowSection in grdSection.Rows)
                    {
                        CheckBox chkSection = (CheckBox)rowSection.FindControl("chkSectionChild");
                        if (chkSection.Checked == true)
                        {
                            SmsServicesClient sc = new SmsServicesClient();
                            Hashtable hsForValues = new Hashtable();

                            hsForValues.Add("Identity", "InsertHomeWork");
                            hsForValues.Add("FY", Session["FY"].ToString());
                            hsForValues.Add("Classid", grdClass.DataKeys[row.RowIndex].Values[0].ToString());
                            hsForValues.Add("Sectionid", grdSection.DataKeys[rowSection.RowIndex].Values[0].ToString());
                            hsForValues.Add("UserID", Convert.ToInt32(Session["UserID"].ToString()));

                            hsForValues.Add("Date", txtFromDate.Text.ToString().Trim());
                            hsForValues.Add("HomeWork", txtMessageBody.Text.ToString());
                            // Type comes from the "value" query string, the same value kept in
                            // ViewState["TableName"].
                            hsForValues.Add("Type", Request.QueryString["value"].ToString());
                            hsForValues.Add("Subject", "All");

                            // A positive row count counts as stored; anything else is reported as
                            // a duplicate.
                            i = sc.GetExecuteQuery("USP_tblStudentGatePass", hsForValues);

                            if (i > 0)
                            {
                                ShowMessage("Updated on Application..!");
                            }
                            else
                            {
                                ShowMessage("Error Occour! Duplicate Message..");
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Writes one log row per recipient with the user ID, the server MAC address from ViewState,
    /// the text and the number. Errors become an alert instead of stopping the send loop.
    /// </summary>
    private void SaveAllSMS(string AdmnNo, string Desc,  string MobileNo)
    {
        try
        {
            
            SmsServicesClient sc    = new SmsServicesClient();
            Hashtable hsForValues   = new Hashtable();

            hsForValues.Add("identity", "Insert");

            hsForValues.Add("AdmissionNo", AdmnNo);
            hsForValues.Add("Userid", Convert.ToInt32(Session["UserID"].ToString()));
            hsForValues.Add("Macaddress", this.ViewState["MacAddress"].ToString());
            hsForValues.Add("Message", Desc);
          
            hsForValues.Add("Mobileno", MobileNo);     

            sc.GetExecuteQuery("USP_TblMessageLog", hsForValues);             
            sc = null;
            hsForValues = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    private void ShowMessage(string msg)
    {
        // JavaScriptStringEncode escapes quotes and line breaks so the text can sit inside the
        // single-quoted alert call.
        string script = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        // Every call uses the same type and key "Confirmation", so at most one such alert is
        // registered per response.
        ScriptManager.RegisterStartupScript(this, GetType(), "Confirmation", script, true);
    }

    /// <summary>
    /// Reads the web server's own interfaces, not the client's. It takes the first interface that
    /// is Up, written as hex digits with no separators, and gives an empty string when none is up.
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

    protected string GetIPAddress()
    {
        System.Web.HttpContext context = System.Web.HttpContext.Current;
        string ipAddress = context.Request.ServerVariables["HTTP_X_FORWARDED_FOR"];

        if (!string.IsNullOrEmpty(ipAddress))
        {
            string[] addresses = ipAddress.Split(',');
            if (addresses.Length != 0)
            {
                return addresses[0];
            }
        }

        return context.Request.ServerVariables["REMOTE_ADDR"];
    }

    #region CheckBOx

    /// <summary>
    /// Checking or clearing a class runs the student query again with the current selections.
    /// </summary>
    protected void ChkChild_CheckedChanged(object sender, EventArgs e)
    {
        grdData.Visible = true;
        grdData.DataBind();
        AppNotInstallStudent();        
    }

    protected void ChkSectionChild_CheckedChanged(object sender, EventArgs e)
    {
        grdData.Visible = true;
        grdData.DataBind();

        AppNotInstallStudent();       
    }

    #endregion CheckBox

    /// <summary>
    /// The mother option shows column 4 and hides column 3, then queries again with Mob set to
    /// "Mother".
    /// </summary>
    protected void Rbmother_CheckedChanged(object sender, EventArgs e)
    {
        grdData.Columns[4].Visible = true;
        grdData.Columns[3].Visible = false;

        AppNotInstallStudent();
    }

    protected void Rbfather_CheckedChanged(object sender, EventArgs e)
    {
        grdData.Columns[3].Visible = true;
        grdData.Columns[4].Visible = false;

        AppNotInstallStudent();
    }


    /// <summary>
    /// After this checkbox changes, the student list is queried again before the grid is shown and
    /// bound.
    /// </summary>
    protected void ChkParent_CheckedChanged(object sender, EventArgs e)
    {
        AppNotInstallStudent();
        grdData.Visible = true;
        grdData.DataBind();
    }

    protected void ChkSectionParent_CheckedChanged(object sender, EventArgs e)
    {
        AppNotInstallStudent();
        AppNotInstallStudent();
        grdData.Visible = true;
        grdData.DataBind();
    }
}
