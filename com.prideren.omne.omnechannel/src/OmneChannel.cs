using System;
using System.Collections;
using System.Text;
using System.Threading;

using com.prideren.omne.om;
using com.prideren.omne.callbacks;

namespace com.prideren.omne.omnechannel
{
	/*****************************************************************************
    * MODULE
    *   OmneChannel
    * NAME
    *   OmneChannel - Omne messaging channel controller class
    *****************************************************************************/
	public class OmneChannel : OMPrimal
	{
		/// <summary>
		/// Status codes returned by getStatus and mapped to text by statusDesc and ToString.
		/// </summary>
		public const int OPEN																= 1;
		public const int CLOSED																= 2;
		public const int IN_RECOVERY														= 3;
		
		/// <summary>
		/// Flow control modes; enableThrottling and disableThrottling switch between them.
		/// </summary>
		public const int THROTTLED_FLOW_CONTROL												= 1;
		public const int NO_FLOW_CONTROL													= 2;
		
		/// <summary>
		/// Default channel encoding: 1 is none, 2 is compressed (deflate).
		/// </summary>
		public const int OMN_ENCODING														= 1;
		
		/*
		 * water mark constants
		 */
		
		public const int WATER_MARK_UNSET													= -1;
		
		/*
		 * time offset constants
		 */
		public const int MAX_OFFSETS														= 9;
		/// <summary>
		/// Number of sorted samples that calcOffset averages and checks for spread.
		/// </summary>
		public const int OFFSET_CHECK_COUNT													= 3;
		/// <summary>
		/// Largest allowed ratio between the biggest and smallest values among the checked samples;
		/// 1.1 allows a 10% spread. The environment value MML_MAX_OFFSET_VAR overrides it at
		/// construction.
		/// </summary>
		public const double OFFSET_MAX_VAR													= (double)1.1;
		
		/*
		 * This is the version of this release.
		 */
		public const String OMNECHANNEL_VERSION												= "19.12.0.0";
		
		/*
		 * protected internal
		 */
		
		protected internal OMNEVerse															PRO_oVerse;				// omne verse
		
		protected internal IList																PRO_oPhysDvList;		// list of physical devices
		
		protected internal OMStdNmCB															PRO_oNmCB;				// main net msg callback
		protected internal OMStdOpenCloseCB														PRO_oFnshOpnCB;			// finish open callback
		protected internal OMStdOpenCloseCB														PRO_oStrtClsCB;			// start close callback
		protected internal OMConnectionListener													PRO_oConnectionListener;	// connection listener
		protected internal HeartbeatListener													PRO_oHeartBeatListener;	// heartbeat listener
		protected internal EndOfRecordCB														PRO_oEndOfRcdCB;		// end of li callback
		
		
		/// <summary>
		/// Default 2000 ms between recovery attempts once recovery has settled.
		/// </summary>
		protected internal long																PRO_lRecoverFreq		= 2000;	// recover frequency
		/// <summary>
		/// Default 100 ms for the first recovery attempts; setInitRecoverFreq pushes a new value
		/// into every device that already exists.
		/// </summary>
		protected internal long																PRO_lInitRecoverFreq	= 100; // initial frequency to try
		
		protected internal String															PRO_sRecoveryTimer;		// recover lifting timer
		
		protected internal String															PRO_sChannel;			// channel devices
		protected internal String															PRO_sQueue;				// queue device
		protected internal String															PRO_sCurTransport;		// current transport
		protected internal String															PRO_sCurPhysDv;			// physical device name
		protected internal String															PRO_sMetricsTimer;		// metrics tawk
		protected internal String															PRO_sHeartBeatTimer;	// heartbeat tawk
		protected internal String															PRO_sInputClone;		// in place tee input device
		protected internal String															PRO_sOutputClone;		// in place tee output device
		protected internal String															PRO_sHeartBeatRq;		// heartbeat responder key
		protected internal String															PRO_sProxyAddr;			// proxy service or device
		protected internal String															PRO_sCertFile;			// cert file name
		protected internal String															PRO_sCertName;			// cert subject name
		
		protected internal String															PRO_sEnvKey				= "system"; // environment prefix
		
		protected internal Object															PRO_oContext;			// application context data
		
		/// <summary>
		/// Index into PRO_oPhysDvList of the device used by open; removeDevice shifts it down when
		/// an earlier entry is removed.
		/// </summary>
		protected internal int 																PRO_iCurDv;				// current transport index
		/// <summary>
		/// Holds one of the EV_ constants while the connection listener runs, so openChannel and
		/// closeChannel can refuse calls made from inside that listener.
		/// </summary>
		protected internal int																PRO_iWhere;				// caller where flag
		
		protected internal bool																PRO_bInRecovery;		// in recovery
		protected internal bool																PRO_bBroadcast;			// T -> send broadcast
		protected internal bool																PRO_bQueued;			// T -> using queue
		protected internal bool																PRO_bCleaned;			// T -> channel has been cleaned
		protected internal bool																PRO_bSecure;			// T -> channel is secure
		protected internal bool																PRO_bHeartBeat;			// T -> heartbeat enabled
		protected internal bool																PRO_bHeartbeatSent;		// T -> heartbeat sent
		/// <summary>
		/// Set by closeChannel during recovery so the pending recovery attempt stops instead of
		/// retrying; open clears it.
		/// </summary>
		protected internal bool 															PRO_bExtinguish;		// T -> timer needs extinguish
		
		protected internal OMByteBuffer														PRO_oOpenBuffer;		// buffer with open msgs
		protected internal OMByteBuffer														PRO_oCloseBuffer;		// buffer with close msgs
		protected internal IList															PRO_oOpenMsgList;		// list of open msgs
		protected internal IList															PRO_oCloseMsgList;		// list of close msgs
		
		protected internal IDictionary														PRO_oTimerMap;			// user timer map
		protected internal IDictionary														PRO_oEventMap;			// user timer event map
		
		protected internal OmneChannelMeters												PRO_oMeters;			// data meters
		protected internal OmneChannelMeters												PRO_oLifeTimeMeters;	// lifetime data meters
		protected internal long 															PRO_lChOpenCount;		// channel open count
		protected internal long 															PRO_lChCloseCount;		// channel close count
		protected internal long 															PRO_lTpOpenCount;		// transport open count
		protected internal long 															PRO_lTpCloseCount;		// transport close count
		protected internal long 															PRO_lTpBreakCount;		// transport break count
		protected internal long 															PRO_lTimersAdded;		// timers added
		protected internal long 															PRO_lTimersRemoved;		// timers removed
		protected internal long 															PRO_lEventsPosted;		// events posted
		protected internal long 															PRO_lEventsCancelled;	// events cancelled
		protected internal long																PRO_lHeartBeatInterval;	// heatbeat interval in ms
		protected internal DateTime 														PRO_oLastMsgRcpt;		// last msg received
		protected internal DateTime 														PRO_oLastMsgSent;		// last msg sent
		protected internal DateTime 														PRO_oStartDate;			// start date
		
		protected internal String															PRO_sEnc;				// channel page enc
		
		protected internal UserEventObserver												PRO_oEventObserver;		// internal user event listener
		
		protected internal OMQueueMeters													PRO_oQueueMeters;		// current queue-level metrics
		protected internal bool																PRO_bMore;				// T -> more data to process for queue
		protected internal bool																PRO_bTraceMeters;		// T -> tracing meters
		
		/* additional synchronization used to lock the channel for broker admin
		 * requests
		 */
		protected internal int																PRO_iLock;				// T -> locked		
		protected internal Thread															PRO_oLockTh;			// channel lock thread
		protected internal Object															PRO_oLockObj;			// channel lock obj
		
		
		protected internal int																PRO_iRecoverAttempts;	// recovery attempts
		protected internal int																PRO_iRecoverTrace;		// recovery trace count
		protected internal int																PRO_iRecoverTraceBatch;	// recovery trace batch
		protected internal long																PRO_lTraceRqNum;		// trace request number
		
		protected internal bool 															PRO_bHiMarkBytes;		// hi mark bytes mode; T = bytes, F = msgs
		protected internal bool 															PRO_bHiMarkMsgs;		// hi mark bytes mode; T = bytes, F = msgs
		protected internal int																PRO_iEncoding;			// channel encoding
		
		protected internal bool																PRO_bRedirect;			// T -> diskQueue being used
		protected internal long 															PRO_lMemThreshold;		// memory threshold
		protected internal long 															PRO_lDiskThreshold;		// disk threshold
		protected internal long 															PRO_lRecNum;			// current record number
		protected internal long 															PRO_lDataQueueNum;		// counter for generating data queues
		
		protected internal OMMsgStore														PRO_oMsgStore;			// congestion message store
		protected internal Object															PRO_oMsgStoreLock;		// lock for congestion message store
		
		protected internal bool																PRO_bSuspended;			// T -> input suspended
		
		protected internal OmneChannelMeters												PRO_oOpenMeters;		// open messages metrics
		protected internal OmneChannelMeters												PRO_oCloseMeters;		// close messages metrics
		
		protected internal OffSetElem[]														PRO_oOffSets;			// time offsets obtained in last interval
		protected internal int																PRO_iTimeOffSets;		// running counter of time offset measurements
		protected internal int																PRO_iOffSetElems;		// number of time offset elements in array
		protected internal double															PRO_dTotalOffSet;		// running time offset
		protected internal double															PRO_dLastOffSet;		// last offset measured
		protected internal double 															PRO_dMarkedOffSet;		// marked offset
		protected internal double															PRO_dOffSetMaxVar;		// max variance of max offset rtt
		protected internal double															PRO_dOffSetRtt;			// rtt for the offset
		protected internal bool 															PRO_bOffSetMarked;		// T -> time offset marked
		
		/// <summary>
		/// High and low water marks start unset; the setters store any value without checking it.
		/// </summary>
		protected internal long																PRO_lHiMarkMsgs			= WATER_MARK_UNSET;		// high water mark I/O msgs
		protected internal long																PRO_lHiMarkBytes		= WATER_MARK_UNSET;		// high water mark I/O bytes
		protected internal long																PRO_lLoMarkMsgs			= WATER_MARK_UNSET;		// low water mark I/O msgs
		protected internal long																PRO_lLoMarkBytes		= WATER_MARK_UNSET;		// low water mark I/O bytes
		
		protected internal int 																PRO_iFlowControl		= NO_FLOW_CONTROL;		// flow control mode
		
		/*
		 * constants
		 */
		
		private readonly String DEF_CERT_NAME												= "cert-subject.example"; // subj name to use when cert is provided
		
		private readonly String	PACKAGE_PREFIX												= "com.prideren.omne";	// dot.ed name of package for this class
		
		private readonly String HEARTBEAT													= "are_you_there";
		private readonly String	METRICS_TIMER_CB											= "omnechannel_metrics_timer_callback";
		private readonly String	USER_TIMER_CB												= "omnechannel_user_timer_callback";
		private readonly String	HEARTBEAT_TIMER_CB											= "omnechannel_heartbeat_timer_callback";
		
		private readonly long	METRICS_TIMER_FREQ											= (long)60000; // one minute
		private readonly long	HEARTBEAT_INTERVAL											= (long)10000; // q 10 seconds
		
		/// <summary>
		/// Period given to every client device added by addDevice.
		/// </summary>
		private readonly long	BLINK														= (long)1; // timer executes at questionable frequency
		
		/// <summary>
		/// The heartbeat timer fires this many times per interval, so an interval of 10000 ms gives
		/// a 5000 ms timer.
		/// </summary>
		protected internal const int	HEARTBEAT_INTERVAL_SEGMENTS							= 2;
		
		private readonly int	EV_OPEN														= 1;
		private readonly int	EV_CLOSE													= 2;
		
		/// <summary>
		/// Values for PRO_iWhere; notifyCaller sets them while the listener runs and resets to
		/// EV_ELSEWHERE afterwards.
		/// </summary>
		protected internal const int	EV_ELSEWHERE										= 0;
		protected internal const int	EV_IN_RECOVERY										= 1;
		protected internal const int	EV_IN_START_CLOSE									= 2;
		protected internal const int	EV_IN_FINISH_OPEN									= 3;
		
		/*************************************************************************
		* FUNCTION
		*   DeviceMeters (property)
		* DESCRIPTION
		*   Returns a copy of the current device metrics. The type of the
		*   returned object is determined by the underlying channel
		*************************************************************************/
		/// <summary>
		/// Returns a copy of the current device metrics. The type of the
		/// returned object is determined by the underlying channel.
		///	<para>
		///	A channel may host a number of physical devices (for instance TCP
		///	socket, logger, etc). The current physical device is one of these
		///	devices and is chosen when the channel is opened.  If no physical device
		///	is currently active, then an exception is thrown.  For example,
		///	this would be the case if the channel has not been opened yet.
		///	This function may be called when the IO device is either
		///	opened or recovering. If the device is recovering, then the
		///	metrics returned by this function reflect the state of this device before
		///	its last beak-down.
		///	</para>
		///
		///  <para><b>Throws</b> OMException - no current physical device</para>
		/// </summary>
		public virtual OMDeviceMeters DeviceMeters
		{
			get
			{
				// Fails while no transport is current, which includes the whole time the channel
				// is in recovery.
				lock (this)
				{
					if (PRO_sCurTransport == null)
					{
						throw OMErrors.OMcreate(11, this, "getDeviceMeters");
					}
					
					return PRO_oVerse.OMgetDeviceInState(PRO_sCurTransport, 8, 2, false).OMgetDeviceMeters();
				}
			}
			
		}
		/*************************************************************************
		* FUNCTION
		*   StreamMeters (property)
		* DESCRIPTION
		*   Returns a copy of the current stream metrics. The type of the
		*   returned object is determined by the underlying channel.
		*************************************************************************/
		/// <summary>
		/// Returns a copy of the current stream metrics. The type of the returned
		/// object is determined by the underlying channel.
		/// <para>
		/// A channel may host a number of physical devices (for instance TCP
		/// socket, logger, etc). The current physical device is one of these
		/// devices and is chosen when the channel is opened.  If no physical device
		/// is currently active, then an exception is thrown.  For example,
		/// this would be the case if the channel has not been opened yet.
		/// This function may be called when the IO device is either
		/// opened or recovering. If the device is recovering, then the
		/// metrics returned by this function reflect the state of this device before
		/// its last beak-down.
		/// </para>
		///<para><b>Throws</b> OMException - no current physical device</para>
		/// </summary>
		public virtual OMStreamMeters StreamMeters
		{
			get {
				lock (this) {
					if (PRO_sCurTransport == null) {
						throw OMErrors.OMcreate(11, this, "getStreamMeters");
					}
					return ((OMIODeviceInfo)PRO_oVerse.OMgetDeviceInState(PRO_sCurTransport, 8, 2, false)).OMgetStreamMeters();
				}
			}
		}
		
		/*************************************************************************
		* FUNCTION
		*   getPendingOutput
		* DESCRIPTION
		*   Returns the number of bytes pending transmission on the current
		*   physical device (since there could exists more than one transport
		*   within a channel). If no physical device is currently active, then
		*   an exception is thrown.  For example, this would be the case if the
		*   channel has not been opened yet.
		*
		*   Throws OMException - no current physical device
		*
		* ARGUMENTS
		*   void
		* RETURN VALUE
		*	int	: the number of bytes in pending transmission
		********************************************************************************/
		public virtual int getPendingOutput() {
			// Counts bytes still in the output buffer of the current transport only; other devices
			// in the list are not included.
			lock (this) {
				if (PRO_sCurTransport == null) {
					throw OMErrors.OMcreate(11, this, "getPendingOutput");
				}
				return ((OMIODeviceInfo)PRO_oVerse.OMgetDeviceInState(PRO_sCurTransport, 8, 2, false)).OMgetIODevice().OMgetOutputBuffer().OMgetCurLen();
			}
		}
		
		/*************************************************************************
		* FUNCTION
		*   getPendingInput
		* DESCRIPTION
		*   Returns the number of bytes pending in the input buffer for the current
		*   physical device (since there could exists more than one transport
		*   within a channel). If no physical device is currently active, then
		*   an exception is thrown.  For example, this would be the case if the
		*   channel has not been opened yet.
		*
		*   Throws OMException - no current physical device
		*
		* ARGUMENTS
		*   void
		* RETURN VALUE
		*	int	: the number of bytes in input buffer
		********************************************************************************/
		public virtual int getPendingInput() {
			lock (this) {
				if (PRO_sCurTransport == null) {
					throw OMErrors.OMcreate(11, this, "getPendingInput");
				}
				return ((OMIODeviceInfo)PRO_oVerse.OMgetDeviceInState(PRO_sCurTransport, 8, 2, false)).OMgetIODevice().OMgetInputBuffer().OMgetCurLen();
			}
		}
		
		/*************************************************************************
		* FUNCTION
		*   suspendInput
		* DESCRIPTION
		*   Temporarily turns off input processing for the current physical device
		*   of this channel by disabling its input device and thus forfeiting all
		*   control events until resumeInput() is called. Other channel transports
		*   are NOT affected by this operation.
		*
		*	Throws:	OMException - input already suspended
		*			OMException - no transport open
		*
		*	See Also: disableInput, resumeInput
		* ARGUMENTS
		*   void
		* RETURN VALUE
		*   void
		*************************************************************************/
		public virtual void suspendInput() {
			lock (this) {
				// Suspend and resume must alternate: a second suspend, or a resume without a
				// suspend, raises code 8.
				if (PRO_bSuspended) {
					throw OMErrors.OMcreate(8, this, "suspendInput");
				}
				if (PRO_sCurTransport == null) {
					throw OMErrors.OMcreate(11, this, "suspendInput");
				}
				// The flag is set only after disableInput returns, so a failed disable leaves the
				// channel not suspended.
				disableInput();
				PRO_bSuspended = true;
			}
		}
		
		/*************************************************************************
		* FUNCTION
		*   resumeInput
		* DESCRIPTION
		*   Resumes input processing for suspended channel
		*
		*	See Also: enableInput, suspendInput
		* ARGUMENTS
		*   void
		* RETURN VALUE
		*   void
		*	Throws:	OMException - input not suspended
		*			OMException - no transport open
		*************************************************************************/
		public virtual void resumeInput() {
			lock (this) {
				if (!PRO_bSuspended) {
					throw OMErrors.OMcreate(8, this, "resumeInput");
				}
				if (PRO_sCurTransport == null) {
					throw OMErrors.OMcreate(11, this, "resumeInput");
				}
				enableInput();
				PRO_bSuspended = false;
			}
		}
		
		/*************************************************************************
		* FUNCTION
		*   enableThrottling
		* DESCRIPTION
		*   Enables flow control for this channel. If the channel is queued
		*   then this function simply sets the memory threshold to the stated
		*   amount.
		*
		*	MODIFIER : OMException - channel not queued
		*			   OMException - bad limit
		*
		*	See Also: disableThrottling, getStatus
		*
		* ARGUMENTS
		*	long		: high threshold for messages on the queue
		*
		* RETURN VALUE
		*   void
		*************************************************************************/
		public virtual void enableThrottling(long lLim) {
			lock (this) {
				// Throttling is only accepted on a queued channel, and the limit must be positive.
				if (!PRO_bQueued) {
					throw OMErrors.OMcreate(11, this, "enableThrottling");
				}
				if (lLim <= 0) {
					throw OMErrors.OMcreate(6, this, "enableThrottling");
				}
				PRO_iFlowControl = THROTTLED_FLOW_CONTROL;
				PRO_lMemThreshold = lLim;
			}
		}
		/*************************************************************************
		* FUNCTION
		*   disableThrottling
		* DESCRIPTION
		*   Disables flow control for this channel. If the channel is queued then this
		*	function simply sets the memory threshold to zero.
		*
		*	MODIFIER : OMException - throttling already disabled
		*
		*	See Also: enableThrottling, getStatus, OMException
		*
		* ARGUMENTS
		*   void
		* RETURN VALUE
		*   void
		*************************************************************************/
		public virtual void disableThrottling()
		{
			lock (this)
			{
				if (PRO_iFlowControl == NO_FLOW_CONTROL)
				{
					throw OMErrors.OMcreate(8, this, "disableThrottling");
				}
				PRO_iFlowControl = NO_FLOW_CONTROL;
				// A threshold of zero marks the channel as unthrottled.
				PRO_lMemThreshold = 0;
			}
		}
		/*************************************************************************
		* FUNCTION
		*   getStatus
		* DESCRIPTION
		*   Returns the status of the channel. This function returns one of the
		*	status flags OPEN, CLOSED, or IN_RECOVERY to indicate the state of the
		*	channel.
		*
		* ARGUMENTS
		*   void
		* RETURN VALUE
		*	int: one of OPEN, CLOSED, IN_RECOVERY
		*************************************************************************/
		public virtual int getStatus() {
			lock (this) {
				// A current transport takes precedence over the recovery flag; CLOSED is returned
				// only when neither is set.
				if (PRO_sCurTransport != null) {
					return OPEN;
				}
				else if (PRO_bInRecovery) {
					return IN_RECOVERY;
				}
				return CLOSED;
			}
		}
		
		public virtual String getCurTransport() {
			lock (this) {
				return PRO_sCurTransport;
			}
		}
		
		public virtual IList getDeviceList() {
			lock (this) {
				// A copy is returned so callers cannot change the device list without the lock.
				return new ArrayList(PRO_oPhysDvList);
			}
		}
		
		public virtual void setEndOfRecordCB( EndOfRecordCB oCb) {
			PRO_oEndOfRcdCB = oCb;
		}
		
		/*************************************************************************
		* FUNCTION
		*   setConnectionListener
		* DESCRIPTION
		*   Sets the connection listener that will be notified every time the
		*   channel opens (both first time and after recovery), and in-recovery or
		*   close signal is raised.  Pass in null to unset the connection listener
		*	currently set.
		* ARGUMENTS
		*	OMConnectionListener : listener to apply
		* RETURN VALUE
		*   void
		*************************************************************************/
		public virtual void setConnectionListener(OMConnectionListener oListener) {
			PRO_oConnectionListener = oListener;
		}
		
		/*************************************************************************
		* FUNCTION
		*   setHeartbeatListener
		* DESCRIPTION
		*   Sets the heartbeat listener.  The heartbeat listener is notified when
		*	the a heartbeat request or response message is received from the
		*	channel.
		*
		*	The argument to this function may be null, which unsets the
		*	heartbeat listener.
		*
		* ARGUMENTS
		*  HeartbeatListener
		* RETURN VALUE
		*   void
		*************************************************************************/
		public virtual void setHeartbeatListener(HeartbeatListener oListener) {
			PRO_oHeartBeatListener = oListener;
		}
		
		/*************************************************************************
		* FUNCTION
		*   setHeartbeatRq
		* DESCRIPTION
		*   Sets the key that identifies a heartbeat request message from the
		*	channel. The default is are_you_there.
		*
		*	MODIFIER : OMException - bad key
		*
		* ARGUMENTS
		*  String
		* RETURN VALUE
		*   void
		*************************************************************************/
		public void setHeartbeatRq(String sRq) {
			// An empty key is rejected as well as null, because procHeartBeat matches incoming
			// keys against this value.
			if (sRq == null || sRq.Length == 0) {
				throw OMErrors.OMcreate(11, this, "setHeartbeatRq");
			}
			PRO_sHeartBeatRq = sRq;
		}
		/*************************************************************************
		* FUNCTION
		*   setRecoverFreq
		* DESCRIPTION
		*   Sets the recover attempt frequency for this channel. Once a channel
		*   has finished opening and starts recovering, it will be opened
		*   again at the frequency set by this function.
		*
		*   MODIFIER: OMException frequency not greater than 0
		* ARGUMENTS
		*	long		: frequency in milliseconds
		* RETURN VALUE
		*   void
		*************************************************************************/
		public virtual void setRecoverFreq(long lFreq) {
			// Only the stored value changes here; unlike setInitRecoverFreq, devices that already
			// exist are not updated.
			if (lFreq <= 0) {
				throw OMErrors.OMcreate(6, this, "setRecoverFreq");
			}
			PRO_lRecoverFreq = lFreq;
		}
		
		/*************************************************************************
		* FUNCTION
		*   setInitRecoverFreq
		* DESCRIPTION
		*   Sets the initial recover attempt frequency for this channel. Once a
		*   channel has finished opening and starts recovering, the initial attepts to
		*   reopen the channels will be performed at the frequency set by this function.
		*
		*   MODIFIER: OMException frequency not greater than 0
		*
		*	SEE: setRecoverFreq
		* ARGUMENTS
		*	long		: frequency in milliseconds
		* RETURN VALUE
		*   void
		*************************************************************************/
		public virtual void setInitRecoverFreq(long lFreq) {
			lock (this) {
				if (lFreq <= 0) {
					throw OMErrors.OMcreate(6, this, "setInitRecoverFreq");
				}
				
				OMDeviceInfo oInfo;
				String sTp;
				
				// Only devices the verse can find in the requested state are updated; the others
				// are skipped without error.
				for (int i=0; i<PRO_oPhysDvList.Count; i++) {
					sTp = getTransport(i);
					oInfo = PRO_oVerse.OMgetDeviceInState(sTp, 8, 6, false);
					if (oInfo != null) {
						((OMIODeviceInfo)oInfo).OMsetRecoverFrequency(lFreq);
					}
				}
				// Stored only after every existing device has been updated.
				PRO_lInitRecoverFreq = lFreq;
			}
		}
		/**
		 * Creates a channel object for the requested device(s). The type of 
		 * channel is determined by the first device provided in the list
		 *
		 * @param sChannel the name for the underlying channel device
		 * @param sDevice the initial physical device to use on open
		 * @param oNmCB the 'main' stream callback for stream input
		 * @param sNmCB the name of the 'main' stream callback for stream input
		 * @param oFnshOpnCB the callback invoked by the channel after recovery
		 * @param sFnshOpnCB the name of the callback to be invoked by the channel
		 * 		  after recovery
		 * @param oStrtClsCB the callback called by the channel before attempting
		 * 		  to close channel device
		 * @param sStrtClsCB the name of the callback to be invoked by the channel
		 * 		  before attempting to close channel device
		 * @param bQueued is channel queued
		 * @param bSecure is channel secure
		 * @param sCertFile the name of the certificate file
		 * @param sProxyAddr the address of the proxy for the transport (if any)
		 * @param iFlowControl THROTTLED or NONE
		 * @param iEncoding NONE or COMPRESSED
		 * @param lThreshold memory threshold for throttled flow control
		 * @param oVerse the omne verse object into which this channel is inserted
		 * @param oContext context that would be associated with this channel
		 */
		protected internal OmneChannel(String sChannel, String sDevice, String sProxyAddr,
									   OMStdNmCB oNmCB, String sNmCB,
									   OMStdOpenCloseCB oFnshOpnCB, String sFnshOpnCB,
									   OMStdOpenCloseCB oStrtClsCB, String sStrtClsCB,
									   bool bQueued, bool bSecure, String sCertFile, String sCertName, String sEnvKey,
									   int iFlowControl, int iEncoding, long lThreshold,
									   OMNEVerse oVerse, Object oContext) {
			try {
				// Any failure during initialisation runs uninit, which undoes whatever was
				// registered and then rethrows the original exception.
				initOmneChannel(sChannel, sDevice, sProxyAddr, oNmCB, sNmCB, oFnshOpnCB, sFnshOpnCB, oStrtClsCB, sStrtClsCB, bQueued, bSecure, sCertFile, sCertName, sEnvKey, iFlowControl, iEncoding, lThreshold, oVerse, oContext);
			}
			catch (Exception e) {
				uninit(e);
			}
		}
		
		public virtual void openChannel() {
			// Refuses to open from inside a connection listener callback. PRO_iWhere is set only
			// while notifyCaller runs, so reopening from there would nest inside the event that
			// triggered it.
			if(PRO_iWhere == 2) {
				throw OMErrors.OMcreate(9, this, "openChannel");
			}
			else if (PRO_iWhere == 3) {
				throw OMErrors.OMcreate(10, this, "openChannel");
			}
			else if (PRO_iWhere == 1) {
				throw OMErrors.OMcreate(10, this, "openChannel");
			}
			
			// The channel lock is taken before the monitor and released in finally, matching
			// closeChannel and clean.
			getLock(true);
			
			try {
				lock (this) {
					if (PRO_sCurTransport != null) {
						throw OMErrors.OMcreate(8, this, "openChannel");
					}
					else if (PRO_bInRecovery) {
						throw OMErrors.OMcreate(10, this, "openChannel");
					}
					
					// For a queued channel the queue is opened and enabled before the transport,
					// so input from the transport has a queue to land in.
					if (PRO_bQueued) {
						PRO_oVerse.OMopenQueue(PRO_sQueue);
						PRO_oVerse.OMenableQueue(PRO_sQueue);
						PRO_oQueueMeters = getQueueMeters();
					}
					else {
						// A non-queued channel gets empty meters so moreToProcess can read them
						// without a null check.
						PRO_oQueueMeters = new OMQueueMeters();
					}
					
					try {
						// Passing true means a failure to connect puts the channel into recovery
						// and returns without an exception; only hard errors reach the catch.
						open(true);
					}
					catch (OMException oOME) {
						// Undoes the queue setup so a failed open leaves the queue closed, as it
						// was before.
						if (PRO_bQueued) {
							PRO_oQueueMeters = new OMQueueMeters();
							PRO_oVerse.OMdisableQueue(PRO_sQueue);
							PRO_oVerse.OMcloseQueue(PRO_sQueue);
						}
						throw oOME;
					}
					
					// Both timestamps start at open time, so dump reports time since open until
					// real traffic arrives.
					PRO_oLastMsgRcpt	= System.DateTime.Now;
					PRO_oLastMsgSent	= System.DateTime.Now;
					PRO_lChOpenCount++;
				}
			}
			catch (OMException oOM1) {
				throw OMErrors.OMappend(oOM1, 1009, this, "openChannel");
			}
			finally {
				putLock();
			}
		}
		
		public virtual void closeChannel() {
			// From inside the start-close callback, closing again is refused; from inside the
			// finish-open callback it is refused with a different code.
			if(PRO_iWhere == 2) {
				throw OMErrors.OMcreate(10, this, "closeChannel");
			}
			else if (PRO_iWhere == 3) {
				throw OMErrors.OMcreate(9, this, "closeChannel");
			}			
			
			getLock(true);
			
			try {
				lock (this) {
					// During recovery no transport is current, so closing means stopping the
					// recovery timer (and the queue) rather than closing a client.
					if (PRO_bInRecovery) {
						// Set before the timer is removed so a recovery attempt already under way
						// sees it and stops.
						PRO_bExtinguish = true;
						extinguishRcvryTimer(PRO_sRecoveryTimer);
						if (PRO_bQueued) {
							disableAndStopQueue();
						}
					}
					else if (PRO_sCurTransport == null) {
						throw OMErrors.OMcreate(8, this, "closeChannel");
					}
					else {
						disableAndStopClient();
					}
				}
			}
			catch (OMException oOM1) {
				throw OMErrors.OMappend(oOM1, 1009, this, "closeChannel");
			}
			finally {
				putLock();
			}
		}
		public virtual void sendMsg(OMNM oNm) {
			lock (this) {
				if ((oNm == null) || (PRO_sCurTransport == null)) {
					throw OMErrors.OMcreate(11, this, "sendMsg");
				}
				
				// Each message inside the OMNM is written and counted on its own; one call can
				// send several messages.
				for (bool loop=oNm.OMfirst(); loop; loop=oNm.OMnext()) {
					OMMessage oMsg = oNm.OMwriteMsg();
					long lLen = oMsg.OMgetMsgLen();
					
					PRO_oVerse.OMqueueMessage(PRO_sCurTransport, oMsg);
					
					if (PRO_bBroadcast) {
						PRO_oVerse.OMsendBroadcastMessage(oMsg);
					}
					
					// A failed send to the output clone is ignored so it can never stop the main
					// send.
					if (PRO_sOutputClone != null) {
						try {
							PRO_oVerse.OMsendMessage(PRO_sOutputClone, oMsg);
						}
						catch (OMException) {}
					}
					
					if (lLen > PRO_oMeters.getLargestMsgSent()) {
						PRO_oMeters.setLargestMsgSent(lLen);
					}
					if (lLen > PRO_oLifeTimeMeters.getLargestMsgSent()) {
						PRO_oLifeTimeMeters.setLargestMsgSent(lLen);
					}
					
					// Messages are sorted by their fields: field 32767 marks a response; field 0
					// with a value is an explicit request, and with no value an implicit request;
					// anything else counts as "else", and as "empty" if it has no fields. measure
					// uses the same rules.
					if (oNm.OMgetFieldCount(32767) > 0) { // a response
						PRO_oMeters.incRpsSent();
						PRO_oLifeTimeMeters.incRpsSent();
					}
					else if (oNm.OMgetFieldCount(0) > 0) // a possible request
					{
						if (oNm.OMgetDataItem(0, 0) != null) // explicit request
						{
							PRO_oMeters.incRqsSent();
							PRO_oLifeTimeMeters.incRqsSent();
						}
						else	// implicit request
						{
							PRO_oMeters.incImplicitRqsSent();
							PRO_oLifeTimeMeters.incImplicitRqsSent();
						}
					}
					else {	// something else
						PRO_oMeters.incElseSent();
						PRO_oLifeTimeMeters.incElseSent();
						if (oNm.OMgetNumberOfFields() == 0) {
							PRO_oMeters.incEmptySent();
							PRO_oLifeTimeMeters.incEmptySent();
						}
					}
					
					PRO_oMeters.incMsgsSent();
					PRO_oMeters.OMincBytesSent(lLen);
					PRO_oMeters.OMincLogicalWrites();
					
					PRO_oLifeTimeMeters.incMsgsSent();
					PRO_oLifeTimeMeters.OMincBytesSent(lLen);
					PRO_oLifeTimeMeters.OMincLogicalWrites();
					
					if (lLen > PRO_oMeters.OMgetLargestLogicalSent()) {
						PRO_oMeters.OMsetLargestLogicalSent(lLen);
					}
					if (lLen > PRO_oLifeTimeMeters.OMgetLargestLogicalSent()) {
						PRO_oLifeTimeMeters.OMsetLargestLogicalSent(lLen);
					}
				}
				// Updated once per call, after the whole batch, not once per message.
				PRO_oLastMsgSent = System.DateTime.Now;
			}
		}
		
		public virtual void sendRawMsg(OMMessage oMsg) {
			lock (this) {
				if ((oMsg == null) || (PRO_sCurTransport == null)) {
					throw OMErrors.OMcreate(11, this, "sendRawMsg");
				}
				
				PRO_oVerse.OMqueueMessage(PRO_sCurTransport, oMsg);
				
				if (PRO_bBroadcast) {
					PRO_oVerse.OMsendBroadcastMessage(oMsg);
				}
				
				if (PRO_sOutputClone != null) {
					try {
						PRO_oVerse.OMsendMessage(PRO_sOutputClone, oMsg);
					}
					catch (OMException) {}
				}
				
				// Raw sends update only byte, write and largest-message meters; message-type
				// counts are not touched.
				long lLen = oMsg.OMgetMsgLen();
				
				PRO_oMeters.OMincLogicalWrites();
				PRO_oMeters.OMincBytesSent(lLen);
				
				PRO_oLifeTimeMeters.OMincLogicalWrites();
				PRO_oLifeTimeMeters.OMincBytesSent(lLen);
				if (lLen > PRO_oMeters.OMgetLargestLogicalSent()) {
					PRO_oMeters.OMsetLargestLogicalSent(lLen);
				}
				if (lLen > PRO_oLifeTimeMeters.OMgetLargestLogicalSent()) {
					PRO_oLifeTimeMeters.OMsetLargestLogicalSent(lLen);
				}
				PRO_oLastMsgSent = System.DateTime.Now;
			}
		}
		
		public void sendSelf(OMMessage oMsg) {
			lock (this) {
				// Only a queued channel can feed itself: the message is put on its own queue as if
				// it had arrived on the transport.
				if (!PRO_bQueued) {
					throw OMErrors.OMcreate(6, this, "sendSelf");
				}
				else if (oMsg == null) {
					throw OMErrors.OMcreate(11, this, "sendSelf");
				}
				PRO_oVerse.OMaddToQueue(PRO_sQueue, oMsg);
			}
		}
		
		
		public void switchTransport(String sDevice) {
			lock (this) {
				/*
				 * retrieve current transport info
				 */
				
				String sCurTransport	= getTransport(PRO_iCurDv);
				String sCurPhysDv		= getPhysicalDevice(PRO_iCurDv);
				
				/*
				 * check if this request is a dup
				 */
				
				for (int i=0; i<PRO_oPhysDvList.Count; i++) {
					// Fails when the target device is already in the list, including when it is
					// the current one.
					if (((String)PRO_oPhysDvList[i]).CompareTo(sDevice) == 0) {
						throw OMErrors.OMcreate(8, this, "switchTransport");
					}
				}
				
				/*
				 * close this channel
				 */
				
				if (PRO_sCurTransport != null) {
					// closeChannel is safe to call here: the monitor on this object is re-entrant,
					// and so is getLock for this thread.
					closeChannel();
				}
				
				/*
				 * erase previous transport info and add new one
				 */
				
				removeDevice(sCurPhysDv);
				// The new device is appended at the end of the list, and closing has reset the
				// current index to 0.
				addDevice(sDevice);
				PRO_iCurDv = PRO_oPhysDvList.Count - 1;
				
				/*
				 * open the channel up again
				 */
				
				openChannel();
			}
		}
		
		public virtual void addDevice(String sDevice) {
			lock (this) {
				if (sDevice == null) {
					throw OMErrors.OMcreate(11, this, "addDevice");
				}
				
				/*
				 * check if this request is a dup
				 */
				String sTransport;
				String sCallback;
				int iTpIndex;
				for (int i=0; i<PRO_oPhysDvList.Count; i++) {
					// Device names must be unique in the list, because the transport name is built
					// from the device name.
					if (((String)PRO_oPhysDvList[i]).CompareTo(sDevice) == 0) {
						throw OMErrors.OMcreate(8, this, "addDevice");
					}
				}
				
				/*
				 * add device to list
				 */
				
				PRO_oPhysDvList.Add(sDevice);
				// The transport name comes from this index, so the device must be in the list
				// before getTransport is called.
				iTpIndex = PRO_oPhysDvList.Count - 1;
				
				/*
				 * check queue settings
				 */
				
				if (PRO_bQueued) {
					// On a queued channel, transport input goes through the queue callback;
					// otherwise it goes straight to the stream callback.
					sCallback = "omnechannel_queue_callback";
				}
				else {
					sCallback = "omnechannel_stream_callback";
				}
				/*
				 * add client
				 */
				
				try {
					sTransport = getTransport(iTpIndex);
					if (PRO_bSecure) {
						PRO_oVerse.OMaddSslClient(sTransport, sDevice, PRO_sProxyAddr, null, PRO_sCertFile, PRO_sCertName, "pages_encyclopaedia", "callbacks_encyclopaedia", sCallback, "omnechannel_finish_open_callback", "omnechannel_start_close_callback", null, "omnechannel_salvager_callback", PRO_sEnvKey, BLINK, this, PRO_iEncoding);
					}
					else {
						PRO_oVerse.OMaddClient(sTransport, sDevice, PRO_sProxyAddr, null, "pages_encyclopaedia", "callbacks_encyclopaedia", sCallback, "omnechannel_finish_open_callback", "omnechannel_start_close_callback", null, "omnechannel_salvager_callback", PRO_sEnvKey, BLINK, this, PRO_iEncoding);
					}
					
					// Ties the queue to its newest transport.
					if (PRO_bQueued) {
						PRO_oVerse.OMgetDeviceInState(PRO_sQueue, 8, 4,
							false).OMsetRelatedDevice(sTransport);
					}
				}
				catch (OMException oOM1) {
					/* failed - remove device from list */
					PRO_oPhysDvList.RemoveAt(iTpIndex);
					// Appending the error keeps the underlying cause while adding this method's
					// context.
					throw OMErrors.OMappend(oOM1, 1009, this, "addDevice");
				}
			}
		}
		/*************************************************************************
		* FUNCTION
		*   removeDevice
		* DESCRIPTION
		*   Removes a device from this physical device list of the channel.
		*
		*  Throws OMException - device is currently in use, must close channel first
		*		  OMException - device not found
		*
		* ARGUMENTS
		*	String : the device
		* RETURN VALUE
		*	void
		********************************************************************************/
		public virtual void removeDevice(String sDevice) {
			lock (this) {
				int iIndex;
				bool bFound = false;
				
				if (sDevice == null) {
					throw OMErrors.OMcreate(11, this, "removeDevice");
				}
				
				/*
				 * check current transport
				 */
				
				if ((PRO_sCurPhysDv != null) && (PRO_sCurPhysDv.CompareTo(sDevice) == 0)) {
					// The current device cannot be removed; the channel must be closed first.
					throw OMErrors.OMcreate(9, this, "removeDevice");
				}
				
				/*
				 * locate device
				 */
				
				for (iIndex=0; iIndex<PRO_oPhysDvList.Count; iIndex++) {
					if (((String)PRO_oPhysDvList[iIndex]).CompareTo(sDevice) == 0) {
						bFound = true;
						break;
					}
				}
				
				/*
				 * fail if not found
				 */
				
				if (!bFound) {
					throw OMErrors.OMcreate(7, this, "removeDevice");
				}
				
				/*
				 * delete it from verse & from list
				 */
				
				try {
					// The transport name must be built before the list entry is removed, because
					// getTransport reads by index.
					PRO_oVerse.OMremoveClient(getTransport(iIndex));
				}
				catch (OMException oOM1) {
					throw OMErrors.OMappend(oOM1, 1009, this, "open");
				}
				finally {
					// The entry is removed even if the verse failed to remove the client, so the
					// list and the verse can disagree after an error.
					PRO_oPhysDvList.RemoveAt(iIndex);
					// Removing an earlier entry shifts later ones down; the current index follows
					// so it still names the same device. For example, with index 2 and entry 0
					// removed, it becomes 1.
					if (PRO_iCurDv > iIndex) {
						PRO_iCurDv--;
					}
				}
			}
		}
		
		
		/*************************************************************************
		* FUNCTION
		*   addTimer
		* DESCRIPTION
		*   Creates a user timer associated with this channel. The timer is free
		*	running (cyclical) and initially stopped.  To start it, use startTimer.
		*
		* ARGUMENTS
		*	OMTimerCallback : may not be null
		*	long	: repeat frequency in ms, must be greater than 0
		*	Object	: object to associate with callback, may be null
		*
		* RETURN VALUE
		*	String	: the timer name for this timer
		********************************************************************************/
		
		public virtual String addTimer(OMTimerCallback oCallback, long lFreq, Object oContext)
		{
			String sTimer;
			lock (this)
			{
				if (oCallback == null)
				{
					throw OMErrors.OMcreate(11, this, "addTimer");
				}
				if (lFreq <= 0)
				{
					throw OMErrors.OMcreate(6, this, "addTimer");
				}
				
				// Names come from the lifetime add counter, so they are never reused, even after
				// removeTimer.
				sTimer = PRO_sChannel + ":timer_" + PRO_lTimersAdded.ToString();
				PRO_lTimersAdded++;
				// The timer is put in the map before it is registered so the user timer callback
				// can find it at once; it is taken out again if registration fails.
				PRO_oTimerMap[sTimer] = new TimerPair(oCallback, oContext);
				
				try
				{
					PRO_oVerse.OMaddTimer(sTimer, null, lFreq, "callbacks_encyclopaedia", USER_TIMER_CB, null, null, this);
					// The timer is opened but not enabled, so it stays stopped until startTimer.
					PRO_oVerse.OMopenTimer(sTimer);
				}
				catch (OMException oRT1)
				{
					PRO_oTimerMap.Remove(sTimer);
					throw OMErrors.OMappend(oRT1, 1009, this, "addTimer");
				}
				
				return sTimer;
			}
		}
		
		/*************************************************************************
		* FUNCTION
		*   startTimer
		* DESCRIPTION
		*   Starts a timer created with addTimer function.
		*
		*	MODIFIER : OMException - timer does not exist
		*			   OMException - timer is already started
		*
		*	SEE: stopTimer
		*
		* ARGUMENTS
		*	String : the timer name
		* RETURN VALUE
		*	void
		********************************************************************************/
		
		public virtual void startTimer(String sTimer)
		{
			lock (this)
			{
				if (sTimer == null)
				{
					throw OMErrors.OMcreate(11, this, "startTimer");
				}
				else if (!PRO_oTimerMap.Contains(sTimer))
				{
					throw OMErrors.OMcreate(7, this, "startTimer");
				}
				try
				{
					PRO_oVerse.OMenableTimer(sTimer);
				}
				catch (OMException oOM1)
				{
					// Code 8 from the verse is passed on as a plain code 8, so callers can tell
					// "already running" apart from other failures.
					if (oOM1.OMgetLastError() == 8)
					{
						throw OMErrors.OMcreate(8, this, "startTimer");
					}
					throw OMErrors.OMappend(oOM1, 1009, this, "startTimer");
				}
			}
		}
		
		/*************************************************************************
		* FUNCTION
		*   setTimerFreq
		* DESCRIPTION
		*   Resets the frequency of the given timer.
		*
		*	MODIFIER : OMException - frequency not greater than 0
		*			   OMException - timer does not exist
		*
		* ARGUMENTS
		*	String : the name of it to reset
		*	long : the new frequency
		* RETURN VALUE
		*	void
		********************************************************************************/
		
		public virtual void setTimerFreq(String sTimer, long lFreq)
		{
			lock (this)
			{
				if (sTimer == null)
				{
					throw OMErrors.OMcreate(11, this, "setTimerFreq");
				}
				else if (!PRO_oTimerMap.Contains(sTimer))
				{
					throw OMErrors.OMcreate(7, this, "setTimerFreq");
				}
				else if (lFreq <= 0)
				{
					throw OMErrors.OMcreate(6, this, "setTimerFreq");
				}
				
				try
				{
					PRO_oVerse.OMsetTimerFreq(sTimer, lFreq);
				}
				catch (OMException oOM1)
				{
					throw OMErrors.OMappend(oOM1, 1009, this, "setTimerFreq");
				}
			}
		}
		
		
		/*************************************************************************
		* FUNCTION
		*   stopTimer
		* DESCRIPTION
		*   Stops a timer currently in progress.  Calling this function on
		*	a timer that is not currently active will result in an exception.
		*
		*	MODIFIER : OMException - timer does not exist
		*			   OMException - timer not running
		*
		*	SEE: startTimer
		*
		* ARGUMENTS
		*	String : the timer name
		* RETURN VALUE
		*	void
		********************************************************************************/
		
		public virtual void stopTimer(String sTimer)
		{
			lock (this)
			{
				if (sTimer == null)
				{
					throw OMErrors.OMcreate(11, this, "stopTimer");
				}
				else if (!PRO_oTimerMap.Contains(sTimer))
				{
					throw OMErrors.OMcreate(7, this, "stopTimer");
				}
				
				try
				{
					PRO_oVerse.OMdisableTimer(sTimer);
				}
				catch (OMException oOM1)
				{
					// As in startTimer, code 8 means the timer was not running and is passed on as
					// is.
					if (oOM1.OMgetLastError() == 8)
					{
						throw OMErrors.OMcreate(8, this, "stopTimer");
					}
					throw OMErrors.OMappend(oOM1, 1009, this, "stopTimer");
				}
			}
		}
		
		/*************************************************************************
		* FUNCTION
		*   removeTimer
		* DESCRIPTION
		*   Removes a timer from this channel's timer list.
		*
		*	MODIFIER : OMException - timer does not exist
		*
		*	SEE: addTimer
		*
		* ARGUMENTS
		*	String : the timer name
		* RETURN VALUE
		*	void
		********************************************************************************/
		
		public virtual void removeTimer(String sTimer)
		{
			lock (this)
			{
				// A null name finds no entry and is reported as not found.
				if (!PRO_oTimerMap.Contains(sTimer))
				{
					throw OMErrors.OMcreate(7, this, "removeTimer");
				}
				
				// The verse timer is torn down before the map entry goes.
				extinguishTimer(sTimer);
				PRO_oTimerMap.Remove(sTimer);
				PRO_lTimersRemoved++;
			}
		}
		
		
		/*************************************************************************
		* FUNCTION
		*   postEvent
		* DESCRIPTION
		*   Posts an evnt that will be delivered asynchronously (the callback will be
		*	invoked asynchronously to this function) after the stated delay.
		*
		*	MODIFIER : OMException - callback not provided
		*
		*	SEE: cancelEvent
		*
		* ARGUMENTS
		*	OMTimerCallback : a callback invoked at the specified time
		*	long	  : event delivery delay in ms
		*	Object	  : context that will be associated
		* RETURN VALUE
		*	String
		********************************************************************************/

		public virtual String postEvent(OMTimerCallback oCallback, long lDelay, Object oContext)
		{
			return postEvent(oCallback, lDelay, false, oContext);
		}
		
		public virtual String postEvent(OMTimerCallback oCallback, long lDelay, bool bAsync, Object oContext)
		{
			UserEvent oEvent;
			String sEvent;
			lock (this)
			{
				if (oCallback == null)
				{
					throw OMErrors.OMcreate(11, this, "postEvent");
				}
				
				// A delay of zero is allowed, unlike timer frequencies, which must be positive.
				if (lDelay < 0)
				{
					throw OMErrors.OMcreate(6, this, "postEvent");
				}
				
				// Event names come from the posted counter, so they stay unique even after events
				// are cancelled.
				sEvent = PRO_sChannel + ":event_" + PRO_lEventsPosted.ToString();
				PRO_lEventsPosted++;
				
				// The event gets the map so it can remove itself after it fires; after that,
				// cancelEvent reports it as not found.
				oEvent = new UserEvent(sEvent, oCallback, oContext, PRO_oEventMap);
				oEvent.addObserver(PRO_oEventObserver);
				PRO_oEventMap[sEvent] = oEvent;
				
				try
				{
					PRO_oVerse.OMinsertEvent(oEvent, oContext, bAsync, lDelay);
				}
				catch (OMException oOM1)
				{
					PRO_oEventMap.Remove(sEvent);
					throw OMErrors.OMappend(oOM1, 1009, this, "postEvent");
				}
				
				return sEvent;
			}
		}
		
		/*************************************************************************
		* FUNCTION
		*   cancelEvent
		* DESCRIPTION
		*   Cancels an event that was scheduled with postEvent.  If the event does not exist,
		*	or the callback has been already invoked, then an exception is thrown.  Note that
		*	there is a slight window of opportunity where an event may have started being
		*	executed by the scheduler and thus this function will fail.
		*
		*	MODIFIER : OMException - the provided event is not scheduled
		*
		*	SEE: postEvent
		*
		* ARGUMENTS
		*	String : as returned by postEvent
		* RETURN VALUE
		*	void
		********************************************************************************/
		
		public virtual void cancelEvent(String sEvent)
		{
			UserEvent oEvent;
			lock (this)
			{
				if ((oEvent = (UserEvent)PRO_oEventMap[sEvent]) == null)
				{
					throw OMErrors.OMcreate(7, this, "cancelEvent");
				}
				
				// Asks the verse to delete the event before the map entry goes, which narrows the
				// window where a firing event and a cancel overlap.
				PRO_oVerse.OMdeleteEvent(oEvent);
				PRO_oEventMap.Remove(sEvent);
				PRO_lEventsCancelled++;
			}
		}
		
		/*************************************************************************
		* FUNCTION
		*   dropQueue
		* DESCRIPTION
		*   Drops all messages on the anterior queue without invoking callbacks.
		*
		*	MODIFIER : OMException - this channel not queued
		*
		*	See Also: OMException
		*
		* ARGUMENTS
		*   void
		* RETURN VALUE
		*   void
		*************************************************************************/
		
		public virtual void dropQueue()
		{
			lock (this)
			{
				if (!PRO_bQueued)
				{
					throw OMErrors.OMcreate(11, this, "dropQueue");
				}
				PRO_oVerse.OMdropQueue(PRO_sQueue);
			}
		}
		
		/*************************************************************************
		* FUNCTION
		*   enableBroadcast
		* DESCRIPTION
		*   Enables send broadcast for this channel so that outgoing messages
		*	are hybridized with the broadcast device.
		*
		*	MODIFIER : OMException - broadcast already enabled
		*
		*	See Also: disableBroadcast
		*
		* ARGUMENTS
		*   void
		* RETURN VALUE
		*   void
		*************************************************************************/
		public virtual void enableBroadcast()
		{
			// Enabling twice, or disabling while already disabled, raises code 8 rather than being
			// ignored.
			if (PRO_bBroadcast)
			{
				throw OMErrors.OMcreate(8, this, "enableBroadcast");
			}
			PRO_bBroadcast = true;
		}
		
		/*************************************************************************
		* FUNCTION
		*   disableBroadcast
		* DESCRIPTION
		*   Disables send broadcast for this channel.
		*
		*	MODIFIER : OMException - broadcast already disabled
		*
		*	See Also: enableBroadcast
		*
		* ARGUMENTS
		*   void
		* RETURN VALUE
		*   void
		*************************************************************************/
		public virtual void disableBroadcast()
		{
			if (!PRO_bBroadcast)
			{
				throw OMErrors.OMcreate(8, this, "disableBroadcast");
			}
			PRO_bBroadcast = false;
		}
		
		public virtual OmneChannelMeters getMeters()
		{
			return PRO_oMeters;
		}
		
		public virtual OmneChannelMeters getLifeTimeMeters()
		{
			return PRO_oLifeTimeMeters;
		}
		/*************************************************************************
		* FUNCTION
		*   resetMeters
		* DESCRIPTION
		*   Resets the channel's metrics.
		*
		* ARGUMENTS
		*   void
		* RETURN VALUE
		*   void
		*************************************************************************/
		public virtual void resetMeters()
		{
			// Only the per-interval meters are reset; lifetime meters keep counting.
			PRO_oMeters.reset();
		}
		
		public virtual void addOpenMsg(OMNM oNm)
		{
			lock (this)
			{
				if (oNm == null)
				{
					throw OMErrors.OMcreate(11, this, "addOpenMsg");
				}
				
				addInitMsg(oNm, EV_OPEN);
			}
		}
		
		public virtual void addCloseMsg(OMNM oNm)
		{
			lock (this)
			{
				if (oNm == null)
				{
					throw OMErrors.OMcreate(11, this, "addCloseMsg");
				}
				
				addInitMsg(oNm, EV_CLOSE);
			}
		}
		
		public virtual void addOpenMsgFile(String sFile)
		{
			lock (this)
			{
				if (sFile == null || sFile.Length == 0)
				{
					throw OMErrors.OMcreate(11, this, "addOpenMsgFile");
				}
				
				// Each record in the file can hold several messages; they are added one by one.
				// The nested lock in addOpenMsg is re-entrant.
				OMFileStream oFS = new OMFileStream(1, sFile, "input_file");
				try
				{
					OMMessage oMsg;
					while ((oMsg = oFS.OMgetMessage()) != null)
					{
						OMNM oNm = new OMNM(oMsg);
						for (bool loop=oNm.OMfirst(); loop; loop=oNm.OMnext())
						{
							addOpenMsg(oNm);
						}
					}
				}
				catch (OMException oOM1)
				{
					throw OMErrors.OMappend(oOM1, 1009, this, "addOpenMsgFile");
				}
				finally
				{
					// The stream is closed whether reading succeeds or fails.
					oFS.OMcloseStream();
				}
			}
		}

		public virtual void addCloseMsgFile(String sFile)
		{
			lock (this)
			{
				if (sFile == null || sFile.Length == 0)
				{
					throw OMErrors.OMcreate(11, this, "addCloseMsgFile");
				}
				
				OMFileStream oFS = new OMFileStream(1, sFile, "input_file");
				try
				{
					OMMessage oMsg;
					while ((oMsg = oFS.OMgetMessage()) != null)
					{
						OMNM oNm = new OMNM(oMsg);
						for (bool loop=oNm.OMfirst(); loop; loop=oNm.OMnext())
						{
							addCloseMsg(oNm);
						}
					}
				}
				catch (OMException oOM1)
				{
					throw OMErrors.OMappend(oOM1, 1009, this, "addCloseMsgFile");
				}
				finally
				{
					oFS.OMcloseStream();
				}
			}
		}
		
		public virtual IList getOpenMsgList()
		{
			lock (this)
			{
				return new ArrayList(PRO_oOpenMsgList);
			}
		}
		
		public virtual IList getCloseMsgList()
		{
			lock (this)
			{
				return new ArrayList(PRO_oCloseMsgList);
			}
		}
		/*************************************************************************
		* FUNCTION
		*   clearOpenMsgs / clearCloseMsgs
		* DESCRIPTION
		*   Clears the open/close connect list. It also resets its associated meters.
		* ARGUMENTS
		*	void
		* RETURN VALUE
		*	void
		********************************************************************************/
		public virtual void clearOpenMsgs() {
			lock (this) {
				// The list, the byte buffer and the meters are cleared together so they stay
				// consistent with each other.
				PRO_oOpenMsgList.Clear();
				PRO_oOpenBuffer.OMreset();
				PRO_oOpenMeters.reset();
			}
		}
		
		public virtual void clearCloseMsgs() {
			lock (this) {
				PRO_oCloseMsgList.Clear();
				PRO_oCloseBuffer.OMreset();
				PRO_oCloseMeters.reset();
			}
		}
		
		public virtual void setInputClone(String sClone)
		{
			lock (this)
			{
				if (sClone == null || sClone.Length == 0)
				{
					// Clones cannot be cleared by passing null or an empty name; unsetInputClone
					// and unsetOutputClone do that.
					throw OMErrors.OMcreate(6, this, "setInputClone");
				}
				
				PRO_sInputClone = sClone;
			}
		}
		
		public virtual void setOutputClone(String sClone)
		{
			lock (this)
			{
				if (sClone == null || sClone.Length == 0)
				{
					throw OMErrors.OMcreate(6, this, "setOutputClone");
				}
				
				PRO_sOutputClone = sClone;
			}
		}
		
		public virtual void unsetInputClone()
		{
			lock (this)
			{
				PRO_sInputClone = null;
			}
		}
		
		public virtual void unsetOutputClone()
		{
			lock (this)
			{
				PRO_sOutputClone = null;
			}
		}
		/*************************************************************************
		* FUNCTION
		*   enableHeartbeat
		* DESCRIPTION
		*   Turns on channel-level heartbeat with the default interval.
		*
		*	SEE: disableHeartbeat
		* ARGUMENTS
		*	void
		* RETURN VALUE
		*   void
		*************************************************************************/
		public virtual void enableHeartbeat()
		{
			enableHeartbeat(HEARTBEAT_INTERVAL);
		}
		
		/*************************************************************************
		* FUNCTION
		*   enableHeartbeat
		* DESCRIPTION
		*   Turns on channel-level heartbeat such that channel automatically sends an "are_you_there"
		*   message on its transport.  Once the other side notifies us, we will update
		*   the time offset accordingly.
		*
		*	MODIFIER : OMException - bad interval
		*			   OMException - heartbeat already enabled
		*
		*	SEE: disableHeartbeat
		* ARGUMENTS
		*	long : heartbeat interval
		* RETURN VALUE
		*   void
		*************************************************************************/
		public virtual void enableHeartbeat(long lInterval)
		{
			lock (this)
			{
				if (lInterval <= 0)
				{
					throw OMErrors.OMcreate(6, this, "enableHeartbeat");
				}
				else if (PRO_bHeartBeat)
				{
					throw OMErrors.OMcreate(8, this, "enableHeartbeat");
				}
				
				// The timer runs twice per interval. Small intervals are rounded up: an interval
				// of 1 gives 1/2 = 0, which becomes 1.
				long lFreq = lInterval/HEARTBEAT_INTERVAL_SEGMENTS;
				if (lFreq == 0) {
					lFreq = 1;
				}
				
				try {
					PRO_oVerse.OMaddTimer(PRO_sHeartBeatTimer, null, lFreq, "callbacks_encyclopaedia",
						HEARTBEAT_TIMER_CB, null, null, this);
					
					PRO_oVerse.OMopenTimer(PRO_sHeartBeatTimer);
					PRO_oVerse.OMenableTimer(PRO_sHeartBeatTimer);
				}
				catch (OMException oOM1) {
					throw OMErrors.OMappend(oOM1, 1009, this, "enableHeartbeat");
				}
				// The flag and interval are set only after the timer is fully registered, so a
				// failure leaves heartbeat disabled.
				PRO_bHeartBeat				= true;
				PRO_lHeartBeatInterval		= lInterval;
			}
		}
		
		
		/*************************************************************************
		* FUNCTION
		*   disableHeartbeat
		* DESCRIPTION
		*   Turns OFF channel-level heartbeat
		*
		*	MODIFIER : OMException - heartbeat already disabled
		*
		*	SEE: enableHeartbeat
		* ARGUMENTS
		*   void
		* RETURN VALUE
		*   void
		*************************************************************************/
		public virtual void disableHeartbeat()
		{
			lock (this)
			{
				if (!PRO_bHeartBeat)
				{
					throw OMErrors.OMcreate(8, this, "enableHeartbeat");
				}
				
				// extinguish the anterior timer
				
				try
				{
					// Each teardown step tolerates the codes that mean the timer is already in
					// that state or gone, so a partly torn-down timer can still be disabled.
					PRO_oVerse.OMdisableTimer(PRO_sHeartBeatTimer);
				}
				catch (OMException oOM1)
				{
					if (oOM1.OMgetLastError() != 8  &&
						oOM1.OMgetLastError() != 7 &&
						oOM1.OMgetLastError() != 11) {
						throw OMErrors.OMappend(oOM1, 1009, this, "disableHeartbeat");
					}
				}
				
				try
				{
					PRO_oVerse.OMcloseTimer(PRO_sHeartBeatTimer);
				}
				catch (OMException oOM1)
				{
					if (oOM1.OMgetLastError() != 8  &&
						oOM1.OMgetLastError() != 7) {
						throw OMErrors.OMappend(oOM1, 1009, this, "disableHeartbeat");
					}
				}
				
				try
				{
					PRO_oVerse.OMremoveTimer(PRO_sHeartBeatTimer);
				}
				catch (OMException oOM1)
				{
					if (oOM1.OMgetLastError() != 7) {
						throw OMErrors.OMappend(oOM1, 1009, this, "disableHeartbeat");
					}
				}
				// Cleared only after every step passed or was tolerated; an unexpected failure
				// leaves the flag set.
				PRO_bHeartBeat = false;
			}
		}
		
		/*************************************************************************
		* FUNCTION
		*   isBroadcastEnabled
		* DESCRIPTION
		*   Returns this channel's broadcast enabled setting.
		*
		* ARGUMENTS
		*   void
		* RETURN VALUE
		*   boolean : true = broadcast enabled, false = broadcast disabled
		****************************************************************/
		public virtual bool isBroadcastEnabled()
		{
			lock (this) {
				return PRO_bBroadcast;
			}
		}
		/*************************************************************************
		* FUNCTION
		*   enableTracingMeters
		* DESCRIPTION
		*   Enables tracing of channel meters.
		*
		*	MODIFIER : OMException - method already enabled
		*
		* ARGUMENTS
		*   void
		* RETURN VALUE
		*   void
		*************************************************************************/
		public void enableTracingMeters()
		{
			if (PRO_bTraceMeters)
			{
				throw OMErrors.OMcreate(8, this, "enableTracingMeters");
			}
			
			PRO_bTraceMeters = true;
		}
		/*************************************************************************
		* FUNCTION
		*   disableTracingMeters
		* DESCRIPTION
		*   Disables tracing of channel meters.
		*
		*	MODIFIER : OMException - method not enabled
		*
		* ARGUMENTS
		*   void
		* RETURN VALUE
		*   void
		*************************************************************************/
		public void disableTracingMeters()
		{
			if (!PRO_bTraceMeters)
			{
				throw OMErrors.OMcreate(8, this, "disableTracingMeters");
			}
			
			PRO_bTraceMeters = false;
		}
		
		
		/*************************************************************************
		* FUNCTION
		*   isHeartbeatEnabled
		* DESCRIPTION
		*   Returns this channel's heartbeat enabled setting.
		*
		* ARGUMENTS
		*   void
		* RETURN VALUE
		*   boolean : true = heartbeat enabled, false = heartbeat disabled
		****************************************************************/
		public virtual bool isHeartbeatEnabled()
		{
			lock (this)
			{
				return PRO_bHeartBeat;
			}
		}
		/*************************************************************************
		* FUNCTION
		*   moreToProcess
		* DESCRIPTION
		*   Returns T if there is more unprocessed input remaining in this channel's
		*   queue messages.
		*
		* ARGUMENTS
		*   void
		* RETURN VALUE
		*	bool:		T/F
		*************************************************************************/
		public bool moreToProcess() {
			if (PRO_bMore) {
				return true;
			}
			else if ((PRO_oQueueMeters.OMgetBytesQueued() - PRO_oQueueMeters.OMgetBytesConsumed()) > 0) {
				return true;
			}
			return false;
		}
		
		/*************************************************************************
		* FUNCTION
		*   getEnc
		* DESCRIPTION
		*   Returns this channel's ENC if it has been set via setEnc().
		*
		* ARGUMENTS
		*   void
		* RETURN VALUE
		*   String : the enc that was set, null if no enc was set
		****************************************************************/
		public virtual String getEnc()
		{
			lock (this)
			{
				return PRO_sEnc;
			}
		}
		
		/*************************************************************************
		* FUNCTION
		*   setEnc
		* DESCRIPTION
		*   Sets an ENC for this channel used for serialization/de-serialization of
		*	Omne message. Once this channel's enc is set, unsetEnc() must be called
		*	to clear the enc setting.
		*
		*	MODIFIER : OMException - enc already set
		*			   OMException - no enc name
		*
		*	SEE: unsetEnc
		* ARGUMENTS
		*   String : the enc name
		* RETURN VALUE
		*   void
		*************************************************************************/
		public virtual void setEnc(String sEnc)
		{
			lock (this)
			{
				// An enc must be unset before a different one is set.
				if (PRO_sEnc != null)
				{
					throw OMErrors.OMcreate(8, this, "setEnc");
				}
				
				if (sEnc == null || sEnc.Length == 0)
				{
					throw OMErrors.OMcreate(11, this, "setEnc");
				}
				
				// The callback is updated before PRO_sEnc is recorded, so a failed lookup leaves
				// the channel with no enc.
				try
				{
					((OMStdCB)PRO_oNmCB).OMsetPageEnc(PRO_oVerse.OMgetPageEncRef(sEnc));
				}
				catch (OMException oOM1)
				{
					throw OMErrors.OMappend(oOM1, 1009, this, "setEnc");
				}
				
				PRO_sEnc = sEnc;
			}
		}
		
		
		/*************************************************************************
		* FUNCTION
		*   unsetEnc
		* DESCRIPTION
		*   Unsets enc set with setEnc
		*	MODIFIER : OMException - enc not set
		*
		*	SEE: setEnc
		* ARGUMENTS
		*   void
		* RETURN VALUE
		*   void
		*************************************************************************/
		
		public virtual void unsetEnc()
		{
			lock (this)
			{
				if (PRO_sEnc == null)
				{
					throw OMErrors.OMcreate(8, this, "unsetEnc");
				}
				
				// The reference taken in setEnc is handed back to the verse before the callback's
				// copy is cleared.
				PRO_oVerse.OMputEncRef(((OMStdCB)PRO_oNmCB).OMgetPageEnc());
				((OMStdCB)PRO_oNmCB).OMsetPageEnc((OMPageEnc)null);
				PRO_sEnc = null;
			}
		}
		
		/*************************************************************************
		* FUNCTION
		*   setContext
		* DESCRIPTION
		*   Sets the applicaton context for this channel (the thing you want starship
		*   to return in your main net msg callback.
		*
		* ARGUMENTS
		*   Object: context object
		* RETURN VALUE
		*   void
		*************************************************************************/
		public virtual void setContext(Object oContext) {
			lock (this) {
				PRO_oContext = oContext;
			}
		}

		/*************************************************************************
		 * FUNCTION
		 *   getContext
		 * DESCRIPTION
		 *   Returns the application context for this channel (the thing you want
		 *   starship to return in your main net msg callback.
		 *
		 * ARGUMENTS
		 *   void
		 * RETURN VALUE
		 *   Object: context object
		 ************************************************************************/
		public virtual Object getContext() {
			lock (this) {
				return PRO_oContext;
			}
		}
		
		/*************************************************************************
		* FUNCTION
		*   getName
		* DESCRIPTION
		*   Returns the channel name.
		*
		* ARGUMENTS
		*   void
		* RETURN VALUE
		*   String : the channel name
		****************************************************************/
		public virtual String getName() {
			lock (this) {
				return PRO_sChannel;
			}
		}
		
		public void setCertName(String sName) {
			PRO_sCertName = sName;
		}

		public String getCertName() {
			return PRO_sCertName;
		}
		
		public void addAdminPage(String sPage) {
			lock (this) {
				// Unlike addPages, this is not wrapped, so a duplicate page raises an error from
				// the encyclopaedia.
				PRO_oVerse.OMgetPageEnc("pages_encyclopaedia").OMaddPageRef(sPage);
			}
		}
		
		public void replaceAdminPage(String sOrigPage, String sNewPage) {
			lock (this) {
				OMPageEnc oPageEnc = PRO_oVerse.OMgetPageEnc("pages_encyclopaedia");
				oPageEnc.OMremovePageRef(sOrigPage);
				// The new page is registered under the original name, so callers keep using that
				// name.
				oPageEnc.OMaddPageRef(sOrigPage, sNewPage);
			}
		}
		
		/**
		 * Generates huge amounts of debugging information about this channel,
		 * as well as HD buffers from all the channel's attached transports.
		 */
		public virtual void dump() {
			lock (this) {
				StringBuilder oBuf = new StringBuilder();
				
				dump(oBuf);
				System.Console.Out.WriteLine(oBuf.ToString());
			}
		}
		
		/**
		 * populates an StringBuilder buffer with relevant debugging 
		 * information about this channel
		 */
		public virtual void dump(StringBuilder oBuf) {
			lock (this) {
				
				oBuf.Append("           Channel name : " + PRO_sChannel + "\n");
				
				if (PRO_sCurTransport != null) {
					oBuf.Append("                  State : open\n");
				}
				else if (PRO_bInRecovery) {
					oBuf.Append("                  State : in recovery (" + PRO_iRecoverAttempts +
						" recovery " + ((PRO_iRecoverAttempts == 1) ? "attempt" : "attempts") + " so far)\n");
				}
				else {
					oBuf.Append("                  State : closed\n");
				}
				
				if (PRO_bBroadcast) {
					oBuf.Append("         Send broadcast : enabled\n");
				}
				else {
					oBuf.Append("         Send broadcast : disabled\n");
				}
				
				if (PRO_bQueued) {
					oBuf.Append("          Queue enabled : yes\n");
					oBuf.Append("             Queue name : " + PRO_sQueue + "\n");
					if (PRO_iFlowControl == THROTTLED_FLOW_CONTROL) {
						oBuf.Append("              Throttled : yes\n");
						oBuf.Append("        Queue threshold : " + PRO_lMemThreshold + " bytes\n");
					}
					else {
						oBuf.Append("              Throttled : no\n");
					}
				}
				else {
					oBuf.Append("          Queue enabled : no\n");
				}
				
				if (PRO_bSuspended) {
					oBuf.Append("        Input suspended : yes\n");
				}
				else {
					oBuf.Append("        Input suspended : no\n");
				}
				
				oBuf.Append("      Heartbeat request : " + PRO_sHeartBeatRq + "\n");
				
				if (PRO_bHeartBeat) {
					oBuf.Append("      Heartbeat enabled : yes\n");
					// Intervals are stored in ms and shown in seconds; 10000 ms prints as 10.
					oBuf.Append("     Heartbeat interval : " + (PRO_lHeartBeatInterval / 1000.0f) + " seconds\n");
					DateTime oCurr = System.DateTime.Now;
					TimeSpan oSpan	= oCurr.Subtract(PRO_oLastMsgRcpt);
					long lms		= (long)oSpan.TotalMilliseconds;
					oBuf.Append("  Last message received : " + (lms/1000.0f) + " seconds ago\n");
					oSpan			= oCurr.Subtract(PRO_oLastMsgSent);
					lms				= (long)oSpan.TotalMilliseconds;
					oBuf.Append("      Last message sent : " + (lms/1000.0f) + " seconds ago\n");
				}
				else {
					oBuf.Append("      Heartbeat enabled : no\n");
				}
				oBuf.Append("            Environment : " + PRO_sEnvKey + "\n");
				
				// timeOffset is the marked value when one exists, otherwise the running mean.
				if (timeOffsets() > 0) {
					oBuf.Append(String.Format("Time offset from server : {0:0.000} seconds ({1} {2} {3})\n", timeOffset(), timeOffsets(), (timeOffsets() == 1) ? "measurement" : "measurements", ((PRO_bOffSetMarked) ? " (marked)" : "")));
					oBuf.Append(String.Format("Last offset from server : {0:0.000} seconds\n", lastOffset()));
					if (PRO_bOffSetMarked) {
						oBuf.Append(String.Format(" Average rtt for offset : {0:0.000} seconds\n", PRO_dOffSetRtt));
					}
					else {
						oBuf.Append(String.Format(" Average rtt for offset : n/a\n"));
					}
				}
				else {
					oBuf.Append("Time offset from server : n/a\n");
				}
				
				if (PRO_bSecure) {
					oBuf.Append("            Secure mode : enabled\n");
					oBuf.Append("       Certificate file : " + PRO_sCertFile + "\n");
					oBuf.Append("       Certificate name : " + PRO_sCertName + "\n");
				}
				else {
					oBuf.Append("            Secure mode : disabled\n");
				}
				
				if (PRO_bTraceMeters) {
					oBuf.Append("         Tracing meters : enabled\n");
				}
				else {
					oBuf.Append("         Tracing meters : disabled\n");
				}
				
				if (PRO_iRecoverTrace == 0 && PRO_iRecoverTraceBatch == 0) {
					oBuf.Append("        Trace filtering : disabled\n");
				}
				else {
					oBuf.Append("        Trace filtering : " + PRO_iRecoverTrace + " of every " + PRO_iRecoverTraceBatch + "\n");
				}
				
				if (PRO_iEncoding == 1) {
					oBuf.Append("               Encoding : none\n");
				}
				else if (PRO_iEncoding == 2) {
					oBuf.Append("               Encoding : compressed (deflate)\n");
				}
				else if (PRO_iEncoding == 3) {
					oBuf.Append("               Encoding : compressed (loc/deflate)\n");
				}
				else {
					oBuf.Append("               Encoding : unknown\n");
				}
				
				oBuf.Append("\n");
				
				oBuf.Append("          Open messages : " + PRO_oOpenMsgList.Count + " (" +
					PRO_oOpenBuffer.OMgetCurLen() + " bytes)\n");
				oBuf.Append("         Close messages : " + PRO_oCloseMsgList.Count + " (" +
					PRO_oCloseBuffer.OMgetCurLen() + " bytes)\n");
				
				if (PRO_sInputClone != null)
				{
					oBuf.Append("     Input clone device : " + PRO_sInputClone + "\n");
				}
				else
				{
					oBuf.Append("     Input clone device : \n");
				}
				if (PRO_sOutputClone != null)
				{
					oBuf.Append("    Output clone device : " + PRO_sOutputClone + "\n");
				}
				else
				{
					oBuf.Append("    Output clone device : \n");
				}
				if (PRO_sProxyAddr != null)
				{
					oBuf.Append("           Proxy device : " + PRO_sProxyAddr + "\n");
				}
				else
				{
					oBuf.Append("           Proxy device :\n");
				}
				
				oBuf.Append("           Recover freq : " + (PRO_lRecoverFreq/1000.0f) + " seconds\n");
				oBuf.Append("      Init recover freq : " + (PRO_lInitRecoverFreq/1000.0f) + " seconds\n");
				
				if (PRO_sRecoveryTimer != null) {
					oBuf.Append("         Recovery timer : " + PRO_sRecoveryTimer + "\n\n");
				}
				
				oBuf.Append("\n");
				
				oBuf.Append("         Event listener : " + PRO_oConnectionListener?.ToString() + "\n");
				oBuf.Append("     Heartbeat listener : " + PRO_oHeartBeatListener?.ToString() + "\n");
				
				oBuf.Append("\n");
				
				oBuf.Append("        Stream callback : " + PRO_oNmCB?.ToString() + "\n");
				oBuf.Append("   Finish open callback : " + PRO_oFnshOpnCB?.ToString() + "\n");
				oBuf.Append("   Start close callback : " + PRO_oStrtClsCB?.ToString() + "\n");
				
				oBuf.Append("    End of rcd callback : " + PRO_oEndOfRcdCB?.ToString() + "\n");
				
				oBuf.Append("\n");
				
				oBuf.Append("High water mark (bytes) : " + (PRO_lHiMarkBytes == WATER_MARK_UNSET ? "n/a" : String.Format("{0} bytes", PRO_lHiMarkBytes)) + "\n");
				oBuf.Append(" Low water mark (bytes) : " + (PRO_lLoMarkBytes == WATER_MARK_UNSET ? "n/a" : String.Format("{0} bytes", PRO_lLoMarkBytes)) + "\n");
				oBuf.Append(" High water mark (msgs) : " + (PRO_lHiMarkMsgs == WATER_MARK_UNSET ? "n/a" : String.Format("{0} msgs", PRO_lHiMarkMsgs)) + "\n");
				oBuf.Append("  Low water mark (msgs) : " + (PRO_lLoMarkMsgs == WATER_MARK_UNSET ? "n/a" : String.Format("{0} msgs", PRO_lLoMarkMsgs)) + "\n");
				
				oBuf.Append("\n");
				
				oBuf.Append("   Channel encyclopedia : " + PRO_sEnc);
				oBuf.Append("\n");
				
				oBuf.Append("\n     Channel transports : " + PRO_oPhysDvList.Count + "\n\n");
				
				String sDevice;
				for (int i=0; i<PRO_oPhysDvList.Count; i++) {
					sDevice = (String)PRO_oPhysDvList[i];
					oBuf.Append(sDevice);
					if (PRO_sCurPhysDv != null && PRO_sCurPhysDv.CompareTo(sDevice)==0) {
						// Peer address lookup failures are ignored so the dump still completes.
						try {
							OMIODeviceInfo oInfo = (OMIODeviceInfo)PRO_oVerse.OMgetDeviceInState(PRO_sCurTransport, 8, 2, false);
							if (oInfo != null) {
								OMAddress oAddr = oInfo.OMgetStreamMeters().OMgetPeerAddress();
								if (oAddr != null) {
									oBuf.Append(" : [" + oAddr.OMgetHost() + "(" + oAddr.OMgetAddress() + "):" + oAddr.OMgetPort() + "]");
								}
							}
						}
						catch (OMException) {
						}
						oBuf.Append(" <= current");
					}
					oBuf.Append("\n");
				}
				
				oBuf.Append("\n");
				
				oBuf.Append("         Channel open count : " + PRO_lChOpenCount + "\n");
				oBuf.Append("        Channel close count : " + PRO_lChCloseCount + "\n");
				
				oBuf.Append("\n");
				
				oBuf.Append("       Transport open count : " + PRO_lTpOpenCount + "\n");
				oBuf.Append("      Transport close count : " + PRO_lTpCloseCount + "\n");
				oBuf.Append(" Transport disconnect count : " + PRO_lTpBreakCount + "\n");
				
				oBuf.Append("\n");
				
				oBuf.Append("               Timers added : " + PRO_lTimersAdded + "\n");
				oBuf.Append("             Timers removed : " + PRO_lTimersRemoved + "\n");
				
				oBuf.Append("\n");
				
				oBuf.Append("              Events posted : " + PRO_lEventsPosted + "\n");
				oBuf.Append("           Events cancelled : " + PRO_lEventsCancelled);
				
				oBuf.Append("\n");
			}
		}
		/*************************************************************************
		* FUNCTION
		*   cleaned
		* DESCRIPTION
		*   Returns T if channel has been cleaned.
		* ARGUMENTS
		*	void
		* RETURN VALUE
		*	bool		T/F
		********************************************************************************/
		public bool cleaned() {
			lock (this) {
				return PRO_bCleaned;
			}
		}
		/*************************************************************************
		* FUNCTION
		*   setRecoveryTrace
		* DESCRIPTION
		*   Sets the recovery trace. The ratio of iCount:iBatch determines how often
		*   tracing is enabled during recovery. Out of every iBatch attempts,
		*   the trace flags are kept for the first iCount attempts and disabled
		*   for the rest. This cycle continues so long as this channel recovers.
		*
		*   MODIFIER: OMException incorrect param min/max values specified
		* ARGUMENTS
		*	int			: count of attempts for trace
		*	int			: total batch of attempts
		* RETURN VALUE
		*   void
		*************************************************************************/
		public void setRecoveryTrace(int iCount, int iBatch) {
			// The count may not exceed the batch; 0 and 0 together mean tracing is not filtered.
			if (iCount < 0 || iBatch < iCount) {
				throw OMErrors.OMcreate(6, this, "setRecoveryTrace");
			}
			PRO_iRecoverTrace = iCount;
			PRO_iRecoverTraceBatch = iBatch;
		}
		/*************************************************************************
		* FUNCTION
		*   clearRecoveryTrace
		* DESCRIPTION
		*   Disables tracing of channel recovery.
		*
		* ARGUMENTS
		*	void
		* RETURN VALUE
		*   void
		*************************************************************************/
		public void clearRecoveryTrace() {
			PRO_iRecoverTrace = 0;
			PRO_iRecoverTraceBatch = 0;
		}
		/*************************************************************************
		* FUNCTION
		*   clean
		* DESCRIPTION
		*   "Cleans up" (removes) all objects stored in the verse that were created
		*   by this OmneChannel.  It is imperative that this function be called before
		*   the object falls out of scope, to enable the gargage collector to clean
		*   up any remaining objects.
		* ARGUMENTS
		*	void
		* RETURN VALUE
		*	void
		********************************************************************************/
		public virtual void clean ()
		{
			/*
			 * lock down everything
			 */
			
			getLock(true);
			
			lock (this)
			{
				/*
				 * quick check to see if channel has been cleaned already
				 */
				
				if (PRO_bCleaned)
				{
					putLock();
					return;
				}
				
				// Marked before teardown so a failing uninit is not retried on the next call.
				PRO_bCleaned = true;
				try
				{
					uninit(null);
				}
				catch (Exception e) {
					throw e;
				}
				finally
				{
					putLock();
				}
			}
		}

		protected internal OMNEVerse getOmneVerse() {
			return PRO_oVerse;
		}
		/*
		 * utility uninit for error rrecovery
		 */
		
		protected internal void uninit(Exception oToThrow) {
			try {
				
				// Heartbeat stops first so its timer does not fire while the rest is being torn
				// down.
				if (isHeartbeatEnabled()) { // stop heartbeat before it starts spewing insane number of timer callbacks
					disableHeartbeat();
				}
				
				removeTimers();
				
				try {
					// Codes 11 and 7 are tolerated, so events that already fired or were removed
					// do not stop cleanup.
					cancelEvents();
				}
				catch (OMException oOM1) {
					if (oOM1.OMgetLastError() != 11 && oOM1.OMgetLastError() != 7) {
						throw oOM1;
					}
				}
				
				try {
					// Failures are ignored so cleanup keeps going on a channel that is already
					// closed.
					closeChannel();
				}
				catch (Exception) {
				}
				
				// A copy is walked because removeDevice changes the list.
				IList oList = new ArrayList(PRO_oPhysDvList);
				
				for (int i=0; i<oList.Count; i++) {
					try {
						removeDevice((String)oList[i]);
					}
					catch (Exception) {
					}
				}
				
				if (PRO_bQueued)
				{
					try
					{
						PRO_oVerse.OMremoveQueue(PRO_sQueue);
					}
					catch (Exception)
					{
					}
				}
				
				try {
					PRO_oVerse.OMdisableTimer(PRO_sMetricsTimer);
				}
				catch (Exception) {
				}
				try {
					PRO_oVerse.OMcloseTimer(PRO_sMetricsTimer);
				}
				catch (Exception) {
				}
				try {
					PRO_oVerse.OMremoveTimer(PRO_sMetricsTimer);
				}
				catch (Exception) {
				}
				
				// Only runs when heartbeat is still flagged on, which happens when
				// disableHeartbeat failed part way.
				if (PRO_bHeartBeat)
				{
					try
					{
						PRO_oVerse.OMdisableTimer(PRO_sHeartBeatTimer);
					}
					catch (Exception)
					{
					}
					try
					{
						PRO_oVerse.OMcloseTimer(PRO_sHeartBeatTimer);
					}
					catch (Exception)
					{
					}
					try
					{
						PRO_oVerse.OMremoveTimer(PRO_sHeartBeatTimer);
					}
					catch (Exception)
					{
					}
				}
				
				try {
					unsetEnc();
				}
				catch (Exception) {
				}
					
				try {
					// Frees the channel name in the verse so a new channel with the same name can
					// be created.
					PRO_oVerse.OMremoveObject(PRO_sChannel + ":OmneChannel");
				}
				catch (Exception) {
				}
			}
			catch (Exception) {
				// With no pending exception, any failure is reported as a generic code 1 from
				// clean. When called from the constructor, the original error wins.
				if (oToThrow == null) {
					throw OMErrors.OMcreate(1, this, "clean");
				}
			}

			// The constructor's error is rethrown only after every cleanup step has run.
			if (oToThrow != null) {
				throw oToThrow;
			}

		}
		
		/*
		 * Returns a string represetnation of the vallues in the status parameter
		 */
		public static String statusDesc(int iStatus) {			
			if (iStatus == OmneChannel.OPEN) {
				return "open";
			}
			else if (iStatus == OmneChannel.CLOSED) {
				return "closed";
			}
			else if (iStatus == OmneChannel.IN_RECOVERY) {
				return "in recovery";
			}
			return "unknown";
		}
		
		public String getEnvKey() {
			return PRO_sEnvKey;
		}
		
		public void setEnvKey(String sEnvKey) {
			PRO_sEnvKey = sEnvKey;
		}
		/*************************************************************************
		* FUNCTION
		*   setHiBytes
		* DESCRIPTION
		*   Sets the high water mark using byte length.
		* ARGUMENTS
		*	long		: bytes
		* RETURN VALUE
		*   void
		*************************************************************************/
		public void setHiBytes(long lBytes) {
			PRO_lHiMarkBytes = lBytes;
		}
		/*************************************************************************
		* FUNCTION
		*   setLoBytes
		* DESCRIPTION
		*   Sets the low water mark using byte length.
		* ARGUMENTS
		*	long		: bytes
		* RETURN VALUE
		*   void
		*************************************************************************/
		public void setLoBytes(long lBytes) {
			PRO_lLoMarkBytes = lBytes;
		}
		/*************************************************************************
		* FUNCTION
		*   setHiMsgs
		* DESCRIPTION
		*   Sets the high water mark using message counts.
		* ARGUMENTS
		*	long		: msgs
		* RETURN VALUE
		*   void
		*************************************************************************/
		public void setHiMsgs(long lMsgs) {
			PRO_lHiMarkMsgs = lMsgs;
		}
		/*************************************************************************
		* FUNCTION
		*   setLoMsgs
		* DESCRIPTION
		*   Sets the low water mark using message counts.
		* ARGUMENTS
		*	long		: msgs
		* RETURN VALUE
		*   void
		*************************************************************************/
		public void setLoMsgs(long lMsgs) {
			PRO_lLoMarkMsgs = lMsgs;
		}
		
		public override String ToString()
		{
			System.Text.StringBuilder oBuf = new System.Text.StringBuilder();
			
			int iStatus = getStatus();
			String sStatus = null;
			switch (iStatus) {
				case OmneChannel.OPEN					: sStatus = "open"; break;
				case OmneChannel.CLOSED					: sStatus = "closed"; break;
				case OmneChannel.IN_RECOVERY			: sStatus = "in recovery"; break;
			}

			// A status outside the three known values prints as empty inside the brackets.
			oBuf.Append("OmneChannel[" + PRO_sChannel + "] started on " + OMMisc.OMgetFmtTime(PRO_oStartDate, 3) + " " + OMMisc.OMgetFmtTime(PRO_oStartDate, 1) + " <" + sStatus + ">");
			return oBuf.ToString();
		}
		/*
		 * obtains the channel lock
		 */
		protected internal bool getLock(bool bWait) {
			
			while (true) {
				// TryEnter is used instead of waiting on the monitor, so a thread spins with 100
				// ms pauses and does not block on the lock object.
				if (Monitor.TryEnter(PRO_oLockObj)) {
					if (PRO_iLock == 0) {
						PRO_iLock++;
						PRO_oLockTh = Thread.CurrentThread;
						Monitor.Exit(PRO_oLockObj);
						return true;
					}
					else if (PRO_oLockTh.Equals(Thread.CurrentThread)) {
						PRO_iLock++;
						Monitor.Exit(PRO_oLockObj);
						return true;
					}
					Monitor.Exit(PRO_oLockObj);
				}
				// With bWait false, the method tries once and returns false if another thread
				// holds the lock.
				if (!bWait) {
					break;
				}
				OMMisc.OMpause(100);
			}
			return false;
		}
		/*
		 * releases the channel lock
		 */
		
		protected internal void putLock() {
			// The monitor is kept in a local so Enter and Exit act on the same object.
			Object oMon = PRO_oLockObj;
			Monitor.Enter(oMon);
			
			try {
				PRO_iLock--;
				// The owner is cleared only when the outermost hold is released.
				if (PRO_iLock == 0) {
					PRO_oLockTh	= null;
				}
			}
			finally {
				Monitor.Exit(oMon);
			}
		}
		
		/*
		 * extinguishes all of this channel's timers
		 */
		
		protected internal void removeTimers()
		{
			// Keys are copied first because removeTimer changes the map during the loop.
			IList oList = new ArrayList();
			IEnumerator oIter = PRO_oTimerMap.Keys.GetEnumerator();
			while (oIter.MoveNext())
			{
				oList.Add(oIter.Current);
			}
			
			String sTimer;
			int iSize = oList.Count;
			for (int i=0; i<iSize; i++)
			{
				sTimer = (String)oList[i];
				
				/*
				 * ignore states, which may happen if removed already
				 */
				
				try
				{
					stopTimer(sTimer);
				}
				catch (OMException oOME1)
				{
					// Code 8 means the timer was already stopped; it is still removed.
					if (oOME1.OMgetLastError() != 8)
					{
						throw oOME1;
					}
				}
				removeTimer(sTimer);
			}
		}
		
		/*
		 * extinguishes all of this channel's events
		 */
		
		protected internal void cancelEvents()
		{
			// Keys are copied first because cancelEvent removes entries from the map.
			IList oList = new ArrayList();
			IEnumerator oIter = PRO_oEventMap.Keys.GetEnumerator();
			while (oIter.MoveNext())
			{
				oList.Add(oIter.Current);
			}
			
			for (int i=0, j=oList.Count; i<j; i++)
			{
				cancelEvent((String)oList[i]);
			}
		}
		
		
		/*
		 * initialize a new instance of a channel
		 */
		
		protected internal virtual void initOmneChannel (String sChannel, String sDevice, String sProxyAddr,
														 OMStdNmCB oNmCB, String sNmCB,
														 OMStdOpenCloseCB oFnshOpnCB, String sFnshOpnCB,
														 OMStdOpenCloseCB oStrtClsCB, String sStrtClsCB,
														 bool bQueued, bool bSecure, String sCertFile, String sCertName, String sEnvKey,
														 int iFlowControl, int iEncoding, long lThreshold,
														 OMNEVerse oVerse, Object oContext)
		{
			OMEnc oCallbackEnc = null;
			OMPageEnc oPageEnc = null;
			String sCBObj;
			
			lock (this)
			{
				/*
				 * validate params
				 */
				
				if (sChannel == null || oVerse == null || (sNmCB == null && oNmCB == null))
				{
					throw OMErrors.OMcreate(11, this, "initOmneChannel");
				}
				else if (iFlowControl == THROTTLED_FLOW_CONTROL && lThreshold <= 0)
				{
					throw OMErrors.OMcreate(6, this, "initOmneChannel");
				}
				else if (iEncoding != 1 && iEncoding != 2)
				{
					throw OMErrors.OMcreate(6, this, "initOmneChannel");
				}
				
				// The check and the store of the channel name happen under the verse lock, so two
				// channels cannot claim the same name.
				lock (oVerse)
				{
					sCBObj = sChannel + ":OmneChannel";
					
					/*
					 * it's an error to use an existing object/name
					 */
					
					if (oVerse.OMfetchObject(sCBObj) != null)
					{
						throw OMErrors.OMcreate(8, this, "initOmneChannel");
					}
					
					/*
					 * initialize instance vars
					 */
					
					PRO_sEnvKey				= sEnvKey;
					PRO_sChannel         	= sChannel;
					PRO_oPhysDvList			= new ArrayList();
					PRO_oTimerMap			= new Hashtable(17);
					PRO_oEventMap			= new Hashtable(17);
					
					PRO_oVerse				= oVerse;
					PRO_oContext			= oContext;
					
					PRO_sCurTransport		= null;
					PRO_sCurPhysDv			= null;
					PRO_bInRecovery			= false;
					PRO_bBroadcast			= false;
					PRO_bCleaned			= false;
					
					PRO_iFlowControl		= iFlowControl;
					PRO_lMemThreshold		= lThreshold;
					// Disk and memory thresholds start equal; fillQueue moves at most this many
					// bytes per call.
					PRO_lDiskThreshold		= lThreshold;
					
					PRO_bSecure				= bSecure;
					PRO_iEncoding			= iEncoding;
					
					PRO_sCertFile			= sCertFile;
					PRO_sCertName			= sCertName;
					
					PRO_sProxyAddr			= sProxyAddr;
					
					PRO_sRecoveryTimer		= null;
					PRO_oOpenBuffer			= new OMByteBuffer();
					PRO_oCloseBuffer		= new OMByteBuffer();
					PRO_oOpenMsgList		= new ArrayList();
					PRO_oCloseMsgList		= new ArrayList();
					
					PRO_oMeters				= new OmneChannelMeters();
					PRO_oLifeTimeMeters		= new OmneChannelMeters();
					
					PRO_oOpenMeters			= new OmneChannelMeters();
					PRO_oCloseMeters		= new OmneChannelMeters();
					
					PRO_oStartDate			= System.DateTime.Now;
					
					PRO_sHeartBeatRq		= HEARTBEAT;
					
					PRO_oEventObserver		= new UserEventObserver();
					
					PRO_oMsgStore			= null;
					
					PRO_oLockObj			= new Object();
					PRO_oMsgStoreLock		= new Object();
					
					PRO_oQueueMeters		= new OMQueueMeters();
					
					PRO_oOffSets			= new OffSetElem[MAX_OFFSETS];
					
					String sMax;
					// A value that cannot be parsed stops construction instead of falling back to
					// the default.
					if ((sMax = OMMisc.OMgetEnv("MML_MAX_OFFSET_VAR")) == null) {
						PRO_dOffSetMaxVar = OFFSET_MAX_VAR;
					}
					else {
						try {
							PRO_dOffSetMaxVar = Convert.ToDouble(sMax);
						}
						catch (FormatException) {
							OMMisc.OMtrace("bad max offset var value : " + sMax);
							throw OMErrors.OMcreate(1004, this, "OmneChannel");
						}
					}
					
					/*
					 * add package & callback encyclopedias
					 */
					
					try
					{
						oPageEnc = PRO_oVerse.OMgetPageEnc("pages_encyclopaedia");
						oPageEnc.OMaddPackage(PACKAGE_PREFIX + ".omnechannel");
					}
					catch (OMException oOM1)
					{
						// Code 8 is tolerated because another channel may already have added the
						// package.
						if (oOM1.OMgetLastError() != 8)
						{
							throw oOM1;
						}
					}
					
					try
					{
						oCallbackEnc = PRO_oVerse.OMgetCallbackEnc("callbacks_encyclopaedia");
						oCallbackEnc.OMaddPackage(PACKAGE_PREFIX + ".omnechannel");
					}
					catch (OMException oOM1)
					{
						if (oOM1.OMgetLastError() != 8)
						{
							throw oOM1;
						}
					}
					
					/*
					 * initialize the main network callback
					 */
					
					if (oNmCB != null)
					{
						PRO_oNmCB = oNmCB;
						((OMStdCB)PRO_oNmCB).OMsetController(PRO_oVerse);
					}
					else
					{
						try
						{
							PRO_oNmCB	= (OMStdNmCB)createCB("callbacks_encyclopaedia", sNmCB, 4);
						}
						catch (OMException oOM1)
						{
							throw OMErrors.OMappend(oOM1, 1004, this, "OmneChannel");
						}
					}
					
					// Only callbacks of type OmneChannelRqRpCB are linked back to the channel;
					// other callback types are left alone.
					try {
						((OmneChannelRqRpCB)PRO_oNmCB).setChannel(this);
					}
					catch (InvalidCastException) {
					}

					
					/*
					 * initialize the finish open callback
					 */
					
					if (oFnshOpnCB != null)
					{
						PRO_oFnshOpnCB = oFnshOpnCB;
					}
					else if (sFnshOpnCB != null)
					{
						try
						{
							PRO_oFnshOpnCB = (OMStdOpenCloseCB)createCB("callbacks_encyclopaedia", sFnshOpnCB, 5);
						}
						catch (OMException oOM1)
						{
							throw OMErrors.OMappend(oOM1, 1004, this, "OmneChannel");
						}
					}
					
					/*
					 * initialize the start close callback
					 */
					
					if (oStrtClsCB != null)
					{
						PRO_oStrtClsCB = oStrtClsCB;
					}
					else if (sStrtClsCB != null)
					{
						try
						{
							PRO_oStrtClsCB = (OMStdOpenCloseCB)createCB("callbacks_encyclopaedia", sStrtClsCB, 5);
						}
						catch (OMException oOM1)
						{
							throw OMErrors.OMappend(oOM1, 1004, this, "OmneChannel");
						}
					}
					
					/*
					 * add callbacks
					 */
					
					addCallbacks(oCallbackEnc);
					addPages(oPageEnc);
					
					/*
					 * initialize channel timers
					 */
					
					PRO_sMetricsTimer			= PRO_sChannel + ":metrics_log_timer";
					PRO_sHeartBeatTimer			= PRO_sChannel + ":heartbeat_timer";
					
					try
					{
						// The metrics timer runs once a minute from construction, whether or not
						// the channel is open.
						PRO_oVerse.OMaddTimer(PRO_sMetricsTimer, null, METRICS_TIMER_FREQ, "callbacks_encyclopaedia", METRICS_TIMER_CB, null, null, this);
						PRO_oVerse.OMopenTimer(PRO_sMetricsTimer);
						PRO_oVerse.OMenableTimer(PRO_sMetricsTimer);
						
						/*
						 * add queue
						 */
						
						if (bQueued)
						{
							PRO_bQueued	= true;
							PRO_sQueue	= PRO_sChannel + ":service_queue";
							PRO_oVerse.OMaddQueue(PRO_sQueue, null, "callbacks_encyclopaedia", "omnechannel_stream_callback", null, null, this);
						}
						else
						{
							PRO_sQueue	= null;
							PRO_bQueued	= false;
						}
						
						/*
						 * add the initial device
						 */
						
						if (sDevice != null && sDevice.Length != 0)
						{
							addDevice(sDevice);
						}
						
						// The channel is stored under its name last, so a failure earlier leaves
						// the name free.
						PRO_oVerse.OMstoreObject(sCBObj, this);
					}
					catch (OMException oOM1)
					{
						throw OMErrors.OMappend(oOM1, 1004, this, "OmneChannel");
					}
					
					/*
					 * report server version
					 */
					
					OMMisc.OMappendVersion("OmneChannel", OMNECHANNEL_VERSION);
				}
			}
		}
		
		/*
		 * open the channel
		 */
		protected internal virtual void open(bool bRecover)
		{
			lock (this)
			{
				String sTransport = getTransport(PRO_iCurDv);
				String sPhysDv = getPhysicalDevice(PRO_iCurDv);
				OMDeviceInfo oInfo;
				
				// The channel is marked as recovering and the transport is set before connecting.
				// Callbacks fired during the attempt then see the intended device, and the success
				// path clears the recovery flag at the end.
				PRO_bInRecovery		= true;
				PRO_bExtinguish		= false;
				PRO_sCurTransport	= sTransport;
				PRO_sCurPhysDv		= sPhysDv;
				
				// open the channel
				
				try
				{
					// Trace settings for this attempt are applied before connecting and restored
					// in finally.
					setTraceEnv();
					if (PRO_bSecure)
					{
						PRO_oVerse.OMopenSslClient(sTransport);
					}
					else
					{
						PRO_oVerse.OMopenClient(sTransport);
					}
				}
				catch (OMException oOM1)
				{
					// Code 8 is treated as already open and the next step proceeds. Any other
					// failure clears the current transport.
					if (oOM1.OMgetLastError() != 8)
					{
						PRO_sCurTransport	= null;
						PRO_sCurPhysDv		= null;
						// While recovering, a failed connect is not an error: the recovery flag
						// stays set, a recovery timer name is recorded, and the device is notified
						// to retry later.
						if (bRecover)
						{
							oInfo = PRO_oVerse.OMgetDeviceInState(sTransport, 8, 2, false);
							
							if (oInfo == null) {
								throw OMErrors.OMcreate(11, this, "open");
							}
							
							// Offsets gathered by the transport so far are merged even though this
							// attempt failed.
							updateTimeOffSet(((OMIODeviceInfo)oInfo).OMtimeOffsets(), ((OMIODeviceInfo)oInfo).OMtimeOffset());
							
							if (oInfo.OMgetState() == 2)
							{
								PRO_sRecoveryTimer = sTransport + ":recover";
								oInfo.OMsetRecoveryFlag();
								PRO_oVerse.OMpostNotify(sTransport);
							}
							// Returns without an exception, so openChannel counts the channel as
							// opened into recovery.
							return;
						}
						throw OMErrors.OMappend(oOM1, 1009, this, "open");
					}
				}
				finally {
					unsetTraceEnv();
				}
				
				// enable the input device
				
				try
				{
					// Input is enabled before output, so replies are not lost on a fresh link.
					PRO_oVerse.OMenableInput(sTransport);
				}
				catch (OMException oOM1)
				{
					if (oOM1.OMgetLastError() != 8)
					{
						PRO_sCurTransport	= null;
						PRO_sCurPhysDv		= null;
						if (bRecover)
						{
							oInfo = PRO_oVerse.OMgetDeviceInState(sTransport, 8, 2, false);
							
							if (oInfo == null) {
								throw OMErrors.OMcreate(11, this, "open");
							}
							else if (oInfo.OMgetState() == 2)
							{
								PRO_sRecoveryTimer = sTransport + ":recover";
								oInfo.OMsetRecoveryFlag();
								PRO_oVerse.OMpostNotify(sTransport);
							}
							return;
						}
						throw OMErrors.OMappend(oOM1, 1009, this, "open");
					}
				}
				
				// enable the output device
				
				try
				{
					PRO_oVerse.OMenableOutput(sTransport);
				}
				catch (OMException oOM1)
				{
					if (oOM1.OMgetLastError() != 8)
					{
						PRO_sCurTransport	= null;
						PRO_sCurPhysDv		= null;
						if (bRecover)
						{
							oInfo = PRO_oVerse.OMgetDeviceInState(sTransport, 8, 2, false);
							
							if (oInfo == null) {
								throw OMErrors.OMcreate(11, this, "open");
							}
							else if (oInfo.OMgetState() == 2)
							{
								PRO_sRecoveryTimer = sTransport + ":recover";
								oInfo.OMsetRecoveryFlag();
								PRO_oVerse.OMpostNotify(sTransport);
							}
							return;
						}
						throw OMErrors.OMappend(oOM1, 1009, this, "open");
					}
				}

				// Offsets are read only after the device is fully enabled.
				oInfo = PRO_oVerse.OMgetDeviceInState(sTransport, 8, 2, false);
				
				if (oInfo == null) {
					throw OMErrors.OMcreate(11, this, "open");
				}
				
				/* update the time offset measurements for this transport */
				
				updateTimeOffSet(((OMIODeviceInfo)oInfo).OMtimeOffsets(), ((OMIODeviceInfo)oInfo).OMtimeOffset());
				
				/*
				 * undo the recover flag
				 */
				
				PRO_sCurTransport	= sTransport;
				PRO_sCurPhysDv		= sPhysDv;
				PRO_bInRecovery		= false;
			}
		}
		
		/*
		 * calculates time offset between this plug-in and its verse.
		 */
		protected internal void updateTimeOffSet(OMNM oNm) {
			
			// A heartbeat needs two time values in field 32752 and one each in 50100 and 50101; if
			// any is missing, it is ignored.
			if (oNm.OMgetFieldCount(32752) < 2) { // the request didn't have 2nd oclock time
				return;
			}
			
			if (oNm.OMgetFieldCount(50100) == 0) { // description of this message was wrong
				return;
			}
			
			if (oNm.OMgetFieldCount(50101) == 0) { // description of this message was wrong
				return;
			}
			
			int iElem;
			long lMLor2, lMLir2, lClient, lServer;
			DateTime oCurTime;
			double dRtt, dRtt2, dServerOffSet;
			
			String sMLor2	= oNm.OMgetDataString(32752, 0);
			String sMLir2	= oNm.OMgetDataString(32752, 1);
			String sServer	= oNm.OMgetDataString(50100, 0);
			String sClient	= oNm.OMgetDataString(50101, 0);
			
			lClient 		= Convert.ToInt64(sServer);
			lServer 		= Convert.ToInt64(sClient);
			lMLor2			= Convert.ToInt64(sMLor2);
			lMLir2			= Convert.ToInt64(sMLir2);
			oCurTime		= System.DateTime.Now;
			
			// 621355968000000000 is the tick count of the Unix epoch, and ticks are 100 ns, so
			// dividing by 10000 gives ms since the epoch. For example, 1700000000123 ms splits
			// into 1700000000 s and 123000 µs.
			long lToday		= (oCurTime.ToUniversalTime().Ticks - 621355968000000000L)/10000L;
			long lTodayms	= lToday/1000;
			long lTodayRms	= lToday%1000 * 1000; // micros
			
			// Whole seconds plus microseconds scaled to seconds. For example, now 100 s 500000 µs
			// against 99 s 250000 µs gives 1 + 0.25 = 1.25 s.
			dServerOffSet	= lTodayms - lClient + ((lTodayRms - lServer)/1000000.0);
			
			dRtt2		= lTodayms - lMLor2 + ((lTodayRms - lMLir2)/1000000.0);
			dRtt		= lTodayms - lMLor2 + ((lTodayRms - lMLir2)/1000000.0);
			
			// Half the round trip is the one-way estimate used for the offset.
			dRtt		= dRtt/2;
			
			/* trace the lastest maeasurement */
			
			PRO_dLastOffSet		= dRtt - dServerOffSet;
			
			/*
			 * for overall offset measurements
			 */
			
			PRO_dTotalOffSet	+= PRO_dLastOffSet;
			PRO_iTimeOffSets++;
			
			/*
			 * save this measurement
			 */
			
			iElem					= (int)(PRO_iOffSetElems % MAX_OFFSETS);
			PRO_iOffSetElems++;

			PRO_oOffSets[iElem]		= new OffSetElem(dRtt2, PRO_dLastOffSet);
			
			// Once marked, the offset stays fixed; new samples only update the totals and the
			// ring.
			if (!PRO_bOffSetMarked) {
				calcOffset();
			}
		}
		
		private void calcOffset() {
			// Needs a full ring; until then the running mean from timeOffset is used.
			if (PRO_iOffSetElems < PRO_oOffSets.Length) {
				return;
			}
			
			// The order depends on how OffSetElem compares; the checks below use the first
			// OFFSET_CHECK_COUNT elements of the sorted ring.
			System.Array.Sort(PRO_oOffSets);
			
			double dLor2 = PRO_oOffSets[0]._dRtt;
			double dLir2 = PRO_oOffSets[OFFSET_CHECK_COUNT - 1]._dRtt;
			
			// For example, round trips of 0.010 and 0.012 give a ratio of 1.2, which is above 1.1,
			// so every sample is dropped and collection starts again.
			if ((dLir2/dLor2) > PRO_dOffSetMaxVar) {
				OMMisc.OMtrace("cannot calculate offset, too much variance in max rtt (" + dLor2 + ", " + dLir2 + ")");
				clearOffsets();
				return;
			}
			
			/* check variance around middle elements in offset */
			
			double dMax = double.MinValue;
			double dMin = double.MaxValue;
			double dSum = 0;
			double dRtt = 0;
			
			for (int i=0; i<OFFSET_CHECK_COUNT; i++) {
				if (PRO_oOffSets[i]._dOffSet > dMax) {
					dMax = PRO_oOffSets[i]._dOffSet;
				}
				if (PRO_oOffSets[i]._dOffSet < dMin) {
					dMin = PRO_oOffSets[i]._dOffSet;
				}
				dSum += PRO_oOffSets[i]._dOffSet;
				dRtt += PRO_oOffSets[i]._dRtt;
			}
			
			if ((dMax/dMin) > PRO_dOffSetMaxVar) {
				OMMisc.OMtrace("cannot calculate offset, too much variance in offset (" + dMin + ", " + dMax + ")");
				clearOffsets();
				return;
				
			}
			
			// The marked offset is the plain mean of the checked samples. For example, 0.30, 0.31
			// and 0.32 give 0.31.
			PRO_dMarkedOffSet	= dSum/OFFSET_CHECK_COUNT;
			PRO_dOffSetRtt		= dRtt/OFFSET_CHECK_COUNT;
			PRO_bOffSetMarked	= true;
			OMMisc.OMtrace("calculated offset : " + PRO_dMarkedOffSet);
		}
		
		protected void updateTimeOffSet(int iCount, double dOffSet) {
			PRO_iTimeOffSets	+= iCount;
			// Adds a batch already averaged by the transport, weighted by its count. For example,
			// 3 samples at 0.5 add 1.5 to the total.
			PRO_dTotalOffSet	+= (dOffSet * (double)iCount);
			PRO_dLastOffSet		= dOffSet;
		}
		
		
		/*************************************************************************
		* FUNCTION
		*   timeOffsets
		* DESCRIPTION
		*   Returns number of time offset measurements made by the channel so far.
		* ARGUMENTS
		*	int : return total time offset measurements
		********************************************************************************/
		public int timeOffsets() {
			return PRO_iTimeOffSets;
		}
		/*************************************************************************
		* FUNCTION
		*   timeOffset
		* DESCRIPTION
		*   Returns the time offset between this plug-in and its verse.
		* ARGUMENTS
		*	double : the calculated total time offset or zero
		********************************************************************************/

		public double timeOffset() {
			if (PRO_bOffSetMarked) {
				return PRO_dMarkedOffSet;
			}
			else if (PRO_iTimeOffSets > 0) {
				// For example, a total of 1.5 over 3 measurements returns 0.5.
				return PRO_dTotalOffSet/PRO_iTimeOffSets;
			}
			return (double) 0;
		}
		/*************************************************************************
		* FUNCTION
		*   offsetMarked
		* DESCRIPTION
		*   Returns a bool indicating if the offset has been marked.
 		* ARGUMENTS
		*	void
		* RETURN VALUE
		*	bool		T/F
		********************************************************************************/
		public bool offsetMarked() {
			return PRO_bOffSetMarked;
		}
		
		public void setOffset(double dOffSet) {
			// A value set by hand also stops automatic marking until clearOffsets.
			PRO_dMarkedOffSet = dOffSet;
			PRO_bOffSetMarked = true;
		}
		/*************************************************************************
		* FUNCTION
		*   lastOffset
		* DESCRIPTION
		*   Returns the last observed time offset.
		* ARGUMENTS
		*	double: time offset
		********************************************************************************/
		public double lastOffset() {
			if (PRO_iTimeOffSets > 0) {
				return PRO_dLastOffSet;
			}
			return (double) 0;
		}
		/*************************************************************************
		* FUNCTION
		*   clearOffsets
		* DESCRIPTION
		*   Clears time offset measurements made by the channel so far.
		* ARGUMENTS
		*	void
		********************************************************************************/
		public void clearOffsets() {
			PRO_iTimeOffSets 	= 0;
			PRO_iOffSetElems 	= 0;
			PRO_dLastOffSet		= 0;
			PRO_dTotalOffSet	= 0;
			PRO_bOffSetMarked	= false;
			for (int i=0; i<PRO_oOffSets.Length; i++) {
				PRO_oOffSets[i] = null;
			}
		}
		
		protected internal bool procHeartBeat(OMNM oNm) {
			if (oNm.OMgetFieldCount(32767) == 0) {
				return false;
			}
			
			String sKey = oNm.OMgetDataString(32767, 0);
			// A message whose field 32767 matches the heartbeat key is handled here and reported
			// as consumed by returning true.
			if (sKey == null || PRO_sHeartBeatRq == null) {
				return false;
			}
			
			if (sKey.CompareTo(PRO_sHeartBeatRq) != 0) {
				return false;
			}
			
			updateTimeOffSet(oNm);
			return true;
		}
		/*************************************************************************
		* FUNCTION
		*   inRecoverTrace
		* DESCRIPTION
		*   Used to decide if traces should be logged during recovery.
		*
		* ARGUMENTS
		*	void
		********************************************************************************/

		protected internal bool inRecoverTrace() {
			if (PRO_iRecoverTrace == 0 && PRO_iRecoverTraceBatch == 0) {
				return true;
			}
			else if ((PRO_iRecoverAttempts % PRO_iRecoverTraceBatch) <= PRO_iRecoverTrace) {
				return true;
			}
			return false;
		}
		/*************************************************************************
		* FUNCTION
		*   setTraceEnv
		* DESCRIPTION
		*   Sets what amount of tracing will be performed during channel recovery.
 		*
		* ARGUMENTS
		*	void
		********************************************************************************/

		protected internal void setTraceEnv() {
			if (PRO_iRecoverTrace == 0 && PRO_iRecoverTraceBatch == 0) {
				return;
			}
			
			// For example, with 2 of every 10, attempts 0 and 1 keep tracing and attempts 2 to 9
			// have it turned off; then the cycle repeats.
			if ((PRO_iRecoverAttempts % PRO_iRecoverTraceBatch) < PRO_iRecoverTrace) {
				resetTraceEnv("MML_TRACE_BLACK_LISTING");
				resetTraceEnv("MML_TRACE_RESOLVER");
				resetTraceEnv("MML_TRACE_HOSTNAME");
				resetTraceEnv("MML_TRACE_DNS");
				resetTraceEnv("MML_TRACE_CERT_VALIDATION");
				resetTraceEnv("MML_TRACE_TIMED_DEVICE_OPENING");
				resetTraceEnv("MML_TRACE_CHANNEL_EVENT");
			}
			else {
				// Turned-off values are stored with a "_disabled" suffix so unsetTraceEnv can
				// restore the exact setting; values other than yes and no are left untouched.
				clearTraceEnv("MML_TRACE_BLACK_LISTING");
				clearTraceEnv("MML_TRACE_RESOLVER");
				clearTraceEnv("MML_TRACE_HOSTNAME");
				clearTraceEnv("MML_TRACE_DNS");
				clearTraceEnv("MML_TRACE_CERT_VALIDATION");
				clearTraceEnv("MML_TRACE_TIMED_DEVICE_OPENING");
				clearTraceEnv("MML_TRACE_CHANNEL_EVENT");
			}
		}
		
		protected void unsetTraceEnv() {
			resetTraceEnv("MML_TRACE_BLACK_LISTING");
			resetTraceEnv("MML_TRACE_RESOLVER");
			resetTraceEnv("MML_TRACE_HOSTNAME");
			resetTraceEnv("MML_TRACE_DNS");
			resetTraceEnv("MML_TRACE_CERT_VALIDATION");
			resetTraceEnv("MML_TRACE_TIMED_DEVICE_OPENING");
			resetTraceEnv("MML_TRACE_CHANNEL_EVENT");
		}
		
		protected void resetTraceEnv(String sEnv) {
			String sVal;
			if ((sVal = OMMisc.OMgetEnv(PRO_sEnvKey, sEnv))== null) {
				return;
			}
			else if (sVal.CompareTo("yes_disabled") == 0) {
				OMMisc.OMsetEnv(PRO_sEnvKey, sEnv, "yes");
			}
			else if (sVal.CompareTo("no_disabled") == 0) {
				OMMisc.OMsetEnv(PRO_sEnvKey, sEnv, "no");
			}
		}
		
		protected void clearTraceEnv(String sEnv) {
			String sVal;
			if ((sVal = OMMisc.OMgetEnv(PRO_sEnvKey, sEnv))== null) {
				return;
			}
			else if (sVal.CompareTo("yes") == 0) {
				OMMisc.OMsetEnv(PRO_sEnvKey, sEnv, "yes_disabled");
			}
			else if (sVal.CompareTo("no") == 0) {
				OMMisc.OMsetEnv(PRO_sEnvKey, sEnv, "no_disabled");
			}
		}
		
		/*
		 * retrieves the name of the transport device
		 */
		protected internal virtual String getTransport(int iIndex)
		{
			try
			{
				// Transport names are the channel name, "=>", then the device, so each device maps
				// to one transport name.
				return PRO_sChannel + "=>" + (String)PRO_oPhysDvList[iIndex];
			}
			catch (IndexOutOfRangeException)
			{
				throw OMErrors.OMcreate(11, this, "getTransport");
			}
			catch (ArgumentOutOfRangeException)
			{
				throw OMErrors.OMcreate(11, this, "getTransport");
			}
		}
		
		/*
		 * retrieves name of physical device
		 */
		
		protected internal virtual String getPhysicalDevice(int iIndex)
		{
			try
			{
				return (String)PRO_oPhysDvList[iIndex];
			}
			catch (IndexOutOfRangeException)
			{
				throw OMErrors.OMcreate(11, this, "getPhysicalDevice");
			}
			catch (ArgumentOutOfRangeException)
			{
				throw OMErrors.OMcreate(11, this, "getPhysicalDevice");
			}
		}
		
		/*
		 * creates a callback from CB object
		 */
		
		protected internal virtual OMStdCB createCB(String sEnc, String sCallback, int iType)
		{
			OMStdCB oCB = (OMStdCB)PRO_oVerse.OMgetCallbackEnc(sEnc).OMgetObject(sCallback);
			
			// Rejects a callback of the wrong kind: 4 for the stream callback and 5 for open and
			// close callbacks, as used by initOmneChannel.
			if (oCB.OMgetType() != iType)
			{
				throw OMErrors.OMcreate(6, this, "createCallback");
			}
			oCB.OMsetController(PRO_oVerse);
			return oCB;
		}
		
		
		/*
		 * disables and deletes the recovery timer used by this channel
		 */
		protected internal virtual void extinguishRcvryTimer(String sTimer)
		{
			// Recovery state is cleared before the timer is torn down, so the channel reads as
			// closed even if teardown fails.
			PRO_sRecoveryTimer	= null;
			PRO_bInRecovery		= false;
			
			extinguishTimer(sTimer);
		}
		
		/*
		 * disables and deletes named timer
		 */
		protected internal virtual void extinguishTimer(String sTimer)
		{
			// Returns early when the verse has no such device.
			if (PRO_oVerse.OMgetDeviceInState(sTimer, 8, 1, false) == null) {
				return;
			}
			
			// extinguish the anterior timer
			
			try
			{
				PRO_oVerse.OMdisableTimer(sTimer);
			}
			catch (OMException oOM1)
			{
				// Each step tolerates the codes that mean already done or already gone, so a timer
				// in any state can be torn down.
				if (oOM1.OMgetLastError() != 8 &&
					oOM1.OMgetLastError() != 7 && oOM1.OMgetLastError() != 11)
				{
					throw oOM1;
				}
			}
			
			try
			{
				PRO_oVerse.OMcloseTimer(sTimer);
			}
			catch (OMException oOM1)
			{
				if (oOM1.OMgetLastError() != 8 &&
					oOM1.OMgetLastError() != 7 &&
					oOM1.OMgetLastError() != 9 &&
					oOM1.OMgetLastError() != 11)
				{
					throw oOM1;
				}
			}
			
			try
			{
				PRO_oVerse.OMremoveTimer(sTimer);
			}
			catch (OMException oOM1)
			{
				if (oOM1.OMgetLastError() != 7 &&
					oOM1.OMgetLastError() != 11 &&
					oOM1.OMgetLastError() != 9)
				{
					throw oOM1;
				}
			}
		}
		
		// queue-specific, called in the recover section of close channel
		
		protected internal virtual void disableAndStopQueue()
		{
			try
			{
				PRO_oVerse.OMdisableQueue(PRO_sQueue);
			}
			catch (OMException oOM1)
			{
				if (oOM1.OMgetLastError() != 8 &&
					oOM1.OMgetLastError() != 7 &&
					oOM1.OMgetLastError() != 11)
				{
					throw oOM1;
				}
			}
			
			try
			{
				PRO_oVerse.OMcloseQueue(PRO_sQueue);
			}
			catch (OMException oOM1)
			{
				if (oOM1.OMgetLastError() != 8 &&
					oOM1.OMgetLastError() != 7 &&
					oOM1.OMgetLastError() != 11)
				{
					throw oOM1;
				}
			}
		}
		
		/*
		 * disables current transport client - sequenced close, called in close channel
		 */
		protected internal virtual void disableAndStopClient()
		{
			try
			{
				// Output is disabled before input, and the client is closed last.
				PRO_oVerse.OMdisableOutput(PRO_sCurTransport);
			}
			catch (OMException oOM1)
			{
				if (oOM1.OMgetLastError() != 8 &&
					oOM1.OMgetLastError() != 7 &&
					oOM1.OMgetLastError() != 11) {
					throw oOM1;
				}
			}
			
			try
			{
				PRO_oVerse.OMdisableInput(PRO_sCurTransport);
			}
			catch (OMException oOM1)
			{
				if (oOM1.OMgetLastError() != 8 &&
					oOM1.OMgetLastError() != 7 &&
					oOM1.OMgetLastError() != 11) {
					throw oOM1;
				}

			}
			
			try
			{
				PRO_oVerse.OMcloseClient(PRO_sCurTransport);
			}
			catch (OMException oOM1)
			{
				if (oOM1.OMgetLastError() != 8 &&
					oOM1.OMgetLastError() != 7 &&
					oOM1.OMgetLastError() != 11) {
					throw oOM1;
				}
			}
			finally
			{
				PRO_sCurTransport	= null;
				PRO_sCurPhysDv		= null;
				PRO_iCurDv			= 0;
				PRO_bSuspended		= false;
				
				if (PRO_bQueued)
				{
					disableAndStopQueue();
				}
				PRO_lChCloseCount++;
			}
		}
		
		protected internal virtual void disableInput()
		{
			try
			{
				PRO_oVerse.OMdisableInput(PRO_sCurTransport);
			}
			catch (OMException oOM1)
			{
				if (oOM1.OMgetLastError() != 8 &&
					oOM1.OMgetLastError() != 7 &&
					oOM1.OMgetLastError() != 11) {
					throw oOM1;
				}
			}
		}
		
		protected internal virtual void enableInput() {
			try
			{
				PRO_oVerse.OMenableInput(PRO_sCurTransport);
			}
			catch (OMException oOM1)
			{
				if (oOM1.OMgetLastError() != 8 &&
					oOM1.OMgetLastError() != 7 &&
					oOM1.OMgetLastError() != 11) {
					throw oOM1;
				}
			}
		}
		
		
		
		/*
		 * deletes the queue store file
		 */
		protected internal void deleteStore() {
			if (PRO_oMsgStore != null) {
				PRO_oMsgStore.OMdelete();
			}
			PRO_oMsgStore = null;
		}

		/*
		 * registers the channel's callbacks and admin pages
		 */
		
		protected internal virtual void addCallbacks(OMEnc oCallbackEnc) {
			addIfAbsent(oCallbackEnc, "omnechannel_finish_open_callback");
			addIfAbsent(oCallbackEnc, "omnechannel_queue_callback");
			addIfAbsent(oCallbackEnc, "omnechannel_salvager_callback");
			addIfAbsent(oCallbackEnc, "omnechannel_start_close_callback");
			addIfAbsent(oCallbackEnc, "omnechannel_stream_callback");
			addIfAbsent(oCallbackEnc, METRICS_TIMER_CB);
			addIfAbsent(oCallbackEnc, HEARTBEAT_TIMER_CB);
			addIfAbsent(oCallbackEnc, USER_TIMER_CB);
			addIfAbsent(oCallbackEnc, "OmneChannelRqRpCB");
		}
		
		protected internal virtual void addPages(OMEnc oPageEnc) {
			addIfAbsent(oPageEnc, "display_channel_info");
			addIfAbsent(oPageEnc, "display_channel_meters");
			addIfAbsent(oPageEnc, "display_channel_rates");
			addIfAbsent(oPageEnc, "reset_channel_meters");
			addIfAbsent(oPageEnc, "display_open_messages");
			addIfAbsent(oPageEnc, "display_close_messages");
			addIfAbsent(oPageEnc, "open_channel");
			addIfAbsent(oPageEnc, "close_channel");
			addIfAbsent(oPageEnc, "add_channel_transport");
			addIfAbsent(oPageEnc, "remove_channel_transport");
			addIfAbsent(oPageEnc, "change_channel_recover_frequency");
			addIfAbsent(oPageEnc, "change_channel_init_recover_frequency");
			addIfAbsent(oPageEnc, "enable_channel_throttling");
			addIfAbsent(oPageEnc, "disable_channel_throttling");
			addIfAbsent(oPageEnc, "suspend_channel_input");
			addIfAbsent(oPageEnc, "resume_channel_input");
			addIfAbsent(oPageEnc, "clear_open_messages");
			addIfAbsent(oPageEnc, "clear_close_messages");
			addIfAbsent(oPageEnc, "enable_channel_broadcast");
			addIfAbsent(oPageEnc, "disable_channel_broadcast");
			addIfAbsent(oPageEnc, "set_input_clone");
			addIfAbsent(oPageEnc, "set_output_clone");
			addIfAbsent(oPageEnc, "unset_input_clone");
			addIfAbsent(oPageEnc, "unset_output_clone");
			addIfAbsent(oPageEnc, "send_channel_data");
			addIfAbsent(oPageEnc, "enable_channel_heartbeat");
			addIfAbsent(oPageEnc, "disable_channel_heartbeat");
			addIfAbsent(oPageEnc, "set_heartbeat_request");
			addIfAbsent(oPageEnc, "set_channel_enc");
			addIfAbsent(oPageEnc, "unset_channel_enc");
			addIfAbsent(oPageEnc, "send_self_data");
			addIfAbsent(oPageEnc, "enable_tracing_channel_meters");
			addIfAbsent(oPageEnc, "disable_tracing_channel_meters");
			addIfAbsent(oPageEnc, "set_channel_recovery_trace");
			addIfAbsent(oPageEnc, "clear_channel_recovery_trace");
			addIfAbsent(oPageEnc, "set_channel_env_key");
			addIfAbsent(oPageEnc, "set_channel_high_watermark_bytes");
			addIfAbsent(oPageEnc, "set_channel_low_watermark_bytes");
			addIfAbsent(oPageEnc, "set_channel_high_watermark_msgs");
			addIfAbsent(oPageEnc, "set_channel_low_watermark_msgs");
		}
		
		/// <summary>
		/// Adding a name twice (code 8) is ignored, so several channels can share one
		/// encyclopaedia.
		/// </summary>
		protected internal void addIfAbsent(OMEnc oEnc, String sLexRef) {
			try
			{
				oEnc.OMaddPageRef(sLexRef);
			}
			catch (OMException oOM1)
			{
				if (oOM1.OMgetLastError() != 8)
				{
					throw oOM1;
				}
			}
		}
		
		/*
		 * adds a channel initialization message (open, close)
		 */
		
		protected internal virtual void addInitMsg(OMNM oNm, int iWhen)
		{
			OMByteBuffer oBuf			= new OMByteBuffer();
			OMMessage oMsg				= oNm.OMwriteMsg();
			
			// Open and close messages are counted in separate meters.
			if (iWhen == EV_OPEN)
				measure(oMsg, PRO_oOpenMeters);
			else
				measure(oMsg, PRO_oCloseMeters);
			
			oBuf.OMappend(oMsg.OMgetBuffer());
			
			if (iWhen == EV_OPEN)
			{
				// Open messages are kept for later opens and also sent at once if a transport is
				// open. Send failures are ignored, so the message stays stored.
				PRO_oOpenMsgList.Add(oMsg);
				PRO_oOpenBuffer.OMappend(oBuf);
				
				// send the message if there is a transport
				
				if (PRO_sCurTransport != null)
				{
					try
					{
						sendMsg(oNm);
					}
					catch (OMException)
					{
					}
				}
			}
			else if (iWhen == EV_CLOSE)
			{
				PRO_oCloseMsgList.Add(oMsg);
				PRO_oCloseBuffer.OMappend(oBuf);
			}
		}
		/*************************************************************************
		* FUNCTION
		*   measure
		* DESCRIPTION
		*   Measures the channel open statistics.
		* ARGUMENTS
		*   OMMessage : message to log
		*	OmneChannelMeters : meter to update
		********************************************************************************/
		protected internal void measure(OMMessage oMsg, OmneChannelMeters oMeters)
		{
			OMNM oNm = new OMNM(oMsg);
			
			// examine each message
			
			for (bool loop=oNm.OMfirst(); loop; loop=oNm.OMnext())
			{
				// The length of the current message inside the OMNM, not the whole buffer.
				long lLen = oNm.OMgetCurMsgLen();
				if (lLen > oMeters.getLargestMsgSent())
				{
					oMeters.setLargestMsgSent(lLen);
				}
				
				if (oNm.OMgetFieldCount(32767) > 0)	// a response
				{
					oMeters.incRpsSent();
				}
				else if (oNm.OMgetFieldCount(0) > 0) // a possible request
				{
					if (oNm.OMgetDataItem(0, 0) != null) // explicit request
					{
						oMeters.incRqsSent();
					}
					else	// implicit request
					{
						oMeters.incImplicitRqsSent();
					}
				}
				else	// something else
				{
					oMeters.incElseSent();
					if (oNm.OMgetNumberOfFields() == 0)
					{
						oMeters.incEmptySent();
					}
				}
				
				oMeters.incMsgsSent();
				oMeters.OMincBytesSent(lLen);
			}
		}
		
		/*
		 * calls the user-supplied connection listener on a state change
		 */
		
		protected internal void notifyCaller(String sDevice, int iWhere, int iEvent)
		{
			// call client callback - always poll the flag since it only pertains to
			// invoking client-supplied callbacks - bailing if another thread is blocked on
			// an event
			
			if (PRO_oConnectionListener != null)
			{
				// Set only while the listener runs so openChannel and closeChannel can detect
				// re-entry. Listener exceptions are ignored.
				PRO_iWhere = iWhere;
				try
				{
					PRO_oConnectionListener.statusChange(new OMConnectionEvent(sDevice, iEvent));
				}
				catch (Exception) {
				}
				finally
				{
					PRO_iWhere = 0;
				}
			}
		}
		
		/*
		 * a snapshot of current queue meters
		 */
		
		protected internal OMQueueMeters getQueueMeters()
		{
			if (PRO_sQueue == null)
			{
				throw OMErrors.OMcreate(11, this, "getQueueMeters");
			}
			
			// The device is looked up by the queue name.
			return ((OMQueueDeviceInfo)PRO_oVerse.OMgetDeviceInState(PRO_sQueue, 8, 4, false)).OMgetQueueMeters();
		}

		protected internal void queueToDisk(OMMessage oMsg) {
			if (PRO_oMsgStore == null) {
				// Each new store gets a fresh name from the counter so it never collides with one
				// being replaced.
				PRO_oMsgStore = new OMMsgStore(PRO_sChannel + "_data_queue_" + PRO_lDataQueueNum++);
			}
			PRO_oMsgStore.OMputRec(PRO_lRecNum, oMsg.OMgetBuffer());
			PRO_lRecNum++;
			PRO_bRedirect = true;
		}
		
		protected internal void fillQueue() {
			if (!PRO_bRedirect || PRO_oMsgStore == null) {
				return;
			}
			
			OMMsgStoreEntry oMSE;
			OMMessage oMsg;
			OMMsgStore oMS = null;
			
			/* get total # of records in the store */
			
			long lRecs = ((OMStoreMeters)PRO_oMsgStore.OMgetMeters()).OMgetStores();
			long lCounter = 0;
			long lTotal = 0;

			/* dump messages from store file to queue, keep the rest */
			
			oMSE = PRO_oMsgStore.OMgetFirstRec();
			while (oMSE != null) {
				oMsg = new OMMessage(oMSE.OMgetBuf(), true);
				lTotal += oMsg.OMgetMsgLen();
				PRO_oVerse.OMaddToQueue(PRO_sQueue, oMsg);
				lCounter++;
				// Stops once the moved bytes reach the disk threshold. For example, with a
				// 1000-byte threshold and 400-byte messages, three messages move (1200 bytes) and
				// the rest wait.
				if (lTotal >= PRO_lDiskThreshold) {
					break;
				}
				oMSE = PRO_oMsgStore.OMgetNextRec();
			}
			
			// Record numbers restart at zero for whatever store is used next.
			PRO_lRecNum = 0;

			// The leftover records are copied into a new store and the old one is deleted; if
			// nothing is left, the store is reset and redirection ends.
			if (lCounter < lRecs) {
				oMS = new OMMsgStore(PRO_sChannel + "_data_queue_" + PRO_lDataQueueNum++);
				while ((oMSE = PRO_oMsgStore.OMgetNextRec()) != null) {
					oMS.OMputRec(PRO_lRecNum, oMSE.OMgetBuf());
					PRO_lRecNum++;
				}
				PRO_oMsgStore.OMdelete();
				PRO_oMsgStore = oMS;
			}
			else {
				PRO_oMsgStore.OMreset();
				PRO_bRedirect = false;
			}
		}
		
		~OmneChannel() {
			// The finalizer runs clean, which returns at once if the channel was already cleaned.
			Finalizer();
		}
		
		protected internal virtual void Finalizer() {
			// Exceptions are swallowed so finalization can never throw.
			try {
				clean();
			}
			catch (Exception ) {
				// don't rethrow since its the end of the world
			}
		}
	}
}
