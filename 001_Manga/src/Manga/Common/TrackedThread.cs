/*
 * Keeps a static registry of threads created through TrackedThread, so other code can count or
 * list them. A thread joins the registry when it is constructed, not when it starts. Its wrapper
 * removes it in a finally block when the start delegate returns or throws, so a thread that is
 * built but never started stays listed.
 */
using System.Collections.Generic;
using System.Threading;

namespace Manga.Common
{
    public class TrackedThread
    {
        /// <summary>
        /// Shared by all instances and always accessed under a lock on the list itself.
        /// </summary>
        private static List<Thread> threads = new List<Thread>();

        public Thread Thread;

        public TrackedThread(ParameterizedThreadStart start)
        {
            Thread = new Thread(delegate(object obj)
            {
                try
                {
                    start(obj);
                }
                finally
                {
                    lock (threads)
                    {
                        threads.Remove(Thread.CurrentThread);
                    }
                }
            });
            lock (threads)
            {
                threads.Add(Thread);
            }
        }

        public static List<Thread> ThreadList
        {
            get
            {
                lock (threads)
                {
                    // Returns a copy, so callers can iterate it while threads add or remove
                    // themselves.
                    return new List<Thread>(threads);
                }
            }
        }

        public static int Count
        {
            get
            {
                lock (threads)
                {
                    return threads.Count;
                }
            }
        }
    }
}
