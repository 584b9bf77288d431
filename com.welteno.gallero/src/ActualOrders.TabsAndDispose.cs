/*
 * Switches the orders form between two layouts: a tabbed one, where the working-order and
 * completed-order grids sit in pages of one tab control, and an untabbed one, where each grid
 * fills its own panel. ToggleTab flips PRI_bTabbed and moves both grids to the matching parents,
 * then calls SetFilterButton when entering tabbed mode to place the shared filter button over the
 * selected tab header. The file also handles request notifications and drops subscriptions and
 * components on close. Every method here logs exceptions instead of rethrowing them.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using com.prideren.omne.om;
using com.prideren.omne.ose;

namespace com.welteno.gallero
{
    public partial class ActualOrders: SavableForm, RqCb, INotification, IMissNotification, ISavable, IUpdateSettings, ISplitterResizable, IGridColumnResizable, IFilter
    {
        private void ToggleTab()
        {
            try
            {
                if (!PRI_bTabbed)
                {
                    PRI_bTabbed = true;
                    PRI_oTbnTab.ImageIndex = 10;
                    // The tab control is made 8 pixels wider than the client area and shifted 4
                    // pixels left, so its side borders fall outside the form. Its height runs from
                    // the top panel's bottom to the toolstrip's top, plus 4: with PRI_oTs.Top 400
                    // and PRI_oPnlTop.Bottom 30 it is 374.
                    PRI_oTbOrders.Size = new System.Drawing.Size(this.ClientRectangle.Width + 8, PRI_oTs.Top - PRI_oPnlTop.Bottom + 4);
                    PRI_oTbOrders.Location = new System.Drawing.Point(-4, PRI_oPnlTop.Bottom);

                    // Docking is cleared so the explicit Location and Size set below take effect;
                    // anchoring on all four sides then keeps each grid sized to its tab page.
                    PRI_oGdWO.Dock = System.Windows.Forms.DockStyle.None;
                    PRI_oGdCO.Dock = System.Windows.Forms.DockStyle.None;

                    PRI_oGdWO.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
                    PRI_oGdCO.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;

                    // Adding a grid to a tab page's Controls removes it from its previous parent
                    // panel.
                    PRI_oTbnWorking.Controls.Add(PRI_oGdWO);
                    PRI_oTbnCompleted.Controls.Add(PRI_oGdCO);

                    // The y offset of -1 and the extra pixel of height shift each grid's top edge
                    // up by one pixel inside its tab page.
                    PRI_oGdWO.Location = new System.Drawing.Point(0, -1);
                    PRI_oGdCO.Location = new System.Drawing.Point(0, -1);
                    PRI_oGdWO.Size = new System.Drawing.Size(PRI_oTbnWorking.Width, PRI_oTbnWorking.Height + 1);
                    PRI_oGdCO.Size = new System.Drawing.Size(PRI_oTbnCompleted.Width, PRI_oTbnCompleted.Height + 1);

                    // The toolstrip is brought to front after the tab control, so it stays on top
                    // where the tab control's extra 4 pixels of height reach under it.
                    PRI_oTbOrders.BringToFront();
                    PRI_oTs.BringToFront();

                    PRI_oTbOrders.Visible = true;
                    SetFilterButton();
                }
                else
                {
                    PRI_bTabbed = false;
                    PRI_oTbnTab.ImageIndex = 9;
                    PRI_oTbOrders.Visible = false;
                    // The filter button is placed over a tab header, so it is hidden along with
                    // the tab control.
                    PRI_oBnFilter.Visible = false;

                    PRI_oGdWO.Dock = System.Windows.Forms.DockStyle.Fill;
                    PRI_oGdCO.Dock = System.Windows.Forms.DockStyle.Fill;

                    PRI_oPnlWOC.Controls.Add(PRI_oGdWO);
                    PRI_oPnlCOC.Controls.Add(PRI_oGdCO);

                    PRI_oPnlCOC.BringToFront();
                }
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// If neither tab page is selected, the button keeps its last position and visibility.
        /// </summary>
        private void SetFilterButton()
        {
            try
            {
                if (PRI_oTbOrders.SelectedTab == PRI_oTbnWorking)
                {
                    CheckFilterInd(PRI_oFilterWO, FilterTypes.WorkingOrder);

                    Rectangle oRect = PRI_oTbOrders.GetTabRect(PRI_oTbOrders.TabPages.IndexOf(PRI_oTbnWorking));
                    // GetTabRect gives tab-control coordinates, but the button belongs to the
                    // form, so the point goes through screen coordinates into form client
                    // coordinates.
                    Point oTabLoc = PRI_oTbOrders.PointToScreen(oRect.Location);
                    oTabLoc = this.PointToClient(oTabLoc);

                    PRI_oBnFilter.Location = new System.Drawing.Point(oTabLoc.X + 8, oTabLoc.Y + 2);
                    PRI_oBnFilter.BringToFront();

                    PRI_oBnFilter.Visible = true;
                }
                else if (PRI_oTbOrders.SelectedTab == PRI_oTbnCompleted)
                {
                    CheckFilterInd(PRI_oFilterCO, FilterTypes.CompletedOrder);

                    Rectangle oRect = PRI_oTbOrders.GetTabRect(PRI_oTbOrders.TabPages.IndexOf(PRI_oTbnCompleted));
                    Point oTabLoc = PRI_oTbOrders.PointToScreen(oRect.Location);
                    oTabLoc = this.PointToClient(oTabLoc);

                    PRI_oBnFilter.Location = new System.Drawing.Point(oTabLoc.X + 6, oTabLoc.Y + 2);
                    PRI_oBnFilter.BringToFront();

                    PRI_oBnFilter.Visible = true;
                }
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        #region INotification Members

        /// <summary>
        /// Only status 0 and -1 are acted on: both drop the request, and 0 also shows the returned
        /// message. Any other status leaves the request registered.
        /// </summary>
        public void notify(OMRequest oOMReq, OMNM oMnm, Object oContext)
        {
            try
            {
                string sHndlMsg;
                int iHndlStat = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sHndlMsg);
                if (iHndlStat == 0)
                {
                    AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                    AppMain.pMessage(sHndlMsg, System.Windows.Forms.MessageBoxIcon.Hand);
                    return;
                }
                else if (iHndlStat == -1)
                {
                    AppMain.PUB_oOmneConn.removeINTRequest(oOMReq);
                    return;
                }
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }            
        }
        #endregion        

        #region ISavable Members

        /// <summary>
        /// Removing a newly built delegate works because delegate equality compares target and
        /// method. PRI_bElapsedOn is cleared so a second call skips that unsubscription.
        /// </summary>
        protected override void UnSubscribeOnClose()
        {
            try
            {
                AppMain.PUB_oOrderStore.RemoveFromNotifyList(this);
                PRI_oTmScroll.Enabled = false;
                if (PRI_bElapsedOn)
                {
                    AppMain.PUB_oOmneConn.OnElapsedTime -= new System.Windows.Forms.MethodInvoker(this.OnElapsedTime);
                    PRI_bElapsedOn = false;
                }
                AppMain.PUB_oOrderStore.OnWOComplete -= new System.Windows.Forms.MethodInvoker(this.OnWOComplete);
                base.UnSubscribeOnClose();
                PRI_oGdCO.FirstVisibleRowChanged -= new System.EventHandler(this.GdCOFirstVisibleRowChanged);
                PRI_oGdWO.FirstVisibleRowChanged -= new System.EventHandler(this.GdWOFirstVisibleRowChanged);
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }            
        }
        #endregion

        protected override void Dispose(bool bDisposing)
        {
            try
            {
                if (bDisposing && components != null)
                {
                    components.Dispose();
                }
                // If disposing components throws, the catch block still calls base.Dispose.
                base.Dispose(bDisposing);
            }
            catch (System.Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                base.Dispose(bDisposing);
            }
        }
    }
}
