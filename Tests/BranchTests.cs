/*
 * Tests two pages against the database. On the attendance holiday page it covers save, edit,
 * delete and a bad date. On the branch master page it covers a save with year settings and print
 * lines, an edit, a non-numeric charge, and print lines before any branch exists. Every test uses
 * a GUID-suffixed name and deletes by that name in a finally block.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests;

public class ControlHolidayTests
{
    [Fact]
    public void HolidaySavesForTheYearAndShowsInTheList()
    {
        // Names take the first 8 hex digits of a new GUID, e.g. "P021 Holiday 3f9a1c0b".
        string name = "P021 Holiday " + Guid.NewGuid().ToString("N")[..8];
        try
        {
            var site = Site.SignIn().Get("/Control/Holiday.aspx");
            Assert.Equal(System.Net.HttpStatusCode.OK, site.Status);
            // Holiday dates are typed year first, and the saved row is expected under year
            // 2025-2026.
            site.Set("txtHolidayName", name).Set("txtFromDate", "2025-08-15").Set("txtToDate", "2025-08-16").Click("btnSave");
            Assert.Contains("Record Saved Sucessfully", site.Html);
            Assert.Contains(name, site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstAttHoliday WHERE HolidayName = @n AND FY = '2025-2026' AND FromDate = '2025-08-15' AND ToDate = '2025-08-16'", ("@n", name)));
        }
        finally
        {
            Site.Sql("DELETE FROM mstAttHoliday WHERE HolidayName = @n", ("@n", name));
        }
    }

    [Fact]
    public void HolidayEditedFromTheListIsUpdated()
    {
        string name = "P021 Edit " + Guid.NewGuid().ToString("N")[..8];
        Site.Sql("INSERT INTO mstAttHoliday (FY, HolidayName, FromDate, ToDate) VALUES ('2025-2026', @n, '2025-10-02', '2025-10-02')", ("@n", name));
        try
        {
            var site = Site.SignIn().Get("/Control/Holiday.aspx");
            // The row is seeded directly. The edit link that Site.RowLink picks for the row
            // showing the name is then fired.
            site.Event(Site.RowLink(site.Html, name, "lnkEdit"));
            Assert.Contains("value=\"Update\"", site.Html);
            site.Set("txtHolidayName", name + " B").Set("txtToDate", "2025-10-03").Click("btnSave");
            Assert.Contains("Record Update Sucessfully", site.Html);
            // FromDate is not changed and keeps 2025-10-02, while ToDate moves to the 3rd.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstAttHoliday WHERE HolidayName = @n AND FromDate = '2025-10-02' AND ToDate = '2025-10-03'", ("@n", name + " B")));
        }
        finally
        {
            // Both names are deleted, because the row has the new name only if the update
            // succeeded.
            Site.Sql("DELETE FROM mstAttHoliday WHERE HolidayName IN (@n, @m)", ("@n", name), ("@m", name + " B"));
        }
    }

    [Fact]
    public void HolidayDeletedFromTheListIsRemoved()
    {
        string name = "P021 Del " + Guid.NewGuid().ToString("N")[..8];
        Site.Sql("INSERT INTO mstAttHoliday (FY, HolidayName, FromDate, ToDate) VALUES ('2025-2026', @n, '2025-11-14', '2025-11-14')", ("@n", name));
        try
        {
            var site = Site.SignIn().Get("/Control/Holiday.aspx");
            site.Event(Site.RowLink(site.Html, name, "lnkDelete"));
            Assert.Contains("Record deleted successfully.", site.Html);
            Assert.Equal(0, Site.Count("SELECT COUNT(*) FROM mstAttHoliday WHERE HolidayName = @n", ("@n", name)));
        }
        finally
        {
            Site.Sql("DELETE FROM mstAttHoliday WHERE HolidayName = @n", ("@n", name));
        }
    }

    [Fact]
    public void HolidayWithADateThatIsNotADateIsNotSaved()
    {
        string name = "P021 Bad " + Guid.NewGuid().ToString("N")[..8];
        try
        {
            var site = Site.SignIn().Get("/Control/Holiday.aspx");
            site.Set("txtHolidayName", name).Set("txtFromDate", "not a date").Set("txtToDate", "2025-08-16").Click("btnSave");
            Assert.DoesNotContain("Record Saved Sucessfully", site.Html);
            // Some non-empty message must appear in lblMessage: the pattern needs at least one
            // character before the closing tag.
            Assert.Matches("lblMessage\"[^>]*>[^<]+<", site.Html);
            Assert.Equal(0, Site.Count("SELECT COUNT(*) FROM mstAttHoliday WHERE HolidayName = @n", ("@n", name)));
        }
        finally
        {
            Site.Sql("DELETE FROM mstAttHoliday WHERE HolidayName = @n", ("@n", name));
        }
    }
}

public class BranchTests
{
    static Site FillBranch(Site site, string name)
    {
        // Fills every field the save needs. Dates are day first, so 01/04/2025 to 31/03/2026 spans
        // April 2025 to March 2026, which the checks expect as year 2025-2026.
        return site.Set("txtShortCode", "P21").Set("txtFullName", name).Set("txtEmail", "office@example.org")
            .Set("txtContact", "0123456789").Set("txtWebsite", "www.example.org")
            .Set("txtFinancialStart", "01/04/2025").Set("txtFinancialEnd", "31/03/2026").Set("txtAgeOnDate", "01/04/2025")
            .Set("txtAddmissionStart", "A100").Set("txtReadmitCharge", "150").Set("txtFeeReceiptStart", "1")
            .Set("txtLateChargePerday", "10").Set("txtChequeBounceCharge", "250");
    }

    static void Remove(string name)
    {
        // Print details and year settings are deleted before the branch row. LIKE with a trailing
        // % also catches the name with " B" appended by the edit test.
        Site.Sql("DELETE p FROM mstBranchPrintDetails p JOIN mstBranch b ON b.ID = p.BranchID WHERE b.FullName LIKE CONCAT(@n, '%')", ("@n", name));
        Site.Sql("DELETE s FROM mstBranchFYSetting s JOIN mstBranch b ON b.ID = s.BranchID WHERE b.FullName LIKE CONCAT(@n, '%')", ("@n", name));
        Site.Sql("DELETE FROM mstBranch WHERE FullName LIKE CONCAT(@n, '%')", ("@n", name));
    }

    [Fact]
    public void NewBranchIsSavedWithItsYearSettingsAndPrintLines()
    {
        string name = "P021 Branch " + Guid.NewGuid().ToString("N")[..8];
        try
        {
            var site = Site.SignIn().Get("/Masters/Branch.aspx");
            Assert.Equal(System.Net.HttpStatusCode.OK, site.Status);
            site.Click("btnAddNew");
            FillBranch(site, name).Click("btnSaveBranch");
            Assert.Contains("Record Saved", site.Html);
            // The join checks that the save created both the branch row and its year-setting row,
            // with charges 150 and 250.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstBranch b JOIN mstBranchFYSetting s ON s.BranchID = b.ID WHERE b.FullName = @n AND b.Email = 'office@example.org' AND s.FY = '2025-2026' AND s.ReadmitCharge = 150 AND s.ChequeBounceCharges = 250", ("@n", name)));

            // Print lines are posted on the same page right after the branch save. The row is
            // expected with Type Fee Receipt and the first address line.
            site.Set("txtAddress1", "1 School Road").Set("txtAddress2", "Town").Click("btnBranchPrintSave");
            Assert.Contains("lblBranchPrintMsg", site.Html);
            Assert.Matches("lblBranchPrintMsg\"[^>]*>Record Saved<", site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstBranchPrintDetails p JOIN mstBranch b ON b.ID = p.BranchID WHERE b.FullName = @n AND p.Type = 'Fee Receipt' AND p.Address1 = '1 School Road'", ("@n", name)));
        }
        finally
        {
            Remove(name);
        }
    }

    [Fact]
    public void BranchEditedFromTheListIsUpdated()
    {
        string name = "P021 EditBranch " + Guid.NewGuid().ToString("N")[..8];
        try
        {
            var site = Site.SignIn().Get("/Masters/Branch.aspx").Click("btnAddNew");
            FillBranch(site, name).Click("btnSaveBranch");
            // A new session opens the page afresh before the branch's edit link is fired.
            site = Site.SignIn().Get("/Masters/Branch.aspx");
            site.Event(Site.RowLink(site.Html, name, "lnkEdit"));
            Assert.Contains("value=\"Update\"", site.Html);
            // The edit form should show the stored financial start date in day-first form.
            Assert.Contains("value=\"01/04/2025\"", site.Html);
            site.Set("txtFullName", name + " B").Set("txtLateChargePerday", "20").Set("ddlBranchType", "College").Click("btnSaveBranch");
            Assert.Contains("Record Updated Successfully", site.Html);
            Assert.Contains(name + " B", site.Html);
            // The update must reach both tables: the name and branch type on mstBranch, and the
            // late charge of 20 on the year-setting row.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstBranch b JOIN mstBranchFYSetting s ON s.BranchID = b.ID WHERE b.FullName = @n AND b.BranchType = 'College' AND s.FY = '2025-2026' AND s.LateChargePerDay = 20", ("@n", name + " B")));
        }
        finally
        {
            Remove(name);
        }
    }

    [Fact]
    public void BranchWithAChargeThatIsNotANumberIsNotSaved()
    {
        string name = "P021 BadBranch " + Guid.NewGuid().ToString("N")[..8];
        try
        {
            var site = Site.SignIn().Get("/Masters/Branch.aspx").Click("btnAddNew");
            FillBranch(site, name).Set("txtReadmitCharge", "abc").Click("btnSaveBranch");
            Assert.DoesNotContain(">Record Saved<", site.Html);
            // The page shows the standard .NET format-error text for "abc", and no branch row may
            // exist.
            Assert.Contains("Input string was not in a correct format", site.Html);
            Assert.Equal(0, Site.Count("SELECT COUNT(*) FROM mstBranch WHERE FullName = @n", ("@n", name)));
        }
        finally
        {
            Remove(name);
        }
    }

    [Fact]
    public void PrintLinesAreRefusedBeforeTheBranchIsSaved()
    {
        var site = Site.SignIn().Get("/Masters/Branch.aspx").Click("btnAddNew");
        // With no saved branch, the print-line save must be refused and must write nothing.
        site.Set("txtFullName", "P021 Unsaved").Set("txtAddress1", "Nowhere").Click("btnBranchPrintSave");
        Assert.Contains("Please Save Branch Name", site.Html);
        Assert.Equal(0, Site.Count("SELECT COUNT(*) FROM mstBranchPrintDetails WHERE Address1 = 'Nowhere'"));
    }
}
