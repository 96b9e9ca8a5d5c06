namespace JalbeBex.Model
{
    /// <summary>
    /// Contract period choices for a trade.
    /// </summary>
    public enum ContractWeekEnum
    {
        Week,
        Month,
        NextWeek,
        Week5
    }

    public enum TradeCommTypeEnum
    {
        /// <summary>
        /// 期貨
        /// </summary>
        Future,
        /// <summary>
        /// 選擇權
        /// </summary>
        Option,
        /// <summary>
        /// 複式交易
        /// </summary>
        OptionDuplex,

    }

    /// <summary>
    /// Unit used when comparing the difference between two dates.
    /// </summary>
    public enum DateDiffCompareTypeEnum
    {
        /// <summary>
        /// 年
        /// </summary>
        Year,
        /// <summary>
        /// 月
        /// </summary>
        Month,
        /// <summary>
        /// 日
        /// </summary>
        Day,
        /// <summary>
        /// 時
        /// </summary>
        Hour,
        /// <summary>
        /// 分
        /// </summary>
        Minute,
        /// <summary>
        /// 秒
        /// </summary>
        Second,
    }
}
