/*
 * Starts a single background thread and ignores every later Start call once that thread exists.
 * Because it is a background thread, it does not keep the process alive.
 */
using System.Threading;

namespace WeldaLio.BusinessLogic.Implementation
{
    /// <summary>
    /// Starts one background thread, once.
    /// </summary>
    internal sealed class StartThreadOnce
    {
        private Thread _thread;

        public bool IsStarted()
        {
            return _thread != null;
        }

        public void Start(ThreadStart start)
        {
            lock (this)
            {
                // This check sits inside the lock, so two callers racing to start cannot both
                // create a thread.
                if (_thread != null)
                {
                    return;
                }

                _thread = new Thread(start) { IsBackground = true };
                _thread.Start();
            }
        }
    }
}
