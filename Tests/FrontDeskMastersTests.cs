/*
 * Tests front desk master pages: classes, department heads, routes, area point slabs and the
 * notice board's refusal. Names come from FrontDeskMastersDb, so the rows a test makes can be
 * found by name in HTML and queries and deleted in finally. Pages are driven through Site by
 * setting fields and clicking, and each check pairs a message in the HTML with a COUNT showing the
 * save happened, or that a refused save added nothing.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests;

/// <summary>Unique names for the test data of the front desk masters' tests.</summary>
static class FrontDeskMastersDb
{
    /// <summary>
    /// Prefix, a space and 8 hex digits of a new GUID.
    /// </summary>
    public static string Unique(string prefix) => prefix + " " + Guid.NewGuid().ToString("N")[..8];
}

public class ClassTests
{
    [Fact]
    public void ClassSavesInItsGroupAndShowsInTheList()
    {
        string group = FrontDeskMastersDb.Unique("P020 Group"), name = FrontDeskMastersDb.Unique("P020 Class");
        Site.Sql("INSERT INTO mstMasters (TableName, ShortName, FullName) VALUES ('ClassGroup', 'P020', @g)", ("@g", group));
        try
        {
            // Reads back the inserted group's id by its unique full name.
            long groupId = Site.Count("SELECT ID FROM mstMasters WHERE FullName = @g", ("@g", group));
            var site = Site.SignIn().Get("/Class.aspx");
            Assert.Contains(group, site.Html);
            site.Click("btnAddNew")
                .Set("ddlClassGroup", groupId.ToString()).Set("txtClass", name).Set("txtClassinWord", "Twelve").Set("txtOrderID", "12")
                .Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Contains(name, site.Html);
            // The class row keeps branch 1, the chosen group, the words and the order typed.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstClass WHERE Class = @c AND BranchID = 1 AND ClassGroupID = @g AND ClassInWords = 'Twelve' AND OrderID = 12",
                ("@c", name), ("@g", groupId)));
        }
        finally
        {
            // Class goes before the group it names.
            Site.Sql("DELETE FROM mstClass WHERE Class = @c", ("@c", name));
            Site.Sql("DELETE FROM mstMasters WHERE FullName = @g", ("@g", group));
        }
    }

    [Fact]
    public void NextPageKeepsTheChosenGroup()
    {
        string group = FrontDeskMastersDb.Unique("P020 Group"), other = FrontDeskMastersDb.Unique("P020 Other"), prefix = FrontDeskMastersDb.Unique("P020 Paged");
        long groupId = Site.Insert("INSERT INTO mstMasters (TableName, ShortName, FullName) VALUES ('ClassGroup', 'P020', @g)", ("@g", group));
        long otherId = Site.Insert("INSERT INTO mstMasters (TableName, ShortName, FullName) VALUES ('ClassGroup', 'P020', @g)", ("@g", other));
        // Twelve classes in the chosen group, orders 1 to 12.
        for (int i = 1; i <= 12; i++)
            Site.Sql("INSERT INTO mstClass (BranchID, Class, OrderID, ClassGroupID) VALUES (1, @c, @o, @g)", ("@c", prefix + " G" + i), ("@o", i), ("@g", groupId));
        // One class of the other group with order 11, which would fall among the later rows if
        // paging dropped the group filter.
        Site.Sql("INSERT INTO mstClass (BranchID, Class, OrderID, ClassGroupID) VALUES (1, @c, 11, @g)", ("@c", prefix + " H"), ("@g", otherId));
        try
        {
            var site = Site.SignIn().Get("/Class.aspx").Set("ddlClassGroupSearch", groupId.ToString()).Event("ddlClassGroupSearch");
            // The "<" after the name ties it to the end of a cell's text, so a longer name
            // starting the same way does not match.
            Assert.Contains(prefix + " G10<", site.Html);
            site.Click("imgNext");
            Assert.Contains(prefix + " G12<", site.Html);
            Assert.DoesNotContain(prefix + " H<", site.Html);
            // Record count 12: only the chosen group's classes are counted, not the other group's
            // class.
            Assert.Equal("12", Site.Label(site.Html, "lblRecordCount"));
        }
        finally
        {
            // LIKE on the shared prefix removes all thirteen classes.
            Site.Sql("DELETE FROM mstClass WHERE Class LIKE CONCAT(@p, '%')", ("@p", prefix));
            Site.Sql("DELETE FROM mstMasters WHERE ID IN (@g, @h)", ("@g", groupId), ("@h", otherId));
        }
    }

    [Fact]
    public void ClassNameTheBranchHasAlreadyIsRefused()
    {
        string group = FrontDeskMastersDb.Unique("P020 Group"), name = FrontDeskMastersDb.Unique("P020 Class");
        Site.Sql("INSERT INTO mstMasters (TableName, ShortName, FullName) VALUES ('ClassGroup', 'P020', @g)", ("@g", group));
        // Same class name in branch 1 but with no group, so the refusal does not depend on the
        // group chosen.
        Site.Sql("INSERT INTO mstClass (BranchID, Class, OrderID) VALUES (1, @c, 1)", ("@c", name));
        try
        {
            long groupId = Site.Count("SELECT ID FROM mstMasters WHERE FullName = @g", ("@g", group));
            var site = Site.SignIn().Get("/Class.aspx").Click("btnAddNew")
                .Set("ddlClassGroup", groupId.ToString()).Set("txtClass", name).Set("txtClassinWord", "Again").Set("txtOrderID", "2")
                .Click("btnSave");
            Assert.Contains("Record Already Exists !!", site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstClass WHERE Class = @c", ("@c", name)));
        }
        finally
        {
            Site.Sql("DELETE FROM mstClass WHERE Class = @c", ("@c", name));
            Site.Sql("DELETE FROM mstMasters WHERE FullName = @g", ("@g", group));
        }
    }
}

public class AssignDeptHeadTests
{
    [Fact]
    public void DepartmentGetsItsHeadAndShowsInTheList()
    {
        string dept = FrontDeskMastersDb.Unique("P020 Dept"), emp = FrontDeskMastersDb.Unique("P020 Head");
        Site.Sql("INSERT INTO mstMasters (TableName, ShortName, FullName) VALUES ('Department', 'P020', @d)", ("@d", dept));
        Site.Sql("INSERT INTO mstEmployee (BranchID, EmpFullName) VALUES (1, @e)", ("@e", emp));
        // Ids read back by the unique names.
        long deptId = Site.Count("SELECT ID FROM mstMasters WHERE FullName = @d", ("@d", dept));
        long empId = Site.Count("SELECT ID FROM mstEmployee WHERE EmpFullName = @e", ("@e", emp));
        try
        {
            var site = Site.SignIn().Get("/AssignDeptHead.aspx").Click("btnAddNew")
                .Set("ddlDept", deptId.ToString()).Set("ddlEmployee", empId.ToString())
                .Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Contains(emp, site.Html);
            // One head row ties the department to the employee in branch 1.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstDepartmentHead WHERE BranchID = 1 AND DepartmentID = @d AND EmpID = @e", ("@d", deptId), ("@e", empId)));
        }
        finally
        {
            Site.Sql("DELETE FROM mstDepartmentHead WHERE DepartmentID = @d", ("@d", deptId));
            Site.Sql("DELETE FROM mstEmployee WHERE ID = @e", ("@e", empId));
            Site.Sql("DELETE FROM mstMasters WHERE ID = @d", ("@d", deptId));
        }
    }

    [Fact]
    public void SecondHeadForTheSameDepartmentIsRefused()
    {
        string dept = FrontDeskMastersDb.Unique("P020 Dept"), emp = FrontDeskMastersDb.Unique("P020 Head");
        Site.Sql("INSERT INTO mstMasters (TableName, ShortName, FullName) VALUES ('Department', 'P020', @d)", ("@d", dept));
        Site.Sql("INSERT INTO mstEmployee (BranchID, EmpFullName) VALUES (1, @e)", ("@e", emp));
        long deptId = Site.Count("SELECT ID FROM mstMasters WHERE FullName = @d", ("@d", dept));
        long empId = Site.Count("SELECT ID FROM mstEmployee WHERE EmpFullName = @e", ("@e", emp));
        // A head already assigned, so the page's save is the second.
        Site.Sql("INSERT INTO mstDepartmentHead (BranchID, DepartmentID, EmpID) VALUES (1, @d, @e)", ("@d", deptId), ("@e", empId));
        try
        {
            var site = Site.SignIn().Get("/AssignDeptHead.aspx").Click("btnAddNew")
                .Set("ddlDept", deptId.ToString()).Set("ddlEmployee", empId.ToString())
                .Click("btnSave");
            Assert.Contains("Record Already Exists !!", site.Html);
            // Still one head row for the department after the refusal.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstDepartmentHead WHERE DepartmentID = @d", ("@d", deptId)));
        }
        finally
        {
            Site.Sql("DELETE FROM mstDepartmentHead WHERE DepartmentID = @d", ("@d", deptId));
            Site.Sql("DELETE FROM mstEmployee WHERE ID = @e", ("@e", empId));
            Site.Sql("DELETE FROM mstMasters WHERE ID = @d", ("@d", deptId));
        }
    }
}

public class RouteTests
{
    [Fact]
    public void RouteSavesAndShowsInTheList()
    {
        string route = FrontDeskMastersDb.Unique("P020 Route");
        try
        {
            // PICK from the pick or drop list is stored as ShortName of the route row.
            var site = Site.SignIn().Get("/MasterRoute.aspx?value=Route")
                .Set("ddldroppick", "PICK").Set("txtFullName", route).Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Contains(route, site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstMasters WHERE TableName = 'Route' AND ShortName = 'PICK' AND FullName = @r", ("@r", route)));
        }
        finally
        {
            Site.Sql("DELETE FROM mstMasters WHERE TableName = 'Route' AND FullName = @r", ("@r", route));
        }
    }

    [Fact]
    public void RouteNameInUseIsRefused()
    {
        string route = FrontDeskMastersDb.Unique("P020 Route");
        // Existing route has ShortName DROP, so the name clashes though the choice differs.
        Site.Sql("INSERT INTO mstMasters (TableName, ShortName, FullName) VALUES ('Route', 'DROP', @r)", ("@r", route));
        try
        {
            var site = Site.SignIn().Get("/MasterRoute.aspx?value=Route")
                .Set("ddldroppick", "PICK").Set("txtFullName", route).Click("btnSave");
            Assert.Contains("Duplicate Record !!", site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstMasters WHERE TableName = 'Route' AND FullName = @r", ("@r", route)));
        }
        finally
        {
            Site.Sql("DELETE FROM mstMasters WHERE TableName = 'Route' AND FullName = @r", ("@r", route));
        }
    }
}

public class AreaPointTests
{
    [Fact]
    public void AreaPointSavesTheNextDistanceSlab()
    {
        var site = Site.SignIn().Get("/Masters/AreaPoint.aspx").Click("btnAddNew");
        // From distance is read from the form's own prefilled field, whose key ends in
        // $txtFromDistance.
        int from = int.Parse(site.Fields[site.Fields.Keys.First(k => k.EndsWith("$txtFromDistance"))]);
        // Random.Next excludes its upper bound, so points run from 901 to 998 and help pick out
        // this row.
        decimal points = 900 + Random.Shared.Next(1, 99);
        try
        {
            // To distance is three above from, e.g. from 20 gives 20 to 23.
            site.Set("txtToDistance", (from + 3).ToString()).Set("txtPoint", points.ToString()).Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstAreaPoints WHERE BranchID = 1 AND FY = '2025-2026' AND FromDistance = @f AND ToDistance = @t AND Points = @p",
                ("@f", from), ("@t", from + 3), ("@p", points)));
        }
        finally
        {
            Site.Sql("DELETE FROM mstAreaPoints WHERE BranchID = 1 AND FY = '2025-2026' AND FromDistance = @f AND Points = @p", ("@f", from), ("@p", points));
        }
    }

    [Fact]
    public void SlabEndingBelowItsStartIsRefused()
    {
        var site = Site.SignIn().Get("/Masters/AreaPoint.aspx").Click("btnAddNew");
        int from = int.Parse(site.Fields[site.Fields.Keys.First(k => k.EndsWith("$txtFromDistance"))]);
        // To equal to from is already refused.
        site.Set("txtToDistance", from.ToString()).Set("txtPoint", "5").Click("btnSave");
        Assert.Contains("Please Enter correct values", site.Html);
        Assert.Equal(0, Site.Count("SELECT COUNT(*) FROM mstAreaPoints WHERE BranchID = 1 AND FY = '2025-2026' AND FromDistance = @f", ("@f", from)));
    }
}

public class NoticeBoardTests
{
    [Fact]
    public void NoticeBoardIsRefusedWhenTheInstallationIsNotTheDemoSchool()
    {
        var site = Site.SignIn().Get("/Masters/NoticeBoard.aspx");
        // The page answers OK yet shows the denial text and no add new button.
        Assert.Equal(System.Net.HttpStatusCode.OK, site.Status);
        Assert.Contains("Permission Denied...You can't see the Page!", site.Html);
        Assert.DoesNotContain("btnAddnew", site.Html);
    }
}
