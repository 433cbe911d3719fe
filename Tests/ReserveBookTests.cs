/*
 * Drives the library's reserve book, due and advance fine, and masters pages through a signed-in
 * session, then checks both the rendered HTML and the database rows each action leaves. Each test
 * seeds its own issued books or master names, works the page through field sets, clicks and
 * postback events, and counts matching rows with SQL. Issued books are disposed and master names
 * are deleted by the unique name the test made, so a run never depends on rows left by another.
 */
using System;
using System.Linq;
using Xunit;

namespace Tests;

public class ReserveBookTests
{
    [Fact]
    public void ReservePageOpensFromTheLibraryMenu()
    {
        // The module name picks which menu the signed-in page renders; every link in the list
        // below must appear in it.
        var site = Site.SignIn(module: "RbLibrary");
        foreach (var page in new[] { "Library/ReserveBook.aspx", "Library/DueAdvanceFine.aspx", "Library/MastersNew.aspx?value=Title" })
        {
            Assert.Contains(page, site.Html);
            // Each page is fetched from a fresh sign-in, so the status check for one page never
            // follows navigation done for another.
            Assert.Equal(System.Net.HttpStatusCode.OK, Site.SignIn(module: "RbLibrary").Get("/" + page).Status);
        }
    }

    [Fact]
    public void BookIsReservedTillTheDateGiven()
    {
        using var book = new LibraryDb.IssuedBook(daysLate: 0);
        // The date is typed in day/month/year form, and the SQL check below expects today plus ten
        // days to be stored, so the two offsets must stay equal.
        string till = DateTime.Today.AddDays(10).ToString("dd/MM/yyyy");
        var site = Site.SignIn(module: "RbLibrary").Get("/Library/ReserveBook.aspx")
            .Set("txtSearch", book.Title).Click("ImgSearch");
        // The title search must list the book's access number before the reserve link can be used.
        Assert.Contains(book.AccessNo, site.Html);
        // Choosing the book posts back and copies its ID into a field whose full form name carries
        // container prefixes, so the lookup below matches only the name's suffix.
        site.Event("lnkReserve");
        Assert.Equal(book.BookId.ToString(), site.Fields[site.Fields.Keys.First(k => k.EndsWith("$txtID"))]);
        site.Set("txtAvailableDate", till).Set("txtRemarks1", "for the science teacher").Click("btnSave");
        Assert.Contains("Record Saved Successfully", site.Html);
        // Exactly one reservation with Cancel false, the given date and the given remark must
        // exist for the book.
        Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM libTblBookReserve WHERE BookID = @b AND Cancel = FALSE " +
            "AND AvailableDate = CURDATE() + INTERVAL 10 DAY AND Remarks = 'for the science teacher'", ("@b", book.BookId)));
        Assert.Contains(till, site.Html);
    }

    [Fact]
    public void BookReservedAlreadyIsNotReservedAgain()
    {
        using var book = new LibraryDb.IssuedBook(daysLate: 0);
        // Seeds an active reservation three days out, so the later request for five days out meets
        // one already held.
        Site.Sql("INSERT INTO libTblBookReserve (BookID, AvailableDate, Remarks, Cancel) VALUES (@b, CURDATE() + INTERVAL 3 DAY, 'held', FALSE)",
            ("@b", book.BookId));
        var site = Site.SignIn(module: "RbLibrary").Get("/Library/ReserveBook.aspx")
            .Set("txtSearch", book.Title).Click("ImgSearch").Event("lnkReserve")
            .Set("txtAvailableDate", DateTime.Today.AddDays(5).ToString("dd/MM/yyyy")).Click("btnSave");
        Assert.Contains("Book Already Reserved !!", site.Html);
        // Counting with no Cancel filter shows that no second row of any kind was written.
        Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM libTblBookReserve WHERE BookID = @b", ("@b", book.BookId)));
    }
}

public class DueAdvanceFineTests
{
    /// <summary>
    /// Marks the book's issue as returned today and adds a matching return row whose fine columns
    /// come from the two arguments, then yields that row's ID. Fine is due plus 5 and PaidFine is 5
    /// plus advance; for due 30 and advance 0 it stores Fine 35, PaidFine 5, DueFine 30,
    /// AdvanceFine 0. The ID is read back as the largest one for the issue, through the count
    /// helper used as a scalar query.
    /// </summary>
    static long Returned(LibraryDb.IssuedBook book, int due, int advance)
    {
        Site.Sql("UPDATE libTblBookIssue SET IssueStatus = 'Return', BookReturnDate = CURDATE() WHERE ID = @i", ("@i", book.IssueId));
        Site.Sql("INSERT INTO libTblBookReturn (FY, BookIssueID, AdmissionNo, AccessNo, BookReturnDate, Fine, PaidFine, DueFine, AdvanceFine) " +
                 "VALUES (@f, @i, @a, @c, CURDATE(), @fine, @paid, @due, @adv)",
            ("@f", LibraryDb.FY), ("@i", book.IssueId), ("@a", book.AdmissionNo), ("@c", book.AccessNo),
            ("@fine", due + 5), ("@paid", 5 + advance), ("@due", due), ("@adv", advance));
        return Site.Count("SELECT MAX(ID) FROM libTblBookReturn WHERE BookIssueID = @i", ("@i", book.IssueId));
    }

    [Fact]
    public void PartOfADueFineIsReceived()
    {
        using var book = new LibraryDb.IssuedBook(daysLate: 0);
        // Starts from a due fine of 30 with 5 already recorded as paid.
        long id = Returned(book, due: 30, advance: 0);
        var site = Site.SignIn(module: "RbLibrary").Get("/Library/DueAdvanceFine.aspx")
            .Set("txtSearch", book.AdmissionNo).Click("ImgSearch");
        Assert.Contains(book.Title, site.Html);
        site.Click("imgEditDue");
        Assert.Equal("30", site.Fields[site.Fields.Keys.First(k => k.EndsWith("$txtLibDueFine"))]);
        // Paying 10 of the 30 leaves 20, so the row must then hold DueFine 20 and PaidFine 5 + 10
        // = 15.
        site.Set("txtPaidFine", "10").Set("txtFinallibFine", "20").Click("btnSave");
        Assert.Contains("Due Fine Recieved!!", site.Html);
        Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM libTblBookReturn WHERE ID = @r AND DueFine = 20 AND PaidFine = 15", ("@r", id)));
    }

    [Fact]
    public void SavingWithoutPickingAFineChangesNothing()
    {
        using var book = new LibraryDb.IssuedBook(daysLate: 0);
        long id = Returned(book, due: 0, advance: 8);
        // No search is made and no fine row is picked before saving, so neither payment message
        // may appear and the advance of 8 must stay as seeded.
        var site = Site.SignIn(module: "RbLibrary").Get("/Library/DueAdvanceFine.aspx")
            .Set("txtFinallibFine", "0").Click("btnSave");
        Assert.DoesNotContain("Paid Successfully", site.Html);
        Assert.DoesNotContain("Due Fine Recieved", site.Html);
        Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM libTblBookReturn WHERE ID = @r AND AdvanceFine = 8", ("@r", id)));
    }

    [Fact]
    public void NextShowsTheSecondPageOfAdvanceFines()
    {
        // All eleven books are created before the try, so the finally can dispose every one of
        // them.
        var books = Enumerable.Range(0, 11).Select(_ => new LibraryDb.IssuedBook(daysLate: 0)).ToList();
        try
        {
            foreach (var book in books) Returned(book, due: 0, advance: 4);
            var site = Site.SignIn(module: "RbLibrary").Get("/Library/DueAdvanceFine.aspx")
                .Pick("rbAdvanceFine").Event("rbAdvanceFine").Set("txtSearch", "P011 Title").Click("ImgSearch");
            // The check relies on the first created book being listed after the others and on a
            // page holding fewer than eleven rows, so that book shows up only after Next.
            Assert.DoesNotContain(books[0].Title, site.Html);
            site.Click("btnNext");
            Assert.Contains(books[0].Title, site.Html);
        }
        finally { books.ForEach(b => b.Dispose()); }
    }

    [Fact]
    public void NextReachesTheThirdPageOfTwentyOneFines()
    {
        var books = Enumerable.Range(0, 21).Select(_ => new LibraryDb.IssuedBook(daysLate: 0)).ToList();
        try
        {
            foreach (var book in books) Returned(book, due: 6, advance: 0);
            var site = Site.SignIn(module: "RbLibrary").Get("/Library/DueAdvanceFine.aspx")
                .Set("txtSearch", "P011 Title").Click("ImgSearch").Click("btnNext");
            Assert.DoesNotContain(books[0].Title, site.Html);
            site.Click("btnNext");
            Assert.Contains(books[0].Title, site.Html);
        }
        finally { books.ForEach(b => b.Dispose()); }
    }

    [Fact]
    public void AdvanceFinesOpenAtTheirFirstPage()
    {
        var books = Enumerable.Range(0, 12).Select(_ => new LibraryDb.IssuedBook(daysLate: 0)).ToList();
        try
        {
            // Eleven due fines spread over more than one page, while the single advance fine fits
            // on one.
            foreach (var book in books.Take(11)) Returned(book, due: 6, advance: 0);
            Returned(books[11], due: 0, advance: 4);
            var site = Site.SignIn(module: "RbLibrary").Get("/Library/DueAdvanceFine.aspx")
                .Set("txtSearch", "P011 Title").Click("ImgSearch").Click("btnNext");
            Assert.Contains(books[0].Title, site.Html);
            // Switching to advance fines after paging the due list must open the new list at its
            // first page; left on the second page it would show nothing, since only one advance
            // fine exists.
            site.Pick("rbAdvanceFine").Event("rbAdvanceFine");
            Assert.Contains(books[11].Title, site.Html);
        }
        finally { books.ForEach(b => b.Dispose()); }
    }
}

public class LibraryMastersTests
{
    [Fact]
    public void AuthorIsAddedToTheLibraryMasters()
    {
        // The unique suffix keeps the name apart from other runs, so the exact-name count and the
        // cleanup delete touch only the row made here.
        string name = LibraryDb.Unique("P018 Author ");
        try
        {
            var site = Site.SignIn(module: "RbLibrary").Get("/Library/MastersNew.aspx?value=Author")
                .Set("txtFullName", name).Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM libMstMasters WHERE TableName = 'Author' AND FullName = @n", ("@n", name)));
            Assert.Contains(name, site.Set("txtSearch", name).Click("ImgSearch").Html);
        }
        finally
        {
            Site.Sql("DELETE FROM libMstMasters WHERE FullName = @n", ("@n", name));
        }
    }

    [Fact]
    public void NameTheKindHoldsAlreadyIsRefused()
    {
        string name = LibraryDb.Unique("P018 Rack ");
        // Seeds the same name under the Rack kind, so saving it again from the page must be
        // refused.
        Site.Sql("INSERT INTO libMstMasters (TableName, FullName) VALUES ('Rack', @n)", ("@n", name));
        try
        {
            var site = Site.SignIn(module: "RbLibrary").Get("/Library/MastersNew.aspx?value=Rack")
                .Set("txtFullName", name).Click("btnSave");
            Assert.Contains("Duplicate Record !!", site.Html);
            // Counting by name alone, across every kind, shows that no row was added under any
            // table name.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM libMstMasters WHERE FullName = @n", ("@n", name)));
        }
        finally
        {
            Site.Sql("DELETE FROM libMstMasters WHERE FullName = @n", ("@n", name));
        }
    }
}
