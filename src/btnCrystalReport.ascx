<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="btnCrystalReport.ascx.cs" Inherits="Common_UserControls_btnCrystalReport" %>
<%= SetBtnCrystalReportScript() %>
<input id="btnCrystalReport" runat="server" type="button" />
<input id="hidParam" runat="server" type="hidden" />
