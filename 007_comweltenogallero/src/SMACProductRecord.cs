using System;
using System.Windows.Forms;

using Xceed.Grid;

using com.prideren.omne;
using com.prideren.omne.sch;
using com.prideren.omne.gui;
using com.prideren.omne.admin;

using com.prideren.omne.omnet.depmsg;
using com.prideren.omne.plugin;
using Xceed.Grid.Editors;
using WeltenoBaseTypes;
using OmneCache;
using Microsoft.VisualBasic.FileIO;
using com.prideren.omne.adm;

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
