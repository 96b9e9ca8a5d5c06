/*
 * Exposes a trade record's columns as untyped properties over the shared htColumn table, deletes
 * matching Trade21 rows, and decides whether a pending order has outlived its trading session.
 * Each property reads and writes htColumn under a key equal to its own name, so values set through
 * them are what DeleteTrade21 later passes to GenWhere to build its WHERE clause. DeleteTrade21
 * calls ResetColumn after the delete, so the key properties must be set again before each call.
 * IsExpiredTrade reads only the Trade10Join it is given and the local clock, and touches no state
 * on this instance.
 */
using System;
using System.Text;
using JalbeBex.Base;
using JalbeBex.DB;
using Solvitix.Syralor.Shared.Model.Table;

namespace Solvitix.Syralor.Shared.Business.Trade
{
    public partial class TradeBusiness : BusinessBase
    {
        #region -- 此類別的屬性 -- 

        /// <summary>
        /// Every property in this region is a pass-through to htColumn keyed by the exact string
        /// shown, typed as object, so callers convert the value themselves and no range or format
        /// is checked on set. Changing a key string changes which htColumn entry the property
        /// touches. UserId is one of the four equality conditions DeleteTrade21 puts in its WHERE
        /// clause, so it must be set before that call.
        /// </summary>
        public object UserId
        {
            get { return htColumn["UserId"]; }
            set { htColumn["UserId"] = value; }
        }

        /// <summary>
        /// FutureAcct is also a DeleteTrade21 WHERE condition, next to UserId, UpdateTime and
        /// RecordTime, so it narrows which Trade21 rows the delete removes.
        /// </summary>
        public object FutureAcct
        {
            get { return htColumn["FutureAcct"]; }
            set { htColumn["FutureAcct"] = value; }
        }

        public object TradeFunction
        {
            get { return htColumn["TradeFunction"]; }
            set { htColumn["TradeFunction"] = value; }
        }

        public object ContractWeek
        {
            get { return htColumn["ContractWeek"]; }
            set { htColumn["ContractWeek"] = value; }
        }

        public object AutoExchangeContract
        {
            get { return htColumn["AutoExchangeContract"]; }
            set { htColumn["AutoExchangeContract"] = value; }
        }

        public object InvestCost
        {
            get { return htColumn["InvestCost"]; }
            set { htColumn["InvestCost"] = value; }
        }

        public object CanTradeAmt
        {
            get { return htColumn["CanTradeAmt"]; }
            set { htColumn["CanTradeAmt"] = value; }
        }

        public object CanTradeAmtUnit
        {
            get { return htColumn["CanTradeAmtUnit"]; }
            set { htColumn["CanTradeAmtUnit"] = value; }
        }

        public object TradeCheckCycle
        {
            get { return htColumn["TradeCheckCycle"]; }
            set { htColumn["TradeCheckCycle"] = value; }
        }

        public object MinPriceLimit
        {
            get { return htColumn["MinPriceLimit"]; }
            set { htColumn["MinPriceLimit"] = value; }
        }

        public object MaxPriceLimit
        {
            get { return htColumn["MaxPriceLimit"]; }
            set { htColumn["MaxPriceLimit"] = value; }
        }

        public object DuplexReducePrice
        {
            get { return htColumn["DuplexReducePrice"]; }
            set { htColumn["DuplexReducePrice"] = value; }
        }

        public object StopGapSecond
        {
            get { return htColumn["StopGapSecond"]; }
            set { htColumn["StopGapSecond"] = value; }
        }

        public object UsePutCallTransBehavior
        {
            get { return htColumn["UsePutCallTransBehavior"]; }
            set { htColumn["UsePutCallTransBehavior"] = value; }
        }

        /// <summary>
        /// The Use flags and the value pairs that follow each sit under their own htColumn key, and
        /// nothing here ties a flag to its values, so setting one leaves the others as they were.
        /// </summary>
        public object UseTemperature
        {
            get { return htColumn["UseTemperature"]; }
            set { htColumn["UseTemperature"] = value; }
        }

        public object TemperatureLong
        {
            get { return htColumn["TemperatureLong"]; }
            set { htColumn["TemperatureLong"] = value; }
        }

        public object TemperatureShort
        {
            get { return htColumn["TemperatureShort"]; }
            set { htColumn["TemperatureShort"] = value; }
        }

        public object UseReversalTemperature
        {
            get { return htColumn["UseReversalTemperature"]; }
            set { htColumn["UseReversalTemperature"] = value; }
        }

        public object ReversalTemperatureLong
        {
            get { return htColumn["ReversalTemperatureLong"]; }
            set { htColumn["ReversalTemperatureLong"] = value; }
        }

        public object ReversalTemperatureShort
        {
            get { return htColumn["ReversalTemperatureShort"]; }
            set { htColumn["ReversalTemperatureShort"] = value; }
        }

        public object UseInOutVolumn
        {
            get { return htColumn["UseInOutVolumn"]; }
            set { htColumn["UseInOutVolumn"] = value; }
        }

        public object InOutVolumnLong
        {
            get { return htColumn["InOutVolumnLong"]; }
            set { htColumn["InOutVolumnLong"] = value; }
        }

        public object InOutVolumnShort
        {
            get { return htColumn["InOutVolumnShort"]; }
            set { htColumn["InOutVolumnShort"] = value; }
        }

        public object UseFutureIn
        {
            get { return htColumn["UseFutureIn"]; }
            set { htColumn["UseFutureIn"] = value; }
        }

        public object FutureInLong
        {
            get { return htColumn["FutureInLong"]; }
            set { htColumn["FutureInLong"] = value; }
        }

        public object FutureInShort
        {
            get { return htColumn["FutureInShort"]; }
            set { htColumn["FutureInShort"] = value; }
        }

        public object UseReversalFutureIn
        {
            get { return htColumn["UseReversalFutureIn"]; }
            set { htColumn["UseReversalFutureIn"] = value; }
        }

        public object ReversalFutureInLong
        {
            get { return htColumn["ReversalFutureInLong"]; }
            set { htColumn["ReversalFutureInLong"] = value; }
        }

        public object ReversalFutureInShort
        {
            get { return htColumn["ReversalFutureInShort"]; }
            set { htColumn["ReversalFutureInShort"] = value; }
        }

        public object TvPeriodCompare
        {
            get { return htColumn["TvPeriodCompare"]; }
            set { htColumn["TvPeriodCompare"] = value; }
        }

        public object SpTvDivide
        {
            get { return htColumn["SpTvDivide"]; }
            set { htColumn["SpTvDivide"] = value; }
        }

        public object SpDuplexOut
        {
            get { return htColumn["SpDuplexOut"]; }
            set { htColumn["SpDuplexOut"] = value; }
        }

        public object ScTvDivide
        {
            get { return htColumn["ScTvDivide"]; }
            set { htColumn["ScTvDivide"] = value; }
        }

        public object ScDuplexOut
        {
            get { return htColumn["ScDuplexOut"]; }
            set { htColumn["ScDuplexOut"] = value; }
        }

        public object UseStopLossSc
        {
            get { return htColumn["UseStopLossSc"]; }
            set { htColumn["UseStopLossSc"] = value; }
        }

        public object StopLossSc
        {
            get { return htColumn["StopLossSc"]; }
            set { htColumn["StopLossSc"] = value; }
        }

        public object UseStopLossSp
        {
            get { return htColumn["UseStopLossSp"]; }
            set { htColumn["UseStopLossSp"] = value; }
        }

        public object StopLossSp
        {
            get { return htColumn["StopLossSp"]; }
            set { htColumn["StopLossSp"] = value; }
        }

        public object UseStopSpreadPercentSc
        {
            get { return htColumn["UseStopSpreadPercentSc"]; }
            set { htColumn["UseStopSpreadPercentSc"] = value; }
        }

        public object StopSpreadPercentSc
        {
            get { return htColumn["StopSpreadPercentSc"]; }
            set { htColumn["StopSpreadPercentSc"] = value; }
        }

        public object UseStopSpreadPercentSp
        {
            get { return htColumn["UseStopSpreadPercentSp"]; }
            set { htColumn["UseStopSpreadPercentSp"] = value; }
        }

        public object StopSpreadPercentSp
        {
            get { return htColumn["StopSpreadPercentSp"]; }
            set { htColumn["StopSpreadPercentSp"] = value; }
        }

        public object UseStopProfitSc
        {
            get { return htColumn["UseStopProfitSc"]; }
            set { htColumn["UseStopProfitSc"] = value; }
        }

        public object StopProfitSc
        {
            get { return htColumn["StopProfitSc"]; }
            set { htColumn["StopProfitSc"] = value; }
        }

        public object UseStopProfitSp
        {
            get { return htColumn["UseStopProfitSp"]; }
            set { htColumn["UseStopProfitSp"] = value; }
        }

        public object StopProfitSp
        {
            get { return htColumn["StopProfitSp"]; }
            set { htColumn["StopProfitSp"] = value; }
        }

        public object UseStopNowPointSum
        {
            get { return htColumn["UseStopNowPointSum"]; }
            set { htColumn["UseStopNowPointSum"] = value; }
        }

        public object StopNowPointSum
        {
            get { return htColumn["StopNowPointSum"]; }
            set { htColumn["StopNowPointSum"] = value; }
        }

        /// <summary>
        /// TradeId is not among the DeleteTrade21 conditions, so setting it has no effect on which
        /// rows that method deletes.
        /// </summary>
        public object TradeId
        {
            get { return htColumn["TradeId"]; }
            set { htColumn["TradeId"] = value; }
        }

        public object ContractDate
        {
            get { return htColumn["ContractDate"]; }
            set { htColumn["ContractDate"] = value; }
        }

        public object ContractDate_E
        {
            get { return htColumn["ContractDate_E"]; }
            set { htColumn["ContractDate_E"] = value; }
        }

        public object ContractDate_S
        {
            get { return htColumn["ContractDate_S"]; }
            set { htColumn["ContractDate_S"] = value; }
        }

        public object OptionProduct
        {
            get { return htColumn["OptionProduct"]; }
            set { htColumn["OptionProduct"] = value; }
        }

        public object CommType
        {
            get { return htColumn["CommType"]; }
            set { htColumn["CommType"] = value; }
        }

        /// <summary>
        /// IsExpiredTrade reads EntrustTime from its Trade10Join argument, not from this property,
        /// so setting this value does not change that method's result.
        /// </summary>
        public object EntrustTime
        {
            get { return htColumn["EntrustTime"]; }
            set { htColumn["EntrustTime"] = value; }
        }

        public object SymbolCode
        {
            get { return htColumn["SymbolCode"]; }
            set { htColumn["SymbolCode"] = value; }
        }

        public object SymbolCode2
        {
            get { return htColumn["SymbolCode2"]; }
            set { htColumn["SymbolCode2"] = value; }
        }

        public object BuySell
        {
            get { return htColumn["BuySell"]; }
            set { htColumn["BuySell"] = value; }
        }

        public object BuySell2
        {
            get { return htColumn["BuySell2"]; }
            set { htColumn["BuySell2"] = value; }
        }

        public object BuySellName
        {
            get { return htColumn["BuySellName"]; }
            set { htColumn["BuySellName"] = value; }
        }

        public object StrikePrice
        {
            get { return htColumn["StrikePrice"]; }
            set { htColumn["StrikePrice"] = value; }
        }

        public object StrikePrice2
        {
            get { return htColumn["StrikePrice2"]; }
            set { htColumn["StrikePrice2"] = value; }
        }

        public object Qty
        {
            get { return htColumn["Qty"]; }
            set { htColumn["Qty"] = value; }
        }

        public object TriggerPrice
        {
            get { return htColumn["TriggerPrice"]; }
            set { htColumn["TriggerPrice"] = value; }
        }

        public object EntrustPrice
        {
            get { return htColumn["EntrustPrice"]; }
            set { htColumn["EntrustPrice"] = value; }
        }

        public object EntrustType
        {
            get { return htColumn["EntrustType"]; }
            set { htColumn["EntrustType"] = value; }
        }

        public object EntrustNewClose
        {
            get { return htColumn["EntrustNewClose"]; }
            set { htColumn["EntrustNewClose"] = value; }
        }

        public object EntrustNo
        {
            get { return htColumn["EntrustNo"]; }
            set { htColumn["EntrustNo"] = value; }
        }

        /// <summary>
        /// TradeStatus here is likewise separate from the trade.TradeStatus that IsExpiredTrade
        /// checks on its argument.
        /// </summary>
        public object TradeStatus
        {
            get { return htColumn["TradeStatus"]; }
            set { htColumn["TradeStatus"] = value; }
        }

        public object TradePrice
        {
            get { return htColumn["TradePrice"]; }
            set { htColumn["TradePrice"] = value; }
        }

        public object TradeTime
        {
            get { return htColumn["TradeTime"]; }
            set { htColumn["TradeTime"] = value; }
        }

        public object TradeMsg
        {
            get { return htColumn["TradeMsg"]; }
            set { htColumn["TradeMsg"] = value; }
        }

        public object IsTradeError
        {
            get { return htColumn["IsTradeError"]; }
            set { htColumn["IsTradeError"] = value; }
        }

        public object StopPrice
        {
            get { return htColumn["StopPrice"]; }
            set { htColumn["StopPrice"] = value; }
        }

        public object StopTime
        {
            get { return htColumn["StopTime"]; }
            set { htColumn["StopTime"] = value; }
        }

        public object ActionName
        {
            get { return htColumn["ActionName"]; }
            set { htColumn["ActionName"] = value; }
        }

        public object Equity
        {
            get { return htColumn["Equity"]; }
            set { htColumn["Equity"] = value; }
        }

        public object AbleAmt
        {
            get { return htColumn["AbleAmt"]; }
            set { htColumn["AbleAmt"] = value; }
        }

        public object ProfitPoint
        {
            get { return htColumn["ProfitPoint"]; }
            set { htColumn["ProfitPoint"] = value; }
        }

        public object OpenCost
        {
            get { return htColumn["OpenCost"]; }
            set { htColumn["OpenCost"] = value; }
        }

        public object NowPoint
        {
            get { return htColumn["NowPoint"]; }
            set { htColumn["NowPoint"] = value; }
        }

        public object ScCnt
        {
            get { return htColumn["ScCnt"]; }
            set { htColumn["ScCnt"] = value; }
        }

        public object SpCnt
        {
            get { return htColumn["SpCnt"]; }
            set { htColumn["SpCnt"] = value; }
        }

        public object BcCnt
        {
            get { return htColumn["BcCnt"]; }
            set { htColumn["BcCnt"] = value; }
        }

        public object BpCnt
        {
            get { return htColumn["BpCnt"]; }
            set { htColumn["BpCnt"] = value; }
        }

        public object StopLossCnt
        {
            get { return htColumn["StopLossCnt"]; }
            set { htColumn["StopLossCnt"] = value; }
        }

        public object StopProfitCnt
        {
            get { return htColumn["StopProfitCnt"]; }
            set { htColumn["StopProfitCnt"] = value; }
        }

        public object StartStatus
        {
            get { return htColumn["StartStatus"]; }
            set { htColumn["StartStatus"] = value; }
        }

        public object UseTemperatureAdj
        {
            get { return htColumn["UseTemperatureAdj"]; }
            set { htColumn["UseTemperatureAdj"] = value; }
        }

        public object TemperatureAdjOutputIntensity
        {
            get { return htColumn["TemperatureAdjOutputIntensity"]; }
            set { htColumn["TemperatureAdjOutputIntensity"] = value; }
        }

        public object TemperatureAdjAllowableRange
        {
            get { return htColumn["TemperatureAdjAllowableRange"]; }
            set { htColumn["TemperatureAdjAllowableRange"] = value; }
        }

        /// <summary>
        /// The day and night timing close hour, minute and exceed values are stored separately;
        /// nothing in these setters checks that an hour and minute form a valid time.
        /// </summary>
        public object UseDayTimingClose
        {
            get { return htColumn["UseDayTimingClose"]; }
            set { htColumn["UseDayTimingClose"] = value; }
        }

        public object DayTimingCloseHour
        {
            get { return htColumn["DayTimingCloseHour"]; }
            set { htColumn["DayTimingCloseHour"] = value; }
        }

        public object DayTimingCloseMinute
        {
            get { return htColumn["DayTimingCloseMinute"]; }
            set { htColumn["DayTimingCloseMinute"] = value; }
        }

        public object DayTimingCloseExceed
        {
            get { return htColumn["DayTimingCloseExceed"]; }
            set { htColumn["DayTimingCloseExceed"] = value; }
        }

        public object UseNightTimingClose
        {
            get { return htColumn["UseNightTimingClose"]; }
            set { htColumn["UseNightTimingClose"] = value; }
        }

        public object NightTimingCloseHour
        {
            get { return htColumn["NightTimingCloseHour"]; }
            set { htColumn["NightTimingCloseHour"] = value; }
        }

        public object NightTimingCloseMinute
        {
            get { return htColumn["NightTimingCloseMinute"]; }
            set { htColumn["NightTimingCloseMinute"] = value; }
        }

        public object NightTimingCloseExceed
        {
            get { return htColumn["NightTimingCloseExceed"]; }
            set { htColumn["NightTimingCloseExceed"] = value; }
        }

        public object ScPoint
        {
            get { return htColumn["ScPoint"]; }
            set { htColumn["ScPoint"] = value; }
        }

        #endregion

        #region =====自動產生的 Function =====

        /// <summary>
        /// Delete
        /// </summary>
        /// <returns></returns>
        public int DeleteTrade21()
        {
            // Logs the current class and method name before the query is built.
            logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());
            // sbWhere collects the WHERE clause text while whereConditions, an ExpandoObject,
            // collects the matching parameter values; each GenWhere call adds to both together, so
            // they must stay paired.
            StringBuilder sbWhere = new StringBuilder();

            dynamic whereConditions = new System.Dynamic.ExpandoObject();
            // All four conditions use "=", so only rows whose UpdateTime, UserId, FutureAcct and
            // RecordTime equal the values GenWhere includes are targeted; the conditions are added
            // in this order.
            GenWhere(sbWhere, whereConditions, "UpdateTime", "=", UpdateTime);
            GenWhere(sbWhere, whereConditions, "UserId", "=", UserId);
            GenWhere(sbWhere, whereConditions, "FutureAcct", "=", FutureAcct);
            GenWhere(sbWhere, whereConditions, "RecordTime", "=", RecordTime);

            // The int returned by dbManager.Delete for table Trade21 is passed back to the caller
            // unchanged.
            int iRet = dbManager.Delete("Trade21", sbWhere.ToString(), whereConditions);
            // ResetColumn runs once Delete has returned, so the key values used above do not carry
            // over into the next operation on this instance.
            ResetColumn();
            return iRet;
        }


        #endregion


        #region -- 為各模式的交易檢查，表示此筆委託單已經下限 --

        /// <summary>
        /// 為各模式的交易檢查，表示此筆委託單已經下限  true:應該撤單
        /// 盤中 (08:45-13:45) 的委託，若已超過當日 13:45:00 就判定讓他過期
        /// 夜盤 (15:00-23:59) 的委託，若已超過次日 05:00:00 就判定讓他過期
        /// 夜盤 (00:00-05:00) 的委託，若已超過當日 05:00:00 就判定讓他過期
        /// </summary>
        public bool IsExpiredTrade(Trade10Join trade)
        {
            // bRet starts false, so orders whose TradeStatus is anything other than "委託", "取消",
            // null or empty are never reported as expired, and nor is any entry time outside the
            // three windows below.
            bool bRet = false;
            //要施行此檢查的條件為下單狀態為諟
            if (trade.TradeStatus == "委託" || trade.TradeStatus == "取消" || string.IsNullOrEmpty(trade.TradeStatus))
            {

                // The entry time is reduced to an HHmm integer, with seconds dropped: 08:45 gives
                // "0845" and 845, 00:30 gives 30, and 13:45:59 still gives 1345, which keeps it in
                // the day session window. EntrustTime is parsed here and again on the next line.
                int iGivenTradeDate_Hour_Minute = Convert.ToInt32(Convert.ToDateTime(trade.EntrustTime).ToString("HHmm"));
                // givenDate supplies the calendar day on which each branch builds its deadline.
                DateTime givenDate = Convert.ToDateTime(trade.EntrustTime);

                //盤中
                if (iGivenTradeDate_Hour_Minute >= 845 && iGivenTradeDate_Hour_Minute <= 1345)
                {
                    // Day session, 845 to 1345 inclusive: an order entered at 10:20 (1020) expires
                    // once the clock passes 13:45:00 on its entry day. The test is a strict ">",
                    // so at exactly 13:45:00 it is not yet expired.
                    DateTime dtNowDate = DateTime.Now;
                    // The deadline is built from givenDate's year, month and day with a fixed
                    // 13:45:00 time of day.
                    DateTime dt135959OfGivenDate = new DateTime(givenDate.Year, givenDate.Month, givenDate.Day, 13, 45, 0);;

                    // DateTime.Now is local time, so the result depends on the machine clock and
                    // time zone matching those of EntrustTime.
                    if (dtNowDate > dt135959OfGivenDate)
                    {
                        bRet = true;
                    }
                }
                else if (iGivenTradeDate_Hour_Minute >= 1500 && iGivenTradeDate_Hour_Minute <= 2359)
                {
                    // Evening session, 1500 to 2359: an order entered at 21:30 (2130) expires once
                    // the clock passes 05:00:00 on the following calendar day.
                    DateTime dtNowDate = DateTime.Now;
                    // The next day comes from AddDays(1), which handles month and year rollovers;
                    // it is formatted with a fixed 05:00:00 time and parsed back into a DateTime.
                    DateTime dtGivenDateAdd1Day = Convert.ToDateTime(givenDate.AddDays(1).ToString("yyyy/MM/dd 05:00:00"));

                    // As in the other branches, the strict ">" means the order counts as expired
                    // only after 05:00:00, not at that moment.
                    if (dtNowDate > dtGivenDateAdd1Day)
                    {
                        bRet = true;
                    }
                }
                else if (iGivenTradeDate_Hour_Minute >= 0 && iGivenTradeDate_Hour_Minute <= 500)
                {
                    // Early hours, 0 to 500: an order entered at 03:10 (310) already falls on the
                    // day after its evening session, so its deadline is 05:00:00 on that same day,
                    // with no day added.
                    DateTime dtNowDate = DateTime.Now;
                    // This uses the same format-and-parse step as the evening branch, without
                    // adding a day.
                    DateTime dtGivenDateAdd1Day = Convert.ToDateTime(givenDate.ToString("yyyy/MM/dd 05:00:00"));
                    if (dtNowDate > dtGivenDateAdd1Day)
                    {
                        bRet = true;
                    }
                }
            }

            // Entry times from 13:46 to 14:59 and from 05:01 to 08:44 match no branch; for example
            // 14:30 gives 1430, so such orders return false however old they are.
            return bRet;
        }

        #endregion
    }
}
