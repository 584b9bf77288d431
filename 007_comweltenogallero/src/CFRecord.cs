using System;
using System.Windows.Forms;

using Xceed.Grid;


using com.prideren.omne;

using com.prideren.omne.sch;
using com.prideren.omne.gui;
using com.prideren.omne.admin;
using Microsoft.VisualBasic.FileIO;
using Xceed.Grid.Editors;
using Xceed.Grid.DataCards;

using com.prideren.omne.plugin;
using WeltenoBaseTypes;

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
