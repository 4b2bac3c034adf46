/*
 * Loads mechanical-sampling data into MechDatas, either from a zip entry named MachData.xml or
 * from a plain XML file. The zip path first tries a whole MechSampData. If that fails, it reads a
 * single SampData and wraps it in a one-element list.
 */
using System.Collections.Generic;
using Ionic.Zip;
using System.Xml.Serialization;

namespace Utility.ServoDataStructure
{
    /// <summary>
    /// 与搜集软件的MachData的XML文件结构对应，搜集的ini文件被转换成xml文件保存为该结构类型,这个XML文件描述了采集到的数据，经伯德图绘制程序处理和分析，
    /// </summary>
    public class MechSampData
    {
        /// <summary>
        /// 采样的数据
        /// </summary>
        public List<SampData> MechDatas;

        /// <summary>
        /// 加载数据文件
        /// </summary>
        /// <param name="filePath"></param>
        public bool ReadZipFile(string filePath)
        {
            object temp = new MechSampData();
            if(XMLFile.ReadZips(ref temp, filePath, "MachData.xml"))
            {
                MechDatas = ((MechSampData)temp).MechDatas;
                return true;
            }
            // Fallback for archives whose entry holds one SampData rather than a list of them.
            temp = new SampData();
            if (XMLFile.ReadZips(ref temp, filePath, "MachData.xml"))
            {
                MechDatas = new List<SampData>() { (SampData)temp };
                return true;
            }
            return false;
        }

        /// <summary>
        /// 加载数据文件
        /// </summary>
        /// <param name="filepath"></param>
        public bool ReadFile(string filepath)
        {
            object temp = new MechSampData();
            
            bool bRet = XMLFile.Read(ref temp,filepath);
            // On failure MechDatas keeps its previous value.
            if (!bRet)
                return false;
            
            MechDatas = ((MechSampData)temp).MechDatas;

            return true;
        }
    }
}
