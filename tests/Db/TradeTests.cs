/*
 * Exercises TradeBusiness's insert, select, update and delete on the four trade tables, through
 * the database behind the shared "Db" collection fixture. Each test reuses one TradeBusiness whose
 * public properties serve both as the filters and as the new values of the next call, and Acct
 * sets the account part before each call. The tests set their filters again before every call and
 * expect an earlier filter, such as a date bound, no longer to apply. Updates and deletes are
 * given the UpdateTime just read back from the row they target.
 */
using Solvitix.Syralor.Shared.Business.Trade;
using Solvitix.Syralor.Shared.Model.Table;
using Xunit;

namespace Tests.Db
{
    /// <summary>
    /// TradeBusiness on Trade01 (settings), Trade10 (trades), Trade20 (statistics) and Trade21
    /// (records); each test keeps to its own UserId.
    /// </summary>
    [Collection("Db")]
    public class TradeTests
    {
        /// <summary>
        /// Fixed base date; the contract, entrust and record times below are offsets from it, so
        /// that date filters can be checked day by day.
        /// </summary>
        static readonly DateTime Contract = new DateTime(2024, 6, 19);
        readonly TradeBusiness bus;
        readonly DbFixture db;

        public TradeTests(DbFixture db)
        {
            this.db = db;
            // xUnit builds a new instance per test, so each test starts from a TradeBusiness with
            // no filters set, on the fixture's shared settings.
            bus = new TradeBusiness(db.Setting);
        }

        /// <summary>
        /// The same TradeBusiness, with the filters of one account set.
        /// </summary>
        TradeBusiness Acct(int userId, string tradeFunction = null)
        {
            // Only these three properties are reset. A null trade function leaves both Buyer and
            // Seller rows in reach, as the two-row delete below shows.
            bus.UserId = userId;
            bus.FutureAcct = "F" + userId;
            bus.TradeFunction = tradeFunction;
            return bus;
        }

        [Fact]
        public void Trade01_InsertSelectUpdateDelete()
        {
            foreach (string function in new[] { "Buyer", "Seller" })
            {
                // The two settings rows for the account differ only in TradeFunction, and each
                // insert reports one affected row.
                Assert.Equal(1, bus.InsertTrade01(new Trade01Entity { UserId = 601, FutureAcct = "F601", TradeFunction = function, StartStatus = 1, ContractWeek = "W1", InvestCost = 1000, UseDayTimingClose = "Y", KeepProfit3 = 1.5, BuyerContractDate = Contract }));
            }

            Acct(601, "Buyer").UseDayTimingClose = "Y";
            // UseDayTimingClose together with the Buyer function narrows the two rows to one, and
            // Assert.Single fails on zero or two.
            Trade01Join setting = Assert.Single(bus.SelectTrade01<Trade01Join>());
            Assert.Equal(new object[] { 1000, 1.5, Contract }, new object[] { setting.InvestCost, setting.KeepProfit3, setting.BuyerContractDate });

            Acct(601, "Buyer").InvestCost = 2000;
            bus.StartStatus = 0;
            // The UpdateTime read back from the row goes in with the new values, and exactly that
            // one row is expected to change.
            bus.UpdateTime = setting.UpdateTime;
            Assert.Equal(1, bus.UpdateTrade01());
            // After the update only the Buyer row has StartStatus 0, while the Seller row keeps 1,
            // so this filter alone picks the updated row without a trade function.
            Acct(601).StartStatus = 0;
            setting = Assert.Single(bus.SelectTrade01<Trade01Join>());
            Assert.Equal(new object[] { "Buyer", 2000 }, new object[] { setting.TradeFunction, setting.InvestCost });

            // DeleteTrade01 keys on the account and UpdateTime only, so both trade functions go
            // once they share the time (the update may have come a second after the inserts).
            db.Execute("UPDATE Trade01 SET UpdateTime = @UpdateTime WHERE UserId = 601", new { setting.UpdateTime });
            Acct(601).UpdateTime = setting.UpdateTime;
            Assert.Equal(2, bus.DeleteTrade01());
            Acct(601);
            Assert.Empty(bus.SelectTrade01<Trade01Join>());
        }

        [Fact]
        public void Trade10_InsertSelectDelete()
        {
            foreach (int i in new[] { 0, 1, 2 })
            {
                bus.InsertTrade10(new Trade10Entity { UserId = 602, FutureAcct = "F602", TradeFunction = "Buyer", TradeId = "T" + i, ContractDate = Contract.AddDays(7 * i), EntrustTime = Contract.AddHours(9), TradeStatus = i == 2 ? "成交" : "委託", Qty = 1 });
            }

            // ContractDate_S is an inclusive lower bound: with contract dates at +0, +7 and +14
            // days, a bound of +7 keeps T1 and T2, in that order.
            Acct(602, "Buyer").ContractDate_S = Contract.AddDays(7);
            Assert.Equal(new[] { "T1", "T2" }, bus.SelectTrade10<Trade10Join>().Select(t => t.TradeId));
            // T0 and T1 were inserted with this status. T0 comes back although ContractDate_S was
            // set for the previous call, so that bound no longer applies.
            Acct(602).TradeStatus = "委託";
            Assert.Equal(new[] { "T0", "T1" }, bus.SelectTrade10<Trade10Join>().Select(t => t.TradeId));

            // ContractDate_E is an inclusive upper bound: +7 deletes T0 (+0) and T1 (+7) and
            // leaves only T2.
            Acct(602, "Buyer").ContractDate_E = Contract.AddDays(7);
            Assert.Equal(2, bus.DeleteTrade10());
            Acct(602);
            Trade10Join trade = Assert.Single(bus.SelectTrade10<Trade10Join>());
            // EntrustTime must come back with its 09:00 time of day, not just the date.
            Assert.Equal(new object[] { "T2", Contract.AddHours(9) }, new object[] { trade.TradeId, trade.EntrustTime });
        }

        [Fact]
        public void Trade20_InsertSelectUpdate()
        {
            bus.InsertTrade20(new Trade20Entity { UserId = 603, FutureAcct = "F603", TradeFunction = "Buyer", ContractDate = Contract, Equity = 100000, OpenTemperature = 36.5, FinalSettleContractDate = Contract });
            // The Seller row is dated a week before Contract and has no FinalSettleContractDate,
            // so the two lower bounds below leave only the Buyer row.
            bus.InsertTrade20(new Trade20Entity { UserId = 603, FutureAcct = "F603", TradeFunction = "Seller", ContractDate = Contract.AddDays(-7), Equity = 5 });

            Acct(603).ContractDate_S = Contract;
            bus.FinalSettleContractDate_S = Contract;
            Trade20Join statistic = Assert.Single(bus.SelectTrade20<Trade20Join>());
            Assert.Equal(new object[] { "Buyer", 100000, 36.5 }, new object[] { statistic.TradeFunction, statistic.Equity, statistic.OpenTemperature });

            Acct(603, "Buyer").Equity = 120000;
            // ScCnt was not set on insert; the update sets it to 2, alongside the new Equity.
            bus.ScCnt = 2;
            bus.UpdateTime = statistic.UpdateTime;
            Assert.Equal(1, bus.UpdateTrade20());
            Acct(603, "Buyer");
            statistic = Assert.Single(bus.SelectTrade20<Trade20Join>());
            Assert.Equal(new[] { 120000, 2 }, new[] { statistic.Equity, statistic.ScCnt });
        }

        [Fact]
        public void Trade21_InsertSelectSortedUpdateDelete()
        {
            foreach (int minute in new[] { 0, 5 })
            {
                // OpenTemperature equals the minute offset, so the sort order can be read off as
                // 5.0 then 0.0.
                Assert.Equal(1, bus.InsertTrade21(new Trade21Entity { UserId = 604, FutureAcct = "F604", TradeFunction = "Buyer", RecordTime = Contract.AddMinutes(minute), ContractDate = Contract, OpenTemperature = minute }));
            }

            // Descending RecordTime puts the minute-5 record first, so records[1] is the minute-0
            // record that the steps below update and delete.
            Acct(604).OrderBy = "RecordTime DESC";
            List<Trade21Join> records = bus.SelectTrade21<Trade21Join>();
            Assert.Equal(new[] { 5.0, 0.0 }, records.Select(r => r.OpenTemperature));

            Acct(604).RecordTime = records[1].RecordTime;
            bus.OpenTemperature = 12.5;
            bus.EquityProfit = 300.0;
            bus.UpdateTime = records[1].UpdateTime;
            Assert.Equal(1, bus.UpdateTrade21());
            Acct(604).RecordTime = records[1].RecordTime;
            Trade21Join record = Assert.Single(bus.SelectTrade21<Trade21Join>());
            Assert.Equal(new double?[] { 12.5, 300.0 }, new[] { record.OpenTemperature, record.EquityProfit });

            // The delete takes the UpdateTime from the record read after the update, not the value
            // in records[1].
            Acct(604).RecordTime = record.RecordTime;
            bus.UpdateTime = record.UpdateTime;
            Assert.Equal(1, bus.DeleteTrade21());
            Acct(604);
            Assert.Equal(5.0, Assert.Single(bus.SelectTrade21<Trade21Join>()).OpenTemperature);
        }
    }
}
