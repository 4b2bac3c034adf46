/*
 * Holds the Chinese prompts for the communication-settings form and turns update error codes into
 * text.
 */
using MelteTor.UpdateProgress;

namespace MelteTor.Common
{
    /// <summary>
    /// 通信参数界面的提示文字
    /// </summary>
    static class UpdateNotify
    {
        internal const string IPTxt = "IP地址:";
        internal const string BaudRateTxt = "波特率:";
        internal const string ConfigCommPortName = "请选择端口";
        internal const string ConfigBaudRate = "请选择波特率";
        internal const string ConfigIPAddr = "请输入正确的IP地址";
    }

    static class MultiLanguage
    {
        internal static string ErrString(UpdateErr err)
        {
            // Only UnSupportExpertMode has its own message. Any other value, NoErr included, falls
            // back to the enum name.
            if (err == UpdateErr.UnSupportExpertMode)
                return "该文件不支持专家模式";
            return err.ToString();
        }
    }
}
