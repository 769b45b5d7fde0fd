/*
 * Test helpers that build 24-byte receive packets, find form controls by name, read the first
 * status strip item and pump Windows Forms messages until a condition holds; the assembly
 * attribute runs tests one at a time.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FireDetector.Tests
{
    /// <summary>
    /// 테스트에서 쓰는 packet, 화면, 소켓 helper
    /// </summary>
    static class TestHelpers
    {
        /// <summary>
        /// 24 byte COMMAND_RECEIVE_DATA packet
        /// </summary>
        public static byte[] ReceivePacket(byte gw, byte fd, params byte[] data)
        {
            byte[] packet = new byte[24];
            // Bytes 0–5 form the header, and 17 counts bytes 6 through 22.
            new byte[] { Constants.STARTCODE_FIRST, Constants.STARTCODE_SECOND, gw, fd, Constants.COMMAND_RECEIVE_DATA, 17 }.CopyTo(packet, 0);
            // Shorter data leaves the remaining payload bytes zero.
            data.CopyTo(packet, 6);
            packet[23] = Constants.ENDCODE;
            return packet;
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            // The search covers all descendants and takes the first match, throwing
            // IndexOutOfRangeException when nothing matches.
            return (T)parent.Controls.Find(name, true)[0];
        }

        public static string Status(FormMain form)
        {
            return Find<StatusStrip>(form, "statusStripMain").Items[0].Text;
        }

        /// <summary>
        /// done이 참이 되거나 5초가 지날 때까지 message를 처리한다
        /// </summary>
        public static void PumpUntil(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(5);
            // done is checked before each pump, so an already-true condition returns at once.
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }
    }
}
