/*
 * Writes this TradeBusiness instance's current Trade01 settings back to the Trade01 table as a
 * single update statement. UpdateTrade01 hands each settings property and its column name to
 * GenUpdate to build the SET text. It hands four key properties to GenWhere to build the WHERE
 * text, and both helpers fill one shared ExpandoObject as the parameter bag. dbManager.Update then
 * gets the table name, both texts and the bag. ResetColumn runs only after that call returns, and
 * the Update result goes back to the caller.
 */
using System.Text;
using JalbeBex.Base;

namespace Solvitix.Syralor.Shared.Business.Trade
{
    public partial class TradeBusiness : BusinessBase
    {
        /// <summary>
        /// 更新Trade01
        /// </summary>
        /// <returns></returns>
        public int UpdateTrade01()
        {
            // The class and method name are logged through logUtil before any SQL is built, so
            // this entry is written even when a later step throws.
            logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());

            // The SET and WHERE fragments are kept in separate builders and turned into strings
            // only at the Update call, so every GenUpdate and GenWhere call has to come before
            // that call.
            StringBuilder setSql = new StringBuilder();
            // The WHERE text is built apart from the SET text, so the key columns can be given
            // after all the settings columns without mixing the two clauses.
            StringBuilder whereSql = new StringBuilder();
            // 组合修改栏位
            dynamic param = new System.Dynamic.ExpandoObject();
            // Each column name is a string literal next to the property of the same name, and
            // nothing ties them together at compile time. A renamed column must therefore be
            // changed in both the literal and the property.
            GenUpdate(setSql, param, "StartStatus", StartStatus); // 启动状态
            GenUpdate(setSql, param, "ContractWeek", ContractWeek); // 进单合约年月周
            GenUpdate(setSql, param, "AutoExchangeContract", AutoExchangeContract); // 自动转换新旧单
            GenUpdate(setSql, param, "InvestCost", InvestCost); // 投资成本
            GenUpdate(setSql, param, "CanTradeAmt", CanTradeAmt); // 可交易专案金
            GenUpdate(setSql, param, "CanTradeAmtUnit", CanTradeAmtUnit); // 可交易专案金
            GenUpdate(setSql, param, "TradeCheckCycle", TradeCheckCycle); // 进单监控周期
            GenUpdate(setSql, param, "MinPriceLimit", MinPriceLimit); // 下限价设定
            GenUpdate(setSql, param, "MaxPriceLimit", MaxPriceLimit); // 上限价设定
            GenUpdate(setSql, param, "DuplexReducePrice", DuplexReducePrice); // 双边缩减金额
            GenUpdate(setSql, param, "StopGapSecond", StopGapSecond); // 静止间隔
            GenUpdate(setSql, param, "UsePutCallTransBehavior", UsePutCallTransBehavior); // 使用跨预转进
            GenUpdate(setSql, param, "UseTemperature", UseTemperature); // 使用温度
            GenUpdate(setSql, param, "TemperatureLong", TemperatureLong); // 正价温度
            GenUpdate(setSql, param, "TemperatureShort", TemperatureShort); // 温度反价
            GenUpdate(setSql, param, "UseReversalTemperature", UseReversalTemperature); // 使用反温度
            GenUpdate(setSql, param, "ReversalTemperatureLong", ReversalTemperatureLong); // 反正价温度
            GenUpdate(setSql, param, "ReversalTemperatureShort", ReversalTemperatureShort); // 反温度反价
            GenUpdate(setSql, param, "UseInOutVolumn", UseInOutVolumn); // 使用内外盘
            GenUpdate(setSql, param, "InOutVolumnLong", InOutVolumnLong); // 正价内外盘
            GenUpdate(setSql, param, "InOutVolumnShort", InOutVolumnShort); // 反正价外内盘
            GenUpdate(setSql, param, "UseFutureIn", UseFutureIn); // 使用期货内盘
            GenUpdate(setSql, param, "FutureInLong", FutureInLong); // 正价期货内盘
            GenUpdate(setSql, param, "FutureInShort", FutureInShort); // 反价期货外盘
            GenUpdate(setSql, param, "UseReversalFutureIn", UseReversalFutureIn); // 使用反内外盘
            GenUpdate(setSql, param, "ReversalFutureInLong", ReversalFutureInLong); // 反正价外内盘
            GenUpdate(setSql, param, "ReversalFutureInShort", ReversalFutureInShort); // 反反价内外盘
            GenUpdate(setSql, param, "TvPeriodCompare", TvPeriodCompare); // 预四时期间隔
            GenUpdate(setSql, param, "SpTvDivide", SpTvDivide); // 前预时倍除
            GenUpdate(setSql, param, "SpDuplexOut", SpDuplexOut); // 前双边外盘
            GenUpdate(setSql, param, "ScTvDivide", ScTvDivide); // 当预时倍除
            GenUpdate(setSql, param, "ScDuplexOut", ScDuplexOut); // 当双边外盘
            // Each Use flag goes into the same statement as the values it switches on, so a flag
            // and its values are written together by one Update call rather than by separate
            // trips.
            GenUpdate(setSql, param, "UseStopLossSc", UseStopLossSc); // 使用当损止损
            GenUpdate(setSql, param, "StopLossSc", StopLossSc); // 当损止损
            GenUpdate(setSql, param, "UseStopLossSp", UseStopLossSp); // 使用前损止损
            GenUpdate(setSql, param, "StopLossSp", StopLossSp); // 前损止损
            GenUpdate(setSql, param, "UseStopSpreadPercentSc", UseStopSpreadPercentSc); // 使用当前张止损
            GenUpdate(setSql, param, "StopSpreadPercentSc", StopSpreadPercentSc); // 当前张止损
            GenUpdate(setSql, param, "UseStopSpreadPercentSp", UseStopSpreadPercentSp); // 使用前张止损
            GenUpdate(setSql, param, "StopSpreadPercentSp", StopSpreadPercentSp); // 前张止损
            GenUpdate(setSql, param, "UseStopProfitSc", UseStopProfitSc); // 使用当盈止损
            GenUpdate(setSql, param, "StopProfitSc", StopProfitSc); // 当盈止损
            GenUpdate(setSql, param, "UseStopProfitSp", UseStopProfitSp); // 使用前盈止损
            GenUpdate(setSql, param, "StopProfitSp", StopProfitSp); // 前盈止损
            GenUpdate(setSql, param, "UseStopNowPointSum", UseStopNowPointSum); // 使用现价止损
            GenUpdate(setSql, param, "StopNowPointSum", StopNowPointSum); // 现价止损
            GenUpdate(setSql, param, "UseTemperatureAdj", UseTemperatureAdj); // 使用自动加温度
            GenUpdate(setSql, param, "TemperatureAdjOutputIntensity", TemperatureAdjOutputIntensity); // 自动加强度
            GenUpdate(setSql, param, "TemperatureAdjAllowableRange", TemperatureAdjAllowableRange); // 自动加容许范围
            // Day and night timed closing each use four columns: a Use flag, hour, minute and an
            // Exceed setting. All are sent on every call, whichever flag is set.
            GenUpdate(setSql, param, "UseDayTimingClose", UseDayTimingClose); // 使用日盘定时平仓
            GenUpdate(setSql, param, "DayTimingCloseHour", DayTimingCloseHour); // 日盘平仓时
            GenUpdate(setSql, param, "DayTimingCloseMinute", DayTimingCloseMinute); // 日盘平仓分
            GenUpdate(setSql, param, "DayTimingCloseExceed", DayTimingCloseExceed); // 日盘超出时间处理方式
            GenUpdate(setSql, param, "UseNightTimingClose", UseNightTimingClose); // 使用夜盘定时平仓
            GenUpdate(setSql, param, "NightTimingCloseHour", NightTimingCloseHour); // 夜盘平仓时
            GenUpdate(setSql, param, "NightTimingCloseMinute", NightTimingCloseMinute); // 夜盘平仓分
            GenUpdate(setSql, param, "NightTimingCloseExceed", NightTimingCloseExceed); // 夜盘超出时间处理方式
            GenUpdate(setSql, param, "UseKeepProfit", UseKeepProfit); // 使用持盈
            GenUpdate(setSql, param, "KeepProfit", KeepProfit); // 持盈
            GenUpdate(setSql, param, "KeepProfitPoint", KeepProfitPoint); // 持盈优化点值
            GenUpdate(setSql, param, "UseKeepProfit2", UseKeepProfit2); // 使用持盈2
            GenUpdate(setSql, param, "KeepProfit2", KeepProfit2); // 持盈2
            GenUpdate(setSql, param, "KeepProfitPoint2", KeepProfitPoint2); // 持盈优化点值2
            GenUpdate(setSql, param, "UseDirectSyncSetting", UseDirectSyncSetting); // 使用直接同步设定
            GenUpdate(setSql, param, "UseAdjSyncSetting", UseAdjSyncSetting); // 使用加码同步设定
            GenUpdate(setSql, param, "UseConditionSyncSetting", UseConditionSyncSetting); // 使用条件同步设定
            GenUpdate(setSql, param, "UseCloseSyncSetting", UseCloseSyncSetting); // 使用平仓同步设定
            GenUpdate(setSql, param, "UseLossReducePoint", UseLossReducePoint); // 使用点值减损失
            GenUpdate(setSql, param, "LossReducePointPercent", LossReducePointPercent); // 点值减损丢失
            GenUpdate(setSql, param, "LossReducePointKeep", LossReducePointKeep); // 点损减损留存
            GenUpdate(setSql, param, "UseLossReduceTotal", UseLossReduceTotal); // 使用总损失
            GenUpdate(setSql, param, "LossReduceTotalPercent", LossReduceTotalPercent); // 总损失
            GenUpdate(setSql, param, "LossReduceTotalKeep", LossReduceTotalKeep); // 总损失留存
            GenUpdate(setSql, param, "BuyerCost", BuyerCost); // 买方本金
            GenUpdate(setSql, param, "InvestProfitRiskAversionRate", InvestProfitRiskAversionRate); // 投资推广避险率
            GenUpdate(setSql, param, "BuyerContractDate", BuyerContractDate); // 买方进单日
            // None of UpdateTime, UserId, FutureAcct or TradeFunction appears among the SET
            // columns above. These four go only into the WHERE text, so no call in this method
            // changes them.
            GenUpdate(setSql, param, "BuyerMaxCostPoint", BuyerMaxCostPoint); // 买方最大成本点值

            // Each of the four key columns is compared with "=" against the value held in its
            // property. UpdateTime is among them, so the held UpdateTime must equal the stored one
            // for that condition to hold.
            GenWhere(whereSql, param, "UpdateTime", "=", UpdateTime);
            GenWhere(whereSql, param, "UserId", "=", UserId);
            GenWhere(whereSql, param, "FutureAcct", "=", FutureAcct);
            // TradeFunction is the last key condition. It separates rows that share a UserId and
            // FutureAcct, so the statement is narrowed to one trade function's settings.
            GenWhere(whereSql, param, "TradeFunction", "=", TradeFunction);

            // The SET text, the WHERE text and the shared param bag go to Update together,
            // so any entry written into the bag by GenUpdate or GenWhere becomes part of the same
            // parameter set for this one statement.
            int result = dbManager.Update("Trade01", setSql.ToString(), whereSql.ToString(), param);
            // ResetColumn is called only after Update has returned. No try/finally wraps the
            // Update call, so if Update throws, this line is skipped and the reset does not
            // happen.
            ResetColumn();
            // The int from dbManager.Update is returned unchanged, so callers see exactly what
            // that method reports for this statement.
            return result;
        }
    }
}
