/*
 * Drives the library book page as a signed-in library user and checks what it writes to
 * libMstBook. The tests cover adding several copies at once, refusing an access number already in
 * use, and editing a copy's status. Title masters are inserted directly through AddBookDb.Master.
 * Each test deletes its books and masters in a finally block.
 */
using System;
using System.Linq;
using Xunit;

namespace Tests;

/// <summary>Unique names and library masters for the test data of the AddBook tests (Library/AddBook.aspx).</summary>
static class AddBookDb
{
    public static string Unique(string prefix) => prefix + " " + Guid.NewGuid().ToString("N")[..8];

    /// <summary>A library master row (libMstMasters) of the test's own; returns its ID.</summary>
    public static long Master(string table, string name)
    {
        Site.Sql("INSERT INTO libMstMasters (TableName, FullName) VALUES (@t, @n)", ("@t", table), ("@n", name));
        // Reads the row back by name with MAX(ID) because the insert returns no ID. The unique
        // name makes the highest match the row just added.
        return Site.Count("SELECT MAX(ID) FROM libMstMasters WHERE FullName = @n", ("@n", name));
    }
}

public class AddBookTests
{
    [Fact]
    public void NewBookIsSavedAsManyCopiesWithCountingAccessNumbers()
    {
        string title = AddBookDb.Unique("P053 Title");
        // Random.Next excludes its upper bound, so the number lies between 700000001 and
        // 799999998, which leaves room for the second copy at accessNo + 1.
        long accessNo = 700000000 + new Random().Next(1, 99999999);
        long titleId = AddBookDb.Master("Title", title);
        try
        {
            var site = Site.SignIn(module: "RbLibrary").Get("/Library/AddBook.aspx");
            Assert.Contains(title, site.Html);
            // With txtno 2 the page saves two copies. The purchase date 05/06/2025 is read day
            // first, which the check below expects as 2025-06-05.
            site.Click("btnAddNew")
                .Set("DDLTitle", titleId.ToString()).Set("txtAccessNo", accessNo.ToString()).Set("txtno", "2")
                .Set("txtPageno", "120").Set("txtPurchaseRate", "250").Set("txtPurchaseDate", "05/06/2025")
                .Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Contains(title, site.Html);
            // Two copies starting at, e.g., 700000123 should hold access numbers 700000123 and
            // 700000124. Both should be Available with 120 pages.
            Assert.Equal(2, Site.Count("SELECT COUNT(*) FROM libMstBook WHERE BookTitleID = @t AND AccessNO IN (@a, @b) AND Status = 'Available' AND NoOfPages = 120 AND PurchaseDate = '2025-06-05'",
                ("@t", titleId), ("@a", accessNo.ToString()), ("@b", (accessNo + 1).ToString())));
        }
        finally
        {
            Site.Sql("DELETE FROM libMstBook WHERE BookTitleID = @t", ("@t", titleId));
            Site.Sql("DELETE FROM libMstMasters WHERE ID = @t", ("@t", titleId));
        }
    }

    [Fact]
    public void AccessNumberAnotherCopyHasIsRefused()
    {
        string accessNo = AddBookDb.Unique("P053A").Replace(" ", "");
        // A copy with this access number exists before the page tries to save one.
        Site.Sql("INSERT INTO libMstBook (AccessNO, Status, Issuable) VALUES (@a, 'Available', 'Yes')", ("@a", accessNo));
        try
        {
            var site = Site.SignIn(module: "RbLibrary").Get("/Library/AddBook.aspx")
                .Click("btnAddNew")
                .Set("txtAccessNo", accessNo).Set("txtno", "1").Set("txtPageno", "10").Set("txtPurchaseRate", "5")
                .Click("btnSave");
            Assert.Contains("Duplicate Record !!", site.Html);
            // The count stays at one, so the refused save wrote no second row.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM libMstBook WHERE AccessNO = @a", ("@a", accessNo)));
        }
        finally
        {
            Site.Sql("DELETE FROM libMstBook WHERE AccessNO = @a", ("@a", accessNo));
        }
    }

    [Fact]
    public void EditedCopyKeepsItsNewStatusAndShowsUnderThatFilter()
    {
        string title = AddBookDb.Unique("P053 Lost");
        long titleId = AddBookDb.Master("Title", title);
        string accessNo = AddBookDb.Unique("P053E").Replace(" ", "");
        Site.Sql("INSERT INTO libMstBook (AccessNO, BookTitleID, Status, Issuable) VALUES (@a, @t, 'Available', 'Yes')", ("@a", accessNo), ("@t", titleId));
        try
        {
            var site = Site.SignIn(module: "RbLibrary").Get("/Library/AddBook.aspx")
                .Set("txtSearch", accessNo).Click("ImgSearch");
            // After the search narrows the grid to this copy, the edit link loads it into the
            // form. The next line reads the form's access-number field by the end of its posted
            // name.
            site.Event("lnkEdit");
            Assert.Equal(accessNo, site.Fields[site.Fields.Keys.First(k => k.EndsWith("$txtAccessNo"))]);
            site.Set("DDLStatus", "Lost").Set("txtLost", "P053 reader").Click("btnSave");
            Assert.Contains("Record Updated Successfully", site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM libMstBook WHERE AccessNO = @a AND Status = 'Lost' AND LostBy = 'P053 reader'", ("@a", accessNo)));
            // Choosing the Lost filter posts back, and the list should then include the copy.
            site.Pick("rbLost").Event("rbLost");
            Assert.Contains(accessNo, site.Html);
        }
        finally
        {
            Site.Sql("DELETE FROM libMstBook WHERE AccessNO = @a", ("@a", accessNo));
            Site.Sql("DELETE FROM libMstMasters WHERE ID = @t", ("@t", titleId));
        }
    }
}
