<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="selectFiles.ascx.cs" Inherits="Common_UserControls_selectFiles" %>
<img id="imgBrowseFiles" runat="server" style="cursor: pointer; border: solid 1px white" alt="檔案庫" src="" />
<div id="divFileList" runat="server">
</div>
<input id="hidFileSn" runat="server" type="hidden" />
<%= SetSelectFilesScript() %>
