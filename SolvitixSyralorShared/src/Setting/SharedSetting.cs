/*
 * Supplies a fixed list of sample accounts that is built in code; nothing is read from outside.
 */
using Solvitix.Syralor.Shared.Model.Enums;
using Solvitix.Syralor.Shared.Model.Shared;
using System.Collections.Generic;

namespace Solvitix.Syralor.Shared.Setting
{
    public class SharedSetting
    {
        /// <summary>
        /// Builds a new list on each call, so a caller can change it without affecting later calls.
        /// It holds four entries: three with UserId 3 and one with UserId 1. Each sets
        /// TradeFunction to the enum name of TradeFunctionEnum.Seller.
        /// </summary>
        public static List<SampleAcct> GetSampleAcctList()
        {
            return new List<SampleAcct>()
            {
                new SampleAcct()
                {
                    // Id is a string and need not be numeric; the last entry uses "Test".
                    Id = "35",
                    UserId = 3,
                    FutureAcct = "F0000000000001",
                    TradeFunction = TradeFunctionEnum.Seller.ToString()
                },
                new SampleAcct()
                {
                    Id = "40",
                    UserId = 3,
                    FutureAcct = "F0000000000002",
                    TradeFunction = TradeFunctionEnum.Seller.ToString()
                },
                new SampleAcct()
                {
                    Id = "100",
                    UserId = 3,
                    FutureAcct = "F0000000000003",
                    TradeFunction = TradeFunctionEnum.Seller.ToString()
                },
                new SampleAcct()
                {
                    Id = "Test",
                    UserId = 1,
                    FutureAcct = "F0000000000004",
                    TradeFunction = TradeFunctionEnum.Seller.ToString()
                },
            };
        }
    }
}
