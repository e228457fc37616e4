/*
 * Checks the two reply controls on Replies.aspx, the User-Agent hook and the redirect for unknown
 * paths against a running site. Each page is split at the text RepliesMVPControl1: what comes
 * before it is read as the first control's counts, and what follows as the second's. Names come
 * from Browser.Unique, so rows left in the shared database don't disturb the counts.
 */
using System.Threading;
using NUnit.Framework;

[TestFixture]
public class RepliesTests
{
    [Test]
    public void FirstControlCountsTheFirstNameOfEachStatusMostFirst()
    {
        string most = Browser.Unique("@most"), less = Browser.Unique("@less");
        Browser browser = new Browser();
        browser.SignIn("bob", "builder");
        // Only the first name counts, so this post counts for less, and the next two count for
        // most, giving most 2 and less 1; a lower row comes later in the page.
        browser.Post("(1, 2)", "hi " + less + " and " + most);
        browser.Post("(1, 2)", most + " one");
        browser.Post("(1, 2)", most);
        string page = browser.Get("Replies.aspx");
        string counts = page.Substring(0, page.IndexOf("RepliesMVPControl1"));
        int mostAt = counts.IndexOf("<td>" + most + "</td><td>2</td>");
        Assert.Greater(mostAt, 0);
        Assert.Greater(counts.IndexOf("<td>" + less + "</td><td>1</td>"), mostAt);
    }

    [Test]
    public void SecondControlListsTheLoadersRepliesMostFirst()
    {
        string ten = Browser.Unique("@ten"), nine = Browser.Unique("@nine"), posted = Browser.Unique("@posted");
        // The ids start a million above the current largest, to stay clear of ids that the loader
        // writes.
        long id = (long)Browser.Query("SELECT ifnull(max(ID), 0) + 1000000 FROM Reply");
        for (int i = 0; i < 19; i++)
            Browser.Query("INSERT INTO Reply (ID, UserName) VALUES (@p0, @p1)", id + i, i < 10 ? ten : nine);
        Browser browser = new Browser();
        browser.SignIn("alice", "wonderland");
        browser.Post("(1, 2)", posted + " hi");
        string stored = "";
        // Replies are stored by a background load, so the page is polled up to 50 times at 100 ms,
        // about five seconds, until the posted name shows with count 1.
        for (int i = 0; i < 50 && !stored.Contains("<td>" + posted + "</td><td>1</td>"); i++)
        {
            Thread.Sleep(100);
            stored = browser.Get("Replies.aspx").Substring(browser.Body.IndexOf("RepliesMVPControl1"));
        }
        StringAssert.Contains("<td>" + posted + "</td><td>1</td>", stored);
        StringAssert.Contains("Last Success: ", stored);
        int tenAt = stored.IndexOf("<td>" + ten + "</td><td>10</td>");
        Assert.Greater(tenAt, 0);
        Assert.Greater(stored.IndexOf("<td>" + nine + "</td><td>9</td>"), tenAt);
    }

    [Test]
    public void GeoTwitterAgentRecordsTheTimeShownToOthers()
    {
        new Browser().Send("Replies.aspx", null, null, "GeoTwitter");
        StringAssert.Contains("Last update: ", new Browser().Get("Replies.aspx"));
    }

    [Test]
    public void AboutAnswers()
    {
        Browser browser = new Browser();
        browser.Get("About.aspx");
        Assert.AreEqual(200, browser.Status);
    }

    [Test]
    public void UnknownPathIsSentOnToTwitter()
    {
        Browser browser = new Browser();
        browser.Send("someone", null, "geoposts.example", null);
        // The query string must be carried over into the redirect unchanged.
        Assert.AreEqual(302, browser.Status);
        Assert.AreEqual("http://twitter.com/someone", browser.Location);
        browser.Send("someone?from=http://news.example/", null, "geoposts.example", null);
        Assert.AreEqual("http://twitter.com/someone?from=http://news.example/", browser.Location);
    }
}
