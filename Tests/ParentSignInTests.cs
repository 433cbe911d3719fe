/*
 * Tests the parent portal's sign-in: the password path, the one-time-code path for a student whose
 * parent has no password yet, the lockout after wrong codes, and the password-change page. Each
 * test drives a Site through chained Get, Set and Click calls. Later steps run on the same
 * variable without reassigning it, so each call leaves that instance on the new page with its Html
 * and Location. ParentPortalStudent rows are disposed by using. The OTP tests also add an SMS
 * gateway row and an OTP message template, which their finally blocks delete by ID. Codes are read
 * back from the gateway's log file under the Web project.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Tests;

public class ParentSignInTests
{
    [Fact]
    public void SignsInWithTheParentsPassword()
    {
        // The default student is expected to have the password this test enters; the
        // password-change tests later check that the same value is still stored.
        using var student = new ParentPortalStudent();
        // Submitting only the admission number first makes the page ask for a second entry, and
        // the lblPassword label then names what that entry must be.
        var site = new Site().Get("/Parent/Login.aspx").Set("txtUName", student.AdmissionNo).Click("btnLogin");
        Assert.Equal("Password", Site.Label(site.Html, "lblPassword"));

        site.Set("txtpwd", "pw038").Click("btnLogin");
        // A successful sign-in redirects to Student.aspx, and the later StudentInfo request
        // confirms the session belongs to this student.
        Assert.Equal("/Parent/Student.aspx", site.Location);
        site.Get("/Parent/StudentInfo.aspx");
        Assert.Equal(student.Name, Site.Label(site.Html, "lblStudentName"));
    }

    [Fact]
    public void RefusesAWrongPassword()
    {
        using var student = new ParentPortalStudent();
        // After a refused password the visitor must stay signed out, which the next assertion
        // checks by sending a new Site to StudentInfo and expecting the login page back.
        var site = student.SignIn("wrong");
        Assert.Contains("Admissionno and Password not Found. Or Deactived User!", site.Html);
        Assert.Equal("/Parent/Login.aspx", new Site().Get("/Parent/StudentInfo.aspx").Location);
    }

    [Fact]
    public void RefusesAnAdmissionNoNotAdmittedThatYear()
    {
        // The admission number is assumed to have no tblAdmission row for the year, so it is
        // refused at the first step.
        var site = new Site().Get("/Parent/Login.aspx").Set("txtUName", "P038-NONE").Click("btnLogin");
        Assert.Contains("Admission No. not Found & pls check financial year.", site.Html);
    }
}

public class OtpTests
{
    /// <summary>
    /// Walks up from the test binaries' folder to the first ancestor holding a Web folder and reads
    /// Web/App_Data/sms-sent.log, returning "" while the log does not exist yet. If no ancestor
    /// holds Web, dir ends null and the dereference throws.
    /// </summary>
    internal static string SmsLog()
    {
        var dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (dir != null && !Directory.Exists(Path.Combine(dir.FullName, "Web")))
            dir = dir.Parent;
        string path = Path.Combine(dir!.FullName, "Web", "App_Data", "sms-sent.log");
        return File.Exists(path) ? File.ReadAllText(path) : "";
    }

    /// <summary>The OTP the gateway was sent for the mobile ("" when none came).</summary>
    static string SentOtp(string mobile)
    {
        string otp = "";
        // Polls the log up to 40 times with a 250 ms pause after each miss, so a code sent
        // asynchronously has about 10 seconds to appear; the first match ends the loop.
        for (int i = 0; i < 40 && otp == ""; i++)
        {
            // The lazy .*? pairs the phone entry, logged as 91 followed by the mobile, with the
            // nearest following "text" value of exactly four digits; Groups[1] is "" when nothing
            // matches. Example: mobile 9812345678 is searched as "phone":"919812345678".
            otp = Regex.Match(SmsLog(), "\"phone\":\"91" + mobile + "\".*?\"text\":\"(\\d{4})\"").Groups[1].Value;
            if (otp == "") Thread.Sleep(250);
        }
        return otp;
    }

    [Fact]
    public void FirstSignInSendsAnOtpAndLetsTheParentSetAPasswordAndChooseTheYear()
    {
        // "98" plus eight digits from 10000000 to 99999998 gives a ten-digit mobile such as
        // 9812345678, random so an entry left in the log by an earlier run is not mistaken for
        // this one.
        string mobile = "98" + new Random().Next(10000000, 99999999);
        using var student = new ParentPortalStudent(null, mobile);
        // The SMS API URL points at the site's own sms-gateway.axd with [mob] and [msg]
        // placeholders, so the sent message lands in the log SentOtp reads; both inserted IDs are
        // kept for the finally block.
        long api = Site.Insert("INSERT INTO mstSmsAPI (URL, Active) VALUES ('" + Site.Url + "/sms-gateway.axd?mobile=[mob]&msg=[msg]', 'Yes')");
        long template = Site.Insert("INSERT INTO mstMessageTemplate (ShortCode, MessageName, MessageMatter) VALUES ('OTP', 'P038 OTP', 'Your OTP for PELRORIA is {[OTP]}')");
        try
        {
            var site = new Site().Get("/Parent/Login.aspx").Set("txtUName", student.AdmissionNo).Click("btnLogin");
            Assert.Contains("value=\"Request OTP\"", site.Html);

            site.Set("txtMobile", mobile).Click("btnLogin");
            Assert.Equal("OTP", Site.Label(site.Html, "lblPassword"));

            string otp = SentOtp(mobile);
            Assert.NotEqual("", otp);

            site.Set("txtpwd", otp).Click("btnLogin");
            Assert.Equal("/Parent/passwordchange.aspx", site.Location);
            // Entering a valid code sends the parent to set a password, and the new value must
            // then be stored in SPassword.
            site.Set("txtnewpass", "first038").Set("txtnewconfirmpass", "first038").Click("btnenter");
            Assert.Equal("first038", Site.Scalar("SELECT SPassword FROM tblAdmission WHERE ID = @id", ("@id", student.ID)));

            // The one-time code chose no year: the parent chooses it and the portal opens for it.
            Assert.Equal("/Parent/FySellection.aspx", site.Location);
            // Option looks up the ddlFY value whose entry matches the student's year, so the
            // posted value is whatever the page lists for it.
            site.Set("ddlFY", Site.Option(site.Html, "ddlFY", student.FY)).Click("btnGo");
            Assert.Equal("/Parent/Student.aspx", site.Location);
            Assert.Equal(student.Name, Site.Label(site.Html, "lblStudentName"));
        }
        finally
        {
            Site.Sql("DELETE FROM mstSmsAPI WHERE ID = @id", ("@id", api));
            Site.Sql("DELETE FROM mstMessageTemplate WHERE ID = @id", ("@id", template));
        }
    }

    [Fact]
    public void RequestingAnOtpSignsNoOneInUntilItIsEntered()
    {
        // No SMS API row is added here, so the code is requested but never read; the test only
        // checks that requesting it opens no session.
        using var student = new ParentPortalStudent(null);
        var site = new Site().Get("/Parent/Login.aspx").Set("txtUName", student.AdmissionNo).Click("btnLogin");
        site.Set("txtMobile", "9876543210").Click("btnLogin");
        Assert.Equal("OTP", Site.Label(site.Html, "lblPassword"));
        Assert.Equal("/Parent/Login.aspx", site.Get("/Parent/StudentInfo.aspx").Location);
    }

    [Fact]
    public void DropsTheOtpAfterThreeWrongEntries()
    {
        string mobile = "98" + new Random().Next(10000000, 99999999);
        using var student = new ParentPortalStudent(null, mobile);
        long api = Site.Insert("INSERT INTO mstSmsAPI (URL, Active) VALUES ('" + Site.Url + "/sms-gateway.axd?mobile=[mob]&msg=[msg]', 'Yes')");
        long template = Site.Insert("INSERT INTO mstMessageTemplate (ShortCode, MessageName, MessageMatter) VALUES ('OTP', 'P038 OTP', 'Your OTP for PELRORIA is {[OTP]}')");
        try
        {
            var site = new Site().Get("/Parent/Login.aspx").Set("txtUName", student.AdmissionNo).Click("btnLogin");
            site.Set("txtMobile", mobile).Click("btnLogin");
            string otp = SentOtp(mobile);
            Assert.NotEqual("", otp);
            // Three wrong codes must discard the pending code, so even the right one entered
            // afterwards is refused with the mismatch message.
            for (int i = 0; i < 3; i++) site.Set("txtpwd", "x").Click("btnLogin");
            site.Set("txtpwd", otp).Click("btnLogin");
            Assert.NotEqual("/Parent/passwordchange.aspx", site.Location);
            Assert.Contains("OTP not match!", site.Html);
        }
        finally
        {
            Site.Sql("DELETE FROM mstSmsAPI WHERE ID = @id", ("@id", api));
            Site.Sql("DELETE FROM mstMessageTemplate WHERE ID = @id", ("@id", template));
        }
    }

    [Fact]
    public void RefusesAShortMobileNo()
    {
        using var student = new ParentPortalStudent(null);
        var site = new Site().Get("/Parent/Login.aspx").Set("txtUName", student.AdmissionNo).Click("btnLogin");
        // A five-digit mobile is rejected, and the page stays on the Request OTP step.
        site.Set("txtMobile", "98765").Click("btnLogin");
        Assert.Contains("Please enter Correct Mobile no. ", site.Html);
        Assert.Contains("value=\"Request OTP\"", site.Html);
    }

    [Fact]
    public void RefusesAWrongOtp()
    {
        using var student = new ParentPortalStudent(null);
        var site = new Site().Get("/Parent/Login.aspx").Set("txtUName", student.AdmissionNo).Click("btnLogin");
        site.Set("txtMobile", "9876543210").Click("btnLogin");
        // "x" can never match a four-digit code.
        site.Set("txtpwd", "x").Click("btnLogin");
        Assert.Contains("OTP not match!", site.Html);
    }
}

public class PasswordChangeTests
{
    [Fact]
    public void SetsANewPassword()
    {
        using var student = new ParentPortalStudent();
        // Password change runs on a session opened by signing in with the default password.
        var site = student.SignIn().Get("/Parent/passwordchange.aspx");
        site.Set("txtnewpass", "set038").Set("txtnewconfirmpass", "set038").Click("btnenter");
        // After saving, the page moves on to year selection, the same step the OTP path reaches.
        Assert.Equal("/Parent/FySellection.aspx", site.Location);
        Assert.Equal("set038", Site.Scalar("SELECT SPassword FROM tblAdmission WHERE ID = @id", ("@id", student.ID)));
    }

    [Fact]
    public void RefusesAConfirmationThatDiffers()
    {
        using var student = new ParentPortalStudent();
        var site = student.SignIn().Get("/Parent/passwordchange.aspx");
        site.Set("txtnewpass", "set038").Set("txtnewconfirmpass", "other").Click("btnenter");
        Assert.Equal("Password and Re-Password not matched...!", Site.Label(site.Html, "Label1"));
        // A mismatched confirmation must leave the stored password at its default value.
        Assert.Equal("pw038", Site.Scalar("SELECT SPassword FROM tblAdmission WHERE ID = @id", ("@id", student.ID)));
    }

    [Fact]
    public void SendsAVisitorWithoutSignInToTheParentSignIn()
    {
        // Without a session, the page redirects to the parent login.
        Assert.Equal("/Parent/Login.aspx", new Site().Get("/Parent/passwordchange.aspx").Location);
    }
}
