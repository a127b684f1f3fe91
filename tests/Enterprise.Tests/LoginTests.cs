/*
 * Drives the sign-on and log-in steps of loginModule.aspx against the running site through Site,
 * with a fresh cookie session per test. SignOn answers with text: a true_code_system string, a
 * refusal message, a password-change redirect or a system picker. The code from a successful
 * answer is then passed to LogIn, and the tests check its redirect and its effect on the database
 * and the session.
 */
using System.Net;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

public class LoginTests
{
    /// <summary>
    /// Before log-in a request to this page is redirected to the default page, and after log-in it
    /// answers 200.
    /// </summary>
    private const string Example = Site.Url + "Example.aspx";

    [Fact]
    public void SignOn_OneSystem_AnswersTrueWithAStoredCode()
    {
        // A successful answer has three parts joined by underscores: true, a 20-character
        // alphanumeric code and the system, here NIS for a user of one system.
        Match answer = Regex.Match(new Site().SignOn("nurse01", "nurse123"), "^true_([0-9A-Za-z]{20})_NIS$");

        Assert.True(answer.Success);
        // The code must be stored against the user in SYS_CONFIRM, where the log-in step looks for
        // it.
        Assert.Single(Site.Query("select CF_USERID from SYS_CONFIRM where CF_USERID=? and CF_RADOM=?", "nurse01", answer.Groups[1].Value).Rows);
    }

    [Fact]
    public void SignOn_PasswordEqualsIdOrSeveralSystems()
    {
        Site site = new Site();
        // A password equal to the user ID gets a redirect to the password-change dialog for that
        // ID instead of a code.
        Assert.Equal("changePWD,/app/Modules/Main/ShowModalDialog.aspx?url=%2fapp%2fModules%2fMain%2fdw%2fChangePwd.aspx%3fst_no%3dadmin",
            site.SignOn("admin", "admin"));
        // A user of several systems first gets a picker; calling again with one chosen system
        // yields a code for it.
        Assert.Equal("<select  id='ddlSystype'><option value=''></option><option value='HRS'>人事管理系統</option><option value='NIS'>護理資訊系統</option></select>",
            site.SignOn("multi", "multi123"));
        Assert.Matches("^true_[0-9A-Za-z]{20}_HRS$", site.SignOn("multi", "multi123", "HRS"));
    }

    [Fact]
    public void SignOn_Refusals()
    {
        Site site = new Site();
        Assert.Equal("查無此帳號！", site.SignOn("nobody", "nurse123"));
        // User IDs match case-sensitively, so the upper-case form of an existing ID is not found.
        Assert.Equal("查無此帳號！", site.SignOn("NURSE01", "nurse123"));
        Assert.Equal("密碼錯誤！", site.SignOn("nurse01", "wrong"));
        Assert.Equal("您的帳號尚未啟用！", site.SignOn("future", "future123"));
        Assert.Equal("您的帳號已超過有效期限！", site.SignOn("expired", "expired123"));
    }

    [Fact]
    public void LogIn_ValidCode_KeepsTheUserCountsTheLoginAndRedirects()
    {
        Site site = new Site();
        // Checks that the session starts signed out.
        Assert.Equal("/app/default.htm", site.Send(Example).Headers.Location.ToString());
        int total = Site.Total("HRS");
        // Split('_')[1] takes the code from an answer such as true_<code>_HRS.
        string code = site.SignOn("multi", "multi123", "HRS").Split('_')[1];

        // The redirect goes back to from with first=true appended; the ?a=1 shows it is joined
        // with & when from already has a query.
        HttpResponseMessageAssert(site.LogIn("multi", code, Example + "?a=1", "HRS"), Example + "?a=1&first=true");

        // The code is used up: no SYS_CONFIRM row is left for the user.
        Assert.Empty(Site.Query("select CF_USERID from SYS_CONFIRM where CF_USERID=?", "multi").Rows);
        // Each log-in adds one to the latest count of the chosen system.
        Assert.Equal(total + 1, Site.Total("HRS"));
        Assert.Equal(HttpStatusCode.OK, site.Send(Example).StatusCode);
        // The session's system is now HRS, whose only month is 2026/09.
        Assert.Contains("value='202609'", site.Get(Site.Controls + "ddlCallback.aspx?type=cpym"));
    }

    [Fact]
    public void LogIn_FromElsewhere_RedirectsToDefault()
    {
        // A from value on another host, on another path of the same host, or naming the login page
        // itself is not followed, and the redirect falls back to the default page.
        foreach (string from in new[] { "http://example.org/app/Example.aspx", "http://127.0.0.1:8080/other/Example.aspx", Site.Url + "login.aspx" })
        {
            Site site = new Site();
            string code = site.SignOn("nurse01", "nurse123").Split('_')[1];
            HttpResponseMessageAssert(site.LogIn("nurse01", code, from), "/app/default.htm");
        }
    }

    [Fact]
    public void LogIn_WrongCode_RedirectsToTheErrorPage()
    {
        Site site = new Site();
        site.SignOn("nurse01", "nurse123");

        HttpResponseMessageAssert(site.LogIn("nurse01", "WRONG", Example),
            "/app/Modules/Main/Error.aspx?msg=" + HttpUtility.UrlEncode("驗證失敗<br/>請重新登入系統"));
        // A failed check leaves the session signed out, so Example.aspx still redirects.
        Assert.Equal(HttpStatusCode.Found, site.Send(Example).StatusCode);
    }

    /// <summary>
    /// Comparing the 302 and its Location works only because Site turns off automatic redirects.
    /// </summary>
    private static void HttpResponseMessageAssert(System.Net.Http.HttpResponseMessage response, string location)
    {
        Assert.Equal(HttpStatusCode.Found, response.StatusCode);
        Assert.Equal(location, response.Headers.Location.ToString());
    }
}
