/*
 * Turns a received byte payload into a typed packet. It reads the leading name, then deserializes
 * the rest as JSON into the packet class that matches that name, through a switch whose cases
 * cover eleven names.
 */
namespace QuoteSocket.Business
{
    public static class QuotePacketConverter
    {
        public static JalbeBex.Base.PacketBase ToPacket(byte[] bytes)
        {
            // The payload is expected as UTF-8 text in the form "Name|Json", split at the first
            // "|" only.
            string JsonString = System.Text.Encoding.UTF8.GetString(bytes);
            string PacketName = JsonString.Split('|')[0];
            // A payload with no "|" fails on this index, before the try block, so that exception
            // is not rewrapped with the packet name.
            string PacketData = JsonString.Split(new[] { '|' }, 2)[1];

            try
            {
                // Each packet class is chosen by an exact, case-sensitive match on the name; JSON
                // that does not fit the chosen class surfaces as a deserialization exception.
                switch (PacketName)
                {
                    case "QuoteClientInfo": return Newtonsoft.Json.JsonConvert.DeserializeObject<QuoteSocket.PacketItem.QuoteClientInfo>(PacketData);
                    case "RequestQuotePacket": return Newtonsoft.Json.JsonConvert.DeserializeObject<QuoteSocket.PacketItem.RequestQuotePacket>(PacketData);
                    case "QuotePacket": return Newtonsoft.Json.JsonConvert.DeserializeObject<QuoteSocket.PacketItem.QuotePacket>(PacketData);
                    case "ReqOptionSymbolPacket": return Newtonsoft.Json.JsonConvert.DeserializeObject<QuoteSocket.PacketItem.ReqOptionSymbolPacket>(PacketData);
                    case "TickPacket": return Newtonsoft.Json.JsonConvert.DeserializeObject<QuoteSocket.PacketItem.TickPacket>(PacketData);
                    case "RespOptionSymbolPacket": return Newtonsoft.Json.JsonConvert.DeserializeObject<QuoteSocket.PacketItem.RespOptionSymbolPacket>(PacketData);
                    case "Best5Packet": return Newtonsoft.Json.JsonConvert.DeserializeObject<QuoteSocket.PacketItem.Best5Packet>(PacketData);
                    case "ActionMessagePacket": return Newtonsoft.Json.JsonConvert.DeserializeObject<QuoteSocket.PacketItem.ActionMessagePacket>(PacketData);
                    case "ReqKlinePacket": return Newtonsoft.Json.JsonConvert.DeserializeObject<QuoteSocket.PacketItem.ReqKlinePacket>(PacketData);
                    case "RespKlinePacket": return Newtonsoft.Json.JsonConvert.DeserializeObject<QuoteSocket.PacketItem.RespKlinePacket>(PacketData);
                    case "UdpClientInfo": return Newtonsoft.Json.JsonConvert.DeserializeObject<QuoteSocket.PacketItem.UdpClientInfo>(PacketData);
                    default:
                        // An unknown name is also caught below, so the caller sees it prefixed
                        // with "Convert Error".
                        throw new System.Exception($"Not Support Type, \ntype:{PacketName}");
                }
            }
            catch (System.Exception ex)
            {
                // Only the message text is kept in the rethrown exception; the original exception
                // object and its stack trace are not attached.
                throw new System.Exception($"Convert Error: {ex.Message}\ntype:{PacketName}");
            }
        }
    }
}
