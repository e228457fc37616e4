/*
 * Counts @-mentions in the public timeline across page loads and shows the 30 most mentioned names
 * in a grid. The running tally lives in the cache under "Report", and the first status ID of the
 * last load lives under "LastID". Each load therefore adds only statuses newer than those already
 * counted. Both cache entries are read before the loop and written after it.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml.Linq;

public partial class Controls_RepliesControl : System.Web.UI.UserControl
{
    protected global::System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    protected global::System.Web.HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }

    /// <summary>
    /// Points at the cached tally shared across requests rather than a per-load copy, so every
    /// change to it is made under a lock on the dictionary itself.
    /// </summary>
    System.Collections.Generic.Dictionary<string, int> count;

    protected void Page_Load(object sender, EventArgs e)
    {

        // if the cache is empty fire up the count....  
        if (Cache["Report"] == null)
        {
            count = new System.Collections.Generic.Dictionary<string, int>();
        }
        else
        {
            count = (System.Collections.Generic.Dictionary<string, int>)Cache["Report"];
        }

        Twitter twitter = new Twitter();
        string statuses = twitter.GetPublicTimeline(Twitter.OutputFormatType.XML);

        // parse the timeline...
        XDocument timeline = XDocument.Parse(statuses);
        var data = from status in timeline.Descendants("status")
                   select new { Text = status.Element("text").Value, ID = status.Element("id").Value };

        // Holds the first status ID of this load and is saved as the new "LastID" at the end; it
        // stays 0 if the timeline has no statuses.
        double lastId = 0;
        // now loop everything
        foreach (var item in data)
        {
            // get the first id in the bunch
            if (lastId == 0)
                lastId = Convert.ToDouble(item.ID);

            // out of here if the tweet has already been counted
            if (Cache["LastID"] != null)
            {
                double lastCountedId = Convert.ToDouble(Cache["LastID"].ToString());
                // Stops at the first status whose ID is not above the saved one, so only the
                // statuses before it in the timeline are counted.
                if (Convert.ToDouble(item.ID) <= lastCountedId)
                    break;
            }


            if (item.Text.IndexOf('@') > -1)
            {
                // extract, save-add the count
                try
                {
                    int start = item.Text.IndexOf('@');
                    int end = item.Text.IndexOf(' ', start);
                    if (end < 0)
                        end = item.Text.Length;
                    // Takes the text from the first '@' up to the next space or the end of the
                    // text, keeping the '@': "hi @bob there" gives start 3, end 7 and "@bob".
                    string username = item.Text.Substring(start, end - start);

                    // The cached dictionary is shared by concurrent loads.
                    lock (count)
                    {
                        try
                        {
                            // A name not yet in the tally throws on lookup, and the catch then
                            // adds it with a count of 1.
                            int val = count[username];
                            count[username] = val + 1;
                        }
                        catch
                        {
                            count.Add(username, 1);
                        }
                    }
                }
                catch { }
            }
        }

        Cache["Report"] = count;

        // The query is lazy and only runs when DataBind enumerates the shared dictionary, which is
        // why binding happens under the lock.
        var mostReplied = (from item in count
                    orderby item.Value descending
                    select item).Take(30);

        Cache["LastID"] = lastId;

        lock (count)
        {
            GridView1.DataSource = mostReplied;
            GridView1.DataBind();
        }

    }
}
