/*
 * Writes and reads rows of the Option31 table through dbManager. InsertOption31 uses reflection to
 * pass every entity property to GenInsert, then runs one insert. SelectOption31 adds equality
 * filters from this object's Exchange, AssetType, SymbolCode, LastTradeDay and StrikePrice, then
 * orders by the key columns or by a caller ordering that BuildOption31OrderBy checks. Both methods
 * call base.ResetColumn after the database call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Dynamic;
using Solvitix.Syralor.Shared.Model.Table;
using Newtonsoft.Json;

namespace Solvitix.Syralor.Shared.Business.Market
{
	/// <summary>
	/// (Option)業務功能：Option31Entity 與相關業務方法。
	/// </summary>
	public partial class OptionBusiness : JalbeBex.Base.BusinessBase
	{
		/// <summary>
		/// 新增一筆資料到(Option31)。
		/// </summary>
		/// <param name="ent">A Option31Entity instance</param>
		/// <returns>return exec rows</returns>
		public int InsertOption31(Option31Entity ent)
		{
			logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());
			StringBuilder sbColumn = new StringBuilder();
			StringBuilder sbValue = new StringBuilder();
			dynamic dynParam = new ExpandoObject();
			// Every public property of the entity's runtime type goes to GenInsert, which gets
			// both builders and the parameter object on each call.
			foreach (var p in ent.GetType().GetProperties())
			{
				GenInsert(sbColumn, sbValue, dynParam, p.Name, p.GetValue(ent));
			}
			int execRow = dbManager.Insert("Option31", sbColumn.ToString(), sbValue.ToString(), dynParam);
			base.ResetColumn();
			return execRow;
		}

		public List<T> SelectOption31<T>()
		{
			logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());
			StringBuilder sbSQL = new StringBuilder();
			sbSQL.Append("SELECT M.* ");
			sbSQL.Append("FROM Option31 M ");
			// With "WHERE 1=1", each condition from GenWhere can be appended the same way, whether
			// or not it is the first.
			sbSQL.Append("WHERE 1=1 ");
			StringBuilder sbWhere = new StringBuilder();
			dynamic dynParam = new ExpandoObject();
			GenWhere(sbWhere, dynParam, "M.Exchange", "=", Exchange);
			GenWhere(sbWhere, dynParam, "M.AssetType", "=", AssetType);
			GenWhere(sbWhere, dynParam, "M.SymbolCode", "=", SymbolCode);
			GenWhere(sbWhere, dynParam, "M.LastTradeDay", "=", LastTradeDay);
			GenWhere(sbWhere, dynParam, "M.StrikePrice", "=", StrikePrice);
			sbSQL.Append(sbWhere);
			// 排序
			if (base.OrderBy == null)
			{
				sbSQL.Append("ORDER BY Exchange,AssetType,SymbolCode,LastTradeDay,StrikePrice");
			}
			else
			{
				// The caller's OrderBy text is rebuilt from checked terms instead of being
				// appended as given.
				sbSQL.Append("ORDER BY " + BuildOption31OrderBy(base.OrderBy));
			}
			List<T> result;
			// The cache is used only when CacheTime is positive and paging is off. The key holds
			// the full SQL and serialized parameters, so different filters get separate entries.
			// On a cache hit, TotalRowCount is not refreshed.
			if (base.CacheTime > 0 && base.PageNo == 0 && base.PageSize == 0)
			{
				var cacheKey = logUtil.GetCurrentMethodName() + ";" + sbSQL.ToString() + ";" + JsonConvert.SerializeObject(dynParam);
				if (appCache.IsSet(cacheKey))
				{
					result = (List<T>)appCache.Get(cacheKey);
				}
				else
				{
					result = dbManager.GetDataEntity<T>(sbSQL.ToString(), dynParam, base.PageNo, base.PageSize, ref TotalRowCount);
					appCache.Set(cacheKey, result, base.CacheExpiration, base.CacheTime);
				}
			}
			else
			{
				result = dbManager.GetDataEntity<T>(sbSQL.ToString(), dynParam, base.PageNo, base.PageSize, ref TotalRowCount);
			}
			base.ResetColumn();
			return result;
		}

		private static string BuildOption31OrderBy(string orderBy)
		{
			var columns = new HashSet<string>(typeof(Option31Entity).GetProperties().Select(p => p.Name), StringComparer.OrdinalIgnoreCase);
			var terms = new List<string>();
			foreach (var part in orderBy.Split(','))
			{
				// A null separator splits on whitespace. For example, " m.StrikePrice desc" gives
				// two tokens and becomes "M.StrikePrice DESC". An empty part, such as one left by
				// a trailing comma, throws.
				var tokens = part.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
				if (tokens.Length == 0 || tokens.Length > 2)
				{
					throw new ArgumentException("Invalid order by expression.", nameof(orderBy));
				}
				var prefix = "";
				var column = tokens[0];
				if (column.StartsWith("M.", StringComparison.OrdinalIgnoreCase))
				{
					prefix = "M.";
					column = column.Substring(2);
				}
				// Column names are matched against Option31Entity properties without regard to
				// case, but they are emitted as typed.
				if (!columns.Contains(column))
				{
					throw new ArgumentException("Invalid order by column: " + column, nameof(orderBy));
				}
				var direction = "";
				if (tokens.Length == 2)
				{
					if (string.Equals(tokens[1], "ASC", StringComparison.OrdinalIgnoreCase) || string.Equals(tokens[1], "DESC", StringComparison.OrdinalIgnoreCase))
					{
						direction = " " + tokens[1].ToUpperInvariant();
					}
					else
					{
						throw new ArgumentException("Invalid order by direction: " + tokens[1], nameof(orderBy));
					}
				}
				terms.Add(prefix + column + direction);
			}
			return string.Join(",", terms);
		}
	}
}
