using System.Collections.Generic;
using System.Xml.Serialization;

namespace Utility.ServoDataStructure
{
    /// <summary>
    /// 保存参数配置
    /// 待保存的参数配置的XML文件结构
    /// </summary>
    public class SaveParaConfig
    {
        /// <summary>
        /// 写入参数配置文件中，到时测试工具软件是，再将文件读出，根指定配置
        /// </summary>
        [XmlArrayItem(typeof(Config))]
        public List<Config> SaveConfig = new List<Config>();
    }
}
