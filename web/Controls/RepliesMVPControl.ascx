<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_RepliesMVPControl" %>
<asp:Label ID="Label1" runat="server"></asp:Label>
<asp:GridView ID="GridView1" runat="server">
</asp:GridView>
