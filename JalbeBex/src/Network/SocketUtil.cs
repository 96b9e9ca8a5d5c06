using JalbeBex.Base;
using Newtonsoft.Json;
using System.Net.Sockets;
using System.Text;

namespace JalbeBex.Network
{
    /// <summary>
    /// The socket frame: an 8-byte zero-padded ASCII decimal length of the payload in bytes, then
    /// the UTF-8 payload "TypeName|json".
    /// </summary>
    public static class SocketUtil
    {
        public static byte[] ToByteArray(PacketBase packet)
        {
            // Readers split the payload at "|", so one inside a JSON string is written escaped.
            string payload = packet.GetType().Name + "|" + JsonConvert.SerializeObject(packet).Replace("|", "\\u007c");
            byte[] data = Encoding.UTF8.GetBytes(payload);
            return MargeByte(Encoding.ASCII.GetBytes(data.Length.ToString("D8")), data, data.Length);
        }

        /// <summary>
        /// Writes one frame.
        /// </summary>
        public static void SendTCP(PacketBase packet, TcpClient client)
        {
            byte[] data = ToByteArray(packet);
            client.GetStream().Write(data, 0, data.Length);
        }

        /// <summary>
        /// buffer followed by the first count bytes of chunk.
        /// </summary>
        public static byte[] MargeByte(byte[] buffer, byte[] chunk, int count)
        {
            byte[] result = new byte[buffer.Length + count];
            Buffer.BlockCopy(buffer, 0, result, 0, buffer.Length);
            Buffer.BlockCopy(chunk, 0, result, buffer.Length, count);
            return result;
        }

        public static byte[] GetByteData(byte[] src, int offset, int length)
        {
            byte[] result = new byte[length];
            Buffer.BlockCopy(src, offset, result, 0, result.Length);
            return result;
        }

        /// <summary>
        /// The IOControlCode.KeepAliveValues input: on, 5 s idle, 1 s between probes.
        /// </summary>
        public static byte[] GetKeepAliveData()
        {
            byte[] data = new byte[12];
            BitConverter.GetBytes(1u).CopyTo(data, 0);
            BitConverter.GetBytes(5000u).CopyTo(data, 4);
            BitConverter.GetBytes(1000u).CopyTo(data, 8);
            return data;
        }
    }
}
