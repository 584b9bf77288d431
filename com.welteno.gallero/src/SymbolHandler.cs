using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid;

namespace com.welteno.gallero
{
    using com.prideren.omne;
    using com.prideren.omne.ose;

    using Xceed.Utils;

    /// <summary>
    /// This is the handler class for the Underlying row for option chain
    /// </summary>
    internal class SymbolHandler
    {
        internal static float PRI_iLightFactor = 0.5f;

        internal SymbolFinder PRI_oSymFinder;

        internal System.Windows.Forms.Form PRI_oParent;

        #region Variables

        /// <summary>
        /// Symbol text box
        /// </summary>
        internal TextBox PRI_oTxtSymbol;

        /// <summary>
        /// Panel symbol ower panel..
        /// </summary>
        internal Panel PRI_oPnlSymbol;

        /// <summary>
        /// Label to to show the descriptionn
        /// </summary>
        internal LinkLabelEx PRI_oLblDesc;

        /// <summary>
        /// Grid for underlying..
        /// </summary>
        internal GridEx PRI_oGdU;

        /// <summary>
        ///  Symbol of instrument
        /// </summary>
        internal string PRI_sSymbol;

        /// <summary>
        /// Exchange of instrument
        /// </summary>
        internal string PRI_sExchange;

        /// <summary>
        /// Token of instrument
        /// </summary>		
        internal string PRI_sToken;

        /// <summary>
        /// Flag for Symbol Request Sent..
        /// </summary>
        internal bool PRI_bSymRqSent;

        /// <summary>
        /// Symbol from saved layout
        /// </summary>
        internal string PRI_sSvExchange;

        /// <summary>
        /// Symbol from saved Layout
        /// </summary>
        internal string PRI_sSvSymbol;

        /// <summary>
        /// Underlying row
        /// </summary>
        internal ValueRow PRI_oRow;

        /// <summary>
        /// Context menu strip
        /// </summary>
        internal ContextMenuStripEx PRI_oMnuGrid;

        /// <summary>
        /// Short Description
        /// </summary>
        internal string PRI_sDesc;

        internal double PRI_dF2Q = 1;

        #endregion Variables

        #region First Layer Function

        /// <summary>
        /// Initializes a new instance of the <see cref="SymbolHandler"/> class.
        /// </summary>
        /// <param name="oTxtSymbol">The o txt symbol.</param>
        /// <param name="oPnlSymbol">The o PNL symbol.</param>
        /// <param name="oLblDesc">The o LBL desc.</param>
        /// <param name="oCxt">The o CXT.</param>
        /// <param name="oGrid">The o grid.</param>
        /// <param name="oParent">The o parent.</param>
        internal SymbolHandler(TextBox oTxtSymbol, Panel oPnlSymbol, LinkLabelEx oLblDesc, ContextMenuStripEx oCxt, GridEx oGrid, System.Windows.Forms.Form oParent)
        {
            try
            {
                PRI_oTxtSymbol = oTxtSymbol;
                PRI_oPnlSymbol = oPnlSymbol;
                PRI_oLblDesc = oLblDesc;
                PRI_oMnuGrid = oCxt;
                PRI_oGdU = oGrid;
                PRI_oParent = oParent;


                PRI_oSymFinder = new SymbolFinder(true);
                PRI_oSymFinder.OnSymbolSearch += new SymbolFinder.SymbolSearchHandler(OnSymbolSearch);
                PRI_oTxtSymbol.TextChanged += new EventHandler(TxtSymbolTextChanged);
                PRI_oTxtSymbol.KeyDown += new KeyEventHandler(TxtSymbolKeyDown);
                PRI_oTxtSymbol.Validated += new EventHandler(TxtValidated);
                PRI_oTxtSymbol.Leave += new EventHandler(TxtSymLeave);
                PRI_oTxtSymbol.MouseDown += new MouseEventHandler(TxtSymbolMouseDown);
                PRI_oLblDesc.MouseUp += new MouseEventHandler(LblDescMouseUp);
                PRI_oLblDesc.OnEnterPressed += new MethodInvoker(LblDescEnterPressed);
                PRI_oPnlSymbol.Paint += new PaintEventHandler(PnlSymbolCover_Paint);            

            }
            catch
            {
            }
        }

        #region PUB_DataMember

        /// <summary>
        /// Occurs when on Cleared.
        /// </summary>
        public event System.Action OnCleared;

        /// <summary>
        /// Occurs when on update symbol.
        /// </summary>
        public event System.Action OnUpdateSymbol;

        /// <summary>
        /// Occurs when on new watch added.
        /// </summary>
        public event System.Action<string, string> OnWatchAdded;

        internal List<WatchInfo> PRI_oWatches = new List<WatchInfo>();
        #endregion Events For Symbol Entry

        #region Functions

        /// <summary>
        /// To Clear the watches
        /// </summary>
        private void ClearWatches()
        {
            try
            {
                for (int i = 0; i < PRI_oWatches.Count; i++)
                {
                    AppMain.PUB_oOmneConn.UnSubscribeToBrd(PRI_oWatches[i]); /////// Unsubscribing the watches......
                }
                PRI_oWatches.Clear();
            }
            catch
            {
            }
        }

        /// <summary>
        /// To Un-Subscribe the Token on close.
        /// </summary>
        public void UnSubscribeOnClose()
        {
            try
            {
                // Handlers are detached with new delegate instances. This works because delegate
                // removal matches on target and method.
                ClearWatches();
                PRI_oSymFinder.OnSymbolSearch -= new SymbolFinder.SymbolSearchHandler(OnSymbolSearch);
                PRI_oTxtSymbol.TextChanged -= new EventHandler(TxtSymbolTextChanged);
                PRI_oTxtSymbol.KeyDown -= new KeyEventHandler(TxtSymbolKeyDown);
                PRI_oTxtSymbol.Validated -= new EventHandler(TxtValidated);
                PRI_oTxtSymbol.Leave -= new EventHandler(TxtSymLeave);
                PRI_oTxtSymbol.MouseDown -= new MouseEventHandler(TxtSymbolMouseDown);
                PRI_oLblDesc.MouseUp -= new MouseEventHandler(LblDescMouseUp);
                PRI_oLblDesc.OnEnterPressed -= new MethodInvoker(LblDescEnterPressed);
                PRI_oPnlSymbol.Paint -= new PaintEventHandler(PnlSymbolCover_Paint);

                // A token is only held while subscribed, so the unsubscribe runs only when it has
                // something to undo.
                if (PRI_sToken != null)
                {
                    RemoveFromTagList(PRI_sSymbol, PRI_sExchange);
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// To Process the entered Token
        /// </summary>
        /// <param name="sTokenText">Text Token Entered by the user</param>
        private void ProcessToken(string sTokenText)
        {
            try
            {
                string sSymbol = null;
                string sExchange = null;
                string sToken = null;
                bool bErr = false;

                // The entry must split into exactly two non-empty parts, symbol then exchange. For
                // example "ES.CME" passes, while "ES" or "ES." sets the error.
                if (!MainFrame.IsEmpty(sTokenText))
                {
                    string[] sValues = MainFrame.Split(sTokenText);
                    if (sValues.Length == 2)
                    {
                        sSymbol = sValues[0];
                        sExchange = sValues[1];
                        if (sSymbol.Length == 0 || sExchange.Length == 0)
                        {
                            bErr = true;
                        }
                    }
                    else
                    {
                        bErr = true;
                    }

                }

                if (!bErr && !MainFrame.IsEmpty(sTokenText))
                {
                    sToken = AppMain.generateToken(sExchange, sSymbol);
                }

                if (PRI_sToken == sToken)
                {
                    return;
                }

                // By this point the token differs from the loaded one, so the old row is wiped
                // before the old subscription is released. The wipe runs even when the new text
                // turns out to be invalid, leaving the row empty.
                ClearUnderlyingRow(false);

                // The row tag is set only while an instrument is loaded, so it decides whether
                // there is a subscription to release.
                if (PRI_oRow.Tag != null)
                {
                    RemoveFromTagList(PRI_sSymbol, PRI_sExchange);
                }

                // An empty or malformed entry clears the text box tag, so a later Enter or
                // validation with the same text runs this method again.
                if (MainFrame.IsEmpty(sTokenText) || bErr || MainFrame.IsEmpty(sToken))
                {
                    PRI_oTxtSymbol.Tag = null;
                    return;
                }

                // If the instrument is already in the market store, the row is filled at once.
                // Otherwise a search is started, and OnSymbolSearch finishes the work when the
                // result comes back.
                if (AppMain.PUB_oMarketStore.Contains(sToken))
                {
                    PopulateRow(sToken, PRI_oRow);
                    AddToTagList(sSymbol, sExchange, sToken);
                    UpdateSymbol();
                }
                else if (!PRI_bSymRqSent)
                {
                    // The flag keeps whatever FindSymbol returns, so a search that was not sent
                    // does not block later entries.
                    PRI_bSymRqSent = PRI_oSymFinder.FindSymbol(sSymbol, sExchange, null, true, false);
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }           
        }

        /// <summary>
        /// To Clear underlying row incase of Invalid symbol is Entered by the user.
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
                PRI_oLblDesc.Invalidate();
                PRI_sDesc = string.Empty;

                EnableSymbolEntry(true);

                if (OnCleared != null)
                {
                    OnCleared();
                }

                for (int i = 0; i < PRI_oRow.Cells.Count; i++)
                {
                    PRI_oRow.Cells[i].Value = null;
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            } 

        }
        
        /// <summary>
        /// Basically to Auto populate the machine generated Tokens.,, for an example if user enter ESU06.CME then 
        /// after the search it can be automatically re-framed to ES0906.CME  by subscribing this event..
        /// </summary>
        /// <param name="sToken">Token..</param>
        /// <param name="oContext">Context(not used like Information is passed as normally)</param>
        private void OnSymbolSearch(string sToken, object oContext)
        {
            try
            {
                // The flag is cleared before the early returns, so a failed or late reply still
                // allows the next search.
                PRI_bSymRqSent = false;

                // The reply can arrive after the window has closed or before its handle exists,
                // and the row must not be touched then.
                if (!PRI_oGdU.IsHandleCreated || PRI_oGdU.IsDisposed || PRI_oGdU.Disposing)
                {
                    return;
                }

                if (sToken == null)
                {
                    return;
                }

                // The search is only sent while nothing is loaded, so a reply arriving after
                // another instrument was loaded is stale and must not replace it.
                if (PRI_sToken != null)
                {
                    return;
                }

                MarketRecord oMktData;
                if (!AppMain.PUB_oMarketStore.Contains(sToken, out oMktData))
                {
                    return;
                }

                // Symbol and exchange are read from the found record and not from the typed text,
                // so the box shows the form the store holds.
                string sExchange = oMktData.Get(0);
                string sSymbol = oMktData.Get(1);
              
               
                PopulateRow(sToken, PRI_oRow);
                AddToTagList(sSymbol, sExchange, sToken);
                UpdateSymbol();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            } 
        }

        /// <summary>
        /// To Tag this Underlying
        /// </summary>
        /// <param name="sSymbol">Symbol of an Instrument to tag</param>
        /// <param name="sExchange">Exchange of an Instrument to tag</param>
        /// <param name="sToken">Token of an Instrument to tag</param>
        public void AddToTagList(string sSymbol, string sExchange, string sToken)
        {
            try
            {
                // Subscribing is guarded on a token change, so calling this twice for the same
                // instrument does not double the subscription counts.
                if (PRI_sToken != sToken)
                {
                    ChangeSubCount(sSymbol, sExchange, WatchNature.Subscribe);
                    PRI_sSymbol = sSymbol;
                    PRI_sExchange = sExchange;
                    PRI_sToken = sToken;
                    // The row tag mirrors PRI_sToken. ProcessToken uses it to decide whether an
                    // unsubscribe is owed.
                    PRI_oRow.Tag = sToken;
                }             
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            } 
        }

        /// <summary>
        /// To remmove the tagged underlying
        /// </summary>
        /// <param name="sSymbol">Symbol of an Instrument to remove</param>
        /// <param name="sExchange">Exchange of an Instrument to remove</param>
        public void RemoveFromTagList(string sSymbol, string sExchange)
        {
            try
            {
                // The unsubscribe uses the symbol and exchange passed in, so callers must pass the
                // currently loaded pair or the counts will not balance.
                ChangeSubCount(sSymbol, sExchange, WatchNature.UnSubscribe);
                PRI_sSymbol = null;
                PRI_sExchange = null;
                PRI_sToken= null;
                PRI_oRow.Tag = null;
                // Resets the divisor to its neutral value so nothing scaled for the last
                // instrument carries over.
                PRI_dF2Q = 1;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            } 
        }

        /// <summary>
        /// To update the watches
        /// </summary>
        /// <param name="sSymbol">Symbol of an Instrument to subscribe</param>
        /// <param name="sExchange">Exchange of an Instrument to subscribe</param>
        /// <param name="oWatch">Watch struct</param>
        private void ChangeSubCount(string sSymbol, string sExchange, WatchNature oWatch)
        {
            try
            {
                // The token is rebuilt from the pair so the market record can be looked up. The
                // lookup result is ignored, and record stays null when the instrument is not in
                // the store.
                string sToken = AppMain.generateToken(sExchange, sSymbol);
                MarketRecord record;
                AppMain.PUB_oMarketStore.Contains(sToken, out record);

                // Subscribe and unsubscribe go through the same list of field ids. Any id added
                // here is then released symmetrically when the direction flips.
                MainFrame.ChangeSubCount(sSymbol, sExchange, record, oWatch);
                MainFrame.ChangeSubCount(sSymbol, sExchange, record, 22, false, oWatch);
                MainFrame.ChangeSubCount(sSymbol, sExchange, record, 25, false, oWatch);
                MainFrame.ChangeSubCount(sSymbol, sExchange, record, 12, false, oWatch);
                MainFrame.ChangeSubCount(sSymbol, sExchange, record, 13, false, oWatch);
                MainFrame.ChangeSubCount(sSymbol, sExchange, record, 64, false, oWatch);
                MainFrame.ChangeSubCount(sSymbol, sExchange, record, 1379, false, oWatch);
                MainFrame.ChangeSubCount(sSymbol, sExchange, record, 32, false, oWatch);
                MainFrame.ChangeSubCount(sSymbol, sExchange, record, 19, false, oWatch);
                MainFrame.ChangeSubCount(sSymbol, sExchange, record, 11, false, oWatch);
                MainFrame.ChangeSubCount(sSymbol, sExchange, record, 70, false, oWatch);

                if (oWatch == WatchNature.Subscribe)
                {
                    if (OnWatchAdded != null)
                    {
                        OnWatchAdded(sSymbol, sExchange);
                    }
                }
                else
                {
                    // Unsubscribing also drops every broadcast watch this handler holds, not only
                    // those for this pair.
                    ClearWatches();
                }

            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        #endregion

        #region Symbol Entry Handlers

        /// <summary>
        /// To Process the Symbol.Exchange text.
        /// </summary>
        /// <param name="sSymDotExchange">Formed SymDotEx string With Symbol and Exchange</param>
        public void ProcessSymbolDotExchange(string sSymDotExchange)
        {
            try
            {
                if (PRI_sSymbol != null)
                {
                    // If the text equals the pair already loaded, nothing is done, so a drop or
                    // reload of the same instrument keeps the live row.
                    if (sSymDotExchange == PRI_sSymbol + AppMain.PUB_oGlobalOptions.SymbolSeparator.ToString() + PRI_sExchange)
                    {
                        return;
                    }
                }
                            
                // The text is written before processing so it matches what is processed.
                // UpdateSymbol later rewrites it from the stored pair.
                PRI_oTxtSymbol.Text = sSymDotExchange;
                ProcessToken(sSymDotExchange);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// To Add Symbol for the AddContract..
        /// </summary>
        /// <param name="sToken">Token of An Inst</param>
        private void AddSymbol1(string sToken)
        {
            try
            {
                MarketRecord oMktData;
                if (!AppMain.PUB_oMarketStore.Contains(sToken, out oMktData))
                {
                    return;
                }
                // The store holds exchange at index 0 and symbol at index 1, so they are swapped
                // here to build symbol-separator-exchange text.
                ProcessSymbolDotExchange(oMktData.Get(1) + AppMain.PUB_oGlobalOptions.SymbolSeparator.ToString() + oMktData.Get(0));
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// To Show The Add Contract Form..
        /// </summary>
        private void ShowAddContract()
        {
            try
            {
                AddContract oAddContract = new AddContract();
                oAddContract.Owner = PRI_oParent;
                oAddContract.OnSelectSymbol = AddSymbol1; //// To set one method when user clicks add.....
                oAddContract.Select();
                oAddContract.Focus();
                oAddContract.Show();
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        #endregion

        #region Symbol Panel Handlers

        /// <summary>
        /// To Handler Symbol Mouse Down Event.., only handling the double click event here which will show the add contract form..
        /// </summary>
        /// <param name="oSender">The o sender.</param>
        /// <param name="oArgs">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        private void TxtSymbolMouseDown(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                // Only a left double-click opens the contract picker. Single clicks are left to
                // the text box.
                if (oArgs.Button == MouseButtons.Left && oArgs.Clicks == 2)
                {
                    this.ShowAddContract();
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            } 
        }

        /// <summary>
        /// To Paint The Cover Panel..  when Symbol text is empty
        /// </summary>
        /// <param name="oSender">The o sender.</param>
        /// <param name="oArgs">The <see cref="System.Windows.Forms.PaintEventArgs"/> instance containing the event data.</param>
        private void PnlSymbolCover_Paint(object oSender, PaintEventArgs oArgs)
        {
            try
            {
                // The hint is painted only while the box is empty. TxtSymbolTextChanged repaints
                // when the length crosses 0 or 1, so the hint appears and disappears.
                if (PRI_oTxtSymbol.Text.Length == 0)
                {
                    using (Font oFont = new Font(PRI_oTxtSymbol.Font.Name, Phoenix.ProcessConstFontSize(10), FontStyle.Bold | FontStyle.Italic))
                    using (SolidBrush oBrush = new SolidBrush(System.Drawing.Color.FromArgb(94, 94, 94)))
                    {
                        oArgs.Graphics.DrawString("Symbol.Exchange", oFont, oBrush, 0, 0);
                    }
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            } 
        }

        #endregion

        #region Symbol Entry TextBox Handlers

        /// <summary>
        /// To display the Entered Symbol.
        /// </summary>
        private void UpdateSymbol()
        {
            try
            {
                PRI_oTxtSymbol.Text = PRI_sSymbol + AppMain.PUB_oGlobalOptions.SymbolSeparator.ToString() + PRI_sExchange;
                // The tag holds the last processed text. The key and validation handlers compare
                // against it to skip reprocessing unchanged text.
                PRI_oTxtSymbol.Tag = PRI_oTxtSymbol.Text;
                PRI_oTxtSymbol.Invalidate();

                // The description is only a fallback here. It keeps any text PopulateRow has
                // already set.
                if (PRI_oLblDesc.Text.Length == 0)
                {
                    PRI_oLblDesc.Text = PRI_oTxtSymbol.Text;
                }

                if (OnUpdateSymbol != null)
                {
                    OnUpdateSymbol();
                }

                SetTextBox();
                // Called last so the label check inside EnableSymbolEntry sees the final label and
                // box text.
                EnableSymbolEntry(false);

            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        #endregion Symbol Entry TextBox Handlers

        #region Functionality Required at Controls entry..
        /// <summary>
        /// To Update the Description of underlying row. avoding the over writing of the same row again and again..as most of the underlying row fields won't change often
        /// </summary>
        /// <param name="sDesc">Description of the Instrument</param>
        internal void UpdateDesc(string sDesc)
        {
            try
            {
                // Description updates before any instrument is loaded, or for a store miss, are
                // ignored.
                if (PRI_sToken == null)
                {
                    return;
                }

                // The cached description skips relabelling when nothing changed.
                if (PRI_sDesc == sDesc)
                {
                    return;
                }

                MarketRecord oMktData;
                if (!AppMain.PUB_oMarketStore.Contains(PRI_sToken, out oMktData))
                {
                    return;
                }

                PRI_sDesc = sDesc;

                // When field 82 is empty, the label is built with EquityOptions.AorB from the
                // description and field 2. Otherwise the description is shown as it is.
                if (oMktData.Get(82).Length == 0)
                {
                    PRI_oLblDesc.Text = EquityOptions.AorB(PRI_sDesc, oMktData.Get(2));
                }
                else
                {
                    PRI_oLblDesc.Text = PRI_sDesc;
                }

            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// To Set the Text Box Field up on scaling name
        /// </summary>
        private void SetTextBox()
        {
            try
            {
                int iWidth;
                using (var oGraph = PRI_oTxtSymbol.CreateGraphics())
                {
                    // The panel is at least 120 pixels wide and grows to fit the measured text.
                    // For example, text measuring 150 is given 150, while 80 is given 120. The
                    // label is aligned to the panel's left edge in both cases.
                    iWidth = (int)oGraph.MeasureString(PRI_oTxtSymbol.Text, PRI_oTxtSymbol.Font).Width;

                    if (iWidth > 120)
                    {
                        PRI_oPnlSymbol.Width = iWidth;
                        PRI_oLblDesc.Left = PRI_oPnlSymbol.Left;
                    }
                    else
                    {
                        PRI_oPnlSymbol.Width = 120;
                        PRI_oLblDesc.Left = PRI_oPnlSymbol.Left;
                    }
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// To Populate the Entire row...
        /// </summary>
        /// <param name="sToken">Token of an inst</param>
        /// <param name="oRow">Row to Populate</param>
        private void PopulateRow(string sToken, CellRow oRow)
        {
            try
            {
                MarketRecord oMktData;
                if (!AppMain.PUB_oMarketStore.Contains(sToken, out oMktData))
                {
                    return;
                }

                PRI_sDesc = oMktData.Get(32);

                if (oMktData.Get(82).Length == 0)
                {
                    PRI_oLblDesc.Text = EquityOptions.AorB(PRI_sDesc, oMktData.Get(2));
                }
                else
                {
                    PRI_oLblDesc.Text = PRI_sDesc;
                }                


                // A failed parse leaves 0, and 0 is then replaced by 1, so the value is never
                // zero.
                double.TryParse(oMktData.Get(52), out PRI_dF2Q);
                if (PRI_dF2Q == 0)
                {
                    PRI_dF2Q = 1;
                }

                string sNetChg = oMktData.Get(15);
                Color oNetChgColor;
                MarketPrice eChgUpDown;

                // The sign of field 15 picks the colour for all net-change-related columns. Any
                // value not starting with "-", including empty, counts as up.
                if (sNetChg.StartsWith("-"))
                {
                    oNetChgColor = AppMain.PUB_oGlobalOptions.NetChangeNegativeColor;
                    eChgUpDown = MarketPrice.NetChangeDown;
                }
                else
                {
                    oNetChgColor = AppMain.PUB_oGlobalOptions.NetChangePositiveColor;
                    eChgUpDown = MarketPrice.NetChangeUp;
                }

                int iColPosition;
                Cell oCell;

                // Each column's Tag must hold an int field id. A missing or non-int tag throws,
                // and the whole row is left partly filled.
                for (int i = 0; i < PRI_oGdU.Columns.Count; i++)
                {
                    iColPosition = (int)PRI_oGdU.Columns[i].Tag;
                    oCell = oRow.Cells[i];

                    switch (iColPosition)
                    {
                        case 8:
                        case 9:
                        case 14:
                        case 15:
                        case 61:
                            {
                                // The stored colour has had its brightness changed, so it rarely
                                // equals the raw colour. This check therefore sets the colour
                                // again on most passes.
                                if (oCell.ForeColor != oNetChgColor)
                                {
                                    oCell.ForeColor = RGBHSL.SetBrightness(oNetChgColor, PRI_iLightFactor);
                                    oCell.Tag = eChgUpDown;
                                }
                                break;
                            }
                        case 6:
                            {
                                SetCellColor(oMktData.Get(36), oCell, oRow);
                                break;
                            }
                        case 7:
                            {
                                SetCellColor(oMktData.Get(37), oCell, oRow);
                                break;
                            }
                        case 4:
                            {
                                SetCellColor(oMktData.Get(34), oCell, oRow);
                                break;
                            }
                        case 5:
                            {
                                SetCellColor(oMktData.Get(35), oCell, oRow);
                                break;
                            }
                        case 62:
                            {
                                Color oClr = GetMarketModeColor(oMktData.Get(62));

                                if (oCell.ForeColor != oClr)
                                {
                                    oCell.ForeColor = RGBHSL.SetBrightness(oClr, PRI_iLightFactor);
                                }
                                break;
                            }
                        case 10:
                        case 11:
                        case 12:
                        case 13: ///// No need to change it tehy wont.....
                        default:
                            {
                                break;
                            }
                    }
                    string sValue = GetColumnData(sToken, oMktData, iColPosition);

                    // A cell value is written only on change, to avoid needless grid updates.
                    if (sValue != (string)oCell.Value)
                    {
                        oCell.Value = sValue;
                    }
                }

                // Setting the tag again here keeps it in line even when PopulateRow is called
                // before AddToTagList.
                oRow.Tag = sToken;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// To Set the Column Color.
        /// </summary>
        /// <param name="sField">Field Which Contains Sell/Buy Tick which is Essential to Set the Ask/Bid Color</param>
        /// <param name="oCell">Cell To Set Color</param>
        /// <param name="oRow">Row TO Set COolr</param>
        public static void SetCellColor(string sField, Cell oCell, CellRow oRow)
        {
            try
            {
                // "-1" gives the low colour and "1" the high colour. Anything else returns the
                // cell to the row's own colour and marks it Static. The Tag is what the other code
                // reads for the direction.
                if (sField == "-1")
                {
                    Color oClr = AppMain.PUB_oGlobalOptions.LowColor;
                    MarketPrice oMktPtr = MarketPrice.Low;

                    if (oCell.ForeColor != oClr)
                    {
                        oCell.ForeColor = RGBHSL.SetBrightness(oClr, PRI_iLightFactor);
                        oCell.Tag = oMktPtr;
                    }
                }
                else if (sField == "1")
                {
                    Color oClr = AppMain.PUB_oGlobalOptions.HighColor;
                    MarketPrice oMktPtr = MarketPrice.High;

                    if (oCell.ForeColor != oClr)
                    {
                        oCell.ForeColor = RGBHSL.SetBrightness(oClr, PRI_iLightFactor);
                        oCell.Tag = oMktPtr;
                    }
                }
                else
                {
                    if (oCell.ForeColor != oRow.ForeColor)
                    {
                        oCell.ResetForeColor();
                        oCell.Tag = MarketPrice.Static;
                    }
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// To Get Column Data at each field
        /// </summary>
        /// <param name="sToken">Token of an Inst</param>
        /// <param name="oMktData">Market Data to get the value from</param>
        /// <param name="iPosition">Position of the column to be set in.</param>
        /// <returns>Value to set to the cell at specific position</returns>
        private static string GetColumnData(string sToken, MarketRecord oMktData, int iPosition)
        {
            try
            {
                string sField = null;
                string sValue = string.Empty;

                sField = oMktData.Get(iPosition);

                // An empty field gives an empty string, so a cleared value blanks the cell and
                // does not keep the old text.
                if (!MainFrame.IsEmpty(sField))
                {
                    // Price fields go through tick formatting. If formatting throws, the raw field
                    // is shown, so a bad tick setup never blanks a price.
                    if (IsPriceField(iPosition)) /// To Set price related fields..
                    {
                        try
                        {
                            switch (iPosition)
                            {
                                case 77:
                                    {
                                        sValue = CalTick.GetInTickFormatOp(sToken, sField); //// Need total context here ..
                                        break;
                                    }
                                case 6:
                                    {
                                        sValue = CalTick.GetInTickFormat(sToken, true, sField);
                                        break;
                                    }
                                case 15:
                                    {
                                        sValue = CalTick.GetInTickFormatForNetChange(sToken, sField);
                                        break;
                                    }
                                case 50:
                                    {
                                        sValue = CalTick.GetInTickFormat(sToken, sField);
                                        // Field 51 is appended to the formatted value of field 50
                                        // in the same cell.
                                        sValue += oMktData.Get(51);
                                        break;
                                    }
                                    default:
                                    {
                                        sValue = CalTick.GetInTickFormat(sToken, sField);
                                        break;
                                    }
                            }
                        }
                        catch
                        {
                            sValue = sField;
                        }
                    }
                    else if (IsVolumeField(iPosition)) /// To handle volume related fields..
                    {
                        // Volume fields come from the market data store's display formatter, so
                        // their display is set there and not here.
                        sValue = MarketDataStore.GetDisplayVolume(oMktData, sField);
                    }
                    else if (iPosition == 18) /// To handle LTT/LUT..
                    {
                        sValue = AppMain.GetDateTimeFromBOE(sField);
                    }
                    else
                    {
                        sValue = sField;
                    }
                }
                return sValue;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return string.Empty;
            }
        }

        private static bool IsVolumeField(int iPosition)
        {
            try
            {
                switch (iPosition)
                {
                    case 5:
                    case 7:
                    case 9:
                    case 14:
                    case 49:
                    case 86:
                    case 87:
                    case 88:
                        {
                            return true;
                        }
                }
                return false;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return false;
            }
        }

        private static bool IsPriceField(int iPosition)
        {
            try
            {
                switch (iPosition)
                {
                    case 4:
                    case 6:
                    case 8:
                    case 10:
                    case 11:
                    case 12:
                    case 13:
                    case 15:
                    case 50:
                    case 77:
                        {
                            return true;
                        }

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
        /// To Get the Market Mode colour.
        /// </summary>
        /// <param name="sText">Market Mode Text with which the colouring to be applied.</param>
        /// <returns>Colour opject to be applied based on the mode text..</returns>
        private Color GetMarketModeColor(string sText)
        {
            try
            {
                // Matching is case-insensitive. Any state not listed falls to the default dark
                // grey, and so does a null text, through the catch.
                switch (sText.ToUpper())
                {
                    case "SOC": //// State of Change
                    case "PREOPEN": //// Pre-Open
                    case "PRE-OPEN": //// Pre-Open
                    case "TRANSIENT":
                    case "IBO": //// IBO..
                    case "IAO": //// IAO..
                    case "EOC": //// EOC Change..
                    case "PRICE_LMIT_ENABLED": //// Price Limit..
                    case "PRICE_LIMIT_ENABLED": //// Price_limit_enabled..
                    case "PRECLOSE": //// PreClose ..Pre-Close..
                    case "RESTRICTED_OPEN": //// Restricted Open..for SDK..equities..
                    case "QSM_MODE1": //// QSM_Mode1..
                    case "QSM_MODE2": //// QSM_Mode2..
                    case "QSM_MODE3": //// QSM_Mode3..
                    case "NO CANCEL":
                    case "PRICE INDICATION":
                        {
                            return Color.Orange;
                        };
                    case "OPEN":
                    case "NORMAL": //// Normal Market Will Open..Lets
                    case "LATE TRADING": //// Late Trading..
                    case "EARLY TRADING":
                        {
                            return Color.Green;
                        };
                    case "EOD": // End Of Day..
                    case "END OF DAY": // Setting Red to End of day..
                    case "CLOSED":
                    case "SETTLED": //// Red Color Setting to Settled..
                        {
                            return Color.Red;
                        };
                    case "FORBIDDEN":
                    case "INTRRUPTED":
                    case "PRE CROSS":
                    case "CROSS":
                    case "UNDEFINED": //// So No Colour..
                    case "SUSPENDED": //// Means Due to Circuit Breaker or ETC.........
                    case "UNAVAILABLE":
                    case "EXPIT_BLOCK_OPEN": ////for sdk equities..
                    case "EXPIT_EXTENDED_OPEN": ////for sdk equities..
                    case "HALTED":
                    case "EXPIRED":
                    case "UNKNOWN":
                    case "INVALID":
                        {
                            return Color.FromArgb(64, 64, 64);
                        };
                    default:
                        {
                            return Color.FromArgb(64, 64, 64);
                        };
                }
            }
            catch
            {
                return Color.FromArgb(64, 64, 64);
            }
        }

        /// <summary>
        /// To Get The Market Mode Brush..
        /// </summary>
        /// <param name="sText">Market Mode Text with which the coloring to be applied.</param>
        /// <returns>Brush opject to be applied based on the mode text..</returns>
        private Brush GetMarketModeBrush(string sText)
        {
            // This mirrors GetMarketModeColor but also accepts "PRE CLOSE" and "PRE-CLOSE", which
            // it maps to black and not orange. Keep the two lists in step if they are meant to
            // agree.
            try
            {
                switch (sText.ToUpper())
                {
                    case "SOC": //// State of Change
                    case "PREOPEN": //// Pre-Open
                    case "PRE-OPEN": //// Pre-Open
                    case "TRANSIENT":
                    case "IBO": //// IBO..
                    case "IAO": //// IAO..
                    case "EOC": //// EOC Change..
                    case "PRICE_LMIT_ENABLED": //// Price Limit..
                    case "PRICE_LIMIT_ENABLED": //// Price_limit_enabled..
                    case "PRECLOSE": //// PreClose ..Pre-Close..
                    case "RESTRICTED_OPEN": //// Restricted Open..for SDK..equities..
                    case "QSM_MODE1": //// QSM_Mode1..
                    case "QSM_MODE2": //// QSM_Mode2..
                    case "QSM_MODE3": //// QSM_Mode3..
                    case "NO CANCEL":
                    case "PRICE INDICATION":
                        {
                            return Brushes.Orange;
                        };
                    case "OPEN":
                    case "NORMAL": //// Normal Market Will Open..Lets
                    case "LATE TRADING": //// Late Trading..
                    case "EARLY TRADING":
                        {
                            return Brushes.Green;
                        };
                    case "EOD": // End Of Day..
                    case "END OF DAY": // Setting Red to End of day..
                    case "CLOSED":
                    case "SETTLED": //// Red Color Setting to Settled..
                        {
                            return Brushes.Red;
                        };
                    case "FORBIDDEN":
                    case "INTRRUPTED":
                    case "PRE CROSS":
                    case "PRE CLOSE":
                    case "PRE-CLOSE":
                    case "CROSS":
                    case "UNDEFINED": //// So No Colour..
                    case "SUSPENDED": //// Means Due to Circuit Breaker or ETC.........
                    case "UNAVAILABLE":
                    case "EXPIT_BLOCK_OPEN": ////for sdk equities..
                    case "EXPIT_EXTENDED_OPEN": ////for sdk equities..
                    case "HALTED":
                    case "EXPIRED":
                    case "UNKNOWN":
                    case "INVALID":
                        {
                            return Brushes.Black;
                        };
                    default:
                        {
                            return Brushes.Black;
                        };
                }
            }
            catch
            {
                return Brushes.Black;
            }
        }
        #endregion
        #region TopUnderlyingHandler Section

        /// <summary>
        /// To Update the selected row
        /// </summary>
        /// <param name="sToken">Token of instrument</param>
        /// <param name="oMktData">MarketData of the instrument</param>
        /// <param name="oRow">Row to update</param>
        private void UpdateRow(string sToken, MarketRecord oMktData, CellRow oRow)
        {
            try
            {
                // The variable is reused below to hold each cell's formatted value. Only its sign
                // at this point sets the net-change colour.
                string sNetChg = oMktData.Get(15);
                Color oClr;
                MarketPrice eUpDown;
                if (sNetChg.StartsWith("-"))
                {
                    oClr = AppMain.PUB_oGlobalOptions.NetChangeNegativeColor;
                    eUpDown = MarketPrice.NetChangeDown;
                }
                else
                {
                    oClr = AppMain.PUB_oGlobalOptions.NetChangePositiveColor;
                    eUpDown = MarketPrice.NetChangeUp;
                }
                int iPosition;
                Cell oCell;

                for (int i = 0, size = PRI_oGdU.Columns.Count; i < size; i++)
                {
                    iPosition = (int)PRI_oGdU.Columns[i].Tag;

                    if (IsUpdatableField(iPosition))
                    {
                        oCell = oRow.Cells[i];

                        sNetChg = GetColumnData(sToken, oMktData, iPosition);

                        switch (iPosition)
                        {
                            case 8:
                            case 9:
                            case 14:
                            case 15:
                            case 61:
                                {
                                    if (oCell.ForeColor != oClr)
                                    {
                                        oCell.ForeColor = RGBHSL.SetBrightness(oClr, PRI_iLightFactor); ;
                                        oCell.Tag = eUpDown;
                                    }
                                    break;
                                };
                            case 6:
                                {
                                    SetCellColor(oMktData.Get(36), oCell, oRow);
                                    break;
                                };
                            case 7:
                                {
                                    SetCellColor(oMktData.Get(37), oCell, oRow);
                                    break;
                                };
                            case 4:
                                {
                                    SetCellColor(oMktData.Get(34), oCell, oRow);
                                    break;
                                };
                            case 5:
                                {
                                    SetCellColor(oMktData.Get(35), oCell, oRow);
                                    break;
                                };
                            case 62:
                                {
                                    Color oClr1 = GetMarketModeColor(oMktData.Get(62));

                                    if (oCell.ForeColor != oClr1)
                                    {
                                        oCell.ForeColor = RGBHSL.SetBrightness(oClr1, PRI_iLightFactor);
                                    }
                                    break;
                                };
                            case 10:
                            case 11:
                            case 12:
                            case 13: ///// No need to change it tehy wont.....
                            default:
                                {
                                    break;
                                };
                        }

                        if (sNetChg != (string)oCell.Value)
                        {
                            oCell.Value = sNetChg;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        public static bool IsUpdatableField(int iPosition)
        {
            try
            {
                // Every field counts as updatable, so UpdateRow refreshes every column on each
                // tick.
                return true;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
                return false;
            }
        }

        /// <summary>
        /// To drag the Grid cell...
        /// </summary>
        /// <param name="oSender">The o sender.</param>
        /// <param name="oArgs">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        private void oCell_MouseMove(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                Cell oCell = oSender as Cell;

                if (!MainFrame.IsEmpty(PRI_sToken) && oArgs.Button == MouseButtons.Left)//// To Drag..
                {
                    this.HandleTxtDragMouseMove(new Point(oArgs.X, oArgs.Y));
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        internal Point PRI_oMouseLocation = Point.Empty;

        /// <summary>
        /// To Handler Txt Drag Mouse Move Event., when user moving mouse while staying Mouse up in TextBox..
        /// </summary>
        /// <param name="oPoint">Point Object For Grip</param>
        /// <returns>Returns True if the MouseMove handles the movement internally...else returns False</returns>
        private bool HandleTxtDragMouseMove(Point oPoint)
        {
            try
            {
                // A drag starts only after a left press recorded a point and the mouse then moves
                // more than 3 pixels on either axis. The point is cleared first, so one press
                // gives only one drag.
                if (PRI_oMouseLocation != Point.Empty)
                {
                    if (Math.Abs(this.PRI_oMouseLocation.X - oPoint.X) > 3 || Math.Abs(this.PRI_oMouseLocation.Y - oPoint.Y) > 3)
                    {
                        this.PRI_oMouseLocation = Point.Empty;


                        // The payload carries symbol, exchange, the entry text and the token, plus
                        // the parent window handle as an int, so a drop target can tell where the
                        // drag came from.
                        DragDropData oFormData = new DragDropData(this.PRI_sSymbol, this.PRI_sExchange, this.PRI_sSymbol + AppMain.PUB_oGlobalOptions.SymbolSeparator.ToString() + this.PRI_sExchange, this.PRI_sToken, 0, this.PRI_oParent.Handle.ToInt32());

                        this.PRI_oGdU.DoDragDrop(oFormData, DragDropEffects.Move);

                        return true;
                    }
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
        /// To Handler On Cell Mouse Down Event
        /// </summary>
        /// <param name="oSender">Cell Object</param>
        /// <param name="oArgs">Mouse Event Args..</param>
        private void oCell_MouseDown(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                Cell oCell = (Cell)oSender;
                CellRow oRow = oCell.ParentRow;

                //// Checking Right Click here To Show Context Menu..

                if (oArgs.Button == MouseButtons.Right)
                {
                    this.PRI_oGdU.CurrentCell = oCell;
                    this.PRI_oGdU.CurrentRow = oRow;
                    // Right-click makes the clicked cell current before the menu opens, so menu
                    // commands act on that cell.
                    this.PRI_oMnuGrid.Show(PRI_oGdU, this.PRI_oGdU.PointToClient(Control.MousePosition));
                    return;
                }
                    //// Checking Left Click..for Moving this Form..
                else if (oArgs.Button == MouseButtons.Left && oArgs.Clicks <= 1)
                {
                    // Only a single left click records the drag start. A double-click does not arm
                    // a drag.
                    if (oArgs.Button == MouseButtons.Left && oArgs.Clicks == 1)
                    {
                        PRI_oMouseLocation = new Point(oArgs.X, oArgs.Y);
                    }
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// To Handler On Cell Mouse Up Event..
        /// </summary>
        /// <param name="oSender">The o sender.</param>
        /// <param name="oArgs">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        private void oCell_MouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                this.PRI_oMouseLocation = Point.Empty;
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// To Handle the Cell Drag Over..
        /// </summary>
        /// <param name="oSender">The o sender.</param>
        /// <param name="oArgs">The <see cref="System.Windows.Forms.DragEventArgs"/> instance containing the event data.</param>
        private void oCell_DragOver(object oSender, DragEventArgs oArgs)
        {
            try
            {
                if (!oArgs.Data.GetDataPresent(typeof(DragDropData)))
                {
                    oArgs.Effect = DragDropEffects.None;
                    return;
                }

                DragDropData oData = (DragDropData)oArgs.Data.GetData(typeof(DragDropData));

                // Drops are refused when there is no token or when the token is the "Invalid
                // Symbol.." marker.
                if (oData.Token == null || (string)oData.Token == "Invalid Symbol..")
                {
                    oArgs.Effect = DragDropEffects.None;
                    return;
                }

                oArgs.Effect = DragDropEffects.Move;

            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// To Handle the Cell Drop..
        /// </summary>
        /// <param name="oSender">The o sender.</param>
        /// <param name="oArgs">The <see cref="System.Windows.Forms.DragEventArgs"/> instance containing the event data.</param>
        private void oCell_DragDrop(object oSender, DragEventArgs oArgs)
        {
            try
            {
                if (!oArgs.Data.GetDataPresent(typeof(DragDropData)))
                {
                    oArgs.Effect = DragDropEffects.None;
                    return;
                }

                DragDropData oData = (DragDropData)oArgs.Data.GetData(typeof(DragDropData));

                if (oData.Token == null || (string)oData.Token == "Invalid Symbol..")
                {
                    oArgs.Effect = DragDropEffects.None;
                    return;
                }


                // A drop reuses the typed-entry path, so dropping the already loaded instrument
                // does nothing.
                if (oData.EnteredSym != null)
                {
                    this.ProcessSymbolDotExchange(oData.EnteredSym);
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// To Handle the Cell Paint..
        /// </summary>
        /// <param name="oSender">The o sender.</param>
        /// <param name="oArgs">The <see cref="Xceed.Grid.GridPaintEventArgs"/> instance containing the event data.</param>
        private void oCell_Paint(object oSender, GridPaintEventArgs oArgs)
        {

        }

        /// <summary>
        /// To Handle the Cell Drag Leave..
        /// </summary>
        /// <param name="oSender">The o sender.</param>
        /// <param name="oArgs">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void oCell_DragLeave(object oSender, EventArgs oArgs)
        {

        }

        /// <summary>
        /// To Update the underlyng row.  if update request received for an instrument like FEATHER.. then we should update the token. 
        /// so this method will be subscribed to the repaint event to update the row.
        /// </summary>
        /// <param name="sKey">Key update which requested</param>
        public void UpdateUnderlying(string sKey)
        {
            try
            {
                // This is called for every token update, and only updates for the loaded token go
                // on. When nothing is loaded, a null key still matches and then misses in the
                // store.
                if (sKey != PRI_sToken) //// If update requested for some other token...
                {
                    return;               //// Return..
                }
                if (!PRI_oGdU.IsHandleCreated)
                {
                    return;
                }
                MarketRecord oMktData;
                if (!AppMain.PUB_oMarketStore.Contains(sKey, out oMktData))
                {
                    return;
                }
                this.UpdateRow(PRI_sToken, oMktData, PRI_oRow);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// To Redefine the fields properties of the underlying row.
        /// </summary>
        /// <param name="oRow">Row To Apply Events..</param>
        /// <param name="bIsSaved"></param>
        public void ApplyEvents(Row oRow, bool bIsSaved)
        {
            try
            {
                CellRow oCellRow = oRow as CellRow;
                // The row is display-only: it cannot be selected, and every cell is set read-only
                // below.
                oCellRow.CanBeSelected = false; /// We don't want to select this row.. As it is only meant to display..
                oCellRow.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                oCellRow.BackColor = Color.Transparent;
                oCellRow.ForeColor = Color.White;
                oCellRow.Font = new Font(oCellRow.Font, FontStyle.Bold);

                // Saved layouts keep their stored row height. Only new layouts get the fixed 20.
                if (!bIsSaved)
                {
                    oCellRow.Height = 20;
                }
                if (oCellRow != null)
                {
                    foreach (Cell oCell in oCellRow.Cells)
                    {
                        oCell.ReadOnly = true;
                        oCell.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                        oCell.AllowDrop = true;
                        // Cell handlers are attached each time this runs. Calling it twice on the
                        // same row would fire each handler twice.
                        oCell.MouseMove += new MouseEventHandler(oCell_MouseMove);
                        oCell.MouseDown += new MouseEventHandler(oCell_MouseDown);
                        oCell.MouseUp += new MouseEventHandler(oCell_MouseUp);
                        oCell.DragOver += new DragEventHandler(oCell_DragOver);
                        oCell.DragLeave += new EventHandler(oCell_DragLeave);
                        oCell.DragDrop += new DragEventHandler(oCell_DragDrop);
                        oCell.Paint += new GridPaintEventHandler(oCell_Paint);

                        if (oCell.FieldName == "Market Mode")
                        {
                            oCell.Font = new Font(oCell.Font, FontStyle.Bold);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// To load the underlying row properties.., basically when user opens an res from saved then we need to override fav properties along with the gen properties..
        /// </summary>
        /// <param name="bIsSaved">Flag For Saved Layout</param>
        internal void Load(bool bIsSaved)
        {
            try
            {
                // A new header row is created on every Load, so Load is expected once per grid.
                this.PRI_oRow = new ValueRow();
                this.PRI_oGdU.HeaderRows.Add(PRI_oRow);

                this.ApplyEvents(PRI_oRow, bIsSaved);

                // A saved pair is applied only when both parts exist. It runs through the normal
                // entry path, which subscribes it.
                if (this.PRI_sSvExchange != null && this.PRI_sSvSymbol != null)
                {
                    this.ProcessSymbolDotExchange(PRI_sSvSymbol + AppMain.PUB_oGlobalOptions.SymbolSeparator.ToString() + PRI_sSvExchange);
                }

            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        #endregion

        #region SymbolTextBox Handler Event

        /// <summary>
        /// To handle KeyEvent of the Symbol Entry
        /// </summary>
        /// <param name="oSender">Sender of an Event</param>
        /// <param name="oArgs">Arguments of an Event</param>
        private void TxtSymbolKeyDown(object oSender, KeyEventArgs oArgs)
        {
            try
            {
                // Enter reprocesses only when the text differs from the last processed text held
                // in the tag.
                if (oArgs.KeyCode == Keys.Return && PRI_oTxtSymbol.Tag as string != PRI_oTxtSymbol.Text)
                {
                    this.ProcessToken(PRI_oTxtSymbol.Text);
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// To Handle the Text changed event of the sybmol entry textbox
        /// </summary>
        /// <param name="oSender">Sender of Event</param>
        /// <param name="oArgs">Argument of an Event</param>
        private void TxtSymbolTextChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                int iLen = PRI_oTxtSymbol.Text.Length;
                // Repaints only at lengths 0 and 1, which are the points where the panel's hint
                // has to appear or disappear.
                if (iLen == 0 || iLen == 1)
                {
                    PRI_oTxtSymbol.Invalidate();
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// To handle the vaidation for the symbol entered..
        /// </summary>
        /// <param name="oSender">Sender of an Event</param>
        /// <param name="oArgs">Argument of An Event</param>
        private void TxtValidated(object oSender, EventArgs oArgs)
        {
            try
            {
                // Validation uses the same tag check as Enter, so leaving the box after pressing
                // Enter does not process twice.
                if (PRI_oTxtSymbol.Tag as string != PRI_oTxtSymbol.Text)
                {
                    this.ProcessToken(PRI_oTxtSymbol.Text);
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        #endregion

        #region SymbolEntry Handler Event

        /// <summary>
        /// Show SymbolEntry text box
        /// </summary>
        /// <param name="oSender">The o sender.</param>
        /// <param name="oArgs">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        private void LblDescMouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {                
                // Clicking the label switches between the label and the entry panel.
                this.EnableSymbolEntry(!PRI_oTxtSymbol.Visible);
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// To Handle the Enter Pressed Event of Label.
        /// </summary>
        private void LblDescEnterPressed()
        {
            this.EnableSymbolEntry(true);
        }

        /// <summary>
        /// To Enable Symbol Text box Entry for User to enter the symbol.. when user pressing the enter on label or clicking and hold on label..
        /// </summary>
        /// <param name="bEnable">To Enable or Disable Text box</param>
        private void EnableSymbolEntry(bool bEnable)
        {
            try
            {
                if (!bEnable)
                {
                    // The label cannot replace the entry panel while the label or the box is
                    // empty. This keeps an empty row from hiding the only way to enter a symbol.
                    if (PRI_oLblDesc.Text.Length == 0 || PRI_oTxtSymbol.Text.Length == 0)
                    {
                        if (!PRI_oPnlSymbol.Visible)
                        {
                            PRI_oPnlSymbol.Visible = true;
                        }
                        if (PRI_oLblDesc.Visible)
                        {
                            PRI_oLblDesc.Visible = false;
                        }
                        return;
                    }
                }
                PRI_oPnlSymbol.Visible = bEnable;
                PRI_oLblDesc.Visible = !bEnable;

                // Focus moves to the label when the focused box is hidden, so keystrokes do not go
                // to a control that cannot be seen.
                if (PRI_oTxtSymbol.Focused && !PRI_oPnlSymbol.Visible)
                {
                    PRI_oLblDesc.Focus();
                }

                if (PRI_oPnlSymbol.Visible)
                {
                    PRI_oTxtSymbol.Invalidate();
                }
            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }

        /// <summary>
        /// Process Token on leave Event of Symbol Enter-control
        /// </summary>
        /// <param name="oSender">The o sender.</param>
        /// <param name="oArgs">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void TxtSymLeave(object oSender, EventArgs oArgs)
        {
            try
            {
                // Leaving the box switches back to the label unless the blank-text rule above
                // keeps the panel shown. Processing the entry is left to the Validated handler.
                this.EnableSymbolEntry(false);

            }
            catch (Exception ex)
            {
                AppMain.PUB_oCommonFuns.addToLog(ex);
            }
        }
        #endregion
    }

        #endregion Functions

}
