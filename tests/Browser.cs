/*
 * Drives the site under test over HTTP as one user, and reads the site's database directly. Send
 * makes each request without following redirects and keeps cookies in this instance's container,
 * so a sign-in carries over to later calls. It leaves the status, the Location header and the body
 * in fields for the tests to check. PostBack fetches a page first and replays its hidden fields
 * with the given pairs, and SignIn and Post are built on it.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

/// <summary>
/// One user's browser on the site that make test serves (SITE), with its own cookies.
/// </summary>
public class Browser
{
    /// <summary>
    /// Used when SITE is unset; Send adds the slash between it and the path.
    /// </summary>
    public static string Site = Environment.GetEnvironmentVariable("SITE") ?? "http://127.0.0.1:18081";

    private CookieContainer _cookies = new CookieContainer();
    public int Status;
    public string Location;
    public string Body;

    public string Get(string path)
    {
        return Send(path, null, null, null);
    }

    public string Send(string path, string form, string host, string userAgent)
    {
        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Site + "/" + path.TrimStart('/'));
        // Redirects are returned rather than followed, so tests can assert a 302 and its Location.
        request.AllowAutoRedirect = false;
        request.CookieContainer = _cookies;
        if (host != null)
            request.Host = host;
        if (userAgent != null)
            request.UserAgent = userAgent;
        if (form != null)
        {
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            byte[] bytes = Encoding.UTF8.GetBytes(form);
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(bytes, 0, bytes.Length);
            }
        }
        HttpWebResponse response;
        try
        {
            // An error status raises WebException; its Response is kept as the answer so error
            // pages still set Status and Body, and only failures with no response at all are
            // rethrown.
            response = (HttpWebResponse)request.GetResponse();
        }
        catch (WebException e)
        {
            response = (HttpWebResponse)e.Response;
            if (response == null)
                throw;
        }
        using (StreamReader reader = new StreamReader(response.GetResponseStream()))
        {
            Status = (int)response.StatusCode;
            Location = response.Headers["Location"];
            Body = reader.ReadToEnd();
        }
        response.Close();
        return Body;
    }

    // Posts the page back with its hidden fields and the given name/value pairs, as a click does.
    public string PostBack(string path, params string[] fields)
    {
        StringBuilder form = new StringBuilder();
        // Matches only hidden inputs written with type, name, id and value in that order and in
        // double quotes; any other hidden input is not sent back.
        foreach (Match hidden in Regex.Matches(Get(path), "type=\"hidden\" name=\"([^\"]*)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
            form.Append(Uri.EscapeDataString(hidden.Groups[1].Value) + "=" + Uri.EscapeDataString(hidden.Groups[2].Value) + "&");
        // fields alternates names and values, so an odd count makes fields[i + 1] throw
        // IndexOutOfRangeException.
        for (int i = 0; i < fields.Length; i += 2)
            form.Append(Uri.EscapeDataString(fields[i]) + "=" + Uri.EscapeDataString(fields[i + 1]) + "&");
        return Send(path, form.ToString(), null, null);
    }

    public void SignIn(string userName, string password)
    {
        PostBack("SignIn.aspx", "Login1$UserName", userName, "Login1$Password", password, "Login1$LoginButton", "Log In");
    }

    public string Post(string position, string text)
    {
        return PostBack("Default.aspx", "textPosition", position, "TextBoxInput", text, "ButtonUpdate", "Update");
    }

    // Runs SQL with the values as @p0, @p1 … on the site's database (DB) and answers the first value.
    public static object Query(string sql, params object[] values)
    {
        // DB must name the site's SQLite file; each call opens its own connection and closes it on
        // return.
        using (SqliteConnection connection = new SqliteConnection("Data Source=" + Environment.GetEnvironmentVariable("DB")))
        {
            connection.Open();
            SqliteCommand command = connection.CreateCommand();
            command.CommandText = sql;
            for (int i = 0; i < values.Length; i++)
                command.Parameters.AddWithValue("@p" + i, values[i]);
            return command.ExecuteScalar();
        }
    }

    public static string Unique(string prefix)
    {
        // Adds eight hex digits of a new GUID, so names from different runs against one database
        // don't match each other's rows.
        return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
    }
}
