/*
 * Shows the signed-in user's friends timeline in a grid and posts status updates that link to a
 * saved map position. On first load it reads credentials through TwitterUser, sends users without
 * a name to SignIn.aspx, then fetches the timeline and the user's details. The update handler
 * checks both inputs, saves the position as a Link row, and adds that row's ID to the posted
 * message.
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
using System.Data.Linq;
using System.Xml.Linq;
using System.Linq;

public partial class _Default : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Loading only on the first request keeps postbacks, such as the update button, from
        // fetching the timeline again.
        if (!Page.IsPostBack)
        {
            TwitterUser user = new TwitterUser(Page);
            // A null name means no sign-in has stored credentials; Response.Redirect ends the
            // request by default, so the fetches below don't run.
            if (user.UserName == null)
            {
                Response.Redirect("SignIn.aspx");
            }
            GetTimeline();
            GetUser();
        }
    }

    private void GetUser()
    {
        TwitterUser user = new TwitterUser(Page);
        Twitter twitter = new Twitter();
        string showOutput = twitter.Show(user.UserName, user.Password, user.UserName, Twitter.OutputFormatType.XML);

        XDocument xmlUserData = XDocument.Parse(showOutput);

    }

    private void GetTimeline()
    {
        TwitterUser user = new TwitterUser(Page);

        Twitter twitter = new Twitter();
        string returnXml = twitter.GetFriendsTimeline(user.UserName, user.Password, Twitter.OutputFormatType.XML);
        XDocument doc = XDocument.Parse(returnXml);
        // Each status element yields its text and the poster's name and profile image URL; a
        // status missing any of these elements throws when Value is read.
        var items = from stat in doc.Descendants("status")

                    select new
                    {
                       
                        Text = stat.Element("text").Value,
                        Name = stat.Element("user").Element("name").Value,
                        UserImage = stat.Element("user").Element("profile_image_url").Value,
                    };
        
        
        // The column names here are the keys the loop below fills from each anonymous item.
        DataTable table = new DataTable("status");
        table.Columns.Add("text");
        table.Columns.Add("name");
        table.Columns.Add("userimage");
        
        DataRow newRow;
        foreach (var ob in items)
        {
            newRow = table.NewRow();
            newRow["userimage"] = ob.UserImage;
            newRow["name"] = ob.Name;
            newRow["text"] = ob.Text;
            table.Rows.Add(newRow);
            
        }
        
       
        GridView1.DataSource = table;
        GridView1.DataBind();
        
    }
    protected void ButtonUpdate_Click(object sender, EventArgs e)
    {
        if (textPosition.Text.Length == 0)
        {
            LabelError.Text = "Click the map to add your location";
            return;
        }
        if (TextBoxInput.Text.Length == 0)
        {
            LabelError.Text = "Add a message to display";
            return;
        }
        LabelError.Text = "";
        TwitterUser user = new TwitterUser(Page);
        Twitter twitter = new Twitter();
        // The tail starts with a space and a double quote, then the Host setting and /l.aspx?g=;
        // the saved link's ID is appended once the row is submitted.
        string absolutePath = " \"" +
           System.Configuration.ConfigurationManager.AppSettings["Host"].ToString() +"/l.aspx?g=" ;
        // A position such as "(51.5, -0.1)" loses its parentheses and spaces and splits into
        // "51.5" and "-0.1", latitude first.
        string[] pos = textPosition.Text.Replace("(", "").Replace(")", "").Replace(" ", "").Split(',');

        DataClassesDataContext data = new DataClassesDataContext();
        Link link = new Link();
        link.lat = pos[0];
        link.lon = pos[1];
        data.Links.InsertOnSubmit(link);

        data.SubmitChanges();
        
        // The ID is read only after SubmitChanges, so the message carries the ID of the row that
        // was saved.
        absolutePath += link.ID;
        twitter.Update(user.UserName, user.Password, TextBoxInput.Text+absolutePath, Twitter.OutputFormatType.XML);
    }
}
