/*
 * Builds a radio list on the first request from the words of one type in the {prefix}_WORD table,
 * honouring a display flag, an optional free-text other choice and an initial selection. Setters
 * store values in fields that Page_Load applies. SelectedValue, RepeatLayout, RepeatColumns and
 * Enabled read back from the live controls, and SelectedValue reads the hidden input hidRdo rather
 * than the radio list. GetDataSource supplies value, text and display columns, and Page_Load adds
 * one item per row. It then sets layout, validation attributes and selection, or shows an error
 * text when no words exist.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BaseClass;
using BaseClass.Data;
using System.Data;

public class Common_UserControls_rdoWordType : System.Web.UI.UserControl
{
    private string _sType = "type";
    private string _sPrefix = "SYS";
    private string _sSelect;
    private string _sWidth = "100%";
    /// <summary>
    /// If left unset, this is the enum's default, RepeatLayout.Table.
    /// </summary>
    private RepeatLayout _RepeatLayout;
    /// <summary>
    /// The list uses ten columns unless RepeatColumns is set before load.
    /// </summary>
    private int _iRepeatColumns = 10;
    private bool _bEnable = true;
    private bool _bEnableOther;
    private bool _bDisabledNoneDisplay;
    private string _cName;
    private bool _bChkEmpty;
    protected RadioButtonList rdoControl;
    protected HtmlInputText txtOther;
    protected HtmlInputHidden hidRdo;
    protected HtmlGenericControl spanError;
    protected HtmlGenericControl divRdo;

    /// <summary>
    /// 取得或設定資料表前綴
    /// </summary>
    public string sPrefix
    {
        get { return _sPrefix; }
        set { _sPrefix = value; }
    }

    /// <summary>
    /// 取得或設定資料類型
    /// </summary>
    public string sType
    {
        get { return _sType; }
        set { _sType = value; }
    }

    /// <summary>
    /// 取得或設定選中的項目
    /// </summary>
    public string SelectedValue
    {
        // hidRdo carries the value, and the code here writes it only when the other choice takes a
        // free-text selection.
        get { return hidRdo.Value; }
        set { _sSelect = value; }
    }

    /// <summary>
    /// 寬度
    /// </summary>
    public string Width
    {
        get { return _sWidth; }
        set { _sWidth = value; }
    }
    /// <summary>
    /// RepeatLayout
    /// </summary>
    public RepeatLayout RepeatLayout
    {
        get { return rdoControl.RepeatLayout; }
        set { _RepeatLayout = value; }
    }

    /// <summary>
    /// RepeatColumns
    /// </summary>
    public int RepeatColumns
    {
        get { return rdoControl.RepeatColumns; }
        set { _iRepeatColumns = value; }
    }

    /// <summary>
    /// 關閉或啟用
    /// </summary>
    public bool Enabled
    {
        get { return rdoControl.Enabled; }
        set { _bEnable = value; }
    }

    /// <summary>
    /// 啟用其它
    /// </summary>
    public bool EnabledOther
    {
        set { _bEnableOther = value; }
    }

    /// <summary>
    /// 完全隱藏，不顯示為灰色
    /// </summary>
    public bool DisabledNoneDisplay
    {
        get { return _bDisabledNoneDisplay; }
        set { _bDisabledNoneDisplay = value; }
    }

    /// <summary>
    /// 指定判斷規則
    /// </summary>
    public string cName
    {
        set { _cName = value; }
    }

    /// <summary>
    /// 指定判斷是否空白
    /// </summary>
    public bool chkEmpty
    {
        set { _bChkEmpty = value; }
    }

    /// <summary>
    /// 畫面載入事件
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            rdoControl.Items.Clear();
            DataTable dt = new DataTable();
            dt = GetDataSource();
            foreach (DataRow dr in dt.Rows)
            {
                rdoControl.Items.Add(new ListItem(dr["text"].ToString(), dr["value"].ToString()));
                // Words whose display flag is "N" are disabled. When DisabledNoneDisplay is false,
                // the word matching the stored selection is instead left enabled, with only a
                // disabled HTML attribute added.
                if (_bDisabledNoneDisplay)
                {
                    if (dr["display"].ToString() == "N")
                    {
                        rdoControl.Items[rdoControl.Items.Count - 1].Enabled = false;
                    }
                }
                else
                {
                    if (dr["display"].ToString() == "N")
                    {
                        if (dr["value"].ToString() == _sSelect)
                        {
                            // 如果是原本被選到的項目灰色顯示
                            rdoControl.Items[rdoControl.Items.Count - 1].Attributes["disabled"] = "disabled";
                        }
                        else
                            rdoControl.Items[rdoControl.Items.Count - 1].Enabled = false;
                    }
                }
            }
            rdoControl.Enabled = _bEnable;
            rdoControl.DataBind();
            rdoControl.Attributes["width"] = _sWidth;
            rdoControl.RepeatLayout = _RepeatLayout;
            rdoControl.RepeatColumns = _iRepeatColumns;
            // The validation attributes go on hidRdo, the input that SelectedValue reads, not on
            // the radio list.
            if (_cName != "")
            {
                hidRdo.Attributes["cName"] = _cName;
            }
            if (_bChkEmpty)
            {
                hidRdo.Attributes["chkEmpty"] = "true";
            }
            hidRdo.Attributes["sType"] = "rdolst";
            // Only an existing value is selected, so an unmatched selection leaves nothing checked
            // at this point.
            for (int i = 0; i < rdoControl.Items.Count; i++)
            {
                if (rdoControl.Items[i].Value == _sSelect)
                {
                    rdoControl.SelectedValue = _sSelect;
                    break;
                }
            }
            // 如果連一個選項都沒有，顯示錯誤訊息
            if (rdoControl.Items.Count == 0)
            {
                rdoControl.Visible = false;
                spanError.Visible = true;
                spanError.InnerText = "尚未建立詞庫";
                return;
            }
            // 如果啟用其它，加一個其它選項 
            if (_bEnableOther)
            {
                rdoControl.Items.Add(new ListItem("其它",
                                                  "other"));
                txtOther.Visible = true;
            }
            // With no stored selection, the first item is checked and the remaining steps are
            // skipped.
            if (_sSelect == null || _sSelect == "")
            {
                rdoControl.Items[0].Selected = true;
                return;
            }
            // A stored value that matched no word is treated as free text, e.g. "abc" checks the
            // other item and puts "abc" into both hidRdo and the text box. Without the other
            // choice, an unmatched value leaves nothing selected.
            if (_bEnableOther && rdoControl.SelectedValue == "")
            {
                rdoControl.Items[rdoControl.Items.Count - 1].Selected = true;
                hidRdo.Value = _sSelect;
                txtOther.Value = _sSelect;
            }
        }
    }

    /// <summary>
    /// 取得資料表內容
    /// </summary>
    private DataTable GetDataSource()
    {
        DataTable dt = new DataTable();
        dt.Columns.Add("value");
        dt.Columns.Add("text");
        dt.Columns.Add("display");
        if (_sType == "type")
        {
            // This placeholder row has no display value, so its display cell reads as an empty
            // string and it is never disabled.
            dt.Rows.Add(new object[] { "type", "<類型>" });
        }
        DataTable dt2 = new DataTable();
        DB myDB = DB.CreateDB(ProjSettings.GetOdbcConnSettings(ProjSettings.DsnKinds.Local));
        string sql = "";
        sql += " select ";
        sql += " WD_CODE,WD_NAME,WD_DISPLAY";
        // The table name is built from the prefix, e.g. the default "SYS" reads SYS_WORD.
        sql += " from " + _sPrefix + "_WORD";
        sql += " where WD_TYPE=?  ";
        // Rows come in WD_ORDER order, after any placeholder row.
        sql += " order by WD_ORDER";
        DBParams param = new DBParams();
        param.Add(new DBParam("@WD_TYPE", _sType));
        // A failed query leaves only the placeholder row for the "type" type, or no rows for any
        // other type.
        if (myDB.Query(ref dt2, sql, param.ToArray()))
        {
            foreach (DataRow dr in dt2.Rows)
            {
                dt.Rows.Add(new object[] { dr["WD_CODE"].ToString(), dr["WD_NAME"].ToString(), dr["WD_DISPLAY"].ToString() });
            }
        }
        return dt;
    }
}
