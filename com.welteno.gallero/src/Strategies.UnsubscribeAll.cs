/*
 * Tears down the board on close and on disposal. UnSubscribeOnClose clears the grid and orders and
 * drops the leg, underlying and synthetic subscriptions. It then removes the board and its
 * notifiers from the stores, cancels outstanding requests and disposes PRI_oTSwitch. Finally it
 * calls the base version and only after that detaches the control event handlers. Dispose stops
 * PRI_oTmRq before disposing components, and still calls the base Dispose if a later step throws.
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

        protected override void UnSubscribeOnClose()
        {
            try
            {
                PRI_oLastRow = null;
                PRI_oSymbolFinder.OnSymbolSearch -= OnSymbolSearch;
                ClearOptGrid(false, true, true);
                // This also switches the strategy type to Custom, since ClearStrategyOrders does
                // that first.
                ClearStrategyOrders(true);

                // One unsubscribe per leg key; PRI_oLegs is read by position through Keys[i].
                for (int i = 0; i < PRI_oLegs.Count; i++)
                {
                    ChangeOSubCount(PRI_oLegs.Keys[i], WatchNature.UnSubscribe);
                }

                // The underlying is removed from the tag list by symbol and exchange, not by
                // PRI_sUnderToken.
                if (PRI_sUnderToken != null)
                    RemoveFromTagList(PRI_sSymbol, PRI_sExchange);

                if (PRI_sSynToken != null)
                    ChangeSSubCount(PRI_sSynToken, WatchNature.UnSubscribe);

                AppMain.PUB_oAccountStore.RemoveFromNotifyList(this);
                AppMain.PUB_oMarketStore.RemoveFromNotifyList(this);
                AppMain.PUB_oMarketStore.RemoveFromOptNotifyList(this);
                AppMain.PUB_oMarketStore.RemoveFromNotifyList(PRI_oUNotifier);
                AppMain.PUB_oMarketStore.RemoveFromNotifyList(PRI_oONotifier);
                AppMain.PUB_oMarketStore.RemoveFromNotifyList(PRI_oSNotifier);
                AppMain.PUB_oExchangeStore.RemoveFromNotifyList(this);

                // Requests still listed were not removed by notify's code 0 or -1 handling. Each
                // one is dropped from the broadcast list, and then the list is emptied.
                for (int i = 0; i < PRI_oRqs.Count; i++)
                {
                    AppMain.PUB_oOmneConn.removeBrdRequest(PRI_oRqs[i]);
                }
                PRI_oRqs.Clear();

                PRI_oOptWatcher = null;
                // Any later use of PRI_oTSwitch finds null.
                PRI_oTSwitch.Dispose();
                PRI_oTSwitch = null;

                base.UnSubscribeOnClose();

                PRI_oGrid.BackColorChanged -= oGrid_BackColorChanged;
                PRI_oGdU.SizeChanged -= PRI_oGdU_SizeChanged;
                PRI_oGdO.CurrentRowChanged -= oGdO_CurrentRowChanged;
                PRI_oNmQty.Nm.ValueChanged -= NmQty_ValueChanged;
                PRI_oRdLimit.CheckedChanged -= RdLimit_CheckedChanged;
                PRI_oDuPrice.Dm.SelectedItemChanged -= DuSelectedItemChanged;
                PRI_oDuLimPrice.VisibleChanged -= DuLimPrice_VisibleChanged;
                PRI_oCbAccounts.OnDropDownClosed -= CbAccountsDropDownClosed;
                PRI_oDuLimPrice.Dm.SelectedItemChanged -= DuSynSelectedItemChanged;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        protected override void Dispose(bool bDisposing)
        {
            try
            {
                try
                {
                    // A failure here passes silently inside its own try block, so components and
                    // the base are still disposed.
                    PRI_oTmRq.Enabled = false;
                }
                catch { }
                if (bDisposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(bDisposing);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                // The catch repeats base.Dispose so the base class is disposed even when
                // components.Dispose throws.
                base.Dispose(bDisposing);
            }
        }
    }
}
