using System;
using System.Windows.Forms;
using System.Collections.Concurrent;

using Xceed.Grid;

using com.prideren.omne;

using Microsoft.VisualBasic.FileIO;
using Xceed.Grid.Editors;
using Xceed.Grid.DataCards;

using System.Drawing.Design;
using Microsoft.Office.Interop.Excel;
using System.Xml.Schema;

namespace com.welteno.gallero
{
    /// <summary>
    /// Base object that stores IB data for a specific ib_id
    /// </summary>
    [System.Serializable()]
    public class IBRecord : BaseRecord
    {
        #region PUBLIC MEMBERS

        /// <summary>
        /// Constructor to seed the record
        /// </summary>
        public IBRecord()
        {
            try
            {
                // The array is sized by the field count of IBDataPos, so adding a position there
                // adds a slot.
                PRO_sData = new String[typeof(IBDataPos).GetFields().Length];
                this.Init();
            }
            catch (Exception exc) { AppMain.PUB_oCommonFuns.addToLog(exc); }
        }
        #endregion
    }
}
