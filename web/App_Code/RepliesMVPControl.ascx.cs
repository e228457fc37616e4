/*
 * Shows a grid of reply counts per user name, read from the database and sorted from most to
 * least, plus a label with cached timestamps. A request whose user agent is exactly "GeoTwitter"
 * records the current time in the cache instead of showing it. Every request also starts the MVP
 * loader before querying.
 */
using System;
using System.Data;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Controls_RepliesMVPControl : System.Web.UI.UserControl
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


    protected void Page_Load(object sender, EventArgs e)
    {
        // The timestamp is set only here, so other visitors see when the GeoTwitter client last
        // requested the page.
        if (Request.UserAgent == "GeoTwitter")
        {
            Cache["UserAgentGeo"] = DateTime.Now;
        }
        else if (Cache["UserAgentGeo"] != null)
        {
            Label1.Text = "Last update: " + Cache["UserAgentGeo"].ToString();
        }
        if (Cache["RepliesSuccess"] != null)
        {
            Label1.Text += " Last Success: " + Cache["RepliesSuccess"].ToString();
        }

        // Fire the background loader.
        MVPLoader loader = new MVPLoader();
        loader.Run(HttpContext.Current);




        DataClassesDataContext db = new DataClassesDataContext(ConfigurationManager.ConnectionStrings["GeoTwitterDataConnectionString"].ConnectionString);
        DataTable dt = new DataTable("status");
        dt.Columns.Add("Name");
        dt.Columns.Add("Count", typeof(int));



        // Groups every reply by user name; each group's Key is the name, and its Count is the
        // number of replies.
        var results = from r in db.Replies
                      group r by r.UserName into g
                      select g;



        foreach (var s in results)
        {
            DataRow dr = dt.NewRow();
            // DataTable column lookup ignores case here, so "name" and "count" address the Name
            // and Count columns.
            dr["name"] = s.Key;
            dr["count"] = s.Count();
            dt.Rows.Add(dr);
        }

        DataView dv = dt.DefaultView;
        dv.Sort = "Count DESC";

        // set the datasource bind, display
        dt = dv.ToTable();

        GridView1.DataSource = dt;
        GridView1.DataBind();

    }
}
