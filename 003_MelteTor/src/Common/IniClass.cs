/*
 * Reads and writes INI values by loading the whole file as lines in the given encoding and finding
 * the key inside its section. Every call reads the file again, so nothing is cached, and a missing
 * file reads as empty. A write replaces the key's line or, when the key is absent, inserts it into
 * the first matching section or appends a new section. The whole file is then rewritten.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace MelteTor.Common
{
    /// <summary>
    /// INI file in the given encoding. Sections and keys match as the Windows profile functions match
    /// them: case-insensitive, blanks trimmed.
    /// </summary>
    class IniClass
    {
        private readonly string _path;
        private readonly Encoding _encoding;

        public IniClass(string path, Encoding encoding)
        {
            _path = path;
            _encoding = encoding;
        }

        public string ReadValue(string section, string key, string def)
        {
            List<string> lines = ReadLines();
            int i = FindKey(lines, section, key);
            // The value is the text after the first '=', trimmed, so "a = b=c" gives "b=c".
            return i < 0 ? def : lines[i].Substring(lines[i].IndexOf('=') + 1).Trim();
        }

        public string ReadStrValue(string section, string key)
        {
            return ReadValue(section, key, "");
        }

        /// <summary>
        /// 0 when the key is missing or not a number.
        /// </summary>
        public int ReadIntValue(string section, string key)
        {
            int value;
            // TryParse leaves 0 on failure.
            int.TryParse(ReadValue(section, key, ""), out value);
            return value;
        }

        public void WriteValue(string section, string key, int value)
        {
            WriteValue(section, key, value.ToString());
        }

        public void WriteValue(string section, string key, string value)
        {
            List<string> lines = ReadLines();
            string line = key.Trim() + "=" + value;
            int i = FindKey(lines, section, key);
            if (i >= 0)
            {
                // The new line replaces any spacing or trailing text the old line had.
                lines[i] = line;
            }
            else
            {
                // end moves past each non-blank line of the first matching section, so trailing
                // blank lines stay after the new key. For example, "[A]","x=1","","[B]" gives end
                // 2, and y=2 goes before the blank line.
                int end = -1;
                for (int j = 0; j < lines.Count; j++)
                {
                    if (IsSection(lines[j]))
                    {
                        if (end >= 0)
                            break;
                        // Brackets are stripped and the name trimmed, so "[ Comm ]" matches
                        // "comm".
                        if (SameName(lines[j].Trim().Trim('[', ']'), section))
                            end = j + 1;
                    }
                    else if (end >= 0 && lines[j].Trim() != "")
                    {
                        end = j + 1;
                    }
                }
                if (end < 0)
                {
                    // A missing section is appended at the end of the file with its name trimmed.
                    lines.Add("[" + section.Trim() + "]");
                    lines.Add(line);
                }
                else
                {
                    lines.Insert(end, line);
                }
            }
            File.WriteAllLines(_path, lines, _encoding);
        }

        private List<string> ReadLines()
        {
            return File.Exists(_path) ? new List<string>(File.ReadAllLines(_path, _encoding)) : new List<string>();
        }

        private static int FindKey(List<string> lines, string section, string key)
        {
            bool inSection = false;
            for (int i = 0; i < lines.Count; i++)
            {
                if (IsSection(lines[i]))
                {
                    // Lines before the first header never match because inSection starts false.
                    inSection = SameName(lines[i].Trim().Trim('[', ']'), section);
                    continue;
                }
                int eq = lines[i].IndexOf('=');
                // eq > 0 requires a non-empty key part, so a line that starts with '=' is skipped.
                if (inSection && eq > 0 && SameName(lines[i].Substring(0, eq), key))
                    return i;
            }
            return -1;
        }

        private static bool IsSection(string line)
        {
            return line.TrimStart().StartsWith("[");
        }

        private static bool SameName(string a, string b)
        {
            return string.Equals(a.Trim(), b.Trim(), StringComparison.OrdinalIgnoreCase);
        }
    }
}
