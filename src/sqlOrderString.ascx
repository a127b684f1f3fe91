<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="sqlOrderString.ascx.cs" Inherits="Common_UserControls_sqlOrderString" %>
<input id="hidColumn" runat="server" type="hidden" />
<input id="hidColumnName" runat="server" type="hidden" />
<input id="hidOrder" runat="server" type="hidden" />
<input id="hidOldText" runat="server" type="hidden" />
<input id="hidNewText" runat="server" type="hidden" />
<input id="hidColor" runat="server" type="hidden" />
<asp:Literal ID="ltrHtml" runat="server"></asp:Literal>
