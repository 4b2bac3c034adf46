/*
 * Draws a draggable frequency-response chart for a filter with two poles and two zeros, and sends
 * its four corner values and two related filter parameters to a servo drive. The four values are
 * held in fields that InitForm, the text boxes and mouse drags on the chart all write, and each
 * change is redrawn by DrawChart, which builds the curve from getAmplitude. A drag starts when
 * GetCursorIndex picks the value whose screen X is nearest the pointer and stores it in
 * _movingIndex, and it ends when mouse-up resets that field to -1. The constructor only builds the
 * controls and translates their labels; InitForm sets up the pane, axis titles and first curve.
 * Every write to the drive first checks that the serial port is open.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Utility;
using ZedGraph;
using ServoMechanicalProperties;
using ServoDataStructure = Utility.ServoDataStructure;

namespace CurveTesst
{
    public partial class PoleZeroDiagram : UserControl
    {
        #region public field

        public static double pi2 = 6.283185307179586;

        /// <summary>
        /// Slave address passed first to every InteractiveInterface read and write here. This class
        /// never assigns it, so it stays 0 unless code in the same assembly sets it before InitForm
        /// or a button click.
        /// </summary>
        internal byte _slaveAdd;
        /// <summary>
        /// Pole 1, zero 1, pole 2 and zero 2, in this order everywhere (GetPoleZero, InitForm, the
        /// text boxes, the drag switch). The defaults rise from 100 to 2000, so they already pass
        /// the ascending-order check in btnWrite_Click.
        /// </summary>
        double _poleZeroW0 = 100;
        double _poleZeroW1 = 400;
        double _poleZeroW2 = 1000;
        double _poleZeroW3 = 2000;

        //x轴坐标点
        float _pointX1;
        float _pointX2;
        float _pointX3;
        float _pointX4;
        /// <summary>
        /// Which of the four values is being dragged: 0 to 3 picks one, and -1 means none. Mouse-up
        /// sets it back to -1, so each new drag chooses again.
        /// </summary>
        int _movingIndex = -1;
        #endregion
        #region public method
        public PoleZeroDiagram()
        {
            InitializeComponent();
            // Overwrites the designer texts with translated ones. btnOpen_Click compares the
            // button text with the same Lang.Tr lookup, so the two must use the same key.
            InitTranslations();
        }

        private void InitTranslations()
        {
            label6.Text = ServoDataStructure.Lang.Tr("转矩指令滤波时间常数：");
            btnTorque.Text = ServoDataStructure.Lang.Tr("写入");
            //速度检测滤波
            label7.Text = ServoDataStructure.Lang.Tr("速度检测滤波：");
            btnSpeed.Text = ServoDataStructure.Lang.Tr("写入");

            
            //极点1：
            label1.Text = ServoDataStructure.Lang.Tr("极点1：");
            //零点1：
            label2.Text = ServoDataStructure.Lang.Tr("零点1：");
            //极点2：
            label3.Text = ServoDataStructure.Lang.Tr("极点2：");
            //零点2：
            label4.Text = ServoDataStructure.Lang.Tr("零点2：");

            //滤波器：
            label5.Text = ServoDataStructure.Lang.Tr("滤波器：");
            btnOpen.Text = ServoDataStructure.Lang.Tr("使能");
            btnWrite.Text =  ServoDataStructure.Lang.Tr("写入");
        }
        
        /// <summary>
        /// Returns a new array in the same order that InitForm reads, so the result can be passed
        /// straight back to InitForm.
        /// </summary>
        public double[] GetPoleZero()
        {
            return new[] { _poleZeroW0, _poleZeroW1, _poleZeroW2, _poleZeroW3 };
        }

        //转矩指令滤波和速度检测滤波使能
        public void IsEnabled(bool isEnable)
        {
            //有这两个参数的驱动器，以上使能关联这两个参数的值
            //没有这两个参数的驱动器，以上使能失效
            txtTorque.Enabled = isEnable;
            // Sets only these four controls; the pole/zero boxes and buttons are not affected.
            btnTorque.Enabled = isEnable;
            txtSpeed.Enabled = isEnable;
            btnSpeed.Enabled = isEnable;
        }
        
        /// <summary>
        /// The array needs at least four items, or indexing throws before anything is drawn. Index
        /// 0 to 3 map to pole 1, zero 1, pole 2, zero 2.
        /// </summary>
        public void InitForm(double[] poleZero)
        {
            _poleZeroW0 = poleZero[0];
            _poleZeroW1 = poleZero[1];
            _poleZeroW2 = poleZero[2];
            _poleZeroW3 = poleZero[3];

            // Redraws with the new values before any drive access, so the chart is current even
            // when offline.
            InitPoleZeroDiagram(zedGraphControl);

            //转矩指令滤波和速度检测滤波
            const string cP2_35 = "P2-35";
            const string cP1_12 = "P1-12";
            // The filter boxes are enabled only when the drive defines both parameters. If either
            // is missing, or the port is closed, the method stops here and the boxes keep their
            // old text.
            var isParamExist = InteractiveInterface.IsExistParam(cP2_35) && InteractiveInterface.IsExistParam(cP1_12);
            txtTorque.Enabled = isParamExist;
            btnTorque.Enabled = isParamExist;
            txtSpeed.Enabled = isParamExist;
            btnSpeed.Enabled = isParamExist;
            if(!isParamExist ||!InteractiveInterface.IsSerialPortOpen())
                return;
            // Any read failure is swallowed. A failure on the second read leaves txtTorque filled
            // and txtSpeed unchanged.
            try
            {
                var para = new ServoDataStructure.ServoParaVal(cP2_35, 0);
                para = InteractiveInterface.ReadSingleParam(_slaveAdd, para);
                txtTorque.Text = para.Value.ToString();
                para = new ServoDataStructure.ServoParaVal(cP1_12, 0);
                para = InteractiveInterface.ReadSingleParam(_slaveAdd, para);
                txtSpeed.Text = para.Value.ToString();
            }
            catch (Exception)
            {
            }
            
        }

        private void InitPoleZeroDiagram(ZedGraphControl z)
        {
            // Clears old curves so a repeated InitForm does not stack one curve on another.
            z.GraphPane.CurveList.Clear();
            var myPane = z.GraphPane;
            myPane.Title.Text = " ";
            myPane.Legend.IsVisible = false;
            //定义坐标名称
            myPane.XAxis.Title.Text = "[Hz]";
            myPane.YAxis.Title.Text = "[db]";
            myPane.XAxis.Scale.FontSpec.Size = 13; //坐标轴刻度的字体大小
            myPane.XAxis.Title.FontSpec.Size = 13; //横坐标标题字体大小
            myPane.Legend.FontSpec.Size = 13; //图例字体大小
            myPane.YAxis.Scale.FontSpec.Size = 13;
            z.IsShowPointValues = true;
            
            myPane.YAxis.IsVisible = true; //显示Y轴坐标刻度
            myPane.XAxis.Scale.IsUseTenPower = false; //关闭科学计数
            myPane.XAxis.MajorGrid.IsVisible = true;
            myPane.XAxis.MinorGrid.DashOn = myPane.XAxis.MajorGrid.DashOn;
            myPane.XAxis.MinorGrid.DashOff = myPane.XAxis.MajorGrid.DashOff;
            myPane.XAxis.MinorGrid.IsVisible = true;

            // Turns off the context menu and mouse zoom, so a left-button drag moves a value
            // instead of zooming the chart.
            ChangeZedGraphAttr(z, false);

            // Fills the text boxes from the fields so they match the curve that DrawChart draws
            // next.
            txtPoleOne.Text = _poleZeroW0.ToString();
            txtZeroPointOne.Text = _poleZeroW1.ToString();
            txtPoleTwo.Text = _poleZeroW2.ToString();
            txtZeroPointTwo.Text = _poleZeroW3.ToString();
            DrawChart(z);
            // Turns each value into a screen X after DrawChart, because the pixel positions depend
            // on the axis range that DrawChart has just set.
            _pointX1 = myPane.GeneralTransform(_poleZeroW0, 0, CoordType.AxisXYScale).X;
            _pointX2 = myPane.GeneralTransform(_poleZeroW1, 0, CoordType.AxisXYScale).X;
            _pointX3 = myPane.GeneralTransform(_poleZeroW2, 0, CoordType.AxisXYScale).X;
            _pointX4 = myPane.GeneralTransform(_poleZeroW3, 0, CoordType.AxisXYScale).X;
        }

        /// <summary>
        /// Maps a screen point to axis values, with X rounded to 3 decimals and Y left as is. When
        /// the point is in no chart rectangle it returns (0,0).
        /// </summary>
        internal static PointF Coordinate(ZedGraphControl zedGraph, PointF mousePt)
        {
            double xCoordinate = 0;
            GraphPane pane = zedGraph.MasterPane.FindChartRect(mousePt);
            if (pane == null)
                return new PointF();
            double X, realY;
            pane.ReverseTransform(mousePt, out X, out realY);
            // Only X is rounded, to 3 decimals; the drag handler rounds it again to 1 decimal
            // before storing it.
            xCoordinate = Math.Round(X, 3);
            return new PointF((float)xCoordinate, (float)realY);
        }
        private static void ChangeZedGraphAttr(ZedGraphControl z, bool visible)
        {
            //右键菜单
            z.IsShowContextMenu = visible;
            // With visible false no mouse button zooms, and horizontal and vertical zoom are both
            // off.
            z.ZoomButtons = !visible ? MouseButtons.None : MouseButtons.Left;
            z.IsEnableHZoom = visible;
            z.IsEnableVZoom = visible;
        }
        /// <summary>
        /// Rebuilds the single curve from the four fields on each call. The previous curve is
        /// removed first, so exactly one curve is shown.
        /// </summary>
        private void DrawChart(ZedGraphControl z)
        {
            z.GraphPane.CurveList.Clear();
            var myPane = z.GraphPane;
            var myPointList = new PointPairList();
            double w0 = _poleZeroW0;
            double w1 = _poleZeroW1;
            double w2 = _poleZeroW2;
            double w3 = _poleZeroW3;

            //坐标系用对数
            myPane.XAxis.Scale.Min = 10; //坐标刻度最小值，也就是图表范围的最小值，取决于你的测量范围
            // Log scale from 10 to 65535. The first point at 0.1 lies below this range, so the
            // curve starts at the left edge flat at 0 dB.
            myPane.XAxis.Scale.Max = 65535;
            myPane.XAxis.Type = AxisType.Log;
        
            // Six points: flat at 0 dB up to pole 1, a level segment between zero 1 and pole 2 at
            // the mean of the gains at those two values, then the gain at zero 2 carried out to
            // 65536.
            myPointList.Add(0.1, 0);
            myPointList.Add(w0, 0);
            myPointList.Add(w1, (getAmplitude(w1, w0, w1, w2, w3) + getAmplitude(w2, w0, w1, w2, w3)) / 2);
            myPointList.Add(w2, (getAmplitude(w1, w0, w1, w2, w3) + getAmplitude(w2, w0, w1, w2, w3)) / 2);
            myPointList.Add(w3, getAmplitude(w3, w0, w1, w2, w3));
            myPointList.Add(65536, getAmplitude(w3, w0, w1, w2, w3));

            //y轴范围设置
            double maxAmplitude = myPointList[0].Y;
            double minAmplitude = myPointList[0].Y;
            foreach (var point in myPointList)
            {
                if (point.Y >= maxAmplitude)
                    maxAmplitude = point.Y;
                if (point.Y <= minAmplitude)
                    minAmplitude = point.Y;
            }
            myPane.YAxis.Scale.Max = maxAmplitude + 10;
            myPane.YAxis.Scale.Min = minAmplitude - 10;
            const string t = "曲线一";
            var curvei = myPane.AddCurve(ServoDataStructure.Lang.Tr(t), myPointList, Color.Red,
                                         SymbolType.Diamond);
            curvei.Line.Width = 3.0F;
            curvei.Symbol.Fill = new Fill(Color.Blue);
            // AxisChange recomputes the scales for the new points, and Refresh repaints the
            // control.
            z.AxisChange();
            z.Refresh();
        }

        /// <summary>
        /// Returns the gain in dB of a complex response whose real part is A_part and imaginary
        /// part is gamma, each a ratio with the same denominator (w²+w0²)(w²+w2²). At w = 0 only
        /// the w0²·w2² term remains, so A_part = 1, gamma = 0 and the result is 20·log10(1) = 0 dB,
        /// which matches the flat start drawn by DrawChart. If w1 or w3 is 0, the divisions give
        /// infinities or NaN.
        /// </summary>
        public double getAmplitude(double w, double w0, double w1, double w2, double w3)
        {
            var fenzi = Math.Pow(w0, 2) * Math.Pow(w2, 2) - Math.Pow(w, 2) * w0 * w2
                        + Math.Pow(w, 2) * w0 * Math.Pow(w2, 2) / w1 + Math.Pow(w, 2) * Math.Pow(w0, 2) * w2 / w1
                        + Math.Pow(w, 2) * w0 * Math.Pow(w2, 2) / w3 + Math.Pow(w, 2) * Math.Pow(w0, 2) * w2 / w3
                        + Math.Pow(w, 4) * w0 * w2 / (w1 * w3) - Math.Pow(w, 2) * w0 * Math.Pow(w2, 2) / (w1 * w3);
            var fenmu = (Math.Pow(w, 2) + Math.Pow(w0, 2)) * (Math.Pow(w, 2) + Math.Pow(w2, 2));
            var A_part = fenzi / fenmu;
            var gamma_fenzi = w * w0 * Math.Pow(w2, 2) + w * Math.Pow(w0, 2) * w2 + Math.Pow(w, 3) * w0 * w2 / w1 +
                              Math.Pow(w, 3) * w0 * w2 / w3 - w * Math.Pow(w0, 2) * Math.Pow(w2, 2) / w3 -
                              w * Math.Pow(w0, 2) * Math.Pow(w2, 2) / w1 -
                              Math.Pow(w, 3) * w0 * Math.Pow(w2, 2) / (w1 * w3) -
                              Math.Pow(w, 3) * Math.Pow(w0, 2) * w2 / (w1 * w3);
            var gamma_fenmu = (Math.Pow(w, 2) + Math.Pow(w0, 2)) * (Math.Pow(w, 2) + Math.Pow(w2, 2));
            var gamma = gamma_fenzi / gamma_fenmu;
            // Magnitude is sqrt(A² + γ²), converted to dB by 20·log10; a magnitude of 0.1 gives
            // -20 dB.
            var amplitude = 20 * Math.Log10(Math.Sqrt(Math.Pow(A_part, 2) + Math.Pow(gamma, 2)));
            return amplitude;
        }
        internal static void RefreshZed(ZedGraphControl z)
        {
            z.AxisChange();
            z.Refresh();
        }
        /// <summary>
        /// Works in pixels: each value is mapped to a screen X, and the value or values closest to
        /// the pointer are collected. Exactly two ties happen when two values share a pixel or the
        /// pointer is exactly between them. Then a pointer at or left of the first one's X picks
        /// the lower index, and a pointer to the right picks the higher one. For example, with zero
        /// 1 and pole 2 both at pixel 300, a pointer at 299 picks zero 1 and a pointer at 301 picks
        /// pole 2, which keeps their order. With three or more ties the lowest index wins.
        /// </summary>
        internal int GetCursorIndex(GraphPane myPane, PointF p)
        {
            var pointX1 = myPane.GeneralTransform(_poleZeroW0, 0, CoordType.AxisXYScale).X;
            var pointX2 = myPane.GeneralTransform(_poleZeroW1, 0, CoordType.AxisXYScale).X;
            var pointX3 = myPane.GeneralTransform(_poleZeroW2, 0, CoordType.AxisXYScale).X;
            var pointX4 = myPane.GeneralTransform(_poleZeroW3, 0, CoordType.AxisXYScale).X;

            var pointXs = new[] { pointX1, pointX2, pointX3, pointX4 };
            float[] distances = { Math.Abs(pointX1 - p.X), Math.Abs(pointX2 - p.X), Math.Abs(pointX3 - p.X), Math.Abs(pointX4 - p.X) };
            var indexes = new List<int>();
            for (var i = 0; i < distances.Length; i++)
            {
                if (distances[i] == Min(distances))
                    indexes.Add(i);
            }
            if (indexes.Count == 2)
            {
                if (p.X <= pointXs[indexes[0]])
                    _movingIndex = indexes[0];
                else
                    _movingIndex = indexes[1];
            }
            else
            {
                _movingIndex = indexes[0];
            }

            // Also stores the result in _movingIndex, so callers can ignore the return value.
            return _movingIndex;
        }
        /// <summary>
        /// Returns the smallest item. Null input and an empty array both throw. For {5, 2, 2, 9}
        /// the result is 2; on ties the first one found is kept because only a strictly smaller
        /// value replaces it.
        /// </summary>
        public static float Min(float[] array)
        {
            if (array == null)
            {
                throw new Exception(ServoDataStructure.Lang.Tr("数组空异常"));
            }
            float minValue = 0; ;
            bool hasValue = false;

            foreach (var v in array)
            {
                if (hasValue)
                {
                    if (v < minValue)
                    {
                        minValue = v;
                    }
                }
                else
                {
                    minValue = v;
                    hasValue = true;
                }
            }

            if (hasValue)
            {
                return minValue;
            }
            throw new Exception(ServoDataStructure.Lang.Tr("没找到"));
        }

        /// <summary>
        /// Ctrl+left or middle-button moves only refresh the chart. Returning false leaves
        /// ZedGraph's own mouse handling in place.
        /// </summary>
        private bool zedGraphControl_MouseMoveEvent(ZedGraphControl zed, MouseEventArgs e)
        {
            if ((e.Button == MouseButtons.Left && ModifierKeys == Keys.Control)
                || e.Button == MouseButtons.Middle)
            {
                RefreshZed(zed);
                return false;
            }

            if (e.Button != MouseButtons.Left)
                return false;

            var p = new PointF(e.X, e.Y);

            // Drags outside the plot rectangle are ignored, so values can only be set to positions
            // on the chart.
            if (!zed.GraphPane.Chart.Rect.Contains(p))
            {
                return false;
            }
            // Coordinate returns (0,0) when no pane is hit, and a negative X stops the update
            // here.
            var newP = Coordinate(zed, p);
            if (newP.X < 0)
                return false;

            // If the click handler has not yet chosen a value, the first drag move chooses it.
            if (_movingIndex == -1)
                GetCursorIndex(zed.GraphPane, p);

            if (e.Button != MouseButtons.Left)
            {
                return false;
            }
            zed.GraphPane.GeneralTransform(newP.X, 0, CoordType.AxisXYScale);

            // Stores the pointer's X rounded to one decimal in the chosen field, mirrors it in its
            // text box and redraws. The drag does not check order against the other three values;
            // btnWrite_Click checks that.
            switch (_movingIndex)
            {
                case 0:
                    _poleZeroW0 = Math.Round(newP.X,1);
                    _pointX1 = p.X;
                    txtPoleOne.Text = _poleZeroW0.ToString();
                    DrawChart(zed);
                    break;
                case 1:
                    _poleZeroW1 = Math.Round(newP.X,1);
                    txtZeroPointOne.Text = _poleZeroW1.ToString();
                    _pointX2 = p.X;
                    DrawChart(zed);
                    break;
                case 2:
                    _poleZeroW2 = Math.Round(newP.X,1);
                    txtPoleTwo.Text = _poleZeroW2.ToString();
                    _pointX3 = p.X;
                    DrawChart(zed);
                    break;
                case 3:
                    _poleZeroW3 = Math.Round(newP.X,1);
                    txtZeroPointTwo.Text = _poleZeroW3.ToString();
                    _pointX4 = p.X;
                    DrawChart(zed);
                    break;
                default:
                    break;
            }
            return false;
        }

        


        /// <summary>
        /// Chooses the value nearest a left click when no drag is under way.
        /// </summary>
        private void zedGraphControl_MouseClick(object sender, MouseEventArgs e)
        {
            var p = new PointF(e.X, e.Y);
            
            if (_movingIndex == -1 && e.Button == MouseButtons.Left)
                GetCursorIndex(zedGraphControl.GraphPane, p);
        }
        /// <summary>
        /// Ends the drag, so the next press picks the nearest value again.
        /// </summary>
        private bool zedGraphControl_MouseUpEvent(ZedGraphControl sender, MouseEventArgs e)
        {
            _movingIndex = -1;
            return false;
        }
        /// <summary>
        /// Toggles the filter on the drive. The current state is read from the button text: the
        /// enable label writes 1 to PE-01.2 and allows btnWrite, and the other label writes 0 and
        /// blocks btnWrite.
        /// </summary>
        private void btnOpen_Click(object sender, EventArgs e)
        {
            if (!InteractiveInterface.IsSerialPortOpen())
            {
                Util.ShowInfoMsg(ServoDataStructure.Lang.Tr("离线状态无法进行此操作。"));
                return;
            }
            if (btnOpen.Text == ServoDataStructure.Lang.Tr("使能"))
            {
                InteractiveInterface.WriteSingleParam(_slaveAdd, new ServoDataStructure.ServoParaVal("PE-01.2", 1));
                btnWrite.Enabled = true;
                btnOpen.Text = ServoDataStructure.Lang.Tr("关使能");
                return;
            }
            InteractiveInterface.WriteSingleParam(_slaveAdd, new ServoDataStructure.ServoParaVal("PE-01.2", 0));
            btnWrite.Enabled = false;
            btnOpen.Text = ServoDataStructure.Lang.Tr("使能");
        }

        /// <summary>
        /// Register addresses for pole 1, zero 1, pole 2 and zero 2, in the order btnWrite_Click
        /// writes them.
        /// </summary>
        private enum PoleZeroAssignment
        {
            PE_48 = 0xe30,
            PE_49 = 0xe31,
            PE_50 = 0xe32,
            PE_51 = 0xe33,
            PE_01_2 = 0xe01
        }

        private void btnWrite_Click(object sender, EventArgs e)
        {
            if (!InteractiveInterface.IsSerialPortOpen())
            {
                Util.ShowInfoMsg(ServoDataStructure.Lang.Tr("离线状态无法进行此操作。"));
                return;
            }
            // Stops here unless the device-info check passes, before any register is written.
            if (!MachPropertiesComm.GetDeviceInfo().IsDS5C2OfTheSameKind)
            {
                Util.ShowInfoMsg(ServoDataStructure.Lang.Tr("当前只有DS5C2/DS5C5系列支持该功能。"));
                return;
            }
            // The registers are written only when the values are in ascending order, pole 1 <=
            // zero 1 <= pole 2 <= zero 2, and zero 2 fits a register. Equal neighbours are allowed.
            if (_poleZeroW0 <= _poleZeroW1 && _poleZeroW1 <= _poleZeroW2 && _poleZeroW2 <= _poleZeroW3 && Math.Round(_poleZeroW3) <= ushort.MaxValue)
            {
                try
                {
                    // Math.Round uses banker's rounding, so 99.6 gives 100 and 2.5 gives 2. The
                    // order check above compares the unrounded values.
                    var param1 = (ushort)Math.Round(_poleZeroW0);
                    var param2 = (ushort)Math.Round(_poleZeroW1);
                    var param3 = (ushort)Math.Round(_poleZeroW2);
                    var param4 = (ushort)Math.Round(_poleZeroW3);
                    // The four writes run one after another. If a later one throws, the earlier
                    // ones have already been sent, and the message box shows the error.
                    InteractiveInterface.WriteSingleRegister(_slaveAdd, (ushort)PoleZeroAssignment.PE_48, param1);
                    InteractiveInterface.WriteSingleRegister(_slaveAdd, (ushort)PoleZeroAssignment.PE_49, param2);
                    InteractiveInterface.WriteSingleRegister(_slaveAdd, (ushort)PoleZeroAssignment.PE_50, param3);
                    InteractiveInterface.WriteSingleRegister(_slaveAdd, (ushort)PoleZeroAssignment.PE_51, param4);
                    Util.ShowInfoMsg(ServoDataStructure.Lang.Tr("写入参数成功"));
                }

                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            else
            {
                Util.ShowInfoMsg(ServoDataStructure.Lang.Tr("输入的值需在有效范围内"));
            }
        }
        private void txtPoleOne_KeyUp(object sender, KeyEventArgs e)
        {
            #region 按下回车键,重绘图表

            // Runs on Enter with a non-empty box. Double.Parse follows the current culture; text
            // it cannot parse shows an error and leaves the field unchanged.
            if ((e.KeyCode == Keys.Enter) && (txtPoleOne.Text != ""))
            {
                try
                {
                    var poleZeroW0 = Double.Parse(txtPoleOne.Text.Trim());
                    // Only pole 1 has this lower limit of 0.1; a smaller value clears the box and
                    // keeps the old field value.
                    if (poleZeroW0 < 0.1)
                    {
                        Util.ShowInfoMsg(ServoDataStructure.Lang.Tr("输入的值需在有效范围内"));
                        txtPoleOne.Clear();
                        return;
                    }
                    _poleZeroW0 = poleZeroW0;
                    _pointX1 = zedGraphControl.GraphPane.GeneralTransform(_poleZeroW0, 0, CoordType.AxisXYScale).X;
                    DrawChart(zedGraphControl);
                }
                catch (Exception)
                {
                    Util.ShowInfoMsg(ServoDataStructure.Lang.Tr("请输入有效数组!"));
                }
            }
            #endregion
        }

        private void txtZeroPointOne_KeyUp(object sender, KeyEventArgs e)
        {
            #region 按下回车键,重绘图表

            // Same flow as the pole 1 handler, without a lower limit, and it stores any value that
            // parses.
            if ((e.KeyCode == Keys.Enter) && (txtZeroPointOne.Text != ""))
            {
                try
                {
                    var poleZeroW1 = Double.Parse(txtZeroPointOne.Text.Trim());
                    _poleZeroW1 = poleZeroW1;
                    _pointX2 = zedGraphControl.GraphPane.GeneralTransform(_poleZeroW1, 0, CoordType.AxisXYScale).X;
                    DrawChart(zedGraphControl);
                }
                catch (Exception)
                {
                    Util.ShowInfoMsg(ServoDataStructure.Lang.Tr("请输入有效数组!"));
                }
            }
            #endregion
        }

        private void txtPoleTwo_KeyUp(object sender, KeyEventArgs e)
        {
            #region 按下回车键,重绘图表

            // Same flow as the zero 1 handler, applied to pole 2.
            if ((e.KeyCode == Keys.Enter) && (txtPoleTwo.Text != ""))
            {
                try
                {
                    var poleZeroW2 = Double.Parse(txtPoleTwo.Text.Trim());
                    _poleZeroW2 = poleZeroW2;
                    _pointX3 = zedGraphControl.GraphPane.GeneralTransform(_poleZeroW2, 0, CoordType.AxisXYScale).X;
                    DrawChart(zedGraphControl);
                }
                catch (Exception)
                {
                    Util.ShowInfoMsg(ServoDataStructure.Lang.Tr("请输入有效数组!"));
                }
            }
            #endregion
        }

        private void txtZeroPointTwo_KeyUp(object sender, KeyEventArgs e)
        {
            #region 按下回车键,重绘图表

            // Same flow as the zero 1 handler, applied to zero 2.
            if ((e.KeyCode == Keys.Enter) && (txtZeroPointTwo.Text != ""))
            {
                try
                {
                    var poleZeroW3 = Double.Parse(txtZeroPointTwo.Text.Trim());
                    _poleZeroW3 = poleZeroW3;
                    _pointX4 = zedGraphControl.GraphPane.GeneralTransform(_poleZeroW3, 0, CoordType.AxisXYScale).X;
                    DrawChart(zedGraphControl);
                }
                catch (Exception)
                {
                    Util.ShowInfoMsg(ServoDataStructure.Lang.Tr("请输入有效数组!"));
                }
            }
            #endregion
        }

        /// <summary>
        /// Applies the same checks as the Enter handler when focus leaves the box, so pressing
        /// Enter and then tabbing away parses the text twice.
        /// </summary>
        private void txtPoleOne_Leave(object sender, EventArgs e)
        {
            #region 失去焦点,重绘图表

            if (txtPoleOne.Text != "")
            {
                try
                {
                    var poleZeroW0 = Double.Parse(txtPoleOne.Text.Trim());
                    if (poleZeroW0 < 0.1)
                    {
                        Util.ShowInfoMsg(ServoDataStructure.Lang.Tr("输入的值需在有效范围内"));
                        txtPoleOne.Clear();
                        return;
                    }
                    _poleZeroW0 = poleZeroW0;
                    _pointX1 = zedGraphControl.GraphPane.GeneralTransform(_poleZeroW0, 0, CoordType.AxisXYScale).X;
                    DrawChart(zedGraphControl);
                }
                catch (Exception)
                {
                    Util.ShowInfoMsg(ServoDataStructure.Lang.Tr("请输入有效数组!"));
                }
            }
            #endregion
        }

        /// <summary>
        /// Leave version of the zero 1 Enter handler.
        /// </summary>
        private void txtZeroPointOne_Leave(object sender, EventArgs e)
        {
            #region 失去焦点,重绘图表

            if (txtZeroPointOne.Text != "")
            {
                try
                {
                    var poleZeroW1 = Double.Parse(txtZeroPointOne.Text.Trim());
                    _poleZeroW1 = poleZeroW1;
                    _pointX2 = zedGraphControl.GraphPane.GeneralTransform(_poleZeroW1, 0, CoordType.AxisXYScale).X;
                    DrawChart(zedGraphControl);
                }
                catch (Exception)
                {
                    Util.ShowInfoMsg(ServoDataStructure.Lang.Tr("请输入有效数组!"));
                }
            }
            #endregion
        }

        /// <summary>
        /// Leave version of the pole 2 Enter handler.
        /// </summary>
        private void txtPoleTwo_Leave(object sender, EventArgs e)
        {
            #region 失去焦点,重绘图表

            if (txtPoleTwo.Text != "")
            {
                try
                {
                    var poleZeroW2 = Double.Parse(txtPoleTwo.Text.Trim());
                    _poleZeroW2 = poleZeroW2;
                    _pointX3 = zedGraphControl.GraphPane.GeneralTransform(_poleZeroW2, 0, CoordType.AxisXYScale).X;
                    DrawChart(zedGraphControl);
                }
                catch (Exception)
                {
                    Util.ShowInfoMsg(ServoDataStructure.Lang.Tr("请输入有效数组!"));
                }
            }
            #endregion
        }

        /// <summary>
        /// Leave version of the zero 2 Enter handler.
        /// </summary>
        private void txtZeroPointTwo_Leave(object sender, EventArgs e)
        {
            #region 失去焦点,重绘图表

            if (txtZeroPointTwo.Text != "")
            {
                try
                {
                    var poleZeroW3 = Double.Parse(txtZeroPointTwo.Text.Trim());
                    _poleZeroW3 = poleZeroW3;
                    _pointX4 = zedGraphControl.GraphPane.GeneralTransform(_poleZeroW3, 0, CoordType.AxisXYScale).X;
                    DrawChart(zedGraphControl);
                }
                catch (Exception)
                {
                    Util.ShowInfoMsg(ServoDataStructure.Lang.Tr("请输入有效数组!"));
                }
            }
            #endregion
        }
        #endregion

        /// <summary>
        /// Checks that the port is open and the box is not empty, then checks that the value is an
        /// integer within the parameter's Min and Max, then writes it to the drive and updates the
        /// stored copy. Notify runs after the update.
        /// </summary>
        private void btnTorque_Click(object sender, EventArgs e)
        {
            if (!InteractiveInterface.IsSerialPortOpen())
            {
                Util.ShowInfoMsg(ServoDataStructure.Lang.Tr("离线状态无法进行此操作。"));
                return;
            }
            try
            {
                const string cP2_35 = "P2-35";
                if (string.IsNullOrEmpty(txtTorque.Text))
                {
                    Util.ShowErrMsg(ServoDataStructure.Lang.Tr("转矩指令滤波时间常数输入值不能为空！请重新输入"));
                    return;
                }
                var para = InteractiveInterface.GetParamInfo(cP2_35);
                int value;
                // A non-integer such as "1.5" fails TryParse and gets the same out-of-range
                // message as a number beyond the limits.
                if (!int.TryParse(txtTorque.Text, out value) || value > para.Max ||value<para.Min)
                {
                    Util.ShowErrMsg(ServoDataStructure.Lang.Tr("转矩指令滤波时间常数设置值超出范围！！！"));
                    return;
                }

                var servoParaVal = new ServoDataStructure.ServoParaVal(cP2_35, value);
                // The drive write comes first, so if it throws the stored copy is not updated.
                InteractiveInterface.WriteSingleParam(_slaveAdd, servoParaVal);
                InteractiveInterface.UpdateSingleParams(_slaveAdd, servoParaVal);
                InteractiveInterface.Notify();
                Util.ShowInfoMsg(ServoDataStructure.Lang.Tr("参数写入成功！"));
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                // The exception is logged to the console and then rethrown, so it reaches the
                // caller of the click handler rather than being shown here.
                throw;
            }
        }
        /// <summary>
        /// Same steps as btnTorque_Click, for P1-12 and txtSpeed.
        /// </summary>
        private void btnSpeed_Click(object sender, EventArgs e)
        {
            if (!InteractiveInterface.IsSerialPortOpen())
            {
                Util.ShowInfoMsg(ServoDataStructure.Lang.Tr("离线状态无法进行此操作。"));
                return;
            }
            try
            {
                const string cP1_12 = "P1-12";
                if (string.IsNullOrEmpty(txtSpeed.Text))
                {
                    Util.ShowErrMsg(ServoDataStructure.Lang.Tr("速度检测滤波输入值不能为空！请重新输入"));
                    return;
                }
                var para = InteractiveInterface.GetParamInfo(cP1_12);
                int value;
                if (!int.TryParse(txtSpeed.Text, out value) || value > para.Max || value < para.Min)
                {
                    Util.ShowErrMsg(ServoDataStructure.Lang.Tr("速度检测滤波设置值超出范围！！！"));
                    return;
                }
                var servoParaVal = new ServoDataStructure.ServoParaVal(cP1_12, value);
                InteractiveInterface.WriteSingleParam(_slaveAdd, servoParaVal);
                InteractiveInterface.UpdateSingleParams(_slaveAdd, servoParaVal);
                InteractiveInterface.Notify();
                Util.ShowInfoMsg(ServoDataStructure.Lang.Tr("参数写入成功！"));
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                throw;
            }
        }
    }
}
