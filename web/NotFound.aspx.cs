using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class NotFound : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            string sRedirect = Request.Url.ToString().Replace("geoposts.example", "twitter.com");
            sRedirect = sRedirect.Substring(sRedirect.LastIndexOf("http://"));
            Response.Redirect(sRedirect);
        }
    } 

}
