using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.RegularExpressions;
using MySqlConnector;
using Xunit;

namespace Tests;

/// <summary>Sends a request once more when Mono answered it with its runtime's stray thread-abort fault (a 500 saying
/// "Unable to reset abort because no abort was requested", left behind by Response.Redirect/End aborts on the thread) instead
/// of running the page: a user presses again.</summary>
sealed class MonoAbortRetry : DelegatingHandler
{
    protected override async System.Threading.Tasks.Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, System.Threading.CancellationToken token)
    {
        var response = await base.SendAsync(request, token);
        if (response.StatusCode == HttpStatusCode.InternalServerError
            && (await response.Content.ReadAsStringAsync(token)).Contains("Unable to reset abort because no abort was requested"))
            response = await base.SendAsync(request, token);
        return response;
    }
}

/// <summary>
/// A browser of the running site: keeps cookies, reads a page's form fields (hidden ones such as
/// __VIEWSTATE included) and posts them back with the fields a test sets and the button it presses.
/// </summary>
public class Site
{
    public static readonly string Url = Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:18080";
    readonly HttpClient http;
    /// <summary>The cookies the site has set on this client.</summary>
    public readonly CookieContainer Cookies = new();
    public Dictionary<string, string> Fields = new();
    public string Html = "";
    /// <summary>The last answer as it came (a downloaded file's bytes).</summary>
    public byte[] Body = Array.Empty<byte>();
    public string Location = "";
    public HttpStatusCode Status;
    string page = "";

    /// <summary>A plain client of the site (no cookies) that presses again on Mono's stray abort fault.</summary>
    public static HttpClient Client() => new HttpClient(new MonoAbortRetry { InnerHandler = new HttpClientHandler() }) { BaseAddress = new Uri(Url) };

    public Site()
    {
        http = new HttpClient(new MonoAbortRetry { InnerHandler = new HttpClientHandler { CookieContainer = Cookies, AllowAutoRedirect = false } })
        { BaseAddress = new Uri(Url), Timeout = TimeSpan.FromSeconds(120) };
    }

    /// <summary>Opens a page, following redirects, and reads its form.</summary>
    public Site Get(string path)
    {
        Read(http.GetAsync(path).Result, path);
        return this;
    }

    /// <summary>Sets a field by its control id (the name's last "$" part) or its whole name.</summary>
    public Site Set(string id, string value)
    {
        Fields[Name(id)] = value;
        return this;
    }

    /// <summary>Picks a radio button by its id: its group's field takes the button's value.</summary>
    public Site Pick(string button)
    {
        string tag = Regex.Matches(Html, @"<input\b[^>]*>", RegexOptions.IgnoreCase).Select(m => m.Value)
            .First(t => Attr(t, "type") == "radio" && (Attr(t, "id") == button || Attr(t, "id").EndsWith("_" + button)));
        Fields[Attr(tag, "name")] = Attr(tag, "value");
        return this;
    }

    /// <summary>Posts the form back as the named button's (or image button's) click.</summary>
    public Site Click(string button) => Post(Pressed(button));

    /// <summary>Posts the form back as a browser posts a form holding a file input (multipart/form-data), as the named
    /// button's click: the form's fields and the file in the file input whose id ends with the given one (an empty file
    /// name posts an empty file input, as a browser does).</summary>
    public Site Upload(string fileControlId, string fileName, byte[] content, string button)
    {
        string input = Regex.Matches(Html, @"<input\b[^>]*>", RegexOptions.IgnoreCase).Select(m => m.Value)
            .Where(t => Attr(t, "type").ToLowerInvariant() == "file" && (Attr(t, "id") == fileControlId || Attr(t, "id").EndsWith("_" + fileControlId)))
            .Select(t => Attr(t, "name")).FirstOrDefault() ?? Name(fileControlId);
        var form = new MultipartFormDataContent();
        foreach (var field in Pressed(button).Where(f => f.Key != input)) form.Add(new StringContent(field.Value), field.Key);
        var file = new ByteArrayContent(content);
        file.Headers.ContentType = new MediaTypeHeaderValue(Path.GetExtension(fileName).ToLowerInvariant() switch
        {
            ".png" => "image/png",
            ".xlsx" => "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet",
            _ => "application/octet-stream",
        });
        // set by hand: a browser sends an empty file input as a part whose file name is "", which Add(content, name, fileName) refuses
        file.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data") { Name = "\"" + input + "\"", FileName = "\"" + fileName + "\"" };
        form.Add(file);
        Read(http.PostAsync(page, form).Result, page);
        return this;
    }

    /// <summary>The form's fields with the named button (or image button) pressed.</summary>
    Dictionary<string, string> Pressed(string button)
    {
        string name = Regex.Matches(Html, @"<input\b[^>]*>", RegexOptions.IgnoreCase).Select(m => Attr(m.Value, "name"))
            .FirstOrDefault(n => n == button || n.EndsWith("$" + button)) ?? button;
        return new Dictionary<string, string>(Fields) { [name] = "x", [name + ".x"] = "1", [name + ".y"] = "1" };
    }

    /// <summary>Posts the form back as __doPostBack does for a link, a grid command or an auto-postback
    /// list: the target is the first postback target of the page whose name ends with the given id.</summary>
    public Site Event(string id, string argument = "")
    {
        string target = Regex.Matches(WebUtility.HtmlDecode(Html), @"__doPostBack\('([^']*)'").Select(m => m.Groups[1].Value)
            .Concat(Fields.Keys).FirstOrDefault(t => t == id || t.EndsWith("$" + id)) ?? id;
        var form = new Dictionary<string, string>(Fields) { ["__EVENTTARGET"] = target, ["__EVENTARGUMENT"] = argument };
        return Post(form);
    }

    /// <summary>Calls a page method (a page's [WebMethod]) as ASP.NET AJAX's script does: a JSON POST to
    /// page.aspx/Method; Html holds the answer ({"d": ...}).</summary>
    public Site PageMethod(string path, string json = "{}")
    {
        Read(http.PostAsync(path, new StringContent(json, System.Text.Encoding.UTF8, "application/json")).Result, path);
        return this;
    }

    Site Post(Dictionary<string, string> form)
    {
        Read(http.PostAsync(page, new FormUrlEncodedContent(form)).Result, page);
        return this;
    }

    string Name(string id) =>
        Fields.Keys.FirstOrDefault(k => k == id || k.EndsWith("$" + id)) ?? id;

    void Read(HttpResponseMessage response, string path)
    {
        for (int hops = 0; (int)response.StatusCode / 100 == 3 && hops < 5; hops++)
        {
            var next = new Uri(new Uri(Url + path), response.Headers.Location);
            Location = next.AbsolutePath;
            path = next.PathAndQuery;
            response = http.GetAsync(path).Result;
        }
        Status = response.StatusCode;
        Body = response.Content.ReadAsByteArrayAsync().Result;
        Html = response.Content.ReadAsStringAsync().Result;
        page = path;
        Fields = new();
        foreach (Match m in Regex.Matches(Html, @"<input\b[^>]*>", RegexOptions.IgnoreCase))
        {
            string tag = m.Value, name = Attr(tag, "name"), type = Attr(tag, "type").ToLowerInvariant();
            if (name == "" || type == "submit" || type == "image" || type == "button") continue;
            if ((type == "radio" || type == "checkbox") && !Regex.IsMatch(tag, @"\schecked\b", RegexOptions.IgnoreCase)) continue;
            string value = WebUtility.HtmlDecode(Attr(tag, "value"));
            Fields[name] = type == "checkbox" && value == "" ? "on" : value;
        }
        foreach (Match m in Regex.Matches(Html, @"<select\b([^>]*)>(.*?)</select>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
        {
            var options = Regex.Matches(m.Groups[2].Value, @"<option\b[^>]*>", RegexOptions.IgnoreCase).Select(o => o.Value).ToList();
            string chosen = options.FirstOrDefault(o => Regex.IsMatch(o, @"\sselected\b", RegexOptions.IgnoreCase)) ?? options.FirstOrDefault();
            Fields[Attr(m.Groups[1].Value, "name")] = chosen == null ? "" : WebUtility.HtmlDecode(Attr(chosen, "value"));
        }
        foreach (Match m in Regex.Matches(Html, @"<textarea\b([^>]*)>(.*?)</textarea>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
            Fields[Attr(m.Groups[1].Value, "name")] = WebUtility.HtmlDecode(Regex.Replace(m.Groups[2].Value, @"^\r?\n", ""));
    }

    static string Attr(string tag, string name)
    {
        var m = Regex.Match(tag, @"\s" + name + @"\s*=\s*(""([^""]*)""|'([^']*)')", RegexOptions.IgnoreCase);
        return m.Success ? m.Groups[2].Success && m.Groups[2].Length > 0 ? m.Groups[2].Value : m.Groups[3].Value : "";
    }

    /// <summary>Signs in on the staff sign-in page with the module the user picks.</summary>
    public static Site SignIn(string user = "admin", string password = "admin123", string module = "RbSchool")
    {
        var site = new Site().Get("/Login.aspx");
        return site.Set("txtUName", user).Set("txtpwd", password).Pick(module).Click("btnLogin");
    }

    /// <summary>Runs SQL on the site's database (test data of the test's own).</summary>
    public static void Sql(string sql, params (string, object)[] values) => Run(sql, values, cmd => cmd.ExecuteNonQuery());

    /// <summary>The first column of the first row a query of the site's database gives (null when it gives no row).</summary>
    public static object Scalar(string sql, params (string, object)[] values) => Run(sql, values, cmd => cmd.ExecuteScalar());

    /// <summary>The number a query gives (a count, an ID).</summary>
    public static long Count(string sql, params (string, object)[] values) => Convert.ToInt64(Scalar(sql, values));

    /// <summary>The value a query gives, as text ("" for none).</summary>
    public static string Text(string sql, params (string, object)[] values) => Convert.ToString(Scalar(sql, values));

    /// <summary>Runs an INSERT and returns the new row's ID.</summary>
    public static long Insert(string sql, params (string, object)[] values) => Count(sql + "; SELECT LAST_INSERT_ID()", values);

    /// <summary>The newest financial year: the one the sign-in, registration and public pages select first.</summary>
    public static string NewestFinancialYear() => Text("SELECT FY FROM mstFinancialYear ORDER BY FY DESC LIMIT 1");

    static T Run<T>(string sql, (string, object)[] values, Func<MySqlCommand, T> run)
    {
        using var con = new MySqlConnection($"Server=127.0.0.1;Port={Environment.GetEnvironmentVariable("DB_PORT") ?? "13306"};Database=dbo;User ID=sms;Password=sms");
        con.Open();
        using var cmd = new MySqlCommand(sql, con);
        foreach (var (name, value) in values) cmd.Parameters.AddWithValue(name, value);
        return run(cmd);
    }

    /// <summary>The value of the option shown as the text in the select whose id ends with the given id.</summary>
    public static string Option(string html, string select, string text)
    {
        var list = Regex.Match(html, "<select[^>]*id=\"(?:[^\"]*_)?" + select + "\"[^>]*>(.*?)</select>", RegexOptions.Singleline).Groups[1].Value;
        var value = Regex.Match(list, "value=\"([^\"]*)\">" + Regex.Escape(WebUtility.HtmlEncode(text)) + "<");
        Assert.True(value.Success, text + " is not in " + select);
        return WebUtility.HtmlDecode(value.Groups[1].Value);
    }

    /// <summary>The text shown in a label of the page (the element whose id ends with the given id).</summary>
    public static string Label(string html, string id) =>
        WebUtility.HtmlDecode(Regex.Match(html, "id=\"[^\"]*" + id + "\"[^>]*>([^<]*)<").Groups[1].Value);

    /// <summary>The form name of the control (its name ending with "$" + id) in the first grid row that shows all the
    /// given texts ("" when that row has none).</summary>
    public static string FieldInRow(string html, string id, params string[] texts)
    {
        var row = Regex.Matches(html, @"<tr\b.*?</tr>", RegexOptions.Singleline | RegexOptions.IgnoreCase).Select(m => m.Value)
            .First(r => texts.All(t => r.Contains(t)));
        return Regex.Match(row, "name=\"([^\"]*\\$" + id + ")\"").Groups[1].Value;
    }

    /// <summary>The form name of the last control (its name ending with "$" + id) before the text on the page: the
    /// control of the grid row that shows the text, where it comes first in the row.</summary>
    public static string FieldBefore(string html, string text, string id)
    {
        int at = html.IndexOf(text, StringComparison.Ordinal);
        Assert.True(at > 0, text + " is not on the page");
        return Regex.Matches(html[..at], "name=\"([^\"]*\\$" + id + ")\"").Last().Groups[1].Value;
    }

    /// <summary>The form name of the first control (its name ending with "$" + id) after the text on the page: the
    /// control of the grid row that shows the text, where it comes after the text in the row ("" when none follows).</summary>
    public static string FieldAfter(string html, string text, string id)
    {
        int at = html.IndexOf(text, StringComparison.Ordinal);
        Assert.True(at > 0, text + " is not on the page");
        return Regex.Match(html[at..], "name=\"([^\"]*\\$" + id + ")\"").Groups[1].Value;
    }

    /// <summary>The postback target of the link with the given id in the grid row that shows the text.</summary>
    public static string RowLink(string html, string rowText, string linkId)
    {
        foreach (Match row in Regex.Matches(html, @"<tr\b.*?</tr>", RegexOptions.Singleline))
            if (row.Value.Contains(rowText))
            {
                var m = Regex.Match(row.Value.Replace("&#39;", "'").Replace("&quot;", "\""), @"__doPostBack\('([^']*\$" + linkId + @")'");
                if (m.Success) return m.Groups[1].Value;
            }
        throw new InvalidOperationException("no " + linkId + " in the row showing " + rowText);
    }
}
