namespace com.prideren.omne.om {
    /// <summary>
    /// Management of message - communication status variables
    /// </summary>
    public class OMStatus: OMPrimal {

        public const int DEVICE_CLOSED = 2;
        public const int DEVICE_OPEN_IN_PROGRESS = 3;
        public const int DEVICE_FINISH_OPEN_IN_PROGRESS = 4;
        public const int DEVICE_OPEN = 5;
        public const int DEVICE_START_CLOSE_IN_PROGRESS = 6;
        public const int DEVICE_CLOSE_IN_PROGRESS = 7;
        public const int DEVICE_STATE_ANY = 8;
        /// <value>blocking and waking up control mechanism</value>
        private OMRendezvous PRI_oBlock;
        /// <value> specifies whether status indication is allowed </value>
        private bool PRI_bEnabled;
        /// <value> set to true when a critical section is entered</value>
        private bool PRI_bLocked;
        /// <value> current device state </value>
        private int PRI_iState;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public OMStatus() 
		{
			PRI_bLocked = false;
			PRI_bEnabled = false;
			PRI_iState = DEVICE_CLOSED;
			PRI_oBlock = new OMRendezvous();
        } 

        /// <summary>
        /// Gets the current state of this device
        /// </summary>
        public virtual int OMgetState() 
        {
            lock (this) 
            {
                return PRI_iState;
            }
        }
		
        /// <summary>
        /// Sets the current state of this device
        /// </summary>
        public virtual void  OMsetState(int iState) 
        {
            lock (this) 
            {
                PRI_iState = iState;
            }
        }
		
        /// <summary>
        /// Entering a critical section
        /// </summary>
        public virtual bool  OMlock() 
		{
			/* Make a blocking call to complete I/O if there's any */
			PRI_oBlock.OMsignal(0, 0, false);
			lock (this) 
			{
				if (PRI_bLocked) 
				{
					return false;
				}
				/* remove old signal */
				PRI_oBlock.OMset(-1);
				PRI_bLocked = true;
				return true;
			}
        }
		
        /// <summary>
        /// Leaving a critical section
        /// </summary>
        public virtual bool  OMunlock() 
		{
			lock (this) 
			{
				if (!PRI_bLocked) 
				{
					return false;
				}
				PRI_oBlock.OMsignal(-1, 1, true);
				PRI_bLocked = false;
				return true;
			}
        }
		
        /// <summary> Returns whether the message-communication status is enabled.</summary>
        public virtual bool  OMisEnabled() 
		{
			lock (this) 
			{
				return PRI_bEnabled;
			}
        }
		
        /// <summary> Enables the message-communication status.</summary>
        public virtual void  OMsetEnable() 
		{
			lock (this) 
			{
				PRI_bEnabled = true;
			}
        }
		
        /// <summary>
        /// Disables the message-communication status.
        /// </summary>
        public virtual void  OMsetDisable() 
		{
			lock (this) 
			{
				PRI_bEnabled = false;
			}
        }
    }
}
