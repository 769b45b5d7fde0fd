using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace FireDetector
{
    /// <summary>
    /// G/W 하나와의 TCP 연결: packet 송신과 수신 thread
    /// </summary>
    class GateWay
    {
        private int gwID;
        private TcpClient client;
        private NetworkStream stream;

        /// <summary>
        /// 수신 thread가 끝나면 false
        /// </summary>
        public volatile bool Connected = true;

        /// <summary>
        /// address(host:port)의 G/W에 연결하고 수신 thread를 시작한다. 연결하지 못하면 SocketException
        /// </summary>
        public GateWay(int id, string address)
        {
            this.gwID = id;
            int colon = address.LastIndexOf(':');
            client = new TcpClient(address.Substring(0, colon), int.Parse(address.Substring(colon + 1)));
            stream = client.GetStream();
            new Thread(Receive) { IsBackground = true }.Start();
        }

        /// <summary>
        /// FireDetector fdID에 command packet을 보낸다
        /// </summary>
        public void Send(int fdID, byte command, params byte[] data)
        {
            byte[] packet = new byte[7 + data.Length];
            packet[0] = Constants.STARTCODE_FIRST;
            packet[1] = Constants.STARTCODE_SECOND;
            packet[2] = (byte)gwID;
            packet[3] = (byte)fdID;
            packet[4] = command;
            packet[5] = (byte)data.Length;
            data.CopyTo(packet, 6);
            packet[packet.Length - 1] = Constants.ENDCODE;
            stream.Write(packet, 0, packet.Length);
        }

        /// <summary>
        /// 수신한 byte를 start code, N, end code로 packet 단위로 나누고 RECEIVE_DATA를 fData에 설정한다
        /// </summary>
        private void Receive()
        {
            List<byte> buffer = new List<byte>();
            byte[] read = new byte[1024];
            int count;
            try
            {
                while ((count = stream.Read(read, 0, read.Length)) > 0)
                {
                    buffer.AddRange(new ArraySegment<byte>(read, 0, count));
                    int i = 0;
                    while (true)
                    {
                        while (i + 1 < buffer.Count && !(buffer[i] == Constants.STARTCODE_FIRST && buffer[i + 1] == Constants.STARTCODE_SECOND))
                            i++;
                        if (i + 6 > buffer.Count || i + 6 + buffer[i + 5] >= buffer.Count)
                            break;
                        int end = i + 6 + buffer[i + 5];
                        if (buffer[end] != Constants.ENDCODE)
                        {
                            i++;
                            continue;
                        }
                        byte[] packet = buffer.GetRange(i, end + 1 - i).ToArray();
                        if (packet[4] == Constants.COMMAND_RECEIVE_DATA && packet[5] == 17)
                        {
                            Constants.mtx[packet[2], packet[3]].WaitOne();
                            Constants.fData[packet[2], packet[3]].setFireDetectorData(packet);
                            Constants.mtx[packet[2], packet[3]].ReleaseMutex();
                        }
                        i = end + 1;
                    }
                    buffer.RemoveRange(0, i);
                }
            }
            catch (IOException)
            {
            }
            Connected = false;
        }
    }
}
