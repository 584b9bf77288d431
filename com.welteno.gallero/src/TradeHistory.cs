/*
 * Shows the trades of one instrument in a window of seconds around a chosen time, and can add live
 * trades as they arrive. GetList clears the grid and asks the connection for history; the replies
 * come to the request notify method, are turned into MktHistoryData records by ProcessData and
 * kept in PRI_oCache, and PopulateFromCache writes them to the grid when the request ends or LIMIT
 * records have arrived. Live messages come to the watch notify method, are sent to the UI thread
 * through WndProc, are queued in PRI_oCacheBRD and are added to the grid by the 500 ms timer. The
 * timer is off while history loads. Once the history rows are written, queued live records already
 * covered by the history are dropped. Each row is coloured by where its time falls against the
 * chosen centre time, or by the user's own fill.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;

using com.prideren.omne.om;
using com.prideren.omne.ose;
using Xceed.Grid;
using com.prideren.omne;

using DataRow = Xceed.Grid.DataRow;
using HorizontalAlignment = Xceed.Grid.HorizontalAlignment;
using BorderStyle = System.Windows.Forms.BorderStyle;

namespace com.welteno.gallero
{
	/// <summary>
	/// A saved-window form. Its state is rebuilt through ApplyWindowData and written out through
	/// GetExtendedData, so those two methods must agree on the SvTradeHistoryData slots they use.
	/// </summary>
	[Serializable]
	public class TradeHistory : SavableForm, ISavable, IUpdateSettings, RqCb, WatchCb
	{
		private IContainer components;		
		private Panel PRI_oPnlGrid;
		
		private Panel PRI_oPnlMiddle;
		private Panel PRI_oPnlBottom;
		private ToolTip PRI_oTool;
		private ToolBar PRI_oTbSearchIn;
		private ToolBarButton PRI_oTbnSearchIn;
		
		private ImageList PRI_oImSearch;
		
		private TextBoxEx PRI_oTxtSymbol;
		
		private Label PRI_oLbl3;
		private Label PRI_oLbl2;
		private Label PRI_oLbl1;
		private Label PRI_oLbl5;
		private TimeControl PRI_oDtp;
		private Numeric PRI_oNmInterval;
		private CheckBox PRI_oChkLive;
		
		/// <summary>
		/// Row classes. Past, Present and Future come from FindOccurrence. FillBuy and FillSell
		/// replace them in AddARow when IsItOurFill matches a row. The final value is kept in each
		/// row's Tag so UpdateSettings can recolour rows later.
		/// </summary>
		public enum Occurrence
		{
			Past,
			Present,
			Future,
			FillBuy,
			FillSell
		}
		
		/// <summary>
		/// The grid is created here, not by the designer. InitEvents later places it in
		/// PRI_oPnlGrid.
		/// </summary>
		private GridEx PRI_oGrid = new GridEx();
		/// <summary>
		/// Holds history records from the current request until PopulateFromCache moves them into
		/// the grid and clears the list.
		/// </summary>
		private ArrayList PRI_oCache = new ArrayList(100000);
		/// <summary>
		/// Live records from WndProc/HandleData waiting for the next TmTick, which adds them to the
		/// grid and empties the list.
		/// </summary>
		private ArrayList PRI_oCacheBRD = new ArrayList(100000);
		/// <summary>
		/// Saved first-visible row index. It is restored once after a load; -1 means there is
		/// nothing to restore.
		/// </summary>
		private int PRI_iSvScrollPos = -1;
		/// <summary>
		/// PRI_iRedRowStart and PRI_iRedRowEnd are insertion indices of the rows that DoPositionRed
		/// centres on. -1 means not set yet, and GetList and ClearScreen reset both.
		/// </summary>
		private int PRI_iRedRowStart = -1;
		private int PRI_iRedRowEnd = -1;
		/// <summary>
		/// Centre time in ssboe form, parsed from the picker. FindOccurrence compares every trade
		/// against it, and 0 makes every trade Future.
		/// </summary>
		private int PRI_iSsboe = 0;
		private string PRI_sSymbol = null;
		private string PRI_sExchange = null;
		/// <summary>
		/// Market token built from exchange and symbol. ProcessData returns null while it is null,
		/// so no record is kept until a symbol is set.
		/// </summary>
		private string PRI_sToken = null;
		/// <summary>
		/// Where the left button was pressed in the symbol box. Point.Empty means no drag is ready.
		/// </summary>
		private Point PRI_oMouseLocation = Point.Empty;
		private long PRI_iStartTime = 0;
		
		/// <summary>
		/// Set while a SymbolFinder lookup from ProcessToken is pending, so repeated Enter presses
		/// send only one lookup. OnSymbolSearch clears it.
		/// </summary>
		private bool PRI_bSymRqSent = false;
		/// <summary>
		/// Row cap. StoreToCache stops the history request at this count, and TmTick trims the grid
		/// so that live rows do not push it past this count.
		/// </summary>
		private const int LIMIT = 50000;
		/// <summary>
		/// Broadcast subscriptions currently held. ChangeSubCount fills and empties it, and a
		/// non-empty list is what GetList and UnSubscribeOnClose check before unsubscribing.
		/// </summary>
		private List<WatchInfo > PRI_oWatches = new List<WatchInfo >();
		
		/// <summary>
		/// Last broadcast stream sequence number handled by the watch notify method. It starts at
		/// -1.
		/// </summary>
		private long PRI_iSeqNum = -1;
		
		private Timer PRI_oTm;
		/// <summary>
		/// True once InitEvents has attached the symbol box handlers, so UnSubscribeOnClose only
		/// detaches what was attached.
		/// </summary>
		private bool PRI_bTiedEvents = false;
		
		private SymbolFinder PRI_oSymbolFinder;
		
		public override string GetWindowName()
		{
			return "Market Data Trade History";
		}
		
		/// <summary>
		/// Plain construction with no symbol. A stored window model for this type supplies the
		/// layout; without one the default columns are built. The picker is then set to now.
		/// InitializeComponent must come first because every later step uses the controls it
		/// creates.
		/// </summary>
		public TradeHistory() : base()
		{
			try
			{
				InitializeComponent();
				CommonConstructorItems(null);
				SetInfoPanel();
				
				SvWindowData oSvData = AppMain.GetWindowModel(GetType());
				if(oSvData != null)
				{
					ApplyWindowData(oSvData, false);
				}
				else
				{
					InitGrid();
				
					SetDefaultParent();
				}
				
				SetWindowText();
				SetWindowHeader();
				PRI_oDtp.Dtp.Value = DateTime.Now;
			}
			catch (Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
			}
		}
		
		/// <summary>
		/// Same as the parameterless constructor, except that the attached flag is passed on to
		/// CommonConstructorItems.
		/// </summary>
		public TradeHistory(bool bAttached) : base()
		{
			try
			{
				InitializeComponent();
				CommonConstructorItems(bAttached);
				SetInfoPanel();
				
				SvWindowData oSvData = AppMain.GetWindowModel(GetType());
				if(oSvData != null)
				{
					ApplyWindowData(oSvData, false);
				}
				else
				{
					InitGrid();
				
					SetDefaultParent();
				}
				
				SetWindowText();
				SetWindowHeader();
				PRI_oDtp.Dtp.Value = DateTime.Now;
			}
			catch(Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
			}
		}
		
		/// <summary>
		/// Opens on a given symbol and exchange. When sSsboe is given it becomes the centre time
		/// and the window narrows to 10 seconds on each side; a non-numeric sSsboe throws in
		/// int.Parse, and the exception is logged, which skips the remaining steps. The stored
		/// model is applied with false, so it brings layout and interval only. Its interval, if
		/// present, therefore overrides the 10.
		/// </summary>
		public TradeHistory(string sSymbol, string sExchange, string sSsboe, bool bAttached) : base()
		{
			try
			{
				InitializeComponent();
				CommonConstructorItems(bAttached);
				SetInfoPanel();				
				
				PRI_sSymbol = sSymbol;
				PRI_sExchange = sExchange;
				PRI_sToken = AppMain.generateToken(sExchange, sSymbol);
				
				if (sSsboe != null)
				{
					PRI_iSsboe = int.Parse(sSsboe);
					PRI_oDtp.Dtp.Value = AppMain.GetPureDateTimeFromBOE(sSsboe);
					PRI_oNmInterval.Value = 10;
				}
				else
				{
					PRI_oDtp.Dtp.Value = DateTime.Now;
				}
				
				SvWindowData oSvData = AppMain.GetWindowModel(GetType());
				if(oSvData != null)
				{
					ApplyWindowData(oSvData, false);
				}
				else
				{
					InitGrid();
				
					SetDefaultParent();
				}
				
				SetWindowText();
				SetWindowHeader();
			}
			catch(Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
			}
		}
		
		/// <summary>
		/// save window creation
		/// </summary>
		public TradeHistory(SvWindowData oSvData, bool? bAttached, string sSaveKey = null) : base()
		{
			try
			{
				InitializeComponent();
				CommonConstructorItems(bAttached);
				SetInfoPanel();
				SetAsASavedWindow(sSaveKey, true);
				
				ApplyWindowData(oSvData, true);
				
				SetWindowText();
			}
			catch(Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
			}
		}
		
		/// <summary>
		/// Unclosed window creation
		/// </summary>
		public TradeHistory(SvWindowData oSvData) : base()
		{
			try
			{
				InitializeComponent();
				CommonConstructorItems(null);
				SetInfoPanel();
				
				ApplyWindowData(oSvData, true);				
				
				SetWindowText();
			}
			catch(Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
			}
		}
		
		/// <summary>
		/// usually overridden by all window, or for application pref title
		/// </summary>
		public override void SetWindowText()
		{
			try
			{						
				// Only a title that is unset or still equal to the default name is rebuilt, so a
				// title the user typed survives symbol changes. For example, a null title with
				// symbol ES becomes the default name followed by " - ES".
				if(PRI_sTitle == null || PRI_sTitle == GetWindowNameCover())
				{
					string sTitle = GetWindowNameCover();
					if (PRI_sSymbol != null)
					{
						sTitle += " - " + PRI_sSymbol;
					}
					
					PRI_sTitle = sTitle;
				}
				
				base.SetWindowText();
			}
			catch(Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
			}
		}
		
		public void SetWindowHeader()
		{
			try
			{		
				if (PRI_sSymbol != null && PRI_sExchange != null)
				{
					// Shows "symbol.exchange" and copies it into Tag. ProcessToken and
					// TxtSym_Validated compare the text against Tag to skip reloading an unchanged
					// symbol.
					PRI_oTxtSymbol.Text = PRI_sSymbol + "." + PRI_sExchange;
					PRI_oTxtSymbol.Tag = PRI_oTxtSymbol.Text;
				}
				else
				{
					PRI_oTxtSymbol.Text = null;
					PRI_oTxtSymbol.Tag = null;
				}
			}
			catch(Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
			}
		}
		
		protected override void ApplyWindowData(SvWindowData oSvData, bool bIsUnclosedWindow)
		{
			try
			{
				// The extended slot is read before the base call so that a wrong or missing type
				// throws before any base state changes; the exception is logged and the rest is
				// skipped.
				SvTradeHistoryData oSvDt = (SvTradeHistoryData)oSvData[SvWindowDataPos.ExtendedData];
				base.ApplyWindowData(oSvData, bIsUnclosedWindow);
					
				SvGridData oSvGrid = (SvGridData)oSvDt[SvTradeHistoryDataPos.Grid];
				// Column layout comes from the saved grid data. UpgradeColumns later adds any
				// columns that this data lacks.
				PRI_oGrid.InitGrid(oSvGrid, oSvData);
				
				// Symbol, exchange, centre time and scroll position are restored only for a
				// reopened window. The constructors that build from the stored window model pass
				// false, so they take only layout and interval.
				if(bIsUnclosedWindow)
				{
					if (oSvGrid[SvGridDataPos.ScrollPos] != null)
					{
						PRI_iSvScrollPos = (int)oSvGrid[SvGridDataPos.ScrollPos];
					}
					
					if(oSvDt[SvTradeHistoryDataPos.SsboeMid] != null)
					{
						PRI_oDtp.Dtp.Value = AppMain.GetPureDateTimeFromBOE((string)oSvDt[SvTradeHistoryDataPos.SsboeMid]);
						// The saved SsboeMid string is both shown in the picker and parsed into
						// PRI_iSsboe, matching the format GetExtendedData writes.
						PRI_iSsboe = int.Parse((string)oSvDt[SvTradeHistoryDataPos.SsboeMid]);
					}					
					PRI_sSymbol = (string)oSvDt[SvTradeHistoryDataPos.Symbol];
					PRI_sExchange = (string)oSvDt[SvTradeHistoryDataPos.Exchange];
					// The token is rebuilt from the restored pair, because ProcessData drops every
					// record while PRI_sToken is null.
					PRI_sToken = AppMain.generateToken((string)PRI_sExchange, (string)PRI_sSymbol);					
				}
				
				if(oSvDt[SvTradeHistoryDataPos.Interval] != null)
				{
					PRI_oNmInterval.Value = (int)oSvDt[SvTradeHistoryDataPos.Interval];	
				}
				
				
				SetWindowParams(oSvData);
			}
			catch(Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
			}
		}
		
		protected override void LoadIcons()
		{
			try
			{
				PRI_oImSearch.Images.Clear();
				PRI_oImSearch.Images.Add(new Icon(AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.search.ico")));
				
				PRI_oPnlHeader.BackgroundImage = (Image)new Bitmap (AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Images.Header.Header_Trade_History.png")) ;
				
				base.LoadIcons() ;
			} 
			catch(Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
			}					
		}
		
		private void BestEffortScroll()
		{
			try
			{
				// DataRows is indexed by insertion order, so the saved position only makes sense
				// if the grid was filled the same way. A hidden row, or an index beyond the row
				// count, leaves the scroll unchanged.
				if (PRI_oGrid.DataRows.Count > PRI_iSvScrollPos &&
						PRI_oGrid.DataRows[PRI_iSvScrollPos].Visible)
				{
					PRI_oGrid.FirstVisibleRow = PRI_oGrid.DataRows[PRI_iSvScrollPos];
				}
			}
			catch(Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
			}
		}
		
		public SvData GetExtendedData()
		{
			try
			{
				// Writes the fields that ApplyWindowData reads back, in the same slots. The picker
				// value is saved in the same time format GetList parses, so a reopened window
				// requests the same centre.
				SvTradeHistoryData oSvDat = new SvTradeHistoryData();
				
				oSvDat[SvTradeHistoryDataPos.Grid] = MainFrame.GetSvGridData(PRI_oGrid);				
				oSvDat[SvTradeHistoryDataPos.Symbol] = PRI_sSymbol;
				oSvDat[SvTradeHistoryDataPos.Exchange] = PRI_sExchange;
				oSvDat[SvTradeHistoryDataPos.SsboeMid] = OMMisc.OMgetFmtTime(PRI_oDtp.Dtp.Value, 7);
				oSvDat[SvTradeHistoryDataPos.Interval] = (int)PRI_oNmInterval.Value;
				
				return oSvDat;
			}
			catch(Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
				return null;
			}
		}
		
		/********************************************************************
		 * to get list from Server
		 ********************************************************************/
		private void GetList(string sSymbol, string sExchange, string sSsboeFrom, string sSsboeTo, bool bToday)
		{
			try
			{
				// Any pending history request is cancelled first, so replies from an earlier
				// symbol cannot land in the new cache.
				if (PRI_oRequest != null)
				{
					AppMain.PUB_oOmneConn.removeHisRequest(PRI_oRequest);
				}
				
				if (PRI_oWatches.Count > 0)
				{
					ChangeSubCount(WatchNature.UnSubscribe);
				}

				// Everything is cleared before the null check, so a call with a missing symbol or
				// bound still leaves an empty grid and no pending request.
				PRI_iRedRowStart = -1;
				PRI_iRedRowEnd = -1;
				
				PRI_oCache.Clear();
				PRI_oCacheBRD.Clear();
				PRI_oGrid.DataRows.Clear();
				
				if(sSymbol == null || sExchange == null || sSsboeFrom == null || sSsboeTo == null)
				{
					return;
				}					
				
				// The timer stays off during loading so live trades queue instead of mixing into a
				// half-filled grid. EnableButton turns it back on when the load ends.
				PRI_oTm.Enabled = false;
				// The search button stays disabled until EnableButton, which blocks overlapping
				// requests from this window.
				PRI_oTbnSearchIn.Enabled = false;
				InfoText = "Getting records...";
				
				OmneRequestInfo oReqInfo = new OmneRequestInfo();
				// A centre date of today uses one request name with bounds under keys 53002/53003;
				// any other date uses another request name with each bound under key 50100. Both
				// requests carry the symbol under 10100 and the exchange under 10101.
				if (bToday)
				{
					oReqInfo.PUB_sRequestName = "roth_trade";				
				}
				else
				{
					oReqInfo.PUB_sRequestName = "get_single_ticks";				
				}
					
				OmneRequestParams oParam = new OmneRequestParams();
				oParam.PUB_iMnmIdKey = 10100;
				oParam.PUB_sValue = sSymbol;
				oReqInfo.PUB_oRequestParams.Add(oParam);
				
				oParam = new OmneRequestParams();
				oParam.PUB_iMnmIdKey = 10101;
				oParam.PUB_sValue = sExchange;
				oReqInfo.PUB_oRequestParams.Add(oParam);
				
				if (bToday)
				{
					oParam = new OmneRequestParams();
					oParam.PUB_iMnmIdKey = 53002;
					oParam.PUB_sValue = sSsboeFrom;
					oReqInfo.PUB_oRequestParams.Add(oParam);
				
					oParam = new OmneRequestParams();
					oParam.PUB_iMnmIdKey = 53003;
					oParam.PUB_sValue = sSsboeTo;
					oReqInfo.PUB_oRequestParams.Add(oParam);
				}
				else
				{
					oParam = new OmneRequestParams();
					oParam.PUB_iMnmIdKey = 50100;
					oParam.PUB_sValue = sSsboeFrom;
					oReqInfo.PUB_oRequestParams.Add(oParam);
					
					oParam = new OmneRequestParams();
					oParam.PUB_iMnmIdKey = 50100;
					oParam.PUB_sValue = sSsboeTo;
					oReqInfo.PUB_oRequestParams.Add(oParam);
				}
				
				// A return value of 1 means the request was queued. Only then does the timing
				// start, the status text stay fixed, and the live subscription follow the Live
				// checkbox. Any other value only shows a failure text, and the button and timer
				// stay disabled.
				if (AppMain.PUB_oOmneConn.putHISRequest(oReqInfo, this, bToday, out PRI_oRequest) == 1)
				{
					PRI_iStartTime = StopWatch.MarkStart();
					DoNotResetInfo = true;
					
					EnDisLiveUpdates();
				}
				else
				{
					InfoText = "Getting failed...";
				}
			}
			catch(Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
			}		
		}
		
		protected override void WndProc(ref Message oMsg)
		{
			try
			{
				switch (oMsg.Msg)
				{
					// Message sent by the watch notify method. LParam holds a GCHandle to the
					// OMNM. The handle is freed here, after Target is read, so each allocation in
					// notify is released once; HandleData then runs on the UI thread.
					case 1026:
						GCHandle oHandle = (GCHandle)oMsg.LParam;
						OMNM oMnm = (OMNM)oHandle.Target;
						oHandle.Free();
						HandleData(oMnm);
						break;
					default:
						base.WndProc(ref oMsg);
						break;
				}
			}
			catch (Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
			}
		}
		
		private void HandleData(OMNM oMnm)
		{
			try
			{	
				MktHistoryData oData;

				// ProcessData returns null for records with no timestamp or when no token is set;
				// only complete records are queued for TmTick.
				oData = ProcessData(oMnm);
				if (oData != null)
				{
					PRI_oCacheBRD.Add(oData);
				}
			}
			catch(Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
			}
		}
		
		private void ChangeSubCount(WatchNature oWatch)
		{
			try
			{
				// Subscribing first drops every existing watch, so repeated calls, such as a
				// reload with Live checked, never leave duplicate subscriptions.
				if (oWatch == WatchNature.Subscribe)
				{
					WatchInfo oWatchInfo;
					if (PRI_sSymbol == null || PRI_sExchange == null)
					{
						return;
					}
					
					for (int i=0; i<PRI_oWatches.Count; i++)
					{
						AppMain.PUB_oOmneConn.UnSubscribeToBrd(PRI_oWatches[i]);
					}
					PRI_oWatches.Clear();

					// Two subscriptions for the same symbol and exchange, one on key 6 and one on
					// key 32, which ProcessData reads as trade price and volume. A null WatchInfo
					// is not kept.
					AppMain.PUB_oOmneConn.SubscribeToBrdU(new int [] {10100, 10101, 6}, new string [] {PRI_sSymbol, PRI_sExchange, null}, this, null, out oWatchInfo);
					if (oWatchInfo != null)
					{
						PRI_oWatches.Add(oWatchInfo);			
					}
	
					AppMain.PUB_oOmneConn.SubscribeToBrdU(new int [] {10100, 10101, 32}, new string [] {PRI_sSymbol, PRI_sExchange, null}, this, null, out oWatchInfo);
					if (oWatchInfo != null)
					{
						PRI_oWatches.Add(oWatchInfo);			
					}
				}
				else
				{		
					for (int i=0; i<PRI_oWatches.Count; i++)
					{
						AppMain.PUB_oOmneConn.UnSubscribeToBrd(PRI_oWatches[i]);
					}
					PRI_oWatches.Clear();
				}
			}
			catch(Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
			}		
		}
		
		/**********************************************************************
		 * Initialize Grid
		 **********************************************************************/
		private void InitGrid()
		{
			try
			{
				PRI_oGrid.BackColor = Color.White;
				PRI_oGrid.ForeColor = Color.Black;
				
				// Columns are cleared first, so calling this on a grid that already has columns,
				// as UpgradeColumns does, replaces the whole layout with the defaults.
				PRI_oGrid.FixedHeaderRows.Clear();
				PRI_oGrid.Columns.Clear();
				
				ColumnEx oCol;
				
				// Header row of height 28. InitEvents and InitCommonGrid take FixedHeaderRows[0]
				// as this column-manager row.
				MgrRow oMgr = new MgrRow();
				oMgr.Height = 28;
				PRI_oGrid.FixedHeaderRows.Add(oMgr);
				
				///////////////////////////////
				// Create the columns        //
				///////////////////////////////
				oCol = new ColumnEx("Date/Time");
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.DataComparer = new CompareDate();
				// Newest first by default. PopulateFromCache saves and restores whatever sort is
				// active at load time.
				oCol.SortDirection = SortDirection.Descending;
				oCol.Width = 159;
				PRI_oGrid.Columns.Add(oCol);
				
				oCol = new ColumnEx("Source Date (ccyymmdd)");
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.DataComparer = new CompareDate();
				oCol.Width = 80;
				// Visible false with DefaultVisibility false keeps the column hidden unless the
				// user or a saved layout shows it.
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
				PRI_oGrid.Columns.Add(oCol);
				
				oCol = new ColumnEx("JOP Date (ccyymmdd)");
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.DataComparer = new CompareDate();
				oCol.Width = 80;
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
				PRI_oGrid.Columns.Add(oCol);
				
				oCol = new ColumnEx("Date (ccyymmdd)");
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.DataComparer = new CompareDate();
				oCol.Width = 80;
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
				PRI_oGrid.Columns.Add(oCol);


				oCol = new ColumnEx("Source Time (hhmmss)");
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.DataComparer = new CompareDate();
				oCol.Width = 80;
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
				PRI_oGrid.Columns.Add(oCol);
				oCol = new ColumnEx("JOP Time (hhmmss)");
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.DataComparer = new CompareDate();
				oCol.Width = 80;
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
				PRI_oGrid.Columns.Add(oCol);
				oCol = new ColumnEx("Time (hhmmss)");
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.DataComparer = new CompareDate();
				oCol.Width = 80;
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
				PRI_oGrid.Columns.Add(oCol);
							
				oCol = new ColumnEx("Source ssboe");
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.DataComparer = new CompareDecimal();
				oCol.Width = 70;
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
				PRI_oGrid.Columns.Add(oCol);				
				oCol = new ColumnEx("JOP ssboe");
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.DataComparer = new CompareDecimal();
				oCol.Width = 70;
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
				PRI_oGrid.Columns.Add(oCol);
				oCol = new ColumnEx("ssboe");
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.DataComparer = new CompareDecimal();
				oCol.Width = 70;
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
				PRI_oGrid.Columns.Add(oCol);
				
				oCol = new ColumnEx("Source ns");
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.DataComparer = new CompareDecimal();
				oCol.Width = 70;
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
				PRI_oGrid.Columns.Add(oCol);
				oCol = new ColumnEx("JOP ns");
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.DataComparer = new CompareDecimal();
				oCol.Width = 70;
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
				PRI_oGrid.Columns.Add(oCol);
				// Receives the MicroSeconds value, the raw 50101 field before padding.
				oCol = new ColumnEx("µs");
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.DataComparer = new CompareDecimal();
				oCol.Width = 50;
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
				PRI_oGrid.Columns.Add(oCol);
				
				oCol = new ColumnEx("Trade Price");
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.DataComparer = new CompareDecimal();
				oCol.Width = 60;
				PRI_oGrid.Columns.Add(oCol);
				
				
				oCol = new ColumnEx("Trade Size");
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.DataComparer = new CompareDecimal();
				oCol.Width = 58;
				PRI_oGrid.Columns.Add(oCol);
				
				oCol = new ColumnEx("Volume");
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.DataComparer = new CompareDecimal();
				oCol.Width = 70;
				PRI_oGrid.Columns.Add(oCol);
				
				oCol = new ColumnEx("Buy/Sell");
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.Width = 50;
				PRI_oGrid.Columns.Add(oCol);
				
				// AddARow reads this cell's value, through MktHistoryData, to decide whether a row
				// is one of the user's own fills.
				oCol = new ColumnEx("Fill Id");
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.Width = 170;
				PRI_oGrid.Columns.Add(oCol);
				
				oCol = new ColumnEx("Net Change");
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.DataComparer = new CompareDecimal();
				oCol.Width = 55;
				PRI_oGrid.Columns.Add(oCol);
				
				oCol = new ColumnEx("% Change");
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.DataComparer = new CompareDecimal();
				oCol.Width = 50;
				PRI_oGrid.Columns.Add(oCol);

				oCol = new ColumnEx("Trade Condition");
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.Width = 100;
				PRI_oGrid.Columns.Add(oCol);

				oCol = new ColumnEx("Trade Condition Price");
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.DataComparer = new CompareDecimal();
				oCol.Width = 90;
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
				PRI_oGrid.Columns.Add(oCol);

				oCol = new ColumnEx("Trade Condition Size");
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.DataComparer = new CompareDecimal();
				oCol.Width = 90;
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
				PRI_oGrid.Columns.Add(oCol);

				oCol = new ColumnEx("Exchange Order Id");
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.Width = 125;
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
				PRI_oGrid.Columns.Add(oCol);

				oCol = new ColumnEx("Agressor Exchange Order Id");
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.Width = 125;
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
				PRI_oGrid.Columns.Add(oCol);

				oCol = new ColumnEx("VWAP");
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.Width = 62;
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
				oCol.DataComparer = new CompareDecimal();
				PRI_oGrid.Columns.Add(oCol);

				oCol = new ColumnEx("VWAP Long");
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.Width = 110;
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
				oCol.DataComparer = new CompareDecimal();
				PRI_oGrid.Columns.Add(oCol);

				oCol = new ColumnEx("Session Type");
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.HorizontalAlignment = HorizontalAlignment.Left;
				oCol.Width = 80;
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
				oCol.DataComparer = new CompareString();
				PRI_oGrid.Columns.Add(oCol);

				oCol = new ColumnEx("Consolidated Volume");
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.Width = 90;
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
				oCol.DataComparer = new CompareDecimal();
				PRI_oGrid.Columns.Add(oCol);

				oCol = new ColumnEx("Trading Venue");
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.HorizontalAlignment = HorizontalAlignment.Left;
				oCol.Width = 80;
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
				oCol.DataComparer = new CompareString();
				PRI_oGrid.Columns.Add(oCol);

				oCol = new ColumnEx("Tick");
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.HorizontalAlignment = HorizontalAlignment.Right;
				oCol.Width = 48;
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
				oCol.DataComparer = new CompareDecimal();
				PRI_oGrid.Columns.Add(oCol);

				//SaleConditions
				oCol = new ColumnEx("Sale Condition1");
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.HorizontalAlignment = HorizontalAlignment.Left;
				oCol.Width = 100;
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
				oCol.DataComparer = new CompareString();
				PRI_oGrid.Columns.Add(oCol);

				oCol = new ColumnEx("Sale Condition2");
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.HorizontalAlignment = HorizontalAlignment.Left;
				oCol.Width = 100;
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
				oCol.DataComparer = new CompareString();
				PRI_oGrid.Columns.Add(oCol);

				oCol = new ColumnEx("Sale Condition3");
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.HorizontalAlignment = HorizontalAlignment.Left;
				oCol.Width = 100;
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
				oCol.DataComparer = new CompareString();
				PRI_oGrid.Columns.Add(oCol);

				oCol = new ColumnEx("Sale Condition4");
				oCol.VerticalAlignment = VerticalAlignment.Center;
				oCol.HorizontalAlignment = HorizontalAlignment.Left;
				oCol.Width = 100;
				oCol.Visible = false;
				oCol.DefaultVisibility = false;
				oCol.DataComparer = new CompareString();
				PRI_oGrid.Columns.Add(oCol);
			}
			catch(Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
			}		
		}
		
		private void InitCommonGrid(GridEx oGrid)
		{
			try
			{
				// Called after UpgradeColumns so that the header row exists. The guard skips the
				// header colour when a grid has no fixed header rows.
				oGrid.Dock = DockStyle.Fill;
				
				if (oGrid.FixedHeaderRows.Count > 0)
				{
					oGrid.FixedHeaderRows[0].ForeColor = Color.Black;
				}
				
				oGrid.GridLineBackColor = Color.Transparent;
				oGrid.GridLineColor = Color.Gainsboro;
				oGrid.BorderStyle = BorderStyle.None;
				
				oGrid.ReadOnly = true;
				
				// The template is replaced before InitCommonEvents and the cell handlers in
				// InitEvents are set on it. Setting it after them would drop that setup.
				oGrid.DataRowTemplate = new CustomDataRow();
			}
			catch(Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
			}			
		}		
		
		/// <summary>
		/// event handlers
		/// </summary>
		private void TbTMButtonClick(object oSender, ToolBarButtonClickEventArgs oArgs)
		{
			try
			{
				ToolBarButton oButton = oArgs.Button;
				string sTag = oButton.ToolTipText;
				// The button's ToolTipText is used as the command key. Search forces a reload even
				// when the text is unchanged.
				switch (sTag)
				{
					case "Search":
						ProcessToken(PRI_oTxtSymbol.Text, true);
						break;
				}
			}
			catch (Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
			}
		}
		
		private void doSearch()
		{
			try
			{
				string sCtrlText;
				string [] sTokenArr;
				bool bInvalidToken = false;
				string sSymbol = null;
				string sExchange = null;

				sCtrlText = PRI_oTxtSymbol.Text;
				if (!MainFrame.IsEmpty(sCtrlText))
				{
					// Accepts only text that MainFrame.Split turns into exactly two non-empty
					// parts. Anything else marks the box dark red and keeps the current symbol.
					sTokenArr = MainFrame.Split(sCtrlText);
					if (sTokenArr.Length == 2)
					{
						sSymbol = sTokenArr[0];
						sExchange = sTokenArr[1];
						if (sSymbol.Length == 0 || sExchange.Length == 0)
						{
							bInvalidToken = true;
						}
					}
					else
					{
						bInvalidToken = true;
					}
				}
				else
				{
					bInvalidToken = true;
				}
				
				if (bInvalidToken)
				{
					PRI_oTxtSymbol.BackColor = Color.DarkRed;
					return;
				}
				else
				{
					PRI_oTxtSymbol.BackColor = SystemColors.Window;
				}
				
				//Connect and get the data
				PRI_sSymbol = sSymbol;
				PRI_sExchange = sExchange;
				
				GetList();
			}
			catch(Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
			}
		}
		
		/********************************************************************
		 * to get list from Server
		 ********************************************************************/
		private void GetList()
		{
			try
			{
				string sSsboe;
				int ssboeFrom, ssboeTo;
				
				// The picker time becomes the centre ssboe, and the window is that value plus and
				// minus the interval. For example, a centre of 1000000 with an interval of 300
				// gives bounds 999700 and 1000300.
				sSsboe = OMMisc.OMgetFmtTime(PRI_oDtp.Dtp.Value, 7);
				PRI_iSsboe = int.Parse(sSsboe);
				if(!PRI_bTitleUserDefined)
				{
					// Clearing the title lets SetWindowText rebuild it with the new symbol, unless
					// the user named the window.
					PRI_sTitle = null;
				}
				SetWindowText();
				SetWindowHeader();
				
				ssboeFrom = (int)(PRI_iSsboe - PRI_oNmInterval.Value);
				ssboeTo = (int)(PRI_iSsboe + PRI_oNmInterval.Value);
				
				// The today branch is chosen by comparing only the date parts of the picker and
				// the local clock.
				GetList(PRI_sSymbol, PRI_sExchange, ssboeFrom.ToString(), ssboeTo.ToString(), (PRI_oDtp.Dtp.Value.Date == DateTime.Now.Date));
			}
			catch(Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
			}
		}
		/********************************************************************
		 * to get list from Server END
		 ********************************************************************/
		
		protected override void UnSubscribeOnClose()
		{
			try
			{
				// Releases everything this window holds with the connection and the finder before
				// the base class closes. The timer is stopped so it cannot tick against a closing
				// grid.
				if (PRI_oRequest != null)
				{
					AppMain.PUB_oOmneConn.removeHisRequest(PRI_oRequest);
				}
				
				if (PRI_oWatches.Count > 0)
				{
					ChangeSubCount(WatchNature.UnSubscribe);
				}				
				
				PRI_oSymbolFinder.OnSymbolSearch -= new SymbolFinder.SymbolSearchHandler(OnSymbolSearch);
				
				PRI_oTm.Enabled = false;
				if (PRI_bTiedEvents)
				{
					PRI_bTiedEvents = false;
					
					PRI_oTxtSymbol.DragOver -= new DragEventHandler(TxtSym_DragOver);
					PRI_oTxtSymbol.DragDrop -= new DragEventHandler(TxtSym_DragDrop);
					PRI_oTxtSymbol.MouseDown -= new MouseEventHandler(TxtSym_MouseDown);
					PRI_oTxtSymbol.MouseUp -= new MouseEventHandler(TxtSym_MouseUp);
					PRI_oTxtSymbol.MouseMove -= new MouseEventHandler(TxtSym_MouseMove);				
					PRI_oTxtSymbol.Validated -= new System.EventHandler(TxtSym_Validated);
				}
			
				base.UnSubscribeOnClose();
				
			}
			catch(Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
			}
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool bDisposing )
		{
			try
			{
				// Disposes the designer container, which owns the tooltip, image list and timer.
				// The catch still disposes the base so the form's handle is released.
				if( bDisposing )
				{
					if(components != null)
					{
						components.Dispose();
					}
				}
				
				base.Dispose( bDisposing );
			}
			catch(Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
				base.Dispose( bDisposing );
			}
		}
		
		/// <summary>
		/// Designer layout. It fixes the default interval of 300 seconds and the 500 ms timer
		/// period, and wires Live to ChkLiveChanged, the symbol box keys and double-click, the
		/// search button and the form Load to FrmLoad.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(com.welteno.gallero.TradeHistory));
			this.PRI_oPnlGrid = new System.Windows.Forms.Panel();
			this.PRI_oDtp = new com.welteno.gallero.TimeControl();
			this.PRI_oPnlMiddle = new System.Windows.Forms.Panel();
			this.PRI_oTool = new System.Windows.Forms.ToolTip(this.components);
			this.PRI_oPnlBottom = new System.Windows.Forms.Panel();
			this.PRI_oChkLive = new System.Windows.Forms.CheckBox();
			this.PRI_oLbl5 = new System.Windows.Forms.Label();
			this.PRI_oNmInterval = new com.welteno.gallero.Numeric();
			this.PRI_oTxtSymbol = new com.welteno.gallero.TextBoxEx();
			this.PRI_oTbSearchIn = new System.Windows.Forms.ToolBar();
			this.PRI_oTbnSearchIn = new System.Windows.Forms.ToolBarButton();
			this.PRI_oImSearch = new System.Windows.Forms.ImageList(this.components);
			this.PRI_oLbl3 = new System.Windows.Forms.Label();
			this.PRI_oLbl2 = new System.Windows.Forms.Label();
			this.PRI_oLbl1 = new System.Windows.Forms.Label();
			this.PRI_oTm = new System.Windows.Forms.Timer(this.components);
			this.PRI_oPnlTop.SuspendLayout();
			this.PRI_oPnlToolbar.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpINT)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpBRD)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpRMS)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpDiv)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpHIS)).BeginInit();
			this.PRI_oPnlMiddle.SuspendLayout();
			this.PRI_oPnlBottom.SuspendLayout();
			this.SuspendLayout();
			// 
			// PRI_oTbSettings
			// 
			this.PRI_oTbSettings.Size = new System.Drawing.Size(430, 34);
			// 
			// PRI_oImTbButtons
			// 
			this.PRI_oImTbButtons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("PRI_oImTbButtons.ImageStream")));
			this.PRI_oImTbButtons.Images.SetKeyName(0, "");
			this.PRI_oImTbButtons.Images.SetKeyName(1, "");
			this.PRI_oImTbButtons.Images.SetKeyName(2, "");
			this.PRI_oImTbButtons.Images.SetKeyName(3, "");
			this.PRI_oImTbButtons.Images.SetKeyName(4, "");
			this.PRI_oImTbButtons.Images.SetKeyName(5, "");
			this.PRI_oImTbButtons.Images.SetKeyName(6, "");
			// 
			// PRI_oPnlTop
			// 
			this.PRI_oPnlTop.Size = new System.Drawing.Size(808, 40);
			// 
			// PRI_oPnlToolbar
			// 
			this.PRI_oPnlToolbar.Location = new System.Drawing.Point(216, 0);
			this.PRI_oPnlToolbar.Size = new System.Drawing.Size(592, 40);
			// 
			// PRI_oPnlHeader
			// 
			this.PRI_oPnlHeader.Size = new System.Drawing.Size(216, 40);
			// 
			// PRI_oSbMain
			// 
			this.PRI_oSbMain.Location = new System.Drawing.Point(0, 672);
			this.PRI_oSbMain.Size = new System.Drawing.Size(808, 22);
			// 
			// PRI_oLblSearchClose
			// 
			this.PRI_oLblSearchClose.Location = new System.Drawing.Point(-24, 10);
			// 
			// PRI_oPnlGrid
			// 
			this.PRI_oPnlGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PRI_oPnlGrid.Location = new System.Drawing.Point(0, 0);
			this.PRI_oPnlGrid.Name = "PRI_oPnlGrid";
			this.PRI_oPnlGrid.Size = new System.Drawing.Size(808, 582);
			this.PRI_oPnlGrid.TabIndex = 28;
			// 
			// PRI_oDtp
			// 
			this.PRI_oDtp.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oDtp.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oDtp.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oDtp.Location = new System.Drawing.Point(474, 14);
			this.PRI_oDtp.Name = "PRI_oDtp";
			this.PRI_oDtp.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PRI_oDtp.Size = new System.Drawing.Size(130, 22);
			this.PRI_oDtp.TabIndex = 2;
			// 
			// PRI_oPnlMiddle
			// 
			this.PRI_oPnlMiddle.Controls.Add(this.PRI_oPnlGrid);
			this.PRI_oPnlMiddle.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PRI_oPnlMiddle.Location = new System.Drawing.Point(0, 40);
			this.PRI_oPnlMiddle.Name = "PRI_oPnlMiddle";
			this.PRI_oPnlMiddle.Size = new System.Drawing.Size(808, 582);
			this.PRI_oPnlMiddle.TabIndex = 30;
			// 
			// PRI_oPnlBottom
			// 
			this.PRI_oPnlBottom.Controls.Add(this.PRI_oChkLive);
			this.PRI_oPnlBottom.Controls.Add(this.PRI_oLbl5);
			this.PRI_oPnlBottom.Controls.Add(this.PRI_oNmInterval);
			this.PRI_oPnlBottom.Controls.Add(this.PRI_oTxtSymbol);
			this.PRI_oPnlBottom.Controls.Add(this.PRI_oTbSearchIn);
			this.PRI_oPnlBottom.Controls.Add(this.PRI_oLbl3);
			this.PRI_oPnlBottom.Controls.Add(this.PRI_oLbl2);
			this.PRI_oPnlBottom.Controls.Add(this.PRI_oLbl1);
			this.PRI_oPnlBottom.Controls.Add(this.PRI_oDtp);
			this.PRI_oPnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.PRI_oPnlBottom.Location = new System.Drawing.Point(0, 622);
			this.PRI_oPnlBottom.Name = "PRI_oPnlBottom";
			this.PRI_oPnlBottom.Size = new System.Drawing.Size(808, 50);
			this.PRI_oPnlBottom.TabIndex = 0;
			// 
			// PRI_oChkLive
			// 
			this.PRI_oChkLive.AutoSize = true;
			this.PRI_oChkLive.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oChkLive.Location = new System.Drawing.Point(664, 15);
			this.PRI_oChkLive.Name = "PRI_oChkLive";
			this.PRI_oChkLive.Size = new System.Drawing.Size(92, 20);
			this.PRI_oChkLive.TabIndex = 4;
			this.PRI_oChkLive.Text = "Live Updates";
			this.PRI_oChkLive.UseVisualStyleBackColor = false;
			this.PRI_oChkLive.CheckedChanged += new System.EventHandler(this.ChkLiveChanged);
			// 
			// PRI_oLbl5
			// 
			this.PRI_oLbl5.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLbl5.Location = new System.Drawing.Point(384, 17);
			this.PRI_oLbl5.Name = "PRI_oLbl5";
			this.PRI_oLbl5.Size = new System.Drawing.Size(86, 14);
			this.PRI_oLbl5.TabIndex = 11;
			this.PRI_oLbl5.Text = "seconds  around";
			// 
			// PRI_oNmInterval
			// 
			this.PRI_oNmInterval.BackColor = System.Drawing.SystemColors.Control;
			this.PRI_oNmInterval.DecimalPlaces = 0;
			this.PRI_oNmInterval.FocusOnUpDown = false;
			this.PRI_oNmInterval.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
			this.PRI_oNmInterval.FormatString = null;
			this.PRI_oNmInterval.FormatText = false;
			this.PRI_oNmInterval.HandleMouseEnter = false;
			this.PRI_oNmInterval.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.PRI_oNmInterval.Location = new System.Drawing.Point(318, 14);
			this.PRI_oNmInterval.Name = "PRI_oNmInterval";
			this.PRI_oNmInterval.ReadOnly = false;
			this.PRI_oNmInterval.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PRI_oNmInterval.SelectAllOnEnter = false;
			this.PRI_oNmInterval.Size = new System.Drawing.Size(62, 22);
			this.PRI_oNmInterval.TabIndex = 1;
			this.PRI_oNmInterval.Value = new decimal(new int[] {
            300,
            0,
            0,
            0});
			// 
			// PRI_oTxtSymbol
			// 
			this.PRI_oTxtSymbol.AntiAlias = false;
			this.PRI_oTxtSymbol.BackColor = System.Drawing.SystemColors.Window;
			this.PRI_oTxtSymbol.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PRI_oTxtSymbol.IsNegative = false;
			this.PRI_oTxtSymbol.IsNumber = false;
			this.PRI_oTxtSymbol.IsReal = false;
			this.PRI_oTxtSymbol.Location = new System.Drawing.Point(94, 14);
			this.PRI_oTxtSymbol.Name = "PRI_oTxtSymbol";
			this.PRI_oTxtSymbol.SelectAllOnEnter = true;
			this.PRI_oTxtSymbol.Size = new System.Drawing.Size(180, 23);
			this.PRI_oTxtSymbol.TabIndex = 0;
			this.PRI_oTxtSymbol.Tag = "";
			this.PRI_oTxtSymbol.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TxtSymbolKeyDown);
			this.PRI_oTxtSymbol.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TxtSymbolMouseDown);
			// 
			// PRI_oTbSearchIn
			// 
			this.PRI_oTbSearchIn.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.PRI_oTbSearchIn.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.PRI_oTbnSearchIn});
			this.PRI_oTbSearchIn.ButtonSize = new System.Drawing.Size(32, 10);
			this.PRI_oTbSearchIn.Divider = false;
			this.PRI_oTbSearchIn.Dock = System.Windows.Forms.DockStyle.None;
			this.PRI_oTbSearchIn.DropDownArrows = true;
			this.PRI_oTbSearchIn.ImageList = this.PRI_oImSearch;
			this.PRI_oTbSearchIn.Location = new System.Drawing.Point(612, 4);
			this.PRI_oTbSearchIn.Name = "PRI_oTbSearchIn";
			this.PRI_oTbSearchIn.ShowToolTips = true;
			this.PRI_oTbSearchIn.Size = new System.Drawing.Size(42, 42);
			this.PRI_oTbSearchIn.TabIndex = 3;
			this.PRI_oTbSearchIn.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.TbTMButtonClick);
			// 
			// PRI_oTbnSearchIn
			// 
			this.PRI_oTbnSearchIn.ImageIndex = 0;
			this.PRI_oTbnSearchIn.Name = "PRI_oTbnSearchIn";
			this.PRI_oTbnSearchIn.ToolTipText = "Search";
			// 
			// PRI_oImSearch
			// 
			this.PRI_oImSearch.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("PRI_oImSearch.ImageStream")));
			this.PRI_oImSearch.TransparentColor = System.Drawing.Color.Transparent;
			this.PRI_oImSearch.Images.SetKeyName(0, "");
			this.PRI_oImSearch.Images.SetKeyName(1, "");
			// 
			// PRI_oLbl3
			// 
			this.PRI_oLbl3.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLbl3.Location = new System.Drawing.Point(440, 17);
			this.PRI_oLbl3.Name = "PRI_oLbl3";
			this.PRI_oLbl3.Size = new System.Drawing.Size(16, 14);
			this.PRI_oLbl3.TabIndex = 4;
			this.PRI_oLbl3.Text = "to";
			// 
			// PRI_oLbl2
			// 
			this.PRI_oLbl2.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLbl2.Location = new System.Drawing.Point(278, 17);
			this.PRI_oLbl2.Name = "PRI_oLbl2";
			this.PRI_oLbl2.Size = new System.Drawing.Size(36, 14);
			this.PRI_oLbl2.TabIndex = 2;
			this.PRI_oLbl2.Text = "during";
			// 
			// PRI_oLbl1
			// 
			this.PRI_oLbl1.BackColor = System.Drawing.Color.Transparent;
			this.PRI_oLbl1.Location = new System.Drawing.Point(16, 17);
			this.PRI_oLbl1.Name = "PRI_oLbl1";
			this.PRI_oLbl1.Size = new System.Drawing.Size(78, 14);
			this.PRI_oLbl1.TabIndex = 0;
			this.PRI_oLbl1.Text = "Fetch data for ";
			// 
			// PRI_oTm
			// 
			this.PRI_oTm.Interval = 500;
			this.PRI_oTm.Tick += new System.EventHandler(this.TmTick);
			// 
			// TradeHistory
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(808, 716);
			this.Controls.Add(this.PRI_oPnlMiddle);
			this.Controls.Add(this.PRI_oPnlBottom);
			this.Header = true;
			this.Name = "TradeHistory";
			this.Text = "Trade History";
			this.Load += new System.EventHandler(this.FrmLoad);
			this.Controls.SetChildIndex(this.PRI_oLblTPBR, 0);
			this.Controls.SetChildIndex(this.PRI_oLblPBO, 0);
			this.Controls.SetChildIndex(this.PRI_oPnlTop, 0);
			this.Controls.SetChildIndex(this.PRI_oSbMain, 0);
			this.Controls.SetChildIndex(this.PRI_oPnlBottom, 0);
			this.Controls.SetChildIndex(this.PRI_oPnlMiddle, 0);
			this.PRI_oPnlTop.ResumeLayout(false);
			this.PRI_oPnlToolbar.ResumeLayout(false);
			this.PRI_oPnlToolbar.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpINT)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpBRD)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpRMS)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpDiv)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PRI_oSbpHIS)).EndInit();
			this.PRI_oPnlMiddle.ResumeLayout(false);
			this.PRI_oPnlBottom.ResumeLayout(false);
			this.PRI_oPnlBottom.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		
		public void notify(OMNM oMnm, int iType, WatchInfo oWatch, object oContext)
		{
			try
			{
				long iCurSeqNum;
				
				// Both subscriptions can deliver the same broadcast message. A call that sees the
				// same stream sequence number as the previous one is dropped, so each message is
				// queued once.
				iCurSeqNum = AppMain.PUB_oOmneConn.GetBrdStreamSequenceNo();
				if(iCurSeqNum != PRI_iSeqNum)
				{
					PRI_iSeqNum = iCurSeqNum;
				}
				else
				{
					return;
				}
					
				// SendMessage blocks until WndProc has handled the message. Messages therefore
				// reach PRI_oCacheBRD in arrival order, and the GCHandle allocated here is always
				// freed there. No handle is allocated when the window has no handle.
				if (this.IsHandleCreated)
				{
					User32Local.SendMessage(Handle, 1026,
						IntPtr.Zero, (IntPtr)GCHandle.Alloc(oMnm));		
				}
			}
			catch (Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
			}
		}
		
		public void notify(OMRequest oOMReq, OMNM oMnm, object oContext)
		{
			try
			{
				string sSubType;
				int iResult;
				
				// Result 0 ends the request without adding rows, and only re-enables the controls.
				// Result -1 ends it and writes the cached records to the grid. Any other result is
				// a data message and is stored.
				iResult = AppMain.PUB_oCommonFuns.doInitialCheck(oMnm, oOMReq, out sSubType);
				if (iResult == 0)
				{
					AppMain.PUB_oOmneConn.removeHisRequest(oOMReq);
					EnableButton();
					return;
				}
				else if (iResult == -1)
				{
					AppMain.PUB_oOmneConn.removeHisRequest(oOMReq);
					PopulateFromCache();
					return;
				}
				
				StoreToCache(oMnm);
			}
			catch(Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
			}
		}
		
		private void EnableButton()
		{
			try
			{
				// Replies arrive off the UI thread. BeginInvoke queues the call without waiting,
				// and its exception is ignored when the form is already gone.
				if (PRI_oGrid.InvokeRequired)
				{
					try
					{
						BeginInvoke(new MethodInvoker(EnableButton));
					}
					catch
					{ }
					return;
				}
				// Also covers a closed window, where there is no grid to report on.
				if (!PRI_oGrid.IsHandleCreated)
				{return;}

				PRI_oTbnSearchIn.Enabled = true;
				// Turns the timer back on, so live records queued during the load start flowing
				// again.
				PRI_oTm.Enabled = true;
				DoNotResetInfo = false;
				// The status text reports the grid row count and the seconds since GetList
				// started, for example "1200 records found in 0.85 seconds.".
				InfoText = PRI_oGrid.DataRows.Count + " records found in " + StopWatch.MarkIntervalInSecondsInDouble(PRI_iStartTime).ToString("0.00") + " seconds.";
			}
			catch(Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
			}
		}
		
		private MktHistoryData ProcessData(OMNM oMnm)
		{
			try
			{
				MktHistoryData oData;
				string sTemp, sNanoSecs;
				bool bAdd = false;
	
				if (PRI_sToken == null)
				{
					return null;
				}
				
				oData = new MktHistoryData();
				
				// Each field is read only when present. Missing fields leave their slots unset,
				// and the grid cells show them empty.
				if (oMnm.OMgetFieldCount(6) > 0)
				{
					sTemp = oMnm.OMgetDataString(6,0);
					CalTick.GetInTickFormat(PRI_sToken, sTemp);
					oData[MktHistoryDataPos.TradePrice] = CalTick.GetInTickFormat(PRI_sToken, sTemp);
				}		
				if (oMnm.OMgetFieldCount(178) > 0)
				{
					sTemp = oMnm.OMgetDataString(178,0);
					oData[MktHistoryDataPos.TradeSize] = MarketDataStore.GetDisplayVolume(PRI_sToken, sTemp);
				}		
				if (oMnm.OMgetFieldCount(32) > 0)
				{
					sTemp = oMnm.OMgetDataString(32,0);
					oData[MktHistoryDataPos.Volume] = MarketDataStore.GetDisplayVolume(PRI_sToken, sTemp);
				}		
				if (oMnm.OMgetFieldCount(11) > 0)
				{
					sTemp = oMnm.OMgetDataString(11,0);
					oData[MktHistoryDataPos.NetChange] = CalTick.GetInTickFormat(PRI_sToken, sTemp);
				}				
				if (oMnm.OMgetFieldCount(56) > 0)
				{
					sTemp = oMnm.OMgetDataString(56,0);
					oData[MktHistoryDataPos.PercentChange] = sTemp;
				}
				
				// Only a record with both 50100 and 50101 is returned, because both the Date/Time
				// column and RemoveRRUpdates need the Timestamp built here.
				if (oMnm.OMgetFieldCount(50100) > 0 && oMnm.OMgetFieldCount(50101) > 0)
				{
					string sSsboe;
					DateTime oDate;
					
					sSsboe = oMnm.OMgetDataString(50100, 0);
					oDate = AppMain.GetPureDateTimeFromBOE(sSsboe);
					sNanoSecs = oMnm.OMgetDataString(50101, 0);
					
					bAdd = true;
					oData[MktHistoryDataPos.Date] = oDate.ToString("yyyyMMdd");
					oData[MktHistoryDataPos.Time] = oDate.ToString("HHmmss");
					oData[MktHistoryDataPos.UnixTime] = sSsboe;
					oData[MktHistoryDataPos.MicroSeconds] = sNanoSecs;
					// The Occurrence is decided here against the current PRI_iSsboe, so changing
					// the picker does not recolour rows until they are fetched again.
					oData[MktHistoryDataPos.Occurrence] = FindOccurrence(sSsboe);
					try
					{
						// Pads the fraction to six digits with leading zeros. For example, "4567"
						// gives 0.ToString("d2") = "00", so the value becomes "004567" and the
						// Timestamp ends in ".004567". Longer values are kept as they are.
						if (sNanoSecs != null && sNanoSecs.Length < 6)
						{
							sNanoSecs = 0.ToString("d" + ((6-sNanoSecs.Length).ToString())) + sNanoSecs;
						}
					}
					catch { }
					// RemoveRRUpdates parses this string with DateTime.Parse, so its format must
					// stay parseable.
					oData[MktHistoryDataPos.Timestamp] = oDate.ToString("yyyy-MM-dd HH:mm:ss") + "." + sNanoSecs;
				}

				if (oMnm.OMgetFieldCount(50400) > 0)
				{
					string sSsboe;
					DateTime oDate;
					
					sSsboe = oMnm.OMgetDataString(50400, 0);
					oDate = AppMain.GetPureDateTimeFromBOE(sSsboe);
					// 50404 is used when present. Otherwise 50401 gets three zeros appended, for
					// example "123" becomes "123000". With neither field, the value is empty.
					if (oMnm.OMgetFieldCount(50404) > 0)
					{
						sNanoSecs = oMnm.OMgetDataString(50404, 0);
					}
					else if (oMnm.OMgetFieldCount(50401) > 0)
					{
						sNanoSecs = oMnm.OMgetDataString(50401, 0) + "000";
					}
					else
					{
						sNanoSecs = string.Empty;
					}
					
					oData[MktHistoryDataPos.SDate] = oDate.ToString("yyyyMMdd");
					oData[MktHistoryDataPos.STime] = oDate.ToString("HHmmss");
					oData[MktHistoryDataPos.SUnixTime] = sSsboe;
					oData[MktHistoryDataPos.SNanoSeconds] = sNanoSecs;
				}
				
				if (oMnm.OMgetFieldCount(50600) > 0)
				{
					string sSsboe;
					DateTime oDate;
					
					sSsboe = oMnm.OMgetDataString(50600, 0);
					oDate = AppMain.GetPureDateTimeFromBOE(sSsboe);
					if (oMnm.OMgetFieldCount(50604) > 0)
					{
						sNanoSecs = oMnm.OMgetDataString(50604, 0);
					}
					else
					{
						sNanoSecs = string.Empty;
					}
					
					oData[MktHistoryDataPos.PDate] = oDate.ToString("yyyyMMdd");
					oData[MktHistoryDataPos.PTime] = oDate.ToString("HHmmss");
					oData[MktHistoryDataPos.PUnixTime] = sSsboe;
					oData[MktHistoryDataPos.PNanoSeconds] = sNanoSecs;
				}
				
				if (oMnm.OMgetFieldCount(49238) > 0)
				{
					oData[MktHistoryDataPos.ExchOrdId] = oMnm.OMgetDataString(49238,0);
				}

				if (oMnm.OMgetFieldCount(54641) > 0)
				{
					oData[MktHistoryDataPos.AggExchOrdId] = oMnm.OMgetDataString(54641,0);
				}
				
				if (oMnm.OMgetFieldCount(10311) > 0)
				{
					sTemp = oMnm.OMgetDataString(10311,0);
					oData[MktHistoryDataPos.FillId] = sTemp;
				}
				
				if (oMnm.OMgetFieldCount(12003) > 0)
				{
					sTemp = oMnm.OMgetDataString(12003,0);
					oData[MktHistoryDataPos.BuySell] = sTemp;
				}
				
				if (oMnm.OMgetFieldCount(54031) > 0)
				{
					sTemp = oMnm.OMgetDataString(54031,0);
					oData[MktHistoryDataPos.TradeCondPrice] = CalTick.GetInTickFormat(PRI_sToken, sTemp);
				}
				
				if (oMnm.OMgetFieldCount(54032) > 0)
				{
					sTemp = oMnm.OMgetDataString(54032,0);
					oData[MktHistoryDataPos.TradeCondSize] = MarketDataStore.GetDisplayVolume(PRI_sToken, sTemp);
				}
				
				if (oMnm.OMgetFieldCount(54377) > 0)
				{
					sTemp = oMnm.OMgetDataString(54377,0);
					oData[MktHistoryDataPos.TradeCondition] = sTemp;
				}
				
				if (oMnm.OMgetFieldCount(1379) > 0)
				{
					sTemp = oMnm.OMgetDataString(1379,0);
					oData[MktHistoryDataPos.Vwap] = CalTick.GetInTickFormat(PRI_sToken, sTemp);
				}
				
				if (oMnm.OMgetFieldCount(53629) > 0)
				{
					sTemp = oMnm.OMgetDataString(53629,0);
					oData[MktHistoryDataPos.VwapLong] = CalTick.GetInLFormat(PRI_sToken, sTemp);
				}
				
				if (oMnm.OMgetFieldCount(57165) > 0)
				{
					sTemp = oMnm.OMgetDataString(57165,0);
					oData[MktHistoryDataPos.SessionType] = sTemp;
				}
				
				if (oMnm.OMgetFieldCount(57166) > 0)
				{
					sTemp = oMnm.OMgetDataString(57166,0);
					oData[MktHistoryDataPos.ConsVolume] = MarketDataStore.GetDisplayVolume(PRI_sToken, sTemp);
				}
				
				if (oMnm.OMgetFieldCount(54569) > 0)
				{
					sTemp = oMnm.OMgetDataString(54569,0);
					oData[MktHistoryDataPos.TradingVenue] = sTemp;
				}
				
				if (oMnm.OMgetFieldCount(14) > 0)
				{
					oData[MktHistoryDataPos.TradeTick] = oMnm.OMgetDataString(14, 0);
				}
				
				if (oMnm.OMgetFieldCount(53294) > 0)
				{
					oData[MktHistoryDataPos.SC1] = oMnm.OMgetDataString(53294, 0);
				}
				
				if (oMnm.OMgetFieldCount(54891) > 0)
				{
					oData[MktHistoryDataPos.SC2] = oMnm.OMgetDataString(54891, 0);
				}
				
				if (oMnm.OMgetFieldCount(54892) > 0)
				{
					oData[MktHistoryDataPos.SC3] = oMnm.OMgetDataString(54892, 0);
				}
				
				if (oMnm.OMgetFieldCount(54893) > 0)
				{
					oData[MktHistoryDataPos.SC4] = oMnm.OMgetDataString(54893, 0);
				}
				
				if (bAdd)
				{
					return oData;
				}
				return null;
			}
			catch(Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);	
				return null;			
			}				
		}
		
		private void StoreToCache(OMNM oMnm)
		{
			try
			{
				MktHistoryData oData;
				
				// Once the cap is passed, further replies are ignored.
				if (PRI_oCache.Count > LIMIT)
				{
					return;
				}
				
				oData = ProcessData(oMnm);
				if (oData != null)
				{
					PRI_oCache.Add(oData);
					
					// When the cap is reached the request is cancelled and the grid is filled at
					// once, without waiting for the server to end the request. PRI_oRequest is set
					// to null so this happens only once.
					if (PRI_oCache.Count >= LIMIT && PRI_oRequest != null)
					{
						AppMain.PUB_oOmneConn.removeHisRequest(PRI_oRequest);
						PRI_oRequest = null;
						PopulateFromCache();
						EnableButton();
					}
				}
			}
			catch(Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
			}
		}
		
		private Occurrence FindOccurrence(string sSsboe)
		{
			try
			{
				// With no centre time, every trade counts as Future and gets the after-time
				// colour.
				if (PRI_iSsboe == 0)
				{
					return Occurrence.Future;
				}
				
				// A value that int.Parse cannot read is logged and treated as Future.
				int iSsboe = int.Parse(sSsboe);
				
				// Example with centre 1000: 999 is Past, 1000 is Present and 1001 is Future.
				if(iSsboe < PRI_iSsboe)
				{return Occurrence.Past;}
				else if(iSsboe > PRI_iSsboe)
				{return Occurrence.Future;}
				else
				{return Occurrence.Present;}
			}
			catch(Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);	
				return Occurrence.Future;
			}	
		}
		
		private void PopulateFromCache()
		{
			try
			{
				// Unlike EnableButton, this waits on the UI thread with Invoke, so the reply
				// thread does not go on until the grid is filled.
				if (PRI_oGrid.InvokeRequired)
				{
					try
					{
						Invoke(new MethodInvoker(PopulateFromCache));
					}
					catch
					{ }
					return;
				}
				if (!PRI_oGrid.IsHandleCreated)
				{return;}
				
				ArrayList oSorts = new ArrayList();				
				ArrayList oSortDirs = new ArrayList();
				string sLastRRTime = null;
				string sLastRRVol = null;
				
				InfoText = "Loading " + PRI_oCache.Count + " records...";
				// Pumps messages so the status text shows. Live messages handled during this only
				// queue into PRI_oCacheBRD, because the timer is still off.
				Application.DoEvents();
				
				// The active sort is saved and removed so rows are appended without re-sorting on
				// each add. It is restored after the loop.
				for (int i=0; i < PRI_oGrid.SortedColumns.Count; i++)
				{					
					oSorts.Add(PRI_oGrid.SortedColumns[i]);
					oSortDirs.Add(PRI_oGrid.SortedColumns[i].SortDirection == SortDirection.Ascending);
				}		
				PRI_oGrid.SortedColumns.Clear();
				
				PRI_oGrid.BeginInit();				
				
				if (PRI_oCache.Count > 0)
				{
					// The first cached record gives the time and volume that RemoveRRUpdates uses
					// to drop queued live records the history already covers.
					MktHistoryData oData = (MktHistoryData)PRI_oCache[0];
					
					sLastRRTime = (string)oData[MktHistoryDataPos.Timestamp];
					sLastRRVol = (string)oData[MktHistoryDataPos.Volume];
				}
				
				int iStartIndex;
				// At most LIMIT records are written. The cache is walked from its last record to
				// its first.
				if (PRI_oCache.Count > LIMIT)
				{iStartIndex = (LIMIT - 1);}
				else
				{iStartIndex = PRI_oCache.Count - 1;}
				
				for (int i = iStartIndex; i >= 0; i--)
				{
					MktHistoryData oData = (MktHistoryData)PRI_oCache[i];										
					AddARow(oData);
				}

				PRI_oCache.Clear();
				
				//Sort by all keys again
				for (int i=0; i < oSorts.Count; i++)
				{					
					PRI_oGrid.SortedColumns.Add((Column)oSorts[i], (bool)oSortDirs[i]);
				}			
				oSortDirs.Clear();
				oSorts.Clear();
				
				PRI_oGrid.EndInit();
				
				// A saved scroll position wins once and is then cleared. Otherwise the view is
				// centred on the Past/Present range.
				if (PRI_iSvScrollPos != -1)
				{
					BestEffortScroll();
					PRI_iSvScrollPos = -1;
				}
				else
				{
					DoPositionRed();
				}
				
				EnableButton();
				
				// Skipped when the history was empty or its first record has no volume, so every
				// queued live record is kept.
				if (sLastRRTime != null && sLastRRVol != null)
				{
					RemoveRRUpdates(sLastRRTime, sLastRRVol);
				}
				
				//to remove current selection
				PRI_oGrid.CurrentCell = null;
				PRI_oGrid.CurrentRow = null;
				PRI_oGrid.SelectedRows.Clear();
				
				// Sets the timer on again, as EnableButton does, in case EnableButton returned
				// early.
				PRI_oTm.Enabled = true;
			}
			catch(Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
			}
		}
		
		private void RemoveRRUpdates(string sLastRRTime, string sLastRRVol)
		{
			try
			{
				MktHistoryData oData;
				DateTime oLastRRTime;
				DateTime oDateTime;
				double dLastRRVol;
				
				oLastRRTime = DateTime.Parse(sLastRRTime);
				System.Double.TryParse(sLastRRVol, out dLastRRVol);
				
				// Walks the live queue from the front. Records older than the history time are
				// removed. Records at the same time are removed only when their volume parses
				// equal to the history volume. The first later record stops the scan. For example,
				// with a history time of 10:00:05.000100 and volume 500, a queued 10:00:05.000100
				// record with volume 500 is removed, and one with volume 510 stops nothing but is
				// kept.
				for(int j=0; j < PRI_oCacheBRD.Count; j++)
				{
					oData = (MktHistoryData)PRI_oCacheBRD[j];
					oDateTime = DateTime.Parse((string)oData[MktHistoryDataPos.Timestamp]);
					
					if (oLastRRTime > oDateTime)
					{
						PRI_oCacheBRD.RemoveAt(j);
						// Steps back one after RemoveAt so the next record, which has moved into
						// slot j, is not skipped.
						j--;
						continue;
					}
					else if (oLastRRTime == oDateTime)
					{
						string sTemp;
						
						sTemp = (string)oData[MktHistoryDataPos.Volume];
						if (!string.IsNullOrEmpty(sTemp))
						{
							if (double.Parse(sTemp) == dLastRRVol)
							{
								PRI_oCacheBRD.RemoveAt(j);
								j--;
							}
						}
						continue;
					}
					
					break;
				}
			}
			catch(Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
			}
		}

		private DataRow AddARow(MktHistoryData oData)
		{
			try
			{
				DataRow oDataRow;
				Row oFirstVisibleRow, oCurrentRow;
				Occurrence oOccurrence;
				
				// The first visible row and current row are saved before AddNew and restored
				// afterwards, so adding rows does not move the user's view or selection.
				oFirstVisibleRow = PRI_oGrid.FirstVisibleRow;
				oCurrentRow = PRI_oGrid.CurrentRow;
				
				oDataRow = PRI_oGrid.DataRows.AddNew();
				
				oDataRow.Cells["Trade Price"].Value = oData[MktHistoryDataPos.TradePrice];
				oDataRow.Cells["Trade Size"].Value = oData[MktHistoryDataPos.TradeSize];
				oDataRow.Cells["Volume"].Value = oData[MktHistoryDataPos.Volume];
				oDataRow.Cells["Net Change"].Value = oData[MktHistoryDataPos.NetChange];
				oDataRow.Cells["% Change"].Value = oData[MktHistoryDataPos.PercentChange];
				oDataRow.Cells["Date (ccyymmdd)"].Value = oData[MktHistoryDataPos.Date];
				oDataRow.Cells["Time (hhmmss)"].Value = oData[MktHistoryDataPos.Time];
				oDataRow.Cells["µs"].Value = oData[MktHistoryDataPos.MicroSeconds];
				oDataRow.Cells["ssboe"].Value = oData[MktHistoryDataPos.UnixTime];
				oDataRow.Cells["Date/Time"].Value = oData[MktHistoryDataPos.Timestamp];
				oDataRow.Cells["Fill Id"].Value = oData[MktHistoryDataPos.FillId];
				oDataRow.Cells["Buy/Sell"].Value = oData[MktHistoryDataPos.BuySell];
				oDataRow.Cells["Trade Condition"].Value = oData[MktHistoryDataPos.TradeCondition];

				oDataRow.Cells["Source Date (ccyymmdd)"].Value = oData[MktHistoryDataPos.SDate];
				oDataRow.Cells["Source Time (hhmmss)"].Value = oData[MktHistoryDataPos.STime];
				oDataRow.Cells["Source ns"].Value = oData[MktHistoryDataPos.SNanoSeconds];
				oDataRow.Cells["Source ssboe"].Value = oData[MktHistoryDataPos.SUnixTime];

				oDataRow.Cells["JOP Date (ccyymmdd)"].Value = oData[MktHistoryDataPos.PDate];
				oDataRow.Cells["JOP Time (hhmmss)"].Value = oData[MktHistoryDataPos.PTime];
				oDataRow.Cells["JOP ns"].Value = oData[MktHistoryDataPos.PNanoSeconds];
				oDataRow.Cells["JOP ssboe"].Value = oData[MktHistoryDataPos.PUnixTime];

				oDataRow.Cells["Exchange Order Id"].Value = oData[MktHistoryDataPos.ExchOrdId];
				oDataRow.Cells["Agressor Exchange Order Id"].Value = oData[MktHistoryDataPos.AggExchOrdId];
				oDataRow.Cells["VWAP"].Value = oData[MktHistoryDataPos.Vwap];
				oDataRow.Cells["VWAP Long"].Value = oData[MktHistoryDataPos.VwapLong];
				oDataRow.Cells["Session Type"].Value = oData[MktHistoryDataPos.SessionType];
				oDataRow.Cells["Consolidated Volume"].Value = oData[MktHistoryDataPos.ConsVolume];
				oDataRow.Cells["Trading Venue"].Value = oData[MktHistoryDataPos.TradingVenue];
				oDataRow.Cells["Tick"].Value = oData[MktHistoryDataPos.TradeTick];
				oDataRow.Cells["Sale Condition1"].Value = oData[MktHistoryDataPos.SC1];
				oDataRow.Cells["Sale Condition2"].Value = oData[MktHistoryDataPos.SC2];
				oDataRow.Cells["Sale Condition3"].Value = oData[MktHistoryDataPos.SC3];
				oDataRow.Cells["Sale Condition4"].Value = oData[MktHistoryDataPos.SC4];
				oDataRow.Cells["Trade Condition Price"].Value = oData[MktHistoryDataPos.TradeCondPrice] as string;
				oDataRow.Cells["Trade Condition Size"].Value = oData[MktHistoryDataPos.TradeCondSize] as string;

				oOccurrence = (Occurrence)oData[MktHistoryDataPos.Occurrence];
				string sFill = oData[MktHistoryDataPos.FillId] as string;
				switch (oOccurrence)
				{
					case Occurrence.Past:
						oDataRow.BackColor = AppMain.PUB_oGlobalOptions.TradedBeforeTimeColor;
						
						if (PRI_iRedRowStart == -1)
						{
							PRI_iRedRowStart = oDataRow.Index;
							PRI_iRedRowEnd = oDataRow.Index;
						}
						else if(PRI_iRedRowEnd == -1)
						{
							if (oDataRow.Index > 0)
							{
								PRI_iRedRowEnd = oDataRow.Index - 1;
							}
							else
							{
								PRI_iRedRowEnd = 0;
							}							
						}						
						break;
						
					case Occurrence.Present:
						oDataRow.BackColor = AppMain.PUB_oGlobalOptions.TradedAtTimeColor;
						if (PRI_iRedRowStart == -1)
						{
							PRI_iRedRowStart = oDataRow.Index;
						}
						break;
						
					default:
						oDataRow.BackColor = AppMain.PUB_oGlobalOptions.TradedAfterTimeColor;
						break;
				}
				
				Color oColor;
				// A match with one of the user's own fills overrides the time colour with bold
				// text and the buy or sell colour, and also changes the Occurrence stored in Tag.
				if (IsItOurFill(sFill, oData[MktHistoryDataPos.TradePrice] as string, out oColor, ref oOccurrence))
				{
					oDataRow.Font = new Font(oDataRow.Font, FontStyle.Bold);
					oDataRow.BackColor = oColor;
				}				
				
				oDataRow.Tag = oOccurrence;
				
				// EndEdit commits the row to the grid. The cell values above are set before it.
				oDataRow.EndEdit();
				
				oDataRow.IsSelected = false;
				
				if (oCurrentRow == null)
				{
					PRI_oGrid.CurrentRow = null;
					PRI_oGrid.CurrentCell = null;
				}
				
				if (oFirstVisibleRow != null && PRI_oGrid.FirstVisibleRow != oFirstVisibleRow)
				{
					PRI_oGrid.FirstVisibleRow = oFirstVisibleRow;
				}
				
				return oDataRow;
			}
			catch(Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
				return null;
			}
		}
		
		private bool IsItOurFill(string sFill, string sPrice, out Color oColor, ref Occurrence oOccurrence)
		{
			oColor = Color.Empty;
			
			FillRecord oFillRecord;
			string sTemp;
			
			try
			{
				if (MainFrame.IsEmpty(sFill))
				{
					return false;
				}
				
				// The fill store maps a fill id to a SortedList whose keys are looked up again as
				// fill records. A missing id, a list of another type, or an empty list all mean no
				// match.
				if (!AppMain.PUB_oFillStore.PUB_oFills.ContainsKey(sFill))
				{
					return false;
				}
				
				SortedList oList;
				oList = AppMain.PUB_oFillStore.PUB_oFills[sFill] as SortedList;
				if (oList == null)
				{
					return false;
				}
				
				if (oList.Count == 0)
				{
					return false;
				}
				
				for (int i=0; i < oList.Count; i++)
				{
					if (AppMain.PUB_oFillStore.Contains(oList.GetKey(i) as string, out oFillRecord))
					{
						// A record matches only when its field 52 equals this window's token and
						// its field 11, formatted to ticks, is the same string as the row's trade
						// price. The first match wins, and a field 31 of "B" gives the buy colour;
						// any other value gives the sell colour.
						if (oFillRecord.Get(52) == PRI_sToken)
						{							
							sTemp = CalTick.GetInTickFormat(PRI_sToken, oFillRecord.Get(11));
							if (sTemp == sPrice)
							{
								if (oFillRecord.Get(31) == "B")
								{
									oColor = AppMain.PUB_oGlobalOptions.BuyColor;
									oOccurrence = Occurrence.FillBuy;
								}
								else
								{
									oColor = AppMain.PUB_oGlobalOptions.SellColor;
									oOccurrence = Occurrence.FillSell;
								}
								return true;
							}
						}
					}
				}
				
				
				return false;
			}
			catch(Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
				return false;
			}
		}
		
		private void BnCloseClick(object oSender, EventArgs oArgs)
		{
			try
			{
				Close();
			}
			catch(Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
			}
		}
		
		private void UpgradeColumns()
		{
			try
			{			
				ColumnEx oCol;
				// Brings a column set restored from saved data up to the full set InitGrid builds.
				// It adds only the columns that are missing, and keeps the user's widths and order
				// for the rest.
				if (PRI_oGrid.Columns.IndexOf("Trade Condition") == -1)
				{
					oCol = new ColumnEx("Trade Condition");
					oCol.VerticalAlignment = VerticalAlignment.Center;
					oCol.Width = 100;
					PRI_oGrid.Columns.Add(oCol);
				}

				// Without this column the saved layout is discarded and the defaults are rebuilt,
				// because InitGrid clears all columns first.
				if (PRI_oGrid.Columns.IndexOf("Source Date (ccyymmdd)") == -1)
				{
					InitGrid();
				}
				
				if (PRI_oGrid.Columns.IndexOf("VWAP") == -1)
				{
					oCol = new ColumnEx("VWAP");
					oCol.VerticalAlignment = VerticalAlignment.Center;
					oCol.HorizontalAlignment = HorizontalAlignment.Right;
					oCol.Width = 62;
					oCol.Visible = false;
					oCol.DefaultVisibility = false;
					oCol.DataComparer = new CompareDecimal();
					PRI_oGrid.Columns.Add(oCol);

					oCol = new ColumnEx("VWAP Long");
					oCol.VerticalAlignment = VerticalAlignment.Center;
					oCol.HorizontalAlignment = HorizontalAlignment.Right;
					oCol.Width = 110;
					oCol.Visible = false;
					oCol.DefaultVisibility = false;
					oCol.DataComparer = new CompareDecimal();
					PRI_oGrid.Columns.Add(oCol);
				}
				
				if (PRI_oGrid.Columns.IndexOf("Session Type") == -1)
				{
					oCol = new ColumnEx("Session Type");
					oCol.VerticalAlignment = VerticalAlignment.Center;
					oCol.HorizontalAlignment = HorizontalAlignment.Left;
					oCol.Width = 80;
					oCol.Visible = false;
					oCol.DefaultVisibility = false;
					oCol.DataComparer = new CompareString();
					PRI_oGrid.Columns.Add(oCol);

					oCol = new ColumnEx("Consolidated Volume");
					oCol.VerticalAlignment = VerticalAlignment.Center;
					oCol.HorizontalAlignment = HorizontalAlignment.Right;
					oCol.Width = 90;
					oCol.Visible = false;
					oCol.DefaultVisibility = false;
					oCol.DataComparer = new CompareDecimal();
					PRI_oGrid.Columns.Add(oCol);

					oCol = new ColumnEx("Trading Venue");
					oCol.VerticalAlignment = VerticalAlignment.Center;
					oCol.HorizontalAlignment = HorizontalAlignment.Left;
					oCol.Width = 80;
					oCol.Visible = false;
					oCol.DefaultVisibility = false;
					oCol.DataComparer = new CompareString();
					PRI_oGrid.Columns.Add(oCol);

					oCol = new ColumnEx("Tick");
					oCol.VerticalAlignment = VerticalAlignment.Center;
					oCol.HorizontalAlignment = HorizontalAlignment.Right;
					oCol.Width = 48;
					oCol.Visible = false;
					oCol.DefaultVisibility = false;
					oCol.DataComparer = new CompareDecimal();
					PRI_oGrid.Columns.Add(oCol);
				}

				if (PRI_oGrid.Columns.IndexOf("Sale Condition1") == -1)
				{
					oCol = new ColumnEx("Sale Condition1");
					oCol.VerticalAlignment = VerticalAlignment.Center;
					oCol.HorizontalAlignment = HorizontalAlignment.Left;
					oCol.Width = 100;
					oCol.Visible = false;
					oCol.DefaultVisibility = false;
					oCol.DataComparer = new CompareString();
					PRI_oGrid.Columns.Add(oCol);

					oCol = new ColumnEx("Sale Condition2");
					oCol.VerticalAlignment = VerticalAlignment.Center;
					oCol.HorizontalAlignment = HorizontalAlignment.Left;
					oCol.Width = 100;
					oCol.Visible = false;
					oCol.DefaultVisibility = false;
					oCol.DataComparer = new CompareString();
					PRI_oGrid.Columns.Add(oCol);

					oCol = new ColumnEx("Sale Condition3");
					oCol.VerticalAlignment = VerticalAlignment.Center;
					oCol.HorizontalAlignment = HorizontalAlignment.Left;
					oCol.Width = 100;
					oCol.Visible = false;
					oCol.DefaultVisibility = false;
					oCol.DataComparer = new CompareString();
					PRI_oGrid.Columns.Add(oCol);

					oCol = new ColumnEx("Sale Condition4");
					oCol.VerticalAlignment = VerticalAlignment.Center;
					oCol.HorizontalAlignment = HorizontalAlignment.Left;
					oCol.Width = 100;
					oCol.Visible = false;
					oCol.DefaultVisibility = false;
					oCol.DataComparer = new CompareString();
					PRI_oGrid.Columns.Add(oCol);
				}


				if (PRI_oGrid.Columns.IndexOf("Trade Condition Price") == -1)
				{
					oCol = new ColumnEx("Trade Condition Price");
					oCol.VerticalAlignment = VerticalAlignment.Center;
					oCol.HorizontalAlignment = HorizontalAlignment.Right;
					oCol.Width = 90;
					oCol.Visible = false;
					oCol.DefaultVisibility = false;

					// The two condition columns are placed right after Trade Condition, both in
					// the collection and in visible order. When Trade Condition is missing they
					// are appended at the end.
					int iIndex = PRI_oGrid.Columns.IndexOf("Trade Condition");
					if (iIndex != -1)
					{
						PRI_oGrid.Columns.Insert(iIndex + 1, oCol);

						oCol.VisibleIndex = iIndex + 1;
					}
					else
					{
						PRI_oGrid.Columns.Add(oCol);
					}

					oCol = new ColumnEx("Trade Condition Size");
					oCol.VerticalAlignment = VerticalAlignment.Center;
					oCol.HorizontalAlignment = HorizontalAlignment.Right;
					oCol.DataComparer = new CompareDecimal();
					oCol.Width = 90;
					oCol.Visible = false;
					oCol.DefaultVisibility = false;

					if (iIndex != -1)
					{
						PRI_oGrid.Columns.Insert(iIndex + 2, oCol);

						oCol.VisibleIndex = iIndex + 2;
					}
					else
					{
						PRI_oGrid.Columns.Add(oCol);
					}
				}

				if (PRI_oGrid.Columns.IndexOf("µs") == -1)
				{
					InitGrid();
				}


				// Display titles are set after all columns exist. The column names stay unchanged,
				// because AddARow writes cells by name.
				PRI_oGrid.Columns["Buy/Sell"].Title = "Bought/Sold";
				PRI_oGrid.Columns["Date (ccyymmdd)"].Title = "Welteno Date (ccyymmdd)";
				PRI_oGrid.Columns["Time (hhmmss)"].Title = "Welteno Time (hhmmss)";
				PRI_oGrid.Columns["µs"].Title = "Welteno µs";
				PRI_oGrid.Columns["ssboe"].Title = "Welteno ssboe";
			}
			catch (Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
				// Any failure above, for example a title set on a column that is still missing,
				// falls back to the full default layout.
				ClearColumns(PRI_oGrid);
				InitGrid();
			}
		}
		
		private void ClearColumns(GridEx oGd)
		{
			try
			{
				oGd.FixedHeaderRows.Clear();
				oGd.Columns.Clear();
			}
			catch(Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
			}
		}

		private void InitEvents()
		{
			try
			{
				// UpgradeColumns runs first so that every column ChangeDefaults and the Date/Time
				// lookup below ask for by name exists.
				UpgradeColumns();
				
				ChangeDefaults();
				
				InitCommonGrid(PRI_oGrid);
				// InitGrid makes header row 0 a column-manager row. Its height is forced to 28
				// only when no saved settings exist.
				ColumnManagerRow oCmRow = PRI_oGrid.FixedHeaderRows[0] as ColumnManagerRow;
				if (!PRI_bIsSvSDataExists)
					oCmRow.Height = 28; 
				
				// A zero interval is allowed, which makes both request bounds equal to the centre
				// time.
				PRI_oNmInterval.Nm.Minimum = 0;
				
				PRI_oPnlTop.BackgroundImage = new Bitmap (AppMain.PUB_oAssembly.GetManifestResourceStream("gallero.src.com.welteno.gallero.Resources.background.jpg")) ;
				
				PRI_oPnlMiddle.BackgroundImage = PRI_oPnlTop.BackgroundImage;
				PRI_oPnlBottom.BackgroundImage = PRI_oPnlTop.BackgroundImage;
				
				PRI_oGrid.BackgroundImage = PRI_oPnlTop.BackgroundImage;
				PRI_oGrid.BackgroundImageStyle = ImageStyle.Tile;
				PRI_oGrid.BackColor = AppMain.PUB_oGlobalOptions.BorrowableColor;
				
				InitCommonEvents(PRI_oGrid.DataRowTemplate);
				
				// Handlers are attached to the template's cells, from which added rows are built.
				// They give the first-column divider and double-click centring.
				foreach(Cell oCell in PRI_oGrid.DataRowTemplate.Cells)
				{
					oCell.Paint += new GridPaintEventHandler(oCellZero_Paint);
					
					oCell.MouseDown += new MouseEventHandler(oCell_MouseDown);
				}
				
				ColumnEx oCol = PRI_oGrid.Columns["Date/Time"] as ColumnEx;
				// The Date/Time title carries the time zone text, kept separately in BaseText and
				// AdditionalText.
				oCol.Title = "Welteno Date/Time" + StringTable.TIMEZONE;
				oCol.BaseText = "Welteno Date/Time";
				oCol.AdditionalText = StringTable.TIMEZONE;

				PRI_oDtp.MouseWheel += new MouseEventHandler(DtMouseWheel);
				
				PRI_oGrid.Init();
				
				PRI_oPnlGrid.Controls.Add(PRI_oGrid);
				
				AddToGrids(PRI_oGrid);

				foreach (ColumnManagerCell oCell in oCmRow.Cells)
				{
					oCell.VerticalAlignment = VerticalAlignment.Bottom;
					oCell.HorizontalAlignment = HorizontalAlignment.Center;
				}
				
				PRI_oTxtSymbol.AllowDrop = true;
				PRI_oTxtSymbol.DragOver += new DragEventHandler(TxtSym_DragOver);
				PRI_oTxtSymbol.DragDrop += new DragEventHandler(TxtSym_DragDrop);
				PRI_oTxtSymbol.MouseDown += new MouseEventHandler(TxtSym_MouseDown);
				PRI_oTxtSymbol.MouseUp += new MouseEventHandler(TxtSym_MouseUp);
				PRI_oTxtSymbol.MouseMove += new MouseEventHandler(TxtSym_MouseMove);				
				PRI_oTxtSymbol.Validated += new System.EventHandler(TxtSym_Validated);
				// Marks the handlers as attached, so UnSubscribeOnClose detaches them only once.
				PRI_bTiedEvents = true;
			}
			catch(Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
			}
		}
		
		private void InitCommonEvents(CellRow oRow)
		{
			try
			{
				oRow.Height = 20;
				// Row height 20 here is the row height DoPositionRed later reads from the first
				// data row.
				oRow.BackColor = AppMain.PUB_oGlobalOptions.BorrowableColor;
				
				oRow.VerticalAlignment = VerticalAlignment.Center;
			}
			catch(Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
			}
		}

		private void AfterPopulateList()
		{
			try
			{
				if (PRI_iSvScrollPos != -1)
				{
					BestEffortScroll();
					PRI_iSvScrollPos = -1;
				}
			}
			catch(Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
			}
		}
		
		protected override void CommonInit()
		{
			try
			{
				InitEvents();
				
				base.CommonInit();
			}
			catch (Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
			}
		}
		
		private void FrmLoad(object oSender, EventArgs oArgs)
		{
			try
			{
				// Grid setup runs on Load, after the constructor has applied saved data.
				CommonInit();
				// The finder's reply handler is attached before any lookup is sent, so the reply
				// is not missed.
				PRI_oSymbolFinder = new SymbolFinder(true); 
				PRI_oSymbolFinder.OnSymbolSearch += new SymbolFinder.SymbolSearchHandler(OnSymbolSearch);
				
				PRI_oTxtSymbol.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
				PRI_oTxtSymbol.AutoCompleteSource = AutoCompleteSource.CustomSource;
				PRI_oTxtSymbol.AutoCompleteCustomSource = MarketDataStore.GetSuggestions();
				
				// A token not yet in the market store is looked up first, and the load starts from
				// OnSymbolSearch. Otherwise the load starts at once; with no symbol GetList only
				// clears the grid.
				if (PRI_sToken != null && !AppMain.PUB_oMarketStore.Contains(PRI_sToken))
				{
					PRI_oSymbolFinder.FindSymbol(PRI_sSymbol, PRI_sExchange, null, false, false);
				}
				else
				{
					GetList();
				}
			}
			catch (Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
			}
		}
		
		private void oCellZero_Paint(object oSender, GridPaintEventArgs oArgs)
		{
			try
			{
				// Only cells of the first visible column paint a one-pixel bar in VtColor at x =
				// -2, along the cell's full height.
				if ((oSender as Cell).ParentColumn.VisibleIndex == 0)
				{
					oArgs.Graphics.FillRectangle(new SolidBrush(PRI_oGrid.VtColor), -2, 0, 1, oArgs.ClientRectangle.Height + 2);
				}
			}
			catch(Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
			}
		}
		
		public override void UpdateSettings()
		{
			try
			{
				DataRow oRow;
				int i;
				
				// Recolours every row from the Occurrence stored in its Tag, so colour option
				// changes apply without fetching again. Rows with no Tag keep their colour.
				for (i=0; i < PRI_oGrid.DataRows.Count; i++)
				{
					oRow = PRI_oGrid.DataRows[i];
					if (oRow.Tag != null)
					{
						switch ((Occurrence)oRow.Tag)
						{
							case Occurrence.FillBuy:
								
								oRow.BackColor = AppMain.PUB_oGlobalOptions.BuyColor;
								
								break;
								
							case Occurrence.FillSell:
								
								oRow.BackColor = AppMain.PUB_oGlobalOptions.SellColor;
								
								break;
								
							case Occurrence.Past:
								
								oRow.BackColor = AppMain.PUB_oGlobalOptions.TradedBeforeTimeColor;
								break;
								
							case Occurrence.Present:
								
								oRow.BackColor = AppMain.PUB_oGlobalOptions.TradedAtTimeColor;
								break;
								
							default:
								
								oRow.BackColor = AppMain.PUB_oGlobalOptions.TradedAfterTimeColor;
								break;
						}
					}
				}
			}
			catch(Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
			}
		}
		
		/// <summary>
		/// Wheel movement is turned into Up/Down key presses sent to the picker, which takes focus first.
		/// </summary>
		private void DtMouseWheel (object oSender, MouseEventArgs oArgs)
		{
			try
			{
				PRI_oDtp.Dtp.Focus();
				// Each wheel event sends one key, whatever the size of Delta, and a zero Delta
				// counts as down.
				if (oArgs.Delta > 0)
				{
					SendKeys.Send("{UP}");
				}
				else
				{
					SendKeys.Send("{DOWN}");
				}
			}
			catch {}
		}
		
		private void ChangeDefaults()
		{
			try
			{
				// Display names for the sale condition columns. Errors, such as a missing column,
				// are ignored so they never stop InitEvents.
				PRI_oGrid.Columns["Sale Condition1"].Title = "Settlement Method";
				PRI_oGrid.Columns["Sale Condition2"].Title = "Trade Thru Price Exemption";
				PRI_oGrid.Columns["Sale Condition3"].Title = "Late Trading Indicator";
				MainFrame.ChangeColumnName(PRI_oGrid, "Agressor Exchange Order Id", "Aggressor Exchange Order Id");
			}
			catch { }
		}
		
		public static bool IsControlDown() 
		{
			try
			{
				return ((Control.ModifierKeys & Keys.Control) != 0);
			}
			catch { return false; }
		}
		
		private void TxtSym_DragOver(object oSender, DragEventArgs oArgs)
		{
			try
			{
				// Only DragDropData is accepted. A null token or the "Invalid Symbol.." token
				// shows the no-drop cursor.
				if(!oArgs.Data.GetDataPresent(typeof(DragDropData)))
				{
					oArgs.Effect = DragDropEffects.None;
					return;
				}
				
				DragDropData oDroped = (DragDropData)oArgs.Data.GetData(typeof(DragDropData));				
				if(oDroped.Token == null || (string)oDroped.Token == "Invalid Symbol..")
				{
					oArgs.Effect = DragDropEffects.None;
					return;
				}
				oArgs.Effect = DragDropEffects.Move;
			}
			catch(Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
			}
		}
		
		private void TxtSym_DragDrop(object oSender, DragEventArgs oArgs)
		{
			try
			{
				if(!oArgs.Data.GetDataPresent(typeof(DragDropData)))
				{
					oArgs.Effect = DragDropEffects.None;
					return;
				}
				
				DragDropData oDroped = (DragDropData)oArgs.Data.GetData(typeof(DragDropData));					
				if(oDroped.Token == null || (string)oDroped.Token == "Invalid Symbol..")
				{
					oArgs.Effect = DragDropEffects.None;
					return;
				}
				
				// The entered text is loaded with a forced reload, so dropping the same symbol
				// again still fetches it. A drop with no entered text is accepted but loads
				// nothing.
				if (oDroped.EnteredSym != null) ProcessToken(oDroped.EnteredSym, true);
			}			
			catch(Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
			}
			
		}
		
		private void TxtSym_MouseMove(object oSender, MouseEventArgs oArgs)
		{
			try
			{
				// A drag starts only with a symbol loaded, Ctrl held and the left button down.
				if(!MainFrame.IsEmpty(PRI_sSymbol) && IsControlDown() && oArgs.Button == MouseButtons.Left)
				{
					HandleTxtDragMouseMove(new Point(oArgs.X, oArgs.Y));
				}
			}
			catch(Exception oE)
			{	
				AppMain.PUB_oCommonFuns.addToLog(oE);
			}
		}

		private bool HandleTxtDragMouseMove(Point oPoint)
		{
			try
			{
				if(PRI_oMouseLocation != Point.Empty)
				{
					// Needs a press point from TxtSym_MouseDown and a move of more than 3 pixels
					// on either axis. The press point is cleared first, so one press starts at
					// most one drag.
					if(Math.Abs(PRI_oMouseLocation.X - oPoint.X) > 3 || Math.Abs(PRI_oMouseLocation.Y - oPoint.Y) > 3)
					{
						PRI_oMouseLocation = Point.Empty;
						
						DragDropData oDD = new DragDropData(PRI_sSymbol, PRI_sExchange, PRI_sSymbol + AppMain.PUB_oGlobalOptions.SymbolSeparator + PRI_sExchange, PRI_sToken, 0, this.Handle.ToInt32());						
						PRI_oTxtSymbol.DoDragDrop(oDD, DragDropEffects.Move);
						return true;
					}
				}
				return false;
			}
			catch(Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
				return false;
			}
		}
		
		private void TxtSym_MouseDown(object oSender, MouseEventArgs oArgs)
		{
			try
			{
				// Only a single left click arms a drag. A double click opens the contract dialog
				// instead.
				if(oArgs.Button == MouseButtons.Left && oArgs.Clicks == 1)
				{
					PRI_oMouseLocation = new Point(oArgs.X, oArgs.Y);
				}
			}
			catch(Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
			}
		}
		
		private void TxtSym_MouseUp(object oSender, MouseEventArgs oArgs)
		{
			try
			{
				PRI_oMouseLocation = Point.Empty;
			}
			catch(Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
			}
		}

		private void TxtSymbolKeyDown(object oSender, KeyEventArgs oArgs)
		{
			try
			{
				// Enter loads only when the text differs from Tag, unlike the search button, which
				// always reloads.
				if (oArgs.KeyCode == Keys.Return)
				{
					ProcessToken(PRI_oTxtSymbol.Text, false);
				}
			}
			catch(Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
			}
		}
		
		private void ProcessToken(string sTokenText, bool bForceUpdate)
		{
			try
			{
				string sSymbol = string.Empty;
				string sExchange = string.Empty;
				string sToken = string.Empty;
				bool bInvalidToken = false;
				
				// Without force, text equal to Tag means the symbol is already loaded. The text is
				// then left alone and the grid keeps its rows.
				if (!bForceUpdate && PRI_oTxtSymbol.Tag as string == sTokenText)
				{
					return;
				}
				
				// The current symbol, title and grid are cleared before parsing, so even invalid
				// input leaves an empty grid. The live queue and the pending request stay until
				// the next GetList.
				ClearScreen();
				
				PRI_oTxtSymbol.Tag = PRI_oTxtSymbol.Text;
				if(!MainFrame.IsEmpty(sTokenText))
				{
					string [] sTokenArr = MainFrame.Split(sTokenText);
					if(sTokenArr.Length == 2)
					{
						sSymbol = sTokenArr[0];
						sExchange = sTokenArr[1];
						if(sSymbol.Length == 0 || sExchange.Length == 0)
						{
							bInvalidToken = true;
						}
					}
					else
					{
						bInvalidToken = true;
					}
				}
				else
				{
					InfoText = string.Empty;
				}
				
				if(!bInvalidToken && !MainFrame.IsEmpty(sTokenText))
				{
					sToken = AppMain.generateToken(sExchange, sSymbol);
				}
				
				// Empty text resets the box to its normal colour. Bad input turns it dark red. A
				// token unknown to the market store starts a single finder lookup.
				if(MainFrame.IsEmpty(sTokenText))
				{
					ResetScreen(bInvalidToken);
				}
				else if(bInvalidToken)
				{
					ResetScreen(bInvalidToken);
				}
				else if(MainFrame.IsEmpty(sToken))
				{
					ResetScreen(bInvalidToken);
				}
				else if(AppMain.PUB_oMarketStore.Contains(sToken))
				{
					if(!PRI_bTitleUserDefined)
					{
						PRI_sTitle = null;
					}
					
					PRI_sSymbol = sSymbol;
					PRI_sToken = sToken;
					PRI_sExchange = sExchange;
					
					ResetScreen(bInvalidToken);
					
					GetList();
				}
				else 
				{
					if (!PRI_bSymRqSent)
					{
						PRI_bSymRqSent = true;

						PRI_oSymbolFinder.FindSymbol(sSymbol, sExchange, null, true, false);
					}

				}

			}
			catch(Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
			}
		}
		
		private void ResetScreen(bool bInvalid)
		{
			try
			{
				if (bInvalid)
				{
					PRI_oTxtSymbol.BackColor = Color.DarkRed;
				}
				else
				{
					PRI_oTxtSymbol.BackColor = SystemColors.Window;
				}
			}
			catch(Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
			}
		}
		
		private void ClearScreen()
		{
			try
			{
				PRI_sToken = null;
				PRI_sSymbol = null;
				PRI_sExchange = null;
				
				if(!PRI_bTitleUserDefined)
				{
					PRI_sTitle = null;
				}
				
				PRI_iRedRowStart = -1;
				PRI_iRedRowEnd = -1;
				
				SetWindowText();
				
				PRI_oGrid.DataRows.Clear();
			}
			catch(Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
			}
		}
		
		private void OnSymbolSearch(string sToken, object oContext)
		{
			try
			{
				OnSymbolSearch(sToken);
			}
			catch(Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
			}
		}
		
		private void OnSymbolSearch(string sToken)
		{
			try
			{
				// Finder replies can come after the window has closed, and those are ignored.
				if (PRI_oGrid.IsHandleCreated == false || this.IsDisposed == true || this.Disposing == true)
				{return;}
				
				PRI_bSymRqSent = false;
				
				// A null token means the lookup found nothing, so the box turns dark red. The
				// pending flag is still cleared, so a new lookup can be sent.
				if (sToken == null)
				{
					ResetScreen(true);
					return;
				}
				
				ResetScreen(false);

				AddContract(sToken);
			}
			catch(Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
			}
		}
		
		private void AddContract(string sToken)
		{
			try
			{
				MarketRecord oMr;
				// Exchange and symbol are taken from the market record, slots 0 and 1, not from
				// the typed text. A token missing from the store is ignored.
				if (AppMain.PUB_oMarketStore.Contains(sToken, out oMr))
				{
					PRI_sToken = sToken;
					PRI_sExchange = oMr.Get(0);
					PRI_sSymbol = oMr.Get(1);
					
					GetList();
				}
			}
			catch (Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
			}
		}
		
		private void TxtSymbolMouseDown(object oSender, MouseEventArgs oArgs)
		{
			try
			{
				if (oArgs.Button == MouseButtons.Left && oArgs.Clicks == 2)
				{
					ShowAddContract();
				}
			}
			catch(Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
			}
		}
		
		private void ShowAddContract()
		{
			try
			{
				AddContract oContract = new AddContract();
				oContract.Owner = this;
				// The dialog's choice goes through OnSymbolSearch, the same path as a finder
				// reply.
				oContract.OnSelectSymbol = new AddContract.SelectSymbol(OnSymbolSearch);
				oContract.Select();
				oContract.Focus();
				oContract.Show();
			}
			catch (Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
			}
		}

		private void TxtSym_Validated(object oSender, System.EventArgs oArgs)
		{
			try
			{
				// Leaving the box reloads only when the text was changed since the last load.
				if (PRI_oTxtSymbol.Tag as string != PRI_oTxtSymbol.Text)
				{
					ProcessToken(PRI_oTxtSymbol.Text, false);
				}
			}
			catch(Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
			}
		}
		
		private void DoPositionRed()
		{
			try
			{
				double iDisplayCenter;
				int iDataCount, iStartIndex;
				double iVisibleRowCount = 30.0;

				iDataCount = PRI_oGrid.DataRows.Count;
				// Centres the view on the red range, indexed by insertion. The row height comes
				// from the first data row, or 30 when empty. For example, with start 400, end 400,
				// a grid height of 628 and a header of 28 at 20 px per row, 30 rows fit, so the
				// first visible row becomes 400 - 15 = 385.
				iDisplayCenter = (double)(PRI_iRedRowStart + PRI_iRedRowEnd)/2;
				
				if( PRI_oGrid.DataRows!= null && iDataCount > 0)
				{
					iVisibleRowCount = PRI_oGrid.DataRows[0].Height;
				}
				
				double iCanFit = (PRI_oGrid.Height - PRI_oGrid.FixedHeaderRows[0].Height) / iVisibleRowCount;
				
				iStartIndex = (int) Math.Round(iDisplayCenter - iCanFit / 2.0);
				// A negative result, for example when the range is near the top or unset at -1,
				// leaves the scroll where it is.
				if (iStartIndex < 0)
				{return;}
				if( iStartIndex >=0 && iStartIndex < iDataCount )
				{
					PRI_oGrid.FirstVisibleRow = PRI_oGrid.DataRows[iStartIndex];
				}
			}
			catch(Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
			}
		}
		
		private void oCell_MouseDown(object oSender, MouseEventArgs oArgs)
		{
			try
			{
				// Double-clicking any data cell re-centres on the red range.
				if (oArgs.Button == MouseButtons.Left && oArgs.Clicks == 2)
				{
					DoPositionRed();
				}
			}
			catch(Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
			}
		}
		
		private void ChkLiveChanged(object oSender, EventArgs oArgs)
		{
			try
			{
				EnDisLiveUpdates();
			}
			catch(Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
			}
		}
		
		private void EnDisLiveUpdates()
		{
			try
			{
				// Follows the checkbox at once. Checking it before a symbol is set subscribes
				// nothing, because ChangeSubCount needs symbol and exchange.
				if (PRI_oChkLive.Checked)
				{
					ChangeSubCount(WatchNature.Subscribe);
				}
				else
				{
					ChangeSubCount(WatchNature.UnSubscribe);
				}
			}
			catch(Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
			}
		}
		
		private void TmTick(object oSender, EventArgs oArgs)
		{
			try
			{
				MktHistoryData oData;
				bool bTop;
				int iDelCount;
				
				// Checked before rows are added: the view is kept at the top only if the user was
				// already within the first four sorted rows.
				bTop = CanBringIntoView();
				
				// Trims the lowest-index rows so that the grid plus the queue stays within LIMIT.
				// For example, with 50000 rows and 20 queued, iDelCount is 20 and rows are removed
				// until 49980 remain, then the 20 are added back up to 50000.
				iDelCount = (PRI_oGrid.DataRows.Count + PRI_oCacheBRD.Count) - LIMIT;
				if (iDelCount > 0)
				{
					while (PRI_oGrid.DataRows.Count + iDelCount > LIMIT)
					{
						PRI_oGrid.DataRows[0].Remove();
					}
				}
				
				// Queued live rows are added in arrival order. The queue is then emptied, so each
				// record is added once.
				for(int i=0; i < PRI_oCacheBRD.Count; i++)
				{
					oData = (MktHistoryData)PRI_oCacheBRD[i];
					AddARow(oData);					
				}
				PRI_oCacheBRD.Clear();
				
				if (bTop)
				{
					// Re-shows the first sorted row after the additions. With the default
					// descending Date/Time sort, that is the newest trade.
					PRI_oGrid.GetSortedDataRows(false)[0].BringIntoView();
				}
			}
			catch(Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
			}
		}
		
		private bool CanBringIntoView()
		{
			try
			{
				Xceed.Grid.Collections.ReadOnlyDataRowList oDrs;
				bool bResult = false;
				
				oDrs = PRI_oGrid.GetSortedDataRows(false);
				// Looks only at the first four sorted rows, indices 0 to 3. A grid with no rows
				// gives false.
				for(int i=0; i < oDrs.Count; i++)
				{
					if(PRI_oGrid.FirstVisibleRow == oDrs[i])
					{
						bResult = true;
						break;
					}
					if(i >= 3)
					{
						break;
					}
				}
				
				return bResult;
			}
			catch(Exception oE)
			{
				AppMain.PUB_oCommonFuns.addToLog(oE);
				return false;
			}
		}
	}
}
