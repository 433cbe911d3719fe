/*
 * Checks the time table pages by driving them as a browser through Site and reading the rows they
 * leave in the TT tables. TimeTableDb holds the shared helpers: the control name prefix, unique
 * codes, a snapshot and restore of one-row settings tables, and a cookie-less page-method call.
 * TimeTableData creates a class, two sections, a subject, a teacher and a substitute with unique
 * codes, and Distribute adds distributions for them. Its Dispose deletes substitutes, absences,
 * allocations and distributions before the master rows they point to. Tests that make rows outside
 * the fixture delete them in a finally block by their unique code.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests;

/// <summary>Test data and database reads of the time table pages' tests (the pages under TimeTable/).</summary>
static class TimeTableDb
{
    /// <summary>
    /// Read leaves unchecked radio buttons and checkboxes out of Fields, so Set cannot find their
    /// full form name by id; tests prefix it by hand for such controls.
    /// </summary>
    public const string Prefix = "ctl00$ContentPlaceHolder1$";

    /// <summary>A unique code of at most 14 characters.</summary>
    public static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N")[..8];

    /// <summary>Runs a test that changes a one-row settings table (TTSetup, TTParameter) and puts its rows back after.</summary>
    public static void KeepingRows(string table, Action test)
    {
        // A random name keeps parallel or leftover snapshot tables from clashing.
        string copy = "p031_keep_" + Guid.NewGuid().ToString("N")[..8];
        // CREATE TABLE ... AS SELECT copies the rows with the same column order, which the plain
        // INSERT ... SELECT * below relies on.
        Site.Sql($"CREATE TABLE {copy} AS SELECT * FROM {table}");
        // The restore runs in finally, so the settings come back even when the test fails, and the
        // failure still propagates after the restore.
        try { test(); }
        finally
        {
            // The table is emptied first, so the rows the test wrote do not remain next to the
            // restored ones.
            Site.Sql($"DELETE FROM {table}");
            Site.Sql($"INSERT INTO {table} SELECT * FROM {copy}");
            Site.Sql($"DROP TABLE {copy}");
        }
    }

    /// <summary>Calls one of a page's WebMethods (ASP.NET AJAX page method) and returns the JSON answer.</summary>
    public static string PageMethod(string page, string method, string json)
    {
        // Site.Client keeps no cookies, so the method is called without a sign-in; it still
        // retries once on the runtime's stray abort fault.
        using var http = Site.Client();
        var answer = http.PostAsync(page + "/" + method, new StringContent(json, Encoding.UTF8, "application/json")).Result;
        string body = answer.Content.ReadAsStringAsync().Result;
        // The answer body is the assertion message, so a failing call shows the server's error
        // text.
        Assert.True(answer.IsSuccessStatusCode, body);
        return body;
    }
}

/// <summary>A class, two sections, a subject and two teachers of the time table of a test's own; Dispose takes them
/// out with the distributions, periods, absences and substitutes that name them.</summary>
sealed class TimeTableData : IDisposable
{
    public string ClassCode = TimeTableDb.Unique("P031C"), SectionA = TimeTableDb.Unique("P031A"), SectionB = TimeTableDb.Unique("P031B"),
        SubjectCode = TimeTableDb.Unique("P031S"), TeacherCode = TimeTableDb.Unique("P031T"), SubCode = TimeTableDb.Unique("P031U");
    /// <summary>
    /// Database IDs of the rows the constructor inserts; Dispose and the tests use them as keys.
    /// </summary>
    public long Class, SecA, SecB, Subject, Teacher, Sub;

    public TimeTableData()
    {
        // Site.Insert appends SELECT LAST_INSERT_ID(), so each call returns the ID of the row it
        // just added.
        Class = Site.Insert("INSERT INTO TTmstClass (ClassCode, ClassName, OrderID) VALUES (@c, @c, 1)", ("@c", ClassCode));
        SecA = Site.Insert("INSERT INTO TTmstSection (Section) VALUES (@s)", ("@s", SectionA));
        SecB = Site.Insert("INSERT INTO TTmstSection (Section) VALUES (@s)", ("@s", SectionB));
        Subject = Site.Insert("INSERT INTO TTmstSubject (SubjectCode, SubjectName) VALUES (@s, @s)", ("@s", SubjectCode));
        Teacher = Site.Insert("INSERT INTO TTmstTeacher (TeacherCode, TeacherName) VALUES (@t, 'P031 Teacher')", ("@t", TeacherCode));
        // The second teacher is marked as a substitute with a limit of 0.
        Sub = Site.Insert("INSERT INTO TTmstTeacher (TeacherCode, TeacherName, IsSubstitution, LimitSubstitution) VALUES (@t, 'P031 Substitute', 1, 0)", ("@t", SubCode));
    }

    /// <summary>A distribution of the subject in the class and section for the teacher, its own group; returns the group.</summary>
    public string Distribute(long section, int periods, string type = "I")
    {
        // The row is inserted without GroupID, because the group name contains the new row's own
        // ID.
        long id = Site.Insert("INSERT INTO TTtblTeacherDistribution (TeacherID, ClassID, SectionID, SubjectID, Period, DistributionType) VALUES (@t, @c, @s, @sb, @p, @ty)",
            ("@t", Teacher), ("@c", Class), ("@s", section), ("@sb", Subject), ("@p", periods), ("@ty", type));
        // For example teacher 12 and new row 40 with the default type give "I-12-40".
        string group = type + "-" + Teacher + "-" + id;
        Site.Sql("UPDATE TTtblTeacherDistribution SET GroupID = @g WHERE ID = @id", ("@g", group), ("@id", id));
        return group;
    }

    /// <summary>
    /// Children go before the masters they name: substitutes, absences, allocations and
    /// distributions, then teachers, subject, sections and class.
    /// </summary>
    public void Dispose()
    {
        // Boxing to object gives the (string, object) tuples the params array expects, and one
        // tuple serves several statements.
        var t = ("@t", (object)Teacher);
        var u = ("@u", (object)Sub);
        var c = ("@c", (object)Class);
        // Rows are matched by either teacher in either role or by the class, so substitutes the
        // page picked for this class are removed too.
        Site.Sql("DELETE FROM TTtblSubstitute WHERE AbsentTeacherID IN (@t, @u) OR TeacherID IN (@t, @u) OR ClassID = @c", t, u, c);
        Site.Sql("DELETE FROM TTtblAbsent WHERE TeacherID IN (@t, @u)", t, u);
        Site.Sql("DELETE FROM TTtblAllocation WHERE TeacherID IN (@t, @u) OR ClassID = @c", t, u, c);
        Site.Sql("DELETE FROM TTtblTeacherDistribution WHERE TeacherID IN (@t, @u) OR ClassID = @c", t, u, c);
        Site.Sql("DELETE FROM TTmstTeacher WHERE ID IN (@t, @u)", t, u);
        Site.Sql("DELETE FROM TTmstSubject WHERE ID = @s", ("@s", Subject));
        Site.Sql("DELETE FROM TTmstSection WHERE ID IN (@a, @b)", ("@a", SecA), ("@b", SecB));
        Site.Sql("DELETE FROM TTmstClass WHERE ID = @c", c);
    }
}

/// <summary>
/// Opens each time table page through the dashboard's menu links with the admin sign-in.
/// </summary>
public class TimeTableMenuTests
{
    [Fact]
    public void EveryTimeTablePageOpensFromTheTimeTableMenu()
    {
        var site = Site.SignIn().Get("/TimeTableDashboard.aspx");
        string[] pages = { "WeeklyMatrix", "Parameter", "TimeTable", "ClassGroup", "Class", "Section", "Subject", "Teacher",
            "TeacherDistribution", "SubjectDistribution", "ClassDistribution", "AutoAllocation", "CustomAllocation", "Substitute", "Vacate" };
        // Kept apart because each site.Get below replaces Html with the opened page.
        string menu = site.Html;
        foreach (string page in pages)
        {
            // The link is relative, as the dashboard writes it.
            Assert.Contains("href=\"TimeTable/" + page + ".aspx\"", menu);
            site.Get("/TimeTable/" + page + ".aspx");
            Assert.Equal(System.Net.HttpStatusCode.OK, site.Status);
            Assert.DoesNotContain("Server Error", site.Html);
            // txtUName is the sign-in form's field, so its absence shows the page did not send the
            // user back to sign in.
            Assert.DoesNotContain("txtUName", site.Html);
            Assert.Contains("ddlSession", site.Html);
        }
    }
}

public class SectionTests
{
    [Fact]
    public void SectionSavesAndIsListed()
    {
        string name = TimeTableDb.Unique("P031Q");
        try
        {
            var site = Site.SignIn().Get("/TimeTable/Section.aspx").Set("txtSection", name).Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM TTmstSection WHERE Section = @n", ("@n", name)));
            // The search re-lists the grid; the name in it shows the saved section is listed.
            site.Set("txtSearch", name).Click("btnGo");
            Assert.Contains(name, site.Html);
        }
        finally { Site.Sql("DELETE FROM TTmstSection WHERE Section = @n", ("@n", name)); }
    }

    [Fact]
    public void EmptySectionNameIsRefused()
    {
        // The whole table's count before and after shows the empty name added no row.
        long before = Site.Count("SELECT COUNT(*) FROM TTmstSection");
        var site = Site.SignIn().Get("/TimeTable/Section.aspx").Set("txtSection", "").Click("btnSave");
        Assert.Contains("Please Enter Section Name!", site.Html);
        Assert.Equal(before, Site.Count("SELECT COUNT(*) FROM TTmstSection"));
    }
}

public class TimeTableSubjectTests
{
    [Fact]
    public void SubjectSavesAndIsListed()
    {
        // Code and name are both unique, so the count below matches only this save.
        string code = TimeTableDb.Unique("P031S"), name = TimeTableDb.Unique("P031 Subject ");
        try
        {
            var site = Site.SignIn().Get("/TimeTable/Subject.aspx").Set("txtCode", code).Set("txtName", name).Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM TTmstSubject WHERE SubjectCode = @c AND SubjectName = @n", ("@c", code), ("@n", name)));
            Assert.Contains(name, site.Set("txtSearch", code).Click("btnGo").Html);
        }
        finally { Site.Sql("DELETE FROM TTmstSubject WHERE SubjectCode = @c", ("@c", code)); }
    }

    [Fact]
    public void SubjectOfAnExistingCodeIsRefused()
    {
        string code = TimeTableDb.Unique("P031S");
        // The clashing code is inserted directly, so the page's save meets an existing code.
        Site.Sql("INSERT INTO TTmstSubject (SubjectCode, SubjectName) VALUES (@c, @c)", ("@c", code));
        try
        {
            var site = Site.SignIn().Get("/TimeTable/Subject.aspx").Set("txtCode", code).Set("txtName", TimeTableDb.Unique("P031 Other ")).Click("btnSave");
            Assert.Contains("Record Already Exist !!", site.Html);
            // Still one row with the code: the second save wrote nothing.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM TTmstSubject WHERE SubjectCode = @c", ("@c", code)));
        }
        finally { Site.Sql("DELETE FROM TTmstSubject WHERE SubjectCode = @c", ("@c", code)); }
    }
}

public class ClassGroupTests
{
    [Fact]
    public void ClassGroupSavesAndUpdates()
    {
        string name = TimeTableDb.Unique("P031 Group "), renamed = TimeTableDb.Unique("P031 Group ");
        try
        {
            var site = Site.SignIn().Get("/TimeTable/ClassGroup.aspx").Set("txtGroup", name).Set("txtOrder", "3").Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            // Count converts the scalar OrderID to a long, so the order the page saved is compared
            // as 3.
            Assert.Equal(3L, Site.Count("SELECT OrderID FROM TTmstClassGroup WHERE ClassGroupName = @n", ("@n", name)));
            // RowLink finds the lnkEdit postback target in the grid row showing the name, and
            // Event posts it as the link's click.
            site.Event(Site.RowLink(site.Html, name, "lnkEdit"));
            // The save button shows Update only in edit mode, so this checks the row opened for
            // editing.
            Assert.Contains("value=\"Update\"", site.Html);
            site.Set("txtGroup", renamed).Click("btnSave");
            Assert.Contains("Record Updated Successfully", site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM TTmstClassGroup WHERE ClassGroupName = @n", ("@n", renamed)));
        }
        finally { Site.Sql("DELETE FROM TTmstClassGroup WHERE ClassGroupName IN (@n, @r)", ("@n", name), ("@r", renamed)); }
    }

    [Fact]
    public void EmptyGroupIsRefused()
    {
        long before = Site.Count("SELECT COUNT(*) FROM TTmstClassGroup");
        var site = Site.SignIn().Get("/TimeTable/ClassGroup.aspx").Set("txtGroup", "").Click("btnSave");
        Assert.Contains("Please Enter Group.!!", site.Html);
        Assert.Equal(before, Site.Count("SELECT COUNT(*) FROM TTmstClassGroup"));
    }
}

public class TimeTableClassTests
{
    [Fact]
    public void ClassSavesAndTakesItsGroupOnUpdate()
    {
        string code = TimeTableDb.Unique("P031C"), group = TimeTableDb.Unique("P031 Group ");
        // The group is inserted directly, so the update below can pick it by its ID in ddlGroup.
        long groupId = Site.Insert("INSERT INTO TTmstClassGroup (ClassGroupName, OrderID) VALUES (@g, 1)", ("@g", group));
        try
        {
            var site = Site.SignIn().Get("/TimeTable/Class.aspx").Set("txtCode", code).Set("txtClass", "P031 Class").Set("txtOrder", "2").Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            // The search narrows the grid to this class, so its row holds the edit link RowLink
            // looks for.
            site.Set("txtSearch", code).Click("btnGO");
            site.Event(Site.RowLink(site.Html, code, "lnkEdit"));
            Assert.Contains("value=\"Update\"", site.Html);
            // The dropdown's field takes the group's ID as text, the value its option carries.
            site.Set("ddlGroup", groupId.ToString()).Set("txtClass", "P031 Class B").Click("btnSave");
            Assert.Contains("Record Updated Successfully", site.Html);
            // Name, order and group must all hold after the update, so editing the class keeps its
            // order and takes the new group.
            Assert.Equal(groupId, Site.Count("SELECT ClassGroupID FROM TTmstClass WHERE ClassCode = @c AND ClassName = 'P031 Class B' AND OrderID = 2", ("@c", code)));
            Assert.Contains(group, site.Html);
        }
        finally
        {
            Site.Sql("DELETE FROM TTmstClass WHERE ClassCode = @c", ("@c", code));
            Site.Sql("DELETE FROM TTmstClassGroup WHERE ID = @g", ("@g", groupId));
        }
    }

    [Fact]
    public void ClassWithoutANameIsRefused()
    {
        string code = TimeTableDb.Unique("P031C");
        var site = Site.SignIn().Get("/TimeTable/Class.aspx").Set("txtCode", code).Set("txtClass", "").Click("btnSave");
        Assert.Contains("Please Enter Class Name !!", site.Html);
        // No row with the code shows the missing name stopped the save.
        Assert.Equal(0, Site.Count("SELECT COUNT(*) FROM TTmstClass WHERE ClassCode = @c", ("@c", code)));
    }
}

public class TeacherTests
{
    [Fact]
    public void TeacherSavesAndUpdatesAsSubstitute()
    {
        string code = TimeTableDb.Unique("P031T");
        try
        {
            // Add New must be pressed before the fields are set, since the form's fields are read
            // from the page it returns.
            var site = Site.SignIn().Get("/TimeTable/Teacher.aspx").Click("btnAddnew").Set("txtCode", code).Set("txtName", "P031 Teacher").Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            // A new teacher saved without the checkbox is not a substitute.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM TTmstTeacher WHERE TeacherCode = @c AND TeacherName = 'P031 Teacher' AND IsSubstitution = 0", ("@c", code)));
            site.Set("txtSearch", code).Click("imgbtnSearch");
            site.Event(Site.RowLink(site.Html, code, "lnkEdit"));
            Assert.Contains("value=\"Update\"", site.Html);
            // The substitute checkbox is unchecked on the page, so it is set under its full name
            // with a browser's "on".
            site.Set(TimeTableDb.Prefix + "chkIsSubstitute", "on").Set("txtSubstituteLimit", "4").Click("btnSave");
            Assert.Contains("Record Updated Successfully", site.Html);
            Assert.Equal(4L, Site.Count("SELECT LimitSubstitution FROM TTmstTeacher WHERE TeacherCode = @c AND IsSubstitution = 1", ("@c", code)));
        }
        finally { Site.Sql("DELETE FROM TTmstTeacher WHERE TeacherCode = @c", ("@c", code)); }
    }

    [Fact]
    public void NewTeacherKeepsTheChosenGroupAndSubstituteLimit()
    {
        string code = TimeTableDb.Unique("P031T"), group = TimeTableDb.Unique("P031 Group ");
        long groupId = Site.Insert("INSERT INTO TTmstClassGroup (ClassGroupName, OrderID) VALUES (@g, 1)", ("@g", group));
        try
        {
            var site = Site.SignIn().Get("/TimeTable/Teacher.aspx").Click("btnAddnew").Set("txtCode", code).Set("txtName", "P031 Teacher")
                .Set("ddlClassGroup", groupId.ToString()).Set(TimeTableDb.Prefix + "chkIsSubstitute", "on").Set("txtSubstituteLimit", "3").Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM TTmstTeacher WHERE TeacherCode = @c AND ClassGroupID = @g AND IsSubstitution = 1 AND LimitSubstitution = 3",
                ("@c", code), ("@g", groupId)));
        }
        finally
        {
            Site.Sql("DELETE FROM TTmstTeacher WHERE TeacherCode = @c", ("@c", code));
            Site.Sql("DELETE FROM TTmstClassGroup WHERE ID = @g", ("@g", groupId));
        }
    }

    [Fact]
    public void TeacherOfAnExistingCodeIsRefused()
    {
        string code = TimeTableDb.Unique("P031T");
        Site.Sql("INSERT INTO TTmstTeacher (TeacherCode, TeacherName) VALUES (@c, 'P031 First')", ("@c", code));
        try
        {
            var site = Site.SignIn().Get("/TimeTable/Teacher.aspx").Click("btnAddnew").Set("txtCode", code).Set("txtName", "P031 Second").Click("btnSave");
            Assert.Contains("Record Already Exist !!", site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM TTmstTeacher WHERE TeacherCode = @c", ("@c", code)));
        }
        finally { Site.Sql("DELETE FROM TTmstTeacher WHERE TeacherCode = @c", ("@c", code)); }
    }
}

public class TimeTableTests
{
    [Fact]
    public void TimeTableSavesAndBecomesTheDefault()
    {
        string name = TimeTableDb.Unique("P031 TT ");
        try
        {
            var site = Site.SignIn().Get("/TimeTable/TimeTable.aspx").Set("txtTimeTable", name).Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            // A newly saved time table starts as not the default.
            Assert.Equal(0, Site.Count("SELECT DefaultTT FROM TTTimeTable WHERE TimeTable = @n", ("@n", name)));
            // The search leaves this time table's row in the grid, and Click presses the first
            // ImgbtnDefault input on the page.
            site.Set("txtSearch", name).Click("btnGo").Click("ImgbtnDefault");
            Assert.Contains("Default Time Table Set Successfully", site.Html);
            Assert.Equal(1, Site.Count("SELECT DefaultTT FROM TTTimeTable WHERE TimeTable = @n", ("@n", name)));
            // Exactly one default row in the whole table shows that setting this one cleared any
            // earlier default.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM TTTimeTable WHERE DefaultTT = TRUE"));
        }
        finally { Site.Sql("DELETE FROM TTTimeTable WHERE TimeTable = @n", ("@n", name)); }
    }

    [Fact]
    public void EmptyTimeTableIsRefused()
    {
        long before = Site.Count("SELECT COUNT(*) FROM TTTimeTable");
        var site = Site.SignIn().Get("/TimeTable/TimeTable.aspx").Set("txtTimeTable", "").Click("btnSave");
        Assert.Contains("Please Fill Time Table First", site.Html);
        Assert.Equal(before, Site.Count("SELECT COUNT(*) FROM TTTimeTable"));
    }
}

public class SettingsTests
{
    [Fact]
    public void ParametersSaveAndShowAgain()
    {
        // TTParameter is changed by the save, so its rows are snapshotted and put back afterwards.
        TimeTableDb.KeepingRows("TTParameter", () =>
        {
            var site = Site.SignIn().Get("/TimeTable/Parameter.aspx").Set("TxtPeriodLimit", "7").Set("TxtContinuousPeriod", "3")
                .Set(TimeTableDb.Prefix + "ChkSameSubject", "on").Click("BtnSave");
            Assert.Contains("Successfully", site.Html);
            // Limit is quoted with backticks because LIMIT is a MySQL keyword.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM TTParameter WHERE `Limit` = '7' AND ContinuousPeriod = '3' AND SS = 1 AND CGA = 0"));
            site.Get("/TimeTable/Parameter.aspx");
            // The fresh Get re-reads the form, so these values come from the saved settings.
            Assert.Equal("7", site.Fields[TimeTableDb.Prefix + "TxtPeriodLimit"]);
            // Read gives a checked checkbox with no value attribute the value "on", so "on" here
            // means the page shows it checked again.
            Assert.Equal("on", site.Fields[TimeTableDb.Prefix + "ChkSameSubject"]);
        });
    }

    [Fact]
    public void WeeklyMatrixSavesTheDayPeriodsWithoutAClass()
    {
        TimeTableDb.KeepingRows("TTSetup", () =>
        {
            // The table is emptied inside the snapshot, so the matrix starts with no saved
            // periods.
            Site.Sql("DELETE FROM TTSetup");
            // Each cell of the matrix is a button; pressing Sat_P9 makes the page show a NoClass
            // cell.
            var site = Site.SignIn().Get("/TimeTable/WeeklyMatrix.aspx").Click("Sat_P9");
            Assert.Contains("value=\"NoClass\"", site.Html);
            site.Click("Sun_P0").Set("txtTime0", "08:00").Set("ddlFirstBreak", "P3").Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Equal(68L, Site.Count("SELECT TotalNoOfPeriods FROM TTSetup"));
            // Cells without a class are stored as Day-Period, each followed by "+", in the order
            // they were pressed.
            Assert.Equal("Sat-P9+Sun-P0+", Site.Scalar("SELECT NOCLASS FROM TTSetup"));
            site.Get("/TimeTable/WeeklyMatrix.aspx");
            // After a reload, exactly the two pressed cells are shown as NoClass.
            Assert.Equal(2, Regex.Matches(site.Html, "value=\"NoClass\"").Count);
            Assert.Equal("08:00", site.Fields[TimeTableDb.Prefix + "txtTime0"]);
        });
    }

    [Fact]
    public void WeeklyMatrixWithoutSignInGoesToTheSignIn()
    {
        // A new Site carries no sign-in cookie; Read follows the redirect and Location keeps the
        // last hop's path.
        var site = new Site().Get("/TimeTable/WeeklyMatrix.aspx");
        Assert.Equal("/Login.aspx", site.Location);
    }
}

public class DistributionTests
{
    [Fact]
    public void TeacherDistributionInsertsAndListsTheRow()
    {
        // Using disposes the fixture at the end of the test, also when an assertion fails.
        using var d = new TimeTableData();
        // Event posts back as the teacher list's auto-postback, which shows that teacher's
        // distributions; there are none yet.
        var site = Site.SignIn().Get("/TimeTable/TeacherDistribution.aspx").Set("DwnTeacher", d.Teacher.ToString()).Event("DwnTeacher");
        Assert.Contains("Total Period=0", site.Html);
        site.Set("InsertDwnClass", d.Class.ToString()).Set("InsertDwnSection", d.SecA.ToString())
            .Set("InsertDwnSubject", d.Subject.ToString()).Set("InsertPeriod", "5").Click("LbInsert");
        // The page shows this message and still saves the row, as the total and the count below
        // show.
        Assert.Contains("Distribution cannot maximise Weakly Matrix", site.Html);
        Assert.Contains("Total Period=5", site.Html);
        Assert.Contains(d.SectionA, site.Html);
        // GroupID starting with "I-" shows the page builds the group from the type, as Distribute
        // does.
        Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM TTtblTeacherDistribution WHERE TeacherID = @t AND ClassID = @c AND SectionID = @s AND SubjectID = @sb AND Period = 5 AND DistributionType = 'I' AND GroupID LIKE 'I-%'",
            ("@t", d.Teacher), ("@c", d.Class), ("@s", d.SecA), ("@sb", d.Subject)));
    }

    [Fact]
    public void TheSameSubjectTwiceInAClassSectionIsRefused()
    {
        using var d = new TimeTableData();
        // An existing distribution of the same subject in the same class and section makes the
        // insert below a duplicate.
        d.Distribute(d.SecA, 4);
        var site = Site.SignIn().Get("/TimeTable/TeacherDistribution.aspx").Set("DwnTeacher", d.Teacher.ToString()).Event("DwnTeacher");
        site.Set("InsertDwnClass", d.Class.ToString()).Set("InsertDwnSection", d.SecA.ToString())
            .Set("InsertDwnSubject", d.Subject.ToString()).Set("InsertPeriod", "2").Click("LbInsert");
        Assert.Contains("Duplicate Record Found", site.Html);
        // The teacher still has only the one distribution.
        Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM TTtblTeacherDistribution WHERE TeacherID = @t", ("@t", d.Teacher)));
    }

    [Fact]
    public void SubjectDistributionTotalsTheClassSectionsPeriods()
    {
        using var d = new TimeTableData();
        d.Distribute(d.SecA, 4);
        // Choosing the class posts back to load its sections, among them the fixture's.
        var site = Site.SignIn().Get("/TimeTable/SubjectDistribution.aspx").Set("ddlClass1", d.Class.ToString()).Event("ddlClass1");
        Assert.Contains(d.SectionA, site.Html);
        site.Set("DwnSection1", d.SecA.ToString()).Click("btnGo1");
        Assert.Contains(" Period : 4", site.Html);
        Assert.Contains(d.SubjectCode, site.Html);
    }

    [Fact]
    public void ClassDistributionShowsEachSectionsPeriods()
    {
        using var d = new TimeTableData();
        d.Distribute(d.SecA, 4);
        d.Distribute(d.SecB, 3);
        var site = Site.SignIn().Get("/TimeTable/ClassDistribution.aspx");
        // The first grid row holding the class code is the class's row.
        var row = Regex.Matches(site.Html, @"<tr\b.*?</tr>", RegexOptions.Singleline).Select(m => m.Value).First(r => r.Contains(d.ClassCode));
        var cells = Regex.Matches(row, @"<td[^>]*>(.*?)</td>", RegexOptions.Singleline).Select(m => m.Groups[1].Value.Trim()).ToList();
        // Headers come from the whole page, so a section's column is the header index of its name.
        var heads = Regex.Matches(site.Html, @"<th[^>]*>(.*?)</th>", RegexOptions.Singleline).Select(m => m.Groups[1].Value.Trim()).ToList();
        Assert.Equal("4", cells[heads.IndexOf(d.SectionA)]);
        Assert.Equal("3", cells[heads.IndexOf(d.SectionB)]);
        // The total is the two sections' periods, 4 + 3.
        Assert.Equal("7", cells[heads.IndexOf("Total")]);
    }
}

public class AllocationTests
{
    [Fact]
    public void AutoGenerateAllotsEveryDistributedPeriod()
    {
        using var d = new TimeTableData();
        string group = d.Distribute(d.SecA, 3);
        var site = Site.SignIn().Get("/TimeTable/AutoAllocation.aspx");
        Assert.Contains(d.SectionA, site.Html);
        site.Click("BtnAutoGenerate");
        // Three distinct day and period pairs mean each distributed period got its own slot.
        Assert.Equal(3, Site.Count("SELECT COUNT(DISTINCT Day, Period) FROM TTtblAllocation WHERE GroupID = @g AND TeacherID = @t AND ClassID = @c AND SectionID = @s",
            ("@g", group), ("@t", d.Teacher), ("@c", d.Class), ("@s", d.SecA)));
        // Without the same subject twice a day (SS) the three periods fall on three days.
        if (Site.Count("SELECT COUNT(*) FROM TTParameter WHERE SS = 1") == 0)
            Assert.Equal(3, Site.Count("SELECT COUNT(DISTINCT Day) FROM TTtblAllocation WHERE GroupID = @g", ("@g", group)));
        // The result grid is read from the page the generate button returned.
        var row = Regex.Matches(site.Html, @"<tr\b.*?</tr>", RegexOptions.Singleline).Select(m => m.Value).First(r => r.Contains(d.SectionA));
        // The row's cells must be exactly the class code, the section and the numbers 3, 3 and 0,
        // in this order.
        Assert.Equal(new[] { d.ClassCode, d.SectionA, "3", "3", "0" },
            Regex.Matches(row, @"<td[^>]*>(.*?)</td>", RegexOptions.Singleline).Select(m => m.Groups[1].Value.Trim()).ToArray());
    }

    [Fact]
    public void CustomAllocationAllotsTheClickedDayPeriod()
    {
        using var d = new TimeTableData();
        string group = d.Distribute(d.SecA, 2);
        var page = Site.SignIn().Get("/TimeTable/CustomAllocation.aspx");
        // The teacher code appears as element text on the page.
        Assert.Contains(">" + d.TeacherCode + "<", page.Html);
        // DayPeriods uses the same Day-Period form as the matrix; "Tue-P4" becomes Day 'Tue' and
        // Period 4 in the row checked below.
        string json = TimeTableDb.PageMethod("/TimeTable/CustomAllocation.aspx", "CallJsons",
            $"{{\"TeacherID\":\"{d.Teacher}\",\"TeacherType\":\"I\",\"GID\":\"{group}\",\"DayPeriods\":\"Tue-P4\"}}");
        // The answer is matched with the page's own spelling.
        Assert.Contains("\"Sucess\"", json);
        Assert.Contains("\"HavePeriod\"", json);
        Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM TTtblAllocation WHERE GroupID = @g AND Day = 'Tue' AND Period = 4 AND IsCustom = 1 AND TeacherID = @t",
            ("@g", group), ("@t", d.Teacher)));
        string grid = TimeTableDb.PageMethod("/TimeTable/CustomAllocation.aspx", "ClassChange", $"{{\"ClassID\":{d.Class},\"SectionID\":{d.SecA}}}");
        // ClassChange returns the section's grid, with the cell for Tuesday showing the subject
        // code followed by the teacher code in brackets.
        Assert.Contains("\"Tue\":\"" + d.SubjectCode + " (" + d.TeacherCode + ")\"", grid);
    }

    [Fact]
    public void CustomAllocationRefusesADayPeriodTheTeacherIsBusy()
    {
        using var d = new TimeTableData();
        // Both groups belong to the same teacher, so they compete for the same day and period.
        string first = d.Distribute(d.SecA, 2), second = d.Distribute(d.SecB, 2);
        // The first allocation fills Wed-P2 for the teacher.
        TimeTableDb.PageMethod("/TimeTable/CustomAllocation.aspx", "CallJsons",
            $"{{\"TeacherID\":\"{d.Teacher}\",\"TeacherType\":\"I\",\"GID\":\"{first}\",\"DayPeriods\":\"Wed-P2\"}}");
        string json = TimeTableDb.PageMethod("/TimeTable/CustomAllocation.aspx", "CallJsons",
            $"{{\"TeacherID\":\"{d.Teacher}\",\"TeacherType\":\"I\",\"GID\":\"{second}\",\"DayPeriods\":\"Wed-P2\"}}");
        Assert.Contains("\"DuplicateRecord\"", json);
        // The refused group was given no allocation at all.
        Assert.Equal(0, Site.Count("SELECT COUNT(*) FROM TTtblAllocation WHERE GroupID = @g", ("@g", second)));
    }
}

public class SubstituteTests
{
    /// <summary>
    /// The date as the page's text box takes it; the weekday must match the inserted 'Mon'
    /// allocation, and checks below read it back in the database's year-month-day form.
    /// </summary>
    static readonly string Monday = "06/01/2031";

    [Fact]
    public void AbsentTeachersPeriodGoesToASubstituteAndPrints()
    {
        using var d = new TimeTableData();
        string group = d.Distribute(d.SecA, 1);
        // The allocation is copied straight from the distribution row, placing the teacher's
        // period in Monday period 2.
        Site.Sql("INSERT INTO TTtblAllocation (TeacherID, ClassID, SectionID, SubjectID, Day, Period, DistributionID, GroupID) " +
                 "SELECT TeacherID, ClassID, SectionID, SubjectID, 'Mon', 2, ID, GroupID FROM TTtblTeacherDistribution WHERE GroupID = @g", ("@g", group));
        // Item 1 of the period checkbox list carries "P2"; it is unchecked on the page, so it is
        // set under its full name.
        var site = Site.SignIn().Get("/TimeTable/Substitute.aspx").Set("TxtDate", Monday).Set("DwnTeacher", d.Teacher.ToString())
            .Set(TimeTableDb.Prefix + "ChklistType$1", "P2").Click("btnSave");
        Assert.Contains(d.TeacherCode, site.Html);
        // The absence is stored as type AB with the ticked period.
        Assert.Equal("P2", Site.Scalar("SELECT Type FROM TTtblAbsent WHERE TeacherID = @t AND AbsentDate = '2031-01-06' AND AbsentType = 'AB'", ("@t", d.Teacher)));
        site.Set("txtSubstituteDate", Monday).Click("btnGenerate");
        // A substitute row for period 2 and the class shows generation covered the absent period.
        Assert.NotNull(Site.Scalar("SELECT TeacherID FROM TTtblSubstitute WHERE AbsentTeacherID = @t AND SubDate = '2031-01-06' AND Period = 2 AND ClassID = @c",
            ("@t", d.Teacher), ("@c", d.Class)));
        Assert.Contains(d.ClassCode, site.Html);
        site.Click("btnPrint");
        // Print redirects to the report viewer, whose page must show the class and the teacher.
        Assert.Equal("/elsaTec/ReportViewer.aspx", site.Location);
        Assert.Contains(d.ClassCode, site.Html);
        Assert.Contains(d.TeacherCode, site.Html);
    }
}

public class VacateTests
{
    [Fact]
    public void TeachersTimeTableIsVacated()
    {
        using var d = new TimeTableData();
        string group = d.Distribute(d.SecA, 1);
        Site.Sql("INSERT INTO TTtblAllocation (TeacherID, ClassID, SectionID, SubjectID, Day, Period, DistributionID, GroupID) " +
                 "SELECT TeacherID, ClassID, SectionID, SubjectID, 'Thu', 3, ID, GroupID FROM TTtblTeacherDistribution WHERE GroupID = @g", ("@g", group));
        // Pick chooses the teacher option of the vacate type radio group before the teacher is set
        // and the delete is pressed.
        var site = Site.SignIn().Get("/TimeTable/Vacate.aspx").Pick("RbtnTeacherTimeTable").Set("DwnTeacher", d.Teacher.ToString()).Click("BtnDelete");
        Assert.Contains("Time Table Deleted Successfully", site.Html);
        // Vacating removes all the teacher's allocations but keeps the distribution they came
        // from.
        Assert.Equal(0, Site.Count("SELECT COUNT(*) FROM TTtblAllocation WHERE TeacherID = @t", ("@t", d.Teacher)));
        Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM TTtblTeacherDistribution WHERE TeacherID = @t", ("@t", d.Teacher)));
    }

    [Fact]
    public void ClassTimeTableWithoutAClassIsRefused()
    {
        using var d = new TimeTableData();
        string group = d.Distribute(d.SecA, 1);
        Site.Sql("INSERT INTO TTtblAllocation (TeacherID, ClassID, SectionID, SubjectID, Day, Period, DistributionID, GroupID) " +
                 "SELECT TeacherID, ClassID, SectionID, SubjectID, 'Fri', 1, ID, GroupID FROM TTtblTeacherDistribution WHERE GroupID = @g", ("@g", group));
        // No class is chosen, so the delete must be refused and the allocation must stay.
        var site = Site.SignIn().Get("/TimeTable/Vacate.aspx").Pick("RbtnClassTimeTable").Click("BtnDelete");
        Assert.Contains("Select Class", site.Html);
        Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM TTtblAllocation WHERE GroupID = @g", ("@g", group)));
    }
}
