/*
 * Covers the class-teacher assignment page, the online payment status page and the result
 * dashboard, with signed-in and anonymous sessions. Each assignment test inserts a teacher, a
 * class and a section that share one fixed ID, and sometimes an assignment row. It then acts on
 * the page, checks mstAssignClassTeacher and removes everything by that ID.
 */
using Xunit;

namespace Tests;

/// <summary>Fees/AssignClassTeacher.aspx: a teacher's class, section, class-teacher and incharge for the year.</summary>
public class AssignClassTeacherTests
{
    // Each test has its own teacher, class and section (ids 81xx) on the seeded branch 1.
    static void Given(int id)
    {
        // The same ID goes to the employee, the class and the section, so one number selects all
        // three in the dropdowns and in the seeded assignment.
        Site.Sql("INSERT INTO mstEmployee (ID, BranchID, EmpFullName) VALUES (@id, 1, @name)", ("@id", id), ("@name", "P008 Teacher " + id));
        Site.Sql("INSERT INTO mstClass (ID, BranchID, Class, OrderID) VALUES (@id, 1, @name, 1)", ("@id", id), ("@name", "P008 Class " + id));
        Site.Sql("INSERT INTO mstMasters (ID, TableName, ShortName, FullName) VALUES (@id, 'Section', 'P8', @name)", ("@id", id), ("@name", "P008 Sec " + id));
    }

    static void Assigned(int id, string incharge)
    {
        // The assignment is seeded for 2025-2026 on branch 1 with the class-teacher flag set to
        // Yes. Only the incharge flag varies between tests.
        Site.Sql("INSERT INTO mstAssignClassTeacher (FY, BranchID, EmpID, ClassID, SectionID, IsCT, IsIncharge) VALUES ('2025-2026', 1, @id, @id, @id, 'Yes', @inc)",
            ("@id", id), ("@inc", incharge));
    }

    static void CleanUp(int id)
    {
        // The assignment is deleted first, before the masters it refers to.
        Site.Sql("DELETE FROM mstAssignClassTeacher WHERE EmpID = @id", ("@id", id));
        Site.Sql("DELETE FROM mstMasters WHERE ID = @id", ("@id", id));
        Site.Sql("DELETE FROM mstClass WHERE ID = @id", ("@id", id));
        Site.Sql("DELETE FROM mstEmployee WHERE ID = @id", ("@id", id));
    }

    // Opens the page with its list narrowed to the given teacher.
    static Site OpenFor(int id) =>
        Site.SignIn().Get("/Fees/AssignClassTeacher.aspx").Set("ddlTeacherid", id.ToString()).Event("ddlTeacherid");

    /// <summary>
    /// The caller's condition is pasted into the query text, so passing "1 = 1" counts every
    /// assignment of the teacher.
    /// </summary>
    static long Count(string where, int id) =>
        Site.Count("SELECT COUNT(*) FROM mstAssignClassTeacher a WHERE a.EmpID = @id AND " + where, ("@id", id));

    [Fact]
    public void AssigningATeacherSavesItAndListsIt()
    {
        Given(8101);
        try
        {
            var site = Site.SignIn().Get("/Fees/AssignClassTeacher.aspx");
            Assert.Contains("Assign Class Teacher", site.Html);
            site.Click("btnADD")
                .Set("ddlTeacher", "8101").Set("ddlclassTeacher", "Yes").Set("ddlClass", "8101").Set("ddlSection", "8101").Set("ddlIncharge", "Yes")
                .Click("btnSave");
            Assert.Contains("Assign Class Successfully", site.Html);
            Assert.Equal(1, Count("a.ClassID = 8101 AND a.SectionID = 8101 AND a.IsCT = 'Yes' AND a.IsIncharge = 'Yes'", 8101));
            site.Set("ddlTeacherid", "8101").Event("ddlTeacherid");
            // After filtering by the teacher, the grid row must show, in order, the teacher,
            // branch MAIN, the class, the section and both Yes flags.
            Assert.Matches("<td>P008 Teacher 8101</td><td>MAIN</td><td>P008 Class 8101</td><td>P008 Sec 8101</td><td>Yes</td><td>Yes</td>", site.Html);
        }
        finally { CleanUp(8101); }
    }

    [Fact]
    public void EditingAnAssignmentUpdatesIt()
    {
        Given(8102);
        Assigned(8102, "Yes");
        try
        {
            var site = OpenFor(8102).Event("lnkEdit");
            // The edit link changes the save button's caption to Update.
            Assert.Matches("btnSave\" value=\"Update\"", site.Html);
            site.Set("ddlIncharge", "No").Set("ddlclassTeacher", "No").Click("btnSave");
            Assert.Contains("Record Updated Successfully", site.Html);
            Assert.Equal(1, Count("a.IsCT = 'No' AND a.IsIncharge = 'No' AND a.ClassID = 8102", 8102));
        }
        finally { CleanUp(8102); }
    }

    [Fact]
    public void RemovingTheInchargeKeepsTheClassTeacher()
    {
        Given(8103);
        Assigned(8103, "Yes");
        try
        {
            // The row is seeded with incharge Yes. Removing the incharge should change only
            // IsIncharge and leave IsCT at Yes.
            var site = OpenFor(8103).Event("lnkDeleteIncharge");
            Assert.Contains("Class Incharge Removed Successfully", site.Html);
            Assert.Equal(1, Count("a.IsIncharge = 'No' AND a.IsCT = 'Yes'", 8103));
        }
        finally { CleanUp(8103); }
    }

    [Fact]
    public void RemovingTheClassTeacherTakesTheAssignmentOut()
    {
        Given(8104);
        // The row is seeded with incharge No, so removing the class teacher should delete it
        // outright and drop it from the grid.
        Assigned(8104, "No");
        try
        {
            var site = OpenFor(8104).Event("lnkDeleteClassSec");
            Assert.Contains("Class Teacher Removed Successfully", site.Html);
            Assert.Equal(0, Count("1 = 1", 8104));
            Assert.DoesNotContain("<td>P008 Teacher 8104</td>", site.Html);
        }
        finally { CleanUp(8104); }
    }
}

public class AssignClassTeacherRuleTests
{
    [Fact]
    public void AssigningWithoutChoosingATeacherIsRefused()
    {
        // With the teacher dropdown at 0, the page must answer with its failure message.
        var site = Site.SignIn().Get("/Fees/AssignClassTeacher.aspx").Click("btnADD").Set("ddlTeacher", "0").Click("btnSave");
        Assert.Contains("Assign Class Not Successfully", site.Html);
    }

    [Fact]
    public void GoingToABlankPageNumberIsRefused()
    {
        var site = Site.SignIn().Get("/Fees/AssignClassTeacher.aspx").Set("txtPageNo", "").Click("btnGo");
        Assert.Contains("Can't go by Zero(0) or blank text.", site.Html);
    }

    [Fact]
    public void PageReachedWithoutSigningInGoesBackToSignIn()
    {
        // A new Site has not signed in, so the page should redirect to the login page.
        Assert.Equal("/Login.aspx", new Site().Get("/Fees/AssignClassTeacher.aspx").Location);
    }
}

/// <summary>GetApiData.aspx: asks the payment gateway (its local stand-in) about an online transaction.</summary>
public class PaymentStatusTests
{
    [Fact]
    public void AskingAboutATransactionShowsItUnpaid()
    {
        var site = Site.SignIn().Get("/GetApiData.aspx")
            .Set("mercid", "M8001").Set("merchant_txnId", "TXN-8001").Set("privatekey", "key8001").Click("btnsubmit");
        // The checks look at the span contents whose ids end in TRANSACTIONID2 and
        // TRANSACTIONPAYMENTSTATUS2.
        Assert.Contains("TRANSACTIONID2\">TXN-8001<", site.Html);
        Assert.Contains("TRANSACTIONPAYMENTSTATUS2\">UNPAID<", site.Html);
    }

    [Fact]
    public void AskingWithoutAMerchantIdShowsNoTransaction()
    {
        var site = Site.SignIn().Get("/GetApiData.aspx")
            .Set("mercid", "").Set("merchant_txnId", "TXN-8002").Set("privatekey", "key8002").Click("btnsubmit");
        // A blank merchant ID makes the request fail with status 500, and no payment status is
        // shown.
        Assert.Equal(System.Net.HttpStatusCode.InternalServerError, site.Status);
        Assert.DoesNotContain("UNPAID", site.Html);
    }
}

/// <summary>ResultDashboard.aspx: the results module's start page.</summary>
public class ResultDashboardTests
{
    [Fact]
    public void SigningInToResultsOpensTheResultDashboard()
    {
        var site = Site.SignIn(module: "RbResult");
        // Choosing the RbResult module at sign-in should land on the result dashboard.
        Assert.Equal("/ResultDashboard.aspx", site.Location);
        Assert.Contains("Result Dashboard", site.Html);
    }

    [Fact]
    public void ResultDashboardWithoutSigningInGoesBackToSignIn()
    {
        Assert.Equal("/Login.aspx", new Site().Get("/ResultDashboard.aspx").Location);
    }
}
