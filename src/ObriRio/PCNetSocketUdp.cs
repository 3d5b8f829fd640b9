/*
 * Thin wrapper over one IPv4 UDP socket that is bound once, allowed to broadcast, and then used to
 * send and receive datagrams, with exceptions turned into false or 0 results.
 */
using System;
using System.Net.Sockets;

namespace ObriRio
{
    class PCNetSocketUdp
    {
        /// <summary>
        /// Created with the object and never recreated, so after Close every Receive returns 0 and
        /// every Send returns false.
        /// </summary>
        private System.Net.Sockets.Socket m_NetSocketUdp = new System.Net.Sockets.Socket(System.Net.Sockets.AddressFamily.InterNetwork, System.Net.Sockets.SocketType.Dgram, System.Net.Sockets.ProtocolType.Udp);

        public PCNetSocketUdp()
        {
        }

        /// <summary>
        /// The endpoint is built outside the try, so an out-of-range address or port throws to the
        /// caller. A bind failure, such as a port in use or a second Initialize, returns false.
        /// </summary>
        public bool Initialize(long IpAddress, int Port)
        {
            System.Net.IPEndPoint localenpoint = new System.Net.IPEndPoint(IpAddress, Port);
            try
            {
                m_NetSocketUdp.Bind(localenpoint);
                m_NetSocketUdp.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, true);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Blocks until a datagram arrives, then fills Packet and Server and returns the datagram's
        /// length. Any error, including a closed socket or a datagram larger than Packet, returns
        /// 0, the same value as an empty datagram.
        /// </summary>
        public int Receive(ref byte[] Packet, ref System.Net.EndPoint Server)
        {
            int len;
            try
            {
                len = m_NetSocketUdp.ReceiveFrom(Packet, ref (Server));
            }

            catch
            {
                len = 0;
            }

            return len;
        }

        public bool Send(long IpAddressBroadcast, int Port, ref byte[] Packet)
        {
            try
            {
                System.Net.IPEndPoint remoteenpoint = new System.Net.IPEndPoint(IpAddressBroadcast, Port);
                m_NetSocketUdp.SendTo(Packet, remoteenpoint);
            }
            catch 
            {
                return false;
            }

            return true;
        }

        public void Close()
        {
            m_NetSocketUdp.Close();
        }
    }
}
