/*
 * Reads rows of the Trade01 table into a list of T, filtered by the object's UserId, FutureAcct,
 * TradeFunction, timing-close, ContractWeek and StartStatus properties through GenWhere, which
 * builds the where text and its parameter object together. The sort order comes from OrderBy when
 * it passes a pattern check. Unpaged queries can be served from and stored in appCache, and
 * ResetColumn runs before the list is returned.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Dynamic;
using System.Text;
using Dapper;
using Newtonsoft.Json;
using JalbeBex.Base;
using JalbeBex.DB;
using JalbeBex.Setting;

namespace Solvitix.Syralor.Shared.Business.Trade
{
    public partial class TradeBusiness : BusinessBase
    {
        public TradeBusiness(BusinessSetting setting) : base(setting)
        {
        }
        public List<T> SelectTrade01<T>()
        {
            logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());
            StringBuilder sql = new StringBuilder();
            sql.Append("SELECT M.* ");
            sql.Append("FROM Trade01 M ");
            // WHERE 1=1 gives the conditions appended by GenWhere a clause to follow even when no
            // filter applies.
            sql.Append("WHERE 1=1 ");
            StringBuilder where = new StringBuilder();
            dynamic qwhere = new ExpandoObject();
            GenWhere(where, qwhere, "M.UserId", "=", this.UserId);
            GenWhere(where, qwhere, "M.FutureAcct", "=", this.FutureAcct);
            GenWhere(where, qwhere, "M.TradeFunction", "=", this.TradeFunction);
            GenWhere(where, qwhere, "M.UseDayTimingClose", "=", this.UseDayTimingClose);
            GenWhere(where, qwhere, "M.UseNightTimingClose", "=", this.UseNightTimingClose);
            GenWhere(where, qwhere, "M.ContractWeek", "=", this.ContractWeek);
            GenWhere(where, qwhere, "M.StartStatus", "=", this.StartStatus);
            sql.Append(where);
            
            // Only word characters, dots, brackets, commas and spaces pass as the sort text, as in
            // SelectTrade10; anything else falls back to the default order.
            if (this.OrderBy == null || !System.Text.RegularExpressions.Regex.IsMatch(this.OrderBy, @"^[\w\.\[\], ]+$")) { sql.Append("ORDER BY UserId,FutureAcct"); }
            else { sql.Append("ORDER BY " + this.OrderBy); }
            List<T> ret=null;
            // Caching applies only when CacheTime is positive and both PageNo and PageSize are 0;
            // paged queries always hit the database.
            if (this.CacheTime > 0 && this.PageNo == 0 && this.PageSize == 0)
            {
                // The key joins the method name, full SQL and serialized parameters, so different
                // filters or orders get separate entries.
                string key = logUtil.GetCurrentMethodName() + ";" + sql.ToString() + ";" + JsonConvert.SerializeObject(qwhere);
                if (this.appCache.IsSet(key))
                { ret = (List<T>)this.appCache.Get(key); }
                else
                {
                    // TotalRowCount is passed by ref so the data call can set it; a cache hit
                    // leaves it unchanged.
                    ret = dbManager.GetDataEntity<T>(sql.ToString(), qwhere, this.PageNo, this.PageSize, ref TotalRowCount);
                    this.appCache.Set(key, ret, this.CacheExpiration, this.CacheTime);
                }
            }
            else { ret = dbManager.GetDataEntity<T>(sql.ToString(), qwhere, this.PageNo, this.PageSize, ref TotalRowCount); }
            
            // Runs after both the cached and uncached paths.
            ResetColumn();
            return ret;
        }
    }
}
