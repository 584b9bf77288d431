using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using AxSTOCKCHARTXLib;
using Xceed.Grid;

namespace com.welteno.gallero
{
    /// <summary>
    /// The chart window's data box, hosted on the chart: one row per bar figure (date, time, open,
    /// high, low, close, volume, trades, VWAP, and the contract volume when that volume type is on)
    /// and one column each for the first bar, the last bar, the bar under the cursor and the bar
    /// being built in real time (RLT). Bars are read from the chart window's own bar list, so the
    /// box always shows what the chart holds. The Time Left row counts down the real-time bar of a
    /// time chart.
    /// </summary>
    public class PriceInfoEx : com.welteno.Phoenix
    {
        public readonly string FIRST = "First";
        public readonly string LAST = "Last";
        public readonly string CURR = "Cursor";
        public readonly string RLT = "Real Time";

        private const string FIELD = "Field";
        private const string R_DATE = "Date", R_TIME = "Time", R_OPEN = "Open", R_HIGH = "High", R_LOW = "Low",
                             R_CLOSE = "Close", R_VOLUME = "Volume", R_CONVOL = "Con. Volume", R_TRADES = "Trades",
                             R_VWAP = "VWAP", R_TIMELEFT = "Time Left";

        private GridEx PRI_oGrid;
        private AxStockChartX PRI_oChart;
        private List<BarData> PRI_oData;
        private BarData PRI_oPropBar;
        private TimeBars PRI_oOwner;
        private string PRI_sSeries;
        private string PRI_sQFmt = "0.00";
        private bool PRI_bSavedData;
        private bool PRI_bCompact;
        private bool PRI_bSpecialLoad;
        private bool PRI_bCustomLB;
        private bool? PRI_bConVolume;
        private ChartType PRI_oChartType = ChartType.TimeBar;
        private int PRI_iIntervalSecs = 60;
        private DateTime PRI_oBarStart = DateTime.Now;

        public PriceInfoEx()
        {
            try
            {
                InitializeComponent();
                SetSeriesGridData();
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        public GridEx GetGrid()
        {
            return PRI_oGrid;
        }

        /// <summary>
        /// True once a saved grid layout has been applied, so the default layout is not built again.
        /// </summary>
        public bool IsSavedDataExists
        {
            get { return PRI_bSavedData; }
        }

        /// <summary>
        /// In compact mode only the price rows are shown.
        /// </summary>
        public bool CompactMode
        {
            get { return PRI_bCompact; }
            set { ToggleCompact(value, true); }
        }

        public Color GridBackColor
        {
            get { return PRI_oGrid.BackColor; }
            set { PRI_oGrid.BackColor = value; BackColor = value; }
        }

        public Color GridForeColor
        {
            get { return PRI_oGrid.ForeColor; }
            set { PRI_oGrid.ForeColor = value; }
        }

        public void SetChart(AxStockChartX oChart, List<BarData> oData, BarData oPropBar, TimeBars oOwner)
        {
            PRI_oChart = oChart;
            PRI_oData = oData;
            PRI_oPropBar = oPropBar;
            PRI_oOwner = oOwner;
        }

        public void SetPropBar(BarData oPropBar)
        {
            PRI_oPropBar = oPropBar;
        }

        public void SetSeriesNames(string sSeries, string sQFmt)
        {
            PRI_sSeries = sSeries;
            if (!string.IsNullOrEmpty(sQFmt))
            {
                PRI_sQFmt = sQFmt;
            }
        }

        public void SetChartType(ChartType oType)
        {
            PRI_oChartType = oType;
            ShowRow(R_TIMELEFT, !PRI_bCompact && PRI_oChartType == ChartType.TimeBar && !PRI_bCustomLB);
        }

        public void SetInterval(int iInterval, bool bSecond)
        {
            PRI_iIntervalSecs = Math.Max(1, bSecond ? iInterval : iInterval * 60);
        }

        public void SetCustomLB(bool bCustomLB)
        {
            PRI_bCustomLB = bCustomLB;
            SetChartType(PRI_oChartType);
        }

        /// <summary>
        /// Daily bars have no time of day, so the Time row is hidden for them.
        /// </summary>
        public void SetDailyBarTitles(bool bDaily)
        {
            ShowRow(R_TIME, !bDaily && !PRI_bCompact);
        }

        /// <summary>
        /// Shows the contract volume row for true or false (the volume type), hides it for null.
        /// </summary>
        public void EnDisConVolume(bool? bCon)
        {
            PRI_bConVolume = bCon;
            ShowRow(R_CONVOL, bCon.HasValue && !PRI_bCompact);
        }

        public void SpecialLoad(bool bSpecial)
        {
            PRI_bSpecialLoad = bSpecial;
        }

        public void ToggleCompact(bool bCompact, bool bForce)
        {
            if (PRI_bCompact == bCompact && !bForce)
            {
                return;
            }
            PRI_bCompact = bCompact;
            foreach (string sRow in new string[] { R_DATE, R_TIME, R_VOLUME, R_TRADES, R_VWAP })
            {
                ShowRow(sRow, !bCompact);
            }
            EnDisConVolume(PRI_bConVolume);
            SetChartType(PRI_oChartType);
        }

        public void RestartCounting()
        {
            PRI_oBarStart = DateTime.Now;
        }

        /// <summary>
        /// Called every second: shows how long the real-time bar of a time chart has left.
        /// </summary>
        public void OnTime(string sTime)
        {
            try
            {
                if (PRI_oChartType != ChartType.TimeBar || PRI_bCustomLB)
                {
                    return;
                }
                int iLeft = PRI_iIntervalSecs - (int)(DateTime.Now - PRI_oBarStart).TotalSeconds;
                if (iLeft < 0)
                {
                    iLeft = 0;
                }
                SetCell(R_TIMELEFT, RLT, TimeSpan.FromSeconds(iLeft).ToString());
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Fills the first and last columns again from the bar list, and with bAll the real-time
        /// column too.
        /// </summary>
        public void Recalculate(bool bAll)
        {
            try
            {
                int iCount = PRI_oData == null ? 0 : PRI_oData.Count;
                PopulateValues(iCount > 0 ? 1 : -1, FIRST);
                PopulateValues(iCount > 0 ? iCount : -1, LAST);
                if (bAll)
                {
                    PopulateValues(-1, RLT);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        public void ClearEverything()
        {
            foreach (string sColumn in new string[] { FIRST, LAST, CURR, RLT })
            {
                FillColumn(sColumn, null);
            }
        }

        /// <summary>
        /// Recolours the price rows with the chart's up and down colours.
        /// </summary>
        public void UpdateWickColor()
        {
            try
            {
                if (PRI_oChart == null)
                {
                    return;
                }
                GetRow(R_HIGH).ForeColor = PRI_oChart.UpColor;
                GetRow(R_LOW).ForeColor = PRI_oChart.DownColor;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Shows bar iRecord (1-based, as the chart numbers its records) in column sColumn. -1 fills
        /// the real-time column from the bar being built and clears any other column; -2 clears.
        /// </summary>
        public void PopulateValues(int iRecord, string sColumn)
        {
            try
            {
                BarData oBar = null;
                if (iRecord == -1 && sColumn == RLT)
                {
                    oBar = PRI_oPropBar;
                }
                else if (iRecord >= 1 && PRI_oData != null && iRecord <= PRI_oData.Count)
                {
                    oBar = PRI_oData[iRecord - 1];
                }
                FillColumn(sColumn, oBar);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        public SvGridData GetSeriesGridData()
        {
            return MainFrame.GetSvGridData(PRI_oGrid);
        }

        /// <summary>
        /// Builds the default layout: the field column, the four bar columns and one row per figure.
        /// </summary>
        public void SetSeriesGridData()
        {
            try
            {
                PRI_oGrid.Columns.Clear();
                PRI_oGrid.DataRows.Clear();
                AddColumn(FIELD, 70);
                AddColumn(FIRST, 70);
                AddColumn(LAST, 70);
                AddColumn(CURR, 70);
                AddColumn(RLT, 70);
                foreach (string sRow in new string[] { R_DATE, R_TIME, R_OPEN, R_HIGH, R_LOW, R_CLOSE, R_VOLUME, R_CONVOL, R_TRADES, R_VWAP, R_TIMELEFT })
                {
                    Xceed.Grid.DataRow oRow = PRI_oGrid.DataRows.AddNew();
                    oRow.Cells[FIELD].Value = sRow;
                    oRow.Tag = sRow;
                    oRow.EndEdit();
                }
                ShowRow(R_CONVOL, false);
                SetChartType(PRI_oChartType);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Applies a saved layout of the columns (widths, order, visibility, colours).
        /// </summary>
        public void SetSeriesGridData(SvGridData oGridData, SvWindowData oWindowData)
        {
            try
            {
                PRI_oGrid.InitGrid(oGridData, oWindowData);
                PRI_bSavedData = true;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void FillColumn(string sColumn, BarData oBar)
        {
            SetCell(R_DATE, sColumn, oBar == null ? null : (oBar.DisplayDate ?? oBar.Date));
            SetCell(R_TIME, sColumn, oBar == null ? null : oBar.Time);
            SetCell(R_OPEN, sColumn, Price(oBar, oBar == null ? 0 : oBar.OpenPrice));
            SetCell(R_HIGH, sColumn, Price(oBar, oBar == null ? 0 : oBar.HighPrice));
            SetCell(R_LOW, sColumn, Price(oBar, oBar == null ? 0 : oBar.LowPrice));
            SetCell(R_CLOSE, sColumn, Price(oBar, oBar == null ? 0 : oBar.ClosePrice));
            SetCell(R_VOLUME, sColumn, oBar == null ? null : oBar.Volume.ToString("#,0", CultureInfo.CurrentCulture));
            SetCell(R_CONVOL, sColumn, oBar == null ? null : oBar.ConVolume.ToString("#,0.##", CultureInfo.CurrentCulture));
            SetCell(R_TRADES, sColumn, oBar == null ? null : oBar.NumTrades.ToString("#,0", CultureInfo.CurrentCulture));
            SetCell(R_VWAP, sColumn, Price(oBar, oBar == null ? 0 : oBar.VWAP));
        }

        private string Price(BarData oBar, double dPrice)
        {
            if (oBar == null || oBar.IsEmpty)
            {
                return null;
            }
            return dPrice.ToString(PRI_sQFmt, CultureInfo.CurrentCulture);
        }

        private Xceed.Grid.DataRow GetRow(string sRow)
        {
            foreach (Xceed.Grid.DataRow oRow in PRI_oGrid.DataRows)
            {
                if (oRow.Tag as string == sRow)
                {
                    return oRow;
                }
            }
            return null;
        }

        private void SetCell(string sRow, string sColumn, string sValue)
        {
            Xceed.Grid.DataRow oRow = GetRow(sRow);
            if (oRow != null && PRI_oGrid.Columns[sColumn] != null && (string)oRow.Cells[sColumn].Value != sValue)
            {
                oRow.Cells[sColumn].Value = sValue;
            }
        }

        private void ShowRow(string sRow, bool bVisible)
        {
            Xceed.Grid.DataRow oRow = GetRow(sRow);
            if (oRow != null)
            {
                oRow.Visible = bVisible;
            }
        }

        private void AddColumn(string sTitle, int iWidth)
        {
            ColumnEx oColumn = new ColumnEx(sTitle);
            oColumn.Width = iWidth;
            oColumn.CanBeSorted = false;
            PRI_oGrid.Columns.Add(oColumn);
        }

        private void InitializeComponent()
        {
            this.PRI_oGrid = new GridEx();
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oGrid)).BeginInit();
            this.SuspendLayout();
            this.PRI_oGrid.Dock = DockStyle.Fill;
            this.PRI_oGrid.Font = new Font("Trebuchet MS", 8.25F);
            this.PRI_oGrid.Name = "PRI_oGrid";
            this.PRI_oGrid.ReadOnly = true;
            this.Controls.Add(this.PRI_oGrid);
            this.ClientSize = new Size(356, 200);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "PriceInfoEx";
            this.ShowInTaskbar = false;
            this.Text = "Data Box";
            ((System.ComponentModel.ISupportInitialize)(this.PRI_oGrid)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
