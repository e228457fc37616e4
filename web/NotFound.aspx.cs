/*
 * Redirects a first request for a missing page to that page's path and query, after every
 * "geoposts.example" in the address is replaced with "twitter.com".
 */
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
            // The missing address follows "404;". Only its path is kept, on this request's own host.
            Uri oMissing = new Uri(sRedirect.Substring(sRedirect.IndexOf(';') + 1));
            // If the address has no ';', IndexOf returns -1, so the whole address is parsed and
            // this page's own path is used.
            sRedirect = oMissing.Scheme + "://" + new Uri(sRedirect).Host + oMissing.PathAndQuery;
            Response.Redirect(sRedirect);
        }
    } 

}
