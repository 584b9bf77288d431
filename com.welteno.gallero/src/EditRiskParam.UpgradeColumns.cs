/*
 * Upgrades the column layout of the account and product grids in place: obsolete columns are
 * dropped and missing ones are created with set widths, alignment, comparers and, on the account
 * grid, sorting turned off. Each step checks for a column by name first, so running the upgrade on
 * an up-to-date grid changes nothing. Later steps place their columns after anchor columns that
 * earlier steps create, so the order of the blocks matters. If the account grid has no "Auto
 * Liquidate" column at the end, or any step throws, both grids are emptied by ClearColumns and
 * rebuilt by InitGrid. InitNms sets bounds, step and precision on the numeric inputs, and
 * SetRowThumb colours the row selector areas; every method logs errors through
 * AppMain.PUB_oCommonFuns.addToLog rather than letting them escape.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using com.prideren.omne.ose;
using Xceed.Grid;
using Xceed.Grid.Printing;
using System.Drawing.Printing;

namespace com.welteno.gallero
{
    public partial class EditRiskParam : SavableForm, RqCb, IUpdateSettings, IPopulateProduct, INotification, ISavable
    {
        #region === Private Function(s) ===
        /// <summary>
        /// Works on whatever columns the two grids hold when called, turning an older layout into
        /// the current one step by step. It does not return a result: either the grids end up
        /// upgraded in place, or both are cleared and handed to InitGrid for a fresh layout. New
        /// columns carry only a name and presentation settings; their cell values come from
        /// elsewhere. Columns are found by their exact name strings, so renaming a column here
        /// without renaming it where the grid is built makes this method treat it as missing and
        /// add it again.
        /// </summary>
        private void UpgradeColumns()
        {
            // One try block covers every step, so a failure part-way through never leaves a
            // half-upgraded grid on screen; the catch below discards both layouts and starts over.
            try
            {
                // remove "Cash On Hand" if exists
                if (this.PRI_oGdAccount.Columns.IndexOf("Cash On Hand") != -1)
                {
                    // The column is fetched by name and removed only after IndexOf has shown it
                    // exists.
                    this.PRI_oGdAccount.Columns.Remove(this.PRI_oGdAccount.Columns["Cash On Hand"]);
                }
                // This column leaves the account grid here and is added to the product grid just
                // below, so it ends up on the product grid only.
                if (this.PRI_oGdAccount.Columns.IndexOf("Commission Fill Rate") != -1)
                {
                    this.PRI_oGdAccount.Columns.Remove(this.PRI_oGdAccount.Columns["Commission Fill Rate"]);
                }

                // add columns that do not exist in current layout
                ColumnEx col1;
                // Product grid columns added in the early blocks keep the grid's default sort
                // setting; only account grid columns, and the later product columns, turn
                // CanBeSorted off.
                if (this.PRI_oGdProduct.Columns.IndexOf("Commission Fill Rate") == -1)
                {
                    col1 = new ColumnEx("Commission Fill Rate");
                    col1.Width = 120;
                    col1.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    col1.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                    col1.DataComparer = new CompareDecimal();
                    this.PRI_oGdProduct.Columns.Add(col1);
                }

                // Numeric columns are right-aligned and use CompareDecimal so that values compare
                // as numbers rather than as text.
                if (this.PRI_oGdAccount.Columns.IndexOf("Net Open Value Limit") == -1)
                {
                    col1 = new ColumnEx("Net Open Value Limit");
                    col1.Width = 125;
                    col1.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    col1.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                    col1.DataComparer = new CompareDecimal();
                    col1.CanBeSorted = false;
                    this.PRI_oGdAccount.Columns.Add(col1);
                }

                // Column 0 serves as a marker: if it is still sortable, the layout predates
                // unsortable account columns and sorting is turned off on every account column
                // present at this point. Columns added further down set CanBeSorted = false
                // themselves.
                if (this.PRI_oGdAccount.Columns[0].CanBeSorted == true)
                {
                    for (int i = 0; i < this.PRI_oGdAccount.Columns.Count; i++)
                    {
                        this.PRI_oGdAccount.Columns[i].CanBeSorted = false;
                    }
                }

                // Same pattern as above: add the column only when the name is not found, numeric
                // and unsortable.
                if (this.PRI_oGdAccount.Columns.IndexOf("Min Margin Balance") == -1)
                {
                    col1 = new ColumnEx("Min Margin Balance");
                    col1.Width = 120;
                    col1.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    col1.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                    col1.DataComparer = new CompareDecimal();
                    col1.CanBeSorted = false;
                    this.PRI_oGdAccount.Columns.Add(col1);
                }


                // The single margin rate column on the product grid is dropped; the buy and sell
                // pair added next takes its place.
                if (this.PRI_oGdProduct.Columns.IndexOf("Margin Rate") != -1)
                {
                    this.PRI_oGdProduct.Columns.Remove(this.PRI_oGdProduct.Columns["Margin Rate"]);
                }

                // Long Short Factor
                if (this.PRI_oGdProduct.Columns.IndexOf("Buy Long Margin Rate") == -1)
                {
                    // Only the first name of the pair is tested, so if "Buy Long Margin Rate"
                    // exists, "Sell Short Margin Rate" is assumed to exist too and neither is
                    // added.
                    col1 = new ColumnEx("Buy Long Margin Rate");
                    col1.Width = 71;
                    col1.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    col1.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                    col1.DataComparer = new CompareDecimal();
                    this.PRI_oGdProduct.Columns.Add(col1);

                    col1 = new ColumnEx("Sell Short Margin Rate");
                    col1.Width = 71;
                    col1.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    col1.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                    col1.DataComparer = new CompareDecimal();
                    this.PRI_oGdProduct.Columns.Add(col1);
                }

                // The presence of "Buying Power Multiplier" stands for all four columns in this
                // block; when it is missing, all four are appended in this order.
                if (this.PRI_oGdAccount.Columns.IndexOf("Buying Power Multiplier") == -1)
                {
                    col1 = new ColumnEx("Buying Power Multiplier");
                    col1.Width = 75;
                    col1.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    col1.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                    col1.DataComparer = new CompareDecimal();
                    col1.CanBeSorted = false;
                    this.PRI_oGdAccount.Columns.Add(col1);

                    col1 = new ColumnEx("Pattern Day Trader Threshold");
                    col1.Width = 110;
                    col1.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    col1.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                    col1.DataComparer = new CompareDecimal();
                    col1.CanBeSorted = false;
                    this.PRI_oGdAccount.Columns.Add(col1);

                    col1 = new ColumnEx("Buy Long Factor");
                    col1.Width = 71;
                    col1.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    col1.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                    col1.DataComparer = new CompareDecimal();
                    col1.CanBeSorted = false;
                    this.PRI_oGdAccount.Columns.Add(col1);

                    col1 = new ColumnEx("Sell Short Factor");
                    col1.Width = 71;
                    col1.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    col1.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                    col1.DataComparer = new CompareDecimal();
                    col1.CanBeSorted = false;
                    this.PRI_oGdAccount.Columns.Add(col1);
                }

                // RemoveColumn is a grid method called by name here, with no IndexOf check before
                // it as the other removals have.
                this.PRI_oGdAccount.RemoveColumn("Commission Structure");

                // "Cumulative Position Limit" is later the anchor for "Total Exposure", so it must
                // be in place before that block runs.
                if (this.PRI_oGdAccount.Columns.IndexOf("Cumulative Position Limit") == -1)
                {
                    col1 = new ColumnEx("Cumulative Position Limit");
                    col1.Width = 90;
                    col1.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    col1.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                    col1.DataComparer = new CompareDecimal();
                    col1.CanBeSorted = false;
                    this.PRI_oGdAccount.Columns.Add(col1);
                }

                // One name test guards four columns, which are appended together in the order
                // shown.
                if (this.PRI_oGdAccount.Columns.IndexOf("Margin Percentage") == -1)
                {
                    col1 = new ColumnEx("Margin Percentage");
                    col1.Width = 90;
                    col1.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    col1.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                    col1.DataComparer = new CompareDecimal();
                    col1.CanBeSorted = false;
                    this.PRI_oGdAccount.Columns.Add(col1);

                    col1 = new ColumnEx("Default Commission");
                    col1.Width = 90;
                    col1.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    col1.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                    col1.DataComparer = new CompareDecimal();
                    col1.CanBeSorted = false;
                    this.PRI_oGdAccount.Columns.Add(col1);

                    col1 = new ColumnEx("Min Margin Rate");
                    col1.Width = 90;
                    col1.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    col1.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                    col1.DataComparer = new CompareDecimal();
                    col1.CanBeSorted = false;
                    this.PRI_oGdAccount.Columns.Add(col1);

                    col1 = new ColumnEx("Min Spread Margin");
                    col1.Width = 90;
                    col1.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    col1.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                    col1.DataComparer = new CompareDecimal();
                    col1.CanBeSorted = false;
                    this.PRI_oGdAccount.Columns.Add(col1);
                }

                // "Sell Margin Percentage" created here becomes the anchor for the product "No
                // Trading" columns further down.
                if (this.PRI_oGdProduct.Columns.IndexOf("Buy Margin Percentage") == -1)
                {
                    col1 = new ColumnEx("Buy Margin Percentage");
                    col1.Width = 71;
                    col1.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    col1.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                    col1.DataComparer = new CompareDecimal();
                    this.PRI_oGdProduct.Columns.Add(col1);

                    col1 = new ColumnEx("Sell Margin Percentage");
                    col1.Width = 71;
                    col1.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    col1.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                    col1.DataComparer = new CompareDecimal();
                    this.PRI_oGdProduct.Columns.Add(col1);
                }

                // The test is on the second column of the pair, so "Spread Margin Percentage" is
                // added only when "Auto Liquidate Time (HH:mm:ss)" is missing. The time column
                // holds text and so uses CompareString.
                if (this.PRI_oGdAccount.Columns.IndexOf("Auto Liquidate Time (HH:mm:ss)") == -1)
                {
                    col1 = new ColumnEx("Spread Margin Percentage");
                    col1.Width = 90;
                    col1.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    col1.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                    col1.DataComparer = new CompareDecimal();
                    col1.CanBeSorted = false;
                    this.PRI_oGdAccount.Columns.Add(col1);

                    col1 = new ColumnEx("Auto Liquidate Time (HH:mm:ss)");
                    col1.Width = 120;
                    col1.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    col1.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                    col1.DataComparer = new CompareString();
                    col1.CanBeSorted = false;
                    this.PRI_oGdAccount.Columns.Add(col1);
                }

                // The product grid gets its own time column under a separate test, so each grid is
                // upgraded independently of the other.
                if (this.PRI_oGdProduct.Columns.IndexOf("Auto Liquidate Time (HH:mm:ss)") == -1)
                {
                    col1 = new ColumnEx("Auto Liquidate Time (HH:mm:ss)");
                    col1.Width = 120;
                    col1.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    col1.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                    col1.DataComparer = new CompareString();
                    this.PRI_oGdProduct.Columns.Add(col1);
                }

                // "Min Option Margin" added here is the anchor used by the overnight block that
                // follows.
                if (this.PRI_oGdAccount.Columns.IndexOf("Account Option Margin Percentage") == -1)
                {
                    col1 = new ColumnEx("Account Option Margin Percentage");
                    col1.Width = 120;
                    col1.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    col1.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                    col1.DataComparer = new CompareDecimal();
                    col1.CanBeSorted = false;
                    this.PRI_oGdAccount.Columns.Add(col1);

                    col1 = new ColumnEx("Min Option Margin");
                    col1.Width = 90;
                    col1.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    col1.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                    col1.DataComparer = new CompareDecimal();
                    col1.CanBeSorted = false;
                    this.PRI_oGdAccount.Columns.Add(col1);
                }

                // The five columns in this block are inserted right after "Min Option Margin"
                // instead of at the end, keeping related settings next to each other; when the
                // anchor is absent they are appended instead.
                if (this.PRI_oGdAccount.Columns.IndexOf("Overnight Margin Percentage") == -1)
                {
                    col1 = new ColumnEx("Overnight Margin Percentage");
                    col1.Width = 100;
                    col1.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    col1.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                    col1.DataComparer = new CompareDecimal();
                    col1.CanBeSorted = false;
                    // pos1 is read once and reused; each insert goes one step further along.
                    // Example: "Min Option Margin" at index 20 puts the five new columns at 21,
                    // 22, 23, 24 and 25 in the order they are created.
                    int pos1 = this.PRI_oGdAccount.Columns.IndexOf("Min Option Margin");
                    if (pos1 != -1)
                    {
                        this.PRI_oGdAccount.Columns.Insert(pos1 + 1, col1);
                        // VisibleIndex is set to the same position, so the column is shown at that
                        // place and not only stored there in the collection.
                        col1.VisibleIndex = pos1 + 1;
                    }
                    else
                    {
                        this.PRI_oGdAccount.Columns.Add(col1);
                    }

                    // Insert at pos1 + 2 lands directly after the column inserted at pos1 + 1 just
                    // above.
                    col1 = new ColumnEx("Overnight Option Margin Percentage");
                    col1.Width = 100;
                    col1.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    col1.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                    col1.DataComparer = new CompareDecimal();
                    col1.CanBeSorted = false;
                    if (pos1 != -1)
                    {
                        this.PRI_oGdAccount.Columns.Insert(pos1 + 2, col1);
                        col1.VisibleIndex = pos1 + 2;
                    }
                    else
                    {
                        this.PRI_oGdAccount.Columns.Add(col1);
                    }

                    col1 = new ColumnEx("Overnight Spread Margin Percentage");
                    col1.Width = 110;
                    col1.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    col1.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                    col1.DataComparer = new CompareDecimal();
                    col1.CanBeSorted = false;
                    if (pos1 != -1)
                    {
                        this.PRI_oGdAccount.Columns.Insert(pos1 + 3, col1);
                        col1.VisibleIndex = pos1 + 3;
                    }
                    else
                    {
                        this.PRI_oGdAccount.Columns.Add(col1);
                    }

                    // The two trading window columns hold time text, hence CompareString rather
                    // than CompareDecimal.
                    col1 = new ColumnEx("No Trading From (HH:mm:ss)");
                    col1.Width = 100;
                    col1.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    col1.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                    col1.DataComparer = new CompareString();
                    col1.CanBeSorted = false;
                    if (pos1 != -1)
                    {
                        this.PRI_oGdAccount.Columns.Insert(pos1 + 4, col1);
                        col1.VisibleIndex = pos1 + 4;
                    }
                    else
                    {
                        this.PRI_oGdAccount.Columns.Add(col1);
                    }

                    col1 = new ColumnEx("No Trading To (HH:mm:ss)");
                    col1.Width = 100;
                    col1.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    col1.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                    col1.DataComparer = new CompareString();
                    col1.CanBeSorted = false;
                    if (pos1 != -1)
                    {
                        this.PRI_oGdAccount.Columns.Insert(pos1 + 5, col1);
                        col1.VisibleIndex = pos1 + 5;
                    }
                    else
                    {
                        this.PRI_oGdAccount.Columns.Add(col1);
                    }
                }

                // On the product grid the window columns are anchored on "Sell Margin Percentage",
                // created in an earlier block when it was missing.
                if (this.PRI_oGdProduct.Columns.IndexOf("No Trading From (HH:mm:ss)") == -1)
                {
                    col1 = new ColumnEx("No Trading From (HH:mm:ss)");
                    col1.Width = 100;
                    col1.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    col1.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                    col1.DataComparer = new CompareString();
                    col1.CanBeSorted = false;
                    // pos1 is scoped to this block; each block that inserts looks up its own
                    // anchor.
                    int pos1 = this.PRI_oGdProduct.Columns.IndexOf("Sell Margin Percentage");
                    if (pos1 != -1)
                    {
                        this.PRI_oGdProduct.Columns.Insert(pos1 + 1, col1);
                        col1.VisibleIndex = pos1 + 1;
                    }
                    else
                    {
                        this.PRI_oGdProduct.Columns.Add(col1);
                    }

                    col1 = new ColumnEx("No Trading To (HH:mm:ss)");
                    col1.Width = 100;
                    col1.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    col1.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                    col1.DataComparer = new CompareString();
                    col1.CanBeSorted = false;
                    if (pos1 != -1)
                    {
                        this.PRI_oGdProduct.Columns.Insert(pos1 + 1, col1);
                        col1.VisibleIndex = pos1 + 1;
                    }
                    else
                    {
                        this.PRI_oGdProduct.Columns.Add(col1);
                    }
                }

                // Anchored on the account "No Trading To (HH:mm:ss)" column, which the overnight
                // block above adds when missing, so these three flag columns follow the trading
                // window. Text flags are left-aligned.
                if (this.PRI_oGdAccount.Columns.IndexOf("Use Min Account Balance") == -1)
                {
                    col1 = new ColumnEx("Use Min Account Balance");
                    col1.Width = 100;
                    col1.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Left;
                    col1.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                    col1.DataComparer = new CompareString();
                    col1.CanBeSorted = false;
                    // Example: "No Trading To" at index 25 gives the three "Use" columns positions
                    // 26, 27 and 28.
                    int pos1 = this.PRI_oGdAccount.Columns.IndexOf("No Trading To (HH:mm:ss)");
                    if (pos1 != -1)
                    {
                        this.PRI_oGdAccount.Columns.Insert(pos1 + 1, col1);
                        col1.VisibleIndex = pos1 + 1;
                    }
                    else
                    {
                        this.PRI_oGdAccount.Columns.Add(col1);
                    }

                    col1 = new ColumnEx("Use Account Loss Limit");
                    col1.Width = 100;
                    col1.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Left;
                    col1.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                    col1.DataComparer = new CompareString();
                    col1.CanBeSorted = false;
                    if (pos1 != -1)
                    {
                        this.PRI_oGdAccount.Columns.Insert(pos1 + 2, col1);
                        col1.VisibleIndex = pos1 + 2;
                    }
                    else
                    {
                        this.PRI_oGdAccount.Columns.Add(col1);
                    }

                    col1 = new ColumnEx("Use Product Loss Limit");
                    col1.Width = 100;
                    col1.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Left;
                    col1.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                    col1.DataComparer = new CompareString();
                    col1.CanBeSorted = false;
                    if (pos1 != -1)
                    {
                        this.PRI_oGdAccount.Columns.Insert(pos1 + 3, col1);
                        col1.VisibleIndex = pos1 + 3;
                    }
                    else
                    {
                        this.PRI_oGdAccount.Columns.Add(col1);
                    }
                }

                // This column is created fully hidden: empty title, DoNotShow, not visible and not
                // visible by default, so it takes part in the layout without appearing as a normal
                // column.
                if (this.PRI_oGdAccount.Columns.IndexOf("Set Auto Liquidate Criteria") == -1)
                {
                    col1 = new ColumnEx("Set Auto Liquidate Criteria");
                    col1.Title = String.Empty;
                    col1.DoNotShow = true;
                    col1.Visible = false;
                    col1.DefaultVisibility = false;
                    col1.Width = 50;
                    col1.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                    col1.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
                    col1.CanBeSorted = false;
                    // Its anchor "Auto Liquidate Criteria" is never added by this method; without
                    // it the hidden column is simply appended.
                    int pos1 = this.PRI_oGdAccount.Columns.IndexOf("Auto Liquidate Criteria");
                    if (pos1 != -1)
                    {
                        this.PRI_oGdAccount.Columns.Insert(pos1 + 1, col1);
                        col1.VisibleIndex = pos1 + 1;
                    }
                    else
                    {
                        this.PRI_oGdAccount.Columns.Add(col1);
                    }
                }

                // Only width, vertical alignment and sorting are set here; no comparer or
                // horizontal alignment is given, so the grid's defaults apply.
                if (this.PRI_oGdAccount.Columns.IndexOf("Ignore Open P&L When Trailing") == -1)
                {
                    col1 = new ColumnEx("Ignore Open P&L When Trailing");
                    col1.Width = 100;
                    col1.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                    col1.CanBeSorted = false;
                    int pos1 = this.PRI_oGdAccount.Columns.IndexOf("Disable On Auto Liquidate Flag");
                    if (pos1 != -1)
                    {
                        this.PRI_oGdAccount.Columns.Insert(pos1 + 1, col1);
                        col1.VisibleIndex = pos1 + 1;
                    }
                    else
                    {
                        this.PRI_oGdAccount.Columns.Add(col1);
                    }
                }

                // Anchored on the account "Auto Liquidate Time (HH:mm:ss)" column, which an
                // earlier block adds when missing.
                if (this.PRI_oGdAccount.Columns.IndexOf("Liquidate Only On Auto Liquidate") == -1)
                {
                    col1 = new ColumnEx("Liquidate Only On Auto Liquidate");
                    col1.Width = 110;
                    col1.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                    col1.DataComparer = new CompareString();
                    col1.CanBeSorted = false;
                    int pos1 = this.PRI_oGdAccount.Columns.IndexOf("Auto Liquidate Time (HH:mm:ss)");
                    if (pos1 != -1)
                    {
                        this.PRI_oGdAccount.Columns.Insert(pos1 + 1, col1);
                        col1.VisibleIndex = pos1 + 1;
                    }
                    else
                    {
                        this.PRI_oGdAccount.Columns.Add(col1);
                    }
                }

                // Unlike the other blocks, these two columns go before the anchor. Example: "Auto
                // Liquidate" at index 30 gives the new column 30 and "Ignore Product Qty Limits"
                // 31, pushing "Auto Liquidate" to 32.
                if (this.PRI_oGdAccount.Columns.IndexOf("Pattern Day Trader Instant Buying Power Update") == -1)
                {
                    col1 = new ColumnEx("Pattern Day Trader Instant Buying Power Update");
                    col1.Width = 140;
                    col1.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                    col1.DataComparer = new CompareString();
                    col1.CanBeSorted = false;
                    int pos1 = this.PRI_oGdAccount.Columns.IndexOf("Auto Liquidate");
                    if (pos1 != -1)
                    {
                        this.PRI_oGdAccount.Columns.Insert(pos1, col1);
                        col1.VisibleIndex = pos1;
                    }
                    else
                    {
                        this.PRI_oGdAccount.Columns.Add(col1);
                    }

                    col1 = new ColumnEx("Ignore Product Qty Limits");
                    col1.Width = 110;
                    col1.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                    col1.DataComparer = new CompareString();
                    col1.CanBeSorted = false;
                    if (pos1 != -1)
                    {
                        this.PRI_oGdAccount.Columns.Insert(pos1 + 1, col1);
                        col1.VisibleIndex = pos1 + 1;
                    }
                    else
                    {
                        this.PRI_oGdAccount.Columns.Add(col1);
                    }
                }

                // Must run after the block that adds "Liquidate Only On Auto Liquidate", since
                // that column is its anchor.
                if (this.PRI_oGdAccount.Columns.IndexOf("Lock On Auto Liquidate") == -1)
                {
                    col1 = new ColumnEx("Lock On Auto Liquidate");
                    col1.Width = 110;
                    col1.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                    col1.DataComparer = new CompareString();
                    col1.CanBeSorted = false;
                    int pos1 = this.PRI_oGdAccount.Columns.IndexOf("Liquidate Only On Auto Liquidate");
                    if (pos1 != -1)
                    {
                        this.PRI_oGdAccount.Columns.Insert(pos1 + 1, col1);
                        col1.VisibleIndex = pos1 + 1;
                    }
                    else
                    {
                        this.PRI_oGdAccount.Columns.Add(col1);
                    }
                }

                // Placed right after "Cumulative Position Limit", which an earlier block creates
                // when it is missing.
                if (this.PRI_oGdAccount.Columns.IndexOf("Total Exposure") == -1)
                {
                    col1 = new ColumnEx("Total Exposure");
                    col1.Width = 80;
                    col1.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    col1.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                    col1.DataComparer = new CompareDecimal();
                    col1.CanBeSorted = false;
                    int pos1 = this.PRI_oGdAccount.Columns.IndexOf("Cumulative Position Limit");
                    if (pos1 != -1)
                    {
                        this.PRI_oGdAccount.Columns.Insert(pos1 + 1, col1);
                        col1.VisibleIndex = pos1 + 1;
                    }
                    else
                    {
                        this.PRI_oGdAccount.Columns.Add(col1);
                    }
                }

                // Anchored on the product "No Trading From (HH:mm:ss)" column, added a few blocks
                // above when missing, so this block has to stay after that one.
                if (this.PRI_oGdProduct.Columns.IndexOf("Total Product Exposure") == -1)
                {
                    col1 = new ColumnEx("Total Product Exposure");
                    col1.Width = 80;
                    col1.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
                    col1.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
                    col1.DataComparer = new CompareDecimal();
                    col1.CanBeSorted = false;
                    int pos1 = this.PRI_oGdProduct.Columns.IndexOf("No Trading From (HH:mm:ss)");
                    if (pos1 != -1)
                    {
                        this.PRI_oGdProduct.Columns.Insert(pos1 + 1, col1);
                        col1.VisibleIndex = pos1 + 1;
                    }
                    else
                    {
                        this.PRI_oGdProduct.Columns.Add(col1);
                    }
                }

                // A layout without "Auto Liquidate" is not upgraded at all: both grids are emptied
                // and InitGrid builds their columns again, discarding anything this method added
                // above.
                if (this.PRI_oGdAccount.Columns.IndexOf("Auto Liquidate") == -1)
                {
                    ClearColumns(this.PRI_oGdAccount);
                    ClearColumns(this.PRI_oGdProduct);

                    InitGrid();
                }
            }
            catch (Exception e)
            {

                // Any failure is logged and both grids are rebuilt, so the user sees a fresh
                // layout rather than a partly upgraded one.
                AppMain.PUB_oCommonFuns.addToLog(e);

                ClearColumns(this.PRI_oGdAccount);
                ClearColumns(this.PRI_oGdProduct);

                InitGrid();
            }
        }
        /// <summary>
        /// Empties a grid's fixed header rows and its columns as preparation for InitGrid. Errors
        /// are logged and swallowed, so callers go on to InitGrid even if clearing fails.
        /// </summary>
        private void ClearColumns(GridEx oGd)
        {
            try
            {
                // Header rows are cleared before the columns they sit above.
                oGd.FixedHeaderRows.Clear();
                oGd.Columns.Clear();
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        /// <summary>
        /// Sets the range, step and decimal places of each numeric input once. Most inputs share
        /// the bound ±999999999999; where a lower bound of 0 or 1 is set, values under it are
        /// outside the input's allowed range.
        /// </summary>
        private void InitNms()
        {
            try
            {
                // Limit and quantity accept negative values down to -999999999999.
                this.PRI_oNmLimit.Nm.Maximum = 999999999999;
                this.PRI_oNmLimit.Nm.Minimum = -999999999999;
                this.PRI_oNmQty.Nm.Maximum = 999999999999;
                this.PRI_oNmQty.Nm.Minimum = -999999999999;

                // Fill rate steps by 0.5 per increment, within the same symmetric bounds.
                this.PRI_oNmFillRate.Nm.Increment = 0.5M;
                this.PRI_oNmFillRate.Nm.Maximum = 999999999999;
                this.PRI_oNmFillRate.Nm.Minimum = -999999999999;

                // Account balance keeps two decimal places and may be negative.
                this.PRI_oNmAccBal.Nm.DecimalPlaces = 2;
                this.PRI_oNmAccBal.Nm.Maximum = 999999999999;
                this.PRI_oNmAccBal.Nm.Minimum = -999999999999;

                // Threshold starts at 0, so it cannot be negative.
                this.PRI_oNmThreshold.Nm.DecimalPlaces = 2;
                this.PRI_oNmThreshold.Nm.Maximum = 999999999999;
                this.PRI_oNmThreshold.Nm.Minimum = 0;

                // Multiplier has a lower bound of 1, so a value below 1 is outside its range.
                this.PRI_oNmMul.Nm.DecimalPlaces = 2;
                this.PRI_oNmMul.Nm.Maximum = 999999999999;
                this.PRI_oNmMul.Nm.Minimum = 1;

                // Steps of 10 from a floor of 0, with two decimal places.
                this.PRI_oNmPc.Nm.DecimalPlaces = 2;
                this.PRI_oNmPc.Nm.Maximum = 999999999999;
                this.PRI_oNmPc.Nm.Increment = 10;
                this.PRI_oNmPc.Nm.Minimum = 0;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        /// <summary>
        /// Colours the row selector areas of a grid: the pane behind them becomes transparent while
        /// the selectors of data rows and of the first fixed header row use the system control
        /// colour. Errors are logged and ignored.
        /// </summary>
        private void SetRowThumb(GridControl oGd)
        {
            try
            {
                oGd.RowSelectorPane.BackColor = Color.Transparent;

                // Changing DataRowTemplate affects the data rows built from that template.
                oGd.DataRowTemplate.RowSelector.BackColor = SystemColors.Control;
                // Indexes FixedHeaderRows[0], so the grid needs at least one fixed header row;
                // otherwise the failure goes to the catch and is only logged.
                oGd.FixedHeaderRows[0].RowSelector.BackColor = SystemColors.Control;
            }
            catch (Exception e)
            {
                AppMain.PUB_oCommonFuns.addToLog(e);
            }
        }
        #endregion
    }
}
