using System;
using System.Collections.Generic;

using System.Threading;
using System.Diagnostics;

/// <summary> This class wraps a single background thread and provides the logic for
/// terminating it. The owner calls RequestCancel() and the thread body periodically
/// checks IsCancelRequested(); RetireCurrent() aborts the thread and hands it to a
/// cleaner thread.
/// </summary>
internal sealed class ThreadRunner : IDisposable
{
    private Thread m_thread;
    private Thread m_cleaner;

    private readonly List<ThreadEntry> m_trash = new List<ThreadEntry>();

    private bool m_stop;
    private string m_guid;

    public ThreadRunner()
    {
    }
    /// <summary>
    /// Disposing retires the current thread without waiting for it to stop.
    /// </summary>
    void IDisposable.Dispose()
    {
        RetireCurrent(false);
    }
    public string GetToken()
    {
        return m_guid;
    }

    public bool IsCancelRequested() { return m_stop; }

    public void RequestCancel()
    {
        m_stop = true;
    }

    public bool IsRunning()
    {
        return (m_thread != null && m_thread.IsAlive);
    }

    private static bool IsThreadAlive(Thread thread)
    {
        return (thread != null && thread.IsAlive);
    }

    /// <summary>
    /// Always returns true, so CleanFunc drops every entry after a single attempt.
    /// </summary>
    private static bool CleanThread(ThreadEntry entry)
    {
        if (!IsThreadAlive(entry.thread))
            return true;

        /// See: http://msdn.microsoft.com/en-us/library/ty8d3wta.aspx for 
        /// the reason to call it twice.
        entry.thread.Abort();
        entry.thread.Abort();
        long count = 0;
        // Polls every 10 ms for at most 100 rounds, so about one second, then gives up; the
        // reference is dropped either way.
        if (entry.waitUntilStopped)
        {
            while (entry.thread.ThreadState != System.Threading.ThreadState.Aborted &&
                    entry.thread.ThreadState != System.Threading.ThreadState.Stopped)
            {
                Thread.Sleep(10);
                if (Interlocked.Increment(ref count) >= 100) break;
            }
        }
        entry.thread = null;
        return true;
    }

    private void CleanFunc()
    {
        // The cleaner ends once the list is empty, clearing m_cleaner under the lock, so the next
        // RetireCurrent starts a new one.
        while (true)
        {
            ThreadEntry record;
            lock (m_trash)
            {
                if (m_trash.Count == 0)
                {
                    m_cleaner = null;
                    return;
                }
                record = m_trash[0];
            }
            if (CleanThread(record))
            {
                lock (m_trash)
                {
                    m_trash.RemoveAt(0);
                }
            }
        }
    }

    public bool StopCurrent()
    {
        return RetireCurrent(false);
    }

    /// <summary>
    /// Returns false when no live thread exists. Otherwise m_thread is cleared at once, so
    /// IsRunning turns false and Start can launch the next job before the old one has stopped.
    /// </summary>
    public bool RetireCurrent(bool wait)
    {
        if (!IsThreadAlive(m_thread))
        {
            m_thread = null;
            return false;
        }

        /// Here we store the thread in the trash bin and
        /// we start m_cleaner thread to clean the thread
        /// object.
        lock (m_trash)
        {
            // Adding the entry and clearing m_thread happen together under the lock.
            m_trash.Add(new ThreadEntry(m_thread, wait));
            m_thread = null;
        }

        /// Here we start the cleaner in it's own thread which waits
        /// on the stopped thread to actually terminate and then cleanups
        /// the thread object.
        if (!IsThreadAlive(m_cleaner))
        {
            m_cleaner = new Thread(CleanFunc);
            m_cleaner.IsBackground = true;
            m_cleaner.Start();
        }

        return true;
    }

    public bool Start(ThreadStart start)
    {
        // Refuses while a thread is alive. Otherwise it sets a new token (the first 10 characters
        // of a GUID: 8 hex digits, a hyphen and one more) and clears the stop flag left by the
        // last job.
        if (IsRunning()) return false;

        /// Here we fully reset the thread wrapper so
        /// it is ready to go for the next thread
        m_guid = Guid.NewGuid().ToString().Remove(10);
        m_stop = false;

        m_thread = new Thread(start);
        m_thread.CurrentCulture = Thread.CurrentThread.CurrentCulture;
        m_thread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
        // Background, so it never keeps the process alive on exit.
        m_thread.IsBackground = true;

        m_thread.Start();
        return true;
    }

    /// <summary>
    /// One sleep of the full duration; cancellation is checked only before it.
    /// </summary>
    public static bool WaitFor(ThreadRunner wrapper, int totalDuration)
    {
        return WaitForInterval(wrapper, totalDuration, totalDuration);
    }

    /// <summary>
    /// Returns false on cancel. For example, 1000 with 250 gives four sleeps, each preceded by a
    /// check.
    /// </summary>
    public static bool WaitForInterval(ThreadRunner wrapper, int totalDuration, int incrementalDuration)
    {
        if (wrapper == null) return false;
        while (totalDuration > 0)
        {
            if (wrapper.IsCancelRequested()) return false;
            Thread.Sleep(incrementalDuration);
            totalDuration -= incrementalDuration;
        }
        return true;
    }
    
    /// <summary> This class represents a thread with auxiliary information
    /// </summary>
    private sealed class ThreadEntry
    {
        public Thread thread;
        public readonly bool waitUntilStopped;
        public ThreadEntry(Thread thread, bool wait)
        {
            this.thread = thread;
            waitUntilStopped = wait;
        }
    }
}
