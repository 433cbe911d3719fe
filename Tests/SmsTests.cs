/*
 * Drives the messaging page against a seeded class, section, student, staff member, template and
 * gateway row. It then checks what happened in three places: the page's response box and alerts,
 * the rows written to tblMessageLog, tblStudentGatePass and tblHomeWork, and the request log read
 * back through OtpTests.SmsLog. Setup calls Cleanup first, so leftovers from an interrupted run
 * cannot clash with the fixed IDs, and each test calls Cleanup with the gateway user name in
 * finally. Tick, Alert and Response pull check-box names and messages out of the raw HTML.
 * StudentsWithTemplate is the shared path to a listed class with the template chosen.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests;

/// <summary>
/// Communication/sms.aspx (Communication_sms): messages to the ticked students or staff through the
/// gateway set on Masters/SMS_API.aspx (here the local stand-in sms-gateway.axd), the message log
/// (USP_TblMessageLog), notes on the recipients' records and app posts (USP_tblStudentGatePass).
/// </summary>
public class SmsTests
{
    const string Page = "/Communication/sms.aspx";
    /// <summary>
    /// One fixed ID is shared by the seeded class, section, student and employee. Extra students
    /// take Id - 1 and Id - 2 and an extra employee takes Id - 1, which is why Cleanup deletes
    /// those ID ranges.
    /// </summary>
    const int Id = 946001;

    /// <summary>A class and section of their own with one student, one staff member, a template and a gateway
    /// setting (the newest row, so the page uses it).</summary>
    static string Setup(string active = "Yes")
    {
        Cleanup();
        // The gateway row's user name is unique per run, so Cleanup removes exactly this row. The
        // other seeded rows are found by the P046 prefix or by the fixed ID.
        string marker = "p046" + Guid.NewGuid().ToString("N").Substring(0, 10);
        Site.Sql("INSERT INTO mstClass (ID, BranchID, Class, OrderID) VALUES (@id, 1, 'P046 Class', 999)", ("@id", Id));
        Site.Sql("INSERT INTO mstMasters (ID, TableName, ShortName, FullName) VALUES (@id, 'Section', 'P', 'P046 Sec')", ("@id", Id));
        // The student's father's mobile, 9460460001, is the number the send assertions look for in
        // the response and in the gateway log.
        Site.Sql("INSERT INTO tblAdmission (ID, FY, BranchID, AdmissionNo, StudentName, FMobileNo, AdmitClassID, AdmitSectionID) " +
                 "VALUES (@id, '2025-2026', 1, 'P046-1', 'P046 Asha', '9460460001', @id, @id)", ("@id", Id));
        Site.Sql("INSERT INTO mstEmployee (ID, BranchID, EmpFullName, EmpCode, EmpMobileNo1, ServiceType) " +
                 "VALUES (@id, 1, 'P046 Ravi', 'P046E', '9460460002', 'Teaching')", ("@id", Id));
        // The template's [SNAME] placeholder is what the send tests expect to be replaced by the
        // student's name, as the logged message in the first send test shows.
        Site.Sql("INSERT INTO mstMessageTemplate (ShortCode, MessageName, MessageMatter) " +
                 "VALUES ('P046T', 'P046 Closure', 'Dear parent of [SNAME], school is closed tomorrow.')");
        // Active comes from the parameter so one test can seed an inactive gateway. WhatsappType
        // starts as N, and the staff test later switches it to O.
        Site.Sql("INSERT INTO mstSmsAPI (USERNAME, MobCount, URL, Active, WhatsappType) " +
                 "VALUES (@u, 10, '" + Site.Url + "/sms-gateway.axd?mobile=[mob]&msg=[msg]', @act, 'N')",
            ("@u", marker), ("@act", active));
        return marker;
    }

    static void Cleanup(string marker = null)
    {
        // The gateway row is removed only when a marker is given. The call from Setup passes none,
        // because the new marker does not exist yet.
        if (marker != null) Site.Sql("DELETE FROM mstSmsAPI WHERE USERNAME = @u", ("@u", marker));
        Site.Sql("DELETE FROM tblMessageLog WHERE AdmissionNo LIKE 'P046-%'");
        // Gate-pass rows are matched both by the student ID range and by the staff member's name,
        // because the staff send is checked by PersonName rather than by a student ID.
        Site.Sql("DELETE FROM tblStudentGatePass WHERE AdmissionID BETWEEN @id - 2 AND @id OR PersonName = 'P046 Ravi'", ("@id", Id));
        Site.Sql("DELETE FROM tblHomeWork WHERE HomeWork LIKE 'P046%'");
        Site.Sql("DELETE FROM mstMessageTemplate WHERE ShortCode = 'P046T'");
        // Logs, gate passes, homework and the template go first, then the students, employees,
        // section and class they point at.
        Site.Sql("DELETE FROM tblAdmission WHERE ID BETWEEN @id - 2 AND @id", ("@id", Id));
        Site.Sql("DELETE FROM mstEmployee WHERE ID BETWEEN @id - 1 AND @id", ("@id", Id));
        Site.Sql("DELETE FROM mstMasters WHERE ID = @id", ("@id", Id));
        Site.Sql("DELETE FROM mstClass WHERE ID = @id", ("@id", Id));
    }

    /// <summary>Ticks the check box <paramref name="box"/> in the row (of any grid) that shows <paramref name="label"/>.</summary>
    static Site Tick(Site site, string box, string label)
    {
        // Splits the HTML into table rows. The negative lookahead stops a match from crossing
        // another <tr, so only rows with no nested row match, and a label test cannot leak into a
        // neighbouring row.
        foreach (Match row in Regex.Matches(site.Html, @"<tr\b(?:(?!<tr\b).)*?</tr>", RegexOptions.Singleline))
        {
            if (!row.Value.Contains(">" + label + "<")) continue;
            // Captures the full posted name of the check box whose name ends in $ plus the box ID.
            // Posting that name with the value on is how a ticked box is sent.
            var name = Regex.Match(row.Value, @"name=""([^""]*\$" + box + @")""");
            if (name.Success) return site.Set(name.Groups[1].Value, "on");
        }
        // Throws when no row shows both the label and the box, so a missing student or staff row
        // fails the test here rather than sending to nobody.
        throw new Exception("no row " + label + " with " + box);
    }

    /// <summary>
    /// Returns the text of the first alert('...') in the page, or an empty string when there is
    /// none. The character class stops at the first quote.
    /// </summary>
    static string Alert(Site site) => Regex.Match(site.Html, @"alert\('([^']*)'\)").Groups[1].Value;

    /// <summary>
    /// The gateway's answer shown in the txtResponse text area. Singleline lets the captured text
    /// span several lines.
    /// </summary>
    static string Response(Site site) =>
        Regex.Match(site.Html, @"<textarea[^>]*txtResponse[^>]*>(.*?)</textarea>", RegexOptions.Singleline).Groups[1].Value;

    /// <summary>Signs in, opens the page, lists the class's students and picks the template.</summary>
    static Site StudentsWithTemplate()
    {
        // Ticks chkChild in the class list row, then Go lists that class's students. The template
        // choice is posted as its own event after the value is set.
        var site = Tick(Site.SignIn().Get(Page), "chkChild", "P046 Class").Click("btnGo");
        Assert.Contains("P046 Asha", site.Html);
        return site.Set("ddlTemplate", "P046T").Event("ddlTemplate");
    }

    [Fact]
    public void SendTextsTheTickedStudentWithHerNameAndLogsIt()
    {
        string marker = Setup();
        try
        {
            // The body is typed with the [SNAME] placeholder. The log assertion below expects the
            // student's name in its place and the mobile number in the response.
            var site = Tick(StudentsWithTemplate(), "chkGrdDataChild", "P046-1")
                .Set("txtMessageBody", "Dear parent of [SNAME], school is closed tomorrow.").Click("btnSend");

            Assert.Contains("9460460001", Response(site));
            Assert.Contains("submitted", Response(site));
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM tblMessageLog WHERE AdmissionNo = 'P046-1' AND MobileNo = '9460460001' " +
                                  "AND Type = 'P046 Closure' AND Message = 'Dear parent of P046 Asha, school is closed tomorrow.'"));
            // The same send also records exactly one WebSms row against the student's ID in
            // tblStudentGatePass.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM tblStudentGatePass WHERE AdmissionID = @id AND GPRCANType = 'WebSms'", ("@id", Id)));
        }
        finally { Cleanup(marker); }
    }

    /// <summary>Defaulter lists the class's students whose fee up to this month is more than their receipts pay, with
    /// the due; a student who owes nothing is not listed.</summary>
    [Fact]
    public void DefaulterListsTheStudentWhoOwesWithTheDue()
    {
        string marker = Setup();
        // Site.Insert gives the new fee group's ID. It is used for the fee row and removed in
        // finally, because Cleanup does not touch fee groups.
        long group = Site.Insert("INSERT INTO mstMasters (TableName, ShortName, FullName) VALUES ('FeeGroup', 'P046', 'P046 Group')");
        try
        {
            // A second student of the class with no fee group. With no fee due, she must not
            // appear among the defaulters.
            Site.Sql("INSERT INTO tblAdmission (ID, FY, BranchID, AdmissionNo, StudentName, AdmitClassID, AdmitSectionID) " +
                     "VALUES (@id - 1, '2025-2026', 1, 'P046-2', 'P046 Bela', @id, @id)", ("@id", Id));
            Site.Sql("UPDATE tblAdmission SET FeeGroupID = @g WHERE ID = @id", ("@g", group), ("@id", Id));
            // One fee of 500 for month 4 and no receipts leave the first student owing 500.00, the
            // figure her row must show.
            Site.Sql("INSERT INTO mstFeeStructure (FY, BranchID, FeeGroupID, FeeHeaderID, MonthSemesterID, FeeAmount) " +
                     "VALUES ('2025-2026', 1, @g, 1, 4, 500)", ("@g", group));
            var site = Tick(Site.SignIn().Get(Page), "chkChild", "P046 Class").Set("ddlSelect", "Defaulter").Click("btnGo");
            // (?:(?!</tr>).)* cannot cross a row end, so the 500.00 must sit in the same table row
            // as the name.
            Assert.Matches(@"(?s)>P046 Asha<(?:(?!</tr>).)*>500.00<", site.Html);
            Assert.DoesNotContain("P046 Bela", site.Html);
        }
        finally
        {
            Site.Sql("DELETE FROM mstFeeStructure WHERE FeeGroupID = @g", ("@g", group));
            Site.Sql("DELETE FROM mstMasters WHERE ID = @g", ("@g", group));
            Cleanup(marker);
        }
    }

    /// <summary>A personalised text ([SNAME]) to a ticked defaulter goes to her number with the gateway's country code
    /// in front, as the other grids send it.</summary>
    [Fact]
    public void DefaulterPersonalisedTextCarriesTheCountryCode()
    {
        string marker = Setup();
        string run = Guid.NewGuid().ToString("N").Substring(0, 6);
        long group = Site.Insert("INSERT INTO mstMasters (TableName, ShortName, FullName) VALUES ('FeeGroup', 'P046', 'P046 Group')");
        try
        {
            // Country code 91 on the gateway row should be put in front of the ten-digit mobile.
            // The expected request therefore reads mobile=919460460001.
            Site.Sql("UPDATE mstSmsAPI SET CountryCode = '91' WHERE USERNAME = @u", ("@u", marker));
            Site.Sql("UPDATE tblAdmission SET FeeGroupID = @g WHERE ID = @id", ("@g", group), ("@id", Id));
            Site.Sql("INSERT INTO mstFeeStructure (FY, BranchID, FeeGroupID, FeeHeaderID, MonthSemesterID, FeeAmount) " +
                     "VALUES ('2025-2026', 1, @g, 1, 4, 500)", ("@g", group));
            var site = Tick(Site.SignIn().Get(Page), "chkChild", "P046 Class").Set("ddlSelect", "Defaulter").Click("btnGo")
                .Set("ddlTemplate", "P046T").Event("ddlTemplate");
            // The run token makes this message unique in the shared gateway log, so a match cannot
            // come from an earlier run.
            Tick(site, "chkGrdDataDefaulterChild", "P046 Asha").Set("txtMessageBody", "P046 " + run + " fee due for [SNAME]").Click("btnSend");
            // The log holds URL-encoded requests. Decoding them and turning + back into spaces
            // lets the assertion compare plain text.
            string log = Uri.UnescapeDataString(OtpTests.SmsLog()).Replace('+', ' ');
            Assert.Contains("mobile=919460460001&msg=P046 " + run + " fee due for P046 Asha", log);
        }
        finally
        {
            Site.Sql("DELETE FROM mstFeeStructure WHERE FeeGroupID = @g", ("@g", group));
            Site.Sql("DELETE FROM mstMasters WHERE ID = @g", ("@g", group));
            Cleanup(marker);
        }
    }

    /// <summary>Transport Defaulter lists the class's students who owe in the grid that is shown, so they can be ticked.</summary>
    [Fact]
    public void TransportDefaulterShowsTheStudentWhoOwes()
    {
        string marker = Setup();
        long group = Site.Insert("INSERT INTO mstMasters (TableName, ShortName, FullName) VALUES ('FeeGroup', 'P046', 'P046 Group')");
        try
        {
            Site.Sql("UPDATE tblAdmission SET FeeGroupID = @g WHERE ID = @id", ("@g", group), ("@id", Id));
            Site.Sql("INSERT INTO mstFeeStructure (FY, BranchID, FeeGroupID, FeeHeaderID, MonthSemesterID, FeeAmount) " +
                     "VALUES ('2025-2026', 1, @g, 1, 4, 500)", ("@g", group));
            // Uses the same fee data as the defaulter test, but lists it through Transport
            // Defaulter. Tick below throws unless the row sits in the defaulter grid with a check
            // box.
            var site = Tick(Site.SignIn().Get(Page), "chkChild", "P046 Class").Set("ddlSelect", "Transport Defaulter").Click("btnGo");
            Assert.Matches(@"(?s)>P046 Asha<(?:(?!</tr>).)*>500.00<", site.Html);
            Tick(site, "chkGrdDataDefaulterChild", "P046 Asha");
        }
        finally
        {
            Site.Sql("DELETE FROM mstFeeStructure WHERE FeeGroupID = @g", ("@g", group));
            Site.Sql("DELETE FROM mstMasters WHERE ID = @g", ("@g", group));
            Cleanup(marker);
        }
    }

    /// <summary>Each gateway reply is closed, so Mono's two connections to one host are free again for the
    /// next send: three students twice, then a parent's one-time code, all reach the gateway.</summary>
    [Fact]
    public void SendsToThreeStudentsTwiceAndAParentsOtpFollows()
    {
        string marker = Setup();
        string run = Guid.NewGuid().ToString("N").Substring(0, 6);
        // A random ten-digit number starting with 96, so the parent's code in the shared log can
        // be matched to this run.
        string mobile = "96" + new Random().Next(10000000, 99999999);
        // The using declaration disposes the parent record when the method ends, after the finally
        // block has run.
        using var parent = new ParentPortalStudent(null, mobile);
        // The OTP template and the True flag template are inserted here and removed by their IDs
        // in finally, because Cleanup only removes ShortCode P046T.
        long template = Site.Insert("INSERT INTO mstMessageTemplate (ShortCode, MessageName, MessageMatter) VALUES ('OTP', 'P046 OTP', 'Your OTP for PELRORIA is {[OTP]}')");
        long flag = Site.Insert("INSERT INTO mstMessageTemplate (ShortCode, MessageName, MessageMatter) VALUES ('True', 'P046 Flag', 'P046')");
        try
        {
            // Two more students: n = 2 gives ID Id - 1 and mobile 9460460102, and n = 3 gives ID
            // Id - 2 and mobile 9460460103. With the seeded one, three students are ticked.
            foreach (var (n, name) in new[] { (2, "P046 Bela"), (3, "P046 Chitra") })
                Site.Sql("INSERT INTO tblAdmission (ID, FY, BranchID, AdmissionNo, StudentName, FMobileNo, AdmitClassID, AdmitSectionID) " +
                         "VALUES (@id, '2025-2026', 1, @no, @name, @mob, @c, @c)", ("@id", Id - n + 1), ("@no", "P046-" + n), ("@name", name), ("@mob", "946046010" + n), ("@c", Id));
            var site = StudentsWithTemplate();
            foreach (string no in new[] { "P046-1", "P046-2", "P046-3" }) Tick(site, "chkGrdDataChild", no);
            // Both rounds use the same page state. Each round must post with status OK and reach
            // the gateway once for each of the three names.
            foreach (string round in new[] { "one", "two" })
            {
                site.Set("txtMessageBody", "P046 " + run + " round " + round + " for [SNAME]").Click("btnSend");
                Assert.Equal(System.Net.HttpStatusCode.OK, site.Status);
                string log = Uri.UnescapeDataString(OtpTests.SmsLog()).Replace('+', ' ');
                foreach (string name in new[] { "P046 Asha", "P046 Bela", "P046 Chitra" })
                    Assert.Contains("P046 " + run + " round " + round + " for " + name, log);
            }
            // One text without [SNAME] goes to the three numbers in one batch, by SMS and by WhatsApp, and once
            // to the typed number under the template flag.
            Site.Sql("UPDATE mstSmsAPI SET BalanceURL = URL WHERE USERNAME = @u", ("@u", marker));
            foreach (string mode in new[] { "rbSms", "rbwhatsapp" })
            {
                site.Set("ddlTemplate", "True").Event("ddlTemplate").Set("txtMobile", mobile)
                    .Set("txtMessageBody", "P046 " + run + " all by " + mode).Pick(mode).Click("btnSend");
                string log = Uri.UnescapeDataString(OtpTests.SmsLog()).Replace('+', ' ');
                // The three mobiles are joined by commas into one request, in tick order.
                // Assert.Single then checks that the typed number appears in exactly one request
                // per mode.
                Assert.Contains("mobile=9460460001,9460460102,9460460103&msg=P046 " + run + " all by " + mode, log);
                Assert.Single(Regex.Matches(log, "mobile=" + mobile + "&msg=P046 " + run + " all by " + mode));
            }

            // The parent signs in to the portal by admission number, then by mobile. A password
            // label reading OTP shows a one-time code is now expected.
            var portal = new Site().Get("/Parent/Login.aspx").Set("txtUName", parent.AdmissionNo).Click("btnLogin");
            portal.Set("txtMobile", mobile).Click("btnLogin");
            Assert.Equal("OTP", Site.Label(portal.Html, "lblPassword"));
            string otp = "";
            // Polls the log up to 40 times with 250 ms pauses, about ten seconds in all, for a
            // four-digit code sent to 91 plus the parent's mobile. The loop stops as soon as a
            // code is found.
            for (int i = 0; i < 40 && otp == ""; i++)
            {
                otp = Regex.Match(OtpTests.SmsLog(), "\"phone\":\"91" + mobile + "\".*?\"text\":\"(\\d{4})\"").Groups[1].Value;
                if (otp == "") System.Threading.Thread.Sleep(250);
            }
            Assert.NotEqual("", otp);
        }
        finally
        {
            Site.Sql("DELETE FROM mstMessageTemplate WHERE ID IN (@id, @f)", ("@id", template), ("@f", flag));
            Cleanup(marker);
        }
    }

    /// <summary>In a batch (no [SNAME]) a ticked student without a mobile after one with a mobile adds no number:
    /// the first number goes out once and nothing is logged for the student without one.</summary>
    [Fact]
    public void BatchSendAddsNoNumberForATickedStudentWithoutAMobile()
    {
        string marker = Setup();
        string run = Guid.NewGuid().ToString("N").Substring(0, 6);
        try
        {
            // A second student with no FMobileNo, placed at Id - 1 so Cleanup's range removes her.
            Site.Sql("INSERT INTO tblAdmission (ID, FY, BranchID, AdmissionNo, StudentName, AdmitClassID, AdmitSectionID) " +
                     "VALUES (@id - 1, '2025-2026', 1, 'P046-2', 'P046 Bela', @id, @id)", ("@id", Id));
            var site = Tick(Tick(StudentsWithTemplate(), "chkGrdDataChild", "P046-1"), "chkGrdDataChild", "P046-2")
                .Set("txtMessageBody", "P046 " + run + " holiday").Click("btnSend");
            string log = Uri.UnescapeDataString(OtpTests.SmsLog()).Replace('+', ' ');
            Assert.Contains("mobile=9460460001&msg=P046 " + run + " holiday", log);
            // No log row may be written for the student who has no mobile.
            Assert.Equal(0, Site.Count("SELECT COUNT(*) FROM tblMessageLog WHERE AdmissionNo = 'P046-2'"));
        }
        finally { Cleanup(marker); }
    }

    /// <summary>In a batch (no [ENAME]) a ticked staff member without a mobile after one with a mobile adds no
    /// number: the first number goes out once.</summary>
    [Fact]
    public void BatchSendAddsNoNumberForATickedStaffMemberWithoutAMobile()
    {
        string marker = Setup();
        string run = Guid.NewGuid().ToString("N").Substring(0, 6);
        try
        {
            // A second staff member with no EmpMobileNo1 at Id - 1, inside Cleanup's employee
            // range.
            Site.Sql("INSERT INTO mstEmployee (ID, BranchID, EmpFullName, EmpCode, ServiceType) " +
                     "VALUES (@id - 1, 1, 'P046 Sunil', 'P046F', 'Teaching')", ("@id", Id));
            // Picking the staff radio button and posting its event switches the page to the
            // employee grid.
            var site = Site.SignIn().Get(Page).Pick("rbStaff").Event("rbStaff");
            Tick(Tick(site, "chkGrdEmpChild", "P046E"), "chkGrdEmpChild", "P046F")
                .Set("txtMessageBody", "P046 " + run + " staff holiday").Click("btnSend");
            string log = Uri.UnescapeDataString(OtpTests.SmsLog()).Replace('+', ' ');
            Assert.Contains("mobile=9460460002&msg=P046 " + run + " staff holiday", log);
        }
        finally { Cleanup(marker); }
    }

    [Fact]
    public void SendTextsTheTickedStaffMember()
    {
        string marker = Setup();
        try
        {
            var site = Site.SignIn().Get(Page).Pick("rbStaff").Event("rbStaff");
            Assert.Contains("P046 Ravi", site.Html);
            site = Tick(site, "chkGrdEmpChild", "P046E").Set("txtMessageBody", "P046 staff meeting at noon").Click("btnSend");

            Assert.Contains("9460460002", Response(site));
            Assert.Contains("submitted", Response(site));
            // The description is stored form-encoded, with spaces as +, so the query matches that
            // form.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM tblStudentGatePass WHERE PersonName = 'P046 Ravi' AND Subject = 'Staff' " +
                                  "AND Description = 'P046+staff+meeting+at+noon'"));

            // WhatsApp (type O): the template's [ECODE] is filled, and a typed number after ", " is sent too.
            string run = Guid.NewGuid().ToString("N").Substring(0, 6), extra = "97" + new Random().Next(10000000, 99999999);
            Site.Sql("UPDATE mstSmsAPI SET WhatsappType = 'O' WHERE USERNAME = @u", ("@u", marker));
            // The template becomes P046 {[ECODE] run}. The assertion expects the text to be the
            // braced part with [ECODE] filled in, for example P046E followed by the run token.
            Site.Sql("UPDATE mstMessageTemplate SET MessageMatter = @m WHERE ShortCode = 'P046T'", ("@m", "P046 {[ECODE] " + run + "}"));
            site = Site.SignIn().Get(Page).Pick("rbStaff").Event("rbStaff").Set("ddlTemplate", "P046T").Event("ddlTemplate");
            Tick(site, "chkGrdEmpChild", "P046E").Set("txtMobile", "9460460003, " + extra).Click("btnSend2");
            string sent = "";
            // The pause sits in the loop's iterator, so the log is re-read up to 40 times, 250 ms
            // apart, until the extra number shows up.
            for (int i = 0; i < 40 && !sent.Contains("\"phone\":\"" + extra + "\""); i++, System.Threading.Thread.Sleep(250))
                sent = OtpTests.SmsLog();
            Assert.Matches("\"phone\":\"9460460002\".*\"text\":\"P046E " + run + "\"", sent);
            Assert.Contains("\"phone\":\"" + extra + "\"", sent);
        }
        finally { Cleanup(marker); }
    }

    [Fact]
    public void AppModePostsTheMessageOnceAndRefusesItAgain()
    {
        string marker = Setup();
        try
        {
            // App mode needs no ticked recipient. The message is stored as a Student row of type
            // SMS in tblHomeWork.
            var site = Site.SignIn().Get(Page).Set("txtMessageBody", "P046 sports day on Friday").Pick("rbApp").Click("btnSend");
            Assert.Equal("Successfully sent!", Alert(site));
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM tblHomeWork WHERE HomeWork = 'P046 sports day on Friday' AND Subject = 'Student' AND Type = 'SMS'"));

            // Posting the same text a second time must be refused as a duplicate, and the row
            // count must stay at 1.
            site = site.Set("txtMessageBody", "P046 sports day on Friday").Pick("rbApp").Click("btnSend");
            Assert.Equal("Error Occour! Duplicate Message..", Alert(site));
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM tblHomeWork WHERE HomeWork = 'P046 sports day on Friday'"));
        }
        finally { Cleanup(marker); }
    }

    [Fact]
    public void AnEmptyMessageIsNotSent()
    {
        string marker = Setup();
        try
        {
            // The template is chosen, but the body is cleared before sending, and that must still
            // count as empty.
            var site = Tick(StudentsWithTemplate(), "chkGrdDataChild", "P046-1").Set("txtMessageBody", "").Click("btnSend");

            Assert.Equal("Please write a message to send OR Select a template", Alert(site));
            Assert.Equal(0, Site.Count("SELECT COUNT(*) FROM tblMessageLog WHERE AdmissionNo = 'P046-1'"));
        }
        finally { Cleanup(marker); }
    }

    [Fact]
    public void NothingIsSentWhileTheSmsApiIsInactive()
    {
        // The gateway row is seeded with Active set to No. The page must alert and log nothing for
        // the student.
        string marker = Setup(active: "No");
        try
        {
            var site = Tick(StudentsWithTemplate(), "chkGrdDataChild", "P046-1")
                .Set("txtMessageBody", "Dear parent of [SNAME], school is closed tomorrow.").Click("btnSend");

            Assert.Equal("Your SMS API is not Active. Please go to Admin/SMS Api to activate it.", Alert(site));
            Assert.Equal(0, Site.Count("SELECT COUNT(*) FROM tblMessageLog WHERE AdmissionNo = 'P046-1'"));
        }
        finally { Cleanup(marker); }
    }
}
