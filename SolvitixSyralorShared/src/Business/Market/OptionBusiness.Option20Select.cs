/*
 * Reads rows of the Option20 table as a list of T, filtered and sorted by properties set on this
 * object before the call. The SQL text and a parameter object are built together, with each filter
 * property handed to GenWhere along with its column and operator. Unpaged results can be held in
 * appCache.
 */
using JalbeBex.Base;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Text;

namespace Solvitix.Syralor.Shared.Business.Market
{
    public partial class OptionBusiness : BusinessBase
    {
        #region 欄位相關


        #endregion

        public List<T> SelectOption20<T>()
        {
            logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT " + SelectTop + " M.* ");
            strSql.Append("FROM Option20 M ");
            // The WHERE keyword is always written, so "1=1" keeps the statement valid when no
            // filter is added.
            strSql.Append("WHERE 1=1 ");

            StringBuilder strWhere = new StringBuilder();
            dynamic whereParm = new ExpandoObject();

            GenWhere(strWhere, whereParm, "M.Exchange", "=", Exchange);
            GenWhere(strWhere, whereParm, "M.AssetType", "=", AssetType);
            GenWhere(strWhere, whereParm, "M.SymbolCode", "=", SymbolCode);
            GenWhere(strWhere, whereParm, "M.LastTradeDay", "=", LastTradeDay);
            // LastTradeDay feeds two filters: an exact match, and a lower bound taken from
            // LastTradeDay_S. RecordDatetime below follows the same pattern.
            GenWhere(strWhere, whereParm, "M.LastTradeDay", ">=", LastTradeDay_S);

            GenWhere(strWhere, whereParm, "M.RecordDatetime", "=", RecordDatetime);
            GenWhere(strWhere, whereParm, "M.RecordDatetime", ">=", RecordDatetime_S);

            strSql.Append(strWhere);

            if (OrderBy == null)
            {
                strSql.Append("ORDER BY Exchange,AssetType,SymbolCode,LastTradeDay,RecordDatetime");
            }
            else
            {
                strSql.Append("ORDER BY " + OrderBy);
            }

            List<T> oResult;

            // Only unpaged reads are cached. If PageNo or PageSize is set, the query always goes
            // to the database.
            if (CacheTime > 0 && PageNo == 0 && PageSize == 0)
            {
                // The key joins the SQL text with the serialized parameters, so the same filters
                // with different values get separate entries.
                string strCacheKey = logUtil.GetCurrentMethodName() + ";" + strSql.ToString() + ";" + JsonConvert.SerializeObject(whereParm);
                if (appCache.IsSet(strCacheKey))
                {
                    oResult = (List<T>)appCache.Get(strCacheKey);
                }
                else
                {
                    oResult = dbManager.GetDataEntity<T>(strSql.ToString(), whereParm, PageNo, PageSize, ref TotalRowCount);
                    appCache.Set(strCacheKey, oResult, CacheExpiration, CacheTime);
                }
            }
            else
            {
                oResult = dbManager.GetDataEntity<T>(strSql.ToString(), whereParm, PageNo, PageSize, ref TotalRowCount);
            }

            ResetColumn();
            return oResult;
        }
    }
}
