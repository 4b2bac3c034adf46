using System;
using System.Windows.Forms;

namespace Utility.ServoDataStructure
{
    /// <summary>
    /// Relay for monitor screen events. Every raise method checks for subscribers first, so raising
    /// with none attached does nothing; handlers run synchronously on the caller's thread.
    /// </summary>
    public class NotifyEvent
    {
        /// <summary>
        /// 监视操作，监视控制发生变化，通知监视界面去响应相应的操作，对应的操作数据结构为enum
        /// </summary>
        public event EventHandler OnEvent;

        #region 监视timer 结束和重启发生的事
        /// <summary>
        /// 监视关闭timer
        /// </summary>
        public event EventHandler CloseTimer;

        /// <summary>
        /// 监视重新打开timer
        /// </summary>
        public event EventHandler OpenTimer;
        #endregion

        /// <summary>
        /// 监控参数设置完成
        /// </summary>
        public event EventHandler ChangeRTControlsState;

        public event Action<string> ShowFilePath;

        /// <summary>
        /// 通知窗口改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Notify(object sender = null, EventArgs e = null)
        {
            // Both arguments default to null, so OnEvent handlers must accept a null sender and
            // null EventArgs.
            if (OnEvent != null)
                OnEvent(sender, e);
        }


        /// <summary>
        /// 在监控界面上，辨识和采样区的隔离
        /// </summary>
        public event EventHandler MouseClick;

        /// <summary>
        /// Mouse单击信号触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Mouse_Click(object sender, EventArgs e)
        {
            if (MouseClick != null)
            {
                MouseClick(sender, e);
            }
        }

        /// <summary>
        /// 触发修改监视下拉列表是否可用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Change_RTControlsState(object sender, EventArgs e)
        {
            if (ChangeRTControlsState != null)
            {
                ChangeRTControlsState(sender, e);
            }
        }
        /// <summary>
        /// 继电器使能或释放成功，需要修改页面对应为闪动状态
        /// </summary>
        public event EventHandler BlankingLabel;

        /// <summary>
        /// 触发BlankLabel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Blanking_Label(object sender, EventArgs e)
        {
            if (BlankingLabel != null)
            {
                BlankingLabel(sender, e);
            }
        }


        /// <summary>
        /// 关闭定时器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Close_Timer(object sender = null, EventArgs e = null)
        {
            // Like Notify, Close_Timer and Open_Timer pass a null sender and null args when called
            // without arguments.
            if (CloseTimer != null)
            {
                CloseTimer(sender, e);
            }
        }

        /// <summary>
        /// 打开定时器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Open_Timer(object sender = null, EventArgs e = null)
        {
            if (OpenTimer != null)
            {
                OpenTimer(sender, e);
            }
        }


        /// <summary>
        /// 触发导出“导出编码器日志”时编码器log文件的路径
        /// </summary>
        /// <param name="filepath"></param>
        public void Show_FilePath(string filepath)
        {
            // Handlers get the path exactly as given; nothing checks that it is non-null or that
            // the file exists.
            if (ShowFilePath != null)
            {
                ShowFilePath(filepath);
            }
        }

        /// <summary>
        /// 通知刷新页面
        /// </summary>
        public event Action ERefreshUI;

        /// <summary>
        /// 触发刷新页面
        /// </summary>
        public void RefreshUI()
        {
            // ERefreshUI carries no sender or arguments, so subscribers cannot tell who asked for
            // the refresh.
            if (ERefreshUI != null)
            {
                ERefreshUI();
            }
        }
    }
}
