// Stand-in for the Twitter service and its client library, which can't be had here. Accounts are
// read from accounts.txt, which the build puts beside this DLL in Bin: one screen name and
// password a line, the line number being the account's id. Statuses are those posted with Update
// since the site started, held in memory. Answers are Twitter's XML, or its JSON when JSON is asked;
// RSS is not served, so XML stands for it.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Net;
using System.Web.Script.Serialization;
using System.Xml.Linq;

public class Twitter
{
    public enum OutputFormatType
    {
        JSON,
        XML,
        Rss
    }

    private static List<XElement> _statuses = new List<XElement>();

    public string Show(string userName, string password, string IDorScreenName, OutputFormatType format)
    {
        CheckAccount(userName, password);
        XElement user = ReadUsers().FirstOrDefault(u => u.Element("id").Value == IDorScreenName || u.Element("screen_name").Value == IDorScreenName);
        if (user == null)
            throw Refuse(HttpStatusCode.NotFound);
        return Format(user, format);
    }

    public string GetFriendsTimeline(string userName, string password, OutputFormatType format)
    {
        CheckAccount(userName, password);
        return GetPublicTimeline(format);
    }

    public string GetPublicTimeline(OutputFormatType format)
    {
        lock (_statuses)
        {
            return Format(new XElement("statuses", new XAttribute("type", "array"), _statuses.Select(s => new XElement(s))), format);
        }
    }

    public string Update(string userName, string password, string status, OutputFormatType format)
    {
        XElement user = CheckAccount(userName, password);
        lock (_statuses)
        {
            XElement element = new XElement("status",
                new XElement("created_at", DateTime.UtcNow.ToString("ddd MMM dd HH:mm:ss +0000 yyyy", CultureInfo.InvariantCulture)),
                new XElement("id", _statuses.Count + 1),
                new XElement("text", status),
                user);
            _statuses.Insert(0, element);
            return Format(element, format);
        }
    }

    private XElement CheckAccount(string userName, string password)
    {
        string[] lines = File.ReadAllLines(AccountsFile());
        for (int i = 0; i < lines.Length; i++)
        {
            if (lines[i] == userName + " " + password)
                return ReadUsers().ElementAt(i);
        }
        throw Refuse(HttpStatusCode.Unauthorized);
    }

    private IEnumerable<XElement> ReadUsers()
    {
        return File.ReadAllLines(AccountsFile()).Select((line, i) => new XElement("user",
            new XElement("id", i + 1),
            new XElement("name", line.Split(' ')[0]),
            new XElement("screen_name", line.Split(' ')[0]),
            new XElement("profile_image_url", "")));
    }

    private static string Format(XElement element, OutputFormatType format)
    {
        if (format != OutputFormatType.JSON)
            return element.ToString();
        return new JavaScriptSerializer().Serialize(ToObject(element));
    }

    private static object ToObject(XElement element)
    {
        if (element.Attribute("type") != null)
            return element.Elements().Select(e => ToObject(e)).ToArray();
        if (!element.HasElements)
            return element.Value;
        return element.Elements().ToDictionary(e => e.Name.LocalName, e => ToObject(e));
    }

    private static string AccountsFile()
    {
        return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Path.Combine("Bin", "accounts.txt"));
    }

    private static WebException Refuse(HttpStatusCode code)
    {
        return new WebException("The remote server returned an error: (" + (int)code + ") " + code + ".", WebExceptionStatus.ProtocolError);
    }
}
