/*
 * Queries Trade10 rows using the instance's filter properties, orders them and runs the query
 * through dbManager, caching unpaged results in appCache when CacheTime is set. Each GenWhere call
 * receives the shared where builder and the dynamic param object, so the SQL text and its
 * parameters are built together. ResetColumn runs after every query path, before returning.
 */
using Dapper;
using JalbeBex.Base;
using JalbeBex.DB;
using JalbeBex.Util;
using Newtonsoft.Json;
using System;
using System.Text;

namespace Solvitix.Syralor.Shared.Business.Trade
{

	using System;
	using System.Collections.Generic;
	using System.Linq;

	public partial class TradeBusiness: BusinessBase
	{

		public List<T> SelectTrade10<T>()
		{
			logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());
			var sb = new System.Text.StringBuilder();

			sb.Append("SELECT M.* ");
			sb.Append("FROM Trade10 M ");
			sb.Append("WHERE 1=1 ");

			 var whereSb = new System.Text.StringBuilder();
			 dynamic param = new System.Dynamic.ExpandoObject();
			 GenWhere(whereSb, param, "M.UserId", "=", UserId);
			 GenWhere(whereSb, param, "M.FutureAcct", "=", FutureAcct);
			 GenWhere(whereSb, param, "M.TradeFunction", "=", TradeFunction);
			 GenWhere(whereSb, param, "M.TradeId", "=", TradeId);
			 GenWhere(whereSb, param, "M.OptionProduct", "=", OptionProduct);
			 GenWhere(whereSb, param, "M.ContractDate", "=", ContractDate);
			 // ContractDate_S acts as a lower bound on ContractDate, next to the exact
			 // ContractDate match.
			 GenWhere(whereSb, param, "M.ContractDate", ">=", ContractDate_S);

			 GenWhere(whereSb, param, "M.TradeStatus", "=", TradeStatus);

			 sb.Append(whereSb);

			 // OrderBy is spliced in as raw SQL, so it is used only if it contains nothing but
			 // word characters, dots, brackets, commas and spaces; otherwise the default order
			 // applies.
			 if (OrderBy == null || !System.Text.RegularExpressions.Regex.IsMatch(OrderBy, @"^[\w\.\[\], ]+$"))
			 {
				sb.Append("ORDER BY UserId,FutureAcct,TradeId");
			 }
			 else
			 {
				sb.Append("ORDER BY " + OrderBy);
			 }
			 
			 System.Collections.Generic.List<T> retVal;

			 // Caching needs a positive CacheTime and both PageNo and PageSize at zero. The key
			 // combines the method name, the SQL text and the serialized parameters, so different
			 // filters map to different entries.
			 if (CacheTime > 0 && PageNo == 0 && PageSize == 0)
			 {
				string cacheKey=logUtil.GetCurrentMethodName() + ";"+ sb.ToString() +";" + Newtonsoft.Json.JsonConvert.SerializeObject(param);
				if (appCache.IsSet(cacheKey)) {
				   retVal = (System.Collections.Generic.List<T>)appCache.Get(cacheKey);
				} else {
				   retVal =  dbManager.GetDataEntity<T>(sb.ToString(), param,PageNo,PageSize,ref TotalRowCount);
				   appCache.Set(cacheKey, retVal, CacheExpiration, CacheTime);
				}
			 } else {
					retVal = dbManager.GetDataEntity<T>(sb.ToString(), param,PageNo,PageSize,ref TotalRowCount);
			 }
			 ResetColumn();
			 return retVal;
		}
	}
}
