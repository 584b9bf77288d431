using System;

namespace com.prideren.omne.om
{

/// <summary>
/// Timers/Handlers/Callbacks stuff:<BR>
/// This thread's job is to recover timers which have an unknown state.
/// Timers ARE recovered by using the functions:<BR>
/// OMcloseTimer, and OMopenTimer. <P>
/// The function OMcloseServer in theory handles the trigger of wayward
/// handler threads for this server. <P>
/// If OMEnableTimer throws an error because the timer is enabled on close...
/// OMCloseTimer has the responsibility to do a blocking call to stop the
/// callback.  If this doesnt happen then the recovery thread will cause
/// havoc by closing the device when its still busy.<P>
/// 
/// Serious problems may occur if OMCloseServer is called whilst handling
/// a timer callback. <P>
/// </summary>

internal class OMReaper : OMPrimal
{

	protected internal OMNEVerse PRO_oVerse;
	protected internal System.Threading.Thread PRO_oThread;
	protected internal bool PRO_bOkToRun;
	protected internal OMRendezvous PRO_oTrigger;

	/// <summary>
	/// Creates a new OMReaper with the name "grim reaper".
	/// It is created at the reaper priority as a background thread. <P>
	/// Postcondition : THIS object is created. It is started immediately.
	/// </summary>
	/// <param name="oVerse"> The verse which this reaper works for. </param>
	/// <exception cref="OMException"> 11 -> null verse. </exception>
	public OMReaper(OMNEVerse oVerse) : base()
	{
		if (oVerse == null)
		{
			throw OMErrors.OMcreate(11, this, "OMReaper");
		}
		string sName = "grim reaper";
		PRO_bOkToRun = true;
		PRO_oVerse = oVerse;
		PRO_oTrigger = new OMRendezvous();
		PRO_oThread = new System.Threading.Thread(new System.Threading.ThreadStart(Run));
		PRO_oThread.Name = sName;
		OMMisc.OMaddToProcGroup(PRO_oThread);
		PRO_oThread.Priority = OMTags.REAPER_PRIORITY;
		PRO_oThread.IsBackground = true;
		PRO_oThread.Start();
	}

	/// <summary>
	/// Adds 1 to the trigger and wakes the thread, which in Run waits for at least 1 and takes 1
	/// back, so triggers made while it is busy each cause one more pass.
	/// </summary>
	public virtual void OMtrigger()
	{
		PRO_oTrigger.OMsignal(0, 1, true);
	}

	public virtual void OMstop()
	{
		// Clears the flag before triggering so the woken thread leaves its loop instead of waiting
		// again.
		PRO_bOkToRun = false;
		OMtrigger();
	}

	protected internal virtual void recoverDevices()
	{
		System.Collections.IEnumerator oItr = null;
		OMDeviceInfo oInfo = null;
		OMIODeviceInfo oIOInfo = null;
		string sName = null;
		bool bNewSet = true;
		bool bMore = true;

		while (bMore)
		{
			if (bNewSet == true)
			{
				// Re-enumerates from the start after any change to the device list, since the old
				// enumerator cannot be used once devices are added or removed.
				oItr = PRO_oVerse.OMgetDeviceList().GetEnumerator();
				bNewSet = false;
			}

			if (oItr.MoveNext() == false)
			{
				/* no more, exit while loop. */
				bMore = false;
			}
			else
			{
				oInfo = (OMDeviceInfo) oItr.Current;

				// Only the type and recovery flag are checked under the device lock; the recovery
				// steps below run without it.
				lock (oInfo)
				{
					if (oInfo.OMgetType() != 2 || oInfo.OMgetRecoveryFlag() == false)
					{
						continue; /* do next while loop pass */
					}
				}

				oIOInfo = (OMIODeviceInfo) oInfo;

				if (oIOInfo.OMgetIOType() == 1)
				{
					try
					{
						try
						{
							PRO_oVerse.OMdisableInput(oIOInfo.OMgetDeviceName());
						}
						catch (System.Exception)
						{
							/* don't care about any errors */
						}

						try
						{
							PRO_oVerse.OMdisableOutput(oIOInfo.OMgetDeviceName());
						}
						catch (System.Exception)
						{
							/* don't care about any errors */
						}

						if (oIOInfo.OMgetSalvager() == null || oIOInfo.OMgetSalvager().Length == 0)
						{
							// Without a salvager no recovery timer is made, and the recovery flag
							// stays set, so the device is looked at again on every pass.
							continue;
						}

						sName = oIOInfo.OMgetDeviceName() + ":recover";

						// Removes any earlier recovery timer with the same name first, so
						// OMaddTimer does not find one already there.
						extinguishTimer(sName);

						try
						{
							PRO_oVerse.OMaddTimer(sName, oIOInfo.OMgetDeviceName(), oIOInfo.OMgetRecoverFrequency(), "callbacks_encyclopaedia", oIOInfo.OMgetSalvager(), null, null, oIOInfo.OMgetContext());
							PRO_oVerse.OMopenTimer(sName);
							PRO_oVerse.OMenableTimer(sName);
						}
						catch (OMException oE)
						{
							throw oE;
						}
						OMMisc.OMlog("A timer device " + sName + " has been established to attempt recovery every " + oIOInfo.OMgetRecoverFrequency().ToString() + " milliseconds.");
						// A timer was added to the device list, so the list is walked again from
						// the start.
						bNewSet = true;
					}
					catch (OMException oException)
					{
						OMMisc.OMlog(ToString() + " : " + oException);
					}

					/* Clear recovery flag */
					oIOInfo.OMclearRecoveryFlag();

					continue; /* do next while loop pass */
				}
				else if (oIOInfo.OMgetIOType() == 2)
				{
					try
					{
						PRO_oVerse.OMdisableInput(oIOInfo.OMgetDeviceName());
					}
					catch (System.Exception)
					{
						/* don't care about any errors */
					}

					try
					{
						PRO_oVerse.OMdisableOutput(oIOInfo.OMgetDeviceName());
					}
					catch (System.Exception)
					{
						/* don't care about any errors */
					}

					try
					{
						// Servers are not restarted here: the device is closed and removed, and
						// its recovery flag is not cleared unless the removal fails.
						PRO_oVerse.OMcloseServer(oIOInfo.OMgetDeviceName());
					}
					catch (System.Exception)
					{
					}

					try
					{
						PRO_oVerse.OMremoveServer(oIOInfo.OMgetDeviceName());
					}
					catch (OMException oException)
					{
						OMMisc.OMlog(ToString() + " : " + oException);
						oIOInfo.OMclearRecoveryFlag();
					}
					finally
					{
						/* ALWAYS do this finally */

						/* has to be removed before open called. */
						bNewSet = true;
					}

					continue; /* do next while loop pass */
				}

				/* Clear recovery flag */
				oIOInfo.OMclearRecoveryFlag();
			} /* end of else statement of if(oItr.MoveNext()==false) */
		} /* end of while loop */
	}

	public void Run()
	{
		while (PRO_bOkToRun)
		{
			// Blocks until OMtrigger or OMstop has raised the count to 1, then takes that 1 back.
			PRO_oTrigger.OMsignal(1, -1, false);

			try
			{
				recoverDevices();
			}
			catch (System.SystemException oSysException)
			{
				OMMisc.OMlog(ToString() + "(" + System.Threading.Thread.CurrentThread + ") RuntimeException : " + oSysException);
			}
			catch (System.ApplicationException oError)
			{
				OMMisc.OMlog(ToString() + "(" + System.Threading.Thread.CurrentThread + ") Error : " + oError);
			}
			catch (System.Exception oException)
			{
				OMMisc.OMlog(ToString() + "(" + System.Threading.Thread.CurrentThread + ") Exception : " + oException);
			}
		} /* end of while(PRO_bOkToRun) */

		OMMisc.OMremoveFromProcGroup(System.Threading.Thread.CurrentThread);
	} /* end of Run() method */

	protected internal void extinguishTimer(string sTimer)
	{
		/* do nothing if the timer is not accessible */
		if (PRO_oVerse.OMgetDeviceInState(sTimer, 8, 1, false) == null)
		{
			return;
		}

		try
		{
			PRO_oVerse.OMdisableTimer(sTimer);
		}
		catch (OMException oE)
		{
			// Each step ignores the listed error codes, so a timer that is already disabled,
			// closed or gone still moves through the later steps; any other error stops removal.
			if (oE.OMgetLastError() != 8 && oE.OMgetLastError() != 7 && oE.OMgetLastError() != 11)
			{
				throw oE;
			}
		}

		try
		{
			PRO_oVerse.OMcloseTimer(sTimer);
		}
		catch (OMException oE)
		{
			if (oE.OMgetLastError() != 8 && oE.OMgetLastError() != 7 && oE.OMgetLastError() != 9 && oE.OMgetLastError() != 11)
			{
				throw oE;
			}
		}

		try
		{
			PRO_oVerse.OMremoveTimer(sTimer);
		}
		catch (OMException oE)
		{
			if (oE.OMgetLastError() != 7 && oE.OMgetLastError() != 11 && oE.OMgetLastError() != 9)
			{
				throw oE;
			}
		}
	}
}
}
