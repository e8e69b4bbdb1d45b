/*
 * Reads and writes single values in ini-style text files, with "[section]" headers and "key=value"
 * lines beneath them. Section and key names match without regard to case. Both methods rescan the
 * file on every call and keep no state. getIni returns the string "error" both for a missing file
 * and for a missing key, so callers test for that value.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace inicls
{
    /// <summary>
    /// The suite's ini helper: reads and writes "key=value" lines under "[section]" headers.
    /// Paths are relative to the working folder and may use '\\'.
    /// </summary>
    public class IniControl
    {
        static string map_path(string path)
        {
            return path.Replace('\\', '/');
        }

        public static string getIni(string path, string section, string key)
        {
            string p = map_path(path);
            if (!File.Exists(p)) return "error";
            bool insec = false;
            foreach (string line in File.ReadAllLines(p, Encoding.UTF8))
            {
                string l = line.Trim();
                if (l.StartsWith("[") && l.EndsWith("]"))
                {
                    // Each header switches the match on or off, so keys are read only between a
                    // matching header and the next header.
                    insec = string.Compare(l.Substring(1, l.Length - 2).Trim(), section, true) == 0;
                }
                else if (insec)
                {
                    int eq = l.IndexOf('=');
                    // eq > 0 skips lines without '=' and lines that start with '='. The first
                    // matching key in the section wins, and its value is returned trimmed.
                    if (eq > 0 && string.Compare(l.Substring(0, eq).Trim(), key, true) == 0)
                    {
                        return l.Substring(eq + 1).Trim();
                    }
                }
            }
            return "error";
        }

        public static void setIni(string path, string section, string key, string value)
        {
            string p = map_path(path);
            List<string> lines = File.Exists(p) ? new List<string>(File.ReadAllLines(p, Encoding.UTF8)) : new List<string>();
            int sec = -1;
            int end = lines.Count;
            for (int i = 0; i < lines.Count; i++)
            {
                string l = lines[i].Trim();
                if (l.StartsWith("[") && l.EndsWith("]"))
                {
                    // Only the first matching section is searched. end marks the next header,
                    // which is where a new key is inserted.
                    if (sec != -1) { end = i; break; }
                    if (string.Compare(l.Substring(1, l.Length - 2).Trim(), section, true) == 0) sec = i;
                }
                else if (sec != -1)
                {
                    int eq = l.IndexOf('=');
                    if (eq > 0 && string.Compare(l.Substring(0, eq).Trim(), key, true) == 0)
                    {
                        lines[i] = key + "=" + value;
                        File.WriteAllLines(p, lines.ToArray(), new UTF8Encoding(false));
                        return;
                    }
                }
            }
            // When the section is missing, a header is appended and the key goes directly after it
            // at the end of the file.
            if (sec == -1)
            {
                lines.Add("[" + section + "]");
                end = lines.Count;
            }
            lines.Insert(end, key + "=" + value);
            File.WriteAllLines(p, lines.ToArray(), new UTF8Encoding(false));
        }
    }
}
