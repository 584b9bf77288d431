/*
 * Colors and gates the Bid and Ask cells of the option grid according to the leg selected in
 * PRI_oGdO. UpdateClickableColors and IsClickable read the current row's put/call indicator and
 * ratio the same way. The unsuffixed "Bid"/"Ask" columns belong to CALL, and the trailing-space
 * "Bid "/"Ask " columns belong to PUT. In Custom mode, or with no current row, both sides are
 * treated as open. ToggleColor paints or resets each cell.
 */
using System;
using System.Drawing;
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
        /// <summary>
        /// Custom mode skips the read, which leaves sPutCall empty and iRatio 0, so both sides get
        /// both Bid and Ask colors.
        /// </summary>
        private void UpdateClickableColors()
        {
            try
            {
                DataRow oRow;

                CellRow oCur;
                string sPutCall = string.Empty, sRatio;
                int iRatio = 0;
                if ((oCur = PRI_oGdO.CurrentRow as CellRow) != null && PRI_oStrategyType != StrategyType.Custom)
                {
                    sPutCall = oCur.Cells["Put Call Indicator"].Value as string;
                    sRatio = oCur.Cells["Ratio"].Value as string;
                    if (!string.IsNullOrEmpty(sRatio))
                    {
                        // A non-numeric ratio makes int.Parse throw; the catch logs it and no cell
                        // is recolored.
                        iRatio = int.Parse(sRatio);
                    }
                }

                for (int i = 0; i < PRI_oGrid.DataRows.Count; i++)
                {
                    oRow = PRI_oGrid.DataRows[i];
                    // Example: a CALL row with ratio 2 resets the call Bid (2 > 0) and colors the
                    // call Ask; the else branch below then resets both put cells.
                    if (sPutCall == string.Empty || sPutCall == CALL)
                    {
                        // A zero ratio passes both tests, so Bid and Ask are both colored.
                        if (iRatio <= 0)
                            ToggleColor(oRow.Cells["Bid"], AppMain.PUB_oGlobalOptions.BidColor);
                        else
                            ToggleColor(oRow.Cells["Bid"], Color.Empty);
                        if (iRatio >= 0)
                            ToggleColor(oRow.Cells["Ask"], AppMain.PUB_oGlobalOptions.AskColor);
                        else
                            ToggleColor(oRow.Cells["Ask"], Color.Empty);
                    }
                    else
                    {
                        ToggleColor(oRow.Cells["Bid"], Color.Empty);
                        ToggleColor(oRow.Cells["Ask"], Color.Empty);
                    }
                    if (sPutCall == string.Empty || sPutCall == PUT)
                    {
                        if (iRatio <= 0)
                            ToggleColor(oRow.Cells["Bid "], AppMain.PUB_oGlobalOptions.BidColor);
                        else
                            ToggleColor(oRow.Cells["Bid "], Color.Empty);
                        if (iRatio >= 0)
                            ToggleColor(oRow.Cells["Ask "], AppMain.PUB_oGlobalOptions.AskColor);
                        else
                            ToggleColor(oRow.Cells["Ask "], Color.Empty);
                    }
                    else
                    {
                        ToggleColor(oRow.Cells["Bid "], Color.Empty);
                        ToggleColor(oRow.Cells["Ask "], Color.Empty);
                    }
                }
                UpdateInCash();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Returns true for every field in Custom mode or when no row is current. Otherwise at most
        /// one cell is clickable, on the side matching the indicator: Bid for a negative ratio, Ask
        /// for a positive one. A zero ratio or any other indicator allows none, and a non-numeric
        /// ratio ends in the catch with false.
        /// </summary>
        private bool IsClickable(string sFieldName)
        {
            try
            {
                CellRow oCur;
                string sPutCall = string.Empty, sRatio;
                int iRatio = 0;
                if (PRI_oStrategyType == StrategyType.Custom)
                    return true;
                if ((oCur = PRI_oGdO.CurrentRow as CellRow) != null)
                {
                    sPutCall = oCur.Cells["Put Call Indicator"].Value as string;
                    sRatio = oCur.Cells["Ratio"].Value as string;
                    if (!string.IsNullOrEmpty(sRatio))
                    {
                        iRatio = int.Parse(sRatio);
                    }
                }
                else
                    return true;
                if (sPutCall == CALL)
                {
                    if (iRatio < 0 && sFieldName == "Bid")
                        return true;
                    if (iRatio > 0 && sFieldName == "Ask")
                        return true;
                }
                if (sPutCall == PUT)
                {
                    if (iRatio < 0 && sFieldName == "Bid ")
                        return true;
                    if (iRatio > 0 && sFieldName == "Ask ")
                        return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return false;
            }
        }

        /// <summary>
        /// Color.Empty means restore the grid's default back and fore colors; any other color
        /// becomes the back color with black text.
        /// </summary>
        private void ToggleColor(Cell oCell, Color oColor)
        {
            try
            {
                if (oColor != Color.Empty)
                {
                    oCell.BackColor = oColor;
                    oCell.ForeColor = Color.Black;
                }
                else
                {
                    oCell.ResetBackColor();
                    oCell.ResetForeColor();
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
    }
}
