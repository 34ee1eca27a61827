/*
 * Decodes a line-based text message into a command plus a list of name/value pairs, then answers
 * typed lookups by name. DecodeProtocolText must run first, because it refills the shared name and
 * value lists that every GetValue overload reads. Names are stored lowercased and lookups
 * lowercase the key, so matching ignores case.
 */
using System;
using System.Collections.Generic;

namespace Common
{
    public class IncomingDataParser
    {
        //	Private Members
        private string m_header;
        private string m_command;
        private List<string> m_names;
        private List<string> m_values;

        //	Public Properties
        public string Header
        {
            get { return m_header; }
        }
        public string Command
        {
            get { return m_command; }
        }
        public List<string> Names
        {
            get { return m_names; }
        }
        public List<string> Values
        {
            get { return m_values; }
        }

        //	Constructor
        public IncomingDataParser()
        {
            m_names = new List<string>();
            m_values = new List<string>();
        }


        //	Public Functions
        public bool DecodeProtocolText(string protocolText)
        {
            // The lists are cleared first, so pairs from an earlier message never survive. Pairs
            // read before a later failure in this same call do remain.
            m_header = "";
            m_names.Clear();
            m_values.Clear();

            int pos = protocolText.IndexOf(ProtocolKey.ReturnWrap);
            if (pos < 0)
            {
                return false;
            }
            else
            {
                string[] content_lines = protocolText.Split(new string[] { ProtocolKey.ReturnWrap }, StringSplitOptions.RemoveEmptyEntries);

                // At least two non-empty lines are required. Empty lines produced by consecutive
                // separators are dropped before counting.
                if (content_lines.Length < 2)
                    return false;

                for (int i = 0; i < content_lines.Length; i++)
                {
                    string line = content_lines[i];
                    string[] entry_contents = line.Split(new string[] { ProtocolKey.EqualSign }, StringSplitOptions.None);
                    // A line without the separator is skipped. A line with two or more separators
                    // splits into three or more parts and fails the whole decode. The value keeps
                    // its original case; only the name is lowercased.
                    if (entry_contents.Length > 1)
                    {
                        if (entry_contents.Length > 2)
                            return false;

                        // The command entry is matched case-insensitively and stored apart, so it
                        // never appears in Names.
                        if (entry_contents[0].Equals(ProtocolKey.Command, StringComparison.CurrentCultureIgnoreCase))
                        {
                            m_command = entry_contents[1];
                        }
                        else
                        {
                            m_names.Add(entry_contents[0].ToLower());
                            m_values.Add(entry_contents[1]);
                        }
                    }
                }
                return true;
            }
        }

        public bool GetValue(string protocolKey, ref string value)
        {
            // IndexOf returns the first match, so with duplicate names the earliest value wins.
            // The list overload below returns all of them in order.
            int pos = m_names.IndexOf(protocolKey.ToLower());
            if (pos > -1)
            {
                value = m_values[pos];
                return true;
            }
            return false;
        }

        public List<string> GetValue(string protocolKey)
        {
            List<string> retList = new List<string>();
            for(int i=0; i<m_names.Count; ++i)
			{
			if ( protocolKey.Equals(m_names[i] , StringComparison.CurrentCultureIgnoreCase)   )
				retList.Add(m_values[i]);
			}
            return retList;
        }

        public bool GetValue(string protocolKey, ref short value)
        {
            int pos = m_names.IndexOf(protocolKey.ToLower());
            if (pos > -1)
            {
                // TryParse writes its out result even on failure. A present but unparsable value
                // therefore returns false and leaves value at 0, while an absent key leaves value
                // untouched.
                return Int16.TryParse(m_values[pos], out value);
            }
            return false;
        }

        public bool GetValue(string protocolKey, ref int value)
        {
            int pos = m_names.IndexOf(protocolKey.ToLower());
            if (pos > -1)
                return Int32.TryParse(m_values[pos], out value);
            return false;
        }

        public bool GetValue(string protocolKey, ref long value)
        {
            int pos = m_names.IndexOf(protocolKey.ToLower());
            if (pos > -1)
                return Int64.TryParse(m_values[pos], out value);
            return false;
        }

        public bool GetValue(string protocolKey, ref float value)
        {
            int pos = m_names.IndexOf(protocolKey.ToLower());
            if (pos > -1)
                return float.TryParse(m_values[pos], out value);
            return false;
        }

        public bool GetValue(string protocolKey, ref double value)
        {
            int pos = m_names.IndexOf(protocolKey.ToLower());
            if (pos > -1)
                return Double.TryParse(m_values[pos], out value);
            return false;
        }
    }
}
