// The controls of Controls/RepliesControl.ascx and Controls/RepliesMVPControl.ascx, declared here
// since their classes live in App_Code (their .ascx files inherit them, with no CodeFile).
public partial class Controls_RepliesControl
{
    protected global::System.Web.UI.WebControls.GridView GridView1;
}

public partial class Controls_RepliesMVPControl
{
    protected global::System.Web.UI.WebControls.Label Label1;

    protected global::System.Web.UI.WebControls.GridView GridView1;
}
