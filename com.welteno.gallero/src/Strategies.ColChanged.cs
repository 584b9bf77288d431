/*
 * Handles a column's VisibleIndexChanged event by setting VisibleIndex back to the column's Index,
 * so the column returns to the position it was added at; any error is logged.
 */
using System;
using System.Windows.Forms;
using com.prideren.omne.om;
using Xceed.Grid.Editors;
using Xceed.Grid;
using Xceed.Utils.Data;
using com.prideren.omne.ose;
using Xceed.Utils.Data.ObjectModel;
using Xceed.Utils.Collections;

namespace com.welteno.gallero
{
    partial class Strategies
    {
        private void oCol_VisibleIndexChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                Column oCol = oSender as Column;
                oCol.VisibleIndex = oCol.Index;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
    }
}
