using FubonTradeApi;
using Xunit;

namespace Tests.Broker
{
    public class OpenPositionTests
    {
        [Fact]
        public void GetOpenPosition_WithoutAccount_Refused()
        {
            // A fresh instance has never had SetUseAccount called, so the call is expected to
            // throw.
            Assert.Throws<Exception>(() => new FubonTradeApiShared().GetOpenPosition());
        }

        [Fact]
        public void GetOpenPosition_LeavesOutPositionsWithoutName()
        {
            // The stand-in holds five option positions and one futures position.
            var positions = StandIn.LoggedIn().GetOpenPosition();
            Assert.Equal(5, positions.Count);
            // The left-out position is the one with product MXF, so five of the six remain.
            Assert.DoesNotContain(positions, p => p.OptionProduct == "MXF");
        }

        [Theory]
        [InlineData("TXO18000C5", null, "Buy Call", "Option", null, 55.5, 1)]
        [InlineData("TXO18100C5", "TXO18000C5", "Call 多頭價差", "OptionDuplex", 100, 45.5, 2)]
        [InlineData("TXO18200C5", "TXO18100C5", "Call 空頭價差", "OptionDuplex", 100, 18, 1)]
        [InlineData("TXO17800P5", "TXO17900P5", "Put 多頭價差", "OptionDuplex", 100, 22.5, 1)]
        [InlineData("TXO17700P5", "TXO17800P5", "Put 空頭價差", "OptionDuplex", 100, 15, 3)]
        public void GetOpenPosition_MapsSingleAndSpreads(string symbol, string symbol2, string name, string commType, int? spreadPoint, double price, int qty)
        {
            var position = StandIn.LoggedIn().GetOpenPosition().Single(p => p.SymbolCode == symbol);
            // Single legs carry no second symbol or spread point, and each spread row expects 100;
            // the price is cast to double? to match TradePrice in the tuple.
            Assert.Equal((symbol2, name, commType, spreadPoint, (double?)price, qty), (position.SymbolCode2, position.BuySellName, position.CommType, position.SpreadPoint, position.TradePrice, position.Qty));
            Assert.Equal(StandIn.FutOptAccount, position.FutureAcct);
        }
    }
}
