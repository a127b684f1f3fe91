/*
 * Keeps the logged-in user's systems and groups as a serializable object in session state.
 * UserLogin loads them from SYS_USERBASE and stores them, and GetCurrent reads them back for the
 * rest of the site. WriteLog uses the current user's system string to keep daily and running visit
 * counts in SYS_COUNT, so it counts nothing until UserLogin has succeeded in the same session.
 */
using System;
using System.Web;
using System.Web.UI;
using BaseClass;
using BaseClass.Data;

/// <summary>
/// 登入使用者資訊，存於 Session
/// </summary>
[Serializable]
public class UserInfo
{
    private const string SessionKey = "UserInfo";

    /// <summary>
    /// 登入的系統，可為逗號分隔的多套系統
    /// </summary>
    public string login_SysType;
    /// <summary>
    /// 所屬群組，逗號分隔
    /// </summary>
    public string login_GrpId;

    /// <summary>
    /// 讀取使用者資料存入 Session；sSelect 為選擇的系統，空白時為使用者的所有系統
    /// </summary>
    public static void UserLogin(string userId, string sSelect)
    {
        DB oDB = DB.CreateDB(ProjSettings.GetOdbcConnSettings());
        DBParams parameters = new DBParams();
        parameters.Add(new DBParam("@UB_USERID", userId));
        System.Data.DataRow dr = null;
        // An unknown user or a failed query returns without touching the session, so any earlier
        // UserInfo stays in place.
        if (!oDB.Query(ref dr, "select UB_SYSTYPE, UB_GRPID from SYS_USERBASE where UB_USERID=?", parameters.ToArray()))
            return;
        UserInfo user = new UserInfo();
        // A non-empty selection replaces the stored systems. An empty one keeps the full
        // comma-separated list from the database.
        user.login_SysType = sSelect != "" ? sSelect : converObject.ConvertToString(dr["UB_SYSTYPE"]);
        user.login_GrpId = converObject.ConvertToString(dr["UB_GRPID"]);
        HttpContext.Current.Session[SessionKey] = user;
    }

    /// <summary>
    /// 目前登入的使用者，未登入為 null
    /// </summary>
    public static UserInfo GetCurrent()
    {
        HttpContext context = HttpContext.Current;
        return context == null || context.Session == null ? null : context.Session[SessionKey] as UserInfo;
    }

    /// <summary>
    /// 記錄目前使用者系統今日的登入次數
    /// </summary>
    public static void WriteLog()
    {
        UserInfo user = GetCurrent();
        if (user == null)
            return;
        DB oDB = DB.CreateDB(ProjSettings.GetOdbcConnSettings());
        DBParams key = new DBParams();
        key.Add(new DBParam("@COUNT_SYSTYPE", user.login_SysType));
        key.Add(new DBParam("@COUNT_DATE", Date.GetCurrentAdDate()));
        // This returns false both when today's row is missing and when the query fails, so either
        // case leads to an insert attempt.
        if (!oDB.Query("select COUNT_DATE from SYS_COUNT where COUNT_SYSTYPE=? and COUNT_DATE=?", key.ToArray()))
        {
            DBParams last = new DBParams();
            last.Add(new DBParam("@COUNT_SYSTYPE", user.login_SysType));
            // The newest existing row carries its running total into the new day. With no rows, or
            // a NULL total, the default "0" starts the count from zero.
            string sTotal = oDB.QueryFld("select COUNT_TOTAL from SYS_COUNT where COUNT_SYSTYPE=? order by COUNT_DATE desc", last.ToArray(), "0");
            DBParams row = new DBParams();
            row.AddRange(key);
            // The stored total comes back as text and is parsed here. For example, "1234" starts
            // the new row at 1234 before the update below adds one.
            row.Add(new DBParam("@COUNT_TOTAL", System.Convert.ToInt32(sTotal)));
            oDB.ExecuteSQL("insert into SYS_COUNT (COUNT_SYSTYPE, COUNT_DATE, COUNT_ONLINE, COUNT_TODAYTOTAL, COUNT_TOTAL) values (?,?,0,0,?)", row.ToArray(), true);
        }
        // Runs on every call, after the insert when one was needed. A first visit of the day
        // therefore leaves today's count at 1 and raises the total by one.
        oDB.ExecuteSQL("update SYS_COUNT set COUNT_TODAYTOTAL=COUNT_TODAYTOTAL+1, COUNT_TOTAL=COUNT_TOTAL+1 where COUNT_SYSTYPE=? and COUNT_DATE=?", key.ToArray(), true);
    }
}
