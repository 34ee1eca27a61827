using System;
using System.Net.Sockets;
using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// Set IOContext_Completed before the first Take. Contexts created earlier keep the handler
    /// that was set when they were made.
    /// </summary>
    public class IOPool
    {
        public EventHandler<SocketAsyncEventArgs> IOContext_Completed;

        protected Stack<IOContext> pool = new Stack<IOContext>();
        public int size = 81920;
        public int quota = 10000;
        public volatile int countInUse;
        public IOPool(int bufferSize)
        {
            size = bufferSize;
        }
        public IOContext Take()
        {
            lock (pool)
            {
                countInUse++;
                // When more than quota contexts are out at once, Take throws and takes back its
                // count, so a failed Take leaves countInUse as it was.
                if (countInUse > quota)
                {
                    countInUse--;
                    throw new Exception("内存泄露");
                }
                if (pool.Count > 0)
                {
                    return pool.Pop();
                }
                IOContext args = new IOContext(size);
                args.Completed += IOContext_Completed;
                return args;
            }
        }

        /// <summary>
        /// Reset runs outside the lock. A context returned twice is pushed twice and decrements the
        /// count twice.
        /// </summary>
        public void Return(IOContext data)
        {
            data.Reset();
            lock (pool)
            {
                countInUse--;
                pool.Push(data);
            }
        }
    }
}
