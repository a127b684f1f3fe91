/*
 * Fills a drop-down with the subsystem list from SYS_INI on first load, applying the selection,
 * enabled state and validation attributes the hosting page set before Page_Load. Setters store
 * values in fields that only this first-load pass reads, while getters read the live control, so
 * setting SelectedValue or Enabled during a postback does not change the list.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Common_UserControls_ddlSysType : System.Web.UI.UserControl
{
    /// <summary>
    /// When true, a blank item leads the list and a list with a single subsystem is locked on it.
    /// </summary>
    private bool _bFirstEmptyItem = true;
    private bool _bEnable = true;
    private string _sSelect;
    public bool FirstEmptyItem
    {
        get { return _bFirstEmptyItem; }
        set { _bFirstEmptyItem = value; }
    }
    public string SelectedValue
    {
        get { return ddlControl.SelectedValue; }
        set { _sSelect = value; }
    }
    public bool Enabled
    {
        get { return ddlControl.Enabled; }
        set { _bEnable = value; }
    }
    public string ddlControlID
    {
        get { return ddlControl.ClientID; }
    }

    private string _cName;
    public string cName
    {
        set { _cName = value; }
    }
    private bool _bChkEmpty;
    public bool chkEmpty
    {
        set { this._bChkEmpty = value; }
    }
    public DropDownList DropDownListControl
    {
        get { return ddlControl; }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.IsPostBack)
        {
            ddlControl.Items.Clear();
            if (_bFirstEmptyItem)
            {
                ddlControl.Items.Add(new ListItem("", ""));
                DataTable dt = new DataTable();
                dt = GetDataSource();
                foreach (DataRow dr in dt.Rows)
                {
                    ddlControl.Items.Add(new ListItem(dr["text"].ToString(), dr["value"].ToString()));
                }
                // With one subsystem the blank plus that entry leave nothing to choose, so the
                // list is locked on that entry.
                if (dt.Rows.Count == 1)
                {
                    this._bEnable = false;
                    _sSelect = dt.Rows[0]["value"].ToString();
                }
            }
            else
            {
                // Without the blank item, the rows are bound through the value and text columns,
                // and the DataBind call below fills the list.
                ddlControl.DataSource = GetDataSource();
                ddlControl.DataValueField = "value";
                ddlControl.DataTextField = "text";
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
            ddlControl.Attributes["sType"] = "ddl";

            // SelectedValue is set only when a matching item exists, because DropDownList throws
            // when given a value not among its items; an unmatched or null _sSelect leaves the
            // default selection.
            for (int i = 0; i < ddlControl.Items.Count; i++)
            {
                if (ddlControl.Items[i].Value == _sSelect)
                {
                    ddlControl.SelectedValue = _sSelect;
                    break;
                }
            }
            // Reached only with FirstEmptyItem false and no rows, so the list is never rendered
            // empty.
            if (ddlControl.Items.Count == 0)
            {
                ddlControl.Items.Add(new ListItem("", ""));
            }

        }

    }
    /// <summary>
    /// 取得資料來源
    /// </summary>
    /// <returns></returns>
    private DataTable GetDataSource()
    {
        // Returns a table with value and text columns, one row per SYS_INI record ordered by
        // INI_SYSTYPE. If the query fails, the table is empty but keeps both columns, so Page_Load
        // can loop over it or bind it without a null check.
        DataTable dt = new DataTable();

        #region 表格結構
        dt.Columns.Add("value");
        dt.Columns.Add("text");
        #endregion

        #region 撈取所有須顯示HeaderCtrl
        BaseClass.Data.DB db = BaseClass.Data.DB.CreateDB(ProjSettings.GetOdbcConnSettings(ProjSettings.DsnKinds.RisAdmin));
        string strSQL = "";
        strSQL += " select ";
        strSQL += " INI_SYSTYPE ,INI_SYSNAME";
        strSQL += " from SYS_INI ";
        strSQL += " order by INI_SYSTYPE ";

        DataTable dtRec = new DataTable();
        if (db.Query(out dtRec, strSQL))
        {

            foreach (DataRow dr in dtRec.Rows)
            {
                dt.Rows.Add(new object[] { dr["INI_SYSTYPE"].ToString(), dr["INI_SYSNAME"].ToString() });
            }
        }
        #endregion

        return dt;
    }
}
