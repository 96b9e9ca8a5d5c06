/*
 * Builds a filtered SELECT over the Option21 table from the class's filter properties, runs it
 * through dbManager and returns the rows mapped to T. Filter values go into a separate parameter
 * object, not the SQL text, and that object plus the SQL form the cache key when caching applies.
 */
using System.Collections.Generic;
using System.Dynamic;
using System.Text;
using JalbeBex.Base;
using JalbeBex.DB;
using Newtonsoft.Json;

namespace Solvitix.Syralor.Shared.Business.Market
{
    public partial class OptionBusiness : BusinessBase
    {
        public List<T> SelectOption21<T>()
        {
            logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());
            StringBuilder csbSql = new StringBuilder();

            csbSql.Append("SELECT " + SelectTop + " M.* ");
            csbSql.Append("FROM Option21 M ");
            // A constant true condition keeps the WHERE clause valid when no filter condition
            // follows it.
            csbSql.Append("WHERE 1=1 ");

            StringBuilder csbWhere = new StringBuilder();
            dynamic whereParam = new ExpandoObject();

            GenWhere(csbWhere, whereParam, "M.Exchange", "=", Exchange);
            GenWhere(csbWhere, whereParam, "M.AssetType", "=", AssetType);
            GenWhere(csbWhere, whereParam, "M.SymbolCode", "=", SymbolCode);
            GenWhere(csbWhere, whereParam, "M.RecordDatetime", "=", RecordDatetime);
            GenWhere(csbWhere, whereParam, "M.RecordDatetime", ">=", RecordDatetime_S);
            GenWhere(csbWhere, whereParam, "M.RecordDatetime", "<=", RecordDatetime_E);
            // Style 108 yields hh:mi:ss, so a value such as 09:30:00 matches that time of day on
            // any date.
            GenWhere(csbWhere, whereParam, "CONVERT(VARCHAR(12), M.RecordDatetime, 108)", "=", Record_Time);

            csbSql.Append(csbWhere);

            // A caller-supplied OrderBy is appended verbatim in place of the default key-column
            // order.
            if (OrderBy is not null)
            {
                csbSql.Append("ORDER BY " + OrderBy);
            }
            else
            {
                csbSql.Append("ORDER BY Exchange,AssetType,SymbolCode,RecordDatetime");
            }

            List<T> list;
            // Paged queries skip the cache. The key joins the method name, the SQL and the
            // serialized parameters, so queries that differ only in filter values get separate
            // entries.
            if (CacheTime > 0 && PageNo == 0 && PageSize == 0)
            {
                string strKey = $"{logUtil.GetCurrentMethodName()};{csbSql.ToString()};" + JsonConvert.SerializeObject(whereParam);
                if (appCache.IsSet(strKey))
                {
                    list = (List<T>)appCache.Get(strKey);
                }
                else
                {
                    list = dbManager.GetDataEntity<T>(csbSql.ToString(), whereParam, PageNo, PageSize, ref TotalRowCount);
                    appCache.Set(strKey, list, CacheExpiration, CacheTime);
                }
            }
            else
            {
                list = dbManager.GetDataEntity<T>(csbSql.ToString(), whereParam, PageNo, PageSize, ref TotalRowCount);
            }

            ResetColumn();

            return list;
        }
    }
}
