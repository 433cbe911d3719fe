/*
 * Covers the student pages: admission, staff gate pass, group allocation, attendance, leaving
 * certificate and promotion, each in its own test class. StudentAdmissionDb is the shared helper.
 * It creates uniquely named classes, sections and students by SQL, finds them again by those
 * names, removes them together with their dependent rows, and signs in to a chosen financial year.
 * Most tests build their data first, drive the page through Site, check both the HTML and the
 * tables, and remove what they made in finally. The Unique names keep one test's rows apart from
 * another's.
 */
using System;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests;

/// <summary>Database reads, page look-ups and the test data of the student admission, attendance, leaving and promotion tests.</summary>
static class StudentAdmissionDb
{
    /// <summary>
    /// The prefix plus eight hex characters of a GUID. ClassSection and the other look-ups find
    /// rows again by names made this way.
    /// </summary>
    public static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N")[..8];

    /// <summary>A class of branch 1 with a section, for a test's students; returns (class ID, section ID, names).</summary>
    public static (long Class, long Section, string ClassName, string SectionName) ClassSection(string tag)
    {
        // The IDs come from the database, so each new row is read back by its unique name. A
        // section is found by FullName, which is set to the same unique text as ShortName.
        string cls = Unique(tag + "C"), sec = Unique(tag + "S");
        Site.Sql("INSERT INTO mstClass (BranchID, Class, OrderID) VALUES (1, @c, 1)", ("@c", cls));
        Site.Sql("INSERT INTO mstMasters (TableName, ShortName, FullName) VALUES ('Section', @s, @s)", ("@s", sec));
        return (Site.Count("SELECT ID FROM mstClass WHERE Class = @c", ("@c", cls)),
                Site.Count("SELECT ID FROM mstMasters WHERE FullName = @s", ("@s", sec)), cls, sec);
    }

    /// <summary>A current student of branch 1 in the class-section and year; returns its ID.</summary>
    public static long Student(string admissionNo, string name, long cls, long sec, string fy = "2025-2026", int roll = 1)
    {
        // A fixed father name, mobile number and gender, with today's admission date, fill the
        // columns the pages read. The roll number defaults to 1.
        Site.Sql("INSERT INTO tblAdmission (FY, BranchID, AdmissionNo, AdmissionDate, StudentName, FatherName, FMobileNo, AdmitClassID, AdmitSectionID, RollNo, Gender) " +
                 "VALUES (@fy, 1, @no, CURDATE(), @n, 'Father 033', '9000000033', @c, @s, @r, 'Male')",
            ("@fy", fy), ("@no", admissionNo), ("@n", name), ("@c", cls), ("@s", sec), ("@r", roll));
        // MAX(ID) returns the newest row with this admission number in the given year.
        return Site.Count("SELECT MAX(ID) FROM tblAdmission WHERE AdmissionNo = @no AND FY = @fy", ("@no", admissionNo), ("@fy", fy));
    }

    public static void RemoveStudents(string admissionNo)
    {
        // Dependent rows are deleted first, through a join on the admission number with no year
        // filter. Every year's copy of the student, including a promoted one, loses its
        // attendance, leaving, group and document rows before the admission rows go.
        foreach (var table in new[] { "tblStudentAttendance", "tblStudentLeaving", "tblStudentGroup", "tblAdmissionDocument", "tblAdmissionEducation", "tblAdmissionCertificate" })
            Site.Sql("DELETE x FROM " + table + " x JOIN tblAdmission a ON a.ID = x.AdmissionID WHERE a.AdmissionNo = @no", ("@no", admissionNo));
        Site.Sql("DELETE FROM tblAdmission WHERE AdmissionNo = @no", ("@no", admissionNo));
    }

    public static void RemoveClassSection(long cls, long sec)
    {
        Site.Sql("DELETE FROM mstClass WHERE ID = @c", ("@c", cls));
        Site.Sql("DELETE FROM mstMasters WHERE ID = @s", ("@s", sec));
    }

    /// <summary>Signs in as the admin with the financial year chosen on the sign-in page.</summary>
    public static Site SignIn(string fy)
    {
        var site = new Site().Get("/Login.aspx");
        // The year drop-down is posted by option value, so the visible year text is turned into
        // its option with Site.Option first.
        string id = Site.Option(site.Html, "ddlFY", fy);
        return site.Set("txtUName", "admin").Set("txtpwd", "admin123").Set("ddlFY", id).Pick("RbSchool").Click("btnLogin");
    }
}

public class StudentAdmissionMenuTests
{
    [Fact]
    public void SignedInMenusLinkTheStudentPages()
    {
        var site = Site.SignIn();
        foreach (var page in new[] { "Student/Admission.aspx", "Student/Admission.aspx?value=Student", "Staff/StaffGatePass.aspx",
                     "Student/GroupAllocation.aspx", "Student/StudentLeavi.aspx", "Student/StudentPermosition.aspx", "Student/CopyDefaulterAmount.aspx" })
            Assert.Contains("href=\"" + page + "\"", site.Html);
        // The attendance link is checked on a sign-in to the RbAttendance module rather than the
        // default one.
        Assert.Contains("href=\"Student/StudentAttendance.aspx\"", Site.SignIn(module: "RbAttendance").Html);
    }
}

public class AdmissionTests
{
    [Fact]
    public void NewAdmissionIsSavedAndFoundBySearch()
    {
        var (cls, sec, className, sectionName) = StudentAdmissionDb.ClassSection("P033A");
        string doc = StudentAdmissionDb.Unique("P033 Doc "), no = StudentAdmissionDb.Unique("P033N"), last = StudentAdmissionDb.Unique("Kumar");
        // A new admission-document type with a unique name, so its check box can be found by the
        // text next to it.
        Site.Sql("INSERT INTO mstMasters (TableName, ShortName, FullName) VALUES ('AdmissionDocument', 'P033', @d)", ("@d", doc));
        try
        {
            var site = Site.SignIn().Get("/Student/Admission.aspx");
            // The birth date is typed day first, so 05/03/2018 must be stored as 2018-03-05 and
            // put into words as the fifth of March.
            site.Set("txtAdmissionNo", no).Set("txtFirstName", "Asha").Set("txtLastName", last).Set("txtFatherName", "Ravi")
                .Set("txtDateOfBirth", "05/03/2018").Set("txtFatherMobNo", "9000000331")
                .Set("ddlClass", Site.Option(site.Html, "ddlClass", className))
                .Set("ddlSection", Site.Option(site.Html, "ddlSection", sectionName))
                .Set(Site.FieldBefore(site.Html, doc, "chkDocumentChild"), "on").Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM tblAdmission WHERE AdmissionNo = @no AND StudentName = @n AND AdmitClassID = @c " +
                "AND AdmitSectionID = @s AND DOB = '2018-03-05' AND DOBinWords = 'Fifth March Two Thousand Eighteen' AND FY = '2025-2026'",
                ("@no", no), ("@n", "Asha " + last), ("@c", cls), ("@s", sec)));
            // Searching by the new admission number must list the student under the full name,
            // which is the first and last name joined.
            site.Set("txtSearchAdmissionNo", no).Click("ImgSearch");
            Assert.Contains("Asha " + last, site.Html);
        }
        finally
        {
            StudentAdmissionDb.RemoveStudents(no);
            Site.Sql("DELETE FROM mstMasters WHERE FullName = @d", ("@d", doc));
            StudentAdmissionDb.RemoveClassSection(cls, sec);
        }
    }

    [Fact]
    public void NinthDocumentIsSavedWithTheNewAdmission()
    {
        var (cls, sec, className, sectionName) = StudentAdmissionDb.ClassSection("P054A");
        string doc = StudentAdmissionDb.Unique("P054 Doc "), no = StudentAdmissionDb.Unique("P054N");
        Site.Sql("INSERT INTO mstMasters (TableName, ShortName, FullName) VALUES ('AdmissionDocument', 'P054', @d)", ("@d", doc));
        try
        {
            var site = Site.SignIn().Get("/Student/Admission.aspx");
            site.Set("txtAdmissionNo", no).Set("txtFirstName", "Asha").Set("txtLastName", "Rani").Set("txtFatherName", "Ravi")
                .Set("txtDateOfBirth", "05/03/2018").Set("txtFatherMobNo", "9000000541")
                .Set("ddlClass", Site.Option(site.Html, "ddlClass", className))
                .Set("ddlSection", Site.Option(site.Html, "ddlSection", sectionName))
                .Set(Site.FieldBefore(site.Html, doc, "chkDocumentChild"), "on").Upload("file_Doc9", "proof.pdf", new byte[] { 37, 80, 68, 70 }, "btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.EndsWith("proof.pdf", Site.Text("SELECT d.DPhoto FROM tblAdmissionDocument d JOIN tblAdmission a ON a.ID = d.AdmissionID " +
                "WHERE a.AdmissionNo = @no AND d.DocNo = 9", ("@no", no)));
        }
        finally
        {
            StudentAdmissionDb.RemoveStudents(no);
            Site.Sql("DELETE FROM mstMasters WHERE FullName = @d", ("@d", doc));
            StudentAdmissionDb.RemoveClassSection(cls, sec);
        }
    }

    [Fact]
    public void OpenedAdmissionIsUpdatedAndPrinted()
    {
        var (cls, sec, className, _) = StudentAdmissionDb.ClassSection("P033E");
        string no = StudentAdmissionDb.Unique("P033E");
        long id = StudentAdmissionDb.Student(no, "Bala Old", cls, sec);
        // The name parts and the birth date are set by SQL because Student fills only the full
        // name. The editor shows the parts.
        Site.Sql("UPDATE tblAdmission SET SFirstName = 'Bala', SLastName = 'Old', DOB = '2017-06-01' WHERE ID = @id", ("@id", id));
        try
        {
            var site = Site.SignIn().Get("/Student/Admission.aspx").Set("txtSearchAdmissionNo", no).Click("ImgSearch");
            site.Event(Site.RowLink(site.Html, "Bala Old", "lnkEdit"));
            Assert.Equal("Bala", site.Fields.First(f => f.Key.EndsWith("$txtFirstName")).Value);
            // The stored date 2017-06-01 must appear in the form day first, as 01/06/2017.
            Assert.Equal("01/06/2017", site.Fields.First(f => f.Key.EndsWith("$txtDateOfBirth")).Value);
            site.Set("txtLastName", "New").Click("btnSave");
            Assert.Contains("Record Updated Successfully", site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM tblAdmission WHERE ID = @id AND StudentName = 'Bala New' AND AdmitClassID = @c", ("@id", id), ("@c", cls)));
            site.Click("btnPrintForm");
            // Printing lands on the report viewer, and its HTML must show the updated name and the
            // class.
            Assert.Equal("/elsaTec/ReportViewer.aspx", site.Location);
            Assert.Contains("Bala New", site.Html);
            Assert.Contains(className, site.Html);
        }
        finally
        {
            StudentAdmissionDb.RemoveStudents(no);
            StudentAdmissionDb.RemoveClassSection(cls, sec);
        }
    }

    [Fact]
    public void BirthDateNotADateIsRefused()
    {
        string no = StudentAdmissionDb.Unique("P033R");
        var site = Site.SignIn().Get("/Student/Admission.aspx");
        // Month 31 makes the date invalid. The page must show the format message, and no admission
        // row may exist with that number.
        site.Set("txtAdmissionNo", no).Set("txtFirstName", "Wrong").Set("txtDateOfBirth", "31/31/2018").Click("btnSave");
        Assert.Contains("Please Check Date Format..!", site.Html);
        Assert.Equal(0, Site.Count("SELECT COUNT(*) FROM tblAdmission WHERE AdmissionNo = @no", ("@no", no)));
    }
}

public class StaffGatePassTests
{
    [Fact]
    public void GatePassIsSavedAndListed()
    {
        string name = StudentAdmissionDb.Unique("P033 Emp "), code = StudentAdmissionDb.Unique("E");
        // The employee is seeded by SQL. Its ID is read back by the unique code and later posted
        // as the drop-down value.
        Site.Sql("INSERT INTO mstEmployee (EmpFullName, EmpCode) VALUES (@n, @c)", ("@n", name), ("@c", code));
        long emp = Site.Count("SELECT ID FROM mstEmployee WHERE EmpCode = @c", ("@c", code));
        try
        {
            var site = Site.SignIn().Get("/Staff/StaffGatePass.aspx").Click("btnAddnew");
            site.Set("ddlEmployeeName", emp.ToString()).Set("txtOutTime", "11:30").Set("txtReason", "Bank work")
                .Set("txtAuthPerson", "Principal").Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            // The row must carry the EGATEPASS type and today's date, as well as the typed time,
            // reason and authorising person.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM tblStudentGatePass WHERE AdmissionID = @e AND GPRCANType = 'EGATEPASS' " +
                "AND Outtime = '11:30' AND Description = 'Bank work' AND AuthorizedPersonNActionTaken = 'Principal' AND Date = CURDATE()", ("@e", emp)));
            site.Set("txtSearchStudentName", code).Click("imgbtnSearch");
            Assert.Contains(name, site.Html);
        }
        finally
        {
            Site.Sql("DELETE FROM tblStudentGatePass WHERE AdmissionID = @e AND GPRCANType = 'EGATEPASS'", ("@e", emp));
            Site.Sql("DELETE FROM mstEmployee WHERE ID = @e", ("@e", emp));
        }
    }

    [Fact]
    public void GoToABlankPageIsRefused()
    {
        var site = Site.SignIn().Get("/Staff/StaffGatePass.aspx").Set("txtPageNo", "").Click("btnGo");
        // Apostrophes in the HTML are turned into &#39;, so the message matches whether or not the
        // page encoded it.
        Assert.Contains("Can&#39;t go by Zero(0) or blank text.", site.Html.Replace("'", "&#39;"));
    }
}

public class GroupAllocationTests
{
    [Fact]
    public void TickedStudentIsGivenTheGroup()
    {
        var (cls, sec, className, sectionName) = StudentAdmissionDb.ClassSection("P033G");
        string group = StudentAdmissionDb.Unique("P033 Group "), no = StudentAdmissionDb.Unique("P033G");
        Site.Sql("INSERT INTO mstMasters (TableName, ShortName, FullName) VALUES ('Group', 'P033', @g)", ("@g", group));
        long student = StudentAdmissionDb.Student(no, "Chitra 033", cls, sec);
        try
        {
            // The branch, class, section and group lists are each changed and posted in turn.
            // Every later option is looked up in the HTML returned after the change before it.
            var site = Site.SignIn().Get("/Student/GroupAllocation.aspx").Set("ddlBranch", "1").Event("ddlBranch");
            site.Set("ddlClass", Site.Option(site.Html, "ddlClass", className)).Event("ddlClass");
            site.Set("ddlSection", Site.Option(site.Html, "ddlSection", sectionName)).Event("ddlSection");
            site.Set("ddlGroup", Site.Option(site.Html, "ddlGroup", group)).Event("ddlGroup");
            // The student's check box is found by the name text next to it and ticked before
            // saving.
            site.Set(Site.FieldBefore(site.Html, "Chitra 033", "chkIsOptional"), "on").Click("btnSave");
            Assert.Contains("Record Saved Successfully !!", site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM tblStudentGroup g JOIN mstMasters m ON m.ID = g.GroupID " +
                "WHERE g.AdmissionID = @a AND m.FullName = @g AND g.FY = '2025-2026' AND g.ClassID = @c", ("@a", student), ("@g", group), ("@c", cls)));
        }
        finally
        {
            StudentAdmissionDb.RemoveStudents(no);
            Site.Sql("DELETE FROM mstMasters WHERE FullName = @g", ("@g", group));
            StudentAdmissionDb.RemoveClassSection(cls, sec);
        }
    }

    [Fact]
    public void UserWithoutRightsOnThePageIsRefused()
    {
        // A user with the fixed ID 33033 whose only module permission is FrontDesk. Both rows are
        // removed by that ID in finally.
        Site.Sql("INSERT INTO mstUser (ID, EmpID, UserName, Password, UserType, RoleID, Active) VALUES (33033, 33033, 'p033clerk', 'p033pw', 'User', 33033, TRUE)");
        Site.Sql("INSERT INTO mstModulePermission (UserID, FrontDesk) VALUES (33033, TRUE)");
        try
        {
            var site = Site.SignIn("p033clerk", "p033pw", "RbSchool").Get("/Student/GroupAllocation.aspx");
            Assert.Contains("Permission Denied...You can&#39;t see the Page!", site.Html.Replace("'", "&#39;"));
            // The denied page must not carry the save button at all.
            Assert.DoesNotContain("btnSave", site.Html);
        }
        finally
        {
            Site.Sql("DELETE FROM mstModulePermission WHERE UserID = 33033");
            Site.Sql("DELETE FROM mstUser WHERE ID = 33033");
        }
    }
}

public class StudentAttendanceTests
{
    static Site ClassShown(string className, string sectionName)
    {
        var site = Site.SignIn().Get("/Student/StudentAttendance.aspx");
        site.Set("ddlClass", Site.Option(site.Html, "ddlClass", className)).Event("ddlClass");
        // Picks the class, then the section, each posted as an event, then searches so the class's
        // students are listed for marking.
        return site.Set("ddlSection", Site.Option(site.Html, "ddlSection", sectionName)).Event("ddlSection").Click("ImgSearch");
    }

    [Fact]
    public void DaysMarksAreSaved()
    {
        var (cls, sec, className, sectionName) = StudentAdmissionDb.ClassSection("P033T");
        string no = StudentAdmissionDb.Unique("P033T");
        long student = StudentAdmissionDb.Student(no, "Deepa 033", cls, sec);
        try
        {
            var site = ClassShown(className, sectionName);
            Assert.Contains("Deepa 033", site.Html);
            // The first field after the student's name is set to A. The saved row for this month
            // must have A in the column named for today's day, such as `7` on the 7th. The
            // backticks quote that numeric column name.
            site.Set(Site.FieldAfter(site.Html, "Deepa 033", "txt1"), "A").Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            string day = DateTime.Now.Day.ToString();
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM tblStudentAttendance WHERE AdmissionID = @a AND FY = '2025-2026' " +
                "AND MonthID = @m AND `" + day + "` = 'A'", ("@a", student), ("@m", DateTime.Now.Month)));
        }
        finally
        {
            StudentAdmissionDb.RemoveStudents(no);
            StudentAdmissionDb.RemoveClassSection(cls, sec);
        }
    }

    [Fact]
    public void SaveWithoutWorkingDaysIsRefused()
    {
        var (cls, sec, className, sectionName) = StudentAdmissionDb.ClassSection("P033W");
        string no = StudentAdmissionDb.Unique("P033W");
        long student = StudentAdmissionDb.Student(no, "Esha 033", cls, sec);
        try
        {
            // Clearing the total working days must block the save, so no attendance row exists for
            // the student.
            var site = ClassShown(className, sectionName).Set("txtAttendance", "").Click("btnSave");
            Assert.Contains("Please Enter Total Working Days.", site.Html);
            Assert.Equal(0, Site.Count("SELECT COUNT(*) FROM tblStudentAttendance WHERE AdmissionID = @a", ("@a", student)));
        }
        finally
        {
            StudentAdmissionDb.RemoveStudents(no);
            StudentAdmissionDb.RemoveClassSection(cls, sec);
        }
    }
}

public class StudentLeavingTests
{
    [Fact]
    public void LeavingCertificateIsIssued()
    {
        var (cls, sec, className, _) = StudentAdmissionDb.ClassSection("P033L");
        string no = StudentAdmissionDb.Unique("P033L");
        long student = StudentAdmissionDb.Student(no, "Farah 033", cls, sec);
        try
        {
            var site = Site.SignIn().Get("/Student/StudentLeavi.aspx").Click("btnAddNew").Set("txtAdmissionNo", no).Click("btnSearchStudent");
            Assert.Contains("Farah 033", site.Html);
            // Searching the admission number fills the studying-class field with the student's
            // class name.
            Assert.Equal(className, site.Fields.First(f => f.Key.EndsWith("$txtStudyingClass")).Value);
            site.Set("txtTCCharge", "50").Set("txtConduct", "Good").Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            // Issuing the certificate writes an uncancelled leaving row and also sets Leaving on
            // the admission row.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM tblStudentLeaving WHERE AdmissionID = @a AND TCCharge = 50 AND Conduct = 'Good' AND Cancel = FALSE", ("@a", student)));
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM tblAdmission WHERE ID = @a AND Leaving = TRUE", ("@a", student)));
        }
        finally
        {
            StudentAdmissionDb.RemoveStudents(no);
            StudentAdmissionDb.RemoveClassSection(cls, sec);
        }
    }

    [Fact]
    public void ReopenedCertificateKeepsItsFailCountOnUpdate()
    {
        var (cls, sec, _, _) = StudentAdmissionDb.ClassSection("P033F");
        string no = StudentAdmissionDb.Unique("P033F");
        long student = StudentAdmissionDb.Student(no, "Hema 033", cls, sec);
        try
        {
            var site = Site.SignIn().Get("/Student/StudentLeavi.aspx").Click("btnAddNew").Set("txtAdmissionNo", no).Click("btnSearchStudent");
            // Choosing Yes is posted as an event before the fail count is set to Twice.
            site.Set("ddlWhetherfailed", "Yes").Event("ddlWhetherfailed");
            site.Set("ddlCount", "Twice").Set("txtTCCharge", "50").Set("txtConduct", "Good").Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM tblStudentLeaving WHERE AdmissionID = @a AND FailCount = 'Twice'", ("@a", student)));
            // A fresh sign-in reopens the certificate through search and its edit link. Only the
            // conduct changes, and FailCount must still read Twice afterwards.
            site = Site.SignIn().Get("/Student/StudentLeavi.aspx").Set("txtSearch", no).Click("ImgSearch");
            site.Event(Site.RowLink(site.Html, no, "lnkEdit"));
            site.Set("txtConduct", "Fair").Click("btnSave");
            Assert.Contains("Record Updated Successfully", site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM tblStudentLeaving WHERE AdmissionID = @a AND Conduct = 'Fair' AND FailCount = 'Twice'", ("@a", student)));
        }
        finally
        {
            StudentAdmissionDb.RemoveStudents(no);
            StudentAdmissionDb.RemoveClassSection(cls, sec);
        }
    }

    [Fact]
    public void UnknownAdmissionNoIsRefused()
    {
        var site = Site.SignIn().Get("/Student/StudentLeavi.aspx").Click("btnAddNew")
            .Set("txtAdmissionNo", StudentAdmissionDb.Unique("NOPE")).Click("btnSearchStudent");
        // An admission number that exists nowhere must be answered with the refusal message.
        Assert.Contains("Incorrect Admission NO", site.Html);
    }
}

/// <summary>Promotion moves a year's students on to the next year; the tests keep their own earlier year
/// (2024-2025) so that the year everyone signs in to stays the newest.</summary>
public class PromotionTests
{
    /// <summary>
    /// Students are created in Last and promoted into Next.
    /// </summary>
    const string Last = "2024-2025", Next = "2025-2026";

    static void Promote(string page, string className, string sectionName, string feeGroup, string student, bool tick)
    {
        // Signs in to the earlier year and makes the choices in this order: source branch, class
        // and section, then target class, section and fee group. Each change is posted as an
        // event, except the target section.
        var site = StudentAdmissionDb.SignIn(Last).Get(page).Set("ddlFromBranch", "1").Event("ddlFromBranch");
        site.Set("ddlFromClass", Site.Option(site.Html, "ddlFromClass", className)).Event("ddlFromClass");
        site.Set("ddlFromSec", Site.Option(site.Html, "ddlFromSec", sectionName)).Event("ddlFromSec");
        site.Set("ddlToClass", Site.Option(site.Html, "ddlToClass", className)).Event("ddlToClass");
        site.Set("ddlToSec", Site.Option(site.Html, "ddlToSec", sectionName));
        site.Set("ddlToFee", Site.Option(site.Html, "ddlToFee", feeGroup)).Event("ddlToFee");
        // The student is ticked only when tick is true, through the check box found next to the
        // student's name.
        if (tick) site.Set(Site.FieldBefore(site.Html, student, "chkChildTo"), "on");
        site.Click("btnPromote");
        // Equal(tick, ...) checks both cases at once: the selection message must appear when
        // nobody is ticked, and must not appear when a student is.
        Assert.Equal(tick, !site.Html.Contains("Atleast one Student must be selected"));
    }

    static void WithYearAndStudent(Action<string, string, string, string, string> test)
    {
        // The earlier year is added only if it is missing, and removed in finally only if it was
        // added here, so an existing year row is left alone.
        bool added = Site.Count("SELECT COUNT(*) FROM mstFinancialYear WHERE FY = @fy", ("@fy", Last)) == 0;
        if (added) Site.Sql("INSERT INTO mstFinancialYear (FY) VALUES (@fy)", ("@fy", Last));
        var (cls, sec, className, sectionName) = StudentAdmissionDb.ClassSection("P033P");
        string no = StudentAdmissionDb.Unique("P033P"), fee = StudentAdmissionDb.Unique("P033 Fee ");
        // The fee group is created for Next, the year the student moves to.
        Site.Sql("INSERT INTO mstMasters (TableName, ShortName, FullName, FY) VALUES ('FeeGroup', 'P033', @f, @fy)", ("@f", fee), ("@fy", Next));
        StudentAdmissionDb.Student(no, "Gita 033", cls, sec, Last);
        try
        {
            // Hands the test the admission number, the class, section and fee-group names, and the
            // student's name. Cleanup runs whether the test passes or fails.
            test(no, className, sectionName, fee, "Gita 033");
        }
        finally
        {
            StudentAdmissionDb.RemoveStudents(no);
            Site.Sql("DELETE FROM mstMasters WHERE FullName = @f", ("@f", fee));
            StudentAdmissionDb.RemoveClassSection(cls, sec);
            if (added) Site.Sql("DELETE FROM mstFinancialYear WHERE FY = @fy", ("@fy", Last));
        }
    }

    [Fact]
    public void StudentIsPromotedToTheNextYear()
    {
        WithYearAndStudent((no, className, sectionName, fee, student) =>
        {
            Promote("/Student/StudentPermosition.aspx", className, sectionName, fee, student, true);
            // The promoted copy in Next must carry the chosen fee group and AdmissionType Old.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM tblAdmission a JOIN mstMasters m ON m.ID = a.FeeGroupID " +
                "WHERE a.AdmissionNo = @no AND a.FY = @fy AND m.FullName = @f AND a.AdmissionType = 'Old'", ("@no", no), ("@fy", Next), ("@f", fee)));
        });
    }

    [Fact]
    public void PromoteWithNoStudentTickedIsRefused()
    {
        WithYearAndStudent((no, className, sectionName, fee, student) =>
        {
            Promote("/Student/StudentPermosition.aspx", className, sectionName, fee, student, false);
            // With nobody ticked, no copy of the student may exist in Next.
            Assert.Equal(0, Site.Count("SELECT COUNT(*) FROM tblAdmission WHERE AdmissionNo = @no AND FY = @fy", ("@no", no), ("@fy", Next)));
        });
    }

    [Fact]
    public void CopyDefaulterPagePromotesTheStudentToo()
    {
        WithYearAndStudent((no, className, sectionName, fee, student) =>
        {
            Promote("/Student/CopyDefaulterAmount.aspx", className, sectionName, fee, student, true);
            // Promoting through the copy-defaulter page must also create the student's row in
            // Next.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM tblAdmission WHERE AdmissionNo = @no AND FY = @fy", ("@no", no), ("@fy", Next)));
        });
    }
}
