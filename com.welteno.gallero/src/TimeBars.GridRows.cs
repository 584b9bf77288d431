/*
 * Fills and refreshes the cells of one grid row from a stored MarketRecord, formatting each raw
 * field by its kind and coloring cells by price direction, net-change sign and market mode. Each
 * column's Tag holds the record position it shows, and -1 marks a column with no field.
 * PopulateRow fills a row once and UpdateRow rewrites only cells whose raw value changed; they
 * share two kinds of state, the Deltas object kept in the Tag of cell 8 and each cell's
 * PUB_sPrevValue. PopulateRow_orig and UpdateRow_Org take a simpler path: they color from flag
 * fields and compare display text instead of raw values. Menu handlers open related windows for
 * the current account and token, and the status-bar handler lays out two labels.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using com.prideren.omne;
using com.prideren.omne.ose;
using Xceed.Grid;
using Xceed.Grid.Editors;
using Xceed.Grid.Serialization;
using Timer = System.Windows.Forms.Timer;
using System.Linq;

namespace com.welteno.gallero {
    public partial class TimeBars : SavableForm, INotification, ISavable, ICHNotify, RqCb, WatchCb {
        #region Methods
        #region Grid Methods
        /// <summary>
        /// Populates any given row with given token's record
        /// </summary>
        /// <param name="sToken">Token for which record has to be populated</param>
        /// <param name="oRow">Target Row</param>
        private void PopulateRow_orig(String sToken, CellRow oRow) {
            try {
                Color oColor, oColorNC;
                String sResult;
                int iPosition;
                Xceed.Grid.Cell oCell;
                MarketRecord oMktData;
                // Returns without touching the row when the token has no record in the market
                // store, so the row keeps whatever it showed before.
                if (!AppMain.PUB_oMarketStore.Contains(sToken, out oMktData)) {
                    return;
                }

                // The sign of field 15 picks one color and one MarketPrice state for the whole
                // group of net-change columns below. A leading '-' gives the negative color, and
                // anything else, including an empty value, gives the positive one.
                sResult = oMktData.Get(15);
                MarketPrice eNetChange;
                if (sResult.StartsWith("-")) {
                    oColor = AppMain.PUB_oGlobalOptions.NetChangeNegativeColor;
                    eNetChange = MarketPrice.NetChangeDown;
                }
                else {
                    oColor = AppMain.PUB_oGlobalOptions.NetChangePositiveColor;
                    eNetChange = MarketPrice.NetChangeUp;
                }
                for (int iGridCount = 0; iGridCount < PRI_oGdU.Columns.Count; iGridCount++) {
                    // The cast needs every column Tag to be a boxed Int32. Any other tag throws
                    // InvalidCastException, and the catch ends the whole row without filling the
                    // remaining cells.
                    iPosition = (Int32)PRI_oGdU.Columns[iGridCount].Tag;
                    oCell = oRow.Cells[iGridCount];
                    switch (iPosition) {
                        case 8:
                        case 9:
                        case 14:
                        case 15:
                        case 24:
                        case 61:
                            // These columns get the chosen color after RGBHSL.SetBrightness
                            // applies PRI_iLightFactor, and the cell Tag records the net-change
                            // direction.
                            if (oCell.ForeColor != oColor) {
                                oCell.ForeColor = RGBHSL.SetBrightness(oColor, PRI_iLightFactor);
                                oCell.Tag = eNetChange;
                            }
                            break;
                        // Positions 4 to 7 each take their color from a separate flag field (36,
                        // 37, 34 and 35). SetCellColor reads that flag as '-1', '1' or anything
                        // else.
                        case 6: {
                                SetCellColor(oMktData.Get(36), oCell, oRow);
                            }
                            break;
                        case 7: {
                                SetCellColor(oMktData.Get(37), oCell, oRow);
                            }
                            break;
                        case 4: {
                                SetCellColor(oMktData.Get(34), oCell, oRow);
                            }
                            break;
                        case 5: {
                                SetCellColor(oMktData.Get(35), oCell, oRow);
                            }
                            break;
                        case 62: {
                                // The market-mode column is colored from the mode text itself,
                                // without the brightness adjustment used for the other colored
                                // columns.
                                oColorNC = GetMarketModeColor(oMktData.Get(62));
                                if (oCell.ForeColor != oColorNC) {
                                    oCell.ForeColor = oColorNC;
                                }
                            }
                            break;
                    }
                    // Value is assigned only when the formatted text differs, which leaves
                    // unchanged cells alone.
                    sResult = GetColumnData(sToken, oMktData, iPosition);
                    if (sResult != (String)oCell.Value) {
                        oCell.Value = sResult;
                    }
                }
                // The row Tag is set last, so a row whose fill threw part-way keeps its previous
                // token.
                oRow.Tag = sToken;
            }
            catch (Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }


        /// <summary>
        /// Maps a flag value to a cell color. '-1' gives LowColor and MarketPrice.Low, '1' gives
        /// HighColor and MarketPrice.High, and both are brightened by PRI_iLightFactor. Any other
        /// value, including an empty string, resets the cell to the row color and tags it Static,
        /// but only when the cell color differs from the row color.
        /// </summary>
        public void SetCellColor(String sField, Xceed.Grid.Cell oCell, CellRow oRow) {
            try {
                Color oColor;
                MarketPrice eMP;
                if (sField == "-1") {
                    oColor = AppMain.PUB_oGlobalOptions.LowColor;
                    eMP = MarketPrice.Low;
                    if (oCell.ForeColor != oColor) {
                        oCell.ForeColor = RGBHSL.SetBrightness(oColor, PRI_iLightFactor);
                        oCell.Tag = eMP;
                    }
                }
                else if (sField == "1") {
                    oColor = AppMain.PUB_oGlobalOptions.HighColor;
                    eMP = MarketPrice.High;
                    if (oCell.ForeColor != oColor) {
                        oCell.ForeColor = RGBHSL.SetBrightness(oColor, PRI_iLightFactor);
                        oCell.Tag = eMP;
                    }
                }
                else if (oCell.ForeColor != oRow.ForeColor) {
                    oCell.ResetForeColor();
                    oCell.Tag = MarketPrice.Static;
                }
            }
            catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Chooses a color for a market-mode text, compared after ToUpper so case does not matter.
        /// Opening and transitional states give orange, trading states give lime green, and
        /// end-of-day and closed states give red. Every other text, listed or not, gets dark grey
        /// (64, 64, 64), and the catch returns the same grey, for example when sText is null and
        /// ToUpper throws.
        /// </summary>
        private Color GetMarketModeColor(String sText) {
            try {
                switch (sText.ToUpper()) {
                    case "SOC":
                    case "PREOPEN":
                    case "PRE-OPEN":
                    case "TRANSIENT":
                    case "IBO":
                    case "IAO":
                    case "EOC":
                    case "PRICE_LMIT_ENABLED":
                    case "PRICE_LIMIT_ENABLED":
                    case "PRECLOSE":
                    case "RESTRICTED_OPEN":
                    case "QSM_MODE1":
                    case "QSM_MODE2":
                    case "QSM_MODE3":
                    case "NO CANCEL":
                    case "PRICE INDICATION":
                        return Color.Orange;
                    case "OPEN":
                    case "NORMAL":
                    case "LATE TRADING":
                    case "EARLY TRADING":
                        return Color.LimeGreen;
                    case "EOD":
                    case "END OF DAY":
                    case "CLOSED":
                    case "SETTLED":
                        return Color.Red;
                    case "FORBIDDEN":
                    case "INTRRUPTED":
                    case "PRE CROSS":
                    case "CROSS":
                    case "UNDEFINED":
                    case "SUSPENDED":
                    case "UNAVAILABLE":
                    case "EXPIT_BLOCK_OPEN":
                    case "EXPIT_EXTENDED_OPEN":
                    case "HALTED":
                    case "EXPIRED":
                    case "UNKNOWN":
                    case "INVALID":
                    default:
                        return Color.FromArgb(64, 64, 64);
                }
            }
            catch {
                return Color.FromArgb(64, 64, 64);
            }
        }

        /// <summary>
        /// Tells if a position in the record is updatable or not.
        /// </summary>
        /// <param name="iPosition">Position to determine Updatable field or not.</param>
        /// <returns>True</returns>
        public static Boolean IsUpdatableField(Int32 iPosition) {
            // Returns true for every position, so the IsUpdatableField checks in the update loops
            // let each column through.
            try {
                return true;
            }
            catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return false;
            }
        }

        private void ChangeUSubCount(String sSymbol, String sExchange, WatchNature oWatch) {
            try {
                // The token is built from exchange and symbol. The result of the record lookup is
                // not checked, so oMktData is passed on as Contains leaves it.
                String sToken = AppMain.generateToken(sExchange, sSymbol);
                MarketRecord oMktData;
                AppMain.PUB_oMarketStore.Contains(sToken, out oMktData);
                // Changes the subscription count for the contract as a whole first. The loop then
                // changes it once for each listed field number, each time with false and a null
                // callback.
                MainFrame.ChangeSubCount(sSymbol, sExchange, oMktData, oWatch);
                int[] aiWatchFields = { 22, 25, 12, 13, 64, 1379, 32, 19, 11, 70,
                    54776, 54823, 54824, 54825, 54826 };
                foreach (int iField in aiWatchFields) {
                    MainFrame.ChangeSubCount(sSymbol, sExchange, oMktData, iField,
                        false, oWatch, (WatchCb)null);
                }
            }
            catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private void UpdateRow_Org(String sToken, MarketRecord oMktData, CellRow oRow) {
            try {
                // The symbol description is refreshed from field 32 before any cell is touched.
                UpdateSymbolDesc(oMktData.Get(32));
                Color oColor, oColorNC;
                String sResult = oMktData.Get(15);
                Int32 iPosition;
                Xceed.Grid.Cell oCell;
                MarketPrice eNetChange;
                if (sResult.StartsWith("-")) {
                    oColor = AppMain.PUB_oGlobalOptions.NetChangeNegativeColor;
                    eNetChange = MarketPrice.NetChangeDown;
                }
                else {
                    oColor = AppMain.PUB_oGlobalOptions.NetChangePositiveColor;
                    eNetChange = MarketPrice.NetChangeUp;
                }

                // The column count is read once before the loop starts.
                for (int iGridCount = 0, iCC = PRI_oGdU.Columns.Count; iGridCount < iCC; iGridCount++) {
                    iPosition = (Int32)PRI_oGdU.Columns[iGridCount].Tag;
                    if (IsUpdatableField(iPosition)) {
                        oCell = oRow.Cells[iGridCount];
                        // The display text is computed before the switch because the ask and bid
                        // cases also copy it into PRI_oLblAskPrice and PRI_oLblBidPrice.
                        sResult = GetColumnData(sToken, oMktData, iPosition);
                        switch (iPosition) {
                            case 8:
                            case 9:
                            case 14:
                            case 15:
                            case 24:
                            case 61:
                                if (oCell.ForeColor != oColor) {
                                    oCell.ForeColor = RGBHSL.SetBrightness(oColor, PRI_iLightFactor);
                                    oCell.Tag = eNetChange;
                                }
                                break;
                            case 6: {
                                    PRI_oLblAskPrice.Text = sResult;
                                    SetCellColor(oMktData.Get(36), oCell, oRow);
                                }
                                break;
                            case 7: {
                                    SetCellColor(oMktData.Get(37), oCell, oRow);
                                }
                                break;
                            case 4: {
                                    PRI_oLblBidPrice.Text = sResult;
                                    SetCellColor(oMktData.Get(34), oCell, oRow);
                                }
                                break;
                            case 5: {
                                    SetCellColor(oMktData.Get(35), oCell, oRow);
                                }
                                break;
                            // Here the mode color is brightened by PRI_iLightFactor before it is
                            // assigned, unlike in PopulateRow_orig.
                            case 62: {
                                    oColorNC = GetMarketModeColor(oMktData.Get(62));
                                    if (oCell.ForeColor != oColorNC) {
                                        oCell.ForeColor = RGBHSL.SetBrightness(oColorNC, PRI_iLightFactor);
                                    }
                                }
                                break;
                        }
                        if (sResult != (String)oCell.Value) {
                            oCell.Value = sResult;
                        }
                    }
                }
            }
            catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// returns the formatted data for any given position
        /// </summary>
        /// <param name="sToken">Current token</param>
        /// <param name="oMktData">Market Data</param>
        /// <param name="iPosition">Current Position, whose data is 
        /// to be recognized</param>
        /// <returns>Formatted data</returns>
        private static String GetColumnData(String sToken, MarketRecord oMktData, Int32 iPosition) {
            try {
                String sFormattedData = null;
                String sColData = String.Empty;
                // Formats the raw field by its kind. Price positions go through CalTick, with
                // special cases by position. Volume positions go through GetDisplayVolume without
                // separators, and position 18 goes through GetDateTimeFromBOE. Every other
                // position is shown raw. A field that MainFrame.IsEmpty reports as empty yields
                // String.Empty.
                sFormattedData = oMktData.Get(iPosition);
                if (!MainFrame.IsEmpty(sFormattedData)) {
                    //If the field's format is Price
                    if (IsPriceField(iPosition)) {
                        try {
                            switch (iPosition) {
                                case 77:
                                    sColData = CalTick.GetInTickFormatOp(sToken, sFormattedData, null);
                                    break;
                                case 6:
                                    sColData = CalTick.GetInTickFormat(sToken, true, sFormattedData);
                                    break;
                                case 15:
                                    sColData = CalTick.GetInTickFormatForNetChange(sToken, sFormattedData); ;
                                    break;
                                case 50:
                                    sColData = CalTick.GetInTickFormat(sToken, sFormattedData);
                                    // Position 50 is shown as its tick-formatted price followed
                                    // directly by the raw text of field 51, with nothing between
                                    // them.
                                    sColData += oMktData.Get(51);
                                    break;
                                case 115:
                                    sColData = CalTick.GetInLFormat(sToken, sFormattedData);
                                    break;
                                default:
                                    sColData = CalTick.GetInTickFormat(sToken,
                                        sFormattedData);
                                    break;
                            }
                        }
                        catch {
                            // If any CalTick formatting throws, the raw value is shown instead, so
                            // the cell still displays a value.
                            sColData = sFormattedData;
                        }
                    }
                    else if (IsVolumeField(iPosition)) {
                        sColData = MarketDataStore.GetDisplayVolume(oMktData, sFormattedData, false);
                    }
                    else if (iPosition == 18) {
                        sColData = AppMain.GetDateTimeFromBOE(sFormattedData);
                    }
                    else if (iPosition == 2) {
                        sColData = sFormattedData;
                    }
                    else {
                        sColData = sFormattedData;
                    }
                }
                return sColData;
            }
            catch (Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
                // Any other failure logs the exception and leaves the cell text empty.
                return String.Empty;
            }
        }

        #endregion

        #region Grid Methods
        /// <summary>
        /// Populates any given row with given token's record
        /// </summary>
        /// <param name="sToken">Token for which record has to be populated</param>
        /// <param name="oRow">Target Row</param>
        private void PopulateRow(String sToken, CellRow oRow) {
            try {
                Color oColorNC;
                String sResult;
                int iPosition;
                CustomValueCell oCell;
                MarketRecord oMktData;
                if (!AppMain.PUB_oMarketStore.Contains(sToken, out oMktData)) {
                    return;
                }
                sResult = oMktData.Get(15);
                Deltas oDeltas;
                bool bTrade = false;

                // The Deltas object lives in the Tag of cell 8, so it survives between calls and
                // is shared with UpdateRow. It holds the previous bid, ask, size and tick values
                // and the last net-change sign. A new one is created only when that tag holds no
                // Deltas.
                if ((oDeltas = oRow.Cells[8].Tag as Deltas) == null) {
                    oDeltas = new Deltas();
                    oRow.Cells[8].Tag = oDeltas;
                } // make sure only one new Deltas() is needed

                sResult = oMktData.Get(15);
                // The first character of field 15 is kept as the last net-change sign, for example
                // '-' for '-0.25'. bTrade is set only when field 15 is non-empty, so the
                // net-change columns are colored only once a value exists.
                if (sResult.Length > 0) {
                    oDeltas.cLastNetChange = sResult[0];
                    bTrade = true;
                } // + - or null

                for (int iGridCount = 0; iGridCount < PRI_oGdU.Columns.Count; iGridCount++) {
                    // The cast expects CustomValueCell cells. A plain cell gives null, the next
                    // line then throws, and the catch ends the row.
                    oCell = oRow.Cells[iGridCount] as CustomValueCell;
                    iPosition = (Int32)oCell.ParentColumn.Tag;
                    // Columns whose Tag is -1 show no record field and are skipped entirely.
                    if (iPosition != -1) {
                        sResult = oMktData.Get(iPosition);
                        switch (iPosition) {
                            case 8:
                            case 9:
                            case 14:
                            case 15:
                            case 61:
                            case 100:
                                // Net-change columns are colored through
                                // EquityOptions.SetCellColorNC by grid column index, using the
                                // sign stored in the Deltas.
                                if (bTrade) EquityOptions.SetCellColorNC(oDeltas, oRow, iGridCount);
                                break;
                            case 24:
                                // Each price, size or tick column passes its own Deltas field by
                                // ref. The helper can then compare the new value with the stored
                                // one and keep the new one for the next update.
                                EquityOptions.SetCellColor(sResult,
                                    ref oDeltas.sTick, oCell, oRow);
                                break;
                            case 6:
                                EquityOptions.SetCellColor(sResult,
                                    ref oDeltas.dAskPrice, oCell, oRow);
                                break;
                            case 7:
                                EquityOptions.SetCellColor(sResult,
                                    ref oDeltas.iAskSize, oCell, oRow);
                                break;
                            case 4:
                                EquityOptions.SetCellColor(sResult,
                                    ref oDeltas.dBidPrice, oCell, oRow);
                                break;
                            case 5:
                                EquityOptions.SetCellColor(sResult,
                                    ref oDeltas.iBidSize, oCell, oRow);
                                break;

                            case 62:
                                oColorNC = EquityOptions.GetMarketModeColor(oMktData.Get(62));
                                if (oCell.ForeColor != oColorNC) {
                                    oCell.ForeColor = oColorNC;
                                }
                                break;
                        }
                        // The raw value is stored before formatting, because UpdateRow compares
                        // raw values against PUB_sPrevValue to skip unchanged cells.
                        oCell.PUB_sPrevValue = sResult;
                        oCell.Value = GetColumnDataU(sToken, oMktData, sResult, iPosition);
                    }
                }
                oRow.Tag = sToken;
            }
            catch (Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }

        private void UpdateRow(String sToken, MarketRecord oMktData, CellRow oRow) {
            try {
                UpdateSymbolDesc(oMktData.Get(32));
                Color oColorNC;
                int iPosition;
                CustomValueCell oCell;

                String sResult;
                Deltas oDeltas;
                if ((oDeltas = oRow.Cells[8].Tag as Deltas) == null) {
                    oDeltas = new Deltas();
                    oRow.Cells[8].Tag = oDeltas;
                } // make sure only one new Deltas() is needed

                sResult = oMktData.Get(15);
                // Net-change colors are reapplied only when the sign character of field 15
                // changes, for example from '+' to '-'. The six calls recolor the columns at the
                // GDH indices, so a steady sign costs no recoloring.
                if (sResult.Length > 0 && oDeltas.cLastNetChange != sResult[0]) {
                    oDeltas.cLastNetChange = sResult[0];
                    EquityOptions.SetCellColorNC(oDeltas, oRow, GDHLASTPRICE);
                    EquityOptions.SetCellColorNC(oDeltas, oRow, GDHLASTSIZE);
                    EquityOptions.SetCellColorNC(oDeltas, oRow, GDHNETCHANGE);
                    EquityOptions.SetCellColorNC(oDeltas, oRow, GDHPCCHANGE);
                    EquityOptions.SetCellColorNC(oDeltas, oRow, GDHTICKCHANGE);
                    EquityOptions.SetCellColorNC(oDeltas, oRow, GDHTOTALVOL);
                } // + - or null

                for (int iGridCount = 0, iCC = PRI_oGdU.Columns.Count; iGridCount < iCC; iGridCount++) {
                    oCell = oRow.Cells[iGridCount] as CustomValueCell;
                    iPosition = (Int32)oCell.ParentColumn.Tag;
                    // IsUpdatableField is true for every position, so only the -1 check filters
                    // columns here.
                    if (iPosition != -1 && IsUpdatableField(iPosition)) {
                        sResult = oMktData.Get(iPosition);
                        // String != compares contents, so a cell is reformatted only when its raw
                        // text differs from the text stored at the previous populate or update.
                        if (sResult != oCell.PUB_sPrevValue) {
                            switch (iPosition) {
                                case 24:
                                    EquityOptions.SetCellColor(sResult,
                                        ref oDeltas.sTick, oCell, oRow);
                                    break;
                                case 6:
                                    EquityOptions.SetCellColor(sResult,
                                        ref oDeltas.dAskPrice, oCell, oRow);
                                    break;
                                case 7:
                                    EquityOptions.SetCellColor(sResult,
                                        ref oDeltas.iAskSize, oCell, oRow);
                                    break;
                                case 4:
                                    EquityOptions.SetCellColor(sResult,
                                        ref oDeltas.dBidPrice, oCell, oRow);
                                    break;
                                case 5:
                                    EquityOptions.SetCellColor(sResult,
                                        ref oDeltas.iBidSize, oCell, oRow);
                                    break;
                                case 62:
                                    oColorNC = EquityOptions.GetMarketModeColor(
                                        oMktData.Get(62));
                                    if (oCell.ForeColor != oColorNC) {
                                        oCell.ForeColor = oColorNC;
                                    }
                                    break;
                            }
                            oCell.PUB_sPrevValue = sResult;
                            oCell.Value = GetColumnDataU(sToken, oMktData, sResult, iPosition);
                        }
                        else {
                            // When a bid, ask or size value has not changed, its color returns to
                            // the row color and its Tag to Static. A High or Low coloring
                            // therefore lasts only until the next update that leaves the value
                            // unchanged.
                            switch (iPosition) {
                                case 4:
                                case 5:
                                case 6:
                                case 7:
                                    if (oCell.ForeColor != oRow.ForeColor) {
                                        oCell.ResetForeColor();
                                        oCell.Tag = MarketPrice.Static;
                                    }
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Compares the parsed value with the stored previous one. Lower gives LowColor and
        /// MarketPrice.Low, higher gives HighColor and MarketPrice.High, and equal resets to the
        /// row color and Static. When the previous value is null, both lifted comparisons are
        /// false, so the first value is only stored and the cell reset. For example, previous 10
        /// and new 12 colors High and stores 12. Text that does not parse leaves both the cell and
        /// the previous value as they were.
        /// </summary>
        public void SetCellColor(String sValue, ref Int32? iPrevValue,
            Xceed.Grid.Cell oCell, CellRow oRow) {
            try {
                Color oColor;
                MarketPrice eMP;
                Int32 iValue;
                if (Int32.TryParse(sValue, out iValue)) {
                    if (iValue < iPrevValue) {
                        iPrevValue = iValue;
                        oColor = AppMain.PUB_oGlobalOptions.LowColor;
                        eMP = MarketPrice.Low;
                        if (oCell.ForeColor != oColor) {
                            oCell.ForeColor = oColor;
                            oCell.Tag = eMP;
                        }
                    }
                    else if (iValue > iPrevValue) {
                        iPrevValue = iValue;
                        oColor = AppMain.PUB_oGlobalOptions.HighColor;
                        eMP = MarketPrice.High;
                        if (oCell.ForeColor != oColor) {
                            oCell.ForeColor = oColor;
                            oCell.Tag = eMP;
                        }
                    }
                    else {
                        iPrevValue = iValue;
                        if (oCell.ForeColor != oRow.ForeColor) {
                            oCell.ResetForeColor();
                            oCell.Tag = MarketPrice.Static;
                        }
                    }
                }
            }
            catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Follows the same rule as the Int32 overload but uses Double.TryParse, which follows the
        /// current culture. For example, previous 101.5 and new 101.25 colors the cell Low and
        /// stores 101.25.
        /// </summary>
        public void SetCellColor(String sValue, ref Double? dPrevValue,
            Xceed.Grid.Cell oCell, CellRow oRow) {
            try {
                Color oColor;
                MarketPrice eMP;
                double dValue;
                if (Double.TryParse(sValue, out dValue)) {
                    if (dValue < dPrevValue) {
                        dPrevValue = dValue;
                        oColor = AppMain.PUB_oGlobalOptions.LowColor;
                        eMP = MarketPrice.Low;
                        if (oCell.ForeColor != oColor) {
                            oCell.ForeColor = oColor;
                            oCell.Tag = eMP;
                        }
                    }
                    else if (dValue > dPrevValue) {
                        dPrevValue = dValue;
                        oColor = AppMain.PUB_oGlobalOptions.HighColor;
                        eMP = MarketPrice.High;
                        if (oCell.ForeColor != oColor) {
                            oCell.ForeColor = oColor;
                            oCell.Tag = eMP;
                        }
                    }
                    else {
                        dPrevValue = dValue;
                        if (oCell.ForeColor != oRow.ForeColor) {
                            oCell.ResetForeColor();
                            oCell.Tag = MarketPrice.Static;
                        }
                    }
                }
            }
            catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// returns the formatted data for any given position
        /// </summary>
        /// <param name="sToken">Current token</param>
        /// <param name="oMktData">Market Data</param>
        /// <param name="iPosition">Current Position, whose data is 
        /// to be recognized</param>
        /// <returns>Formatted data</returns>
        public String GetColumnDataU(String sToken, MarketRecord oMktData, String sResult, int iPosition) {
            try {
                String sFormattedData = string.Empty;
                // Formats the raw value passed in rather than reading the record, and returns an
                // empty string when that value is empty.
                if (sResult.Length != 0) {
                    if (IsPriceField(iPosition)) {
                        try {
                            switch (iPosition) {
                                case 77:
                                    sFormattedData = CalTick.GetInTickFormatOp(sToken, sResult, null);
                                    break;
                                case 6:
                                    sFormattedData = CalTick.GetInTickFormat(sToken, true, sResult);
                                    // Formatting positions 6 and 4 also writes the result into the
                                    // ask and bid labels, so these labels change whenever those
                                    // cells are formatted.
                                    PRI_oLblAskPrice.Text = sFormattedData;
                                    break;
                                case 4:
                                    sFormattedData = CalTick.GetInTickFormat(sToken, sResult);
                                    PRI_oLblBidPrice.Text = sFormattedData;
                                    break;
                                case 100:
                                    // Position 100 goes through GetPriceInTicks, and position 110
                                    // shares the GetInLFormat path with 115.
                                    sFormattedData = CalTick.GetPriceInTicks(sToken, sResult);
                                    break;
                                case 15:
                                    sFormattedData = CalTick.GetInTickFormatForNetChange(sToken, sResult); ;
                                    break;
                                case 50:
                                    sFormattedData = CalTick.GetInTickFormat(sToken, sResult);
                                    sFormattedData += oMktData.Get(51);
                                    break;
                                case 110:
                                case 115:
                                    sFormattedData = CalTick.GetInLFormat(sToken, sResult);
                                    break;
                                default:
                                    sFormattedData = CalTick.GetInTickFormat(sToken,
                                        sResult);
                                    break;
                            }
                        }
                        catch {
                            sFormattedData = sResult;
                        }
                    }
                    else if (IsVolumeField(iPosition)) {
                        // Volume display follows PRI_bSeparators here, whereas GetColumnData
                        // always passes false.
                        sFormattedData = MarketDataStore.GetDisplayVolume(oMktData, sResult, PRI_bSeparators);
                    }
                    else if (iPosition == 18) {
                        sFormattedData = AppMain.GetDateTimeFromBOE(sResult);
                    }
                    else if (iPosition == 2) {
                        sFormattedData = sResult;
                    }
                    else {
                        sFormattedData = sResult;
                    }
                }
                return sFormattedData;
            }
            catch (Exception e) {
                AppMain.PUB_oCommonFuns.addToLog(e);
                return string.Empty;
            }
        }

        /// <summary>
        /// Tells if a given numeric value is a volume field
        /// </summary>
        /// <param name="iPosition">GenericDataStore value position</param>
        /// <returns>true, if it is, else, false</returns>
        private static bool IsVolumeField(int iPosition) {
            try {
                // No position appears both here and in IsPriceField, and both formatters test
                // price before volume.
                switch (iPosition) {
                    case 5:
                    case 7:
                    case 9:
                    case 14:
                    case 49:
                    case 86:
                    case 87:
                    case 88:
                    case 135:
                    case 138:
                        return true;
                    default:
                        return false;
                }
            }
            catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return false;
            }
        }

        /// <summary>
        /// Tells if a given numeric value is a price field
        /// </summary>
        /// <param name="iPosition">GenericDataStore value position</param>
        /// <returns>true, if it is, else, false</returns>
        private static bool IsPriceField(int iPosition) {
            try {
                // Positions in this list get CalTick tick formatting in both formatters. Any other
                // position is shown raw unless it is a volume position or position 18.
                switch (iPosition) {
                    case 4:
                    case 6:
                    case 8:
                    case 10:
                    case 11:
                    case 12:
                    case 13:
                    case 15:
                    case 50:
                    case 64:
                    case 77:
                    case 93:
                    case 94:
                    case 95:
                    case 96:
                    case 97:
                    case 100:
                    case 115:
                        return true;
                    default:
                        return false;
                }
            }
            catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return false;
            }
        }

        #endregion

        #region Form Menu Click Events
        /// <summary>
        /// Each menu handler delegates to its Try method and logs any exception that escapes it.
        /// </summary>
        private void MnuIBDashClick(Object oSender, System.EventArgs oArgs) {
            try {
                TryIBDash();
            }
            catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private Boolean TryIBDash() {
            try {
                IBDash oIBDash;
                String sIB = null;
                // With an account key, the IB id is read from field 6 of that account. Without
                // one, it comes from the login details.
                if (PRI_sAccKey != null) {
                    sIB = MainFrame.getAccountField(PRI_sAccKey, 6);
                }
                else {
                    sIB = AppMain.PUB_oLoginDetails.sIBID;
                }
                oIBDash = new IBDash(sIB, Attached);
                if (PRI_sAccKey != null) {
                    // The dashboard gets this form's Attached value and preselects the account
                    // when a key is known.
                    oIBDash.SetAccountSelection(PRI_sAccKey);
                }
                oIBDash.Show();
                return true;
            }
            catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                // The method returns true both on success and after a logged failure, so the
                // result does not show whether the window opened.
                return true;
            }
        }

        private void MnuPositionsClick(Object oSender, System.EventArgs oArgs) {
            try {
                TryPA();
            }
            catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private Boolean TryPA() {
            try {
                PerformanceAnalysis oAcc =
                    new PerformanceAnalysis(PRI_sAccKey, Attached);
                if (PRI_sAccKey != null && PRI_sRealToken != null) {
                    // The position to select is keyed by the account key directly followed by the
                    // real token, and is set only when both are known.
                    oAcc.SetSelectablePosition(PRI_sAccKey + PRI_sRealToken);
                }
                oAcc.Show();
                return true;
            }
            catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return true;
            }
        }

        private void MnuAOClick(Object oSender, System.EventArgs oArgs) {
            try {
                TryAO();
            }
            catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private Boolean TryAO() {
            try {
                ActualOrders oActOrd = new ActualOrders(PRI_sAccKey, Attached);
                oActOrd.Show();
                return true;
            }
            catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return true;
            }
        }

        private void MnuQBClick(Object oSender, EventArgs oArgs) {
            try {
                TryQB();
            }
            catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private Boolean TryQB() {
            try {
                QuoteBoard oQuoteBoard = new QuoteBoard(
                    PRI_sAccKey, Attached);
                if (PRI_sToken != null) {
                    // The current contract is added to the new quote board only when a token is
                    // set.
                    oQuoteBoard.AddContractToGrid(PRI_sToken);
                }
                oQuoteBoard.Show();
                return true;
            }
            catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return true;
            }
        }

        private void MnuShowOBClick(Object oSender, EventArgs oArgs) {
            try {
                TryOB();
            }
            catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        private Boolean TryOB() {
            try {
                MarketRecord oMrktData;
                // The order book opens only when a token is set and present in the market store,
                // and it is built from fields 1, 3 and 0 of that record. Otherwise nothing opens,
                // and the method still returns true.
                if (PRI_sToken != null && AppMain.PUB_oMarketStore.Contains(
                    PRI_sToken, out oMrktData)) {
                    NewNewOrderBook oOrder = new NewNewOrderBook(oMrktData.Get(1),
                        oMrktData.Get(3), null, oMrktData.Get(0), PRI_sAccKey, Attached);
                    oOrder.ShowContained();
                }
                return true;
            }
            catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return true;
            }
        }

        #endregion

        #region Draw Panel
        private void SbMain_DrawPanel(object oSender,
            StatusBarDrawItemEventArgs oArgs) {
            try {
                // Only the PRI_oSbpPBO panel is laid out here, and other panels are ignored.
                if (oArgs.Panel == PRI_oSbpPBO) {
                    int iMax;
                    int iWidth1 = 0;     //width of PBO as displayed in label width
                    int iWidth2 = 0;     //width of TPBR as displayed in label width
                    // The width checks are ordered. A panel narrower than PRI_oLblTPBR hides both
                    // labels. One narrower than both labels together hides only PRI_oLblPBO. One
                    // wide enough again shows both.
                    if (oArgs.Bounds.Width < PRI_oLblTPBR.Width) {
                        PRI_oLblPBO.Visible = false;
                        PRI_oLblTPBR.Visible = false;
                        return;
                    }
                    if (oArgs.Bounds.Width < PRI_oLblPBO.Width + PRI_oLblTPBR.Width) {
                        PRI_oLblPBO.Visible = false;
                        PRI_oLblTPBR.Visible = true;
                    }
                    else if (!PRI_oLblPBO.Visible) {
                        PRI_oLblPBO.Visible = true;
                        PRI_oLblTPBR.Visible = true;
                    }
                    if (PRI_oLblPBO.Visible) {
                        iWidth1 = PRI_oLblPBO.Width;
                    }
                    if (PRI_oLblTPBR.Visible) {
                        iWidth2 = PRI_oLblTPBR.Width;
                    }
                    // Centers the visible labels on the status bar with an 8-pixel gap. For a
                    // 400-pixel bar with TPBR 80 wide and PBO 100 wide, iMax = 200 - 188 / 2 =
                    // 106, so TPBR spans 106 to 186 and PBO starts at 194.
                    iMax = (Int32)(PRI_oSbMain.Width / 2.0 -
                        (iWidth1 + iWidth2 + 8) / 2.0);
                    // The left edge never goes below PRI_iLEDWidth, which keeps the labels clear
                    // of the LED checkbox area.
                    if (iMax < PRI_iLEDWidth) {
                        iMax = PRI_iLEDWidth; //led checkbox area
                    }
                    PRI_oLblTPBR.Left = iMax;
                    PRI_oLblPBO.Left = PRI_oLblTPBR.Right + 8;
                }
            }
            catch (Exception ex) {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        #endregion
        #endregion
    }
}
