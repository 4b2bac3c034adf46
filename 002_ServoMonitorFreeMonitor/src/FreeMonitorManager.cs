/*
 * Keeps the list of servo parameters chosen for monitoring, polls their values on a background
 * thread and turns them into display rows for the form. FreeMonitor is the shared instance; Add,
 * Del, DelAll and MoveMonitorObject change _paraItems and rebuild the form's grid through
 * Instance. StartMonitor queues ReadMonitorVal, which every 400 ms reads the watched parameters
 * axis by axis and swaps the result into _paraVals under _locker. The form's timer then calls
 * GetMonitorVal to format those values into FreeMonitorVals, which it reads. A generation counter
 * ends an older worker when monitoring is restarted.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Utility;
using ServoDataStructure = Utility.ServoDataStructure;

namespace ServoMonitor.FreeMonitor
{
    /// <summary>
    /// 描述：自由监视器
    /// </summary>
    public class FreeMonitorManager
    {
        #region 属性
        /// <summary>
        /// 自由监视器实例
        /// </summary>
        public static FreeMonitorManager FreeMonitor = new FreeMonitorManager();
        #endregion

        #region Public Method
        /// <summary>
        /// 获取参数
        /// </summary>
        internal ThreadSafeList<ServoDataStructure.ServoParaVal> MonitorList() { return _paraItems; }
        /// <summary>
        /// 增加监控参数
        /// </summary>
        internal void Add(ServoDataStructure.ServoParaVal para)
        {
            // A parameter is added only once per parameter number and axis pair; the grid is
            // rebuilt whether or not anything was added.
            if (_paraItems.FindIndex(item => item.SerialNumber == para.SerialNumber && item.AxisNum == para.AxisNum) == -1)
                _paraItems.Add(para);
            Instance.InitDataGridView();
        }
        /// <summary>
        /// 删除监控参数
        /// </summary>
        internal void Del(ServoDataStructure.ServoParaVal para)
        {
            int index = _paraItems.FindIndex(item => item.SerialNumber == para.SerialNumber && item.AxisNum == para.AxisNum);
            if (index != -1)
                _paraItems.RemoveAt(index);
            Instance.InitDataGridView();
        }
        /// <summary>
        /// 删除监控参数
        /// </summary>
        internal void Del(int index)
        {
            // index is a grid row number; out-of-range values such as -1 are ignored.
            if (index < 0 || index >= _paraItems.Count)
                return;
            _paraItems.RemoveAt(index);
            Instance.InitDataGridView();
            Instance.RefreshForm();
        }
        /// <summary>
        /// 删除所有监控参数
        /// </summary>
        internal void DelAll()
        {
            _paraItems.Clear();
            // Polled values are cleared as well, under the lock the poll thread uses, so GetVal
            // finds no leftover values for removed entries.
            lock (_locker)
            {
                _paraVals.Clear();
            }
            Instance.InitDataGridView();
            Instance.RefreshForm();
        }
        /// <summary>
        /// 移动监控参数位置
        /// </summary>
        internal int MoveMonitorObject(int curRowIndex, MoveMode mode)
        {
            // Works out the target row from the mode, then moves the entry by removing and
            // reinserting it. With 4 entries, Top on row 3 gives target 0, the entry goes to the
            // front and 0 is returned; Up on row 0 gives -1, so row 0 is returned and nothing
            // changes.
            int targetRowIndex;
            switch (mode)
            {
                case MoveMode.Up:
                    targetRowIndex = curRowIndex - 1;
                    break;
                case MoveMode.Down:
                    targetRowIndex = curRowIndex + 1;
                    break;
                case MoveMode.Top:
                    targetRowIndex = 0;
                    break;
                case MoveMode.Bottom:
                    targetRowIndex = _paraItems.Count - 1;
                    break;
                default:
                    return curRowIndex;
            }
            // A move to the same row, or with either index out of range, leaves the list as it is.
            if (curRowIndex == targetRowIndex || curRowIndex < 0 || targetRowIndex < 0 || curRowIndex >= _paraItems.Count || targetRowIndex >= _paraItems.Count)
                return curRowIndex;
            ServoDataStructure.ServoParaVal item = _paraItems[curRowIndex];
            _paraItems.RemoveAt(curRowIndex);
            // The target lies in 0..Count-1 of the original list, so inserting into the shortened
            // list still puts the item at exactly that index; for example, Bottom on row 1 of 4
            // removes it and inserts at 3, the new end.
            _paraItems.Insert(targetRowIndex, item);
            Instance.InitDataGridView();
            return targetRowIndex;
        }
        #endregion

        #region Monitor Method
        /// <summary>
        /// 开始监控
        /// </summary>
        internal void StartMonitor()
        {
            // Each start increments _generation and hands the new number to the worker, so a
            // worker from an earlier start sees a mismatch and exits even when _monitoring is true
            // again.
            _monitoring = true;
            ThreadPool.QueueUserWorkItem(ReadMonitorVal, ++_generation);
        }
        /// <summary>
        /// 停止监控
        /// </summary>
        internal void StopMonitor()
        {
            _monitoring = false;
            // The worker checks _monitoring only at the top of its loop, so a pass already past
            // that check can still finish after this returns.
            Thread.Sleep(200);
        }
        /// <summary>
        /// 获取监控值
        /// </summary>
        private void ReadMonitorVal(Object generation)
        {
            // Sleeping first spaces reads 400 ms apart; after the sleep a stale generation ends
            // the loop, while a closed port only skips this pass.
            while (_monitoring && (int)generation == _generation)
            {
                // Sleeping first spaces reads 400 ms apart. A closed port skips the read but keeps
                // the loop running until the flag is cleared; a worker replaced by a later start ends.
                Thread.Sleep(400);
                if ((int)generation != _generation || InteractiveInterface.IsSerialPortOpen() == false)
                    continue;
                // An exception anywhere in a pass discards that pass; _paraVals keeps the previous
                // values and the loop goes on.
                try
                {
                    List<ServoDataStructure.ServoParaVal> polled = new List<ServoDataStructure.ServoParaVal>();
                    // Each axis returned by GetAxisCount is read in one ReadMultParam call with a
                    // copied list of its watched items. Results are gathered into a new list and
                    // swapped in whole, so readers holding _locker see either the old set or the
                    // new one.
                    InteractiveInterface.GetAxisCount().ForEach(slave =>
                        {
                            var axisItems = _paraItems.FindAll(item => item.AxisNum == slave).
                                ConvertAll(obj => obj);
                            polled.AddRange(InteractiveInterface.ReadMultParam(slave, axisItems));
                        });
                    lock (_locker)
                    {
                        _paraVals = polled;
                    }
                }
                catch (Exception)
                {
                }
            }
        }
        #endregion

        #region 显示转换
        /// <summary>
        /// _paraItems is the watched list in display order; _paraVals is the latest polled result,
        /// replaced as a whole and guarded by _locker; FreeMonitorVals is the formatted form of
        /// _paraVals that the form reads.
        /// </summary>
        private readonly ThreadSafeList<ServoDataStructure.ServoParaVal> _paraItems = new ThreadSafeList<ServoDataStructure.ServoParaVal>();
        private List<ServoDataStructure.ServoParaVal> _paraVals = new List<ServoDataStructure.ServoParaVal>();
        internal List<FreeMonitorClass> FreeMonitorVals = new List<FreeMonitorClass>();
        /// <summary>
        /// Builds one display row per watched item in list order, taking the value from the latest
        /// poll when that parameter number and axis are present and leaving it empty otherwise.
        /// AxisNum is zero-based, so axis 0 shows as Axis-1; GetMonitorVal uses the same label,
        /// which the form's tick relies on to match rows.
        /// </summary>
        internal List<FreeMonitorClass> GetVal()
        {
            List<FreeMonitorClass> items = new List<FreeMonitorClass>();
            for (int i = 0; i < _paraItems.Count; i++)
            {
                string value = "";
                ServoDataStructure.RealParaItem paraInfo = InteractiveInterface.GetParamInfo(_paraItems[i].SerialNumber);
                lock (_locker)
                {
                    int index = _paraVals.FindIndex(obj => obj.SerialNumber == _paraItems[i].SerialNumber && obj.AxisNum == _paraItems[i].AxisNum);
                    if (index != -1)
                        value = GetShowVal(index, paraInfo);
                }
                FreeMonitorClass monitorClass = new FreeMonitorClass();
                monitorClass.Axis = string.Format("Axis-{0}", _paraItems[i].AxisNum + 1);
                monitorClass.SerialNumber = _paraItems[i].SerialNumber;
                monitorClass.Name = paraInfo.Name;
                monitorClass.Unit = paraInfo.Unit;
                monitorClass.Val = value;
                items.Add(monitorClass);
            }
            return items;
        }
        /// <summary>
        /// Both callers hold _locker, since this indexes _paraVals. For U0-57 and U0-94 the entry
        /// is followed by three entries with an empty parameter number that carry the other 16-bit
        /// words, combined into one 64-bit count. For example, words 5, 1, 0, 0 from index onward
        /// give 1 × 65536 + 5 = 65541. If those words are missing it returns "0", and all other
        /// parameters are formatted by paraInfo.GetValue.
        /// </summary>
        private string GetShowVal(int index, ServoDataStructure.RealParaItem paraInfo)
        {
            long value = 0;
            ServoDataStructure.ServoParaVal item = _paraVals[index];
            // This check makes sure the three following entries exist before they are read.
            if (index + 3 < _paraVals.Count)
                if (item.SerialNumber != "")
                {
                    //U0-57 电子齿轮实际脉冲读取  U0-94 光栅两个Z信号脉冲距离  bit0~bit15 = multurn_Hig2
                    //                                                           bit16~bit31 = multurn_Hig1
                    //                                                           bit32~bit47 = multurn_Low2
                    //                                                           bit48~bit63 = multurn_Low1
                    if (item.SerialNumber.Substring(0, 5) == "U0-57" || item.SerialNumber.Substring(0, 5) == "U0-94")
                    {
                        if (_paraVals[index + 1].SerialNumber == "" && _paraVals[index + 2].SerialNumber == "" && _paraVals[index + 3].SerialNumber == "")
                        {
                            value = (long)(_paraVals[index + 3].Value * Math.Pow(2, 48)   //  multurn_Low1
                                + (UInt16)_paraVals[index + 2].Value * Math.Pow(2, 32)    //  multurn_Low2
                                + (UInt16)_paraVals[index + 1].Value * Math.Pow(2, 16)    //  multurn_Hig1
                                + (UInt16)item.Value);                                    //  multurn_Hig2
                        }
                    }
                }
            if (item.SerialNumber.Substring(0, 5) == "U0-57" || item.SerialNumber.Substring(0, 5) == "U0-94")
                return value.ToString();
            return paraInfo.GetValue(item.Value);
        }
        /// <summary>
        /// 显示参数
        /// </summary>
        internal void GetMonitorVal()
        {
            // Entries with an empty parameter number are the extra words of a multi-word value, so
            // they get no row of their own. The new list is built privately and then swapped into
            // FreeMonitorVals.
            List<FreeMonitorClass> items = new List<FreeMonitorClass>();
            // The poll thread cannot swap _paraVals while this pass reads it.
            lock (_locker)
            {
                for (int i = 0; i < _paraVals.Count; i++)
                {
                    if (string.IsNullOrEmpty(_paraVals[i].SerialNumber))
                        continue;
                    ServoDataStructure.RealParaItem paraInfo = InteractiveInterface.GetParamInfo(_paraVals[i].SerialNumber);
                    string val = GetShowVal(i, paraInfo);
                    FreeMonitorClass monitorClass = new FreeMonitorClass();
                    monitorClass.Axis = string.Format("Axis-{0}", _paraVals[i].AxisNum + 1);
                    monitorClass.SerialNumber = _paraVals[i].SerialNumber;
                    monitorClass.Name = paraInfo.Name;
                    monitorClass.Unit = paraInfo.Unit;
                    monitorClass.Val = val;
                    items.Add(monitorClass);
                }
            }
            lock (_locker)
            {
                FreeMonitorVals = items;
            }
        }
        #endregion

        #region Enum
        internal enum MoveMode
        {
            Up,
            Down,
            Top,
            Bottom
        }
        #endregion

        #region 属性
        private bool _monitoring;
        /// <summary>
        /// _generation numbers each StartMonitor call; only the worker that holds the current
        /// number keeps running.
        /// </summary>
        private int _generation;
        /// <summary>
        /// 自由监视器窗体
        /// </summary>
        private FreeMonitorForm _mInstance;
        private readonly Object _locker = new Object();
        /// <summary>
        /// A new form is created when none exists or the last one was disposed, so list changes
        /// always rebuild the grid of a form object that has not been disposed.
        /// </summary>
        public FreeMonitorForm Instance
        {
            get
            {
                if (_mInstance == null || _mInstance.IsDisposed)
                    _mInstance = new FreeMonitorForm();
                return _mInstance;
            }
        }
        #endregion
    }


    /// <summary>
    /// 描述：自由监视器显示数据对象
    /// </summary>
    class FreeMonitorClass
    {
        /// <summary>
        /// Axis holds label text such as Axis-1. The form matches grid rows against FreeMonitorVals
        /// by Axis and SerialNumber, and Val is already formatted for display.
        /// </summary>
        public string Axis;/*轴号*/
        public string SerialNumber;/*序号*/
        public string Name;/*参数名称*/
        public string Val;/*值*/
        public string Unit;/*单位*/
    }
}
