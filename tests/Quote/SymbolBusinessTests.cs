/*
 * Pins SymbolBusiness's symbol-code helpers to fixed examples, including which malformed inputs
 * throw and with which exception type.
 */
using QuoteSocket.Business;
using QuoteSocket.Models;
using Xunit;

namespace Tests.Quote
{
    public class SymbolBusinessTests
    {
        [Fact]
        public void ConvertToFubonOptionSymbol()
        {
            var opt = new OptionSymbol { Product = "TXO", StrikePrice = 18000, LastTradeDay = "20240117" };
            // The expected code is the product, the strike, yyMM cut from LastTradeDay ("20240117"
            // gives "2401"), and the call/put letter. A 4-character LastTradeDay throws
            // ArgumentOutOfRangeException.
            Assert.Equal("TXO.18000.2401.C", SymbolBusiness.ConvertToFubonOptionSymbol(opt, "C"));
            opt.LastTradeDay = "2024";
            Assert.Throws<ArgumentOutOfRangeException>(() => SymbolBusiness.ConvertToFubonOptionSymbol(opt, "C"));
        }

        [Theory]
        [InlineData(2025, 3, 19, "C5")]
        public void GetFutureMonthEngCode(int year, int month, int day, string expected)
        {
            // March 2025 gives "C5": a month letter, then the last digit of the year.
            Assert.Equal(expected, SymbolBusiness.GetFutureMonthEngCode(new DateTime(year, month, day)));
        }

        [Theory]
        [InlineData("202401", "Call", "A4")]
        [InlineData("202503", "Put", "O5")]
        [InlineData("202503", "", "5")]
        public void ConvertYyyyMmToCallPutEngYear(string yyyyMM, string callPut, string expected)
        {
            // Call and Put months use different letters (January Call gives A, March Put gives O).
            // An empty callPut yields only the year digit.
            Assert.Equal(expected, SymbolBusiness.ConvertYyyyMmToCallPutEngYear(yyyyMM, callPut));
        }

        [Theory]
        [InlineData("20253", "Call", typeof(ArgumentException))]
        [InlineData("202513", "Call", typeof(ArgumentOutOfRangeException))]
        [InlineData("202500", "Put", typeof(ArgumentOutOfRangeException))]
        [InlineData("2025AB", "Call", typeof(FormatException))]
        public void ConvertYyyyMmToCallPutEngYear_Errors(string yyyyMM, string callPut, Type error)
        {
            // Assert.Throws(Type) needs the exact type. Five characters give ArgumentException,
            // month 13 or 00 gives ArgumentOutOfRangeException, and non-digits give
            // FormatException.
            Assert.Throws(error, () => SymbolBusiness.ConvertYyyyMmToCallPutEngYear(yyyyMM, callPut));
        }
    }
}
