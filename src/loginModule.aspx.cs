/*
 * Handles two login steps driven by query-string parameters. A request carrying txtid and txtpwd
 * gets a plain-text reply from AjaxCallBack: after SignOn checks the password, the reply asks for
 * a password change, offers a list of systems, or returns "true_" with a one-time code that
 * GiveConfirmCode stores in SYS_CONFIRM. A later request carrying txtid, code and from goes to
 * doLogIn, which matches that code, deletes the user's codes, checks that the account exists and
 * redirects. Both SignOn overloads report their outcome as a string, and the reason for a "break"
 * result is left in sError.
 */
using System;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;

using BaseClass;
using BaseClass.Data;

public partial class Common_UserControls_loginModule : ProjBasePage
{
    #region private variable
    string  m_KeyId;                 // 使用者帳號【QueryString專用】
    string m_KeyPwd;           // 密碼【QueryString專用】
    string m_KeySelect;      // 是否為第一次跳轉專用【QueryString專用】
    string m_KeyCode;       // Query的授權碼【QueryString專用】
    string m_KeyFrom;       // 現在在哪個頁面需要用到FROM值【QueryString專用】
    #endregion

    /// <summary>
    /// 取得頁面傳進來的相關參數
    /// </summary>
    private void GetRequestValue()
    {
        m_KeyId = GetQueryString("txtid", "");
        m_KeyPwd = GetQueryString("txtpwd", "");
        m_KeySelect = GetQueryString("select", "");
        m_KeyCode = GetQueryString("code", "");
        m_KeyFrom = GetQueryString("from", "", true);
    }
    /// <summary>
    /// Message set by SignOn when it returns "break" for a reason it can name; AjaxCallBack sends
    /// it as its reply and doLogIn passes it to the error page.
    /// </summary>
    string sError = "";

    protected override bool IsCheckLogin
    {
        get
        {
            return false;
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        GetRequestValue();
        if (!IsPostBack)
        {
            // Response.End stops the request after the reply is written, so a request carrying
            // both txtpwd and code never reaches doLogIn.
            if (m_KeyId != "" && m_KeyPwd != "")
            {
                Response.Clear();
                Response.Write(AjaxCallBack(m_KeyId, m_KeyPwd, m_KeySelect));
                Response.End();
            }
            if (m_KeyId != "" && m_KeyCode != "" && m_KeyFrom != "")
            {
                doLogIn(m_KeyId, m_KeyCode, m_KeyFrom, m_KeySelect);
            }
        }
    }

    #region private function
    /// <summary>
    /// 透過Ajax方式叫此頁面回應，驗證成功會回傳【true_random_SystemIni】，驗證失敗會回應破掉的字串
    /// </summary>
    /// <param name="userId">使用者帳號</param>
    /// <param name="password">使用者密碼</param>
    /// <param name="sSelect">是否為第一次跳轉【true】應用程式按網頁中的【true】，其餘為【""】</param>
    private string AjaxCallBack(string userId, string password, string sSelect)
    {
        string sReturnValue = "";

        // The checks below are each guarded by sReturnValue being empty, so only the first branch
        // that matches sets the reply.
        switch (SignOn(Text.SecureText(userId), Text.SecureText(password)))              // 先驗證帳號密碼
        {
            case "true":
                UserInfo.UserLogin(Text.SecureText(userId), sSelect);
                // 得到密碼驗證成功
                if (sReturnValue == "" && userId.ToUpper() == password.ToUpper())
                {
                    //密碼等於帳號，需提示使用者進行密碼更改
                    string sUrl = ProjSettings.ResoveURL(string.Format("Modules/Main/ShowModalDialog.aspx?url={0}",
                        UrlEncode(ProjSettings.ResoveURL(string.Format("Modules/Main/dw/ChangePwd.aspx?st_no={0}",
                        UrlEncode(Text.SecureText(userId))), this.Page))), this.Page); // 連結至開啟DIALOG開啟更改密碼的畫面
                    sReturnValue = "changePWD," + sUrl;
                }
                // 得到系統有多套，而且沒有預設跳至哪個系統，故需自行選擇進入哪個系統
                if (sReturnValue == "" && UserInfo.GetCurrent().login_SysType.Contains(',') && sSelect == "")
                {
                    sReturnValue = "<select  id='ddlSystype'><option value=''></option>";

                    // 改寫以資料庫撈取系統
                    DB oDB = DB.CreateDB(ProjSettings.GetOdbcConnSettings());
                    string sSql = "";
                    sSql += " select ";
                    sSql += " INI_SYSTYPE ,INI_SYSNAME";
                    sSql += " from SYS_INI ";
                    sSql += " order by INI_SYSTYPE ";
                    DataTable dt = new DataTable();
                    // If the query fails, the reply is only the empty first option and the closing
                    // tag.
                    if (oDB.Query(ref dt, sSql))
                        foreach (DataRow dr in dt.Rows)
                            foreach (string sKind in UserInfo.GetCurrent().login_SysType.Split(','))
                                if (sKind == dr["INI_SYSTYPE"].ToString())
                                    sReturnValue += "<option value='" + dr["INI_SYSTYPE"].ToString() + "'>" + dr["INI_SYSNAME"].ToString() + "</option>";

                    sReturnValue += "</select>";
                }
                // 此系統有兩個以上的系統，且客戶端已經選過要進入的系統
                if (sReturnValue == "" && UserInfo.GetCurrent().login_SysType.Contains(',') && sSelect != "")
                {
                    // The reply has the form "true_<code>_<system>", and the code is the one
                    // doLogIn later looks up together with the user id.
                    sReturnValue = "true_" + GiveConfirmCode(userId) + "_" + sSelect;
                }
                // 此系統只有一個系統
                if (sReturnValue == "" && !UserInfo.GetCurrent().login_SysType.Contains(','))
                {
                    sReturnValue = "true_" + GiveConfirmCode(userId) + "_" + UserInfo.GetCurrent().login_SysType;
                }
                break;
            // SignOn has no other return value, so there is no default branch.
            case "break":
                sReturnValue = sError;
                break;
        }

        //-- 2013/11/05 修改，因有暫存在session，會導致頁面一直被重新導向，所以登入時先發空值給session
        Session.Clear();

        return sReturnValue;     // 回傳字串
    }

    /// <summary>
    /// 驗證帳號密碼
    /// </summary>
    /// <param name="userId">帳號</param>
    /// <param name="password">密碼</param>
    /// <returns>驗證成功回傳【true】，驗證失敗或資料庫驗證發生錯誤回傳【break】</returns>
    private string SignOn(string userId, string password)
    {
        try
        {
            //-- 將帳號及密碼作一個Query
            DB oDB = DB.CreateDB(ProjSettings.GetOdbcConnSettings());
            string sSql = "";
            sSql += " select ";
            sSql += " UB_PWD as PASSWORD,UB_STARTDATE as STARTDATE, UB_ENDDATE as ENDDATE";
            sSql += " from SYS_USERBASE";
            // The CS_AS collation makes the account match case-sensitive and accent-sensitive in
            // SQL Server.
            sSql += " where UB_USERID collate Chinese_Taiwan_Stroke_CS_AS=? ";

            DataRow dr = null;
            DBParams parameters = new DBParams();
            parameters.Add(new DBParam("@UR_ID", userId));
            if (oDB.Query(ref dr, sSql, parameters.ToArray()) == false)
            {
                // A database error is turned into an exception, which the catch below logs before
                // returning "break"; only a query that fails without an error means the account
                // was not found.
                if (oDB.Exception != null)
                    throw new Exception(oDB.Exception.Message);
                else
                    sError = "查無此帳號！";
                return "break";
            }

            //-- 判斷密碼是否正確
            if (Text.Encryption.AESDecode(dr["PASSWORD"].ToString(), ProjSettings.SystemEncryptkey) != password)
            {
                sError = "密碼錯誤！";
                return "break";
            }

            //-- 判斷帳號是否啟用、或過有效日期
            if (System.Convert.ToInt32(Date.GetCurrentRocDate()) <
                BaseClass.Convert.ChangeType<int>(dr["STARTDATE"].ToString(), 0) || BaseClass.Convert.ChangeType<int>(dr["STARTDATE"].ToString(), 0) == 0)
            {
                sError = "您的帳號尚未啟用！";
                return "break";
            }
            // An ENDDATE that converts to 0 fails this check for any positive current date.
            if (System.Convert.ToInt32(Date.GetCurrentRocDate()) > BaseClass.Convert.ChangeType<int>(dr["ENDDATE"].ToString(), 0))
            {
                sError = "您的帳號已超過有效期限！";
                return "break";
            }
            return "true";
        }
        catch (Exception ex)
        {
            WriteErrorLog(ex);
            return "break";
        }
    }

    /// <summary>
    /// 產生授權碼
    /// </summary>
    /// <param name="userId">使用者帳號</param>
    /// <returns>回傳產生的相關授權碼值</returns>
    private string GiveConfirmCode(string userId)
    {
        // The code is 20 characters long and is saved with the user id, so doLogIn can later match
        // the pair and then delete it.
        string sRadom = GetRandomString(20);
        DB oDB = DB.CreateDB(ProjSettings.GetOdbcConnSettings());
        string sSql = "";
        sSql += " insert into SYS_CONFIRM ( CF_USERID, CF_RADOM  ) values (?,?)";
        DBParams parameters = new DBParams();
        parameters.Add(new DBParam("@CF_USERID", userId));
        parameters.Add(new DBParam("@CF_RADOM", sRadom));
        // The insert adds a row and keeps earlier codes for the same user; doLogIn deletes all of
        // them together.
        oDB.ExecuteSQL(sSql, parameters.ToArray(), true);
        return sRadom;
    }

    /// <summary>
    /// 取得隨機數
    /// </summary>
    /// <param name="length">輸出數字的長度</param>
    /// <returns>隨機數</returns>
    private string GetRandomString(int length)
    {
        string sReturn = "";
        using (RandomNumberGenerator oRd = RandomNumberGenerator.Create())
        {
            for (int i = 0; i < length; i++)
            {
                // Each pass adds one character: a digit for 0, an uppercase letter (from 65) for
                // 1, a lowercase letter (from 97) for 2, so length 20 gives 20 characters.
                switch (GetRandomNumber(oRd, 3))
                {
                    case 0: sReturn += GetRandomNumber(oRd, 10); continue;
                    case 1: sReturn += (char)(65 + GetRandomNumber(oRd, 26)); continue;
                    case 2: sReturn += (char)(97 + GetRandomNumber(oRd, 26)); continue;
                }
            }
        }
        return sReturn;
    }

    /// <summary>
    /// 取得 0 到 max-1 之間的隨機整數
    /// </summary>
    /// <param name="oRd">亂數產生器</param>
    /// <param name="max">上限（不含）</param>
    /// <returns>隨機整數</returns>
    private int GetRandomNumber(RandomNumberGenerator oRd, int max)
    {
        byte[] buffer = new byte[4];
        oRd.GetBytes(buffer);
        // Four random bytes are read as an unsigned integer and reduced modulo max; for example,
        // with max 26 the value 30 gives 4, which the caller turns into 'E' or 'e'.
        return (int)(BitConverter.ToUInt32(buffer, 0) % (uint)max);
    }


    /// <summary>
    /// 登入
    /// </summary>
    /// <param name="userId">使用者帳號</param>
    /// <param name="code">授權碼</param>
    /// <param name="url">轉向的網址</param>
    /// <param name="sSelect">系統啟始值</param>
    private void doLogIn(string userId, string code, string url, string sSelect)
    {
        // 取得網頁要轉跳到哪裡 //
        string teleport = "";
        char[] separator = { '/' };
        string[] currentParts = Request.Url.ToString().Split(separator);
        string[] targetParts = url.Split(separator);
        Uri target;
        // The target is kept only if it is absolute http or https, on the same host, and under the
        // same first path segment as this page; otherwise the user goes to default.htm.
        if (Uri.TryCreate(url, UriKind.Absolute, out target)
            && (target.Scheme == Uri.UriSchemeHttp || target.Scheme == Uri.UriSchemeHttps)
            && string.Equals(target.Host, Request.Url.Host, StringComparison.OrdinalIgnoreCase)
            && currentParts.Length > 3 && targetParts.Length > 3
            && currentParts[3] == targetParts[3])
        {
            teleport = url.ToLower().Contains("login.aspx") ? ProjSettings.ResoveURL("default.htm", this.Page) :
                (url.Contains("first=true") ? url : url + (url.Contains("?") ? "&" : "?") + "first=true");
        }
        else
        {
            teleport = ProjSettings.ResoveURL("default.htm", this.Page);
        }

        // 驗證授權碼是否合法 //
        DB oDB = DB.CreateDB(ProjSettings.GetOdbcConnSettings());
        string sSql = "";
        sSql += " select CF_USERID from SYS_CONFIRM where CF_USERID=? and CF_RADOM=?";
        DBParams parameters = new DBParams();
        parameters.Add(new DBParam("@CF_USERID", userId));
        parameters.Add(new DBParam("@CF_RADOM", code));
        // The user id and the code must match the same SYS_CONFIRM row; Response.Redirect ends the
        // request here, so the deletion below does not run for a failed match.
        if (!oDB.Query(sSql, parameters.ToArray()))
        {
            Response.Redirect(ProjSettings.ResoveURL("Modules/Main/Error.aspx?msg=", this.Page) + UrlEncode("驗證失敗<br/>請重新登入系統")); //-- 導向錯誤頁面
        }

        // 刪除授權碼 //
        sSql = "";
        // Deleting every code for the user makes each code good for a single login and also
        // removes unused codes.
        sSql += " delete from SYS_CONFIRM where CF_USERID=? ";
        parameters = new DBParams();
        parameters.Add(new DBParam("@CF_USERID", userId));
        oDB.ExecuteSQL(sSql, parameters.ToArray(), true);     // 刪除該帳號曾產生出來的授權碼值
        
        // This overload only checks that the account exists; the password was already checked when
        // the code was issued.
        switch (SignOn(Text.SecureText(userId)))
        {
            case "true":
                UserInfo.UserLogin(Text.SecureText(userId), sSelect);
                UserInfo.WriteLog();
                ProjMasterPage.SetLoginSystem(Text.SecureText(userId));

                Response.Redirect(teleport);
                break;
            case "break":
                Response.Redirect(ProjSettings.ResoveURL("Modules/Main/Error.aspx?msg=", this.Page) + UrlEncode(sError)); //-- 導向錯誤頁面
                break;
        }
    }

    /// <summary>
    /// 驗證帳號是否合法
    /// </summary>
    /// <param name="userId">使用者帳號</param>
    /// <returns>合法回傳【true】，不合法回傳【false】，資料庫驗證發生斷掉回傳【break】</returns>
    private string SignOn(string userId)
    {
        // "false" means no matching account was found, while "break" means the query threw or
        // reported an error, which is logged.
        try
        {
            //-- 將帳號作一個Query
            DB oDB = DB.CreateDB(ProjSettings.GetOdbcConnSettings());
            string sSql = "";
            sSql += " select ";
            sSql += " UB_USERID";
            sSql += " from SYS_USERBASE";
            sSql += " where UB_USERID collate Chinese_Taiwan_Stroke_CS_AS=? ";

            DBParams parameters = new DBParams();
            parameters.Add(new DBParam("@UB_USERID", userId));

            if (!oDB.Query(sSql, parameters.ToArray()))
            {
                if (oDB.Exception != null)
                    throw new Exception(oDB.Exception.Message);
                else
                    return "false";
            }

            return "true";
        }
        catch (Exception ex)
        {
            WriteErrorLog(ex);
            return "break";
        }
    }


    #endregion
}
