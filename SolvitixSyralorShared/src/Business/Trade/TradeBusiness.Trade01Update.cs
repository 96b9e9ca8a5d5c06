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
            logUtil.AppendMethod(logUtil.GetCurrentClassNameMethodName());

            // The SET clause and the WHERE clause are built in separate builders so each can be
            // passed to Update on its own.
            StringBuilder sqlSetLog = new StringBuilder();
            StringBuilder sqlWhereLog = new StringBuilder();
            // 组合修改栏位
            dynamic tableColumn = new System.Dynamic.ExpandoObject();
            GenUpdate(sqlSetLog, tableColumn, "StartStatus", StartStatus); // 启动状态
            GenUpdate(sqlSetLog, tableColumn, "ContractWeek", ContractWeek); // 进单合约年月周
            GenUpdate(sqlSetLog, tableColumn, "AutoExchangeContract", AutoExchangeContract); // 自动转换新旧单
            GenUpdate(sqlSetLog, tableColumn, "InvestCost", InvestCost); // 投资成本
            GenUpdate(sqlSetLog, tableColumn, "CanTradeAmt", CanTradeAmt); // 可交易专案金
            // CanTradeAmtUnit is written alongside CanTradeAmt, so the amount and its unit should
            // be changed as a pair to stay consistent.
            GenUpdate(sqlSetLog, tableColumn, "CanTradeAmtUnit", CanTradeAmtUnit); // 可交易专案金
            GenUpdate(sqlSetLog, tableColumn, "TradeCheckCycle", TradeCheckCycle); // 进单监控周期
            GenUpdate(sqlSetLog, tableColumn, "MinPriceLimit", MinPriceLimit); // 下限价设定
            GenUpdate(sqlSetLog, tableColumn, "MaxPriceLimit", MaxPriceLimit); // 上限价设定
            GenUpdate(sqlSetLog, tableColumn, "DuplexReducePrice", DuplexReducePrice); // 双边缩减金额
            GenUpdate(sqlSetLog, tableColumn, "StopGapSecond", StopGapSecond); // 静止间隔
            GenUpdate(sqlSetLog, tableColumn, "UsePutCallTransBehavior", UsePutCallTransBehavior); // 使用跨预转进
            GenUpdate(sqlSetLog, tableColumn, "UseTemperature", UseTemperature); // 使用温度
            GenUpdate(sqlSetLog, tableColumn, "TemperatureLong", TemperatureLong); // 正价温度
            GenUpdate(sqlSetLog, tableColumn, "TemperatureShort", TemperatureShort); // 温度反价
            GenUpdate(sqlSetLog, tableColumn, "UseReversalTemperature", UseReversalTemperature); // 使用反温度
            GenUpdate(sqlSetLog, tableColumn, "ReversalTemperatureLong", ReversalTemperatureLong); // 反正价温度
            GenUpdate(sqlSetLog, tableColumn, "ReversalTemperatureShort", ReversalTemperatureShort); // 反温度反价
            GenUpdate(sqlSetLog, tableColumn, "UseInOutVolumn", UseInOutVolumn); // 使用内外盘
            GenUpdate(sqlSetLog, tableColumn, "InOutVolumnLong", InOutVolumnLong); // 正价内外盘
            GenUpdate(sqlSetLog, tableColumn, "InOutVolumnShort", InOutVolumnShort); // 反正价外内盘
            GenUpdate(sqlSetLog, tableColumn, "UseFutureIn", UseFutureIn); // 使用期货内盘
            GenUpdate(sqlSetLog, tableColumn, "FutureInLong", FutureInLong); // 正价期货内盘
            GenUpdate(sqlSetLog, tableColumn, "FutureInShort", FutureInShort); // 反价期货外盘
            GenUpdate(sqlSetLog, tableColumn, "UseReversalFutureIn", UseReversalFutureIn); // 使用反内外盘
            GenUpdate(sqlSetLog, tableColumn, "ReversalFutureInLong", ReversalFutureInLong); // 反正价外内盘
            GenUpdate(sqlSetLog, tableColumn, "ReversalFutureInShort", ReversalFutureInShort); // 反反价内外盘
            GenUpdate(sqlSetLog, tableColumn, "TvPeriodCompare", TvPeriodCompare); // 预四时期间隔
            GenUpdate(sqlSetLog, tableColumn, "SpTvDivide", SpTvDivide); // 前预时倍除
            GenUpdate(sqlSetLog, tableColumn, "SpDuplexOut", SpDuplexOut); // 前双边外盘
            GenUpdate(sqlSetLog, tableColumn, "ScTvDivide", ScTvDivide); // 当预时倍除
            GenUpdate(sqlSetLog, tableColumn, "ScDuplexOut", ScDuplexOut); // 当双边外盘
            GenUpdate(sqlSetLog, tableColumn, "UseStopLossSc", UseStopLossSc); // 使用当损止损
            GenUpdate(sqlSetLog, tableColumn, "StopLossSc", StopLossSc); // 当损止损
            GenUpdate(sqlSetLog, tableColumn, "UseStopLossSp", UseStopLossSp); // 使用前损止损
            GenUpdate(sqlSetLog, tableColumn, "StopLossSp", StopLossSp); // 前损止损
            GenUpdate(sqlSetLog, tableColumn, "UseStopSpreadPercentSc", UseStopSpreadPercentSc); // 使用当前张止损
            GenUpdate(sqlSetLog, tableColumn, "StopSpreadPercentSc", StopSpreadPercentSc); // 当前张止损
            GenUpdate(sqlSetLog, tableColumn, "UseStopSpreadPercentSp", UseStopSpreadPercentSp); // 使用前张止损
            GenUpdate(sqlSetLog, tableColumn, "StopSpreadPercentSp", StopSpreadPercentSp); // 前张止损
            GenUpdate(sqlSetLog, tableColumn, "UseStopProfitSc", UseStopProfitSc); // 使用当盈止损
            GenUpdate(sqlSetLog, tableColumn, "StopProfitSc", StopProfitSc); // 当盈止损
            GenUpdate(sqlSetLog, tableColumn, "UseStopProfitSp", UseStopProfitSp); // 使用前盈止损
            GenUpdate(sqlSetLog, tableColumn, "StopProfitSp", StopProfitSp); // 前盈止损
            GenUpdate(sqlSetLog, tableColumn, "UseStopNowPointSum", UseStopNowPointSum); // 使用现价止损
            GenUpdate(sqlSetLog, tableColumn, "StopNowPointSum", StopNowPointSum); // 现价止损
            GenUpdate(sqlSetLog, tableColumn, "UseTemperatureAdj", UseTemperatureAdj); // 使用自动加温度
            GenUpdate(sqlSetLog, tableColumn, "TemperatureAdjOutputIntensity", TemperatureAdjOutputIntensity); // 自动加强度
            GenUpdate(sqlSetLog, tableColumn, "TemperatureAdjAllowableRange", TemperatureAdjAllowableRange); // 自动加容许范围
            GenUpdate(sqlSetLog, tableColumn, "UseDayTimingClose", UseDayTimingClose); // 使用日盘定时平仓
            // The day-session close time is split into DayTimingCloseHour and
            // DayTimingCloseMinute. Both are written together, so a change to one half should
            // always come with the other.
            GenUpdate(sqlSetLog, tableColumn, "DayTimingCloseHour", DayTimingCloseHour); // 日盘平仓时
            GenUpdate(sqlSetLog, tableColumn, "DayTimingCloseMinute", DayTimingCloseMinute); // 日盘平仓分
            GenUpdate(sqlSetLog, tableColumn, "DayTimingCloseExceed", DayTimingCloseExceed); // 日盘超出时间处理方式
            GenUpdate(sqlSetLog, tableColumn, "UseNightTimingClose", UseNightTimingClose); // 使用夜盘定时平仓
            // The night-session close time is split into an hour and a minute in the same way, and
            // both halves are written together.
            GenUpdate(sqlSetLog, tableColumn, "NightTimingCloseHour", NightTimingCloseHour); // 夜盘平仓时
            GenUpdate(sqlSetLog, tableColumn, "NightTimingCloseMinute", NightTimingCloseMinute); // 夜盘平仓分
            GenUpdate(sqlSetLog, tableColumn, "NightTimingCloseExceed", NightTimingCloseExceed); // 夜盘超出时间处理方式
            GenUpdate(sqlSetLog, tableColumn, "UseKeepProfit", UseKeepProfit); // 使用持盈
            GenUpdate(sqlSetLog, tableColumn, "KeepProfit", KeepProfit); // 持盈
            GenUpdate(sqlSetLog, tableColumn, "KeepProfitPoint", KeepProfitPoint); // 持盈优化点值
            GenUpdate(sqlSetLog, tableColumn, "UseKeepProfit2", UseKeepProfit2); // 使用持盈2
            GenUpdate(sqlSetLog, tableColumn, "KeepProfit2", KeepProfit2); // 持盈2
            GenUpdate(sqlSetLog, tableColumn, "KeepProfitPoint2", KeepProfitPoint2); // 持盈优化点值2
            GenUpdate(sqlSetLog, tableColumn, "UseDirectSyncSetting", UseDirectSyncSetting); // 使用直接同步设定
            GenUpdate(sqlSetLog, tableColumn, "UseAdjSyncSetting", UseAdjSyncSetting); // 使用加码同步设定
            GenUpdate(sqlSetLog, tableColumn, "UseConditionSyncSetting", UseConditionSyncSetting); // 使用条件同步设定
            GenUpdate(sqlSetLog, tableColumn, "UseCloseSyncSetting", UseCloseSyncSetting); // 使用平仓同步设定
            GenUpdate(sqlSetLog, tableColumn, "UseLossReducePoint", UseLossReducePoint); // 使用点值减损失
            GenUpdate(sqlSetLog, tableColumn, "LossReducePointPercent", LossReducePointPercent); // 点值减损丢失
            GenUpdate(sqlSetLog, tableColumn, "LossReducePointKeep", LossReducePointKeep); // 点损减损留存
            GenUpdate(sqlSetLog, tableColumn, "UseLossReduceTotal", UseLossReduceTotal); // 使用总损失
            GenUpdate(sqlSetLog, tableColumn, "LossReduceTotalPercent", LossReduceTotalPercent); // 总损失
            GenUpdate(sqlSetLog, tableColumn, "LossReduceTotalKeep", LossReduceTotalKeep); // 总损失留存
            GenUpdate(sqlSetLog, tableColumn, "BuyerCost", BuyerCost); // 买方本金
            GenUpdate(sqlSetLog, tableColumn, "InvestProfitRiskAversionRate", InvestProfitRiskAversionRate); // 投资推广避险率
            GenUpdate(sqlSetLog, tableColumn, "BuyerContractDate", BuyerContractDate); // 买方进单日
            GenUpdate(sqlSetLog, tableColumn, "BuyerMaxCostPoint", BuyerMaxCostPoint); // 买方最大成本点值

            // Matching on UpdateTime as well as the key columns means a row whose stored
            // UpdateTime no longer equals this value is left untouched, and the method then
            // returns 0 rather than overwriting it.
            GenWhere(sqlWhereLog, tableColumn, "UpdateTime", "=", UpdateTime);
            // UserId, FutureAcct and TradeFunction together select the record for one user,
            // trading account and strategy.
            GenWhere(sqlWhereLog, tableColumn, "UserId", "=", UserId);
            GenWhere(sqlWhereLog, tableColumn, "FutureAcct", "=", FutureAcct);
            GenWhere(sqlWhereLog, tableColumn, "TradeFunction", "=", TradeFunction);

            // The SET text, the WHERE text and the shared tableColumn bag go to Update together,
            // so any entry written into the bag by GenUpdate or GenWhere becomes part of the same
            // parameter set for this one statement.
            int result = dbManager.Update("Trade01", sqlSetLog.ToString(), sqlWhereLog.ToString(), tableColumn);
            // ResetColumn runs only after the count is captured, and it is not reached if Update
            // throws, so a failed call leaves the property values as they were.
            ResetColumn();
            // The value is the count reported by Update for table Trade01. Callers should treat 0
            // as nothing saved, whether from a key mismatch or an UpdateTime mismatch.
            return result;
        }
    }
}
