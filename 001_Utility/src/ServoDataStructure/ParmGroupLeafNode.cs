/*
 * Defines the base parameter-group node, which carries bilingual names and a group type, and the
 * leaf subtype that holds parameter keys. The base FindParams methods throw, so only the
 * subclasses answer them.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Utility.ServoDataStructure
{
    public class ParmGroupLeafNode: ParmGroupNode
    {
        [XmlArrayItem(typeof(string))]
        public List<string> Items = new List<string>();

        /// <summary>
        /// Only Name or Name_En is filled, depending on whether Lang.Nation is Chinese.
        /// </summary>
        public ParmGroupLeafNode(string str)
        {
            if (Lang.Nation == Lang.N_ZH)
            {
                Name = str;
            }
            else
            {
                Name_En = str;
            }
        }

        public ParmGroupLeafNode()
        {}

        /// <summary>
        /// 根据fundfParam找到对应的RealParaItem
        /// </summary>
        /// <param name="funcFindParams"></param>
        /// <param name="funcIsExist"></param>
        /// <returns></returns>
        public override List<RealParaItem> FindParams(Func<string, RealParaItem> funcFindParams, Func<string, bool> funcIsExist)
        {
            // funcIsExist is not used here: every key is mapped through funcFindParams, one result
            // per key, in order.
            return Items.ConvertAll(s => funcFindParams(s));
        }

        /// <summary>
        /// 返回参数的serialNumber
        /// </summary>
        /// <returns></returns>
        public override List<string> FindParams()
        {
            // Returns the Items list itself, so changes made by the caller alter this node.
            return Items;
        }
    }

    /// <summary>
    /// ParmGroupNode的派生类
    /// </summary>
    [XmlInclude(typeof(ParmGroupChildNode))]
    [XmlInclude(typeof(ParmGroupLeafNode))]
    public class ParmGroupNode
    {
        public string Name
        {
            get;
            set;
        }
        public string Name_En
        {
            get;
            set;
        }
        /// <summary>
        /// ParmGroupChildNode compares this case-insensitively with GroupParams names when
        /// initializing; unknown text is treated as CanOpenConfig.
        /// </summary>
        public string GroupType
        {
            get;
            set;
        }

        /// <summary>
        /// 根据Func<string,RealParaItem>funcFindParams 找到对应的RealParaItem
        /// </summary>
        /// <param name="funcFindParams"></param>
        /// <param name="funcIsExist"></param>
        /// <returns></returns>
        public virtual List<RealParaItem> FindParams(Func<string, RealParaItem> funcFindParams, Func<string, bool> funcIsExist)
        {
            // Reached only when a plain ParmGroupNode is asked; the message goes through Lang.Tr.
            throw new Exception(Lang.Tr("未实现"));
        }
        /// <summary>
        /// 得到参数的serialNumber
        /// </summary>
        /// <returns></returns>
        public virtual List<string> FindParams()
        {
            throw new Exception(Lang.Tr("未实现"));
        }
    }
}
