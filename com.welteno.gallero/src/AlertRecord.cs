using System;
using System.Windows.Forms;

using Xceed.Grid;

using com.prideren.omne;


namespace com.welteno.gallero
{   
	/// <summary>
    /// Base object that stores Alert specific level data for a specific IB_ID , SMAC and Account combination
	/// </summary>
    [System.Serializable()]
    public class AlertRecord : BaseRecord
	{
		#region PUBLIC MEMBERS

		/// <summary>
		/// Constructor seeding the record
		/// </summary>
		/// <returns>void</returns>
        public AlertRecord()
        {
            try
            {
                // Sized by AlertDataPos fields; construction errors are only logged.
                PRO_sData = new String[typeof(AlertDataPos).GetFields().Length];
                this.Init();
            }
            catch (Exception exc) { AppMain.PUB_oCommonFuns.addToLog(exc); }
        }
		#endregion
	}
}
