/*
 * Writes log lines to the same dated, numbered files with the same 10 MB gzip rollover as
 * RollingLogWriter, but one message at a time. WriteLog enqueues under a lock and signals.
 * ProcessQueue waits without a timeout, dequeues each message under the lock, and calls
 * WriteToFile outside it, which opens, appends and closes the file for every line. WriteLog_old
 * does the same rollover-and-append directly on the caller's thread. The class has a Dispose
 * method but does not implement IDisposable, so callers must call it explicitly.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Collections.Generic;
using System.Threading;
using static com.welteno.gallero.AppMain;

namespace com.welteno.gallero
{
    public class RollingLogWriter2
    {
        private const long MAX_LOG_BYTES = 10 * 1024 * 1024; // 10 MB

        /// <summary>
        /// Set at construction and changed only on rollover, so lines keep the starting date until
        /// a file fills.
        /// </summary>
        private string PRI_sDt = DateTime.Now.ToString("yyyyMMdd");

        private readonly string PRI_sLogDir;

        /// <summary>
        /// Replaced at construction by the highest existing file number for the date.
        /// </summary>
        private int PRI_iCurrIndex = 0;

        private readonly Queue<string> _logQueue = new Queue<string>();
        /// <summary>
        /// Set by WriteLog and reset by the worker only when it finds the queue empty.
        /// </summary>
        private readonly ManualResetEvent _logSignal = new ManualResetEvent(false);
        private volatile bool _isRunning = true;
        private readonly object _lock = new object();
        private readonly Thread _logThread;

        public RollingLogWriter2(string sLogDir)
        {
            try
            {
                PRI_sLogDir = sLogDir;
                Directory.CreateDirectory(sLogDir);
                PRI_iCurrIndex = GetLatestLogIndex();
                _logThread = new Thread(ProcessQueue) { IsBackground = true };
                _logThread.Start();
            }
            catch (Exception exc)
            {
                PUB_oCommonFuns.addToLogSilent(exc, true);
            }
        }

        /// <summary>
        /// Blocks on the lock, which is held only for the enqueue and signal, so any wait is brief.
        /// </summary>
        public void WriteLog(string sMsg)
        {
            try
            {
                lock (_lock)
                {
                    _logQueue.Enqueue(sMsg);
                    _logSignal.Set();
                }
            }
            catch (Exception exc)
            {
                PUB_oCommonFuns.addToLogSilent(exc, true);
            }
        }

        private void ProcessQueue()
        {
            try
            {
                while (_isRunning)
                {
                    // No timeout here: the worker sleeps until a message arrives or Dispose sets
                    // the event.
                    _logSignal.WaitOne();

                    while (true)
                    {
                        string message = null;
                        lock (_lock)
                        {
                            // The reset and the emptiness check happen under the same lock
                            // WriteLog holds to enqueue. A message queued afterwards sets the
                            // event again, so it is not missed.
                            if (_logQueue.Count > 0)
                            {
                                message = _logQueue.Dequeue();
                            }
                            else
                            {
                                // No messages left, reset the signal
                                _logSignal.Reset();
                                break;
                            }
                        }

                        // A null message passed to WriteLog is dequeued here and skipped rather
                        // than written.
                        if (message != null)
                        {
                            WriteToFile(message);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                PUB_oCommonFuns.addToLogSilent(exc, true);
            }
        }

        /// <summary>
        /// Synchronous variant that rolls over and appends on the calling thread without touching
        /// the queue or the lock.
        /// </summary>
        public void WriteLog_old(string sMessage)
        {
            try
            {
                string filePath = GetLogFilePath(PRI_iCurrIndex);
                if (File.Exists(filePath) && new FileInfo(filePath).Length >= MAX_LOG_BYTES)
                {
                    CompressFile(filePath);

                    string dt = DateTime.Now.ToString("yyyyMMdd");
                    if (PRI_sDt != dt)
                    { 
                        PRI_iCurrIndex = 1;
                        PRI_sDt = dt;
                    }
                    else
                    {
                        PRI_iCurrIndex++;
                    }

                    filePath = GetLogFilePath(PRI_iCurrIndex);
                }
                using (StreamWriter writer = new StreamWriter(filePath, true))
                {
                    writer.WriteLine(sMessage);
                }
            }
            catch (Exception exc)
            {
                PUB_oCommonFuns.addToLogSilent(exc, true);
            }
        }

        /// <summary>
        /// Checks the file size before every single line. Once the file reaches 10 MB it is
        /// compressed and writing continues in file 1 on a new date or the next number on the same
        /// date, for example _3 to _4.
        /// </summary>
        private void WriteToFile(string sMessage)
        {
            try
            {
                string filePath = GetLogFilePath(PRI_iCurrIndex);
                if (File.Exists(filePath) && new FileInfo(filePath).Length >= MAX_LOG_BYTES)
                {
                    CompressFile(filePath);
                    string dt = DateTime.Now.ToString("yyyyMMdd");
                    PRI_iCurrIndex = PRI_sDt != dt ? 1 : PRI_iCurrIndex + 1;
                    PRI_sDt = dt;
                    filePath = GetLogFilePath(PRI_iCurrIndex);
                }
                using (StreamWriter writer = new StreamWriter(filePath, true))
                {
                    writer.WriteLine(sMessage);
                }
            }
            catch (Exception exc)
            {
                PUB_oCommonFuns.addToLogSilent(exc, true);
            }
        }

        private string GetLogFilePath(int iIndex)
        {
            return Path.Combine(PRI_sLogDir, $"bm_log_{PRI_sDt}_{iIndex}.txt");
        }

        /// <summary>
        /// Compresses to a ".gz" sibling, then deletes the original. On failure the original stays
        /// and the error is logged silently.
        /// </summary>
        private void CompressFile(string sFilePath)
        {
            try
            {
                string gzPath = sFilePath + ".gz";
                using (FileStream originalFileStream = new FileStream(sFilePath, FileMode.Open, FileAccess.Read))
                using (FileStream compressedFileStream = new FileStream(gzPath, FileMode.Create))
                using (GZipStream gzipStream = new GZipStream(compressedFileStream, CompressionMode.Compress))
                {
                    originalFileStream.CopyTo(gzipStream);
                }
                File.Delete(sFilePath);
            }
            catch (Exception exc)
            {
                PUB_oCommonFuns.addToLogSilent(exc, true);
            }
        }

        /// <summary>
        /// Returns the highest number among today's "bm_log_&lt;date&gt;_N.txt" files, 1 if there
        /// are none, or -1 after a logged exception. The prefix check and the four-part split skip
        /// names that match the wildcard but have a different layout.
        /// </summary>
        private int GetLatestLogIndex()
        {
            try
            {
                string[] files = Directory.GetFiles(PRI_sLogDir, $"bm_log_{PRI_sDt}_*.txt");
                int maxIndex = 1;

                foreach (var file in files)
                {
                    string fileName = Path.GetFileNameWithoutExtension(file);
                    if (fileName.StartsWith($"bm_log_{PRI_sDt}_"))
                    {
                        string[] parts = fileName.Split('_');
                        if (parts.Length == 4)
                        {
                            if(int.TryParse(parts[3], out int iIndex))
                            {
                                maxIndex = Math.Max(maxIndex, iIndex);
                            }
                        }
                    }
                }
                return maxIndex;
            }
            catch (Exception exc)
            {
                PUB_oCommonFuns.addToLogSilent(exc, true);
                return -1;
            }
        }

        /// <summary>
        /// Because the worker empties the whole queue after each wake-up before checking the flag,
        /// messages queued before this call are still written before Join returns.
        /// </summary>
        public void Dispose()
        {
            try
            {
                _isRunning = false;
                _logSignal.Set();
                _logThread.Join();
                _logSignal.Dispose();
            }
            catch (Exception exc)
            {
                PUB_oCommonFuns.addToLogSilent(exc, true);
            }
        }
    }
}
