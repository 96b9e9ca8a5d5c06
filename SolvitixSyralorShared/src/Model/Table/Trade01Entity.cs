using System;
using JalbeBex.Base;

namespace Solvitix.Syralor.Shared.Model.Table
{
    /// <summary>
    /// 客戶端委託交易選項參數
    /// </summary>
    public class Trade01Entity : EntityBase
    {
        /// <summary>
        /// 會員編號 (代理者編號)
        /// </summary>
        public int UserId { get; set; }
        /// <summary>
        /// 理貨事業帳號 (代理者帳號)
        /// </summary>
        public string FutureAcct { get; set; }
        /// <summary>
        /// 交易商品
        /// </summary>
        public string TradeFunction { get; set; }
        /// <summary>
        /// 是否啟動 1:啟動 2:收單 0:暫停
        /// </summary>
        public int StartStatus { get; set; }
        /// <summary>
        /// 交易合約週
        /// </summary>
        public string ContractWeek { get; set; }
        /// <summary>
        /// 自動換約
        /// </summary>
        public string AutoExchangeContract { get; set; }
        /// <summary>
        /// 每口投資成本
        /// </summary>
        public int? InvestCost { get; set; }
        /// <summary>
        /// 最大可交易口數
        /// </summary>
        public int? CanTradeAmt { get; set; }
        /// <summary>
        /// 最大可交易口數 個數單位 1:口  100:百口
        /// </summary>
        public string CanTradeAmtUnit { get; set; }
        /// <summary>
        /// 交易監控週期
        /// </summary>
        public int? TradeCheckCycle { get; set; }
        /// <summary>
        /// 最低成本價位
        /// </summary>
        public double? MinPriceLimit { get; set; }
        /// <summary>
        /// 最高成本價位
        /// </summary>
        public double? MaxPriceLimit { get; set; }
        /// <summary>
        /// 雙向交易減少成本價位
        /// </summary>
        public double? DuplexReducePrice { get; set; }
        /// <summary>
        /// 止澗秒數設定
        /// </summary>
        public int? StopGapSecond { get; set; }
        /// <summary>
        /// 使用購沽價平倉步伐方式設定 0:關閉設定;  1:啟用
        /// </summary>
        public string UsePutCallTransBehavior { get; set; }
        /// <summary>
        /// 使用 溫度條件 0:關閉設定;  1:啟用
        /// </summary>
        public string UseTemperature { get; set; }
        /// <summary>
        /// 做多：溫度條件(溫度大于此參數設定值)
        /// </summary>
        public int? TemperatureLong { get; set; }
        /// <summary>
        /// 做空：溫度條件(溫度小于此參數設定值)
        /// </summary>
        public int? TemperatureShort { get; set; }
        /// <summary>
        /// 使用 逆轉溫度 0:關閉設定;  1:啟用
        /// </summary>
        public string UseReversalTemperature { get; set; }
        /// <summary>
        /// 逆轉溫度指數-做多(low~high) 溫度由最低值轉為最高值的判斷區間設定上限
        /// </summary>
        public int? ReversalTemperatureLong { get; set; }
        /// <summary>
        /// 逆轉溫度指數-做空(low~high) 溫度由最高值轉為最低值的判斷區間設定下限
        /// </summary>
        public int? ReversalTemperatureShort { get; set; }
        /// <summary>
        /// 使用內外盤成交量 0:關閉設定;  1:啟用
        /// </summary>
        public string UseInOutVolumn { get; set; }
        /// <summary>
        /// 做多：內 / 外盤成交量(口數內盤/外盤比)
        /// </summary>
        public int? InOutVolumnLong { get; set; }
        /// <summary>
        /// 望空：內 / 外盤成交量(口數內盤/外盤比)
        /// </summary>
        public int? InOutVolumnShort { get; set; }
        /// <summary>
        /// 使用期貨委買委賣盤差 0:關閉設定;  1:啟用
        /// </summary>
        public string UseFutureIn { get; set; }
        /// <summary>
        /// 期接委買委賣盤差(作多時間貨委買盤秒)
        /// </summary>
        public int? FutureInLong { get; set; }
        /// <summary>
        /// 期接委買委賣盤差(作於時間貨委賣盤秒)
        /// </summary>
        public int? FutureInShort { get; set; }
        /// <summary>
        /// 使用逆轉溫度的參數 0:關閉設定 1:啟用
        /// </summary>
        public string UseReversalFutureIn { get; set; }
        /// <summary>
        /// 接近逆轉溫度指數的參數-接近做多 (1-20 間隔一口)
        /// </summary>
        public int? ReversalFutureInLong { get; set; }
        /// <summary>
        /// 接近逆轉溫度指數的參數-滯空 (1-20間隔一口)
        /// </summary>
        public int? ReversalFutureInShort { get; set; }
        /// <summary>
        /// 同向下單設定 0:關閉設定 1:啟用
        /// </summary>
        public string UseDirectSyncSetting { get; set; }
        /// <summary>
        /// 同向設定: 期購價與期售價比較(日:交易商品) ex:1.10
        /// </summary>
        public double? TvPeriodCompare { get; set; }
        /// <summary>
        /// 同向設定: 期購價與期售價方向(日:交易商品)
        /// </summary>
        public int? SpTvDivide { get; set; }
        /// <summary>
        /// 同向設定: 期購價與期售價價差(日:交易商品) 
        /// </summary>
        public int? SpDuplexOut { get; set; }
        /// <summary>
        /// 同向設定: 期購價與期售價比較(夜:交易商品) ex:1.10
        /// </summary>
        public int? ScTvDivide { get; set; }
        /// <summary>
        /// 同向設定: 期購價與期售價價差(夜:交易商品) 
        /// </summary>
        public int? ScDuplexOut { get; set; }
        /// <summary>
        /// 同向加碼下單設定 0:關閉設定 1:啟用
        /// </summary>
        public string UseConditionSyncSetting { get; set; }
        /// <summary>
        /// 加碼設定:潮流中的溫度需要大於設定之最低溫度
        /// </summary>
        public string UseTemperatureAdj { get; set; }
        /// <summary>
        /// 加碼設定:符合期內外盤&期貨委買委賣設定下單
        /// </summary>
        public int? TemperatureAdjOutputIntensity { get; set; }
        /// <summary>
        /// 同向設定:容許價位差 ==> 作幾檔內可接受加碼
        /// </summary>
        public int? TemperatureAdjAllowableRange { get; set; }
        /// <summary>
        /// 使用反手下單設定 0:關閉設定 1:啟用
        /// </summary>
        public string UseAdjSyncSetting { get; set; }
        /// <summary>
        /// 使用止損設定SC 0:關閉設定 1:啟用 
        /// </summary>
        public string UseStopLossSc { get; set; }
        /// <summary>
        /// 止損設定SC 大於設定時出場
        /// </summary>
        public int? StopLossSc { get; set; }
        /// <summary>
        /// 使用止損設定SP 0:關閉設定 1:啟用 
        /// </summary>
        public string UseStopLossSp { get; set; }
        /// <summary>
        /// 止損設定SP 大於設定時出場
        /// </summary>
        public int? StopLossSp { get; set; }
        /// <summary>
        /// 使用止蝕設定百分比(日:交易商品) 0:關閉設定 1:啟用 
        /// </summary>
        public string UseStopSpreadPercentSc { get; set; }
        /// <summary>
        /// 止蝕設定百分比(日:交易商品) 
        /// </summary>
        public int? StopSpreadPercentSc { get; set; }
        /// <summary>
        /// 使用止蝕設定百分比(夜:交易商品) 0:關閉設定 1:啟用 
        /// </summary>
        public string UseStopSpreadPercentSp { get; set; }
        /// <summary>
        /// 止蝕設定百分比(夜:交易商品) 
        /// </summary>
        public int? StopSpreadPercentSp { get; set; }
        /// <summary>
        /// 使用止盈設定(日:交易商品) 0:關閉設定 1:啟用 
        /// </summary>
        public string UseStopProfitSc { get; set; }
        /// <summary>
        /// 止盈設定(日:交易商品) 
        /// </summary>
        public int? StopProfitSc { get; set; }
        /// <summary>
        /// 使用止盈設定(夜:交易商品) 0:關閉設定 1:啟用 
        /// </summary>
        public string UseStopProfitSp { get; set; }
        /// <summary>
        /// 止盈設定(夜:交易商品) 
        /// </summary>
        public int? StopProfitSp { get; set; }
        /// <summary>
        /// 使用浮動點數減少平倉設定 0:關閉設定 1:啟用 
        /// </summary>
        public string UseStopNowPointSum { get; set; }
        /// <summary>
        /// 浮動點數減少平倉設定(購沽差) 
        /// </summary>
        public int? StopNowPointSum { get; set; }
        /// <summary>
        /// 使用定時平倉 0:關閉設定 1:啟用
        /// </summary>
        public string UseDayTimingClose { get; set; }
        /// <summary>
        /// (日:交易商品)定時平倉時間(時)
        /// </summary>
        public string DayTimingCloseHour { get; set; }
        /// <summary>
        /// (日:交易商品)定時平倉時間(分)
        /// </summary>
        public string DayTimingCloseMinute { get; set; }
        /// <summary>
        /// (日:交易商品)定時平倉此點數未完成將全點出場
        /// </summary>
        public int? DayTimingCloseExceed { get; set; }
        /// <summary>
        /// 使用定時平倉 0:關閉設定 1:啟用
        /// </summary>
        public string UseNightTimingClose { get; set; }
        /// <summary>
        /// (夜:交易商品)定時平倉時間(時)
        /// </summary>
        public string NightTimingCloseHour { get; set; }
        /// <summary>
        /// (夜:交易商品)定時平倉時間(分)
        /// </summary>
        public string NightTimingCloseMinute { get; set; }
        /// <summary>
        /// (夜:交易商品)定時平倉此點數未完成將全點出場
        /// </summary>
        public int? NightTimingCloseExceed { get; set; }
        /// <summary>
        /// 使用持盈保護機制 0:關閉設定 1:啟用
        /// </summary>
        public string UseKeepProfit { get; set; }
        /// <summary>
        /// (持盈保護機制1)保護利潤
        /// </summary>
        public double? KeepProfit { get; set; }
        /// <summary>
        /// (持盈保護機制1)啟動點數
        /// </summary>
        public double? KeepProfitPoint { get; set; }
        /// <summary>
        /// 使用持盈保護機制 0:關閉設定 1:啟用
        /// </summary>
        public string UseKeepProfit2 { get; set; }
        /// <summary>
        /// (持盈保護機制2)保護利潤
        /// </summary>
        public double? KeepProfit2 { get; set; }
        /// <summary>
        /// (持盈保護機制2)啟動點數
        /// </summary>
        public double? KeepProfitPoint2 { get; set; }
        /// <summary>
        /// 使用持盈保護機制 0:關閉設定 1:啟用
        /// </summary>
        public string UseKeepProfit3 { get; set; }
        /// <summary>
        /// (持盈保護機制3)保護利潤
        /// </summary>
        public double? KeepProfit3 { get; set; }
        /// <summary>
        /// (持盈保護機制3)啟動點數
        /// </summary>
        public double? KeepProfitPoint3 { get; set; }
        /// <summary>
        /// 符合逆轉指數平倉設定 0:關閉設定 1:啟用
        /// </summary>
        public string UseCloseSyncSetting { get; set; }
        /// <summary>
        /// 使用止蝕減少 0:關閉設定 1:啟用
        /// </summary>
        public string UseLossReducePoint { get; set; }
        /// <summary>
        /// 止蝕減少
        /// </summary>
        public double? LossReducePointPercent { get; set; }
        /// <summary>
        /// 保留比例
        /// </summary>
        public double? LossReducePointKeep { get; set; }
        /// <summary>
        /// 使用單日虧損總額% 0:關閉設定 1:啟用
        /// </summary>
        public string UseLossReduceTotal { get; set; }
        /// <summary>
        /// 止蝕減少總額
        /// </summary>
        public double? LossReduceTotalPercent { get; set; }
        /// <summary>
        ///  保留比例
        /// </summary>
        public double? LossReduceTotalKeep { get; set; }
        /// <summary>
        /// 買方卷商設定 每口成本
        /// </summary>
        public int? BuyerCost { get; set; }
        /// <summary>
        /// 買方交易契約 是否投報風險率大於此設定值
        /// </summary>
        public int? InvestProfitRiskAversionRate { get; set; }
        /// <summary>
        /// 買方交易契約 是否開始交易
        /// </summary>
        public DateTime? BuyerContractDate { get; set; }
        /// <summary>
        /// 買方交易契約 交易時,成本小於此點數設定
        /// </summary>
        public double? BuyerMaxCostPoint { get; set; }
    }
}
