/*
 * Updates one row of the Trade20 table from this object's properties. Each column name and value
 * goes to GenUpdate, and four key properties go to GenWhere with "=". Both write into one shared
 * ExpandoObject, and each has its own StringBuilder. The two texts and the object go to
 * dbManager.Update, and its count is returned after ResetColumn runs.
 */
using System.Dynamic;
using System.Text;
using JalbeBex.Base;

namespace Solvitix.Syralor.Shared.Business.Trade
{
    public partial class TradeBusiness:BusinessBase
    {
        
        public int UpdateTrade20()
        {
            // Logs the class and method name first, before any update text is built.
            logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());
            StringBuilder sb = new StringBuilder();
            StringBuilder sbWhere = new StringBuilder();
            // A single dynamic object carries the values for both the column list and the
            // condition, so GenUpdate and GenWhere add to the same object.
            dynamic dbObj = new ExpandoObject();
            GenUpdate(sb, dbObj, "Equity", Equity);
            GenUpdate(sb, dbObj, "AbleAmt", AbleAmt);
            GenUpdate(sb, dbObj, "ContractDate", ContractDate);
            GenUpdate(sb, dbObj, "OptionProduct", OptionProduct);
            GenUpdate(sb, dbObj, "ProfitPoint", ProfitPoint);
            GenUpdate(sb, dbObj, "OpenCost", OpenCost);
            GenUpdate(sb, dbObj, "NowPoint", NowPoint);
            GenUpdate(sb, dbObj, "ScCnt", ScCnt);
            GenUpdate(sb, dbObj, "SpCnt", SpCnt);
            GenUpdate(sb, dbObj, "BcCnt", BcCnt);
            GenUpdate(sb, dbObj, "BpCnt", BpCnt);
            GenUpdate(sb, dbObj, "StopLossCnt", StopLossCnt);
            GenUpdate(sb, dbObj, "StopProfitCnt", StopProfitCnt);
            GenUpdate(sb, dbObj, "StartStatus", StartStatus);
            GenUpdate(sb, dbObj, "ScPoint", ScPoint);
            GenUpdate(sb, dbObj, "SpPoint", SpPoint);
            GenUpdate(sb, dbObj, "OpenTemperature", OpenTemperature);
            GenUpdate(sb, dbObj, "EquityProfit", EquityProfit);
            GenUpdate(sb, dbObj, "CloseProfitPoint", CloseProfitPoint);
            GenUpdate(sb, dbObj, "ExpectedTotalProfit", ExpectedTotalProfit);
            GenUpdate(sb, dbObj, "FinalSettleContractDate", FinalSettleContractDate);
            GenUpdate(sb, dbObj, "StatistAutoExchangeContract", StatistAutoExchangeContract);
            GenUpdate(sb, dbObj, "StatistInvestCost", StatistInvestCost);
            GenUpdate(sb, dbObj, "StatistStatus", StatistStatus);
            GenUpdate(sb, dbObj, "StatistContractDate", StatistContractDate);
            // UpdateTime is compared with "=" alongside UserId, FutureAcct and TradeFunction, so
            // whether a row matches depends on the current UpdateTime value too.
            GenWhere(sbWhere, dbObj, nameof(UpdateTime), "=", UpdateTime);
            GenWhere(sbWhere, dbObj, nameof(UserId), "=", UserId);
            GenWhere(sbWhere, dbObj, nameof(FutureAcct), "=", FutureAcct);
            GenWhere(sbWhere, dbObj, nameof(TradeFunction), "=", TradeFunction);
            int cnt = dbManager.Update("Trade20", sb.ToString(), sbWhere.ToString(), dbObj);
            // ResetColumn runs only after Update returns, so it is skipped if Update throws.
            ResetColumn();
            // cnt is the value dbManager.Update reported, returned unchanged.
            return cnt;
        }
        
    }
}
