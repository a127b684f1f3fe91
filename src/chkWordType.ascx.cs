/*
 * Shows a checkbox list of word entries read from a table named by the prefix plus "_WORD",
 * keeping only rows of the chosen type whose display flag is "Y", ordered by WD_ORDER. The host
 * page sets the properties before load, and they are only stored in fields. Page_Load applies them
 * on the first request only and does nothing on postback. GetDataSource fills a value/text/display
 * table, and Page_Load turns each of its rows into a list item. A panel header gets select-all and
 * clear links, which View mode removes.
 */
#region Using

using System;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using BaseClass.Data;

#endregion

public class Common_UserControls_chkWordType : System.Web.UI.UserControl
{
    protected CheckBoxList chkControl;
    protected HtmlGenericControl spanError;
    protected HtmlInputHidden hidChk;
    protected Panel Panel1;

    /// <summary>
    /// View disables the list, switches it to flow layout and blanks the panel's select-all/clear
    /// links; Check leaves the list editable unless Enabled is false.
    /// </summary>
    public enum SelectMode
    {
        Check = 0,
        View = 1
    };

    private string _sType = "";
    private string _sPrefix = "SYS";
    private string _sSelect = "";
    private string _sWidth = "100%";
    public SelectMode _selectMode;
    private int _iRepeatColumns = 1;
    private bool _bEnable = true;
    private string _cName;
    private bool _bChkEmpty;

    public string sPrefix
    {
        get { return _sPrefix; }
        set { _sPrefix = value; }
    }

    public SelectMode selectMode
    {
        get { return _selectMode; }
        set { _selectMode = value; }
    }

    public string sType
    {
        get { return _sType; }
        set { _sType = value; }
    }

    public string Width
    {
        get { return _sWidth; }
        set { _sWidth = value; }
    }

    /// <summary>
    /// The getter rebuilds _sSelect from the checked items, so a value stored by the setter is
    /// overwritten on the next read; items A, B, C with A and C checked give "A,C". The setter
    /// matters only for preselection in Page_Load, so it must be set before the first load.
    /// </summary>
    public string SelectedValue
    {
        get
        {
            _sSelect = "";
            foreach (System.Web.UI.WebControls.ListItem li in chkControl.Items)
            {
                if (li.Selected)
                {
                    if (_sSelect != "")
                    {
                        _sSelect += "," + li.Value;
                    }
                    else
                    {
                        _sSelect += li.Value;
                    }
                }
            }
            return _sSelect;
        }
        set
        {
            _sSelect = value;
        }
    }

    /// <summary>
    /// The getter reads the live control, but the setter only stores a field that Page_Load copies
    /// on the first request, so setting it later or on postback has no effect.
    /// </summary>
    public int RepeatColumns
    {
        get { return chkControl.RepeatColumns; }
        set
        {
            _iRepeatColumns = value;
        }
    }

    public bool Enabled
    {
        get { return chkControl.Enabled; }
        set { _bEnable = value; }
    }

    /// <summary>
    /// Also used to build the CheckAll function name in the panel header links.
    /// </summary>
    public string chkControlID { get { return chkControl.ClientID; } }

    /// <summary>
    /// Write-only; copied to the cName attribute of hidChk on the first request.
    /// </summary>
    public string cName
    {
        set { _cName = value; }
    }
    /// <summary>
    /// Write-only; when true, hidChk gets chkEmpty="true", and when false no attribute is written.
    /// </summary>
    public bool chkEmpty
    {
        set { _bChkEmpty = value; }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            DataTable dtWordType = new DataTable();
            dtWordType = GetDataSource();

            if (dtWordType.Rows.Count > 0)
            {
                chkControl.Items.Clear();
                //產生每一個Check Box 區塊
                foreach (DataRow myRow in dtWordType.Rows)
                {
                    // Each label carries a hidden input holding the item's value after the text,
                    // and the list item's own value is the same "value" column.
                    chkControl.Items.Add(new ListItem(myRow["text"].ToString() +
                        "<input type='hidden' value='" + myRow["value"].ToString() + "'>", myRow["value"].ToString()));
                }

                chkControl.Enabled = _bEnable;

                if (_selectMode == SelectMode.View)
                {
                    chkControl.Enabled = false;
                    chkControl.RepeatLayout = RepeatLayout.Flow;
                }
                chkControl.DataBind();

                chkControl.Attributes["width"] = _sWidth;
                chkControl.RepeatColumns = _iRepeatColumns;

                // Preselection splits the stored string on commas, so "A,C" checks the items with
                // values A and C; values with no matching item are skipped.
                if(chkControl.Items.Count >0 && _sSelect != "" && _sSelect!=null)
                {
                    foreach (string sSelect in _sSelect.Split(','))
                    {
                        ListItem item;
                        item=chkControl.Items.FindByValue(sSelect);
                        if (item != null)
                        {
                            item.Selected = true;
                        }
                    }
                }
                if (_cName != "")
                    hidChk.Attributes["cName"] = this._cName;
                if (_bChkEmpty)
                    hidChk.Attributes["chkEmpty"] = this._bChkEmpty.ToString().ToLower();

                // hidChk is tagged only when at least one row exists; with no rows the list is
                // hidden and a message is shown in its place.
                hidChk.Attributes["sType"] = "chklst";
            }
            else
            {
                chkControl.Visible = false;
                spanError.Visible = true;
                spanError.InnerText = "尚未建立詞庫";
            }

            // Each link calls a client function whose name is CheckAll followed by the list's
            // client ID, passing true to check all or false to clear all.
            Panel1.GroupingText = 
                "<a href='javascript:void(0);' onclick='CheckAll" + chkControl.ClientID + "(true);return false;'>全選</a>" +
                "&nbsp;&nbsp;" +
                "<a href='javascript:void(0);' onclick='CheckAll" + chkControl.ClientID + "(false);return false;'>取消</a>";

            if (_selectMode == SelectMode.View)
            {
                Panel1.GroupingText = "";
            }
            Panel1.Attributes["width"] = _sWidth;//因為控制自已不能有width了所以搬到Panel
        }
    }

    /// <summary>
    /// Builds a table with columns value, text and display. When sType is "type", it first adds a
    /// row ("type", "&lt;類型&gt;") with an empty display, and database rows follow it.
    /// </summary>
    private DataTable GetDataSource()
    {
        DataTable dtWordType = new DataTable();
        dtWordType.Columns.Add("value");
        dtWordType.Columns.Add("text");
        dtWordType.Columns.Add("display");
        
        //產生「共用」區塊，為了使用時好查詢
        if (_sType == "type")
        {
            dtWordType.Rows.Add("type", "<類型>");
        }

        // The prefix is concatenated into the table name, so only letters, digits and underscore
        // are accepted; "SYS" reads SYS_WORD. Any other prefix returns the table with at most the
        // "type" row.
        if (!System.Text.RegularExpressions.Regex.IsMatch(_sPrefix ?? "", "^[A-Za-z0-9_]+$"))
            return dtWordType;

        DataTable dt = new DataTable();
        DB theDB = DB.CreateDB(ProjSettings.GetOdbcConnSettings(ProjSettings.DsnKinds.Sys));
        string sqlText = "";

        sqlText += " select ";
        sqlText += " WD_CODE,WD_NAME,WD_DISPLAY";
        sqlText += " from " + _sPrefix +"_WORD";
        sqlText += " where WD_TYPE=?  ";
        sqlText += " and  WD_DISPLAY=?  ";
        sqlText += " order by WD_ORDER";

        // The ? placeholders in the query are positional, so the parameters are added in the same
        // order: type first, then the "Y" display flag.
        DBParams theDBParams = new DBParams();
        theDBParams.Add(new DBParam("@WD_TYPE", _sType));
        theDBParams.Add(new DBParam("@WD_DISPLAY", "Y"));

        //讀取資料處理
        if (theDB.Query(ref dt, sqlText, theDBParams.ToArray()))
        {
            //處理Query到的資料，放到DataTable中
            foreach (DataRow dr in dt.Rows)
            {
                dtWordType.Rows.Add(dr["WD_CODE"].ToString()
                  , dr["WD_NAME"].ToString()
                  , dr["WD_DISPLAY"].ToString());
            }
        }
        return dtWordType;
    }
}
