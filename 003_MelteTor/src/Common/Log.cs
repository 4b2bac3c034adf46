/*
 * Sends text or byte dumps to the log4net logger named UILogger, but only while Appconfig.LogMode
 * is 1; otherwise messages are dropped silently.
 */
using System;
using System.Windows.Forms;

namespace MelteTor.Common
{
    class Log
    {
        /// <summary>
        /// 显示到界面的Log使用的实例
        /// </summary>
        private static log4net.ILog UILogger = log4net.LogManager.GetLogger("UILogger");

        /// <summary>
        /// 在界面显示日志
        /// </summary>
        /// <param name="message"></param>
        public static void WriteUILog(string message)
        {
            if (Appconfig.LogMode != 1)
                return;

            UILogger.Info(message);
        }

        public static void WriteUILog(byte[] buf)
        {
            if (Appconfig.LogMode != 1)
                return;

            // Bytes are written as hex text, so { 0x0A, 0xFF } logs as 0x0A,0xFF.
            string message = string.Join(",", Array.ConvertAll(buf, delegate(byte b) { return "0x" + b.ToString("X2"); }));
            UILogger.Info(message);
        }
    }
}
