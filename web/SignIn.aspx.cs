/*
 * Handles the login control's authenticate event. The entered credentials are checked by fetching
 * the user's own feed, then stored through a TwitterUser bound to the page. The sign-in is logged
 * to the database and the browser is sent to Default.aspx. An exception from the feed fetch skips
 * the storing, logging and redirect.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls; 

public partial class SignIn : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        
    }
    protected void Login1_Authenticate(object sender, AuthenticateEventArgs e)
    {
        Twitter oTwitter = new Twitter();
        try
        {
            // The result is unused; only whether this call throws matters here.
            oTwitter.Show(Login1.UserName, Login1.Password, Login1.UserName, Twitter.OutputFormatType.Rss); 

            TwitterUser oUser = new TwitterUser(Page);
            oUser.UserName = Login1.UserName;
            oUser.Password = Login1.Password;

            // Logging errors are swallowed so a database problem cannot block the redirect.
            try
            {
                LogLogin(Login1.UserName);
            }
            catch
            {
            } 

            Response.Redirect("Default.aspx"); 

        }
        catch
        {
        }
    }
    /// <summary>
    /// Adds one SignTable row with the user name and the server's local time. ConnectionStrings
    /// returns null for an unknown name, so a missing entry throws here.
    /// </summary>
    private void LogLogin(string username)
    {
        LoginTableDataContext oDC = new LoginTableDataContext(System.Configuration.ConfigurationManager.ConnectionStrings["GeoTwitterDataConnectionString"].ConnectionString);
        SignTable oSign = new SignTable();
        oSign.username = username;
        oSign.timestamp = DateTime.Now;
        oDC.SignTables.InsertOnSubmit(oSign);
        oDC.SubmitChanges();
    }
}
