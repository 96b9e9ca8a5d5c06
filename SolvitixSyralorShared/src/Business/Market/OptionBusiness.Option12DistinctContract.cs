/*
 * Returns the distinct contract month/week and contract date pairs from Option12, filtered by the
 * Exchange, AssetType, SymbolCode and AnnoDate members and ordered by contract date. The SQL text
 * and an ExpandoObject of parameters are built together and then sent to dbManager. Results come
 * from appCache only when caching is on and paging is off.
 */
using System.Collections.Generic;
using System.Dynamic;
using System.Text;
using JalbeBex.Base;
using Newtonsoft.Json;

namespace Solvitix.Syralor.Shared.Business.Market;

public partial class OptionBusiness: BusinessBase
{
    
    /// <summary>
    /// 選擇權合約月份
    /// </summary>
    /// <returns>合約月份清單</returns>
    public List<T> SelectOptionContractDistinct<T>()
    {
        logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());
        StringBuilder sb = new StringBuilder();
        sb.Append("SELECT   DISTINCT M.ContractMonthWeek, M.ContractDate ");
        sb.Append("FROM     Option12 M ");
        sb.Append("WHERE 1=1 ");
        
        StringBuilder sbWhere = new StringBuilder();
        dynamic param = new ExpandoObject();

        GenWhere(sbWhere, param, "M.Exchange", "=", Exchange);
        GenWhere(sbWhere, param, "M.AssetType", "=", AssetType);
        GenWhere(sbWhere, param, "M.SymbolCode", "=", SymbolCode);
        GenWhere(sbWhere, param, "M.AnnoDate", "=", AnnoDate);
        sb.Append(sbWhere);
        sb.Append("ORDER BY ContractDate");
        
        List<T> list = new List<T>();
        // Caching applies only when CacheTime is positive and both PageNo and PageSize are zero,
        // so paged calls always query the database.
        if (CacheTime > 0 && PageNo == 0 && PageSize == 0)
        {
            // The key includes both the SQL text and the serialized parameter values, so different
            // filter values get separate cache entries.
            string cacheKey = logUtil.GetCurrentMethodName() + ";" + sb
                .ToString() + ";" + JsonConvert.SerializeObject(param);
            if (!appCache.IsSet(cacheKey))
            {
                list = dbManager.GetDataEntity<T>(sb.ToString(), param, PageNo, PageSize, ref TotalRowCount);
                appCache.Set(cacheKey, list, CacheExpiration, CacheTime);
            }
            else
            {
                // A cache hit leaves TotalRowCount untouched, unlike the database calls, which
                // pass it by ref.
                list = (List<T>)appCache.Get(cacheKey);
            }
        }
        else
        {
            list = dbManager.GetDataEntity<T>(sb.ToString(), param, PageNo, PageSize, ref TotalRowCount);
        }
        
        // ResetColumn runs on both the cached and uncached paths before the list is returned.
        ResetColumn();
        return list;
    }
}
