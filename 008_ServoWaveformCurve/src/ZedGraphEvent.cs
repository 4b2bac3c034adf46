/*
 * Static helpers that drive a ZedGraph waveform chart: they relabel its context menu, turn sample
 * lists into point lists, attach curves to numbered Y axes, and fit each axis's range and
 * magnitude to its curves. Data goes through AddDataToCurveDataSource and then SetCurveAttribute.
 * SetPanelYAxisState shows, titles and colours an axis only when it has visible curves.
 * AdjustYAxisScaleRange then pads each axis range. GetMagInfos records the per-axis Mag values so
 * that ChangeChartYAxis can apply them again later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using ZedGraph;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using Utility.ServoDataStructure;
using ServoWaveformCurve.Definition;

namespace ServoWaveformCurve
{
	class ZedGraphEvent
	{
		/// <summary>
		/// ZedGraph控件菜单 
		/// </summary>
		/// <param name="menuStrip"></param>
		internal static void ZedGraphMenuStyle(ContextMenuStrip menuStrip)
		{
			// Every item in the strip must be a ToolStripMenuItem, because the foreach casts each
			// item. Items whose names are not listed below keep their default text.
			foreach (ToolStripMenuItem t in menuStrip.Items)
			{
				switch(t.Name)
				{
					// Hidden entries get a fixed string; visible entries are translated through
					// Lang.Tr.
					case "copy": t.Visible = false; t.Text = "复制"; break;
					case "page_setup": t.Visible = false; t.Text = "页面设置"; break;
					case "print": t.Visible = false; t.Text = "打印"; break;
					case "save_as": t.Text = Lang.Tr("另存图表"); break;
					case "export": t.Text = Lang.Tr("导出数据"); break;
					case "set_default": t.Text = Lang.Tr("还原至原始缩放比例"); break;
					case "show_val": t.Text = Lang.Tr("显示节点数值"); break;
					case "undo_all": t.Visible = false; t.Text = "还原缩放/移动"; break;
					case "unzoom": t.Text = Lang.Tr("还原至上一次缩放比例"); break;//还原至上一次缩放比例
					case "vertical_zoom": t.Text = Lang.Tr("纵向缩放"); break;
					case "horizontal_zoom": t.Text = Lang.Tr("横向缩放"); break;
					case "show_cursorval": t.Visible = false; t.Text = "显示游标数值"; break;
				}
			}
		}

		/// <summary>
		/// 刷新图表
		/// </summary>
		/// <param name="z"></param>
		internal static void RefreshZed(ZedGraphControl z)
		{
			// AxisChange recalculates the scales from the current curves, so it has to run before
			// Refresh repaints.
			z.AxisChange();
			z.Refresh();
		}

		/// <summary>
		/// 添加曲线数据
		/// </summary>
		/// <param name="list"></param>
		/// <param name="dataSource"></param>
		/// <param name="sampleFreq"></param>
		/// <param name="isTimes"></param>
		internal static void AddDataToCurveDataSource(PointPairList list, List<double> dataSource, string sampleFreq, bool isTimes)
		{
			for (int i = 0; i < dataSource.Count; i++)
			{
				// With isTimes the X value is the sample index. Otherwise it is the time in
				// milliseconds, i*1000/freq; for example, freq "10000" and i=25 give 2.5.
				// sampleFreq is parsed only in that branch, so a non-numeric string throws only
				// when isTimes is false.
				double rx = isTimes ? i : CurveUtility.GetAccurateVal(i * 1000 * (1.0 / double.Parse(sampleFreq)));
				list.Add(rx, CurveUtility.GetAccurateVal(dataSource[i]));
			}
		}

		/// <summary>
		/// 设置线的属性
		/// </summary>
		/// <param name="name"></param>
		/// <param name="list">数据源</param>
		/// <param name="myPane"></param>
		/// <param name="color">颜色Hex</param>
		/// <param name="displayAxis">显示坐标轴编号,从1开始</param>
		/// <param name="isShow">是否显式</param>
		internal static void SetCurveAttribute(GraphPane myPane, string name, PointPairList list, string color, int displayAxis, bool isShow)
		{
			var c=myPane.AddCurve(name, list, ColorTranslator.FromHtml(color), SymbolType.None);//创建,并对假线类型进行初始化
			c.Symbol.Fill = new Fill(Color.White);
			c.IsVisible = isShow;
			c.IsY2Axis = displayAxis > 1;
			// Axis numbers map as follows: 1 is left index 0, 2 is right index 0, 3 is right index
			// 1, and 0 or below is left index 1.
			c.YAxisIndex = displayAxis > 1 ? displayAxis - 2 : displayAxis == 1 ? 0 : 1;
		}

		/// <summary>
		/// 轴共享
		/// </summary>
		/// <param name="myPane"></param>
		/// <param name="vals"></param>
		/// <param name="data"></param>
		/// <param name="index"></param>
		/// <param name="start"></param>
		/// <param name="isTimes"></param>
		internal static void SetSameAxis(GraphPane myPane, List<ushort> vals, SampConfigAndData data, int index, int start, bool isTimes)
		{
			// k always equals i. row holds the channel positions whose config value is in vals,
			// and displayList holds their axis numbers in the same order.
			List<int> row = new List<int>();
			List<int> displayList = new List<int>();
			int k = 0;
			for (int i = 0; i < data.ChannelConfig[index].Count; i++)
			{
				if (vals.Contains((ushort)data.ChannelConfig[index][i]))
				{
					row.Add(k);
					displayList.Add(data.DisplayAxis[index][i]);
				}
				k++;
			}
			if (row.Count <= 1) return;//只选择了一个通道，故不设置共轴

			// Each selected channel's samples, offset by start, are added as an unnamed, hidden
			// black curve on every selected axis. Two channels on axes 1 and 2 therefore add four
			// curves. Because AdjustYAxisScaleRange ignores visibility, each shared axis gets a
			// range that covers all selected channels.
			row.ForEach(i =>
			{
				PointPairList list = new PointPairList();
				AddDataToCurveDataSource(list, data.SampData[start + i], data.SampFreq, isTimes);
				displayList.ForEach(j =>
				{
					SetCurveAttribute(myPane, "", list, ColorTranslator.ToHtml(Color.Black), j, false);
				});
			});
		}

		internal static void SetPanelYAxisState(GraphPane mypane)
		{
			// An axis is shown only if at least one visible curve uses it. Its title and colour
			// come from the first such curve, so the hidden shared curves never affect them.
			Action<int, bool, Axis> action = (yAxisIndex, isY2Axis, axis) =>
				{
					if (mypane.CurveList == null)
					{
						axis.IsVisible = false;
						return;
					}
					List<CurveItem> curves = mypane.CurveList.FindAll(c => c.IsY2Axis == isY2Axis && c.YAxisIndex == yAxisIndex && c.IsVisible);
					axis.IsVisible = curves.Count != 0;
					if (!axis.IsVisible) return;
					axis.Title.Text = curves[0].Label.Text;
					SetYAxisColor(axis, curves[0].Color);
				};

			// The counters give each axis its position in its own list, which is the value the
			// curves store in YAxisIndex.
			int idx = 0,idx1=0;
			mypane.YAxisList.ForEach(y => action(idx++, false, y));
			mypane.Y2AxisList.ForEach(y => action(idx1++, true, y));
		}

		/// <summary>
		/// All visual parts of the axis take the curve's colour, so a reader can match the axis to
		/// its curve.
		/// </summary>
		internal static void SetYAxisColor(Axis yAxis, Color color)
		{
			yAxis.Color = color;
			yAxis.Scale.FontSpec.FontColor = color;
			yAxis.MajorGrid.Color = color;
			yAxis.MinorGrid.Color = color;
			yAxis.MajorTic.Color = color;
			yAxis.MinorTic.Color = color;
			yAxis.Title.FontSpec.FontColor = color;
		}

		/// <summary>
		/// 调整纵坐标间距
		/// </summary>
		/// <param name="myPane"></param>
		/// <param name="isChangedMag"></param>
		internal static void AdjustYAxisScaleRange(GraphPane myPane, bool isChangedMag)
		{
			if (myPane.CurveList.Count == 0) return;
			double tMax, tMin; int mag;
			List<CurveItem> curves;
			for (int i = 0; i < myPane.YAxisList.Count; i++)
			{
				// Hidden curves are included here, so the shared-axis copies widen the range.
				// FindAll runs at once, so capturing i in the lambda is fine.
				curves = myPane.CurveList.FindAll(item => item.YAxisIndex == i && item.IsY2Axis == false);
				if (curves.Count == 0) continue;
				GetYAxisRange(curves, out tMax, out tMin, out mag);
				// A mag of -1 means that no power-of-ten scaling is needed, and it becomes 0.
				if (isChangedMag)
					myPane.YAxisList[i].Scale.Mag = (mag == -1 ? 0 : mag);
				myPane.YAxisList[i].Scale.Max = tMax;
				myPane.YAxisList[i].Scale.Min = tMin;
			}
			for (int i = 0; i < myPane.Y2AxisList.Count; i++)
			{
				curves = myPane.CurveList.FindAll(item => item.YAxisIndex == i && item.IsY2Axis == true);
				if (curves.Count == 0) continue;
				GetYAxisRange(curves, out tMax, out tMin, out mag);
				if (isChangedMag)
					myPane.Y2AxisList[i].Scale.Mag = (mag == -1 ? 0 : mag);
				myPane.Y2AxisList[i].Scale.Max = tMax;
				myPane.Y2AxisList[i].Scale.Min = tMin;
			}
		}

		/// <summary>
		/// 获取y轴坐标范围信息
		/// </summary>
		/// <param name="curves"></param>
		/// <param name="tMax"></param>
		/// <param name="tMin"></param>
		private static void GetYAxisRange(List<CurveItem> curves, out double tMax, out double tMin, out int mag)
		{
			// If no curve has points, the defaults stay at max 1 and min 0; the min is later
			// turned into -0.1.
			mag = -1;
			tMin = 0; tMax = 1;
			int j = 0;
			for (int i = 0; i < curves.Count; i++)
			{
				if (curves[i].Points.Count != 0)
				{
					double max, min;
					GetCurveYAxisRange(curves[i], out max, out min);
					// The first curve that has points seeds the running extremes.
					if (j++ == 0) { tMax = max; tMin = min; }
					if (max > tMax) tMax = max;
					if (min < tMin) tMin = min;
				}
			}
			// Zero bounds are moved away from zero so that Log10 in CalSuitableRange gets a finite
			// value. All-zero data ends up as 0.1/-0.1 before padding.
			if (tMax == 0) tMax = 0.1;
			if (tMin == 0) tMin = -0.1;
			CalSuitableRange(ref mag,ref tMax, ref tMin);
		}

		/// <summary>
		/// 得到曲线的坐标范围
		/// </summary>
		/// <param name="c"></param>
		/// <param name="max"></param>
		/// <param name="min"></param>
		private static void GetCurveYAxisRange(CurveItem c, out double max, out double min)
		{
			// The caller checks Points.Count first, because Points[0] needs at least one point.
			max = c.Points[0].Y; min = c.Points[0].Y;
			for (int j = 0; j < c.Points.Count; j++)
			{
				if (c.Points[j].Y > max) max = c.Points[j].Y;
				if (c.Points[j].Y < min) min = c.Points[j].Y;
			}
		}

		/// <summary>
		/// 计算最合适的范围值
		/// </summary>
		/// <param name="max"></param>
		/// <param name="min"></param>
		private static void CalSuitableRange(ref int mag, ref double max, ref double min)
		{
			// Example: max=100 and min=-20 give mid=40. The magnitudes are 2 and 1, so mag stays
			// -1. padding=6, range=132, and the result is 106/-26. A magnitude of 5 or more, or -5
			// or less (for example 250000 or 0.00001), sets mag.
			double mid = (max + min) / 2; //中间值

			double maxMagVal = Math.Floor(Math.Log10(Math.Abs(max)));
			double minMagVal = Math.Floor(Math.Log10(Math.Abs(min)));

			double magVal = Math.Max(maxMagVal, minMagVal);
			if (Math.Abs(magVal) >= 5) mag = (int)magVal;
			
			double padding = 0.05 * Math.Abs((max - min));
			// The padding is zero only when max equals min; for example, 3/3 becomes 3.5/2.5.
			if (Math.Abs(padding) <= 0)
				padding = 0.5;

			double maxAxisCoord = max + padding;
			double minAxisCoord = min - padding;

			double range = maxAxisCoord - minAxisCoord;
			max = mid + range / 2;
			min = mid - range / 2;
		}

		/// <summary>
		/// 更改Y轴上的坐标显示
		/// </summary>
		/// <param name="z"></param>
		/// <param name="magInfos"></param>
		internal static void ChangeChartYAxis(ZedGraphControl z, List<MagInfo> magInfos)
		{
			GraphPane mypane = z.GraphPane;
			// With no curves, the axes are left as they are.
			if (mypane.CurveList.Count <= 0) return;

			magInfos.ForEach(m =>
				{
					// Entries hold the index into their own axis list, as GetMagInfos stores it.
					if (!m.IsY2Axis) mypane.YAxisList[m.YAxisIndex].Scale.Mag = m.Mag;
					else mypane.Y2AxisList[m.YAxisIndex].Scale.Mag = m.Mag;
				});
			
			RefreshZed(z);
		}

		/// <summary>
		/// 获取放大倍数信息
		/// </summary>
		/// <param name="myPane"></param>
		/// <returns></returns>
		internal static List<MagInfo> GetMagInfos(GraphPane myPane)
		{
			List<MagInfo> magInfos = new List<MagInfo>();
			for (int i = 0; i < myPane.YAxisList.Count; i++)
			{
				// The left axes are read in reverse, index 1 first and then 0. This relies on
				// YAxisList holding exactly two axes.
				if (myPane.YAxisList[1 - i].IsVisible)
					magInfos.Add(new MagInfo { IsY2Axis = false, YAxisIndex = (1 - i), Mag =  myPane.YAxisList[1 - i].Scale.Mag });
			}
			// The right axes are read in forward order; only visible axes are recorded.
			for (int i = 0; i < myPane.Y2AxisList.Count; i++)
			{
				if (myPane.Y2AxisList[i].IsVisible)
					magInfos.Add(new MagInfo { IsY2Axis = true, YAxisIndex = (i), Mag =  myPane.Y2AxisList[i].Scale.Mag });
			}
			return magInfos;
		}

		/// <summary>
		/// 根据坐标显示
		/// </summary>
		/// <param name="zedGraph"></param>
		/// <param name="mousePt"></param>
		/// <returns></returns>
		internal static double Coordinate(ZedGraphControl zedGraph, PointF mousePt)
		{
			double result = 0;
			// FindChartRect gives null when the point is outside every chart area, and the method
			// then returns 0.
			GraphPane pane = zedGraph.MasterPane.FindChartRect(mousePt);

			if (pane == null)
				return result;
			double xVal, yVal;
			// ReverseTransform converts the pixel point to scale values. Only X is kept, rounded
			// to three decimals, so 2.34567 becomes 2.346.
			pane.ReverseTransform(mousePt, out xVal, out yVal);
			result =  Math.Round(xVal, 3);

			return result;
		}
	}
}
