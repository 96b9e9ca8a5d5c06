using FubonNeo.Sdk;
using FubonTradeApi;
using QuoteSocket.Models;
using QuoteSocket.PacketItem;
using Xunit;

namespace Tests.Broker
{
    public class OrderTests
    {
        static FutOptMarketType SessionMarket()
        {
            // HHmm as a number, e.g. 13:45 gives 1345: 0845 through 1345 inclusive is the day
            // session, anything else, such as 1346 or 0300, the night one.
            int hourMin = Convert.ToInt32(DateTime.Now.ToString("HHmm"));
            return hourMin >= 845 && hourMin <= 1345 ? FutOptMarketType.Option : FutOptMarketType.OptionNight;
        }

        [Fact]
        public void SendOrders_WithoutAccount_Refused()
        {
            FubonTradeApiShared api = new FubonTradeApiShared();
            // Both kinds of order must refuse before any account is set, with the same message.
            var single = Assert.Throws<Exception>(() => api.SendOption(false, "TXO18000C5", "Buy", "10", 1, "", "ROD", "New", "Option", "1"));
            var duplex = Assert.Throws<Exception>(() => api.SendOptionDuplex(false, "TXO18100C5", "TXO18000C5", "Sell", "Buy", "40", 1, "", "ROD", "New", "OptionDuplex", "2"));
            Assert.Equal("未設定使用帳號", single.Message);
            Assert.Equal("未設定使用帳號", duplex.Message);
        }

        /// <summary>
        /// Each row gives the strings sent and the side, time in force and order type expected; the
        /// rows pin how odd inputs are taken: lowercase buy as Sell, Protect as New and GTC as IOC.
        /// </summary>
        [Theory]
        [InlineData("Buy", "ROD", "New", BsAction.Buy, TimeInForce.ROD, FutOptOrderType.New)]
        [InlineData("Sell", "FOK", "Close", BsAction.Sell, TimeInForce.FOK, FutOptOrderType.Close)]
        [InlineData("buy", "IOC", "Protect", BsAction.Sell, TimeInForce.IOC, FutOptOrderType.New)]
        [InlineData("Buy", "GTC", "Close", BsAction.Buy, TimeInForce.IOC, FutOptOrderType.Close)]
        public void SendOption_ReachesTheStandInAndRepliesOrderThenFill(string buySell, string entrustType, string newClose, BsAction side, TimeInForce tif, FutOptOrderType type)
        {
            FubonTradeApiShared api = StandIn.LoggedIn();
            List<TradeReplyModel> replies = new List<TradeReplyModel>();
            List<ActionMessagePacket> messages = new List<ActionMessagePacket>();
            api.OnTradeReply += (s, r) => replies.Add(r);
            api.OnActionMessage += (s, m) => messages.Add(m);
            FutOptMarketType market = SessionMarket();

            var response = api.SendOption(false, "TXO18000C5", buySell, "12.5", 2, "", entrustType, newClose, "Option", "seq-1");

            FutOptOrderResult order = response.data;
            Assert.True(response.isSuccess);
            Assert.Equal((side, tif, type, market, "TXO18000C5", 2), (order.buySell, order.timeInForce, order.orderType, order.marketType, order.symbol, order.lot));
            // Exactly two replies, order then fill, and both carry the order number, the account
            // and the sequence number passed last to SendOption.
            Assert.Equal(new[] { "委託", "成交" }, replies.Select(r => r.tradeStatus));
            Assert.All(replies, r => Assert.Equal((order.orderNo, StandIn.FutOptAccount, "seq-1"), (r.orderNo, r.futureAcct, r.myOrderSeqNo)));
            // The order reply is stamped with the current time, within a minute.
            Assert.True(Math.Abs((DateTime.Now - replies[0].tradeTime).TotalMinutes) < 1);
            Assert.Equal(12.5, replies[1].tradePrice);
            // Only the first word of each message is compared; the rest of each message must
            // contain the order number.
            Assert.Equal(new[] { "訂閱委託回報", "訂閱成交回報" }, messages.Select(m => m.Message.Split(' ')[0]));
            Assert.All(messages, m => Assert.Contains(order.orderNo, m.Message));
        }

        /// <summary>
        /// FOK on a spread is expected as IOC, while IOC and ROD pass as sent.
        /// </summary>
        [Theory]
        [InlineData("IOC", TimeInForce.IOC)]
        [InlineData("ROD", TimeInForce.ROD)]
        [InlineData("FOK", TimeInForce.IOC)]
        public void SendOptionDuplex_SendsBothLegs(string entrustType, TimeInForce tif)
        {
            FubonTradeApiShared api = StandIn.LoggedIn();
            List<TradeReplyModel> replies = new List<TradeReplyModel>();
            api.OnTradeReply += (s, r) => replies.Add(r);
            FutOptMarketType market = SessionMarket();

            var response = api.SendOptionDuplex(false, "TXO18100C5", "TXO18000C5", "Sell", "Buy", "40", 1, "", entrustType, "Close", "OptionDuplex", "seq-2");

            FutOptOrderResult order = response.data;
            // The first symbol and side given map to symbol and buySell, the second ones to
            // symbol2 and buySell2.
            Assert.Equal((BsAction.Sell, "TXO18100C5", (BsAction?)BsAction.Buy, "TXO18000C5"), (order.buySell, order.symbol, order.buySell2, order.symbol2));
            Assert.Equal((tif, FutOptOrderType.Close, market), (order.timeInForce, order.orderType, order.marketType));
            Assert.Equal(new[] { "委託", "成交" }, replies.Select(r => r.tradeStatus));
            // The spread fills at the price sent, 40.
            Assert.Equal(40, replies[1].tradePrice);
        }
    }
}
