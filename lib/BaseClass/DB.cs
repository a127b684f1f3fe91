/*
 * A thin ODBC wrapper. A DB instance holds only a connection string, and every public query or
 * command goes through Run. Run opens a new connection per call, binds the DBParam values in
 * order, optionally wraps the work in a transaction, and turns any exception into a false return
 * recorded in Exception. The Query overloads build on each other: the DataTable form fills the
 * data, the DataRow form takes its first row, and the boolean form and QueryFld build on the row
 * form. Exception is reset at the start of each call, so it reflects only the latest call on that
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Odbc;

namespace BaseClass.Data
{
    /// <summary>
    /// SQL 參數，依加入順序對應 ODBC 的 ? 位置
    /// </summary>
    public class DBParam
    {
        public DBParam(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }
        public object Value { get; private set; }
    }

    /// <summary>
    /// SQL 參數清單
    /// </summary>
    public class DBParams : List<DBParam>
    {
    }

    /// <summary>
    /// 報表資料組態
    /// </summary>
    public class SqlParams
    {
    }

    /// <summary>
    /// 報表設定
    /// </summary>
    public class CROBJECT
    {
        public string REP_FILE;
        public string REP_NAME;
        public string REP_PATH;
        public string REP_TYPE;
        public string REP_CONTEXT;
    }

    /// <summary>
    /// 透過 ODBC 執行 SQL；每次呼叫失敗時 Exception 保留該例外，成功時為 null
    /// </summary>
    public class DB
    {
        /// <summary>
        /// Each call opens its own connection with this string, so no connection is held between
        /// calls.
        /// </summary>
        private readonly string _connectionString;

        private DB(string connectionString)
        {
            _connectionString = connectionString;
        }

        /// <summary>
        /// 上一次呼叫發生的例外
        /// </summary>
        public Exception Exception { get; private set; }

        /// <summary>
        /// A null settings object, as ConfigurationManager returns for an unknown name, throws here
        /// instead of producing a DB.
        /// </summary>
        public static DB CreateDB(ConnectionStringSettings settings)
        {
            return new DB(settings.ConnectionString);
        }

        /// <summary>
        /// 查詢資料表，查詢成功(含無資料)回傳 true
        /// </summary>
        public bool Query(ref DataTable dt, string sql, DBParam[] parameters = null)
        {
            // Rows are filled into a fresh table that is handed to the caller only on success, so
            // a failed query leaves the caller's dt as it was.
            DataTable result = new DataTable();
            // Fill returns the number of rows added, which is never negative. The lambda is
            // therefore true whenever Fill does not throw, and an empty result still counts as
            // success.
            bool ok = Run(sql, parameters, false, cmd => new OdbcDataAdapter(cmd).Fill(result) >= 0);
            if (ok)
                dt = result;
            return ok;
        }

        /// <summary>
        /// 查詢資料表，查詢成功(含無資料)回傳 true
        /// </summary>
        public bool Query(out DataTable dt, string sql, IList<DBParam> parameters = null)
        {
            // An out parameter must be assigned before use, so dt starts as an empty table and
            // stays that way if the query fails. The list is copied to an array to reach the ref
            // overload.
            dt = new DataTable();
            return Query(ref dt, sql, parameters == null ? null : new List<DBParam>(parameters).ToArray());
        }

        /// <summary>
        /// 查詢第一筆資料，無資料回傳 false
        /// </summary>
        public bool Query(ref DataRow dr, string sql, DBParam[] parameters)
        {
            DataTable dt = new DataTable();
            // A failed query and an empty result both return false and leave dr as passed in.
            // Check Exception to tell the two apart.
            if (!Query(ref dt, sql, parameters) || dt.Rows.Count == 0)
                return false;
            dr = dt.Rows[0];
            return true;
        }

        /// <summary>
        /// 查詢是否有資料
        /// </summary>
        public bool Query(string sql, DBParam[] parameters)
        {
            DataRow dr = null;
            return Query(ref dr, sql, parameters);
        }

        /// <summary>
        /// 取得第一筆資料的第一個欄位，無資料回傳預設值
        /// </summary>
        public string QueryFld(string sql, DBParam[] parameters, string defaultValue)
        {
            DataRow dr = null;
            // A missing row and a database NULL in the first column both give defaultValue. Any
            // other value is turned into text with ToString.
            if (!Query(ref dr, sql, parameters) || dr.IsNull(0))
                return defaultValue;
            return dr[0].ToString();
        }

        /// <summary>
        /// 執行異動指令，bTransaction 為 true 時以獨立交易提交
        /// </summary>
        public bool ExecuteSQL(string sql, DBParam[] parameters, bool bTransaction)
        {
            // ExecuteNonQuery returns the number of affected rows, so an update that matches no
            // rows returns 0 and still counts as success.
            return Run(sql, parameters, bTransaction, cmd => cmd.ExecuteNonQuery() >= 0);
        }

        private bool Run(string sql, DBParam[] parameters, bool bTransaction, Func<OdbcCommand, bool> work)
        {
            // Cleared first so that a success after an earlier failure does not leave a stale
            // error behind.
            Exception = null;
            try
            {
                using (OdbcConnection conn = new OdbcConnection(_connectionString))
                using (OdbcCommand cmd = new OdbcCommand(sql, conn))
                {
                    // Null values are bound as DBNull.Value so they reach the database as SQL
                    // NULL. Binding follows the array order.
                    if (parameters != null)
                        foreach (DBParam p in parameters)
                            cmd.Parameters.AddWithValue(p.Name, p.Value ?? DBNull.Value);
                    conn.Open();
                    if (!bTransaction)
                        return work(cmd);
                    // If work throws, Commit is skipped and disposing the transaction rolls it
                    // back before the catch records the exception. Commit still runs when work
                    // returns false without throwing.
                    using (OdbcTransaction tran = conn.BeginTransaction())
                    {
                        cmd.Transaction = tran;
                        bool ok = work(cmd);
                        tran.Commit();
                        return ok;
                    }
                }
            }
            catch (Exception ex)
            {
                Exception = ex;
                return false;
            }
        }
    }
}
