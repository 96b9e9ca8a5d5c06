/*
 * Builds a SELECT over the Option30 table from this object's filter properties, runs it through
 * dbManager, and keeps unpaged results in appCache when CacheTime is positive. GenWhere collects
 * the conditions and their parameters into a separate builder, which is then added after the base
 * query. Ordering falls back to the key columns unless OrderBy is set.
 */
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Text;
using Dapper;
using JalbeBex;
using Newtonsoft.Json;
using static Dapper.SqlMapper;

namespace Solvitix.Syralor.Shared.Business.Market
{
    public partial class OptionBusiness : JalbeBex.Base.BusinessBase
    {
        //這邊T會是ViewModel
        public List<T> SelectOption30<T>()
        {
            logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());//要把model的全名印自己方便Debug，重要

            var sb = new StringBuilder();
            sb.Append("SELECT " + this.SelectTop + " M.* ");//Top的變數
            sb.Append("FROM Option30 M ");
            // The always-true condition keeps the WHERE clause valid when no filter adds anything.
            sb.Append("WHERE 1=1 ");

            var whereSql = new StringBuilder();
            dynamic param = new ExpandoObject();//[1]

            GenWhere(whereSql, param, "M.Exchange", "=", Exchange);

            GenWhere(whereSql, param, "M.AssetType", "=", AssetType);

            GenWhere(whereSql, param, "M.SymbolCode", "=", SymbolCode);

            GenWhere(whereSql, param, "M.LastTradeDay", "=", LastTradeDay);

            GenWhere(whereSql, param, "M.RecordDatetime", "=", RecordDatetime);

            // RecordDatetime is matched both exactly and as a lower bound from RecordDatetime_S.
            GenWhere(whereSql, param, "M.RecordDatetime", ">=", RecordDatetime_S);
           
            sb.Append(whereSql);

            //預設排序:寫這邊 Ex: Order By a, b, c
            if (this.OrderBy == null)
            {
                sb.Append("ORDER BY Exchange,AssetType,SymbolCode,LastTradeDay,RecordDatetime");
            }
            else
            {
                // OrderBy is added as raw text, so it must already be a valid column list.
                sb.Append("ORDER BY " + this.OrderBy);
            }

            List<T> result;

            //CacheTime如果關閉Pagination 這邊也記得把兩個條件關掉
            if (this.CacheTime > 0 && this.PageNo == 0 && this.PageSize == 0)
            {
                //CacheFlag，配合需求調整名稱，若需要跟使用者綁定Cache Key，那就把IdentityId巴進去Ex:"SelectRequest;" + IdentityId + ";" + sb
                //所有因為參數不同，SelectOrder要查詢不同結果集，記得都要把參數巴進去
                string cacheFlag = logUtil.GetCurrentMethodName() + ";" + sb.ToString() + ";" + JsonConvert.SerializeObject(param);

                // The key joins method name, SQL text and serialized parameters, so each distinct
                // filter set gets its own entry.
                if (appCache.IsSet(cacheFlag))
                {
                    // A cache hit leaves TotalRowCount unchanged, because only the database call
                    // sets it by ref.
                    result = (List<T>)appCache.Get(cacheFlag);
                }
                else
                {
                    result = dbManager.GetDataEntity<T>(sb.ToString(), param, this.PageNo, this.PageSize, ref this.TotalRowCount);
                    appCache.Set(cacheFlag, result, this.CacheExpiration, this.CacheTime);
                }
            }
            else
            {
                result = dbManager.GetDataEntity<T>(sb.ToString(), param, this.PageNo, this.PageSize, ref this.TotalRowCount);
            }
            // Runs on both the cached and the uncached path before returning.
            this.ResetColumn();
            return result;
        }
    }
}

/* ==== 註記 ====
[1]為了使用param的動態屬性，使用ExpandoObject()

*/
