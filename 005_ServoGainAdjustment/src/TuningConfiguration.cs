/*
 * Static per-axis default tuning values keyed by byte. The map stays null until it is assigned.
 */
using System.Collections.Generic;
using Utility.ServoDataStructure;

namespace ServoGainAdjustment
{
    /// <summary>
    /// 各轴整定参数的默认值
    /// </summary>
    public class TuningConfiguration
    {
        public static Dictionary<byte, List<ServoParaVal>> DefaultParaTune { get; set; }
    }
}
