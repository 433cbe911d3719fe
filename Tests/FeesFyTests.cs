/*
 * Checks that after a reset the late fee month page still shows Assign and that pressing it is not
 * refused.
 */
using Xunit;

namespace Tests;

/// <summary>Fees_fy.aspx: the late fee month page.</summary>
public class FeesFyTests
{
    [Fact]
    public void ResetKeepsTheAssignButtonWorking()
    {
        var site = Site.SignIn().Get("/Fees_fy.aspx").Click("btnReset");
        Assert.Contains("value=\"Assign\"", site.Html);
        site.Click("btnSave");
        Assert.DoesNotContain("Permission Denied", site.Html);
        Assert.Contains("Assign Class", site.Html);
    }
}
