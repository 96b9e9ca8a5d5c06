/*
 * Builds and runs a filtered, ordered SELECT on the Trade20 table, and a reflection-driven INSERT
 * into it. Filter, sort, paging and cache settings come from fields on the business object rather
 * than from parameters. Both methods call ResetColumn after the database call, so those fields
 * must be set again before each call.
 */
using JalbeBex.Base;
using JalbeBex.DB;
using Newtonsoft.Json;
using Solvitix.Syralor.Shared.Model.Table;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

namespace Solvitix.Syralor.Shared.Business.Trade
{
    public partial class TradeBusiness : BusinessBase
    {
        public List<T> SelectTrade20<T>()
        {
            logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());
            var strSQL = new System.Text.StringBuilder();
            strSQL.Append("SELECT M.* ");
            strSQL.Append("FROM Trade20 M ");
            // The fixed 1=1 lets the statement stay valid whether or not GenWhere appends any
            // conditions.
            strSQL.Append("WHERE 1=1 ");

            var sbWhere = new System.Text.StringBuilder();
            dynamic prm = new ExpandoObject();

            GenWhere(sbWhere, prm, "M.UserId", "=", UserId);
            GenWhere(sbWhere, prm, "M.FutureAcct", "=", FutureAcct);
            GenWhere(sbWhere, prm, "M.TradeFunction", "=", TradeFunction);
            GenWhere(sbWhere, prm, "M.ContractDate", ">=", ContractDate_S);
            GenWhere(sbWhere, prm, "M.FinalSettleContractDate", ">=", FinalSettleContractDate_S);
            strSQL.Append(sbWhere);

            // A custom sort is used only if it holds nothing but word characters, dots,
            // whitespace, commas and brackets. For example, "ContractDate DESC" passes, while
            // "Id;X" falls back to UserId,FutureAcct.
            if (OrderBy == null || !Regex.IsMatch(OrderBy, @"^[\w\.\s,\[\]]+$"))
            {

                strSQL.Append("ORDER BY UserId,FutureAcct");
            }
            else
            {
                strSQL.Append("ORDER BY " + OrderBy );
            }
            List<T> list;
            // Only unpaged queries with a positive CacheTime are cached.
            if (CacheTime > 0 && PageNo == 0 && PageSize == 0)
            {
                // The key joins the method name, the SQL text and the serialized parameters, so
                // different filters map to different entries.
                string cachekey = logUtil.GetCurrentMethodName() + ";" + strSQL.ToString() + ";" + JsonConvert.SerializeObject(prm);
                if (appCache.IsSet(cachekey))
                {
                    list = (List<T>)appCache.Get(cachekey);
                }
                else
                {
                    list = dbManager.GetDataEntity<T>(strSQL.ToString(), prm, PageNo, PageSize, ref TotalRowCount);
                    appCache.Set(cachekey, list, CacheExpiration, CacheTime);
                }
            }
            else
            {
                list = dbManager.GetDataEntity<T>(strSQL.ToString(), prm, PageNo, PageSize, ref TotalRowCount);
            }
            ResetColumn();

            return list;
        }

        public int InsertTrade20(Trade20Entity ent)
        {
            logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());
            var columns =new StringBuilder();
            var values =new StringBuilder();
            dynamic prm = new ExpandoObject();
            // Each public property of the entity is passed to GenInsert as a column and its value.
            foreach (var item in ent.GetType().GetProperties())
            {
                GenInsert(columns, values, prm , item.Name, item.GetValue(ent));
            }
            int rtn = dbManager.Insert("Trade20", columns.ToString(), values.ToString(), prm);
            ResetColumn();
            return rtn;
        }
    }
}
