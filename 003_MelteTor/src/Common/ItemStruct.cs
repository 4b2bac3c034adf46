/*
 * Pairs a display name with an int or string value for combo items. ToString returns Name, so the
 * box shows the name and code reads Value.
 */
namespace MelteTor.Common
{
    /// <summary>
    /// combox itemstruct
    /// </summary>
    public struct ItemStruct
    {
        /// <summary>
        /// 显示名字
        /// </summary>
        public string Name;
        /// <summary>
        /// 显示名字对应的参数值
        /// </summary>
        public object Value;

        public ItemStruct(string name, int val)
        {
            Name = name;
            Value = val;
        }
        public ItemStruct(string name, string val)
        {
            Name = name;
            Value = val;
        }
        public override string ToString()
        {
            return Name;
        }
    }
}
