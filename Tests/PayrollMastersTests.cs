/*
 * Tests the payroll master pages (pay heads, slabs, pay structures, grade pay levels, deductions)
 * and the monthly staff attendance pages by filling their forms in the test browser, then checking
 * both the page text and the saved rows. PayrollDb inserts the branch, employee and pay head rows
 * a test needs directly, under codes from Unique, so every check finds only that test's data.
 * Cleanup runs in finally and removes dependent rows before the row they point at. Month checks
 * use the month before today in fiscal year 2025-2026, the same month OpeningMonthDay dates its
 * punches in. Refusal tests expect the page's message and no new row.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests;

/// <summary>Database reads, test data and page look-ups for the payroll masters' tests, and the payroll data (branch,
/// employee, pay head) LeaveAndSalaryTests.cs uses too.</summary>
static class PayrollDb
{
    /// <summary>Runs an INSERT and gives the new row's id.</summary>
    public static string Insert(string sql, params (string, object)[] values) => Site.Insert(sql, values).ToString();

    /// <summary>
    /// Appends the first eight hex digits of a new Guid in upper case with no separator, so "P16H"
    /// becomes a 12-character code.
    /// </summary>
    public static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N")[..8].ToUpperInvariant();

    /// <summary>A branch of the test's own with one employee: (branch id, employee id).</summary>
    public static (string Branch, string Emp) BranchWithEmployee(string name)
    {
        // ShortCode and FullName are both the given name; the employee is named name + " Emp",
        // which is the text the deduction and attendance tests look for in the grids.
        string branch = Insert("INSERT INTO mstBranch (ShortCode, FullName) VALUES (@c, @c)", ("@c", name));
        string emp = Insert("INSERT INTO mstEmployee (BranchID, EmpFullName, EmpCode) VALUES (@b, @n, @c)", ("@b", branch), ("@n", name + " Emp"), ("@c", name));
        return (branch, emp);
    }

    /// <summary>Removes the employee with the rows the payroll pages keep of it.</summary>
    public static void DropEmployee(string emp)
    {
        // Clears every table in this fixed list of the employee's rows before deleting the
        // employee itself; only the ID is passed as a parameter, and the table name is joined from
        // the list.
        foreach (var table in new[] { "tblEmpLeave", "mstLeaveAllocation", "tblAttStaffPunchDetails", "tblAttStaffMonthly", "tblMarkAttendance", "tblSalaryDetails", "tblSalary", "tblDeduction", "mstPayStructure" })
            Site.Sql("DELETE FROM " + table + " WHERE EmpID = @e", ("@e", emp));
        Site.Sql("DELETE FROM mstEmployee WHERE ID = @e", ("@e", emp));
    }

    /// <summary>
    /// The employee goes before the branch, because the employee row holds the branch's ID.
    /// </summary>
    public static void DropBranch((string Branch, string Emp) b)
    {
        DropEmployee(b.Emp);
        Site.Sql("DELETE FROM mstBranch WHERE ID = @b", ("@b", b.Branch));
    }

    /// <summary>
    /// HeadType and PayType are stored exactly as given, and IsSlab is "No" unless a slab head is
    /// asked for.
    /// </summary>
    public static string PayHead(string code, string headType, string payType, string isSlab = "No") =>
        Insert("INSERT INTO mstPayHeads (PayCode, PayDesc, HeadType, PayType, IsSlab) VALUES (@c, @d, @h, @p, @s)",
            ("@c", code), ("@d", code + " head"), ("@h", headType), ("@p", payType), ("@s", isSlab));

    public static void DropPayHead(string id)
    {
        // Slab, sealing, deduction and pay structure rows that point at the head are deleted
        // before the head row itself.
        Site.Sql("DELETE FROM mstPayHeadSlab WHERE PayHeadID = @h", ("@h", id));
        Site.Sql("DELETE FROM mstPayHeadSealing WHERE PayHeadID = @h", ("@h", id));
        Site.Sql("DELETE FROM tblDeduction WHERE PayHeadID = @h", ("@h", id));
        Site.Sql("DELETE FROM mstPayStructure WHERE PayHeadID = @h", ("@h", id));
        Site.Sql("DELETE FROM mstPayHeads WHERE ID = @h", ("@h", id));
    }

    /// <summary>The month the attendance pages open on (the one before this) and its date in the seeded year 2025-2026.</summary>
    public static DateTime OpeningMonthDay(int day)
    {
        // The year follows from the month: April to December fall in 2025 and January to March in
        // 2026. For example, if today is in January, AddMonths(-1) gives December, so the date is
        // 2025-12-day; if today is in February, it is 2026-01-day.
        int month = DateTime.Today.AddMonths(-1).Month;
        // The day must exist in that month, or the DateTime constructor throws
        // ArgumentOutOfRangeException; the tests pass 2, 5 and 6.
        return new DateTime(2025 + (month < 4 ? 1 : 0), month, day);
    }
}

public class PayHeadTests
{
    [Fact]
    public void PayHeadSavesAndShowsInTheList()
    {
        string code = PayrollDb.Unique("P16H");
        try
        {
            // DDLType is saved as PayType, ddlPayHeadType as HeadType and TxtPOIP as
            // PrintOrderInPaySlip, which is how the count below reads them back.
            var site = Site.SignIn().Get("/Payroll/mstPayHead.aspx").Click("btnAddnew")
                .Set("TxtCode", code).Set("Txtdescription", code + " allowance").Set("DDLType", "Earning")
                .Set("ddlPayHeadType", "F").Set("ddlSlab", "Yes").Set("TxtPOIP", "3").Click("Btnsave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Contains(code + " allowance", site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstPayHeads WHERE PayCode = @c AND PayType = 'Earning' AND HeadType = 'F' AND IsSlab = 'Yes' AND PrintOrderInPaySlip = 3", ("@c", code)));
        }
        finally
        {
            Site.Sql("DELETE FROM mstPayHeads WHERE PayCode = @c", ("@c", code));
        }
    }

    [Fact]
    public void PayHeadWithoutCodeIsRefused()
    {
        // The description is the only unique value in this test, and no row should be saved, so
        // there is nothing to clean up.
        string desc = PayrollDb.Unique("P16 no code ");
        var site = Site.SignIn().Get("/Payroll/mstPayHead.aspx").Click("btnAddnew")
            .Set("Txtdescription", desc).Set("DDLType", "Earning").Set("TxtPOIP", "1").Click("Btnsave");
        Assert.Contains("Please Enter Code!", site.Html);
        Assert.Equal(0, Site.Count("SELECT COUNT(*) FROM mstPayHeads WHERE PayDesc = @d", ("@d", desc)));
    }

    [Fact]
    public void PayHeadInUseIsNotDeleted()
    {
        string code = PayrollDb.Unique("P16U");
        string head = PayrollDb.PayHead(code, "F", "Earning", "Yes");
        // The slab row gives the head a reference, and that reference is what the delete must
        // refuse on.
        Site.Sql("INSERT INTO mstPayHeadSlab (PayHeadID, FromAmount, ToAmount, SlabPercent) VALUES (@h, 0, 100, 1)", ("@h", head));
        try
        {
            // The search narrows the list to this code; the lnkDelete link of the row that shows
            // the code is then handed to Event.
            var site = Site.SignIn().Get("/Payroll/mstPayHead.aspx").Set("TxtSearch", code).Click("BtnGO");
            site.Event(Site.RowLink(site.Html, code, "lnkDelete"));
            // Raw apostrophes are rewritten as &#39;, so the message matches whether or not the
            // page encodes them.
            Assert.Contains("Record in Used Can&#39;t Delete!", site.Html.Replace("'", "&#39;"));
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstPayHeads WHERE ID = @h", ("@h", head)));
        }
        finally
        {
            PayrollDb.DropPayHead(head);
        }
    }

    [Fact]
    public void EditingAPayHeadKeepsItsTaxableAndPayslipChoices()
    {
        string code = PayrollDb.Unique("P16T");
        string head = PayrollDb.PayHead(code, "F", "Earning");
        // These choices are set directly in the database, because the edit below changes only the
        // description and must leave them as they are.
        Site.Sql("UPDATE mstPayHeads SET Taxable = 'Yes', ShowOnPaySlip = 'No', PresenceDependent = 'Yes', PrintOrderInPaySlip = 2 WHERE ID = @h", ("@h", head));
        try
        {
            var site = Site.SignIn().Get("/Payroll/mstPayHead.aspx").Set("TxtSearch", code).Click("BtnGO");
            site.Event(Site.RowLink(site.Html, code, "lnkEdit"));
            site.Set("Txtdescription", code + " renamed").Click("Btnsave");
            Assert.Contains("Record Updated Successfully", site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstPayHeads WHERE ID = @h AND PayDesc = @d AND Taxable = 'Yes' AND ShowOnPaySlip = 'No'",
                ("@h", head), ("@d", code + " renamed")));
        }
        finally
        {
            PayrollDb.DropPayHead(head);
        }
    }
}

public class PayHeadSlabTests
{
    [Fact]
    public void SlabSavesForASlabHead()
    {
        string head = PayrollDb.PayHead(PayrollDb.Unique("P16S"), "V", "Deduction", "Yes");
        try
        {
            // A slab from 0 to 15000 at 1.5 is added for a head created with IsSlab "Yes".
            var site = Site.SignIn().Get("/Payroll/PayHeadSlab.aspx").Click("btnADD")
                .Set("ddlPayHead", head).Set("txtFrom", "0").Set("txtTo", "15000").Set("txtPercent", "1.5").Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstPayHeadSlab WHERE PayHeadID = @h AND FromAmount = 0 AND ToAmount = 15000 AND SlabPercent = 1.5", ("@h", head)));
        }
        finally
        {
            PayrollDb.DropPayHead(head);
        }
    }

    [Fact]
    public void SlabWhoseToIsNotAboveFromIsRefused()
    {
        string head = PayrollDb.PayHead(PayrollDb.Unique("P16R"), "V", "Deduction", "Yes");
        try
        {
            // From is 5000 and To is 1000, so the save must fail with the page's own wording and
            // leave no slab for the head.
            var site = Site.SignIn().Get("/Payroll/PayHeadSlab.aspx").Click("btnADD")
                .Set("ddlPayHead", head).Set("txtFrom", "5000").Set("txtTo", "1000").Set("txtPercent", "2").Click("btnSave");
            Assert.Contains("To Amount must be greater than For Percent!", site.Html);
            Assert.Equal(0, Site.Count("SELECT COUNT(*) FROM mstPayHeadSlab WHERE PayHeadID = @h", ("@h", head)));
        }
        finally
        {
            PayrollDb.DropPayHead(head);
        }
    }
}

public class PayStructureTests
{
    [Fact]
    public void PayStructureSavesAndTotalsTheEmployeesPay()
    {
        string name = PayrollDb.Unique("P16P");
        var b = PayrollDb.BranchWithEmployee(name);
        string basic = PayrollDb.PayHead(name + "B", "F", "Earning");
        string da = PayrollDb.PayHead(name + "DA", "V", "Earning");
        // The second head gets a structure row whose equation names the first head's code, name +
        // "B", at 40/100 of it.
        Site.Sql("INSERT INTO mstPayStructure (EmpID, PayHeadID, EffectiveDate, PayEquation, TxtForEquation, Active) VALUES (@e, @h, '2025-04-01', @q, @q, TRUE)",
            ("@e", b.Emp), ("@h", da), ("@q", name + "B*40/100"));
        try
        {
            // The employee and pay code choices are each followed by their Event call; the basic
            // head is then given a flat 15000 from 1 April 2025.
            var site = Site.SignIn().Get("/Payroll/PayHead.aspx").Click("btnADD")
                .Set("ddlEmployee", b.Emp).Event("ddlEmployee")
                .Set("DDLPayCode", basic).Event("DDLPayCode")
                .Set("Txtcalender", "01/04/2025").Set("TxtPayEquation", "15000").Set("ddlInclude", "True").Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstPayStructure WHERE EmpID = @e AND PayHeadID = @h AND EffectiveDate = '2025-04-01' AND PayEquation = '15000' AND Active", ("@e", b.Emp), ("@h", basic)));

            // Choosing the branch and then the employee in ddlPayGroup brings up the total: 15000
            // basic plus 15000 × 40 / 100 = 6000, giving 21000, and the regex accepts it with or
            // without ".00".
            site.Set("ddlBranchID", b.Branch).Event("ddlBranchID").Set("ddlPayGroup", b.Emp).Event("ddlPayGroup");
            Assert.Matches("lblTotalSalary\"[^>]*>21000(\\.00)?<", site.Html);
        }
        finally
        {
            PayrollDb.DropBranch(b);
            PayrollDb.DropPayHead(basic);
            PayrollDb.DropPayHead(da);
        }
    }

    [Fact]
    public void GoingToABlankPageIsRefused()
    {
        // A blank page number sent to the grid's GO button must be refused.
        var site = Site.SignIn().Get("/Payroll/PayHead.aspx").Set("txtPageNo", "").Click("btnGrdGO");
        Assert.Contains("Can&#39;t go by Zero(0) or blank text.", site.Html.Replace("'", "&#39;"));
    }
}

public class GradePayLevelTests
{
    [Fact]
    public void GradeLevelSavesItsFirstStepAndTheNext()
    {
        string code = PayrollDb.Unique("P16G");
        try
        {
            // Starts a level at a basic of 10000 with a next increment of 3 and rounding to 100.
            var site = Site.SignIn().Get("/Payroll/GradePayLevel.aspx").Click("btnAddnew")
                .Set("TxtCode", code).Set("Txtdescription", code + " level").Set("txtBasicSalary", "10000")
                .Set("txtNextIncrement", "3").Set("ddlIncrementRound", "100").Click("Btnsave");
            Assert.Contains("Record Saved Successfully", site.Html);
            // After the save, the basic salary box holds the next step: 10000 plus 3% is 10300,
            // already a multiple of 100.
            Assert.Equal("10300", site.Fields[site.Fields.Keys.First(k => k.EndsWith("$txtBasicSalary"))]);

            // Saving again stores the 10300 step, so the list shows both steps and the count finds
            // two rows.
            site.Click("Btnsave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Contains("10000, 10300", site.Html);
            Assert.Equal(2, Site.Count("SELECT COUNT(*) FROM mstPaySalaryLevelBasic b JOIN mstPaySalaryLevel l ON l.ID = b.SalaryLevelID WHERE l.ShortName = @c AND b.BasicSalary IN (10000, 10300) AND b.IncrementRound = 100", ("@c", code)));
        }
        finally
        {
            // The steps are joined to their level by code and deleted before the level itself.
            Site.Sql("DELETE b FROM mstPaySalaryLevelBasic b JOIN mstPaySalaryLevel l ON l.ID = b.SalaryLevelID WHERE l.ShortName = @c", ("@c", code));
            Site.Sql("DELETE FROM mstPaySalaryLevel WHERE ShortName = @c", ("@c", code));
        }
    }

    [Fact]
    public void GradeLevelWithoutCodeIsRefused()
    {
        string desc = PayrollDb.Unique("P16 no code ");
        var site = Site.SignIn().Get("/Payroll/GradePayLevel.aspx").Click("btnAddnew")
            .Set("Txtdescription", desc).Set("txtBasicSalary", "10000").Set("txtNextIncrement", "3").Click("Btnsave");
        Assert.Contains("Please Enter Code!", site.Html);
        Assert.Equal(0, Site.Count("SELECT COUNT(*) FROM mstPaySalaryLevel WHERE FullName = @d", ("@d", desc)));
    }

    [Fact]
    public void GradeLevelDeletedFromTheListGoesWithItsSteps()
    {
        string code = PayrollDb.Unique("P16D");
        // The level and its single step are inserted directly, so the test only exercises delete
        // from the list.
        string level = PayrollDb.Insert("INSERT INTO mstPaySalaryLevel (ShortName, FullName) VALUES (@c, @c)", ("@c", code));
        Site.Sql("INSERT INTO mstPaySalaryLevelBasic (SalaryLevelID, BasicSalary, IncrementPer, IncrementRound) VALUES (@l, 20000, 3, 100)", ("@l", level));
        try
        {
            var site = Site.SignIn().Get("/Payroll/GradePayLevel.aspx").Set("TxtSearch", code).Click("BtnGO");
            site.Event(Site.RowLink(site.Html, code, "lnkDelete"));
            Assert.Contains("Record Deleted Successfully", site.Html);
            Assert.Equal(0, Site.Count("SELECT COUNT(*) FROM mstPaySalaryLevel WHERE ID = @l", ("@l", level)));
            Assert.Equal(0, Site.Count("SELECT COUNT(*) FROM mstPaySalaryLevelBasic WHERE SalaryLevelID = @l", ("@l", level)));
        }
        finally
        {
            Site.Sql("DELETE FROM mstPaySalaryLevelBasic WHERE SalaryLevelID = @l", ("@l", level));
            Site.Sql("DELETE FROM mstPaySalaryLevel WHERE ID = @l", ("@l", level));
        }
    }
}

public class DeductionTests
{
    [Fact]
    public void DeductionAmountSavesForTheMonth()
    {
        string name = PayrollDb.Unique("P16E");
        var b = PayrollDb.BranchWithEmployee(name);
        string head = PayrollDb.PayHead(name + "X", "F", "Deduction");
        try
        {
            // Choosing the branch and then the deduction head, each followed by its Event call,
            // fills the grid with the branch's employees.
            var site = Site.SignIn().Get("/Payroll/Deduction.aspx?value=Deduction")
                .Set("ddlBranchId", b.Branch).Event("ddlBranchId")
                .Set("DDLPayheadId", head).Event("DDLPayheadId");
            Assert.Contains(name + " Emp", site.Html);
            // FieldAfter gives the txtamount box that follows the employee's name in the HTML;
            // Btnmarkattendance is this page's save button.
            site.Set(Site.FieldAfter(site.Html, name + " Emp", "txtamount"), "750").Click("Btnmarkattendance");
            Assert.Contains("Record Saved Successfully", site.Html);
            // The deduction is expected under the month before today.
            int month = DateTime.Today.AddMonths(-1).Month;
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM tblDeduction WHERE EmpID = @e AND PayHeadID = @h AND MonthID = @m AND FY = '2025-2026' AND Amount = 750",
                ("@e", b.Emp), ("@h", head), ("@m", month)));
        }
        finally
        {
            PayrollDb.DropBranch(b);
            PayrollDb.DropPayHead(head);
        }
    }

    [Fact]
    public void GoingToABlankPageIsRefused()
    {
        var site = Site.SignIn().Get("/Payroll/Deduction.aspx?value=Deduction").Set("txtPageNo", "").Click("btnGrdGO");
        Assert.Contains("Can&#39;t go by Zero(0) or blank text.", site.Html.Replace("'", "&#39;"));
    }
}

public class MonthlyAttendanceTests
{
    [Fact]
    public void SheetShowsTheDaysAStaffMemberPunched()
    {
        string name = PayrollDb.Unique("P16A");
        var b = PayrollDb.BranchWithEmployee(name);
        // One punch on day 2 of the month the sheet opens on.
        Site.Sql("INSERT INTO tblAttStaffPunchDetails (EmpID, AttendanceDate, PunchIn, PunchOut, InSource, OutSource) VALUES (@e, @d, '09:00', '17:00', 'B', 'B')",
            ("@e", b.Emp), ("@d", PayrollDb.OpeningMonthDay(2)));
        try
        {
            var site = Site.SignIn().Get("/Exam/MonthlyAttendanceSheet.aspx").Set("ddlBranch", b.Branch).Event("ddlBranch");
            // The row's cells: EmpID, EmpCode, EmployeeName, the days 1..31, WorkingDays, PresentDays, AbsentDays, Generated.
            var row = Regex.Matches(site.Html, "<tr\\b.*?</tr>", RegexOptions.Singleline).Select(m => m.Value).First(r => r.Contains(name + " Emp"));
            // Each cell's inner text is trimmed; Singleline lets the pattern match cells that span
            // line breaks.
            var cells = Regex.Matches(row, "<td[^>]*>(.*?)</td>", RegexOptions.Singleline).Select(m => m.Groups[1].Value.Trim()).ToList();
            // Index 3 is day 1, so index 4 is day 2, the punched day; day 31 is at 33, WorkingDays
            // at 34 and PresentDays at 35, which must be 1.
            Assert.Equal("P", cells[4]);
            Assert.Equal("1", cells[35]);
        }
        finally
        {
            PayrollDb.DropBranch(b);
        }
    }

    [Fact]
    public void SheetOpenedWithoutSigningInGoesToSignIn()
    {
        // A fresh Site that has not signed in must be sent to the sign-in page.
        Assert.Equal("/Login.aspx", new Site().Get("/Exam/MonthlyAttendanceSheet.aspx").Location);
    }
}

public class MonthlyPunchDetailsTests
{
    [Fact]
    public void GenerateKeepsTheMonthsAttendance()
    {
        string name = PayrollDb.Unique("P16M");
        var b = PayrollDb.BranchWithEmployee(name);
        // The punches are on days 5 and 6; the second has no PunchOut, yet the count below expects
        // PresentDays = 2.
        Site.Sql("INSERT INTO tblAttStaffPunchDetails (EmpID, AttendanceDate, PunchIn, PunchOut) VALUES (@e, @d1, '09:00', '17:00'), (@e, @d2, '09:30', NULL)",
            ("@e", b.Emp), ("@d1", PayrollDb.OpeningMonthDay(5)), ("@d2", PayrollDb.OpeningMonthDay(6)));
        try
        {
            var site = Site.SignIn().Get("/Exam/MonthlyPunchDetails.aspx").Set("ddlBranch", b.Branch).Event("ddlBranch").Click("btnGenerate");
            Assert.Contains("Generated successfully..", site.Html);
            int month = DateTime.Today.AddMonths(-1).Month;
            // Absent days must be exactly the working days less the two present days.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM tblAttStaffMonthly WHERE EmpID = @e AND AttMonthID = @m AND FY = '2025-2026' AND PresentDays = 2 AND WorkingDays > 0 AND AbsentDays = WorkingDays - 2",
                ("@e", b.Emp), ("@m", month)));
        }
        finally
        {
            PayrollDb.DropBranch(b);
        }
    }

    [Fact]
    public void UserWithoutTheMenuRightIsRefusedThePage()
    {
        // The user is given only the Attendance module permission and no right to this page's
        // menu.
        Site.Sql("INSERT INTO mstUser (ID, EmpID, UserName, Password, UserType, Active) VALUES (16016, 16016, 'p016clerk', 'clerk16', 'User', TRUE)");
        Site.Sql("INSERT INTO mstModulePermission (UserID, Attendance) VALUES (16016, TRUE)");
        try
        {
            // Signs in with this user's name and password, choosing the RbAttendance module.
            var site = Site.SignIn("p016clerk", "clerk16", "RbAttendance").Get("/Exam/MonthlyPunchDetails.aspx");
            Assert.Contains("Permission Denied...You can&#39;t see the Page!", site.Html.Replace("'", "&#39;"));
            // The denial must also hide the Generate button.
            Assert.DoesNotContain("btnGenerate", site.Html);
        }
        finally
        {
            // The permission row is deleted before the user it belongs to.
            Site.Sql("DELETE FROM mstModulePermission WHERE UserID = 16016");
            Site.Sql("DELETE FROM mstUser WHERE ID = 16016");
        }
    }
}
