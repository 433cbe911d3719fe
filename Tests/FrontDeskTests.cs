/*
 * Front desk, transport and payroll pages are exercised through the Site helper. Each test signs
 * in, fills form fields by their short IDs, fires clicks or postback events, and then checks both
 * the shown message and the rows written to the database. FrontDeskDb supplies random-suffixed
 * names and codes so runs do not clash with leftover data. FrontDeskStudent and Route are
 * disposable fixtures: one inserts a student with their own class, section and stream, the other a
 * route with one stop. Each deletes its rows, roughly in reverse order, when its using block ends.
 * Rows a fixture does not own are removed through AlsoRemove or finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests;

/// <summary>Unique names and codes, form names and a picture for the front desk tests.</summary>
static class FrontDeskDb
{
    /// <summary>
    /// Checks such as the enquiry, gate pass and route staff counts expect rows saved by the site
    /// to carry this same year value.
    /// </summary>
    public const string FY = "2025-2026";

    /// <summary>
    /// The first 8 hex digits of a new GUID follow a space, e.g. Unique("P35 Dept") gives "P35 Dept
    /// 1a2b3c4d". This keeps names distinct across runs with high probability.
    /// </summary>
    public static string Unique(string prefix) => prefix + " " + Guid.NewGuid().ToString("N")[..8];

    /// <summary>
    /// "P35" plus 7 upper-case hex characters, 10 characters in all. It is used where a short code,
    /// admission number or registration number is needed.
    /// </summary>
    public static string Code() => "P35" + Guid.NewGuid().ToString("N")[..7].ToUpperInvariant();

    /// <summary>The whole name of the first form field of the page whose name ends with "$id" (check boxes too).</summary>
    public static string NameOf(Site site, string id) =>
        Regex.Matches(site.Html, @"name=""((?:[^""]*\$)?" + Regex.Escape(id) + @")""").Select(m => m.Groups[1].Value).First();

    /// <summary>A 1x1 PNG picture.</summary>
    public static readonly byte[] Png = Convert.FromBase64String(
        "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg==");
}

/// <summary>A student of the year in a class, section and stream of their own (branch 1), removed afterwards.</summary>
sealed class FrontDeskStudent : IDisposable
{
    /// <summary>
    /// All four are IDs returned by Site.Insert. ID is the admission row, and the other three are
    /// its class, section and stream.
    /// </summary>
    public readonly long ClassID, SectionID, StreamID, ID;
    public readonly string AdmissionNo, Name, ClassName, SectionName;
    /// <summary>
    /// SQL registered through AlsoRemove. Dispose runs it before the admission row is deleted, so
    /// dependent rows go first.
    /// </summary>
    readonly List<string> cleanup = new();

    /// <summary>
    /// Section and stream are both mstMasters rows, told apart by TableName. The admission is in
    /// branch 1 with roll number 1, and the father's mobile goes to FMobileNo.
    /// </summary>
    public FrontDeskStudent(string fatherMobile = "9811100035")
    {
        ClassName = FrontDeskDb.Unique("P35 Class");
        SectionName = FrontDeskDb.Unique("P35 Sec");
        AdmissionNo = FrontDeskDb.Code();
        Name = FrontDeskDb.Unique("Ravi Kumar");
        // The class row is inserted first because its ID feeds AdmitClassID in the admission
        // insert.
        ClassID = Site.Insert("INSERT INTO mstClass (BranchID, Class, OrderID) VALUES (1, @c, 99)", ("@c", ClassName));
        SectionID = Site.Insert("INSERT INTO mstMasters (TableName, ShortName, FullName) VALUES ('Section', 'P35', @s)", ("@s", SectionName));
        StreamID = Site.Insert("INSERT INTO mstMasters (TableName, ShortName, FullName) VALUES ('Stream', 'P35', @s)", ("@s", FrontDeskDb.Unique("P35 Stream")));
        // The admission ties the new class, section and stream together. Pages filtered by that
        // class and section should therefore list only this student, apart from rows a test adds
        // itself.
        ID = Site.Insert("INSERT INTO tblAdmission (FY, BranchID, AdmissionNo, AdmissionDate, StudentName, FatherName, FMobileNo, AdmitClassID, AdmitSectionID, StreamID, RollNo, DOB) " +
                              "VALUES (@fy, 1, @no, '2025-04-01', @n, 'Mohan Kumar', @m, @c, @s, @st, 1, '2015-06-05')",
            ("@fy", FrontDeskDb.FY), ("@no", AdmissionNo), ("@n", Name), ("@m", fatherMobile), ("@c", ClassID), ("@s", SectionID), ("@st", StreamID));
    }

    /// <summary>SQL run (with @no = the admission no., @id = the admission ID) before the student is removed.</summary>
    public void AlsoRemove(string sql) => cleanup.Add(sql);

    /// <summary>
    /// Dispose deletes the registered dependent rows first, then the admission, then the section,
    /// stream and class it pointed to.
    /// </summary>
    public void Dispose()
    {
        // Each registered statement is given both @no and @id.
        foreach (var sql in cleanup) Site.Sql(sql, ("@no", AdmissionNo), ("@id", ID));
        // The delete matches by admission number rather than ID. It therefore also removes any
        // other rows seeded with the same number, such as the prior-year rows of the revert tests.
        Site.Sql("DELETE FROM tblAdmission WHERE AdmissionNo = @no", ("@no", AdmissionNo));
        Site.Sql("DELETE FROM mstMasters WHERE ID IN (@s, @st)", ("@s", SectionID), ("@st", StreamID));
        Site.Sql("DELETE FROM mstClass WHERE ID = @c", ("@c", ClassID));
    }
}

public class FrontDeskMenuTests
{
    [Fact]
    public void EveryPageOpensFromItsMastersMenu()
    {
        var site = Site.SignIn();
        // Each tuple holds the page carrying the menu, the linked page, and a text expected on
        // that linked page.
        foreach (var (master, path, title) in new[]
        {
            ("/DriverCond/DriverConductor.aspx", "/DriverCond/DriverConductor.aspx", "Driver / Conductor"),
            ("/DriverCond/DriverConductor.aspx", "/DriverCond/Vehicle.aspx", "Vehicle"),
            ("/DriverCond/DriverConductor.aspx", "/Student/AssignRoute.aspx", "Route Staff"),
            ("/DriverCond/DriverConductor.aspx", "/Student/assignroot.aspx", "Assign Route"),
            ("/DriverCond/DriverConductor.aspx", "/Student/TransportStudent.aspx", "Transport Student"),
            ("/DriverCond/DriverConductor.aspx", "/Student/StudentTransportAttendance.aspx", "Transport Attendance"),
            ("/Dashboard.aspx", "/Student/Enquiry.aspx", "Enquiry"),
            ("/Dashboard.aspx", "/Student/StudentGatePass.aspx?value=GATEPASS", "GATEPASS"),
            ("/Dashboard.aspx", "/Student/Alumini.aspx", "Alumni"),
            ("/Dashboard.aspx", "/Student/PTMAttendance.aspx", "PTM Attendance"),
            ("/Dashboard.aspx", "/Student/StudentRevert.aspx", "Student Revert"),
            ("/Dashboard.aspx", "/Student/UploadPic.aspx", "Upload Photos"),
            ("/Dashboard.aspx", "/webcam.aspx", "Webcam"),
            ("/Dashboard.aspx", "/Student/UpdateDetails.aspx", "Update Student Details"),
            ("/PayrollDashboard.aspx", "/Payroll/Department.aspx?Page=Payroll", "Department"),
        })
        {
            site.Get(master);
            // Only the part after the last slash, query included, must end some href, so relative
            // links also match. For example, "/Student/StudentGatePass.aspx?value=GATEPASS" is
            // matched as "StudentGatePass.aspx?value=GATEPASS", with '.' and '?' escaped.
            Assert.Matches("href=\"[^\"]*" + Regex.Escape(path.Substring(path.LastIndexOf('/') + 1)) + "\"", site.Html);
            site.Get(path);
            // The OK status and the absence of "Server Error" together catch pages that render an
            // error.
            Assert.Equal(System.Net.HttpStatusCode.OK, site.Status);
            Assert.Contains(title, site.Html);
            Assert.DoesNotContain("Server Error", site.Html);
        }
        // Admission.aspx is opened without signing in and must show the public alumni form.
        var pub = new Site().Get("/Admission.aspx");
        Assert.Contains("Alumni registration", pub.Html);
    }
}

public class DriverConductorTests
{
    [Fact]
    public void DriverIsSavedWithItsDatesAndListed()
    {
        string name = FrontDeskDb.Unique("P35 Driver");
        try
        {
            // btnAddNew opens the entry form before any field is set.
            var site = Site.SignIn().Get("/DriverCond/DriverConductor.aspx").Click("btnAddNew");
            // Dates are typed day first. The check below expects "05/06/1985" stored as 1985-06-05
            // and "31/12/2030" as 2030-12-31.
            site.Set("txtName", name).Set("txtFather", "Ram Lal").Set("txtMobileNo", "9811135001").Set("txtLicenceNo", "DL-35-001")
                .Set("txtDob", "05/06/1985").Set("txtValidity", "31/12/2030").Pick("rbPdriver").Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Contains(name, site.Html);
            // Choosing rbPdriver is expected to give DriverType 'P' and Designation 'D'.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstDriver WHERE EmpName = @n AND DriverType = 'P' AND Designation = 'D' AND DOB = '1985-06-05' AND Validity = '2030-12-31' AND LicenceNo = 'DL-35-001'", ("@n", name)));
        }
        finally { Site.Sql("DELETE FROM mstDriver WHERE EmpName = @n", ("@n", name)); }
    }

    [Fact]
    public void GoingToPageZeroIsRefused()
    {
        // Page number 0 must be refused by the list's paging.
        var site = Site.SignIn().Get("/DriverCond/DriverConductor.aspx").Set("txtPageNo", "0").Click("btnGrdGO");
        Assert.Contains("Can't go by Zero(0) or blank text.", site.Html);
    }
}

public class VehicleTests
{
    [Fact]
    public void VehicleIsSavedAndListed()
    {
        string regn = FrontDeskDb.Code();
        try
        {
            var site = Site.SignIn().Get("/DriverCond/Vehicle.aspx").Click("btnAddNew");
            // VehicleType is not set here, so the check expects 'SV' from the form's own value.
            site.Set("txtRegnNo", regn).Set("txtRegnDate", "01/04/2024").Set("txtModel", "Bus 42").Set("txtSeatingCapacity", "42")
                .Set("txtName", "P35 Owner").Set("txtInsuranceTo", "31/03/2027").Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Contains(regn, site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstVehicle WHERE RegnNo = @r AND VehicleType = 'SV' AND SeatingCapacity = 42 AND RegnDate = '2024-04-01' AND InsuranceTo = '2027-03-31'", ("@r", regn)));
        }
        finally { Site.Sql("DELETE FROM mstVehicle WHERE RegnNo = @r", ("@r", regn)); }
    }

    [Fact]
    public void SecondVehicleWithTheSameRegnNoIsRefused()
    {
        string regn = FrontDeskDb.Code();
        // A row with the same registration number exists before the form is used. The count below
        // stays 1 only if the page refuses the duplicate.
        Site.Sql("INSERT INTO mstVehicle (VehicleType, RegnNo) VALUES ('SV', @r)", ("@r", regn));
        try
        {
            var site = Site.SignIn().Get("/DriverCond/Vehicle.aspx").Click("btnAddNew");
            site.Set("txtRegnNo", regn).Set("txtSeatingCapacity", "30").Click("btnSave");
            Assert.Contains("Record Not Saved..!", site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstVehicle WHERE RegnNo = @r", ("@r", regn)));
        }
        finally { Site.Sql("DELETE FROM mstVehicle WHERE RegnNo = @r", ("@r", regn)); }
    }
}

public class RouteStaffTests
{
    [Fact]
    public void NewRouteGetsItsDriverAndIsListed()
    {
        string route = FrontDeskDb.Unique("P35 Route"), driver = FrontDeskDb.Unique("P35 Bus Driver");
        // The driver is inserted directly, and its ID is used as the dropdown value.
        long driverId = Site.Insert("INSERT INTO mstDriver (EmpName, DriverType, Designation) VALUES (@d, 'S', 'D')", ("@d", driver));
        try
        {
            var site = Site.SignIn().Get("/Student/AssignRoute.aspx").Click("btnAddNew");
            // routeid takes the route's name, and the ddldroppick value PICK is checked below as
            // the route's ShortName.
            site.Set("routeid", route).Set("ddldroppick", "PICK").Set("ddlDriver", driverId.ToString()).Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Contains(route, site.Html);
            Assert.Contains(driver, site.Html);
            // The join confirms that a Route master row was created with the typed name. The staff
            // row must hold the driver's ID in DID, their name in RouteStaff, and the year.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstRouteStaff rs JOIN mstMasters r ON r.ID = rs.RouteID WHERE r.TableName = 'Route' AND r.FullName = @r AND r.ShortName = 'PICK' AND rs.DID = @d AND rs.FY = @fy AND rs.RouteStaff = @d2",
                ("@r", route), ("@d", driverId), ("@fy", FrontDeskDb.FY), ("@d2", driver)));
        }
        finally
        {
            // Staff rows are deleted through the join before the route row they join on, and the
            // driver last.
            Site.Sql("DELETE rs FROM mstRouteStaff rs JOIN mstMasters r ON r.ID = rs.RouteID WHERE r.FullName = @r", ("@r", route));
            Site.Sql("DELETE FROM mstMasters WHERE TableName = 'Route' AND FullName = @r", ("@r", route));
            Site.Sql("DELETE FROM mstDriver WHERE ID = @d", ("@d", driverId));
        }
    }

    [Fact]
    public void RouteWithoutANameIsRefused()
    {
        var site = Site.SignIn().Get("/Student/AssignRoute.aspx").Click("btnAddNew");
        // The count is taken after opening the form but just before saving, so only the save is
        // measured.
        long before = Site.Count("SELECT COUNT(*) FROM mstRouteStaff");
        site.Set("routeid", "").Click("btnSave");
        Assert.Contains("Record Not Saved !!", site.Html);
        Assert.Equal(before, Site.Count("SELECT COUNT(*) FROM mstRouteStaff"));
    }
}

/// <summary>A pick route with one stop (and its time) for the year, removed afterwards.</summary>
sealed class Route : IDisposable
{
    public readonly long RouteID, StandID;
    public readonly string RouteName, StandName;

    /// <summary>
    /// The route is a PICK route, and the stop is a Busstop master. The details row gives the stop
    /// an arrival time of 07:35, which the transport pages are checked to display.
    /// </summary>
    public Route()
    {
        RouteName = FrontDeskDb.Unique("P35 Route");
        StandName = FrontDeskDb.Unique("P35 Stop");
        RouteID = Site.Insert("INSERT INTO mstMasters (TableName, ShortName, FullName) VALUES ('Route', 'PICK', @r)", ("@r", RouteName));
        StandID = Site.Insert("INSERT INTO mstMasters (TableName, ShortName, FullName) VALUES ('Busstop', 'P35', @s)", ("@s", StandName));
        Site.Sql("INSERT INTO mstRouteDetails (FY, RouteID, StandID, ArrivalTime) VALUES (@fy, @r, @s, '07:35')", ("@fy", FrontDeskDb.FY), ("@r", RouteID), ("@s", StandID));
    }

    public void Dispose()
    {
        // Details rows refer to both master rows, so they are deleted first.
        Site.Sql("DELETE FROM mstRouteDetails WHERE RouteID = @r", ("@r", RouteID));
        Site.Sql("DELETE FROM mstMasters WHERE ID IN (@r, @s)", ("@r", RouteID), ("@s", StandID));
    }
}

public class TransportStudentTests
{
    /// <summary>
    /// Opens the assign form, finds the student by admission number, then picks the stand and the
    /// route, each with its own postback. The 07:35 check confirms the route's stop time loaded
    /// from the Route fixture.
    /// </summary>
    static Site OpenForStudent(FrontDeskStudent student, Route route)
    {
        var site = Site.SignIn().Get("/Student/TransportStudent.aspx").Click("btnAssignTransport")
            .Set("txtAdmissionNo", student.AdmissionNo).Click("ImgAdmSearch");
        Assert.Contains(student.Name, site.Html);
        site.Set("ddlPickStand", route.StandID.ToString()).Event("ddlPickStand");
        site.Set("ddlPickRoute", route.RouteID.ToString()).Event("ddlPickRoute");
        Assert.Contains("07:35", site.Html);
        return site;
    }

    [Fact]
    public void StudentGetsThePickRouteForTheMonthsTicked()
    {
        using var student = new FrontDeskStudent();
        using var route = new Route();
        var site = OpenForStudent(student, route);
        // NameOf returns the full name of the first month check box, and only that box is ticked.
        // The check expects TransportMonthID '4', mode School, type BOTH, and RouteID equal to the
        // pick route.
        site.Set(FrontDeskDb.NameOf(site, "chkMonthChild"), "on").Click("btnSave");
        Assert.Contains("Record Saved Successfully", site.Html);
        Assert.Contains(route.StandName, site.Html);
        Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM tblAdmission WHERE ID = @id AND Transportmode = 'School' AND TransportType = 'BOTH' AND PickRouteID = @r AND PickStandID = @s AND RouteID = @r AND TransportMonthID = '4'",
            ("@id", student.ID), ("@r", route.RouteID), ("@s", route.StandID)));
    }

    [Fact]
    public void SavingWithoutAMonthIsRefused()
    {
        using var student = new FrontDeskStudent();
        using var route = new Route();
        // No month is ticked, so nothing may be written and Transportmode stays NULL.
        var site = OpenForStudent(student, route).Click("btnSave");
        Assert.Contains("Atleast one Month must be selected", site.Html);
        Assert.Equal(0, Site.Count("SELECT COUNT(*) FROM tblAdmission WHERE ID = @id AND Transportmode IS NOT NULL", ("@id", student.ID)));
    }
}

public class TransportAttendanceTests
{
    static Site OpenRoute(FrontDeskStudent student, Route route)
    {
        // The student is put on the route directly, so only the attendance page is under test
        // here.
        Site.Sql("UPDATE tblAdmission SET Transportmode = 'School', PickRouteID = @r, PickStandID = @s WHERE ID = @id", ("@r", route.RouteID), ("@s", route.StandID), ("@id", student.ID));
        var site = Site.SignIn().Get("/Student/StudentTransportAttendance.aspx");
        site.Set("ddlPickRoute", route.RouteID.ToString()).Event("ddlPickRoute");
        Assert.Contains(student.Name, site.Html);
        return site;
    }

    [Fact]
    public void AbsentStudentIsMarkedForTheDay()
    {
        using var student = new FrontDeskStudent();
        using var route = new Route();
        // Registered so the attendance row is deleted before the admission it refers to.
        student.AlsoRemove("DELETE FROM tblTransportAttendance WHERE AdmissionID = @id");
        var site = OpenRoute(student, route);
        Assert.Contains("07:35", site.Html);
        // txt1 is given "A", and the check below expects this student's mark for today to be
        // absent.
        site.Set("txt1", "A").Click("btnSave");
        Assert.Contains("Record Saved Successfully", site.Html);
        // The attendance table has one column per day of the month named by its number, so on day
        // 7 the query reads column `7` of the current month's row.
        string day = DateTime.Now.Day.ToString();
        Assert.Equal("A", Site.Text($"SELECT `{day}` FROM tblTransportAttendance WHERE AdmissionID = @id AND RouteID = @r AND MonthID = MONTH(CURDATE()) AND FY = @fy",
            ("@id", student.ID), ("@r", route.RouteID), ("@fy", FrontDeskDb.FY)));
        // Site.Count reads the numeric Absent column here, which must be 1 after one absent mark.
        Assert.Equal(1, Site.Count("SELECT Absent FROM tblTransportAttendance WHERE AdmissionID = @id", ("@id", student.ID)));
        // Print is expected to redirect to the report viewer, whose HTML shows the student.
        site.Click("btnPrint");
        Assert.Equal("/elsaTec/ReportViewer.aspx", site.Location);
        Assert.Contains(student.Name, site.Html);
    }

    [Fact]
    public void MarkingAnAdmissionNoNotOnTheRouteIsRefused()
    {
        using var student = new FrontDeskStudent();
        using var route = new Route();
        // btnAB is given an admission number not on the route. The page must refuse it and echo
        // the number followed by a comma.
        var site = OpenRoute(student, route).Set("txtAdmissionNo", "NO-SUCH-35").Click("btnAB");
        Assert.Contains("Admission no not exists in this class.", site.Html);
        Assert.Contains("NO-SUCH-35,", site.Html);
    }
}

public class EnquiryTests
{
    [Fact]
    public void EnquiryIsSavedAndListedForItsDay()
    {
        string by = FrontDeskDb.Unique("P35 Visitor");
        try
        {
            // This page's add button is btnAddnew, with a lower-case n.
            var site = Site.SignIn().Get("/Student/Enquiry.aspx").Click("btnAddnew");
            site.Set("txtEnquiryBy", by).Set("txtMobileNo", "9811135002").Set("txtSubject", "Admission in class 5")
                .Set("txtDescription", "Asked about fees").Set("txtAddress", "Sector 35").Click("btnSave");
            // The message is matched as the page spells it.
            Assert.Contains("Record Saved Sucessfully", site.Html);
            Assert.Contains(by, site.Html);
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM tblEnquiry WHERE EnquiryBy = @b AND Date = CURDATE() AND FY = @fy AND Subject = 'Admission in class 5'", ("@b", by), ("@fy", FrontDeskDb.FY)));
        }
        finally { Site.Sql("DELETE FROM tblEnquiry WHERE EnquiryBy = @b", ("@b", by)); }
    }

    [Fact]
    public void GoingToABlankPageIsRefused()
    {
        var site = Site.SignIn().Get("/Student/Enquiry.aspx").Set("txtPageNo", "").Click("btnGo");
        Assert.Contains("Can't go by Zero(0) or blank text.", site.Html);
    }
}

public class GatePassTests
{
    [Fact]
    public void GatePassIsSavedForTheStudentAndPrinted()
    {
        using var student = new FrontDeskStudent();
        student.AlsoRemove("DELETE FROM tblStudentGatePass WHERE AdmissionID = @id");
        // The gate pass form looks the student up by admission number before the receiver's
        // details are filled.
        var site = Site.SignIn().Get("/Student/StudentGatePass.aspx?value=GATEPASS").Click("btnAddnew")
            .Set("txtSearchAdmission", student.AdmissionNo).Click("ImgbtnSearchAdmission");
        Assert.Contains(student.Name, site.Html);
        site.Set("txtreceiverPerson", "Mohan Kumar").Set("txtReceiverMobileNo", "9811135003").Set("txtReason", "Fever").Click("btnSave");
        Assert.Contains("Record Saved Sucessfully", site.Html);
        // The saved type is SGATEPASS, although the page was opened with value=GATEPASS.
        Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM tblStudentGatePass WHERE AdmissionID = @id AND GPRCANType = 'SGATEPASS' AND Date = CURDATE() AND PersonName = 'Mohan Kumar' AND MobileNo = '9811135003' AND Description = 'Fever' AND FY = @fy",
            ("@id", student.ID), ("@fy", FrontDeskDb.FY)));
        site.Click("btnPrint");
        Assert.Equal("/elsaTec/ReportViewer.aspx", site.Location);
        Assert.Contains("Mohan Kumar", site.Html);
    }

    [Fact]
    public void UnknownAdmissionNoIsRefused()
    {
        var site = Site.SignIn().Get("/Student/StudentGatePass.aspx?value=GATEPASS").Click("btnAddnew")
            .Set("txtSearchAdmission", "NO-SUCH-35").Click("ImgbtnSearchAdmission");
        Assert.Contains("Record Not Exists !!", site.Html);
    }
}

public class AlumniTests
{
    [Fact]
    public void FormerStudentIsRegisteredAsAlumnus()
    {
        using var student = new FrontDeskStudent();
        student.AlsoRemove("DELETE FROM mstAlumini WHERE AdmissionID = @id");
        // The alumni form is filled from an existing admission found by number. The father's name
        // shown confirms the lookup.
        var site = Site.SignIn().Get("/Student/Alumini.aspx").Click("btnAddNew")
            .Set("txtAdmissionNo", student.AdmissionNo).Click("btnAddmissionSearch");
        Assert.Contains("Mohan Kumar", site.Html);
        site.Set("txtMob", "9811135004").Set("txtQualification", "B.Tech").Set("txtCompanyName", "P35 Works").Set("txtDesignation", "Engineer").Click("btnSave");
        Assert.Contains("Saved Successfully", site.Html);
        Assert.Contains("P35 Works", site.Html);
        Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstAlumini WHERE AdmissionID = @id AND MobileNo = '9811135004' AND Qualification = 'B.Tech' AND CompanyName = 'P35 Works'", ("@id", student.ID)));
    }

    [Fact]
    public void SearchOfFewerThanThreeLettersIsRefused()
    {
        // The search-all popup is opened and given two letters, one fewer than the minimum.
        var site = Site.SignIn().Get("/Student/Alumini.aspx").Click("btnAddNew").Click("btnSearchAllStudent")
            .Set("txtAdmno", "ab").Click("ImagebtnSearchAlladmissionNo");
        Assert.Contains("Please Type At Least 3 Character For Search", site.Html);
    }
}

public class AlumniRegistrationTests
{
    [Fact]
    public void FormerStudentRegistersOnThePublicForm()
    {
        using var student = new FrontDeskStudent();
        student.AlsoRemove("DELETE FROM mstAlumini WHERE AdmissionID = @id");
        // The public form is used with a fresh Site that has not signed in.
        var site = new Site().Get("/Admission.aspx").Set("txtAdmissionNo", student.AdmissionNo).Click("btnAddmissionSearch");
        Assert.Contains("Mohan Kumar", site.Html);
        site.Set("txtMob", "9811135005").Set("txtCompanyName", "P35 Labs").Set("txtSpecialization", "Chemistry");
        // An empty file field is posted together with btnSave, so the alumni record is saved
        // without a photo.
        site.Upload("file_upload", "", Array.Empty<byte>(), "btnSave");
        Assert.Contains("Save Sucessful", site.Html);
        Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstAlumini WHERE AdmissionID = @id AND MobileNo = '9811135005' AND CompanyName = 'P35 Labs' AND Specialization = 'Chemistry'", ("@id", student.ID)));
    }

    [Fact]
    public void UnknownAdmissionNoIsRefused()
    {
        var site = new Site().Get("/Admission.aspx").Set("txtAdmissionNo", "NO-SUCH-35").Click("btnAddmissionSearch");
        Assert.Contains("Student Not Exists..", site.Html);
    }
}

public class PTMAttendanceTests
{
    /// <summary>
    /// The class postback comes first, then the section postback, before the student list shows
    /// this student.
    /// </summary>
    static Site OpenClass(FrontDeskStudent student)
    {
        var site = Site.SignIn().Get("/Student/PTMAttendance.aspx");
        site.Set("ddlClass", student.ClassID.ToString()).Event("ddlClass");
        site.Set("ddlSection", student.SectionID.ToString()).Event("ddlSection");
        Assert.Contains(student.Name, site.Html);
        return site;
    }

    [Fact]
    public void ParentsAttendanceIsSavedAndPrinted()
    {
        using var student = new FrontDeskStudent();
        student.AlsoRemove("DELETE FROM tblPTM WHERE AdmissionID = @id");
        // txt1 takes the first row's attendance and TRemarks the teacher's remark. The fixture's
        // class holds only this student.
        var site = OpenClass(student).Set("txt1", "A").Set("TRemarks", "Please call").Click("btnSave");
        Assert.Contains("Record Saved Sucessfully", site.Html);
        Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM tblPTM WHERE AdmissionID = @id AND PtmDate = CURDATE() AND Attendance = 'A' AND TeacherRemarks = 'Please call' AND FY = @fy",
            ("@id", student.ID), ("@fy", FrontDeskDb.FY)));
        site.Click("btnPrint");
        Assert.Equal("/elsaTec/ReportViewer.aspx", site.Location);
        Assert.Contains("Please call", site.Html);
    }

    [Fact]
    public void MarkingAnAdmissionNoNotInTheClassIsRefused()
    {
        using var student = new FrontDeskStudent();
        var site = OpenClass(student).Set("txtAdmissionNo", "NO-SUCH-35").Click("btnAB");
        Assert.Contains("Admission no not exists in this class.", site.Html);
    }
}

public class StudentRevertTests
{
    /// <summary>
    /// Picks the target class and section, each with its postback, so the promoted student is
    /// listed for reverting.
    /// </summary>
    static Site OpenToClass(FrontDeskStudent student)
    {
        var site = Site.SignIn().Get("/Student/StudentRevert.aspx");
        site.Set("ddlToClass", student.ClassID.ToString()).Event("ddlToClass");
        site.Set("ddlToSec", student.SectionID.ToString()).Event("ddlToSec");
        Assert.Contains(student.Name, site.Html);
        return site;
    }

    [Fact]
    public void PromotedStudentIsRevertedToLastYear()
    {
        using var student = new FrontDeskStudent();
        // A prior-year row with the same admission number stands for the year the student was
        // promoted from. Reverting should delete the current-year row and keep that one.
        Site.Sql("INSERT INTO tblAdmission (FY, BranchID, AdmissionNo, StudentName, FatherName, AdmitClassID) VALUES ('2024-2025', 1, @no, @n, 'Mohan Kumar', @c)",
            ("@no", student.AdmissionNo), ("@n", student.Name), ("@c", student.ClassID));
        var site = OpenToClass(student);
        site.Set(FrontDeskDb.NameOf(site, "chkChildTo"), "on").Click("btnRevert");
        Assert.Contains("1 STUDENT/S REVERTED SUCCESSFULLY", site.Html);
        Assert.Equal(0, Site.Count("SELECT COUNT(*) FROM tblAdmission WHERE ID = @id", ("@id", student.ID)));
        Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM tblAdmission WHERE AdmissionNo = @no AND FY = '2024-2025'", ("@no", student.AdmissionNo)));
    }

    [Fact]
    public void StudentWithMarksStaysWhenTickedWithARevertableOne()
    {
        using var student = new FrontDeskStudent();
        string otherNo = FrontDeskDb.Code(), otherName = FrontDeskDb.Unique("Ravi Kumar");
        // A second student in the same class, section and stream, with roll number 2.
        long otherId = Site.Insert("INSERT INTO tblAdmission (FY, BranchID, AdmissionNo, AdmissionDate, StudentName, FatherName, AdmitClassID, AdmitSectionID, StreamID, RollNo) " +
                                   "VALUES (@fy, 1, @no, '2025-04-01', @n, 'Mohan Kumar', @c, @s, @st, 2)",
            ("@fy", FrontDeskDb.FY), ("@no", otherNo), ("@n", otherName), ("@c", student.ClassID), ("@s", student.SectionID), ("@st", student.StreamID));
        try
        {
            // Both students get prior-year rows, so only the marks below tell them apart.
            foreach (var (no, name) in new[] { (student.AdmissionNo, student.Name), (otherNo, otherName) })
                Site.Sql("INSERT INTO tblAdmission (FY, BranchID, AdmissionNo, StudentName, FatherName, AdmitClassID) VALUES ('2024-2025', 1, @no, @n, 'Mohan Kumar', @c)",
                    ("@no", no), ("@n", name), ("@c", student.ClassID));
            // Marks exist only for the second student's current-year admission.
            Site.Sql("INSERT INTO tblExamMarksEntry (FY, AdmissionID, SubjectID, UnitID, TMarks) VALUES (@fy, @id, 1, 1, '55')", ("@fy", FrontDeskDb.FY), ("@id", otherId));
            var site = OpenToClass(student);
            Assert.Contains(otherName, site.Html);
            // Every chkChildTo box on the page is ticked, so both rows are sent for revert.
            foreach (Match box in Regex.Matches(site.Html, @"name=""([^""]*\$chkChildTo)""")) site.Set(box.Groups[1].Value, "on");
            site.Click("btnRevert");
            // The student with marks is refused while the other is still reverted. The outcome is
            // per student, not all or nothing.
            Assert.Contains("Can not Revert becouse Student Marks Exists", site.Html);
            Assert.Equal(0, Site.Count("SELECT COUNT(*) FROM tblAdmission WHERE ID = @id", ("@id", student.ID)));
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM tblAdmission WHERE ID = @id", ("@id", otherId)));
        }
        finally
        {
            Site.Sql("DELETE FROM tblExamMarksEntry WHERE AdmissionID = @id", ("@id", otherId));
            // Both year rows of the second student share otherNo and are deleted together. The
            // fixture student's rows go in its Dispose.
            Site.Sql("DELETE FROM tblAdmission WHERE AdmissionNo = @no", ("@no", otherNo));
        }
    }

    [Fact]
    public void RevertWithoutAStudentTickedIsRefused()
    {
        using var student = new FrontDeskStudent();
        var site = OpenToClass(student).Click("btnRevert");
        Assert.Contains("Atleast one Student must be selected", site.Html);
        // With nothing ticked, the current-year admission must remain.
        Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM tblAdmission WHERE ID = @id", ("@id", student.ID)));
    }
}

public class UploadPicTests
{
    [Fact]
    public void StudentsPhotoNamedByAdmissionNoIsUploadedWithAllItsBytes()
    {
        using var student = new FrontDeskStudent();
        var site = Site.SignIn().Get("/Student/UploadPic.aspx");
        // The file is named after the admission number, which is how the upload is matched to this
        // student.
        site.Upload("FileUpload1", student.AdmissionNo + ".png", FrontDeskDb.Png, "btnUpload");
        Assert.Contains("Student Images Uploaded Successfully", site.Html);
        string path = Site.Text("SELECT SPhotoURl FROM tblAdmission WHERE ID = @id", ("@id", student.ID));
        Assert.StartsWith("/Media/Others/", path);
        Assert.EndsWith(student.AdmissionNo + ".png", path);

        // the photo's address, as the student's admission shows it, from that page in its folder
        site.Get("/Student/Admission.aspx").Set("txtSearchAdmissionNo", student.AdmissionNo).Click("ImgSearch");
        // RowLink finds the lnkEdit link in the row containing the student's name, and Event posts
        // back on it to open the edit view.
        site.Event(Site.RowLink(site.Html, student.Name, "lnkEdit"));
        // The image src may be relative, so it is read as written and resolved below.
        string src = Regex.Match(site.Html, "id=\"[^\"]*_imgStudent\" src=\"([^\"]*)\"").Groups[1].Value;
        // The src is resolved against the Admission page's address, as a browser would. It is then
        // fetched with a fresh Site that has not signed in, and the bytes must equal the uploaded
        // picture exactly.
        Assert.Equal(FrontDeskDb.Png, new Site().Get(new Uri(new Uri(Site.Url + "/Student/Admission.aspx"), src).PathAndQuery).Body);
    }

    [Fact]
    public void PhotoOverTwoHundredFiftyKilobytesIsRefused()
    {
        using var student = new FrontDeskStudent();
        var site = Site.SignIn().Get("/Student/UploadPic.aspx");
        // 300 * 1024 = 307200 zero bytes, above the 250 KB limit whether a KB is 1000 or 1024
        // bytes.
        site.Upload("FileUpload1", student.AdmissionNo + ".png", new byte[300 * 1024], "btnUpload");
        Assert.Contains("File size must not exceed 250 KB.", site.Html);
        // A refused photo must leave SPhotoURl NULL.
        Assert.Equal(0, Site.Count("SELECT COUNT(*) FROM tblAdmission WHERE ID = @id AND SPhotoURl IS NOT NULL", ("@id", student.ID)));
    }

    [Fact]
    public void DocumentNamedByAdmissionNoWithoutUnderscoreIsSavedForTheStudent()
    {
        using var student = new FrontDeskStudent();
        // Registered so the document row is deleted before the admission.
        student.AlsoRemove("DELETE FROM tblAdmissionDocument WHERE AdmissionID = @id");
        var site = Site.SignIn().Get("/Student/UploadPic.aspx");
        // The document upload uses its own file field and button. The file name is just the
        // admission number with no underscore part.
        site.Upload("FileUpload5", student.AdmissionNo + ".png", FrontDeskDb.Png, "btnUploadDocuments");
        Assert.Contains("Document Images Uploaded Successfully", site.Html);
        Assert.EndsWith(student.AdmissionNo + ".png", Site.Text("SELECT DPhoto FROM tblAdmissionDocument WHERE AdmissionID = @id", ("@id", student.ID)));
    }
}

public class UpdateDetailsTests
{
    [Fact]
    public void FathersNameIsUpdatedForTheStudent()
    {
        using var student = new FrontDeskStudent();
        var site = Site.SignIn().Get("/Student/UpdateDetails.aspx");
        site.Set("ddlClass", student.ClassID.ToString()).Event("ddlClass");
        site.Set("ddlSection", student.SectionID.ToString()).Event("ddlSection");
        // Choosing the item to update is a postback of its own, after class and section.
        site.Set("ddlUpdateItem", "FATHER NAME").Event("ddlUpdateItem");
        Assert.Contains(student.Name, site.Html);
        site.Set("txtAction", "Mohan Lal Kumar").Click("btnUpdate");
        Assert.Contains("Record Update Successfully", site.Html);
        Assert.Equal("Mohan Lal Kumar", Site.Text("SELECT FatherName FROM tblAdmission WHERE ID = @id", ("@id", student.ID)));
    }

    [Fact]
    public void FathersAnnualIncomeIsUpdatedForTheStudent()
    {
        using var student = new FrontDeskStudent();
        var site = Site.SignIn().Get("/Student/UpdateDetails.aspx");
        site.Set("ddlClass", student.ClassID.ToString()).Event("ddlClass");
        site.Set("ddlSection", student.SectionID.ToString()).Event("ddlSection");
        site.Set("ddlUpdateItem", "FAnnual Income").Event("ddlUpdateItem");
        // Site.Text reads the stored income back as text, so it must compare equal to the typed
        // "250000".
        site.Set("txtAction", "250000").Click("btnUpdate");
        Assert.Contains("Record Update Successfully", site.Html);
        Assert.Equal("250000", Site.Text("SELECT FAnnualIncome FROM tblAdmission WHERE ID = @id", ("@id", student.ID)));
    }

    [Fact]
    public void ListItemUpdatedWithNoValueChosenKeepsTheStudentsValue()
    {
        using var student = new FrontDeskStudent();
        var site = Site.SignIn().Get("/Student/UpdateDetails.aspx");
        site.Set("ddlClass", student.ClassID.ToString()).Event("ddlClass");
        site.Set("ddlSection", student.SectionID.ToString()).Event("ddlSection");
        // STREAM is chosen with no value picked and no row ticked. The update must be refused.
        site.Set("ddlUpdateItem", "STREAM").Event("ddlUpdateItem").Click("btnUpdate");
        Assert.Contains("Record Not Updated !!", site.Html);
        // Site.Count reads the StreamID column, which must still equal the fixture's stream.
        Assert.Equal(student.StreamID, Site.Count("SELECT StreamID FROM tblAdmission WHERE ID = @id", ("@id", student.ID)));
    }

    [Fact]
    public void GenderUpdatedWithNoValueChosenKeepsTheStudentsGender()
    {
        using var student = new FrontDeskStudent();
        // The gender is set to Female first, so a blank update overwriting it would show.
        Site.Sql("UPDATE tblAdmission SET Gender = 'Female' WHERE ID = @id", ("@id", student.ID));
        var site = Site.SignIn().Get("/Student/UpdateDetails.aspx");
        site.Set("ddlClass", student.ClassID.ToString()).Event("ddlClass");
        site.Set("ddlSection", student.SectionID.ToString()).Event("ddlSection");
        site.Set("ddlUpdateItem", "GENDER").Event("ddlUpdateItem");
        // FieldInRow gives the name of the chkChild box in the student's row. Ticking it sends
        // this student with no gender chosen.
        site.Set(Site.FieldInRow(site.Html, "chkChild", student.Name), "on").Click("btnUpdate");
        Assert.Contains("Record Not Updated !!", site.Html);
        Assert.Equal("Female", Site.Text("SELECT Gender FROM tblAdmission WHERE ID = @id", ("@id", student.ID)));
    }

    [Fact]
    public void MotherTongueListIsEnabledAfterATypedItem()
    {
        using var student = new FrontDeskStudent();
        var site = Site.SignIn().Get("/Student/UpdateDetails.aspx");
        site.Set("ddlClass", student.ClassID.ToString()).Event("ddlClass");
        site.Set("ddlSection", student.SectionID.ToString()).Event("ddlSection");
        // A typed item is chosen first, then a list item. The list must not stay in the state the
        // typed item left it in.
        site.Set("ddlUpdateItem", "FATHER NAME").Event("ddlUpdateItem");
        site.Set("ddlUpdateItem", "MOTHER TOUNGE").Event("ddlUpdateItem");
        // a disabled list is rendered with the class aspNetDisabled
        Assert.Matches("<select[^>]*id=\"[^\"]*_ddlCriteria\"[^>]*>", site.Html);
        // The list must be present and not carry the disabled class.
        Assert.DoesNotMatch("<select[^>]*id=\"[^\"]*_ddlCriteria\"[^>]*aspNetDisabled", site.Html);
    }

    /// <summary>The rows of a list item show a check box and the list is open to a choice (a disabled list is
    /// rendered with the class aspNetDisabled).</summary>
    static void AssertListLayout(Site site, FrontDeskStudent student)
    {
        // A non-empty name means the student's row has its chkChild box.
        Assert.NotEqual("", Site.FieldInRow(site.Html, "chkChild", student.Name));
        Assert.DoesNotMatch("<select[^>]*id=\"[^\"]*_ddlCriteria\"[^>]*aspNetDisabled", site.Html);
    }

    [Fact]
    public void GenderRowsKeepTheirCheckBoxesWhenTheStudentsAreSorted()
    {
        using var student = new FrontDeskStudent();
        var site = Site.SignIn().Get("/Student/UpdateDetails.aspx");
        site.Set("ddlClass", student.ClassID.ToString()).Event("ddlClass");
        site.Set("ddlSection", student.SectionID.ToString()).Event("ddlSection");
        // lbStudent is posted back after the item is chosen, which the test treats as sorting the
        // students.
        site.Set("ddlUpdateItem", "GENDER").Event("ddlUpdateItem").Event("lbStudent");
        AssertListLayout(site, student);
    }

    [Fact]
    public void GenderRowsKeepTheirCheckBoxesWhenTheClassIsChosenAfterTheItem()
    {
        using var student = new FrontDeskStudent();
        var site = Site.SignIn().Get("/Student/UpdateDetails.aspx");
        // Here the item is chosen before the class, the reverse of the other tests.
        site.Set("ddlUpdateItem", "GENDER").Event("ddlUpdateItem");
        site.Set("ddlClass", student.ClassID.ToString()).Event("ddlClass");
        AssertListLayout(site, student);
    }

    [Fact]
    public void MobileAppRowsKeepTheirCheckBoxesWhenTheSectionIsChosenAfterTheItem()
    {
        using var student = new FrontDeskStudent();
        var site = Site.SignIn().Get("/Student/UpdateDetails.aspx");
        site.Set("ddlClass", student.ClassID.ToString()).Event("ddlClass");
        // Here the section is chosen after the item.
        site.Set("ddlUpdateItem", "MOBILE APP").Event("ddlUpdateItem");
        site.Set("ddlSection", student.SectionID.ToString()).Event("ddlSection");
        AssertListLayout(site, student);
    }

    [Fact]
    public void RenumberingFromABlankFirstRollNumberKeepsThePage()
    {
        using var student = new FrontDeskStudent();
        var site = Site.SignIn().Get("/Student/UpdateDetails.aspx");
        site.Set("ddlClass", student.ClassID.ToString()).Event("ddlClass");
        site.Set("ddlSection", student.SectionID.ToString()).Event("ddlSection");
        site.Set("ddlUpdateItem", "ROLLNO").Event("ddlUpdateItem");
        // The first roll number is blanked and the reset box ticked with its own postback. The
        // page must still answer OK and list the student.
        site.Set("txtAction", "").Set(FrontDeskDb.NameOf(site, "chkResetRollNo"), "on").Event("chkResetRollNo");
        Assert.Equal(System.Net.HttpStatusCode.OK, site.Status);
        Assert.Contains(student.Name, site.Html);
    }

    [Fact]
    public void UpdateBeforeAnyStudentIsShownIsRefused()
    {
        // btnUpdate is clicked before any class or section is chosen.
        var site = Site.SignIn().Get("/Student/UpdateDetails.aspx").Click("btnUpdate");
        Assert.Contains("Student Not Bind !!", site.Html);
    }
}

public class DepartmentTests
{
    [Fact]
    public void DepartmentIsSavedWithItsWorkingDays()
    {
        string code = FrontDeskDb.Code(), name = FrontDeskDb.Unique("P35 Dept");
        try
        {
            var site = Site.SignIn().Get("/Payroll/Department.aspx?Page=Payroll");
            site.Set("TxtShortCode", code).Set("TxtDepartmentName", name);
            // Three day boxes across weeks 1 and 2 are ticked: Monday and Tuesday of week 1, and
            // Monday of week 2.
            foreach (var day in new[] { "Chkmon1", "Chktue1", "Chkmon2" }) site.Set(FrontDeskDb.NameOf(site, day), "on");
            site.Click("BtnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Contains(name, site.Html);
            // Five week rows are expected for the department whatever is ticked. Summing every day
            // column over them must give the three ticked days, and week 1's Tue must be 1.
            Assert.Equal(5, Site.Count("SELECT COUNT(*) FROM mstDepartmentWeek w JOIN mstMasters d ON d.ID = w.DeptID WHERE d.TableName = 'Department' AND d.ShortName = @c AND d.FullName = @n", ("@c", code), ("@n", name)));
            Assert.Equal(3, Site.Count("SELECT SUM(w.Sun + w.Mon + w.Tue + w.Wed + w.Thu + w.Fri + w.Sat) FROM mstDepartmentWeek w JOIN mstMasters d ON d.ID = w.DeptID WHERE d.ShortName = @c", ("@c", code)));
            Assert.Equal(1, Site.Count("SELECT w.Tue FROM mstDepartmentWeek w JOIN mstMasters d ON d.ID = w.DeptID WHERE d.ShortName = @c AND w.Week = 1", ("@c", code)));
        }
        finally
        {
            // Week rows are deleted through the join before the department row.
            Site.Sql("DELETE w FROM mstDepartmentWeek w JOIN mstMasters d ON d.ID = w.DeptID WHERE d.ShortName = @c", ("@c", code));
            Site.Sql("DELETE FROM mstMasters WHERE TableName = 'Department' AND ShortName = @c", ("@c", code));
        }
    }

    [Fact]
    public void DepartmentWithoutACodeIsRefused()
    {
        string name = FrontDeskDb.Unique("P35 Dept");
        // With no code, the save is refused and no master row with this name may exist.
        var site = Site.SignIn().Get("/Payroll/Department.aspx?Page=Payroll").Set("TxtDepartmentName", name).Click("BtnSave");
        Assert.Contains("Please Enter Code !!", site.Html);
        Assert.Equal(0, Site.Count("SELECT COUNT(*) FROM mstMasters WHERE FullName = @n", ("@n", name)));
    }
}

public class AssignRootTests
{
    [Fact]
    public void AddNewOpensThePopup()
    {
        var site = Site.SignIn().Get("/Student/assignroot.aspx").Click("btnAddNew");
        // The popup element whose id ends in "light" must be rendered with display:block.
        Assert.Matches(@"id=""[^""]*light""[^>]*display:\s*block", site.Html);
    }
}

public class WebcamTests
{
    [Fact]
    public void CapturedPictureIsKeptAndServedAtTheAddressGetCapturedImageGives()
    {
        var site = Site.SignIn().Get("/Dashboard.aspx");
        Assert.Contains("href=\"webcam.aspx\"", site.Html);
        // The page's script posts the camera's picture as hex text with the Capture button's postback.
        site.Get("/webcam.aspx").Set("hex", Convert.ToHexString(FrontDeskDb.Png)).Click("btnCapture");
        Assert.Equal(System.Net.HttpStatusCode.OK, site.Status);
        // The page method's body must be exactly {"d":"..."} around a .png path under
        // /Media/Photos/. Anything else leaves the address empty and fails the next assert.
        string address = Regex.Match(site.PageMethod("/webcam.aspx/GetCapturedImage").Html, "^\\{\"d\":\"(/Media/Photos/[^\"]+\\.png)\"\\}$").Groups[1].Value;
        Assert.NotEqual("", address);
        // The same signed-in Site fetches that address, and the bytes must match the captured
        // picture.
        Assert.Equal(FrontDeskDb.Png, site.Get(address).Body);
    }
}
