/*
 * Data row with no logic for one StrikePrice of a symbol on a LastTradeDay, with ten fields for
 * the call side and the same ten for the put side. Each side has a symbol, an average, an InOut
 * quantity with ratio and rank, a maximum open interest, an estimated open quantity with ratio and
 * rank, and a time value. Option31Join adds no members.
 */
using System;
using JalbeBex.Base;

namespace Solvitix.Syralor.Shared.Model.Table
{
    /// <summary>
    ///履約價分析 TXO
    /// </summary>
    public class Option31Entity : EntityBase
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

        public int StrikePrice
        {
            get;
            set;
        }

        /// <summary>
        /// Text carried beside the numeric StrikePrice; nothing here derives it from the strike.
        /// </summary>
        public string StrikePriceCss
        {
            get;
            set;
        }

        public string CallSymbol

        {
            get;
            set;
        }

        /// <summary>
        /// Averages and time values are double, while quantities, ratios and ranks are int, so a
        /// ratio keeps only whole numbers.
        /// </summary>
        public double CallAvg

        {
            get;
            set;
        }

        public int CallInOutQty

        {
            get;
            set;
        }

        public int CallInOutRatio

        {
            get;
            set;
        }

        /// <summary>
        /// The rank is stored, not computed: nothing here orders rows, so ranks are only as
        /// consistent as the code that fills them.
        /// </summary>
        public int CallInOutRatioRank

        {
            get;
            set;
        }

        public int CallOpenInterestMax

        {
            get;
            set;
        }

        public int CallEstimateOpenQty

        {
            get;
            set;
        }

        public int CallEstimateOpenRatio

        {
            get;
            set;
        }

        public int CallEstimateOpenRank

        {
            get;
            set;
        }

        public double CallTimeValue

        {
            get;
            set;
        }

        /// <summary>
        /// The Put fields mirror the Call fields one for one, with the same names after the prefix
        /// and the same types.
        /// </summary>
        public string PutSymbol

        {
            get;
            set;
        }

        public double PutAvg

        {
            get;
            set;
        }

        public int PutInOutQty

        {
            get;
            set;
        }

        public int PutInOutRatio

        {
            get;
            set;
        }

        public int PutInOutRatioRank

        {
            get;
            set;
        }

        public int PutOpenInterestMax

        {
            get;
            set;
        }

        public int PutEstimateOpenQty

        {
            get;
            set;
        }

        public int PutEstimateOpenRatio

        {
            get;
            set;
        }

        public int PutEstimateOpenRank

        {
            get;
            set;
        }

        public double PutTimeValue

        {
            get;
            set;
        }

        
    }


    public class Option31Join : Option31Entity
    {
    }

}
