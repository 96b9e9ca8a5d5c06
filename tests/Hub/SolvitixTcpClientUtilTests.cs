/*
 * Runs SolvitixTcpClientUtil against the hub from HubFixture. The tests cover the handshake, the
 * relay of trade packets between two clients, disconnect behaviour, a reconnect racing the old
 * listener, and a refused connection. Clients connect through HubFixture.Connect, which waits for
 * OnServerConnect. Events are turned into awaitable results through TaskCompletionSource.
 * OtsPacketConverter is tested on its own, from payloads built by hand.
 */
using JalbeBex.Model;
using QuoteSocket.Models;
using Solvitix.Syralor.Shared.Model.PacketItem;
using Solvitix.Syralor.Shared.Socket;
using Xunit;

namespace Tests.Hub
{
    public class SolvitixTcpClientUtilTests(HubFixture hub) : IClassFixture<HubFixture>
    {
        private SolvitixTcpClientUtil Connected(string userId)
        {
            SolvitixTcpClientUtil client = new SolvitixTcpClientUtil(userId);
            hub.Connect(client.Connect, handler => client.OnServerConnect += handler);
            return client;
        }

        [Fact]
        public void Connect_RaisesOnServerConnectOnceTheHubSendsTheClientInfoBack()
        {
            SolvitixTcpClientUtil client = new SolvitixTcpClientUtil("7");
            int connects = 0;
            // The handler is subscribed before connecting, and Interlocked is used because it may
            // run on a thread other than the test's.
            client.OnServerConnect += (s, e) => Interlocked.Increment(ref connects);
            hub.Connect(client.Connect, handler => client.OnServerConnect += handler);
            // hub.Connect adds a handler of its own, yet this one must have run exactly once for
            // the one echo.
            Assert.Equal(1, connects);
            // The echoed client info carries this client's ID back as SocketId.
            Assert.Equal(client.ID, client.clientInfo.SocketId);
            Assert.Equal("7", client.clientInfo.UserId);
            client.Disconnect();
        }

        [Fact]
        public void PacketsSentByOneClientReachTheOthersEvents()
        {
            SolvitixTcpClientUtil sender = Connected("1");
            SolvitixTcpClientUtil receiver = Connected("2");
            TaskCompletionSource<RespSolvitixTradeSettingPacket> setting = new TaskCompletionSource<RespSolvitixTradeSettingPacket>();
            TaskCompletionSource<UpdateEquityPacket> equity = new TaskCompletionSource<UpdateEquityPacket>();
            TaskCompletionSource<QuoteModel.OptionSmartQuoteModel> smartQuote = new TaskCompletionSource<QuoteModel.OptionSmartQuoteModel>();
            receiver.OnRespSolvitixTradeSetting += (s, e) => setting.TrySetResult(e);
            receiver.OnUpdateEquity += (s, e) => equity.TrySetResult(e);
            receiver.OnOptionSmartQuote += (s, e) => smartQuote.TrySetResult(e);
            // Three kinds of packet go out: a settings reply, an equity update and an option quote
            // model. The model's nested optionSymbolPrice must survive the trip.
            sender.SendTCP(new RespSolvitixTradeSettingPacket { UpdateSource = "交易設定" });
            sender.SendTCP(new UpdateEquityPacket { UserId = 12, FutureAcct = "F001", TradeFunction = "TXF" });
            QuoteModel.OptionSmartQuoteModel quote = new QuoteModel.OptionSmartQuoteModel();
            quote.optionSymbolPrice.OptionProduct = "TXO";
            sender.SendTCP(quote);

            Assert.Equal("交易設定", HubFixture.Await(setting).UpdateSource);
            UpdateEquityPacket equityPacket = HubFixture.Await(equity);
            Assert.Equal(12, equityPacket.UserId);
            Assert.Equal("F001", equityPacket.FutureAcct);
            Assert.Equal("TXO", HubFixture.Await(smartQuote).optionSymbolPrice.OptionProduct);
            sender.Disconnect();
            receiver.Disconnect();
        }

        [Fact]
        public void Disconnect_RaisesOnServerDisconnectAndLaterSendsAreDropped()
        {
            SolvitixTcpClientUtil sender = Connected("1");
            SolvitixTcpClientUtil receiver = Connected("2");
            TaskCompletionSource<bool> disconnected = new TaskCompletionSource<bool>();
            TaskCompletionSource<UpdateEquityPacket> equity = new TaskCompletionSource<UpdateEquityPacket>();
            sender.OnServerDisconnect += (s, e) => disconnected.TrySetResult(true);
            receiver.OnUpdateEquity += (s, e) => equity.TrySetResult(e);
            Thread.Sleep(200);    // the listener is back in its blocked Read
            sender.Disconnect();
            // Disconnect raises OnServerDisconnect, and it must also clear the listen flag and end
            // the listener thread.
            HubFixture.Await(disconnected);
            Assert.False(sender.isTcpListen);
            Assert.True(sender.ThreadTCPListen.Join(TimeSpan.FromSeconds(2)), "the listener thread still runs");

            // A send after Disconnect is dropped without throwing, and 300 ms with no event on the
            // receiver counts as nothing having arrived.
            sender.SendTCP(new UpdateEquityPacket { UserId = 1 });
            Assert.False(equity.Task.Wait(300));
            receiver.Disconnect();
        }

        [Fact]
        public void ConnectRightAfterDisconnect_TheOldListenerLeavesTheNewConnectionAlone()
        {
            SolvitixTcpClientUtil sender = Connected("1");
            SolvitixTcpClientUtil receiver = Connected("2");
            TaskCompletionSource<UpdateEquityPacket> equity = new TaskCompletionSource<UpdateEquityPacket>();
            receiver.OnUpdateEquity += (s, e) => equity.TrySetResult(e);
            // After the reconnect the listen flag must still be set, so the ending old listener
            // has not cleared state that now belongs to the new connection.
            hub.Reconnect(sender, sender.ThreadTCPListen, sender.Disconnect, sender.Connect, handler => sender.OnServerConnect += handler);
            Assert.True(sender.isTcpListen);
            sender.SendTCP(new UpdateEquityPacket { UserId = 1 });
            Assert.Equal(1, HubFixture.Await(equity).UserId);
            sender.Disconnect();
            receiver.Disconnect();
        }

        [Fact]
        public void Connect_ToARefusedPortReportsThroughOnExceptionAndReturnsFalse()
        {
            SolvitixTcpClientUtil client = new SolvitixTcpClientUtil("7");
            ExceptionModel? error = null;
            client.OnException += (s, e) => error = e;

            // Nothing listens on the port from FreePort, so the connection is refused. Connect
            // returns false and hands the SocketException to OnException instead of throwing.
            Assert.False(client.Connect(HubFixture.Host, HubFixture.FreePort()));
            Assert.NotNull(error);
            Assert.IsAssignableFrom<System.Net.Sockets.SocketException>(error!.Ex);
        }
    }

    public class OtsPacketConverterTests
    {
        /// <summary>
        /// Each name is a type that ToPacket builds. The JSON sets only SocketId, which each of
        /// these packets carries as a PacketBase.
        /// </summary>
        [Theory]
        [InlineData("SolvitixClientInfoPacket")]
        [InlineData("ReqSolvitixTradeSettingPacket")]
        [InlineData("RespSolvitixTradeSettingPacket")]
        [InlineData("ReqSolvitixTradeRecordPacket")]
        [InlineData("RespSolvitixTradeRecordPacket")]
        [InlineData("ReqSolvitixTradeStatusPacket")]
        [InlineData("RespSolvitixTradeStatusPacket")]
        [InlineData("ReqHubClientDisconnectPacket")]
        [InlineData("UploadTradeRecordPacket")]
        [InlineData("NotifyClientUpdateTradeSettingPacket")]
        [InlineData("ClientLogPacket")]
        [InlineData("NotifyClientHasHubOnlinePacket")]
        [InlineData("ShowTradeRecordPacket")]
        [InlineData("UpdateEquityPacket")]
        [InlineData("ReqSyncOpenPositionPacket")]
        [InlineData("ReqCheckUserLoginPacket")]
        [InlineData("SolvitixActionMessagePacket")]
        [InlineData("OptionSmartQuoteModel")]
        [InlineData("OptionSymbolPrice")]
        [InlineData("NotifyClientDetailOpenStatusPacket")]
        [InlineData("SolvitixAllProfitStatistPacket")]
        public void ToPacket_BuildsEachTypeItNames(string typeName)
        {
            // The payload is the type name, a pipe and then JSON, the same layout as the body of a
            // socket frame.
            byte[] payload = System.Text.Encoding.UTF8.GetBytes(typeName + "|{\"SocketId\":\"u-abcd\"}");

            JalbeBex.Base.PacketBase packet = OtsPacketConverter.ToPacket(payload);

            Assert.Equal(typeName, packet.GetType().Name);
            Assert.Equal("u-abcd", packet.SocketId);
        }

        [Fact]
        public void ToPacket_KeepsAPipeInsideTheJson()
        {
            // The payload splits at the first pipe only, so a pipe inside a JSON string value is
            // kept.
            byte[] payload = System.Text.Encoding.UTF8.GetBytes("SolvitixActionMessagePacket|{\"Message\":\"TXF|TXO\"}");

            Assert.Equal("TXF|TXO", ((SolvitixActionMessagePacket)OtsPacketConverter.ToPacket(payload)).Message);
        }

        [Fact]
        public void ToPacket_RefusesAnUnknownType()
        {
            // QuotePacket is one of the quote packets but is outside this converter's set, so it
            // is refused with a "Not Support Type" message.
            byte[] payload = System.Text.Encoding.UTF8.GetBytes("QuotePacket|{}");

            Exception ex = Assert.Throws<Exception>(() => OtsPacketConverter.ToPacket(payload));
            Assert.Contains("Not Support Type", ex.Message);
        }
    }
}
