/*
 * Describes one parameter whose properties changed between versions: its serial name, whether its
 * meaning changed, and the axis it belongs to.
 */
namespace Utility.ServoDataStructure
{
    public class PropertyChanges
    {
        /// <summary>
        /// 属性变化参数的序列号
        /// </summary>
        public string SerialName
        { 
            set;
            get;
        }
        /// <summary>
        /// 跟之前的版本意义是否相同
        /// </summary>
        public bool IsChangeMeaning
        {
            set;
            get;
        }
        /// <summary>
        /// 属性变化参数对应的轴
        /// </summary>
        public int AxisNum
        {
            set;
            get;
        }
        /// <summary>
        /// XmlSerializer needs this parameterless constructor to read these records back.
        /// </summary>
        public PropertyChanges(){}
        public PropertyChanges(string serialname,bool changemeaning,int axisNum)
        {
            SerialName = serialname;
            IsChangeMeaning = changemeaning;
            AxisNum = axisNum;
        }
    }
}
