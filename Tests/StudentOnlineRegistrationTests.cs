/*
 * End-to-end tests for the online registration page and the parent exam time-out page, driven
 * through chained Site calls, with database checks made through Site's SQL helpers. RegForm seeds
 * a class, an occupation and a state, and sets the first branch's registration charge for the
 * newest financial year. Its Fill method returns the page with a complete student typed in, and
 * each test then ticks or leaves the declaration and clicks. Rows are found afterwards by the
 * student's name, which is made unique per run. Dispose deletes those rows and puts the charge
 * back, so every RegForm is created in a using statement.
 */
using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests;

static class StudentOnlineRegistrationDb
{
    /// <summary>
    /// Appends the first 8 hex digits of a new GUID, upper-cased, to the prefix, so "P013F" gives
    /// something like "P013F9C41A0D2"; tests look their rows up by these values, so rows from
    /// another run are unlikely to match.
    /// </summary>
    public static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N")[..8].ToUpper();
}

/// <summary>What the online registration form needs besides the seeded salutations: a class of the
/// first branch, an occupation and a state; and the first branch's registration fee for the year, set to the given
/// charge for the test and put back after.</summary>
sealed class RegForm : IDisposable
{
    /// <summary>
    /// Read once per instance, so seeding and cleanup both work on the same financial year.
    /// </summary>
    public readonly string FY = Site.NewestFinancialYear();
    public readonly long ClassID, Occupation, State;
    public readonly string First = StudentOnlineRegistrationDb.Unique("P013F");
    /// <summary>
    /// The charge as it was before the constructor changed it; Dispose treats null as no setting
    /// row for this year and deletes the row instead of restoring a value.
    /// </summary>
    readonly object oldCharge;

    public RegForm(int charge)
    {
        Occupation = Site.Insert("INSERT INTO mstMasters (TableName, FullName) VALUES ('Occupation', @n)", ("@n", StudentOnlineRegistrationDb.Unique("P013 Occupation ")));
        State = Site.Insert("INSERT INTO mstMasters (TableName, FullName) VALUES ('State', @n)", ("@n", StudentOnlineRegistrationDb.Unique("P013 State ")));
        ClassID = Site.Insert("INSERT INTO mstClass (BranchID, Class, OrderID) VALUES (1, @c, 99)", ("@c", StudentOnlineRegistrationDb.Unique("P013 Class ")));
        // The old charge has to be read before the upsert on the next statement, or the value to
        // restore would be lost.
        oldCharge = Site.Scalar("SELECT RegistrationCharge FROM mstBranchFYSetting WHERE BranchID = 1 AND FY = @fy", ("@fy", FY));
        // Inserts the setting row or, on a duplicate key, overwrites only its charge; the tests
        // pass 0 for a registration that completes on the spot and 250 for one that goes on to
        // payment.
        Site.Sql("INSERT INTO mstBranchFYSetting (BranchID, FY, RegistrationCharge) VALUES (1, @fy, @c) ON DUPLICATE KEY UPDATE RegistrationCharge = @c",
            ("@fy", FY), ("@c", charge));
    }

    /// <summary>Opens the form and fills in a student (not yet sent).</summary>
    public Site Fill()
    {
        // Fields are set but nothing is clicked, so each caller decides on the declaration box and
        // the submit; the date is typed day first, so "05/06/2018" is stored as 2018-06-05, as the
        // registration test checks.
        return new Site().Get("/Student/OnlineReg2.aspx")
            .Set("txtFirstName", First).Set("txtLastName", "Sharma").Pick("rbFemale").Set("txtDateOfBirth", "05/06/2018")
            .Set("ddlClass", ClassID.ToString()).Set("txtContactNo", "9123401013").Set("txtdistanctinkm", "4.5")
            .Set("txtPresentaddress", "P013 Present Road").Set("txtpaddress", "P013 Home Lane").Set("ddlpState", State.ToString())
            .Set("txtPpincode", "110013").Set("txtFatherName", "P013 Father").Set("txtFatherMobNo", "9123401014")
            .Set("ddlOccupation", Occupation.ToString()).Set("txtMotherName", "P013 Mother");
    }

    /// <summary>
    /// Registration rows are matched by this combined name, so it must stay in step with the last
    /// name that Fill types.
    /// </summary>
    public string Name => First + " Sharma";

    public void Dispose()
    {
        // Log rows go first because this subquery finds their registration IDs, and the next
        // statement deletes those registrations.
        Site.Sql("DELETE FROM tblOnlineRegLog WHERE RegID IN (SELECT ID FROM tblRegistration WHERE StudentName = @n)", ("@n", Name));
        Site.Sql("DELETE FROM tblRegistration WHERE StudentName = @n", ("@n", Name));
        Site.Sql("DELETE FROM mstClass WHERE ID = @id", ("@id", ClassID));
        Site.Sql("DELETE FROM mstMasters WHERE ID IN (@c, @d)", ("@c", Occupation), ("@d", State));
        // Restores the earlier charge, or removes the setting row that the constructor created.
        if (oldCharge == null)
            Site.Sql("DELETE FROM mstBranchFYSetting WHERE BranchID = 1 AND FY = @fy", ("@fy", FY));
        else
            Site.Sql("UPDATE mstBranchFYSetting SET RegistrationCharge = @c WHERE BranchID = 1 AND FY = @fy", ("@c", oldCharge), ("@fy", FY));
    }
}

public class StudentOnlineRegistrationTests
{
    [Fact]
    public void OpensFromTheFrontDeskMenu()
    {
        var site = Site.SignIn().Get("/Dashboard.aspx");
        Assert.Contains("href=\"Student/OnlineReg2.aspx\"", site.Html);
    }

    [Fact]
    public void RegistersTheStudentWhenTheDeclarationIsTicked()
    {
        using var form = new RegForm(0);
        var site = form.Fill().Set("chkDeclearation", "on").Click("btnpayFee");

        Assert.Contains("alert('Registration Successful')", site.Html);
        Assert.Contains("btnPrintInfo", site.Html);
        // A single matching row proves that every typed field was saved as given, that Mr. and
        // Mrs. salutations were stored although Fill never sets them, and that a registration
        // number above zero was assigned.
        Assert.Equal(1L, Site.Count("SELECT COUNT(*) FROM tblRegistration WHERE StudentName = @n AND FY = @fy AND BranchID = 1 " +
            "AND SFirstName = @f AND Gender = 'Female' AND DOB = '2018-06-05' AND ClassID = @c AND ContactNo = '9123401013' AND Distance = '4.5' " +
            "AND PAddress = 'P013 Home Lane' AND PState = @s AND PPin = '110013' AND FatherName = 'P013 Father' AND FMobileNo = '9123401014' " +
            "AND FOccupation = @o AND Fsalute IN (SELECT m.ID FROM mstMasters m WHERE m.TableName = 'Salute' AND m.FullName = 'Mr.') " +
            "AND Msalute IN (SELECT m.ID FROM mstMasters m WHERE m.TableName = 'Salute' AND m.FullName = 'Mrs.') AND MotherName = 'P013 Mother' AND RegnNo > 0",
            ("@n", form.Name), ("@fy", form.FY), ("@f", form.First), ("@c", form.ClassID), ("@s", form.State), ("@o", form.Occupation)));
    }

    [Fact]
    public void SendsTheFatherOneRegistrationSms()
    {
        using var form = new RegForm(0);
        // A fresh 10-digit number per run, "98" plus eight digits from 10000000 to 99999998, so a
        // match in the gateway log belongs to this run.
        string mobile = "98" + new Random().Next(10000000, 99999999);
        // The gateway URL points back at the site with [mob] and [msg] placeholders; the template
        // text carries [SNAME], which the assertion expects to be replaced by the student's name.
        long api = Site.Insert("INSERT INTO mstSmsAPI (URL, Active, RegistrationSMS) VALUES ('" + Site.Url + "/sms-gateway.axd?mobile=[mob]&msg=[msg]', 'Yes', 'Yes')");
        long template = Site.Insert("INSERT INTO mstMessageTemplate (ShortCode, MessageName, MessageMatter) VALUES ('RegSms', 'P013 Registration', 'P013 registered [SNAME]')");
        // These two rows are not removed by RegForm.Dispose, so the finally block deletes them.
        try
        {
            var site = form.Fill().Set("txtFatherMobNo", mobile).Set("chkDeclearation", "on").Click("btnpayFee");

            Assert.Contains("alert('Registration Successful')", site.Html);
            // The log is URL-decoded and '+' is turned into a space before matching; Assert.Single
            // needs exactly one match for this number and text, so both a missing text and a
            // repeated text fail.
            Assert.Single(Regex.Matches(Uri.UnescapeDataString(SmsLog()).Replace('+', ' '), "mobile=" + mobile + "&msg=P013 registered " + form.Name));
        }
        finally
        {
            Site.Sql("DELETE FROM mstMessageTemplate WHERE ID = @id", ("@id", template));
            Site.Sql("DELETE FROM mstSmsAPI WHERE ID = @id", ("@id", api));
        }
    }

    static string SmsLog()
    {
        var dir = new DirectoryInfo(AppContext.BaseDirectory);
        // Walks up from the test binaries to the first folder that has Web/App_Data beside it.
        while (dir != null && !Directory.Exists(Path.Combine(dir.FullName, "Web", "App_Data")))
            dir = dir.Parent;
        // With no such folder the path is empty, File.Exists is false, and an empty log is
        // returned instead of an exception.
        string path = dir == null ? "" : Path.Combine(dir.FullName, "Web", "App_Data", "sms-sent.log");
        return File.Exists(path) ? File.ReadAllText(path) : "";
    }

    [Fact]
    public void PrintsTheRegistrationReceipt()
    {
        using var form = new RegForm(0);
        // The print button is only clicked after a successful registration, which the earlier test
        // shows makes btnPrintInfo appear.
        var site = form.Fill().Set("chkDeclearation", "on").Click("btnpayFee").Click("btnPrintInfo");

        Assert.Equal("/elsaTec/ReportViewer.aspx", site.Location);
        Assert.Contains(form.Name, site.Html);
        Assert.Contains("9123401013", site.Html);
    }

    [Fact]
    public void SendsTheApplicantToThePaymentGatewayWhenTheBranchChargesAFee()
    {
        using var form = new RegForm(250);
        // Payment account row with gateway ATOM and payments active; its merchant id P013M is
        // checked in the payment log below.
        long board = Site.Insert("INSERT INTO tblNoticeBoard (merchantid, username, password, apikey, private_key, success_url, OnlinePayActive, PaymentGateWay) " +
            "VALUES ('P013M', 'P013U', 'P013P', 'P013K', 'P013PK', '" + Site.Url + "/resultssuccess.aspx', 'Yes', 'ATOM')");
        try
        {
            var site = form.Fill().Set("chkDeclearation", "on").Click("btnpayFee");

            // With a charge of 250 the click ends at this payment endpoint instead of the success
            // alert.
            Assert.Equal("/AtomStandIn/fts.ashx", site.Location);
            Assert.Contains("unpaid", site.Html);
            // Site.Count is used here to read the registration ID, which works because the unique
            // name matches one row.
            long regId = Site.Count("SELECT ID FROM tblRegistration WHERE StudentName = @n", ("@n", form.Name));
            // The log holds the full 250 under a transaction id made of REGNO_, the registration
            // ID and an underscore, so ID 42 gives REGNO_42_ followed by anything.
            Assert.Equal(250m, Convert.ToDecimal(Site.Scalar("SELECT PayableAmount FROM tblOnlineRegLog WHERE RegID = @r AND Mihpayid LIKE @t AND MerchantId = 'P013M'",
                ("@r", regId), ("@t", "REGNO_" + regId + "_%"))));
        }
        finally
        {
            Site.Sql("DELETE FROM tblNoticeBoard WHERE ID = @id", ("@id", board));
        }
    }

    [Fact]
    public void TellsTheApplicantWhenThePaymentCannotBeStarted()
    {
        // A fee is charged but no payment gateway is set up (no account on the notice board).
        using var form = new RegForm(250);
        var site = form.Fill().Set("chkDeclearation", "on").Click("btnpayFee");

        // The registration row is saved even though payment never begins, and the page reports the
        // error text in an alert.
        Assert.Equal(1L, Site.Count("SELECT COUNT(*) FROM tblRegistration WHERE StudentName = @n", ("@n", form.Name)));
        Assert.Contains("alert('Object reference not set to an instance of an object", site.Html);
    }

    [Fact]
    public void RefusesARegistrationWithoutTheDeclaration()
    {
        using var form = new RegForm(0);
        var site = form.Fill().Click("btnpayFee");

        Assert.Contains("alert('Please check declaration checkbox')", site.Html);
        // Without the declaration, no registration row is written.
        Assert.Equal(0L, Site.Count("SELECT COUNT(*) FROM tblRegistration WHERE StudentName = @n", ("@n", form.Name)));
    }
}

public class TimeOutTests
{
    /// <summary>Admits a student with the parents' password and signs in on the parent portal.</summary>
    static Site SignInParent(out long admissionId)
    {
        string admNo = StudentOnlineRegistrationDb.Unique("P013A");
        // The admission carries the parents' password pw013, which the sign-in below types.
        admissionId = Site.Insert("INSERT INTO tblAdmission (FY, BranchID, AdmissionNo, StudentName, FatherName, SPassword, DOB, Transportmode) " +
            "VALUES (@fy, 1, @no, 'P013 Student', 'P013 Father', 'pw013', '2015-05-01', 'Self')", ("@fy", Site.NewestFinancialYear()), ("@no", admNo));
        // Sign-in is two steps on the same button: the admission number first, then the password
        // on the page that follows.
        var site = new Site().Get("/Parent/Login.aspx").Set("txtUName", admNo).Click("btnLogin");
        return site.Set("txtpwd", "pw013").Click("btnLogin");
    }

    [Fact]
    public void ShowsTheTestAndRunsItsTimeLimit()
    {
        string title = StudentOnlineRegistrationDb.Unique("P013 Test ");
        long titleId = Site.Insert("INSERT INTO tblOnlineTestTitle (ExamTitle, TimeLimit) VALUES (@t, 25)", ("@t", title));
        // Initialised so the finally block compiles even when SignInParent throws before it
        // assigns the out value.
        long admissionId = 0;
        try
        {
            var site = SignInParent(out admissionId);
            Assert.Contains("href=\"Exam/TimeOut.aspx\"", site.Html);

            site.Get("/Parent/Exam/TimeOut.aspx?TitleID=" + titleId);
            Assert.Equal(HttpStatusCode.OK, site.Status);
            Assert.Equal(title, Site.Label(site.Html, "lblTestName"));
            // The 25-minute limit stored above appears in the page script as seconds.
            Assert.Contains("var left = 25 * 60", site.Html);
            Assert.Contains("DisplaySessionTimeout()", site.Html);
        }
        finally
        {
            Site.Sql("DELETE FROM tblOnlineTestTitle WHERE ID = @id", ("@id", titleId));
            Site.Sql("DELETE FROM tblAdmission WHERE ID = @id", ("@id", admissionId));
        }
    }

    [Fact]
    public void SendsAVisitorWithoutSignInToTheParentSignIn()
    {
        var site = new Site().Get("/Parent/Exam/TimeOut.aspx?TitleID=1");
        // Without a parent session the page redirects to the parent sign-in.
        Assert.Equal("/Parent/Login.aspx", site.Location);
    }
}
