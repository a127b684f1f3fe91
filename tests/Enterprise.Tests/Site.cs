/*
 * Gives tests a browser-like client for the site at Url and direct ODBC access to its database,
 * both configured from the web/Web.config found above the test binaries. Each instance keeps its
 * own cookies and never follows redirects, so a test can read a 302's Location and keep a
 * signed-in session across calls. SignOn and LogIn build the two query forms of loginModule.aspx,
 * and Login chains them for tests that only need a signed-in session. PostBack, Values, Tag and
 * Attributes scrape pages with regular expressions to replay a form and read what Example.aspx
 * prints.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml.Linq;
using Xunit;

// Some tests change sample rows for a moment; they must not overlap the others.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The site started by script/start, one browser session per instance, and its database.
/// </summary>
public class Site
{
    public const string Url = "http://127.0.0.1:8080/app/";
    public const string Controls = Url + "Common/UserControls/";

    /// <summary>
    /// Loaded once per test run; every app setting and connection string lookup reads this
    /// document.
    /// </summary>
    private static readonly XDocument Config = XDocument.Load(FindWebConfig());
    private readonly HttpClient _client;

    public Site()
    {
        // The cookie container carries the session cookie between calls, and with redirects off
        // Send returns the 302 itself.
        _client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false });
        _client.Timeout = TimeSpan.FromSeconds(90);
    }

    public static string AppSetting(string key)
    {
        // First throws InvalidOperationException when no add element has that key.
        return Config.Descendants("appSettings").Elements("add").First(e => (string)e.Attribute("key") == key).Attribute("value").Value;
    }

    public HttpResponseMessage Send(string url, IDictionary<string, string> form = null)
    {
        // A null form means GET, and any other form, even an empty one, is posted url-encoded;
        // Result blocks until the response arrives.
        return (form == null ? _client.GetAsync(url) : _client.PostAsync(url, new FormUrlEncodedContent(form))).Result;
    }

    public string Get(string url, IDictionary<string, string> form = null)
    {
        HttpResponseMessage response = Send(url, form);
        // Any other status, a redirect included, fails the test, so use Send where a redirect is
        // expected.
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        return response.Content.ReadAsStringAsync().Result;
    }

    /// <summary>The sign-on call of loginModule.aspx.</summary>
    public string SignOn(string userId, string password, string select = "")
    {
        // select is appended without encoding, and the empty default leaves the system unchosen.
        return Get(Controls + "loginModule.aspx?txtid=" + E(userId) + "&txtpwd=" + E(password) + "&select=" + select);
    }

    /// <summary>The log-in call of loginModule.aspx; its from value is decoded once more there.</summary>
    public HttpResponseMessage LogIn(string userId, string code, string from, string select = "")
    {
        // from is encoded twice: query-string decoding undoes one layer and the page decodes the
        // other, so the page ends up with the URL as given. code and select go unencoded.
        return Send(Controls + "loginModule.aspx?txtid=" + E(userId) + "&code=" + code + "&from=" + E(E(from)) + "&select=" + select);
    }

    public Site Login(string userId = "nurse01", string password = "nurse123")
    {
        // Only a user whose sign-on answers true_code_system can be used here; a refusal or a
        // system picker has no second part to take.
        string code = SignOn(userId, password).Split('_')[1];
        Assert.Equal(HttpStatusCode.Found, LogIn(userId, code, Url + "Example.aspx").StatusCode);
        return this;
    }

    /// <summary>Posts the page's form back as a browser would, with some fields changed.</summary>
    public string PostBack(string url, string html, IDictionary<string, string> changes, string button = "btnPostBack")
    {
        Dictionary<string, string> form = new Dictionary<string, string>();
        // Takes named hidden and text inputs and any input marked checked, and an input without a
        // type counts as text. A text or hidden input without a value sends an empty string, while
        // a checked one sends on, as browsers do for checkboxes.
        foreach (Match input in Regex.Matches(html, Tag("input")))
        {
            Dictionary<string, string> a = Attributes(input.Value);
            string type = a.ContainsKey("type") ? a["type"] : "text";
            if (a.ContainsKey("name") && (type == "hidden" || type == "text" || a.ContainsKey("checked")))
                form[a["name"]] = a.ContainsKey("value") ? a["value"] : type == "text" || type == "hidden" ? "" : "on";
        }
        foreach (Match select in Regex.Matches(html, "<select ([^>]*)>(.*?)</select>", RegexOptions.Singleline))
        {
            MatchCollection options = Regex.Matches(select.Groups[2].Value, "<option [^>]*>");
            // A select sends the option that carries selected=, or else its first option; a select
            // with no options makes options[0] throw.
            Match chosen = options.Cast<Match>().FirstOrDefault(o => o.Value.Contains("selected=")) ?? options[0];
            form[Attributes(select.Value)["name"]] = Attributes(chosen.Value)["value"];
        }
        // Only the given button is sent, with a placeholder value, as a browser sends just the one
        // that was clicked.
        form[button] = "x";
        foreach (KeyValuePair<string, string> change in changes)
        {
            // A null change removes the field, for example to leave a checkbox unchecked; any
            // other value adds or replaces it.
            if (change.Value == null)
                form.Remove(change.Key);
            else
                form[change.Key] = change.Value;
        }
        return Get(url, form);
    }

    /// <summary>The values Example.aspx prints after a postback.</summary>
    public static Dictionary<string, string> Values(string html)
    {
        string values = HttpUtility.HtmlDecode(Regex.Match(html, "<pre id=\"values\">(.*?)</pre>", RegexOptions.Singleline).Groups[1].Value);
        // Only lines holding '=' count, and the key ends at the first '=', so the line a=b=c gives
        // key a and value b=c. A repeated key makes ToDictionary throw.
        return values.Split('\n').Where(l => l.Contains("=")).ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1));
    }

    /// <summary>A pattern for a tag of that name whose quoted values may hold '&gt;'.</summary>
    public static string Tag(string name, string start = " ")
    {
        // The body repeats either a character that is neither > nor a double quote, or a whole
        // double-quoted string, so <input value="a>b"> matches in full. start follows the name and
        // is a space by default.
        return "<" + name + start + "(?:[^>\"]|\"[^\"]*\")*>";
    }

    public static Dictionary<string, string> Attributes(string tag)
    {
        Dictionary<string, string> a = new Dictionary<string, string>();
        // Reads only values in double or single quotes and HTML-decodes them; unquoted or
        // valueless attributes are skipped, and a later duplicate name overwrites an earlier one.
        foreach (Match m in Regex.Matches(tag, "([\\w$-]+)=(\"([^\"]*)\"|'([^']*)')"))
            a[m.Groups[1].Value] = HttpUtility.HtmlDecode(m.Groups[3].Success ? m.Groups[3].Value : m.Groups[4].Value);
        return a;
    }

    public static DataTable Query(string sql, params object[] values)
    {
        // Uses the first connection string in Web.config.
        using (OdbcConnection conn = new OdbcConnection(Config.Descendants("connectionStrings").Elements("add").First().Attribute("connectionString").Value))
        using (OdbcCommand cmd = new OdbcCommand(sql, conn))
        {
            // ODBC binds parameters by position to the ? marks, so the shared name @p does not
            // matter, but values must come in the order of the SQL.
            foreach (object value in values)
                cmd.Parameters.AddWithValue("@p", value);
            DataTable dt = new DataTable();
            new OdbcDataAdapter(cmd).Fill(dt);
            return dt;
        }
    }

    /// <summary>The latest COUNT_TOTAL of a system.</summary>
    public static int Total(string system)
    {
        // Rows[0] is the row with the newest date, and a system with no rows makes it throw.
        return Convert.ToInt32(Query("select COUNT_TOTAL from SYS_COUNT where COUNT_SYSTYPE=? order by COUNT_DATE desc", system).Rows[0][0]);
    }

    private static string E(string text)
    {
        return HttpUtility.UrlEncode(text);
    }

    private static string FindWebConfig()
    {
        DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
        // Walks up from the test binaries' directory until one of them holds web/Web.config.
        while (!File.Exists(Path.Combine(dir.FullName, "web", "Web.config")))
            dir = dir.Parent;
        return Path.Combine(dir.FullName, "web", "Web.config");
    }
}
