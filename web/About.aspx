<%@ Page Language="C#" AutoEventWireup="true" CodeFile="About.aspx.cs" Inherits="About" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">

<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>About</title>
</head>
<body>
    <form id="form1" runat="server">
    <div>
        GeoTwitter posts your Twitter updates with a position from the map, shows your timeline
        and serves it as a GeoRSS feed for map readers.
    </div>
    </form>
</body>
</html>
