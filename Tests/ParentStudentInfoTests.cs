/*
 * Tests the parent portal's student info, feedback and identity card pages against the running
 * site and its database. ParentPortalStudent inserts a tblAdmission row in the newest financial
 * year and signs in through the two-step parent sign-in. Its Dispose deletes the row, and every
 * test that makes one wraps it in a using. Tests drive the pages through Site, then check the
 * rendered labels and read back the rows the pages wrote. Rows a test adds on top of the student
 * (a fee receipt, a feedback group with its questions) are removed in a finally block or in their
 * own Dispose, child rows before their parents.
 */
using System;
using Xunit;

namespace Tests;

/// <summary>A student of the parent portal (its own tblAdmission row) and the portal's sign-in, for the tests of
/// the student info, parent master, parent sign-in and identity card pages.</summary>
sealed class ParentPortalStudent : IDisposable
{
    /// <summary>
    /// Key of the inserted tblAdmission row; Dispose deletes by it, and tests use it to read the
    /// row back.
    /// </summary>
    public readonly long ID;
    /// <summary>
    /// A GUID slice makes each admission number distinct, e.g. the prefix plus eight upper-case hex
    /// digits, so the sign-in lookup matches only this student.
    /// </summary>
    public readonly string AdmissionNo = "P038" + Guid.NewGuid().ToString("N")[..8].ToUpper();
    public readonly string Name = "P038 Student " + Guid.NewGuid().ToString("N")[..6];
    public readonly string Father = "P038 Father " + Guid.NewGuid().ToString("N")[..6];
    /// <summary>
    /// Financial year the admission is made in; tests that add related rows, such as a fee receipt,
    /// reuse it so those rows fall in the same year.
    /// </summary>
    public readonly string FY;

    /// <summary>Admits a student, with the parents' password (none when null), in the year the sign-in pages list first.</summary>
    public ParentPortalStudent(string password = "pw038", string mobile = "9876543210")
    {
        FY = Site.NewestFinancialYear();
        // BranchID is fixed at 1, the password goes into SPassword and the mobile into SMSALERT;
        // the DOB 2015-05-01 is what the details test expects rendered as 01/05/2015.
        ID = Site.Insert("INSERT INTO tblAdmission (FY, BranchID, AdmissionNo, StudentName, FatherName, MotherName, SPassword, SMSALERT, DOB, Transportmode) " +
            "VALUES (@fy, 1, @no, @name, @father, 'P038 Mother', @pw, @mob, '2015-05-01', 'Self')",
            ("@fy", FY), ("@no", AdmissionNo), ("@name", Name), ("@father", Father), ("@pw", password), ("@mob", mobile));
    }

    /// <summary>Signs in on the parent portal's sign-in page: admission no., then the password.</summary>
    public Site SignIn(string password = "pw038")
    {
        // Sign-in takes two clicks of the same button: the first posts only the admission number,
        // and the password is filled on the page that response returns.
        var site = new Site().Get("/Parent/Login.aspx").Set("txtUName", AdmissionNo).Click("btnLogin");
        return site.Set("txtpwd", password).Click("btnLogin");
    }

    public void Dispose()
    {
        // Deletes only the admission row, so tests that add rows pointing at it remove those
        // first, as the paid fees test does in its finally block.
        Site.Sql("DELETE FROM tblAdmission WHERE ID = @id", ("@id", ID));
    }
}

/// <summary>
/// ChangePassword signs in afresh on each call and reaches the form through the lblChangePwd
/// postback, so every test starts from the stored password pw038.
/// </summary>
public class StudentInfoTests
{
    /// <summary>Fills the student page's change-password form (old, new and repeated password) and saves it.</summary>
    static Site ChangePassword(ParentPortalStudent student, string old, string password, string repeat) =>
        student.SignIn().Get("/Parent/StudentInfo.aspx").Event("lblChangePwd")
            .Set("oldpswrd", old).Set("newpswrd", password).Set("newpswrd1", repeat).Click("btnpswrdsave");

    [Fact]
    public void ShowsTheSignedInStudentsDetails()
    {
        using var student = new ParentPortalStudent();
        var site = student.SignIn().Get("/Parent/StudentInfo.aspx");
        Assert.Equal(student.Name, Site.Label(site.Html, "lblStudentName"));
        Assert.Equal(student.AdmissionNo, Site.Label(site.Html, "lblAdmNo"));
        // The stored DOB 2015-05-01 must be shown day first, as 01/05/2015.
        Assert.Equal("01/05/2015", Site.Label(site.Html, "lblDOB"));
        // The parents label joins father and mother with " , " between them.
        Assert.Equal(student.Father + " , P038 Mother", Site.Label(site.Html, "lblParents"));
    }

    [Fact]
    public void ChangesThePassword()
    {
        using var student = new ParentPortalStudent();
        var site = ChangePassword(student, "pw038", "new038", "new038");
        // Besides the message, the new password must be in the row itself, read straight from the
        // database.
        Assert.Equal("Password Changed...!", Site.Label(site.Html, "Lblpswrd"));
        Assert.Equal("new038", Site.Scalar("SELECT SPassword FROM tblAdmission WHERE ID = @id", ("@id", student.ID)));
    }

    [Fact]
    public void RefusesANewPasswordThatDiffersFromItsRepeat()
    {
        using var student = new ParentPortalStudent();
        var site = ChangePassword(student, "pw038", "new038", "other038");
        Assert.Equal("Password and Re-Password not matched...!", Site.Label(site.Html, "Lblpswrd"));
        // A mismatched repeat must leave SPassword at the value the constructor stored.
        Assert.Equal("pw038", Site.Scalar("SELECT SPassword FROM tblAdmission WHERE ID = @id", ("@id", student.ID)));
    }

    [Fact]
    public void RefusesAWrongOldPassword()
    {
        using var student = new ParentPortalStudent();
        var site = ChangePassword(student, "wrong", "new038", "new038");
        // The old password is checked before anything is saved, so SPassword stays pw038.
        Assert.Equal("Please enter correct password", Site.Label(site.Html, "Lblpswrd"));
        Assert.Equal("pw038", Site.Scalar("SELECT SPassword FROM tblAdmission WHERE ID = @id", ("@id", student.ID)));
    }

    [Fact]
    public void PaidFeesListTheReceiptsAndPrintOne()
    {
        using var student = new ParentPortalStudent();
        // A receipt number made unique by a GUID slice, so the page's list can be searched for it.
        string receipt = "R038" + Guid.NewGuid().ToString("N")[..6];
        // The receipt uses the student's FY and ID; its date 2025-06-10 is expected back day first
        // as 10/06/2025.
        long fee = Site.Insert("INSERT INTO tblFee (FY, BranchID, AdmissionID, ReceiptNo, ReceiptDate, FeeType, Months, TotalAmount, PaidAmount, PayMode) " +
            "VALUES (@fy, 1, @a, @r, '2025-06-10', 'Regular', 'April,May', 1500, 1500, 'Online')", ("@fy", student.FY), ("@a", student.ID), ("@r", receipt));
        // The finally block removes the fee row before the using disposes the student, because
        // this row points at the admission through AdmissionID.
        try
        {
            var site = student.SignIn().Get("/Parent/StudentInfo.aspx").Event("lnkbtnPaidFees");
            Assert.Contains(receipt, site.Html);
            Assert.Contains("10/06/2025", site.Html);

            // The print link leads to the report viewer, whose table must hold this receipt number
            // and the student's name in cells of their own.
            site.Event("lnkPrint");
            Assert.Equal("/elsaTec/ReportViewer.aspx", site.Location);
            Assert.Contains("<td>" + receipt + "</td>", site.Html);
            Assert.Contains("<td>" + student.Name + "</td>", site.Html);
        }
        finally
        {
            Site.Sql("DELETE FROM tblFee WHERE ID = @id", ("@id", fee));
        }
    }

    [Fact]
    public void SendsAVisitorWithoutSignInToTheParentSignIn()
    {
        // A new Site has not signed in, so the protected page must redirect to the parent sign-in.
        var site = new Site().Get("/Parent/StudentInfo.aspx");
        Assert.Equal("/Parent/Login.aspx", site.Location);
    }
}

public class FeedbackTests
{
    /// <summary>A feedback group with one descriptive, one rating and one yes/no question.</summary>
    sealed class Group : IDisposable
    {
        /// <summary>
        /// Key of the group's mstMasters row; the question rows and any saved feedback point at it
        /// through GroupID.
        /// </summary>
        public readonly long ID;
        public readonly string Name = "P038 Group " + Guid.NewGuid().ToString("N")[..6];
        /// <summary>
        /// Keys of the three questions (types D, R and T, in order 1 to 3), used to read each saved
        /// answer back by QuestionID.
        /// </summary>
        public readonly long Descriptive, Rating, YesNo;

        public Group()
        {
            ID = Site.Insert("INSERT INTO mstMasters (TableName, ShortName, FullName) VALUES ('FeedBackGroup', 'P038', @n)", ("@n", Name));
            Descriptive = Site.Insert("INSERT INTO mstFeedbackQuestion (GroupID, FeedbackQuestion, QuestionType, QuesOrder) VALUES (@g, 'P038 What do you like?', 'D', 1)", ("@g", ID));
            // The rating question lists five options, and Answer picks the fourth, which is saved
            // as 'Very good'.
            Rating = Site.Insert("INSERT INTO mstFeedbackQuestion (GroupID, FeedbackQuestion, QuestionType, Option1, Option2, Option3, Option4, Option5, QuesOrder) " +
                "VALUES (@g, 'P038 Rate the teaching', 'R', 'Poor', 'Fair', 'Good', 'Very good', 'Excellent', 2)", ("@g", ID));
            YesNo = Site.Insert("INSERT INTO mstFeedbackQuestion (GroupID, FeedbackQuestion, QuestionType, QuesOrder) VALUES (@g, 'P038 Is the bus on time?', 'T', 3)", ("@g", ID));
        }

        public void Dispose()
        {
            // Deletion runs child to parent: answer details through a join on their feedback, then
            // the feedback rows, the questions and the group itself.
            Site.Sql("DELETE d FROM tblFeedbackDetails d JOIN tblFeedback f ON f.ID = d.FeedbackID WHERE f.GroupID = @g", ("@g", ID));
            Site.Sql("DELETE FROM tblFeedback WHERE GroupID = @g", ("@g", ID));
            Site.Sql("DELETE FROM mstFeedbackQuestion WHERE GroupID = @g", ("@g", ID));
            Site.Sql("DELETE FROM mstMasters WHERE ID = @g", ("@g", ID));
        }
    }

    /// <summary>Signs in, opens the student's details (which keep the name for the form) and answers the group's questions.</summary>
    static Site Answer(ParentPortalStudent student, Group group)
    {
        // The feedback form on Default.aspx is opened only after the student page has been visited
        // in the same session.
        var site = student.SignIn().Get("/Parent/StudentInfo.aspx").Get("/Parent/Default.aspx");
        // Choosing the group posts back so the page renders that group's questions; the rating
        // question's text confirms it did.
        site.Set("ddlFeedGroup", group.ID.ToString()).Event("ddlFeedGroup");
        Assert.Contains("P038 Rate the teaching", site.Html);
        // Radiobutton4 is the fourth rating option and rdEventShowrdyes the yes answer, whose
        // remark in txtDes is saved together with it.
        return site.Set("txtDescription", "Kind teachers").Pick("Radiobutton4").Pick("rdEventShowrdyes").Set("txtDes", "mostly").Click("btnsubmit");
    }

    [Fact]
    public void SavesTheAnswersOfAFeedbackGroup()
    {
        using var student = new ParentPortalStudent();
        using var group = new Group();
        var site = Answer(student, group);
        Assert.Contains("Feedback submitted successfully..!", site.Html);

        // Site.Count reads the ID column of the parent's (UserType 'P') feedback row for the group
        // as a long, not a count.
        long feedback = Site.Count("SELECT ID FROM tblFeedback WHERE UserID = @a AND GroupID = @g AND UserType = 'P'", ("@a", student.ID), ("@g", group.ID));
        Assert.Equal("Kind teachers", Site.Scalar("SELECT FeedBack FROM tblFeedbackDetails WHERE FeedbackID = @f AND QuestionID = @q", ("@f", feedback), ("@q", group.Descriptive)));
        Assert.Equal("Very good", Site.Scalar("SELECT FeedBack FROM tblFeedbackDetails WHERE FeedbackID = @f AND QuestionID = @q", ("@f", feedback), ("@q", group.Rating)));
        // The yes/no answer and its remark are stored as one text, "Yes, " followed by the remark.
        Assert.Equal("Yes, mostly", Site.Scalar("SELECT FeedBack FROM tblFeedbackDetails WHERE FeedbackID = @f AND QuestionID = @q", ("@f", feedback), ("@q", group.YesNo)));
    }

    [Fact]
    public void RefusesASecondFeedbackOfTheSameGroup()
    {
        using var student = new ParentPortalStudent();
        using var group = new Group();
        // The first answer succeeds; the second, after a new sign-in, must be refused and leave
        // exactly one tblFeedback row for the student and group.
        Answer(student, group);
        var site = Answer(student, group);
        Assert.Contains("Feedback already submitted..!", site.Html);
        Assert.Equal(1L, Site.Count("SELECT COUNT(*) FROM tblFeedback WHERE UserID = @a AND GroupID = @g", ("@a", student.ID), ("@g", group.ID)));
    }
}

public class IdentityCardSignInTests
{
    [Fact]
    public void OpensTheCardOfAnAdmittedStudent()
    {
        using var student = new ParentPortalStudent();
        // The identity card sign-in is filled with the admission number only, and on success it
        // lands on ICard.aspx showing the student's name.
        var site = new Site().Get("/parent_login.aspx").Set("txtAdmissionno", student.AdmissionNo).Click("btnLogin");
        Assert.Equal("/Parent/ICard.aspx", site.Location);
        Assert.Equal(student.Name, Site.Label(site.Html, "lblStudentName"));
    }

    [Fact]
    public void RefusesAnUnknownAdmissionNo()
    {
        // An admission number that no row holds gets the page's generic refusal text.
        var site = new Site().Get("/parent_login.aspx").Set("txtAdmissionno", "P038-NONE").Click("btnLogin");
        Assert.Contains("Password Incorrect Or Deactivate User...!", site.Html);
    }
}
