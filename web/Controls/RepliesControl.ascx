<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_RepliesControl" %>
<asp:GridView ID="GridView1" runat="server">
</asp:GridView>
