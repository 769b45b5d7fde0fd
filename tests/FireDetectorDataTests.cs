using Xunit;

namespace FireDetector.Tests
{
    /// <summary>
    /// setFireDetectorData의 packet 해석
    /// </summary>
    public class FireDetectorDataTests
    {
        [Fact]
        public void ParsesEveryFieldOfReceivePacket()
        {
            FireDetectorData data = new FireDetectorData();
            data.setFireDetectorData(TestHelpers.ReceivePacket(0, 0, 0xFF, 50, 45, 67, 3, 45, 1, 0, 1, 1, 1, 2, 50, 1, 20, 0, 60));

            Assert.Equal(-0.5, data.dTemp, 6);
            Assert.Equal(45.67, data.dHumid, 6);
            Assert.Equal(345, data.iCO);
            Assert.Equal(new byte[] { 1, 0, 1, 1, 1 }, new[] { data.bSmokeDetection, data.bTempAlarm1, data.bTempAlarm2, data.bCOAlarm, data.bOnOffCO });
            Assert.Equal(new[] { 250, 120, 60 }, new[] { data.co_Sensitivity, data.co_Time, data.set_Temp });
        }
    }
}
