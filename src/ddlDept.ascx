<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ddlDept.ascx.cs" Inherits="Common_UserControls_ddlDept" %>
<asp:DropDownList ID="ddlControl" runat="server">
</asp:DropDownList>
