/*
 * Sends log records from the process either to a log server over a packet stream or to a local
 * file, choosing the mode from environment variables read at construction. Initialization splits
 * the "~"-separated server list, starts one background thread per address to try a connection, and
 * keeps the first connection found. A connection is required even in file mode, where the file is
 * opened as well. Log calls lock the instance, count themselves in OMLogMeters, and write either a
 * formatted text line or a network message with a header of process, user, host and time fields.
 * OMclose sends a closing notice and releases the stream and file; a second call fails.
 */
using System;
using System.IO;
using System.Security;
using System.Text;
using System.Collections;
using System.Threading;
using System.Collections.Generic;

namespace com.prideren.omne.om
{
    public class OMLogger : OMPrimal
    {
        private const string SOLE_PRIORITY = "alert";
        private const string LOGGER_ADDR_SEP = "~";

        // Packet stream to the log server
        protected internal OMClientPacketStream PRO_oSocket;
        /// <summary>
        /// Address of the server whose connection was kept.
        /// </summary>
        protected internal OMAddress PRO_oAddr;
        protected internal OMLogMeters PRO_oMeters;

        // Log file
        protected internal FileStream PRO_oFile;
        /// <summary>
        /// Server address as "host:port", set by initSocket and shown by OMdump.
        /// </summary>
        protected internal string PRO_sAddr;
        protected internal string PRO_sFile;
        protected internal string PRO_sUniqueName;
        /// <summary>
        /// 12 for file logging and 13 for network logging, as chosen from MML_LOG_TYPE.
        /// </summary>
        protected internal int PRO_iType;
        /// <summary>
        /// Set once OMclose runs; logging after that throws code 11.
        /// </summary>
        protected internal bool PRO_bClosed;

        private bool PRI_bTrace;

        public OMLogger()
        {
            initLogger(null);
        }

        public OMLogger(string sUniqueName)
        {
            initLogger(sUniqueName);
        }

        public virtual void OMlogNet(OMNM oWriteNM)
        {
            OMLogger _this = this;
            Monitor.Enter((object)_this);
            try
            {
                // A null message and a closed logger both throw code 11.
                if (oWriteNM == null || this.PRO_bClosed)
                    throw OMErrors.OMcreate(11, (object)this, "OMlogNet");
                this.addLogHdr(oWriteNM);
                this.sendSocket(oWriteNM.OMwriteMsg());
                this.PRO_oMeters.OMincLogNetCalls();
            }
            finally
            {
                Monitor.Exit((object)_this);
            }
        }

        public virtual void OMlog(string sMsg)
        {
            OMLogger _this = this;
            Monitor.Enter((object)_this);
            try
            {
                if (sMsg == null || this.PRO_bClosed)
                    throw OMErrors.OMcreate(11, (object)this, "OMlog");
                // In file mode the text goes to the file. Otherwise it is wrapped in a message and
                // sent through OMlogNet, which also increments the net-call meter, so one network
                // OMlog bumps both counters. Monitor is reentrant, so the nested lock in OMlogNet
                // does not block.
                if (this.PRO_iType == 12)
                    this.sendFile(this.createLogMsg(sMsg));
                else
                    this.OMlogNet(this.createLogNM(sMsg));
                this.PRO_oMeters.OMincLogCalls();
            }
            finally
            {
                Monitor.Exit((object)_this);
            }
        }

        public virtual void OMclose()
        {
            OMLogger _this = this;
            Monitor.Enter((object)_this);
            try
            {
                // A second close throws code 8.
                if (this.PRO_bClosed)
                    throw OMErrors.OMcreate(8, (object)this, "OMclose");
                try
                {
                    // Errors during shutdown are ignored, so the logger is still marked closed.
                    this.Finalizer();
                }
                catch (Exception)
                {
                }
                this.PRO_bClosed = true;
            }
            finally
            {
                Monitor.Exit((object)_this);
            }
        }

        public virtual OMLogMeters OMgetMeters()
        {
            return this.PRO_oMeters;
        }

        public virtual void OMresetMeters()
        {
            this.PRO_oMeters.OMreset();
        }

        public virtual void OMdump()
        {
            StringBuilder oBuf = new StringBuilder();
            OMdump(oBuf);
            Console.Out.WriteLine(oBuf.ToString());
        }

        public virtual void OMdump(StringBuilder oBuf)
        {
            // The dump shows the type, the server address, the file path when set, the meter's
            // creation date and time, and both call counts right-aligned to 12 characters.
            oBuf.Append("<OMLogger> (" + GetHashCode().ToString() + ")\n\n");
            switch (PRO_iType)
            {
                case 12:
                    oBuf.Append("      Log Type : log_file\n");
                    break;
                case 13:
                    oBuf.Append("      Log Type : log_net\n");
                    break;
                default:
                    oBuf.Append("      Log Type : unknown\n");
                    break;
            }
            oBuf.Append("    Log Server : " + PRO_sAddr + "\n");
            if (PRO_sFile != null)
                oBuf.Append("      Log File : " + PRO_sFile + "\n");
            oBuf.Append("\n");
            oBuf.Append("Log Start Date : " + PRO_oMeters.OMgetFmtCreationDate() + "\n");
            oBuf.Append("Log Start Time : " + PRO_oMeters.OMgetFmtCreationTime() + "\n");
            oBuf.Append("\n");
            string sCount = System.Convert.ToString(PRO_oMeters.OMgetLogCalls());
            oBuf.Append("     Log calls : " + OMMisc.OMrightAdjust(sCount, 12) + "\n");
            sCount = System.Convert.ToString(PRO_oMeters.OMgetLogNetCalls());
            oBuf.Append(" Log Net calls : " + OMMisc.OMrightAdjust(sCount, 12) + "\n");
        }

        protected void initLogger(string sUniqueName)
        {
            // Initialize variables to names of environment variables
            // that tell us where to connect to Logger and what type of connection we have.
            string sAddrList = null;
            string sType = null;
            string sFileName = null;
            IList oLoggerList = null;

            // Both the address list and the type are mandatory. A missing value, or a type other
            // than "log_file" or "log_net", throws code 24.
            sAddrList = OMMisc.OMgetEnv("MML_LOGGER_ADDR");
            sType = OMMisc.OMgetEnv("MML_LOG_TYPE");
            if (sAddrList == null || sType == null)
                throw OMErrors.OMcreate(24, this, "OMLogger");
            if (sType.CompareTo("log_file") == 0)
                PRO_iType = 12;
            else if (sType.CompareTo("log_net") == 0)
                PRO_iType = 13;
            else
                throw OMErrors.OMcreate(24, this, "OMLogger");

            // Tracing is on only when MML_TRACE_LOGGER counts as yes for OMMisc.OMisEnvYes.
            if (OMMisc.OMisEnvYes("MML_TRACE_LOGGER"))
                PRI_bTrace = true;
            else
                PRI_bTrace = false;                

            PRO_oMeters = new OMLogMeters();
            PRO_sFile = null;
            PRO_sAddr = null;
            PRO_sUniqueName = sUniqueName;

            // A connection is attempted for both types. If no server connects, PRO_oSocket stays
            // null and the constructor throws code 11.
            oLoggerList = getSrvrList(sAddrList);
            openSocket(oLoggerList);
            if (PRO_oSocket == null)
                throw OMErrors.OMcreate(11, this, "OMLogger");
            initSocket();
            
            // File mode also requires a nonempty MML_LOG_FILE; MML_LOG_FILE_DIR is optional.
            if (PRO_iType != 13)
            {
                sFileName = OMMisc.OMgetEnv("MML_LOG_FILE");
                if (sFileName == null || sFileName.Length == 0)
                    throw OMErrors.OMcreate(24, this, "OMLogger");
                initFile(sFileName, OMMisc.OMgetEnv("MML_LOG_FILE_DIR"));
            }

            PRO_bClosed = false;
        }

        internal bool isTraced()
        {
            return PRI_bTrace;
        }

        // Open the connection to the first reachable log server of the list
        private void openSocket(IList oLoggerList)
        {
            int taskCount;            

            // An empty list leaves PRO_oSocket null, which initLogger rejects.
            if(oLoggerList.Count == 0)
            {
                return;
            }
            
            String sAddr;

            // Every address is resolved up front and must be of type 2 or 3; a single bad entry
            // throws code 6 before any thread starts.
            for (int i = 0; i < oLoggerList.Count; i++)
            {
                sAddr = (String)oLoggerList[i];
                OMAddress oAddr = OMResolver.OMresolveAddrType(sAddr);
                if (oAddr.OMgetType() != 2 && oAddr.OMgetType() != 3)
                {
                    throw OMErrors.OMcreate(6, this, "openSocket");
                }
            }
            
            // All attempt threads share one rendezvous to report completion and one lock that
            // guards their result fields.
            LoggerInfo[] taskInfos = new LoggerInfo[oLoggerList.Count];
            OMRendezvous oRvd = new OMRendezvous();
            Object oLock = new Object();

            for (int i = 0; i < oLoggerList.Count; i++)
            {
                sAddr = (String)oLoggerList[i];
                taskInfos[i] = new LoggerInfo(sAddr, oRvd, oLock, isTraced());
                Thread oThread = new Thread(taskInfos[i].Run);
                oThread.Name = "logger";
                OMMisc.OMaddToProcGroup(oThread);
                oThread.Priority = OMTags.DEFAULT_PRIORITY;
                // Background threads, so a pending connection attempt does not keep the process
                // alive.
                oThread.IsBackground = true;
                oThread.Start();
            }

            taskCount = oLoggerList.Count;
            bool bFound = false;
            while (taskCount > 0)
            {                
                // Each pass calls OMsignalAndReset on the shared rendezvous and then rescans the
                // task results under the lock.
                oRvd.OMsignalAndReset(1, false);
                lock (oLock)
                {
                    if (isTraced())
                        OMMisc.OMtrace("logger signalled");
                    
                    // The count is rebuilt on each pass from tasks not yet done. The loop ends
                    // when a task holds a socket or none is still pending. With three addresses
                    // where the first fails and the second succeeds, the rescan finds the second
                    // socket and stops, even if the third is still running.
                    taskCount = 0;
                    for (int j = 0; j < oLoggerList.Count; j++)
                    {
                        if (taskInfos[j].oSock != null)
                        {
                            // Within a scan the earliest connected task in list order wins, which
                            // is not necessarily the first to finish.
                            PRO_oAddr = taskInfos[j].oAddr;
                            PRO_oSocket = taskInfos[j].oSock;
                            bFound = true;
                            break;
                        }
                        if(!taskInfos[j].bDone)
                        {
                            taskCount++;
                        }
                    }
                    
                    if (isTraced())
                        OMMisc.OMtrace("logger tasks : left=" + taskCount.ToString() + ", found=" + bFound.ToString());
                    
                    if (bFound)
                    {
                        break;
                    }
                }
            }
        }
        
        // To get  different addresses seperated by ~.
        private System.Collections.IList getSrvrList(string  sAddrList)
        {
            string[] tokens = null;
			System.Collections.IList loggerList = new System.Collections.ArrayList();

            // Splits on "~" and keeps empty entries, so "a~b" gives two addresses and "a~~b" gives
            // three, one of them empty.
            tokens = sAddrList.Split(LOGGER_ADDR_SEP.ToCharArray());
            for (int i  = 0; i < tokens.Length; i++)
            {
                loggerList.Add(tokens[i]);
            }
            return loggerList;
		}
        
        protected internal virtual void sendSocket(OMMessage oMsg)
        {
            this.PRO_oSocket.OMputMessage(oMsg);
        }

        protected internal virtual void sendFile(string sMsg)
        {
            try
            {
                this.PRO_oFile.Write(OMMisc.OMtoBytes(sMsg), 0, sMsg.Length);
                // Flushed after every write, so each record reaches the file immediately.
                this.PRO_oFile.Flush();
            }
            catch (IOException)
            {
                // A write failure surfaces as code 1001.
                throw OMErrors.OMcreate(1001, (object)this, "OMLogger");
            }
        }

        protected internal virtual void initFile(string sFileName, string sDirName)
        {
            if (sFileName == null)
                throw OMErrors.OMcreate(11, (object)this, "OMLogger");
            // Joins the directory and file name with a backslash; without a directory the name is
            // used as given.
            if (sDirName == null || sDirName.Length == 0)
                this.PRO_sFile = sFileName;
            else
                this.PRO_sFile = sDirName + "\\" + sFileName;
            try
            {
                // Append mode creates the file if needed and adds to its end.
                this.PRO_oFile = new FileStream(this.PRO_sFile, FileMode.Append, FileAccess.Write);
            }
            catch (FileNotFoundException)
            {
                throw OMErrors.OMcreate(1001, (object)this, "OMLogger");
            }
            catch (SecurityException)
            {
                throw OMErrors.OMcreate(1003, (object)this, "OMLogger");
            }
            // Writes an opening line to the file right away.
            this.sendFile(this.createLogMsg(OMMisc.OMgetProcName() + " has been opened."));
        }

        protected internal void initSocket()
        {
            OMNM oNM = (OMNM)null;
            string sAddr;

            // Type 2 addresses use the resolved address and type 3 the host name; with port 5000
            // the stored text ends in ":5000".
            if (this.PRO_oAddr.OMgetType() == 2)
                sAddr = this.PRO_oAddr.OMgetAddress();
            else if (this.PRO_oAddr.OMgetType() == 3)
                sAddr = this.PRO_oAddr.OMgetHost();
            else
                throw OMErrors.OMcreate(6, (object)this, "initSocket");
            this.PRO_sAddr = sAddr + ":" + this.PRO_oAddr.OMgetPort().ToString();
            string sMsg = OMMisc.OMgetProcName() + " has been opened.";
            // Apart from the closing notice, this opening notice is the only message that carries
            // the unique name; OMlog passes none.
            oNM = this.createLogNM(this.PRO_sUniqueName, sMsg);
            this.addLogHdr(oNM);
            this.sendSocket(oNM.OMwriteMsg());
        }

        protected internal virtual string createLogMsg(string sText)
        {
            // The line format is time, host, user, process name with its id in brackets, " : ",
            // the text and a newline.
            return OMMisc.OMgetFmtTime(System.DateTime.Now, 9) + " " + OMMisc.OMgetHostName() + " " + getUserName() + " " + OMMisc.OMgetProcName() + "[" + OMMisc.OMgetProcId() + "] : " + sText + "\n";
        }

        protected internal virtual OMNM createLogNM(string sText)
        {
            return createLogNM((string)null, sText);
        }

        protected internal virtual OMNM createLogNM(string sUniqueName, string sText)
        {
            OMNM oNM = new OMNM();
            if (sUniqueName != null)
                oNM.OMaddData(30003, sUniqueName);
            oNM.OMaddData(OMFieldIds.MNM_TEXT, sText);
            return oNM;
        }

        protected internal virtual void addLogHdr(OMNM oNM)
        {
            // Every network message gets the same header: process name and id, user, host, four
            // timestamps from DateTime.Now in different formats, the fixed value "alert" and a
            // fixed literal.
            oNM.OMaddData(31001, OMMisc.OMgetProcName());
            oNM.OMaddData(31002, OMMisc.OMgetProcId());
            oNM.OMaddData(31003, getUserName());
            oNM.OMaddData(31004, OMMisc.OMgetHostName());
            oNM.OMaddData(31013, OMMisc.OMgetFmtTime(System.DateTime.Now, 9));
            oNM.OMaddData(31007, OMMisc.OMgetFmtTime(System.DateTime.Now, 7));
            oNM.OMaddData(31008, OMMisc.OMgetFmtTime(System.DateTime.Now, 5));
            oNM.OMaddData(31009, OMMisc.OMgetFmtTime(System.DateTime.Now, 6));
            oNM.OMaddData(31006, "alert");
            oNM.OMaddData(31802, "19.12.0.0");
        }

        protected internal virtual string getUserName()
        {
            string sUserName = Environment.UserName;
            // Falls back to OMMisc when the platform reports no user name.
            if (sUserName == null || sUserName == "")
                sUserName = OMMisc.OMgetUserName();
            return sUserName;
        }

        protected virtual void Finalizer()
        {
            OMNM oNM;
            string sMsg = OMMisc.OMgetProcName() + " has been closed.";            
            // Does nothing once closed; OMclose calls this before setting the flag.
            if (PRO_bClosed)
                return;
            // The steps run in order inside one try. A failure while sending or closing the stream
            // skips the file notice and the file close, and every exception is swallowed.
            try
            {
                oNM = createLogNM(PRO_sUniqueName, sMsg);
                addLogHdr(oNM);
                sendSocket(oNM.OMwriteMsg());
                PRO_oSocket.OMclosePacketStream();
                if (PRO_oFile != null)
                {                    
                    sendFile(createLogMsg(OMMisc.OMgetProcName() + " has been closed."));
                    PRO_oFile.Close();
                }
            }
            catch (ObjectDisposedException)
            {
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// State of one connection attempt, written by its worker thread under the shared lock and read
    /// by openSocket.
    /// </summary>
    internal class LoggerInfo
    {
        internal OMRendezvous oRvd;
        internal OMClientPacketStream oSock;
        internal OMAddress oAddr;
        internal String sAddr;
        internal Object oLock;
        /// <summary>
        /// Set under the lock when the attempt ends, either in success or in an exception.
        /// </summary>
        internal bool bDone;
        internal bool bTrace;

        internal LoggerInfo(String sAddr, OMRendezvous oRvd, Object oLock, bool bTrace)
        {
            this.oRvd = oRvd;
            this.oLock = oLock;
            this.sAddr = sAddr;
            this.bTrace = bTrace;
        }

        public void Run()
        {
            OMClientPacketStream oSock = null;
            OMAddress oAddr = null;
            string sIP = null;

            if (this.bTrace)
                OMMisc.OMtrace("logger task " + this.sAddr);

            try
            {
                oAddr = OMResolver.OMresolveAddrType(this.sAddr);
                if (oAddr.OMgetType() == 2)
                    sIP = oAddr.OMgetAddress();
                else if (oAddr.OMgetType() == 3)
                    sIP = oAddr.OMgetHost();
                else
                {
                    // Wrong Address Type, Shouldn't reach here
                    return;
                }
                // Opens the client packet stream to the resolved host and port; any exception here
                // is handled as a failed attempt.
                oSock = new OMClientPacketStream(sIP, oAddr.OMgetPort(), "log");
                if (this.bTrace)
                    OMMisc.OMtrace("logger address " + this.sAddr + " : success");
                lock (this.oLock)
                {
                    // The results and the done flag are published under the shared lock before
                    // signalling, so openSocket never sees a socket without its matching address.
                    this.oSock = oSock;
                    this.oAddr = oAddr;
                    // Make sure task is considered done
                    bDone = true;
                    this.oRvd.OMsignal(0, 1, true);
                }
            }
            catch (Exception)
            {
                if (this.bTrace)
                    OMMisc.OMtrace("logger address " + this.sAddr + " : failure");
                lock (this.oLock)
                {
                    this.bDone = true;
                    this.oRvd.OMsignal(0, 1, true);
                }
            }
            finally
            {
                // The task is over, the thread leaves the process group.
                OMMisc.OMremoveFromProcGroup(Thread.CurrentThread);
            }
        }
    }
}
