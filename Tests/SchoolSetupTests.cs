/*
 * Covers the school setup pages: menus, opening a financial year, client records and follow-ups,
 * payroll holidays, bus routes and stops, master lists, attendance symbols, message templates,
 * user credentials and transport areas. Each test seeds only the rows it needs, under names made
 * unique by SchoolSetupDb.Unique or a short GUID code. It then drives the page through a signed-in
 * session and counts database rows to confirm what was or was not saved. Cleanup in finally blocks
 * deletes by those names or codes, and removes child rows through joins before their parents.
 */
using System;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests;

/// <summary>Unique names for the test data of the school setup tests.</summary>
static class SchoolSetupDb
{
    /// <summary>
    /// Appends a space and the first eight hex digits of a new GUID, so "P006 Area" becomes "P006
    /// Area " plus eight hex characters; every call gives a fresh value, which keeps repeated runs
    /// apart.
    /// </summary>
    public static string Unique(string prefix) => prefix + " " + Guid.NewGuid().ToString("N")[..8];
}

public class SchoolSetupMenuTests
{
    [Fact]
    public void SignedInMenusLinkTheSetupPages()
    {
        // The default sign-in menu must link every setup page in the list; the holiday page is
        // checked separately, under the payroll module's menu.
        var site = Site.SignIn();
        foreach (var page in new[] { "CreateFinancialYear.aspx", "Masters/ClientInfo.aspx", "Student/MastersNew.aspx?value=BusStop",
                     "Masters/RouteDetail.aspx", "Masters/mstArea.aspx", "Symbol.aspx", "Masters/Template.aspx", "Masters/UserCredentials.aspx" })
            Assert.Contains("href=\"" + page + "\"", site.Html);
        Assert.Contains("href=\"Payroll/Holiday.aspx\"", Site.SignIn(module: "RbPayroll").Html);
    }
}

public class FinancialYearTests
{
    /// <summary>
    /// A fixed branch ID, so the test can insert and then delete exactly this branch and its
    /// settings.
    /// </summary>
    const int Branch = 9006;

    [Fact]
    public void NextYearOpensForTheChosenBranchWithItsSettingsCarriedOn()
    {
        // "P006 " plus eight hex digits loses its space, giving 4 + 8 = 12 characters, so the
        // slice keeps the whole code.
        string code = SchoolSetupDb.Unique("P006").Replace(" ", "")[..12];
        Site.Sql("INSERT INTO mstBranch (ID, ShortCode, FullName) VALUES (@id, @c, 'P006 Branch')", ("@id", Branch), ("@c", code));
        string next = "";
        bool yearExisted = true;
        try
        {
            var site = Site.SignIn().Get("/CreateFinancialYear.aspx");
            // The page shows the year it will open as text of the form N-(N+1) in a label, and the
            // pattern check guards the parse below.
            next = Regex.Match(site.Html, "_Label2\">([^<]*)<").Groups[1].Value;
            Assert.Matches("^\\d{4}-\\d{4}$", next);
            int first = int.Parse(next[..4]);
            // The year before, (N-1)-N, is seeded for the branch with an April to March span and a
            // readmit charge of 150, so the save has settings to carry forward.
            string current = (first - 1) + "-" + first;
            Site.Sql("INSERT INTO mstBranchFYSetting (BranchID, FY, FyStartDate, FyEndDate, ReadmitCharge) VALUES (@id, @fy, @s, @e, 150)",
                ("@id", Branch), ("@fy", current), ("@s", new DateTime(first - 1, 4, 1)), ("@e", new DateTime(first, 3, 31)));
            // Records whether the next year's row existed before saving, so the finally removes it
            // only when the test created it; the flag starts true, so nothing is removed if the
            // test stops earlier.
            yearExisted = Site.Count("SELECT COUNT(*) FROM mstFinancialYear WHERE FY = @fy", ("@fy", next)) > 0;
            // Ticks the branch's checkbox, found from its code in the HTML, before saving.
            site.Set(Site.FieldBefore(site.Html, code, "chkDocumentChild"), "on").Click("btnSave");
            Assert.Contains("Record Saved Sucessfully", site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstFinancialYear WHERE FY = @fy", ("@fy", next)));
            // The new year's setting for the branch must start on 1 April of N and keep the
            // readmit charge of 150.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstBranchFYSetting WHERE BranchID = @id AND FY = @fy AND FyStartDate = @s AND ReadmitCharge = 150", ("@id", Branch), ("@fy", next), ("@s", new DateTime(first, 4, 1))));
        }
        finally
        {
            Site.Sql("DELETE FROM mstBranchFYSetting WHERE BranchID = @id", ("@id", Branch));
            Site.Sql("DELETE FROM mstBranch WHERE ID = @id", ("@id", Branch));
            if (!yearExisted) Site.Sql("DELETE FROM mstFinancialYear WHERE FY = @fy", ("@fy", next));
        }
    }

    [Fact]
    public void SaveWithNoBranchChosenIsRefused()
    {
        // Saving with no branch ticked is refused with the permission message and writes nothing.
        var site = Site.SignIn().Get("/CreateFinancialYear.aspx").Click("btnSave");
        Assert.Contains("Permission Denied...", site.Html);
        Assert.DoesNotContain("Record Saved", site.Html);
    }
}

public class ClientInfoTests
{
    /// <summary>
    /// "P6" plus six hex digits, an eight-character school code.
    /// </summary>
    static string Code() => "P6" + Guid.NewGuid().ToString("N")[..6];

    static void Remove(string code)
    {
        // Follow-ups refer to the client, so they are removed through a join before the client
        // row.
        Site.Sql("DELETE f FROM tblClientFollowUp f JOIN mstClient c ON c.ID = f.ClientID WHERE c.SchoolCode = @c", ("@c", code));
        Site.Sql("DELETE FROM mstClient WHERE SchoolCode = @c", ("@c", code));
    }

    [Fact]
    public void NewClientIsSavedAndListed()
    {
        string code = Code(), name = SchoolSetupDb.Unique("P006 School");
        try
        {
            var site = Site.SignIn().Get("/Masters/ClientInfo.aspx").Click("btnAddNew")
                .Set("txtClientCode", code).Set("txtDBName", code + "_db").Set("txtClientName", name)
                .Set("txtContactNo", "9800000006").Set("ddlPaymentType", "0").Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            // The client must be stored with its code, name and contact number, and must then be
            // found by code through the page search.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstClient WHERE SchoolCode = @c AND SchoolName = @n AND ContactNo = '9800000006'", ("@c", code), ("@n", name)));
            site.Set("txtSearch", code).Click("ImgSearch");
            Assert.Contains(name, site.Html);
        }
        finally { Remove(code); }
    }

    [Fact]
    public void FollowUpIsRecordedAndTheMonthsReportListsIt()
    {
        string code = Code(), feedback = SchoolSetupDb.Unique("P006 asked for training");
        Site.Sql("INSERT INTO mstClient (SchoolCode, SchoolName, ShowAlertMsg) VALUES (@c, 'P006 Follow School', '0')", ("@c", code));
        try
        {
            // Searching by code and firing the follow link opens the follow-up form for the seeded
            // client, whose name must show.
            var site = Site.SignIn().Get("/Masters/ClientInfo.aspx").Set("txtSearch", code).Click("ImgSearch").Event("lnkFollow");
            Assert.Contains("P006 Follow School", site.Html);
            site.Set("ddlModul", "Fees").Set("txtFUser", "Ravi").Set("txtFContectNo", "9811111106").Set("txtFFeedback", feedback).Click("btnFSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            // The follow-up must be tied to the client by ID and dated today.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM tblClientFollowUp f JOIN mstClient c ON c.ID = f.ClientID WHERE c.SchoolCode = @c AND f.Module = 'Fees' AND f.Feedback = @f AND f.FollowDate = CURDATE()", ("@c", code), ("@f", feedback)));
            // Viewing redirects to the report viewer page, whose output must include the feedback
            // just saved.
            site.Click("btnView");
            Assert.Equal("/elsaTec/ReportViewer.aspx", site.Location);
            Assert.Contains(feedback, site.Html);
        }
        finally { Remove(code); }
    }

    [Fact]
    public void SecondClientWithTheSameCodeIsRefused()
    {
        string code = Code();
        // Seeding a client with the code first makes the page's save a second use of the same
        // code.
        Site.Sql("INSERT INTO mstClient (SchoolCode, SchoolName, ShowAlertMsg) VALUES (@c, 'P006 First School', '0')", ("@c", code));
        try
        {
            var site = Site.SignIn().Get("/Masters/ClientInfo.aspx").Click("btnAddNew")
                .Set("txtClientCode", code).Set("txtClientName", "P006 Second School").Click("btnSave");
            Assert.Contains("Duplicate Record !!", site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstClient WHERE SchoolCode = @c", ("@c", code)));
        }
        finally { Remove(code); }
    }

    [Fact]
    public void DeletedClientLeavesTheList()
    {
        string code = Code();
        Site.Sql("INSERT INTO mstClient (SchoolCode, SchoolName, ShowAlertMsg) VALUES (@c, 'P006 Closed School', '0')", ("@c", code));
        try
        {
            var site = Site.SignIn().Get("/Masters/ClientInfo.aspx").Set("txtSearch", code).Click("ImgSearch");
            // Fires the delete link in the row that holds the code.
            site.Event(Site.RowLink(site.Html, code, "lnkDelete"));
            Assert.Contains("Record Deleted Successfully", site.Html);
            // The client row must be gone, which leaves the finally's Remove nothing to delete.
            Assert.Equal(0, Site.Count("SELECT COUNT(*) FROM mstClient WHERE SchoolCode = @c", ("@c", code)));
        }
        finally { Remove(code); }
    }
}

public class PayrollHolidayTests
{
    [Fact]
    public void HolidaySavesForTheChosenClassWithItsSymbol()
    {
        // Makes a unique class and holiday name, and a symbol code of H plus five hex digits.
        string cls = SchoolSetupDb.Unique("P006 Class"), name = SchoolSetupDb.Unique("P006 Winter Break"), code = "H" + Guid.NewGuid().ToString("N")[..5];
        Site.Sql("INSERT INTO mstClass (BranchID, Class, OrderID) VALUES (1, @c, 0)", ("@c", cls));
        // The symbol is a non-working one for branch 1, the same branch as the class.
        Site.Sql("INSERT INTO mstAttSymbol (BranchID, Code, Description, OrderID, IsWorking) VALUES (1, @s, 'P006 holiday', 0, 'No')", ("@s", code));
        try
        {
            var site = Site.SignIn(module: "RbPayroll").Get("/Payroll/Holiday.aspx").Click("btnAddNew")
                .Set("TxtHolidayName", name).Set("TxtCalendarFromDate", "24/12/2025").Event("TxtCalendarFromDate");
            Assert.Equal("24/12/2025", site.Fields[site.Fields.Keys.First(k => k.EndsWith("$TxtCalendarToDate"))]);
            // The class checkbox is located from the class name in the page, and the symbol option
            // from its code.
            site.Set(Site.FieldBefore(site.Html, cls, "ChkChild"), "on")
                .Set("TxtCalendarToDate", "31/12/2025").Set("ddlSymbol", Site.Option(site.Html, "ddlSymbol", code))
                .Click("BtnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            // Joins the calendar, its class link rows, the class and the symbol to prove that one
            // holiday spans the two dates, stored in ISO form, for this class with this symbol.
            Assert.Equal(1, Site.Count(
                "SELECT COUNT(*) FROM mstStudentCalendar c JOIN mstStudentCalendarClass cc ON cc.CalendarID = c.ID JOIN mstClass k ON k.ID = cc.ClassID " +
                "JOIN mstAttSymbol s ON s.ID = c.SymbolID WHERE c.HolidayName = @n AND c.FromDate = '2025-12-24' AND c.ToDate = '2025-12-31' AND k.Class = @c AND s.Code = @s",
                ("@n", name), ("@c", cls), ("@s", code)));
            site.Set("TxtSearch", name).Click("BtnGO");
            Assert.Contains(name, site.Html);
        }
        finally
        {
            // Class link rows are removed through the calendar join before the calendar row, and
            // then the seeded symbol and class are removed.
            Site.Sql("DELETE cc FROM mstStudentCalendarClass cc JOIN mstStudentCalendar c ON c.ID = cc.CalendarID WHERE c.HolidayName = @n", ("@n", name));
            Site.Sql("DELETE FROM mstStudentCalendar WHERE HolidayName = @n", ("@n", name));
            Site.Sql("DELETE FROM mstAttSymbol WHERE Code = @s AND Description = 'P006 holiday'", ("@s", code));
            Site.Sql("DELETE FROM mstClass WHERE Class = @c", ("@c", cls));
        }
    }

    [Fact]
    public void HolidayWithoutANameIsRefused()
    {
        // Counts the whole table before and after the save, so the check assumes nothing else
        // writes calendar rows in between.
        long before = Site.Count("SELECT COUNT(*) FROM mstStudentCalendar");
        var site = Site.SignIn(module: "RbPayroll").Get("/Payroll/Holiday.aspx").Click("btnAddNew")
            .Set("TxtCalendarFromDate", "01/01/2026").Set("TxtCalendarToDate", "01/01/2026").Click("BtnSave");
        Assert.Contains("Please Enter Name!", site.Html);
        Assert.Equal(before, Site.Count("SELECT COUNT(*) FROM mstStudentCalendar"));
    }
}

public class RouteDetailTests
{
    [Fact]
    public void StopIsAddedToARouteAndItsTimeCanBeChanged()
    {
        string route = SchoolSetupDb.Unique("P006 Route"), stop = SchoolSetupDb.Unique("P006 Stop");
        // One statement seeds both the route and the stop under their master table names.
        Site.Sql("INSERT INTO mstMasters (TableName, ShortName, FullName) VALUES ('Route', 'PICK', @r), ('Busstop', 'S', @s)", ("@r", route), ("@s", stop));
        try
        {
            var site = Site.SignIn().Get("/Masters/RouteDetail.aspx");
            // The option values the dropdowns render for the seeded names are the IDs stored in
            // the route details.
            string routeId = Site.Option(site.Html, "ddlRoute", route), stopId = Site.Option(site.Html, "ddlStop", stop);
            site.Event("hlinkbtnAddnew").Set("ddlRoute", routeId).Set("ddlStop", stopId)
                .Set("txtArivalTime", "07:30").Set("txtStoppage", "2 min").Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            // One route detail row must link this route and stop at the given arrival time.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstRouteDetails WHERE RouteID = @r AND StandID = @s AND ArrivalTime = '07:30'", ("@r", routeId), ("@s", stopId)));

            // Choosing the route in the search list posts back and lists its stops; the edit link
            // then opens the edit form, whose time box is txtArivalTime2.
            site.Set("ddlSearchRoute", routeId).Event("ddlSearchRoute").Event("lnkEdit");
            site.Set("txtArivalTime2", "07:45").Click("btnSave");
            Assert.Contains("Record Updated Successfully", site.Html);
            // The route must now have one row at the new arrival time.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstRouteDetails WHERE RouteID = @r AND ArrivalTime = '07:45'", ("@r", routeId)));
        }
        finally
        {
            // Route detail rows are removed through the route's master row before the master rows
            // themselves.
            Site.Sql("DELETE d FROM mstRouteDetails d JOIN mstMasters m ON m.ID = d.RouteID WHERE m.FullName = @r", ("@r", route));
            Site.Sql("DELETE FROM mstMasters WHERE FullName IN (@r, @s)", ("@r", route), ("@s", stop));
        }
    }

    [Fact]
    public void StopCanBeAddedAfterEditingAnother()
    {
        string route = SchoolSetupDb.Unique("P006 Route"), stop = SchoolSetupDb.Unique("P006 Stop"), stop2 = SchoolSetupDb.Unique("P006 Stop");
        Site.Sql("INSERT INTO mstMasters (TableName, ShortName, FullName) VALUES ('Route', 'PICK', @r), ('Busstop', 'S', @s), ('Busstop', 'S', @t)",
            ("@r", route), ("@s", stop), ("@t", stop2));
        try
        {
            var site = Site.SignIn().Get("/Masters/RouteDetail.aspx");
            string routeId = Site.Option(site.Html, "ddlRoute", route), stopId = Site.Option(site.Html, "ddlStop", stop),
                stop2Id = Site.Option(site.Html, "ddlStop", stop2);
            site.Event("hlinkbtnAddnew").Set("ddlRoute", routeId).Set("ddlStop", stopId)
                .Set("txtArivalTime", "07:30").Set("txtStoppage", "2 min").Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);

            site.Set("ddlSearchRoute", routeId).Event("ddlSearchRoute").Event("lnkEdit");
            // After an edit, add new must bring the stop dropdown back and accept a second stop
            // for the same route.
            site.Event("hlinkbtnAddnew");
            Assert.Contains("ddlStop", site.Html);
            site.Set("ddlRoute", routeId).Set("ddlStop", stop2Id).Set("txtArivalTime", "07:40").Set("txtStoppage", "1 min").Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstRouteDetails WHERE RouteID = @r AND StandID = @s AND ArrivalTime = '07:40'", ("@r", routeId), ("@s", stop2Id)));
        }
        finally
        {
            Site.Sql("DELETE d FROM mstRouteDetails d JOIN mstMasters m ON m.ID = d.RouteID WHERE m.FullName = @r", ("@r", route));
            Site.Sql("DELETE FROM mstMasters WHERE FullName IN (@r, @s, @t)", ("@r", route), ("@s", stop), ("@t", stop2));
        }
    }

    [Fact]
    public void StopWithoutARouteIsRefused()
    {
        // Saving a blank add form must stop at the route check.
        var site = Site.SignIn().Get("/Masters/RouteDetail.aspx").Event("hlinkbtnAddnew").Click("btnSave");
        Assert.Contains("Please Fill Route", site.Html);
    }
}

public class MastersTests
{
    [Fact]
    public void BusStopIsSavedInItsTableAndFoundBySearch()
    {
        string stop = SchoolSetupDb.Unique("P006 Bus Stop");
        try
        {
            // The value parameter in the address names the master table the row is saved under.
            var site = Site.SignIn().Get("/Student/MastersNew.aspx?value=Busstop")
                .Set("txtShortName", "P6").Set("txtFullName", stop).Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstMasters WHERE TableName = 'Busstop' AND ShortName = 'P6' AND FullName = @s", ("@s", stop)));
            site.Set("txtSearch", stop).Click("ImgSearch");
            Assert.Contains(stop, site.Html);
        }
        finally { Site.Sql("DELETE FROM mstMasters WHERE FullName = @s", ("@s", stop)); }
    }

    [Fact]
    public void SameNameTwiceInATableIsRefused()
    {
        string stop = SchoolSetupDb.Unique("P006 Bus Stop");
        Site.Sql("INSERT INTO mstMasters (TableName, ShortName, FullName) VALUES ('Busstop', 'P6', @s)", ("@s", stop));
        try
        {
            var site = Site.SignIn().Get("/Student/MastersNew.aspx?value=Busstop")
                .Set("txtShortName", "P6").Set("txtFullName", stop).Click("btnSave");
            // The same table name and full name already exist, so the save must be refused and the
            // name must stay on one row.
            Assert.Contains("Duplicate Record !!", site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstMasters WHERE FullName = @s", ("@s", stop)));
        }
        finally { Site.Sql("DELETE FROM mstMasters WHERE FullName = @s", ("@s", stop)); }
    }
}

public class SymbolTests
{
    /// <summary>
    /// "S" plus six hex digits, a seven-character code.
    /// </summary>
    static string Code() => "S" + Guid.NewGuid().ToString("N")[..6];

    [Fact]
    public void SymbolIsSavedForTheBranch()
    {
        string code = Code();
        try
        {
            // Saves a half-day working symbol for branch 1.
            var site = Site.SignIn().Get("/Symbol.aspx").Click("btnAddNew")
                .Set("ddlBranch", "1").Set("txtCode", code).Set("txtDesc", "P006 half day").Set("ddlWorking", "Yes")
                .Set("ddlDayType", "Half Day").Set("txtOrderID", "0").Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstAttSymbol WHERE BranchID = 1 AND Code = @c AND IsWorking = 'Yes' AND DayType = 'Half Day'", ("@c", code)));
        }
        finally { Site.Sql("DELETE FROM mstAttSymbol WHERE Code = @c", ("@c", code)); }
    }

    [Fact]
    public void CodeTheBranchHasAlreadyIsRefused()
    {
        string code = Code();
        // A symbol with this code already exists on branch 1, so a second one with another
        // description and order must be refused.
        Site.Sql("INSERT INTO mstAttSymbol (BranchID, Code, Description, OrderID, IsWorking) VALUES (1, @c, 'P006 first', 0, 'No')", ("@c", code));
        try
        {
            var site = Site.SignIn().Get("/Symbol.aspx").Click("btnAddNew")
                .Set("ddlBranch", "1").Set("txtCode", code).Set("txtDesc", "P006 second").Set("txtOrderID", "1").Click("btnSave");
            Assert.Contains("Record Already Exists !!", site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstAttSymbol WHERE Code = @c", ("@c", code)));
        }
        finally { Site.Sql("DELETE FROM mstAttSymbol WHERE Code = @c", ("@c", code)); }
    }
}

public class TemplateTests
{
    /// <summary>
    /// "P006T" plus six hex digits.
    /// </summary>
    static string Code() => "P006T" + Guid.NewGuid().ToString("N")[..6];

    [Fact]
    public void TemplateIsSavedWithAFieldPickedFromTheList()
    {
        string code = Code();
        try
        {
            var site = Site.SignIn().Get("/Masters/Template.aspx").Click("btnAddNew")
                .Set("txtCode", code).Set("txtTemplate", "P006 Fee reminder").Set("txtMessage", "Dear parent of ")
                .Set("txtPID", "P1").Set("txtTID", "T1").Set("lstBox", "StudentName").Set("ListBox1Hidden", "doubleclicked").Event("lstBox");
            Assert.Contains("Dear parent of [StudentName]", site.Html);
            // The form is filled again with the message now holding the bracketed field, and the
            // stored message must match it exactly.
            site.Set("txtCode", code).Set("txtTemplate", "P006 Fee reminder").Set("txtMessage", "Dear parent of [StudentName]")
                .Set("txtPID", "P1").Set("txtTID", "T1").Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstMessageTemplate WHERE ShortCode = @c AND MessageMatter = 'Dear parent of [StudentName]' AND TID = 'T1'", ("@c", code)));
        }
        finally { Site.Sql("DELETE FROM mstMessageTemplate WHERE ShortCode = @c", ("@c", code)); }
    }

    [Fact]
    public void CodeInUseIsRefused()
    {
        string code = Code();
        // Seeding the short code first makes the page's save a duplicate.
        Site.Sql("INSERT INTO mstMessageTemplate (ShortCode, MessageName, MessageMatter) VALUES (@c, 'P006 first', 'Hello')", ("@c", code));
        try
        {
            var site = Site.SignIn().Get("/Masters/Template.aspx").Click("btnAddNew")
                .Set("txtCode", code).Set("txtTemplate", "P006 second").Set("txtMessage", "Hi").Click("btnSave");
            Assert.Contains("Record Already Saved !!", site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstMessageTemplate WHERE ShortCode = @c", ("@c", code)));
        }
        finally { Site.Sql("DELETE FROM mstMessageTemplate WHERE ShortCode = @c", ("@c", code)); }
    }
}

public class UserCredentialsTests
{
    [Fact]
    public void CredentialsAreRefusedOutsideTheDemoInstallation()
    {
        var site = Site.SignIn().Get("/Masters/UserCredentials.aspx");
        // The page loads normally but shows only the denial text and no add button.
        Assert.Equal(HttpStatusCode.OK, site.Status);
        Assert.Contains("Permission Denied...You can't see the Page!", site.Html);
        Assert.DoesNotContain("btnAddnew", site.Html);
    }
}

public class AreaTests
{
    static void Remove(string area)
    {
        // Month amounts refer to the area by ID, so they are deleted before the area row.
        Site.Sql("DELETE m FROM mstAreaMonthAmount m JOIN mstArea a ON a.ID = m.AreaID WHERE a.AreaName = @a", ("@a", area));
        Site.Sql("DELETE FROM mstArea WHERE AreaName = @a", ("@a", area));
    }

    [Fact]
    public void AreaIsSavedWithItsChargesForEveryMonth()
    {
        string area = SchoolSetupDb.Unique("P006 Area");
        try
        {
            var site = Site.SignIn().Get("/Masters/mstArea.aspx").Event("hlinkAddNew")
                .Set("txtname", area).Set("txtdistance", "4").Set("TextBoth", "900").Set("TextPick", "500").Set("TextDrop", "450")
                .Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            // One save must create a row for each of the 12 months, each with the both-ways charge
            // of 900 and the drop charge of 450, under an area with distance 4.
            Assert.Equal(12, Site.Count("SELECT COUNT(*) FROM mstAreaMonthAmount m JOIN mstArea a ON a.ID = m.AreaID WHERE a.AreaName = @a AND a.Distance = 4 AND m.PickDropAmount = 900 AND m.DropAmount = 450", ("@a", area)));
        }
        finally { Remove(area); }
    }

    [Fact]
    public void ChargesChangeForTheChosenMonthsOnly()
    {
        string area = SchoolSetupDb.Unique("P006 Area");
        try
        {
            var site = Site.SignIn().Get("/Masters/mstArea.aspx").Event("hlinkAddNew")
                .Set("txtname", area).Set("txtdistance", "6").Set("TextBoth", "900").Set("TextPick", "500").Set("TextDrop", "500")
                .Click("btnSave").Event("lnkMonthEdit");
            // Only April and May are ticked, so the new both-ways charge of 1000 must land on
            // months 4 and 5, while the other 12 − 2 = 10 months keep 900.
            site.Set(Site.FieldBefore(site.Html, "April", "ChkMonthName"), "on").Set(Site.FieldBefore(site.Html, "May", "ChkMonthName"), "on")
                .Set("TextBoth", "1000").Set("TextPick", "600").Set("TextDrop", "600").Click("btnSave");
            Assert.Contains("Record Updated", site.Html);
            Assert.Equal(2, Site.Count("SELECT COUNT(*) FROM mstAreaMonthAmount m JOIN mstArea a ON a.ID = m.AreaID WHERE a.AreaName = @a AND m.PickDropAmount = 1000 AND m.MonthID IN (4, 5)", ("@a", area)));
            Assert.Equal(10, Site.Count("SELECT COUNT(*) FROM mstAreaMonthAmount m JOIN mstArea a ON a.ID = m.AreaID WHERE a.AreaName = @a AND m.PickDropAmount = 900", ("@a", area)));
        }
        finally { Remove(area); }
    }

    [Fact]
    public void AreaWithoutADistanceIsRefused()
    {
        string area = SchoolSetupDb.Unique("P006 Area");
        try
        {
            var site = Site.SignIn().Get("/Masters/mstArea.aspx").Event("hlinkAddNew")
                .Set("txtname", area).Set("TextBoth", "900").Set("TextPick", "500").Set("TextDrop", "500").Click("btnSave");
            // A missing distance must be refused before any area row exists.
            Assert.Contains("Please Fill Distance !!", site.Html);
            Assert.Equal(0, Site.Count("SELECT COUNT(*) FROM mstArea WHERE AreaName = @a", ("@a", area)));
        }
        finally { Remove(area); }
    }
}
