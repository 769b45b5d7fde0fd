using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Xunit;

namespace FireDetector.Tests
{
    /// <summary>
    /// FormMain의 시작, 모니터, 차트
    /// </summary>
    public class FormMainTests
    {
        /// <summary>
        /// 아무것도 listen하지 않는 loopback 주소
        /// </summary>
        private static string ClosedAddress()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            listener.Stop();
            return "127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        [Fact]
        public void ChartOpensForSelectedRowAndUnreachableGateWayIsNamed()
        {
            using (FormMain form = new FormMain(ClosedAddress()))
            {
                form.Show();
                ListView list = TestHelpers.Find<ListView>(form, "listViewDetector");
                Button chart = TestHelpers.Find<Button>(form, "buttonChart");
                Assert.Equal(Constants.totalFireDetectNum, list.Items.Count);
                Assert.Contains("G/W 1", TestHelpers.Status(form));

                chart.PerformClick();
                Assert.Empty(Application.OpenForms.OfType<FormChart>());
                Assert.Equal("FireDetector를 선택하십시오.", TestHelpers.Status(form));

                list.Items[3].Selected = true;
                TestHelpers.Find<Button>(form, "buttonSend").PerformClick();
                Assert.Equal("G/W 1 이(가) 연결되어 있지 않습니다.", TestHelpers.Status(form));

                chart.PerformClick();
                FormChart formChart = Application.OpenForms.OfType<FormChart>().Single();
                Assert.False(chart.Enabled);
                Assert.Equal("G/W ID : 1, FireDetector ID : 4", formChart.Controls.Find("panelBackChart", false)[0].Controls[0].Text);

                formChart.Close();
                Assert.True(chart.Enabled);
                Assert.Empty(Application.OpenForms.OfType<FormChart>());
            }
        }

        [Fact]
        public void RefreshShowsSlotInItsOwnRowOnly()
        {
            Constants.fData[0, 5].setFireDetectorData(TestHelpers.ReceivePacket(0, 5, 31, 25, 55, 0, 1, 23, 0, 1, 0, 0, 1, 3, 0, 0, 40, 0, 70));
            using (FormMain form = new FormMain(ClosedAddress()))
            {
                form.Show();
                ListView list = TestHelpers.Find<ListView>(form, "listViewDetector");
                TestHelpers.PumpUntil(() => list.Items[5].SubItems[2].Text == "31.25");

                Assert.Equal(new[] { "1", "6", "31.25", "55.00", "123", "0", "1", "0", "0", "1", "300", "40", "70" },
                    list.Items[5].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
                Assert.Equal("0.00", list.Items[6].SubItems[2].Text);
            }
        }
    }
}
