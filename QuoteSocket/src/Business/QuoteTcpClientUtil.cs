/*
 * Keeps one TCP connection to a quote server and turns its byte stream into typed events. Connect
 * resolves the address, opens a keep-alive socket, starts a background listener thread and sends
 * clientInfo. The listener cuts incoming bytes into length-prefixed frames, converts each frame to
 * a packet and passes it to ProcessReceive, which raises the event for that packet's exact type.
 * isTcpListen is the shared switch: Connect sets it, while a closed stream or Disconnect clears it
 * and so ends the listener loop. Connect, ListenTCP and Disconnect all lock on this instance, the
 * same monitor the listener takes before it tears down.
 */
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using JalbeBex.Base;
using JalbeBex.Model;
using JalbeBex.Network;
using JalbeBex.Util;
using QuoteSocket.PacketItem;

namespace QuoteSocket.Business;

/// <summary>
///     自訂Socket Tcp Client
/// </summary>
public class QuoteTcpClientUtil
{
	private IPEndPoint ServerEndpoint;
	/// <summary>
	/// Starts as the packet sent on connect, and is replaced by the server's QuoteClientInfo reply
	/// when that arrives.
	/// </summary>
	public QuoteClientInfo clientInfo;
	/// <summary>
	/// True while a connection is active. The listener loop runs only while it stays true, and
	/// Connect does nothing while it is set.
	/// </summary>
	public bool isTcpListen;
	public string SocketId;
	private TcpClient TCPClient = new();
	public Thread ThreadTCPListen;

	public QuoteTcpClientUtil(string userId)
    {
        // Identifies this client as the user id, a dash and four characters from
        // StrUtil.GenRandom.
        SocketId = userId + "-" + StrUtil.GenRandom(4);
        clientInfo = new QuoteClientInfo(SocketId);
        clientInfo.UserId = userId;
    }

    public event EventHandler OnServerConnect;
    public event EventHandler OnServerDisconnect;
    public event EventHandler<QuotePacket> OnQuoteUpdate;
    public event EventHandler<TickPacket> OnTickUpdate;
    public event EventHandler<Best5Packet> OnBest5Update;
    public event EventHandler<RespOptionSymbolPacket> OnRespOptionSymbol;
    public event EventHandler<ActionMessagePacket> OnMessageReply;
    public event EventHandler<RespKlinePacket> OnKlineResp;
    public event EventHandler<ExceptionModel> OnException;

    /// <summary>
    /// Synchronized locks on this instance, the same monitor the listener's lock(this) uses, so
    /// connecting and tearing down never interleave.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public bool Connect(string serverIp, int serverPort)
    {
        try
        {
            // A client that is already listening is not reconnected; the call just returns true.
            if (isTcpListen == false)
            {
                if (!IPAddress.TryParse(serverIp, out var ipAddress))
                    foreach (var ai in Dns.Resolve(serverIp).AddressList)
                        if (ai.ToString().Length < 16)
                        {
                            ipAddress = ai;
                            break;
                        }

                ServerEndpoint = new IPEndPoint(ipAddress, serverPort);
                // Any previous TcpClient is closed, and a fresh one is created for this
                // connection.
                TCPClient.Close();
                TCPClient = new TcpClient();
                TCPClient.Client.Connect(ServerEndpoint);
                TCPClient.Client.IOControl(IOControlCode.KeepAliveValues, SocketUtil.GetKeepAliveData(), null);
                // The flag must be set before ListenTCP, which starts its thread only when the
                // flag is true.
                isTcpListen = true;
                ListenTCP();
                // Sending clientInfo announces this client, and the server's QuoteClientInfo reply
                // then raises OnServerConnect through ProcessReceive.
                SendTCP(clientInfo);
            }

            return isTcpListen;
        }
        catch (Exception ex)
        {
            if (OnException != null)
                OnException.Invoke(this, new ExceptionModel
                {
                    Action = "Tcp 連線",
                    Message = ex.Message,
                    Ex = ex
                });
            // Failures are reported through OnException instead of being thrown.
            return false;
        }
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    private void ListenTCP()
    {
        ThreadTCPListen = new Thread(() =>
        {
            var buffer = new byte[0];
            var binaryData = new byte[1024];
            var lengthHeader = new byte[8];
            var packetLength = 0;
            var receiveLength = 0;
            while (isTcpListen)
                try
                {
                    // Blocks until up to 1024 bytes arrive. A result of zero means the server
                    // closed the stream.
                    receiveLength = TCPClient.GetStream().Read(binaryData, 0, binaryData.Length);
                    if (receiveLength > 0)
                    {
                        // Bytes build up across reads, so a frame split over several reads is
                        // completed later.
                        buffer = SocketUtil.MargeByte(buffer, binaryData, receiveLength);
                        if (buffer.Length < 8)
                        {
                            if (receiveLength < 8) continue;
                        }

                        lengthHeader = SocketUtil.GetByteData(buffer, 0, 8);
                        // Each frame starts with the payload length as 8 bytes of UTF-8 decimal
                        // text; for example "00000012" means 12 payload bytes follow.
                        packetLength = int.Parse(Encoding.UTF8.GetString(lengthHeader));
                        while (packetLength > 0)
                        {
                            // An incomplete frame stays in the buffer until more bytes arrive.
                            if (packetLength > buffer.Length - 8) break;
                            var packet = QuotePacketConverter.ToPacket(SocketUtil.GetByteData(buffer, 8, packetLength));
                            ProcessReceive(packet);
                            // Drops the frame just handled, 8 header bytes plus packetLength
                            // payload bytes; for example 30 buffered bytes with packetLength 12
                            // leave 10.
                            buffer = SocketUtil.GetByteData(buffer, 8 + packetLength, buffer.Length - packetLength - 8);
                            if (buffer.Length < 8) break;
                            lengthHeader = SocketUtil.GetByteData(buffer, 0, 8);
                            packetLength = int.Parse(Encoding.UTF8.GetString(lengthHeader));
                        }
                    }
                    else
                    {
                        isTcpListen = false;
                        break;
                    }
                }
                catch (Exception ex)
                {
                    // IOExceptions end the loop without being reported. Other exceptions go to
                    // OnException first.
                    if (!(ex is IOException))
                        if (OnException != null)
                            OnException.Invoke(this, new ExceptionModel
                            {
                                Action = "Tcp 接收錯誤",
                                Message = ex.Message,
                                Ex = ex
                            });
                    break;
                }

            // Reached both on a normal close and after an error, so OnServerDisconnect fires once
            // the loop ends; a listener that a later Connect has replaced leaves the new connection
            // alone.
            lock (this)
            {
                if (ThreadTCPListen == Thread.CurrentThread) Disconnect();
            }
        });
        ThreadTCPListen.IsBackground = true;
        if (isTcpListen) ThreadTCPListen.Start();
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void Disconnect()
    {
        // Clearing the flag first stops the listener loop and makes ProcessReceive drop any
        // further packets.
        isTcpListen = false;
        // Shutdown and Disconnect run only while the socket is still connected; Disconnect(true)
        // lets the socket be reused.
        if (TCPClient.Connected) TCPClient.Client.Shutdown(SocketShutdown.Both);
        if (TCPClient.Connected) TCPClient.Client.Disconnect(true);
        if (OnServerDisconnect != null) OnServerDisconnect.Invoke(this, new EventArgs());
    }

    private void ProcessReceive(PacketBase Item)
    {
        if (Item == null)
            return;

        if (isTcpListen == false)
            return;
        // Dispatch compares exact runtime types, so subclasses and unknown packet types raise no
        // event.
        if (Item.GetType() == typeof(QuoteClientInfo))
        {
            clientInfo = (QuoteClientInfo)Item;
            if (OnServerConnect != null)
                OnServerConnect.Invoke(this, new EventArgs());
        }
        else if (Item.GetType() == typeof(QuotePacket))
        {
            var data = (QuotePacket)Item;
            if (OnQuoteUpdate != null)
                OnQuoteUpdate.Invoke(this, data);
        }
        else if (Item.GetType() == typeof(TickPacket))
        {
            var data = (TickPacket)Item;
            if (OnTickUpdate != null)
                OnTickUpdate.Invoke(this, data);
        }
        else if (Item.GetType() == typeof(RespOptionSymbolPacket))
        {
            var data = (RespOptionSymbolPacket)Item;
            if (OnRespOptionSymbol != null)
                OnRespOptionSymbol.Invoke(this, data);
        }
        else if (Item.GetType() == typeof(Best5Packet))
        {
            var data = (Best5Packet)Item;
            if (OnBest5Update != null)
                OnBest5Update.Invoke(this, data);
        }
        else if (Item.GetType() == typeof(ActionMessagePacket))
        {
            var data = (ActionMessagePacket)Item;
            if (OnMessageReply != null)
                OnMessageReply.Invoke(this, data);
        }
        else if (Item.GetType() == typeof(RespKlinePacket))
        {
            var data = (RespKlinePacket)Item;
            if (OnKlineResp != null)
                OnKlineResp.Invoke(this, data);
        }
    }

    /// <summary>
    /// Packets are dropped without notice when the client is not connected.
    /// </summary>
    public void SendTCP(PacketBase Item)
    {
        if (TCPClient.Connected)
            SocketUtil.SendTCP(Item, TCPClient);
    }
}
