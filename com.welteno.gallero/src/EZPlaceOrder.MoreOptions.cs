/*
 * Drives the order form's expandable options area. Check boxes show, hide, enable or switch off
 * other option controls, and the layout helpers then recompute the panel, group box and client
 * heights so the window fits what is visible. A dynamic pricing mode registers the form for market
 * data on the current token, and UpdateDynamic moves a chosen record price by a tick count into
 * the stop and limit price fields. Freeze settings picked in a hosted drop-down can stop those
 * updates now or at a set time of day. Each handler catches and logs its own exceptions, so a
 * failing step stops the handler where it failed instead of reaching the caller.
 */
using com.prideren.omne.om;
using com.prideren.omne.ose;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    public partial class EZPlaceOrder : KeyForm, INotification, IUpdateSettings, IOCOConfirm, IAppWindow
    {
        /// <summary>
        /// Opens or closes the options panel and resizes the window to match. Opening repositions
        /// the avalanche controls and sizes the panel and main group box from them. Closing shrinks
        /// the group box to sit 10 pixels below the toggle label. AdjustHeight runs last because it
        /// reads the group box height that both branches have just set.
        /// </summary>
        void ToggleMoreOptions()
        {
            try
            {
                if (!PRI_bMoreVisible)
                {
                    PRI_bMoreVisible = true;
                    PRI_oPnlMore.Visible = true;

                    PRI_oLblMore.Text = "Hide more options";
                    // ToggleDrip must come before ToggleAvalanche, which sizes the panel from the
                    // avalanche panel positions that ToggleDrip has just moved.
                    ToggleDrip();

                    ToggleAvalanche();
                }
                else
                {
                    PRI_bMoreVisible = false;
                    PRI_oPnlMore.Visible = false;
                    PRI_oLblMore.Text = "Show more options";
                    PRI_oMainGrpBox.Height = PRI_oLblMore.Bottom + 10;
                }

                // The label text was just replaced with an English string, so it is localized
                // again and repainted at once.
                Phoenix.LocalizeControl2(PRI_oLblMore, false, true);
                PRI_oLblMore.Refresh();

                AdjustHeight();
            }
            catch (Exception excp)
            {
                AppMain.PUB_oCommonFuns.addToLog(excp);
            }
        }

        /// <summary>
        /// Sets the client height from the visible parts, keeping the current width. With the lower
        /// part visible, the touch group takes its height plus 22. The main group box, a fixed 26
        /// and the place-order button are always added. For example, touch 80, group box 200 and
        /// button 30 give 102 + 256 = 358.
        /// </summary>
        void AdjustHeight()
        {
            try
            {
                int iClientHeight;
                if (PUB_bLowerVisible)
                {
                    iClientHeight = PRI_oGpTouch.Height + 12 + 10;
                }
                else
                {
                    iClientHeight = 0;
                }

                iClientHeight += PRI_oMainGrpBox.Height + 10 + 16 + PRI_oBnPlaceOrder.Height;
                ClientSize = new Size(ClientSize.Width, iClientHeight);
                Invalidate();
            }
            catch (Exception excp)
            {
                AppMain.PUB_oCommonFuns.addToLog(excp);
            }
        }

        /// <summary>
        /// The seconds box and its label are shown only while cancel-after is checked.
        /// </summary>
        void ChkCancelAfterCheckedChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_oNmCancelAfter.Visible = PRI_oChkCancelAfter.Checked;
                PRI_oLblSecs.Visible = PRI_oChkCancelAfter.Checked;
            }
            catch (Exception excp)
            {
                AppMain.PUB_oCommonFuns.addToLog(excp);
            }
        }

        void ChkMarketAfterCheckedChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_oNmMktAfter.Visible = PRI_oChkMktAfter.Checked;
                PRI_oLblMktAfter.Visible = PRI_oChkMktAfter.Checked;
            }
            catch (Exception excp)
            {
                AppMain.PUB_oCommonFuns.addToLog(excp);
            }
        }

        void ChkMarketWhenCheckedChanged(object oSender, EventArgs oArgs)
        {
        }

        /// <summary>
        /// PRI_sBracket keeps the combo text as it was when the box was checked, and null means no
        /// bracket. Later combo changes are not copied by this handler.
        /// </summary>
        void ChkBracketCheckedChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_oCbBracket.Visible = PRI_oChkBracket.Checked;
                PRI_oBnBracketConfig.Visible = PRI_oChkBracket.Checked;
                PRI_oGpBracket.Visible = PRI_oChkBracket.Checked;

                if (PRI_oChkBracket.Checked)
                {
                    PRI_sBracket = PRI_oCbBracket.Text;
                }
                else
                {
                    PRI_sBracket = null;
                }
            }
            catch (Exception excp)
            {
                AppMain.PUB_oCommonFuns.addToLog(excp);
            }
        }

        /// <summary>
        /// When checked, EnDisUserTagSaveDel decides whether the save/delete label shows. When
        /// unchecked, the label is always hidden.
        /// </summary>
        void ChkUserTagCheckedChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_oCbUserTag.Visible = PRI_oChkUserTag.Checked;
                if (PRI_oChkUserTag.Checked)
                {
                    EnDisUserTagSaveDel();
                }
                else
                {
                    PRI_oLblUserTagSaveDel.Visible = false;
                }
            }
            catch (Exception excp)
            {
                AppMain.PUB_oCommonFuns.addToLog(excp);
            }
        }

        /// <summary>
        /// Template mode swaps the account combo for the text box, which shows "Template: " plus
        /// the selected template. SelectedItem cast with "as" gives null when nothing is selected,
        /// so the box then reads just "Template: ". Painting the box in the form's BackColor makes
        /// it blend into the form.
        /// </summary>
        void ChkAccTemplateCheckedChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_oCbAccTemplate.Visible = PRI_oChkAccTemplates.Checked;
                PRI_oBnAccTemplateConfig.Visible = PRI_oChkAccTemplates.Checked;
                PRI_bAccTemplate = PRI_oChkAccTemplates.Checked;

                if (PRI_bAccTemplate)
                {
                    PRI_sAccTemplate = PRI_oCbAccTemplate.SelectedItem as string;
                    PRI_oCbAccounts.Visible = false;
                    PRI_oTxtAccount.BackColor = BackColor;
                    PRI_oTxtAccount.Visible = true;

                    PRI_oTxtAccount.Text = "Template: " + PRI_sAccTemplate;
                    PRI_oTxtAccount.Invalidate();
                }
                else
                {
                    PRI_sAccTemplate = null;
                    PRI_oCbAccounts.Visible = true;
                    PRI_oTxtAccount.Visible = false;
                    PRI_oTxtAccount.Text = String.Empty;
                    PRI_oTxtAccount.Invalidate();
                }

                // Account templates and avalanche are not allowed together, so turning templates
                // on clears avalanche. Setting Checked raises that box's CheckedChanged event.
                if (PRI_oChkAccTemplates.Checked && PRI_oChkAvalanche.Checked)
                    PRI_oChkAvalanche.Checked = false;
            }
            catch (Exception excp)
            {
                AppMain.PUB_oCommonFuns.addToLog(excp);
            }
        }

        /// <summary>
        /// Ignored outside template mode, so picking a template while the box is unchecked leaves
        /// PRI_sAccTemplate null.
        /// </summary>
        void CbAccTemplateCommitted(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_bAccTemplate)
                {
                    PRI_sAccTemplate = PRI_oCbAccTemplate.SelectedItem as string;
                    PRI_oTxtAccount.Text = "Template: " + PRI_sAccTemplate;
                    PRI_oTxtAccount.Invalidate();
                }
            }
            catch (Exception excp)
            {
                AppMain.PUB_oCommonFuns.addToLog(excp);
            }
        }

        void LblMoreEnterPressed()
        {
            try
            {
                ToggleMoreOptions();
            }
            catch (Exception excp)
            {
                AppMain.PUB_oCommonFuns.addToLog(excp);
            }
        }

        /// <summary>
        /// Showing the avalanche panel clears release, account templates and drip, so at most one
        /// of these stays on after this runs. Layout is suspended while controls change visibility
        /// and sizes. ResumeLayout is also called in the catch, so an exception does not leave
        /// layout suspended.
        /// </summary>
        void ChkAvalancheChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                SuspendLayout();
                PRI_oPnlAvalanche.Visible = PRI_oChkAvalanche.Checked;
                if (PRI_oChkAvalanche.Checked)
                {
                    // The release date picker is made visible each time avalanche is turned on.
                    if (!PRI_oDtAvRelease.Visible)
                        PRI_oDtAvRelease.Visible = true;

                    if (PRI_oChkRelease.Checked)
                        PRI_oChkRelease.Checked = false;

                    if (PRI_oChkAccTemplates.Checked)
                        PRI_oChkAccTemplates.Checked = false;

                    if (PRI_oChkDrip.Checked)
                        PRI_oChkDrip.Checked = false;
                }

                // The panel and group box heights must be fixed before AdjustHeight computes the
                // client height from them.
                ToggleAvalanche();
                AdjustHeight();
                ResumeLayout();
            }
            catch (Exception excp)
            {
                AppMain.PUB_oCommonFuns.addToLog(excp);
                ResumeLayout();
            }
        }

        /// <summary>
        /// Returns the lowest edge of the drip section: the drip panel's bottom when drip is
        /// checked, otherwise the check box's own bottom.
        /// </summary>
        int GetDripBottom()
        {
            try
            {
                if (PRI_oChkDrip.Checked)
                    return PRI_oPnlDp.Bottom;
                return PRI_oChkDrip.Bottom;
            }
            catch (Exception excp)
            {
                AppMain.PUB_oCommonFuns.addToLog(excp);
                return PRI_oChkDrip.Bottom;
            }
        }

        /// <summary>
        /// Pulse stream counts as active only when login details exist and their pulse order limit
        /// is above zero. No login or an exception counts as inactive.
        /// </summary>
        bool IsPulseStreamActivated()
        {
            try
            {

                if (AppMain.PUB_oLoginDetails == null)
                    return false;

                return AppMain.PUB_oLoginDetails.iPulseOrderLimit > 0;
            }
            catch (Exception excp)
            {
                AppMain.PUB_oCommonFuns.addToLog(excp);
                return false;
            }
        }

        /// <summary>
        /// Sets the options panel height for three cases. Without pulse stream, the panel ends one
        /// checkbox-to-panel gap plus 2 below the user-tag row, cutting off the avalanche controls.
        /// With avalanche checked, it ends 2 below the avalanche panel. Otherwise it ends 2 below
        /// the avalanche panel's top. Example without pulse: user tag top 100, avalanche check top
        /// 130 and panel top 150 give 100 + 22 = 122.
        /// </summary>
        void ToggleAvalanche()
        {
            try
            {
                if (!IsPulseStreamActivated())
                {
                    PRI_oPnlMore.Height = PRI_oChkUserTag.Top + GetNonAvTop();
                }
                else if (PRI_oChkAvalanche.Checked)
                    PRI_oPnlMore.Height = PRI_oPnlAvalanche.Bottom + 2;
                else
                    PRI_oPnlMore.Height = PRI_oPnlAvalanche.Top + 2;

                // The main group box always extends 14 pixels below the options panel, whichever
                // case applied above.
                PRI_oMainGrpBox.Height = PRI_oPnlMore.Bottom + 14;

            }
            catch (Exception excp)
            {
                AppMain.PUB_oCommonFuns.addToLog(excp);
            }
        }

        /// <summary>
        /// Makes the numeric control refresh its text when focus leaves. A sender that is not a
        /// Numeric gives null, and the resulting exception is logged.
        /// </summary>
        void NmAvTotOrdersLeave(object oSender, EventArgs oArgs)
        {
            try
            {
                Numeric oNm = oSender as Numeric;
                oNm.UpdateText();
            }
            catch (Exception excp)
            {
                AppMain.PUB_oCommonFuns.addToLog(excp);
            }
        }

        void LblUpdateMouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                UpdateOrder();
            }
            catch (Exception excp)
            {
                AppMain.PUB_oCommonFuns.addToLog(excp);
            }
        }

        /// <summary>
        /// Each of the following check handlers enables its paired input only while the box is
        /// checked, leaving its value in place when disabled.
        /// </summary>
        void ChkAvModeChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_oCbAvMode.Enabled = PRI_oChkAvMode.Checked;
            }
            catch (Exception excp)
            {
                AppMain.PUB_oCommonFuns.addToLog(excp);
            }
        }

        void ChkAvReleaseAtChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_oDtAvRelease.Enabled = PRI_oChkAvReleaseAt.Checked;
                PRI_oNmAvReleaseMSec.Enabled = PRI_oChkAvReleaseAt.Checked;
            }
            catch (Exception excp)
            {
                AppMain.PUB_oCommonFuns.addToLog(excp);
            }
        }


        void ChkDpTotalQtyChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_oNmDpTotalQty.Enabled = PRI_oChkDpTotalQty.Checked;
            }
            catch (Exception excp)
            {
                AppMain.PUB_oCommonFuns.addToLog(excp);
            }
        }

        void ChkDpNumOrdersChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_oNmDpNumOrders.Enabled = PRI_oChkDpNumOrders.Checked;
            }
            catch (Exception excp)
            {
                AppMain.PUB_oCommonFuns.addToLog(excp);
            }
        }

        void ChkModeChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_oCbMode.Enabled = PRI_oChkMode.Checked;
            }
            catch (Exception excp)
            {
                AppMain.PUB_oCommonFuns.addToLog(excp);
            }
        }

        /// <summary>
        /// The start can come from either an explicit time (number and date) or a mode combo, and
        /// the radio keeps exactly one of those inputs enabled.
        /// </summary>
        void ChkRdDpFromChanged(object oSender, EventArgs oArgs)
        {

            try
            {
                if (PRI_oRdDpTimeFrom.Checked)
                {
                    PRI_oNmDpStart.Enabled = true;
                    PRI_oDtDpStart.Enabled = true;
                    PRI_oCbDpModeStart.Enabled = false;
                }
                else
                {
                    PRI_oNmDpStart.Enabled = false;
                    PRI_oDtDpStart.Enabled = false;
                    PRI_oCbDpModeStart.Enabled = true;
                }
            }
            catch (Exception excp)
            {
                AppMain.PUB_oCommonFuns.addToLog(excp);
            }
        }

        /// <summary>
        /// The same rule applies to the end: the time inputs and the mode combo are never enabled
        /// together.
        /// </summary>
        void ChkRdDpEndChanged(object oSender, EventArgs oArgs)
        {

            try
            {
                if (PRI_oRdDpTimeTo.Checked)
                {
                    PRI_oNmDpEnd.Enabled = true;
                    PRI_oDtDpEnd.Enabled = true;
                    PRI_oCbDpModeEnd.Enabled = false;
                }
                else
                {
                    PRI_oNmDpEnd.Enabled = false;
                    PRI_oDtDpEnd.Enabled = false;
                    PRI_oCbDpModeEnd.Enabled = true;
                }

            }
            catch (Exception excp)
            {
                AppMain.PUB_oCommonFuns.addToLog(excp);
            }


        }

        void ChkReleaseAtChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_oDtRelease.Enabled = PRI_oChkReleaseAt.Checked;
                PRI_oNmReleaseMSec.Enabled = PRI_oChkReleaseAt.Checked;
            }
            catch (Exception excp)
            {
                AppMain.PUB_oCommonFuns.addToLog(excp);
            }
        }

        /// <summary>
        /// The trailing panel's visibility follows the check box. EnDisLimDynamic also clears and
        /// hides this box for stop orders in dynamic mode.
        /// </summary>
        void ChkTrCheckedChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                PRI_oPnlTr.Visible = PRI_oChkTr.Checked;
            }
            catch (Exception excp)
            {
                AppMain.PUB_oCommonFuns.addToLog(excp);
            }
        }

        /// <summary>
        /// The gradient brush is built from BackColor, so it is rebuilt whenever the form's back
        /// color changes.
        /// </summary>
        void FrmBackColorChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                CreateBgBrush();
            }
            catch (Exception excp)
            {
                AppMain.PUB_oCommonFuns.addToLog(excp);
            }
        }

        /// <summary>
        /// Builds the background gradient over a rectangle running from the top of the client area
        /// to the transaction-type combo's bottom plus 38 and the button height. The gradient runs
        /// vertically at 90 degrees. The sigma bell shape with focus 0.5 puts plain BackColor at
        /// the middle, fading to the 1.1-brightened color at the top and bottom edges.
        /// </summary>
        void CreateBgBrush()
        {
            try
            {
                Rectangle oRect = ClientRectangle;
                oRect.Height = PRI_oCbTxnType.Bottom + 12 + 10 + 16 + PRI_oBnPlaceOrder.Height;

                PRI_oBgBrush = new LinearGradientBrush(oRect, RGBHSL.ModifyBrightness(BackColor, 1.1), BackColor, 90.0F);
                PRI_oBgBrush.SetSigmaBellShape(0.5f, 1f);

            }
            catch (Exception excp)
            {
                AppMain.PUB_oCommonFuns.addToLog(excp);
            }
        }

        /// <summary>
        /// Until CreateBgBrush has succeeded the brush is null and nothing extra is painted. Once
        /// it exists, the whole client area is filled, not just the rectangle the brush was built
        /// for.
        /// </summary>
        void FrmPaint(object oSender, PaintEventArgs oArgs)
        {
            try
            {
                if (PRI_oBgBrush != null)
                    oArgs.Graphics.FillRectangle(PRI_oBgBrush, ClientRectangle);
            }
            catch (Exception excp)
            {
                AppMain.PUB_oCommonFuns.addToLog(excp);
            }
        }

        /// <summary>
        /// Drip switches off avalanche, release and account templates, the counterpart of
        /// ChkAvalancheChanged. Layout is suspended while it works and resumed in both paths,
        /// including after an exception.
        /// </summary>
        void ChkDripChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                SuspendLayout();
                PRI_oPnlDp.Visible = PRI_oChkDrip.Checked;
                ToggleDrip();
                if (PRI_oChkDrip.Checked)
                {
                    if (PRI_oChkAvalanche.Checked)
                        PRI_oChkAvalanche.Checked = false;

                    if (PRI_oChkRelease.Checked)
                        PRI_oChkRelease.Checked = false;

                    if (PRI_oChkAccTemplates.Checked)
                        PRI_oChkAccTemplates.Checked = false;

                    // Runs only when drip is turned on, after the conflicting options have been
                    // cleared.
                    EnDisDripLimitPrice();

                }
                ToggleAvalanche();
                AdjustHeight();
                ResumeLayout();
            }
            catch (Exception excp)
            {
                AppMain.PUB_oCommonFuns.addToLog(excp);
                ResumeLayout();
            }
        }

        /// <summary>
        /// Places the avalanche check box one row below the user-tag box, using the gap between the
        /// account-template and user-tag boxes as the row height. It moves the avalanche panel with
        /// it so the checkbox-to-panel offset stays the same. Example: template top 70, user tag
        /// 100 and offset 20 give check box 130 and panel 150. It does not read the drip check box.
        /// </summary>
        void ToggleDrip()
        {
            try
            {
                int iDiff = PRI_oPnlAvalanche.Top - PRI_oChkAvalanche.Top;

                PRI_oChkAvalanche.Top = PRI_oChkUserTag.Top + (PRI_oChkUserTag.Top - PRI_oChkAccTemplates.Top);

                PRI_oPnlAvalanche.Top = PRI_oChkAvalanche.Top + iDiff;
            }
            catch (Exception excp)
            {
                AppMain.PUB_oCommonFuns.addToLog(excp);
            }
        }

        /// <summary>
        /// Returns the vertical gap from the avalanche check box to its panel plus 2. It returns 10
        /// if reading the positions throws.
        /// </summary>
        int GetNonAvTop()
        {
            try
            {
                int iDiff = PRI_oPnlAvalanche.Top - PRI_oChkAvalanche.Top;
                return iDiff + 2;
            }
            catch (Exception excp)
            {
                AppMain.PUB_oCommonFuns.addToLog(excp);
                return 10;
            }
        }

        void CbRouteIndexChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                EnDisVenue(null);
            }
            catch (Exception excp)
            {
                AppMain.PUB_oCommonFuns.addToLog(excp);
            }
        }

        /// <summary>
        /// Copies the selected release text into its label. Unlike the other handlers here, it has
        /// no try/catch.
        /// </summary>
        void CbReleaseWChanged(object oSender, EventArgs oArgs)
        {
            PRI_oLblReleaseWField.Text = PRI_oCbReleaseW.Text;
        }

        /// <summary>
        /// Reduces the release choice to two cases: index 0 selects entry 0, and any other index,
        /// such as 1 or 3, selects entry 1. Index -1 (no selection) also maps to 1.
        /// </summary>
        void CbReleaseWPChanged(object oSender, EventArgs oArgs)
        {
            try
            {

                if (PRI_oCbReleaseWP.SelectedIndex == 0)
                    PRI_oCbReleaseW.SelectedIndex = 0;
                else
                    PRI_oCbReleaseW.SelectedIndex = 1;


            }
            catch (Exception excp)
            {
                AppMain.PUB_oCommonFuns.addToLog(excp);
            }

        }

        void LblUserTagSaveDelMouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                LblUserTagSaveDelEnterPressed();
            }
            catch (Exception excp)
            {
                AppMain.PUB_oCommonFuns.addToLog(excp);
            }
        }

        /// <summary>
        /// The label's current text picks the action. "Save" adds the typed tag to the order store,
        /// and any other text deletes it.
        /// </summary>
        void LblUserTagSaveDelEnterPressed()
        {
            try
            {
                if (PRI_oLblUserTagSaveDel.Text == "Save")
                    OrderStore.AddUserTag(PRI_oCbUserTag.Text);
                else
                    OrderStore.DeleteUserTag(PRI_oCbUserTag.Text);
            }
            catch (Exception excp)
            {
                AppMain.PUB_oCommonFuns.addToLog(excp);
            }
        }

        /// <summary>
        /// Sets the save/delete label from the typed tag. An empty tag hides it. An unknown tag
        /// offers "Save" and a stored tag offers "Delete". The label is made visible only while the
        /// user-tag box is checked. It is never hidden here for a non-empty tag. Text is reassigned
        /// only when it differs, so an unchanged label is not rewritten.
        /// </summary>
        void EnDisUserTagSaveDel()
        {
            try
            {
                if (MainFrame.IsOriginallyEmpty(PRI_oCbUserTag.Text))
                {
                    PRI_oLblUserTagSaveDel.Visible = false;
                    return;
                }

                if (!OrderStore.PUB_oOrderUserTags.ContainsKey(PRI_oCbUserTag.Text))
                {
                    if (PRI_oChkUserTag.Checked) PRI_oLblUserTagSaveDel.Visible = true;

                    if (PRI_oLblUserTagSaveDel.Text != "Save")
                        PRI_oLblUserTagSaveDel.Text = "Save";
                }
                else
                {
                    if (PRI_oChkUserTag.Checked) PRI_oLblUserTagSaveDel.Visible = true;

                    if (PRI_oLblUserTagSaveDel.Text != "Delete")
                        PRI_oLblUserTagSaveDel.Text = "Delete";
                }
            }
            catch (Exception excp)
            {
                AppMain.PUB_oCommonFuns.addToLog(excp);
            }
        }

        void CbUserTagTextChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                EnDisUserTagSaveDel();
            }
            catch (Exception excp)
            {
                AppMain.PUB_oCommonFuns.addToLog(excp);
            }
        }

        /// <summary>
        /// Switches the order price between decimal and tick display. Both radio buttons raise
        /// CheckedChanged on one switch, so the PRI_bDecimal guard returns early on the second
        /// event and the price is converted once. An empty price keeps only the new up/down
        /// setting.
        /// </summary>
        void RdTypeCheckedChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_oRdDecimal.Checked)
                {
                    if (!PRI_bDecimal)
                    {
                        PRI_bDecimal = true;
                        PRI_oDuOrderPrice.ShowUpDown = false;
                    }
                    else
                        return;
                }
                else
                {
                    if (PRI_bDecimal)
                    {
                        PRI_bDecimal = false;
                        PRI_oDuOrderPrice.ShowUpDown = true;
                    }
                    else
                        return;
                }

                string sPrice = PRI_oDuOrderPrice.Dm.Text;
                if (MainFrame.IsOriginallyEmpty(sPrice))
                    return;

                // Decimal display goes price text, then API format, then Q format with an empty
                // third argument. An empty result leaves the field unchanged.
                if (PRI_bDecimal)
                {
                    PRI_oDuOrderPrice.ShowUpDown = false;
                    sPrice = MainFrame.GetInAPIFormat(PRI_sToken, sPrice);
                    sPrice = CalTick.GetInQFormat(PRI_sToken, sPrice, "");
                    if (sPrice.Length > 0)
                        PopulatePrice(PRI_oDuOrderPrice.Dm, sPrice);
                }
                else
                {
                    // Tick display converts the displayed value to API format, then to tick
                    // format. The field is filled only if that tick text converts back to a
                    // non-empty API price.
                    PRI_oDuOrderPrice.ShowUpDown = true;
                    sPrice = MainFrame.GetInAPIFormatFromValue(PRI_sToken, sPrice);
                    sPrice = CalTick.GetInTickFormat(PRI_sToken, sPrice);
                    if (MainFrame.GetInAPIFormat(PRI_sToken, sPrice).Length > 0)
                        PopulatePrice(PRI_oDuOrderPrice.Dm, sPrice);
                }


            }
            catch (Exception excp)
            {
                AppMain.PUB_oCommonFuns.addToLog(excp);
            }
        }

        void RdLimCheckedChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                EnDisLimDynamic();
            }
            catch (Exception excp)
            {
                AppMain.PUB_oCommonFuns.addToLog(excp);
            }
        }

        /// <summary>
        /// Sets which price panels and inputs show for the order type and dynamic mode. In dynamic
        /// mode the price fields are disabled because UpdateDynamic fills them. Stop types also
        /// hide and clear the trailing option. Outside dynamic mode the fields are enabled again,
        /// trailing is offered for stop types and empty price fields get an empty entry.
        /// </summary>
        void EnDisLimDynamic()
        {
            try
            {
                if (PRI_oRdLimDynamic.Checked)
                {
                    switch (PRI_oCbOrderType.Text)
                    {
                        case "Stop Limit":
                            PRI_oLblLimPriceField.Visible = false;
                            PRI_oCbLimPriceField.Visible = false;
                            PRI_oLblLimStop.Visible = true;
                            PRI_oPnlGpStp.Visible = true;
                            PRI_oDuStopPrice.Enabled = false;
                            PRI_oPnlTr.Visible = false;
                            PRI_oChkTr.Visible = false;
                            PRI_oChkTr.Checked = false;

                            PRI_oPnlGpLim.Visible = true;
                            PRI_oDuOrderPrice.Enabled = false;
                            PRI_oLblFreezeMsg.Visible = true;
                            PRI_oPnlFreeze.Visible = true;
                            RevalidateFreeze();

                            break;

                        case "Stop Market":
                            PRI_oPnlGpStp.Visible = true;
                            PRI_oDuStopPrice.Enabled = false;
                            PRI_oPnlTr.Visible = false;
                            PRI_oChkTr.Visible = false;
                            PRI_oChkTr.Checked = false;

                            PRI_oPnlGpLim.Visible = false;
                            PRI_oDuOrderPrice.Enabled = false;
                            PRI_oLblFreezeMsg.Visible = false;
                            PRI_oPnlFreeze.Visible = false;
                            RevalidateFreeze();

                            break;

                        case "Limit":
                        case "Limit if Touched":
                            PRI_oLblLimPriceField.Visible = true;
                            PRI_oCbLimPriceField.Visible = true;
                            PRI_oLblLimStop.Visible = false;
                            PRI_oPnlGpStp.Visible = false;
                            PRI_oPnlGpLim.Visible = true;

                            PRI_oDuOrderPrice.Enabled = false;

                            PRI_oLblFreezeMsg.Visible = true;
                            PRI_oPnlFreeze.Visible = true;
                            RevalidateFreeze();
                            break;

                        // Unrecognized order types hide both price panels and the freeze controls,
                        // but still enter dynamic mode below.
                        default:
                            PRI_oPnlGpLim.Visible = false;
                            PRI_oPnlGpStp.Visible = false;
                            PRI_oLblFreezeMsg.Visible = false;
                            PRI_oPnlFreeze.Visible = false;
                            break;
                    }

                    // Entering dynamic mode clears the last seen price so the first UpdateDynamic
                    // call is not skipped as unchanged. It subscribes before updating so the
                    // market record is registered.
                    if (!PRI_bDyanamic)
                    {
                        PRI_bDyanamic = true;
                        PRI_sLastPrice = null;
                        DoDynamic();
                        UpdateDynamic();
                    }


                }
                else
                {
                    PRI_oPnlGpLim.Visible = false;
                    PRI_oPnlGpStp.Visible = false;
                    PRI_oDuOrderPrice.Enabled = true;
                    PRI_oDuStopPrice.Enabled = true;
                    PRI_oLblFreezeMsg.Visible = false;
                    PRI_oPnlFreeze.Visible = false;
                    switch (PRI_oCbOrderType.Text)
                    {

                        case "Stop Limit":
                        case "Stop Market":
                            PRI_oChkTr.Visible = true;
                            break;
                    }

                    if (MainFrame.IsEmpty(PRI_oDuOrderPrice.Dm.SelectedItem))
                        PopulatePrice(PRI_oDuOrderPrice.Dm, String.Empty);

                    if (MainFrame.IsEmpty(PRI_oDuStopPrice.Dm.SelectedItem))
                        PopulatePrice(PRI_oDuStopPrice.Dm, String.Empty);

                    // Leaving dynamic mode releases the subscription made by DoDynamic, and only
                    // once, because the flag is cleared first.
                    if (PRI_bDyanamic)
                    {
                        PRI_bDyanamic = false;
                        UndoDynamic();
                    }
                }
            }
            catch (Exception excp)
            {
                AppMain.PUB_oCommonFuns.addToLog(excp);
            }
        }

        /// <summary>
        /// Moves the API price by iTicks through NthPrice and shows it in tick format. When
        /// NthPrice returns null, the field is set to EMPTY, and only when it shows something else,
        /// so an already-empty field is not reassigned.
        /// </summary>
        void UpdatePrice(Domain oDm, string sPriceAPI, int iTicks)
        {
            try
            {
                sPriceAPI = NthPrice.GetNthPrice(PRI_sToken, sPriceAPI, iTicks);

                if (sPriceAPI != null)
                    PopulatePrice(oDm.Dm, CalTick.GetInTickFormat(PRI_sToken, sPriceAPI));
                else if (oDm.Dm.SelectedItem as string != EMPTY)
                    oDm.Dm.SelectedItem = EMPTY;
            }
            catch (Exception excp)
            {
                AppMain.PUB_oCommonFuns.addToLog(excp);
            }

        }

        /// <summary>
        /// Refreshes the dynamic prices from the market record for PRI_sToken. It does nothing
        /// unless dynamic mode is on, manual mode is off, the order is new, a token is set and the
        /// store holds its record. The stop price field is the source for stop types and the limit
        /// price field for the rest.
        /// </summary>
        void UpdateDynamic()
        {
            try
            {
                if (!PRI_bDyanamic)
                    return;

                if (PRI_bManual)
                    return;

                if (!PRI_bNewOrder)
                    return;

                if (PRI_sToken == null)
                    return;

                MarketRecord oRecord;
                if (!AppMain.PUB_oMarketStore.Contains(PRI_sToken, out oRecord))
                    return;


                string sPrice;
                ComboBox oCb;

                switch (PRI_oCbOrderType.Text)
                {
                    case "Stop Limit":
                    case "Stop Market":
                        oCb = PRI_oCbStpPriceField;
                        break;
                    default:
                        oCb = PRI_oCbLimPriceField;
                        break;
                }

                // For a recognized source field, an unchanged price returns early, so repeated
                // identical record values cause no work. Unrecognized text leaves PRI_sLastPrice
                // as it was and still updates below.
                switch (oCb.Text)
                {
                    case "Bid Price":
                        sPrice = oRecord.Get(4);

                        if (sPrice != PRI_sLastPrice)
                            PRI_sLastPrice = sPrice;
                        else
                            return;
                        break;

                    case "Offer Price":
                        sPrice = oRecord.Get(6);

                        if (sPrice != PRI_sLastPrice)
                            PRI_sLastPrice = sPrice;
                        else
                            return;
                        break;

                    case "Last Price":
                        sPrice = oRecord.Get(8);

                        if (sPrice != PRI_sLastPrice)
                            PRI_sLastPrice = sPrice;
                        else
                            return;
                        break;


                    default:
                        break;
                }

                // Stop Limit sets the stop at the stop tick offset and the limit at the sum of
                // both offsets. For example, 2 stop ticks and 3 limit ticks put the stop 2 ticks
                // and the limit 5 ticks from the source price.
                if (PRI_oCbOrderType.Text == "Stop Limit")
                {
                    UpdatePrice(PRI_oDuStopPrice, PRI_sLastPrice, (int)(PRI_oNmStpTicks.Value));
                    UpdatePrice(PRI_oDuOrderPrice, PRI_sLastPrice, (int)(PRI_oNmLimTicks.Value + PRI_oNmStpTicks.Value));
                }
                else if (PRI_oCbOrderType.Text == "Stop Market")
                {
                    UpdatePrice(PRI_oDuStopPrice, PRI_sLastPrice, (int)(PRI_oNmStpTicks.Value));
                }
                else
                {
                    UpdatePrice(PRI_oDuOrderPrice, PRI_sLastPrice, (int)(PRI_oNmLimTicks.Value));
                }
            }
            catch (Exception excp)
            {
                AppMain.PUB_oCommonFuns.addToLog(excp);
            }
        }

        /// <summary>
        /// Moves the subscription to the current token while dynamic mode is on. UndoDynamic must
        /// run first: it clears PRI_sSubscribed, without which DoDynamic would return early.
        /// </summary>
        void ChangeDynamic()
        {
            try
            {
                if (PRI_bDyanamic)
                {
                    UndoDynamic();
                    DoDynamic();
                }
            }
            catch (Exception excp)
            {
                AppMain.PUB_oCommonFuns.addToLog(excp);
            }
        }

        /// <summary>
        /// Registers the form for market notifications and raises the three subscription counts for
        /// the token's record. The first call passes true for its flag and the other two pass
        /// false. It returns without change if there is no token, a subscription already exists or
        /// the record is missing. PRI_sSubscribed keeps the subscribed token so UndoDynamic
        /// releases that same record even after PRI_sToken changes.
        /// </summary>
        void DoDynamic()
        {
            try
            {
                if (PRI_sToken == null)
                    return;

                if (PRI_sSubscribed != null)
                    return;

                MarketRecord oRecord;
                if (!AppMain.PUB_oMarketStore.Contains(PRI_sToken, out oRecord))
                    return;

                AppMain.PUB_oMarketStore.AddToNotifyList(this);
                MainFrame.ChangeSubCount(oRecord.Get(1), oRecord.Get(0), oRecord, 6, true, WatchNature.Subscribe, null);
                MainFrame.ChangeSubCount(oRecord.Get(1), oRecord.Get(0), oRecord, 22, false, WatchNature.Subscribe, null);
                MainFrame.ChangeSubCount(oRecord.Get(1), oRecord.Get(0), oRecord, 25, false, WatchNature.Subscribe, null);

                PRI_sSubscribed = PRI_sToken;
            }
            catch (Exception excp)
            {
                AppMain.PUB_oCommonFuns.addToLog(excp);
            }
        }

        /// <summary>
        /// Reverses DoDynamic for the token saved in PRI_sSubscribed: it removes the form from the
        /// notify list and lowers the same three counts. If the record is no longer in the store it
        /// returns with PRI_sSubscribed still set, so a later DoDynamic returns early.
        /// </summary>
        void UndoDynamic()
        {
            try
            {
                if (PRI_sSubscribed == null)
                    return; //not yet subscribed

                MarketRecord oRecord;
                if (!AppMain.PUB_oMarketStore.Contains(PRI_sSubscribed, out oRecord))
                    return;

                AppMain.PUB_oMarketStore.RemoveFromNotifyList(this);

                MainFrame.ChangeSubCount(oRecord.Get(1), oRecord.Get(0), oRecord, 6, false, WatchNature.UnSubscribe, null);
                MainFrame.ChangeSubCount(oRecord.Get(1), oRecord.Get(0), oRecord, 22, false, WatchNature.UnSubscribe, null);
                MainFrame.ChangeSubCount(oRecord.Get(1), oRecord.Get(0), oRecord, 25, false, WatchNature.UnSubscribe, null);

                PRI_sSubscribed = null;
            }
            catch (Exception excp)
            {
                AppMain.PUB_oCommonFuns.addToLog(excp);
            }
        }

        /// <summary>
        /// A new price source field changes both the freeze check and the price, so the freeze
        /// state is revalidated before the price is recomputed.
        /// </summary>
        void CbLimPriceFieldIndexChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                RevalidateFreeze();
                UpdateDynamic();
            }
            catch (Exception excp)
            {
                AppMain.PUB_oCommonFuns.addToLog(excp);
            }
        }

        /// <summary>
        /// Applies the choice made in the freeze drop-down. Auto unfreezes, Freeze freezes, and any
        /// other choice schedules a freeze at the picked time of day. The scheduled time is shown
        /// as 12-hour text such as 02:30:00 PM. The message is cleared first, so it ends empty
        /// unless the freeze-at branch or a state change in ToggleFrozen sets it.
        /// </summary>
        void ApplyFreezeSettings()
        {
            try
            {
                PRI_oLblFreezeMsg.Text = "";
                if (Frozen.PRI_oRdAuto.Checked)
                {
                    PRI_bFreezeAt = false;
                    ToggleFrozen(false);
                }
                else if (Frozen.PRI_oRdFreeze.Checked)
                {
                    PRI_bFreezeAt = false;
                    ToggleFrozen(true);
                }
                else
                {
                    PRI_bFreezeAt = true;
                    PRI_iFreezeAt = Frozen.GetFreezeAt();

                    PRI_oLblFreezeMsg.Text = "Freeze At: " + Frozen.PRI_oDtpDpFreeze.Dtp.Value.ToString("hh:mm:ss tt");
                    doFreezeAt(true);
                }
            }
            catch (Exception excp)
            {
                AppMain.PUB_oCommonFuns.addToLog(excp);
            }
        }

        /// <summary>
        /// Freezes only when the current whole second of the day equals PRI_iFreezeAt. For example,
        /// 14:30:05.7 gives 52205, so it matches only while the clock reads that second. bFrozen is
        /// not read.
        /// </summary>
        void doFreezeAt(bool bFrozen)
        {
            try
            {
                int iNow = (int)DateTime.Now.TimeOfDay.TotalSeconds;

                if (iNow == PRI_iFreezeAt)
                    ToggleFrozen(true);
            }
            catch (Exception excp)
            {
                AppMain.PUB_oCommonFuns.addToLog(excp);
            }
        }

        /// <summary>
        /// Acts only on a change of state. Unfreezing clears the message and calls UpdateDynamic so
        /// the prices catch up. Freezing sets "Frozen!" and makes the message visible. Repeated
        /// calls with the same value change nothing.
        /// </summary>
        void ToggleFrozen(bool bFreeze)
        {
            try
            {
                if (!bFreeze)
                {
                    if (PRI_bFrozen)
                    {
                        PRI_bFrozen = false;
                        PRI_oLblFreezeMsg.Text = "";
                        UpdateDynamic();
                    }
                }
                else
                {
                    if (!PRI_bFrozen)
                    {
                        PRI_bFrozen = true;
                        PRI_oLblFreezeMsg.Text = "Frozen!";
                        if (!PRI_oLblFreezeMsg.Visible)
                            PRI_oLblFreezeMsg.Visible = true;
                    }

                }
            }
            catch (Exception excp)
            {
                AppMain.PUB_oCommonFuns.addToLog(excp);
            }
        }


        /// <summary>
        /// Builds the freeze drop-down. A FrozenDynamic form is created as a non-top-level form,
        /// and its panel is hosted in a ToolStripDropDown with no auto-size and -1 padding and
        /// margin. The panel starts hidden. Closing the drop-down applies whatever freeze choice is
        /// showing.
        /// </summary>
        void InitFrozen()
        {
            try
            {
                InitDtp(PRI_oDtpDpFreeze, 0);

                Frozen = new FrozenDynamic();
                Frozen.TopLevel = false;
                PRI_oPnlFrozen = Frozen.PRI_oPnlFrozen;

                PRI_oFrozenHost = new ToolStripControlHostEx(PRI_oPnlFrozen);
                PRI_oFrozenHost.AutoSize = false;
                PRI_oFrozenHost.Padding = new Padding(-1, -1, -1, -1);
                PRI_oFrozenHost.Margin = new Padding(-1, -1, -1, -1);
                PRI_oFrozenDp = new ToolStripDropDown();
                PRI_oFrozenDp.Items.Add(PRI_oFrozenHost);
                PRI_oFrozenDp.Closing += new ToolStripDropDownClosingEventHandler(FrozenDpClosing);
                PRI_oPnlFrozen.Visible = false;
            }
            catch (Exception excp)
            {
                AppMain.PUB_oCommonFuns.addToLog(excp);
            }
        }

        /// <summary>
        /// Runs on every close of the drop-down whatever the close reason, so any way of dismissing
        /// it applies the current settings.
        /// </summary>
        void FrozenDpClosing(object oSender, ToolStripDropDownClosingEventArgs oArgs)
        {
            try
            {
                ApplyFreezeSettings();
            }
            catch (Exception excp)
            {
                AppMain.PUB_oCommonFuns.addToLog(excp);
            }
        }

        void LblFrozenEnterPressed()
        {
            ToggleFrozen();
        }

        void LblFrozenMouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                ToggleFrozen();
            }
            catch (Exception excp)
            {
                AppMain.PUB_oCommonFuns.addToLog(excp);
            }
        }
    }
}
