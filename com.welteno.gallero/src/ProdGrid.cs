using System;
using System.Windows.Forms;

using Xceed.Grid;

using com.prideren.omne;

using Microsoft.VisualBasic.FileIO;
using Xceed.Grid.Editors;
using Xceed.Grid.DataCards;

using Xceed.Editors;

namespace com.welteno.gallero
{
    /// <summary>
    /// Base object that stores IB product level data for a specific IB_ID and product combination.
    /// </summary>
    [System.Serializable()]
    public class IBProductRecord : BaseRecord
    {
        #region PUBLIC MEMBERS

        /// <summary>        
        /// Constructor seeding the record
        /// </summary>
        /// <returns>void</returns>
        public IBProductRecord()
        {
            try
            {
                // One slot per field of IBProductDataPos; Init needs the array first.
                PRO_sData = new String[typeof(IBProductDataPos).GetFields().Length];
                this.Init();
            }
            catch (Exception exc) { AppMain.PUB_oCommonFuns.addToLog(exc); }
        }
        #endregion
    }
    /// <summary>
    /// Base object that stores FCM product level data for a specific IB_ID and product combination.
    /// </summary>
    [System.Serializable()]
    public class FCMProductRecord : BaseRecord
    {
        #region PUBLIC MEMBERS

        /// <summary>		
        /// Constructor seeding the record
        /// </summary>
        /// <returns>void</returns>
        public FCMProductRecord()
        {
            try
            {
                // Sized from FCMProductDataPos, not the IB layout, even though the summary speaks
                // of IB_ID.
                PRO_sData = new String[typeof(FCMProductDataPos).GetFields().Length];
                this.Init();
            }
            catch (Exception exc) { AppMain.PUB_oCommonFuns.addToLog(exc); }            
        }
        #endregion
    }
    /// <summary>
    /// Base object that stores Cleared Futures product level data for a specific IB_ID and product combination.
    /// </summary>
    [System.Serializable()]
    public class CFProductRecord : BaseRecord
    {
        #region PUBLIC MEMBERS

        /// <summary>		
        /// Constructor seeding the record
        /// </summary>
        /// <returns>void</returns>
        public CFProductRecord()
        {
            try
            {
                // Sized from CFProductDataPos; a failure is logged and not thrown.
                PRO_sData = new String[typeof(CFProductDataPos).GetFields().Length];
                this.Init();
            }
            catch (Exception exc) { AppMain.PUB_oCommonFuns.addToLog(exc); }
        }
        #endregion
    }
}
