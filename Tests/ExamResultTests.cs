/*
 * Integration tests drive the school's exam and result pages through a signed-in Site session,
 * then check both the returned HTML and the database rows those pages write. ExamResultData seeds
 * rows keyed by one id per test in the 27xxx range, deletes them again in CleanUp, and finds the
 * posted name of a grid field in the returned HTML. Each test seeds data, opens its page with
 * chained Set, Event and Click steps, makes its assertions, and calls CleanUp in a finally block
 * so a failed assertion still removes its rows. Distinct ids keep the tests apart, because they
 * share one database.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests;

/// <summary>Test data of the exam result pages' tests: ids 27xxx on the seeded branch 1 and year 2025-2026.</summary>
static class ExamResultData
{
    public static long Count(string sql, int id) => Site.Count(sql, ("@id", id));

    /// <summary>An exam group of branch 1 with two subjects (id, id + 1), a class and a section (id) placed in it.</summary>
    public static void Group(int id)
    {
        // One id is reused as the key of the group, the first subject, the class, the section and
        // the term. The second subject takes id + 1, and the indicator subject seeded by
        // IndicatorTests takes id + 2. This is why CleanUp deletes subjects id through id + 2.
        Site.Sql("INSERT INTO mstExamGroup (ID, TableName, BranchID, ShortName, FullName, FY) VALUES (@id, 'ExamClassGroup', 1, 'P27', @n, '2025-2026')", ("@id", id), ("@n", "P27 Group " + id));
        Site.Sql("INSERT INTO mstExamSubject (ID, SubjectName, Display, OrderID) VALUES (@id, @n, 'YES', 1), (@id + 1, @m, 'YES', 2)", ("@id", id), ("@n", "P27 Maths " + id), ("@m", "P27 Science " + id));
        Site.Sql("INSERT INTO mstClass (ID, BranchID, Class, OrderID) VALUES (@id, 1, @n, 1)", ("@id", id), ("@n", "P27 Class " + id));
        Site.Sql("INSERT INTO mstMasters (ID, TableName, ShortName, FullName) VALUES (@id, 'Section', 'P27', @n)", ("@id", id), ("@n", "P27 Sec " + id));
        // Links the exam group to the class and the section, all under the id, for year 2025-2026,
        // FY id 1 and branch 1. CleanUp finds this row by ExamGroupID.
        Site.Sql("INSERT INTO mstExamClassGroup (FY, FYID, BranchID, ExamGroupID, ClassID, SectionID) VALUES ('2025-2026', 1, 1, @id, @id, @id)", ("@id", id));
        Site.Sql("INSERT INTO mstExamTerm (ID, TermName, OrderID) VALUES (@id, @n, 1)", ("@id", id), ("@n", "P27 TERM " + id));
    }

    public static void CleanUp(int id)
    {
        // Rows that refer to seeded ids are deleted before the rows they refer to: entries, marks
        // and plans come first, and the group comes last. Deleting rows that are absent does
        // nothing, so CleanUp can also follow a test that seeded only part of this data, such as
        // the date-sheet paging test.
        foreach (var sql in new[]
        {
            "DELETE FROM tblExamIndicatorEntry WHERE SubjectID IN (@id, @id + 1, @id + 2)",
            "DELETE FROM mstExamSubjectIndicators WHERE SubjectID IN (@id, @id + 1, @id + 2)",
            "DELETE FROM mstExamTeacherSubject WHERE EmpID = @id",
            "DELETE FROM mstEmployee WHERE ID = @id",
            "DELETE FROM tblAdmission WHERE ID IN (@id, @id + 1)",
            "DELETE FROM tblExamMarksEntry WHERE UnitID = @id",
            "DELETE FROM mstExamPlan WHERE ExamClassGroupID = @id",
            "DELETE FROM mstExamUnit WHERE ExamClassGroupID = @id",
            "DELETE FROM mstExamClassSubject WHERE ExamClassGroupID = @id",
            "DELETE FROM PELDERIX_mstExamGrade WHERE ExamClassGroupID = @id",
            "DELETE FROM mstExamTermWeightage WHERE ClassGroupID = @id",
            "DELETE FROM mstExamTermResultPublish WHERE ClassID = @id",
            "DELETE FROM Pelderix_mstDatesheet WHERE ClassID = @id",
            "DELETE FROM mstExamClassGroup WHERE ExamGroupID = @id",
            "DELETE FROM mstExamSubject WHERE ID IN (@id, @id + 1, @id + 2)",
            "DELETE FROM mstExamSubjectGroup WHERE ID = @id",
            "DELETE FROM mstExamTerm WHERE ID = @id",
            "DELETE FROM mstClass WHERE ID = @id",
            "DELETE FROM mstMasters WHERE ID = @id",
            "DELETE FROM mstExamGroup WHERE ID = @id",
        })
            Site.Sql(sql, ("@id", id));
    }

    /// <summary>The form name of the row checkbox (or text box) named box in the row of grid whose text holds text.</summary>
    public static string RowField(Site site, string grid, string box, string text)
    {
        // Singleline lets the lazy pattern cross line breaks inside a row. Each match runs to the
        // first closing tr after its opening tag.
        foreach (Match row in Regex.Matches(site.Html, @"<tr[^>]*>(.*?)</tr>", RegexOptions.Singleline))
        {
            // The text is a plain substring test. The seeded names end in the test id, so they
            // pick out one row.
            if (!row.Groups[1].Value.Contains(text)) continue;
            // Matches the full WebForms name. For example, grid GridSubject and box chk match
            // name="ctl00$ContentPlaceHolder1$GridSubject$ctl03$chk", and that whole name is
            // returned for use as a key of site.Fields. The grid is escaped but the box is not, so
            // box must be a plain identifier.
            var m = Regex.Match(row.Groups[1].Value, "name=\"([^\"]*" + Regex.Escape(grid) + @"\$ctl\d+\$" + box + ")\"");
            if (m.Success) return m.Groups[1].Value;
        }
        // Fails the test with a message that names the grid, box and text, instead of failing
        // later on a missing key.
        throw new Xunit.Sdk.XunitException($"no {box} in a row of {grid} holding {text}");
    }
}

/// <summary>The exam pages are on the result master's menu; the fees page on the front desk's.</summary>
public class ExamResultMenuTests
{
    [Fact]
    public void ExamPagesOpenFromTheResultMenu()
    {
        // Signing in to the result module is expected to land on the result dashboard. Its HTML is
        // kept as the menu, because site.Html changes on every Get.
        var site = Site.SignIn(module: "RbResult");
        Assert.Equal("/ResultDashboard.aspx", site.Location);
        string menu = site.Html;
        foreach (var page in new[] { "/Exam/ExamClassSub.aspx", "/Exam/Plan.aspx", "/Exam/Grading.aspx?Type=ClassGroup", "/TERM_WEIGHTAGE.aspx",
                     "/Exam/ExamTermResultPublish.aspx", "/Exam/DateSheet.aspx", "/Exam/IndicatorEntry.aspx", "/Exam/StudentDescriptiveIndicater.aspx" })
        {
            // The menu links are relative, so the leading slash is trimmed before the href is
            // compared.
            Assert.Contains("href=\"" + page.TrimStart('/') + "\"", menu);
            site.Get(page);
            Assert.Equal(System.Net.HttpStatusCode.OK, site.Status);
            // The AllContent placeholder shows that the page body itself was rendered. The
            // permission test relies on its absence.
            Assert.Contains("id=\"ctl00_ContentPlaceHolder1_AllContent\"", site.Html);
        }
    }

    [Fact]
    public void FeesPageOpensFromTheFrontDeskMenu()
    {
        // Signing in with no module is expected to land on a page that links to Fees/Default.aspx.
        var site = Site.SignIn();
        Assert.Contains("href=\"Fees/Default.aspx\"", site.Html);
        site.Get("/Fees/Default.aspx");
        Assert.Equal(System.Net.HttpStatusCode.OK, site.Status);
        Assert.Contains("<h3>Fees</h3>", site.Html);
    }
}

/// <summary>Exam/ExamClassSub.aspx: the subjects of an exam group.</summary>
public class ClassSubjectTests
{
    /// <summary>
    /// Choosing the group alone is not enough. The dropdown's own event posts back so that the page
    /// binds that group's subject grids.
    /// </summary>
    static Site Open(int id) => Site.SignIn().Get("/Exam/ExamClassSub.aspx").Set("ddlGroup", id.ToString()).Event("ddlGroup");

    [Fact]
    public void TickedSubjectsJoinTheExamGroup()
    {
        ExamResultData.Group(27001);
        try
        {
            var site = Open(27001);
            // A ticked checkbox posts the value "on". The field name comes from the subject's row
            // in the grid of subjects not yet in the group.
            site.Fields[ExamResultData.RowField(site, "GridSubject", "chk", "P27 Maths 27001")] = "on";
            site.Fields[ExamResultData.RowField(site, "GridSubject", "chk", "P27 Science 27001")] = "on";
            site.Click("btnAdd");
            Assert.Contains("Subject Added Successfully", site.Html);
            // Two rows, one for each ticked subject, filed under the group id for year 2025-2026.
            Assert.Equal(2, ExamResultData.Count("SELECT COUNT(*) FROM mstExamClassSubject WHERE ExamClassGroupID = @id AND FY = '2025-2026'", 27001));
            // Searching only after GridMovedSubject's first occurrence checks that Science now
            // sits in the moved-subject grid. If that grid is missing, IndexOf gives -1 and
            // Substring throws, which also fails the test.
            Assert.Contains("P27 Science 27001", site.Html.Substring(site.Html.IndexOf("GridMovedSubject")));
        }
        finally { ExamResultData.CleanUp(27001); }
    }

    [Fact]
    public void UpdateSavesOptionalAndReportCardOrder()
    {
        ExamResultData.Group(27002);
        // Seeds one subject already in the group, so that it shows in GridMovedSubject with its
        // Optional and order boxes.
        Site.Sql("INSERT INTO mstExamClassSubject (FY, FYID, ExamClassGroupID, SubjectID) VALUES ('2025-2026', 1, 27002, 27002)");
        try
        {
            var site = Open(27002);
            site.Fields[ExamResultData.RowField(site, "GridMovedSubject", "txtOptional", "P27 Maths 27002")] = "Y";
            site.Fields[ExamResultData.RowField(site, "GridMovedSubject", "txtOrderID", "P27 Maths 27002")] = "4";
            site.Click("btnUpdate");
            Assert.Contains("Record Updated Successfully", site.Html);
            // The typed "Y" is expected to be stored as a true Optional value, together with
            // report-card order 4, on exactly one row.
            Assert.Equal(1, ExamResultData.Count("SELECT COUNT(*) FROM mstExamClassSubject WHERE ExamClassGroupID = @id AND Optional AND ReportCardOrderID = 4", 27002));
        }
        finally { ExamResultData.CleanUp(27002); }
    }

    [Fact]
    public void AddingWithNoSubjectTickedIsRefused()
    {
        ExamResultData.Group(27003);
        try
        {
            // Add is clicked with no checkbox ticked. The page must show both messages and write
            // no row.
            var site = Open(27003).Click("btnAdd");
            Assert.Contains("Atleast one subject must be selected", site.Html);
            Assert.Contains("Record Not Saved", site.Html);
            Assert.Equal(0, ExamResultData.Count("SELECT COUNT(*) FROM mstExamClassSubject WHERE ExamClassGroupID = @id", 27003));
        }
        finally { ExamResultData.CleanUp(27003); }
    }
}

/// <summary>Exam/Plan.aspx: the subjects planned for an exam unit and their marks.</summary>
public class ExamPlanTests
{
    /// <summary>
    /// A plan needs a subject in the group and a unit. The unit also takes the test id.
    /// </summary>
    static void Given(int id)
    {
        ExamResultData.Group(id);
        Site.Sql("INSERT INTO mstExamClassSubject (FY, FYID, ExamClassGroupID, SubjectID) VALUES ('2025-2026', 1, @id, @id)", ("@id", id));
        Site.Sql("INSERT INTO mstExamUnit (ID, FY, FYID, ExamClassGroupID, UnitName, OrderID) VALUES (@id, '2025-2026', 1, @id, @n, 1)", ("@id", id), ("@n", "P27 Unit " + id));
    }

    /// <summary>
    /// Picks the group and then the unit, each followed by its own postback, in the order the page
    /// presents them.
    /// </summary>
    static Site Open(int id) =>
        Site.SignIn().Get("/Exam/Plan.aspx").Set("ddlClassGroup", id.ToString()).Event("ddlClassGroup").Set("ddlUnit", id.ToString()).Event("ddlUnit");

    [Fact]
    public void AddSubjectsPlansTheGroupSubjectsAndSaveKeepsTheirMarks()
    {
        Given(27011);
        try
        {
            // AddSubject fills GridExamPlan with the group's subjects. The theory and practical
            // marks are then typed into the first subject's row.
            var site = Open(27011).Click("AddSubject");
            Assert.Contains("P27 Maths 27011", site.Html);
            site.Fields[ExamResultData.RowField(site, "GridExamPlan", "txtConductedTheory", "P27 Maths 27011")] = "80";
            site.Fields[ExamResultData.RowField(site, "GridExamPlan", "txtPracticalConducted", "P27 Maths 27011")] = "20";
            site.Click("btnSave");
            Assert.Contains("Record Updated Successfully", site.Html);
            // The typed 80 and 20 must land in CTheoryMaxMarks and CPracticalMaxMarks of the plan
            // row for that unit and subject.
            Assert.Equal(1, ExamResultData.Count("SELECT COUNT(*) FROM mstExamPlan WHERE UnitID = @id AND SubjectID = @id AND CTheoryMaxMarks = 80 AND CPracticalMaxMarks = 20", 27011));
        }
        finally { ExamResultData.CleanUp(27011); }
    }

    [Fact]
    public void PlanWithMarksEnteredCannotBeChanged()
    {
        Given(27012);
        // A plan row plus a marks row on the same unit and subject put the plan in the state where
        // marks exist.
        Site.Sql("INSERT INTO mstExamPlan (FY, FYID, ExamClassGroupID, UnitID, SubjectID) VALUES ('2025-2026', 1, 27012, 27012, 27012)");
        Site.Sql("INSERT INTO tblExamMarksEntry (FY, AdmissionID, SubjectID, UnitID, TMarks) VALUES ('2025-2026', 27012, 27012, 27012, '55')");
        try
        {
            var site = Open(27012);
            Assert.Contains("Mark Entry Done Can't Modify!!", site.Html);
            // The page must not render the save button at all. No posted name may end in $btnSave.
            Assert.DoesNotContain("$btnSave\"", site.Html);
        }
        finally { ExamResultData.CleanUp(27012); }
    }

    [Fact]
    public void CopyWithoutChoosingAPlanIsRefused()
    {
        Given(27013);
        try
        {
            // Copy is clicked with no source plan chosen. No plan row may be written for the
            // group.
            var site = Open(27013).Click("btnCopyExamPlan");
            Assert.Contains("Please select a Exam Plan", site.Html);
            Assert.Equal(0, ExamResultData.Count("SELECT COUNT(*) FROM mstExamPlan WHERE ExamClassGroupID = @id", 27013));
        }
        finally { ExamResultData.CleanUp(27013); }
    }
}

/// <summary>Exam/Grading.aspx: the grade bands of an exam group.</summary>
public class GradingTests
{
    /// <summary>
    /// Opens the add form and fills every field except the percent range, which each test sets
    /// itself. The grade reads "A" plus the id, for example A27021.
    /// </summary>
    static Site AddForm(int id) =>
        Site.SignIn().Get("/Exam/Grading.aspx?Type=ClassGroup").Click("btnADD")
            .Set("ddlCla", id.ToString()).Set("txtGrade", "A" + id).Set("txtGradePoint", "10").Set("ddlstatus", "PASS").Set("txtExamfinalRemarks", "Excellent");

    [Fact]
    public void SavingAGradeBandListsItUnderTheGroup()
    {
        ExamResultData.Group(27021);
        try
        {
            var site = AddForm(27021).Set("txtFrom", "90").Set("txtTo", "100").Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            // Besides the range and PASS, the row must carry branch 1.
            Assert.Equal(1, ExamResultData.Count("SELECT COUNT(*) FROM PELDERIX_mstExamGrade WHERE ExamClassGroupID = @id AND FromPer = 90 AND ToPer = 100 AND PassFail = 'PASS' AND BranchId = 1", 27021));
            site.Set("ddlClassGroup", "27021").Event("ddlClassGroup");
            // Assert.Matches treats the text as a regex, so each dot in 90.00 matches any
            // character. The grid is expected to show the percents with two decimals after the
            // group is chosen as a filter.
            Assert.Matches("<td>P27 Group 27021</td><td>A27021</td><td>90.00</td><td>100.00</td>", site.Html);
        }
        finally { ExamResultData.CleanUp(27021); }
    }

    [Fact]
    public void FromPercentNotBelowToPercentIsRefused()
    {
        ExamResultData.Group(27022);
        try
        {
            // From 80 with To 70 must be refused before any grade row is written.
            var site = AddForm(27022).Set("txtFrom", "80").Set("txtTo", "70").Click("btnSave");
            Assert.Contains("To Percent must be greater than For Percent", site.Html);
            Assert.Equal(0, ExamResultData.Count("SELECT COUNT(*) FROM PELDERIX_mstExamGrade WHERE ExamClassGroupID = @id", 27022));
        }
        finally { ExamResultData.CleanUp(27022); }
    }
}

/// <summary>TERM_WEIGHTAGE.aspx: the weightage of a term in an exam group's result.</summary>
public class TermWeightageTests
{
    /// <summary>
    /// The caller passes a session already on the weightage page. Group and term both use the id.
    /// </summary>
    static Site Save(Site site, int id, string weightage) =>
        site.Click("btnADD").Set("ddlClassGroupID", id.ToString()).Set("ddlTerm", id.ToString()).Set("txtWeightage", weightage).Click("btnSave");

    [Fact]
    public void SavingAWeightageListsIt()
    {
        ExamResultData.Group(27031);
        try
        {
            var site = Save(Site.SignIn().Get("/TERM_WEIGHTAGE.aspx"), 27031, "40");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Matches("<td>P27 Group 27031</td><td>P27 TERM 27031</td><td>40.00</td>", site.Html);
            Assert.Equal(1, ExamResultData.Count("SELECT COUNT(*) FROM mstExamTermWeightage WHERE ClassGroupID = @id AND TermID = @id AND Weightage = 40", 27031));
        }
        finally { ExamResultData.CleanUp(27031); }
    }

    [Fact]
    public void ASecondWeightageForTheSameTermIsRefused()
    {
        ExamResultData.Group(27032);
        // A weightage of 40 already exists for the same group and term. Saving 60 must be refused
        // and must not add a row with 60.
        Site.Sql("INSERT INTO mstExamTermWeightage (FY, FYID, ClassGroupID, TermID, Weightage) VALUES ('2025-2026', 1, 27032, 27032, 40)");
        try
        {
            var site = Save(Site.SignIn().Get("/TERM_WEIGHTAGE.aspx"), 27032, "60");
            Assert.Contains("Already exists!", site.Html);
            Assert.Equal(0, ExamResultData.Count("SELECT COUNT(*) FROM mstExamTermWeightage WHERE ClassGroupID = @id AND Weightage = 60", 27032));
        }
        finally { ExamResultData.CleanUp(27032); }
    }

    [Fact]
    public void ChangingTheBranchListsItsWeightagesAfterAGroupOfTheOtherBranchWasPicked()
    {
        ExamResultData.Group(27033);
        // A second branch with its own group gives the branch dropdown something to switch to.
        // Both weightage rows use the first test's term.
        Site.Sql("INSERT INTO mstBranch (ID, ShortCode, FullName) VALUES (27034, 'P27B', 'P27 Branch 27034')");
        Site.Sql("INSERT INTO mstExamGroup (ID, TableName, BranchID, ShortName, FullName, FY) VALUES (27034, 'ExamClassGroup', 27034, 'P27', 'P27 Group 27034', '2025-2026')");
        Site.Sql("INSERT INTO mstExamTermWeightage (FY, FYID, ClassGroupID, TermID, Weightage) VALUES ('2025-2026', 1, 27033, 27033, 40), ('2025-2026', 1, 27034, 27033, 60)");
        try
        {
            var site = Site.SignIn().Get("/TERM_WEIGHTAGE.aspx").Set("ddlClassGroupIDs", "27033").Event("ddlClassGroupIDs");
            Assert.Contains("<td>P27 Group 27033</td>", site.Html);
            // The group filter chosen above must not stay in force after the branch changes. The
            // list must show only the other branch's group, with its 60.
            site.Set("ddlBran", "27034").Event("ddlBran");
            Assert.Contains("<td>P27 Group 27034</td><td>P27 TERM 27033</td><td>60.00</td>", site.Html);
            Assert.DoesNotContain("<td>P27 Group 27033</td>", site.Html);
        }
        finally
        {
            // CleanUp(27034) removes the second group and its weightage. The branch is deleted
            // last, after the group that names it.
            ExamResultData.CleanUp(27034);
            ExamResultData.CleanUp(27033);
            Site.Sql("DELETE FROM mstBranch WHERE ID = 27034");
        }
    }
}

/// <summary>Exam/ExamTermResultPublish.aspx: the date a class's term result is published.</summary>
public class ResultPublishTests
{
    [Fact]
    public void SavingAPublishDateListsItAndEditChangesIt()
    {
        ExamResultData.Group(27041);
        try
        {
            // The term dropdown is set by the term's name rather than its id. The date is typed as
            // dd/MM/yyyy.
            var site = Site.SignIn().Get("/Exam/ExamTermResultPublish.aspx").Click("btnADD")
                .Set("ddlClass", "27041").Set("ddlTermname", "P27 TERM 27041").Set("txtResultpubDate", "15/03/2026").Click("btnSave");
            Assert.Contains("Record save Successfully", site.Html);
            Assert.Matches("<td>MAIN</td><td>P27 Class 27041</td><td>P27 TERM 27041</td><td>15/03/2026</td>", site.Html);
            // Filters the list by the class, then fires the edit link's postback. This should put
            // the form into update mode.
            site.Set("ddlclassid", "27041").Event("ddlclassid").Event("lnkEdit");
            Assert.Contains("btnSave\" value=\"Update\"", site.Html);
            site.Set("txtResultpubDate", "20/03/2026").Click("btnSave");
            Assert.Contains("Record updated Successfully", site.Html);
            // One row, holding the new date in ISO form. The edit must change the saved row rather
            // than add a second one.
            Assert.Equal(1, ExamResultData.Count("SELECT COUNT(*) FROM mstExamTermResultPublish WHERE ClassID = @id AND ResultPublishDate = '2026-03-20'", 27041));
        }
        finally { ExamResultData.CleanUp(27041); }
    }

    [Fact]
    public void GoingToABlankPageIsRefused()
    {
        // Asks the grid pager to go to a blank page number.
        var site = Site.SignIn().Get("/Exam/ExamTermResultPublish.aspx").Set("txtPageNo", "").Click("btnGrdGO");
        Assert.Contains("Can't go by Zero(0) or blank text.", site.Html);
    }
}

/// <summary>Exam/DateSheet.aspx: an exam's date for the ticked class-sections.</summary>
public class DateSheetTests
{
    // Opens the add form and picks the date, which fills the day and the to-date.
    static Site AddForm(int id)
    {
        // 20/03/2026 falls on a Friday. The date box's postback must fill the day-name field,
        // which is found by the end of its name because the container prefix is unknown.
        var site = Site.SignIn().Get("/Exam/DateSheet.aspx").Click("btnAddNew").Set("TxtCalendarFromDate", "20/03/2026").Event("TxtCalendarFromDate");
        Assert.Equal("Friday", site.Fields[site.Fields.Keys.First(k => k.EndsWith("$TxtdayName"))]);
        // Ticks the class-section row of the seeded section.
        site.Fields[ExamResultData.RowField(site, "GridClass", "ChkChild", "P27 Sec " + id)] = "on";
        // The ddlSymbol value is the id of the first seeded subject, whose name then appears in
        // the listed row.
        return site.Set("ddlSymbol", id.ToString()).Set("TxtTiming", "9-12");
    }

    [Fact]
    public void SavingAnExamDateListsItForTheTickedClass()
    {
        ExamResultData.Group(27051);
        try
        {
            var site = AddForm(27051).Set("TxtExamName", "P27 Half Yearly").Click("BtnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Matches("<td>P27 Half Yearly</td><td>P27 Maths 27051</td><td>P27 Class 27051</td><td>P27 Sec 27051</td><td>20/03/2026</td>", site.Html);
            // The typed date must be stored as 2026-03-20, with the day name filled by the
            // postback.
            Assert.Equal(1, ExamResultData.Count("SELECT COUNT(*) FROM Pelderix_mstDatesheet WHERE ClassID = @id AND SectionID = @id AND FromDate = '2026-03-20' AND DayName = 'Friday'", 27051));
        }
        finally { ExamResultData.CleanUp(27051); }
    }

    [Fact]
    public void SavingAnExamKeepsItsToDate()
    {
        ExamResultData.Group(27056);
        try
        {
            // A to-date typed after the postback must replace the one filled from the from-date.
            // It must be kept both in the list and in the row.
            var site = AddForm(27056).Set("TxtCalendarToDate", "23/03/2026").Set("TxtExamName", "P83 Finals").Click("BtnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Contains("<td>20/03/2026</td><td>23/03/2026</td>", site.Html);
            Assert.Equal(1, ExamResultData.Count("SELECT COUNT(*) FROM Pelderix_mstDatesheet WHERE ClassID = @id AND ToDate = '2026-03-23'", 27056));
        }
        finally { ExamResultData.CleanUp(27056); }
    }

    [Fact]
    public void AnExamWithoutANameIsRefused()
    {
        ExamResultData.Group(27052);
        try
        {
            // An empty exam name must be refused before any date-sheet row is written.
            var site = AddForm(27052).Set("TxtExamName", "").Click("BtnSave");
            Assert.Contains("Please Exam Name!", site.Html);
            Assert.Equal(0, ExamResultData.Count("SELECT COUNT(*) FROM Pelderix_mstDatesheet WHERE ClassID = @id", 27052));
        }
        finally { ExamResultData.CleanUp(27052); }
    }

    [Fact]
    public void NextShowsTheSecondPageOfAFullList()
    {
        // Twelve rows, on days 01 to 12 of March. ToString("00") pads the day, so 3 gives
        // "2026-03-03". No Group is seeded, and CleanUp still removes these rows by ClassID.
        for (int day = 1; day <= 12; day++)
            Site.Sql("INSERT INTO Pelderix_mstDatesheet (FY, BranchID, ClassID, SectionID, ExamName, FromDate) VALUES ('2025-2026', 1, 27053, 27053, @n, @d)",
                ("@n", "P65 Unit Test " + day), ("@d", "2026-03-" + day.ToString("00")));
        try
        {
            var site = Site.SignIn().Get("/Exam/DateSheet.aspx").Set("TxtSearch", "P65 Unit Test").Click("btnSearch");
            // The whole cell is matched, so entries 10, 11 and 12 do not count as entry 1. The
            // test expects entry 1 to be missing from the first page of results.
            Assert.DoesNotContain("<td>P65 Unit Test 1</td>", site.Html);
            site.Click("btnNext");
            Assert.Contains("<td>P65 Unit Test 1</td>", site.Html);
        }
        finally { ExamResultData.CleanUp(27053); }
    }
}

/// <summary>Exam/IndicatorEntry.aspx and Exam/StudentDescriptiveIndicater.aspx: indicator grades of the students.</summary>
public class IndicatorTests
{
    // A teacher of the class-section (id) for the indicator subject id + 2 of an indicator group, two students
    // with roll numbers, two indicators of the subject and a grade band of the exam group.
    static void Given(int id)
    {
        // The grade band B covers 70 to 89.99 percent. The two indicators of subject id + 2 have
        // codes A and B.
        ExamResultData.Group(id);
        Site.Sql("INSERT INTO mstEmployee (ID, BranchID, EmpFullName) VALUES (@id, 1, @n)", ("@id", id), ("@n", "P27 Teacher " + id));
        Site.Sql("INSERT INTO mstExamSubjectGroup (ID, Name, OrderID, SubjectOrIndicator) VALUES (@id, @n, 1, 'Indicator')", ("@id", id), ("@n", "P27 Co-Scholastic " + id));
        Site.Sql("INSERT INTO mstExamSubject (ID, SubjectGroupID, SubjectName, Display, OrderID) VALUES (@id + 2, @id, @n, 'YES', 1)", ("@id", id), ("@n", "P27 Art " + id));
        Site.Sql("INSERT INTO mstExamTeacherSubject (FY, BranchID, EmpID, ClassID, SectionID, SubjectID) VALUES ('2025-2026', 1, @id, @id, @id, @id + 2)", ("@id", id));
        // The two students are admissions id and id + 1, in the seeded class and section, with
        // roll numbers 1 and 2.
        Site.Sql("INSERT INTO tblAdmission (ID, FY, BranchID, AdmissionNo, StudentName, AdmitClassID, AdmitSectionID, RollNo) VALUES (@id, '2025-2026', 1, 'P27-1', 'P27 Asha', @id, @id, 1), (@id + 1, '2025-2026', 1, 'P27-2', 'P27 Ravi', @id, @id, 2)", ("@id", id));
        Site.Sql("INSERT INTO mstExamSubjectIndicators (SubjectID, Code, IndicatorDescription) VALUES (@id + 2, 'A', 'Draws with great care'), (@id + 2, 'B', 'Draws neatly')", ("@id", id));
        Site.Sql("INSERT INTO PELDERIX_mstExamGrade (FY, ExamClassGroupID, Grade, FromPer, ToPer, GradePoints, BranchId) VALUES ('2025-2026', @id, 'B', 70, 89.99, 8, 1)", ("@id", id));
    }

    /// <summary>
    /// The class value is "class-section", here "id-id". Each choice posts back before the next one
    /// is made, ending with the indicator subject id + 2.
    /// </summary>
    static Site OpenEntry(int id) =>
        Site.SignIn().Get("/Exam/IndicatorEntry.aspx").Set("ddlTeacher", id.ToString()).Event("ddlTeacher")
            .Set("ddlClass", id + "-" + id).Event("ddlClass").Set("ddlTerm", id.ToString()).Event("ddlTerm")
            .Set("ddlGroup", id.ToString()).Event("ddlGroup").Set("ddlSubject", (id + 2).ToString()).Event("ddlSubject");

    [Fact]
    public void TypedGradesFetchTheirDescriptionAndAreSaved()
    {
        Given(27061);
        try
        {
            var site = OpenEntry(27061);
            Assert.Contains("P27 Asha", site.Html);
            // Typing a code and firing that box's postback should fill the description box in the
            // same row. The description's name differs only in its last segment.
            string grade = ExamResultData.RowField(site, "GridIndicatorEntry", "txtGrade", "P27 Asha");
            site.Fields[grade] = "A";
            site.Event(grade);
            Assert.Equal("Draws with great care", site.Fields[grade.Replace("$txtGrade", "$txtDescp")]);
            // The second student's code is typed without a postback. The test still expects the
            // save to store code B's description.
            site.Fields[ExamResultData.RowField(site, "GridIndicatorEntry", "txtGrade", "P27 Ravi")] = "B";
            site.Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Equal(1, ExamResultData.Count("SELECT COUNT(*) FROM tblExamIndicatorEntry WHERE AdmissionID = @id AND Term1Grade = 'A' AND Term1IndicatorDesc = 'Draws with great care'", 27061));
            Assert.Equal(1, ExamResultData.Count("SELECT COUNT(*) FROM tblExamIndicatorEntry WHERE AdmissionID = @id + 1 AND Term1Grade = 'B' AND Term1IndicatorDesc = 'Draws neatly'", 27061));
        }
        finally { ExamResultData.CleanUp(27061); }
    }

    [Fact]
    public void ChoosingNoIndicatorClearsTheStudentList()
    {
        Given(27062);
        try
        {
            var site = OpenEntry(27062);
            Assert.Contains("P27 Asha", site.Html);
            // The subject value "0" stands for choosing no indicator. The student grid must then
            // be empty.
            site.Set("ddlSubject", "0").Event("ddlSubject");
            Assert.DoesNotContain("P27 Asha", site.Html);
        }
        finally { ExamResultData.CleanUp(27062); }
    }

    [Fact]
    public void TickedIndicatorsBecomeTheStudentsDescription()
    {
        Given(27063);
        try
        {
            // The subject is id + 2 and the roll-number value id + 1, which is the second
            // student's admission id. The term is set without its own postback.
            var site = Site.SignIn().Get("/Exam/StudentDescriptiveIndicater.aspx")
                .Set("ddlClass", "27063-27063").Event("ddlClass").Set("ddlTerm", "27063")
                .Set("ddlGroup", "27063").Event("ddlGroup").Set("ddlSubject", "27065").Event("ddlSubject")
                .Set("ddlRollNo", "27064").Event("ddlRollNo");
            // The grade band's key is assigned by the database when it is inserted, so its option
            // value is read from the option whose text is B.
            string band = Regex.Match(site.Html, "<option value=\"(\\d+)\">B</option>").Groups[1].Value;
            site.Set("ddlGrade", band).Event("ddlGrade");
            string tick = ExamResultData.RowField(site, "GridIndicatorEntry", "chkIndicator", "Draws neatly");
            site.Fields[tick] = "on";
            // After the checkbox's postback, the tick is set again so that it is still posted by
            // the Save click.
            site.Event(tick);
            site.Fields[tick] = "on";
            site.Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            // LIKE allows text before the ticked indicator, but the description must end with it.
            Assert.Equal(1, ExamResultData.Count("SELECT COUNT(*) FROM tblExamIndicatorEntry WHERE AdmissionID = @id + 1 AND Term1Grade = 'B' AND Term1IndicatorDesc LIKE '%Draws neatly'", 27063));
        }
        finally { ExamResultData.CleanUp(27063); }
    }

    [Fact]
    public void DeleteRemovesTheChosenStudentsIndicatorEntry()
    {
        Given(27066);
        // Seeds a saved indicator entry for the second student, which the delete then has to
        // remove.
        Site.Sql("INSERT INTO tblExamIndicatorEntry (FY, AdmissionID, SubjectID, ClassID, SectionID, Term1Grade, Term1IndicatorDesc) VALUES ('2025-2026', @id + 1, @id + 2, @id, @id, 'B', 'Draws neatly')", ("@id", 27066));
        try
        {
            var site = Site.SignIn().Get("/Exam/StudentDescriptiveIndicater.aspx")
                .Set("ddlClass", "27066-27066").Event("ddlClass").Set("ddlTerm", "27066")
                .Set("ddlGroup", "27066").Event("ddlGroup").Set("ddlSubject", "27068").Event("ddlSubject")
                .Set("ddlRollNo", "27067").Event("ddlRollNo").Click("btnDelete");
            Assert.Contains("Record Deleted Successfully", site.Html);
            // No entry may remain for the second student after the delete.
            Assert.Equal(0, ExamResultData.Count("SELECT COUNT(*) FROM tblExamIndicatorEntry WHERE AdmissionID = @id + 1", 27066));
        }
        finally { ExamResultData.CleanUp(27066); }
    }

    [Fact]
    public void AUserWithoutTheRightCannotSeeTheDescriptivePage()
    {
        // The user has the result module but no right to this page. The signed-in page must show
        // the denial and no page body.
        Site.Sql("INSERT INTO mstUser (ID, EmpID, UserName, Password, UserType, Active) VALUES (27070, 27070, 'p27clerk', 'clerk27', 'User', TRUE)");
        Site.Sql("INSERT INTO mstModulePermission (UserID, Result) VALUES (27070, TRUE)");
        try
        {
            var site = Site.SignIn("p27clerk", "clerk27", "RbResult").Get("/Exam/StudentDescriptiveIndicater.aspx");
            Assert.Contains("Permission Denied...You can't see the Page!", site.Html);
            Assert.DoesNotContain("ContentPlaceHolder1_AllContent", site.Html);
        }
        finally
        {
            // The permission row is deleted before the user it names.
            Site.Sql("DELETE FROM mstModulePermission WHERE UserID = 27070");
            Site.Sql("DELETE FROM mstUser WHERE ID = 27070");
        }
    }
}
