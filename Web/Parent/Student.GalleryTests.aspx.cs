/*
 * Runs a parent-facing page that switches between sections by writing CSS display values onto
 * server controls, and fills grids, labels and a dropdown from a web service client. Every data
 * method builds a Hashtable whose "Identity" entry picks an operation, mostly adds class, section,
 * year or admission values from labels and Session, and passes it with a procedure name to
 * GetTable or GetDataset. Paging state lives in ViewState under "PageNumber" and "CountRecord".
 * The online-test methods share "TitleID", which BindGridOnlineTest1 writes before
 * BindGridOnlineTest2 and lnkbtnexam_Click read. Most data methods catch exceptions and report the
 * message, while bindvideo, bindunit and bindSubject discard them and checkalertmessage lets them
 * propagate.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data;
using System.Collections;
using WebService;
using System.IO;
using System.Net;
public partial class parent_student : System.Web.UI.Page
{



    /// <summary>
    /// Loads one page of the class's subject-teacher grid. The page number comes from txtclasspgno
    /// when it holds something other than blank or "0", and otherwise from ViewState "PageNumber",
    /// where Convert.ToInt32 turns a missing entry into 0. The record label takes the "count"
    /// column of the first returned row, not the number of rows bound. An empty result clears the
    /// grid and shows "0", and any failure goes to ShowMessage.
    /// </summary>
    private void BindGridSubjectTeacher()
    {
        try
        {
            SmsServicesClient ws = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "GetData");
            ht.Add("FY", Session["FY"]);

            // Both IDs are parsed from label text, so an empty or non-numeric label throws
            // FormatException here and the grid is not rebound.
            ht.Add("ClassID", Convert.ToInt32(lblclassid.Text));
            ht.Add("SectionID", Convert.ToInt32(lblsectionid.Text));
            if (txtclasspgno.Text != null && txtclasspgno.Text != string.Empty && txtclasspgno.Text != "" && txtclasspgno.Text != "0")
            {
                ht.Add("PageNumber", Convert.ToInt32(txtclasspgno.Text.Trim()));
            }
            else
            {
                ht.Add("PageNumber", Convert.ToInt32(this.ViewState["PageNumber"]));
            }

            dt = ws.GetTable("USP_mstTeacherClassSubject", ht);
            if (dt.Rows.Count > 0)
            {

                GridSubjectTeacher.DataSource = dt;
                GridSubjectTeacher.DataBind();
                lblclassthrrecords.Text = dt.Rows[0]["count"].ToString();
            }
            else
            {
                GridSubjectTeacher.DataSource = null;
                GridSubjectTeacher.DataBind();
                lblclassthrrecords.Text = "0";
            }
            ws = null;
            ht = null;
            dt = null;
        }

        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }

    }
    /// <summary>
    /// Jumps to the page typed in txtclasspgno. The page count is ViewState "CountRecord" (written
    /// by bindSubject) divided by 10 and rounded up: 23 records give 2.3, so 3 pages. A request for
    /// page 3 is stored in ViewState and bound, while page 4 is ignored without a message. Blank or
    /// "0" input shows a closable popup in lblErrorMsg, and text that is not a number makes
    /// Convert.ToInt32 throw, with the catch putting the exception message in lblErrorMsg.
    /// </summary>
    protected void btnclassgo_Click(object sender, EventArgs e)
    {
        // Both message labels are hidden first so a result from an earlier click does not stay on
        // screen.
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        try
        {
            if (txtclasspgno.Text != null && txtclasspgno.Text != string.Empty && txtclasspgno.Text != "" && txtclasspgno.Text != "0")
            {
                double countRecord = Convert.ToDouble(this.ViewState["CountRecord"]) / 10;
                double PageCount = Math.Ceiling(countRecord);

                if (PageCount >= Convert.ToInt32(txtclasspgno.Text))
                {
                    lblErrorMsg.Text = string.Empty;
                    this.ViewState["PageNumber"] = Convert.ToInt32(txtclasspgno.Text);
                    BindGridSubjectTeacher();
                }

            }

            else
            {
                lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }

        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }

    }
    /// <summary>
    /// Moves the subject-teacher grid forward one page when its check on ViewState "CountRecord"
    /// and "PageNumber" passes; exceptions go to lblMsg.
    /// </summary>
    protected void imgclassnext_Click(object sender, ImageClickEventArgs e)
    {
        lblMsg.Style.Add("display", "none");
        try
        {
            // BindGridSubjectTeacher prefers a non-empty txtclasspgno over ViewState, so a
            // leftover typed number would override the incremented page.
            txtclasspgno.Text = string.Empty;
            double countRecord = Convert.ToDouble(this.ViewState["CountRecord"]) / Convert.ToDouble(this.ViewState["PageNumber"]);
            double PageCount = Math.Ceiling(countRecord);

            if (PageCount > 10)
            {
                this.ViewState["PageNumber"] = Convert.ToInt32(this.ViewState["PageNumber"]) + 1;
                BindGridSubjectTeacher();
            }

        }

        catch (Exception ex)
        {
            lblMsg.Text = ex.Message;
        }

    }

    /// <summary>
    /// Steps back one page and never goes below page 1. With PageNumber 1 nothing changes and no
    /// rebind happens; with PageNumber 4 it becomes 3 and the grid reloads. The text box is cleared
    /// for the same reason as in imgclassnext_Click.
    /// </summary>
    protected void imgclassprev_Click(object sender, ImageClickEventArgs e)
    {
        lblMsg.Style.Add("display", "none");
        try
        {
            txtclasspgno.Text = string.Empty;
            if (Convert.ToInt32(this.ViewState["PageNumber"]) > 1)
            {
                this.ViewState["PageNumber"] = Convert.ToInt32(this.ViewState["PageNumber"]) - 1;
                BindGridSubjectTeacher();
            }

        }

        catch (Exception ex)
        {
            lblMsg.Text = ex.Message;
        }

    }
    /// <summary>
    /// Shows only the gallery container Dvgallery by setting display:none on each listed section
    /// and display:block on Dvgallery; it loads no data itself. A newly added section must be
    /// hidden here and in each sibling handler, or it stays visible beside the gallery.
    /// </summary>
    protected void lnkgallery_Click(object sender, EventArgs e)
    {

        
        gdvUnitMarks.Style.Add("display","none");
        LiveClass1.Style.Add("display", "none");
        DivOnlineTest.Style.Add("display", "none");
        grdevent.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        lblMessageReport.Style.Add("display", "none");
        PaidFees.Style.Add("display", "none");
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
        Dvgallery.Style.Add("Display", "block");
        grdsubject.Style.Add("display", "none");
        Calendar2.Style.Add("display", "none");
        Opac.Style.Add("display", "none");
    }

    /// <summary>
    /// Runs when one of the thumbnails created by bindgallery is clicked. It opens the enlarged
    /// view by showing pnlImage1 and the fade overlay, then copies the clicked button's ImageUrl, a
    /// base64 data URI, into imggal.
    /// </summary>
    private void imggallery_Click(object sender, ImageClickEventArgs e)
    {

        string ss = ((ImageButton)sender).ImageUrl;

        pnlImage1.Style.Add("display", "block");
        fade.Style.Add("display", "block");
        imggal.ImageUrl = ((ImageButton)sender).ImageUrl;
    }



    /// <summary>
    /// Builds gallery thumbnails for the class and section. Each row's first five columns are
    /// joined with commas and split again, so a column holding several comma-separated paths
    /// contributes each one and empty columns drop out: "a.jpg", "", "b.png,c.gif", "", "" yield
    /// three paths. Each path with a .jpeg, .png, .gif or .jpg extension is mapped to a server
    /// path, read in full and embedded as a data URI in a 120×120 ImageButton added to
    /// Panelgallery. With no rows, a "No Records Found" label is added instead.
    /// </summary>
    private void bindgallery()
    {
        try
        {

            SmsServicesClient ws = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "bindgallery");
            ht.Add("ClassID", Convert.ToInt32(lblclassid.Text));
            ht.Add("SectionID", Convert.ToInt32(lblsectionid.Text));
            dt = ws.GetTable("USP_tblStudentGatePass", ht);
            int tcount = dt.Rows.Count;

            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    string f1 = dr[0].ToString();

                    string f2 = dr[1].ToString();

                    string f3 = dr[2].ToString();

                    string f4 = dr[3].ToString();

                    string f5 = dr[4].ToString();

                    string total = f1 + "," + f2 + "," + f3 + "," + f4 + "," + f5;

                    string[] filePaths = total.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                    int count = filePaths.Count();

                    foreach (string filePath in filePaths)
                    {

                        string filepath2 = Server.MapPath("~/" + filePath.ToString().Replace('\\', '/').TrimStart('/'));

                        string filepath = Path.GetFileName(filepath2);

                        // Only the name and extension of this FileInfo are used. The extension
                        // test below is case-sensitive, so ".JPG" is skipped.
                        FileInfo f = new FileInfo(filepath);

                        string filename = f.Name;
                        string fullname = f.FullName;
                        string s = f.Extension;

                        if (s == ".jpeg" || s == ".png" || s == ".gif" || s == ".jpg")
                        {

                            ImageButton im = new ImageButton();

                            using (WebClient webClient = new WebClient())
                            {
                                // DownloadData is given the mapped local path and returns the
                                // whole file as one byte array per image.
                                byte[] data = webClient.DownloadData(filepath2);

                                using (MemoryStream mem = new MemoryStream(data))
                                {
                                    
                                    // The MIME subtype is the extension without its dot: ".png"
                                    // gives "data:image/png;base64,..." and ".jpg" gives
                                    // "data:image/jpg;base64,...".
                                    im.ImageUrl = "data:image/" + s.Replace('.', ' ').Trim() + ";base64," + Convert.ToBase64String(mem.ToArray(), 0, mem.ToArray().Length);
                                    im.Width = System.Web.UI.WebControls.Unit.Pixel(120);
                                    im.Height = System.Web.UI.WebControls.Unit.Pixel(120);
                                    im.Style.Add("padding", "5px");
                                    im.Style.Add("border", "Grey");
                                    // This handler routes a thumbnail click to imggallery_Click.
                                    im.Click += new ImageClickEventHandler(imggallery_Click);
                                    Panelgallery.Controls.Add(im);

                                }

                            }

                        }
                        
                    }

                }
            }
            else
            {

                Label noRecords = new Label();
                noRecords.Visible = true;
                noRecords.Text = "No Records Found";
                Panelgallery.Controls.Add(noRecords);
            }
            ws = null;
            ht = null;
            dt = null;

        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }



    /// <summary>
    /// Performs the same switch to Dvgallery as lnkgallery_Click, but also hides divvideo and uses
    /// grdsubject1/Calendar21 instead of grdsubject/Calendar2. LiveClass1 and grdevent are not
    /// touched, so they keep whatever display they had.
    /// </summary>
    protected void lnkphotos_Click(object sender, EventArgs e)
    {
        gdvUnitMarks.Style.Add("display", "none");

        lblMessageReport.Style.Add("display", "none");
        DivOnlineTest.Style.Add("display", "none");
        lblMessage.Style.Add("display", "None");
        PaidFees.Style.Add("display", "none");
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
        Dvgallery.Style.Add("display", "block");
        divvideo.Style.Add("display", "None");
        grdsubject1.Style.Add("display", "none");
        Calendar21.Style.Add("display", "none");
        Opac.Style.Add("display", "none");
    }

    

    /// <summary>
    /// Switches to the video section by hiding the listed sections, showing divvideo and loading it
    /// with bindvideo. gdvUnitMarks, LiveClass1 and grdevent are not in its list and keep their
    /// current display.
    /// </summary>
    protected void LinkButton8_Click(object sender, EventArgs e)
    {
       
        lblMessageReport.Style.Add("display", "none");
        DivOnlineTest.Style.Add("display", "none");
        lblMessage.Style.Add("display", "None");
        PaidFees.Style.Add("display", "none");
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
        Dvgallery.Style.Add("display", "none");
        divvideo.Style.Add("display", "block");
        grdsubject1.Style.Add("display", "none");
        Calendar21.Style.Add("display", "none");
        Opac.Style.Add("display", "none");
        bindvideo();
    }
    /// <summary>
    /// Binds GridView1 to the class and section videos from the same procedure the gallery uses,
    /// selected by Identity "BindVideo". Both branches bind the returned table, so an empty result
    /// replaces earlier rows. Any exception is discarded and leaves the grid as it was.
    /// </summary>
    private void bindvideo()
    {
        try
        {

            SmsServicesClient ws = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "BindVideo");
            ht.Add("ClassID", Convert.ToInt32(lblclassid.Text));
            ht.Add("SectionID", Convert.ToInt32(lblsectionid.Text));
            dt = ws.GetTable("USP_tblStudentGatePass", ht);
            if (dt.Rows.Count > 0)
            {
                GridView1.DataSource = dt;
                GridView1.DataBind();
            }
            else
            {

                GridView1.DataSource = dt;
                GridView1.DataBind();
            }
            ws = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {

        }
    }
    /// <summary>
    /// Shows the events grid grdevent and hides the other listed sections, including the gallery,
    /// video and online-test areas; it binds no data.
    /// </summary>
    protected void lnkevent_Click(object sender, EventArgs e)
    {

        gdvUnitMarks.Style.Add("display", "none");
        LiveClass1.Style.Add("display", "none");
        lblMessageReport.Style.Add("display", "none");
        DivOnlineTest.Style.Add("display", "none");
        Dvgallery.Style.Add("Display", "none");
        divvideo.Style.Add("display", "None");
        classtchr.Style.Add("display", "none");
        lblMessage.Style.Add("display", "None");
        grdevent.Style.Add("display", "Block");
        PaidFees.Style.Add("display", "none");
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
    }

    /// <summary>
    /// Shows the online-test area, then runs four loaders in a fixed order. BindGridOnlineTest
    /// fills the test grid, and BindGridOnlineTest1 shows the first active exam title and saves its
    /// ID as ViewState "TitleID". BindGridOnlineTest2 needs that ID to hide the title again if this
    /// admission already has rows for it, and TodayActiveTest sets the today banner. Swapping the
    /// middle two would make the submitted-check use the TitleID from an earlier request.
    /// </summary>
    protected void lnkOnlineTest_Click(object sender, EventArgs e)
    {
        DivOnlineTest.Style.Add("display", "block");
        gdvUnitMarks.Style.Add("display", "none");
        LiveClass1.Style.Add("display", "none");
        lblMessageReport.Style.Add("display", "none");
        Dvgallery.Style.Add("Display", "none");
        divvideo.Style.Add("display", "None");
        classtchr.Style.Add("display", "none");
        lblMessage.Style.Add("display", "None");
        grdevent.Style.Add("display", "None");
        PaidFees.Style.Add("display", "none");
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
        BindGridOnlineTest();

        //Exam Title         
        BindGridOnlineTest1();

        //Exam Title Submitted        
        BindGridOnlineTest2();

        //sHOW today Active Test
        TodayActiveTest();
    }


    
    /// <summary>
    /// Requests active exam titles for the class and section and uses only the first row: its
    /// TitleName becomes the link text, its ID goes to ViewState "TitleID" and the field active is
    /// set to 1. With no rows, DVexamactive is hidden and TitleID keeps any earlier value. Class
    /// and section are sent as label strings, not converted to int.
    /// </summary>
    private void BindGridOnlineTest1()
    {
        try
        {

            SmsServicesClient ws = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "SelectActiveExamTitle1");
            ht.Add("ClassID", lblclassid.Text);
            ht.Add("SectionID", lblsectionid.Text);


            dt = ws.GetTable("USP_OnlineStudentTest", ht);

            if (dt.Rows.Count > 0)
            {
                DVexamactive.Style.Add("display", "block");
                lnkbtnexam.Text = dt.Rows[0]["TitleName"].ToString();
                this.ViewState["TitleID"] = dt.Rows[0]["ID"].ToString();
                string Str = this.ViewState["TitleID"].ToString();
                active = 1;
            }
            else
            {
                DVexamactive.Style.Add("display", "none");
            }

            ws = null;
            ht = null;
            dt = null;

        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }


    /// <summary>
    /// Hides the active-exam link when "TestCount" returns any row for this admission and the saved
    /// TitleID. When no rows come back, it shows the link only if a TitleID exists; otherwise the
    /// display set by BindGridOnlineTest1 is left unchanged.
    /// </summary>
    private void BindGridOnlineTest2()
    {
        try
        {

            SmsServicesClient ws = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "TestCount");
            ht.Add("AdmissionID", Session["AdmissionID"]);
            ht.Add("ID", ViewState["TitleID"]);

            dt = ws.GetTable("USP_OnlineStudentTest", ht);

            if (dt.Rows.Count > 0)
            {
                DVexamactive.Style.Add("display", "none");
            }
            else if (ViewState["TitleID"] != null)
            {
                DVexamactive.Style.Add("display", "block");
            }

            ws = null;
            ht = null;
            dt = null;

        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }


    /// <summary>
    /// Binds GrdOnlinetest to the class and section's active exams. Both branches bind the returned
    /// table, so an empty result replaces earlier rows.
    /// </summary>
    private void BindGridOnlineTest()
    {
        try
        {

            SmsServicesClient ws = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "SelectActiveExamTitle");
            ht.Add("ClassID", lblclassid.Text);
            ht.Add("SectionID", lblsectionid.Text);

            dt = ws.GetTable("USP_OnlineStudentTest", ht);

            if (dt.Rows.Count > 0)
            {
                GrdOnlinetest.DataSource = dt;
                GrdOnlinetest.DataBind();
            }
            else
            {
                GrdOnlinetest.DataSource = dt;
                GrdOnlinetest.DataBind();
            }
            ws = null;
            ht = null;
            dt = null;

        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }


    /// <summary>
    /// Sets the today's-test banner from the first returned row as the Testdate value, a space and
    /// comma, then TitleName; only Identity and ClassID are sent. When no row returns, the banner
    /// is hidden and active is set to 0. Because this runs after BindGridOnlineTest1, the final
    /// value of active depends on both calls.
    /// </summary>
    private void TodayActiveTest()
    {
        try
        {

            SmsServicesClient ws = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "TodayTestnotification");
           
            ht.Add("ClassID", lblclassid.Text);
            DateTime now1 = System.DateTime.Now;
            DateTime date1 = now1.Date;
            string strmes1 = Convert.ToString(date1);
            string s = String.Format("{0:dd-MM-yyyy}", now1);

            dt = ws.GetTable("USP_OnlineStudentTest", ht);

            if (dt.Rows.Count > 0)
            {
                DVactiveTest.Style.Add("display", "block");
                lnkTodaytest.Text = dt.Rows[0]["Testdate"].ToString() + " ," + dt.Rows[0]["TitleName"].ToString();

            }
            else
            {
                DVactiveTest.Style.Add("display", "none");
                active = 0;
            }

            ws = null;
            ht = null;
            dt = null;

        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// For the "Select" command, opens the test page in a new browser window with the admission,
    /// year, student name, class, section and the row's command argument as ExamId. Each value is
    /// URL-encoded, and the finished URL is JavaScript-string-encoded before going inside the
    /// quoted window.open call. This keeps quotes or ampersands in a name inside their query value
    /// and the script string. Response.Write emits the script ahead of the page's own markup.
    /// </summary>
    protected void GrdOnlinetest_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Select")
        {
            string ExamId = e.CommandArgument.ToString();
            string testUrl = "../StudentTest.aspx?" +
                      "AdmissionID=" + HttpUtility.UrlEncode(Convert.ToString(Session["AdmissionID"])) +
                      "&FY=" + HttpUtility.UrlEncode(Convert.ToString(Session["FY"])) +
                      "&Username=" + HttpUtility.UrlEncode(lblStudentName.Text) +
                      "&ClassID=" + HttpUtility.UrlEncode(lblclassid.Text) +
                      "&SectionID=" + HttpUtility.UrlEncode(lblsectionid.Text) +
                      "&ExamId=" + HttpUtility.UrlEncode(ExamId);
            Response.Write("<script>window.open ('" + HttpUtility.JavaScriptStringEncode(testUrl) + "','_blank');</script>");
        }
    }



    protected void GrdOnlinetest_RowDataBound(object sender, GridViewRowEventArgs e)
    {
    }

    /// <summary>
    /// Redirects to the test page with the TitleID saved by BindGridOnlineTest1. If no active title
    /// was stored on an earlier request, ToString on the null ViewState entry throws, and nothing
    /// here catches it.
    /// </summary>
    protected void lnkbtnexam_Click(object sender, EventArgs e)
    {
        string Str = this.ViewState["TitleID"].ToString();
        Response.Redirect("../StudentTest.aspx?AdmissionID=" + Session["AdmissionID"] + "&FY=" + Session["FY"]  + "&TitleId=" + Str);

    }

    /// <summary>
    /// Shows the unit-marks area, empties grdunitmarks so marks from an earlier selection
    /// disappear, and reloads the unit/term dropdown through bindunit.
    /// </summary>
    protected void lnkunitmarks_Click(object sender, EventArgs e)
    {


        gdvUnitMarks.Style.Add("display", "block");
        DivOnlineTest.Style.Add("display", "none");
        LiveClass1.Style.Add("display", "none");
        lblMessageReport.Style.Add("display", "none");
        LiveClass1.Style.Add("display", "none");
        Dvgallery.Style.Add("Display", "none");
        divvideo.Style.Add("display", "None");
        classtchr.Style.Add("display", "none");
        lblMessage.Style.Add("display", "None");
        grdevent.Style.Add("display", "None");
        PaidFees.Style.Add("display", "none");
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
        grdunitmarks.DataSource= null;
        grdunitmarks.DataBind();
        bindunit();
    }

    /// <summary>
    /// Shows the attendance area, grdsubject and both calendars, hides the other listed sections,
    /// then loads attendance with bindSubject, which hides Calendar21 again when no records come
    /// back.
    /// </summary>
    protected void lnkattendance_Click(object sender, EventArgs e)
    {
        divOveAllAtt.Style.Add("display", "block");
        grdsubject1.Style.Add("display", "block");
        gdvUnitMarks.Style.Add("display", "none");
        DivOnlineTest.Style.Add("display", "none");
        LiveClass1.Style.Add("display", "none");
        lblMessageReport.Style.Add("display", "none");
        LiveClass1.Style.Add("display", "none");
        Dvgallery.Style.Add("Display", "none");
        divvideo.Style.Add("display", "None");
        classtchr.Style.Add("display", "none");
        lblMessage.Style.Add("display", "None");
        grdevent.Style.Add("display", "None");
        PaidFees.Style.Add("display", "none");
        grdass.Style.Add("display", "None");
        ReportCard.Style.Add("display", "none");
        PayFees.Style.Add("display", "none");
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
        Calendar21.Style.Add("display", "block");
        Opac.Style.Add("display", "none");

        grdsubject.Style.Add("display", "block");
        
        Calendar2.Style.Add("display", "block");
        Calendar21.Style.Add("display", "block");
        bindSubject();
    }


    /// <summary>
    /// Fills ddlunitmarks with unit/term entries for the admission and class and puts a "Select"
    /// entry with value "0" first. The placeholder is inserted only when rows come back. An empty
    /// result, or an exception the catch discards, leaves the dropdown's previous items in place.
    /// Values must be in "term-unit" form, because bindunitgrid and checkalertmessage split them on
    /// '-'.
    /// </summary>
    private void bindunit()
    {
        try
        {

            SmsServicesClient ws = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "UnitMarks");
            ht.Add("FY", Session["FY"]);
            ht.Add("AID", Session["AdmissionID"]);
            ht.Add("ClassID", lblclassid.Text);
            dt = ws.GetTable("USP_MarksDetails", ht);
            if (dt.Rows.Count > 0)
            {
                DataRow dr;
                dr = dt.NewRow();
                // The placeholder row sets both UnitTerm and ID because they are the dropdown's
                // text and value fields; other columns stay null.
                dr["UnitTerm"] = "Select";
                dr["ID"] = "0";
                dt.Rows.InsertAt(dr, 0);
                ddlunitmarks.DataSource = dt;
                ddlunitmarks.DataTextField = "UnitTerm";
                ddlunitmarks.DataValueField = "ID";
                ddlunitmarks.DataBind();
            }
            ws = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            
        }

    }
    
    
    
    
    /// <summary>
    /// Loads attendance for the admission, class and month chosen in ddlSemeter. The dataset must
    /// hold two tables: table 0 has the per-subject rows for grdsubject, and table 1 a totals row
    /// with Present, Absent, Total and Per. When table 0 has rows, its row count also goes to
    /// ViewState "CountRecord", which btnclassgo_Click divides by 10. A dataset with fewer tables,
    /// or an empty table 1, throws; the exception is discarded and the total labels keep their
    /// earlier values.
    /// </summary>
    private void bindSubject()
    {
        try
        {

            SmsServicesClient ws = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            DataTable dt1 = new DataTable();
            DataSet ds = new DataSet();

            ht.Add("Identity", "BindAttSubject");
            ht.Add("FY", Session["FY"]);
            ht.Add("AdmissionID", Session["AdmissionID"]);
            ht.Add("ClassID", lblclassid.Text);
            ht.Add("MonthIDatt", ddlSemeter.SelectedValue);
            ds = ws.GetDataset("USP_tblStudentAttendance", ht);

            dt = ds.Tables[0];
            dt1 = ds.Tables[1];

            if (dt.Rows.Count > 0)
            {

                grdsubject.DataSource = dt;
                grdsubject.DataBind();
                Calendar21.Style.Add("display", "block");

                lblRecordCount.Text = dt.Rows.Count.ToString();
                this.ViewState["CountRecord"] = dt.Rows.Count.ToString();

                lblTotalP.Text = dt1.Rows[0]["Present"].ToString();
                lblTotalA.Text = dt1.Rows[0]["Absent"].ToString();
                lblTotalO.Text = dt1.Rows[0]["Total"].ToString();
                lblTotalPer.Text = dt1.Rows[0]["Per"].ToString();
                // With Present 20, Absent 2, Total 22 and Per 90.91, the banner reads "Present :
                // 20 Absent : 2 Total Att : 22 Percentage : 90.91%".
                lblBlink.Text = "Present : " + dt1.Rows[0]["Present"].ToString()
                    + " Absent : " + dt1.Rows[0]["Absent"].ToString()
                    + " Total Att : " + dt1.Rows[0]["Total"].ToString()
                    + " Percentage : " + dt1.Rows[0]["Per"].ToString() + "%";


            }
            else
            {
                grdsubject.DataSource = null;
                grdsubject.DataBind();
                Calendar21.Style.Add("display", "none");
                lblRecordCount.Text = "0";
                this.ViewState["CountRecord"] = 0;
                lblTotalP.Text = string.Empty;
                lblTotalA.Text = string.Empty;
                lblTotalO.Text = string.Empty;
                lblTotalPer.Text = string.Empty;

            }
            ws = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            
        }

    }



    
    /// <summary>
    /// Loads the marks grid for the entry selected in ddlunitmarks. The value is split on '-', with
    /// the first part sent as TermID and the second as UnitID: "2-5" gives TermID 2 and UnitID 5. A
    /// value without a dash, such as the "0" placeholder, leaves one part, so reading index 1
    /// throws and the message lands in lblMessage without a rebind. Session "FY" is read with
    /// ToString, so a missing year also throws here.
    /// </summary>
    private void bindunitgrid()
    {
        try
        {

            SmsServicesClient ws = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("FY", Session["FY"].ToString());
            ht.Add("Aid", Convert.ToInt32(Session["AdmissionID"]));
            string termUnit = ddlunitmarks.SelectedValue;

            string[] termUnitIds = termUnit.Split('-');
            ht.Add("UnitID", Convert.ToInt32(termUnitIds[1].ToString()));
            ht.Add("TermID", Convert.ToInt32(termUnitIds[0].ToString()));


            ht.Add("Identity", "UnitmarksRecord");
            dt = ws.GetTable("USP_MarksDetails", ht);

            if (dt.Rows.Count > 0)
            {
                grdunitmarks.DataSource = dt;
                grdunitmarks.DataBind();
            }
            else
            {
                grdunitmarks.DataSource = null;
                grdunitmarks.DataBind();
            }
            ws = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }

    }
    /// <summary>
    /// Writes the admission's last-year fee flag into the hidden field lblAllowLastYearFee from the
    /// first row of table 0 of the "CheckLastYearFee" result. When that table is empty, the value
    /// defaults to "YES". Errors go to lblMessage and leave the previous value.
    /// </summary>
    private void AllowLastYearFee()
    {
        try
        {

            SmsServicesClient ws = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataSet ds = new DataSet();
            ht.Add("FY", Session["FY"].ToString());
            ht.Add("AdmissionID", Convert.ToInt32(Session["AdmissionID"]));
            ht.Add("Identity", "CheckLastYearFee");
            ds = ws.GetDataset("USP_Parent", ht);
            if (ds.Tables[0].Rows.Count > 0)
            {
                this.lblAllowLastYearFee.Value = ds.Tables[0].Rows[0]["AllowLastYearFee"].ToString();
            }
            else
            {
                this.lblAllowLastYearFee.Value = "YES";
            }
            ws = null;
            ht = null;
            ds = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }

    }

    /// <summary>
    /// Stores the alert text for the selected ddlunitmarks term in ViewState "alertmessage". Only
    /// the part before the first '-' is sent, as TermID, so "2-5" asks for term 2. There is no
    /// try/catch: an empty selection makes Convert.ToInt32 throw to the caller. With no rows, the
    /// earlier ViewState value stays.
    /// </summary>
    private void checkalertmessage()
    {
        SmsServicesClient ws = new SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();

        ht.Add("Identity", "Alertmessage");

        string termUnit = ddlunitmarks.SelectedValue;

        string[] termUnitIds = termUnit.Split('-');
        ht.Add("TermID", Convert.ToInt32(termUnitIds[0].ToString()));

        dt = ws.GetTable("USP_MarksDetails", ht);
        if (dt.Rows.Count > 0)
        {
            this.ViewState["alertmessage"] = dt.Rows[0]["alertmessage"].ToString();
        }
        ws = null;
        ht = null;
        dt = null;
    }
}
