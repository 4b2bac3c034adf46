/*
 * Serializable value record for one slave drive: its model text and code, series and machine
 * numbers, firmware version and user nickname. The strings default to null and the numbers to
 * zero.
 */
using System;

namespace ServoNetworkDebug
{
    /// <summary>
    /// 从站驱动器信息(机型、系列号、软件版本)及用户昵称
    /// </summary>
    [Serializable]
    public struct DriveInfoStruct
    {
        public string ServoModel;       //伺服机型
        public int ServoModelVal;       //预定义的伺服型号
        public int ServoSerialNum;      //系列号
        public int ServoMachineNo;
        public string FileVersion;      //固件版本
        public string NickName;         //用户昵称
    }
}
