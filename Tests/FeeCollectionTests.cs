/*
 * Drives the fee collection, late fee, KM charge, student late fee date and online fee upload
 * pages end to end. Each test writes its seed rows straight into the database through Site.Sql,
 * works the page through a signed-in Site session, and then checks both the returned HTML and the
 * rows left behind. Every name or code a row is later found or deleted by carries a GUID suffix,
 * so tests can share one database without touching each other's rows. Each test removes its rows
 * in a finally block. FeeCollectionDb deletes child rows before the rows they hang from, and
 * OnlineFeesTests builds an .xlsx workbook in memory and posts it as a file upload.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests;

/// <summary>Database reads and test data of the fee collection tests (fees: transport fee collection, late fees, KM charges).</summary>
static class FeeCollectionDb
{
    /// <summary>
    /// The financial year text written into seeded admissions, areas, KM bands and receipts, and
    /// matched again by the asserts that read rows back.
    /// </summary>
    public const string FY = "2025-2026";

    /// <summary>
    /// Appends the first 8 hex digits of a new GUID; the "N" format has no dashes, so
    /// Unique("P012S") gives P012S followed by 8 hex characters, which is enough to keep one run's
    /// rows apart from another's.
    /// </summary>
    public static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N")[..8];

    /// <summary>A branch of the test's own (its code is unique); returns its ID.</summary>
    public static long Branch(string code)
    {
        // The short code and the full name both get the code passed in.
        Site.Sql("INSERT INTO mstBranch (ShortCode, FullName) VALUES (@c, @c)", ("@c", code));
        // The new ID is read back by ShortCode, so this returns the right branch only while the
        // code is unique, as it is when it comes from Unique.
        return Site.Count("SELECT ID FROM mstBranch WHERE ShortCode = @c", ("@c", code));
    }

    /// <summary>A student of the year in the branch whom the school transport carries; returns its ID.</summary>
    public static long Student(string admissionNo, long branchId, long? areaId = null, string transportType = "Both")
    {
        // Every student is admitted in FY with transport mode 'School' and the name "Student " +
        // admission number, which is the text the page labels are compared with later; a missing
        // area is stored as SQL NULL through DBNull.Value.
        Site.Sql("INSERT INTO tblAdmission (FY, BranchID, AdmissionNo, StudentName, FatherName, Transportmode, TransportType, AreaID) " +
                 "VALUES (@fy, @b, @n, @s, 'P012 Father', 'School', @t, @a)",
            ("@fy", FY), ("@b", branchId), ("@n", admissionNo), ("@s", "Student " + admissionNo), ("@t", transportType), ("@a", (object?)areaId ?? DBNull.Value));
        // The ID is read back by admission number, which must therefore be unique.
        return Site.Count("SELECT ID FROM tblAdmission WHERE AdmissionNo = @n", ("@n", admissionNo));
    }

    /// <summary>
    /// Deletes a branch and everything the tests hang on it, children first: fee details, fees,
    /// student late dates, admissions, KM bands, late charge months and then the branch itself.
    /// </summary>
    public static void DropBranch(long branchId)
    {
        // Fee details have no branch column of their own, so they are found through their fee;
        // this must run before the fees are deleted or the join would match nothing.
        Site.Sql("DELETE d FROM tblFeeDetails d JOIN tblFee f ON f.ID = d.FeeID WHERE f.BranchID = @b", ("@b", branchId));
        Site.Sql("DELETE FROM tblFee WHERE BranchID = @b", ("@b", branchId));
        // Student late dates are found through the branch's admissions, so this step has to come
        // before those admissions are deleted.
        Site.Sql("DELETE FROM mstFeeStudentLateDate WHERE AdmissionID IN (SELECT ID FROM tblAdmission WHERE BranchID = @b)", ("@b", branchId));
        Site.Sql("DELETE FROM tblAdmission WHERE BranchID = @b", ("@b", branchId));
        Site.Sql("DELETE FROM mstFeeTransportKMCharge WHERE BranchID = @b", ("@b", branchId));
        Site.Sql("DELETE FROM mstFeeLateChargeMonth WHERE BranchID = @b", ("@b", branchId));
        // The branch row goes last, after every row that refers to it.
        Site.Sql("DELETE FROM mstBranch WHERE ID = @b", ("@b", branchId));
    }

    /// <summary>The text of the label with the given id.</summary>
    public static string Label(string html, string id)
    {
        // Matches a span whose id ends in "_" + id, so a server-prefixed id such as
        // ctl00_ContentPlaceHolder1_lblFillName is found by lblFillName alone; the lazy group
        // stops at the first closing span, and Singleline lets the text cross line breaks.
        var m = Regex.Match(html, "id=\"[^\"]*_" + id + "\"[^>]*>(.*?)</span>", RegexOptions.Singleline);
        // An empty string when no such label exists, so an Assert.Equal on it fails with a
        // readable value instead of an exception.
        return m.Success ? m.Groups[1].Value : "";
    }

    /// <summary>The month check box of the fee collection form (0 = April) ticked: the box posts its month number.</summary>
    public static Site Month(this Site site, int index, int month) =>
        site.Set("ctl00$ContentPlaceHolder1$chkMonthList$" + index, month.ToString());
}

/// <summary>
/// Tests of the fee collection page; each test builds its own branch, area, head and student with
/// Setup and removes them with Cleanup in finally.
/// </summary>
public class FeeCollectionTests
{
    /// <summary>A branch with a KM charge band, a transport fee head and a student living in an area 7 km away.</summary>
    static (long branch, long area, long student, string admNo, string head) Setup(string transportType)
    {
        // The area lies 7 km away, inside the 0–10 km band seeded below, so one month costs 500
        // for pick and drop, 300 for pick only and 250 for drop only.
        long branch = FeeCollectionDb.Branch(FeeCollectionDb.Unique("P012B"));
        string area = FeeCollectionDb.Unique("P012 Area ");
        Site.Sql("INSERT INTO mstArea (FY, AreaName, Distance) VALUES (@fy, @a, 7)", ("@fy", FeeCollectionDb.FY), ("@a", area));
        long areaId = Site.Count("SELECT ID FROM mstArea WHERE AreaName = @a", ("@a", area));
        // The single KM band of the new branch for FY.
        Site.Sql("INSERT INTO mstFeeTransportKMCharge (BranchID, FY, FromKM, ToKM, PickDropAmount, PickAmount, DropAmount) VALUES (@b, @fy, 0, 10, 500, 300, 250)",
            ("@b", branch), ("@fy", FeeCollectionDb.FY));
        string head = FeeCollectionDb.Unique("P012 Transport ");
        // The head is not tied to the branch, so DropBranch does not reach it and Cleanup deletes
        // it by its unique name.
        Site.Sql("INSERT INTO mstFeeHeader (FeeHeaderName, FeeHeaderCode) VALUES (@h, 'TF')", ("@h", head));
        string admNo = FeeCollectionDb.Unique("P012S");
        long student = FeeCollectionDb.Student(admNo, branch, areaId, transportType);
        return (branch, areaId, student, admNo, head);
    }

    /// <summary>
    /// Area and fee head are not tied to the branch, so they are removed on their own after
    /// DropBranch.
    /// </summary>
    static void Cleanup((long branch, long area, long student, string admNo, string head) d)
    {
        FeeCollectionDb.DropBranch(d.branch);
        Site.Sql("DELETE FROM mstArea WHERE ID = @a", ("@a", d.area));
        Site.Sql("DELETE FROM mstFeeHeader WHERE FeeHeaderName = @h", ("@h", d.head));
    }

    /// <summary>
    /// Signs in afresh on each call, opens a new entry on the fee collection page and searches the
    /// admission number, leaving the student loaded for month selection.
    /// </summary>
    static Site OpenStudent(string admNo) =>
        Site.SignIn().Get("/Fees/FeeCollection.aspx").Click("btnAddNew").Set("txtAdmnNo", admNo).Click("imgbtnSearchOneAdmission");

    [Fact]
    public void TransportFeeOfTheMonthsChosenIsReceived()
    {
        // A "Pick" student pays 300 a month in the band, so April and May together come to 2 × 300
        // = 600.
        var d = Setup("Pick");
        try
        {
            var site = OpenStudent(d.admNo);
            Assert.Equal("Student " + d.admNo, FeeCollectionDb.Label(site.Html, "lblFillName"));
            // Box index 0 is April and posts 4, index 1 posts 5; Calculate must run before the
            // total label is read.
            site.Month(0, 4).Month(1, 5).Click("btnCalculate");
            Assert.Equal("600", FeeCollectionDb.Label(site.Html, "lblTotalToPay"));
            site.Click("btnReceive");
            Assert.Contains("Fee Received Successfully", site.Html);
            // One receipt for months 4 and 5, named April-May, paid in cash and not cancelled; the
            // test expects receipt number 1 as the first receipt of the fresh branch.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM tblFee WHERE AdmissionID = @a AND FeeType = 'Transport' AND FeeMonthIDs = '4,5' " +
                                            "AND Months = 'April-May' AND PaidAmount = 600 AND PayMode = 'Cash' AND Cancel = FALSE AND ReceiptNo = '1'", ("@a", d.student)));
            // Fee details are tied to the receipt through FeeID, and one detail row must hold both
            // the fee and the paid amount of 600.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM tblFeeDetails x JOIN tblFee f ON f.ID = x.FeeID WHERE f.AdmissionID = @a AND x.Fees = 600 AND x.FeePaid = 600",
                ("@a", d.student)));
        }
        finally { Cleanup(d); }
    }

    [Fact]
    public void MonthAlreadyPaidIsRefused()
    {
        var d = Setup("Both");
        // April is already paid through a receipt written directly, so receiving April again must
        // be refused.
        Site.Sql("INSERT INTO tblFee (FY, BranchID, AdmissionID, ReceiptNo, ReceiptDate, FeeType, Months, FeeMonthIDs, TotalAmount, PaidAmount, PayMode) " +
                 "VALUES (@fy, @b, @a, '1', CURDATE(), 'Transport', 'April', '4', 500, 500, 'Cash')", ("@fy", FeeCollectionDb.FY), ("@b", d.branch), ("@a", d.student));
        try
        {
            var site = OpenStudent(d.admNo).Month(0, 4).Click("btnCalculate").Click("btnReceive");
            Assert.Contains("Fees already received for the selected month", site.Html);
            // Still only the seeded receipt: the refused attempt wrote no row.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM tblFee WHERE AdmissionID = @a", ("@a", d.student)));
        }
        finally { Cleanup(d); }
    }

    [Fact]
    public void ReceiveAndPrintOfARefusedFeePrintsNoEarlierReceipt()
    {
        var d = Setup("Both");
        try
        {
            // The first receipt for April goes through the page, so the refusal below comes from
            // the page's own earlier receipt.
            var site = OpenStudent(d.admNo).Month(0, 4).Click("btnCalculate").Click("btnReceive");
            Assert.Contains("Fee Received Successfully", site.Html);
            // The same session selects April again and uses Receive and Print instead of Receive.
            site.Month(0, 4).Click("btnCalculate").Click("btnReceiveAndPrint");
            Assert.Contains("Fees already received for the selected month", site.Html);
            // Only the first receipt exists after the refused second attempt.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM tblFee WHERE AdmissionID = @a", ("@a", d.student)));
        }
        finally { Cleanup(d); }
    }

    [Fact]
    public void ReceiptDatedBeforeTodayIsRefused()
    {
        var d = Setup("Both");
        try
        {
            // The receipt date is set to yesterday in dd/MM/yyyy form after Calculate and before
            // Receive.
            var site = OpenStudent(d.admNo).Month(0, 4).Click("btnCalculate")
                .Set("txtDate", DateTime.Today.AddDays(-1).ToString("dd/MM/yyyy")).Click("btnReceive");
            Assert.Contains("ReceiptDate cannot be less than current date", site.Html);
            // No receipt row at all: the date check runs before anything is written.
            Assert.Equal(0, Site.Count("SELECT COUNT(*) FROM tblFee WHERE AdmissionID = @a", ("@a", d.student)));
        }
        finally { Cleanup(d); }
    }

    [Fact]
    public void ReceiptOfTheDayIsListedAndCancelled()
    {
        var d = Setup("Both");
        // The receipt is dated CURDATE(), so it belongs to the day's list the page shows for the
        // branch.
        Site.Sql("INSERT INTO tblFee (FY, BranchID, AdmissionID, ReceiptNo, ReceiptDate, FeeType, Months, FeeMonthIDs, TotalAmount, PaidAmount, PayMode) " +
                 "VALUES (@fy, @b, @a, '7', CURDATE(), 'Transport', 'April', '4', 500, 500, 'Cash')", ("@fy", FeeCollectionDb.FY), ("@b", d.branch), ("@a", d.student));
        try
        {
            // Choosing the branch in the search list and posting its change event binds the grid
            // with that branch's receipts of the day.
            var site = Site.SignIn().Get("/Fees/FeeCollection.aspx").Set("ddlSerachBranch", d.branch.ToString()).Event("ddlSerachBranch");
            Assert.Contains("Student " + d.admNo, site.Html);
            // RowLink picks the cancel link of the grid row that contains the student's name, and
            // Event posts it.
            site.Event(Site.RowLink(site.Html, "Student " + d.admNo, "lnkCancel"));
            // the grid is bound again without the cancelled receipt (the branch has no other receipt of the day)
            Assert.DoesNotContain("Student " + d.admNo, site.Html);
            // Cancelling keeps the receipt row and marks it with Cancel TRUE and CancelUserID 0.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM tblFee WHERE AdmissionID = @a AND Cancel = TRUE AND CancelUserID = 0", ("@a", d.student)));
        }
        finally { Cleanup(d); }
    }

    [Fact]
    public void ReceiptBeforeTheStudentsLastIsNotCancelled()
    {
        var d = Setup("Both");
        try
        {
            // Two receipts through the page, April first and May second, so the April one is not
            // the student's last.
            OpenStudent(d.admNo).Month(0, 4).Click("btnCalculate").Click("btnReceive");
            OpenStudent(d.admNo).Month(1, 5).Click("btnCalculate").Click("btnReceive");
            var site = Site.SignIn().Get("/Fees/FeeCollection.aspx").Set("ddlSerachBranch", d.branch.ToString()).Event("ddlSerachBranch");
            // The April receipt's row is found by its months cell, which the grid shows as
            // April-April.
            site.Event(Site.RowLink(site.Html, "<td>April-April</td>", "lnkCancel"));
            Assert.Contains("You Cancel First Last Receipt", site.Html);
            // Neither receipt is cancelled after the refusal.
            Assert.Equal(0, Site.Count("SELECT COUNT(*) FROM tblFee WHERE AdmissionID = @a AND Cancel = TRUE", ("@a", d.student)));
        }
        finally { Cleanup(d); }
    }

    [Fact]
    public void StudentsTransportIsEditedBesideTheFee()
    {
        var d = Setup("Both");
        // Months 4 and 5 are stored as the student's transport months before the edit page opens.
        Site.Sql("UPDATE tblAdmission SET TransportMonthID = '4,5' WHERE ID = @a", ("@a", d.student));
        try
        {
            var site = OpenStudent(d.admNo).Click("btnEdit");
            Assert.Equal(d.admNo, site.Fields["ctl00$ContentPlaceHolder1$txtAdmissionNo"]);
            // The two stored months must show as two ticked month boxes in the edit grid.
            Assert.Equal(2, Regex.Matches(site.Html, "chkMonthChild\"[^>]*checked").Count);
            // Changes the father's name and the pick and drop choice and ticks one more month box;
            // the test expects that box in row ctl04 to add month 6.
            site.Set("txtFatherName", "P012 Father Edited").Set("ddlPickDrop", "Drop")
                .Set("ctl00$ContentPlaceHolder1$grdMonthName$ctl04$chkMonthChild", "on").Click("btnEditUpdate");
            Assert.Contains("Record Updated Successfully", site.Html);
            // The saved row must hold the new values and months 4,5,6, while the area stays as
            // Setup set it.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM tblAdmission WHERE ID = @a AND FatherName = 'P012 Father Edited' AND TransportType = 'Drop' " +
                                            "AND TransportMonthID = '4,5,6' AND AreaID = @ar", ("@a", d.student), ("@ar", d.area)));
        }
        finally { Cleanup(d); }
    }

    [Fact]
    public void ReceiptPrintsThroughTheReportViewer()
    {
        var d = Setup("Both");
        // A receipt numbered 42 for April and May, written directly so the report has a known fee
        // to print.
        Site.Sql("INSERT INTO tblFee (FY, BranchID, AdmissionID, ReceiptNo, ReceiptDate, FeeType, Months, FeeMonthIDs, TotalAmount, PaidAmount, PayMode) " +
                 "VALUES (@fy, @b, @a, '42', CURDATE(), 'Transport', 'April-May', '4,5', 1000, 1000, 'Cash')", ("@fy", FeeCollectionDb.FY), ("@b", d.branch), ("@a", d.student));
        try
        {
            // The student has only this receipt, so the query yields its ID.
            long fee = Site.Count("SELECT ID FROM tblFee WHERE AdmissionID = @a", ("@a", d.student));
            // The report viewer takes the report name and the fee, admission and branch IDs in the
            // query string; the page must show the student's name and the months.
            var site = Site.SignIn().Get($"/elsaTec/ReportViewer.aspx?value=TptFeeReceiptPrint&FeesID={fee}&AdmissionID={d.student}&BranchID={d.branch}");
            Assert.Contains("Student " + d.admNo, site.Html);
            Assert.Contains("April-May", site.Html);
        }
        finally { Cleanup(d); }
    }
}

/// <summary>
/// Tests of the late charge month page, which keeps a branch's late fee for the same month and for
/// later months.
/// </summary>
public class FeeLateChargeMonthTests
{
    [Fact]
    public void BranchLateFeesAreSavedAndListed()
    {
        string code = FeeCollectionDb.Unique("P012L");
        long branch = FeeCollectionDb.Branch(code);
        try
        {
            // The branch change event is posted before the amounts are filled in and saved: 15 for
            // the same month, 40 for later months.
            var site = Site.SignIn().Get("/Fees/FeeLateChargeMonth.aspx").Set("ddlBranch", branch.ToString()).Event("ddlBranch")
                .Set("txtLateFeeinSameMonths", "15").Set("txtLateFeeinAfterMonths", "40").Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            // The new branch's unique code must appear in the listing after saving.
            Assert.Contains(code, site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstFeeLateChargeMonth WHERE BranchID = @b AND FY = @fy AND LateFeeinSameMonth = 15 AND LateFeeinAfterMonths = 40",
                ("@b", branch), ("@fy", FeeCollectionDb.FY)));
        }
        finally { FeeCollectionDb.DropBranch(branch); }
    }

    [Fact]
    public void BlankPageNumberIsRefused()
    {
        // An empty page number sent to the grid's Go button must be refused with the page's
        // message.
        var site = Site.SignIn().Get("/Fees/FeeLateChargeMonth.aspx").Set("txtPageNo", "").Click("btnGo");
        Assert.Contains("go by Zero(0) or blank text.", site.Html);
    }
}

/// <summary>
/// Tests of the KM charge page, where a branch's bands follow one another without gaps.
/// </summary>
public class TransportKMChargeTests
{
    [Fact]
    public void BandStartsAfterTheBranchsLastAndIsSaved()
    {
        long branch = FeeCollectionDb.Branch(FeeCollectionDb.Unique("P012K"));
        // An existing 0–5 km band, so the next band is expected to start at 6.
        Site.Sql("INSERT INTO mstFeeTransportKMCharge (BranchID, FY, FromKM, ToKM, PickDropAmount, PickAmount, DropAmount) VALUES (@b, @fy, 0, 5, 400, 250, 200)",
            ("@b", branch), ("@fy", FeeCollectionDb.FY));
        try
        {
            var site = Site.SignIn().Get("/Masters/TransportKMCharge.aspx").Click("btnAddnew")
                .Set("ddlBranch", branch.ToString()).Event("ddlBranch");
            // After the branch is chosen, the From km box must hold 6, one more than the last
            // band's ToKM of 5; this pattern needs the value attribute before the box's name
            // inside the input tag.
            Assert.Matches("<input[^>]*value=\"6\"[^>]*txtFromKm", site.Html);
            // Completes the band from 6 to 12 km with 700 for both, 450 for pick and 400 for drop.
            site.Set("txtToKm", "12").Set("txtBothAmount", "700").Set("txtPickAmount", "450").Set("txtDropAmount", "400").Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstFeeTransportKMCharge WHERE BranchID = @b AND FY = @fy AND FromKM = 6 AND ToKM = 12 " +
                                            "AND PickDropAmount = 700 AND PickAmount = 450 AND DropAmount = 400", ("@b", branch), ("@fy", FeeCollectionDb.FY)));
        }
        finally { FeeCollectionDb.DropBranch(branch); }
    }

    [Fact]
    public void BandEndingBeforeItStartsIsNotSaved()
    {
        long branch = FeeCollectionDb.Branch(FeeCollectionDb.Unique("P012K"));
        Site.Sql("INSERT INTO mstFeeTransportKMCharge (BranchID, FY, FromKM, ToKM, PickDropAmount, PickAmount, DropAmount) VALUES (@b, @fy, 0, 5, 400, 250, 200)",
            ("@b", branch), ("@fy", FeeCollectionDb.FY));
        try
        {
            // ToKm 4 is below the prefilled From km of 6, so the band would end before it starts.
            var site = Site.SignIn().Get("/Masters/TransportKMCharge.aspx").Click("btnAddnew")
                .Set("ddlBranch", branch.ToString()).Event("ddlBranch")
                .Set("txtToKm", "4").Set("txtBothAmount", "700").Set("txtPickAmount", "450").Set("txtDropAmount", "400").Click("btnSave");
            Assert.Contains("Please Insert Correct Value", site.Html);
            // Only the seeded band remains.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstFeeTransportKMCharge WHERE BranchID = @b", ("@b", branch)));
        }
        finally { FeeCollectionDb.DropBranch(branch); }
    }

    [Fact]
    public void BandWithoutAmountsIsRefused()
    {
        long branch = FeeCollectionDb.Branch(FeeCollectionDb.Unique("P012K"));
        try
        {
            // Pick and drop amounts are left blank while the both amount is filled, so the save
            // must be refused.
            var site = Site.SignIn().Get("/Masters/TransportKMCharge.aspx").Click("btnAddnew")
                .Set("ddlBranch", branch.ToString()).Event("ddlBranch")
                .Set("txtToKm", "12").Set("txtBothAmount", "700").Set("txtPickAmount", "").Set("txtDropAmount", "").Click("btnSave");
            Assert.Contains("Please Fill All Fields..!", site.Html);
            // The branch starts with no band, so none may exist after the refusal.
            Assert.Equal(0, Site.Count("SELECT COUNT(*) FROM mstFeeTransportKMCharge WHERE BranchID = @b", ("@b", branch)));
        }
        finally { FeeCollectionDb.DropBranch(branch); }
    }
}

/// <summary>
/// Tests of the student late fee date page, which stores the day of the month from which a
/// student's late fee starts.
/// </summary>
public class StudentLateFeeDateTests
{
    /// <summary>A student admitted to a class, section and stream of a new branch.</summary>
    static (long branch, string tag, string admNo, long student) AdmittedStudent()
    {
        // Builds a class, section and stream under one unique tag and admits a new student to
        // them; Drop removes these rows by the same tag.
        long branch = FeeCollectionDb.Branch(FeeCollectionDb.Unique("P012D"));
        string tag = FeeCollectionDb.Unique("P012 ");
        Site.Sql("INSERT INTO mstClass (BranchID, Class, OrderID) VALUES (@b, @c, 1)", ("@b", branch), ("@c", tag + " Class"));
        // Section and stream rows share one table and are told apart by TableName; they carry no
        // branch, so DropBranch does not remove them.
        Site.Sql("INSERT INTO mstMasters (TableName, ShortName, FullName) VALUES ('Section', 'P012', @s), ('Stream', 'P012', @t)", ("@s", tag + " Sec"), ("@t", tag + " Stream"));
        string admNo = FeeCollectionDb.Unique("P012D");
        long student = FeeCollectionDb.Student(admNo, branch);
        // The admission is tied to its class, section and stream through subqueries on the
        // tag-based names, which are unique.
        Site.Sql("UPDATE tblAdmission SET AdmitClassID = (SELECT ID FROM mstClass WHERE Class = @c), " +
                 "AdmitSectionID = (SELECT ID FROM mstMasters WHERE FullName = @s), StreamID = (SELECT ID FROM mstMasters WHERE FullName = @t) WHERE ID = @a",
            ("@c", tag + " Class"), ("@s", tag + " Sec"), ("@t", tag + " Stream"), ("@a", student));
        return (branch, tag, admNo, student);
    }

    /// <summary>
    /// DropBranch removes the student and any late date; the class and the master rows are removed
    /// by their tag-based names.
    /// </summary>
    static void Drop(long branch, string tag)
    {
        FeeCollectionDb.DropBranch(branch);
        Site.Sql("DELETE FROM mstClass WHERE Class = @c", ("@c", tag + " Class"));
        Site.Sql("DELETE FROM mstMasters WHERE FullName IN (@s, @t)", ("@s", tag + " Sec"), ("@t", tag + " Stream"));
    }

    [Fact]
    public void StudentsLateFeeDayIsSavedAndListed()
    {
        var (branch, tag, admNo, student) = AdmittedStudent();
        try
        {
            // The student is loaded by admission number, and the name label must show it.
            var site = Site.SignIn().Get("/Fees/StudentLateFeeDate.aspx").Set("txtAdmissionNo", admNo).Click("btnAddmissionSearch");
            Assert.Equal("Student " + admNo, FeeCollectionDb.Label(site.Html, "lblName"));
            // Day 10 is chosen and saved; the page answers with the text "Fee Received
            // Successfully".
            site.Set("ddlDate", "10").Click("btnSave");
            Assert.Contains("Fee Received Successfully", site.Html);
            // The stored row holds day 10 and FYID 1 for the student.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstFeeStudentLateDate WHERE AdmissionID = @a AND LateFeeStartDate = 10 AND FYID = 1", ("@a", student)));
            // Searching the listing by admission number must show the student again.
            site.Set("txtSearch", admNo).Click("ImgSearch");
            Assert.Contains("Student " + admNo, site.Html);
        }
        finally { Drop(branch, tag); }
    }

    [Fact]
    public void SaveAfterAnUnknownAdmissionNoKeepsNoDayForTheStudentBefore()
    {
        var (branch, tag, admNo, student) = AdmittedStudent();
        try
        {
            var site = Site.SignIn().Get("/Fees/StudentLateFeeDate.aspx").Set("txtAdmissionNo", admNo).Click("btnAddmissionSearch");
            Assert.Equal("Student " + admNo, FeeCollectionDb.Label(site.Html, "lblName"));
            // A second search with an admission number that exists nowhere must report that no
            // record exists.
            site.Set("txtAdmissionNo", FeeCollectionDb.Unique("P012X")).Click("btnAddmissionSearch");
            Assert.Contains("Record Not Exists", site.Html);
            // Saving after the failed search must not store the day against the student found by
            // the first search.
            site.Set("ddlDate", "10").Click("btnSave");
            Assert.Equal(0, Site.Count("SELECT COUNT(*) FROM mstFeeStudentLateDate WHERE AdmissionID = @a", ("@a", student)));
            Assert.DoesNotContain("Fee Received Successfully", site.Html);
        }
        finally { Drop(branch, tag); }
    }

    [Fact]
    public void UnknownAdmissionNoIsRefused()
    {
        // An admission number that exists nowhere is refused without any seed data.
        var site = Site.SignIn().Get("/Fees/StudentLateFeeDate.aspx").Set("txtAdmissionNo", FeeCollectionDb.Unique("P012X")).Click("btnAddmissionSearch");
        Assert.Contains("Record Not Exists", site.Html);
    }
}

/// <summary>
/// Tests of the online fees page, which imports a payment gateway's transaction log from an
/// uploaded workbook.
/// </summary>
public class OnlineFeesTests
{
    /// <summary>The columns of the gateway's transaction log sheet, as the page's query names them.</summary>
    static readonly string[] Columns = ("MerchantName,MerchantID,ClientCode,AtomTxnID,MerchantTxnID,Amount,Currency,TxnDate,Product,TxnType,BankName," +
        "TxnStatus,ReconStatus,BankRefNo,AuthNo.,CustomerAcc.No.,IFSCCode,SettlementDate,MerchantType,Discriminator,EMIBank,CardIssuingBank,EMITenure," +
        "Udf1,Udf2,Udf3,Udf4,Udf9,CardNumber,EMIStatus,EMIReason,EMIDate,TxnCharges,GST(18%),SBCess,KrishiKalyanCess,TotalChargeable,NetAmounttobePaid," +
        "AddressLine1,AddressLine2,Country,State,City,ZipCode,Description,RefundAmount,RefundInitiatedDate,RefundProcessedDate,RefundClosedDate," +
        "RefundClosingRemarks,CardType,Scheme,BeneficiaryName,IMPSStatus").Split(',');

    /// <summary>An .xlsx workbook of one sheet: a header row and the given rows, all cells text.</summary>
    static byte[] Workbook(string sheet, string[] header, params string[][] rows)
    {
        // The shared string table: every cell refers to a string here by its position.
        var strings = new System.Collections.Generic.List<string>();
        // Returns a string's position in the table and appends it on first use, so a value
        // repeated in many cells is stored once.
        int Index(string s) { int i = strings.IndexOf(s); if (i < 0) { strings.Add(s); i = strings.Count - 1; } return i; }
        // Turns a zero-based column number into letters in base 26 without a zero digit: 0 gives
        // A, 25 Z, 26 AA and 53 BB, the last of the 54 columns.
        string Col(int c) { string n = ""; for (c++; c > 0; c = (c - 1) / 26) n = (char)('A' + (c - 1) % 26) + n; return n; }
        var data = new System.Text.StringBuilder();
        var all = new System.Collections.Generic.List<string[]> { header };
        all.AddRange(rows);
        // Row 1 is the header and the given rows follow; every cell, blank ones too, is written as
        // a shared string (t="s") holding its table position.
        for (int r = 0; r < all.Count; r++)
        {
            data.Append($"<row r=\"{r + 1}\">");
            for (int c = 0; c < all[r].Length; c++)
                data.Append($"<c r=\"{Col(c)}{r + 1}\" t=\"s\"><v>{Index(all[r][c])}</v></c>");
            data.Append("</row>");
        }
        // Escapes the XML special characters in a sheet name or cell text.
        string X(string s) => System.Security.SecurityElement.Escape(s);
        // The least set of package parts a reader needs: content types, the root relation to the
        // workbook, the workbook with its one sheet, and the workbook's relations to the sheet and
        // the shared strings.
        var files = new System.Collections.Generic.Dictionary<string, string>
        {
            ["[Content_Types].xml"] = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\">" +
                "<Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/>" +
                "<Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/>" +
                "<Override PartName=\"/xl/worksheets/sheet1.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/>" +
                "<Override PartName=\"/xl/sharedStrings.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sharedStrings+xml\"/></Types>",
            ["_rels/.rels"] = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">" +
                "<Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>",
            ["xl/workbook.xml"] = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" " +
                "xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\"><sheets><sheet name=\"" + X(sheet) + "\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>",
            ["xl/_rels/workbook.xml.rels"] = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">" +
                "<Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet\" Target=\"worksheets/sheet1.xml\"/>" +
                "<Relationship Id=\"rId2\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/sharedStrings\" Target=\"sharedStrings.xml\"/></Relationships>",
            ["xl/worksheets/sheet1.xml"] = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheetData>" +
                data + "</sheetData></worksheet>",
        };
        // Built only after the rows, because Index fills the table while the cells are written;
        // count and uniqueCount are equal because each string appears once.
        files["xl/sharedStrings.xml"] = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><sst xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" count=\"" + strings.Count +
            "\" uniqueCount=\"" + strings.Count + "\">" + string.Concat(strings.ConvertAll(s => "<si><t>" + X(s) + "</t></si>")) + "</sst>";
        using var stream = new System.IO.MemoryStream();
        // leaveOpen is true so the memory stream outlives the archive, and the archive is disposed
        // at the end of this block so its closing records are written before ToArray reads the
        // bytes.
        using (var zip = new System.IO.Compression.ZipArchive(stream, System.IO.Compression.ZipArchiveMode.Create, true))
            foreach (var (name, text) in files)
                using (var writer = new System.IO.StreamWriter(zip.CreateEntry(name).Open()))
                    writer.Write(text);
        return stream.ToArray();
    }

    /// <summary>Signs in and posts the workbook through the page's file upload and Upload button (a multipart form,
    /// as a browser sends it); returns the answer's status.</summary>
    static System.Net.HttpStatusCode Upload(byte[] workbook, string fileName)
    {
        var site = Site.SignIn().Get("/Fees/OnlineFees.aspx");
        Assert.Contains("FileUpload1", site.Html);
        // The file goes through FileUpload1 with Button1 as the button pressed, and only the HTTP
        // status of the answer is returned.
        return site.Upload("FileUpload1", fileName, workbook, "Button1").Status;
    }

    [Fact]
    public void GatewayLogSheetIsImported()
    {
        string txn = FeeCollectionDb.Unique("P012TXN");
        // One transaction row filled by column name, with the given values under MerchantTxnID,
        // Amount, TxnStatus, AuthNo. and GST(18%) and every other cell blank.
        var row = Array.ConvertAll(Columns, c => c switch { "MerchantTxnID" => txn, "Amount" => "1500", "TxnStatus" => "SUCCESS", "AuthNo." => "A77", "GST(18%)" => "27", _ => "" });
        try
        {
            // The sheet must be named TransactionSoleLog; the file name is the transaction number
            // plus .xlsx.
            Assert.Equal(System.Net.HttpStatusCode.OK, Upload(Workbook("TransactionSoleLog", Columns, row), txn + ".xlsx"));
            // The GST column name contains parentheses and a percent sign, so the query quotes it
            // in backquotes.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM Pelderix_TblOnlineFees WHERE MerchantTxnID = @t AND Amount = '1500' AND TxnStatus = 'SUCCESS' " +
                                            "AND AuthNo = 'A77' AND `GST(18%)` = '27'", ("@t", txn)));
        }
        finally { Site.Sql("DELETE FROM Pelderix_TblOnlineFees WHERE MerchantTxnID = @t", ("@t", txn)); }
    }

    [Fact]
    public void UploadWithNoFileChosenLeavesThePageStanding()
    {
        // An empty file with no name must still get an OK answer from the page.
        Assert.Equal(System.Net.HttpStatusCode.OK, Upload(Array.Empty<byte>(), ""));
    }
}
