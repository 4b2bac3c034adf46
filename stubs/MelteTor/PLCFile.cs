// Stand-in for the PLC firmware-file reader (the real file format is unknown). Its file: an Int32
// section count, then per section a UInt32 section id, an Int32 length and that many data bytes.
using System.Collections.Generic;
using System.IO;
using MelteTor.Data;

namespace MelteTor.UpdateProgress.PLCUpdate
{
    static class PLCFile
    {
        /// <summary>
        /// Sections chosen in expert mode; null means the default choice.
        /// </summary>
        internal static List<int> ExpertModeDownloadLst;

        /// <summary>
        /// secs is a List&lt;SecInfo_V2&gt;; an unreadable file throws.
        /// </summary>
        internal static UpdateErr GetSysFileSecs(string file, out int altSecCount, out object secs)
        {
            List<SecInfo_V2> lst = new List<SecInfo_V2>();
            using (BinaryReader reader = new BinaryReader(File.OpenRead(file)))
            {
                int count = reader.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    lst.Add(new SecInfo_V2 { SecDescript = reader.ReadUInt32() });
                    int length = reader.ReadInt32();
                    if (reader.ReadBytes(length).Length != length)
                        throw new EndOfStreamException();
                }
            }
            altSecCount = lst.Count;
            secs = lst;
            return UpdateErr.NoErr;
        }
    }
}
