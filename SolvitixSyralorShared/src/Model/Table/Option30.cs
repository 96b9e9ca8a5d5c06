/*
 * Data row with no logic for a symbol's LastTradeDay and RecordDatetime. It holds the call and put
 * InOut quantity sums plus InOutQtySumMinus and InOutQtySumDiff, and Option30Join adds a text form
 * of the diff.
 */
using System;
using JalbeBex.Base;

namespace Solvitix.Syralor.Shared.Model.Table
{
    /// <summary>
    ///最後交易日多空趨勢 TXO
    /// </summary>
    public class Option30Entity : EntityBase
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

        public DateTime LastTradeDay
        {
            get;
            set;
        }

        public DateTime RecordDatetime
        {
            get;
            set;
        }

        public int CallInOutQtySum
        {
            get;
            set;
        }

        public int PutInOutQtySum
        {
            get;
            set;
        }

        /// <summary>
        /// Stored as given: nothing here computes this or InOutQtySumDiff from CallInOutQtySum and
        /// PutInOutQtySum, so whoever fills the row must keep them consistent.
        /// </summary>
        public int InOutQtySumMinus
        {
            get;
            set;
        }

        public int InOutQtySumDiff
        {
            get;
            set;
        }

        
    }


    public class Option30Join : Option30Entity
    {
        public string InOutQtySumDiffText
        {
            get;
            set;
        }
    }

}
