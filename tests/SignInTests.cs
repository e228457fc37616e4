/*
 * Signs in with the right password and with a wrong one against the running site, and checks the
 * redirect, the failure text and the row added to SignTable.
 */
using NUnit.Framework;

[TestFixture]
public class SignInTests
{
    [Test]
    public void RightPasswordGoesHomeAndLogsTheSignIn()
    {
        // Counted before and after, since earlier runs leave rows for alice.
        long before = (long)Browser.Query("SELECT count(*) FROM SignTable WHERE username = @p0", "alice");
        Browser browser = new Browser();
        browser.SignIn("alice", "wonderland");
        Assert.AreEqual(302, browser.Status);
        StringAssert.EndsWith("/Default.aspx", browser.Location);
        Assert.AreEqual(before + 1, Browser.Query("SELECT count(*) FROM SignTable WHERE username = @p0", "alice"));
    }

    [Test]
    public void WrongPasswordStaysWithTheFailureText()
    {
        Browser browser = new Browser();
        browser.SignIn("alice", "builder");
        Assert.AreEqual(200, browser.Status);
        StringAssert.Contains("Your login attempt was not successful", browser.Body);
        browser.Get("Default.aspx");
        StringAssert.EndsWith("/SignIn.aspx", browser.Location);
    }
}
