/*
 * Writes log lines from a background thread into dated, numbered text files in one directory. When
 * the current file reaches 10 MB it is gzip-compressed and writing moves on to the next number.
 * WriteLog never waits on the worker: if the shared lock is busy, the message is parked in a
 * second queue, which the next call that gets the lock moves into the main queue ahead of its own
 * message. ProcessQueue wakes on a signal or after five seconds, gathers messages into a batch,
 * and appends the batch once it is full or five seconds have passed since the last write. Dispose
 * stops the loop, after which both queues are flushed.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Collections.Generic;
using System.Threading;
using static com.welteno.gallero.AppMain;

namespace com.welteno.gallero
{
    public class RollingLogWriter : IDisposable
    {
        /// <summary>
        /// The size is checked only before each batch is written, so a file can exceed this by up
        /// to one batch.
        /// </summary>
        private const long MAX_LOG_BYTES = 10 * 1024 * 1024; // 10 MB
        private const int FLUSH_INTERVAL_MS = 5000; // Flush every 5 seconds
        /// <summary>
        /// Upper bound on messages held in one batch; reaching it forces a write without waiting
        /// for the interval.
        /// </summary>
        private const int BATCH_SIZE = 25000; // Flush every 25,000 messages

        /// <summary>
        /// Date stamp used in file names. It is set at construction and changed only when a file
        /// rolls over, so after midnight lines keep going to the earlier date's file until that
        /// file reaches the size limit.
        /// </summary>
        private string PRI_sDt = DateTime.Now.ToString("yyyyMMdd");

        private readonly string PRI_sLogDir;

        /// <summary>
        /// Number of the file being written for the current date. It starts at the highest existing
        /// number, so a restart appends to that file.
        /// </summary>
        private int PRI_iCurrIndex = 0;

        /// <summary>
        /// Main queue, guarded by _lock and drained by the worker thread.
        /// </summary>
        private readonly Queue<string> _logQueue = new Queue<string>();
        /// <summary>
        /// Holds messages that arrived while _lock was busy; guarded by locking on the queue
        /// itself.
        /// </summary>
        private readonly Queue<string> _buffQueue = new Queue<string>();
        /// <summary>
        /// Set whenever a message is queued; the worker resets it once the main queue is empty.
        /// </summary>
        private readonly ManualResetEvent _logSignal = new ManualResetEvent(false);
        private volatile bool _isRunning = true;
        private readonly object _lock = new object();
        private readonly Thread _logThread;

        /// <summary>
        /// Creates the directory, picks the starting file number, then starts the worker. The
        /// worker is a background thread, so it does not keep the process alive, and messages still
        /// queued at exit are lost unless Dispose runs first.
        /// </summary>
        public RollingLogWriter(string sLogDir)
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

        public void WriteLog(string sMessage)
        {
            try
            {
                bool lockAcquired = false;
                try
                {
                    // This TryEnter overload returns at once without waiting. A caller therefore
                    // never blocks while the worker holds _lock to drain the queue.
                    System.Threading.Monitor.TryEnter(_lock, ref lockAcquired);
                    if (lockAcquired)
                    {
                        // Transfer any buffered messages
                        lock (_buffQueue)
                        {
                            // Moving parked messages before the new one keeps them ahead of it.
                            // Parked messages only move on a later successful call or at shutdown.
                            while (_buffQueue.Count > 0)
                            {
                                _logQueue.Enqueue(_buffQueue.Dequeue());
                            }
                        }
                        _logQueue.Enqueue(sMessage);
                        _logSignal.Set();
                    }
                    else
                    {
                        lock (_buffQueue)
                        {
                            // Past 10,000,000 entries the oldest parked messages are dropped.
                            _buffQueue.Enqueue(sMessage);
                            // Limit buffer queue size to prevent memory issues
                            while (_buffQueue.Count > 10000000) _buffQueue.Dequeue();
                        }
                    }
                }
                finally
                {
                    if (lockAcquired) System.Threading.Monitor.Exit(_lock);
                }
            }
            catch (Exception exc)
            {
                PUB_oCommonFuns.addToLogSilent(exc, true);
            }
        }

        /// <summary>
        /// The batch list survives across loop passes, so messages drained on a wake-up that meets
        /// neither write condition wait in memory. For example, 10 messages one second after the
        /// last write are taken into the batch but not written. The event is then reset, the next
        /// wait times out about five seconds later, and the elapsed check now passes.
        /// </summary>
        private void ProcessQueue()
        {
            try
            {
                DateTime lastFlush = DateTime.Now;
                List<string> batch = new List<string>();

                while (_isRunning)
                {
                    // Waits for a signal or for the five-second timeout, whichever comes first.
                    // The timeout lets a partial batch be written even when no new messages
                    // arrive.
                    _logSignal.WaitOne(FLUSH_INTERVAL_MS);
                    lock (_lock)
                    {
                        while (_logQueue.Count > 0 && batch.Count < BATCH_SIZE)
                        {
                            batch.Add(_logQueue.Dequeue());
                        }
                        // The reset happens under the same lock WriteLog uses to enqueue and Set.
                        // A message added after the drain therefore leaves the event set, and no
                        // wake-up is lost.
                        if (_logQueue.Count == 0)
                            _logSignal.Reset();
                    }

                    if (batch.Count > 0 && (batch.Count >= BATCH_SIZE || (DateTime.Now - lastFlush).TotalMilliseconds >= FLUSH_INTERVAL_MS))
                    {
                        WriteBatchToFile(batch);
                        batch.Clear();
                        lastFlush = DateTime.Now;
                    }
                }

                // Flush remaining messages on shutdown
                lock (_lock)
                {
                    // On shutdown both queues are emptied fully, ignoring BATCH_SIZE, with parked
                    // messages placed after the main queue.
                    while (_logQueue.Count > 0)
                    {
                        batch.Add(_logQueue.Dequeue());
                    }
                    lock (_buffQueue)
                    {
                        while (_buffQueue.Count > 0)
                        {
                            batch.Add(_buffQueue.Dequeue());
                        }
                    }
                }
                if (batch.Count > 0)
                    WriteBatchToFile(batch);
            }
            catch (Exception exc)
            {
                PUB_oCommonFuns.addToLogSilent(exc, true);
            }
        }

        /// <summary>
        /// Rolls over before writing. If the current file is at least 10 MB it is compressed. The
        /// number then becomes 1 if the date has changed, or current + 1 otherwise. For example,
        /// bm_log_&lt;date&gt;_3.txt on the same day leads to _4. The batch is then appended in one
        /// open-write-close.
        /// </summary>
        private void WriteBatchToFile(List<string> messages)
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
                // The true argument appends, creating the file if it does not exist.
                using (StreamWriter writer = new StreamWriter(filePath, true))
                {
                    foreach (string msg in messages)
                    {
                        writer.WriteLine(msg);
                    }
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
        /// Writes a sibling ".gz" file and then deletes the original. If compression throws, the
        /// original is left in place, yet the caller still moves on to the next number.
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
        /// Scans today's files, for example "bm_log_&lt;date&gt;_7" splits into four parts with "7"
        /// last, and returns the highest number found. With no such files it returns 1; on an
        /// exception it logs and returns -1.
        /// </summary>
        private int GetLatestLogIndex()
        {
            try
            {
                int iIndex;
                string[] files = Directory.GetFiles(PRI_sLogDir, $"bm_log_{PRI_sDt}_*.txt");
                int maxIndex = 1;

                foreach (var file in files)
                {
                    string fileName = Path.GetFileNameWithoutExtension(file);
                    string[] parts = fileName.Split('_');
                    if (parts.Length == 4 && int.TryParse(parts[3], out iIndex))
                    {
                        maxIndex = Math.Max(maxIndex, iIndex);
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
        /// Clears the flag, then sets the event so the worker wakes at once instead of after its
        /// timeout. Join waits for the final flush. The event is disposed only after the thread has
        /// stopped using it.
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
