/*
 * Data row with no logic that ties a SymbolCode on an exchange and asset type to its LastTradeDay,
 * a RecordDatetime and an integer TimeValue; Option20Join adds no members.
 */
using System;
using JalbeBex.Base;

namespace Solvitix.Syralor.Shared.Model.Table
{
    /// <summary>
    ///最後結算日時間價值 TXO
    /// </summary>
    public class Option20Entity : EntityBase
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

        /// <summary>
        /// Whole numbers only, so a fractional time value has to be rounded before it is stored
        /// here.
        /// </summary>
        public int TimeValue
        {
            get;
            set;
        }

        
    }


    public class Option20Join : Option20Entity
    {
    }

}
