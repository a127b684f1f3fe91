<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="selectMember.ascx.cs" Inherits="Common_UserControls_selectMember" %>
<span style="width: 130px">
    <asp:TextBox ID="txtMember" runat="server" MaxLength="20"></asp:TextBox><img id="imgBrowseMember" runat="server" style="margin: 0px 0px 0px 2px; cursor: pointer" alt="尋找人員" title="尋找人員" src="" />
</span>
<%= SetSelectMemberScript() %>
