<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="SysWordType.ascx.cs" Inherits="Common_UserControls_ddlWordType" %>
<asp:DropDownList ID="ddlControl" runat="server">
</asp:DropDownList>
