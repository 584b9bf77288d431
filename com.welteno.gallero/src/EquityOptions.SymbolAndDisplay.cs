/*
 * Handles the underlying-symbol side of an equity options window and the windows launched from it.
 * Text typed or picked as symbol, separator and exchange is split, turned into a market token, and
 * either loaded at once from the market store or looked up through the symbol finder. When the
 * underlying changes, its row, the option exchanges, the expiries, the duration and the option
 * grid are cleared before reloading. The box's Tag is compared with its text to skip input that is
 * unchanged. The file also builds the market-mode text for the status bar and tool strip, blinks
 * it on timer ticks for some modes, and paints the gradient highlights and backgrounds. Most
 * methods catch exceptions and send them to the common log.
 */
namespace com.welteno.gallero
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel.Design;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using com.prideren.omne.ose;
    using Xceed.Grid;
    using Xceed.Utils.Collections;

    public partial class EquityOptions : TradableForm, RqCb, INotification, IUpdateSettings, ISavable, IGridColumnResizable
    {
        /// <summary>
        /// Opens a performance analysis window for the account key and attach state. When an
        /// account key exists and the first token is a string, it preselects the position whose key
        /// is the account key followed by that token. It returns false only when GetTokens reports
        /// nothing, and it still returns true after a logged exception.
        /// </summary>
        private bool TryPA()
        {
            try
            {
                ArrayList list;
                if (!GetTokens(out list))
                {
                    return false;
                }
                PerformanceAnalysis analysis = new PerformanceAnalysis(base.PRI_sAccKey, base.Attached);
                if ((base.PRI_sAccKey != null) && (list[0] is string))
                {
                    analysis.SetSelectablePosition(base.PRI_sAccKey + ((string) list[0]));
                }
                analysis.Show();
                return true;
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
            return true;
        }

        /// <summary>
        /// Ignores the result of TryAO, so menu clicks behave the same whether or not a window
        /// opened.
        /// </summary>
        private void MnuAOClick(object oSender, EventArgs oArgs)
        {
            try
            {
                this.TryAO();
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Opens the actual orders window for the account without needing a selection, so unlike
        /// the other Try methods it does not call GetTokens.
        /// </summary>
        private bool TryAO()
        {
            try
            {
                new ActualOrders(base.PRI_sAccKey, base.Attached).Show();
                return true;
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
            return true;
        }

        private void MnuQBClick(object oSender, EventArgs oArgs)
        {
            try
            {
                this.TryQB();
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Builds a quote board with every token in list order and then shows it. Entries that are
        /// not strings reach AddContractToGrid as null because of the as-cast.
        /// </summary>
        private bool TryQB()
        {
            try
            {
                ArrayList list;
                if (!GetTokens(out list))
                {
                    return false;
                }
                QuoteBoard board = new QuoteBoard(base.PRI_sAccKey, base.Attached);
                for (int i = 0; i < list.Count; i++)
                {
                    board.AddContractToGrid(list[i] as string);
                }
                board.Show();
                return true;
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
            return true;
        }

        private void MnuShowOBClick(object oSender, EventArgs oArgs)
        {
            try
            {
                this.TryOB();
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Opens one contained order book for each token found in the market store. Tokens missing
        /// from the store are skipped without notice, so it can return true even when no book
        /// opened.
        /// </summary>
        private bool TryOB()
        {
            try
            {
                MarketRecord record;
                ArrayList list;
                if (!GetTokens(out list))
                {
                    return false;
                }
                for (int i = 0; i < list.Count; i++)
                {
                    if (AppMain.PUB_oMarketStore.Contains(list[i] as string, out record))
                    {
                        // Elsewhere in this class, record field 1 is read as the symbol and field
                        // 0 as the exchange. The book takes those together with field 3.
                        NewNewOrderBook book = new NewNewOrderBook(record.Get(1), record.Get(3), null, record.Get(0), base.PRI_sAccKey, base.Attached);
                        book.ShowContained();
                    }
                }
                return true;
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
            return true;
        }

        /// <summary>
        /// Turns symbol-and-exchange text into a token and, when that token differs from
        /// PRI_sUnderToken, tears down the current underlying before loading the new one. Without
        /// bForce, nothing happens while the box's Tag string equals its text. Empty or malformed
        /// text yields a null token, so it clears whatever was loaded and nulls the Tag.
        /// </summary>
        private void ProcessToken(string sTokenText, bool bForce = false)
        {
            try
            {
                string sSym = null;
                string sExch = null;
                string str3 = null;
                bool flag = false;
                // Work goes ahead when forced, when the Tag is not a string, or when the Tag
                // differs from the current box text.
                if (bForce || !(PRI_oTxtSymbol.Tag is string) || !(((string)PRI_oTxtSymbol.Tag) == PRI_oTxtSymbol.Text))
                {
                    if (!MainFrame.IsEmpty(sTokenText))
                    {
                        string[] strArray = MainFrame.Split(sTokenText);
                        // The split must give exactly two parts, and both must be non-empty. For
                        // example, parts {"ABC", "XYZ"} give sSym "ABC" and sExch "XYZ", while
                        // {"ABC", ""} or a single part set flag and leave str3 null.
                        if (strArray.Length == 2)
                        {
                            sSym = strArray[0];
                            sExch = strArray[1];
                            if ((sSym.Length == 0) || (sExch.Length == 0))
                            {
                                flag = true;
                            }
                        }
                        else
                        {
                            flag = true;
                        }
                    }
                    if (!flag && !MainFrame.IsEmpty(sTokenText))
                    {
                        // generateToken takes the exchange first and the symbol second.
                        str3 = AppMain.generateToken(sExch, sSym);
                    }
                    // A null str3 from bad input still differs from a loaded token and triggers
                    // the clear. The reset is skipped only when PRI_sUnderToken is null as well.
                    if (PRI_sUnderToken != str3)
                    {
                        this.ClearUnderlyingRow(false);
                        this.ClearOptGrid(false, true);
                        this.ClearExpiries();
                        this.AssignDuration(null);
                        // PRI_sSymbol and PRI_sExchange have not been changed earlier in this
                        // method, so the entry removed here belongs to what was loaded before.
                        if (PRI_oRow.Tag != null)
                        {
                            this.RemoveFromTagList(PRI_sSymbol, PRI_sExchange);
                        }
                        if (!MainFrame.IsEmpty(sTokenText) && !flag && !MainFrame.IsEmpty(str3))
                        {
                            // Tokens already in the store load at once. Otherwise a lookup is
                            // sent, and PRI_bSymRqSent blocks a second request until
                            // OnSymbolSearch resets it and loads the result with the same steps.
                            if (AppMain.PUB_oMarketStore.Contains(str3))
                            {
                                this.AddToTagList(sSym, sExch, str3);
                                this.UpdateUSymbol();
                                this.PopulateRow(str3, PRI_oRow);
                                this.GetOptExchanges();
                            }
                            else if (!this.PRI_bSymRqSent)
                            {
                                // The flag keeps FindSymbol's return value, so a false result lets
                                // the next entry try again.
                                this.PRI_bSymRqSent = this.PRI_oSymbolFinder.FindSymbol(sSym, sExch, null, true, false);
                            }
                        }
                        else
                        {
                            // A null Tag makes both the Enter key and TxtValidated treat the same
                            // text as unprocessed next time.
                            this.PRI_oTxtSymbol.Tag = null;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Blanks the description, the exchange and duration lists, and every cell of the
        /// underlying row. Only when bAll is true is the symbol box emptied too, and ProcessToken
        /// passes false so the typed text stays. EnDisMaxShowQty runs after the combo boxes are
        /// emptied.
        /// </summary>
        private void ClearUnderlyingRow(bool bAll)
        {
            try
            {
                if (bAll)
                {
                    PRI_oTxtSymbol.Clear();
                }
                PRI_oLblDesc.Text = string.Empty;
                PRI_oCbExchange.Items.Clear();
                PRI_oCbDuration.Items.Clear();
                EnDisMaxShowQty();
                for (int i = 0; i < PRI_oRow.Cells.Count; i++)
                {
                    PRI_oRow.Cells[i].Value = null;
                }
                // The Tag of cell 0 is cleared separately, because the loop above sets only cell
                // values.
                PRI_oRow.Cells[0].Tag = null;
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Handles a finished symbol lookup. It resets the request flag first, so a later lookup is
        /// allowed even if this result is dropped. A result is ignored when the grid has no handle,
        /// the form is disposing, the token is null, or the token is still not in the market store.
        /// Option exchanges are requested only if PRI_sUnderToken is non-empty after the row is
        /// filled.
        /// </summary>
        private void OnSymbolSearch(string sToken, object oContext)
        {
            try
            {
                PRI_bSymRqSent = false;
                if (PRI_oGrid.IsHandleCreated && !base.IsDisposed && !base.Disposing && (sToken != null))
                {
                    MarketRecord record;
                    if (!AppMain.PUB_oMarketStore.Contains(sToken, out record))
                    {
                        return;
                    }
                    string sSym = record.Get(1);
                    string sExch = record.Get(0);
                    this.AddToTagList(sSym, sExch, sToken);
                    this.UpdateUSymbol();
                    this.PopulateRow(sToken, PRI_oRow);
                    if (!MainFrame.IsEmpty(PRI_sUnderToken))
                    {
                        this.GetOptExchanges();
                    }
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Acts only when the chosen exchange differs from PRI_sOptExchange. It clears the expiries
        /// and the option grid, then withdraws PRI_oRequest from both the connection and PRI_oRqs.
        /// If the new choice is empty, everything stays cleared and no duration or expiries are
        /// requested.
        /// </summary>
        private void CbExchangeCommitted(object oSender, EventArgs oArgs)
        {
            try
            {
                if (PRI_sOptExchange != PRI_oCbExchange.Text)
                {
                    ClearExpiries();
                    ClearOptGrid(false, true);
                    if (PRI_oRequest != null)
                    {
                        AppMain.PUB_oOmneConn.removeBrdRequest(PRI_oRequest);
                        PRI_oRqs.Remove(PRI_oRequest);
                    }
                    PRI_sOptExchange = PRI_oCbExchange.Text;
                    if (!MainFrame.IsEmpty(PRI_sOptExchange))
                    {
                        AssignDuration(PRI_sOptExchange);
                        GetExpiries();
                    }
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Maps a direction string to a label colour. "-1" gives the low colour with
        /// MarketPrice.Low, "1" gives the high colour with MarketPrice.High, and any other value,
        /// null included, gives black with MarketPrice.Static. The colour and Tag are written only
        /// when the colour changes, so the Tag never changes by itself.
        /// </summary>
        public void SetCellColor(string sField, System.Windows.Forms.Label oLabel)
        {
            try
            {
                Color color;
                MarketPrice price;
                if (sField == "-1")
                {
                    color = AppMain.PUB_oGlobalOptions.LowColor;
                    price = MarketPrice.Low;
                    if (!oLabel.ForeColor.Equals(color))
                    {
                        oLabel.ForeColor = color;
                        oLabel.Tag = price;
                    }
                }
                else if (sField == "1")
                {
                    color = AppMain.PUB_oGlobalOptions.HighColor;
                    price = MarketPrice.High;
                    if (!oLabel.ForeColor.Equals(color))
                    {
                        oLabel.ForeColor = color;
                        oLabel.Tag = price;
                    }
                }
                else if (!oLabel.ForeColor.Equals(Color.Black))
                {
                    oLabel.ForeColor = Color.Black;
                    oLabel.Tag = MarketPrice.Static;
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Refreshes the underlying row only when sKey is the loaded underlying token and the
        /// underlying grid has a window handle. Other keys, and keys missing from the market store,
        /// are ignored.
        /// </summary>
        public void UpdateUnderlying(string sKey)
        {
            try
            {
                if (sKey == PRI_sUnderToken && PRI_oGdU.IsHandleCreated)
                {
                    MarketRecord record;
                    if (!AppMain.PUB_oMarketStore.Contains(sKey, out record))
                    {
                        return;
                    }
                    this.UpdateRow(PRI_sUnderToken, record, PRI_oRow);
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Return submits the box text unforced, so text equal to the Tag is skipped. Setting
        /// Handled stops any further handling of that key.
        /// </summary>
        private void TxtSymbolKeyDown(object oSender, KeyEventArgs oArgs)
        {
            try
            {
                if (oArgs.KeyCode == Keys.Return)
                {
                    this.ProcessToken(PRI_oTxtSymbol.Text, false);
                    oArgs.Handled = true;
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// After the box loses focus, the text is processed only if it differs from the Tag string.
        /// A null Tag always counts as different.
        /// </summary>
        private void TxtValidated(object oSender, EventArgs oArgs)
        {
            try
            {
                if ((PRI_oTxtSymbol.Tag as string) != PRI_oTxtSymbol.Text)
                {
                    this.ProcessToken(PRI_oTxtSymbol.Text, false);
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Draws the grey bold-italic "Symbol.Exchange" hint at the top left while the symbol box
        /// is empty. The size 10 is passed through Phoenix.ProcessConstFontSize.
        /// </summary>
        private void PnlSymbolCover_Paint(object oSender, PaintEventArgs oArgs)
        {
            try
            {
                if (PRI_oTxtSymbol.Text.Length == 0)
                {
                    oArgs.Graphics.DrawString("Symbol.Exchange", new Font(Font.Name, Phoenix.ProcessConstFontSize(10), FontStyle.Bold | FontStyle.Italic), new SolidBrush(Color.FromArgb(0x5e, 0x5e, 0x5e)), 0f, 0f);
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// A left-button double-click on the symbol box opens the contract picker.
        /// </summary>
        private void TxtSymbolMouseDown(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                if ((oArgs.Button == MouseButtons.Left) && (oArgs.Clicks == 2))
                {
                    this.ShowAddContract();
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Shows a modeless AddContract window owned by this form. A token chosen in it comes back
        /// later through AddSymbol1.
        /// </summary>
        private void ShowAddContract()
        {
            try
            {
                AddContract contract1 = new AddContract();
                contract1.Owner = this;
                contract1.OnSelectSymbol = new AddContract.SelectSymbol(this.AddSymbol1);
                contract1.Select();
                contract1.Focus();
                contract1.Show();
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Rebuilds the entry from store field 1, the configured separator and store field 0. With
        /// a separator of '.', symbol "ABC" and exchange "XYZ" become "ABC.XYZ". Tokens not in the
        /// store are ignored.
        /// </summary>
        private void AddSymbol1(string sToken)
        {
            try
            {
                MarketRecord record;
                if (AppMain.PUB_oMarketStore.Contains(sToken, out record))
                {
                    this.ProcessSymbolDotExchange(record.Get(1) + AppMain.PUB_oGlobalOptions.SymbolSeparator.ToString() + record.Get(0));
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Processes the text unless it equals the loaded symbol, separator and exchange, and it
        /// always processes when no symbol is loaded. Forcing is needed because ProcessToken's Tag
        /// check looks at the box text, not at this argument.
        /// </summary>
        public override void ProcessSymbolDotExchange(string sSymDotExchange)
        {
            try
            {
                if ((PRI_sSymbol == null) || sSymDotExchange != (PRI_sSymbol + AppMain.PUB_oGlobalOptions.SymbolSeparator.ToString() + PRI_sExchange))
                {
                    this.ProcessToken(sSymDotExchange, true);
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Repaints only when the length becomes 0 or 1. Those are the points at which the
        /// empty-box hint appears or must disappear.
        /// </summary>
        private void TxtSymbolTextChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                int length = PRI_oTxtSymbol.Text.Length;
                if ((length == 0) || (length == 1))
                {
                    PRI_oTxtSymbol.Invalidate();
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        private void FrmSizeChanged(object oSender, EventArgs oArgs)
        {
        }

        /// <summary>
        /// Draws the mode panel in bold with a brush from GetMarketModeBrush, 4 pixels left of its
        /// bounds and 3 pixels from the top. Every other panel goes to the base drawing.
        /// </summary>
        protected override void SbDrawItem(object oSender, StatusBarDrawItemEventArgs oArgs)
        {
            try
            {
                if (object.ReferenceEquals(oArgs.Panel, PRI_oSbpMode))
                {
                    Brush brush = GetMarketModeBrush(oArgs.Panel.Text);
                    oArgs.Graphics.DrawString(oArgs.Panel.Text, new Font(oArgs.Font, FontStyle.Bold), brush, new Rectangle(oArgs.Bounds.X - 4, 3, oArgs.Panel.Width, oArgs.Bounds.Height - 2), PRI_oTxtFormat);
                }
                else
                {
                    base.SbDrawItem(oSender, oArgs);
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Upper-cases the text so matching ignores case. Modes such as "SOC" and "PREOPEN" give
        /// orange, "OPEN" and "NORMAL" give lime green, and "EOD" and "CLOSED" give red. The named
        /// cases above default, and any unlisted text, give dim grey. A null text throws in
        /// ToUpper, and the catch returns black.
        /// </summary>
        public static Color GetMarketModeColor(string sText)
        {
            try
            {
                switch (sText.ToUpper())
                {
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
                        return Color.DimGray;
                }
            }
            catch
            {
                return Color.Black;
            }
        }

        /// <summary>
        /// Uses the same grouping as GetMarketModeColor, but trading modes give Green and the
        /// fallback is black instead of dim grey. The returned brushes are shared System.Drawing
        /// instances, so callers must not dispose them.
        /// </summary>
        private Brush GetMarketModeBrush(string sText)
        {
            try
            {
                switch (sText.ToUpper())
                {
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
                        return Brushes.Orange;

                    case "OPEN":
                    case "NORMAL":
                    case "LATE TRADING":
                    case "EARLY TRADING":
                        return Brushes.Green;

                    case "EOD":
                    case "END OF DAY":
                    case "CLOSED":
                    case "SETTLED":
                        return Brushes.Red;

                    case "FORBIDDEN":
                    case "INTRRUPTED":
                    case "PRE CROSS":
                    case "PRE CLOSE":
                    case "PRE-CLOSE":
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
                        return Brushes.Black;
                }
            }
            catch
            {
                return Brushes.Black;
            }
        }

        /// <summary>
        /// Reduces PRI_oModeOptions to one mode string by reading market field 0x3e of each entry.
        /// If all entries agree, that value is kept; any disagreement gives an empty string. An
        /// empty first value is replaced by the next one: "", "OPEN" gives "OPEN", while "OPEN",
        /// "HALTED" gives "".
        /// </summary>
        private void SetMarketMode()
        {
            try
            {
                string markerMode = string.Empty;
                for (int i = 0; i < PRI_oModeOptions.Count; i++)
                {
                    if (markerMode.Length == 0)
                    {
                        markerMode = MainFrame.getMarketField(PRI_oModeOptions[i], 0x3e);
                    }
                    else if (!markerMode.Equals(MainFrame.getMarketField(PRI_oModeOptions[i], 0x3e)))
                    {
                        markerMode = string.Empty;
                        break;
                    }
                }
                // Labels and blinking change only when the mode changes, so repeating the same
                // mode does not restart a blink cycle.
                if (PRI_sMode != markerMode)
                {
                    PRI_sMode = markerMode;
                    PRI_oSbpMode.Text = markerMode;
                    PRI_oTsMode.Text = markerMode;
                    PRI_oTsMode.ForeColor = GetMarketModeColorColor(markerMode);
                    string str2 = markerMode.ToUpper();
                    // Only these four modes blink. Setting PRI_bBlinkOnOff to true makes the next
                    // tick show the text.
                    if (((str2 == "FORBIDDEN") || (str2 == "INTRRUPTED")) || ((str2 == "UNDEFINED") || (str2 == "SUSPENDED")))
                    {
                        PRI_bBlink = true;
                        PRI_bBlinkOnOff = true;
                    }
                    else
                    {
                        PRI_bBlink = false;
                        PRI_bBlinkOnOff = false;
                    }
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Calls the base OnTime first. While blinking, each tick switches both labels between
        /// PRI_sMode and empty, then flips the flag. When blinking stops, SetMarketMode has already
        /// written the mode text, so the labels are left showing it.
        /// </summary>
        protected override void OnTime(string sTime, int iLastSecond)
        {
            try
            {
                if (IsHandleCreated && !Disposing)
                {
                    base.OnTime(sTime, iLastSecond);
                    if (PRI_bBlink)
                    {
                        if (PRI_bBlinkOnOff)
                        {
                            PRI_oSbpMode.Text = PRI_sMode;
                            PRI_oTsMode.Text = PRI_sMode;
                        }
                        else
                        {
                            PRI_oSbpMode.Text = string.Empty;
                            PRI_oTsMode.Text = string.Empty;
                        }
                        PRI_bBlinkOnOff = !PRI_bBlinkOnOff;
                    }
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Paints a highlight only on the row at PRI_iLastIndex, and PRI_oLastLoc decides where.
        /// Top and Bottom draw a 1-pixel line, while Full fills the cell and redraws its text over
        /// the fill. The angle of 0 makes the gradient run left to right, and
        /// SetSigmaBellShape(0.5, 1) puts the full LastPriceColor at the centre, fading to the
        /// cell's back colour at both ends.
        /// </summary>
        private void oStrikePrice_Paint(object oSender, GridPaintEventArgs oArgs)
        {
            try
            {
                Cell cell = oSender as Cell;
                DataRow parentRow = cell.ParentRow as DataRow;
                if (parentRow.Index == PRI_iLastIndex)
                {
                    Rectangle displayRectangle;
                    LinearGradientBrush brush;
                    switch (PRI_oLastLoc)
                    {
                        case LastLoc.Top:
                            displayRectangle = new Rectangle(0, 0, oArgs.DisplayRectangle.Width, 1);
                            brush = new LinearGradientBrush(displayRectangle, cell.BackColor, AppMain.PUB_oGlobalOptions.LastPriceColor, 0f, false);
                            brush.SetSigmaBellShape(0.5f, 1f);
                            oArgs.Graphics.FillRectangle(brush, displayRectangle);
                            break;

                        case LastLoc.Bottom:
                            displayRectangle = new Rectangle(0, oArgs.DisplayRectangle.Height - 1, oArgs.DisplayRectangle.Width, 1);
                            brush = new LinearGradientBrush(displayRectangle, cell.BackColor, AppMain.PUB_oGlobalOptions.LastPriceColor, 0f, false);
                            brush.SetSigmaBellShape(0.5f, 1f);
                            oArgs.Graphics.FillRectangle(brush, displayRectangle);
                            break;

                        case LastLoc.Full:
                            displayRectangle = oArgs.DisplayRectangle;
                            brush = new LinearGradientBrush(displayRectangle, cell.BackColor, AppMain.PUB_oGlobalOptions.LastPriceColor, 0f, false);
                            brush.SetSigmaBellShape(0.5f, 1f);
                            oArgs.Graphics.FillRectangle(brush, displayRectangle);
                            oArgs.Graphics.DrawString(cell.Value as string, cell.Font, new SolidBrush(cell.ForeColor), oArgs.DisplayRectangle, PRI_oTxtFormat);
                            break;
                    }
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Draws the same bell-shaped gradient as a 1-pixel line on the row at PRI_iNextIndex. The
        /// line starts at DisplayRectangle.Bottom, which is the first pixel row below the cell.
        /// </summary>
        private void oStrikPrice_OnBorderPaint(object oSender, bool bUpdated, GridPaintEventArgs oArgs)
        {
            try
            {
                Cell cell = oSender as Cell;
                DataRow parentRow = cell.ParentRow as DataRow;
                if (parentRow.Index == PRI_iNextIndex)
                {
                    Rectangle rect = new Rectangle(oArgs.DisplayRectangle.Left, oArgs.DisplayRectangle.Bottom, oArgs.DisplayRectangle.Width, 1);
                    LinearGradientBrush brush = new LinearGradientBrush(rect, cell.BackColor, AppMain.PUB_oGlobalOptions.LastPriceColor, 0f, false);
                    brush.SetSigmaBellShape(0.5f, 1f);
                    oArgs.Graphics.FillRectangle(brush, rect);
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        private void oGrid_BackColorChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                this.UpdateInCash();
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Gives the underlying grid a background that matches the panel gradient behind it. It
        /// renders a gradient the size of PRI_oPnlGrid, crops the area at PRI_oPnlUlying's location
        /// and size, and scales that into a bitmap of PRI_oPnlUlying's size. It is skipped when the
        /// grid panel has zero width or height, because a Bitmap cannot be created with a zero
        /// dimension.
        /// </summary>
        private void SetGridBitmap()
        {
            try
            {
                if ((PRI_oPnlGrid.Size.Width != 0) && (PRI_oPnlGrid.Size.Height != 0))
                {
                    Bitmap topBitmap;
                    if ((topBitmap = this.GetTopBitmap()) != null)
                    {
                        Bitmap bitmap = new Bitmap(PRI_oPnlUlying.Size.Width, PRI_oPnlUlying.Size.Height);
                        using (topBitmap)
                        using (Graphics graphics = System.Drawing.Graphics.FromImage(bitmap))
                        {
                            graphics.DrawImage(topBitmap, new Rectangle(0, 0, bitmap.Width, bitmap.Height), new Rectangle(PRI_oPnlUlying.Location, PRI_oPnlUlying.Size), GraphicsUnit.Pixel);
                        }
                        Image oOldImage = PRI_oGdU.BackgroundImage;
                        PRI_oGdU.BackgroundImage = bitmap;
                        // The old image is disposed only after the new one is assigned, so the
                        // grid never holds a disposed image.
                        if (oOldImage != null && oOldImage != bitmap)
                        {
                            oOldImage.Dispose();
                        }
                        PRI_oGdU.BackgroundImageStyle = ImageStyle.Scaled;
                    }
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Returns a new bitmap the size of PRI_oPnlGrid, filled with its vertical gradient from
        /// GradientColor1 at the top to GradientColor2 at the bottom. The caller owns the bitmap.
        /// On failure it returns null, and SetGridBitmap then does nothing.
        /// </summary>
        private Bitmap GetTopBitmap()
        {
            try
            {
                Bitmap image = new Bitmap(PRI_oPnlGrid.Width, PRI_oPnlGrid.Height);
                using (Graphics graphics = System.Drawing.Graphics.FromImage(image))
                {
                    LinearGradientBrush brush = new LinearGradientBrush(PRI_oPnlGrid.ClientRectangle, PRI_oPnlGrid.GradientColor1, PRI_oPnlGrid.GradientColor2, LinearGradientMode.Vertical);
                    graphics.FillRectangle(brush, this.ClientRectangle);
                }
                return image;
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
            return null;
        }

        /// <summary>
        /// Fills the scroll panel with a horizontal bell gradient that is PRI_oGdCol1 at both edges
        /// and PRI_oGdCol2 at the centre.
        /// </summary>
        private void PnlHzScrollGdPaint(object oSender, PaintEventArgs oArgs)
        {
            try
            {
                LinearGradientBrush brush = new LinearGradientBrush(PRI_oPnlHzScrollGd.ClientRectangle, PRI_oGdCol1, PRI_oGdCol2, LinearGradientMode.Horizontal);
                brush.SetSigmaBellShape(0.5f, 1f);
                oArgs.Graphics.FillRectangle(brush, PRI_oPnlHzScrollGd.ClientRectangle);
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Replaces the symbol box with a new AlphaText that copies its text, Tag, tab order,
        /// colours, font, position, size, border and docking. The copied Tag keeps ProcessToken's
        /// unchanged-text check working. The four handlers are moved to the new box, and the old
        /// one is removed from the same parent and disposed before the new one is added. The base
        /// method runs last.
        /// </summary>
        protected override void OnAfterAttachDetach()
        {
            try
            {
                AlphaText text1 = new AlphaText();
                text1.Text = PRI_oTxtSymbol.Text;
                text1.Tag = PRI_oTxtSymbol.Tag;
                text1.TabIndex = PRI_oTxtSymbol.TabIndex;
                text1.BackAlpha = 0;
                text1.BackColor = PRI_oTxtSymbol.BackColor;
                text1.ForeColor = PRI_oTxtSymbol.ForeColor;
                text1.Font = PRI_oTxtSymbol.Font;
                text1.Multiline = true;
                text1.Location = PRI_oTxtSymbol.Location;
                text1.Size = PRI_oTxtSymbol.Size;
                text1.BorderStyle = PRI_oTxtSymbol.BorderStyle;
                text1.Dock = PRI_oTxtSymbol.Dock;
                text1.TextChanged += new EventHandler(this.TxtSymbolTextChanged);
                text1.KeyDown += new KeyEventHandler(this.TxtSymbolKeyDown);
                text1.MouseDown += new MouseEventHandler(this.TxtSymbolMouseDown);
                text1.Validated += new EventHandler(this.TxtValidated);
                Control parent = PRI_oTxtSymbol.Parent;
                PRI_oTxtSymbol.TextChanged -= new EventHandler(this.TxtSymbolTextChanged);
                PRI_oTxtSymbol.KeyDown -= new KeyEventHandler(this.TxtSymbolKeyDown);
                PRI_oTxtSymbol.MouseDown -= new MouseEventHandler(this.TxtSymbolMouseDown);
                PRI_oTxtSymbol.Validated -= new EventHandler(this.TxtValidated);
                parent.Controls.Remove(PRI_oTxtSymbol);
                PRI_oTxtSymbol.Dispose();
                PRI_oTxtSymbol = text1;
                parent.Controls.Add(text1);
                base.OnAfterAttachDetach();
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Reloads options only when the checked button disagrees with PRI_bEuropean. European
        /// checked with PRI_bEuropean false passes both clauses and reloads. European checked with
        /// PRI_bEuropean true fails the first clause, and American checked with PRI_bEuropean false
        /// fails the second, so neither reloads.
        /// </summary>
        private void RdOptStyleClicked(object oSender, EventArgs oArgs)
        {
            try
            {
                if ((!PRI_oRdEuropean.Checked || !PRI_bEuropean) && (!PRI_oRdAmerican.Checked || PRI_bEuropean))
                {
                    this.GetOptionsForExpiry(true);
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        private void FrmResize(object oSender, EventArgs oArgs)
        {
            try
            {
                PositionProductFlow();
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Centres PRI_oPnlFlow across its parent and never lets it go left of 0. A parent of 500
        /// and a panel of 200 give 150, and 301 with 200 gives 50.5, truncated to 50. A parent of
        /// 150 with a panel of 200 gives -25, which is clamped to 0.
        /// </summary>
        private void PositionProductFlow()
        {
            try
            {
                int left = (int) ((((double) PRI_oPnlFlow.Parent.Width) / 2.0) - (((double) PRI_oPnlFlow.Width) / 2.0));
                if (left < 0)
                {
                    left = 0;
                }
                if (PRI_oPnlFlow.Left != left)
                {
                    PRI_oPnlFlow.Left = left;
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        private void MnuSepVolClick(object oSender, EventArgs oArgs)
        {
            try
            {
                this.SetSeparators();
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Toggles the separator menu check on every call, then recomputes the underlying row's
        /// volume cells from the store record. Columns from index 3 on are refreshed when their Tag
        /// holds a field index other than -1 that IsVolumeField accepts. A column Tag that is not a
        /// boxed int makes the cast throw, and that is logged.
        /// </summary>
        protected override void SetSeparators()
        {
            try
            {
                base.SetSeparators();
                PRI_oMnuShowSepVol.Checked = !PRI_oMnuShowSepVol.Checked;
                if ((PRI_sUnderToken != null) && (PRI_oRow != null))
                {
                    MarketRecord record;
                    if (!AppMain.PUB_oMarketStore.Contains(PRI_sUnderToken, out record))
                    {
                        return;
                    }
                    for (int i = 3; i < PRI_oGdU.Columns.Count; i++)
                    {
                        int index = (int) PRI_oGdU.Columns[i].Tag;
                        CustomValueCell cell = (CustomValueCell) PRI_oRow.Cells[i];
                        if ((index != -1) && IsVolumeField(index))
                        {
                            string sVal = record.Get(index);
                            cell.Value = this.GetColumnDataU(PRI_sUnderToken, record, sVal, index);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        private void MnuProductClick(object oSender, EventArgs oArgs)
        {
            try
            {
                this.LblProductEnterPressed();
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Opens the product menu just under the label, at the mouse's current x position within
        /// it.
        /// </summary>
        private void LblProductEnterPressed()
        {
            try
            {
                Point point = PRI_oLblProduct.PointToClient(Control.MousePosition);
                PRI_oMnuProduct.Show(PRI_oLblProduct, point.X, PRI_oLblProduct.Height);
            }
            catch (Exception exception)
            {
                AppMain.PUB_oCommonFuns.addToLog(exception);
            }
        }

        /// <summary>
        /// Holds option entries in a SortedList keyed by double with room for 500 at the start,
        /// plus mode options keyed by string and flags for American and European options. Adding a
        /// key that is already present to either SortedList throws ArgumentException.
        /// </summary>
        public class OptData
        {
            public SortedList<double, EquityOptData> PRI_oOptions = new SortedList<double, EquityOptData>(500);
            public SortedList<string, string> PRI_oModeOptions = new SortedList<string, string>();
            public bool PRI_bAmericanExists;
            public bool PRI_bEuropeanExists;
        }

        /// <summary>
        /// Keeps an expiry's date, time and display text together.
        /// </summary>
        public class TabData
        {
            public string sExpiryDate;
            public string sExpiryTime;
            public string sExpiryDisplay;

            public TabData(string sExpiryDate, string sExpiryTime, string sExpiryDisplay)
            {
                this.sExpiryDate = sExpiryDate;
                this.sExpiryTime = sExpiryTime;
                this.sExpiryDisplay = sExpiryDisplay;
            }
        }

        public partial class TSwitch : Form
        {
            private EquityOptions PRI_oForm;

            public TSwitch(EquityOptions oForm)
            {
                this.PRI_oForm = oForm;
            }

            /// <summary>
            /// Drops the reference to the owning EquityOptions before base disposal, so this form
            /// no longer keeps that window reachable.
            /// </summary>
            protected override void Dispose(bool bDisposing)
            {
                this.PRI_oForm = null;
                base.Dispose(bDisposing);
            }
        }
    }
}
