/*
 * Holds one detector's latest readings and settings, overwritten in place by setFireDetectorData
 * from fixed packet offsets; Constants keeps one instance per gateway and detector slot.
 */
namespace FireDetector
{
    /// <summary>
    /// FireDetectorData class는 구조체이며, setFireDetectorData 함수를 통해 값이 설정된다.
    /// </summary>
    public class FireDetectorData
    {
        //Parsing function
        public void setFireDetectorData(byte[] packet)
        {
            // The first byte is a signed whole part and the second adds hundredths, so 0x19,0x32
            // gives 25.5 and 0xFE,0x32 gives -2 + 0.5 = -1.5.
            this.dTemp = (sbyte)packet[6] + packet[7] / 100.0;
            this.dHumid = (sbyte)packet[8] + packet[9] / 100.0;

            // Byte pairs act as base-100 digits, so 3 and 25 give 325; offsets reach 22, so packet
            // needs 23 bytes.
            this.iCO = (packet[10] * 100) + packet[11];
            this.bSmokeDetection = packet[12];
            this.bTempAlarm1 = packet[13];
            this.bTempAlarm2 = packet[14];
            this.bCOAlarm = packet[15];
            this.bOnOffCO = packet[16];
            this.co_Sensitivity = (packet[17] * 100) + packet[18];
            this.co_Time = (packet[19] * 100) + packet[20];
            this.set_Temp = (packet[21] * 100) + packet[22];
        }

        public double dTemp = 0;
        public double dHumid = 0;
        public int iCO = 0;

        public byte bSmokeDetection;
        public byte bTempAlarm1;
        public byte bTempAlarm2;
        public byte bCOAlarm;
        public byte bOnOffCO;
        public int co_Sensitivity;
        public int co_Time;
        public int set_Temp;
        
    }
}
