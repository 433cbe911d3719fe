using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace Tests;

/// <summary>
/// A browser of the running site: keeps cookies, reads a page's form fields (hidden ones such as
/// __VIEWSTATE included) and posts them back with the fields a test sets and the button it presses.
/// </summary>
public class Site
{
    public static readonly string Url = Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:18080";
    readonly HttpClient http;
    public Dictionary<string, string> Fields = new();
    public string Html = "";
    public string Location = "";
    public HttpStatusCode Status;
    string page = "";

    public Site()
    {
        http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false })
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
    public Site Click(string button)
    {
        string name = Regex.Matches(Html, @"<input\b[^>]*>", RegexOptions.IgnoreCase).Select(m => Attr(m.Value, "name"))
            .FirstOrDefault(n => n == button || n.EndsWith("$" + button)) ?? button;
        var form = new Dictionary<string, string>(Fields) { [name] = "x", [name + ".x"] = "1", [name + ".y"] = "1" };
        return Post(form);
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
    public static void Sql(string sql, params (string, object)[] values)
    {
        using var con = new MySqlConnection($"Server=127.0.0.1;Port={Environment.GetEnvironmentVariable("DB_PORT") ?? "13306"};Database=dbo;User ID=sms;Password=sms");
        con.Open();
        using var cmd = new MySqlCommand(sql, con);
        foreach (var (name, value) in values) cmd.Parameters.AddWithValue(name, value);
        cmd.ExecuteNonQuery();
    }
}
