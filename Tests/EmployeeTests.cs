/*
 * Drives the payroll employee pages, the staff punch page and the employee report wizard through
 * Site, and checks both the page's reply and the database. Site is signed in, and its Set, Event
 * and Click calls fill and post the page's form. EmployeeDb makes each test's own rows: Unique
 * gives names that differ between runs, Master adds master rows (department, designation, state,
 * city, section), and BranchWithEmployee adds a branch with one employee. Tests create rows before
 * or inside a try block and delete them in finally, so the rows go even when an assertion fails.
 * Where a list's choice fills the next list, Event follows Set to post that choice.
 */
using System;
using System.Linq;
using Xunit;

namespace Tests;

/// <summary>Database reads and test data of the employee pages' tests.</summary>
static class EmployeeDb
{
    /// <summary>Runs an INSERT and gives the new row's id.</summary>
    public static string Insert(string sql, params (string, object)[] values) => Site.Insert(sql, values).ToString();

    /// <summary>
    /// Appends the first eight hex digits of a new GUID, upper-cased, to the prefix. For example,
    /// "E52" gives "E52" plus eight characters such as "A1B2C3D4". FilledForm takes the mobile
    /// number from these last eight characters.
    /// </summary>
    public static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N")[..8].ToUpperInvariant();

    /// <summary>
    /// Adds an mstMasters row with the same text as short and full name and gives its id as text. A
    /// null state is sent as DBNull.Value, which ADO.NET writes as SQL NULL. A city passes its
    /// state's id here.
    /// </summary>
    public static string Master(string table, string name, object state = null) =>
        Insert("INSERT INTO mstMasters (TableName, ShortName, FullName, StateID) VALUES (@t, @n, @n, @s)",
            ("@t", table), ("@n", name), ("@s", state ?? DBNull.Value));

    /// <summary>A branch of the test's own with one employee: (branch id, employee id, employee code).</summary>
    public static (string Branch, string Emp, string Code) BranchWithEmployee()
    {
        string code = Unique("P52");
        string branch = Insert("INSERT INTO mstBranch (ShortCode, FullName) VALUES (@c, @c)", ("@c", code));
        // The employee's name is the code plus " Staff". Tests find the employee's grid row and
        // punch boxes by that text, so it must stay in step with their lookups.
        string emp = Insert("INSERT INTO mstEmployee (BranchID, EmpFullName, EmpCode) VALUES (@b, @n, @c)",
            ("@b", branch), ("@n", code + " Staff"), ("@c", code));
        return (branch, emp, code);
    }

    /// <summary>
    /// Deletes in dependency order: punches that name the employee, then the employee, then the
    /// branch. Rows of other tables that name the employee, such as mstAssignClassTeacher, must be
    /// deleted by the caller first.
    /// </summary>
    public static void DropBranch((string Branch, string Emp, string Code) b)
    {
        Site.Sql("DELETE FROM tblAttStaffPunchDetails WHERE EmpID = @e", ("@e", b.Emp));
        Site.Sql("DELETE FROM mstEmployee WHERE ID = @e", ("@e", b.Emp));
        Site.Sql("DELETE FROM mstBranch WHERE ID = @b", ("@b", b.Branch));
    }
}

public class EmployeeTests
{
    /// <summary>Opens the add form and fills every field the page requires, with the test's own masters.</summary>
    static Site FilledForm(string code, string name, string[] masters)
    {
        // The add form opens only after btnADD is clicked on the list page, and every Set below
        // names a field of that form.
        var site = Site.SignIn().Get("/Payroll/Employee.aspx?Page=Payroll").Click("btnADD");
        // The mobile number is "98" plus the code's last eight characters, ten in all, so it
        // differs per test. For example, "E52A1B2C3D4" gives "98A1B2C3D4".
        site.Set("TxtCode", code).Set("Txtfname", name).Set("DDLGender", "Male").Set("TxtMobile", "98" + code[^8..])
            .Set("DDLdepartment", masters[0]).Set("DDLdesignation", masters[1])
            .Set("Txtaddress", "1 Current Street").Set("Txtpaddress", "2 Home Street")
            .Set("Txtdob", "01/02/1990").Set("Txtdoj", "01/06/2020").Set("txtQualification", "M.Sc");
        // A state's cities are listed once the state is picked (an auto-postback).
        site.Set("DDLcstate", masters[2]).Event("DDLcstate").Set("DDLccity", masters[3]);
        // The permanent address takes the same state and city, with its own postback on DDLstate
        // to list that state's cities.
        site.Set("DDLstate", masters[2]).Event("DDLstate").Set("ddlCity", masters[3]);
        return site;
    }

    /// <summary>
    /// Gives ids in the order FilledForm and the asserts index them: [0] department, [1]
    /// designation, [2] state, [3] city. The state is made first because the city row stores its
    /// id.
    /// </summary>
    static string[] Masters(string tag)
    {
        string state = EmployeeDb.Master("State", tag + " State");
        return new[] { EmployeeDb.Master("Department", tag + " Dept"), EmployeeDb.Master("Designation", tag + " Desig"),
                       state, EmployeeDb.Master("City", tag + " City", state) };
    }

    /// <summary>
    /// Deletes the employee by code, since the tests never learn its id, then each master row. The
    /// employee goes first because its department, designation, state and city columns hold these
    /// ids.
    /// </summary>
    static void Drop(string code, string[] masters)
    {
        Site.Sql("DELETE FROM mstEmployee WHERE EmpCode = @c", ("@c", code));
        foreach (var id in masters) Site.Sql("DELETE FROM mstMasters WHERE ID = @i", ("@i", id));
    }

    [Fact]
    public void SavesANewEmployee()
    {
        string code = EmployeeDb.Unique("E52");
        var masters = Masters(code);
        try
        {
            var site = FilledForm(code, code + " Teacher", masters).Click("Btnsave");
            Assert.Contains("Record Saved Successfully", site.Html);
            // The name is compared upper-cased, as the page is expected to store it. The joining
            // date typed as "01/06/2020" is read day first and stored as 2020-06-01. CCityID is
            // checked against the current address's city and PStateID against the permanent
            // address's state.
            Assert.Equal(1, Site.Count(
                "SELECT COUNT(*) FROM mstEmployee WHERE EmpCode = @c AND EmpFullName = @n AND DepartmentID = @d AND DesignationID = @g " +
                "AND CCityID = @city AND PStateID = @st AND DateJoining = '2020-06-01' AND Gender = 'Male'",
                ("@c", code), ("@n", (code + " Teacher").ToUpperInvariant()), ("@d", masters[0]), ("@g", masters[1]),
                ("@city", masters[3]), ("@st", masters[2])));
            // The list under the form shows the new employee.
            Assert.Contains((code + " Teacher").ToUpperInvariant(), site.Html);
        }
        finally
        {
            Drop(code, masters);
        }
    }

    [Fact]
    public void SavesANewEmployeesPhotoAndServesItAtItsStoredAddress()
    {
        string code = EmployeeDb.Unique("E52");
        var masters = Masters(code);
        try
        {
            var site = Site.SignIn().Get("/PayrollDashboard.aspx");
            // The payroll dashboard must link to the employee page with this exact relative
            // address.
            Assert.Contains("href=\"Payroll/Employee.aspx?Page=Payroll\"", site.Html);
            // The form is posted through Btnsave with the PNG in the EFile file field, named after
            // the test's code.
            site = FilledForm(code, code + " Teacher", masters).Upload("EFile", code + ".png", FrontDeskDb.Png, "Btnsave");
            Assert.Contains("Record Saved Successfully", site.Html);
            string stored = Site.Text("SELECT EmpPic FROM mstEmployee WHERE EmpCode = @c", ("@c", code));
            // The stored path uses backslashes, starts with \Media\Photos\, has one or more word
            // characters before the code and ends in .png.
            Assert.Matches(@"^\\Media\\Photos\\\w+" + code + @"\.png$", stored);
            // Turning the backslashes into slashes makes the stored path a site address, and the
            // served body must equal the uploaded bytes exactly.
            Assert.Equal(FrontDeskDb.Png, site.Get(stored.Replace('\\', '/')).Body);
        }
        finally
        {
            Drop(code, masters);
        }
    }

    [Fact]
    public void RefusesAnEmployeeWithoutName()
    {
        string code = EmployeeDb.Unique("E52");
        var masters = Masters(code);
        try
        {
            // Every other field is filled, so the empty name is the only reason for the refusal.
            // Drop still runs and simply finds no employee to delete.
            var site = FilledForm(code, "", masters).Click("Btnsave");
            Assert.Contains("Enter Employee Name !!", site.Html);
            Assert.Equal(0, Site.Count("SELECT COUNT(*) FROM mstEmployee WHERE EmpCode = @c", ("@c", code)));
        }
        finally
        {
            Drop(code, masters);
        }
    }

    [Fact]
    public void DeleteFromAPageLeftOpenAfterTheSessionEndedDeletesNothing()
    {
        var b = EmployeeDb.BranchWithEmployee();
        try
        {
            // Picking the test's branch and posting ddlSerachBranch lists its employees, so the
            // row's delete link can be found.
            var site = Site.SignIn().Get("/Payroll/Employee.aspx?Page=Payroll").Set("ddlSerachBranch", b.Branch).Event("ddlSerachBranch");
            // Copies the signed-in page's posted fields and points the postback at the row's
            // ImgbtnDelete link, as clicking it would.
            var form = new System.Collections.Generic.Dictionary<string, string>(site.Fields)
                { ["__EVENTTARGET"] = Site.RowLink(site.Html, b.Code + " Staff", "ImgbtnDelete"), ["__EVENTARGUMENT"] = "" };
            // The same postback from a browser whose session is gone: the page sends it to sign in.
            var answer = Site.Client().PostAsync("/Payroll/Employee.aspx?Page=Payroll", new System.Net.Http.FormUrlEncodedContent(form)).Result;
            // HttpClient follows redirects by default, so the final request's path shows where the
            // page sent the post.
            Assert.Equal("/Login.aspx", answer.RequestMessage.RequestUri.AbsolutePath);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstEmployee WHERE ID = @e", ("@e", b.Emp)));
        }
        finally
        {
            EmployeeDb.DropBranch(b);
        }
    }

    [Fact]
    public void UpdatingAClassTeacherKeepsTheClass()
    {
        var b = EmployeeDb.BranchWithEmployee();
        // Makes the employee a class teacher of a new class and section before the page loads it,
        // so the edit form opens with these values.
        string cls = EmployeeDb.Insert("INSERT INTO mstClass (BranchID, Class) VALUES (@b, @c)", ("@b", b.Branch), ("@c", b.Code + " Class"));
        string section = EmployeeDb.Master("Section", b.Code + " Sec");
        Site.Sql("UPDATE mstEmployee SET IsCT = 'Yes', ClassID = @c, SectionID = @s WHERE ID = @e", ("@c", cls), ("@s", section), ("@e", b.Emp));
        try
        {
            var site = Site.SignIn().Get("/Payroll/Employee.aspx?Page=Payroll").Set("ddlSerachBranch", b.Branch).Event("ddlSerachBranch");
            // Opens the row for editing and saves it unchanged. The update must write back the
            // same class teacher flag, class and section.
            site.Event(Site.RowLink(site.Html, b.Code + " Staff", "ImgbtnEdit")).Click("Btnsave");
            Assert.Contains("Record Updated Successfully", site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstEmployee WHERE ID = @e AND IsCT = 'Yes' AND ClassID = @c AND SectionID = @s",
                ("@e", b.Emp), ("@c", cls), ("@s", section)));
        }
        finally
        {
            // Rows naming the employee in mstAssignClassTeacher are deleted before DropBranch
            // deletes the employee itself.
            Site.Sql("DELETE FROM mstAssignClassTeacher WHERE EmpID = @e", ("@e", b.Emp));
            EmployeeDb.DropBranch(b);
            Site.Sql("DELETE FROM mstClass WHERE ID = @c", ("@c", cls));
            Site.Sql("DELETE FROM mstMasters WHERE ID = @s", ("@s", section));
        }
    }

    [Fact]
    public void CityMadeOnTheMastersPageIsListedUnderTheStateChosen()
    {
        // Both names get eight random hex characters, so they differ from earlier runs, and the
        // cleanup deletes by these names.
        string state = EmployeeDb.Unique("P52 State "), city = EmployeeDb.Unique("P52 City ");
        try
        {
            // State and city are made through the masters page, not by SQL, so the test covers the
            // rows that page writes.
            var site = Site.SignIn().Get("/Student/MastersNew.aspx?value=State").Set("txtShortName", "P52").Set("txtFullName", state).Click("btnSave");
            site.Get("/Student/MastersNew.aspx?value=City").Set("txtShortName", "P52").Set("txtFullName", city).Click("btnSave");
            site.Get("/Payroll/Employee.aspx?Page=Payroll").Click("btnADD");
            // The state is picked by its listed text, since its id is not known here, and
            // DDLcstate posts back to list its cities.
            site.Set("DDLcstate", Site.Option(site.Html, "DDLcstate", state)).Event("DDLcstate");
            // The returned value is unused. The check is that Option finds the new city among
            // DDLccity's options after the postback.
            Site.Option(site.Html, "DDLccity", city);
        }
        finally
        {
            Site.Sql("DELETE FROM mstMasters WHERE FullName IN (@s, @c)", ("@s", state), ("@c", city));
        }
    }
}

public class StaffPunchTests
{
    /// <summary>
    /// Opens the punch page for the branch on 10 June 2025, typed day first. The date is set before
    /// the postback on ddlBranch lists the branch's staff.
    /// </summary>
    static Site DayOfBranch((string Branch, string Emp, string Code) b) =>
        Site.SignIn().Get("/Exam/StaffPunchDetails.aspx").Set("ddlBranch", b.Branch).Set("txtDate", "10/06/2025").Event("ddlBranch");

    [Fact]
    public void SavesTheDaysPunchesByHand()
    {
        var b = EmployeeDb.BranchWithEmployee();
        try
        {
            var site = DayOfBranch(b);
            // FieldAfter finds the in and out boxes that follow the staff name in the page, so the
            // times land on the test's own employee.
            site.Set(Site.FieldAfter(site.Html, b.Code + " Staff", "txtPunchIn"), "09:05")
                .Set(Site.FieldAfter(site.Html, b.Code + " Staff", "txtPunchOut"), "16:30")
                .Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            // Times typed as hours and minutes are stored with zero seconds, and hand-entered
            // punches carry source 'M' for both in and out.
            Assert.Equal(1, Site.Count(
                "SELECT COUNT(*) FROM tblAttStaffPunchDetails WHERE EmpID = @e AND AttendanceDate = '2025-06-10' " +
                "AND PunchIn = '09:05:00' AND PunchOut = '16:30:00' AND InSource = 'M' AND OutSource = 'M'", ("@e", b.Emp)));
        }
        finally
        {
            EmployeeDb.DropBranch(b);
        }
    }

    [Fact]
    public void SavesNothingWhenNoTimeIsEntered()
    {
        var b = EmployeeDb.BranchWithEmployee();
        try
        {
            // Saving with every time box empty must be refused and must write no punch row.
            var site = DayOfBranch(b).Click("btnSave");
            Assert.Contains("Record Not Saved !!", site.Html);
            Assert.Equal(0, Site.Count("SELECT COUNT(*) FROM tblAttStaffPunchDetails WHERE EmpID = @e", ("@e", b.Emp)));
        }
        finally
        {
            EmployeeDb.DropBranch(b);
        }
    }
}

public class EmployeeWizardTests
{
    [Fact]
    public void PunchDetailsReportShowsTheDaysPunches()
    {
        var b = EmployeeDb.BranchWithEmployee();
        // A punch row for 10 June 2025 with source 'B' is the data the report must show.
        Site.Sql("INSERT INTO tblAttStaffPunchDetails (EmpID, AttendanceDate, PunchIn, PunchOut, InSource, OutSource) " +
                 "VALUES (@e, '2025-06-10', '08:47', '15:12', 'B', 'B')", ("@e", b.Emp));
        // The designation is tied to the test's branch through BranchID and is checked in the list
        // after that branch is picked.
        string desig = EmployeeDb.Insert("INSERT INTO mstMasters (TableName, ShortName, FullName, BranchID) VALUES ('Designation', @n, @n, @b)",
            ("@n", b.Code + " Desig"), ("@b", b.Branch));
        try
        {
            var site = Site.SignIn().Get("/Reports/Payroll/EmployeeWizard.aspx").Set("ddlBranch", b.Branch).Event("ddlBranch");
            // the branch's own designations are listed once the branch is picked
            Assert.Equal(desig, Site.Option(site.Html, "ddlDesignation", b.Code + " Desig"));
            // Choosing the attendance report posts back on rbAttendance. The range 9 to 10 June
            // takes in the punch day.
            site.Pick("rbAttendance").Event("rbAttendance")
                .Set("txtFromDate", "09/06/2025").Set("txtToDate", "10/06/2025").Click("btnPreview");
            // Previewing moves the client to the report viewer page, whose html must hold the
            // employee's name and both punch times.
            Assert.Equal("/elsaTec/ReportViewer.aspx", site.Location);
            Assert.Contains(b.Code + " Staff", site.Html);
            Assert.Contains("08:47", site.Html);
            Assert.Contains("15:12", site.Html);
        }
        finally
        {
            Site.Sql("DELETE FROM mstMasters WHERE ID = @d", ("@d", desig));
            EmployeeDb.DropBranch(b);
        }
    }

    [Fact]
    public void UserWithoutTheMenuRightIsRefusedThePage()
    {
        // The clerk has a user row and the Payroll module only, with no role permission rows.
        Site.Sql("INSERT INTO mstUser (ID, EmpID, UserName, Password, UserType, Active) VALUES (52052, 52052, 'p052clerk', 'clerk52', 'User', TRUE)");
        Site.Sql("INSERT INTO mstModulePermission (UserID, Payroll) VALUES (52052, TRUE)");
        try
        {
            // Signs in as the clerk with the RbPayroll choice instead of the default sign-in.
            var site = Site.SignIn("p052clerk", "clerk52", "RbPayroll").Get("/Reports/Payroll/EmployeeWizard.aspx");
            // Raw apostrophes are first turned into &#39;, so the message matches whether or not
            // the page encodes its apostrophe.
            Assert.Contains("Permission Denied...You can&#39;t see the Page!", site.Html.Replace("'", "&#39;"));
            Assert.DoesNotContain("btnPreview", site.Html);
        }
        finally
        {
            // The module permission is deleted before the user it names.
            Site.Sql("DELETE FROM mstModulePermission WHERE UserID = 52052");
            Site.Sql("DELETE FROM mstUser WHERE ID = 52052");
        }
    }
}
