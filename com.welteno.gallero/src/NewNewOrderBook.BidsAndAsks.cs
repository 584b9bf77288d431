/*
 * Fills and updates the order-book ladder grid from the book keeper's data. FillPrices builds one
 * grid row per price level and sets PRI_iRows. The bid and ask setters then write volumes, order
 * counts and highlight colours into those rows. Book rows are turned into grid rows through
 * BookToDisplay, and each update checks its row index against 0..PRI_iRows-1 before touching the
 * grid. The best-volume helpers keep their numbers in cell Tags, not Values, and the manual ones
 * work on rows stored in PRI_iLastBestAsk and PRI_iLastBestBid. Every non-empty method catches its
 * own exceptions and logs them, so a failure ends only the current update.
 */
using com.prideren.omne.ose;
using com.prideren.zenderix;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.Grid.Collections;
using Xceed.Grid.Editors;
namespace com.welteno.gallero
{
   public partial class NewNewOrderBook:SavableForm,INotification,RqCb,WatchCb,ISavable,IUpdateSettings,IPopulateContract,IOBNotify
   {
      /// <summary>
      /// Writes iVol as the Value of column sField in grid row iIndex. iIndex is already a display
      /// row, so it is not passed through BookToDisplay. Indexes outside 0..PRI_iRows-1 are ignored
      /// without notice, and any exception is caught and logged.
      /// </summary>
      private void SetBidAskVolsManual(int iIndex,string sField,int iVol)
      {
         try
         {
            if(iIndex < (int)this.PRI_iRows&&iIndex >= 0)
            {
               Cell oCell=((CellRow)((ReadOnlyDataRowList)this.PRI_oGrid.DataRows)[iIndex]).Cells[sField];
               oCell.Value=iVol;
               // Invalidate makes the grid repaint this cell so the new Value shows.
               oCell.Invalidate();
            }
         }
         catch(Exception oEx)
         {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
         }
      }

      /// <summary>
      /// Puts the book keeper's best ask volume into the Tag of the GDHTOTALTRADEVOL cell, on the
      /// row already stored in PRI_iLastBestAsk. This method does not look the row up. The caller
      /// must set PRI_iLastBestAsk first, and the -1 left by the clear methods makes the call a
      /// no-op.
      /// </summary>
      private void SetBestAskVolsManual()
      {
         try
         {
            if(this.PRI_iLastBestAsk < (int)this.PRI_iRows&&this.PRI_iLastBestAsk >= 0)
            {
               Cell oCell=((CellRow)((ReadOnlyDataRowList)this.PRI_oGrid.DataRows)[this.PRI_iLastBestAsk]).Cells[NewNewOrderBook.GDHTOTALTRADEVOL];
               long lVol=this.PRI_oBookKeeper.bestAskVol();
               // A zero volume is stored as null rather than as 0, so the Tag is empty when
               // nothing rests at the best ask. Any other volume is boxed into the Tag as a long.
               // The cell's Value is never changed here.
               oCell.Tag=(lVol==0L)?null:(object)lVol;
               oCell.Invalidate();
            }
         }
         catch(Exception oEx)
         {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
         }
      }

      /// <summary>
      /// Bid side of SetBestAskVolsManual: same column and same Tag handling, driven by
      /// PRI_iLastBestBid and bestBidVol.
      /// </summary>
      private void SetBestBidVolsManual()
      {
         try
         {
            if(this.PRI_iLastBestBid < (int)this.PRI_iRows&&this.PRI_iLastBestBid >= 0)
            {
               Cell oCell=((CellRow)((ReadOnlyDataRowList)this.PRI_oGrid.DataRows)[this.PRI_iLastBestBid]).Cells[NewNewOrderBook.GDHTOTALTRADEVOL];
               long lVol=this.PRI_oBookKeeper.bestBidVol();
               // As on the ask side, a bestBidVol of 0 leaves the Tag null, while 25 stores 25L.
               oCell.Tag=(lVol==0L)?null:(object)lVol;
               oCell.Invalidate();
            }
         }
         catch(Exception oEx)
         {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
         }
      }

      /// <summary>
      /// Empties the Tag of the "Volume" column on the rows that the book keeper reports as the
      /// last ask row and the last bid row. Each row is first mapped through BookToDisplay. Unlike
      /// the manual clears, it resets no stored row field.
      /// </summary>
      private void ClearBestVols()
      {
         try
         {
            int iAsk=this.BookToDisplay(this.PRI_oBookKeeper.lastAskRow());
            int iBid=this.BookToDisplay(this.PRI_oBookKeeper.lastBidRow());
            // The two sides are checked on their own, so an out-of-range ask row does not stop the
            // bid row from being cleared.
            if(iAsk >= 0&&iAsk < (int)this.PRI_iRows)
            {
               Cell oCell=((CellRow)((ReadOnlyDataRowList)this.PRI_oGrid.DataRows)[iAsk]).Cells["Volume"];
               oCell.Tag=null;
               oCell.Invalidate();
            }
            if(iBid >= 0&&iBid < (int)this.PRI_iRows)
            {
               Cell oCell=((CellRow)((ReadOnlyDataRowList)this.PRI_oGrid.DataRows)[iBid]).Cells["Volume"];
               oCell.Tag=null;
               oCell.Invalidate();
            }
         }
         catch(Exception oEx)
         {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
         }
      }

      /// <summary>
      /// Same as ClearBestVols, but it targets the book keeper's current best ask and best bid rows
      /// (bestAskRow and bestBidRow), not the last ones.
      /// </summary>
      private void ClearBestVols_RealTime()
      {
         try
         {
            int iAsk=this.BookToDisplay(this.PRI_oBookKeeper.bestAskRow());
            int iBid=this.BookToDisplay(this.PRI_oBookKeeper.bestBidRow());
            if(iAsk >= 0&&iAsk < (int)this.PRI_iRows)
            {
               Cell oCell=((CellRow)((ReadOnlyDataRowList)this.PRI_oGrid.DataRows)[iAsk]).Cells["Volume"];
               oCell.Tag=null;
               oCell.Invalidate();
            }
            if(iBid >= 0&&iBid < (int)this.PRI_iRows)
            {
               Cell oCell=((CellRow)((ReadOnlyDataRowList)this.PRI_oGrid.DataRows)[iBid]).Cells["Volume"];
               oCell.Tag=null;
               oCell.Invalidate();
            }
         }
         catch(Exception oEx)
         {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
         }
      }

      /// <summary>
      /// Clears the "Volume" Tag on both stored best rows. It then sets each stored index back to
      /// -1, so later SetBestAskVolsManual and SetBestBidVolsManual calls, and these clears, do
      /// nothing until a new row is stored.
      /// </summary>
      private void ClearBestVolsManual()
      {
         try
         {
            Cell oCell;
            if(this.PRI_iLastBestAsk < (int)this.PRI_iRows&&this.PRI_iLastBestAsk >= 0)
            {
               oCell=((CellRow)((ReadOnlyDataRowList)this.PRI_oGrid.DataRows)[this.PRI_iLastBestAsk]).Cells["Volume"];
               oCell.Tag=null;
               oCell.Invalidate();
               // The reset to -1 happens only inside the range check. A stored index that is
               // already out of range keeps its old value.
               this.PRI_iLastBestAsk=-1;
            }
            if(this.PRI_iLastBestBid < (int)this.PRI_iRows&&this.PRI_iLastBestBid >= 0)
            {
               oCell=((CellRow)((ReadOnlyDataRowList)this.PRI_oGrid.DataRows)[this.PRI_iLastBestBid]).Cells["Volume"];
               oCell.Tag=null;
               oCell.Invalidate();
               this.PRI_iLastBestBid=-1;
            }
         }
         catch(Exception oEx)
         {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
         }
      }

      /// <summary>
      /// Ask-only clear of the GDHTOTALTRADEVOL Tag, the column that SetBestAskVolsManual writes.
      /// Afterwards PRI_iLastBestAsk becomes -1.
      /// </summary>
      private void ClearBestAskVolsManual()
      {
         try
         {
            if(this.PRI_iLastBestAsk < (int)this.PRI_iRows&&this.PRI_iLastBestAsk >= 0)
            {
               Cell oCell=((CellRow)((ReadOnlyDataRowList)this.PRI_oGrid.DataRows)[this.PRI_iLastBestAsk]).Cells[NewNewOrderBook.GDHTOTALTRADEVOL];
               oCell.Tag=null;
               oCell.Invalidate();
               this.PRI_iLastBestAsk=-1;
            }
         }
         catch(Exception oEx)
         {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
         }
      }

      /// <summary>
      /// Bid-only counterpart of ClearBestAskVolsManual. Once the Tag is cleared, PRI_iLastBestBid
      /// drops to -1, so SetBestBidVolsManual skips until a new row is stored.
      /// </summary>
      private void ClearBestBidVolsManual()
      {
         try
         {
            if(this.PRI_iLastBestBid < (int)this.PRI_iRows&&this.PRI_iLastBestBid >= 0)
            {
               // Clears the GDHTOTALTRADEVOL cell, the same column that SetBestBidVolsManual
               // writes to.
               Cell oCell=((CellRow)((ReadOnlyDataRowList)this.PRI_oGrid.DataRows)[this.PRI_iLastBestBid]).Cells[NewNewOrderBook.GDHTOTALTRADEVOL];
               oCell.Tag=null;
               oCell.Invalidate();
               this.PRI_iLastBestBid=-1;
            }
         }
         catch(Exception oEx)
         {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
         }
      }

      /// <summary>
      /// Builds the price ladder in three steps. First it resolves the top, bottom, open and close
      /// price strings to display rows. Then it adds one grid row per price level. Last, it runs
      /// the updates that need filled rows: indicators, settlement, lean price, VWAP, and account
      /// data when there is an account.
      /// </summary>
      private void FillPrices()
      {
         try
         {
            if(this.PRI_sTopPrice.Length!=0)
            {
               this.PRI_iTop=this.BookToDisplay(this.PRI_oBookKeeper.row(Convert.ToDouble(this.PRI_sTopPrice)));
            }
            if(this.PRI_sBotPrice.Length!=0)
            {
               this.PRI_iBottom=this.BookToDisplay(this.PRI_oBookKeeper.row(Convert.ToDouble(this.PRI_sBotPrice)));
            }
            if(this.PRI_sOpenInd.Length!=0)
            {
               this.PRI_iOpenInd=this.BookToDisplay(this.PRI_oBookKeeper.row(Convert.ToDouble(this.PRI_sOpenInd)));
            }
            if(this.PRI_sCloseInd.Length!=0)
            {
               this.PRI_iCloseInd=this.BookToDisplay(this.PRI_oBookKeeper.row(Convert.ToDouble(this.PRI_sCloseInd)));
            }
            this.PRI_oTags.Clear();
            // PRI_iRows starts as the most rows the ladder may get, 2*INCREMENT+1; an INCREMENT of
            // 50 gives 101. PRI_iRows_W_LIM sits 20 rows below it, at 81. Both values are worked
            // out again from the real count after the loop.
            this.PRI_iRows=2*this.INCREMENT+1;
            this.PRI_iRows_W_LIM=this.PRI_iRows-20;
            for(int num=0;num < this.PRI_iRows;num++)
            {
               // Each display index is mapped back to a book row for its price. A NaN price ends
               // the loop at that index, so the ladder may hold fewer than 2*INCREMENT+1 rows.
               double dPrice=this.PRI_oBookKeeper.price(this.DisplayToBook(num));
               if(double.IsNaN(dPrice))
               {
                  break;
               }
               CustomDataRow cr=this.PRI_oGrid.DataRows.AddNew() as CustomDataRow;
               // The volume at the level goes into the Tag of "Total Volume" only when it is
               // non-zero. Zero leaves that Tag unset on the new row.
               long iVol=this.PRI_oBookKeeper.volAtPrice(dPrice);
               if(iVol!=0L)
               {
                  Cell oCell=((CellRow)cr).Cells["Total Volume"];
                  oCell.Tag=(object)iVol;
                  oCell.Invalidate();
               }
               // The price is first written with up to 15 decimals and no trailing zeros: 101.25
               // stays "101.25" and 100.0 becomes "100". CalTick then converts it to the token's
               // tick display format.
               string sPrice=CalTick.GetInTickFormatNoCache(this.PRI_sToken,dPrice.ToString("0.###############"));
               Cell oCell2=((CellRow)cr).Cells["Price"];
               oCell2.Value=sPrice;
               // Rows above PRI_iTop or below PRI_iBottom get InactivePriceColor, and the rest get
               // the default colour. With PRI_iTop 10 and PRI_iBottom 90, rows 0-9 and 91 onward
               // are shaded.
               if(num < this.PRI_iTop|| num > this.PRI_iBottom)
               {
                  oCell2.BackColor=AppMain.PUB_oGlobalOptions.InactivePriceColor;
               }
               else
               {
                  oCell2.ResetBackColor();
               }
               // The row Tag holds the price in API format, while the Price cell shows the tick
               // format. PRI_oTags maps the displayed string to its row, so a row can be found
               // from its displayed price.
               cr.Tag=(object)MainFrame.GetInAPIFormat(this.PRI_sToken,sPrice);
               cr.EndEdit();
               this.PRI_oTags.Add(sPrice,cr);
            }
            // The real row count replaces the provisional one, so every later range check (iRow <
            // PRI_iRows) matches the rows that exist.
            this.PRI_iRows=this.PRI_oGrid.DataRows.Count;
            this.PRI_iRows_W_LIM=this.PRI_iRows-20;
            // PRI_bFilled is raised before the open, close, settlement, lean-price and VWAP
            // updates below. The held lean-price and VWAP strings are applied to the finished
            // ladder here.
            this.PRI_bFilled=true;
            this.UpdateOpenInd();
            this.UpdateCloseInd();
            this.UpdateSettPrice();
            this.SetLeanPrice(this.PRI_sLeanPriceHold);
            this.UpdateVwap(this.PRI_sVwapHold);
            if(this.PRI_bMP)
            {
               this.GetMP();
            }
            // Account work needs a non-empty account key. doUpdatePNL and UpdateTopPart run only
            // once the position store reports completion, while PopulateOrders runs whenever an
            // account key is present.
            if(!MainFrame.IsEmpty(this.PRI_sAccKey))
            {
               if(AppMain.PUB_oPositionStore.PUB_bPosCompleted)
               {
                  this.doUpdatePNL();
                  this.UpdateTopPart(true);
               }
               this.PopulateOrders();
            }
         }
         catch(Exception oEx)
         {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
         }
      }

      private void ClearLastBids()
      {
         try
         {
            RackEntry[] oBids=this.PRI_oBookKeeper.lastBids();
         }
         catch(Exception oEx)
         {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
         }
      }

      private void ClearLastAsks()
      {
         try
         {
            RackEntry[] oAsks=this.PRI_oBookKeeper.lastAsks();
         }
         catch(Exception oEx)
         {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
         }
      }

      /// <summary>
      /// Menu click handler. All the work is in TryOptions, which has its own try/catch, so this
      /// outer catch logs only what escapes that call.
      /// </summary>
      private void MnuOptionsClick(object oSender,EventArgs oArgs)
      {
         try
         {
            this.TryOptions();
         }
         catch(Exception oEx)
         {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
         }
      }

      /// <summary>
      /// Opens an EquityOptions window for this book's token, passing the account key and the
      /// Attached flag. The first argument is built as sUndSymbol, then the configured symbol
      /// separator, then sSymbol.
      /// </summary>
      private void TryOptions()
      {
         try
         {
            string sUndSymbol=string.Empty;
            string sSymbol=string.Empty;
            string sExpiry=null;
            MarketRecord mrc;
            // When the token is null or not in the market store, both parts stay empty and sExpiry
            // stays null. The window still opens, with a first argument made of the separator
            // alone.
            if(this.PRI_sToken!=null&&AppMain.PUB_oMarketStore.Contains(this.PRI_sToken,out mrc))
            {
               // If field 81 of the record is empty, field 1 supplies sUndSymbol and no expiry is
               // passed. Otherwise field 65 is passed as the expiry. Field 0 supplies sSymbol in
               // both cases.
               sUndSymbol=mrc.Get(81);
               if(sUndSymbol.Length==0)
               {
                  sUndSymbol=mrc.Get(1);
               }
               else
               {
                  sExpiry=mrc.Get(65);
               }
               sSymbol=mrc.Get(0);
            }
            EquityOptions oMain=new EquityOptions(sUndSymbol+AppMain.PUB_oGlobalOptions.SymbolSeparator.ToString()+sSymbol,this.PRI_sAccKey,this.Attached);
            oMain.SetExpiry(sExpiry);
            oMain.Show();
         }
         catch(Exception oEx)
         {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
         }
      }

      private void ClearBidsAllButBest()
      {
      }

      private void ClearAsksAllButBest()
      {
      }

      /// <summary>
      /// Works on the Price cell of the grid row for the book keeper's last trade equivalent
      /// (lastTradeEqv).
      /// </summary>
      private void ClearLastTrade()
      {
         try
         {
            RackEntry oTrade=this.PRI_oBookKeeper.lastTradeEqv();
            // The method returns early in three cases: there is no such entry, the row is the
            // selected row (PRI_iSelRow, where -1 means none), or the row lies outside the ladder.
            // A selected row therefore keeps its own colouring.
            if(oTrade==null)
            {
               return;
            }
            int iRow=this.BookToDisplay(oTrade.PRO_iRow);
            if(this.PRI_iSelRow!=-1&&this.PRI_iSelRow==iRow)
            {
               return;
            }
            if(iRow < 0||iRow >= this.PRI_iRows)
            {
               return;
            }
            CellRow oCurRow=((CellRow)((ReadOnlyDataRowList)this.PRI_oGrid.DataRows)[iRow]);
            if(iRow < this.PRI_iTop|| iRow > this.PRI_iBottom)
            {
               ((CellElement)oCurRow.Cells["Price"]).BackColor=AppMain.PUB_oGlobalOptions.InactivePriceColor;
            }
            else
            {
               ((CellElement)oCurRow.Cells["Price"]).ResetBackColor();
            }
            ((CellElement)oCurRow.Cells["Price"]).ResetBackColor();
         }
         catch(Exception oEx)
         {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
         }
      }

      /// <summary>
      /// Paints a full set of bid levels from an array. Each entry with PRO_bSet gets its bid
      /// volume, BestBuyColor and order count on its mapped row. Unset entries and rows outside the
      /// ladder are skipped one at a time, so the rest of the array is still painted.
      /// </summary>
      private void SetCurBids(RackEntry[] oBids)
      {
         try
         {
            int i=0;
            int iLength=oBids.Length;
            while(true)
            {
               int iI=i;
               int iLength2=iLength;
               if(iI >= iLength2)
                  break;
               if(oBids[i].PRO_bSet)
               {
                  int iRow=this.BookToDisplay(oBids[i].PRO_iRow);
                  if(iRow >= 0&&iRow < (int)this.PRI_iRows)
                  {
                     Cell oCell=((CellRow)((ReadOnlyDataRowList)this.PRI_oGrid.DataRows)[iRow]).Cells[NewNewOrderBook.GDHBIDVOLUME];
                     // The volume shown depends on PRI_oBookType. With PRO_iQty 10 and PRO_iImpQty
                     // 4, ImplicitOnly shows 4, ExplicitOnly shows 6, and any other type shows 10.
                     // ExplicitOnly blanks the cell when PRO_iQty is at most PRO_iImpQty (for
                     // example 4 and 4), and shows plain PRO_iQty when there is no implied part.
                     // Only the default branch passes a zero quantity to FormatSize instead of
                     // blanking the cell.
                     switch(this.PRI_oBookType)
                     {
                     case NewNewOrderBook.BookType.ImplicitOnly:
                        if(oBids[i].PRO_iImpQty>0L)
                        {
                           oCell.Value=this.FormatSize(Convert.ToString(oBids[i].PRO_iImpQty));
                        }
                        else
                        {
                           oCell.Value=string.Empty;
                        }
                        break;
                     case NewNewOrderBook.BookType.ExplicitOnly:
                        if(oBids[i].PRO_iImpQty>0L)
                        {
                           if(oBids[i].PRO_iQty>oBids[i].PRO_iImpQty)
                           {
                              oCell.Value=this.FormatSize(Convert.ToString(oBids[i].PRO_iQty-oBids[i].PRO_iImpQty));
                           }
                           else
                           {
                              oCell.Value=string.Empty;
                           }
                        }
                        else if(oBids[i].PRO_iQty>0L)
                        {
                           oCell.Value=this.FormatSize(Convert.ToString(oBids[i].PRO_iQty));
                        }
                        else
                        {
                           oCell.Value=string.Empty;
                        }
                        break;
                     default:
                        oCell.Value=this.FormatSize(Convert.ToString(oBids[i].PRO_iQty));
                        break;
                     }
                     oCell.BackColor=AppMain.PUB_oGlobalOptions.BestBuyColor;
                     // A positive count is written as text, and zero blanks the cell. A negative
                     // count matches neither branch, so the old count stays.
                     if(oBids[i].PRO_iCount>0)
                     {
                        ((CellRow)((ReadOnlyDataRowList)this.PRI_oGrid.DataRows)[iRow]).Cells[NewNewOrderBook.GDHBIDCOUNT].Value=Convert.ToString(oBids[i].PRO_iCount);
                     }
                     else if(oBids[i].PRO_iCount==0)
                     {
                        ((CellRow)((ReadOnlyDataRowList)this.PRI_oGrid.DataRows)[iRow]).Cells[NewNewOrderBook.GDHBIDCOUNT].Value=string.Empty;
                     }
                  }
               }
               i++;
            }
         }
         catch(Exception oEx)
         {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
         }
      }

      /// <summary>
      /// List form of SetCurBids, walked from the last element to the first. Besides painting, it
      /// stores in PRI_iMaxBid the display row of the PRI_iMaxLevels-th set entry. This happens
      /// only when PRI_bMaxLevels is on and PRI_iMaxBid is still -1.
      /// </summary>
      private void SetCurBids(IList oBids)
      {
         try
         {
            for(int i=oBids.Count-1,iCount=0;i >= 0;i--)
            {
               RackEntry oNode=(RackEntry)oBids[i];
               if(!oNode.PRO_bSet)
               {
                  continue;
               }
               int iRow=this.BookToDisplay(oNode.PRO_iRow);
               // Because && short-circuits, iCount grows only while both earlier tests pass, and
               // it stops once PRI_iMaxBid is set. With PRI_iMaxLevels 3, the third set entry from
               // the end supplies the row. This test runs before the range check, so the stored
               // row can lie outside the ladder.
               if(this.PRI_bMaxLevels&&this.PRI_iMaxBid==-1&&(iCount=iCount+1)>= this.PRI_iMaxLevels)
               {
                  this.PRI_iMaxBid=iRow;
               }
               if(iRow < 0||iRow >= (int)this.PRI_iRows)
               {
                  // This is break, not continue. The first entry that maps outside the ladder ends
                  // the walk, so entries nearer the start of the list are not painted.
                  break;
               }
               Cell oCell=((CellRow)((ReadOnlyDataRowList)this.PRI_oGrid.DataRows)[iRow]).Cells[NewNewOrderBook.GDHBIDVOLUME];
               // Same book-type volume rules as the array form above.
               switch (this.PRI_oBookType)
               {
                  case com.welteno.gallero.NewNewOrderBook.BookType.ImplicitOnly:
                     if (oNode.PRO_iImpQty > 0L)
                     {
                        oCell.Value = this.FormatSize(Convert.ToString(oNode.PRO_iImpQty));
                     }
                     else
                     {
                        oCell.Value = string.Empty;
                     }
                     break;
                  case NewNewOrderBook.BookType.ExplicitOnly:
                     if (oNode.PRO_iImpQty > 0L)
                     {
                        if (oNode.PRO_iQty > oNode.PRO_iImpQty)
                        {
                           oCell.Value = this.FormatSize(Convert.ToString(oNode.PRO_iQty - oNode.PRO_iImpQty));
                        }
                        else
                        {
                           oCell.Value = string.Empty;
                        }
                     }
                     else if (oNode.PRO_iQty > 0L)
                     {
                        oCell.Value = this.FormatSize(Convert.ToString(oNode.PRO_iQty));
                     }
                     else
                     {
                        oCell.Value = string.Empty;
                     }
                     break;
                  default:
                     oCell.Value = this.FormatSize(Convert.ToString(oNode.PRO_iQty));
                     break;
               }
               oCell.BackColor=AppMain.PUB_oGlobalOptions.BestBuyColor;
               if(oNode.PRO_iCount>0)
               {
                  ((CellRow)((ReadOnlyDataRowList)this.PRI_oGrid.DataRows)[iRow]).Cells[NewNewOrderBook.GDHBIDCOUNT].Value=Convert.ToString(oNode.PRO_iCount);
               }
               else if(oNode.PRO_iCount==0)
               {
                  ((CellRow)((ReadOnlyDataRowList)this.PRI_oGrid.DataRows)[iRow]).Cells[NewNewOrderBook.GDHBIDCOUNT].Value=string.Empty;
               }
            }
         }
         catch(Exception oEx)
         {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
         }
      }

      /// <summary>
      /// Applies bid changes entry by entry. Every entry is processed whatever its PRO_bSet value.
      /// Rows outside the ladder are skipped without ending the loop.
      /// </summary>
      private void SetChangedBids(IList oBids)
      {
         try
         {
            int j=0;
            int iLength=oBids.Count;
            while(true)
            {
               int i=j;
               int iLength2=iLength;
               if(i >= iLength2)
               {
                  break;
               }
               RackEntry oNode=(RackEntry)oBids[j];
               int iRow=this.BookToDisplay(oNode.PRO_iRow);
               if(iRow >= 0&&iRow < (int)this.PRI_iRows)
               {
                  Cell oCell=((CellRow)((ReadOnlyDataRowList)this.PRI_oGrid.DataRows)[iRow]).Cells[NewNewOrderBook.GDHBIDVOLUME];
                  // An entry whose PRO_iOp is 1 blanks the volume and count and resets
                  // BestBuyColor to the default colour. Any other value repaints the level with
                  // the same rules as SetCurBids.
                  if(oNode.PRO_iOp==1)
                  {
                     oCell.Value=string.Empty;
                     oCell.ResetBackColor();
                     ((CellRow)((ReadOnlyDataRowList)this.PRI_oGrid.DataRows)[iRow]).Cells[NewNewOrderBook.GDHBIDCOUNT].Value=string.Empty;
                  }
                  else
                  {
                     switch(this.PRI_oBookType)
                     {
                     case NewNewOrderBook.BookType.ImplicitOnly:
                        if(oNode.PRO_iImpQty>0L)
                        {
                           oCell.Value=this.FormatSize(Convert.ToString(oNode.PRO_iImpQty));
                        }
                        else
                        {
                           oCell.Value=string.Empty;
                        }
                        break;
                     case NewNewOrderBook.BookType.ExplicitOnly:
                        if(oNode.PRO_iImpQty>0L)
                        {
                           if(oNode.PRO_iQty>oNode.PRO_iImpQty)
                           {
                              oCell.Value=this.FormatSize(Convert.ToString(oNode.PRO_iQty-oNode.PRO_iImpQty));
                           }
                           else
                           {
                              oCell.Value=string.Empty;
                           }
                        }
                        else if(oNode.PRO_iQty>0L)
                        {
                           oCell.Value=this.FormatSize(Convert.ToString(oNode.PRO_iQty));
                        }
                        else
                        {
                           oCell.Value=string.Empty;
                        }
                        break;
                     default:
                        oCell.Value=this.FormatSize(Convert.ToString(oNode.PRO_iQty));
                        break;
                     }
                     oCell.BackColor=AppMain.PUB_oGlobalOptions.BestBuyColor;
                     // Count handling matches SetCurBids: positive is shown, zero is blanked,
                     // negative leaves the old text.
                     if(oNode.PRO_iCount>0)
                     {
                        ((CellRow)((ReadOnlyDataRowList)this.PRI_oGrid.DataRows)[iRow]).Cells[NewNewOrderBook.GDHBIDCOUNT].Value=Convert.ToString(oNode.PRO_iCount);
                     }
                     else if(oNode.PRO_iCount==0)
                     {
                        ((CellRow)((ReadOnlyDataRowList)this.PRI_oGrid.DataRows)[iRow]).Cells[NewNewOrderBook.GDHBIDCOUNT].Value=string.Empty;
                     }
                  }
               }
               j++;
            }
         }
         catch(Exception oEx)
         {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
         }
      }

      /// <summary>
      /// Ask counterpart of SetCurBids(RackEntry[]). It uses the same volume and skipping rules,
      /// but writes the "Ask Volume" and "Ask Count" columns by literal name and colours with
      /// BestSellColor.
      /// </summary>
      private void SetCurAsks(RackEntry[] oAsks)
      {
         try
         {
            int i=0;
            int iLength=oAsks.Length;
            while(true)
            {
               int iI=i;
               int iLength2=iLength;
               if(iI >= iLength2)
                  break;
               if(oAsks[i].PRO_bSet)
               {
                  int iRow=this.BookToDisplay(oAsks[i].PRO_iRow);
                  if(iRow >= 0&&iRow < (int)this.PRI_iRows)
                  {
                     Cell oCell=((CellRow)((ReadOnlyDataRowList)this.PRI_oGrid.DataRows)[iRow]).Cells["Ask Volume"];
                     switch(this.PRI_oBookType)
                     {
                     case NewNewOrderBook.BookType.ImplicitOnly:
                        if(oAsks[i].PRO_iImpQty>0L)
                        {
                           oCell.Value=this.FormatSize(Convert.ToString(oAsks[i].PRO_iImpQty));
                        }
                        else
                        {
                           oCell.Value=string.Empty;
                        }
                        break;
                     case NewNewOrderBook.BookType.ExplicitOnly:
                        if(oAsks[i].PRO_iImpQty>0L)
                        {
                           if(oAsks[i].PRO_iQty>oAsks[i].PRO_iImpQty)
                           {
                              oCell.Value=this.FormatSize(Convert.ToString(oAsks[i].PRO_iQty-oAsks[i].PRO_iImpQty));
                           }
                           else
                           {
                              oCell.Value=string.Empty;
                           }
                        }
                        else if(oAsks[i].PRO_iQty>0L)
                        {
                           oCell.Value=this.FormatSize(Convert.ToString(oAsks[i].PRO_iQty));
                        }
                        else
                        {
                           oCell.Value=string.Empty;
                        }
                        break;
                     default:
                        oCell.Value=this.FormatSize(Convert.ToString(oAsks[i].PRO_iQty));
                        break;
                     }
                     oCell.BackColor=AppMain.PUB_oGlobalOptions.BestSellColor;
                     if(oAsks[i].PRO_iCount>0)
                     {
                        ((CellRow)((ReadOnlyDataRowList)this.PRI_oGrid.DataRows)[iRow]).Cells["Ask Count"].Value=Convert.ToString(oAsks[i].PRO_iCount);
                     }
                     else if(oAsks[i].PRO_iCount==0)
                     {
                        ((CellRow)((ReadOnlyDataRowList)this.PRI_oGrid.DataRows)[iRow]).Cells["Ask Count"].Value=string.Empty;
                     }
                  }
               }
               i++;
            }
         }
         catch(Exception oEx)
         {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
         }
      }

      /// <summary>
      /// List form for asks. Unlike the bid list form, it walks from the first element forward. It
      /// stores PRI_iMaxAsk under the same PRI_bMaxLevels and PRI_iMaxLevels rule, counting set
      /// entries from the start of the list.
      /// </summary>
      private void SetCurAsks(IList oAsks)
      {
         try
         {
            int i=0;
            int iCount=0;
            int iLength=oAsks.Count;
            while(true)
            {
               int iI=i;
               int iLength2=iLength;
               if(iI >= iLength2)
                  break;
               RackEntry oNode=(RackEntry)oAsks[i];
               if(oNode.PRO_bSet)
               {
                  int iRow=this.BookToDisplay(oNode.PRO_iRow);
                  // As with bids, iCount advances only while PRI_iMaxAsk is -1, and the row is
                  // taken before the range check.
                  if(this.PRI_bMaxLevels&&this.PRI_iMaxAsk==-1&&(iCount=iCount+1)>= this.PRI_iMaxLevels)
                  {
                     this.PRI_iMaxAsk=iRow;
                  }
                  // An out-of-range row ends the loop, so later entries in the list stay
                  // unpainted.
                  if(iRow < 0||iRow >= (int)this.PRI_iRows)
                  {
                     break;
                  }
                  Cell oCell=((CellRow)((ReadOnlyDataRowList)this.PRI_oGrid.DataRows)[iRow]).Cells[NewNewOrderBook.GDHASKVOLUME];
                  switch (this.PRI_oBookType)
                  {
                     case NewNewOrderBook.BookType.ImplicitOnly:
                        if(oNode.PRO_iImpQty>0L)
                        {
                           oCell.Value=this.FormatSize(Convert.ToString(oNode.PRO_iImpQty));
                        }
                        else
                        {
                           oCell.Value=string.Empty;
                        }
                        break;
                     case NewNewOrderBook.BookType.ExplicitOnly:
                        if(oNode.PRO_iImpQty>0L)
                        {
                           if(oNode.PRO_iQty>oNode.PRO_iImpQty)
                           {
                              oCell.Value=this.FormatSize(Convert.ToString(oNode.PRO_iQty-oNode.PRO_iImpQty));
                           }
                           else
                           {
                              oCell.Value=string.Empty;
                           }
                        }
                        else if(oNode.PRO_iQty>0L)
                        {
                           oCell.Value=this.FormatSize(Convert.ToString(oNode.PRO_iQty));
                        }
                        else
                        {
                           oCell.Value=string.Empty;
                        }
                        break;
                     default:
                        oCell.Value=this.FormatSize(Convert.ToString(oNode.PRO_iQty));
                        break;
                  }
                  oCell.BackColor=AppMain.PUB_oGlobalOptions.BestSellColor;
                  if(oNode.PRO_iCount>0)
                  {
                     ((CellRow)((ReadOnlyDataRowList)this.PRI_oGrid.DataRows)[iRow]).Cells[NewNewOrderBook.GDHASKCOUNT].Value=Convert.ToString(oNode.PRO_iCount);
                  }
                  else if(oNode.PRO_iCount==0)
                  {
                     ((CellRow)((ReadOnlyDataRowList)this.PRI_oGrid.DataRows)[iRow]).Cells[NewNewOrderBook.GDHASKCOUNT].Value=string.Empty;
                  }
               }
               i++;
            }
         }
         catch(Exception oEx)
         {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
         }
      }

      /// <summary>
      /// Ask counterpart of SetChangedBids. A PRO_iOp of 1 blanks GDHASKVOLUME and GDHASKCOUNT and
      /// resets the colour. Other entries are repainted with BestSellColor, and rows outside the
      /// ladder are skipped.
      /// </summary>
      private void SetChangedAsks(IList oAsks)
      {
         try
         {
            int j=0;
            int iLength=oAsks.Count;
            while(true)
            {
               int i=j;
               int iLength2=iLength;
               if(i >= iLength2)
               {
                  break;
               }
               RackEntry oNode=(RackEntry)oAsks[j];
               int iRow=this.BookToDisplay(oNode.PRO_iRow);
               if(iRow >= 0&&iRow < (int)this.PRI_iRows)
               {
                  Cell oCell=((CellRow)((ReadOnlyDataRowList)this.PRI_oGrid.DataRows)[iRow]).Cells[NewNewOrderBook.GDHASKVOLUME];
                  if(oNode.PRO_iOp==1)
                  {
                     oCell.Value=string.Empty;
                     oCell.ResetBackColor();
                     ((CellRow)((ReadOnlyDataRowList)this.PRI_oGrid.DataRows)[iRow]).Cells[NewNewOrderBook.GDHASKCOUNT].Value=string.Empty;
                  }
                  else
                  {
                     switch(this.PRI_oBookType)
                     {
                     case NewNewOrderBook.BookType.ImplicitOnly:
                        if(oNode.PRO_iImpQty>0L)
                        {
                           oCell.Value=this.FormatSize(Convert.ToString(oNode.PRO_iImpQty));
                        }
                        else
                        {
                           oCell.Value=string.Empty;
                        }
                        break;
                     case NewNewOrderBook.BookType.ExplicitOnly:
                        if(oNode.PRO_iImpQty>0L)
                        {
                           if(oNode.PRO_iQty>oNode.PRO_iImpQty)
                           {
                              // For example, PRO_iQty 12 with PRO_iImpQty 5 shows 7 in an
                              // ExplicitOnly book.
                              oCell.Value=this.FormatSize(Convert.ToString(oNode.PRO_iQty-oNode.PRO_iImpQty));
                           }
                           else
                           {
                              oCell.Value=string.Empty;
                           }
                        }
                        else if(oNode.PRO_iQty>0L)
                        {
                           oCell.Value=this.FormatSize(Convert.ToString(oNode.PRO_iQty));
                        }
                        else
                        {
                           oCell.Value=string.Empty;
                        }
                        break;
                     default:
                        oCell.Value=this.FormatSize(Convert.ToString(oNode.PRO_iQty));
                        break;
                     }
                     oCell.BackColor=AppMain.PUB_oGlobalOptions.BestSellColor;
                     if(oNode.PRO_iCount>0)
                     {
                        ((CellRow)((ReadOnlyDataRowList)this.PRI_oGrid.DataRows)[iRow]).Cells[NewNewOrderBook.GDHASKCOUNT].Value=Convert.ToString(oNode.PRO_iCount);
                     }
                     else if(oNode.PRO_iCount==0)
                     {
                        ((CellRow)((ReadOnlyDataRowList)this.PRI_oGrid.DataRows)[iRow]).Cells[NewNewOrderBook.GDHASKCOUNT].Value=string.Empty;
                     }
                  }
               }
               j++;
            }
         }
         catch(Exception oEx)
         {
            AppMain.PUB_oCommonFuns.addToLog(oEx);
         }
      }
   }
}
