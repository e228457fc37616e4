/*
 * Checks a name and password by asking the Twitter class for that user's own details, then stores
 * them through TwitterUser, logs the sign-in and redirects to Default.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.Linq;

public partial class SignIn : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }
    protected void Login1_Authenticate(object sender, AuthenticateEventArgs e)
    {
        Twitter twitter = new Twitter();
        try
        {
            // The returned text isn't examined; only an exception counts as a failed sign-in, and
            // it leaves the user on this page.
            string showOutput = twitter.Show(Login1.UserName, Login1.Password, Login1.UserName, Twitter.OutputFormatType.XML);
            TwitterUser user = new TwitterUser(Page);
            user.UserName = Login1.UserName;
            user.Password = Login1.Password;
            // A logging failure is swallowed so that it doesn't stop the redirect.
            try
            {
                LogLogin(Login1.UserName);
            }
            catch { }
            Response.Redirect("Default.aspx");
        }
        catch 
        {
        }
    }

    private void LogLogin(string username)
    {
        LoginTableDataContext ldc = new LoginTableDataContext();
        SignTable lt = new SignTable();
        lt.Username = username;
        // The timestamp is the server's local time.
        lt.timestamp = DateTime.Now;
        ldc.SignTables.InsertOnSubmit(lt);
        ldc.SubmitChanges();
    }
}
