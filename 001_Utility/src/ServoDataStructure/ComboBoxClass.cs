/*
 * Event arguments that carry an arbitrary node tag object and a selection-type string.
 */
using System;
using System.Xml.Serialization;

namespace Utility.ServoDataStructure
{
    #region 总线文件类类型
    public class ComboBoxClass : EventArgs
    {
        public object NodeTag;
        public string SelectType;
    }
    #endregion
}
