/*
 * Loads paired Chinese and English strings from config/LanguagePack.xml under the startup folder,
 * flattens them into one list and passes it to Lang.Add. The path overload of Read checks the file
 * and opens a reader. The reader overload deserializes into the runtime type of the object passed
 * in and replaces that object on success.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using System.Diagnostics;
using System.Collections.Generic;
using System.Windows.Forms;
namespace Utility.ServoDataStructure
{
    /// <summary>
    /// 切换语言使用，从xml中读取信息，到languagePackage中
    /// </summary>
    public class LanguagePackage
    {
        public string CH_String
        { get; set; }
        public string EN_String
        { get; set; }

        /// <summary>
        /// 从语言xml包中读取信息
        /// </summary>
        public void ReadLanguagePackXML()
        {
            // An empty list is passed in so the serializer targets List<LanguagePackage>. If the
            // file is missing or unreadable, Read leaves the list in place and an empty list
            // reaches Lang.Add.
            List<LanguagePackage> list = new List<LanguagePackage>();
            object temp = list;
            Read(ref temp, string.Format("{0}/config/LanguagePack.xml", Application.StartupPath));
            list = temp as List<LanguagePackage>;

            // Entries alternate, Chinese at an even index and English just after it: two pairs
            // give [ch0, en0, ch1, en1].
            List<string> chEn = new List<string>();
            list.ForEach(item =>
            {
                chEn.Add(item.CH_String);
                chEn.Add(item.EN_String);
            });
            Lang.Add(chEn);
        }

        /// <summary>
        /// 读文件
        /// </summary>
        /// <param name="o"></param>
        /// <param name="filePath"></param>
        /// <returns></returns>
        internal static bool Read(ref object o, string filePath)
        {
            if (!File.Exists(filePath))
                return false;

            return Read(ref o, new StreamReader(filePath));
        }


        /// <summary>
        /// 读文件
        /// </summary>
        /// <param name="o"></param>
        /// <param name="myReader"></param>
        /// <returns></returns>
        internal static bool Read(ref object o, System.IO.StreamReader myReader)
        {
            try
            {
                System.Type t = o.GetType();
                System.Xml.Serialization.XmlSerializer parser = new System.Xml.Serialization.XmlSerializer(t);
                o = parser.Deserialize(myReader);
            }
            catch (Exception err)
            {
                Debug.Print(err.Message);
                return false;
            }
            finally
            {
                // The reader is closed on success and on failure, so callers must not reuse it.
                myReader.Close();
            }
            return true;

        }
    }
}
