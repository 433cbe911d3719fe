using System;
using Xunit;

namespace Tests;

public class Part049IdentityCardTests
{
    [Fact]
    public void ShowsTheStudentsCardForTheYear()
    {
        using var student = new Part038Student();
        var site = new Site().Get("/Parent/ICard.aspx?Admno=" + student.AdmissionNo + "&FY=" + student.FY);
        Assert.Equal(student.Name, Part038Db.Label(site.Html, "lblStudentName"));
        Assert.Equal(student.Father, Part038Db.Label(site.Html, "lblFatherName"));
        Assert.Equal("Self", Part038Db.Label(site.Html, "lblTransport"));
        Assert.Equal(student.FY, Part038Db.Label(site.Html, "lblFY"));
    }

    [Fact]
    public void ShowsNoCardForAnotherYear()
    {
        using var student = new Part038Student();
        var site = new Site().Get("/Parent/ICard.aspx?Admno=" + student.AdmissionNo + "&FY=1999-2000");
        Assert.Equal("", Part038Db.Label(site.Html, "lblStudentName"));
    }
}

public class Part049ForgotPasswordTests
{
    [Fact]
    public void SendsThePasswordToTheRegisteredMobile()
    {
        string mobile = "97" + new Random().Next(10000000, 99999999);
        using var student = new Part038Student("pw049", mobile);
        long api = Part038Db.Insert("INSERT INTO mstSmsAPI (URL, Active) VALUES ('" + Site.Url + "/sms-gateway.axd?mobile=[mob]&msg=[msg]', 'Yes')");
        try
        {
            var site = new Site().Get("/Parent/forgetpassword.aspx").Set("TextBox1", student.AdmissionNo).Click("Button1");
            Assert.Equal("Your Password Has Been Sent to Registered Mobile Number *******" + mobile.Substring(7), Part038Db.Label(site.Html, "Label1"));
        }
        finally
        {
            Site.Sql("DELETE FROM mstSmsAPI WHERE ID = @id", ("@id", api));
        }
    }

    [Fact]
    public void SendsNothingForAnUnknownAdmissionNo()
    {
        long api = Part038Db.Insert("INSERT INTO mstSmsAPI (URL, Active) VALUES ('" + Site.Url + "/sms-gateway.axd?mobile=[mob]&msg=[msg]', 'Yes')");
        try
        {
            var site = new Site().Get("/Parent/forgetpassword.aspx").Set("TextBox1", "P049-NONE").Click("Button1");
            Assert.Equal("", Part038Db.Label(site.Html, "Label1"));
        }
        finally
        {
            Site.Sql("DELETE FROM mstSmsAPI WHERE ID = @id", ("@id", api));
        }
    }
}
