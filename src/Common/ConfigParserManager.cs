/*
 * Holds every registered parser and loads them in three passes: all OnReset, then all OnLoad, then
 * all OnCheck, so checks run only after every file is read. ErrorStr is cleared at the start of
 * each LoadAllFiles.
 */
using System.Collections.Generic;
using System.IO;

namespace Common
{
	public static class ConfigParserManager
	{
		public static List<ConfigParserBase> Files = new List<ConfigParserBase>();
        public static string ErrorStr = "";
        public static void Push(ConfigParserBase baseFile, TextReader sr, string szFileName)
		{
            baseFile.szFileName = szFileName;
			baseFile.Reader = sr;
			Files.Add(baseFile);
		}

		public static void LoadAllFiles()
		{
            ErrorStr = "";
			foreach (ConfigParserBase current in Files)
			{
				current.OnReset();
			}

			foreach (ConfigParserBase current in Files)
			{
				current.OnLoad();
			}

            foreach (var current in Files)
            {
                current.OnCheck();
            }
            
        }
    }
}
