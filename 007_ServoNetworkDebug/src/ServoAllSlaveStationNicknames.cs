/****************************************************
 * 所有从站站号对应的昵称
 * 
 * ***************************************************/

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FormApplication = System.Windows.Forms.Application;
using System.IO;
using Utility;

namespace ServoNetworkDebug
{
    /// <summary>
    /// Holds the nickname record for each slave station and saves it as XML to
    /// lib/ServoAllSlaveStationNicknames.xml under the startup path, using Read and Write.
    /// </summary>
    [Serializable]
    public class ServoAllSlaveStationNicknames
    {
        //存储从机昵称和序号的结构体的列表
        public List<SlaveName> SlaveDataList = new List<SlaveName>();

        public ServoAllSlaveStationNicknames()
        {
            SlaveDataList = new List<SlaveName>();
        }

        /// <summary>
        /// 更新从站用户昵称。若从站不存在则添加
        /// </summary>
        /// <param name="slaveName">传入从站昵称信息</param>
        public void UpdateSlaveName(SlaveName slaveName)
        {
            // Records are keyed by SlaveStationNo. A match is replaced by the whole new object,
            // including DriveInfo; otherwise the record is appended, so station numbers stay
            // unique as long as they were unique before.
            var indexOf = SlaveDataList.FindIndex(slave => slave.SlaveStationNo == slaveName.SlaveStationNo);
            if (indexOf == -1)
            {
                SlaveDataList.Add(slaveName);
            }
            else
            {
                SlaveDataList[indexOf] = slaveName;
            }
        }

       
        /// <summary>
        /// 从软件运行目录加载昵称文件
        /// </summary>
        public void Read()
        {
            
            try
            {
                // A fresh instance is passed as an object by ref to XMLFile.Read, which receives
                // the loaded data.
                object tmpSlaveNickName = new ServoAllSlaveStationNicknames();

                XMLFile.Read(ref tmpSlaveNickName, string.Format("{0}/lib/ServoAllSlaveStationNicknames.xml", FormApplication.StartupPath));
                var data = (ServoAllSlaveStationNicknames)tmpSlaveNickName;
                // Clear runs only after the read and the cast succeed. Any exception is swallowed,
                // leaving the current list untouched, so a missing or bad file keeps the existing
                // nicknames.
                SlaveDataList.Clear();
                SlaveDataList = data.SlaveDataList;
            }
            catch (Exception)
            {

            }
        }
        
        /// <summary>
        /// 保存昵称文件到软件运行目录
        /// </summary>
        public void Write()
        {
            string destPath = Path.Combine(string.Format("{0}/lib", FormApplication.StartupPath), "ServoAllSlaveStationNicknames.xml");
            // Creates the lib directory and an empty file when the file is missing. The using
            // block closes the new file's stream before XMLFile.Write opens the path.
            if (!File.Exists(destPath))
            {
                Console.WriteLine("文件不存在，正在创建...");
                string directoryPath = Path.GetDirectoryName(destPath);
                if (!Directory.Exists(directoryPath))
                {
                    Directory.CreateDirectory(directoryPath);
                    Console.WriteLine("已创建目录: " + directoryPath);
                }

                using (File.Create(destPath))
                {
                    // 文件已创建，无需进一步操作 
                }
            }

            
            // Serializes the whole object, including SlaveDataList, to the file.
            XMLFile.Write(this, destPath);
        }
    }
}
