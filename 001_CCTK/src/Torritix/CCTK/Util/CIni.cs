using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Torritix.CCTK.Util
{
    /// <summary>
    /// An INI file that is read and written through on every call, so that the file on disk is
    /// always what the calls so far made it (the export reads and truncates it in between).
    /// Sections and keys match without regard to case. A value is written as given, so a value
    /// holding line breaks becomes several lines; RemoveEntry then drops only the first line of
    /// the key, which is how a key with several lines of parts is written.
    /// </summary>
    public class CIni
    {
        private static readonly UTF8Encoding FileEncoding = new UTF8Encoding(false);

        /// <summary>
        /// Path of the INI file.
        /// </summary>
        public string Name { get; }

        public CIni(string path)
        {
            Name = path;
        }

        /// <summary>
        /// Sets the first line of key in section to "key=value", adding the section and the key
        /// at their ends when they are missing.
        /// </summary>
        public void SetValue(string section, string key, string value)
        {
            List<string> lines = ReadLines();
            int start = FindSection(lines, section);
            if (start < 0)
            {
                lines.Add("[" + section + "]");
                lines.Add(key + "=" + value);
            }
            else
            {
                int keyLine = FindKey(lines, start, key);
                if (keyLine >= 0)
                {
                    lines[keyLine] = key + "=" + value;
                }
                else
                {
                    int last = start;
                    for (int i = start + 1; i < lines.Count && !IsSection(lines[i]); i++)
                    {
                        if (lines[i].Trim().Length > 0)
                        {
                            last = i;
                        }
                    }
                    lines.Insert(last + 1, key + "=" + value);
                }
            }
            WriteLines(lines);
        }

        /// <summary>
        /// Returns the text after the '=' of the first line of key in section, or null when the
        /// file, the section or the key is missing.
        /// </summary>
        public object GetValue(string section, string key)
        {
            List<string> lines = ReadLines();
            int keyLine = FindKey(lines, FindSection(lines, section), key);
            if (keyLine < 0)
            {
                return null;
            }
            return lines[keyLine].Substring(lines[keyLine].IndexOf('=') + 1);
        }

        /// <summary>
        /// Deletes the first line of key in section, if there is one.
        /// </summary>
        public void RemoveEntry(string section, string key)
        {
            List<string> lines = ReadLines();
            int keyLine = FindKey(lines, FindSection(lines, section), key);
            if (keyLine >= 0)
            {
                lines.RemoveAt(keyLine);
                WriteLines(lines);
            }
        }

        /// <summary>
        /// Empties the file.
        /// </summary>
        public void Clear()
        {
            File.WriteAllText(Name, string.Empty, FileEncoding);
        }

        private List<string> ReadLines()
        {
            List<string> lines = new List<string>();
            if (File.Exists(Name))
            {
                string text = File.ReadAllText(Name, FileEncoding);
                if (text.Length > 0)
                {
                    lines.AddRange(text.Replace("\r\n", "\n").TrimEnd('\n').Split('\n'));
                }
            }
            return lines;
        }

        private void WriteLines(List<string> lines)
        {
            string text = string.Join("\n", lines).Replace("\r\n", "\n").Replace("\n", "\r\n");
            File.WriteAllText(Name, text + "\r\n", FileEncoding);
        }

        private static bool IsSection(string line)
        {
            string trimmed = line.Trim();
            return trimmed.StartsWith("[") && trimmed.EndsWith("]");
        }

        private static int FindSection(List<string> lines, string section)
        {
            for (int i = 0; i < lines.Count; i++)
            {
                if (IsSection(lines[i]) && string.Equals(lines[i].Trim().Trim('[', ']').Trim(), section, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }

        private static int FindKey(List<string> lines, int sectionLine, string key)
        {
            if (sectionLine < 0)
            {
                return -1;
            }
            for (int i = sectionLine + 1; i < lines.Count && !IsSection(lines[i]); i++)
            {
                int eq = lines[i].IndexOf('=');
                if (eq > 0 && string.Equals(lines[i].Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
