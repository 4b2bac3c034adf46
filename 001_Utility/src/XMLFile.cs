/*
 * Reads objects through LanguagePackage.Read, either from a file or from one entry in a zip
 * archive, and writes them as XML with XmlSerializer. A zip read gives false when the file, the
 * archive format or the entry is missing.
 */
using System.IO;
using System.Xml.Serialization;
using Ionic.Zip;
using Utility.ServoDataStructure;

namespace Utility
{
    /// <summary>
    /// 用XmlSerializer读写文件，读取失败时返回false
    /// </summary>
    public static class XMLFile
    {
        public static bool Read(ref object o, string filePath)
        {
            return LanguagePackage.Read(ref o, filePath);
        }

        public static bool ReadZips(ref object o, string zipPath, string entryName)
        {
            if (!File.Exists(zipPath) || !ZipFile.IsZipFile(zipPath))
                return false;
            using (ZipFile zip = ZipFile.Read(zipPath))
            {
                if (!zip.ContainsEntry(entryName))
                    return false;
                // The entry reader reads from the open archive, so Read must finish before the
                // using block disposes zip.
                return LanguagePackage.Read(ref o, new StreamReader(zip[entryName].OpenReader()));
            }
        }

        public static void Write(object o, string filePath)
        {
            // false means overwrite, so any earlier file content is replaced.
            using (StreamWriter writer = new StreamWriter(filePath, false))
            {
                new XmlSerializer(o.GetType()).Serialize(writer, o);
            }
        }
    }
}
