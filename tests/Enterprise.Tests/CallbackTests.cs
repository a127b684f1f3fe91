/*
 * Exercises the ajax and dropdown callback pages over HTTP through Site and checks the exact text
 * they answer. The counter test expects the request to stay pending until a login changes the
 * total. The pgm and modtype tests check option order with AssertInOrder rather than comparing the
 * whole string.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using Xunit;

public class CallbackTests
{
    private const string Ajax = Site.Controls + "ajaxCallback.aspx";
    private const string Ddl = Site.Controls + "ddlCallback.aspx";

    [Fact]
    public void AjaxCallback_AnswersProjectName()
    {
        Assert.Equal(Site.AppSetting("SystemProjectName"), new Site().Get(Ajax + "?type=projectname"));
    }

    [Fact]
    public void AjaxCallback_AnswersEncodedValues_FromQueryOrForm()
    {
        Site site = new Site();
        // HttpUtility.UrlEncode uses lowercase hex and + for a space, so "a b/c?d=1" becomes
        // "a+b%2fc%3fd%3d1". The same answer is expected whether the value arrives in the query
        // string or in a posted form.
        Assert.Equal("a+b%2fc%3fd%3d1", site.Get(Ajax + "?type=dospecial&value=" + HttpUtility.UrlEncode("a b/c?d=1")));
        Assert.Equal("a+b%2fc%3fd%3d1", site.Get(Ajax, new Dictionary<string, string> { { "type", "dospecial" }, { "value", "a b/c?d=1" } }));
        // The value is encoded once for the inner page's query and again when that URL becomes the
        // url parameter, so & turns into %26 and then %2526.
        Assert.Equal("/app/Modules/Main/ShowModalDialog.aspx?url=%2fapp%2fModules%2fMain%2fdw%2fZeroClipboard.aspx%3ftext%3dx%2526y&scroll=no",
            site.Get(Ajax + "?type=getClipboardUrl&value=" + HttpUtility.UrlEncode("x&y")));
        // With no type given, the page answers with its ordinary form markup.
        Assert.Contains("method=\"post\" action=\"ajaxCallback.aspx\" id=\"form1\">", site.Get(Ajax));
    }

    [Fact]
    public async Task AjaxCallback_Counter_AnswersTheCountsOnceTheTotalChanges()
    {
        // Started on another task so the test can see that the request is still pending after 2.5
        // seconds, then make the change it waits for.
        Task<string> counter = Task.Run(() => new Site().Get(Ajax + "?type=counter"));
        Thread.Sleep(2500);
        Assert.False(counter.IsCompleted);

        // This login is the change the pending counter request is expected to answer after.
        new Site().Login();

        // The total is read after the login and padded to eight digits to match the answer's
        // fields; 57 becomes "00000057".
        string total = Site.Total("NIS").ToString("00000000");
        Assert.Matches("^線上人數：\\d{8}<br/>,今日累計：\\d{8}<br/>,本週累計：\\d{8}<br/>,本月累計：\\d{8}<br/>,開站至今：" + total + "<br/>$", await counter);
    }

    [Fact]
    public void DdlCallback_Pgm_ListsFixedRequiredAndTreeEntries()
    {
        string options = new Site().Get(Ddl + "?type=pgm&value=NIS&select=NIS1001");

        // The list must begin with the prompt option, which has an empty value and its own
        // colours.
        Assert.StartsWith("<option style='background:#009933;color:#ffffff;'  value=''>請選擇...</option>", options);
        AssertInOrder(options, "value='000A'>◎000A─User入口", "value='KP1201' style='background:white;color=black'>◎─02階─KP1201(護理計畫)",
            "value='000B'", "value='000C'", ">01階─USR1000 : 使用者入口</option>", ">01階─NIS1000(護理作業)</option>",
            "<option selected='selected' value='NIS1001' style='background:#FF5959;color:#ffffff;'", ">──03階─NIS1002(評估紀錄)</option>",
            ">─02階─KP1201(護理計畫)</option>", ">01階─NIS2000(系統管理)</option>", "value='NIS2003' style='background:#FF9351;color:#ffffff;'",
            ">01階─NIS3000(統計報表)</option>");
        // An entry from another system must not appear anywhere in the list.
        Assert.DoesNotContain("HRS1000", options);
    }

    [Fact]
    public void DdlCallback_Modtype_ListsTheTitles()
    {
        string options = new Site().Get(Ddl + "?type=modtype&value=NIS&select=系統公告");

        AssertInOrder(options, "<option  value=''>請選擇...", ">&lt;標題&gt;</option>", ">最新消息</option>",
            "<option selected='selected' value='系統公告'");
        // These titles are expected to be left out of the list entirely.
        Assert.DoesNotContain("衛福部", options);
        Assert.DoesNotContain("人事公告", options);
    }

    [Fact]
    public void DdlCallback_Months_ListTheSessionSystemsMonthsNewestFirst()
    {
        Site site = new Site();
        // cpym and coym both list months newest first, after the prompt option. select marks only
        // the matching month.
        Assert.Equal("<option value=''>請選擇...</option><option  value='202612' text='2026/12'>2026/12</option>"
            + "<option selected='selected' value='202611' text='2026/11'>2026/11</option><option  value='202610' text='2026/10'>2026/10</option>",
            site.Get(Ddl + "?type=cpym&select=202611"));
        Assert.Equal("<option value=''>請選擇...</option><option  value='202612' text='2026/12'>2026/12</option>"
            + "<option  value='202611' text='2026/11'>2026/11</option>", site.Get(Ddl + "?type=coym"));
    }

    /// <summary>
    /// Each part is searched from just past the end of the previous match, so parts must appear in
    /// the given order without overlapping. For text "abc", the parts "a","c" pass but "c","a"
    /// fail.
    /// </summary>
    private static void AssertInOrder(string text, params string[] parts)
    {
        int at = 0;
        foreach (string part in parts)
        {
            int found = text.IndexOf(part, at, System.StringComparison.Ordinal);
            Assert.True(found >= 0, "missing, or out of order: " + part);
            at = found + part.Length;
        }
    }
}
