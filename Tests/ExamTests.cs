/*
 * Integration tests drive the site's exam pages through a signed-in Site session and check both
 * the returned HTML and the database. Most tests seed rows with ExamData.Given under an id in the
 * 7100s or 7200s. They then work the page controls in order with Set, Event and Click, and count
 * rows with ExamData.Count to confirm what was or was not saved. ExamData.CleanUp runs in each
 * finally block, so rows go away even when an assertion fails. The menu test and the page-number
 * tests read seeded data only and write nothing.
 */
using System.Linq;
using Xunit;

namespace Tests;

/// <summary>
/// Exam data of one test, on the seeded branch 1 and year 2025-2026, under ids id..id+1 (each test its own id):
/// a class and a section in an exam group, an optional and a main subject of the group, two students of the
/// class-section, a teacher of the main subject there, a unit whose plan has both subjects.
/// </summary>
static class ExamData
{
    public static void Given(int id)
    {
        (string, object) I = ("@id", id), J = ("@j", id + 1);
        Site.Sql("INSERT INTO mstClass (ID, BranchID, Class, OrderID) VALUES (@id, 1, CONCAT('P007 Class ', @id), 1)", I);
        Site.Sql("INSERT INTO mstMasters (ID, TableName, ShortName, FullName) VALUES (@id, 'Section', 'P7', CONCAT('P007 Sec ', @id))", I);
        Site.Sql("INSERT INTO mstExamGroup (ID, TableName, BranchID, ShortName, FullName, FY) VALUES (@id, 'ExamClassGroup', 1, 'P7', CONCAT('P007 Group ', @id), '2025-2026')", I);
        Site.Sql("INSERT INTO mstExamClassGroup (FY, FYID, BranchID, ExamGroupID, ClassID, SectionID) VALUES ('2025-2026', 1, 1, @id, @id, @id)", I);
        Site.Sql("INSERT INTO mstExamSubjectGroup (ID, Name, OrderID, SubjectOrIndicator) VALUES (@id, CONCAT('P007 Subjects ', @id), 1, 'Subject')", I);
        Site.Sql("INSERT INTO mstExamSubject (ID, SubjectGroupID, SubjectName, Display, OrderID) VALUES (@id, @id, CONCAT('P007 Opt ', @id), 'YES', 1), (@j, @id, CONCAT('P007 Main ', @id), 'YES', 2)", I, J);
        // The subject under @id is optional (TRUE) and the one under @j is compulsory. The
        // marks-entry tests rely on this when they expect only the main subject for a student with
        // no optional subject assigned.
        Site.Sql("INSERT INTO mstExamClassSubject (FY, FYID, ExamClassGroupID, SubjectID, Optional) VALUES ('2025-2026', 1, @id, @id, TRUE), ('2025-2026', 1, @id, @j, FALSE)", I, J);
        // Both students are admitted to class @id and section @id. Their admission numbers differ
        // by id, for example P7-7140 and P7-7141.
        Site.Sql("INSERT INTO tblAdmission (ID, FY, BranchID, AdmissionNo, StudentName, AdmitClassID, AdmitSectionID) VALUES (@id, '2025-2026', 1, CONCAT('P7-', @id), CONCAT('P007 Asha ', @id), @id, @id), (@j, '2025-2026', 1, CONCAT('P7-', @j), CONCAT('P007 Ravi ', @id), @id, @id)", I, J);
        Site.Sql("INSERT INTO mstEmployee (ID, BranchID, EmpFullName) VALUES (@id, 1, CONCAT('P007 Teacher ', @id))", I);
        // Teacher @id is given only the main subject @j in class-section @id. The attendance page
        // is opened by choosing this teacher.
        Site.Sql("INSERT INTO mstExamTeacherSubject (FY, BranchID, EmpID, ClassID, SectionID, SubjectID) VALUES ('2025-2026', 1, @id, @id, @id, @j)", I, J);
        Site.Sql("INSERT INTO mstExamUnit (ID, FY, FYID, ExamClassGroupID, UnitName, OrderID) VALUES (@id, '2025-2026', 1, @id, CONCAT('P007 Unit ', @id), 1)", I);
        // The optional subject is planned at 50 theory and 0 practical, and the main at 80 theory
        // and 20 practical. So 70 and 15 fit the main subject, while a theory mark of 95 is over
        // its maximum.
        Site.Sql("INSERT INTO mstExamPlan (FY, FYID, ExamClassGroupID, UnitID, SubjectID, EnterMode, CTheoryMaxMarks, CPracticalMaxMarks) VALUES ('2025-2026', 1, @id, @id, @id, 'M', 50, 0), ('2025-2026', 1, @id, @id, @j, 'M', 80, 20)", I, J);
    }

    /// <summary>
    /// Deletes go child before parent: answers before questions before the test title, marks and
    /// attendance before admissions, and plan before unit and subjects. A DELETE that matches
    /// nothing changes nothing, so CleanUp can follow tests that seeded only part of this data or
    /// none of it.
    /// </summary>
    public static void CleanUp(int id)
    {
        (string, object) I = ("@id", id), J = ("@j", id + 1);
        // Removes the two question-bank chapters that QuestionPaperTests.Open inserts under ids id
        // and id + 1, together with their questions.
        Site.Sql("DELETE FROM tblExamQuestionBank WHERE TitleID IN (@id, @j)", I, J);
        Site.Sql("DELETE FROM tblExamQBTitle WHERE ID IN (@id, @j)", I, J);
        // OnlineTestMarksTests.Test puts both questions and both answers under ExamTitleID @id, so
        // one id clears them all.
        Site.Sql("DELETE FROM tblOnlineTestAnswer WHERE ExamTitleID = @id", I);
        Site.Sql("DELETE FROM tblOnlineTestQuestion WHERE ExamTitleID = @id", I);
        Site.Sql("DELETE FROM tblOnlineTestTitle WHERE ID = @id", I);
        Site.Sql("DELETE FROM tblExamMarksEntry WHERE AdmissionID IN (@id, @j)", I, J);
        Site.Sql("DELETE FROM tblExamHWAR WHERE AdmissionID IN (@id, @j)", I, J);
        Site.Sql("DELETE FROM mstExamStudentOptionalSubject WHERE AdmissionID IN (@id, @j)", I, J);
        Site.Sql("DELETE FROM mstExamPlan WHERE ExamClassGroupID = @id", I);
        Site.Sql("DELETE FROM mstExamUnit WHERE ID = @id", I);
        Site.Sql("DELETE FROM mstExamTeacherSubject WHERE EmpID = @id", I);
        Site.Sql("DELETE FROM mstEmployee WHERE ID = @id", I);
        Site.Sql("DELETE FROM tblAdmission WHERE ID IN (@id, @j)", I, J);
        Site.Sql("DELETE FROM mstExamClassSubject WHERE ExamClassGroupID = @id", I);
        // The SubjectGroupID match also removes subjects that the page saved under its own IDs,
        // such as P007 Hindi 7130.
        Site.Sql("DELETE FROM mstExamSubject WHERE SubjectGroupID = @id OR ID IN (@id, @j)", I, J);
        Site.Sql("DELETE FROM mstExamSubjectGroup WHERE ID = @id", I);
        // The class-section match removes a link that the page saved for class-section @id under
        // any other exam group.
        Site.Sql("DELETE FROM mstExamClassGroup WHERE ExamGroupID = @id OR (ClassID = @id AND SectionID = @id)", I);
        // The LIKE pattern also catches groups saved with IDs chosen elsewhere. For 7100 it
        // matches 'P007 Group 7100', and for 7120 it matches 'P007 Other 7120' stored under ID
        // 7121.
        Site.Sql("DELETE FROM mstExamGroup WHERE ID = @id OR FullName LIKE CONCAT('P007 % ', @id)", I);
        Site.Sql("DELETE FROM mstMasters WHERE ID = @id", I);
        Site.Sql("DELETE FROM mstClass WHERE ID = @id", I);
    }

    public static long Count(string sql, int id) => Site.Count(sql, ("@id", id));
}

/// <summary>The result master's menu reaches each of these exam pages after sign-in.</summary>
public class ExamMenuTests
{
    /// <summary>
    /// Signing in with the RbResult module must land on the result dashboard, whose HTML is kept as
    /// the menu.
    /// </summary>
    [Fact]
    public void EveryExamPageOpensFromTheResultMenu()
    {
        var site = Site.SignIn(module: "RbResult");
        Assert.Equal("/ResultDashboard.aspx", site.Location);
        string menu = site.Html;
        foreach (var (url, title) in new[] {
            ("/Exam/ExamGroup.aspx", "Exam Group"), ("/Exam/ExamClassGroup.aspx", "Exam Group Class"),
            ("/Exam/Subject.aspx", "Subject Add/Edit"), ("/Exam/AssignOptionalSub.aspx", "Assign Optional Subject"),
            ("/Exam/StudentExamAtt.aspx", "Exam Attendance"), ("/Exam/MarksEntrySubjectWise.aspx", "Enter Marks (Subject)"),
            ("/OnlineTestMarks.aspx", "Online Test Marks"), ("/SetQuestionPaperManually.aspx", "Set Question Paper") })
        {
            // Menu links are relative, so the leading slash is trimmed before the href is matched.
            Assert.Contains("href=\"" + url.TrimStart('/') + "\"", menu);
            site.Get(url);
            Assert.Equal(System.Net.HttpStatusCode.OK, site.Status);
            Assert.Contains(title, site.Html);
            // Field names under ctl00$ContentPlaceHolder1$ show that the page rendered its form
            // controls, not just a title.
            Assert.Contains("ctl00$ContentPlaceHolder1$", site.Html);
        }
    }
}

/// <summary>Exam/ExamGroup.aspx: the year's exam groups of a branch.</summary>
public class ExamGroupTests
{
    [Fact]
    public void AddingAnExamGroupSavesAndListsIt()
    {
        try
        {
            // btnADD must come before filling the form. The short and full names are the only
            // fields set.
            var site = Site.SignIn().Get("/Exam/ExamGroup.aspx").Click("btnADD")
                .Set("txtshortName", "P7G").Set("txtfullname", "P007 Group 7100").Click("btnSave");
            Assert.Contains("Record save Successfully", site.Html);
            Assert.Contains("<td>P007 Group 7100</td>", site.Html);
            // The row must carry branch 1 and year 2025-2026 even though the form set neither.
            Assert.Equal(1, ExamData.Count("SELECT COUNT(*) FROM mstExamGroup g WHERE g.FullName = CONCAT('P007 Group ', @id) AND g.FY = '2025-2026' AND g.BranchID = 1 AND g.ShortName = 'P7G'", 7100));
        }
        finally { ExamData.CleanUp(7100); }
    }

    [Fact]
    public void GoingToPageZeroIsRefused()
    {
        // Page number 0 is refused with the same message the subject page gives for a blank
        // number.
        var site = Site.SignIn().Get("/Exam/ExamGroup.aspx").Set("txtPageNo", "0").Click("btnGo");
        Assert.Contains("Can't go by Zero(0) or blank text.", site.Html);
    }
}

/// <summary>Exam/ExamClassGroup.aspx: the class-sections of an exam group.</summary>
public class ExamClassGroupTests
{
    [Fact]
    public void TickedClassSectionIsPutInTheExamGroup()
    {
        ExamData.Given(7110);
        // Removes the link Given made, so saving the ticked row has to create it again.
        Site.Sql("DELETE FROM mstExamClassGroup WHERE ExamGroupID = 7110");
        try
        {
            // Choosing the group and posting the change back renders the grid of class-sections
            // that the checkboxes sit in.
            var site = Site.SignIn().Get("/Exam/ExamClassGroup.aspx").Set("ddlExamClass", "7110").Event("ddlExamClass");
            // FieldInRow finds the name of the ChkChild checkbox in the row whose cells read this
            // class and this section. Setting it to "on" ticks it.
            site.Set(Site.FieldInRow(site.Html, "ChkChild", "<td>P007 Class 7110</td><td>P007 Sec 7110</td>"), "on").Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Equal(1, ExamData.Count("SELECT COUNT(*) FROM mstExamClassGroup x WHERE x.ExamGroupID = @id AND x.ClassID = @id AND x.SectionID = @id AND x.FY = '2025-2026'", 7110));
        }
        finally { ExamData.CleanUp(7110); }
    }

    [Fact]
    public void SavingWithNoClassTickedKeepsTheGroupsClasses()
    {
        ExamData.Given(7115);
        try
        {
            var site = Site.SignIn().Get("/Exam/ExamClassGroup.aspx").Set("ddlExamClass", "7115").Event("ddlExamClass");
            // A browser omits an unticked checkbox from its post, so removing the field sends the
            // row as unticked.
            site.Fields.Remove(Site.FieldInRow(site.Html, "ChkChild", "<td>P007 Class 7115</td><td>P007 Sec 7115</td>"));
            site.Click("btnSave");
            Assert.Contains("Atleast one Class must be selected", site.Html);
            // After the refusal, Given's existing link is still there, exactly once.
            Assert.Equal(1, ExamData.Count("SELECT COUNT(*) FROM mstExamClassGroup x WHERE x.ExamGroupID = @id AND x.ClassID = @id AND x.SectionID = @id", 7115));
        }
        finally { ExamData.CleanUp(7115); }
    }

    [Fact]
    public void ClassSectionOfAnotherExamGroupIsRefused()
    {
        ExamData.Given(7120);
        // The second group's full name fits CleanUp's LIKE pattern for 7120, so it is removed even
        // though its ID is 7121.
        Site.Sql("INSERT INTO mstExamGroup (ID, TableName, BranchID, ShortName, FullName, FY) VALUES (7121, 'ExamClassGroup', 1, 'P7', 'P007 Other 7120', '2025-2026')");
        try
        {
            var site = Site.SignIn().Get("/Exam/ExamClassGroup.aspx").Set("ddlExamClass", "7121").Event("ddlExamClass");
            site.Set(Site.FieldInRow(site.Html, "ChkChild", "<td>P007 Class 7120</td><td>P007 Sec 7120</td>"), "on").Click("btnSave");
            Assert.Contains("Class/Section Exist in Another Exam Group", site.Html);
            // Counts under 7121, the group that was refused.
            Assert.Equal(0, ExamData.Count("SELECT COUNT(*) FROM mstExamClassGroup x WHERE x.ExamGroupID = @id + 1", 7120));
        }
        finally { ExamData.CleanUp(7120); }
    }
}

/// <summary>Exam/Subject.aspx: exam subjects and indicators in their groups.</summary>
public class ExamSubjectTests
{
    [Fact]
    public void AddingASubjectToAGroupSavesIt()
    {
        Site.Sql("INSERT INTO mstExamSubjectGroup (ID, Name, OrderID, SubjectOrIndicator) VALUES (7130, 'P007 Subjects 7130', 1, 'Subject')");
        try
        {
            // Choosing the group posts back and copies the group's name into the code box. Its
            // field name carries the page prefix, so it is found by suffix.
            var site = Site.SignIn().Get("/Exam/Subject.aspx").Click("btnADD").Set("ddlGroup", "7130").Event("ddlGroup");
            Assert.Equal("P007 Subjects 7130", site.Fields.First(f => f.Key.EndsWith("$txtCode")).Value);
            site.Set("txtName", "P007 Hindi 7130").Set("txtOrder", "4").Set("ddlDisplay", "NO").Click("btnSaveSubject");
            Assert.Contains("Record Saved Successfully", site.Html);
            // The group name shown in txtCode is saved as ReportCoverName, alongside order 4 and
            // Display NO.
            Assert.Equal(1, ExamData.Count("SELECT COUNT(*) FROM mstExamSubject s WHERE s.SubjectGroupID = @id AND s.SubjectName = 'P007 Hindi 7130' AND s.ReportCoverName = 'P007 Subjects 7130' AND s.OrderID = 4 AND s.Display = 'NO'", 7130));
        }
        finally { ExamData.CleanUp(7130); }
    }

    [Fact]
    public void GoingToABlankPageIsRefused()
    {
        // A blank page number is refused like zero.
        var site = Site.SignIn().Get("/Exam/Subject.aspx").Set("txtPageNo", "").Click("btnGrdGO");
        Assert.Contains("Can't go by Zero(0) or blank text.", site.Html);
    }
}

/// <summary>Exam/AssignOptionalSub.aspx: which students of a class-section take an optional subject.</summary>
public class AssignOptionalSubTests
{
    /// <summary>
    /// ddlClass takes "class-section", for example "7140-7140", and ddlSubject takes the optional
    /// subject's id. Each choice is posted back before the next is set.
    /// </summary>
    static Site Open(int id) =>
        Site.SignIn().Get("/Exam/AssignOptionalSub.aspx").Set("ddlClass", id + "-" + id).Event("ddlClass")
            .Set("ddlSubject", id.ToString()).Event("ddlSubject");

    [Fact]
    public void TickedStudentIsAssignedTheOptionalSubject()
    {
        ExamData.Given(7140);
        try
        {
            var site = Open(7140);
            // Both students are listed, but only Asha is ticked below.
            Assert.Contains("P007 Ravi 7140", site.Html);
            site.Set(Site.FieldInRow(site.Html, "chkChild", "P007 Asha 7140"), "on").Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            // Exactly one row for the subject in the year, and the next count shows it is Asha's.
            Assert.Equal(1, ExamData.Count("SELECT COUNT(*) FROM mstExamStudentOptionalSubject o WHERE o.SubjectID = @id AND o.FY = '2025-2026'", 7140));
            Assert.Equal(1, ExamData.Count("SELECT COUNT(*) FROM mstExamStudentOptionalSubject o WHERE o.SubjectID = @id AND o.AdmissionID = @id", 7140));
        }
        finally { ExamData.CleanUp(7140); }
    }

    [Fact]
    public void SavingWithNoStudentTickedIsRefused()
    {
        ExamData.Given(7150);
        try
        {
            var site = Open(7150).Click("btnSave");
            Assert.Contains("Atleast one Student must be selected", site.Html);
            Assert.Equal(0, ExamData.Count("SELECT COUNT(*) FROM mstExamStudentOptionalSubject o WHERE o.SubjectID = @id", 7150));
        }
        finally { ExamData.CleanUp(7150); }
    }
}

/// <summary>Exam/StudentExamAtt.aspx: the students' attendance of a term, out of its days.</summary>
public class StudentExamAttTests
{
    /// <summary>
    /// Teacher, then class-section, then the Term1ObtAttendance column are chosen in that order,
    /// each posted back before the next is set.
    /// </summary>
    static Site Open(int id) =>
        Site.SignIn().Get("/Exam/StudentExamAtt.aspx").Set("ddlTeacher", id.ToString()).Event("ddlTeacher")
            .Set("ddlClass", id + "-" + id).Event("ddlClass").Set("ddlSelect", "Term1ObtAttendance").Event("ddlSelect");

    [Fact]
    public void TermAttendanceIsSaved()
    {
        ExamData.Given(7160);
        try
        {
            var site = Open(7160);
            // txtAction takes days attended and txtAction2 the term's days, so Asha gets 45 of 50.
            site.Set(Site.FieldInRow(site.Html, "txtAction", "P007 Asha 7160"), "45")
                .Set(Site.FieldInRow(site.Html, "txtAction2", "P007 Asha 7160"), "50").Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Equal(1, ExamData.Count("SELECT COUNT(*) FROM tblExamHWAR h WHERE h.AdmissionID = @id AND h.FY = '2025-2026' AND h.Term1ObtAttendance = '45' AND h.Term1MaxAttendance = '50'", 7160));
            // Ravi's boxes were left empty and no row is saved for him.
            Assert.Equal(0, ExamData.Count("SELECT COUNT(*) FROM tblExamHWAR h WHERE h.AdmissionID = @id + 1", 7160));
        }
        finally { ExamData.CleanUp(7160); }
    }

    [Fact]
    public void SavingWithoutAttendanceIsRefused()
    {
        ExamData.Given(7170);
        try
        {
            var site = Open(7170).Click("btnSave");
            // With every box empty, nothing is saved for either student.
            Assert.Contains("Record Not Saved !!", site.Html);
            Assert.Equal(0, ExamData.Count("SELECT COUNT(*) FROM tblExamHWAR h WHERE h.AdmissionID IN (@id, @id + 1)", 7170));
        }
        finally { ExamData.CleanUp(7170); }
    }
}

/// <summary>Exam/MarksEntrySubjectWise.aspx: one student's marks in the unit's planned subjects.</summary>
public class MarksEntrySubjectWiseTests
{
    // The first student of the class-section (P007 Asha) is chosen with the unit.
    static Site Open(int id) =>
        Site.SignIn().Get("/Exam/MarksEntrySubjectWise.aspx").Set("ddlClass", id + "-" + id).Event("ddlClass")
            .Set("ddlUnit", id.ToString()).Event("ddlUnit");

    /// <summary>
    /// Asha has no optional subject assigned, so only the main subject is listed for her.
    /// </summary>
    [Fact]
    public void MarksOfTheStudentAreSaved()
    {
        ExamData.Given(7180);
        try
        {
            var site = Open(7180);
            Assert.Contains("P007 Main 7180", site.Html);
            Assert.DoesNotContain("P007 Opt 7180", site.Html);
            // 70 of 80 theory and 15 of 20 practical, both within the plan's maxima.
            site.Set(Site.FieldInRow(site.Html, "txtTHObtMarks", "P007 Main 7180"), "70")
                .Set(Site.FieldInRow(site.Html, "txtPRObtMarks", "P007 Main 7180"), "15").Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Equal(1, ExamData.Count("SELECT COUNT(*) FROM tblExamMarksEntry m WHERE m.AdmissionID = @id AND m.SubjectID = @id + 1 AND m.UnitID = @id AND m.TMarks = '70' AND m.PMarks = '15'", 7180));
        }
        finally { ExamData.CleanUp(7180); }
    }

    [Fact]
    public void MarksAboveTheMaximumAreRefused()
    {
        ExamData.Given(7190);
        try
        {
            var site = Open(7190);
            // 95 is above the main subject's theory maximum of 80.
            site.Set(Site.FieldInRow(site.Html, "txtTHObtMarks", "P007 Main 7190"), "95").Click("btnSave");
            Assert.Contains("Invalid  Marks", site.Html);
            Assert.Contains("Record Not Saved !!", site.Html);
            // After the refusal, no marks row exists for Asha.
            Assert.Equal(0, ExamData.Count("SELECT COUNT(*) FROM tblExamMarksEntry m WHERE m.AdmissionID = @id", 7190));
        }
        finally { ExamData.CleanUp(7190); }
    }
}

/// <summary>OnlineTestMarks.aspx: marks given to a student's answers of an online test.</summary>
public class OnlineTestMarksTests
{
    /// <summary>
    /// One active test for class-section id and the main subject id + 1, with two subjective
    /// questions worth 2 and 3 marks. Asha answers both, one right and one wrong, and Ravi answers
    /// none.
    /// </summary>
    static void Test(int id)
    {
        Site.Sql("INSERT INTO tblOnlineTestTitle (ID, ExamTitle, ClassID, SectionID, SubjectID, IsActive) VALUES (@id, CONCAT('P007 Test ', @id), @id, @id, @id + 1, TRUE)", ("@id", id));
        Site.Sql("INSERT INTO tblOnlineTestQuestion (ID, ExamTitleID, ClassID, SectionID, SubjectID, QuesType, QuestionDesc, CorrectAns, Marks) VALUES (@id, @id, @id, @id, @id + 1, 'Subjective', 'P007 What is 2+2?', '4', 2), (@id + 1, @id, @id, @id, @id + 1, 'Subjective', 'P007 Name a prime.', '7', 3)", ("@id", id));
        Site.Sql("INSERT INTO tblOnlineTestAnswer (ExamTitleID, QuestionID, AdmissionID, Answer) VALUES (@id, @id, @id, '4'), (@id, @id + 1, @id, '9')", ("@id", id));
    }

    /// <summary>
    /// Class and section are set without a postback, then subject and test title are each posted
    /// back so the answering students are listed.
    /// </summary>
    static Site Open(int id) =>
        Site.SignIn().Get("/OnlineTestMarks.aspx").Set("ddlClass", id.ToString()).Set("ddlsection", id.ToString())
            .Set("ddlSubject", (id + 1).ToString()).Event("ddlSubject").Set("ddlExamTitle", id.ToString()).Event("ddlExamTitle");

    [Fact]
    public void MarksGivenToTheAnswersAreSaved()
    {
        ExamData.Given(7200);
        Test(7200);
        try
        {
            var site = Open(7200);
            // Only students who answered are listed, so Ravi is absent.
            Assert.Contains("P007 Asha 7200", site.Html);
            Assert.DoesNotContain("P007 Ravi 7200", site.Html);
            // Opens Asha's answers, which show each question with a marks box.
            site.Event("lnkAnswers");
            Assert.Contains("P007 Name a prime.", site.Html);
            // Gives 2 of 2 to the right answer and 0 of 3 to the wrong one.
            site.Set(Site.FieldInRow(site.Html, "lblThMarks", "P007 What is 2+2?"), "2")
                .Set(Site.FieldInRow(site.Html, "lblThMarks", "P007 Name a prime."), "0").Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Equal(1, ExamData.Count("SELECT COUNT(*) FROM tblOnlineTestAnswer a WHERE a.ExamTitleID = @id AND a.QuestionID = @id AND a.Marks = 2", 7200));
            Assert.Equal(1, ExamData.Count("SELECT COUNT(*) FROM tblOnlineTestAnswer a WHERE a.ExamTitleID = @id AND a.QuestionID = @id + 1 AND a.Marks = 0", 7200));
        }
        finally { ExamData.CleanUp(7200); }
    }

    [Fact]
    public void MarksAboveTheQuestionsMaximumAreSavedAsZero()
    {
        ExamData.Given(7220);
        Test(7220);
        try
        {
            var site = Open(7220);
            site.Event("lnkAnswers");
            // 5 is above the question's 2 marks. The page warns about max marks but still saves 0.
            site.Set(Site.FieldInRow(site.Html, "lblThMarks", "P007 What is 2+2?"), "5").Click("btnSave");
            Assert.Contains("Max Marks.", site.Html);
            Assert.Equal(1, ExamData.Count("SELECT COUNT(*) FROM tblOnlineTestAnswer a WHERE a.ExamTitleID = @id AND a.QuestionID = @id AND a.Marks = 0", 7220));
        }
        finally { ExamData.CleanUp(7220); }
    }

    [Fact]
    public void SavingBeforeOpeningAStudentsAnswersIsRefused()
    {
        ExamData.Given(7210);
        Test(7210);
        try
        {
            var site = Open(7210).Click("btnSave");
            Assert.Contains("Record Not Saved !!", site.Html);
            // Without opening the answers there are no marks boxes, so no answer gets marks.
            Assert.Equal(0, ExamData.Count("SELECT COUNT(*) FROM tblOnlineTestAnswer a WHERE a.ExamTitleID = @id AND a.Marks IS NOT NULL", 7210));
        }
        finally { ExamData.CleanUp(7210); }
    }
}

/// <summary>SetQuestionPaperManually.aspx: the question bank's questions of the chosen chapters.</summary>
public class QuestionPaperTests
{
    /// <summary>
    /// Adds chapters Algebra (id) and Geometry (id + 1) for class id and subject id + 1, each with
    /// one question. Choosing the Chapter type then lists both chapters.
    /// </summary>
    static Site Open(int id)
    {
        Site.Sql("INSERT INTO tblExamQBTitle (ID, ClassID, SubjectID, TitleName) VALUES (@id, @id, @id + 1, 'P007 Algebra'), (@id + 1, @id, @id + 1, 'P007 Geometry')", ("@id", id));
        Site.Sql("INSERT INTO tblExamQuestionBank (TitleID, QuesType, Question, Marks) VALUES (@id, 'Short', 'P007 Solve x+1=2', 2), (@id + 1, 'Long', 'P007 Prove Pythagoras', 5)", ("@id", id));
        return Site.SignIn().Get("/SetQuestionPaperManually.aspx").Set("DdlClass", id.ToString()).Event("DdlClass")
            .Set("DdlSubject", (id + 1).ToString()).Set("DdlType", "Chapter").Event("DdlType");
    }

    [Fact]
    public void QuestionsOfTheTickedChapterAreShown()
    {
        ExamData.Given(7220);
        try
        {
            var site = Open(7220);
            Assert.Contains("P007 Geometry", site.Html);
            // Only Algebra is ticked, so only its question may be shown.
            site.Set(Site.FieldInRow(site.Html, "chkChild", "P007 Algebra"), "on").Click("btnViewQues");
            Assert.Contains("<td>P007 Solve x+1=2</td>", site.Html);
            Assert.DoesNotContain("P007 Prove Pythagoras", site.Html);
        }
        finally { ExamData.CleanUp(7220); }
    }

    [Fact]
    public void NoChapterTickedShowsNoQuestions()
    {
        ExamData.Given(7230);
        try
        {
            // With no chapter ticked, neither chapter's question appears.
            var site = Open(7230).Click("btnViewQues");
            Assert.DoesNotContain("P007 Solve x+1=2", site.Html);
            Assert.DoesNotContain("P007 Prove Pythagoras", site.Html);
        }
        finally { ExamData.CleanUp(7230); }
    }
}
