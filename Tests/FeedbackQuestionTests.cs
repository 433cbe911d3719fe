/*
 * Tests the feedback question page at Event.aspx: saving a question, changing its type by edit,
 * printing it, clearing the option boxes on add new after an edit, and refusing a repeated
 * question in one group. Each test makes its own FeedbackGroup with using, so the group and its
 * questions are deleted when the test ends, pass or fail. Questions carry a random suffix, are
 * found in page HTML by their text, and are checked by queries on mstFeedbackQuestion.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests;

/// <summary>A feedback group (mstMasters 'FeedBackGroup') of a test's own; Dispose takes it out with its questions.</summary>
sealed class FeedbackGroup : IDisposable
{
    /// <summary>
    /// Unique name, searched for in the page's group list and in the print view.
    /// </summary>
    public string Name = "P032 Group " + Guid.NewGuid().ToString("N")[..8];
    public long ID;

    public FeedbackGroup()
    {
        ID = Site.Insert("INSERT INTO mstMasters (TableName, ShortName, FullName) VALUES ('FeedBackGroup', 'P032', @n)", ("@n", Name));
    }

    public void Dispose()
    {
        // Questions go before their group row.
        Site.Sql("DELETE FROM mstFeedbackQuestion WHERE GroupID = @g", ("@g", ID));
        Site.Sql("DELETE FROM mstMasters WHERE ID = @g", ("@g", ID));
    }
}

public class FeedbackQuestionTests
{
    [Fact]
    public void QuestionSavesUpdatesAndPrints()
    {
        using var group = new FeedbackGroup();
        string question = "P032 How clear is the teaching? " + Guid.NewGuid().ToString("N")[..6];
        var site = Site.SignIn().Get("/Masters/Event.aspx");
        Assert.Contains(group.Name, site.Html);
        site.Click("btnAddNew").Set("ddlGroup", group.ID.ToString()).Set("txtQuestion", question)
            .Set("txtOpt1", "Very clear").Set("txtOpt2", "Clear").Set("txtOrder", "1").Click("btnSave");
        Assert.Contains("Record Saved Successfully", site.Html);
        // QuestionType 'R' is stored though no type was chosen, so the add form saves R unless
        // told otherwise.
        Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstFeedbackQuestion WHERE GroupID = @g AND FeedbackQuestion = @q AND QuestionType = 'R' AND Option1 = 'Very clear' AND QuesOrder = 1",
            ("@g", group.ID), ("@q", question)));
        // Count reads back the group's only question's id, used by the edit and print checks.
        long id = Site.Count("SELECT ID FROM mstFeedbackQuestion WHERE GroupID = @g", ("@g", group.ID));

        site.Event(Site.RowLink(site.Html, question, "lnkEdit"));
        Assert.Contains("value=\"Update\"", site.Html);
        site.Pick("rbDesc").Click("btnSave");
        Assert.Contains("Record Updated Successfully", site.Html);
        Assert.Equal("D", Site.Scalar("SELECT QuestionType FROM mstFeedbackQuestion WHERE ID = @id", ("@id", id)));

        // Singleline lets the lazy .*? cross line breaks but stop at each row's first </tr>; the
        // row wanted holds both the question and a print button.
        var row = Regex.Matches(site.Html, @"<tr\b.*?</tr>", RegexOptions.Singleline).Select(m => m.Value).First(r => r.Contains(question) && r.Contains("btnPrint"));
        site.Click(Regex.Match(row, "name=\"([^\"]*\\$btnPrint)\"").Groups[1].Value);
        // HTML is decoded first so encoded quotes in the page script read as plain ones; the
        // viewer URL is the argument of the Redirecttoviewer call.
        string url = Regex.Match(System.Net.WebUtility.HtmlDecode(site.Html), @"Redirecttoviewer\('([^']*)'\)").Groups[1].Value;
        Assert.StartsWith("/elsaTec/ReportViewer.aspx?value=FeedbackForm&FeedbackID=" + id, url);
        site.Get(url);
        Assert.Contains(question, site.Html);
        Assert.Contains(group.Name, site.Html);
    }

    [Fact]
    public void AddNewAfterAnEditStartsWithEmptyOptions()
    {
        using var group = new FeedbackGroup();
        string first = "P032 Are the classes on time? " + Guid.NewGuid().ToString("N")[..6];
        string second = "P032 Anything to add? " + Guid.NewGuid().ToString("N")[..6];
        Site.Sql("INSERT INTO mstFeedbackQuestion (GroupID, FeedbackQuestion, QuestionType, Option1, Option2, QuesOrder) VALUES (@g, @q, 'T', 'Yes', 'No', 3)",
            ("@g", group.ID), ("@q", first));
        var site = Site.SignIn().Get("/Masters/Event.aspx");
        site.Event(Site.RowLink(site.Html, first, "lnkEdit"));
        Assert.Contains("value=\"Update\"", site.Html);
        site.Click("btnAddNew").Set("ddlGroup", group.ID.ToString()).Set("txtQuestion", second).Click("btnSave");
        Assert.Contains("Record Saved Successfully", site.Html);
        // Type R and both options empty, COALESCE treating NULL as empty: add new cleared the Yes
        // and No left in the boxes by the edit.
        Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstFeedbackQuestion WHERE GroupID = @g AND FeedbackQuestion = @q AND QuestionType = 'R' AND COALESCE(Option1, '') = '' AND COALESCE(Option2, '') = ''",
            ("@g", group.ID), ("@q", second)));
    }

    [Fact]
    public void TheSameQuestionTwiceInAGroupIsRefused()
    {
        using var group = new FeedbackGroup();
        string question = "P032 Is the homework useful? " + Guid.NewGuid().ToString("N")[..6];
        Site.Sql("INSERT INTO mstFeedbackQuestion (GroupID, FeedbackQuestion, QuestionType) VALUES (@g, @q, 'T')", ("@g", group.ID), ("@q", question));
        var site = Site.SignIn().Get("/Masters/Event.aspx").Click("btnAddNew").Set("ddlGroup", group.ID.ToString())
            .Set("txtQuestion", question).Click("btnSave");
        Assert.Contains("Record Already Exists !!", site.Html);
        // Still one question in the group after the refused save.
        Assert.Equal(1, Site.Count("SELECT COUNT(*) FROM mstFeedbackQuestion WHERE GroupID = @g", ("@g", group.ID)));
    }
}
