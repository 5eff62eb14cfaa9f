/*
 * Page holds the last HTML received, and each post is built from it: its hidden fields, its form
 * action and its grid links. Calls must therefore follow the page whose controls they name. Db
 * bypasses the site and reads the database directly for checks.
 */
using System.Net;
using System.Text.RegularExpressions;
using MySqlConnector;

// Drives the running site as a browser does: pages, post-backs with their hidden fields, and the session cookie.
public class Site
{
    /// <summary>
    /// Four ../ steps from the build output folder reach the folder holding src, tests and run.
    /// </summary>
    public static readonly string Root = Path.GetFullPath(AppContext.BaseDirectory + "../../../../");
    readonly HttpClient client = new HttpClient { BaseAddress = new Uri("http://127.0.0.1:8080/Admin/") };
    public string Page = "";

    public async Task<string> Open(string path = "Default.aspx") => Page = await client.GetStringAsync(path);

    public MultipartFormDataContent Form(params string[] fields)
    {
        // The pattern expects type, name, id and value in that order. Values are HTML-decoded so
        // the view state is sent back as the server wrote it.
        var values = Regex.Matches(Page, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\"")
            .ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));
        // fields alternates names and values. A given name overrides a hidden field of the same
        // name.
        for (int i = 0; i < fields.Length; i += 2) values[fields[i]] = fields[i + 1];
        var form = new MultipartFormDataContent();
        foreach (var v in values) form.Add(new StringContent(v.Value), v.Key);
        return form;
    }

    public async Task<string> Send(HttpContent form)
    {
        // Posts to the current page's form action, where a browser would post.
        var response = await client.PostAsync(Regex.Match(Page, "<form method=\"post\" action=\"([^\"]+)\"").Groups[1].Value, form);
        return Page = await response.Content.ReadAsStringAsync();
    }

    public Task<string> Post(params string[] fields) => Send(Form(fields));

    /// <summary>
    /// Splits the page into chunks from each &lt;tr to the next &lt;/tr&gt;; the text before the
    /// first &lt;tr is a chunk too.
    /// </summary>
    IEnumerable<string> Rows => Page.Split("<tr").Select(r => r.Split("</tr>")[0]);

    public string Row(string text) => Rows.First(r => r.Contains(text));

    // Clicks the link that reads linkText in the table row that shows rowText, posting the fields with it.
    public Task<string> Click(string rowText, string linkText, params string[] fields)
    {
        // Grid links call __doPostBack with quotes encoded as &#39;. The groups capture the event
        // target and argument.
        var link = "__doPostBack\\(&#39;([^&]*)&#39;,&#39;([^&]*)&#39;\\)\"[^>]*>" + linkText + "</a>";
        // First throws when no row has both the text and the link.
        var m = Regex.Match(Rows.First(r => r.Contains(rowText) && Regex.IsMatch(r, link)), link);
        return Post(new[] { "__EVENTTARGET", m.Groups[1].Value, "__EVENTARGUMENT", m.Groups[2].Value }.Concat(fields).ToArray());
    }

    // The posted name of a control inside a grid's row.
    public string Name(string id) => Regex.Match(Page, "name=\"([^\"]*\\$" + id + ")\"").Groups[1].Value;

    public string Select(string name) => Regex.Match(Page, "<select name=\"" + name + "\"[\\s\\S]*?</select>").Value;

    public static object Db(string sql)
    {
        using var con = new MySqlConnection("Server=127.0.0.1;Database=property;User ID=property;Password=property;SslMode=None");
        con.Open();
        return new MySqlCommand(sql, con).ExecuteScalar();
    }
}
