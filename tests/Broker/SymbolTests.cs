/*
 * Checks FubonTradeApiShared's symbol conversions: MTX00 and the weekly MX codes into the broker's
 * codes and back, ten-character option codes, option code parts, month letters and microsecond
 * timestamps. None of these tests logs in, so each one uses a plain instance. Expected codes are
 * built from today's date, so which branch a week case takes changes with the calendar.
 */
using FubonTradeApi;
using Xunit;

namespace Tests.Broker
{
    public class SymbolTests
    {
        /// <summary>
        /// Letters[m - 1] is the letter of month m, e.g. March gives C.
        /// </summary>
        const string Letters = "ABCDEFGHIJKL";
        readonly FubonTradeApiShared api = new FubonTradeApiShared();

        static DateTime NextWednesday(DateTime date)
        {
            // Days up to the next Wednesday, counting today: a Friday (5) gives (3 - 5 + 7) % 7 =
            // 5 days, a Wednesday 0.
            return date.AddDays(((int)DayOfWeek.Wednesday - (int)date.DayOfWeek + 7) % 7);
        }

        [Fact]
        public void ConvertSymbolToFubonSymbolNeo_MTX00_GivesTheFrontMonth()
        {
            DateTime today = DateTime.Today;
            DateTime first = new DateTime(today.Year, today.Month, 1);
            // The third Wednesday is the first plus 14 days; once today is past it, the next
            // month's third Wednesday is the front month.
            DateTime expiry = NextWednesday(first).AddDays(14);
            if (today > expiry)
                expiry = NextWednesday(first.AddMonths(1)).AddDays(14);
            string fubon = api.ConvertSymbolToFubonSymbolNeo("MTX00");
            // Month letter plus the last digit of the year, e.g. an expiry in March 2025 gives
            // MXFC5.
            Assert.Equal($"MXF{Letters[expiry.Month - 1]}{expiry.Year % 10}", fubon);
            Assert.Equal("MTX00", api.ConverFubonSymbolToSymbol(fubon));
        }

        [Theory]
        [InlineData("MX100", 1)]
        [InlineData("MX200", 2)]
        [InlineData("MX400", 4)]
        [InlineData("MX500", 5)]
        public void ConvertSymbolToFubonSymbolNeo_WeekCode_OnlyInItsOwnWeek(string symbol, int week)
        {
            DateTime expiry = NextWednesday(DateTime.Today);
            // Week of the month of the coming Wednesday, e.g. day 15 gives (15 - 1) / 7 + 1 = 3; a
            // code converts only in its own week and throws otherwise.
            if ((expiry.Day - 1) / 7 + 1 == week)
                Assert.Equal($"MX{week}{Letters[expiry.Month - 1]}{expiry.Year % 10}", api.ConvertSymbolToFubonSymbolNeo(symbol));
            else
                Assert.Throws<Exception>(() => api.ConvertSymbolToFubonSymbolNeo(symbol));
        }

        [Theory]
        [InlineData(true, "TXO18000C5", "TXO18000C5")]
        [InlineData(true, "TXFC5", null)]
        [InlineData(true, "MTX", null)]
        [InlineData(false, "MXFC5", "MTX00")]
        [InlineData(false, "MX1A6", "MX100")]
        [InlineData(false, "MX2B6", "MX200")]
        [InlineData(false, "MX4C6", "MX400")]
        [InlineData(false, "MX5D6", "MX500")]
        [InlineData(false, "TXO18000C5", "TXO18000C5")]
        [InlineData(false, "TXFC5", null)]
        [InlineData(false, "MXF", null)]
        public void ConvertSymbol_PassesTenCharactersMapsBackAndRefusesUnknown(bool toFubon, string symbol, string expected)
        {
            // One table covers both directions; a null expected value means the input must be
            // refused with an exception.
            Func<string, string> convert = toFubon ? api.ConvertSymbolToFubonSymbolNeo : api.ConverFubonSymbolToSymbol;
            if (expected == null)
                Assert.Throws<Exception>(() => convert(symbol));
            else
                Assert.Equal(expected, convert(symbol));
        }

        [Theory]
        [InlineData("TXO18000C5", "03", "25", "C")]
        [InlineData("TXO17800X9", "12", "29", "P")]
        [InlineData("TXO18000A4", "01", "-", "C")]
        [InlineData("TXO18000Z7", "-", "27", "-")]
        public void ConvertOptionCodeToFubonSymbol_ReadsMonthYearAndSide(string symbol, string month, string year, string callPut)
        {
            // Each part starts as -, so a part the method does not set stays -, as the A4 and Z7
            // rows expect.
            string m = "-", y = "-", cp = "-";
            api.ConvertOptionCodeToFubonSymbol(symbol, ref m, ref y, ref cp);
            Assert.Equal((month, year, callPut), (m, y, cp));
        }

        /// <summary>
        /// Months outside 1 to 12 give an empty string.
        /// </summary>
        [Theory]
        [InlineData(1, "A")]
        [InlineData(12, "L")]
        [InlineData(13, "")]
        public void ConvertMonth2Eng_GivesTheMonthLetter(int month, string expected)
        {
            Assert.Equal(expected, api.ConvertMonth2Eng(month));
        }

        [Theory]
        [InlineData("1000000", 1)]
        [InlineData("x", 0)]
        public void UnixTimestampToDateTime_ReadsMicroseconds(string stamp, int seconds)
        {
            // The stamp counts microseconds, so 1000000 is one second after the epoch; an
            // unparseable stamp gives the epoch itself, in local time.
            DateTime expected = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(seconds).ToLocalTime();
            Assert.Equal(expected, api.UnixTimestampToDateTime(stamp));
        }
    }
}
