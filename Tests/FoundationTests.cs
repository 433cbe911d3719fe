/*
 * End-to-end tests drive the running site through the Site helper. They sign in, follow redirects
 * and read the returned HTML, and they seed or remove database rows directly with Site.Sql. Test
 * parallelization is turned off for the whole assembly because tests share one database and seed
 * rows with fixed IDs (99, 50, 900) that would collide if run at once. Each test that seeds rows
 * deletes them in a finally block, so later tests see the data as it was.
 */
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests;

public class SignInTests
{
    [Fact]
    public void AdminSignsInAndReachesTheChosenDashboardWithItsMenu()
    {
        // Only the module is given, so the helper's default credentials are used. The module
        // picked at sign-in decides where the redirect lands, here the payroll dashboard.
        var site = Site.SignIn(module: "RbPayroll");
        Assert.Equal("/PayrollDashboard.aspx", site.Location);
        Assert.Contains("class=\"menu\"", site.Html);
        Assert.Contains("admin", site.Html);
    }

    [Fact]
    public void FrontDeskDashboardShowsCountsFromTheDatabase()
    {
        var site = Site.SignIn(module: "RbSchool");
        Assert.Equal("/Dashboard.aspx", site.Location);
        // The pattern needs the label's text to be digits only, so a blank or an error text in
        // place of the count fails.
        Assert.Matches("lblAdmissionCount\"[^>]*>\\d+<", site.Html);
    }

    [Fact]
    public void WrongPasswordStaysOnTheSignInPage()
    {
        var site = Site.SignIn(password: "wrong");
        // An empty Location means no redirect happened, so the response is the sign-in page
        // itself.
        Assert.Equal("", site.Location);
        Assert.Contains("Invalid UserName OR Password", site.Html);
    }

    [Fact]
    public void PageReachedWithoutSigningInGoesBackToSignIn()
    {
        // A fresh Site carries no cookies, so this request is unauthenticated.
        Assert.Equal("/Login.aspx", new Site().Get("/Dashboard.aspx").Location);
    }

    [Fact]
    public void SignInCookiesKeepTheUserOnlyAsTheSiteWroteThem()
    {
        var uri = new System.Uri(Site.Url);
        var signedIn = Site.SignIn().Cookies.GetCookies(uri);
        // The sign-in cookies must not hold the plain password or user type values.
        Assert.NotEqual("admin123", signedIn["Password"].Value);
        Assert.NotEqual("Admin", signedIn["UserType"].Value);

        // A new session is filled from the sign-in cookies.
        var later = new Site();
        // Every cookie except the session ID is copied into a new Site. Signing in can then only
        // succeed by rebuilding the session from the site's own cookies.
        foreach (System.Net.Cookie cookie in signedIn)
            if (cookie.Name != "ASP.NET_SessionId") later.Cookies.Add(uri, new System.Net.Cookie(cookie.Name, cookie.Value));
        Assert.Equal("", later.Get("/Dashboard.aspx").Location);

        // Cookies of the browser's own making sign no one in.
        foreach (string page in new[] { "/Dashboard.aspx", "/Exam/StaffPunchDetails.aspx" })
        {
            // Each cookie name gets a plausible plain value, with UserType set to Admin. Both
            // pages, one of them in a subfolder, must still redirect to sign-in.
            var madeUp = new Site();
            foreach (string name in new[] { "UserID", "UserType", "UserName", "Password", "FY", "ID", "BranchName" })
                madeUp.Cookies.Add(uri, new System.Net.Cookie(name, name == "UserType" ? "Admin" : "1"));
            Assert.Equal("/Login.aspx", madeUp.Get(page).Location);
        }
    }
}

public class SignInRuleTests
{
    [Fact]
    public void SuspendedAccountCannotSignIn()
    {
        // A paid-status row whose due date is three days past is the case sign-in must reject as
        // suspended. The fixed ID 99 lets the finally block delete exactly this row.
        Site.Sql("INSERT INTO tblPaymentStatus (ID, Schoolname, Duedate, PaidStatus) VALUES (99, 'Test School', CURDATE() - INTERVAL 3 DAY, TRUE)");
        try
        {
            var site = Site.SignIn();
            Assert.Equal("", site.Location);
            Assert.Contains("Your Account is Suspended", site.Html);
        }
        finally
        {
            Site.Sql("DELETE FROM tblPaymentStatus WHERE ID = 99");
        }
    }

    [Fact]
    public void UserIsRefusedAModuleWithoutPermission()
    {
        // User 50 may use FrontDesk but not Library. The same credentials then succeed for
        // RbSchool and fail for RbLibrary, so permission is checked per module.
        Site.Sql("INSERT INTO mstUser (ID, EmpID, UserName, Password, UserType, Active) VALUES (50, 50, 'clerk', 'clerk1', 'User', TRUE)");
        Site.Sql("INSERT INTO mstModulePermission (UserID, FrontDesk, Library) VALUES (50, TRUE, FALSE)");
        try
        {
            Assert.Equal("/Dashboard.aspx", Site.SignIn("clerk", "clerk1", "RbSchool").Location);
            var refused = Site.SignIn("clerk", "clerk1", "RbLibrary");
            Assert.Equal("", refused.Location);
            Assert.Contains("Permission denied for this user for this module", refused.Html);
        }
        finally
        {
            // The permission row is deleted before the user row it refers to.
            Site.Sql("DELETE FROM mstModulePermission WHERE UserID = 50");
            Site.Sql("DELETE FROM mstUser WHERE ID = 50");
        }
    }
}

public class ReportViewerTests
{
    [Fact]
    public void ReportViewerShowsAReportBuiltFromTheRows()
    {
        Site.Sql("INSERT INTO tblAdmission (ID, FY, BranchID, AdmissionNo, StudentName, AdmitClassID) VALUES (900, '2025-2026', 1, 'A-900', 'Asha Report', 1)");
        // Days 1 to 3 of month 5 are marked P, P, A. The summary row should therefore show 2
        // present and then 1 absent after the student's name cell.
        Site.Sql("INSERT INTO tblStudentAttendance (FY, AdmissionID, MonthID, `1`, `2`, `3`) VALUES ('2025-2026', 900, 5, 'P', 'P', 'A')");
        try
        {
            var site = Site.SignIn();
            // ClassID, SectionID and BranchID are passed empty.
            site.Get("/elsaTec/ReportViewer.aspx?value=StudentAttendanceSummary&ClassID=&SectionID=&BranchID=&ToMonth=5&Month=5&TD=01-05-2026");
            Assert.Contains("Asha Report", site.Html);
            Assert.Matches("<td>Asha Report</td>.*<td>2</td><td>1</td>", site.Html);
        }
        finally
        {
            Site.Sql("DELETE FROM tblStudentAttendance WHERE AdmissionID = 900");
            Site.Sql("DELETE FROM tblAdmission WHERE ID = 900");
        }
    }
}
