/*
 * Drives the site's public pages from the outside through Site, whose Get, Set, Pick, Event and
 * Click calls chain on one page session, and then checks both the HTML or redirect that comes back
 * and the rows the page wrote. Each test seeds its own rows first, under names made distinct by
 * OnlinePagesDb.Unique, and deletes them in a finally block, so a failed assertion still cleans
 * up. Settings shared with other tests are read before they are changed and put back at the end.
 * The most-changed setting is branch 1's registration charge for the newest financial year.
 */
using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests;

/// <summary>Database helpers of the public online pages' tests.</summary>
static class OnlinePagesDb
{
    /// <summary>
    /// Takes the first eight characters of a GUID in "N" form (32 hex digits, no hyphens),
    /// upper-cases them and appends them to the prefix. "P023F" thus becomes "P023F" followed by
    /// eight hex characters. That gives about four billion values per prefix, enough to pick out
    /// one run's rows by name.
    /// </summary>
    public static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N")[..8].ToUpper();

    /// <summary>The value of an input of the page.</summary>
    public static string Value(string html, string id)
    {
        // Finds the first input tag whose id attribute equals the given id, inserted into the
        // pattern as it stands. It then reads that tag's value attribute and HTML-decodes it. If
        // either match fails, Groups[1].Value is an empty string, so a missing input or value
        // gives "" rather than null.
        var tag = Regex.Match(html, "<input[^>]*id=\"" + id + "\"[^>]*>").Value;
        return WebUtility.HtmlDecode(Regex.Match(tag, "value=\"([^\"]*)\"").Groups[1].Value);
    }
}

/// <summary>
/// End-to-end tests of the online admission page under /Student, covering its payment, no-fee,
/// duplicate and report paths.
/// </summary>
public class OnlineAdmissionTests
{
    [Fact]
    public void RegistersTheStudentAndSendsThemToThePaymentGateway()
    {
        // The later queries filter on this year, so the test expects the page to register into the
        // newest financial year.
        string fy = Site.NewestFinancialYear();
        // OrderID 99 together with a unique class name gives a class the test can find by its ID
        // among the dropdown's option values.
        long classId = Site.Insert("INSERT INTO mstClass (BranchID, Class, OrderID) VALUES (1, @c, 99)", ("@c", OnlinePagesDb.Unique("P023 Class ")));
        // A notice board row with OnlinePayActive 'Yes' gives the page a gateway account to pay
        // through. Its merchant id P023M is matched again in the payment log row, and its success
        // URL is built from Site.Url.
        long board = Site.Insert("INSERT INTO tblNoticeBoard (merchantid, username, password, apikey, private_key, success_url, OnlinePayActive, PaymentGateWay) " +
            "VALUES ('P023M', 'P023U', 'P023P', 'P023K', 'P023PK', '" + Site.Url + "/resultssuccess.aspx', 'Yes', 'ATOM')");
        // The charge is saved before it is overwritten; the finally block takes null to mean no
        // row existed and deletes instead of updating.
        object oldCharge = Site.Scalar("SELECT RegistrationCharge FROM mstBranchFYSetting WHERE BranchID = 1 AND FY = @fy", ("@fy", fy));
        // The upsert sets the charge to 150 whether or not the branch and year already have a
        // settings row; it needs a unique key over BranchID and FY to update rather than add a
        // second row.
        Site.Sql("INSERT INTO mstBranchFYSetting (BranchID, FY, RegistrationCharge) VALUES (1, @fy, 150) ON DUPLICATE KEY UPDATE RegistrationCharge = 150", ("@fy", fy));
        // The stored StudentName is this first name plus " Kumar", and every lookup and cleanup
        // below goes by that full name.
        string first = OnlinePagesDb.Unique("P023F");
        try
        {
            // The new class must already be offered when the page first loads.
            var site = new Site().Get("/Student/OnlineAdm.aspx");
            Assert.Contains("value=\"" + classId + "\"", site.Html);
            // Event posts the field's change back to the server, which fills the hidden field
            // checked next with the birth date written out in words.
            site.Set("txtDateOfBirth", "2018-06-05").Event("txtDateOfBirth");
            Assert.Equal("Fifth June Two Thousand Eighteen", OnlinePagesDb.Value(site.Html, "hfDOBInWords"));

            // Pick checks the female radio button, and Click posts the form through the pay
            // button.
            site.Set("txtFirstName", first).Set("txtLastName", "Kumar").Set("ddlClass", classId.ToString())
                .Set("txtContactNo", "9123400023").Set("txtEmail", "p023@example.com").Pick("rbFemale").Click("btnpayFee");

            // With a fee due and a gateway account set up, the click ends on the gateway's handler
            // path, whose page reports the payment as unpaid.
            Assert.Equal("/AtomStandIn/fts.ashx", site.Location);
            Assert.Contains("unpaid", site.Html);
            // Count is used here to fetch the single ID that the query selects, not a count. The
            // full set of conditions proves each form field reached its column, including the name
            // joined with a space.
            long regId = Site.Count("SELECT ID FROM tblRegistration WHERE StudentName = @n AND FY = @fy AND BranchID = 1 " +
                "AND DOB = '2018-06-05' AND Gender = 'Female' AND ClassID = @c AND ContactNo = '9123400023'",
                ("@n", first + " Kumar"), ("@fy", fy), ("@c", classId));
            // The log row's Mihpayid starts with REGNO_, the registration ID and an underscore;
            // registration 42 would give the LIKE pattern REGNO_42_%. PayableAmount must equal the
            // 150 charge set above.
            Assert.Equal(150m, Convert.ToDecimal(Site.Scalar("SELECT PayableAmount FROM tblOnlineRegLog WHERE RegID = @r AND Mihpayid LIKE @t AND MerchantId = 'P023M'",
                ("@r", regId), ("@t", "REGNO_" + regId + "_%"))));

            // The registration's fee receipt, from the page the registration ends on.
            site.Get("/RegSuccess.aspx").Click("btnPrint");
            // Printing from the success page redirects to the report viewer, which shows the
            // student's name and the 150 fee.
            Assert.Equal("/elsaTec/ReportViewer.aspx", site.Location);
            Assert.Contains(first + " Kumar", site.Html);
            Assert.Contains("150", site.Html);
        }
        finally
        {
            // Log rows are found through the registrations' IDs, so they are deleted first; once
            // the registrations are gone, the subquery would match nothing and the log rows would
            // stay.
            Site.Sql("DELETE FROM tblOnlineRegLog WHERE RegID IN (SELECT ID FROM tblRegistration WHERE StudentName = @n)", ("@n", first + " Kumar"));
            Site.Sql("DELETE FROM tblRegistration WHERE StudentName = @n", ("@n", first + " Kumar"));
            Site.Sql("DELETE FROM tblNoticeBoard WHERE ID = @id", ("@id", board));
            Site.Sql("DELETE FROM mstClass WHERE ID = @id", ("@id", classId));
            // This restores the charge as it was: the row is removed if the test created it, or
            // the old value is written back.
            if (oldCharge == null)
                Site.Sql("DELETE FROM mstBranchFYSetting WHERE BranchID = 1 AND FY = @fy", ("@fy", fy));
            else
                Site.Sql("UPDATE mstBranchFYSetting SET RegistrationCharge = @c WHERE BranchID = 1 AND FY = @fy", ("@c", oldCharge), ("@fy", fy));
        }
    }

    /// <summary>
    /// Branch 1 is charged 150 while the new branch is charged 275, so a logged 275 shows the fee
    /// came from the branch chosen on the form and not from branch 1.
    /// </summary>
    [Fact]
    public void ChargesTheRegistrationFeeOfTheBranchChosen()
    {
        string fy = Site.NewestFinancialYear();
        Action restoreCharge = OnlineRegistrationDb.Charge(fy, 150);
        // The same unique text serves as both the short code and the full name of the new branch.
        long branch = Site.Insert("INSERT INTO mstBranch (ShortCode, FullName) VALUES (@c, @c)", ("@c", OnlinePagesDb.Unique("P023B")));
        // A plain insert is enough here because the new branch has no settings row yet.
        Site.Sql("INSERT INTO mstBranchFYSetting (BranchID, FY, RegistrationCharge) VALUES (@b, @fy, 275)", ("@b", branch), ("@fy", fy));
        long board = Site.Insert("INSERT INTO tblNoticeBoard (merchantid, username, password, apikey, private_key, success_url, OnlinePayActive, PaymentGateWay) " +
            "VALUES ('P023M', 'P023U', 'P023P', 'P023K', 'P023PK', '" + Site.Url + "/resultssuccess.aspx', 'Yes', 'ATOM')");
        string first = OnlinePagesDb.Unique("P023C");
        try
        {
            // The branch change is posted first so the page can react to it before the rest of the
            // form is filled; no class is chosen in this test.
            var site = new Site().Get("/Student/OnlineAdm.aspx").Set("ddlBranchID", branch.ToString()).Event("ddlBranchID")
                .Set("txtFirstName", first).Set("txtLastName", "Kumar").Set("txtDateOfBirth", "2018-06-05")
                .Set("txtContactNo", "9123400029").Pick("rbFemale").Click("btnpayFee");
            // As in the first test, Count returns the ID of the one registration made under the
            // new branch.
            long regId = Site.Count("SELECT ID FROM tblRegistration WHERE StudentName = @n AND BranchID = @b", ("@n", first + " Kumar"), ("@b", branch));
            Assert.Equal(275m, Convert.ToDecimal(Site.Scalar("SELECT PayableAmount FROM tblOnlineRegLog WHERE RegID = @r", ("@r", regId))));
        }
        finally
        {
            Site.Sql("DELETE FROM tblOnlineRegLog WHERE RegID IN (SELECT ID FROM tblRegistration WHERE StudentName = @n)", ("@n", first + " Kumar"));
            Site.Sql("DELETE FROM tblRegistration WHERE StudentName = @n", ("@n", first + " Kumar"));
            Site.Sql("DELETE FROM tblNoticeBoard WHERE ID = @id", ("@id", board));
            // The branch's settings row is removed before the branch row it refers to.
            Site.Sql("DELETE FROM mstBranchFYSetting WHERE BranchID = @b", ("@b", branch));
            Site.Sql("DELETE FROM mstBranch WHERE ID = @b", ("@b", branch));
            restoreCharge();
        }
    }

    /// <summary>
    /// With a zero charge the page should save the registration and confirm it in place, without
    /// sending the applicant to a gateway, so no notice board row is seeded.
    /// </summary>
    [Fact]
    public void TellsTheApplicantTheRegistrationSucceededWhenNoFeeIsCharged()
    {
        Action restoreCharge = OnlineRegistrationDb.Charge(Site.NewestFinancialYear(), 0);
        string first = OnlinePagesDb.Unique("P023Z");
        try
        {
            var site = new Site().Get("/Student/OnlineAdm.aspx")
                .Set("txtFirstName", first).Set("txtLastName", "Kumar").Set("txtDateOfBirth", "2018-06-05")
                .Set("txtContactNo", "9123400027").Pick("rbFemale").Click("btnpayFee");
            // Exactly one registration row must exist for the name.
            Assert.Equal(1L, Site.Count("SELECT COUNT(*) FROM tblRegistration WHERE StudentName = @n", ("@n", first + " Kumar")));
            Assert.Contains("alert('Registration Successful');", site.Html);
            // The success alert must come with no error text alongside it.
            Assert.DoesNotContain("Unknow Error", site.Html);
        }
        finally
        {
            Site.Sql("DELETE FROM tblRegistration WHERE StudentName = @n", ("@n", first + " Kumar"));
            restoreCharge();
        }
    }

    /// <summary>
    /// With a 150 charge and no notice board row seeded, the registration is still saved, and the
    /// page reports the failure in an alert whose opening words are checked.
    /// </summary>
    [Fact]
    public void TellsTheApplicantWhenThePaymentCannotBeStarted()
    {
        // A fee is charged but no payment gateway is set up (no account on the notice board).
        Action restoreCharge = OnlineRegistrationDb.Charge(Site.NewestFinancialYear(), 150);
        string first = OnlinePagesDb.Unique("P023N");
        try
        {
            var site = new Site().Get("/Student/OnlineAdm.aspx")
                .Set("txtFirstName", first).Set("txtLastName", "Kumar").Set("txtDateOfBirth", "2018-06-05")
                .Set("txtContactNo", "9123400028").Pick("rbFemale").Click("btnpayFee");
            Assert.Equal(1L, Site.Count("SELECT COUNT(*) FROM tblRegistration WHERE StudentName = @n", ("@n", first + " Kumar")));
            Assert.Contains("alert('Object reference not set to an instance of an object", site.Html);
        }
        finally
        {
            Site.Sql("DELETE FROM tblRegistration WHERE StudentName = @n", ("@n", first + " Kumar"));
            restoreCharge();
        }
    }

    /// <summary>
    /// A registration with the same name, birth date and contact number already exists in this
    /// year, so the page must refuse the new one and leave the row count at one.
    /// </summary>
    [Fact]
    public void RefusesAStudentAlreadyRegisteredThatYear()
    {
        string fy = Site.NewestFinancialYear();
        string first = OnlinePagesDb.Unique("P023D");
        // Only the columns the duplicate check is expected to compare are filled in; RegnNo is an
        // arbitrary text value.
        Site.Sql("INSERT INTO tblRegistration (FY, BranchID, RegnNo, StudentName, DOB, ContactNo) VALUES (@fy, 1, '1', @n, '2017-01-02', '9123400024')",
            ("@fy", fy), ("@n", first + " Das"));
        try
        {
            var site = new Site().Get("/Student/OnlineAdm.aspx")
                .Set("txtFirstName", first).Set("txtLastName", "Das").Set("txtDateOfBirth", "2017-01-02")
                .Set("txtContactNo", "9123400024").Click("btnpayFee");
            Assert.Contains("alert('Registration Already Exists');", site.Html);
            Assert.Equal(1L, Site.Count("SELECT COUNT(*) FROM tblRegistration WHERE StudentName = @n", ("@n", first + " Das")));
        }
        finally
        {
            Site.Sql("DELETE FROM tblRegistration WHERE StudentName = @n", ("@n", first + " Das"));
        }
    }

    /// <summary>
    /// The report viewer is asked directly, through its query string, for the registration with
    /// number 9023 in this year, and its HTML must show the seeded name and contact.
    /// </summary>
    [Fact]
    public void RegistrationInfoReportShowsTheRegistration()
    {
        string fy = Site.NewestFinancialYear();
        string name = OnlinePagesDb.Unique("P023R");
        Site.Sql("INSERT INTO tblRegistration (FY, BranchID, RegnNo, RegDate, StudentName, ContactNo) VALUES (@fy, 1, '9023', CURDATE(), @n, '9123400025')",
            ("@fy", fy), ("@n", name));
        try
        {
            var site = new Site().Get("/elsaTec/ReportViewer.aspx?value=Reginfo&RegnNo=9023&FY=" + fy + "&ReportType=Online");
            Assert.Contains(name, site.Html);
            Assert.Contains("9123400025", site.Html);
        }
        finally
        {
            Site.Sql("DELETE FROM tblRegistration WHERE StudentName = @n", ("@n", name));
        }
    }
}

/// <summary>
/// Tests of the public admission enquiry form.
/// </summary>
public class AdmissionEnquiryTests
{
    [Fact]
    public void SavesTheEnquiry()
    {
        long classId = Site.Insert("INSERT INTO mstClass (BranchID, Class, OrderID) VALUES (1, @c, 99)", ("@c", OnlinePagesDb.Unique("P023 Class ")));
        string name = OnlinePagesDb.Unique("P023E");
        try
        {
            // The birth date is typed as plain text, and the later query expects exactly the same
            // text in DateofBirth, so the page stores it unconverted.
            var site = new Site().Get("/Student/AdmissionEnq.aspx")
                .Set("txtStuName", name).Set("ddlClasss", classId.ToString()).Set("txtDateOfBirth", "03/04/2016")
                .Set("txtCurSchool", "P023 School").Set("txtFatherName", "P023 Father").Set("txtEaddress", "P023 Street")
                .Set("txtSMSALERT", "9123400026").Set("txtRefBy", "P023 Friend").Click("btnSave");
            // After saving, the page alerts and sends the browser back to a fresh copy of the
            // form.
            Assert.Contains("alert('Form Submitted Successfully');window.location='AdmissionEnq.aspx';", site.Html);
            // The enquiry stores the class by its name rather than its ID, so the name is read
            // back to compare against.
            string cls = Site.Text("SELECT Class FROM mstClass WHERE ID = @id", ("@id", classId));
            // EnquiryDate must be the database's current date, which is what CURDATE() returns.
            Assert.Equal(1L, Site.Count("SELECT COUNT(*) FROM tblAdmissionEnquiry WHERE StudentName = @n AND Class = @c " +
                "AND FatherName = 'P023 Father' AND MobileNO = '9123400026' AND DateofBirth = '03/04/2016' AND EnquiryDate = CURDATE()",
                ("@n", name), ("@c", cls)));
        }
        finally
        {
            Site.Sql("DELETE FROM tblAdmissionEnquiry WHERE StudentName = @n", ("@n", name));
            Site.Sql("DELETE FROM mstClass WHERE ID = @id", ("@id", classId));
        }
    }
}

public class GrievanceTests
{
    /// <summary>
    /// Walks up from the test binaries' folder until one holds Web/App_Data, then reads
    /// sms-sent.log there. If no such folder or file exists, the path is empty or missing and the
    /// result is "", so a caller's regex simply finds no match.
    /// </summary>
    static string SmsLog()
    {
        var dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (dir != null && !Directory.Exists(Path.Combine(dir.FullName, "Web", "App_Data")))
            dir = dir.Parent;
        string path = dir == null ? "" : Path.Combine(dir.FullName, "Web", "App_Data", "sms-sent.log");
        return File.Exists(path) ? File.ReadAllText(path) : "";
    }

    [Fact]
    public void SendsAnOtpShowsTheStudentAndSavesTheGrievance()
    {
        string fy = Site.NewestFinancialYear();
        string admNo = OnlinePagesDb.Unique("P023G");
        // Random.Next excludes its upper bound, so the suffix is always eight digits and the
        // number is always ten. A fresh number each run keeps an older OTP in the shared log from
        // matching this run's search.
        string mobile = "97" + new Random().Next(10000000, 99999999);
        // The admission's name, mother's name and roll number 7 are what the verified form is
        // expected to display later.
        long adm = Site.Insert("INSERT INTO tblAdmission (FY, BranchID, AdmissionNo, StudentName, MotherName, SMSALERT, RollNo) " +
            "VALUES (@fy, 1, @no, 'P023 Grievance Student', 'P023 Mother', @mob, 7)", ("@fy", fy), ("@no", admNo), ("@mob", mobile));
        // The SMS API points back at the site's own sms-gateway.axd, with [mob] and [msg]
        // placeholders for the number and text, so every message sent ends up in the log that
        // SmsLog reads.
        long api = Site.Insert("INSERT INTO mstSmsAPI (URL, BalanceURL, Active, WhatsappType, CountryCode) " +
            "VALUES ('" + Site.Url + "/sms-gateway.axd?mobile=[mob]&msg=[msg]', '" + Site.Url + "/sms-gateway.axd?mobile=[mob]&msg=[msg]', 'Yes', 'S', '')");
        // The template's [OTP] placeholder is replaced by the code, and the text around it is what
        // the log search looks for.
        long template = Site.Insert("INSERT INTO mstMessageTemplate (ShortCode, MessageName, MessageMatter) VALUES ('eduapp', 'P023 OTP', 'P023 grievance OTP is [OTP]')");
        try
        {
            // The same button both sends and verifies: after the OTP is sent, its value changes to
            // "Verify".
            var site = new Site().Get("/GrievanceForm.aspx").Set("txtUNameEmail", admNo).Set("txtmob", mobile).Click("btnSendOtp");
            Assert.Equal("Verify", OnlinePagesDb.Value(site.Html, "btnSendOtp"));

            // Logged requests are URL-encoded, so %-escapes are undone and + is turned back into a
            // space before the first message to this mobile is matched and its four digits are
            // captured.
            string otp = Regex.Match(Uri.UnescapeDataString(SmsLog()).Replace('+', ' '), "mobile=" + mobile + "&msg=P023 grievance OTP is (\\d{4})").Groups[1].Value;
            Assert.Matches("^\\d{4}$", otp);

            // Verifying the OTP loads the student. Value reads these fields by input id, so the
            // labels are expected to render as input elements.
            site.Set("txtotp", otp).Click("btnSendOtp");
            Assert.Equal("P023 Grievance Student", OnlinePagesDb.Value(site.Html, "lblnamevalue"));
            Assert.Equal("P023 Mother", OnlinePagesDb.Value(site.Html, "lblDepartmentValue"));
            Assert.Equal("7", OnlinePagesDb.Value(site.Html, "lblRollnoValue"));

            site.Set("txttitle", "P023 Bus timing").Set("txtmsg", "P023 The bus comes late.").Click("ButtonSave");
            Assert.Contains("alert('Form Submitted Successfully');window.location='GrievanceForm.aspx';", site.Html);
            // The grievance is stored as a REQUEST row in tblStudentGatePass, tied to the
            // admission and dated today.
            Assert.Equal(1L, Site.Count("SELECT COUNT(*) FROM tblStudentGatePass WHERE AdmissionID = @a AND GPRCANType = 'REQUEST' " +
                "AND Subject = 'P023 Bus timing' AND Description = 'P023 The bus comes late.' AND MobileNo = @mob AND FY = @fy " +
                "AND PersonName = 'P023 Grievance Student' AND Date = CURDATE()", ("@a", adm), ("@mob", mobile), ("@fy", fy)));
        }
        finally
        {
            // The grievance rows go first because they point at the admission.
            Site.Sql("DELETE FROM tblStudentGatePass WHERE AdmissionID = @a", ("@a", adm));
            Site.Sql("DELETE FROM tblAdmission WHERE ID = @a", ("@a", adm));
            Site.Sql("DELETE FROM mstSmsAPI WHERE ID = @id", ("@id", api));
            Site.Sql("DELETE FROM mstMessageTemplate WHERE ID = @id", ("@id", template));
        }
    }

    [Fact]
    public void RefusesAMobileNoThatIsNotTenDigits()
    {
        // A five-digit mobile number must be refused before any OTP is sent.
        var site = new Site().Get("/GrievanceForm.aspx").Set("txtUNameEmail", "P023-ANY").Set("txtmob", "98765").Click("btnSendOtp");
        Assert.Contains("alert('Invalid Mobile No.!');", site.Html);
        // The button still reads "Send OTP", which shows the form did not move on to the verify
        // step.
        Assert.Equal("Send OTP", OnlinePagesDb.Value(site.Html, "btnSendOtp"));
    }
}

public class ResultTests
{
    [Fact]
    public void ShowsTheStudentsTestAnswers()
    {
        long title = Site.Insert("INSERT INTO tblOnlineTestTitle (ExamTitle) VALUES (@t)", ("@t", OnlinePagesDb.Unique("P023 Test ")));
        long question = Site.Insert("INSERT INTO tblOnlineTestQuestion (ExamTitleID, QuestionDesc, CorrectAns, Marks) VALUES (@t, 'P023 What is 2+2?', '4', 2)", ("@t", title));
        // Next(1, 999) yields 1 to 998, so the ID is between 9023001 and 9023998. No admission row
        // is made, because the result page finds answers by AdmissionID alone.
        long admissionId = 9_023_000 + new Random().Next(1, 999);
        Site.Sql("INSERT INTO tblOnlineTestAnswer (ExamTitleID, QuestionID, AdmissionID, Answer, Marks, AnsDate) VALUES (@t, @q, @a, 'P023 four', 2, NOW())",
            ("@t", title), ("@q", question), ("@a", admissionId));
        try
        {
            var site = new Site().Get("/Result.aspx?AdmissionID=" + admissionId);
            Assert.Contains("P023 What is 2+2?", site.Html);
            Assert.Contains("P023 four", site.Html);
            Assert.DoesNotContain("No answers found.", site.Html);
        }
        finally
        {
            // Answers are deleted by title, which covers the one answer made above, and are
            // removed before the question and title they point to.
            Site.Sql("DELETE FROM tblOnlineTestAnswer WHERE ExamTitleID = @t", ("@t", title));
            Site.Sql("DELETE FROM tblOnlineTestQuestion WHERE ID = @q", ("@q", question));
            Site.Sql("DELETE FROM tblOnlineTestTitle WHERE ID = @t", ("@t", title));
        }
    }
}

/// <summary>
/// Tests that the staff dashboard links to each public page and that each of those pages opens.
/// </summary>
public class OnlinePagesTests
{
    [Fact]
    public void EachOnlinePageOpensFromTheFrontDeskMenu()
    {
        // Each pair gives the href expected in the menu, written relative and without a leading
        // slash, and the text expected in the page's title tag.
        var pages = new[] {
            ("Student/OnlineAdm.aspx", "Online admission"), ("Student/AdmissionEnq.aspx", "Admission enquiry"),
            ("GrievanceForm.aspx", "Grievance form"), ("RegSuccess.aspx", "Registration"), ("Result.aspx", "Online test result"),
            ("resultssuccess.aspx", "Payment result"), ("OnlineAppUrl/Login.aspx", "Online services") };
        var site = Site.SignIn().Get("/Dashboard.aspx");
        string menu = site.Html;
        foreach (var (page, title) in pages)
        {
            // The link must appear in the dashboard HTML as it was first loaded, before the loop
            // navigates away.
            Assert.Contains("href=\"" + page + "\"", menu);
            site.Get("/" + page);
            Assert.Equal(HttpStatusCode.OK, site.Status);
            // The regex allows whitespace around the title text inside the title tag.
            Assert.Matches("<title>\\s*" + title + "\\s*</title>", site.Html);
        }
    }

    [Fact]
    public void TransportPageAndMasterKindOpenFromTheFrontDeskMenu()
    {
        var site = Site.SignIn().Get("/Dashboard.aspx");
        string menu = site.Html;
        // Finds an anchor whose text is exactly the given text, escaped so that characters such as
        // "/" are matched literally, and fails the test if there is none. It returns the href
        // HTML-decoded, so &amp; in a query string becomes &, with a leading slash added for Get.
        string Link(string text)
        {
            var a = Regex.Match(menu, "<a href=\"([^\"]*)\">" + Regex.Escape(text) + "</a>");
            Assert.True(a.Success, text + " is not in the front desk menu");
            return "/" + WebUtility.HtmlDecode(a.Groups[1].Value);
        }

        site.Get(Link("Driver / Conductor"));
        Assert.Equal(HttpStatusCode.OK, site.Status);
        Assert.Matches("<title>\\s*Driver / Conductor\\s*</title>", site.Html);

        site.Get(Link("Sections"));
        Assert.Equal(HttpStatusCode.OK, site.Status);
        // The Sections entry opens a shared masters page, so the page is identified by the text of
        // its lblPageName label rather than by its title.
        Assert.Equal("Section", Site.Label(site.Html, "lblPageName"));
    }

    [Fact]
    public void PaymentResultClosesToTheParentSignIn()
    {
        // Closing the payment result page must land on the parent sign-in page, which contains the
        // user name field.
        var site = new Site().Get("/resultssuccess.aspx").Click("btnClose");
        Assert.Equal("/Parent/Login.aspx", site.Location);
        Assert.Contains("txtUName", site.Html);
    }
}
