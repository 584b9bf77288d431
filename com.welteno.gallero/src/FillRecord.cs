using System;
using System.Timers;

using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

using com.prideren.omne;

using System.Reflection;

namespace com.welteno.gallero
{
	/// <summary>
	/// Base object that stores FILL data for the given order_id
	/// </summary>
	[Serializable]
	public class FillRecord : BaseRecord
	{
		/// <summary>
		/// constructor to seed the record
		/// </summary>
		/// <returns>void</returns>
        public FillRecord()
        {
            try
            {
                // The array gets one slot per public field of FillDataPositions, so adding a field
                // there grows every record; Init runs after the array exists. Failures are logged,
                // not thrown.
                PRO_sData = new string[typeof(FillDataPositions).GetFields().Length];
                Init();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
	}
}
