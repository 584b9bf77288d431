using System;
using System.Threading;

namespace com.prideren.omne.om
{

    /// <summary>
/// The OMOutputDevice
/// class provides 
/// output capabilities for OMNE devices.
/// 
/// This class treats all devices as byte oriented.
/// </summary>
    public class OMOutputDevice : OMDevice
    {

        // pointer to the outputstream object   
        protected internal OMStream PRO_oStream;

        // pointer to the message object            
        protected internal OMMessage PRO_oMsg;

        // buffer where messages are stored          
        protected internal OMByteBuffer PRO_oBuffer;

        // to signal the reader thread          
        protected internal OMRendezvous PRO_oTrigger;

        // true to defer close of output device
        protected internal bool PRO_bDeferClose;

        // true while the output thread writes copied bytes outside the lock
        private bool PRI_bWriting;

        // true to wrap all sends           
        protected internal bool PRO_bWrapOnSend;

    /// <summary>
    /// Constructor for OMOutputDevice.
    /// This constructor creates an output device suitable for subclassing.
    /// With this constructor, this class creates a thread with the given name
    /// (the name being suffixed with """:output""") and priority to read and write on the given stream.
    /// The internal write buffer is initially sized 8192 bytes by default.
    /// The argument OMRendezvous object is used to synchronize open/close device operations.
    /// 
    /// The default value of the wrap on send switch in the
    /// environment is inspected to see which value should be in
    /// effect.  The initial buffer size can be controlled by the value of
    /// MML_INIT_OUTBUF_SIZE.  The default is 8192 bytes.
    ///
    /// If the locking feature is not desired pass
    /// null for the argument parent lock
    /// and set the lock close argument to false.
    /// 
    /// This constructor is suitable for subclasses which wish to
    /// use a different thread priority
    /// instead of the default.
    /// </summary>    
    /// <param name="sName">the readable name of the output device </param>
    /// <param name="oStatus">the status object (must be provided)</param>
    /// <param name="oStream">the distribution channel</param>
    /// <param name="oController">the device controller (can be null)</param>
    /// <param name="oDeviceInfo">the device descriptor (cannot be null)</param>
    /// <param name="oLock">the parent lock arbiter (can be null)</param>
    /// <param name="iPriority">the thread priority</param>
    /// <param name="bLockClose">flag to indicate lock should be closed on device
    /// close</param>
        protected internal OMOutputDevice(string sName, OMStatus oStatus,
                                        OMStream oStream, OMNotifier oController,
                                        OMDeviceInfo oDeviceInfo, OMRendezvous oLock,
                                        ThreadPriority iPriority, bool bLockClose) :
                                                    base(sName, oStatus, oController,
                                                oDeviceInfo, oLock, bLockClose)
        {

            // Passes the default-free priority through to the shared initializer, so both
            // constructors leave the device in the same state except for thread priority.
            initOutputDevice(sName, oStatus, oStream, iPriority);
        }

        /// <summary>
        /// Constructor for OMOutputDevice with default priority.
        /// This constructor creates an output device suitable for subclassing.
        /// With this constructor, this class creates a thread with the given name.
        /// (the name being suffixed with """:output"""). By default the thread will
        /// have the default priority.
        /// The internal write buffer is initially sized 8192 bytes by default.
        /// The argument OMRendezvous object is used to synchronize open/close device operations.
        /// 
        /// The default value of the wrap on send switch in the
        /// environment is inspected to see which value should be in
        /// effect.  The initial buffer size can be controlled by the value of
        /// MML_INIT_OUTBUF_SIZE.  Its default is 8192 bytes.
        ///
        /// If the locking feature is not desired pass
        /// null for the argument parent lock
        /// and set the lock close argument to false
        /// </summary>
        /// <param name="sName"> the readable name of the output device </param> 
        /// <param name="oStatus"> the status object (must be provided) </param>
        /// <param name="oStream"> the distribution channel </param>
        /// <param name="oController"> the device controller (can be null) </param>
        /// <param name="oDeviceInfo"> the device descriptor (cannot be null) </param>
        /// <param name="oLock"> the parent lock arbiter (can be null) </param>
        ///  <param name="bLockClose"> flag to indicate if the lock should be closed
        ///  when the device is closed </param>
        protected internal OMOutputDevice(string sName, OMStatus oStatus,
                                        OMStream oStream, OMNotifier oController,
                                        OMDeviceInfo oDeviceInfo, OMRendezvous oLock,
                                        bool bLockClose)
            : base(sName, oStatus, oController, oDeviceInfo, oLock, bLockClose)
        {

            // create thread with the default priority
            initOutputDevice(sName, oStatus, oStream, OMTags.DEFAULT_PRIORITY);
        }

        /// <summary>
        /// Initializes the OutputDevice.
        /// An output device thread is always created to
        /// service an output request.
        /// Additionally the given name of this device instance
        /// is suffixed with ":output" and added as the name of the created
        /// output device thread in order to facilitate debugging and
        /// clarity in trace display and meters.
        /// </summary>
        /// <param name="sName"> </param>
        /// <param name="oStatus"> </param>
        /// <param name="oStream"> </param>
        /// <param name="iPriority"> </param>
        protected internal virtual void initOutputDevice(string sName, OMStatus oStatus,
                                        OMStream oStream, ThreadPriority iPriority)
        {

            // The environment is read once here; changing MML_WRAP_ON_SEND or MML_INIT_OUTBUF_SIZE
            // later has no effect on an existing device.
            string sHeader;
            string sSize;
            int iSize;

            // set initial buffer size
            // get initial size of internal buffers to be allocated
            if ((sSize = OMMisc.OMgetEnv("MML_INIT_OUTBUF_SIZE")) != null)
            {

                // Convert.ToInt32 throws FormatException or OverflowException on a non-numeric or
                // out-of-range value, so a malformed MML_INIT_OUTBUF_SIZE aborts construction
                // before the thread exists.
                iSize = Convert.ToInt32(sSize);
            }
            else
            {
                // Used only when the variable is absent; an empty string is not treated as absent
                // and goes to Convert.ToInt32 above.
                iSize = 8192;
            }

            // if wraponsend switch not found then use a default setting        
            if ((sHeader = OMMisc.OMgetEnv("MML_WRAP_ON_SEND")) == null)
            {
                // No wrapping is the default, so messages go into the buffer exactly as the caller
                // built them.
                PRO_bWrapOnSend = false;
            }
            else if (sHeader.CompareTo("yes") == 0)
            {
                PRO_bWrapOnSend = true;
            }
            else if (sHeader.CompareTo("no") == 0)
            {
                PRO_bWrapOnSend = false;
            }
            else
            {
                // Only the exact lowercase strings "yes" and "no" are accepted; "Yes" or "true"
                // fails construction rather than falling back to a default.
                throw OMErrors.OMcreate(24, this, "initOutputDevice");
            }

            // The stream must be set before the thread starts, because Run may write to
            // PRO_oStream as soon as it is triggered.
            setStream(oStream);
            // Reset before the thread starts so a fresh device never ends its run as if a close
            // had been deferred.
            PRO_bDeferClose = false;

            // create a trigger object to synchronize access
            // to the io process
            PRO_oTrigger = new OMRendezvous();

            // create buffer 
            PRO_oBuffer = new OMByteBuffer(iSize);

            // add the device name in the thread object, it usually helps
            // when debugging
            sName += ":output";

            // create thread
            PRO_oThread = new Thread(new ThreadStart(Run));
            // The name ends in ":output", so a device named "feed" shows a thread named
            // "feed:output" in traces and meters.
            PRO_oThread.Name = sName;
            OMMisc.OMaddToProcGroup(PRO_oThread);
            PRO_oThread.Priority = iPriority;
            // A background thread does not keep the process alive, so bytes still in PRO_oBuffer
            // at process exit can be lost unless the caller waits for the buffer to drain.
            PRO_oThread.IsBackground = true;

            // start thread
            PRO_oThread.Start();
        }

        /// <summary>
        /// Returns the output stream associated to this device.
        /// See setStream() to see how to determine the channel.
        /// </summary>
        /// <returns> OMStream </returns>
        public virtual OMStream OMgetStream()
        {

            return PRO_oStream;
        }

        /// <summary>
        /// Returns a snapshot of the metric values collected for the associated
        /// channel by its thread.  This snapshot contains the metrics accumulated
        /// since the last invocation of the resetMeters() since the
        /// channel was created.
        /// </summary>
        /// <returns> OMStreamMeters
        /// </returns>
        /// <seealso cref= OMStreamMeters </seealso>
        /// <seealso cref= OMgetLifeTimeMeters() </seealso>
        /// <seealso cref= resetMeters() </seealso>
        /// <seealso cref= OMmeasure() </seealso>
        public virtual OMStreamMeters OMgetStreamMeters()
        {

            return PRO_oStream.OMgetMeters();
        }

        /// <summary>
        /// Returns a snapshot of the meter values collected for the associated
        /// channel by its thread.  This snapshot contains all
        /// the meter values accumulated since the channel was opened regardless of
        /// the number of clear meters operations that have happened since
        /// the channel was opened.
        /// </summary>
        /// <returns> OMStreamMeters
        /// </returns>
        /// <seealso cref= OMStreamMeters </seealso>
        /// <seealso cref= OMmeasure() </seealso>
        public virtual OMStreamMeters OMgetLifeTimeMeters()
        {

            return PRO_oStream.OMgetLifeTimeMeters();
        }

        /// <summary>
        /// Resets the counters in the meters associated with the stream
        /// channel of this object.
        /// Note that lifetime counters are not affected by this method.
        /// </summary>
        /// <seealso cref= OMsend() </seealso>
        public virtual void OMresetStreamMeters()
        {
            PRO_oStream.OMresetMeters();
        }

        /// <summary>
        /// Returns the buffer containing all the unprocessed bytes.  
        /// sections of bytes are added to the buffer by the function send(). 
        /// The unprocessed bytes are examined by the thread and when bytes are
        /// removed and written to the channel the buffer is properly adjusted.
        /// The getter is often used to inspect how many bytes remain in
        /// the buffer and verify that the bytes have all been
        /// distributed before shutting down the application.
        /// 
        /// </summary>
        /// <seealso cref= OMsend() </seealso>
        /// <seealso cref= OMqueue() </seealso>
        public virtual OMByteBuffer OMgetBuffer()
        {

            return (PRO_oBuffer);
        }

        /// <summary>
        /// Returns true if the wrap on send mode switch is to true.  False otherwise.
        /// This method will not give a true answer if the wrap on
        /// send was changed by the API after initiation. As a
        /// general rule avoid calling this method to determine the value
        /// of the wrap on send mode switch value.
        /// </summary>
        /// <returns> boolean
        /// </returns>
        /// <seealso cref= OMsend() </seealso>
        /// <seealso cref= OMqueue() </seealso>
        public bool OMwrapOnSend()
        {

            return (PRO_bWrapOnSend);
        }

        /// <summary>
        /// Sends a message to the output device.
        /// The messages are sent over the channel as soon as
        /// the thread picks up the messages from the buffer where the
        /// messages were placed temporarily.
        /// Note that a thread must be
        /// associated to the output device object before this method
        /// can be called.
        /// An invocation of this method expects to get signalled when the
        /// bytes are sent, so the invocation of this method must not
        /// be done while the buffer that contains the messages is locked.
        /// </summary>
        /// <param name="oMsg"> the message object containing the bytes to be sent.
        /// </param>
        /// <exception cref="OMException.Exception"> OM_NO_OUTPUT_DEVICE_MSG
        /// 	The argument is null </exception>
        /// <exception cref="OMException.Exception"> OM_OUTPUT_DEVICE_DISABLED_MSG
        /// 	If the device is disabled  </exception>
        /// <seealso cref= OMmeasure() </seealso>
        /// <seealso cref= OMenable() </seealso>
        /// <seealso cref= OMdisable() </seealso>
        public virtual void OMsendMessage(OMMessage oMsg)
        {
            // Null is rejected before the enabled check, so a null message always reports code 11
            // even on a disabled device.
            if (oMsg == null)
            {
                throw OMErrors.OMcreate(11, this, "OMsendMessage");
            }

            // Unlike OMqueueMessage, sending refuses outright on a disabled device and nothing is
            // buffered.
            if (PRO_oStatus.OMisEnabled() == false)
            {
                throw OMErrors.OMcreate(12, this, "OMsendMessage");
            }

            // Appending and signalling happen under the same lock the IO thread uses to copy and
            // reset the buffer, so a message is never half-copied or lost between the copy and the
            // reset.
            lock (PRO_oTrigger)
            {
                if (PRO_bWrapOnSend)
                {
                    // With wrapping on, each message is framed by the stream when it is buffered;
                    // the thread then writes the buffer with OMputBufRaw so it is not framed a
                    // second time.
                    PRO_oBuffer.OMappend(PRO_oStream.wrapMessage(oMsg.OMgetBuffer()));
                }
                else
                {
                    PRO_oBuffer.OMappend(oMsg.OMgetBuffer());
                }
                // trigger the IO thread
                PRO_oTrigger.OMsignal(0, 1, true);
            }
        }

        /// <summary>
        /// The method copies the contents of the argument message to the
        /// output device buffer and returns.
        /// The thread actually does the IO work all asynchronously.
        /// The argument OMMessage object is expected to be non null.
        /// The argument message is placed at the end of the output buffer
        /// associated with the output device.
        /// This method call can be thought of as fire and forget.
        /// The IO thread is only triggered while the device is enabled.
        /// </summary>
        /// <param name="oMsg"> the message object containing the bytes to be queued.
        /// </param>
        /// <exception cref="OMException.Exception"> OM_NO_OUTPUT_DEVICE_MSG
        /// 	The argument is null  </exception>
        /// <seealso cref= OMmeasure() </seealso>
        /// <seealso cref= OMenable() </seealso>
        /// <seealso cref= OMdisable() </seealso>
        public virtual void OMqueueMessage(OMMessage oMsg)
        {
            // No enabled check here: a disabled device still accepts bytes, which wait in the
            // buffer until enable() signals the thread.
            if (oMsg == null)
            {
                throw OMErrors.OMcreate(11, this, "OMqueueMessage");
            }

            lock (PRO_oTrigger)
            {

                // Wrapping is applied when the message is buffered, exactly as in OMsendMessage,
                // so both paths leave the same bytes in the buffer.
                if (PRO_bWrapOnSend == true)
                {
                    PRO_oBuffer.OMappend(PRO_oStream.wrapMessage(oMsg.OMgetBuffer()));
                }
                else
                {
                    PRO_oBuffer.OMappend(oMsg.OMgetBuffer());
                }
                // trigger the IO thread
                if (PRO_oStatus.OMisEnabled())
                {
                    // While disabled the bytes are only buffered; enable() later sends the signal
                    // that flushes them.
                    PRO_oTrigger.OMsignal(0, 1, true);
                }
            }
        }

        /// <summary>
        /// Sets the default output channel
        /// for this object to the argument value.
        /// 
    /// This method modifies an attribute of this Device object.
        /// </summary>
        /// <param name="oStream"> the argument stream channel </param>
        /// <exception cref="OMException.Exception"> OM_NO_STREAM
    /// Argument oStream is null </exception>
        protected internal virtual void setStream(OMStream oStream)
        {

            if (oStream == null)
            {
                // A device with no stream is never built, because initOutputDevice calls this
                // before starting the thread.
                throw OMErrors.OMcreate(11, this, "setStream");
            }

            PRO_oStream = oStream;
        }





        /// <summary>
    /// This method is called once by the thread just after launching.
    /// The method associates the output buffer to the corresponding
    /// device descriptor and sets the status correctly.  
    /// After doOpen() barrier completes and the device is open.
        /// </summary>
        protected override void doOpen()
        {

            // The cast fails if the descriptor is not an OMIODeviceInfo; only null is tolerated.
            OMIODeviceInfo oDevInfo = (OMIODeviceInfo)OMgetDeviceInfo();  

            if (oDevInfo != null)
            {
                // Publishes the live buffer and status through the descriptor so other code can
                // inspect pending bytes while the device is open.
                oDevInfo.OMsetOutputBuffer(OMgetBuffer());
                oDevInfo.OMsetOutputStatus(OMgetStatus());
            }
        }

        /// <summary>
        /// This method is called when the device is closed.
        /// The device descriptor is cleared of
        /// the references. If bytes remain in the buffer the close of
        /// the stream is deferred to the output thread, otherwise the
        /// stream is closed immediately.
        /// </summary>
        protected override void doClose()
        {
            // The descriptor references are cleared first so nothing new reaches this buffer
            // through the descriptor while the close proceeds.
            OMIODeviceInfo oDevInfo = (OMIODeviceInfo)OMgetDeviceInfo();

            if (oDevInfo != null)
            {
                oDevInfo.OMsetOutputStatus(null);
                oDevInfo.OMsetOutputBuffer(null);
            }

            // allow writes to complete
            enable_internal();

            // The pending-byte check and the choice between closing now and deferring are made
            // under the trigger lock, so a concurrent append cannot slip in between them.
            lock(PRO_oTrigger)
            {
                if (PRO_oBuffer.OMgetCurLen() > 0 || PRI_bWriting)
                {
                    // Keeps the thread running for one more pass so it can flush the remaining
                    // bytes; the flag set below makes that pass close the stream.
                    PRO_bOkToRun = true;
                    PRO_bDeferClose = true;
                }
                else
                {
                    // An empty buffer lets the stream close at once, with no pass through the
                    // thread.
                    PRO_oStream.OMcloseStream();
                }
            }

            // Signalled outside the lock so the waiting thread can take the trigger lock at once
            // and do the final flush or exit.
            PRO_oTrigger.OMsignal(0, 1, true);
        }

        /// <summary>
        /// The method invokes the parent lock signal method.
        /// </summary>
        protected override void doSignal()
        {

            // The parent lock is optional; with no lock, signalling does nothing.
            if (PRO_oLock != null)
            {
                PRO_oLock.OMsignal(0, 1, true);
            }
        }

        /// <summary>
        /// The main body of the output device thread.
        /// </summary>
        public override void OMrun()
        {
            // Each call handles one wake-up: it copies whatever was buffered, writes it outside
            // the lock, and closes the stream once the run is over.
            OMByteBuffer oBuffer;            
            bool bTrack;

            oBuffer = null;

            // The thread waits here until OMsignal is called, so nothing is written until a send,
            // enable or close triggers it.
            PRO_oTrigger.OMsignalAndReset(1,false);
            try
            {
                // clone the buffer

                lock (PRO_oTrigger)
                {

                    if (PRO_oBuffer.OMgetCurLen() > 0)
                    {
                        if (PRO_oStream != null)
                        {
                            // The bytes are copied and the shared buffer is reset while still
                            // holding the lock, so senders can keep appending while the slow write
                            // runs unlocked.
                            oBuffer = new OMByteBuffer(PRO_oBuffer);
                            bTrack = true;
                            PRI_bWriting = true;

                            // reset bytes buffer
                            PRO_oBuffer.OMreset();
                        }
                        else
                        {
                            // nothing can be written
                            // without a stream
                            bTrack = false;
                        }
                    }
                    else
                    {
                        // An empty buffer means nothing to write; the finally block still runs and
                        // may close the stream.
                        bTrack = false;
                    }
                }


                if (bTrack)
                {
                    if (PRO_bWrapOnSend)
                    {
                        // Wrapped messages already carry their framing, so the raw put keeps the
                        // stream from framing them a second time.
                        PRO_oStream.OMputBufRaw(oBuffer);
                    }
                    else
                    {
                        PRO_oStream.OMputBuf(oBuffer);
                    }
                }
            }
            catch (OMException e)
            {
                // Errors are logged only while the device is meant to be running, so failures
                // during shutdown stay quiet; the exception is rethrown in both cases.
                if (PRO_bOkToRun)
                {
                    OMMisc.OMlog(this + "(" + OMgetDeviceName() + ") : " + e);
                }
                throw e;
            }
            finally
            {
                // a deferred close ends the run
                if (PRO_bDeferClose)
                {
                    // A deferred close ends the run after this pass, even if the write above
                    // threw.
                    PRO_bOkToRun = false;
                }

                lock (PRO_oTrigger)
                {
                    PRI_bWriting = false;

                    // The stream is closed only once running has stopped; errors from the close
                    // are logged and swallowed so the cleanup always finishes.
                    if (!PRO_bOkToRun)
                    {
                        if (PRO_oStream != null)
                        {
                            try
                            {
                                PRO_oStream.OMcloseStream();
                            }
                            catch (OMException e)
                            {
                                OMMisc.OMlog(this + " : " + e);
                            }
                            catch (SystemException e)
                            {
                                OMMisc.OMlog(this + " RuntimeException : " + e);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Enables the device and triggers the output thread.
        /// </summary>
        protected internal override void enable()
        {

            // The base enable comes first so the thread, once woken, sees the device enabled and
            // flushes anything queued while it was disabled.
            base.enable();
            PRO_oTrigger.OMsignal(0, 1, true);
        }

        /// <summary>
        /// Sets handler bit for this device.
        /// </summary>
        /// <param name="oDvInfo"></param>
        protected internal override void setHandler(OMDeviceInfo oDvInfo)
        {
            ((OMIODeviceInfo) oDvInfo).OMsetOutputHandler(Thread.CurrentThread.GetHashCode());
        }

        /// <summary>
        /// Checks to see if this device is set as the handler device.
        /// </summary>
        /// <param name="oDvInfo"></param>
        /// <returns></returns>
        protected internal override bool checkHandler(OMDeviceInfo oDvInfo)
        {
            // Only the output-handler flag is checked, so an input handler on the same descriptor
            // does not count.
            return ((OMIODeviceInfo) oDvInfo).OMisOutputHandler();
        }
    }

}
