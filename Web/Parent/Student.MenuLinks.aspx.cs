/*
 * Code-behind for a parent and student portal page whose menu links each show one server-side
 * panel, hide the others by setting their CSS display style, and then load that section's data
 * through helper methods. The fee, report-card and month-selection paths share ViewState keys
 * (ConCat, feepaiduptomonthnew, feemonthid1, alertmessage): ValidationCheckDefaulter and the
 * helpers it calls write them, and btnprintReportCard_Click reads them on a later postback, so the
 * validation has to have run first. Request and complaint forms are saved by passing a Hashtable
 * of named parameters to a stored procedure through a web service client. The online payment
 * handler copies amount, month, transaction and gateway settings into Session, saves logs, and
 * then leaves the page for one of two gateway flows.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class parent_student : System.Web.UI.Page
{
    /// <summary>
    /// Opens the pay-fee section: shows PayFees and lblMessage, hides the other panels, and resets
    /// the payment state (amount "0", pay button hidden, checkbox cleared, month list enabled).
    /// GetFeeRemainingMonth and CalculateFee then run. The "No Fee" test comes last, so it reads
    /// ddlSelMonth only after both have run, and it expects the dropdown to have a selected item at
    /// that point.
    /// </summary>
    protected void lnkbtnPayFee_Click(object sender, EventArgs e)
    {
        // Exact, case-sensitive match: only the text "YES" in lblPreviousFee triggers the separate
        // unpaid-defaulter check.
        if (lblPreviousFee.Text=="YES")
        {

            ValidationCheckDefaulterUnpaid();
        }
        // Panels not named in this block keep whatever display style they had from the previous
        // postback, because each handler sets only the panels it lists.
        LiveClass1.Style.Add("display", "none");
        gdvUnitMarks.Style.Add("display", "none");
        DivOnlineTest.Style.Add("display", "none");
        TransportTypeCheck();
        // lblMessage is shown here so that the "No Fee" popup written below is visible when that
        // case is hit.
        lblMessage.Style.Add("display", "block");
        classtchr.Style.Add("display", "none");
        lblMessageReport.Style.Add("display", "none");
        grdass.Style.Add("display", "None");
        ReportCard.Style.Add("display", "none");
        PayFees.Style.Add("display", "block");
        Document.Style.Add("display", "none");
        ReportCard.Style.Add("display", "none");
        shortcut.Style.Add("display", "none");
        PaidFees.Style.Add("display", "none");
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
        grdsubject.Style.Add("display", "none");
        Calendar2.Style.Add("display", "none");
        Opac.Style.Add("display", "none");
        // clearlbl blanks the password and transport labels. Each menu handler in this class calls
        // it so text from one section does not carry into another.
        clearlbl();
        lblPayementStatus.Text = string.Empty;
        // The amount is reset before CalculateFee so a figure from an earlier month selection is
        // not left behind. btnProPay_Click refuses to start a payment unless this label parses to
        // more than zero.
        lblAmnt.Text = "0";
        GetFeeRemainingMonth();
        CalculateFee();
        // The pay button is hidden each time the fee section is opened; nothing in this handler
        // makes it visible again.
        btnProPay.Visible = false;
        CheckBox1.Checked = false;
        ddlSelMonth.Enabled = true;
        lblchkmessage.Visible = false;
       
        // When the only or selected entry reads "No Fee", the dropdown is locked and a dismissable
        // overlay tells the parent that nothing is pending.
        if (ddlSelMonth.SelectedItem.Text == "No Fee")
        {

            ddlSelMonth.Enabled = false;
            lblMessage.Style.Add("display", "Block");
            lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>No Fee Pending..!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>X</a></div></div>";
        }
    }

    /// <summary>
    /// Decides whether a report card may be released. It queries USP_MarksDetails with Identity
    /// "ChkConcessionCat", the financial year and the admission id. If any row comes back, the
    /// first row's shortname goes into ViewState["ConCat"]. If no rows come back, feepaidupto1 and
    /// checkalertmessage1 run before ViewState is read for the paid-up-to month, the selected fee
    /// month and the alert text. Any exception is caught and discarded, leaving ConCat as it was;
    /// btnprintReportCard_Click treats an empty ConCat as unverified.
    /// </summary>
    private void ValidationCheckDefaulter()
    {
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            System.Collections.Hashtable HasTable = new System.Collections.Hashtable();
            DataTable dt = new DataTable();
            HasTable.Add("Identity", "ChkConcessionCat");
            // Session["FY"] must be set. If it is null, ToString throws and the catch below ends
            // the method with nothing written to ViewState.
            HasTable.Add("FY", Session["FY"].ToString());
            if (Session["AdmissionID"] != null)
            {
                HasTable.Add("Aid", Convert.ToInt32(Session["AdmissionID"]));
            }
            else
            {
                // Redirect with endResponse false does not stop this method, so the query below
                // still runs, without an "Aid" entry in the table.
                Response.Redirect("~/Login.aspx", false);

            }
            dt = obj.GetTable("USP_MarksDetails", HasTable);
            if (dt.Rows.Count > 0)
            {
                // Only the first row is read, even when the procedure returns several.
                ViewState["ConCat"] = dt.Rows[0]["shortname"].ToString();
            }
            else
            {
                feepaidupto1();
                checkalertmessage1();

                ViewState["feepaiduptomonthnew"].ToString();
                // When the paid-up-to value is an empty string, ConCat is not touched here.
                // ViewState persists across postbacks, so a value from an earlier call stays in
                // place.
                if (ViewState["feepaiduptomonthnew"].ToString() != "")
                {
                    // Both ViewState values must hold integer text. Non-numeric text makes
                    // Convert.ToInt32 throw, which the outer catch absorbs.
                    int feepaiduptomonths = Convert.ToInt32(ViewState["feepaiduptomonthnew"].ToString());
                    int selectedmonth = Convert.ToInt32(ViewState["feemonthid1"].ToString());

                    ViewState["ConCat"] = "NA";

                    // Strict less-than: with paid-up-to month 6, a selected month of 4 shows the
                    // alert and month 6 does not. This matches the ">=" test in
                    // btnprintReportCard_Click, which lets month 6 through.
                    if (selectedmonth < feepaiduptomonths)
                    {
                        string alertmsg = ViewState["alertmessage"].ToString();
                        // The alert text from ViewState is placed between single quotes inside the
                        // h4 of the overlay markup written to lblMessageReport.
                        lblMessageReport.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>'" + alertmsg.ToString() + "'</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>X</a></div></div>";
                        return;
                    }
                }
            }
        }
        catch (Exception ex)
        {

        }
    }
    /// <summary>
    /// Shows only the shortcutedit panel, the same panel editbtn_click shows. Unlike that handler,
    /// it loads no list and also hides the event, gallery, video and subject areas.
    /// </summary>
    protected void lblChangePwd_Click(object sender, EventArgs e)
    {
        DivOnlineTest.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        lblMessageReport.Style.Add("display", "none");
        classtchr.Style.Add("display", "none");
        grdass.Style.Add("display", "None");
        shortcutedit.Style.Add("display", "block");
        ParentComplaint.Style.Add("display", "none");
        ParentRequest.Style.Add("display", "none");
        PaidFees.Style.Add("display", "none");

        ptm.Style.Add("display", "none");
        transport.Style.Add("display", "none");
        Achievement.Style.Add("display", "none");
        SMS.Style.Add("display", "none");
        NOTICE.Style.Add("display", "none");
        Gatepass.Style.Add("display", "none");
        ReportCard.Style.Add("display", "none");
        PayFees.Style.Add("display", "none");
        Document.Style.Add("display", "none");

        shortcut.Style.Add("display", "none");
        PrintWork.Style.Add("display", "none");
        light.Style.Add("display", "none");
        light1.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        grdevent.Style.Add("display", "none");
        Dvgallery.Style.Add("Display", "none");
        divvideo.Style.Add("display", "None");
        homework.Style.Add("display", "none");
        grdsubject.Style.Add("display", "none");
        Calendar2.Style.Add("display", "none");
        Opac.Style.Add("display", "none");
        clearlbl();
       
    }
    /// <summary>
    /// Opens the report-card section. BindTerm runs first, then ValidationCheckDefaulter, which may
    /// write an alert into lblMessageReport. That label is set to block further down, so the alert
    /// appears together with the ReportCard panel. GetFeeRemainingMonth runs last, after the
    /// validation has read ViewState.
    /// </summary>
    protected void lnkbtnReportCard_Click(object sender, EventArgs e)
    {
        BindTerm();
        ValidationCheckDefaulter();
        gdvUnitMarks.Style.Add("display", "none");
        LiveClass1.Style.Add("display", "none");
        Dvgallery.Style.Add("display", "none");
        divvideo.Style.Add("display", "none");
        homework.Style.Add("display", "none");
        DivOnlineTest.Style.Add("display", "none");
        grdevent.Style.Add("display", "none");
 
           
           
            lblMessage.Style.Add("display", "none");
            // In the fee handler this label is hidden; here it is shown so any defaulter message
            // written by ValidationCheckDefaulter above is displayed.
            lblMessageReport.Style.Add("display", "block");
            classtchr.Style.Add("display", "none");
            ReportCard.Style.Add("display", "block");
            grdass.Style.Add("display", "None");
            Gatepass.Style.Add("display", "none");
            NOTICE.Style.Add("display", "none");
            SMS.Style.Add("display", "none");
            Achievement.Style.Add("display", "none");
            ptm.Style.Add("display", "none");
            transport.Style.Add("display", "none");


            PayFees.Style.Add("display", "none");
            Document.Style.Add("display", "none");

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
    /// Shows the shortcut panel and loads no data; it also clears the payment status label.
    /// </summary>
    protected void lnkbtnShortcut_Click(object sender, EventArgs e)
    {
        gdvUnitMarks.Style.Add("display", "none");
        DivOnlineTest.Style.Add("display", "none");
        lblMessage.Style.Add("display", "None");
        lblMessage.Style.Add("display", "none");
        shortcut.Style.Add("display", "block");
        Gatepass.Style.Add("display", "none");
        NOTICE.Style.Add("display", "none");
        SMS.Style.Add("display", "none");
        Achievement.Style.Add("display", "none");
        ptm.Style.Add("display", "none");
        transport.Style.Add("display", "none");
        ReportCard.Style.Add("display", "none");
        PayFees.Style.Add("display", "none");
        Document.Style.Add("display", "none");

        PaidFees.Style.Add("display", "none");
        ParentComplaint.Style.Add("display", "none");
        ParentRequest.Style.Add("display", "none");

        PrintWork.Style.Add("display", "none");

        shortcutedit.Style.Add("display", "none");
        light.Style.Add("display", "none");
        light1.Style.Add("display", "none");
        homework.Style.Add("display", "none");
        fade.Style.Add("display", "none");

        Opac.Style.Add("display", "none");
        clearlbl();
        lblPayementStatus.Text = string.Empty;
    }
    /// <summary>
    /// Shows the gate-pass panel. ShowAllGatePassStudent is shared by several sections, and its
    /// string argument ("SGATEPASS" here) selects which kind of record it lists.
    /// </summary>
    protected void lnkbtnGATEPASS_Click(object sender, EventArgs e)
    {
        gdvUnitMarks.Style.Add("display", "none");
        DivOnlineTest.Style.Add("display", "none");
        lblMessage.Style.Add("display", "None");
        lblMessage.Style.Add("display", "none");
        Gatepass.Style.Add("display", "block");
        NOTICE.Style.Add("display", "none");
        SMS.Style.Add("display", "none");
        Achievement.Style.Add("display", "none");
        ptm.Style.Add("display", "none");
        transport.Style.Add("display", "none");

        PaidFees.Style.Add("display", "none");
        ReportCard.Style.Add("display", "none");
        PayFees.Style.Add("display", "none");
        Document.Style.Add("display", "none");
        shortcut.Style.Add("display", "none");
        ParentComplaint.Style.Add("display", "none");
        ParentRequest.Style.Add("display", "none");

        PrintWork.Style.Add("display", "none");

        light.Style.Add("display", "none");
        light1.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        shortcutedit.Style.Add("display", "none");
        homework.Style.Add("display", "none");


        Opac.Style.Add("display", "none");
        clearlbl();
        ShowAllGatePassStudent("SGATEPASS");
    }
    /// <summary>
    /// Notice section: same panel switching as the gate-pass handler, listing records of type
    /// "NOTICE".
    /// </summary>
    protected void lnkbtnnotice_Click(object sender, EventArgs e)
    {

        gdvUnitMarks.Style.Add("display", "none");
        DivOnlineTest.Style.Add("display", "none");
        lblMessage.Style.Add("display", "None");
        lblMessage.Style.Add("display", "none");
        NOTICE.Style.Add("display", "block");
        SMS.Style.Add("display", "none");
        Achievement.Style.Add("display", "none");
        ptm.Style.Add("display", "none");
        transport.Style.Add("display", "none");
        Gatepass.Style.Add("display", "none");
        PaidFees.Style.Add("display", "none");
        ReportCard.Style.Add("display", "none");
        PayFees.Style.Add("display", "none");
        Document.Style.Add("display", "none");
        shortcut.Style.Add("display", "none");
        ParentComplaint.Style.Add("display", "none");
        ParentRequest.Style.Add("display", "none");

        PrintWork.Style.Add("display", "none");

        light.Style.Add("display", "none");
        light1.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        shortcutedit.Style.Add("display", "none");
        homework.Style.Add("display", "none");

        Opac.Style.Add("display", "none");
        clearlbl();
        ShowAllGatePassStudent("NOTICE");
    }
    /// <summary>
    /// SMS section: same pattern, listing records of type "SMS".
    /// </summary>
    protected void lnkbtnsms_Click(object sender, EventArgs e)
    {
        gdvUnitMarks.Style.Add("display", "none");
        DivOnlineTest.Style.Add("display", "none");
        lblMessage.Style.Add("display", "None");
        lblMessage.Style.Add("display", "none");
        SMS.Style.Add("display", "block");
        Achievement.Style.Add("display", "none");
        ptm.Style.Add("display", "none");
        transport.Style.Add("display", "none");
        NOTICE.Style.Add("display", "none");
        Gatepass.Style.Add("display", "none");
        PaidFees.Style.Add("display", "none");
        ReportCard.Style.Add("display", "none");
        PayFees.Style.Add("display", "none");
        Document.Style.Add("display", "none");
        shortcut.Style.Add("display", "none");
        ParentComplaint.Style.Add("display", "none");
        ParentRequest.Style.Add("display", "none");

        PrintWork.Style.Add("display", "none");

        light.Style.Add("display", "none");
        light1.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        shortcutedit.Style.Add("display", "none");
        homework.Style.Add("display", "none");

        Opac.Style.Add("display", "none");
        clearlbl();
        ShowAllGatePassStudent("SMS");
    }
    /// <summary>
    /// Achievement section: same pattern, listing records of type "ACHIEVEMENT".
    /// </summary>
    protected void lnkbtnachievment_Click(object sender, EventArgs e)
    {

        gdvUnitMarks.Style.Add("display", "none");
        DivOnlineTest.Style.Add("display", "none");
        lblMessage.Style.Add("display", "None");
        lblMessage.Style.Add("display", "none");
        Achievement.Style.Add("display", "block");
        ptm.Style.Add("display", "none");
        transport.Style.Add("display", "none");
        SMS.Style.Add("display", "none");
        NOTICE.Style.Add("display", "none");
        Gatepass.Style.Add("display", "none");
        PaidFees.Style.Add("display", "none");
        ReportCard.Style.Add("display", "none");
        PayFees.Style.Add("display", "none");
        Document.Style.Add("display", "none");
        shortcut.Style.Add("display", "none");
        ParentComplaint.Style.Add("display", "none");
        ParentRequest.Style.Add("display", "none");

        PrintWork.Style.Add("display", "none");
        light.Style.Add("display", "none");
        light1.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        shortcutedit.Style.Add("display", "none");
        homework.Style.Add("display", "none");

        Opac.Style.Add("display", "none");
        clearlbl();
        ShowAllGatePassStudent("ACHIEVEMENT");
    }
    /// <summary>
    /// Transport section: the panels switch like the others, but TransportDetails loads the data
    /// instead of the shared list helper.
    /// </summary>
    protected void lnkbtntransport_Click(object sender, EventArgs e)
    {
        gdvUnitMarks.Style.Add("display", "none");
        DivOnlineTest.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        transport.Style.Add("display", "block");
        Achievement.Style.Add("display", "none");
        SMS.Style.Add("display", "none");
        NOTICE.Style.Add("display", "none");
        Gatepass.Style.Add("display", "none");
        PaidFees.Style.Add("display", "none");
        ReportCard.Style.Add("display", "none");
        PayFees.Style.Add("display", "none");
        Document.Style.Add("display", "none");
        shortcut.Style.Add("display", "none");
        ParentComplaint.Style.Add("display", "none");
        ParentRequest.Style.Add("display", "none");

        PrintWork.Style.Add("display", "none");

        light.Style.Add("display", "none");
        light1.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        shortcutedit.Style.Add("display", "none");
        homework.Style.Add("display", "none");

        Opac.Style.Add("display", "none");
        clearlbl();
        TransportDetails();
    }
    /// <summary>
    /// Parent-teacher meeting section, loaded by PTMDetails.
    /// </summary>
    protected void lnkbtnptm_Click(object sender, EventArgs e)
    {
        gdvUnitMarks.Style.Add("display", "none");
        DivOnlineTest.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        ptm.Style.Add("display", "block");
        transport.Style.Add("display", "none");
        Achievement.Style.Add("display", "none");
        SMS.Style.Add("display", "none");
        NOTICE.Style.Add("display", "none");
        Gatepass.Style.Add("display", "none");
        PaidFees.Style.Add("display", "none");
        ReportCard.Style.Add("display", "none");
        PayFees.Style.Add("display", "none");
        Document.Style.Add("display", "none");
        shortcut.Style.Add("display", "none");
        ParentComplaint.Style.Add("display", "none");
        ParentRequest.Style.Add("display", "none");

        PrintWork.Style.Add("display", "none");
        light.Style.Add("display", "none");
        light1.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        shortcutedit.Style.Add("display", "none");
        homework.Style.Add("display", "none");

        Opac.Style.Add("display", "none");
        clearlbl();
        PTMDetails();
    }

    /// <summary>
    /// Request section, listing "REQUEST" records. It also hides LiveClass1, which the complaint
    /// handler leaves as it was.
    /// </summary>
    protected void lnkbtnParentRequest_Click(object sender, EventArgs e)
    {

        gdvUnitMarks.Style.Add("display", "none");
        LiveClass1.Style.Add("display", "none");
        DivOnlineTest.Style.Add("display", "none");
        lblMessage.Style.Add("display", "None");
        lblMessage.Style.Add("display", "none");
        ParentRequest.Style.Add("display", "block");
        ptm.Style.Add("display", "none");
        transport.Style.Add("display", "none");
        Achievement.Style.Add("display", "none");
        SMS.Style.Add("display", "none");
        NOTICE.Style.Add("display", "none");
        Gatepass.Style.Add("display", "none");
        PaidFees.Style.Add("display", "none");
        ReportCard.Style.Add("display", "none");
        PayFees.Style.Add("display", "none");
        Document.Style.Add("display", "none");
        shortcut.Style.Add("display", "none");
        ParentComplaint.Style.Add("display", "none");

        PrintWork.Style.Add("display", "none");

        light.Style.Add("display", "none");
        light1.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        shortcutedit.Style.Add("display", "none");
        homework.Style.Add("display", "none");

        Opac.Style.Add("display", "none");
        clearlbl();
        // Type "REQUEST" matches the GPRCANType that Btnrequestsave_Click inserts, so a newly
        // saved request appears in this list.
        ShowAllGatePassStudent("REQUEST");

    }
    /// <summary>
    /// Complaint section, listing "COMPLAINT" records, the type Btncomplaintsave1_Click inserts.
    /// </summary>
    protected void lnkbtnParentComplaint_Click(object sender, EventArgs e)
    {
        gdvUnitMarks.Style.Add("display", "none");
        DivOnlineTest.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        ParentComplaint.Style.Add("display", "block");
        ParentRequest.Style.Add("display", "none");
        ptm.Style.Add("display", "none");
        transport.Style.Add("display", "none");
        Achievement.Style.Add("display", "none");
        SMS.Style.Add("display", "none");
        NOTICE.Style.Add("display", "none");
        Gatepass.Style.Add("display", "none");
        PaidFees.Style.Add("display", "none");
        ReportCard.Style.Add("display", "none");
        PayFees.Style.Add("display", "none");
        Document.Style.Add("display", "none");
        shortcut.Style.Add("display", "none");
        PrintWork.Style.Add("display", "none");
        light.Style.Add("display", "none");
        light1.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        shortcutedit.Style.Add("display", "none");
        homework.Style.Add("display", "none");

        Opac.Style.Add("display", "none");
        clearlbl();
        ShowAllGatePassStudent("COMPLAINT");
    }
    /// <summary>
    /// Shows the shortcutedit panel and, unlike lblChangePwd_Click, also reloads the "COMPLAINT"
    /// list.
    /// </summary>
    protected void editbtn_click(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "none");
        shortcutedit.Style.Add("display", "block");
        ParentComplaint.Style.Add("display", "none");
        ParentRequest.Style.Add("display", "none");
        ptm.Style.Add("display", "none");
        transport.Style.Add("display", "none");
        Achievement.Style.Add("display", "none");
        SMS.Style.Add("display", "none");
        NOTICE.Style.Add("display", "none");
        Gatepass.Style.Add("display", "none");
        PaidFees.Style.Add("display", "none");
        ReportCard.Style.Add("display", "none");
        PayFees.Style.Add("display", "none");
        Document.Style.Add("display", "none");
        shortcut.Style.Add("display", "none");
        PrintWork.Style.Add("display", "none");
        light.Style.Add("display", "none");
        light1.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        homework.Style.Add("display", "none");

        Opac.Style.Add("display", "none");
        clearlbl();
        ShowAllGatePassStudent("COMPLAINT");
    }
    /// <summary>
    /// Opens the request popup by showing the light box and the fade overlay, after emptying the
    /// request form through Clear. imgClose_Click hides both again.
    /// </summary>
    protected void btnAddnew_Click(object sender, EventArgs e)
    {
        light.Style.Add("display", "block");
        fade.Style.Add("display", "block");
        Clear();
    }
    /// <summary>
    /// Opens the complaint popup (light1 plus the shared fade overlay) with an emptied complaint
    /// form.
    /// </summary>
    protected void btn_complaint_Click(object sender, EventArgs e)
    {
        light1.Style.Add("display", "block");
        fade.Style.Add("display", "block");
        Clear1();
    }
    /// <summary>
    /// Empties the request form fields and hides lblShowMsg, the label Btnrequestsave_Click writes
    /// its result into.
    /// </summary>
    private void Clear()
    {
        txtDate.Text = string.Empty;
        txtreceiverPerson.Text = string.Empty;
        txtSubject.Text = string.Empty;
        txtdescription.Text = string.Empty;
        lblShowMsg.Style.Add("display", "none");
    }
    public void clearlbl()
    {
        Lblpswrd.Text = "";
        Lbntransport.Text = "";
    }
    /// <summary>
    /// Empties the complaint form fields and hides lblShowMsg.
    /// </summary>
    private void Clear1()
    {
        txtDate1.Text = string.Empty;
        txtreceiverPerson1.Text = string.Empty;
        txtSubject1.Text = string.Empty;
        txtdescription1.Text = string.Empty;
        lblShowMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Closes whichever popup is open by hiding both light boxes, the overlay and the message
    /// labels, then empties both forms so reopening starts blank.
    /// </summary>
    protected void imgClose_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        lblGridMsg.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        Div2.Style.Add("display", "none");
        light1.Style.Add("display", "none");
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        Clear();
        Clear1();
    }
    /// <summary>
    /// Saves a parent request by calling USP_tblStudentGatePass with Identity "Insert" and
    /// GPRCANType "REQUEST". Receiver, subject and description come from the form; the date is the
    /// server's current date. Session["STUFY"] and Session["AdmissionID"] must be set; otherwise
    /// ToString throws and the exception message is shown in lblShowMsg.
    /// </summary>
    protected void Btnrequestsave_Click(object sender, EventArgs e)
    {
        // The label is made visible before the call so that success, failure or an exception
        // message all show in it.
        lblShowMsg.Style.Add("display", "Block");
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            System.Collections.Hashtable HasTable = new System.Collections.Hashtable();
            HasTable.Add("FY", Session["STUFY"].ToString());
            // UserID is sent as the constant "1", not taken from Session.
            HasTable.Add("UserID", "1");
            HasTable.Add("AdmissionID", Session["AdmissionID"].ToString());
            // The "dd/MM/yyyy" format gives two-digit day, two-digit month and four-digit year,
            // separated by slashes.
            HasTable.Add("Date", System.DateTime.Now.ToString("dd/MM/yyyy"));
            HasTable.Add("GPRCANType", "REQUEST");
            HasTable.Add("PersonName", txtreceiverPerson.Text);
            HasTable.Add("Subject", txtSubject.Text);
            HasTable.Add("Description", txtdescription.Text);

            HasTable.Add("Identity", "Insert");
            // GetExecuteQuery returns an int. Any value above zero counts as saved and refreshes
            // the request list; zero or a negative value reports "record not saved".
            int result = obj.GetExecuteQuery("USP_tblStudentGatePass", HasTable);
            if (result > 0)
            {
                lblShowMsg.Text = "record  saved";
                ShowAllGatePassStudent("REQUEST");
            }
            else
            {
                lblShowMsg.Text = "record not saved";
            }
            obj = null;
            HasTable = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Same insert as Btnrequestsave_Click, but with GPRCANType "COMPLAINT", the complaint form's
    /// fields and lblShwMsg1 for the result.
    /// </summary>
    protected void Btncomplaintsave1_Click(object sender, EventArgs e)
    {
        lblShwMsg1.Style.Add("display", "Block");
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            System.Collections.Hashtable HasTable = new System.Collections.Hashtable();
            HasTable.Add("FY", Session["STUFY"].ToString());
            HasTable.Add("UserID", "1");
            HasTable.Add("AdmissionID", Session["AdmissionID"].ToString());
            HasTable.Add("Date", System.DateTime.Now.ToString("dd/MM/yyyy"));
            HasTable.Add("GPRCANType", "COMPLAINT");
            HasTable.Add("PersonName", txtreceiverPerson1.Text);
            HasTable.Add("Subject", txtSubject1.Text);
            HasTable.Add("Description", txtdescription1.Text);

            HasTable.Add("Identity", "Insert");
            int result = obj.GetExecuteQuery("USP_tblStudentGatePass", HasTable);
            if (result > 0)
            {
                lblShwMsg1.Text = "record  saved";
                ShowAllGatePassStudent("COMPLAINT");
            }
            else
            {
                lblShwMsg1.Text = "record not saved";
            }
            obj = null;
            HasTable = null;
        }
        catch (Exception ex)
        {
            lblShwMsg1.Text = ex.Message;
        }
    }

    /// <summary>
    /// Only forwards to the base Page initialisation.
    /// </summary>
    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
    }

    /// <summary>
    /// Runs once for each day cell the calendar renders. Each call creates a service client and
    /// fetches the "GridBind" page of USP_mstEvent, so a month grid of six weeks makes 42 service
    /// calls. Column 10 of each row is read as the event date and column 4 as its title. A cell
    /// whose date matches gets a red label per event, a light blue background and a tooltip.
    /// </summary>
    protected void Calendar1_DayRender(object sender, DayRenderEventArgs e)
    {
        try
        {

            Literal lit = new Literal();

            lit.Visible = true;

            // Adds line-break markup at the top of the cell so event labels appear below the day
            // number.
            lit.Text = "<br/<small></small><br />";

            e.Cell.Controls.Add(lit);


            #region calendar

            WebService.SmsServicesClient client = new WebService.SmsServicesClient();

            System.Collections.Hashtable calendar = new System.Collections.Hashtable();

            DataTable table = new DataTable();

            calendar.Add("Identity", "GridBind");
            // PageNumber comes from ViewState; Convert.ToInt32 turns a missing (null) entry into
            // 0.
            calendar.Add("PageNumber", Convert.ToInt32((this.ViewState["PageNumber"])));

            table = client.GetTable("USP_mstEvent", calendar);

            foreach (DataRow row in table.Rows)
            {
                if (!string.IsNullOrEmpty(e.Day.Date.ToString("dd-MM-yyyy")))
                {
                    // Rows with an empty date column are skipped. A non-empty value that
                    // DateTime.Parse cannot read throws and goes to the catch below.
                    if (!string.IsNullOrEmpty(row[10].ToString()))
                    {
                        DateTime startdate = DateTime.Parse(row[10].ToString());

                        string cellDate = e.Day.Date.ToShortDateString();

                        // Both sides are formatted with ToShortDateString, so the time of day is
                        // ignored and the match uses the current culture's short date text.
                        string eventDate = Convert.ToDateTime(row[10].ToString()).ToShortDateString();

                        if (eventDate.Equals(cellDate))
                        {
                            Label lab = new Label();

                            lab.Visible = true;

                            lab.Text = row[4].ToString();

                            string val = lab.Text;

                            lab.ForeColor = System.Drawing.Color.Red;


                            // Several events on the same day each add their own label. The tooltip
                            // is overwritten on each match, so it shows the last matching event's
                            // title.
                            e.Cell.Controls.Add(lab);

                            e.Cell.BackColor = System.Drawing.Color.LightBlue;

                            e.Cell.ToolTip = row[4].ToString();

                        }

                    }
                }
            }
            #endregion calendar

        }
        catch (Exception ex)
        {
            // The error is logged and then rethrown, so rendering still fails rather than silently
            // skipping the cell.
            WriteOnlineLog("error dayrender" + ex.ToString());
            throw;
        }

    }

    /// <summary>
    /// Starts an online fee payment. It proceeds only when the amount parses above zero and seven
    /// Session keys are set; otherwise it writes a re-login message. GetOnlineCredentials is called
    /// before the fields MerchantId, Username, Password, APIkey, PrivateKey, SUCCESS_URL,
    /// OnlinePayActive and GateWay are read. The fee type, amount, transaction id, month and
    /// customer string are then placed in Session ahead of the logs and the gateway hand-off.
    /// </summary>
    protected void btnProPay_Click(object sender, EventArgs e)
    {
        try
        {
            // Convert.ToDecimal on lblAmnt throws for non-numeric text. That exception is logged
            // and turned into the generic alert by the last catch.
            if (Session["AdmissionNo"] != null && Convert.ToDecimal(lblAmnt.Text) > 0 && Session["STUFY"] != null && Session["STUBranchID"] != null && Session["AdmissionID"] != null && Session["TList"] != null && Session["Date"] != null)
            {                
                GetOnlineCredentials();
                if (rbRegular.Checked)
                {
                    // With rbRegular checked, the dropdown value "Partial" marks a partial payment
                    // and any other value a regular one. If neither radio button is checked,
                    // Session["FeeType"] keeps its earlier value.
                    if (ddlSelMonth.SelectedValue == "Partial")
                    {
                        Session["FeeType"] = "Partial";
                    }
                    else
                    {
                        Session["FeeType"] = "Regular";
                    }
                }
                else if (rbTransport.Checked)
                {
                    Session["FeeType"] = "Transport";
                }

                Session["CoKls"] = Convert.ToDecimal(lblAmnt.Text);
                // The transaction id is "P", then Session["BRcode"], then eight random
                // alphanumeric characters. A null BRcode concatenates as empty text, giving "P"
                // plus eight characters.
                Session["MTxtID"] = "P" + Session["BRcode"] + GetRandomAlphanumericString(8);
                // ListItem.ToString returns the item text, and the hyphens are removed from it, so
                // "Apr-May" becomes "AprMay".
                Session["Month"] = ddlSelMonth.SelectedItem.ToString().Replace("-", "");
                // Joins the student name and month, then turns every space into a dot: name "A B"
                // with month "AprMay" becomes "A.B.AprMay".
                Session["CusVar"] = (Session["Sname"] + " " + Session["Month"]).Replace(" ", ".");
                Session["MerchantId"] = MerchantId;
                Session["Username"] = Username;
                Session["Password"] = Password;
                Session["APIkey"] = APIkey;
                Session["PrivateKey"] = PrivateKey;
                Session["SUCCESS_URL"] = SUCCESS_URL;
                Session["OnlinePayActive"] = OnlinePayActive;

                // Both saves run after Session has been filled and before the page is left for the
                // gateway.
                SaveFeeLog();
                TempAmountSave();

                Txnid = Session["MTxtID"].ToString();
                CoKls = Session["CoKls"].ToString();
                CustVar = Session["CusVar"].ToString();
                // DTime holds today's server date in "dd/MM/yyyy" form for the gateway request.
                DTime = System.DateTime.Now.ToString("dd/MM/yyyy");
                if (Session["MTxtID"] != null)
                {
                    // Response.Redirect without an endResponse argument ends the response by
                    // raising ThreadAbortException. The dedicated catch rethrows it, so this
                    // normal exit is not logged as a payment error.
                    if (GateWay.ToString() == "AIRPAY")
                    {
                        Response.Redirect("~/airpay/transaction.aspx");
                    }
                    else
                    {
                        // The non-AIRPAY path passes the credentials, fixed product and account
                        // literals, amount, currency "INR", transaction id, date, customer string,
                        // API key and success URL to TransferFundAtom.
                        TransferFundAtom(Session["MerchantId"].ToString().Trim(), Session["Password"].ToString().Trim(), "NBFundtransfer", Session["Username"].ToString().Trim(), "001", "100000036600", "NBFundTransfer", CoKls.ToString().Trim(), "INR", "0", Txnid.ToString().Trim(), DTime.ToString().Trim(), CustVar.ToString().Trim(), Session["APIkey"].ToString().Trim(), Session["SUCCESS_URL"].ToString().Trim());
                    }
                }
                // These two keys are cleared only when control returns here, which happens after
                // TransferFundAtom returns; the AIRPAY redirect ends the response before reaching
                // this line.
                Session["MTxtID"] = null;
                Session["Month"] = null;
            }
            else
            {
                Response.Write("Unknow Error Occured Please Re-Login And Try Angain");
            }
        }
        catch (System.Threading.ThreadAbortException)
        {
            throw;
        }
        catch (Exception ex)
        {
            // The full exception goes to the online log, while the user sees only a generic alert
            // through ShowMessage.
            WriteOnlineLog("error online payment" + ex.ToString());
            ShowMessage("Payment could not be started. Please try again.");
        }
    }

    /// <summary>
    /// Changing the month re-runs the defaulter check against the new selection, zeroes the amount
    /// and recalculates it, in that order.
    /// </summary>
    protected void ddlSelMonth_SelectedIndexChanged(object sender, EventArgs e)
    {
        ValidationCheckDefaulter();
        lblAmnt.Text = "0";
        CalculateFee();
    }
    /// <summary>
    /// Sends the user to the online receipt report. FeeID comes from ViewState, and Convert.ToInt32
    /// turns a missing value into 0. The redirect does not end the response, and any exception is
    /// caught and discarded.
    /// </summary>
    protected void btnPrint_Click(object sender, System.EventArgs e)
    {
        try
        {
            lblPayementStatus.Text = string.Empty;
            string url = System.Web.HttpContext.Current.Request.Url.Authority;
            Response.Redirect("~/elsaTec/ReportViewer.aspx?value=OnlineReceipt&FeeID=" + Convert.ToInt32((this.ViewState["FeeID"])) + "&BranchID=" + Convert.ToInt32((Session["STUBranchID"])) + "&AdmissionID=" + Convert.ToInt32((Session["AdmissionID"])) + "&Session=" + Session["STUFY"].ToString(), false);
        }
        catch (Exception ex)
        {

        }
    }

    /// <summary>
    /// Registers a JavaScript alert to run when the page loads. The fixed key "Confirmation" with
    /// this page's type means a second call in the same request does not add another alert.
    /// </summary>
    private void ShowMessage(string msg)
    {
        string alert = "alert('" + msg + "');";
        ScriptManager.RegisterStartupScript(this, GetType(), "Confirmation", alert, true);
    }
    /// <summary>
    /// Opens the printable report card once a term beyond the first list entry is chosen. An empty
    /// ConCat means ValidationCheckDefaulter set nothing, so the user is asked to retry. "NA" means
    /// the month test applies: with paid-up-to month 6, selected month 6 or 7 redirects and month 5
    /// shows the alert and hides the print button. Any other ConCat value redirects without a month
    /// test.
    /// </summary>
    protected void btnprintReportCard_Click(object sender, EventArgs e)
    {
        try
        {
            if (ddlTerm.SelectedIndex > 0)
            {


                // Session["UserID"] is overwritten with the admission id before leaving for the
                // report viewer.
                Session["UserID"] = Session["AdmissionID"].ToString();

                string Concat = Convert.ToString(ViewState["ConCat"]);
                if (Concat == "")
                {
                    ShowMessage("Fee status could not be verified. Please try again.");
                    return;
                }

                if (Concat == "NA")
                {

                    // Both ViewState values must hold integer text here; otherwise Convert.ToInt32
                    // throws and the empty catch at the end swallows it.
                    int feepaiduptomonth = Convert.ToInt32(ViewState["feepaiduptomonthnew"].ToString());
                    int selmonth = Convert.ToInt32(ViewState["feemonthid1"].ToString());

                    if (selmonth >= feepaiduptomonth)
                    {
                        string url = string.Empty;
                        string reportType = string.Empty;
                        reportType = "W";
                        string Excel = "FALSE";
                        string urlName = System.Web.HttpContext.Current.Request.Url.Authority;
                        // The query string carries the branch, class and section from Session,
                        // today's date as TD, the term's display text as TermID, report type "W",
                        // empty roll-number bounds and Excel "FALSE".
                        Response.Redirect("~/elsaTec/ReportViewer.aspx?value=ReportCardOnline" + "&BranchID=" + Session["STUBranchID"] + "&ClassID=" + Session["classid"].ToString() + "&SectionID=" + Session["sectionid"].ToString() + "&TD=" + DateTime.Now.ToString("dd/MM/yyyy") + "&TermID=" + ddlTerm.SelectedItem.Text + "&AdmissionID=" + Convert.ToInt32((Session["AdmissionID"])) + "&ReportType=" + reportType + "&FromRN=&ToRN=&Excel=" + Excel, false);
                    }
                    else
                    {
                        string alertmsg = ViewState["alertmessage"].ToString();

                        lblMessageReport.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>'" + alertmsg.ToString() + "'</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>X</a></div></div>";

                        // Hiding the print button stops another attempt from this render once the
                        // fee alert has been shown.
                        btnprintReportCard.Visible = false;

                        return;

                    }


                }
                else
                {
                    string url = string.Empty;
                    string reportType = string.Empty;
                    reportType = "W";
                    string Excel = "FALSE";
                    string urlName = System.Web.HttpContext.Current.Request.Url.Authority;
                    // Same report-viewer address as the "NA" branch, reached for any other
                    // non-empty ConCat without checking the fee months.
                    Response.Redirect("~/elsaTec/ReportViewer.aspx?value=ReportCardOnline" + "&BranchID=" + Session["STUBranchID"] + "&ClassID=" + Session["classid"].ToString() + "&SectionID=" + Session["sectionid"].ToString() + "&TD=" + DateTime.Now.ToString("dd/MM/yyyy") + "&TermID=" + ddlTerm.SelectedItem.Text + "&AdmissionID=" + Convert.ToInt32((Session["AdmissionID"])) + "&ReportType=" + reportType + "&FromRN=&ToRN=&Excel=" + Excel, false);

                }
            }
        }
        catch (Exception ex)
        {
        }

    }


}
