using System;
using System.Configuration;
using System.Linq;
using System.Threading;
using System.Web;
using System.Web.Caching;
using System.Xml.Linq;

/// <summary>
/// Stores the replies of the public timeline in the Replies table, on a background thread.
/// </summary>
public class MVPLoader
{
    public void Run(HttpContext context)
    {
        Cache cache = context.Cache;
        Thread thread = new Thread(delegate() { Load(cache); });
        thread.IsBackground = true;
        thread.Start();
    }

    private void Load(Cache cache)
    {
        try
        {
            Twitter twitter = new Twitter();
            XDocument timeline = XDocument.Parse(twitter.GetPublicTimeline(Twitter.OutputFormatType.XML));
            DataClassesDataContext db = new DataClassesDataContext(ConfigurationManager.ConnectionStrings["GeoTwitterDataConnectionString"].ConnectionString);
            foreach (XElement status in timeline.Descendants("status"))
            {
                int id = int.Parse(status.Element("id").Value);
                string text = status.Element("text").Value;
                int start = text.IndexOf('@');
                if (start < 0 || db.Replies.Any(r => r.ID == id))
                    continue;

                // The name replied to, as RepliesControl takes it: from the first '@' to the next space.
                int end = text.IndexOf(' ', start);
                if (end < 0)
                    end = text.Length;
                Reply reply = new Reply();
                reply.ID = id;
                reply.UserName = text.Substring(start, end - start);
                db.Replies.InsertOnSubmit(reply);
            }
            db.SubmitChanges();
            cache["RepliesSuccess"] = DateTime.Now;
        }
        catch
        {
            // A failed load (a locked database, say) leaves "Last Success" as it was.
        }
    }
}
