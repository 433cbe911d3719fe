/*
 * Exercises the account report wizard with a signed-in session against the database. One test
 * seeds three vouchers and checks that a July cash payment list shows only the July payment. The
 * other creates a user whose only module right is FrontDesk and checks that the page refuses that
 * user. Each test removes its rows in a finally block, so a failed assertion leaves nothing
 * behind.
 */
using System;
using Xunit;

namespace Tests;

/// <summary>Test data of the account report wizard's tests (Reports/Account/AccountReportWizard.aspx, the account reports page).</summary>
static class AccountReportWizardDb
{
    /// <summary>
    /// Appends the first 8 of the 32 hex digits of a new GUID, e.g. "P034 July" becomes "P034 July
    /// 3f9a1c0b", so each run's rows can be found in the page without matching rows left by earlier
    /// runs.
    /// </summary>
    public static string Unique(string prefix) => prefix + " " + Guid.NewGuid().ToString("N")[..8];
}

public class AccountReportWizardTests
{
    [Fact]
    public void PaymentListShowsTheYearsPaymentsOfTheDates()
    {
        // Three vouchers fall in the same year: a payment (Type P) inside the date range, a
        // payment in August outside it, and a receipt (Type R) inside it. Only the first should
        // appear in the list.
        string inJuly = AccountReportWizardDb.Unique("P034 July"), inAugust = AccountReportWizardDb.Unique("P034 August"), receipt = AccountReportWizardDb.Unique("P034 Receipt");
        // The value Site.Insert returns is used as the row's ID by the cleanup delete.
        long a = Site.Insert("INSERT INTO tblVoucher (FY, Type, VoucherNo, Voucherdate, Amountgivento, Amount, Paymentmode) VALUES ('2025-2026', 'P', 1, '2025-07-10', @n, 777, 'Cash')", ("@n", inJuly));
        long b = Site.Insert("INSERT INTO tblVoucher (FY, Type, VoucherNo, Voucherdate, Amountgivento, Amount, Paymentmode) VALUES ('2025-2026', 'P', 2, '2025-08-10', @n, 888, 'Cash')", ("@n", inAugust));
        long c = Site.Insert("INSERT INTO tblVoucher (FY, Type, VoucherNo, Voucherdate, Amountgivento, Amount, Paymentmode) VALUES ('2025-2026', 'R', 1, '2025-07-11', @n, 999, 'Cash')", ("@n", receipt));
        try
        {
            var site = Site.SignIn();
            Assert.Contains("Reports/Account/AccountReportWizard.aspx", site.Html);
            // Dates go in day first, so 01/07/2025 to 31/07/2025 covers the 10 and 11 July
            // vouchers but not the one on 10 August.
            site.Get("/Reports/Account/AccountReportWizard.aspx")
                .Pick("rbPayment").Set("txtFromDate", "01/07/2025").Set("txtToDate", "31/07/2025").Set("ddlMode", "Cash").Click("btnPreview");
            Assert.Equal("/elsaTec/ReportViewer.aspx", site.Location);
            Assert.Contains(inJuly, site.Html);
            Assert.DoesNotContain(inAugust, site.Html);
            Assert.DoesNotContain(receipt, site.Html);
        }
        finally
        {
            Site.Sql("DELETE FROM tblVoucher WHERE ID IN (@a, @b, @c)", ("@a", a), ("@b", b), ("@c", c));
        }
    }

    [Fact]
    public void AUserWithoutRightsIsRefusedThePage()
    {
        // Spaces are removed so the user name is a single word, e.g. "p034acc3f9a1c0b".
        string user = AccountReportWizardDb.Unique("p034acc").Replace(" ", "");
        long id = Site.Insert("INSERT INTO mstUser (EmpID, UserName, Password, UserType, Active) VALUES (0, @u, 'p034pw', 'User', TRUE)", ("@u", user));
        // The permission row grants FrontDesk only, which the page must treat as having no right
        // to it.
        Site.Sql("INSERT INTO mstModulePermission (UserID, FrontDesk) VALUES (@id, TRUE)", ("@id", id));
        try
        {
            var site = Site.SignIn(user, "p034pw").Get("/Reports/Account/AccountReportWizard.aspx");
            Assert.Contains("Permission Denied...You can", site.Html);
            Assert.DoesNotContain("value=\"Preview\"", site.Html);
        }
        finally
        {
            Site.Sql("DELETE FROM mstModulePermission WHERE UserID = @id", ("@id", id));
            Site.Sql("DELETE FROM mstUser WHERE ID = @id", ("@id", id));
        }
    }
}
