/*
 * Builds an SQL ORDER BY string from comma-separated column, alias and direction settings, which
 * the host sets before Page_Load. On the first request Page_Load checks that the lists line up and
 * holds valid values. Any error is written to ltrHtml and setup stops. Otherwise the settings are
 * copied into hidden inputs with OldValue attributes, and the generated text goes into both
 * hidOldText and hidNewText. Text later returns hidNewText if IsOrderTextValid accepts it, falls
 * back to hidOldText, and otherwise returns an empty string.
 */
using System;

public partial class Common_UserControls_sqlOrderString : System.Web.UI.UserControl
{
    private string _Column = "";
    public bool _OnlyColumn = false;
    /// <summary>
    /// 直接帶入欄位,Default：False
    /// </summary>
    public bool OnlyColumn
    {
        set { _OnlyColumn = value; }
    }

    private string _ColumnName = "";
    /// <summary>
    /// 欄位名稱
    /// </summary>
    public string Column
    {
        set { _Column = value; }
    }

    
    private string _Order = "";
    /// <summary>
    /// 欄位別名
    /// </summary>
    public string ColumnName
    {
        set { _ColumnName = value; }
    }

    /// <summary>
    /// asc,desc
    /// </summary>
    public string Order
    {
        set { _Order = value; }
    }


    /// <summary>
    /// Sql - 排序字串
    /// </summary>
    public string Text
    {
        get
        {
            // Text prefers the posted hidNewText, falls back to the text generated on first load,
            // and returns "" when both fail.
            if (IsOrderTextValid(hidNewText.Value)) return hidNewText.Value;
            if (IsOrderTextValid(hidOldText.Value)) return hidOldText.Value;
            return "";
        }
    }

    /// <summary>
    /// 檢查排序字串只包含原設定的欄位與asc,desc
    /// </summary>
    private bool IsOrderTextValid(string text)
    {
        // An optional leading "order by" (8 characters, any case) is removed, and an empty
        // remainder is rejected.
        if (text == null) return false;
        string body = text.Trim();
        if (body.StartsWith("order by", StringComparison.OrdinalIgnoreCase))
            body = body.Substring(8);
        if (body.Trim() == "") return false;

        // Allowed names come from the OldValue attribute set in Page_Load, or from _Column when
        // that attribute is absent. Matching is exact and case-sensitive, with no trimming.
        string allowed = hidColumn.Attributes["OldValue"];
        string[] columns = (allowed ?? _Column).Split(',');
        foreach (string item in body.Split(','))
        {
            string part = item.Trim();
            // Each part must start with "[" and contain a later "]". The name between them must be
            // an allowed column, and whatever follows may only be empty, asc or desc. For example,
            // with columns "a,b", " order by [a] desc,[b] " passes, while "[c]" or "[a] x" fails.
            int end = part.LastIndexOf(']');
            if (!part.StartsWith("[") || end < 1) return false;
            if (Array.IndexOf(columns, part.Substring(1, end - 1)) < 0) return false;
            string dir = part.Substring(end + 1).Trim().ToLower();
            if (dir != "" && dir != "asc" && dir != "desc") return false;
        }
        return true;
    }





    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            string strErrMsg = "";

            // In this mode Order is not checked, and the text carries neither "order by" nor
            // directions.
            if (_OnlyColumn) //直接帶入欄位
            {
                // An empty ColumnName splits into one element, so a single column with no alias
                // passes this count check.
                if (_Column.Split(',').Length != _ColumnName.Split(',').Length)
                    strErrMsg = "Column ColumnName 兩個屬性值的逗點分隔數量須相等";
                else
                {
                    //檢查欄位名稱不可為空
                    for (int i = 0; i < _Column.Split(',').Length; i++)
                        if (_Column.Split(',')[i].Trim() == "")
                            strErrMsg = strErrMsg + "Column(逗點分隔)第" + (i + 1) + "個不得為空<br/>";
                }

                // On error the hidden fields are not filled here.
                if (strErrMsg != "")
                {
                    ltrHtml.Text = strErrMsg;
                    return;
                }

                //開始將屬性設定給Hidden
                hidColumn.Value = _Column;
                hidColumn.Attributes["OldValue"] = _Column;
                hidColumnName.Value = _ColumnName;
                hidColumnName.Attributes["OldValue"] = _ColumnName;
                hidOrder.Value = _Order.ToLower();
                hidOrder.Attributes["OldValue"] = _Order.ToLower();

                string strOldText = "";
                // For example, Column "a,b" gives "[a],[b]".
                for (int i = 0; i < _Column.Split(',').Length; i++)
                {
                    if (i != 0) strOldText += ",";
                    strOldText += "[" + _Column.Split(',')[i] + "]";
                }

                hidOldText.Value = strOldText;
                hidNewText.Value = strOldText;
            }
            else
            {
                //檢查欄位名稱,排序數量須相同
                if (_Column.Split(',').Length == _ColumnName.Split(',').Length
                    && _Column.Split(',').Length == _Order.Split(',').Length
                    && _ColumnName.Split(',').Length == _Order.Split(',').Length)
                {
                    //檢查欄位名稱不可為空
                    for (int i = 0; i < _Column.Split(',').Length; i++)
                        if (_Column.Split(',')[i].Trim() == "")
                            strErrMsg = strErrMsg + "Column(逗點分隔)第" + (i + 1) + "個不得為空<br/>";

                    //排序名稱只能輸入asc,desc
                    for (int i = 0; i < _Order.Split(',').Length; i++)
                        if (_Order.Split(',')[i].Trim().ToLower() != "asc" && _Order.Split(',')[i].Trim().ToLower() != "desc" && _Order.Split(',')[i].Trim() != "")
                            strErrMsg = strErrMsg + "Order(逗點分隔)第" + (i + 1) + "個須為asc或desc或為空<br/>";
                }
                else
                {
                    // This message replaces the per-item checks, which run only when the counts
                    // match.
                    strErrMsg = "Column ColumnName Order三個屬性值的逗點分隔數量須相等";
                }

                if (strErrMsg != "")
                {
                    ltrHtml.Text = strErrMsg;
                    return;
                }

                //開始將屬性設定給Hidden
                hidColumn.Value = _Column;
                hidColumn.Attributes["OldValue"] = _Column;
                hidColumnName.Value = _ColumnName;
                hidColumnName.Attributes["OldValue"] = _ColumnName;
                hidOrder.Value = _Order.ToLower();
                hidOrder.Attributes["OldValue"] = _Order.ToLower();

                // Only desc is written out, because asc is the default. For example, Column "a,b"
                // with Order "desc," gives " order by [a] desc,[b] ", which IsOrderTextValid
                // accepts.
                string strOldText = " order by ";
                for (int i = 0; i < _Column.Split(',').Length; i++)
                {
                    if (i != 0) strOldText += ",";
                    strOldText += "[" + _Column.Split(',')[i] + "] " + (_Order.Split(',')[i].Trim().ToLower() == "desc" ? "desc" : "");
                }

                hidOldText.Value = strOldText;
                hidNewText.Value = strOldText;
            }
        }

    }
}
