<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ddlYesOrNo.ascx.cs" Inherits="Common_UserControls_ddlYesOrNo" %>
<asp:DropDownList ID="ddlControl" runat="server">
</asp:DropDownList>
