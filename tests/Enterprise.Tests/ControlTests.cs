/*
 * Drives Example.aspx as a logged-in user. It checks the rendered markup of each user control and,
 * after a postback, the values the page hands back under named keys, which Site.Values collects.
 * Several tests change data or the schema first and undo the change in a finally block, so later
 * tests find it restored even when an assertion fails.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The user controls on Example.aspx, after logging in as nurse01 (group nurse, system NIS).
/// </summary>
public class ControlTests
{
    private const string Example = Site.Url + "Example.aspx";
    /// <summary>
    /// xUnit creates a new instance for each test, so every test logs in afresh on its own Site.
    /// </summary>
    private readonly Site _site = new Site().Login();

    /// <summary>
    /// Fetches the page first so the postback carries its current form state, then applies the
    /// changes on top. The query is added to both requests so the page is posted in the same mode
    /// it was rendered in.
    /// </summary>
    private Dictionary<string, string> PostBack(Dictionary<string, string> changes, string query = "")
    {
        return Site.Values(_site.PostBack(Example + query, _site.Get(Example + query), changes));
    }

    [Fact]
    public void AccrodionMenu_OnePanePerRootTheGroupMaySee()
    {
        System.Net.Http.HttpResponseMessage response = _site.Send(Example);
        // The whole header string is compared, so both the media type and the UTF-8 charset must
        // be present.
        Assert.Equal("text/html; charset=utf-8", response.Content.Headers.ContentType.ToString());
        string html = response.Content.ReadAsStringAsync().Result;

        // The first root visible to the group opens the div. Its tree nests the child link inside
        // the parent's li.
        Assert.Matches("<table class=\"AccrodionTable\"><tr><td>\\s*<div id=\"[^\"]*divAccordion\"><h3>護理作業</h3><div class=\"Accrodion\"><ul class=\"tree\">"
            + "<li style=\"margin-left:16px;\"><a title=\"護理評估\" href=\"/app/Modules/Nis/NIS1001.aspx\" target=\"_top\">護理評估</a>"
            + "<ul><li style=\"margin-left:16px;\"><a title=\"評估紀錄\" href=\"/app/Modules/Nis/NIS1002.aspx\" target=\"_top\">", html);
        // This entry opens in a new window, while the links above target _top.
        Assert.Contains("<a title=\"護理計畫\" href=\"/app/Modules/Nis/KP1201.aspx\" target=\"_blank\">", html);
        // A visible root with no usable entries still gets a pane, containing the empty-menu
        // message.
        Assert.Contains("<h3>統計報表</h3><div class=\"Accrodion\"><span>查無可使用之目錄</span></div>", html);
        // These two roots are expected to be left out entirely.
        Assert.DoesNotContain("系統管理", html);
        Assert.DoesNotContain("測試中功能", html);
        // The client script selects the div by an id substring because the server prefixes its ID.
        Assert.Contains("$('div[id*=divAccordion]').accordion(", html);
    }

    [Fact]
    public void AccrodionMenu_RootThatIsItsOwnParent_ListsOnlyItsChildren()
    {
        // With the root made its own parent, the pane must still start directly with its children.
        // The finally block sets the parent back to empty.
        Site.Query("update SYS_PGM set PGM_PARENT='NIS1000' where PGM_ID='NIS1000'");
        try
        {
            Assert.Matches("<h3>護理作業</h3><div class=\"Accrodion\"><ul class=\"tree\"><li style=\"margin-left:16px;\"><a title=\"護理評估\"", _site.Get(Example));
        }
        finally
        {
            Site.Query("update SYS_PGM set PGM_PARENT='' where PGM_ID='NIS1000'");
        }
    }

    [Fact]
    public void AccrodionMenu_FailedQuery_ShowsItsError()
    {
        // Renaming this table makes the menu query fail. The pane heading switches to the error
        // title, and the span carries the database message, which must name the table in lower
        // case.
        Site.Query("alter table SYS_PGMGRP rename to SYS_PGMGRP_AWAY");
        try
        {
            Assert.Matches("<h3>發生錯誤</h3><div class=\"Accrodion\"><span>[^<]*sys_pgmgrp[^<]*</span>", _site.Get(Example));
        }
        finally
        {
            // Renamed back in the finally block so later tests find the table whatever the
            // outcome.
            Site.Query("alter table SYS_PGMGRP_AWAY rename to SYS_PGMGRP");
        }
    }

    [Fact]
    public void DdlDept_HandsBackTheChosenDepartment()
    {
        // On first load, the department list preselects the page's default.
        Assert.Contains("<option selected=\"selected\" value=\"02\">02─護理部</option>", _site.Get(Example));
        // A code posted under the inner control's name comes back as the page's ddlDept value.
        Assert.Equal("03", PostBack(new Dictionary<string, string> { { "ddlDept1$ddlControl", "03" } })["ddlDept"]);
    }

    [Fact]
    public void DdlSysType_HandsBackTheChosenSystem()
    {
        // The empty first option is rendered and the session's system is preselected. cName and
        // sType are bare custom attributes.
        Assert.Matches("<select name=\"ddlSysType1\\$ddlControl\" id=\"ddlSysType1_ddlControl\" cName sType=\"ddl\">\\s*<option value=\"\"></option>\\s*"
            + "<option value=\"HRS\">人事管理系統</option>\\s*<option selected=\"selected\" value=\"NIS\">", _site.Get(Example));
        Assert.Equal("HRS", PostBack(new Dictionary<string, string> { { "ddlSysType1$ddlControl", "HRS" } })["ddlSysType"]);
    }

    [Fact]
    public void DdlSysType_OneSystem_IsLockedOnIt()
    {
        // With this row removed only one system remains, so the list must be disabled and locked
        // on it. The finally block re-inserts the row with a bound parameter.
        Site.Query("delete from SYS_INI where INI_SYSTYPE='NIS'");
        try
        {
            string html = _site.Get(Example);
            Assert.Equal("disabled", Site.Attributes(Regex.Match(html, Site.Tag("select", " name=\"ddlSysType1\\$ddlControl\"")).Value)["disabled"]);
            Assert.Contains("<option selected=\"selected\" value=\"HRS\">人事管理系統</option>", html);
        }
        finally
        {
            Site.Query("insert into SYS_INI values ('NIS', ?)", "護理資訊系統");
        }
    }

    [Fact]
    public void SysWordType_HiddenEntryIsDisabled_AndTheChoiceHandedBack()
    {
        // A hidden word entry stays in its place in the list but is rendered with disabled.
        Assert.Matches("<option value=\"B\">B型</option>\\s*<option value=\"O\" disabled=\"disabled\">O型</option>\\s*<option value=\"AB\">AB型</option>", _site.Get(Example));
        Assert.Equal("AB", PostBack(new Dictionary<string, string> { { "sysWordType1$ddlControl", "AB" } })["SysWordType"]);
    }

    [Fact]
    public void RdoWordType_PresetFreeTextSelectsOther_AndTheChoiceHandedBack()
    {
        string html = _site.Get(Example);

        // A preset value that matches no radio item checks the other option and fills its text
        // box.
        Assert.Contains("value=\"other\" checked=\"checked\" />", html);
        Assert.Contains("id=\"rdoWordType1_txtOther\" type=\"text\" maxlength=\"10\" value=\"Rh陰性\" />", html);
        // Posting the page unchanged hands back the free text as the chosen value.
        Assert.Equal("Rh陰性", Site.Values(_site.PostBack(Example, html, new Dictionary<string, string>()))["rdoWordType"]);
        // Choosing a listed item posts both the radio value and its hidden mirror field.
        Assert.Equal("B", PostBack(new Dictionary<string, string> { { "rdoWordType1$rdoControl", "B" }, { "rdoWordType1$hidRdo", "B" } })["rdoWordType"]);
    }

    [Fact]
    public void ChkWordType_HandsBackTheCheckedValues()
    {
        string html = _site.Get(Example);

        // The select-all and clear links call a script function whose name is built from the
        // list's client ID.
        Assert.Contains("onclick='CheckAllchkWordType1_chkControl(true);return false;'>全選</a>", html);
        Assert.Contains("onclick='CheckAllchkWordType1_chkControl(false);return false;'>取消</a>", html);
        // No checkbox is expected for the O entry.
        Assert.DoesNotContain("O型<input", html);
        // A null value drops that field from the post, so the box is unchecked. The handed-back
        // value joins the checked values with commas, here A,B.
        Assert.Equal("A,B", Site.Values(_site.PostBack(Example, html, new Dictionary<string, string>
            { { "chkWordType1$chkControl$1", "on" }, { "chkWordType1$chkControl$2", null } }))["chkWordType"]);
    }

    [Fact]
    public void ChkWordType_TypeWithoutEntries_SaysSo()
    {
        // A word type with no entries shows a message in the error span and renders no checkboxes
        // at all.
        string html = _site.Get(Example + "?chktype=none");

        Assert.Contains("<span id=\"chkWordType1_spanError\">尚未建立詞庫</span>", html);
        Assert.DoesNotContain("chkWordType1_chkControl_0", html);
    }

    [Fact]
    public void DdlYesOrNo_HandsBackTheChoice()
    {
        // The list starts with n selected and hands back the posted y.
        Assert.Contains("<option selected=\"selected\" value=\"n\">否</option>", _site.Get(Example));
        Assert.Equal("y", PostBack(new Dictionary<string, string> { { "ddlYesOrNo1$ddlControl", "y" } })["ddlYesOrNo"]);
    }

    [Fact]
    public void SelectLiver_HandsBackTheName()
    {
        string html = _site.Get(Example);

        Assert.Contains("$('#selectLiver1_txtLiver').attr('cName','住民');", html);
        // The dialog URL is the search page encoded as the url parameter of the modal wrapper. It
        // carries the text box's client ID as elementid, so the picked name can be written back
        // into that box.
        Assert.Contains("newPageDialog(\"searchLiverDialog\",\"尋找住民\",\"/app/Modules/Main/ShowModalDialog.aspx?url=%2fapp%2fModules%2fMain%2fdw%2fSelectLiver.aspx%3felementid%3dselectLiver1_txtLiver&scroll=no\"", html);
        // The typed name is handed back as the selectLiver value.
        Assert.Equal("王大明", Site.Values(_site.PostBack(Example, html, new Dictionary<string, string> { { "selectLiver1$txtLiver", "王大明" } }))["selectLiver"]);
    }

    [Fact]
    public void SelectMember_HandsBackTheName()
    {
        string html = _site.Get(Example);

        Assert.Matches("<img src=\"/app/Data/Images/16/magnifier.png\" id=\"selectMember1_imgBrowseMember\"", html);
        Assert.Contains("$('#selectMember1_imgBrowseMember').click(function(){", html);
        Assert.Contains("newPageDialog(\"searchMemberDialog\",\"尋找人員\",\"/app/Modules/Main/ShowModalDialog.aspx?url=%2fapp%2fModules%2fMain%2fdw%2fSelectMember.aspx%3felementid%3dselectMember1_txtMember&scroll=no\"", html);
        // Like selectLiver, the dialog targets the member text box by client ID, and the posted
        // name comes back as selectMember.
        Assert.Equal("李小華", Site.Values(_site.PostBack(Example, html, new Dictionary<string, string> { { "selectMember1$txtMember", "李小華" } }))["selectMember"]);
    }

    [Fact]
    public void SelectFiles_ListsTheKeysFilesWithDeleteButtons_NoneInViewMode()
    {
        string html = _site.Get(Example);
        // The onclick opens the file register for key K001 in Select mode, with its whole query
        // encoded into one parameter. The numbers are passed straight through to OpenWindow.
        Assert.Equal("OpenWindow('%2fapp%2fModules%2fMain%2fdwFileRegister.aspx%3fKeyType%3d%e9%99%84%e4%bb%b6%26KeyValue%3dK001%26UpdateMode%3dSelect',700,'檔案庫',0.5,0.5,0);",
            Site.Attributes(Regex.Match(html, "<img [^>]*id=\"selectFiles1_imgBrowseFiles\"[^>]*>").Value)["onclick"]);
        string files = FileList(html);
        Assert.Contains("<span id=spanFiles1 ", files);
        // In the default mode each file gets a delete call naming the list div, its own span, the
        // hidden serial-number field and the file's serial number.
        Assert.Contains("DeleteFile('selectFiles1_divFileList','spanFiles2','selectFiles1_hidFileSn','2');", files);
        // This file of the same key is expected to be left out of the list.
        Assert.DoesNotContain("舊版.doc", files);

        // In View mode the files are still listed as links, but no delete calls are rendered.
        string view = FileList(_site.Get(Example + "?filemode=View"));
        Assert.Contains(">照片.jpg</a>", view);
        Assert.DoesNotContain("DeleteFile(", view);
    }

    [Fact]
    public void SelectFiles_NewMode_GivesEachFileItsOwnSpan()
    {
        // In New mode, spanFiles0 goes with serial 1 and spanFiles1 with serial 2, whereas the
        // default mode numbers spans by serial.
        string files = FileList(_site.Get(Example + "?filemode=New"));

        Assert.Contains("DeleteFile('selectFiles1_divFileList','spanFiles0','selectFiles1_hidFileSn','1');", files);
        Assert.Contains("DeleteFile('selectFiles1_divFileList','spanFiles1','selectFiles1_hidFileSn','2');", files);
    }

    [Fact]
    public void SelectFiles_KindTypeAttachment_LinksTheDownload()
    {
        // The download link combines the data folder, the key K001 and the stored file name, and
        // opens in a new window.
        Assert.Contains("<a  href='/app/Common/UserControls/Data/Files/K001/photo.jpg' target='_blank'>照片.jpg</a>", FileList(_site.Get(Example)));
    }

    [Fact]
    public void BtnCrystalReport_ScriptForTheMode_AndCrsRedirectFillsHidParam()
    {
        string html = _site.Get(Example);
        // The report dialog script carries the encoded title in its URL, and the report data is
        // appended at run time.
        Assert.Contains("newPageDialog('viewCrystalReport','科室清單','/app/Modules/Main/ShowModalDialog.aspx?title=%e7%a7%91%e5%ae%a4%e6%b8%85%e5%96%ae&scroll=auto&url='+data", html);
        Dictionary<string, string> button = Site.Attributes(Regex.Match(html, Site.Tag("input", " name=\"btnCrystalReport1\\$btnCrystalReport\"")).Value);
        // mode, crsOutPutPDF and onclick are custom attributes read back as plain strings.
        // crsOutPutPDF holds the text form of a boolean.
        Assert.Equal("blockUI", button["mode"]);
        Assert.Equal("False", button["crsOutPutPDF"]);
        Assert.Equal("DoCrystalReport(this.id, 'btnCrystalReport1_hidParam');", button["onclick"]);

        string posted = _site.PostBack(Example, html, new Dictionary<string, string> { { "btnPostBack", null } }, "btnReport");

        Match hidParam = Regex.Match(posted, Site.Tag("input", " name=\"btnCrystalReport1\\$hidParam\""));
        // After the postback, hidParam must hold a script that opens the PDF under a six-digit
        // folder. The window is sized at the 600 height and 800 width that ProjBaseControlPage
        // returns.
        Assert.Matches("^<script language='javascript'>window.open\\('\\d{6}/DeptList.PDF', 'DeptReport','height=600,width=800,[^']*'\\);</script>$",
            Site.Attributes(hidParam.Value)["value"]);
    }

    [Fact]
    public void SqlOrderString_HandsBackThePostedClause()
    {
        // A well-formed clause posted in the hidden field comes back unchanged.
        Assert.Equal("order by [DPT_DEPTNAME] desc,[DPT_DEPTCODE]",
            PostBack(new Dictionary<string, string> { { "sqlOrderString1$hidNewText", "order by [DPT_DEPTNAME] desc,[DPT_DEPTCODE]" } })["sqlOrderString"]);
    }

    [Fact]
    public void SqlOrderString_InvalidClause_FallsBackToTheBuiltOne()
    {
        // A clause with an extra statement, or one naming a column that is not offered, is
        // replaced by the order the control builds itself, which begins with a space.
        Assert.Equal(" order by [DPT_DEPTCODE] ,[DPT_DEPTNAME] desc",
            PostBack(new Dictionary<string, string> { { "sqlOrderString1$hidNewText", "order by [DPT_DEPTNAME]; drop table SYS_DEPT" } })["sqlOrderString"]);
        Assert.Equal(" order by [DPT_DEPTCODE] ,[DPT_DEPTNAME] desc",
            PostBack(new Dictionary<string, string> { { "sqlOrderString1$hidNewText", "order by [PASSWORD]" } })["sqlOrderString"]);
    }

    [Fact]
    public void SqlColumn_HandsBackTheColumnsAndOrder()
    {
        string html = _site.Get(Example);
        Dictionary<string, string> column = Site.Attributes(Regex.Match(html, Site.Tag("input", " name=\"sqlColumn1\\$hidColumn\"")).Value);
        // The hidden field's attributes carry every selectable column, the default column and the
        // current bracketed column list.
        Assert.Equal("DPT_DEPTCODE,DPT_DEPTNAME", column["All-Col-Value"]);
        Assert.Equal("DPT_DEPTNAME", column["Default-Col-Value"]);
        Assert.Equal("[DPT_DEPTCODE],[DPT_DEPTNAME]", column["value"]);

        Dictionary<string, string> values = Site.Values(_site.PostBack(Example, html, new Dictionary<string, string>
        {
            { "sqlColumn1$hidColumn", "[DPT_DEPTNAME]" },
            { "sqlColumn1$hidOrder", "order by [DPT_DEPTNAME] asc" },
            { "sqlColumn1$hidColumnAttr", "[{\"ShowType\":\"Default\"}]" },
        }));
        // The posted bracketed column list and order clause come back under their own keys.
        Assert.Equal("[DPT_DEPTNAME]", values["sqlColumn.ColumnText"]);
        Assert.Equal("order by [DPT_DEPTNAME] asc", values["sqlColumn.OrderText"]);
    }

    [Fact]
    public void SqlColumn_ValuesNotInTheBracketedForm_GiveEmpty()
    {
        Dictionary<string, string> values = PostBack(new Dictionary<string, string>
            { { "sqlColumn1$hidColumn", "DPT_DEPTNAME" }, { "sqlColumn1$hidOrder", "order by [DPT_DEPTNAME]; drop table SYS_DEPT" } });

        // Unlike sqlOrderString, invalid input here gives empty strings rather than a built
        // fallback.
        Assert.Equal("", values["sqlColumn.ColumnText"]);
        Assert.Equal("", values["sqlColumn.OrderText"]);
    }

    private static string FileList(string html)
    {
        // Singleline lets . cross newlines. The lazy group stops at the first closing div after
        // the list opens.
        return Regex.Match(html, "<div id=\"selectFiles1_divFileList\">(.*?)</div>", RegexOptions.Singleline).Groups[1].Value;
    }
}
