// Stand-in for an Android phone's main (UI) thread: one thread running posted work in order.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace AndroidDevice
{
    public class UiThread : SynchronizationContext
    {
        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        int pending;

        public UiThread()
        {
            new Thread(Loop) { IsBackground = true, Name = "UI" }.Start();
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            Interlocked.Increment(ref pending);
            queue.Add(() => d(state));
        }

        public override SynchronizationContext CreateCopy()
        {
            return this;
        }

        /// <summary>Runs action on the UI thread and waits for it; a crash is printed, as a phone's log would.</summary>
        public void Run(Action action)
        {
            using (var done = new ManualResetEventSlim())
            {
                Post(_ =>
                {
                    try
                    {
                        action();
                    }
                    catch (Exception e)
                    {
                        Crashed(e);
                    }
                    finally
                    {
                        done.Set();
                    }
                }, null);
                done.Wait();
            }
        }

        /// <summary>Waits until the UI thread has had nothing to do for a moment (awaits in page code resume here).</summary>
        public void Settle()
        {
            for (int i = 0, idle = 0; i < 250 && idle < 5; i++)
            {
                Thread.Sleep(20);
                idle = Volatile.Read(ref pending) == 0 ? idle + 1 : 0;
            }
        }

        static void Crashed(Exception e)
        {
            Console.WriteLine("[crash] " + e);
        }

        void Loop()
        {
            SetSynchronizationContext(this);
            foreach (var action in queue.GetConsumingEnumerable())
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Crashed(e);
                }
                Interlocked.Decrement(ref pending);
            }
        }
    }
}
