/*
 * A SocketAsyncEventArgs that owns a fixed byte buffer and reads and writes it through a
 * MemoryStream over that same array, with strings in UTF-16. Reset restores the full buffer
 * window, rewinds the stream and clears UserToken and cursor so the context can be reused.
 */
using System;
using System.Net.Sockets;
using System.IO;
using System.Text;

namespace Common
{
    public class IOContext : SocketAsyncEventArgs
    {
        public MemoryStream stream;
        public BinaryReader reader;
        public BinaryWriter writer;

        public int cursor;
        public int size = 81920;

        public IOContext(int size)
        {
            this.size = size;
            SetBuffer(new byte[size], 0, size);
            stream = new MemoryStream(this.Buffer);
            reader = new BinaryReader(stream, Encoding.Unicode);
            writer = new BinaryWriter(stream, Encoding.Unicode);
        }

        public void Reset()
        {
            stream.Position = 0;
            SetBuffer(0, size);
			UserToken = null;
		    cursor = 0;
		}
    }
}
