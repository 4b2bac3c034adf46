/*
 * Models a group in a parameter-group tree read from XML; a group holds child groups and leaf
 * nodes, and each leaf holds parameter keys. After loading, InitGroupParams walks the tree against
 * an AllParameter set. It rewrites or filters each leaf's keys and prunes leaves and groups that
 * end up empty. FindParams then collects serial numbers depth-first from every leaf below a group,
 * optionally filtered, and can map them to RealParaItem objects through a caller-supplied lookup.
 */
using System;
using System.Collections.Generic;

namespace Utility.ServoDataStructure
{
    public class ParmGroupChildNode: ParmGroupNode
    {
        /// <summary>
        /// The XmlInclude attributes on ParmGroupNode let this single list hold both group and leaf
        /// nodes when serialized.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItem(typeof(ParmGroupNode))]
        public List<ParmGroupNode> Childs = new List<ParmGroupNode>();
         
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="str"></param>
        public ParmGroupChildNode(string str)
        {
            // Only one of Name or Name_En is set, chosen by the current language; the other stays
            // null.
            if (Lang.Nation == Lang.N_ZH)
                Name = str;
            else
                Name_En = str;
        }

        public ParmGroupChildNode()
        {}

        /// <summary>
        /// 读取文件
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private static ParmGroupChildNode ReadFromXml(string fileName)
        {
            // A null result is skipped by ReadAllGroupXml.
            return Comm.GetParmGroupChildNode(fileName);
        }

        /// <summary>
        /// 全参数中根据SerialNumber找对应的参数对视，并生成一个新的参数对应到结构的Item中，名为全参数
        /// </summary>
        /// <param name="allParams"></param>
        public void InitOverView(AllParameter allParams)
        {
            // Each public Init method is a fixed entry into InitGroupParams. The type passed
            // decides how this node's direct leaves are rewritten, while child groups dispatch on
            // their own GroupType.
            InitGroupParams(GroupParams.OverView,allParams);
        }

        /// <summary>
        /// 功能参数分类中，在全参数中，根据既定的序列号找对应的参数写入Item,适用于指定的小组，如：”基本功能给定源选择”
        /// </summary>
        /// <param name="allParams"></param>
        public void InitFunctionalGroup(AllParameter allParams)
        {
            InitGroupParams(GroupParams.FunctionalGroup,allParams);
        }

        /// <summary>
        /// 增益调整分类中，根据Item读出的对应的serialNumber找到对应的参数信息
        /// </summary>
        /// <param name="allParams"></param>
        public void InitGainAdjustment(AllParameter allParams)
        {
            InitGroupParams(GroupParams.GainAdjustment, allParams);
        }

        /// <summary>
        /// 上层定制参数选择或状态读取中，查询Item中对应的serialNumber是否存在参数对应，然后将没有找到的参数对应的serialNumber的Item删除掉
        /// </summary>
        /// <param name="allParams"></param>
        public void InitCanOpenConfig(AllParameter allParams)
        {
            InitGroupParams(GroupParams.CanOpenConfig, allParams);
        }

        /// <summary>
        /// 在组参数画右侧的参数表格中，根据在不同选项小组中的serialNumber，查找ALliparameteres中对应的Item中指定的参数，然后将这个参数在GroupNode中的Item中改写为该参数的serialNumber
        /// </summary>
        private void InitGroupParams(GroupParams groupType,AllParameter allParams)
        {

            // Nodes to prune are gathered here and removed after the loop, because removing inside
            // the indexed loop would shift later children and skip one.
            List<ParmGroupNode> removeItem = new List<ParmGroupNode>();

            for (int i = 0; i < Childs.Count; i++)
            {
                ParmGroupChildNode childNode = Childs[i] as ParmGroupChildNode;
                if (childNode != null)
                {
                    // GroupType is matched case-insensitively against enum names. Any other value,
                    // including null, falls to InitCanOpenConfig.
                    if(string.Equals(childNode.GroupType, GroupParams.OverView.ToString(), StringComparison.CurrentCultureIgnoreCase))
                        childNode.InitOverView(allParams);
                    else if(string.Equals(childNode.GroupType,GroupParams.FunctionalGroup.ToString(),StringComparison.CurrentCultureIgnoreCase))
                        childNode.InitFunctionalGroup(allParams);
                    else if (string.Equals(childNode.GroupType, GroupParams.GainAdjustment.ToString(), StringComparison.CurrentCultureIgnoreCase))
                        childNode.InitGainAdjustment(allParams);
                    else //上层定制
                        childNode.InitCanOpenConfig(allParams);

                    // The child's own pruning has already run, so emptiness propagates up the
                    // tree.
                    if (childNode.Childs == null || (childNode.Childs.Count == 0))
                    {
                        removeItem.Add(childNode);
                    }
                }
                else// 不是ParmGroupChildNode
                {
                    List<string> itemsList = new List<string>();
                    // The branch depends on this node's groupType, not the leaf's GroupType.
                    // OverView expands each key through SerNumber(string) and FunctionalGroup
                    // through SerNumber(int), appending every serial number returned, so one key
                    // may yield several or none. FunctionalGroup keys must be integer text, or
                    // int.Parse throws.
                    if (groupType == GroupParams.OverView)
                    {
                        //得到指定一组序列号对应的参数名对应到的信息数据结构
                        ((ParmGroupLeafNode)Childs[i]).Items.ForEach(str => itemsList.AddRange(allParams.SerNumber(str)));
                    }
                    else if (groupType == GroupParams.FunctionalGroup)
                    {
                        ((ParmGroupLeafNode)Childs[i]).Items.ForEach(str => itemsList.AddRange(allParams.SerNumber(int.Parse(str))));
                    }
                    else if (groupType == GroupParams.CanOpenConfig)
                    {
                        // Keeps only keys that IsExist accepts, in their original order.
                        itemsList = ((ParmGroupLeafNode)Childs[i]).Items.FindAll(allParams.IsExist);
                    }
                    else
                    {
                        // GainAdjustment, or any other type, gets the same existence filter as
                        // CanOpenConfig.
                        itemsList = ((ParmGroupLeafNode)Childs[i]).Items.FindAll(allParams.IsExist);
                    }

                    //如果不包含此参数，从列表中删除，并将此参数写入要删除的队列中
                    if (itemsList.Count == 0)
                        removeItem.Add(Childs[i]);

                    //重新将参数对应的serialNumer写入leaf节点对应的数据结构的Item中
                    ((ParmGroupLeafNode)Childs[i]).Items = itemsList;
                }
            }
            //在chils里全部清除掉之前添加进removeItem里的对应
            removeItem.ForEach(node => Childs.Remove(node));
        }

        /// <summary>
        /// 获得背景子参数表中的所有参数
        /// </summary>
        /// <param name="fileList"></param>
        /// <returns></returns>
        public static List<ParmGroupChildNode> ReadAllGroupXml(List<string> fileList)
        {
            // Files are read in list order, and the result keeps that order.
            List<ParmGroupChildNode> tmpList = new List<ParmGroupChildNode>();

            ParmGroupChildNode temp;
            fileList.ForEach(fileName =>
            {
                temp = ParmGroupChildNode.ReadFromXml(fileName); 
                if(temp != null)
                  tmpList.Add(temp);
            });

            return tmpList;
        }

        /// <summary>
        /// 根据fundfParam找到对应的RealParaItem
        /// </summary>
        /// <param name="funcFindParams"></param>
        /// <param name="funcIsExist"></param>
        /// <returns></returns>
        public override List<RealParaItem> FindParams(Func<string, RealParaItem> funcFindParams, Func<string, bool> funcIsExist)
        {
            // Serial numbers are gathered and filtered by funcIsExist first, then each one is
            // mapped through funcFindParams, giving one result per kept serial number.
            return GetNodeAllSerialNumbers(this, funcIsExist).ConvertAll(s => funcFindParams(s));
        }

        /// <summary>
        /// 得到节点下的serialNumber
        /// </summary>
        /// <returns></returns>
        public override List<string> FindParams()
        {
            // No filter is passed, so every leaf key below this node is returned, duplicates
            // included.
            return GetNodeAllSerialNumbers(this);
        }

        /// <summary>
        /// 实际执行查找serialNumber的函数，逻辑上，先查找最下面的子结构，然后根据serialNumber的序列号和名字验证是否满足，已满足就进入返回的列表中
        /// </summary>
        /// <param name="node"></param>
        /// <param name="func"></param>
        /// <returns></returns>
        private static List<string> GetNodeAllSerialNumbers(ParmGroupChildNode node, Func<string,bool> func = null)
        {
            // Example: a group with leaf [A, B] and a child group with leaf [C] yields [A, B, C];
            // a filter rejecting B yields [A, C]. The filter runs at each level, so nested results
            // are checked again.
            List<string> serialNumbers = new List<string>();

            node.Childs.ForEach(n =>
            {
                ParmGroupChildNode childNode = n as ParmGroupChildNode;
                serialNumbers.AddRange(childNode != null ? GetNodeAllSerialNumbers(childNode, func) :
                    ((ParmGroupLeafNode)n).Items);
            });
             
            return serialNumbers.FindAll(s=> func == null || func(s));
        }
    }
}
