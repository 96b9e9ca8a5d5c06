/*
 * Writes this object's current property values into the Option32 table through dbManager.Update
 * and returns the count that call gives back. Property values are first gathered into a SET
 * builder and a WHERE builder, with one shared parameter object for both. The WHERE part uses five
 * of the object's properties, each compared with the = operator. ResetColumn is called only after
 * the update has run.
 */
using System.Text;
using JalbeBex.Base;
using JalbeBex.DB;
using Microsoft.Extensions.Configuration;
using Solvitix.Syralor.Shared;

namespace Solvitix.Syralor.Shared.Business.Market
{
    public partial class OptionBusiness : BusinessBase
	{
        public int UpdateOption32()
        {
            this.logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());
            StringBuilder setColumn = new StringBuilder();
            StringBuilder whereColumn = new StringBuilder();
            // The same dynamic parameter object is passed to every GenUpdate and GenWhere call, so
            // it carries the values for both the SET and WHERE parts.
            dynamic param = new System.Dynamic.ExpandoObject();

            // The SET columns go into setColumn.
            GenUpdate(setColumn, param, "RecordDatetime", RecordDatetime);
            GenUpdate(setColumn, param, "FutureSymbolCode", FutureSymbolCode);
            GenUpdate(setColumn, param, "FuturePriceAvg", FuturePriceAvg);
            GenUpdate(setColumn, param, "FuturePriceChange", FuturePriceChange);
            GenUpdate(setColumn, param, "CallInOutQtyTotal", CallInOutQtyTotal);
            GenUpdate(setColumn, param, "PutInOutQtyTotal", PutInOutQtyTotal);
            GenUpdate(setColumn, param, "Temperature", Temperature);
            GenUpdate(setColumn, param, "TimeValue", TimeValue);
            GenUpdate(setColumn, param, "WeekTimeValueAvg", WeekTimeValueAvg);
            GenUpdate(setColumn, param, "WeekTimeValueAvgChangeRate", WeekTimeValueAvgChangeRate);


            // The WHERE conditions go into whereColumn.
            GenWhere(whereColumn, param, "UpdateTime", "=", UpdateTime);
            GenWhere(whereColumn, param, "Exchange", "=", Exchange);
            GenWhere(whereColumn, param, "AssetType", "=", AssetType);
            GenWhere(whereColumn, param, "SymbolCode", "=", SymbolCode);
            GenWhere(whereColumn, param, "ContractDate", "=", ContractDate);

            // count is the value dbManager.Update returns for the Option32 table, and it is passed
            // back to the caller unchanged.
            int count = dbManager.Update("Option32", setColumn.ToString(), whereColumn.ToString(), param);
            // ResetColumn runs only after Update returns. If Update throws, ResetColumn is skipped
            // and the exception reaches the caller.
            ResetColumn();
            return count;
        }
    }
}
