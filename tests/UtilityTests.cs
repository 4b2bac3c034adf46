/*
 * Unit tests for the utility layer. They cover bit-field and multiword packing in
 * ReadwriteOperation, turning parameter serial strings into Modbus addresses and bit ranges,
 * converting XML parameter items, validating grid cells, translating through Lang, DeviceInfo
 * model and firmware checks, ThreadSafeList serialization and snapshots, XMLFile reading, and
 * natural name ordering.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using Utility;
using Utility.ServoDataStructure;
using Xunit;

namespace Tests
{
    [CollectionDefinition("Lang")]
    public class LangCollection { }

    /// <summary>
    /// Puts a plain element after the list, so the XML test can show that reading the list does not
    /// consume the element that follows it.
    /// </summary>
    public class ListHolder
    {
        public ThreadSafeList<ServoParaVal> List = new ThreadSafeList<ServoParaVal>();
        public string After;
    }

    [Collection("Lang")]
    public class UtilityTests
    {
        /// <summary>
        /// Arguments are field, word, start, length. In the first row, bits 4–6 of 0x00FF are
        /// cleared to give 0x008F, then 2&lt;&lt;4 is added to give 0x00AF. Bits outside the field
        /// are kept.
        /// </summary>
        [Theory]
        [InlineData(0x00FF, 2, 4, 3, 0x00AF)]
        [InlineData(0x0000, 0xF, 12, 4, unchecked((short)0xF000))]
        [InlineData(0x1234, 0xAB, 4, 8, 0x1AB4)]
        public void BitWriteSetsOnlyTheFieldAndBitReadGetsItBack(int word, int field, int start, int length, int expected)
        {
            short written = ReadwriteOperation.BitWrite((short)field, (short)word, start, length);
            Assert.Equal((short)expected, written);
            Assert.Equal((short)field, ReadwriteOperation.BitRead(written, start, length));
            // Every field here is nonzero, so BitsRead is true; after writing 0 into the same
            // field, it is false.
            Assert.True(ReadwriteOperation.BitsRead(written, start, length));
            Assert.False(ReadwriteOperation.BitsRead(ReadwriteOperation.BitWrite(0, (short)word, start, length), start, length));
        }

        [Fact]
        public void BitFieldPastBit15Throws()
        {
            // A field starting at bit 12 with 8 bits would reach bit 19, past the 16-bit word.
            Assert.ThrowsAny<System.Exception>(() => ReadwriteOperation.BitRead(0, 12, 8));
            Assert.ThrowsAny<System.Exception>(() => ReadwriteOperation.BitWrite(1, 0, 12, 8));
        }

        /// <summary>
        /// The rows show two ways of splitting a value. 31234 becomes 3 and 1234, a split by 10000.
        /// 40000 becomes low -25536 (40000-65536) and high 0, a binary split. -2 becomes -2 and -1
        /// in two's complement.
        /// </summary>
        [Theory]
        [InlineData("P0-01～P0-02", 31234, 1234, 3)]
        [InlineData("P0-34～P0-35", 40000, -25536, 0)]
        [InlineData("U4-17～U4-18", -2, -2, -1)]
        public void PulseParameterSplitsIntoTwoWordsAndJoinsBack(string serial, int value, int low, int high)
        {
            var item = new RealParaItem { SerialNumber = serial, BitLength = 32 };
            short[] words = ReadwriteOperation.WriteBit(item, value, null);
            Assert.Equal(new[] { (short)low, (short)high }, words);
            // ReadPulseParas takes the high word first, each word passed through TypeConversion
            // without the unsigned flag.
            int joined = ReadwriteOperation.ReadPulseParas(serial,
                ReadwriteOperation.TypeConversion(words[1], false), ReadwriteOperation.TypeConversion(words[0], false));
            Assert.Equal(value, joined);
        }

        [Fact]
        public void SixtyFourBitParameterSplitsIntoFourWordsAndJoinsBack()
        {
            RealParaItem item = Item("U0-57～U0-60");
            short[] words = ReadwriteOperation.WriteBit(item, -2, null);
            // Four words are produced low word first, and the sign fills the upper three words as
            // -1.
            Assert.Equal(new short[] { -2, -1, -1, -1 }, words);
            Assert.Equal(-2, ReadwriteOperation.ShortsToInt(item, words[0], words[1], words[2], words[3]));

            var param = new List<ServoParaVal> { new ServoParaVal(item.SerialNumber, 70000), new ServoParaVal("P0-01.1", 2) };
            // TarValue replaces the parameters, through the ref, with raw register values. 70000 =
            // 0x11170 gives 4464 (0x1170), 1, 0, 0, and P0-01.1 = 2 placed at bit 4 gives 0x20.
            ReadwriteOperation.TarValue(new List<RealParaItem> { item, Item("P0-01.1") }, ref param);
            Assert.Equal(new[] { 4464, 1, 0, 0, 0x20 }, param.Select(p => p.Value));
        }

        /// <summary>
        /// Builds an item with decimal or hex bounds. The converter delegate returns the mode
        /// unchanged, and "U1-00" is passed in the list; only the U1-00 row expects a 12-bit
        /// length.
        /// </summary>
        private static RealParaItem Item(string serial, string combo = null, bool hex = false, bool unsigned = false)
        {
            var xml = new XMLParaItem
            {
                SerialNumber = serial, Name = "速度", Unit = "转\nrev", DefaultValue = hex ? "1F" : "10",
                Min = hex ? "0" : "-100", Max = hex ? "FFFF" : "100", IsHex = hex, IsUnsigned = unsigned,
                ComBoxName = combo, FitMode = "1|2",
            };
            return xml.ConvertParam((s, mode) => mode, new List<string> { "U1-00" });
        }

        /// <summary>
        /// The group digit becomes the high byte and the index the low byte. P8-23 gives 0x0817,
        /// and P2-100 gives 0x0200+0x64. F and U groups are offset, so F1-14 gives 0x210E and U0-57
        /// gives 0x1039. ".n" selects a 4-bit field (n*4), and ".n.m" sets an m-bit length. A
        /// two-register range is 32 bits and a four-register range is 64.
        /// </summary>
        [Theory]
        [InlineData("P0-03", 0x0003, 0, 0)]
        [InlineData("P8-23", 0x0817, 0, 0)]
        [InlineData("F1-14", 0x210E, 0, 0)]
        [InlineData("FE-02", 0x2E02, 0, 0)]
        [InlineData("P2-100", 0x0264, 0, 0)]
        [InlineData("P0-01.1", 0x0001, 4, 4)]
        [InlineData("P0-01.1.2", 0x0001, 4, 8)]
        [InlineData("P0-34～P0-35", 0x0022, 0, 32)]
        [InlineData("P0-34~P0-35", 0x0022, 0, 32)]
        [InlineData("U0-57～U0-60", 0x1039, 0, 64)]
        [InlineData("U0-57", 0x1039, 0, 0)]
        [InlineData("U1-00", 0x1100, 0, 12)]
        public void ParameterItemGetsAddressAndBitRange(string serial, int address, int startBit, int bitLength)
        {
            RealParaItem item = null;
            // Conversion must show no message box for any of these serials.
            Assert.Empty(TestUi.Messages(() => item = Item(serial)));
            Assert.Equal(address, item.ModbusAddress);
            Assert.Equal(startBit, item.StartBit);
            Assert.Equal(bitLength, item.BitLength);
            // An ASCII tilde is stored as the full-width one.
            Assert.Equal(serial.Replace("~", "～"), item.SerialNumber);
        }

        [Fact]
        public void ParameterItemReadsComboItemsRangeAndDisplayForm()
        {
            // Combo lines may separate value and text with '-', a full-width colon or ':'. Name
            // keeps the whole line. Lines after the blank line are not turned into items, so only
            // 0, 1 and 2 appear.
            RealParaItem item = Item("P0-05", "0-位置模式\n1：速度模式\n2:转矩模式\n\n3-忽略");
            Assert.Equal(new[] { 0, 1, 2 }, item.Items.Select(i => i.IntValue));
            Assert.Equal("1：速度模式", item.Items[1].Name);
            Assert.Equal(new List<int> { 1, 2 }, item.FitMode);
            // In Chinese mode only the first line of the unit text is kept.
            Assert.Equal("转", item.Unit);
            Assert.Equal(-100, item.Min);
            Assert.Equal("-5", item.GetValue(-5));

            // Hex items parse combo values, the default and the bounds as hex: A gives 10, 1F
            // gives 31, FFFF gives 65535. GetValue formats and parses four lowercase hex digits.
            RealParaItem hex = Item("P0-06", "A-十\nF-十五", hex: true);
            Assert.Equal(new[] { 10, 15 }, hex.Items.Select(i => i.IntValue));
            Assert.Equal(0x1F, hex.DefaultValue);
            Assert.Equal(0xFFFF, hex.Max);
            Assert.Equal("001f", hex.GetValue(0x1F));
            Assert.Equal(0x1F, hex.GetValue("001f"));

            RealParaItem u = Item("P0-07", unsigned: true);
            // TypeConversion with the unsigned flag turns -1 into 65535.
            Assert.Equal("65535", u.GetValue(ReadwriteOperation.TypeConversion(-1, u.IsUnsigned)));
        }

        /// <summary>
        /// Commits one value, then types another in the editing control without ending the edit.
        /// The check therefore passes only if it reads the typed text. Returns null when the value
        /// is valid.
        /// </summary>
        private static string CellError(RealParaItem item, string committed, string typed)
        {
            using (Form form = new Form())
            {
                DataGridView grid = new DataGridView();
                grid.Columns.Add("v", "v");
                grid.Rows.Add(committed);
                form.Controls.Add(grid);
                form.Show();
                grid.CurrentCell = grid.Rows[0].Cells[0];
                grid.BeginEdit(false);
                grid.EditingControl.Text = typed;
                string errMsg;
                return item.IsValueValid(grid.CurrentCell, out errMsg) ? null : errMsg;
            }
        }

        [Fact]
        public void CellCheckReadsTheTypedText()
        {
            RealParaItem pulses = new RealParaItem { SerialNumber = "P0-92～P0-93", Min = 0, Max = 99999999 };
            // Only the typed 20000, a multiple of 10000, is rejected for this range.
            Assert.Equal("设置值不能够设置为10000的倍数", CellError(pulses, "12345", "20000"));
            // "xyz" is not hex, so the hex item rejects it.
            Assert.Equal("设置值设置错误！！！", CellError(Item("P0-06", hex: true), "001f", "xyz"));
        }

        [Fact]
        public void SampleChannelValueIsReadAsHex()
        {
            var config = new SampRegConfig();
            config.Serials.Add(new EverySerial { Regs = { new SingleVal { Name = "甲", Val = "302" }, new SingleVal { Name = "乙", Val = "30A" } } });
            // Register values are read as hex: 302 gives 770 and 30A gives 778.
            Assert.Equal(new[] { "770", "778" }, config.ConvertItem().Serials[0].CombReg.Select(r => r.StrValue));
        }

        [Fact]
        public void TrTranslatesWholeTextOrLineByLineOutsideChinese()
        {
            try
            {
                // Lang.Add takes alternating Chinese and English entries as a list or an array.
                // The repeated key in the second call keeps its first translation, "Test A".
                Lang.Add(new List<string> { "测试甲", "Test A", "测试乙", "Test B" });
                Lang.Add(new[] { "测试甲", "Other", "测试丙", "Test C" });
                // While Nation is Chinese, Tr returns its input unchanged.
                Assert.Equal("测试甲", Lang.Tr("测试甲"));
                Lang.Nation = Lang.N_EN;
                Assert.Equal("Test A", Lang.Tr("测试甲"));
                Assert.Equal("Test C", Lang.Tr("测试丙"));
                // The whole text has no entry, so it is translated line by line; the blank line is
                // dropped and lines without an entry pass through untranslated.
                Assert.Equal("Test A\nTest B", Lang.Tr("测试甲\n\n测试乙"));
                Assert.Equal("Test A\n未译", Lang.Tr("测试甲\n未译"));

                RealParaItem item = new XMLParaItem
                {
                    SerialNumber = "P0-08", Name = "测试甲", Unit = "转\nrev", DefaultValue = "0", Min = "0", Max = "1",
                }.ConvertParam((s, mode) => mode, new List<string>());
                // ConvertParam translates the name and takes the second line of the unit when the
                // language is English.
                Assert.Equal("Test A", item.Name);
                Assert.Equal("rev", item.Unit);
            }
            finally
            {
                // Lang.Nation is shared state, so it is put back to Chinese even if an assertion
                // fails.
                Lang.Nation = Lang.N_ZH;
            }
        }

        private static DeviceInfo Dev(string type, DeviceInfo.ServoModel series, string firm = "3800", int serialNo = 0x31)
        {
            return new DeviceInfo { Servotype = type, Servoseries = (int)series, SerialNo = serialNo, Firmversion = firm };
        }

        [Fact]
        public void DeviceInfoModelChecks()
        {
            // IsSameModel treats DS5C and DS5C1 as one model, and DS5L1 and DS5L as another. A
            // serial number of 0 still matches, while 0x33 against the default 0x31 does not.
            DeviceInfo ds5c = Dev("DS5C-20P1", DeviceInfo.ServoModel.DS5C);
            Assert.True(ds5c.IsDS5C);
            Assert.True(ds5c.IsSameModel(Dev("DS5C1-20P1", DeviceInfo.ServoModel.DS5C1)));
            Assert.True(ds5c.isDS5CWithDS5C1);
            Assert.True(ds5c.IsSameModel(Dev("DS5C-20P1", DeviceInfo.ServoModel.DS5C, serialNo: 0)));
            Assert.False(ds5c.IsSameModel(Dev("DS5L-20P1", DeviceInfo.ServoModel.DS5L)));
            Assert.False(ds5c.IsSameModel(Dev("DS5C-20P1", DeviceInfo.ServoModel.DS5C, serialNo: 0x33)));
            Assert.True(Dev("DS5L1-20", DeviceInfo.ServoModel.DS5L1).IsSameModel(Dev("DS5L-20", DeviceInfo.ServoModel.DS5L)));
            Assert.True(Dev("DS5K2", DeviceInfo.ServoModel.DS5K2).IsDS5C2OfTheSameKind);
        }

        /// <summary>
        /// The rows mark each side of a threshold. For DS5N, "3770" prohibits changes but "376F"
        /// does not. For DS5L1S, "3803" adds up but "3802" does not.
        /// </summary>
        [Theory]
        [InlineData(DeviceInfo.ServoModel.DS5N, "3770", true, false)]
        [InlineData(DeviceInfo.ServoModel.DS5N, "376F", false, false)]
        [InlineData(DeviceInfo.ServoModel.DS5L1S, "3803", false, true)]
        [InlineData(DeviceInfo.ServoModel.DS5L1S, "3802", false, false)]
        [InlineData(DeviceInfo.ServoModel.DS5L2, "0100", false, true)]
        public void DeviceInfoFirmwareChecks(DeviceInfo.ServoModel series, string firm, bool prohibit, bool addUp)
        {
            DeviceInfo dev = Dev("X", series, firm);
            Assert.Equal(prohibit, dev.IsProhibitParamsModify);
            Assert.Equal(addUp, dev.AddUp());
        }

        [Fact]
        public void ThreadSafeListRoundTripsThroughXml()
        {
            var serializer = new XmlSerializer(typeof(ListHolder));
            var holder = new ListHolder { After = "end" };
            holder.List.Add(new ServoParaVal("P0-01", 5, 1));
            holder.List.Add(new ServoParaVal("U0-22", -3, 2));
            var text = new StringWriter();
            serializer.Serialize(text, holder);

            var back = (ListHolder)serializer.Deserialize(new StringReader(text.ToString()));
            Assert.Equal(new[] { "P0-01:5:1", "U0-22:-3:2" }, back.List.ToArray().Select(p => p.SerialNumber + ":" + p.Value + ":" + p.AxisNum));
            Assert.Equal("end", back.After);

            // An empty List element deserializes to no items and does not swallow the After
            // element that follows it.
            var empty = (ListHolder)serializer.Deserialize(new StringReader("<ListHolder><List /><After>x</After></ListHolder>"));
            Assert.Equal(0, empty.List.Count);
            Assert.Equal("x", empty.After);
        }

        [Fact]
        public void ThreadSafeListConvertAllIsOneSnapshot()
        {
            var list = new ThreadSafeList<int>(new[] { 1, 2, 3 });
            var remover = new System.Threading.Thread(() => list.RemoveAt(0));
            // The remover starts while the conversion is at the first item. Join(200) limits the
            // wait, so a RemoveAt that blocks until ConvertAll finishes cannot hang the test. The
            // result still holds all three items, and the removal appears only afterwards.
            List<int> seen = list.ConvertAll(i => { if (i == 1) { remover.Start(); remover.Join(200); } return i; });
            remover.Join();
            Assert.Equal(new[] { 1, 2, 3 }, seen);
            Assert.Equal(new[] { 2, 3 }, list.ToArray());
        }

        [Fact]
        public void XmlFileReadFailsWithoutThrowingOnMissingFileOrWrongRoot()
        {
            // GetTempFileName creates the file. The ".missing" suffix gives a path that does not
            // exist.
            string path = Path.GetTempFileName();
            try
            {
                object o = new List<LanguagePackage>();
                Assert.False(XMLFile.Read(ref o, path + ".missing"));
                File.WriteAllText(path, "<Other />");
                Assert.False(XMLFile.Read(ref o, path));
                // A failed read leaves the target object as it was.
                Assert.IsType<List<LanguagePackage>>(o);

                XMLFile.Write(new List<LanguagePackage> { new LanguagePackage { CH_String = "中", EN_String = "en" } }, path);
                Assert.True(XMLFile.Read(ref o, path));
                Assert.Equal("en", ((List<LanguagePackage>)o)[0].EN_String);
            }
            finally
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// Number runs compare as numbers, so 9 comes before 10 and 3 after 20. A name without a
        /// suffix comes before its dotted form, and U comes after P.
        /// </summary>
        [Theory]
        [InlineData("P2-9", "P2-10", -1)]
        [InlineData("P2-00.2", "P2-00.10", -1)]
        [InlineData("P5-20", "P5-3", 1)]
        [InlineData("P2-00", "P2-00.1", -1)]
        [InlineData("U0-01", "P9-99", 1)]
        [InlineData("3700", "3640", 1)]
        public void CompareNameIsNaturalOrder(string a, string b, int sign)
        {
            // Only the sign of the comparison is checked, not its size.
            Assert.Equal(sign, System.Math.Sign(Util.CompareNameDelegate(a, b)));
        }
    }
}
