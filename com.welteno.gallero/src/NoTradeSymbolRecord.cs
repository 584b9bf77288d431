using System;
using System.Windows.Forms;

using Xceed.Grid;

using com.prideren.omne;
using System.Reflection;

using Microsoft.VisualBasic.FileIO;
using Xceed.Grid.Editors;
using Xceed.Grid.DataCards;


namespace com.welteno.gallero
{    
	/// <summary>
    /// Base object that stores no trade symbol level data for a specific firm, ib_id and symbol_exchange combination
	/// </summary>
    [Serializable]
    public class NoTradeSymbolRecord : BaseRecord
	{
		#region PUBLIC MEMBERS

		/// <summary>
		/// Constructor seeding and initializing the record
		/// </summary>
		/// <returns>void</returns>
        public NoTradeSymbolRecord()
        {
            try
            {
                // One slot per field of NoTradeSymbolDataPos; Init fills it.
                this.PRO_sData = new String[typeof(NoTradeSymbolDataPos).GetFields().Length];
                this.Init();
            }
            catch (Exception exc) { AppMain.PUB_oCommonFuns.addToLog(exc); }
        }
		#endregion
	}
}
