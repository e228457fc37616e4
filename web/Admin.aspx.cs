/*
 * On first load only, binds every Link row to GridView1 and the sign-in table to GridView2, both
 * read through the same configured connection string.
 */
using System;
using System.Configuration;
using System.Linq;

public partial class Admin : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.Page.IsPostBack)
        {
            DataClassesDataContext db = new DataClassesDataContext(ConfigurationManager.ConnectionStrings["GeoTwitterDataConnectionString"].ConnectionString);
            var links = db.Links;
            GridView1.DataSource = links;
            GridView1.DataBind();

            LoginTableDataContext loginDb = new LoginTableDataContext(ConfigurationManager.ConnectionStrings["GeoTwitterDataConnectionString"].ConnectionString);
            // Sorted by timestamp ascending, so the newest sign-ins end the grid.
            var signIns = loginDb.SignTables.OrderBy(item => item.timestamp);
            GridView2.DataSource = signIns;
            GridView2.DataBind();
        }
    }
}
