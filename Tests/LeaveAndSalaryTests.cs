/*
 * Integration tests for the payroll web pages: leave requests and allocations, shift timings,
 * staff holidays, increments, deduction sealing, monthly attendance, salary generation and
 * allowance setting. Each test seeds rows with direct SQL and uniquely named codes from
 * PayrollDb.Unique. It then drives a signed-in Site session by setting fields, raising control
 * events and clicking buttons, and checks both the returned HTML and the rows the page wrote.
 * Where a field depends on a dropdown, the test raises that dropdown's event after setting it and
 * before touching the dependent field. A finally block deletes what the test created, so its data
 * does not leak into later tests.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests;

/// <summary>Database reads, test data and page look-ups for the leave, attendance and salary tests (with the payroll data of PayrollDb).</summary>
static class LeaveAndSalaryDb
{
    /// <summary>
    /// Runs a scalar query through Site.Scalar and converts the result to decimal. Tests use it to
    /// read a value the page itself computed, such as WorkingDays, and then build their
    /// expectations from it instead of hard-coding it.
    /// </summary>
    public static decimal Number(string sql, params (string, object)[] values) => Convert.ToDecimal(Site.Scalar(sql, values));

    /// <summary>An employee of the seeded branch (the one the leave page lists staff of).</summary>
    public static string MainEmployee(string code) =>
        PayrollDb.Insert("INSERT INTO mstEmployee (BranchID, EmpFullName, EmpCode) VALUES (1, @n, @c)", ("@n", code + " Emp"), ("@c", code));

    /// <summary>
    /// Inserts a master row whose TableName selects the list it belongs to; the tests use
    /// LeaveType, Department and Shift. The same name is stored as both short and full name, so
    /// whichever the page displays, the test can find it. Returns the new row's ID as text, ready
    /// to be set on a dropdown.
    /// </summary>
    public static string Master(string table, string name) =>
        PayrollDb.Insert("INSERT INTO mstMasters (TableName, ShortName, FullName) VALUES (@t, @n, @n)", ("@t", table), ("@n", name));

    /// <summary>
    /// The description is always the code plus " head", and list tests later search for exactly
    /// that text. The last argument fills PresenceDependent. It defaults to "No", and the
    /// attendance and salary tests pass "Yes" for the basic head that is expected to be prorated by
    /// paid days.
    /// </summary>
    public static string PayHead(string code, string headType, string payType, string presence = "No") =>
        PayrollDb.Insert("INSERT INTO mstPayHeads (PayCode, PayDesc, HeadType, PayType, PresenceDependent) VALUES (@c, @d, @h, @p, @r)",
            ("@c", code), ("@d", code + " head"), ("@h", headType), ("@p", payType), ("@r", presence));

    /// <summary>Signs in a user of type 'User' with the payroll module and only the view right on the menu entry.</summary>
    public static Site Clerk(int id, string menu)
    {
        // One number serves as user ID, EmpID and RoleID, so the same id keys the module
        // permission, the role permissions and the cleanup in DropClerk.
        Site.Sql("INSERT INTO mstUser (ID, EmpID, UserName, Password, UserType, RoleID, Active) VALUES (@i, @i, @n, 'clerk56', 'User', @i, TRUE)", ("@i", id), ("@n", "p056clerk" + id));
        Site.Sql("INSERT INTO mstModulePermission (UserID, Payroll) VALUES (@i, TRUE)", ("@i", id));
        // Grants only UVIEW, and only on menu rows whose MenuName matches exactly; if no row
        // matches, nothing is inserted and the user has no right on that menu at all.
        Site.Sql("INSERT INTO mstRolePermission (RoleID, MenuID, UVIEW) SELECT @i, ID, TRUE FROM mstMenu WHERE MenuName = @m", ("@i", id), ("@m", menu));
        // Signs in with the user name built from the same id and the fixed password inserted
        // above, so the two strings must stay in step.
        return Site.SignIn("p056clerk" + id, "clerk56", "RbPayroll");
    }

    /// <summary>
    /// Removes the rows Clerk created, deleting by the same id in the reverse order of insertion.
    /// Call it in a finally block, because a leftover user would make the next Clerk call with that
    /// id insert a duplicate ID.
    /// </summary>
    public static void DropClerk(int id)
    {
        Site.Sql("DELETE FROM mstRolePermission WHERE RoleID = @i", ("@i", id));
        Site.Sql("DELETE FROM mstModulePermission WHERE UserID = @i", ("@i", id));
        Site.Sql("DELETE FROM mstUser WHERE ID = @i", ("@i", id));
    }

    /// <summary>The month the attendance and salary pages open on: the one before this.</summary>
    public static DateTime OpeningMonth => new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(-1);
}

/// <summary>
/// Leave request page: saving against an allocation, one-time approval, and refusing a status
/// change made without a response.
/// </summary>
public class LeaveTests
{
    [Fact]
    public void LeaveRequestSavesForAnAllocatedLeave()
    {
        string code = PayrollDb.Unique("P56L");
        string type = LeaveAndSalaryDb.Master("LeaveType", code + " Casual");
        string emp = LeaveAndSalaryDb.MainEmployee(code);
        // An employee-level allocation uses DeptID 0. It runs from 1000 days before to 1000 days
        // after today, so the fixed May 2026 request dates fall inside it as long as the run date
        // is within that distance of them. Ten days are allocated.
        Site.Sql("INSERT INTO mstLeaveAllocation (LeaveTypeID, DeptID, EmpID, FromDate, ToDate, Days) VALUES (@t, 0, @e, CURDATE() - INTERVAL 1000 DAY, CURDATE() + INTERVAL 1000 DAY, 10)",
            ("@t", type), ("@e", emp));
        try
        {
            // The half-day option is picked while the range is still a single day, then the leave
            // type is chosen and the To date is widened to 6 May. The saved row is therefore a
            // three-day request even though a half-day button was clicked earlier.
            var site = Site.SignIn().Get("/Payroll/EmpLeave.aspx").Click("btnAddNew")
                .Set("ddlEmpID", emp).Event("ddlEmpID")
                .Set("txtFromDate", "04/05/2026").Set("txtToDate", "04/05/2026").Event("txtToDate").Pick("rbfHalf").Event("rbfHalf")
                .Set("ddlLeaveID", type).Set("txtToDate", "06/05/2026").Event("txtToDate");
            // ASP.NET prefixes field names with their containers, so the key is found by its
            // "$txtLeaveDays" suffix. The range 04/05/2026 to 06/05/2026 is three inclusive days,
            // hence "3.0".
            Assert.Equal("3.0", site.Fields[site.Fields.Keys.First(k => k.EndsWith("$txtLeaveDays"))]);
            site.Set("txtLeaveReason", "family function").Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            // Besides the dates and days, the row must be stored as full days ('FD') with no HR
            // approval yet. This shows that the earlier half-day pick did not survive the widened
            // range.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM tblEmpLeave WHERE EmpID = @e AND LeaveID = @t AND FromDate = '2026-05-04' AND ToDate = '2026-05-06' AND LeaveDays = 3 AND HalfDay = 'FD' AND HrApprove IS NULL",
                ("@e", emp), ("@t", type)));
            // The leave type is listed with its balance: 10 allocated − 3 requested = 7.
            Assert.Contains(code + " Casual (7)", site.Html);
        }
        finally
        {
            PayrollDb.DropEmployee(emp);
            Site.Sql("DELETE FROM mstMasters WHERE ID = @t", ("@t", type));
        }
    }

    [Fact]
    public void LeaveRequestIsApprovedOnce()
    {
        string code = PayrollDb.Unique("P56R");
        string type = LeaveAndSalaryDb.Master("LeaveType", code + " Sick");
        string emp = LeaveAndSalaryDb.MainEmployee(code);
        // A pending request for two days in June 2025 is seeded. HrApprove is left unset, so the
        // page treats it as awaiting a response.
        Site.Sql("INSERT INTO tblEmpLeave (FY, EmpID, LeaveID, FromDate, ToDate, LeaveDays, HalfDay, LeaveReason) VALUES ('2025-2026', @e, @t, '2025-06-02', '2025-06-03', 2, 'FD', 'fever')",
            ("@e", emp), ("@t", type));
        try
        {
            // Searching by the unique code narrows the list, so the row that RowLink finds is this
            // test's employee.
            var site = Site.SignIn().Get("/Payroll/EmpLeave.aspx").Set("TxtSearch", code).Click("ImageButton1");
            // Opens the row's edit form and then sets the response. Approving must record the
            // remarks and fill ApprovedBy.
            site.Event(Site.RowLink(site.Html, code, "lnkEdit"))
                .Set("ddlStatus", "Approved").Set("txtResponseRemarks", "get well").Click("btnStatus");
            Assert.Contains("Record Updated Successfully", site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM tblEmpLeave WHERE EmpID = @e AND HrApprove = 'Approved' AND HrRemarks = 'get well' AND ApprovedBy IS NOT NULL", ("@e", emp)));

            // A second status change on the same request, this time to Rejected, must be refused
            // with a message.
            site.Set("ddlStatus", "Rejected").Click("btnStatus");
            Assert.Contains("Status Already Updated", site.Html);
            // The earlier approval stays stored, so the refused change wrote nothing.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM tblEmpLeave WHERE EmpID = @e AND HrApprove = 'Approved'", ("@e", emp)));
        }
        finally
        {
            PayrollDb.DropEmployee(emp);
            Site.Sql("DELETE FROM mstMasters WHERE ID = @t", ("@t", type));
        }
    }

    [Fact]
    public void LeaveStatusWithoutAResponseIsRefused()
    {
        string code = PayrollDb.Unique("P56N");
        string type = LeaveAndSalaryDb.Master("LeaveType", code + " Sick");
        string emp = LeaveAndSalaryDb.MainEmployee(code);
        // A single-day, full-day request with no response and no reason.
        Site.Sql("INSERT INTO tblEmpLeave (FY, EmpID, LeaveID, FromDate, ToDate, LeaveDays, HalfDay) VALUES ('2025-2026', @e, @t, '2025-06-02', '2025-06-02', 1, 'FD')",
            ("@e", emp), ("@t", type));
        try
        {
            var site = Site.SignIn().Get("/Payroll/EmpLeave.aspx").Set("TxtSearch", code).Click("ImageButton1");
            // Clicking the status button without choosing a status gives the "Please Select
            // Response" message and must leave HrApprove empty.
            site.Event(Site.RowLink(site.Html, code, "lnkEdit")).Click("btnStatus");
            Assert.Contains("Please Select Response", site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM tblEmpLeave WHERE EmpID = @e AND HrApprove IS NULL", ("@e", emp)));

            // The same edit form can still save the request itself. Switching the one-day leave to
            // the first half stores 'FH' and halves the days from 1 to 0.5.
            site.Pick("rbfHalf").Event("rbfHalf").Click("btnSave");
            Assert.Contains("Record Updated Successfully", site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM tblEmpLeave WHERE EmpID = @e AND HalfDay = 'FH' AND LeaveDays = 0.5", ("@e", emp)));
        }
        finally
        {
            PayrollDb.DropEmployee(emp);
            Site.Sql("DELETE FROM mstMasters WHERE ID = @t", ("@t", type));
        }
    }
}

/// <summary>
/// Leave allocation page: allocating by department, editing and deleting an employee's allocation,
/// and refusing zero days.
/// </summary>
public class LeaveAllocationTests
{
    [Fact]
    public void DepartmentAllocationSavesAndShowsInTheList()
    {
        string code = PayrollDb.Unique("P56A");
        string type = LeaveAndSalaryDb.Master("LeaveType", code + " Earned");
        string dept = LeaveAndSalaryDb.Master("Department", code + " Dept");
        try
        {
            // Dates are typed as day/month/year, so 01/04/2025 must be stored as 2025-04-01 and
            // 31/03/2026 as 2026-03-31.
            var site = Site.SignIn().Get("/Payroll/LeaveAllocation.aspx").Click("btnADD")
                .Set("ddlDept", dept).Set("ddlLeaveType", type)
                .Set("txtFromDate", "01/04/2025").Set("txtToDate", "31/03/2026").Set("txtDays", "12").Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Contains(code + " Earned", site.Html);
            // A department allocation is stored with EmpID 0, the reverse of the employee form
            // seeded in the leave tests.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstLeaveAllocation WHERE LeaveTypeID = @t AND DeptID = @d AND EmpID = 0 AND FromDate = '2025-04-01' AND ToDate = '2026-03-31' AND Days = 12",
                ("@t", type), ("@d", dept)));
        }
        finally
        {
            // Allocation rows are deleted before the masters they refer to.
            Site.Sql("DELETE FROM mstLeaveAllocation WHERE LeaveTypeID = @t", ("@t", type));
            Site.Sql("DELETE FROM mstMasters WHERE ID IN (@t, @d)", ("@t", type), ("@d", dept));
        }
    }

    [Fact]
    public void EmployeeAllocationIsEditedAndDeletedInTheEmployeeList()
    {
        string code = PayrollDb.Unique("P56B");
        string type = LeaveAndSalaryDb.Master("LeaveType", code + " Earned");
        string other = LeaveAndSalaryDb.Master("LeaveType", code + " Casual");
        string emp = LeaveAndSalaryDb.MainEmployee(code);
        Site.Sql("INSERT INTO mstLeaveAllocation (LeaveTypeID, DeptID, EmpID, FromDate, ToDate, Days) VALUES (@t, 0, @e, '2025-04-01', '2026-03-31', 8)", ("@t", type), ("@e", emp));
        try
        {
            // The list is switched to the employee filter, the seeded employee is chosen, and then
            // the rbDept option is picked. After that, the employee's row (named "code Emp", as
            // MainEmployee builds it) carries the edit and delete links.
            var site = Site.SignIn().Get("/Payroll/LeaveAllocation.aspx").Pick("rbFEmployee").Event("rbFEmployee")
                .Set("ddlEmployee", emp).Event("ddlEmployee").Pick("rbDept").Event("rbDept");
            // Only the leave type changes here, so the stored row must keep DeptID 0, the same
            // employee and 8 days.
            site.Event(Site.RowLink(site.Html, code + " Emp", "lnkEdit")).Set("ddlLeaveType", other).Click("btnSave");
            Assert.Contains("Record Updated Successfully", site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstLeaveAllocation WHERE LeaveTypeID = @o AND DeptID = 0 AND EmpID = @e AND Days = 8", ("@o", other), ("@e", emp)));

            site.Event(Site.RowLink(site.Html, code + " Emp", "lnkDelete"));
            Assert.Contains("Record Deleted Successfully", site.Html);
            // RowLink throws InvalidOperationException when the row or its link is absent, so this
            // asserts that the deleted allocation is gone from the list.
            Assert.Throws<InvalidOperationException>(() => Site.RowLink(site.Html, code + " Emp", "lnkEdit"));
        }
        finally
        {
            PayrollDb.DropEmployee(emp);
            Site.Sql("DELETE FROM mstMasters WHERE ID IN (@t, @o)", ("@t", type), ("@o", other));
        }
    }

    [Fact]
    public void AllocationOfNoDaysIsRefused()
    {
        string code = PayrollDb.Unique("P56Z");
        string type = LeaveAndSalaryDb.Master("LeaveType", code + " Earned");
        string dept = LeaveAndSalaryDb.Master("Department", code + " Dept");
        try
        {
            var site = Site.SignIn().Get("/Payroll/LeaveAllocation.aspx").Click("btnADD")
                .Set("ddlDept", dept).Set("ddlLeaveType", type)
                .Set("txtFromDate", "01/04/2025").Set("txtToDate", "31/03/2026").Set("txtDays", "0").Click("btnSave");
            Assert.Contains("Record Not Saved !!", site.Html);
            // Counting by the test's own leave type shows that nothing was written for it.
            Assert.Equal(0, Site.Count("SELECT COUNT(*) FROM mstLeaveAllocation WHERE LeaveTypeID = @t", ("@t", type)));
        }
        finally
        {
            Site.Sql("DELETE FROM mstLeaveAllocation WHERE LeaveTypeID = @t", ("@t", type));
            Site.Sql("DELETE FROM mstMasters WHERE ID IN (@t, @d)", ("@t", type), ("@d", dept));
        }
    }
}

/// <summary>
/// Shift timing page: saving a shift's timings for a branch and refusing a save with no shift
/// chosen.
/// </summary>
public class ShiftTimingTests
{
    [Fact]
    public void ShiftTimingSavesForTheBranch()
    {
        string name = PayrollDb.Unique("P56 Shift ");
        string shift = LeaveAndSalaryDb.Master("Shift", name);
        try
        {
            // This page sits under /Exam rather than /Payroll. Branch 1 is the seeded branch.
            var site = Site.SignIn().Get("/Exam/ShiftTimings.aspx").Click("btnAddNew")
                .Set("ddlBranch", "1").Set("ddlShift", shift).Set("txtWEF", "01/04/2025")
                .Set("txtInTime", "09:00").Set("txtOutTime", "15:30").Set("txtGraceTime", "10")
                .Set("txtWorkingDuration", "6.5").Set("txtTreatThen", "4").Set("txtLateCount1", "3").Set("txtCutSalary1", "0.5")
                .Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Contains(name, site.Html);
            // Fields map to columns as follows: txtTreatThen to FDelseHDduration, txtLateCount1 to
            // LateCountAbsent1, txtCutSalary1 to LateCutSalary1, and txtWEF to DateFrom as
            // 2025-04-01.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstAttShiftTimings WHERE ShiftID = @s AND BranchID = 1 AND DateFrom = '2025-04-01' AND InTime = '09:00' AND OutTime = '15:30' AND GraceTime = 10 AND WorkingDuration = 6.5 AND FDelseHDduration = 4 AND LateCountAbsent1 = 3 AND LateCutSalary1 = 0.5",
                ("@s", shift)));
        }
        finally
        {
            Site.Sql("DELETE FROM mstAttShiftTimings WHERE ShiftID = @s", ("@s", shift));
            Site.Sql("DELETE FROM mstMasters WHERE ID = @s", ("@s", shift));
        }
    }

    [Fact]
    public void ShiftTimingWithoutAShiftIsRefused()
    {
        string shift = LeaveAndSalaryDb.Master("Shift", PayrollDb.Unique("P56 Shift "));
        // With no shift chosen there is no ID to filter on, so the whole table is counted before
        // and after the refused save.
        long before = Site.Count("SELECT COUNT(*) FROM mstAttShiftTimings");
        try
        {
            // The "0" value stands for no selection in ddlShift. This run opens the page with
            // ?Page=Payroll.
            var site = Site.SignIn().Get("/Exam/ShiftTimings.aspx?Page=Payroll").Click("btnAddNew")
                .Set("ddlBranch", "1").Set("ddlShift", "0").Set("txtWEF", "01/04/2025").Set("txtInTime", "09:00").Set("txtOutTime", "15:30").Click("btnSave");
            Assert.Contains("Record Not Saved !!", site.Html);
            Assert.Equal(before, Site.Count("SELECT COUNT(*) FROM mstAttShiftTimings"));
        }
        finally
        {
            Site.Sql("DELETE FROM mstMasters WHERE ID = @s", ("@s", shift));
        }
    }
}

/// <summary>
/// Staff holiday page: saving, moving a holiday to another branch, refusing a nameless holiday, and
/// refusing a user who lacks the add right.
/// </summary>
public class StaffHolidayTests
{
    [Fact]
    public void HolidaySavesForTheBranch()
    {
        string name = PayrollDb.Unique("P56 Holiday ");
        try
        {
            var site = Site.SignIn().Get("/Payroll/StaffHoliday.aspx").Click("btnAddNew")
                .Set("ddlBranchID", "1").Set("TxtHolidayName", name)
                .Set("TxtCalendarFromDate", "14/03/2026").Set("TxtCalendarToDate", "15/03/2026").Click("BtnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            // Holiday dates in March 2026 are expected to be stored under FY '2025-2026'.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstAttHoliday WHERE HolidayName = @n AND FY = '2025-2026' AND BranchID = 1 AND FromDate = '2026-03-14' AND ToDate = '2026-03-15'", ("@n", name)));
            Assert.Contains(name, site.Html);
        }
        finally
        {
            Site.Sql("DELETE FROM mstAttHoliday WHERE HolidayName = @n", ("@n", name));
        }
    }

    [Fact]
    public void HolidayEditedToAnotherBranchKeepsTheBranchChosen()
    {
        string name = PayrollDb.Unique("P56 Holiday ");
        // A second branch is created so the edit has somewhere to move the holiday.
        string branch = PayrollDb.Insert("INSERT INTO mstBranch (ShortCode, FullName) VALUES (@c, @c)", ("@c", PayrollDb.Unique("P56HB")));
        Site.Sql("INSERT INTO mstAttHoliday (FY, BranchID, HolidayName, FromDate, ToDate) VALUES ('2025-2026', 1, @n, '2026-03-14', '2026-03-15')", ("@n", name));
        try
        {
            // ddlBranch filters the list, while ddlBranchID on the form is what the edit changes.
            var site = Site.SignIn().Get("/Payroll/StaffHoliday.aspx").Set("ddlBranch", "1").Set("TxtSearch", name).Click("BtnGO");
            site.Event(Site.RowLink(site.Html, name, "lnkEdit")).Set("ddlBranchID", branch).Click("BtnSave");
            Assert.Contains("Record Updated Successfully", site.Html);
            // After the update the holiday must sit under the new branch, not under branch 1.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstAttHoliday WHERE HolidayName = @n AND BranchID = @b", ("@n", name), ("@b", branch)));
        }
        finally
        {
            Site.Sql("DELETE FROM mstAttHoliday WHERE HolidayName = @n", ("@n", name));
            // The holiday row is deleted before its branch.
            Site.Sql("DELETE FROM mstBranch WHERE ID = @b", ("@b", branch));
        }
    }

    [Fact]
    public void HolidayWithoutANameIsRefused()
    {
        // Nothing is created here, so no cleanup is needed; the table total before and after shows
        // that the refused save wrote nothing.
        long before = Site.Count("SELECT COUNT(*) FROM mstAttHoliday");
        var site = Site.SignIn().Get("/Payroll/StaffHoliday.aspx").Click("btnAddNew")
            .Set("TxtCalendarFromDate", "14/03/2026").Set("TxtCalendarToDate", "15/03/2026").Click("BtnSave");
        Assert.Contains("Please Enter Name!", site.Html);
        Assert.Equal(before, Site.Count("SELECT COUNT(*) FROM mstAttHoliday"));
    }

    [Fact]
    public void HolidayOfAUserWithoutTheAddRightIsRefused()
    {
        string name = PayrollDb.Unique("P56 Holiday ");
        try
        {
            // The clerk may only view the Holiday menu. The form is filled without clicking Add
            // New, and the save must be refused.
            var site = LeaveAndSalaryDb.Clerk(56056, "Holiday").Get("/Payroll/StaffHoliday.aspx")
                .Set("ddlBranchID", "1").Set("TxtHolidayName", name).Set("TxtCalendarFromDate", "14/03/2026").Set("TxtCalendarToDate", "15/03/2026").Click("BtnSave");
            Assert.Contains("Permission Denied...", site.Html);
            Assert.Equal(0, Site.Count("SELECT COUNT(*) FROM mstAttHoliday WHERE HolidayName = @n", ("@n", name)));
        }
        finally
        {
            Site.Sql("DELETE FROM mstAttHoliday WHERE HolidayName = @n", ("@n", name));
            // The holiday delete runs first in case the save went through anyway, then the clerk's
            // rows are removed.
            LeaveAndSalaryDb.DropClerk(56056);
        }
    }
}

/// <summary>
/// Increment page: saving an amount for an employee in a month, and refusing a second save.
/// </summary>
public class IncrementTests
{
    [Fact]
    public void IncrementAmountSavesForTheMonth()
    {
        string name = PayrollDb.Unique("P56I");
        var b = PayrollDb.BranchWithEmployee(name);
        string head = LeaveAndSalaryDb.PayHead(name + "INC", "F", "Earning");
        try
        {
            var site = Site.SignIn().Get("/Payroll/Increment.aspx?value=Earning")
                .Set("ddlBranchId", b.Branch).Event("ddlBranchId").Set("DDLPayheadId", head).Event("DDLPayheadId");
            // FieldAfter finds the txtamount box that follows the employee's name in the grid, so
            // the amount lands in this employee's row.
            site.Set(Site.FieldAfter(site.Html, name, "txtamount"), "750").Click("Btnmarkattendance");
            Assert.Contains("Record Saved Successfully", site.Html);
            // Increments are stored in tblDeduction with MonthID taken from today's month. FY is
            // compared against the fixed '2025-2026'.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM tblDeduction WHERE EmpID = @e AND PayHeadID = @h AND MonthID = @m AND FY = '2025-2026' AND Amount = 750",
                ("@e", b.Emp), ("@h", head), ("@m", DateTime.Today.Month)));
        }
        finally
        {
            PayrollDb.DropBranch(b);
            PayrollDb.DropPayHead(head);
        }
    }

    [Fact]
    public void IncrementSavedTwiceIsRefused()
    {
        string name = PayrollDb.Unique("P56J");
        var b = PayrollDb.BranchWithEmployee(name);
        string head = LeaveAndSalaryDb.PayHead(name + "INC", "F", "Earning");
        try
        {
            var site = Site.SignIn().Get("/Payroll/Increment.aspx?value=Earning")
                .Set("ddlBranchId", b.Branch).Event("ddlBranchId").Set("DDLPayheadId", head).Event("DDLPayheadId");
            site.Set(Site.FieldAfter(site.Html, name, "txtamount"), "500").Click("Btnmarkattendance");
            // Saving again with the amount unchanged must be refused with "Record Exist!", and the
            // count must stay at one row.
            site.Click("Btnmarkattendance");
            Assert.Contains("Record Exist!", site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM tblDeduction WHERE EmpID = @e AND PayHeadID = @h", ("@e", b.Emp), ("@h", head)));
        }
        finally
        {
            PayrollDb.DropBranch(b);
            PayrollDb.DropPayHead(head);
        }
    }
}

/// <summary>
/// Sealing page: saving a cap for a deduction head, filtering the list by head, and refusing a save
/// with no amount.
/// </summary>
public class SealingTests
{
    [Fact]
    public void SealingSavesForADeductionHead()
    {
        string code = PayrollDb.Unique("P56PF");
        string head = LeaveAndSalaryDb.PayHead(code, "V", "Deduction");
        try
        {
            var site = Site.SignIn().Get("/Payroll/Sealing.aspx").Click("btnADD")
                .Set("ddlPayHead", head).Set("txtFrom", "1800").Set("TxtPayEquation", "15000*12/100").Set("Txtcalender", "01/04/2025")
                .Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstPayHeadSealing WHERE PayHeadID = @h AND MaxAmount = 1800 AND PayEquation = '15000*12/100' AND Wef = '2025-04-01'", ("@h", head)));

            // The first record's edit form is opened and closed, and then a fresh record is added
            // with a later date. Both rows for the head must be kept, giving a count of 2.
            site.Event(Site.RowLink(site.Html, code + " head", "lnkEdit")).Click("imgClose").Click("btnADD")
                .Set("ddlPayHead", head).Set("txtFrom", "2000").Set("Txtcalender", "01/04/2026").Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Equal(2, Site.Count("SELECT COUNT(*) FROM mstPayHeadSealing WHERE PayHeadID = @h", ("@h", head)));
        }
        finally
        {
            PayrollDb.DropPayHead(head);
        }
    }

    [Fact]
    public void SealingListShowsOnlyThePayHeadChosen()
    {
        string code = PayrollDb.Unique("P56PH");
        string head = LeaveAndSalaryDb.PayHead(code, "V", "Deduction"), other = LeaveAndSalaryDb.PayHead(code + "X", "V", "Deduction");
        // Two heads each get a sealing row, so filtering by one of them can be checked against the
        // other.
        Site.Sql("INSERT INTO mstPayHeadSealing (PayHeadID, MaxAmount, Wef) VALUES (@h, 1800, '2025-04-01'), (@o, 900, '2025-04-01')", ("@h", head), ("@o", other));
        try
        {
            var site = Site.SignIn().Get("/Payroll/Sealing.aspx").Set("ddlPayHeads", head).Event("ddlPayHeads");
            // RowLink throws if this head's row is missing, so the call itself is the assertion.
            Site.RowLink(site.Html, code + " head", "lnkEdit");
            // A record count of 1 shows that the other head's row was filtered out.
            Assert.Equal("1", Site.Label(site.Html, "lblRecordCount"));
        }
        finally
        {
            PayrollDb.DropPayHead(head);
            PayrollDb.DropPayHead(other);
        }
    }

    [Fact]
    public void SealingWithoutAnAmountIsRefused()
    {
        string head = LeaveAndSalaryDb.PayHead(PayrollDb.Unique("P56PG"), "V", "Deduction");
        try
        {
            var site = Site.SignIn().Get("/Payroll/Sealing.aspx").Click("btnADD")
                .Set("ddlPayHead", head).Set("Txtcalender", "01/04/2025").Click("btnSave");
            Assert.Contains("Record Not Saved !!", site.Html);
            Assert.Equal(0, Site.Count("SELECT COUNT(*) FROM mstPayHeadSealing WHERE PayHeadID = @h", ("@h", head)));
        }
        finally
        {
            PayrollDb.DropPayHead(head);
        }
    }
}

/// <summary>
/// Attendance page: working the month out from punches, handling an emptied absent box, refusing
/// staff with no pay structure, and refusing a user who lacks the add right.
/// </summary>
public class MarkAttendanceTests
{
    [Fact]
    public void MonthsAttendanceIsWorkedOutFromThePunchesAndSaved()
    {
        string name = PayrollDb.Unique("P56M");
        var b = PayrollDb.BranchWithEmployee(name);
        // A presence-dependent basic head with a 30000 pay structure, so that the employee can be
        // marked.
        string head = LeaveAndSalaryDb.PayHead(name + "B", "F", "Earning", "Yes");
        Site.Sql("INSERT INTO mstPayStructure (EmpID, PayHeadID, EffectiveDate, PayEquation, TxtForEquation, Active) VALUES (@e, @h, '2025-04-01', '30000', '30000', TRUE)",
            ("@e", b.Emp), ("@h", head));
        DateTime month = LeaveAndSalaryDb.OpeningMonth;
        // Finds the month's first Monday. For a month starting on Thursday, (1 − 4 + 7) % 7 = 4,
        // which gives day 5; a month starting on Monday gives 0, which is day 1. That Monday and
        // the Tuesday after it both fall inside the month.
        DateTime monday = month.AddDays(((int)DayOfWeek.Monday - (int)month.DayOfWeek + 7) % 7);
        Site.Sql("INSERT INTO tblAttStaffPunchDetails (EmpID, AttendanceDate, PunchIn, PunchOut) VALUES (@e, @d1, '09:00', '15:00'), (@e, @d2, '09:00', '15:00')",
            ("@e", b.Emp), ("@d1", monday), ("@d2", monday.AddDays(1)));
        try
        {
            var site = Site.SignIn().Get("/Payroll/MarkAttendance.aspx?Page=Payroll");
            // The page opens on the previous month, shown as MM-yyyy; OpeningMonth computes the
            // same value.
            Assert.Equal(month.ToString("MM-yyyy"), site.Fields[site.Fields.Keys.First(k => k.EndsWith("$TxtCalendar"))]);
            site.Set("ddlBranch", b.Branch).Click("BtnGenerate");
            Assert.Contains("Record Generated Successfully", site.Html);
            // Generating only fills the grid; the save button is what writes tblMarkAttendance.
            site.Click("Btnmarkattendance");
            Assert.Contains("Record Saved Successfully", site.Html);

            int days = DateTime.DaysInMonth(month.Year, month.Month);
            // WorkingDays is read back from the saved row because it depends on the month's
            // calendar.
            decimal working = LeaveAndSalaryDb.Number("SELECT WorkingDays FROM tblMarkAttendance WHERE EmpID = @e AND AttMonth = @m AND FY = '2025-2026'", ("@e", b.Emp), ("@m", month.Month));
            // The two punched days are present and every other working day is absent. Paid days
            // are the month's days minus the absences: with 31 days and 26 working days, Absent is
            // 24 and PaidDays is 31 − 24 = 7.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM tblMarkAttendance WHERE EmpID = @e AND AttMonth = @m AND Year = @y AND MonthDays = @days AND Absent = @w - 2 AND Present = 2 AND PaidDays = @days - (@w - 2)",
                ("@e", b.Emp), ("@m", month.Month), ("@y", month.Year), ("@days", days), ("@w", working)));
        }
        finally
        {
            PayrollDb.DropBranch(b);
            PayrollDb.DropPayHead(head);
        }
    }

    [Fact]
    public void AbsentBoxEmptiedCountsNoAbsence()
    {
        string name = PayrollDb.Unique("P56E");
        var b = PayrollDb.BranchWithEmployee(name);
        try
        {
            var site = Site.SignIn().Get("/Payroll/MarkAttendance.aspx?Page=Payroll").Set("ddlBranch", b.Branch).Click("BtnGenerate");
            Assert.Contains("Record Generated Successfully", site.Html);
            // The paid-holiday value is read before the absent box is emptied.
            string holidays = site.Fields[site.Fields.Keys.First(k => k.EndsWith("$TxtPaidHolidays"))];
            site.Set("Txtabsent", "").Event("Txtabsent");
            // Status 200 shows that the postback with an empty absent value did not fail.
            Assert.Equal(System.Net.HttpStatusCode.OK, site.Status);
            // With no absences, the paid days must equal the days label plus the paid holidays.
            Assert.Equal(Convert.ToDouble(Site.Label(site.Html, "LblDays")) + Convert.ToDouble(holidays), Convert.ToDouble(Site.Label(site.Html, "LblPaidDays")));
        }
        finally
        {
            PayrollDb.DropBranch(b);
        }
    }

    [Fact]
    public void AttendanceOfAnEmployeeWithoutPayStructureIsRefused()
    {
        string name = PayrollDb.Unique("P56X");
        var b = PayrollDb.BranchWithEmployee(name);
        try
        {
            var site = Site.SignIn().Get("/Payroll/MarkAttendance.aspx").Set("ddlBranch", b.Branch).Click("BtnGenerate");
            // The employee has no pay structure, so saving the generated sheet is refused and no
            // attendance row is written.
            site.Click("Btnmarkattendance");
            Assert.Contains("Record Exist or Employee Payhead Not Defined!", site.Html);
            Assert.Equal(0, Site.Count("SELECT COUNT(*) FROM tblMarkAttendance WHERE EmpID = @e", ("@e", b.Emp)));
        }
        finally
        {
            PayrollDb.DropBranch(b);
        }
    }

    [Fact]
    public void AttendanceLockOfAUserWithoutTheAddRightIsRefused()
    {
        try
        {
            // A clerk who may only view "Generate Attendance" tries to lock the month and must be
            // refused.
            var site = LeaveAndSalaryDb.Clerk(56057, "Generate Attendance").Get("/Payroll/MarkAttendance.aspx?Page=Payroll").Click("btnLock");
            Assert.Contains("Permission Denied...", site.Html);
        }
        finally
        {
            LeaveAndSalaryDb.DropClerk(56057);
        }
    }
}

/// <summary>
/// Salary page: generating pay from attendance with a capped deduction, refusing a user who lacks
/// the delete right, and refusing a month that has no attendance.
/// </summary>
public class SalaryTests
{
    [Fact]
    public void SalaryIsGeneratedForTheDaysPaidWithTheSealedDeduction()
    {
        string name = PayrollDb.Unique("P56S");
        var b = PayrollDb.BranchWithEmployee(name);
        string basic = LeaveAndSalaryDb.PayHead(name + "B", "F", "Earning", "Yes");
        string pf = LeaveAndSalaryDb.PayHead(name + "PF", "V", "Deduction");
        // The basic is 30000. The PF head's equation refers to the basic by its head code (name +
        // "B") and takes 12/100 of it.
        Site.Sql("INSERT INTO mstPayStructure (EmpID, PayHeadID, EffectiveDate, PayEquation, TxtForEquation, Active) VALUES (@e, @b, '2025-04-01', '30000', '30000', TRUE), (@e, @p, '2025-04-01', @q, @q, TRUE)",
            ("@e", b.Emp), ("@b", basic), ("@p", pf), ("@q", name + "B*12/100"));
        // The PF head is sealed at a maximum of 1800 from April 2025.
        Site.Sql("INSERT INTO mstPayHeadSealing (PayHeadID, MaxAmount, PayEquation, Wef) VALUES (@p, 1800, '15000*12/100', '2025-04-01')", ("@p", pf));
        DateTime month = LeaveAndSalaryDb.OpeningMonth;
        // Attendance is seeded directly for the opening month: 30 month days with 15 paid days.
        Site.Sql("INSERT INTO tblMarkAttendance (EmpID, AttMonth, Year, FY, MonthDays, WorkingDays, Present, Absent, PaidDays) VALUES (@e, @m, @y, '2025-2026', 30, 25, 10, 15, 15)",
            ("@e", b.Emp), ("@m", month.Month), ("@y", month.Year));
        try
        {
            var site = Site.SignIn().Get("/Payroll/Salary.aspx").Set("ddlBranch", b.Branch).Event("ddlBranch").Click("BtnGenerate");
            Assert.Contains("Salary Generated Please View.!", site.Html);
            // The expected figures are 30000 × 15/30 = 15000 in earnings for the
            // presence-dependent basic, 1800 in deductions matching the seal, and a net of 15000 −
            // 1800 = 13200.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM tblSalary WHERE EmpID = @e AND PayMonth = @m AND FY = '2025-2026' AND PaidDays = 15 AND Earnings = 15000 AND Deductions = 1800 AND NetPay = 13200",
                ("@e", b.Emp), ("@m", month.Month)));

            // The view lists the employee with the net pay formatted to two decimals.
            site.Click("BtnView");
            Assert.Contains(name + " Emp", site.Html);
            Assert.Contains("13200.00", site.Html);

            // Emptying the absent box makes the paid days equal the seeded 30 month days.
            site.Set("Txtabsent", "").Event("Txtabsent");
            Assert.Equal("30", Site.Label(site.Html, "LblPaidDays"));
        }
        finally
        {
            PayrollDb.DropBranch(b);
            PayrollDb.DropPayHead(basic);
            PayrollDb.DropPayHead(pf);
        }
    }

    [Fact]
    public void SalaryDeleteOfAUserWithoutTheDeleteRightIsRefused()
    {
        // Unlike Clerk, this role gets both UVIEW and UADD on "Generate Salary", but no delete
        // right.
        Site.Sql("INSERT INTO mstUser (ID, EmpID, UserName, Password, UserType, RoleID, Active) VALUES (56058, 56058, 'p056payclerk', 'clerk56', 'User', 56058, TRUE)");
        Site.Sql("INSERT INTO mstModulePermission (UserID, Payroll) VALUES (56058, TRUE)");
        Site.Sql("INSERT INTO mstRolePermission (RoleID, MenuID, UVIEW, UADD) SELECT 56058, ID, TRUE, TRUE FROM mstMenu WHERE MenuName = 'Generate Salary'");
        try
        {
            // Pressing the Btnmarkattendance button on the salary page with that role must be
            // refused.
            var site = Site.SignIn("p056payclerk", "clerk56", "RbPayroll").Get("/Payroll/Salary.aspx").Click("Btnmarkattendance");
            Assert.Contains("Permission Denied...", site.Html);
        }
        finally
        {
            Site.Sql("DELETE FROM mstRolePermission WHERE RoleID = 56058");
            Site.Sql("DELETE FROM mstModulePermission WHERE UserID = 56058");
            Site.Sql("DELETE FROM mstUser WHERE ID = 56058");
        }
    }

    [Fact]
    public void SalaryWithoutTheMonthsAttendanceIsRefused()
    {
        string name = PayrollDb.Unique("P56T");
        var b = PayrollDb.BranchWithEmployee(name);
        try
        {
            // The branch's employee has no attendance row for the month, so generation is refused
            // and no salary row is written.
            var site = Site.SignIn().Get("/Payroll/Salary.aspx").Set("ddlBranch", b.Branch).Event("ddlBranch").Click("BtnGenerate");
            Assert.Contains("Attendance not Generated for Selected month.!", site.Html);
            Assert.Equal(0, Site.Count("SELECT COUNT(*) FROM tblSalary WHERE EmpID = @e", ("@e", b.Emp)));
        }
        finally
        {
            PayrollDb.DropBranch(b);
        }
    }
}

/// <summary>
/// Allowance page: applying an equation to all staff, paging the staff list, refusing a second save
/// from the same date, and showing and printing allowances.
/// </summary>
public class SetAllowanceTests
{
    [Fact]
    public void AllowanceEquationIsSetForTheBranchsStaff()
    {
        string name = PayrollDb.Unique("P56H");
        var b = PayrollDb.BranchWithEmployee(name);
        string head = LeaveAndSalaryDb.PayHead(name + "HRA", "V", "Earning");
        try
        {
            var site = Site.SignIn().Get("/Payroll/SetAllowance.aspx?value=SetAllowance")
                .Set("ddlBranchId", b.Branch).Event("ddlBranchId").Set("DDLPayheadId", head).Event("DDLPayheadId")
                .Set("txtPayEquation", "BASIC*10%").Click("btnApplyAll");
            Assert.Equal("BASIC*10%", site.Fields[Site.FieldAfter(site.Html, name, "txtamount")]);
            site.Click("Btnmarkattendance");
            Assert.Contains("Record Saved Successfully", site.Html);
            // On save, the percent is rewritten: "BASIC*10%" is stored as BASIC*10/100 with
            // TxtForEquation BASIC*(10)/(100). EffectiveDate is the first day of the current
            // month.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstPayStructure WHERE EmpID = @e AND PayHeadID = @h AND EffectiveDate = @d AND PayEquation = 'BASIC*10/100' AND TxtForEquation = 'BASIC*(10)/(100)' AND Active",
                ("@e", b.Emp), ("@h", head), ("@d", new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1))));
        }
        finally
        {
            PayrollDb.DropBranch(b);
            PayrollDb.DropPayHead(head);
        }
    }

    [Fact]
    public void NextPageShowsTheFollowingStaffOfTheBranch()
    {
        string name = PayrollDb.Unique("P56N");
        var b = PayrollDb.BranchWithEmployee(name);
        string head = LeaveAndSalaryDb.PayHead(name + "CA", "F", "Earning");
        // Ten more staff join the branch. Their names are zero-padded ("Staff 01" to "Staff 10"),
        // so in text order "Staff 10" sorts after "Staff 09" rather than after "Staff 1".
        var staff = Enumerable.Range(1, 10).Select(i => PayrollDb.Insert("INSERT INTO mstEmployee (BranchID, EmpFullName, EmpCode) VALUES (@b, @n, @c)",
            ("@b", b.Branch), ("@n", name + " Staff " + i.ToString("00")), ("@c", name + i))).ToList();
        try
        {
            var site = Site.SignIn().Get("/Payroll/SetAllowance.aspx?value=SetAllowance")
                .Set("ddlBranchId", b.Branch).Event("ddlBranchId").Set("DDLPayheadId", head).Event("DDLPayheadId");
            // The branch's own employee plus the ten extra staff make 11 records.
            Assert.Equal("11", Site.Label(site.Html, "lblRecordCount"));
            Assert.Contains(name + " Emp", site.Html);
            Assert.DoesNotContain(name + " Staff 10", site.Html);
            // The first page holds the original employee but not Staff 10; the next page must show
            // the reverse.
            site.Click("btnNext");
            Assert.Contains(name + " Staff 10", site.Html);
            Assert.DoesNotContain(name + " Emp", site.Html);
        }
        finally
        {
            // The extra staff are removed before their branch.
            staff.ForEach(PayrollDb.DropEmployee);
            PayrollDb.DropBranch(b);
            PayrollDb.DropPayHead(head);
        }
    }

    [Fact]
    public void AllowanceSetTwiceFromTheSameDateIsRefused()
    {
        string name = PayrollDb.Unique("P56E");
        var b = PayrollDb.BranchWithEmployee(name);
        string head = LeaveAndSalaryDb.PayHead(name + "TA", "F", "Earning");
        // A branch with no staff, used to check that the list can be empty.
        string empty = PayrollDb.Insert("INSERT INTO mstBranch (ShortCode, FullName) VALUES (@c, @c)", ("@c", name + "X"));
        try
        {
            var site = Site.SignIn().Get("/Payroll/SetAllowance.aspx?value=SetAllowance")
                .Set("ddlBranchId", b.Branch).Event("ddlBranchId").Set("DDLPayheadId", head).Event("DDLPayheadId");
            site.Set(Site.FieldAfter(site.Html, name, "txtamount"), "1200").Click("Btnmarkattendance");
            // A second save from the same effective date must be refused, leaving one pay
            // structure row.
            site.Click("Btnmarkattendance");
            Assert.Contains("Record Exist!", site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstPayStructure WHERE EmpID = @e AND PayHeadID = @h", ("@e", b.Emp), ("@h", head)));

            site.Set("ddlBranchId", empty).Event("ddlBranchId");
            // Switching to the empty branch shows a record count of 0.
            Assert.Equal("0", Site.Label(site.Html, "lblRecordCount"));
        }
        finally
        {
            Site.Sql("DELETE FROM mstBranch WHERE ID = @b", ("@b", empty));
            PayrollDb.DropBranch(b);
            PayrollDb.DropPayHead(head);
        }
    }

    [Fact]
    public void AllowancesShowAndPrintThroughTheReportViewer()
    {
        string name = PayrollDb.Unique("P56V");
        var b = PayrollDb.BranchWithEmployee(name);
        string head = LeaveAndSalaryDb.PayHead(name + "DA", "F", "Earning");
        // A 2500 allowance is seeded for the employee from April 2025.
        Site.Sql("INSERT INTO mstPayStructure (EmpID, PayHeadID, EffectiveDate, PayEquation, TxtForEquation, Active) VALUES (@e, @h, '2025-04-01', '2500', '2500', TRUE)",
            ("@e", b.Emp), ("@h", head));
        try
        {
            var site = Site.SignIn().Get("/Payroll/SetAllowance.aspx?value=SetAllowance").Click("btnViewAllowance");
            // The regex runs in Singleline mode so that "." crosses line breaks, and the lazy
            // match stops at the first </tr>. This picks the first table row naming the employee.
            string row = Regex.Matches(site.Html, @"<tr\b.*?</tr>", RegexOptions.Singleline).Select(m => m.Value).First(r => r.Contains(name + " Emp"));
            // Exactly one cell in that row must hold just "1".
            Assert.Single(Regex.Matches(row, @">\s*1\s*</td>"));
            site.Click("btnPrint");
            // Printing sends the session to the report viewer. The report must then name both the
            // employee and the head code.
            Assert.Equal("/elsaTec/ReportViewer.aspx", site.Location);
            Assert.Contains(name + " Emp", site.Html);
            Assert.Contains(name + "DA", site.Html);
        }
        finally
        {
            PayrollDb.DropBranch(b);
            PayrollDb.DropPayHead(head);
        }
    }
}
