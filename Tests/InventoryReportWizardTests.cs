/*
 * Drives the inventory report wizard end to end. Each report test seeds its own classes, section,
 * students, categories, items and June 2025 sale bills through Sales. It then opens the wizard
 * from the inventory dashboard, sets the filters and checks which bills reach the report viewer.
 * Bills that the filter should exclude are made alongside the wanted one, so their absence shows
 * the filter worked. The rule test signs in as a fixed user that has only the inventory module
 * permission and expects the wizard to refuse it. Seeded rows are removed in Dispose or finally.
 */
using System;
using System.Linq;
using Xunit;

namespace Tests;

/// <summary>Test data and database reads of the inventory report wizard's tests (elsaTec/InventoryReportWizard.aspx).</summary>
static class InventoryReportWizardDb
{
    public const string FY = "2025-2026";

    /// <summary>
    /// Appends a space and the first eight hex characters of a new GUID, e.g. "P009 Class
    /// 1a2b3c4d", so names do not clash with other rows or other runs.
    /// </summary>
    public static string Unique(string prefix) => prefix + " " + Guid.NewGuid().ToString("N")[..8];

    /// <summary>Signs in to the inventory module and opens the wizard from the dashboard's menu.</summary>
    public static Site OpenWizard()
    {
        var site = Site.SignIn(module: "RbInventory");
        // Signing in to the inventory module lands on its dashboard, and the dashboard must link
        // the wizard before the test opens it.
        Assert.Equal("/InventoryDashboard.aspx", site.Location);
        Assert.Contains("elsaTec/InventoryReportWizard.aspx", site.Html);
        return site.Get("/elsaTec/InventoryReportWizard.aspx");
    }
}

/// <summary>Sales bills of two classes and two item categories, dated in June 2025.</summary>
sealed class Sales : IDisposable
{
    public long ClassA, ClassB, Section, StudentA, StudentB, CatA, CatB, ItemA, ItemB;
    public string ClassAName = InventoryReportWizardDb.Unique("P009 Class"), CatAName = InventoryReportWizardDb.Unique("P009 Cat");
    /// <summary>
    /// IDs of every stkSale row made by Sale, so that Dispose can delete them together with their
    /// detail rows.
    /// </summary>
    readonly System.Collections.Generic.List<long> sales = new();

    public Sales()
    {
        ClassA = Site.Insert("INSERT INTO mstClass (BranchID, Class, OrderID) VALUES (1, @c, 1)", ("@c", ClassAName));
        ClassB = Site.Insert("INSERT INTO mstClass (BranchID, Class, OrderID) VALUES (1, @c, 1)", ("@c", InventoryReportWizardDb.Unique("P009 Class")));
        Section = Site.Insert("INSERT INTO mstMasters (TableName, ShortName, FullName) VALUES ('Section', 'P009', @s)", ("@s", InventoryReportWizardDb.Unique("P009 Sec")));
        StudentA = Site.Insert("INSERT INTO tblAdmission (FY, BranchID, AdmissionNo, StudentName, AdmitClassID, AdmitSectionID) VALUES (@fy, 1, @n, 'P009 Student A', @c, @s)",
            ("@fy", InventoryReportWizardDb.FY), ("@n", InventoryReportWizardDb.Unique("P009")), ("@c", ClassA), ("@s", Section));
        StudentB = Site.Insert("INSERT INTO tblAdmission (FY, BranchID, AdmissionNo, StudentName, AdmitClassID, AdmitSectionID) VALUES (@fy, 1, @n, 'P009 Student B', @c, @s)",
            ("@fy", InventoryReportWizardDb.FY), ("@n", InventoryReportWizardDb.Unique("P009")), ("@c", ClassB), ("@s", Section));
        CatA = Site.Insert("INSERT INTO stkMstItemCategory (ItemCategory) VALUES (@c)", ("@c", CatAName));
        CatB = Site.Insert("INSERT INTO stkMstItemCategory (ItemCategory) VALUES (@c)", ("@c", InventoryReportWizardDb.Unique("P009 Cat")));
        ItemA = Site.Insert("INSERT INTO stkMstItem (ItemCategoryID, ItemName, SaleRate) VALUES (@c, 'P009 Book', 40)", ("@c", CatA));
        ItemB = Site.Insert("INSERT INTO stkMstItem (ItemCategoryID, ItemName, SaleRate) VALUES (@c, 'P009 Pen', 10)", ("@c", CatB));
    }

    /// <summary>A bill of the student for one item, with what is still due on it; returns its bill number.</summary>
    public string Sale(long student, long item, int qty, int rate, int due)
    {
        string bill = "P9-" + Guid.NewGuid().ToString("N")[..8];
        // Paid is the amount less what is due; for 2 at 40 with 30 due, the bill is 80, paid 50
        // and due 30.
        long id = Site.Insert("INSERT INTO stkSale (FY, BranchID, AdmissionID, PersonName, SaleBillNo, SaleDate, SaleAmount, PaidAmount, DueAmount) " +
            "VALUES (@fy, 1, @a, 'P009 Buyer', @b, '2025-06-15', @amt, @amt - @due, @due)",
            ("@fy", InventoryReportWizardDb.FY), ("@a", student), ("@b", bill), ("@amt", qty * rate), ("@due", due));
        sales.Add(id);
        // One detail line per bill carries the item, so the category filter has something to
        // match.
        Site.Sql("INSERT INTO stkSaleDetails (SaleID, ItemID, Qty, SaleRate, Amount) VALUES (@s, @i, @q, @r, @q * @r)",
            ("@s", id), ("@i", item), ("@q", qty), ("@r", rate));
        return bill;
    }

    public void Dispose()
    {
        // Rows are deleted before the rows they refer to: details, sales, items, categories,
        // students, then the section and the classes.
        foreach (long id in sales)
        {
            Site.Sql("DELETE FROM stkSaleDetails WHERE SaleID = @s", ("@s", id));
            Site.Sql("DELETE FROM stkSale WHERE ID = @s", ("@s", id));
        }
        Site.Sql("DELETE FROM stkMstItem WHERE ID IN (@a, @b)", ("@a", ItemA), ("@b", ItemB));
        Site.Sql("DELETE FROM stkMstItemCategory WHERE ID IN (@a, @b)", ("@a", CatA), ("@b", CatB));
        Site.Sql("DELETE FROM tblAdmission WHERE ID IN (@a, @b)", ("@a", StudentA), ("@b", StudentB));
        Site.Sql("DELETE FROM mstMasters WHERE ID = @s", ("@s", Section));
        Site.Sql("DELETE FROM mstClass WHERE ID IN (@a, @b)", ("@a", ClassA), ("@b", ClassB));
    }
}

public class InventoryReportWizardTests
{
    [Fact]
    public void SaleListShowsTheBillsOfTheCheckedClassForTheChosenCategory()
    {
        using var data = new Sales();
        string wanted = data.Sale(data.StudentA, data.ItemA, 2, 40, 0);
        string otherCategory = data.Sale(data.StudentA, data.ItemB, 3, 10, 0);
        // Each extra bill differs from the wanted one only in category or only in class, and all
        // fall on 15 June, inside the date range.
        string otherClass = data.Sale(data.StudentB, data.ItemA, 1, 40, 0);

        var site = InventoryReportWizardDb.OpenWizard();
        // The class is ticked through the checkbox in the row holding ClassAName; "on" is what a
        // browser posts for a checked box that has no value.
        site.Set("txtFromDate", "01/06/2025").Set("txtToDate", "30/06/2025").Set("ddlItemCate", data.CatA.ToString())
            .Set(Site.FieldInRow(site.Html, "chkChild", data.ClassAName), "on")
            .Click("btnView");

        Assert.Equal("/elsaTec/ReportViewer.aspx", site.Location);
        Assert.Contains(wanted, site.Html);
        Assert.Contains(data.ClassAName, site.Html);
        Assert.DoesNotContain(otherCategory, site.Html);
        Assert.DoesNotContain(otherClass, site.Html);
    }

    [Fact]
    public void DueListShowsOnlyBillsWithSomethingStillDue()
    {
        using var data = new Sales();
        // A bill of 80 with 30 still due, set against a fully paid bill of 40 that the due list
        // must leave out.
        string due = data.Sale(data.StudentA, data.ItemA, 2, 40, 30);
        string paid = data.Sale(data.StudentA, data.ItemA, 1, 40, 0);

        var site = InventoryReportWizardDb.OpenWizard();
        // Choosing the due list is posted back as its own event before the dates are set and the
        // report is requested.
        site.Pick("rbDueList").Event("rbDueList");
        site.Set("txtFromDate", "01/06/2025").Set("txtToDate", "30/06/2025").Click("btnView");

        Assert.Equal("/elsaTec/ReportViewer.aspx", site.Location);
        Assert.Contains("InventoryDueList", site.Html);
        Assert.Contains(due, site.Html);
        Assert.DoesNotContain(paid, site.Html);
    }
}

public class InventoryReportWizardRuleTests
{
    [Fact]
    public void UserWithoutViewRightOnTheWizardIsRefused()
    {
        // The fixed ID 9009 serves as the user, employee and role ID; the finally block removes
        // both inserted rows.
        Site.Sql("INSERT INTO mstUser (ID, EmpID, UserName, Password, UserType, RoleID, Active) VALUES (9009, 9009, 'p009clerk', 'p009pw', 'User', 9009, TRUE)");
        Site.Sql("INSERT INTO mstModulePermission (UserID, Inventory) VALUES (9009, TRUE)");
        try
        {
            var site = Site.SignIn("p009clerk", "p009pw", "RbInventory");
            Assert.Equal("/InventoryDashboard.aspx", site.Location);
            site.Get("/elsaTec/InventoryReportWizard.aspx");
            // Apostrophes are turned into &#39; so the check matches whether or not the page
            // encodes the message's apostrophe.
            Assert.Contains("Permission Denied...You can&#39;t see the Page!", site.Html.Replace("'", "&#39;"));
            Assert.DoesNotContain("btnView", site.Html);
        }
        finally
        {
            Site.Sql("DELETE FROM mstModulePermission WHERE UserID = 9009");
            Site.Sql("DELETE FROM mstUser WHERE ID = 9009");
        }
    }
}
