/*
 * Timer callback that calls SendMessage with message 1046 and zero parameters on the handle from
 * its context.
 */
using System;

using com.prideren.omne.om;

namespace com.welteno.gallero
{
	class ChartTimer : OMTimerCallback, OMCallback
	{
		#region OMTimerCallback Members

		public void OMcall(string sDeviceName, object oContext)
		{
			// Any context other than OmneConnDetails throws here.
			OmneConnDetails oConnDetails = (OmneConnDetails)oContext;
			User32Local.SendMessage(oConnDetails.Handle, 1046, System.IntPtr.Zero, System.IntPtr.Zero);
		}

		#endregion
	}


}
