/*
 * Two static helpers: one probes whether a file can be opened exclusively, the other turns a
 * string into a lowercase hexadecimal MD5 digest.
 */
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace Common
{
    public class BasicFunc
    {
        /// <summary>
        /// 检测指定文件是否已经被使用。
        /// </summary>
        /// <param name="fileName">文件的完整路径。</param>
        /// <returns>如果文件没有被使用则为false,否则为true。</returns>
        ///
        public static bool IsFileInUse(string fileName)
        {
            // Starts as true, so any exception while opening, whatever its cause (a missing file
            // or a denied path included), is reported as in use.
            bool inUse = true;

            FileStream fs = null;
            try
            {
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read,
                FileShare.None);

                inUse = false;
            }
            catch
            {
            }
            finally
            {
                if (fs != null)
                    fs.Close();
            }
            return inUse;//true表示正在使用,false没有使用
        }

        /// <summary>	
        /// 进行md5加密
        /// </summary>
        /// <param name="value">明文</param>
        /// <returns>密文</returns>		
        public static string MD5String(string value)
        {
            MD5 md5 = new MD5CryptoServiceProvider();

            byte[] bytes = System.Text.Encoding.Default.GetBytes(value);
            byte[] result = md5.ComputeHash(bytes);

            md5.Clear();

            string ret = "";
            for (int i = 0; i < result.Length; i++)
            {
                // Each byte becomes two hex digits, for example 0x0A gives "a", padded to "0a", so
                // the 16-byte hash yields 32 characters.
                ret += result[i].ToString("x").PadLeft(2, '0');
            }
            return ret;
        }
    }
}
