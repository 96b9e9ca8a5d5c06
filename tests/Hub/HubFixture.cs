using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using Tests.Db;
using Xunit;

namespace Tests.Hub
{
    /// <summary>
    /// Starts the PacketHub stand-in under mono on a free loopback port and kills it at the end.
    /// </summary>
    public class HubFixture : IDisposable
    {
        public const string Host = "127.0.0.1";
        public int Port { get; } = FreePort();
        private readonly Process hub;

        public HubFixture()
        {
            hub = DbFixture.StartServer("PacketHub.exe", $"{Host} {Port}");
        }

        /// <summary>
        /// A loopback port that nothing listens on once this returns.
        /// </summary>
        public static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Connects a client and waits for the hub's echo of its client info, which raises
        /// OnServerConnect.
        /// </summary>
        public void Connect(Func<string, int, bool> connect, Action<EventHandler> onServerConnect)
        {
            TaskCompletionSource<bool> connected = new TaskCompletionSource<bool>();
            onServerConnect((s, e) => connected.TrySetResult(true));
            Assert.True(connect(Host, Port));
            Await(connected);
        }

        /// <summary>
        /// Once the listener is back in its blocked Read, disconnects and connects again while
        /// holding the client's lock, so that the old listener ends only after the new Connect,
        /// then waits for that listener.
        /// </summary>
        public void Reconnect(object client, Thread listener, Action disconnect, Func<string, int, bool> connect, Action<EventHandler> onServerConnect)
        {
            Thread.Sleep(200);
            lock (client)
            {
                disconnect();
                Thread.Sleep(200);
                Connect(connect, onServerConnect);
            }
            Assert.True(listener.Join(TimeSpan.FromSeconds(2)));
        }

        public static T Await<T>(TaskCompletionSource<T> source)
        {
            Assert.True(source.Task.Wait(TimeSpan.FromSeconds(5)), "timed out waiting for " + typeof(T).Name);
            return source.Task.Result;
        }

        public void Dispose()
        {
            DbFixture.StopServer(hub);
        }
    }
}
