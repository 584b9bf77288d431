/*
 * Keeps a bid book and an ask book of ZendeRixTwo, a per-row traded-volume map, the last trade and
 * a peak row volume, and exposes the books as rows of RackEntry. Prices map to integer rows
 * through an anchor price and step or, once set, through an OmneTickTable, and row and price
 * convert back through the same rule. Trades add volume to a book and to the map, while book
 * updates pass the map to the books. Readers copy a book into shared BookEntry buffers sized by
 * PRI_iDepth, grown when a book is deeper, and then into caller arrays.
 */
using System;
using System.Collections;
using System.Text;

namespace com.prideren.zenderix
{

  public class ZendeRixRack
  {
    private ZendeRixTwo
      PRI_oBidBook,
      PRI_oAskBook;

    /// <summary>
    /// Null until setTickTable; while null, row, price and alignPrice use the anchor and step
    /// instead.
    /// </summary>
    private OmneTickTable
      PRI_oTickTable;

    /// <summary>
    /// Maps a row, boxed as int, to traded volume boxed as long; values must stay long, because
    /// reads unbox with a (long) cast that throws on any other type.
    /// </summary>
    private IDictionary
      PRI_oVolTraded;
  
    /// <summary>
    /// Without a tick table the anchor price is row 0 and delta is the price step between rows.
    /// </summary>
    private double
      PRI_dAnchorPrice = 0,
      PRI_dDelta = 1;
      
    private BookEntry
      PRI_oTrade;

    /// <summary>
    /// Scratch buffers that getBook fills; they are always reallocated together with PRI_iDepth
    /// entries.
    /// </summary>
    private BookEntry[]
      PRI_aBids,
      PRI_aAsks;

    private int
      PRI_iDepth;

    private bool
      PRI_bTradeSet;

    /// <summary>
    /// Starts at long.MinValue so the first trade or setVol always becomes the peak.
    /// </summary>
    private long
      PRI_lMaxVol;

    private double
      PRI_dMaxTradePrice;

    /// <summary>
    /// iDepth only sizes the first scratch buffers; the books made here get no anchor or step until
    /// setAnchor or clear.
    /// </summary>
    public ZendeRixRack( int iDepth )
    {
      PRI_iDepth   = iDepth;

      PRI_oBidBook = new ZendeRixTwo( "<Bid>", 1 );
      PRI_oAskBook = new ZendeRixTwo( "<Ask>", 2 );
      PRI_oTrade   = new BookEntry( );
      
      PRI_aBids = new BookEntry[ iDepth ];
      PRI_aAsks = new BookEntry[ iDepth ];

      PRI_oVolTraded = new Hashtable();  // <-- price(int)-to-vol(long) map
      PRI_bTradeSet  = false;

      PRI_lMaxVol = long.MinValue;

      for(int i = 0; i < iDepth; i++)
      {
	PRI_aBids[ i ] = new BookEntry();
	PRI_aAsks[ i ] = new BookEntry();
      }
    }

    /* <public API-methods> */
    public double priceAtMax()
    {
      // This is the price of the call that last raised the peak; before any such call it is 0 and
      // volAtMax is long.MinValue.
      return PRI_dMaxTradePrice;
    }

    public long volAtMax()
    {
      return PRI_lMaxVol;
    }
    
    public void clear()
    {
      // Replaces both books with empty ones and reapplies the current anchor, step and tick table;
      // the traded-volume map, last trade and peak are kept.
      PRI_oBidBook = new ZendeRixTwo( "<Bid>", 1 );
      PRI_oAskBook = new ZendeRixTwo( "<Ask>", 2 );
      
      PRI_oBidBook.setAnchor( PRI_dAnchorPrice, PRI_dDelta );
      PRI_oAskBook.setAnchor( PRI_dAnchorPrice, PRI_dDelta );
      
      if( PRI_oTickTable != null )
      {
	PRI_oBidBook.setTickTable( PRI_oTickTable );
	PRI_oAskBook.setTickTable( PRI_oTickTable );
      }
    }
    
    public void clearVol()
    {
      // Clears volume in both books and drops every row of the traded-volume map; the peak stays
      // until clearMaxVol.
      PRI_oBidBook.clearVol();
      PRI_oAskBook.clearVol();
      
      PRI_oVolTraded = new Hashtable();
    }

    /// <summary>
    /// Records the trade, adds its quantity to the bid book or, when the bid book's incVol returns
    /// false, to the ask book, then adds it to the row total. Example: anchor 100, step 0.5, trades
    /// of 30 at 101.0 and 20 at 101.1 both fall in row 2, giving 50; if 50 beats the peak, the peak
    /// price becomes 101.1, the latest trade's price.
    /// </summary>
    public void updateTrade( double dPrice, long iQty )
    {
      int  
	iRow   = row( dPrice );

      long
	iVol = 0;

      PRI_oTrade.PRO_dPrice = dPrice;
      PRI_oTrade.PRO_iQty   = iQty;
      PRI_bTradeSet = true;
      
      // We don't know the book side, so we find it.
      if( !PRI_oBidBook.incVol( dPrice, iQty ) ) 
      {
	PRI_oAskBook.incVol( dPrice, iQty );
      }

      if( PRI_oVolTraded.Contains( iRow ) ) 
      {
	iVol = (long) PRI_oVolTraded[ iRow ];
      }

      long
	iVolTotal = iVol + iQty;

      PRI_oVolTraded[ iRow ] = iVolTotal;

      if(iVolTotal > PRI_lMaxVol)
      {
	PRI_lMaxVol = iVolTotal;
	PRI_dMaxTradePrice = dPrice;
      }
    }

    /// <summary>
    /// Same as updateTrade but leaves the traded-volume map and the peak untouched.
    /// </summary>
    public void updateTradeInBook( double dPrice, long iQty )
    {
      PRI_oTrade.PRO_dPrice = dPrice;
      PRI_oTrade.PRO_iQty   = iQty;
      PRI_bTradeSet = true;
      
      // We don't know the book side, so we find it.
      if( !PRI_oBidBook.incVol( dPrice, iQty ) ) 
      {
	PRI_oAskBook.incVol( dPrice, iQty );
      }
    }
    
    public void clearMaxVol()
    {
      PRI_lMaxVol = long.MinValue;
      PRI_dMaxTradePrice = 0;
    }

    /// <summary>
    /// Only raises the peak; the volume is not written into the traded-volume map.
    /// </summary>
    public void setVol( double dPrice, long iVol )
    {
      if(iVol > PRI_lMaxVol)
      {
	PRI_lMaxVol = iVol;
	PRI_dMaxTradePrice = dPrice;
      }
    }

    public void clearTrade()
    {
      PRI_oTrade.PRO_dPrice = 0;
      PRI_oTrade.PRO_iQty   = 0;
      PRI_bTradeSet = false;
    }

    /// <summary>
    /// Each bid and ask update hands the traded-volume map to the book together with the level.
    /// </summary>
    public void updateBid( double dPrice, long iQty )
    {
      PRI_oBidBook.update( dPrice, iQty, PRI_oVolTraded );
    }

    public void updateBid( double dPrice, long iQty, long iImpQty, int iCount )
    {
      PRI_oBidBook.update( dPrice, iQty, iImpQty, iCount, PRI_oVolTraded );
    }

    public void updateAsk( double dPrice, long iQty )
    {
      PRI_oAskBook.update( dPrice, iQty, PRI_oVolTraded );
    }

    public void updateAsk( double dPrice, long iQty, 
			   long iImpQty, int iCount )
    {
      PRI_oAskBook.update( dPrice, iQty, iImpQty, iCount, PRI_oVolTraded );
    }
    
    public int bidDepth()
    {
      return PRI_oBidBook.depth();
    }

    public int askDepth()
    {
      return PRI_oAskBook.depth();
    }
    
    /// <summary>
    /// Takes effect at once for row, price and alignPrice here, but the books keep the old step
    /// until the next setAnchor or clear.
    /// </summary>
    public void setDelta(double dDelta)
    {
      PRI_dDelta = dDelta;
    }
    
    /// <summary>
    /// Sets only quantity, count, row and set flag from the last trade; the other fields of oEntry
    /// keep their values. After clearTrade the row is that of price 0.
    /// </summary>
    public void getTradeRow( RackEntry oEntry )
    {
      oEntry.PRO_iQty     = PRI_oTrade.PRO_iQty;
      oEntry.PRO_iCount   = PRI_oTrade.PRO_iCount;
      oEntry.PRO_iRow     = row( PRI_oTrade.PRO_dPrice );
      oEntry.PRO_bSet     = PRI_bTradeSet;
    }
    
    /// <summary>
    /// Returns -1 and leaves aEntries alone when it is shorter than the bid depth; otherwise copies
    /// the book in getBook's order and marks the slots past the copied count unset. Every slot of
    /// aEntries must already hold a RackEntry.
    /// </summary>
    public int getBidRows( RackEntry[] aEntries )
    {
      int 
	iRetValue = bidDepth();

      if( aEntries.Length < iRetValue )
      {
	iRetValue = -1;
      }
      else
      {
	// Is the internal buffer smaller than the number we need?
	// Only reallocate when necessary.

	if( iRetValue > PRI_iDepth )
	{
	  // Both buffers grow together so PRI_iDepth stays a valid size for either side.
	  PRI_aBids = new BookEntry[ iRetValue ];
	  PRI_aAsks = new BookEntry[ iRetValue ];
	  PRI_iDepth = iRetValue;

	  for(int i = 0; i < iRetValue; i++)
	  {
	    PRI_aBids[ i ] = new BookEntry();
	    PRI_aAsks[ i ] = new BookEntry();
	  }
	}
	
	iRetValue = PRI_oBidBook.getBook( PRI_aBids );

	for(int i = 0; i < iRetValue; i++)
	{
	  aEntries[ i ].PRO_iQty     = PRI_aBids[ i ].PRO_iQty;
	  aEntries[ i ].PRO_iImpQty  = PRI_aBids[ i ].PRO_iImpQty;
	  aEntries[ i ].PRO_iCount   = PRI_aBids[ i ].PRO_iCount;
	  aEntries[ i ].PRO_iRow     = PRI_aBids[ i ].PRO_iRow;
	  aEntries[ i ].PRO_iVol     = PRI_aBids[ i ].PRO_iVol;
	  aEntries[ i ].PRO_iCumVol  = PRI_aBids[ i ].PRO_iCumVol;
	  aEntries[ i ].PRO_bSet     = true;
	}

	for(int i = iRetValue, iMax = aEntries.Length; i < iMax; i++)
	{
	  aEntries[ i ].PRO_bSet     = false;
	}
      }

      return iRetValue;
    }
    
    /// <summary>
    /// Counts bid levels with positive quantity in getBook's order, stopping once iLevels have been
    /// found.
    /// </summary>
    public int getOccBidLevels(int iLevels)
    {
      int
	iRetValue,
	iCount = 0;
	 
      iRetValue = PRI_oBidBook.getBook( PRI_aBids );

      for(int i = 0; i < iRetValue; i++)
      {
	if( PRI_aBids[ i ].PRO_iQty > 0 )
	{
	  iCount++;
	}
	
	if( iCount == iLevels ) break;
      }

      return iCount;
    }
    
    /// <summary>
    /// Copies only levels with positive quantity, packed from slot 0, and stops when aEntries is
    /// full; returns the number copied, or -1 when aEntries is shorter than the bid depth. Slots
    /// past the count keep what they held.
    /// </summary>
    public int getOccBidRows( RackEntry[] aEntries )
    {
      int 
	iMax       = aEntries.Length,
	iCount     = 0,
	iRetValue,  
	iRetValue2;

      iRetValue  = bidDepth();

      if( aEntries.Length < iRetValue )
      {
	iCount = -1;
      }
      else
      {
	// Is the internal buffer smaller than the number we need?
	// Only reallocate when necessary.

	if( iRetValue > PRI_iDepth )
	{
	  PRI_aBids = new BookEntry[ iRetValue ];
	  PRI_aAsks = new BookEntry[ iRetValue ];
	  PRI_iDepth = iRetValue;

	  for(int i = 0; i < iRetValue; i++)
	  {
	    PRI_aBids[ i ] = new BookEntry();
	    PRI_aAsks[ i ] = new BookEntry();
	  }
	}
	
	iRetValue2 = PRI_oBidBook.getBook( PRI_aBids );

	for(int i = 0; i < iRetValue2; i++)
	{
	  if( PRI_aBids[ i ].PRO_iQty > 0 )
	  {
	    aEntries[ iCount ].PRO_iQty     = PRI_aBids[ i ].PRO_iQty;
	    aEntries[ iCount ].PRO_iImpQty  = PRI_aBids[ i ].PRO_iImpQty;
	    aEntries[ iCount ].PRO_iCount   = PRI_aBids[ i ].PRO_iCount;
	    aEntries[ iCount ].PRO_iRow     = PRI_aBids[ i ].PRO_iRow;
	    aEntries[ iCount ].PRO_iVol     = PRI_aBids[ i ].PRO_iVol;
	    aEntries[ iCount ].PRO_iCumVol  = PRI_aBids[ i ].PRO_iCumVol;
	    aEntries[ iCount ].PRO_bSet     = true;
	    iCount++;
	  }
	    
	  if(iCount == iMax) break;
	}
      }
      
      return iCount;
    }
    
    /// <summary>
    /// Mirrors getBidRows for the ask book and ask buffer.
    /// </summary>
    public int getAskRows( RackEntry[] aEntries )
    {
      int 
	iRetValue = askDepth();

      if( aEntries.Length < iRetValue )
      {
	iRetValue = -1;
      }
      else
      {
	// Is the internal buffer smaller than the number we need?
	// Only reallocate when necessary.

	if( iRetValue > PRI_iDepth )
	{
	  PRI_aBids = new BookEntry[ iRetValue ];
	  PRI_aAsks = new BookEntry[ iRetValue ];
	  PRI_iDepth = iRetValue;

	  for(int i = 0; i < iRetValue; i++)
	  {
	    PRI_aBids[ i ] = new BookEntry();
	    PRI_aAsks[ i ] = new BookEntry();
	  }
	}
	
	iRetValue = PRI_oAskBook.getBook( PRI_aAsks );

	for(int i = 0; i < iRetValue; i++)
	{
	  aEntries[ i ].PRO_iQty     = PRI_aAsks[ i ].PRO_iQty;
	  aEntries[ i ].PRO_iImpQty  = PRI_aAsks[ i ].PRO_iImpQty;
	  aEntries[ i ].PRO_iCount   = PRI_aAsks[ i ].PRO_iCount;
	  aEntries[ i ].PRO_iRow     = PRI_aAsks[ i ].PRO_iRow;
	  aEntries[ i ].PRO_iVol     = PRI_aAsks[ i ].PRO_iVol;
	  aEntries[ i ].PRO_iCumVol  = PRI_aAsks[ i ].PRO_iCumVol;
	  aEntries[ i ].PRO_bSet     = true;
	}

	for(int i = iRetValue, iMax = aEntries.Length; i < iMax; i++)
	{
	  aEntries[ i ].PRO_bSet     = false;
	}
      }

      return iRetValue;
    }
    
    /// <summary>
    /// Mirrors getOccBidLevels for the ask book.
    /// </summary>
    public int getOccAskLevels(int iLevels)
    {
      int
	iRetValue,
	iCount = 0;
	 
      iRetValue = PRI_oAskBook.getBook( PRI_aAsks );

      for(int i = 0; i < iRetValue; i++)
      {
	if( PRI_aAsks[ i ].PRO_iQty > 0 )
	{
	  iCount++;
	}
	
	if( iCount == iLevels ) break;
      }

      return iCount;
    }
    
    /// <summary>
    /// Mirrors getOccBidRows for the ask book.
    /// </summary>
    public int getOccAskRows( RackEntry[] aEntries )
    {
      int 
	iMax       = aEntries.Length,
	iCount     = 0,
	iRetValue,  
	iRetValue2;

      iRetValue  = askDepth();

      if( aEntries.Length < iRetValue )
      {
	iCount = -1;
      }
      else
      {
	// Is the internal buffer smaller than the number we need?
	// Only reallocate when necessary.

	if( iRetValue > PRI_iDepth )
	{
	  PRI_aBids = new BookEntry[ iRetValue ];
	  PRI_aAsks = new BookEntry[ iRetValue ];
	  PRI_iDepth = iRetValue;

	  for(int i = 0; i < iRetValue; i++)
	  {
	    PRI_aBids[ i ] = new BookEntry();
	    PRI_aAsks[ i ] = new BookEntry();
	  }
	}
	
	iRetValue2 = PRI_oAskBook.getBook( PRI_aAsks );

	for(int i = 0; i < iRetValue2; i++)
	{
	  if( PRI_aAsks[ i ].PRO_iQty > 0 )
	  {
	    aEntries[ iCount ].PRO_iQty     = PRI_aAsks[ i ].PRO_iQty;
	    aEntries[ iCount ].PRO_iImpQty  = PRI_aAsks[ i ].PRO_iImpQty;
	    aEntries[ iCount ].PRO_iCount   = PRI_aAsks[ i ].PRO_iCount;
	    aEntries[ iCount ].PRO_iRow     = PRI_aAsks[ i ].PRO_iRow;
	    aEntries[ iCount ].PRO_iVol     = PRI_aAsks[ i ].PRO_iVol;
	    aEntries[ iCount ].PRO_iCumVol  = PRI_aAsks[ i ].PRO_iCumVol;
	    aEntries[ iCount ].PRO_bSet     = true;
	    iCount++;
	  }
	    
	  if(iCount == iMax) break;
	}
      }
      
      return iCount;
    }



    public void clearBidDeltas()
    {
      PRI_oBidBook.clearDeltas();
    }

    public void clearAskDeltas()
    {
      PRI_oAskBook.clearDeltas();
    }

    public IList bidDeltas()
    {
      return PRI_oBidBook.getDeltas();
    }

    public IList askDeltas()
    {
      return PRI_oAskBook.getDeltas();
    }

    /// <summary>
    /// The best bid is taken from the bid book's last entry and the best ask from the ask book's
    /// best entry; -1 means the book gave no entry.
    /// </summary>
    public int bestBidRow()
    {
      BookEntry 
	oEntry = PRI_oBidBook.lastEntry();

      if( oEntry == null ) return -1;
      else return oEntry.PRO_iRow;
    }
    
    public int bestAskRow()
    {
      BookEntry 
	oEntry = PRI_oAskBook.bestEntry();

      if( oEntry == null ) return -1;
      else return oEntry.PRO_iRow;
    }
    
    /// <summary>
    /// Returns -1 when the book gives no entry, otherwise that entry's volume.
    /// </summary>
    public long bestBidVol()
    {
      BookEntry 
	oEntry = PRI_oBidBook.lastEntry();

      if( oEntry == null ) return -1;
      else return oEntry.PRO_iVol;
    }
    
    public long bestAskVol()
    {
      BookEntry 
	oEntry = PRI_oAskBook.bestEntry();

      if( oEntry == null ) return -1;
      else return oEntry.PRO_iVol;
    }
    
    /// <summary>
    /// Copies the last slot getBook filled, matching bestBidRow's use of the last entry; returns
    /// false and leaves oEntry untouched when the bid depth is below 1.
    /// </summary>
    public bool getBestBid( RackEntry oEntry )
    {
      bool
	bRetValue = true;
      
      int
	iRetValue = bidDepth();

      if( iRetValue < 1 )
      {
	bRetValue = false;
      }
      else
      {
	// Is the internal buffer smaller than the number we need?
	// Only reallocate when necessary.

	if( iRetValue > PRI_iDepth )
	{
	  PRI_aBids = new BookEntry[ iRetValue ];
	  PRI_aAsks = new BookEntry[ iRetValue ];
	  PRI_iDepth = iRetValue;

	  for(int i = 0; i < iRetValue; i++)
	  {
	    PRI_aBids[ i ] = new BookEntry();
	    PRI_aAsks[ i ] = new BookEntry();
	  }
	}
	
	iRetValue = PRI_oBidBook.getBook( PRI_aBids );

	oEntry.PRO_iQty     = PRI_aBids[ iRetValue - 1 ].PRO_iQty;
	oEntry.PRO_iImpQty  = PRI_aBids[ iRetValue - 1 ].PRO_iImpQty;
	oEntry.PRO_iCount   = PRI_aBids[ iRetValue - 1 ].PRO_iCount;
	oEntry.PRO_iRow     = PRI_aBids[ iRetValue - 1 ].PRO_iRow;
	oEntry.PRO_iVol     = PRI_aBids[ iRetValue - 1 ].PRO_iVol;
	oEntry.PRO_iCumVol  = PRI_aBids[ iRetValue - 1 ].PRO_iCumVol;
	oEntry.PRO_bSet     = true;
      }

      return bRetValue;
    }

    /// <summary>
    /// Copies slot 0 of the ask buffer, the opposite end from getBestBid.
    /// </summary>
    public bool getBestAsk( RackEntry oEntry )
    {
      bool
	bRetValue = true;
      
      int
	iRetValue = askDepth();

      if( iRetValue < 1 )
      {
	bRetValue = false;
      }
      else
      {
	// Is the internal buffer smaller than the number we need?
	// Only reallocate when necessary.

	if( iRetValue > PRI_iDepth )
	{
	  PRI_aBids = new BookEntry[ iRetValue ];
	  PRI_aAsks = new BookEntry[ iRetValue ];
	  PRI_iDepth = iRetValue;

	  for(int i = 0; i < iRetValue; i++)
	  {
	    PRI_aBids[ i ] = new BookEntry();
	    PRI_aAsks[ i ] = new BookEntry();
	  }
	}
	
	iRetValue = PRI_oAskBook.getBook( PRI_aAsks );

	oEntry.PRO_iQty     = PRI_aAsks[ 0 ].PRO_iQty;
	oEntry.PRO_iImpQty  = PRI_aAsks[ 0 ].PRO_iImpQty;
	oEntry.PRO_iCount   = PRI_aAsks[ 0 ].PRO_iCount;
	oEntry.PRO_iRow     = PRI_aAsks[ 0 ].PRO_iRow;
	oEntry.PRO_iVol     = PRI_aAsks[ 0 ].PRO_iVol;
	oEntry.PRO_iCumVol  = PRI_aAsks[ 0 ].PRO_iCumVol;
	oEntry.PRO_bSet     = true;
      }

      return bRetValue;
    }
    
    /// <summary>
    /// Stores the anchor and pushes it with the current step to both books, which is also how a
    /// step from setDelta reaches them.
    /// </summary>
    public void setAnchor( double dPrice )
    {
      PRI_dAnchorPrice = dPrice; 
      PRI_oBidBook.setAnchor( PRI_dAnchorPrice, PRI_dDelta );
      PRI_oAskBook.setAnchor( PRI_dAnchorPrice, PRI_dDelta );
    }
    
    /// <summary>
    /// Without a tick table, rounds to a multiple of the step by adding half a step and truncating.
    /// Example: step 0.5, price 10.3 gives 10.55 / 0.5 = 21.1, truncated to 21, so 10.5. Multiples
    /// count from zero, not from the anchor. With a tick table the price comes back unchanged.
    /// </summary>
    public double alignPrice(double dPrice)
    {
      if( PRI_oTickTable == null )
      {
	double 
	  dHalf   = PRI_dDelta / 2.0,
	  dRaised = dPrice + dHalf;
	
	return PRI_dDelta * (int) ( dRaised / PRI_dDelta );
      }
      else
      {
	return dPrice;
      }
    }
    
    public void setTickTable( OmneTickTable oTable )
    {
      PRI_oTickTable = oTable;
      PRI_oBidBook.setTickTable( oTable );
      PRI_oAskBook.setTickTable( oTable );
    }
    
    /// <summary>
    /// Example: anchor 100, step 0.5, price 101.2 gives 2.4, rounded to row 2; Math.Round rounds
    /// halves to even, so 2.5 gives 2 and 3.5 gives 4.
    /// </summary>
    public int row( double dPrice )
    {
      if( PRI_oTickTable == null )
      {
	return (int)
	  Math.Round(( dPrice - PRI_dAnchorPrice ) / PRI_dDelta);
      }
      else
      {

	return PRI_oTickTable.index( dPrice );
      }
    }
    
    /// <summary>
    /// Inverse of row without a tick table: row 2 with anchor 100 and step 0.5 gives 101.0.
    /// </summary>
    public double price( int iRow )
    {
      if( PRI_oTickTable == null )
      {
	return PRI_dAnchorPrice + iRow * PRI_dDelta;
      }
      else
      {
	return PRI_oTickTable.price( iRow );
      }
    }

    /// <summary>
    /// Looks up by row, so every price that rounds to the same row gives the same total; 0 for rows
    /// never traded.
    /// </summary>
    public long volAtPrice(double dPrice)
    {
      int  iRow = row(dPrice);
      
      if( PRI_oVolTraded.Contains( iRow ) ) 
      {
	return (long) PRI_oVolTraded[ iRow ];
      }
      else
      {
	return 0;
      }
    }

    /// <summary>
    /// Overwrites the row total rather than adding to it, and leaves the peak alone.
    /// </summary>
    public void updateVolTraded(double dPrice, long iVol)
    {
      int iRow = row(dPrice);
      PRI_oVolTraded[ iRow ] = iVol;
    }

    public SortedList volTraded()
    {
      // Returns a copy sorted by row; changing it does not change the map.
      return new SortedList( PRI_oVolTraded );
    }

    public int volTradedCount()
    {
      return PRI_oVolTraded.Count;
    }
    /* </public API-methods> */
    
    /* <debug-methods> */
    public void dumpBids( StringBuilder oBuf )
    {
      // Appends the bid book's own text form; the ask and console variants do the same.
      oBuf.Append( PRI_oBidBook );
    }
    
    public void dumpBids()
    {
      Console.Out.WriteLine( PRI_oBidBook );
    }
    
    public void dumpAsks( StringBuilder oBuf )
    {
      oBuf.Append( PRI_oAskBook );
    }
    
    public void dumpAsks()
    {
      Console.Out.WriteLine( PRI_oAskBook );
    }
    
    /// <summary>
    /// Delta and tracing switches are passed on to both books alike.
    /// </summary>
    public void disableDeltas()
    {
      PRI_oBidBook.disableDeltas();
      PRI_oAskBook.disableDeltas();
    }

    public void enableDeltas()
    {
      PRI_oBidBook.enableDeltas();
      PRI_oAskBook.enableDeltas();
    }
    
    public void disableUpdateTracing()
    {
      PRI_oBidBook.disableUpdateTracing();
      PRI_oAskBook.disableUpdateTracing();
    }

    public void enableUpdateTracing()
    {
      PRI_oBidBook.enableUpdateTracing();
      PRI_oAskBook.enableUpdateTracing();
    }
    /* </debug-methods> */
  }

}
