/*
 * Tests the library report wizard through its viewer. Books seeds two classes with one student
 * each, and each student holds an Issued copy lent on 15 June 2025. It also adds one copy left
 * Available. The tests tick one class or pick a status, then check which access numbers reach
 * Lib_ReportViewer.aspx. A rule test signs in as a fixed user that has only the library module
 * permission and expects the wizard to refuse the page. Every seeded row is deleted by ID
 * afterwards.
 */
using System;
using System.Linq;
using Xunit;

namespace Tests;

/// <summary>Test data of the library report wizard's tests (Lib_Reports/BookIssued/Lib_ReportWizard.aspx and its viewer).</summary>
static class LibraryReportWizardDb
{
    public const string FY = "2025-2026";

    /// <summary>
    /// Adds a space and the first eight hex characters of a new GUID, so each run's names and
    /// access numbers are distinct.
    /// </summary>
    public static string Unique(string prefix) => prefix + " " + Guid.NewGuid().ToString("N")[..8];

    /// <summary>Signs in to the library module and opens the report wizard from the dashboard's menu.</summary>
    public static Site OpenWizard()
    {
        var site = Site.SignIn(module: "RbLibrary");
        // Signing in to the library module lands on its dashboard, which must link the wizard
        // before the test opens it.
        Assert.Equal("/LibraryDashboard.aspx", site.Location);
        Assert.Contains("Lib_Reports/BookIssued/Lib_ReportWizard.aspx", site.Html);
        return site.Get("/Lib_Reports/BookIssued/Lib_ReportWizard.aspx");
    }
}

/// <summary>Two students of two classes, each with a book issued on 15 June 2025, and a book on the shelf.</summary>
sealed class Books : IDisposable
{
    public long ClassA, ClassB, Section, StudentA, StudentB, BookA, BookB, BookShelf, IssueA, IssueB;
    public string ClassAName = LibraryReportWizardDb.Unique("P050 Class");
    public string AccessA = LibraryReportWizardDb.Unique("P050A"), AccessB = LibraryReportWizardDb.Unique("P050B"), AccessShelf = LibraryReportWizardDb.Unique("P050S");

    public Books()
    {
        ClassA = Site.Insert("INSERT INTO mstClass (BranchID, Class, OrderID) VALUES (1, @c, 1)", ("@c", ClassAName));
        ClassB = Site.Insert("INSERT INTO mstClass (BranchID, Class, OrderID) VALUES (1, @c, 1)", ("@c", LibraryReportWizardDb.Unique("P050 Class")));
        Section = Site.Insert("INSERT INTO mstMasters (TableName, ShortName, FullName) VALUES ('Section', 'P050', @s)", ("@s", LibraryReportWizardDb.Unique("P050 Sec")));
        StudentA = Site.Insert("INSERT INTO tblAdmission (FY, BranchID, AdmissionNo, StudentName, AdmitClassID, AdmitSectionID) VALUES (@fy, 1, @n, 'P050 Student A', @c, @s)",
            ("@fy", LibraryReportWizardDb.FY), ("@n", LibraryReportWizardDb.Unique("P050")), ("@c", ClassA), ("@s", Section));
        StudentB = Site.Insert("INSERT INTO tblAdmission (FY, BranchID, AdmissionNo, StudentName, AdmitClassID, AdmitSectionID) VALUES (@fy, 1, @n, 'P050 Student B', @c, @s)",
            ("@fy", LibraryReportWizardDb.FY), ("@n", LibraryReportWizardDb.Unique("P050")), ("@c", ClassB), ("@s", Section));
        BookA = Site.Insert("INSERT INTO libMstBook (AccessNO, Status) VALUES (@a, 'Issued')", ("@a", AccessA));
        BookB = Site.Insert("INSERT INTO libMstBook (AccessNO, Status) VALUES (@a, 'Issued')", ("@a", AccessB));
        BookShelf = Site.Insert("INSERT INTO libMstBook (AccessNO, Status) VALUES (@a, 'Available')", ("@a", AccessShelf));
        // Both issues fall on the same day with the same return date, so only the students'
        // classes tell them apart in the report.
        IssueA = Site.Insert("INSERT INTO libTblBookIssue (FY, IssueTo, AdmissionIDEmpID, BookID, IssueDate, ReturnDate) VALUES (@fy, 'Student', @s, @b, '2025-06-15', '2025-06-22')",
            ("@fy", LibraryReportWizardDb.FY), ("@s", StudentA), ("@b", BookA));
        IssueB = Site.Insert("INSERT INTO libTblBookIssue (FY, IssueTo, AdmissionIDEmpID, BookID, IssueDate, ReturnDate) VALUES (@fy, 'Student', @s, @b, '2025-06-15', '2025-06-22')",
            ("@fy", LibraryReportWizardDb.FY), ("@s", StudentB), ("@b", BookB));
    }

    public void Dispose()
    {
        // Issues are deleted before the books they point at, and students before their section and
        // classes.
        Site.Sql("DELETE FROM libTblBookIssue WHERE ID IN (@a, @b)", ("@a", IssueA), ("@b", IssueB));
        Site.Sql("DELETE FROM libMstBook WHERE ID IN (@a, @b, @c)", ("@a", BookA), ("@b", BookB), ("@c", BookShelf));
        Site.Sql("DELETE FROM tblAdmission WHERE ID IN (@a, @b)", ("@a", StudentA), ("@b", StudentB));
        Site.Sql("DELETE FROM mstMasters WHERE ID = @s", ("@s", Section));
        Site.Sql("DELETE FROM mstClass WHERE ID IN (@a, @b)", ("@a", ClassA), ("@b", ClassB));
    }
}

public class LibraryReportWizardTests
{
    [Fact]
    public void BooksIssuedReportListsTheIssuesOfTheCheckedClass()
    {
        using var data = new Books();

        var site = LibraryReportWizardDb.OpenWizard();
        // Ticks the checkbox in the row showing ClassAName. The June range covers both issues, so
        // AccessB's absence can only come from the class filter.
        site.Set("txtFromDate", "01/06/2025").Set("txtToDate", "30/06/2025")
            .Set(Site.FieldInRow(site.Html, "chkChild", data.ClassAName), "on")
            .Click("btnView");

        Assert.Equal("/Lib_Reports/Lib_ReportViewer.aspx", site.Location);
        // RptBookIssuedStud is the report name the viewer is expected to carry for student issues.
        Assert.Contains("RptBookIssuedStud", site.Html);
        Assert.Contains(data.AccessA, site.Html);
        Assert.Contains("P050 Student A", site.Html);
        Assert.DoesNotContain(data.AccessB, site.Html);
    }

    [Fact]
    public void BookListShowsOnlyTheBooksOfTheChosenStatus()
    {
        using var data = new Books();
        // An extra financial year gives the session list a second choice to switch to; it is
        // deleted as soon as that check is done.
        long year = Site.Insert("INSERT INTO mstFinancialYear (FY) VALUES ('1990-1991')");
        try
        {
            // picking another year in the master's list loads the page anew for that year
            var wizard = LibraryReportWizardDb.OpenWizard();
            // Clearing Location first means the assert below passes only if the session event
            // itself brought the browser back to the wizard.
            wizard.Location = "";
            wizard.Set("ddlSession", year.ToString()).Event("ddlSession");
            Assert.Equal("/Lib_Reports/BookIssued/Lib_ReportWizard.aspx", wizard.Location);
        }
        finally
        {
            Site.Sql("DELETE FROM mstFinancialYear WHERE ID = @id", ("@id", year));
        }

        // A fresh wizard is opened because the one above was switched to the added year.
        var site = LibraryReportWizardDb.OpenWizard();
        site.Pick("RbItemList").Event("RbItemList");
        // Only the Available copy may show; AccessA's copy is Issued and must be left out.
        site.Set("ddlStatus", "Available").Click("btnView");

        Assert.Equal("/Lib_Reports/Lib_ReportViewer.aspx", site.Location);
        Assert.Contains(data.AccessShelf, site.Html);
        Assert.DoesNotContain(data.AccessA, site.Html);
    }
}

public class LibraryReportWizardRuleTests
{
    [Fact]
    public void UserWithoutViewRightOnReportsIsRefused()
    {
        // The fixed ID 9050 serves as the user, employee and role ID. Only the user and its
        // library module permission are inserted, and both are deleted in finally.
        Site.Sql("INSERT INTO mstUser (ID, EmpID, UserName, Password, UserType, RoleID, Active) VALUES (9050, 9050, 'p050clerk', 'p050pw', 'User', 9050, TRUE)");
        Site.Sql("INSERT INTO mstModulePermission (UserID, Library) VALUES (9050, TRUE)");
        try
        {
            var site = Site.SignIn("p050clerk", "p050pw", "RbLibrary");
            Assert.Equal("/LibraryDashboard.aspx", site.Location);
            site.Get("/Lib_Reports/BookIssued/Lib_ReportWizard.aspx");
            // Apostrophes become &#39; so the check holds whether or not the page encodes the
            // message's apostrophe.
            Assert.Contains("Permission Denied...You can&#39;t see the Page!", site.Html.Replace("'", "&#39;"));
            // No View button means the wizard's form was not rendered for this user.
            Assert.DoesNotContain("btnView", site.Html);
        }
        finally
        {
            Site.Sql("DELETE FROM mstModulePermission WHERE UserID = 9050");
            Site.Sql("DELETE FROM mstUser WHERE ID = 9050");
        }
    }
}
