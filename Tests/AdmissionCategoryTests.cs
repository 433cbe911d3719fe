/*
 * Tests the admission category master page: saving, opening for edit, deleting, refusing to delete
 * a category that a student row points at, and refusing a blank page number. AdmissionCategoryDb
 * inserts rows straight into mstMasters under the AdmissionCategory table name and removes them by
 * name. It stores its second argument in FY and its third in FYID.
 */
using System;
using System.Linq;
using Xunit;

namespace Tests;

/// <summary>Database reads of the admission-category tests.</summary>
static class AdmissionCategoryDb
{
    public static string Unique(string prefix) => prefix + " " + Guid.NewGuid().ToString("N")[..8];

    public static long AddCategory(string name, string needed, int validity)
    {
        Site.Sql("INSERT INTO mstMasters (TableName, ShortName, FullName, FY, FYID) VALUES ('AdmissionCategory', 'P059', @n, @f, @v)",
            ("@n", name), ("@f", needed), ("@v", validity));
        // The ID comes back through Site.Count. The unique name means the query matches only the
        // row just inserted.
        return Site.Count("SELECT ID FROM mstMasters WHERE TableName = 'AdmissionCategory' AND FullName = @n", ("@n", name));
    }

    public static void DropCategory(string name) =>
        Site.Sql("DELETE FROM mstMasters WHERE TableName = 'AdmissionCategory' AND FullName = @n", ("@n", name));

    /// <summary>Signs in and opens the page with the grid searched for the name.</summary>
    public static Site Open(string name) =>
        Site.SignIn().Get("/Masters/AdmissionCategory.aspx").Set("txtSearchDate", name).Click("imgbtnSearch");
}

public class AdmissionCategoryTests
{
    [Fact]
    public void CategoryNeedingACertificateSavesWithItsValidity()
    {
        string name = AdmissionCategoryDb.Unique("P059 Category");
        try
        {
            var site = Site.SignIn().Get("/Masters/AdmissionCategory.aspx");
            Assert.Contains("btnAddnew", site.Html);
            // Choosing 1 in ddlFY posts back, and the page should then render ddlFYID. The next
            // assertion checks for it before a value is picked.
            site.Click("btnAddnew").Set("txtShortName", "RTE").Set("txtFullName", name).Set("ddlFY", "1").Event("ddlFY");
            Assert.Contains("ddlFYID", site.Html);
            site.Set("ddlFYID", "12").Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            // The row must carry the short code RTE, FY '1' and FYID 12 from the two dropdowns.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstMasters WHERE TableName = 'AdmissionCategory' AND FullName = @n AND ShortName = 'RTE' AND FY = '1' AND FYID = 12",
                ("@n", name)));
            Assert.Contains(name, AdmissionCategoryDb.Open(name).Html);
        }
        finally { AdmissionCategoryDb.DropCategory(name); }
    }

    [Fact]
    public void OpenedCategoryUpdates()
    {
        // Both names are dropped in the finally block, because the row holds the new name only if
        // the update went through.
        string name = AdmissionCategoryDb.Unique("P059 Category"), renamed = AdmissionCategoryDb.Unique("P059 Renamed");
        long id = AdmissionCategoryDb.AddCategory(name, "1", 6);
        try
        {
            // The category was added with FY "1" and FYID 6, so the edit form should show 6 in
            // ddlFYID.
            var site = AdmissionCategoryDb.Open(name).Event("lnkEdit");
            Assert.Equal(name, site.Fields[site.Fields.Keys.First(k => k.EndsWith("$txtFullName"))]);
            Assert.Equal("6", site.Fields[site.Fields.Keys.First(k => k.EndsWith("$ddlFYID"))]);
            site.Set("txtFullName", renamed).Set("ddlFYID", "24").Click("btnSave");
            Assert.Contains("Record Updated Successfully", site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstMasters WHERE ID = @id AND FullName = @n AND FY = '1' AND FYID = 24",
                ("@id", id), ("@n", renamed)));
        }
        finally { AdmissionCategoryDb.DropCategory(name); AdmissionCategoryDb.DropCategory(renamed); }
    }

    [Fact]
    public void UnusedCategoryDeletes()
    {
        string name = AdmissionCategoryDb.Unique("P059 Category");
        long id = AdmissionCategoryDb.AddCategory(name, "0", 0);
        try
        {
            // A category no row refers to should be deleted from the grid's delete link.
            var site = AdmissionCategoryDb.Open(name).Event("lnkDelete");
            Assert.Contains("Record Deleted Successfully", site.Html);
            Assert.Equal(0, Site.Count("SELECT COUNT(*) FROM mstMasters WHERE ID = @id", ("@id", id)));
        }
        finally { AdmissionCategoryDb.DropCategory(name); }
    }

    [Fact]
    public void CategoryAStudentIsInIsNotDeleted()
    {
        string name = AdmissionCategoryDb.Unique("P059 Category"), student = AdmissionCategoryDb.Unique("P059 Student");
        long id = AdmissionCategoryDb.AddCategory(name, "0", 0);
        // A student row that refers to the category's ID makes the page refuse the delete. Cleanup
        // removes that row before the category.
        Site.Sql("INSERT INTO tblAdmission (FY, StudentName, AdmissionCategoryID) VALUES ('2025-2026', @s, @c)", ("@s", student), ("@c", id));
        try
        {
            var site = AdmissionCategoryDb.Open(name).Event("lnkDelete");
            Assert.Contains("Record Not Deleted", site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstMasters WHERE ID = @id", ("@id", id)));
        }
        finally
        {
            Site.Sql("DELETE FROM tblAdmission WHERE StudentName = @s", ("@s", student));
            AdmissionCategoryDb.DropCategory(name);
        }
    }

    [Fact]
    public void GoWithABlankPageNumberIsRefused()
    {
        // Blank text in the page-number box must be refused with the page's message.
        var site = Site.SignIn().Get("/Masters/AdmissionCategory.aspx").Set("txtPageNo", "").Click("btnGo");
        Assert.Contains("Can't go by Zero(0) or blank text.", site.Html);
    }
}
