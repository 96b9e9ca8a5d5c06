/*
 * Data row with no logic for one strike of a contract. It is described by Exchange, AssetType,
 * SymbolCode, the ContractMonthWeek text, ContractDate, StrikePrice and the CallPut string, and
 * holds OpenInterest, OpenInterestDiff and an AnnoDate; Option12Join adds no members.
 */
using System;
using JalbeBex.Base;

namespace Solvitix.Syralor.Shared.Model.Table
{
    /// <summary>
    ///履約價mapping TXO
    /// </summary>
    public class Option12Entity : EntityBase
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

        public DateTime AnnoDate
        {
            get;
            set;
        }

        public string ContractMonthWeek
        {
            get;
            set;
        }

        public DateTime ContractDate
        {
            get;
            set;
        }

        /// <summary>
        /// A whole number, so a strike with a fractional part cannot be held here.
        /// </summary>
        public int StrikePrice
        {
            get;
            set;
        }

        public string CallPut
        {
            get;
            set;
        }

        public int OpenInterest
        {
            get;
            set;
        }

        /// <summary>
        /// A signed int, so negative values fit as well as positive ones.
        /// </summary>
        public int OpenInterestDiff
        {
            get;
            set;
        }

        
    }


    public class Option12Join : Option12Entity
    {
    }

}
