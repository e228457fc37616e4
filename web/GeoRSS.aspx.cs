/*
 * Serves a Twitter user's friends timeline as GeoRSS XML in place of page markup. Page_Load takes
 * the credentials from TwitterUser or from an encrypted token in the query. GetTimeLineGeoRSS then
 * turns each timeline status into a point record, and GetCoordinates places each one through a
 * Link row named in the status text.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Xml.Linq;
using GeoRSSLibrary;

public partial class GeoRSS : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.Page.IsPostBack)
        {
            TwitterUser user = new TwitterUser(this.Page);

            // A known user without a token is redirected to this same page with the encrypted
            // "name password" pair, so the feed URL itself carries the credentials; Redirect ends
            // the request here.
            if (user.UserName != null && Request.Params["token"] == null)
            {
                string token = EncryptUtils.Encrypt(user.UserName + " " + user.Password);
                Response.Redirect("GeoRss.aspx?token=" + token);
            }

            if (user.UserName == null && Request.Params["token"] != null)
            {
                // URL decoding turns '+' in the query into spaces, so they are put back before
                // decrypting.
                string credentials = EncryptUtils.Decrypt(Request.Params["token"].Replace(" ", "+"));
                string[] parts = credentials.Split(new char[] { ' ' });
                user.UserName = parts[0];
                user.Password = parts[1];
            }

            if (user.UserName == null && Request.Params["token"] == null)
            {
                Response.Redirect("SignIn.aspx");
            }

            string geoRss = GetTimeLineGeoRSS();
            Response.CacheControl = "No-cache";
            Response.ContentType = "text/xml";
            Response.Cache.SetCacheability(HttpCacheability.NoCache);
            Response.Write(geoRss);
            // End stops the page here, so no page markup follows the XML.
            Response.Flush();
            Response.End();
        }
    }

    private string GetTimeLineGeoRSS()
    {
        TwitterUser user = new TwitterUser(this.Page);
        Twitter twitter = new Twitter();
        string timeline = twitter.GetFriendsTimeline(user.UserName, user.Password, Twitter.OutputFormatType.XML);

        XDocument document = XDocument.Parse(timeline);
        var statuses = document.Descendants("status").Select(stat => new
        {
            ID = stat.Element("id").Value,
            Text = stat.Element("text").Value,
            Name = stat.Element("user").Element("name").Value,
            UserImage = stat.Element("user").Element("profile_image_url").Value,
            Description = stat.Element("text").Value,
            CreatedAt = stat.Element("created_at").Value
        });

        GeoRSSFeedTwitter feed = new GeoRSSFeedTwitter();
        // Record times are synthetic: they start at now and step 10 seconds per status, so the
        // third status gets now plus 20 seconds.
        DateTime recordedTime = DateTime.Now;
        foreach (var status in statuses)
        {
            GeoRSSRecord record = new GeoRSSRecord();
            record.Type = "point";
            record.ID = status.ID;
            record.Image = status.UserImage;
            record.Title = status.Name;
            record.RecordedTime = recordedTime;
            record.Description = status.Description;
            record.Coordinates = GetCoordinates(status.Description);
            feed.Add(record);
            recordedTime = recordedTime.AddSeconds(10);
        }
        return feed.ToXML();
    }

    private double[] GetCoordinates(string sDes)
    {
        double[] coordinates = new double[2];
        coordinates[0] = 0;
        coordinates[1] = 0;

        // Only text holding the Host setting followed by /l.aspx?g= gets a location; all other
        // text stays at 0, 0. For "host/l.aspx?g=42", the rest "42" is parsed as the Link ID, so
        // the text after the marker must be only the number.
        if (sDes.IndexOf(ConfigurationManager.AppSettings["Host"].ToString() + "/l.aspx?g=") > -1)
        {
            string sCoor = sDes.Substring(sDes.IndexOf(ConfigurationManager.AppSettings["Host"].ToString() + "/l.aspx?g=") + (ConfigurationManager.AppSettings["Host"].ToString() + "/l.aspx?g=").Length);
            DataClassesDataContext db = new DataClassesDataContext(ConfigurationManager.ConnectionStrings["GeoTwitterDataConnectionString"].ConnectionString);
            Link link = db.Links.Single(p => p.ID == int.Parse(sCoor));
            coordinates[0] = Convert.ToDouble(link.lat);
            coordinates[1] = Convert.ToDouble(link.lon);
        }
        return coordinates;
    }
}
