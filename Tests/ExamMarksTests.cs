/*
 * Tests the exam pages: marking codes, subject groups, exam units, marks entry, class-wise result
 * publishing and class incharge. Each test posts through Site and then counts database rows.
 * ExamMarksDb holds the FY text the rows carry and makes a fresh branch-1 class with a section.
 * MarksEntryTests.Plan builds the longer chain marks entry needs, from exam group through plan to
 * an admitted student. Each test deletes what it added in finally, rows that name others before
 * the rows they name. Pickers are set in the order the page fills them, with Event after each list
 * whose choice fills the next.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests;

/// <summary>Test data and database reads of the exam marks pages' tests.</summary>
static class ExamMarksDb
{
    /// <summary>
    /// Rows made here and the counts that check the pages' writes all use this one value,
    /// "2025-2026". The pages' own rows must carry the same text for those counts to find them.
    /// </summary>
    public const string FY = "2025-2026";

    /// <summary>
    /// Appends a space and the first eight lower-case hex digits of a new GUID. For example, "P045
    /// Sec" becomes "P045 Sec " plus eight such digits, and tests find these names again in the
    /// page html.
    /// </summary>
    public static string Unique(string prefix) => prefix + " " + Guid.NewGuid().ToString("N")[..8];

    /// <summary>A class of branch 1 and a section of the masters, for the class-section pages.</summary>
    public static (long cls, long sec, string className, string section) ClassSection()
    {
        string className = Unique("P045 Class"), section = Unique("P045 Sec");
        long cls = Site.Insert("INSERT INTO mstClass (BranchID, Class, OrderID) VALUES (1, @c, 1)", ("@c", className));
        long sec = Site.Insert("INSERT INTO mstMasters (TableName, ShortName, FullName) VALUES ('Section', 'P045', @s)", ("@s", section));
        // The class and section names are returned too, since FieldInRow finds the row of this
        // class-section by them.
        return (cls, sec, className, section);
    }

    /// <summary>
    /// Deletes the class, then the section. Publish and incharge rows that name either must be
    /// deleted first.
    /// </summary>
    public static void DropClassSection(long cls, long sec)
    {
        Site.Sql("DELETE FROM mstClass WHERE ID = @c", ("@c", cls));
        Site.Sql("DELETE FROM mstMasters WHERE ID = @s", ("@s", sec));
    }
}

public class ExamShowDisplayTests
{
    [Fact]
    public void MarkingCodeSavesWithItsMaxMarksChoice()
    {
        // The code is "Q" plus six upper-case hex digits, seven characters in all, and it is also
        // the key the cleanup deletes by.
        string code = "Q" + Guid.NewGuid().ToString("N")[..6].ToUpper(), name = ExamMarksDb.Unique("P045 Marking");
        try
        {
            // btnADD opens the entry form. ddlMaxMarksInclude is set to "No", so the count can
            // check that this choice was saved, not just the row.
            var site = Site.SignIn().Get("/Exam/ExamShowDisplay.aspx").Click("btnADD")
                .Set("txtCode", code).Set("txtName", name).Set("ddlMaxMarksInclude", "No").Click("BtnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstExamABMLNA WHERE Code = @c AND Name = @n AND MaxMarksInclude = 'No'",
                ("@c", code), ("@n", name)));
        }
        finally
        {
            Site.Sql("DELETE FROM mstExamABMLNA WHERE Code = @c", ("@c", code));
        }
    }

    [Fact]
    public void GoingToABlankPageIsRefused()
    {
        // Clearing the page number and pressing go must give the refusal text.
        var site = Site.SignIn().Get("/Exam/ExamShowDisplay.aspx").Set("txtPageNo", "").Click("btnGrdGO");
        Assert.Contains("Can't go by Zero(0) or blank text.", site.Html);
    }
}

public class SubjectGroupTests
{
    [Fact]
    public void GroupSavesAndShowsInTheSearch()
    {
        string name = ExamMarksDb.Unique("P045 Group");
        try
        {
            // The same name is typed in the search box and the group box. Order 7 and type Subject
            // are checked in the count below, with the name.
            var site = Site.SignIn().Get("/Exam/SubjectGroup.aspx").Click("btnADD")
                .Set("txtSearchSubGroupName", name).Set("txtGroups", name).Set("txtOrders", "7").Set("ddlType", "Subject")
                .Click("btnSaveGroup");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Contains(name, site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstExamSubjectGroup WHERE Name = @n AND OrderID = 7 AND SubjectOrIndicator = 'Subject'",
                ("@n", name)));
        }
        finally
        {
            Site.Sql("DELETE FROM mstExamSubjectGroup WHERE Name = @n", ("@n", name));
        }
    }

    [Fact]
    public void GoingToPageZeroIsRefused()
    {
        // Page number 0 gets the same refusal as a blank one.
        var site = Site.SignIn().Get("/Exam/SubjectGroup.aspx").Set("txtPageNo", "0").Click("btnGrdGO");
        Assert.Contains("Can't go by Zero(0) or blank text.", site.Html);
    }
}

public class ExamUnitTests
{
    [Fact]
    public void UnitSavesForTheGroupTermAndAssessment()
    {
        string group = ExamMarksDb.Unique("P045 Group"), term = ExamMarksDb.Unique("P045 Term"), report = ExamMarksDb.Unique("P045 Unit");
        // The group and term are made first because the assessment row stores both ids.
        long groupId = Site.Insert("INSERT INTO mstExamGroup (TableName, BranchID, ShortName, FullName, FY) VALUES ('ExamClassGroup', 1, 'P045', @g, @fy)",
            ("@g", group), ("@fy", ExamMarksDb.FY));
        long termId = Site.Insert("INSERT INTO mstExamTerm (TermName, OrderID) VALUES (@t, 99)", ("@t", term));
        // The assessment's ReportName must reappear as the unit name once the assessment is picked
        // on the add form.
        long assessId = Site.Insert("INSERT INTO mstExamAssesment (FY, ExamClassGroupID, TermID, AssesmentName, ReportName, OrderID) VALUES (@fy, @g, @t, 'FA1', @r, 1)",
            ("@fy", ExamMarksDb.FY), ("@g", groupId), ("@t", termId), ("@r", report));
        // A second group of the same FY, with no units, is the target of the copy the clerk is
        // refused.
        long group2 = Site.Insert("INSERT INTO mstExamGroup (TableName, BranchID, ShortName, FullName, FY) VALUES ('ExamClassGroup', 1, 'P045', @g, @fy)",
            ("@g", ExamMarksDb.Unique("P045 Group")), ("@fy", ExamMarksDb.FY));
        // The clerk, id 45045, has role 45045 and the Result module. The role gets UVIEW on each
        // menu named 'Unit', one row per matching menu.
        Site.Sql("INSERT INTO mstUser (ID, EmpID, UserName, Password, UserType, RoleID, Active) VALUES (45045, 45045, 'p045clerk', 'p045pw', 'User', 45045, TRUE)");
        Site.Sql("INSERT INTO mstModulePermission (UserID, Result) VALUES (45045, TRUE)");
        Site.Sql("INSERT INTO mstRolePermission (RoleID, MenuID, UVIEW) SELECT 45045, ID, TRUE FROM mstMenu WHERE MenuName = 'Unit'");
        try
        {
            // The admin picks branch 1, then the group, term and assessment, and each Event posts
            // that choice before the next list is set.
            var site = Site.SignIn().Get("/Unit.aspx").Click("btnADD")
                .Set("ddlBranch", "1").Set("ddlExamClassGroupID", groupId.ToString()).Event("ddlExamClassGroupID")
                .Set("ddlTerm", termId.ToString()).Event("ddlTerm")
                .Set("ddlAssesment", assessId.ToString()).Event("ddlAssesment");
            // The unit box's posted key carries the page's naming-container prefix, so it is found
            // by its "$txtUnit" ending. Its value must equal the assessment's ReportName.
            Assert.Equal(report, site.Fields.First(f => f.Key.EndsWith("$txtUnit")).Value);
            // The publish date typed as 15/03/2026 is read day first and stored as 2026-03-15.
            // Round place 1 and month 6 land in RoundPlace and FeePaidUpToMonth.
            site.Set("ddlAddTotal", "Y").Set("ddlRoundMark", "Yes").Set("ddlRoundPlace", "1").Set("txtOrder", "3")
                .Set("ddlfeepaiduptomonth", "6").Set("txtpubDate", "15/03/2026").Click("btnSaveUnit");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Equal(1, Site.Count(
                "SELECT COUNT(*) FROM mstExamUnit WHERE FY = @fy AND ExamClassGroupID = @g AND TermID = @t AND AssesmentID = @a AND UnitName = @u " +
                "AND OrderID = 3 AND RoundPlace = 1 AND FeePaidUpToMonth = 6 AND PublishDate = '2026-03-15'",
                ("@fy", ExamMarksDb.FY), ("@g", groupId), ("@t", termId), ("@a", assessId), ("@u", report)));

            // A page number typed earlier gives way to the search's first page.
            site.Set("txtPageNo", "2").Set("txtSearchUnitName", report).Click("btnSearch");
            // The unit name must appear as a whole element text, between > and <.
            Assert.Contains(">" + report + "<", site.Html);

            // A user who may only view the page cannot copy the group's units to another group.
            site = Site.SignIn("p045clerk", "p045pw", "RbResult").Get("/Unit.aspx")
                .Set("ddlexamgroup", groupId.ToString()).Set("ddlexamgroupCopy", group2.ToString()).Click("btnExamGroupCopy");
            // Besides the refusal text, the count below shows that no unit reached the second
            // group.
            Assert.Contains("Permission Denied...", site.Html);
            Assert.Equal(0, Site.Count("SELECT COUNT(*) FROM mstExamUnit WHERE ExamClassGroupID = @g", ("@g", group2)));
        }
        finally
        {
            // Permissions go first, then the user. Units of both groups go before the groups, and
            // the assessment before the term and group it names.
            Site.Sql("DELETE FROM mstRolePermission WHERE RoleID = 45045");
            Site.Sql("DELETE FROM mstModulePermission WHERE UserID = 45045");
            Site.Sql("DELETE FROM mstUser WHERE ID = 45045");
            Site.Sql("DELETE FROM mstExamUnit WHERE ExamClassGroupID IN (@g, @g2)", ("@g", groupId), ("@g2", group2));
            Site.Sql("DELETE FROM mstExamGroup WHERE ID = @g", ("@g", group2));
            Site.Sql("DELETE FROM mstExamAssesment WHERE ID = @a", ("@a", assessId));
            Site.Sql("DELETE FROM mstExamTerm WHERE ID = @t", ("@t", termId));
            Site.Sql("DELETE FROM mstExamGroup WHERE ID = @g", ("@g", groupId));
        }
    }

    [Fact]
    public void GoingToABlankPageIsRefused()
    {
        // A blank page number on the unit page meets the same refusal.
        var site = Site.SignIn().Get("/Unit.aspx").Set("txtPageNo", "").Click("btnGrdGO");
        Assert.Contains("Can't go by Zero(0) or blank text.", site.Html);
    }
}

public class MarksEntryTests
{
    /// <summary>A student of a new class-section in a new exam group with one unit and one planned subject, and a
    /// teacher of the branch (the teacher list, and the class list after it, are filled only when the branch has staff).</summary>
    static (long cls, long sec, long group, long unit, long subject, long student, long teacher) Plan(decimal theoryMax, decimal practicalMax)
    {
        // Only the class and section ids are kept, because the names are not needed for marks
        // entry.
        var (cls, sec, _, _) = ExamMarksDb.ClassSection();
        long teacher = Site.Insert("INSERT INTO mstEmployee (BranchID, EmpFullName) VALUES (1, @e)", ("@e", ExamMarksDb.Unique("P045 Teacher")));
        long group = Site.Insert("INSERT INTO mstExamGroup (TableName, BranchID, ShortName, FullName, FY) VALUES ('ExamClassGroup', 1, 'P045', @g, @fy)",
            ("@g", ExamMarksDb.Unique("P045 Group")), ("@fy", ExamMarksDb.FY));
        // Puts the new class-section into the new exam group for the FY, branch 1.
        Site.Sql("INSERT INTO mstExamClassGroup (FY, FYID, BranchID, ExamGroupID, ClassID, SectionID) VALUES (@fy, 1, 1, @g, @c, @s)",
            ("@fy", ExamMarksDb.FY), ("@g", group), ("@c", cls), ("@s", sec));
        long unit = Site.Insert("INSERT INTO mstExamUnit (FY, FYID, ExamClassGroupID, UnitName, OrderID) VALUES (@fy, 1, @g, @u, 1)",
            ("@fy", ExamMarksDb.FY), ("@g", group), ("@u", ExamMarksDb.Unique("P045 Unit")));
        long subject = Site.Insert("INSERT INTO mstExamSubject (SubjectName, Display, OrderID) VALUES (@n, 'YES', 1)", ("@n", ExamMarksDb.Unique("P045 Subject")));
        // The plan takes the given maxima as CTheoryMaxMarks and CPracticalMaxMarks, with enter
        // mode 'M'. Plan(0, 0) leaves the subject with no planned marks.
        Site.Sql("INSERT INTO mstExamPlan (FY, FYID, ExamClassGroupID, UnitID, SubjectID, EnterMode, CTheoryMaxMarks, CPracticalMaxMarks) VALUES (@fy, 1, @g, @u, @s, 'M', @t, @p)",
            ("@fy", ExamMarksDb.FY), ("@g", group), ("@u", unit), ("@s", subject), ("@t", theoryMax), ("@p", practicalMax));
        // The student is admitted to the new class-section with roll number 1, so this is the only
        // student of that class-section.
        long student = Site.Insert("INSERT INTO tblAdmission (FY, BranchID, AdmissionNo, StudentName, AdmitClassID, AdmitSectionID, RollNo) VALUES (@fy, 1, 'P045', @n, @c, @s, 1)",
            ("@fy", ExamMarksDb.FY), ("@n", ExamMarksDb.Unique("P045 Student")), ("@c", cls), ("@s", sec));
        return (cls, sec, group, unit, subject, student, teacher);
    }

    /// <summary>
    /// Deletes rows before the rows they name: marks before the admission, the plan before its
    /// subject and unit, the class-group link before the group, and the class-section last.
    /// </summary>
    static void Drop((long cls, long sec, long group, long unit, long subject, long student, long teacher) p)
    {
        Site.Sql("DELETE FROM mstEmployee WHERE ID = @e", ("@e", p.teacher));
        Site.Sql("DELETE FROM tblExamMarksEntry WHERE AdmissionID = @a", ("@a", p.student));
        Site.Sql("DELETE FROM tblAdmission WHERE ID = @a", ("@a", p.student));
        Site.Sql("DELETE FROM mstExamPlan WHERE ExamClassGroupID = @g", ("@g", p.group));
        Site.Sql("DELETE FROM mstExamSubject WHERE ID = @s", ("@s", p.subject));
        Site.Sql("DELETE FROM mstExamUnit WHERE ID = @u", ("@u", p.unit));
        Site.Sql("DELETE FROM mstExamClassGroup WHERE ExamGroupID = @g", ("@g", p.group));
        Site.Sql("DELETE FROM mstExamGroup WHERE ID = @g", ("@g", p.group));
        ExamMarksDb.DropClassSection(p.cls, p.sec);
    }

    /// <summary>Signs in and picks the class-section, unit and subject of the plan.</summary>
    static Site Open((long cls, long sec, long group, long unit, long subject, long student, long teacher) p) =>
        Site.SignIn().Get("/Exam/MarksEntry.aspx")
            .Set("ddlTeacher", "0").Set("ddlClass", p.cls + "-" + p.sec).Event("ddlClass")
            .Set("ddlClassGroup", p.group.ToString()).Set("ddlUnit", p.unit.ToString()).Event("ddlUnit")
            .Set("ddlSubject", p.subject.ToString()).Event("ddlSubject");

    [Fact]
    public void MarksOfTheStudentSave()
    {
        // Theory up to 80 and practical up to 20. The theory maximum must show as an element's
        // whole text.
        var p = Plan(80, 20);
        try
        {
            var site = Open(p);
            Assert.Contains(">80<", site.Html);
            // lblThMarks and lblPrMarks are the student's posted mark boxes, and 67 and 15 lie
            // within the 80 and 20 maxima.
            site.Set("lblThMarks", "67").Set("lblPrMarks", "15").Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            // Marks are matched as the text '67' and '15' in TMarks and PMarks.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM tblExamMarksEntry WHERE FY = @fy AND AdmissionID = @a AND SubjectID = @s AND UnitID = @u AND TMarks = '67' AND PMarks = '15'",
                ("@fy", ExamMarksDb.FY), ("@a", p.student), ("@s", p.subject), ("@u", p.unit)));
        }
        finally
        {
            Drop(p);
        }
    }

    [Fact]
    public void SubjectWithoutPlannedMarksAsksForThePlan()
    {
        // Both maxima are zero, so the subject has no planned marks.
        var p = Plan(0, 0);
        try
        {
            var site = Open(p);
            Assert.Contains("Please make exam plan first..!", site.Html);
            // The save button, whose name ends in $btnSave, must carry the disabled attribute
            // after its name, so marks cannot be posted.
            Assert.Matches("<input[^>]*name=\"[^\"]*\\$btnSave\"[^>]*disabled", site.Html);
        }
        finally
        {
            Drop(p);
        }
    }
}

public class ResultPublishClassWiseTests
{
    [Fact]
    public void CheckedClassIsPublishedForTheTerm()
    {
        // The names are kept because FieldInRow finds this class-section's row by class name and
        // section.
        var (cls, sec, className, section) = ExamMarksDb.ClassSection();
        long termId = Site.Insert("INSERT INTO mstExamTerm (TermName, OrderID) VALUES (@t, 99)", ("@t", ExamMarksDb.Unique("P045 Term")));
        try
        {
            // Branch 1 and the term are set, then ddlterm posts back to list the class-sections
            // with their check boxes.
            var site = Site.SignIn().Get("/Exam/ResultPublishClassWise.aspx").Set("ddlBranch", "1").Set("ddlterm", termId.ToString()).Event("ddlterm");
            // An HTML form posts a checked box with the value "on", so setting that value marks
            // the class-section as checked.
            site.Set(Site.FieldInRow(site.Html, "ChkChild", className, section), "on").Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstExamPublishDate WHERE FY = @fy AND BranchID = 1 AND TermID = @t AND ClassID = @c AND SectionID = @s",
                ("@fy", ExamMarksDb.FY), ("@t", termId), ("@c", cls), ("@s", sec)));
        }
        finally
        {
            Site.Sql("DELETE FROM mstExamPublishDate WHERE TermID = @t", ("@t", termId));
            Site.Sql("DELETE FROM mstExamTerm WHERE ID = @t", ("@t", termId));
            ExamMarksDb.DropClassSection(cls, sec);
        }
    }

    [Fact]
    public void SavingForOneBranchKeepsAnotherBranchsPublish()
    {
        var (cls, sec, className, section) = ExamMarksDb.ClassSection();
        long termId = Site.Insert("INSERT INTO mstExamTerm (TermName, OrderID) VALUES (@t, 99)", ("@t", ExamMarksDb.Unique("P045 Term")));
        // Adds a branch-2 publish row for the same term. Its ClassID is shifted away from the
        // test's class, so it matches no class-section of branch 1, and saving branch 1 must leave
        // it.
        Site.Sql("INSERT INTO mstExamPublishDate (FY, BranchID, TermID, ClassID, SectionID) VALUES (@fy, 2, @t, @c, @s)",
            ("@fy", ExamMarksDb.FY), ("@t", termId), ("@c", cls + 1000000), ("@s", sec));
        try
        {
            var site = Site.SignIn().Get("/Exam/ResultPublishClassWise.aspx").Set("ddlBranch", "1").Set("ddlterm", termId.ToString()).Event("ddlterm");
            site.Set(Site.FieldInRow(site.Html, "ChkChild", className, section), "on").Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstExamPublishDate WHERE TermID = @t AND BranchID = 2", ("@t", termId)));
        }
        finally
        {
            // Deleting by term removes the rows of both branches.
            Site.Sql("DELETE FROM mstExamPublishDate WHERE TermID = @t", ("@t", termId));
            Site.Sql("DELETE FROM mstExamTerm WHERE ID = @t", ("@t", termId));
            ExamMarksDb.DropClassSection(cls, sec);
        }
    }

    [Fact]
    public void SavingWithNoClassCheckedIsRefused()
    {
        long termId = Site.Insert("INSERT INTO mstExamTerm (TermName, OrderID) VALUES (@t, 99)", ("@t", ExamMarksDb.Unique("P045 Term")));
        try
        {
            // No branch is set and no box is checked, so saving must be refused and write nothing
            // for the term.
            var site = Site.SignIn().Get("/Exam/ResultPublishClassWise.aspx").Set("ddlterm", termId.ToString()).Event("ddlterm").Click("btnSave");
            Assert.Contains("Atleast one Class must be selected", site.Html);
            Assert.Equal(0, Site.Count("SELECT COUNT(*) FROM mstExamPublishDate WHERE TermID = @t", ("@t", termId)));
        }
        finally
        {
            Site.Sql("DELETE FROM mstExamTerm WHERE ID = @t", ("@t", termId));
        }
    }
}

public class SetClassInchargeTests
{
    [Fact]
    public void CheckedClassGetsTheStaffAsIncharge()
    {
        var (cls, sec, className, section) = ExamMarksDb.ClassSection();
        string emp = ExamMarksDb.Unique("P045 Staff");
        long empId = Site.Insert("INSERT INTO mstEmployee (BranchID, EmpFullName) VALUES (1, @e)", ("@e", emp));
        try
        {
            // ddlExamClass takes the employee's id, and its postback lists the class-sections with
            // check boxes.
            var site = Site.SignIn().Get("/Exam/SetClassIncharge.aspx").Set("ddlExamClass", empId.ToString()).Event("ddlExamClass");
            site.Set(Site.FieldInRow(site.Html, "ChkChild", className, section), "on").Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            // After saving, the page must show the staff name.
            Assert.Contains(emp, site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstClassIncharge WHERE FY = @fy AND BranchID = 1 AND EmpID = @e AND ClassID = @c AND SectionID = @s",
                ("@fy", ExamMarksDb.FY), ("@e", empId), ("@c", cls), ("@s", sec)));
        }
        finally
        {
            Site.Sql("DELETE FROM mstClassIncharge WHERE EmpID = @e", ("@e", empId));
            Site.Sql("DELETE FROM mstEmployee WHERE ID = @e", ("@e", empId));
            ExamMarksDb.DropClassSection(cls, sec);
        }
    }

    [Fact]
    public void SavingWithNoClassCheckedIsRefused()
    {
        string emp = ExamMarksDb.Unique("P045 Staff");
        long empId = Site.Insert("INSERT INTO mstEmployee (BranchID, EmpFullName) VALUES (1, @e)", ("@e", emp));
        try
        {
            var site = Site.SignIn().Get("/Exam/SetClassIncharge.aspx").Set("ddlExamClass", empId.ToString()).Event("ddlExamClass").Click("btnSave");
            Assert.Contains("Atleast one Class must be selected", site.Html);
            Assert.Equal(0, Site.Count("SELECT COUNT(*) FROM mstClassIncharge WHERE EmpID = @e", ("@e", empId)));
        }
        finally
        {
            Site.Sql("DELETE FROM mstEmployee WHERE ID = @e", ("@e", empId));
        }
    }

    [Fact]
    public void SavingWithEveryClassUntickedKeepsTheStaffsClasses()
    {
        var (cls, sec, className, section) = ExamMarksDb.ClassSection();
        string emp = ExamMarksDb.Unique("P045 Staff");
        long empId = Site.Insert("INSERT INTO mstEmployee (BranchID, EmpFullName) VALUES (1, @e)", ("@e", emp));
        // An incharge row made beforehand makes the page show this class's box checked, so the box
        // is among the posted fields.
        Site.Sql("INSERT INTO mstClassIncharge (FY, BranchID, EmpID, ClassID, SectionID) VALUES (@fy, 1, @e, @c, @s)",
            ("@fy", ExamMarksDb.FY), ("@e", empId), ("@c", cls), ("@s", sec));
        try
        {
            var site = Site.SignIn().Get("/Exam/SetClassIncharge.aspx").Set("ddlExamClass", empId.ToString()).Event("ddlExamClass");
            string box = Site.FieldInRow(site.Html, "ChkChild", className, section);
            // An HTML form does not post unchecked boxes, so removing the key acts as unticking
            // it. Remove returning true shows the box was checked to start with.
            Assert.True(site.Fields.Remove(box));
            site.Click("btnSave");
            Assert.Contains("Atleast one Class must be selected", site.Html);
            // The staff's existing incharge row must survive the refused save.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstClassIncharge WHERE FY = @fy AND EmpID = @e AND ClassID = @c AND SectionID = @s",
                ("@fy", ExamMarksDb.FY), ("@e", empId), ("@c", cls), ("@s", sec)));
        }
        finally
        {
            Site.Sql("DELETE FROM mstClassIncharge WHERE EmpID = @e", ("@e", empId));
            Site.Sql("DELETE FROM mstEmployee WHERE ID = @e", ("@e", empId));
            ExamMarksDb.DropClassSection(cls, sec);
        }
    }
}
