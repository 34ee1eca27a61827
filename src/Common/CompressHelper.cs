/*
 * Compresses and restores byte arrays and UTF-8 strings with raw Deflate from Ionic.Zlib, copying
 * through in-memory streams in 1024-byte chunks. The String methods only convert text to and from
 * UTF-8 around the Bytes methods, so DecompressString(CompressString(s)) returns s.
 */
using Ionic.Zlib;
using System.Linq;
using System.Text;
using System.IO;

namespace Common
{
	public static class CompressHelper
	{
        public static byte[] CompressString(string str)
        {
            return CompressBytes(Encoding.UTF8.GetBytes(str));
        }

        public static byte[] CompressBytes(byte[] bytes)
		{
			byte[] compressBytes;
			using (MemoryStream memStreamIn = new MemoryStream(bytes))
			{
				memStreamIn.Position = 0;
				using (MemoryStream zipMS = new MemoryStream())
				{
					// The compressor must be disposed, which happens when this using block closes,
					// before zipMS.ToArray below, because disposal writes the final Deflate block.
					// Passing leaveOpen true keeps zipMS from being disposed along with it.
					using (Ionic.Zlib.DeflateStream zipStream = new DeflateStream(zipMS, CompressionMode.Compress, true))
					{
						byte[] buffer = new byte[1024];
						int nSize = 0;
						while ((nSize = memStreamIn.Read(buffer, 0, buffer.Length)) > 0)
						{
							zipStream.Write(buffer, 0, nSize);
						}
					}
					compressBytes = zipMS.ToArray();
				}
			}
			return compressBytes;
        }


        public static string DecompressString(byte[] bytes)
        {
            return Encoding.UTF8.GetString(DecompressBytes(bytes));
        }

        public static byte[] DecompressBytes(byte[] bytes)
		{
			byte[] decompressBytes;
			using (MemoryStream zipMS = new MemoryStream(bytes))
			{
				zipMS.Position = 0;
				using (MemoryStream unzipMS = new MemoryStream())
				{
					using (DeflateStream unzipStream = new DeflateStream(zipMS, CompressionMode.Decompress, true))
					{
						byte[] buffer = new byte[1024];
						int nSize = 0;

						// Read returns 0 once the compressed data is fully consumed; malformed
						// input makes it throw instead.
						while ((nSize = unzipStream.Read(buffer, 0, buffer.Length)) > 0)
						{
							unzipMS.Write(buffer, 0, nSize);
						}
					}
					decompressBytes = unzipMS.ToArray();
				}
			}
			return decompressBytes;
		}
	}
}
