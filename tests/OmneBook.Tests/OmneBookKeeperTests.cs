using com.prideren.omne.om;
using com.prideren.zenderix;
using Xunit;

namespace OmneBook.Tests
{
    public class OmneBookKeeperTests
    {
        // A done request carrying one reply made of the given messages, as the engine hands it over.
        private static OMRequest Answered(string sRq, params OMNM[] aoMsgs)
        {
            OMNM oRqNm = new OMNM();
            oRqNm.OMaddData(0, sRq);
            OMRequest oRq = new OMRequest(oRqNm, true, true, false, "k", null);
            for (int i = 0; i < aoMsgs.Length; i++)
            {
                aoMsgs[i].OMaddData(OMFieldIds.MNM_RESPONSE, sRq);
                aoMsgs[i].OMaddData(OMFieldIds.MNM_USER_MSG, "k");
                if (i < aoMsgs.Length - 1)
                {
                    aoMsgs[i].OMaddData(OMFieldIds.MNM_CONTINUE_FLAG, "1");
                }
                oRq.OMconsume(aoMsgs[i]);
            }
            return oRq;
        }

        private static OMNM Nm(params string[] asPairs)
        {
            OMNM oNm = new OMNM();
            for (int i = 0; i < asPairs.Length; i += 2)
            {
                oNm.OMaddData(int.Parse(asPairs[i]), asPairs[i + 1]);
            }
            return oNm;
        }

        // tick type T1: half ticks below 100, whole ticks from 100 up
        private static OMRequest TickTable()
        {
            return Answered("tick_table",
                Nm("54167", "T1", "54168", "0", "54170", ">=", "54169", "100", "54171", "<", "54387", "0.5"),
                Nm("54167", "T1", "54168", "100", "54170", ">=", "54387", "1"),
                Nm("54167", "T2", "54168", "0", "54170", ">=", "54387", "5"));
        }

        // The order book window: reference data, tick table, depth and volume, then live updates.
        [Fact]
        public void BuildsTheBookOnTheTickTableFromDepthAndTrades()
        {
            OmneBookKeeper oKeeper = new OmneBookKeeper();

            Assert.False(oKeeper.setRefData(Answered("ref_data", Nm("54167", "T1", "6", "100"))));
            Assert.True(oKeeper.setTickTbl(TickTable()));
            Assert.False(oKeeper.setVolTraded(Answered("vol_traded", Nm("6", "100", "56980", "40"))));
            // an update before the book is ready waits in the pending list
            oKeeper.updateBid(99.5, 15);
            Assert.Null(oKeeper.bids());
            Assert.True(oKeeper.setOrderBook(Answered("order_book",
                Nm("54331", "99.5", "54332", "10", "54331", "99", "54332", "20", "54333", "101", "54334", "5"))));
            Assert.True(oKeeper.ready());

            // rows count ticks from the anchor (100): half ticks below it, whole ticks above
            Assert.Equal(-1, oKeeper.row(99.5));
            Assert.Equal(-2, oKeeper.row(99));
            Assert.Equal(2, oKeeper.row(102));
            Assert.Equal(99.5, oKeeper.price(-1));
            Assert.Equal(101.0, oKeeper.price(1));

            Assert.Equal(-1, oKeeper.bestBidRow());
            Assert.Equal(1, oKeeper.bestAskRow());
            RackEntry[] aBids = oKeeper.bids(5);
            Assert.Equal(2, aBids.Length);
            RackEntry oBest = aBids[aBids.Length - 1];
            Assert.Equal(-1, oBest.PRO_iRow);
            Assert.Equal(15, oBest.PRO_iQty);

            // a trade adds to the volume at its price; a zero quantity removes the ask level
            oKeeper.updateTrade(100, 2);
            Assert.Equal(42, oKeeper.volAtPrice(100));
            Assert.Equal(0, oKeeper.trade().PRO_iRow);
            // with no close or open, a trade after a cleared one is the trade equivalent again
            oKeeper.clearTrade();
            Assert.Null(oKeeper.tradeEqv());
            oKeeper.updateTrade(101, 1);
            Assert.Equal(1, oKeeper.tradeEqv().PRO_iRow);
            oKeeper.updateAsk(101, 0);
            Assert.Equal(-1, oKeeper.bestAskRow());
            Assert.True(oKeeper.askChanged());
        }

        [Fact]
        public void FailedRepliesLeaveTheKeeperWaiting()
        {
            OmneBookKeeper oKeeper = new OmneBookKeeper();
            OMNM oRefused = Nm("6", "100");
            oRefused.OMaddData(OMFieldIds.MNM_RESPONSE_CODE, "13");

            Assert.False(oKeeper.setRefData(Answered("ref_data", oRefused)));
            Assert.True(oKeeper.setTickTbl(TickTable()));
            // no volume yet is an answer too
            OMNM oNone = new OMNM();
            oNone.OMaddData(OMFieldIds.MNM_RESPONSE_CODE, System.Convert.ToString((int)OMEnumRpCode.OM_RP_NOTFOUND));
            oKeeper.setVolTraded(Answered("vol_traded", oNone));
            oKeeper.setOrderBook(Answered("order_book", Nm("54331", "99.5", "54332", "10")));

            Assert.False(oKeeper.ready());
            Assert.Equal(-1, oKeeper.bidDepth());
            Assert.True(oKeeper.setRefData(Answered("ref_data", Nm("54167", "T1", "6", "100"))));
            Assert.Equal(-1, oKeeper.bestBidRow());
        }
    }
}
