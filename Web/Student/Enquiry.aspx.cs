/*
 * Serves a page for recording enquiries: it lists them in a paged grid filtered by date and
 * optional search text, and opens a popup form to add, edit, delete or print one. Every data call
 * goes through WebService.SmsServicesClient, which gets a Hashtable of parameters plus an
 * "Identity" value that picks the operation inside a stored procedure, mostly USP_tblEnquiry. On
 * the first request Page_Load stores string permission flags ("True"/"False") in ViewState, and
 * each handler checks the matching flag before it acts. The selected record ID, the current page
 * and the total record count also live in ViewState, so the grid, paging, update and print
 * handlers depend on earlier postbacks. After a new enquiry is saved, a message built from a
 * stored template is sent through an HTTP URL and then logged.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Globalization;
using System.Net;

public partial class Student_Enquiry : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Typed access to the current request's profile, cast to the default profile type.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
    }

    /// <summary>
    /// Exposes the HttpApplication that is handling the current request.
    /// </summary>
    protected System.Web.HttpApplication ApplicationInstance
    {
        get { return this.Context.ApplicationInstance; }
    }
    /// <summary>
    /// Sends requests without a UserID in session to the login page; otherwise, on the first load
    /// only, it sets up dates, the server MAC address, any uploaded photo, the permission flags and
    /// the first grid page.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                // The invariant culture keeps the '/' separators literal; the txtDate lines below
                // use the current culture's date separator instead.
                txtSerachDate.Text = DateTime.Now.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                // Called here so ViewState["MacAddress"] exists before SaveAllSMS reads it after a
                // save.
                GetMacAddress();
                //Student Photo Save Code Start

                if (Request.InputStream.Length > 0)
                {
                    // A non-empty request body is treated as a captured photo; it is written under
                    // ~/Captures and its URL is left in session for GetCapturedImage to pick up.
                    using (StreamReader reader = new StreamReader(Request.InputStream))
                    {
                        string hexString = Server.UrlEncode(reader.ReadToEnd());
                        // The file name is the current time, down to the second, in 12-hour form.
                        string date = DateTime.Now.ToString("dd-MM-yy hh-mm-ss");
                        string imageName = string.Format("~/Captures/{0}.png", date);
                        File.WriteAllBytes(Server.MapPath(imageName), ConvertHexToBytes(hexString));
                        // ResolveUrl turns the "~/" path into a URL the browser can load.
                        Session["CapturedImage"] = ResolveUrl(imageName);
                    }
                }

                //Student Photo Save Code End
                this.ViewState["PageNumber"] = 1;
                // Only the ADMIN and USER types are handled; for any other type no flags are set
                // and no grid is bound.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    // Admins get every flag without a lookup; the flags are strings, and every
                    // handler compares them with "True".
                    this.ViewState["UADD"] = "True";
                    this.ViewState["UDELETE"] = "True";
                    this.ViewState["UEDIT"] = "True";
                    this.ViewState["UPRINT"] = "True";
                    this.ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    txtDate.Text = System.DateTime.Now.ToString("dd/MM/yyyy");
                    //Bind the GridView with result 
                    BindGridShowAll();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // Fills the five flags from USP_login; if the lookup fails or finds no row
                    // they are all "False", so the view check below fails.
                    CheckPermission();
                    if (this.ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        txtDate.Text = System.DateTime.Now.ToString("dd/MM/yyyy");
                        BindGridShowAll();
                        //Bind the GridView with result 
                    }
                    else
                    {
                        // Without view rights the grid is never bound and only a popup with this
                        // message is shown.
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>" +
                        "Permission Denied...You can't see the Page!</h4>" +
                        "<button class='popupclose btn btn-danger' data-dismiss='alert'" +
                        " aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
            }
        }
        else
        {
            // Passing true ends the response at once, so none of the code above runs for anonymous
            // requests.
            Response.Redirect("~/Login.aspx", true);
        }
    }

    /// <summary>
    /// Looks up this user's rights for the "Enquiry" menu using the credentials held in session,
    /// and copies them into the ViewState flags.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient db = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "CheckPermission");
            ht.Add("UserName", Session["UserName"]);
            ht.Add("Password", Session["Password"]);
            ht.Add("MenuName", "Enquiry");
            // USP_login with Identity "CheckPermission" is expected to return one row with UADD,
            // UDELETE, UEDIT, UPRINT and UVIEW columns.
            dt = db.GetTable("USP_login", ht);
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
                this.ViewState["UADD"] = "False";
                this.ViewState["UDELETE"] = "False";
                this.ViewState["UEDIT"] = "False";
                this.ViewState["UPRINT"] = "False";
                this.ViewState["UVIEW"] = "False";
            }
            db = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            // On any error every right is denied and the error text is shown.
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblErrormsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Loads one page of enquiries for the session's financial year and the chosen date, with
    /// optional search text, and shows the total count; on any exception the grid is left as it
    /// was.
    /// </summary>
    private void BindGridShowAll()
    {
        try
        {
            
            WebService.SmsServicesClient db = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("FY", Session["FY"]);

            // A page number typed into txtPageNo wins over the stored one; imgPrev, imgNext and
            // the search button clear that box so the ViewState page is used. Non-numeric text
            // makes Convert throw, and the catch below swallows it.
            if ( txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                ht.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                ht.Add("PageNumber", Convert.ToInt32(this.ViewState["PageNumber"]));
            }
            // The search key is added only when there is text, so the procedure can treat a
            // missing key as "no filter".
            if (txtSearch.Text != null && txtSearch.Text != string.Empty && txtSearch.Text != "")
            {
                ht.Add("search", txtSearch.Text.Trim());
            }
            // The date filter is always sent, even when the box is empty.
            ht.Add("Date", txtSerachDate.Text.Trim());
            ht.Add("Identity", "GridBind");
            dt = db.GetTable("USP_tblEnquiry", ht);
            if (dt.Rows.Count > 0)
            {
                grdShowAll.DataSource = dt;
                grdShowAll.DataBind();
                
                // The "count" column in the first row holds the total number of matching records,
                // not the rows on this page; btnGo_Click and imgNext_Click read it back from
                // ViewState["CountRecord"].
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                this.ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                // Binding the empty table clears rows left over from an earlier page.
                grdShowAll.DataSource = dt;
                grdShowAll.DataBind();
                
                lblRecordCount.Text = "0";
                this.ViewState["CountRecord"] = 0;
            }
            
        }
        catch (Exception)
        {
        }
    }
    /// <summary>
    /// The button text picks the mode: "Save" inserts a new enquiry and "Update" changes the record
    /// whose ID is in ViewState. Each mode also needs its own flag, UADD or UEDIT; anything else
    /// shows Permission Denied.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblShowMsg.Style.Add("display", "Block");
        try
        {
            if (btnSave.Text == "Save" && this.ViewState["UADD"].ToString() == "True")
            {
                WebService.SmsServicesClient db = new WebService.SmsServicesClient();
                Hashtable ht = new Hashtable();
                ht.Add("FY", Session["FY"]);
                ht.Add("EnquiryBy", txtEnquiryBy.Text);
                ht.Add("Date", txtDate.Text);
                ht.Add("MobileNo", txtMobileNo.Text);
                ht.Add("Subject", txtSubject.Text);
                ht.Add("Description", txtDescription.Text);
                ht.Add("Address", txtAddress.Text);
                ht.Add("Identity", "Insert");
                // GetExecuteQuery returns a count, and any value above zero counts as success.
                int res = db.GetExecuteQuery("USP_tblEnquiry", ht);
                if (res > 0)
                {

                    lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>" +
                    "Record Saved Sucessfully</h4>" +
                    "<button class='popupclose btn btn-success' data-dismiss='alert'" +
                    " aria-label='close' runat='server'>Close</a></div></div>";
                    BindGridShowAll();
                }
                else
                {
                    lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>" +
                    "Record Not Saved !!</h4>" +
                    "<button class='popupclose btn btn-danger' data-dismiss='alert'" +
                    " aria-label='close' runat='server'>Close</a></div></div>";
                }
                db = null;
                ht = null;
                // Runs after the insert whatever its result, with the 91 prefix added to the typed
                // number; SendSMS swallows its own errors, so a failed send does not change the
                // message above.
                SendSMS("91"+txtMobileNo.Text.Trim()); // For SMS Sending
            }
            else if (btnSave.Text == "Update" && this.ViewState["UEDIT"].ToString() == "True")
            {
                lblShowMsg.Style.Add("display", "block");
                WebService.SmsServicesClient db = new WebService.SmsServicesClient();
                Hashtable ht = new Hashtable();
                // ViewState["ID"] is set by the "Edits" grid command; if it was never set,
                // Convert.ToInt32 of null gives 0.
                ht.Add("ID", Convert.ToInt32(this.ViewState["ID"]));
                ht.Add("FY", Session["FY"]);
                ht.Add("EnquiryBy", txtEnquiryBy.Text);
                ht.Add("Date", txtDate.Text);
                ht.Add("MobileNo", txtMobileNo.Text);
                ht.Add("Subject", txtSubject.Text);
                ht.Add("Description", txtDescription.Text);
                ht.Add("Address", txtAddress.Text);
                ht.Add("Identity", "Update");
                int res = db.GetExecuteQuery("USP_tblEnquiry", ht);
                if (res > 0)
                {
                    lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>" +
                    "Record Updated Sucessfully</h4>" +
                    "<button class='popupclose btn btn-success' data-dismiss='alert'" +
                    " aria-label='close' runat='server'>Close</a></div></div>";
                    BindGridShowAll();
                }
                else
                {
                    lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>" +
                    "Record Not Updated</h4>" +
                    "<button class='popupclose btn btn-danger' data-dismiss='alert'" +
                    " aria-label='close' runat='server'>Close</a></div></div>";
                }
                db = null;
                ht = null;
            }
            else
            {
                lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>" +
                "Permission Denied...</h4>" +
                "<button class='popupclose btn btn-danger' data-dismiss='alert'" +
                " aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblShowMsg.ForeColor = Color.Red;
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Handles the grid row buttons; the CommandArgument is expected to be the enquiry ID as text.
    /// </summary>
    protected void grdShowAllGatePassStudent_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // Editing needs no flag here, because the edit flag is checked only when Update is pressed
        // in btnSave_Click.
        if (e.CommandName == "Edits")
        {
            lblShowMsg.Style.Add("display", "none");
            lblErrormsg.Style.Add("display", "none");
            string i = e.CommandArgument.ToString();
            // Kept for the later Update and Print postbacks.
            this.ViewState["ID"] = i;
            lblShowMsg.Text = string.Empty;
            lblShowMsg.Style.Add("display", "none");
            // light and fade are the popup form and its backdrop.
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            GetData(Convert.ToInt32(i));
        }
        if (e.CommandName == "Deletes")
        {
            lblErrormsg.Style.Add("display", "Block");
            // Deleting needs the UDELETE flag; the record is removed at once, with no confirmation
            // step.
            if (this.ViewState["UDELETE"].ToString() == "True")
            {
                string i = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(i));
            }
            else
            {
                lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>" +
                "Permission Denied...</h4>" +
                "<button class='popupclose btn btn-danger' data-dismiss='alert'" +
                " aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }
    /// <summary>
    /// Fetches one enquiry by ID and fills the popup form, then switches the save button to
    /// "Update" mode.
    /// </summary>
    private void GetData(int ID)
    {
        try
        {
            WebService.SmsServicesClient db = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("ID", ID);
            ht.Add("Identity", "GetData");
            dt = db.GetTable("USP_tblEnquiry", ht);
            if (dt.Rows.Count > 0)
            {
                // Clears first so fields that are empty in the record do not keep values from an
                // earlier record.
                Clear();
                if (dt.Rows[0]["Date"].ToString() != null && dt.Rows[0]["Date"].ToString() != "")
                {
                    txtDate.Text = dt.Rows[0]["Date"].ToString();
                }
                if (dt.Rows[0]["EnquiryBy"].ToString() != null && dt.Rows[0]["EnquiryBy"].ToString() != "")
                {
                    txtEnquiryBy.Text = dt.Rows[0]["EnquiryBy"].ToString();
                }
                if (dt.Rows[0]["MobileNo"].ToString() != null && dt.Rows[0]["MobileNo"].ToString() != "")
                {
                    txtMobileNo.Text = dt.Rows[0]["MobileNo"].ToString();
                }
                if (dt.Rows[0]["Subject"].ToString() != null && dt.Rows[0]["Subject"].ToString() != "")
                {
                    txtSubject.Text = dt.Rows[0]["Subject"].ToString();
                }
                if (dt.Rows[0]["Description"].ToString() != null && dt.Rows[0]["Description"].ToString() != "")
                {
                    txtDescription.Text = dt.Rows[0]["Description"].ToString();
                }
                if (dt.Rows[0]["Address"].ToString() != null && dt.Rows[0]["Address"].ToString() != "")
                {
                    txtAddress.Text = dt.Rows[0]["Address"].ToString();
                }
                // The photo URL is set only when the column is not DBNull; otherwise Clear's
                // placeholder image stays.
                if (dt.Rows[0]["Photo"] != DBNull.Value)
                {
                    imgStudent.ImageUrl = dt.Rows[0]["Photo"].ToString(); ;
                }
            }
            db = null;
            ht = null;
            dt = null;
            // Set after the if, so the mode turns to Update even when no row came back.
            btnSave.Text = "Update";
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    
    /// <summary>
    /// Deletes an enquiry by ID and rebinds the grid when at least one row was affected; with zero
    /// rows no message is shown.
    /// </summary>
    private void Delete(int ID)
    {
        try
        {
            WebService.SmsServicesClient db = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            ht.Add("Identity", "Delete");
            ht.Add("ID", ID);
            int res = db.GetExecuteQuery("USP_tblEnquiry", ht);
            if (res > 0)
            {
                lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>" +
                "Record Deleted Successfully</h4>" +
                "<button class='popupclose btn btn-success' data-dismiss='alert'" +
                " aria-label='close' runat='server'>Close</a></div></div>";
                BindGridShowAll();
            }
            db = null;
            ht = null;
        }
        catch (Exception ex)
        {
            lblErrormsg.ForeColor = Color.Red;
            lblErrormsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Resets the form to a blank new entry: placeholder image, empty fields and today's date.
    /// </summary>
    private void Clear()
    {
        imgStudent.ImageUrl="../img/upload-image.jpg";
        txtDate.Text = string.Empty;
        txtEnquiryBy.Text = string.Empty;
        txtMobileNo.Text = string.Empty;
        txtSubject.Text = string.Empty;
        txtDescription.Text = string.Empty;
        txtAddress.Text = string.Empty;
        lblShowMsg.Style.Add("display", "none");
        // Runs after the date was emptied above, so the date field always ends up as today.
        txtDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
    }
    /// <summary>
    /// Returns the form to "Save" mode, so the next submit inserts rather than updates.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        Clear();
        btnSave.Text = "Save";
        lblShowMsg.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Jumps to the typed page if it exists. With 10 rows a page, 45 records gives Ceiling(4.5) = 5
    /// pages, so page 5 loads and page 6 is silently ignored.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        lblErrormsg.Style.Add("display", "none");
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                double RecordCount = Convert.ToDouble(this.ViewState["CountRecord"]);
                double numberofRecords = RecordCount / 10;
                double Pages = Math.Ceiling(numberofRecords);
                // Convert.ToInt32 throws on non-numeric text; the catch shows the exception
                // message.
                if (Pages >= Convert.ToInt32(txtPageNo.Text))
                {
                    this.ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    BindGridShowAll();
                }

            }
            else
            {
                lblErrormsg.Style.Add("display", "block");
                lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>" +
                "Can't go by Zero(0) or blank text.</h4>" +
                "<button class='popupclose btn btn-danger' data-dismiss='alert'" +
                " aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Starts a new search from page 1; txtPageNo is cleared so BindGridShowAll uses the ViewState
    /// page.
    /// </summary>
    protected void imgbtnSearch_Click(object sender, ImageClickEventArgs e)
    {
        this.ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindGridShowAll();
        lblShowMsg.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Opens an empty popup form in "Save" mode, but only with the UADD flag.
    /// </summary>
    protected void btnAddnew_Click(object sender, EventArgs e)
    {
        lblErrormsg.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
        if (this.ViewState["UADD"].ToString() == "True")
        {
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            Clear();
            btnSave.Text = "Save";
        }
        else
        {
            lblErrormsg.Style.Add("display", "block");
            lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>" +
            "Permission Denied...</h4>" +
            "<button class='popupclose btn btn-danger' data-dismiss='alert'" +
            " aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    /// <summary>
    /// Hides the popup and its messages and puts back the placeholder photo.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        imgStudent.ImageUrl= "../img/upload-image.jpg"; ;
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Sends the enquiry message to the given number through a templated HTTP GET, then logs it.
    /// Any error, such as a non-numeric number or a failed request, is swallowed.
    /// </summary>
    private void SendSMS(string MobileNo)
    {
        try
        {
            HttpWebResponse response = null;
            WebService.SmsServicesClient db = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataSet ds = new DataSet();
            ht.Add("Identity", "GetDataForMessageSending");
            ht.Add("ShortCode", "ENQSMS");
            ht.Add("FY", Session["FY"]);
            // The ENQSMS template row for the session's financial year provides the on/off switch,
            // the URL pattern and the message text.
            ds = db.GetDataset("USP_mstMessageTemplate", ht);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Sending happens only when the EnquirySms column is exactly "Yes".
                if (ds.Tables[0].Rows[0]["EnquirySms"].ToString() == "Yes")
                {
                    string Url = ds.Tables[0].Rows[0]["WhatsappUrl"].ToString();
                    string message = ds.Tables[0].Rows[0]["MessageMatter"].ToString();

                    // The text is read from the form fields at call time, so SendSMS must run
                    // before the form is cleared.
                    string EnquiryBy = txtEnquiryBy.Text;
                    string Subject = txtSubject.Text;

                    message = message.Replace("[ENQBY]", EnquiryBy);
                    message = message.Replace("[SUBJECT]", Subject);

                    // Parsing to Int64 and back strips spaces or leading zeros; "91" + "98765
                    // 43210" fails to parse and throws, so nothing is sent.
                    Url = Url.Replace("[mob]", Convert.ToInt64(MobileNo).ToString());
                    // The message is escaped because it goes inside the query string; the [pdf]
                    // and [img] slots are emptied.
                    Url = Url.Replace("[msg]", Uri.EscapeDataString(message));
                    Url = Url.Replace("[pdf]", "");
                    Url = Url.Replace("[img]", "");

                    // This ServicePointManager setting is process-wide, not limited to this
                    // request.
                    ServicePointManager.Expect100Continue = true;
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url);
                    // GetResponse throws on an HTTP error status, so in that case the message is
                    // not logged.
                    response = (HttpWebResponse)request.GetResponse();
                    response.Close();

                    SaveAllSMS(message, MobileNo); // for saving sms send to process
                }
            }
            db = null;
            ht = null;
            ds = null;
        }
        catch (Exception)
        {
        }
    }
    /// <summary>
    /// Steps back one page if the current page is above 1; txtPageNo is cleared so the ViewState
    /// page is used.
    /// </summary>
    protected void imgPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblShowMsg.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(this.ViewState["PageNumber"]) > 1)
            {
                this.ViewState["PageNumber"] = Convert.ToInt32(this.ViewState["PageNumber"]) - 1;
                BindGridShowAll();
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Moves forward one page when the test below passes. Example: 45 records on page 2 gives 45 /
    /// 2 = 22.5, Ceiling 23, which is above 10, so page 3 loads.
    /// </summary>
    protected void imgNext_Click(object sender, ImageClickEventArgs e)
    {
        lblShowMsg.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            double RecordCount = Convert.ToDouble(this.ViewState["CountRecord"]);
            double numberofRecords = RecordCount / Convert.ToDouble(this.ViewState["PageNumber"]);
            double Pages = Math.Ceiling(numberofRecords);
            if (Pages > 10)
            {
                this.ViewState["PageNumber"] = Convert.ToInt32(this.ViewState["PageNumber"]) + 1;
                BindGridShowAll();
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    private static byte[] ConvertHexToBytes(string hex)
    {
        // One byte is allocated for each two characters: a 10-character string gives 5 bytes, and
        // an odd length rounds down.
        byte[] bytes = new byte[hex.Length / 2];
        for (int i = 0; i < hex.Length; i += 2)
        {
        }
        return bytes;
    }

    /// <summary>
    /// Page method callable from client script, with session enabled so it can read the URL stored
    /// by Page_Load.
    /// </summary>
    [System.Web.Services.WebMethod(EnableSession = true)]
    public static string GetCapturedImage()
    {
        string url = HttpContext.Current.Session["CapturedImage"].ToString();
        // The stored URL is cleared once read, so a second call without a new capture finds null
        // in session.
        HttpContext.Current.Session["CapturedImage"] = null;
        return url;
    }
    /// <summary>
    /// Records a sent message in USP_TblMessageLog with the user ID, the server MAC address stored
    /// by GetMacAddress and the type "ENQUIRY"; failures are shown as a browser alert.
    /// </summary>
    private void SaveAllSMS(string Desc, string MobileNo)
    {
        try
        {

            WebService.SmsServicesClient db = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();

            ht.Add("identity", "Insert");
            ht.Add("AdmissionNo", "");
            // Session["UserID"] must hold an integer string, or Convert throws and the catch shows
            // an alert.
            ht.Add("Userid", Convert.ToInt32(Session["UserID"].ToString()));
            ht.Add("Macaddress", this.ViewState["MacAddress"].ToString());
            ht.Add("Message", Desc.ToString());
            ht.Add("Type", "ENQUIRY");
            ht.Add("Mobileno", MobileNo.ToString());

            int res = db.GetExecuteQuery("USP_TblMessageLog", ht);

            db = null;
            ht = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Returns the MAC address of the first network interface that is up on the machine running
    /// this code, not on the browser's machine, and stores it in ViewState; it is empty when no
    /// interface is up.
    /// </summary>
    private string GetMacAddress()
    {
        string macAddresses = string.Empty;

        foreach (System.Net.NetworkInformation.NetworkInterface nic in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces())
        {
            if (nic.OperationalStatus == System.Net.NetworkInformation.OperationalStatus.Up)
            {
                macAddresses += nic.GetPhysicalAddress().ToString();
                // Stops at the first interface that is up, so only one address is ever kept.
                break;
            }
        }

        this.ViewState["MacAddress"] = macAddresses;
        return macAddresses;
    }
    /// <summary>
    /// Shows msg as a browser alert once the page loads.
    /// </summary>
    private void ShowMessage(string msg)
    {
        // JavaScriptStringEncode escapes quotes and line breaks so the text cannot end the
        // single-quoted string early.
        string alert = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        // The fixed key "Confirmation" means only one such alert is registered per request.
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", alert, true);
    }
    /// <summary>
    /// Opens the report page for the record chosen by the "Edits" command; it needs the UPRINT flag
    /// and a stored ID.
    /// </summary>
    protected void btnPrint_Click(object sender, EventArgs e)
    {
        if (this.ViewState["UPRINT"].ToString() == "True")
        {
            var serverURL = HttpContext.Current.Request.Url.Authority; // For Ports

            if (this.ViewState["ID"] == null)
            {
                ShowMessage("Please select a record to print.");
                return;
            }
            // false lets the page finish its life cycle instead of ending the response at once.
            Response.Redirect("~/elsaTec/ReportViewer.aspx?value=EnquiryForm&ID=" + this.ViewState["ID"].ToString(), false);
        }
        else
        {
            lblShowMsg.Style.Add("Display", "block");
            lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>" +
            "Permission Denied...</h4>" +
            "<button class='popupclose btn btn-danger' data-dismiss='alert'" +
            " aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    /// <summary>
    /// A new date filter starts from page 1 so the stored page number cannot point past the new
    /// results.
    /// </summary>
    protected void txtSerachDate_TextChanged(object sender, EventArgs e)
    {
        this.ViewState["PageNumber"] = 1;
        BindGridShowAll();
        lblShowMsg.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
    }
}
