<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Replies.aspx.cs" Inherits="Replies" %>
<%@ Register TagPrefix="uc" TagName="RepliesControl" Src="Controls/RepliesControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="RepliesMVPControl" Src="Controls/RepliesMVPControl.ascx" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">

<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>Replies</title>
</head>
<body>
    <form id="form1" runat="server">
    <div>
        <uc:RepliesControl ID="RepliesControl1" runat="server" />
        <uc:RepliesMVPControl ID="RepliesMVPControl1" runat="server" />
    </div>
    </form>
</body>
</html>
