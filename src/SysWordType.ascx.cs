/*
 * Fills a drop-down list with code and name pairs read from a word table, where the table name is
 * built from sPrefix and rows are filtered by sType. The host page sets the properties first.
 * Page_Load reads them only on the first request, builds the items from GetDataSource, handles
 * rows whose display flag is "N", then applies the enabled state, the extra attributes and the
 * preselected value. SelectedValue and Enabled read back the live control rather than the stored
 * fields. On postback the list is not rebuilt.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BaseClass.Data;

/// <summary>
///帶入代碼 欄位 值
/// </summary>
public partial class Common_UserControls_ddlWordType : System.Web.UI.UserControl
{
    private string _sType = "type";//欄位名稱:類型:wd_type
    private string _sPrefix = "SYS";//personnelWORD:名稱:前置名稱
    private string _sSelect = "";

    private bool _bFirstEmptyItem =true;
    private bool _bEnable = true;
    private bool _bDisabledNoneDisplay = false;

    /// <summary>
    /// 資料表前置名稱，預設不須填此欄位
    /// </summary>
    public string sPrefix
    {
        get { return _sPrefix; }
        set { _sPrefix = value; }
    }
    /// <summary>
    ///類型，EX:type
    /// </summary>
    public string sType
    {
        get { return _sType; }
        set { _sType = value; }
    }
    /// <summary>
    /// 是否需要第一筆空白，預設為True
    /// </summary>
    public bool FirstEmptyItem
    {
        get { return _bFirstEmptyItem; }
        set { _bFirstEmptyItem = value; }
    }

    /// <summary>
    /// 已選取編號
    /// </summary>
    public string SelectedValue
    {
        // The getter reads the control, while the setter only stores the value for the
        // first-request Page_Load, so setting it later does not change the selection.
        get { return ddlControl.SelectedValue; }
        set { _sSelect = value; }
    }

    /// <summary>
    /// 限制是否可選取
    /// </summary>
    public bool Enabled
    {
        // As with SelectedValue, the setter is applied only by the first-request Page_Load.
        get { return ddlControl.Enabled; }
        set { _bEnable = value; }
    }

    /// <summary>
    /// 不可選取停用的選項 默認為False
    /// </summary>
    public bool DisabledNoneDisplay
    {
        get { return _bDisabledNoneDisplay; }
        set { _bDisabledNoneDisplay = value; }
    }

    /// <summary>
    /// ddl的ClientID編號
    /// </summary>
    public string ddlControlID
    {
        get { return ddlControl.ClientID; }
    }

    /// <summary>
    /// ddl的Name值
    /// </summary>
    private string _cName;
    public string cName
    {
        set { _cName = value; }
    }

    /// <summary>
    /// chkEmpty
    /// </summary>
    private bool _bChkEmpty;
    public bool chkEmpty
    {
        set { _bChkEmpty = value; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Clearing first keeps items declared in markup from mixing with the table rows.
            ddlControl.Items.Clear();
            if (_bFirstEmptyItem == true)
            {
                ddlControl.Items.Add(new ListItem("", ""));
            }

            DataTable dt = new DataTable();
            dt = this.GetDataSource();

            foreach (DataRow dr in dt.Rows)
            {
                ddlControl.Items.Add(new ListItem(dr["text"].ToString(), dr["value"].ToString()));
                // When this flag is set, every "N" row gets Enabled = false, which a DropDownList
                // leaves out of its rendered options, even if it is the preselected value.
                if (_bDisabledNoneDisplay)
                {
                    if (dr["display"].ToString() == "N")
                    {
                        ddlControl.Items[ddlControl.Items.Count - 1].Enabled = false;
                    }
                }
                else
                {
                    if (dr["display"].ToString() == "N")
                    {
                        // A hidden row that holds the preselected value stays in the rendered list
                        // but carries the HTML disabled attribute, so a stored value still shows.
                        // Any other "N" row is left out as above.
                        if (dr["value"].ToString() == _sSelect)
                        {
                            ddlControl.Items[ddlControl.Items.Count - 1].Attributes["disabled"] = "disabled";
                        }
                        else
                        {
                            ddlControl.Items[ddlControl.Items.Count - 1].Enabled = false;
                        }
                    }
                }
            }

            ddlControl.Enabled = _bEnable;
            ddlControl.DataBind();
            // _cName has no default, so this test depends on whether the host set cName.
            if (_cName != "")
            {
                ddlControl.Attributes["cName"] = _cName;
            }
            if (_bChkEmpty)
            {
                ddlControl.Attributes["chkEmpty"] = "true";
            }
            ddlControl.Attributes["sType"] = "ddl";
            // SelectedValue is assigned only when a matching item exists, because a DropDownList
            // throws on a value not in its items. For example, with _sSelect "" and the empty
            // first item present, that item is selected.
            for (int i = 0; i < ddlControl.Items.Count; i++)
            {
                if (ddlControl.Items[i].Value == _sSelect)
                {
                    ddlControl.SelectedValue = _sSelect;
                    break;
                }
            }
            // When FirstEmptyItem is false and the query returns nothing, this keeps one empty
            // item in the list.
            if (ddlControl.Items.Count == 0)
            {
                ddlControl.Items.Add(new ListItem("", ""));
            }
        }

    }

    /// <summary>
    ///抓到datatable
    /// </summary>
    private DataTable GetDataSource()
    {
        // The three string columns are added in the order value, text, display, and every Rows.Add
        // below passes its values in that order.
        DataTable rData = new DataTable();
        rData.Columns.Add("value");
        rData.Columns.Add("text");
        rData.Columns.Add("display");
        
        // With the default sType "type", a fixed leading row is added first. Its display is empty,
        // so it is never treated as "N".
        if (_sType == "type")
        {
            rData.Rows.Add("type", "<類型>");
        }


        DataTable Dt = new DataTable();
        DB DB = DB.CreateDB(ProjSettings.GetOdbcConnSettings(ProjSettings.DsnKinds.Main));
        DBParams dbParams;
        string strQuery = "";
        strQuery += " select ";
        strQuery += " WD_CODE,WD_NAME,WD_DISPLAY";
        strQuery += " from " + _sPrefix + "_WORD";
        // The positional ? is bound to _sType by the single parameter below.
        strQuery += " where WD_TYPE=?  ";
        strQuery += " order by WD_ORDER";

        dbParams = new DBParams();
        dbParams.Add(new DBParam("@WD_TYPE", _sType));
        // If Query returns false, no error is raised and only the fixed rows are returned. For
        // example, with sType "type" the result has one row.
        if (DB.Query(ref Dt, strQuery, dbParams.ToArray()))
        {
            foreach (DataRow Row in Dt.Rows)
            {
                rData.Rows.Add(Row["WD_CODE"].ToString(), Row["WD_NAME"].ToString(), Row["WD_DISPLAY"].ToString());
            }
        }

        return rData;
    }
}
