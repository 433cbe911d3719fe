/*
 * Tests the parent portal's Student.aspx page and the pages it leads to, each for a student with a
 * branch of its own. OwnBranchStudent builds that branch with its year's settings row, a class, a
 * section, a fee group and the admission, and it signs in, which lands on Student.aspx. Its
 * Dispose deletes the rows the tests write under that admission, children before parents. The
 * nested fixtures Fees, Book and Term add a fee head with its gateway account, a library copy, or
 * an exam term with marks and a receipt. They are declared after the student, so they dispose
 * first. The online test case builds its class, section, subject and admission by hand, sets the
 * test up through the staff pages, takes it in the portal and checks that the answers await
 * marking.
 */
using System;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests;

/// <summary>A student of the parent portal for the student page's tests: its own branch (with the year's portal settings),
/// class, section, fee group and tblAdmission row, signed in through the parent sign-in.</summary>
sealed class OwnBranchStudent : IDisposable
{
    /// <summary>
    /// Eight upper-case hex digits from a new GUID; every name, code and number of this student's
    /// rows is built from it, so tests can rebuild them, e.g. "Class " + Tag.
    /// </summary>
    public readonly string Tag = Guid.NewGuid().ToString("N")[..8].ToUpper();
    public readonly string AdmissionNo, Name, FY;
    public readonly long ID, BranchID, ClassID, SectionID, FeeGroupID;

    /// <summary>
    /// onlineFee goes into the year's OnlineFee setting; every test here keeps the default "YES".
    /// </summary>
    public OwnBranchStudent(string onlineFee = "YES")
    {
        AdmissionNo = "P057" + Tag;
        Name = "P057 Student " + Tag;
        FY = Site.NewestFinancialYear();
        // A new branch per student means the settings, fee structure and result rows below are
        // keyed to this student alone.
        BranchID = Site.Insert("INSERT INTO mstBranch (ShortCode, FullName, BranchType) VALUES (@c, @n, 'School')", ("@c", "B" + Tag), ("@n", "P057 Branch " + Tag));
        // One settings row for the branch and the newest year; PrevPayment starts at 'NO', and the
        // earlier-year test switches it to 'YES'.
        Site.Insert("INSERT INTO mstBranchFYSetting (BranchID, FY, Rcvpp, OnlineFee, AllowLastYearFee, PrevPayment) VALUES (@b, @fy, 'YES', @o, 'YES', 'NO')",
            ("@b", BranchID), ("@fy", FY), ("@o", onlineFee));
        ClassID = Site.Insert("INSERT INTO mstClass (BranchID, Class, ClassInWords) VALUES (@b, @c, @w)", ("@b", BranchID), ("@c", "C" + Tag), ("@w", "Class " + Tag));
        SectionID = Site.Insert("INSERT INTO mstMasters (TableName, ShortName, FullName) VALUES ('Section', 'P057', @n)", ("@n", "S" + Tag));
        FeeGroupID = Site.Insert("INSERT INTO mstMasters (TableName, ShortName, FullName) VALUES ('FeeGroup', 'P057', @n)", ("@n", "G" + Tag));
        // The admission links the class, section and fee group just made, with the fixed password
        // pw057 that SignIn posts.
        ID = Site.Insert("INSERT INTO tblAdmission (FY, BranchID, AdmissionNo, StudentName, FatherName, MotherName, SPassword, SMSALERT, DOB, " +
            "Transportmode, AdmitClassID, AdmitSectionID, FeeGroupID) VALUES (@fy, @b, @no, @name, 'P057 Father', 'P057 Mother', 'pw057', '9876500057', " +
            "'2015-05-01', 'Self', @c, @s, @g)",
            ("@fy", FY), ("@b", BranchID), ("@no", AdmissionNo), ("@name", Name), ("@c", ClassID), ("@s", SectionID), ("@g", FeeGroupID));
    }

    /// <summary>Signs in on the parent sign-in (admission no., then the password); it leads to the student page.</summary>
    public Site SignIn()
    {
        // Two clicks of btnLogin: the admission number first, then the password on the page that
        // comes back.
        var site = new Site().Get("/Parent/Login.aspx").Set("txtUName", AdmissionNo).Click("btnLogin");
        return site.Set("txtpwd", "pw057").Click("btnLogin");
    }

    public void Dispose()
    {
        // Rows written under this admission go first and the fee structure by its fee group; then
        // the admission, and last the masters, class, settings and branch it referred to.
        Site.Sql("DELETE FROM tblStudentGatePass WHERE AdmissionID = @a", ("@a", ID));
        Site.Sql("DELETE FROM tblOnlineFeeLog WHERE AdmissionID = @a", ("@a", ID));
        Site.Sql("DELETE FROM tblOnlineTempAmount WHERE AdmissionID = @a", ("@a", ID));
        Site.Sql("DELETE FROM tblFee WHERE AdmissionID = @a", ("@a", ID));
        Site.Sql("DELETE FROM tblExamMarksEntry WHERE AdmissionID = @a", ("@a", ID));
        Site.Sql("DELETE FROM mstFeeStructure WHERE FeeGroupID = @g", ("@g", FeeGroupID));
        Site.Sql("DELETE FROM tblAdmission WHERE ID = @a", ("@a", ID));
        Site.Sql("DELETE FROM mstMasters WHERE ID IN (@s, @g)", ("@s", SectionID), ("@g", FeeGroupID));
        Site.Sql("DELETE FROM mstClass WHERE ID = @c", ("@c", ClassID));
        Site.Sql("DELETE FROM mstBranchFYSetting WHERE BranchID = @b", ("@b", BranchID));
        Site.Sql("DELETE FROM mstBranch WHERE ID = @b", ("@b", BranchID));
    }
}

/// <summary>
/// Label matches the first span whose id ends with the given id, so any container prefix is
/// allowed. It takes the inner text lazily up to the first &lt;/span&gt;, across lines because of
/// Singleline, and HTML-decodes it. With no match, Groups[1].Value is empty, so a missing label
/// yields an empty string.
/// </summary>
static class ParentStudentPageDb
{
    /// <summary>The text shown in a label (span) of the page.</summary>
    public static string Label(string html, string id) =>
        WebUtility.HtmlDecode(Regex.Match(html, "<span id=\"[^\"]*" + id + "\"[^>]*>(.*?)</span>", RegexOptions.Singleline).Groups[1].Value);
}

public class StudentPageTests
{
    [Fact]
    public void OpensFromTheMenuAfterSignInWithTheStudentsDetails()
    {
        using var student = new OwnBranchStudent();
        var site = student.SignIn();
        // Sign-in lands straight on Student.aspx, and the menu must carry a link to it.
        Assert.Equal("/Parent/Student.aspx", site.Location);
        Assert.Contains("<a href=\"Student.aspx\">", site.Html);
        // The page is requested again by address before its labels are read.
        site.Get("/Parent/Student.aspx");
        Assert.Equal(student.Name, ParentStudentPageDb.Label(site.Html, "lblStudentName"));
        Assert.Equal(student.AdmissionNo, ParentStudentPageDb.Label(site.Html, "lblAdmNo"));
        // The class label shows ClassInWords ("Class " + Tag), and the school name is the branch's
        // FullName.
        Assert.Equal("Class " + student.Tag, ParentStudentPageDb.Label(site.Html, "lblClass"));
        Assert.Equal("P057 Branch " + student.Tag, ParentStudentPageDb.Label(site.Html, "lblSchoolName"));
        Assert.Equal("P057 Father , P057 Mother", ParentStudentPageDb.Label(site.Html, "lblParents"));
        // With no active online test, the exam link stays hidden.
        Assert.Matches("DVexamactive\" style=\"display: ?none;", site.Event("lnkOnlineTest").Html);
    }

    [Fact]
    public void SavesAParentsRequest()
    {
        using var student = new OwnBranchStudent();
        // lnkbtnParentRequest opens the request section and btnAddnew its empty form; after
        // saving, the message (with its two spaces) and the new subject must show.
        var site = student.SignIn().Event("lnkbtnParentRequest").Click("btnAddnew");
        site.Set("txtreceiverPerson", "Class teacher").Set("txtSubject", "Leave " + student.Tag).Set("txtdescription", "Two days of leave").Click("Btnrequestsave");
        Assert.Equal("record  saved", ParentStudentPageDb.Label(site.Html, "lblShowMsg"));
        Assert.Contains("Leave " + student.Tag, site.Html);
        // The request is read back from tblStudentGatePass as type 'REQUEST', matched by admission
        // and subject.
        Assert.Equal("Two days of leave", Site.Text("SELECT Description FROM tblStudentGatePass WHERE AdmissionID = @a AND GPRCANType = 'REQUEST' AND Subject = @s",
            ("@a", student.ID), ("@s", "Leave " + student.Tag)));
    }

    [Fact]
    public void RefusesANewPasswordThatDiffersFromItsRepeat()
    {
        using var student = new OwnBranchStudent();
        var site = student.SignIn().Event("lblChangePwd");
        site.Set("oldpswrd", "pw057").Set("newpswrd", "new057").Set("newpswrd1", "other057").Click("btnpswrdsave");
        Assert.Equal("Password and Re-Password not matched...!", ParentStudentPageDb.Label(site.Html, "Lblpswrd"));
        // A mismatched repeat must leave SPassword at pw057.
        Assert.Equal("pw057", Site.Text("SELECT SPassword FROM tblAdmission WHERE ID = @a", ("@a", student.ID)));
    }

    [Fact]
    public void PrintsAPaidFeesReceiptThroughTheReportViewer()
    {
        using var student = new OwnBranchStudent();
        string receipt = "R057" + student.Tag;
        // A receipt for months '4,5' with 2000 paid; the student's Dispose deletes it by
        // AdmissionID, so no finally block is needed.
        Site.Insert("INSERT INTO tblFee (FY, BranchID, AdmissionID, ReceiptNo, ReceiptDate, FeeType, Months, TotalAmount, PaidAmount, PayMode) " +
            "VALUES (@fy, @b, @a, @r, '2025-06-10', 'Regular', '4,5', 2000, 2000, 'Cash')", ("@fy", student.FY), ("@b", student.BranchID), ("@a", student.ID), ("@r", receipt));
        var site = student.SignIn().Event("lnkbtnPaidFees");
        Assert.Contains(receipt, site.Html);
        // The receipt link leads to the report viewer, which must show the receipt number and the
        // student's name.
        site.Event("lnkReceipt");
        Assert.Equal("/elsaTec/ReportViewer.aspx", site.Location);
        Assert.Contains(receipt, site.Html);
        Assert.Contains(student.Name, site.Html);
    }
}

public class FeePaymentTests
{
    /// <summary>A fee head charging 1000 a month all year to the student's fee group, and the school's gateway account.</summary>
    sealed class Fees : IDisposable
    {
        /// <summary>
        /// Keys of the fee head and the gateway account row; the structure rows are not kept
        /// because the student's Dispose removes them by fee group.
        /// </summary>
        readonly long header, account;

        public Fees(OwnBranchStudent student)
        {
            header = Site.Insert("INSERT INTO mstFeeHeader (FeeHeaderName, FeeHeaderCode, OrderID) VALUES (@n, 'P057', 1)", ("@n", "Tuition " + student.Tag));
            // Twelve structure rows, MonthSemesterID 1 to 12, at 1000 each for the student's year,
            // branch and fee group.
            for (int month = 1; month <= 12; month++)
                Site.Insert("INSERT INTO mstFeeStructure (FY, BranchID, FeeGroupID, FeeHeaderID, MonthSemesterID, FeeAmount) VALUES (@fy, @b, @g, @h, @m, 1000)",
                    ("@fy", student.FY), ("@b", student.BranchID), ("@g", student.FeeGroupID), ("@h", header), ("@m", month));
            // The account row marks online payment active for PaymentGateWay 'ATOM', with its
            // success URL on the AtomPay page.
            account = Site.Insert("INSERT INTO tblNoticeBoard (merchantid, username, password, apikey, private_key, success_url, OnlinePayActive, PaymentGateWay) " +
                "VALUES ('M057', 'U057', 'W057', 'K057', 'PK057', '/AtomPay/FundTransferSuccess.aspx', 'YES', 'ATOM')");
        }

        public void Dispose()
        {
            // Deletes only the account and the head; the structure rows go with the student.
            Site.Sql("DELETE FROM tblNoticeBoard WHERE ID = @id", ("@id", account));
            Site.Sql("DELETE FROM mstFeeHeader WHERE ID = @id", ("@id", header));
        }
    }

    [Fact]
    public void PaysTheChosenMonthsAtTheGatewayWhichAnswersUnpaid()
    {
        using var student = new OwnBranchStudent();
        using var fees = new Fees(student);
        // The fee section offers Apr-Jun as a choice and first shows 1000.00, one month's fee.
        var site = student.SignIn().Event("lnkbtnPayFee");
        Assert.Contains(">Apr-Jun</option>", site.Html);
        Assert.Equal("1000.00", ParentStudentPageDb.Label(site.Html, "lblAmnt"));

        // Choosing 3 in ddlSelMonth posts back; the amount becomes 3 × 1000 = 3000.00 and the fee
        // head is listed.
        site.Set("ddlSelMonth", "3").Event("ddlSelMonth");
        Assert.Equal("3000.00", ParentStudentPageDb.Label(site.Html, "lblAmnt"));
        Assert.Contains("Tuition " + student.Tag, site.Html);

        // An unticked check box is not among the posted fields, so it is named in full.
        const string box = "ctl00$ctl00$ContentPlaceHolder1$ContentPlaceHolder1$CheckBox1";
        // Ticking the box posts back before btnProPay is pressed; payment is then handed to the
        // gateway address, which here answers unpaid.
        site.Set(box, "on").Event(box).Click("btnProPay");
        Assert.Equal("/AtomStandIn/fts.ashx", site.Location);
        Assert.Contains("unpaid", site.Html);
        // The log keeps the three months as 4,5,6 with 3000 payable, and tblOnlineTempAmount holds
        // the same 3000.
        Assert.Equal("4,5,6", Site.Text("SELECT Months FROM tblOnlineFeeLog WHERE AdmissionID = @a", ("@a", student.ID)));
        Assert.Equal(3000m, Convert.ToDecimal(Site.Scalar("SELECT PayableAmount FROM tblOnlineFeeLog WHERE AdmissionID = @a", ("@a", student.ID))));
        Assert.Equal(3000m, Convert.ToDecimal(Site.Scalar("SELECT Amount FROM tblOnlineTempAmount WHERE AdmissionID = @a", ("@a", student.ID))));
        // An unpaid answer must create no fee receipt, so tblFee stays empty for the student.
        Assert.Equal(0L, Site.Count("SELECT COUNT(*) FROM tblFee WHERE AdmissionID = @a", ("@a", student.ID)));
    }

    [Fact]
    public void RefusesToPayWhenNoFeeIsPending()
    {
        using var student = new OwnBranchStudent();
        using var fees = new Fees(student);
        // One receipt covers all twelve months, 4 through 12 and then 1 to 3, for 12 × 1000 =
        // 12000, so nothing is due.
        Site.Insert("INSERT INTO tblFee (FY, BranchID, AdmissionID, ReceiptNo, ReceiptDate, FeeType, Months, TotalAmount, PaidAmount, PayMode) " +
            "VALUES (@fy, @b, @a, 'R057', '2025-04-10', 'Regular', '4,5,6,7,8,9,10,11,12,1,2,3', 12000, 12000, 'Cash')",
            ("@fy", student.FY), ("@b", student.BranchID), ("@a", student.ID));
        var site = student.SignIn().Event("lnkbtnPayFee");
        Assert.Contains("No Fee Pending..!", site.Html);
        Assert.DoesNotContain("btnProPay", site.Html);
    }

    [Fact]
    public void RefusesToPayWhileAnEarlierYearsFeeIsUnpaid()
    {
        using var student = new OwnBranchStudent();
        using var fees = new Fees(student);
        // Turns on the branch's PrevPayment check, then adds an admission with the same number in
        // year 2000-2001 and a 1000 fee for month 4 without a receipt, so an earlier year is
        // unpaid.
        Site.Sql("UPDATE mstBranchFYSetting SET PrevPayment = 'YES' WHERE BranchID = @b", ("@b", student.BranchID));
        long earlier = Site.Insert("INSERT INTO tblAdmission (FY, BranchID, AdmissionNo, StudentName, FeeGroupID) VALUES ('2000-2001', @b, @no, @n, @g)",
            ("@b", student.BranchID), ("@no", student.AdmissionNo), ("@n", student.Name), ("@g", student.FeeGroupID));
        Site.Insert("INSERT INTO mstFeeStructure (FY, BranchID, FeeGroupID, FeeHeaderID, MonthSemesterID, FeeAmount) VALUES ('2000-2001', @b, @g, 0, 4, 1000)",
            ("@b", student.BranchID), ("@g", student.FeeGroupID));
        // Only the earlier admission needs its own finally; its structure row goes with the fee
        // group in the student's Dispose.
        try
        {
            const string box = "ctl00$ctl00$ContentPlaceHolder1$ContentPlaceHolder1$CheckBox1";
            // The refusal appears once the box is ticked, and no pay button is offered.
            var site = student.SignIn().Event("lnkbtnPayFee").Set(box, "on").Event(box);
            Assert.Contains("You Can't Pay Fees due to non payment of Previous Year Fees.", site.Html);
            Assert.DoesNotContain("btnProPay", site.Html);
        }
        finally { Site.Sql("DELETE FROM tblAdmission WHERE ID = @a", ("@a", earlier)); }
    }
}

public class SignOutTests
{
    [Fact]
    public void SignOutFromTheMenuEndsTheParentsSession()
    {
        using var student = new OwnBranchStudent();
        var site = student.SignIn();
        // The menu's Logout.aspx link must end the session: the request lands on sign-in, and
        // Student.aspx then redirects there too.
        Assert.Contains("<a href=\"Logout.aspx\">", site.Html);
        site.Get("/Parent/Logout.aspx");
        Assert.Equal("/Parent/Login.aspx", site.Location);
        Assert.Equal("/Parent/Login.aspx", site.Get("/Parent/Student.aspx").Location);
    }
}

public class LibraryTests
{
    /// <summary>A copy of a book of the student's own title.</summary>
    sealed class Book : IDisposable
    {
        /// <summary>
        /// ID is the copy in libMstBook; TitleID is its title row in libMstMasters.
        /// </summary>
        public readonly long ID, TitleID;
        /// <summary>
        /// Title and access number carry GUID slices so the search and the page's list match only
        /// this copy.
        /// </summary>
        public readonly string Title = "P057 Book " + Guid.NewGuid().ToString("N")[..8], AccessNo = "A057" + Guid.NewGuid().ToString("N")[..8];

        public Book()
        {
            TitleID = Site.Insert("INSERT INTO libMstMasters (TableName, FullName) VALUES ('BookTitle', @t)", ("@t", Title));
            // The copy starts with Status 'Available'.
            ID = Site.Insert("INSERT INTO libMstBook (AccessNO, BookTitleID, Status) VALUES (@a, @t, 'Available')", ("@a", AccessNo), ("@t", TitleID));
        }

        public void Dispose()
        {
            // Reservations go first, then the copy, then its title.
            Site.Sql("DELETE FROM libTblBookReserve WHERE BookID = @b", ("@b", ID));
            Site.Sql("DELETE FROM libMstBook WHERE ID = @b", ("@b", ID));
            Site.Sql("DELETE FROM libMstMasters WHERE ID = @t", ("@t", TitleID));
        }
    }

    [Fact]
    public void ReservesABookForTheStudent()
    {
        using var student = new OwnBranchStudent();
        using var book = new Book();
        // In the library section, searching by the unique title and pressing btnReserve must
        // reserve the copy and list its access number.
        var site = student.SignIn().Event("lnkbtnOpac").Set("txtBookname", book.Title).Click("btnReserve");
        Assert.Contains("Record Saved Successfully", site.Html);
        Assert.Contains(book.AccessNo, site.Html);
        // Site.Count reads the reserving AdmissionID here, which must equal the student's ID.
        Assert.Equal(student.ID, Site.Count("SELECT AdmissionID FROM libTblBookReserve WHERE BookID = @b", ("@b", book.ID)));
    }

    [Fact]
    public void RefusesABookAlreadyReserved()
    {
        using var student = new OwnBranchStudent();
        using var book = new Book();
        var site = student.SignIn().Event("lnkbtnOpac").Set("txtBookname", book.Title).Click("btnReserve");
        // A second reservation of the same title in the same session is refused, and only one
        // reservation row exists.
        site.Set("txtBookname", book.Title).Click("btnReserve");
        Assert.Contains("Book Already Reserved !!", site.Html);
        Assert.Equal(1L, Site.Count("SELECT COUNT(*) FROM libTblBookReserve WHERE BookID = @b", ("@b", book.ID)));
    }
}

public class ReportCardTests
{
    /// <summary>A term (listed first) whose results are out and need fees paid up to a month, a unit of it with the
    /// student's marks in a subject, and a receipt of the student's April fee.</summary>
    sealed class Term : IDisposable
    {
        /// <summary>
        /// ID is the mstExamTerm row; Subject and Unit carry the student's marks.
        /// </summary>
        public readonly long ID, Subject, Unit;
        public readonly string Name = "T057" + Guid.NewGuid().ToString("N")[..8], SubjectName = "P057 Science " + Guid.NewGuid().ToString("N")[..6];

        public Term(OwnBranchStudent student, int feePaidUpToMonth)
        {
            // OrderID -1000 lists this term first; FeePaiduptoMonth is the month fees must be paid
            // up to, and AlertMessage is what the refusal shows.
            ID = Site.Insert("INSERT INTO mstExamTerm (TermName, OrderID, FeePaiduptoMonth, AlertMessage) VALUES (@n, -1000, @m, 'P057 fees are due')",
                ("@n", Name), ("@m", feePaidUpToMonth));
            // The publish row matches the term by name for the student's year, branch and class,
            // dated yesterday so results are already out.
            Site.Insert("INSERT INTO mstExamTermResultPublish (FY, BranchID, ClassID, TermName, ResultPublishDate) VALUES (@fy, @b, @c, @n, CURDATE() - INTERVAL 1 DAY)",
                ("@fy", student.FY), ("@b", student.BranchID), ("@c", student.ClassID), ("@n", Name));
            Subject = Site.Insert("INSERT INTO mstExamSubject (SubjectName) VALUES (@s)", ("@s", SubjectName));
            Unit = Site.Insert("INSERT INTO mstExamUnit (FY, ExamClassGroupID, UnitName, TermID) VALUES (@fy, 0, 'P057 Unit', @t)", ("@fy", student.FY), ("@t", ID));
            // The student scores 42 of 50 in the subject for this term's unit.
            Site.Insert("INSERT INTO tblExamMarksEntry (FY, AdmissionID, SubjectID, UnitID, TMarks, PMarks) VALUES (@fy, @a, @s, @u, '50', '42')",
                ("@fy", student.FY), ("@a", student.ID), ("@s", Subject), ("@u", Unit));
            // The only receipt covers month 4: a term needing month 4 prints, while one needing
            // month 6 is refused.
            Site.Insert("INSERT INTO tblFee (FY, BranchID, AdmissionID, ReceiptNo, ReceiptDate, FeeType, Months, TotalAmount, PaidAmount, PayMode) " +
                "VALUES (@fy, @b, @a, 'R057', '2025-04-10', 'Regular', '4', 1000, 1000, 'Cash')", ("@fy", student.FY), ("@b", student.BranchID), ("@a", student.ID));
        }

        public void Dispose()
        {
            // Marks go before the unit, and the publish row is found by the term's name before the
            // term itself is deleted.
            Site.Sql("DELETE FROM tblExamMarksEntry WHERE UnitID = @u", ("@u", Unit));
            Site.Sql("DELETE FROM mstExamUnit WHERE ID = @u", ("@u", Unit));
            Site.Sql("DELETE FROM mstExamSubject WHERE ID = @s", ("@s", Subject));
            Site.Sql("DELETE FROM mstExamTermResultPublish WHERE TermName = @n", ("@n", Name));
            Site.Sql("DELETE FROM mstExamTerm WHERE ID = @t", ("@t", ID));
        }
    }

    [Fact]
    public void PrintsTheTermsReportCardThroughTheReportViewer()
    {
        using var student = new OwnBranchStudent();
        using var term = new Term(student, 4);
        var site = student.SignIn().Event("lnkrptcard");
        // Choosing the term and pressing print opens the report viewer, which must show the
        // subject and the mark 42.
        site.Set("ddlTerm", term.ID.ToString()).Click("btnprintReportCard");
        Assert.Equal("/elsaTec/ReportViewer.aspx", site.Location);
        Assert.Contains(term.SubjectName, site.Html);
        Assert.Contains("42", site.Html);
    }

    [Fact]
    public void RefusesTheReportCardWhileFeesAreNotPaidFarEnough()
    {
        using var student = new OwnBranchStudent();
        using var term = new Term(student, 6);
        var site = student.SignIn().Event("lnkrptcard");
        site.Set("ddlTerm", term.ID.ToString()).Click("btnprintReportCard");
        // Fees paid only through month 4 fall short of 6, so the page stays on Student.aspx with
        // the term's alert and no print button.
        Assert.Equal("/Parent/Student.aspx", site.Location);
        Assert.Contains("P057 fees are due", site.Html);
        Assert.DoesNotContain("btnprintReportCard", site.Html);
    }
}


public class ParentOnlineTestTests
{
    /// <summary>Adds a question to the test on SchoolOnline/SetQuestion: an objective one with two options, the
    /// second right, when options are given, else a subjective one.</summary>
    static void Question(long cls, long sec, long subject, long test, string text, params string[] options)
    {
        // Each question signs staff in afresh and opens a new entry; choosing the subject posts
        // back so the test list fills.
        var site = Site.SignIn().Get("/SchoolOnline/SetQuestion.aspx").Click("btnAddNew");
        site.Set("ddlclass", cls.ToString()).Set("ddlsection", sec.ToString()).Set("ddlexamsubject", subject.ToString()).Event("ddlexamsubject");
        site.Set("ddlexamtitle", test.ToString()).Set("txtQsnDesc", text).Set("ddlQuesType", options.Length > 0 ? "Objective" : "Subjective").Event("ddlQuesType");
        if (options.Length > 0)
        {
            // Asking for two options posts back to render the option grid; its text box names are
            // read from the page in order and filled directly in Fields.
            site.Set("ddlOptions", "2").Event("ddlOptions");
            var fields = Regex.Matches(site.Html, @"name=""([^""]*GrdOptions[^""]*txtText)""").Select(m => m.Groups[1].Value).ToList();
            site.Fields[fields[0]] = options[0];
            site.Fields[fields[1]] = options[1];
            // rbtnOpt2 marks the second option as right, which the test later expects as
            // CorrectAns "2".
            site.Pick("rbtnOpt2");
        }
        Assert.Contains("Record Saved Successfully", site.Set("txtMarks", "2").Click("btnSave").Html);
    }

    [Fact]
    public void TheStudentAnswersTheTestFromThePortalOnceAndTheAnswersAwaitMarking()
    {
        // Everything is named with one tag; the class, section, subject and admission (branch 1)
        // have no fixture, so the finally block removes them.
        string tag = Guid.NewGuid().ToString("N")[..8].ToUpper(), fy = Site.NewestFinancialYear();
        string test = "P057 Test " + tag, name = "P057 Pupil " + tag, objective = "P057 What is 2+3? " + tag, subjective = "P057 Name a prime. " + tag;
        long cls = Site.Insert("INSERT INTO mstClass (BranchID, Class, OrderID) VALUES (1, @c, 9990)", ("@c", "P057 Class " + tag));
        long sec = Site.Insert("INSERT INTO mstMasters (TableName, ShortName, FullName) VALUES ('Section', 'P057', @s)", ("@s", "P057 Sec " + tag));
        long subject = Site.Insert("INSERT INTO mstExamSubject (SubjectName, OrderID) VALUES (@s, 9990)", ("@s", "P057 Subject " + tag));
        long student = Site.Insert("INSERT INTO tblAdmission (FY, BranchID, AdmissionNo, StudentName, SPassword, AdmitClassID, AdmitSectionID) " +
            "VALUES (@fy, 1, @no, @n, 'pw057', @c, @s)", ("@fy", fy), ("@no", "P057T" + tag), ("@n", name), ("@c", cls), ("@s", sec));
        try
        {
            // Staff create the test: ddlexamtitle here takes the subject ID, and the test runs 30
            // minutes and is active.
            var staff = Site.SignIn().Get("/SchoolOnline/OnlineTestSetQuestion.aspx").Click("btnAddNew");
            staff.Set("ddlclass", cls.ToString()).Set("ddlsection", sec.ToString()).Set("ddlexamtitle", subject.ToString())
                .Set("txtExamTitle", test).Set("txtTotminute", "30").Set("ddlIsActive", "True").Click("btnSave");
            Assert.Contains("Record Saved Successfully", staff.Html);
            // Site.Count reads the new test's ID by its unique title.
            long testId = Site.Count("SELECT ID FROM tblOnlineTestTitle WHERE ExamTitle = @t", ("@t", test));
            Question(cls, sec, subject, testId, objective, "Four", "Five");
            Question(cls, sec, subject, testId, subjective);

            // The parent starts the test in the portal's online tests; it opens in a new window.
            var parent = new Site().Get("/Parent/Login.aspx").Set("txtUName", "P057T" + tag).Click("btnLogin").Set("txtpwd", "pw057").Click("btnLogin");
            // lnkOnlineTest opens the list, and RowLink finds the lnkStart postback in the row
            // holding this test's title.
            parent.Event("lnkOnlineTest").Event(Site.RowLink(parent.Html, test, "lnkStart"));
            // The start postback answers with a window.open script; the path after '../' is
            // unescaped and made rooted, e.g. '../StudentTest.aspx?…' becomes
            // '/StudentTest.aspx?…'.
            string url = "/" + Regex.Unescape(Regex.Match(parent.Html, @"window\.open \('\.\./([^']*)'").Groups[1].Value);
            Assert.StartsWith("/StudentTest.aspx?", url);
            parent.Get(url);
            Assert.Contains(test, parent.Html);
            Assert.Contains(">Five<", parent.Html);
            // FieldAfter finds the radio list after the objective question's text and the answer
            // box after the subjective one's; value 2 picks "Five".
            parent.Set(Site.FieldAfter(parent.Html, objective, "rblOptions"), "2").Set(Site.FieldAfter(parent.Html, subjective, "txtAnswer"), "Seven " + tag).Click("btnSubmit");
            Assert.Contains("Test submitted.", parent.Html);
            // Answers are matched by test, student and question text, and each must be dated yet
            // unmarked (Marks IS NULL).
            const string answer = "SELECT a.Answer FROM tblOnlineTestAnswer a JOIN tblOnlineTestQuestion q ON q.ID = a.QuestionID " +
                "WHERE a.ExamTitleID = @t AND a.AdmissionID = @a AND q.QuestionDesc = @q AND a.AnsDate IS NOT NULL AND a.Marks IS NULL";
            Assert.Equal("2", Site.Text(answer, ("@t", testId), ("@a", student), ("@q", objective)));
            // The objective answer equals the stored CorrectAns, yet it too stays unmarked.
            Assert.Equal("2", Site.Text("SELECT CorrectAns FROM tblOnlineTestQuestion WHERE QuestionDesc = @q", ("@q", objective)));
            Assert.Equal("Seven " + tag, Site.Text(answer, ("@t", testId), ("@a", student), ("@q", subjective)));

            // The teacher finds the student with those answers to mark.
            var marks = Site.SignIn().Get("/OnlineTestMarks.aspx").Set("ddlClass", cls.ToString()).Set("ddlsection", sec.ToString())
                .Set("ddlSubject", subject.ToString()).Event("ddlSubject").Set("ddlExamTitle", testId.ToString()).Event("ddlExamTitle");
            // Choosing the subject and then the test posts back each time; the student must be
            // listed, and lnkAnswers must show the subjective answer.
            Assert.Contains(name, marks.Html);
            Assert.Contains("Seven " + tag, marks.Event("lnkAnswers").Html);

            // Opened again, the test is not taken again.
            parent.Get(url);
            // The same URL now shows the submitted notice without a submit button, and the student
            // still has exactly two answer rows.
            Assert.Contains("This test has already been submitted.", parent.Html);
            Assert.DoesNotContain("btnSubmit", parent.Html);
            Assert.Equal(2L, Site.Count("SELECT COUNT(*) FROM tblOnlineTestAnswer WHERE AdmissionID = @a", ("@a", student)));
        }
        finally
        {
            // Cleanup runs child to parent: answers, then the questions and test titles of this
            // class, then the admission, subject, section and class.
            Site.Sql("DELETE FROM tblOnlineTestAnswer WHERE AdmissionID = @a", ("@a", student));
            Site.Sql("DELETE FROM tblOnlineTestQuestion WHERE ExamTitleID IN (SELECT ID FROM tblOnlineTestTitle WHERE ClassID = @c)", ("@c", cls));
            Site.Sql("DELETE FROM tblOnlineTestTitle WHERE ClassID = @c", ("@c", cls));
            Site.Sql("DELETE FROM tblAdmission WHERE ID = @a", ("@a", student));
            Site.Sql("DELETE FROM mstExamSubject WHERE ID = @s", ("@s", subject));
            Site.Sql("DELETE FROM mstMasters WHERE ID = @s", ("@s", sec));
            Site.Sql("DELETE FROM mstClass WHERE ID = @c", ("@c", cls));
        }
    }
}
