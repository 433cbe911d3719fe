/*
 * Drives the inventory web pages end to end and then checks both the returned HTML and the
 * database. Each test signs in through Site, sets fields, clicks buttons or raises postback
 * events, and queries the tables with parameterised SQL. Site calls change and return the same
 * session object, so a chain runs as one ordered series of postbacks, and later reads of site.Html
 * see the latest page. Rows a test needs are seeded with Site.Insert or InventoryDb.Item and
 * removed in a finally block, child rows before parents, so a failing assertion still cleans up.
 * The financial-year value InventoryDb.FY goes into every seeded purchase, payment, sale and
 * admission row.
 */
using System;
using System.Linq;
using System.Net;
using Xunit;

namespace Tests;

// These tests use the helpers of InventoryDb (Tests/InventoryTests.cs): both share the inventory tables.

public class VendorTests
{
    [Fact]
    public void VendorSavesAndShowsInTheList()
    {
        // The search, the row count and the cleanup all key on this one name, so an exact count of
        // 1 also catches a save that inserted twice.
        string name = InventoryDb.Unique("P043 Vendor");
        try
        {
            var site = Site.SignIn().Get("/Inventory/Vendor.aspx").Click("btnAddNew")
                .Set("txtName", name).Set("txtAddress", "12 Market Road").Set("txtMobileNo", "9800000043").Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            // Searching by the name shows that the row reaches the page's list, not just the
            // table.
            Assert.Contains(name, site.Set("txtSearch", name).Click("ImgSearch").Html);
            // Address and mobile number are matched as well, so a save that dropped either field
            // gives 0.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM stkMstVendor WHERE VendorName = @n AND Address = '12 Market Road' AND MobileNo = '9800000043'",
                ("@n", name)));
        }
        finally
        {
            // This runs even when an assertion fails, so vendors from failed runs do not build up.
            Site.Sql("DELETE FROM stkMstVendor WHERE VendorName = @n", ("@n", name));
        }
    }

    [Fact]
    public void GoingToABlankPageIsRefused()
    {
        var site = Site.SignIn().Get("/Inventory/Vendor.aspx").Set("txtPageNo", "").Click("btnGo");
        // The message contains an apostrophe, which the page may HTML-encode, so the HTML is
        // decoded before matching.
        Assert.Contains("Can't go by Zero(0) or blank text.", WebUtility.HtmlDecode(site.Html));
    }
}

/// <summary>
/// Makes the same two checks as the vendor tests, this time against the book set page and
/// stkMstBookSet.
/// </summary>
public class BookSetTests
{
    [Fact]
    public void BookSetSavesAndShowsInTheList()
    {
        string name = InventoryDb.Unique("P043 Set");
        try
        {
            var site = Site.SignIn().Get("/Inventory/BookSet.aspx").Click("btnAddNew").Set("txtBookSet", name).Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Contains(name, site.Set("txtSearch", name).Click("ImgSearch").Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM stkMstBookSet WHERE BookSetName = @n", ("@n", name)));
        }
        finally
        {
            Site.Sql("DELETE FROM stkMstBookSet WHERE BookSetName = @n", ("@n", name));
        }
    }

    [Fact]
    public void GoingToABlankPageIsRefused()
    {
        var site = Site.SignIn().Get("/Inventory/BookSet.aspx").Set("txtPageNo", "").Click("btnGo");
        Assert.Contains("Can't go by Zero(0) or blank text.", WebUtility.HtmlDecode(site.Html));
    }
}

/// <summary>
/// Each test builds its own item through InventoryDb.Item and its own book set, then works on the
/// set through the details page; the set's grids come from the postback that the set drop-down
/// raises.
/// </summary>
public class BookSetDetailsTests
{
    [Fact]
    public void ItemsOfACategoryJoinTheSetAndPrint()
    {
        // The total of 165 checked below is the set quantity 3 times the 55 given here.
        var (category, item, itemName) = InventoryDb.Item(20, 55);
        // The left grid is matched by category display name, so the name is read to find the row's
        // checkbox.
        string categoryName = Site.Text("SELECT ItemCategory FROM stkMstItemCategory WHERE ID = @c", ("@c", category));
        string setName = InventoryDb.Unique("P043 Set");
        // The returned ID is the value picked in ddlBookSet and the key for the cleanup.
        long set = Site.Insert("INSERT INTO stkMstBookSet (BookSetName) VALUES (@n)", ("@n", setName));
        try
        {
            // Event raises the drop-down's postback after its value is set; the grids read below
            // come from the HTML that this postback returns.
            var site = Site.SignIn().Get("/Inventory/BookSetDetails.aspx").Set("ddlBookSet", set.ToString()).Event("ddlBookSet");
            // Ticking the category's row and pressing Move should bring its items into the set
            // grid, which the next assert checks by item name.
            site.Set(Site.FieldInRow(site.Html, "chkChildItem", categoryName), "on").Click("btnMove");
            Assert.Contains(itemName, site.Html);
            // The quantity box is found in the grid row holding the item name, because grid
            // control names differ from row to row.
            site.Set(Site.FieldInRow(site.Html, "txtSetQty", itemName), "3").Click("btnSubmit");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM stkMstBookSetDetails WHERE BookSetID = @s AND ItemID = @i AND SaleQty = 3",
                ("@s", set), ("@i", item)));
            // 3 × 55 = 165; the angle brackets tie the number to a whole cell's text, so it cannot
            // match part of a longer number.
            Assert.Contains(">165<", site.Html);

            // Print should leave the session on the report viewer page, and that page's HTML must
            // name both the set and the item.
            site.Click("btnPrint");
            Assert.Equal("/elsaTec/ReportViewer.aspx", site.Location);
            Assert.Contains(setName, site.Html);
            Assert.Contains(itemName, site.Html);
        }
        finally
        {
            // Detail rows are deleted before their set, and the item is dropped last.
            Site.Sql("DELETE FROM stkMstBookSetDetails WHERE BookSetID = @s", ("@s", set));
            Site.Sql("DELETE FROM stkMstBookSet WHERE ID = @s", ("@s", set));
            InventoryDb.DropItem(category, item);
        }
    }

    [Fact]
    public void ClearingAQuantityDropsItFromTheTotals()
    {
        var (category, item, itemName) = InventoryDb.Item(20, 55);
        long set = Site.Insert("INSERT INTO stkMstBookSet (BookSetName) VALUES (@n)", ("@n", InventoryDb.Unique("P043 Set")));
        // The set starts with one detail of quantity 2, so the page total reads 2 before any edit.
        Site.Sql("INSERT INTO stkMstBookSetDetails (BookSetID, ItemID, SaleQty) VALUES (@s, @i, 2)", ("@s", set), ("@i", item));
        try
        {
            var site = Site.SignIn().Get("/Inventory/BookSetDetails.aspx").Set("ddlBookSet", set.ToString()).Event("ddlBookSet");
            Assert.Equal("2", Site.Label(site.Html, "lblSetQtySum"));
            string box = Site.FieldInRow(site.Html, "txtSetQty", itemName);
            // This is the case under test: blanking the box and raising its change event must
            // return 200 instead of an error, and the total must drop from 2 to 0.
            site.Set(box, "").Event(box);
            Assert.Equal(HttpStatusCode.OK, site.Status);
            Assert.Equal("0", Site.Label(site.Html, "lblSetQtySum"));
        }
        finally
        {
            Site.Sql("DELETE FROM stkMstBookSetDetails WHERE BookSetID = @s", ("@s", set));
            Site.Sql("DELETE FROM stkMstBookSet WHERE ID = @s", ("@s", set));
            InventoryDb.DropItem(category, item);
        }
    }

    [Fact]
    public void RemovingWithNoItemTickedIsRefused()
    {
        var (category, item, itemName) = InventoryDb.Item(20, 55);
        long set = Site.Insert("INSERT INTO stkMstBookSet (BookSetName) VALUES (@n)", ("@n", InventoryDb.Unique("P043 Set")));
        Site.Sql("INSERT INTO stkMstBookSetDetails (BookSetID, ItemID, SaleQty) VALUES (@s, @i, 2)", ("@s", set), ("@i", item));
        try
        {
            var site = Site.SignIn().Get("/Inventory/BookSetDetails.aspx").Set("ddlBookSet", set.ToString()).Event("ddlBookSet");
            Assert.Contains(itemName, site.Html);
            // Delete is pressed with no row ticked. The expected message keeps its double space,
            // and the single detail row must still be there afterwards.
            site.Click("btnDelete");
            Assert.Contains("Atleast one Item of right side grid  must be selected", WebUtility.HtmlDecode(site.Html));
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM stkMstBookSetDetails WHERE BookSetID = @s", ("@s", set)));
        }
        finally
        {
            Site.Sql("DELETE FROM stkMstBookSetDetails WHERE BookSetID = @s", ("@s", set));
            Site.Sql("DELETE FROM stkMstBookSet WHERE ID = @s", ("@s", set));
            InventoryDb.DropItem(category, item);
        }
    }
}

/// <summary>
/// A purchase needs a vendor. Vendor creates one, and Drop removes it together with every purchase,
/// detail and payment row under it.
/// </summary>
public class PurchaseTests
{
    /// <summary>
    /// Only the name is inserted. The ID feeds the vendor drop-down and Drop, and the name finds
    /// the vendor's row in the purchase list.
    /// </summary>
    static (long vendor, string vendorName) Vendor()
    {
        string name = InventoryDb.Unique("P043 Vendor");
        return (Site.Insert("INSERT INTO stkMstVendor (VendorName) VALUES (@n)", ("@n", name)), name);
    }

    /// <summary>
    /// Payments and details are reached by a join on stkPurchase, so they must be deleted before
    /// the purchases; once the purchases are gone, these joins would match nothing.
    /// </summary>
    static void Drop(long vendor)
    {
        Site.Sql("DELETE y FROM stkPurchasePayment y JOIN stkPurchase p ON p.ID = y.PurchaseID WHERE p.VendorID = @v", ("@v", vendor));
        Site.Sql("DELETE d FROM stkPurchaseDetails d JOIN stkPurchase p ON p.ID = d.PurchaseID WHERE p.VendorID = @v", ("@v", vendor));
        Site.Sql("DELETE FROM stkPurchase WHERE VendorID = @v", ("@v", vendor));
        Site.Sql("DELETE FROM stkMstVendor WHERE ID = @v", ("@v", vendor));
    }

    [Fact]
    public void PurchaseSavesItsItemsIntoStockTakesAPaymentAndPrints()
    {
        var (category, item, itemName) = InventoryDb.Item(5, 30);
        var (vendor, vendorName) = Vendor();
        try
        {
            // The item line is entered in the G fields and Add moves it into the bill grid; 4 at
            // 25 gives the 100 read back next.
            var site = Site.SignIn().Get("/Inventory/Purchase.aspx").Click("btnAddNew")
                .Set("ddlVendor", vendor.ToString()).Set("txtBillNo", "4301").Set("txtRemarks", "P043 stock")
                .Set("ddlItemG", item.ToString()).Set("TxtQtyG", "4").Set("txtRateG", "25").Click("btnAdd");
            Assert.Contains(itemName, site.Html);
            // Field keys carry their container's prefix, so the key is found by its suffix; the
            // value is 4 × 25 = 100 before Save.
            Assert.Equal("100", site.Fields[site.Fields.Keys.First(k => k.EndsWith("$txtPurchaseAmount"))]);
            site.Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Contains(vendorName, site.Html);
            // Count reads the new purchase's ID here, not a row count, and the WHERE also checks
            // the header quantity 4 and total 100.
            long purchase = Site.Count("SELECT ID FROM stkPurchase WHERE VendorID = @v AND BillNo = 4301 AND FY = @fy AND PurchaseQty = 4 AND TotalAmount = 100",
                ("@v", vendor), ("@fy", InventoryDb.FY));
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM stkPurchaseDetails WHERE PurchaseID = @p AND ItemID = @i AND PurchaseQty = 4 AND PurchaseRate = 25 AND PurchaseAmount = 100",
                ("@p", purchase), ("@i", item)));
            // Stock must rise from the 5 passed to InventoryDb.Item to 9, the 5 plus the 4 bought.
            Assert.Equal(9, Site.Count("SELECT StockInHand FROM stkMstItem WHERE ID = @i", ("@i", item)));

            site.Click("btnPrint");
            Assert.Equal("/elsaTec/ReportViewer.aspx", site.Location);
            Assert.Contains(vendorName, site.Html);
            Assert.Contains(itemName, site.Html);

            // A fresh load leaves the add form behind, and the pay link is taken from the list row
            // that holds the vendor name.
            site = Site.SignIn().Get("/Inventory/Purchase.aspx");
            site.Event(Site.RowLink(site.Html, vendorName, "lnkPay"));
            // The payment box starts at the full 100 because nothing has been paid on this bill
            // yet.
            Assert.Equal("100", site.Fields[site.Fields.Keys.First(k => k.EndsWith("$textamount"))]);
            // A part payment of 40 is saved. The mode is never set here, so the Cash checked below
            // is the page's own default.
            site.Set("textamount", "40").Set("textRemark", "P043 part payment").Click("btnpayment");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM stkPurchasePayment WHERE PurchaseID = @p AND PaymentAmount = 40 AND PaymentMode = 'Cash' AND FY = @fy",
                ("@p", purchase), ("@fy", InventoryDb.FY)));
        }
        finally
        {
            // Purchase rows go before the item, because the purchase details refer to it.
            Drop(vendor);
            InventoryDb.DropItem(category, item);
        }
    }

    [Fact]
    public void PayingMoreThanTheBillIsRefused()
    {
        var (vendor, vendorName) = Vendor();
        // A bill of 100 is seeded with no detail rows, so only the payment limit is exercised.
        long purchase = Site.Insert("INSERT INTO stkPurchase (FY, VendorID, BillDate, BillNo, PurchaseQty, TotalAmount) VALUES (@fy, @v, '2025-06-02', 4302, 1, 100)",
            ("@fy", InventoryDb.FY), ("@v", vendor));
        try
        {
            var site = Site.SignIn().Get("/Inventory/Purchase.aspx");
            site.Event(Site.RowLink(site.Html, vendorName, "lnkPay"));
            // 150 is more than the 100 bill, so the page must show its refusal and write no
            // payment row.
            site.Set("textamount", "150").Click("btnpayment");
            Assert.Contains("Incorrect Amount", site.Html);
            Assert.Equal(0, Site.Count("SELECT COUNT(*) FROM stkPurchasePayment WHERE PurchaseID = @p", ("@p", purchase)));
        }
        finally
        {
            Drop(vendor);
        }
    }
}

/// <summary>
/// Opens the payment receipt directly by payment ID. The seeded bill is 800 with one payment of
/// 300.
/// </summary>
public class ReportTestTests
{
    [Fact]
    public void ReceiptShowsThePaymentAndWhatIsLeft()
    {
        string vendor = InventoryDb.Unique("P043 Vendor");
        long vendorId = Site.Insert("INSERT INTO stkMstVendor (VendorName) VALUES (@v)", ("@v", vendor));
        long purchase = Site.Insert("INSERT INTO stkPurchase (FY, VendorID, BillDate, BillNo, PurchaseQty, TotalAmount) VALUES (@fy, @v, '2025-07-01', 4303, 2, 800)",
            ("@fy", InventoryDb.FY), ("@v", vendorId));
        long payment = Site.Insert("INSERT INTO stkPurchasePayment (FY, PurchaseID, PaymentDate, PaymentAmount, PaymentMode) VALUES (@fy, @p, '2025-07-05', 300, 'Cash')",
            ("@fy", InventoryDb.FY), ("@p", purchase));
        try
        {
            // The payment ID travels in the Id query string, so no form steps are needed.
            var site = Site.SignIn().Get("/Inventory/ReportTest.aspx?Id=" + payment);
            Assert.Contains(vendor, site.Html);
            // The page must show the payment date in day/month/year form.
            Assert.Contains("05/07/2025", site.Html);
            Assert.Contains(">300<", site.Html);
            // 500 is what is left: 800 total minus 300 paid.
            Assert.Contains(">500<", site.Html);
        }
        finally
        {
            Site.Sql("DELETE FROM stkPurchasePayment WHERE PurchaseID = @p", ("@p", purchase));
            Site.Sql("DELETE FROM stkPurchase WHERE ID = @p", ("@p", purchase));
            Site.Sql("DELETE FROM stkMstVendor WHERE ID = @v", ("@v", vendorId));
        }
    }

    [Fact]
    public void WithoutAPaymentNothingIsShown()
    {
        // Without an Id the page must show its message rather than fail.
        var site = Site.SignIn().Get("/Inventory/ReportTest.aspx");
        Assert.Contains("No payment found.", site.Html);
    }
}

/// <summary>
/// Records scraps for items from InventoryDb.Item(10, 15). Picking an item fills the amount with
/// 15, and a scrap of 2 is expected to cut stock from 10 to 8.
/// </summary>
public class ScrapTests
{
    [Fact]
    public void ScrapSavesAndLeavesStock()
    {
        var (category, item, itemName) = InventoryDb.Item(10, 15);
        try
        {
            // The item drop-down's postback fills the amount from the chosen item, which reads
            // back as 15.
            var site = Site.SignIn().Get("/Inventory/Scrap.aspx").Click("btnAddNew").Set("ddlItem", item.ToString()).Event("ddlItem");
            Assert.Equal("15", site.Fields[site.Fields.Keys.First(k => k.EndsWith("$txtAmount"))]);
            site.Set("txtQTY", "2").Set("ddlStatus", "Damaged").Set("txtRemarks", "P043 torn").Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Contains(itemName, site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM stkScrap WHERE ItemID = @i AND Qty = 2 AND Amount = 15 AND Status = 'Damaged' AND Remarks = 'P043 torn'",
                ("@i", item)));
            // Stock is expected to drop from 10 to 8, the 2 scrapped.
            Assert.Equal(8, Site.Count("SELECT StockInHand FROM stkMstItem WHERE ID = @i", ("@i", item)));
        }
        finally
        {
            Site.Sql("DELETE FROM stkScrap WHERE ItemID = @i", ("@i", item));
            InventoryDb.DropItem(category, item);
        }
    }

    [Fact]
    public void BlankAmountIsRefused()
    {
        var (category, item, itemName) = InventoryDb.Item(10, 15);
        try
        {
            // The amount that the postback filled in is cleared before Save, with quantity 2.
            var site = Site.SignIn().Get("/Inventory/Scrap.aspx").Click("btnAddNew").Set("ddlItem", item.ToString()).Event("ddlItem")
                .Set("txtAmount", "").Set("txtQTY", "2").Click("btnSave");
            Assert.DoesNotContain("Record Saved Successfully", site.Html);
            // A message containing "format" must appear, with no scrap row and stock still at 10.
            Assert.Contains("format", site.Html);
            Assert.Equal(0, Site.Count("SELECT COUNT(*) FROM stkScrap WHERE ItemID = @i", ("@i", item)));
            Assert.Equal(10, Site.Count("SELECT StockInHand FROM stkMstItem WHERE ID = @i", ("@i", item)));
        }
        finally
        {
            Site.Sql("DELETE FROM stkScrap WHERE ItemID = @i", ("@i", item));
            InventoryDb.DropItem(category, item);
        }
    }

    [Fact]
    public void EditingAScrapOntoAnotherItemMovesItAndItsStock()
    {
        // Both items start at stock 10, so moving the scrap shows up as one item back at 10 and
        // the other at 8.
        var (category, item, itemName) = InventoryDb.Item(10, 15);
        var (category2, item2, itemName2) = InventoryDb.Item(10, 15);
        // These remarks identify the scrap: the edit link is found by them, and cleanup deletes by
        // them because the scrap may end up on either item.
        string remarks = InventoryDb.Unique("P043 scrap");
        try
        {
            var site = Site.SignIn().Get("/Inventory/Scrap.aspx").Click("btnAddNew").Set("ddlItem", item.ToString()).Event("ddlItem");
            site.Set("txtQTY", "2").Set("ddlStatus", "Damaged").Set("txtRemarks", remarks).Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            site.Event(Site.RowLink(site.Html, remarks, "lnkEdit"));
            // Only the item changes on edit; quantity 2 and the remarks must carry over to the new
            // item.
            site.Set("ddlItem", item2.ToString()).Click("btnSave");
            Assert.Contains("Record Updated Successfully", site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM stkScrap WHERE ItemID = @i AND Qty = 2 AND Remarks = @r", ("@i", item2), ("@r", remarks)));
            Assert.Equal(10, Site.Count("SELECT StockInHand FROM stkMstItem WHERE ID = @i", ("@i", item)));
            Assert.Equal(8, Site.Count("SELECT StockInHand FROM stkMstItem WHERE ID = @i", ("@i", item2)));
        }
        finally
        {
            Site.Sql("DELETE FROM stkScrap WHERE Remarks = @r", ("@r", remarks));
            InventoryDb.DropItem(category, item);
            InventoryDb.DropItem(category2, item2);
        }
    }
}

/// <summary>
/// Covers opening due or advance entries for a student; Student seeds the admission that each test
/// looks up by admission number.
/// </summary>
public class FeeDueAdvTests
{
    static (long admission, string admissionNo, string student) Student()
    {
        // The admission number is a fixed prefix plus the first 8 hex digits of a new GUID, giving
        // each call its own number to search by.
        string admissionNo = "P043-" + Guid.NewGuid().ToString("N")[..8], student = InventoryDb.Unique("P043 Student");
        long id = Site.Insert("INSERT INTO tblAdmission (FY, BranchID, AdmissionNo, StudentName) VALUES (@fy, 1, @a, @s)",
            ("@fy", InventoryDb.FY), ("@a", admissionNo), ("@s", student));
        return (id, admissionNo, student);
    }

    [Fact]
    public void StudentsOpeningDueSaves()
    {
        var (admission, admissionNo, student) = Student();
        string bill = "F" + Guid.NewGuid().ToString("N")[..8];
        try
        {
            // The search must load the student, whose name has to appear before anything is saved.
            var site = Site.SignIn().Get("/Inventory/FeeDueAdv.aspx").Set("txtAdmissionNo", admissionNo).Click("btnAddmissionSearch");
            Assert.Contains(student, site.Html);
            // The date is typed day/month/year, and the query below expects it stored as
            // year-month-day.
            site.Set("txtDateSelect", "15/04/2025").Set("txtBillNo", bill).Set("txtDue", "150").Set("txtAdv", "0").Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Contains(bill, site.Html);
            // PersonName is never typed, so it must come from the admission that the search found.
            Assert.Equal(1, Site.Count(
                "SELECT COUNT(*) FROM stkSale WHERE AdmissionID = @a AND FY = @fy AND SaleBillNo = @b AND DueAmount = 150 AND AdvAmount = 0 AND SaleDate = '2025-04-15' AND PersonName = @s",
                ("@a", admission), ("@fy", InventoryDb.FY), ("@b", bill), ("@s", student)));
        }
        finally
        {
            Site.Sql("DELETE FROM stkSale WHERE AdmissionID = @a", ("@a", admission));
            Site.Sql("DELETE FROM tblAdmission WHERE ID = @a", ("@a", admission));
        }
    }

    [Fact]
    public void NeitherDueNorAdvanceIsRefused()
    {
        var (admission, admissionNo, student) = Student();
        try
        {
            var site = Site.SignIn().Get("/Inventory/FeeDueAdv.aspx").Set("txtAdmissionNo", admissionNo).Click("btnAddmissionSearch");
            // Due and advance are both 0, which must be refused with no sale row written.
            site.Set("txtBillNo", "F" + Guid.NewGuid().ToString("N")[..8]).Set("txtDue", "0").Set("txtAdv", "0").Click("btnSave");
            Assert.Contains("Due or Adv Can't be >0 and Both Amount > 0", WebUtility.HtmlDecode(site.Html));
            Assert.Equal(0, Site.Count("SELECT COUNT(*) FROM stkSale WHERE AdmissionID = @a", ("@a", admission)));
        }
        finally
        {
            Site.Sql("DELETE FROM stkSale WHERE AdmissionID = @a", ("@a", admission));
            Site.Sql("DELETE FROM tblAdmission WHERE ID = @a", ("@a", admission));
        }
    }
}

/// <summary>
/// Covers receiving money against the due amount of a seeded sale.
/// </summary>
public class DueAdvanceTests
{
    /// <summary>
    /// Seeds a sale of 500 with the given due and a fresh bill number; PaidAmount is not set here.
    /// </summary>
    static long Bill(string person, int due) =>
        Site.Insert("INSERT INTO stkSale (FY, PersonName, SaleBillNo, SaleDate, SaleAmount, DueAmount) VALUES (@fy, @p, @b, '2025-05-20', 500, @d)",
            ("@fy", InventoryDb.FY), ("@p", person), ("@b", "S" + Guid.NewGuid().ToString("N")[..8]), ("@d", due));

    [Fact]
    public void PartOfADueIsReceived()
    {
        string person = InventoryDb.Unique("P043 Buyer");
        long bill = Bill(person, 200);
        try
        {
            var site = Site.SignIn().Get("/Inventory/DueAdvance.aspx").Set("txtSearch", person).Click("ImgSearch");
            // The edit link sits in the search-result row that holds the person's name.
            site.Event(Site.RowLink(site.Html, person, "lnkEdit"));
            Assert.Equal("200", site.Fields[site.Fields.Keys.First(k => k.EndsWith("$txtDueAmount"))]);
            // Receiving 50 of the 200 due should leave due 150 and paid 50.
            site.Set("txtAmount", "50").Click("btnSave");
            Assert.Contains("Recieved!!..", site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM stkSale WHERE ID = @b AND DueAmount = 150 AND PaidAmount = 50", ("@b", bill)));
        }
        finally
        {
            Site.Sql("DELETE FROM stkSale WHERE ID = @b", ("@b", bill));
        }
    }

    [Fact]
    public void ReceivingMoreThanTheDueIsRefused()
    {
        string person = InventoryDb.Unique("P043 Buyer");
        long bill = Bill(person, 200);
        try
        {
            var site = Site.SignIn().Get("/Inventory/DueAdvance.aspx").Set("txtSearch", person).Click("ImgSearch");
            site.Event(Site.RowLink(site.Html, person, "lnkEdit"));
            // 500 is more than the 200 due, so the row must stay at due 200 and paid 0.
            site.Set("txtAmount", "500").Click("btnSave");
            Assert.DoesNotContain("Recieved!!..", site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM stkSale WHERE ID = @b AND DueAmount = 200 AND PaidAmount = 0", ("@b", bill)));
        }
        finally
        {
            Site.Sql("DELETE FROM stkSale WHERE ID = @b", ("@b", bill));
        }
    }
}
