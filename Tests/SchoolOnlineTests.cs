/*
 * Exercises the school events, live classes, online tests and gallery pages: each test fills a
 * form through a signed-in session, saves it, and checks the page's message together with the rows
 * it wrote. ClassWithTeacher creates a class, section and teacher named from a random tag, so
 * tests can pick them out of dropdowns and check lists by text. When it is disposed it removes the
 * live classes and online tests tied to the class before the master rows. Gallery uploads are
 * posted straight to the page with the user's cookies, so they join that user's session before the
 * entry is saved.
 */
using System;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests;

/// <summary>A class with a section (branch 1) and a teacher of the test's own.</summary>
sealed class ClassWithTeacher : IDisposable
{
    /// <summary>
    /// The first eight hex digits of a new GUID, upper-cased, give names that can be found by text
    /// on a shared database.
    /// </summary>
    public readonly string Tag = Guid.NewGuid().ToString("N")[..8].ToUpper();
    public readonly string Class, Section, Teacher;
    public readonly long ClassID, SectionID, TeacherID;

    public ClassWithTeacher()
    {
        Class = "C" + Tag;
        Section = "S" + Tag;
        Teacher = "P014 Teacher " + Tag;
        // The IDs returned here are the keys that Dispose deletes by and that the SQL checks
        // compare against.
        ClassID = Site.Insert("INSERT INTO mstClass (BranchID, Class) VALUES (1, @c)", ("@c", Class));
        SectionID = Site.Insert("INSERT INTO mstMasters (TableName, ShortName, FullName) VALUES ('Section', 'P014', @s)", ("@s", Section));
        TeacherID = Site.Insert("INSERT INTO mstEmployee (BranchID, EmpFullName) VALUES (1, @t)", ("@t", Teacher));
    }

    public void Dispose()
    {
        // Rows that point at the class are deleted first, then the teacher, section and class
        // rows.
        Site.Sql("DELETE FROM tblLiveClass WHERE ClassID = @c", ("@c", ClassID));
        Site.Sql("DELETE FROM tblOnlineTestTitle WHERE ClassID = @c", ("@c", ClassID));
        Site.Sql("DELETE FROM mstEmployee WHERE ID = @t", ("@t", TeacherID));
        Site.Sql("DELETE FROM mstMasters WHERE ID = @s", ("@s", SectionID));
        Site.Sql("DELETE FROM mstClass WHERE ID = @c", ("@c", ClassID));
    }
}

public class EventTests
{
    /// <summary>
    /// Signs in with the default module and opens a blank add form.
    /// </summary>
    static Site OpenNewEvent() => Site.SignIn().Get("/Masters/SchoolEvent.aspx").Click("btnAddNew");

    [Fact]
    public void SavesAnEventAndListsIt()
    {
        string title = "P014 Event " + Guid.NewGuid().ToString("N")[..8];
        try
        {
            // The date goes in as day/month/year text, and the check below expects the same day
            // stored in ISO form, which fixes the order of day and month.
            var site = OpenNewEvent().Set("txtDate", "12/02/2031").Set("txtEventTitle", title).Set("txtEventTime", "09:00")
                .Set("txtEventVenue", "Ground").Set("txtEventDesc", "Annual sports").Click("btnSave");
            Assert.Contains("Record Saved Successfully", site.Html);
            Assert.Contains(title, site.Html);
            Assert.Equal(1L, Site.Count("SELECT COUNT(*) FROM mstEvent WHERE EventTitle = @t AND EventDate = '2031-02-12' AND EventVenue = 'Ground'", ("@t", title)));
        }
        finally
        {
            Site.Sql("DELETE FROM mstEvent WHERE EventTitle = @t", ("@t", title));
        }
    }

    [Fact]
    public void NextAfterASearchShowsTheSecondPageOfTheMatches()
    {
        string tag = "P014 Page " + Guid.NewGuid().ToString("N")[..8];
        try
        {
            // Creates eleven events on consecutive days with two-digit numbered titles, so a
            // search on the tag matches only these and every title is distinct.
            for (int i = 1; i <= 11; i++)
                Site.Sql("INSERT INTO mstEvent (EventDate, EventTitle) VALUES (@d, @t)", ("@d", new DateTime(2031, 1, i)), ("@t", tag + " " + i.ToString("00")));
            var site = Site.SignIn().Get("/Masters/SchoolEvent.aspx").Set("txtTitle", tag).Click("btnSearch");
            // The latest event must lead the first page; after Next the earliest must show and the
            // latest must be gone, so the list runs newest first across pages.
            Assert.Contains(tag + " 11", site.Html);
            site.Click("imgNext");
            Assert.Contains(tag + " 01", site.Html);
            Assert.DoesNotContain(tag + " 11", site.Html);
        }
        finally
        {
            Site.Sql("DELETE FROM mstEvent WHERE EventTitle LIKE @t", ("@t", tag + "%"));
        }
    }

    [Fact]
    public void RefusesADateNotInDayMonthYear()
    {
        string title = "P014 Event " + Guid.NewGuid().ToString("N")[..8];
        try
        {
            // A date in ISO style is refused before any row is written.
            var site = OpenNewEvent().Set("txtDate", "2031-02-12").Set("txtEventTitle", title).Click("btnSave");
            Assert.Contains("Please Check Date Format", site.Html);
            Assert.Equal(0L, Site.Count("SELECT COUNT(*) FROM mstEvent WHERE EventTitle = @t", ("@t", title)));
        }
        finally
        {
            Site.Sql("DELETE FROM mstEvent WHERE EventTitle = @t", ("@t", title));
        }
    }
}

public class LiveClassTests
{
    /// <summary>Opens the new live class form and fills it for the class-section of the test's own.</summary>
    static Site FillLiveClass(ClassWithTeacher c)
    {
        var site = Site.SignIn().Get("/SchoolOnline/LiveClass.aspx").Click("btnAddNew");
        // The teacher's option value is read from the rendered dropdown by its display text, which
        // is escaped so the name is matched literally.
        string teacher = Regex.Match(site.Html, "<option value=\"(\\d+)\">" + Regex.Escape(c.Teacher) + "<").Groups[1].Value;
        // Finds the name of the row checkbox ending in chkChild whose neighbouring input holds the
        // Class-Section text; a failed match yields an empty group, which the assert below
        // catches.
        string row = Regex.Match(site.Html, "name=\"([^\"]*chkChild)\"[^>]*/>\\s*</td><td>\\s*<input[^>]*value=\"" + c.Class + "-" + c.Section + "\"").Groups[1].Value;
        Assert.NotEqual("", row);
        // The checkbox is set through its full form name, since that name was taken straight from
        // the HTML.
        site.Fields[row] = "on";
        // The date and time are given as one value, which the save test expects to be split into
        // the LiveDate and LiveTime columns.
        return site.Set("ddlTeacher", teacher).Set("txtSubject", "Maths " + c.Tag).Set("txtClassTitle", "Fractions")
            .Set("txtLink", "https://meet.example/" + c.Tag).Set("txtDate", "2030-01-05T10:30");
    }

    [Fact]
    public void SetsALiveClassForTheCheckedClassSection()
    {
        using var c = new ClassWithTeacher();
        var site = FillLiveClass(c).Click("btnSave");
        Assert.Contains("Record Saved Successfully", site.Html);
        Assert.Contains("Maths " + c.Tag, site.Html);
        Assert.Equal(1L, Site.Count("SELECT COUNT(*) FROM tblLiveClass WHERE ClassID = @c AND SectionID = @s AND EmpID = @t " +
            "AND LiveDate = '2030-01-05' AND LiveTime = '10:30' AND MeetingLink = @l AND Topic = 'Fractions'",
            ("@c", c.ClassID), ("@s", c.SectionID), ("@t", c.TeacherID), ("@l", "https://meet.example/" + c.Tag)));
    }

    [Fact]
    public void RefusesTheSameLiveClassTwice()
    {
        using var c = new ClassWithTeacher();
        var site = FillLiveClass(c).Click("btnSave");
        Assert.Contains("Record Saved Successfully", site.Html);
        // A second fill from a fresh sign-in repeats every value, so the page must find the
        // existing live class and refuse it.
        site = FillLiveClass(c).Click("btnSave");
        Assert.Contains("Record Already Exists", site.Html);
        Assert.Equal(1L, Site.Count("SELECT COUNT(*) FROM tblLiveClass WHERE ClassID = @c", ("@c", c.ClassID)));
    }
}

public class OnlineTestSetQuestionTests
{
    static Site FillTest(ClassWithTeacher c)
    {
        var site = Site.SignIn().Get("/SchoolOnline/OnlineTestSetQuestion.aspx").Click("btnAddNew");
        // Class and section option values are read from the dropdowns by their tagged display
        // text.
        string cls = Regex.Match(site.Html, "<option value=\"(\\d+)\">" + c.Class + "<").Groups[1].Value;
        string sec = Regex.Match(site.Html, "<option value=\"(\\d+)\">" + c.Section + "<").Groups[1].Value;
        return site.Set("ddlclass", cls).Set("ddlsection", sec).Set("txtExamTitle", "Unit Test " + c.Tag)
            .Set("txtTotminute", "30").Set("ddlIsActive", "True");
    }

    [Fact]
    public void SetsAnOnlineTestForAClassSection()
    {
        using var c = new ClassWithTeacher();
        var site = FillTest(c).Click("btnSave");
        Assert.Contains("Record Saved Successfully", site.Html);
        Assert.Contains("Unit Test " + c.Tag, site.Html);
        Assert.Equal(1L, Site.Count("SELECT COUNT(*) FROM tblOnlineTestTitle WHERE ExamTitle = @t AND ClassID = @c " +
            "AND SectionID = @s AND TimeLimit = 30 AND IsActive", ("@t", "Unit Test " + c.Tag), ("@c", c.ClassID), ("@s", c.SectionID)));
    }

    [Fact]
    public void RefusesTheSameTestTwice()
    {
        using var c = new ClassWithTeacher();
        Assert.Contains("Record Saved Successfully", FillTest(c).Click("btnSave").Html);
        var site = FillTest(c).Click("btnSave");
        Assert.Contains("Record Already Exists", site.Html);
        Assert.Equal(1L, Site.Count("SELECT COUNT(*) FROM tblOnlineTestTitle WHERE ClassID = @c", ("@c", c.ClassID)));
    }

    [Fact]
    public void EditLoadsTheTestsClassAndSectionAndUpdateKeepsThem()
    {
        using var c = new ClassWithTeacher();
        Assert.Contains("Record Saved Successfully", FillTest(c).Click("btnSave").Html);
        var site = Site.SignIn().Get("/SchoolOnline/OnlineTestSetQuestion.aspx");
        // RowLink picks the edit link in the row holding the title, and the postback loads that
        // test into the form.
        site.Event(Site.RowLink(site.Html, "Unit Test " + c.Tag, "lnkEdit"));
        // The save button reading Update and the class option being selected show that the record
        // was loaded; only the minutes change, and the row must keep its class, section and active
        // flag.
        Assert.Contains("btnSave\" value=\"Update\"", site.Html);
        Assert.Matches("<option selected=\"selected\" value=\"" + c.ClassID + "\">", site.Html);
        Assert.Contains("Record Updated Successfully", site.Set("txtTotminute", "45").Click("btnSave").Html);
        Assert.Equal(1L, Site.Count("SELECT COUNT(*) FROM tblOnlineTestTitle WHERE ClassID = @c AND SectionID = @s AND TimeLimit = 45 AND IsActive",
            ("@c", c.ClassID), ("@s", c.SectionID)));
    }

    [Fact]
    public void SearchListsTheTestsOfTheTitle()
    {
        using var c = new ClassWithTeacher();
        Assert.Contains("Record Saved Successfully", FillTest(c).Click("btnSave").Html);
        var site = Site.SignIn().Get("/SchoolOnline/OnlineTestSetQuestion.aspx").Set("txtTitle", "Unit Test " + c.Tag).Click("btnSearch");
        // The grid row must show the title followed by the class, and the count label must read 1
        // for the single matching test.
        Assert.Contains("<td>Unit Test " + c.Tag + "</td><td>" + c.Class + "</td>", site.Html);
        Assert.Equal("1", Site.Label(site.Html, "lblRecordCount"));
    }
}

public class GalleryTests
{
    /// <summary>Opens a new gallery entry for the user and uploads a picture for each file, sent as the upload control's
    /// own request does (to the page, with its context key and the user's cookies).</summary>
    static Site UploadToGallery(Site user, params string[] files)
    {
        // The add form is opened first, so the uploads land in the session that later saves the
        // entry.
        var site = user.Get("/SchoolOnline/Gallery.aspx").Click("btnAddNew");
        // Each file gets its own client sharing the user's cookie container, so every post carries
        // that user's session.
        foreach (string file in files)
            using (var http = new HttpClient(new MonoAbortRetry { InnerHandler = new HttpClientHandler { CookieContainer = user.Cookies } }) { BaseAddress = new Uri(Site.Url) })
            using (var body = new MultipartFormDataContent())
            {
                // The picture bytes go in a form part named file, with the given file name.
                body.Add(new ByteArrayContent(FrontDeskDb.Png), "file", file);
                var answer = http.PostAsync("/SchoolOnline/Gallery.aspx?contextKey={DA8BEDC8-B952-4d5d-8CC2-59FE922E2923}&controlID=AjaxFileUpload1", body).Result;
                // A failing status reports the response body as the assert message.
                Assert.True(answer.IsSuccessStatusCode, answer.Content.ReadAsStringAsync().Result);
            }
        // The caller still has to set a title and save on the returned page.
        return site;
    }

    /// <summary>Saves a gallery entry (as admin) with a picture for each file.</summary>
    static void SaveGallery(string title, params string[] files) =>
        Assert.Contains("Record Saved Sucessfully.", UploadToGallery(Site.SignIn(), files).Set("txttype", title).Click("Btngallrysave").Html);

    [Fact]
    public void SavedGalleryPicturesAreViewedAndShownInTheParentsGallery()
    {
        using var student = new OwnBranchStudent();
        // File names carry the student's tag, so the LIKE patterns in the checks and in the
        // cleanup find only the uploads made here.
        string title = "P014 Gallery " + student.Tag, file = "p014" + student.Tag + ".png";
        try
        {
            // Saves two entries: the first with two pictures and the second with one, three
            // pictures in all.
            SaveGallery(title, "a" + file, "b" + file);
            SaveGallery(title + " 2", file);
            // The second entry must have just one row whose Att1 path ends with its own file, so
            // the first entry's uploads did not carry over.
            Assert.Equal(1L, Site.Count("SELECT COUNT(*) FROM tblHomeWork WHERE HomeWork = @t AND Type = 'GALLERY' AND Att1 LIKE @f",
                ("@t", title + " 2"), ("@f", "/Media/Others/%" + file)));
            string picture = "data:image/png;base64," + Convert.ToBase64String(FrontDeskDb.Png);
            var site = Site.SignIn().Get("/SchoolOnline/Gallery.aspx");
            // Viewing the second entry as admin must render the picture inline as a PNG data URI.
            Assert.Contains(picture, site.Click(Site.FieldInRow(site.Html, "imgbtnView1", title + " 2")).Html);

            // every picture of both entries
            var parent = student.SignIn().Event("lnkgallery");
            // Counts the image inputs on the parent's gallery whose source is that data URI; two
            // pictures plus one give three.
            var images = Regex.Matches(parent.Html, "<input type=\"image\" name=\"([^\"]*)\"[^>]*src=\"" + Regex.Escape(picture) + "\"");
            Assert.Equal(3, images.Count);
            // Clicking the third image must show that picture in the enlarged image element.
            Assert.Contains("_imggal\" src=\"" + picture + "\"", parent.Click(images[2].Groups[1].Value).Html);
        }
        finally
        {
            Site.Sql("DELETE FROM tblHomeWork WHERE HomeWork LIKE @t", ("@t", title + "%"));
            Site.Sql("DELETE FROM tblTempUpload WHERE DocName LIKE @f", ("@f", "%" + file));
        }
    }

    [Fact]
    public void HomeworkAttachmentIsDownloadedByTheParentWithTheSameBytes()
    {
        using var student = new OwnBranchStudent();
        // Adds an active SMS gateway row pointing back at the site and keeps its ID, so the
        // finally can remove exactly that row.
        long api = Site.Insert("INSERT INTO mstSmsAPI (URL, Active) VALUES ('" + Site.Url + "/sms-gateway.axd?mobile=[mob]&msg=[msg]', 'Yes')");
        string title = "P014 Homework " + student.Tag, file = "p014" + student.Tag + ".png";
        try
        {
            SaveGallery(title, file); // a gallery entry with one picture, which the parent's portal binds on each request
            var site = Site.SignIn().Get("/Dashboard.aspx");
            Assert.Contains("href=\"SchoolOnline/Gallery.aspx\"", site.Html);
            // Choosing the branch posts back so the class and section lists for the student's
            // branch are loaded.
            site.Get("/SchoolOnline/Gallery.aspx").Click("btnAddNew").Set("ddlBranch", student.BranchID.ToString()).Event("ddlBranch");
            site.Upload("FileUpload1", file, FrontDeskDb.Png, "Upload");
            Assert.Equal("uploaded successfully", Site.Label(site.Html, "lblAttachment"));
            // The class and section checkboxes are found by row text built from the student's tag.
            site.Set(Site.FieldInRow(site.Html, "chkChild", ">C" + student.Tag + "<"), "on")
                .Set(Site.FieldInRow(site.Html, "chkSectionChild", ">S" + student.Tag + "<"), "on")
                .Set("txttype", title).Set("txtMessageBody", "Read chapter " + student.Tag).Click("btnSend");
            Assert.Contains("Record Saved Sucessfully.", site.Html);

            // The parent opens the homework list and then the row with the title; the page must
            // show the picture inline, and the download must return the exact bytes that were
            // uploaded.
            var parent = student.SignIn().Event("lnkbtnassigner");
            parent.Event(Site.RowLink(parent.Html, title, "lnkView"));
            Assert.Contains("base64," + Convert.ToBase64String(FrontDeskDb.Png), parent.Html);
            Assert.Equal(FrontDeskDb.Png, parent.Event("ImgDownload").Body);
        }
        finally
        {
            // Deletes rows that carry the title in either the Subject or the HomeWork column.
            Site.Sql("DELETE FROM tblHomeWork WHERE Subject = @t OR HomeWork = @t", ("@t", title));
            Site.Sql("DELETE FROM mstSmsAPI WHERE ID = @i", ("@i", api));
        }
    }

    [Fact]
    public void PicturesUploadedByAnotherUserStayOutOfTheGalleryAndAreSavedWithTheirs()
    {
        string tag = Guid.NewGuid().ToString("N")[..8], title = "I43 Gallery " + tag, mine = "i43a" + tag + ".png", theirs = "i43b" + tag + ".png";
        // A clerk on role 43082 gets the gallery page, and the role update gives it add rights;
        // the finally drops the clerk.
        var clerk = LeaveAndSalaryDb.Clerk(43082, "Gallery");
        Site.Sql("UPDATE mstRolePermission SET UADD = TRUE WHERE RoleID = 43082");
        try
        {
            // The clerk uploads first but does not save, which leaves that upload pending in the
            // clerk's session.
            var clerksEntry = UploadToGallery(clerk, theirs);
            SaveGallery(title, mine);
            // The admin's entry must hold only the admin's own picture, with IP2 empty.
            Assert.Equal(1L, Site.Count("SELECT COUNT(*) FROM tblHomeWork WHERE HomeWork = @t AND Att1 LIKE @f AND IP2 IS NULL",
                ("@t", title), ("@f", "/Media/Others/%" + mine)));

            // Saving the clerk's pending entry afterwards must still attach the clerk's picture.
            Assert.Contains("Record Saved Sucessfully.", clerksEntry.Set("txttype", title + " 2").Click("Btngallrysave").Html);
            Assert.Equal(1L, Site.Count("SELECT COUNT(*) FROM tblHomeWork WHERE HomeWork = @t AND Att1 LIKE @f AND IP2 IS NULL",
                ("@t", title + " 2"), ("@f", "/Media/Others/%" + theirs)));
        }
        finally
        {
            Site.Sql("DELETE FROM tblHomeWork WHERE HomeWork LIKE @t", ("@t", title + "%"));
            Site.Sql("DELETE FROM tblTempUpload WHERE DocName LIKE @a OR DocName LIKE @b", ("@a", "%" + mine), ("@b", "%" + theirs));
            LeaveAndSalaryDb.DropClerk(43082);
        }
    }

    [Fact]
    public void RefusesToSaveWithoutATitle()
    {
        // Saving with an empty title must be refused with the Select Title message.
        var site = Site.SignIn().Get("/SchoolOnline/Gallery.aspx").Click("btnAddNew").Set("txttype", "").Click("Btngallrysave");
        Assert.Contains("Select Title", site.Html);
    }
}
