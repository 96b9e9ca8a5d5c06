/*
 * Runs a filtered, ordered SELECT of all columns from one named table into a list of T. Callers
 * set UserId, FutureAcct and the base's OrderBy, paging and cache settings, then call
 * SelectTableData. It builds the SQL, reads from appCache or the database, and finally calls
 * ResetColumn.
 */
using JalbeBex.Setting;
using System.Dynamic;
using Dapper;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Linq;
using JalbeBex.Base;
using Newtonsoft.Json;

namespace Solvitix.Syralor.Shared.Business.Setting
{
    public class SysBusiness : BusinessBase
    {
        public SysBusiness(BusinessSetting setting) : base(setting)
        {
        }

        #region 共用函數
        #region  查詢區
        public List<T> SelectTableData<T>(string tableName)
        {
            logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());

            // A null name skips this check. Otherwise only word characters, dots and brackets may
            // appear: "dbo.[Orders]" passes and "Orders;DROP" throws. An empty name also matches,
            // because the pattern uses *.
            if (tableName != null && !Regex.IsMatch(tableName, @"^[\w\.\[\]]*$"))
            {
                throw new System.ArgumentException("Invalid table name.", nameof(tableName));
            }

            #region sql
            StringBuilder Sql = new StringBuilder();
            Sql.Append("SELECT " + SelectTop + " M.* ");
            Sql.Append("FROM " + tableName + " M ");
            Sql.Append("WHERE 1=1 ");

            StringBuilder whereSql = new StringBuilder();
            dynamic parms = new ExpandoObject();

            GenWhere(whereSql, parms, "M.UserId", "=", UserId);
            GenWhere(whereSql, parms, "M.FutureAcct", "=", FutureAcct);
          
            Sql.Append(whereSql);

            if (OrderBy == null)
            {
                // The default order needs the table to have UpdateDate and UpdateTime columns.
                Sql.Append("ORDER BY UpdateDate Desc,UpdateTime Desc" );
            }
            else
            {
                string orderBy = OrderBy;
                // Each comma-separated item is a column name with an optional ASC or DESC, in any
                // case. "UpdateDate desc, Id" passes, while "Id; --" throws.
                if (!Regex.IsMatch(orderBy, @"^\s*[\w\.\[\]]+(\s+(ASC|DESC))?(\s*,\s*[\w\.\[\]]+(\s+(ASC|DESC))?)*\s*$", RegexOptions.IgnoreCase))
                {
                    throw new System.ArgumentException("Invalid order by clause.", nameof(OrderBy));
                }
                Sql.Append("ORDER BY " + orderBy);
            }

            List<T> resultList;
            // The cache is used only when CacheTime is positive and both PageNo and PageSize are
            // 0, so paged reads always query the database.
            if  (CacheTime > 0 && PageNo == 0 && PageSize == 0)
            {
                string key = logUtil.GetCurrentMethodName() + ";" + Sql.ToString() + ";" + JsonConvert.SerializeObject(parms); //一定要取得呼叫那一個method
                if (appCache.IsSet(key))
                {
                    // On a cache hit this call leaves TotalRowCount unchanged, since only the
                    // database call sets it.
                    resultList =  (List<T>)appCache.Get(key);
                }
                else
                {
                    resultList = dbManager.GetDataEntity<T>(Sql.ToString(), parms, PageNo, PageSize, ref TotalRowCount);
                    appCache.Set(key, resultList, CacheExpiration, CacheTime);
                }
            }
            else
            {
                resultList = dbManager.GetDataEntity<T>(Sql.ToString(), parms, PageNo, PageSize, ref TotalRowCount);
            }
            // This runs on all three paths, including a cache hit.
            ResetColumn();
          
            return resultList;
            #endregion
        }
        #endregion

        /// <summary>
        /// Kept in htColumn and used as an equality filter on M.UserId.
        /// </summary>
        public object UserId
        {
            get { return htColumn["UserId"]; }
            set { htColumn["UserId"] = value; }
        }

        public object FutureAcct
        {
            get { return htColumn["FutureAcct"]; }
            set { htColumn["FutureAcct"] = value; }
        }
    }
    #endregion
}
