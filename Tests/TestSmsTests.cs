/*
 * Tests for the SMS page of the communication module. Each test seeds a class, a section, two
 * students and an SMS gateway row with fixed IDs, then ticks grid rows, sends, and checks the
 * alert or response box, the message log, gate-pass and homework rows, and the gateway's log file.
 * Setup first clears anything left under the fixed IDs and returns a marker for its gateway row.
 * Cleanup takes that marker back and deletes every row keyed to those IDs. Because the IDs are
 * fixed, tests using Setup share rows and depend on each one ending with Cleanup. TestSmsRuleTests
 * reuses these helpers for the cases where sending is refused.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests;

/// <summary>
/// Communication/test_sms.aspx (Communication_test_sms): SMS to the ticked students or staff through the
/// gateway set on Masters/SMS_API.aspx (here the local stand-in sms-gateway.axd), the message log
/// (USP_TblMessageLog), absence notes and app posts (USP_tblStudentGatePass).
/// </summary>
public class TestSmsTests
{
    const string Page = "/Communication/test_sms.aspx";
    /// <summary>
    /// Fixed ID for the class, the section, the first student and the first employee, with Id + 1
    /// for the second student or employee; TestSmsRuleTests.Id must hold the same value.
    /// </summary>
    const int Id = 925001;

    /// <summary>A class and section of its own, two students in it and a gateway setting (newest row).</summary>
    internal static string Setup(string active = "Yes")
    {
        // Runs without a marker to clear fixed-ID rows left by an earlier run, so the inserts with
        // explicit IDs below don't clash.
        Cleanup();
        // "t025" plus 10 hex digits, stored as the gateway row's USERNAME so that Cleanup deletes
        // only this row.
        string marker = "t025" + Guid.NewGuid().ToString("N").Substring(0, 10);
        Site.Sql("INSERT INTO mstClass (ID, BranchID, Class, OrderID) VALUES (@id, 1, 'T025 Class', 999)", ("@id", Id));
        Site.Sql("INSERT INTO mstMasters (ID, TableName, ShortName, FullName) VALUES (@id, 'Section', 'T', 'T025 Sec')", ("@id", Id));
        // Meera has a father's and a mother's number; Kabir has only a father's number, which one
        // test sets to NULL so he has none.
        Site.Sql("INSERT INTO tblAdmission (ID, FY, BranchID, AdmissionNo, StudentName, FMobileNo, MMobileNo, AdmitClassID, AdmitSectionID) VALUES " +
                 "(@a, '2025-2026', 1, 'T025-1', 'T025 Meera', '9876525001', '9876525002', @id, @id), " +
                 "(@b, '2025-2026', 1, 'T025-2', 'T025 Kabir', '9876525003', NULL, @id, @id)",
            ("@a", Id), ("@b", Id + 1), ("@id", Id));
        // Active is "Yes" by default; InactiveGatewayRefusesSending passes "No".
        Site.Sql("INSERT INTO mstSmsAPI (USERNAME, MobCount, URL, Active) VALUES (@u, 100, '" + Site.Url + "/sms-gateway.axd?mobile=[mob]&msg=[msg]', @act)",
            ("@u", marker), ("@act", active));
        return marker;
    }

    internal static void Cleanup(string marker = null)
    {
        if (marker != null) Site.Sql("DELETE FROM mstSmsAPI WHERE USERNAME = @u", ("@u", marker));
        // Every mobile number these tests use starts with 98765250, and every admission number
        // starts with T025, so this catches all of their log rows.
        Site.Sql("DELETE FROM tblMessageLog WHERE AdmissionNo LIKE 'T025%' OR MobileNo LIKE '98765250%'");
        // Dependent rows are deleted before the admissions, and the section and class are deleted
        // last.
        Site.Sql("DELETE FROM tblStudentGatePass WHERE AdmissionID IN (@a, @b)", ("@a", Id), ("@b", Id + 1));
        Site.Sql("DELETE FROM tblStudentAttendance WHERE AdmissionID IN (@a, @b)", ("@a", Id), ("@b", Id + 1));
        Site.Sql("DELETE FROM tblHomeWork WHERE ClassID = @id", ("@id", Id));
        Site.Sql("DELETE FROM tblAdmission WHERE ID IN (@a, @b)", ("@a", Id), ("@b", Id + 1));
        Site.Sql("DELETE FROM mstEmployee WHERE ID IN (@a, @b)", ("@a", Id), ("@b", Id + 1));
        Site.Sql("DELETE FROM mstMasters WHERE ID = @id", ("@id", Id));
        Site.Sql("DELETE FROM mstClass WHERE ID = @id", ("@id", Id));
    }

    /// <summary>Ticks the check box of a grid's row whose first text cell is <paramref name="label"/>.</summary>
    internal static Site Tick(Site site, string grid, string box, string label)
    {
        // Finds a check box named like "x$grdData$ctl02$chkGrdDataChild" whose input is followed
        // directly by a cell holding exactly the label, and takes the full name; the label is
        // regex-escaped but the grid name is not.
        string name = Regex.Match(site.Html, @"name=""([^""]*\$" + grid + @"\$[^""]*\$" + box + @")""[^>]*/>\s*</td><td>" + Regex.Escape(label) + "<").Groups[1].Value;
        // An empty name means no row had that label, so the test stops here instead of setting a
        // nameless field.
        Assert.NotEqual("", name);
        return site.Set(name, "on");
    }

    /// <summary>
    /// Text of the first alert('...') in the page; a message containing a single quote would be cut
    /// short at it.
    /// </summary>
    internal static string Alert(Site site) => Regex.Match(site.Html, @"alert\('([^']*)'\)").Groups[1].Value;

    /// <summary>
    /// Singleline lets the lazy match run across line breaks up to the first closing textarea tag.
    /// </summary>
    static string Response(Site site) => Regex.Match(site.Html, @"<textarea[^>]*txtResponse[^>]*>(.*?)</textarea>", RegexOptions.Singleline).Groups[1].Value;

    /// <summary>
    /// Converts whatever Site.Scalar returns, for example a COUNT(*) that comes back as a long, to
    /// the requested type.
    /// </summary>
    internal static T Scalar<T>(string sql, params (string, object)[] values) => (T)Convert.ChangeType(Site.Scalar(sql, values), typeof(T));

    /// <summary>
    /// Picks the student radio button and raises its event, so the class and student grids load.
    /// </summary>
    internal static Site StudentMode() => Site.SignIn().Get(Page).Pick("rbStudent").Event("rbStudent");

    [Fact]
    public void SendTextsTheTickedStudentThroughTheGatewayAndLogsIt()
    {
        string marker = Setup();
        try
        {
            // Ticking the class and clicking Go lists both seeded students.
            var site = Tick(StudentMode(), "grdClass", "chkChild", "T025 Class").Click("btnGo");
            Assert.Contains("T025 Meera", site.Html);
            Assert.Contains("T025 Kabir", site.Html);

            site = Tick(site, "grdData", "chkGrdDataChild", "T025-1").Set("txtMessageBody", "School closes early today").Click("btnSend");
            string response = Response(site);
            Assert.Contains("Message sent to the server", response);
            Assert.Contains("9876525001", response);
            Assert.Contains("submitted", response);
            // Student sends are logged with Type '-'; Kabir was not ticked, so he has no log row.
            Assert.Equal(1, Scalar<int>("SELECT COUNT(*) FROM tblMessageLog WHERE AdmissionNo = 'T025-1' AND MobileNo = '9876525001' AND Message = 'School closes early today' AND Type = '-'"));
            Assert.Equal(0, Scalar<int>("SELECT COUNT(*) FROM tblMessageLog WHERE AdmissionNo = 'T025-2'"));
        }
        finally { Cleanup(marker); }
    }

    /// <summary>A personalised text ([SNAME]) the gateway refuses for one ticked student (no mobile, answered 400)
    /// shows the gateway's error; the next ticked student is still texted and logged.</summary>
    [Fact]
    public void RefusedPersonalisedTextLetsTheNextStudentGoOn()
    {
        string marker = Setup();
        // A per-run tag makes this text unique in the shared gateway log.
        string run = Guid.NewGuid().ToString("N").Substring(0, 6);
        // Kabir now has neither a father's nor a mother's number.
        Site.Sql("UPDATE tblAdmission SET FMobileNo = NULL WHERE ID = @id", ("@id", Id + 1));
        try
        {
            var site = Tick(StudentMode(), "grdClass", "chkChild", "T025 Class").Click("btnGo");
            // Kabir is listed first, so the refused send happens before Meera's and the test shows
            // that sending goes on after a failure.
            Assert.True(site.Html.IndexOf("T025 Kabir") < site.Html.IndexOf("T025 Meera"));
            site = Tick(Tick(site, "grdData", "chkGrdDataChild", "T025-2"), "grdData", "chkGrdDataChild", "T025-1")
                .Set("txtMessageBody", "T025 " + run + " for [SNAME]").Click("btnSend");
            Assert.Equal(System.Net.HttpStatusCode.OK, site.Status);
            Assert.Contains("400", Alert(site));
            // [SNAME] is filled in for each student, and Meera's text reaches the gateway.
            Assert.Contains("mobile=9876525001&msg=T025 " + run + " for T025 Meera", Uri.UnescapeDataString(OtpTests.SmsLog()));
            Assert.Equal(1, Scalar<int>("SELECT COUNT(*) FROM tblMessageLog WHERE AdmissionNo = 'T025-1' AND Message = @m", ("@m", "T025 " + run + " for T025 Meera")));
            Assert.Equal(0, Scalar<int>("SELECT COUNT(*) FROM tblMessageLog WHERE AdmissionNo = 'T025-2'"));
        }
        finally { Cleanup(marker); }
    }

    [Fact]
    public void AbsentFilterListsOnlyTheAbsentStudentAndNotesTheSmsOnHisRecord()
    {
        string marker = Setup();
        // MonthID 11 with day column `10` marks Meera absent and Kabir present; the from date
        // 10/11/2025, read day first, selects that day.
        Site.Sql("INSERT INTO tblStudentAttendance (FY, AdmissionID, MonthID, `10`) VALUES ('2025-2026', @a, 11, 'A'), ('2025-2026', @b, 11, 'P')",
            ("@a", Id), ("@b", Id + 1));
        try
        {
            var site = StudentMode().Set("ddlSelect", "Absent Student").Event("ddlSelect");
            site = Tick(site, "grdClass", "chkChild", "T025 Class").Set("txtFromDate", "10/11/2025").Click("btnGo");
            Assert.Contains("T025 Meera", site.Html);
            Assert.DoesNotContain("T025 Kabir", site.Html);

            site = Tick(site, "grdData", "chkGrdDataChild", "T025-1").Set("txtMessageBody", "[SNAME] of [CSEC] is absent").Click("btnSend");
            Assert.Contains("Message sent to the server", Response(site));
            // [CSEC] becomes the class and the section joined by "-", and the note is filed as
            // AbsentSms on 2025-11-10.
            Assert.Equal(1, Scalar<int>("SELECT COUNT(*) FROM tblStudentGatePass WHERE AdmissionID = @a AND GPRCANType = 'AbsentSms' AND Date = '2025-11-10' AND Description = 'T025 Meera of T025 Class-T025 Sec is absent'", ("@a", Id)));
            Assert.Equal(1, Scalar<int>("SELECT COUNT(*) FROM tblMessageLog WHERE AdmissionNo = 'T025-1' AND Message = 'T025 Meera of T025 Class-T025 Sec is absent'"));
        }
        finally { Cleanup(marker); }
    }

    /// <summary>Transport Defaulter lists the student who owes in the grid that is shown, so he can be ticked and texted.</summary>
    [Fact]
    public void TransportDefaulterShowsTheStudentWhoOwesAndTextsHim()
    {
        string marker = Setup();
        string run = Guid.NewGuid().ToString("N").Substring(0, 6);
        long group = Site.Insert("INSERT INTO mstMasters (TableName, ShortName, FullName) VALUES ('FeeGroup', 'T025', 'T025 Group')");
        try
        {
            Site.Sql("UPDATE tblAdmission SET FeeGroupID = @g WHERE ID = @id", ("@g", group), ("@id", Id));
            // Gives Meera's new fee group a fee of 500; she has no payments, so the defaulter
            // filter lists her.
            Site.Sql("INSERT INTO mstFeeStructure (FY, BranchID, FeeGroupID, FeeHeaderID, MonthSemesterID, FeeAmount) VALUES ('2025-2026', 1, @g, 1, 4, 500)", ("@g", group));
            var site = StudentMode().Set("ddlSelect", "Transport Defaulter").Event("ddlSelect");
            site = Tick(site, "grdClass", "chkChild", "T025 Class").Click("btnGo");
            // The defaulter list is its own grid with its own check box name.
            site = Tick(site, "grdDataDefaulter", "chkGrdDataDefaulterChild", "T025-1").Set("txtMessageBody", "T025 " + run + " bus fee due").Click("btnSend");
            Assert.Contains("mobile=9876525001&msg=T025 " + run + " bus fee due", Uri.UnescapeDataString(OtpTests.SmsLog()));
        }
        finally
        {
            // Fee rows are deleted before the fee group they point at.
            Site.Sql("DELETE FROM mstFeeStructure WHERE FeeGroupID = @g", ("@g", group));
            Site.Sql("DELETE FROM mstMasters WHERE ID = @g", ("@g", group));
            Cleanup(marker);
        }
    }

    [Fact]
    public void StaffMessageGoesToTheTickedEmployee()
    {
        string marker = Setup();
        Site.Sql("INSERT INTO mstEmployee (ID, BranchID, EmpFullName, EmpCode, EmpMobileNo1, ServiceType) VALUES (@id, 1, 'T025 Teacher', 'T025E', '9876525009', 'Teaching')", ("@id", Id));
        try
        {
            var site = Site.SignIn().Get(Page).Pick("rbStaff").Event("rbStaff");
            site = Tick(site, "grdEmployee", "chkGrdEmpChild", "T025E").Set("txtMessageBody", "Staff meeting at four").Click("btnSend");
            Assert.Contains("9876525009", Response(site));
            // Staff sends are logged with Type 'E', and the employee code is stored in
            // AdmissionNo.
            Assert.Equal(1, Scalar<int>("SELECT COUNT(*) FROM tblMessageLog WHERE AdmissionNo = 'T025E' AND MobileNo = '9876525009' AND Type = 'E'"));
        }
        finally { Cleanup(marker); }
    }

    /// <summary>A ticked employee without a mobile after one with a mobile gets no number of his own: the first
    /// number is sent once and logged only for its own employee.</summary>
    [Fact]
    public void StaffMessageGivesAnEmployeeWithoutAMobileNotThePreviousNumber()
    {
        string marker = Setup();
        string run = Guid.NewGuid().ToString("N").Substring(0, 6);
        Site.Sql("INSERT INTO mstEmployee (ID, BranchID, EmpFullName, EmpCode, EmpMobileNo1, ServiceType) VALUES " +
                 "(@a, 1, 'T025 Teacher', 'T025E', '9876525009', 'Teaching'), (@b, 1, 'T025 Tutor', 'T025F', NULL, 'Teaching')",
            ("@a", Id), ("@b", Id + 1));
        try
        {
            var site = Site.SignIn().Get(Page).Pick("rbStaff").Event("rbStaff");
            // The employee with a mobile number is ticked before the one without, which is the
            // order this test is about.
            site = Tick(Tick(site, "grdEmployee", "chkGrdEmpChild", "T025E"), "grdEmployee", "chkGrdEmpChild", "T025F")
                .Set("txtMessageBody", "T025 " + run + " staff meeting").Click("btnSend");
            Assert.Contains("mobile=9876525009&msg=T025 " + run + " staff meeting", Uri.UnescapeDataString(OtpTests.SmsLog()));
            // No log row pairs the second employee with the first employee's number.
            Assert.Equal(0, Scalar<int>("SELECT COUNT(*) FROM tblMessageLog WHERE AdmissionNo = 'T025F' AND MobileNo = '9876525009'"));
        }
        finally { Cleanup(marker); }
    }

    [Fact]
    public void PtmPostedToTheAppIsAddedForTheTickedClassSection()
    {
        string marker = Setup();
        try
        {
            var site = StudentMode().Set("ddlSelect", "PTM").Event("ddlSelect");
            site = Tick(Tick(site, "grdClass", "chkChild", "T025 Class"), "grdSection", "chkSectionChild", "T025 Sec")
                .Pick("rbApp").Set("txtFromDate", "15/11/2025").Set("txtMessageBody", "PTM on Saturday").Click("btnSend");
            // Choosing rbApp posts the PTM to the app as a tblHomeWork row of Type 'PTM' instead
            // of sending texts.
            Assert.Equal("Updated on Application..!", Alert(site));
            Assert.Equal(1, Scalar<int>("SELECT COUNT(*) FROM tblHomeWork WHERE ClassID = @id AND SectionID = @id AND Type = 'PTM' AND Date = '2025-11-15' AND HomeWork = 'PTM on Saturday'", ("@id", Id)));
        }
        finally { Cleanup(marker); }
    }
}

public class TestSmsRuleTests
{
    /// <summary>
    /// Must equal TestSmsTests.Id, because Setup and Cleanup there work on that ID.
    /// </summary>
    const int Id = 925001;

    [Fact]
    public void SamePtmPostedTwiceIsRefusedAsDuplicate()
    {
        string marker = TestSmsTests.Setup();
        // Seeds a PTM that is identical to the one the test posts, for the same class, section and
        // date.
        Site.Sql("INSERT INTO tblHomeWork (FY, ClassID, SectionID, Date, HomeWork, Type, Subject, UserID) VALUES ('2025-2026', @id, @id, '2025-11-15', 'PTM on Saturday', 'PTM', 'All', 1)", ("@id", Id));
        try
        {
            var site = TestSmsTests.StudentMode().Set("ddlSelect", "PTM").Event("ddlSelect");
            site = TestSmsTests.Tick(TestSmsTests.Tick(site, "grdClass", "chkChild", "T025 Class"), "grdSection", "chkSectionChild", "T025 Sec")
                .Pick("rbApp").Set("txtFromDate", "15/11/2025").Set("txtMessageBody", "PTM on Saturday").Click("btnSend");
            Assert.Equal("Error Occour! Duplicate Message..", TestSmsTests.Alert(site));
            // The duplicate is not stored, so the seeded row is still the only PTM.
            Assert.Equal(1, TestSmsTests.Scalar<int>("SELECT COUNT(*) FROM tblHomeWork WHERE ClassID = @id AND Type = 'PTM'", ("@id", Id)));
        }
        finally { TestSmsTests.Cleanup(marker); }
    }

    [Fact]
    public void EmptyMessageIsRefusedAndNothingIsSent()
    {
        string marker = TestSmsTests.Setup();
        try
        {
            // A typed mobile number with an empty body is sent, and the page refuses it.
            var site = TestSmsTests.StudentMode().Set("txtMessageBody", "").Set("txtMobile", "9876525077").Click("btnSend");
            Assert.Equal("Please write a message to send OR Select a template", TestSmsTests.Alert(site));
            Assert.DoesNotContain("Message sent to the server", site.Html);
            Assert.Equal(0, TestSmsTests.Scalar<int>("SELECT COUNT(*) FROM tblMessageLog WHERE MobileNo = '9876525077'"));
        }
        finally { TestSmsTests.Cleanup(marker); }
    }

    [Fact]
    public void InactiveGatewayRefusesSending()
    {
        // The gateway row is seeded as inactive.
        string marker = TestSmsTests.Setup("No");
        try
        {
            var site = TestSmsTests.StudentMode().Set("txtMessageBody", "Hello").Set("txtMobile", "9876525077").Click("btnSend");
            Assert.Equal("Your SMS API is not Active. Please go to Admin/SMS Api to activate it.", TestSmsTests.Alert(site));
            // Nothing is logged for the typed number when the gateway is inactive.
            Assert.Equal(0, TestSmsTests.Scalar<int>("SELECT COUNT(*) FROM tblMessageLog WHERE MobileNo = '9876525077'"));
        }
        finally { TestSmsTests.Cleanup(marker); }
    }
}
