using System.Web.UI;

/// <summary>
/// 專案使用者控制項基底
/// </summary>
public class ProjBaseControlPage : UserControl
{
    private string _sKindType = "";
    private string _sFileExts = "";

    /// <summary>
    /// 檔案種類
    /// </summary>
    public string KindType
    {
        get { return _sKindType; }
        set { _sKindType = value; }
    }

    /// <summary>
    /// 可選取的副檔名
    /// </summary>
    public string FileExts
    {
        get { return _sFileExts; }
        set { _sFileExts = value; }
    }

    /// <summary>
    /// 報表視窗高度
    /// </summary>
    public int GetHeight()
    {
        return 600;
    }

    /// <summary>
    /// 報表視窗寬度
    /// </summary>
    public int GetWidth()
    {
        return 800;
    }

    /// <summary>
    /// 報表視窗左邊位置
    /// </summary>
    public int GetLeft()
    {
        return 100;
    }

    /// <summary>
    /// 報表視窗上方位置
    /// </summary>
    public int GetTop()
    {
        return 50;
    }
}
