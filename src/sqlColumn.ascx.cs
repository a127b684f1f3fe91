/*
 * Lets a page pick which columns to show and their sort order, keeping the choices in hidden
 * fields. On the first request, Page_Load checks the comma-separated property lists. If any check
 * fails, it shows the error text and stops. Otherwise it writes the lists as attributes on
 * hidColumn and hidOrder and sets their values to a bracketed column list and an "order by"
 * clause. On postback it restores those attributes from JSON in hidColumnAttr and hidOrderAttr.
 * ColumnText and OrderText return the hidden values only when they match the expected shape, and
 * an empty string otherwise.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Script.Serialization;
using System.Text.RegularExpressions;
using BaseClass.Data;

public class Common_UserControls_sqlColumn : System.Web.UI.UserControl
{
    protected HtmlInputHidden hidColumn;
    protected HtmlInputHidden hidOrder;
    protected HtmlInputHidden hidColumnAttr;
    protected HtmlInputHidden hidOrderAttr;
    protected Literal ltrHtml;

    # region propety

    /// <summary>
    /// All starts the shown columns from AllColumn, Default from DefaultColumn.
    /// </summary>
    public enum ColumnShowTypes
    {
        All, Default
    };

    /// <summary>
    /// Column lists and their display names are comma-separated and paired by position, as are
    /// order columns, names and directions.
    /// </summary>
    private string _sCol = "";
    private string _sColNa = "";
    private string _sDCol = "";
    private string _sDColNa = "";
    private string _oCol = "";
    private string _oColNa = "";
    private string _Order = "";
    private ColumnShowTypes _showType;

    public ColumnShowTypes ColumnShowType
    {
        set { _showType = value; }
    }
    public string AllColumn
    {
        set { _sCol = value; }
    }

    public string AllColumnName
    {
        set { _sColNa = value; }
    }

    public string DefaultColumn
    {
        set { _sDCol = value; }
    }

    public string DefaultColumnName
    {
        set { _sDColNa = value; }
    }

    public string OrderColumn
    {
        set { _oCol = value; }
    }

    public string OrderColumnName
    {
        set { _oColNa = value; }
    }

    public string Order
    {
        set { _Order = value; }
    }

    public string ColumnText
    {
        // Accepts an empty value or bracketed names separated by commas with optional spaces;
        // "[A], [B]" passes, while "A,B" or "[A];x" returns "". \z anchors the match at the very
        // end of the string.
        get { return MatchesFormat(hidColumn.Value, @"^\s*(\[[^\]]*\]\s*(,\s*\[[^\]]*\]\s*)*)?\z") ? hidColumn.Value : ""; }
    }

    public string OrderText
    {
        // Matching ignores case; " order by [A] desc,[B] " passes, and each name may be followed
        // only by asc, desc or nothing.
        get { return MatchesFormat(hidOrder.Value, @"^\s*(order\s+by\s+\[[^\]]*\]\s*(asc|desc)?\s*(,\s*\[[^\]]*\]\s*(asc|desc)?\s*)*)?\z") ? hidOrder.Value : ""; }
    }

    private static bool MatchesFormat(string sText, string sPattern)
    {
        // A null value is treated as empty, which both patterns accept because their whole body is
        // optional.
        return Regex.IsMatch(sText ?? "", sPattern, RegexOptions.IgnoreCase);
    }

    # endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            string sCheck = "";
            // Split on an empty string yields one empty element, so an empty AllColumn and
            // AllColumnName have equal counts, but the blank check below then reports entry 1 as
            // empty; AllColumn is therefore required.
            if (_sCol.Split(',').Length != _sColNa.Split(',').Length)
            {
                sCheck += "AllColumn AllColumnName 兩個屬性值的逗點分隔數量須相等<br/>";
            }
            else
            {
                for (int i = 0; i < _sCol.Split(',').Length; i++)
                {
                    if (_sCol.Split(',')[i].Trim() == "")
                        sCheck += "AllColumn(逗點分隔)第" + (i + 1) + "個不得為空<br/>";
                }
            }

            if (_sDCol.Split(',').Length != _sDColNa.Split(',').Length)
            {
                sCheck += "DefaultColumn DefaultColumnName 兩個屬性值的逗點分隔數量須相等<br/>";
            }
            else
            {
                // Unlike AllColumn, an entirely blank DefaultColumn is allowed, because the
                // per-entry blank check is skipped.
                if (_sDCol.Trim() != "")
                {
                    for (int i = 0; i < _sDCol.Split(',').Length; i++)
                    {
                        if (_sDCol.Split(',')[i].Trim() == "")
                            sCheck += "DefaultColumn(逗點分隔)第" + (i + 1) + "個不得為空<br/>";
                    }
                }
            }

            //OrderColumn OrderColumnName Order三個屬性值的逗點分隔數量須相等
            if ((_oCol.Split(',').Length == _oColNa.Split(',').Length) &&
                (_oCol.Split(',').Length == _Order.Split(',').Length) &&
                (_oColNa.Split(',').Length == _Order.Split(',').Length))
            {
                for (int i = 0; i < _oCol.Split(',').Length; i++)
                {
                    // All three empty still count one element each, so this loop reports entry 1;
                    // OrderColumn is required, while blank Order entries mean no direction.
                    if (_oCol.Split(',')[i].Trim() == "")
                        sCheck += "OrderColumn(逗點分隔)第" + (i + 1) + "個不得為空<br/>";
                }

                for (int i = 0; i < _Order.Split(',').Length; i++)
                {
                    if (!(_Order.Split(',')[i].Trim().ToLower() == ("asc") ||
                       _Order.Split(',')[i].Trim().ToLower() == ("desc") ||
                       _Order.Split(',')[i].Trim() == ""))
                        sCheck += "Order(逗點分隔)第" + (i + 1) + "個須為asc或desc或為空<br/>";
                }
            }
            else
            {
                sCheck += "OrderColumn OrderColumnName Order三個屬性值的逗點分隔數量須相等<br/>";
            }

            if (sCheck != "")//表示檢查有錯誤
            {
                ltrHtml.Text = sCheck;
                return;
            }

            #region 設定從外部傳入的屬性值

            // Each Value/OldValue pair starts with the same input so both can be compared later.
            hidColumn.Attributes["All-Col-Value"] = _sCol;
            hidColumn.Attributes["All-Col-OldValue"] = _sCol;
            hidColumn.Attributes["All-Name-Value"] = _sColNa;
            hidColumn.Attributes["All-Name-OldValue"] = _sColNa;
            hidColumn.Attributes["Default-Col-Value"] = _sDCol;
            hidColumn.Attributes["Default-Col-OldValue"] = _sDCol;
            hidColumn.Attributes["Default-Name-Value"] = _sDColNa;
            hidColumn.Attributes["Default-Name-OldValue"] = _sDColNa;
            hidColumn.Attributes["ShowType"] = _showType.ToString();

            string sText = "";
            string sArrColumn = "";
            switch(_showType)
            {
                case ColumnShowTypes.All: 
                    sArrColumn = _sCol;
                    break;
                case ColumnShowTypes.Default:
                    sArrColumn = _sDCol;
                    break;
            }
            
            // Entries are not trimmed: "A,B" gives "[A],[B]", and "A, B" gives "[A],[ B]".
            for (int i = 0; i < sArrColumn.Split(',').Length; i++)
            {
                if (i != 0)
                    sText += ",";

                sText += "[" + sArrColumn.Split(',')[i] + "]";
            }

            hidColumn.Attributes["OldText"] = sText;
            hidColumn.Attributes["NewText"] = sText;
            hidColumn.Attributes["Color"] = "";
            hidColumn.Value = sText;


            hidOrder.Attributes["Order-Col-Value"] = _oCol;
            hidOrder.Attributes["Order-Col-OldValue"] = _oCol;
            hidOrder.Attributes["Order-Name-Value"] = _oColNa;
            hidOrder.Attributes["Order-Name-OldValue"] = _oColNa;
            hidOrder.Attributes["Order-Value"] = _Order.ToLower();
            hidOrder.Attributes["Order-OldValue"] = _Order.ToLower();

            //依照輸入的參數設定order text
            string sOrderText = " order by ";
            for (int i = 0; i < _oCol.Split(',').Length; i++)
            {
                if (i != 0)
                    sOrderText += ",";

                // Only "desc" is written after the name; "asc" or blank leave just "] ". For
                // OrderColumn "A,B" and Order "desc,", the result is " order by [A] desc,[B] ".
                sOrderText += "[" + _oCol.Split(',')[i] + "] " + (_Order.Split(',')[i].Trim().ToLower() == ("desc") ? "desc" : "");
            }
            hidOrder.Attributes["OldText"] = sOrderText;
            hidOrder.Attributes["NewText"] = sOrderText;
            hidOrder.Attributes["Color"] = "";
            hidOrder.Value = sOrderText;
            #endregion
        }
        else
        {
            #region 將儲存資料轉成物件
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            // The postback path expects a JSON array whose first object holds the saved
            // attributes; keys missing from it are restored as "".
            List<Dictionary<string, string>> dictHidColumns = serializer.Deserialize<List<Dictionary<string, string>>>(hidColumnAttr.Value);
            Dictionary<string, string> dictColumnVals = dictHidColumns[0];

            foreach (string sKeys in new string[] { "All-Col-Value", "All-Col-OldValue", "All-Name-Value", "All-Name-OldValue", 
            "Default-Col-Value", "Default-Col-OldValue", "Default-Name-Value","Default-Name-OldValue", "ShowType", "OldText", "NewText", "Color"})
            {
                string sVal = "";
                hidColumn.Attributes[sKeys] = dictColumnVals.TryGetValue(sKeys, out sVal) ? sVal : "";
            }


            // Restores the order attributes from hidOrderAttr in the same way, using the keys set
            // on the first request.
            List<Dictionary<string, string>> dictHidOrders = serializer.Deserialize<List<Dictionary<string, string>>>(hidOrderAttr.Value);
            Dictionary<string, string> dictOrderVals = dictHidOrders[0];

            foreach (string sKeys in new string[] { "Order-Col-Value", "Order-Col-OldValue", "Order-Name-Value","Order-Name-OldValue", 
            "Order-Value", "Order-OldValue", "OldText", "NewText", "Color"})
            {
                string sVal = "";
                hidOrder.Attributes[sKeys] = dictOrderVals.TryGetValue(sKeys, out sVal) ? sVal : "";
            }
            #endregion
        }
    }
}
