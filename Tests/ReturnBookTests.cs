/*
 * Tests the library's return page and the NewF page method. LibraryDb.IssuedBook builds a student,
 * a title, a copy and an issue that is a chosen number of days overdue, and Dispose removes them
 * in reverse, using the IDs it read back. The return test sets a fine charge under a fiscal year
 * of its own, then follows the fine from the amount shown, through the discount, to the return row
 * it saves. The other tests check the menu links, refusal of a discount that is not a number, and
 * the JSON the page method returns.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using Xunit;

namespace Tests;

/// <summary>Test data and database reads of the library tests here and in ReserveBookTests.cs (library: return, reserve, fines).</summary>
static class LibraryDb
{
    /// <summary>
    /// The year every IssuedBook student is admitted in, and the issue's year unless another is
    /// given.
    /// </summary>
    public const string FY = "2025-2026";

    /// <summary>
    /// Appends the first eight lowercase hex digits of a new Guid, with no separator.
    /// </summary>
    public static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N")[..8];

    /// <summary>A student of the year, a titled copy of a book and that copy issued to the student, due back
    /// <paramref name="daysLate"/> days ago (the issue's year <paramref name="issueFY"/>).</summary>
    public sealed class IssuedBook : IDisposable
    {
        /// <summary>
        /// Each value is unique, so every MAX(ID) lookup in the constructor picks this instance's
        /// row.
        /// </summary>
        public string AdmissionNo = Unique("P011A"), Title = Unique("P011 Title "), AccessNo = Unique("P011C");
        public long AdmissionId, TitleId, BookId, IssueId;

        /// <summary>
        /// The issue date is daysLate + 7 days before today and the due date is daysLate days
        /// before today; with daysLate 4, the book was issued 11 days ago and was due 4 days ago.
        /// </summary>
        public IssuedBook(int daysLate, string issueFY = FY)
        {
            Site.Sql("INSERT INTO tblAdmission (FY, AdmissionNo, StudentName, Gender) VALUES (@f, @a, @n, 'Female')",
                ("@f", FY), ("@a", AdmissionNo), ("@n", "Student " + AdmissionNo));
            AdmissionId = Site.Count("SELECT MAX(ID) FROM tblAdmission WHERE AdmissionNo = @a", ("@a", AdmissionNo));
            Site.Sql("INSERT INTO libMstMasters (TableName, FullName) VALUES ('Title', @n)", ("@n", Title));
            TitleId = Site.Count("SELECT MAX(ID) FROM libMstMasters WHERE FullName = @n", ("@n", Title));
            Site.Sql("INSERT INTO libMstBook (AccessNO, BarCodeNo, BookTitleID, Status, Issuable) VALUES (@a, @a, @t, 'Issued', 'Yes')",
                ("@a", AccessNo), ("@t", TitleId));
            BookId = Site.Count("SELECT MAX(ID) FROM libMstBook WHERE AccessNO = @a", ("@a", AccessNo));
            Site.Sql("INSERT INTO libTblBookIssue (FY, IssueTo, AdmissionIDEmpID, BookID, IssueDate, ReturnDate, IssueStatus) " +
                     "VALUES (@f, 'Student', @s, @b, CURDATE() - INTERVAL (@d + 7) DAY, CURDATE() - INTERVAL @d DAY, 'Issued')",
                ("@f", issueFY), ("@s", AdmissionId), ("@b", BookId), ("@d", daysLate));
            IssueId = Site.Count("SELECT MAX(ID) FROM libTblBookIssue WHERE BookID = @b", ("@b", BookId));
        }

        /// <summary>
        /// Return, reserve and issue rows go before the book, and the book before its title and
        /// student.
        /// </summary>
        public void Dispose()
        {
            Site.Sql("DELETE FROM libTblBookReturn WHERE BookIssueID = @i", ("@i", IssueId));
            Site.Sql("DELETE FROM libTblBookReserve WHERE BookID = @b", ("@b", BookId));
            Site.Sql("DELETE FROM libTblBookIssue WHERE BookID = @b", ("@b", BookId));
            Site.Sql("DELETE FROM libMstBook WHERE ID = @b", ("@b", BookId));
            Site.Sql("DELETE FROM libMstMasters WHERE ID = @t", ("@t", TitleId));
            Site.Sql("DELETE FROM tblAdmission WHERE ID = @s", ("@s", AdmissionId));
        }
    }
}

public class ReturnBookTests
{
    [Fact]
    public void ReturnPageOpensFromTheLibraryMenu()
    {
        // Signing in under the library module must show links to both library pages.
        var site = Site.SignIn(module: "RbLibrary");
        Assert.Contains("Library/ReturnBook.aspx", site.Html);
        Assert.Contains("Library/NewF.aspx", site.Html);
        site.Get("/Library/ReturnBook.aspx");
        Assert.Equal(System.Net.HttpStatusCode.OK, site.Status);
        Assert.Contains("grdRetrunBookStudent", site.Html);
    }

    [Fact]
    public void ReturningAnIssuedBookWithADiscountRecordsTheReturnAndItsFine()
    {
        // A fiscal year of the test's own keeps its fine charge apart from any others, and lets
        // finally delete it by FY alone.
        string fy = LibraryDb.Unique("P011FY");
        using var book = new LibraryDb.IssuedBook(daysLate: 4, issueFY: fy);
        // The charge is 3 per late day for students.
        Site.Sql("INSERT INTO libMstFineCharge (FY, ForWhom, Days, LateFinePerDay) VALUES (@f, 'Student', 7, 3)", ("@f", fy));
        try
        {
            var site = Site.SignIn(module: "RbLibrary").Get("/Library/ReturnBook.aspx")
                .Set("txtSearch", book.AdmissionNo).Click("ImgSearch");
            Assert.Contains(book.AccessNo, site.Html);
            site.Click("imgReturnStudent");
            Assert.Contains("Student " + book.AdmissionNo, site.Html);
            // Four days late at 3 per day gives a fine of 12.
            Assert.Equal("12", site.Fields[site.Fields.Keys.First(k => k.EndsWith("$txtFine"))]);
            site.Set("txtDiscount", "2").Event("txtDiscount");
            // A discount of 2 leaves 12 − 2 = 10 to pay.
            Assert.Equal("10", site.Fields[site.Fields.Keys.First(k => k.EndsWith("$txtPaidFine"))]);
            site.Set("ddlBookStatus", "Available").Set("txtDiscountReason", "first delay").Click("btnSubmit");
            Assert.Contains("Book Returned..!!", site.Html);
            Assert.Equal("Return", Site.Scalar("SELECT IssueStatus FROM libTblBookIssue WHERE ID = @i", ("@i", book.IssueId)));
            Assert.Equal("Available", Site.Scalar("SELECT Status FROM libMstBook WHERE ID = @b", ("@b", book.BookId)));
            // The whole fine minus the discount is paid, so nothing is left due and nothing is
            // paid in advance.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM libTblBookReturn WHERE BookIssueID = @i AND Fine = 12 AND Discount = 2 " +
                "AND PaidFine = 10 AND DueFine = 0 AND AdvanceFine = 0 AND DiscountReason = 'first delay' AND AdmissionNo = @a",
                ("@i", book.IssueId), ("@a", book.AdmissionNo)));
            // Once returned, the copy must no longer be listed for the student.
            Assert.DoesNotContain(book.AccessNo, site.Get("/Library/ReturnBook.aspx").Set("txtSearch", book.AdmissionNo).Click("ImgSearch").Html);
        }
        finally
        {
            Site.Sql("DELETE FROM libMstFineCharge WHERE FY = @f", ("@f", fy));
        }
    }

    [Fact]
    public void DiscountThatIsNotANumberIsRefused()
    {
        // The book is due today, so there is no fine and the paid fine stays 0.
        using var book = new LibraryDb.IssuedBook(daysLate: 0);
        var site = Site.SignIn(module: "RbLibrary").Get("/Library/ReturnBook.aspx")
            .Set("txtSearch", book.AdmissionNo).Click("ImgSearch").Click("imgReturnStudent");
        site.Set("txtDiscount", "two").Event("txtDiscount");
        // The parse error text must appear in the page, and nothing is returned or saved.
        Assert.Contains("Input string was not in a correct format", site.Html);
        Assert.Equal("0", site.Fields[site.Fields.Keys.First(k => k.EndsWith("$txtPaidFine"))]);
        Assert.Equal("Issued", Site.Scalar("SELECT IssueStatus FROM libTblBookIssue WHERE ID = @i", ("@i", book.IssueId)));
        Assert.Equal(0, Site.Count("SELECT COUNT(*) FROM libTblBookReturn WHERE BookIssueID = @i", ("@i", book.IssueId)));
    }
}

public class NewFTests
{
    [Fact]
    public void PageMethodListsTheBookTitles()
    {
        string title = LibraryDb.Unique("P011 NewF ");
        Site.Sql("INSERT INTO libMstMasters (TableName, FullName) VALUES ('Title', @n)", ("@n", title));
        try
        {
            var page = Site.SignIn(module: "RbLibrary").Get("/Library/NewF.aspx");
            Assert.Contains("DDLTitle", page.Html);
            using var http = Site.Client();
            // Posts an empty JSON object to the page method that fills the title dropdown.
            var answer = http.PostAsync("/Library/NewF.aspx/BindDatatoDropdown",
                new StringContent("{}", Encoding.UTF8, "application/json")).Result;
            string json = answer.Content.ReadAsStringAsync().Result;
            // The response body is passed as the failure message, so a failing test shows what the
            // server returned.
            Assert.True(answer.IsSuccessStatusCode, json);
            Assert.Contains("\"FullName\":\"" + title + "\"", json);
        }
        finally
        {
            // Only this test's title is deleted, matched by its unique full name.
            Site.Sql("DELETE FROM libMstMasters WHERE TableName = 'Title' AND FullName = @n", ("@n", title));
        }
    }
}
