/*
 * Timer callback that, on each OMcall, raises OnCalcElapsed with false and then sends window
 * message 1036 to the handle of the OmneConnDetails passed as context; ResetAllTimes raises the
 * same event with true.
 */
namespace com.welteno.gallero
{
	using com.prideren.omne.om;
	using System;

	public class ElpTimer : OMTimerCallback
	{
		public delegate void OnCalcElapsedHandler(bool bReset);
		public static event OnCalcElapsedHandler OnCalcElapsed;

		public ElpTimer() { }

		public void ResetAllTimes()
		{
			if (OnCalcElapsed != null)
				OnCalcElapsed(true);
		}

		/// <summary>
		///OMTimerCallback interface implementation... 
		///Don't call this function directly... 
		/// </summary>
		public void OMcall(System.String sDeviceName, System.Object oContext) 
		{
			if (OnCalcElapsed != null)
				OnCalcElapsed(false);

			OmneConnDetails oConnDet = (OmneConnDetails)oContext;
			User32Local.SendMessage(oConnDet.Handle, 1036, IntPtr.Zero, IntPtr.Zero); 
		}
	}//end of ElpTimer class...
}
