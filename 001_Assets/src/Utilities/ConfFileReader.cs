/*
 * Parses INI-style text from raw bytes into a map of sections to key/value pairs and answers
 * lookups with a fallback default. Load replaces everything read before, so values from an earlier
 * Load never mix in.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Utilities
{
    //INI 文本: [段] 与 键=值, ';' 或 '#' 开头为注释
    public class ConfFileReader
    {
        protected Dictionary<string, Dictionary<string, string>> m_mapSections = new Dictionary<string, Dictionary<string, string>>();

        public void Load(byte[] bytes)
        {
            m_mapSections.Clear();
            Dictionary<string, string> section = null;
            // GetString keeps a leading BOM as U+FEFF, so it is stripped by hand; otherwise the
            // first line would not match a section or key.
            string strText = new UTF8Encoding(false).GetString(bytes).TrimStart('\uFEFF');
            foreach (string strRaw in strText.Split('\n'))
            {
                // Trim also drops the '\r' left by splitting on '\n', so CRLF files parse.
                string strLine = strRaw.Trim();
                if (strLine.Length == 0 || strLine[0] == ';' || strLine[0] == '#')
                {
                    continue;
                }
                if (strLine[0] == '[' && strLine[strLine.Length - 1] == ']')
                {
                    string strName = strLine.Substring(1, strLine.Length - 2).Trim();
                    // A repeated section header reopens the existing section, so its keys merge
                    // and later values win.
                    if (!m_mapSections.TryGetValue(strName, out section))
                    {
                        section = new Dictionary<string, string>();
                        m_mapSections[strName] = section;
                    }
                    continue;
                }
                int iIndex = strLine.IndexOf('=');
                // Keys before the first header are dropped, as are lines without '=' or starting
                // with it; e.g. "a = b = c" stores key a with value "b = c".
                if (section != null && iIndex > 0)
                {
                    section[strLine.Substring(0, iIndex).Trim()] = strLine.Substring(iIndex + 1).Trim();
                }
            }
        }

        public string GetString(string strSection, string strKey, string strDefault)
        {
            Dictionary<string, string> section;
            string strValue;
            if (m_mapSections.TryGetValue(strSection, out section) && section.TryGetValue(strKey, out strValue))
            {
                return strValue;
            }
            return strDefault;
        }
    }
}
