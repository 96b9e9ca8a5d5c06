/*
-- 描述: 提供 交易紀錄檔 相關業務操作 
*/

using JalbeBex.Base;
using JalbeBex.Util;
using Newtonsoft.Json;
using Solvitix.Syralor.Shared.Model.Table;
using System.Data;
using System.Dynamic;
using System.Linq;
using System.Text;

namespace Solvitix.Syralor.Shared.Business.Trade
{
    public partial class TradeBusiness : BusinessBase
    {
        /// <summary>查詢交易紀錄 From Trade21</summary>
        public List<T> SelectTrade21<T>()
        {
            logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());
            StringBuilder sql = new StringBuilder();
            sql.Append("SELECT M.* ");
            sql.Append("FROM Trade21 M ");
            // WHERE 1=1 keeps the statement valid even when no filter adds a condition.
            sql.Append("WHERE 1=1 ");

            StringBuilder sbWhere = new StringBuilder();
            dynamic param = new ExpandoObject();
            GenWhere(sbWhere, param, "M.UserId", "=", UserId);
            GenWhere(sbWhere, param, "M.FutureAcct", "=", FutureAcct);
            GenWhere(sbWhere, param, "M.RecordTime", "=", RecordTime);
            GenWhere(sbWhere, param, "M.ContractDate", "=", ContractDate);
            sql.Append(sbWhere);

            // A null OrderBy, or one that BuildTrade21OrderBy rejects, falls back to the fixed
            // UserId, FutureAcct, RecordTime order, so caller text never reaches the SQL
            // unchecked.
            string trade21OrderBy = OrderBy == null ? null : BuildTrade21OrderBy(OrderBy);
            if (string.IsNullOrEmpty(trade21OrderBy))
            {
                sql.Append("ORDER BY UserId,FutureAcct,RecordTime");
            }
            else
            {
                sql.Append("ORDER BY " + trade21OrderBy);
            }

            List<T> list;
            // The cache is used only for unpaged queries.
            if (CacheTime > 0 && PageNo == 0 && PageSize == 0)
            {
                // The key joins the method name, SQL text and serialized parameters, so each
                // distinct filter and order gets its own entry.
                string key = logUtil.GetCurrentMethodName() + ";" + sql.ToString() + ";" + JsonConvert.SerializeObject(param);
                if (appCache.IsSet(key))
                {
                    // On a cache hit TotalRowCount is not set by this call.
                    list = (List<T>)appCache.Get(key);
                }
                else
                {
                    list = dbManager.GetDataEntity<T>(sql.ToString(), param, PageNo, PageSize, ref TotalRowCount);
                    appCache.Set(key, list, CacheExpiration, CacheTime);
                }
            }
            else
            {
                list = dbManager.GetDataEntity<T>(sql.ToString(), param, PageNo, PageSize, ref TotalRowCount);
            }
            ResetColumn();
            return list;
        }


        /// <summary>新增 交易紀錄 Save Entity In Trade21</summary>
        public int InsertTrade21(Trade21Entity ent)
        {
            logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());
            StringBuilder sbColumn = new StringBuilder();
            StringBuilder sbValue = new StringBuilder();
            dynamic param = new ExpandoObject();

            // Each public property of the entity's runtime type is passed to GenInsert with its
            // current value, null included.
            System.Reflection.PropertyInfo[] propertyInfos = ent.GetType().GetProperties();
            for (int i = 0; i < propertyInfos.Length; i++)
            {
                GenInsert(sbColumn, sbValue, param, propertyInfos[i].Name, propertyInfos[i].GetValue(ent));
            }
            int iAns = dbManager.Insert("Trade21", sbColumn.ToString(), sbValue.ToString(), param);
            ResetColumn();
            return iAns;
        }

        /// <summary>依 Trade21 欄位組出排序字串, 含非欄位內容時回傳 null</summary>
        private static string BuildTrade21OrderBy(string orderBy)
        {
            if (string.IsNullOrWhiteSpace(orderBy)) return null;
            // Maps any casing of a property name to its declared casing; grouping first keeps
            // ToDictionary from throwing on names that differ only by case.
            Dictionary<string, string> columns = typeof(Trade21Entity).GetProperties()
                .GroupBy(p => p.Name, StringComparer.OrdinalIgnoreCase)
                .ToDictionary(g => g.Key, g => g.First().Name, StringComparer.OrdinalIgnoreCase);
            List<string> terms = new List<string>();
            foreach (string part in orderBy.Split(','))
            {
                // A null separator splits on whitespace, and RemoveEmptyEntries drops blanks, so
                // an empty part such as in "a,,b" gives zero tokens and rejects the whole string.
                string[] tokens = part.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (tokens.Length == 0 || tokens.Length > 2) return null;
                string column = tokens[0];
                string prefix = "";
                if (column.StartsWith("M.", StringComparison.OrdinalIgnoreCase))
                {
                    prefix = "M.";
                    column = column.Substring(2);
                }
                // For example, if Trade21Entity has a property UserId, then "m.userid desc" gives
                // prefix "M.", lookup "userid" gives "UserId", and the term becomes "M.UserId
                // DESC".
                if (!columns.TryGetValue(column, out string columnName)) return null;
                string direction = tokens.Length == 2 ? tokens[1].ToUpperInvariant() : "";
                // Only the two keywords are allowed, after uppercasing, so "Desc" is accepted and
                // emitted as "DESC".
                if (direction != "" && direction != "ASC" && direction != "DESC") return null;
                terms.Add(prefix + columnName + (direction == "" ? "" : " " + direction));
            }
            // Terms are joined with commas and no spaces.
            return string.Join(",", terms);
        }

    }
}
