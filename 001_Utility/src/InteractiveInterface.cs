/*
 * Holds public static delegate fields that act as shared slots: some code assigns an
 * implementation to a field and other code calls through it without a reference to the
 * implementer. They cover register and parameter reads and writes, device and state queries,
 * logging, timers and model-name conversion. Nothing here assigns them, so each stays null until
 * set elsewhere, and calling one that is still null throws NullReferenceException; a plain
 * assignment replaces whatever was there before.
 */
using System;
using System.Collections.Generic;

namespace Utility
{
    using Utility.ServoDataStructure;

    /// <summary>
    /// 主窗体和子窗体之间的可交互的方法
    /// </summary>
    public class InteractiveInterface
    {
        public static Action<byte, ushort, ushort> WriteSingleRegister;

        public static Action<byte, ushort, ushort[]> WriteMultipleRegisters;

        /// <summary>
        /// If several methods are combined into a Func field with +=, every one runs but only the
        /// last one's return value comes back.
        /// </summary>
        public static Func<byte, ushort, ushort, short[]> ReadHoldingRegisters;

        /// <summary>
        /// 和读取寄存器的关键方法有关
        /// </summary>
        public static Func<byte, ushort, ushort, Action<int>, short[]> ReadHoldingRegistersWithAc;

        public static Action<byte, List<ServoDataStructure.ServoParaVal>> WriteMultParam;

        public static Action<byte, ServoDataStructure.ServoParaVal> WriteSingleParam;

        public static Func<byte, List<ServoDataStructure.ServoParaVal>, List<ServoDataStructure.ServoParaVal>> ReadMultParam;

        public static Func<byte, ServoDataStructure.ServoParaVal, ServoDataStructure.ServoParaVal> ReadSingleParam;

        public static Func<int, ParmGroupChildNode> GetAllGroupParas;

        public static Func<int, List<ServoDataStructure.ParmGroupChildNode>> GetRangeGroupParas;

        public static Func<List<byte>> GetAxisCount;

        public static Func<bool> IsSerialPortOpen;

        public static Func<byte, bool> IsEnable;

        public static Func<bool> IsOpenFile;

        public static Func<string, bool> IsExistParam;

        public static Func<bool> IsDS5C;

        public static Func<bool> IsDS5C2;

        public static Func<bool> IsDS5C5;

        public static Func<bool> IsDS5C2OfTheSameKind;

        public static Func<bool> IsProhibitParamsModify;

        /// <summary>
        /// 判断当前版本是否大于某一版本
        /// </summary>
        public static Func<string, bool> IsLaterVersion;

        /// <summary>
        /// 判断是否要显示状态字和控制字
        /// </summary>
        public static Func<bool> JudgeNewStatusShow;

        public static Func<byte, bool> IsAlarm;
        public static Action<string> LogPrinting;

        public static Action<string> LogReset;

        public static Func<string, RealParaItem> GetParamInfo;

        public static Func<byte, string, ServoParaVal> GetFirstParamInfo;

        /// <summary>
        /// 通过参数名和轴号获取参数值
        /// </summary>
        public static Func<byte, string, ServoParaVal> GetParamVal;

        /// <summary>
        /// 更新参数窗口的参数值,其实就是把其他窗口的数据拿过来
        /// </summary>
        public static Action<byte, ServoParaVal> UpdateSingleParams;

        public static Action<byte, List<ServoParaVal>> UpdateMultParams;

        /// <summary>
        /// An Action field built up with += runs each attached method in the order they were added.
        /// </summary>
        public static Action Notify;

        public static Action OpenTimer;

        public static Action CloseTimer;

        /// <summary>
        /// Matches the EventHandler signature, so an ordinary event-handler method can be assigned
        /// to it directly.
        /// </summary>
        public static Action< Object, EventArgs> BlankingLabel;

        /// <summary>
        /// 根据国内的型号获取对应的国外的型号
        /// </summary>
        public static Func<string, string> DomesticConversionToOverseas;

        public static Func<string, string> DomesticConversionToOverseas2;

    }
}
