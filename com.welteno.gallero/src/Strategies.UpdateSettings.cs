/*
 * Reapplies global options when settings change. UpdateSettings recolors the clickable cells,
 * redraws two tracked cells and refills the accounts if they changed. It also sizes the
 * market-mode status panel. OnInactiveAccountsFetched refills the accounts before passing on to
 * its base.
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
        public override void UpdateSettings()
        {
            try
            {
                UpdateClickableColors();
                InvalidateCell(PRI_iLastIndex);
                InvalidateCell(PRI_iNextIndex);

                if (Preferences.AccountChanged)
                {
                    PopulateAccount();
                }

                PRI_oTsMode.Visible = AppMain.PUB_oGlobalOptions.ShowMarketModeInOptions;
                if (!AppMain.PUB_oGlobalOptions.ShowMarketModeInOptions)
                {
                    PRI_oSbpMode.Width = 0;
                    // The panel right after PRI_oSbpMode is resized with it; if the mode panel
                    // were last, the index would be out of range and the catch would skip the
                    // remaining steps.
                    PRI_oSbMain.Panels[PRI_oSbMain.Panels.IndexOf(PRI_oSbpMode) + 1].Width = 0;
                    PRI_iLEDWidth = PRI_iLEDWidthOrg;
                }
                else
                {
                    PRI_oSbpMode.Width = 100;
                    PRI_oSbMain.Panels[PRI_oSbMain.Panels.IndexOf(PRI_oSbpMode) + 1].Width = 4;
                    // Example: with the panel shown at 100, PRI_iLEDWidth becomes PRI_iLEDWidthOrg
                    // + 100; when hidden, it drops back to PRI_iLEDWidthOrg.
                    PRI_iLEDWidth = PRI_iLEDWidthOrg + PRI_oSbpMode.Width;
                }

                EquityOptions.UpdateColors(PRI_oRow);
                base.UpdateSettings();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        protected override void OnInactiveAccountsFetched()
        {
            try
            {
                PopulateAccount();
                base.OnInactiveAccountsFetched();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
    }
}
