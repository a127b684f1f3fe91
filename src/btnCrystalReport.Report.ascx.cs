/*
 * Holds the settings for one report and turns them into a client script. CrsSetting copies the
 * file, name, path, type and context from a CROBJECT into the public properties. CrsRedirect
 * assembles a script block from those properties and stores it in the hidParam hidden field. The
 * script starts with whatever CrsWindow holds, then either calls ShowReport with the report file
 * and name or opens the current month's PDF in a sized popup window.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using BaseClass;
using BaseClass.Data;
using System.Data;

public partial class Common_UserControls_btnCrystalReport : ProjBaseControlPage
{
    private string _sReportFile;
    private string _sReportName;
    private string _sReportPath;
    private string _sReportType;
    private string _sSearchSql;
    private bool _bOutPutPDF;
    private DataTable _dtDataSource;
    private string _sWindow;
    /// <summary>
    /// Starts as an empty SqlParams, so CrsParam returns an object even if it is never assigned.
    /// </summary>
    private SqlParams _SearchParam = new SqlParams();

    /// <summary>
    /// 報表檔名
    /// </summary>
    public string CrsReportFile
    {
        get { return _sReportFile; }
        set { _sReportFile = value; }
    }

    /// <summary>
    /// 報表顯示名稱
    /// </summary>
    public string CrsReportName
    {
        get { return _sReportName; }
        set { _sReportName = value; }
    }

    /// <summary>
    /// 報表路徑
    /// </summary>
    public string CrsReportPath
    {
        get { return _sReportPath; }
        set { _sReportPath = value; }
    }

    /// <summary>
    /// 報表類型
    /// </summary>
    public string CrsReportType
    {
        get { return _sReportType; }
        set { _sReportType = value; }
    }

    /// <summary>
    /// 報表內容
    /// </summary>
    public string CrsContext
    {
        // The context text is kept in the search-SQL field.
        get { return _sSearchSql; }
        set { _sSearchSql = value; }
    }

    /// <summary>
    /// 資料內容
    /// </summary>
    public DataTable CrsDataSource
    {
        get { return _dtDataSource; }
        set { _dtDataSource = value; }
    }

    /// <summary>
    /// 資料組態
    /// </summary>
    public SqlParams CrsParam
    {
        get { return _SearchParam; }
        set { _SearchParam = value; }
    }

    /// <summary>
    /// 執行視窗
    /// </summary>
    public string CrsWindow
    {
        get { return _sWindow; }
        set { _sWindow = value; }
    }

    /// <summary>
    /// 輸出成PDF
    /// </summary>
    public bool CrsOutPutPDF
    {
        get { return _bOutPutPDF; }
        set { _bOutPutPDF = value; }
    }

    /// <summary>
    /// 設定報表
    /// </summary>
    public void CrsSetting(CROBJECT obj)
    {
        // Only these five values are copied; the data source, parameters, window script and PDF
        // flag keep their current values.
        CrsReportFile = obj.REP_FILE;
        CrsReportName = obj.REP_NAME;
        CrsReportPath = obj.REP_PATH;
        CrsReportType = obj.REP_TYPE;
        CrsContext = obj.REP_CONTEXT;
    }

    /// <summary>
    /// 呼叫水晶報表
    /// </summary>
    public void CrsRedirect()
    {
        string ParamWindows = "";
        string sYM = DateTime.Now.ToString("yyyyMM");
        // The PDF path sits under a yyyyMM folder for the current month, e.g. "202401/name.PDF".
        string sReportFile = sYM + "/" + CrsReportFile + ".PDF";

        // A path value of exactly "0" selects the ShowReport call, and any other value, including
        // null, takes the popup branch.
        if (_sReportPath == "0")
        {
            ParamWindows = "<script language='javascript'>";
            // CrsWindow is inserted as raw script ahead of the call, so it runs first.
            ParamWindows += CrsWindow;
            ParamWindows += string.Format("ShowReport('{0}', '{1}');", CrsReportFile, CrsReportName);
            ParamWindows += "</script>";
        }
        else
        {
            ParamWindows += "<script language='javascript'>";
            ParamWindows += CrsWindow;
            // The popup's height, width, left and top come from GetHeight, GetWidth, GetLeft and
            // GetTop, and the window name is the report name.
            ParamWindows += "window.open('" + sReportFile + "', '" + CrsReportName + "','height=" + GetHeight() + ",width=" + GetWidth() + ",toolbar=no,directories=no,menubar=no,resizable=yes,location=no,left=" + GetLeft() + ",top=" + GetTop() + "');";
            ParamWindows += @"</script>";
        }
        // The script is only stored in the hidden field's value; this method writes nothing to the
        // page itself.
        hidParam.Value = ParamWindows;
    }
}
