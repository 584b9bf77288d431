using System;
using System.Windows.Forms;

using Xceed.Grid;

using com.prideren.omne;

using Xceed.Grid.Editors;
using Microsoft.VisualBasic.FileIO;

namespace com.welteno.gallero
{
    /// <summary>
    /// Base object that stores SMAC product level data for a specific IB_ID, CleraingID ,SMAC_ID and product combination.
    /// </summary>
    [Serializable]
    public class SMACProductRecord : BaseRecord
    {
        #region PUBLIC MEMBERS

        /// <summary>	
        /// Constructor for seeding the record
        /// </summary>
        /// <returns>void</returns>
        public SMACProductRecord()
        {
            try
            {
                // One slot per field of SMACProductDataPos; Init runs after allocation.
                PRO_sData = new String[typeof(SMACProductDataPos).GetFields().Length];
                this.Init();
            }
            catch (Exception exc) { AppMain.PUB_oCommonFuns.addToLog(exc); }
        }
        #endregion
    }    
}//namespace
