using System;
using System.Linq;
using System.Text.RegularExpressions;
using MySqlConnector;
using Xunit;

namespace Tests;

/// <summary>Test data of 050_part's tests (Lib_Reports/BookIssued/Lib_ReportWizard.aspx and its viewer).</summary>
static class Part050Db
{
    public const string FY = "2025-2026";

    public static long Insert(string sql, params (string, object)[] values)
    {
        using var con = new MySqlConnection($"Server=127.0.0.1;Port={Environment.GetEnvironmentVariable("DB_PORT") ?? "13306"};Database=dbo;User ID=sms;Password=sms");
        con.Open();
        using var cmd = new MySqlCommand(sql + "; SELECT LAST_INSERT_ID()", con);
        foreach (var (name, value) in values) cmd.Parameters.AddWithValue(name, value);
        return Convert.ToInt64(cmd.ExecuteScalar());
    }

    public static string Unique(string prefix) => prefix + " " + Guid.NewGuid().ToString("N")[..8];

    /// <summary>The form name of the check box in the grid row that shows the given text.</summary>
    public static string RowCheckBox(string html, string box, string text)
    {
        var row = Regex.Matches(html, @"<tr\b.*?</tr>", RegexOptions.Singleline | RegexOptions.IgnoreCase).Select(m => m.Value)
            .First(r => r.Contains(text));
        return Regex.Match(row, "name=\"([^\"]*\\$" + box + ")\"").Groups[1].Value;
    }

    /// <summary>Signs in to the library module and opens the report wizard from the dashboard's menu.</summary>
    public static Site OpenWizard()
    {
        var site = Site.SignIn(module: "RbLibrary");
        Assert.Equal("/LibraryDashboard.aspx", site.Location);
        Assert.Contains("Lib_Reports/BookIssued/Lib_ReportWizard.aspx", site.Html);
        return site.Get("/Lib_Reports/BookIssued/Lib_ReportWizard.aspx");
    }
}

/// <summary>Two students of two classes, each with a book issued on 15 June 2025, and a book on the shelf.</summary>
sealed class Part050Books : IDisposable
{
    public long ClassA, ClassB, Section, StudentA, StudentB, BookA, BookB, BookShelf, IssueA, IssueB;
    public string ClassAName = Part050Db.Unique("P050 Class");
    public string AccessA = Part050Db.Unique("P050A"), AccessB = Part050Db.Unique("P050B"), AccessShelf = Part050Db.Unique("P050S");

    public Part050Books()
    {
        ClassA = Part050Db.Insert("INSERT INTO mstClass (BranchID, Class, OrderID) VALUES (1, @c, 1)", ("@c", ClassAName));
        ClassB = Part050Db.Insert("INSERT INTO mstClass (BranchID, Class, OrderID) VALUES (1, @c, 1)", ("@c", Part050Db.Unique("P050 Class")));
        Section = Part050Db.Insert("INSERT INTO mstMasters (TableName, ShortName, FullName) VALUES ('Section', 'P050', @s)", ("@s", Part050Db.Unique("P050 Sec")));
        StudentA = Part050Db.Insert("INSERT INTO tblAdmission (FY, BranchID, AdmissionNo, StudentName, AdmitClassID, AdmitSectionID) VALUES (@fy, 1, @n, 'P050 Student A', @c, @s)",
            ("@fy", Part050Db.FY), ("@n", Part050Db.Unique("P050")), ("@c", ClassA), ("@s", Section));
        StudentB = Part050Db.Insert("INSERT INTO tblAdmission (FY, BranchID, AdmissionNo, StudentName, AdmitClassID, AdmitSectionID) VALUES (@fy, 1, @n, 'P050 Student B', @c, @s)",
            ("@fy", Part050Db.FY), ("@n", Part050Db.Unique("P050")), ("@c", ClassB), ("@s", Section));
        BookA = Part050Db.Insert("INSERT INTO libMstBook (AccessNO, Status) VALUES (@a, 'Issued')", ("@a", AccessA));
        BookB = Part050Db.Insert("INSERT INTO libMstBook (AccessNO, Status) VALUES (@a, 'Issued')", ("@a", AccessB));
        BookShelf = Part050Db.Insert("INSERT INTO libMstBook (AccessNO, Status) VALUES (@a, 'Available')", ("@a", AccessShelf));
        IssueA = Part050Db.Insert("INSERT INTO libTblBookIssue (FY, IssueTo, AdmissionIDEmpID, BookID, IssueDate, ReturnDate) VALUES (@fy, 'Student', @s, @b, '2025-06-15', '2025-06-22')",
            ("@fy", Part050Db.FY), ("@s", StudentA), ("@b", BookA));
        IssueB = Part050Db.Insert("INSERT INTO libTblBookIssue (FY, IssueTo, AdmissionIDEmpID, BookID, IssueDate, ReturnDate) VALUES (@fy, 'Student', @s, @b, '2025-06-15', '2025-06-22')",
            ("@fy", Part050Db.FY), ("@s", StudentB), ("@b", BookB));
    }

    public void Dispose()
    {
        Site.Sql("DELETE FROM libTblBookIssue WHERE ID IN (@a, @b)", ("@a", IssueA), ("@b", IssueB));
        Site.Sql("DELETE FROM libMstBook WHERE ID IN (@a, @b, @c)", ("@a", BookA), ("@b", BookB), ("@c", BookShelf));
        Site.Sql("DELETE FROM tblAdmission WHERE ID IN (@a, @b)", ("@a", StudentA), ("@b", StudentB));
        Site.Sql("DELETE FROM mstMasters WHERE ID = @s", ("@s", Section));
        Site.Sql("DELETE FROM mstClass WHERE ID IN (@a, @b)", ("@a", ClassA), ("@b", ClassB));
    }
}

public class Part050LibraryReportWizardTests
{
    [Fact]
    public void BooksIssuedReportListsTheIssuesOfTheCheckedClass()
    {
        using var data = new Part050Books();

        var site = Part050Db.OpenWizard();
        site.Set("txtFromDate", "01/06/2025").Set("txtToDate", "30/06/2025")
            .Set(Part050Db.RowCheckBox(site.Html, "chkChild", data.ClassAName), "on")
            .Click("btnView");

        Assert.Equal("/Lib_Reports/Lib_ReportViewer.aspx", site.Location);
        Assert.Contains("RptBookIssuedStud", site.Html);
        Assert.Contains(data.AccessA, site.Html);
        Assert.Contains("P050 Student A", site.Html);
        Assert.DoesNotContain(data.AccessB, site.Html);
    }

    [Fact]
    public void BookListShowsOnlyTheBooksOfTheChosenStatus()
    {
        using var data = new Part050Books();

        var site = Part050Db.OpenWizard();
        site.Pick("RbItemList").Event("RbItemList");
        site.Set("ddlStatus", "Available").Click("btnView");

        Assert.Equal("/Lib_Reports/Lib_ReportViewer.aspx", site.Location);
        Assert.Contains(data.AccessShelf, site.Html);
        Assert.DoesNotContain(data.AccessA, site.Html);
    }
}

public class Part050LibraryReportWizardRuleTests
{
    [Fact]
    public void UserWithoutViewRightOnReportsIsRefused()
    {
        Site.Sql("INSERT INTO mstUser (ID, EmpID, UserName, Password, UserType, RoleID, Active) VALUES (9050, 9050, 'p050clerk', 'p050pw', 'User', 9050, TRUE)");
        Site.Sql("INSERT INTO mstModulePermission (UserID, Library) VALUES (9050, TRUE)");
        try
        {
            var site = Site.SignIn("p050clerk", "p050pw", "RbLibrary");
            Assert.Equal("/LibraryDashboard.aspx", site.Location);
            site.Get("/Lib_Reports/BookIssued/Lib_ReportWizard.aspx");
            Assert.Contains("Permission Denied...You can&#39;t see the Page!", site.Html.Replace("'", "&#39;"));
            Assert.DoesNotContain("btnView", site.Html);
        }
        finally
        {
            Site.Sql("DELETE FROM mstModulePermission WHERE UserID = 9050");
            Site.Sql("DELETE FROM mstUser WHERE ID = 9050");
        }
    }
}
