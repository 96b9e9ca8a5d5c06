using System.Text;
using JalbeBex.Base;
using JalbeBex.DB;
using Microsoft.Extensions.Configuration;
using Solvitix.Syralor.Shared;

namespace Solvitix.Syralor.Shared.Business.Market
{
    public partial class OptionBusiness : BusinessBase
	{
        /// <summary>
        /// Updates the Option32 record that matches the update time, exchange, asset type, symbol
        /// and contract date, and returns the count that dbManager.Update reports.
        /// </summary>
        public int UpdateOption32()
        {
            this.logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());
            StringBuilder insertColumn = new StringBuilder();
            StringBuilder updateValue = new StringBuilder();
            // One parameter object is shared by the SET and WHERE builders, so their parameter
            // names must not collide.
            dynamic param = new System.Dynamic.ExpandoObject();

            // The SET columns go into insertColumn despite its name.
            GenUpdate(insertColumn, param, "RecordDatetime", RecordDatetime);
            GenUpdate(insertColumn, param, "FutureSymbolCode", FutureSymbolCode);
            GenUpdate(insertColumn, param, "FuturePriceAvg", FuturePriceAvg);
            GenUpdate(insertColumn, param, "FuturePriceChange", FuturePriceChange);
            GenUpdate(insertColumn, param, "CallInOutQtyTotal", CallInOutQtyTotal);
            GenUpdate(insertColumn, param, "PutInOutQtyTotal", PutInOutQtyTotal);
            GenUpdate(insertColumn, param, "Temperature", Temperature);
            GenUpdate(insertColumn, param, "TimeValue", TimeValue);
            GenUpdate(insertColumn, param, "WeekTimeValueAvg", WeekTimeValueAvg);
            GenUpdate(insertColumn, param, "WeekTimeValueAvgChangeRate", WeekTimeValueAvgChangeRate);


            // The WHERE conditions go into updateValue despite its name.
            GenWhere(updateValue, param, "UpdateTime", "=", UpdateTime);
            GenWhere(updateValue, param, "Exchange", "=", Exchange);
            GenWhere(updateValue, param, "AssetType", "=", AssetType);
            GenWhere(updateValue, param, "SymbolCode", "=", SymbolCode);
            GenWhere(updateValue, param, "ContractDate", "=", ContractDate);

            int count = dbManager.Update("Option32", insertColumn.ToString(), updateValue.ToString(), param);
            // This is skipped if Update throws.
            ResetColumn();
            return count;
        }
    }
}
