/*
 * Adds the part's "工件总质量" to WA and copies every other LinearMotionData field unchanged into a new
 * object, so several such loads in a chain accumulate their masses.
 */
using System;
using MotorSelection.Definition.Class;

namespace MotorSelection.ComponentCalculation
{
    /// <summary>
    /// 直线负载计算部件类
    /// </summary>
    [Serializable]
    class SingleLinearMotionLoad : IDataProcess
    {
        public void Calculation(object accept, ref Part p, out object delivery)
        {
            //输入，将parent部件的传递数据强制转换成直线运动类型数据
            LinearMotionData input = (LinearMotionData)accept;

            //输出
            LinearMotionData output = new LinearMotionData();
            
            //计算

            //获取该部件物性
            double mass = p.GetVal("工件总质量");
            
            //按本部件的负载需求更新数据传输包的相应参数
            output.WA = input.WA+mass;
            // Only WA carries this mass and WJ stays separate: WA=3 plus a stored 2 gives 5.
            output.WJ = input.WJ;
            output.U = input.U;
            output.H = input.H;
            output.F = input.F;
            output.V = input.V;
            output.A = input.A;
            output.B = input.B;

            //输出，输出计算结果，将其封装成直线运动类型数据作为本部件的输出
            delivery = output;
        }
    }
}
