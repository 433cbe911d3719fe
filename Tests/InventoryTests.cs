/*
 * Tests the inventory masters and transactions by driving the pages and then reading the database.
 * Item categories and items are saved and searched for. A sales return is built line by line,
 * saved and printed. A purchase bill's payment page is checked against seeded rows. InventoryDb
 * makes an item under a new category with a given stock and rate, and DropItem deletes the item
 * before its category. Names carry a GUID fragment so searches and counts match only this test's
 * rows, and each test removes what it made in finally.
 */
using System;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests;

/// <summary>Test data and database reads of the inventory tests (and of InventoryPurchaseTests.cs, which share the inventory tables).</summary>
static class InventoryDb
{
    public const string FY = "2025-2026";

    public static string Unique(string prefix) => prefix + " " + Guid.NewGuid().ToString("N")[..8];

    /// <summary>An item of a new category, with its stock and sale rate.</summary>
    public static (long category, long item, string name) Item(int stock, int rate)
    {
        string name = Unique("P026 Item");
        long category = Site.Insert("INSERT INTO stkMstItemCategory (ItemCategory) VALUES (@c)", ("@c", Unique("P026 Cat")));
        // Opening balance and stock in hand both get the given stock, so a test can watch stock
        // move from a known start.
        long item = Site.Insert("INSERT INTO stkMstItem (ItemCategoryID, ItemName, OB, StockInHand, SaleRate) VALUES (@c, @n, @s, @s, @r)",
            ("@c", category), ("@n", name), ("@s", stock), ("@r", rate));
        return (category, item, name);
    }

    public static void DropItem(long category, long item)
    {
        Site.Sql("DELETE FROM stkMstItem WHERE ID = @i", ("@i", item));
        Site.Sql("DELETE FROM stkMstItemCategory WHERE ID = @c", ("@c", category));
    }
}

public class ItemCategoryTests
{
    [Fact]
    public void CategorySavesAndShowsInTheList()
    {
        string name = InventoryDb.Unique("P026 Category");
        try
        {
            // Add New opens a blank form; the name is saved and then searched for, to show that it
            // lands in the list.
            var site = Site.SignIn().Get("/Inventory/ItemCategory.aspx").Click("btnAddNew").Set("txtItem", name).Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Contains(name, site.Set("txtSearch", name).Click("ImgSearch").Html);
            // Exactly one row shows the save did not insert the category twice.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM stkMstItemCategory WHERE ItemCategory = @n", ("@n", name)));
        }
        finally
        {
            Site.Sql("DELETE FROM stkMstItemCategory WHERE ItemCategory = @n", ("@n", name));
        }
    }

    [Fact]
    public void GoingToABlankPageIsRefused()
    {
        // An empty page number is posted to Go; the message is checked after HTML-decoding because
        // the page may encode the apostrophe in "Can't".
        var site = Site.SignIn().Get("/Inventory/ItemCategory.aspx").Set("txtPageNo", "").Click("btnGo");
        Assert.Contains("Can't go by Zero(0) or blank text.", WebUtility.HtmlDecode(site.Html));
    }
}

public class ItemTests
{
    [Fact]
    public void ItemSavesWithItsCategoryStockAndRate()
    {
        string category = InventoryDb.Unique("P026 Cat"), name = InventoryDb.Unique("P026 Item");
        // The category is made before the page is opened, so the page's category list already
        // holds it.
        long categoryId = Site.Insert("INSERT INTO stkMstItemCategory (ItemCategory) VALUES (@c)", ("@c", category));
        try
        {
            var site = Site.SignIn().Get("/Inventory/Item.aspx");
            Assert.Contains(category, site.Html);
            site.Click("btnAddNew").Set("ddlCategory", categoryId.ToString()).Set("txtItem", name).Set("txtOb", "12")
                .Set("txtStockInHand", "12").Set("txtSaleRate", "45").Set("txtLocation", "Shelf A").Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Contains(name, site.Set("txtSearch", name).Click("ImgSearch").Html);
            // Each entered value is checked in its own column, so a value saved into the wrong
            // field makes the count fail.
            Assert.Equal(1, Site.Count(
                "SELECT COUNT(*) FROM stkMstItem WHERE ItemName = @n AND ItemCategoryID = @c AND OB = 12 AND StockInHand = 12 AND SaleRate = 45 AND Location = 'Shelf A'",
                ("@n", name), ("@c", categoryId)));
        }
        finally
        {
            Site.Sql("DELETE FROM stkMstItem WHERE ItemName = @n", ("@n", name));
            Site.Sql("DELETE FROM stkMstItemCategory WHERE ID = @c", ("@c", categoryId));
        }
    }

    [Fact]
    public void GoingToABlankPageIsRefused()
    {
        var site = Site.SignIn().Get("/Inventory/Item.aspx").Set("txtPageNo", "").Click("btnGo");
        Assert.Contains("Can't go by Zero(0) or blank text.", WebUtility.HtmlDecode(site.Html));
    }
}

public class ReturnTests
{
    [Fact]
    public void ReturnedItemSavesGoesBackIntoStockAndPrints()
    {
        var (category, item, itemName) = InventoryDb.Item(10, 30);
        string buyer = InventoryDb.Unique("P026 Buyer");
        try
        {
            var site = Site.SignIn().Get("/Inventory/Return.aspx").Click("btnAddNew")
                .Set("ddlItemG", item.ToString()).Event("ddlItemG");
            // Field keys carry their container's prefix, so the rate box is found by suffix, and
            // First throws if no such field is on the page. The rate 30 comes from the item's sale
            // rate.
            Assert.Equal("30", site.Fields[site.Fields.Keys.First(k => k.EndsWith("$txtRateG"))]);
            site.Set("TxtQtyG", "2").Event("TxtQtyG");
            // Quantity 2 at rate 30 gives an amount of 60 once the quantity change is posted back.
            Assert.Equal("60", site.Fields[site.Fields.Keys.First(k => k.EndsWith("$txtAmountG"))]);
            site.Click("btnAdd");
            Assert.Contains(itemName, site.Html);
            site.Set("txtName", buyer).Set("txtBillNo", "77").Set("txtBillDate", "01/05/2025").Set("txtAuthorisedBY", "Clerk")
                .Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Contains(buyer, site.Html);
            // Reads back the single value of the query, here the new return's ID, which is used
            // next to find its detail line.
            long returnId = Site.Count("SELECT ID FROM stkReturn WHERE CustName = @b AND FY = @fy AND BillNo = 77 AND ReturnQty = 2 AND TotalAmount = 60",
                ("@b", buyer), ("@fy", InventoryDb.FY));
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM stkReturnDetails WHERE ReturnID = @r AND ItemID = @i AND ReturnQty = 2 AND ReturnRate = 30 AND ReturnAmount = 60",
                ("@r", returnId), ("@i", item)));
            // The item started with 10 in stock, so returning 2 must bring it to 12.
            Assert.Equal(12, Site.Count("SELECT StockInHand FROM stkMstItem WHERE ID = @i", ("@i", item)));

            site.Click("btnPrint");
            Assert.Equal("/elsaTec/ReportViewer.aspx", site.Location);
            Assert.Contains(buyer, site.Html);
            Assert.Contains(itemName, site.Html);
        }
        finally
        {
            // Detail rows are found through their return's buyer name and deleted before the
            // return rows; the item and its category go last.
            Site.Sql("DELETE d FROM stkReturnDetails d JOIN stkReturn r ON r.ID = d.ReturnID WHERE r.CustName = @b", ("@b", buyer));
            Site.Sql("DELETE FROM stkReturn WHERE CustName = @b", ("@b", buyer));
            InventoryDb.DropItem(category, item);
        }
    }

    [Fact]
    public void ZeroReturnQuantityIsRefused()
    {
        var (category, item, itemName) = InventoryDb.Item(10, 30);
        try
        {
            var site = Site.SignIn().Get("/Inventory/Return.aspx").Click("btnAddNew")
                .Set("ddlItemG", item.ToString()).Event("ddlItemG").Click("btnAdd");
            // A quantity of 0 is posted back from the quantity box of the added line; the page
            // must refuse it and write no detail row.
            site.Set("txtSetQty", "0").Event("txtSetQty");
            Assert.Contains("Entered Quantity can not be greater or zero than Stock In Hand..!", WebUtility.HtmlDecode(site.Html));
            Assert.Equal(0, Site.Count("SELECT COUNT(*) FROM stkReturnDetails WHERE ItemID = @i", ("@i", item)));
        }
        finally
        {
            InventoryDb.DropItem(category, item);
        }
    }
}

public class PurchasePaymentTests
{
    [Fact]
    public void PrintShowsTheBillAndItsPayments()
    {
        string vendor = InventoryDb.Unique("P026 Vendor");
        long vendorId = Site.Insert("INSERT INTO stkMstVendor (VendorName) VALUES (@v)", ("@v", vendor));
        // A bill of 3 pieces totalling 900, with one cash payment of 350 made on 10 June 2025.
        long purchase = Site.Insert(
            "INSERT INTO stkPurchase (FY, VendorID, BillDate, BillNo, PurchaseQty, TotalAmount) VALUES (@fy, @v, '2025-06-02', 5501, 3, 900)",
            ("@fy", InventoryDb.FY), ("@v", vendorId));
        Site.Sql("INSERT INTO stkPurchasePayment (FY, PurchaseID, PaymentDate, PaymentAmount, PaymentMode, InstNo) VALUES (@fy, @p, '2025-06-10', 350, 'Cash', 'P026-INST')",
            ("@fy", InventoryDb.FY), ("@p", purchase));
        try
        {
            var site = Site.SignIn().Get("/Inventory/PurchasePayment.aspx?Id=" + purchase);
            Assert.Contains(vendor, site.Html);
            Assert.Contains("5501", site.Html);
            Assert.Contains("P026-INST", site.Html);
            // 900 less the 350 paid leaves 550.
            Assert.Contains("550", site.Html);
            // The payment date, seeded as 2025-06-10, is expected in day/month/year form.
            Assert.Contains("10/06/2025", site.Html);
        }
        finally
        {
            Site.Sql("DELETE FROM stkPurchasePayment WHERE PurchaseID = @p", ("@p", purchase));
            Site.Sql("DELETE FROM stkPurchase WHERE ID = @p", ("@p", purchase));
            Site.Sql("DELETE FROM stkMstVendor WHERE ID = @v", ("@v", vendorId));
        }
    }

    [Fact]
    public void WithoutABillNothingIsShown()
    {
        var site = Site.SignIn().Get("/Inventory/PurchasePayment.aspx");
        // Opened without an Id, the page has no bill to load and says so.
        Assert.Contains("No purchase found.", site.Html);
    }
}
