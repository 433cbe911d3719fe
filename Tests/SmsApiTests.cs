/*
 * Exercises the gateway-settings master page end to end. Each test signs in, drives the page's
 * buttons and fields through Site, then checks the returned HTML and, where needed, the mstSmsAPI
 * table directly. Rows are keyed by a user name from Unique, so a test matches only its own row
 * and none from other tests or from real data. AddRow seeds a row by SQL for the edit and delete
 * tests. Every test that can create a row deletes it by that name in finally, whether or not the
 * assertions pass.
 */
using System;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests;

/// <summary>Masters/SMS_API.aspx: the SMS/e-mail gateway settings (USP_SmsAPI, table mstSmsAPI).</summary>
public class SmsApiTests
{
    /// <summary>
    /// Puts ten hex characters of a fresh GUID after the prefix, giving a 14-character user name no
    /// other run shares. It holds no regex metacharacters, so it can go straight into the
    /// Assert.Matches pattern below.
    /// </summary>
    static string Unique() => "t010" + Guid.NewGuid().ToString("N").Substring(0, 10);

    /// <summary>
    /// Seeds the row by SQL rather than through the page, with sender SCHOOL and count 5, so the
    /// edit test can see both values replaced. The URL points at the test site's own gateway path,
    /// with [mob] and [msg] placeholders.
    /// </summary>
    static void AddRow(string user) =>
        Site.Sql("INSERT INTO mstSmsAPI (USERNAME, PASSWORD, SENDERID, MobCount, URL, Active, NewAdmSMS, RegistrationSMS) VALUES (@u, 'pw', 'SCHOOL', 5, '" + Site.Url + "/sms-gateway.axd?mobile=[mob]&msg=[msg]', 'Yes', 'Yes', 'No')",
            ("@u", user));

    static void Remove(string user) => Site.Sql("DELETE FROM mstSmsAPI WHERE USERNAME = @u", ("@u", user));

    /// <summary>
    /// Reads a posted form value by the end of its control name, because ASP.NET prefixes control
    /// IDs with their containers' names joined by $. First throws when no field ends with that ID,
    /// which fails the test.
    /// </summary>
    static string Field(Site site, string id) => site.Fields.First(f => f.Key.EndsWith("$" + id)).Value;

    [Fact]
    public void SaveAddsTheSettingsAndListsThem()
    {
        string user = Unique();
        try
        {
            var site = Site.SignIn().Get("/Masters/SMS_API.aspx").Click("btnAddNew")
                .Set("txtUserID", user).Set("txtPassword", "secret").Set("txtSenderID", "SCHOOL").Set("txtCount", "50")
                .Set("txtAPI", Site.Url + "/sms-gateway.axd?mobile=[mob]&msg=[msg]")
                .Set("ddlRegistration", "No").Set("txtEmailid", "office@example.org").Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Contains(">" + user + "<", site.Html);

            // Opens the new row through its edit link, then reads the stored values back from the
            // form. This shows the count, registration choice and e-mail were saved, not just
            // echoed in the list.
            site.Event(Site.RowLink(site.Html, ">" + user + "<", "lnkEdit"));
            Assert.Equal("50", Field(site, "txtCount"));
            Assert.Equal("No", Field(site, "ddlRegistration"));
            Assert.Equal("office@example.org", Field(site, "txtEmailid"));
        }
        finally { Remove(user); }
    }

    [Fact]
    public void EditThenSaveUpdatesTheRow()
    {
        string user = Unique();
        AddRow(user);
        try
        {
            var site = Site.SignIn().Get("/Masters/SMS_API.aspx");
            site.Event(Site.RowLink(site.Html, ">" + user + "<", "lnkEdit"));
            // The save button's caption becomes Update once a row is open, which shows the page is
            // in edit mode before saving.
            Assert.Contains("value=\"Update\"", site.Html);
            site.Set("txtSenderID", "NEWSND").Set("txtCount", "20").Click("btnSave");
            Assert.Contains("Record Updated Successfully", site.Html);
            // The pattern needs the user, new sender and new count in three adjacent cells of one
            // row, so a stale value in any of them fails the match.
            Assert.Matches(">" + user + "</td><td>NEWSND</td><td>20</td>", site.Html);
        }
        finally { Remove(user); }
    }

    [Fact]
    public void DeleteRemovesTheRow()
    {
        string user = Unique();
        AddRow(user);
        try
        {
            var site = Site.SignIn().Get("/Masters/SMS_API.aspx");
            site.Event(Site.RowLink(site.Html, ">" + user + "<", "lnkDelete"));
            Assert.Contains("Record Deleted Successfully", site.Html);
            Assert.DoesNotContain(">" + user + "<", site.Html);
        }
        finally { Remove(user); }
    }

    /// <summary>Add New offers a number count of 0 (each number its own request), so a save without typing one adds the row.</summary>
    [Fact]
    public void AddNewSavedWithoutTypingACountAddsTheRowWithCountZero()
    {
        string user = Unique();
        try
        {
            var site = Site.SignIn().Get("/Masters/SMS_API.aspx").Click("btnAddNew")
                .Set("txtUserID", user).Set("txtAPI", Site.Url + "/sms-gateway.axd?mobile=[mob]&msg=[msg]").Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            // Reads the stored count from the table, because the success message alone would not
            // show what an untyped count became.
            Assert.Equal(0L, Site.Count("SELECT MobCount FROM mstSmsAPI WHERE USERNAME = @u", ("@u", user)));
        }
        finally { Remove(user); }
    }

    [Fact]
    public void SaveWithoutANumberCountIsRefused()
    {
        string user = Unique();
        try
        {
            // Unlike the test above, the count box is cleared on purpose and no API URL is typed.
            // The save must neither report success nor list the row.
            var site = Site.SignIn().Get("/Masters/SMS_API.aspx").Click("btnAddNew")
                .Set("txtUserID", user).Set("txtCount", "").Click("btnSave");
            Assert.DoesNotContain("Record Saved Successfully", site.Html);
            Assert.DoesNotContain(">" + user + "<", site.Html);
        }
        finally { Remove(user); }
    }

    [Fact]
    public void GoWithABlankPageNumberIsRefused()
    {
        // A blank page number must be answered with the refusal message. No row is created, so
        // there is nothing to clean up.
        var site = Site.SignIn().Get("/Masters/SMS_API.aspx").Set("txtPageNo", "").Click("btnGo");
        Assert.Contains("Can't go by Zero(0) or blank text.", site.Html);
    }
}
