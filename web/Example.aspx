<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProjBasePage" %>
<%@ Import Namespace="BaseClass.Data" %>
<%@ Register Src="~/Common/UserControls/accrodionMenu.ascx" TagPrefix="cu" TagName="accrodionMenu" %>
<%@ Register Src="~/Common/UserControls/ddlDept.ascx" TagPrefix="cu" TagName="ddlDept" %>
<%@ Register Src="~/Common/UserControls/SysWordType.ascx" TagPrefix="cu" TagName="SysWordType" %>
<%@ Register Src="~/Common/UserControls/chkWordType.ascx" TagPrefix="cu" TagName="chkWordType" %>
<%@ Register Src="~/Common/UserControls/ddlYesOrNo.ascx" TagPrefix="cu" TagName="ddlYesOrNo" %>
<%@ Register Src="~/Common/UserControls/selectMember.ascx" TagPrefix="cu" TagName="selectMember" %>
<%@ Register Src="~/Common/UserControls/selectFiles.ascx" TagPrefix="cu" TagName="selectFiles" %>
<%@ Register Src="~/Common/UserControls/btnCrystalReport.ascx" TagPrefix="cu" TagName="btnCrystalReport" %>
<%@ Register Src="~/Common/UserControls/sqlOrderString.ascx" TagPrefix="cu" TagName="sqlOrderString" %>

<script runat="server">
    // Example.aspx?filemode=View|New|Edit picks selectFiles' mode; ?chktype= the word type of chkWordType.
    protected void Page_Load(object sender, EventArgs e)
    {
        selectFiles1.eventMode = Request.QueryString["filemode"] ?? "Edit";
        chkWordType1.sType = Request.QueryString["chktype"] ?? "blood";
        if (!IsPostBack)
            // sqlColumn's own script, which fills these on the client, is in its hidden string resource.
            foreach (string sId in new[] { "hidColumnAttr", "hidOrderAttr" })
                ((HtmlInputHidden)sqlColumn1.FindControl(sId)).Value = "[{}]";
    }

    protected void Page_PreRender(object sender, EventArgs e)
    {
        if (!IsPostBack)
            return;
        string sValues = "";
        sValues += "ddlDept=" + ddlDept1.SelectedValue + "\n";
        sValues += "ddlSysType=" + ddlSysType1.SelectedValue + "\n";
        sValues += "SysWordType=" + sysWordType1.SelectedValue + "\n";
        sValues += "rdoWordType=" + rdoWordType1.SelectedValue + "\n";
        sValues += "chkWordType=" + chkWordType1.SelectedValue + "\n";
        sValues += "ddlYesOrNo=" + ddlYesOrNo1.SelectedValue + "\n";
        sValues += "selectLiver=" + selectLiver1.Value + "\n";
        sValues += "selectMember=" + selectMember1.Value + "\n";
        sValues += "sqlOrderString=" + sqlOrderString1.Text + "\n";
        sValues += "sqlColumn.ColumnText=" + sqlColumn1.ColumnText + "\n";
        sValues += "sqlColumn.OrderText=" + sqlColumn1.OrderText + "\n";
        ltrValues.Text = HttpUtility.HtmlEncode(sValues);
    }

    protected void btnReport_Click(object sender, EventArgs e)
    {
        CROBJECT report = new CROBJECT();
        report.REP_FILE = "DeptList";
        report.REP_NAME = "DeptReport";
        report.REP_PATH = "Reports";
        report.REP_TYPE = "PDF";
        report.REP_CONTEXT = "";
        btnCrystalReport1.CrsSetting(report);
        btnCrystalReport1.CrsRedirect();
    }
</script>

<!DOCTYPE html>
<html>
<head runat="server">
    <title>User controls</title>
    <link rel="stylesheet" href="/javascript/jquery-ui/themes/base/all.css" />
    <script type="text/javascript" src="/javascript/jquery/jquery.min.js"></script>
    <script type="text/javascript" src="/javascript/jquery-ui/jquery-ui.min.js"></script>
</head>
<body>
    <form id="form1" runat="server">
    <table border="1">
        <tr><td>accrodionMenu</td><td><cu:accrodionMenu ID="accrodionMenu1" runat="server" /></td></tr>
        <tr><td>ddlDept</td><td><cu:ddlDept ID="ddlDept1" runat="server" SelectedValue="02" /></td></tr>
        <tr><td>ddlSysType</td><td><uc:common_usercontrols_ddlsystype_ascx ID="ddlSysType1" runat="server" SelectedValue="NIS" /></td></tr>
        <tr><td>SysWordType</td><td><cu:SysWordType ID="sysWordType1" runat="server" sType="blood" DisabledNoneDisplay="true" /></td></tr>
        <tr><td>rdoWordType</td><td><uc:common_usercontrols_rdowordtype_ascx ID="rdoWordType1" runat="server" sType="blood" EnabledOther="true" SelectedValue="Rh陰性" /></td></tr>
        <tr><td>chkWordType</td><td><cu:chkWordType ID="chkWordType1" runat="server" SelectedValue="A,AB" /></td></tr>
        <tr><td>ddlYesOrNo</td><td><cu:ddlYesOrNo ID="ddlYesOrNo1" runat="server" SelectedValue="N" /></td></tr>
        <tr><td>selectLiver</td><td><uc:common_usercontrols_selectliver_ascx ID="selectLiver1" runat="server" cName="住民" chkEmpty="true" /></td></tr>
        <tr><td>selectMember</td><td><cu:selectMember ID="selectMember1" runat="server" /></td></tr>
        <tr><td>selectFiles</td><td><cu:selectFiles ID="selectFiles1" runat="server" KeyType="附件" KeyValue="K001" KindType="附件" eventFileSn=",1,2," /></td></tr>
        <tr><td>btnCrystalReport</td><td><cu:btnCrystalReport ID="btnCrystalReport1" runat="server" OpenMode="blockUI" ExportTitle="科室清單" />
            <asp:Button ID="btnReport" runat="server" Text="CrsRedirect" OnClick="btnReport_Click" /></td></tr>
        <tr><td>sqlOrderString</td><td><cu:sqlOrderString ID="sqlOrderString1" runat="server" Column="DPT_DEPTCODE,DPT_DEPTNAME" ColumnName="代碼,名稱" Order="asc,desc" /></td></tr>
        <tr><td>sqlColumn</td><td><uc:common_usercontrols_sqlcolumn_ascx ID="sqlColumn1" runat="server" AllColumn="DPT_DEPTCODE,DPT_DEPTNAME" AllColumnName="代碼,名稱" DefaultColumn="DPT_DEPTNAME" DefaultColumnName="名稱" OrderColumn="DPT_DEPTCODE" OrderColumnName="代碼" Order="desc" ColumnShowType="All" /></td></tr>
    </table>
    <asp:Button ID="btnPostBack" runat="server" Text="PostBack" />
    <pre id="values"><asp:Literal ID="ltrValues" runat="server" /></pre>
    </form>
</body>
</html>
