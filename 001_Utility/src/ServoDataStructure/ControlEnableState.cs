/*
 * Event arguments that carry one enable flag, set by the constructor.
 */
using System;
using System.Xml.Serialization;

namespace Utility.ServoDataStructure
{
    /// <summary>
    /// 用于调试界面控件使能的事件类
    /// </summary>
    public class ControlEnableState : EventArgs
    {
        /// <summary>
        /// 控件使能状态
        /// </summary>
        public bool EnableState { get; set; }

        public ControlEnableState(bool state)
        {
            EnableState = state;
        }
    }
}
