/*
 * Parses tab-separated text configuration line by line. OnLoad reads the assigned reader, skips
 * blank and comment lines, splits each remaining line into fields, and calls the subclass's
 * ReadOneLine. ReadOneLine pulls those fields left to right through the Read methods, each of
 * which parses and removes the first field. A failure in ReadOneLine is recorded in
 * ConfigParserManager.ErrorStr with the file name and line number, and loading goes on with the
 * next line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Common
{
	public abstract class ConfigParserBase
	{
        public string szFileName = "";
        public TextReader Reader;
        List<string> StringList = new List<string>();
		/// <summary>
		/// Physical line number, starting at 1 and counted for every line read, skipped ones
		/// included, so error reports match the file's own line numbers.
		/// </summary>
		int iLine = 1;

        public abstract void ReadOneLine();

        public virtual void OnReset()
        {

        }

        public virtual void OnCheck()
        {
           
        }


        public void OnLoad()
        {
            if (this.Reader == null)
            {
                return;
            }

            string str;
            

            while ((str = this.Reader.ReadLine()) != null)
            {
                if (str == "")
                {
                    iLine++;
                    continue;
                }

                // A line containing // at any position is skipped whole, not only the text after
                // it.
                int index = str.IndexOf("//");
                if (index != -1)
                {
                    iLine++;
                    continue;
                }

                StringList.Clear();
                // RemoveEmptyEntries drops the empty strings between consecutive tabs, so "a\t\tb"
                // yields two fields, and a line of only tabs yields none.
                string[] s = str.Split(new[] { "\t" }, StringSplitOptions.RemoveEmptyEntries);

                StringList.AddRange(s);
                if (StringList.Count == 0)
                {
                    iLine++;
                    continue;
                } 

                // A bad number or a missing field (index 0 on an empty list) throws here. For
                // example, a parse error on the file's third physical line leaves iLine at 3 and
                // adds szFileName + ": 3" to ErrorStr.
                try
                {
                    this.ReadOneLine();
                }
                catch (Exception)
                {
                    ConfigParserManager.ErrorStr += szFileName + ": " + iLine + "\n";
                    Console.WriteLine(szFileName + ": " + iLine);
                } 
                iLine++;
            }
            this.Reader.Close();
        }


		public byte ReadByte()
		{
			byte b = byte.Parse(this.StringList[0]);
			this.StringList.RemoveAt(0);
			return b;
		}

		public double ReadDouble()
		{
			// Floating values parse with the invariant culture, so "1.5" reads the same on any
			// locale; the integer readers use the current culture.
			double num = double.Parse(this.StringList[0], CultureInfo.InvariantCulture);
			this.StringList.RemoveAt(0);
			return num;
		}

		public float ReadFloat()
		{
			float num = float.Parse(this.StringList[0], CultureInfo.InvariantCulture);
			this.StringList.RemoveAt(0);
			return num;
		}

		public short ReadShort()
		{
			short num = short.Parse(this.StringList[0]);
			this.StringList.RemoveAt(0);
			return num;
		}

		public ushort ReadUShort()
		{
			ushort num = ushort.Parse(this.StringList[0]);
			this.StringList.RemoveAt(0);
			return num;
		}

		public int ReadNumber()
		{
			int num = int.Parse(this.StringList[0]);
			this.StringList.RemoveAt(0);
			return num;
		}

		public uint ReadUNumber()
		{
			uint num = uint.Parse(this.StringList[0]);
			this.StringList.RemoveAt(0);
			return num;
		}
		public long ReadLong()
		{
			long num = long.Parse(this.StringList[0]);
			this.StringList.RemoveAt(0);
			return num;
		}

		public ulong ReadULong()
		{
			ulong num = ulong.Parse(this.StringList[0]);
			this.StringList.RemoveAt(0);
			return num;
		}

		public string ReadString()
		{
			string str = this.StringList[0];
			this.StringList.RemoveAt(0);
			return str;
		}
	}
}
