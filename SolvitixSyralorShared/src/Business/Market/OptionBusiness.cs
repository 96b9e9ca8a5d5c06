/*
 * Builds a query joining Option10 rows to the Option11 put/call ratio with the same exchange,
 * asset type, symbol and date, and returns them as a list of T. Filter values, paging and cache
 * settings are instance members, and results may come from the application cache.
 */
using System.Collections.Generic;
using System.Text;
using JalbeBex.Base;
using JalbeBex.Setting;
using Newtonsoft.Json;

namespace Solvitix.Syralor.Shared.Business.Market
{
    public partial class OptionBusiness : BusinessBase
    {
        public OptionBusiness(BusinessSetting setting) : base(setting)
        {
        }
        public List<T> SelectOption10<T>()
        {
            logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());

            StringBuilder SbSql = new StringBuilder();
            SbSql.Append("SELECT M.*, R1.PutCallRatio ");
            SbSql.Append("FROM Option10 M ");
            SbSql.Append("INNER JOIN Option11 R1 ON R1.Exchange = M.Exchange AND R1.AssetType = M.AssetType AND R1.SymbolCode = M.SymbolCode AND R1.AnnoDate = M.AnnoDate ");
            // 1=1 keeps the WHERE valid even when no filter adds a condition.
            SbSql.Append("WHERE 1=1 ");

            StringBuilder whereClause = new StringBuilder();
            dynamic pars = new System.Dynamic.ExpandoObject();

            GenWhere(whereClause, pars, "M.Exchange", "=", Exchange);
            GenWhere(whereClause, pars, "M.AssetType", "=", AssetType);
            GenWhere(whereClause, pars, "M.SymbolCode", "=", SymbolCode);
            GenWhere(whereClause, pars, "M.AnnoDate", "=", AnnoDate);
            // AnnoDate_S and AnnoDate_E bound the date range inclusively.
            GenWhere(whereClause, pars, "M.AnnoDate", ">=", AnnoDate_S);
            GenWhere(whereClause, pars, "M.AnnoDate", "<=", AnnoDate_E);

            SbSql.Append(whereClause);
            SbSql.Append("ORDER BY Exchange,AssetType,SymbolCode,AnnoDate");

            List<T> res;
            // Caching applies only when CacheTime is positive and both PageNo and PageSize are
            // zero, so paged calls always query the database.
            if (CacheTime > 0 && PageNo == 0 && PageSize == 0)
            {
                // The key joins the method name, SQL text and serialized parameters, so different
                // filter values get separate entries.
                string cacheKey = logUtil.GetCurrentMethodName() + ";" + SbSql.ToString() + ";" + JsonConvert.SerializeObject(pars);
                if (appCache.IsSet(cacheKey))
                {
                    res = (List<T>)appCache.Get(cacheKey);
                }
                else
                {
                    res = dbManager.GetDataEntity<T>(SbSql.ToString(), pars, PageNo, PageSize, ref TotalRowCount);
                    appCache.Set(cacheKey, res, CacheExpiration, CacheTime);
                }
            }
            else
            {
                res = dbManager.GetDataEntity<T>(SbSql.ToString(), pars, PageNo, PageSize, ref TotalRowCount);
            }

            // ResetColumn runs on both the cached and uncached paths before returning.
            ResetColumn();
            return res;
        }
    }
}
