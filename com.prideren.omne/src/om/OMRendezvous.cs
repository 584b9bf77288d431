using System;

namespace com.prideren.omne.om
{

/// <summary>
/// A Rendezvous lets multiple threads "sig-wait" on the value of
/// its internal int semaphore.  The semaphore is locked.
/// </summary>

public class OMRendezvous : OMPrimal
{
	/* the semphore */
	private int PRI_iSemaphore;

	/* constructors */
	public OMRendezvous() : base()
	{
		PRI_iSemaphore = 0;
	}

	public OMRendezvous(int iValue) : base()
	{
		PRI_iSemaphore = iValue;
	}

	/* set the current value of the semaphore */
	public virtual void OMset(int iValue)
	{
		lock(this)
		{
			PRI_iSemaphore = iValue;
		}
	}

	/* If the value of the semaphore is less than iNeed, the thread calling
	   signal blocks until the value of the semaphore is greater or
	   equal to iNeed.  Upon exiting it adds iChange to the value of
	   the semaphore.  All semaphore locks are released.  Then if bSignal is
	   true, ALL waiting threads are notified. */
	public virtual void OMsignal(int iNeed, int iChange, bool bSignal)
	{
		lock(this)
		{
			while (true)
			{
				if (PRI_iSemaphore >= iNeed)
				{
					break;
				}

				try
				{
					// Wait gives up the lock while blocked; after waking, the loop checks the
					// value again, since PulseAll wakes every waiter and another may have taken
					// the change.
					System.Threading.Monitor.Wait(this);
				}
				catch (System.Threading.ThreadInterruptedException)
				{}
			}

			PRI_iSemaphore += iChange;

			if (bSignal)
			{
				System.Threading.Monitor.PulseAll(this);
			}
		}
	}

	/* Adds iChange to the value of the semaphore without waiting.
	   Then if bSignal is true, ALL waiting threads are notified. */
	public virtual void OMsignal(int iChange, bool bSignal)
	{
		lock(this)
		{
			PRI_iSemaphore += iChange;

			if (bSignal)
			{
				System.Threading.Monitor.PulseAll(this);
			}
		}
	}

	/* if lTimeOut is < 0 then this method blocks indefinitely
	   if lTimeOut is == 0 then this method returns immediately
	   that is, you can poll the state of the rendezvous this way. */
	public virtual bool OMsignalTimed(int iNeed, int iChange, bool bSignal, long lTimeOut)
	{
		lock(this)
		{
			bool done = false;

			DateTime oStart = System.DateTime.Now;
			DateTime oNow;
			long lDiffTime = 0;

			while (done == false)
			{
				if (PRI_iSemaphore < iNeed)
				{
					/* if the timeout is < 0 then treat it as 'forever' */

					if (lTimeOut >= 0 && lDiffTime >= lTimeOut)
					{
						break;
					}

					try
					{
						if (lTimeOut < 0)
						{
							System.Threading.Monitor.Wait(this);
						}
						else
						{
							// Waits only for the time left; with a timeout of 0 the check before
							// this returns false at once without waiting.
							System.Threading.Monitor.Wait(this, System.TimeSpan.FromMilliseconds(lTimeOut - lDiffTime));
						}
					}
					catch (System.Threading.ThreadInterruptedException)
					{}

					oNow = System.DateTime.Now;
					// Measured with wall-clock DateTime.Now, so a clock change can make the wait
					// shorter or longer.
					lDiffTime = (long)(oNow.Subtract(oStart)).TotalMilliseconds;
					/* ok, we waited, lets loop around to see if thats what woke us up
					   and reset the difftime counter */
				}
				else
				{
					done = true;

					PRI_iSemaphore += iChange;
				}
			}

			if (done == false)
			{
				return false;
			}

			if (bSignal)
			{
				System.Threading.Monitor.PulseAll(this);
			}

			return true;
		} /* end of lock */
	}

	/* convenient for use as a rendezvous: */
	public virtual void OMsignalAndReset(int iNeed, bool bSignal)
	{
		lock(this)
		{
			while (true)
			{
				if (PRI_iSemaphore >= iNeed)
				{
					break;
				}

				try
				{
					System.Threading.Monitor.Wait(this);
				}
				catch (System.Threading.ThreadInterruptedException)
				{}
			}

			// Sets the value to 0 instead of subtracting, so every count above iNeed is dropped as
			// well.
			PRI_iSemaphore = 0;

			if (bSignal)
			{
				System.Threading.Monitor.PulseAll(this);
			}
		}
	}

	public override string ToString()
	{
		lock(this)
		{
			return "rendezvous<" + this.GetHashCode().ToString() + "> value=" + PRI_iSemaphore.ToString();
		}
	}
}
}
