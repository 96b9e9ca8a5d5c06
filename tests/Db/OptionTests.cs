/*
 * Exercises OptionBusiness on the Option tables, covering inserts, date and time range filters,
 * TOP, ORDER BY, distinct queries, updates and deletes, with one SymbolCode per test. One
 * OptionBusiness object is reused across a test's calls. Keys sets Exchange, AssetType and
 * SymbolCode on it before each call, and Row stamps the same three columns onto an entity before
 * it is inserted. The results show that filters set on the object apply to one call only, which is
 * why Keys is called again before every call.
 */
using System.Collections;
using Solvitix.Syralor.Shared.Business.Market;
using Solvitix.Syralor.Shared.Model.Table;
using Xunit;

namespace Tests.Db
{
    /// <summary>
    /// OptionBusiness on the Option tables 10, 11, 12, 20, 21, 30, 31 and 32; each test keeps to
    /// its own SymbolCode.
    /// </summary>
    [Collection("Db")]
    public class OptionTests
    {
        /// <summary>
        /// Day is the base for AnnoDate and RecordDatetime values; June and July serve as contract
        /// and last trade dates.
        /// </summary>
        static readonly DateTime Day = new DateTime(2024, 6, 3), June = new DateTime(2024, 6, 19), July = new DateTime(2024, 7, 17);
        /// <summary>
        /// xUnit builds a new test class instance for each test, so each test gets its own
        /// OptionBusiness.
        /// </summary>
        readonly OptionBusiness bus;

        public OptionTests(DbFixture db)
        {
            bus = new OptionBusiness(db.Setting);
        }

        /// <summary>
        /// The same OptionBusiness, with the key filters of one symbol set.
        /// </summary>
        OptionBusiness Keys(string symbol)
        {
            bus.Exchange = "TAIFEX";
            bus.AssetType = "Option";
            bus.SymbolCode = symbol;
            return bus;
        }

        /// <summary>
        /// An Option table row of one symbol.
        /// </summary>
        static T Row<T>(string symbol, T row)
        {
            // Set through dynamic so one method fits every entity type with these three
            // properties; a type lacking one fails at run time.
            dynamic keyed = row;
            keyed.Exchange = "TAIFEX";
            keyed.AssetType = "Option";
            keyed.SymbolCode = symbol;
            return row;
        }

        [Fact]
        public void Option10_11_InsertAndSelectByDateRange()
        {
            foreach (int i in new[] { 0, 1, 2 })
            {
                // InsertOption11 and InsertOption10 take the row from the object's properties, not
                // from an entity, so the keys are set again before each insert.
                Keys("O10").AnnoDate = Day.AddDays(i);
                bus.CallOpenInterest = 90 + i;
                bus.PutCallRatio = 1.25 + i;
                Assert.Equal(1, bus.InsertOption11());
                Keys("O10").AnnoDate = Day.AddDays(i);
                bus.SumLongShortQty = 10 + i;
                bus.ForeignLongShortAmt = 2.5;
                Assert.Equal(1, bus.InsertOption10());
            }

            // Both bounds are inclusive: of days 0, 1 and 2, days 1 and 2 give SumLongShortQty 11
            // and 12.
            Keys("O10").AnnoDate_S = Day.AddDays(1);
            bus.AnnoDate_E = Day.AddDays(2);
            List<Hashtable> rows = bus.SelectOption10<Hashtable>();
            Assert.Equal(new object[] { 11L, 12L }, rows.Select(r => r["SumLongShortQty"]));
            // PutCallRatio comes from the Option11 row of the same day (1.25 + 1 and 1.25 + 2), so
            // SelectOption10 joins the two tables; Hashtable values come back as long and double.
            Assert.Equal(new object[] { 2.25, 3.25 }, rows.Select(r => r["PutCallRatio"]));
            Keys("O10").AnnoDate = Day;
            Assert.Equal(90L, Assert.Single(bus.SelectOption11<Hashtable>())["CallOpenInterest"]);
        }

        [Fact]
        public void Option12_InsertSelectTopDistinctDelete()
        {
            bus.InsertOption12(Row("O12", new Option12Entity { AnnoDate = Day, ContractMonthWeek = "202406", ContractDate = June, StrikePrice = 20000, CallPut = "C", OpenInterest = 5 }));
            bus.InsertOption12(Row("O12", new Option12Entity { AnnoDate = Day, ContractMonthWeek = "202407", ContractDate = July, StrikePrice = 20000, CallPut = "P", OpenInterest = 6 }));
            bus.InsertOption12(Row("O12", new Option12Entity { AnnoDate = Day.AddDays(1), ContractMonthWeek = "202406", ContractDate = June, StrikePrice = 20100, CallPut = "C", OpenInterest = 7 }));

            // TOP 2 of the three rows gives open interest 5 and 6.
            Keys("O12").SelectTop = "TOP 2";
            Assert.Equal(new[] { 5, 6 }, bus.SelectOption12<Option12Join>().Select(r => r.OpenInterest));
            Keys("O12").CallPut = "C";
            // Call rows exist on 06/03 and 06/04; the distinct dates come back as yyyy/MM/dd
            // strings, latest first.
            Assert.Equal(new[] { "2024/06/04", "2024/06/03" }, bus.SelectOptionDistinctDate<Hashtable>().Select(r => r["AnnoDate"]));
            Keys("O12").AnnoDate_S = Day.AddDays(1);
            // From 06/04 on only one call date is left.
            Assert.Single(bus.SelectOptionDistinctDate<Hashtable>());
            Keys("O12").AnnoDate = Day;
            // Had CallPut "C" carried over, only June would come back; both contracts of 06/03 are
            // listed, so that filter applied to the earlier call only.
            Assert.Equal(new[] { June, July }, bus.SelectOptionContractDistinct<Option12Join>().Select(r => r.ContractDate));

            Keys("O12").AnnoDate_E = Day;
            bus.ContractDate = June;
            // AnnoDate_E of Day with ContractDate June matches only the row with interest 5; the
            // June row of 06/04 lies after the bound.
            Assert.Equal(1, bus.DeleteOption12());
            Keys("O12");
            // The unfiltered select returns 6 and 7, which also shows the delete's filters were
            // cleared.
            Assert.Equal(new[] { 6, 7 }, bus.SelectOption12<Option12Join>().Select(r => r.OpenInterest));
        }

        [Fact]
        public void Option20_InsertSelectDelete()
        {
            foreach (int hour in new[] { 9, 10, 11 })
            {
                bus.InsertOption20(Row("O20", new Option20Entity { LastTradeDay = June, RecordDatetime = Day.AddHours(hour), TimeValue = hour }));
            }

            Keys("O20").LastTradeDay = June;
            // RecordDatetime_S is inclusive, so 10:00 keeps the rows of 10 and 11 o'clock.
            bus.RecordDatetime_S = Day.AddHours(10);
            Assert.Equal(new[] { 10, 11 }, bus.SelectOption20<Option20Join>().Select(r => r.TimeValue));
            Keys("O20").SelectTop = "TOP 1";
            // TOP 1 returns the 9 o'clock row, the earliest here.
            Assert.Equal(9, Assert.Single(bus.SelectOption20<Option20Join>()).TimeValue);

            Keys("O20").LastTradeDay = June;
            // RecordDatetime_E is inclusive too, so the rows of 9 and 10 o'clock are deleted and
            // the count is 2.
            bus.RecordDatetime_E = Day.AddHours(10);
            Assert.Equal(2, bus.DeleteOption20());
            Keys("O20");
            Assert.Equal(11, Assert.Single(bus.SelectOption20<Option20Join>()).TimeValue);
        }

        [Fact]
        public void Option21_InsertSelectByRangeAndTimeUpdateDelete()
        {
            foreach (DateTime at in new[] { Day.AddHours(13.5), Day.AddDays(1).AddHours(13.5), Day.AddDays(1).AddHours(9) })
            {
                // WeekTimeValue holds day and hour: 3 June 13:30 gives 3 * 100 + 13 = 313, 4 June
                // 13:30 gives 413 and 4 June 9:00 gives 409.
                bus.InsertOption21(Row("O21", new Option21Entity { RecordDatetime = at, WeekTimeValue = at.Day * 100 + at.Hour }));
            }

            // Record_Time matches the time of day on any date, picking 313 and 413.
            Keys("O21").Record_Time = "13:30:00";
            Assert.Equal(new[] { 313, 413 }, bus.SelectOption21<Option21Join>().Select(r => r.WeekTimeValue));
            Keys("O21").RecordDatetime_S = Day.AddDays(1);
            // Midnight to noon of 4 June holds only the 9:00 row, 409.
            bus.RecordDatetime_E = Day.AddDays(1).AddHours(12);
            Option21Join row = Assert.Single(bus.SelectOption21<Option21Join>());
            Assert.Equal(409, row.WeekTimeValue);

            Keys("O21").RecordDatetime = row.RecordDatetime;
            bus.WeekTimeValue = 77;
            bus.FuturePrice = 20500;
            bus.UpdateTime = row.UpdateTime;
            // RecordDatetime together with the read UpdateTime picks the row to change.
            Assert.Equal(1, bus.UpdateOption21());
            Keys("O21").RecordDatetime = row.RecordDatetime;
            row = Assert.Single(bus.SelectOption21<Option21Join>());
            Assert.Equal(new int?[] { 77, 20500 }, new[] { row.WeekTimeValue, row.FuturePrice });

            Keys("O21").RecordDatetime = row.RecordDatetime;
            bus.UpdateTime = row.UpdateTime;
            Assert.Equal(1, bus.DeleteOption21());
            Keys("O21");
            // Deleting the 4 June 9:00 row leaves the two 13:30 rows.
            Assert.Equal(2, bus.SelectOption21<Option21Join>().Count);
        }

        [Fact]
        public void Option30_InsertSelectDelete()
        {
            bus.InsertOption30(Row("O30", new Option30Entity { LastTradeDay = June, RecordDatetime = Day.AddHours(9), CallInOutQtySum = 1 }));
            bus.InsertOption30(Row("O30", new Option30Entity { LastTradeDay = June, RecordDatetime = Day.AddHours(10), CallInOutQtySum = 2 }));
            bus.InsertOption30(Row("O30", new Option30Entity { LastTradeDay = July, RecordDatetime = Day.AddHours(9), CallInOutQtySum = 3 }));

            Keys("O30").LastTradeDay = June;
            bus.RecordDatetime_S = Day.AddHours(10);
            // Of the June rows only the 10:00 one, with sum 2, is at or after 10:00; the July row
            // is excluded by LastTradeDay.
            Assert.Equal(2, Assert.Single(bus.SelectOption30<Option30Join>()).CallInOutQtySum);
            Keys("O30").SelectTop = "TOP 2";
            Assert.Equal(new[] { 1, 2 }, bus.SelectOption30<Option30Join>().Select(r => r.CallInOutQtySum));

            // LastTradeDay_E of June is inclusive and removes both June rows, leaving the July row
            // with sum 3.
            Keys("O30").LastTradeDay_E = June;
            Assert.Equal(2, bus.DeleteOption30());
            Keys("O30");
            Assert.Equal(3, Assert.Single(bus.SelectOption30<Option30Join>()).CallInOutQtySum);
        }

        [Fact]
        public void Option31_InsertSelectSortedUpdateDelete()
        {
            foreach (int strike in new[] { 20000, 20100 })
            {
                Assert.Equal(1, bus.InsertOption31(Row("O31", new Option31Entity { LastTradeDay = June, StrikePrice = strike, CallSymbol = "C" + strike, CallAvg = 1.5 })));
            }

            // OrderBy takes column and direction text; descending strike puts 20000 at rows[1],
            // whose UpdateTime the update uses.
            Keys("O31").OrderBy = "StrikePrice desc";
            List<Option31Join> rows = bus.SelectOption31<Option31Join>();
            Assert.Equal(new[] { 20100, 20000 }, rows.Select(r => r.StrikePrice));

            Keys("O31").LastTradeDay = June;
            bus.StrikePrice = 20000;
            bus.CallAvg = 12.5;
            bus.PutSymbol = "P20000";
            bus.UpdateTime = rows[1].UpdateTime;
            Assert.Equal(1, bus.UpdateOption31());
            Keys("O31").StrikePrice = 20000;
            Option31Join row = Assert.Single(bus.SelectOption31<Option31Join>());
            // CallSymbol keeps "C20000" because the update did not set it.
            Assert.Equal(new object[] { 12.5, "C20000", "P20000" }, new object[] { row.CallAvg, row.CallSymbol, row.PutSymbol });

            Keys("O31").LastTradeDay = June;
            bus.StrikePrice = 20000;
            // No UpdateTime is set for this delete, yet it still matches the one row.
            Assert.Equal(1, bus.DeleteOption31());
            Keys("O31");
            Assert.Equal(20100, Assert.Single(bus.SelectOption31<Option31Join>()).StrikePrice);
        }

        [Fact]
        public void Option32_InsertSelectSortedUpdateDelete()
        {
            foreach (DateTime contract in new[] { June, July })
            {
                // Temperature starts as the contract month, 6 and 7.
                Assert.Equal(1, bus.InsertOption32(Row("O32", new Option32Entity { ContractDate = contract, RecordDatetime = Day, FutureSymbolCode = "TXF", Temperature = contract.Month })));
            }

            Keys("O32").OrderBy = "ContractDate DESC";
            Assert.Equal(new[] { July, June }, bus.SelectOption32<Option32Join>().Select(r => r.ContractDate));

            Keys("O32").ContractDate = June;
            Option32Join row = Assert.Single(bus.SelectOption32<Option32Join>());
            Keys("O32").ContractDate = June;
            bus.Temperature = 42;
            bus.RecordDatetime = Day.AddHours(9);
            bus.UpdateTime = row.UpdateTime;
            Assert.Equal(1, bus.UpdateOption32());
            Keys("O32").ContractDate = June;
            row = Assert.Single(bus.SelectOption32<Option32Join>());
            // FutureSymbolCode is untouched by the update.
            Assert.Equal(new object[] { 42, Day.AddHours(9), "TXF" }, new object[] { row.Temperature, row.RecordDatetime, row.FutureSymbolCode });

            Keys("O32").ContractDate = June;
            bus.UpdateTime = row.UpdateTime;
            Assert.Equal(1, bus.DeleteOption32());
            Keys("O32");
            Assert.Equal(July, Assert.Single(bus.SelectOption32<Option32Join>()).ContractDate);
        }
    }
}
