/*
 * Tests five exam setup pages against the database: terms, assessments per exam group and term,
 * attendance grades, subject indicators, and teacher-subject assignment. The masters each page
 * needs are inserted directly under GUID-suffixed names. Dropdown values are looked up by option
 * text through Site.Option. Rows are removed in finally blocks or in the Data class's Dispose,
 * children before parents.
 */
using System;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests;

/// <summary>Unique names and page helpers for the exam term pages' tests.</summary>
static class ExamTermDb
{
    /// <summary>
    /// Appends the first 8 hex digits of a new GUID, e.g. "P029 Term 3f9a1c0b".
    /// </summary>
    public static string Unique(string prefix) => prefix + " " + Guid.NewGuid().ToString("N")[..8];
}

public class TermTests
{
    [Fact]
    public void TermSavesWithItsSettingsAndShowsInTheList()
    {
        string term = ExamTermDb.Unique("P029 Term");
        try
        {
            // Field names differ from the columns they fill: ddlPerDecimal is checked against
            // PercentageRound, ddlpaiduptomonth against FeePaiduptoMonth and txtAlert against
            // AlertMessage.
            var site = Site.SignIn().Get("/Exam/Term.aspx").Click("btnADD")
                .Set("txtName", term).Set("ddlRoundMark", "YES").Set("ddlPerDecimal", "1").Set("ddlDecimalPoint", "2").Set("ddlpaiduptomonth", "6").Set("txtAlert", "Pay the fees")
                .Click("btnSaveTerm");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Contains(term, site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstExamTerm WHERE TermName = @t AND Round = 'YES' AND PercentageRound = '1' AND FeePaiduptoMonth = 6 AND AlertMessage = 'Pay the fees' AND DecimalPoint = '2'", ("@t", term)));
        }
        finally
        {
            Site.Sql("DELETE FROM mstExamTerm WHERE TermName = @t", ("@t", term));
        }
    }

    [Fact]
    public void TermNameThatExistsIsNotSavedAgain()
    {
        string term = ExamTermDb.Unique("P029 Term");
        // The term exists before the page tries to save the same name, so the save must be refused
        // and the count must stay at one.
        Site.Sql("INSERT INTO mstExamTerm (TermName, OrderID) VALUES (@t, 90)", ("@t", term));
        try
        {
            var site = Site.SignIn().Get("/Exam/Term.aspx").Click("btnADD").Set("txtName", term).Click("btnSaveTerm");
            Assert.Contains("Record Not Saved !!", site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstExamTerm WHERE TermName = @t", ("@t", term)));
        }
        finally
        {
            Site.Sql("DELETE FROM mstExamTerm WHERE TermName = @t", ("@t", term));
        }
    }

    [Fact]
    public void TermEditedUnderANewNameIsRenamed()
    {
        string term = ExamTermDb.Unique("P029 Term"), renamed = term + " R";
        try
        {
            var site = Site.SignIn().Get("/Exam/Term.aspx").Click("btnADD").Set("txtName", term).Click("btnSaveTerm");
            // The term is first saved through the page. It is then opened with its grid row's edit
            // link and saved under the new name, which should update the row rather than insert
            // one.
            site.Event(Site.RowLink(site.Html, term, "lnkEdit")).Set("txtName", renamed).Click("btnSaveTerm");
            Assert.Contains("Record Updated Successfully", site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstExamTerm WHERE TermName = @t", ("@t", renamed)));
        }
        finally
        {
            Site.Sql("DELETE FROM mstExamTerm WHERE TermName IN (@t, @r)", ("@t", term), ("@r", renamed));
        }
    }

    [Fact]
    public void TermAddedAfterAnEditIsSavedAsANewTerm()
    {
        string first = ExamTermDb.Unique("P029 Term"), second = ExamTermDb.Unique("P029 Term");
        try
        {
            var site = Site.SignIn().Get("/Exam/Term.aspx").Click("btnADD").Set("txtName", first).Click("btnSaveTerm");
            // After the first term is opened for edit, clicking Add must leave edit mode so the
            // next save inserts the second term. Both names should then exist once, and the first
            // should not be renamed.
            site.Event(Site.RowLink(site.Html, first, "lnkEdit")).Click("btnADD").Set("txtName", second).Click("btnSaveTerm");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstExamTerm WHERE TermName = @t", ("@t", first)));
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstExamTerm WHERE TermName = @t", ("@t", second)));
        }
        finally
        {
            Site.Sql("DELETE FROM mstExamTerm WHERE TermName IN (@t, @s)", ("@t", first), ("@s", second));
        }
    }
}

public class AssesmentTests
{
    [Fact]
    public void AssesmentSavesForTheGroupsTermAndShowsInTheList()
    {
        string group = ExamTermDb.Unique("P029 Group"), term = ExamTermDb.Unique("P029 Term"), report = ExamTermDb.Unique("Formative");
        // The group and term the assessment belongs to are inserted directly. The group row uses
        // table name ExamClassGroup, branch 1 and year 2025-2026.
        Site.Sql("INSERT INTO mstExamGroup (TableName, BranchID, ShortName, FullName, FY) VALUES ('ExamClassGroup', 1, 'P029', @g, '2025-2026')", ("@g", group));
        Site.Sql("INSERT INTO mstExamTerm (TermName, OrderID) VALUES (@t, 90)", ("@t", term));
        try
        {
            var site = Site.SignIn().Get("/Exam/Assesment.aspx").Click("btnADD");
            // Each dropdown is set from its option text and posted back before the next is set:
            // first the group, then the term, then the assessment fields.
            site.Set("ddlCla", Site.Option(site.Html, "ddlCla", group)).Event("ddlCla");
            site.Set("ddlTerm", Site.Option(site.Html, "ddlTerm", term)).Event("ddlTerm");
            site.Set("ddlassesment", "FA2").Set("txtReportName", report).Set("txtPassPercent", "33").Set("txtOrder", "2").Set("txtAnnualWtg", "10")
                .Click("BtnAddAssesment");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Contains(report, site.Html);
            // The joins confirm that the saved assessment points at this group and term, with name
            // FA2, the report name and a subject pass mark of 33 percent.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstExamAssesment a JOIN mstExamGroup g ON g.ID = a.ExamClassGroupID JOIN mstExamTerm t ON t.ID = a.TermID WHERE g.FullName = @g AND t.TermName = @t AND a.AssesmentName = 'FA2' AND a.ReportName = @r AND a.SubjectPassingPercent = 33 AND a.FY = '2025-2026'",
                ("@g", group), ("@t", term), ("@r", report)));
        }
        finally
        {
            // Assessments are deleted through their group, before the group and the term.
            Site.Sql("DELETE a FROM mstExamAssesment a JOIN mstExamGroup g ON g.ID = a.ExamClassGroupID WHERE g.FullName = @g", ("@g", group));
            Site.Sql("DELETE FROM mstExamGroup WHERE FullName = @g", ("@g", group));
            Site.Sql("DELETE FROM mstExamTerm WHERE TermName = @t", ("@t", term));
        }
    }

    [Fact]
    public void GoingToABlankPageNumberIsRefused()
    {
        // On this page the grid's go button is btnGrdGO. The check matches the tail of the refusal
        // message.
        var site = Site.SignIn().Get("/Exam/Assesment.aspx").Set("txtPageNo", "").Click("btnGrdGO");
        Assert.Contains("go by Zero(0) or blank text.", site.Html);
    }
}

public class AttGradingTests
{
    [Fact]
    public void AttendanceGradeSavesForTheYearAndShowsInTheList()
    {
        // A grade is "G" plus 6 hex digits, 7 characters in all, e.g. "G3f9a1c".
        string grade = "G" + Guid.NewGuid().ToString("N")[..6];
        try
        {
            var site = Site.SignIn().Get("/Exam/AttGrading.aspx").Click("btnADD")
                .Set("txtFrom", "90").Set("txtTo", "100").Set("txtGrade", grade).Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Contains(grade, site.Html);
            // The grade should be saved for year 2025-2026 with the range 90 to 100.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstExamAttGrade WHERE Grade = @g AND FY = '2025-2026' AND FromPer = 90 AND ToPer = 100", ("@g", grade)));
        }
        finally
        {
            Site.Sql("DELETE FROM mstExamAttGrade WHERE Grade = @g", ("@g", grade));
        }
    }

    [Fact]
    public void FromPercentNotBelowToPercentIsRefused()
    {
        string grade = "G" + Guid.NewGuid().ToString("N")[..6];
        try
        {
            // A From of 80 above a To of 70 must be refused with the page's message, and no row
            // may be written.
            var site = Site.SignIn().Get("/Exam/AttGrading.aspx").Click("btnADD")
                .Set("txtFrom", "80").Set("txtTo", "70").Set("txtGrade", grade).Click("btnSave");
            Assert.Contains("To Percent must be greater than For Percent", site.Html);
            Assert.Equal(0, Site.Count("SELECT COUNT(*) FROM mstExamAttGrade WHERE Grade = @g", ("@g", grade)));
        }
        finally
        {
            Site.Sql("DELETE FROM mstExamAttGrade WHERE Grade = @g", ("@g", grade));
        }
    }
}

public class SubjectIndicatorTests
{
    /// <summary>
    /// Inserts an indicator-type subject group, then a subject under it, finding the group by its
    /// name.
    /// </summary>
    static void Setup(string group, string subject)
    {
        Site.Sql("INSERT INTO mstExamSubjectGroup (Name, OrderID, SubjectOrIndicator) VALUES (@g, 90, 'Indicator')", ("@g", group));
        Site.Sql("INSERT INTO mstExamSubject (SubjectGroupID, SubjectName, Display, OrderID) SELECT ID, @s, 'YES', 1 FROM mstExamSubjectGroup WHERE Name = @g", ("@s", subject), ("@g", group));
    }

    static void Cleanup(string group, string subject)
    {
        // Indicators are deleted first, found through their subject, then the subject, then the
        // group.
        Site.Sql("DELETE i FROM mstExamSubjectIndicators i JOIN mstExamSubject s ON s.ID = i.SubjectID WHERE s.SubjectName = @s", ("@s", subject));
        Site.Sql("DELETE FROM mstExamSubject WHERE SubjectName = @s", ("@s", subject));
        Site.Sql("DELETE FROM mstExamSubjectGroup WHERE Name = @g", ("@g", group));
    }

    [Fact]
    public void IndicatorSavesForTheGroupsSubjectAndShowsInTheList()
    {
        string group = ExamTermDb.Unique("P029 IGroup"), subject = ExamTermDb.Unique("P029 ISubject"), text = ExamTermDb.Unique("Reads fluently");
        Setup(group, subject);
        try
        {
            var site = Site.SignIn().Get("/Exam/SubjectIndicator.aspx").Click("btnADD");
            // Choosing the group posts back before the subject is picked by its option text.
            site.Set("ddlindgroup", Site.Option(site.Html, "ddlindgroup", group)).Event("ddlindgroup");
            site.Set("ddlSubject", Site.Option(site.Html, "ddlSubject", subject)).Set("txtIndicatorCode", "A+").Set("txtIndicatorDesc", text).Set("txtWeightage", "5")
                .Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Contains(text, site.Html);
            // Besides the code, text and weightage, the indicator's group must equal its subject's
            // group.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstExamSubjectIndicators i JOIN mstExamSubject s ON s.ID = i.SubjectID WHERE s.SubjectName = @s AND i.SubjectGroupID = s.SubjectGroupID AND i.Code = 'A+' AND i.IndicatorDescription = @d AND i.Weightage = 5 AND i.FY = '2025-2026'",
                ("@s", subject), ("@d", text)));
        }
        finally
        {
            Cleanup(group, subject);
        }
    }

    [Fact]
    public void IndicatorWithoutASubjectIsNotSaved()
    {
        string group = ExamTermDb.Unique("P029 IGroup"), subject = ExamTermDb.Unique("P029 ISubject"), text = ExamTermDb.Unique("No subject");
        Setup(group, subject);
        try
        {
            var site = Site.SignIn().Get("/Exam/SubjectIndicator.aspx").Click("btnADD");
            site.Set("ddlindgroup", Site.Option(site.Html, "ddlindgroup", group)).Event("ddlindgroup");
            // Subject 0 is posted with the group chosen. The page must refuse it and store nothing
            // under the description.
            site.Set("ddlSubject", "0").Set("txtIndicatorDesc", text).Set("txtWeightage", "0").Click("btnSave");
            Assert.Contains("Record Not Saved !!", site.Html);
            Assert.Equal(0, Site.Count("SELECT COUNT(*) FROM mstExamSubjectIndicators WHERE IndicatorDescription = @d", ("@d", text)));
        }
        finally
        {
            Cleanup(group, subject);
        }
    }
}

public class TeacherTeachingTests
{
    /// <summary>
    /// For each test, creates a teacher, class, section, subject and exam group on branch 1. It
    /// then links the group to the class and section, and the subject to the group, for 2025-2026.
    /// Dispose removes all of it.
    /// </summary>
    sealed class Data : IDisposable
    {
        public readonly string Teacher = ExamTermDb.Unique("P029 Teacher"), Class = ExamTermDb.Unique("P029 Class"),
            Section = ExamTermDb.Unique("P029 Sec"), Subject = ExamTermDb.Unique("P029 Subject"), Group = ExamTermDb.Unique("P029 Group");

        public Data()
        {
            Site.Sql("INSERT INTO mstEmployee (BranchID, EmpFullName) VALUES (1, @e)", ("@e", Teacher));
            Site.Sql("INSERT INTO mstClass (BranchID, Class, OrderID) VALUES (1, @c, 90)", ("@c", Class));
            Site.Sql("INSERT INTO mstMasters (TableName, ShortName, FullName) VALUES ('Section', 'P029', @s)", ("@s", Section));
            Site.Sql("INSERT INTO mstExamSubject (SubjectName, Display, OrderID) VALUES (@s, 'YES', 1)", ("@s", Subject));
            Site.Sql("INSERT INTO mstExamGroup (TableName, BranchID, ShortName, FullName, FY) VALUES ('ExamClassGroup', 1, 'P029', @g, '2025-2026')", ("@g", Group));
            // The cross join, filtered by the three unique names, yields one row that links this
            // group, class and section.
            Site.Sql("INSERT INTO mstExamClassGroup (FY, BranchID, ExamGroupID, ClassID, SectionID) SELECT '2025-2026', 1, g.ID, c.ID, s.ID FROM mstExamGroup g, mstClass c, mstMasters s WHERE g.FullName = @g AND c.Class = @c AND s.FullName = @s",
                ("@g", Group), ("@c", Class), ("@s", Section));
            // The class-subject row stores the exam group's ID in its ExamClassGroupID column.
            Site.Sql("INSERT INTO mstExamClassSubject (FY, ExamClassGroupID, SubjectID) SELECT '2025-2026', g.ID, s.ID FROM mstExamGroup g, mstExamSubject s WHERE g.FullName = @g AND s.SubjectName = @s",
                ("@g", Group), ("@s", Subject));
        }

        public void Dispose()
        {
            // Removal runs in reverse: teacher subjects, class subjects and class groups first,
            // then the masters they refer to.
            Site.Sql("DELETE ts FROM mstExamTeacherSubject ts JOIN mstEmployee e ON e.ID = ts.EmpID WHERE e.EmpFullName = @e", ("@e", Teacher));
            Site.Sql("DELETE cs FROM mstExamClassSubject cs JOIN mstExamGroup g ON g.ID = cs.ExamClassGroupID WHERE g.FullName = @g", ("@g", Group));
            Site.Sql("DELETE cg FROM mstExamClassGroup cg JOIN mstExamGroup g ON g.ID = cg.ExamGroupID WHERE g.FullName = @g", ("@g", Group));
            Site.Sql("DELETE FROM mstExamGroup WHERE FullName = @g", ("@g", Group));
            Site.Sql("DELETE FROM mstExamSubject WHERE SubjectName = @s", ("@s", Subject));
            Site.Sql("DELETE FROM mstMasters WHERE FullName = @s", ("@s", Section));
            Site.Sql("DELETE FROM mstClass WHERE Class = @c", ("@c", Class));
            Site.Sql("DELETE FROM mstEmployee WHERE EmpFullName = @e", ("@e", Teacher));
        }
    }

    [Fact]
    public void TeacherGetsTheTickedSubjectsOfTheTickedClasses()
    {
        // The using declaration disposes the data when the test ends, whether it passes or fails.
        using var data = new Data();
        var site = Site.SignIn().Get("/Exam/TeacherTeaching_Clg.aspx?Page=Result");
        site.Set("ddlTeacher", Site.Option(site.Html, "ddlTeacher", data.Teacher)).Event("ddlTeacher");
        // Site.FieldInRow gives the class checkbox in the grid row showing the class. Ticking it
        // and pressing Go brings up the subject checkboxes used next.
        site.Set(Site.FieldInRow(site.Html, "chkChildClass", data.Class, "chkChildClass"), "on").Click("btnGO");
        // The class box is ticked again along with the subject box, so both are posted with Add.
        site.Set(Site.FieldInRow(site.Html, "chkChildClass", data.Class, "chkChildClass"), "on")
            .Set(Site.FieldInRow(site.Html, "chkChildSubject", data.Subject, "chkChildSubject"), "on").Click("btnAdd");
        Assert.Contains("Record Saved Successfully", site.Html);
        // The page should show Records:1, and there should be one row in mstExamTeacherSubject for
        // this teacher, class and subject.
        Assert.Contains("Records:1", site.Html);
        Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstExamTeacherSubject ts JOIN mstEmployee e ON e.ID = ts.EmpID JOIN mstClass c ON c.ID = ts.ClassID JOIN mstExamSubject s ON s.ID = ts.SubjectID WHERE e.EmpFullName = @e AND c.Class = @c AND s.SubjectName = @s AND ts.FY = '2025-2026'",
            ("@e", data.Teacher), ("@c", data.Class), ("@s", data.Subject)));
    }

    [Fact]
    public void AddWithNoClassTickedIsRefused()
    {
        using var data = new Data();
        var site = Site.SignIn().Get("/Exam/TeacherTeaching_Clg.aspx?Page=Result");
        site.Set("ddlTeacher", Site.Option(site.Html, "ddlTeacher", data.Teacher)).Event("ddlTeacher");
        site.Set(Site.FieldInRow(site.Html, "chkChildClass", data.Class, "chkChildClass"), "on").Click("btnGO");
        // An unticked checkbox posts nothing, so removing every class box from the posted fields
        // sends Add with no class ticked. ToList copies the keys first, so the loop does not
        // change the collection it walks.
        foreach (var box in site.Fields.Keys.Where(k => k.EndsWith("chkChildClass")).ToList()) site.Fields.Remove(box);
        site.Click("btnAdd");
        Assert.Contains("Atleast one Class must be selected", site.Html);
        // The Add is refused, and the teacher has no subject rows.
        Assert.Equal(0, Site.Count("SELECT COUNT(*) FROM mstExamTeacherSubject ts JOIN mstEmployee e ON e.ID = ts.EmpID WHERE e.EmpFullName = @e", ("@e", data.Teacher)));
    }
}
