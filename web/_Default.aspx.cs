/*
 * Main page for a signed-in user. On first load it sends anyone without a stored user name to
 * SignIn.aspx and binds the friends timeline to GridView1. It also copies the user's ID and image
 * URL into the page's TwitterUser and builds a feed link whose token encrypts the user name and
 * password. Posting a message requires a map position and text. The position is saved as a Link
 * row, whose ID goes into a link appended to the posted message; the same text and position are
 * then saved as a LastPosition row before the grid is refreshed.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml.Linq;
using System.Linq;
using GeoRSSLibrary;

public partial class _Default : System.Web.UI.Page
{
    /// <summary>
    /// Filled only on the first, non-postback load; it stays null on postbacks.
    /// </summary>
    protected string _sLinkToGeoRSS;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            TwitterUser oUser = new TwitterUser(Page);
            // Response.Redirect(string) ends the response with an exception, so nothing below runs
            // for an anonymous visitor.
            if (oUser.UserName == null)
                Response.Redirect("SignIn.aspx");

            GetTimeline();
            // GetUser sets Image and ID, which ButtonUpdate_Click later copies into LastPosition.
            GetUser(); 
            // The token plaintext is the name, one space, then the password, e.g. "user1 pass1".
            System.Text.StringBuilder oSBuilder = new System.Text.StringBuilder();
            oSBuilder.Append(oUser.UserName);
            oSBuilder.Append(" ");
            oSBuilder.Append(oUser.Password);
            _sLinkToGeoRSS = "http://geoposts.example/georss.aspx?token=" + EncryptUtils.Encrypt(oSBuilder.ToString());
        }
    }
    private void GetUser()
    {
        TwitterUser oUser = new TwitterUser(Page);
        Twitter oTwitter = new Twitter(); 
        //Get rss
        string sXml = oTwitter.Show(oUser.UserName, oUser.Password, oUser.UserName, Twitter.OutputFormatType.Rss);

        XDocument oXMLDoc = XDocument.Parse(sXml);

        // The query runs lazily in the loop below, so a user element lacking id or
        // profile_image_url throws there. With several user elements the last one wins; with none,
        // Image and ID keep their earlier values.
        var users = from t in oXMLDoc.Descendants("user")
                       select new
                       {
                           ID = t.Element("id").Value,
                           UserImage = t.Element("profile_image_url").Value,  
                       };

        foreach (var t in users)
        {
            oUser.Image = t.UserImage;
            oUser.ID = t.ID;
        }
    }
    private void GetTimeline()
    {
        TwitterUser oUser = new TwitterUser(Page);
        Twitter oTwitter = new Twitter();
        //Get rss
        string sXml = oTwitter.GetFriendsTimeline(oUser.UserName, oUser.Password, Twitter.OutputFormatType.Rss);

        XDocument oXMLDoc = XDocument.Parse(sXml);

        // Each status needs text, user/name and user/profile_image_url, or evaluating it in the
        // loop throws.
        var tweets = from t in oXMLDoc.Descendants("status")
                      select new
                      {
                          Text = t.Element("text").Value,
                          Name = t.Element("user").Element("name").Value,
                          UserImage = t.Element("user").Element("profile_image_url").Value,

                      };

        DataTable oTable = new DataTable("status");

        // Columns added by name alone are string columns.
        oTable.Columns.Add("text");
        oTable.Columns.Add("name");
        oTable.Columns.Add("userimage");

        DataRow oRow;
        foreach (var t in tweets)
        {
            oRow = oTable.NewRow();
            oRow["userimage"] = t.UserImage;
            oRow["name"] = t.Name;
            oRow["text"] = t.Text;
            oTable.Rows.Add(oRow); 
        }

        GridView1.DataSource = oTable;
        GridView1.DataBind();
    }
    protected void ButtonUpdate_Click(object sender, EventArgs e)
    {
        if (textPosition.Text.Length == 0)
        { 
            LabelError.Text = "Click the map to add your location"; return;
        }
        if (TextBoxInput.Text.Length == 0)
        {
            LabelError.Text = "Add a message to display"; return;
        }

        LabelError.Text = "";  

        TwitterUser oUser = new TwitterUser(Page);
        Twitter oTwitter = new Twitter();

        string sBase = " \"" + System.Configuration.ConfigurationManager.AppSettings["Host"].ToString() + "/l.aspx?g=";

        // For "(51.5, -0.12)" the parentheses and spaces are stripped, and the split yields "51.5"
        // and "-0.12", latitude then longitude. Input without a comma makes saPositions[1] throw.
        string[] saPositions = textPosition.Text.Replace("(", "").Replace(")", "").Replace(" ", "").Split(',');

        DataClassesDataContext oDC = new DataClassesDataContext(System.Configuration.ConfigurationManager.ConnectionStrings["GeoTwitterDataConnectionString"].ConnectionString);
        Link oLink = new Link();
        oLink.lat = saPositions[0];
        oLink.lon = saPositions[1];
        oLink.timestamp = DateTime.Now;
        oDC.Links.InsertOnSubmit(oLink);
        // Submitted before oLink.ID is read, so a value assigned by the database is present.
        oDC.SubmitChanges(); 
         
        // With Host "H" and ID 42, sBase becomes a space, a double quote, then H/l.aspx?g=42.
        sBase = sBase + oLink.ID; 
       
        oTwitter.Update(oUser.UserName, oUser.Password, TextBoxInput.Text + sBase, Twitter.OutputFormatType.Rss); 

        LastPosition oLastPosition = new LastPosition();
        oLastPosition.lat = saPositions[0];
        oLastPosition.lon = saPositions[1];
        oLastPosition.Text = TextBoxInput.Text + sBase;
        oLastPosition.timestamp = DateTime.Now;
        oLastPosition.UserName = oUser.UserName;
        oLastPosition.UserImage = oUser.Image;
        oLastPosition.UserID = oUser.ID;

        oDC.LastPositions.InsertOnSubmit(oLastPosition);
        // Runs after the post is sent, so a failure here leaves the Link row and the post in
        // place.
        oDC.SubmitChanges();

        GetTimeline();
    }
}
