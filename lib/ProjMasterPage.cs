using System.Web.UI;

/// <summary>
/// 專案主版頁面
/// </summary>
public class ProjMasterPage : MasterPage
{
    /// <summary>
    /// 以目前使用者的系統作為本次 Session 的系統
    /// </summary>
    public static void SetLoginSystem(string userId)
    {
        UserInfo user = UserInfo.GetCurrent();
        if (user != null)
            ProjSettings.SystemKind = user.login_SysType;
    }
}
