/*
 * Answers lightweight GET requests with plain text instead of a rendered page. Page_Load reads the
 * type, value and select query values into fields. When type is non-empty, it replaces the
 * response body with the string ajaxCallBack builds and ends the response. ajaxCallBack switches
 * on the type to return the project name, an encoded copy of the value, a nested dialog URL or a
 * visitor counter. The counter case calls GetTotal for each statistic, and GetTotal opens its own
 * database connection and reads SYS_COUNT rows for the configured system kind.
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
using Convert = System.Convert;



public partial class Common_UserControls_ajaxCallback : ProjBasePage
{
    /// <summary>
    /// GetRequestValue fills these fields at the start of every load, and ajaxCallBack also reads
    /// m_KeyValue directly.
    /// </summary>
    private string m_KeyType;
    private string m_KeyValue;
    private string m_KeySelect;

    private void GetRequestValue()
    {
        // Each value is read with "" passed as the default argument, and Page_Load's type test
        // compares against that same "".
        m_KeyType = GetQueryString<string>("type", "", false);
        m_KeyValue = GetQueryString<string>("value", "", false);
        m_KeySelect = GetQueryString<string>("select", "", false);
    }

    protected override bool IsCheckLogin
    {
        get
        {
            // Returns false, so base-page code that reads IsCheckLogin gets false for this page.
            return false;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        GetRequestValue();
        // Only a first request, not a postback, that carries a type value is answered as a
        // callback.
        if (!IsPostBack)
        {
            if (m_KeyType != "")
            {
                // Clear drops any output already buffered so the client receives only the callback
                // string, and End then stops the rest of the page lifecycle.
                Response.Clear();
                Response.Write(ajaxCallBack(m_KeyType, m_KeyValue, m_KeySelect));
                Response.End();
                return;
            }
        }
    }

    private string ajaxCallBack(string sType, string sVal, string sSelect)
    {
        string sResult = "";
        // An unrecognised type matches no case, and the method returns an empty string.
        switch (sType)
        {
            case "projectname":
                sResult += ProjSettings.SystemProjectName;
                break;
            case "counter":
                {
                    // Takes a snapshot of the all-time total padded to eight digits, e.g. "1234"
                    // becomes "00001234". The loop below re-reads the total once a second until it
                    // differs from this snapshot, so the reply is held until the total changes.
                    string old = GetTotal("total").PadLeft(8, '0');
                    do
                    { System.Threading.Thread.Sleep(1000);/*等待一秒 */}
                    while (old == GetTotal("total").PadLeft(8, '0'));
                    // Each statistic is padded to eight digits and passed through ShowCounter.
                    // Every line ends with "<br/>", and each line after the first starts with a
                    // comma.
                    sResult += "線上人數：" + ShowCounter(GetTotal("online").PadLeft(8, '0')) + "<br/>";
                    sResult += ",今日累計：" + ShowCounter(GetTotal("today").PadLeft(8, '0')) + "<br/>";
                    sResult += ",本週累計：" + ShowCounter(GetTotal("week").PadLeft(8, '0')) + "<br/>";
                    sResult += ",本月累計：" + ShowCounter(GetTotal("month").PadLeft(8, '0')) + "<br/>";
                    sResult += ",開站至今：" + ShowCounter(GetTotal("total").PadLeft(8, '0')) + "<br/>";
                }
                break;
            case "dospecial":
                // Reads the field rather than sVal; both hold the same value because Page_Load
                // passes m_KeyValue in.
                sResult += UrlEncode(m_KeyValue);
                break;
            case "getClipboardUrl":
                // The value is encoded into the inner page's text parameter, and that resolved URL
                // is encoded again to become the url parameter of the dialog page. The outer URL
                // is resolved last, so the inner query string travels as a single parameter value.
                sResult = ProjSettings.ResoveURL(string.Format("Modules/Main/ShowModalDialog.aspx?url={0}&scroll=no", UrlEncode(ProjSettings.ResoveURL(string.Format("Modules/Main/dw/ZeroClipboard.aspx?text={0}", UrlEncode(m_KeyValue)), Page))), Page);
                break;
        }
        return sResult;
    }

    public string GetTotal(string type)
    {
        // Any exception from connecting or querying is logged and turned into "", which the
        // counter case pads to "00000000".
        try
        {

            // A new database object is created on every call, so each of the counter's five reads
            // and each polling read makes its own.
            DB myDB = DB.CreateDB(ProjSettings.GetOdbcConnSettings(ProjSettings.DsnKinds.Local));
            string sResult = "";
            switch (type)
            {
                case "online":
                    string sql1 = "";
                    sql1 += " select ";
                    sql1 += " COUNT_ONLINE ";
                    sql1 += " from SYS_COUNT ";
                    // The parameter list must follow the order of the ? markers in the SQL.
                    sql1 += " where COUNT_SYSTYPE=? ";
                    sql1 += " and COUNT_DATE=?";
                    DBParams param1 = new DBParams();
                    param1.Add(new DBParam("@COUNT_SYSTYPE", ProjSettings.SystemKind));
                    param1.Add(new DBParam("@COUNT_DATE", Date.GetCurrentAdDate()));
                    // QueryFld is given "0" as its fallback. A result of "0" is reported as "1";
                    // otherwise the query runs a second time and that value is returned.
                    sResult = myDB.QueryFld(sql1, param1.ToArray(), "0") == "0" ? "1" : myDB.QueryFld(sql1, param1.ToArray(), "0");
                    break;
                case "today":
                    string sql2 = "";
                    sql2 += " select ";
                    sql2 += " COUNT_TODAYTOTAL ";
                    sql2 += " from SYS_COUNT ";
                    sql2 += " where COUNT_SYSTYPE=? ";
                    sql2 += " and COUNT_DATE=?";
                    DBParams param2 = new DBParams();
                    param2.Add(new DBParam("@COUNT_SYSTYPE", ProjSettings.SystemKind));
                    param2.Add(new DBParam("@COUNT_DATE", Date.GetCurrentAdDate()));
                    sResult = (myDB.QueryFld(sql2, param2.ToArray(), "0") == "0" ? "1" : myDB.QueryFld(sql2, param2.ToArray(), "0"));
                    break;
                case "week":
                    // 算出查詢當週的周日和周六日期
                    int iWeek = Convert.ToInt32(DateTime.Now.DayOfWeek);
                    int iSunDate = -1 * iWeek;
                    int iSatDate = 6 - iWeek;
                    string sSun = DateTime.Now.AddDays(iSunDate).Date.ToString("yyyyMMdd");
                    string sSat = DateTime.Now.AddDays(iSatDate).Date.ToString("yyyyMMdd");
                    string sql3 = "";
                    sql3 += " select ";
                    // isnull turns an empty range into 0, which the check below then reports as 1.
                    sql3 += " isnull(sum(COUNT_TODAYTOTAL),0) ";
                    sql3 += " from SYS_COUNT ";
                    sql3 += " where COUNT_SYSTYPE=? ";
                    sql3 += " and COUNT_DATE>=?";
                    sql3 += " and COUNT_DATE<=?";
                    DBParams param3 = new DBParams();
                    param3.Add(new DBParam("@COUNT_SYSTYPE", ProjSettings.SystemKind));
                    param3.Add(new DBParam("@COUNT_DATE", Convert.ToInt32(sSun)));
                    param3.Add(new DBParam("@COUNT_DATE", sSat));
                    sResult = (myDB.QueryFld(sql3, param3.ToArray(), "0") == "0" ? "1" : myDB.QueryFld(sql3, param3.ToArray(), "0"));
                    break;
                case "month":
                    string sql4 = "";
                    sql4 += " select ";
                    sql4 += " isnull(sum(COUNT_TODAYTOTAL),0) ";
                    sql4 += " from SYS_COUNT ";
                    sql4 += " where COUNT_SYSTYPE=? ";
                    sql4 += " and COUNT_DATE>=?";
                    sql4 += " and COUNT_DATE<=?";
                    DBParams param4 = new DBParams();
                    param4.Add(new DBParam("@COUNT_SYSTYPE", ProjSettings.SystemKind));
                    // The range runs from yyyyMM01 through yyyyMM31 of the current year-month,
                    // which covers every day of any month in yyyyMMdd form.
                    param4.Add(new DBParam("@COUNT_DATE", Convert.ToInt32(Date.GetCurrentAdYM() + "01")));
                    param4.Add(new DBParam("@COUNT_DATE", Convert.ToInt32(Date.GetCurrentAdYM() + "31")));
                    sResult = (myDB.QueryFld(sql4, param4.ToArray(), "0") == "0" ? "1" : myDB.QueryFld(sql4, param4.ToArray(), "0"));
                    break;
                case "total":
                    string sql5 = "";
                    sql5 += " select ";
                    sql5 += " COUNT_TOTAL ";
                    sql5 += " from SYS_COUNT ";
                    sql5 += " where COUNT_SYSTYPE=? ";
                    // The inner query finds the latest COUNT_DATE on or before today for this
                    // system kind, so COUNT_TOTAL comes from the most recent recorded day. The min
                    // over that single date simply returns it.
                    sql5 += " and COUNT_DATE=( select min(COUNT_DATE) from SYS_COUNT where COUNT_SYSTYPE=? and COUNT_DATE in (select max(COUNT_DATE) from SYS_COUNT where COUNT_SYSTYPE=? and COUNT_DATE <= ? ))";
                    DBParams param5 = new DBParams();
                    // The system kind is added three times because it fills three ? markers, one
                    // in the outer query and one in each inner query.
                    param5.Add(new DBParam("@COUNT_SYSTYPE", ProjSettings.SystemKind));
                    param5.Add(new DBParam("@COUNT_SYSTYPE", ProjSettings.SystemKind));
                    param5.Add(new DBParam("@COUNT_SYSTYPE", ProjSettings.SystemKind));
                    param5.Add(new DBParam("@COUNT_DATE", Date.GetCurrentAdDate()));
                    sResult = (myDB.QueryFld(sql5, param5.ToArray(), "0") == "0" ? "1" : myDB.QueryFld(sql5, param5.ToArray(), "0"));
                    break;
            }
            return sResult;
        }
        catch (Exception ex)
        {
            WriteErrorLog(ex);
            return "";
        }
    }

    /// <summary>
    /// Shows the eight-digit count it is given.
    /// </summary>
    protected string ShowCounter(string theValue)
    {
        // Returns the padded value unchanged.
        return theValue;
    }
}
