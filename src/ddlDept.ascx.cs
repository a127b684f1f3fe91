/*
 * Fills a drop-down with every department from SYS_DEPT, each shown as code and name, on the first
 * request only. The setters for the selection, enabled state, cName and chkEmpty just store values
 * in fields, which Page_Load applies when it builds the list. They must therefore be set before
 * the control loads, while the getters read the live drop-down instead.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using BaseClass;
using BaseClass.Data;
using System.Data;

public class Common_UserControls_ddlDept : System.Web.UI.UserControl
{
    protected DropDownList ddlControl;
    /// <summary>
    /// When true, which is the default, a blank item with an empty value is placed before the
    /// departments.
    /// </summary>
    private bool _bFirstEmptyItem = true;
    private string _sSelect;
    private bool _bEnable = true;
    private string _cName;
    private bool _bChkEmpty;

    /// <summary>
    /// 是否含有第一個空白選項
    /// </summary>
    public bool FirstEmptyItem
    {
        get { return _bFirstEmptyItem; }
        set { _bFirstEmptyItem = value; }
    }

    /// <summary>
    /// 取得或設定選中的項目
    /// </summary>
    public string SelectedValue
    {
        get { return ddlControl.SelectedValue; }
        // The value is stored for Page_Load to apply, while reading returns the drop-down's
        // current selection rather than this stored value.
        set { _sSelect = value; }
    }

    /// <summary>
    /// 關閉或啟用
    /// </summary>
    public bool Enabled
    {
        get { return ddlControl.Enabled; }
        set { _bEnable = value; }
    }

    /// <summary>
    /// 控制項 ID
    /// </summary>
    public string ddlControlID
    {
        get { return ddlControl.ClientID; }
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

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            ddlControl.Items.Clear();
            if (_bFirstEmptyItem)
            {
                ddlControl.Items.Add(new ListItem("", ""));
                DataTable dt = new DataTable();
                dt = GetDataSource();
                // With the blank item, rows are added one by one so the blank stays first, whereas
                // the other branch binds the table directly.
                foreach (DataRow dr in dt.Rows)
                {
                    ddlControl.Items.Add(new ListItem(dr["text"].ToString(), dr["value"].ToString()));
                }
            }
            else
            {
                ddlControl.DataSource = GetDataSource();
                ddlControl.DataValueField = "value";
                ddlControl.DataTextField = "text";
                ddlControl.DataBind();
            }
            // The stored value is applied only when an item with that value exists, so an unknown
            // code leaves the default selection in place.
            for (int i = 0; i < ddlControl.Items.Count; i++)
            {
                if (ddlControl.Items[i].Value == _sSelect)
                {
                    ddlControl.SelectedValue = _sSelect;
                    break;
                }
            }
            ddlControl.Enabled = _bEnable;
            ddlControl.DataBind();
            if (_cName != "")
            {
                ddlControl.Attributes["cName"] = _cName;
            }
            if (_bChkEmpty)
            {
                ddlControl.Attributes["chkEmpty"] = "true";
            }
            // These attributes are rendered on the drop-down, and sType is always "ddl".
            ddlControl.Attributes["sType"] = "ddl";
        }
    }

    /// <summary>
    /// 抓科室
    /// </summary>
    private DataTable GetDataSource()
    {
        DataTable dt = new DataTable();
        dt.Columns.Add("value");
        dt.Columns.Add("text");
        DB myDB = DB.CreateDB(ProjSettings.GetOdbcConnSettings(ProjSettings.DsnKinds.Local));
        DataTable recordset = new DataTable();
        //抓所有科室
        string sql = "";
        sql += " select ";
        sql += " DPT_DEPTCODE as CODE,DPT_DEPTNAME as NAME";
        sql += " from SYS_DEPT ";
        // Ordering by code makes the list follow department code order.
        sql += " order by DPT_DEPTCODE";
        // If the query fails, the table stays empty and the list holds at most the blank item.
        if (myDB.Query(ref recordset, sql, null))
        {
            foreach (DataRow dr in recordset.Rows)
            {
                // The value is the code, and the text joins code and name with "─", e.g. code
                // "A01" with name "Sales" gives "A01─Sales".
                dt.Rows.Add(new object[] { dr["CODE"].ToString(), dr["CODE"].ToString() + "─" + dr["NAME"].ToString() });
            }
        }
        return dt;
    }
}
