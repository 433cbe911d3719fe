/*
 * Tests that drive the administration pages through Site as a browser would, then check in SQL the
 * rows those pages wrote. AdministrationDb makes the test data: short unique codes, random
 * mobiles, clerk users with a front desk permission row, and students in branch 1 for the newest
 * financial year. A test usually inserts its own rows, signs in, sets form fields by control id,
 * clicks buttons or raises change events, and then checks page HTML, alert() texts, redirect
 * locations and row counts. Cleanup runs in finally blocks and mostly deletes by the codes, IDs or
 * mobiles the test made. The licence test instead blanks fields on the seeded row 1.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests;

/// <summary>Database reads and test data of the administration pages' tests (users, roles, app users, licence, backup).</summary>
static class AdministrationDb
{
    /// <summary>
    /// One generator is shared by every caller; Random is not thread-safe, so Mobile takes a lock
    /// on it before drawing.
    /// </summary>
    static readonly Random random = new();

    /// <summary>
    /// The "N" format gives 32 hex digits with no hyphens, and the first 8 are kept and
    /// upper-cased, so Unique("P") returns "P" plus 8 hex characters, such as "P3F09A1C2". Cleanup
    /// and the SQL checks find a test's rows by this value.
    /// </summary>
    public static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N")[..8].ToUpper();

    /// <summary>A ten-digit mobile number no test data has.</summary>
    public static string Mobile()
    {
        // The upper bound of Next is exclusive, so the draw runs from 100000000 to 999999998 and
        // always has nine digits. With the leading "7" the result is always ten digits, for
        // example "7123456789".
        lock (random) return "7" + random.Next(100000000, 999999999).ToString();
    }

    /// <summary>The alert messages the page registered.</summary>
    public static string[] Alerts(string html) =>
        Regex.Matches(html, @"alert\('((?:[^'\\]|\\.)*)'\)").Select(m => Regex.Unescape(m.Groups[1].Value)).ToArray();

    /// <summary>The form name of the first input whose name ends with the control id (unticked check boxes included).</summary>
    public static string InputName(string html, string id) =>
        Regex.Matches(html, @"<input\b[^>]*\sname=""([^""]*)""").Select(m => m.Groups[1].Value).First(n => n.EndsWith("$" + id));

    /// <summary>A sign-in user of type 'User' for an employee of its own, with the front desk module and the role given.</summary>
    public static (long Emp, long User, string Name, string Password) ClerkUser(long? roleId = null, bool active = true)
    {
        // Unique upper-cases its hex, so the name is lower-cased again; its "p044" start is what
        // DropUser's LIKE 'p044%' filter matches.
        string name = Unique("p044u").ToLower(), password = "Pw-" + Guid.NewGuid().ToString("N")[..6];
        // EmpCode reuses the unique name, so each clerk gets an employee row of its own.
        long emp = Site.Insert("INSERT INTO mstEmployee (BranchID, EmpFullName, EmpCode) VALUES (1, @n, @c)", ("@n", "P044 Clerk " + name), ("@c", name));
        // A null roleId boxes to null, so ?? picks DBNull.Value and RoleID is stored as NULL. The
        // cast to object lets long? and DBNull share one type.
        long user = Site.Insert("INSERT INTO mstUser (EmpID, UserName, Password, UserType, RoleID, Active) VALUES (@e, @n, @p, 'User', @r, @a)",
            ("@e", emp), ("@n", name), ("@p", password), ("@r", (object)roleId ?? DBNull.Value), ("@a", active));
        // Only FrontDesk is set here. LicenceToTests still expects such a user to be denied, so
        // this module row alone does not open a page.
        Site.Sql("INSERT INTO mstModulePermission (UserID, FrontDesk) VALUES (@u, TRUE)", ("@u", user));
        return (emp, user, name, password);
    }

    /// <summary>
    /// Child rows are deleted before mstUser because the first two deletes find them by joining to
    /// mstUser; once the user row is gone, those joins match nothing. The LIKE 'p044%' filter
    /// limits the user deletes to names the tests made, and that includes users created through
    /// User.aspx. If no user exists, only the employee is removed.
    /// </summary>
    public static void DropUser(long emp)
    {
        Site.Sql("DELETE ub FROM mstUserBranch ub JOIN mstUser u ON u.ID = ub.UserID WHERE u.EmpID = @e AND u.UserName LIKE 'p044%'", ("@e", emp));
        Site.Sql("DELETE mp FROM mstModulePermission mp JOIN mstUser u ON u.ID = mp.UserID WHERE u.EmpID = @e AND u.UserName LIKE 'p044%'", ("@e", emp));
        Site.Sql("DELETE FROM mstUser WHERE EmpID = @e AND UserName LIKE 'p044%'", ("@e", emp));
        // The employee goes last and by ID alone, since callers pass only employees they created.
        Site.Sql("DELETE FROM mstEmployee WHERE ID = @e", ("@e", emp));
    }

    /// <summary>A current student of the session's year in branch 1.</summary>
    public static (long ID, string AdmissionNo) Student(string fatherMobile = null, string motherMobile = null, string password = null)
    {
        // The admission number is unique, so the pages' admission-number search finds only this
        // student.
        string no = Unique("P044A");
        // SMSALERT takes the same value as the father mobile. A null argument becomes DBNull, so
        // that column is stored as NULL. FY comes from Site.NewestFinancialYear so that the
        // student counts as current for the session's year.
        long id = Site.Insert("INSERT INTO tblAdmission (FY, BranchID, AdmissionNo, StudentName, FatherName, MotherName, FMobileNo, MMobileNo, SPassword, SMSALERT, DOB, Transportmode) " +
            "VALUES (@fy, 1, @no, @name, 'P044 Father', 'P044 Mother', @fm, @mm, @pw, @fm, '2015-05-01', 'Self')",
            ("@fy", Site.NewestFinancialYear()), ("@no", no), ("@name", "P044 Student " + no), ("@fm", (object)fatherMobile ?? DBNull.Value),
            ("@mm", (object)motherMobile ?? DBNull.Value), ("@pw", (object)password ?? DBNull.Value));
        // The ID drives the SQL checks and cleanup; the admission number is what tests type into
        // the pages.
        return (id, no);
    }
}

public class AdmissionCriteriaPointsTests
{
    /// <summary>
    /// This test saves a criterion through the page and checks the row it wrote, including the FY
    /// the page filled in.
    /// </summary>
    [Fact]
    public void CriterionSavesForTheBranchAndShowsInTheList()
    {
        // The code goes into both the short name and the criterion name, so the check below and
        // the cleanup match only this row.
        string code = AdministrationDb.Unique("P"), name = "P044 Criterion " + code;
        try
        {
            // Each Set and Click returns the same Site, so the steps chain. btnAddNew is clicked
            // first to open the entry form before its fields are set.
            var site = Site.SignIn().Get("/Control/AdmissionCriteriaPoints.aspx").Click("btnAddNew")
                .Set("ddlBranch", "1").Set("txtShortName", code).Set("txtCriteriaName", name).Set("txtPoints", "7")
                .Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Contains(name, site.Html);
            // The row must carry the newest financial year even though no FY was entered, and
            // Points must be the 7 that was typed.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstAdmissionCriteriaPoints WHERE ShortName = @c AND AdmissionCriteriaName = @n AND BranchID = 1 AND FY = @fy AND Points = 7",
                ("@c", code), ("@n", name), ("@fy", Site.NewestFinancialYear())));
        }
        finally
        {
            // Cleanup matches on ShortName, which is unique for each run.
            Site.Sql("DELETE FROM mstAdmissionCriteriaPoints WHERE ShortName = @c", ("@c", code));
        }
    }

    /// <summary>
    /// This test edits a row whose short name is 'DIST', then adds a new criterion, and checks that
    /// the new row takes the typed code rather than 'DIST'.
    /// </summary>
    [Fact]
    public void AddNewAfterEditingABuiltInCriterionTakesTheCodeTyped()
    {
        string code = AdministrationDb.Unique("P"), name = "P044 Criterion " + code, builtIn = "P044 Distance " + code;
        try
        {
            // This seeds the row that gets edited; cleanup removes it by its unique name, so other
            // 'DIST' rows are not touched.
            Site.Sql("INSERT INTO mstAdmissionCriteriaPoints (ShortName, AdmissionCriteriaName, BranchID, FY, Points) VALUES ('DIST', @n, 1, @fy, 3)",
                ("@n", builtIn), ("@fy", Site.NewestFinancialYear()));
            var site = Site.SignIn().Get("/Control/AdmissionCriteriaPoints.aspx");
            // Site.RowLink finds the lnkEdit control in the row that shows builtIn, and Event
            // posts it back as the link would.
            site.Event(Site.RowLink(site.Html, builtIn, "lnkEdit"));
            // A browser does not post a disabled box.
            foreach (var key in site.Fields.Keys.Where(k => k.EndsWith("$txtShortName") && Regex.IsMatch(site.Html, "<input[^>]*name=\"" + Regex.Escape(k) + "\"[^>]*disabled")).ToList())
                site.Fields.Remove(key);
            // The short-name box may still be disabled after Add New, so the same pruning is
            // repeated on the new HTML.
            site.Click("btnAddNew");
            // As before Add New, any txtShortName that the HTML marks disabled is dropped from the
            // posted fields.
            foreach (var key in site.Fields.Keys.Where(k => k.EndsWith("$txtShortName") && Regex.IsMatch(site.Html, "<input[^>]*name=\"" + Regex.Escape(k) + "\"[^>]*disabled")).ToList())
                site.Fields.Remove(key);
            // The code is typed only if the box is still posted, that is, enabled. If it stays
            // disabled nothing is typed, and the count below then fails.
            if (site.Fields.Keys.Any(k => k.EndsWith("$txtShortName"))) site.Set("txtShortName", code);
            site.Set("ddlBranch", "1").Set("txtCriteriaName", name).Set("txtPoints", "7").Click("btnSave");
            // Exactly one row must join the typed code to the new name.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstAdmissionCriteriaPoints WHERE ShortName = @c AND AdmissionCriteriaName = @n",
                ("@c", code), ("@n", name)));
        }
        finally
        {
            // Both rows are found by their unique names, which reaches the 'DIST' row that a
            // ShortName filter on the code would miss.
            Site.Sql("DELETE FROM mstAdmissionCriteriaPoints WHERE AdmissionCriteriaName IN (@n, @b)", ("@n", name), ("@b", builtIn));
        }
    }

    /// <summary>
    /// This test posts Go with an empty page number and expects the page's refusal message.
    /// </summary>
    [Fact]
    public void GoingToABlankPageIsRefused()
    {
        // The page-number box is emptied before Go is clicked.
        var site = Site.SignIn().Get("/Control/AdmissionCriteriaPoints.aspx").Set("txtPageNo", "").Click("btnGo");
        Assert.Contains("Can't go by Zero(0) or blank text.", site.Html);
    }
}

/// <summary>
/// The backup page is pointed at a new temporary folder, and the test checks the files the backup
/// writes there.
/// </summary>
public class BackUpTests
{
    /// <summary>
    /// Backup must report success and leave one text file each for mstuser and tbladmission in the
    /// folder.
    /// </summary>
    [Fact]
    public void BackupWritesEveryTableIntoTheFolder()
    {
        // A GUID fragment makes the folder unique for each run, so files from an earlier run
        // cannot satisfy the checks.
        string dir = Path.Combine(Path.GetTempPath(), "p044-backup-" + Guid.NewGuid().ToString("N")[..8]);
        // The folder has to exist before the page writes into it.
        Directory.CreateDirectory(dir);
        // The database server writes the files.
        if (!OperatingSystem.IsWindows()) File.SetUnixFileMode(dir, (UnixFileMode)0x1FF);
        // The finally below removes the folder even if an assertion fails.
        try
        {
            // The location is posted with a trailing "/" after the folder path.
            var site = Site.SignIn().Get("/Control/BackUp.aspx").Set("txtLocation", dir + "/").Click("btnBackUp");
            Assert.Contains("Backup taken successfully.", AdministrationDb.Alerts(site.Html));
            // Assert.Single fails on zero matches or on more than one, and returns the one path.
            string users = Assert.Single(Directory.GetFiles(dir, "dbo_*_mstuser.txt"));
            Assert.Contains("admin", File.ReadAllText(users));
            // Exactly one admission file must match the pattern.
            Assert.True(Directory.GetFiles(dir, "dbo_*_tbladmission.txt").Length == 1);
        }
        finally
        {
            // The recursive delete removes the written files along with the folder.
            Directory.Delete(dir, true);
        }
    }
}

/// <summary>
/// These tests cover staff app PINs on EmployeeAppUser.aspx.
/// </summary>
public class EmployeeAppUserTests
{
    /// <summary>
    /// An employee found by code gets a PIN row that carries the typed PIN and the employee's own
    /// mobile.
    /// </summary>
    [Fact]
    public void StaffMemberBecomesAnAppUserWithThePinTyped()
    {
        // The random mobile is what the PIN row must copy from EmpMobileNo1.
        string code = AdministrationDb.Unique("P044E"), mobile = AdministrationDb.Mobile();
        // EmpMobileNo1 is the only source of the mobile that the page can store.
        long emp = Site.Insert("INSERT INTO mstEmployee (BranchID, EmpFullName, EmpCode, EmpMobileNo1) VALUES (1, @n, @c, @m)",
            ("@n", "P044 Staff " + code), ("@c", code), ("@m", mobile));
        try
        {
            // Searching by the unique code lists only this employee.
            var site = Site.SignIn().Get("/Control/EmployeeAppUser.aspx").Set("txtSearchEmployeeNo", code).Click("btnSearch");
            Assert.Contains("P044 Staff " + code, site.Html);
            // The PIN is typed into lblpassword, and imgbtnView1 saves it.
            site.Set("lblpassword", "4821").Click("imgbtnView1");
            Assert.Contains("PIN Generated Successfully.", AdministrationDb.Alerts(site.Html));
            // The row must be of type 'Staff', tied to this employee and branch 1, and carry the
            // mobile from the employee record.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM tblGenerateAppPin WHERE UserType = 'Staff' AND EmpID = @e AND PIN = '4821' AND MobileNo = @m AND BranchID = 1",
                ("@e", emp), ("@m", mobile)));
        }
        finally
        {
            // PIN rows are removed before the employee they point to.
            Site.Sql("DELETE FROM tblGenerateAppPin WHERE EmpID = @e", ("@e", emp));
            // The employee row is removed last, by its ID.
            Site.Sql("DELETE FROM mstEmployee WHERE ID = @e", ("@e", emp));
        }
    }

    /// <summary>
    /// An existing PIN of '1234' is updated to '12', and the page must refuse and leave '1234' in
    /// place.
    /// </summary>
    [Fact]
    public void PinOfOtherThanFourDigitsIsRefused()
    {
        // The same setup as above, with a fresh code and mobile.
        string code = AdministrationDb.Unique("P044E"), mobile = AdministrationDb.Mobile();
        long emp = Site.Insert("INSERT INTO mstEmployee (BranchID, EmpFullName, EmpCode, EmpMobileNo1) VALUES (1, @n, @c, @m)",
            ("@n", "P044 Staff " + code), ("@c", code), ("@m", mobile));
        // This seeded PIN is what imgbtnupdate would overwrite if the length check let '12'
        // through.
        Site.Sql("INSERT INTO tblGenerateAppPin (UserType, EmpID, MobileNo, PIN, BranchID) VALUES ('Staff', @e, @m, '1234', 1)", ("@e", emp), ("@m", mobile));
        try
        {
            var site = Site.SignIn().Get("/Control/EmployeeAppUser.aspx").Set("txtSearchEmployeeNo", code).Click("btnSearch")
                .Set("lblpassword", "12").Click("imgbtnupdate");
            // The alert text, with its double full stop, must match exactly.
            Assert.Contains("PIN Must be 4 Digit..", AdministrationDb.Alerts(site.Html));
            // Site.Text reads the stored PIN, which must still be the seeded '1234'.
            Assert.Equal("1234", Site.Text("SELECT PIN FROM tblGenerateAppPin WHERE EmpID = @e", ("@e", emp)));
        }
        finally
        {
            // The seeded PIN row is removed before the employee.
            Site.Sql("DELETE FROM tblGenerateAppPin WHERE EmpID = @e", ("@e", emp));
            // The employee row is removed last, by its ID.
            Site.Sql("DELETE FROM mstEmployee WHERE ID = @e", ("@e", emp));
        }
    }
}

/// <summary>
/// These tests cover parent app PINs on GenerateAppPin.aspx.
/// </summary>
public class GenerateAppPinTests
{
    /// <summary>
    /// The father's PIN is the last four characters of his mobile.
    /// </summary>
    [Fact]
    public void FatherGetsThePinOfHisMobilesLastFourDigits()
    {
        // A fresh random mobile, so no other PIN row shares it.
        string mobile = AdministrationDb.Mobile();
        // Only the father mobile is set, so the page has one number to use.
        var student = AdministrationDb.Student(fatherMobile: mobile);
        // The finally below removes the PIN row and the student.
        try
        {
            // The search by admission number must list the student before the PIN button is
            // clicked.
            var site = Site.SignIn().Get("/Control/GenerateAppPin.aspx").Set("txtSearchAdmissionNo", student.AdmissionNo).Click("ImgSearch");
            Assert.Contains(student.AdmissionNo, site.Html);
            site.Click("imgbtnView1");
            // The alert text has no space after the first full stop and must match exactly.
            Assert.Contains("PIN Generated Successfully.Your PIN is your Mobile No last four Digit", AdministrationDb.Alerts(site.Html));
            // mobile[^4..] takes the last four characters, so a mobile of "7123456789" must give
            // the PIN "6789".
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM tblGenerateAppPin WHERE UserType = 'Parent' AND AdmissionID = @a AND ParentType = 'Father' AND MobileNo = @m AND PIN = @p",
                ("@a", student.ID), ("@m", mobile), ("@p", mobile[^4..])));
        }
        finally
        {
            // All PIN rows for this student go first.
            Site.Sql("DELETE FROM tblGenerateAppPin WHERE AdmissionID = @a", ("@a", student.ID));
            // The student row is removed after its PIN rows.
            Site.Sql("DELETE FROM tblAdmission WHERE ID = @a", ("@a", student.ID));
        }
    }

    /// <summary>
    /// A mobile that already has a PIN row of any type blocks a new PIN for a parent.
    /// </summary>
    [Fact]
    public void MobileAnAppUserHasAlreadyIsRefused()
    {
        // The father mobile and the staff row below share this number.
        string mobile = AdministrationDb.Mobile();
        // The student whose father owns the shared mobile.
        var student = AdministrationDb.Student(fatherMobile: mobile);
        // A staff row with no admission holds the mobile, and the parent request clashes with it.
        long other = Site.Insert("INSERT INTO tblGenerateAppPin (UserType, MobileNo, PIN, BranchID) VALUES ('Staff', @m, '9999', 1)", ("@m", mobile));
        try
        {
            var site = Site.SignIn().Get("/Control/GenerateAppPin.aspx").Set("txtSearchAdmissionNo", student.AdmissionNo).Click("ImgSearch")
                .Click("imgbtnView1");
            // The refusal text must match exactly.
            Assert.Contains("Pin not generated, duplicate mobile no found, use another mobile no.", AdministrationDb.Alerts(site.Html));
            // No row may have been written for the student.
            Assert.Equal(0, Site.Count("SELECT COUNT(*) FROM tblGenerateAppPin WHERE AdmissionID = @a", ("@a", student.ID)));
        }
        finally
        {
            // Both the seeded staff row and any row made for the student are removed.
            Site.Sql("DELETE FROM tblGenerateAppPin WHERE ID = @id OR AdmissionID = @a", ("@id", other), ("@a", student.ID));
            // The student row goes last.
            Site.Sql("DELETE FROM tblAdmission WHERE ID = @a", ("@a", student.ID));
        }
    }
}

/// <summary>
/// These tests cover SchoolAppParent.aspx: mother PINs, paging, the branch filter and the installed
/// filter.
/// </summary>
public class SchoolAppParentTests
{
    /// <summary>
    /// Picking Mother lists the mother's mobile, and her PIN is its last four characters.
    /// </summary>
    [Fact]
    public void MotherGetsAnAppPin()
    {
        string mobile = AdministrationDb.Mobile();
        var student = AdministrationDb.Student(motherMobile: mobile);
        try
        {
            // The parent choice is set and its change event is raised before the search, so the
            // list shows the mother's number.
            var site = Site.SignIn().Get("/Control/SchoolAppParent.aspx").Set("ddlParent", "Mother").Event("ddlParent")
                .Set("txtSearchAdmissionNo", student.AdmissionNo).Click("ImgSearch");
            // The random mobile appearing shows the mother's number is the one listed.
            Assert.Contains(mobile, site.Html);
            site.Click("imgbtnView1");
            // This alert ends with a space, which is part of the expected text.
            Assert.Contains("PIN Generated Successfully. ", AdministrationDb.Alerts(site.Html));
            // The row must say Mother and hold mobile[^4..] as its PIN.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM tblGenerateAppPin WHERE UserType = 'Parent' AND AdmissionID = @a AND ParentType = 'Mother' AND MobileNo = @m AND PIN = @p",
                ("@a", student.ID), ("@m", mobile), ("@p", mobile[^4..])));
        }
        finally
        {
            // PIN rows for the student go first.
            Site.Sql("DELETE FROM tblGenerateAppPin WHERE AdmissionID = @a", ("@a", student.ID));
            // The student row is removed after its PIN rows.
            Site.Sql("DELETE FROM tblAdmission WHERE ID = @a", ("@a", student.ID));
        }
    }

    /// <summary>
    /// This test posts Go with an empty page number and expects the page's refusal message.
    /// </summary>
    [Fact]
    public void GoingToABlankPageIsRefused()
    {
        // The page-number box is emptied before Go is clicked.
        var site = Site.SignIn().Get("/Control/SchoolAppParent.aspx").Set("txtPageNo", "").Click("btnGo");
        Assert.Contains("Can't go by Zero(0) or blank text.", site.Html);
    }

    /// <summary>
    /// Changing the search branch refills the class list with that branch's classes.
    /// </summary>
    [Fact]
    public void ChoosingABranchListsItsClasses()
    {
        // The unique code names both the branch and its one class.
        string code = AdministrationDb.Unique("P058");
        // A new branch, so its class list holds only the class added here.
        long branch = Site.Insert("INSERT INTO mstBranch (ShortCode, FullName) VALUES (@c, @c)", ("@c", code));
        // The one class the branch owns.
        Site.Sql("INSERT INTO mstClass (BranchID, Class, OrderID) VALUES (@b, @c, 1)", ("@b", branch), ("@c", "P058 Class " + code));
        try
        {
            // The change event is raised so the page rebinds ddlClassSearch for the chosen branch.
            var site = Site.SignIn().Get("/Control/SchoolAppParent.aspx").Set("ddlSerachBranch", branch.ToString()).Event("ddlSerachBranch");
            // The value returned is not used; this call is the test's only check that the class is
            // listed.
            Site.Option(site.Html, "ddlClassSearch", "P058 Class " + code);
        }
        finally
        {
            // Classes are removed before their branch.
            Site.Sql("DELETE FROM mstClass WHERE BranchID = @b", ("@b", branch));
            // The branch goes last.
            Site.Sql("DELETE FROM mstBranch WHERE ID = @b", ("@b", branch));
        }
    }

    /// <summary>
    /// After moving to a later page, switching to the installed filter shows the one installed row
    /// again.
    /// </summary>
    [Fact]
    public void SwitchingToAppInstalledFromALaterPageStartsAtPageOne()
    {
        // The code names the branch and prefixes the twelve admission numbers.
        string code = AdministrationDb.Unique("P067");
        // A branch of its own, so only these twelve admissions are listed.
        long branch = Site.Insert("INSERT INTO mstBranch (ShortCode, FullName) VALUES (@c, @c)", ("@c", code));
        // i = 0 gets the TokenID "token-067", and every other row gets an empty string, so exactly
        // one of the twelve counts as installed.
        for (int i = 0; i < 12; i++)
            Site.Sql("INSERT INTO tblAdmission (FY, BranchID, AdmissionNo, StudentName, TokenID) VALUES (@fy, @b, @no, @no, @t)",
                ("@fy", Site.NewestFinancialYear()), ("@b", branch), ("@no", code + "-" + i), ("@t", i == 0 ? "token-067" : ""));
        try
        {
            // The branch is chosen and imgNext moves the list to the next page.
            var site = Site.SignIn().Get("/Control/SchoolAppParent.aspx").Set("ddlSerachBranch", branch.ToString()).Event("ddlSerachBranch")
                .Click("imgNext");
            // The row "-9" must be on that next page.
            Assert.Contains(code + "-9", site.Html);
            // Pick selects the rbInstall radio, and Event posts its change.
            site.Pick("rbInstall").Event("rbInstall");
            // "-0" is the only row with a token; it appears only if the filtered list is shown
            // from its first page.
            Assert.Contains(code + "-0", site.Html);
        }
        finally
        {
            // All twelve admissions are removed through the branch ID.
            Site.Sql("DELETE FROM tblAdmission WHERE BranchID = @b", ("@b", branch));
            // The branch goes last.
            Site.Sql("DELETE FROM mstBranch WHERE ID = @b", ("@b", branch));
        }
    }
}

/// <summary>
/// These tests cover student portal passwords set on ParentLoginUser.aspx.
/// </summary>
public class ParentLoginUserTests
{
    /// <summary>
    /// The password set for a student is stored and lets the parent sign in to the portal.
    /// </summary>
    [Fact]
    public void PasswordSetForAStudentLetsTheParentsSignInToThePortal()
    {
        // A father mobile is given so the student has a parent contact.
        var student = AdministrationDb.Student(fatherMobile: AdministrationDb.Mobile());
        try
        {
            // The student must be listed before the password is set.
            var site = Site.SignIn().Get("/Control/ParentLoginUser.aspx").Set("txtSearchAdmissionNo", student.AdmissionNo).Click("ImgSearch");
            Assert.Contains(student.AdmissionNo, site.Html);
            // The password is typed into ShowPassword and saved with imgbtnView1.
            site.Set("ShowPassword", "Portal-44").Click("imgbtnView1");
            // This alert ends with a space.
            Assert.Contains("Password Updated Successfully ", AdministrationDb.Alerts(site.Html));
            // SPassword must hold the typed text as it was typed.
            Assert.Equal("Portal-44", Site.Text("SELECT SPassword FROM tblAdmission WHERE ID = @a", ("@a", student.ID)));

            // A new Site starts a session that is not signed in. Sign-in takes two posts: the
            // admission number with btnLogin, then the password with btnLogin again.
            var parent = new Site().Get("/Parent/Login.aspx").Set("txtUName", student.AdmissionNo).Click("btnLogin")
                .Set("txtpwd", "Portal-44").Click("btnLogin");
            // Location is where the sign-in redirected to, and it must be the student page.
            Assert.Equal("/Parent/Student.aspx", parent.Location);
        }
        finally
        {
            // Only the admission row was made, so only it is removed.
            Site.Sql("DELETE FROM tblAdmission WHERE ID = @a", ("@a", student.ID));
        }
    }

    /// <summary>
    /// A password over 25 characters is refused, and the stored one is kept.
    /// </summary>
    [Fact]
    public void PasswordLongerThanTwentyFiveCharactersIsRefused()
    {
        // The seeded password must survive the refused update.
        var student = AdministrationDb.Student(password: "old-044");
        try
        {
            var site = Site.SignIn().Get("/Control/ParentLoginUser.aspx").Set("txtSearchAdmissionNo", student.AdmissionNo).Click("ImgSearch")
                .Set("ShowPassword", new string('x', 26)).Click("imgbtnView1");
            // The refusal text must match exactly.
            Assert.Contains("Password Must be less than or equal to 25 character", AdministrationDb.Alerts(site.Html));
            // The stored password must still be the seeded one.
            Assert.Equal("old-044", Site.Text("SELECT SPassword FROM tblAdmission WHERE ID = @a", ("@a", student.ID)));
        }
        finally
        {
            // Only the admission row was made, so only it is removed.
            Site.Sql("DELETE FROM tblAdmission WHERE ID = @a", ("@a", student.ID));
        }
    }
}

/// <summary>
/// These tests cover the licence page: saving school details, the fee pay mode link and access
/// control.
/// </summary>
public class LicenceToTests
{
    /// <summary>
    /// Saving updates the one seeded licence row and does not add another.
    /// </summary>
    [Fact]
    public void SchoolDetailsSaveOnTheSeededRow()
    {
        try
        {
            // The page address is used exactly as it is spelled.
            var site = Site.SignIn().Get("/Control/LincenseTo.aspx");
            Assert.Equal(System.Net.HttpStatusCode.OK, site.Status);
            // The seeded licensee name must already show in its input.
            Assert.Contains("value=\"Main Branch\"", site.Html);
            // Address, contact number, website and email are changed; the licensee name is left
            // alone.
            site.Set("txtAddress", "New Road 44").Set("txtContactNo", "0100").Set("txtWebsite", "p044.example").Set("txtEmail", "office@p044.example").Click("btnSave");
            Assert.Contains("Saved Successfully", site.Html);
            // Exactly one licence row must still exist, so the save changed row 1 rather than
            // inserting a row.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstLicense"));
            // Row 1 must keep 'Main Branch' and hold all four typed values.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstLicense WHERE ID = 1 AND LicenceTo = 'Main Branch' AND LicenceAddress = 'New Road 44' AND Website = 'p044.example' AND Email = 'office@p044.example' AND ContactNo = '0100'"));
        }
        finally
        {
            // The four fields are set to empty strings, whatever they held before the test.
            Site.Sql("UPDATE mstLicense SET LicenceAddress = '', ContactNo = '', Email = '', Website = '' WHERE ID = 1");
        }
    }

    /// <summary>
    /// The fee pay mode button redirects to the masters page.
    /// </summary>
    [Fact]
    public void FeePayModeOpensTheMastersPage()
    {
        var site = Site.SignIn().Get("/Control/LincenseTo.aspx").Click("btnFeePayMode");
        // Location is the address after the redirect.
        Assert.Equal("/Student/MastersNew.aspx", site.Location);
        Assert.Equal(System.Net.HttpStatusCode.OK, site.Status);
        // The masters page must mention PaymentMode.
        Assert.Contains("PaymentMode", site.Html);
    }

    /// <summary>
    /// A user with no role and only the front desk module is refused the licence page.
    /// </summary>
    [Fact]
    public void UserWithoutRightsOnThePageIsDenied()
    {
        // No roleId is passed, so RoleID is NULL.
        var clerk = AdministrationDb.ClerkUser();
        try
        {
            // The clerk signs in with its own name and password.
            var site = Site.SignIn(clerk.Name, clerk.Password).Get("/Control/LincenseTo.aspx");
            // The denial text must be shown.
            Assert.Contains("Permission Denied...You can't see the Page!", site.Html);
            // The licence form's control id must be absent, so the form was not rendered.
            Assert.DoesNotContain("txtLicenceTo", site.Html);
        }
        finally
        {
            // Removes the clerk's user rows and its employee.
            AdministrationDb.DropUser(clerk.Emp);
        }
    }
}

/// <summary>
/// These tests cover RolePermision.aspx: view rights saved for a role decide which pages that
/// role's users can open.
/// </summary>
public class RolePermissionTests
{
    /// <summary>
    /// A role with no rights is denied EmployeeAppUser.aspx. After view is granted on the 'Staff
    /// AppUser' menu, the same page opens.
    /// </summary>
    [Fact]
    public void RightsSavedForARoleOpenThePageToItsUsers()
    {
        // A unique module name, so ddlModule lists only the menu added below.
        string module = AdministrationDb.Unique("P044 Module ");
        // Roles are rows in mstMasters with TableName 'UserRole'.
        long role = Site.Insert("INSERT INTO mstMasters (TableName, ShortName, FullName) VALUES ('UserRole', 'P044', @r)", ("@r", AdministrationDb.Unique("P044 Role ")));
        // The test expects rights on a menu named 'Staff AppUser' to govern EmployeeAppUser.aspx.
        long menu = Site.Insert("INSERT INTO mstMenu (Menu, MenuName) VALUES (@m, 'Staff AppUser')", ("@m", module));
        // The clerk carries the new role.
        var clerk = AdministrationDb.ClerkUser(role);
        try
        {
            // The denial before anything is granted shows that the later opening comes from the
            // saved rights.
            Assert.Contains("Permission Denied...You can't see the Page!", Site.SignIn(clerk.Name, clerk.Password).Get("/Control/EmployeeAppUser.aspx").Html);

            // Each dropdown's change event is raised in order, so the menu grid for that role and
            // module is bound.
            var site = Site.SignIn().Get("/Exam/RolePermision.aspx").Set("ddlRole", role.ToString()).Event("ddlRole")
                .Set("ddlModule", module).Event("ddlModule");
            Assert.Contains("Staff AppUser", site.Html);
            // InputName returns the first checkbox name ending in "$chkViewC", and the module has
            // one menu. Posting "on" is what a browser sends for a ticked box.
            site.Set(AdministrationDb.InputName(site.Html, "chkViewC"), "on").Click("btnSave");
            Assert.Contains("Record Saved Succesfully", site.Html);
            // View must be TRUE and add FALSE, since only the view box was ticked.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstRolePermission WHERE RoleID = @r AND MenuID = @m AND UVIEW = TRUE AND UADD = FALSE", ("@r", role), ("@m", menu)));

            // A fresh sign-in, so the page reads the rights now saved.
            var page = Site.SignIn(clerk.Name, clerk.Password).Get("/Control/EmployeeAppUser.aspx");
            Assert.DoesNotContain("Permission Denied", page.Html);
            // The search box showing means the page itself rendered.
            Assert.Contains("txtSearchEmployeeNo", page.Html);
        }
        finally
        {
            // Removes the clerk's user rows and employee first.
            AdministrationDb.DropUser(clerk.Emp);
            // Permission rows are removed through the role ID.
            Site.Sql("DELETE FROM mstRolePermission WHERE RoleID = @r", ("@r", role));
            // The seeded menu row goes next.
            Site.Sql("DELETE FROM mstMenu WHERE ID = @m", ("@m", menu));
            // The role row goes last.
            Site.Sql("DELETE FROM mstMasters WHERE ID = @r", ("@r", role));
        }
    }

    /// <summary>
    /// Builds a role, a user and a right entirely through the pages, then checks that the right
    /// opens one page and not another.
    /// </summary>
    [Fact]
    public void RoleGivenViewOnOnePageOpensItToItsUserAndNoOther()
    {
        // The role name and user name are both unique; the user name starts with "p044" so
        // DropUser finds it.
        string roleName = AdministrationDb.Unique("P044 Role "), name = AdministrationDb.Unique("p044r").ToLower();
        // The employee that the new user is created for.
        long emp = Site.Insert("INSERT INTO mstEmployee (BranchID, EmpFullName, EmpCode) VALUES (1, @n, @n)", ("@n", "P044 Clerk " + name));
        try
        {
            // The masters page saves a UserRole row when opened with value=UserRole.
            var admin = Site.SignIn().Get("/Student/MastersNew.aspx?value=UserRole").Set("txtShortName", "P044").Set("txtFullName", roleName).Click("btnSave");
            Assert.Contains("Record Saved Successfully", admin.Html);

            // The user form opens on hlnkAddNew.
            admin.Get("/User.aspx").Click("hlnkAddNew");
            // Site.Option returns the value of the role's entry, which is its ID as text.
            string role = Site.Option(admin.Html, "ddlRole", roleName);
            // The front desk module and the branch box are ticked by their full form names, as
            // InputName finds them.
            admin.Set("ddlEmployee", emp.ToString()).Set("ddlUserType", "User").Set("ddlRole", role).Set("txtUsername", name).Set("txtPassword", "Secret-44")
                .Set(AdministrationDb.InputName(admin.Html, "chkFrontDesk"), "on").Set(AdministrationDb.InputName(admin.Html, "chkChild"), "on").Click("btnSave");
            Assert.Contains("Record Saved Successfully", admin.Html);

            // The role and the 'Front Desk' module are chosen with their change events, so the
            // menu grid is bound.
            admin.Get("/Exam/RolePermision.aspx").Set("ddlRole", role).Event("ddlRole").Set("ddlModule", "Front Desk").Event("ddlModule");
            // FieldInRow picks the view checkbox in the row that shows 'Staff AppUser', because
            // this module lists several menus.
            admin.Set(Site.FieldInRow(admin.Html, "chkViewC", "Staff AppUser"), "on").Click("btnSave");
            Assert.Contains("Record Saved Succesfully", admin.Html);

            // The new user signs in with the password set on the user form.
            var clerk = Site.SignIn(name, "Secret-44").Get("/Control/EmployeeAppUser.aspx");
            Assert.DoesNotContain("Permission Denied", clerk.Html);
            Assert.Contains("txtSearchEmployeeNo", clerk.Html);
            // The same role lacks view on GenerateAppPin.aspx, so that page must still be denied.
            Assert.Contains("Permission Denied...You can't see the Page!", clerk.Get("/Control/GenerateAppPin.aspx").Html);
        }
        finally
        {
            // Removes the new user's rows and its employee.
            AdministrationDb.DropUser(emp);
            // The role's ID is known only through the page, so its rights are found by the role's
            // unique name.
            Site.Sql("DELETE rp FROM mstRolePermission rp JOIN mstMasters m ON m.ID = rp.RoleID WHERE m.TableName = 'UserRole' AND m.FullName = @r", ("@r", roleName));
            // The role row is then removed by that same name.
            Site.Sql("DELETE FROM mstMasters WHERE TableName = 'UserRole' AND FullName = @r", ("@r", roleName));
        }
    }

    /// <summary>
    /// Saving before choosing a role and a module is refused and leaves the permission table
    /// untouched.
    /// </summary>
    [Fact]
    public void SavingBeforeChoosingARoleAndModuleSavesNothing()
    {
        // The count covers the whole permission table.
        long before = Site.Count("SELECT COUNT(*) FROM mstRolePermission");
        var site = Site.SignIn().Get("/Exam/RolePermision.aspx").Click("btnSave");
        // The message must match exactly.
        Assert.Contains("Record Not Deleted.", site.Html);
        // The table must hold the same number of rows after the save.
        Assert.Equal(before, Site.Count("SELECT COUNT(*) FROM mstRolePermission"));
    }
}

/// <summary>
/// These tests cover StudentReg.aspx: a registration is saved with its number, it prints, and a
/// repeat is refused.
/// </summary>
public class StudentRegTests
{
    /// <summary>
    /// The date is typed as 05/06/2018, and the first test expects DOB 2018-06-05, so the page
    /// reads day first. The contact number doubles as the father's mobile.
    /// </summary>
    static Site Register(string last, string contact) =>
        Site.SignIn().Get("/Student/StudentReg.aspx").Click("btnAddNew")
            .Set("ddlBranchID", "1").Set("txtFirstName", "P044").Set("txtLastName", last).Set("txtDateOfBirth", "05/06/2018")
            .Set("txtContactNo", contact).Set("txtFatherName", "P044 Regdad").Set("txtFatherMobNo", contact)
            .Set("txtMotherName", "P044 Regmom").Set("ddlSingleParent", "Yes").Set("txtRegCharge", "250")
            .Click("btnSave");

    /// <summary>
    /// Checks the alert against the stored registration number, checks the stored fields, then
    /// follows the print button.
    /// </summary>
    [Fact]
    public void RegistrationSavesWithItsNumberAndPrints()
    {
        // The unique last name is how the row is found and removed.
        string last = AdministrationDb.Unique("Reg"), contact = AdministrationDb.Mobile();
        try
        {
            // Register fills in and saves one registration.
            var site = Register(last, contact);
            // Exactly one alert may start with the success text, which has two spaces after
            // "Registration".
            string alert = Assert.Single(AdministrationDb.Alerts(site.Html), a => a.StartsWith("Registration  Successful"));
            // The number the page assigned is read back from the row.
            string regnNo = Site.Text("SELECT RegnNo FROM tblRegistration WHERE SLastName = @l", ("@l", last));
            // The alert must end with that same number.
            Assert.Equal("Registration  Successful  Registration NO is= " + regnNo, alert);
            // Gender 'Male' and the 'Mr.' salute with the lowest ID are checked though the test
            // never sets them, so the page must store these when they are left untouched.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM tblRegistration WHERE SLastName = @l AND StudentName = @n AND FY = @fy AND BranchID = 1 " +
                "AND DOB = '2018-06-05' AND FatherName = 'P044 Regdad' AND MotherName = 'P044 Regmom' AND SingleParent = 'Yes' AND RegnCharge = 250 AND Gender = 'Male' " +
                "AND Fsalute = (SELECT MIN(ID) FROM mstMasters WHERE TableName = 'Salute' AND FullName = 'Mr.')",
                ("@l", last), ("@n", "P044 " + last), ("@fy", Site.NewestFinancialYear())));

            // The print button follows the save on the same session.
            site.Click("btnPrintInfo");
            // Location is the report viewer page.
            Assert.Equal("/elsaTec/ReportViewer.aspx", site.Location);
            // The report must show the student's name.
            Assert.Contains("P044 " + last, site.Html);
        }
        finally
        {
            // Every row with this last name is removed.
            Site.Sql("DELETE FROM tblRegistration WHERE SLastName = @l", ("@l", last));
        }
    }

    /// <summary>
    /// Registering the same student twice is refused, and only the first row is kept.
    /// </summary>
    [Fact]
    public void SameStudentRegisteredTwiceIsRefused()
    {
        // One last name and one contact number are shared by both attempts.
        string last = AdministrationDb.Unique("Reg"), contact = AdministrationDb.Mobile();
        try
        {
            // The first save creates the row that the second save collides with.
            Register(last, contact);
            // An identical second registration.
            var site = Register(last, contact);
            // The refusal alert must appear.
            Assert.Contains("Registration not Successful", AdministrationDb.Alerts(site.Html));
            // Only one row may exist for this last name.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM tblRegistration WHERE SLastName = @l", ("@l", last)));
        }
        finally
        {
            // Every row with this last name is removed.
            Site.Sql("DELETE FROM tblRegistration WHERE SLastName = @l", ("@l", last));
        }
    }
}

/// <summary>
/// These tests cover UpdateUser.aspx: unticking a listed user deactivates it, and updating with no
/// list is refused.
/// </summary>
public class UpdateUserTests
{
    /// <summary>
    /// The clerk is unticked on UpdateUser, must become inactive, and can no longer sign in.
    /// </summary>
    [Fact]
    public void UserUntickedIsDeactivatedAndCannotSignIn()
    {
        // A unique department, so listing by it shows only this clerk.
        long dept = Site.Insert("INSERT INTO mstMasters (TableName, ShortName, FullName) VALUES ('Department', 'P044', @d)", ("@d", AdministrationDb.Unique("P044 Dept ")));
        var clerk = AdministrationDb.ClerkUser();
        // The clerk's employee is moved into that department.
        Site.Sql("UPDATE mstEmployee SET DepartmentID = @d WHERE ID = @e", ("@d", dept), ("@e", clerk.Emp));
        try
        {
            // The department and the update item are chosen with their change events, so the user
            // list is bound.
            var site = Site.SignIn().Get("/UpdateUser.aspx").Set("DDLdepartment", dept.ToString()).Event("DDLdepartment")
                .Set("ddlUpdateItem", "UserActive").Event("ddlUpdateItem");
            // The clerk must be listed.
            Assert.Contains(clerk.Name, site.Html);
            // Removing every "$chkChild" field posts the boxes as unticked, because browsers leave
            // unticked boxes out. The department holds only this clerk.
            foreach (var box in site.Fields.Keys.Where(k => k.EndsWith("$chkChild")).ToList()) site.Fields.Remove(box);
            site.Click("btnUpdate");
            // The update message must match exactly.
            Assert.Contains("Record Update Successfully", site.Html);
            // Site.Scalar returns an object, and Convert.ToBoolean turns the stored flag into a
            // bool.
            Assert.False(Convert.ToBoolean(Site.Scalar("SELECT Active FROM mstUser WHERE ID = @u", ("@u", clerk.User))));
            // Signing in as the clerk must now fail.
            Assert.Contains("Invalid UserName OR Password", Site.SignIn(clerk.Name, clerk.Password).Html);
        }
        finally
        {
            // Removes the clerk's user rows and employee first.
            AdministrationDb.DropUser(clerk.Emp);
            // The department row goes last.
            Site.Sql("DELETE FROM mstMasters WHERE ID = @d", ("@d", dept));
        }
    }

    /// <summary>
    /// Update is clicked with no users listed.
    /// </summary>
    [Fact]
    public void UpdatingWithNoUsersListedIsRefused()
    {
        // Nothing is chosen before btnUpdate is clicked.
        var site = Site.SignIn().Get("/UpdateUser.aspx").Click("btnUpdate");
        // The page's refusal text must match exactly.
        Assert.Contains("Student Not Bind !!", site.Html);
    }
}

/// <summary>
/// These tests cover User.aspx: creating users, editing them and the password rule.
/// </summary>
public class UserTests
{
    /// <summary>
    /// A new user is saved with its role, module and branch, and can sign in.
    /// </summary>
    [Fact]
    public void NewUserSavesWithRoleModulesAndBranchAndCanSignIn()
    {
        // The lower-case unique name starts with "p044", so DropUser finds the created user.
        string name = AdministrationDb.Unique("p044n").ToLower();
        // The employee that the new user is created for.
        long emp = Site.Insert("INSERT INTO mstEmployee (BranchID, EmpFullName, EmpCode) VALUES (1, @n, @n)", ("@n", "P044 New " + name));
        // A role row made for this test only.
        long role = Site.Insert("INSERT INTO mstMasters (TableName, ShortName, FullName) VALUES ('UserRole', 'P044', @r)", ("@r", AdministrationDb.Unique("P044 Role ")));
        try
        {
            // The user form opens on hlnkAddNew.
            var site = Site.SignIn().Get("/User.aspx").Click("hlnkAddNew");
            // InputName gives the full form names of the first front desk and branch checkboxes,
            // and "on" ticks them.
            site.Set("ddlEmployee", emp.ToString()).Set("ddlUserType", "User").Set("ddlRole", role.ToString())
                .Set("txtUsername", name).Set("txtPassword", "Secret-44")
                .Set(AdministrationDb.InputName(site.Html, "chkFrontDesk"), "on").Set(AdministrationDb.InputName(site.Html, "chkChild"), "on")
                .Click("btnSave");
            // The save message must match exactly.
            Assert.Contains("Record Saved Successfully", site.Html);
            // Site.Count is used here to read the user's ID, not a count; the filters also confirm
            // role, type, active flag and password.
            long user = Site.Count("SELECT ID FROM mstUser WHERE UserName = @n AND EmpID = @e AND RoleID = @r AND UserType = 'User' AND Active = TRUE AND Password = 'Secret-44'",
                ("@n", name), ("@e", emp), ("@r", role));
            // Exactly one module row must exist, with FrontDesk ticked and Library left unticked.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstModulePermission WHERE UserID = @u AND FrontDesk = TRUE AND Library = FALSE", ("@u", user)));
            // The one ticked branch gives one branch row.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstUserBranch WHERE UserID = @u", ("@u", user)));

            // The new user's sign-in must redirect to the dashboard.
            Assert.Equal("/Dashboard.aspx", Site.SignIn(name, "Secret-44").Location);
        }
        finally
        {
            // Removes the user rows and the employee.
            AdministrationDb.DropUser(emp);
            // The role row goes last.
            Site.Sql("DELETE FROM mstMasters WHERE ID = @r", ("@r", role));
        }
    }

    /// <summary>
    /// Opening a user for edit and saving it unchanged keeps its front desk module.
    /// </summary>
    [Fact]
    public void UserEditedAndSavedKeepsItsModules()
    {
        // The name starts with "p044", so DropUser finds the user.
        string name = AdministrationDb.Unique("p044n").ToLower();
        // The employee that the user is created for.
        long emp = Site.Insert("INSERT INTO mstEmployee (BranchID, EmpFullName, EmpCode) VALUES (1, @n, @n)", ("@n", "P044 New " + name));
        try
        {
            // The user form opens on hlnkAddNew.
            var site = Site.SignIn().Get("/User.aspx").Click("hlnkAddNew");
            // Only the front desk box is ticked, so that is the module the edit must keep.
            site.Set("ddlEmployee", emp.ToString()).Set("ddlUserType", "User").Set("txtUsername", name).Set("txtPassword", "Secret-44")
                .Set(AdministrationDb.InputName(site.Html, "chkFrontDesk"), "on").Click("btnSave");
            // The user is searched, opened through its row's lnkEdit link and saved with nothing
            // changed.
            site.Set("TxtSearch", name).Click("btnSearch").Event(Site.RowLink(site.Html, name, "lnkEdit")).Click("btnSave");
            // The update message must match exactly.
            Assert.Contains("Record Updated Successfully", site.Html);
            // Exactly one module row with FrontDesk TRUE must remain after the edit.
            Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstModulePermission mp JOIN mstUser u ON u.ID = mp.UserID WHERE u.EmpID = @e AND mp.FrontDesk = TRUE", ("@e", emp)));
        }
        finally
        {
            // Removes the user rows and the employee.
            AdministrationDb.DropUser(emp);
        }
    }

    /// <summary>
    /// A password that differs from the user name only in letter case is still refused.
    /// </summary>
    [Fact]
    public void PasswordSameAsTheUserNameIsRefused()
    {
        // The name starts with "p044", so DropUser finds any user that was made.
        string name = AdministrationDb.Unique("p044n").ToLower();
        // The employee that the user would be created for.
        long emp = Site.Insert("INSERT INTO mstEmployee (BranchID, EmpFullName, EmpCode) VALUES (1, @n, @n)", ("@n", "P044 New " + name));
        try
        {
            // The password is the user name upper-cased, so the refusal shows that the comparison
            // ignores case.
            var site = Site.SignIn().Get("/User.aspx").Click("hlnkAddNew")
                .Set("ddlEmployee", emp.ToString()).Set("ddlUserType", "User").Set("txtUsername", name).Set("txtPassword", name.ToUpper())
                .Click("btnSave");
            // The refusal text must match exactly.
            Assert.Contains("User Name and Password can not be same!", site.Html);
            // No user row may exist for the employee.
            Assert.Equal(0, Site.Count("SELECT COUNT(*) FROM mstUser WHERE EmpID = @e", ("@e", emp)));
        }
        finally
        {
            // No user was saved, so only the employee row is deleted.
            AdministrationDb.DropUser(emp);
        }
    }
}
