/*
 * Inserts one Trade10 row built from a Trade10Entity: each public property's name and value goes
 * through GenInsert, and the resulting column list, value list and parameters go to
 * dbManager.Insert, whose result is returned.
 */
using Microsoft.Extensions.Configuration;
using JalbeBex.Base;
using JalbeBex.Model;
using System.Text;
using System.Dynamic;
using JalbeBex.DB;
using JalbeBex.Util;
using Solvitix.Syralor.Shared.Model.Table;

namespace Solvitix.Syralor.Shared.Business.Trade
{
    public partial class TradeBusiness : BusinessBase
    {
        public int InsertTrade10(Trade10Entity ent)
        {
            logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());
            StringBuilder columns = new StringBuilder();
            StringBuilder values = new StringBuilder();
            dynamic param = new ExpandoObject();
            // GetProperties does not guarantee an order, so columns and values must be appended
            // together to stay aligned.
            foreach (var item in ent.GetType().GetProperties())
            {
                GenInsert(columns, values, param, item.Name, item.GetValue(ent));
            }

            int result = dbManager.Insert("Trade10", columns.ToString(), values.ToString(), param);

            ResetColumn();

            return result;
        }
    }
}
