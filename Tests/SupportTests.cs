/*
 * Drives the support ticket page as a signed-in browser and checks both what the page shows and
 * the rows it leaves in tblSupport. Tickets are either raised through the page or inserted
 * straight into the table by AddTicket. Each test marks its descriptions with eight random hex
 * characters, so RemoveTickets, run in a finally block, deletes the rows of that test. The re-open
 * tests share EditClosedTicketAsReopened, which lists closed tickets, opens the first one's edit
 * form and switches its status; each test then fills in the reason or leaves it empty.
 */
using System;
using Xunit;

namespace Tests;

/// <summary>Masters_Support (~/Masters/Support.aspx): support tickets raised, listed, searched and re-opened.
/// The page names the client after the installation's licence row (LicenceTo, the seeded school's details).</summary>
public class SupportTests
{
    /// <summary>A ticket of the client (the first licence row) in the signed-in year, in the given status, answered by the given person.</summary>
    static void AddTicket(string desc, string status, string person = null) =>
        Site.Sql(@"INSERT INTO tblSupport (FY, customerName, Date, ComplaintGivenBy, ComplaintContactNo, ComplaintDesc, ComplaintStatus, PelderixResponsePerson)
                   SELECT (SELECT f.FY FROM mstFinancialYear f ORDER BY f.FY DESC LIMIT 1),
                          (SELECT l.LicenceTo FROM mstLicense l ORDER BY l.ID LIMIT 1), NOW(), 'Ravi', '9800000055', @d, @s, @p",
                 ("@d", desc), ("@s", status), ("@p", (object)person ?? DBNull.Value));

    /// <summary>
    /// Deletes every ticket whose description contains the mark anywhere, so a test's second ticket
    /// (such as the description plus " again") goes as well.
    /// </summary>
    static void RemoveTickets(string mark) =>
        Site.Sql("DELETE FROM tblSupport WHERE ComplaintDesc LIKE @m", ("@m", "%" + mark + "%"));

    [Fact]
    public void RaisedTicketIsSavedOpenAndListed()
    {
        string desc = "P055 printer jams " + Guid.NewGuid().ToString("N")[..8];
        // A second user with a fixed ID and only the FrontDesk module right, used below to show
        // that saving without the Support right is refused; the finally block deletes it again.
        Site.Sql("INSERT INTO mstUser (ID, EmpID, UserName, Password, UserType, RoleID, Active) VALUES (55055, 55055, 'p055clerk', 'p055pw', 'User', 55055, TRUE)");
        Site.Sql("INSERT INTO mstModulePermission (UserID, FrontDesk) VALUES (55055, TRUE)");
        try
        {
            var site = Site.SignIn().Get("/Masters/Support.aspx?value=FrontDesk");
            // The new-ticket form only appears after Add New is pressed, so the fields set below
            // exist in the form only from this point.
            site.Click("btnAddnew");
            Assert.Contains(Site.Text("SELECT LicenceTo FROM mstLicense ORDER BY ID LIMIT 1"), site.Html);
            // The post is multipart with a PNG in FileUpload1, as a browser sends it, and it
            // presses Save.
            site.Set("txtComplaintGivenBy", "Meena").Set("txtComplaintContactNo", "9811100055").Set("txtComplaintDesc", desc)
                .Upload("FileUpload1", "screen.png", FrontDeskDb.Png, "btnSave");
            Assert.Contains("Record Saved Successfully.", site.Html);
            Assert.Contains(desc, site.Html);
            // the attachment went over FTP into the site's folder, at the address the ticket keeps
            Assert.Equal(FrontDeskDb.Png, new Site().Get(Site.Text("SELECT img1 FROM tblSupport WHERE ComplaintDesc LIKE @d", ("@d", "%" + desc + "%"))).Body);
            // No status is set on the form, so OPEN here is the status the page gives a new
            // ticket.
            Assert.Equal("OPEN", Site.Scalar("SELECT ComplaintStatus FROM tblSupport WHERE ComplaintDesc LIKE @d", ("@d", "%" + desc + "%")));
            Assert.Equal("Meena", Site.Scalar("SELECT ComplaintGivenBy FROM tblSupport WHERE ComplaintDesc LIKE @d", ("@d", "%" + desc + "%")));

            // a user without the Support right is refused
            site = Site.SignIn("p055clerk", "p055pw").Get("/Masters/Support.aspx?value=FrontDesk");
            site.Click("btnAddnew");
            // A plain Click posts no file; the check below shows the refusal comes before anything
            // is written.
            site.Set("txtComplaintGivenBy", "Meena").Set("txtComplaintContactNo", "9811100055").Set("txtComplaintDesc", desc + " again").Click("btnSave");
            Assert.Contains("Permission Denied...", site.Html);
            // The LIKE pattern also matches the refused "again" description, so a count of 1
            // proves the second save added no row.
            Assert.Equal(1L, Site.Count("SELECT COUNT(*) FROM tblSupport WHERE ComplaintDesc LIKE @d", ("@d", "%" + desc + "%")));
        }
        finally
        {
            // Tickets first, then the permission row, then the user, so no ticket or permission
            // row is left pointing at a deleted user.
            RemoveTickets(desc);
            Site.Sql("DELETE FROM mstModulePermission WHERE UserID = 55055");
            Site.Sql("DELETE FROM mstUser WHERE ID = 55055");
        }
    }

    [Fact]
    public void SearchListsOnlyTheMatchingTicket()
    {
        string mark = Guid.NewGuid().ToString("N")[..8];
        AddTicket("P055 projector " + mark, "OPEN");
        // Both tickets carry the same mark, so only the search word "projector" separates them in
        // the search below.
        AddTicket("P055 attendance " + mark, "OPEN");
        try
        {
            var site = Site.SignIn().Get("/Masters/Support.aspx?value=FrontDesk");
            site.Set("txtSearch", "projector " + mark).Click("imgbtnSearch");
            Assert.Contains("P055 projector " + mark, site.Html);
            Assert.DoesNotContain("P055 attendance " + mark, site.Html);
        }
        finally { RemoveTickets(mark); }
    }

    /// <summary>Opens the newest closed ticket for editing and picks RE-OPEN as its status.</summary>
    static Site EditClosedTicketAsReopened()
    {
        var site = Site.SignIn().Get("/Masters/Support.aspx?value=FrontDesk");
        // Pick sets the radio group's field to rbClose's value, and Event then posts back as the
        // radio's auto-postback does, so the grid lists closed tickets.
        site.Pick("rbClose").Event("rbClose");
        // Event takes the first lnkEdit postback target on the page, so the test's ticket must be
        // the first row the closed list shows.
        site.Event("lnkEdit");
        Assert.Contains("value=\"RE-OPEN\"", site.Html);
        // The status list posts back on change, so the choice is sent as that postback before the
        // reason is filled in and saved.
        site.Set("ddlComplaintStatus", "RE-OPEN").Event("ddlComplaintStatus");
        return site;
    }

    [Fact]
    public void ClosedTicketIsReopenedWithItsReason()
    {
        string desc = "P055 fee receipt " + Guid.NewGuid().ToString("N")[..8];
        // answered by a staff member: the edit selects that person by name
        long emp = Site.Insert("INSERT INTO mstEmployee (BranchID, EmpFullName, EmpCode) VALUES (1, @n, @n)", ("@n", desc));
        // The response person is the new employee's name, so the edit form can select that person,
        // and the save keeps it (checked below).
        AddTicket(desc, "CLOSE", desc);
        try
        {
            var site = EditClosedTicketAsReopened();
            site.Set("txtReopenDesc", "Still wrong total").Click("btnSave");
            Assert.Contains("Record Updated Sucessfully", site.Html);
            Assert.Equal("RE-OPEN", Site.Scalar("SELECT ComplaintStatus FROM tblSupport WHERE ComplaintDesc LIKE @d", ("@d", "%" + desc + "%")));
            Assert.Equal("Still wrong total", Site.Scalar("SELECT ReopenDesc FROM tblSupport WHERE ComplaintDesc LIKE @d", ("@d", "%" + desc + "%")));
            // After the re-open the response person is still the employee's name.
            Assert.Equal(desc, Site.Scalar("SELECT PelderixResponsePerson FROM tblSupport WHERE ComplaintDesc LIKE @d", ("@d", "%" + desc + "%")));
        }
        finally
        {
            RemoveTickets(desc);
            Site.Sql("DELETE FROM mstEmployee WHERE ID = @e", ("@e", emp));
        }
    }

    [Fact]
    public void ReopeningWithoutAReasonIsRefused()
    {
        string desc = "P055 bus route " + Guid.NewGuid().ToString("N")[..8];
        AddTicket(desc, "CLOSE");
        try
        {
            var site = EditClosedTicketAsReopened();
            // The reason is posted empty on purpose; the page must refuse it and leave the ticket
            // CLOSE.
            site.Set("txtReopenDesc", "").Click("btnSave");
            Assert.Contains("Re-open Reason Must be filled!", site.Html);
            Assert.Equal("CLOSE", Site.Scalar("SELECT ComplaintStatus FROM tblSupport WHERE ComplaintDesc LIKE @d", ("@d", "%" + desc + "%")));
        }
        finally { RemoveTickets(desc); }
    }
}
