// Stand-in for a gateway device: `GateWay.exe PORT` listens on 127.0.0.1:PORT and answers each
// COMMAND_REQUEST_DATA with a COMMAND_RECEIVE_DATA packet from its own state of that detector,
// whose readings drift at each request and whose settings the setting commands change.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace FireDetector
{
    /// <summary>
    /// G/W 장치를 대신하는 console program
    /// </summary>
    static class GateWayStub
    {
        private static Dictionary<int, FireDetectorData> detectors = new Dictionary<int, FireDetectorData>();
        private static Random random = new Random();

        /// <summary>
        /// 127.0.0.1:PORT에서 연결을 받아 각각 thread에서 응답한다
        /// </summary>
        static void Main(string[] args)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            Console.WriteLine("GateWay listening on " + listener.LocalEndpoint);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        /// <summary>
        /// stream에서 count byte를 읽는다. 연결이 끝나면 null
        /// </summary>
        private static byte[] Read(NetworkStream stream, int count)
        {
            byte[] data = new byte[count];
            for (int read = 0, n; read < count; read += n)
                if ((n = stream.Read(data, read, count - read)) == 0)
                    return null;
            return data;
        }

        /// <summary>
        /// 한 연결의 command packet을 읽고 처리한다
        /// </summary>
        private static void Serve(TcpClient client)
        {
            NetworkStream stream = client.GetStream();
            byte[] head, rest;
            while ((head = Read(stream, 6)) != null && (rest = Read(stream, head[5] + 1)) != null)
            {
                byte[] reply;
                lock (detectors)
                {
                    FireDetectorData d;
                    if (!detectors.TryGetValue(head[2] * 256 + head[3], out d))
                        detectors[head[2] * 256 + head[3]] = d = new FireDetectorData { dTemp = 25, dHumid = 40, iCO = 50, bOnOffCO = 1, co_Sensitivity = 200, co_Time = 30, set_Temp = 60 };
                    int value = rest.Length > 2 ? rest[0] * 100 + rest[1] : rest[0];
                    switch (head[4])
                    {
                        case Constants.COMMAND_SET_ALARM: d.set_Temp = value; break;
                        case Constants.COMMAND_ONOFF_COSENSOR: d.bOnOffCO = (byte)value; break;
                        case Constants.COMMAND_SET_SENSITIVITY: d.co_Sensitivity = value; break;
                        case Constants.COMMAND_SET_TIME: d.co_Time = value; break;
                    }
                    if (head[4] != Constants.COMMAND_REQUEST_DATA)
                        continue;
                    d.dTemp = Math.Round(d.dTemp + random.Next(-50, 51) / 100.0, 2);
                    d.dHumid = Math.Round(Math.Min(100, Math.Max(0, d.dHumid + random.Next(-100, 101) / 100.0)), 2);
                    d.iCO = Math.Max(0, d.iCO + random.Next(-5, 6));
                    d.bTempAlarm1 = (byte)(d.dTemp >= d.set_Temp ? 1 : 0);
                    d.bCOAlarm = (byte)(d.bOnOffCO == 1 && d.iCO >= d.co_Sensitivity ? 1 : 0);
                    int temp = (int)Math.Round(d.dTemp * 100), humid = (int)Math.Round(d.dHumid * 100);
                    reply = new byte[] { Constants.STARTCODE_FIRST, Constants.STARTCODE_SECOND, head[2], head[3], Constants.COMMAND_RECEIVE_DATA, 17,
                        (byte)(sbyte)Math.Floor(temp / 100.0), (byte)(temp - Math.Floor(temp / 100.0) * 100), (byte)(humid / 100), (byte)(humid % 100),
                        (byte)(d.iCO / 100), (byte)(d.iCO % 100), 0, d.bTempAlarm1, 0, d.bCOAlarm, d.bOnOffCO,
                        (byte)(d.co_Sensitivity / 100), (byte)(d.co_Sensitivity % 100), (byte)(d.co_Time / 100), (byte)(d.co_Time % 100),
                        (byte)(d.set_Temp / 100), (byte)(d.set_Temp % 100), Constants.ENDCODE };
                }
                stream.Write(reply, 0, reply.Length);
            }
            client.Close();
        }
    }
}
