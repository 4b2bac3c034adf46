/*
 * Computes a rectangular block's mass from its three dimensions and density, derives an inertia
 * from W and H only, adds it to the incoming JL and passes the other RotatingData fields through;
 * mass and inertia are then saved back on the part.
 */
using System;
using MotorSelection.Definition.Class;

namespace MotorSelection.ComponentCalculation
{
    /// <summary>
    /// 长方体惯量计算部件类
    /// </summary>
    [Serializable]
    class PrismaticInertiaLoad : IDataProcess
    {
        public void Calculation(object accept, ref Part p, out object delivery)
        {
            //输入，将parent部件的传递数据强制转换成旋转运动类型数据
            RotatingData input = (RotatingData)accept;

            //输出
            RotatingData output = new RotatingData();

            //计算

            //获取本部件物性
            double density = p.GetVal("密度");
            
            double Width = p.GetVal("长度（W）");
            double H = p.GetVal("高度（H）");
            double D = p.GetVal("宽度（D）");

            //本部件质量
            double m =Width*H*D* density * Math.Pow(10, -3);
            //本部件惯量
            double I = m*(Math.Pow(Width,2)+Math.Pow(H,2))/12;

            // I = m·(W²+H²)/12, and D only enters through m: W=4, H=3, D=2, ρ=5 give m=0.12 and
            // I=0.12·25/12=0.25.
            output.JL = input.JL + I;
            output.TF = input.TF;
            output.TU = input.TU;
            output.TH = input.TH;
            output.V = input.V;
            output.B = input.B;
            
            //输出，输出计算结果，将其封装成旋转运动类型数据作为本部件的输出
            delivery = output;

            //保存总质量
            p.SetVal("质量", m);
            p.SetVal("惯量", I);
        }
    }
}
