/*
 * Receives and sends framed packets over one UDP socket. StartUdpListen binds the port and runs
 * UdpListen on a background thread. UdpListen joins datagrams into one buffer, cuts out frames
 * that use the same 8-byte decimal length header, and raises OnProcessReceive with each packet and
 * its sender. ConnectUdpServer announces this client by sending clientInfo, which SetTcpSocketId
 * can first tag with a TCP socket id. Close releases the socket and clears isUdpListen.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using JalbeBex.Base;
using JalbeBex.Model;
using JalbeBex.Network;
using JalbeBex.Util;
using QuoteSocket.Models;
using QuoteSocket.PacketItem;

namespace QuoteSocket.Business;

public class SocketUdpUtil
{
	private QuoteSocket.PacketItem.UdpClientInfo clientInfo;
	private UdpClient udpListener;
	public bool isUdpListen;
	public string SocketId;

	public SocketUdpUtil(string userId)
    {
        SocketId = userId + "-" + StrUtil.GenRandom(4);
        clientInfo = new UdpClientInfo(SocketId);
    }

    public event EventHandler<string> OnShowMessage;
    public event EventHandler<ActionMessagePacket> OnActionMessage;
    public event EventHandler<UdpReceivePacketEndPointModel> OnProcessReceive;
    public event EventHandler<ExceptionModel> OnException;

    /// <summary>
    /// Only the first call creates the socket. Later calls do nothing until Close sets udpListener
    /// back to null.
    /// </summary>
    public void StartUdpListen(int port)
    {
        if (udpListener == null)
        {
            udpListener = new UdpClient(port);
            var t = new Thread(UdpListen);
            t.IsBackground = true;
            // Set before Start so that the loop in UdpListen runs.
            isUdpListen = true;
            t.Start();
        }
    }

    private void UdpListen()
    {
        if (udpListener == null) return;
        var message = new ActionMessagePacket();
        message.Action = "UdpListen";
        message.Message = "Start";
        if (OnActionMessage != null) OnActionMessage.Invoke(this, message);
        var buffer = new byte[0];
        var lengthHeader = new byte[8];
        var packetLength = 0;
        var receiveLength = 0;
        while (isUdpListen)
            try
            {
                var endPoint = new IPEndPoint(IPAddress.Any, 0);
                // Blocks for the next datagram and fills endPoint with its sender.
                var dataReceive = udpListener.Receive(ref endPoint);
                receiveLength = dataReceive.Length;
                if (receiveLength > 0)
                {
                    // A single buffer collects the bytes of every datagram, so a frame can span
                    // several datagrams.
                    buffer = SocketUtil.MargeByte(buffer, dataReceive, receiveLength);
                    if (buffer.Length < 8)
                        if (receiveLength < 8)
                            continue;
                    lengthHeader = SocketUtil.GetByteData(buffer, 0, 8);
                    packetLength = int.Parse(Encoding.UTF8.GetString(lengthHeader));
                    while (packetLength > 0)
                    {
                        // A partial frame waits in the buffer for the next datagram.
                        if (packetLength > buffer.Length - 8) break;
                        var packet = QuotePacketConverter.ToPacket(SocketUtil.GetByteData(buffer, 8, packetLength));
                        // Packets that fail to convert raise no event, but their bytes are still
                        // removed from the buffer.
                        if (packet != null)
                        {
                            var udpInfo = new UdpReceivePacketEndPointModel();
                            udpInfo.packet = packet;
                            udpInfo.endPoint = endPoint;
                            if (OnProcessReceive != null)
                                OnProcessReceive.Invoke(this, udpInfo);
                        }

                        buffer = SocketUtil.GetByteData(buffer, 8 + packetLength, buffer.Length - packetLength - 8);
                        if (buffer.Length < 8) break;
                        lengthHeader = SocketUtil.GetByteData(buffer, 0, 8);
                        packetLength = int.Parse(Encoding.UTF8.GetString(lengthHeader));
                    }
                }
                else
                {
                    break;
                }
            }
            catch (Exception ex)
            {
                // The bytes that failed are dropped, so the next datagram starts a fresh frame.
                buffer = new byte[0];
                if (OnException != null)
                    OnException.Invoke(this, new ExceptionModel
                    {
                        Action = "UdpListen",
                        Ex = ex
                    });
            }
    }

    public void ConnectUdpServer(IPEndPoint endPoint)
    {
        var message = new ActionMessagePacket();
        message.Action = "ConnectUdpServer";
        message.Message = "Start";
        if (OnActionMessage != null) OnActionMessage.Invoke(this, message);
        SendData(clientInfo, endPoint);
    }

    /// <summary>
    /// Must be called before ConnectUdpServer for the id to be included in the announcement.
    /// </summary>
    public void SetTcpSocketId(string tcpSocketId)
    {
        clientInfo.TcpSocketId = tcpSocketId;
    }

    /// <summary>
    /// Requires StartUdpListen first, because it sends through the listening socket.
    /// </summary>
    public void SendData(PacketBase packet, IPEndPoint endPoint)
    {
        var send = SocketUtil.ToByteArray(packet);
        udpListener.Send(send, send.Length, endPoint);
    }

    /// <summary>
    /// After Close, StartUdpListen can create a new socket.
    /// </summary>
    public void Close()
    {
        if (udpListener != null)
        {
            udpListener.Close();
            udpListener = null;
        }

        isUdpListen = false;
    }
}
