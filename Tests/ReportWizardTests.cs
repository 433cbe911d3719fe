/*
 * Seeds staff, student and time-table data, signs in to the payroll, school and time-table
 * modules, and checks that each report wizard previews the seeded rows on ReportViewer.aspx.
 * ReportWizardDb gives each test unique names through Unique, so rows left by other runs do not
 * satisfy the assertions. It also creates and removes the clerk users used for permission checks.
 * Staff, Students and TimeTable insert their rows in the constructor and delete them in Dispose,
 * children before the rows they point at, so tests wrap them in using. Permission tests sign in as
 * a freshly inserted clerk and remove it in finally. The loginnew tests check module choice and a
 * refused password.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests;

/// <summary>Test data of the report wizards' tests (payroll, student and time table report wizards, elsaTec/loginnew).</summary>
static class ReportWizardDb
{
    public const string FY = "2025-2026";

    /// <summary>
    /// Appends a space and eight hex digits, e.g. "P030 Staff 1a2b3c4d"; callers building user
    /// names strip the space afterwards.
    /// </summary>
    public static string Unique(string prefix) => prefix + " " + Guid.NewGuid().ToString("N")[..8];

    /// <summary>A user of type User with the module open and no page rights; returns its ID.</summary>
    public static long InsertClerk(string userName, string module)
    {
        // Every clerk gets the same fixed password, which the permission tests pass to SignIn.
        long id = Site.Insert("INSERT INTO mstUser (EmpID, UserName, Password, UserType, Active) VALUES (0, @u, 'p030pw', 'User', TRUE)", ("@u", userName));
        // module is interpolated as a column name of mstModulePermission, since a column cannot be
        // a parameter, so callers pass a literal column such as Payroll or TimeTable.
        Site.Sql($"INSERT INTO mstModulePermission (UserID, {module}) VALUES (@id, TRUE)", ("@id", id));
        return id;
    }

    public static void DeleteClerk(long id)
    {
        // The permission row goes first, then the user it refers to.
        Site.Sql("DELETE FROM mstModulePermission WHERE UserID = @id", ("@id", id));
        Site.Sql("DELETE FROM mstUser WHERE ID = @id", ("@id", id));
    }
}

/// <summary>A staff member of the main branch with a salary generated for September 2025.</summary>
sealed class Staff : IDisposable
{
    public long Emp, Head;
    /// <summary>
    /// Code serves as both the employee code and the pay head's PayCode, so one unique value can be
    /// checked in either report.
    /// </summary>
    public string Name = ReportWizardDb.Unique("P030 Staff"), Code = ReportWizardDb.Unique("P030E"), HeadDesc = ReportWizardDb.Unique("P030 Basic");

    public Staff()
    {
        Emp = Site.Insert("INSERT INTO mstEmployee (BranchID, EmpFullName, EmpCode) VALUES (1, @n, @c)", ("@n", Name), ("@c", Code));
        Head = Site.Insert("INSERT INTO mstPayHeads (PayCode, PayDesc, PayType) VALUES (@c, @d, 'Earning')", ("@c", Code), ("@d", HeadDesc));
        // The single earning of 1234.50 is both Earnings and NetPay, the figure the salary
        // register test finds once the wizard's month is 9.
        Site.Sql("INSERT INTO tblSalary (EmpID, BranchID, PayMonth, Year, FY, MonthDays, PaidDays, Earnings, Deductions, NetPay) " +
                 "VALUES (@e, 1, 9, 2025, @fy, 30, 30, 1234.50, 0, 1234.50)", ("@e", Emp), ("@fy", ReportWizardDb.FY));
        Site.Sql("INSERT INTO tblSalaryDetails (EmpID, PayMonth, FY, PayHeadID, PayType, Amount) VALUES (@e, 9, @fy, @h, 'Earning', 1234.50)",
            ("@e", Emp), ("@fy", ReportWizardDb.FY), ("@h", Head));
    }

    public void Dispose()
    {
        // Details and salary rows go first because they point at the employee and the pay head.
        Site.Sql("DELETE FROM tblSalaryDetails WHERE EmpID = @e", ("@e", Emp));
        Site.Sql("DELETE FROM tblSalary WHERE EmpID = @e", ("@e", Emp));
        Site.Sql("DELETE FROM mstPayHeads WHERE ID = @h", ("@h", Head));
        Site.Sql("DELETE FROM mstEmployee WHERE ID = @e", ("@e", Emp));
    }
}

public class PayrollWizardTests
{
    static Site Open()
    {
        // The module is chosen at sign-in, and a payroll sign-in must land on the payroll
        // dashboard that links to the wizard.
        var site = Site.SignIn(module: "RbPayroll");
        Assert.Equal("/PayrollDashboard.aspx", site.Location);
        Assert.Contains("Reports/Payroll/PayrollWizard.aspx", site.Html);
        return site.Get("/Reports/Payroll/PayrollWizard.aspx");
    }

    [Fact]
    public void EmployeeListShowsTheBranchStaff()
    {
        using var staff = new Staff();
        var site = Open().Pick("rbEmployeeList").Click("btnPreview");
        Assert.Equal("/elsaTec/ReportViewer.aspx", site.Location);
        Assert.Contains(staff.Name, site.Html);
        Assert.Contains(staff.Code, site.Html);
    }

    [Fact]
    public void SalaryRegisterShowsTheMonthsSalaryAndItsHeads()
    {
        using var staff = new Staff();
        // Month 9 and the staff member's ID match the seeded salary, so the register shows the
        // name, the head description and 1234.50.
        var site = Open().Pick("rbSalaryRegister").Set("ddlMonth", "9").Set("ddlEmployee", staff.Emp.ToString()).Click("btnPreview");
        Assert.Equal("/elsaTec/ReportViewer.aspx", site.Location);
        Assert.Contains(staff.Name, site.Html);
        Assert.Contains(staff.HeadDesc, site.Html);
        Assert.Contains("1234.50", site.Html);
    }

    [Fact]
    public void AUserWithoutRightsIsRefusedThePage()
    {
        string user = ReportWizardDb.Unique("p030pay").Replace(" ", "");
        // The clerk has the Payroll module but no page rights, so the wizard must show the denial
        // without its Preview button.
        long id = ReportWizardDb.InsertClerk(user, "Payroll");
        try
        {
            var site = Site.SignIn(user, "p030pw", "RbPayroll").Get("/Reports/Payroll/PayrollWizard.aspx");
            Assert.Contains("Permission Denied...You can", site.Html);
            Assert.DoesNotContain("value=\"Preview\"", site.Html);
        }
        finally
        {
            ReportWizardDb.DeleteClerk(id);
        }
    }
}

/// <summary>Two classes of the main branch, a section and a student in each class.</summary>
sealed class Students : IDisposable
{
    public long ClassA, ClassB, Section, StudentA, StudentB;
    public string ClassAName = ReportWizardDb.Unique("P030 Class"), SectionName = ReportWizardDb.Unique("P030 Sec");
    public string NameA = ReportWizardDb.Unique("P030 Kid"), NameB = ReportWizardDb.Unique("P030 Kid");

    public Students()
    {
        // The two classes differ, but both students share one section, so only a class tick
        // decides which student appears.
        ClassA = Site.Insert("INSERT INTO mstClass (BranchID, Class, OrderID) VALUES (1, @c, 1)", ("@c", ClassAName));
        ClassB = Site.Insert("INSERT INTO mstClass (BranchID, Class, OrderID) VALUES (1, @c, 2)", ("@c", ReportWizardDb.Unique("P030 Class")));
        Section = Site.Insert("INSERT INTO mstMasters (TableName, ShortName, FullName) VALUES ('Section', 'P030', @s)", ("@s", SectionName));
        StudentA = Site.Insert("INSERT INTO tblAdmission (FY, BranchID, AdmissionNo, StudentName, AdmitClassID, AdmitSectionID, Gender) VALUES (@fy, 1, @n, @s, @c, @sec, 'Male')",
            ("@fy", ReportWizardDb.FY), ("@n", ReportWizardDb.Unique("P030")), ("@s", NameA), ("@c", ClassA), ("@sec", Section));
        StudentB = Site.Insert("INSERT INTO tblAdmission (FY, BranchID, AdmissionNo, StudentName, AdmitClassID, AdmitSectionID, Gender) VALUES (@fy, 1, @n, @s, @c, @sec, 'Female')",
            ("@fy", ReportWizardDb.FY), ("@n", ReportWizardDb.Unique("P030")), ("@s", NameB), ("@c", ClassB), ("@sec", Section));
    }

    public void Dispose()
    {
        Site.Sql("DELETE FROM tblAdmission WHERE ID IN (@a, @b)", ("@a", StudentA), ("@b", StudentB));
        Site.Sql("DELETE FROM mstMasters WHERE ID = @s", ("@s", Section));
        Site.Sql("DELETE FROM mstClass WHERE ID IN (@a, @b)", ("@a", ClassA), ("@b", ClassB));
    }
}

public class StudentReportWizardTests
{
    static Site Open()
    {
        var site = Site.SignIn();
        Assert.Contains("Reports/Student/StudentReportWizard.aspx", site.Html);
        return site.Get("/Reports/Student/StudentReportWizard.aspx");
    }

    [Fact]
    public void StudentListShowsTheStudentsOfTheTickedClass()
    {
        using var data = new Students();
        var site = Open();
        // FieldInRow finds the checkbox name in the row listing class A; ticking only that box
        // must show StudentA and not StudentB.
        site.Set(Site.FieldInRow(site.Html, "chkChild", data.ClassAName), "on").Pick("rbStudentList").Click("btnPreview");
        Assert.Equal("/elsaTec/ReportViewer.aspx", site.Location);
        Assert.Contains(data.NameA, site.Html);
        Assert.DoesNotContain(data.NameB, site.Html);
    }

    [Fact]
    public void AgeClassWiseCountsCancelledStudentsOnlyWhenCancelledIsTicked()
    {
        using var data = new Students();
        // Gives StudentA a birth date and marks the admission cancelled, so its class should be
        // counted only when the Cancelled box is ticked.
        Site.Sql("UPDATE tblAdmission SET DOB = '2015-06-01', Cancel = TRUE WHERE ID = @a", ("@a", data.StudentA));
        var site = Open();
        // The checkbox's posted name ends in $chkCancel after the page's naming prefix, so the
        // regex captures the full name.
        site.Set(Regex.Match(site.Html, "name=\"([^\"]*\\$chkCancel)\"").Groups[1].Value, "on").Pick("rbAgeClassWise").Click("btnPreview");
        Assert.Equal("/elsaTec/ReportViewer.aspx", site.Location);
        Assert.Contains(data.ClassAName, site.Html);
        // A freshly opened wizard with the box left unticked must leave class A out.
        Assert.DoesNotContain(data.ClassAName, Open().Pick("rbAgeClassWise").Click("btnPreview").Html);
    }

    [Fact]
    public void ClassSectionListWithoutAClassIsRefused()
    {
        var site = Open().Pick("rbClassSecList").Click("btnPreview");
        Assert.NotEqual("/elsaTec/ReportViewer.aspx", site.Location);
        Assert.Contains("Atlest one Class must be selected out.!", site.Html);
    }

    [Fact]
    public void ExcelExportWritesTheTickedStudentsToAWorkbook()
    {
        using var data = new Students();
        var site = Open();
        // Ticking both class A and the shared section must still exclude StudentB, who is in class
        // B.
        site.Set(Site.FieldInRow(site.Html, "chkChild", data.ClassAName), "on").Set(Site.FieldInRow(site.Html, "chkChild", data.SectionName), "on");
        string button = Regex.Match(site.Html, "name=\"([^\"]*\\$btnExcelExport)\"").Groups[1].Value;
        // Copies the page's current form fields and adds the export button's name and caption, as
        // a browser's post of that button would.
        var form = new Dictionary<string, string>(site.Fields) { [button] = "Export To Excel" };
        // The private http field of Site is read by reflection so the export can be posted
        // directly and its binary response read, since the workbook comes back as a download
        // rather than a page.
        var http = (HttpClient)typeof(Site).GetField("http", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(site);
        var response = http.PostAsync("/Reports/Student/StudentReportWizard.aspx", new FormUrlEncodedContent(form)).Result;
        // Uses the typed ContentDisposition when the client parsed one, and otherwise joins the
        // raw header values; either way the file name must be StudentList.xlsx.
        Assert.Contains("StudentList.xlsx", response.Content.Headers.ContentDisposition?.ToString() ?? string.Join(";", response.Content.Headers.GetValues("Content-Disposition")));
        // An .xlsx file is a zip package, so the first worksheet's XML is read from
        // xl/worksheets/sheet1.xml and searched for the title with the year and the students'
        // names.
        using var zip = new ZipArchive(new MemoryStream(response.Content.ReadAsByteArrayAsync().Result));
        string sheet = new StreamReader(zip.GetEntry("xl/worksheets/sheet1.xml").Open()).ReadToEnd();
        Assert.Contains("Student List(" + ReportWizardDb.FY + ")", sheet);
        Assert.Contains(data.NameA, sheet);
        Assert.DoesNotContain(data.NameB, sheet);
    }
}

/// <summary>A time table class-section taught maths by a teacher in Monday's first period.</summary>
sealed class TimeTable : IDisposable
{
    public long Class, Section, Teacher, Subject, Allocation;
    public string ClassCode = ReportWizardDb.Unique("P030C"), TeacherCode = ReportWizardDb.Unique("P030T"), SubjectName = ReportWizardDb.Unique("P030 Maths");

    public TimeTable()
    {
        // ClassCode doubles as the class name, and the teacher is tied to the same subject the
        // allocation uses.
        Class = Site.Insert("INSERT INTO TTmstClass (ClassCode, ClassName, OrderID) VALUES (@c, @c, 1)", ("@c", ClassCode));
        Section = Site.Insert("INSERT INTO TTmstSection (Section) VALUES ('P030S')");
        Subject = Site.Insert("INSERT INTO TTmstSubject (SubjectCode, SubjectName) VALUES ('P030M', @s)", ("@s", SubjectName));
        Teacher = Site.Insert("INSERT INTO TTmstTeacher (TeacherCode, TeacherName, SubjectID) VALUES (@t, 'P030 Teacher', @s)", ("@t", TeacherCode), ("@s", Subject));
        Allocation = Site.Insert("INSERT INTO TTtblAllocation (TeacherID, ClassID, SectionID, SubjectID, Day, Period) VALUES (@t, @c, @s, @sb, 'Mon', 1)",
            ("@t", Teacher), ("@c", Class), ("@s", Section), ("@sb", Subject));
    }

    public void Dispose()
    {
        // The allocation goes first, then the teacher before the subject, since the teacher row
        // refers to the subject.
        Site.Sql("DELETE FROM TTtblAllocation WHERE ID = @a", ("@a", Allocation));
        Site.Sql("DELETE FROM TTmstTeacher WHERE ID = @t", ("@t", Teacher));
        Site.Sql("DELETE FROM TTmstSubject WHERE ID = @s", ("@s", Subject));
        Site.Sql("DELETE FROM TTmstSection WHERE ID = @s", ("@s", Section));
        Site.Sql("DELETE FROM TTmstClass WHERE ID = @c", ("@c", Class));
    }
}

public class TimeTableReportWizardTests
{
    [Fact]
    public void ClassTimeTableShowsTheClassSectionsPeriods()
    {
        using var tt = new TimeTable();
        // A time-table sign-in must land on its dashboard linking to the wizard; the class and
        // section lists are then set to the seeded IDs.
        var site = Site.SignIn(module: "RbTimeTable");
        Assert.Equal("/TimeTableDashboard.aspx", site.Location);
        Assert.Contains("elsaTec/TimeTableReportWizard.aspx", site.Html);
        site.Get("/elsaTec/TimeTableReportWizard.aspx")
            .Set("ddlClass", tt.Class.ToString()).Set("ddlSection", tt.Section.ToString()).Pick("rbClassTimeTable").Click("btnView");
        Assert.Equal("/elsaTec/ReportViewer.aspx", site.Location);
        // A class time-table cell shows the subject name followed by the teacher code in brackets.
        Assert.Contains(tt.SubjectName + " (" + tt.TeacherCode + ")", site.Html);
    }

    [Fact]
    public void AUserWithoutRightsIsRefusedThePage()
    {
        string user = ReportWizardDb.Unique("p030tt").Replace(" ", "");
        long id = ReportWizardDb.InsertClerk(user, "TimeTable");
        try
        {
            var site = Site.SignIn(user, "p030pw", "RbTimeTable").Get("/elsaTec/TimeTableReportWizard.aspx");
            Assert.Contains("Permission Denied...You can", site.Html);
            Assert.DoesNotContain("value=\"View\"", site.Html);
        }
        finally
        {
            ReportWizardDb.DeleteClerk(id);
        }
    }

    [Fact]
    public void AUserGivenViewOnTheTimeTableReportWizardOpensThePage()
    {
        string user = ReportWizardDb.Unique("p039tt").Replace(" ", "");
        long id = ReportWizardDb.InsertClerk(user, "TimeTable");
        // Puts the clerk in role 39040 and grants that role UVIEW on the menu named Time Table
        // Report Wizard. The finally block deletes that role's permissions by the same number, so
        // all three places must change together.
        Site.Sql("UPDATE mstUser SET RoleID = 39040 WHERE ID = @id", ("@id", id));
        Site.Sql("INSERT INTO mstRolePermission (RoleID, MenuID, UVIEW) SELECT 39040, ID, TRUE FROM mstMenu WHERE MenuName = 'Time Table Report Wizard'");
        try
        {
            var site = Site.SignIn(user, "p030pw", "RbTimeTable").Get("/elsaTec/TimeTableReportWizard.aspx");
            Assert.DoesNotContain("Permission Denied", site.Html);
            Assert.Contains("value=\"View\"", site.Html);
        }
        finally
        {
            Site.Sql("DELETE FROM mstRolePermission WHERE RoleID = 39040");
            ReportWizardDb.DeleteClerk(id);
        }
    }
}

public class LoginNewTests
{
    [Fact]
    public void SignInOpensTheChosenModulesDashboard()
    {
        // The admin dashboard must link to loginnew before the page is used directly.
        Assert.Contains("elsaTec/loginnew.aspx", Site.SignIn().Html);
        var site = new Site().Get("/elsaTec/loginnew.aspx");
        // Picking RbPayroll at sign-in must open the payroll dashboard.
        site.Set("txtUName", "admin").Set("txtpwd", "admin123").Pick("RbPayroll").Click("btnLogin");
        Assert.Equal("/PayrollDashboard.aspx", site.Location);
    }

    [Fact]
    public void AWrongPasswordIsRefused()
    {
        var site = new Site().Get("/elsaTec/loginnew.aspx");
        site.Set("txtUName", "admin").Set("txtpwd", "not-the-password").Pick("RbSchool").Click("btnLogin");
        // A refused sign-in shows the message and keeps the password field on the page.
        Assert.Contains("Invalid UserName OR Password!", site.Html);
        Assert.Contains("txtpwd", site.Html);
    }
}
