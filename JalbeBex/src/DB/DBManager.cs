/*
 * Runs SQL for the business classes through Dapper on one connection and one transaction, which
 * every command shares. Execute and Query both go through Open, so the first command opens the
 * connection and starts a transaction. Any command after Commit or Rollback starts a new
 * transaction on the same connection. Insert and Update add the audit column values to the
 * caller's parameter bag before building their SQL. GetDataEntity pages a query by wrapping it in
 * a count and a ROW_NUMBER window. Execute and GetDataEntity log each statement with its values
 * through RestoreSQL before it runs.
 */
using Dapper;
using JalbeBex.Util;
using System.Data.SqlClient;
using System.Dynamic;
using System.Text;
using System.Text.RegularExpressions;

namespace JalbeBex.DB
{
    /// <summary>
    /// SQL Server access for one request: the connection and its transaction open on the first
    /// command, Commit keeps the connection open, Close ends it. Insert and Update add the audit
    /// columns of TableFixedColumn.
    /// </summary>
    public class DBManager
    {
        protected LogUtil logUtil;
        protected string connectionString;
        private SqlConnection connection;
        private SqlTransaction transaction;

        /// <summary>
        /// The audit columns, comma-separated without spaces, filled on every insert and update.
        /// </summary>
        public string TableFixedColumn = "UpdateUserId,UpdateDate,UpdateTime,UpdateFunction";

        public DBManager(LogUtil logUtil)
        {
            this.logUtil = logUtil;
        }

        public DBManager(LogUtil logUtil, string connectionString) : this(logUtil)
        {
            this.connectionString = connectionString;
        }

        /// <summary>
        /// The SQL with its parameter values written in, for the log only.
        /// </summary>
        public string RestoreSQL(string sql, ExpandoObject param)
        {
            string restored = sql;
            if (param != null)
            {
                // Longer names go first so that a name which starts a longer one does not break
                // it. With W_Id_1 and W_Id_10, replacing @W_Id_1 first would leave the value
                // followed by 0 where @W_Id_10 stood.
                foreach (var p in ((IDictionary<string, object>)param).OrderByDescending(p => p.Key.Length))
                {
                    restored = restored.Replace("@" + p.Key, p.Value == null ? "NULL" : "'" + p.Value + "'");
                }
            }
            logUtil?.Append(restored);
            return restored;
        }

        /// <summary>
        /// A pageNo above 0 returns that page of pageSize rows (the SQL must end with an ORDER BY)
        /// and the total row count; otherwise all rows and their count.
        /// </summary>
        public virtual List<T> GetDataEntity<T>(string sql, ExpandoObject param, int pageNo, int pageSize, ref int totalRowCount)
        {
            RestoreSQL(sql, param);
            // A page number of 0 or below turns paging off, and pageSize is then not used.
            if (pageNo <= 0)
            {
                var all = Query<T>(sql, param);
                totalRowCount = all.Count;
                return all;
            }
            int orderAt = sql.ToUpper().LastIndexOf("ORDER BY");
            string body = sql.Substring(0, orderAt);
            // The outer query sees only bare column names, so table prefixes are dropped.
            string orderBy = Regex.Replace(sql.Substring(orderAt), @"\w+\.", "");
            totalRowCount = Open().ExecuteScalar<int>("SELECT COUNT(*) FROM (" + body + ") CNT_TABLE", param, transaction);
            // Rows are numbered from 1, so page 3 of 20 gives startIndex 41 and keeps rows 41 to
            // 60. The trailing ORDER BY sorts the page itself.
            int startIndex = (pageNo - 1) * pageSize + 1;
            return Query<T>("SELECT * FROM (SELECT *, ROW_NUMBER() OVER (" + orderBy + ") AS RCOUNT FROM (" + body + ") PAGE_SQL) PAGE_SQL2 WHERE PAGE_SQL2.RCOUNT BETWEEN "
                + startIndex + " AND " + (startIndex + pageSize - 1) + " " + orderBy, param);
        }

        public virtual int Insert(string tableName, string columnSql, string valueSql, ExpandoObject param)
        {
            string[] columns = TableFixedColumn.Split(',');
            // The audit values are added to param itself, so a param that already holds one of
            // these names makes Add throw. BusinessBase's W_, U_ and I_ name prefixes keep its own
            // parameters apart from these.
            AddFixedColumnValues(columns, param);
            string sql = $"INSERT INTO {tableName}({columnSql}, {TableFixedColumn}) VALUES ({valueSql}," + string.Join(",", columns.Select(c => "@" + c)) + ")";
            return Execute(sql, param);
        }

        public virtual int Update(string tableName, string columnSql, string whereSql, ExpandoObject param)
        {
            if (whereSql.Length == 0)
            {
                throw new Exception("警告：修改資料未帶條件");
            }
            string[] columns = TableFixedColumn.Split(',');
            AddFixedColumnValues(columns, param);
            // An empty columnSql is dropped, so an update can set only the audit columns without a
            // leading comma.
            string setSql = string.Join(",", new[] { columnSql }.Concat(columns.Select(c => $"{c} = @{c}")).Where(s => s != ""));
            // WHERE 1=1 lets whereSql be the "AND ..." text that GenWhere builds.
            return Execute($"UPDATE {tableName} SET {setSql} WHERE 1=1 " + whereSql, param);
        }

        public virtual int Delete(string tableName, string whereSql, ExpandoObject param)
        {
            if (whereSql.Length == 0)
            {
                throw new Exception("警告：刪除資料未帶條件");
            }
            return Execute($"DELETE FROM {tableName} WHERE 1=1 " + whereSql, param);
        }

        public virtual void Commit()
        {
            // The connection stays open, and the next command's Open starts a new transaction.
            transaction?.Commit();
            transaction = null;
        }

        public virtual void Rollback()
        {
            transaction?.Rollback();
            transaction = null;
        }

        public void Close()
        {
            // Work that was not committed is undone before the connection closes.
            Rollback();
            connection?.Close();
            connection = null;
        }

        private void AddFixedColumnValues(string[] columns, ExpandoObject param)
        {
            IDictionary<string, object> dict = param;
            foreach (string column in columns)
            {
                // Columns are matched by substring in this order, so UpdateUserId takes the login
                // user and is never checked for Date or Time. A name that matches none of the four
                // gets no value here.
                if (column.IndexOf("UserId") > -1)
                {
                    dict.Add(column, logUtil.LoginUser);
                }
                else if (column.IndexOf("Date") > -1)
                {
                    dict.Add(column, DateTime.Now.ToString("yyyy/MM/dd"));
                }
                else if (column.IndexOf("Time") > -1)
                {
                    dict.Add(column, DateTime.Now.ToString("HH:mm:ss"));
                }
                else if (column.IndexOf("Function") > -1)
                {
                    dict.Add(column, logUtil.FunctionName);
                }
            }
        }

        private SqlConnection Open()
        {
            // The connection and the transaction are created only when missing, so after Commit or
            // Rollback the open connection is reused with a new transaction.
            if (connection == null)
            {
                connection = new SqlConnection(connectionString);
                connection.Open();
            }
            if (transaction == null)
            {
                transaction = connection.BeginTransaction();
            }
            return connection;
        }

        private int Execute(string sql, ExpandoObject param)
        {
            RestoreSQL(sql, param);
            return Open().Execute(sql, param, transaction);
        }

        private List<T> Query<T>(string sql, ExpandoObject param)
        {
            // ToList reads every row inside the transaction before the list is returned.
            return Open().Query<T>(sql, param, transaction).ToList();
        }
    }
}
