/*
 * Data row with no logic per symbol, ContractDate and RecordDatetime. It holds a FutureSymbolCode
 * with its average price and change, call and put InOut quantity totals, a Temperature, a
 * TimeValue, and a weekly time-value average with its change rate; Option32Join adds no members.
 */
using System;
using JalbeBex.Base;

namespace Solvitix.Syralor.Shared.Model.Table
{
    /// <summary>
    ///最近交易日未平倉趨勢 TXO
    /// </summary>
    public class Option32Entity : EntityBase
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

        public DateTime ContractDate
        {
            get;
            set;
        }

        public DateTime RecordDatetime
        {
            get;
            set;
        }

        public string FutureSymbolCode

        {
            get;
            set;
        }

        /// <summary>
        /// The prices, totals and rates in this row are all int, so fractional values must be
        /// rounded by whoever fills it.
        /// </summary>
        public int FuturePriceAvg

        {
            get;
            set;
        }

        public int FuturePriceChange

        {
            get;
            set;
        }

        public int CallInOutQtyTotal

        {
            get;
            set;
        }

        public int PutInOutQtyTotal

        {
            get;
            set;
        }

        public int Temperature

        {
            get;
            set;
        }

        public int TimeValue

        {
            get;
            set;
        }

        public int WeekTimeValueAvg

        {
            get;
            set;
        }

        /// <summary>
        /// Whole numbers only; a fractional rate such as 0.05 does not fit unless it is scaled
        /// first.
        /// </summary>
        public int WeekTimeValueAvgChangeRate

        {
            get;
            set;
        }

        
    }


    public class Option32Join : Option32Entity
    {
    }

}
