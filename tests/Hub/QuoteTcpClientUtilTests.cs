/*
 * Runs QuoteTcpClientUtil against the hub process that HubFixture starts once for this class. The
 * tests check the connect handshake, a clean disconnect, a reconnect racing the old listener, and
 * the relay of each quote packet type from one client to another. Every client is connected
 * through HubFixture.Connect, which returns after OnServerConnect fires, and each test disconnects
 * its clients at the end.
 */
using QuoteSocket.Business;
using QuoteSocket.Models;
using QuoteSocket.PacketItem;
using Xunit;

namespace Tests.Hub
{
    public class QuoteTcpClientUtilTests(HubFixture hub) : IClassFixture<HubFixture>
    {
        private QuoteTcpClientUtil Connected(string userId)
        {
            QuoteTcpClientUtil client = new QuoteTcpClientUtil(userId);
            hub.Connect(client.Connect, handler => client.OnServerConnect += handler);
            return client;
        }

        [Fact]
        public void Connect_CompletesTheHandshakeWithTheHub()
        {
            QuoteTcpClientUtil client = Connected("9");
            // The handshake is complete: the listener runs, and the hub has echoed back this
            // client's own SocketId and UserId.
            Assert.True(client.isTcpListen);
            Assert.Equal(client.SocketId, client.clientInfo.SocketId);
            Assert.Equal("9", client.clientInfo.UserId);
            Thread.Sleep(200);    // the listener is back in its blocked Read
            client.Disconnect();
            // Disconnect must unblock the listener's Read, so that its thread ends within two
            // seconds.
            Assert.True(client.ThreadTCPListen.Join(TimeSpan.FromSeconds(2)), "the listener thread still runs");
        }

        [Fact]
        public void ConnectRightAfterDisconnect_TheOldListenerLeavesTheNewConnectionAlone()
        {
            QuoteTcpClientUtil publisher = Connected("1");
            QuoteTcpClientUtil subscriber = Connected("2");
            TaskCompletionSource<QuotePacket> quote = new TaskCompletionSource<QuotePacket>();
            subscriber.OnQuoteUpdate += (s, e) => quote.TrySetResult(e);
            int disconnects = 0;
            // The reconnect must raise OnServerDisconnect exactly once, and not again when the old
            // listener finally ends.
            publisher.OnServerDisconnect += (s, e) => disconnects++;
            hub.Reconnect(publisher, publisher.ThreadTCPListen, publisher.Disconnect, publisher.Connect, handler => publisher.OnServerConnect += handler);
            Assert.Equal(1, disconnects);
            // A packet sent after the reconnect must still reach the subscriber, which shows the
            // ending old listener did not tear down the new connection.
            publisher.SendTCP(new QuotePacket { Symbol = "TXFA4" });
            Assert.Equal("TXFA4", HubFixture.Await(quote).Symbol);
            publisher.Disconnect();
            subscriber.Disconnect();
        }

        [Fact]
        public void PacketsFromAPublisherReachTheSubscribersEvents()
        {
            QuoteTcpClientUtil publisher = Connected("1");
            QuoteTcpClientUtil subscriber = Connected("2");
            TaskCompletionSource<QuotePacket> quote = new TaskCompletionSource<QuotePacket>();
            TaskCompletionSource<TickPacket> tick = new TaskCompletionSource<TickPacket>();
            TaskCompletionSource<Best5Packet> best5 = new TaskCompletionSource<Best5Packet>();
            TaskCompletionSource<RespOptionSymbolPacket> optionSymbol = new TaskCompletionSource<RespOptionSymbolPacket>();
            TaskCompletionSource<RespKlinePacket> kline = new TaskCompletionSource<RespKlinePacket>();
            TaskCompletionSource<ActionMessagePacket> message = new TaskCompletionSource<ActionMessagePacket>();
            subscriber.OnQuoteUpdate += (s, e) => quote.TrySetResult(e);
            subscriber.OnTickUpdate += (s, e) => tick.TrySetResult(e);
            subscriber.OnBest5Update += (s, e) => best5.TrySetResult(e);
            subscriber.OnRespOptionSymbol += (s, e) => optionSymbol.TrySetResult(e);
            subscriber.OnKlineResp += (s, e) => kline.TrySetResult(e);
            subscriber.OnMessageReply += (s, e) => message.TrySetResult(e);
            // The hub routes each packet type to the other client, where it raises its own event.
            // The TaskCompletionSources keep results that arrive before the awaits below.
            publisher.SendTCP(new QuotePacket { Symbol = "TXFA4", Close = 17025.5 });
            publisher.SendTCP(new TickPacket { Symbol = "TXFA4", Qty = 3, InOut = InOutPlateEnum.Out });
            publisher.SendTCP(new Best5Packet());
            publisher.SendTCP(new RespOptionSymbolPacket { Product = "TXO", LastTradeDay = "20240117" });
            publisher.SendTCP(new RespKlinePacket { SymbolCode = "TXFA4", KlinePeriod = 5 });
            publisher.SendTCP(new ActionMessagePacket { Action = "訂閱", Message = "成功" });

            Assert.Equal(17025.5, HubFixture.Await(quote).Close);
            Assert.Equal(InOutPlateEnum.Out, HubFixture.Await(tick).InOut);
            // Best5Packet is sent empty, so only its arrival is checked.
            Assert.NotNull(HubFixture.Await(best5));
            Assert.Equal("20240117", HubFixture.Await(optionSymbol).LastTradeDay);
            Assert.Equal(5, HubFixture.Await(kline).KlinePeriod);
            Assert.Equal("成功", HubFixture.Await(message).Message);
            publisher.Disconnect();
            subscriber.Disconnect();
        }
    }
}
