/*
 * Keeps one TCP connection to a server, reads frames on a background thread and turns each one
 * into a typed event. Connect opens the socket, starts the listener through ListenTCP and sends
 * clientInfo. The listener buffers bytes and cuts frames made of an 8-byte text length header plus
 * a payload. It hands each payload to OtsPacketConverter.ToPacket and passes the packet to
 * ProcessReceive, which raises the matching event. Callers and the listener share isTcpListen,
 * TCPClient and ThreadTCPListen; the synchronized methods and the listener's lock(this) use the
 * same instance lock. When the listener stops it calls Disconnect.
 */
using JalbeBex.Base;
using JalbeBex.Model;
using JalbeBex.Network;
using JalbeBex.Util;
using Solvitix.Syralor.Shared.Model.PacketItem;
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;


namespace Solvitix.Syralor.Shared.Socket
{
    // 多人連接使用
    public class SolvitixTcpClientUtil
    {
        /// <summary>
        /// Set by each Connect from the resolved address and port; no other member here touches it.
        /// </summary>
        private IPEndPoint ServerEndpoint;
        
        /// <summary>
        /// Sent to the hub right after connecting, and replaced by the hub's own
        /// SolvitixClientInfoPacket when that arrives.
        /// </summary>
        public SolvitixClientInfoPacket clientInfo;
        /// <summary>
        /// True from a successful Connect until the listener stops or Disconnect runs. Connect does
        /// nothing while it is true, the receive loop runs only while it is true, and
        /// ProcessReceive drops packets once it is false.
        /// </summary>
        public bool isTcpListen;
        /// <summary>
        /// Set once in the constructor and also passed to the SolvitixClientInfoPacket constructor.
        /// </summary>
        public string ID;

        /// <summary>
        /// Replaced with a fresh instance on every Connect, the old one closed, so a disconnected
        /// client can connect again.
        /// </summary>
        private TcpClient TCPClient = new TcpClient();
        /// <summary>
        /// Replaced by each ListenTCP; at exit the listener compares it with itself to tell whether
        /// it is still the current one.
        /// </summary>
        public Thread ThreadTCPListen;

        /// <summary>
        /// This event and every packet event are raised on the listener thread, inside the receive
        /// loop. A slow handler therefore delays reading, and a handler that throws ends the
        /// connection.
        /// </summary>
        public event EventHandler? OnServerConnect;
        public event EventHandler? OnServerDisconnect;
        /// <summary>
        /// SOLVITIX Client, 更新交易設定
        /// </summary>
        public event EventHandler<RespSolvitixTradeSettingPacket>? OnRespSolvitixTradeSetting;
        public event EventHandler<RespSolvitixTradeRecordPacket>? OnRespSolvitixTradeRecord;
        public event EventHandler<RespSolvitixTradeStatusPacket>? OnRespSolvitixTradeStatusPacket;
        public event EventHandler<NotifyClientHasHubOnlinePacket>? OnNotifyClientHasHubOnline;
        public event EventHandler<ShowTradeRecordPacket>? OnShowTradeRecord;
        public event EventHandler<UpdateEquityPacket>? OnUpdateEquity;
        public event EventHandler<ReqSyncOpenPositionPacket>? OnSyncOpenPosition;
        
        public event EventHandler<SolvitixActionMessagePacket>? OnActionMessage;

        public event EventHandler<ReqCheckUserLoginPacket>? OnReqCheckUserLogin;

        /// <summary>
        /// 策略使用, 接收最新熱門選擇權報價
        /// </summary>
        public event EventHandler<QuoteSocket.Models.QuoteModel.OptionSymbolPrice>? OnOptionSymbolQuote;
        public event EventHandler<QuoteSocket.Models.QuoteModel.OptionSmartQuoteModel>? OnOptionSmartQuote;


        public event EventHandler<NotifyClientDetailOpenStatusPacket>? OnNotifyClientDetailOpenStatus;

        public event EventHandler<SolvitixAllProfitStatistPacket>? OnSolvitixAllProfitStatistPacket;
        
        /// <summary>
        /// Raised on the caller's thread when Connect fails, and on the listener thread for receive
        /// errors other than IOException.
        /// </summary>
        public event EventHandler<ExceptionModel>? OnException;


        /// <summary>
        /// ID comes from StrUtil.GenRandom(4) alone and serves both as the packet's id and as its
        /// UserId.
        /// </summary>
        public SolvitixTcpClientUtil()
        {
            ID = StrUtil.GenRandom(4);
            clientInfo = new SolvitixClientInfoPacket(ID);
            clientInfo.UserId = ID;
        }

        /// <summary>
        /// ID is the user id, a hyphen and StrUtil.GenRandom(4), while clientInfo.UserId keeps the
        /// bare user id; for example, "7" gives an ID starting "7-" and a UserId of "7".
        /// </summary>
        public SolvitixTcpClientUtil(string userId)
        {
            ID = userId + "-" + StrUtil.GenRandom(4);
            clientInfo = new SolvitixClientInfoPacket(ID);
            clientInfo.UserId = userId;
        }
        
        /// <summary>
        /// Synchronized on the instance, so it cannot overlap Disconnect, ListenTCP or the
        /// listener's exit lock. When already listening it returns true at once without looking at
        /// the arguments. Otherwise it connects and returns true, or reports the failure through
        /// OnException and returns false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public Boolean Connect(String serverIp, Int32 serverPort)
        {
            try
            {
                if (!isTcpListen)
                {
                    if (!IPAddress.TryParse(serverIp, out IPAddress ip))
                    {
                        // Text that is not an IP address is resolved as a host name, and only the
                        // first address returned is tried.
                        ip = Dns.Resolve(serverIp).AddressList[0];
                    }
                    this.ServerEndpoint = new IPEndPoint(ip, serverPort);
                    this.TCPClient.Close();
                    this.TCPClient = new TcpClient();

                    this.TCPClient.Client.Connect(this.ServerEndpoint);

                    // Turns on TCP keep-alive using the settings from SocketUtil.GetKeepAliveData.
                    this.TCPClient.Client.IOControl(IOControlCode.KeepAliveValues, SocketUtil.GetKeepAliveData(), null);
                    // Must be set before ListenTCP, which starts the thread only while this flag
                    // is true. The listener is running before clientInfo goes out, so the server's
                    // reply has a reader.
                    this.isTcpListen = true;
                    this.ListenTCP();
                    this.SendTCP(this.clientInfo);
                }
                return this.isTcpListen;
            }
            catch (Exception ex)
            {
                ExceptionModel exception = new ExceptionModel()
                {
                    Action = "Tcp 連線",
                    Message = ex.Message,
                    Ex = ex
                };
                OnException?.Invoke(this, exception);
                return false;
            }
        }

        /**
         * Receive Feedback from server thread.
         */
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        private void ListenTCP()
        {
            // The thread owns its buffers; byteReceive holds bytes that are not yet consumed as
            // whole frames and carries them across reads.
            this.ThreadTCPListen = new Thread(() =>
            {
                Byte[] byteReceive = new Byte[0];
                Byte[] bytesChunk = new byte[1024];
                Byte[] dataLength = new Byte[8];

                Int32 packetLength = 0;
                Int32 receiveLength = 0;

                while (this.isTcpListen)
                {

                    try
                    {
                        // Blocks until up to 1024 bytes arrive; a return of 0 means the server
                        // closed the connection.
                        receiveLength = this.TCPClient.GetStream().Read(bytesChunk, 0, bytesChunk.Length);

                        if (receiveLength > 0)
                        {
                            byteReceive = SocketUtil.MargeByte(byteReceive, bytesChunk, receiveLength);
                            // Because byteReceive already includes this read, the test is true
                            // exactly when fewer than 8 bytes are buffered, that is, while the
                            // length header is still incomplete.
                            if ((byteReceive.Length < 8) && (receiveLength < 8)) continue;
                            dataLength = SocketUtil.GetByteData(byteReceive, 0, 8);
                            // The header is the payload length as text; for example, the bytes
                            // "00000123" give 123. Text that is not a number throws
                            // FormatException, which ends the loop through the catch below.
                            packetLength = Int32.Parse(Encoding.UTF8.GetString(dataLength));
                            // Loops so that a read carrying several whole frames dispatches all of
                            // them before reading again.
                            while (packetLength > 0)
                            {
                                // A payload that is not fully buffered waits for more bytes; for
                                // example, a header of 123 with only 100 bytes after it breaks
                                // here.
                                if (packetLength > (byteReceive.Length - 8)) break;
                                PacketBase packetItem = OtsPacketConverter.ToPacket(SocketUtil.GetByteData(byteReceive, 8, packetLength));
                                ProcessReceive(packetItem);
                                // Drops the header and payload just handled: with 151 bytes
                                // buffered and a 123-byte payload, the remaining 20 bytes become
                                // the new buffer.
                                byteReceive = SocketUtil.GetByteData(byteReceive, (8 + packetLength), (byteReceive.Length - packetLength - 8));
                                // Fewer than 8 bytes left means the next header is incomplete, so
                                // reading resumes.
                                if (byteReceive.Length < 8) break;
                                dataLength = SocketUtil.GetByteData(byteReceive, 0, 8);
                                packetLength = Int32.Parse(Encoding.UTF8.GetString(dataLength));
                            }
                        }
                        else
                        {
                            // A zero-byte read is an orderly close by the server, so listening
                            // stops without an error event.
                            this.isTcpListen = false;
                            break;
                        }
                    }
                    catch (Exception ex)
                    {
                        // An IOException ends the loop silently. Any other error, including
                        // conversion failures from ToPacket and exceptions thrown by event
                        // handlers, is reported first. Either way the loop ends.
                        if (!(ex is System.IO.IOException))
                        {
                            ExceptionModel exception = new ExceptionModel()
                            {
                                Action = "Tcp 接收錯誤",
                                Message = ex.Message,
                                Ex = ex
                            };
                            OnException?.Invoke(this, exception);
                        }
                        break;
                    }
                    
                }
                // However the loop ends, Disconnect runs, so OnServerDisconnect always fires once
                // the listener stops; a listener that a later Connect has replaced leaves the new
                // connection alone.
                lock (this) { if (this.ThreadTCPListen == Thread.CurrentThread) this.Disconnect(); }
            });
            // A background thread does not keep the process alive once its foreground threads
            // finish.
            this.ThreadTCPListen.IsBackground = true;
            if (this.isTcpListen) this.ThreadTCPListen.Start();
        }

        /// <summary>
        /// Clears isTcpListen first, so the receive loop stops at its next check and ProcessReceive
        /// ignores later packets. It then shuts the socket down in both directions if it is
        /// connected, and raises OnServerDisconnect on every call, connected or not.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void Disconnect()
        {
            this.isTcpListen = false;
            if (this.TCPClient.Connected)
            {
                this.TCPClient.Client.Shutdown(SocketShutdown.Both);
                // Passing true leaves the socket reusable, although Connect builds a new TcpClient
                // in any case.
                this.TCPClient.Client.Disconnect(true);
            }
            OnServerDisconnect?.Invoke(this, new EventArgs());
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="item"></param>
        private void ProcessReceive(PacketBase? item)
        {
            // A null packet, such as one deserialized from the JSON text "null", is dropped, as is
            // any packet arriving after isTcpListen has been cleared.
            if (item == null) return;
            if (!isTcpListen) return;

            // Each branch compares the exact runtime type, so a subclass of a listed packet raises
            // nothing. Types ToPacket can build that have no branch here, such as
            // ReqSolvitixTradeSettingPacket, ClientLogPacket or UploadTradeRecordPacket, are
            // dropped without an event.
            if (item.GetType() == typeof(SolvitixClientInfoPacket))
            {
                clientInfo = (SolvitixClientInfoPacket)item;
                // OnServerConnect fires here, when this packet arrives from the server, not when
                // the socket itself connects.
                OnServerConnect?.Invoke(this, new EventArgs());
            }
            else if (item.GetType() == typeof(RespSolvitixTradeSettingPacket))
            {
                OnRespSolvitixTradeSetting?.Invoke(this, (RespSolvitixTradeSettingPacket)item);
            }
            else if (item.GetType() == typeof(RespSolvitixTradeRecordPacket))
            {
                OnRespSolvitixTradeRecord?.Invoke(this, (RespSolvitixTradeRecordPacket)item);
            }
            else if (item.GetType() == typeof(RespSolvitixTradeStatusPacket))
            {
                OnRespSolvitixTradeStatusPacket?.Invoke(this, (RespSolvitixTradeStatusPacket)item);
            }
            else if (item.GetType() == typeof(NotifyClientHasHubOnlinePacket))
            {
                OnNotifyClientHasHubOnline?.Invoke(this, (NotifyClientHasHubOnlinePacket)item);
            }
            else if (item.GetType() == typeof(ShowTradeRecordPacket))
            {
                OnShowTradeRecord?.Invoke(this, (ShowTradeRecordPacket)item);
            }
            else if (item.GetType() == typeof(UpdateEquityPacket))
            {
                OnUpdateEquity?.Invoke(this, (UpdateEquityPacket)item);
            }
            else if (item.GetType()== typeof(ReqSyncOpenPositionPacket))
            {
                OnSyncOpenPosition?.Invoke(this, (ReqSyncOpenPositionPacket)item);
            }
            else if (item.GetType() == typeof(SolvitixActionMessagePacket))
            {
                OnActionMessage?.Invoke(this, (SolvitixActionMessagePacket)item);
            }
            else if (item.GetType() == typeof(ReqCheckUserLoginPacket))
            {
                OnReqCheckUserLogin?.Invoke(this, (ReqCheckUserLoginPacket)item);
            }
            else if (item.GetType() == typeof(QuoteSocket.Models.QuoteModel.OptionSmartQuoteModel))
            {
                OnOptionSmartQuote?.Invoke(this, (QuoteSocket.Models.QuoteModel.OptionSmartQuoteModel)item);
            }
            else if (item.GetType() == typeof(QuoteSocket.Models.QuoteModel.OptionSymbolPrice))
            {
                OnOptionSymbolQuote?.Invoke(this, (QuoteSocket.Models.QuoteModel.OptionSymbolPrice)item);
            }
            else if (item.GetType() == typeof(NotifyClientDetailOpenStatusPacket))
            {
                OnNotifyClientDetailOpenStatus?.Invoke(this, (NotifyClientDetailOpenStatusPacket)item);
            }
            else if (item.GetType() == typeof(SolvitixAllProfitStatistPacket))
            {
                OnSolvitixAllProfitStatistPacket?.Invoke(this, (SolvitixAllProfitStatistPacket)item);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="Item"></param>
        public void SendTCP(PacketBase Item) {
            // Sends nothing and raises nothing while the client is not connected, so a send before
            // Connect or after Disconnect is dropped silently. Framing and writing are left to
            // SocketUtil.SendTCP, and this method takes no lock.
            if (this.TCPClient.Connected)
            {
                SocketUtil.SendTCP(Item, this.TCPClient);
            }
        }
    }

    /// <summary>
    /// Maps the type name at the front of a received payload to the packet class that
    /// Newtonsoft.Json deserializes the rest into.
    /// </summary>
    public static class OtsPacketConverter
    {
        /// <summary>
        /// The payload must have the form "TypeName|json". The text is split at the first '|' only,
        /// and a payload without '|' throws outside the try block.
        /// </summary>
        public static PacketBase ToPacket(byte[] bytes)
        {
            string jsonReceive = Encoding.UTF8.GetString(bytes);
            // For "UpdateEquityPacket|{...}" this gives "UpdateEquityPacket", and the next line
            // gives the text after the first '|'.
            string packetType = jsonReceive.Split('|')[0];
            string json = jsonReceive.Split(new[] { '|' }, 2)[1];
            try
            {
                // Names are matched exactly and case-sensitively; OptionSmartQuoteModel and
                // OptionSymbolPrice use the short class name, not the QuoteSocket namespace path.
                switch (packetType)
                {
                    case "SolvitixClientInfoPacket":
                        return Newtonsoft.Json.JsonConvert.DeserializeObject<SolvitixClientInfoPacket>(json);
                    case "ReqSolvitixTradeSettingPacket":
                        return Newtonsoft.Json.JsonConvert.DeserializeObject<ReqSolvitixTradeSettingPacket>(json);
                    case "RespSolvitixTradeSettingPacket":
                        return Newtonsoft.Json.JsonConvert.DeserializeObject<RespSolvitixTradeSettingPacket>(json);
                    case "ReqSolvitixTradeRecordPacket":
                        return Newtonsoft.Json.JsonConvert.DeserializeObject<ReqSolvitixTradeRecordPacket>(json);
                    case "RespSolvitixTradeRecordPacket":
                        return Newtonsoft.Json.JsonConvert.DeserializeObject<RespSolvitixTradeRecordPacket>(json);
                    case "ReqSolvitixTradeStatusPacket":
                        return Newtonsoft.Json.JsonConvert.DeserializeObject<ReqSolvitixTradeStatusPacket>(json);
                    case "RespSolvitixTradeStatusPacket":
                        return Newtonsoft.Json.JsonConvert.DeserializeObject<RespSolvitixTradeStatusPacket>(json);
                    case "ReqHubClientDisconnectPacket":
                        return Newtonsoft.Json.JsonConvert.DeserializeObject<ReqHubClientDisconnectPacket>(json);
                    case "UploadTradeRecordPacket":
                        return Newtonsoft.Json.JsonConvert.DeserializeObject<UploadTradeRecordPacket>(json);
                    case "NotifyClientUpdateTradeSettingPacket":
                        return Newtonsoft.Json.JsonConvert.DeserializeObject<NotifyClientUpdateTradeSettingPacket>(json);
                    case "ClientLogPacket":
                        return Newtonsoft.Json.JsonConvert.DeserializeObject<ClientLogPacket>(json);
                    case "NotifyClientHasHubOnlinePacket":
                        return Newtonsoft.Json.JsonConvert.DeserializeObject<NotifyClientHasHubOnlinePacket>(json);
                    case "ShowTradeRecordPacket":
                        return Newtonsoft.Json.JsonConvert.DeserializeObject<ShowTradeRecordPacket>(json);
                    case "UpdateEquityPacket":
                        return Newtonsoft.Json.JsonConvert.DeserializeObject<UpdateEquityPacket>(json);
                    case "ReqSyncOpenPositionPacket":
                        return Newtonsoft.Json.JsonConvert.DeserializeObject<ReqSyncOpenPositionPacket>(json);
                    case "ReqCheckUserLoginPacket":
                        return Newtonsoft.Json.JsonConvert.DeserializeObject<ReqCheckUserLoginPacket>(json);
                    case "SolvitixActionMessagePacket":
                        return Newtonsoft.Json.JsonConvert.DeserializeObject<SolvitixActionMessagePacket>(json);
                    case "OptionSmartQuoteModel":
                        return Newtonsoft.Json.JsonConvert.DeserializeObject<QuoteSocket.Models.QuoteModel.OptionSmartQuoteModel>(json);
                    case "OptionSymbolPrice":
                        return Newtonsoft.Json.JsonConvert.DeserializeObject<QuoteSocket.Models.QuoteModel.OptionSymbolPrice>(json);
                    case "NotifyClientDetailOpenStatusPacket":
                        return Newtonsoft.Json.JsonConvert.DeserializeObject<NotifyClientDetailOpenStatusPacket>(json);
                    case "SolvitixAllProfitStatistPacket":
                        return Newtonsoft.Json.JsonConvert.DeserializeObject<SolvitixAllProfitStatistPacket>(json);
                    default:
                        // An unknown name throws here, and the catch below rewraps the exception.
                        throw (new Exception("Not Support Type, \ntype:" + packetType));
                }
            }
            catch(Exception ex)
            {
                // Every failure inside the switch, including JSON errors and unknown types, leaves
                // as a plain Exception. Its message holds the inner message and the whole received
                // text, and the original exception is not attached.
                throw (new Exception("Convert Error: " + ex.Message + "\nSource:" + jsonReceive));
            }
        }
    }
}
