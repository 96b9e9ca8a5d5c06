/*
 * Reads rows of the Option12 table into a list of T, filtered by equality on the instance's
 * Exchange, AssetType, SymbolCode, AnnoDate, ContractMonthWeek, ContractDate, StrikePrice and
 * CallPut values. GenWhere writes the filter text into sb and the matching parameters into the
 * where object. When CacheTime is positive and no paging is set, results are kept in appCache;
 * otherwise each call queries dbManager.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using JalbeBex.DB;
using JalbeBex.Base;
using Newtonsoft.Json;
using System.Dynamic;
using JalbeBex;

namespace Solvitix.Syralor.Shared.Business.Market
{
    public partial class OptionBusiness : BusinessBase
    {
        public List<T> SelectOption12<T>()
        {
            logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());
            StringBuilder sql = new StringBuilder();
            sql.Append("SELECT " + SelectTop + " M.* ");
            sql.Append("FROM Option12 M ");
            // Fixed true condition, so the conditions GenWhere adds have a WHERE clause to join.
            sql.Append("WHERE 1=1 ");
            StringBuilder sb = new StringBuilder();
            dynamic where = new ExpandoObject();
            GenWhere(sb, where, "M.Exchange", "=", Exchange);
            GenWhere(sb, where, "M.AssetType", "=", AssetType);
            GenWhere(sb, where, "M.SymbolCode", "=", SymbolCode);
            GenWhere(sb, where, "M.AnnoDate", "=", AnnoDate);
            GenWhere(sb, where, "M.ContractMonthWeek", "=", ContractMonthWeek);
            GenWhere(sb, where, "M.ContractDate", "=", ContractDate);
            GenWhere(sb, where, "M.StrikePrice", "=", StrikePrice);
            GenWhere(sb, where, "M.CallPut", "=", CallPut);
            sql.Append(sb);
            if (OrderBy == null)
            {
                // Default sort uses the same column order as the filters.
                sql.Append("ORDER BY Exchange,AssetType,SymbolCode,AnnoDate,ContractMonthWeek,ContractDate,StrikePrice,CallPut");
            }
            else
            {
                sql.Append("ORDER BY " + OrderBy);
            }
            List<T> vlist;
            // Only unpaged queries (PageNo and PageSize both 0) are cached; any paged call always
            // goes to the database.
            if (CacheTime > 0 && PageNo == 0 && PageSize == 0)
            {
                // The key joins the method name, the SQL text and the serialized parameters, so
                // different filter values get separate entries.
                string cacheKey = logUtil.GetCurrentMethodName() + ";" + sql.ToString() + ";" + JsonConvert.SerializeObject(where);
                if (appCache.IsSet(cacheKey))
                {
                    // On a cache hit TotalRowCount is left unchanged.
                    vlist = (List<T>)appCache.Get(cacheKey);
                }
                else
                {
                    vlist = dbManager.GetDataEntity<T>(sql.ToString(), where, PageNo, PageSize, ref TotalRowCount);
                    appCache.Set(cacheKey, vlist, CacheExpiration, CacheTime);
                }
            }
            else
            {
                vlist = dbManager.GetDataEntity<T>(sql.ToString(), where, PageNo, PageSize, ref TotalRowCount);
            }
            // Runs on both the cached and uncached paths, after the query.
            ResetColumn();
            return vlist;
        }
    }
}
