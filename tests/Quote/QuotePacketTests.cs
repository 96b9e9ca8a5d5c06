/*
 * Checks the quote packet wire format and the UDP transport. Payload serializes a packet with
 * SocketUtil.ToByteArray, checks that the first 8 ASCII bytes give the length of the rest, and
 * strips them so QuotePacketConverter.ToPacket sees what a socket reader would pass. The
 * hand-built payloads show the expected body: the type name, '|', then JSON. The UDP test starts
 * two SocketUdpUtil listeners on free loopback ports and queues whatever the receiver raises
 * through OnProcessReceive.
 */
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Text;
using JalbeBex.Network;
using QuoteSocket.Business;
using QuoteSocket.Models;
using QuoteSocket.PacketItem;
using Xunit;

namespace Tests.Quote
{
    public class QuotePacketTests
    {
        // The frame's payload, without the 8-byte length, as the socket readers hand it over.
        static byte[] Payload(JalbeBex.Base.PacketBase packet)
        {
            byte[] frame = SocketUtil.ToByteArray(packet);
            // int.Parse accepts the header whether it is padded with zeros or spaces; for example,
            // a 120-byte frame must declare 112.
            Assert.Equal(frame.Length - 8, int.Parse(Encoding.ASCII.GetString(frame, 0, 8)));
            return SocketUtil.GetByteData(frame, 8, frame.Length - 8);
        }

        [Fact]
        public void ToPacket_KnownTypeRoundTrip()
        {
            var sent = new QuotePacket { SocketId = "s1", Symbol = "TXFC5", Close = 21050.5, InOutQty = -12, Datetime = new DateTime(2025, 3, 19, 9, 1, 2) };
            var got = Assert.IsType<QuotePacket>(QuotePacketConverter.ToPacket(Payload(sent)));
            // Comparing one tuple checks all five fields at once. The negative InOutQty and the
            // fractional Close show that sign and decimals survive the trip.
            Assert.Equal(("s1", "TXFC5", 21050.5, -12, sent.Datetime), (got.SocketId, got.Symbol, got.Close, got.InOutQty, got.Datetime));

            var message = Assert.IsType<ActionMessagePacket>(QuotePacketConverter.ToPacket(Payload(new ActionMessagePacket { Action = "A", Message = "x|y" })));
            Assert.Equal("x|y", message.Message);
            // This payload carries only Message, and its JSON holds its own '|', so ToPacket must
            // not split the body at that inner bar.
            message = Assert.IsType<ActionMessagePacket>(QuotePacketConverter.ToPacket(Encoding.UTF8.GetBytes("ActionMessagePacket|{\"Message\":\"x|y\"}")));
            Assert.Equal("x|y", message.Message);
        }

        [Fact]
        public void ToPacket_UnknownTypeThrows()
        {
            // Assert.Throws<Exception> requires exactly Exception, not a subclass.
            var ex = Assert.Throws<Exception>(() => QuotePacketConverter.ToPacket(Encoding.UTF8.GetBytes("NoSuchPacket|{}")));
            Assert.Contains("Not Support Type", ex.Message);
            Assert.Contains("NoSuchPacket", ex.Message);
        }

        static int FreeUdpPort()
        {
            // Port 0 lets the OS choose a free port, which is released when the probe is disposed
            // so a listener can bind it.
            using (var probe = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                return ((IPEndPoint)probe.Client.LocalEndPoint).Port;
        }

        [Fact]
        public void SocketUdpUtil_AnnouncesAndSendsOverLoopback()
        {
            var sender = new SocketUdpUtil("a");
            var receiver = new SocketUdpUtil("b");
            // The blocking queue lets each assertion wait up to 5 seconds for an event instead of
            // polling.
            var received = new BlockingCollection<UdpReceivePacketEndPointModel>();
            receiver.OnProcessReceive += (s, e) => received.Add(e);
            int senderPort = FreeUdpPort(), receiverPort = FreeUdpPort();
            try
            {
                sender.StartUdpListen(senderPort);
                receiver.StartUdpListen(receiverPort);
                var target = new IPEndPoint(IPAddress.Loopback, receiverPort);
                // This is set before ConnectUdpServer because the announced UdpClientInfo carries
                // it as TcpSocketId.
                sender.SetTcpSocketId("tcp-1");
                using (var other = new UdpClient())    // a datagram that is no frame is dropped
                    other.Send(Encoding.ASCII.GetBytes("no frame"), 8, target);
                sender.ConnectUdpServer(target);
                sender.SendData(new QuotePacket { Symbol = "TXFC5", Close = 21000 }, target);

                // The first item must be the announcement from ConnectUdpServer, and the
                // QuotePacket comes second. Its source port equals senderPort, so the sender sends
                // from its listening socket.
                Assert.True(received.TryTake(out var first, 5000));
                var info = Assert.IsType<UdpClientInfo>(first.packet);
                Assert.Equal((sender.SocketId, "tcp-1"), (info.SocketId, info.TcpSocketId));
                Assert.Equal(senderPort, first.endPoint.Port);
                Assert.True(received.TryTake(out var second, 5000));
                Assert.Equal("TXFC5", Assert.IsType<QuotePacket>(second.packet).Symbol);
            }
            finally
            {
                // Both sockets are closed in finally, so the ports are freed even when an
                // assertion fails.
                sender.Close();
                receiver.Close();
            }
        }
    }
}
