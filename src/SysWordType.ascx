<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="SysWordType.ascx.cs" Inherits="Common_UserControls_ddlWordType" %>
<%@ Register TagPrefix="proj" Namespace="ProjControls" Assembly="Enterprise" %>
<proj:ProjDropDownList ID="ddlControl" runat="server">
</proj:ProjDropDownList>
