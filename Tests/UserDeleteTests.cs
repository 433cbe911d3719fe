/*
 * Each test inserts a parent PIN row on branch 1 for a mobile number from
 * AdministrationDb.Mobile(), fills the delete page's school code, mobile and PIN fields, clicks
 * btndlt, then checks the page's alert text and whether the row still exists.
 */
using System;
using Xunit;

namespace Tests;

public class UserDeleteTests
{
    /// <summary>
    /// Reads branch 1's ShortCode so the school code matches the BranchID of 1 in the inserted
    /// rows.
    /// </summary>
    static string SchoolCode() => Site.Text("SELECT ShortCode FROM mstBranch WHERE ID = 1");

    [Fact]
    public void AppUserIsDeletedWithTheSchoolCodeMobileAndPin()
    {
        string mobile = AdministrationDb.Mobile();
        long id = Site.Insert("INSERT INTO tblGenerateAppPin (UserType, MobileNo, PIN, BranchID) VALUES ('Parent', @m, '4455', 1)", ("@m", mobile));
        try
        {
            var site = new Site().Get("/AppServices/UserDelete.aspx")
                .Set("txtSchoolCode", SchoolCode()).Set("txtUserName", mobile).Set("txtPin", "4455").Click("btndlt");
            Assert.Contains("Your app account has been deleted.", AdministrationDb.Alerts(site.Html));
            Assert.Equal(0, Site.Count("SELECT COUNT(*) FROM tblGenerateAppPin WHERE ID = @id", ("@id", id)));
        }
        finally
        {
            // Runs whether or not the assertions pass.
            Site.Sql("DELETE FROM tblGenerateAppPin WHERE ID = @id", ("@id", id));
        }
    }

    [Fact]
    public void WrongPinIsRefused()
    {
        string mobile = AdministrationDb.Mobile();
        long id = Site.Insert("INSERT INTO tblGenerateAppPin (UserType, MobileNo, PIN, BranchID) VALUES ('Parent', @m, '4455', 1)", ("@m", mobile));
        try
        {
            // The PIN 4456 differs from the stored 4455 while the school code and mobile match.
            var site = new Site().Get("/AppServices/UserDelete.aspx")
                .Set("txtSchoolCode", SchoolCode()).Set("txtUserName", mobile).Set("txtPin", "4456").Click("btndlt");
            Assert.Contains("Invalid Credentials!", AdministrationDb.Alerts(site.Html));
            // A count of 1 shows the refused request left the row in place.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM tblGenerateAppPin WHERE ID = @id", ("@id", id)));
        }
        finally
        {
            Site.Sql("DELETE FROM tblGenerateAppPin WHERE ID = @id", ("@id", id));
        }
    }
}
