/*
 * A static translation table keyed by the Chinese text. Tr returns the input as it is when Nation
 * is N_ZH; otherwise it looks up the whole string, then each line in turn. Lines with no
 * translation are kept in the output and collected in _list, and printfList writes them to a fixed
 * file. The Add overloads keep the first translation given for a key.
 */
using System.Collections.Generic;
using System.IO;
using Utility.ServoDataStructure;

//lang--langpack
namespace Utility.ServoDataStructure
{
    public class Lang
    {
        /// <summary>
        /// Each untranslated line is stored once, in the order Tr first met it.
        /// </summary>
        private static List<string> _list = new List<string>();
        public const string N_ZH = "zh-CHS";
        public const string N_EN = "en";

        private static string _mNation = N_ZH;

        // 默认以中文为key
        private static readonly Dictionary<string, string> Dict = new Dictionary<string, string>();

        public static string Nation
        {
            get { return _mNation; }
            // Any value other than N_ZH turns on lookup in Tr; the value is not checked against
            // N_EN.
            set { _mNation = value; }
        }

        public static void Add(string zh, string en)
        {
            // The first translation added for a key is kept, and later ones are ignored.
            if (Dict.ContainsKey(zh)) return;
            Dict.Add(zh, en);
        }

        /// <summary>
        /// 添加参数行，以改行为基数增加word行或bit位
        /// </summary>
        /// <param name="zhEn"></param>
        public static void Add(string[] zhEn)
        {
            for (int i = 0; i < zhEn.Length; i += 2)
            {
                // A duplicate key skips only that pair, as in the List overload. An odd-length
                // input throws.
                if (Dict.ContainsKey(zhEn[i])) continue;
                Dict.Add(zhEn[i], zhEn[i + 1]);
            }
        }

        /// <summary>
        /// 添加参数行，以改行为基数增加word行或bit位
        /// </summary>
        /// <param name="zhEn"></param>
        public static void Add(List<string> zhEn)
        {
            // Reads the list in pairs, Chinese then translation, and skips a pair whose key
            // already exists.
            for (int i = 0; i < zhEn.Count;)
            {
                if (!Dict.ContainsKey(zhEn[i]))
                    Dict.Add(zhEn[i], zhEn[i + 1]);
                i += 2;
            }
        }
        public static void printfList()
        {
            string path = @"D:\桌面\翻译\翻译.txt";
            string folderPath = Path.GetDirectoryName(path);
            // Any existing file is deleted first, so the file holds only the current _list, each
            // entry followed by a blank line.
            if (!Directory.Exists(folderPath))
                Directory.CreateDirectory(folderPath);
            if (File.Exists(path))
                File.Delete(path);
            foreach (var s in _list)
            {
                File.AppendAllText(@"D:\桌面\翻译\翻译.txt", s + "\n\n");
            }
        }
        //输入中文，输出为当前语种
        public static string Tr(string zh)
        {
            if (Nation == N_ZH) return zh;
            string result;
            bool found = Dict.TryGetValue(zh, out result);
            if (!found)
            {
                //分割語

                string ret = "";
                string tempResult;
                // A whole-string miss falls back to one line at a time. Blank lines are dropped
                // with their newline. Example: "A\nB" with only A known gives A's translation, a
                // newline, then B as is.
                string[] wordList = zh.Split(new char[] { '\n' });
                for (int i = 0; i < wordList.Length; i++)
                {
                    if (wordList[i].Trim().Length == 0)
                    {
                        continue;
                    }
                    if (Dict.TryGetValue(wordList[i], out tempResult))
                    {
                        ret += (i == wordList.Length - 1) ? tempResult : (tempResult + "\n");
                    }
                    else
                    {
                        if (!_list.Contains(wordList[i]))
                            _list.Add(wordList[i]);
                        ret += (i == wordList.Length - 1) ? wordList[i] : (wordList[i] + "\n");
                    }
                }
                result = ret;
            }
            return result;
        }

        public static void Init()
        {
            // Only creates a LanguagePackage and calls ReadLanguagePackXML. Nothing here touches
            // Dict directly.
            LanguagePackage languagepackage = new LanguagePackage();
            languagepackage.ReadLanguagePackXML();
        }
    }
}
