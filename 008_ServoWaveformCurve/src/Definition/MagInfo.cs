/*
 * Plain record pairing one Y axis with its magnification.
 */
namespace ServoWaveformCurve.Definition
{
    /// <summary>
    /// Y轴的放大倍数
    /// </summary>
    public class MagInfo
    {
        public bool IsY2Axis;
        public int YAxisIndex;
        public int Mag;
    }
}
