// PacketHub: a stand-in for the company's hub and quote servers, which are not in this commit.
// It speaks the clients' frame (8-byte zero-padded ASCII length, then UTF-8 "TypeName|json"),
// answers a SolvitixClientInfoPacket or QuoteClientInfo by sending it back to its sender (the
// handshake the clients wait for) and relays every other frame unchanged to the other clients.
// Usage: mono PacketHub.exe 127.0.0.1 6000
using JalbeBex.Network;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace PacketHub
{
    internal static class Program
    {
        private static readonly List<TcpClient> clients = new List<TcpClient>();

        private static void Main(string[] args)
        {
            TcpListener listener = new TcpListener(IPAddress.Parse(args[0]), int.Parse(args[1]));
            listener.Start();
            Console.WriteLine("PacketHub listening on " + listener.LocalEndpoint);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                lock (clients) clients.Add(client);
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        /// <summary>
        /// Reads whole frames from one client until it closes, then forgets it.
        /// </summary>
        private static void Serve(TcpClient client)
        {
            byte[] buffer = new byte[0];
            byte[] chunk = new byte[4096];
            try
            {
                int count;
                while ((count = client.GetStream().Read(chunk, 0, chunk.Length)) > 0)
                {
                    buffer = SocketUtil.MargeByte(buffer, chunk, count);
                    while (buffer.Length >= 8)
                    {
                        int length = int.Parse(Encoding.ASCII.GetString(buffer, 0, 8));
                        if (buffer.Length < 8 + length) break;
                        byte[] frame = SocketUtil.GetByteData(buffer, 0, 8 + length);
                        buffer = SocketUtil.GetByteData(buffer, 8 + length, buffer.Length - 8 - length);
                        string typeName = Encoding.UTF8.GetString(frame, 8, length).Split('|')[0];
                        bool handshake = typeName == "SolvitixClientInfoPacket" || typeName == "QuoteClientInfo";
                        Route(client, frame, handshake);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("PacketHub: " + ex.Message);
            }
            lock (clients) clients.Remove(client);
            client.Close();
        }

        /// <summary>
        /// A handshake goes back to its sender only; any other frame goes to everyone else.
        /// </summary>
        private static void Route(TcpClient sender, byte[] frame, bool handshake)
        {
            lock (clients)
            {
                foreach (TcpClient client in clients)
                {
                    if ((client == sender) != handshake) continue;
                    try
                    {
                        client.GetStream().Write(frame, 0, frame.Length);
                    }
                    catch (Exception ex)
                    {
                        // A client that is closing is dropped by its own Serve loop.
                        Console.Error.WriteLine("PacketHub: " + ex.Message);
                    }
                }
            }
        }
    }
}
