/*
 * Switches the board to the custom strategy type and then clears its orders, passing the caller's
 * flag straight through; any exception from either step is logged rather than thrown.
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
        private void ClearStrategyOrders(bool bClearAll)
        {
            try
            {
                SetStrategy(StrategyType.Custom);
                ClearOrders(bClearAll);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
    }
}
