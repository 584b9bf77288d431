/*
 * Brings the two grids of the option form up to the current column set and drives horizontal
 * scrolling of the underlying grid PRI_oGdU. In the option chain grid PRI_oGrid, most fields come
 * as a pair: the plain name and the same name with a trailing space, placed on either side of the
 * Strike column. UpgradeColumns and UpgradeColumnsU add any missing columns as hidden columns, so
 * a layout that was already there keeps its visible shape. InitEvents runs both upgrades first,
 * then records where Strike sits and wires the header, sort and size handlers. Column width,
 * column visibility and grid size changes all lead to EnDisScrollBarGd, which shows or hides the
 * left and right scroll buttons; holding a button starts a background loop that scrolls until the
 * mouse is released.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using Xceed.Grid;
using com.prideren.omne.om;
using com.prideren.omne.ose;
using HorizontalAlignment = Xceed.Grid.HorizontalAlignment;

namespace com.welteno.gallero
{
    #region For Option Chain

    public partial class EquityOptions : TradableForm, RqCb, INotification, ISavable, IUpdateSettings, IGridColumnResizable
    {
        /// <summary>
        /// Adds missing columns to PRI_oGrid in place. Each new column starts with Visible and
        /// DefaultVisibility false, so the user only sees it after turning it on. The numeric Tag
        /// given to each column is the same for both names of a pair.
        /// </summary>
        private void UpgradeColumns()
        {
            try
            {
                #region
                // If any of these three columns is missing, the layout is rebuilt from scratch
                // with InitGrid, and every later step runs against that fresh layout. Only the
                // trailing-space form of Percent Change is checked here.
                if (PRI_oGrid.Columns.IndexOf("Symbol") == -1 ||
                    PRI_oGrid.Columns.IndexOf("Symbol ") == -1 ||
                    PRI_oGrid.Columns.IndexOf("Percent Change ") == -1)
                {
                    // Header rows are cleared before the columns, the same order ClearColumns
                    // uses.
                    PRI_oGrid.FixedHeaderRows.Clear();
                    PRI_oGrid.Columns.Clear();
                    InitGrid();
                }

                int iIndex;
                ColumnEx oColumn;

                // Open Interest is dropped from both sides whenever it is present, so running this
                // again on an upgraded grid changes nothing.
                if ((iIndex = PRI_oGrid.Columns.IndexOf("Open Interest")) != -1)
                {
                    PRI_oGrid.Columns.RemoveAt(iIndex);
                }

                if ((iIndex = PRI_oGrid.Columns.IndexOf("Open Interest ")) != -1)
                {
                    PRI_oGrid.Columns.RemoveAt(iIndex);
                }

                // The column goes directly after Volume, at iIndex + 1. For example, with Volume
                // at index 7, Close Trade Price takes index 8 and everything from the old index 8
                // moves one right. If Volume is absent, IndexOf gives -1 and the column lands at
                // index 0.
                if (PRI_oGrid.Columns.IndexOf("Close Trade Price") == -1)
                {
                    iIndex = PRI_oGrid.Columns.IndexOf("Volume");
                    oColumn = new ColumnEx("Close Trade Price");
                    oColumn.HorizontalAlignment = HorizontalAlignment.Right;
                    oColumn.VerticalAlignment = VerticalAlignment.Center;
                    oColumn.Tag = 13;
                    oColumn.Visible = false;
                    oColumn.DefaultVisibility = false;
                    oColumn.Width = 100;
                    PRI_oGrid.Columns.Insert(iIndex + 1, oColumn);
                    oColumn.VisibleIndex = iIndex + 1;
                }

                // Same insertion for the trailing-space side, anchored on "Volume " instead of
                // "Volume".
                if (PRI_oGrid.Columns.IndexOf("Close Trade Price ") == -1)
                {
                    iIndex = PRI_oGrid.Columns.IndexOf("Volume ");
                    oColumn = new ColumnEx("Close Trade Price ");
                    oColumn.HorizontalAlignment = HorizontalAlignment.Right;
                    oColumn.VerticalAlignment = VerticalAlignment.Center;
                    oColumn.Tag = 13;
                    oColumn.Visible = false;
                    oColumn.DefaultVisibility = false;
                    oColumn.Width = 100;
                    PRI_oGrid.Columns.Insert(iIndex + 1, oColumn);
                    oColumn.VisibleIndex = iIndex + 1;
                }

                // Settlement Price is anchored on Close Trade Price, so this block must stay after
                // the Close Trade Price blocks, which ensure that anchor exists.
                if (PRI_oGrid.Columns.IndexOf("Settlement Price") == -1)
                {
                    iIndex = PRI_oGrid.Columns.IndexOf("Close Trade Price");
                    oColumn = new ColumnEx("Settlement Price");
                    oColumn.HorizontalAlignment = HorizontalAlignment.Right;
                    oColumn.VerticalAlignment = VerticalAlignment.Center;
                    oColumn.Tag = 50;
                    oColumn.Visible = false;
                    oColumn.DefaultVisibility = false;
                    oColumn.Width = 100;
                    PRI_oGrid.Columns.Insert(iIndex + 1, oColumn);
                    oColumn.VisibleIndex = iIndex + 1;
                }

                if (PRI_oGrid.Columns.IndexOf("Settlement Price ") == -1)
                {
                    iIndex = PRI_oGrid.Columns.IndexOf("Close Trade Price ");
                    oColumn = new ColumnEx("Settlement Price ");
                    oColumn.HorizontalAlignment = HorizontalAlignment.Right;
                    oColumn.VerticalAlignment = VerticalAlignment.Center;
                    oColumn.Tag = 50;
                    oColumn.Visible = false;
                    oColumn.DefaultVisibility = false;
                    oColumn.Width = 100;
                    PRI_oGrid.Columns.Insert(iIndex + 1, oColumn);
                    oColumn.VisibleIndex = iIndex + 1;
                }

                // Inserting at Strike's own index puts Option Delta directly left of Strike and
                // pushes Strike one place right.
                if (PRI_oGrid.Columns.IndexOf("Option Delta") == -1)
                {
                    iIndex = PRI_oGrid.Columns.IndexOf("Strike");
                    oColumn = new ColumnEx("Option Delta");
                    oColumn.HorizontalAlignment = HorizontalAlignment.Right;
                    oColumn.VerticalAlignment = VerticalAlignment.Center;
                    oColumn.Tag = 92;
                    oColumn.Visible = false;
                    oColumn.DefaultVisibility = false;
                    oColumn.Width = 80;
                    PRI_oGrid.Columns.Insert(iIndex, oColumn);
                    oColumn.VisibleIndex = iIndex;
                }

                // The trailing-space Option Delta has no anchor; it is appended at the end of the
                // collection and no VisibleIndex is set.
                if (PRI_oGrid.Columns.IndexOf("Option Delta ") == -1)
                {
                    oColumn = new ColumnEx("Option Delta ");
                    oColumn.HorizontalAlignment = HorizontalAlignment.Right;
                    oColumn.VerticalAlignment = VerticalAlignment.Center;
                    oColumn.Tag = 92;
                    oColumn.Visible = false;
                    oColumn.DefaultVisibility = false;
                    oColumn.Width = 80;
                    PRI_oGrid.Columns.Add(oColumn);
                }

                // Both Implied Volatility columns are created here, keyed only on the plain name.
                // A grid that has the plain column but lacks the trailing-space one does not get
                // it added.
                if (PRI_oGrid.Columns.IndexOf("Implied Volatility") == -1)
                {
                    // Strike's index is read again because the Option Delta insert may have moved
                    // it. Example: Strike at 10 gives Option Delta at 10 and Strike at 11; Implied
                    // Volatility then goes to 11 and Strike to 12, giving the order Option Delta,
                    // Implied Volatility, Strike.
                    iIndex = PRI_oGrid.Columns.IndexOf("Strike");
                    oColumn = new ColumnEx("Implied Volatility");
                    oColumn.HorizontalAlignment = HorizontalAlignment.Right;
                    oColumn.VerticalAlignment = VerticalAlignment.Center;
                    oColumn.Tag = 112;
                    oColumn.Visible = false;
                    oColumn.DefaultVisibility = false;
                    oColumn.Width = 100;
                    PRI_oGrid.Columns.Insert(iIndex, oColumn);
                    oColumn.VisibleIndex = iIndex;
                    oColumn = new ColumnEx("Implied Volatility ");
                    oColumn.HorizontalAlignment = HorizontalAlignment.Right;
                    oColumn.VerticalAlignment = VerticalAlignment.Center;
                    oColumn.Tag = 112;
                    oColumn.Visible = false;
                    oColumn.DefaultVisibility = false;
                    oColumn.Width = 100;
                    PRI_oGrid.Columns.Add(oColumn);
                }

                // Mid goes right after Bid and gets Tag -1, unlike the other columns, which all
                // get a non-negative Tag.
                if (PRI_oGrid.Columns.IndexOf("Mid") == -1)
                {
                    iIndex = PRI_oGrid.Columns.IndexOf("Bid");
                    oColumn = new ColumnEx("Mid");
                    oColumn.HorizontalAlignment = HorizontalAlignment.Right;
                    oColumn.VerticalAlignment = VerticalAlignment.Center;
                    oColumn.Tag = -1;
                    oColumn.Visible = false;
                    oColumn.DefaultVisibility = false;
                    oColumn.Width = 60;
                    PRI_oGrid.Columns.Insert(iIndex + 1, oColumn);
                    oColumn.VisibleIndex = iIndex + 1;
                }

                // Trailing-space Mid follows "Bid " the same way.
                if (PRI_oGrid.Columns.IndexOf("Mid ") == -1)
                {
                    iIndex = PRI_oGrid.Columns.IndexOf("Bid ");
                    oColumn = new ColumnEx("Mid ");
                    oColumn.HorizontalAlignment = HorizontalAlignment.Right;
                    oColumn.VerticalAlignment = VerticalAlignment.Center;
                    oColumn.Tag = -1;
                    oColumn.Visible = false;
                    oColumn.DefaultVisibility = false;
                    oColumn.Width = 60;
                    PRI_oGrid.Columns.Insert(iIndex + 1, oColumn);
                    oColumn.VisibleIndex = iIndex + 1;
                }
                #endregion
            }
            catch (Exception oEx)
            {
                // Any failure during the upgrade is logged, and the grid is cleared and rebuilt
                // with InitGrid, so a half-upgraded layout is not kept.
                AppMain.PUB_oCommonFuns.addToLog(oEx);
                ClearColumns(PRI_oGrid);
                InitGrid();
            }
        }

        /// <summary>
        /// Adds missing columns to PRI_oGdU. Most columns are appended hidden and get a
        /// CompareDecimal or CompareString DataComparer for sorting. Related columns are added as a
        /// group, keyed on the group's first name. On an exception, unlike UpgradeColumns, the
        /// error is only logged and any columns already added stay in place.
        /// </summary>
        private void UpgradeColumnsU()
        {
            try
            {
                ColumnEx oColumn;

                #region
                // The presence of Prev Day Volume stands for all three volume columns; if it
                // exists, Volume Bought and Volume Sold are not checked.
                if (PRI_oGdU.Columns.IndexOf("Prev Day Volume") == -1)
                {
                    oColumn = new ColumnEx("Prev Day Volume");
                    oColumn.Width = 80;
                    oColumn.Visible = false;
                    oColumn.DefaultVisibility = false;
                    oColumn.Tag = 86;
                    oColumn.DataComparer = new CompareDecimal();
                    PRI_oGdU.Columns.Add(oColumn);

                    oColumn = new ColumnEx("Volume Bought");
                    oColumn.Width = 80;
                    oColumn.Visible = false;
                    oColumn.DefaultVisibility = false;
                    oColumn.Tag = 87;
                    oColumn.DataComparer = new CompareDecimal();
                    PRI_oGdU.Columns.Add(oColumn);

                    oColumn = new ColumnEx("Volume Sold");
                    oColumn.Width = 80;
                    oColumn.Visible = false;
                    oColumn.DefaultVisibility = false;
                    oColumn.Tag = 88;
                    oColumn.DataComparer = new CompareDecimal();
                    PRI_oGdU.Columns.Add(oColumn);
                }

                // This Settlement Price column is right-aligned but, unlike its neighbours, gets
                // no DataComparer.
                if (PRI_oGdU.Columns.IndexOf("Settlement Price") == -1)
                {
                    oColumn = new ColumnEx("Settlement Price");
                    oColumn.HorizontalAlignment = HorizontalAlignment.Right;
                    oColumn.Tag = 50;
                    oColumn.Visible = false;
                    oColumn.DefaultVisibility = false;
                    oColumn.Width = 100;
                    PRI_oGdU.Columns.Add(oColumn);
                }

                // The five mid-price columns, Last through Close, are added together when Last Mid
                // Price is absent; Tags run 93 to 97.
                if (PRI_oGdU.Columns.IndexOf("Last Mid Price") == -1)
                {
                    oColumn = new ColumnEx("Last Mid Price");
                    oColumn.HorizontalAlignment = HorizontalAlignment.Right;
                    oColumn.Width = 80;
                    oColumn.Visible = false;
                    oColumn.DefaultVisibility = false;
                    oColumn.Tag = 93;
                    oColumn.DataComparer = new CompareDecimal();
                    PRI_oGdU.Columns.Add(oColumn);

                    oColumn = new ColumnEx("Open Mid Price");
                    oColumn.HorizontalAlignment = HorizontalAlignment.Right;
                    oColumn.Width = 80;
                    oColumn.Visible = false;
                    oColumn.DefaultVisibility = false;
                    oColumn.Tag = 94;
                    oColumn.DataComparer = new CompareDecimal();
                    PRI_oGdU.Columns.Add(oColumn);

                    oColumn = new ColumnEx("High Mid Price");
                    oColumn.HorizontalAlignment = HorizontalAlignment.Right;
                    oColumn.Width = 80;
                    oColumn.Visible = false;
                    oColumn.DefaultVisibility = false;
                    oColumn.Tag = 95;
                    oColumn.DataComparer = new CompareDecimal();
                    PRI_oGdU.Columns.Add(oColumn);

                    oColumn = new ColumnEx("Low Mid Price");
                    oColumn.HorizontalAlignment = HorizontalAlignment.Right;
                    oColumn.Width = 80;
                    oColumn.Visible = false;
                    oColumn.DefaultVisibility = false;
                    oColumn.Tag = 96;
                    oColumn.DataComparer = new CompareDecimal();
                    PRI_oGdU.Columns.Add(oColumn);

                    oColumn = new ColumnEx("Close Mid Price");
                    oColumn.HorizontalAlignment = HorizontalAlignment.Right;
                    oColumn.Width = 80;
                    oColumn.Visible = false;
                    oColumn.DefaultVisibility = false;
                    oColumn.Tag = 97;
                    oColumn.DataComparer = new CompareDecimal();
                    PRI_oGdU.Columns.Add(oColumn);
                }

                // The net change and percent change of the mid price form a pair keyed on the
                // first, with Tags 98 and 99.
                if (PRI_oGdU.Columns.IndexOf("Net Change Mid Price") == -1)
                {
                    oColumn = new ColumnEx("Net Change Mid Price");
                    oColumn.HorizontalAlignment = HorizontalAlignment.Right;
                    oColumn.Width = 80;
                    oColumn.Visible = false;
                    oColumn.DefaultVisibility = false;
                    oColumn.Tag = 98;
                    oColumn.DataComparer = new CompareDecimal();
                    PRI_oGdU.Columns.Add(oColumn);

                    oColumn = new ColumnEx("% Change Mid Price");
                    oColumn.HorizontalAlignment = HorizontalAlignment.Right;
                    oColumn.Width = 80;
                    oColumn.Visible = false;
                    oColumn.DefaultVisibility = false;
                    oColumn.Tag = 99;
                    oColumn.DataComparer = new CompareDecimal();
                    PRI_oGdU.Columns.Add(oColumn);
                }

                // VWAP and VWAP Long are added together; the long form gets the wider 110 pixel
                // width.
                if (PRI_oGdU.Columns.IndexOf("VWAP") == -1)
                {
                    oColumn = new ColumnEx("VWAP");
                    oColumn.Width = 62;
                    oColumn.HorizontalAlignment = HorizontalAlignment.Right;
                    oColumn.Visible = false;
                    oColumn.DefaultVisibility = false;
                    oColumn.Tag = 64;
                    oColumn.DataComparer = new CompareDecimal();
                    PRI_oGdU.Columns.Add(oColumn);

                    oColumn = new ColumnEx("VWAP Long");
                    oColumn.Width = 110;
                    oColumn.HorizontalAlignment = HorizontalAlignment.Right;
                    oColumn.Visible = false;
                    oColumn.DefaultVisibility = false;
                    oColumn.Tag = 115;
                    oColumn.DataComparer = new CompareDecimal();
                    PRI_oGdU.Columns.Add(oColumn);
                }

                // Session Type and Trading Venue hold text and compare as strings, while
                // Consolidated Volume between them compares as a decimal.
                if (PRI_oGdU.Columns.IndexOf("Session Type") == -1)
                {
                    oColumn = new ColumnEx("Session Type");
                    oColumn.Width = 80;
                    oColumn.Tag = 134;
                    oColumn.Visible = false;
                    oColumn.DefaultVisibility = false;
                    oColumn.DataComparer = new CompareString();
                    PRI_oGdU.Columns.Add(oColumn);

                    oColumn = new ColumnEx("Consolidated Volume");
                    oColumn.HorizontalAlignment = HorizontalAlignment.Right;
                    oColumn.Width = 90;
                    oColumn.Tag = 135;
                    oColumn.Visible = false;
                    oColumn.DefaultVisibility = false;
                    oColumn.DataComparer = new CompareDecimal();
                    PRI_oGdU.Columns.Add(oColumn);

                    oColumn = new ColumnEx("Trading Venue");
                    oColumn.Width = 80;
                    oColumn.Tag = 136;
                    oColumn.Visible = false;
                    oColumn.DefaultVisibility = false;
                    oColumn.DataComparer = new CompareString();
                    PRI_oGdU.Columns.Add(oColumn);
                }

                // Tick is added on its own, hidden and right-aligned.
                if (PRI_oGdU.Columns.IndexOf("Tick") == -1)
                {
                    oColumn = new ColumnEx("Tick");
                    oColumn.HorizontalAlignment = HorizontalAlignment.Right;
                    oColumn.Width = 70;
                    oColumn.Tag = 24;
                    oColumn.Visible = false;
                    oColumn.DefaultVisibility = false;
                    oColumn.DataComparer = new CompareDecimal();
                    PRI_oGdU.Columns.Add(oColumn);
                }

                // This column gets a 130 pixel width, the widest in this method.
                if (PRI_oGdU.Columns.IndexOf("Previous Day's Adjusted Close Price") == -1)
                {
                    oColumn = new ColumnEx("Previous Day's Adjusted Close Price");
                    oColumn.HorizontalAlignment = HorizontalAlignment.Right;
                    oColumn.Width = 130;
                    oColumn.Tag = 137;
                    oColumn.Visible = false;
                    oColumn.DefaultVisibility = false;
                    oColumn.DataComparer = new CompareDecimal();
                    PRI_oGdU.Columns.Add(oColumn);
                }

                // Net Tick Change is placed right after Percent Change when that column exists;
                // otherwise it is appended at the end.
                if (PRI_oGdU.Columns.IndexOf("Net Tick Change") == -1)
                {
                    oColumn = new ColumnEx("Net Tick Change");
                    oColumn.HorizontalAlignment = HorizontalAlignment.Right;
                    oColumn.Width = 54;
                    oColumn.Visible = false;
                    oColumn.DefaultVisibility = false;
                    oColumn.Tag = 100;
                    oColumn.DataComparer = new CompareDecimal();
                    // iIndex is scoped to this block; the later block declares its own.
                    int iIndex = PRI_oGdU.Columns.IndexOf("Percent Change");

                    if (iIndex != -1)
                    {
                        PRI_oGdU.Columns.Insert(iIndex + 1, oColumn);
                        oColumn.VisibleIndex = iIndex + 1;
                    }
                    else
                    {
                        PRI_oGdU.Columns.Add(oColumn);
                    }
                }

                // This group is inserted at the front of the grid. iIndex starts at -1 and is
                // pre-incremented, so the columns take indexes 0 through 6 in the order written:
                // Underlying Symbol, Exchange, Product, Underlying Description, Expiry, Expiration
                // Date, Expiration Time.
                if (PRI_oGdU.Columns.IndexOf("Underlying Symbol") == -1)
                {
                    int iIndex = -1;
                    oColumn = new ColumnEx("Underlying Symbol");
                    oColumn.Width = 106;
                    oColumn.Tag = 1;
                    oColumn.Visible = false;
                    oColumn.DefaultVisibility = false;
                    PRI_oGdU.Columns.Insert(++iIndex, oColumn);
                    oColumn.VisibleIndex = iIndex;

                    oColumn = new ColumnEx("Exchange");
                    oColumn.Width = 58;
                    oColumn.Tag = 0;
                    oColumn.Visible = false;
                    oColumn.DefaultVisibility = false;
                    PRI_oGdU.Columns.Insert(++iIndex, oColumn);
                    oColumn.VisibleIndex = iIndex;

                    oColumn = new ColumnEx("Product");
                    oColumn.Width = 58;
                    oColumn.Tag = 27;
                    oColumn.Visible = false;
                    oColumn.DefaultVisibility = false;
                    oColumn.DataComparer = new CompareString();
                    PRI_oGdU.Columns.Insert(++iIndex, oColumn);
                    oColumn.VisibleIndex = iIndex;

                    // Underlying Description and Expiry are the only columns in this method
                    // created visible by default.
                    oColumn = new ColumnEx("Underlying Description");
                    oColumn.Width = 180;
                    oColumn.Visible = true;
                    oColumn.DefaultVisibility = true;
                    oColumn.Tag = 32;
                    PRI_oGdU.Columns.Insert(++iIndex, oColumn);
                    oColumn.VisibleIndex = iIndex;

                    oColumn = new ColumnEx("Expiry");
                    oColumn.Width = 70;
                    oColumn.Visible = true;
                    oColumn.DefaultVisibility = true;
                    oColumn.Tag = 2;
                    PRI_oGdU.Columns.Insert(++iIndex, oColumn);
                    oColumn.VisibleIndex = iIndex;

                    oColumn = new ColumnEx("Expiration Date");
                    oColumn.Width = 70;
                    oColumn.Visible = false;
                    oColumn.DefaultVisibility = false;
                    oColumn.Tag = 116;
                    PRI_oGdU.Columns.Insert(++iIndex, oColumn);
                    oColumn.VisibleIndex = iIndex;

                    oColumn = new ColumnEx("Expiration Time");
                    oColumn.Width = 70;
                    oColumn.Visible = false;
                    oColumn.DefaultVisibility = false;
                    oColumn.Tag = 76;
                    PRI_oGdU.Columns.Insert(++iIndex, oColumn);
                    oColumn.VisibleIndex = iIndex;
                }
                #endregion
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Empties a grid by removing the fixed header rows and then all columns. Errors are
        /// logged, not rethrown.
        /// </summary>
        private void ClearColumns(GridEx oGd)
        {
            try
            {
                #region
                oGd.FixedHeaderRows.Clear();
                oGd.Columns.Clear();
                #endregion
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Sets the Bid and Ask columns on both sides to ColumnEdit.FontOnly. It is static, so it
        /// can be called with any option grid. A missing column makes the lookup or cast fail; the
        /// exception is logged, and any columns after it in the list are left unchanged.
        /// </summary>
        public static void OptionGdDisableColColors(GridEx oGd)
        {
            try
            {
                #region
                (oGd.Columns["Bid"] as ColumnEx).EditColumn = ColumnEdit.FontOnly;
                (oGd.Columns["Bid "] as ColumnEx).EditColumn = ColumnEdit.FontOnly;
                (oGd.Columns["Ask"] as ColumnEx).EditColumn = ColumnEdit.FontOnly;
                (oGd.Columns["Ask "] as ColumnEx).EditColumn = ColumnEdit.FontOnly;
                #endregion
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Sets up both grids. The order matters: the upgrades must run before Strike's index is
        /// read, because inserting Option Delta and Implied Volatility shifts Strike.
        /// </summary>
        private void InitEvents()
        {
            try
            {
                #region
                UpgradeColumns();
                UpgradeColumnsU();

                // PRI_iCallEnd is set to Strike's index and PRI_iPutStart to one past it,
                // splitting the grid around Strike. If Strike is missing, these become -1 and 0.
                int iStrikeIndex = PRI_oGrid.Columns.IndexOf("Strike");
                PRI_iCallEnd = iStrikeIndex;
                PRI_iPutStart = PRI_iCallEnd + 1;

                // InitCommonGrid runs before the manager row is fetched, and that row is then
                // looked up at ManagerRowLocation among the fixed header rows.
                InitCommonGrid(PRI_oGrid);

                MgrRow oCallMr = PRI_oGrid.FixedHeaderRows[PRI_oGrid.ManagerRowLocation] as MgrRow;
                ColumnManagerCell oCell = oCallMr.Cells["Strike"] as ColumnManagerCell;
                oCell.Click += new EventHandler(oStrike_Click);
                // PRI_bDescending is seeded from Strike's current sort direction so that
                // oStrike_Click can tell whether a click changed the direction.
                if (PRI_oGrid.Columns["Strike"].SortDirection == Xceed.Grid.SortDirection.Descending)
                {
                    PRI_bDescending = true;
                }

                OptionGdDisableColColors(PRI_oGrid);
                PRI_oPnlOptionsBoard.Controls.Add(PRI_oGrid);
                PRI_oGrid.BringToFront();

                // InitGridU is called only when the option grid has a Contract Name column.
                if (PRI_oGrid.Columns.IndexOf("Contract Name") != -1)
                {
                    InitGridU();
                }
                
                // The underlying grid is set up, its defaults applied, and only then is it added
                // to its panel.
                InitUGrid(PRI_oGdU);
                SetFxGrid(PRI_oGdU);
                ChangeDefaults();
                PRI_oPnlUlying.Controls.Add(PRI_oGdU);

                // Every header cell of the underlying grid gets a dark grey (96, 96, 96)
                // background, WhiteSmoke text and bottom-centre alignment.
                MgrRow oMgrRow = PRI_oGdU.FixedHeaderRows[0] as MgrRow;
                foreach (ColumnManagerCell oCol in oMgrRow.Cells)
                {
                    oCol.BackColor = Color.FromArgb(96, 96, 96);
                    oCol.ForeColor = Color.WhiteSmoke;
                    oCol.VerticalAlignment = VerticalAlignment.Bottom;
                    oCol.HorizontalAlignment = HorizontalAlignment.Center;
                }

                // Each column's visibility and width changes re-check whether scrolling is needed.
                // Centring every column here overrides the right alignment set in UpgradeColumnsU.
                // Only columns present at this point get the handlers.
                foreach (Column oC in PRI_oGdU.Columns)
                {
                    oC.VisibleChanged += new EventHandler(oColumn_VisibleChanged);
                    oC.WidthChanged += new EventHandler(oColumn_WidthChanged);
                    oC.HorizontalAlignment = HorizontalAlignment.Center;
                }
                oMgrRow.SetTransparent(true);
                // Resizing the grid itself also re-checks whether the scroll buttons should show.
                PRI_oGdU.SizeChanged += new EventHandler(PRI_oGdU_SizeChanged);
                #endregion
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Runs when the Strike header cell is clicked. It compares the sort direction the column
        /// reports against PRI_bDescending. If they agree, it only recentres the view with
        /// PositionCenter. If they differ, it flips the flag and reloads through
        /// GetOptionsForExpiry(true). Example: the flag is false and the column reports Descending,
        /// so the flag becomes true and the chain is reloaded.
        /// </summary>
        private void oStrike_Click(object oSender, EventArgs oArgs)
        {
            try
            {
                #region
                ColumnManagerCell oColumn = oSender as ColumnManagerCell;
                switch (oColumn.ParentColumn.SortDirection)
                {
                    // None is handled the same way as Ascending.
                    case Xceed.Grid.SortDirection.None:
                    case Xceed.Grid.SortDirection.Ascending:
                        if (!PRI_bDescending)
                        {
                            PositionCenter();
                            return;
                        }
                        else
                        {
                            PRI_bDescending = false;
                        }
                        break;
                    case Xceed.Grid.SortDirection.Descending:
                        if (PRI_bDescending)
                        {
                            PositionCenter();
                            return;
                        }
                        else
                        {
                            PRI_bDescending = true;
                        }
                        break;
                }
                GetOptionsForExpiry(true);
                #endregion
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void oGrid_Sorted(object oSender, EventArgs oArgs)
        {
        }

        /// <summary>
        /// Width, visibility and size changes all go through the same check in EnDisScrollBarGd.
        /// </summary>
        private void oColumn_WidthChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                EnDisScrollBarGd();
            }
            catch (Exception oEx)
            { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void oColumn_VisibleChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                EnDisScrollBarGd();
            }
            catch (Exception oEx)
            { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        private void PRI_oGdU_SizeChanged(object oSender, EventArgs oArgs)
        {
            try
            {
                EnDisScrollBarGd();
            }
            catch (Exception oEx)
            { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        /// <summary>
        /// Shows the scroll controls when PRI_oRow is wider than PRI_oGdU. Example: a grid 600 wide
        /// with a row 900 wide shows them; a row 500 wide hides them. When shown, the scroll panel
        /// is invalidated so it repaints.
        /// </summary>
        private void EnDisScrollBarGd()
        {
            try
            {
                if (PRI_oGdU.Width < PRI_oRow.Bounds.Width)
                {
                    EnDisScrollBarGd(true);
                    PRI_oPnlHzScrollGd.Invalidate();
                }
                else
                {
                    EnDisScrollBarGd(false);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// The right button's Visible flag stands for the state of all three controls. Returning
        /// early when it already matches bVisible means the frequent width-change calls make no
        /// assignments once the state is set.
        /// </summary>
        void EnDisScrollBarGd(bool bVisible)
        {
            try
            {
                if (PRI_oBnSRight.Visible == bVisible)
                    return;

                PRI_oBnSRight.Visible = bVisible;
                PRI_oBnSLeft.Visible = bVisible;
                PRI_oPnlHzScrollGd.Visible = bVisible;
            }
            catch (Exception oEx)
            { AppMain.PUB_oCommonFuns.addToLog(oEx); }
        }

        /// <summary>
        /// Setting PRI_bSMouseDown before ScrollGd matters, because the scroll loop checks the flag
        /// before its first step.
        /// </summary>
        private void BnSLeftMouseDown(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                PRI_bSMouseDown = true;
                ScrollGd(ScrollDirection.Left);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        private void BnSRightMouseDown(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                PRI_bSMouseDown = true;
                ScrollGd(ScrollDirection.Right);
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Clearing the flag ends the scroll loop at its next check, so at most one more step can
        /// follow the release.
        /// </summary>
        private void BnSMouseUp(object oSender, MouseEventArgs oArgs)
        {
            try
            {
                PRI_bSMouseDown = false;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Each press starts a new background thread. While PRI_bSMouseDown stays true, the thread
        /// scrolls one step on the UI thread through Invoke and then sleeps 100 ms, which gives
        /// about ten steps a second. The first step happens straight away.
        /// </summary>
        private void ScrollGd(ScrollDirection oDirection)
        {
            try
            {
                #region
                Thread oThread = new Thread(delegate ()
                {
                    while (PRI_bSMouseDown)
                    {
                        this.Invoke((MethodInvoker)delegate
                        {
                            PRI_oGdU.Scroll(oDirection);
                        });
                        Thread.Sleep(100);
                    }
                });
                oThread.Start();
                #endregion
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// A click scrolls one step only while PRI_bSMouseDown is false; while the flag is set, the
        /// held-button loop does the scrolling instead.
        /// </summary>
        private void BnSLeftClick(object oSender, EventArgs oArgs)
        {
            try
            {
                if (!PRI_bSMouseDown)
                {
                    PRI_oGdU.Scroll(ScrollDirection.Left);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Right-button counterpart of BnSLeftClick, with the same PRI_bSMouseDown guard.
        /// </summary>
        private void BnSRightClick(object oSender, EventArgs oArgs)
        {
            try
            {
                if (!PRI_bSMouseDown)
                {
                    PRI_oGdU.Scroll(ScrollDirection.Right);
                }
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }

        /// <summary>
        /// Sets the grid's base colours to white text on black; failures are logged.
        /// </summary>
        private void SetDefaultColors(GridEx oGrid)
        {
            try
            {
                oGrid.BackColor = Color.Black;
                oGrid.ForeColor = Color.White;
            }
            catch (Exception oEx)
            {
                AppMain.PUB_oCommonFuns.addToLog(oEx);
            }
        }
    }
    #endregion
}
