/*
 * Answers a query-string request with the option markup for a drop-down list instead of a page.
 * Page_Load reads type, value and select; on a non-postback request with a non-empty type it
 * clears the response, writes the markup from ddlCallBack and ends the response. ddlCallBack
 * chooses the data by type. "pgm" gives a program tree built by GetPgmSource and
 * GetRecursiveChild, with extra fixed entries and colours. "modtype" gives title links from
 * GetModtypeSource, and "cpym" and "coym" give distinct year-month values from statistics tables.
 * Any option whose value equals select is marked selected.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data;

public partial class Common_UserControls_ddlCallback : ProjBasePage
{
    private string m_KeyType;
    private string m_KeyValue;
    private string m_KeySelect;

    /// <summary>
    /// 擷取傳送參數變數
    /// </summary>
    private void GetRequestValue()
    {
        // Each parameter falls back to the empty string when it is absent from the query string.
        m_KeyType = base.GetQueryString<String>("type", "", false);
        m_KeyValue = base.GetQueryString<String>("value", "", false);
        m_KeySelect = base.GetQueryString<String>("select", "", false);
    }

    /// <summary>
    /// Returns false, so this page does not ask the base page for a login check.
    /// </summary>
    protected override bool IsCheckLogin
    {
        get
        {
            return false;
        }
    }


    protected void Page_Load(object sender, EventArgs e)
    {
        GetRequestValue();

        //執行回傳的ddl option string
        if (!this.IsPostBack && m_KeyType != "")
        {
            // Clearing first drops any markup already buffered, and ending the response keeps the
            // rest of the page from rendering, so the reply holds only the option tags.
            Response.Clear();
            Response.Write(ddlCallBack(m_KeyType, m_KeyValue, m_KeySelect));
            Response.End();
        }

    }
    /// <summary>
    /// 依據不同類別回傳ddl possion字串
    /// </summary>
    private string ddlCallBack(string sType, string sVal, string sSelect)
    {
        // Stays empty for any type not handled below, so an unknown type sends an empty reply.
        string _return = "";
        System.Data.DataTable dt = new System.Data.DataTable();
        //執行條件選取範圍
        switch (sType)
        {
            //程式中的記錄
            case "pgm":
                try
                {
                    dt = GetPgmSource(sVal);                  
                    // The comma list only decides whether fixed codes may be selected: e.g.
                    // "000A,KP1201" gives ["000A","KP1201"], empty entries kept; the whole string
                    // is still what GetPgmSource receives.
                    string[] s=sVal.Split(new[] { ',' },StringSplitOptions.None);

                    #region UI顯示顏色用整結
                    // The placeholder is selected only when no select value was sent.
                    _return = "<option style='background:#009933;color:#ffffff;' " + (sSelect == "" ? "selected='selected'" : "") + " value=''>請選擇...</option>";

                    // A fixed entry is selected only when its code appears in the value list and
                    // equals select.
                    _return += "<option style='background:#884400;color:#ffffff;' " + ((s.Contains("000A") && sSelect == "000A") ? "selected='selected'" : "") + " value='000A'>◎000A─User入口</option>";

                    // DataTable.Select filters on the value column; both KP1201 entries are added
                    // only when the tree contains that program, the second using value "1201".
                    DataRow[] dr = dt.Select("value='KP1201'");
                    if (dr.Length > 0)
                    {
                        _return += "<option style='background:#884400;color:#ffffff;' " + (s.Contains("KP1201") && sSelect == "KP1201" ? "selected='selected'" : "") + " value='KP1201' style='background:white;color=black'>◎" + HttpUtility.HtmlEncode(dr[0]["text"].ToString().Trim()) + "</option>";
                        _return += "<option style='background:#884400;color:#ffffff;' " + (s.Contains("KP1201") && sSelect == "1201" ? "selected='selected'" : "") + " value='1201' style='background:white;color=black'>◎KP1201-護理評估</option>";
                    }

                    _return += "<option style='background:#000066;color:#ffffff;' " + ((s.Contains("000B") && sSelect == "000B") ? "selected='selected'" : "") + " value='000B'>◎000B-關於NIS</option>";
                    _return += "<option style='background:#cc6600;color:#ffffff;' " + ((s.Contains("000C") && sSelect == "000C") ? "selected='selected'" : "") + " value='000C'>◎000C-故障回報</option>";
                    #endregion
                    // Tree rows keep the order GetPgmSource produced. USR1000 gets its own colour;
                    // otherwise the trimmed value's last character picks a colour for 1, 2, 3, 5,
                    // 6 or 8 and none for any other. E.g. "AB12" gives Substring(3,1) = "2". An
                    // empty value makes the index -1, which throws and lands in the catch.
                    foreach (DataRow row in dt.Rows)
                    {
                        _return += "<option "
                        + ((sSelect == row["value"].ToString().Trim()) ? "selected='selected'" : "")
                        + " value='" + HttpUtility.HtmlEncode(row["value"].ToString().Trim()) + "'"
                       + " style='" + (
                       row["value"].ToString().Trim() == "USR1000" ? "background:#884400;color:#ffffff;" :
                        (
                       (row["value"].ToString().Substring(row["value"].ToString().Trim().Length - 1, 1) == "1" ? "background:#FF5959;color:#ffffff;" : "") +
                        (row["value"].ToString().Substring(row["value"].ToString().Trim().Length - 1, 1) == "2" ? "background:#4FA16F;color:#ffffff;" : "") +
                        (row["value"].ToString().Substring(row["value"].ToString().Trim().Length - 1, 1) == "3" ? "background:#FF9351;color:#ffffff;" : "") +
                        (row["value"].ToString().Substring(row["value"].ToString().Trim().Length - 1, 1) == "5" ? "background:#835656;color:#ffffff;" : "") +
                        (row["value"].ToString().Substring(row["value"].ToString().Trim().Length - 1, 1) == "6" ? "background:#244C96;color:#ffffff;" : "") +
                        (row["value"].ToString().Substring(row["value"].ToString().Trim().Length - 1, 1) == "8" ? "background:#7A7AC3;color:#ffffff;" : "")
                        )) + "'"
                        + " text='" + HttpUtility.HtmlEncode(row["text"].ToString().Trim()) + "'"
                        + " enabled='" + HttpUtility.HtmlEncode(row["enabled"].ToString().Trim()) + "'"
                        + ">" + HttpUtility.HtmlEncode(row["text"].ToString().Trim()) + "</option>";
                    }
                }
                catch (Exception ex)
                {
                    // Any failure replaces all markup built so far with one selected option
                    // showing the exception message, and the error is logged.
                    _return = "<option selected='selected'>" + HttpUtility.HtmlEncode(ex.Message) + "</option>";
                    WriteErrorLog(ex);
                }
                break;
            //病患的住院科別
            case "modtype":
                try
                {
                    dt = GetModtypeSource(sVal);

                    // Same option layout as the pgm branch, but only USR1000 is coloured; the
                    // first row from GetModtypeSource has no enabled value and renders enabled=''.
                    _return = "<option " + ((sSelect == "") ? "selected='selected'" : "") + " value=''>請選擇...</option>";
                    foreach (DataRow row in dt.Rows)
                    {
                        _return += "<option "
                        + ((sSelect == row["value"].ToString().Trim()) ? "selected='selected'" : "")
                        + " value='" + HttpUtility.HtmlEncode(row["value"].ToString().Trim()) + "'"
                        + " style='" + (row["value"].ToString().Trim()=="USR1000"?"background:red;color:#ffffff;":"") + "'"
                        + " text='" + HttpUtility.HtmlEncode(row["text"].ToString().Trim()) + "'"
                        + " enabled='" + HttpUtility.HtmlEncode(row["enabled"].ToString().Trim()) + "'"
                        + ">" + HttpUtility.HtmlEncode(row["text"].ToString().Trim()) + "</option>";
                    }
                }
                catch (Exception ex)
                {
                    _return = "<option selected='selected'>" + HttpUtility.HtmlEncode(ex.Message) + "</option>";
                    WriteErrorLog(ex);
                }
                break;
            //住民功能統計 : 月份
            case "cpym":
                // Unlike the two branches above this one has no try/catch, so a database error
                // leaves this method. The filter uses ProjSettings.SystemKind, not the value
                // parameter, and the placeholder is never marked selected.
                BaseClass.Data.DB m_DB = BaseClass.Data.DB.CreateDB(ProjSettings.GetOdbcConnSettings(ProjSettings.DsnKinds.Default));
                _return += "<option value=''>請選擇...</option>";
                string m_Sql = "";
                m_Sql += " select ";
                m_Sql += " distinct(CP_YM)";
                m_Sql += " from SYS_COUNTPAGE";
                m_Sql += " where CP_SYSTYPE = ?";
                m_Sql += " order by CP_YM desc";
                BaseClass.Data.DBParams m_Param = new BaseClass.Data.DBParams();
                m_Param.Add(new BaseClass.Data.DBParam("@CP_SYSTYPE", ProjSettings.SystemKind));
                m_DB.Query(ref dt, m_Sql, m_Param.ToArray());
                foreach (DataRow row in dt.Rows)
                {
                    // The stored year-month is the option value, while the visible text and the
                    // text attribute both go through ConvAdYM.
                    _return += "<option "
                    + ((sSelect == row["CP_YM"].ToString()) ? "selected='selected'" : "")
                    + " value='" + HttpUtility.HtmlEncode(row["CP_YM"].ToString()) + "'"
                    + " text='" + HttpUtility.HtmlEncode(BaseClass.Convert.ConvAdYM(row["CP_YM"].ToString())) + "'"
                    + ">" + HttpUtility.HtmlEncode(BaseClass.Convert.ConvAdYM(row["CP_YM"].ToString())) + "</option>";
                }
                break;
            //住民功能統計 : 月份
            case "coym":
                // Mirrors the cpym branch against SYS_COUNTOUTER and its CO_ columns.
                BaseClass.Data.DB m_DB1 = BaseClass.Data.DB.CreateDB(ProjSettings.GetOdbcConnSettings(ProjSettings.DsnKinds.Default));
                _return += "<option value=''>請選擇...</option>";
                string m_Sql1 = "";
                m_Sql1 += " select ";
                m_Sql1 += " distinct(CO_YM)";
                m_Sql1 += " from SYS_COUNTOUTER";
                m_Sql1 += " where CO_SYSTYPE = ?";
                m_Sql1 += " order by CO_YM desc";
                BaseClass.Data.DBParams m_Param1 = new BaseClass.Data.DBParams();
                m_Param1.Add(new BaseClass.Data.DBParam("@CO_SYSTYPE", ProjSettings.SystemKind));
                m_DB1.Query(ref dt, m_Sql1, m_Param1.ToArray());
                foreach (DataRow row in dt.Rows)
                {
                    _return += "<option "
                    + ((sSelect == row["CO_YM"].ToString()) ? "selected='selected'" : "")
                    + " value='" + HttpUtility.HtmlEncode(row["CO_YM"].ToString()) + "'"
                    + " text='" + HttpUtility.HtmlEncode(BaseClass.Convert.ConvAdYM(row["CO_YM"].ToString())) + "'"
                    + ">" + HttpUtility.HtmlEncode(BaseClass.Convert.ConvAdYM(row["CO_YM"].ToString())) + "</option>";
                }
                break;
        }
        return _return;
    }


    //取得本系統中所有程式清單
    private DataTable GetPgmSource(string sSysType)
    {
        // Result table with value, text and enabled columns; res holds the raw top-level query
        // rows.
        DataTable dt = new DataTable();
        DataTable res = new DataTable();
        dt.Columns.Add("value");
        dt.Columns.Add("text");
        dt.Columns.Add("enabled");
        System.Data.DataTable dtSpecial;
        BaseClass.Data.DBParams m_Param;
        BaseClass.Data.DB m_DB;
        string m_Sql;

        #region 必選功能
        {
            m_DB = BaseClass.Data.DB.CreateDB(ProjSettings.GetOdbcConnSettings(ProjSettings.DsnKinds.Default));
            dtSpecial = new System.Data.DataTable();
            m_Sql = "";
            m_Sql += " select ";
            m_Sql += " PGM_SYSTYPE, PGM_ID, PGM_PARENT, PGM_KIND, PGM_NAME, ";
            m_Sql += " PGM_URL, PGM_ENABLED, PGM_ORDER";
            m_Sql += " from SYS_PGM";
            m_Sql += " where PGM_SYSTYPE = ?";
            m_Sql += " and PGM_KIND='A' ";
            // Keeps kind 'A' programs whose ID ends in '0'; each is listed first with enabled
            // fixed to "E", ahead of the tree.
            m_Sql += " and substring(PGM_ID,length(PGM_ID),1)='0'  ";
            m_Sql += " order by PGM_ORDER";
            m_Param = new BaseClass.Data.DBParams();
            m_Param.Add(new BaseClass.Data.DBParam("@PGM_SYSTYPE", sSysType));

            // If the query reports failure this section adds nothing and building continues with
            // the tree.
            if (m_DB.Query(ref dtSpecial, m_Sql, m_Param.ToArray()))
            {
                foreach (System.Data.DataRow row in dtSpecial.Rows)
                {
                    dt.Rows.Add(new object[] { row["PGM_ID"].ToString(), BaseClass.Text.StrTo2Char(1) + "階─" + row["PGM_ID"].ToString() + " : " + row["PGM_NAME"].ToString(), "E" });
                }
            }
        }
        #endregion

        BaseClass.Data.DB m_DB1 = BaseClass.Data.DB.CreateDB(ProjSettings.GetOdbcConnSettings(ProjSettings.DsnKinds.Default));
        string m_Sql1 = "";
        m_Sql1 += " select ";
        m_Sql1 += " PGM_SYSTYPE, PGM_ID, PGM_PARENT, PGM_KIND, PGM_NAME, ";
        m_Sql1 += " PGM_URL, PGM_ENABLED, PGM_ORDER";
        m_Sql1 += " from SYS_PGM";
        m_Sql1 += " where PGM_SYSTYPE = ?";
        // Roots are rows with no parent or that name themselves as parent; a row matching both
        // queries appears in the list twice.
        m_Sql1 += " and (PGM_PARENT='' or PGM_PARENT is null or PGM_PARENT is NULL or PGM_ID=PGM_PARENT)  ";
        m_Sql1 += " order by PGM_ORDER";
        BaseClass.Data.DBParams m_Param1 = new BaseClass.Data.DBParams();
        m_Param1.Add(new BaseClass.Data.DBParam("@PGM_SYSTYPE", sSysType));

        if (m_DB1.Query(ref res, m_Sql1, m_Param1.ToArray()))
        {
            foreach (System.Data.DataRow row in res.Rows)
            {
                dt.Rows.Add(new object[] { row["PGM_ID"].ToString(), BaseClass.Text.StrTo2Char(1) + "階─" + row["PGM_ID"].ToString() + "(" + row["PGM_NAME"].ToString()+")",row["PGM_ENABLED"].ToString() });
                // Each root's whole subtree is appended right after it, depth first, so the flat
                // list reads in tree order.
                GetRecursiveChild(sSysType, row["PGM_ID"].ToString(), dt, 2);
            }

        }
        return dt;
    }


    //取得本系統所有目錄
    private void GetRecursiveChild(string sSysType, string sNode, System.Data.DataTable dt, int level)
    {
        string m_Dashed = "";

        // Builds level-1 dashes: level 2 gives one, level 3 gives two, so deeper entries are
        // indented further.
        for (int i = 1; i < level; i++)
        {
            m_Dashed += "─";
        }

        BaseClass.Data.DB m_DB = BaseClass.Data.DB.CreateDB(ProjSettings.GetOdbcConnSettings(ProjSettings.DsnKinds.Default));
        string m_Sql = "";
        m_Sql += " select ";
        m_Sql += " PGM_SYSTYPE, PGM_ID, PGM_PARENT, PGM_KIND, PGM_NAME, ";
        m_Sql += " PGM_URL, PGM_ENABLED, PGM_ORDER";
        m_Sql += " from SYS_PGM";
        m_Sql += " where PGM_SYSTYPE = ?";
        m_Sql += " and PGM_PARENT=?";
        // Leaving out self-parented rows, which the caller already lists as roots, keeps such a
        // row from recursing into itself.
        m_Sql += " and PGM_ID != PGM_PARENT";
        m_Sql += " order by PGM_ORDER ";
        BaseClass.Data.DBParams m_Param = new BaseClass.Data.DBParams();
        m_Param.Add(new BaseClass.Data.DBParam("@PGM_SYSTYPE", sSysType));
        m_Param.Add(new BaseClass.Data.DBParam("@PGM_PARENT", sNode));
        System.Data.DataTable m_Dt = new System.Data.DataTable();
        if (m_DB.Query(ref m_Dt, m_Sql, m_Param.ToArray()))
        {
            foreach (System.Data.DataRow row in m_Dt.Rows)
            {
                dt.Rows.Add(new object[] { row["PGM_ID"].ToString(), m_Dashed + BaseClass.Text.StrTo2Char(level) + "階─" + row["PGM_ID"].ToString() + "(" + row["PGM_NAME"].ToString()+")",row["PGM_ENABLED"].ToString() });
                // Depth first: a child's descendants are added before its next sibling, and
                // siblings keep PGM_ORDER.
                GetRecursiveChild(sSysType, row["PGM_ID"].ToString(), dt, level + 1);
            }
        }
    }

    //取得本系統所有程式科別
    private DataTable GetModtypeSource(string sSysType)
    {
        DataTable dt = new DataTable();
        dt.Columns.Add("value");
        dt.Columns.Add("text");
        dt.Columns.Add("enabled");
        // The fixed first row passes only two values, so its enabled cell is left unset.
        dt.Rows.Add(new object[] { "title", "<標題>" });

        System.Data.DataTable dtTmp;
        BaseClass.Data.DBParams m_Param;
        BaseClass.Data.DB m_DB;
        string m_Sql;


        dtTmp = new System.Data.DataTable();
        m_DB = BaseClass.Data.DB.CreateDB(ProjSettings.GetOdbcConnSettings(ProjSettings.DsnKinds.Default));
        m_Sql = "";
        m_Sql += " select ";
        m_Sql += " URL_LINKNAME";
        m_Sql += " from SYS_URL";
        m_Sql += " where URL_SYSTYPE = ?";
        m_Sql += " and URL_MODNAME=?  ";
        m_Sql += " order by URL_ORDER";
        m_Param = new BaseClass.Data.DBParams();
        m_Param.Add(new BaseClass.Data.DBParam("@URL_SYSTYPE", sSysType));
        m_Param.Add(new BaseClass.Data.DBParam("@URL_MODNAME", "title"));
        if (m_DB.Query(ref dtTmp, m_Sql, m_Param.ToArray()))
        {
            foreach (System.Data.DataRow row in dtTmp.Rows)
            {
                // Value and text are both the link name, and enabled is empty.
                dt.Rows.Add(new object[] { row["URL_LINKNAME"].ToString(), row["URL_LINKNAME"].ToString(), "" });
            }
        }


      return dt;
    }

}
