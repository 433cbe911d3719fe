/*
 * Tests the fee head, fee group, late fee day slab and cash deposit pages and the online fee
 * workbook import page. Each test seeds or reads rows straight through Site.Sql, works the page
 * through a signed-in Site session and checks both the HTML and the stored rows. The asserts
 * expect what the pages save to carry BranchID 1, FY 2025-2026 and FYID 1. Names, codes and
 * transaction numbers get a GUID suffix so each test deletes only its own rows in finally. The
 * slab tests create a branch of their own so that the next slab's start is known.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Xunit;

namespace Tests;

static class FeeMastersDb
{
    /// <summary>
    /// The same unique suffix as FeeCollectionDb.Unique: the first 8 hex digits of a new GUID added
    /// to the prefix.
    /// </summary>
    public static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
}

/// <summary>
/// Tests of the fee head page.
/// </summary>
public class FeeHeadTests
{
    [Fact]
    public void SaveAddsAFeeHeadToTheBranchAndListsIt()
    {
        string name = FeeMastersDb.Unique("Head ");
        string code = FeeMastersDb.Unique("H");
        try
        {
            var site = Site.SignIn().Get("/Masters/FeeHeaderName.aspx");
            // The head gets order 7 and is marked editable before it is saved.
            site.Set("txtName", name).Set("txtShortCode", code).Set("txtOrder", "7").Set("ddlEditFee", "Yes").Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            // The head must be stored for branch 1 with the values entered.
            Assert.Equal(1L, Site.Count(
                "SELECT COUNT(*) FROM mstFeeHeader WHERE FeeHeaderName = @n AND FeeHeaderCode = @c AND OrderID = 7 AND EditFee = 'Yes' AND BranchID = 1",
                ("@n", name), ("@c", code)));
            // Searching by the short code must list the head's name.
            site.Set("txtSearchHeaderName", code).Click("btnSearch");
            Assert.Contains(name, site.Html);
        }
        finally
        {
            // The head is deleted by its unique code, whether or not the save succeeded.
            Site.Sql("DELETE FROM mstFeeHeader WHERE FeeHeaderCode = @c", ("@c", code));
        }
    }

    [Fact]
    public void ASecondHeadOfTheSameNameIsRefused()
    {
        string name = FeeMastersDb.Unique("Head ");
        try
        {
            // A head of the same name already exists under another code, so the page must refuse
            // the name itself.
            Site.Sql("INSERT INTO mstFeeHeader (FeeHeaderName, FeeHeaderCode, BranchID) VALUES (@n, @c, 1)", ("@n", name), ("@c", FeeMastersDb.Unique("H")));
            var site = Site.SignIn().Get("/Masters/FeeHeaderName.aspx");
            site.Set("txtName", name).Set("txtShortCode", FeeMastersDb.Unique("H")).Set("txtOrder", "1").Click("btnSave");
            Assert.Contains("Record Already Exists", site.Html);
            // Only the seeded head has that name after the refusal.
            Assert.Equal(1L, Site.Count("SELECT COUNT(*) FROM mstFeeHeader WHERE FeeHeaderName = @n", ("@n", name)));
        }
        finally
        {
            Site.Sql("DELETE FROM mstFeeHeader WHERE FeeHeaderName = @n", ("@n", name));
        }
    }
}

/// <summary>
/// Tests of the fee group page, where groups are master rows with TableName 'FeeGroup'.
/// </summary>
public class FeeGroupTests
{
    [Fact]
    public void SaveAddsAFeeGroupOfTheBranchAndYear()
    {
        string name = FeeMastersDb.Unique("Group ");
        try
        {
            var site = Site.SignIn().Get("/Masters/FeeGroup.aspx");
            // A short name and a unique full name are enough to save a group.
            site.Set("txtshortName", "G").Set("txtfullname", name).Click("btnSave");
            Assert.Contains("Record save Successfully", site.Html);
            Assert.Contains(name, site.Html);
            // The group must be stored for branch 1 in 2025-2026 with FYID 1.
            Assert.Equal(1L, Site.Count(
                "SELECT COUNT(*) FROM mstMasters WHERE TableName = 'FeeGroup' AND FullName = @n AND BranchID = 1 AND FY = '2025-2026' AND FYID = 1",
                ("@n", name)));
        }
        finally
        {
            Site.Sql("DELETE FROM mstMasters WHERE TableName = 'FeeGroup' AND FullName = @n", ("@n", name));
        }
    }

    [Fact]
    public void CopyBringsLastYearsGroupsIntoThisYear()
    {
        string name = FeeMastersDb.Unique("Old group ");
        try
        {
            // A group of branch 1 for the previous year 2024-2025, written without an FYID.
            Site.Sql("INSERT INTO mstMasters (TableName, ShortName, FullName, BranchID, FY) VALUES ('FeeGroup', 'OG', @n, 1, '2024-2025')", ("@n", name));
            var site = Site.SignIn().Get("/Masters/FeeGroup.aspx");
            // The previous year must appear on the page before the copy.
            Assert.Contains("2024-2025", site.Html);
            // The copy takes two clicks in this order: btnGCopy and then btnCOPY1.
            site.Click("btnGCopy").Click("btnCOPY1");
            Assert.Contains("Record Copy Successfully", site.Html);
            // The copy must make a row of the same name in 2025-2026 with FYID 1; cleanup deletes
            // both years' rows by name.
            Assert.Equal(1L, Site.Count(
                "SELECT COUNT(*) FROM mstMasters WHERE TableName = 'FeeGroup' AND FullName = @n AND BranchID = 1 AND FY = '2025-2026' AND FYID = 1",
                ("@n", name)));
        }
        finally
        {
            Site.Sql("DELETE FROM mstMasters WHERE TableName = 'FeeGroup' AND FullName = @n", ("@n", name));
        }
    }

    [Fact]
    public void AGroupNameTheBranchHasThisYearIsNotSavedAgain()
    {
        string name = FeeMastersDb.Unique("Group ");
        try
        {
            // The branch already has this group name in this year, so saving it under another
            // short name must fail.
            Site.Sql("INSERT INTO mstMasters (TableName, ShortName, FullName, BranchID, FY, FYID) VALUES ('FeeGroup', 'G', @n, 1, '2025-2026', 1)", ("@n", name));
            var site = Site.SignIn().Get("/Masters/FeeGroup.aspx");
            site.Set("txtshortName", "G2").Set("txtfullname", name).Click("btnSave");
            Assert.Contains("Record Not Save", site.Html);
            // Still a single row of that name.
            Assert.Equal(1L, Site.Count("SELECT COUNT(*) FROM mstMasters WHERE TableName = 'FeeGroup' AND FullName = @n", ("@n", name)));
        }
        finally
        {
            Site.Sql("DELETE FROM mstMasters WHERE TableName = 'FeeGroup' AND FullName = @n", ("@n", name));
        }
    }
}

/// <summary>
/// Tests of the late fee day slab page, where a branch's slabs of overdue days follow one another.
/// </summary>
public class LateFeeChargeDayTests
{
    // The slabs of a branch that no other test uses, so the next slab's start is known.
    static int NewBranch()
    {
        // The branch is found again by its unique short code.
        string code = FeeMastersDb.Unique("B");
        Site.Sql("INSERT INTO mstBranch (ShortCode, FullName) VALUES (@c, 'Late fee test branch')", ("@c", code));
        return Convert.ToInt32(Site.Scalar("SELECT ID FROM mstBranch WHERE ShortCode = @c", ("@c", code)));
    }

    [Fact]
    public void SaveAddsASlabThatStartsAfterTheLastOne()
    {
        int branch = NewBranch();
        try
        {
            // A 1–10 day slab charging 20, so the next slab should start at 11.
            Site.Sql("INSERT INTO mstFeeLateChargeDays (BranchID, FY, FYID, FromDays, ToDays, LateFeeCharge) VALUES (@b, '2025-2026', 1, 1, 10, 20)", ("@b", branch));
            var site = Site.SignIn().Get("/Masters/LateFeeChargeDay.aspx");
            // Choosing the branch posts its change event, which is when the From days box is
            // filled.
            site.Set("ddlBranch", branch.ToString()).Event("ddlBranch");
            // The box must hold 11, one more than the last slab's ToDays of 10; the pattern
            // accepts the value before or after the box's name.
            Assert.Matches("txtFromDays\"[^>]*value=\"11\"|value=\"11\"[^>]*txtFromDays", site.Html);
            // The search branch is set to the same branch before saving a slab from 11 to 20 days
            // that charges 50.
            site.Set("ddlSerachBranch", branch.ToString()).Set("txtToDays", "20").Set("txtLateCharge", "50").Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Equal(1L, Site.Count(
                "SELECT COUNT(*) FROM mstFeeLateChargeDays WHERE BranchID = @b AND FYID = 1 AND FromDays = 11 AND ToDays = 20 AND LateFeeCharge = 50",
                ("@b", branch)));
        }
        finally
        {
            // Slabs are deleted before the branch they belong to.
            Site.Sql("DELETE FROM mstFeeLateChargeDays WHERE BranchID = @b", ("@b", branch));
            Site.Sql("DELETE FROM mstBranch WHERE ID = @b", ("@b", branch));
        }
    }

    [Fact]
    public void ASlabEndingBeforeItStartsIsRefused()
    {
        int branch = NewBranch();
        try
        {
            var site = Site.SignIn().Get("/Masters/LateFeeChargeDay.aspx");
            site.Set("ddlBranch", branch.ToString()).Event("ddlBranch");
            // From 5 to 3 days ends before it starts, so nothing may be saved.
            site.Set("txtFromDays", "5").Set("txtToDays", "3").Set("txtLateCharge", "50").Click("btnSave");
            Assert.Contains("Please Insert Correct Value", site.Html);
            Assert.Equal(0L, Site.Count("SELECT COUNT(*) FROM mstFeeLateChargeDays WHERE BranchID = @b", ("@b", branch)));
        }
        finally
        {
            Site.Sql("DELETE FROM mstFeeLateChargeDays WHERE BranchID = @b", ("@b", branch));
            Site.Sql("DELETE FROM mstBranch WHERE ID = @b", ("@b", branch));
        }
    }

    [Fact]
    public void UpdatingASlabToEndBeforeItStartsIsRefused()
    {
        int branch = NewBranch();
        try
        {
            // The charge 7341 is a value no other column shows, so RowLink can find this row's
            // edit link by it.
            Site.Sql("INSERT INTO mstFeeLateChargeDays (BranchID, FY, FYID, FromDays, ToDays, LateFeeCharge) VALUES (@b, '2025-2026', 1, 1, 10, 7341)", ("@b", branch));
            var site = Site.SignIn().Get("/Masters/LateFeeChargeDay.aspx");
            site.Set("ddlSerachBranch", branch.ToString()).Event("ddlSerachBranch");
            site.Event(Site.RowLink(site.Html, "7341", "lnkEdit"));
            // The loaded slab is changed to 5–3 and saved.
            site.Set("txtFromDays", "5").Set("txtToDays", "3").Click("btnSave");
            Assert.Contains("Please Insert Correct Value", site.Html);
            // The slab is still 1–10 after the refusal.
            Assert.Equal(1L, Site.Count("SELECT COUNT(*) FROM mstFeeLateChargeDays WHERE BranchID = @b AND FromDays = 1 AND ToDays = 10", ("@b", branch)));
        }
        finally
        {
            Site.Sql("DELETE FROM mstFeeLateChargeDays WHERE BranchID = @b", ("@b", branch));
            Site.Sql("DELETE FROM mstBranch WHERE ID = @b", ("@b", branch));
        }
    }
}

/// <summary>
/// Tests of the cash deposit page.
/// </summary>
public class CashDepositTests
{
    [Fact]
    public void SaveRecordsTheDepositAndListsIt()
    {
        string by = FeeMastersDb.Unique("Depositor ");
        try
        {
            var site = Site.SignIn().Get("/Fees/CashDeposit.aspx");
            // Dates are entered as dd/MM/yyyy, so 05/03/2026 is 5 March and must be stored as
            // 2026-03-05.
            site.Set("txtDate", "05/03/2026").Set("txtDepositAmount", "1500").Set("txtDepositBY", by).Set("txtRemarks", "bank").Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Contains(by, site.Html);
            // The deposit is stored for branch 1 in 2025-2026.
            Assert.Equal(1L, Site.Count(
                "SELECT COUNT(*) FROM tblCashDeposit WHERE DepositBy = @by AND DepositDate = '2026-03-05' AND DepositAmount = 1500 AND BranchID = 1 AND FY = '2025-2026'",
                ("@by", by)));
        }
        finally
        {
            Site.Sql("DELETE FROM tblCashDeposit WHERE DepositBy = @by", ("@by", by));
        }
    }

    [Fact]
    public void ChoosingADayShowsTheCashTheBranchReceivedThatDay()
    {
        string receipt = FeeMastersDb.Unique("R");
        try
        {
            // Two receipts of branch 1 on 17 January 2026 under one unique receipt number: 1234.50
            // in cash and 999 by cheque.
            Site.Sql("INSERT INTO tblFee (FY, BranchID, AdmissionID, ReceiptNo, ReceiptDate, PaidAmount, PayMode) VALUES ('2025-2026', 1, 1, @r, '2026-01-17', 1234.50, 'Cash')", ("@r", receipt));
            Site.Sql("INSERT INTO tblFee (FY, BranchID, AdmissionID, ReceiptNo, ReceiptDate, PaidAmount, PayMode) VALUES ('2025-2026', 1, 1, @r, '2026-01-17', 999, 'Cheque')", ("@r", receipt));
            var site = Site.SignIn().Get("/Fees/CashDeposit.aspx");
            // Changing the date posts its event, which fills the cash received label.
            site.Set("txtDate", "17/01/2026").Event("txtDate");
            // Only the cash receipt counts, so the label shows 1234.50 and not 2233.50.
            Assert.Matches("lblCashRecived\"[^>]*>1234.50<", site.Html);
        }
        finally
        {
            Site.Sql("DELETE FROM tblFee WHERE ReceiptNo = @r", ("@r", receipt));
        }
    }

    [Fact]
    public void EditLoadsTheDepositAndSaveUpdatesIt()
    {
        string by = FeeMastersDb.Unique("Depositor ");
        try
        {
            // A deposit written directly, found later by its unique depositor name.
            Site.Sql("INSERT INTO tblCashDeposit (FY, BranchID, DepositDate, DepositAmount, DepositBy, Remarks, UserID, EntryDate) VALUES ('2025-2026', 1, '2026-03-05', 1500, @by, 'bank', 1, NOW())", ("@by", by));
            var site = Site.SignIn().Get("/Fees/CashDeposit.aspx");
            // The edit link is found by the row containing the depositor's name.
            site.Event(Site.RowLink(site.Html, by, "lnkEdit"));
            // The stored date must come back in dd/MM/yyyy form.
            Assert.Equal("05/03/2026", site.Fields["ctl00$ContentPlaceHolder1$txtDate"]);
            Assert.Equal(by, site.Fields["ctl00$ContentPlaceHolder1$txtDepositBY"]);
            site.Set("txtDepositAmount", "1750").Click("btnSave");
            Assert.Contains("Record Updated Successfully", site.Html);
            // Updating must change the one row and not add a second.
            Assert.Equal(1L, Site.Count("SELECT COUNT(*) FROM tblCashDeposit WHERE DepositBy = @by", ("@by", by)));
            // The amount becomes 1750 while the date and remarks stay as stored.
            Assert.Equal(1L, Site.Count("SELECT COUNT(*) FROM tblCashDeposit WHERE DepositBy = @by AND DepositAmount = 1750 AND DepositDate = '2026-03-05' AND Remarks = 'bank'", ("@by", by)));
        }
        finally
        {
            Site.Sql("DELETE FROM tblCashDeposit WHERE DepositBy = @by", ("@by", by));
        }
    }

    [Fact]
    public void ADateNotInDayMonthYearFormIsRefused()
    {
        string by = FeeMastersDb.Unique("Depositor ");
        try
        {
            var site = Site.SignIn().Get("/Fees/CashDeposit.aspx");
            // 5/3/2026 has no leading zeros, so it does not fit dd/MM/yyyy and must be refused.
            site.Set("txtDate", "5/3/2026").Set("txtDepositAmount", "100").Set("txtDepositBY", by).Click("btnSave");
            Assert.Contains("Please enter a valid date in dd/MM/yyyy format.", site.Html);
            Assert.Equal(0L, Site.Count("SELECT COUNT(*) FROM tblCashDeposit WHERE DepositBy = @by", ("@by", by)));
        }
        finally
        {
            Site.Sql("DELETE FROM tblCashDeposit WHERE DepositBy = @by", ("@by", by));
        }
    }
}

/// <summary>
/// Tests of the page that imports the gateway's transaction log workbook and reports the upload.
/// </summary>
public class OnlineFeeImportTests
{
    static readonly string[] Columns = ("MerchantName,MerchantID,ClientCode,AtomTxnID,MerchantTxnID,Amount,Currency,TxnDate,Product,TxnType,BankName,TxnStatus,ReconStatus,BankRefNo,AuthNo.,CustomerAcc.No.,IFSCCode,SettlementDate,MerchantType,Discriminator,EMIBank,CardIssuingBank,EMITenure,Udf1,Udf2,Udf3,Udf4,Udf9,CardNumber,EMIStatus,EMIReason,EMIDate,TxnCharges,GST(18%),SBCess,KrishiKalyanCess,TotalChargeable,NetAmounttobePaid,AddressLine1,AddressLine2,Country,State,City,ZipCode,Description,RefundAmount,RefundInitiatedDate,RefundProcessedDate,RefundClosedDate,RefundClosingRemarks,CardType,Scheme,BeneficiaryName,IMPSStatus").Split(',');

    // A workbook (.xlsx) with the gateway's sheet TransactionSoleLog: the header row and one transaction.
    static byte[] Workbook(string txnId)
    {
        // One transaction row: the given values under MerchantTxnID, Amount and TxnStatus, blank
        // everywhere else.
        string[] row = Columns.Select(c => c switch { "MerchantTxnID" => txnId, "Amount" => "2500", "TxnStatus" => "SUCCESS", _ => "" }).ToArray();
        // The shared string table lists all header names and then the row's non-blank values;
        // Distinct keeps the first occurrence in order, so a value's position in this array is its
        // table index.
        string[] strings = Columns.Concat(row.Where(v => v != "")).Distinct().ToArray();
        // A blank value writes no cell at all, so the row holds only the three filled columns.
        string Cell(int r, int c, string v) =>
            v == "" ? "" : $"<c r=\"{Ref(c)}{r}\" t=\"s\"><v>{Array.IndexOf(strings, v)}</v></c>";
        // Column letters for a zero-based index with at most two letters: 0 gives A, 26 gives AA
        // (c / 26 - 1 = 0, c % 26 = 0) and 53 gives BB.
        static string Ref(int c) => c < 26 ? ((char)('A' + c)).ToString() : ((char)('A' + c / 26 - 1)).ToString() + (char)('A' + c % 26);
        string sheet = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheetData>"
            + "<row r=\"1\">" + string.Concat(Columns.Select((v, c) => Cell(1, c, v))) + "</row>"
            + "<row r=\"2\">" + string.Concat(row.Select((v, c) => Cell(2, c, v))) + "</row>"
            + "</sheetData></worksheet>";
        // The shared strings in the order of the array above, escaped for XML.
        string shared = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><sst xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\">"
            + string.Concat(strings.Select(s => "<si><t>" + System.Security.SecurityElement.Escape(s) + "</t></si>")) + "</sst>";
        // The same six package parts a reader needs: content types, root relation, workbook,
        // workbook relations, the sheet and the shared strings.
        var parts = new (string, string)[]
        {
            ("[Content_Types].xml", "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/><Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/><Override PartName=\"/xl/worksheets/sheet1.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/><Override PartName=\"/xl/sharedStrings.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sharedStrings+xml\"/></Types>"),
            ("_rels/.rels", "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>"),
            ("xl/workbook.xml", "<?xml version=\"1.0\" encoding=\"UTF-8\"?><workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\"><sheets><sheet name=\"TransactionSoleLog\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>"),
            ("xl/_rels/workbook.xml.rels", "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet\" Target=\"worksheets/sheet1.xml\"/><Relationship Id=\"rId2\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/sharedStrings\" Target=\"sharedStrings.xml\"/></Relationships>"),
            ("xl/worksheets/sheet1.xml", sheet),
            ("xl/sharedStrings.xml", shared),
        };
        using var stream = new MemoryStream();
        // leaveOpen is true so the stream survives the archive; the archive is disposed at the end
        // of this block, before ToArray, so the archive is complete when it is read.
        using (var zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
            foreach (var (name, text) in parts)
            {
                // Each entry's stream is disposed at the end of its iteration, before the next
                // entry is created.
                using var entry = zip.CreateEntry(name).Open();
                var bytes = Encoding.UTF8.GetBytes(text);
                entry.Write(bytes, 0, bytes.Length);
            }
        return stream.ToArray();
    }

    [Fact]
    public void UploadedGatewayLogRowsAreImported()
    {
        string txn = FeeMastersDb.Unique("TXN");
        try
        {
            var site = Site.SignIn().Get("/Fees/OnlineFExcelExport.aspx");
            // The workbook is posted through FileUpload1 with btnUpload, under the transaction
            // number plus .xlsx.
            string html = site.Upload("FileUpload1", txn + ".xlsx", Workbook(txn), "btnUpload").Html;
            Assert.Contains("Your file uploaded successfully", html);
            // The imported row holds the amount as the text 2500.
            Assert.Equal("2500", Site.Scalar("SELECT Amount FROM Pelderix_TblOnlineFees WHERE MerchantTxnID = @t AND TxnStatus = 'SUCCESS'", ("@t", txn)));
        }
        finally
        {
            Site.Sql("DELETE FROM Pelderix_TblOnlineFees WHERE MerchantTxnID = @t", ("@t", txn));
            // Removes the uploaded file of that name under Web/Media, reached four levels above
            // the test binaries' directory.
            File.Delete(Path.Combine(AppContext.BaseDirectory, "../../../../Web/Media", txn + ".xlsx"));
        }
    }

    [Fact]
    public void UploadWithoutAFileIsRefused()
    {
        var site = Site.SignIn().Get("/Fees/OnlineFExcelExport.aspx");
        // An upload with no file name and no content must be refused as an invalid file name.
        string html = site.Upload("FileUpload1", "", Array.Empty<byte>(), "btnUpload").Html;
        Assert.Contains("Invalid file name", html);
    }
}
