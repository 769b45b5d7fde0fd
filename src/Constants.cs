using System.Threading;

namespace FireDetector
{
   /// <summary>
   /// 프로그램 전체에서 사용하는 정적 상수 변수들을 정의한 Constants class 정의
   /// </summary>
   class Constants
   {
       /// <summary>
       /// 프로그램에서 사용되는 최대 G/W 수
       /// </summary>
       public const int totalGWNum = 5;

       /// <summary>
       /// 프로그램에서 사용되는 각 G/W 당 최대 FireDetector 수
       /// </summary>
       public const int totalFireDetectNum = 20;

       /// <summary>
       /// One slot per gateway and detector, indexed [gateway, detector] from zero; FormChart adds
       /// 1 only for display. Any reader must hold the matching mtx entry.
       /// </summary>
       public static FireDetectorData[,] fData = new FireDetectorData[Constants.totalGWNum, Constants.totalFireDetectNum];

       /// <summary>
       /// G/W ID, FireDetector ID에 대한 Mutex 설정
       /// </summary>
       public static Mutex[,] mtx = new Mutex[Constants.totalGWNum, Constants.totalFireDetectNum];

       /// <summary>
       /// fData, mtx의 모든 slot을 읽기 전에 채운다
       /// </summary>
       static Constants()
       {
           for (int gw = 0; gw < totalGWNum; gw++)
               for (int fd = 0; fd < totalFireDetectNum; fd++)
               {
                   fData[gw, fd] = new FireDetectorData();
                   mtx[gw, fd] = new Mutex();
               }
       }

       /// <summary>
       /// FireDetector로 보내는 command type
       /// </summary>
       public const byte COMMAND_REQUEST_DATA     = 0x01;
       /// <summary>
       /// Command bytes sent to a detector; values must match the detector firmware, so do not
       /// renumber.
       /// </summary>
       public const byte COMMAND_SET_ALARM        = 0x02;
       public const byte COMMAND_ONOFF_COSENSOR   = 0x03;
       public const byte COMMAND_SET_SENSITIVITY  = 0x04;
       public const byte COMMAND_SET_TIME         = 0x05;


       /// <summary>
       /// FireDetector에서 Gate Way로 보내는 command type
       /// </summary>
       public const byte COMMAND_RECEIVE_DATA = 0x0f;

       /// <summary>
       /// Packet이 들어옴을 확인하기 위한 Start Code
       /// </summary>
       public const byte STARTCODE_FIRST    = 0x4d;
       /// <summary>
       /// Every packet starts with these two bytes in this order.
       /// </summary>
       public const byte STARTCODE_SECOND   = 0x45;   //ME 라는 2byte 문자열

       /// <summary>
       /// 패킷의 끝을 나타내는 기호
       /// </summary>
       public const byte ENDCODE     = 0xEE;
}
}
