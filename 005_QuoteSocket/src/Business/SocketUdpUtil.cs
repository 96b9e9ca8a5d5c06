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

    public void StartUdpListen(int port)
    {
        if (udpListener == null)
        {
            udpListener = new UdpClient(port);
            var t = new Thread(UdpListen);
            t.IsBackground = true;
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
        var result = new byte[0];
        var getData = new byte[8];
        var lenth = 0;
        var dataEnd = 0;
        while (isUdpListen)
            try
            {
                var endPoint = new IPEndPoint(IPAddress.Any, 0);
                var dataReceive = udpListener.Receive(ref endPoint);
                dataEnd = dataReceive.Length;
                if (dataEnd > 0)
                {
                    result = SocketUtil.MargeByte(result, dataReceive, dataEnd);
                    if (result.Length < 8)
                        if (dataEnd < 8)
                            continue;
                    getData = SocketUtil.GetByteData(result, 0, 8);
                    lenth = int.Parse(Encoding.UTF8.GetString(getData));
                    while (lenth > 0)
                    {
                        if (lenth > result.Length - 8) break;
                        var rp = QuotePacketConverter.ToPacket(SocketUtil.GetByteData(result, 8, lenth));
                        if (rp != null)
                        {
                            var udpInfo = new UdpReceivePacketEndPointModel();
                            udpInfo.packet = rp;
                            // The sender of the datagram that completed the frame is reported with
                            // the packet.
                            udpInfo.endPoint = endPoint;
                            if (OnProcessReceive != null)
                                OnProcessReceive.Invoke(this, udpInfo);
                        }

                        result = SocketUtil.GetByteData(result, 8 + lenth, result.Length - lenth - 8);
                        if (result.Length < 8) break;
                        getData = SocketUtil.GetByteData(result, 0, 8);
                        lenth = int.Parse(Encoding.UTF8.GetString(getData));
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
                result = new byte[0];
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
        // Sending the client info announces this client to the UDP server; a TCP socket id set
        // earlier via SetTcpSocketId travels with it.
        SendData(clientInfo, endPoint);
    }

    public void SetTcpSocketId(string tcpSocketId)
    {
        clientInfo.TcpSocketId = tcpSocketId;
    }

    public void SendData(PacketBase packet, IPEndPoint endPoint)
    {
        var send = SocketUtil.ToByteArray(packet);
        // Throws if called before StartUdpListen or after Close, since the listener is then null.
        udpListener.Send(send, send.Length, endPoint);
    }

    public void Close()
    {
        if (udpListener != null)
        {
            // Closing the socket unblocks the pending Receive with an exception, which the listen
            // loop reports.
            udpListener.Close();
            udpListener = null;
        }

        isUdpListen = false;
    }
}
