/*
 * Measures how long delegates take with one Stopwatch that keeps a running total: each Run starts
 * it, calls the delegate, stops it and stores a message with the total and this call's
 * milliseconds, which Print sends to Debug output, or Run itself does when IsPrintEveryTime is
 * set.
 */
using System;
using System.Diagnostics;

namespace Utility
{
    /// <summary>
    /// 程序运行时间
    /// 使用方法：
    /// 先声明
    /// var c = new CalcRunTime();
    /// 快速测试的方式：
    /// c.Run(() => { ... });
    /// </summary>
    public class CalcRunTime
    {
        private readonly Stopwatch _sw = new Stopwatch();

        public Boolean IsPrintEveryTime = false;

        private string _strOutput;

        public delegate void FuncDelegate();

        public void Run(FuncDelegate func)
        {
            Run(func, "");
        }

        public void Run(FuncDelegate func, string info)
        {
            // Total before this call; a total of 120 that reaches 150 afterwards reports 30 for
            // this call.
            var et = _sw.ElapsedMilliseconds;

            _sw.Start();

            func();

            _sw.Stop();

            _strOutput = "代码运行时间(" + info + "):累计:" + _sw.ElapsedMilliseconds + ",本次:" + (_sw.ElapsedMilliseconds - et);

            if (IsPrintEveryTime)
            {
                Debug.Print(_strOutput);
            }
        }

        public Int64 ElapsedMilliseconds
        {
            get
            {
                return _sw.ElapsedMilliseconds;
            }
        }

        public void Print()
        {
            Debug.Print(_strOutput);
        }

        public void Reset()
        {
            _sw.Reset();
        }
    }
}
