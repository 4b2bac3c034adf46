/*
 * Pairs a slave station number with a DriveInfoStruct that carries the user nickname and the
 * drive's identity fields. It is built either from an existing struct or from a DeviceInfo plus a
 * nickname. TheSame checks whether a stored record still describes a given station and device.
 * Instances are marked Serializable and kept in the nickname list.
 */
using System;
using Utility;
using ServoDataStructure = Utility.ServoDataStructure;

namespace ServoNetworkDebug
{
    [Serializable]
    public class SlaveName
    {

        public ushort SlaveStationNo;       //从站站号
        public DriveInfoStruct DriveInfo;     //备注 从站信息(软件版本 机型 电机容量)


        /// <summary>
        /// 获取当前驱动器昵称
        /// </summary>
        /// <returns></returns>
        public string GetNickName()
        {
            return DriveInfo.NickName;
        }

        /// <summary>
        /// 无参构造函数
        /// </summary>
        public SlaveName()
        {
            // DriveInfo starts at the default value of its type, so GetNickName returns that
            // default until a value is set.
            DriveInfo = default(DriveInfoStruct);
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="stationNo"></param>
        /// <param name="driveInfo"></param>
        public SlaveName(ushort stationNo, DriveInfoStruct driveInfo)
        {
            SlaveStationNo = stationNo;
            DriveInfo = driveInfo;
        }

        /// <summary>
        /// Returns true only when the station number and all five identity fields match. The
        /// nickname is not compared, so a record still matches its device after a rename.
        /// </summary>
        public bool TheSame(ushort stationNo, ServoDataStructure.DeviceInfo driveInfo)
        {
            return SlaveStationNo == stationNo &&
                   DriveInfo.ServoModel == driveInfo.Servotype &&
                   DriveInfo.ServoModelVal == driveInfo.ServoModelVal &&
                   DriveInfo.ServoSerialNum == driveInfo.Servoseries &&
                   DriveInfo.ServoMachineNo == driveInfo.SerialNo &&
                   DriveInfo.FileVersion == driveInfo.Firmversion;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="stationNo"></param>
        /// <param name="SlaveNickName"></param>
        /// <param name="driveInfo"></param>
        public SlaveName(ushort stationNo, string SlaveNickName, ServoDataStructure.DeviceInfo driveInfo)
        {
            SlaveStationNo = stationNo;
            // Copies the same five DeviceInfo fields that TheSame compares, using the same field
            // mapping, and stores the nickname alongside them.
            DriveInfo = new DriveInfoStruct
            {
                ServoModel = driveInfo.Servotype,
                ServoModelVal = driveInfo.ServoModelVal,
                ServoSerialNum = driveInfo.Servoseries, 
                ServoMachineNo = driveInfo.SerialNo,
                FileVersion = driveInfo.Firmversion,
                NickName = SlaveNickName
            };
        }
    }
}
