using Utility.ServoDataStructure;

namespace ServoWaveformCurve.Definition
{
    /// <summary>
    /// 示波器一侧对采样配置的叫法，与SampleConfig是同一个类
    /// </summary>
    public class CurveData : SampleConfig
    {
    }
}
