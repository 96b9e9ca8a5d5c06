/*
 * Data row with no logic per symbol and RecordDatetime, holding a WeekTimeValue plus an optional
 * NextWeekTimeValue and FuturePrice. Option21Join adds display fields: a RecordDatetimeWeek text,
 * two optional change ratios, an HTML string and its own TimeValue.
 */
using System;
using JalbeBex.Base;

namespace Solvitix.Syralor.Shared.Model.Table
{
    /// <summary>
    ///最近交易日時間價值 TXO
    /// </summary>
    public class Option21Entity : EntityBase
    {
        public string Exchange
        {
            get;
            set;
        }

        public string AssetType
        {
            get;
            set;
        }

        public string SymbolCode
        {
            get;
            set;
        }

        public DateTime RecordDatetime
        {
            get;
            set;
        }

        public int WeekTimeValue
        {
            get;
            set;
        }

        /// <summary>
        /// Nullable, unlike WeekTimeValue, so a missing value stays null instead of reading as 0;
        /// FuturePrice below works the same way.
        /// </summary>
        public int? NextWeekTimeValue
        {
            get;
            set;
        }

        public int? FuturePrice
        {
            get;
            set;
        }

        
    }


    public class Option21Join : Option21Entity
    {
        public string RecordDatetimeWeek
        {
            get;
            set;
        }

        public double? ChangeRatio
        {
            get;
            set;
        }

        public double? ChangeRatioNext
        {
            get;
            set;
        }

        public string ChangeRatioHtml
        {
            get;
            set;
        }

        /// <summary>
        /// Declared only on the join class, not on Option21Entity, so only join rows carry it.
        /// </summary>
        public int TimeValue
        {
            get;
            set;
        }

    }

}
