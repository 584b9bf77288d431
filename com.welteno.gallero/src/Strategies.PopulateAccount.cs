/*
 * Refills the account combo box through PRI_oComboAcc and then reselects the item that was chosen
 * before, so the user's account survives a refresh; errors are logged.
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
        private void PopulateAccount()
        {
            try
            {
                string sToken = PRI_oCbAccounts.SelectedItem as string;
                PRI_oComboAcc.PopulateAccounts(PRI_oCbAccounts, null, null, null);
                PRI_oCbAccounts.AutoDropDown = false;
                // When nothing was selected beforehand, the box keeps whatever selection
                // PopulateAccounts left.
                if (sToken != null)
                    PRI_oCbAccounts.SelectedItem = sToken;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
    }
}
