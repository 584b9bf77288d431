/*
 * Implements a doubly linked list of objects with one built-in cursor that most operations read or
 * move. first, last, next and prev position the cursor and return its payload; insert places a
 * node before the cursor, append adds one after the tail, and delete removes the cursor node.
 * Head, tail, cursor and the item count are shared by every method and must stay in step. A null
 * return signals either the end or an empty list, so a stored null cannot be told apart from the
 * end.
 */
namespace com.prideren.zenderix
{



   using System;



   public class LinkedList
   {

        private  class LinkNode
        {

             protected internal LinkNode PRO_oPrev;
             protected internal LinkNode PRO_oNext;
             protected internal object PRO_oData;

             internal LinkNode(object oObj)
             {
                PRO_oData = oObj;
             }
        }



      public LinkedList()
      {

         PRI_oHead = null;
         PRI_oTail = null;
         PRI_oCur = null;
         PRI_iItems = 0;
      }

      public  int size()
      {
         return PRI_iItems;
      }

      /// <summary>
      /// Puts the new node just before the cursor and makes it the new cursor. The tail does not
      /// change unless the list was empty or the cursor is null, when the node goes after the tail.
      /// </summary>
      public  void insert(object oObj)
      {

         LinkNode oPrev = null;
         LinkNode oNew = new LinkNode(oObj);

         if (PRI_iItems == 0)
         {
            PRI_oHead = oNew;
            PRI_oTail = oNew;
            PRI_oCur = oNew;
         }
         else
         {
            if (PRI_oCur != null)
            {
               oPrev = PRI_oCur.PRO_oPrev;
               // Example: with A,B,C and the cursor on B, inserting X links A->X->B, giving
               // A,X,B,C with the cursor on X.
               PRI_oCur.PRO_oPrev = oNew;
            }
            else
            {
               oPrev = PRI_oTail;
               PRI_oTail = oNew;
            }

            if (oPrev != null)
            {
               oPrev.PRO_oNext = oNew;
            }

            oNew.PRO_oPrev = oPrev;
            oNew.PRO_oNext = PRI_oCur;

            // When the cursor was the head, the new node now sits in front of it and becomes the
            // head.
            if (PRI_oHead == PRI_oCur)
            {
               PRI_oHead = oNew;
            }

            PRI_oCur = oNew;
         }

         PRI_iItems++;
      }

      public void append(object oObj)
      {

         LinkNode oNew = new LinkNode(oObj);

         if (PRI_iItems == 0)
         {
            PRI_oHead = oNew;
            PRI_oTail = oNew;
            PRI_oCur = oNew;
         }
         else
         {
            // Unlike insert, append ignores where the cursor is, but it still moves the cursor to
            // the new tail.
            PRI_oTail.PRO_oNext = oNew;
            oNew.PRO_oPrev = PRI_oTail;
            PRI_oCur       = oNew;
            PRI_oTail      = oNew;
         }

         PRI_iItems++;
      }

      public object delete()
      {

         // An empty list, or a cursor that has run off either end, leaves nothing to remove.
         if (PRI_oCur == null)
         {
            return null;
         }

         LinkNode p = PRI_oCur.PRO_oPrev;
         LinkNode n = PRI_oCur.PRO_oNext;

         /* p, c, n => p,   n */

         if (p != null)
         {
            p.PRO_oNext = n;
         }

         if (n != null)
         {
            n.PRO_oPrev = p;
         }

         /* head */
         /* tail */

         if (PRI_oHead == PRI_oCur)
         {
            PRI_oHead = n;
         }

         if (PRI_oTail == PRI_oCur)
         {
            PRI_oTail = p;
         }

         object oDeleted = PRI_oCur.PRO_oData;

         // The cursor moves to the following node. Deleting the tail moves it back to the new tail
         // instead, so deleting C from A,B,C leaves the cursor on B.
         if (n == null)
         {
            PRI_oCur = PRI_oTail;
         }
         else
         {
            PRI_oCur = n;
         }

         PRI_iItems--;
         return oDeleted;
      }

      public object first()
      {

         if (PRI_oHead == null)
         {
            return null;
         }

         PRI_oCur = PRI_oHead;

         return PRI_oCur.PRO_oData;
      }

      public object next()
      {

         // The cursor must be non-null, else a NullReferenceException is thrown. Once this returns
         // null the cursor is null, so call first or last before moving again.
         PRI_oCur = PRI_oCur.PRO_oNext;

         if (PRI_oCur == null)
         {
            return null;
         }

         return PRI_oCur.PRO_oData;
      }

      public object last()
      {

         if (PRI_oTail == null)
         {
            return null;
         }

         PRI_oCur = PRI_oTail;

         return PRI_oCur.PRO_oData;
      }

      public object prev()
      {

         PRI_oCur = PRI_oCur.PRO_oPrev;

         if (PRI_oCur == null)
         {
            return null;
         }

         return PRI_oCur.PRO_oData;
      }


      public void dump()
      {

         // preserve current

         LinkNode oCurrent = PRI_oCur;

         // first and next move the cursor, so the cursor is saved above and restored after
         // printing.
         System.Console.Out.Write(PRI_iItems.ToString() + " items : [");

         object oObj;
         int    iCount = 0;

         for (oObj = first(); oObj != null; oObj = next())
         {
            iCount++;
            System.Console.Out.Write("<" + oObj + ">");
            // The separator goes only between items, using the running count rather than a
            // look-ahead.
            if (iCount < PRI_iItems)
            {
               System.Console.Out.Write(", ");
            }
         }

         System.Console.Out.WriteLine("]");

         // restore current

         PRI_oCur = oCurrent;
      }

      private LinkNode PRI_oHead;
      private LinkNode PRI_oTail;
      private LinkNode PRI_oCur;
      private int      PRI_iItems;


   }

}
