using System;
using System.Windows.Forms;

using Xceed.Grid;

using com.prideren.omne;

using Microsoft.VisualBasic.FileIO;
using Xceed.Grid.Editors;
using Xceed.Grid.DataCards;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic.ApplicationServices;

namespace com.welteno.gallero
{
    /// <summary>
    /// Base object that stores FCM data for a specific fcm_id
    /// </summary>
    [Serializable]
    public class FCMRecord : BaseRecord
    {
        #region PUBLIC MEMBERS

        /// <summary>
        /// Constructor for seeding the record
        /// </summary>
        /// <returns>None</returns>
        public FCMRecord()
        {
            try
            {
                // The array is sized by the fields of FCMDataPos; an error is logged and the
                // record stays half built.
                PRO_sData = new String[typeof(FCMDataPos).GetFields().Length];
                this.Init();
            }
            catch (Exception exc) { AppMain.PUB_oCommonFuns.addToLog(exc); }
        }
        #endregion
    }
}
