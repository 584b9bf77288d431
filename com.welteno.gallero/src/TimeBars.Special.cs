/*
 * Handles several chart tasks for the time-bar window. It removes the time filter by replaying the
 * saved bar copy onto a cleared chart, and it handles drag and drop on the chart: dragging an
 * order key moves that order to the price under the cursor, and dropping files with one of the two
 * special extensions loads them. A dropped file's messages either start a fresh special load
 * through ProcessToken or are laid over the existing bars as five extra series in
 * SpecialLoadAgain. GetChartData and SetChartData move chart state to and from a byte array
 * through temporary files. The remaining handlers manage menus, time-filter edits, label centring
 * and panel widths.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.IO.Compression;
using com.prideren.omne.om;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Media;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using STOCKCHARTXLib;
using AxSTOCKCHARTXLib;
using Xceed.DockingWindows;
using Xceed.Grid;
using Xceed.UI;
using System.Net.Security;
using System.Runtime.Serialization.Formatters.Binary;

#endregion

namespace com.welteno.gallero
{
    public partial class TimeBars
    {     

        /// <summary>
        /// Turns the time filter off and, for non-daily charts, rebuilds every series from
        /// PRI_oDataCpy. That copy keeps the unfiltered bars while PRI_oData is emptied and
        /// refilled. Neither parameter is read in the body.
        /// </summary>
        void UnFilterTime(double dJDate = -1, int iNth = -1)
        {
            try
            {
                // The flag is cleared before the label and filter text are refreshed, so those
                // updates see the filter as already off.
                PRI_bFilterTime = false;

                UpdateLabel();

                PRI_oTmFilter.UpdateText();

                // Daily charts stop after the text updates. Their data, series and order markers
                // are left exactly as they were.
                if (PRI_bDaily == true)
                {
                    return;
                }

                // From here the marker map, series, progress map, counts, working list and
                // order/fill markers are all emptied, so the replay below starts from a blank
                // chart. PRI_bCleared is set only after the chart has been redrawn empty.
                CrossHairsStuck = false;

                PRI_oChart.ResetBarColors();

                PRI_oRecordByMarker.Clear();

                PRI_oChart.ClearAllSeries();

                PRI_oProcessedTill.Clear();

                UpdateWholeCount(true);

                PRI_oData.Clear();

                doRemoveOrdersAndFills();

                doUpdateChart(false);

                PRI_bCleared = true;

                // Walks the unfiltered copy in its stored order. CanAddToChart is asked for each
                // bar, and a rejected bar goes into neither PRI_oData nor the chart, so the two
                // stay in step.
                for (int i = 0; i < PRI_oDataCpy.Count; i++)
                {
                    BarData oData = PRI_oDataCpy[i];

                    if (CanAddToChart(oData) == false)
                    {
                        continue;
                    }

                    PRI_oData.Add(oData);

                    AppendValue(oData, false, false);
                }

                // The separate PRI_oPropBar goes in last and only when PRI_bPropAdded is set. This
                // keeps it after every copied bar, as it would be during live updates.
                if (PRI_bPropAdded == true && CanAddToChart(PRI_oPropBar) == true)
                {
                    PRI_oData.Add(PRI_oPropBar);

                    AppendValue(PRI_oPropBar, false, false);
                }

                // Trend lines are rebuilt only when some exist or at least one of the bid, ask,
                // trade or AOFP displays is switched on.
                if(PRI_oTrendLines.Count > 0  ||  PRI_bShowBid == true ||  PRI_bShowAsk == true ||  PRI_bShowTrd == true ||  PRI_bShowAOFP == true)
                {
                    UpdateTrendLines();
                }

                // Orders and fills were removed before the replay and are put back now that the
                // bars they sit on exist again.
                RefreshOrdersAndFills();                    

                UpdateRecords(-1, -1, false);

                // Scrolling is reapplied only while the max checkbox is ticked; otherwise the view
                // stays where the chart update left it.
                if (PRI_oChkMax.Checked == true)
                {
                    ApplyScroll();
                }

                return;
            }      
            catch (Exception oException)
            {
                // Any exception is logged and swallowed, so a failure part-way through leaves the
                // chart holding only the bars replayed so far.
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }
        
        void ChkFormatClick(Object oSender, EventArgs oArgs)
        {
        }


        /// <summary>
        /// Sets the drag effect for two kinds of payload. If the string data is a key in
        /// PRI_oOrders, the drag is an order move and the horizontal crosshair follows the cursor
        /// price. Otherwise a file list is accepted when it holds at least one file with either
        /// special extension. In any other case the effect is not set here.
        /// </summary>
        void Cht_DragOver(Object oSender, DragEventArgs oArgs)
        {
            try
            {
                string s;

                s = oArgs.Data.GetData(DataFormats.StringFormat) as string;                

                if ( s !=null && PRI_oOrders.ContainsKey(s) == true)
                {
                    oArgs.Effect = DragDropEffects.Move;
                    
                    Point oPoint = PRI_oChart.PointToClient(Control.MousePosition);

                    // The price under the cursor is stored in PRI_sRightClickPrice and also labels
                    // the horizontal crosshair, so the user sees the price the order would move
                    // to.
                    PRI_sRightClickPrice = GetTradePriceAtY(oPoint.Y);

                    SetCrossHz(oPoint.Y, PRI_sRightClickPrice);

                    ShowCrossHairsHz(true, false);

                    return;
                }

                // Files are refused while the window has a token but no special load. A window
                // with no token, or one already in special mode, accepts them.
                if (PRI_bSpecialLoaded == false &&  PRI_sToken!=null)
                {
                    return;
                }                

                Array oArray = oArgs.Data.GetData(DataFormats.FileDrop) as Array;

                if (oArray == null)
                {
                    return;
                }

                foreach (Object oObj in oArray)
                {                        
                    string sFile = oObj as string;

                    if (sFile == null)
                    {
                        continue;
                    }

                    // Lower-casing first makes the suffix test case-insensitive, as long as the
                    // extension constants are themselves lower case.
                    sFile = sFile.ToLower();

                    if (sFile.EndsWith(PRI_sSpecialEXT) == false && sFile.EndsWith(PRI_sSpecialEXT2)==false)
                    {
                        continue;
                    }

                    // The first matching file is enough to allow the drop; later entries are not
                    // examined.
                    oArgs.Effect = DragDropEffects.Move;

                    return;
                }
            }      
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Completes a drop. An order key moves that order to the price under the drop point. A
        /// file list is handed to DoDragFileInto through BeginInvoke, under the same token and
        /// special-load rule as Cht_DragOver.
        /// </summary>
        void Cht_DragDrop(Object oSender, DragEventArgs oArgs)
        {
            try
            {
                string s;

                bool bStop = false;

                Array oArray;

                s = oArgs.Data.GetData(DataFormats.StringFormat) as string;                

                if (s != null && PRI_oOrders.ContainsKey(s) == true)
                {
                    // Trend lines are refreshed and the crosshair hidden before the key check, so
                    // the drag feedback is cleared even when the order turns out not to be
                    // movable.
                    UpdateTrendLines();

                    ShowCrossHairsHz(false, true);

                    // Only orders that have an entry in PRI_oTrendLines can be moved by dropping.
                    if (PRI_oTrendLines.ContainsKey(s) == false)
                    {
                        return;
                    }

                    string sPrice;

                    double dTick;

                    string sTradePrice;

                    double dNewPrice;

                    Point oPoint = PRI_oChart.PointToClient(Control.MousePosition);

                    // The screen price is converted to API format. It must then parse as a double
                    // or the drop is ignored; the parsed value only validates the text, and the
                    // string itself is what gets sent.
                    sTradePrice = GetTradePriceAtY(oPoint.Y, out dTick);
                    
                    sPrice = MainFrame.GetInAPIFormat(PRI_sToken, sTradePrice);

                    if (Double.TryParse(sPrice, out dNewPrice) == false)
                    {
                        return;
                    }

                    OrderRecord oRecord;
                    
                    // Orders missing from the global order store are looked up first in PRI_oOCO
                    // and then in PRI_oBracketLegs. An OCO leg is edited locally by ModifyOCO and
                    // then passed to UpdateOrders. A bracket exit goes to ModifyBracketExit.
                    // Neither path calls ModifyOrder.
                    if (AppMain.PUB_oOrderStore.Contains(s, out oRecord) == false)
                    {
                        if (PRI_oOCO.TryGetValue(s, out oRecord) == true)
                        {
                            ModifyOCO(s, oRecord, sPrice);
                            UpdateOrders(s, Operation.Modify, true, oRecord);
                        }
                        else if (PRI_oBracketLegs.TryGetValue(s, out oRecord) == true)
                        {
                            ModifyBracketExit(s, oRecord, sPrice);
                        }

                        return;
                    }
                    
                    // When field 30 of the record is SLMT, STP, LIT or MIT, the modify request is
                    // sent with bStop set to true; any other value sends it with false.
                    if (oRecord.Get(30) == "SLMT" || oRecord.Get(30) == "STP" || oRecord.Get(30) == "LIT" || oRecord.Get(30) == "MIT")
                    {
                        bStop = true;
                    }
                    
                    AppMain.PUB_oOmneConn.ModifyOrder(oRecord, sPrice, GetWindowName(), bStop);
                    
                    return;
                }

                if (PRI_bSpecialLoaded == false && PRI_sToken != null)
                {
                    return;
                }

                oArray = oArgs.Data.GetData(DataFormats.FileDrop) as Array;

                if (oArray != null)
                {
                    // BeginInvoke queues the load, so the drop event returns before any file is
                    // read. Activate then brings this window to the front.
                    BeginInvoke(new Action<Array>(DoDragFileInto), oArray);                    

                    Activate();
                }
            }      
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Edits a locally held OCO leg in place. Nothing changes unless field 27 is exactly "oco
        /// pending". Code "L" in field 30 writes the new price to field 23, the four codes SLMT,
        /// STP, LIT and MIT write it to field 29, and any other code leaves the record untouched.
        /// </summary>
        void ModifyOCO(string sKey, OrderRecord oOrder, string sNewPrice)
        {
            try
            {
                if (!(oOrder.Get(27) == "oco pending"))
                {
                    return;
                }

                switch (oOrder.Get(30))
                {
                    case "L":
                        oOrder.Set(23, sNewPrice);
                        break;

                    case "SLMT":
                    case "STP":
                    case "LIT":
                    case "MIT":
                        oOrder.Set(29, sNewPrice);
                        break;
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }
        
        /// <summary>
        /// Re-checks each dropped path on the UI thread and loads the survivors one by one, in
        /// array order, through LoadFile. It skips non-strings, directories, missing files and
        /// files whose extension is not one of the two special ones. FileInfo.Extension includes
        /// the leading dot, so this test is exact equality, while Cht_DragOver uses EndsWith.
        /// </summary>
        public void DoDragFileInto(Array oArray)
        {
            try
            {
                foreach (Object oObj in oArray)
                {
                    String sFile = oObj as string;

                    if (sFile == null)
                    {
                        continue;
                    }

                    if (Directory.Exists(sFile) == true)
                    {
                        continue;
                    }

                    if (File.Exists(sFile) == false)
                    {
                        continue;
                    }

                    FileInfo oInfo = new FileInfo(sFile);

                    if (oInfo == null)
                    {
                        continue;
                    }

                    string s = oInfo.Extension.ToLower();

                    if (s != PRI_sSpecialEXT && s != PRI_sSpecialEXT2)
                    {
                        continue;
                    }

                    LoadFile(oInfo.FullName);
                }
            }      
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Reads a text file holding one OMNM message per line. Header data comes from the first
        /// message that carries any of fields 10100 (token), 10101 (window) or the three data
        /// fields, and every message carrying a data field is collected. If any line fails to
        /// parse, the whole load is abandoned with a message to the user. A complete header then
        /// starts either a fresh special load or an overlay.
        /// </summary>
        void LoadFile(string sFile)
        {
            try
            {
                StreamReader oReader = null;

                string sLine;

                OMNM oMsg;

                string sToken = null;
                
                string sWindow=null;

                Action<OMNM> oAction = null;

                List<OMNM> oList = null;

                try
                {
                    // If the file cannot be opened, the error is logged and no window state
                    // changes.
                    oReader = File.OpenText(sFile);
                }
                catch (Exception oException)
                {
                    AppMain.PUB_oCommonFuns.addToLog(oException);

                    return;
                }

                while ((sLine = oReader.ReadLine()) != null)
                {
                    // Only truly empty lines are skipped. A whitespace-only line is trimmed to
                    // empty and still goes to the parser.
                    if (sLine == string.Empty)
                    {
                        continue;
                    }

                    try
                    {
                        oMsg = new OMNM(sLine.Trim());
                    }
                    catch
                    {
                        oReader.Close();

                        AppMain.pMessage("Failed to parse: " + sLine);

                        return;
                    }

                    // The header block runs only while all three values are still null. Once a
                    // message sets any of them, the block never runs again, so that same message
                    // must supply all three, or oList is never created.
                    if(sToken==null && sWindow==null && oAction==null)
                    {
                        if (oMsg.OMgetFieldCount(10100) > 0)
                        {
                            sToken = oMsg.OMgetDataString(10100, 0);
                        }

                        if (oMsg.OMgetFieldCount(10101) > 0)
                        {
                            sWindow = oMsg.OMgetDataString(10101, 0);
                        }

                        // The handler is picked by field priority: 19100, then 19202, then 6. A
                        // message carrying both 19100 and 6 therefore gets HandleRRData.
                        if (oMsg.OMgetFieldCount(19100) > 0)
                        {
                            oAction  = HandleRRData;
                        }
                        else if (oMsg.OMgetFieldCount(19202) > 0)
                        {
                            oAction = HandleRRRData ;
                        }
                        else if (oMsg.OMgetFieldCount(6) > 0)
                        {
                            oAction = HandleRRRDataST;
                        }

                        if(sToken !=null && sWindow!=null && oAction!=null)
                        {
                            oList = new List<OMNM>();
                        }
                    }

                    // Messages are collected whichever data field they carry, so the list can mix
                    // field kinds. The header message is included too when it has a data field.
                    if (oMsg.OMgetFieldCount(19100) > 0 || oMsg.OMgetFieldCount(19202) > 0 || oMsg.OMgetFieldCount(6) > 0)
                    {
                        oList.Add(oMsg);
                    }
                }

                oReader.Close();

                // Nothing changes in the window unless token, window, handler and list were all
                // established.
                if(sToken !=null && sWindow!=null && oAction!=null && oList!=null)
                {
                    // A fresh load happens when the window is not stale, has no token, or has no
                    // special data yet. It sets the special flags, stores the handler and list for
                    // later processing, clears the symbol box Tag and passes the symbol to
                    // ProcessToken. The symbol is token + "." + window, e.g. token "A" and window
                    // "B" give "A.B". An already loaded stale window instead lays the new data
                    // over its bars.
                    if(PRI_bStaleWindow == false || PRI_sToken == null || PRI_bSpecialLoaded == false)
                    {
                        PRI_bSpecialLoaded = true;

                        PRI_bSpecialLoadedPerm = true;

                        PRI_bStaleWindow = true;
                        
                        PRI_oSpecialAction = oAction;

                        PRI_oSpecialList = oList;

                        PRI_bFilterTime = false;

                        PRI_oPriceInfo.CompactMode = true;

                        PRI_oPriceInfo.SpecialLoad(true);                        

                        PRI_oTxtSymbol.Tag = null ;

                        PRI_oTxtSymbol.Text = sToken + "." + sWindow;

                        ProcessToken(PRI_oTxtSymbol.Text, false);
                    }
                    else
                    {
                        SpecialLoadAgain(oList, oAction);
                    }
                }
            }      
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Lays a second data set over the current chart as five new series: OHLC on panel 0 and
        /// volume on the volume panel. Loaded bars are matched to existing bars in PRI_oData by
        /// sTimebarMarker, so the overlay has exactly one point per existing bar.
        /// </summary>
        void SpecialLoadAgain(List<OMNM> oList, Action<OMNM> oAction)
        {
            try
            {
                string sO, sH, sL, sC, sV;

                Func<OMNM, bool, BarData> oFunc;
                BarData oData;

                List<Data> oNoList = new List<Data>();

                StringBuilder oBld = new StringBuilder();

                int iPanel;

                Dictionary<string, BarData> oTemp = new Dictionary<string, BarData>();

                // Chooses the converter that matches the handler LoadFile picked. Delegate
                // equality compares target and method, so HandleRRRDataST and HandleRRRData on
                // this instance match here, and any other handler, including HandleRRData, falls
                // through to ProcessData.
                if (oAction == HandleRRRDataST)
                {
                    oFunc = ProcessRRRDataST;
                }
                else if (oAction == HandleRRRData)
                {
                    oFunc = ProcessRRRData;
                }
                else
                {
                    oFunc = ProcessData;
                }

                sO = GetNextSeriesName(OPEN);

                sH = GetNextSeriesName(HIGH);

                sL = GetNextSeriesName(LOW);

                sC = GetNextSeriesName(CLOSE);

                sV = GetNextSeriesName(VOLUME);

                PRI_oChart.AddSeries(sO, SeriesType.stStockBarChart, 0);

                PRI_oChart.AddSeries(sH, SeriesType.stStockBarChart, 0);

                PRI_oChart.AddSeries(sL, SeriesType.stStockBarChart, 0);

                PRI_oChart.AddSeries(sC, SeriesType.stStockBarChart, 0);

                // The volume series goes on the panel that holds the VOLUME series. A result below
                // 1 (not found, or the price panel 0) adds a new panel instead.
                iPanel = PRI_oChart.GetPanelBySeriesName(VOLUME);

                if (iPanel < 1)
                {
                    iPanel = PRI_oChart.AddChartPanel();
                }

                PRI_oChart.AddSeries(sV, SeriesType.stStockBarChart, iPanel);


                AssignSpecialColors(sO, sH, sL, sC, sV);

                // The chart is updated after the new series exist and before any values are
                // appended.
                doUpdateChart(true);

                // Each loaded message is converted with false as the second argument and keyed by
                // its marker. A duplicate marker makes Dictionary.Add throw; the catch logs it and
                // the method stops with the five empty series already added.
                for (int i = 0; i < oList.Count; i++)
                {                    
                    oData = oFunc(oList[i], false);
                    
                    oTemp.Add(oData.sTimebarMarker, oData);
                }

                // Walks the existing bars, not the loaded ones. Example: existing markers m1, m2,
                // m3 and loaded m2, m4 give NULL_VALUE, m2's values, NULL_VALUE. m4 is never drawn
                // because no existing bar has that marker.
                for (int i = 0; i < PRI_oData.Count; i++)
                {
                    if (oTemp.ContainsKey(PRI_oData[i].sTimebarMarker) == false)
                    {
                        // An unmatched bar still gets a point on all five series at its own date,
                        // so every overlay series keeps one entry per existing bar.
                        PRI_oChart.AppendValue(sO, PRI_oData[i].jDate, NULL_VALUE);
                        PRI_oChart.AppendValue(sH, PRI_oData[i].jDate, NULL_VALUE);
                        PRI_oChart.AppendValue(sL, PRI_oData[i].jDate, NULL_VALUE);
                        PRI_oChart.AppendValue(sC, PRI_oData[i].jDate, NULL_VALUE);
                        PRI_oChart.AppendValue(sV, PRI_oData[i].jDate, NULL_VALUE);

                        continue;                        
                    }

                    oData = oTemp[PRI_oData[i].sTimebarMarker];

                    // Matched points use the loaded bar's jDate rather than the existing bar's
                    // date.
                    PRI_oChart.AppendValue(sO, oData.jDate, oData.OpenPrice);
                    PRI_oChart.AppendValue(sH, oData.jDate, oData.HighPrice);
                    PRI_oChart.AppendValue(sL, oData.jDate, oData.LowPrice);
                    PRI_oChart.AppendValue(sC, oData.jDate, oData.ClosePrice);                   

                    // The overlay volume follows the same PRI_bVolTypeCon choice as the main
                    // chart: ConVolume when set, Volume otherwise.
                    if (PRI_bVolTypeCon == true)
                    {
                        PRI_oChart.AppendValue(sV, oData.jDate, oData.ConVolume);
                    }
                    else
                    {
                        PRI_oChart.AppendValue(sV, oData.jDate, oData.Volume);
                    }

                    continue;
                }

                // Price info is recalculated before the final chart update so it reflects the
                // added series.
                PRI_oPriceInfo.Recalculate(false);

                doUpdateChart( true);
            }      
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Gives the overlay series fixed colours, converted with ColorTranslator.ToOle to the OLE
        /// colour integers the chart control takes. The low and volume series share the same
        /// colour.
        /// </summary>
        void AssignSpecialColors(string sOpen, string sHigh, string sLow, string sClose, string sVolume)
        {
            try
            {
                PRI_oChart.set_SeriesColor(sOpen, ColorTranslator.ToOle(Color.Green)) ;
                PRI_oChart.set_SeriesColor(sHigh, ColorTranslator.ToOle(Color.DimGray));
                PRI_oChart.set_SeriesColor(sLow, ColorTranslator.ToOle(Color.FromArgb(0,64,128)));
                PRI_oChart.set_SeriesColor(sClose, ColorTranslator.ToOle(Color.FromArgb(139,69,19)));               
                PRI_oChart.set_SeriesColor(sVolume, ColorTranslator.ToOle(Color.FromArgb(0, 64, 128)));
            }     
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Same five-series signature as AssignSpecialColors, but paints every series yellow.
        /// </summary>
        void AssignSpecialColorsBg(string sOpen, string sHigh, string sLow, string sClose, string sVolume)
        {
            try
            {
                PRI_oChart.set_SeriesColor(sOpen, ColorTranslator.ToOle(Color.Yellow));
                PRI_oChart.set_SeriesColor(sHigh, ColorTranslator.ToOle(Color.Yellow));
                PRI_oChart.set_SeriesColor(sLow, ColorTranslator.ToOle(Color.Yellow));
                PRI_oChart.set_SeriesColor(sClose, ColorTranslator.ToOle(Color.Yellow));
                PRI_oChart.set_SeriesColor(sVolume, ColorTranslator.ToOle(Color.Yellow));
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Returns the chart's saved state as bytes by saving it to a random temp file and reading
        /// that file back. With bStaleWindow true the full saved chart is returned. Otherwise the
        /// file is loaded into a hidden ChartX, stripped of series, ask/bid and order/fill items,
        /// and saved again, so the bytes carry the chart without its data. Any read failure returns
        /// null.
        /// </summary>
        byte[] GetChartData( bool bStaleWindow = false)
        {
            try
            {
                FileStream oStream = null;

                byte[] oBytes=null;

                // Path.GetRandomFileName only makes up a name; the file itself is created by
                // SaveFile.
                string sFile = Path.GetTempPath() + Path.GetRandomFileName();

                PRI_oChart.SaveFile(sFile);

                try
                {
                    oStream = new FileStream(sFile, FileMode.Open);

                    oBytes = new byte[oStream.Length];

                    oStream.Read(oBytes, 0, oBytes.Length);

                    oStream.Close();
                }
                catch (Exception oException)
                {
                    AppMain.PUB_oCommonFuns.addToLog(oException);

                    if (oStream != null)
                    {
                        oStream.Close();
                    }

                    return null;
                }

                // The stale path keeps everything, series included. A failed delete is logged, and
                // the bytes are still returned.
                if (bStaleWindow == true)
                {
                    try
                    {
                        File.Delete(sFile);
                    }
                    catch (Exception oException)
                    {
                        AppMain.PUB_oCommonFuns.addToLog(oException);
                    }

                    return oBytes;
                }


                // A hidden ChartX serves as a scratch copy, so stripping series here never touches
                // the visible chart.
                ChartX oChart = new ChartX();

                oChart.Visible = false;

                AxStockChartX oInternalChart = oChart.PRI_oChart;

                try
                {                    
                    // If loading into the scratch chart fails, the error is logged and the code
                    // goes on to save whatever the scratch chart holds.
                    oInternalChart.LoadFile(sFile);

                }
                catch (Exception oException)
                {
                    AppMain.PUB_oCommonFuns.addToLog(oException);
                }

                try
                {
                    // The first temp file is no longer needed once the scratch chart has loaded
                    // it.
                    File.Delete(sFile);
                }
                catch (Exception oException)
                {
                    AppMain.PUB_oCommonFuns.addToLog(oException);
                }

                string sFile2 = Path.GetTempPath() + Path.GetRandomFileName();

                // Series, ask/bid and order/fill items are removed in this order before the second
                // save.
                oInternalChart.ClearAllSeries();
                
                RemoveAskBid(oInternalChart);

                doRemoveOrdersAndFills(oInternalChart);

                oInternalChart.SaveFile(sFile2);

                try
                {
                    oStream = new FileStream(sFile2, FileMode.Open);

                    oBytes = new byte[oStream.Length];

                    oStream.Read(oBytes, 0, oBytes.Length);

                    oStream.Close();
                }
                catch (Exception oException)
                {
                    AppMain.PUB_oCommonFuns.addToLog(oException);

                    if (oStream != null)
                    {
                        oStream.Close();
                    }

                    return null;
                }

                try
                {
                    File.Delete(sFile2);
                }
                catch (Exception oException)
                {
                    AppMain.PUB_oCommonFuns.addToLog(oException);
                }

                return oBytes;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);

                return null;
            }        
        }

        /// <summary>
        /// Restores chart state from bytes produced by GetChartData. It writes them to a temp file
        /// and loads that file into the visible chart. A window that is not stale then drops the
        /// loaded series and the marker map. Drawings are cleared or kept according to
        /// ShouldClearDrawings. Default panels and series are rebuilt when fewer than six series
        /// remain.
        /// </summary>
        void SetChartData (byte[] oData)
        {
            try
            {                
                FileStream oStream = null;

                string sFile = null;

                try
                {
                    sFile = Path.GetTempPath() + Path.GetRandomFileName();

                    oStream = new FileStream(sFile, FileMode.Create, FileAccess.ReadWrite);

                    oStream.Write(oData, 0, oData.Length);

                    oStream.Close();
                }
                catch (Exception oException)
                {
                    AppMain.PUB_oCommonFuns.addToLog(oException);

                    if (oStream != null)
                    {
                        oStream.Close();
                    }
                }                

                try
                {
                    PRI_oChart.LoadFile(sFile);
                }
                catch (Exception oException)
                {
                    AppMain.PUB_oCommonFuns.addToLog(oException);
                }

                // Stale windows keep the series carried in the bytes; all other windows discard
                // them and the records keyed by marker.
                if (PRI_bStaleWindow == false)
                {
                    PRI_oRecordByMarker.Clear();

                    PRI_oChart.ClearAllSeries();
                }

                // Whether drawings survive depends on the modifier keys held at this moment and on
                // the clone and global settings.
                if (ShouldClearDrawings() == true)
                {
                    PRI_oChart.ClearDrawings();

                    Thread.Sleep(1);
                }

                doUpdateChart(false);

                // After clearing, the series count is normally below six (zero when nothing is
                // kept), which triggers the default panel and series setup.
                if (PRI_oChart.SeriesCount < 6)
                {
                    SetupDefaultChartPanelAndSeries();
                }

                try
                {
                    // The temp file is deleted last; a failed delete is only logged.
                    File.Delete(sFile);
                }
                catch (Exception oException)
                {
                    AppMain.PUB_oCommonFuns.addToLog(oException);
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);             
            }
        }

        /// <summary>
        /// Decides whether restored drawings are thrown away. Ctrl alone always clears. Otherwise a
        /// cloned window always keeps them, and other windows clear unless Shift is held or the
        /// global RetainDrawingsChart option is set. The key tests are exact equality, so
        /// Ctrl+Shift matches neither: a non-cloned window with the option off clears. If an
        /// exception occurs, the method returns true.
        /// </summary>
        bool ShouldClearDrawings()
        {
            try
            {
                if (ModifierKeys == Keys.Control)
                {
                    return true;
                }

                if (PRI_bCloned == true)
                {
                    return false;
                }

                return ModifierKeys != Keys.Shift && AppMain.PUB_oGlobalOptions.RetainDrawingsChart == false;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);

                return true;
            }
        }

        void MnuDeleteClick(Object oSender, EventArgs oArgs)
        {
            try
            {
                DeleteSelected();
            }      
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Maps the clicked menu item to a precision from 1 to 4. An unrecognised sender leaves the
        /// precision unchanged, but the menus are refreshed by SetPrecisionMenus either way.
        /// </summary>
        void MnuPrecisionClick(Object oSender, EventArgs oArgs)
        {
            try
            {
                if (oSender == PRI_oMnuPrecision1)
                {
                    PRI_oChart.ScalePrecision = 1;
                }
                else if (oSender == PRI_oMnuPrecision2)
                {
                    PRI_oChart.ScalePrecision = 2;
                }
                else if (oSender == PRI_oMnuPrecision3)
                {
                    PRI_oChart.ScalePrecision = 3;
                }
                else if(oSender == PRI_oMnuPrecision4)
                {
                    PRI_oChart.ScalePrecision = 4;
                }

                SetPrecisionMenus();
            }     
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Compact mode keeps the text black at all times. Otherwise it is black while the item is
        /// selected or pressed and silver when idle.
        /// </summary>
        void MnuMainToolStripMenuItem_PaintTop(Object oSender, PaintEventArgs oArgs)
        {
            try
            {
                ToolStripItem oItem = (oSender as ToolStripItem);

                if (PRI_bCompactMode == true)
                {
                    oItem.ForeColor = Color.Black;

                    return;
                }

                if (oItem.Selected == true || oItem.Pressed == true)
                {
                    oItem.ForeColor = Color.Black;
                }
                else
                {
                    oItem.ForeColor = Color.Silver;
                }
            }       
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Same highlighting rule with white as the idle colour. Senders that are not
        /// ToolStripItems are ignored.
        /// </summary>
        void MnuChartToolPaint(Object oSender, PaintEventArgs oArgs)
        {
            try
            {
                ToolStripItem oItem;

                if ((oItem = oSender as ToolStripItem) == null)
                {
                    return;
                }

                if (oItem.Selected == true || oItem.Pressed == true)
                {
                    oItem.ForeColor = Color.Black;
                }
                else
                {
                    oItem.ForeColor = Color.White;
                }
            }      
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }        
        }

        void MnuChartHostPaint(Object oSender, PaintEventArgs oArgs)
        {
        }

        void MnuPriceScalePaint(Object oSender, PaintEventArgs oArgs)
        {                   
        }

        void MnuAddIndicatorPaint(Object oSender, PaintEventArgs oArgs)
        {
        }

        void MnuZoomPaint(Object oSender, PaintEventArgs oArgs)
        {
        }

        void MnuIndicatorClick(Object oSender, EventArgs oArgs)
        {
        }

        /// <summary>
        /// Each Leave handler here commits its numeric field by calling the matching change method
        /// with false.
        /// </summary>
        void NmMaxLeave(Object oSender, EventArgs oArgs)
        {
            try
            {
                ToggleMax(false);
            }     
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        void NmRangeLeave(Object oSender, EventArgs oArgs)
        {
            try
            {
                ChangeRange(false);
            }       
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }            
        }

        void NmTickLeave(Object oSender, EventArgs oArgs)
        {
            try
            {
                ChangeTick(false);
            }     
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        void NmVolumeLeave(Object oSender, EventArgs oArgs)
        {
            try
            {
                ChangeVolume(false);
            }    
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Latches PRI_bDisableResetTime once either picker's time differs from the snapshot
        /// CtTimeEnter stored in its Tag. Nothing here clears the latch, and once it is set
        /// CtTimeEnter stops taking new snapshots. If either Tag is still null (the control was
        /// never entered), nothing changes.
        /// </summary>
        void SetDisableResetTime()
        {
            try
            {
                if (PRI_bDisableResetTime == true)
                {
                    return;
                }

                if(PRI_oTmFilter.PRI_oDtpFrom.Tag ==null || PRI_oTmFilter.PRI_oDtpTo.Tag==null)
                {
                    return ;
                }

                // The Tags are unboxed as TimeSpan and compared by time of day only, so a date
                // change alone does not set the latch.
                if ((TimeSpan)PRI_oTmFilter.PRI_oDtpFrom.Tag != PRI_oTmFilter.PRI_oDtpFrom.Dtp.Value.TimeOfDay ||
                    (TimeSpan)PRI_oTmFilter.PRI_oDtpTo.Tag != PRI_oTmFilter.PRI_oDtpTo.Dtp.Value.TimeOfDay)
                {
                    PRI_bDisableResetTime = true;
                }
            }      
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Converts both pickers' time of day to whole seconds since midnight. For example,
        /// 09:30:15.8 becomes 34215, with the fraction truncated by the int cast. The values are
        /// stored, and the method returns true only when either differs from the stored ones, so an
        /// unchanged edit does not reapply the filter.
        /// </summary>
        bool SetFilterTimes()
        {
            try
            {
                int iFrom = (int)PRI_oTmFilter.PRI_oDtpFrom.Dtp.Value.TimeOfDay.TotalSeconds;

                int iTo = (int)PRI_oTmFilter.PRI_oDtpTo.Dtp.Value.TimeOfDay.TotalSeconds;

                if (iFrom != PRI_iSecondsFrom || iTo != PRI_iSecondsTo)
                {
                    PRI_iSecondsFrom = iFrom;

                    PRI_iSecondsTo = iTo;

                    return true;
                }

                return false;
            }      
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);

                return false;
            }
        }

        /// <summary>
        /// Takes a snapshot of both picker times on entry, which SetDisableResetTime later compares
        /// against.
        /// </summary>
        void CtTimeEnter(Object oSender, EventArgs oArgs)
        {
            try
            {                
                if (PRI_bDisableResetTime == true)
                {
                    return;
                }

                PRI_oTmFilter.PRI_oDtpFrom.Tag = PRI_oTmFilter.PRI_oDtpFrom.Dtp.Value.TimeOfDay;

                PRI_oTmFilter.PRI_oDtpTo.Tag = PRI_oTmFilter.PRI_oDtpTo.Dtp.Value.TimeOfDay;
            }      
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Moving focus to PRI_oLblDesc is how Enter commits an edit: the time control loses focus,
        /// just as when the user tabs away.
        /// </summary>
        void CtTimeOnEnterPressed(Object oSender, KeyEventArgs oArgs)
        {
            try
            {
                ActiveControl = PRI_oLblDesc;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// The edit is checked against the entry snapshot before the new seconds are stored. The
        /// filter is reapplied only when the seconds actually changed.
        /// </summary>
        void CtTimeLeave(Object oSender, EventArgs oArgs)
        {
            try
            {
                SetDisableResetTime();

                if (SetFilterTimes() == true)
                {
                    doApplyTimeFilter(true);
                }
            }      
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }
        
        /// <summary>
        /// Each size-changed handler resizes the panel that holds the label and its numeric box.
        /// </summary>
        void LblMaxSizeChanged(Object oSender, EventArgs oArgs)
        {
            try
            {
                FixMaxSize();
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }        
        }

        void LblRangeSizeChanged(Object oSender, EventArgs oArgs)
        {
            try
            {
                FixRangeSize(); 
            }    
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        void LblTickSizeChanged(Object oSender, EventArgs oArgs)
        {
            try
            {
                FixTickSize();
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        void LblVolumeSizeChanged(Object oSender, EventArgs oArgs)
        {
            try
            {
                FixVolumeSize();
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }    
        }
            
        void LblMinuteSizeChanged(Object oSender, EventArgs oArgs)
        {
            try
            {
                FixMinuteSize();
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        void LblHourSizeChanged(Object oSender, EventArgs oArgs)
        {
            try
            {
                FixHourlySize();
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        void LblSecondSizeChanged(Object oSender, EventArgs oArgs)
        {
            try
            {
                FixSecondSize();
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }    
        }

        void LblWeekSizeChanged(Object oSender, EventArgs oArgs)
        {
            try
            {
                FixWeekSize();
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Left-aligns label text, bottom on Windows 8 or later and middle otherwise, then centres
        /// the label vertically. The cast to Control selects the other overload, so the call does
        /// not recurse into this one.
        /// </summary>
        public void FixCenter(Label oControl)
        {
            try
            {
                if (AppMain.PUB_bWin8OrHigh == true)
                {
                    oControl.TextAlign = ContentAlignment.BottomLeft;
                }
                else
                {
                    oControl.TextAlign = ContentAlignment.MiddleLeft;
                }

                FixCenter((Control)oControl);
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }        
        }

        /// <summary>
        /// Centres the control vertically in its parent. Example: parent height 30 and control
        /// height 17 give 15 - 8.5 = 6.5, which Math.Round rounds to even, giving 6. At a DPI
        /// multiplier of exactly 1 the control is raised one more pixel, to 5. A control without a
        /// parent is left alone.
        /// </summary>
        public void FixCenter(Control oControl)
        {
            try
            {
                if (oControl.Parent != null)
                {
                    int iTop = (int)Math.Round((double)(oControl.Parent.Height / 2d) - (double)(oControl.Height / 2d));

                    if (AppMain.PUB_fDpiYMul == 1F)
                    {
                        oControl.Top = iTop - 1;                        
                    }
                    else
                    {
                        oControl.Top = iTop;                        
                    }
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Same centring as FixCenter, but at any DPI multiplier other than 1 the control moves one
        /// pixel down instead; the example above gives 7.
        /// </summary>
        public void FixCenterTm(Control oControl)
        {
            try
            {
                if (oControl.Parent != null)
                {
                    int iTop = (int)Math.Round((double)(oControl.Parent.Height / 2d) - (double)(oControl.Height / 2d));

                    if (AppMain.PUB_fDpiYMul == 1F)
                    {
                        oControl.Top = iTop - 1;
                    }
                    else
                    {
                        oControl.Top = iTop+1;
                    }
                }
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// Sizes the interval panel to the larger right edge of the max label and its numeric box,
        /// with no padding.
        /// </summary>
        void FixMaxSize()
        {
            try
            {
                int iWidth = PRI_oLblMax.Right;

                if (iWidth < PRI_oNmMax.Right)
                {
                    iWidth = PRI_oNmMax.Right;
                }

                PRI_oPnlInterval.Width = iWidth;                
            }      
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);   
            }
        }

        /// <summary>
        /// Adds 6 pixels of padding after the label's right edge but never goes narrower than the
        /// numeric box. Example: label right 40 and box right 44 give 46; box right 60 gives 60.
        /// </summary>
        void FixRangeSize()
        {
            try
            {
                int iWidth = PRI_oLblRange.Right + 6;

                if (iWidth < PRI_oNmRange.Right)
                {
                    iWidth = PRI_oNmRange.Right;
                }

                PRI_oPnlRange.Width = iWidth;
            }       
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        /// <summary>
        /// The tick, volume, hour, minute, second and week panels follow the same padded rule with
        /// their own label and numeric box.
        /// </summary>
        void FixTickSize()
        {
            try
            {
                int iWidth = PRI_oLblTicks.Right + 6;

                if (iWidth < PRI_oNmTicks.Right)
                {
                    iWidth = PRI_oNmTicks.Right;
                }

                PRI_oPnlTicks.Width = iWidth;

            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        void FixVolumeSize()
        {
            try
            {
                int iWidth = PRI_oLblVolume.Right + 6;

                if (iWidth < PRI_oNmVolume.Right)
                {
                    iWidth = PRI_oNmVolume.Right;
                }

                PRI_oPnlVolume.Width = iWidth;
            }      
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        void FixHourlySize()
        {
            try
            {
                int iWidth = PRI_oLblHour.Right + 6;

                if (iWidth < PRI_oNmHour.Right)
                {
                    iWidth = PRI_oNmHour.Right;
                }

                PRI_oPnlHour.Width = iWidth;
            }     
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        void FixMinuteSize()
        {
            try
            {
                int iWidth = PRI_oLblMinute.Right + 6;

                if (iWidth < PRI_oNmMinute.Right)
                {
                    iWidth = PRI_oNmMinute.Right;
                }

                PRI_oPnlMinute.Width = iWidth;
            }       
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        void FixSecondSize()
        {
            try
            {
                int iWidth = PRI_oLblSecond.Right + 6;

                if (iWidth < PRI_oNmSecond.Right)
                {
                    iWidth = PRI_oNmSecond.Right;
                }

                PRI_oPnlSecond.Width = iWidth;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }

        void FixWeekSize()
        {
            try
            {
                int iWidth = PRI_oLblWeek.Right + 6;

                if (iWidth < PRI_oNmWeek.Right)
                {
                    iWidth = PRI_oNmWeek.Right;
                }

                PRI_oPnlWeek.Width = iWidth;
            }
            catch (Exception oException)
            {
                AppMain.PUB_oCommonFuns.addToLog(oException);
            }
        }        

    }
}
