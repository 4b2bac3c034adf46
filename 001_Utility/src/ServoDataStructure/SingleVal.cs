using System.Collections.Generic;
using System.Xml.Serialization;
namespace Utility.ServoDataStructure
{
    /// <summary>
    /// 指令对应的名字及对应的值，用于显示在采样界面，与配置文件SampRegVal的指令类型相对应，设置XmlElement即配置成XML文件里的元素节点
    /// </summary>
    public class SingleVal
    {
        /// <summary>
        /// 中文名称
        /// </summary>
        public string Name;

        /// <summary>
        /// 英文名称
        /// </summary>
        public string Name_En;

        /// <summary>
        /// 15bit有效数据："锁存0～4通道sample BUS”, 
        /// </summary>
        public string Val;
    }

    /// <summary>
    /// 指令的类型
    /// </summary>
    public class EverySerial
    {
        /// <summary>
        /// 0x800c，指示锁存的的指令类型
        /// </summary>
        public string Serial;

        /// <summary>
        /// 指令的名字，指令对应的值
        /// </summary>
        [XmlArrayItem]
        public List<SingleVal> Regs = new List<SingleVal>();
    }
}
