/*
 * Holds one row of a price ladder as public fields: row index, quantity, implicit quantity, count,
 * volume, cumulative volume, an operation code and a set flag. It can be copied from another
 * RackEntry or from a BookEntry, compared field by field, and rendered as a fixed-width line or a
 * labelled multi-line dump.
 */
using System;
using System.Text;

namespace com.prideren.zenderix
{

  public class RackEntry
  {
    public int
      PRO_iRow;

    public long 
      PRO_iQty;

    public long 
      PRO_iImpQty;

    public int  
      PRO_iCount;

    public long 
      PRO_iVol;

    public long 
      PRO_iCumVol;

    public int
      PRO_iOp;

    public bool
      PRO_bSet;
    
    /// <summary>
    /// A new entry starts unset, with implicit quantity and count at -1 and every other number at
    /// zero.
    /// </summary>
    public RackEntry() 
    { 
      PRO_iRow     = 0;
      PRO_iQty     = 0;
      PRO_iImpQty  = -1;
      PRO_iCount   = -1;
      PRO_iVol     = 0;
      PRO_iCumVol  = 0;
      PRO_bSet     = false;
      PRO_iOp      = 0;
    }
    
    /// <summary>
    /// Copies every field, including the set flag, so the copy is independent of the source.
    /// </summary>
    public RackEntry( RackEntry oRackIn ) 
    { 
      PRO_iRow    = oRackIn.PRO_iRow;
      PRO_iQty    = oRackIn.PRO_iQty;
      PRO_iImpQty = oRackIn.PRO_iImpQty;
      PRO_iCount  = oRackIn.PRO_iCount;
      PRO_iVol    = oRackIn.PRO_iVol;
      PRO_iCumVol = oRackIn.PRO_iCumVol;
      PRO_iOp     = oRackIn.PRO_iOp;
      PRO_bSet    = oRackIn.PRO_bSet;
    }

    /// <summary>
    /// RackEntry has no price field, so the book entry's PRO_dPrice is not carried over; the entry
    /// is always marked set.
    /// </summary>
    public RackEntry( BookEntry oBookIn ) 
    { 
      PRO_iRow    = oBookIn.PRO_iRow;
      PRO_iQty    = oBookIn.PRO_iQty;
      PRO_iImpQty = oBookIn.PRO_iImpQty;
      PRO_iCount  = oBookIn.PRO_iCount;
      PRO_iVol    = oBookIn.PRO_iVol;
      PRO_iCumVol = oBookIn.PRO_iCumVol;
      PRO_iOp     = oBookIn.PRO_iOp;
      PRO_bSet    = true;
    }

    /// <summary>
    /// Returns true only when row, quantities, count, both volumes and the set flag all match;
    /// PRO_iOp is not compared.
    /// </summary>
    public bool compareTo( RackEntry oRackIn )
    {
      if( PRO_iRow   != oRackIn.PRO_iRow   || 
	  PRO_iQty   != oRackIn.PRO_iQty   || 
	  PRO_iImpQty!= oRackIn.PRO_iImpQty|| 
	  PRO_iCount != oRackIn.PRO_iCount || 
	  PRO_iVol   != oRackIn.PRO_iVol   ||
	  PRO_iCumVol!= oRackIn.PRO_iCumVol||
	  PRO_bSet   != oRackIn.PRO_bSet )
      {
	return false;
      }
      
      else return true;
    }
    
    /// <summary>
    /// Right-aligned columns of widths 4, 12, 12, 5, 12, 12 and 2 keep rows lined up; the set flag
    /// is not printed.
    /// </summary>
    public String lineDesc()
    {
      StringBuilder
	oBuf = new StringBuilder();
      
      oBuf.Append( String.Format("{0, 4} {1, 12} {2, 12} {3, 5} {4, 12} {5, 12} {6, 2}",
				 PRO_iRow,
				 PRO_iQty,
				 PRO_iImpQty,
				 PRO_iCount,
				 PRO_iVol,
				 PRO_iCumVol,
				 PRO_iOp) );

      return oBuf.ToString();
    }

    public override String ToString()
    {
      StringBuilder
	oBuf = new StringBuilder();
      
      // The hash code in the header tells apart dumps of entries with equal field values.
      oBuf.Append("\n\n      <RackEntry> (" + GetHashCode() + ")\n\n");
      oBuf.Append("         row : " + PRO_iRow + "\n");
      oBuf.Append("    quantity : " + PRO_iQty + "\n");
      oBuf.Append("implicit qty : " + PRO_iImpQty + "\n");
      oBuf.Append("       count : " + PRO_iCount + "\n");
      oBuf.Append("      volume : " + PRO_iVol + "\n");
      oBuf.Append(" cum. volume : " + PRO_iCumVol + "\n");
      oBuf.Append("   operation : " + PRO_iOp + "\n");
      oBuf.Append("      is set : " + PRO_bSet + "\n");

      return oBuf.ToString();
    }
  }

}
