/*
 * Builds the chart window's popup menus and the editors that live inside them, and applies what
 * the user enters there to the chart. SetupIndicatorMenu2 files an indicator name under category
 * submenus. The setup methods wrap panels in ToolStripControlHostEx items inside drop-downs or
 * context menus and hook the handlers of their numeric inputs. The style-parameter handlers follow
 * one path: a change is ignored unless PRI_oStyleCxt is visible, the text is parsed, and a Set
 * method compares the value with its cached field, writes it with set_PriceStyleParam and redraws
 * through doUpdateChart(true). The expansion methods keep two hidden series, HIGH2 and LOW2,
 * offset from HIGH and LOW by a tick count times PRI_mQValue.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Collections;
using System.Drawing.Drawing2D;
using System.Security.Cryptography;
using com.prideren.omne;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using STOCKCHARTXLib;
using System.Collections.Concurrent;

namespace com.welteno.gallero 
{
    public partial class TimeBars : SavableForm, INotification, ISavable, ICHNotify, com.prideren.omne.ose.RqCb, com.prideren.omne.ose.WatchCb {

        /// <summary>
        /// Adds a new menu item for sItem to every category submenu whose name test it passes, and
        /// one more to PRI_oMnuStudiesAndOverlays. Returns true only when the first matched
        /// category's OwnerItem is PRI_oMnuAddIndicatorOvr, and in that case the full-list item is
        /// coloured Honeydew. A null sItem throws at the first StartsWith; that exception is logged
        /// and the method returns false.
        /// </summary>
        private bool SetupIndicatorMenu2(string sItem)
        {
            try
            {
                // A name can match several tests and then goes into several submenus. For example,
                // "Chaikin Money Flow" starts with Chaikin and contains Money Flow, so it lands in
                // both PRI_oMnuChalkin and PRI_oMnuMoneyFlow.
                List<ToolStripMenuItem> sm = new List<ToolStripMenuItem>();

                // Add
                if (sItem.StartsWith("Aroon")) sm.Add(PRI_oMnuAroons);

                // Matching is by suffix or prefix only. For example, any name ending in "Bands" is
                // filed here, whatever comes before it.
                if (sItem.EndsWith("Bands") || 
                    sItem.StartsWith("Keltner") || 
                    sItem.StartsWith("Donchian") || 
                    sItem.StartsWith("STARC")) sm.Add(PRI_oMnuBands);

                if (sItem.StartsWith("Chaikin")) sm.Add(PRI_oMnuChalkin);
                if (sItem.StartsWith("Fractal")) sm.Add(PRI_oMnuFractals);
                // Both suffixes lead to the same submenu. A name like "Relative Strength Index"
                // matches on "Index", and any name ending in "RSI" matches too.
                if (sItem.EndsWith("Index") || sItem.EndsWith("RSI")) sm.Add(PRI_oMnuIndexes);

                // Linear regression names are split by suffix. Names ending in Forecast or
                // Intercept go to the primary submenu. Any other name with this prefix, for
                // example one ending in "Slope", goes to the secondary one.
                if (sItem.StartsWith("Linear Regression"))
                {
                    if (sItem.EndsWith("Forecast") || sItem.EndsWith("Intercept"))
                        sm.Add(PRI_oMnuLinearRegression);
                    else
                        sm.Add(PRI_oMnuLinearRegressionSec);
                }
            
                if (sItem.StartsWith("MACD")) sm.Add(PRI_oMnuMACD);
                if (sItem.Contains("Money Flow")) sm.Add(PRI_oMnuMoneyFlow);
                if (sItem.Contains("Movement")) sm.Add(PRI_oMnuMovement);

                if (sItem.Contains("Moving Average")) sm.Add(PRI_oMnuMovingAverages);
                if (sItem.EndsWith("Oscillator")) sm.Add(PRI_oMnuOscillators);
                if (sItem == CI_VWAP) sm.Add(PRI_oMnuPrice);
            
                // This covers names containing "Price" plus three fixed names. Within that set,
                // the five prefixes pick the primary price submenu and the rest go to the
                // secondary one. "Weighted Close" is both in the fixed list and starts with
                // Weighted, so it goes to primary. "High Minus Low" and "True Range" go to
                // secondary.
                if (sItem.Contains("Price") || sItem == "High Minus Low" || sItem == "True Range" || sItem == "Weighted Close")
                {
                    if (sItem.StartsWith("Median") || 
                        sItem.StartsWith("Typical") || 
                        sItem.StartsWith("Weighted") ||
                        sItem.StartsWith("Bid") ||
                        sItem.StartsWith("Ask"))
                        sm.Add(PRI_oMnuPrice);
                    else
                        sm.Add(PRI_oMnuPriceSec);
                }

                if (sItem.EndsWith("ROC")) sm.Add(PRI_oMnuROC);
                if (sItem.EndsWith("Volatility")) sm.Add(PRI_oMnuVotatility);
                // The volume test and the "Series." test exclude each other. A "Series." name that
                // contains C_VOLUME is filed only under volume.
                if (sItem.Contains(C_VOLUME)) sm.Add(PRI_oMnuVolume);
                else if (sItem.StartsWith("Series.")) sm.Add(PRI_oMnuPrice);
                if (sItem.StartsWith("Williams")) sm.Add(PRI_oMnuWilliams);

                // if nothing else found, it's a misc:
                if (sm.Count == 0)
                {
                    if (sItem == "Parabolic SAR" || sItem == "Welles Wilder Smoothing")
                        sm.Add(PRI_oMnuMiscellaneous);
                    else
                        sm.Add(PRI_oMnuMiscellaneousSec);
                }

                ToolStripMenuItem om;

                // Each category gets its own CreateMenu result because a ToolStripItem belongs to
                // one item collection at a time.
                for (int i = 0; i < sm.Count; i++)
                    sm[i].DropDownItems.Add(CreateMenu(sItem));

                om = CreateMenu(sItem);
                PRI_oMnuStudiesAndOverlays.DropDownItems.Add(om);

                // Only the first matched category decides the return value. Its order in sm
                // follows the order of the tests above.
                if (sm[0].OwnerItem == PRI_oMnuAddIndicatorOvr)
                {
                    om.BackColor = Color.Honeydew;
                    return true;
                }
            
                return false;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return false;
            }
        }

        /// <summary>
        /// Wraps the order-parameter panel and the quantity group box each in a host inside its own
        /// stand-alone ToolStripDropDown. It reads PRI_oPnlOrderParams, which InitOrderDefaults
        /// assigns from Def, so InitOrderDefaults has to run first for the host to wrap that panel.
        /// </summary>
        private void SetupOrderDefaultsMenu() {
            try {
                PRI_oOrderHost = new ToolStripControlHostEx(PRI_oPnlOrderParams);
                // AutoSize is turned off so the host keeps the size it is given. The -1 padding
                // and margin trim the spacing around the hosted control.
                PRI_oOrderHost.AutoSize = false;
                PRI_oOrderHost.Padding = new Padding(-1, -1, -1, -1);
                PRI_oOrderHost.Margin = new Padding(-1, -1, -1, -1);

                PRI_oOrderDp = new ToolStripDropDown();
                PRI_oOrderDp.Items.Add(PRI_oOrderHost);

                // The panel starts hidden. The code that opens the drop-down has to set Visible
                // again, as ToggleOrderModify does for the modify panel.
                PRI_oPnlOrderParams.Visible = false;

                PRI_oQtyHost = new ToolStripControlHostEx(PRI_oGpQty);
                PRI_oQtyHost.AutoSize = false;
                PRI_oQtyHost.Padding = new Padding(-1, -1, -1, -1);
                PRI_oQtyHost.Margin = new Padding(-1, -1, -1, -1);

                PRI_oQtyDp = new ToolStripDropDown();
                PRI_oQtyDp.Items.Add(PRI_oQtyHost);

                PRI_oGpQty.Visible = false;
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Adds four hosts to PRI_oStyleCxt, one each for the Kagi, Renko, TLB and PF panels. It
        /// also sets limits on their inputs and hooks the inputs' handlers. All four hosts start
        /// hidden, so the context menu shows none of them until other code sets Visible.
        /// </summary>
        private void SetupOptionsMenu() {
            try {
                PRI_oKagiHost = new ToolStripControlHostEx(PRI_oPnlKag);
                PRI_oKagiHost.AutoSize = false;
                PRI_oKagiHost.Padding = new Padding(-1, -1, -1, -1);
                PRI_oKagiHost.Margin = new Padding(-1, -1, -1, -1);
                PRI_oKagiHost.Visible = false;
                PRI_oStyleCxt.Items.Add(PRI_oKagiHost);

                PRI_oNmKagRev.IsReal = true;
                PRI_oNmKagRev.IsNegative = false;

                // The Kagi reversal reacts to TextChanged, so every keystroke that leaves
                // parseable text is applied at once. The Renko and PF box inputs below work the
                // same way. The TLB line and PF reversal inputs use ValueChanged instead.
                PRI_oNmKagRev.TextChanged += new EventHandler(NmKagiValueChanged);
                PRI_oNmKagRev.KeyPress += new KeyPressEventHandler(NmKagiKeyPress);

                // Both radio buttons share one handler, which looks only at PRI_oRdKagPc.
                PRI_oRdKagPc.Click += new EventHandler(RdKagi_Click);
                PRI_oRdKagPt.Click += new EventHandler(RdKagi_Click);
        

                PRI_oRenHost = new ToolStripControlHostEx(PRI_oPnlRen);
                PRI_oRenHost.AutoSize = false;
                PRI_oRenHost.Padding = new Padding(-1, -1, -1, -1);
                PRI_oRenHost.Margin = new Padding(-1, -1, -1, -1);
                PRI_oRenHost.Visible = false;
                PRI_oStyleCxt.Items.Add(PRI_oRenHost);

                PRI_oNmRenBox.Nm.TextChanged += new EventHandler(NmRenValueChanged);
                PRI_oNmRenBox.Nm.KeyPress += new KeyPressEventHandler(NmRenKeyPress);
                // The Renko box input is limited to 1..1000. The TLB and PF inputs below get only
                // a minimum of 1.
                PRI_oNmRenBox.Nm.Maximum = 1000;
                PRI_oNmRenBox.Nm.Minimum = 1;


                PRI_oTLBHost = new ToolStripControlHostEx(PRI_oPnlTLB);
                PRI_oTLBHost.AutoSize = false;
                PRI_oTLBHost.Padding = new Padding(-1, -1, -1, -1);
                PRI_oTLBHost.Margin = new Padding(-1, -1, -1, -1);
                PRI_oTLBHost.Visible = false;
                PRI_oStyleCxt.Items.Add(PRI_oTLBHost);

                PRI_oNmTLBLine.Nm.KeyPress += new KeyPressEventHandler(NmTLBKeyPress);
                PRI_oNmTLBLine.Nm.ValueChanged += new EventHandler(NmTLBValueChanged);
                PRI_oNmTLBLine.Nm.Minimum = 1;
                

                PRI_oPFHost = new ToolStripControlHostEx(PRI_oPnlPF);
                PRI_oPFHost.AutoSize = false;
                PRI_oPFHost.Padding = new Padding(-1, -1, -1, -1);
                PRI_oPFHost.Margin = new Padding(-1, -1, -1, -1);
                PRI_oPFHost.Visible = false;
                PRI_oStyleCxt.Items.Add(PRI_oPFHost);

                PRI_oNmPFBox.Nm.TextChanged += new EventHandler(NmPFBoxValueChanged);
                PRI_oNmPFBox.Nm.KeyPress += new KeyPressEventHandler(NmPFBoxKeyPress);
                PRI_oNmPFBox.Nm.Minimum = 1;

                PRI_oNmPFRev.Nm.KeyPress += new KeyPressEventHandler(NmPFRevKeyPress);
                PRI_oNmPFRev.Nm.ValueChanged += new EventHandler(NmPFRevValueChanged);
                PRI_oNmPFRev.Nm.Minimum = 1;
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Writes 2 to style parameter 2 when PRI_oRdKagPc is checked, and 1 otherwise. SetKagiPcPt
        /// skips the redraw when the mode is unchanged, so clicking a button that is already
        /// checked does nothing further.
        /// </summary>
        private void RdKagi_Click(Object oSender, EventArgs oArgs) {
            try {
                if (PRI_oRdKagPc.Checked) {
                    SetKagiPcPt(2);
                }
                else {
                    SetKagiPcPt(1);
                }
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Enter only closes the style menu. The value was already applied by the TextChanged
        /// handler.
        /// </summary>
        private void NmKagiKeyPress(Object oSender, KeyPressEventArgs oArgs) {
            try {
                if (oArgs.KeyChar == '\r') {
                    PRI_oStyleCxt.Close();
                }
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Returns false, with dValue left at 0, for null, empty or unparseable text.
        /// Double.TryParse uses the current culture. For example, "2.5" gives true and 2.5, while
        /// "abc" gives false and 0.
        /// </summary>
        private bool GetDoubleValue(string sValue, out double dValue) {
            dValue = 0;
            try {
                if (String.IsNullOrEmpty(sValue)) 
                    return false;
                if (!Double.TryParse(sValue, out dValue)) 
                    return false;
                return true;
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return false;
            }
        }

        /// <summary>
        /// Changes made while the style menu is closed never reach the chart.
        /// </summary>
        private void NmKagiValueChanged(Object oSender, EventArgs oArgs) {
            try {
                if (!PRI_oStyleCxt.Visible) 
                    return;

                double dRevSize;
                if (!GetDoubleValue(PRI_oNmKagRev.Text, out dRevSize)) 
                    return;

                SetKagiReversal(dRevSize);
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Uses an exact double comparison with the cached field, so a redraw happens only when the
        /// reversal really changes. The value goes to style parameter 1.
        /// </summary>
        private void SetKagiReversal(double dRevSize) {
            try {
                if (PRI_dKagRevSize != dRevSize) {
                    PRI_dKagRevSize = dRevSize;
                    PRI_oChart.set_PriceStyleParam(1, PRI_dKagRevSize);  
                    doUpdateChart(true);
                }
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Style parameter 2 carries the Kagi mode, which is 1 or 2, as a double.
        /// </summary>
        private void SetKagiPcPt(int iKagiPcPt) {
            try {
                if (PRI_iKagPcPt != iKagiPcPt) {
                    PRI_iKagPcPt = iKagiPcPt;
                    PRI_oChart.set_PriceStyleParam(2, (double)PRI_iKagPcPt);
                    doUpdateChart(true);
                }
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void NmRenKeyPress(Object oSender, KeyPressEventArgs oArgs) {
            try {
                if (oArgs.KeyChar == '\r') {
                    PRI_oStyleCxt.Close();
                }
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// The parsed value is truncated to int before SetRenkoBoxSize, so text "2.7" is applied as
        /// 2.
        /// </summary>
        private void NmRenValueChanged(Object oSender, EventArgs oArgs) {
            try {
                if (!PRI_oStyleCxt.Visible) return;

                double dRenBoxSize;
                if (!GetDoubleValue(PRI_oNmRenBox.Text, out dRenBoxSize)) 
                    return;
            
                SetRenkoBoxSize((int)dRenBoxSize);
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// The chart receives the box size times PRI_mQValue, while the cache holds the unscaled
        /// size. For example, box 5 with PRI_mQValue 0.25 writes 1.25 to parameter 1.
        /// </summary>
        private void SetRenkoBoxSize(double dRenBoxSize) {
            try {
                if (PRI_dRenBoxSize != dRenBoxSize) {
                    PRI_dRenBoxSize = dRenBoxSize;
                    PRI_oChart.set_PriceStyleParam(1, PRI_dRenBoxSize * (double)PRI_mQValue);
                    doUpdateChart(true);
                }
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Enter closes the menu and returns. Any other key applies the control's current Value.
        /// KeyPress runs before the key reaches the control, so the Value read here does not yet
        /// include the key; the ValueChanged handler picks up the change.
        /// </summary>
        private void NmTLBKeyPress(Object oSender, KeyPressEventArgs oArgs) {
            try {
                if (oArgs.KeyChar == '\r') {
                    PRI_oStyleCxt.Close();
                    return;
                }

                if (!PRI_oStyleCxt.Visible) 
                    return;

                SetTLBLine((int)PRI_oNmTLBLine.Value);
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void NmTLBValueChanged(Object oSender, EventArgs oArgs) {
            try {
                if (!PRI_oStyleCxt.Visible) 
                    return;

                SetTLBLine((int) PRI_oNmTLBLine.Value);
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// The line count goes to style parameter 1 as a double. The redraw is skipped when the
        /// count is unchanged.
        /// </summary>
        private void SetTLBLine(int iTLBLine) {
            try {
                if (PRI_iTLBLine != iTLBLine) {
                    PRI_iTLBLine = iTLBLine;
                    PRI_oChart.set_PriceStyleParam(1, (double)PRI_iTLBLine);  
                    doUpdateChart(true);
                }
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void NmPFBoxKeyPress(Object oSender, KeyPressEventArgs oArgs) {
            try {
                if (oArgs.KeyChar == '\r') {
                    PRI_oStyleCxt.Close();
                }
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Follows the same path as the Renko handler: the parsed text is truncated to int, then
        /// scaled by PRI_mQValue in SetPFBoxSize.
        /// </summary>
        private void NmPFBoxValueChanged(Object oSender, EventArgs oArgs) {
            try {
                if (!PRI_oStyleCxt.Visible) 
                    return;

                double dPFBoxSize;
                if (!GetDoubleValue(PRI_oNmPFBox.Text, out dPFBoxSize)) 
                    return;

                SetPFBoxSize((int) dPFBoxSize);
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Parameter index 1 is written by the Kagi, Renko, TLB and PF box setters. Each setter
        /// keeps its own cached field, so its unchanged-value check compares against that setter's
        /// last value, not against what the chart currently holds at index 1.
        /// </summary>
        private void SetPFBoxSize(double dPFBoxSize) {
            try {
                if (PRI_dPFBoxSize != dPFBoxSize) {
                    PRI_dPFBoxSize = dPFBoxSize;                
                    PRI_oChart.set_PriceStyleParam(1, PRI_dPFBoxSize * (double)PRI_mQValue);
                    doUpdateChart(true);
                }
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void NmPFRevKeyPress(Object oSender, KeyPressEventArgs oArgs) {
            try {
                if (oArgs.KeyChar == '\r') {
                    PRI_oStyleCxt.Close();
                    return;
                }

                if (!PRI_oStyleCxt.Visible)
                    return;

                SetPFRevSize((int) PRI_oNmPFRev.Value);
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void NmPFRevValueChanged(Object oSender, EventArgs oArgs) {
            try {
                if (!PRI_oStyleCxt.Visible) 
                    return;

                SetPFRevSize((int) PRI_oNmPFRev.Value);
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Parameter index 2 is shared with the Kagi mode. As with index 1, the skip check uses
        /// only this setter's cached field.
        /// </summary>
        private void SetPFRevSize(int iPFRevSize) {
            try {
                if (PRI_iPFRevSize != iPFRevSize) {
                    PRI_iPFRevSize = iPFRevSize;
                    PRI_oChart.set_PriceStyleParam(2, (double)PRI_iPFRevSize);  
                    doUpdateChart(true);
                }
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
    
        /// <summary>
        /// Places the weight panel inside the existing PRI_oMnuSeriesWeight submenu and limits the
        /// input to 1..100. Its handlers act only while PRI_oCxtChart2 is visible.
        /// </summary>
        private void SetupWeightMenu() {
            try {
                PRI_oWeightHost = new ToolStripControlHostEx(PRI_oPnlWeight);
                PRI_oWeightHost.AutoSize = false;
                PRI_oWeightHost.Padding = new Padding(-1, -1, -1, -1);
                PRI_oWeightHost.Margin = new Padding(-1, -1, -1, -1);

                PRI_oMnuSeriesWeight.DropDown.Items.Add(PRI_oWeightHost);

                ToolStripLabel oTSL = new ToolStripLabel(); // we have done this to lose the padding on the first element
                oTSL.Height = 1;
                PRI_oMnuSeriesWeight.DropDown.Items.Add(oTSL);

                PRI_oNmWeight.Nm.Maximum = 100;
                PRI_oNmWeight.Nm.Minimum = 1;

                PRI_oNmWeight.Nm.KeyPress += new KeyPressEventHandler(NmWeightKeyPress);
                PRI_oNmWeight.Nm.ValueChanged += new EventHandler(NmWeightValueChanged);
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Places the expansion panel in the PRI_oMnuExpand submenu with a 0..1000 range in steps
        /// of 1. Only TextChanged is hooked here. A value of 0 sends ExpandChart into its reset
        /// branch.
        /// </summary>
        private void SetupExpandMenu() {
            try {
                PRI_oExpandHost = new ToolStripControlHostEx(PRI_oPnlExpand);
                PRI_oExpandHost.AutoSize = false;
                PRI_oExpandHost.Padding = new Padding(-1, -1, -1, -1);
                PRI_oExpandHost.Margin = new Padding(-1, -1, -1, -1);

                PRI_oMnuExpand.DropDown.Items.Add(PRI_oExpandHost);

                ToolStripLabel oTSL = new ToolStripLabel(); // we have done this to lose the padding on the first element
                oTSL.Height = 1;
                PRI_oMnuExpand.DropDown.Items.Add(oTSL);

                PRI_oNmExpand.Nm.Maximum = 1000;
                PRI_oNmExpand.Nm.Minimum = 0;
                PRI_oNmExpand.Nm.Increment = 1;

                PRI_oNmExpand.Nm.TextChanged += new EventHandler(NmExpandTextChanged);
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Unlike the style handlers, this has no visibility check. Every text change passes the
        /// control's Value to ExpandChart, whose equality check drops repeats.
        /// </summary>
        private void NmExpandTextChanged(Object oSender, EventArgs oArgs) {

            try {

                ExpandChart((int)PRI_oNmExpand.Value);
                return;

            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }


        private void NmExpandKeyPress(Object oSender, KeyPressEventArgs oArgs) {
            try {
                ExpandChart((int)PRI_oNmExpand.Value);
                return;
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void NmExpandValueChanged(Object oSender, EventArgs oArgs) {
            try {

                ExpandChart((int)PRI_oNmExpand.Value);
                return;
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// PRI_iDTicks holds the current expansion; the same value without bForce returns at once.
        /// Leaving the unexpanded state (PRI_iDTicks &lt;= 0) resets the y-scale min/max, checks
        /// the menu item and colours Reset. A tick count of zero or less hands off to
        /// ResetYScaleExpand before PRI_iDTicks is touched here. bForce recomputes even when the
        /// count is unchanged and re-hides existing helper series. bUpdate false skips the final
        /// chart Update.
        /// </summary>
        private void ExpandChart(int iTicks, bool bForce = false, bool bUpdate = true) {
            try {

                int iSize = 0;
                bool bHighAdd = false, bLowAdd = false;
                
                if (!bForce && iTicks == PRI_iDTicks)
                    return;

                if (PRI_iDTicks <= 0) {
                    ResetYScaleMinMax();
                    PRI_oMnuExpand.Checked = true;
                    PRI_oMnuReset.BackColor = Color.GreenYellow;
                }

                if (iTicks <= 0) {
                    ResetYScaleExpand();
                    return;
                }

                PRI_iDTicks = iTicks;
                double dTicks;
                // The visible window is read before the series change and written back after it.
                // The last record is taken from PRI_iVisibleRecords, not read from the chart.
                int iFirst = PRI_oChart.FirstVisibleRecord;
                int iLast = iFirst + PRI_iVisibleRecords;
                
                // GetPanelBySeriesName returns -1 when the series is missing. A missing series is
                // created hidden and filled by AppendValue with the dates of the source records.
                // An existing one is overwritten record by record.
                if (PRI_oChart.GetPanelBySeriesName(LOW2) == -1) {
                    bLowAdd = true;
                    PRI_oChart.AddSeries(LOW2, SeriesType.stLineChart, iSize);
                    PRI_oChart.set_SeriesVisible(LOW2, false);
                }
                else if (bForce)
                    PRI_oChart.set_SeriesVisible(LOW2, false);


                if (PRI_oChart.GetPanelBySeriesName(HIGH2) == -1) {
                    bHighAdd = true;
                    PRI_oChart.AddSeries(HIGH2, SeriesType.stLineChart, iSize);
                    PRI_oChart.set_SeriesVisible(HIGH2, false);
                }
                else if (bForce)
                    PRI_oChart.set_SeriesVisible(HIGH2, false);

                PRI_oChart.FirstVisibleRecord = iFirst;
                PRI_oChart.LastVisibleRecord = iLast;

                // For example, PRI_mQValue 0.25 and 4 ticks give dTicks 1.0. A bar with high 100.5
                // and low 99.75 then gets HIGH2 101.5 and LOW2 98.75.
                dTicks = (double)PRI_mQValue * iTicks;

                // Records are indexed 1..RecordCount inclusive. Appending in this order keeps each
                // helper value on the same date as its source bar.
                for (int i = 1, iCount = PRI_oChart.RecordCount; i <= iCount; i++) {
                    if (bHighAdd) 
                        PRI_oChart.AppendValue(HIGH2, PRI_oChart.GetJDate(HIGH, i), PRI_oChart.GetValue(HIGH, i) + dTicks);
                    else
                        PRI_oChart.EditValueByRecord(HIGH2, i, PRI_oChart.GetValue(HIGH, i) + dTicks);

                    if (bLowAdd)
                        PRI_oChart.AppendValue(LOW2, PRI_oChart.GetJDate(LOW, i), PRI_oChart.GetValue(LOW, i) - dTicks);
                    else
                        PRI_oChart.EditValueByRecord(LOW2, i, PRI_oChart.GetValue(LOW, i) - dTicks);
                }
                if (bUpdate)
                    PRI_oChart.Update();
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Performs the same helper-series update as ExpandChart but handles zero itself. It clears
        /// PRI_iDTicks, unchecks the menu, zeroes the input and resets the y-scale, then still
        /// rewrites HIGH2 and LOW2 with dTicks 0, so they equal HIGH and LOW. Unlike ExpandChart,
        /// it does not save and restore the visible window. Its positive branch does not reset the
        /// y-scale min/max.
        /// </summary>
        private void ExpandChartScroll(int iTicks, bool bForce = false, bool bUpdate = true) {
            try {
                int iSize = 0;
                bool bHighAdd = false, bLowAdd = false;
                
                if (!bForce && iTicks == PRI_iDTicks)
                    return;

                if (iTicks <= 0) {
                    if (PRI_iDTicks == 0) 
                        return;

                    PRI_oMnuExpand.Checked = false;
                    PRI_iDTicks = 0;
                    // Setting the input's Value can fire its TextChanged handler. Because
                    // PRI_iDTicks is zeroed first, the resulting ExpandChart(0) call returns at
                    // its equality check.
                    PRI_oNmExpand.Value = 0;
                    ResetYScaleMinMax();
                }
                else {
                    PRI_iDTicks = iTicks;
                    PRI_oMnuExpand.Checked = true;
                    PRI_oMnuReset.BackColor = Color.GreenYellow;
                }
                
                if (PRI_oChart.GetPanelBySeriesName(LOW2) == -1) {
                    bLowAdd = true;
                    PRI_oChart.AddSeries(LOW2, SeriesType.stLineChart, iSize);
                    PRI_oChart.set_SeriesVisible(LOW2, false);
                }
                else if (bForce)
                    PRI_oChart.set_SeriesVisible(LOW2, false);

                if (PRI_oChart.GetPanelBySeriesName(HIGH2) == -1) {
                    bHighAdd = true;
                    PRI_oChart.AddSeries(HIGH2, SeriesType.stLineChart, iSize);
                    PRI_oChart.set_SeriesVisible(HIGH2, false);
                }
                else if (bForce)
                    PRI_oChart.set_SeriesVisible(HIGH2, false);

                double dTicks = (double)PRI_mQValue * iTicks;
                for (int i = 1, iCount = PRI_oChart.RecordCount; i <= iCount; i++) {
                    if (bHighAdd) 
                        PRI_oChart.AppendValue(HIGH2, PRI_oChart.GetJDate(HIGH, i), PRI_oChart.GetValue(HIGH, i) + dTicks);
                    else
                        PRI_oChart.EditValueByRecord(HIGH2, i, PRI_oChart.GetValue(HIGH, i) + dTicks);

                    if (bLowAdd)
                        PRI_oChart.AppendValue(LOW2, PRI_oChart.GetJDate(LOW, i), PRI_oChart.GetValue(LOW, i) - dTicks);
                    else
                        PRI_oChart.EditValueByRecord(LOW2, i, PRI_oChart.GetValue(LOW, i) - dTicks);
                }
                if (bUpdate)
                    PRI_oChart.Update();
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Acts only while PRI_oCxtChart2 is open. Like the TLB handler, it reads Value before the
        /// pressed key is applied.
        /// </summary>
        private void NmWeightKeyPress(Object oSender, KeyPressEventArgs oArgs) {
            try {
                if (!PRI_oCxtChart2.Visible) 
                    return;

                SetObjectWeight((int) PRI_oNmWeight.Value);
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void NmWeightValueChanged(Object oSender, EventArgs oArgs) {
            try {
                if (!PRI_oCxtChart2.Visible) return;
                SetObjectWeight((int)PRI_oNmWeight.Value);
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Creates the OrderDefault form as non-top-level and takes its order panel into
        /// PRI_oPnlOrderParams for SetupOrderDefaultsMenu to host. The saved duration, route and
        /// venue fields are passed by ref, so PopulateExchangeLevel may update them. It also builds
        /// the OBOrder editor and a drop-down that hosts its modify panel; that drop-down's Closing
        /// handler applies the edits.
        /// </summary>
        private void InitOrderDefaults() {
            try {
                Def = new OrderDefault();
                Def.TopLevel = false;
                PRI_oPnlOrderParams = Def.PRI_oPnlOrderParams;
                Def.PopulateTrailFields();
                Def.PopulateExchangeLevel(null, null, ref PRI_sSvDuration, ref PRI_sSvRoute, ref PRI_sSvVenue, false, 0, false);
                Def.SetOrderParamWidth();
                Def.PRI_oChkPeg.CheckedChanged += new EventHandler(ChkPegCheckedChanged);

                PRI_oOBOrder = new OBOrder(GetWindowName());
                PRI_oOBOrder.OnClose += new MethodInvoker(OBOrderOnClose);
                PRI_oOBOrder.OnCancelOCO += new Action<string>(OBOrderOnCancelOCO);

                PRI_oPnlModifyOrder = PRI_oOBOrder.PRI_oPnlModifyOrder;

                PRI_oOrderModifyHost = new ToolStripControlHostEx(PRI_oPnlModifyOrder);
                PRI_oOrderModifyHost.AutoSize = false;
                PRI_oOrderModifyHost.Padding = new Padding(-1, -1, -1, -1);
                PRI_oOrderModifyHost.Margin = new Padding(-1, -1, -1, -1);
                PRI_oOrderModifyDp = new ToolStripDropDown();
                PRI_oOrderModifyDp.Items.Add(PRI_oOrderModifyHost);
                PRI_oOrderModifyDp.Closing += new ToolStripDropDownClosingEventHandler(OrderModifyDpClosing);
                PRI_oPnlModifyOrder.Visible = false;
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Closing the drop-down here raises its Closing event, so OrderModifyDpClosing runs in
        /// this case too.
        /// </summary>
        private void OBOrderOnClose() {
            try {
                PRI_oOrderModifyDp.Close();
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void OBOrderOnCancelOCO(string sKey) {
            try {
                RemoveOCOOrder(sKey, true);
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// A keyboard close skips ModifyAnyOrders, while every other close reason applies the
        /// pending edits. MakeSelectable is queued with BeginInvoke, so it runs after this event
        /// returns. It uses the key that ToggleOrderModify stored in the editor's Tag.
        /// </summary>
        private void OrderModifyDpClosing(Object oSender, ToolStripDropDownClosingEventArgs oArgs) {
            try {
                if (oArgs.CloseReason != ToolStripDropDownCloseReason.Keyboard) {
                    PRI_oOBOrder.ModifyAnyOrders();
                }

                this.BeginInvoke(new Action<string>(MakeSelectable), PRI_oOBOrder.Tag as string);

            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Marks the line object with this key as selectable and redraws the chart.
        /// </summary>
        private void MakeSelectable(string sKey) {
            try {
                PRI_oChart.set_ObjectSelectable(ObjectType.otLineObject, sKey, true);
                PRI_oChart.Update();
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Only opens the editor and never closes it. Returns true when it opened it, and false
        /// when the drop-down was already visible or an error was logged. The key is stored in Tag
        /// before Show so that the Closing handler can find it later.
        /// </summary>
        private bool ToggleOrderModify(string sKey, SortedList<string, OBOrderType> oOrders = null, int? iBottom = null) {
            try {
                if (!PRI_oOrderModifyDp.Visible) {
                    Point oPoint = PRI_oChart.PointToClient(MousePosition);
                    oPoint.Y = oPoint.Y + 50;

                    if (iBottom.HasValue)
                        oPoint.Y = iBottom.Value;

                    PRI_oOBOrder.Tag = sKey;
                    PRI_oOBOrder.SetOrders(oOrders, PRI_oOCO, Def.PRI_oChkOrderConfirm.Checked);
                    PRI_oOrderModifyDp.Show(MousePosition);
                    PRI_oPnlModifyOrder.Visible = true;
                    PRI_oOBOrder.SelectSomething();

                    return true;
                }
                return false;
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return false;
            }
        }

        private void LbIndClosed(Object oSender, ToolStripDropDownClosedEventArgs oArgs) {
        }

        private void LbIndicatorsKeyDown(Object oSender, KeyEventArgs oArgs) {
        }

        private void LbIndicatorsClick(Object oSender, EventArgs oArgs) {
        }

        private void SetupIntervalMenu() {
        }

        /// <summary>
        /// Picks the look-back count from the chart type and, for some types, the interval. For
        /// example, a TickBar chart with interval 100 returns PRI_iLBTick, and a RangeBar chart
        /// with interval 2 returns PRI_iLBRange. A TimeBar chart with an unlisted ChartType2, or
        /// any unlisted ChartType, returns 1.
        /// </summary>
        private int GetDefaultLookBack(int iInterval = 1) { // iInterval used to detect if its a 1 or 2 second bar or tick
            try {
                switch (PRI_oChartType) {
                    case ChartType.TimeBar:
                        switch (PRI_oChartType2) {
                            case ChartType2.SecondBars:
                                return iInterval <= 10 ? PRI_iLBSecond : PRI_iLBSecond11;
                            case ChartType2.MinuteBars:
                                return PRI_iLBMinute;
                            case ChartType2.HourlyBars:
                                return PRI_iLBHour;
                            case ChartType2.DailyBars:
                                return PRI_iLBDaily;
                            case ChartType2.WeeklyBars:
                                return PRI_iLBWeekly;
                        }
                        break;
                    case ChartType.TickBar:
                        return iInterval <= 10 ? PRI_iLBTick1 : PRI_iLBTick;
                    case ChartType.RangeBar:
                        return iInterval <= 1 ? PRI_iLBRange1 : PRI_iLBRange;
                    case ChartType.VolumeBar:
                        return iInterval <= 10 ? PRI_iLBVolume1 : PRI_iLBVolume;
                }
                return 1;
            }
            catch (Exception oEx) {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                return 1;
            }
        }
    } // class TimeBars
} // namespace gallero
