using System;
using System.Text;
using System.Collections;
using com.prideren.omne.om;

namespace com.prideren.zenderix {
	public class OmneBookKeeper {
		public const int NO_VAL = -1;

		private const Int32 DEPTH = 5;
		private const Int32 MIN_FPRICE_CHANGE = 54387;
		private const Int32 TICK_TYPE = 54167;
		private const Int32 LEFT_PRICE = 54168;
		private const Int32 RIGHT_PRICE = 54169;
		private const Int32 LEFT_OP = 54170;
		private const Int32 RIGHT_OP = 54171;
		private const Int32 TRADE_PRICE = 6;
		private const Int32 OPEN_PRICE = 19;
		private const Int32 CLOSE_PRICE = 21;
		private const Int32 BID_PRICE = 22;
		private const Int32 ASK_PRICE = 25;
		private const Int32 SETTLEMENT_PRICE =	70;
		private const Int32 BID = 1;
		private const Int32 ASK = 2;
		private const Int32 TRADE = 3;
		private const Int32 CLEAR_TRADE = 4;

		private ZendeRixRack PRI_oRack;
		private OmneTickTable PRI_oTickTable;
		private RackEntry[] PRI_aLastBids, PRI_aLastAsks, PRI_aCurBids, PRI_aCurAsks;
		private RackEntry PRI_oLastTrade, PRI_oCurTrade, PRI_oCurTradeEqv, PRI_oLastTradeEqv;
		private IList PRI_oPending, PRI_oBookImage, PRI_oVolsImage, PRI_oTickDefs;
		private String PRI_sTickType;
		private Double PRI_dAnchorPrice, PRI_dTradeEqvPrice, PRI_dClosePrice, PRI_dOpenPrice, PRI_dTradePrice;
		private Int32 PRI_iLastBidRow, PRI_iLastAskRow;
		private Boolean PRI_bReady, PRI_bHaveRefData, PRI_bHaveTickData, PRI_bHaveBookData, PRI_bHaveVolData;
		private Boolean PRI_bBidChanged, PRI_bAskChanged, PRI_bTradeChanged;
		private Boolean PRI_bHaveTradeEqv, PRI_bHaveTrade, PRI_bHaveClose, PRI_bHaveOpen;
		private Boolean PRI_bDeltaMode;
		
		/* The following structure is used to save the properties of the most recent book update 
		   in case the reference data and tick table need to be applied later. */
		private class KeeperEntry {
			protected internal Double PRO_dPrice;
			protected internal Int64 PRO_iQty, PRO_iImpQty, PRO_iVol, PRO_iCumVol;
			protected internal Int32 PRO_iCount, PRO_iType;
	
			public KeeperEntry(Double dPrice, Int64 iQty, Int64 iImpQty, Int32 iCount, Int32 iType) {
				PRO_dPrice = dPrice;
				PRO_iQty = iQty;
				PRO_iImpQty = iImpQty;
				PRO_iCount = iCount;
				PRO_iType = iType;
				PRO_iVol = 0; PRO_iCumVol = 0;
			}
			public KeeperEntry(Double dPrice, Int64 iQty, Int32 iCount, Int32 iType) {
				PRO_dPrice = dPrice;
				PRO_iQty = iQty;
				PRO_iCount = iCount;
				PRO_iType = iType;
				PRO_iVol = 0; PRO_iCumVol = 0;
				PRO_iImpQty = -1;
			}
			public KeeperEntry(Double dPrice, Int64 iQty, Int32 iType) {
				PRO_dPrice = dPrice;
				PRO_iQty = iQty;
				PRO_iType = iType;
				PRO_iVol = 0; PRO_iCumVol = 0;
				PRO_iImpQty = -1; PRO_iCount = -1;
			}
			/// <summary>
			/// Volume-only entry. Quantity and type keep their default of zero, and the type is
			/// never read for these entries.
			/// </summary>
			public KeeperEntry(Double dPrice, Int64 iCumVol) {
				PRO_dPrice = dPrice;
				PRO_iCumVol = iCumVol;
				PRO_iImpQty = -1; PRO_iCount = -1;
			}
		}

		public OmneBookKeeper() {
			PRI_oTickTable = null;
			PRI_bReady = false;
			PRI_bHaveRefData = false;
			PRI_bHaveTickData = false;
			PRI_bHaveBookData = false;
			PRI_bBidChanged = false;
			PRI_bAskChanged = false;
			PRI_bTradeChanged = false;
			PRI_sTickType = null;

			PRI_oCurTrade = new RackEntry();
			PRI_oLastTrade = new RackEntry();
			PRI_oCurTradeEqv = new RackEntry();
			PRI_oLastTradeEqv = new RackEntry();

			PRI_oRack = new ZendeRixRack(DEPTH);
			PRI_oPending = new ArrayList();
			PRI_oTickDefs = new ArrayList();
			PRI_oBookImage = new ArrayList();
			PRI_oVolsImage = new ArrayList();

			// Gives the four row arrays a starting length of DEPTH so that the last-snapshot
			// accessors and rotate have arrays to work on before the first bids() or asks() call.
			grow(DEPTH, DEPTH);
		}

		/* ready:  return true if the book keeper has received all of the pricing and reference
		           data that it needs to function.	*/
		public Boolean ready() {
			return PRI_bReady;
		}

		/* clear:  clear out all of the bids and asks.  Does not clear trade.	*/
		public void clear() {
			PRI_oRack.clear();
			// Deltas are dropped and the flags are then forced to true. Readers see that the sides
			// changed and refetch the full, now empty, book.
			clearChangedBids();
			clearChangedAsks();
			PRI_bBidChanged = true;
			PRI_bAskChanged = true;
			PRI_bTradeChanged = true;
		}

		/* clearVol:  clear out all of the volume at every price in the volume table.	*/
		public void clearVol() {
			PRI_oRack.clearVol();
		}

		/* ignoreTickTbl:  pretends that the tick table has been received already so that updates 
		                   to the book will be applied right away.  Use with caution!	*/
		public void ignoreTickTbl() {
			PRI_bHaveTickData = true;
		}

		/* ignoreOrderBook:  pretends that the order book has been received already so that updates 
		                     to the book will be applied right away.  Use with caution!	*/
		public void ignoreOrderBook() {
			PRI_bHaveBookData = true;
		}

		/* bidChanged:  returns true if any of the bids have changed since the last call to one
		                of the bid methods (bids, changedBids, or clearChangedBids).	*/
		public Boolean bidChanged() {
			return PRI_bBidChanged;
		}

		/* askChanged:  returns true if any of the asks have changed since the last call to one
		                of the ask methods (asks, changedAsks, or clearChangedAsks).	*/
		public Boolean askChanged() {
			return PRI_bAskChanged;
		}

		/* tradeChanged:  return true if any of the trade info has changed since the last call
		                  to one of the trade methods (trade or tradeEqv).	*/
		public Boolean tradeChanged() {
			return PRI_bTradeChanged;
		}

		/* updateBid:  update a single row of the bid book.  If the book is ready, the changes
		               will be reflected in the book right away.  Otherwise, the update will be
		               held in a pending list until the book keeper has received all of the
		               reference data, the tick table, and the order book, and then it will be
		               applied.  In all cases, the changed flag for bids will be set true.	*/
		public void updateBid(Double dPrice, Int64 iQty) {
			if (PRI_bReady) {
				PRI_oRack.updateBid(dPrice, iQty);
			} else {
				PRI_oPending.Add(new KeeperEntry(dPrice, iQty, BID));
			}
			PRI_bBidChanged = true;
		}

		/* updateBid:  same as the shorter format, but allows the program to specify all
		               of the bid update parameters.  Use this for crossing markets.	*/
		public void updateBid(Double dPrice, Int64 iQty, Int64 iImpQty, Int32 iCount) {
			if (PRI_bReady) {
				PRI_oRack.updateBid(dPrice, iQty, iImpQty, iCount);
			} else {
				PRI_oPending.Add(new KeeperEntry(dPrice, iQty, iImpQty, iCount, BID));
			}
			PRI_bBidChanged = true;
		}

		/* updateAsk:  update a single row of the ask book.  If the book is ready, the changes
		               will be reflected in the book right away.  Otherwise, the update will be
		               held in a pending list until the book keeper has received all of the
		               reference data, the tick table, and the order book, and then it will be
		               applied.  In all cases, the changed flag for asks will be set true.	*/
		public void updateAsk(Double dPrice, Int64 iQty) {
			if (PRI_bReady) {
				PRI_oRack.updateAsk(dPrice, iQty);
			} else {
				PRI_oPending.Add(new KeeperEntry(dPrice, iQty, ASK));
			}
			PRI_bAskChanged = true;
		}

		/* updateAsk:  same as the shorter format, but allows the program to specify all
		               of the ask update parameters.  Use this for crossing markets.	*/
		public void updateAsk(Double dPrice, Int64 iQty, Int64 iImpQty, Int32 iCount) {
			if (PRI_bReady) {
				PRI_oRack.updateAsk(dPrice, iQty, iImpQty, iCount);
			} else {
				PRI_oPending.Add(new KeeperEntry(dPrice, iQty, iImpQty, iCount, ASK));
			}
			PRI_bAskChanged = true;
		}

		/* updateTrade:  update the last trade price.  If the book is ready, the change will
		                 be applied to the book right away.  Otherwise, it will be held in a pending
		                 list until the book keeper has received all of the reference data, tick table,
		                 and order book, and then it will be applied.  In all cases, the changed flag
		                 for the trade will be set true.	*/
		public void updateTrade(Double dPrice, Int64 iQty) {			
			if (PRI_bReady) {
				PRI_oRack.updateTrade(dPrice, iQty);
			} else {
				PRI_oPending.Add(new KeeperEntry(dPrice, iQty, 0, TRADE));
			}
			// The trade price becomes the trade equivalent directly, because a trade outranks
			// close and open.
			PRI_dTradePrice = dPrice;
			PRI_bHaveTrade = true;
			PRI_dTradeEqvPrice = dPrice;
			PRI_bHaveTradeEqv = true;
			PRI_bTradeChanged = true;
		}

		/* updateTradeInBook:  just like updateTrade, but also reduces quantity in book at the
		                       specified price (by the quantity of the trade that was done).	*/
		public void updateTradeInBook(Double dPrice, Int64 iQty) {
			if (PRI_bReady) {
				PRI_oRack.updateTradeInBook(dPrice, iQty);
			} else {
				PRI_oPending.Add(new KeeperEntry(dPrice, iQty, 0, TRADE));
			}
			PRI_bTradeChanged = true;
		}

		/* priceAtMax:  return the price at which the maximum volume is currently in the book.	*/
		public Double priceAtMax() {
			// Before the keeper is ready this returns 0.0, not a price from the rack.
			if (PRI_bReady) {
				return PRI_oRack.priceAtMax();
			}

			return 0.0;
		}
			
		public Int64 volAtMax() {
			if (PRI_bReady) {
				return PRI_oRack.volAtMax();
			}

			// -1 means not ready, which is distinct from a real zero volume.
			return -1;
		}

		/* clearTrade:  clear out the last trade.  If the book is ready, the change will be 
		                applied right away.  Otherwise, it will be held in the pending list,
		                to be applied when the reference data, tick table, and order book have
		                been received by the book keeper.	*/
		public void clearTrade() {
			if (PRI_bReady) {
				PRI_oRack.clearTrade();
			} else {
				// Queued in order with the other updates, so a clear after a queued trade still
				// wins on replay.
				PRI_oPending.Add(new KeeperEntry(0.0, 0, 0, CLEAR_TRADE));
			}
			PRI_dTradePrice = 0.0;
			PRI_bHaveTrade = false;
			PRI_bTradeChanged = true;
			// Recomputes the trade equivalent, falling back to close and then open once the trade
			// is gone.
			setEqv();
		}

		/* clearOpen:  clear out the opening trade.	*/
		public void clearOpen() {
			PRI_dOpenPrice = 0.0;
			PRI_bHaveOpen = false;
			PRI_bTradeChanged = true;
			setEqv();
		}

		/* clearClose:  clear out the closing trade or the settlement price.	*/
		public void clearClose() {
			PRI_dClosePrice = 0.0;
			PRI_bHaveClose = false;
			PRI_bTradeChanged = true;
			setEqv();
		}

		/* updateClose:  update the closing trade price or the settlement price.	*/
		public void updateClose(Double dPrice) {
			PRI_dClosePrice = dPrice;
			PRI_bHaveClose = true;
			PRI_bTradeChanged = true;
			setEqv();
		}

		/* updateOpen:  update the opening trade price.	*/
		public void updateOpen(Double dPrice) {
			PRI_dOpenPrice = dPrice;
			PRI_bHaveOpen = true;
			PRI_bTradeChanged = true;
			setEqv();
		}

		/* bids:  return an array of rack entries containing entries for every row above the
			      bid low water mark.  The low water mark may have been set lower than the
			      actual lowest priced bid, because bids array is written with enough memory
			      to store the number of rows between the low water mark and the high water
			      mark.	*/
		public RackEntry[] bids() {
			if (!PRI_bReady) {
				return null;
			}

			// The rack can widen as new prices arrive, so the arrays are grown to the rack depth
			// before rows are copied into them.
			grow();
			
			PRI_oRack.getBidRows(PRI_aCurBids);
			PRI_oRack.clearBidDeltas();
			PRI_bBidChanged = false;
			// The same array is returned on every call and is refilled by the next one. Callers
			// that keep rows or pass them to another thread should use bidsCopy.
			return PRI_aCurBids;
		}

		/* bids:  return an array of rack entries containing entries for every row above the
			      bid low water mark.  Same as bids.	*/
		public RackEntry[] bids(Int32 iLevels) {
			// Called for its side effects: it grows the arrays and resets the bid changed state.
			// Its result is not used.
			bids();
			
			Int32 iBidLevels;

			// Returns null when no levels are occupied, not an empty array.
			if ((iBidLevels = PRI_oRack.getOccBidLevels(iLevels)) == 0) {
				return null;
			}

			RackEntry[] aBids = growRack(iBidLevels, null);
			PRI_oRack.getOccBidRows(aBids);
			return aBids;
		}

		/* bidsCopy:  return an array list containing new copies of rack entries, including
		              every entry above the bid low water mark.  Use this when you need to
		              exchange the data between threads.	*/
		public IList bidsCopy() {
			RackEntry[] aBids;
			
			aBids = bids();
			if (aBids == null) {
				return null;
			}
			IList oBids = new ArrayList(aBids.Length);
			// Copies each entry, so the list does not change when the shared array is refilled.
			for (Int32 i = 0; i < aBids.Length; i++) {
				oBids.Add(new RackEntry(aBids[i]));
			}
			clearChangedBids();
			return oBids;
		}

		/* peekBids:  Same as bids() but doesn't reset the changed state.	*/
		public RackEntry[] peekBids() {
			if (!PRI_bReady) {
				return null;
			}

			// Grows and refills like bids(), but leaves deltas and the changed flag alone.
			grow();
			
			PRI_oRack.getBidRows(PRI_aCurBids);
			return PRI_aCurBids;
		}

		/* asks:  return an array of rack entries containing entries for every row above the
			      ask low water mark.  The low water mark may have been set lower than the
			      actual lowest priced ask, because asks array is written with enough memory
			      to store the number of rows between the low water mark and the high water
			      mark.	*/
		public RackEntry[] asks() {
			if (!PRI_bReady) {
				return null;
			}

			// The rack can widen as new prices arrive, so the arrays are grown to the rack depth
			// before rows are copied into them.
			grow();

			PRI_oRack.getAskRows(PRI_aCurAsks);
			PRI_oRack.clearAskDeltas();
			PRI_bAskChanged = false;
			// The same array is returned on every call and is refilled by the next one. Callers
			// that keep rows or pass them to another thread should use asksCopy.
			return PRI_aCurAsks;
		}

		/* asks:  return an array of rack entries containing entries for every row above the
			      ask low water mark. Same as asks.	*/
		public RackEntry[] asks(Int32 iLevels) {
			// Called for its side effects: it grows the arrays and resets the ask changed state.
			// Its result is not used.
			asks();

			Int32 iAskLevels;

			// Returns null when no levels are occupied, not an empty array.
			if ((iAskLevels = PRI_oRack.getOccAskLevels(iLevels)) == 0) {
				return null;
			}

			RackEntry[] aAsks = growRack(iAskLevels, null);
			PRI_oRack.getOccAskRows(aAsks);
			return aAsks;
		}

		/* asksCopy:  return an array list containing new copies of rack entries, including
		              every entry above the ask low water mark.  Use this when you need to
		              exchange the data between threads.	*/
		public IList asksCopy() {
			RackEntry[] aAsks;
			
			aAsks = asks();
			if (aAsks == null) {
				return null;
			}
			IList oAsks = new ArrayList(aAsks.Length);
			// Copies each entry, so the list does not change when the shared array is refilled.
			for (Int32 i = 0; i < aAsks.Length; i++) {
				oAsks.Add(new RackEntry(aAsks[i]));
			}
			clearChangedAsks();
			return oAsks;
		}
		
		/* peekAsks:  Same as asks() but doesn't reset the changed state.	*/
		public RackEntry[] peekAsks() {
			if (!PRI_bReady) {
				return null;
			}

			// Grows and refills like asks(), but leaves deltas and the changed flag alone.
			grow();

			PRI_oRack.getAskRows(PRI_aCurAsks);
			return PRI_aCurAsks;
		}

		/* changedBids:  return an array list containing only the bids that have changed since
			             the last call to bids() or clearChangedBids(), or clearBidDeltas().	 Also, if 
			             deltas are enabled, the OmneBookKeeper rack entries will contain the
				         bidOp attr that indicates whether the entry was added, changed, or removed
				         from the previous refresh. */
		public IList changedBids() {
			IList oDlts = PRI_oRack.bidDeltas();
			IList oDelta = new ArrayList();
			DeltaEntry oDlt;
			RackEntry oRack;
			for (Int32 i = 0; i < oDlts.Count; i++) {
				oDlt = (DeltaEntry)oDlts[i];
				// Each delta is copied into a new RackEntry with its operation code. The list is
				// not tied to the rack and does not clear the deltas.
				oRack = new RackEntry(oDlt.PRO_oEntry);
				oRack.PRO_iOp = oDlt.PRO_iOp;
				oDelta.Add(oRack);
			}

			return oDelta;
		}

		/* changedAsks:  return an array list containing only the asks that have changed since
			             the last call to asks() or clearChangedAsks(), or clearAskDeltas().	Also, if 
			             deltas are enabled, the OmneBookKeeper rack entries will contain the
				         bidOp attr that indicates whether the entry was added, changed, or removed
				         from the previous refresh. */
		public IList changedAsks() {
			IList oDlts = PRI_oRack.askDeltas();
			IList oDelta = new ArrayList();
			DeltaEntry oDlt;
			RackEntry oRack;
			for (Int32 i = 0; i < oDlts.Count; i++) {
				oDlt = (DeltaEntry)oDlts[i];
				// Each delta is copied into a new RackEntry with its operation code. The list is
				// not tied to the rack and does not clear the deltas.
				oRack = new RackEntry(oDlt.PRO_oEntry);
				oRack.PRO_iOp = oDlt.PRO_iOp;
				oDelta.Add(oRack);
			}

			return oDelta;
		}

		/* clearChangedBids:  clear out the changed flag for bids, so that bidChanged() will
		                      return false.	*/
		public void clearChangedBids() {
			PRI_oRack.clearBidDeltas();
			PRI_bBidChanged = false;
		}

		/* clearChangedAsks:  clear out the changed flag for asks, so that askChanged() will
		                      return false.	*/
		public void clearChangedAsks() {
			PRI_oRack.clearAskDeltas();
			PRI_bAskChanged = false;
		}

		/* setLastBidRow:  record the row number for the best bid in the bid book, so that
		                   it can be referenced when the book keeper is operating in delta mode.	*/
		public void setLastBidRow() {
			PRI_iLastBidRow = PRI_oRack.bestBidRow();
		}

		/* setLastAskRow:  record the row number for the lowest ask in the ask book, so that
		                   it can be referenced when the book keeper is operating in delta
		                   mode.	*/
		public void setLastAskRow() {
			PRI_iLastAskRow = PRI_oRack.bestAskRow();
		}

		/* setLastTradeEqv:  Save the current trade equivalent entry in a safe location, so
		                     it can be referenced later, after tradeEqv() has been called
		                     again.	*/
		public void setLastTradeEqv() {
			// Stores a copy, because tradeEqv() and rotate() reuse the current entry object.
			PRI_oLastTradeEqv = new RackEntry(PRI_oCurTradeEqv);
		}

		public Int64 bestBidVol() {
			return PRI_oRack.bestBidVol();
		}

		public Int32 bestBidRow() {
			return PRI_oRack.bestBidRow();
		}

		public Int64 bestAskVol() {
			return PRI_oRack.bestAskVol();
		}

		public Int32 bestAskRow() {
			return PRI_oRack.bestAskRow();
		}

		public void volAtBest(RackEntry oBid, RackEntry oAsk) {
			PRI_oRack.getBestBid(oBid);
			PRI_oRack.getBestAsk(oAsk);
		}

		/* trade:  return a rack entry for the last trade price.	*/
		public RackEntry trade() {
			if (!PRI_bReady) {
				return null;
			}
			PRI_oRack.getTradeRow(PRI_oCurTrade);
			PRI_bTradeChanged = false;
			return PRI_oCurTrade;
		}

		/* tradeEqv:  return a rack entry that has either the last trade price, the closing price,
                      or the open price in it, depending on what's available.	*/
		public RackEntry tradeEqv() {
			if (!PRI_bReady || !PRI_bHaveTradeEqv) {
				return null;
			}

			// The row is worked out on each call from the saved price, so it follows any later
			// change to the rack's price-to-row mapping.
			PRI_oCurTradeEqv.PRO_iRow = PRI_oRack.row(PRI_dTradeEqvPrice);
			PRI_oCurTradeEqv.PRO_bSet = true;
			PRI_bTradeChanged = false;
			
			return PRI_oCurTradeEqv;
		}

		/* lastBids:  return the array of bids from the last snapshot.  Useful when operating
		              in delta mode.	*/
		public RackEntry[] lastBids() {
			if (!PRI_bReady) {
				return null;
			}
			return PRI_aLastBids;
		}

		/* lastAsks:  return the array of asks from the last snapshot.  Useful when operating
		              in delta mode.	*/
		public RackEntry[] lastAsks() {
			if (!PRI_bReady) {
				return null;
			}
			return PRI_aLastAsks;
		}

		/* lastTrade:  return the rack entry for the last trade with its last traded price.	*/
		public RackEntry lastTrade() {
			if (!PRI_bReady) {
				return null;
			}
			return PRI_oLastTrade;
		}

		/* lastTradeEqv:  return the rack entry for the last trade with its last trade
		                  equivalent price.	*/
		public RackEntry lastTradeEqv() {
			if (!PRI_bReady) {
				return null;
			}
			return PRI_oLastTradeEqv;
		}
		
		/* bidDepth:  return the total bids in the array, from the lowest bid to the highest 
		              possible price in the day.	*/
		public Int32 bidDepth() {
			// -1 means not ready.
			if (PRI_bReady) {
				return PRI_oRack.bidDepth();
			}
			return -1;
		}

		/* askDepth:  return the total asks in the array, from the lowest ask to the highest
		              possible ask price in the day.	*/
		public Int32 askDepth() {
			if (PRI_bReady) {
				return PRI_oRack.askDepth();
			}
			return -1;
		}

		/* lastBidDepth:  return the number of occupied bid entries in the last bids array, 
		                  i.e., the number of bid rows in the last snapshot.	*/
		public Int32 lastBidDepth() {
			// Counts set entries only, because grown arrays hold unset slots too.
			Int32 nOccRows = 0;
			for (Int32 nRow=0,cRows=PRI_aLastBids.Length;nRow < cRows;nRow++) {
				if (PRI_aLastBids[nRow].PRO_bSet) nOccRows++;
			}
			return nOccRows;
		}

		/* lastAskDepth:  return the number of occupied ask entries in the last asks array,
		                  i.e., the number of ask rows in the last snapshot.	*/
		public Int32 lastAskDepth() {
			Int32 nOccRows = 0;
			for (Int32 nRow=0,cRows=PRI_aLastAsks.Length;nRow < cRows;nRow++) {
				if (PRI_aLastAsks[nRow].PRO_bSet) nOccRows++;
			}
			return nOccRows;
		}

		/* lastAskRow:  if the OmneBookKeeper is operating in delta mode, use the row number
		                that was saved when setLastAskRow() was called.  Otherwise, go through
		                the last asks and return the row number for the lowest ask.	*/
		public Int32 lastAskRow() {
			// In delta mode the row saved by setLastAskRow is used, because the last array may not
			// hold a full snapshot.
			if (PRI_bDeltaMode) {
				return PRI_iLastAskRow;
			}

			// Asks are scanned from the front and the first set row is taken as the lowest ask. 0
			// is returned when no row is set.
			for (Int32 nRow=0,cRows=PRI_aLastAsks.Length;nRow < cRows;nRow++) {
				if (PRI_aLastAsks[nRow].PRO_bSet) {
					return PRI_aLastAsks[nRow].PRO_iRow;
				}
			}
			return 0;
		}

		/* lastBidRow:  if the OmneBookKeeper is operating in delta mode, use the row number 
		                that was saved when setLastBidRow() was called.  Otherwise, go through
		                the last bids and return the row number for the highest bid.	*/
		public Int32 lastBidRow() {
			if (PRI_bDeltaMode) {
				return PRI_iLastBidRow;
			}

			// Bids are scanned from the end, so the last set row is taken as the best bid. 0 is
			// returned when no row is set.
			for (Int32 nRow=PRI_aLastBids.Length-1;nRow >= 0;nRow--) {
				if (PRI_aLastBids[nRow].PRO_bSet) {
					return PRI_aLastBids[nRow].PRO_iRow;
				}
			}
			return 0;
		}

		/* price:  return the price at the specified row index.	*/
		public Double price(Int32 iIndex) {
			if (PRI_bReady) {
				return PRI_oRack.price(iIndex);
			}
			return 0.0;
		}

		/* row:  return the row number for the specified price.	*/
		public Int32 row(Double dPrice) {
			if (PRI_bReady) {
				return PRI_oRack.row(dPrice);
			}
			return 0;
		}

		/// <summary>
		/// Copies quantities and volumes only. Price, row and set state of the rack entry are left
		/// as they were.
		/// </summary>
		public static void updateRack(RackEntry oRack, BookEntry oBook) {
			oRack.PRO_iQty      = oBook.PRO_iQty;
			oRack.PRO_iImpQty   = oBook.PRO_iImpQty;
			oRack.PRO_iCount    = oBook.PRO_iCount;
			oRack.PRO_iVol      = oBook.PRO_iVol;
			oRack.PRO_iCumVol   = oBook.PRO_iCumVol;
		}

		/// <summary>
		/// Swaps current and last references, so the snapshot just read becomes "last" without
		/// copying. Afterwards the current arrays hold older data until the next bids(), asks() or
		/// trade() refills them.
		/// </summary>
		public void rotate() {
			RackEntry[] aTemp;
			RackEntry oTemp;

			aTemp = PRI_aLastBids;
			PRI_aLastBids = PRI_aCurBids;
			PRI_aCurBids = aTemp;

			aTemp = PRI_aLastAsks;
			PRI_aLastAsks = PRI_aCurAsks;
			PRI_aCurAsks = aTemp;

			oTemp = PRI_oLastTrade;
			PRI_oLastTrade = PRI_oCurTrade;
			PRI_oCurTrade = oTemp;

			oTemp = PRI_oLastTradeEqv;
			PRI_oLastTradeEqv = PRI_oCurTradeEqv;
			PRI_oCurTradeEqv = oTemp;
		}

		public Boolean setRefData(OMRequest oRq) {
			OMResponse oRp;
			OMNM oNm;
			IList oMsgs;
			Int64 iTradeQty = 0;
			Double dAnchorPrice = 0;
			Double dDelta = 0;
			Boolean bChgDelta = false;
			Boolean bAnchor = false;
			Boolean bLastTradeAvail = false;

			if (oRq.OMgetRpCount() <= 0) {
				return false;
			}
			
			/* Get out the response. */
			oRp = oRq.OMgetRp(0);

			/* If the response code is non-zero, something bad happened.	*/
			if (oRp.OMgetRpCode() != (Int32)OMEnumRpCode.OM_RP_SUCCESS) {
				return false;
			}

			/* Compute the anchor price.  Also determine the tick type. */
			oMsgs = oRp.OMgetRpMsgs();
			for (Int32 i = 0; i < oMsgs.Count; i++) {
				oNm = (OMNM)oMsgs[i];
				// A message that carries the minimum price change is not checked for a tick type.
				// A tick type is only taken from messages without one.
				if (hasData(oNm, MIN_FPRICE_CHANGE)) {
					dDelta = Convert.ToDouble(oNm.OMgetDataString(MIN_FPRICE_CHANGE, 0));
					bChgDelta = true;
				} else if (hasData(oNm, TICK_TYPE)) {
					PRI_sTickType = oNm.OMgetDataString(TICK_TYPE, 0);
				} 

				// A trade price always wins the anchor and sets bAnchor, so later messages can
				// only change the anchor through their own trade price.
				if (hasData(oNm, TRADE_PRICE)) {
					dAnchorPrice = readAnchor(oNm, TRADE_PRICE);
					bAnchor = true;
					if (hasData(oNm, 178)) {
						iTradeQty = Convert.ToInt64(oNm.OMgetDataString(178,0));
						bLastTradeAvail = true;
					}
				} 

				// Fallback order is bid, ask, close, settlement, open. bAnchor becomes true here
				// even if the message has none of these, in which case dAnchorPrice keeps its
				// previous value (zero for the first message).
				if (!bAnchor) {
					if (hasData(oNm, BID_PRICE)) {
						dAnchorPrice = readAnchor(oNm, BID_PRICE);
					} else if (hasData(oNm, ASK_PRICE)) {
						dAnchorPrice = readAnchor(oNm, ASK_PRICE);
					} else if (hasData(oNm, CLOSE_PRICE)) {
						dAnchorPrice = readAnchor(oNm, CLOSE_PRICE);
					} else if (hasData(oNm, SETTLEMENT_PRICE)) {
						dAnchorPrice = readAnchor(oNm, SETTLEMENT_PRICE);
					} else if (hasData(oNm, OPEN_PRICE)) {
						dAnchorPrice = readAnchor(oNm, OPEN_PRICE);
					}
					bAnchor = true;
				}

				if (hasData(oNm, TRADE_PRICE)) {
     					PRI_dTradePrice = readAnchor(oNm, TRADE_PRICE);
					PRI_bHaveTrade = true;
					// The first price seen becomes the trade equivalent and later ones do not
					// replace it. Within one message the check order is trade, close, open. setEqv
					// applies the same precedence when these change later.
					if (!PRI_bHaveTradeEqv) {
						PRI_dTradeEqvPrice = PRI_dTradePrice;
						PRI_bHaveTradeEqv = true;
					}
				}
				if (hasData(oNm, CLOSE_PRICE)) {
					PRI_dClosePrice = readAnchor(oNm, CLOSE_PRICE);
					PRI_bHaveClose = true;
					if (!PRI_bHaveTradeEqv) {
						PRI_dTradeEqvPrice = PRI_dClosePrice;
						PRI_bHaveTradeEqv = true;
					}
				}
				if (hasData(oNm, OPEN_PRICE)) {
					PRI_dOpenPrice = readAnchor(oNm, OPEN_PRICE);
					PRI_bHaveOpen = true;
					if (!PRI_bHaveTradeEqv) {
						PRI_dTradeEqvPrice = PRI_dOpenPrice;
						PRI_bHaveTradeEqv = true;
					}
				}
			}

			/* Set the anchor price in the rack. */
			if (bChgDelta) {
				PRI_oRack.setDelta(dDelta);
			}
			if (bLastTradeAvail) {
				PRI_oLastTrade.PRO_iQty = iTradeQty;
				PRI_oLastTrade.PRO_bSet = true;
			}
			if (PRI_bHaveTradeEqv) {
				PRI_oLastTradeEqv.PRO_bSet = true;
			}

			if (bAnchor) {
				// The rack anchor is only set here on the first reference data, and only when a
				// minimum price change came with it, because alignment needs the delta.
				// PRI_dAnchorPrice itself is refreshed on every call and is pushed to the rack
				// again in processTickData.
				if (PRI_dAnchorPrice == 0) {
					if (bChgDelta) {
						PRI_oRack.setAnchor(PRI_oRack.alignPrice(dAnchorPrice));
					}
				}
				PRI_dAnchorPrice = PRI_oRack.alignPrice(dAnchorPrice);
			} else {
				// Without any message the loop never sets bAnchor, so an empty response fails here
				// and reference data is not marked as received.
				return false;
			}

			PRI_bHaveRefData = true;

			// The four inputs can arrive in any order, so each of the four setters runs this same
			// check, and only the call that completes the set builds the book. The ready flag is
			// set before replay on purpose. updateBid, updateAsk, updateTrade and clearTrade queue
			// into the pending list whenever the keeper is not ready. If the flag were still
			// false, the replay would append to the very list it is walking and never apply
			// anything.
			if (PRI_bHaveTickData && PRI_bHaveRefData && PRI_bHaveBookData && PRI_bHaveVolData) {
				PRI_bReady = true;
				// Order matters. The tick table and anchor must be in the rack before any price is
				// mapped to a row. The snapshot is applied before the pending updates so that
				// updates received while waiting override the older snapshot and not the reverse.
				processTickData();
				processVolData();
				processBookData();
				processPending();
			}
			return PRI_bReady;
		}

		public Double getAnchorPrice() {
			return PRI_dAnchorPrice;
		}

		public Boolean setTickTbl(OMRequest oRq) {
			if (oRq.OMgetRpCount() <= 0) {
				return false;
			}

			/* Get out the response. */
			OMResponse oRp = oRq.OMgetRp(0);

			/* If the response code is non-zero, something bad happened.	*/
			if (oRp.OMgetRpCode() != (Int32)OMEnumRpCode.OM_RP_SUCCESS) {
				return false;
			}

			/* Save the tick table, so it isn't lost after the request object is cleared out.  Feed
			   them into the tick table once the reference data has been satisfied. */
			IList oMsgs = oRp.OMgetRpMsgs();
			for (Int32 i = 0; i < oMsgs.Count; i++) {
				PRI_oTickDefs.Add(((OMNM)oMsgs[i]).OMcopy());
			}
			PRI_bHaveTickData = true;

			// Same readiness gate and replay order as in setRefData. This method returns true once
			// the tick table is stored, even if the keeper is not yet ready.
			if (PRI_bHaveTickData && PRI_bHaveRefData && PRI_bHaveBookData && PRI_bHaveVolData) {
				PRI_bReady = true;
				processTickData();
				processVolData();
				processBookData();
				processPending();
			}
			return true;
		}

		public Boolean setOrderBook(OMRequest oRq) {
			OMResponse oRp;
			OMNM oNm;
			IList oMsgs;
			String sPrice, sQty;
			Int32 iRc, iCount, cPrcAsk, cPrcBid;
			Int64 iQty, iCumQty;
			Double dPrice = 0;

			if (oRq.OMgetRpCount() <= 0) {
				return false;
			}

			/* Get out the response. */
			oRp = oRq.OMgetRp(0);

			/* If the response code is non-zero, something bad happened.	*/
			if ((iRc = oRp.OMgetRpCode()) != (Int32)OMEnumRpCode.OM_RP_SUCCESS) {
				// An authorization error is treated as an empty snapshot. The book counts as
				// received so readiness is not blocked forever, and true is returned even though
				// no rows were read.
				if (iRc == (Int32)OMEnumRpCode.OM_RP_AUTHZERROR) {
					PRI_bHaveBookData = true;
					return true;
				}
				return false;
			}

			oMsgs = oRp.OMgetRpMsgs();
			for (Int32 i = 0; i < oMsgs.Count; i++) {
				oNm = (OMNM)oMsgs[i];

				cPrcBid = oNm.OMgetFieldCount(54331);
				cPrcAsk = oNm.OMgetFieldCount(54333);

				for (Int32 j = 0; j < cPrcBid; j++) {
					sPrice = oNm.OMgetDataString(54331, j);
					sQty = oNm.OMgetDataString(54332, j);
					dPrice = Convert.ToDouble(sPrice);
					iQty = Convert.ToInt64(sQty);
					// Quantity fields per level are optional. A missing or empty value is stored
					// as -1, the same marker KeeperEntry uses for absent values.
					if (hasData(oNm, 53630, j)) {
						iCumQty = Convert.ToInt64(oNm.OMgetDataString(53630, j));
					} else {
						iCumQty = -1;
					}

					if (hasData(oNm, 54399, j)) {
						iCount = Convert.ToInt32(oNm.OMgetDataString(54399, j));
						PRI_oBookImage.Add(new KeeperEntry(dPrice, iQty, iCumQty, iCount, BID));
					} else {
						PRI_oBookImage.Add(new KeeperEntry(dPrice, iQty, iCumQty, -1, BID));
					}
				}

				for (Int32 j = 0; j < cPrcAsk; j++) {
					sPrice = oNm.OMgetDataString(54333, j);
					sQty = oNm.OMgetDataString(54334, j);
					dPrice = Convert.ToDouble(sPrice);
					iQty = Convert.ToInt64(sQty);
					if (hasData(oNm, 53631, j)) {
						iCumQty = Convert.ToInt64(oNm.OMgetDataString(53631, j));
					} else {
						iCumQty = -1;
					}

					if (hasData(oNm, 54400, j)) {
						iCount = Convert.ToInt32(oNm.OMgetDataString(54400, j));
						PRI_oBookImage.Add(new KeeperEntry(dPrice, iQty, iCumQty, iCount, ASK));
					} else {
						PRI_oBookImage.Add(new KeeperEntry(dPrice, iQty, iCumQty, -1, ASK));
					}
				}
			}

			PRI_bHaveBookData = true;

			// Same readiness gate and replay order as in setRefData.
			if (PRI_bHaveTickData && PRI_bHaveRefData && PRI_bHaveBookData && PRI_bHaveVolData) {
				PRI_bReady = true;
				processTickData();
				processVolData();
				processBookData();
				processPending();
			}

			return PRI_bReady;
		}

		public Boolean setVolTraded(OMRequest oRq) {
			OMResponse oRp;
			OMNM oNm;
			IList oMsgs;
			String sPrice;
			String sVol;
			Int32 cPrices, cVols;
			Int64 iVol;
			Double dPrice = 0;
			Boolean bSuccess = false;

			if (oRq.OMgetRpCount() <= 0) {
				return false;
			}

			/* Get out the response. */
			oRp = oRq.OMgetRp(0);

			/* If the response code is non-zero, something bad happened.	*/
			if (oRp.OMgetRpCode() == (Int32)OMEnumRpCode.OM_RP_SUCCESS) {
				// NOT_FOUND is accepted as "no volume traded yet". It falls through with no
				// entries and still marks the volume data as received.
				bSuccess = true;
			} else if (oRp.OMgetRpCode() != (Int32)OMEnumRpCode.OM_RP_NOTFOUND) {
				return false;
			}

			/* Dump all of the volume data into the book. */
			if (bSuccess) {
				// Volumes go into the rack at once and are also kept in the image, so
				// processVolData can replay them through updateVolTraded once the tick table is in
				// place.
				PRI_oRack.clearMaxVol();

				oMsgs = oRp.OMgetRpMsgs();
				for (Int32 i = 0; i < oMsgs.Count; i++) {
					oNm = (OMNM)oMsgs[i];

					cPrices = oNm.OMgetFieldCount(6);
					cVols = oNm.OMgetFieldCount(56980);
					// Prices and volumes are paired by index, so unequal counts reject the
					// response. The volume data is then not marked as received, but entries from
					// earlier messages stay in the image and the rack.
					if (cPrices != cVols){
						return false;
					}

					for (Int32 j=0;j < cPrices; j++) {
						sPrice = oNm.OMgetDataString(6, j);
						sVol = oNm.OMgetDataString(56980, j);
						dPrice = Convert.ToDouble(sPrice);
						iVol = Convert.ToInt64(sVol);
						PRI_oVolsImage.Add(new KeeperEntry(dPrice, iVol));
						PRI_oRack.setVol(dPrice, iVol);
					}
				}
			}

			PRI_bHaveVolData = true;

			// Same readiness gate and replay order as in setRefData.
			if (PRI_bHaveTickData && PRI_bHaveRefData && PRI_bHaveBookData && PRI_bHaveVolData) {
				PRI_bReady = true;
				processTickData();
				processVolData();
				processBookData();
				processPending();
			}

			return PRI_bReady;
		}

		public SortedList volTraded() {
			return PRI_oRack.volTraded();
		}

		public Int32 volTradedCount() {
			return PRI_oRack.volTradedCount();
		}

		public Int64 volAtPrice(Double dPrice) {
			return PRI_oRack.volAtPrice(dPrice);
		}

		/* enableDeltas:  begin tracking changed or deleted bids and asks.  When the book is refresh
		                  occurs, the changed() methods will return lists with the bids and asks that
		                  changed.	*/
		public void enableDeltas() {
			PRI_oRack.enableDeltas();
			PRI_bDeltaMode = true;
		}

		/* disableDeltas:  operate in full refresh mode.	*/
		public void disableDeltas() {
			PRI_oRack.disableDeltas();
			PRI_bDeltaMode = false;
		}

		/* deltasEnabled:  return true if the OmneBookKeeper is operating in changes only
		                   mode.	*/
		public Boolean deltasEnabled() {
			return PRI_bDeltaMode;
		}

		/* enableUpdateTracing:  generate logs anytime a bid or ask is updated	*/
		public void enableUpdateTracing() {
			PRI_oRack.enableUpdateTracing();
		}

		/* disableUpdateTracing:  stop generating logs for updates to bids and asks	*/
		public void disableUpdateTracing() {
			PRI_oRack.disableUpdateTracing();
		}

		public override String ToString() {
			StringBuilder oBuf = new StringBuilder();
			oBuf.Append("\n\n      <OmneBookKeeper> (" + GetHashCode() + ")\n\n");
			oBuf.Append("         Ready : " + PRI_bReady + "\n");
			oBuf.Append(" Have ref data : " + PRI_bHaveRefData + "\n");
			oBuf.Append("Have tick data : " + PRI_bHaveTickData + "\n");
			oBuf.Append("Have book data : " + PRI_bHaveBookData + "\n");
			oBuf.Append(" Have vol data : " + PRI_bHaveVolData + "\n");
			oBuf.Append("Volumes traded : " + PRI_oVolsImage.Count + " entries.\n");
			oBuf.Append("  Pending data : " + PRI_oPending.Count + " entries.\n");
			oBuf.Append("    Book image : " + PRI_oBookImage.Count + " entries.\n");
			oBuf.Append("     Tick data : " + PRI_oTickDefs.Count + " entries.\n");
			oBuf.Append("     Bid depth : " + bidDepth() + "\n");
			oBuf.Append("     Ask depth : " + askDepth() + "\n");

			oBuf.Append("\n");
			PRI_oRack.dumpBids(oBuf);
			PRI_oRack.dumpAsks(oBuf);

			return oBuf.ToString();
		}

		public void dump() {
			Console.Out.WriteLine(ToString());
		}

		/// <summary>
		/// Precedence is trade, then close, then open. With none of these, the trade equivalent is
		/// marked absent and the old price is left as it was.
		/// </summary>
		private void setEqv() {
			if (PRI_bHaveTrade) {
				PRI_dTradeEqvPrice = PRI_dTradePrice;
			} else if (PRI_bHaveClose) {
				PRI_dTradeEqvPrice = PRI_dClosePrice;
			} else if (PRI_bHaveOpen) {
				PRI_dTradeEqvPrice = PRI_dOpenPrice;
			} else {
				PRI_bHaveTradeEqv = false;
				return;
			}
			PRI_bHaveTradeEqv = true;
		}

		private Double readAnchor(OMNM oNm, Int32 iFld) {
			return Convert.ToDouble(oNm.OMgetDataString(iFld, 0));
		}

		/// <summary>
		/// Must run before any book entry is applied, since row numbers depend on the anchor and
		/// the tick table.
		/// </summary>
		private void processTickData() {
			PRI_oRack.setAnchor(PRI_dAnchorPrice);

			// The stored tick definitions are discarded either way, so a later call cannot add
			// them twice.
			if (PRI_sTickType == null) {
				/* Without a tick type there is no tick table to build; only the
				   minimum price change applies.  */
				PRI_oTickDefs.Clear();
			} else {
				PRI_oTickTable = new OmneTickTable();
				for (Int32 i = 0; i < PRI_oTickDefs.Count; i++) {
					OMNM oNm = (OMNM)PRI_oTickDefs[i];
					String t,lp,rp,lop,rop,minf;

					t = oNm.OMgetDataString(TICK_TYPE, 0);
					lp = oNm.OMgetDataString(LEFT_PRICE, 0);
					rp = oNm.OMgetDataString(RIGHT_PRICE, 0);
					lop = oNm.OMgetDataString(LEFT_OP, 0);
					rop = oNm.OMgetDataString(RIGHT_OP, 0);
					minf = oNm.OMgetDataString(MIN_FPRICE_CHANGE, 0);
		
					// The reply may hold definitions for several tick types. Only those whose type
					// equals the one from the reference data go into the table.
					if (PRI_sTickType.CompareTo(t) == 0) {
						PRI_oTickTable.add(lp, rp, lop, rop, minf);
					}
				}
				PRI_oTickTable.setAnchor(PRI_dAnchorPrice);
				PRI_oRack.setTickTable(PRI_oTickTable);
				PRI_oTickDefs.Clear();
			}
		}

		private void processPending() {
			updateBook(PRI_oPending);
		}

		private void processBookData() {
			// The last-trade entry is only set in setRefData when the trade message also carried a
			// trade quantity. The anchor is then the trade price, because a trade price in a
			// message always sets the anchor. The traded quantity is taken out of the snapshot at
			// that price before the snapshot rows are applied.
			if (PRI_oLastTrade.PRO_bSet) {
				updateTradeInBook(PRI_dAnchorPrice, PRI_oLastTrade.PRO_iQty);
			}
			updateBook(PRI_oBookImage);
		}

		/// <summary>
		/// Replays queued entries through the public update methods, which apply straight to the
		/// rack because the ready flag is already true. The list is emptied afterwards, so each
		/// entry is applied only once. Any entry type other than BID, ASK, TRADE or CLEAR_TRADE
		/// throws, and entries after it are neither applied nor cleared.
		/// </summary>
		private void updateBook(IList oList) {
			for (Int32 i = 0; i < oList.Count; i++) {
				KeeperEntry oEntry = (KeeperEntry)oList[i];
				if (oEntry.PRO_iType == BID) {
					updateBid(oEntry.PRO_dPrice, oEntry.PRO_iQty, oEntry.PRO_iImpQty, oEntry.PRO_iCount);
				} else if (oEntry.PRO_iType == ASK) {
					updateAsk(oEntry.PRO_dPrice, oEntry.PRO_iQty, oEntry.PRO_iImpQty, oEntry.PRO_iCount);
				} else if (oEntry.PRO_iType == TRADE) {
					updateTrade(oEntry.PRO_dPrice, oEntry.PRO_iQty);
				} else if (oEntry.PRO_iType == CLEAR_TRADE) {
					clearTrade();
				} else {
					throw OMErrors.OMcreate(OMEnumError.OM_GENERAL, this, "updateBook");
				}
			}
			oList.Clear();
		}

		private void processVolData() {
			for (Int32 i = 0; i < PRI_oVolsImage.Count; i++) {
				KeeperEntry oEntry = (KeeperEntry)PRI_oVolsImage[i];
				PRI_oRack.updateVolTraded(oEntry.PRO_dPrice, oEntry.PRO_iCumVol);
			}
			PRI_oVolsImage.Clear();
		}

		private void grow() {
			grow(PRI_oRack.bidDepth(), PRI_oRack.askDepth());
		}

		private void grow(Int32 iBidDepth, Int32 iAskDepth) {
			PRI_aLastBids = growRack(iBidDepth, PRI_aLastBids);
			PRI_aLastAsks = growRack(iAskDepth, PRI_aLastAsks);
			PRI_aCurBids = growRack(iBidDepth, PRI_aCurBids);
			PRI_aCurAsks = growRack(iAskDepth, PRI_aCurAsks);
		}
		
		/// <summary>
		/// Arrays only grow, never shrink. Existing entries are kept by reference and only the new
		/// slots get fresh entries. For example, length 5 and depth 8 keep 5 entries and add 3 new
		/// ones.
		/// </summary>
		private RackEntry[] growRack(Int32 iDepth, RackEntry[] aRackIn) {
			RackEntry[] aRackOut;
			Int32 cCur;
			
			if (aRackIn == null) {
				cCur = 0;
			} else {
				cCur = aRackIn.Length;
			}
			
			if (iDepth > cCur){
				aRackOut = new RackEntry[iDepth];
				Int32 i;
				for (i=0;i < cCur;i++) {
					aRackOut[i] = aRackIn[i];
				}
				for (;i < iDepth;i++) {
					aRackOut[i] = new RackEntry();
				}
			} else {
				aRackOut = aRackIn;
			}				
			
			return aRackOut;
		}

		/// <summary>
		/// A field counts as present only if it has at least one value and the first value is
		/// non-empty, so blank fields are treated as missing.
		/// </summary>
		private Boolean hasData(OMNM oNm, Int32 iFld) {
			if ((oNm.OMgetFieldCount(iFld) > 0) && (oNm.OMgetDataItem(iFld, 0).OMgetCurLen() > 0)) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// Same test as above for the value at iIndex, so a repeating field may be shorter than the
		/// row count.
		/// </summary>
		private Boolean hasData(OMNM oNm, Int32 iFld, Int32 iIndex) {
			if ((oNm.OMgetFieldCount(iFld) > iIndex) && (oNm.OMgetDataItem(iFld, iIndex).OMgetCurLen() > 0)) {
				return true;
			}
			return false;
		}
	}
}
