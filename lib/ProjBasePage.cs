/*
 * Base page that redirects anonymous visitors to the start page during init, unless a subclass
 * turns IsCheckLogin off. It also gives subclasses helpers to read typed request values, to append
 * exceptions to a log file, and to build a quoted SQL list of a user's groups from the session or
 * from SYS_USERBASE.
 */
using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using BaseClass.Data;

/// <summary>
/// 專案頁面基底：登入檢查、參數讀取、錯誤記錄
/// </summary>
public class ProjBasePage : Page
{
    /// <summary>
    /// 是否須登入才可瀏覽
    /// </summary>
    protected virtual bool IsCheckLogin
    {
        get { return true; }
    }

    protected override void OnInit(EventArgs e)
    {
        // Response.Redirect ends the response here, so base.OnInit does not run for a redirected
        // request.
        if (IsCheckLogin && UserInfo.GetCurrent() == null)
            Response.Redirect(ProjSettings.ResoveURL("default.htm", this));
        base.OnInit(e);
    }

    /// <summary>
    /// 取得 QueryString (或表單) 參數，無值時回傳預設值；bDecode 為 true 時再做一次 UrlDecode
    /// </summary>
    public T GetQueryString<T>(string sName, T defaultValue, bool bDecode = false)
    {
        // A query-string value takes priority over a posted form field with the same name.
        string sValue = Request.QueryString[sName] ?? Request.Form[sName];
        if (sValue == null)
            return defaultValue;
        if (bDecode)
            sValue = HttpUtility.UrlDecode(sValue);
        // An empty value, or one that fails conversion, also yields defaultValue.
        return BaseClass.Convert.ChangeType(sValue, defaultValue);
    }

    public string UrlEncode(string sText)
    {
        return HttpUtility.UrlEncode(sText);
    }

    /// <summary>
    /// 將例外寫入 App_Data/error.log
    /// </summary>
    public void WriteErrorLog(Exception ex)
    {
        string sPath = Server.MapPath("~/App_Data/error.log");
        Directory.CreateDirectory(Path.GetDirectoryName(sPath));
        File.AppendAllText(sPath, DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + " " + Request.Path + Environment.NewLine + ex + Environment.NewLine);
    }

    /// <summary>
    /// 使用者(空白時為目前使用者)所屬群組的 SQL 清單，例：'nurse','admin'；無群組時為 ''
    /// </summary>
    public static string GetAuthorityQueryString(string userId)
    {
        string sGroups = "";
        // Only the empty string selects the current user. Null goes to the database branch
        // instead.
        if (userId == "")
        {
            UserInfo user = UserInfo.GetCurrent();
            if (user != null)
                sGroups = user.login_GrpId;
        }
        else
        {
            DBParams param = new DBParams();
            param.Add(new DBParam("@UB_USERID", userId));
            sGroups = DB.CreateDB(ProjSettings.GetOdbcConnSettings()).QueryFld("select UB_GRPID from SYS_USERBASE where UB_USERID=?", param.ToArray(), "");
        }
        // Splits on commas, drops blank entries, trims each one, doubles any single quote and
        // wraps each in quotes. For example, " nurse, ,admin" gives 'nurse','admin'.
        string sList = string.Join(",", sGroups.Split(',').Where(s => s.Trim() != "").Select(s => "'" + s.Trim().Replace("'", "''") + "'"));
        // An empty list becomes '' so the result can still sit inside an IN (...) clause.
        return sList == "" ? "''" : sList;
    }
}
