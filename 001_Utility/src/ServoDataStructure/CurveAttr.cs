using System.Collections.Generic;
using System.Drawing;

namespace Utility.ServoDataStructure
{
    /// <summary>
    /// 用来描述画出的RealTimeDisplay页面图层中，与曲线显示相关的属性值：曲线颜色，曲线是否显示，显示在图像的哪个轴，曲线名称
    /// </summary>
    public class CurveAttr
    {
        /// <summary>
        /// 每条曲线的颜色
        /// </summary>
        public readonly List<Color> Colors = new List<Color>();
        
        /// <summary>
        /// 每条曲线是否显示
        /// </summary>
        public readonly List<bool> Shown = new List<bool>();

        /// <summary>
        /// 每条曲线是显示在第一个轴上还是第二个轴上
        /// </summary>
        public readonly List<int> DisplayAxis = new List<int>();

        /// <summary>
        /// 曲线的名称
        /// </summary>
        public readonly List<string> Names = new List<string>();
    }
}
