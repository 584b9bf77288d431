/*
 * Drives an OMCallOut from its own thread. It sleeps for the current delay, wakes on timeout or
 * interrupt, and calls process, which runs generate and turns the earliest pending wake time into
 * the next delay. An interrupt on a closed callout, or any other exception from the sleep, ends
 * the loop.
 */
using System;
using System.Threading;
using com.prideren.omne;

namespace com.prideren.omne.om
{
    internal class Scheduler
    {
        /// <summary>
        /// BLINK is the 1 ms floor used when a due time has already passed; FOREVER (-1) means
        /// nothing is pending.
        /// </summary>
        internal const long BLINK = 1;
        internal static long FOREVER = -1;

        internal Scheduler(OMCallOut oCallOut)
        {
            PRI_oCallOut = oCallOut;
            PRI_lWakeTime = FOREVER;
        }

        protected internal virtual void process()
        {
            PRI_oCallOut.generate();

            if (PRI_oCallOut.WakeTime != -1)
            {
                // Converts the absolute wake time to a delay. For example, a wake time of 1000
                // with now at 1003 gives -3, which is raised to BLINK.
                PRI_lWakeTime = PRI_oCallOut.WakeTime -
                    ((DateTime.UtcNow.Ticks - 621355968000000000L) / 10000);
                if (PRI_lWakeTime <= 0)
                {
                    PRI_lWakeTime = BLINK;
                }
            }
            else
            {
                PRI_lWakeTime = -1;
            }
        }

        public void Run()
        {
            for (; ; )
            {
                try
                {
                    // Milliseconds times 10000 give ticks. FOREVER becomes -1 ms, which
                    // Thread.Sleep treats as waiting until interrupted.
                    Thread.Sleep (new TimeSpan (PRI_lWakeTime * 10000));
                }
                catch (ThreadInterruptedException)
                {
                    if (!PRI_oCallOut.OMisRunning())
                    {
                        break;
                    }
                }
                catch (SystemException e)
                {
                    OMMisc.OMlog ("" + this + "(" +
                                     Thread.CurrentThread + ")" +
                                     " RuntimeException : " + e);
                    break;
                }
                catch (Exception e)
                {
                    OMMisc.OMlog ("" + this + "(" +
                                     Thread.CurrentThread + ")" +
                                     " Error : " + e);
                    break;
                }

                try {
                    process();
                } catch (OMException) {}
            }

            OMMisc.OMremoveFromProcGroup(Thread.CurrentThread);
        }

        private OMCallOut PRI_oCallOut;

        private long PRI_lWakeTime;
    }
}
