/*
 * Handles the third-party indicator, subscription, date-conversion, zoom and price-style parts of
 * the TimeBars chart form. An indicator is added in steps: AddTrind opens an IndicatorEntry
 * dialog, IndEntryClosed reads what the user picked, and the wrapper posts Add3rdPartyIndicator2
 * to the UI thread. That method builds chart series, backfills them from PRI_oData and then
 * requests and subscribes the indicator data. Replace3rdPartyIndicator copies an existing
 * indicator's lines to another symbol. The indicator methods share PRI_oIndBySymbol (symbol to
 * Indicator3), PRI_oSymbolByLine (series name to symbol), PRI_oInvLines (inverted series names)
 * and PRI_oChart. Most methods catch every exception and pass it to addToLog instead of
 * rethrowing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AxSTOCKCHARTXLib;
using com.prideren.omne.ose;
using STOCKCHARTXLib;
using Officeer = Microsoft.Office.Interop.Excel;
using System.Diagnostics.Eventing.Reader;


namespace com.welteno.gallero
{
   // main class for handling TimeBar Charts in Bar Interface
   public partial class TimeBars : SavableForm, INotification, ISavable, ICHNotify, RqCb, WatchCb
   {
        #region 3rd Party Indicators

        /// <summary>
        /// Swaps the volume label and its numeric editor. With bShow false it commits the editor
        /// value. An unchanged value stops there. A changed value is stored and the label
        /// refreshed, and if a PRI_sToken is set the bars are resubscribed and reloaded. With bShow
        /// true the editor is shown and given focus.
        /// </summary>
        private void ChangeVolume(Boolean bShow)
        {
            try
            {
                if (!bShow)
                {
                    this.PRI_oLblVolume.Visible = true;
                    this.PRI_oNmVolume.Visible = false;

                    // Leaving the editor without changing the number returns here, so no
                    // resubscription or reload takes place.
                    if (this.PRI_iVolume == (int)this.PRI_oNmVolume.Value)
                    {
                        return;
                    }
                    this.PRI_iVolume = (int)this.PRI_oNmVolume.Value;
                    this.UpdateVolumeLabel();
                    // With a null PRI_sToken only the stored look-back, daily flag and menu text
                    // are updated. No subscription or data request is made.
                    if (this.PRI_sToken == null)
                    {
                        // A custom look-back (PRI_bCustomLB) is kept as it is. Otherwise the
                        // default for the new volume size replaces it.
                        if (!this.PRI_bCustomLB)
                        {
                            this.PRI_iLookBack = this.GetDefaultLookBack(this.PRI_iVolume);
                        }
                        this.Daily = false;
                        this.SetMenuText();
                        return;
                    }
                    // The screen is reset before the new subscription so old bars are not mixed
                    // with bars of the new size.
                    this.ResetScreenOnIntervalChange();
                    this.GetTimeZone();
                    this.SubscribeBars(this.PRI_sSymbol, this.PRI_sExchange, this.PRI_iInterval);
                    // The look-back has to be set before GetNonTimeBars, which receives it as the
                    // number of bars to request.
                    if (!this.PRI_bCustomLB)
                    {
                        this.PRI_iLookBack = this.GetDefaultLookBack(this.PRI_iVolume);
                    }
                    this.Daily = false;
                    this.GetNonTimeBars(this.PRI_sSymbol, this.PRI_sExchange, this.PRI_iLookBack);
                }
                else
                {
                    this.PRI_oNmVolume.Visible = true;
                    this.PRI_oLblVolume.Visible = false;
                    this.PRI_oNmVolume.Select();
                    this.PRI_oNmVolume.Focus();
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Turns the tick count into a price distance: ticks times PRI_mQValue divided by PRI_dF2Q.
        /// The result goes through the tick format and then the API format, and is parsed into
        /// PRI_dRange. Example: 4 ticks, QValue 0.25 and F2Q 1 give "1.00" before formatting. If
        /// PRI_dF2Q is 0, the decimal division throws and the exception is logged, leaving
        /// PRI_dRange unchanged.
        /// </summary>
        private void CalculateRange()
        {
            try
            {
                string szDisplay = CalTick.GetInTickFormat(this.PRI_sToken,
                    ((decimal)this.PRI_iRangeTicks * this.PRI_mQValue / (decimal)this.PRI_dF2Q).ToString());

                // If either formatting step returns an empty string, PRI_dRange keeps its previous
                // value.
                if (!string.IsNullOrEmpty(szDisplay))
                {
                    szDisplay = MainFrame.GetInAPIFormat(this.PRI_sToken, szDisplay);

                    if (!string.IsNullOrEmpty(szDisplay))
                    {
                        this.PRI_dRange = double.Parse(szDisplay);
                    }
                }

            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }

        }

        /// <summary>
        /// Same label/editor swap as the volume control, but nothing is committed here. Showing the
        /// editor also selects and focuses it.
        /// </summary>
        private void ToggleMax(bool bShowMax)
        {
            try
            {
                if (!bShowMax)
                {
                    this.PRI_oLblMax.Visible = true;
                    this.PRI_oNmMax.Visible = false;
                }
                else
                {
                    this.PRI_oNmMax.Visible = true;
                    this.PRI_oLblMax.Visible = false;
                    this.PRI_oNmMax.Select();
                    this.PRI_oNmMax.Focus();
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void ToggleTime(bool bShowTime)
        {
        }

        /// <summary>
        /// Only the source "MRN" with the indicator "TRIND" leads anywhere. Every other pair, and
        /// any call while PRI_sToken is null, does nothing.
        /// </summary>
        private void Add3rdPartyIndicator(string sSource, string sIndicator)
        {
            try
            {
                if (this.PRI_sToken == null)
                {
                    return;
                }

                if (sSource == "MRN" && sIndicator == "TRIND")
                {
                    AddTrind(sSource, sIndicator);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Opens the entry dialog without blocking, centred on the screen and owned by this form.
        /// The user's choices are read only when it closes, in IndEntryClosed.
        /// </summary>
        private void AddTrind(string sSource, string sIndicator)
        {
            try
            {
                IndicatorEntry f = (new IndicatorEntry());
                f.Owner = this;
                f.StartPosition = FormStartPosition.CenterScreen;
                // The handler unhooks itself when it runs, so each dialog fires it once.
                f.FormClosed += this.IndEntryClosed;
                f.Symbol = this.PRI_sSymbol;
                f.Source = sSource;
                f.Indicator = sIndicator;
                f.Show();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// BeginInvoke queues Add3rdPartyIndicator2 on this form's UI thread, so the chart work
        /// runs after the current handler has returned. TrindHandler must keep the same parameter
        /// list as Add3rdPartyIndicator2.
        /// </summary>
        private void Add3rdPartyIndicator2Wrapper(
            string sSymbol,
            string sSource,
            string sIndicator,
            bool bInvertSentt,
            List<IndDataPos> oSelected)
        {
            try
            {
                this.BeginInvoke(new TrindHandler(this.Add3rdPartyIndicator2),
                    sSymbol,
                    sSource,
                    sIndicator,
                    bInvertSentt,
                    oSelected);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Adds one chart series per selected TRIND field for sSymbol. The series name, colour,
        /// weight, type and panel come from the field's text in TRIND_LINES. The method then fills
        /// the new series from every stored record, restores the visible range, recalculates and
        /// redraws. It requests and subscribes the indicator data only the first time.
        /// </summary>
        private void Add3rdPartyIndicator2(
            string sSymbol,
            string sSource,
            string sIndicator,
            bool bInvertSentt,
            List<IndDataPos> oSelected)
        {
            try
            {
                // save firstVisibleRecord, then add the line, then set
                // firstVisibleRecord=saved values
                // this way, the line will still show in the middle of the
                // screen
                string sInvokeBy = string.Empty;
                // Holds the most recent "News Level" series of this call. A later "News Sentiment"
                // series is linked to it through AutoDeleteLine, which only happens when the level
                // comes before the sentiment in oSelected.
                string sAutoDeleteLine = null;
                // Series go into whatever panel this holds. It changes only when a branch below
                // adds a new panel, so later series share the last panel added (panel 0 until
                // then).
                int iChartPanel = 0;
                string sSeriesName = null;
                Indicator3 oInd3 = null;
                bool bFirstChartPanelCreated = false;
                bool bVolatilityCreated = false;

                if (this.PRI_sToken == null)
                {
                    return;
                }

                int iSaveFirstVisibleRecord = this.PRI_oChart.FirstVisibleRecord;
                int iSaveLastVisibleRecord = this.PRI_oChart.LastVisibleRecord;

                // The symbol is trimmed and upper-cased before it becomes a dictionary key and
                // part of series names. For example, " es" turns into the suffix " (ES)".
                sSymbol = sSymbol.Trim().ToUpper();
                sInvokeBy = " (" + sSymbol + ")";

                string szInd;
                if (sSymbol != this.PRI_sSymbol)
                    szInd = sSymbol;
                else
                    szInd = this.PRI_sSymbol;

                // get info about this indicator
                if (!this.PRI_oIndBySymbol.ContainsKey(szInd))
                {
                    oInd3 = new Indicator3();
                    this.PRI_oIndBySymbol.Add(szInd, oInd3);
                }
                else
                {
                    oInd3 = this.PRI_oIndBySymbol[szInd];
                }

                oInd3.Source = sSource;
                oInd3.IndicatorId = sIndicator;

                oInd3.Symbol = szInd;

                // order is important
                List<int> oLinesCreated = new List<int>();
                // Maps a field index to the series names created for it in this call.
                // oLinesCreated keeps the field indices in first-seen order, and both go to
                // AppendIndicatorValues.
                Dictionary<int, List<string>> oNewLinesByField = new Dictionary<int, List<string>>();

                for (int i = 0; i < oSelected.Count; ++i)
                {
                    // Each IndDataPos, cast to int, is an index into TRIND_LINES. The text found
                    // there decides every styling branch below.
                    int iLineNo = (int)oSelected[i];

                    string szType = TRIND_LINES[iLineNo];

                    sSeriesName = null;

                    SeriesType oType = SeriesType.SERIES_LINE;
                    Color oColor = Color.Gold;
                    int iWeight = 1;

                    string sNameOut;

                    // With inversion on, sentiment fields get ", Inv" in the requested name, e.g.
                    // "News Sentiment, Inv (ES)". The final name returned by GetNextSeriesName is
                    // recorded in PRI_oInvLines, which is used only for its keys.
                    if (bInvertSentt && szType.EndsWith("Sentiment"))
                    {
                        sSeriesName = GetNextSeriesName(szType + ", Inv" + sInvokeBy, out sNameOut);

                        this.PRI_oInvLines[sSeriesName] = null;
                    }

                    if (sSeriesName == null)
                        sSeriesName = GetNextSeriesName(szType + sInvokeBy, out sNameOut);

                    List<string> oLines;

                    // A field index seen for the first time is appended to oLinesCreated. Repeats
                    // add only another series name under the same key.
                    if (!oNewLinesByField.ContainsKey(iLineNo))
                    {
                        oLines = new List<string>();
                        oNewLinesByField[iLineNo] = oLines;

                        oLinesCreated.Add(iLineNo);
                    }
                    else
                    {
                        oLines = oNewLinesByField[iLineNo];
                    }

                    oLines.Add(sSeriesName);

                    // The branches are tested in this order and only the first match applies. The
                    // prefix and suffix tests work on the TRIND_LINES text, not on the generated
                    // series name.
                    if (szType.StartsWith("News Sentiment"))
                    {
                        // put in chartpanel displaying news level
                        oColor = Color.Lime;
                        iWeight = 2;
                        // A sentiment series is linked to its level series only if a News Level
                        // was already handled earlier in this loop.
                        if (sAutoDeleteLine != null)
                        {
                            oInd3.AutoDeleteLine[sSeriesName] = sAutoDeleteLine;
                        }
                    }
                    else if (szType.StartsWith("News Level"))
                    {
                        // A News Level opens a new panel and becomes the auto-delete partner for
                        // any sentiment series that follow it.
                        sAutoDeleteLine = sSeriesName;
                        oColor = Color.FromArgb(255, 0, 64, 0);
                        iWeight = 1;
                        iChartPanel = this.PRI_oChart.AddChartPanel();
                    }
                    else if (szType.EndsWith("Volatility"))
                    {
                        oColor = Color.Yellow;
                        iWeight = 3;
                        oType = SeriesType.SERIES_OHLC_BARS; // 503 

                        // Volatility is drawn as OHLC bars in a new panel. The flag lets a later
                        // volume series share that panel instead of opening its own.
                        iChartPanel = this.PRI_oChart.AddChartPanel();
                        bVolatilityCreated = true;
                    }
                    else if (szType.EndsWith(C_VOLUME))
                    {
                        oColor = Color.Red;
                        iWeight = 3;

                        // A volume field gets its own panel only when no Volatility panel was
                        // created earlier in this call.
                        if (!bVolatilityCreated)
                            iChartPanel = this.PRI_oChart.AddChartPanel();
                    }
                    else
                    {
                        // The first field matching none of the named types opens one panel, and
                        // every later such field in this call shares it.
                        if (!bFirstChartPanelCreated)
                        {
                            iChartPanel = this.PRI_oChart.AddChartPanel();
                            bFirstChartPanelCreated = true;
                        }
                    }

                    this.PRI_oSymbolByLine[sSeriesName] = szInd;

                    oInd3.Add(szType, sSeriesName);

                    // The series must exist before colour and weight are set, because those
                    // setters look it up by name.
                    this.PRI_oChart.AddSeries(sSeriesName, oType, iChartPanel);
                    this.PRI_oChart.set_SeriesColor(sSeriesName, ColorTranslator.ToOle(oColor));
                    this.PRI_oChart.set_SeriesWeight(sSeriesName, iWeight);

                    // PRI_bSet25pcForSentiment works once: the first News Level panel is placed
                    // from 50% to 75% of the chart height (e.g. height 800 gives 400 to 600). The
                    // flag is then cleared so later panels keep the chart's default layout.
                    if (szType.StartsWith("News Level") && this.PRI_bSet25pcForSentiment)
                    {
                        this.PRI_bSet25pcForSentiment = false;
                        this.PRI_oChart.set_PanelY1(iChartPanel, (int)(this.PRI_oChart.Height * .5));
                        this.PRI_oChart.set_PanelY2(iChartPanel, (int)(this.PRI_oChart.Height * .75));
                    }

                    // Sentiment lines are brought to the top of the z-order, above the other
                    // objects in their panel.
                    if (szType.StartsWith("News Sentiment"))
                    {
                        this.PRI_oChart.set_ObjectZOrder(sSeriesName, ObjectType.OBJECT_SERIES_LINE,
                            ZOrder.ZORDER_TOP);
                    }
                }

                // Backfills the new series from every record already in PRI_oData, using the field
                // order in oLinesCreated.
                for (int i = 0; i < this.PRI_oData.Count; ++i)
                {
                    AppendIndicatorValues(oInd3, this.PRI_oData[i], oLinesCreated, oNewLinesByField);
                }

                this.PRI_oChart.FirstVisibleRecord = iSaveFirstVisibleRecord;
                this.PRI_oChart.LastVisibleRecord = iSaveLastVisibleRecord;

                RecalculateSeries();

                this.doUpdateChart(true);

                ClearInfoText();

                // IsAdded stops repeat requests when more lines are added to an indicator already
                // fetched. It becomes true only inside GetIndicatorAndSubscribe after the source
                // passes validation, so an unvalidated source is tried again on the next call.
                if (!oInd3.IsAdded)
                {
                    GetIndicatorAndSubscribe(oInd3);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Moves the lines of the indicator stored under sOldSymbol to sSymbol. For each
        /// TRIND_LINES field the old indicator has, a new series named for the new symbol is
        /// created with the old series' type, panel, colour and weight, and the old series is
        /// removed. Nothing happens when sOldSymbol has no entry.
        /// </summary>
        public void Replace3rdPartyIndicator(string sSymbol, string sOldSymbol, bool bForceChange = false)
        {
            try
            {
                string sInvokeBy = string.Empty;

                if (this.PRI_sToken == null)
                {
                    return;
                }

                int iSaveFirstVisibleRecord = this.PRI_oChart.FirstVisibleRecord;
                int iSaveLastVisibleRecord = this.PRI_oChart.LastVisibleRecord;

                sSymbol = sSymbol.Trim().ToUpper();
                sInvokeBy = " (" + sSymbol + ")";

                string szInd;
                if (sSymbol != this.PRI_sSymbol)
                    szInd = sSymbol;
                else
                    szInd = this.PRI_sSymbol;

                // sOldSymbol is used exactly as passed, not trimmed or upper-cased, so it must
                // match the stored key as is.
                if (this.PRI_oIndBySymbol.ContainsKey(sOldSymbol))
                {
                    Indicator3 oInd3old = this.PRI_oIndBySymbol[sOldSymbol];

                    Indicator3 oInd3;
                    // get info about this indicator
                    if (!this.PRI_oIndBySymbol.ContainsKey(szInd))
                    {
                        // A newly created Indicator3 is not put in PRI_oIndBySymbol until it has
                        // at least one line.
                        oInd3 = new Indicator3();
                    }
                    else
                    {
                        oInd3 = this.PRI_oIndBySymbol[szInd];
                    }

                    oInd3.Source = oInd3old.Source;
                    oInd3.IndicatorId = oInd3old.IndicatorId;
                    oInd3.Symbol = szInd;

                    // order is important
                    List<int> oLinesCreated = new List<int>();
                    Dictionary<int, List<string>> oNewLinesByField = new Dictionary<int, List<string>>();

                    // Walks every TRIND_LINES index in order, so oLinesCreated ends up in
                    // TRIND_LINES order rather than the order of the old series.
                    for (int i = 0; i < TRIND_LINES.Length; ++i)
                    {
                        int iField = i;

                        string szType = TRIND_LINES[iField];

                        // Without bForceChange, a field the target indicator already has lines for
                        // is left untouched, and its old series stays on the chart.
                        if (!bForceChange && oInd3.PRI_oLinesByField.ContainsKey(szType)
                            && oInd3.PRI_oLinesByField[szType].Count > 0)
                            continue;

                        if (!oInd3old.PRI_oLinesByField.ContainsKey(szType))
                            continue;

                        List<string> oOldLines = oInd3old.PRI_oLinesByField[szType];

                        if (oOldLines.Count == 0)
                            continue;

                        // Only the first old series of each field is copied. For example, if the
                        // old indicator had two lines of one type, only the first is carried over.
                        string szOldSeriesName = oOldLines[0];

                        string sSeriesName = null;

                        string sNameOut;

                        // An old series listed in PRI_oInvLines keeps its inversion: the new name
                        // gets ", Inv" and is added to PRI_oInvLines too.
                        if (this.PRI_oInvLines.ContainsKey(szOldSeriesName))
                        {
                            sSeriesName = GetNextSeriesName(szType + ", Inv" + sInvokeBy, out sNameOut);
                            this.PRI_oInvLines[sSeriesName] = null;
                        }

                        if (sSeriesName == null)
                            sSeriesName = GetNextSeriesName(szType + sInvokeBy, out sNameOut);

                        List<string> oLines;

                        if (!oNewLinesByField.ContainsKey(iField))
                        {
                            oLines = new List<string>();
                            oNewLinesByField[iField] = oLines;

                            oLinesCreated.Add(iField);
                        }
                        else
                        {
                            oLines = oNewLinesByField[iField];
                        }

                        oLines.Add(sSeriesName);

                        this.PRI_oSymbolByLine[sSeriesName] = szInd;

                        // Type and panel are read from the old series before it is removed further
                        // down.
                        this.PRI_oChart.AddSeries(sSeriesName,
                            this.PRI_oChart.get_SeriesType(szOldSeriesName),
                            this.PRI_oChart.GetPanelBySeriesName(szOldSeriesName));

                        this.PRI_oChart.set_SeriesColor(sSeriesName,
                            this.PRI_oChart.get_SeriesColor(szOldSeriesName));

                        this.PRI_oChart.set_SeriesWeight(sSeriesName,
                            this.PRI_oChart.get_SeriesWeight(szOldSeriesName));

                        oInd3.Add(szType, sSeriesName);

                        // szOld keeps the old series name because szOldSeriesName is reused for
                        // the auto-delete partner below.
                        string szOld = szOldSeriesName;

                        // When the old series has an AutoDeleteLine partner, that partner is also
                        // copied, filed under field index 1 of TRIND_LINES. Its properties are
                        // taken from the partner series.
                        if (oInd3old.AutoDeleteLine.ContainsKey(szOldSeriesName))
                        {
                            iField = 1;

                            szType = TRIND_LINES[iField];
                            szOldSeriesName = oInd3old.AutoDeleteLine[szOldSeriesName];
                            sSeriesName = GetNextSeriesName(szType + sInvokeBy, out sNameOut);

                            if (!oNewLinesByField.ContainsKey(iField))
                            {
                                oLines = new List<string>();
                                oNewLinesByField[iField] = oLines;

                                oLinesCreated.Add(iField);
                            }
                            else
                            {
                                oLines = oNewLinesByField[iField];
                            }

                            oLines.Add(sSeriesName);

                            this.PRI_oChart.AddSeries(sSeriesName,
                                this.PRI_oChart.get_SeriesType(szOldSeriesName),
                                this.PRI_oChart.GetPanelBySeriesName(szOldSeriesName));

                            this.PRI_oChart.set_SeriesColor(sSeriesName,
                                this.PRI_oChart.get_SeriesColor(szOldSeriesName));

                            this.PRI_oChart.set_SeriesWeight(sSeriesName,
                                this.PRI_oChart.get_SeriesWeight(szOldSeriesName));

                            this.PRI_oSymbolByLine[sSeriesName] = szInd;

                            oInd3.Add(szType, sSeriesName);
                        }

                        // The old series is removed only after all its properties have been
                        // copied.
                        this.PRI_oChart.RemoveSeries(szOld);
                    }

                    if (oInd3.HasLines())
                    {
                        this.PRI_oIndBySymbol[szInd] = oInd3;
                    }

                    // As in the add path, the new series are filled from every stored record
                    // before the view is restored.
                    for (int i = 0; i < this.PRI_oData.Count; ++i)
                    {
                        AppendIndicatorValues(oInd3, this.PRI_oData[i], oLinesCreated, oNewLinesByField);
                    }

                    this.PRI_oChart.FirstVisibleRecord = iSaveFirstVisibleRecord;
                    this.PRI_oChart.LastVisibleRecord = iSaveLastVisibleRecord;

                    RecalculateSeries();

                    this.doUpdateChart(true);

                    ClearInfoText();

                    if (!oInd3.IsAdded)
                    {
                        GetIndicatorAndSubscribe(oInd3);
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Requests the indicator's history with the form's interval and look-back, then opens a
        /// live subscription whose watch goes into oInd.IndWatches. A source that fails validation
        /// returns before anything is changed.
        /// </summary>
        private void GetIndicatorAndSubscribe(Indicator3 oInd)
        {
            try
            {
                if (!SourceHandler.IsValidated(oInd.Source))
                {
                    return;
                }

                // IsAdded is set before the requests, so it stays true even if one of them throws
                // and the exception is logged.
                oInd.IsAdded = true;

                GetIndicator(
                    oInd.Symbol,
                    oInd.Source,
                    oInd.IndicatorId,
                    this.PRI_iInterval,
                    this.PRI_iLookBack);

                SubTimeBarsSource(
                    oInd.Symbol,
                    oInd.Source,
                    oInd.IndicatorId,
                    this.PRI_iInterval,
                    oInd.IndWatches);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Reads the dialog's symbol, source, indicator, selected fields and inversion choice. A
        /// null symbol or an empty selection ends here without changing the chart. Otherwise an
        /// info message is shown and the add is queued through the wrapper.
        /// </summary>
        private void IndEntryClosed(object oSender, FormClosedEventArgs oArgs)
        {
            try
            {
                // If the sender is not an IndicatorEntry, f is null and the next line throws. That
                // exception is caught and logged.
                IndicatorEntry f = oSender as IndicatorEntry;
                f.FormClosed -= this.IndEntryClosed;

                string sSymbol = f.Symbol;
                string sSource = f.Source;
                string sIndicator = f.Indicator;

                if (sSymbol == null)
                {
                    return;
                }

                bool bInvertSentt = false;

                List<IndDataPos> oSelected = f.GetSelected();

                bInvertSentt = f.InvertSentiment;

                if (oSelected.Count == 0)
                {
                    return;
                }
                this.InfoText = "Adding indicator...";
                this.DoNotResetInfo = true;
                // DoEvents handles pending window messages so the info text can be drawn before
                // the queued chart work starts.
                Application.DoEvents();
                Add3rdPartyIndicator2Wrapper(sSymbol, sSource, sIndicator, bInvertSentt, oSelected);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Opens a live indicator subscription keyed by symbol, source and indicator. It is skipped
        /// for a stale window or a custom look-back. The watch is kept only when SubscribeToInd
        /// returns 1.
        /// </summary>
        private void SubTimeBarsSource(
            string sSymbol,
            string sSource,
            string sIndicator,
            int iInterval,
            List<WatchInfo> oWatches)
        {
            try
            {
                iInterval = 1;

                WatchInfo oWatch;
                if (!PRI_bStaleWindow
                    && !this.PRI_bCustomLB
                    && AppMain.PUB_oOmneConn.SubscribeToInd(new[] { 10100, 10999, 57703 },
                        new[] { sSymbol, sSource, sIndicator },
                        this.PRI_oIndWatcher, null, out oWatch) == 1)
                {
                    oWatches.Add(oWatch);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        #endregion

        #region Subscribe

        /// <summary>
        /// For time bars, opens two history subscriptions whose bar-size values depend on the mode.
        /// Daily gives "daily" and "60". Second mode gives the interval and "1", so 5 gives "5".
        /// Otherwise the interval is multiplied by 60 with "60", so 5 gives "300". Tick, volume and
        /// range charts go to SubscribeNonTimeBars, and any other chart type subscribes nothing.
        /// </summary>
        private void SubscribeBars2(string sSymbol, string sExchange, int iInterval)
        {
            try
            {
                switch (this.PRI_oChartType)
                {
                    case ChartType.TimeBar:
                        WatchInfo oWatch;

                        string szHBC, szIncr;

                        if (this.PRI_bDaily)
                        {
                            szHBC = "daily";
                            szIncr = "60";
                        }
                        else if (this.PRI_bSecond)
                        {
                            szHBC = iInterval.ToString();
                            szIncr = "1";
                        }
                        else
                        {
                            szHBC = (iInterval * 60).ToString();
                            szIncr = "60";
                        }

                        // Each watch is kept in PRI_oWatchesHis only when SubscribeToHis returns
                        // 1.
                        if (AppMain.PUB_oOmneConn.SubscribeToHis(
                            new[] { 10100, 10101, 19112, 19100 },
                            new[] { sSymbol, sExchange, szHBC, null },
                            this.PRI_oHisWatcher, null, out oWatch) == 1)
                        {
                            this.PRI_oWatchesHis.Add(oWatch);
                        }

                        if (AppMain.PUB_oOmneConn.SubscribeToHis(
                            new[] { 19112, 19100, 19111 },
                            new[] { szIncr, null, null },
                            this.PRI_oHisWatcher, null, out oWatch) == 1)
                        {
                            this.PRI_oWatchesHis.Add(oWatch);
                        }

                        break;

                    case ChartType.TickBar:
                    case ChartType.VolumeBar:
                    case ChartType.RangeBar:

                        SubscribeNonTimeBars(sSymbol, sExchange);

                        break;
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Fills the shared BarType object for the current chart type and returns it. Range bars
        /// carry PRI_dRange (set by CalculateRange) with the tick count as base. Tick and volume
        /// bars carry their count in both fields. Time bars, other types and any exception return
        /// null.
        /// </summary>
        private BarType GetSelectedBarType()
        {
            try
            {
                switch (this.PRI_oChartType)
                {
                    case ChartType.RangeBar:
                        {
                            PRI_oRangeBar.oValue = PRI_dRange;
                            PRI_oRangeBar.iBase = PRI_iRangeTicks;
                            return PRI_oRangeBar;
                        }
                    case ChartType.TickBar:
                        {
                            // A one-tick chart uses the single-tick request names. Any other tick
                            // count uses the tick-bar names.
                            if (PRI_iTicks == 1)
                            {
                                PRI_oTickBar.sR_Custom_Get = GET_SINGLE_TICKS;
                                PRI_oTickBar.sR_Get = GET_SINGLE_TICKS;
                            }
                            else
                            {
                                PRI_oTickBar.sR_Custom_Get = GET_CTICK_BARS;
                                PRI_oTickBar.sR_Get = GET_TICK_BARS;
                            }
                            PRI_oTickBar.oValue = PRI_iTicks;
                            PRI_oTickBar.iBase = PRI_iTicks;
                            return PRI_oTickBar;
                        }
                    case ChartType.VolumeBar:
                        {
                            PRI_oVolumeBar.oValue = PRI_iVolume;
                            PRI_oVolumeBar.iBase = PRI_iVolume;
                            return PRI_oVolumeBar;
                        }
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Subscribes history for tick, volume or range bars. The bar object's iMnm is the tag that
        /// carries the bar size. With PRI_bFilterTime set, two more tags carry PRI_iSecondsFrom and
        /// PRI_iSecondsTo after GetSSMInGMT. A null bar type subscribes nothing.
        /// </summary>
        private void SubscribeNonTimeBars(string sSymbol, string sExchange)
        {
            try
            {
                WatchInfo oWatch;

                BarType oCurrBarType = GetSelectedBarType();
                if (oCurrBarType == null)
                {
                    return;
                }
                if (!this.PRI_bFilterTime)
                {
                    if (AppMain.PUB_oOmneConn.SubscribeToHis(
                        new[] { 10100, 10101, oCurrBarType.iMnm, 19202 },
                        new[] { sSymbol,
                            sExchange,
                            oCurrBarType.oValue.ToString(),
                            null},
                        this.PRI_oHisWatcher, null, out oWatch) == 1)
                    {
                        this.PRI_oWatchesHis.Add(oWatch);
                    }
                }
                else
                {
                    if (AppMain.PUB_oOmneConn.SubscribeToHis(
                       new[] { 10100, 10101, oCurrBarType.iMnm, 19209, 19210, 19202 },
                       new[] { sSymbol,
                            sExchange,
                            oCurrBarType.oValue.ToString(),
                            // convert to GMT
                            GetSSMInGMT(PRI_iSecondsFrom).ToString(),
                            GetSSMInGMT(PRI_iSecondsTo).ToString(),
                            null },
                       this.PRI_oHisWatcher, null, out oWatch) == 1)
                    {
                        this.PRI_oWatchesHis.Add(oWatch);
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Sets the display formats, updates the usage count and registers for polling when needed.
        /// After that come the entitlement check, bar history and six broadcast-update
        /// subscriptions for the symbol and exchange. Each watch goes into PRI_oWatches only when
        /// the call returns 1.
        /// </summary>
        private void SubscribeBars(string sSymbol, string sExchange, int iInterval)
        {
            try
            {
                if (this.PRI_oChartType == ChartType.TimeBar)
                {
                    // "hh" and "tt" give 12-hour time with AM/PM. Minute time bars drop seconds,
                    // while second bars and every non-time chart keep them, e.g. 14:05:09 shows as
                    // "02:05:09PM".
                    if (!this.PRI_bSecond)
                    {
                        PRI_sTimeFormat = "hh:mmtt";
                        PRI_sDateFormat = "ddd dd MMM yyyy hh:mmtt";
                    }
                    else
                    {
                        PRI_sTimeFormat = "hh:mm:sstt";
                        PRI_sDateFormat = "ddd dd MMM yyyy hh:mm:sstt";
                    }
                }
                else
                {
                    PRI_sTimeFormat = "hh:mm:sstt";
                    PRI_sDateFormat = "ddd dd MMM yyyy hh:mm:sstt";
                }

                // The usage count and the polling registration happen before the entitlement
                // check, so they also take place for an exchange that then fails it.
                ChangeUSubCount(sSymbol, sExchange, WatchNature.Subscribe);

                if (IsPolled())
                {
                    AppMain.PUB_oOmneConn.AddToCHNotify(this);
                    this.PRI_bTiedToTimer = true;
                }

                if (!EntitlementInfo.ValidateExchange(sExchange))
                {
                    return;
                }

                // Bar history is skipped for a stale window or a custom look-back. The broadcast
                // subscriptions below are still opened.
                if (!this.PRI_bStaleWindow && !this.PRI_bCustomLB)
                {
                    SubscribeBars2(sSymbol, sExchange, iInterval);
                }

                WatchInfo oWatch;

                int[] oTags = new[] { 10100, 10101 };
                string[] oValues = new[] { sSymbol, sExchange };

                // Only this first subscription passes an image request and the value 6. The other
                // five pass the symbol, the exchange and one extra tag with a null value.
                if (AppMain.PUB_oOmneConn.SubscribeToBrdU(
                         oTags, oValues, 6,
                         this.PRI_oWatcher, ClientRequests.CLNT_IMAGE_RQ, null, out oWatch) == 1)
                    this.PRI_oWatches.Add(oWatch);

                if (AppMain.PUB_oOmneConn.SubscribeToBrdU(
                        new[] { 10100, 10101, WM_SETREDRAW },
                        new[] { sSymbol, sExchange, null },
                        this.PRI_oWatcher, null, out oWatch) == 1)
                    this.PRI_oWatches.Add(oWatch);

                if (AppMain.PUB_oOmneConn.SubscribeToBrdU(
                        new[] { 10100, 10101, 25 },
                        new[] { sSymbol, sExchange, null },
                        this.PRI_oWatcher, null, out oWatch) == 1)
                    this.PRI_oWatches.Add(oWatch);

                if (AppMain.PUB_oOmneConn.SubscribeToBrdU(
                        new[] { 10100, 10101, 22 },
                        new[] { sSymbol, sExchange, null },
                        this.PRI_oWatcher, null, out oWatch) == 1)
                    this.PRI_oWatches.Add(oWatch);

                if (AppMain.PUB_oOmneConn.SubscribeToBrdU(
                        new[] { 10100, 10101, 32 },
                        new[] { sSymbol, sExchange, null },
                        this.PRI_oWatcher, null, out oWatch) == 1)
                    this.PRI_oWatches.Add(oWatch);

                if (AppMain.PUB_oOmneConn.SubscribeToBrdU(
                         new[] { 10100, 10101, 54826 },
                         new[] { sSymbol, sExchange, null },
                         this.PRI_oWatcher, null, out oWatch) == 1)
                    this.PRI_oWatches.Add(oWatch);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        #endregion

        #region Calculation
        /// <summary>
        /// Parses a date string and returns the chart's Julian value for it, keeping only year to
        /// second, so milliseconds are lost.
        /// </summary>
        public Double GetJDate(string szDate)
        {
            int hour = 0;
            int min = 0;
            int sec = 0;

            DateTime otime;
            try
            {
                otime = DateTime.Parse(szDate);
            }
            catch
            {
                return -1;
            }

            hour = otime.Hour;
            min = otime.Minute;
            sec = otime.Second;

            // Midnight stays as hour 0, so a parsed "00:xx" time is sent to the chart as
            // 00:xx of the same day. Dates that fail to parse return -1 instead of throwing.
            if (hour == 0)
            {
                hour = 0;
            }


            // The chart's result is turned into a string and parsed back into a double before it
            // is returned.
            szDate = this.PRI_oChart.ToJulianDate(otime.Year, otime.Month, otime.Day, hour, min, sec).ToString();

            return Double.Parse(szDate);

        }

        /// <summary>
        /// ToOADate counts days from 1899-12-30 00:00, and adding about 2415018.5 moves that to the
        /// Julian day scale. Example: 2000-01-01 12:00:00 has OADate 36526.5, which gives 2451545.0
        /// plus the small constant fraction. Invalid components make the DateTime constructor
        /// throw, and nothing here catches it.
        /// </summary>
        public static double ToJulianDate(int iYear, int iMonth, int iDay, int iHour, int iMinute, int iSecond)
        {
            DateTime zTime = new DateTime(iYear, iMonth, iDay, iHour, iMinute, iSecond);

            return zTime.ToOADate() + 2415018.5000000056;
        }

        /// <summary>
        /// Same conversion with dAdd days added at the end, e.g. dAdd 0.5 moves the result by
        /// twelve hours.
        /// </summary>
        public static double ToJulianDate(int iYear, int iMonth, int iDay, int iHour, int iMinute, int iSecond, double dAdd)
        {
            DateTime zTime = new DateTime(iYear, iMonth, iDay, iHour, iMinute, iSecond);

            return zTime.ToOADate() + 2415018.5000000056 + dAdd;
        }

        /// <summary>
        /// Rebuilds the date from its parts so milliseconds are dropped: 12:00:00.750 converts
        /// exactly like 12:00:00.
        /// </summary>
        public static double ToJulianDate(DateTime oDt)
        {
            DateTime zTime = new DateTime(oDt.Year, oDt.Month, oDt.Day, oDt.Hour, oDt.Minute, oDt.Second);

            return zTime.ToOADate() + 2415018.5000000056;
        }

        #endregion

        #region Events

        /// <summary>
        /// Called by the chart for each indicator it lists. It records the indicator's id under its
        /// name, and a repeated name replaces the earlier entry.
        /// </summary>
        private void Ch_EnumIndicator(object oSender, _DStockChartXEvents_EnumIndicatorEvent oArgs)
        {
            try
            {
                this.PRI_oIndicators[oArgs.indicatorName] = new IndProp(oArgs.indicatorID);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Records each price style id the chart lists under its name, so a repeated name keeps the
        /// last id.
        /// </summary>
        private void Ch_EnumPriceStyle(object oSender, _DStockChartXEvents_EnumPriceStyleEvent oArgs)
        {
            try
            {
                this.PRI_oStyles[oArgs.priceStyleName] = oArgs.priceStyleID;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Resets the chart zoom and clears the max checkbox so the checkbox agrees with the
        /// unzoomed view.
        /// </summary>
        private void MnuUnZoomClick(object sender, EventArgs e)
        {
            try
            {
                this.PRI_oChart.ResetZoom();

                PRI_oChkMax.Checked = false;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void MnuZoomClick(object sender, EventArgs e)
        {
            try
            {
                this.PRI_oChart.ZoomUserDefined();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion


        #region View Menu
        /// <summary>
        /// Checks the price-style item whose Tag equals iStyle and unchecks every other tagged
        /// item. Entries that are not ToolStripMenuItem, or that have no Tag, are skipped.
        /// </summary>
        private void CheckStyleMenu(int iStyle)
        {
            try
            {
                for (int i = 0; i < this.PRI_oMnuPriceStyle.DropDownItems.Count; ++i)
                {
                    ToolStripMenuItem oItem = this.PRI_oMnuPriceStyle.DropDownItems[i] as ToolStripMenuItem;
                    if (oItem != null
                        && oItem.Tag != null)
                    {
                        if ((int)oItem.Tag == iStyle)
                        {
                            oItem.Checked = true;
                        }
                        else
                        {
                            oItem.Checked = false;
                        }
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Sets the price-style menu text. For PSTY_PRICE it depends on the CLOSE series type: 501
        /// picks the candlesticks item and anything else the bars item. Otherwise the first item
        /// whose Tag matches oStyle is used, and no match leaves the text as it was.
        /// </summary>
        private void SetStyleMenuText(PriceStyle oStyle)
        {
            try
            {
                if (oStyle == PriceStyle.PSTY_PRICE)
                {
                    switch ((int)this.PRI_oChart.get_SeriesType(CLOSE))
                    {
                        case 501:
                            this.AssignText(this.PRI_oMnuPriceStyle, this.PRI_oMnuCandlesticks);
                            break;
                        default:
                            this.AssignText(this.PRI_oMnuPriceStyle, this.PRI_oMnuBars);
                            break;
                    }
                    return;
                }

                for (int i = 0; i < this.PRI_oMnuPriceStyle.DropDownItems.Count; ++i)
                {
                    ToolStripMenuItem oItem = this.PRI_oMnuPriceStyle.DropDownItems[i] as ToolStripMenuItem;
                    if (oItem != null
                        && oItem.Tag != null
                        && (PriceStyle)oItem.Tag == oStyle)
                    {
                        this.AssignText(this.PRI_oMnuPriceStyle, oItem);
                        return;
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Same checking rule as the int overload, except for PSTY_PRICE. There every tagged item
        /// is cleared first, then candlesticks or bars is checked according to the CLOSE series
        /// type, using the same 501 test as SetStyleMenuText.
        /// </summary>
        private void CheckStyleMenu(PriceStyle oStyle)
        {
            try
            {
                ToolStripMenuItem oItem;
                if (oStyle == PriceStyle.PSTY_PRICE)
                {
                    for (int i = 0; i < this.PRI_oMnuPriceStyle.DropDownItems.Count; ++i)
                    {
                        oItem = this.PRI_oMnuPriceStyle.DropDownItems[i] as ToolStripMenuItem;
                        if (oItem != null
                            && oItem.Tag != null)
                        {
                            oItem.Checked = false;
                        }
                    }

                    switch ((int)this.PRI_oChart.get_SeriesType(CLOSE))
                    {
                        case 501:
                            this.PRI_oMnuCandlesticks.Checked = true;
                            break;
                        default:
                            this.PRI_oMnuBars.Checked = true;
                            break;
                    }

                    return;
                }

                for (int i = 0; i < this.PRI_oMnuPriceStyle.DropDownItems.Count; ++i)
                {
                    oItem = this.PRI_oMnuPriceStyle.DropDownItems[i] as ToolStripMenuItem;
                    if (oItem != null
                        && oItem.Tag != null)
                    {
                        if ((PriceStyle)oItem.Tag == oStyle)
                        {
                            oItem.Checked = true;
                        }
                        else
                        {
                            oItem.Checked = false;
                        }
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// oItem.Tag must hold a PriceStyle. Bars and candlesticks items also switch the four OHLC
        /// series to that type. PRI_iSeriesType is read back from OPEN, so it holds the chart's
        /// current type even for other items. The menu checks are updated last.
        /// </summary>
        private void ChangeStyle(ToolStripMenuItem oItem)
        {
            try
            {
                PriceStyle oStyle = (PriceStyle)oItem.Tag;
                this.PRI_iPriceStyle = (int)oStyle;
                this.AssignText(this.PRI_oMnuPriceStyle, oItem);
                this.SetStyleOptions(oStyle);
                this.PRI_oChart.PriceStyle = oStyle;

                SeriesType oType;

                if (oItem == this.PRI_oMnuBars)
                {
                    oType = SeriesType.SERIES_BAR;
                    this.PRI_oChart.set_SeriesType(OPEN, oType);
                    this.PRI_oChart.set_SeriesType(HIGH, oType);
                    this.PRI_oChart.set_SeriesType(LOW, oType);
                    this.PRI_oChart.set_SeriesType(CLOSE, oType);
                }
                else if (oItem == this.PRI_oMnuCandlesticks)
                {
                    oType = SeriesType.SERIES_CANDLESTICK;
                    this.PRI_oChart.set_SeriesType(OPEN, oType);
                    this.PRI_oChart.set_SeriesType(HIGH, oType);
                    this.PRI_oChart.set_SeriesType(LOW, oType);
                    this.PRI_oChart.set_SeriesType(CLOSE, oType);
                }
                this.PRI_iSeriesType = (int)this.PRI_oChart.get_SeriesType(OPEN);
                this.CheckStyleMenu(oStyle);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Only acts when scrolling is being disabled while the max checkbox is on: it clears the
        /// box and applies the change with UpdateMax. Passing false does nothing.
        /// </summary>
        private void DisableScrolling(bool bDisable)
        {
            try
            {
                if (bDisable)
                {
                    if (this.PRI_oChkMax.Checked)
                    {
                        this.PRI_oChkMax.Checked = false;
                        this.UpdateMax();
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Disabling turns empty-bar hiding on if it is off, then hides its controls. Enabling
        /// shows the controls again, unless PRI_bDebugMode is set.
        /// </summary>
        private void DisableHideEmptyBars(bool bDisable)
        {
            try
            {
                if (bDisable)
                {
                    // hide empty bars
                    if (!this.PRI_oChkHideEmptyBars.Checked)
                    {
                        this.ToggleEmptyBars(true);
                    }

                    this.PRI_oEmptyBarHost.Visible = false;
                    this.PRI_oEmptyBarDiv.Visible = false;
                }
                else
                {
                    if (!this.PRI_bDebugMode)
                    {
                        this.PRI_oEmptyBarHost.Visible = true;
                        this.PRI_oEmptyBarDiv.Visible = true;
                    }
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
        #endregion
    }
}
