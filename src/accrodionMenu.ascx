<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="accrodionMenu.ascx.cs" Inherits="Common_UserControls_accrodionMenu" %>
<uc:common_jquerycontrols_accordion_ascx ID="accordion1" runat="server" />
<%= SetJQueryTreeScript() %>
