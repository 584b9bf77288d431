/*
 * Lays out a set of equal-width controls as a horizontal row of numbered slots and lets the user
 * reorder them by dragging while a pulsing "vibe" mode is on. Slot order is kept in two mirrored
 * maps, slot to control and control to slot, plus a list of the controls in the order they were
 * registered; GetIndexes and SetIndexes save and restore slots against that registration order.
 * While the vibe timer runs, mouse moves reposition the dragged control. Once it passes half a
 * width into a neighbour's slot the two swap slots, and the displaced control slides to its new
 * slot on its own short-lived timer. Releasing the mouse slides the dragged control to the slot it
 * now holds, and most methods log exceptions through the application's common log instead of
 * letting them propagate.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;

namespace com.welteno.gallero
{
    public class Vibrato
    {
        public bool InVibe
        {
            get { return PRI_bVibe;  }
        }

        /// <summary>
        /// Width of one slot, taken from the first control of the latest AddPages batch; used for
        /// slot positions, the half-width swap threshold, the slide speed and the pulse limits.
        /// </summary>
        private int PRI_iWidth;
        /// <summary>
        /// Horizontal offset inside the control where the mouse went down, so the grab point stays
        /// under the cursor while dragging.
        /// </summary>
        private int PRI_iX;
        /// <summary>
        /// Pulse step in pixels per vibe tick; its sign flips to switch between growing and
        /// shrinking.
        /// </summary>
        private int PRI_iVibe = 1;

        /// <summary>
        /// Backs InVibe; set by StartVibe and cleared by StopVibe.
        /// </summary>
        private bool PRI_bVibe;
        private Timer PRI_oTmVibe;
        /// <summary>
        /// Slot index (int key) to control, the inverse of PRI_oListRev; the two must always be
        /// updated together.
        /// </summary>
        private SortedList PRI_oList = new SortedList();
        /// <summary>
        /// Controls in registration order; GetIndexes and SetIndexes read and write slots in this
        /// order.
        /// </summary>
        private ArrayList PRI_oOcs = new ArrayList();
        private Hashtable PRI_oListRev = new Hashtable();
        /// <summary>
        /// Gap in pixels between neighbouring slots.
        /// </summary>
        private int PRI_iDiv;
        /// <summary>
        /// Left offset in pixels of slot 0.
        /// </summary>
        private int PRI_iStart;
        /// <summary>
        /// Tick interval in milliseconds for the slide timers.
        /// </summary>
        private int PRI_iSpeedInterval;

        //***************************************************************************
        public Vibrato()
        {
            try
            {
                // With these values and 100 px pages, slots start at 6, 116, 226 and so on.
                PRI_iStart = 6;
                PRI_iDiv = 10;
                PRI_iSpeedInterval = 1;
                PRI_oTmVibe = new Timer();
                // The pulse ticks every 140 ms, but the timer stays off until StartVibe.
                PRI_oTmVibe.Interval = 140;
                PRI_oTmVibe.Tick += new EventHandler(TmVibeTick);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        //***************************************************************************
        public void AddPages(params Control[] oCs)
        {
            try
            {
                // All controls are registered before the width is read, so Arrange positions every
                // one of them.
                foreach (Control oC in oCs)
                {
                    AddPage(oC);
                }

                // An empty call keeps the previous width; otherwise the first control's width is
                // taken for all pages.
                if (oCs.Length > 0)
                {
                    PRI_iWidth = oCs[0].Width;
                }

                Arrange();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        //***************************************************************************
        private void Arrange()
        {
            try
            {
                Control oCTmp = null;

                // Positions follow slot order, not registration order, so this also applies an
                // order set by SetIndexes.
                for (int iC = 0; iC < PRI_oList.Count; ++iC)
                {
                    oCTmp = PRI_oList.GetByIndex(iC) as Control;

                    oCTmp.Left = GetNthLeft(iC);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        //***************************************************************************
        public ArrayList GetIndexes()
        {
            try
            {
                ArrayList oReturn = new ArrayList();

                // Element iC is the current slot of the iC-th registered control; after swapping
                // the first two of three pages the result is 1, 0, 2.
                for (int iC = 0; iC < PRI_oOcs.Count; ++iC)
                {
                    oReturn.Add(PRI_oListRev[PRI_oOcs[iC]]);
                }

                return oReturn;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return null;
            }
        }
        //***************************************************************************
        public void SetIndexes(ArrayList oList)
        {
            try
            {
                // Expects one distinct slot per registered control, in registration order, so that
                // every slot key receives a control; a list of another length leaves the layout
                // unchanged.
                if (oList == null) return;
                if (PRI_oOcs.Count != oList.Count) return;

                for (int iC = 0; iC < PRI_oOcs.Count; ++iC)
                {
                    PRI_oList[oList[iC]] = PRI_oOcs[iC];
                    PRI_oListRev[PRI_oOcs[iC]] = oList[iC];
                }

                Arrange();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        //***************************************************************************
        private void AddPage(Control oC)
        {
            try
            {
                // The new control takes the next free slot, so pages fill slots 0, 1, 2 in the
                // order given.
                int iCount = PRI_oList.Count;

                oC.MouseDown += new MouseEventHandler(oC_MouseDown);
                oC.MouseMove += new MouseEventHandler(oC_MouseMove);
                oC.MouseUp += new MouseEventHandler(oC_MouseUp);

                PRI_oOcs.Add(oC);
                PRI_oList.Add(iCount, oC);
                // Registering the same control twice makes this Hashtable Add throw, and the
                // exception is logged; by then the earlier lines have already hooked its handlers
                // and added it to the other two collections.
                PRI_oListRev.Add(oC, iCount);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        //***************************************************************************
        private int GetNthLeft(int iN)
        {
            // Left edge of slot n is the start plus n strides of width and gap; slot 2 at width
            // 100 is 6 + 2*110 = 226.
            return PRI_iStart + iN*(PRI_iWidth + PRI_iDiv);
        }
        //***************************************************************************
        private int GetNthRight(int iN)
        {
            // Right edge of slot n is its left edge plus one width, e.g. 216 for slot 1 at width
            // 100.
            return PRI_iStart + iN*(PRI_iWidth + PRI_iDiv) + PRI_iWidth;
        }
        //***************************************************************************
        private int ShouldMove(Control oC)
        {
            // Returns the neighbouring slot to swap into, or -1. A left swap is chosen once the
            // control's Left minus half a width passes the left neighbour's slot left edge, and a
            // right swap once its Right plus half a width passes the right neighbour's slot right
            // edge. At width 100, a control in slot 0 moves to slot 1 when its Left exceeds 66,
            // since Left + 100 + 50 > 216.
            try
            {
                int iOneMorePosition    = oC.Right + (int)(PRI_iWidth/2f);
                int iOneLessPosition    = oC.Left  - (int)(PRI_iWidth/2f);
                int iIndex              = (int)PRI_oListRev[oC];
                int iLess, iMore;

                if (iIndex == PRI_oList.Count)
                {
                    iLess = iIndex - 1;

                    if (iLess >= 0)
                    {
                        if (iOneLessPosition < GetNthLeft(iLess))
                        {
                            return iLess;
                        }
                    }
                }
                else if (iIndex == 0)
                {
                    // Slot 0 has no left neighbour, so only the right one is tested.
                    iMore = iIndex + 1;

                    if (iMore < PRI_oList.Count)
                    {
                        if (iOneMorePosition > GetNthRight(iMore))
                        {
                            return iMore;
                        }
                    }
                }
                else
                {
                    // Other slots test the left neighbour first; for the last slot the right test
                    // fails its bounds check.
                    iLess = iIndex - 1;

                    if (iLess >= 0)
                    {
                        if (iOneLessPosition < GetNthLeft(iLess))
                        {
                            return iLess;
                        }
                    }

                    iMore = iIndex + 1;

                    if (iMore < PRI_oList.Count)
                    {
                        if (iOneMorePosition > GetNthRight(iMore))
                        {
                            return iMore;
                        }
                    }
                }

                return -1;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return -1;
            }
        }
        //***************************************************************************
        private void MakeMove(Control oC, int iTargetIndex)
        {
            try
            {
                // -1 from ShouldMove means no swap.
                if (iTargetIndex == -1) return;

                int iCIndex     = (int)PRI_oListRev[oC];
                Control oTarget = (Control)PRI_oList[iTargetIndex];

                // Both maps swap the two slots; the dragged control stays where the mouse puts it
                // and only the displaced control is animated.
                PRI_oList[iCIndex] = oTarget;
                PRI_oListRev[oTarget] = iCIndex;
                PRI_oList[iTargetIndex] = oC;
                PRI_oListRev[oC] = iTargetIndex;

                Timer oTm = new Timer();
                oTm.Interval = PRI_iSpeedInterval;
                // The chunk is taken after the swap, from the displaced control's distance to its
                // new slot; a one-slot shift at width 100 gives 110/100*10 = 11 px per tick.
                oTm.Tag = new object[] { DecideMoveChunk((int)PRI_oListRev[oTarget]), oTarget};
                oTm.Tick += new EventHandler(TmTick);
                oTm.Start();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        //***************************************************************************
        private void TmTick(object oSender, EventArgs oArgs)
        {
            try
            {
                Timer oTm           = oSender as Timer;
                object[] oArr       = oTm.Tag as object[];
                Control oC          = (Control)oArr[1];
                int iMoveChunk      = (int)oArr[0];

                // The target slot is reread on each tick, so a control whose slot changes
                // mid-slide heads for the new slot.
                int iProperPosition = GetNthLeft((int)PRI_oListRev[oC]);
                int iCurrent        = oC.Left;

                if (iProperPosition < iCurrent)
                {
                    // Steps one chunk, then snaps and stops once within a chunk of the target;
                    // from 116 toward 6 at 11 px it passes 105, 94 … 28 and snaps from 17 on the
                    // ninth tick.
                    iCurrent -= iMoveChunk;

                    if (Math.Abs(iCurrent - iProperPosition) <= iMoveChunk)
                    {
                        oC.Left = iProperPosition;

                        oTm.Stop();
                        oTm.Dispose();
                    }
                    else
                    {
                        oC.Left = iCurrent;
                    }
                }
                else if (iProperPosition > iCurrent)
                {
                    iCurrent += iMoveChunk;

                    if (Math.Abs(iCurrent - iProperPosition) <= iMoveChunk)
                    {
                        oC.Left = iProperPosition;

                        oTm.Stop();
                        oTm.Dispose();
                    }
                    else
                    {
                        oC.Left = iCurrent;
                    }
                }
                else
                {
                    // Already in place; each slide owns its timer, so it is stopped and disposed
                    // here as well.
                    oTm.Stop();
                    oTm.Dispose();
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        //***************************************************************************
        private int DecideMoveChunk(int iIndex)
        {
            try
            {
                // The chunk is ten times the distance in page widths, truncated, so 55 px at width
                // 100 gives 5; raising to the power 1.0 leaves the value unchanged.
                int iProperLeft = GetNthLeft(iIndex);
                int iCurrent = ((Control)PRI_oList[iIndex]).Left;

                double dInterplay = (double)Math.Abs(iProperLeft - iCurrent)/(double)PRI_iWidth;

                double iResultingValue = dInterplay*10.0;
                int iReturn = (int)Math.Pow(iResultingValue, 1.0);

                // Distances under a tenth of a width truncate to 0, which would never move the
                // control, so the floor is 1 px.
                if (iReturn == 0) iReturn = 1;

                return iReturn;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return 1;
            }
        }
        //***************************************************************************
        private void TmVibeTick(object oSender, EventArgs oArgs)
        {
            try
            {
                Control oC = null;

                // Every control grows by the step in both directions; Top and Left shift by half
                // the step truncated toward zero, so a step of ±1 gives no shift.
                for (int iC = 0; iC < PRI_oList.Count; ++iC)
                {
                    oC = PRI_oList.GetByIndex(iC) as Control;
                    oC.Width += PRI_iVibe;
                    oC.Height += PRI_iVibe;

                    oC.Top -= (int)((double)PRI_iVibe / 2);
                    oC.Left -= (int)((double)PRI_iVibe / 2);
                }

                // Only the last control in slot order is measured to decide when to reverse.
                if (oC != null)
                {
                    // From width W with step +1, the width grows to W+1 and the first test flips
                    // the step to -1; the next tick returns to W, which meets the same test and
                    // flips it back.
                    if (oC.Width >= PRI_iWidth || oC.Width <= (PRI_iWidth - 2))
                    {
                        PRI_iVibe *= -1;
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        //***************************************************************************
        public void StartVibe()
        {
            try
            {
                // A second StartVibe while the timer is running does nothing.
                if (PRI_oTmVibe.Enabled) return;

                PRI_bVibe = true;

                PRI_oTmVibe.Enabled = true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        //***************************************************************************
        public void StopVibe()
        {
            try
            {
                PRI_bVibe = false;
                PRI_oTmVibe.Enabled = false;

                //make sure to restore the widths afterwards.
                if (PRI_oTmVibe.Enabled == false)
                {
                    // Widths return to the slot width once the pulse timer is off.
                    Control oC;
                    for (int iC = 0; iC < PRI_oList.Count; ++iC)
                    {
                        oC = PRI_oList.GetByIndex(iC) as Control;
                        oC.Width = PRI_iWidth;
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        //***************************************************************************
        private void oC_MouseDown(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                Control oC = oSender as Control;
                // Stored in the control's own coordinates and subtracted from the parent-relative
                // mouse X in MouseMove.
                PRI_iX = oArgs.X;

                // Raises the dragged control so it is drawn above its neighbours.
                oC.BringToFront();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        //***************************************************************************
        private void oC_MouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                Control oC = oSender as Control;

                // Slides the released control to the slot it now holds, which may differ from
                // where the drag began after swaps; this runs whether or not vibe is on.
                Timer oTm = new Timer();
                oTm.Interval = PRI_iSpeedInterval;
                oTm.Tag = new object[] { DecideMoveChunk((int)PRI_oListRev[oC]), oC};
                oTm.Tick += new EventHandler(TmTick);
                oTm.Start();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        //***************************************************************************
        private void oC_MouseMove(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                // Dragging only works while the pulse timer is running.
                if (!PRI_oTmVibe.Enabled) return;

                if (oArgs.Button == MouseButtons.Left)
                {
                    Control oC = oSender as Control;

                    Point oPnt = oC.Parent.PointToClient(Control.MousePosition);
                    Point oPnt2 = oC.PointToClient(Control.MousePosition);

                    // The new Left keeps the grab offset in the parent's coordinates; a position
                    // that would put any part outside the parent is skipped and the control stays
                    // put.
                    int iProposedPosition = oPnt.X - PRI_iX;

                    if (iProposedPosition >= 0 && (iProposedPosition + oC.Width <= oC.Parent.Width))
                    {
                        oC.Left = iProposedPosition;
                    }

                    // The swap check runs on every left-button move, even when the position was
                    // not updated.
                    MakeMove(oC, ShouldMove(oC));
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        //***************************************************************************
    }
}
