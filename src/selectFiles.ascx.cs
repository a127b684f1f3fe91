/*
 * Shows and manages the files attached to one key. On every request, Page_Load configures the
 * browse image with attributes and an onclick that opens the file-register dialog for KeyType and
 * KeyValue. It also copies eventFileSn into the hidden serial field. On the first request it fills
 * divFileList: in New mode, GetListHtmlNew lists files by the comma-wrapped serials in
 * eventFileSn; otherwise GetListHtml lists the files stored under the key type and value. Both
 * methods pass each T_FILES row to GetFileHtml, which renders a span with links and, outside View
 * mode, a delete image.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BaseClass;
using BaseClass.Data;
using System.Data;


public partial class Common_UserControls_selectFiles : ProjBaseControlPage
{
    private string eMode;
    /// <summary>
    /// Serials must be wrapped in commas at both ends, as GetListHtmlNew requires.
    /// </summary>
    private string eFileSn;
    private string eKeyType;
    private string eKeyValue;
    private string eSelect;

    /// <summary>
    /// 操作模式
    /// </summary>
    public string eventMode
    {
        get { return eMode; }
        set { eMode = value; }
    }

    /// <summary>
    /// 已附檔刪除的編號，連號時兩端要帶逗號。例：,1,2,5,
    /// </summary>
    public string eventFileSn
    {
        get { return eFileSn; }
        set { eFileSn = value; }
    }

    /// <summary>
    /// 上傳Key值類型
    /// </summary>
    public string KeyType
    {
        get { return eKeyType; }
        set { eKeyType = value; }
    }

    /// <summary>
    /// 上傳Key值內容
    /// </summary>
    public string KeyValue
    {
        get { return eKeyValue; }
        set { eKeyValue = value; }
    }

    /// <summary>
    /// 控制項選取的內容
    /// </summary>
    public string ItemSelect
    {
        get { return eSelect; }
        set { eSelect = value; }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        imgBrowseFiles.Attributes["KindType"] = KindType;
        imgBrowseFiles.Attributes["FileExts"] = FileExts;
        // The client IDs of the list container and the hidden serial field are placed on the
        // image, along with the mode.
        imgBrowseFiles.Attributes["sId"] = divFileList.ClientID;
        imgBrowseFiles.Attributes["sIds"] = hidFileSn.ClientID;
        imgBrowseFiles.Attributes["eMode"] = eMode;
        imgBrowseFiles.Attributes["Src"] = ProjSettings.ResoveURL("Images/Button/BApplyButton.gif", this.Page);
        imgBrowseFiles.Attributes["title"] = "檔案庫";
        // The dialog URL is encoded and quoted as the first OpenWindow argument.
        imgBrowseFiles.Attributes["onclick"] = string.Format("OpenWindow('{0}',{1},'{2}',{3},{4},{5});", HttpUtility.UrlEncode(ProjSettings.ResoveURL("Modules/Main/dwFileRegister.aspx?KeyType=" + KeyType + "&KeyValue=" + KeyValue + "&UpdateMode=Select", this.Page)), 700, "檔案庫", 0.5, 0.5, 0);
        imgBrowseFiles.Attributes["onmouseover"] = "this.style.borderColor = '#F7F7EF';";
        imgBrowseFiles.Attributes["onmouseout"] = "this.style.borderColor = 'white';";

        //初始化參數
        hidFileSn.Value = eFileSn;

        //顯示已附檔
        if (!IsPostBack)
        {
            divFileList.InnerHtml = "";
            // For the 文號 key type with an empty value, the mode becomes View and the browse image
            // is hidden. Because eMode is now View, the check below also takes the GetListHtml
            // branch.
            if (KeyType == "文號" && KeyValue == "")
            {
                eMode = UpdateMode.View;
                imgBrowseFiles.Visible = false;
                divFileList.InnerHtml = GetListHtml(eMode, KeyType, KeyValue);
            }
            if (eMode != UpdateMode.New)
                divFileList.InnerHtml = GetListHtml(eMode, KeyType, KeyValue);
            else
                divFileList.InnerHtml = GetListHtmlNew(eFileSn);
        }
    }

    #region 檔案庫

    #region GetListHtml 測試檔案 - 產生清單的Html
    /// <summary>
    /// 附檔 - 取得T_FILE檔案庫中的檔案清單Html(操作模式 - 刪除檔案)
    /// </summary>
    private string GetListHtml(string pmode, string pKeyType, string pKeyValue)
    {
        string sResult = "";
        string sql = "";
        DB myDB = DB.CreateDB(ProjSettings.GetOdbcConnSettings(ProjSettings.DsnKinds.Local));
        DataTable recordset = new DataTable();
        DBParams param = new DBParams();
        int iIndexNo = 1;

        //抓取T_FILE檔案庫中該類的檔案(一個類只有一條SQL)
        sql = "";
        sql += " select ";
        sql += " *";
        sql += " from T_FILES";
        // This branch lists files of this type whose FS_KEY belongs to a T_MAIL_CONTROL row for
        // the session's ViewMc_csmoid and UnitSn, dated in the current year (the year DATEDIFF is
        // zero). Both session entries must be present, and UnitSn must parse as an integer.
        if (pKeyType == "文號" && pKeyValue == "")
        {
            sql += " where FS_TYPE = ?";
            sql += " and FS_KEY in (select MC_ID from T_MAIL_CONTROL where MC_CSMOID = ? and MC_UNITSN = ? AND  DATEDIFF('yyyy',MC_DATE,Now) =0 )";
            sql += " order by FS_INT_KEY";
            param.Add(new DBParam("@FS_TYPE", pKeyType));
            param.Add(new DBParam("@MC_CSMOID", HttpContext.Current.Session["ViewMc_csmoid"].ToString()));
            param.Add(new DBParam("@MC_UNITSN", int.Parse(Session["UnitSn"].ToString())));
        }
        else
        {
            sql += " where FS_TYPE = ?";
            sql += " and FS_KEY = ?";
            sql += " order by FS_INT_KEY";
            param.Add(new DBParam("@FS_TYPE", pKeyType));
            param.Add(new DBParam("@FS_KEY", pKeyValue));
        }

        // Numbering starts at 1 here and rises by one per row, and a failed query returns an empty
        // string.
        if (myDB.Query(ref recordset, sql, param.ToArray()))
        {
            foreach (DataRow dr in recordset.Rows)
            {
                sResult += GetFileHtml(converObject.ConvertToString(dr["FS_OLD_FILENAME"]), converObject.ConvertToString(dr["FS_NEW_FILENAME"]), iIndexNo, pmode, converObject.ConvertToString(dr["FS_SN"]));
                iIndexNo = iIndexNo + 1;
            }
        }
        return sResult;
    }

    #endregion

    #region GetListHtmlNew 測試檔案 - 操作模式為新增時，產生清單的Html
    /// <summary>
    /// 派文 - 取得T_FILE檔案庫中的檔案清單Html(操作模式 - 新增檔案)
    /// </summary>
    private string GetListHtmlNew(string lista)
    {
        string sResult = "";
        DB myDB = DB.CreateDB(ProjSettings.GetOdbcConnSettings(ProjSettings.DsnKinds.Local));
        DataTable recordset = new DataTable();
        DBParams param = new DBParams();
        int iIndexNo = 0;

        //抓取T_FILE檔案庫中該類的檔案(多個lista一起查，有幾個lista循環幾次)
        string addSql = "";
        // The loop stops before the last split element, so the list must end with a comma. For
        // example, ",1,2,5," splits into "", "1", "2", "5", "" (length 5); i runs from 0 to 3, the
        // empty first element is skipped, and addSql becomes "?,?,?". Without the trailing comma,
        // "1,2" would read only "1".
        for (int i = 0; i < lista.Split(',').Length - 1; i++)
        {

            if (lista.Split(',')[i] != "")
            {
                addSql += "?";
                param.Add(new DBParam("@FS_SN", lista.Split(',')[i]));
                // A comma follows every marker except the one at the last index the loop reads.
                if (i + 1 < lista.Split(',').Length-1)
                {
                    addSql += ",";
                }
            }

        }
        string sql = "";

        //抓取T_FILE檔案庫中該類的檔案
        sql = "";
        sql += " select ";
        sql += "*";
        sql += " from T_FILES";
        sql += " where FS_SN in (" + addSql + ")";
        // Rows flagged FS_DELETED 'Y' are left out, and items in this path are numbered from 0.
        sql += " and FS_DELETED <> 'Y'";
        sql += " order by FS_INT_KEY";
        if (myDB.Query(ref recordset, sql, param.ToArray()))
        {
            foreach (DataRow dr in recordset.Rows)
            {
                // The delete-image decision uses the eMode field, not a parameter.
                sResult += GetFileHtml(converObject.ConvertToString(dr["FS_OLD_FILENAME"]), converObject.ConvertToString(dr["FS_NEW_FILENAME"]), iIndexNo, eMode, converObject.ConvertToString(dr["FS_SN"]));
                iIndexNo = iIndexNo + 1;
            }
        }
        return sResult;
    }

    #endregion

    #region GetFileHtml 依模式產生檔案Html
    /// <summary>
    /// 依模式產生檔案Html
    /// </summary>
    public string GetFileHtml(string sFilename, string sFilepath, int iIndexNo, string pmode, string sSn)
    {
        string sResult = "";
        // ResolveUrl resolves the stored file path relative to this control.
        string sUrl = ResolveUrl(sFilepath);
        // The span ID carries the index, which the delete image passes back to DeleteFile.
        sResult = "<span id=spanFiles" + iIndexNo + " style='border: solid 1px #CCCCCC; background-color: #cccccc; padding: 2px; display: inline-block;zoom: 1;*display: inline;margin:1px;'>";
        // A download link appears only when KindType contains that text, and the file name is
        // HTML-encoded in both links.
        if (KindType.IndexOf("附件") >= 0)   // 附件要下載
            sResult += "<a  href='" + sUrl + "' target='_blank'>" + HttpUtility.HtmlEncode(sFilename) + "</a>";

        // IndexOf greater than 0 means a path starting with ".PDF" gets no preview link.
        if (sFilepath.ToUpper().IndexOf(".PDF") > 0)   // Viewer 只支援pdf要預覽
            sResult += "<a  href='../../Modules/Main/dwPDFViewer.aspx?FilePath=" + HttpUtility.UrlEncode(sUrl) + "&ReadOnly=Y' target='_blank'>" + HttpUtility.HtmlEncode(sFilename) + "</a>";

        // Outside View mode a delete image is appended. Its onclick passes DeleteFile the list
        // container's client ID, this span's ID, the hidden serial field's client ID and the file
        // serial.
        if (pmode != UpdateMode.View)
        {
            sResult += "&nbsp;";
            sResult += "<img style='cursor: pointer;' ";
            sResult += "src='" + ResolveUrl("Images/Basic/CANCEL.BMP") + "' alt='刪除附檔' ";
            sResult += "onclick=\"";
            sResult += "DeleteFile('" + divFileList.ClientID + "','spanFiles" + iIndexNo;
            sResult += "','" + hidFileSn.ClientID + "','" + sSn + "');";
            sResult += "\" />";

        }
        sResult += "</span>";
        return sResult;
    }
    #endregion

    #endregion


    /// <summary>
    /// 設定javascript
    /// </summary>
    public string SetSelectFilesScript()
    {
        string sResult = "";

        // Returns an empty string.
        return sResult;
    }
}
