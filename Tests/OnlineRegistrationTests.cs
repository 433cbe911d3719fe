/*
 * Tests the public online registration page, OnlineReg.aspx, end to end. OnlineRegistrationDb
 * seeds master rows, sets branch 1's registration fee and fills the form; each test then presses
 * the pay button and checks the saved registration, the gateway log row, the page the applicant
 * lands on, or the SMS written to the site's sms-sent.log. Master rows a test creates are
 * collected in a list that Clean deletes together with the registration and its log rows. The fee
 * set by Charge is put back by the action it returns, called in the finally block of each test
 * that sets it.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace Tests;

/// <summary>Database helpers and test data of the public online registration's tests (OnlineReg.aspx).</summary>
static class OnlineRegistrationDb
{
    /// <summary>
    /// Same scheme as OnlinePagesDb.Unique: the prefix plus the first eight upper-cased hex digits
    /// of a new GUID.
    /// </summary>
    public static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N")[..8].ToUpper();

    /// <summary>A master row of the test's own (mstMasters): its ID.</summary>
    public static long Master(List<long> made, string table, string name)
    {
        // TableName says which kind of master the row is, and the same name fills both its short
        // and full names. The new ID is added to made so that Clean deletes it.
        long id = Site.Insert("INSERT INTO mstMasters (TableName, ShortName, FullName) VALUES (@t, @n, @n)", ("@t", table), ("@n", name));
        made.Add(id);
        return id;
    }

    /// <summary>The registration fee of branch 1 in the year: sets it, and gives back a way to put the old one back.</summary>
    public static Action Charge(string fy, int amount)
    {
        // The current charge is read first; null is taken to mean branch 1 has no settings row for
        // the year.
        object old = Site.Scalar("SELECT RegistrationCharge FROM mstBranchFYSetting WHERE BranchID = 1 AND FY = @fy", ("@fy", fy));
        // The upsert sets the amount whether or not the row exists, relying on a unique key over
        // BranchID and FY.
        Site.Sql("INSERT INTO mstBranchFYSetting (BranchID, FY, RegistrationCharge) VALUES (1, @fy, @a) ON DUPLICATE KEY UPDATE RegistrationCharge = @a",
            ("@fy", fy), ("@a", amount));
        // The returned action captures fy and the old value. It deletes the row when none existed
        // before and otherwise writes the old charge back, so it must run after everything that
        // depends on the test's amount.
        return () =>
        {
            if (old == null)
                Site.Sql("DELETE FROM mstBranchFYSetting WHERE BranchID = 1 AND FY = @fy", ("@fy", fy));
            else
                Site.Sql("UPDATE mstBranchFYSetting SET RegistrationCharge = @c WHERE BranchID = 1 AND FY = @fy", ("@c", old), ("@fy", fy));
        };
    }

    /// <summary>The form filled for a diploma applicant to the course, paying 200, before the button is pressed.</summary>
    public static Site DiplomaApplicant(long course, string first, string last, string mobile, string fatherMobile) =>
        new Site().Get("/OnlineReg.aspx").Set("ddlClass", course.ToString()).Event("ddlClass")
            .Set("txtFirstName", first).Set("txtLastName", last).Set("txtDateOfBirth", "2008-03-14").Pick("rbFemale")
            .Set("txtContactNo", mobile).Set("txtFatherName", "P036 Father").Set("txtFatherMobNo", fatherMobile)
            .Set("txtPresentaddress", "P036 Present Street").Set("txtpaddress", "P036 Home Street")
            .Set("txt10thSchool", "P036 School").Set("txt10thYearOfPass", "2023").Set("ddl10thMarkingScheme", "CGPA")
            .Set("txt10thPercentageCGPA", "9.2").Set("ddlAfter10th", "Diploma").Set("ddlResultStatus", "Appearing")
            .Set("txtDiploma", "P036 Polytechnic").Set("txtAmountPay", "200");

    /// <summary>
    /// Log rows are deleted before registrations because they are found through the registrations'
    /// IDs; the master rows follow, one by one from the list.
    /// </summary>
    public static void Clean(List<long> masters, string studentName)
    {
        Site.Sql("DELETE FROM tblOnlineRegLog WHERE RegID IN (SELECT ID FROM tblRegistration WHERE StudentName = @n)", ("@n", studentName));
        Site.Sql("DELETE FROM tblRegistration WHERE StudentName = @n", ("@n", studentName));
        foreach (long id in masters) Site.Sql("DELETE FROM mstMasters WHERE ID = @id", ("@id", id));
    }
}

public class OnlineRegistrationTests
{
    [Fact]
    public void RegistersTheStudentWithQualificationsAndSendsThemOnToPay()
    {
        string fy = Site.NewestFinancialYear();
        var masters = new List<long>();
        // The page is expected to store the student name as the first and last names joined by a
        // space, which is what name holds.
        string first = OnlineRegistrationDb.Unique("P036F"), name = first + " Rao";
        // The group, stream and section masters feed the form's dropdowns; both classes below
        // belong to the group.
        long group = OnlineRegistrationDb.Master(masters, "ClassGroup", OnlineRegistrationDb.Unique("P036 Group "));
        long stream = OnlineRegistrationDb.Master(masters, "Stream", OnlineRegistrationDb.Unique("P036 Stream "));
        long section = OnlineRegistrationDb.Master(masters, "Section", OnlineRegistrationDb.Unique("P036 Sec "));
        // The course is chosen first; the second class, in the same group, is the one applied for,
        // and it appears only after the course is chosen.
        long course = Site.Insert("INSERT INTO mstClass (BranchID, Class, OrderID, ClassGroupID) VALUES (1, @c, 98, @g)", ("@c", OnlineRegistrationDb.Unique("P036 Course ")), ("@g", group));
        long applied = Site.Insert("INSERT INTO mstClass (BranchID, Class, OrderID, ClassGroupID) VALUES (1, @c, 99, @g)", ("@c", OnlineRegistrationDb.Unique("P036 Year ")), ("@g", group));
        long board = Site.Insert("INSERT INTO tblNoticeBoard (merchantid, username, password, apikey, private_key, success_url, OnlinePayActive, PaymentGateWay) " +
            "VALUES ('P036M', 'P036U', 'P036P', 'P036K', 'P036PK', '" + Site.Url + "/resultssuccess.aspx', 'Yes', 'ATOM')");
        // Branch 1 is charged 200 for the year, the fee the form must show and the gateway log
        // must carry.
        Action restoreCharge = OnlineRegistrationDb.Charge(fy, 200);
        try
        {
            var site = new Site().Get("/OnlineReg.aspx");
            Assert.Contains("value=\"" + course + "\"", site.Html);
            // The hidden field hdrganmt must already hold the fee of 200 when the page first
            // loads.
            Assert.Equal("200", site.Fields["hdrganmt"]);

            // The class chosen brings the classes of its group to apply for.
            site.Set("ddlClass", course.ToString()).Event("ddlClass");
            Assert.Contains("value=\"" + applied + "\"", site.Html);

            site.Set("ddlClasss", applied.ToString()).Set("ddlSpecialization", stream.ToString()).Set("ddlSection", section.ToString())
                .Set("txtFirstName", first).Set("txtLastName", "Rao").Set("txtDateOfBirth", "2008-03-14").Pick("rbFemale")
                .Set("txtContactNo", "9123400036").Set("txtFatherName", "P036 Father").Set("txtFatherMobNo", "9123400037")
                .Set("txtPresentaddress", "P036 Present Street").Set("txtpaddress", "P036 Home Street")
                .Set("txt10thSchool", "P036 School").Set("txt10thYearOfPass", "2023").Set("ddl10thMarkingScheme", "CGPA")
                .Set("txt10thPercentageCGPA", "9.2").Set("ddlAfter10th", "Diploma").Set("ddlResultStatus", "Appearing")
                .Set("txtDiploma", "P036 Polytechnic").Set("txtAmountPay", "200").Click("btnpayFee");

            // CONCAT_WS joins the ID and the registration number with "|" so a single scalar
            // brings back both; ID 57 and number 12 would give "57|12". The filters check every
            // field typed on the form and that TwelveResultStatus is left null when Diploma is
            // chosen. The subquery checks that the father's salutation master is "Mr.".
            var reg = Site.Scalar("SELECT CONCAT_WS('|', r.ID, r.RegnNo) FROM tblRegistration r WHERE r.StudentName = @n AND r.FY = @fy AND r.BranchID = 1 " +
                "AND r.DOB = '2008-03-14' AND r.Gender = 'Female' AND r.ClassID = @c AND r.ClasssID = @a AND r.StreamID = @s AND r.AdmitSectionID = @sec " +
                "AND r.Address = 'P036 Present Street' AND r.PAddress = 'P036 Home Street' AND r.S10thSchool = 'P036 School' " +
                "AND r.S10thYearOfPass = '2023' AND r.S10thMarkingScheme = 'CGPA' AND r.S10thPercentageCGPA = '9.2' AND r.Diploma = 'P036 Polytechnic' " +
                "AND r.AfterTenQualification = 'Diploma' AND r.DiplomaResultStatus = 'Appearing' AND r.TwelveResultStatus IS NULL " +
                "AND (SELECT m.FullName FROM mstMasters m WHERE m.ID = r.Fsalute) = 'Mr.'",
                ("@n", name), ("@fy", fy), ("@c", course), ("@a", applied), ("@s", stream), ("@sec", section));
            // The scalar is null when no registration matches all the conditions, meaning some
            // field was not saved as typed.
            Assert.NotNull(reg);
            string[] ids = Convert.ToString(reg).Split('|');

            // The registration fee is logged for the gateway and the applicant lands on the page that sends them to pay.
            Assert.Equal("/RegSuccess.aspx", site.Location);
            // The success page shows the registration number, the second part of the joined value.
            Assert.Contains("Your Registration No is : " + ids[1], site.Html);
            // Mihpayid must start with REGNO_ followed by the registration ID and an underscore,
            // and the amount must be the 200 set by Charge.
            Assert.Equal(200m, Convert.ToDecimal(Site.Scalar("SELECT PayableAmount FROM tblOnlineRegLog WHERE RegID = @r AND Mihpayid LIKE @t AND MerchantId = 'P036M'",
                ("@r", ids[0]), ("@t", "REGNO_" + ids[0] + "_%"))));

            // The registration's receipt, as the page's print button asks the report viewer for it.
            site.Get("/elsaTec/ReportViewer.aspx?value=OnlineReceiptReg&RegnNo=" + ids[1] + "&FY=" + fy + "&ReportType=Online");
            // The receipt must name the student and show the 200 fee.
            Assert.Contains(name, site.Html);
            Assert.Contains("200", site.Html);

            // Printing the receipt from the success page signs the applicant in nowhere.
            site.Get("/RegSuccess.aspx").Click("btnPrint");
            Assert.Equal("/elsaTec/ReportViewer.aspx", site.Location);
            // The dashboard still redirects to the staff login afterwards, so the public flow gave
            // the applicant no session.
            Assert.Equal("/Login.aspx", site.Get("/Dashboard.aspx").Location);
        }
        finally
        {
            OnlineRegistrationDb.Clean(masters, name);
            Site.Sql("DELETE FROM tblNoticeBoard WHERE ID = @id", ("@id", board));
            Site.Sql("DELETE FROM mstClass WHERE ID IN (@a, @b)", ("@a", course), ("@b", applied));
            restoreCharge();
        }
    }

    /// <summary>
    /// The template's "&amp;" would cut the message short if it reached the gateway unencoded,
    /// because it separates query string parameters. [FNAME] is expected to be filled with the
    /// father's name and [SNAME] with the student's.
    /// </summary>
    [Fact]
    public void RegistrationSmsReachesTheGatewayWhole()
    {
        string fy = Site.NewestFinancialYear();
        var masters = new List<long>();
        string first = OnlineRegistrationDb.Unique("P036S"), name = first + " Das";
        // OrderID 97 and a unique name give a course of the test's own to choose.
        long course = Site.Insert("INSERT INTO mstClass (BranchID, Class, OrderID) VALUES (1, @c, 97)", ("@c", OnlineRegistrationDb.Unique("P036 Course ")));
        // RegistrationSMS 'Yes' turns on the text message after registration; both URLs point at
        // the site's own gateway handler, which logs each request.
        long api = Site.Insert("INSERT INTO mstSmsAPI (URL, BalanceURL, Active, RegistrationSMS) VALUES (@u, @u, 'Yes', 'Yes')",
            ("@u", Site.Url + "/sms-gateway.axd?mobile=[mob]&msg=[msg]"));
        long template = Site.Insert("INSERT INTO mstMessageTemplate (ShortCode, MessageName, MessageMatter) VALUES ('RegSms', 'P036 Reg', 'Dear [FNAME], [SNAME] is registered & the fee is due')");
        Action restoreCharge = OnlineRegistrationDb.Charge(fy, 200);
        try
        {
            OnlineRegistrationDb.DiplomaApplicant(course, first, "Das", "9123400039", "9123400040").Click("btnpayFee");
            // Walks up from the test binaries' folder to the one that holds the Web folder, where
            // the SMS log lives.
            var dir = new System.IO.DirectoryInfo(AppContext.BaseDirectory);
            while (!System.IO.Directory.Exists(System.IO.Path.Combine(dir!.FullName, "Web"))) dir = dir.Parent;
            // The last log line mentioning this run's unique first name is taken, and its third
            // tab-separated field is parsed as a query string.
            string sent = System.Linq.Enumerable.Last(System.IO.File.ReadAllLines(System.IO.Path.Combine(dir.FullName, "Web", "App_Data", "sms-sent.log")),
                l => l.Contains(first)).Split('\t')[2];
            // The whole message, with the "&" and the text after it, must come back as the msg
            // parameter.
            Assert.Equal("Dear P036 Father, " + name + " is registered & the fee is due", System.Web.HttpUtility.ParseQueryString(sent)["msg"]);
        }
        finally
        {
            OnlineRegistrationDb.Clean(masters, name);
            Site.Sql("DELETE FROM mstClass WHERE ID = @id", ("@id", course));
            Site.Sql("DELETE FROM mstSmsAPI WHERE ID = @id", ("@id", api));
            Site.Sql("DELETE FROM mstMessageTemplate WHERE ID = @id", ("@id", template));
            restoreCharge();
        }
    }

    /// <summary>
    /// The first case is a number typed with a space: the registration keeps the number as typed,
    /// and the SMS must go to the ten digits without the space. The second case leaves the number
    /// blank, so no SMS is looked for.
    /// </summary>
    [Theory]
    [InlineData("91234 00043", "9123400043")]
    [InlineData("", null)]
    public void AContactNumberWrittenWithSpacesOrLeftBlankStillSendsTheApplicantOnToPay(string contact, string? texted)
    {
        string fy = Site.NewestFinancialYear();
        var masters = new List<long>();
        string first = OnlineRegistrationDb.Unique("P036W"), name = first + " Nair";
        long course = Site.Insert("INSERT INTO mstClass (BranchID, Class, OrderID) VALUES (1, @c, 97)", ("@c", OnlineRegistrationDb.Unique("P036 Course ")));
        long api = Site.Insert("INSERT INTO mstSmsAPI (URL, BalanceURL, Active, RegistrationSMS) VALUES (@u, @u, 'Yes', 'Yes')",
            ("@u", Site.Url + "/sms-gateway.axd?mobile=[mob]&msg=[msg]"));
        long template = Site.Insert("INSERT INTO mstMessageTemplate (ShortCode, MessageName, MessageMatter) VALUES ('RegSms', 'P036 Reg', 'Dear [FNAME], [SNAME] is registered')");
        long board = Site.Insert("INSERT INTO tblNoticeBoard (merchantid, username, password, apikey, private_key, success_url, OnlinePayActive, PaymentGateWay) " +
            "VALUES ('P036M', 'P036U', 'P036P', 'P036K', 'P036PK', '" + Site.Url + "/resultssuccess.aspx', 'Yes', 'ATOM')");
        Action restoreCharge = OnlineRegistrationDb.Charge(fy, 200);
        try
        {
            // The fee must still go to the gateway, so a notice board account is seeded for this
            // test.
            var site = OnlineRegistrationDb.DiplomaApplicant(course, first, "Nair", contact, "9123400044").Click("btnpayFee");
            // IFNULL makes the blank case match whether the page stored an empty string or null.
            Assert.Equal(1L, Site.Count("SELECT COUNT(*) FROM tblRegistration WHERE StudentName = @n AND IFNULL(ContactNo, '') = @c", ("@n", name), ("@c", contact)));
            Assert.Equal("/RegSuccess.aspx", site.Location);
            // Returning from inside try still runs the finally cleanup.
            if (texted == null) return;
            var dir = new System.IO.DirectoryInfo(AppContext.BaseDirectory);
            while (!System.IO.Directory.Exists(System.IO.Path.Combine(dir!.FullName, "Web"))) dir = dir.Parent;
            string sent = System.Linq.Enumerable.Last(System.IO.File.ReadAllLines(System.IO.Path.Combine(dir.FullName, "Web", "App_Data", "sms-sent.log")),
                l => l.Contains(first)).Split('\t')[2];
            // The mobile parameter sent to the gateway must be the number with its space removed.
            Assert.Equal(texted, System.Web.HttpUtility.ParseQueryString(sent)["mobile"]);
        }
        finally
        {
            OnlineRegistrationDb.Clean(masters, name);
            Site.Sql("DELETE FROM tblNoticeBoard WHERE ID = @id", ("@id", board));
            Site.Sql("DELETE FROM mstClass WHERE ID = @id", ("@id", course));
            Site.Sql("DELETE FROM mstSmsAPI WHERE ID = @id", ("@id", api));
            Site.Sql("DELETE FROM mstMessageTemplate WHERE ID = @id", ("@id", template));
            restoreCharge();
        }
    }

    /// <summary>
    /// No notice board row is seeded here, so payment cannot start, yet the registration row must
    /// still be saved and the page must alert.
    /// </summary>
    [Fact]
    public void TellsTheApplicantWhenThePaymentCannotBeStarted()
    {
        // No payment gateway is set up (no account on the notice board), so the applicant cannot be sent on to pay.
        string fy = Site.NewestFinancialYear();
        var masters = new List<long>();
        string first = OnlineRegistrationDb.Unique("P036N"), name = first + " Roy";
        long course = Site.Insert("INSERT INTO mstClass (BranchID, Class, OrderID) VALUES (1, @c, 97)", ("@c", OnlineRegistrationDb.Unique("P036 Course ")));
        Action restoreCharge = OnlineRegistrationDb.Charge(fy, 200);
        try
        {
            var site = OnlineRegistrationDb.DiplomaApplicant(course, first, "Roy", "9123400041", "9123400042").Click("btnpayFee");
            // Exactly one registration row must exist for the name.
            Assert.Equal(1L, Site.Count("SELECT COUNT(*) FROM tblRegistration WHERE StudentName = @n", ("@n", name)));
            // Only the opening words of the alert text are checked.
            Assert.Contains("alert('Object reference not set to an instance of an object", site.Html);
        }
        finally
        {
            OnlineRegistrationDb.Clean(masters, name);
            Site.Sql("DELETE FROM mstClass WHERE ID = @id", ("@id", course));
            restoreCharge();
        }
    }

    /// <summary>
    /// An amount of 100 against a 200 fee must be refused like a missing mandatory field, leaving
    /// no registration.
    /// </summary>
    [Fact]
    public void RefusesAnAmountBelowTheRegistrationFee()
    {
        string fy = Site.NewestFinancialYear();
        var masters = new List<long>();
        string first = OnlineRegistrationDb.Unique("P036L"), name = first + " Sen";
        Action restoreCharge = OnlineRegistrationDb.Charge(fy, 200);
        try
        {
            var site = new Site().Get("/OnlineReg.aspx")
                .Set("txtFirstName", first).Set("txtLastName", "Sen").Set("txtDateOfBirth", "2009-07-01")
                .Set("txtContactNo", "9123400038").Set("txtAmountPay", "100").Click("btnpayFee");
            // The refusal uses the mandatory-fields alert, and the page script setFiledSet('1') is
            // expected alongside it.
            Assert.Contains("alert('Please Fill All the Mandatory Fileds')", site.Html);
            Assert.Contains("setFiledSet('1');", site.Html);
            // Nothing is saved under the applicant's name.
            Assert.Equal(0L, Site.Count("SELECT COUNT(*) FROM tblRegistration WHERE StudentName = @n", ("@n", name)));
        }
        finally
        {
            OnlineRegistrationDb.Clean(masters, name);
            restoreCharge();
        }
    }

    [Fact]
    public void CopiesThePresentAddressToThePermanentOne()
    {
        var masters = new List<long>();
        long state = OnlineRegistrationDb.Master(masters, "State", OnlineRegistrationDb.Unique("P036 State "));
        // The city row is inserted directly because it needs a StateID, and it is added to masters
        // by hand so Clean deletes it.
        long city = Site.Insert("INSERT INTO mstMasters (TableName, ShortName, FullName, StateID) VALUES ('City', 'P036', @n, @s)",
            ("@n", OnlineRegistrationDb.Unique("P036 City ")), ("@s", state));
        masters.Add(city);
        try
        {
            // Posting the state change loads that state's cities, and the new city must be among
            // the options.
            var site = new Site().Get("/OnlineReg.aspx").Set("ddlState", state.ToString()).Event("ddlState");
            Assert.Contains("value=\"" + city + "\"", site.Html);
            // "on" is the value a checked checkbox posts, and Event posts its change so the page
            // copies the present address fields.
            site.Set("ddlCity", city.ToString()).Set("txtPresentaddress", "P036 Lake Road").Set("txtPincode", "560036")
                .Set("chkSameAdd", "on").Event("chkSameAdd");
            // The permanent address textarea must be disabled and hold the present address text.
            Assert.Matches("<textarea[^>]*name=\"txtpaddress\"[^>]*disabled[^>]*>\\s*P036 Lake Road</textarea>", site.Html);
            // The permanent pin code input must carry the present pin code and be disabled too.
            string pin = System.Text.RegularExpressions.Regex.Match(site.Html, "<input[^>]*name=\"txtPpincode\"[^>]*>").Value;
            Assert.Contains("value=\"560036\"", pin);
            Assert.Contains("disabled", pin);
        }
        finally
        {
            // No registration was made, so Clean is called only to remove the state and city
            // masters.
            OnlineRegistrationDb.Clean(masters, "");
        }
    }
}
