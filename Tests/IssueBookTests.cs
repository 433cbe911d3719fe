/*
 * Tests the library's book-issue page. Reader makes a 2025-2026 student, a title and one issuable
 * copy in a chosen status. OpenIssue signs in to the library module and finds both the student and
 * the copy on the issue form. Issuing starts with btnSaverecord, which adds the book to a pending
 * list and fills the return date from the year's lending days in libMstFineCharge. btnSave then
 * records the issue and marks the copy Issued. Fine-charge rows are added per test and removed by
 * ID afterwards.
 */
using System;
using System.Linq;
using Xunit;

namespace Tests;

/// <summary>Unique names for the test data of the book-issue page's tests.</summary>
static class IssueBookDb
{
    /// <summary>
    /// No space is added, so "P039ADM" becomes, for example, "P039ADM1a2b3c4d"; the title prefix
    /// carries its own trailing space.
    /// </summary>
    public static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N")[..8];
}

/// <summary>A student of the session year and one copy of a book, made for one test and removed after it.</summary>
sealed class Reader : IDisposable
{
    public readonly string AdmissionNo = IssueBookDb.Unique("P039ADM"), AccessNo = IssueBookDb.Unique("P039ACC"), Title = IssueBookDb.Unique("P039 Title ");
    public readonly long StudentId, BookId, TitleId;

    public Reader(string bookStatus)
    {
        Site.Sql("INSERT INTO tblAdmission (FY, AdmissionNo, StudentName, Gender) VALUES ('2025-2026', @a, 'P039 Student', 'Female')", ("@a", AdmissionNo));
        // The ID is read back through the unique admission number; the title and book IDs are
        // found the same way.
        StudentId = Site.Count("SELECT ID FROM tblAdmission WHERE AdmissionNo = @a", ("@a", AdmissionNo));
        Site.Sql("INSERT INTO libMstMasters (TableName, FullName) VALUES ('Title', @t)", ("@t", Title));
        TitleId = Site.Count("SELECT ID FROM libMstMasters WHERE FullName = @t", ("@t", Title));
        // bookStatus decides whether the copy can be picked: "Available" for issuing, "Issued" for
        // the refusal test.
        Site.Sql("INSERT INTO libMstBook (AccessNO, BookTitleID, Status, Issuable) VALUES (@a, @t, @s, 'Yes')", ("@a", AccessNo), ("@t", TitleId), ("@s", bookStatus));
        BookId = Site.Count("SELECT ID FROM libMstBook WHERE AccessNO = @a", ("@a", AccessNo));
    }

    /// <summary>Opens the issue popup, finds the student and the book.</summary>
    public Site OpenIssue()
    {
        return Site.SignIn(module: "RbLibrary").Get("/Library/IssueBook.aspx")
            .Click("btnAddNew")
            .Set("txtAdmissionIDEmpID", AdmissionNo).Click("imgbtnSearchS")
            .Set("txtAccesnNo", AccessNo).Click("ImgbtnSearchBook");
    }

    public void Dispose()
    {
        // Issue list and issue rows point at the book, so they are deleted before it; the title
        // and the student follow.
        Site.Sql("DELETE FROM libTblBookIssueList WHERE BookID = @b", ("@b", BookId));
        Site.Sql("DELETE FROM libTblBookIssue WHERE BookID = @b", ("@b", BookId));
        Site.Sql("DELETE FROM libMstBook WHERE ID = @b", ("@b", BookId));
        Site.Sql("DELETE FROM libMstMasters WHERE ID = @t", ("@t", TitleId));
        Site.Sql("DELETE FROM tblAdmission WHERE ID = @s", ("@s", StudentId));
    }
}

public class IssueBookTests
{
    [Fact]
    public void PickedBookIsIssuedToTheStudentDueAfterTheYearsLendingDays()
    {
        using var reader = new Reader("Available");
        // The highest fine-charge ID before the insert; the finally block deletes only the rows
        // above it.
        long before = Site.Count("SELECT COALESCE(MAX(ID), 0) FROM libMstFineCharge");
        Site.Sql("INSERT INTO libMstFineCharge (FY, ForWhom, Days, LateFinePerDay) VALUES ('2025-2026', 'Student', 7, 1)");
        try
        {
            var site = reader.OpenIssue();
            Assert.Contains("P039 Student", site.Html);
            Assert.Contains(reader.Title, site.Html);
            // The return date is blanked so the page has to work it out: issue date 01/07/2025
            // plus the student's 7 days gives 08/07/2025.
            site.Set("txtIssueDate", "01/07/2025").Set("txtReturnDate", "").Click("btnSaverecord");
            Assert.Equal("08/07/2025", site.Fields[site.Fields.Keys.First(k => k.EndsWith("$txtReturnDate"))]);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM libTblBookIssueList WHERE BookID = @b AND AdmissionIDEmpID = @s AND IssueFor = 'S'", ("@b", reader.BookId), ("@s", reader.StudentId)));
            // Only after btnSave does the issue reach libTblBookIssue with both dates, and only
            // then does the copy turn Issued.
            site.Click("btnSave");
            Assert.Contains("Book Issued !!", site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM libTblBookIssue WHERE BookID = @b AND AdmissionIDEmpID = @s AND IssueTo = 'Student' AND IssueStatus = 'Issued' AND IssueDate = '2025-07-01' AND ReturnDate = '2025-07-08'",
                ("@b", reader.BookId), ("@s", reader.StudentId)));
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM libMstBook WHERE ID = @b AND Status = 'Issued'", ("@b", reader.BookId)));
            Assert.Contains(reader.AdmissionNo, site.Html);
        }
        finally
        {
            Site.Sql("DELETE FROM libMstFineCharge WHERE ID > @b", ("@b", before));
        }
    }

    [Fact]
    public void IssueDateForStaffGivesTheStaffLendingDays()
    {
        long before = Site.Count("SELECT COALESCE(MAX(ID), 0) FROM libMstFineCharge");
        Site.Sql("INSERT INTO libMstFineCharge (FY, ForWhom, Days, LateFinePerDay) VALUES ('2025-2026', 'Student', 7, 1), ('2025-2026', 'Employee', 30, 1)");
        try
        {
            var site = Site.SignIn(module: "RbLibrary").Get("/Library/IssueBook.aspx").Click("btnAddNew");
            // Switching to employees is posted back before the date, so the date event uses the
            // employee rule: 01/07/2025 plus 30 days is 31/07/2025.
            site.Pick("RbEmployee").Event("RbEmployee");
            site.Set("txtIssueDate", "01/07/2025").Event("txtIssueDate");
            Assert.Equal("31/07/2025", site.Fields[site.Fields.Keys.First(k => k.EndsWith("$txtReturnDate"))]);
        }
        finally
        {
            Site.Sql("DELETE FROM libMstFineCharge WHERE ID > @b", ("@b", before));
        }
    }

    [Fact]
    public void BookAlreadyOutCannotBePicked()
    {
        using var reader = new Reader("Issued");
        // The copy is already Issued, so picking it is refused, and neither the pending list nor
        // the issue table gets a row.
        var site = reader.OpenIssue().Click("btnSaverecord");
        Assert.Contains("This Book is Already Issued.!Try Another..!", site.Html);
        Assert.Equal(0, Site.Count("SELECT COUNT(*) FROM libTblBookIssueList WHERE BookID = @b", ("@b", reader.BookId)));
        Assert.Equal(0, Site.Count("SELECT COUNT(*) FROM libTblBookIssue WHERE BookID = @b", ("@b", reader.BookId)));
    }
}
