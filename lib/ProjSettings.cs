/*
 * Reads project settings from Web.config. The exception is SystemKind, which prefers a per-session
 * value set at login and falls back to the configured one.
 */
using System.Configuration;
using System.Web;
using System.Web.UI;

/// <summary>
/// 專案設定，取自 Web.config
/// </summary>
public static class ProjSettings
{
    /// <summary>
    /// Web.config 中連線字串的名稱
    /// </summary>
    public enum DsnKinds
    {
        Default,
        Local,
        Main,
        Sys,
        RisAdmin
    }

    public static string SystemProjectName
    {
        get { return ConfigurationManager.AppSettings["SystemProjectName"]; }
    }

    public static string SystemEncryptkey
    {
        get { return ConfigurationManager.AppSettings["SystemEncryptkey"]; }
    }

    public static bool ClientDebugMode
    {
        // A missing or unparsable setting gives false. "true" in any letter case parses as true.
        get { return BaseClass.Convert.ChangeType<bool>(ConfigurationManager.AppSettings["ClientDebugMode"], false); }
    }

    /// <summary>
    /// 登入時選擇的系統，未選擇時為 Web.config 的設定
    /// </summary>
    public static string SystemKind
    {
        get
        {
            HttpContext context = HttpContext.Current;
            // Outside a request, or where no session state exists, the session lookup is skipped
            // and the configured value is returned.
            string sKind = context != null && context.Session != null ? context.Session["SystemKind"] as string : null;
            return sKind ?? ConfigurationManager.AppSettings["SystemKind"];
        }
        // The setter has no such guard, so it needs a current request with session state.
        set { HttpContext.Current.Session["SystemKind"] = value; }
    }

    public static ConnectionStringSettings GetOdbcConnSettings(DsnKinds kind = DsnKinds.Default)
    {
        // The enum member's name is the connection-string name: DsnKinds.Main looks up "Main". An
        // absent name returns null.
        return ConfigurationManager.ConnectionStrings[kind.ToString()];
    }

    public static string ResoveURL(string path, Page page)
    {
        // The path is resolved from the application root: "default.htm" becomes "/app/default.htm"
        // when the application runs at /app.
        return page.ResolveUrl("~/" + path);
    }
}
