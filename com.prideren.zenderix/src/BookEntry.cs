/*
 * Holds one price level of an order book: price, quantity, implied quantity, order count, row
 * index, traded volumes and a pending change code. ZendeRixTwo creates, updates and copies these
 * entries, and DeltaEntry wraps them to record changes.
 */
namespace com.prideren.zenderix
{
   using System;
   using System.Text;

   public class BookEntry
   {


      /// <summary>
      /// Every constructor starts PRO_iVol at 0, and the starting traded volume goes into
      /// PRO_iCumVol instead.
      /// </summary>
      public BookEntry(double dPrice, long iQty, long iImpQty, long iCumVol, int iCount, int iRow)
      {
         PRO_dPrice   = dPrice;
         PRO_iQty     = iQty;
         PRO_iImpQty  = iImpQty;
         PRO_iCount   = iCount;
         PRO_iRow     = iRow;
         PRO_iVol     = 0;
         PRO_iCumVol  = iCumVol;
      }

      /// <summary>
      /// A value of -1 marks a field the caller did not supply. Here that is the implied quantity;
      /// the four-argument form also leaves the count at -1.
      /// </summary>
      public BookEntry(double dPrice, long iQty, long iCumVol, int iCount, int iRow)
      {
         PRO_dPrice   = dPrice;
         PRO_iQty     = iQty;
         PRO_iCount   = iCount;
         PRO_iRow     = iRow;
         PRO_iVol     = 0;
         PRO_iCumVol  = iCumVol;
         PRO_iImpQty  = -1;
      }

      public BookEntry(double dPrice, long iQty, long iCumVol, int iRow)
      {
         PRO_dPrice   = dPrice;
         PRO_iQty     = iQty;
         PRO_iRow     = iRow;
         PRO_iVol     = 0;
         PRO_iCumVol  = iCumVol;
         PRO_iImpQty  = -1;
         PRO_iCount   = -1;
      }


      public BookEntry()
      {
         PRO_dPrice   = 0;
         PRO_iQty     = 0;
         PRO_iCount   = 0;
         PRO_iVol     = 0;
         PRO_iRow     = 0;
         PRO_iImpQty  = -1;
         PRO_iCount   = -1;
      }

      public int row()
      {
         return PRO_iRow;
      }

      public System.String lineDesc()
      {
         StringBuilder sBuf = new StringBuilder();
         // The last column is the pending op code, 0 to 4 as defined in ZendeRixTwo.
         sBuf.Append(String.Format("BookEntry : {0, 4} {1, 12:0.000} {2, 12} {3, 12} {4, 5} {5, 12} {6, 12} {7, 1}", PRO_iRow, PRO_dPrice, PRO_iQty, PRO_iImpQty, PRO_iCount, PRO_iVol, PRO_iCumVol, PRO_iOp));
         return sBuf.ToString();
      }

      protected internal double PRO_dPrice;
      protected internal long   PRO_iQty;
      protected internal long   PRO_iImpQty;
      protected internal int    PRO_iCount;
      /// <summary>
      /// ZendeRixTwo.incVol adds to this, and it is reset to 0 when this level becomes the lowest
      /// ask or highest bid after a deletion.
      /// </summary>
      protected internal long   PRO_iVol;
      /// <summary>
      /// Seeded from the caller's per-row volume map, raised by incVol and zeroed by clearVol.
      /// </summary>
      protected internal long   PRO_iCumVol;
      protected internal int    PRO_iRow;
      /// <summary>
      /// Set by ZendeRixTwo.updateDelta and reset to UPD_NIL by getBook and clearDeltas.
      /// </summary>
      protected internal int    PRO_iOp;
   }

}
