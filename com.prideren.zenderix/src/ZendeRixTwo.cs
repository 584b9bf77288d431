/*
 * Keeps one side of an order book, bid or ask, as price levels held in a SortedDictionary ordered
 * by ascending price. Feed updates go through update, which scans the levels in price order and
 * then deletes, modifies, inserts or appends one level; incVol and clearVol maintain traded
 * volumes. When deltas are enabled, each change is logged through updateDelta into a list of
 * DeltaEntry objects and the entry's pending op code is set. getBook copies a snapshot out and
 * clears those op codes, while clearDeltas empties the list. Rows come from row, which uses a tick
 * table if one is set, else the anchor price and step from setAnchor.
 */
namespace com.prideren.zenderix
{

   using System;
   using System.Collections;
   using System.Collections.Generic;
   using System.Text;


   public class ZendeRixTwo
   {

      /// <summary>
      /// The side of the book decides which edge has its volume reset after a deletion.
      /// </summary>
      public const int TYPE_BID = 1;
      public const int TYPE_ASK = 2;

      /// <summary>
      /// These op codes are stored in BookEntry.PRO_iOp and DeltaEntry; UPD_NIL means no change is
      /// pending.
      /// </summary>
      public const int UPD_NIL = 0;
      public const int UPD_DEL = 1;
      public const int UPD_INS = 2;
      public const int UPD_APP = 3;
      public const int UPD_MOD = 4;

      public ZendeRixTwo(string sName, int iType)
      {

         PRI_oBook        = new SortedDictionary<double, BookEntry>();
         PRI_oDeltas      = new ArrayList();
         PRI_bTrace       = false;

         PRI_sName        = sName;
         PRI_iType        = iType;
         PRI_bTraceUpdates = false;
         PRI_bDeltaUpdates = false;
      }

      /// <summary>
      /// Forwards -1 as the implied quantity, so entries stored through this overload carry -1 in
      /// that field.
      /// </summary>
      public void update(double dPrice, long iQty, int iCount, System.Collections.IDictionary oVolTraded)
      {
         update(dPrice, iQty, -1, iCount, oVolTraded);
      }

      /// <summary>
      /// Prices are matched with ==, so a level is found only when the incoming price equals the
      /// stored one exactly. Quantity 0 deletes an existing level and does nothing for an absent
      /// one. Any other quantity on an existing level replaces qty, implied qty and count, while a
      /// new level is created only for a positive quantity.
      /// </summary>
      public void update(double dPrice, long iQty, long iImpQty, int iCount, System.Collections.IDictionary oVolTraded)
      {

         if (PRI_bTrace)
         {
            System.Console.Out.WriteLine(ToString());
         }

         PRI_lUpdates++;

         IDictionaryEnumerator oEntries;
         BookEntry             oEntry;
         BookEntry             oPrev;
         BookEntry             oNew;

         long lVol;

         int iItems = PRI_oBook.Count;
         int iIndex = 0;

         oPrev = null;

         int iRow;

         /* check if price at index */

         foreach (KeyValuePair<double, BookEntry> kvp in PRI_oBook)
         {

            // Walks the levels from lowest to highest price. The first level not below dPrice
            // decides the outcome, so the scan stops at the matching or next-higher level.
            oEntry = kvp.Value;



            if (dPrice == oEntry.PRO_dPrice)
            {

               if (iQty == 0)
               {

                  if (PRI_bTraceUpdates)
                  {
                     System.Console.Out.WriteLine(typeDesc() + " del " + oEntry.lineDesc());
                  }

                  if (PRI_bDeltaUpdates)
                  {
                     updateDelta(oEntry, UPD_DEL);
                  }

                  // Removing during the foreach is safe here only because the method returns
                  // before the enumerator is advanced again.
                  PRI_oBook.Remove(dPrice);

                  // The level that becomes the new edge has its PRO_iVol reset: for asks that is
                  // the new lowest level, and for bids the new highest, which is oPrev, the level
                  // just below the removed one. In any other case oEntry still holds the removed
                  // entry, so only that detached object is touched.
                  if (iIndex == 0 && PRI_iType == TYPE_ASK)
                  {
                     oEntries = (IDictionaryEnumerator)PRI_oBook.GetEnumerator();

                     // A fresh enumerator is needed because the map has changed; an emptied book
                     // leaves oEntry null.
                     if (oEntries.MoveNext())
                     {
                        oEntry = (BookEntry)oEntries.Value;
                     }
                     else
                     {
                        oEntry = null;
                     }

                  }
                  else if (iIndex == iItems - 1 && PRI_iType == TYPE_BID)
                  {
                     oEntry = oPrev;
                  }

                  if (oEntry != null)
                  {
                     oEntry.PRO_iVol = 0;
                  }

               }
               else
               {

                  if (PRI_bTraceUpdates)
                  {
                     System.Console.Out.WriteLine(typeDesc() + " mod " + oEntry.lineDesc() + " qty -> " + iQty.ToString() + ", imp qty -> " + iImpQty.ToString() + ", count -> " + iCount.ToString());
                  }

                  if (PRI_bDeltaUpdates)
                  {
                     updateDelta(oEntry, UPD_MOD);
                  }

                  oEntry.PRO_iQty    = iQty;
                  oEntry.PRO_iImpQty = iImpQty;
                  oEntry.PRO_iCount  = iCount;
               }

               return;
            }
            else if (dPrice < oEntry.PRO_dPrice)
            {

               // dPrice lies between oPrev and this level, or below every level, so it is logged
               // as an insert and the map places it in order. Example: with levels 10.0 and 10.5,
               // price 10.25 stops here at 10.5.
               if (iQty > 0)
               {

                  // oVolTraded is keyed by a boxed int row. Its value must be a boxed long,
                  // because unboxing to long needs that exact type.
                  iRow = row(dPrice);

                  if (oVolTraded.Contains(iRow))
                  {
                     lVol = (long)oVolTraded[iRow];
                  }
                  else
                  {
                     lVol = 0;
                  }

                  oNew = new BookEntry(dPrice, iQty, iImpQty, lVol, iCount, iRow);

                  if (PRI_bTraceUpdates)
                  {
                     System.Console.Out.WriteLine(typeDesc() + " ins " + oNew.lineDesc());
                  }

                  if (PRI_bDeltaUpdates)
                  {
                     updateDelta(oNew, UPD_INS);
                  }

                  PRI_oBook.Add(dPrice, oNew);

               }

               return;
            }

            oPrev = oEntry;
            iIndex++;
         }

         // This is reached only when dPrice is above every level or the book is empty, so the new
         // level goes on top and is logged as an append.
         if (iQty > 0)
         {

            iRow = row(dPrice);

            if (oVolTraded.Contains(iRow))
            {
               lVol = (long)oVolTraded[iRow];
            }
            else
            {
               lVol = 0;
            }

            oNew = new BookEntry(dPrice, iQty, iImpQty, lVol, iCount, iRow);

            if (PRI_bTraceUpdates)
            {
               System.Console.Out.WriteLine(typeDesc() + " app " + oNew.lineDesc());
            }

            if (PRI_bDeltaUpdates)
            {
               updateDelta(oNew, UPD_APP);
            }

            PRI_oBook.Add(dPrice, oNew);
         }

         return;

      }

      /// <summary>
      /// Runs the same scan as the five-argument update but tracks quantity only. New levels use
      /// the constructor that sets implied qty and count to -1, and a modify changes PRO_iQty
      /// alone.
      /// </summary>
      public void update(double dPrice, long iQty, System.Collections.IDictionary oVolTraded)
      {

         if (PRI_bTrace)
         {
            System.Console.Out.WriteLine(ToString());
         }

         PRI_lUpdates++;

         IDictionaryEnumerator oEntries;
         BookEntry             oEntry;
         BookEntry             oPrev;
         BookEntry             oNew;

         long lVol;

         int iItems = PRI_oBook.Count;
         int iIndex = 0;

         oPrev = null;

         int iRow;

         /* check if price at index */

         foreach( KeyValuePair<double, BookEntry> kvp in PRI_oBook )
         {

            oEntry = kvp.Value;

            if (dPrice == oEntry.PRO_dPrice)
            {

               if (iQty == 0)
               {

                  if (PRI_bTraceUpdates)
                  {
                     System.Console.Out.WriteLine(typeDesc() + " del " + oEntry.lineDesc());
                  }

                  if (PRI_bDeltaUpdates)
                  {
                     updateDelta(oEntry, UPD_DEL);
                  }

                  PRI_oBook.Remove(dPrice);

                  if (iIndex == 0 && PRI_iType == TYPE_ASK)
                  {
                     oEntries = (IDictionaryEnumerator)PRI_oBook.GetEnumerator();

                     if (oEntries.MoveNext())
                     {
                        oEntry = (BookEntry)oEntries.Value;
                     }
                     else
                     {
                        oEntry = null;
                     }
                  }
                  else if (iIndex == iItems - 1 && PRI_iType == TYPE_BID)
                  {
                     oEntry = oPrev;
                  }

                  if (oEntry != null)
                  {
                     oEntry.PRO_iVol = 0;
                  }

               }
               else
               {

                  if (PRI_bTraceUpdates)
                  {
                     System.Console.Out.WriteLine(typeDesc() + " mod " + oEntry.lineDesc() + " qty -> " + iQty.ToString());
                  }

                  if (PRI_bDeltaUpdates)
                  {
                     updateDelta(oEntry, UPD_MOD);
                  }

                  oEntry.PRO_iQty = iQty;
               }

               return;
            }
            else if (dPrice < oEntry.PRO_dPrice)
            {

               if (iQty > 0)
               {

                  iRow = row(dPrice);

                  if (oVolTraded.Contains(iRow))
                  {
                     lVol = (long)oVolTraded[iRow];
                  }
                  else
                  {
                     lVol = 0;
                  }

                  oNew = new BookEntry(dPrice, iQty, lVol, iRow);

                  if (PRI_bTraceUpdates)
                  {
                     System.Console.Out.WriteLine(typeDesc() + " ins " + oNew.lineDesc());
                  }

                  if (PRI_bDeltaUpdates)
                  {
                     updateDelta(oNew, UPD_INS);
                  }

                  PRI_oBook.Add(dPrice, oNew);

               }

               return;
            }

            oPrev = oEntry;
            iIndex++;
         }

         if (iQty > 0)
         {

            iRow = row(dPrice);

            if (oVolTraded.Contains(iRow))
            {
               lVol = (long)oVolTraded[iRow];
            }
            else
            {
               lVol = 0;
            }

            oNew = new BookEntry(dPrice, iQty, lVol, iRow);

            if (PRI_bTraceUpdates)
            {
               System.Console.Out.WriteLine(typeDesc() + " app " + oNew.lineDesc());
            }

            if (PRI_bDeltaUpdates)
            {
               updateDelta(oNew, UPD_APP);
            }

            PRI_oBook.Add(dPrice, oNew);
         }

         return;
      }

      /// <summary>
      /// Adds to both the per-level and the cumulative volume of the level at exactly dPrice. It
      /// returns false and changes nothing if no level has that price.
      /// </summary>
      public bool incVol(double dPrice, long iVol)
      {

         BookEntry oEntry;

         foreach( KeyValuePair<double, BookEntry> kvp in PRI_oBook )
         {
            oEntry = kvp.Value;

            if (dPrice == oEntry.PRO_dPrice)
            {

               if (PRI_bTraceUpdates)
               {
                  System.Console.Out.WriteLine(typeDesc() + " mod " + oEntry.lineDesc() + " vol += " + iVol.ToString());
               }

               if (PRI_bDeltaUpdates)
               {
                  updateDelta(oEntry, UPD_MOD);
               }

               oEntry.PRO_iVol    += iVol;
               oEntry.PRO_iCumVol += iVol;
               return true;
            }
         }

         return false;
      }

      /// <summary>
      /// Zeros only the cumulative volume; PRO_iVol is left as it is.
      /// </summary>
      public void clearVol()
      {
         foreach( KeyValuePair<double, BookEntry> kvp in PRI_oBook )
         {
            kvp.Value.PRO_iCumVol = 0;
         }
      }

      public int depth()
      {
         return PRI_oBook.Count;
      }

      /// <summary>
      /// Returns the lowest-price level whichever side this is, or null when the book is empty.
      /// </summary>
      public BookEntry bestEntry()
      {

         IDictionaryEnumerator oEntries;
         BookEntry oBest;

         oEntries = (IDictionaryEnumerator)PRI_oBook.GetEnumerator();

         if (oEntries.MoveNext())
         {
            oBest = (BookEntry)oEntries.Value;
         }
         else
         {
            oBest = null;
         }

         return oBest;
      }

      /// <summary>
      /// Walks the whole map to reach the highest-price level, and returns null when the book is
      /// empty.
      /// </summary>
      public BookEntry lastEntry()
      {

         IDictionaryEnumerator oEntries;
         BookEntry             oEntry = null;

         oEntries = (IDictionaryEnumerator)PRI_oBook.GetEnumerator();

         while (oEntries.MoveNext())
         {
            oEntry = (BookEntry)oEntries.Value;
         }

         return oEntry;
      }


      /// <summary>
      /// Copies each level, in ascending price order, into caller-owned BookEntry objects that must
      /// already exist in the array. It returns -1 without copying if the array is shorter than the
      /// depth, else the depth. It also resets every live entry's pending op to UPD_NIL but leaves
      /// the delta list alone.
      /// </summary>
      public int getBook(BookEntry[] aEntries)
      {

         BookEntry oEntry;
         int       iItems = PRI_oBook.Count;
         int       iIndex = 0;

         if (aEntries.Length < iItems)
         {
            return -1;
         }


         if (PRI_bTrace)
         {
            System.Console.Out.WriteLine(ToString());
         }

         foreach( KeyValuePair<double, BookEntry> kvp in PRI_oBook )
         {
            oEntry = kvp.Value;
            aEntries[iIndex].PRO_dPrice   = oEntry.PRO_dPrice;
            aEntries[iIndex].PRO_iQty     = oEntry.PRO_iQty;
            aEntries[iIndex].PRO_iImpQty  = oEntry.PRO_iImpQty;
            aEntries[iIndex].PRO_iCount   = oEntry.PRO_iCount;
            aEntries[iIndex].PRO_iRow     = oEntry.PRO_iRow;
            aEntries[iIndex].PRO_iVol     = oEntry.PRO_iVol;
            aEntries[iIndex].PRO_iCumVol  = oEntry.PRO_iCumVol;
            oEntry.PRO_iOp                = UPD_NIL;
            iIndex++;
         }

         return iItems;

      }

      /// <summary>
      /// Clears the pending ops on the entries referenced by the list before emptying it, so the
      /// next change to each entry is logged afresh.
      /// </summary>
      public void clearDeltas()
      {
         for (int iIndex = 0 ; iIndex < PRI_oDeltas.Count ; iIndex++)
         {
            ((DeltaEntry)PRI_oDeltas[iIndex]).PRO_oEntry.PRO_iOp = UPD_NIL;
         }

         PRI_oDeltas.Clear();
      }

      /// <summary>
      /// Returns the live list, not a copy, so it changes with later updates and with clearDeltas.
      /// </summary>
      public System.Collections.IList getDeltas()
      {
         return PRI_oDeltas;
      }

      public long updateCount()
      {
         return PRI_lUpdates;
      }

      /// <summary>
      /// The anchor is the price of row 0 and dDelta is the price step per row; row and price use
      /// both when no tick table is set.
      /// </summary>
      public void setAnchor(double dPrice, double dDelta)
      {
         PRI_dAnchorPrice = dPrice;
         PRI_dDelta       = dDelta;
      }

      public void setTickTable(OmneTickTable oTable)
      {
         PRI_oTickTable = oTable;
      }

      public void setTrace(bool bTrace)
      {
         PRI_bTrace = bTrace;
      }

      public System.String typeDesc()
      {

         if (PRI_iType == TYPE_BID)
         {
            return "bid";
         }
         else if (PRI_iType == TYPE_ASK)
         {
            return "ask";
         }
         else
         {
            return "unk";
         }
      }

      public void disableDeltas()
      {
         PRI_bDeltaUpdates = false;
      }

      public void enableDeltas()
      {
         PRI_bDeltaUpdates = true;
      }

      public void disableUpdateTracing()
      {
         PRI_bTraceUpdates = false;
      }

      public void enableUpdateTracing()
      {
         PRI_bTraceUpdates = true;
      }

      public override System.String ToString()
      {

         StringBuilder sBuf = new StringBuilder();

         int iItems = PRI_oBook.Count;

         sBuf.Append(PRI_sName + " : (" + iItems.ToString() + ", " + PRI_lUpdates.ToString() + ") : \n\n");

         BookEntry oEntry;

         foreach( KeyValuePair<double, BookEntry> kvp in PRI_oBook )
         {
            oEntry = kvp.Value;
            sBuf.Append(String.Format("{0, 12} {1, 12} {2, 12},  ({3}, {4})\n", oEntry.PRO_dPrice, oEntry.PRO_iQty, oEntry.PRO_iVol, oEntry.PRO_iCount, oEntry.PRO_iCumVol));
         }

         sBuf.Append("\n");
         return sBuf.ToString();
      }

      /// <summary>
      /// Keeps at most one pending op per entry and logs a DeltaEntry for each accepted change. A
      /// repeated modify is dropped. Any op after a delete, or an insert or append after a create
      /// or modify, prints a warning but is still logged. Example: insert, modify, modify gives
      /// deltas ins and mod, because the first modify replaces the pending op.
      /// </summary>
      private void updateDelta(BookEntry oEntry, int iOp)
      {

         if (oEntry.PRO_iOp == UPD_DEL)
         {
            System.Console.Out.WriteLine(oEntry.lineDesc() + " : invalid op " + iOp.ToString() + " after del");
         }
         else if (oEntry.PRO_iOp == UPD_INS || oEntry.PRO_iOp == UPD_APP)
         {
            if (iOp == UPD_INS || iOp == UPD_APP)
            {
               System.Console.Out.WriteLine(oEntry.lineDesc() + " : invalid op " + iOp.ToString() + " after crt");
            }
         }
         else if (oEntry.PRO_iOp == UPD_MOD)
         {
            if (iOp == UPD_INS || iOp == UPD_APP)
            {
               System.Console.Out.WriteLine(oEntry.lineDesc() + " : invalid op " + iOp.ToString() + " after crt");
            }
            else if (iOp == UPD_MOD)
            {
               return;
            }
         }

         oEntry.PRO_iOp = iOp;
         PRI_oDeltas.Add(new DeltaEntry(oEntry, iOp));
      }

      private void trace(string sText)
      {
         if (PRI_bTrace)
         {
            System.Console.Out.Write(sText);
         }
      }

      /// <summary>
      /// Without a tick table, the row is the rounded count of steps from the anchor: anchor 100.0,
      /// step 0.25 and price 100.75 give row 3. Math.Round rounds halves to even, so 2.5 steps
      /// gives row 2.
      /// </summary>
      private int row(double dPrice)
      {
         if (PRI_oTickTable == null)
         {
            return (int)System.Math.Round((dPrice - PRI_dAnchorPrice) / PRI_dDelta);
         }
         else
         {
            return PRI_oTickTable.index(dPrice);
         }
      }

      /// <summary>
      /// This is the inverse of row for the anchor case: row 3 with anchor 100.0 and step 0.25
      /// gives 100.75.
      /// </summary>
      public double price(int iRow)
      {
         if (PRI_oTickTable == null)
         {
            return PRI_dAnchorPrice + (iRow * PRI_dDelta);
         }
         else
         {
            return PRI_oTickTable.price(iRow);
         }
      }

      private void traceLine(string sText)
      {
         if (PRI_bTrace)
         {
            System.Console.Out.Write(sText + "\n");
         }
      }

      /// <summary>
      /// Keyed by price, so enumeration always runs from lowest to highest price.
      /// </summary>
      private System.Collections.Generic.SortedDictionary<double, BookEntry> PRI_oBook;
      private OmneTickTable PRI_oTickTable;
      private double        PRI_dAnchorPrice;
      private double        PRI_dDelta;
      /// <summary>
      /// Counts calls to either full update overload, including calls that change nothing.
      /// </summary>
      private long          PRI_lUpdates;
      /// <summary>
      /// When set, the whole book is printed before each update and in getBook, and trace and
      /// traceLine write their text.
      /// </summary>
      private bool          PRI_bTrace;
      private string        PRI_sName;
      private int           PRI_iType;
      private IList         PRI_oDeltas;
      /// <summary>
      /// When set, each change goes through updateDelta.
      /// </summary>
      private bool          PRI_bDeltaUpdates;
      private bool          PRI_bTraceUpdates;
   }
}
