/*
 * Drives the cheque bounce, fee concession and custom report pages through a signed-in Site and
 * checks the rows those pages leave behind. FeeConcessionDb inserts masters, students and cheque
 * receipts in branch 1 under one session year, with names made unique per run, and removes them
 * children first. Each test builds its rows before a try and deletes them in finally, so a failed
 * assert still cleans up. A step sets fields, clicks a button or raises an event, and its check
 * pairs a message in the returned HTML with a COUNT on the table the page should have changed or
 * left alone.
 */
using System;
using Xunit;

namespace Tests;

/// <summary>Test data of the fee concession, cheque bounce and custom report tests: each test makes its own rows and removes them.</summary>
static class FeeConcessionDb
{
    /// <summary>
    /// Session year of every row these helpers insert; the concession test checks that a row saved
    /// through the page carries this same year, so the page and these helpers have to agree on it.
    /// </summary>
    public const string FY = "2025-2026";
    /// <summary>
    /// Appends the first 8 of the 32 hex digits of a new GUID in "N" form, so "CQ" gives a
    /// 10-character cheque no.; this keeps each run's rows and HTML checks apart from other data.
    /// </summary>
    public static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 8);

    /// <summary>
    /// Adds an mstMasters row of the given table with short and full name both set to name; callers
    /// keep the returned value as the row's id, post it as a dropdown value and later pass it to
    /// RemoveMaster.
    /// </summary>
    public static long Master(string table, string name) =>
        Site.Insert("INSERT INTO mstMasters (TableName, ShortName, FullName) VALUES (@t, @n, @n)", ("@t", table), ("@n", name));

    /// <summary>
    /// The student name becomes "Student " plus the admission no., the text tests later look for in
    /// list HTML; NULLIF stores the default fee group 0 as NULL rather than 0.
    /// </summary>
    public static long Student(string admissionNo, long feeGroupId = 0) =>
        Site.Insert("INSERT INTO tblAdmission (FY, BranchID, AdmissionNo, StudentName, FatherName, FeeGroupID) " +
               "VALUES (@fy, 1, @no, CONCAT('Student ', @no), 'Father', NULLIF(@g, 0))",
               ("@fy", FY), ("@no", admissionNo), ("@g", feeGroupId));

    /// <summary>A receipt of the student paid by the cheque of the bank.</summary>
    public static long ChequeReceipt(long admissionId, string receiptNo, string chequeNo, long bankId) =>
        Site.Insert("INSERT INTO tblFee (FY, BranchID, AdmissionID, ReceiptNo, ReceiptDate, FeeType, Months, TotalAmount, PaidAmount, " +
               "PayMode, ChequeNo, BankID, CheqDate) VALUES (@fy, 1, @a, @r, CURDATE(), 'Regular', 'April', 1200, 1200, 'Cheque', @c, @b, CURDATE())",
               ("@fy", FY), ("@a", admissionId), ("@r", receiptNo), ("@c", chequeNo), ("@b", bankId));

    public static void RemoveStudent(long id)
    {
        // Bounces are reached only through a join on their receipt's AdmissionID, so they have to
        // go before the receipts are deleted on the next line; afterwards the join would match
        // nothing and the bounces would stay.
        Site.Sql("DELETE b FROM tblChequeBounce b JOIN tblFee f ON f.ID = b.FeeID WHERE f.AdmissionID = @a", ("@a", id));
        Site.Sql("DELETE FROM tblFee WHERE AdmissionID = @a", ("@a", id));
        Site.Sql("DELETE FROM mstFeeConcession WHERE AdmissionID = @a", ("@a", id));
        Site.Sql("DELETE FROM tblAdmission WHERE ID = @a", ("@a", id));
    }

    /// <summary>
    /// Removes one mstMasters row by id whatever its table, so banks, bounce reasons, concession
    /// categories and fee groups all go through here.
    /// </summary>
    public static void RemoveMaster(long id) => Site.Sql("DELETE FROM mstMasters WHERE ID = @i", ("@i", id));
}

public class ChequeBounceTests
{
    /// <summary>A student's receipt paid by a cheque of a bank of the test's own, found on the add form by the bank and
    /// the cheque no.; the test is given the page, the admission no., the bounce reason's and the receipt's ids.</summary>
    static void WithChequeFound(string prefix, Action<Site, string, long, long> test)
    {
        // A unique admission no. and cheque no., and below them a bank and reason made for this
        // run only, so the cheque search finds just this test's receipt and the ids posted to the
        // dropdowns exist.
        string adm = FeeConcessionDb.Unique(prefix);
        string cheque = FeeConcessionDb.Unique("CQ");
        long bank = FeeConcessionDb.Master("Bank", FeeConcessionDb.Unique("P004 Bank "));
        long reason = FeeConcessionDb.Master("ChqBounceReason", FeeConcessionDb.Unique("P004 Funds "));
        long student = FeeConcessionDb.Student(adm);
        // The receipt no. is the admission no. plus "-R1", the text callers look for in the found
        // grid.
        long fee = FeeConcessionDb.ChequeReceipt(student, adm + "-R1", cheque, bank);
        try
        {
            var site = Site.SignIn().Get("/Fees/CheqBounceDetail.aspx").Click("btnAddNew");
            // Setting the bank and cheque no. and then raising the cheque box's change event is
            // what fills the receipt grid; the callback starts from that filled grid.
            site.Set("ddlBank", bank.ToString()).Set("txtChequeNo", cheque).Event("txtChequeNo");
            test(site, adm, reason, fee);
        }
        finally
        {
            // Runs even when the callback throws: the student goes first with its receipt and any
            // bounce, then the bank that receipt names, then the reason.
            FeeConcessionDb.RemoveStudent(student);
            FeeConcessionDb.RemoveMaster(bank);
            FeeConcessionDb.RemoveMaster(reason);
        }
    }

    [Fact]
    public void SaveBouncesTheTickedReceiptsChequeAndListsIt()
    {
        WithChequeFound("P004B", (site, adm, reason, fee) =>
        {
            Assert.Contains(adm + "-R1", site.Html);
            // Full posted name of the check box in the grid row named ctl02, the first data row
            // under ASP.NET's grid naming; "on" is what a ticked check box posts.
            site.Set("ctl00$ContentPlaceHolder1$grdCheqGridBind$ctl02$chk", "on")
                .Set("txtChequeBounceDate", "05/01/2026").Set("ddlChequeBounceReasonID", reason.ToString()).Click("btnSave");
            Assert.Contains("Cheque Bounce Successfully", site.Html);
            // A bounce marks the receipt both bounced and cancelled; exactly one row must match
            // the id with both flags true.
            Assert.Equal(1L, Site.Count("SELECT COUNT(*) FROM tblFee WHERE ID = @f AND ChequeBounce = TRUE AND Cancel = TRUE", ("@f", fee)));
            // One bounce row ties the receipt to the reason and the date; the typed date and the
            // stored ISO date agree when the form's text is read day first.
            Assert.Equal(1L, Site.Count("SELECT COUNT(*) FROM tblChequeBounce WHERE FeeID = @f AND ChequeBounceReasonID = @r AND ChequeBounceDate = '2026-01-05'",
                ("@f", fee), ("@r", reason)));

            // Searching the list by admission no. finds the student by its generated name, and the
            // bounce date comes back in the form it was typed.
            site.Set("txtSearchStudentName", adm).Click("imgbtnSearch");
            Assert.Contains("Student " + adm, site.Html);
            Assert.Contains("05/01/2026", site.Html);
        });
    }

    [Fact]
    public void SaveWithNoReceiptTickedBouncesNothing()
    {
        WithChequeFound("P004N", (site, adm, reason, fee) =>
        {
            // Date and reason are given, so the missing tick is the only thing lacking from the
            // save.
            site.Set("txtChequeBounceDate", "05/01/2026").Set("ddlChequeBounceReasonID", reason.ToString()).Click("btnSave");
            Assert.Contains("Record Not Saved", site.Html);
            // ChequeBounce OR Cancel counts the receipt if either flag was set, so any partial
            // change fails the check.
            Assert.Equal(0L, Site.Count("SELECT COUNT(*) FROM tblFee WHERE ID = @f AND (ChequeBounce OR Cancel)", ("@f", fee)));
            Assert.Equal(0L, Site.Count("SELECT COUNT(*) FROM tblChequeBounce WHERE FeeID = @f", ("@f", fee)));
        });
    }

    [Fact]
    public void SaveWithALaterReceiptLeftUntickedSaysBounced()
    {
        string adm = FeeConcessionDb.Unique("P004U");
        string cheque = FeeConcessionDb.Unique("CQ");
        long bank = FeeConcessionDb.Master("Bank", FeeConcessionDb.Unique("P004 Bank "));
        long reason = FeeConcessionDb.Master("ChqBounceReason", FeeConcessionDb.Unique("P004 Funds "));
        // The second student's admission no. is the first's plus "S"; each gets a receipt on the
        // same cheque below.
        long student = FeeConcessionDb.Student(adm), student2 = FeeConcessionDb.Student(adm + "S");
        // Same bank and cheque no. on both receipts, so one cheque search lists both in one grid;
        // only the students' ids are kept, for cleanup.
        FeeConcessionDb.ChequeReceipt(student, adm + "-R1", cheque, bank);
        FeeConcessionDb.ChequeReceipt(student2, adm + "-R2", cheque, bank);
        try
        {
            var site = Site.SignIn().Get("/Fees/CheqBounceDetail.aspx").Click("btnAddNew");
            site.Set("ddlBank", bank.ToString()).Set("txtChequeNo", cheque).Event("txtChequeNo");
            Assert.Contains(adm + "-R2", site.Html);
            site.Set("ctl00$ContentPlaceHolder1$grdCheqGridBind$ctl02$chk", "on")
                .Set("txtChequeBounceDate", "05/01/2026").Set("ddlChequeBounceReasonID", reason.ToString()).Click("btnSave");
            // Exactly one of the two students' receipts is bounced, so the unticked row was
            // skipped rather than bounced too.
            Assert.Equal(1L, Site.Count("SELECT COUNT(*) FROM tblFee WHERE AdmissionID IN (@a, @b) AND ChequeBounce = TRUE", ("@a", student), ("@b", student2)));
            // The success message shows and the refusal message does not, though a listed row was
            // left unticked.
            Assert.Contains("Cheque Bounce Successfully", site.Html);
            Assert.DoesNotContain("Record Not Saved", site.Html);
        }
        finally
        {
            FeeConcessionDb.RemoveStudent(student);
            FeeConcessionDb.RemoveStudent(student2);
            FeeConcessionDb.RemoveMaster(bank);
            FeeConcessionDb.RemoveMaster(reason);
        }
    }

    [Fact]
    public void DeleteTakesTheBounceBackAndTheReceiptCountsAgain()
    {
        string adm = FeeConcessionDb.Unique("P004D");
        long bank = FeeConcessionDb.Master("Bank", FeeConcessionDb.Unique("P004 Bank "));
        long student = FeeConcessionDb.Student(adm);
        long fee = FeeConcessionDb.ChequeReceipt(student, adm + "-R1", FeeConcessionDb.Unique("CQ"), bank);
        // Puts the receipt in the state a bounce save leaves, bounced and cancelled, with the
        // bounce row written next; that bounce row carries no reason id.
        Site.Sql("UPDATE tblFee SET ChequeBounce = TRUE, Cancel = TRUE WHERE ID = @f", ("@f", fee));
        Site.Sql("INSERT INTO tblChequeBounce (FY, BranchID, FeeID, ReceiptNo, ChequeBounceDate) VALUES (@fy, 1, @f, @r, '2026-01-05')",
            ("@fy", FeeConcessionDb.FY), ("@f", fee), ("@r", adm + "-R1"));
        try
        {
            var site = Site.SignIn().Get("/Fees/CheqBounceDetail.aspx").Set("txtSearchStudentName", adm).Click("imgbtnSearch");
            Assert.Contains("Student " + adm, site.Html);
            // Raising the delete link's event deletes the bounce the search listed.
            site.Event("lnkDelete");
            Assert.Contains("Record Deleted Successfully", site.Html);
            Assert.Equal(0L, Site.Count("SELECT COUNT(*) FROM tblChequeBounce WHERE FeeID = @f", ("@f", fee)));
            // Both flags are back to false, so the delete undoes what a save sets on the receipt,
            // not only the bounce row.
            Assert.Equal(1L, Site.Count("SELECT COUNT(*) FROM tblFee WHERE ID = @f AND ChequeBounce = FALSE AND Cancel = FALSE", ("@f", fee)));
        }
        finally
        {
            FeeConcessionDb.RemoveStudent(student);
            FeeConcessionDb.RemoveMaster(bank);
        }
    }
}

/// <summary>
/// Tests of FeeConcession.aspx: a concession of a category on a fee head with no student, its edit
/// to a percent, and a student's own concession with and without a category.
/// </summary>
public class FeeConcessionTests
{
    /// <summary>
    /// Adds a branch 1 fee head of the session year with the name as both name and code and order
    /// 1; the returned value is used as the head id.
    /// </summary>
    static long FeeHead(string name) =>
        Site.Insert("INSERT INTO mstFeeHeader (FeeHeaderName, FeeHeaderCode, BranchID, FY, OrderID) VALUES (@n, @n, 1, @fy, 1)",
            ("@n", name), ("@fy", FeeConcessionDb.FY));

    [Fact]
    public void SaveKeepsACommonConcessionOfACategoryOnAFeeHead()
    {
        long category = FeeConcessionDb.Master("ConcCategory", FeeConcessionDb.Unique("P004 Staff Ward "));
        long head = FeeHead(FeeConcessionDb.Unique("P004 Tuition "));
        try
        {
            var site = Site.SignIn().Get("/Masters/FeeConcession.aspx").Click("btnAddNew");
            site.Set("ddlBranch", "1").Set("ddlConcession", category.ToString()).Set("ddlHeader", head.ToString())
                .Set("ddlAmountType", "1").Set("txtAmount", "500").Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            // The page-saved row has no AdmissionID; amount type 1 puts 500 into ConcessionAmount
            // and leaves ConcessionPercent at 0.
            Assert.Equal(1L, Site.Count("SELECT COUNT(*) FROM mstFeeConcession WHERE ConcCategoryID = @c AND FeeHeaderID = @h AND AdmissionID IS NULL " +
                "AND FY = @fy AND BranchID = 1 AND ConcessionAmount = 500 AND ConcessionPercent = 0",
                ("@c", category), ("@h", head), ("@fy", FeeConcessionDb.FY)));
        }
        finally
        {
            // Concessions go by category first, as they name both the head and the category
            // deleted after them.
            Site.Sql("DELETE FROM mstFeeConcession WHERE ConcCategoryID = @c", ("@c", category));
            Site.Sql("DELETE FROM mstFeeHeader WHERE ID = @h", ("@h", head));
            FeeConcessionDb.RemoveMaster(category);
        }
    }

    [Fact]
    public void EditChangesACommonConcessionToAPercent()
    {
        long category = FeeConcessionDb.Master("ConcCategory", FeeConcessionDb.Unique("P004 Sibling "));
        string headName = FeeConcessionDb.Unique("P004 Lab ");
        long head = FeeHead(headName);
        long id = Site.Insert("INSERT INTO mstFeeConcession (FY, BranchID, ConcCategoryID, FeeHeaderID, ConcessionAmount, ConcessionPercent) " +
            "VALUES (@fy, 1, @c, @h, 300, 0)", ("@fy", FeeConcessionDb.FY), ("@c", category), ("@h", head));
        try
        {
            // Choosing the category in the search list and raising its event lists that category's
            // concessions; the head's name in the HTML shows the inserted row is there.
            var site = Site.SignIn().Get("/Masters/FeeConcession.aspx").Set("ddlSearch", category.ToString()).Event("ddlSearch");
            Assert.Contains(headName, site.Html);
            site.Event("lnkEdit");
            Assert.Contains("value=\"300\"", site.Html);
            // Amount type 2 with 15 turns the row into a percent concession: 15 goes to
            // ConcessionPercent and ConcessionAmount becomes 0 on the same id.
            site.Set("ddlAmountType", "2").Set("txtAmount", "15").Click("btnSave");
            Assert.Contains("Record Updated Seccessfully", site.Html);
            Assert.Equal(1L, Site.Count("SELECT COUNT(*) FROM mstFeeConcession WHERE ID = @i AND ConcessionPercent = 15 AND ConcessionAmount = 0", ("@i", id)));
        }
        finally
        {
            Site.Sql("DELETE FROM mstFeeConcession WHERE ConcCategoryID = @c", ("@c", category));
            Site.Sql("DELETE FROM mstFeeHeader WHERE ID = @h", ("@h", head));
            FeeConcessionDb.RemoveMaster(category);
        }
    }

    /// <summary>A student of a fee group whose structure has the head, found by admission no. in the student dialog.</summary>
    static Site StudentDialog(string adm, out long group, out long head, out long student)
    {
        // A fee group master with branch and year set, which Master does not set, and a unique
        // full name.
        group = Site.Insert("INSERT INTO mstMasters (TableName, ShortName, FullName, BranchID, FY) VALUES ('FeeGroup', 'G', @g, 1, @fy)",
            ("@g", FeeConcessionDb.Unique("P004 Group ")), ("@fy", FeeConcessionDb.FY));
        head = FeeHead(FeeConcessionDb.Unique("P004 Bus "));
        // Two structure rows of 1000 for the head in the group, differing only in MonthSemesterID.
        Site.Sql("INSERT INTO mstFeeStructure (FY, BranchID, FeeGroupID, FeeHeaderID, MonthSemesterID, FeeAmount) VALUES (@fy, 1, @g, @h, 4, 1000), (@fy, 1, @g, @h, 5, 1000)",
            ("@fy", FeeConcessionDb.FY), ("@g", group), ("@h", head));
        // The student is put in the group; callers tick the dialog's first head row and expect the
        // saved concession to name this head.
        student = FeeConcessionDb.Student(adm, group);
        // Picking the individual radio button and raising its event before add new switches the
        // page to the student form.
        var site = Site.SignIn().Get("/Masters/FeeConcession.aspx").Pick("rbindividual").Event("rbindividual").Click("btnAddNew");
        return site.Set("txtAdmissionNo", adm).Click("imgbtnSearchOneAdmission");
    }

    /// <summary>
    /// Removes what StudentDialog made plus the test's category: the student with its concessions
    /// first, then structure, head and group.
    /// </summary>
    static void RemoveStudentDialog(long group, long head, long student, long category)
    {
        FeeConcessionDb.RemoveStudent(student);
        Site.Sql("DELETE FROM mstFeeStructure WHERE FeeGroupID = @g", ("@g", group));
        Site.Sql("DELETE FROM mstFeeHeader WHERE ID = @h", ("@h", head));
        FeeConcessionDb.RemoveMaster(group);
        FeeConcessionDb.RemoveMaster(category);
    }

    [Fact]
    public void SaveStudentKeepsTheStudentsConcessionOnTheTickedHead()
    {
        string adm = FeeConcessionDb.Unique("P004S");
        long category = FeeConcessionDb.Master("ConcCategory", FeeConcessionDb.Unique("P004 Merit "));
        var site = StudentDialog(adm, out long group, out long head, out long student);
        try
        {
            Assert.Contains("Student " + adm, site.Html);
            // Ticks the first row of the month grid, gives it 250, and picks the category and
            // amount type 1 before saving the student form.
            site.Set("ctl00$ContentPlaceHolder1$Gridviewmonth$ctl02$ChkChild", "on").Set("Gridviewmonth$ctl02$txtAmount", "250")
                .Set("ddlConcession1", category.ToString()).Set("ddlAmt", "1").Click("btnSaveStudent");
            Assert.Contains("Record Saved Successfully", site.Html);
            // The concession is tied to this student, the category and the group's head, with 250
            // as its amount.
            Assert.Equal(1L, Site.Count("SELECT COUNT(*) FROM mstFeeConcession WHERE AdmissionID = @a AND ConcCategoryID = @c AND FeeHeaderID = @h AND ConcessionAmount = 250",
                ("@a", student), ("@c", category), ("@h", head)));
        }
        finally
        {
            RemoveStudentDialog(group, head, student, category);
        }
    }

    [Fact]
    public void SaveStudentWithoutACategoryIsRefused()
    {
        string adm = FeeConcessionDb.Unique("P004C");
        long category = FeeConcessionDb.Master("ConcCategory", FeeConcessionDb.Unique("P004 Merit "));
        var site = StudentDialog(adm, out long group, out long head, out long student);
        try
        {
            // Same steps as the saving test but with category 0, the value posted when no category
            // is chosen.
            site.Set("ctl00$ContentPlaceHolder1$Gridviewmonth$ctl02$ChkChild", "on").Set("Gridviewmonth$ctl02$txtAmount", "250")
                .Set("ddlConcession1", "0").Set("ddlAmt", "1").Click("btnSaveStudent");
            Assert.Contains("Please Select Category", site.Html);
            Assert.Equal(0L, Site.Count("SELECT COUNT(*) FROM mstFeeConcession WHERE AdmissionID = @a", ("@a", student)));
        }
        finally
        {
            RemoveStudentDialog(group, head, student, category);
        }
    }
}

/// <summary>
/// Tests of CustomReport.aspx: saving a branch's report file, changing it by edit, and refusing a
/// save with no code.
/// </summary>
public class CustomReportTests
{
    [Fact]
    public void SaveKeepsTheBranchsReportFile()
    {
        string code = FeeConcessionDb.Unique("R");
        try
        {
            var site = Site.SignIn().Get("/Masters/CustomReport.aspx").Click("btnAddNew");
            site.Set("ddlBranch", "1").Set("txtCode", code).Set("txtName", "Leaving Certificate").Set("txtRptName", "TC_Format2.rpt").Click("btnSave");
            Assert.Contains("Record Save Successfully", site.Html);
            // The code, name and file name land in ShortName, ReportName and CRPName of a branch 1
            // row.
            Assert.Equal(1L, Site.Count("SELECT COUNT(*) FROM mstCustomReports WHERE ShortName = @c AND BranchID = 1 AND ReportName = 'Leaving Certificate' AND CRPName = 'TC_Format2.rpt'",
                ("@c", code)));
            Assert.Contains("TC_Format2.rpt", site.Html);
        }
        finally
        {
            Site.Sql("DELETE FROM mstCustomReports WHERE ShortName = @c", ("@c", code));
        }
    }

    [Fact]
    public void EditChangesTheReportFile()
    {
        string code = FeeConcessionDb.Unique("R");
        long id = Site.Insert("INSERT INTO mstCustomReports (BranchID, ShortName, ReportName, CRPName) VALUES (1, @c, 'Admission Form', 'Adm1.rpt')", ("@c", code));
        try
        {
            // The code goes into the list's search box, so the search brings up the inserted
            // report.
            var site = Site.SignIn().Get("/Masters/CustomReport.aspx").Set("SerachtxtRcptChqNo", code).Click("ImgSearch");
            Assert.Contains("Adm1.rpt", site.Html);
            site.Event("lnkEdit");
            Assert.Contains("value=\"Adm1.rpt\"", site.Html);
            site.Set("txtRptName", "Adm2.rpt").Click("btnSave");
            Assert.Contains("Record Updated Successfully", site.Html);
            // Reads the stored file name of the same id, showing the edit changed the row in
            // place.
            Assert.Equal("Adm2.rpt", Site.Scalar("SELECT CRPName FROM mstCustomReports WHERE ID = @i", ("@i", id)));
        }
        finally
        {
            Site.Sql("DELETE FROM mstCustomReports WHERE ID = @i", ("@i", id));
        }
    }

    [Fact]
    public void SaveWithoutACodeIsRefused()
    {
        string name = FeeConcessionDb.Unique("P004 Report ");
        try
        {
            var site = Site.SignIn().Get("/Masters/CustomReport.aspx").Click("btnAddNew");
            site.Set("ddlBranch", "1").Set("txtCode", "").Set("txtName", name).Set("txtRptName", "X.rpt").Click("btnSave");
            Assert.Contains("Record Not Saved", site.Html);
            Assert.Equal(0L, Site.Count("SELECT COUNT(*) FROM mstCustomReports WHERE ReportName = @n", ("@n", name)));
        }
        finally
        {
            // Deletes by the unique report name in case the page saved a row despite the refusal.
            Site.Sql("DELETE FROM mstCustomReports WHERE ReportName = @n", ("@n", name));
        }
    }
}
