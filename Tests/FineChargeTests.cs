/*
 * Tests the library fine charge page: a student rule saved for the session year, and a second rule
 * for one group and year refused. Each test first records the highest ID in libMstFineCharge, then
 * asserts on and deletes only rows above it, since these rows carry no unique name.
 */
using System;
using Xunit;

namespace Tests;

public class FineChargeTests
{
    /// <summary>
    /// Year the page is expected to save rules under.
    /// </summary>
    const string Year = "2025-2026";

    [Fact]
    public void StudentRuleIsSavedForTheSessionYear()
    {
        // COALESCE gives 0 on an empty table, so ID > 0 still covers every new row.
        long before = Site.Count("SELECT COALESCE(MAX(ID), 0) FROM libMstFineCharge");
        try
        {
            // Sign-in picks the library module before the page is opened.
            var site = Site.SignIn(module: "RbLibrary").Get("/Library/FineCharge.aspx")
                .Click("btnAddNew")
                .Pick("RbStudent").Set("txtDays", "15").Set("txtLateFinePerDay", "2.5")
                .Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM libMstFineCharge WHERE ID > @b AND FY = @y AND ForWhom = 'Student' AND Days = 15 AND LateFinePerDay = 2.5",
                ("@b", before), ("@y", Year)));
            Assert.Contains(">15<", site.Html);
        }
        finally
        {
            Site.Sql("DELETE FROM libMstFineCharge WHERE ID > @b", ("@b", before));
        }
    }

    [Fact]
    public void SecondRuleForTheSameGroupAndYearIsRefused()
    {
        long before = Site.Count("SELECT COALESCE(MAX(ID), 0) FROM libMstFineCharge");
        // An Employee rule for the year exists before the page tries another Employee rule.
        Site.Sql("INSERT INTO libMstFineCharge (FY, ForWhom, Days, LateFinePerDay) VALUES (@y, 'Employee', 30, 1)", ("@y", Year));
        try
        {
            var site = Site.SignIn(module: "RbLibrary").Get("/Library/FineCharge.aspx")
                .Click("btnAddNew")
                .Pick("RbEmployee").Set("txtDays", "10").Set("txtLateFinePerDay", "3")
                .Click("btnSave");
            Assert.Contains("You Can not Add Duplicate Record!!", site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM libMstFineCharge WHERE ID > @b", ("@b", before)));
        }
        finally
        {
            Site.Sql("DELETE FROM libMstFineCharge WHERE ID > @b", ("@b", before));
        }
    }
}
