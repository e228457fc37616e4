/*
 * Exposes a page's session entries as string properties, so separate instances built for the same
 * session share the same values.
 */
using System;
using System.Web.SessionState;
using System.Web.UI;

/// <summary>
/// The signed-in Twitter account, kept in the page's session.
/// </summary>
public class TwitterUser
{
    private HttpSessionState _session;

    public TwitterUser(Page page)
    {
        _session = page.Session;
    }

    public string UserName
    {
        // Returns null when the key was never set, and the cast throws if another non-string value
        // was stored under this key.
        get { return (string)_session["UserName"]; }
        set { _session["UserName"] = value; }
    }

    public string Password
    {
        get { return (string)_session["Password"]; }
        set { _session["Password"] = value; }
    }

    public string Image
    {
        get { return (string)_session["Image"]; }
        set { _session["Image"] = value; }
    }

    public string ID
    {
        get { return (string)_session["ID"]; }
        set { _session["ID"] = value; }
    }
}
