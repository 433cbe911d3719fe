/*
 * Drives the school site's fee pages through signed-in page sessions and checks each outcome
 * twice: in the returned HTML and by counting database rows. Each test seeds its rows with
 * Site.Insert or Site.Sql, giving them Unique names so that rows from other runs cannot match. It
 * then sets form fields, fires clicks or change events, and asserts on messages and row counts.
 * Cleanup runs in finally blocks and deletes child rows before their parents.
 * FeeStructureDb.RemoveStudent clears a student's receipts, logs, dues and optional fees before
 * deleting the admission. Receipts and structure rows are seeded in branch 1 and the FY year,
 * apart from the previous-year rows of the copy test.
 */
using System;
using System.Linq;
using Xunit;

namespace Tests;

/// <summary>Test data of the fee structure, refund and fee log tests: each test makes its own rows and removes them.</summary>
static class FeeStructureDb
{
    /// <summary>
    /// Seeded rows and every FY filter in the asserts use this year, so a page that reads another
    /// year would not see the test's rows.
    /// </summary>
    public const string FY = "2025-2026";
    /// <summary>
    /// GUID format "N" gives 32 hex digits with no hyphens, and the first 8 are appended to the
    /// prefix. For example, "P054 Group " becomes "P054 Group 3f2a9c1b". This keeps each run's
    /// names, admission numbers and cheque numbers distinct.
    /// </summary>
    public static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 8);

    public static string Today => DateTime.Now.ToString("dd/MM/yyyy");

    /// <summary>
    /// Returns the new admission's ID. StudentName is built as "Student " plus the admission
    /// number, which is the text that later asserts look for on the pages. NULLIF turns the default
    /// 0 into NULL, so a student made without a class or section has neither column set.
    /// </summary>
    public static long Student(string admissionNo, long classId = 0, long sectionId = 0) =>
        Site.Insert("INSERT INTO tblAdmission (FY, BranchID, AdmissionNo, StudentName, FatherName, AdmitClassID, AdmitSectionID) " +
               "VALUES (@fy, 1, @no, CONCAT('Student ', @no), 'Father', NULLIF(@c, 0), NULLIF(@s, 0))",
               ("@fy", FY), ("@no", admissionNo), ("@c", classId), ("@s", sectionId));

    /// <summary>
    /// The same name is stored as both header name and header code. The head is placed first in the
    /// order list and lives in branch 1 for the FY year.
    /// </summary>
    public static long FeeHead(string name) =>
        Site.Insert("INSERT INTO mstFeeHeader (FeeHeaderName, FeeHeaderCode, BranchID, FY, OrderID) VALUES (@n, @n, 1, @fy, 1)",
               ("@n", name), ("@fy", FY));

    /// <summary>
    /// Deletes everything the tests attach to one admission, with the admission row last so that
    /// nothing still points at it when it goes.
    /// </summary>
    public static void RemoveStudent(long id)
    {
        // Fee details carry only FeeID, so they are reached through a join on tblFee. This must
        // run before the next line, because once the tblFee rows are gone the join no longer finds
        // these details.
        Site.Sql("DELETE d FROM tblFeeDetails d JOIN tblFee f ON f.ID = d.FeeID WHERE f.AdmissionID = @a", ("@a", id));
        Site.Sql("DELETE FROM tblFee WHERE AdmissionID = @a", ("@a", id));
        Site.Sql("DELETE FROM tblOnlineFeeLog WHERE AdmissionID = @a", ("@a", id));
        Site.Sql("DELETE FROM tblFeeDueAdv WHERE AdmissionID = @a", ("@a", id));
        Site.Sql("DELETE FROM mstStudentOptionalFees WHERE AdmissionID = @a", ("@a", id));
        Site.Sql("DELETE FROM tblAdmission WHERE ID = @a", ("@a", id));
    }
}

/// <summary>
/// Covers the fee structure page: saving a group's monthly fees for a head, refusing a head the
/// group already has, and copying the previous year's structure.
/// </summary>
public class FeeStructureTests
{
    [Fact]
    public void SaveEntersTheGroupsFeeOfAHeadForEveryMonth()
    {
        // A fee group is a mstMasters row with TableName 'FeeGroup'. Its unique full name is later
        // searched for in the page HTML.
        string group = FeeStructureDb.Unique("P054 Group ");
        long groupId = Site.Insert("INSERT INTO mstMasters (TableName, ShortName, FullName, BranchID, FY) VALUES ('FeeGroup', 'G', @g, 1, @fy)",
            ("@g", group), ("@fy", FeeStructureDb.FY));
        long headId = FeeStructureDb.FeeHead(FeeStructureDb.Unique("P054 Tuition "));
        try
        {
            var site = Site.SignIn().Get("/Masters/FeeStructure.aspx").Click("btnAddNew");
            site.Set("ddlBranch", "1").Set("ddlFeeGroupID", groupId.ToString()).Set("ddlFeeHeader", headId.ToString());
            // ASP.NET names grid inputs with '$'-separated container prefixes, so the month amount
            // boxes are found by their "$txtAmount" suffix. Exactly twelve must appear, one per
            // month.
            var amounts = site.Fields.Keys.Where(k => k.EndsWith("$txtAmount")).ToList();
            Assert.Equal(12, amounts.Count);
            foreach (var k in amounts) site.Fields[k] = "250";
            // The save is expected to write one row per month, each holding the typed amount of
            // 250 for this group and head.
            site.Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Equal(12L, Site.Count("SELECT COUNT(*) FROM mstFeeStructure WHERE FeeGroupID = @g AND FeeHeaderID = @h AND FY = @fy AND BranchID = 1 AND FeeAmount = 250",
                ("@g", groupId), ("@h", headId), ("@fy", FeeStructureDb.FY)));

            // Choosing the group in the search list and firing its change event lists the saved
            // structure.
            site.Set("ddlClassSearch", groupId.ToString()).Event("ddlClassSearch");
            Assert.Contains(group, site.Html);
            // 3000 is the yearly total the list is expected to show: 12 months × 250.
            Assert.Contains("3000", site.Html);
        }
        finally
        {
            Site.Sql("DELETE FROM mstFeeStructure WHERE FeeGroupID = @g", ("@g", groupId));
            Site.Sql("DELETE FROM mstMasters WHERE ID = @g", ("@g", groupId));
            Site.Sql("DELETE FROM mstFeeHeader WHERE ID = @h", ("@h", headId));
        }
    }

    [Fact]
    public void AHeadTheGroupAlreadyHasIsRefused()
    {
        string group = FeeStructureDb.Unique("P054 Group ");
        long groupId = Site.Insert("INSERT INTO mstMasters (TableName, ShortName, FullName, BranchID, FY) VALUES ('FeeGroup', 'G', @g, 1, @fy)",
            ("@g", group), ("@fy", FeeStructureDb.FY));
        long headId = FeeStructureDb.FeeHead(FeeStructureDb.Unique("P054 Tuition "));
        try
        {
            // The seq_1_to_12 sequence table yields one row for each value from 1 to 12. This
            // gives the group the head already, at 100 for every month, before the page tries to
            // add it again.
            Site.Sql("INSERT INTO mstFeeStructure (FY, BranchID, FeeGroupID, FeeHeaderID, MonthSemesterID, FeeAmount) " +
                     "SELECT @fy, 1, @g, @h, seq, 100 FROM seq_1_to_12", ("@fy", FeeStructureDb.FY), ("@g", groupId), ("@h", headId));
            var site = Site.SignIn().Get("/Masters/FeeStructure.aspx").Click("btnAddNew");
            site.Set("ddlBranch", "1").Set("ddlFeeGroupID", groupId.ToString()).Set("ddlFeeHeader", headId.ToString());
            foreach (var k in site.Fields.Keys.Where(k => k.EndsWith("$txtAmount")).ToList()) site.Fields[k] = "999";
            site.Click("btnSave");
            Assert.Contains("Record already in use", site.Html);
            // No row holds 999, so the refused save wrote none of its twelve amounts.
            Assert.Equal(0L, Site.Count("SELECT COUNT(*) FROM mstFeeStructure WHERE FeeGroupID = @g AND FeeAmount = 999", ("@g", groupId)));
        }
        finally
        {
            Site.Sql("DELETE FROM mstFeeStructure WHERE FeeGroupID = @g", ("@g", groupId));
            Site.Sql("DELETE FROM mstMasters WHERE ID = @g", ("@g", groupId));
            Site.Sql("DELETE FROM mstFeeHeader WHERE ID = @h", ("@h", headId));
        }
    }

    [Fact]
    public void AClerkCopiesLastYearsStructure()
    {
        string group = FeeStructureDb.Unique("P054 Group ");
        // Last year's group and this year's group share one full name. The copy is expected to
        // move the 2024-2025 row onto this year's group ID, now.
        long last = Site.Insert("INSERT INTO mstMasters (TableName, ShortName, FullName, BranchID, FY) VALUES ('FeeGroup', 'G', @g, 1, '2024-2025')", ("@g", group));
        long now = Site.Insert("INSERT INTO mstMasters (TableName, ShortName, FullName, BranchID, FY) VALUES ('FeeGroup', 'G', @g, 1, @fy)",
            ("@g", group), ("@fy", FeeStructureDb.FY));
        long headId = FeeStructureDb.FeeHead(FeeStructureDb.Unique("P054 Tuition "));
        // A non-admin user with user, employee and role ID 54054. Module permission FrontDesk plus
        // add and view rights on the 'Fee Structure' menu let it reach the page and copy.
        Site.Sql("INSERT INTO mstUser (ID, EmpID, UserName, Password, UserType, RoleID, Active) VALUES (54054, 54054, 'p054clerk', 'p054pw', 'User', 54054, TRUE)");
        Site.Sql("INSERT INTO mstModulePermission (UserID, FrontDesk) VALUES (54054, TRUE)");
        Site.Sql("INSERT INTO mstRolePermission (RoleID, MenuID, UADD, UVIEW) SELECT 54054, ID, TRUE, TRUE FROM mstMenu WHERE MenuName = 'Fee Structure'");
        try
        {
            // The only row to be copied: month 4 at 300 under last year's group.
            Site.Sql("INSERT INTO mstFeeStructure (FY, BranchID, FeeGroupID, FeeHeaderID, MonthSemesterID, FeeAmount) VALUES ('2024-2025', 1, @g, @h, 4, 300)",
                ("@g", last), ("@h", headId));
            // btnSCopy is clicked first, then btnCOPY1, as the signed-in clerk. The assert below
            // expects exactly one copied row with the same head and amount under this year's
            // group.
            var site = Site.SignIn("p054clerk", "p054pw").Get("/Masters/FeeStructure.aspx").Click("btnSCopy").Click("btnCOPY1");
            Assert.Contains("Record Copy Successfully", site.Html);
            Assert.Equal(1L, Site.Count("SELECT COUNT(*) FROM mstFeeStructure WHERE FeeGroupID = @g AND FY = @fy AND FeeHeaderID = @h AND FeeAmount = 300",
                ("@g", now), ("@fy", FeeStructureDb.FY), ("@h", headId)));
        }
        finally
        {
            // Both group IDs are cleared, because the copy adds rows under the current group as
            // well.
            Site.Sql("DELETE FROM mstFeeStructure WHERE FeeGroupID IN (@a, @b)", ("@a", last), ("@b", now));
            Site.Sql("DELETE FROM mstMasters WHERE ID IN (@a, @b)", ("@a", last), ("@b", now));
            Site.Sql("DELETE FROM mstFeeHeader WHERE ID = @h", ("@h", headId));
            // The permission rows go before the user row they belong to.
            Site.Sql("DELETE FROM mstRolePermission WHERE RoleID = 54054");
            Site.Sql("DELETE FROM mstModulePermission WHERE UserID = 54054");
            Site.Sql("DELETE FROM mstUser WHERE ID = 54054");
        }
    }
}

/// <summary>
/// Covers the optional fees page, which marks chosen students of a class and section as taking an
/// optional fee head.
/// </summary>
public class OptionalFeesTests
{
    [Fact]
    public void SaveMarksTheTickedStudentsOfTheClassSection()
    {
        // The class and section are fresh, so the only students the grid can list are the ones
        // this test makes.
        long classId = Site.Insert("INSERT INTO mstClass (BranchID, Class, OrderID) VALUES (1, @c, 99)", ("@c", FeeStructureDb.Unique("P054 C")));
        long sectionId = Site.Insert("INSERT INTO mstMasters (TableName, ShortName, FullName) VALUES ('Section', 'S', @s)", ("@s", FeeStructureDb.Unique("P054 S")));
        long headId = FeeStructureDb.FeeHead(FeeStructureDb.Unique("P054 Music "));
        string noA = FeeStructureDb.Unique("P054A"), noB = FeeStructureDb.Unique("P054B");
        long a = FeeStructureDb.Student(noA, classId, sectionId), b = FeeStructureDb.Student(noB, classId, sectionId);
        try
        {
            var site = Site.SignIn().Get("/Student/OptionalFees.aspx");
            // The change event on the fee head list is what binds the student grid. Both admission
            // numbers must then appear.
            site.Set("ddlClass", classId.ToString()).Set("ddlSection", sectionId.ToString()).Set("ddlFeeHeader", headId.ToString()).Event("ddlFeeHeader");
            Assert.Contains(noA, site.Html);
            Assert.Contains(noB, site.Html);
            // In an ASP.NET GridView, ctl02 is the first data row after the header. Only that one
            // box is ticked, whichever student it shows.
            site.Set("ctl00$ContentPlaceHolder1$GrdFeeOptional$ctl02$chkIsOptional", "on").Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Equal(1L, Site.Count("SELECT COUNT(*) FROM mstStudentOptionalFees WHERE FeeHeaderID = @h AND FY = @fy", ("@h", headId), ("@fy", FeeStructureDb.FY)));
            // The grid order of the two students is not fixed, so the assert counts one marked row
            // across both of them instead of naming the ticked student.
            Assert.Equal(1L, Site.Count("SELECT COUNT(*) FROM mstStudentOptionalFees WHERE FeeHeaderID = @h AND AdmissionID IN (@a, @b)", ("@h", headId), ("@a", a), ("@b", b)));
        }
        finally
        {
            Site.Sql("DELETE FROM mstStudentOptionalFees WHERE FeeHeaderID = @h", ("@h", headId));
            FeeStructureDb.RemoveStudent(a);
            FeeStructureDb.RemoveStudent(b);
            Site.Sql("DELETE FROM mstFeeHeader WHERE ID = @h", ("@h", headId));
            Site.Sql("DELETE FROM mstClass WHERE ID = @c", ("@c", classId));
            Site.Sql("DELETE FROM mstMasters WHERE ID = @s", ("@s", sectionId));
        }
    }

    [Fact]
    public void SaveWithNoStudentsShownKeepsTheClassSectionsOptionalFees()
    {
        long classId = Site.Insert("INSERT INTO mstClass (BranchID, Class, OrderID) VALUES (1, @c, 99)", ("@c", FeeStructureDb.Unique("P054 C")));
        long sectionId = Site.Insert("INSERT INTO mstMasters (TableName, ShortName, FullName) VALUES ('Section', 'S', @s)", ("@s", FeeStructureDb.Unique("P054 S")));
        long headId = FeeStructureDb.FeeHead(FeeStructureDb.Unique("P054 Music "));
        string no = FeeStructureDb.Unique("P054A");
        long a = FeeStructureDb.Student(no, classId, sectionId);
        // The student already takes the head before the page is opened. That existing row is what
        // the save must keep.
        Site.Sql("INSERT INTO mstStudentOptionalFees (FY, BranchID, FeeHeaderID, AdmissionID, ClassID, SectionID, IsOptional) VALUES (@fy, 1, @h, @a, @c, @s, TRUE)",
            ("@fy", FeeStructureDb.FY), ("@h", headId), ("@a", a), ("@c", classId), ("@s", sectionId));
        try
        {
            var site = Site.SignIn().Get("/Student/OptionalFees.aspx");
            site.Set("ddlClass", classId.ToString()).Set("ddlSection", sectionId.ToString()).Set("ddlFeeHeader", headId.ToString()).Event("ddlFeeHeader");
            // The grid bound from class, section and head shows the student at first.
            Assert.Contains(no, site.Html);
            // Reset, then the fee head before the class: no students are shown when Save is clicked.
            site.Click("btnReset").Set("ddlFeeHeader", headId.ToString()).Event("ddlFeeHeader");
            // The head is picked while no class is set, so the grid comes back empty with this
            // message.
            Assert.Contains("Students Not Bind!", site.Html);
            // The class and section are set without firing the head event, so the grid stays empty
            // when Save is clicked. The count below requires the existing row to survive the save.
            site.Set("ddlClass", classId.ToString()).Set("ddlSection", sectionId.ToString()).Click("btnSave");
            Assert.Equal(1L, Site.Count("SELECT COUNT(*) FROM mstStudentOptionalFees WHERE FeeHeaderID = @h AND AdmissionID = @a", ("@h", headId), ("@a", a)));
        }
        finally
        {
            Site.Sql("DELETE FROM mstStudentOptionalFees WHERE FeeHeaderID = @h", ("@h", headId));
            FeeStructureDb.RemoveStudent(a);
            Site.Sql("DELETE FROM mstFeeHeader WHERE ID = @h", ("@h", headId));
            Site.Sql("DELETE FROM mstClass WHERE ID = @c", ("@c", classId));
            Site.Sql("DELETE FROM mstMasters WHERE ID = @s", ("@s", sectionId));
        }
    }

    [Fact]
    public void AClassSectionWithoutStudentsShowsNoStudents()
    {
        // No students and no section are made, so binding on this class and head must report that
        // none were found.
        long classId = Site.Insert("INSERT INTO mstClass (BranchID, Class, OrderID) VALUES (1, @c, 99)", ("@c", FeeStructureDb.Unique("P054 C")));
        long headId = FeeStructureDb.FeeHead(FeeStructureDb.Unique("P054 Music "));
        try
        {
            var site = Site.SignIn().Get("/Student/OptionalFees.aspx");
            site.Set("ddlClass", classId.ToString()).Set("ddlFeeHeader", headId.ToString()).Event("ddlFeeHeader");
            Assert.Contains("Students Not Bind!", site.Html);
        }
        finally
        {
            Site.Sql("DELETE FROM mstFeeHeader WHERE ID = @h", ("@h", headId));
            Site.Sql("DELETE FROM mstClass WHERE ID = @c", ("@c", classId));
        }
    }
}

/// <summary>
/// Covers the cheque clearing page, which records the clear date and amount of cheque receipts.
/// </summary>
public class ChequeClearTests
{
    [Fact]
    public void ClearingATickedChequeRecordsItsDateAndAmount()
    {
        string no = FeeStructureDb.Unique("P054Q");
        string cheque = FeeStructureDb.Unique("CHQ");
        long adm = FeeStructureDb.Student(no);
        // A 500 cheque receipt is dated today and carries a unique cheque number that the search
        // box can find.
        long fee = Site.Insert("INSERT INTO tblFee (FY, BranchID, AdmissionID, ReceiptNo, ReceiptDate, FeeType, TotalAmount, PaidAmount, PayMode, ChequeNo) " +
                                    "VALUES (@fy, 1, @a, 'P054', CURDATE(), 'Regular', 500, 500, 'Cheque', @q)", ("@fy", FeeStructureDb.FY), ("@a", adm), ("@q", cheque));
        try
        {
            var site = Site.SignIn().Get("/Fees/ChequeClear.aspx");
            // The unique cheque number is typed into the search box, so the grid lists just this
            // receipt.
            site.Set("txtSearchStudentName", cheque).Click("imgbtnSearch");
            Assert.Contains(cheque, site.Html);
            site.Set("ctl00$ContentPlaceHolder1$grdShowChequeBounceDetail$ctl02$chk", "on").Click("btnAddNew");
            Assert.Contains("Update Successfully", site.Html);
            // Clearing is expected to set today's date and the receipt's paid amount, 500, on that
            // tblFee row.
            Assert.Equal(1L, Site.Count("SELECT COUNT(*) FROM tblFee WHERE ID = @f AND ChequeClearDate = CURDATE() AND ChequeClearAmount = 500", ("@f", fee)));
            // The number is wrapped in '>' and '<' so that only a grid cell holding exactly the
            // cheque number matches. The search box can still carry it in its value attribute, yet
            // a cleared cheque should drop out of the list.
            Assert.DoesNotContain(">" + cheque + "<", site.Html);
        }
        finally
        {
            FeeStructureDb.RemoveStudent(adm);
        }
    }

    [Fact]
    public void ClearingWithNoChequeTickedIsRefused()
    {
        // No search and no ticked row come before the click, so the page must refuse the update.
        var site = Site.SignIn().Get("/Fees/ChequeClear.aspx").Click("btnAddNew");
        Assert.Contains("Atlest 1 Receipt must be selected", site.Html);
    }
}

/// <summary>
/// Covers the student fee due and advance page, which stores a due or an advance amount on a fee
/// head over a month range.
/// </summary>
public class FeeDueAdvanceTests
{
    [Fact]
    public void SaveRecordsAStudentsDueOnAFeeHead()
    {
        string no = FeeStructureDb.Unique("P054D");
        long adm = FeeStructureDb.Student(no);
        long headId = FeeStructureDb.FeeHead(FeeStructureDb.Unique("P054 Lab "));
        try
        {
            var site = Site.SignIn().Get("/Masters/StudentFeeDueAdv.aspx").Click("btnAddNew");
            // The student is found by admission number, and the page then shows "Student " plus
            // that number.
            site.Set("txtAdmissionNo", no).Click("btnAddmissionSearch");
            Assert.Contains("Student " + no, site.Html);
            // The range runs from month 4 to month 6. The row below is expected to record the span
            // as 'April-June' and FeeMonthID as 6, the end month.
            site.Set("ddlFeeDescription", headId.ToString()).Set("txtDue", "300").Set("txtAdv", "0")
                .Set("ddlFromMonth", "4").Set("ddlToMonth", "6").Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Equal(1L, Site.Count("SELECT COUNT(*) FROM tblFeeDueAdv WHERE AdmissionID = @a AND FeeHeaderID = @h AND DueAmount = 300 AND AdvAmount = 0 AND FeeMonths = 'April-June' AND FeeMonthID = 6",
                ("@a", adm), ("@h", headId)));
            // After saving, the list shows the new row's student.
            Assert.Contains(no, site.Html);
        }
        finally
        {
            FeeStructureDb.RemoveStudent(adm);
            Site.Sql("DELETE FROM mstFeeHeader WHERE ID = @h", ("@h", headId));
        }
    }

    [Fact]
    public void NeitherADueNorAnAdvanceIsRefused()
    {
        string no = FeeStructureDb.Unique("P054D");
        long adm = FeeStructureDb.Student(no);
        long headId = FeeStructureDb.FeeHead(FeeStructureDb.Unique("P054 Lab "));
        try
        {
            var site = Site.SignIn().Get("/Masters/StudentFeeDueAdv.aspx").Click("btnAddNew");
            site.Set("txtAdmissionNo", no).Click("btnAddmissionSearch");
            // A due of 0 and an advance of 0 must be refused, and no tblFeeDueAdv row may be
            // written for the student.
            site.Set("ddlFeeDescription", headId.ToString()).Set("txtDue", "0").Set("txtAdv", "0").Click("btnSave");
            Assert.Contains("Due or Adv Can", site.Html);
            Assert.Equal(0L, Site.Count("SELECT COUNT(*) FROM tblFeeDueAdv WHERE AdmissionID = @a", ("@a", adm)));
        }
        finally
        {
            FeeStructureDb.RemoveStudent(adm);
            Site.Sql("DELETE FROM mstFeeHeader WHERE ID = @h", ("@h", headId));
        }
    }

    [Fact]
    public void AUserGivenViewOnDueAdvanceOpensThePage()
    {
        try
        {
            // The page must open without the denial text and show the add button for the user that
            // LeaveAndSalaryDb.Clerk returns for ID 39026 and the Due/Advance menu. DropClerk with
            // the same ID removes it afterwards.
            var site = LeaveAndSalaryDb.Clerk(39026, "Due/Advance").Get("/Masters/StudentFeeDueAdv.aspx");
            Assert.DoesNotContain("Permission Denied", site.Html);
            Assert.Contains("btnAddNew", site.Html);
        }
        finally
        {
            LeaveAndSalaryDb.DropClerk(39026);
        }
    }
}

/// <summary>
/// Covers the fee refund page, which pays back part of a paid head as a receipt of type 'Refund'.
/// </summary>
public class FeeRefundTests
{
    /// <summary>
    /// Seeds one cash receipt and one detail row on a new head. The receipt total and paid amount,
    /// and the detail's Fees, FeeToPay and FeePaid, all equal paid. The receipt ID is not returned,
    /// because RemoveStudent deletes receipts by admission.
    /// </summary>
    static (long adm, long head, string no) PaidStudent(int paid)
    {
        string no = FeeStructureDb.Unique("P054R");
        long adm = FeeStructureDb.Student(no);
        long head = FeeStructureDb.FeeHead(FeeStructureDb.Unique("P054 Tuition "));
        long fee = Site.Insert("INSERT INTO tblFee (FY, BranchID, AdmissionID, ReceiptNo, ReceiptDate, FeeType, TotalAmount, PaidAmount, PayMode) " +
                                    "VALUES (@fy, 1, @a, 'P054', CURDATE(), 'Regular', @p, @p, 'Cash')", ("@fy", FeeStructureDb.FY), ("@a", adm), ("@p", paid));
        Site.Sql("INSERT INTO tblFeeDetails (FeeID, FY, FeeHeaderID, Fees, FeeToPay, FeePaid) VALUES (@f, @fy, @h, @p, @p, @p)",
            ("@f", fee), ("@fy", FeeStructureDb.FY), ("@h", head), ("@p", paid));
        return (adm, head, no);
    }

    [Fact]
    public void RefundPaysBackPartOfWhatTheStudentPaidOnAHead()
    {
        var (adm, head, no) = PaidStudent(1000);
        try
        {
            var site = Site.SignIn().Get("/Fees/FeeRefund.aspx").Click("btnAddNew");
            site.Set("txtAdmnNo", no).Click("ImgbtnSearchOneAdmission");
            Assert.Contains("Student " + no, site.Html);
            // The head's row in the refund grid shows the paid 1000 as an input value.
            Assert.Contains("value=\"1000\"", site.Html);
            // ctl02 is the first grid row, the only head. 400 of the 1000 paid is refunded, with a
            // reason and cash mode.
            site.Set("grdShowFee$ctl02$txtPaidAmount", "400").Set("txtFeeRemarks", "Left the hostel").Set("ddlMode", "Cash").Click("btnReceive");
            Assert.Contains("Fee Received Successfully", site.Html);
            Assert.Equal(1L, Site.Count("SELECT COUNT(*) FROM tblFee f JOIN tblFeeDetails d ON d.FeeID = f.ID " +
                "WHERE f.AdmissionID = @a AND f.FeeType = 'Refund' AND f.PaidAmount = 400 AND f.AnyFeeRemarks = 'Left the hostel' AND d.FeeHeaderID = @h AND d.FeePaid = 400",
                ("@a", adm), ("@h", head)));
            // Refund receipts are expected to get their own numbering, starting with "RF".
            string refundNo = Site.Text("SELECT ReceiptNo FROM tblFee WHERE AdmissionID = @a AND FeeType = 'Refund'", ("@a", adm));
            Assert.StartsWith("RF", refundNo);

            // Print moves the session to the report viewer. The refund number and student name
            // must appear in the report.
            site.Click("btnPrint");
            Assert.Equal("/elsaTec/ReportViewer.aspx", site.Location);
            Assert.Contains(refundNo, site.Html);
            Assert.Contains("Student " + no, site.Html);

            // the refund opened from the list shows what was paid back, not what is left to pay back
            site.Get("/Fees/FeeRefund.aspx");
            // The edit button following the cell that holds the refund number in the list is
            // clicked, so this refund's own row is opened.
            site.Click(Site.FieldAfter(site.Html, ">" + refundNo + "<", "ImgbtnEdit"));
            // 400 is the amount paid back. 600, the 1000 paid less 400, would be what is left.
            Assert.Contains("value=\"400\"", site.Html);
        }
        finally
        {
            FeeStructureDb.RemoveStudent(adm);
            Site.Sql("DELETE FROM mstFeeHeader WHERE ID = @h", ("@h", head));
        }
    }

    [Fact]
    public void ARefundWithoutAReasonIsRefused()
    {
        var (adm, head, no) = PaidStudent(1000);
        try
        {
            var site = Site.SignIn().Get("/Fees/FeeRefund.aspx").Click("btnAddNew");
            site.Set("txtAdmnNo", no).Click("ImgbtnSearchOneAdmission");
            // The reason is cleared, and no refund row may be written.
            site.Set("txtFeeRemarks", "").Set("ddlMode", "Cash").Click("btnReceive");
            Assert.Contains("Refund Reason Must Fee Filled Out", site.Html);
            Assert.Equal(0L, Site.Count("SELECT COUNT(*) FROM tblFee WHERE AdmissionID = @a AND FeeType = 'Refund'", ("@a", adm)));
        }
        finally
        {
            FeeStructureDb.RemoveStudent(adm);
            Site.Sql("DELETE FROM mstFeeHeader WHERE ID = @h", ("@h", head));
        }
    }

    [Fact]
    public void ARefundOfMoreThanWasPaidIsRefused()
    {
        var (adm, head, no) = PaidStudent(1000);
        try
        {
            var site = Site.SignIn().Get("/Fees/FeeRefund.aspx").Click("btnAddNew");
            site.Set("txtAdmnNo", no).Click("ImgbtnSearchOneAdmission");
            // 1500 is more than the 1000 paid on the head, so the refund is refused with this
            // message and no refund row is stored.
            site.Set("grdShowFee$ctl02$txtPaidAmount", "1500").Set("txtFeeRemarks", "Overpaid").Set("ddlMode", "Cash").Click("btnReceive");
            Assert.Contains("Fees already received for the selected month", site.Html);
            Assert.Equal(0L, Site.Count("SELECT COUNT(*) FROM tblFee WHERE AdmissionID = @a AND FeeType = 'Refund'", ("@a", adm)));
        }
        finally
        {
            FeeStructureDb.RemoveStudent(adm);
            Site.Sql("DELETE FROM mstFeeHeader WHERE ID = @h", ("@h", head));
        }
    }
}

/// <summary>
/// Covers the online fee log page, which turns logged gateway payments into fee receipts and
/// updates their status.
/// </summary>
public class OnlineFeeLogTests
{
    /// <summary>
    /// Logs a 700 payment for month '4' for a new student. The given status is stored in both
    /// status and Paystatus. Unique txnid and mihpayid values let each test find and check its own
    /// log row.
    /// </summary>
    static (long adm, string txn, string mihpayid) LoggedPayment(string status)
    {
        string no = FeeStructureDb.Unique("P054O");
        long adm = FeeStructureDb.Student(no);
        string txn = FeeStructureDb.Unique("TX"), mihpayid = FeeStructureDb.Unique("MT");
        Site.Sql("INSERT INTO tblOnlineFeeLog (FY, BranchID, AdmissionID, ReceiptDate, PayableAmount, Months, MonthIDs, FeeType, mihpayid, mode, status, txnid, amount, Paystatus, MerchantId) " +
                 "VALUES (@fy, 1, @a, CURDATE(), 700, '4', '4', 'Regular', @m, 'Online', @s, @t, '700', @s, 'M054')",
                 ("@fy", FeeStructureDb.FY), ("@a", adm), ("@m", mihpayid), ("@s", status), ("@t", txn));
        return (adm, txn, mihpayid);
    }

    /// <summary>
    /// The log is searched by the unique transaction ID typed into the student name box, with the
    /// month list set to "0", so the grid lists this test's row.
    /// </summary>
    static Site Search(string txn) =>
        Site.SignIn().Get("/Fees/OnlineFeeLog.aspx").Set("ddlMonthSearch", "0").Set("txtSearchStudentName", txn).Click("imgbtnSearch");

    [Fact]
    public void ImportPostsALoggedPaymentAsAFeeReceipt()
    {
        var (adm, txn, _) = LoggedPayment("SUCCESS");
        try
        {
            var site = Search(txn);
            Assert.Contains(txn, site.Html);
            // Firing the row's import link must post exactly one uncancelled online receipt for
            // 700 and month '4' under the same transaction ID.
            site.Event("lnkImport");
            Assert.Equal(1L, Site.Count("SELECT COUNT(*) FROM tblFee WHERE AdmissionID = @a AND TxnId = @t AND PaidAmount = 700 AND Months = '4' AND PayMode = 'Online' AND Cancel = FALSE",
                ("@a", adm), ("@t", txn)));
        }
        finally
        {
            FeeStructureDb.RemoveStudent(adm);
        }
    }

    [Fact]
    public void ImportOfARowPostsOnlyThatRowAfterAnUnpaidOneWasOpened()
    {
        // The first row is left unpaid with status "F". It is opened for editing before the paid
        // row is searched for and imported.
        var (opened, openedTxn, _) = LoggedPayment("F");
        var (imported, importedTxn, _) = LoggedPayment("SUCCESS");
        try
        {
            var site = Search(openedTxn).Event("lnkEdit");
            site.Set("txtSearchStudentName", importedTxn).Click("imgbtnSearch").Event("lnkImport");
            // Only the imported row's student gets a receipt. The opened row's student must end
            // with none, so the import cannot act on the row that was opened earlier.
            Assert.Equal(1L, Site.Count("SELECT COUNT(*) FROM tblFee WHERE AdmissionID = @a AND TxnId = @t", ("@a", imported), ("@t", importedTxn)));
            Assert.Equal(0L, Site.Count("SELECT COUNT(*) FROM tblFee WHERE AdmissionID = @a", ("@a", opened)));
        }
        finally
        {
            FeeStructureDb.RemoveStudent(opened);
            FeeStructureDb.RemoveStudent(imported);
        }
    }

    [Fact]
    public void ImportOfAMonthAlreadyPaidIsRefused()
    {
        var (adm, txn, _) = LoggedPayment("SUCCESS");
        try
        {
            // A cash receipt already covers month 4 for this student, the same month the log row
            // pays for.
            Site.Sql("INSERT INTO tblFee (FY, BranchID, AdmissionID, ReceiptNo, ReceiptDate, FeeType, Months, FeeMonthIDs, TotalAmount, PaidAmount, PayMode) " +
                     "VALUES (@fy, 1, @a, 'P054', CURDATE(), 'Regular', 'April', '4', 700, 700, 'Cash')", ("@fy", FeeStructureDb.FY), ("@a", adm));
            var site = Search(txn);
            site.Event("lnkEdit");
            // The edit form shows the logged month, 4, before the import is tried.
            Assert.Contains("value=\"4\"", site.Html);
            site.Click("btnImport");
            Assert.Contains("Student Fees Month Already Exists", site.Html);
            // The refused import writes no receipt with the log row's transaction ID.
            Assert.Equal(0L, Site.Count("SELECT COUNT(*) FROM tblFee WHERE AdmissionID = @a AND TxnId = @t", ("@a", adm), ("@t", txn)));
        }
        finally
        {
            FeeStructureDb.RemoveStudent(adm);
        }
    }

    [Fact]
    public void StatusUpdateLogsTheGatewaysAnswerUnpaid()
    {
        // The row starts as "pending". After btnStatus, the test expects its status in the log to
        // read 'FAILED' and no receipt to be posted.
        var (adm, txn, mihpayid) = LoggedPayment("pending");
        try
        {
            var site = Search(txn);
            site.Click("btnStatus");
            Assert.Contains("Total Update successfull", site.Html);
            Assert.Equal(1L, Site.Count("SELECT COUNT(*) FROM tblOnlineFeeLog WHERE AdmissionID = @a AND mihpayid = @m AND status = 'FAILED'",
                ("@a", adm), ("@m", mihpayid)));
            Assert.Equal(0L, Site.Count("SELECT COUNT(*) FROM tblFee WHERE AdmissionID = @a", ("@a", adm)));
        }
        finally
        {
            FeeStructureDb.RemoveStudent(adm);
        }
    }
}
