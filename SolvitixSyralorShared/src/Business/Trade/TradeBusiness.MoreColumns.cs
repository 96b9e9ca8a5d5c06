/*
 * Exposes more columns of TradeBusiness as properties, each of which reads and writes one entry of
 * the htColumn store under a key equal to the property's name. A value set through a property and
 * a value put into htColumn under the same string are therefore one entry. No property converts,
 * validates or caches anything: the getter returns whatever object was last stored under its key,
 * and the setter overwrites it.
 */
using JalbeBex.Base;
using JalbeBex.DB;

namespace Solvitix.Syralor.Shared.Business.Trade
{
    public partial class TradeBusiness : BusinessBase
    {
        /// <summary>
        /// The key string and the property name must stay identical; renaming one without the other
        /// makes the property read and write a different entry than code using the "SpPoint" key
        /// expects.
        /// </summary>
        public object SpPoint { get { return htColumn["SpPoint"]; } set { htColumn["SpPoint"] = value; } }
        public object OpenTemperature { get { return htColumn["OpenTemperature"]; } set { htColumn["OpenTemperature"] = value; } }
        /// <summary>
        /// The three KeepProfit properties and the three ending in 2 use six separate keys, so
        /// setting UseKeepProfit leaves UseKeepProfit2 untouched; nothing here ties one group to
        /// the other.
        /// </summary>
        public object UseKeepProfit { get { return htColumn["UseKeepProfit"]; } set { htColumn["UseKeepProfit"] = value; } }
        public object KeepProfit { get { return htColumn["KeepProfit"]; } set { htColumn["KeepProfit"] = value; } }
        public object KeepProfitPoint { get { return htColumn["KeepProfitPoint"]; } set { htColumn["KeepProfitPoint"] = value; } }
        public object UseKeepProfit2 { get { return htColumn["UseKeepProfit2"]; } set { htColumn["UseKeepProfit2"] = value; } }
        public object KeepProfit2 { get { return htColumn["KeepProfit2"]; } set { htColumn["KeepProfit2"] = value; } }
        public object KeepProfitPoint2 { get { return htColumn["KeepProfitPoint2"]; } set { htColumn["KeepProfitPoint2"] = value; } }
        public object EquityProfit { get { return htColumn["EquityProfit"]; } set { htColumn["EquityProfit"] = value; } }
        public object AbleAmtRatio { get { return htColumn["AbleAmtRatio"]; } set { htColumn["AbleAmtRatio"] = value; } }
        public object RecordTime { get { return htColumn["RecordTime"]; } set { htColumn["RecordTime"] = value; } }
        /// <summary>
        /// The four Use...SyncSetting properties are typed object, so any value can be stored; a
        /// reader that casts the result, for example to bool, depends on the setter having stored
        /// that type.
        /// </summary>
        public object UseDirectSyncSetting { get { return htColumn["UseDirectSyncSetting"]; } set { htColumn["UseDirectSyncSetting"] = value; } }
        public object UseAdjSyncSetting { get { return htColumn["UseAdjSyncSetting"]; } set { htColumn["UseAdjSyncSetting"] = value; } }
        public object UseConditionSyncSetting { get { return htColumn["UseConditionSyncSetting"]; } set { htColumn["UseConditionSyncSetting"] = value; } }
        public object UseCloseSyncSetting { get { return htColumn["UseCloseSyncSetting"]; } set { htColumn["UseCloseSyncSetting"] = value; } }
        public object CloseProfitPoint { get { return htColumn["CloseProfitPoint"]; } set { htColumn["CloseProfitPoint"] = value; } }
        /// <summary>
        /// The Percent and Keep values of the point and total groups sit under separate keys, and
        /// no range is checked, so a percent of 150 is stored and returned as given.
        /// </summary>
        public object UseLossReducePoint { get { return htColumn["UseLossReducePoint"]; } set { htColumn["UseLossReducePoint"] = value; } }
        public object LossReducePointPercent { get { return htColumn["LossReducePointPercent"]; } set { htColumn["LossReducePointPercent"] = value; } }
        public object LossReducePointKeep { get { return htColumn["LossReducePointKeep"]; } set { htColumn["LossReducePointKeep"] = value; } }
        public object UseLossReduceTotal { get { return htColumn["UseLossReduceTotal"]; } set { htColumn["UseLossReduceTotal"] = value; } }
        public object LossReduceTotalPercent { get { return htColumn["LossReduceTotalPercent"]; } set { htColumn["LossReduceTotalPercent"] = value; } }
        public object LossReduceTotalKeep { get { return htColumn["LossReduceTotalKeep"]; } set { htColumn["LossReduceTotalKeep"] = value; } }
        public object ExpectedTotalProfit { get { return htColumn["ExpectedTotalProfit"]; } set { htColumn["ExpectedTotalProfit"] = value; } }
        /// <summary>
        /// FinalSettleContractDate and FinalSettleContractDate_S are two independent entries;
        /// writing one does not update the other, so code that needs both in step must set each.
        /// </summary>
        public object FinalSettleContractDate { get { return htColumn["FinalSettleContractDate"]; } set { htColumn["FinalSettleContractDate"] = value; } }
        public object FinalSettleContractDate_S { get { return htColumn["FinalSettleContractDate_S"]; } set { htColumn["FinalSettleContractDate_S"] = value; } }
        /// <summary>
        /// The Statist properties follow the same pattern and derive nothing: each getter returns
        /// the stored object unchanged.
        /// </summary>
        public object StatistAutoExchangeContract { get { return htColumn["StatistAutoExchangeContract"]; } set { htColumn["StatistAutoExchangeContract"] = value; } }
        public object StatistInvestCost { get { return htColumn["StatistInvestCost"]; } set { htColumn["StatistInvestCost"] = value; } }
        public object StatistStatus { get { return htColumn["StatistStatus"]; } set { htColumn["StatistStatus"] = value; } }
        public object StatistContractDate { get { return htColumn["StatistContractDate"]; } set { htColumn["StatistContractDate"] = value; } }
        /// <summary>
        /// The Buyer properties hold raw entries as well; BuyerMaxCostPoint is not compared with
        /// BuyerCost here, so any check between them has to happen in the caller.
        /// </summary>
        public object BuyerCost { get { return htColumn["BuyerCost"]; } set { htColumn["BuyerCost"] = value; } }
        public object InvestProfitRiskAversionRate { get { return htColumn["InvestProfitRiskAversionRate"]; } set { htColumn["InvestProfitRiskAversionRate"] = value; } }
        public object BuyerContractDate { get { return htColumn["BuyerContractDate"]; } set { htColumn["BuyerContractDate"] = value; } }
        public object BuyerMaxCostPoint { get { return htColumn["BuyerMaxCostPoint"]; } set { htColumn["BuyerMaxCostPoint"] = value; } }
    }
}
