/*
 * Drives the school site's classroom pages through signed-in form posts and checks both the
 * returned HTML and the database rows the pages write. ClassroomData inserts a class, section,
 * assignment kind, student, subject with a teacher link and an online test, each named with a
 * random tag. It is shared as an xUnit class fixture, so each test class below gets its own
 * instance, built before its first test and disposed after its last. Tests add GUID fragments to
 * their titles so that row counts filtered by title see only their own posts within the shared
 * fixture. Rows the pages create under the fixture's class, test or student are swept up by
 * Dispose.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests;

/// <summary>Test data of the classroom pages' tests: a class of the seeded branch, a section with one student (with an app
/// token), a subject taught there, an assignment kind and an online test; all removed again by Dispose.</summary>
public sealed class ClassroomData : IDisposable
{
    /// <summary>
    /// Financial year written into the admission, teacher link, homework and feedback rows, so the
    /// pages' year filters and the SQL checks line up.
    /// </summary>
    public const string FY = "2025-2026";
    /// <summary>
    /// First 8 of the 32 hex digits of a new GUID, giving names like "P037 Class 1a2b3c4d". Each
    /// fixture instance's rows can then be told apart from other instances' rows and found by text
    /// in the HTML.
    /// </summary>
    public readonly string Tag = Guid.NewGuid().ToString("N")[..8];
    /// <summary>
    /// Each ID is the value returned by Site.Insert. Dispose uses these values in WHERE ID = and
    /// WHERE ClassID = filters.
    /// </summary>
    public readonly long ClassID, SectionID, StudentID, SubjectID, KindID, TestID;
    public string ClassName => "P037 Class " + Tag;
    public string SectionName => "P037 Sec " + Tag;
    public string SubjectName => "P037 Subj " + Tag;
    public string KindName => "P037 Kind " + Tag;
    public string TestName => "P037 Test " + Tag;

    public ClassroomData()
    {
        // Parents go in first: the admission, teacher link and test rows below all carry ClassID
        // and SectionID, and the test also carries SubjectID.
        ClassID = Site.Insert("INSERT INTO mstClass (BranchID, Class, OrderID) VALUES (1, @n, 9990)", ("@n", ClassName));
        // Sections and assignment kinds both live in mstMasters and are told apart by TableName;
        // the kind is later picked in ddlSelect by its FullName text.
        SectionID = Site.Insert("INSERT INTO mstMasters (TableName, ShortName, FullName) VALUES ('Section', 'P37', @n)", ("@n", SectionName));
        KindID = Site.Insert("INSERT INTO mstMasters (TableName, ShortName, FullName) VALUES ('Assignment', 'P37', @n)", ("@n", KindName));
        StudentID = Site.Insert("INSERT INTO tblAdmission (FY, StudentName, AdmissionNo, AdmitClassID, AdmitSectionID, BranchID, TokenID) " +
                           "VALUES (@fy, @n, @no, @c, @s, 1, @t)",
            ("@fy", FY), ("@n", "P037 Student " + Tag), ("@no", "P37" + Tag), ("@c", ClassID), ("@s", SectionID), ("@t", "p037-token-" + Tag));
        SubjectID = Site.Insert("INSERT INTO mstExamSubject (SubjectName, OrderID) VALUES (@n, 9990)", ("@n", SubjectName));
        // Links employee 1 of branch 1 to this class, section and subject; its ID is not kept, so
        // Dispose deletes it by ClassID.
        Site.Insert("INSERT INTO mstExamTeacherSubject (FY, BranchID, EmpID, ClassID, SectionID, SubjectID) VALUES (@fy, 1, 1, @c, @s, @sb)",
            ("@fy", FY), ("@c", ClassID), ("@s", SectionID), ("@sb", SubjectID));
        TestID = Site.Insert("INSERT INTO tblOnlineTestTitle (ExamTitle, ClassID, SectionID, SubjectID) VALUES (@n, @c, @s, @sb)",
            ("@n", TestName), ("@c", ClassID), ("@s", SectionID), ("@sb", SubjectID));
    }

    public void Dispose()
    {
        // Children are deleted before the rows they point at. Submissions go before homework,
        // questions before the test title, feedback details before feedback, and the teacher link
        // before the subject, so no remaining row refers to a removed one.
        Site.Sql("DELETE FROM tblAssignmentSubmission WHERE AssignmentID IN (SELECT ID FROM tblHomeWork WHERE ClassID = @c)", ("@c", ClassID));
        // Also removes homework the assignment tests post through the page, since those posts are
        // made to this class.
        Site.Sql("DELETE FROM tblHomeWork WHERE ClassID = @c", ("@c", ClassID));
        // Sweeps the notes saved by the CreateNotes tests under this class.
        Site.Sql("DELETE FROM mstUploadNotes WHERE ClassID = @c", ("@c", ClassID));
        // Covers questions saved through SetQuestion and inserted directly by TitleQuestion, since
        // both use TestID.
        Site.Sql("DELETE FROM tblOnlineTestQuestion WHERE ExamTitleID = @t", ("@t", TestID));
        Site.Sql("DELETE FROM tblOnlineTestTitle WHERE ID = @t", ("@t", TestID));
        Site.Sql("DELETE d FROM tblFeedbackDetails d JOIN tblFeedback f ON f.ID = d.FeedbackID WHERE f.UserID = @a AND f.UserType = 'P'", ("@a", StudentID));
        Site.Sql("DELETE FROM tblFeedback WHERE UserID = @a AND UserType = 'P'", ("@a", StudentID));
        // The pattern matches questions that start with "P037 " and end with this instance's Tag.
        // For example, "P037 Is the teaching clear 1a2b3c4d" from the feedback test matches only
        // in the fixture with Tag 1a2b3c4d.
        Site.Sql("DELETE FROM mstFeedbackQuestion WHERE FeedbackQuestion LIKE @q", ("@q", "P037 %" + Tag));
        Site.Sql("DELETE FROM mstExamTeacherSubject WHERE ClassID = @c", ("@c", ClassID));
        Site.Sql("DELETE FROM mstExamSubject WHERE ID = @s", ("@s", SubjectID));
        Site.Sql("DELETE FROM tblAdmission WHERE ID = @a", ("@a", StudentID));
        Site.Sql("DELETE FROM mstMasters WHERE ID IN (@s, @k)", ("@s", SectionID), ("@k", KindID));
        Site.Sql("DELETE FROM mstClass WHERE ID = @c", ("@c", ClassID));
    }

}

public class AssignmentTests : IClassFixture<ClassroomData>
{
    /// <summary>
    /// The fixture xUnit hands to the constructor; all four tests in this class share its class,
    /// section and kind.
    /// </summary>
    readonly ClassroomData d;
    public AssignmentTests(ClassroomData data) { d = data; }

    /// <summary>
    /// Fills the new-assignment form but does not press a button, so callers choose Send with a
    /// full or empty message. The class and section boxes are the ones in the grid rows holding the
    /// fixture's names, and the kind option is found by its text.
    /// </summary>
    Site NewAssignment(string title, string message)
    {
        var site = Site.SignIn().Get("/SchoolOnline/Assignment.aspx").Click("btnAddNew");
        site.Set(Site.FieldInRow(site.Html, "chkChild", "grdClass$", d.ClassName), "on");
        site.Set(Site.FieldInRow(site.Html, "chkSectionChild", "grdSection$", d.SectionName), "on");
        return site.Set("ddlSelect", Site.Option(site.Html, "ddlSelect", d.KindName)).Set("ddlmode", "Online").Set("txttype", title)
            .Set("txtmaxmarks", "25").Set("txtSubmissionDate", "20/12/2025").Set("txtMessageBody", message);
    }

    [Fact]
    public void Assignment_SendPostsTheAssignmentToTheTickedClassSection()
    {
        // Six GUID digits keep the title unique among the tests sharing this fixture, since the
        // SQL count below filters by title.
        string title = "Essay " + Guid.NewGuid().ToString("N")[..6];
        var site = NewAssignment(title, "Write one page").Click("btnSend");

        Assert.Contains("Record Saved Sucessfully.", site.Html);
        // Exactly one row must match, so a double insert fails. The day/month/year date typed in
        // the form is expected stored year-first, and the kind is stored by its name rather than
        // its ID.
        Assert.Equal(1, Site.Count(
            "SELECT COUNT(*) FROM tblHomeWork WHERE ClassID = @c AND SectionID = @s AND Subject = @t AND Type = @k " +
            "AND HomeWork = 'Write one page' AND Mode = 'Online' AND MaxMarks = '25' AND Submissiondate = '2025-12-20' AND UserID = 0",
            ("@c", d.ClassID), ("@s", d.SectionID), ("@t", title), ("@k", d.KindName)));
        Assert.Contains(title, site.Html);
    }

    [Fact]
    public void Assignment_AttachmentIsViewedAndDownloadedByTheParentWithTheSameBytes()
    {
        // This test uses its own branch's student rather than the fixture's class. The using
        // disposes it at the end of the method, and the homework it posts is deleted by title
        // before then.
        using var student = new OwnBranchStudent();
        string title = "Attached " + student.Tag;
        // Choosing the branch is posted back so the class and section grids list that branch's
        // rows.
        var site = Site.SignIn().Get("/SchoolOnline/Assignment.aspx").Click("btnAddNew").Set("ddlBranch", student.BranchID.ToString()).Event("ddlBranch");
        site.Upload("FileUpload1", "p037" + student.Tag + ".png", FrontDeskDb.Png, "Upload");
        // The grids are searched in the HTML returned after the upload. The angle brackets tie the
        // match to text that is exactly "C" or "S" plus the tag.
        site.Set(Site.FieldInRow(site.Html, "chkChild", ">C" + student.Tag + "<"), "on")
            .Set(Site.FieldInRow(site.Html, "chkSectionChild", ">S" + student.Tag + "<"), "on")
            .Set("ddlSelect", Site.Option(site.Html, "ddlSelect", d.KindName)).Set("txttype", title).Set("txtMessageBody", "See the picture").Click("btnSend");
        Assert.Contains("Record Saved Sucessfully.", site.Html);

        site.Click(Site.FieldInRow(site.Html, "imgbtnView", title));
        // Viewing the post must show the uploaded picture inline as base64 data equal to the bytes
        // sent.
        Assert.Contains("base64," + Convert.ToBase64String(FrontDeskDb.Png), site.Html);
        // The download link is the href of the element whose id ends in lnkResume, under
        // /Media/Others/.
        string link = Regex.Match(site.Html, "id=\"[^\"]*lnkResume\"[^>]*href=\"(/Media/Others/[^\"]*)\"").Groups[1].Value;
        // A fresh Site that has not signed in fetches the link and must get back the very bytes
        // uploaded.
        Assert.Equal(FrontDeskDb.Png, new Site().Get(link).Body);

        // The parent side signs in as the branch's student, opens the assignments list, views the
        // post by its title and downloads the attachment.
        var parent = student.SignIn().Event("lnkbtnassigner");
        parent.Event(Site.RowLink(parent.Html, title, "lnkView"));
        Assert.Equal(FrontDeskDb.Png, parent.Event("ImgDownload").Body);
        Site.Sql("DELETE FROM tblHomeWork WHERE Subject = @t", ("@t", title));
    }

    [Fact]
    public void Assignment_SendWithoutMessageIsRefused()
    {
        string title = "Empty " + Guid.NewGuid().ToString("N")[..6];
        // An empty message body must stop the send, so no homework row with this title may appear.
        var site = NewAssignment(title, "").Click("btnSend");

        Assert.Contains("Please write a message to send.", site.Html);
        Assert.Equal(0, Site.Count("SELECT COUNT(*) FROM tblHomeWork WHERE ClassID = @c AND Subject = @t", ("@c", d.ClassID), ("@t", title)));
    }

    [Fact]
    public void Assignment_DeleteRemovesThePost()
    {
        string title = "Delete " + Guid.NewGuid().ToString("N")[..6];
        var site = NewAssignment(title, "To be removed").Click("btnSend");
        Assert.Contains(title, site.Html);

        // Posts back the delete link of the grid row holding the title.
        site.Event(Site.RowLink(site.Html, title, "lnkDelete"));

        Assert.Contains("Record Deleted Successfully.", site.Html);
        Assert.Equal(0, Site.Count("SELECT COUNT(*) FROM tblHomeWork WHERE ClassID = @c AND Subject = @t", ("@c", d.ClassID), ("@t", title)));
    }
}

public class ViewAssignmentTests : IClassFixture<ClassroomData>
{
    readonly ClassroomData d;
    public ViewAssignmentTests(ClassroomData data) { d = data; }

    [Fact]
    public void ViewAssignment_SearchListsThePostedAssignment()
    {
        string title = "View " + Guid.NewGuid().ToString("N")[..6];
        // Inserted straight into the table, so the search is tested apart from the Send path.
        Site.Insert("INSERT INTO tblHomeWork (FY, ClassID, SectionID, Date, HomeWork, Type, Subject, UserID, Mode, Submissiondate) " +
                           "VALUES (@fy, @c, @s, '2025-12-01', 'Read chapter 3', @k, @t, 1, 'Online', '2025-12-10')",
            ("@fy", ClassroomData.FY), ("@c", d.ClassID), ("@s", d.SectionID), ("@k", d.KindName), ("@t", title));

        var site = Site.SignIn().Get("/SchoolOnline/ViewAssignment.aspx").Set("txtTitle", title).Click("btnSearch");

        Assert.Contains(title, site.Html);
        Assert.Contains("Read chapter 3", site.Html);
        // The stored year-first submission date must be shown day/month/year.
        Assert.Contains("10/12/2025", site.Html);
    }

    [Fact]
    public void ViewAssignment_GoToBlankPageIsRefused()
    {
        // An empty page number with Go must give the refusal text.
        var site = Site.SignIn().Get("/SchoolOnline/ViewAssignment.aspx").Set("txtPageNo", "").Click("btnGo");

        Assert.Contains("Can't go by Zero(0) or blank text.", site.Html);
    }
}

public class CreateNotesTests : IClassFixture<ClassroomData>
{
    /// <summary>
    /// Shared by the three notes tests, which all save under this class, section and subject.
    /// </summary>
    readonly ClassroomData d;
    public CreateNotesTests(ClassroomData data) { d = data; }

    /// <summary>
    /// Class and section changes are posted back before the next list is set, so the section and
    /// subject values are chosen on the page those postbacks return. The URL uses the reserved
    /// .invalid top-level name and the fixture Tag, so it never resolves and is unique per fixture.
    /// </summary>
    Site Notes(string title, string document = null, byte[] content = null)
    {
        var site = Site.SignIn().Get("/CreateNotes.aspx").Click("btnAddNew");
        site.Set("ddlClass", d.ClassID.ToString()).Event("ddlClass");
        site.Set("ddlSection", d.SectionID.ToString()).Event("ddlSection");
        site.Set("ddlSubject", d.SubjectID.ToString()).Set("txtTitle", title).Set("txtUrl", "http://notes.invalid/" + d.Tag);
        // With no document the save button is clicked directly; otherwise the file goes up through
        // FileUpload5 with the same button.
        return document == null ? site.Click("btnUploadDocuments") : site.Upload("FileUpload5", document, content, "btnUploadDocuments");
    }

    [Fact]
    public void CreateNotes_SavePostsTheNotesToTheClassSection()
    {
        string title = "Notes " + Guid.NewGuid().ToString("N")[..6];
        var site = Notes(title);

        Assert.Contains("Record Saved Successfully", site.Html);
        Assert.Equal(1, Site.Count(
            "SELECT COUNT(*) FROM mstUploadNotes WHERE FY = @fy AND ClassID = @c AND SectionID = @s AND SubjectID = @sb AND Title = @t AND FileUrl = @u",
            ("@fy", ClassroomData.FY), ("@c", d.ClassID), ("@s", d.SectionID), ("@sb", d.SubjectID), ("@t", title), ("@u", "http://notes.invalid/" + d.Tag)));
        // A new signed-in GET shows that the saved notes are listed on page load, not only in the
        // save response.
        Assert.Contains(title, Site.SignIn().Get("/CreateNotes.aspx").Html);
    }

    [Fact]
    public void CreateNotes_DocumentIsKeptAndOpenGivesItsBytes()
    {
        string title = "Document " + Guid.NewGuid().ToString("N")[..6], document = "notes" + d.Tag + ".pdf";
        // Starts like a PDF and carries the unique title, so the bytes returned can only be this
        // upload's.
        byte[] content = System.Text.Encoding.ASCII.GetBytes("%PDF-1.4 notes " + title);
        Assert.Contains("Record Saved Successfully", Notes(title, document, content).Html);

        var site = Site.SignIn().Get("/CreateNotes.aspx");
        site.Event(Site.RowLink(site.Html, title, "lnkEdit"));
        // Open on the row holding the file name answers with a window.open script whose first
        // argument is the file's address.
        site.Click(Site.FieldInRow(site.Html, "btnOpen", document));
        string address = Regex.Match(site.Html, @"window\.open\('([^']*)'").Groups[1].Value;
        Assert.EndsWith(document, address);
        // A client that has not signed in must get back the same bytes from that address.
        Assert.Equal(content, new Site().Get(address).Body);
    }

    [Fact]
    public void CreateNotes_SameTitleAgainIsRefused()
    {
        string title = "Twice " + Guid.NewGuid().ToString("N")[..6];
        // The first save only sets up the duplicate; the second save must be refused and leave the
        // count at one.
        Notes(title);

        var site = Notes(title);

        Assert.Contains("Record Already Exists !!", site.Html);
        Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstUploadNotes WHERE ClassID = @c AND Title = @t", ("@c", d.ClassID), ("@t", title)));
    }
}

public class SetQuestionTests : IClassFixture<ClassroomData>
{
    readonly ClassroomData d;
    public SetQuestionTests(ClassroomData data) { d = data; }

    /// <summary>
    /// Only the subject change is posted back before the test title is set. Choosing Objective and
    /// then two options each post back, so two option text boxes appear in GrdOptions.
    /// </summary>
    Site Question(string text)
    {
        var site = Site.SignIn().Get("/SchoolOnline/SetQuestion.aspx").Click("btnAddNew");
        site.Set("ddlclass", d.ClassID.ToString()).Set("ddlsection", d.SectionID.ToString())
            .Set("ddlexamsubject", d.SubjectID.ToString()).Event("ddlexamsubject");
        site.Set("ddlexamtitle", d.TestID.ToString()).Set("txtQsnDesc", text).Set("ddlQuesType", "Objective").Event("ddlQuesType");
        site.Set("ddlOptions", "2").Event("ddlOptions");
        // Collects the generated names of the option text boxes in page order; at least two must
        // exist, or the indexing below throws and the test fails.
        var options = Regex.Matches(site.Html, @"name=""([^""]*GrdOptions[^""]*txtText)""").Select(m => m.Groups[1].Value).ToList();
        site.Fields[options[0]] = "Four";
        site.Fields[options[1]] = "Five";
        // Ticking the first option's radio is what the check expects stored as CorrectAns '1';
        // marks 2 must be stored as the number 2.
        return site.Pick("rbtnOpt1").Set("txtMarks", "2").Click("btnSave");
    }

    [Fact]
    public void SetQuestion_SaveAddsTheQuestionToTheTest()
    {
        string text = "What is 2+2? " + Guid.NewGuid().ToString("N")[..6];
        var site = Question(text);

        Assert.Contains("Record Saved Successfully", site.Html);
        Assert.Equal(1, Site.Count(
            "SELECT COUNT(*) FROM tblOnlineTestQuestion WHERE ExamTitleID = @t AND QuestionDesc = @q AND QuesType = 'Objective' " +
            "AND Option1 = 'Four' AND Option2 = 'Five' AND CorrectAns = '1' AND Marks = 2 AND ClassID = @c AND SectionID = @s AND SubjectID = @sb",
            ("@t", d.TestID), ("@q", text), ("@c", d.ClassID), ("@s", d.SectionID), ("@sb", d.SubjectID)));
    }

    [Fact]
    public void SetQuestion_SameQuestionAgainIsRefused()
    {
        string text = "Twice asked " + Guid.NewGuid().ToString("N")[..6];
        Question(text);

        var site = Question(text);

        Assert.Contains("Record Already Exists !!", site.Html);
        Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM tblOnlineTestQuestion WHERE ExamTitleID = @t AND QuestionDesc = @q", ("@t", d.TestID), ("@q", text)));
    }
}

public class TitleQuestionTests : IClassFixture<ClassroomData>
{
    readonly ClassroomData d;
    public TitleQuestionTests(ClassroomData data) { d = data; }

    [Fact]
    public void TitleQuestion_SearchListsTheTestsQuestionsAndEditLoadsOne()
    {
        string text = "Capital of France? " + Guid.NewGuid().ToString("N")[..6];
        // A Subjective question is inserted directly with 3 marks, so the search can be tested
        // without SetQuestion.
        Site.Insert("INSERT INTO tblOnlineTestQuestion (ExamTitleID, ClassID, SectionID, SubjectID, QuesType, QuestionDesc, Marks, UserID) " +
                           "VALUES (@t, @c, @s, @sb, 'Subjective', @q, 3, 1)",
            ("@t", d.TestID), ("@c", d.ClassID), ("@s", d.SectionID), ("@sb", d.SubjectID), ("@q", text));

        var site = Site.SignIn().Get("/SchoolOnline/TitleQuestion.aspx")
            .Set("ddlSubjectsearch", d.SubjectID.ToString()).Set("ddlTypeSearch", "Subjective").Set("txtTitle", d.TestName).Click("ImgSearch");

        Assert.Contains(text, site.Html);
        Assert.Contains(d.TestName, site.Html);

        site.Event(Site.RowLink(site.Html, text, "lnkEdit"));

        // The question text contains '?', so Regex.Escape keeps it literal; the edit must load it
        // into the txtQuestionDesc textarea.
        Assert.Matches(new Regex(@"<textarea[^>]*txtQuestionDesc[^>]*>\s*" + Regex.Escape(text)), site.Html);
        // Some option whose value is the test's ID must be the selected one after edit.
        Assert.Matches(new Regex(@"selected=""selected"" value=""" + d.TestID + @""">"), site.Html);
    }

    [Fact]
    public void TitleQuestion_GoToBlankPageIsRefused()
    {
        var site = Site.SignIn().Get("/SchoolOnline/TitleQuestion.aspx").Set("txtPageNo", "").Click("btnGo");

        Assert.Contains("Can't go by Zero(0) or blank text.", site.Html);
    }

    [Fact]
    public void TitleQuestion_AUserGivenViewOnTheOnlineTestMenuOpensThePage()
    {
        try
        {
            // The clerk comes from LeaveAndSalaryDb with the given arguments; a page with an Add
            // New button and no denial means the page opened.
            var site = LeaveAndSalaryDb.Clerk(41073, "Master 1 & 2").Get("/SchoolOnline/TitleQuestion.aspx");
            Assert.DoesNotContain("Permission Denied", site.Html);
            Assert.Contains("btnAddNew", site.Html);
        }
        finally
        {
            // The finally block drops the clerk even when an assertion throws.
            LeaveAndSalaryDb.DropClerk(41073);
        }
    }
}

public class FeedbackReportTests : IClassFixture<ClassroomData>
{
    readonly ClassroomData d;
    public FeedbackReportTests(ClassroomData data) { d = data; }

    [Fact]
    public void FeedbackReport_PreviewShowsTheClassSectionsFeedback()
    {
        // The text starts with "P037 " and ends with the Tag, so the fixture's Dispose removes it.
        long question = Site.Insert("INSERT INTO mstFeedbackQuestion (GroupID, FeedbackQuestion, QuestionType, Option1, Option2) " +
                                           "VALUES (0, @q, 'R', 'Good', 'Poor')", ("@q", "P037 Is the teaching clear " + d.Tag));
        // Two passes give two feedback rows, each answering the question 'Good'. The report row is
        // then expected to show Good with a count of 2.
        for (int i = 0; i < 2; i++)
        {
            long feedback = Site.Insert("INSERT INTO tblFeedback (FY, BranchID, UserID, UserType, GroupID, SubjectID, TeacherID, FeedbackDate) " +
                                               "VALUES (@fy, 1, @a, 'P', 0, @sb, 1, NOW())", ("@fy", ClassroomData.FY), ("@a", d.StudentID), ("@sb", d.SubjectID));
            Site.Insert("INSERT INTO tblFeedbackDetails (FeedbackID, QuestionID, FeedBack) VALUES (@f, @q, 'Good')", ("@f", feedback), ("@q", question));
        }

        // The report radio is picked before the cascade and again before Preview. The last test
        // shows that Preview without a chosen report does not open the viewer.
        var site = Site.SignIn().Get("/OnlineReports/PayrollWizard.aspx").Pick("rbFeedBackSummary");
        site.Set("ddlClass", d.ClassID.ToString()).Event("ddlClass");
        site.Set("ddlSection", d.SectionID.ToString()).Event("ddlSection");
        site.Set("ddlSubject", d.SubjectID.ToString()).Event("ddlSubject");
        site.Pick("rbFeedBackSummary").Click("btnPreview");

        // A successful preview lands on the report viewer page.
        Assert.Equal("/elsaTec/ReportViewer.aspx", site.Location);
        // Singleline lets the lazy match run across line breaks but stop at each row's first
        // closing tag. Single throws if no row or more than one row holds this fixture's tagged
        // question.
        var row = Regex.Matches(site.Html, @"<tr>.*?</tr>", RegexOptions.Singleline).Select(m => m.Value)
            .Single(r => r.Contains("P037 Is the teaching clear " + d.Tag));
        Assert.Contains(d.ClassName, row);
        Assert.Contains(d.SubjectName, row);
        Assert.Contains("<td>Good</td>", row);
        Assert.Contains("<td>2</td>", row);
    }

    [Fact]
    public void FeedbackReport_PreviewWithoutChoosingTheReportStaysOnThePage()
    {
        // No report is picked, so Preview must keep the wizard page with its button.
        var site = Site.SignIn().Get("/OnlineReports/PayrollWizard.aspx").Click("btnPreview");

        Assert.DoesNotContain("ReportViewer", site.Location);
        Assert.Contains("btnPreview", site.Html);
    }
}
