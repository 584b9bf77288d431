/*
 * Pairs a book entry with the change code recorded against it, so ZendeRixTwo can keep a list of
 * changes and print each one as a labelled line.
 */
namespace com.prideren.zenderix
{
   using System;
   using System.Text;

   public class DeltaEntry
   {


      public DeltaEntry(BookEntry oEntry, int iOp)
      {
         // This holds a reference to the live entry, so later changes to that entry show through
         // in this delta.
         PRO_oEntry = oEntry;
         PRO_iOp    = iOp;
      }

      public BookEntry entry()
      {
         return PRO_oEntry;
      }

      public int op()
      {
         return PRO_iOp;
      }

      /// <summary>
      /// Maps the op constants from ZendeRixTwo to short labels. Any other value gives "unk".
      /// </summary>
      private string opDesc()
      {
         if (PRO_iOp == ZendeRixTwo.UPD_APP)
         {
            return "app";
         }
         else if (PRO_iOp == ZendeRixTwo.UPD_INS)
         {
            return "ins";
         }
         else if (PRO_iOp == ZendeRixTwo.UPD_DEL)
         {
            return "del";
         }
         else if (PRO_iOp == ZendeRixTwo.UPD_MOD)
         {
            return "mod";
         }
         else
         {
            return "unk";
         }
      }

      public System.String lineDesc()
      {
         StringBuilder sBuf = new StringBuilder();
         // Output looks like "DELTA ins : BookEntry : ..." followed by the entry's columns.
         sBuf.Append("DELTA " + opDesc() + " : " + PRO_oEntry.lineDesc());
         return sBuf.ToString();
      }


      protected internal BookEntry PRO_oEntry;
      protected internal int       PRO_iOp;
   }

}
