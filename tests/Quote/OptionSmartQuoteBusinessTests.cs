using QuoteSocket.Business;
using QuoteSocket.Models;
using Xunit;
using Row = QuoteSocket.Models.QuoteModel.OptionSmartQuotePriceModel;

namespace Tests.Quote
{
    // Expected values are worked out by hand from the rules in OptionSmartQuoteBusiness.
    public class OptionSmartQuoteBusinessTests
    {
        readonly OptionSmartQuoteBusiness business = new OptionSmartQuoteBusiness();

        static QuoteModel.OptionSmartQuoteModel Quote(int futurePriceAvg, params Row[] rows)
        {
            var quote = new QuoteModel.OptionSmartQuoteModel();
            quote.optionSymbolPrice.FuturePriceAvg = futurePriceAvg;
            quote.listOptionSmartPrice.AddRange(rows);
            return quote;
        }

        [Theory]
        [InlineData(1000, 500, 50, 1200)]   // avg 50 is not > 50: 40% of 500
        [InlineData(1000, 501, 50.5, 1301)] // 300.6 rounds to 301
        [InlineData(1000, 7, 20, 1003)]     // 2.8 rounds to 3
        [InlineData(0, 500, 60, -1)]        // no open interest: left as it was
        public void EstimatedOpenInterest(int openInterest, int totalQty, double avg, int expected)
        {
            var row = new Row
            {
                CallOpenInterest = openInterest, CallTotalQty = totalQty, CallAvg = avg, CallEstimateOpenQty = -1,
                PutOpenInterest = openInterest, PutTotalQty = totalQty, PutAvg = avg, PutEstimateOpenQty = -1
            };
            business.CalcOptionSmartQuoteAdditional(Quote(0, row));
            Assert.Equal(expected, row.CallEstimateOpenQty);
            Assert.Equal(expected, row.PutEstimateOpenQty);
        }

        // Strikes 16700..17400 by 100, every row CallAvg 120 + PutAvg 130, so the band is
        // centre ± 300 with both ends open. D = centre, W = in band, S = outside, - = untouched.
        [Theory]
        [InlineData(17050, "SWWDWWSS")] // tie between 17000 and 17100: the first strike wins
        [InlineData(17051, "SSWWDWWS")]
        [InlineData(0, "--------")]
        public void CentreStrikeCss(int futurePriceAvg, string expected)
        {
            var rows = Enumerable.Range(0, 8).Select(i => new Row { StrikePrice = 16700 + i * 100, CallAvg = 120, PutAvg = 130 }).ToArray();
            business.CalcOptionSmartQuoteAdditional(Quote(futurePriceAvg, rows));
            var codes = new Dictionary<string, char>
            {
                ["bg-danger2 text-white"] = 'D', ["bg-warning text-white"] = 'W', ["bg-secondary text-white"] = 'S', [""] = '-'
            };
            Assert.Equal(expected, new string(rows.Select(r => codes[r.StrikePriceCss]).ToArray()));
        }

        [Fact]
        public void InOutRatiosRanksTotalsAndFocus()
        {
            int[] callQty = { 300, -200, -150, 300 };
            int[] putQty = { 200, -100, 50, 0 };
            var rows = Enumerable.Range(0, 4).Select(i => new Row { StrikePrice = 16900 + i * 100, CallInOutQty = callQty[i], PutInOutQty = putQty[i] }).ToArray();
            var quote = Quote(0, rows);
            business.CalcOptionSmartQuoteAdditional(quote);

            // Call range 300 + 200 = 500; put range 200 + 100 = 300 (66.7 -> 67, 33.3 -> 33, 16.7 -> 17).
            Assert.Equal(new[] { 60, -40, -30, 60 }, rows.Select(r => r.CallInOutRatio));
            Assert.Equal(new[] { 67, -33, 17, 0 }, rows.Select(r => r.PutInOutRatio));
            // The tied 60s go to two strikes; the put side has one negative ratio only.
            Assert.Equal(new[] { 1, -1, -2, 2 }, rows.Select(r => r.CallInOutRatioRank));
            Assert.Equal(new[] { 1, -1, 2, 0 }, rows.Select(r => r.PutInOutRatioRank));
            Assert.Equal(250, quote.optionQuoteStat.CallInOutQtyTotal);
            Assert.Equal(150, quote.optionQuoteStat.PutInOutQtyTotal);
            Assert.Equal(new[] { 16900, 17000, 17100, 17200 }, quote.optionQuoteStat.CallQuoteFocus.Select(f => f.StrikePrice));
            Assert.Equal(new[] { 16900, 17000, 17100 }, quote.optionQuoteStat.PutQuoteFocus.Select(f => f.StrikePrice));
            Assert.Equal(new[] { 1, -1, 2 }, quote.optionQuoteStat.PutQuoteFocus.Select(f => f.InOutRatioRank));

            // Again with the first strike's call quantity at 0: its old ratio and rank go.
            rows[0].CallInOutQty = 0;
            business.CalcOptionSmartQuoteAdditional(quote);
            Assert.Equal(new[] { 0, -1, -2, 1 }, rows.Select(r => r.CallInOutRatioRank));
            // Again with no put quantities: the block is skipped and no strike keeps a rank.
            foreach (var row in rows) row.PutInOutQty = 0;
            business.CalcOptionSmartQuoteAdditional(quote);
            Assert.Empty(quote.optionQuoteStat.CallQuoteFocus);
        }

        [Fact]
        public void EstimateRatiosAndTopThreeRanks()
        {
            int[] callEst = { 1300, 2600, 650, 0, 2000, 1950 };
            int[] putEst = { 500, 500, 1000, 250, 0, 0 };
            var rows = Enumerable.Range(0, 6).Select(i => new Row { StrikePrice = 16800 + i * 100, CallEstimateOpenQty = callEst[i], PutEstimateOpenQty = putEst[i] }).ToArray();
            rows[3].CallEstimateOpenRank = 9; // a stale rank is cleared
            var quote = Quote(0, rows);
            business.CalcOptionSmartQuoteAdditional(quote);

            // Call max 2600: 2000 -> 76.9 -> 77, 1950 -> 75. Put max 1000.
            Assert.Equal(new[] { 50, 100, 25, 0, 77, 75 }, rows.Select(r => r.CallEstimateOpenRatio));
            Assert.Equal(new[] { 50, 50, 100, 25, 0, 0 }, rows.Select(r => r.PutEstimateOpenRatio));
            Assert.Equal(new[] { 0, 1, 0, 0, 2, 3 }, rows.Select(r => r.CallEstimateOpenRank));
            Assert.Equal(new[] { 2, 3, 1, 0, 0, 0 }, rows.Select(r => r.PutEstimateOpenRank));
            Assert.Equal(new[] { 16900, 17200, 17300 }, quote.optionQuoteStat.CallQuoteFocus.Select(f => f.StrikePrice));
            Assert.Equal(new[] { 2, 3, 1 }, quote.optionQuoteStat.PutQuoteFocus.Select(f => f.EstimateOpenRank));

            // Again with no put estimates: no strike keeps a rank from the first call.
            foreach (var row in rows) row.PutEstimateOpenQty = 0;
            business.CalcOptionSmartQuoteAdditional(quote);
            Assert.Empty(quote.optionQuoteStat.CallQuoteFocus);
        }

        [Theory]
        [InlineData(9.9, "")]
        [InlineData(10.0, "info-light-background")]
        [InlineData(20.0, "info-light-background")]
        [InlineData(20.1, "")]
        [InlineData(null, "")]
        public void Spread100Css(double? spread, string expected)
        {
            var row = new Row { CallSpread100 = spread, PutSpread100 = spread, CallSpread100Css = "x", PutSpread100Css = "x" };
            business.CalcOptionSmartQuoteAdditional(Quote(0, row));
            Assert.Equal(expected, row.CallSpread100Css);
            Assert.Equal(expected, row.PutSpread100Css);
        }

        [Fact]
        public void TimeValueIsTheRoundedSumOfBothSides()
        {
            var quote = Quote(0, new Row { CallTimeValue = 10.3, PutTimeValue = 5.2 }, new Row { CallTimeValue = 20.4 });
            business.CalcOptionSmartQuoteAdditional(quote);
            Assert.Equal(36, quote.optionQuoteStat.TimeValue); // 35.9
        }

        // One row: call avg/est and put avg/est; 600 is inside the range, 700 and est 0 are left out.
        [Theory]
        [InlineData(600, 500, 100, 1000, -1, 75)]
        [InlineData(700, 500, 100, 1000, -1, 0)]
        [InlineData(100, 0, 100, 1000, -1, 0)]
        [InlineData(100, 2, 100, 1, -1, 67)]
        [InlineData(0, 0, 0, 0, 42, 42)] // nothing counted: the value passed in stays
        public void Temperature(double callAvg, int callEst, double putAvg, int putEst, double initial, double expected)
        {
            var rows = new List<Row> { new Row { CallAvg = callAvg, CallEstimateOpenQty = callEst, PutAvg = putAvg, PutEstimateOpenQty = putEst } };
            double temperature = initial;
            business.CalcOptionSmartQuoteTemperature(rows, ref temperature);
            Assert.Equal(expected, temperature);
        }

        [Theory]
        [InlineData(2000, 3000, 7, -33.3, 2000)]
        [InlineData(2100, 0, 7, 7, 2100)] // first value: baseline only
        [InlineData(0, 2000, 7, 7, 2000)] // no time value: nothing moves
        public void TimeValueChangeRate(int timeValue, int previous, double rate, double expectedRate, int expectedPrevious)
        {
            var quote = new QuoteModel.OptionSmartQuoteModel();
            quote.optionQuoteStat.TimeValue = timeValue;
            quote.optionQuoteStat.TimeValuePrevious = previous;
            quote.optionQuoteStat.TimeValuePreviousRate = rate;
            business.CalcOptionSmartQuoteTimeValueChangeRate(quote);
            Assert.Equal(expectedRate, quote.optionQuoteStat.TimeValuePreviousRate);
            Assert.Equal(expectedPrevious, quote.optionQuoteStat.TimeValuePrevious);
        }

        // The other side's time value is 33 and the side's own starts at -1.
        [Theory]
        [InlineData("Call", 150.26, 17000, 17100, 50.3)]
        [InlineData("Call", 80, 17200, 17100, 80)]      // out of the money: all time value
        [InlineData("Call", 60, 17000, 17100, 33)]      // below intrinsic: the put's value
        [InlineData("Call", 250, 17000, 17100, 150)]
        [InlineData("Call", 300, 17200, 17100, 33)]     // above 250: the put's value
        [InlineData("Call", 1200, 17200, 17100, 33)]
        [InlineData("Put", 150, 17200, 17100, 50)]
        [InlineData("Put", 80, 17000, 17100, 80)]
        [InlineData("Put", 80, 17200, 17100, 33)]       // -20: the call's value
        [InlineData("Put", 300, 17000, 17100, 33)]
        [InlineData("Other", 80, 17200, 17100, -1)]
        public void CalcQuoteValue(string callPut, double avg, int strike, double future, double expected)
        {
            bool put = callPut == "Put";
            var row = new Row { StrikePrice = strike, CallAvg = avg, PutAvg = avg, CallTimeValue = put ? 33 : -1, PutTimeValue = put ? -1 : 33 };
            var rows = new List<Row> { new Row(), row };
            business.CalcQuoteValue(rows, future, 1, callPut);
            Assert.Equal(expected, put ? row.PutTimeValue : row.CallTimeValue);
        }
    }
}
