/*
 * Writes this object's current option values back to the Option31 table as a single update.
 * GenUpdate feeds each value into a set-clause builder and GenWhere feeds the match keys into a
 * where-clause builder. Both share one dynamic parameter object, and the finished clause text and
 * parameters go to dbManager.Update together. ResetColumn is called only after that update
 * returns.
 */
using JalbeBex.Util;
using System.Text;
using JalbeBex.Base;

namespace Solvitix.Syralor.Shared.Business.Market
{
    public partial class OptionBusiness : BusinessBase
    {
        #region Option31

        public int UpdateOption31()
        {
            // Logs the current class and method name before any clause text is built.
            logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());

            // Both builders are local, so each call starts from empty set and where clauses.
            var setColumn = new System.Text.StringBuilder();
            var whereColumn = new System.Text.StringBuilder();
            // A single ExpandoObject is shared by every GenUpdate and GenWhere call and then
            // passed to dbManager.Update, so set values and where values travel in the same
            // parameter object.
            dynamic param = new System.Dynamic.ExpandoObject();

            // Call-side and put-side columns are listed in matching order, with StrikePriceCss
            // placed first.
            GenUpdate(setColumn, param, "StrikePriceCss", StrikePriceCss);
            GenUpdate(setColumn, param, "CallSymbol", CallSymbol);
            GenUpdate(setColumn, param, "CallAvg", CallAvg);
            GenUpdate(setColumn, param, "CallInOutQty", CallInOutQty);
            GenUpdate(setColumn, param, "CallInOutRatio", CallInOutRatio);
            GenUpdate(setColumn, param, "CallInOutRatioRank", CallInOutRatioRank);
            GenUpdate(setColumn, param, "CallOpenInterestMax", CallOpenInterestMax);
            GenUpdate(setColumn, param, "CallEstimateOpenQty", CallEstimateOpenQty);
            GenUpdate(setColumn, param, "CallEstimateOpenRatio", CallEstimateOpenRatio);
            GenUpdate(setColumn, param, "CallEstimateOpenRank", CallEstimateOpenRank);
            GenUpdate(setColumn, param, "CallTimeValue", CallTimeValue);

            GenUpdate(setColumn, param, "PutSymbol", PutSymbol);
            GenUpdate(setColumn, param, "PutAvg", PutAvg);
            GenUpdate(setColumn, param, "PutInOutQty", PutInOutQty);
            GenUpdate(setColumn, param, "PutInOutRatio", PutInOutRatio);
            GenUpdate(setColumn, param, "PutInOutRatioRank", PutInOutRatioRank);
            GenUpdate(setColumn, param, "PutOpenInterestMax", PutOpenInterestMax);
            GenUpdate(setColumn, param, "PutEstimateOpenQty", PutEstimateOpenQty);
            GenUpdate(setColumn, param, "PutEstimateOpenRatio", PutEstimateOpenRatio);
            GenUpdate(setColumn, param, "PutEstimateOpenRank", PutEstimateOpenRank);
            GenUpdate(setColumn, param, "PutTimeValue", PutTimeValue);

            // The target row is matched on six equality conditions. StrikePrice is used only here
            // as a key, while StrikePriceCss is in the set list.
            GenWhere(whereColumn, param, "UpdateTime", "=", UpdateTime);
            GenWhere(whereColumn, param, "Exchange", "=", Exchange);
            GenWhere(whereColumn, param, "AssetType", "=", AssetType);
            GenWhere(whereColumn, param, "SymbolCode", "=", SymbolCode);
            GenWhere(whereColumn, param, "LastTradeDay", "=", LastTradeDay);
            GenWhere(whereColumn, param, "StrikePrice", "=", StrikePrice);

            // The row count of the update is returned to the caller as is.
            int count = dbManager.Update("Option31", setColumn.ToString(), whereColumn.ToString(), param);

            // ResetColumn runs after Update, so the property values read above are used before it
            // is called.
            ResetColumn();

            return count;
        }

        #endregion

    }
}
