/*
 * Runs one callout entry's handler on its own thread for OMCallOut.dispatch. Any exception is
 * swallowed so a failing handler cannot kill the thread, and the thread always removes itself from
 * the process group when done.
 */
using System;
using System.Threading;
using com.prideren.omne;

namespace com.prideren.omne.om
{
    internal class EventHandler
    {
        internal EventHandler(OMCallOut   oCallOut,
                              CallOutEntry oEntry)
        {
            PRI_oCallOut = oCallOut;
            PRI_oEntry = oEntry;
        }

        public void Run()
        {
            try
            {
                PRI_oCallOut.handle(PRI_oEntry.Object, PRI_oEntry.Context);
            }
            catch (Exception)
            {}
            finally
            {
                OMMisc.OMremoveFromProcGroup(Thread.CurrentThread);
            }
        }

        private OMCallOut PRI_oCallOut;

        private CallOutEntry PRI_oEntry;
    }
}
