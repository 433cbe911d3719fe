/*
 * Checks that the parent master page's log-out button returns a signed-in parent to the sign-in
 * page, which the student info page then redirects to as well.
 */
using Xunit;

namespace Tests;

public class ParentMasterTests
{
    [Fact]
    public void SignOutEndsTheParentsSession()
    {
        using var student = new ParentPortalStudent();
        var site = student.SignIn().Get("/Parent/StudentInfo.aspx");
        Assert.Contains(">Feedback</a>", site.Html);

        site.Click("btnLogOut");
        Assert.Equal("/Parent/Login.aspx", site.Location);
        Assert.Equal("/Parent/Login.aspx", site.Get("/Parent/StudentInfo.aspx").Location);
    }
}
