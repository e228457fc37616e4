/*
 * Signs in through Browser, posts to Default.aspx, and checks what the home, admin and feed pages
 * show and what lands in the Link and LastPosition tables. Tests read the shared database with
 * Browser.Query and take the highest Link ID as the row made by their own post.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using NUnit.Framework;

[TestFixture]
public class TimelineTests
{
    [Test]
    public void HomePageListsTheTimelineAndAFeedLinkForTheAccount()
    {
        Browser browser = new Browser();
        browser.Get("Default.aspx");
        StringAssert.EndsWith("/SignIn.aspx", browser.Location);
        browser.SignIn("bob", "builder");
        string text = Browser.Unique("home ");
        browser.Post("(1, 2)", text);
        string page = browser.Get("Default.aspx");
        // A shown post is its text, a space, an HTML-escaped quote and the short link l.aspx?g=
        // followed by the Link ID.
        StringAssert.Contains("<td>" + text + " &quot;" + Browser.Site + "/l.aspx?g=", page);
        // The feed link is opened with a new Browser that has no cookies, so the token alone must
        // be enough to give the feed.
        string token = Regex.Match(page, "http://geoposts.example/georss.aspx\\?token=([^\"]*)").Groups[1].Value;
        StringAssert.Contains(text, new Browser().Get("georss.aspx?token=" + token));
    }

    [Test]
    public void AdminListsLinksAndSignInsOldestFirst()
    {
        string early = Browser.Unique("early");
        // Dated far earlier than any sign-in the tests make, so with oldest-first order it must
        // lead GridView2.
        Browser.Query("INSERT INTO SignTable (username, timestamp) VALUES (@p0, @p1)", early, new DateTime(2000, 1, 1));
        Browser browser = new Browser();
        browser.SignIn("bob", "builder");
        browser.Post("(3, 4)", Browser.Unique("admin "));
        string page = browser.Get("Admin.aspx");
        StringAssert.Contains("<td>" + Browser.Query("SELECT max(ID) FROM Link") + "</td><td>3</td><td>4</td>", page);
        // Takes the second cell of the first row whose first cell is a number, which here is the
        // ID followed by the username.
        Assert.AreEqual(early, Regex.Match(page.Substring(page.IndexOf("GridView2")), "<td>\\d+</td><td>([^<]*)</td>").Groups[1].Value);
    }

    [Test]
    public void EmptyPositionOrTextIsRefusedAndNothingPosted()
    {
        Browser browser = new Browser();
        browser.SignIn("bob", "builder");
        object links = Browser.Query("SELECT count(*) FROM Link");
        // An empty position and an empty text are each refused with their own message, and the
        // Link count must not change.
        StringAssert.Contains("Click the map to add your location", browser.Post("", "no position"));
        StringAssert.Contains("Add a message to display", browser.Post("(1, 2)", ""));
        Assert.AreEqual(links, Browser.Query("SELECT count(*) FROM Link"));
        StringAssert.DoesNotContain("no position", browser.Get("Default.aspx"));
    }

    [Test]
    public void PostingStoresTheLinkAndLastPosition()
    {
        Browser browser = new Browser();
        browser.SignIn("alice", "wonderland");
        string text = Browser.Unique("posted ");
        string page = browser.Post("(12.5, -45.25)", text);
        object id = Browser.Query("SELECT max(ID) FROM Link");
        // lat and lon are kept as the strings taken from "(12.5, -45.25)", and SQLite joins them
        // with a space.
        Assert.AreEqual("12.5 -45.25", Browser.Query("SELECT lat || ' ' || lon FROM Link WHERE ID = @p0", id));
        StringAssert.Contains("<td>" + text + " &quot;" + Browser.Site + "/l.aspx?g=" + id + "</td><td>alice</td>", page);
        Assert.AreEqual("alice 12.5", Browser.Query("SELECT UserName || ' ' || lat FROM LastPosition WHERE Text = @p0", text + " \"" + Browser.Site + "/l.aspx?g=" + id));
    }

    [Test]
    public void FeedGivesEachUpdateThePointOfItsLink()
    {
        Browser browser = new Browser();
        browser.SignIn("alice", "wonderland");
        string text = Browser.Unique("feed ");
        browser.Post("(12.5, -45.25)", text);
        browser.Get("GeoRSS.aspx");
        // A signed-in user is sent on to a URL with a token, and the same page without a sign-in
        // goes to SignIn.aspx, as checked below.
        StringAssert.StartsWith("/GeoRss.aspx?token=", browser.Location);
        Browser reader = new Browser();
        XDocument feed = XDocument.Parse(reader.Get(browser.Location));
        XElement item = feed.Descendants("item").Single(i => i.Element("description").Value.StartsWith(text));
        // The point holds latitude then longitude, separated by a space, in the GeoRSS namespace.
        Assert.AreEqual("12.5 -45.25", item.Element(XName.Get("point", "http://www.georss.org/georss")).Value);
        reader = new Browser();
        reader.Get("GeoRSS.aspx");
        StringAssert.EndsWith("/SignIn.aspx", reader.Location);
    }
}
