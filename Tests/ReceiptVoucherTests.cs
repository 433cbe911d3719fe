/*
 * Tests the receipt voucher page: finding a student by admission number or from the search list,
 * saving and printing a receipt, editing a stored receipt, and refusing an unknown admission
 * number. VoucherDb supplies unique names and a ledger row; the payment voucher tests use it too.
 * Students are inserted under the fixed StudentID, so every check and cleanup targets that one ID,
 * while vouchers are found and deleted by their unique description.
 */
using System;
using System.Net;
using Xunit;

namespace Tests;

/// <summary>Test data of the voucher pages (Masters/FeeDueAdv.aspx receipts, Masters/PaymentVoucher.aspx payments).</summary>
public static class VoucherDb
{
    /// <summary>
    /// Appends a space and the first eight lowercase hex digits of a new Guid, for example "P051
    /// Fees" plus " 1a2b3c4d".
    /// </summary>
    public static string Unique(string prefix) => prefix + " " + Guid.NewGuid().ToString("N").Substring(0, 8);

    /// <summary>A ledger (mstMasters 'Ledger') of the test's own; returns its ID.</summary>
    public static int Ledger(string name)
    {
        // The ledger is read back by its full name, so the name must be unique for Convert to get
        // this ledger's ID.
        Site.Sql("INSERT INTO mstMasters (TableName, ShortName, FullName) VALUES ('Ledger', 'P051', @n)", ("@n", name));
        return Convert.ToInt32(Site.Scalar("SELECT ID FROM mstMasters WHERE TableName = 'Ledger' AND FullName = @n", ("@n", name)));
    }
}

public class ReceiptVoucherTests
{
    const int StudentID = 51001;

    /// <summary>
    /// The student is inserted with the fixed StudentID, no class, branch 1 and year 2025-2026;
    /// each test that adds one deletes it by that ID in finally.
    /// </summary>
    static void AddStudent(string admissionNo, string name)
    {
        Site.Sql("INSERT INTO tblAdmission (ID, FY, BranchID, AdmissionNo, StudentName, AdmitClassID) VALUES (@id, '2025-2026', 1, @no, @n, NULL)",
            ("@id", StudentID), ("@no", admissionNo), ("@n", name));
    }

    [Fact]
    public void ReceiptFromAStudentFoundByAdmissionNoSavesAndPrints()
    {
        string ledger = VoucherDb.Unique("P051 Fees");
        string student = VoucherDb.Unique("P051 Student");
        string admissionNo = "P051-" + Guid.NewGuid().ToString("N").Substring(0, 6);
        string desc = VoucherDb.Unique("P051 receipt");
        try
        {
            int ledgerId = VoucherDb.Ledger(ledger);
            AddStudent(admissionNo, student);
            // The student is found by the unique admission number before the receipt fields are
            // filled.
            var site = Site.SignIn().Get("/Masters/FeeDueAdv.aspx").Click("btnAddNew")
                .Set("txtAdmissionNo", admissionNo).Click("btnAddmissionSearch");
            Assert.Contains(student, site.Html);
            // No payment mode is picked, so the count below expects Cash, with the payer recorded
            // as the student's name.
            site.Set("DDLAccount", ledgerId.ToString()).Set("txtamount", "750").Set("txtdesc", desc).Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Contains(desc, site.Html);
            Assert.Equal(1L, Site.Count(
                "SELECT COUNT(*) FROM tblVoucher WHERE Description = @d AND Type = 'R' AND FY = '2025-2026' AND StudentEmpID = @s AND Vendorid = @l AND Amount = 750 AND Paymentmode = 'Cash' AND Amountgivento = @n",
                ("@d", desc), ("@s", StudentID), ("@l", ledgerId), ("@n", student)));

            // Printing must lead to the report viewer, and the receipt it shows must carry the
            // student, the description and the word Receipt.
            site.Click("btnPrint");
            Assert.Equal("/elsaTec/ReportViewer.aspx", site.Location);
            Assert.Contains(student, site.Html);
            Assert.Contains(desc, site.Html);
            Assert.Contains("Receipt", site.Html);
        }
        finally
        {
            Site.Sql("DELETE FROM tblVoucher WHERE Description = @d", ("@d", desc));
            Site.Sql("DELETE FROM tblAdmission WHERE ID = @id", ("@id", StudentID));
            Site.Sql("DELETE FROM mstMasters WHERE TableName = 'Ledger' AND FullName = @n", ("@n", ledger));
        }
    }

    [Fact]
    public void StudentPickedFromTheSearchListFillsTheReceipt()
    {
        string student = VoucherDb.Unique("P051 Pick");
        string admissionNo = "P051-" + Guid.NewGuid().ToString("N").Substring(0, 6);
        try
        {
            AddStudent(admissionNo, student);
            var site = Site.SignIn().Get("/Masters/FeeDueAdv.aspx").Click("btnAddNew").Click("btnSearchAllStudent")
                .Set("txtAdmno", admissionNo).Click("ImagebtnSearchAlladmissionNo");
            Assert.Contains(student, site.Html);
            // Takes the name of the first input ending in $chk, the checkbox in the first row of
            // the search results.
            string chk = System.Text.RegularExpressions.Regex.Match(site.Html, @"name=""([^""]*\$chk)""").Groups[1].Value;
            site.Set(chk, "on").Event("chk");
            Assert.Contains("value=\"" + student + "\"", site.Html);
            Assert.Contains("value=\"" + admissionNo + "\"", site.Html);
            // The student's ID must appear as a span's text once the row is picked.
            Assert.Matches(">" + StudentID + "</span>", site.Html);
        }
        finally
        {
            Site.Sql("DELETE FROM tblAdmission WHERE ID = @id", ("@id", StudentID));
        }
    }

    [Fact]
    public void EditedReceiptIsUpdated()
    {
        string desc = VoucherDb.Unique("P051 edit");
        try
        {
            // The receipt is stored without a student and is found through the name search box by
            // its description.
            Site.Sql("INSERT INTO tblVoucher (FY, Type, VoucherNo, Voucherdate, Amountgivento, Amount, Description, Paymentmode) VALUES ('2025-2026', 'R', 9051, CURDATE(), 'P051 Payer', 100, @d, 'Cash')",
                ("@d", desc));
            int id = Convert.ToInt32(Site.Scalar("SELECT ID FROM tblVoucher WHERE Description = @d", ("@d", desc)));
            var site = Site.SignIn().Get("/Masters/FeeDueAdv.aspx").Set("txtSearchStuName", desc).Click("btnSearch");
            Assert.Contains(desc, site.Html);
            // The edit link switches the form to Update mode and loads the stored payer.
            site.Event("lnkEdit");
            Assert.Contains("value=\"Update\"", site.Html);
            Assert.Contains("P051 Payer", site.Html);
            site.Set("txtamount", "125").Click("btnSave");
            Assert.Contains("Record Updated Successfully", site.Html);
            Assert.Equal(125m, Convert.ToDecimal(Site.Scalar("SELECT Amount FROM tblVoucher WHERE ID = @id", ("@id", id))));
        }
        finally
        {
            // The test browser posts a text area back with the line break that follows <textarea>.
            Site.Sql("DELETE FROM tblVoucher WHERE Description LIKE CONCAT('%', @d)", ("@d", desc));
        }
    }

    [Fact]
    public void UnknownAdmissionNoIsRefused()
    {
        // This admission number was never inserted, so the search must report that the student
        // does not exist.
        var site = Site.SignIn().Get("/Masters/FeeDueAdv.aspx").Click("btnAddNew")
            .Set("txtAdmissionNo", "P051-NONE-" + Guid.NewGuid().ToString("N").Substring(0, 6)).Click("btnAddmissionSearch");
        Assert.Contains("Student Not Exists..", site.Html);
    }
}
