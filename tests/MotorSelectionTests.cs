/*
 * Checks the motor-selection calculators by passing a load record through one or more mechanism
 * elements and comparing the motor-side result with hand-worked numbers. P builds a Part from
 * alternating key/value pairs. Run hands a record to an element's Calculation and returns what
 * that element delivers. Each test chains Run calls, so the output of one element becomes the
 * accept argument of the next. The Part is passed by ref, and the first test reads a derived value
 * (the disc's inertia) back from it after the call.
 */
using MotorSelection.ComponentCalculation;
using MotorSelection.Definition.Class;
using Xunit;

namespace Tests
{
    // Units as in 004: cm, g/cm³, kg, kgf, kg·cm², N·m, r/min, mm/s; G = 9.8.
    public class MotorSelectionTests
    {
        static Part P(params object[] keyValues)
        {
            var p = new Part();
            for (int i = 0; i < keyValues.Length; i += 2)
            {
                p.SetVal((string)keyValues[i], System.Convert.ToDouble(keyValues[i + 1]));
            }
            return p;
        }

        /// <summary>
        /// accept is the record coming from the load side, and the returned delivery is what the
        /// element hands on toward the motor. It comes back as object, so callers cast it to
        /// RotatingData or LinearMotionData to match the element.
        /// </summary>
        static object Run(object accept, IDataProcess element, Part p)
        {
            object delivery;
            element.Calculation(accept, ref p, out delivery);
            return delivery;
        }

        [Fact]
        public void InertiaLoadThroughReducer()
        {
            var disc = P("密度", 7.9, "厚度", 2, "外径", 10);
            var load = Run(new RotatingData { V = 60 }, new SingleCylindricalInertiaLoad(), disc);
            // A reducer with ratio 10 turns load speed 60 into 600 at the motor. It divides the
            // load inertia by 10² before adding the input-shaft inertia 0.5.
            var motor = (RotatingData)Run(load, new Reducer(), P("减速比", 10, "传输效率", 0.9, "输入轴惯量", 0.5));
            // m = π·10²/4·2·7.9e-3 = 1.24093 kg, J = m·10²/8 = 15.5116; at motor 15.5116/10² + 0.5
            Assert.Equal(15.5116, disc.GetVal("惯量"), 4);
            Assert.Equal(0.655116, motor.JL, 6);
            Assert.Equal(600, motor.V, 9);
        }

        [Fact]
        public void FrictionAndExternalForceThroughReducer()
        {
            // Friction 2 kgf at 5 cm and external force 1 kgf at 10 cm both give 0.98 N·m at the
            // load. The friction is followed in TF and the external force in TU.
            var load = Run(new RotatingData { V = 60 }, new RotatingFrictionComponent(), P("摩擦力", 2, "作用点距离", 5));
            load = Run(load, new RotatingExternalForceComponent(), P("外力", 1, "作用点距离", 10));
            var motor = (RotatingData)Run(load, new Reducer(),
                P("减速比", 10, "传输效率", 0.9, "输入轴摩擦转矩", 0.01));
            // 9.8·2·0.05 = 9.8·1·0.1 = 0.98 N·m at the load; TF, TU ÷ (10·0.9), TH × 0.9/10
            Assert.Equal(0.98 / 9 + 0.01, motor.TF, 9);
            Assert.Equal(0.98 / 9, motor.TU, 9);
            // 0.98·0.9/10 = 0.0882: TH is multiplied by the efficiency where TF and TU are divided
            // by it.
            Assert.Equal(0.0882, motor.TH, 9);
        }

        [Fact]
        public void GearRaisesSpeedAndReflectsLoad()
        {
            // Gear diameters 2 on the input side and 6 on the load side give ratio 1/3. Speed 100
            // becomes 300 and the load inertia 9 becomes 1.
            var load = Run(new RotatingData { V = 100 }, new InertiaDirectInput(), P("惯量", 9));
            load = Run(load, new RotatingExternalForceComponent(), P("外力", 1, "作用点距离", 10));
            var motor = (RotatingData)Run(load, new Gear(), P("齿轮密度", 7.9, "输入侧齿轮厚度", 1,
                "输入侧齿轮直径", 2, "负载侧齿轮厚度", 1, "负载侧齿轮直径", 6, "传输效率", 0.9, "反向间隙系数", 0.5));
            // i = 2/6; JL = 9·i² + J(Ø2) + J(Ø6)·i² = 1 + 0.012409 + 0.111684
            Assert.Equal(1.124093, motor.JL, 6);
            Assert.Equal(0.98 / 3 / 0.9, motor.TU, 9);
            Assert.Equal(0.98 * 0.9 / 3, motor.TH, 9);
            Assert.Equal(300, motor.V, 9);
            // The backlash coefficient 0.5 given in the Part is expected to come out as B = 0.005
            // on the motor side.
            Assert.Equal(0.005, motor.B, 9);
        }

        [Fact]
        public void LinearLoadThroughBallScrew()
        {
            // 10 kg at 100 mm/s plus 1 kgf friction go through a screw with lead 1 cm: 100 mm/s is
            // 10 cm/s, or 10 rev/s, which is 600 r/min.
            var load = Run(new LinearMotionData { V = 100 }, new SingleLinearMotionLoad(), P("工件总质量", 10));
            load = Run(load, new LinearMotionFrictionComponent(), P("摩擦力", 1));
            var motor = (RotatingData)Run(load, new ScrewLevel(), P("丝杆密度", 7.9, "丝杆螺距", 1,
                "丝杆直径", 2, "丝杆长度", 50, "工作台质量", 5, "摩擦系数", 0.1, "传输效率", 0.9));
            // J_screw = π·7.9e-3·2⁴·50/32 = 0.620465; JL = (10+5)·1²/4π² + J_screw
            Assert.Equal(1.000419, motor.JL, 6);
            // TF = (1 + 0.1·15)·9.8·0.01/(2π·0.9)
            Assert.Equal(0.043326, motor.TF, 6);
            Assert.Equal(600, motor.V, 9);
        }

        [Fact]
        public void RotatingLoadThroughScrewAndBack()
        {
            var load = Run(new RotatingData { V = 120 }, new InertiaDirectInput(), P("惯量", 2));
            load = Run(load, new RotatingExternalForceComponent(), P("外力", 1, "作用点距离", 10));
            // Screw turns the rotating load into linear motion: 120 r/min at lead 1 cm is 2 cm/s,
            // or 20 mm/s. ScrewLevel then turns it back into 120 r/min.
            var linear = (LinearMotionData)Run(load, new Screw(), P("丝杆密度", 7.9, "丝杆螺距", 1,
                "丝杆长度", 50, "丝杆直径", 2, "传输效率", 0.9));
            var motor = (RotatingData)Run(linear, new ScrewLevel(), P("丝杆螺距", 1, "传输效率", 0.9));
            Assert.Equal(20, linear.V, 9);
            // the screw's own 0.620465 kg·cm² rides along; efficiency counts once each way
            Assert.Equal(2.620465, motor.JL, 6);
            // 0.98 ÷ 0.9 ÷ 0.9, because the external torque passes through efficiency 0.9 in both
            // elements.
            Assert.Equal(0.98 / 0.81, motor.TU, 9);
            Assert.Equal(120, motor.V, 9);
        }

        /// <summary>
        /// Nut-drive data shared by both mounting orientations. Efficiency is 1, so the expected
        /// torques carry no efficiency factor.
        /// </summary>
        static Part Nut()
        {
            return P("螺母密度", 8.9, "丝杆密度", 7.9, "螺母外径", 5, "螺母长度", 6,
                "丝杆螺距", 1, "丝杆直径", 2, "丝杆长度", 50, "传输效率", 1);
        }

        [Fact]
        public void VerticalScrewNutMatchesHorizontal()
        {
            var load = Run(new LinearMotionData { V = 100 }, new SingleLinearMotionLoad(), P("工件总质量", 10));
            // The same load and nut data go through both variants. Inertia must match, and only
            // the vertical one lifts the moving mass in TU.
            var horizontal = (RotatingData)Run(load, new ScrewNutHorizontalRotation(), Nut());
            var vertical = (RotatingData)Run(load, new ScrewNutVerticalRotation(), Nut());
            // screw moves: m = π·2²/4·50·7.9e-3 = 1.240929; nut turns: J = π(5²-2²)/4·6·8.9e-3·(5²+2²)/8 = 3.192702
            // JL = (10 + m)·1²/4π² + J
            Assert.Equal(3.477438, horizontal.JL, 6);
            Assert.Equal(horizontal.JL, vertical.JL, 9);
            Assert.Equal(600, vertical.V, 9);
            // vertical lifts the moving mass: TU = (10 + m)·9.8·0.01/2π
            Assert.Equal(0.175327, vertical.TU, 6);
        }

        [Fact]
        public void ExternalForceAndIncomingMassAtBeltAndRollers()
        {
            var load = Run(new LinearMotionData { V = 100 }, new SingleLinearMotionLoad(), P("工件总质量", 10));
            // The external force is 5 kgf, added on top of the 10 kg workpiece, which gives the 15
            // in the lift torque.
            load = Run(load, new LinearMotionExternalForceComponent(), P("外力", 5));
            var belt = (RotatingData)Run(load, new ConveyorBeltVertical(),
                P("驱动滑轮直径", 10, "从动滑轮直径", 10, "摩擦系数", 0.1, "传输效率", 1));
            // the external force adds to the lift, not to the friction: TF = 0.1·10·9.8·0.1/2, TU = 15·9.8·0.1/2
            Assert.Equal(0.49, belt.TF, 9);
            Assert.Equal(7.35, belt.TU, 9);
            // The same load record is reused for the roller feed. The extra 2 kg fed mass joins
            // the 10 kg in the inertia.
            var rollers = (RotatingData)Run(load, new RollerFeed(),
                P("驱动滚轮直径", 10, "从动滚轮直径", 10, "进给工件质量", 2, "传输效率", 1));
            // massless rollers: JL = (10 + 2)·10²/4
            Assert.Equal(300, rollers.JL, 9);
        }
    }
}
