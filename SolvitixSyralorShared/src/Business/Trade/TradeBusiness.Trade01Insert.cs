/*
 * Inserts a Trade01Entity by reflecting over its public properties into column text, value text
 * and dynamic parameters, then resetting column state.
 */
using JalbeBex.Base;
using Solvitix.Syralor.Shared.Model.Table;
using System.Text;

namespace Solvitix.Syralor.Shared.Business.Trade
{
    /// <summary>
    /// 交易
    /// </summary>
    public partial class TradeBusiness : BusinessBase
    {
        /// <summary>
        /// 新增Trade01資料
        /// </summary>
        public int InsertTrade01(Trade01Entity ent)
        {
            logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());

            var keys = new StringBuilder();
            var values = new StringBuilder();
            dynamic param = new System.Dynamic.ExpandoObject();
            // Every public instance property, null or not, is handed to GenInsert together with
            // the shared builders.
            foreach (var prop in ent.GetType().GetProperties())
            {
                GenInsert(keys, values, param, prop.Name, prop.GetValue(ent));
            }

            int iResult = dbManager.Insert("Trade01", keys.ToString(), values.ToString(), param);
            // Runs only after Insert returns; if Insert throws, this is skipped.
            ResetColumn();
            return iResult;
        }
    }
}
