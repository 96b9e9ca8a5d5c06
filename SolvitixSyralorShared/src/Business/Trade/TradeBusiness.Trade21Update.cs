/*
 * Runs one parameterized update of four Trade21 columns, filtered by four equality conditions on
 * the current property values, and returns the count from dbManager.Update.
 */
using System.Text;
using JalbeBex.Base;
using JalbeBex.DB;
using System.Dynamic;
using Newtonsoft.Json;

namespace Solvitix.Syralor.Shared.Business.Trade
{
    public partial class TradeBusiness : BusinessBase
    {
        public int UpdateTrade21()
        {
            logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());

            StringBuilder setSql = new StringBuilder();
            StringBuilder whereSql = new StringBuilder();
            // The set and where helpers share this one parameter object, which Update then
            // receives.
            dynamic sqlParam = new ExpandoObject();

            //sql語法 修改的欄位先都寫在 GenUpdate方法中
            GenUpdate(setSql, sqlParam, "ContractDate", ContractDate);
            GenUpdate(setSql, sqlParam, "OptionProduct", OptionProduct);
            GenUpdate(setSql, sqlParam, "OpenTemperature", OpenTemperature);
            GenUpdate(setSql, sqlParam, "EquityProfit", EquityProfit);

            //sql語法 條件的欄位要寫在 GenWhere 方法中
            GenWhere(whereSql, sqlParam, "UpdateTime", "=", UpdateTime);
            GenWhere(whereSql, sqlParam, "UserId", "=", UserId);
            GenWhere(whereSql, sqlParam, "FutureAcct", "=", FutureAcct);
            GenWhere(whereSql, sqlParam, "RecordTime", "=", RecordTime);
            


            // The count may be zero when no row matches all four conditions, including UpdateTime.
            int count = dbManager.Update("Trade21", setSql.ToString(), whereSql.ToString(), sqlParam);

            // This runs only after Update returns, so an exception from Update skips it.
            ResetColumn();
            return count;
        }
    }
}
