/*
 * Serves a parent-facing student page: it switches which panels are shown, gates marks and live
 * classes behind publish-date and fee checks, uploads files over FTP, and colours an attendance
 * calendar. Every data call goes through SmsServicesClient with a Hashtable of parameters, where
 * an "Identity" entry picks the query branch inside a named stored procedure. Results that later
 * handlers need are kept in ViewState, Session or hidden fields, so call order matters:
 * checkpublishdate stores feepaiduptomonth, which feepaidupto reads, and feepaidupto stores ConCat
 * and feemonthid, which lnkbtnLiveClass_Click reads. Uploads go through FTPUpload, which returns a
 * remote path that callers save through the service. For attendance, grdSub_RowCommand fills dt2
 * and a hidden subject id, which Calendar2_DayRender then uses for each rendered day.
 */
using System;
using System.Linq;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using WebService;
using System.Collections;
using AjaxControlToolkit;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Web.UI.HtmlControls;
using System.Data.SqlTypes;
using System.Net;
using System.Drawing;

public partial class parent_student : System.Web.UI.Page
{
   
    #region
    /// <summary>
    /// Loads the publish date, alert message and fee-paid-up-to month for the selected term and
    /// class into ViewState. It shows the report card print button only when today has reached the
    /// publish date. When no row is found, the button is hidden and feepaiduptomonthnew is set to
    /// an empty string.
    /// </summary>
    private void checkalertmessage1()
    {
        try
        {
            SmsServicesClient proxy = new SmsServicesClient();
            Hashtable Obj_hash = new Hashtable();
            DataTable dt3 = new DataTable();
            // USP_MarksDetails is called from several methods here, and the Identity value decides
            // which result set it returns.
            Obj_hash.Add("Identity", "Alertmessage");
            string termUnit = ddlunitmarks.SelectedValue;
            string[] termUnitIds = termUnit.Split('-');
            Obj_hash.Add("TermID", ddlTerm.SelectedValue);
            Obj_hash.Add("ClassID", lblclassid.Text);
            // Needs Session["FY"] to be set. If it is missing, ToString throws and the catch below
            // ends the method with no ViewState written.
            Obj_hash.Add("FY", Session["FY"].ToString());

            dt3 = proxy.GetTable("USP_MarksDetails", Obj_hash);
            if (dt3.Rows.Count > 0)
            {
                ViewState["TermPublishdate"] = dt3.Rows[0]["publishdate"].ToString();
                ViewState["alertmessage"] = dt3.Rows[0]["alertmessage"].ToString();
                ViewState["feepaiduptomonthnew"] = dt3.Rows[0]["feepaiduptomonth"].ToString();
                string termPublishDate = ViewState["TermPublishdate"].ToString();
                // The stored text is parsed with the culture held in cinfo and rewritten as
                // year-month-day, so the second parse below does not depend on the server's
                // day/month order.
                string publishDateText = Convert.ToDateTime(termPublishDate.ToString(), cinfo).ToString("yyyy-MM-dd HH:mm:ss");
                DateTime yourDate1 = DateTime.Parse(publishDateText.ToString());
                DateTime today = System.DateTime.Today;
                // DateTime.Today is midnight, so a publish date carrying a time later in the same
                // day still fails this test until the next day.
                if (today >= yourDate1)
                {
                    btnprintReportCard.Visible = true;
                }
                else
                {
                    // Binding a null source empties the grid, so marks from an earlier selection
                    // do not stay on screen beside the message.
                    grdunitmarks.DataSource = null;
                    grdunitmarks.DataBind();
                    ShowMessage("Result not published yet");

                    btnprintReportCard.Visible = false;
                    return;
                }
            }
            else
            {
                btnprintReportCard.Visible = false;
                // Writes an empty string so that code reading this key later sees a known value
                // rather than one left from an earlier term.
                ViewState["feepaiduptomonthnew"] = "";
            }
            proxy = null;
            Obj_hash = null;
            dt3 = null;
        }
        catch (Exception ex)
        {
        }
    }

    /// <summary>
    /// Decides whether fee status allows marks to be seen and records the result for later
    /// handlers. A row from the concession check sets ConCat to "ConCat" and skips the month test.
    /// Otherwise the latest fee receipt month is stored as feemonthid, ConCat becomes "NA", and
    /// that month is compared with ViewState["feepaiduptomonth"] written earlier by
    /// checkpublishdate.
    /// </summary>
    private void feepaidupto()
    {
        try
        {
            SmsServicesClient proxy = new SmsServicesClient();
            Hashtable Obj_hash = new Hashtable();
            DataTable dt3 = new DataTable();
            Obj_hash.Add("Identity", "ChkConcessionCat");
            Obj_hash.Add("FY", Session["FY"].ToString());
          
            // Session["AdmissionID"] identifies the student; Convert.ToInt32 turns a missing value
            // into 0, which the procedure then receives.
            Obj_hash.Add("Aid", Convert.ToInt32(Session["AdmissionID"]));

            dt3 = proxy.GetTable("USP_MarksDetails", Obj_hash);
            if (dt3.Rows.Count > 0)
            {
                // No feemonthid is stored on this path; lnkbtnLiveClass_Click checks ConCat for
                // "NA" before it reads feemonthid, so it does not need one here.
                ViewState["ConCat"] = "ConCat";
               
            }
            else
            {
                SmsServicesClient proxy1 = new SmsServicesClient();
                Hashtable Obj_hash1 = new Hashtable();
                DataTable dt2 = new DataTable();
                Obj_hash1.Add("Identity", "FeeReceiptMonth");
                 Obj_hash1.Add("FY", Session["FY"].ToString());
                Obj_hash1.Add("Aid", Convert.ToInt32(Session["AdmissionID"]));

                dt2 = proxy1.GetTable("USP_MarksDetails", Obj_hash1);
                if (dt2.Rows.Count > 0)
                {
                    ViewState["feemonthid"] = dt2.Rows[0]["feemonthid"].ToString();
                    ViewState["ConCat"] = "NA";

                    // Converted from the string just stored; a non-numeric value from the service
                    // throws, and the catch ends the method.
                    int feemonthid = Convert.ToInt32(ViewState["feemonthid"]);
                    // A key never set converts to 0, so any receipt month passes the test. An
                    // empty string, which checkpublishdate can store, throws FormatException, and
                    // the catch ends the method with grid visibility unchanged.
                    int feepaiduptomonth = Convert.ToInt32(ViewState["feepaiduptomonth"]);



                    // Example: receipt month 5 against a required month 6 hides the grid and shows
                    // the fee message; 6 against 6 takes the else branch and shows the grid.
                    if (feemonthid < feepaiduptomonth)
                    {
                        grdunitmarks.Visible = false;

                        ShowMessage("Please Clear Your Fees");
                        return;
                    }
                    else
                    {


                        grdunitmarks.Visible = true;
                    }





                }
                else
                {
                    // "0" marks a student with no receipt, so lnkbtnLiveClass_Click compares 0
                    // with the online fee id.
                    ViewState["feemonthid"] = "0";
                    ViewState["ConCat"] = "NA";
                }
                proxy1 = null;
                Obj_hash1 = null;
                dt2 = null;
            }
            proxy = null;
            Obj_hash = null;
            dt3 = null;
        }
        catch (Exception ex)
        {
        }
    }


    /// <summary>
    /// Runs the same two lookups as feepaidupto but changes nothing on screen. It stores
    /// feemonthid1 only when there is no concession row and a receipt row exists; otherwise it
    /// leaves that key as it was.
    /// </summary>
    private void feepaidupto1()
    {
        try
        {
            SmsServicesClient proxy = new SmsServicesClient();
            Hashtable Obj_hash = new Hashtable();
            DataTable dt3 = new DataTable();
            Obj_hash.Add("Identity", "ChkConcessionCat");
            Obj_hash.Add("FY", Session["FY"].ToString());

            Obj_hash.Add("Aid", Convert.ToInt32(Session["AdmissionID"]));

            dt3 = proxy.GetTable("USP_MarksDetails", Obj_hash);
            if (dt3.Rows.Count > 0)
            {
            }
            else
            {
                SmsServicesClient proxy1 = new SmsServicesClient();
                Hashtable Obj_hash1 = new Hashtable();
                DataTable dt2 = new DataTable();
                Obj_hash1.Add("Identity", "FeeReceiptMonth");
                 Obj_hash1.Add("FY", Session["FY"].ToString());
                Obj_hash1.Add("Aid", Convert.ToInt32(Session["AdmissionID"]));

                dt2 = proxy1.GetTable("USP_MarksDetails", Obj_hash1);
                if (dt2.Rows.Count > 0)
                {
                    ViewState["feemonthid1"] = dt2.Rows[0]["feemonthid"].ToString();






                }
                proxy1 = null;
                Obj_hash1 = null;
                dt2 = null;
            }
            proxy = null;
            Obj_hash = null;
            dt3 = null;
        }
        catch (Exception ex)
        {
        }
    }

    /// <summary>
    /// Checks whether the selected unit's result is published. The dropdown value is read as
    /// "term-unit": for example "3-2" sends TermID 3 and UnitID 2. A value without a hyphen, or
    /// with non-numeric parts, throws inside the try and the catch ends the method with no state
    /// written.
    /// </summary>
    private void checkpublishdate()
    {
        try
        {
            SmsServicesClient proxy = new SmsServicesClient();
            Hashtable Obj_hash = new Hashtable();
            DataTable dt3 = new DataTable();
            Obj_hash.Add("Identity", "TermPublishdate");
            string termUnit = ddlunitmarks.SelectedValue;
            string[] termUnitIds = termUnit.Split('-');
            Obj_hash.Add("TermID", Convert.ToInt32(termUnitIds[0].ToString()));
            Obj_hash.Add("UnitID", Convert.ToInt32(termUnitIds[1].ToString()));

            dt3 = proxy.GetTable("USP_MarksDetails", Obj_hash);
            if (dt3.Rows.Count > 0)
            {
                ViewState["TermPublishdate"] = dt3.Rows[0]["publishdate"].ToString();
                // Stored for feepaidupto, which runs after this method in
                // ddlunitmarks_SelectedIndexChanged and compares the receipt month against it.
                ViewState["feepaiduptomonth"] = dt3.Rows[0]["feepaiduptomonth"].ToString();

                // An empty publish date is treated the same as a future one: the grid is cleared
                // and the not-published message is shown.
                if (ViewState["TermPublishdate"].ToString() != "")
                {
                    // Parsed with the server's current culture, unlike checkalertmessage1, which
                    // parses with cinfo first.
                    DateTime yourDate = DateTime.Parse(ViewState["TermPublishdate"].ToString());
                    DateTime today = System.DateTime.Today;
                    if (today >= yourDate)
                    {
                    }
                    else
                    {

                        grdunitmarks.DataSource = null;
                        grdunitmarks.DataBind();
                        ShowMessage("Unit Result not published yet");
                        // Returning only leaves this method; the caller still runs the checks that
                        // follow it.
                        return;
                    }
                }
                else
                {
                    grdunitmarks.DataSource = null;
                    grdunitmarks.DataBind();
                    ShowMessage("Unit Result not published yet");
                    return;
                }
            }
            proxy = null;
            Obj_hash = null;
            dt3 = null;
        }
        catch (Exception ex)
        {
        }
    }

    /// <summary>
    /// Order matters here. The grid is bound first so that checkpublishdate can clear it for an
    /// unpublished unit, and feepaidupto runs last because it reads the feepaiduptomonth that
    /// checkpublishdate has just stored. Reordering would make the fee test use the value from the
    /// previous selection.
    /// </summary>
    protected void ddlunitmarks_SelectedIndexChanged(object sender, EventArgs e)
    {
        bindunitgrid();
        checkpublishdate();
        checkalertmessage();
        feepaidupto();

    }

    protected void ddlSubject_SelectedIndexChanged(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Binds the live classes for the given class and section, plus the branch in
    /// Session["STUBranchID"], from Usp_ParentLive. An empty result binds null so the grid shows no
    /// rows instead of old ones.
    /// </summary>
    private void LiveClass(int ClassID, int SectionID)
    {
        try
        {
            SmsServicesClient proxy = new SmsServicesClient();
            Hashtable Obj_hash = new Hashtable();
            DataTable dt3 = new DataTable();
            Obj_hash.Add("ClassID", ClassID);
            Obj_hash.Add("SectionID", SectionID);
            Obj_hash.Add("Identity", "LiveClass");
            Obj_hash.Add("BranchID", Session["STUBranchID"].ToString());
            dt3 = proxy.GetTable("Usp_ParentLive", Obj_hash);

            if (dt3.Rows.Count > 0)
            {
                grdShowLiveClass.DataSource = dt3;
                grdShowLiveClass.DataBind();
            }
            else
            {

                grdShowLiveClass.DataSource = null;
                grdShowLiveClass.DataBind();
            }
            proxy = null;
            Obj_hash = null;
            dt3 = null;
        }
        catch (Exception ex)
        {
        }
    }

    protected void grdShowLiveClass_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // The command name must match the CommandName set on the grid's button in the markup; the
        // clicked row's argument is kept in ViewState["ID"] for later postbacks.
        if (e.CommandName == "Edites")
        {
            string id = e.CommandArgument.ToString();
            ViewState["ID"] = id;
            lblMessage.Style.Add("display", "none");
        }
    }


    #endregion

    /// <summary>
    /// Calls feepaidupto first so that ConCat and feemonthid describe the current student before
    /// the gate below reads them. It then shows the live class panel, hides every other panel and
    /// decides whether to load the class list.
    /// </summary>
    protected void lnkbtnLiveClass_Click(object sender, EventArgs e)
    {

        feepaidupto();
        DivOnlineTest.Style.Add("display", "none");
        lblMessage.Style.Add("display", "None");
        LiveClass1.Style.Add("display", "Block");
        lblMessage.Style.Add("display", "None");
        PaidFees.Style.Add("display", "None");
        classtchr.Style.Add("display", "none");
        grdass.Style.Add("display", "None");
        ReportCard.Style.Add("display", "none");
        PayFees.Style.Add("display", "none");
        Document.Style.Add("display", "none");
        shortcut.Style.Add("display", "none");
        ParentComplaint.Style.Add("display", "none");
        ParentRequest.Style.Add("display", "none");
        PrintWork.Style.Add("display", "none");
        shortcutedit.Style.Add("display", "none");
        Gatepass.Style.Add("display", "none");
        NOTICE.Style.Add("display", "none");
        SMS.Style.Add("display", "none");
        Achievement.Style.Add("display", "none");
        ptm.Style.Add("display", "none");
        transport.Style.Add("display", "none");
        light.Style.Add("display", "none");
        light1.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        homework.Style.Add("display", "none");
        grdsubject1.Style.Add("display", "none");
        Calendar21.Style.Add("display", "none");
        Opac.Style.Add("display", "none");

        clearlbl();


        string id7 = lblonlinefeeid.Text;
        // An empty online fee id becomes "0". The second gate below uses "0" to load classes
        // without a month comparison.
        if (id7 == "" || id7 == null)
        {
            id7 = "0";
        }

        // Requires feepaidupto to have stored ConCat. If that method left through its catch before
        // writing the key, this ToString throws, and nothing here catches it.
        string conCat = ViewState["ConCat"].ToString();

        // Example: with ConCat "NA", online fee id "4" and receipt month "6", 6 >= 4 loads the
        // classes. With receipt month "3", the error overlay is shown, the grid is emptied and the
        // handler returns before clearing lblPayementStatus.
        if (ViewState["ConCat"].ToString() == "NA" && ViewState["feemonthid"].ToString() != "")
        {
            // A non-numeric lblonlinefeeid throws here; there is no catch in this handler.
            int onfeemonthid = Convert.ToInt32(id7.ToString());

            int feemonthid = Convert.ToInt32(ViewState["feemonthid"].ToString());

            if (feemonthid >= onfeemonthid)
            {
                LiveClass(Convert.ToInt32(Session["ClassID"]), Convert.ToInt32(Session["SectionID"]));
            }
            else
            {
                lblMessageReport.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>'Live Class cannot open, Please contact to school...!'</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>X</a></div></div>";



                grdShowLiveClass.DataSource = null;
                grdShowLiveClass.DataBind();
                return;
            }

        }

        // Students in a concession category, and students with no online fee id, load classes here
        // whatever their receipt month is.
        if (ViewState["ConCat"].ToString() == "ConCat" || id7 == "0")
        {
            LiveClass(Convert.ToInt32(Session["ClassID"]), Convert.ToInt32(Session["SectionID"]));
        }

        lblPayementStatus.Text = string.Empty;
    }
    /// <summary>
    /// Runs feepaidupto for its ViewState and grid side effects, then shows only the library panel.
    /// Within it, the reservation grid is shown and the issued-books grid is hidden.
    /// </summary>
    protected void lnkbtnOpac_Click(object sender, EventArgs e)
    {
        feepaidupto();
        DivOnlineTest.Style.Add("display", "none");
        lblMessage.Style.Add("display", "None");
        LiveClass1.Style.Add("display", "None");
        lblMessage.Style.Add("display", "None");
        PaidFees.Style.Add("display", "None");
        classtchr.Style.Add("display", "none");
        grdass.Style.Add("display", "None");
        ReportCard.Style.Add("display", "none");
        PayFees.Style.Add("display", "none");
        Document.Style.Add("display", "none");
        shortcut.Style.Add("display", "none");
        ParentComplaint.Style.Add("display", "none");
        ParentRequest.Style.Add("display", "none");
        PrintWork.Style.Add("display", "none");
        shortcutedit.Style.Add("display", "none");
        Gatepass.Style.Add("display", "none");
        NOTICE.Style.Add("display", "none");
        SMS.Style.Add("display", "none");
        Achievement.Style.Add("display", "none");
        ptm.Style.Add("display", "none");
        transport.Style.Add("display", "none");
        light.Style.Add("display", "none");
        light1.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        homework.Style.Add("display", "none");
        grdsubject1.Style.Add("display", "none");
        Calendar21.Style.Add("display", "none");
        Opac.Style.Add("display", "Block");
        Gridstudentissue.Visible = false;
        GridViewBookReserve.Visible = true;
        clearlbl();
    }
    /// <summary>
    /// Shows the feedback panel and hides the others. Unlike the live class and library handlers,
    /// it runs no fee check first.
    /// </summary>
    protected void lnkbtnFeedback_Click(object sender, EventArgs e)
    {
        DivOnlineTest.Style.Add("display", "none");
        lblMessage.Style.Add("display", "None");
        LiveClass1.Style.Add("display", "none");
        lblMessage.Style.Add("display", "None");
        PaidFees.Style.Add("display", "None");
        classtchr.Style.Add("display", "none");
        grdass.Style.Add("display", "None");
        ReportCard.Style.Add("display", "none");
        PayFees.Style.Add("display", "none");
        Document.Style.Add("display", "none");
        shortcut.Style.Add("display", "none");
        ParentComplaint.Style.Add("display", "none");
        ParentRequest.Style.Add("display", "none");
        PrintWork.Style.Add("display", "none");
        shortcutedit.Style.Add("display", "none");
        Gatepass.Style.Add("display", "none");
        NOTICE.Style.Add("display", "none");
        SMS.Style.Add("display", "none");
        Achievement.Style.Add("display", "none");
        ptm.Style.Add("display", "none");
        transport.Style.Add("display", "none");
        light.Style.Add("display", "none");
        light1.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        homework.Style.Add("display", "none");
        grdsubject1.Style.Add("display", "none");
        Calendar21.Style.Add("display", "none");
        Feedback.Style.Add("display", "Block");
        Opac.Style.Add("display", "none");
        clearlbl();
    }


    protected void chkIsFSE_Click(object sender, EventArgs e)
    {

    }




    /// <summary>
    /// Ticking the box locks the month dropdown, shows the proceed-to-pay button and copies the
    /// hidden lblTlists value into Session["TList"] so later postbacks can read it. The defaulter
    /// validation runs only when lblPreviousFee reads exactly "YES". Unticking unlocks the dropdown
    /// and hides the button and message again.
    /// </summary>
    protected void CheckBox1_CheckedChanged(object sender, EventArgs e)
    {
        if (CheckBox1.Checked)
        {
            ddlSelMonth.Enabled = false;
            btnProPay.Visible = true;
            if (lblPreviousFee.Text == "YES") { ValidationCheckDefaulterUnpaid(); }
            lblchkmessage.Visible = true;
            Session["TList"] = lblTlists.Value.ToString();
        }
        else
        {
            ddlSelMonth.Enabled = true;
            btnProPay.Visible = false;
            lblchkmessage.Visible = false;
        }


    }

    protected void btnUpload_Click(object sender, EventArgs e)
    {
        // The sender must be a LinkButton placed in a grdassigner row; its naming container gives
        // the row, whose index selects the data key.
        LinkButton lnLink = (LinkButton)sender;
        GridViewRow row = (GridViewRow)lnLink.NamingContainer;
        GridView gv = (GridView)row.NamingContainer;
        string id = grdassigner.DataKeys[row.RowIndex].Value.ToString();

        if (Filesub.HasFile)
        {
            string Picurl = string.Empty;
            // "Student" matches none of the Doc keys in FTPUpload, so the file comes from Filesub.
            Picurl = FTPUpload("Student");
            lblAttachmentVal.Text = Picurl;

        }
        else
        {
            lblAttachmentVal.Text = "";
        }




        // Keeps the assignment key for btnSubmit_Click, which runs on a later postback after the
        // submission panel and its fade overlay are shown.
        ViewState["FileID"] = id;
        pnlsubmition.Style.Add("display", "block");
        fade.Style.Add("display", "block");
    }
    protected void ImageButton5_Click(object sender, ImageClickEventArgs e)
    {
        pnlsubmition.Style.Add("display", "none");
        fade.Style.Add("display", "none");
    }

    /// <summary>
    /// Uploads the file chosen in the submission panel and records it against the assignment key
    /// saved by btnUpload_Click, then rebinds the assignment grid and closes the panel. Without a
    /// file nothing happens and the panel stays open.
    /// </summary>
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        if (Filesub.HasFile)
        {
            string Picurl = string.Empty;
            Picurl = FTPUpload("Submitted_Filepath");

            lblAttachmentVal.Text = System.IO.Path.GetFileName(Picurl) + " uploaded successfully";
            lblAttachmentVal.Text = Picurl;
            SmsServicesClient proxy = new SmsServicesClient();
            Hashtable Obj_hash = new Hashtable();
            Obj_hash.Add("AssignmentID", ViewState["FileID"]);

            Obj_hash.Add("PicURL", Picurl);
            Obj_hash.Add("AdmissionID", Convert.ToInt32(Session["AdmissionID"]));
             Obj_hash.Add("FY", Session["FY"]);
            // The returned count is the procedure's affected-row result; only a positive count
            // shows the success message, but the grid is rebound either way.
            int result = proxy.GetExecuteQuery("SP_AppSubmitAssigner", Obj_hash);
            if (result > 0)
            {
                ShowMessage("Submit Successfully.");
            }
            BindGridAssignment();

            pnlsubmition.Style.Add("display", "none");
            fade.Style.Add("display", "none");
        }
    }
    /// <summary>
    /// Uploads one posted file to the FTP server named in appSettings and returns its path relative
    /// to FtpUrl. Filesub is the default source; the keys "Doc1" to "Doc10" switch to the matching
    /// file_Doc control. The remote name is the folder, then a 50-character random string, then the
    /// original file name, so two uploads with the same name get different paths.
    /// </summary>
    protected string FTPUpload(string Phototype)
    {

        var ftpUrl = System.Configuration.ConfigurationManager.AppSettings["FtpUrl"];
        var ftpUser = System.Configuration.ConfigurationManager.AppSettings["FtpUser"];
        var ftpPass = System.Configuration.ConfigurationManager.AppSettings["FtpPass"];
        var ftpFolder = System.Configuration.ConfigurationManager.AppSettings["FtpFolder"];

        var ftpUrlPath = ftpUrl;
        var ftpFilePath = ftpFolder;
        string ftpFilename = GetRandomAlphanumericString(50);
        string photoname = string.Empty;
        Stream fs = null;
        byte[] inputfile = null;



        // These defaults are read before Phototype is checked, so Filesub is read on every call,
        // including calls for a Doc key.
        photoname = Path.GetFileName(Filesub.FileName);
        FileUpload ufp = Filesub;
        fs = ufp.PostedFile.InputStream;
        inputfile = Filesub.FileBytes;

        if (Phototype == "Doc1")
        {
            photoname = Path.GetFileName(file_Doc1.FileName);
            ufp = file_Doc1;
            fs = ufp.PostedFile.InputStream;
            inputfile = file_Doc1.FileBytes;
        }
        if (Phototype == "Doc2")
        {
            photoname = Path.GetFileName(file_Doc2.FileName);
            ufp = file_Doc2;
            fs = ufp.PostedFile.InputStream;
            inputfile = file_Doc2.FileBytes;
        }
        if (Phototype == "Doc3")
        {
            photoname = Path.GetFileName(file_Doc3.FileName);
            ufp = file_Doc3;
            fs = ufp.PostedFile.InputStream;
            inputfile = file_Doc3.FileBytes;
        }
        if (Phototype == "Doc4")
        {
            photoname = Path.GetFileName(file_Doc4.FileName);
            ufp = file_Doc4;
            fs = ufp.PostedFile.InputStream;
            inputfile = file_Doc4.FileBytes;
        }
        if (Phototype == "Doc5")
        {
            photoname = Path.GetFileName(file_Doc5.FileName);
            ufp = file_Doc5;
            fs = ufp.PostedFile.InputStream;
            inputfile = file_Doc5.FileBytes;
        }
        if (Phototype == "Doc6")
        {
            photoname = Path.GetFileName(file_Doc6.FileName);
            ufp = file_Doc6;
            fs = ufp.PostedFile.InputStream;
            inputfile = file_Doc6.FileBytes;
        }
        if (Phototype == "Doc7")
        {
            photoname = Path.GetFileName(file_Doc7.FileName);
            ufp = file_Doc7;
            fs = ufp.PostedFile.InputStream;
            inputfile = file_Doc7.FileBytes;
        }
        if (Phototype == "Doc8")
        {
            photoname = Path.GetFileName(file_Doc8.FileName);
            ufp = file_Doc8;
            fs = ufp.PostedFile.InputStream;
            inputfile = file_Doc8.FileBytes;
        }

        if (Phototype == "Doc9")
        {
            photoname = Path.GetFileName(file_Doc9.FileName);
            ufp = file_Doc9;
            fs = ufp.PostedFile.InputStream;
            inputfile = file_Doc9.FileBytes;
        }


        if (Phototype == "Doc10")
        {
            photoname = Path.GetFileName(file_Doc10.FileName);
            ufp = file_Doc10;
            fs = ufp.PostedFile.InputStream;
            inputfile = file_Doc10.FileBytes;
        }

        try
        {


            // The parts are joined with no separator added, so FtpUrl and FtpFolder must each end
            // with a path separator for the folder and file name to land where intended.
            FtpWebRequest ftpWebRequest = (FtpWebRequest)WebRequest.Create(ftpUrlPath + ftpFilePath + ftpFilename + photoname);
            ftpWebRequest.Method = WebRequestMethods.Ftp.UploadFile;
            ftpWebRequest.Credentials = new NetworkCredential(ftpUser, ftpPass);
            ftpWebRequest.ContentLength = inputfile.Length;
            ftpWebRequest.UsePassive = true;
            ftpWebRequest.UseBinary = true;
            ftpWebRequest.ServicePoint.ConnectionLimit = inputfile.Length;
            ftpWebRequest.EnableSsl = false;
            using (Stream request = ftpWebRequest.GetRequestStream())
            {
                // The posted stream is copied into the request, with the file's own byte array
                // passed as the read buffer.
                CopyStream(fs, request, inputfile);
            }

            using (FtpWebResponse ftpWebResponse = (FtpWebResponse)ftpWebRequest.GetResponse())
            {
                ftpWebResponse.Close();
                // The FTP URL is left out of the returned path, so the value stored in the
                // database does not depend on the server address.
                return ftpFilePath + ftpFilename + photoname;
            }

        }
        catch (WebException ex)
        {
            // An FTP failure is rethrown as a plain Exception carrying the server's status text,
            // or the WebException message when there is no FTP response.
            FtpWebResponse errorResponse = ex.Response as FtpWebResponse;
            throw new Exception(errorResponse != null ? errorResponse.StatusDescription : ex.Message);
        }
    }


    /// <summary>
    /// Rewinds the input and copies it to the output in chunks, using the supplied array as the
    /// buffer. The chunk size equals the array's length, so a buffer as long as the file usually
    /// moves it in one read. The input must be seekable for the Position reset to work.
    /// </summary>
    public static void CopyStream(Stream input, Stream output, byte[] filelenght)
    {
        input.Position = 0;
        var buffer = filelenght;
        int bytesRead;
        while ((bytesRead = input.Read(buffer, 0, buffer.Length)) > 0)
        {
            output.Write(buffer, 0, bytesRead);
        }
    }
    protected void calendarControl_SelectionChanged(object sender, EventArgs e)
    {

    }
    protected void grdsub_RowDataBound(object sender, GridViewRowEventArgs e)
    {

    }
    protected void grdSub_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // Shows attendance for the clicked subject and highlights its button. Every row's btn1 is
        // first set to green, and then the clicked row's button is set to red.
        if (e.CommandName == "SubjectName")
        {
            string subjectid = e.CommandArgument.ToString();
            getAtttendance(subjectid);
            foreach (GridViewRow gr in grdsubject.Rows)
            {
                if (gr.RowType == DataControlRowType.DataRow)
                {
                    LinkButton btn1 = gr.FindControl("btn1") as LinkButton;
                    if (btn1 != null)
                    {
                        if (gr.Cells[0].Text == subjectid)
                        {
                            btn1.BackColor = Color.Green;
                        }
                        else
                        {
                            btn1.BackColor = Color.Green;
                        }
                    }
                }
            }
            // The command source is the clicked LinkButton, and its naming container is the row
            // that gets the red highlight.
            GridViewRow row = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
            LinkButton linkButton = row.FindControl("btn1") as LinkButton;
            if (linkButton != null)
            {
                linkButton.BackColor = Color.Red;
            }
        }
    }
    /// <summary>
    /// Fetches attendance for one subject using Session["STUFY"]. The day rows in the second table
    /// are stored in the page field dt2 only when there are any; otherwise dt2 keeps what it had
    /// before. The first table must have at least one row, or the subject lookups at the end throw.
    /// </summary>
    public void getAtttendance(string subjectid)
    {
        SmsServicesClient proxy = new SmsServicesClient();
        Hashtable Obj_hash = new Hashtable();
        DataSet ds = new DataSet();
        Obj_hash.Add("FY", Session["STUFY"]);
        Obj_hash.Add("subjectid", subjectid);
        Obj_hash.Add("AdmissionID", Convert.ToInt32(Session["AdmissionID"]));
        Obj_hash.Add("Identity", "GetAttendance");
        ds = proxy.GetDataset("USP_Parent", Obj_hash);

        if (ds.Tables[1].Rows.Count > 0)
        {
            dt2 = ds.Tables[1];
        }

        lblAttSubjectName.Text = ds.Tables[0].Rows[0]["SubjectName"].ToString();
        // The hidden field keeps the subject id across postbacks so Calendar2_DayRender can reload
        // attendance on later renders.
        lblAttSubjectID.Value = ds.Tables[0].Rows[0]["subjectid"].ToString();
    }
    /// <summary>
    /// Runs once per day cell the calendar renders. Each run calls getAtttendance again, so one
    /// calendar render makes one service call per visible day. Nothing is marked until a subject
    /// has been picked and its id is stored in the hidden field.
    /// </summary>
    protected void Calendar2_DayRender(object sender, DayRenderEventArgs e)
    {

        try
        {
            if (lblAttSubjectID.Value.ToString() != "")
            {
                getAtttendance(lblAttSubjectID.Value);
                foreach (DataRow row in dt2.Rows)
                {
                    string s2 = row["Dates"].ToString();
                    WriteOnlineLog("e.Day.Date : " + Convert.ToDateTime(Convert.ToDateTime(e.Day.Date).ToShortDateString()));
                    WriteOnlineLog(" inputDate : " + Convert.ToDateTime(Convert.ToDateTime(s2).ToShortDateString()));
                    // Both sides are reduced to a date-only value through a short-date string
                    // round trip, so a Dates value with a time part still matches its calendar
                    // day.
                    if (Convert.ToDateTime(Convert.ToDateTime(e.Day.Date).ToShortDateString()) == Convert.ToDateTime(Convert.ToDateTime(s2).ToShortDateString()))
                    {
                        WriteOnlineLog(" s == s2");
                        e.Cell.Controls.Add(new Label { Text = "<br/>" });
                        e.Cell.Controls.Add(new Label { Text = row["AllDaysValues"].ToString() });

                        // Known codes are P, H, S, A and L; any other code still shows its text
                        // under the day number but gets no colour or tooltip. The S case changes
                        // only the text colour.
                        if (row["AllDaysValues"].ToString() == "P")
                        {
                            e.Cell.BackColor = System.Drawing.Color.DarkGreen;
                            e.Cell.ForeColor = System.Drawing.Color.White;
                            e.Cell.ToolTip = "Present";
                        }
                        if (row["AllDaysValues"].ToString() == "H")
                        {
                            e.Cell.BackColor = System.Drawing.Color.Yellow;

                            e.Cell.ToolTip = "Holiday";
                        }
                        if (row["AllDaysValues"].ToString() == "S")
                        {
                            e.Cell.ForeColor = System.Drawing.Color.DarkRed;

                            e.Cell.ToolTip = "Sunday";
                        }
                        if (row["AllDaysValues"].ToString() == "A")
                        {
                            e.Cell.BackColor = System.Drawing.Color.Red;
                            e.Cell.ForeColor = System.Drawing.Color.White;
                            e.Cell.ToolTip = "Absent";
                        }
                        if (row["AllDaysValues"].ToString() == "L")
                        {
                            e.Cell.BackColor = System.Drawing.Color.Cyan;
                            e.Cell.ForeColor = System.Drawing.Color.White;
                            e.Cell.ToolTip = "Late";
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Any failure is logged and the day cell renders without attendance marks.
            WriteOnlineLog("Catch: " + ex.ToString());
        }
    }

    /// <summary>
    /// Turns the selected month-range value into a comma list of month numbers, wrapping past 12:
    /// for example "8-1" gives 8,9,10,11,12,1 and "4-3" gives all twelve months. An unlisted value
    /// leaves the string empty, int.Parse then throws FormatException, and the catch writes it to
    /// the console.
    /// </summary>
    public void SelectQuatrlyMonths()
    {
        try
        {
            string months = string.Empty;

            if (ddlSelMonth.SelectedValue == "4-6")
            {
                months = "4,5,6";
            }
            else if (ddlSelMonth.SelectedValue == "4-9")
            {
                months = "4,5,6,7,8,9";
            }
            else if (ddlSelMonth.SelectedValue == "4-12")
            {
                months = "4,5,6,7,8,9,10,11,12";
            }
            else if (ddlSelMonth.SelectedValue == "4-3")
            {
                months = "4,5,6,7,8,9,10,11,12,1,2,3";
            }
            else if (ddlSelMonth.SelectedValue == "7-9")
            {
                months = "7,8,9";
            }
            else if (ddlSelMonth.SelectedValue == "7-12")
            {
                months = "7,8,9,10,11,12";
            }
            else if (ddlSelMonth.SelectedValue == "7-3")
            {
                months = "7,8,9,10,11,12,1,2,3";
            }
            else if (ddlSelMonth.SelectedValue == "10-12")
            {
                months = "10,11,12";
            }
            else if (ddlSelMonth.SelectedValue == "10-3")
            {
                months = "10,11,12,1,2,3";
            }
            else if (ddlSelMonth.SelectedValue == "1-3")
            {
                months = "1,2,3";
            }
            else if (ddlSelMonth.SelectedValue == "8-10")
            {
                months = "8,9,10";
            }
            else if (ddlSelMonth.SelectedValue == "8-1")
            {
                months = "8,9,10,11,12,1";
            }
            else if (ddlSelMonth.SelectedValue == "8-4")
            {
                months = "8,9,10,11,12,1,2,3,4";
            }
            else if (ddlSelMonth.SelectedValue == "8-7")
            {
                months = "8,9,10,11,12,1,2,3,4,5,6,7";
            }
            else if (ddlSelMonth.SelectedValue == "11-1")
            {
                months = "11,12,1";
            }
            else if (ddlSelMonth.SelectedValue == "11-4")
            {
                months = "11,12,1,2,3,4";
            }
            else if (ddlSelMonth.SelectedValue == "11-7")
            {
                months = "11,12,1,2,3,4,5,6,7";
            }
            else if (ddlSelMonth.SelectedValue == "2-4")
            {
                months = "2,3,4";
            }
            else if (ddlSelMonth.SelectedValue == "2-7")
            {
                months = "2,3,4,5,6,7";
            }
            else if (ddlSelMonth.SelectedValue == "5-7")
            {
                months = "5,6,7";
            }
            int[] monthNumbers = (months.Split(',').Select(int.Parse)).ToArray();
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex);
        }
    }

    /// <summary>
    /// Reads the branch type from the first row of USP_masterBindData into the Branchtype field.
    /// "School" hides the attendance and document links and the blinking label, and "College" shows
    /// them; any other value, or no row, leaves their visibility as it was.
    /// </summary>
    protected void GetInstututionType()
    {

        Branchtype = string.Empty;

        SmsServicesClient proxy = new SmsServicesClient();

        Hashtable Obj_hash = new Hashtable();
        DataTable dtTeacher = new DataTable();

        Obj_hash.Add("Identity", "GetBranchType");
        dtTeacher = proxy.GetTable("USP_masterBindData", Obj_hash);

        if (dtTeacher.Rows.Count > 0)
        {
            Branchtype = dtTeacher.Rows[0]["BranchType"].ToString();
        }


        if (dtTeacher.Rows.Count > 0)
        {
            if (dtTeacher.Rows[0]["BranchType"].ToString() == "School")
            {
                lnkattendance.Visible = false;
                lnkbtndocument.Visible = false;
                lblBlink.Visible = false;
            }
            else if (dtTeacher.Rows[0]["BranchType"].ToString() == "College")
            {
                lnkattendance.Visible = true;
                lnkbtndocument.Visible = true;
                lblBlink.Visible = true;
            }
        }
    }



    /// <summary>
    /// Shows the document panel and the report message label, hides the other panels, and then
    /// calls GetFeeRemainingMonth.
    /// </summary>
    protected void lnkbtndocument_Click(object sender, EventArgs e)
    {

        gdvUnitMarks.Style.Add("display", "none");
        LiveClass1.Style.Add("display", "none");
        Dvgallery.Style.Add("display", "none");
        divvideo.Style.Add("display", "none");
        homework.Style.Add("display", "none");
        DivOnlineTest.Style.Add("display", "none");
        grdevent.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        lblMessageReport.Style.Add("display", "block");
        classtchr.Style.Add("display", "none");
        ReportCard.Style.Add("display", "none");
        grdass.Style.Add("display", "None");
        Gatepass.Style.Add("display", "none");
        NOTICE.Style.Add("display", "none");
        SMS.Style.Add("display", "none");
        Achievement.Style.Add("display", "none");
        ptm.Style.Add("display", "none");
        transport.Style.Add("display", "none");
        PayFees.Style.Add("display", "none");
        Document.Style.Add("display", "block");
        shortcut.Style.Add("display", "none");
        PaidFees.Style.Add("display", "none");
        ParentComplaint.Style.Add("display", "none");
        ParentRequest.Style.Add("display", "none");
        PrintWork.Style.Add("display", "none");
        shortcutedit.Style.Add("display", "none");
        light.Style.Add("display", "none");
        light1.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        Opac.Style.Add("display", "none");
        clearlbl();
        lblPayementStatus.Text = string.Empty;
        GetFeeRemainingMonth();
    }





    /// <summary>
    /// Uploads a new file through the "Doc1" key and saves its path for the current admission. The
    /// controls are then reset and the images rebound. When no file was uploaded, the upload and
    /// edit controls are shown again so the user can retry.
    /// </summary>
    protected void editSign_Click(object sender, EventArgs e)
    {
        FileUpload fuSign = file_Doc1;
        string fileName = null;


        if (fuSign.HasFile && fuSign.PostedFile != null)
        {
            fileName = FTPUpload("Doc1");

            UpdateDoc1Path(Session["AdmissionID"].ToString(), fileName);

        }

        lblMessage.Style.Add("display", "none");
        lblSearchMeassage.Style.Add("display", "none");
        file_Doc1.Visible = true;
        viewSign.Visible = false;
        editSign.Visible = false;
        Bindimages();
        if (fileName == null)
        {
            file_Doc1.Visible = true;
            editSign.Visible = true;
        }
        // The startup script runs the page's OnClickLbrad function with 'rad7' after the postback
        // renders.
        ScriptManager.RegisterStartupScript(this, this.GetType(),
  "function", "OnClickLbrad('rad7');", true);
    }

    /// <summary>
    /// Saves a document path with Identity "UpdateDocument" in USP_Parent, sending
    /// Session["AdmissionID"] as the admission. Only a positive affected-row count shows the
    /// success message; otherwise nothing is shown.
    /// </summary>
    private void UpdateDoc1Path(string admissionID, string D1url)
    {
        SmsServicesClient proxy = new SmsServicesClient();    //Calling SmsServiceAPI                        
        Hashtable Obj_hash = new Hashtable();                   //get hashtable object           
        DataTable dt2 = new DataTable();                             //get datatable object
        Obj_hash.Add("Identity", "UpdateDocument");                 //Required Parameters for the respective StoreProcedure
        Obj_hash.Add("AdmissionID", Session["AdmissionID"]);                  //Required Parameters for the respective StoreProcedure
        Obj_hash.Add("D1url", D1url);                  //Required Parameters for the respective StoreProcedure
        

        int result = proxy.GetExecuteQuery("USP_Parent", Obj_hash);
        if (result > 0)
        {
            ShowMessage("Submit Successfully.");
        }
    }
}
