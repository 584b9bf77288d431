using System;
using System.Windows.Forms;

using Xceed.Grid;


using com.prideren.omne;

using Microsoft.VisualBasic.FileIO;
using Xceed.Grid.Editors;
using Xceed.Grid.DataCards;


namespace com.welteno.gallero
{
    /// <summary>
    /// Base object that stores Cleared Futures data for a specific cleared_futures_id
    /// </summary>
    [System.Serializable()]
    public class CFRecord : BaseRecord
    {
        #region PUBLIC MEMBERS

        /// <summary>
        /// Constructor for seeding the record
        /// </summary>
        /// <returns>void</returns>
        public CFRecord()
        {
            try
            {
                // One slot per field of CFDataPos, filled by Init.
                PRO_sData = new String[typeof(CFDataPos).GetFields().Length];
                this.Init();
            }
            catch (Exception exc) { AppMain.PUB_oCommonFuns.addToLog(exc); }
        }
        #endregion
    }
}
