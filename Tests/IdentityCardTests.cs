/*
 * Checks two parent-portal pages against a freshly made student. The first is the identity card,
 * looked up by admission number and financial year. The second is the forgotten-password form. Its
 * tests add an active SMS gateway row whose URL points back at the site under test, with [mob] and
 * [msg] slots in it, and delete that row by ID in finally. The form should report the masked
 * mobile for a known admission number and show nothing for an unknown one.
 */
using System;
using Xunit;

namespace Tests;

public class IdentityCardTests
{
    [Fact]
    public void ShowsTheStudentsCardForTheYear()
    {
        using var student = new ParentPortalStudent();
        var site = new Site().Get("/Parent/ICard.aspx?Admno=" + student.AdmissionNo + "&FY=" + student.FY);
        Assert.Equal(student.Name, Site.Label(site.Html, "lblStudentName"));
        Assert.Equal(student.Father, Site.Label(site.Html, "lblFatherName"));
        Assert.Equal("Self", Site.Label(site.Html, "lblTransport"));
        Assert.Equal(student.FY, Site.Label(site.Html, "lblFY"));
    }

    [Fact]
    public void ShowsNoCardForAnotherYear()
    {
        using var student = new ParentPortalStudent();
        // 1999-2000 is a year the new student has no record for, so the card's name label comes
        // back empty.
        var site = new Site().Get("/Parent/ICard.aspx?Admno=" + student.AdmissionNo + "&FY=1999-2000");
        Assert.Equal("", Site.Label(site.Html, "lblStudentName"));
    }
}

public class ForgotPasswordTests
{
    [Fact]
    public void SendsThePasswordToTheRegisteredMobile()
    {
        // Next excludes its upper bound, so this gives eight digits, and with the "97" prefix a
        // ten-digit mobile.
        string mobile = "97" + new Random().Next(10000000, 99999999);
        using var student = new ParentPortalStudent("pw049", mobile);
        long api = Site.Insert("INSERT INTO mstSmsAPI (URL, Active) VALUES ('" + Site.Url + "/sms-gateway.axd?mobile=[mob]&msg=[msg]', 'Yes')");
        try
        {
            var site = new Site().Get("/Parent/forgetpassword.aspx").Set("TextBox1", student.AdmissionNo).Click("Button1");
            // Substring(7) keeps the last three of the ten digits; the message hides the first
            // seven behind seven asterisks.
            Assert.Equal("Your Password Has Been Sent to Registered Mobile Number *******" + mobile.Substring(7), Site.Label(site.Html, "Label1"));
        }
        finally
        {
            Site.Sql("DELETE FROM mstSmsAPI WHERE ID = @id", ("@id", api));
        }
    }

    [Fact]
    public void SendsNothingForAnUnknownAdmissionNo()
    {
        long api = Site.Insert("INSERT INTO mstSmsAPI (URL, Active) VALUES ('" + Site.Url + "/sms-gateway.axd?mobile=[mob]&msg=[msg]', 'Yes')");
        try
        {
            var site = new Site().Get("/Parent/forgetpassword.aspx").Set("TextBox1", "P049-NONE").Click("Button1");
            Assert.Equal("", Site.Label(site.Html, "Label1"));
        }
        finally
        {
            Site.Sql("DELETE FROM mstSmsAPI WHERE ID = @id", ("@id", api));
        }
    }
}
