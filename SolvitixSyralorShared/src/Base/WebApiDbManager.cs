/*
 * A DBManager that runs SQL through an HTTP gateway instead of opening its own connection. Queries
 * go to Api/GetSqlData and writes go to Api/ExecuteSql. Each request carries the SQL, the
 * parameters as JSON and the current time encrypted with EncyptKey, and each reply's token is
 * checked with the same key. DbGatewayUrl and EncyptKey must be set before the first call.
 * GetDataEntity adds a row count and ROW_NUMBER paging, and Insert and Update add the
 * TableFixedColumn columns with values from logUtil and the clock.
 */
using JalbeBex.Base;
using JalbeBex.DB;
using JalbeBex.Network;
using JalbeBex.Util;
using Newtonsoft.Json;
using Solvitix.Syralor.Shared.Model.Api;
using System.Collections;
using System.Diagnostics;
using System.Dynamic;
using System.Text;

namespace Solvitix.Syralor.Shared.Base
{
    public class WebApiDbManager : JalbeBex.DB.DBManager
    {
        /// <summary>
        /// The endpoint paths are appended directly, so this must end with a slash.
        /// </summary>
        public string DbGatewayUrl;
        public string EncyptKey;

        public WebApiDbManager(LogUtil _logUtil) : base(_logUtil)
        {

        }

        /// <summary>
        /// When pageNo is 0 or less, all rows are returned and the total is the list length. When
        /// paging, sql must contain ORDER BY; without it, LastIndexOf returns -1 and Substring
        /// throws.
        /// </summary>
        public override List<T> GetDataEntity<T>(string sql, ExpandoObject? param, int pageNo, int pageSize, ref int _TotalRowCount)
        {
            if (param != null)
            {
                RestoreSQL(sql, param);
            }
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();

            var list = new List<T>();

            if (pageNo > 0)
            {
                string sql_cnt = sql;
                string? OrderBy = "";

                // 移除最後面的 ORDER BY 子句，以便用於 COUNT 的查詢
                if (sql_cnt.ToUpper().IndexOf("ORDER BY") > -1)
                {
                    // This takes everything from the last ORDER BY to the end. Replace then
                    // removes every copy of that text.
                    OrderBy = sql_cnt.Substring(sql.ToUpper().LastIndexOf("ORDER BY"));
                    sql_cnt = sql_cnt.Replace(OrderBy, "");
                }

                // The ORDER BY is removed first because SQL Server rejects ORDER BY inside a
                // derived table that has no TOP.
                sql_cnt = "SELECT COUNT(*) AS CNT FROM (" + sql_cnt + ") CNT_TABLE";
                // If several rows come back, the last one's CNT is used.
                foreach (Hashtable drCnt in CallApiGatewayData<Hashtable>(sql_cnt, param))
                {
                    _TotalRowCount = Convert.ToInt32(drCnt["CNT"]);
                }


                // 開始跟結束行
                int startIndex = (pageNo - 1) * pageSize + 1;
                int endIndex = startIndex + pageSize - 1;


                OrderBy = sql.Substring(sql.ToUpper().LastIndexOf("ORDER BY"));
                sql = sql.Replace(OrderBy, "");

                // 使用 ROW_NUMBER() 對指定的列進行排序，並分配行號
                OrderBy = OrderBy.ToUpper().Replace("ORDER BY", "");
                StringBuilder sbOrderBy = new StringBuilder();
                string[] OrderByCol = OrderBy.Split(',');
                for (int i = 0; i < OrderByCol.Length; i++)
                {
                    if (sbOrderBy.Length > 0)
                        sbOrderBy.Append(",");

                    string realName = OrderByCol[i];
                    // The table prefix is removed because the outer query sees only column names.
                    // " A.NAME DESC" becomes "NAME DESC", so "ORDER BY a.Name DESC, b.Id" ends as
                    // "ORDER BY NAME DESC,ID".
                    int index = realName.IndexOf('.');
                    if (index > -1)
                    {
                        sbOrderBy.Append(realName.Substring(index + 1));
                    }
                    else
                    {
                        sbOrderBy.Append(realName);
                    }
                }
                sbOrderBy.Insert(0, "ORDER BY ");

                // 使用 ROW_NUMBER() 分配行號後，在外部查詢中筛選出需要的行
                sql = "SELECT * FROM (SELECT *, ROW_NUMBER() OVER (" + sbOrderBy + ") AS RCOUNT FROM (" + sql + ") PAGE_SQL ) PAGE_SQL2 WHERE PAGE_SQL2.RCOUNT BETWEEN " + startIndex + " AND " + endIndex + " " + sbOrderBy;
                list = CallApiGatewayData<T>(sql, param);
            }
            else
            {
                list = CallApiGatewayData<T>(sql, param);
                _TotalRowCount = list.Count;
            }
            stopWatch.Stop();


            return list;
        }

        /// <summary>
        /// Throws if the gateway reports an error or its token does not validate. A null
        /// deserialization becomes an empty list.
        /// </summary>
        public List<T> CallApiGatewayData<T>(string sql, ExpandoObject param)
        {
            WebApiModel.GetSqlDataIn subIn = new WebApiModel.GetSqlDataIn();
            subIn.sql = sql;
            subIn.sParam = JsonConvert.SerializeObject(param);
            subIn.Token = SecurityUtil.Encode3DES(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"), EncyptKey);
            var getSqlDataOut = WebApiUtil.CallPostModel<ApiModelBase>(DbGatewayUrl + "Api/GetSqlData", subIn);
            if (!string.IsNullOrEmpty(getSqlDataOut.errMsg))
            {
                throw new Exception("GetDataEntity Error: " + getSqlDataOut.errMsg);
            }
            else
            {
                string tokenErrMsg = WebApiUtil.ValidToken(getSqlDataOut.Token, EncyptKey);
                if (tokenErrMsg != "")
                {
                    throw new Exception("GetDataEntity Error: " + tokenErrMsg);
                }
                else
                {
                    var list = JsonConvert.DeserializeObject<List<T>>(getSqlDataOut.resultMsg);
                    if (list == null)
                        list = new List<T>();
                    return list;
                }
            }
        }

        public override int Insert(string tableName, string columnSql, string valueSql, ExpandoObject param)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append($"INSERT INTO {tableName}({columnSql}, {TableFixedColumn}) VALUES ({valueSql}");
            string[] columns = TableFixedColumn.Split(',');
            foreach (string column in columns)
            {
                sb.Append(",@" + column);
            }
            sb.Append(")");

            // 準備參數
            IDictionary<string, object> dict = param;
            // This adds entries to the caller's param object. A key that already exists makes Add
            // throw ArgumentException.
            foreach (string column in columns)
            {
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

            RestoreSQL(sb.ToString(), param);
            return CallApiGatewayCommand(sb.ToString(), param);
        }

        public override int Update(string tableName, string columnSql, string whereSql, ExpandoObject param)
        {
            if (whereSql.Length == 0)
            {
                throw new Exception("警告：修改資料未帶條件");
            }

            StringBuilder sb = new StringBuilder();
            sb.Append($"UPDATE {tableName} SET {columnSql}");
            string[] columns = TableFixedColumn.Split(',');
            // When columnSql is empty, the first fixed column comes straight after SET with no
            // leading comma.
            string comma = columnSql.Length > 0 ? "," : "";
            foreach (string column in columns)
            {
                sb.Append($"{comma}{column} = @{column}");
                comma = ",";
            }
            sb.Append(" WHERE 1=1 " + whereSql);

            // 準備參數
            IDictionary<string, object> dict = param;
            foreach (string column in columns)
            {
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
            RestoreSQL(sb.ToString(), param);
            return CallApiGatewayCommand(sb.ToString(), param);
        }

        /// <summary>
        /// An empty whereSql throws. Otherwise it must start with AND, as in Update.
        /// </summary>
        public override int Delete(string tableName, string whereSql, ExpandoObject param)
        {
            if (whereSql.Length == 0)
            {
                throw new Exception("警告：刪除資料未帶條件");
            }

            string sql = $"DELETE FROM {tableName} WHERE 1=1 " + whereSql;
            RestoreSQL(sql, param);
            return CallApiGatewayCommand(sql, param);
        }

        /// <summary>
        /// Returns the affected-row count that the gateway reports in cnt. It throws on a gateway
        /// error or on a token that does not validate.
        /// </summary>
        private int CallApiGatewayCommand(string sql, ExpandoObject param)
        {
            WebApiModel.ExecuteSqlIn subIn = new WebApiModel.ExecuteSqlIn();
            subIn.sql = sql;
            subIn.sParam = JsonConvert.SerializeObject(param);
            subIn.Token = SecurityUtil.Encode3DES(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"), EncyptKey);
            var executeSqlOut = WebApiUtil.CallPostModel<WebApiModel.ExecuteSqlOut>(DbGatewayUrl + "Api/ExecuteSql", subIn);
            if (!string.IsNullOrEmpty(executeSqlOut.errMsg))
            {
                throw new Exception("CallApiGatewayCommand Error: " + executeSqlOut.errMsg);
            }
            else
            {
                string tokenErrMsg = WebApiUtil.ValidToken(executeSqlOut.Token, EncyptKey);
                if (tokenErrMsg != "")
                {
                    throw new Exception("CallApiGatewayCommand Error: " + tokenErrMsg);
                }
                return executeSqlOut.cnt;
            }
        }
    }
}
