using System;
using System.Collections.Generic;
using System.IO;

namespace Autodesk.SOLLETRO.Utils
{
    /// <summary>
    /// Reads and writes the values of a Windows-style .ini file ([section] and key=value lines)
    /// </summary>
    public class IniFile
    {
        private string m_Path;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="INIPath">Path of the .ini file</param>
        public IniFile(string INIPath)
        {
            m_Path = INIPath;
        }

        /// <summary>
        /// Writes a value under a section and key, creating the file, section or key when missing
        /// </summary>
        public void IniWriteValue(string Section, string Key, string Value)
        {
            // The whole file is read and rewritten on every write.
            List<string> lines = File.Exists(m_Path) ? new List<string>(File.ReadAllLines(m_Path)) : new List<string>();
            int sectionLine = FindSection(lines, Section);
            if (sectionLine < 0)
            {
                // A missing section is appended at the end of the file.
                lines.Add("[" + Section + "]");
                lines.Add(Key + "=" + Value);
            }
            else
            {
                int insertAt = sectionLine + 1;
                for (int i = sectionLine + 1; i < lines.Count && !IsSection(lines[i]); i++)
                {
                    // A new key goes after the last non-blank line of the section, so blank lines
                    // that separate sections stay below it.
                    if (lines[i].Trim().Length > 0) insertAt = i + 1;
                    // Keys compare without case. Lines starting with ';' and lines without '='
                    // have a null key and never match.
                    if (KeyOf(lines[i]) == Key.ToUpperInvariant())
                    {
                        lines[i] = Key + "=" + Value;
                        // Only the first matching key is replaced; later duplicates keep their old
                        // values.
                        File.WriteAllLines(m_Path, lines.ToArray());
                        return;
                    }
                }
                lines.Insert(insertAt, Key + "=" + Value);
            }
            File.WriteAllLines(m_Path, lines.ToArray());
        }

        /// <summary>
        /// Reads the value under a section and key; empty when the file, section or key is missing
        /// </summary>
        public string IniReadValue(string Section, string Key)
        {
            if (!File.Exists(m_Path)) return string.Empty;
            List<string> lines = new List<string>(File.ReadAllLines(m_Path));
            int sectionLine = FindSection(lines, Section);
            if (sectionLine < 0) return string.Empty;
            for (int i = sectionLine + 1; i < lines.Count && !IsSection(lines[i]); i++)
            {
                if (KeyOf(lines[i]) == Key.ToUpperInvariant())
                {
                    // The value is everything after the first '=', trimmed, so "a=b=c" gives
                    // "b=c".
                    return lines[i].Substring(lines[i].IndexOf('=') + 1).Trim();
                }
            }
            return string.Empty;
        }

        private static bool IsSection(string line)
        {
            string trimmed = line.Trim();
            return trimmed.StartsWith("[") && trimmed.EndsWith("]");
        }

        private static int FindSection(List<string> lines, string Section)
        {
            // Section names compare without case, and the first matching section wins.
            return lines.FindIndex(l => IsSection(l) && string.Equals(l.Trim().Trim('[', ']').Trim(), Section, StringComparison.OrdinalIgnoreCase));
        }

        private static string KeyOf(string line)
        {
            int pos = line.IndexOf('=');
            return (pos < 0 || line.TrimStart().StartsWith(";")) ? null : line.Substring(0, pos).Trim().ToUpperInvariant();
        }
    }
}
