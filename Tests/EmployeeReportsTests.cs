/*
 * Checks that the menu shown after sign-in links to the employee reports page, and that the page
 * loads with its branch, service category and preview controls.
 */
using Xunit;

namespace Tests;

public class EmployeeReportsTests
{
    [Fact]
    public void TheEmployeeReportsPageOpensFromTheMenu()
    {
        var site = Site.SignIn();
        Assert.Contains("Masters/Employee/EmployeeReports.aspx", site.Html);
        site.Get("/Masters/Employee/EmployeeReports.aspx");
        Assert.Equal(System.Net.HttpStatusCode.OK, site.Status);
        Assert.Contains("ddlBranch", site.Html);
        Assert.Contains("ddlServiceCategory", site.Html);
        Assert.Contains("btnPreview", site.Html);
    }
}
