/*
 * Converts servo parameter values between 16-bit register words and the numbers shown to the user,
 * choosing the rule from each RealParaItem's BitLength: 0 is a whole word, 32 two words, 64 four
 * words, and any other length a bit field at StartBit inside one word. TarValue and WriteBit turn
 * values into words to write, reading the current word through a supplied delegate so a bit field
 * can be merged into it. The DataProcessing overloads and GetPGroupParameterData go the other way,
 * widening raw words with TypeConversion and passing them through ReadBits, ReadPulseParas or
 * ShortsToInt. Two-word values are joined and split either in base 10000 or in 16-bit halves, and
 * both directions ask JudgeParaMergeWay, so they agree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Utility
{
    using Utility.ServoDataStructure;
    using static Utility.ServoDataStructure.DeviceInfo;

    public class ReadwriteOperation
    {
        /// <summary>
        /// 往数据的某一位写数据
        /// </summary>
        /// <param name="tarvalue">写过去的值</param>
        /// <param name="stavalue">原始值</param>
        /// <param name="bitStart">起始位数</param>
        /// <param name="bitLength">长度</param>
        /// <returns></returns>
        public static Int16 BitWrite(Int16 tarvalue, Int16 stavalue, Int32 bitStart, Int32 bitLength)
        {
            Int16 value = tarvalue;

            // The field must end at bit 15 or lower; bitStart 12 with bitLength 5 throws.
            if (bitStart + bitLength > 16) throw new Exception(Lang.Tr( "超出范围，确认起始位和位长度"));

            Int16 mask = 1;

            mask <<= bitStart;
            Int16 firstBit = mask;
            // Widens the mask to bitLength ones starting at bitStart: each pass shifts up one and
            // ORs the first bit back, so bitStart 4, bitLength 3 goes 0x10, 0x30, 0x70.
            for (int i = 0; i < bitLength - 1; i++)
            {
                mask <<= 1;
                mask = (Int16)(firstBit | mask);
            }

            // Clears the field in the original word and ORs in the new value, e.g. stavalue
            // 0x00FF, tarvalue 2, bitStart 4, bitLength 3 gives 0x00AF.
            value = (Int16)((value << bitStart) | (stavalue & (~mask)));
            return value;
        }

        /// <summary>
        /// 读取一个字的某一位
        /// </summary>
        /// <param name="stavalue">原始值</param>
        /// <param name="bitStart">起始位数</param>
        /// <param name="bitLength">长度</param>
        /// <returns></returns>
        public static Int16 BitRead(Int16 stavalue, Int32 bitStart, Int32 bitLength)
        {
            // UInt16 makes the right shift fill with zeros instead of copying the sign bit, and
            // each compound shift stores back into 16 bits, dropping whatever moves past bit 15.
            UInt16 value = (UInt16)stavalue;
            if (bitStart + bitLength > 16)
            {
                throw new Exception(Lang.Tr("超出范围，确认起始位和位长度") );
            }
            // Lifts the field's top bit to bit 15, then shifts the field down to bit 0; for
            // 0x00AF, bitStart 4, bitLength 3 the left shift by 9 keeps 0x5E00 and the right shift
            // by 13 gives 2.
            value <<= (16 - (bitStart + bitLength));

            value >>= (16 - bitLength);

            return (Int16)value;
        }

        /// <summary>
        /// 这个主要是参数里面读取ushort程序只取int16的数据
        /// 然后做判断的问题
        /// </summary>
        /// <param name="stavalue"></param>
        /// <param name="bitStart"></param>
        /// <param name="bitLength"></param>
        /// <returns></returns>
        public static bool BitsRead(Int16 stavalue,Int32 bitStart,Int32 bitLength)
        {
            // True when any bit of the field is set, so a field holding 2 is true as well.
            return BitRead(stavalue, bitStart, bitLength) == 0 ? false : true;
        }

        /// <summary>
        /// 把集合里面序号连续的分为一组
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static List<Int32> Grouping(List<Int32> data)
        {
            // Returns the length of each run of values rising by exactly 1, in order:
            // [1,2,3,7,8,10] gives [3,2,1]. The counts add up to data.Count, and an empty list
            // gives an empty result.
            List<Int32> arr = new List<Int32>();
            Int32 value = 1;
            for (int i = 0; i < data.Count; i++)
            {
                if (i == data.Count - 1)
                {
                    arr.Add(value);
                    continue;
                }
                if (data[i + 1] - data[i] == 1)
                {
                    value++;
                }
                else
                {
                    arr.Add(value);
                    value = 1;
                }
            }
            return arr;
        }


        /// <summary>
        /// 根据查询到的参数的位长、起始为、和最初的modbus地址去判断原始值是什么
        /// 得到目标值
        /// </summary>
        /// <param name="realparam"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public static void TarValue(List<RealParaItem> realparam, ref List<ServoParaVal> param, Func<ushort, int, short[]> action = null)
        {
            // count1 walks realparam and count2 walks param, which starts with one entry per item
            // and gains extra entries as 32- and 64-bit items are split, so count2 runs ahead.
            // temp is the word being built for the address held in modbus, and lastnum counts the
            // earlier entries sharing it.
            short[] temp = new short[1];
            ushort modbus = 0;
            int lastnum = 0, count2 = 0, count1 = 0;

            while (count1 < realparam.Count)
            {
                if (realparam[count1].BitLength != 0 && realparam[count1].BitLength != 32 && realparam[count1].BitLength != 64)
                {
                    // && binds tighter than ||, so a fresh word is read for the very first bit
                    // field, while temp and modbus are still 0, and whenever the address changes.
                    if (temp[0] == 0 && modbus == 0 || modbus != realparam[count1].ModbusAddress)
                    {
                        lastnum = 0;
                        //这个其实就是先读Modbus
                        temp = new short[1];
                        modbus = realparam[count1].ModbusAddress;
                        // With no reader the field is merged into a zero word.
                        if (action != null) temp = action(modbus, 1);

                        temp[0] = BitWrite((Int16)param[count2].Value, temp[0], realparam[count1].StartBit, realparam[count1].BitLength);
                        param[count2].Value = temp[0];
                    }
                    else
                    {
                        // A further field in the same word: it is merged into temp and the result
                        // is copied back to the lastnum entries just before, so after three fields
                        // at one address all three entries hold the merged word.
                        lastnum++;
                        temp[0] = BitWrite((Int16)param[count2].Value, temp[0], realparam[count1].StartBit, realparam[count1].BitLength);
                        param[count2].Value = temp[0];
                        for (int j = 1; j <= lastnum; j++)
                        {
                            param[count2 - j].Value = param[count2].Value;
                        }
                    }
                }
                if (realparam[count1].BitLength == 32)
                {
                    // Splits into [low, high]: the low word replaces the value, the high word is
                    // inserted after it and count2 then steps past it; in base 10000, 123456
                    // becomes 3456 then 12.
                    List<Int32> ints = WritePulseParas(realparam[count1].SerialNumber, param[count2].Value);
                    ServoParaVal pulsepara = new ServoParaVal
                    {
                        Value = ints[1]
                    };
                    param.Insert(count2 + 1, pulsepara);
                    param[count2].Value = ints[0];
                    count2++;
                }
                if (realparam[count1].BitLength == 64)
                {
                    // A 64-bit parameter becomes four entries, lowest word first, so count2
                    // advances three extra steps.
                    short[] words = WriteBit(realparam[count1], param[count2].Value, action);
                    param[count2].Value = words[0];
                    for (int k = 1; k < 4; k++) param.Insert(count2 + k, new ServoParaVal { Value = words[k] });
                    count2 += 3;
                }
                count1++;
                count2++;
            }
        }

        /// <summary>
        /// 对脉冲类型数据进行组合，软件界面留一个窗体
        /// </summary>
        /// <param name="serialnum"></param>
        /// <param name="high"></param>
        /// <param name="low"></param>
        /// <returns></returns>
        public static int ReadPulseParas(string serialnum, int high, int low)
        {
            if (JudgeParaMergeWay(serialnum))
            {
                // Base 10000 joining, used for all serial numbers but the three in
                // JudgeParaMergeWay: high 12, low 3456 give 123456.
                return low + high * 10000;
            }
            else
            {
                // Binary split: high word 1, low word 2 give 0x00010002 = 65538.
                return (low & 0xFFFF) | high << 16;
            }
        }


        /// <summary>
        /// 四个16位位组合成64位
        /// </summary>
        /// <param name="s4"></param>
        /// <param name="s3"></param>
        /// <param name="s2"></param>
        /// <param name="s1"></param>
        /// <returns></returns>
        public static int CombineShortsTo64(short s4, short s3, short s2, short s1)
        {
            // s4 is the lowest word and s1 the highest. Only the low 32 bits fit in an int: s3
            // fills the upper half and s4 the lower half, s1 and s2 are dropped.
            var val = ((s3 & 0xFFFF) << 16) | (s4 & 0xFFFF);
            return val;
        }

        /// <summary>
        /// 把64位的数变为32位的
        /// </summary>
        /// <param name="s4"></param>
        /// <param name="s3"></param>
        /// <param name="s2"></param>
        /// <param name="s1"></param>
        /// <returns></returns>
        public static int CombineShortsTo64(int s4, int s3, int s2, int s1)
        {
            // ShortsToInt passes words already widened by TypeConversion; masking with 0xFFFF
            // strips any sign extension, so signed and unsigned widening give the same result
            // here.
            var val = ((s3 & 0xFFFF) << 16) | (s4 & 0xFFFF);
            return val;
        }

        public static int ShortsToInt(RealParaItem paras, short s4, short s3, short s2, short s1)
        {
            var v1 = TypeConversion(s4, paras.IsUnsigned);
            var v2 = TypeConversion(s3, paras.IsUnsigned);
            var v3 = TypeConversion(s2, paras.IsUnsigned);
            var v4 = TypeConversion(s1, paras.IsUnsigned);
            var val = CombineShortsTo64(v1, v2, v3, v4);
            return val;
        }

        /// <summary>
        /// 判断脉冲型数据合并方式
        /// </summary>
        /// <param name="serialNum"></param>
        /// <returns></returns>
        static bool JudgeParaMergeWay(string serialNum)
        {
            // False only for these three exact serial numbers, full-width tilde included, which
            // use 16-bit halves; every other two-word parameter uses base 10000.
            return !(serialNum == "P0-34～P0-35" || serialNum == "U4-17～U4-18" || serialNum == "U4-19～U4-20");
        }


        /// <summary>
        /// 判断是什么类型的数据送过去
        /// </summary>
        /// <param name="serialnum"></param>
        /// <param name="value">单个参数的界面上的参数值</param>
        /// <returns></returns>
        static List<int> WritePulseParas(string serialnum, int value)
        {
            // Returns [low, high], the reverse of ReadPulseParas; in base 10000 a negative value
            // keeps its sign in both parts, so -123456 gives [-3456, -12], which ReadPulseParas
            // joins back to -123456.
            var arr = new List<int>();
            if (JudgeParaMergeWay(serialnum))
            {
                arr.Add(value % 10000);
                arr.Add(value / 10000);
            }
            else
            {
                arr.Add(value & 0xffff);
                // 0xffff0000 is a uint, so the AND is done in long and the high part is 0 to
                // 65535; -1 gives [65535, 65535], which WriteBit's casts to short turn back into
                // -1 each.
                arr.Add((int)((value & 0xffff0000) >> 16));
            }
            return arr;
        }

        /// <summary>
        /// 通过位长，起始位和原始数据把数据算成实际显示数据
        /// </summary>
        /// <param name="item"></param>
        /// <param name="stavalue"></param>
        /// <returns></returns>
        public static int ReadBits(RealParaItem item, int stavalue)
        {
            // Only bit fields are extracted; whole words and multi-word values pass through
            // unchanged.
            if (item.BitLength == 0 || item.BitLength == 32 || item.BitLength == 64) return stavalue;
            var value = BitRead((Int16)stavalue, item.StartBit, item.BitLength);
            return value;
        }

        /// <summary>
        /// 把数据按位和长度跟之前modbus地址的数据相加
        ///     先对该modbus地址进行读数据
        /// </summary>
        /// <param name="item">参数的实际表中的数据</param>
        /// <param name="value"></param>
        /// <param name="actionFunc">传送modbus地址的方法</param>
        /// <returns></returns>
        public static short[] WriteBit(RealParaItem item, int value, Func<ushort, int, short[]> actionFunc)
        {
            // Returns the words to send, lowest first: one for a whole word or bit field, two for
            // a 32-bit value.
            var words = new short[1];
            if (item.BitLength == 0)
            {
                words[0] = (short)value;
                return words;
            }
            // A 64-bit parameter is the int sign-extended into four words, lowest first.
            if (item.BitLength == 64)
                return new[] { (short)value, (short)(value >> 16), (short)(value >> 31), (short)(value >> 31) };
            if (item.BitLength != 32)
            {
                // A bit field is merged into the word currently at the item's address, read here
                // as one register, so the word's other bits are kept.
                words = actionFunc(item.ModbusAddress, 1);
                value = BitWrite((Int16)value, words[0], item.StartBit, item.BitLength);
                return new[] { (Int16)value };
            }
            var ints = ReadwriteOperation.WritePulseParas(item.SerialNumber, value);
            words = new[] { (Int16)ints[0], (Int16)ints[1] };
            return words;
        }

        /// <summary>
        /// [弃用]数据处理，参数表中的数据经过计算后，转化为极易查看的数据
        /// </summary>
        /// <param name="paras"></param>
        /// <param name="data"></param>
        /// <param name="sparam"></param>
        /// <returns></returns>
        public static List<ServoParaVal> DataProcessing(List<RealParaItem> paras, List<short> data, List<ServoParaVal> sparam)
        {
            var param = new List<ServoParaVal>();
            // i indexes raw words and j parameters; a 32-bit parameter uses two words and a 64-bit
            // one four, so i runs ahead of j, and sparam[j] supplies the serial number.
            for (int i = 0, j = 0; i < data.Count && j < paras.Count; i++, j++)
            {
                if (paras[j].BitLength == 32 || paras[j].BitLength == 64)
                {
                    if (paras[j].BitLength == 32)
                    {
                        param.Add(new ServoParaVal(sparam[j].SerialNumber, ReadPulseParas(sparam[j].SerialNumber, TypeConversion(data[i + 1], paras[j].IsUnsigned), TypeConversion(data[i], paras[j].IsUnsigned))));
                        i++;
                    }
                    if (paras[j].BitLength == 64)
                    {
                        // A 64-bit value stays as four raw entries, only the first one named, the
                        // same four-entry layout TarValue builds for writing.
                        param.Add(new ServoParaVal(sparam[j].SerialNumber, data[i]));
                        param.Add(new ServoParaVal("", data[i + 1]));
                        param.Add(new ServoParaVal("", data[i + 2]));
                        param.Add(new ServoParaVal("", data[i + 3]));
                        i += 3;
                    }
                }
                else
                {
                    param.Add(new ServoParaVal(sparam[j].SerialNumber, ReadBits(paras[j], TypeConversion(data[i], paras[j].IsUnsigned))));
                }
            }
            return param;
        }


        /// <summary>
        /// 数据处理，参数表中的数据经过计算后，转化为极易查看的数据
        /// PG24和25要分开处理。
        /// </summary>
        /// <param name="paras"></param>
        /// <param name="dicPGroup"></param>
        /// <param name="sparam"></param>
        /// <param name="processbarNotify"></param>
        /// <returns></returns>
        public static List<ServoParaVal> DataProcessing(List<RealParaItem> paras,
            Dictionary<PGroupParameter, short[]> dicPGroup,
            List<ServoParaVal> sparam,
            Action<int> processbarNotify = null)
        {
            var param = new List<ServoParaVal>();

            int count = 0; //检索了多少个参数
            try
            {
                for (int i = 0; i < paras.Count; i++)
                {
                    count = i;
                    //这是因为pg34和35都含有位的数据，所以需要这样单独算出来
                    //PG20中，有含有35个参数，所以需要先判断
                    var t1 = (PGroupParameter)Enum.Parse(typeof(PGroupParameter), paras[i].SerialNumber.Substring(0, 2));
                    var isExist = Enum.IsDefined(typeof(PGroupParameter), t1);
                    if (isExist) GetPGroupParameterData(paras[i], t1, dicPGroup[t1], sparam[i], ref param, processbarNotify);
                    else MessageBox.Show(paras[i].SerialNumber + "参数没有数据");
                }
            }
            catch (Exception)
            {
                // Any exception in the loop, a failed parse or a group missing from dicPGroup
                // included, shows this message for the parameter at count and is rethrown.
                MessageBox.Show(string.Format("读取参数时参数表{0}组参数过多导致数组越界:{1}",paras[count].SerialNumber.Substring(0, 2), paras[count].SerialNumber));
                throw;
            }


            return param;
        }


        /// <summary>
        /// 数据处理，参数表中的数据经过计算后，转化为极易查看的数据
        /// PG24和25要分开处理。
        /// </summary>
        /// <param name="paras"></param>
        /// <param name="data"></param>
        /// <param name="paramNames">其实只是PG中需要的分组信息</param>
        /// <returns></returns>
        public static List<ServoParaVal> DataProcessing(List<RealParaItem> paras, short[] data, List<string> paramNames)
        {
            var param = new List<ServoParaVal>();

            for (int i = 0; i < paras.Count; i++)
            {
                // The index of the first name in paramNames that occurs in the serial number is
                // the word index into data, so data holds one word per name in the same order:
                // names ["A", "B"] send serial "xB" to data[1]. Parameters matching no name are
                // skipped.
                var findResult = paramNames.FindIndex(p => paras[i].SerialNumber.Contains(p));
                if (findResult == -1)
                {
                    continue;
                }
                if (paras[i].BitLength == 32 || paras[i].BitLength == 64)
                {
                    if (paras[i].BitLength == 32)
                    {
                        param.Add(new ServoParaVal(paras[i].SerialNumber,
                               ReadPulseParas(paras[i].SerialNumber,
                               TypeConversion(data[findResult + 1], paras[i].IsUnsigned),
                               TypeConversion(data[findResult], paras[i].IsUnsigned))));
                    }
                    if (paras[i].BitLength == 64)
                    {
                        param.Add(new ServoParaVal(paras[i].SerialNumber, data[findResult]));
                        param.Add(new ServoParaVal("", data[findResult + 1]));
                        param.Add(new ServoParaVal("", data[findResult + 2]));
                        param.Add(new ServoParaVal("", data[findResult + 3]));
                    }
                }
                else
                {
                    param.Add(new ServoParaVal(paras[i].SerialNumber, ReadBits(paras[i], TypeConversion(data[findResult], paras[i].IsUnsigned))));
                }
            }
            return param;
        }

        public class ServoPGroup
        {
            public UInt16 ModbusAddress;
            public String SerialNumber;
            RealParaItem paras = null;
            public ServoPGroup(UInt16 mod, String ser, RealParaItem par)
            {
                this.ModbusAddress = mod;
                this.SerialNumber = ser;
                this.paras = par;
            }
        }


        /// <summary>
        /// 类型转换
        /// </summary>
        /// <param name="data"></param>
        /// <param name="isUnsigned"></param>
        /// <returns></returns>
        public static int TypeConversion(short data,bool isUnsigned)
        {
            //读取有正负因子的参数
            int value;
            // Reads the 16 bits as 0 to 65535 or as -32768 to 32767: 0xFFFF gives 65535 or -1.
            if (isUnsigned)
                value = (UInt16)data;
            else
                value = data;
            return value;
        }

        /// <summary>
        /// 获取数组下标的值
        /// </summary>
        /// <param name="modbus"></param>
        /// <param name="p"></param>
        /// <returns></returns>
        public static int GetParameterIndex(UInt16 modbus, PGroupParameter p)
        {
            // The group's enum value is taken as the address of the group array's first word, so
            // an item 5 addresses above it reads index 5.
            return modbus - (int)p;
        }


        /// <summary>
        /// 获取PG24,PG25组参数的数据
        /// </summary>
        /// <param name="paras"></param>
        /// <param name="P"></param>
        /// <param name="pGroupParameter"></param>
        /// <param name="sparam"></param>
        /// <param name="realParaval"></param>
        /// <param name="processbarNotify"></param>
        public static void GetPGroupParameterData(RealParaItem paras,
            PGroupParameter P,
            short[] pGroupParameter,
            ServoParaVal sparam,
            ref List<ServoParaVal> realParaval,
            Action<int> processbarNotify = null)
        {
            // 32-bit items read count and count+1 as low and high words, 64-bit items count to
            // count+3 with the lowest first.
            int count = GetParameterIndex(paras.ModbusAddress, P);
            
            if (paras.BitLength == 32 || paras.BitLength == 64)
            {
                if (paras.BitLength == 32)
                {
                    realParaval.Add(new ServoParaVal(sparam.SerialNumber,
                           ReadPulseParas(sparam.SerialNumber,
                           TypeConversion(pGroupParameter[count + 1],paras.IsUnsigned),
                           TypeConversion(pGroupParameter[count],paras.IsUnsigned)))); 
                }
                if (paras.BitLength == 64)
                {
                    // ShortsToInt keeps the low 32 bits, so this gives one entry where the other
                    // DataProcessing overloads give four raw words.
                    realParaval.Add(new ServoParaVal(sparam.SerialNumber, ShortsToInt(paras, pGroupParameter[count], pGroupParameter[count + 1], pGroupParameter[count + 2], pGroupParameter[count + 3])));
                }
            }
            else
            {
                realParaval.Add(new ServoParaVal(sparam.SerialNumber, ReadBits(paras, TypeConversion(pGroupParameter[count],paras.IsUnsigned))));
            }
            // One unit of progress per parameter handled.
            if (processbarNotify != null) processbarNotify(1);
        }
    }
}
